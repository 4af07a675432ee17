/*
 * Drives the table's popup pages through the same popup stack the table uses, then checks what the
 * screen shows and what reaches the server. Each test pushes a page with PopupNavigation, reads
 * the rendered screen as text through Device.Show and acts on it with Device.Execute commands such
 * as "tap" and "type". Handlers the test fires directly go through Call, and private fields are
 * read through Field, both by reflection. Server requests are read back through Calls, which
 * filters the server's recorded calls by method name. The constructor resets static filters the
 * pages share, and tests that change shared server data restore or clear it before they end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DalriRia.BLL;
using DalriRia.Hands;
using DalriRia.Models;
using DalriRia.StateObjects;
using DalriRia.UtilityClasses;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    /// <summary>The platform's status bar service, as the host registers it.</summary>
    public class StatusBar : IExtendedViewService
    {
        /// <summary>
        /// Both members are empty, so pages that set the bar's colour or visibility find a
        /// registered service and the calls have no effect.
        /// </summary>
        public void ExtendedBackgroundColor(Color color)
        {
        }

        public void StatusBarHiddenStatus(Hidden status)
        {
        }
    }

    /// <summary>The table's popups, opened as the table opens them, with data shaped as the table holds it.</summary>
    public class TablePopupTests : AppTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the service
        /// registered and with the static hand-type and game-type filters cleared; those statics
        /// outlive a single page, and a test that changes them would otherwise leave them set for
        /// the next.
        /// </summary>
        public TablePopupTests()
        {
            DependencyService.Register<IExtendedViewService, StatusBar>();
            HandsHistory.HandType = null;
            clsVisualizerFilter.GameTypeValue = 0;
        }

        /// <summary>
        /// The page on top of the popup stack, or null when the stack is empty, as after the
        /// profile page closes itself.
        /// </summary>
        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Each recorded call is read as the method name, a tab, then the payload. The tab keeps
        /// "StatsGameDetail" from matching a longer name, and only the payloads are returned, in
        /// recorded order, so .Last() is the latest request. For example, "StatsGameDetail\t{...}"
        /// gives "{...}".
        /// </summary>
        static string[] Calls(string method) => Server.ReceivedCalls.Where(c => c.StartsWith(method + "\t")).Select(c => c.Substring(method.Length + 1)).ToArray();

        /// <summary>
        /// An unknown name makes GetField return null and the call throw; a wrong T throws on the
        /// cast.
        /// </summary>
        static T Field<T>(object page, string name) => (T)page.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);

        /// <summary>
        /// Fires a private handler as its control would, with a null sender and EventArgs.Empty.
        /// </summary>
        static void Call(object page, string handler) => page.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// GameStatus is the street number as text, and 0, 1 and 4 show below as Pre-Flop, Flop and
        /// Showdown. ActionValues holds the board cards or the hand strength, and GHH keeps the
        /// actions in the order given.
        /// </summary>
        static HandHistoryLogs Street(int street, string board, double amount, params HandPlayerDetails[] actions) =>
            new HandHistoryLogs { GameStatus = street.ToString(), ActionValues = board, ActionAmount = amount, GHH = actions.ToList() };

        /// <summary>
        /// The user id is stored as a string, and the position defaults to empty.
        /// </summary>
        static HandPlayerDetails Action(int userId, string name, string action, double amount, double credit, string position = "") =>
            new HandPlayerDetails { Userid = userId.ToString(), Nickname = name, ActionType = action, ActionAmount = amount, PlayerCurrentCredit = credit, PlayerPosition = position };

        [Fact]
        public void HandHistoryShowsTheCardsBoardHandNumberAndEachStreetsActions()
        {
            var users = new ObservableCollection<GameUser>
            {
                new GameUser { UserId = 1002, UserName = "Maya", PlayerCards = new List<long> { 1, 2 } },
                new GameUser { UserId = 1001, UserName = "Dalia", PlayerCards = new List<long> { 12, 25 } },
            };
            // The Showdown street carries a hand name where other streets carry board cards.
            // Dalia's WIN of 12 with 206 left feeds the player's own row checked at the end.
            var logs = new ObservableCollection<HandHistoryLogs>
            {
                Street(0, "", 12, Action(1001, "Dalia", "RAISE", 6, 194, "D"), Action(1002, "Maya", "CALL", 6, 94, "BB")),
                Street(1, "2c,2d,2h", 12, Action(1002, "Maya", "FOLD", 0, 94, "BB")),
                Street(4, "Full House", 12, Action(1001, "Dalia", "WIN", 12, 206, "D")),
            };
            // Arguments: the users, the board cards, the street logs, the hand number shown as
            // "Hands ID: 77031", and a flag left false here.
            PopupNavigation.Instance.PushAsync(new PlayerHandHistory(users, new ObservableCollection<long> { 0, 13, 26 }, logs, "77031", false));

            string screen = Device.Show();
            Assert.Contains("\"Hands ID: 77031\"", screen);
            Assert.Contains("[CardAc]", screen);
            Assert.Contains("[CardAd]", screen);
            Assert.DoesNotContain("[Card3c]", screen);
            Assert.Contains("[Card2h]", screen);
            Assert.Contains("\"Dalia\"", screen);
            // street by street: each street's actions (player, action, amount), then its name, board or hand strength
            var streets = screen.Substring(screen.IndexOf("RepeaterViewHandHistory"));
            int at = 0;
            // Each text must be found after the previous match, so this checks order as well as
            // presence: a street's actions come before its label, and the Flop's board card comes
            // after the Flop label.
            foreach (var shown in new[] { "\"Dalia\"", "\"RAISE\"", "\"Maya\"", "\"CALL\"", "\"Pre-Flop\"", "\"FOLD\"", "\"Flop\"", "[Card2c]", "\"WIN\"", "\"Showdown\"", "\"Full House\"" })
            {
                // A missing text gives -1, and the assert names that text.
                at = streets.IndexOf(shown, at);
                Assert.True(at >= 0, shown);
            }
            // the player's own row: his last action, in the winner's colour
            var row = Top.FindByName<Grid>("CashBox");
            // Name, last action amount and credit, all from Dalia's WIN action on the Showdown
            // street.
            Assert.Equal(new[] { "Dalia", "12", "206" }, row.Children.OfType<Label>().Select(l => l.Text).ToArray());
            Assert.Equal(Color.FromHex("#F5C518"), row.Children.OfType<Label>().First().TextColor);
        }

        /// <summary>Lets the page's work under way (its loader's pause, a search) end before the test does.</summary>
        void Settle() => Device.Wait(1);

        /// <summary>
        /// Hand 5001 appears only once the page's first search has come back. Tests read that
        /// search from the last StatsGameDetail payload, and a failed wait prints the whole screen.
        /// </summary>
        SelectHandForVisualizer OpenReplayerSelection()
        {
            var page = new SelectHandForVisualizer();
            PopupNavigation.Instance.PushAsync(page);
            Assert.True(Device.WaitFor(() => Device.Show().Contains("\"5001\"")), Device.Show());
            return page;
        }

        [Fact]
        public void HandReplayerSelectionListsThePlayersAndARowOpensTheReplayerWithTheirHands()
        {
            // Taken before opening, so the search's end date can be checked to fall between this
            // and today even if the test crosses midnight.
            var opened = DateTime.Today;
            OpenReplayerSelection();
            var filter = JObject.Parse(Calls("StatsGameDetail").Last());
            var till = DateTime.ParseExact((string)filter["SDateTill"], "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(till, opened, DateTime.Today);
            // The default range runs seven days back from its end date.
            Assert.Equal(till.AddDays(-7).ToString("MM/dd/yyyy"), (string)filter["SDateFrom"]);
            string screen = Device.Show();
            // The row reads hand number, player, amount, then two card images, with only
            // whitespace between them.
            Assert.Matches("\"5001\"\\s+Label \"Dalia\"\\s+Label \"20\"\\s+Image \\[CardAs\\]\\s+Image \\[Card7s\\]", screen);
            // By default only Dalia's hand 5001 is listed; 5002 appears with Lost, and 5003
            // appears for all-access users in the tests below.
            Assert.DoesNotContain("\"5003\"", screen);
            Assert.DoesNotContain("\"5002\"", screen);

            // Tapping the row opens the replayer holding hands 5001 and 5002 and records the row's
            // player id.
            Device.Execute("tap 5001");

            Assert.IsType<HandVisualizer>(Top);
            screen = Device.Show();
            Assert.Contains("Hand 5001", screen);
            Assert.Contains("Hand 5002", screen);
            Assert.Contains("Maya wins 12", screen);
            Assert.Equal(1001, HandsHistory.ReplayerPlayerUserId);
            Device.Execute("back");
            Assert.IsType<SelectHandForVisualizer>(Top);
            // Lets the page's pending work end before the next test.
            Settle();
        }

        [Fact]
        public void WonLostGameTypeAndDatesFilterTheSearch()
        {
            var page = OpenReplayerSelection();
            var from = DateTime.ParseExact((string)JObject.Parse(Calls("StatsGameDetail").Last())["SDateFrom"], "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            // Each filter tap sends a new search, so each wait polls the latest payload until its
            // HandType matches.
            Device.Execute("tap Won");
            Assert.True(Device.WaitFor(() => (string)JObject.Parse(Calls("StatsGameDetail").Last())["HandType"] == "won"));
            Device.Execute("tap Lost");
            Assert.True(Device.WaitFor(() => (string)JObject.Parse(Calls("StatsGameDetail").Last())["HandType"] == "lost"));
            // Lost drops Dalia's 5001 and lists only Maya's 5002.
            Assert.True(Device.WaitFor(() => !Device.Show().Contains("\"5001\"")));
            Assert.Matches("\"5002\"\\s+Label \"Maya\"\\s+Label \"12\"", Device.Show());
            // A replayer opened from this filtered list holds only 5002.
            Device.Execute("tap 5002");
            Assert.Contains("Hand 5002", Device.Show());
            Assert.DoesNotContain("Hand 5001", Device.Show());
            Device.Execute("back");

            // All is tapped before Omaha, and the next search then carries GameTypeValue "2".
            Device.Execute("tap All");
            Device.Execute("tap Omaha");
            Assert.True(Device.WaitFor(() => (string)JObject.Parse(Calls("StatsGameDetail").Last())["GameTypeValue"] == "2"));

            // The calendar is opened by firing its handler directly, and its day cells are tapped
            // by their yyyy-MM-dd names.
            Call(page, "OnShowCalendar");
            // The first day of the current start date's month, so it is never after that date; a
            // start on the 14th gives the 1st of the same month.
            var first = new DateTime(from.Year, from.Month, 1);
            Device.Execute("tap " + first.ToString("yyyy-MM-dd"));
            // The picked date shows as MM/dd/yyyy before Search sends it as SDateFrom.
            Assert.Contains(first.ToString("MM/dd/yyyy"), Device.Show());
            Device.Execute("tap Search");
            Assert.True(Device.WaitFor(() => (string)JObject.Parse(Calls("StatsGameDetail").Last())["SDateFrom"] == first.ToString("MM/dd/yyyy")));
            Settle();
        }

        [Fact]
        public void AllAccessUsersAlsoSeeAnonymousPlayersAndHandsTheyDidNotPlay()
        {
            // UserType 1 makes Dalia an all-access user for this test only; the finally block sets
            // it back to 0 so later tests see a normal user. Changes to Server.Data are made under
            // its lock, as elsewhere in these tests.
            lock (Server.Data)
                Server.FindPlayer("Dalia")["UserType"] = 1;
            try
            {
                OpenReplayerSelection();
                // All access adds hands 5002 and 5003 to the default list.
                Assert.True(Device.WaitFor(() => Device.Show().Contains("\"5002\"")));
                Assert.Contains("\"5003\"", Device.Show());
                Settle();
            }
            finally
            {
                lock (Server.Data)
                    Server.FindPlayer("Dalia")["UserType"] = 0;
            }
        }

        [Fact]
        public void AnotherPlayersProfileShowsHisCareerAndKeepsTheNoteMuteReportAndEmoji()
        {
            // PopupCommand hands out string arrays; each is joined with tabs so the list compares
            // as plain lines.
            var commands = new List<string>();
            var maya = new GameUser { UserId = 1002, UserName = "Maya", PlayerAvatar = "Avatar5" };
            var page = new ShowOtherProfileData(maya);
            page.PopupCommand += c => commands.Add(string.Join("\t", c));
            PopupNavigation.Instance.PushAsync(page);
            // The career stats arrive after the page opens, so the test waits for the percentage
            // before reading the rest.
            Assert.True(Device.WaitFor(() => Device.Show().Contains("\"31 %\"")));
            string screen = Device.Show();
            Assert.Contains("\"540\"", screen);
            Assert.Contains("\"37\"", screen);
            Assert.Contains("[DefaultAvatar5]", screen);

            Device.Execute("type ColorNote bluffs on the river");
            Device.Execute("tap Tick3");
            // An opacity of 1 marks the chosen colour tick.
            Assert.Equal(1, Field<Image>(page, "Tick3").Opacity);
            Device.Execute("tap Mute player");
            // Muting sets the flag on the GameUser passed to the page, and it also raises
            // MUTEPLAYER with value 1.
            Assert.True(maya.IsMuted);
            // The report handler is fired directly, and the report lands in the server's Reports
            // for player 1002.
            Call(page, "OnReportAbuse");
            Assert.True(Device.WaitFor(() => Server.Data["Reports"].Any(r => (int)r["PlayerId"] == 1002)));
            // Sending an emoji closes the page, leaving the popup stack empty.
            Device.Execute("tap 👍");

            Assert.Null(Top);
            // Only mute and emoji go through PopupCommand, in tap order; the report went to the
            // server instead.
            Assert.Equal(new[] { "MUTEPLAYER\t1002\t1", "SENDEMOJI\t1002\t👍" }, commands);
            // The note is stored for Dalia (1001) about Maya (1002), with colour 3 from the tick.
            var note = Server.Data["PlayerNotes"].Single(n => (int)n["UserId"] == 1001 && (int)n["PlayerId"] == 1002);
            Assert.Equal("bluffs on the river", (string)note["Note"]);
            Assert.Equal(3, (int)note["NoteColor"]);

            // A fresh page for the same player loads the saved note and its colour.
            var again = new ShowOtherProfileData(maya);
            PopupNavigation.Instance.PushAsync(again);
            Assert.True(Device.WaitFor(() => Device.Show().Contains("bluffs on the river")));
            Assert.Equal(1, Field<Image>(again, "Tick3").Opacity);
            // Empties the notes and reports this test added, so other tests start without them.
            lock (Server.Data)
            {
                ((JArray)Server.Data["PlayerNotes"]).Clear();
                ((JArray)Server.Data["Reports"]).Clear();
            }
        }
    }
}
