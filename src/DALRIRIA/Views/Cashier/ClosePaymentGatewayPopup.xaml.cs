/*
 * Shows a yes/no confirmation popup for closing the payment gateway. Both buttons remove the popup
 * from the Rg popup stack, and Yes then raises PopupClose so the owner can act on the choice.
 * IsPageOpen gates removal, and OnDisappearing resets it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.UtilityClasses;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClosePaymentGatewayPopup : PopupPage {
        /// <summary>
        /// Must be set true by whoever pushes the popup; while false, ClosePopup does nothing.
        /// </summary>
        public bool IsPageOpen;

        public ClosePaymentGatewayPopup() {
            InitializeComponent();
        }

        private async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            try {
                // The popup is removed before the event fires, so handlers run with the popup
                // already gone.
                await ClosePopup();
                PopupClose?.Invoke();
            } catch (Exception e) {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnYes " + e.Message);
            }
        }

        private async void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            try {
                await ClosePopup();
            } catch (Exception e) {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnNo " + e.Message);
            }
        }

        private async void OnBtnClosePopup(object sender, EventArgs args) {
            await ClosePopup();
        }

        public async Task ClosePopup() {
            try {
                if (IsPageOpen) {
                    // Checking the stack avoids removing a page that was already popped elsewhere.
                    if (PopupNavigation.Instance.PopupStack.Contains(this)) {
                        await PopupNavigation.Instance.RemovePageAsync(this);
                    }
                }
            }
            catch (Exception e) {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup-ClosePopup " + e.Message);
            }

        }

        #region -----Overrides-----

        protected override bool OnBackButtonPressed() {
            // Returning false does not cancel the back press.
            return false;
        }
        protected override void OnDisappearing() {
            base.OnDisappearing();
            IsPageOpen = false;
            // Clearing Content leaves the page blank if the same instance is pushed again.
            Content = null;
        }

        #endregion
        /// <summary>
        /// Raised only from OnBtnYes.
        /// </summary>
        public event PopupCloseDelegate PopupClose;
    }
}
