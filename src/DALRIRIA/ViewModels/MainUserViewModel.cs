/*
 * Holds the signed-in player's identity and chip balances, and keeps the lobby socket that pushes
 * balance, logout and admin-message lines. SignIn calls the Login web API, fills the properties
 * from the JSON reply, then opens the socket and routes its received text through the main thread
 * into LobbyCommandsReceived, which parses tab-separated lines. SetChips is shared by both paths,
 * so the shown balance follows the player's money type. SendLogout and CloseSocketConnection are
 * separate steps for leaving.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using DalriRia.Views.CommanPages;
using DalriRia.WebCall;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.ViewModels
{
    /// <summary>
    /// The signed-in player and the lobby connection
    /// </summary>
    public class MainUserViewModel : INotifyPropertyChanged
    {
        private double playerChip;

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action<string> DisplayAdminMessages;

        public int UserId { get; set; }

        private string userEmail;
        private string profileImageSource;

        /// <summary>
        /// The nickname
        /// </summary>
        public string UserEmail
        {
            get { return userEmail; }
            set { userEmail = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The player's image: a default avatar's name or an uploaded image
        /// </summary>
        public string ProfileImageSource
        {
            get { return profileImageSource; }
            set { profileImageSource = value; OnPropertyChanged(); }
        }

        public string Password { get; set; }

        /// <summary>
        /// The e-mail address
        /// </summary>
        public string UserEmailID { get; set; }

        public int SkinID { get; set; }

        public bool IsNotification { get; set; }

        public bool isBackBtnVisible { get; set; }

        public bool IsDirectLogin { get; set; }

        public bool IsLogoutLiveEventCall { get; set; }

        public AsyncSocketClient objAsyncSocketClient { get; set; }

        public double PlayerChip
        {
            get { return playerChip; }
            set
            {
                playerChip = value;
                OnPropertyChanged();
                // PlayerChipDisplay is computed from PlayerChip, so its change must be raised here
                // too or bound labels keep the old text.
                OnPropertyChanged(nameof(PlayerChipDisplay));
            }
        }

        /// <summary>
        /// Uses thousands separators, at most two decimals and the invariant culture: 1234567.5
        /// shows as "1,234,567.5" and 1000 as "1,000".
        /// </summary>
        public string PlayerChipDisplay => PlayerChip.ToString("#,0.##", CultureInfo.InvariantCulture);

        public double PlayerTourneyChips { get; set; }

        public double VIPChips { get; set; }

        /// <summary>
        /// Signs in on the server, then opens the lobby connection
        /// </summary>
        public async Task<bool> SignIn(string userName, string password)
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("Login", new { UserName = userName, Password = password });
                // An empty reply counts as a failed sign-in, with no message shown.
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                JObject player = JObject.Parse(result);
                // A reply with an Error member is logged and shown as a toast, and no property is
                // changed.
                if (player["Error"] != null)
                {
                    ModCommon.TraceLog("Error MainUserViewModel-SignIn " + (string)player["Error"]);
                    CustomToast.LongMessage((string)player["Error"]);
                    return false;
                }
                // The update or maintenance popup is pushed but sign-in goes on; a server
                // AppVersion of "2.1.0" against a current "2.0.5" shows UPDATE. When IsMaintenance
                // is false, a missing or malformed AppVersion makes Version throw, which the catch
                // turns into false.
                if ((bool)player["IsMaintenance"] || new Version((string)player["AppVersion"]) > new Version(ModCommon.CurrentVersion))
                {
                    await PopupNavigation.Instance.PushAsync(new UpdateAppVersion((bool)player["IsMaintenance"] ? "MAINTANANCE" : "UPDATE"));
                }
                // The explicit casts throw if a member is missing or of the wrong kind, so a
                // partial reply can leave some properties set before the catch returns false.
                UserId = (int)player["UserId"];
                UserEmail = (string)player["UserEmail"];
                UserEmailID = (string)player["UserEmailID"];
                ProfileImageSource = (string)player["ProfileImage"];
                Password = password;
                SkinID = (int)player["SkinID"];
                IsNotification = (bool)player["IsNotification"];
                // IsPlayMoneyUser must be set before SetChips, which reads it to choose between
                // play and real chips.
                ModCommon.IsPlayMoneyUser = (bool)player["IsPlayMoneyUser"];
                SetChips((double)player["RealChips"], (double)player["PlayChips"], (double)player["TourneyChips"], (double)player["VIPChips"]);

                // The result is the socket's Connected flag right after creation, so a refused
                // connection fails sign-in even though the web login worked. Received text goes to
                // the main thread because LobbyCommandsReceived changes bound properties and opens
                // popups.
                objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(SettingsImplementationChanges.LobbyServerIP), SettingsImplementationChanges.LobbyServerPort, true);
                objAsyncSocketClient.OnCommandReceived += (lines) => Device.BeginInvokeOnMainThread(() => LobbyCommandsReceived(lines));
                return objAsyncSocketClient.Connected;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-SignIn " + ex.Message);
                return false;
            }
        }

        private void SetChips(double realChips, double playChips, double tourneyChips, double vipChips)
        {
            PlayerTourneyChips = tourneyChips;
            VIPChips = vipChips;
            PlayerChip = ModCommon.IsPlayMoneyUser ? playChips : realChips;
        }

        /// <summary>
        /// The lobby server's lines: balances, and messages from the administrator
        /// </summary>
        private void LobbyCommandsReceived(string lines)
        {
            // One received block can hold several newline-ended lines, and empty pieces from a
            // trailing newline are dropped. Each line is tab-separated with the command first; a
            // bad line is logged and the rest still run.
            foreach (string line in lines.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    string[] fields = line.Split('\t');
                    switch (fields[0])
                    {
                        case "CREDITINFO":
                            // CREDITINFO carries real, play, tournament and VIP chips in that
                            // order, read with the invariant culture so "1500.25" parses the same
                            // under every device locale.
                            SetChips(Convert.ToDouble(fields[1], CultureInfo.InvariantCulture), Convert.ToDouble(fields[2], CultureInfo.InvariantCulture),
                                Convert.ToDouble(fields[3], CultureInfo.InvariantCulture), Convert.ToDouble(fields[4], CultureInfo.InvariantCulture));
                            break;
                        case "LOGOUT":
                        case "KICKED":
                            // Logout and kick open the same popup, which is told which one by the
                            // command name.
                            PopupNavigation.Instance.PushAsync(new LogoutPopup(fields[0]));
                            break;
                        case "ADMINMSG":
                            DisplayAdminMessages?.Invoke(fields[1]);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainUserViewModel-LobbyCommandsReceived " + ex.Message);
                }
            }
        }

        public async Task SendLogout()
        {
            // The reply is awaited but not read.
            await WebServiceCall.GetDataFromAPI("Logout", new { UserName = UserEmail });
        }

        public void CloseSocketConnection()
        {
            try
            {
                // Closing goes Disconnect, Close, then clears the socket and Connected, so a
                // second call finds nothing to close; any socket error is only logged.
                if (objAsyncSocketClient != null && objAsyncSocketClient.ObjSocket != null)
                {
                    objAsyncSocketClient.ObjSocket.Disconnect(false);
                    objAsyncSocketClient.ObjSocket.Close();
                    objAsyncSocketClient.ObjSocket = null;
                    objAsyncSocketClient.Connected = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-CloseSocketConnection " + ex.Message);
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
