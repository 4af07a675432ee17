/*
 * Shows a popup saying the session has ended, either because of a login elsewhere or because an
 * administrator removed the user, in Hebrew or English depending on the language setting. The
 * constructor picks the message from the case string. The Yes handler logs out through the shared
 * user view model, drops message subscriptions and closes the app through a platform service.
 */
using System;
using DalriRia.LanguageHelpers;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CommanPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogoutPopup : Rg.Plugins.Popup.Pages.PopupPage
    {

        public LogoutPopup(string FromCase)
        {
            BindingContext = this;
            InitializeComponent();
            try
            {
                // Any other case value leaves the label with the text set in XAML.
                switch (FromCase)
                {
                    case "LOGOUT":
                        // Only "he" selects Hebrew; any other language value falls back to
                        // English.
                        if (SettingsImplementationChanges.Lang == "he")
                        {
                            lblLogoutBodyMsg.Text = "מחובר במקום אחר";
                        }
                        else
                        {
                            lblLogoutBodyMsg.Text = "Logged in elsewhere";
                        }
                        break;
                    case "KICKED":
                        if (SettingsImplementationChanges.Lang == "he")
                        {
                            // The email comes from the shared view model; if reading it throws,
                            // the catch below logs the error and the label keeps its XAML text.
                            lblLogoutBodyMsg.Text = App.objMainUserViewModel.UserEmail + ", אתה נבעט על ידי המנהל שלנו.";
                        }
                        else
                            lblLogoutBodyMsg.Text = App.objMainUserViewModel.UserEmail + ", You are kicked by our administrator.";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("ERROR LogoutPopup switch " + "CMD=" + FromCase + "  " + "MESSAGE : " + ex.Message + " ," + "STACK TRACE : " + ex.StackTrace);
            }

        }

        private async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            DisableButton(true);
            try
            {
                // The logout is awaited first, so the server call finishes before subscriptions
                // are dropped and the app closes.
                await App.objMainUserViewModel.SendLogout();
                ModCommon.UnsubscribeMessage();
                Device.BeginInvokeOnMainThread(()=> 
                {
                    ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                    // With no platform closer registered, nothing closes and IsDirectLogin stays
                    // unchanged.
                    if (closer != null)
                    {
                        App.objMainUserViewModel.IsDirectLogin = false;
                        closer.closeApplication();

                    }
                });

                // BeginInvokeOnMainThread only queues the close, so the button is re-enabled
                // without waiting for it.
                DisableButton(false);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("ERROR LogoutPopup OnBtnYes " + "MESSAGE : " + ex.Message + " ," + "STACK TRACE : " + ex.StackTrace);
                DisableButton(false);
            }

        }
        public void DisableButton(bool IsDisable)
        {
            if (IsDisable)
                ImgYes.IsEnabled = false;
            else
                ImgYes.IsEnabled = true;
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the content releases this page's view tree once it leaves the screen.
            this.Content = null;

        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup can only be left through its
            // button.
            return true;

        }

    }
}
