/*
 * Shows a popup listing a player's pending withdrawal transactions and lets the player cancel one
 * of them. Tapping a row's cancel image stores that row and opens a confirmation popup. When the
 * confirmation raises PopupClose, OnConfirmCancel sends a CancelPendingRequest call built from the
 * stored row and the current user. It shows a toast with the result, and on success notifies
 * RefreshWithdrawTab subscribers and closes the popup. The tap must come before the confirmation,
 * because ObjPendingTransList is the only state that links them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using DalriRia.Models;
using Newtonsoft.Json;
using DalriRia.WebCall;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.LanguageHelpers;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;

namespace DalriRia.Views.Cashier
{
    /// <summary>
    /// Takes no arguments and is raised only after a cancel call succeeds, so subscribers can
    /// reload their withdrawal data.
    /// </summary>
    public delegate void RefreshWithdrawTabDelegate();

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelWithdrawRequest : PopupPage
    {
        #region Property
        /// <summary>
        /// Defaults to false and binds two-way; it is true only while the cancel call is running.
        /// </summary>
        public static readonly BindableProperty IsInProcessProperty = BindableProperty.Create(nameof(IsInProcess), typeof(bool), typeof(CancelWithdrawRequest), false, BindingMode.TwoWay);
        /// <summary>
        /// Holds the row picked by the latest cancel tap, which OnConfirmCancel reads for the
        /// request and transaction ids.
        /// </summary>
        PendingTransList ObjPendingTransList;
        /// <summary>
        /// Cleared in OnDisappearing once the popup leaves the screen.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// Kept so a second confirmation popup is not pushed while the current one reports itself
        /// open.
        /// </summary>
        DalriRia.Views.CommanPages.ConfirmationPage ObjConfirmationPage;

        public bool IsInProcess
        {
            get { return (bool)GetValue(IsInProcessProperty); }
            set { SetValue(IsInProcessProperty, value); }
        }
        #endregion

        #region event declaration

        public event RefreshWithdrawTabDelegate RefreshWithdrawTab;
        #endregion

        #region constructor
        public CancelWithdrawRequest(PlayerPendingTransactions ObjPendingWithdrawTrans)
        {
            // Set before InitializeComponent so XAML bindings such as IsInProcess resolve against
            // this page.
            this.BindingContext = this;
            InitializeComponent();

            // The XAML element named PendingTransList gets its rows from the
            // ObjPendingTransactions collection of the passed object.
            PendingTransList.ItemsSource = ObjPendingWithdrawTrans.ObjPendingTransactions;
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

       
        private void OnCancelRequest(object sender, EventArgs e)
        {
            
            try
            {
                // Cleared first so a failed cast cannot leave a row from an earlier tap in place.
                ObjPendingTransList = null;

                // The sender is expected to be the row's Image, whose BindingContext is the row
                // item; any other sender type throws and is logged.
                Image ImgCancel = (Image)sender;
                ObjPendingTransList = (PendingTransList)ImgCancel.BindingContext;

                if (ObjPendingTransList != null)
                {
                    ShowConfirmationoPopup();
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest OnCancelRequest " + ex.Message.ToString() + ex.StackTrace);

            }
        }

        public async void ShowConfirmationoPopup()
        {
            try
            {
                // Stops repeated taps from stacking confirmation popups.
                if (ObjConfirmationPage != null && ObjConfirmationPage.IsPageOpen)
                {
                    return;
                }

                ObjConfirmationPage = new CommanPages.ConfirmationPage();

                ObjConfirmationPage.IsPageOpen = true;
                // Each new confirmation page gets its own subscription, so the cancel runs when
                // that popup closes.
                ObjConfirmationPage.PopupClose += OnConfirmCancel;
                await PopupNavigation.Instance.PushAsync(ObjConfirmationPage, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ShowConfirmationoPopup " + ex.Message.ToString() + ex.StackTrace);

            }
        }

        public async Task OnConfirmCancel()
        {
            try
            {
                IsInProcess = true;

                CancelPendingRequestFilter objCancelPend = new CancelPendingRequestFilter();
                objCancelPend.SkinId = App.objMainUserViewModel.SkinID;
                objCancelPend.RequestId = ObjPendingTransList.RequestId;
                objCancelPend.TransactionId = ObjPendingTransList.TransId;
                objCancelPend.NickName = App.objMainUserViewModel.UserEmail;
                objCancelPend.IPAddress = ModCommon.MyIPAddress;

                string Result = await WebServiceCall.GetDataFromAPI("CancelPendingRequest", objCancelPend);
                // The response is parsed as a plain object, so any non-null JSON value counts as
                // success and a JSON null gives the error toast.
                var ResultDownloded = JsonConvert.DeserializeObject<object>(Result);
                if (ResultDownloded != null)
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgWithdrawReqCancel").ToString());
                    // The null-conditional call means having no subscribers is harmless.
                    RefreshWithdrawTab?.Invoke();
                    ClosePopup();
                }
                else
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSomethingWentWrong").ToString());
                }


                // Reached on both branches, so the busy flag is reset whether or not the cancel
                // succeeded.
                IsInProcess = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest OnConfirmCancel " + ex.Message.ToString() + ex.StackTrace);
                IsInProcess = false;
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSomethingWentWrong").ToString());
            }
        }

        public void ClosePopup()
        {
            try
            {
                // This check lets the close button and a successful cancel both call ClosePopup
                // without trying to remove a page that is no longer on the stack.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this, true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ClosePopup " + ex.Message.ToString());
            }
        }


        
        #endregion

        #region Override Method
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Marks the page closed whenever it disappears, whatever closed it.
            IsPageOpen = false;
        }
        #endregion
    }


}
