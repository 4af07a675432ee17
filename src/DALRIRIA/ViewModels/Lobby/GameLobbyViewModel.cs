/*
 * Backs the lobby pages. Bindable flags and button images raise PropertyChanged through Set and
 * SetImage. The table lists come from web service methods that all go through Call, which turns a
 * failed or empty answer into a default value. Active tables are rebuilt from the server on each
 * GetActiveTables. Watched tournament tables exist only in WatcherItems and change through
 * AddWatcherTourney, CloseWatcherFromTable and RemoveWatcherTourney. Each change to that list, and
 * the active-table refresh command, raises UpdateActiveTableLobby so subscribers can redraw the
 * tab, and each server call sends the player's UserEmail as UserName.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DalriRia.ViewModels.Lobby
{
    /// <summary>
    /// The lobbies: cash tables and their filters, active and watched tables, rewards, the table password
    /// </summary>
    public class GameLobbyViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These are the backing fields of the properties that notify through Set;
        /// IsVisibleGestureAnimation and the Btn flags have no backing field and raise no change.
        /// </summary>
        private bool isBusy, isRefreshing, isFilterVisible, isBGFrameVisible, isMenuVisible, isIPhoneMenuVisible, isShowNoDataFoundIcon, isLegendinfoVisible;
        private string password;
        /// <summary>
        /// Holds the current image name of each tab button, keyed by the middle part of its
        /// property name; only All starts in its on image, which matches BtnAllSelected starting
        /// true.
        /// </summary>
        private readonly Dictionary<string, string> images = new Dictionary<string, string>
        {
            ["All"] = "GameLobbyBtnAllOn", ["Texas"] = "GameLobbyBtnNLHOff", ["PLO"] = "GameLobbyBtnPLOOff", ["HILO"] = "GameLobbyBtnHILOOff",
            ["5Cards"] = "GameLobbyBtn5CardsOff", ["6Cards"] = "GameLobbyBtn6CardsOff", ["7Cards"] = "GameLobbyBtn7CardsOff", ["Filter"] = "GameLobbyBtnFilter",
        };

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action UpdateActiveTableLobby;

        public GameLobbyViewModel()
        {
            // Pull-to-refresh on the cash list only ends the spinner; it does not call the server.
            FlowListRefreshCommand = new Command(() => IsRefreshing = false);
            // Pull-to-refresh on the active tables ends the spinner and raises
            // UpdateActiveTableLobby, leaving the reload to its subscribers.
            ActiveTableRefreshCommand = new Command(() =>
            {
                IsRefreshing = false;
                UpdateActiveTableLobby?.Invoke();
            });
        }

        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public bool IsRefreshing { get => isRefreshing; set => Set(ref isRefreshing, value); }
        public string Password { get => password; set => Set(ref password, value); }

        #region Cash lobby
        public LobbyFilter Filter { get; set; } = new LobbyFilter();

        public bool BtnAllSelected { get; set; } = true;
        public bool BtnTexasSelected { get; set; }
        public bool BtnPLOSelected { get; set; }
        public bool BtnHiLoSelected { get; set; }
        public bool Btn5CardsSelected { get; set; }
        public bool Btn6CardsSelected { get; set; }
        public bool Btn7CardsSelected { get; set; }
        public bool BtnFilterSelected { get; set; }

        /// <summary>
        /// Each getter and setter share one images key, so setting ImageAllSource stores the value
        /// under All, and SetImage raises ImageAllSource again from that key.
        /// </summary>
        public string ImageAllSource { get => images["All"]; set => SetImage("All", value); }
        public string ImageTexasSource { get => images["Texas"]; set => SetImage("Texas", value); }
        public string ImagePLOSource { get => images["PLO"]; set => SetImage("PLO", value); }
        public string ImageHILOSource { get => images["HILO"]; set => SetImage("HILO", value); }
        public string Image5CardsSource { get => images["5Cards"]; set => SetImage("5Cards", value); }
        public string Image6CardsSource { get => images["6Cards"]; set => SetImage("6Cards", value); }
        public string Image7CardsSource { get => images["7Cards"]; set => SetImage("7Cards", value); }
        public string ImageFilterSource { get => images["Filter"]; set => SetImage("Filter", value); }

        public bool IsFilterVisible { get => isFilterVisible; set => Set(ref isFilterVisible, value); }
        public bool IsBGFrameVisible { get => isBGFrameVisible; set => Set(ref isBGFrameVisible, value); }
        public bool IsMenuVisible { get => isMenuVisible; set => Set(ref isMenuVisible, value); }
        public bool IsIPhoneMenuVisible { get => isIPhoneMenuVisible; set => Set(ref isIPhoneMenuVisible, value); }
        public bool IsShowNoDataFoundIcon { get => isShowNoDataFoundIcon; set => Set(ref isShowNoDataFoundIcon, value); }
        public bool IsLegendinfoVisible { get => isLegendinfoVisible; set => Set(ref isLegendinfoVisible, value); }
        public bool IsVisibleGestureAnimation { get; set; }

        /// <summary>
        /// These sizes are read from AnimationCLS on each get and never notify.
        /// </summary>
        public double GLobbyImgBtnsWidth => AnimationCLS.GLobbyImgBtnsWidth;
        public double GLobbyImgBtnsHeight => AnimationCLS.GLobbyImgBtnsHeight;
        public double GLobbyFilterImgHW => AnimationCLS.GLobbyFilterImgHW;

        public ICommand FlowListRefreshCommand { get; }

        /// <summary>
        /// The cash tables of the game type tab that pass the filters
        /// </summary>
        public async Task<LobbyTables> GetLobbyTables()
        {
            // Members taken as Filter.X keep the name X in the request, so renaming a LobbyFilter
            // property renames the field sent; a failed call gives null.
            return await Call<LobbyTables>("GetLobbyTables", new { UserName = App.objMainUserViewModel.UserEmail, Filter.GameType, Filter.Seats, Filter.HideFullTables, Filter.HideEmptyTables });
        }
        #endregion

        public async Task<RewardDetails> GetRewardDetails()
        {
            return await Call<RewardDetails>("GetRewardDetails", new { UserName = App.objMainUserViewModel.UserEmail });
        }

        #region Active tables
        public ObservableCollection<ActiveTableTabModel> Items { get; private set; } = new ObservableCollection<ActiveTableTabModel>();

        public ObservableCollection<ActiveTableTabModel> WatcherItems { get; } = new ObservableCollection<ActiveTableTabModel>();

        public int ActiveTablesCount { get; private set; }

        public ICommand ActiveTableRefreshCommand { get; }

        /// <summary>
        /// The tables the player sits at
        /// </summary>
        public async Task GetActiveTables()
        {
            // tables is null when the call failed or came back empty; the ?? then yields an empty
            // list, so Items is cleared and ActiveTablesCount becomes 0.
            var tables = await Call<LobbyTables>("GetActiveTables", new { UserName = App.objMainUserViewModel.UserEmail });
            // Items is replaced by a new collection rather than refilled, and the icon and
            // background names are built from the game id, so GameID 3 gives GameTypeIcon3 and
            // GameTableBG3.
            Items = new ObservableCollection<ActiveTableTabModel>((tables?.RingGameTables ?? new List<LobbyList>()).Select(t => new ActiveTableTabModel
            {
                IsTable = true,
                tableid = t.TableID,
                GameID = t.GameID,
                TableName = t.TableName,
                Maxplayers = t.Maxplayers,
                DisplayTableName = t.TableName,
                Blinds = t.Blinds,
                TotalPlayers = t.TotalPlayers,
                ShowGameType = "GameTypeIcon" + t.GameID,
                ImageUrl = "GameTableBG" + t.GameID,
                GLTViewRHeight = t.GLTViewRHeight,
            }));
            ActiveTablesCount = Items.Count;
        }

        public async Task GetActiveTablesCount()
        {
            // Sends the same request as GetActiveTables but keeps only the count; Items stays as
            // it was, and a failed call or a missing list gives 0.
            var tables = await Call<LobbyTables>("GetActiveTables", new { UserName = App.objMainUserViewModel.UserEmail });
            ActiveTablesCount = tables?.RingGameTables?.Count ?? 0;
        }

        /// <summary>
        /// A tournament table the player watches
        /// </summary>
        public void AddWatcherTourney(TournamentInfo tournament)
        {
            // Watchers are matched by this numeric id, so two tournaments whose ids convert to the
            // same long count as one.
            var tournamentid = Convert.ToInt64(tournament.Tournamentid);
            // A tournament that is already watched is not added again and raises no event.
            if (WatcherItems.Any(w => w.Tournamentid == tournamentid))
            {
                return;
            }
            // tableid is left at 0, so CloseWatcherFromTable finds this entry by the tournament id
            // alone or by "id-0".
            WatcherItems.Add(new ActiveTableTabModel { IsTourney = true, IsWatcher = true, Tournamentid = tournamentid, DisplayTournamentName = tournament.TourName });
            UpdateActiveTableLobby?.Invoke();
        }

        /// <summary>
        /// The watched table closed ("Tournamentid-tableid", or the tournament id)
        /// </summary>
        public void CloseWatcherFromTable(string TableId)
        {
            // Only the first match is removed; for Tournamentid 42 and tableid 7, both "42-7" and
            // "42" match.
            var watcher = WatcherItems.FirstOrDefault(w => w.Tournamentid + "-" + w.tableid == TableId || w.Tournamentid.ToString() == TableId);
            if (watcher != null)
            {
                RemoveWatcherTourney(watcher);
            }
        }

        public void RemoveWatcherTourney(ActiveTableTabModel item)
        {
            // Remove returns false for an item that is not in the list, so the event fires only on
            // a real removal.
            if (WatcherItems.Remove(item))
            {
                UpdateActiveTableLobby?.Invoke();
            }
        }

        /// <summary>
        /// One row of the active or watched tables tab; the flags tell which kind of row it is.
        /// </summary>
        public class ActiveTableTabModel
        {
            public bool IsTable { get; set; }
            public bool IsTourney { get; set; }
            public bool IsWatcher { get; set; }
            public long tableid { get; set; }
            public long Tournamentid { get; set; }
            public int GameID { get; set; }
            public string TableName { get; set; }
            public int Maxplayers { get; set; }
            /// <summary>
            /// Row height defaults to 135 for watcher rows, which never set it; GetActiveTables
            /// copies it from the server row.
            /// </summary>
            public double GLTViewRHeight { get; set; } = 135;
            public string ImageUrl { get; set; }
            public string DisplayTableName { get; set; }
            public string Blinds { get; set; }
            public string TotalPlayers { get; set; }
            public string ShowGameType { get; set; }
            public string DisplayTournamentName { get; set; }
            public string LevelTime { get; set; }
            public string ShowStartDateTime { get; set; }
        }
        #endregion

        /// <summary>
        /// A web service method's JSON answer as T (default when the call fails)
        /// </summary>
        internal static async Task<T> Call<T>(string method, object filter)
        {
            // Both failure paths give default(T), which is null for the model classes used here,
            // so every caller must accept null.
            try
            {
                string result = await WebServiceCall.GetDataFromAPI(method, filter);
                // An empty or null answer skips deserialising and yields default(T).
                return string.IsNullOrEmpty(result) ? default(T) : JsonConvert.DeserializeObject<T>(result);
            }
            catch (Exception ex)
            {
                // The log line names the web method, for example "Error
                // GameLobbyViewModel-GetActiveTables".
                ModCommon.TraceLog("Error GameLobbyViewModel-" + method + " " + ex.Message);
                return default(T);
            }
        }

        private void SetImage(string key, string value)
        {
            images[key] = value;
            // The event name is rebuilt from the key, so each key must stay in step with its
            // property name: 5Cards raises Image5CardsSource.
            OnPropertyChanged("Image" + key + "Source");
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values raise nothing, so setting IsRefreshing to false when it is already
            // false is silent.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            // propertyName comes from CallerMemberName, which gives the calling property's name.
            OnPropertyChanged(propertyName);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
