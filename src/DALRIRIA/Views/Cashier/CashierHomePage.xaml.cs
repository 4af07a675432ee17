/*
 * Drives a cashier screen whose tab views (deposit, withdraw, redeem, dashboard, email change,
 * KYC) are shown one at a time by SetTabs. SetTabs hides every view through HideAllTabs, sets the
 * view model's title and then reveals the chosen view. One CashierViewModel is the binding
 * context, and it calls back into the page through the ShowWithdrawConditions and
 * ShowWithdrawBanks delegates wired in the constructor. The page fills two Pickers from the view
 * model's bank lists. Deposit, KYC upload, withdraw confirmation and withdraw cancellation open
 * popups or modal pages, each guarded by an open flag or IsAllowDeposit against a second copy, and
 * their close events route back into SetTabs or PopupCloseCommand.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect;
using Rg.Plugins.Popup.Pages;
using DalriRia.UtilityClasses;
using DalriRia.Models;
using Rg.Plugins.Popup.Services;
using System.Linq;
using System.Collections.ObjectModel;
using DalriRia.LanguageHelpers;
using DalriRia.ViewModels.Cashier;
using DalriRia.Views.Menu;
using TouchEffect.EventArgs;

namespace DalriRia.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// The single view model shared by every tab as binding context, and also handed to the KYC
        /// upload popup.
        /// </summary>
        CashierViewModel vm = new CashierViewModel();
        /// <summary>
        /// Turns resource keys into the tab titles and toast texts shown on this page.
        /// </summary>
        TranslateExtension translateExtension = new TranslateExtension();
        /// <summary>
        /// Built in code by LoadWithdrawBankMenuSlide and LoadBankMenuSlide. Each load replaces the
        /// previous instance, so the index-change handlers read whichever picker was built last.
        /// </summary>
        Picker WithdrawBanksPicker, BankPicker;
        /// <summary>
        /// Each popup field below keeps the last popup of its kind, so that its IsPageOpen flag can
        /// block a second copy while one is shown.
        /// </summary>
        CancelWithdrawRequest ObjCancelWithdrawRequest;
        WithdrawConfirmPopup ObjWithdrawConfirmPopup;
        UploadKYCDocument ObjUploadKYCDocument;
        // 1 MB: a document of more than twice this is refused
        const double maxSizeInBytes = 1024 * 1024;
        bool isBusy;
        DataTemplate inputDataTemplate;

        // Opens the cashier on a tab ("DEPOSIT" from the lobby and the tournament registration)
        public CashierHomePage(string Header) : this()
        {
            // The view model delegates are assigned before any load starts, so a callback raised
            // by the view model during those loads finds them set.
            BindingContext = vm;
            vm.ShowWithdrawConditions = OnShowWithdrawConfirmPopup;
            vm.ShowWithdrawBanks = LoadWithdrawBankMenuSlide;
            // Each cell the template creates wraps a new CashierItemTemplate view, and that view
            // is given this page.
            inputDataTemplate = new DataTemplate(() => new ViewCell { View = (View)new CashierItemTemplate(this).LoadDataTemplate() });
            // SetTabs and LoadBanksAndPendingRequests are async void and GetHistory's task is not
            // awaited, so the constructor returns before any data arrives.
            InitData(vm);
            SetTabs(Header);
            LoadBanksAndPendingRequests();
            GetHistory();
        }

        // Loads the balances, the withdraw tab's saved banks, the banks to add and the pending requests
        private async void LoadBanksAndPendingRequests()
        {
            // Awaited first, because the picker and the dropdown below read AllBanksList only
            // after this call completes.
            await vm.GetBanksAndPendingRequests();
            LoadBankMenuSlide(vm.AllBanksList);
            // The null-conditional leaves ItemDataSource null when there is no bank list.
            // Otherwise each bank is copied into a new ItemDataSource with the same text and
            // value.
            DroupDownBanks.ItemDataSource = vm.AllBanksList?.Select(b => new ItemDataSource { DisplayString = b.DisplayString, Value = b.Value }).ToList();
            // The dropdown is its own binding context, so its bindings resolve against its own
            // ItemDataSource and not against the view model.
            DroupDownBanks.BindingContext = DroupDownBanks;
        }

        /// <summary>
        /// Returns the view model's task. The callers in SetTabs don't await it, so the tab is
        /// shown before the data is filled in.
        /// </summary>
        private Task BindDashBoardData() => vm.GetDashboard();

        private Task GetHistory() => vm.GetHistory();

        private void OnTabClicked(object sender, EventArgs e)
        {
            // The tap's parameter is the tab name passed to SetTabs, e.g. "WITHDRAW". The direct
            // cast expects TappedEventArgs.
            SetTabs((string)((TappedEventArgs)e).Parameter);
        }

        private void Deposit_Clicked(object sender, EventArgs e)
        {
            SetTabs("DEPOSIT");
        }

        private void Withdraw_Clicked(object sender, EventArgs e)
        {
            SetTabs("WITHDRAW");
        }

        private void Management_Clicked(object sender, EventArgs e)
        {
            // The management button opens the dashboard tab.
            SetTabs("DASHBOARD");
        }

        private void Chips_Buy_Clicked(object sender, EventArgs e)
        {
            // The four chip actions only show the translated "coming soon" toast.
            CustomToast.ShortMessage(translateExtension.TranslateTextValue("toastMsgComingSoon"));
        }

        private void Chips_Exchange_Clicked(object sender, EventArgs e)
        {
            CustomToast.ShortMessage(translateExtension.TranslateTextValue("toastMsgComingSoon"));
        }

        private void Chips_Return_Clicked(object sender, EventArgs e)
        {
            CustomToast.ShortMessage(translateExtension.TranslateTextValue("toastMsgComingSoon"));
        }

        private void Chips_Exchange_Table_Clicked(object sender, EventArgs e)
        {
            CustomToast.ShortMessage(translateExtension.TranslateTextValue("toastMsgComingSoon"));
        }

        // Back to the lobby and its menu
        private async void Menu_clicked(object sender, EventArgs e)
        {
            // Closes this page as a modal, so the page must have been pushed with PushModalAsync.
            await Navigation.PopModalAsync();
        }

        private async void Notification_clicked(object sender, EventArgs e)
        {
            // Shows the notification banners as a popup over the cashier.
            await PopupNavigation.Instance.PushAsync(new CommanPages.NotificationBaners());
        }

        private void AdvSearchList_Unfocused(object sender, FocusEventArgs e)
        {
        }

        // Deposit: the order opens at the chosen gateway's payment page, else on the site's deposit page
        private async void OnBtnDeposit(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // IsAllowDeposit works as a lock against double taps. It is cleared before the
                // gateway request and set back on a null result, after the gateway page is pushed,
                // on an exception, or by the timer in OnOpenDepositPage.
                if (!vm.IsAllowDeposit)
                    return;
                vm.IsAllowDeposit = false;
                PayGatewayDetails details = await vm.GetPayGatewayDetails();
                if (details == null)
                {
                    // A null result opens nothing and only re-enables the button.
                    vm.IsAllowDeposit = true;
                }
                else if (details.OrderId == null)
                {
                    // With no order id, the PaymentUrl opens in the deposit web view, and the lock
                    // is released by that method's three-minute timer.
                    OnOpenDepositPage(details.PaymentUrl);
                }
                else
                {
                    var gatewayPage = new PaymentGatewayWebView(details);
                    // When the gateway page raises PopupClose, OnPaymentSucccessfull switches to
                    // the dashboard and requests the reference id.
                    gatewayPage.PopupClose += OnPaymentSucccessfull;
                    await Navigation.PushModalAsync(gatewayPage);
                    // Re-enabled as soon as the push completes, while the gateway page is still on
                    // screen.
                    vm.IsAllowDeposit = true;
                }
            }
            catch (Exception ex)
            {
                vm.IsAllowDeposit = true;
                ModCommon.TraceLog("Error Cashier-OnBtnDeposit " + ex.Message);
            }
        }

        private async void OnUploadKYCClick(VisualElement sender, TouchCompletedEventArgs args)
        {
            // A new KYC popup is created only when none exists or the last one is no longer marked
            // open.
            if (ObjUploadKYCDocument != null && ObjUploadKYCDocument.IsPageOpen)
                return;
            ObjUploadKYCDocument = new UploadKYCDocument(vm);
            ObjUploadKYCDocument.IsPageOpen = true;
            // Closing the popup reopens the KYC tab, which also reloads the dashboard data.
            ObjUploadKYCDocument.PopupClose += OnCloseKYCPopup;
            await PopupNavigation.Instance.PushAsync(ObjUploadKYCDocument, true);
        }

        //To set active Tab
        public async void SetTabs(string Header)
        {
            try
            {
                // Any withdraw message is cleared on every call, before the header is matched.
                vm.WithdrawMsg = "";
                vm.IsShowWithdrawMsg = false;               //To hide withdraw message, if visible

                // A header that matches no branch still clears the message, but the current tab
                // stays shown.
                if (Header == "WITHDRAW")
                {
                    vm.IsEnabledWithdrawtextbox = true;
                    vm.IsAllowWithdraw = false;
                    // IsEnablePage is false while the views are swapped, and each branch sets it
                    // back to true at its end.
                    vm.IsEnablePage = false;
                    vm.IsAllowWithdraw = true;
                    await HideAllTabs();

                    this.WithdrawBox.Opacity = 1;
                    vm.IsShowWithdrawMsg = false;
                    vm.WithdrawMsg = "";
                    vm.TabTitle = translateExtension.TranslateTextValue("lblWithdrawCashier").ToString();//"WITHDRAW MONEY";
                    // The available credit is copied from the app-wide player chip count on each
                    // switch to this tab.
                    vm.AvailableCredit = App.objMainUserViewModel.PlayerChip;

                    // To Show WITHDRAW MONEY
                    this.WithdrawMoney.Animate("SHOWTAB2", (d) =>
                    {
                        this.WithdrawMoney.IsVisible = true;                        
                    }, 0, 1, 1, 1);
                    vm.IsEnablePage = true;
                }
                else if (Header == "REDEEM")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();

                    this.RedeemBox.Opacity = 1;
                    vm.IsAllowRedeem = false;
                    vm.TabTitle = translateExtension.TranslateTextValue("lblRedeemCashier").ToString(); //"REDEEM MONEY";

                    // To Show REDEEM MONEY
                    this.Redeem.Animate("SHOWTAB3", (d) =>
                    {
                        this.Redeem.IsVisible = true;                       
                    }, 0, 1, 1, 1);
                    vm.IsEnablePage = true;
                }
                else if (Header == "DASHBOARD")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();

                    this.DashboardBox.Opacity = 1;
                    vm.TabTitle = translateExtension.TranslateTextValue("lblDashboardCashier").ToString();//"DASHBOARD";

                    // To Show DASHBOARD MONEY
                    this.Profile.Animate("SHOWTAB5", (d) =>
                    {
                        this.Profile.IsVisible = true;                        
                    }, 0, 1, 1, 1);

                    // Not awaited: the dashboard and history loads finish in the background after
                    // the tab is visible.
                    BindDashBoardData();        // To bind dashboard data
                    GetHistory();               // To bind dashboard transactions
                    vm.IsEnablePage = true;
                }
                else if (Header == "EMAIL")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    // This title is a fixed English string, while the other tabs use translated
                    // titles. No Box opacity is restored here, so all four boxes stay at 0.
                    vm.TabTitle = "CHANGE EMAIL";
                    // The current email is taken from the app-wide user view model so the tab can
                    // show it.
                    vm.OldEmailId = App.objMainUserViewModel.UserEmailID;

                    // To Show Email
                    this.ChangeEmail.Animate("SHOWTAB6", (d) =>
                    {
                        this.ChangeEmail.IsVisible = true;
                    }, 0, 1, 1, 1);
                    vm.IsEnablePage = true;
                }
                else if (Header == "DEPOSIT")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    this.DepositBox.Opacity = 1;
                    vm.TabTitle = translateExtension.TranslateTextValue("lblDeposit").ToString();
                    // The deposit view is made visible directly, without the animation the other
                    // tabs use.
                    this.Deposit.IsVisible = true;
                    vm.IsEnablePage = true;
                }
                else if (Header == "KYCDocument")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    vm.TabTitle = "KYC";
                    this.KYCDocument.IsVisible = true;
                    // The KYC tab reuses the dashboard load without awaiting it. Like EMAIL, it
                    // leaves all four boxes at opacity 0.
                    BindDashBoardData();
                    vm.IsEnablePage = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-SetTabs " + ex.Message.ToString());
            }
        }

        // To Reveal ALL bank select dropdown
        public void OnAllbanksClick(object sender, EventArgs args)
        {
            // Each tap flips the all-banks dropdown between shown and hidden.
            if (this.DroupDownBanks.IsVisible)
            {
                this.DroupDownBanks.IsVisible = false;
            }
            else
            {
                this.DroupDownBanks.IsVisible = true;
            }
        }

        // To Reveal ALL bank select dropdown
        private void OnDropDownAllbanksItemClick(object sender, EventArgs args)
        {
            try
            {
                // If args is not ItemTappedEventArgs, item is null and the property access throws
                // into the catch, which only hides the dropdown.
                var item = args as ItemTappedEventArgs;
                if (item.Item == null)
                {
                    return;
                }

                // Late binding: the tapped item must expose DisplayString and Value, as the
                // ItemDataSource entries built in LoadBanksAndPendingRequests do.
                dynamic itembindvar = item.Item;
                vm.AddBankSelBankName = itembindvar.DisplayString;
                vm.AddBankSelBankID = itembindvar.Value;
                DroupDownBanks.IsVisible = false;
            }
            catch (Exception ex)
            {
                DroupDownBanks.IsVisible = false;
            }
        }

        #region "Hide Withdraw Banks Dropdown"
        // To Reveal ALL bank Withdraw select dropdown
        public void OnWithdrawbanksClick(object sender, EventArgs args)
        {

        }
        #endregion

        private void OnDropDownWithdrawBanksItemClick(object sender, EventArgs args)
        {
            try
            {
                var item = args as ItemTappedEventArgs;
                if (item.Item == null)
                {
                    return;
                }
                // The saved-bank item must expose FirstName, LastName, AccountNumber, BankID,
                // BankName and DocumentID. If one is missing the exception is swallowed, and the
                // fields already assigned keep their new values.
                dynamic itembindvar = item.Item;
                vm.PlayerFirstName = itembindvar.FirstName;
                vm.PlayerLastName = itembindvar.LastName;
                vm.WithdrawAccountNo = itembindvar.AccountNumber;
                vm.WithdrawSelBankID = itembindvar.BankID;
                vm.WithdrawSelBankName = itembindvar.BankName;
                vm.WithdrawDocumentID = itembindvar.DocumentID;
                // Once a saved bank is chosen, the row gets an absolute height of 110 pixels,
                // converted by App.ConvertHeightPixelsToDp.
                vm.CashWExplblRowHeight = new GridLength(App.ConvertHeightPixelsToDp(110), GridUnitType.Absolute);
            }
            catch (Exception ex)
            {

            }
        }

        //Load a tab in next page
        private async Task HideAllTabs()
        {
            // Fades all four Box elements to opacity 0 and hides every content view. SetTabs then
            // restores the ones it needs. The work is synchronous even though a Task is returned.
            DashboardBox.Opacity = 0;
            WithdrawBox.Opacity = 0;
            RedeemBox.Opacity = 0;
            DepositBox.Opacity = 0;
            Deposit.IsVisible = false;
            KYCDocument.IsVisible = false;

            //Hide all others
            WithdrawMoney.IsVisible = false;
            Redeem.IsVisible = false;
            Profile.IsVisible = false;
            ChangeEmail.IsVisible = false;
        }

        #region cashier player payment gateway

        public static string GetRandomString()
        {
            // Path.GetRandomFileName gives an 8.3 name such as "abcdefgh.ijk". Removing the dot
            // leaves 11 characters, e.g. "abcdefghijk".
            var path = System.IO.Path.GetRandomFileName();
            path = path.Replace(".", "");
            return path;
        }

        // To load deposit webview page                                       
        private void OnOpenDepositPage(string Webwrl)
        {
            try
            {
                // The push is started without being awaited, so the timer below is set at once.
                PopupNavigation.Instance.PushAsync(new Views.CommanPages.DepositWebView("DepositMoney", Webwrl), true);
                // Three minutes after opening, deposit is re-enabled whether or not the web view
                // is still open. Returning false makes the timer fire only once.
                Device.StartTimer(TimeSpan.FromMinutes(3), () =>
                {
                    vm.IsAllowDeposit = true;
                    return false;
                });
            }
            catch (Exception ex)
            {
                vm.IsAllowDeposit = true;
            }
        }

        // To close PopupPage (WebView)
        private async Task PopupCloseCommand()
        {
            // Only the top popup is examined, matched by the text of its type name. Confirmation
            // pages and deposit web views are popped and re-enable deposit. Cancel-withdraw and
            // withdraw-confirm popups are just popped. Any other popup is left in place.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                if (!PopupNavigation.Instance.PopupStack.Last().ToString().Contains("CashierHomePage"))
                {
                    if (PopupNavigation.Instance.PopupStack.Last().ToString().Contains("ConfirmationPage") || 
                        PopupNavigation.Instance.PopupStack.Last().ToString().Contains("DepositWebView"))
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                        vm.IsAllowDeposit = true;
                    }
                    else if (PopupNavigation.Instance.PopupStack.Last().ToString().Contains("CancelWithdrawRequest")) 
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    else if (PopupNavigation.Instance.PopupStack.Last().ToString().Contains("WithdrawConfirmPopup"))
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                }

                // This is checked again after a possible pop. If the top entry's name contains
                // CashierHomePage and the withdraw receipt is visible, the receipt is hidden and
                // the game list is pushed on the main thread.
                if (PopupNavigation.Instance.PopupStack.Count > 0 && PopupNavigation.Instance.PopupStack.Last().ToString().Contains("CashierHomePage"))
                {
                    if (WithdrawReceiptView.IsVisible)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            WithdrawReceiptView.IsVisible = false;
                            await Navigation.PushAsync(new Views.Games.GameListview());
                        });
                    }
                }
            }
        }
        
        private async Task OnCloseKYCPopup()
        {
            // Calls the async void SetTabs without waiting, so the returned task completes before
            // the tab switch finishes.
            SetTabs("KYCDocument");
        }

        private async Task OnPaymentSucccessfull()
        {
            // After a gateway payment, the dashboard tab is opened, which reloads the balance and
            // history, and then the reference id is requested.
            SetTabs("DASHBOARD");
            vm.GetRefrenceId();
        }

        /// <summary>
        /// PayUMoney
        /// </summary>
        public void OnPaymentGatewayTap1(object sender, EventArgs args)
        {
            SetPaymentTab("PayUMoney");
        }

        /// <summary>
        /// PayTM
        /// </summary>
        public void OnPaymentGatewayTap2(object sender, EventArgs args)
        {
            SetPaymentTab("PayTM");
        }

        // To Set Selected Tab
        private void SetPaymentTab(string StrBtnName)
        {
            try
            {
                // Only the two known names change PaymentGatewayType. Any other string leaves the
                // current gateway unchanged.
                if (StrBtnName == "PayTM")
                {
                    vm.PaymentGatewayType = "PayTM";
                }
                else if (StrBtnName == "PayUMoney")
                {
                    vm.PaymentGatewayType = "PayUMoney";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-SetPaymentTab " + ex.Message.ToString());
            }
        }
        #endregion

        // To Cancel Withdraw Request
        private async void OnBtnPendingRequest(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The cancel popup opens only when the view model reports a pending request, and
                // not while an earlier one is still marked open.
                if (vm.IsPendingReqTransExists)
                {
                    if (ObjCancelWithdrawRequest != null)
                    {
                        if (ObjCancelWithdrawRequest.IsPageOpen) return;
                    }
                    ObjCancelWithdrawRequest = new CancelWithdrawRequest(vm.ObjPendingWithdrawTrans);
                    ObjCancelWithdrawRequest.IsPageOpen = true;
                    // The popup's refresh event is routed to OnRefreshWithdrawTab, so the withdraw
                    // tab can be redrawn after a cancellation.
                    ObjCancelWithdrawRequest.RefreshWithdrawTab += new RefreshWithdrawTabDelegate(OnRefreshWithdrawTab);
                    await PopupNavigation.Instance.PushAsync(ObjCancelWithdrawRequest, true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnBtnPendingRequest " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        // To Refresh Withdrwal Tab
        public void OnRefreshWithdrawTab()
        {
            // Switches to the withdraw tab first, then reloads banks and pending requests in the
            // background, which rebuilds the add-bank picker and dropdown.
            SetTabs("WITHDRAW");
            LoadBanksAndPendingRequests();
        }

        // To Show Withdrawal Conf
        private async void OnShowWithdrawConfirmPopup(WithdrawConditionsData ConfirmData)
        {
            try
            {
                // Same guard as the other popups: a new confirmation popup is created only when
                // none exists or the last one is no longer marked open.
                if (ObjWithdrawConfirmPopup != null)
                {
                    if (ObjWithdrawConfirmPopup.IsPageOpen) return;
                }
                ObjWithdrawConfirmPopup = new WithdrawConfirmPopup(ConfirmData);
                ObjWithdrawConfirmPopup.IsPageOpen = true;
                // Confirm and close both end in PopupCloseCommand, but only confirm goes on to
                // submit the withdrawal.
                ObjWithdrawConfirmPopup.PopupConfirm += new Views.CocossharpGameTable.POPUPPAGES.PopupCloseDelegate(WithdrawConfirmation_PopupConfirm);
                ObjWithdrawConfirmPopup.PopupClose += new Views.CocossharpGameTable.POPUPPAGES.PopupCloseDelegate(WithdrawConfirmation_PopupClose);
                await PopupNavigation.Instance.PushAsync(ObjWithdrawConfirmPopup, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnShowWithdrawConfirmPopup " + ex.Message.ToString());
            }
        }

        private async Task WithdrawConfirmation_PopupClose()
        {
            await PopupCloseCommand();
        }
        private async Task WithdrawConfirmation_PopupConfirm()
        {
            await PopupCloseCommand();
            // Runs after the top popup has been popped, so the confirmation is gone before the
            // withdrawal is submitted.
            await vm.OnSubmitWithdrawMoney();
        }


        // To Reveal ALL bank Withdraw select dropdown
        public async void ForWithdrawBank(object sender, EventArgs args)
                {

                }

        /// <summary>
        /// Called by the view model through ShowWithdrawBanks. Each entry is split on ';', and
        /// every entry must have at least three parts. Part 0 is the text shown. Part 2 adds a
        /// translated suffix: 1 or 3 adds lblSaveNotValid, 5 adds lblSaveDocReject, 7 adds
        /// lblSaveVerified, and any other value adds nothing. E.g. "BankA;x;7" is shown as "BankA-"
        /// plus the lblSaveVerified text.
        /// </summary>
        public async void LoadWithdrawBankMenuSlide(List<string> objBankDetails)
        {
            //to load banknames
            if (objBankDetails == null)
                return;

            ThreadHelper.SwitchToMainThread();
            WithdrawBanksPicker = new Picker();
            // Removes the earlier picker before the new one is added, so the layout holds just
            // this one.
            StackLayoutWithdrawBank.Children.Clear();
            for (int i = 0; i < objBankDetails.Count; i++)
            {
                string[] SplitDoc = objBankDetails[i].Split(';');
                string DocVal = "";
                if (SplitDoc[2] == "1" || SplitDoc[2] == "3")
                {
                    DocVal = "-" + translateExtension.TranslateTextValue("lblSaveNotValid").ToString();
                }
                else if (SplitDoc[2] == "5")
                {
                    DocVal = "-" + translateExtension.TranslateTextValue("lblSaveDocReject").ToString();
                }
                else if (SplitDoc[2] == "7")
                {
                    DocVal = "-" + translateExtension.TranslateTextValue("lblSaveVerified").ToString();
                }
                WithdrawBanksPicker.Items.Add(SplitDoc[0] + DocVal);
            }
            // Set before the SelectedIndexChanged handler is attached, so the first bank is shown
            // without notifying the view model.
            WithdrawBanksPicker.SelectedIndex = 0;

            WithdrawBanksPicker.Margin = new Thickness(0);
            WithdrawBanksPicker.VerticalOptions = LayoutOptions.Center;
            WithdrawBanksPicker.HorizontalOptions = LayoutOptions.Center;
            WithdrawBanksPicker.HeightRequest = 40;
            WithdrawBanksPicker.WidthRequest = 250;
            WithdrawBanksPicker.BackgroundColor = Color.White;
            WithdrawBanksPicker.SelectedIndexChanged += OnWithdrawPickerListIndexChange;
            StackLayoutWithdrawBank.Children.Add(WithdrawBanksPicker);
        }

        private async void OnWithdrawPickerListIndexChange(object sender, EventArgs e)
        {
            if (WithdrawBanksPicker.SelectedIndex != -1)
            {
                //to pass the values and trigger the event
                List<int> LstIndex = new List<int> { WithdrawBanksPicker.SelectedIndex };
                // The selected index is wrapped in a one-item list for the view model call.
                vm.GetValueDependOnSelectedDropDownIndex(LstIndex);
            }
        }

        public async void LoadBankMenuSlide(object objAllBanks)
        {
            try
            {
                //to load all banknames
                if (objAllBanks == null)
                    return;

                // The cast expects an ObservableCollection<BankDetails>. Any other type throws,
                // and the catch logs it.
                ObservableCollection<BankDetails> LstAllBanks = (ObservableCollection<BankDetails>)objAllBanks;
                if (LstAllBanks == null)
                    return;

                ThreadHelper.SwitchToMainThread();
                BankPicker = new Picker();
                StackLayoutBank.Children.Clear();
                for (int i = 0; i < LstAllBanks.Count; i++)
                {
                    BankPicker.Items.Add(LstAllBanks[i].DisplayString);
                }
                // As with the withdraw picker, this is set before the handler is attached, so the
                // first bank is shown without updating the view model.
                BankPicker.SelectedIndex = 0;

                BankPicker.Margin = new Thickness(0);
                BankPicker.VerticalOptions = LayoutOptions.Center;
                BankPicker.HorizontalOptions = LayoutOptions.Center;
                BankPicker.HeightRequest = 40;
                BankPicker.WidthRequest = 250;
                BankPicker.BackgroundColor = Color.White;
                BankPicker.SelectedIndexChanged += OnPickerListIndexChange;
                StackLayoutBank.Children.Add(BankPicker);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - LoadBankMenuSlide " + ex.Message.ToString());
            }
        }

        private async void OnPickerListIndexChange(object sender, EventArgs e)
        {
            try
            {
                if (BankPicker.SelectedIndex != -1)
                {
                    //to pass the values and trigger the event
                    vm.AddBankSelBankName = vm.AllBanksList[BankPicker.SelectedIndex].DisplayString;
                    vm.AddBankSelBankID = vm.AllBanksList[BankPicker.SelectedIndex].Value;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnPickerListIndexChange " + ex.Message.ToString());
            }
        }

        public async void OnTapSelectBank(object sender, EventArgs args)
        {
            try
            {
                // Each tap flips DroupDownStatus and swaps the arrow image. The sender must be an
                // Image.
                if (!vm.DroupDownStatus)
                {
                    vm.DroupDownStatus = true;
                    Image ImgSender = (Image)sender;
                    ImgSender.Source = ImageSource.FromFile("arrowUp.png");
                }
                else
                {
                    vm.DroupDownStatus = false;
                    Image ImgSender = (Image)sender;
                    ImgSender.Source = ImageSource.FromFile("arrowDown.png");
                }

                //to trigger the event open on click
                if (Device.RuntimePlatform == "Android")
                {
                    await Task.Delay(500);
                    BankPicker.Focus();
                    
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    BankPicker.Focus();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error - Cashier OnTapSelectBank " + ex.Message.ToString());
            }
        }

        // To list withdrawal bank details 
        // To Reveal SAVED bank select dropdown
        public async void LoadSaveBankMenuSlide(List<string> objCommandParameter, List<int> Index)
        {
            try
            {
                if (objCommandParameter == null)
                    return;

                // Moves the existing withdraw picker to Index[0], which raises its
                // SelectedIndexChanged handler when the index changes. Nothing happens before that
                // picker is built or while WithdrawBanksList is null.
                if (WithdrawBanksPicker != null)
                {
                    if (vm.WithdrawBanksList == null)
                        return;
                    WithdrawBanksPicker.SelectedIndex = Index[0];
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error - Cashier LoadSaveBankMenuSlide " + ex.Message.ToString());
            }
        }

        #region "Bank file Upload"
        public void OnUploadBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
                // The cropper's Success callback receives the file path and updates the view model
                // on the main thread. Exceptions are logged separately inside and outside that
                // callback.
                new NativeControls.ImageCropper { AspectRatioX = 0, AspectRatioY = 0, Success = (imageFile) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // On Android a file that fails IsFileSizeAllowed leaves the
                                // previous document untouched. Only the last '/' segment is kept
                                // as the name, e.g. "/data/x/img.jpg" gives "img.jpg".
                                if (Device.RuntimePlatform == "Android")
                                {
                                    var bytes = System.IO.File.ReadAllBytes(imageFile);
                                    if (IsFileSizeAllowed(bytes.Length))
                                    {
                                        vm.BankDocImg = ImageSource.FromFile(imageFile);
                                        string[] ImageName = imageFile.Split('/');
                                        vm.BankDocPathName = ImageName[ImageName.Length - 1];
                                        vm.BankDocImageArray = System.IO.File.ReadAllBytes(imageFile);
                                    }
                                }
                                else if (Device.RuntimePlatform == "iOS")
                                {
                                    // iOS skips the size check and stores the fixed name BankDoc1
                                    // for every image.
                                    vm.BankDocImg = ImageSource.FromFile(imageFile);
                                    // to ensure image view file name remaina same while click ib delete  
                                    vm.BankDocPathName = "BankDoc1";
                                    vm.BankDocImageArray = System.IO.File.ReadAllBytes(imageFile);
                                }
                            }
                            catch(Exception ex)
                            {
                                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick[INNER] " + ex.Message.ToString());
                            }
                        });
                    }
                }.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick " + ex.Message.ToString());
            }
        }

        public void OnDeleteBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
                // Puts back the AddFiles.png placeholder. The byte array keeps its object and
                // length, but every byte is zeroed.
                vm.BankDocImg = "AddFiles.png";
                if (vm.BankDocImageArray != null)
                {
                    Array.Clear(vm.BankDocImageArray, 0, vm.BankDocImageArray.Length);
                }
                vm.BankDocPathName = "";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnDeleteBankDocImageClick " + ex.Message.ToString());
            }
        }
        #endregion

        private async void OnActionPendingReq()
        {
        }
    }
}
