/*
 * A popup asks the user to confirm switching user or logging out, with Hebrew or English text
 * chosen from the current language and the caller's tag. Confirming disables Yes, tries to send
 * logout, unsubscribe messages and close the socket, logs any failure, then asks a platform
 * service on the main thread to close the application. Declining or closing pops the top popup
 * when the stack is not empty.
 */
using System;
using TouchEffect;
using TouchEffect.EventArgs;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using DalriRia;
using DalriRia.UtilityClasses;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.Models;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchAccountPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Declaration
        /// <summary>
        /// The caller's tag; only "SETTINGS" and "LOGOUT" set a message, and any other value leaves
        /// AlertMessage as it was.
        /// </summary>
        string openedFrom;
        public bool IsPageOpen = false;
        #endregion

        #region Cosntructor
        /// <summary>
        /// Because the parameter is dynamic, the conversion to the string field is bound at runtime
        /// and throws if the argument is not convertible to string.
        /// </summary>
        public SwitchAccountPopup(dynamic openedFrom)
        {
            this.openedFrom = openedFrom;
            InitializeComponent();

            this.FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;

        }
        #endregion

        #region Events

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The text is chosen on every appearance, so a language change between openings is
            // picked up.
            if (openedFrom == "SETTINGS")
            {
                if (SettingsImplementationChanges.Lang == "he")
                    AlertMessage.Text = "האם אתה באמת רוצה להחליף משתמש?";
                else
                    AlertMessage.Text = "Do you really want to switch user?";
            }
            else if (openedFrom == "LOGOUT")
            {


                if (SettingsImplementationChanges.Lang == "he")
                    AlertMessage.Text = "האם אתה באמת רוצה להתנתק?";
                else
                    AlertMessage.Text = "Do you really want to Logout?";

            }
        }


        private async void OnBtnYes(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                DisableButton(true);
                // The inner try means a failed logout, unsubscribe or socket close is only logged,
                // and the application close is still requested.
                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog($"ERROR SwitchAccountPopup OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
                }
                // If no ICloseApplication implementation is registered, nothing closes and the
                // popup stays open.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var CloseApplication = DependencyService.Get<ICloseApplication>();
                    if (CloseApplication != null)
                    {
                        CloseApplication.closeApplication();
                    }

                });
                // This runs right after the close is queued, not after it completes, so Yes is
                // enabled again immediately.
                DisableButton(false);

            }
            catch (Exception)
            {


            }
        }
        private void OnBtnNo(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Popping is skipped when the stack is empty; PopAsync is not awaited, so the
                // handler returns before the popup is removed.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {


            }
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {


            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Only Yes is toggled, which blocks repeat taps while logout runs.
        /// </summary>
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
        #endregion

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        /// <summary>
        /// Returning false leaves the back press unhandled, so the default back behaviour applies.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }



}
