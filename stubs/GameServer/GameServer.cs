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
                ["GetNickNameChangeCount"] = GetNickNameChangeCount,
                ["ChangeNickName"] = ChangeNickName,
                ["GetFeedBackList"] = GetFeedBackList,
                ["SavePlayerAvatar"] = SavePlayerAvatar,
                ["UploadProfileImage"] = UploadProfileImage,
            };
            Commands = new Dictionary<string, Func<Connection, string[], string>>
            {
                ["CREDITINFO"] = CreditInfo,
            };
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

        private static string Number(JToken value)
        {
            return ((double)value).ToString(CultureInfo.InvariantCulture);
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
                if (Methods.TryGetValue(method, out var handler))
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
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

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
                _ = Task.Run(() => Read(connection));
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
            }
            catch (Exception)
            {
            }
            lock (connections)
            {
                connections.Remove(connection);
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
