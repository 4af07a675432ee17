/*
 * Shows four general settings as toggles and saves them back to the stored settings. OnAppearing
 * copies each value from SettingsImplementationChanges into the view model and shows it through a
 * pair of stacked buttons: the variant ending in 1 at opacity 1 means on, and the plain one at
 * opacity 1 means off. Each click handler reads that opacity as the current state and flips both
 * the buttons and the view-model flag. SaveGeneralSetting writes the view model back, and is
 * called by the confirm touch and by reset; cancel and close only pop the popup.
 */
namespace DalriRia.Views.Profile
{
    using System;
    using DalriRia.UtilityClasses;
    using DalriRia.ViewModels.Profile;
    using TouchEffect.EventArgs;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    /// <summary>
    /// Popup for the general settings options
    /// </summary>
    /// <seealso cref="Rg.Plugins.Popup.Pages.PopupPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Holds the edited values until SaveGeneralSetting copies them out. Each new popup gets
        /// its own instance.
        /// </summary>
        private ProfilePageViewModel vm = new ProfilePageViewModel();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralSettingPopupPage"/> class.
        /// </summary>
        public GeneralSettingPopupPage()
        {
            // Assigned before InitializeComponent so bindings declared in the XAML resolve against
            // this view model as the controls are built.
            BindingContext = vm;
            InitializeComponent();
            FlowDirection = Localization.Current.FlowDirection;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {                
                // The stored values are reread on every appearance, so edits left unsaved by
                // cancel or close are not shown again the next time this page appears.
                vm.IsDisablePopup = SettingsImplementationChanges.IsDisablePopup;
                if (vm.IsDisablePopup)
                {
                    DisableBtn1.Opacity = 1.0;
                    DisableBtn.Opacity = 0.0;
                }
                else
                {
                    DisableBtn1.Opacity = 0.0;
                    DisableBtn.Opacity = 1;
                }
                vm.IsEnableSponsor = SettingsImplementationChanges.IsEnableSponsor;
                if (vm.IsEnableSponsor)
                {
                    EnableSponsorBtn1.Opacity = 1.0;
                    EnableSponsorBtn.Opacity = 0.0;
                }
                else
                {
                    EnableSponsorBtn1.Opacity = 0.0;
                    EnableSponsorBtn.Opacity = 1;
                }

                vm.IsBlockInvite = SettingsImplementationChanges.IsBlockInvite;
                if (vm.IsBlockInvite)
                {
                    BinvitationBtn1.Opacity = 1.0;
                    BinvitationBtn.Opacity = 0.0;
                }
                else
                {
                    BinvitationBtn1.Opacity = 0.0;
                    BinvitationBtn.Opacity = 1;
                }

                // The language setting is kept as a string rather than a bool. Only the exact
                // value "YES" shows as on; anything else, including null, shows as off.
                vm.LangStatus = SettingsImplementationChanges.ShowLangPopup;
                if (vm.LangStatus == "YES")
                {
                    ExitBtn1.Opacity = 1.0; ExitBtn.Opacity = 0.0; 
                }
                else
                {
                    ExitBtn1.Opacity = 0.0; ExitBtn.Opacity = 1.0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message.ToString());
            }
        }

        public void OnDisableBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Opacity is the toggle state itself. The comparison to exactly 0 works because
                // every assignment here uses exactly 0 or 1. For example, a click with DisableBtn1
                // at 0 shows it, hides DisableBtn and sets IsDisablePopup to true; the next click
                // reverses all three.
                if (DisableBtn1.Opacity == 0)
                {
                    DisableBtn1.Opacity = 1.0;
                    DisableBtn.Opacity = 0.0;
                    vm.IsDisablePopup = true;
                }
                else
                {
                    DisableBtn.Opacity = 1;
                    DisableBtn1.Opacity = 0.0;
                    vm.IsDisablePopup = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
            }
        }

        public void OnEnableSponsorBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Same opacity-as-state toggle as OnDisableBtnClick, here driving IsEnableSponsor.
                if (EnableSponsorBtn1.Opacity == 0)
                {
                    EnableSponsorBtn1.Opacity = 1.0;
                    EnableSponsorBtn.Opacity = 0.0;
                    vm.IsEnableSponsor = true;
                }
                else
                {
                    EnableSponsorBtn.Opacity = 1;
                    EnableSponsorBtn1.Opacity = 0.0;
                    vm.IsEnableSponsor = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnEnableSponsorBtnClick " + ex.Message.ToString());
            }
        }

        public void OnBinvitationBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Same opacity-as-state toggle, here driving IsBlockInvite.
                if (BinvitationBtn1.Opacity == 0)
                {
                    BinvitationBtn1.Opacity = 1.0;
                    BinvitationBtn.Opacity = 0.0; 
                    vm.IsBlockInvite = true;
                }
                else
                {
                    BinvitationBtn.Opacity = 1;
                    BinvitationBtn1.Opacity = 0.0;
                    vm.IsBlockInvite = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnBinvitationBtnClick " + ex.Message.ToString());
            }
        }

        private void OnExitBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Toggles between the strings "YES" and "NO" to match what OnAppearing tests for.
                if (ExitBtn1.Opacity == 0)
                {
                    ExitBtn1.Opacity = 1.0;
                    ExitBtn.Opacity = 0.0; 
                    vm.LangStatus = "YES";
                }
                else
                {
                    ExitBtn.Opacity = 1.0;
                    ExitBtn1.Opacity = 0.0; 
                    vm.LangStatus = "NO";
                }               
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnExitBtnClick " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Copies the view model into the stored settings and nothing more; the page does not
        /// change. IsPopTable is written with whatever the view model holds, since no handler in
        /// this class sets it. If one assignment throws, the ones before it have already been
        /// stored.
        /// </summary>
        public void SaveGeneralSetting()
        {
            try
            {
                SettingsImplementationChanges.IsEnableSponsor = vm.IsEnableSponsor;
                SettingsImplementationChanges.IsDisablePopup = vm.IsDisablePopup;
                SettingsImplementationChanges.IsBlockInvite = vm.IsBlockInvite;
                SettingsImplementationChanges.IsPopTable = vm.IsPopTable;
                SettingsImplementationChanges.ShowLangPopup = vm.LangStatus;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-SaveGeneralSetting " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Confirm action: save, show a translated success toast, then close. The save runs first,
        /// so the toast and the close are skipped if saving throws.
        /// </summary>
        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                SaveGeneralSetting();

                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgGeneralSettingSavedSucc").ToString());
                // Popping only when the popup stack is not empty keeps PopAsync from running when
                // nothing is open.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-Handle_TouchCompleted " + ex.Message.ToString());
            }  
        } 
        /// <summary>
        /// Closes without saving. The view-model edits are dropped with this page instance.
        /// </summary>
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
        }
        
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
        }
        /// <summary>
        /// Turns every toggle that is currently on to off, leaving those already off untouched. For
        /// example, with only sponsor on, only EnableSponsorBtn1 is hidden and IsEnableSponsor set
        /// to false.
        /// </summary>
        public  void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                if (DisableBtn1.Opacity == 1)
                {
                    DisableBtn1.Opacity = 0.0;
                    DisableBtn.Opacity = 1.0;
                    vm.IsDisablePopup = false;
                }
                if (BinvitationBtn1.Opacity == 1)
                {
                    BinvitationBtn1.Opacity = 0.0;
                    BinvitationBtn.Opacity = 1.0;
                    vm.IsBlockInvite = false;
                }
                if (EnableSponsorBtn1.Opacity == 1)
                {
                    EnableSponsorBtn1.Opacity = 0.0;
                    EnableSponsorBtn.Opacity = 1.0;
                    vm.IsEnableSponsor = false;
                }
                if (ExitBtn1.Opacity == 1)
                {
                    ExitBtn1.Opacity = 0.0;
                    ExitBtn.Opacity = 1.0; 
                    vm.LangStatus = "NO";
                }
                // Reset saves right away and shows its own toast but leaves the popup open, unlike
                // the confirm action.
                SaveGeneralSetting();
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgGeneralSettingResetSucc").ToString());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnResetButton " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Marks the page as closed whenever it leaves the screen, however it was dismissed.
            this.IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page, and nothing is saved
            // here.
            return false;
        }
    }
}
