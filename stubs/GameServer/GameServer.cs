// Stand-in for the operator's game server (not the real server): it answers the HTTP methods and the socket
// lines that the app sends, from in-memory state seeded by GameServerData.json, on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalriRia.StandIns
{
    /// <summary>
    /// Game server stand-in: HTTP POST per method name (JSON in, JSON out) and a line socket (tab-separated fields, '\n' ended)
    /// </summary>
    public class GameServer
    {
        private readonly HttpListener httpListener = new HttpListener();
        private TcpListener tcpListener;
        private readonly List<Connection> connections = new List<Connection>();
        private readonly List<string> lines = new List<string>();
        private readonly List<string> calls = new List<string>();
        private JObject signedIn;

        /// <summary>
        /// State: seeded from the data file, changed by the calls
        /// </summary>
        public JObject Data { get; }

        public int HttpPort { get; private set; }

        public int TcpPort { get; private set; }

        public Action<string> Log { get; set; }

        /// <summary>
        /// HTTP methods by name: filter in, answer out
        /// </summary>
        public Dictionary<string, Func<JObject, JToken>> Methods { get; }

        /// <summary>
        /// Socket commands by their first field: the connection and the fields in, the answer line (or null) out
        /// </summary>
        public Dictionary<string, Func<Connection, string[], string>> Commands { get; }

        /// <summary>
        /// Socket lines received, in order
        /// </summary>
        public string[] ReceivedLines
        {
            get { lock (lines) { return lines.ToArray(); } }
        }

        /// <summary>
        /// HTTP calls received, in order, as "method\tbody"
        /// </summary>
        public string[] ReceivedCalls
        {
            get { lock (calls) { return calls.ToArray(); } }
        }

        public GameServer(int httpPort = 0, int tcpPort = 0, string dataFile = null)
        {
            Data = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "GameServerData.json")));
            HttpPort = httpPort;
            TcpPort = tcpPort;
            Methods = new Dictionary<string, Func<JObject, JToken>>
            {
                ["Login"] = Login,
                ["Logout"] = Logout,
                ["GameTypeMaster"] = filter => Data["GameTypes"],
                ["UserType"] = filter => FindPlayerById((int)filter["UserId"])?["UserType"] ?? 0,
                ["StatsGameDetail"] = StatsGameDetail,
                ["GetOtherPlayerProfile"] = GetOtherPlayerProfile,
                ["SavePlayerNote"] = SavePlayerNote,
                ["ReportPlayer"] = ReportPlayer,
                ["GetPlayerBanks"] = f => new JArray(PlayerRows("PlayerBanks", f)),
                ["GetAllBanks"] = f => Data["Banks"],
                ["GetPendingWithdrawRequest"] = f => new JArray(PlayerRows("WithdrawRequests", f)),
                ["GetWithdrawConditions"] = GetWithdrawConditions,
                ["SubmitWithdrawRequest"] = SubmitWithdrawRequest,
                ["CancelPendingRequest"] = CancelPendingRequest,
                ["GetDashboard"] = GetDashboard,
                ["GetTransactionHistory"] = f => new JArray(PlayerRows("Transactions", f).Reverse()),
                ["GetRefrenceId"] = f => PlayerRows("Transactions", f).LastOrDefault(t => (string)t["TYPE"] == "Deposit") ?? new JObject { ["Error"] = "No deposit" },
                ["ChangeEmailAddress"] = ChangeEmailAddress,
                ["RedeemVIPPoints"] = RedeemVIPPoints,
                ["AddBank"] = AddBank,
                ["UploadKYCDocument"] = UploadKYCDocument,
                ["DepositMoney"] = DepositMoney,
                ["UpdateTransaction"] = UpdateTransaction,
                ["GetTourneyLobbyData"] = GetTourneyLobbyData,
                ["GetTournamentRegStatus"] = GetTournamentRegStatus,
                ["GetTourTicketList"] = GetTourTicketList,
                ["GetTourneyInfoData"] = GetTourneyInfoData,
                ["GetRunningTourneyList"] = GetRunningTourneyList,
                ["GetRunningTourneyData"] = GetRunningTourneyData,
                ["GetNickNameChangeCount"] = GetNickNameChangeCount,
                ["ChangeNickName"] = ChangeNickName,
                ["GetFeedBackList"] = GetFeedBackList,
                ["SavePlayerAvatar"] = SavePlayerAvatar,
                ["UploadProfileImage"] = UploadProfileImage,
                ["GetLobbyTables"] = GetLobbyTables,
                ["GetActiveTables"] = GetActiveTables,
                ["GetTourneyList"] = GetTourneyList,
                ["GetRewardDetails"] = f => new JObject { ["Title"] = Data["Rewards"]["Title"], ["PageLink"] = "http://127.0.0.1:" + HttpPort + Data["Rewards"]["Page"], ["Version"] = Data["Rewards"]["Version"] },
                ["GetCareerTabData"] = GetCareerTabData,
            };
            Commands = new Dictionary<string, Func<Connection, string[], string>>
            {
                ["CREDITINFO"] = CreditInfo,
                ["REGISTERPLAYER"] = RegisterPlayer,
                ["UNREGISTERPLAYER"] = UnregisterPlayer,
                ["JOINTBL"] = JoinTable,
                ["SITOUT"] = (c, f) => Seat(c, "IAMBACKPANEL"),
                ["BACK"] = (c, f) => Seat(c, "HIDEPANEL"),
                ["SITBACK"] = (c, f) => Seat(c, "HIDEPANEL"),
                ["STANDUP"] = StandUp,
                ["CLOSETABLE"] = (c, f) => LeaveTable(c, false),
                ["JOINWAITLIST"] = JoinWaitList,
                ["UNJOINWAITLIST"] = (c, f) => { TableOf(c).WaitList.Remove(c.UserEmail); return "ACTIONPANEL\tJOINWAITLISTPANEL\n"; },
                ["REFILLPLAYMONEY"] = RefillPlayMoney,
            };
            // the seated player's answers to the table's panels: the panel goes
            foreach (string command in new[] { "POSTSB", "POSTBB", "POSTMSBB", "POSTMBBB", "SHOW", "MUCK", "ACCEPT", "REJECT" })
            {
                Commands[command] = (c, f) => "ACTIONPANEL\tHIDEPANEL\n";
            }
        }

        public void Start()
        {
            tcpListener = new TcpListener(IPAddress.Loopback, TcpPort);
            tcpListener.Start();
            TcpPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            if (HttpPort == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                HttpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            httpListener.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            httpListener.Start();
            Task.Run(AcceptHttp);
            Task.Run(AcceptTcp);
        }

        public void Stop()
        {
            httpListener.Close();
            tcpListener.Stop();
            lock (connections)
            {
                connections.ForEach(c => c.Client.Close());
                connections.Clear();
            }
        }

        /// <summary>
        /// Sends a line to the connected players (all, or those of one nickname); returns how many got it
        /// </summary>
        public int Push(string line, string userEmail = null)
        {
            if (!line.EndsWith("\n"))
            {
                line += "\n";
            }
            Connection[] targets;
            lock (connections)
            {
                targets = connections.Where(c => userEmail == null || (string)c.Player?["UserEmail"] == userEmail).ToArray();
            }
            foreach (var c in targets)
            {
                c.Send(line);
            }
            return targets.Length;
        }

        /// <summary>
        /// Sends a line to the connections that joined a table (its table id, "Tournamentid-tableid" for a tournament table); returns how many got it
        /// </summary>
        public int PushTable(string table, string line)
        {
            Connection[] targets;
            lock (connections)
            {
                targets = connections.Where(c => c.Table == table).ToArray();
            }
            foreach (var c in targets)
            {
                c.Send(line.EndsWith("\n") ? line : line + "\n");
            }
            return targets.Length;
        }

        /// <summary>
        /// Closes the connections that joined a table, as a server that goes away; returns how many
        /// </summary>
        public int DropTable(string table)
        {
            Connection[] targets;
            lock (connections)
            {
                targets = connections.Where(c => c.Table == table).ToArray();
            }
            foreach (var c in targets)
            {
                c.Client.Close();
            }
            return targets.Length;
        }

        public JObject FindPlayer(string userEmail)
        {
            // a player is found by his nickname, or by the account name he signs in with
            return Data["Players"].Children<JObject>().FirstOrDefault(p => string.Equals((string)p["UserEmail"], userEmail, StringComparison.OrdinalIgnoreCase)
                || string.Equals((string)p["UserName"], userEmail, StringComparison.OrdinalIgnoreCase));
        }

        #region HTTP methods
        /// <summary>
        /// Sign-in: {"UserName","Password"} -> the player without the password, or {"Error"}
        /// </summary>
        private JToken Login(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            if (player == null || (string)player["Password"] != (string)filter["Password"])
            {
                return new JObject { ["Error"] = "Invalid user name or password" };
            }
            // signed in again: the player's open connections are logged in elsewhere
            Push("LOGOUT", (string)player["UserEmail"]);
            player["LoggedIn"] = true;
            signedIn = player;
            var answer = (JObject)player.DeepClone();
            answer.Remove("Password");
            // the app's newest version, and whether the server is down for maintenance
            answer["AppVersion"] = Data["AppVersion"];
            answer["IsMaintenance"] = Data["IsMaintenance"];
            return answer;
        }

        /// <summary>
        /// Sign-out: {"UserName"} -> {"Result":"OK"}, or {"Error"}
        /// </summary>
        private JToken Logout(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            if (player == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            player["LoggedIn"] = false;
            if (signedIn == player)
            {
                signedIn = null;
            }
            return new JObject { ["Result"] = "OK" };
        }

        /// <summary>
        /// {"UserName"} -> how often the nickname was changed, and what the next change costs (the first is free)
        /// </summary>
        private JToken GetNickNameChangeCount(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            if (player == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            int count = (int?)player["NickNameChangeCount"] ?? 0;
            double cost = count == 0 ? 0 : (double)Data["NickNameChangeCost"];
            return new JObject
            {
                ["ChangeCount"] = count,
                ["Cost"] = cost,
                ["CostMessage"] = "You changed your nickname " + count + " time(s). " + (cost == 0 ? "This change is free." : "This change costs " + cost.ToString(CultureInfo.InvariantCulture) + " chips."),
            };
        }

        /// <summary>
        /// {"UserName","NewNickName"} -> {"UserEmail","Cost"} once renamed and charged, or {"Error"}; the player's connections get his new balance
        /// </summary>
        private JToken ChangeNickName(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            string name = (string)filter["NewNickName"] ?? "";
            var owner = FindPlayer(name);
            if (player == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            if (!System.Text.RegularExpressions.Regex.IsMatch(name, "^[a-zA-Z0-9_]{1,12}$"))
            {
                return new JObject { ["Error"] = "The nickname takes 1 to 12 letters, digits or _" };
            }
            if (owner != null && owner != player)
            {
                return new JObject { ["Error"] = "The nickname " + name + " is taken" };
            }
            double cost = (double)GetNickNameChangeCount(filter)["Cost"];
            string chips = (bool)player["IsPlayMoneyUser"] ? "PlayChips" : "RealChips";
            if ((double)player[chips] < cost)
            {
                return new JObject { ["Error"] = "Not enough chips to change the nickname" };
            }
            player[chips] = (double)player[chips] - cost;
            player["NickNameChangeCount"] = ((int?)player["NickNameChangeCount"] ?? 0) + 1;
            player["UserEmail"] = name;
            Push(string.Join("\t", "CREDITINFO", Number(player["RealChips"]), Number(player["PlayChips"]), Number(player["TourneyChips"]), Number(player["VIPChips"])), name);
            return new JObject { ["UserEmail"] = name, ["Cost"] = cost };
        }

        /// <summary>
        /// {"UserName"} -> {"ObjFeedBackList":[{"FeedbackTypeDetail","Message"}]}, the player's feedback messages
        /// </summary>
        private JToken GetFeedBackList(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            if (player == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            return new JObject { ["ObjFeedBackList"] = player["Feedbacks"] ?? new JArray() };
        }

        /// <summary>
        /// {"UserName","AvatarName"} -> {"ProfileImage"}: the player shows a default avatar
        /// </summary>
        private JToken SavePlayerAvatar(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            if (player == null || string.IsNullOrEmpty((string)filter["AvatarName"]))
            {
                return new JObject { ["Error"] = "Unknown player or avatar" };
            }
            player["ProfileImage"] = filter["AvatarName"];
            return new JObject { ["ProfileImage"] = player["ProfileImage"] };
        }

        /// <summary>
        /// {"UserName","ImageArray" (base64)} -> {"ProfileImage"}: the server keeps the uploaded image and names it
        /// </summary>
        private JToken UploadProfileImage(JObject filter)
        {
            var player = FindPlayer((string)filter["UserName"]);
            byte[] image = filter["ImageArray"]?.Type == JTokenType.String ? Convert.FromBase64String((string)filter["ImageArray"]) : null;
            if (player == null || image == null || image.Length == 0)
            {
                return new JObject { ["Error"] = "Unknown player or empty image" };
            }
            player["ProfileImageData"] = Convert.ToBase64String(image);
            player["ProfileImage"] = "ProfileImage_" + player["UserId"] + "_" + image.Length + ".jpg";
            return new JObject { ["ProfileImage"] = player["ProfileImage"] };
        }
        #endregion

        #region Cashier methods
        /// <summary>
        /// The rows of a list that belong to the player named by the filter's NickName (copies, without the nickname)
        /// </summary>
        private IEnumerable<JObject> PlayerRows(string list, JObject filter)
        {
            return Data[list].Children<JObject>().Where(r => (string)r["UserEmail"] == (string)filter["NickName"]).Select(r =>
            {
                var row = (JObject)r.DeepClone();
                row.Remove("UserEmail");
                return row;
            }).ToList();
        }

        private JObject AddRow(string list, JObject player, JObject row)
        {
            row.AddFirst(new JProperty("UserEmail", player["UserEmail"]));
            ((JArray)Data[list]).Add(row);
            return row;
        }

        private static string Now => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        private static JObject Error(string message) => new JObject { ["Error"] = message };

        /// <summary>
        /// {NickName, Amount, BankID} -> what a withdraw gives: the wager charge when the player has wagered less than the amount,
        /// the TDS on the winnings (withdrawals less deposits), or {Error} for an amount the rules refuse
        /// </summary>
        private JToken GetWithdrawConditions(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            var rules = Data["WithdrawRules"];
            double amount = (double)filter["Amount"];
            if (player == null)
                return Error("Unknown player");
            if (amount < (double)rules["MinWithdraw"])
                return Error("The smallest withdraw is " + Number(rules["MinWithdraw"]));
            if (amount > (double)player["RealChips"])
                return Error("The amount is more than your balance");
            var bank = Data["PlayerBanks"].FirstOrDefault(b => b["UserEmail"].Equals(player["UserEmail"]) && (string)b["BankID"] == (string)filter["BankID"]);
            if (bank == null || (int)bank["Status"] != 7)
                return Error("The bank account is not verified");
            double wager = (double)player["AccumWager"];
            double wagerCharge = wager >= amount ? 0 : Math.Round(amount * (double)rules["WagerChargeRate"], 2);
            double totalWithdrawal = (double)player["TotalWithdrawal"] + amount;
            double tds = Math.Round(Math.Max(0, totalWithdrawal - (double)player["TotalDeposit"]) * (double)rules["TDSRate"], 2);
            return new JObject
            {
                ["WithdrawAmount"] = amount,
                ["ActualWithdraw"] = amount - wagerCharge - tds,
                ["WagerCharge"] = wagerCharge,
                ["AccumWagere"] = wager,
                ["ExpectedVIPPoint"] = player["VIPChips"],
                ["AccumVIP"] = player["VIPChips"],
                ["TDSAmount"] = tds,
                ["TotalWithdrawal"] = totalWithdrawal,
                ["TotalDeposit"] = player["TotalDeposit"],
            };
        }

        /// <summary>
        /// {NickName, Amount, BankID, AccountNo, DocumentID, IPAddress} -> the amount leaves the balance as a pending request: {TransId, RealChips}
        /// </summary>
        private JToken SubmitWithdrawRequest(JObject filter)
        {
            var conditions = GetWithdrawConditions(filter);
            if (conditions["Error"] != null)
                return conditions;
            var player = FindPlayer((string)filter["NickName"]);
            double amount = (double)filter["Amount"];
            int requestId = Data["WithdrawRequests"].Select(r => (int)r["RequestId"]).DefaultIfEmpty(0).Max() + 1;
            string transId = "W" + (1000 + requestId);
            player["RealChips"] = (double)player["RealChips"] - amount;
            AddRow("WithdrawRequests", player, new JObject { ["RequestId"] = requestId, ["TransId"] = transId, ["WithdrawDate"] = Now, ["Amount"] = amount, ["Status"] = "Pending", ["BankID"] = filter["BankID"] });
            AddRow("Transactions", player, new JObject { ["TYPE"] = "Withdraw", ["Amount"] = amount, ["DATE"] = Now, ["REFERENCE"] = transId });
            return new JObject { ["Result"] = "OK", ["RequestId"] = requestId, ["TransId"] = transId, ["RealChips"] = player["RealChips"] };
        }

        /// <summary>
        /// {SkinId, RequestId, TransactionId, NickName, IPAddress} -> the pending request goes and its amount returns to the balance; null when there is no such request
        /// </summary>
        private JToken CancelPendingRequest(JObject filter)
        {
            var request = Data["WithdrawRequests"].Children<JObject>().FirstOrDefault(r => (string)r["UserEmail"] == (string)filter["NickName"]
                && (int)r["RequestId"] == (int)filter["RequestId"] && (string)r["TransId"] == (string)filter["TransactionId"] && (string)r["Status"] == "Pending");
            if (request == null)
                return JValue.CreateNull();
            var player = FindPlayer((string)filter["NickName"]);
            player["RealChips"] = (double)player["RealChips"] + (double)request["Amount"];
            request.Remove();
            AddRow("Transactions", player, new JObject { ["TYPE"] = "Withdraw cancelled", ["Amount"] = request["Amount"], ["DATE"] = Now, ["REFERENCE"] = request["TransId"] });
            return new JObject { ["Result"] = "OK", ["RealChips"] = player["RealChips"] };
        }

        private JToken GetDashboard(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            if (player == null)
                return Error("Unknown player");
            return new JObject
            {
                ["RealChips"] = player["RealChips"],
                ["TourneyChips"] = player["TourneyChips"],
                ["VIPChips"] = player["VIPChips"],
                ["TotalDeposit"] = player["TotalDeposit"],
                ["TotalWithdrawal"] = player["TotalWithdrawal"],
                ["PendingWithdraw"] = PlayerRows("WithdrawRequests", filter).Sum(r => (double)r["Amount"]),
                ["KYCStatus"] = player["KYCStatus"],
            };
        }

        /// <summary>
        /// {NickName, OldEmailId, NewEmailId} -> {Result}, or {Error} when the old address is not the player's or the new one is taken
        /// </summary>
        private JToken ChangeEmailAddress(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            if (player == null || (string)player["UserEmailID"] != (string)filter["OldEmailId"])
                return Error("The current e-mail address does not match");
            if (Data["Players"].Any(p => string.Equals((string)p["UserEmailID"], (string)filter["NewEmailId"], StringComparison.OrdinalIgnoreCase)))
                return Error("This e-mail address is already used");
            player["UserEmailID"] = filter["NewEmailId"];
            return new JObject { ["Result"] = "OK" };
        }

        /// <summary>
        /// {NickName} -> the VIP points become chips at the redeem rate: {Result, RealChips, VIPChips}, or {Error} below the smallest redeem
        /// </summary>
        private JToken RedeemVIPPoints(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            var rules = Data["WithdrawRules"];
            double points = (double)player["VIPChips"];
            if (points < (double)rules["MinRedeemPoints"])
                return Error("You need at least " + Number(rules["MinRedeemPoints"]) + " VIP points to redeem");
            double chips = points * (double)rules["RedeemRate"];
            player["RealChips"] = (double)player["RealChips"] + chips;
            player["VIPChips"] = 0d;
            AddRow("Transactions", player, new JObject { ["TYPE"] = "Redeem", ["Amount"] = chips, ["DATE"] = Now, ["REFERENCE"] = Number(points) + " VIP points" });
            return new JObject { ["Result"] = Number(points) + " VIP points redeemed for " + chips.ToString(CultureInfo.InvariantCulture) + " chips", ["RealChips"] = player["RealChips"], ["VIPChips"] = player["VIPChips"] };
        }

        /// <summary>
        /// {NickName, BankID, BankName, AccountNo, FirstName, LastName, DocumentName, Document} -> the account is saved unverified (status 1)
        /// </summary>
        private JToken AddBank(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            if (string.IsNullOrEmpty((string)filter["Document"]))
                return Error("The bank document is missing");
            if (Data["PlayerBanks"].Any(b => (string)b["AccountNumber"] == (string)filter["AccountNo"] && (string)b["BankID"] == (string)filter["BankID"]))
                return Error("This account is already saved");
            AddRow("PlayerBanks", player, new JObject
            {
                ["FirstName"] = filter["FirstName"], ["LastName"] = filter["LastName"], ["AccountNumber"] = filter["AccountNo"], ["BankID"] = filter["BankID"],
                ["BankName"] = filter["BankName"], ["DocumentID"] = "D" + (Data["PlayerBanks"].Count() + 1), ["DocumentName"] = filter["DocumentName"], ["Status"] = 1,
            });
            return new JObject { ["Result"] = "OK" };
        }

        /// <summary>
        /// {NickName, PANCardNumber, AdharCardNumber, FirstName, LastName, PanDocument, AdharDocument} -> {KYCStatus}, or {Error} for a malformed number
        /// </summary>
        private JToken UploadKYCDocument(JObject filter)
        {
            var player = FindPlayer((string)filter["NickName"]);
            if (!System.Text.RegularExpressions.Regex.IsMatch((string)filter["PANCardNumber"] ?? "", "^[A-Z]{5}[0-9]{4}[A-Z]$"))
                return Error("The PAN number is not valid");
            if (!System.Text.RegularExpressions.Regex.IsMatch((string)filter["AdharCardNumber"] ?? "", "^[0-9]{12}$"))
                return Error("The Aadhaar number must have 12 digits");
            player["KYC"] = new JObject { ["PANCardNumber"] = filter["PANCardNumber"], ["AdharCardNumber"] = filter["AdharCardNumber"], ["FirstName"] = filter["FirstName"], ["LastName"] = filter["LastName"] };
            player["KYCStatus"] = "Submitted";
            return new JObject { ["Result"] = "OK", ["KYCStatus"] = "Submitted" };
        }

        /// <summary>
        /// {NickName, Amount, PaymentGatewayType} -> an order at the gateway {OrderId, Amount, PaymentGatewayType, PaymentUrl};
        /// with no gateway, only the site's deposit page {PaymentUrl}
        /// </summary>
        private JToken DepositMoney(JObject filter)
        {
            double amount = (double)filter["Amount"];
            if (amount < (double)Data["WithdrawRules"]["MinDeposit"])
                return Error("The smallest deposit is " + Number(Data["WithdrawRules"]["MinDeposit"]));
            string site = "http://127.0.0.1:" + HttpPort;
            string gateway = (string)filter["PaymentGatewayType"];
            if (string.IsNullOrEmpty(gateway))
                return new JObject { ["PaymentUrl"] = site + "/app/deposit.asp?amount=" + amount.ToString(CultureInfo.InvariantCulture) };
            string orderId = "ORD" + (1001 + Data["Orders"].Count());
            var order = new JObject { ["OrderId"] = orderId, ["Amount"] = amount, ["PaymentGatewayType"] = gateway, ["PaymentUrl"] = site + "/pay/" + gateway + "?order=" + orderId,
                ["hash"] = Guid.NewGuid().ToString("N"), ["Status"] = "Open" };
            AddRow("Orders", FindPlayer((string)filter["NickName"]), order);
            return new JObject { ["OrderId"] = orderId, ["Amount"] = amount, ["PaymentGatewayType"] = gateway, ["PaymentUrl"] = order["PaymentUrl"] };
        }

        /// <summary>
        /// {OrderId, TxnId, hash} -> the gateway's payment of an open order with its hash: the amount joins the balance as a deposit; the order, or {Error}
        /// </summary>
        private JToken UpdateTransaction(JObject filter)
        {
            var order = Data["Orders"].Children<JObject>().FirstOrDefault(o => (string)o["OrderId"] == (string)filter["OrderId"]);
            if (order == null || (string)order["hash"] != (string)filter["hash"])
                return Error("Unknown order");
            if ((string)order["Status"] == "Open")
            {
                var player = FindPlayer((string)order["UserEmail"]);
                double amount = (double)order["Amount"];
                order["Status"] = "Paid";
                order["TxnId"] = filter["TxnId"];
                player["RealChips"] = (double)player["RealChips"] + amount;
                player["TotalDeposit"] = (double)player["TotalDeposit"] + amount;
                AddRow("Transactions", player, new JObject { ["TYPE"] = "Deposit", ["Amount"] = amount, ["DATE"] = Now, ["REFERENCE"] = filter["TxnId"] });
            }
            var answer = (JObject)order.DeepClone();
            answer.Remove("UserEmail");
            answer.Remove("hash");
            return answer;
        }

        /// <summary>
        /// The payment gateway's page at an order's PaymentUrl (an outside service, not rebuilt), plain text: its heading, then a "name|address" line
        /// for each way to finish it. Finished (result success or failure), the lines its script posts to the app: a payment posts
        /// "TransID|payment id|order id|hash" then "success|order id|payment id|amount|gateway|message"; a failure posts only "failure|..."
        /// </summary>
        private string GatewayPage(string gateway, string orderId, string result)
        {
            var order = Data["Orders"].Children<JObject>().FirstOrDefault(o => (string)o["OrderId"] == orderId && (string)o["PaymentGatewayType"] == gateway);
            if (order == null)
                return "Unknown order";
            string paymentId = "TXN" + orderId.Substring(3);
            string details = orderId + "|" + paymentId + "|" + Number(order["Amount"]) + "|" + gateway;
            if (result == "success")
                return "TransID|" + paymentId + "|" + orderId + "|" + order["hash"] + "\nsuccess|" + details + "|Payment successful";
            if (result == "failure")
                return "failure|" + details + "|Payment failed";
            string page = (string)order["PaymentUrl"] + "&result=";
            return gateway + ": pay " + Number(order["Amount"]) + " for order " + orderId + "\nPay|" + page + "success\nCancel payment|" + page + "failure";
        }
        #endregion

        #region Table popup methods
        public JObject FindPlayerById(int userId)
        {
            return Data["Players"].Children<JObject>().FirstOrDefault(p => (int)p["UserId"] == userId);
        }

        /// <summary>
        /// Hands played: {"GameTypeValue" (0 all), "SDateFrom", "SDateTill" (MM/dd/yyyy), "HandType" (won, lost, else all), "UserId"}
        /// -> {"UserGame": one row a player of each hand of the asker (of any player for an all-access user), its history encrypted, the hand's winner, pot and winner's cards}
        /// </summary>
        private JToken StatsGameDetail(JObject filter)
        {
            int userId = (int)filter["UserId"];
            bool allAccess = (int?)FindPlayerById(userId)?["UserType"] == 1;
            var from = DateTime.ParseExact((string)filter["SDateFrom"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
            var till = DateTime.ParseExact((string)filter["SDateTill"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
            int gameType = int.Parse((string)filter["GameTypeValue"]);
            string handType = (string)filter["HandType"];
            var rows = new JArray();
            foreach (JObject hand in Data["Hands"])
            {
                var openTime = DateTime.Today.AddDays(-(int)hand["DaysAgo"]).AddHours(12);
                var players = hand["Players"].Children<JObject>().ToList();
                bool played = players.Any(p => (int)p["UserId"] == userId);
                bool won = (int)hand["Winner"] == userId;
                if (openTime.Date < from || openTime.Date > till || (gameType != 0 && (int)hand["GameType"] != gameType) || !(played || allAccess)
                    || (handType == "won" && !won) || (handType == "lost" && (!played || won)))
                {
                    continue;
                }
                foreach (var p in players)
                {
                    string dt = openTime.ToString("yyyyMMddHHmmss");
                    rows.Add(new JObject
                    {
                        ["DT"] = dt, ["UserID"] = p["UserId"], ["History"] = EncryptHistory((string)hand["History"], (int)p["UserId"] + "|" + dt), ["GameIdCol"] = hand["GameId"],
                        ["UserName"] = p["UserName"], ["Avatar"] = p["Avatar"], ["AvatarUrl"] = p["Avatar"], ["Country"] = p["Country"], ["CountryName"] = p["Country"],
                        ["Buyin"] = hand["Buyin"], ["CL"] = hand["CL"], ["MinBet"] = hand["MinBet"], ["Blind"] = hand["Blind"], ["TableName"] = hand["TableName"], ["TableType"] = hand["TableType"], ["OpenTime"] = openTime,
                        ["WinnerName"] = players.FirstOrDefault(w => (int)w["UserId"] == (int)hand["Winner"])?["UserName"], ["PotValue"] = hand["Pot"], ["WinnerCards"] = hand["WinnerCards"]
                    });
                }
            }
            return new JObject { ["UserGame"] = rows };
        }

        /// <summary>
        /// A hand's history as the app reads it: base64 of the base64 AES (CBC, PKCS7) text, key and IV from the SHA-256 of the key
        /// </summary>
        private static string EncryptHistory(string history, string key)
        {
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                byte[] hash = System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(key));
                aes.Key = hash;
                string cipher = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(history), hash.AsSpan(0, 16), System.Security.Cryptography.PaddingMode.PKCS7));
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(cipher));
            }
        }

        /// <summary>
        /// Another player's card: {"UserId","PlayerId"} -> {"UserName","Avatar","VPIP","TotalHands","TotalGames","Note","NoteColor"} (the asker's note), or {"Error"}
        /// </summary>
        private JToken GetOtherPlayerProfile(JObject filter)
        {
            var player = FindPlayerById((int)filter["PlayerId"]);
            if (player == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            var note = FindNote((int)filter["UserId"], (int)filter["PlayerId"]);
            return new JObject
            {
                ["UserName"] = player["UserEmail"], ["Avatar"] = player["ProfileImage"], ["VPIP"] = player["Career"]["VPIP"], ["TotalHands"] = player["Career"]["TotalHands"],
                ["TotalGames"] = player["Career"]["TotalGames"], ["Note"] = note?["Note"], ["NoteColor"] = note?["NoteColor"] ?? 0
            };
        }

        private JObject FindNote(int userId, int playerId)
        {
            return Data["PlayerNotes"].Children<JObject>().FirstOrDefault(n => (int)n["UserId"] == userId && (int)n["PlayerId"] == playerId);
        }

        /// <summary>
        /// A player's note on another: {"UserId","PlayerId","Note","NoteColor"} -> {"Result":"OK"}
        /// </summary>
        private JToken SavePlayerNote(JObject filter)
        {
            FindNote((int)filter["UserId"], (int)filter["PlayerId"])?.Remove();
            ((JArray)Data["PlayerNotes"]).Add(filter);
            return new JObject { ["Result"] = "OK" };
        }

        /// <summary>
        /// A report of abuse: {"UserId","PlayerId"} -> {"Result":"OK"}, or {"Error"} for an unknown player
        /// </summary>
        private JToken ReportPlayer(JObject filter)
        {
            if (FindPlayerById((int)filter["PlayerId"]) == null)
            {
                return new JObject { ["Error"] = "Unknown player" };
            }
            ((JArray)Data["Reports"]).Add(filter);
            return new JObject { ["Result"] = "OK" };
        }

        /// <summary>
        /// Cash tables: {"GameType" ("AT" all, "TX", "OH", ...),"Seats" [sizes, none = all],"HideFullTables","HideEmptyTables"} -> {"RingGameTables"} (null when none fits)
        /// </summary>
        private JToken GetLobbyTables(JObject filter)
        {
            var seats = (filter["Seats"] as JArray ?? new JArray()).Select(v => (int)v).ToList();
            string gameType = (string)filter["GameType"] ?? "AT";
            var tables = Data["RingGameTables"].Children<JObject>().Where(t =>
                (gameType == "AT" || (string)t["GameType"] == gameType)
                && (seats.Count == 0 || seats.Contains((int)t["MaxPlayers"]))
                && !((bool?)filter["HideFullTables"] == true && t["Players"].Count() >= (int)t["MaxPlayers"])
                && !((bool?)filter["HideEmptyTables"] == true && !t["Players"].Any())).Select(RingTableRow).ToList();
            return new JObject { ["RingGameTables"] = tables.Count == 0 ? null : new JArray(tables) };
        }

        /// <summary>
        /// The cash tables the player joined (JOINTBL) and has open (no CLOSETABLE, its connection not closed): {"UserName"} -> {"RingGameTables"}
        /// </summary>
        private JToken GetActiveTables(JObject filter)
        {
            string user = (string)filter["UserName"];
            return new JObject { ["RingGameTables"] = new JArray(Data["RingGameTables"].Children<JObject>().Where(t => tables.TryGetValue((string)t["TableID"], out var table)
                && table.Joined.Contains(user, StringComparer.OrdinalIgnoreCase)).Select(RingTableRow)) };
        }

        private JObject RingTableRow(JObject t)
        {
            int seated = t["Players"].Count();
            var row = new JObject
            {
                ["TableID"] = t["TableID"], ["TableName"] = t["TableName"], ["GameID"] = t["GameID"], ["GameType"] = (string)t["GameType"], ["ColorCode"] = t["ColorCode"],
                ["Blinds"] = Number(t["SmallBlind"]) + "/" + Number(t["BigBlind"]), ["BigBlind"] = t["BigBlind"],
                ["MinMax"] = Number(t["MinBuyIn"]) + "/" + Number(t["MaxBuyIn"]), ["Max_Limit"] = t["MaxBuyIn"],
                ["Maxplayers"] = t["MaxPlayers"], ["AvlPlayers"] = seated, ["TotalPlayers"] = seated + "/" + t["MaxPlayers"], ["WaitingPlrs"] = t["Waiting"].Count(),
                ["IsPassword"] = t["Password"] != null, ["Password"] = t["Password"],
            };
            foreach (var flag in new[] { "IsBadBeatJackpot", "IsAnonymous", "IsRITTable", "IsFast", "IsTourbo", "IsBombPot" })
            {
                row[flag] = t[flag] ?? false;
            }
            return row;
        }

        /// <summary>
        /// Tournaments: {"GameType" ("AT" all, "TX" Hold'em, "OH" Omaha),"TourneyTypes" ["F" freeroll,"B" bounty; none = all]} -> {"MTTGameTables"}
        /// </summary>
        private JToken GetTourneyList(JObject filter)
        {
            string gameType = (string)filter["GameType"] ?? "AT";
            var types = (filter["TourneyTypes"] as JArray ?? new JArray()).Select(v => (string)v).ToList();
            return new JObject
            {
                ["MTTGameTables"] = new JArray(Data["Tournaments"].Children<JObject>()
                    .Where(t => gameType == "AT" || (gameType == "OH") == ((string)t["GameType"]).StartsWith("Omaha"))
                    .Where(t => types.Count == 0 || types.Contains("F") && (string)t["IsFreeRoll"] == "Y" || types.Contains("B") && (bool)t["IsBounty"])
                    .Select(t => new JObject
                    {
                        ["TourID"] = t["Tournamentid"], ["TourName"] = t["TourName"], ["Players"] = t["Players"].Count().ToString(), ["ShowGameType"] = t["GameTypeImage"],
                        ["IsBounty"] = t["IsBounty"], ["WinningAmt"] = PrizePool(t), ["BuyInPts"] = t["BuyIn"], ["Status"] = t["Status"],
                    }))
            };
        }

        /// <summary>
        /// The player's sessions of a game type between two dates ("MM/dd/yyyy"), their daily balance and statistics in per cent
        /// </summary>
        private JToken GetCareerTabData(JObject filter)
        {
            var from = DateTime.ParseExact((string)filter["RptStartDate"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
            var to = DateTime.ParseExact((string)filter["RptEndDate"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
            var sessions = Data["CareerSessions"].Children<JObject>()
                .Where(c => string.Equals((string)c["UserEmail"], (string)filter["UserName"], StringComparison.OrdinalIgnoreCase)
                    && (string)c["MainType"] == (string)filter["FilterMainType"] && (string)c["SubType"] == (string)filter["FilterSubType"])
                .Select(c => new { Session = c, Date = DateTime.Today.AddDays(-(int)c["DaysAgo"]) })
                .Where(c => c.Date >= from && c.Date <= to).OrderBy(c => c.Date).ToList();
            double Sum(string name) => sessions.Sum(c => (double)c.Session[name]);
            double Percent(double part, double whole) => whole == 0 ? 0 : Math.Round(part * 100 / whole, 2);
            string Day(DateTime date) => date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            double hands = Sum("Hands");
            return new JObject
            {
                ["CareerClubGameList"] = new JArray(sessions.Select(c => new JObject { ["StartDate"] = Day(c.Date), ["Sessionid"] = c.Session["Sessionid"], ["HandsCount"] = c.Session["Hands"], ["Balance"] = c.Session["Balance"] })),
                ["CareerGraphDataList"] = new JArray(sessions.GroupBy(c => Day(c.Date)).Select(g => new JObject { ["Date"] = g.Key, ["Balance"] = g.Sum(c => (double)c.Session["Balance"]) })),
                ["VPIP"] = Percent(Sum("VPIP"), hands), ["PFR"] = Percent(Sum("PFR"), hands), ["WTSD"] = Percent(Sum("WTSD"), hands),
                ["WSSD"] = Percent(Sum("WSSD"), Sum("WTSD")), ["BET3"] = Percent(Sum("BET3"), hands), ["CBET"] = Percent(Sum("CBET"), hands),
            };
        }
        #endregion

        #region Socket commands
        /// <summary>
        /// CREDITINFO -> CREDITINFO\treal chips\tplay chips\ttourney chips\tVIP chips
        /// </summary>
        private string CreditInfo(Connection connection, string[] fields)
        {
            var p = connection.Player;
            if (p == null)
            {
                return null;
            }
            return string.Join("\t", "CREDITINFO", Number(p["RealChips"]), Number(p["PlayChips"]), Number(p["TourneyChips"]), Number(p["VIPChips"])) + "\n";
        }

        /// <summary>
        /// The players who joined it and have it open, the seats, the players who stood up and the wait list of each table joined
        /// </summary>
        private class TableState
        {
            public int MaxPlayers = int.MaxValue;
            public readonly List<string> Joined = new List<string>(), Seated = new List<string>(), StoodUp = new List<string>(), WaitList = new List<string>();
        }

        private readonly Dictionary<string, TableState> tables = new Dictionary<string, TableState>();

        private TableState TableOf(Connection connection)
        {
            if (!tables.TryGetValue(connection.Table ?? "", out var table))
            {
                tables[connection.Table ?? ""] = table = new TableState();
            }
            return table;
        }

        /// <summary>
        /// The player's other open connections on this connection's table (the caller holds the connections' lock)
        /// </summary>
        private IEnumerable<Connection> OtherConnectionsAtTable(Connection connection)
        {
            return connections.Where(c => c != connection && c.Table == connection.Table && c.UserEmail == connection.UserEmail);
        }

        /// <summary>
        /// JOINTBL\tnick\tgame id\ttable id\tmoney\tstake\tmax players\tip\tuser id (cash table), JOINTBL\tnick\ttourney id\ttable id\tip\tip\tuser id (tournament):
        /// joins the table; a cash table seats the player if a seat is free (ACTIONPANEL POSTBBBLINDPANEL) or offers the wait list; one who stood up there watches (SITBACKPANEL)
        /// </summary>
        private string JoinTable(Connection connection, string[] fields)
        {
            bool ring = fields.Length > 8;
            connection.Table = ring ? fields[3] : fields[2] + "-" + fields[3];
            var table = TableOf(connection);
            if (!ring)
            {
                return null;
            }
            table.MaxPlayers = int.TryParse(fields[6], out int max) ? max : table.MaxPlayers;
            if (!table.Joined.Contains(connection.UserEmail))
            {
                table.Joined.Add(connection.UserEmail);
            }
            if (table.StoodUp.Contains(connection.UserEmail))
            {
                return "ACTIONPANEL\tSITBACKPANEL\n";
            }
            return Seat(connection, "POSTBBBLINDPANEL");
        }

        /// <summary>
        /// Seats the player if he is seated or a seat is free, and answers with the panel; else the wait list panel
        /// </summary>
        private string Seat(Connection connection, string panel)
        {
            var table = TableOf(connection);
            if (!table.Seated.Contains(connection.UserEmail))
            {
                if (table.Seated.Count >= table.MaxPlayers)
                {
                    return "ACTIONPANEL\tJOINWAITLISTPANEL\n";
                }
                table.Seated.Add(connection.UserEmail);
                table.StoodUp.Remove(connection.UserEmail);
                table.WaitList.Remove(connection.UserEmail);
            }
            return "ACTIONPANEL\t" + panel + "\n";
        }

        /// <summary>
        /// STANDUP\tnick\ttable id: the player stands up and watches; the app joins again on a new connection, and one whose JOINTBL was read first is told (SITBACKPANEL)
        /// </summary>
        private string StandUp(Connection connection, string[] fields)
        {
            LeaveTable(connection, true);
            lock (connections)
            {
                OtherConnectionsAtTable(connection).ToList().ForEach(c => c.Send("ACTIONPANEL\tSITBACKPANEL\n"));
            }
            return null;
        }

        private string LeaveTable(Connection connection, bool watch)
        {
            var table = TableOf(connection);
            table.Seated.Remove(connection.UserEmail);
            table.WaitList.Remove(connection.UserEmail);
            table.StoodUp.Remove(connection.UserEmail);
            if (watch)
            {
                table.StoodUp.Add(connection.UserEmail);
            }
            else
            {
                table.Joined.Remove(connection.UserEmail);
            }
            return null;
        }

        /// <summary>
        /// REFILLPLAYMONEY\tnickname\tskin: the player's play chips back to the refill amount (no answer; CREDITINFO shows them)
        /// </summary>
        private string RefillPlayMoney(Connection connection, string[] fields)
        {
            if (connection.Player != null)
            {
                connection.Player["PlayChips"] = Data["PlayMoneyRefill"];
            }
            return null;
        }

        /// <summary>
        /// JOINWAITLIST -> ACTIONPANEL\tWAITRANKPANEL\tthe player's place on the list
        /// </summary>
        private string JoinWaitList(Connection connection, string[] fields)
        {
            var waitList = TableOf(connection).WaitList;
            if (!waitList.Contains(connection.UserEmail))
            {
                waitList.Add(connection.UserEmail);
            }
            return "ACTIONPANEL\tWAITRANKPANEL\t" + (waitList.IndexOf(connection.UserEmail) + 1) + "\n";
        }

        private static string Number(JToken value)
        {
            return ((double)value).ToString(CultureInfo.InvariantCulture);
        }

        private static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region Tournaments
        public JObject FindTournament(object tourId)
        {
            return Data["Tournaments"].Children<JObject>().FirstOrDefault(t => (string)t["Tournamentid"] == Convert.ToString(tourId));
        }

        private static JObject FindRegistration(JObject tournament, string userEmail)
        {
            return tournament["Players"].Children<JObject>().FirstOrDefault(r => string.Equals((string)r["UserEmail"], userEmail, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// "fee-rake" buy-in: {fee, rake}; a freeroll costs nothing
        /// </summary>
        private static double[] BuyIn(JObject tournament)
        {
            var parts = ((string)tournament["BuyIn"]).Split('-');
            return parts.Length == 2 ? new[] { double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture) } : new[] { 0d, 0d };
        }

        private static double PrizePool(JObject t)
        {
            return Math.Max((double)t["Guarantee"], BuyIn(t)[0] * t["Players"].Count());
        }

        /// <summary>
        /// A table of a running tournament: its seated players, as the lobby lists it and the table opens it
        /// </summary>
        private JObject TableRow(JObject t, int tableId, string userEmail)
        {
            var seated = t["Players"].Children<JObject>().Where(r => (int)r["TableId"] == tableId).ToList();
            return new JObject
            {
                ["Tournamentid"] = t["Tournamentid"], ["tableid"] = tableId, ["TourneyID"] = t["Tournamentid"], ["IsTourney"] = true, ["GameID"] = t["GameID"],
                ["TourneyIP"] = "127.0.0.1", ["TourneyPORT"] = TcpPort.ToString(), ["TableID"] = tableId, ["Cnt"] = seated.Count,
                ["TTChips"] = Number(seated.Sum(r => (double)r["Chips"])), ["CurrentLevel"] = t["CurrentLevel"],
                ["IsPlayerSeated"] = seated.Any(r => string.Equals((string)r["UserEmail"], userEmail, StringComparison.OrdinalIgnoreCase)),
            };
        }

        /// <summary>
        /// {"TourId","UserEmail"} -> {"Tournament", "IsRegistered", "Tables", "Players" (by chips, with rank and payout)}
        /// </summary>
        private JToken GetTourneyLobbyData(JObject filter)
        {
            var t = FindTournament(filter["TourId"]);
            if (t == null)
            {
                return new JObject { ["Error"] = "Unknown tournament" };
            }
            var info = new JObject();
            foreach (var key in new[] { "Tournamentid", "TourName", "Status", "BuyIn", "IsFreeRoll", "TourneyChips", "VipPoints", "IsAllowRegWithTournyChip", "IsAllowRegWithVIPPoints", "AcceptTicket", "GenericTicket", "SpecificTicket", "IsBounty" })
            {
                info[key] = t[key];
            }
            var players = t["Players"].Children<JObject>().OrderByDescending(r => (double)r["Chips"]).ToList();
            var payouts = t["Payouts"].Select(p => (double)p).ToList();
            return new JObject
            {
                ["Tournament"] = info,
                ["IsRegistered"] = FindRegistration(t, (string)filter["UserEmail"]) != null,
                ["Tables"] = new JArray(players.Select(r => (int)r["TableId"]).Where(id => id > 0).Distinct().OrderBy(id => id).Select(id => TableRow(t, id, (string)filter["UserEmail"]))),
                ["Players"] = new JArray(players.Select((r, i) => new JObject
                {
                    ["Players"] = r["UserEmail"], ["Chips"] = r["Chips"], ["Sr"] = i + 1,
                    ["ShowTableId"] = (int)r["TableId"] > 0 ? r["TableId"].ToString() : "-",
                    ["TicketPayout"] = Number(i < payouts.Count ? PrizePool(t) * payouts[i] / 100 : 0),
                    ["Bounty"] = t["BountyFee"], ["IsBounty"] = t["IsBounty"], ["ProfileImageURL"] = "",
                })),
            };
        }

        /// <summary>
        /// {"TourId","UserEmail"} -> {"REGALWD" (Y: not registered yet), "MinLimit", the bounty: type, fee, pool (fee x players), per player, description}
        /// </summary>
        private JToken GetTournamentRegStatus(JObject filter)
        {
            var t = FindTournament(filter["TourId"]);
            if (t == null)
            {
                return new JObject { ["Error"] = "Unknown tournament" };
            }
            return new JObject
            {
                ["REGALWD"] = FindRegistration(t, (string)filter["UserEmail"]) == null ? "Y" : "N",
                ["MinLimit"] = t["MinLimit"],
                ["BountyType"] = t["BountyType"],
                ["BountyFee"] = Number(t["BountyFee"]),
                ["BountyPool"] = Number((double)t["BountyFee"] * t["Players"].Count()),
                ["BountyPlayer"] = Number(t["BountyFee"]),
                ["BountyDesc"] = t["BountyDesc"],
            };
        }

        private static bool TicketFits(JObject ticket, JObject t)
        {
            int tourId = (int)ticket["TourId"];
            return ((string)t["SpecificTicket"] == "Y" && tourId == (int)t["Tournamentid"]) || ((string)t["GenericTicket"] == "Y" && tourId == 0);
        }

        /// <summary>
        /// {"TourId","UserEmail"} -> the player's tickets this tournament takes: [{"TicketNo": "number | name"}]
        /// </summary>
        private JToken GetTourTicketList(JObject filter)
        {
            var t = FindTournament(filter["TourId"]);
            var player = FindPlayer((string)filter["UserEmail"]);
            if (t == null || player == null)
            {
                return new JArray();
            }
            return new JArray(player["Tickets"].Children<JObject>().Where(k => TicketFits(k, t)).Select(k => new JObject { ["TicketNo"] = k["TicketNo"] + " | " + k["Name"] }));
        }

        /// <summary>
        /// {"TourId"} -> the tournament's information: game, limit, times, levels, places paid, prize pool, highest and average stack
        /// </summary>
        private JToken GetTourneyInfoData(JObject filter)
        {
            var t = FindTournament(filter["TourId"]);
            if (t == null)
            {
                return new JObject { ["Error"] = "Unknown tournament" };
            }
            var stacks = t["Players"].Select(r => (double)r["Chips"]).Where(c => c > 0).ToList();
            return new JObject
            {
                ["Gametype"] = t["GameType"], ["Limit"] = t["Limit"], ["MoveTime"] = t["MoveTime"], ["BonusTime"] = t["BonusTime"],
                ["CurrentLevel"] = t["CurrentLevel"], ["NextLevel"] = t["NextLevel"], ["CurrentPlacesPaid"] = t["Payouts"].Count().ToString(),
                ["TotalPrize"] = Number(PrizePool(t)), ["LargestStack"] = Number(stacks.DefaultIfEmpty(0).Max()), ["AverageStack"] = Number(stacks.Count == 0 ? 0 : Math.Round(stacks.Average())),
            };
        }

        /// <summary>
        /// {"UserEmail"} -> the running tournaments where the player still has chips
        /// </summary>
        private JToken GetRunningTourneyList(JObject filter)
        {
            return new JArray(Data["Tournaments"].Children<JObject>()
                .Where(t => (string)t["Status"] == "Running" && FindRegistration(t, (string)filter["UserEmail"]) is JObject r && (double)r["Chips"] > 0)
                .Select(t => new JObject { ["TournamentId"] = t["Tournamentid"], ["TournamentName"] = t["TourName"], ["TournamentGameType"] = t["GameTypeImage"] }));
        }

        /// <summary>
        /// {"TourId","UserEmail"} -> the table where the player sits in that running tournament, or {"Error"}
        /// </summary>
        private JToken GetRunningTourneyData(JObject filter)
        {
            var t = FindTournament(filter["TourId"]);
            var r = t == null ? null : FindRegistration(t, (string)filter["UserEmail"]);
            if (r == null || (int)r["TableId"] == 0)
            {
                return new JObject { ["Error"] = "Not seated in this tournament" };
            }
            return TableRow(t, (int)r["TableId"], (string)filter["UserEmail"]);
        }

        /// <summary>
        /// REGISTERPLAYER\ttour id\tnickname\tticket\tR\tip\tmode (O freeroll, RM cash, TC tournament chips, VP VIP points, TK ticket)\tdevice:
        /// takes the fee from that balance (or the ticket) and registers the player; no answer
        /// </summary>
        private string RegisterPlayer(Connection connection, string[] fields)
        {
            var t = FindTournament(fields[1]);
            var player = FindPlayer(fields[2]);
            if (t == null || player == null || FindRegistration(t, fields[2]) != null)
            {
                return null;
            }
            string balance = null;
            double paid = 0;
            JObject ticket = null;
            switch (fields[6])
            {
                case "O":
                    if ((string)t["IsFreeRoll"] != "Y")
                        return null;
                    break;
                case "RM":
                    balance = (bool)player["IsPlayMoneyUser"] ? "PlayChips" : "RealChips";
                    paid = BuyIn(t).Sum();
                    break;
                case "TC":
                    balance = (bool)t["IsAllowRegWithTournyChip"] ? "TourneyChips" : null;
                    paid = (double)t["TourneyChips"];
                    break;
                case "VP":
                    balance = (bool)t["IsAllowRegWithVIPPoints"] ? "VIPChips" : null;
                    paid = (double)t["VipPoints"];
                    break;
                case "TK":
                    ticket = player["Tickets"].Children<JObject>().FirstOrDefault(k => (string)k["TicketNo"] == fields[3] && TicketFits(k, t));
                    if (ticket == null)
                        return null;
                    ticket.Remove();
                    break;
                default:
                    return null;
            }
            if (fields[6] != "O" && fields[6] != "TK")
            {
                if (balance == null || (double)player[balance] < paid)
                    return null;
                player[balance] = (double)player[balance] - paid;
            }
            ((JArray)t["Players"]).Add(new JObject { ["UserEmail"] = player["UserEmail"], ["Chips"] = t["StartChips"], ["TableId"] = 0, ["Balance"] = balance, ["Paid"] = paid, ["Ticket"] = ticket });
            return null;
        }

        /// <summary>
        /// UNREGISTERPLAYER\ttour id\tM: before the start, the connection's player leaves and gets his fee (or ticket) back; no answer
        /// </summary>
        private string UnregisterPlayer(Connection connection, string[] fields)
        {
            var t = FindTournament(fields[1]);
            var player = connection.Player;
            var r = t == null || player == null ? null : FindRegistration(t, (string)player["UserEmail"]);
            if (r == null || (string)t["Status"] != "Registering")
            {
                return null;
            }
            if ((string)r["Balance"] != null)
            {
                player[(string)r["Balance"]] = (double)player[(string)r["Balance"]] + (double)r["Paid"];
            }
            if (r["Ticket"]?.Type == JTokenType.Object)
            {
                ((JArray)player["Tickets"]).Add(r["Ticket"]);
            }
            r.Remove();
            return null;
        }
        #endregion

        private async Task AcceptHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await httpListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Interlocked.Increment(ref busy);
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string answer;
            try
            {
                string method = context.Request.Url.AbsolutePath.Trim('/');
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (calls)
                {
                    calls.Add(method + "\t" + body);
                }
                Log?.Invoke("<< " + method + " " + body);
                if (method.StartsWith("pay/"))
                {
                    lock (Data)
                    {
                        answer = GatewayPage(method.Substring(4), context.Request.QueryString["order"], context.Request.QueryString["result"]);
                    }
                }
                else if (Methods.TryGetValue(method, out var handler))
                {
                    var filter = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                    lock (Data)
                    {
                        answer = handler(filter).ToString(Formatting.None);
                    }
                }
                else
                {
                    context.Response.StatusCode = 404;
                    answer = new JObject { ["Error"] = "Unknown method " + method }.ToString(Formatting.None);
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                answer = new JObject { ["Error"] = ex.Message }.ToString(Formatting.None);
            }
            Log?.Invoke(">> " + answer);
            var bytes = Encoding.UTF8.GetBytes(answer);
            try
            {
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            finally
            {
                Interlocked.Decrement(ref busy);
            }
        }

        private int busy;

        /// <summary>
        /// Whether a call or a line is in hand (received and not yet answered)
        /// </summary>
        public bool Busy => Volatile.Read(ref busy) > 0;

        private async Task AcceptTcp()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await tcpListener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var connection = new Connection(client) { Player = signedIn };
                lock (connections)
                {
                    connections.Add(connection);
                }
                // a blocking reader per connection, on its own thread (not the pool's)
                new Thread(() => Read(connection)) { IsBackground = true }.Start();
            }
        }

        private void Read(Connection connection)
        {
            try
            {
                var reader = new StreamReader(connection.Client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Interlocked.Increment(ref busy);
                    try
                    {
                        lock (lines)
                        {
                            lines.Add(line);
                        }
                        Log?.Invoke("<< " + line.Replace("\t", "\\t"));
                        var fields = line.Split('\t');
                        string answer = null;
                        lock (Data)
                        {
                            // a line naming a known player (JOINTBL, REFILLPLAYMONEY ...) ties the connection to him
                            if (fields.Length > 1 && FindPlayer(fields[1]) != null)
                            {
                                connection.Player = FindPlayer(fields[1]);
                            }
                            if (Commands.TryGetValue(fields[0], out var handler))
                            {
                                answer = handler(connection, fields);
                            }
                        }
                        if (answer != null)
                        {
                            Log?.Invoke(">> " + answer.TrimEnd('\n').Replace("\t", "\\t"));
                            connection.Send(answer);
                        }
                    }
                    finally
                    {
                        Interlocked.Decrement(ref busy);
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (Data)
            {
                lock (connections)
                {
                    connections.Remove(connection);
                    // the table connection is the join: its player leaves the table when no other connection of his has it open
                    if (connection.Table != null && !OtherConnectionsAtTable(connection).Any())
                    {
                        TableOf(connection).Joined.Remove(connection.UserEmail);
                    }
                }
            }
            connection.Client.Close();
        }

        /// <summary>
        /// One socket connection and the player it belongs to
        /// </summary>
        public class Connection
        {
            public Connection(TcpClient client)
            {
                Client = client;
            }

            public TcpClient Client { get; }

            public JObject Player { get; set; }

            public string UserEmail => (string)Player?["UserEmail"];

            /// <summary>
            /// The table joined on this connection
            /// </summary>
            public string Table { get; set; }

            public void Send(string line)
            {
                try
                {
                    var bytes = Encoding.UTF8.GetBytes(line);
                    lock (this)
                    {
                        Client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
