/*
 * Shows a settings menu whose entries come from the profile view model, and opens a separate popup
 * page for whichever entry is tapped. The constructor sets the binding context, builds the XAML,
 * applies the localized flow direction, then starts loading the list without awaiting it. Taps
 * pass through Handle_ItemTapped to OnSetttingTap, which compares the item's SMenuName against
 * fixed strings and pushes the matching page onto the popup stack, checking each page's IsPageOpen
 * flag first so it is not pushed twice. Errors are written with ModCommon.TraceLog and not
 * rethrown.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPopup : PopupPage
    {
        /// <summary>
        /// Serves both as the BindingContext and as the source of SettingsMenuList for the list
        /// view.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Created once with this popup and pushed again on every tap, so its IsPageOpen flag
        /// carries over between openings; the sound, theme, game, language, switch-account and chat
        /// pages work the same way.
        /// </summary>
        GeneralSettingPopupPage ObjGeneralSettingPopupPage = new GeneralSettingPopupPage();
        SoundSettingPopupPage ObjSoundSettingPopupPage = new SoundSettingPopupPage();
        ThemeSettingPopupPage ObjThemeSettingPopupPage = new ThemeSettingPopupPage();
        GameSettingPopupPage ObjGameSettingPopupPage = new GameSettingPopupPage();

        LanguagePopup ObjLanguagePopup = new LanguagePopup("Settings");
        /// <summary>
        /// Stays null until the first Password tap, then holds the most recently opened instance.
        /// </summary>
        Changepassword ObjChangepassword;
        SwitchAccountPopup ObjSwitchAccountPopup = new SwitchAccountPopup("SETTINGS");
        ChatSettingPopup ObjChatSettingPopup = new ChatSettingPopup();
        BindMailBox ObjBindMailBox;

        public SettingPopup()
        {
            // Set before InitializeComponent, so the bindings created from the XAML already see
            // vm.
            BindingContext = vm;
            InitializeComponent();
            FlowDirection = Localization.Current.FlowDirection;
            // The method is async void, so the constructor returns before the list is loaded; the
            // menu fills in once ShowSettingList completes.
            BindDataToSettingsListView();

        }

        #region BUTTON CLICK OR TAB EVENT IN SETTINGS POPUP 
        //CLOSE BUTTON TAP


        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Guards against popping an empty stack; PopAsync is not awaited and removes
                // whatever popup is on top.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {
            }
        }



        //BIND SETTINGS LIST VIEW FROM VIEW MODEL
        public async void BindDataToSettingsListView()
        {
            try
            {
                // Awaited before assigning, so ItemsSource receives the filled list; if
                // ShowSettingList throws, ItemsSource is never set and only the message is logged.
                await vm.ShowSettingList();
                SettingsMenu.ItemsSource = vm.SettingsMenuList;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-BindDataToSettingsListView " + ex.Message.ToString());
            }
        }


        //SETTINGS LIST ITEM TAP EVENT
        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // A tap that carries no item is ignored.
                if (e.Item == null)
                    return;
                OnSetttingTap(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-Handle_ItemTapped " + ex.Message.ToString());
            }
        }


        //ON SETTINGS LIST ITEM TAPPED
        public async void OnSetttingTap(dynamic ObjSettings)
        {
            try
            {
                // The item is dynamic, so SMenuName is resolved at run time; an item without that
                // property throws, which the outer catch logs. Matching is exact and
                // case-sensitive, and a name matching no branch does nothing.
                if (ObjSettings.SMenuName == "General")
                {
                    if (!ObjGeneralSettingPopupPage.IsPageOpen)
                    {
                        // The flag is set before the await, so a second tap during the push
                        // animation finds it true and skips the push.
                        ObjGeneralSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGeneralSettingPopupPage, true);
                    }

                    return;
                }
                if (ObjSettings.SMenuName == "Sound")
                {
                    if (!ObjSoundSettingPopupPage.IsPageOpen)
                    {
                        ObjSoundSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSoundSettingPopupPage, true);

                    }
                    return;
                }

                if (ObjSettings.SMenuName == "Theme")
                {
                    if (!ObjThemeSettingPopupPage.IsPageOpen)
                    {
                        ObjThemeSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjThemeSettingPopupPage, true);

                    }
                    return;
                }
                if (ObjSettings.SMenuName == "Password")
                {
                    try
                    {
                        // A new page is built only when there is none yet or the previous one is
                        // no longer marked open.
                        if (ObjChangepassword != null && ObjChangepassword.IsPageOpen)
                            return;
                        // A fresh instance on every opening, unlike the reused pages above.
                        ObjChangepassword = new Changepassword();
                        ObjChangepassword.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChangepassword, true);
                    }
                    catch (Exception e)
                    {
                        ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN CHANNGE PASSWORD] " + e.Message.ToString());
                    }

                    return;
                }
                if (ObjSettings.SMenuName == "Game")
                {
                    if (!ObjGameSettingPopupPage.IsPageOpen)
                    {
                        ObjGameSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGameSettingPopupPage, true);
                    }
                    return;
                }
                if (ObjSettings.SMenuName == "Language")
                {
                    if (!ObjLanguagePopup.IsPageOpen)
                    {
                        ObjLanguagePopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjLanguagePopup, true);
                    }
                    return;
                }
                if (ObjSettings.SMenuName == "SwitchAccount")
                {
                    if (!ObjSwitchAccountPopup.IsPageOpen)
                    {
                        ObjSwitchAccountPopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSwitchAccountPopup, true);
                    }
                    return;
                }

                if (ObjSettings.SMenuName == "Chat")
                {
                    if (!ObjChatSettingPopup.IsPageOpen)
                    {
                        ObjChatSettingPopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChatSettingPopup, true);
                    }
                    return;
                }


                if (ObjSettings.SMenuName == "BINDEMAIL")
                {
                    try
                    {
                        // Same pattern as the password page: reopening is blocked while the
                        // previous instance is marked open.
                        if (ObjBindMailBox != null && ObjBindMailBox.IsPageOpen)
                            return;
                        // Replaces the field with a new instance each time the entry is opened.
                        ObjBindMailBox = new BindMailBox();
                        ObjBindMailBox.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjBindMailBox, true);
                    }
                    catch (Exception e)
                    {
                        ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN BINDEMAIL POPUP] " + e.Message.ToString());
                    }



                    return;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-OnSetttingTap " + ex.Message.ToString());
            }
        }

        #endregion

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so the default back handling
            // runs.
            return false;
        }

        protected override void OnDisappearing()
        {
            // Runs the base handling before the content is removed.
            base.OnDisappearing();
            // Drops the page's visual tree once it has disappeared; showing this same instance
            // again would display no content.
            this.Content = null;
        }
    }
}
