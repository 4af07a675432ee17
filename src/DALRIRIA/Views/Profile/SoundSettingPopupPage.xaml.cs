/*
 * Popup page for choosing which game sound effects are enabled and whether everything is muted,
 * backed by a ProfilePageViewModel that supplies the sound list and holds the setting flags. Two
 * mirrored images, RB_MuteImage and RB_MuteImage1, show the mute-all state through opacity, and
 * each list item marks itself selected when ImageOpacity2 is 1. On appearing, the page loads the
 * list and restores volume and mute state from SettingsImplementationChanges. Tapping items or the
 * mute control changes only these opacities. The confirm handler turns them into view-model flags,
 * writes them back through SaveSoundSetting and closes the popup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DalriRia.ViewModels.Profile.ProfilePageViewModel;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// A fresh view model per page instance; it is the binding context and the only holder of
        /// flags until SaveSoundSetting copies them out.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        object mulipleClick = new object();
        /// <summary>
        /// Points at the same sequence as vm.SoundList after each load, so opacity changes made
        /// through either reference are seen by the other.
        /// </summary>
        IEnumerable<AllSoundType> allSoundType;
        public bool IsPageOpen = false;

        static int SliderCount;

        object SelectedSound;
        #region Constructor
        public SoundSettingPopupPage()
        {
            // Set before InitializeComponent so the XAML bindings resolve against this view model
            // as soon as they are created.
            this.BindingContext = vm;
            InitializeComponent();
            this.FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // GetSoundList is async void and is not awaited, so the mute restoration below runs
            // while the list may still be loading.
            GetSoundList();
            try
            {
                vm.lblVolume = UtilityClasses.SettingsImplementationChanges.MaxVolume;
                vm.IsMuteAll = UtilityClasses.SettingsImplementationChanges.IsMuteAll;
                // The two mute images are always set as a pair: RB_MuteImage at 1 means mute-all
                // is on, and RB_MuteImage1 at 1 means it is off.
                if (vm.IsMuteAll == true)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }

            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error SoundSettings-OnAppearing " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Awaits the view model's list build, then binds it and keeps a second reference for the
        /// selection queries in the tap and confirm handlers.
        /// </summary>
        public async void GetSoundList()
        {
            try
            {
                await vm.ShowSoundList();
                SoundList.ItemsSource = vm.SoundList;
                allSoundType = vm.SoundList;
            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error SoundSettings-GetSoundList " + e.Message.ToString());
            }
        }

        private void SoundItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                this.SoundListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());

            }
        }

        /// <summary>
        /// Flips one item between its two opacity states through dynamic binding, so the property
        /// names are resolved at run time. An item with neither opacity equal to 1 is left
        /// unchanged. If any item ends up selected, the mute-all indicator is switched off. For
        /// example, after the mute control has selected every item, deselecting one still leaves
        /// others selected, so mute-all is cleared.
        /// </summary>
        public async void SoundListItemTapped(dynamic ObjTemp)
        {
            try
            {

                if (ObjTemp.ImageOpacity2 == 1)
                {
                    ObjTemp.ImageOpacity2 = 0;
                    ObjTemp.ImageOpacity1 = 1;
                }
                else if (ObjTemp.ImageOpacity1 == 1)
                {
                    ObjTemp.ImageOpacity1 = 0;
                    ObjTemp.ImageOpacity2 = 1;
                }

                // Scans the whole list after the toggle, not just the tapped item.
                if ((from x in allSoundType where x.ImageOpacity2 == 1 select x.SoundID).ToList().Count > 0)
                {
                    if (RB_MuteImage.Opacity == 1)
                    {
                        RB_MuteImage.Opacity = 0;
                        RB_MuteImage1.Opacity = 1;
                    }
                }

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());

            }
        }

        public void  OnSoundClick(object sender, EventArgs args)
        {
            try
            {
                // The lock is taken on a private object held by this page, so calls that enter it
                // run one at a time.
                lock (mulipleClick)
                {

                    // The tapped Image's binding context is a list item, and its SoundID names the
                    // effect passed to the player.
                    dynamic bc = ((Image)sender).BindingContext;
                    PlaySound(bc.SoundID);
                }


            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error OnSoundClick " + e.Message.ToString());
            }
        }


        /// <summary>
        /// Turning mute-all on marks every item selected; turning it off only swaps the indicator
        /// images and leaves the items' opacities as they were.
        /// </summary>
        public async void OnMuteClick(object sender, EventArgs args)
        {
            try
            {
                if (RB_MuteImage.Opacity == 0)
                {

                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;

                    // Walks vm.SoundList in place, so the bound list and allSoundType see the new
                    // opacities.
                    using (var en = vm.SoundList.GetEnumerator())
                    {
                        while (en.MoveNext())
                        {
                            var item = en.Current;
                            item.ImageOpacity1 = 0;
                            item.ImageOpacity2 = 1;
                        }
                    }
                }

                else
                {

                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;


                }
            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error OnMuteClick " + e.Message.ToString());
            }
        }


        public void PlaySound(string soundId)
        {
            try
            {
                UtilityClasses.AnimationCLS.PlayGameSoundEffect(soundId);
            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error SoundSetting-PlaySound " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Copies every view-model flag and the volume label into SettingsImplementationChanges.
        /// OnAppearing later reads MaxVolume and IsMuteAll back from there.
        /// </summary>
        public void SaveSoundSetting()
        {
            try
            {
                UtilityClasses.SettingsImplementationChanges.IsTurnEnd = vm.IsTurnEnd;
                UtilityClasses.SettingsImplementationChanges.IsCardShuffle = vm.IsCardShuffle;
                UtilityClasses.SettingsImplementationChanges.IsYourTurn = vm.IsYourTurn;
                UtilityClasses.SettingsImplementationChanges.IsPlayerFold = vm.IsPlayerFold;
                UtilityClasses.SettingsImplementationChanges.IsPlayerBet = vm.IsPlayerBet;
                UtilityClasses.SettingsImplementationChanges.IsPlayerCheck = vm.IsPlayerCheck;
                UtilityClasses.SettingsImplementationChanges.IsPlayerAllIn = vm.IsPlayerAllIn;
                UtilityClasses.SettingsImplementationChanges.IsMuteAll = vm.IsMuteAll;
                UtilityClasses.SettingsImplementationChanges.IsPlayerRaise = vm.IsPlayerRaise;
                UtilityClasses.SettingsImplementationChanges.IsCardDeal = vm.IsCardDeal;
                UtilityClasses.SettingsImplementationChanges.IsChipMove = vm.IsChipMove;
                UtilityClasses.SettingsImplementationChanges.MaxVolume = vm.lblVolume;

            }
            catch (Exception e)
            {

            }
        }

        #endregion


        #region customEventHandler
        void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            {
                // Pops only when a popup is on the stack, so PopAsync is never called on an empty
                // stack; the returned task is not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }

            }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// Confirm handler that maps the on-screen state to the flags before saving.
        /// </summary>
        void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Collected before the branch so the per-sound switch below can use the IDs of the
                // selected items.
                List<string> SelectedSoundList = allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();

                // With mute-all shown, every flag, IsMuteAll included, is set true and the
                // per-item selection is ignored.
                if (RB_MuteImage.Opacity == 1)
                {
                    vm.IsMuteAll = true;
                    vm.IsTurnEnd = true;
                    vm.IsYourTurn = true;
                    vm.IsPlayerFold = true;
                    vm.IsPlayerBet = true;
                    vm.IsPlayerCheck = true;
                    vm.IsPlayerAllIn = true;
                    vm.IsPlayerRaise = true;
                    vm.IsCardDeal = true;
                    vm.IsChipMove = true;
                    vm.IsCardShuffle = true;
                }
                else if (SelectedSoundList.Count >= 0 && RB_MuteImage.Opacity != 1)
                {
                    vm.IsMuteAll = false;
                    vm.IsTurnEnd = false;
                    vm.IsCardShuffle = false;
                    vm.IsYourTurn = false;
                    vm.IsPlayerFold = false;
                    vm.IsPlayerBet = false;
                    vm.IsPlayerCheck = false;
                    vm.IsPlayerAllIn = false;
                    vm.IsMuteAll = false;
                    vm.IsPlayerRaise = false;
                    vm.IsCardDeal = false;
                    vm.IsChipMove = false;
                    foreach (var item in SelectedSoundList)
                    {
                        // IDs not listed here match no case and leave every flag as cleared.
                        switch (item)
                        {
                            case "ENDTURN":
                                vm.IsTurnEnd = true;
                                break;
                            case "CARDSHUFF":
                                vm.IsCardShuffle = true;
                                break;
                            case "YOURTURN":
                                vm.IsYourTurn = true;
                                break;
                            case "POT":
                                vm.IsChipMove = true;
                                break;
                            case "DEALCARD":
                                vm.IsCardDeal = true;
                                break;
                            case "CHECK":
                                vm.IsPlayerCheck = true;
                                break;
                            case "BET":
                                vm.IsPlayerBet = true;
                                break;
                            case "RAISE":
                                vm.IsPlayerRaise = true;
                                break;
                            case "FOLD":
                                vm.IsPlayerFold = true;
                                break;
                            case "ALLIN":
                                vm.IsPlayerAllIn = true;
                                break;
                        }
                    }

                }
                // Saving, the toast and the close all happen for either branch, after the flags
                // are final.
                SaveSoundSetting();
                UtilityClasses.CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSoundSettingSavedSucc").ToString());
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error Handle_TouchCompleted " + e.Message.ToString());
            }

        }

        /// <summary>
        /// Restores the volume label to "1" and mute-all on, rebuilds the sound list from the view
        /// model and saves at once, so the reset persists without the confirm handler being
        /// pressed.
        /// </summary>
        public async void OnReset(object sender, EventArgs args)
        {
            try
            {
                vm.lblVolume = "1";
                vm.IsMuteAll = true;
                RB_MuteImage.Opacity = 1;
                RB_MuteImage1.Opacity = 0;

                // The list is rebuilt and rebound so the item opacities come back in the form
                // ShowSoundList produces, and allSoundType is repointed to match.
                await vm.ShowSoundList();
                SoundList.ItemsSource = vm.SoundList;
                allSoundType = vm.SoundList;
                SaveSoundSetting();
                UtilityClasses.CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSoundSettingResetSucc").ToString());
            }
            catch (Exception e)
            {
                UtilityClasses.ModCommon.TraceLog("Error SoundSetting-OnReset " + e.Message.ToString());
            }
        }



        #endregion

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared whenever the popup leaves the screen.
            IsPageOpen = false;
        }

        /// <summary>
        /// Returning false does not consume the hardware back press, so the default back handling
        /// goes ahead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }


    }
}
