/*
 * Shows the withdrawal condition figures for one withdrawal request in a popup and lets the user
 * confirm or cancel it. The data object passed to the constructor fills the labels each time the
 * popup appears. Yes raises PopupConfirm only when the eligible amount is above zero; otherwise a
 * toast is shown and the popup stays open. No, the close button and the back button raise
 * PopupClose. Every handler except back first removes the popup from the popup stack and then
 * raises its event, and each catches and logs its own exceptions.
 */
using Newtonsoft.Json;
using Plugin.Settings;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawConfirmPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public bool IsPageOpen = false;

        /// <summary>
        /// Read by ShowWithdrawDataList and OnBtnYes; if it is null, both throw inside their try
        /// blocks, which only log the error.
        /// </summary>
        WithdrawConditionsData ObjWithdrawData;

        public WithdrawConfirmPopup(WithdrawConditionsData ObjWithdraw)
        {
            InitializeComponent();
            ObjWithdrawData = ObjWithdraw;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the labels always reflect the current ObjWithdrawData.
            ShowWithdrawDataList();
        }

        public void ShowWithdrawDataList()
        {
            try 
            {
                lblWithdrawAmount.Text = "Withdraw Amount : " + ObjWithdrawData.WithdrawAmount;
                lblActualWithdrawAmount.Text = "Eligible Withdraw Amount: " + ObjWithdrawData.ActualWithdraw;
                lblWagerCharge.Text = "Wager Charge : " + ObjWithdrawData.WagerCharge;
                lblAccumWager.Text = "Accumulated Wager : " + ObjWithdrawData.AccumWagere;
                lblExpectedVIP.Text = "Expected VIP Point : " + ObjWithdrawData.ExpectedVIPPoint;
                lblAccumVIP.Text = "Accumulated VIP : " + ObjWithdrawData.AccumVIP;
                lblTDS.Text = "TDS Amount : " + ObjWithdrawData.TDSAmount;
                // With TotalWithdrawal 500 and TotalDeposit 300 the label reads "200 = 500 - 300
                // ".
                double formulavalue = ObjWithdrawData.TotalWithdrawal - ObjWithdrawData.TotalDeposit;
                lblFormulaValues.Text = string.Format("{0} = {1} - {2} ", formulavalue, ObjWithdrawData.TotalWithdrawal, ObjWithdrawData.TotalDeposit);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowWithdrawDataList : " + ex.Message);
            }
        }

        private async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            
            try {
                // A zero or negative eligible amount blocks confirmation.
                if(ObjWithdrawData.ActualWithdraw > 0)
                {
                    // Awaited before the event fires, so subscribers run after the popup has left
                    // the stack.
                    await ClosePopup();
                    PopupConfirm?.Invoke();
                }
                else
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("toastMsgEligibleWithdrawAmount").ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnYes " + ex.Message.ToString());
            }
        }

        private async void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try {
                await ClosePopup();
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnNo " + ex.Message.ToString());
            }
        }

        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            try {
                await ClosePopup();
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        public async Task ClosePopup()
        {
            try
            {
                // The Contains check turns a second close, such as a close button press after Yes,
                // into a no-op rather than a failed removal.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup-ClosePopup " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Raises PopupClose without calling ClosePopup; returning false leaves the back press
            // unhandled here.
            PopupClose?.Invoke();
            return false;
        }

        /// <summary>
        /// Subscribers must attach before the popup is shown, or the null-conditional invokes do
        /// nothing.
        /// </summary>
        public event PopupCloseDelegate PopupConfirm;
        public event PopupCloseDelegate PopupClose;

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Drops the page's visual content when the popup leaves the screen.
            Content = null;
        }

    }

}
