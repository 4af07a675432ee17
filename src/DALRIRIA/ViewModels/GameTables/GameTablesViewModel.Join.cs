using System.Linq;
using System.Threading.Tasks;

namespace DalriRia.ViewModels.GameTables
{
    /// <summary>
    /// Joining the table, and the commands the table sends on its connection
    /// </summary>
    public partial class GameTablesViewModel
    {
        public GameTablesViewModel(object tableData) : base(tableData)
        {
        }

        /// <summary>
        /// Connects and sends JOINTBL; a table that cannot connect is cleared (CLEARTABLE)
        /// </summary>
        public async Task JoinTable()
        {
            await SocketReconnectForStandUp();
            bool connected = objAsyncSocketClient?.Connected == true;
            await ObjAsyncSocketClient_OnNetworkStateChange(connected ? 1 : 0);
            if (!connected)
            {
                clearTableOnDisconnection();
            }
        }

        /// <summary>
        /// Sends a command of the player at this table: command, nickname, table id, then its own fields
        /// </summary>
        public void SendTableCommand(string command, params string[] fields)
        {
            objAsyncSocketClient?.SendCommand.Execute(string.Join("\t", new[] { command, App.objMainUserViewModel.UserEmail, tableid }.Concat(fields)) + "\n");
        }

        /// <summary>
        /// Stands up, then joins the table again on a new connection
        /// </summary>
        public Task StandUp()
        {
            SendTableCommand("STANDUP");
            isStandup = true;
            return SocketReconnectForStandUp();
        }
    }
}
