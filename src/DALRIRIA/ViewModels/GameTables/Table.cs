using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using DalriRia.Views.GameTables;
using Microsoft.CSharp.RuntimeBinder;

namespace DalriRia.ViewModels.GameTables
{
    /// <summary>
    /// The game id of a table (1..26), as the lobby gives it
    /// </summary>
    public enum GameType
    {
    }

    /// <summary>
    /// One open table: what the lobby handed over, its own connection to the game server and the lines received on it
    /// </summary>
    public class Table : BaseGameTable, INotifyPropertyChanged
    {
        private string tableDealCard = SettingsImplementationChanges.BACKCARDNAME;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each command of the table, for the table's page
        /// </summary>
        public Action<CmdEventArgs> UpdateGameTableAllCommands;

        public bool isCloseApplication;

        public bool isStandup;

        public AsyncSocketClient objAsyncSocketClient { get; set; }

        public CancellationTokenSource TokenSource { get; } = new CancellationTokenSource();

        public ConcurrentQueue<string> MessageQueue { get; } = new ConcurrentQueue<string>();

        public bool IsTourney { get; set; }

        public string GameID { get; set; }

        public string tableid { get; set; }

        public string TableName { get; set; }

        public string MoneyType { get; set; }

        public string StakeType { get; set; }

        public string Maxplayers { get; set; }

        public string TourneyID { get; set; }

        public string TourneyIP { get; set; }

        public string TourneyPORT { get; set; }

        /// <summary>
        /// The key of the table in ModCommon.ActiveGameList: its table id, "Tournamentid-tableid" for a tournament table
        /// </summary>
        public string TableKey => IsTourney ? TourneyID + "-" + tableid : tableid;

        /// <summary>
        /// The card image the dealt cards show
        /// </summary>
        public string TableDealCard
        {
            get { return tableDealCard; }
            set { tableDealCard = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TableDealCard))); }
        }

        /// <summary>
        /// Reads the row the lobby handed over: a cash table row (GameID, TableID or tableid, MoneyType, StakeType, Maxplayers), or a tournament table (Tournamentid, tableid)
        /// </summary>
        public Table(object tableData)
        {
            tableid = Read(tableData, d => d.tableid) ?? Read(tableData, d => d.TableID);
            TourneyID = Read(tableData, d => d.Tournamentid);
            IsTourney = !string.IsNullOrEmpty(TourneyID) && TourneyID != "0";
            GameID = Read(tableData, d => d.GameID) ?? "";
            TableName = Read(tableData, d => d.TableName) ?? TableKey;
            MoneyType = Read(tableData, d => d.MoneyType);
            StakeType = Read(tableData, d => d.StakeType);
            Maxplayers = Read(tableData, d => d.Maxplayers);
            if (IsTourney)
            {
                string[] server = ModCommon.GetServerIPPort(default(GameType));
                TourneyIP = Read(tableData, d => d.TourneyIP) ?? server[0];
                TourneyPORT = Read(tableData, d => d.TourneyPORT) ?? server[1];
            }
        }

        private static string Read(object tableData, Func<dynamic, object> member)
        {
            try
            {
                object value = member(tableData);
                return value == null ? null : Convert.ToString(value);
            }
            catch (RuntimeBinderException)
            {
                return null;
            }
        }

        /// <summary>
        /// Hands each queued line on to the table as a command: its first field, and the fields after it
        /// </summary>
        public Task ProcessAllCommands()
        {
            while (MessageQueue.TryDequeue(out string line))
            {
                try
                {
                    string[] fields = line.Split('\t');
                    UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, fields[0], fields.Skip(1).ToArray()));
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error Table-ProcessAllCommands " + ex.Message);
                }
            }
            return Task.CompletedTask;
        }
    }
}
