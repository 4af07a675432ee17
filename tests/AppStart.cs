/*
 * Base class for the UI tests. Each test starts the app as the host would, on a TextDevice,
 * against one GameServer that is started in-process once for the whole test run. The constructor
 * gives every test its own settings file and server address, and clears the popup stack and the
 * open-tables list left by earlier tests. It then loads App and waits until sign-in has made a
 * socket client. Dispose deletes the pictures the test wrote, closes open tables and the socket,
 * unsubscribes ModCommon's messages, and resets the server's version and maintenance flags. Test
 * parallelization is turned off for the assembly because all tests share this static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalriRia;
using DalriRia.StandIns;
using DalriRia.UtilityClasses;
using DalriRia.Views.GameTables;
using DalriRia.Views.Lobby;
using Plugin.Settings;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalriRia.Tests
{
    /// <summary>
    /// Starts the program as the host does (Forms.Init, LoadApplication(new App()) on the text device), with fresh
    /// settings pointing at the game server stand-in, started once in-process on free loopback ports.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        /// <summary>
        /// Static, so the server is started once for the test run, and its Data, Methods and
        /// recorded calls carry over between tests unless a test restores them.
        /// </summary>
        protected static readonly GameServer Server = StartServer();
        public static Newtonsoft.Json.Linq.JObject ServerData => Server.Data;
        public readonly TextDevice Device = new TextDevice();
        protected readonly App App;
        readonly List<string> picturesTaken = new List<string>();
        string picturesFolderMade;

        static GameServer StartServer()
        {
            var server = new GameServer();
            server.Start();
            return server;
        }

        protected AppTest(bool serverRunning = true)
        {
            CrossSettings.Current = new JsonFileSettings(Path.Combine(Path.GetTempPath(), "dalriria-tests", Guid.NewGuid() + ".json"));
            // With serverRunning false the app is pointed at loopback port 1, not the server's
            // HTTP port, and the sign-in wait below is skipped.
            SettingsImplementationChanges.BaseURL = serverRunning ? "http://127.0.0.1:" + Server.HttpPort : "http://127.0.0.1:1";
            SettingsImplementationChanges.LobbyServerPort = SettingsImplementationChanges.GameServerPort = Server.TcpPort;
            Forms.Init();
            PopupNavigation.Instance.PopAllAsync();
            ModCommon.ActiveGameList.Clear();
            App = new App();
            // Gives the device the server's Busy flag to consult while it waits.
            Device.Busy = () => Server.Busy;
            Device.LoadApplication(App);
            if (serverRunning)
                Assert.True(Device.WaitFor(() => App.objMainUserViewModel.objAsyncSocketClient != null), "sign-in did not finish");
        }

        /// <summary>The newest picture of the user's pictures folder is the one the image cropper takes: writes one there, gone at the test's end with the folder if the test made it.</summary>
        protected string TakePicture(byte[] content)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.DoNotVerify);
            // The folder is remembered only if this test created it, so Dispose removes just what
            // the test added, after the pictures in it are deleted.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(picturesFolderMade = folder);
            string picture = Path.Combine(folder, "dalriria-test-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(picture, content);
            picturesTaken.Add(picture);
            return picture;
        }

        public virtual void Dispose()
        {
            picturesTaken.ForEach(File.Delete);
            if (picturesFolderMade != null)
                Directory.Delete(picturesFolderMade);
            // The keys are copied before the loop, so ActiveGameList may change while each table
            // is being closed.
            foreach (var key in ModCommon.ActiveGameList.Keys.ToList())
                MessagingCenter.Send(App, "CloseTableFromActiveList", key);
            App.objMainUserViewModel.CloseSocketConnection();
            ModCommon.UnsubscribeMessage();
            // Restores the two values UpdateAppVersionTests set before starting an app, so later
            // tests start against a server that reports version 1.0.0 and no maintenance.
            lock (Server.Data)
            {
                Server.Data["AppVersion"] = "1.0.0";
                Server.Data["IsMaintenance"] = false;
            }
        }
    }

    public class AppStartTests : AppTest
    {
        [Fact]
        public void StartShowsTheLobbyTabAndTheTableMessageSwitchesTabs()
        {
            var tabs = Assert.IsType<MainTabPage>(App.MainPage);
            Assert.IsType<MainLobby>(tabs.Children[0]);
            Assert.IsType<MultiGameTable>(tabs.Children[1]);
            Assert.Same(tabs.Children[0], tabs.CurrentPage);

            MessagingCenter.Send(App, "ShowTableGameTable", true);
            Assert.Same(tabs.Children[1], tabs.CurrentPage);
            Assert.Contains("[Tables]", Device.Show());

            MessagingCenter.Send(App, "ShowTableGameTable", false);
            Assert.Same(tabs.Children[0], tabs.CurrentPage);
        }
    }
}
