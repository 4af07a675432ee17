/*
 * Code-behind for the game lobby page that lists ring-game tables and opens one when a row is
 * tapped. Tab taps go through SetGameType, which keeps one tab selected, sets LobbyFilters and
 * reloads. LoadLobbydata fetches tables into ObjLobbyTables, and SetDataToList binds them to
 * whichever of the two list views is visible; the sort taps and the pinch or rotate layout switch
 * rebind the same data. A table tap is guarded by IsTapped and the open-table limit, and
 * password-protected tables go through a popup whose callback finishes the opening. Opening always
 * runs on the main thread and talks to the rest of the app through ModCommon and MessagingCenter
 * messages.
 */
using System;
using Xamarin.Forms;
using DalriRia.Models;
using System.Linq;
using DalriRia.ViewModels;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using DalriRia.UtilityClasses;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using DalriRia.ViewModels.Lobby;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Rg.Plugins.Popup.Services;

namespace DalriRia.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Bindable state for the page: tab selection flags, tab image names, panel visibility,
        /// busy flag and the filter settings; it also performs the lobby fetch.
        /// </summary>
        GameLobbyViewModel vm = new GameLobbyViewModel();
        /// <summary>
        /// Re-entry guard for table taps: set once a tap passes the limit check, cleared when
        /// opening finishes or fails, so a second tap in the meantime is ignored.
        /// </summary>
        bool IsTapped;
        /// <summary>
        /// The tapped list item, kept so the password popup callback can open the same table after
        /// the user answers.
        /// </summary>
        object TableData;
        /// <summary>
        /// Last fetched lobby result; the sort handlers reorder its RingGameTables in place and
        /// every rebind reads from it.
        /// </summary>
        LobbyTables ObjLobbyTables;
        /// <summary>
        /// Sort direction toggle for the buy-in column: false means the next tap sorts ascending,
        /// true means it sorts descending.
        /// </summary>
        bool isBuyInAscDscClicked;
        bool isBlindsAscDscClicked;
        /// <summary>
        /// Set by Dispose(bool) so a second dispose call does nothing.
        /// </summary>
        bool disposed;
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

        /// <summary>
        /// Runs each time the page is shown, so menus are closed and the table list is fetched
        /// fresh on every return to the lobby.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Passing false hides whichever menu applies to this user type, together with the
            // background frame.
            MenuOption_OnMenuClicked(false);
            LoadLobbydata();
        }

        /// <summary>
        /// Opens the tapped table: password tables via a popup, others directly. The open-table
        /// limit is checked before IsTapped is set, so a rejected tap leaves the page ready for the
        /// next one.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A null item or a tap while another open is in progress is ignored.
                if (e.Item == null || IsTapped)
                {
                    return;
                }
                // Stored before the limit check so OnProtectedTableCommand can read it later; the
                // cast below throws if the item is not a LobbyList, which the catch logs.
                TableData = e.Item;
                var table = (LobbyList)e.Item;
                // For example with a limit of 4 and four tables already active, a fifth table is
                // refused here, while re-tapping one of the four still passes.
                if (!IsWithinOpenTableLimit(table.TableID.ToString()))
                {
                    // The toast text is the limit number followed by the translated message.
                    CustomToast.LongMessage(ModCommon.MaxTableOpenCount + App.translateExtension.TranslateTextValue("toastMsgTableAtFirst").ToString());
                    return;
                }
                IsTapped = true;
                // For password tables IsTapped stays true while the popup is open;
                // OnProtectedTableCommand clears it on either answer.
                if (table.IsPassword)
                {
                    var passwordPanel = new PasswordProtectedPanel(table.Password);
                    // The popup reports its result through this event rather than a return value,
                    // so the flow continues in OnProtectedTableCommand.
                    passwordPanel.ProtectedTableCommand += OnProtectedTableCommand;
                    await PopupNavigation.Instance.PushAsync(passwordPanel);
                }
                else
                {
                    // The loading page shown here is removed by OpenGameTable through the
                    // RemoveGameLoadingPage message.
                    await ModCommon.ShowGamePageLoading();
                    OpenGameTable(table);
                    // OpenGameTable only queues its work on the main thread, so the guard is
                    // released as soon as the open is scheduled, not when it completes.
                    IsTapped = false;
                }
            }
            catch (Exception exp)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error Lobby-Handle_ItemTapped " + exp.Message);
            }
        }

        /// <summary>
        /// Any checkId other than "HideFullTbl" sets the hide-empty option; after either change the
        /// list is fetched again.
        /// </summary>
        void CSTCheckBox_OnCheckedChanged(string checkId, bool isChecked)
        {
            if (checkId == "HideFullTbl")
            {
                vm.Filter.HideFullTables = isChecked;
            }
            else
            {
                vm.Filter.HideEmptyTables = isChecked;
            }
            LoadLobbydata();
        }

        /// <summary>
        /// Callback from the password popup. A wrong password closes the popup and releases the tap
        /// guard; a correct one opens the table saved in TableData.
        /// </summary>
        async Task OnProtectedTableCommand(bool IsPasswordOK)
        {
            try
            {
                if (!IsPasswordOK)
                {
                    IsTapped = false;
                    await ModCommon.ClosePopupPage();
                    return;
                }
                // IsBusy is cleared inside the queued main-thread block, so it stays true until
                // that block finishes or fails.
                vm.IsBusy = true;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // TableData is passed as dynamic, so the overload of
                        // NotifyMultiGameTableControl is chosen at run time from the item's actual
                        // type.
                        ModCommon.ImplemultiTable.NotifyMultiGameTableControl((dynamic)TableData);
                        // The table page is only brought up when no game table is open yet;
                        // otherwise the notify call above is the whole open.
                        if (!ModCommon.IsGameTableOpen)
                        {
                            // On iOS any modal on the stack is popped first so the game table is
                            // not shown beneath it.
                            if (Device.RuntimePlatform == "iOS" && Navigation.ModalStack.Count > 0)
                            {
                                await Navigation.PopModalAsync();
                            }
                            MessagingCenter.Send(Xamarin.Forms.Application.Current as App, "ShowTableGameTable", true);
                            // The 500 ms wait delays removing the loading page until after the
                            // ShowTableGameTable message has been sent; unlike OpenGameTable, the
                            // remove is only sent when no table was open.
                            await System.Threading.Tasks.Task.Delay(500);
                            Xamarin.Forms.MessagingCenter.Send(App.Current as App, "RemoveGameLoadingPage");
                        }
                        vm.IsBusy = false;
                        IsTapped = false;
                    }
                    catch (Exception exp)
                    {
                        vm.IsBusy = false;
                        IsTapped = false;
                        ModCommon.TraceLog("Error Lobby-ProtectedBtnClicked " + exp.Message);
                    }

                });

            }
            catch (Exception exp)
            {
                // Only catches failures before the main-thread block is queued; errors inside it
                // are handled by the inner catch.
                IsTapped = false;
                ModCommon.TraceLog("Error Lobby-GetProtectedCommand " + exp.Message);
            }
        }

        /// <summary>
        /// Returns true if the table is already active, since reopening it adds no new table, or if
        /// fewer tables are active than ModCommon.MaxTableOpenCount. Any exception while checking
        /// is logged and the result is false.
        /// </summary>
        public bool IsWithinOpenTableLimit(string TableId)
        {
            try
            {
                if (ModCommon.ActiveGameList.ContainsKey(TableId))
                {
                    return true;
                }
                else
                {
                    // Uses >= so reaching the limit exactly already blocks a new table; with a
                    // limit of 3 and 3 active, a new table gives false.
                    if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", ex.Message, ex.StackTrace));
            }
            return false;
        }

        /// <summary>
        /// Switches the selected game-type tab. Each game tab case runs only if that tab is not
        /// already selected; it sets its own flag, clears the other seven, swaps every tab image to
        /// its On or Off name and sets LobbyFilters.GameType with the matching tab setup. "FILTER"
        /// only opens the filter panel and skips the reload.
        /// </summary>
        public void SetGameType(string FilterType)
        {
            try
            {
                switch (FilterType)
                {
                    // GameType codes differ from the tab keys here, for example "ALL" maps to
                    // "AT", "NLH" to "TX" and "PLO" to "OH"; the last four keys are used
                    // unchanged.
                    case "ALL":
                        if (!vm.BtnAllSelected)
                        {
                            vm.BtnAllSelected = true;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            this.vm.ImageAllSource = "GameLobbyBtnAllOn";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "AT";
                            LobbyFilters.SetAllTab();
                        }
                        break;
                    case "NLH":
                        if (!vm.BtnTexasSelected)
                        {
                            vm.BtnTexasSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOn";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "TX";
                            LobbyFilters.SetTexasTab();
                        }
                        break;
                    case "PLO":
                        if (!vm.BtnPLOSelected)
                        {
                            vm.BtnPLOSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOn";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "OH";
                            LobbyFilters.SetOmahaTab();
                        }
                        break;
                    case "HILO":
                        if (!vm.BtnHiLoSelected)
                        {
                            vm.BtnHiLoSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOn";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "HILO";
                            LobbyFilters.SetOmahaHILOTab();
                        }
                        break;
                    case "5CARD":
                        if (!vm.Btn5CardsSelected)
                        {
                            vm.Btn5CardsSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOn";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "5CARD";
                            LobbyFilters.SetOmaha5CardTab();
                        }
                        break;
                    case "6CARD":
                        if (!vm.Btn6CardsSelected)
                        {
                            vm.Btn6CardsSelected = true;
                            vm.Btn7CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOn";
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            LobbyFilters.GameType = "6CARD";
                            LobbyFilters.SetOmaha6CardTab();
                        }
                        break;
                    case "7CARD":
                        if (!vm.Btn7CardsSelected)
                        {
                            vm.Btn7CardsSelected = true;
                            vm.Btn6CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;
                            this.vm.Image7CardsSource = "GameLobbyBtn7CardsOn";
                            this.vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            this.vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            this.vm.ImageAllSource = "GameLobbyBtnAllOff";
                            this.vm.ImageTexasSource = "GameLobbyBtnNLHOff";
                            this.vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            this.vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            LobbyFilters.GameType = "7CARD";
                            LobbyFilters.SetOmaha7CardTab();
                        }
                        break;
                    case "FILTER":
                        // The filter tab hides both menu variants and shows the background frame;
                        // closing the panel and applying filters happen later in OnImageBGTap or
                        // ItemClicked_Reset.
                        if (!vm.BtnFilterSelected)
                        {
                            vm.BtnFilterSelected = true;
                            vm.IsFilterVisible = true;
                            vm.IsBGFrameVisible = true;
                            vm.IsMenuVisible = false;
                            vm.IsIPhoneMenuVisible = false;
                        }
                        break;
                }
                // Every other value reloads, including re-tapping the tab already selected (state
                // unchanged, data fetched again) and an unknown key, which matches no case.
                if (FilterType != "FILTER")
                {
                    LoadLobbydata();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"Hand Replayer SetHandFilterType() {ex.Message} {ex.StackTrace}");
            }
        }

        #region GAME TYPE TAB TAP EVENTS
        /// <summary>
        /// The tab handlers below only map each tab to its SetGameType key.
        /// </summary>
        void OnTabAll_Tapped(object sender, EventArgs e)
        {
            SetGameType("ALL");
        }

        void OnTabTexas_Tapped(object sender, EventArgs e)
        {
            SetGameType("NLH");
        }


        void OnTabPLO_Tapped(object sender, EventArgs e)
        {
            SetGameType("PLO");
        }

        void OnTabHILO_Tapped(object sender, EventArgs e)
        {
            SetGameType("HILO");
        }

        void OnTab5Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("5CARD");
        }

        void OnTab6Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("6CARD");
        }

        void OnTab7Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("7CARD");
        }

        void OnTabFilter_Tapped(object sender, EventArgs e)
        {
            SetGameType("FILTER");
        }
        #endregion

        #region COMMON METHOD
        /// <summary>
        /// async void, so callers cannot await it; a second call before the first fetch returns
        /// starts another fetch, and the last one to finish sets the list.
        /// </summary>
        public async void LoadLobbydata()
        {
            try
            {
                // The no-data icon is hidden before the fetch; SetDataToList shows it again if the
                // result or its table list is null.
                this.vm.IsShowNoDataFoundIcon = false;
                vm.IsBusy = true;
                // Replaces the previous result, so any earlier sort is lost; the sort direction
                // flags are not reset and keep toggling from their last state.
                ObjLobbyTables = await vm.GetLobbyTables();
                SetDataToList();
                vm.IsBusy = false;
            }
            catch (Exception exp)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error Lobby-LoadLobbydata " + exp.Message);
            }
        }

        /// <summary>
        /// Each tap flips the order of RingGameTables by Max_Limit: first tap ascending, next
        /// descending, and so on. Before any data has loaded ObjLobbyTables is null, and the
        /// resulting exception is caught and logged with nothing sorted.
        /// </summary>
        public void OnBuyInAscDescTap(object sender, EventArgs e)
        {
            try
            {
                if (isBuyInAscDscClicked == false)
                {
                    isBuyInAscDscClicked = true;
                    // ToList makes a new list, so SetDataToList binds a new object even though the
                    // null reset there would rebind the same one too.
                    ObjLobbyTables.RingGameTables = ObjLobbyTables
                        .RingGameTables.OrderBy(x => x.Max_Limit).ToList();
                }
                else
                {
                    isBuyInAscDscClicked = false;
                    ObjLobbyTables.RingGameTables = ObjLobbyTables
                        .RingGameTables.OrderByDescending(x => x.Max_Limit).ToList();
                }
                SetDataToList();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Lobby-OnBuyInAscDescTap " + ex.Message); }
        }

        /// <summary>
        /// Same toggle as the buy-in sort but keyed on BigBlind; the two flags are independent, so
        /// each column keeps its own next direction.
        /// </summary>
        public void OnBlindAscDescTap(object sender, EventArgs e)
        {
            try
            {
                if (isBlindsAscDscClicked == false)
                {
                    isBlindsAscDscClicked = true;
                    ObjLobbyTables.RingGameTables = ObjLobbyTables
                        .RingGameTables.OrderBy(x => x.BigBlind).ToList();
                }
                else
                {
                    isBlindsAscDscClicked = false;
                    ObjLobbyTables.RingGameTables = ObjLobbyTables
                        .RingGameTables.OrderByDescending(x => x.BigBlind).ToList();
                }
                SetDataToList();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Lobby-OnBlindAscDescTap " + ex.Message); }
        }
        /// <summary>
        /// Binds the current tables to whichever list view is visible and clears the other, so only
        /// one control holds data. A null result or null table list clears both and shows the
        /// no-data icon.
        /// </summary>
        public void SetDataToList()
        {
            try
            {
                if (ObjLobbyTables != null)
                {
                    if (ObjLobbyTables.RingGameTables != null)
                    {
                        if (GameTableList.IsVisible)
                        {
                            // Setting ItemsSource to null first makes the control rebind even when
                            // the same list instance is assigned again.
                            GameTableList.ItemsSource = null;
                            GameTableList.ItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList2.FlowItemsSource = null;
                        }
                        else
                        {
                            GameTableList2.FlowItemsSource = null;
                            // GameTableList2 uses FlowItemsSource rather than ItemsSource, but is
                            // cleared and reset the same way.
                            GameTableList2.FlowItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList.ItemsSource = null;
                        }
                        vm.IsShowNoDataFoundIcon = false;
                    }
                    else
                    {
                        GameTableList.ItemsSource = null;
                        GameTableList2.FlowItemsSource = null;
                        vm.IsShowNoDataFoundIcon = true;
                    }
                }
                else
                {
                    GameTableList.ItemsSource = null;
                    GameTableList2.FlowItemsSource = null;
                    vm.IsShowNoDataFoundIcon = true;
                }
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error Lobby-SetDataToList " + exp.Message);
            }
        }

        /// <summary>
        /// A rotate gesture on a cell switches the table layout, the same as a pinch.
        /// </summary>
        private void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e)
        {
            ChangeGameTableStyle();
        }

        private void ChangeGameTable_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Only Running updates switch the layout; each such update toggles once, so a long
            // pinch can switch it several times.
            if (e.Status == GestureStatus.Running)
            {
                ChangeGameTableStyle();
            }
        }

        /// <summary>
        /// Swaps visibility between the two list views and rebinds so the newly visible one gets
        /// the data. Nothing changes while the filter panel is open, or if neither list is visible,
        /// though the rebind still runs then.
        /// </summary>
        public void ChangeGameTableStyle()
        {
            try
            {
                if (!vm.IsFilterVisible)
                {
                    if (this.GameTableList.IsVisible)
                    {
                        this.GameTableList.IsVisible = false;
                        this.GameTableList2.IsVisible = true;
                    }
                    else if (this.GameTableList2.IsVisible)
                    {
                        this.GameTableList2.IsVisible = false;
                        this.GameTableList.IsVisible = true;
                    }
                    SetDataToList();
                }
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error ChangeGameTableStyle " + exp.Message);
            }
        }

        /// <summary>
        /// Tap on the background frame that closes open overlays: the menu for this user type, the
        /// legend and the filter panel.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                // Play-money users have the IPhone menu variant and others the regular one,
                // matching MenuOption_OnMenuClicked.
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (vm.IsIPhoneMenuVisible)
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (vm.IsMenuVisible == true)
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }


                if (vm.IsLegendinfoVisible == true)
                {
                    vm.IsLegendinfoVisible = false;
                }
                // Closing the filter panel from here commits it: filters are applied before
                // LoadLobbydata, so the reload follows the applied values.
                if (vm.IsFilterVisible == true)
                {
                    vm.BtnFilterSelected = false;
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LobbyFilters.ApplyFilters();
                    LoadLobbydata();
                }
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error OnImageBGTap " + exp.Message);
            }
        }

        void OnLegendInfo_Tapped(object sender, EventArgs e)
        {
            vm.IsLegendinfoVisible = true;
        }

        /// <summary>
        /// Toggles the filter panel. When it is open, it closes it, reloads and shows a success
        /// toast without calling ApplyFilters; when closed, it opens it like the filter tab but
        /// leaves BtnFilterSelected unchanged.
        /// </summary>
        public void ItemClicked_Reset(object sender, EventArgs e)
        {
            try
            {
                if (vm.IsFilterVisible == true)
                {
                    vm.BtnFilterSelected = false;
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LoadLobbydata();
                    CustomToast.LongMessage(App.translateExtension
                        .TranslateTextValue("toastMsgGameSettingSetSucc").ToString());
                }
                else
                {
                    vm.IsFilterVisible = true;
                    vm.IsBGFrameVisible = true;
                    vm.IsMenuVisible = false;
                    vm.IsIPhoneMenuVisible = false;
                }
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error ItemClicked_Reset" + exp.Message);
            }
        }
        public void OnMainLobbyItemClicked(string SomeData)
        {
        }

        /// <summary>
        /// Opens a table on the main thread and returns before that work runs. The notify call is
        /// always made; the table page is only shown when no game table is open yet.
        /// </summary>
        public void OpenGameTable(object TableInfo)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        ModCommon.ImplemultiTable.NotifyMultiGameTableControl((dynamic)TableInfo);
                        if (!ModCommon.IsGameTableOpen)
                        {
                            // On iOS any modal on the stack is popped first so the table page is
                            // not left under it.
                            if (Device.RuntimePlatform == "iOS" && Navigation.ModalStack.Count > 0)
                            {
                                await Navigation.PopModalAsync();
                            }
                            MessagingCenter.Send(Xamarin.Forms.Application.Current as App, "ShowTableGameTable", true);
                        }
                        // Sent on success and in the catch below, so the loading page from
                        // Handle_ItemTapped is removed even if opening fails.
                        Xamarin.Forms.MessagingCenter.Send(App.Current as App, "RemoveGameLoadingPage");
                    }
                    catch (Exception exp)
                    {
                        Xamarin.Forms.MessagingCenter.Send(App.Current as App, "RemoveGameLoadingPage");
                        ModCommon.TraceLog("Error Lobby-OpenTableFromActive [INNER] " + exp.Message + exp.StackTrace);
                    }
                });
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error Lobby-OpenTableFromActive " + exp.Message);
            }
        }

        /// <summary>
        /// true shows the menu and background frame for this user type, false hides them; only the
        /// flag matching ModCommon.IsPlayMoneyUser is changed.
        /// </summary>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        vm.IsIPhoneMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        vm.IsMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error GameLobby-MenuOption_OnMenuClicked " + exp.Message);
            }
        }
        /// <summary>
        /// Opens the profile page as a modal, on the main thread.
        /// </summary>
        void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // Pushes only if no modal is open or the top one is not already a ProfilePage,
                    // so repeated taps do not stack copies.
                    if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(DalriRia.Views.Profile.ProfilePage))
                    {
                        App.objMainUserViewModel.isBackBtnVisible = true;
                        // The push is not awaited, so the handler returns before the page is
                        // shown.
                        Navigation.PushModalAsync(new DalriRia.Views.Profile.ProfilePage());
                    }
                });
            }
            catch (Exception exp)
            {
                ModCommon.TraceLog("Error GameLobby-OnNickname_Tapped " + exp.Message);
            }
        }
        #endregion

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~NewGameLobby()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeat calls return at once; the handle is released only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
    }
}
