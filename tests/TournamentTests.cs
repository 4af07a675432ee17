/*
 * Tests the tournament screens end to end against the test server's data: each test drives the app
 * through Device commands, then checks the screen, the commands the server received and the
 * server's player and tournament records. Each test instance snapshots the Tournaments data and
 * Dalia's record when it is built, and Dispose puts them back. Server edits go through Change,
 * which holds the lock on Server.Data that Dispose also takes. The helpers SetBalances, OpenLobby
 * and OpenRegistration bring the app to a known state before the assertions.
 */
using System.Linq;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Tournament;
using DalriRia.Views.Cashier;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using DalriRia.Views.GlobalTournaments;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    public class TournamentTests : AppTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this deep copy is taken fresh before each
        /// test; being a clone, later edits to Server.Data leave it untouched.
        /// </summary>
        readonly JToken tournaments = Server.Data["Tournaments"].DeepClone();
        /// <summary>
        /// Only the four balance and ticket fields are copied back from this clone in Dispose.
        /// </summary>
        readonly JObject dalia = (JObject)Server.FindPlayer("Dalia").DeepClone();

        /// <summary>
        /// Pops every modal page so the next test starts at the main page, then restores the server
        /// data and runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            while (App.MainPage.Navigation.ModalStack.Count > 0)
                App.MainPage.Navigation.PopModalAsync();
            // Same lock as Change, so the restore does not interleave with an edit made through
            // Change.
            lock (Server.Data)
            {
                Server.Data["Tournaments"] = tournaments;
                foreach (var key in new[] { "RealChips", "TourneyChips", "VIPChips", "Tickets" })
                    Server.FindPlayer("Dalia")[key] = dalia[key];
            }
            base.Dispose();
        }

        /// <summary>
        /// Null when no popup is open, which is how the tests check that a popup has closed.
        /// </summary>
        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Each server edit in the tests runs through here, under the lock on Server.Data.
        /// </summary>
        static void Change(System.Action change)
        {
            lock (Server.Data)
                change();
        }

        /// <summary>
        /// The cast throws if the tournament's Players value is not an array.
        /// </summary>
        static JArray Players(int tourId) => (JArray)Server.FindTournament(tourId)["Players"];

        /// <summary>
        /// A row without UserEmail casts to null and does not count as registered.
        /// </summary>
        static bool Registered(int tourId) => Players(tourId).Any(r => (string)r["UserEmail"] == "Dalia");

        /// <summary>
        /// Counts by prefix, so Sent("REGISTERPLAYER") does not count UNREGISTERPLAYER lines.
        /// </summary>
        int Sent(string command) => Server.ReceivedLines.Count(l => l.StartsWith(command));

        /// <summary>The player's balances as the server has them, read through CREDITINFO.</summary>
        void SetBalances(double real, double tourneyChips, double vip)
        {
            Change(() =>
            {
                var p = Server.FindPlayer("Dalia");
                p["RealChips"] = real;
                p["TourneyChips"] = tourneyChips;
                p["VIPChips"] = vip;
            });
            // Makes the app ask for its balances again; the wait checks only PlayerChip and
            // VIPChips, not the tourney chips.
            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
            Assert.True(Device.WaitFor(() => App.objMainUserViewModel.PlayerChip == real && App.objMainUserViewModel.VIPChips == vip));
        }

        /// <summary>The tournament lobby as the lobbies open it.</summary>
        TournamentGameDetails OpenLobby(int tourId)
        {
            dynamic row = new { TourID = tourId, Password = "" };
            var lobby = new TournamentGameDetails(row.TourID, true, row.Password);
            App.MainPage.Navigation.PushModalAsync(lobby);
            // Returns only after the view model has its TourneyInfo, so screen checks see loaded
            // data.
            Assert.True(Device.WaitFor(() => ((TournamentViewModel)lobby.BindingContext).TourneyInfo != null));
            return lobby;
        }

        /// <summary>Register from the lobby; the popup has its status and tickets.</summary>
        TournamentViewModel OpenRegistration(int tourId, System.Action meanwhile = null)
        {
            OpenLobby(tourId);
            // Runs after the lobby has loaded but before the register tap, so the lobby still
            // shows the old state while the server already has the new one; the already-registered
            // case uses this.
            if (meanwhile != null)
                Change(meanwhile);
            Device.Execute("tap BtnRegister");
            var tvm = (TournamentViewModel)Assert.IsType<TournamentRegistration>(Top).BindingContext;
            // Tournaments 502 and 503 are not made to wait for tourTickets; any other id waits
            // until both the status and the ticket list are set.
            Assert.True(Device.WaitFor(() => tvm.playerRegStatus != null && (tourId == 502 || tourId == 503 || tvm.tourTickets != null)));
            return tvm;
        }

        [Fact]
        public void LobbyShowsTablesAndPlayersRefreshesThemAndOpensATable()
        {
            OpenLobby(503);
            var screen = Device.Show();
            Assert.Contains("\"Omaha Marathon\"", screen);
            Assert.Contains("\"7000\"", screen);
            Assert.Contains("\"Chips: 5200\"", screen);
            Assert.Contains("\"Table ID : 2\"", screen);

            // The lobby must pick up this server edit by itself; the wait is given 8 instead of
            // the default.
            Change(() => Players(503)[0]["Chips"] = 4000);
            Assert.True(Device.WaitFor(() => Device.Show().Contains("\"Chips: 4000\""), 8));

            // Opening a table closes the lobby and adds a key of the form tournament-table, here
            // "503-1".
            Device.Execute("tap 5800");

            Assert.Empty(App.MainPage.Navigation.ModalStack);
            Assert.True(Device.WaitFor(() => ModCommon.ActiveGameList.ContainsKey("503-1")));
        }

        [Fact]
        public void RegisterWithCashTakesTheFeeAndTheLobbyShowsTheRegistration()
        {
            OpenRegistration(501);
            Assert.Contains("\"T-7001 | Sunday Special seat\"", Device.Show());

            Device.Execute("tap Pay Cash");
            Device.Execute("tap OK");

            Assert.Null(Top);
            // The command is tab-separated: tournament 501, user Dalia, an empty ticket field, R,
            // any non-empty field, RM and Android.
            Assert.True(Device.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(Server.ReceivedLines.Last(l => l.StartsWith("REGISTERPLAYER")), "^REGISTERPLAYER\t501\tDalia\t\tR\t[^\t]+\tRM\tAndroid$")));
            Assert.True(Device.WaitFor(() => App.objMainUserViewModel.PlayerChip == 2390.5));
            Assert.True(Registered(501));
            Assert.True(Device.WaitFor(() => Device.Show().Contains("Cancel Registration"), 8));
        }

        [Fact]
        public void UnregisterConfirmSendsUnregisterAndTheFeeComesBack()
        {
            // Seeds a registration paid with 100 TourneyChips straight into the server, so the
            // lobby opens already registered.
            Change(() => Players(501).Add(new JObject { ["UserEmail"] = "Dalia", ["Chips"] = 1500, ["TableId"] = 0, ["Balance"] = "TourneyChips", ["Paid"] = 100 }));
            OpenLobby(501);
            Device.Execute("tap Cancel Registration");
            Assert.IsType<UnregisterTournament>(Top);

            Device.Execute("tap Confirm");

            Assert.Null(Top);
            // The confirm must send exactly this line.
            Assert.Contains("UNREGISTERPLAYER\t501\tM", Server.ReceivedLines);
            Assert.True(Device.WaitFor(() => App.objMainUserViewModel.PlayerTourneyChips == 250));
            Assert.False(Registered(501));
            Assert.True(Device.WaitFor(() => Device.Show().Contains("#BtnRegister"), 8));
        }

        [Fact]
        public void RunningTournamentsAreOfferedAtStartAndJoinOpensTheTickedOnes()
        {
            Change(() =>
            {
                Players(503).Add(new JObject { ["UserEmail"] = "Dalia", ["Chips"] = 900, ["TableId"] = 2 });
                Players(504).Add(new JObject { ["UserEmail"] = "Dalia", ["Chips"] = 1200, ["TableId"] = 1 });
            });
            // Closing the socket and loading a new App makes the app start again while Dalia is
            // seated in 503 and 504.
            App.objMainUserViewModel.CloseSocketConnection();
            Device.LoadApplication(new App());
            Assert.True(Device.WaitFor(() => Top is AutoPopupTournament));

            // Join with nothing ticked only shows a toast.
            Assert.Contains("[toast] Select a tournament to join", Device.Execute("tap ImgJoin"));
            Device.Execute("tap Omaha Marathon");
            // Each tap toggles the tick: the first ticks Turbo Hold'em, the second unticks it (the
            // screen then shows a TickOn before a TickOff), and the third ticks it again.
            Device.Execute("tap Turbo Hold'em");
            Assert.Matches("Tourney_TickOn(.|\n)*Tourney_TickOff", Device.Execute("tap Turbo Hold'em"));
            Device.Execute("tap Turbo Hold'em");
            Device.Execute("tap ImgJoin");

            Assert.Null(Top);
            // The keys come from the seeded TableId values: 503 table 2 and 504 table 1.
            Assert.True(Device.WaitFor(() => ModCommon.ActiveGameList.ContainsKey("503-2") && ModCommon.ActiveGameList.ContainsKey("504-1")));
        }

        [Fact]
        public void BountyInfoShowsThePoolOrThePlayersBountyFromTheServer()
        {
            // Tournament 501 shows a pool with no per-player bounty; 503 below shows the player
            // bounty and no pool.
            OpenLobby(501);
            Device.Execute("tap BtnBountyInfo");
            Assert.True(Device.WaitFor(() => Device.Show().Contains("#LblBountyPoolTxt \"40\"")));
            var screen = Device.Show();
            Assert.Contains("#LblBountyTypeTxt \"KNOCKOUT\"", screen);
            Assert.Contains("#LblBountyFeesTxt \"20\"", screen);
            Assert.DoesNotContain("LblBountyPlayer", screen);
            Device.Execute("tap lblOK");
            Assert.Null(Top);

            PopupNavigation.Instance.PushAsync(new BountyTournamentInfo(503));
            Assert.True(Device.WaitFor(() => Device.Show().Contains("#LblBountyPlayerTxt \"10\"")));
            Assert.DoesNotContain("LblBountyPool", Device.Show());
        }

        [Fact]
        public void TourneyInfoListsTheTwelveRowsOfTheTournamentAndTheRank()
        {
            PopupNavigation.Instance.PushAsync(new TourneyInfo { TourneyId = "503", MyRank = "Rank 2/4" });
            Assert.True(Device.WaitFor(() => Device.Show().Contains("Average Stack")));
            // Each row is built as the trimmed header, a space and the value; the first six are
            // compared in order and the rest only counted.
            var rows = Top.FindByName<ListView>("TourneyInfoList").ItemsSource.Cast<TourneyListClass>().Select(r => r.HeaderName.Trim() + " " + r.Value).ToList();
            Assert.Equal(new[] { "Tournament ID : 503", "Type : Omaha", "Limit : Pot Limit", "Turn Time : 20", "Time Bank : 30", "My Position : 2/4" }, rows.Take(6));
            Assert.Equal(12, rows.Count);
            Device.Execute("tap ImgClosePopup");
            Assert.Null(Top);

            // an answer that is not the tournament's data shows no rows
            var answer = Server.Methods["GetTourneyInfoData"];
            Server.Methods["GetTourneyInfoData"] = f => "busy";
            try
            {
                PopupNavigation.Instance.PushAsync(new TourneyInfo { TourneyId = "503" });
                // A fixed wait, since no screen change is expected to wait for.
                Device.Wait(1);
                Assert.DoesNotContain("Tournament ID", Device.Show());
            }
            finally
            {
                Server.Methods["GetTourneyInfoData"] = answer;
            }
        }

        [Fact]
        public void RegistrationRowsFollowTheTournamentsRulesAndTheBalances()
        {
            // With 50 cash, 150 tourney chips and 20 VIP points, tournament 501 allows chips and
            // tickets but not cash or VIP points.
            SetBalances(50, 150, 20);
            OpenRegistration(501);
            var screen = Device.Show();
            Assert.Contains("Label \"Pay Cash\" (disabled)", screen);
            Assert.Contains("Label \"Tournament Chips\"\n", screen);
            Assert.Contains("Label \"VIP Points\" (disabled)", screen);
            Assert.Contains("Label \"Use Tickets\"\n", screen);
            // Closes only the popup; the lobby stays on the modal stack until Dispose pops it.
            Device.Execute("back");

            SetBalances(2500.5, 150, 40);
            var tvm = OpenRegistration(503);
            screen = Device.Show();
            Assert.Contains("Label \"Pay Cash\"\n", screen);
            Assert.Contains("Label \"VIP Points\" (disabled)", screen);
            Assert.Contains("Label \"Use Tickets\" (disabled)", screen);
            Assert.Equal("No ticket found", tvm.TicketName);
            Assert.Equal("Do you wish to pay 50-5 for this event?", tvm.RegisterTicketNote);

            // Deposit closes every popup and opens the cashier as a modal page.
            Device.Execute("tap Deposit");
            Assert.True(Device.WaitFor(() => App.MainPage.Navigation.ModalStack.LastOrDefault() is CashierHomePage));
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void RegistrationOkSendsTheChosenWayOrSaysWhyNot()
        {
            // Each refused attempt in Ok must leave this count unchanged.
            int sent = Sent("REGISTERPLAYER");
            void Ok(int tourId, string row, string toast, System.Action meanwhile = null)
            {
                OpenRegistration(tourId, meanwhile);
                if (row != null)
                    Device.Execute("tap " + row);
                Assert.Contains("[toast] " + toast, Device.Execute("tap OK"));
                Assert.Equal(sent, Sent("REGISTERPLAYER"));
                Device.Execute("back");
                // Pops the lobby that OpenRegistration pushed.
                App.MainPage.Navigation.PopModalAsync();
            }

            OpenRegistration(501);
            Assert.Equal("Congratulations!!! You already have a ticket for this tournament.", ((TournamentViewModel)Top.BindingContext).RegisterTicketNote);
            // Tapping the preselected ticket opens the ticket picker; choosing T-7002 must show it
            // in the row.
            Device.Execute("tap T-7001 | Sunday Special seat");
            Assert.Contains("\"T-7002 | Generic 100 ticket\"", Device.Execute("pick Choose Ticket T-7002 | Generic 100 ticket"));
            Device.Execute("tap OK");
            Assert.True(Device.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(Server.ReceivedLines.Last(l => l.StartsWith("REGISTERPLAYER")), "^REGISTERPLAYER\t501\tDalia\tT-7002\tR\t[^\t]+\tTK\t")));
            Assert.True(Device.WaitFor(() => Registered(501)));
            // Only the chosen ticket is used up; T-7001 stays with the player.
            Assert.Equal(new[] { "T-7001" }, Server.FindPlayer("Dalia")["Tickets"].Select(k => (string)k["TicketNo"]));
            App.MainPage.Navigation.PopModalAsync();

            sent = Sent("REGISTERPLAYER");
            Change(() =>
            {
                // Undoes the registration just made and takes every ticket away, so the calls to
                // Ok below hit refusals.
                Players(501).Remove(Players(501).Last());
                Server.FindPlayer("Dalia")["Tickets"] = new JArray();
            });
            SetBalances(50, 105, 40);
            Ok(501, "Use Tickets", "You don't have a ticket for this tournament");
            Ok(501, "Tournament Chips", "Not enough chips to register");
            Ok(501, "VIP Points", "Not enough VIP points to register");
            // With no row tapped, OK reports the balance as a whole.
            Ok(501, null, "Not enough balance to register");
            // The registration is added only after the lobby has shown Dalia as unregistered, so
            // the refusal has to come from the status read for the registration.
            Ok(501, null, "You are already registered for this tournament", () => Players(501).Add(new JObject { ["UserEmail"] = "Dalia", ["Chips"] = 1500, ["TableId"] = 0 }));

            OpenRegistration(502);
            Device.Execute("tap OK");
            // Tournament 502 registers without a choice, with ticket field FREEROLLTICKET and
            // payment code O.
            Assert.True(Device.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(Server.ReceivedLines.Last(l => l.StartsWith("REGISTERPLAYER")), "^REGISTERPLAYER\t502\tDalia\tFREEROLLTICKET\tR\t[^\t]+\tO\t")));
            Assert.True(Device.WaitFor(() => Registered(502)));

        }

        [Fact]
        public void TablesOpenUpToTheOpenTableLimit()
        {
            // Fills the open-table list with placeholder keys up to the limit; the toast expects
            // that limit to be 4.
            for (int i = 0; i < ModCommon.MaxTableOpenCount; i++)
                ModCommon.ActiveGameList["T" + i] = null;
            OpenLobby(503);
            Assert.Contains("[toast] You can play only 4 tables at a time. Close a table first.", Device.Execute("tap 7000"));
            Assert.NotEmpty(App.MainPage.Navigation.ModalStack);

            // With "503-1" in the list, the same tap is no longer refused and the lobby closes.
            ModCommon.ActiveGameList["503-1"] = null;
            Device.Execute("tap 7000");
            Assert.Empty(App.MainPage.Navigation.ModalStack);
        }
    }
}
