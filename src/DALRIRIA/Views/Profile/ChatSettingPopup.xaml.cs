/*
 * Lets the user edit chat appearance in a popup: dealer, player and winning-text colours, chat
 * font size, and whether emoticons are disabled. Edits go into a private ProfilePageViewModel,
 * which OnAppearing fills from the static SettingsImplementationChanges store. Nothing reaches the
 * store until SaveChatSetting copies the view-model values back, which the save touch handler and
 * ResetSetting both do. Four slides share one area: three colour pickers and a font-size picker.
 * Each picker handler toggles its own slide and hides the other three. The cancel and close
 * handlers pop the popup without saving.
 */
using System;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatSettingPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Working copy of the settings. OnAppearing reloads it from the store each time, so
        /// unsaved edits from an earlier showing are overwritten.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Public so other code can read it; OnDisappearing resets it to false.
        /// </summary>
        public bool IsPageOpen = false;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Every stored value is copied into the view model before any slide can open, so each
            // picker starts from the saved state.
            vm.SelectedDealerColor = SettingsImplementationChanges.DColor;
            vm.SelectedPlayerColor = SettingsImplementationChanges.PColor;
            vm.SelectedWinningTextColor = SettingsImplementationChanges.WColor;
            vm.SelectedFontColor = SettingsImplementationChanges.FColor;
            vm.ChatFontSizeText = SettingsImplementationChanges.ChatFontSizeText;
            vm.ChatFontSize = SettingsImplementationChanges.ChatFontSize;
            vm.DisableEmo = SettingsImplementationChanges.DisableEmoticons;
            // The checkbox is assigned directly from the loaded flag; ResetSetting clears it the
            // same way.
            ChkDisableEmo.IsChecked = vm.DisableEmo;
            // All slides start hidden each time the popup appears, whatever was open when it last
            // closed.
            ColorPickerSlide1.IsVisible = false;
            ColorPickerSlide2.IsVisible = false;
            ColorPickerSlide3.IsVisible = false;
            FontSizeSLide.IsVisible = false;
            try
            {
                // Loads the font-size slide with the stored label text, e.g. "Medium". A failure
                // here is only logged, so the popup still appears.
                FontSizeSLide.FontSizeViewLoad(vm.ChatFontSizeText);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnAppearing " + ex.Message.ToString());
            }
        }
        private void OnDealerChatPicker(object sender, EventArgs args)
        {
            try
            {
                // Tapping the dealer picker while its slide is open closes it. Otherwise the slide
                // opens and the other three are hidden, so only one picker shows at a time.
                if (ColorPickerSlide1.IsVisible == true)
                { ColorPickerSlide1.IsVisible = false; }
                else
                {
                    ColorPickerSlide1.IsVisible = true;
                    // Routes the slide's colour choice to LoadColorSlide1, which stores it in
                    // vm.SelectedDealerColor.
                    ColorPickerSlide1.DealerColorCommand += LoadColorSlide1;
                    ColorPickerSlide2.IsVisible = false;

                    ColorPickerSlide3.IsVisible = false;
                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnDealerChatPicker " + ex.Message.ToString());
            }
        }
        #region nativeCheckbox
        void OnDisableEmo(string checkId, bool isChecked)
        {
            try
            {
                // Only the checkbox with id "DisableEmo" changes the view model. Any toggle,
                // whatever its id, still closes every open slide.
                if (checkId == "DisableEmo")
                {
                    vm.DisableEmo = isChecked;
                }
                // HideAllSlides has an event-handler signature but ignores its arguments, so null
                // and EventArgs.Empty are passed.
                HideAllSlides(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTGameTableSlideUpPanel CSTCheckBox_OnCheckedChanged" + ex.Message + ex.StackTrace);
            }
        }
        #endregion
        private void OnPlayerChatPicker(object sender, EventArgs args)
        {
            try
            {
                if (ColorPickerSlide2.IsVisible == true)
                { ColorPickerSlide2.IsVisible = false; }
                else
                {
                    ColorPickerSlide2.IsVisible = true;
                    // Player colour choices reach vm.SelectedPlayerColor through LoadColorSlide2.
                    ColorPickerSlide2.PlayerColorCommand += LoadColorSlide2;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide3.IsVisible = false;
                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnPlayerChatPicker " + ex.Message.ToString());
            }
        }
        private void OnWinningTextPicker(object sender, EventArgs args)
        {
            try
            {
                if (ColorPickerSlide3.IsVisible == true)
                { ColorPickerSlide3.IsVisible = false; }
                else
                {
                    ColorPickerSlide3.IsVisible = true;
                    // Winning-text colour choices reach vm.SelectedWinningTextColor through
                    // LoadColorSlide3.
                    ColorPickerSlide3.WinningColorCommand += LoadColorSlide3;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide2.IsVisible = false;

                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnWinningTextPicker " + ex.Message.ToString());
            }
        }
        private void OnFontSizePicker(object sender, EventArgs args)
        {
            try
            {
                // Toggles like the colour slides, but subscribes to no slide event.
                if (FontSizeSLide.IsVisible == true)
                { FontSizeSLide.IsVisible = false; }

                else
                {
                    FontSizeSLide.IsVisible = true;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide2.IsVisible = false;
                    ColorPickerSlide3.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnFontSizePicker " + ex.Message.ToString());
            }
        }
        public async void LoadColorSlide4(object objCommandParameter)
        {
            
        }
        public async void LoadColorSlide3(object objCommandParameter)
        {
            // The command parameter is kept in its string form, so the colour is stored as text
            // such as "#FFFFFF".
            vm.SelectedWinningTextColor = objCommandParameter.ToString();
        }
        public async void LoadColorSlide2(object objCommandParameter)
        {
            vm.SelectedPlayerColor = objCommandParameter.ToString();
        }
        public async void LoadColorSlide1(object objCommandParameter)
        {
            vm.SelectedDealerColor = objCommandParameter.ToString();
        }
        /// <summary>
        /// ObjParameter is dynamic, so each == is resolved at run time against a string. Either the
        /// English or the Hebrew label picks the same size, and the stored text follows the current
        /// language. For example, "Medium" with Lang "he" gives size "15" and the Hebrew medium
        /// label.
        /// </summary>
        private void FontSizeCommand(dynamic ObjParameter)
        {
            try
            {
                // A value matching none of the three branches leaves size and text unchanged, but
                // the slide is still hidden below.
                if (ObjParameter == "Small" || ObjParameter == "קטנה") 
                {
                    // Sizes are held as strings: "12", "15" and "18" for small, medium and large.
                    vm.ChatFontSize = "12";
                    vm.ChatFontSizeText = SettingsImplementationChanges.Lang == "he" ? "קטנה" : "Small";
                   
                }

                else if (ObjParameter == "Medium" || ObjParameter == "בינוני") 
                {
                    vm.ChatFontSize = "15";
                    vm.ChatFontSizeText = SettingsImplementationChanges.Lang == "he" ? "בינוני" : "Medium";
                
                }

                else if (ObjParameter == "Large" || ObjParameter == "גָדוֹל")
                {
                    vm.ChatFontSize = "18";
                    vm.ChatFontSizeText = SettingsImplementationChanges.Lang == "he" ? "גָדוֹל" : "Large";
                }

                // Picking a size closes the slide in the same step.
                HideFontSizeSlide();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup FontSizeCommand " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        void HideFontSizeSlide()
        {
            FontSizeSLide.IsVisible = false;
        }
        /// <summary>
        /// Writes the view-model values back to the static store. Until this runs, picker choices
        /// live only in vm.
        /// </summary>
        public void SaveChatSetting()
        {
            try
            {
                SettingsImplementationChanges.DColor = vm.SelectedDealerColor;
                SettingsImplementationChanges.PColor = vm.SelectedPlayerColor;
                SettingsImplementationChanges.WColor = vm.SelectedWinningTextColor; ;
                SettingsImplementationChanges.ChatFontSizeText = vm.ChatFontSizeText;
                SettingsImplementationChanges.DisableEmoticons = vm.DisableEmo;
                SettingsImplementationChanges.ChatFontSize = vm.ChatFontSize;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup SaveChatSetting " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        private void HideAllSlides(object sender, EventArgs args)
        {
            try
            {
                ColorPickerSlide1.IsVisible = false;
                ColorPickerSlide2.IsVisible = false;
                ColorPickerSlide3.IsVisible = false;
                FontSizeSLide.IsVisible = false;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup HideAllSlides " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Pops only when a popup is on the stack, and does not save. The pop is not awaited,
            // so the handler returns before the popup is gone.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) 
            { 
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(); 
            }
        }
        private void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Saving comes before the toast and the pop, so the store is updated by the time
                // the popup closes. An exception skips both the toast and the pop and is only
                // logged.
                SaveChatSetting();
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgChatSettingSavedSucc").ToString());
                // pop page
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) 
                { 
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(); 
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup Handle_TouchCompleted " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            // Same guarded pop as the cancel handler; edits in vm are discarded.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) 
            { 
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(); 
            }
        }
        private void ResetSetting(object sender, EventArgs args)
        {
            try
            {
                // Each chained assignment writes the default to the store and the view model
                // before the slide's list method is called.
                vm.SelectedDealerColor = SettingsImplementationChanges.DColor = "#00ffff";
                ColorPickerSlide1.GetDColorList();
                vm.SelectedPlayerColor = SettingsImplementationChanges.PColor = "#FFFFFF";
                ColorPickerSlide2.GetPColorList();
                vm.SelectedWinningTextColor = SettingsImplementationChanges.WColor = "#FFFFFF";
                ColorPickerSlide3.GetWTColorList();
                // The default size is small, with the text in the current language and size "12",
                // matching FontSizeCommand's small branch.
                vm.ChatFontSizeText = SettingsImplementationChanges.Lang == "he" ? "קטנה" : "Small";
                vm.ChatFontSize = "12";
                if (vm.DisableEmo == true) { vm.DisableEmo = false; }
                // The checkbox is cleared directly because the view-model flag alone does not
                // change it in this class.
                ChkDisableEmo.IsChecked = false;
                // Reloads the font-size slide so it shows the reset label.
                FontSizeSLide.FontSizeViewLoad(vm.ChatFontSizeText);
                // Also stores the font size and emoticon flag, which the lines above changed only
                // in the view model.
                SaveChatSetting();
                // The confirmation appears after saving, and the popup stays open.
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgChatSettingResetSucc").ToString());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup ResetSetting " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the default back-button handling proceed instead of consuming
            // the press.
            return false;
        }
    }
}
