/*
 * Shows the player's active tables and watched tournament tables in two tabs of one flow list,
 * with a GameLobbyViewModel as the binding context. The constructor subscribes to view-model
 * events and MessagingCenter messages so other parts of the app can reload the list, refresh the
 * count, toggle the menu, or add and remove tournament watcher tables. BindDataToListView fetches
 * the tables, then SetTab points the list at vm.Items or vm.WatcherItems according to ActiveTab,
 * so the chosen tab survives a reload. Tapping a row stores it in TableData and, guarded by
 * IsTapped, hands it to the multi-table control to open its game table.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Lobby;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DalriRia.ViewModels.Lobby.GameLobbyViewModel;

namespace DalriRia.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveTablePage : ContentPage, IDisposable
    {
        /// <summary>
        /// The single view model used both by the XAML bindings and by the code here; its Items and
        /// WatcherItems collections feed the two tabs.
        /// </summary>
        GameLobbyViewModel vm = new GameLobbyViewModel();
        /// <summary>
        /// Id sent with the close message: the plain table id, or tournament id and table id joined
        /// by a dash.
        /// </summary>
        string TableID;
        /// <summary>
        /// Row last tapped; OnTableTap reads it later on the main thread.
        /// </summary>
        object TableData;
        /// <summary>
        /// Holds "Active" or "Watcher"; SetTab writes it and BindDataToListView passes it back to
        /// SetTab so a reload keeps the current tab.
        /// </summary>
        string ActiveTab = "Active";
        /// <summary>
        /// Blocks a second open while a tapped table is still loading; OnAppearing and both exits
        /// of OnTableTap set it back to false.
        /// </summary>
        bool IsTapped = false;
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle false; it is the only object Dispose(bool) disposes.
        /// </summary>
        Microsoft.Win32.SafeHandles.SafeFileHandle handle =
              new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        public ActiveTablePage()
        {
            // Set before InitializeComponent so the XAML bindings resolve against vm as soon as
            // they are created.
            this.BindingContext = vm;
            InitializeComponent();
            this.FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;
            // When the view model raises UpdateActiveTableLobby, the page reloads the tables and
            // rebinds the current tab.
            vm.UpdateActiveTableLobby += () =>
            {
                BindDataToListView();
            };

            // Each subscription passes Application.Current as the source, so only messages sent by
            // that App instance reach these handlers.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (App sender) => {
                this.Menuoption();
            });
            MessagingCenter.Subscribe<App>(Application.Current, "ActiveTableList", (App sender) => {
                this.GetActiveTablesCount();
            });

            // The count is refreshed both on "ActiveTableList" and once values load after login.
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (App sender) => {
                this.GetActiveTablesCount();
            });

            // Tournament watcher tables are added or removed in the view model; the remove message
            // carries the table id as a string.
            MessagingCenter.Subscribe<App, TournamentInfo>(Application.Current, "AddTourneyWatcherTables", (App sender, TournamentInfo tournament) => {
                vm.AddWatcherTourney(tournament);
            });

            MessagingCenter.Subscribe<App, string>(Application.Current, "RemoveTourneyWatcherTables", (App sender, string TableId) => {
                vm.CloseWatcherFromTable(TableId);
            });

            MessagingCenter.Subscribe<App>(Application.Current, "ActiveTableListAndCount", (App sender) => {
                // Moved to the main thread because UpdateActiveTableList changes list controls.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        this.UpdateActiveTableList();
                    }
                    catch (Exception)
                    {

                    }
                });

            });
        }

        /// <summary>
        /// Waits 4000 ms, then refreshes the count and rebinds the list; the caller resumes at the
        /// first await and does not wait for the refresh.
        /// </summary>
        public async void UpdateActiveTableList()
        {
            try
            {
                await Task.Delay(4000);
                this.GetActiveTablesCount();
                this.BindDataToListView();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Awaits the view model's count fetch; the count reaches the page through the view model's
        /// bindings.
        /// </summary>
        public async void GetActiveTablesCount()
        {
            await vm.GetActiveTablesCount();

            Device.BeginInvokeOnMainThread(() => {
            });
        }

        /// <summary>
        /// Toggles the menu: play-money users use IPhoneMenuOption, others use MenuOption, and
        /// FrameTourn always takes the same visibility as the chosen menu.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// A background tap only hides an open menu; unlike Menuoption it never shows it.
        /// </summary>
        private void OnImageBGTap(System.Object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// The sender is the close BoxView inside a row, whose BindingContext is that row's
        /// ActiveTableTabModel.
        /// </summary>
        public async void OnCloseTable(System.Object sender, EventArgs args)
        {
            try
            {
                ActiveTableList.IsEnabled = false;
                vm.IsBusy = true;
                var table = ((ActiveTableTabModel)((BoxView)sender).BindingContext);
                if (table.IsTable)
                {
                    TableID = table.tableid.ToString();
                }
                else
                {
                    // For example, tournament 12 and table 3 give "12-3", while a plain table 3
                    // gives "3".
                    TableID = table.Tournamentid.ToString() + "-" + table.tableid.ToString();

                }
                // The subscriber to "CloseTableFromActiveList" closes the table; afterwards the
                // row is also removed from the watcher tournaments in the view model.
                MessagingCenter.Send<App, string>((App)Application.Current, "CloseTableFromActiveList", TableID);
                ActiveTableList.IsEnabled = true;
                vm.RemoveWatcherTourney(table);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-OnCloseTable " + ex.Message.ToString());

            }

        }

        /// <summary>
        /// Clears the tap guard so a table can be opened again, reloads the lists and count, and
        /// hides the menu by passing false.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                IsTapped = false;
                BindDataToListView();
                GetActiveTablesCount();
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-OnAppearing " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Disables the list while the view model loads the tables, so a row can't be tapped
        /// mid-load.
        /// </summary>
        public async void BindDataToListView()
        {
            try
            {
                vm.IsBusy = true;
                ActiveTableList.IsEnabled = false;
                await vm.GetActiveTables();
                // The source is cleared before SetTab assigns the collection again, so the list
                // drops its old items first.
                ActiveTableList.FlowItemsSource = null;
                SetTab(ActiveTab);
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
            }
            catch (Exception ex)
            {
                // On failure the list is re-enabled and busy cleared so the page does not stay
                // locked.
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
                ModCommon.TraceLog("Error ActiveTab-BindDataToListView " + ex.Message.ToString());
            }
        }

        async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // Null items are ignored and do not set the guard.
                if (e.Item == null)
                {
                    return;
                }
                // The row is stored before the guard check; OnTableTap reads TableData rather than
                // taking the row as an argument.
                TableData = e.Item;
                if (!IsTapped)
                {
                    IsTapped = true;
                    // The loading indicator is shown before the table is opened.
                    await ModCommon.ShowGamePageLoading();
                    OnTableTap();
                }
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error ActiveTables-Handle_ItemTapped " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Queues the open on the main thread and returns at once, so the guard is cleared only
        /// when the queued work ends.
        /// </summary>
        public async Task OnTableTap()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The row is passed as dynamic, so the overload of NotifyMultiGameTableControl
                    // is chosen at run time from the row's actual type.
                    ModCommon.ImplemultiTable.NotifyMultiGameTableControl((dynamic)this.TableData);
                    if (!ModCommon.IsGameTableOpen)
                    {
                        // The game table is only shown when it is not already open; the
                        // multi-table control handles switching otherwise.
                        MessagingCenter.Send<App, bool>((App)Application.Current, "ShowTableGameTable", true);
                    }
                    ModCommon.ClosePopupPage();
                    IsTapped = false;
                }
                catch (Exception ex)
                {
                    IsTapped = false;
                    ModCommon.TraceLog("Error ActiveTables-OpenTableFromActive [INNER] " + ex.Message.ToString() + ex.StackTrace.ToString());
                }
            });
        }

        /// <summary>
        /// Tab button that switches the list to the player's active tables.
        /// </summary>
        private void Active_Clicked(object sender, EventArgs e)
        {
            try
            {
                SetTab("Active");
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error ActiveTables-Active_Clicked " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Tab button that switches the list to the watched tables.
        /// </summary>
        private void Watcher_Clicked(object sender, EventArgs e)
        {
            try
            {
                SetTab("Watcher");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTables-Watcher_Clicked " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The tab background with opacity 1 marks the selected tab. The empty-list label shows
        /// only when the collection is non-null and empty; a null collection leaves the label as it
        /// was. Any header other than the two names changes nothing. Example: "Watcher" with 0
        /// watcher items makes the label visible.
        /// </summary>
        private void SetTab(string Header)
        {
            try
            {
                if (Header == "Active")
                {
                    ImgActiveTabBG.Opacity = 1;
                    ImgWatcherTabBG.Opacity = 0;
                    ActiveTab = "Active";
                    ActiveTableList.FlowItemsSource = vm.Items;
                    if(vm.Items != null)
                    {
                        if(vm.Items.Count > 0)
                            lblActiveTable.IsVisible = false;
                        else
                            lblActiveTable.IsVisible = true;
                    }                        
                }
                else if (Header == "Watcher")
                {
                    ImgWatcherTabBG.Opacity = 1;
                    ImgActiveTabBG.Opacity = 0;
                    ActiveTab = "Watcher";
                    ActiveTableList.FlowItemsSource = vm.WatcherItems;
                    if (vm.WatcherItems != null)
                    {
                        if (vm.WatcherItems.Count > 0)
                            lblActiveTable.IsVisible = false;
                        else
                            lblActiveTable.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-SetTab " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets visibility directly from IsClick instead of toggling, using the same menu choice by
        /// user type as Menuoption.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-MenuOption_OnMenuClicked " + ex.Message.ToString());
            }
        }

        #region Ihandle
        /// <summary>
        /// The finalizer goes through Dispose(), which also calls GC.SuppressFinalize.
        /// </summary>
        ~ActiveTablePage()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; the handle is disposed only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }

        bool disposed = false;
        #endregion
    }
}
