/*
 * Confirms a language change in a popup. Confirming stores the chosen language, logs out,
 * unsubscribes messages and closes the socket, then asks the platform's close-application service
 * to quit. The cancel and close handlers only pop the top popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmLanguageSetting : PopupPage
    {
        /// <summary>
        /// Language passed in by the caller; it is written to the setting only when the user
        /// confirms.
        /// </summary>
        private readonly string lang;

        public ConfirmLanguageSetting(string lang)
        {
            this.lang = lang;
            BindingContext = this;
            InitializeComponent();
        }

        private async void Handle_TouchCompleted(object sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Disables the yes control so a second tap can't start another logout while this
                // one is awaited.
                DisableButton(true);
                // Stored before logout, so the choice is kept even if logout or socket closing
                // throws; that error is only logged and the flow goes on.
                SettingsImplementationChanges.Lang = lang;
                try
                {
                    // logout
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
					// close socket connection
					App.objMainUserViewModel.CloseSocketConnection();

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog(string.Format("ERROR ConfirmLanguageSetting OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }
				// Closing is queued to the main thread, and the button is re-enabled right after
				// queuing, before the close has run.
				Device.BeginInvokeOnMainThread(() =>
				{
					ICloseApplication closer = DependencyService.Get<ICloseApplication>();
					// With no registered implementation, nothing closes and the app keeps running.
					if (closer != null)
					{
						closer.closeApplication();
					}
				});
				DisableButton(false);
            }
            catch (Exception)
            {
            }
        }

        private void CancelHandle_TouchCompleted(object sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Pops only when a popup is on the stack.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }
        public void DisableButton(bool IsDisable)
        {
            if (IsDisable)
            {
                ImgYes.IsEnabled = false;
            }
            else
            {
                ImgYes.IsEnabled = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
