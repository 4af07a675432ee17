/*
 * Checks the sign-in that the AppTest base performs at start and the messages exchanged over its
 * lobby socket. The tests cover the player fields loaded from the server, a CREDITINFO answer
 * updating the chips, an admin push reaching DisplayAdminMessages, and SendLogout marking the
 * player signed out on the server. SignInWithoutServerTests passes serverRunning: false, so SignIn
 * completes with false and no socket is created.
 */
using System;
using System.Linq;
using DalriRia;
using DalriRia.UtilityClasses;
using Xunit;

namespace DalriRia.Tests
{
    public class SignInTests : AppTest
    {
        [Fact]
        public void StartSignsInThePlayerOfTheSettingsAndOpensTheLobbySocket()
        {
            var user = App.objMainUserViewModel;
            Assert.Equal("Dalia", user.UserEmail);
            Assert.Equal(1001, user.UserId);
            Assert.Equal(2500.5, user.PlayerChip);
            Assert.Equal(150, user.PlayerTourneyChips);
            Assert.True(user.objAsyncSocketClient.Connected);
            Assert.Contains(Server.ReceivedCalls, c => c.StartsWith("Login\t") && c.Contains("\"dalia123\""));
        }

        [Fact]
        public void CreditInfoAnswerUpdatesTheChips()
        {
            var user = App.objMainUserViewModel;
            lock (Server.Data)
                Server.FindPlayer("Dalia")["RealChips"] = 1200.25;

            // Sends the raw command, ended by a newline, over the lobby socket.
            user.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");

            Assert.True(Device.WaitFor(() => user.PlayerChip == 1200.25));
            // 1200.25 is displayed with a thousands separator, as "1,200.25".
            Assert.Equal("1,200.25", user.PlayerChipDisplay);
            // Puts back the starting value of 2500.5 that the sign-in test expects.
            lock (Server.Data)
                Server.FindPlayer("Dalia")["RealChips"] = 2500.5;
        }

        [Fact]
        public void AdminMessageReachesItsSubscribers()
        {
            string message = null;
            App.objMainUserViewModel.DisplayAdminMessages += m => message = m;

            Server.Push("ADMINMSG\tServer restarts at midnight", "Dalia");

            Assert.True(Device.WaitFor(() => message != null));
            Assert.Equal("Server restarts at midnight", message);
        }

        [Fact]
        public void SendLogoutSignsOutOnTheServer()
        {
            var logout = App.objMainUserViewModel.SendLogout();

            Assert.True(Device.WaitFor(() => logout.IsCompleted));
            Assert.False((bool)Server.FindPlayer("Dalia")["LoggedIn"]);
        }
    }

    public class SignInWithoutServerTests : AppTest
    {
        public SignInWithoutServerTests() : base(serverRunning: false)
        {
        }

        [Fact]
        public void NoServerLeavesThePlayerSignedOut()
        {
            var user = App.objMainUserViewModel;
            // Signs in with the stored settings credentials. Without a server, UserEmail and the
            // socket client stay null.
            var signIn = user.SignIn(SettingsImplementationChanges.UserName, SettingsImplementationChanges.Password);

            Assert.True(Device.WaitFor(() => signIn.IsCompleted));
            Assert.False(signIn.Result);
            Assert.Null(user.UserEmail);
            Assert.Null(user.objAsyncSocketClient);
        }
    }
}
