/*
 * A page for one open table, driven by the lines its GameTablesViewModel receives. Each queued
 * line is split into a command and fields, handed to OnTableCommand on the main thread, and
 * applied to the seats, chat, action panel, overlays and dealt cards. The player's actions go back
 * through SendTableCommand, except stand-up, which reconnects, and the popups' commands, which
 * OnPopupCommand handles here or sends to the server. Users and lastHand are the page's own state:
 * they are rebuilt from SEATS and HANDHISTORY lines and read by the chat, seat taps, GPS and the
 * hand-history popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DalriRia.BLL;
using DalriRia.CustomCells;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.GameTables;
using DalriRia.ViewModels.Tournament;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using DalriRia.Views.CommanPages;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.Views.GameTables
{
    /// <summary>
    /// One open table: its connection (the view model) and what the server's lines show on it
    /// </summary>
    public partial class GameTable
    {
        public readonly GameTablesViewModel vm;

        /// <summary>
        /// The players seated (SEATS), the table's chat (CHAT) and the last hand (HANDHISTORY)
        /// </summary>
        readonly ObservableCollection<GameUser> Users = new ObservableCollection<GameUser>();
        /// <summary>
        /// ChatMessages is the chat list's own source, so an added message shows at once.
        /// </summary>
        readonly ObservableCollection<Message> ChatMessages = new ObservableCollection<Message>();
        LastHand lastHand = new LastHand();

        /// <summary>
        /// The shape of the HANDHISTORY JSON; Json.NET fills its public fields, and they go to the
        /// hand-history popup as they stand.
        /// </summary>
        class LastHand
        {
            public ObservableCollection<GameUser> Users = new ObservableCollection<GameUser>();
            public ObservableCollection<long> PublicCards = new ObservableCollection<long>();
            public ObservableCollection<HandHistoryLogs> Logs = new ObservableCollection<HandHistoryLogs>();
            public string HandNumber = "";
            public bool IsSplitWin;
        }

        /// <summary>
        /// These are the ten dealt-card images that DEALCARDS and CLEARTABLE show or hide.
        /// </summary>
        Image DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10;

        public GameTable(object tableData)
        {
            InitializeComponent();
            vm = new GameTablesViewModel(tableData);
            BindingContext = vm;
            MainGridLayout.BindingContext = vm;
            Title = vm.TableName;
            DealCards();
            ActionControl.IsTourney = vm.IsTourney;
            ActionControl.OnButtonClickEvent += OnActionButton;
            PrePlayButton.SetBaseTableEvent(vm);
            ChatList.ItemTemplate = new MyDataTemplateSelector();
            ChatList.ItemsSource = ChatMessages;
            // Wherever ProcessAllCommands runs, each command is moved to the main thread before it
            // touches controls.
            vm.UpdateGameTableAllCommands = e => Device.BeginInvokeOnMainThread(() => OnTableCommand(e));
        }

        /// <summary>
        /// A new array is built on each access, in DealCards1..10 order, so index i is card i+1.
        /// </summary>
        private Image[] DealCardImages => new[] { DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10 };

        /// <summary>
        /// Shows what a server line asks for: PREPLAY, ACTIONPANEL, CHAT, SEATS, HANDHISTORY, DEALCARDS, NETWORKCOUNT, CLEARTABLE, REBUY, ADDON, ICMDEAL, WINNER, GPS
        /// </summary>
        private async void OnTableCommand(CmdEventArgs e)
        {
            try
            {
                // d holds the fields after the command. A line with too few fields throws
                // IndexOutOfRange here or below, and the catch logs it with the command name.
                string[] d = e.objCommandDetails;
                switch (e.command)
                {
                    case "PREPLAY":
                        await vm.UpdatePlayerControls(e);
                        break;
                    case "ACTIONPANEL":
                        // An unknown panel name falls back to HIDEPANEL; the optional second field
                        // sets both the winning and the wait-list text, and is empty when absent.
                        ActionControl.ControlPNLType = Enum.TryParse(d[0], out GameActionPanel panel) ? panel : GameActionPanel.HIDEPANEL;
                        ActionControl.WinningText = ActionControl.JoinWaitListText = d.Length > 1 ? d[1] : "";
                        await vm.UpdatePlayerControls(e);
                        break;
                    case "CHAT":
                        var from = Users.FirstOrDefault(u => u.UserName == d[0]);
                        // A muted sender's line shows neither in the bubble nor in the list; a
                        // sender who is not seated still shows, without an avatar.
                        if (from?.IsMuted == true)
                        {
                            break;
                        }
                        ChatBubble.PlayerChatText = d[0] + ": " + d[1];
                        ChatBubble.IsVisible = true;
                        // Incoming is decided by nickname, so only the player's own lines are not
                        // incoming; the time comes from the device's local clock.
                        ChatMessages.Add(new Message { IsIncoming = d[0] != App.objMainUserViewModel.UserEmail, Text = d[1], TimeNPlayerName = DateTime.Now.ToString("HH:mm") + " " + d[0], PlayerAvatar = from?.PlayerAvatar, ChatFontSize = Convert.ToDouble(SettingsImplementationChanges.ChatFontSize, CultureInfo.InvariantCulture) });
                        break;
                    case "SEATS":
                        // The old seats are copied before clearing so mute choices carry over by
                        // UserId: a muted player who is reseated stays muted, and a new one starts
                        // unmuted.
                        var seated = Users.ToList();
                        Users.Clear();
                        Seats.Children.Clear();
                        // Each field is "id,name[,avatar]", such as "17,player1,avatar3", or
                        // "17,player1" with no avatar.
                        foreach (var seat in d.Select(s => s.Split(',')))
                        {
                            var user = new GameUser { UserId = Convert.ToInt32(seat[0]), UserName = seat[1], PlayerAvatar = seat.Length > 2 ? seat[2] : "" };
                            user.IsMuted = seated.Any(u => u.UserId == user.UserId && u.IsMuted);
                            Users.Add(user);
                            var name = new Label { Text = user.UserName, TextColor = Color.White, Margin = new Thickness(5) };
                            var tap = new TapGestureRecognizer();
                            // The foreach variable is fresh on each pass, so each tap opens the
                            // profile of its own seat.
                            tap.Tapped += (sender, args) => OnSeatTapped(user);
                            name.GestureRecognizers.Add(tap);
                            Seats.Children.Add(name);
                        }
                        break;
                    case "HANDHISTORY":
                        // The whole last hand is replaced, and the hand-history popup reads
                        // whatever is here when it opens.
                        lastHand = JsonConvert.DeserializeObject<LastHand>(d[0]);
                        break;
                    case "DEALCARDS":
                        for (int i = 0; i < DealCardImages.Length; i++)
                        {
                            // With d[0] = "3", the first three images show and the other seven
                            // hide; 0 or less hides all, and 10 or more shows all.
                            DealCardImages[i].Opacity = i < Convert.ToInt32(d[0]) ? 1 : 0;
                        }
                        break;
                    case "NETWORKCOUNT":
                        // The field picks the image by name: "2" gives "Network2".
                        ImgNetwork.Source = "Network" + d[0];
                        break;
                    case "CLEARTABLE":
                        // The view model is told to hide the pre-play buttons with a HIDEPREPLAY
                        // field. Then every overlay closes, the cards hide, and CloseTableView
                        // offers leaving.
                        await vm.UpdatePlayerControls(new CmdEventArgs(0, e.command, new[] { "HIDEPREPLAY" }));
                        ActionControl.ControlPNLType = GameActionPanel.HIDEPANEL;
                        ChatBubble.IsVisible = WinnerPanel.IsVisible = false;
                        AddOnRebuyView.ClosePopup();
                        DealDetailsView.ClosePopup();
                        DealCardImages.ToList().ForEach(card => card.Opacity = 0);
                        CloseTableView.IsVisible = true;
                        break;
                    case "REBUY":
                        AddOnRebuyView.IsVisible = true;
                        // Seven fields in order: time, eligible balance (read as an invariant
                        // number), cost, chips added and total rebuys, then two flags that are
                        // true only on "1".
                        AddOnRebuyView.LoadTourneyAddonRebuyInfo(new TournamentRebuyAddOnData { HeaderText = "Rebuy", TotalTime = d[0], EligibleBalance = Convert.ToDouble(d[1], CultureInfo.InvariantCulture), RubuyCost = d[2], ChipsToAdded = d[3], TotalRebuys = d[4], IsTwiseRebuy = d[5] == "1", IsDeactivateRebuy = d[6] == "1" });
                        break;
                    case "ADDON":
                        AddOnRebuyView.IsVisible = true;
                        AddOnRebuyView.LoadTourneyAddonRebuyInfo(new TournamentRebuyAddOnData { HeaderText = "Add on", TotalTime = d[0], AddOnChips = d[1], AddOnAmount = d[2] });
                        break;
                    case "ICMDEAL":
                        DealDetailsView.IsVisible = true;
                        // The first field goes to the deal view as text, and the next two as
                        // integers.
                        DealDetailsView.LoadTourneyDealInfo(d[0], Convert.ToInt32(d[1]), Convert.ToInt32(d[2]));
                        break;
                    case "WINNER":
                        WinnerPanel.IsVisible = true;
                        WinnerPanel.AddMessage(d[0], d[1], d[2]);
                        break;
                    case "GPS":
                        // The second argument is true when the player's own UserId is among the
                        // seats; a disallow click sends its command as this table's command.
                        var gpsPopup = new GPSPopup(false, Users.Any(u => u.UserId == App.objMainUserViewModel.UserId));
                        gpsPopup.OnGpsDisallowClicked += command => vm.SendTableCommand(command);
                        await PopupNavigation.Instance.PushAsync(gpsPopup);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTableCommand " + e.command + " " + ex.Message);
            }
        }

        /// <summary>
        /// An action panel button: its command to the server for this table (stand up joins again as it stood up)
        /// </summary>
        private async void OnActionButton(string ActionType, double ActionValue)
        {
            try
            {
                // Stand-up goes through the view model, which sends STANDUP and reconnects, so it
                // must not also be sent here.
                if (ActionType == "STANDUP")
                {
                    await vm.StandUp();
                    return;
                }
                vm.SendTableCommand(ActionType);
                // After an invite is sent, the invite panel is turned off.
                if (ActionType == "INVITEFRIEND")
                {
                    ActionControl.OnDisableInviteFriendPanel(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnActionButton " + ex.Message);
            }
        }

        /// <summary>
        /// The overlays' and popups' commands: CLOSETABLE closes the table, DEPOSIT opens the cashier (as tournament registration does), the others go to the server
        /// </summary>
        private void OnPopupCommand(params string[] command)
        {
            switch (command[0])
            {
                case "CLOSETABLE":
                    // The table's key, which includes the tournament id for a tournament table,
                    // tells the app which active table to close.
                    MessagingCenter.Send((App)Application.Current, "CloseTableFromActiveList", vm.TableKey);
                    break;
                case "DEPOSIT":
                    var navigation = Application.Current.MainPage.Navigation;
                    // Pushing is skipped when the cashier is already the top modal page, so
                    // repeated deposit taps do not stack cashiers.
                    if (!(navigation.ModalStack.LastOrDefault() is Cashier.CashierHomePage))
                    {
                        navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
                    }
                    break;
                case "MUTEPLAYER":
                    // the player's own choice: his chat lines no longer show (the popup marks him muted)
                    break;
                default:
                    // Any other command goes to the server with the first string as the command
                    // and the rest as fields.
                    vm.SendTableCommand(command[0], command.Skip(1).ToArray());
                    break;
            }
        }

        /// <summary>
        /// Another player's seat opens his profile
        /// </summary>
        private void OnSeatTapped(GameUser user)
        {
            // The player's own seat opens nothing.
            if (user.UserId == App.objMainUserViewModel.UserId)
            {
                return;
            }
            var profile = new ShowOtherProfileData(user);
            // Commands raised by the profile popup come back through OnPopupCommand.
            profile.PopupCommand += OnPopupCommand;
            PopupNavigation.Instance.PushAsync(profile);
        }

        private void OnHandHistory(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PushAsync(new PlayerHandHistory(lastHand.Users, lastHand.PublicCards, lastHand.Logs, lastHand.HandNumber, lastHand.IsSplitWin));
        }

        private void OnHandReplayer(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PushAsync(new SelectHandForVisualizer());
        }

        /// <summary>
        /// The tournament's information, with the player's rank among the tournament's players
        /// </summary>
        private async void OnTourneyInfo(object sender, EventArgs e)
        {
            try
            {
                // TourneyID is a string, and Convert.ToInt32 throws on text that is not a number,
                // which the catch logs.
                var tournament = new TournamentViewModel(Convert.ToInt32(vm.TourneyID));
                await tournament.GetTournamentLobby();
                // GetTournamentLobby logs its own failures, so the players list can be null here;
                // then, as when the nickname is not found, no rank shows.
                var me = tournament.TournamentPlayers?.FirstOrDefault(p => p.Players == App.objMainUserViewModel.UserEmail);
                await PopupNavigation.Instance.PushAsync(new TourneyInfo { TourneyId = vm.TourneyID, MyRank = me == null ? null : "Rank:" + me.Sr });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTourneyInfo " + ex.Message);
            }
        }

        /// <summary>
        /// Leaves the table: CLOSETABLE to the server, and the connection closes
        /// </summary>
        public void CloseTable()
        {
            // CLOSETABLE is sent before the connection closes, because the send goes through that
            // connection.
            vm.SendTableCommand("CLOSETABLE");
            vm.CloseSocketConnection();
            Dispose();
        }

        public void Dispose()
        {
            ActionControl.Dispose();
            PrePlayButton.Dispose();
            ChatBubble.Dispose();
            WinnerPanel.Dispose();
        }
    }
}
