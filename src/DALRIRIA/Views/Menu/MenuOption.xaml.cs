/*
 * Handles the menu view's taps. Each handler first raises OnMenuClicked with false, then opens its
 * target: the career page as a modal on the app's main page, or the switch-account popup in logout
 * mode.
 */
using System;
using DalriRia.UtilityClasses;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.Views.Menu
{
    /// <summary>
    /// The real-money player's menu: career, logout
    /// </summary>
    public partial class MenuOption : ContentView
    {
        public event GlobalMenunDelegate OnMenuClicked;

        public MenuOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Failures are only logged, because an async void handler has no caller to receive them.
        /// </summary>
        private async void OnCareerClick(object sender, EventArgs args)
        {
            try
            {
                OnMenuClicked?.Invoke(false);
                await Application.Current.MainPage.Navigation.PushModalAsync(new Career.Career());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption-OnCareerClick " + ex.Message);
            }
        }

        private async void OnLogoutClick(object sender, EventArgs args)
        {
            try
            {
                OnMenuClicked?.Invoke(false);
                await PopupNavigation.Instance.PushAsync(new Profile.SwitchAccountPopup("LOGOUT"), true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption-OnLogoutClick " + ex.Message);
            }
        }
    }
}
