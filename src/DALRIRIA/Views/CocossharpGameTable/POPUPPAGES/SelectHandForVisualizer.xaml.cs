/*
 * Lets the user choose a date range and a game type, fetches matching hand records from the
 * gateway service, decrypts and stores each hand's history locally, and lists one row per player
 * so that tapping a row opens the hand visualizer popup. InitializeComponent builds the whole
 * layout in code and creates every control field, so it must run before anything touches those
 * fields. OnAppearing resets the filter to the last seven days, fills the game-type picker from
 * the cache and then calls LoadHandDetails. The search button, the won/lost/all buttons and the
 * game-type picker each call LoadHandDetails again. The static clsVisualizerFilter carries the
 * dates and the game type into LoadHandDetails and into the visualizer. Handle_ItemTapped fills
 * the static SetVisualizerCallingAPIDetail, HandReplayerParams and HandsHistory state before it
 * pushes HandVisualizer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using DalriRia.Droid;
using DalriRia.Models;
using DalriRia.Services;
using DalriRia.Services.Enums;
using DalriRia.StateObjects;
using DalriRia.UtilityClasses;
using DalriRia.Views.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using static DalriRia.Services.Enums.Enums;
using System.Threading.Tasks;
using System.Diagnostics;
using DalriRia.Hands;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using System.Net;
using DalriRia.Views.ActionButton;
using DalriRia.LanguageHelpers;
using Xamarin.Essentials;
using XamForms.Controls;
using TouchEffect.EventArgs;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectHandForVisualizer : PopupPage
    {
        #region "Private Variables"
        /// <summary>
        /// Game-type master rows taken from the cache in OnAppearing.
        /// ObjGameTypeList_OnSelectGameType looks up the tapped entry's GameId here to get the
        /// numeric GameType and the name for the filter. The list stays empty when the cache
        /// returns no rows.
        /// </summary>
        private List<GameTypeMasterRestResponse> AllGameTypeMasterDetail { get; set; } = new List<GameTypeMasterRestResponse>();
        /// <summary>
        /// Reset to 0 on each appearance, then set to the number of records returned by the last
        /// LoadHandDetails request.
        /// </summary>
        private int TotalHandCount { get; set; } = default(int);
        /// <summary>
        /// Re-read from the cache before each load and each tap. Aoa users keep rows whose UserId
        /// is 0 and may open them; every other user type has those rows filtered out or ignored.
        /// </summary>
        private Enums.UserType UserTypeId { get; set; } = default(Enums.UserType);
        #endregion

        #region "Controls"
        /// <summary>
        /// Each control field below is assigned in InitializeComponent and stays null until that
        /// method has run.
        /// </summary>
        private Label lblFromDate;
        private Label lblToDate;
        private Label lblGameType;
        private SubmitImage btnSearch;
        private ListView HandDetailList;
        private GameTypeList ObjGameTypeList;
        private XamForms.Controls.Calendar CalendarCtrl;
        private ActivityIndicator ActPageLoder;
        #endregion

        /// <summary>
        /// Both tap handlers return at once when this source exists and cancellation has been
        /// requested.
        /// </summary>
        private CancellationTokenSource CancellationTokenSource { get; set; }
        /// <summary>
        /// Static handle to the most recently constructed or shown instance, set again in
        /// OnAppearing.
        /// </summary>
        public static SelectHandForVisualizer _Current { get; set; }
        /// <summary>
        /// Stays 0 until the first OnAppearing finishes. Every later appearance takes the branch
        /// that resets the visualizer state.
        /// </summary>
        private int count = 0;
        #region "Constructor"
        public SelectHandForVisualizer()
        {
            // Must come first because the lines below dereference ObjGameTypeList and
            // CalendarCtrl, which this call creates.
            InitializeComponent();
            _Current = this;

            // The picker and the calendar start hidden and appear only when the user taps the
            // game-type or date areas.
            ObjGameTypeList.IsVisible = false;
            CalendarCtrl.IsVisible = false;

            SetExtendedBackground();

            // Weekday headers are localized resource strings, ordered Monday through Sunday.
            CalendarCtrl.WeekdaysNames = new string[] { AppResources.Mon, AppResources.Tue, AppResources.Wed, AppResources.Thu, AppResources.Fri, AppResources.Sat, AppResources.Sun };
            CalendarCtrl.ShowButtonsSwitchMonth = false;
        }

        /// <summary>
        /// Called when [appearing].
        /// All Page Data bind and all dipi related program call
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            _Current = this;

            ObjGameTypeList.IsVisible = false;
            CalendarCtrl.IsVisible = false;

            // Clearing the list first keeps rows from a previous search off screen until the new
            // load assigns a fresh source.
            HandDetailList.ItemsSource = null;
            // The labels and the shared filter get the same window, seven days before now through
            // now. They use the MM/dd/yyyy format that the calendar handlers later parse back with
            // the invariant culture.
            lblFromDate.Text = DateTime.Now.AddDays(-7).ToString("MM/dd/yyyy");
            lblToDate.Text = DateTime.Now.ToString("MM/dd/yyyy");
            TotalHandCount = 0;
            clsVisualizerFilter.StartDate = DateTime.Now.AddDays(-7).ToString("MM/dd/yyyy");
            clsVisualizerFilter.EndDate = DateTime.Now.ToString("MM/dd/yyyy");
      
            try
            {
                ActPageLoder.IsVisible = true;
                ActPageLoder.IsRunning = true;

                // Runs on a thread-pool thread, so the picker and label updates inside it are
                // marshalled with BeginInvokeOnMainThread.
                await Task.Run(async () =>
                {
                    // Get game types from cache
                    var clsGameType = await App.InstDataCache.GetReadOnlyListDataFromCache<GameTypeMasterRestResponse>(CacheKeys.GameTypeMaster);

                    // With an empty cache the picker and AllGameTypeMasterDetail keep whatever
                    // they held before.
                    if (clsGameType.ToList().Any())
                    {
                        AllGameTypeMasterDetail = clsGameType.ToList();

                        #region "Game type list"
                        // The first group holds only the "All" entry, which has no GameId
                        // assigned.
                        var lstGameTypeLblDetail = new List<List<GameTypeSelectableLblClass>> {
                          new List<GameTypeSelectableLblClass>
                            {
                                new GameTypeSelectableLblClass
                                {
                                    GameTypeFullName = AppResources.AllAccessTypes,
                                    GameShortName = AppResources.All
                                }
                            }
                        };

                        // Game types are split into groups of 150. With 320 types the groups after
                        // "All" hold 150, 150 and 20. With exactly 300, the modulo branch adds the
                        // second group at index 300, so no empty trailing group is created.
                        var index = 0;
                        var partialSwitch = new List<GameTypeSelectableLblClass>();

                        while (index < clsGameType.Count)
                        {
                            partialSwitch.Add(new GameTypeSelectableLblClass()
                            {
                                GameTypeFullName =
                                    Utils.PokerRecord.Get_GameTypeText((Choice)clsGameType[index].GameType),

                                GameShortName =
                                    Utils.PokerRecord.Get_GameTypeName((Choice)clsGameType[index].GameType),
                                GameId = clsGameType[index].ID
                            });

                            index++;

                            // The modulo test comes first, so a count that is an exact multiple of
                            // 150 is added by this branch and not by the else branch.
                            if (index % 150 == 0)
                            {
                                lstGameTypeLblDetail.Add(partialSwitch);

                                partialSwitch = new List<GameTypeSelectableLblClass>();
                            }
                            else if (index == clsGameType.Count)
                            {
                                lstGameTypeLblDetail.Add(partialSwitch);
                            }
                        }


                        // The grouped list and the "All" label are handed to the UI thread as two
                        // separate queued actions.
                        Device.BeginInvokeOnMainThread(() => ObjGameTypeList.lstGameTypeDetail = lstGameTypeLblDetail);

                      
                        Device.BeginInvokeOnMainThread(() => lblGameType.Text = AppResources.All);
                        #endregion
                    }


                    // Get User Type
                    UserTypeId = (Enums.UserType)await App.InstDataCache.GetData(CacheKeys.UserType);
                });

                // Loads with the default dates and with whatever game type the static filter
                // already holds from earlier use.
                await LoadHandDetails();

            }
            catch (Exception objException)
            {
                await App.DbSingletonStatic.GenLogFile("OnAppearing - " + objException.Message);
            }
            finally
            {
                // Keeps the loader visible for at least half a second more, even when loading
                // threw.
                await Task.Delay(500);

                ActPageLoder.IsVisible = false;
                ActPageLoder.IsRunning = false;
            }

            // The first appearance only marks itself. Later appearances reset the visualizer
            // index, scroll positions and scale the same way Handle_ItemTapped does.
            if (count == 0)
            {
                count++;
            }
            else
            {
                SetVisualizerCallingAPIDetail.GetIndex = -1;
                SetVisualizerCallingAPIDetail.GetNextToCardKindXAxis = 0;
                SetVisualizerCallingAPIDetail.GetSelectedToCardKindXAxis = 0;
                SetVisualizerCallingAPIDetail.GetEnableLeftToRightScroll = false;

                // Tablets take their scale from HandVisualizerBGSize; phones use a fixed 0.32.
                if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    SetVisualizerCallingAPIDetail.GetScaleSize = new HandVisualizerBGSize().TabScaleSize;
                }
                else
                {
                    SetVisualizerCallingAPIDetail.GetScaleSize = 0.32d;
                }
            }
        }

        #endregion

        #region "Load Hand Detail"
        /// <summary>
        /// Loads the hand details.
        /// </summary>
        private async Task LoadHandDetails()
        {
            // Get User Type
            UserTypeId = (Enums.UserType)await App.InstDataCache.GetData(CacheKeys.UserType);
            // Everything runs on a background thread. It saves the chosen game type, requests
            // hands for the filter, decrypts and stores each hand, builds one row per player from
            // the newest hands, and hands the list to HandDetailList on the UI thread.
            await Task.Run(async () =>
            {
                // The currently selected game type and name are written to the local database
                // before the request is sent.
                await App.DbSingletonStatic.InsertOrReplaceDataAsync<GameType>(new GameType()
                {
                    GameTypeValue = clsVisualizerFilter.GameTypeValue,
                    GameTypeName = clsVisualizerFilter.GameTypeName
                }, false);

                // Filter values are sent as strings. The dates keep the MM/dd/yyyy text stored in
                // clsVisualizerFilter.
                var getRecords = await App.InstGatewayService.StatsGameDetail(new RequestStatsGameDetail()
                {
                    GameTypeValue = clsVisualizerFilter.GameTypeValue.ToString(),
                    SDateFrom = clsVisualizerFilter.StartDate.ToString(),
                    SDateTill = clsVisualizerFilter.EndDate.ToString()
                });

                // Success is judged from the static ServerResponse.Code, not from getRecords. Any
                // other status leaves the list exactly as it was.
                if (ServerResponse.Code == HttpStatusCode.OK)
                {
                    try
                    {
                        if (getRecords != null)
                        {
                            var LstHandDetail = new List<StatsGameTypeDetail>();
                            var lstUsers = new List<User>();
                            List<UserGame> lstUserGames = new List<UserGame>();
                            var allUsers = new List<User>();
                            var allUserGames = new List<UserGame>();
                            var records = getRecords.UserGame;
                        
                            // The count is set here, before the loop, so the guard inside the loop
                            // holds for every record whenever any records exist.
                            TotalHandCount = records.Count;

                            foreach(var objRecord in records)
                            {
                                if (TotalHandCount > 0)
                                {
                                    try
                                    {
                                        // The history field is Base64 text. It is decoded to
                                        // bytes, turned into a string with Encoding.Default, then
                                        // decrypted with a key derived from the record's DT and
                                        // UserID. The result is saved under the record's game id.
                                        string aes_key = Utils.SecretKey(objRecord.DT, objRecord.UserID);
                                        string AES_Text = Encoding.Default.GetString(Convert.FromBase64String(objRecord.History));
                                        string TrimString = Utils.Decrypt(AES_Text, aes_key);
                                        await Utils.SaveHandVisualizer(objRecord.GameIdCol, TrimString);

                                        // These rows are added only when decryption and saving
                                        // succeeded. A failing record is logged and left out of
                                        // the users and games, but the loop continues.
                                        lstUsers.Add(new User()
                                        {
                                            UserId = objRecord.UserID,
                                            UserName = objRecord.UserName,
                                            Gravatar = objRecord.Avatar,
                                            AvatarImage = objRecord.AvatarUrl,
                                            Country = objRecord.Country,
                                            CountryName = objRecord.CountryName
                                        });

                                        lstUserGames.Add(new UserGame()
                                        {
                                            UserId = objRecord.UserID,
                                            BuyIn = objRecord.Buyin,
                                            CL = objRecord.CL,
                                            MinBet = objRecord.MinBet,
                                            BigBlind = objRecord.Blind,
                                            GameId = objRecord.GameIdCol,
                                            TableName = objRecord.TableName,
                                            TableType = objRecord.TableType,
                                            OpenTime = objRecord.OpenTime,
                                            WinnerName = objRecord.WinnerName,
                                            PotValue = objRecord.PotValue,
                                            WinnerCards = objRecord.WinnerCards
                                        });
                                    }
                                    catch (Exception e)
                                    {
                                        await App.DbSingletonStatic.GenLogFile("Load Hand Detail " + e.Message);
                                    }

                                    // Writes are batched. With 250 records the database writes
                                    // happen at positions 100, 200 and 250. This check is outside
                                    // the inner try, so a batch is still flushed when its last
                                    // record failed.
                                    if ((records.IndexOf(objRecord) + 1) % 100 == 0 || records.IndexOf(objRecord) + 1 == records.Count)
                                    {
                                        await App.DbSingletonStatic.InsertOrReplaceAllDataAsync<UserGame>(lstUserGames, false);
                                        await App.DbSingletonStatic.InsertOrReplaceAllDataAsync<User>(lstUsers, false);

                                        allUserGames.AddRange(lstUserGames);
                                        allUsers.AddRange(lstUsers);

                                        // Fresh lists after each flush keep the next batch from
                                        // re-inserting earlier rows. The all* lists keep
                                        // everything for the row building below.
                                        lstUsers = new List<User>();
                                        lstUserGames = new List<UserGame>();
                                    }

                                }
                            }

                            LstHandDetail = new List<StatsGameTypeDetail>();
                            
                            // Sort And get max 1000 records
                            var lstTemp = allUserGames.OrderByDescending(c => c.OpenTime).Take(1000).ToList();

                            foreach (var userGame in lstTemp)
                            {
                                var userId = userGame.UserId;

                                // Finds the stored user for this hand by id. When several batches
                                // added the same user, the first match is used.
                                var players =
                                      (from record in allUsers
                                       where record.UserId == userId
                                       select record).ToList();
                                
                                if (players != null && players.Any())
                                {
                                    var player = players.FirstOrDefault();
                                    if (player != null)
                                    {
                                        LstHandDetail.Add(new StatsGameTypeDetail()
                                        {
                                            UserId = userGame.UserId,
                                            NamePlayer = player.UserName,
                                            PrivateHash = player.PrivateHash,
                                            Gravatar = player.Gravatar,
                                            CountryFlag = Utils.GetCountryFlag(player.Country),
                                            BuyIn = userGame.BuyIn,
                                            CL = userGame.CL,
                                            MinBet = userGame.MinBet,
                                            BigBlindMinBet = userGame.BigBlind + " / " + userGame.MinBet,
                                            GameId = userGame.GameId,
                                            GameType = clsVisualizerFilter.GameTypeValue.ToString(),
                                            TableName = userGame.TableName,
                                            TableType = userGame.TableType,
                                            WinnerName = userGame.WinnerName,
                                            PotValue = userGame.PotValue,
                                            WinnerCards = userGame.WinnerCards,
                                            Level = 0,
                                            LocalHistoryTime = UtilityClasses.Utils.PokerRecord.Get_LocalHistoryTime(userGame.OpenTime.ToString()),
                                            GravatarUrl = !string.IsNullOrEmpty(player.Gravatar) &&
                                          Service.CheckImageCount(
                                              player.Gravatar) > 0
                                          ? player.Gravatar
                                          : "Avatar_Anon1.png",
                                            AvatarImage = !string.IsNullOrEmpty(player.AvatarImage) &&
                                          Service.CheckImageCount(
                                              player.AvatarImage) > 0
                                          ? player.AvatarImage : string.Empty
                                        });
                                    }
                                }
                            }

                            // When no hand matched a user, one empty row with UserId 0 is added so
                            // the list still has an item.
                            if(LstHandDetail.Count == 0)
                            {
                                LstHandDetail.Add(new StatsGameTypeDetail()
                                {
                                    UserId = 0,
                                    NamePlayer = string.Empty,
                                    PrivateHash = string.Empty,
                                    Gravatar = string.Empty,
                                    CountryFlag = Utils.GetCountryFlag(0),
                                    BuyIn = string.Empty,
                                    CL = string.Empty,
                                    MinBet = string.Empty,
                                    BigBlindMinBet = string.Empty,
                                    GameId = 0,
                                    GameType = string.Empty,
                                    TableName = string.Empty,
                                    TableType = 0,
                                    Level = 0,
                                    GravatarUrl = "Avatar_Anon1.png",
                                    LocalHistoryTime = string.Empty,
                                    AvatarImage = string.Empty
                                });

                            };

                            // Groups rows by player name and avatar URL and keeps the first row of
                            // each group. Because of the sort above, that is the player's newest
                            // hand.
                            var consolidateHands =
                                (from record in LstHandDetail
                                 group record by new { record.NamePlayer, record.GravatarUrl } into results
                                 select results.First()).ToList();

                            if (consolidateHands.Count > 0)
                            {
                                // Non-Aoa users drop rows with UserId 0, the placeholder included,
                                // so their list can end up empty.
                                if(UserTypeId != Enums.UserType.Aoa)
                                {
                                    consolidateHands = consolidateHands.Where(c => c.UserId > 0).ToList();
                                }

                                // The list must be assigned on the UI thread because this code
                                // runs inside Task.Run.
                                Device.BeginInvokeOnMainThread(() => HandDetailList.ItemsSource = consolidateHands);
                            }
                            else
                            {
                                TotalHandCount = 0;
                                Device.BeginInvokeOnMainThread(() => HandDetailList.ItemsSource = new List<string>() { "No Record" });
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        await App.DbSingletonStatic.GenLogFile("Load Hand Detail " + ex.Message);
                    }
                }
            });
        }

        #endregion

        #region Ok Cancel"
        /// <summary>
        /// Handles the game type selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemTappedEventArgs"/> instance containing the event data.</param>
        private async void ObjGameTypeList_OnSelectGameType(object sender, ItemTappedEventArgs e)
        {
            // Ignores taps once cancellation has been requested on the shared source.
            if (CancellationTokenSource?.IsCancellationRequested == true) return;

            // For the "All" entry this takes its unset GameId, which matches no master row, so the
            // filter keeps its previous game type.
            var selectedGameTypeValue = ((GameTypeSelectableLblClass)e?.Item)?.GameId;

            var selectedGameCode = ((GameTypeSelectableLblClass)e.Item)?.GameShortName;

            if (AllGameTypeMasterDetail != null && AllGameTypeMasterDetail.Any())
            {
                var gameTypes =
                    from record in AllGameTypeMasterDetail
                    where record.ID == selectedGameTypeValue
                    select record;

                if (gameTypes != null && gameTypes.Any())
                {
                    // Materializes the query once, so the two null checks below read the same
                    // first match.
                    var enumerable = gameTypes as GameTypeMasterRestResponse[] ?? gameTypes.ToArray();
                    var gameType = enumerable.FirstOrDefault();

                    if (gameType != null)

                        clsVisualizerFilter.GameTypeValue =
                        gameType.GameType; // Get Game type value on respective game type id

                    if (gameType != null) clsVisualizerFilter.GameTypeName = gameType.GameName; // Get Game name
                }
            }

            // Falls back to the all-hands choice when no game type has ever been set.
            if (clsVisualizerFilter.GameTypeValue == default)
                clsVisualizerFilter.GameTypeValue =
                    (Int32)Services.Enums.Enums.Choice.Allhands; // Get Game type value default all hands


            // Picking "All" shows the "No Record" placeholder string instead of calling
            // LoadHandDetails.
            if (selectedGameCode == AppResources.All)
            {
                HandDetailList.ItemsSource = new List<string>() { "No Record" };
            }
            else
            {
                await LoadHandDetails();
            }


            // The picker is hidden only after any reload has finished.
            ObjGameTypeList.IsVisible = false;
        }

        public void OnBtnClosePopup(object sender, EventArgs e)
        {
            // Removal of this popup is started but not awaited.
            PopupNavigation.Instance.RemovePageAsync(this);
        }
        #endregion

        #region "Visualizer"
        /// <summary>
        /// Handles the ItemTapped event of the listView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemTappedEventArgs"/> instance containing the event data.</param>
        public async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Ignores taps once cancellation has been requested on the shared source.
            if (CancellationTokenSource?.IsCancellationRequested == true) return;

            try
            {
                ActPageLoder.IsVisible = true;
                ActPageLoder.IsRunning = true;

                // Each tap restarts the visualizer at no selected index and zero scroll, with the
                // device-specific scale.
                SetVisualizerCallingAPIDetail.GetIndex = -1;
                SetVisualizerCallingAPIDetail.GetNextToCardKindXAxis = 0;
                SetVisualizerCallingAPIDetail.GetSelectedToCardKindXAxis = 0;
                SetVisualizerCallingAPIDetail.GetEnableLeftToRightScroll = false;

                if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    SetVisualizerCallingAPIDetail.GetScaleSize = new HandVisualizerBGSize().TabScaleSize;
                }
                else
                {
                    SetVisualizerCallingAPIDetail.GetScaleSize = 0.32d;
                }

                // Each tap sets HandType to "user", replacing the value set by the won/lost/all
                // buttons.
                HandsHistory.HandType = "user";

                // Stats request parameters are filled only while SelectHandType.NotInitParam is
                // false.
                if (!SelectHandType.NotInitParam)
                    GetServiceData.GetStatsGameDetailParam();

                var handList = (ListView)sender;
                var selectedHand = (StatsGameTypeDetail)handList.SelectedItem;

                // The tapped row's user id is stored in static HandReplayerParams for
                // GetHandsHistoryResult below. With no selection it is 0.
                HandReplayerParams.UserId = selectedHand != null ? selectedHand.UserId : 0;

                UserTypeId = (Enums.UserType)await App.InstDataCache.GetData(CacheKeys.UserType);
                // Non-Aoa users stop here on rows with no user, such as the placeholder, and the
                // loader is hidden first.
                if (UserTypeId != Enums.UserType.Aoa)
                {
                    if(HandReplayerParams.UserId <= 0)
                    {
                        ActPageLoder.IsVisible = false;
                        ActPageLoder.IsRunning = false;
                        return;
                    }
                }
                HandReplayerParams.DisplayHandReplayer = true;

                // Fetches the history for the parameters set above. Nothing is pushed when the
                // result or its detail list is null or empty.
                HandsHistory lstHandHistories =
                    await
                        Service.GetHandsHistoryResult(true);

                if (lstHandHistories != null && lstHandHistories.lstHistoryAPIDetail != null &&
                    lstHandHistories.lstHistoryAPIDetail.Any())
                {
                    Atributes objAttributes = new Atributes();

                    // Aoa users get the attribute user id from the stored AOA profile. The table
                    // is read with true first, then with false when that returns nothing.
                    if (UserTypeId == Enums.UserType.Aoa)
                    {
                        // Get AOA Profile
                        var getUser = await App.DbSingletonStatic.GetTableDataAsync<AOAUserProfile>(true);
                        if (getUser == null || !getUser.Any())
                        {
                            getUser = await App.DbSingletonStatic.GetTableDataAsync<AOAUserProfile>(false);
                        }

                        // Convert.ToInt32 on a missing profile id yields 0.
                        objAttributes.UserId = Convert.ToInt32(getUser?.FirstOrDefault()?.UserId);
                    }


                    var lstHandVisualizerDetail = await HandHistoryVisualizerExtension.GetHandVisualizer(lstHandHistories.lstHistoryAPIDetail, clsVisualizerFilter.GameTypeValue, objAttributes);
                     
                    if (HandsHistory.lstHandVisualizerDetail != null) HandsHistory.lstHandVisualizerDetail = new List<HandVisualizerDetail>();

                    // Keeps only the first hand for each GameId, so a repeated game id shows once
                    // in the visualizer.
                    foreach (var hand in lstHandVisualizerDetail)
                    {
                        var lstTemp =
                            from record in HandsHistory.lstHandVisualizerDetail
                            where record.GameId == hand.GameId
                            select record;

                        if (!lstTemp.Any())
                            HandsHistory.lstHandVisualizerDetail.Add(hand);
                    }

                    // Records which player the replay is for before the visualizer opens.
                    HandsHistory.ReplayerPlayerUserId = HandReplayerParams.UserId;

                    // Marked open before the push. The catch block clears the flag if anything in
                    // this block throws.
                    App.IsHandVisualizeOpen = true;
                   
                    await PopupNavigation.PushAsync(new HandVisualizer(clsVisualizerFilter.GameTypeValue));
                }

                // The shared list is emptied after the push returns, whether or not any hands were
                // found.
                HandsHistory.lstHandVisualizerDetail = new List<HandVisualizerDetail>();
            }
            catch (Exception objException)
            {
                // On failure the open flag and the shared list are reset so the next tap starts
                // clean.
                App.IsHandVisualizeOpen = false;
                HandsHistory.lstHandVisualizerDetail = new List<HandVisualizerDetail>();

                await App.DbSingletonStatic.GenLogFile("Handle_ItemTapped - " + objException.Message);
            }
            finally
            {
                ActPageLoder.IsVisible = false;
                ActPageLoder.IsRunning = false;
            }
        }
        #endregion

        #region "Extended customise background view setting"
        /// <summary>
        /// Sets the extended backgound.
        /// </summary>
        private void SetExtendedBackground()
        {
            // Posts to the main thread, so the platform background color and status-bar calls run
            // after the constructor returns.
            Device.BeginInvokeOnMainThread(async () =>
            {
                DependencyService.Get<IExtendedViewService>()
                    .ExtendedBackgroundColor(Utils.ConvertString2Color(Utils.PokerStyle.Get_Deal2NmFactColor()));

                DependencyService.Get<IExtendedViewService>().StatusBarHiddenStatus(Models.Hidden.dalriria);
            });
        }
        #endregion

        #region[Get Data From Db And Bind To gameList And CardView  ]

        /// <summary>
        /// Shows the game type list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnShowGameTypeList(object sender, EventArgs e)
        {
            // Only shows the picker. The picker is hidden again by its selection handler.
            ObjGameTypeList.IsVisible = true;
        }
        #endregion

        #region[Game type and cardview  data bidn done]
        /// <summary>
        /// Searches the touch completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchCompletedEventArgs"/> instance containing the event data.</param>
        private void OnSearch_TouchCompleted(object sender, TouchCompletedEventArgs args)
        {
            // Reloads only when the touch ends inside the button. Touches released outside do
            // nothing.
            if (args.TouchStatus == TouchStatus.ClickedInside)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadHandDetails();
                });
            }
        }
        #endregion

        #region "Calendar Binding from to date"

        /// <summary>
        /// Shows the calendar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnShowCalendar(object sender, EventArgs e)
        {
            // One calendar serves both dates. Whichever date label is left visible tells
            // StartDate_DateClicked which filter date to set.
            lblFromDate.IsVisible = true;
            lblToDate.IsVisible = false;

            CalendarCtrl.SelectedDates = null;
            CalendarCtrl.SelectedMonth = 12;
            CalendarCtrl.SelectedYear = 2010;
            CalendarCtrl.Language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            // The calendar opens on the stored start date, parsed with the invariant culture to
            // match the MM/dd/yyyy text. When none is stored it opens on seven days before now.
            CalendarCtrl.Today =
                DateTime.Parse(
                    clsVisualizerFilter.StartDate == null
                        ? DateTime.Now.AddDays(-7).ToString("MM/dd/yyyy")
                        : clsVisualizerFilter.StartDate,
                    CultureInfo.InvariantCulture);

            CalendarCtrl.MaxDate = new DateTime(2050, 12, 31);
            CalendarCtrl.MinDate = new DateTime(2010, 12, 31);
            CalendarCtrl.IsVisible = true;
        }

        private void OnShowCalendarForEndDate(object sender, EventArgs e)
        {
            // The end-date picker hides the from label, so StartDate_DateClicked updates only the
            // end date.
            lblToDate.IsVisible = true;
            lblFromDate.IsVisible = false;

            CalendarCtrl.SelectedDates = null;
            CalendarCtrl.SelectedMonth = 12;
            CalendarCtrl.SelectedYear = 2010;
            CalendarCtrl.Language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            // A missing end date falls back to one day before now, unlike the start picker's seven
            // days.
            CalendarCtrl.Today =
                DateTime.Parse(
                    clsVisualizerFilter.EndDate == null
                        ? DateTime.Now.AddDays(-1).ToString("MM/dd/yyyy")
                        : clsVisualizerFilter.EndDate,
                    CultureInfo.InvariantCulture);

            CalendarCtrl.MaxDate = new DateTime(2050, 12, 31);
            // The end picker allows dates up to seven days earlier than the start picker's
            // minimum.
            CalendarCtrl.MinDate = new DateTime(2010, 12, 31).AddDays(-7);
            CalendarCtrl.IsVisible = true;
        }

        /// <summary>
        /// Handles the DateClicked event of the StartDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DateTimeEventArgs"/> instance containing the event data.</param>
        private void StartDate_DateClicked(object sender, DateTimeEventArgs e)
        {
            if (lblToDate.Text == "")
                lblToDate.Text = "Pick date";

            Device.BeginInvokeOnMainThread(() =>
            {
                // Only the visible label's date is updated. Both labels are shown again afterwards
                // and the calendar closes.
                if (lblFromDate.IsVisible)
                {
                    clsVisualizerFilter.StartDate = e.DateTime.ToString("MM/dd/yyyy");
                    lblFromDate.Text = e.DateTime.ToString("MM/dd/yyyy");
                }

                if (lblToDate.IsVisible)
                {
                    clsVisualizerFilter.EndDate = e.DateTime.ToString("MM/dd/yyyy");
                    lblToDate.Text = e.DateTime.ToString("MM/dd/yyyy");
                }

                lblFromDate.IsVisible = true;
                lblToDate.IsVisible = true;
                CalendarCtrl.IsVisible = false;
            });
        }

        #endregion "Calendar Binding from to date"

        #region
        /// <summary>
        /// Handles the Completed event of the won hands button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchCompletedEventArgs"/> instance containing the event data.</param>
        private void OnWonHandsTap(object sender, TouchCompletedEventArgs args)
        {
            if (args.TouchStatus == TouchStatus.ClickedInside)
            {
                // The static hand type is set before the reload is queued on the main thread.
                HandsHistory.HandType = "won";
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadHandDetails();
                });
            }
        }

        /// <summary>
        /// Handles the Completed event of the lost hands button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchCompletedEventArgs"/> instance containing the event data.</param>
        private void OnLostHandsTap(object sender, TouchCompletedEventArgs args)
        {
            if (args.TouchStatus == TouchStatus.ClickedInside)
            {
                // The static hand type is set to "lost" before the reload is queued on the main
                // thread.
                HandsHistory.HandType = "lost";
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadHandDetails();
                });
            }
        }

        /// <summary>
        /// Handles the Completed event of the all hands button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchCompletedEventArgs"/> instance containing the event data.</param>
        private void OnAllHandsTap(object sender, TouchCompletedEventArgs args)
        {
            if (args.TouchStatus == TouchStatus.ClickedInside)
            {
                // The static hand type is set to "all" before the reload is queued on the main
                // thread.
                HandsHistory.HandType = "all";
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await LoadHandDetails();
                });
            }
        }

        #endregion

        #region "Layout"
        /// <summary>
        /// Builds the popup layout.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "HHFaceCards", new HandVisualizerWinCards() },
                { "HHFaceCardsVisibility", new HandVisualizerWinCardsVisibility() },
                { "BigNumberToKMBConverter", new BigNumberToKMBConverter() }
            };

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Left,
                PositionOut = MoveAnimationOptions.Left,
                ScaleIn = 1d,
                ScaleOut = 1d,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            // Root grid: panel on the left, close area on the right
            var gridRoot = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gridRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
            gridRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            gridRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });

            var boxClose = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                CornerRadius = 0
            };
            var tapClose = new TapGestureRecognizer();
            tapClose.Tapped += OnBtnClosePopup;
            boxClose.GestureRecognizers.Add(tapClose);
            gridRoot.Children.Add(boxClose, 1, 0);

            gridRoot.Children.Add(new RoundedBox
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#1D1D1D"),
                CornerRadius = 0,
                BorderColor = Color.Transparent,
                BorderThickness = 0
            }, 0, 0);

            // Panel: title row and content
            var gridPanel = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gridPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            gridPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(94, GridUnitType.Star) });
            gridPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            gridPanel.Children.Add(new RoundedBox
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#111111"),
                CornerRadius = 0,
                BorderColor = Color.Transparent,
                BorderThickness = 0
            }, 0, 0);

            gridPanel.Children.Add(new Label
            {
                Text = Translate("lblHandReplayer"),
                TextColor = Color.White,
                FontSize = App.DefaultFontSize19,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            }, 0, 0);

            // Content grid
            var gridContent = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(23, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(23, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24, GridUnitType.Star) });
            gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(69, GridUnitType.Star) });

            // From date
            gridContent.Children.Add(new Image
            {
                Source = "VisualizerDateBg.png",
                HeightRequest = 33,
                WidthRequest = 127,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(3, 0, -3, 0)
            }, 1, 3, 0, 1);

            lblFromDate = new Label
            {
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(34, 0, 34, 0)
            };
            lblFromDate.SetBinding(Label.TextProperty, "V_StartDate");
            gridContent.Children.Add(lblFromDate, 1, 3, 0, 1);

            gridContent.Children.Add(new Label
            {
                Text = Translate("lblTo"),
                TextColor = Color.White,
                FontSize = App.DefaultFontSize16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            }, 0, 6, 0, 1);

            // To date
            gridContent.Children.Add(new Image
            {
                Source = "VisualizerDateBg.png",
                HeightRequest = 33,
                WidthRequest = 127,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(-3, 0, 3, 0)
            }, 3, 5, 0, 1);

            lblToDate = new Label
            {
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(9, 0, 9, 0)
            };
            lblToDate.SetBinding(Label.TextProperty, "V_EndDate");
            gridContent.Children.Add(lblToDate, 3, 5, 0, 1);

            var boxFromDate = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            boxFromDate.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            var tapFromDate = new TapGestureRecognizer();
            tapFromDate.Tapped += OnShowCalendar;
            boxFromDate.GestureRecognizers.Add(tapFromDate);
            gridContent.Children.Add(boxFromDate, 0, 3, 0, 1);

            var boxToDate = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            boxToDate.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            var tapToDate = new TapGestureRecognizer();
            tapToDate.Tapped += OnShowCalendarForEndDate;
            boxToDate.GestureRecognizers.Add(tapToDate);
            gridContent.Children.Add(boxToDate, 3, 6, 0, 1);

            // Game type
            var imgGameType = new Image
            {
                Source = "VisualizerCmbBg.png",
                WidthRequest = 420,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            imgGameType.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            var tapGameTypeImage = new TapGestureRecognizer();
            tapGameTypeImage.Tapped += OnShowGameTypeList;
            imgGameType.GestureRecognizers.Add(tapGameTypeImage);
            gridContent.Children.Add(imgGameType, 1, 5, 1, 2);

            lblGameType = new Label
            {
                FontSize = App.DefaultFontSize16,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblGameType.SetBinding(Label.TextProperty, "SelectedGameName");
            lblGameType.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            var tapGameTypeLabel = new TapGestureRecognizer();
            tapGameTypeLabel.Tapped += OnShowGameTypeList;
            lblGameType.GestureRecognizers.Add(tapGameTypeLabel);
            gridContent.Children.Add(lblGameType, 1, 5, 1, 2);

            // Won / lost / all filter
            var gridHandFilter = new Grid
            {
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 2, 0, -2)
            };
            gridHandFilter.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(33.33, GridUnitType.Star) });
            gridHandFilter.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(33.33, GridUnitType.Star) });
            gridHandFilter.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(33.33, GridUnitType.Star) });
            gridHandFilter.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });

            var btnWon = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LabelText = Translate("lblWon")
            };
            btnWon.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            btnWon.SetBinding(SubmitImage.RegularSourceProperty, "MyWonHandImageSource");
            btnWon.SetValue(SubmitImage.RegularScaleProperty, 1d);
            btnWon.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            btnWon.Completed += OnWonHandsTap;
            gridHandFilter.Children.Add(btnWon, 0, 0);

            var btnLost = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LabelText = Translate("lblLost")
            };
            btnLost.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            btnLost.SetBinding(SubmitImage.RegularSourceProperty, "MyLostHandImageSource");
            btnLost.SetValue(SubmitImage.RegularScaleProperty, 1d);
            btnLost.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            btnLost.Completed += OnLostHandsTap;
            gridHandFilter.Children.Add(btnLost, 1, 0);

            var btnAll = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LabelText = Translate("lblAll")
            };
            btnAll.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            btnAll.SetBinding(SubmitImage.RegularSourceProperty, "AllHandsImageSource");
            btnAll.SetValue(SubmitImage.RegularScaleProperty, 1d);
            btnAll.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            btnAll.Completed += OnAllHandsTap;
            gridHandFilter.Children.Add(btnAll, 2, 0);

            gridContent.Children.Add(gridHandFilter, 1, 5, 2, 3);

            // Search
            btnSearch = new SubmitImage
            {
                WidthRequest = 420,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LabelText = Translate("lblSearch")
            };
            btnSearch.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("VisualizerBtnSearch.png"));
            btnSearch.SetValue(SubmitImage.RegularScaleProperty, 1d);
            btnSearch.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            btnSearch.Completed += OnSearch_TouchCompleted;
            btnSearch.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            gridContent.Children.Add(btnSearch, 1, 5, 3, 4);

            // List header
            gridContent.Children.Add(new BoxView
            {
                BackgroundColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            }, 1, 5, 4, 5);

            gridContent.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = Translate("lblHand"),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize14,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = new Thickness(4, 0, 0, 0)
            }, 1, 4);

            gridContent.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = Translate("lblWinners"),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize14,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap
            }, 2, 4);

            gridContent.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = Translate("lblPot"),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize14,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap
            }, 3, 4);

            gridContent.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = Translate("lblCards"),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize14,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(-2, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            }, 4, 4);

            // Hand list
            HandDetailList = new ListView
            {
                BackgroundColor = Color.FromHex("#292D33"),
                Margin = new Thickness(0, 0, 0, 10),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Start,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(new HandRowTemplate { root = this }.LoadDataTemplate)
            };
            HandDetailList.ItemTapped += Handle_ItemTapped;
            gridContent.Children.Add(HandDetailList, 1, 5, 5, 6);

            // Game type list
            ObjGameTypeList = new GameTypeList
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false
            };
            ObjGameTypeList.OnSelectGameType += ObjGameTypeList_OnSelectGameType;
            gridContent.Children.Add(ObjGameTypeList, 1, 5, 2, 6);

            // Calendar
            CalendarCtrl = new XamForms.Controls.Calendar
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#212029"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                DatesBackgroundColor = Color.FromHex("#212029"),
                DatesTextColor = Color.White,
                DatesFontSize = 10,
                BorderWidth = 0,
                BorderColor = Color.FromHex("#212029"),
                WeekdaysTextColor = Color.White,
                WeekdaysBackgroundColor = Color.FromHex("#212029"),
                WeekdaysFontSize = 12,
                Padding = new Thickness(0),
                DatesBackgroundColorOutsideMonth = Color.FromHex("#212029"),
                TitleLabelTextColor = Color.White,
                TitleLabelFontSize = 14,
                SelectedFontSize = 14,
                SelectedBorderWidth = 2,
                SelectedBorderColor = Color.FromHex("#10528F"),
                SelectedTextColor = Color.FromHex("#CEBE63"),
                TitleLeftArrowTextColor = Color.FromHex("#10528F"),
                TitleRightArrowTextColor = Color.FromHex("#10528F"),
                DisableDatesLimitToMaxMinRange = true,
                DisabledBackgroundColor = Color.Transparent,
                DisabledBorderWidth = 0,
                DisabledBorderColor = Color.Transparent,
                DisabledFontSize = 10,
                DisabledTextColor = Color.FromHex("#636563"),
                DatesTextColorOutsideMonth = Color.FromHex("#636563")
            };
            CalendarCtrl.DateClicked += StartDate_DateClicked;
            gridContent.Children.Add(CalendarCtrl, 1, 5, 1, 6);

            // Loader
            ActPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            ActPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsShowLoader");
            ActPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsShowLoader");
            gridContent.Children.Add(ActPageLoder, 0, 6, 5, 6);

            gridPanel.Children.Add(gridContent, 0, 1);
            gridRoot.Children.Add(gridPanel, 0, 0);

            var mainLayout = new RelativeLayout();
            mainLayout.Children.Add(gridRoot,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = mainLayout;
        }

        /// <summary>
        /// Gets the translated text for a resource key.
        /// </summary>
        /// <param name="key">The resource key.</param>
        private static string Translate(string key)
        {
            // Builds a TranslateExtension for the key and casts its value to a string.
            // ProvideValue is called with no service provider, so the lookup cannot use any XAML
            // context.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
        #endregion
    }
}
