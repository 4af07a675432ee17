/*
 * Shows the player's profile, bound to the app-wide user view model. Each tapped row becomes an
 * animated popup pushed through Rg.Plugins.Popup: settings, nickname, avatar, feedback records,
 * contact, or a web view whose CallFrom is the tapped element's ClassId. Back pops the modal
 * stack, so the page expects to be shown modally.
 */
using System;
using DalriRia.UtilityClasses;
using DalriRia.Views.CommanPages;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    /// <summary>
    /// The player's profile, opened from the lobby's nickname: it opens the settings, the profile popups and the site's pages
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            // Set before InitializeComponent, so the XAML's bindings resolve against the user view
            // model as they are created.
            BindingContext = App.objMainUserViewModel;
            InitializeComponent();
            FlowDirection = Localization.Current.FlowDirection;
        }

        private void OnBackTapped(object sender, EventArgs args)
        {
            // The pop is not awaited, so the handler returns before the page is gone.
            Navigation.PopModalAsync();
        }

        private void OnSettingsTapped(object sender, EventArgs args)
        {
            Open(new SettingPopup());
        }

        private void OnNicknameTapped(object sender, EventArgs args)
        {
            Open(new ChangeNicknamePopup());
        }

        private void OnAvatarTapped(object sender, EventArgs args)
        {
            Open(new SetPlayerAvatarPopup());
        }

        private void OnFeedbackTapped(object sender, EventArgs args)
        {
            Open(new FeedbackRecordList());
        }

        private void OnContactTapped(object sender, EventArgs args)
        {
            Open(new ContactPopup());
        }

        /// <summary>
        /// The site's pages: the row's ClassId is the page's CallFrom
        /// </summary>
        private void OnWebPageTapped(object sender, EventArgs args)
        {
            Open(new ProfileWebView(((Element)sender).ClassId));
        }

        /// <summary>
        /// Shared by every tap handler; an error while pushing is logged instead of escaping the
        /// async void method.
        /// </summary>
        private async void Open(PopupPage popup)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(popup, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePage-Open " + ex.Message);
            }
        }
    }
}
