using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.Services;
using DalriRia.Views.GameTables;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.UtilityClasses
{
    public static class ModCommon
    {
        private static readonly Random random = new Random();

        public static ObjInvokeGameTable ImplemultiTable { get; set; }

        public static bool IsPlayMoneyUser { get; set; }

        public static bool IsGameTableOpen { get; set; }

        public static bool IsIOSApproved { get; set; }

        public static string BaseURL => SettingsImplementationChanges.BaseURL;

        public static string UpdateURL => BaseURL + "/app/download";

        public static string IOSDownloadLink => BaseURL + "/app/download/ios";

        public static string CurrentVersion => typeof(ModCommon).Assembly.GetName().Version.ToString(3);

        public static string CurrentDevice => Device.RuntimePlatform;

        /// <summary>
        /// The device's own address, as the game server is told it
        /// </summary>
        public static string MyIPAddress
        {
            get
            {
                try
                {
                    return Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? IPAddress.Loopback.ToString();
                }
                catch (Exception ex)
                {
                    TraceLog("Error ModCommon-MyIPAddress " + ex.Message);
                    return IPAddress.Loopback.ToString();
                }
            }
        }

        /// <summary>
        /// The open tables, by table id ("Tournamentid-tableid" for tournament tables)
        /// </summary>
        public static Dictionary<string, object> ActiveGameList { get; } = new Dictionary<string, object>();

        public static int MaxTableOpenCount { get; set; } = 4;

        /// <summary>
        /// The game types of the game type list
        /// </summary>
        public static GameListDetails ObjGameTypeList { get; set; }

        /// <summary>
        /// The game types of the server's game type master, unless the list has its own already
        /// </summary>
        public static async Task GetGameList()
        {
            var gameTypes = await App.InstDataCache.GetReadOnlyListDataFromCache<GameTypeMasterRestResponse>(CacheKeys.GameTypeMaster);
            ObjGameTypeList = ObjGameTypeList ?? new GameListDetails { ObjGameListDetails = gameTypes.Select(g => (GameList)new GameTypeSelectableLblClass { GameTypeFullName = g.GameName, GameId = g.ID }).ToList() };
        }

        /// <summary>
        /// The player's running tournaments, offered to join (AutoPopupTournament)
        /// </summary>
        public static ObservableCollection<RunningTourneyData> RunningTourneyList { get; } = new ObservableCollection<RunningTourneyData>();

        /// <summary>
        /// The game server of a table's game type: {ip, port}
        /// </summary>
        public static string[] GetServerIPPort(ViewModels.GameTables.GameType gameType)
        {
            return new string[] { SettingsImplementationChanges.GameServerIP, SettingsImplementationChanges.GameServerPort.ToString() };
        }

        public static void TraceLog(string message)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + message);
        }

        /// <summary>
        /// The face deck the tables deal their cards from, as the theme settings chose it
        /// </summary>
        public static string FaceCard { get; private set; }

        public static void SetFaceCard()
        {
            FaceCard = SettingsImplementationChanges.CARDDECK;
        }

        public static async Task ClosePopupPage()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// The lobby shows its table-loading page
        /// </summary>
        public static Task ShowGamePageLoading()
        {
            MessagingCenter.Send((App)Application.Current, "AddGameLoadingPage");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Signing out: the pages stop listening to the app's messages
        /// </summary>
        public static void UnsubscribeMessage()
        {
            foreach (string message in new[] { "LoadValuesAfterLogin", "SetMenuOptionTabActive", "ActiveTableList", "ActiveTableListAndCount", "AddGameLoadingPage", "RemoveGameLoadingPage",
                "SETCASHGAMEPAGE", "SETTURNIESPAGE", "OpenCashierPage" })
            {
                MessagingCenter.Unsubscribe<App>(Application.Current, message);
            }
            MessagingCenter.Unsubscribe<App, bool>(Application.Current, "ShowTableGameTable");
            MessagingCenter.Unsubscribe<App, string>(Application.Current, "CloseTableFromActiveList");
            MessagingCenter.Unsubscribe<App, string>(Application.Current, "RemoveTourneyWatcherTables");
        }

        public static void ReleaseMemory(this System.Timers.Timer timer)
        {
            timer.Dispose();
        }

        public static string GetRandomString()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            lock (random)
            {
                return new string(Enumerable.Range(0, 8).Select(i => chars[random.Next(chars.Length)]).ToArray());
            }
        }
    }
}
