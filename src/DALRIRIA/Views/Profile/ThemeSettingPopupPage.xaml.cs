/*
 * Lets the user pick a table theme, a face-card deck and a card back from three flow lists filled
 * by a ProfilePageViewModel, then save or reset those choices. Each list is loaded on appearing; a
 * tap marks one item by setting its ImageOpacity2 to 1 and records that item's name on the view
 * model. Saving copies the three names into SettingsImplementationChanges, calls
 * ModCommon.SetFaceCard and sends a "ChangeTableTheme" message. The reset handlers write fixed
 * default names straight to both the view model and the settings, then reload the affected lists.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using DalriRia.UtilityClasses;
using Rg.Plugins.Popup.Services;
using DalriRia.ViewModels.Profile;
using TouchEffect.EventArgs;
using TouchEffect;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeSettingPopupPage : PopupPage
    {
        /// <summary>
        /// Cleared when the page disappears; this class never sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// One view model instance holds both the list data and the three pending selections for
        /// the life of the page.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public ThemeSettingPopupPage()
        {
            // Assigned before InitializeComponent so that XAML bindings resolve against this view
            // model as soon as they are created.
            BindingContext = vm;
            InitializeComponent();
            FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The three loaders are async void and are not awaited, so they start one after
            // another and finish in any order; each binds only its own list.
            GetTableList();
            GetFaceCardList();
            GetBackCardList();
        }

        #region Methods
        /// <summary>
        /// Binds the list only after the view model has finished loading it, so the view never
        /// shows a half-built collection; a failure is only logged and leaves the previous source
        /// in place.
        /// </summary>
        public async void GetBackCardList()
        {
            try
            {
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSettings-GetBackCardList " + e.Message.ToString());
            }
        }
        public async void GetFaceCardList()
        {
            try
            {
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSettings-GetFaceCardList " + e.Message.ToString());
            }
        }
        public async void GetTableList()
        {
            try
            {
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSettings-GetTableList " + e.Message.ToString());
            }
        }
        void ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // A tap event that carries no item is ignored.
                if (e.Item == null)
                    return;

                TableItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }
        void FaceCardTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                FaceItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }
        void BackCardTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                BackItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// The argument is dynamic, so ImageOpacity2 and BackCardName are resolved at run time. A
        /// missing member throws, and that exception is caught and logged below.
        /// </summary>
        void BackItemTapped(dynamic backCard)
        {
            try
            {
                // Every item in the list is reset to 0 first, so the tapped item is the only one
                // in the list left at opacity 1, which acts as the selection mark.
                foreach (var temp in vm.BackCardList)
                {
                    temp.ImageOpacity2 = 0;
                }

                backCard.ImageOpacity2 = 1;

                // Records the choice only on the view model; the settings stay unchanged until
                // SaveThemeSetting runs.
                vm.SelectedBackCard = backCard.BackCardName;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }

        }
        /// <summary>
        /// Works like BackItemTapped, but on CardList, and reads CardName.
        /// </summary>
        void FaceItemTapped(dynamic faceCard)
        {
            try
            {
                foreach (var temp in vm.CardList)
                {
                    temp.ImageOpacity2 = 0;
                }

                faceCard.ImageOpacity2 = 1;

                vm.SelectedFaceCard = faceCard.CardName;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-FaceItemTapped " + ex.Message.ToString());
            }

        }
        /// <summary>
        /// Works like BackItemTapped, but on TableList, and reads TableName.
        /// </summary>
        void TableItemTapped(dynamic table)
        {
            try
            {
                foreach (var temp in vm.TableList)
                {
                    temp.ImageOpacity2 = 0;
                }

                table.ImageOpacity2 = 1;

                vm.SelectedTable = table.TableName;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme setting-TableItemTapped " + ex.Message.ToString());
            }

        }
        #endregion
        #region Event
        void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }
        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Set Theme setting
                SaveThemeSetting();

                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgThemeSettingSavedSucc").ToString());
                ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-Handle_TouchCompleted " + e.Message.ToString());
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSomethingWentWrong").ToString());
            }
        }
        /// <summary>
        /// The three settings are written before SetFaceCard and before the message is sent, so
        /// both of them see the new names. Any error is logged and then rethrown so the caller can
        /// react.
        /// </summary>
        public void SaveThemeSetting()
        {
            try
            {
                SettingsImplementationChanges.TABLENAME = vm.SelectedTable;
                SettingsImplementationChanges.CARDDECK = vm.SelectedFaceCard;
                SettingsImplementationChanges.BACKCARDNAME = vm.SelectedBackCard;
                ModCommon.SetFaceCard();
                // The message is sent with the current Application cast to App as the sender,
                // under the key "ChangeTableTheme".
                Xamarin.Forms.MessagingCenter.Send<App>(Xamarin.Forms.Application.Current as App, "ChangeTableTheme");

            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-SaveThemeSetting " + e.Message.ToString());
                throw;
            }

        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        public void ClosePopup()
        {
            try
            {
                // The count check avoids popping an empty stack. PopAsync removes whichever popup
                // is on top and is not awaited, so this method returns before the animation ends.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-ClosePopup " + e.Message.ToString());
            }

        }
        public async void OnTableResetClick(object sender, EventArgs args)
        {
            try
            {
                // The chained assignment stores the default name in the settings and on the view
                // model together, so a later save keeps the reset value.
                vm.SelectedTable = SettingsImplementationChanges.TABLENAME = "GameTable1";
                Xamarin.Forms.MessagingCenter.Send<App>(Xamarin.Forms.Application.Current as App, "ChangeTableTheme");
                // The list is reloaded and rebound so the view reflects the reset selection.
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgTableSettingResetSucc").ToString());
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-OnTableResetClick " + e.Message.ToString());
            }
        }
        public async void OnFaceCardResetClick(object sender, EventArgs args)
        {
            try
            {
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                // Unlike the table and card-back resets, the face-card reset also calls
                // SetFaceCard, just as SaveThemeSetting does.
                ModCommon.SetFaceCard();
                Xamarin.Forms.MessagingCenter.Send<App>(Xamarin.Forms.Application.Current as App, "ChangeTableTheme");
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgFacecardSettingResetSucc").ToString());
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-OnFaceCardResetClick " + e.Message.ToString());
            }
        }
        public async void OnBackCardResetClick(object sender, EventArgs args)
        {
            try
            {
                // The card-back default is applied without calling SetFaceCard.
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard3";
                Xamarin.Forms.MessagingCenter.Send<App>(Xamarin.Forms.Application.Current as App, "ChangeTableTheme");
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgBackcardSettingResetSucc").ToString());
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Theme-OnBackCardResetClick " + e.Message.ToString());
            }
        }
        public void OnResetTapClick(object sender, EventArgs args)
        {
            OnResetClick();
        }
        /// <summary>
        /// Sets all three defaults, then saves them, so SetFaceCard runs and the message is sent
        /// once for all three. The lists are then reloaded one at a time. If the save throws, the
        /// catch below logs the error and no list is reloaded.
        /// </summary>
        public async void OnResetClick()
        {
            try
            {
                // Table
                vm.SelectedTable = SettingsImplementationChanges.TABLENAME = "GameTable1";
                // Face Card
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                // Back card 
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard3";
                // SaveThemeSetting writes the same defaults to the settings again, copied from the
                // view model.
                SaveThemeSetting();
                // Back card list
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                // Face card list
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                // Table list
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgThemeSettingResetSucc").ToString());
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error theme-OnResetClick " + e.Message.ToString());
            }
        }
        #endregion
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Marks the page as closed whether it was closed by cancel, save or the back button.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so the default back behavior
            // goes ahead.
            return false;
        }
    }
}
