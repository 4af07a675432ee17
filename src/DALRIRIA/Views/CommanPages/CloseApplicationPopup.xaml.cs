/*
 * Asks the user to confirm quitting the app. Tapping Yes disables the Yes button, sets the logout
 * flag on the shared view model, sends the logout, unsubscribes messages and closes the socket,
 * then calls the platform close service. A failure in those logout steps is logged and the close
 * still runs. No and the close control only pop the top popup, and disappearing drops the page's
 * content.
 */
using Rg.Plugins.Popup.Services;
using System;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using TouchEffect;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseApplicationPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Public Prroperty
        /// <summary>
        /// Reset to false in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;
        
        #endregion
        public CloseApplicationPopup()
        {
            // Binding to itself lets the XAML bind to this page's own members.
            BindingContext = this;
            InitializeComponent();
        }


        #region Execution Code


        async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Disabled before the await so a second tap cannot start another logout while the
                // first is still running.
                DisableButton(true);
                App.objMainUserViewModel.IsLogoutLiveEventCall = true;

                #region [App Close Code]

                // Kept in its own try so a failed logout, unsubscribe or socket close is only
                // logged and the app still closes below.
                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog($"ERROR CloseApplicationPopup OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
                }

                // If no platform implementation is registered this is null, so the app stays open
                // and the Yes button is enabled again.
                var closeApp = DependencyService.Get<ICloseApplication>();
                if (closeApp != null)
                    closeApp.closeApplication();
                
                #endregion


                DisableButton(false);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseApplicationPopup OnBtnYes " + ex.Message.ToString());
            }

        }
        
        void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        #endregion

        #region Common Method
        public void ClosePopup()
        {
            try
            {
                // PopAsync removes whichever popup is on top. It is not awaited, so this returns
                // before that popup is gone.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseApplicationPopup ClosePopup " + ex.Message.ToString());
            }
        }

        public void DisableButton(bool IsDisable)
        {
            try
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
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseApplicationPopup DisableButton " + ex.Message.ToString());
            }
        }


        #endregion

        protected override bool OnBackButtonPressed()
        {
            // False leaves the back press unhandled by this page.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // InitializeComponent runs only in the constructor, so showing this same instance
            // again would show no content.
            Content = null;
        }
    }
}
