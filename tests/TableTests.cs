/*
 * Opens game tables the way the lobby does and drives them through the test server. Open passes a
 * lobby row to the multi-table control, shows the table tab and waits for the table's socket and,
 * unless told not to, its first action panel. Push sends a tab-separated line to one table's
 * connection, retrying until the server reports one delivery, then waits for the screen to reflect
 * it. Received and Server.ReceivedLines check what the table sent back. The tests cover joining
 * and switching tables, action and pre-play panels, timed panels, connection loss, standing up,
 * tournament offers and the table's popups. The static counter gives each opened row a new table
 * id within the run.
 */
using System.Linq;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using DalriRia.Views.CommanPages;
using DalriRia.Views.GameTables;
using DalriRia.Views.GameTables.SubViews;
using DalriRia.Views.Lobby;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    public class TableTests : AppTest
    {
        /// <summary>
        /// Static and shared by all tests; Row and TourneyTable increment it before use, so ids
        /// start at 901.
        /// </summary>
        static int nextTable = 900;

        /// <summary>
        /// The table tab is the main tab page's second child.
        /// </summary>
        MultiGameTable Tables => (MultiGameTable)((MainTabPage)App.MainPage).Children[1];

        /// <summary>A cash table's lobby row, with the members the lobby's row hands over.</summary>
        public class LobbyRow
        {
            public long TableID { get; set; }
            public string TableName { get; set; }
            public int GameID { get; set; }
            public int Maxplayers { get; set; }
        }

        /// <summary>
        /// Pre-increment keeps the id and the name's number equal, as in 901 and "Holdem 901". A
        /// table with 0 seats opens on the join waiting list panel, and GameID 1 is the field after
        /// the player's name in JOINTBL.
        /// </summary>
        static LobbyRow Row(int maxPlayers = 6) => new LobbyRow { TableID = ++nextTable, TableName = "Holdem " + nextTable, GameID = 1, Maxplayers = maxPlayers };

        /// <summary>
        /// Tournament 7 with a new table id; these tables are opened with a null first answer.
        /// </summary>
        static TournamentTableData TourneyTable() => new TournamentTableData { Tournamentid = 7, tableid = ++nextTable };

        /// <summary>Opens the table as the lobby does, and waits for the server's first answer.</summary>
        GameTable Open(object row, string firstAnswer = "ACTIONPANEL")
        {
            // Cash rows and tournament rows join differently, as the JOINTBL checks below show.
            ModCommon.ImplemultiTable.NotifyMultiGameTableControl(row);
            MessagingCenter.Send(App, "ShowTableGameTable", true);
            // A socket client on the current table's view model means its connection was started;
            // that connection can still fail, as in the port 1 test.
            Assert.True(Device.WaitFor(() => Tables.CurrentTable?.vm.objAsyncSocketClient != null));
            var table = Tables.CurrentTable;
            // With null, the wait for a shown panel is skipped, for tables that are not expected
            // to show one at once.
            if (firstAnswer != null)
                Assert.True(Device.WaitFor(() => table.FindByName<CSTActionControl>("ActionControl").ControlPNLType != GameActionPanel.HIDEPANEL));
            return table;
        }

        void Push(GameTable table, string line, System.Func<bool> shown)
        {
            bool pushed = false;
            // PushTable returns how many connections received the line, and it is retried until
            // that is 1 because the table's connection may not have reached the server yet.
            // WaitFor evaluates the condition again on each try, so the pushed flag stops a second
            // send once one try has landed. The line doubles as the failure message.
            Assert.True(Device.WaitFor(() => pushed || (pushed = Server.PushTable(table.vm.TableKey, line) == 1)), line);
            Assert.True(Device.WaitFor(shown), line);
        }

        bool Received(string line) => Server.ReceivedLines.Contains(line);

        /// <summary>
        /// Reads the panel type from the table's action control, named "ActionControl" in its
        /// layout.
        /// </summary>
        GameActionPanel Panel(GameTable table) => table.FindByName<CSTActionControl>("ActionControl").ControlPNLType;

        [Fact]
        public void OpeningACashTableJoinsItAndShowsItOnTheTableTab()
        {
            var table = Open(Row());
            string id = table.vm.tableid;

            // JOINTBL carries the player name, game id 1, the table id, two empty fields, the seat
            // count 6, further fields, and ends with user id 1001.
            Assert.Contains(Server.ReceivedLines, l => l.StartsWith("JOINTBL\tDalia\t1\t" + id + "\t\t\t6\t") && l.EndsWith("\t1001"));
            // Open tables are kept in ActiveGameList, keyed by table id for cash tables.
            Assert.Same(table, ModCommon.ActiveGameList[id]);
            string screen = Device.Show();
            Assert.Contains("[Tables]", screen);
            Assert.Contains("\"Holdem " + id + "\"", screen);
            Assert.Contains("\"Post BB\"", screen);
            Assert.Contains("[Network1]", screen);

            var other = Open(Row());
            // Handing over a row for an already open table switches back to it without a second
            // join. The list still holds two tables, and the JOINTBL for that id stays single.
            ModCommon.ImplemultiTable.NotifyMultiGameTableControl(new LobbyRow { TableID = long.Parse(id) });
            Assert.True(Device.WaitFor(() => Tables.CurrentTable == table));
            Assert.Equal(2, ModCommon.ActiveGameList.Count);
            Assert.Single(Server.ReceivedLines, l => l.StartsWith("JOINTBL\tDalia\t1\t" + id + "\t"));
            // Only the current table's content is visible.
            Assert.False(other.Content.IsVisible);
        }

        [Fact]
        public void TournamentTableJoinsWithTheTournamentFormAndKeepsItsKey()
        {
            var players = (Newtonsoft.Json.Linq.JArray)Server.FindTournament(504)["Players"];
            // Adds Dalia to tournament 504 with 2200 chips so the tourney info can place her; the
            // finally block removes her again.
            lock (Server.Data)
                players.Add(new Newtonsoft.Json.Linq.JObject { ["UserEmail"] = "Dalia", ["Chips"] = 2200, ["TableId"] = 1 });
            try
            {
                var table = Open(new TournamentTableData { Tournamentid = 504, tableid = ++nextTable }, null);
                // Tournament tables are keyed by tournament id, a dash and the table id, for
                // example "504-905".
                string key = "504-" + table.vm.tableid;

                // The tournament join puts 504 in the game field and an address where the cash
                // join leaves fields empty.
                Assert.True(Device.WaitFor(() => Server.ReceivedLines.Any(l => l.StartsWith("JOINTBL\tDalia\t504\t" + table.vm.tableid + "\t127.0.0.1\t") && l.EndsWith("\t1001"))));
                Assert.Same(table, ModCommon.ActiveGameList[key]);

                Device.Execute("tap ImgTourneyInfo");
                Assert.True(Device.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(Device.Show(), "\"My Position : \"\\s+Label \"2\"")), Device.Show());
                // The popup is opened for the table's own tournament.
                Assert.Equal("504", Assert.IsType<TourneyInfo>(PopupNavigation.Instance.PopupStack.Last()).TourneyId);
            }
            finally
            {
                lock (Server.Data)
                    players.Remove(players.Last());
            }
        }

        [Fact]
        public void ServerLinesShowOnTheTable()
        {
            var table = Open(Row());

            // With F,L,R and 20, the screen shows FOLD, CALL 20 and CALL ANY but no CHECK.
            Push(table, "PREPLAY\tF,L,R\t20", () => Device.Show().Contains("\"CALL 20\""));
            string screen = Device.Show();
            Assert.Contains("\"FOLD\"", screen);
            Assert.DoesNotContain("\"CHECK\"", screen);
            Assert.Contains("\"CALL ANY\"", screen);

            Push(table, "CHAT\tBob\tnice hand", () => Device.Show().Contains("\"Bob: nice hand\""));
            // DEALCARDS 3 shows three back-card images, counted one per screen line.
            Push(table, "DEALCARDS\t3", () => Device.Show().Split('\n').Count(l => l.Contains("[backcard3]")) == 3);
            // A winning panel shows its text and clears the pre-play buttons.
            Push(table, "ACTIONPANEL\tWININGPANEL\tBob wins 40", () => Device.Show().Contains("\"Bob wins 40\""));
            Assert.DoesNotContain("\"CALL 20\"", Device.Show());

            // A CHAT line without text and an unknown panel name leave the table working: the
            // unknown panel hides the action panel, and the earlier chat stays.
            Push(table, "CHAT\tBob", () => true);
            Push(table, "ACTIONPANEL\tNOSUCHPANEL", () => Panel(table) == GameActionPanel.HIDEPANEL);
            Assert.Contains("\"Bob: nice hand\"", Device.Show());
        }

        [Fact]
        public void ActionPanelButtonsSendTheirCommandForTheTable()
        {
            var table = Open(Row());
            string id = table.vm.tableid;

            // Each button sends its command with the player's name and the table id, and Post BB
            // also hides the panel.
            Device.Execute("tap Post BB");
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.HIDEPANEL));
            Assert.True(Received("POSTBB\tDalia\t" + id));

            Push(table, "ACTIONPANEL\tSITBACKPANEL", () => Device.Show().Contains("\"Sit Back\""));
            Device.Execute("tap Sit Back");
            Assert.True(Device.WaitFor(() => Received("SITBACK\tDalia\t" + id)));

            Push(table, "ACTIONPANEL\tINVITEFRIENDPANEL", () => Device.Show().Contains("\"Invite Friends\""));
            Device.Execute("tap Invite Friends");
            Assert.True(Device.WaitFor(() => Received("INVITEFRIEND\tDalia\t" + id)));
        }

        [Fact]
        public void WaitListOnAFullTable()
        {
            // A row with zero seats opens straight on the join waiting list panel.
            var table = Open(Row(0));
            string id = table.vm.tableid;
            Assert.Equal(GameActionPanel.JOINWAITLISTPANEL, Panel(table));

            Device.Execute("tap Join Waiting List");
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.WAITRANKPANEL));
            Assert.True(Received("JOINWAITLIST\tDalia\t" + id));
            // The rank shown after joining is 1.
            Assert.Contains("\"1\"", Device.Show());

            Device.Execute("tap Leave Waiting List");
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.JOINWAITLISTPANEL));
            // Leaving returns the table to the join waiting list panel and sends UNJOINWAITLIST.
            Assert.True(Received("UNJOINWAITLIST\tDalia\t" + id));
        }

        [Fact]
        public void TimedPanelsHideAfterTenSecondsAndANewerPanelKeepsItsOwnTime()
        {
            var table = Open(Row());
            // The second table becomes current, yet Push still reaches the first by its key.
            var other = Open(Row());
            Push(table, "ACTIONPANEL\tIAMBACKPANEL", () => Panel(table) == GameActionPanel.IAMBACKPANEL);
            // SHOWMUCKPANEL replaces IAMBACKPANEL and starts a ten-second time, per the test name.
            Push(table, "ACTIONPANEL\tSHOWMUCKPANEL", () => Panel(table) == GameActionPanel.SHOWMUCKPANEL);
            Device.Wait(6);
            // RITPANEL arrives 6 into SHOWMUCKPANEL's time. The next check finds it still up 12
            // after SHOWMUCKPANEL arrived, so the older panel's timer did not hide the newer one.
            Push(table, "ACTIONPANEL\tRITPANEL", () => Panel(table) == GameActionPanel.RITPANEL);
            // another table's timed panel keeps its own time
            Push(other, "ACTIONPANEL\tSHOWMUCKPANEL", () => Panel(other) == GameActionPanel.SHOWMUCKPANEL);
            Device.Wait(6);
            Assert.Equal(GameActionPanel.RITPANEL, Panel(table));
            // RITPANEL then hides within six more, on its own ten-second time.
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.HIDEPANEL, 6));

            Push(table, "ACTIONPANEL\tIAMBACKPANEL", () => Panel(table) == GameActionPanel.IAMBACKPANEL);
            // IAMBACKPANEL has no timer: it is still shown after 11.
            Device.Wait(11);
            Assert.Equal(GameActionPanel.IAMBACKPANEL, Panel(table));
        }

        [Fact]
        public void PrePlayChoiceIsKeptUntilTheHandMovesOnAndClearedAtItsEnd()
        {
            var table = Open(Row());
            var preplay = table.FindByName<CSTPrePlayButton>("PrePlayButton");

            Push(table, "PREPLAY\tF,L,R\t20", () => preplay.IsVisible);
            // Tapping a choice stores its type and amount and switches the button to the hover
            // image.
            Device.Execute("tap CALL 20");
            Assert.Equal("CALL", preplay.PreplayActionType);
            Assert.Equal(20, preplay.PreplayActionValue);
            Assert.Contains("[btnpreplayhover.png]", Device.Show());
            // A new call amount keeps the stored CALL choice, and tapping the selected button
            // again clears it.
            Push(table, "PREPLAY\tF,L,R\t40", () => Device.Show().Contains("\"CALL 40\""));
            Assert.Equal("CALL", preplay.PreplayActionType);
            Device.Execute("tap CALL 40");
            Assert.Equal("", preplay.PreplayActionType);

            // CHECK/FOLD is stored as C/F. An identical PREPLAY keeps it, while one that offers a
            // call instead clears it.
            Push(table, "PREPLAY\tF,K,R\t0", () => Device.Show().Contains("\"CHECK/FOLD\""));
            Device.Execute("tap CHECK/FOLD");
            Assert.Equal("C/F", preplay.PreplayActionType);
            Push(table, "PREPLAY\tF,K,R\t0", () => true);
            Assert.Equal("C/F", preplay.PreplayActionType);
            Push(table, "PREPLAY\tF,L,R\t60", () => Device.Show().Contains("\"CALL 60\""));
            Assert.Equal("", preplay.PreplayActionType);

            Device.Execute("tap FOLD");
            // The winning panel hides the buttons but keeps the FOLD choice; HIDEPREPLAY then
            // clears it.
            Push(table, "ACTIONPANEL\tWININGPANEL\tBob wins", () => !preplay.IsVisible);
            Assert.Equal("FOLD", preplay.PreplayActionType);
            Push(table, "ACTIONPANEL\tHIDEPREPLAY", () => preplay.PreplayActionType == "");
        }

        [Fact]
        public void LostServerClearsTheTableAndOkClosesIt()
        {
            var table = Open(Row());
            string id = table.vm.tableid;
            Push(table, "PREPLAY\tF,L,R\t20", () => Device.Show().Contains("\"CALL 20\""));

            // DropTable returns how many connections it dropped, 1 here.
            Assert.Equal(1, Server.DropTable(id));
            // On losing the server, the table shows the connection message, clears the pre-play
            // and post buttons and switches to the Network0 icon.
            Assert.True(Device.WaitFor(() => Device.Show().Contains("\"Could not connect to server!!\"")));
            string screen = Device.Show();
            Assert.DoesNotContain("\"CALL 20\"", screen);
            Assert.DoesNotContain("\"Post BB\"", screen);
            Assert.Contains("[Network0]", screen);

            // Ok closes the table, empties ActiveGameList and returns the main page to the lobby.
            Device.Execute("tap Ok");
            Assert.Empty(ModCommon.ActiveGameList);
            Assert.Null(Tables.CurrentTable);
            Assert.IsType<MainLobby>(((MainTabPage)App.MainPage).CurrentPage);
        }

        [Fact]
        public void TableThatCannotConnectSaysSoAndServerClearTableClosesWithClosetable()
        {
            // Port 1 makes the connection fail, so Open skips the panel wait and the test waits
            // for the close view instead.
            SettingsImplementationChanges.GameServerPort = 1;
            var lost = Open(Row(), null);
            Assert.True(Device.WaitFor(() => lost.FindByName<CloseGameTableView>("CloseTableView").IsVisible));
            Device.Execute("tap Ok");
            Assert.Empty(ModCommon.ActiveGameList);

            // The port goes back to the test server before the next table opens.
            SettingsImplementationChanges.GameServerPort = Server.TcpPort;
            var table = Open(Row());
            // CLEARTABLE shows the same message; with the connection still up, Ok sends
            // CLOSETABLE.
            Push(table, "CLEARTABLE", () => Device.Show().Contains("\"Could not connect to server!!\""));
            Device.Execute("tap Ok");
            Assert.True(Device.WaitFor(() => Received("CLOSETABLE\tDalia\t" + table.vm.tableid)));
            Assert.Empty(ModCommon.ActiveGameList);
        }

        [Fact]
        public void StandingUpJoinsTheTableAgainAsAWatcher()
        {
            var table = Open(Row());
            string id = table.vm.tableid;
            Push(table, "ACTIONPANEL\tIAMBACKPANEL", () => Device.Show().Contains("\"Stand Up\""));

            Device.Execute("tap Stand Up");
            // the new connection waits a moment before it joins again
            Assert.Single(Server.ReceivedLines, l => l.StartsWith("JOINTBL\tDalia\t1\t" + id + "\t"));
            // The table shows the sit back panel once it has joined again, so the second JOINTBL
            // must have arrived by then.
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.SITBACKPANEL));
            Assert.True(Received("STANDUP\tDalia\t" + id));
            Assert.Equal(2, Server.ReceivedLines.Count(l => l.StartsWith("JOINTBL\tDalia\t1\t" + id + "\t")));
            Assert.False(table.FindByName<CloseGameTableView>("CloseTableView").IsVisible);
            // isStandup is cleared once the table has joined again.
            Assert.False(table.vm.isStandup);
        }

        [Fact]
        public void RebuyAndAddOnOffersSendTheChoiceOrCountDown()
        {
            var table = Open(TourneyTable(), null);
            var view = table.FindByName<TourneyAddOnRebuyView>("AddOnRebuyView");
            string tail = "\tDalia\t" + table.vm.tableid;
            bool countedOffMainThread = false;
            // Records any TimerCount change raised off the main thread; the final assert requires
            // the countdown to update on the main thread.
            view.PropertyChanged += (s, e) => countedOffMainThread |= e.PropertyName == "TimerCount" && !Xamarin.Forms.Device.MainLoop.IsMainThread;

            // With these values, the offer shows 500 and 1000, ImgRebuy2 is disabled, and 1X sends
            // REBUYBREAK1.
            Push(table, "REBUY\t30\t500\t100\t1000\t2\t0\t0", () => Device.Show().Contains("\"Rebuy\""));
            string screen = Device.Show();
            Assert.Contains("\"500\"", screen);
            Assert.Contains("\"1000\"", screen);
            Assert.Contains("#ImgRebuy2 (disabled)", screen);
            Device.Execute("tap 1X");
            Assert.True(Device.WaitFor(() => Received("REBUYBREAK1" + tail) && !view.IsVisible));

            Push(table, "ADDON\t30\t2000\t99999", () => Device.Show().Contains("chips for 99999?"));
            // With 99999, Add-On answers that the player lacks the chips; Deposit then opens the
            // cashier modally and leaves the offer visible.
            Assert.Contains("Not enough chips for the add-on", Device.Execute("tap Add-On"));
            Device.Execute("tap Deposit");
            Assert.True(Device.WaitFor(() => App.MainPage.Navigation.ModalStack.LastOrDefault() is Views.Cashier.CashierHomePage));
            Assert.True(view.IsVisible);
            // Closes the cashier before the next offer.
            App.MainPage.Navigation.PopModalAsync();
            Push(table, "ADDON\t30\t2000\t50", () => Device.Show().Contains("chips for 50?"));
            Device.Execute("tap Add-On");
            Assert.True(Device.WaitFor(() => Received("ADDON" + tail) && !view.IsVisible));

            // With this line, the view says the rebuy period is over, disables ImgRebuy1 and then
            // hides itself.
            Push(table, "REBUY\t2\t500\t100\t1000\t2\t1\t1", () => Device.Show().Contains("\"Rebuy period is over\""));
            Assert.Contains("#ImgRebuy1 (disabled)", Device.Show());
            Assert.True(Device.WaitFor(() => !view.IsVisible, 4));
            Assert.False(countedOffMainThread);
        }

        [Fact]
        public void IcmDealListsThePayoutsAndSendsTheAnswer()
        {
            var table = Open(TourneyTable(), null);
            var view = table.FindByName<TourneyDealDetailsView>("DealDetailsView");
            string tail = "\tDalia\t" + table.vm.tableid;

            // Entries are split on "|", each written as rank]name-amount; the name keeps its own
            // hyphen, so "Mary-Jane-300" is Mary-Jane with 300. The 30 and 5 fields show as "25
            // sec".
            Push(table, "ICMDEAL\t1]Dalia-500|2]Mary-Jane-300\t30\t5", () => Device.Show().Contains("\"Mary-Jane\""));
            Assert.Contains("\"25 sec\"", Device.Show());
            Assert.Contains("\"300\"", Device.Show());
            // The player's own row is yellow and the others are white.
            Assert.Equal(new[] { "#FFFF00", "#FFFFFF" }, view.FindByName<ListView>("TourneyDealPlayerList").ItemsSource.Cast<DealDataClass>().Select(d => d.PlayerColor));
            Device.Execute("tap Accept");
            Assert.True(Device.WaitFor(() => Received("ICMACCEPT" + tail) && !view.IsVisible));

            Push(table, "ICMDEAL\t1]Dalia-500\t30\t0", () => view.IsVisible);
            // Closing the popup counts as declining the deal.
            Device.Execute("tap ImgClosePopup");
            Assert.True(Device.WaitFor(() => Received("ICMDECLINED" + tail) && !view.IsVisible));
        }

        [Fact]
        public void WinnerPanelThanksThePlayerAndHidesUnlessFirst()
        {
            var table = Open(TourneyTable(), null);
            var panel = table.FindByName<TourneyWinnerPanel>("WinnerPanel");

            // WINNER carries the tournament name, the amount and the place; first place uses
            // TourneyWinner1.png.
            Push(table, "WINNER\tSunday Cup\t1500\t1", () => Device.Show().Contains("Sunday Cup"));
            Assert.Contains("Dear Dalia", Device.Show());
            Assert.Contains("won 1500 which has been deposited", Device.Show());
            Assert.Equal("TourneyWinner1.png", panel.WinnerImageSource);

            // Place 4 uses the default image and a consolation text, and the panel then hides
            // itself.
            Push(table, "WINNER\tSunday Cup\t0\t4", () => Device.Show().Contains("better luck next time"));
            Assert.Equal("TourneyWinnerDefault.png", panel.WinnerImageSource);
            Assert.True(Device.WaitFor(() => !panel.IsVisible, 12));

            // With Hebrew set, the greeting is localized.
            SettingsImplementationChanges.Lang = "he";
            Push(table, "WINNER\tSunday Cup\t1500\t2", () => Device.Show().Contains("יקירי Dalia"));
        }

        [Fact]
        public void GpsPopupSitOutReachesTheSeatedTable()
        {
            var table = Open(Row());
            // Before the player is seated, cancelling the GPS popup closes it and sends no SITOUT.
            Push(table, "GPS", () => PopupNavigation.Instance.PopupStack.LastOrDefault() is GPSPopup);
            Device.Execute("tap ImgCancel");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.DoesNotContain(Server.ReceivedLines, l => l.StartsWith("SITOUT\tDalia\t" + table.vm.tableid));

            Push(table, "SEATS\t1001,Dalia,Avatar3", () => Device.Show().Contains("\"Dalia\""));
            Push(table, "GPS", () => PopupNavigation.Instance.PopupStack.LastOrDefault() is GPSPopup);
            Device.Execute("tap ImgCancel");
            Assert.True(Device.WaitFor(() => Received("SITOUT\tDalia\t" + table.vm.tableid)));
            Assert.True(Device.WaitFor(() => Panel(table) == GameActionPanel.IAMBACKPANEL));
        }

        [Fact]
        public void SeatsChatAndTheLastHandOpenTheTablePopups()
        {
            var table = Open(Row());
            string id = table.vm.tableid;
            Push(table, "SEATS\t1001,Dalia,Avatar3\t1002,Maya,Avatar5", () => Device.Show().Contains("\"Maya\""));
            Push(table, "CHAT\tMaya\tnice hand", () => Device.Show().Contains("[Incoming_stem]"));
            Push(table, "CHAT\tDalia\tthanks", () => Device.Show().Contains("[Outgoing_stem]"));

            // Tapping one's own seat opens nothing, while another player's seat opens the profile.
            Device.Execute("tap Dalia");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Device.Execute("tap Maya");
            Assert.IsType<ShowOtherProfileData>(PopupNavigation.Instance.PopupStack.Last());
            Device.Execute("tap Mute player");
            Device.Execute("tap Maya");
            Device.Execute("tap \U0001F44D");
            // The emoji goes out with the table id and Maya's id 1002.
            Assert.True(Device.WaitFor(() => Received("SENDEMOJI\tDalia\t" + id + "\t1002\t\U0001F44D")));
            // Muting from the table sends nothing to the server.
            Assert.DoesNotContain(Server.ReceivedLines, l => l.StartsWith("MUTEPLAYER"));
            // Pushed without waiting; the hand history popup below reads this hand.
            Push(table, "HANDHISTORY\t{\"Users\":[{\"UserId\":1001,\"UserName\":\"Dalia\",\"PlayerCards\":[12,25]}],\"PublicCards\":[0,13,26],\"Logs\":[{\"GameStatus\":\"0\",\"GHH\":[{\"Userid\":\"1001\",\"Nickname\":\"Dalia\",\"ActionType\":\"RAISE\",\"ActionAmount\":6}]}],\"HandNumber\":\"77032\"}", () => true);
            Push(table, "SEATS\t1001,Dalia,Avatar3\t1002,Maya,Avatar5", () => true);
            Push(table, "CHAT\tMaya\tmuted now", () => true);
            Push(table, "CHAT\tDalia\tseen", () => Device.Show().Contains("seen"));
            // Maya's chat after the mute is hidden, even though SEATS was sent again.
            Assert.DoesNotContain("muted now", Device.Show());

            // The hand history popup shows the last HANDHISTORY's hand number, cards and action
            // icon.
            Device.Execute("tap ImgHandHistory");
            Assert.IsType<PlayerHandHistory>(PopupNavigation.Instance.PopupStack.Last());
            Assert.Contains("\"Hands ID: 77032\"", Device.Show());
            Assert.Contains("[CardAd]", Device.Show());
            Assert.Contains("[HHActionRAISE]", Device.Show());
            // Clears the popup stack so the replayer selection ends up on top.
            PopupNavigation.Instance.PopAllAsync();

            Device.Execute("tap ImgHandReplayer");
            Assert.IsType<SelectHandForVisualizer>(PopupNavigation.Instance.PopupStack.Last());
        }
    }
}
