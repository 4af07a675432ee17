/*
 * Builds settings popups on one base page: a close image that pops the top popup, above a centered
 * header, in a StackLayout that subclasses extend. The password and e-mail popups show just that
 * header. The language popup adds one tappable label per language, and a tap on a language other
 * than the stored one pushes a confirmation popup.
 */
using System;
using DalriRia.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.Views.Profile
{
    /// <summary>
    /// A settings popup of a header and a close button
    /// </summary>
    public class PlainSettingPopup : PopupPage
    {
        public bool IsPageOpen;

        /// <summary>
        /// Set in the base constructor, which runs before any subclass constructor body, so
        /// subclasses can append their rows below the header.
        /// </summary>
        protected readonly StackLayout Layout;

        public PlainSettingPopup(string header)
        {
            var close = new Image { StyleId = "ImgClosePopup", Source = AnimationCLS.Icon_PopupPageClose, HorizontalOptions = LayoutOptions.End };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => PopupNavigation.Instance.PopAsync();
            close.GestureRecognizers.Add(tap);
            Layout = new StackLayout { Children = { close, new Label { Text = header, FontSize = App.DefaultFontSize20, HorizontalOptions = LayoutOptions.Center } } };
            Content = Layout;
            // A tap outside the content leaves the popup open; the close image closes it.
            CloseWhenBackgroundIsClicked = false;
            FlowDirection = Localization.Current.FlowDirection;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }

    public class Changepassword : PlainSettingPopup
    {
        public Changepassword() : base("Change Password")
        {
        }
    }

    public class BindMailBox : PlainSettingPopup
    {
        public BindMailBox() : base("Bind Email")
        {
        }
    }

    /// <summary>
    /// The app's languages: picking another one asks to restart the app, which stores it (ConfirmLanguageSetting)
    /// </summary>
    public class LanguagePopup : PlainSettingPopup
    {
        public LanguagePopup(string openedFrom) : base("Language")
        {
            foreach (var language in new[] { new[] { "en", "English" }, new[] { "he", "עברית" } })
            {
                var label = new Label { Text = language[1], FontSize = App.DefaultFontSize18 };
                var tap = new TapGestureRecognizer();
                // Each foreach iteration has its own language variable, so each label's handler
                // passes its own code, such as "he" for the second label.
                tap.Tapped += (s, e) => OnLanguageTapped(language[0]);
                label.GestureRecognizers.Add(tap);
                Layout.Children.Add(label);
            }
        }

        /// <summary>
        /// Exceptions are caught here because one that leaves an async void handler reaches no
        /// caller.
        /// </summary>
        private async void OnLanguageTapped(string lang)
        {
            try
            {
                // Tapping the language already stored does nothing, so no confirmation popup
                // opens.
                if (lang == SettingsImplementationChanges.Lang)
                {
                    return;
                }
                await PopupNavigation.Instance.PushAsync(new ConfirmLanguageSetting(lang));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LanguagePopup-OnLanguageTapped " + ex.Message);
            }
        }
    }
}
