/*
 * Drives the app's main tab page through scripted device commands ("tap", "type", "rotate",
 * "back") and checks the pages, popups and server requests that result. The first test asserts
 * that the app starts on the lobby's home page. Tabs, Lobby and Top are read again on every
 * access, so they always reflect the current main page, its first tab and the topmost popup.
 * ShowWhen and OpenCashLobby wrap the common wait-then-read step, because lobby data arrives
 * asynchronously and a screen dump taken too early would miss it. Some tests change shared static
 * or server state and restore it in finally blocks so that later tests see the defaults.
 */
using System.Linq;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Lobby;
using DalriRia.Views.Career;
using DalriRia.Views.CommanPages;
using DalriRia.Views.Lobby;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    public class LobbyTests : AppTest
    {
        /// <summary>
        /// Both casts throw InvalidCastException if the main page or its first child has another
        /// type. The tests treat Children[0] as the lobby tab and Children[1] as the table tab.
        /// </summary>
        MainTabPage Tabs => (MainTabPage)App.MainPage;
        MainLobby Lobby => (MainLobby)Tabs.Children[0];
        /// <summary>
        /// LastOrDefault yields null when no popup is open. The tests rely on this with
        /// Assert.Null(Top) to check that a popup closed.
        /// </summary>
        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>The pages of this test's app stop listening, as at sign-out: a later test's messages reach only its own app.</summary>
        public override void Dispose()
        {
            ModCommon.UnsubscribeMessage();
            base.Dispose();
        }

        /// <summary>
        /// Fails with a message naming the missing text if WaitFor gives up. After the wait it
        /// takes a fresh dump rather than the one that matched, and returns it to the caller.
        /// </summary>
        string ShowWhen(string text)
        {
            Assert.True(Device.WaitFor(() => Device.Show().Contains(text)), "not shown: " + text);
            return Device.Show();
        }

        /// <summary>
        /// The screen dump shows label texts in double quotes, so "\"Tel Aviv\"" matches only that
        /// table's label. The table comes from the server's cash list, so its label shows that the
        /// list has loaded.
        /// </summary>
        string OpenCashLobby()
        {
            Device.Execute("tap btncashgames");
            return ShowWhen("\"Tel Aviv\"");
        }

        [Fact]
        public void HomeLobbyButtonsGoWhereTheirMessagesSayAndTheBarOpensRewardsAndNotifications()
        {
            Assert.IsType<Views.Home.HomeLobby>(Lobby.CurrentPage);
            Assert.Contains("\"Dalia\"", Device.Show());

            // Each lobby button is followed by "tap Home", so every button is tried from the home
            // page. Tournaments and freerolls both open a NewTourneyLobby.
            OpenCashLobby();
            Assert.IsType<NewGameLobby>(Lobby.CurrentPage);
            Device.Execute("tap Home");
            Device.Execute("tap btnTournies");
            Assert.IsType<NewTourneyLobby>(Lobby.CurrentPage);
            Device.Execute("tap Home");
            Device.Execute("tap btnfreerolls");
            Assert.IsType<NewTourneyLobby>(Lobby.CurrentPage);
            Device.Execute("tap Home");

            Device.Execute("tap btnCashier");
            Assert.IsType<Views.Cashier.CashierHomePage>(App.MainPage.Navigation.ModalStack.Last());
            Device.Execute("back");

            // The test waits until the app has asked the server for reward details, then pauses
            // briefly so that the gift tap is handled after that request.
            Assert.True(Device.WaitFor(() => Server.ReceivedCalls.Any(c => c.StartsWith("GetRewardDetails\t"))));
            Device.Wait(0.3);
            Device.Execute("tap ImgGift");
            ShowWhen("Weekly rewards");
            // Opening the gift popup stores version 3 in the settings.
            Assert.Equal(3, SettingsImplementationChanges.GiftVersionCode);
            Assert.IsType<GiftPopup>(Top);
            // The gift popup is popped (not awaited) so that the bell's popup becomes the new Top.
            PopupNavigation.Instance.PopAsync();
            Device.Execute("tap ImgBell");
            var notifications = Assert.IsType<NotificationBaners>(Top);
            // The notifications WebView gets its URL source asynchronously, so the test waits for
            // it rather than checking at once.
            Assert.True(Device.WaitFor(() => notifications.FindByName<WebView>("WV_AppNotifications").Source is UrlWebViewSource));
        }

        [Fact]
        public void PlayMoneyDepositIsComingSoonAndItsMenuReloadsChipsAndLogsOut()
        {
            // A play-money player's chips are set to 120, so the refill later shows as a change to
            // 10000. The server data is locked while it is edited, as everywhere else in these
            // tests.
            ModCommon.IsPlayMoneyUser = true;
            lock (Server.Data)
                Server.FindPlayer("Dalia")["PlayChips"] = 120;

            // For play money the cashier answers with a toast, and no modal page is pushed.
            Assert.Contains("[toast] Coming soon", Device.Execute("tap btnCashier"));
            Assert.Empty(App.MainPage.Navigation.ModalStack);

            Device.Execute("tap ImgMenu");
            Assert.Contains("Reload Chips", Device.Show());
            Assert.Contains("[toast] Chips reloaded", Device.Execute("tap BtnReloadChips"));
            // After the reload the chips read 10000, the server has received a REFILLPLAYMONEY
            // line for the player, and the menu no longer offers the reload.
            Assert.True(Device.WaitFor(() => App.objMainUserViewModel.PlayerChip == 10000));
            Assert.Contains("REFILLPLAYMONEY\tDalia\t1", Server.ReceivedLines);
            Assert.DoesNotContain("Reload Chips", Device.Show());

            Device.Execute("tap ImgMenu");
            Device.Execute("tap BtnLogout");
            Assert.IsType<Views.Profile.SwitchAccountPopup>(Top);
        }

        [Fact]
        public void RealMoneyMenuOpensCareerAndTheNicknameOpensTheProfile()
        {
            // Runs with the default real-money player. The nickname label opens the profile as a
            // modal, and the menu's Career row opens the career page.
            Device.Execute("tap lblNickname");
            Assert.IsType<Views.Profile.ProfilePage>(App.MainPage.Navigation.ModalStack.Last());
            Device.Execute("back");

            Device.Execute("tap ImgMenu");
            Device.Execute("tap Career");
            Assert.IsType<Career>(App.MainPage.Navigation.ModalStack.Last());
            // The screen after "back" must no longer show the career page's title.
            Assert.DoesNotContain("\"Career\"", Device.Execute("back"));
        }

        [Fact]
        public void CashLobbyListsTheServersTablesAndItsTabsFilter()
        {
            // "2/9" and "200/1K" are the seat and blinds texts that the cash list shows for the
            // server's tables.
            var screen = OpenCashLobby();
            Assert.Contains("\"Galil\"", screen);
            Assert.Contains("\"2/9\"", screen);
            Assert.Contains("\"200/1K\"", screen);

            // The PLO tab switches its button image to the "On" state. It re-requests tables with
            // GameType "OH", and the resulting list holds Haifa but not Tel Aviv.
            Device.Execute("tap BtnPLOGames");
            screen = ShowWhen("\"Haifa\"");
            Assert.DoesNotContain("Tel Aviv", screen);
            Assert.Contains("[GameLobbyBtnPLOOn]", screen);
            Assert.Contains(Server.ReceivedCalls, c => c.StartsWith("GetLobbyTables\t") && c.Contains("\"GameType\":\"OH\""));
        }

        [Fact]
        public void FilterPanelSendsItsChoicesAnEmptyAnswerShowsNoTablesAndResetClearsThem()
        {
            // Reads the most recent GetLobbyTables call, so each assertion sees the request made
            // by the latest filter change.
            string LastFilter() => Server.ReceivedCalls.Last(c => c.StartsWith("GetLobbyTables\t"));
            OpenCashLobby();
            Device.Execute("tap BtnFilterGames");
            Assert.Contains("LobbyFilters", Device.Show());
            Device.Execute("tap 2 players");
            // Tapping the background grid closes the filter panel and applies the choices.
            // Choosing 2 seats sends "Seats":[2] and brings Eilat into the list.
            Device.Execute("tap MainGrid");
            var screen = ShowWhen("\"Eilat\"");
            Assert.DoesNotContain("LobbyFilters", screen);
            Assert.Contains("\"Seats\":[2]", LastFilter());

            Device.Execute("tap Hide full tables");
            // With full tables hidden, the server's answer holds no tables, so the lobby shows its
            // NoDataFound image.
            Assert.True(Device.WaitFor(() => Device.Show().Contains("[NoDataFound]")));
            Assert.Contains("\"HideFullTables\":true", LastFilter());
            Device.Execute("tap BtnFilterGames");
            // Reset both applies the cleared filter (with its toast) and sends an empty Seats
            // list, which brings the full list back.
            screen = Device.Execute("tap lblReset");
            Assert.Contains("[toast] Filter applied", screen);
            ShowWhen("\"Tel Aviv\"");
            Assert.Contains("\"Seats\":[]", LastFilter());
        }

        [Fact]
        public void SortByBuyInAndByBlindsGoesBothWays()
        {
            OpenCashLobby();
            var list = ((NewGameLobby)Lobby.CurrentPage).FindByName<ListView>("GameTableList");
            // Reads ItemsSource at each call, so every call reflects the current order.
            string Names() => string.Join(",", list.ItemsSource.Cast<LobbyList>().Select(t => t.TableName));

            // A second tap on the same header reverses the order. For buy-in, the first tap puts
            // Private Room first and Galil last, and the second tap gives exactly the reverse.
            Device.Execute("tap lblSortBuyIn");
            Assert.Equal("Private Room,Tel Aviv,Negev,Haifa,Eilat,Galil", Names());
            Device.Execute("tap lblSortBuyIn");
            Assert.Equal("Galil,Eilat,Haifa,Tel Aviv,Negev,Private Room", Names());
            // For blinds only the ends of the order are asserted.
            Device.Execute("tap lblSortBlinds");
            Assert.StartsWith("Private Room,", Names());
            Assert.EndsWith("Haifa,Eilat,Galil", Names());
            Device.Execute("tap lblSortBlinds");
            Assert.StartsWith("Galil,Eilat,Haifa,", Names());

            // After rotation the tables are shown in the FlowListView "GameTableList2". A single
            // buy-in tap there gives the same order as the list's first buy-in tap.
            Device.Execute("rotate MainGrid");
            Device.Execute("tap lblSortBuyIn");
            var grid = ((NewGameLobby)Lobby.CurrentPage).FindByName<DLToolkit.Forms.Controls.FlowListView>("GameTableList2");
            Assert.Equal("Private Room,Tel Aviv,Negev,Haifa,Eilat,Galil", string.Join(",", grid.FlowItemsSource.Cast<LobbyList>().Select(t => t.TableName)));
        }

        [Fact]
        public void InfoIconShowsTheIconLegendAndABackgroundTapHidesIt()
        {
            // The legend is hidden until the info icon is tapped, and a tap on the background grid
            // hides it again.
            Assert.DoesNotContain("ICON LEGEND", OpenCashLobby());
            var screen = Device.Execute("tap BtnLegendInfo");
            Assert.Contains("\"ICON LEGEND\"", screen);
            Assert.Contains("\"Bounty\"", screen);
            Assert.Contains("[Icon_Bounty]", screen);

            Assert.DoesNotContain("ICON LEGEND", Device.Execute("tap MainGrid"));
        }

        [Fact]
        public void RotateSwitchesListAndGridAndTappingATableHandsItToTheTableTab()
        {
            OpenCashLobby();
            // Rotating shows grid cells labelled with their blinds. The dump then no longer
            // contains the list view.
            Assert.Contains("\"Blinds 1/2\"", Device.Execute("rotate MainGrid"));
            Assert.DoesNotContain("GameTableList ", Device.Show());

            // Tapping a table switches to the table tab and registers the table's id, 102, in
            // ActiveGameList. The lobby is not left busy.
            Device.Execute("tap Haifa");

            Assert.True(Device.WaitFor(() => Tabs.CurrentPage == Tabs.Children[1]));
            Assert.True(Device.WaitFor(() => ModCommon.ActiveGameList.ContainsKey("102")));
            Assert.False(Lobby.IsBusy);
        }

        [Fact]
        public void PasswordTableAsksItsPasswordWrongOneToastsRightOneOpens()
        {
            OpenCashLobby();
            Device.Execute("tap Private Room");
            Assert.IsType<PasswordProtectedPanel>(Top);

            // "guess" has 5 characters. After the eye icon toggles the password's visibility, the
            // cursor is expected at position 5, the end of the text.
            Device.Execute("type Password guess");
            Device.Execute("tap EyeOn");
            Assert.Equal(5, Top.FindByName<Entry>("Password").CursorPosition);
            // A wrong password keeps the panel open and opens no table.
            Assert.Contains("[toast] Invalid password", Device.Execute("tap ImgOK"));
            Assert.IsType<PasswordProtectedPanel>(Top);
            Assert.Empty(ModCommon.ActiveGameList);

            // The right password closes the panel and opens table 104 in the table tab.
            Device.Execute("type Password secret");
            Device.Execute("tap ImgOK");

            Assert.Null(Top);
            Assert.True(Device.WaitFor(() => Tabs.CurrentPage == Tabs.Children[1]));
            Assert.True(Device.WaitFor(() => ModCommon.ActiveGameList.ContainsKey("104")));
            // The loader belongs to the lobby's second child page. It is visible at first and
            // hides once the table has loaded.
            var loader = Lobby.Children[1].FindByName<ActivityIndicator>("ActPageLoder");
            Assert.True(loader.IsVisible);
            Assert.True(Device.WaitFor(() => !loader.IsVisible));
        }

        [Fact]
        public void CancelledPasswordAndTheOpenTableLimitOpenNothing()
        {
            OpenCashLobby();
            Device.Execute("tap Private Room");
            // Cancelling the password panel closes it without opening the table.
            Device.Execute("tap ImgCancel");
            Assert.Null(Top);

            // With a limit of 0, any table tap is refused with a toast that includes the count.
            // The finally block restores 4 even if the assertion fails, so later tests can open
            // tables.
            ModCommon.MaxTableOpenCount = 0;
            try
            {
                Assert.Contains("[toast] 0 tables at a time.", Device.Execute("tap Tel Aviv"));
            }
            finally
            {
                ModCommon.MaxTableOpenCount = 4;
            }
            // Neither case opens a table or leaves the lobby tab.
            Assert.Empty(ModCommon.ActiveGameList);
            Assert.Same(Tabs.Children[0], Tabs.CurrentPage);
        }

        [Fact]
        public void TournamentLobbyListsFiltersAndOpensATournament()
        {
            Device.Execute("tap Tournaments");
            // "1,000 JC" and "100-10" are texts shown in the server's tournament rows.
            var screen = ShowWhen("\"Sunday Special\"");
            Assert.Contains("\"Omaha Marathon\"", screen);
            Assert.Contains("\"1,000 JC\"", screen);
            Assert.Contains("\"100-10\"", screen);

            // The Omaha button narrows the list to Omaha tournaments, and "All games" brings back
            // the rest, including the freeroll.
            Device.Execute("tap BtnOmaha");
            Assert.True(Device.WaitFor(() => !Device.Show().Contains("Sunday Special")));
            Assert.Contains("\"Omaha Marathon\"", Device.Show());
            Device.Execute("tap BtnAllGames");
            ShowWhen("\"Daily Freeroll\"");

            // The filter panel's Freeroll choice is applied when the background is tapped. It
            // removes both paid tournaments.
            Device.Execute("tap BtnFilter");
            Device.Execute("tap Freeroll");
            Device.Execute("tap MainGrid");
            Assert.True(Device.WaitFor(() => !Device.Show().Contains("Sunday Special")));
            Assert.DoesNotContain("Omaha Marathon", Device.Show());

            // Tapping a tournament row opens its details as a modal page.
            Device.Execute("tap Daily Freeroll");
            Assert.IsType<Views.GlobalTournaments.TournamentGameDetails>(App.MainPage.Navigation.ModalStack.Last());
        }

        [Fact]
        public void ActiveTablesShowTheJoinedTablesAndTheWatchedOnesTapOpensCloseRemoves()
        {
            // a table joined in an earlier session: on the server's list, not open in this app
            var earlier = new StandIns.GameServer.Connection(null) { Player = Server.FindPlayer("Dalia") };
            // A separate server connection runs JOINTBL for table 102 directly. The server then
            // lists that table as joined by the player although this app never opened it.
            lock (Server.Data)
                Server.Commands["JOINTBL"](earlier, "JOINTBL\tDalia\t2\t102\t\t\t6\t\t1001".Split('\t'));
            // Counts the lines the server received that begin with the given text.
            int Sent(string start) => Server.ReceivedLines.Count(l => l.StartsWith(start));
            // The counts taken before the test let the later waits look only for lines sent during
            // this test.
            int joins = Sent("JOINTBL\tDalia\t2\t102\t"), closes = Sent("CLOSETABLE\tDalia\t101");
            try
            {
                OpenCashLobby();
                Device.Execute("tap Tel Aviv");
                Assert.True(Device.WaitFor(() => ModCommon.ActiveGameList.ContainsKey("101")));
                string closed = null;
                // Records the id that the app passes when a row's close button is used.
                MessagingCenter.Subscribe<App, string>(this, "CloseTableFromActiveList", (s, id) => closed = id);
                Device.Execute("tap Lobby");
                Device.Execute("tap Active Tables");
                Assert.Contains("\"Tel Aviv\"", ShowWhen("\"Haifa\""));

                // Tapping the earlier session's row sends JOINTBL for table 102 again and opens a
                // GameTable titled Haifa under that id.
                Device.Execute("tap 1/6");
                Assert.True(Device.WaitFor(() => Sent("JOINTBL\tDalia\t2\t102\t\t\t6\t") > joins));
                Assert.Equal("Haifa", ((Views.GameTables.GameTable)ModCommon.ActiveGameList["102"]).Title);

                Device.Execute("tap Lobby");
                // The close button of the Tel Aviv row reports id "101" and sends CLOSETABLE. The
                // row disappears within the longer 8-second wait, while Haifa stays listed.
                Device.Execute("tap BtnCloseTable");
                Assert.Equal("101", closed);
                Assert.True(Device.WaitFor(() => Sent("CLOSETABLE\tDalia\t101") > closes));
                Assert.True(Device.WaitFor(() => !Device.Show().Contains("Tel Aviv"), 8));
                Assert.Contains("\"Haifa\"", Device.Show());

                // A watched tournament is added by message. Its close button reports the id as
                // "501-0", and the watcher tab is then left with only its header.
                MessagingCenter.Send(App, "AddTourneyWatcherTables", new TournamentInfo { Tournamentid = 501, TourName = "Sunday Special" });
                Device.Execute("tap lblWatcherTab");
                ShowWhen("\"Sunday Special\"");
                Device.Execute("tap BtnCloseTable");
                Assert.Equal("501-0", closed);
                Assert.True(Device.WaitFor(() => !Device.Show().Contains("Sunday Special")));
                Assert.Contains("\"Active Tables\"", Device.Show());
                MessagingCenter.Unsubscribe<App, string>(this, "CloseTableFromActiveList");
            }
            finally
            {
                // Runs CLOSETABLE on the separate connection so the server no longer lists table
                // 102 as joined for later tests.
                lock (Server.Data)
                    Server.Commands["CLOSETABLE"](earlier, null);
            }
        }

        [Fact]
        public void CareerShowsTheSessionsStatisticsAndChartOfTheChosenGameAndItsNotice()
        {
            // The date is taken before the page opens. The chart check then accepts the day before
            // either this date or today, so a run that crosses midnight still passes.
            var opened = System.DateTime.Today;
            App.MainPage.Navigation.PushModalAsync(new Career());
            Device.Execute("tap Texas Hold'em");

            var screen = ShowWhen("\"S-7001\"");
            Assert.Contains("\"S-7002\"", screen);
            Assert.DoesNotContain("S-6001", screen);
            Assert.DoesNotContain("S-7003", screen);
            // The chart shows the day before as invariant "MM/dd" followed by 350.
            Assert.Contains(new[] { opened, System.DateTime.Today }, day => screen.Contains(day.AddDays(-1).ToString("MM/dd", System.Globalization.CultureInfo.InvariantCulture) + " 350"));
            // The Texas choice sends FilterSubType "Texas" and lists only S-7001 and S-7002. The
            // Omaha choice, reached by tapping the header, lists S-7003.
            Assert.Contains(Server.ReceivedCalls, c => c.StartsWith("GetCareerTabData\t") && c.Contains("\"FilterSubType\":\"Texas\""));

            Device.Execute("tap lblHeader");
            Device.Execute("tap Omaha");
            screen = ShowWhen("\"S-7003\"");
            Assert.DoesNotContain("S-7001", screen);

            // The notice icon opens a CareerNotice popup.
            Device.Execute("tap ImgNotice");
            Assert.IsType<CareerNotice>(Top);
        }
    }
}
