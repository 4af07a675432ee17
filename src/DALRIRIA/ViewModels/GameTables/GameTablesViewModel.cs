/*
 * Manages the socket connection behind a game table and feeds server text into command processing.
 * Incoming text goes to ObjAsyncSocketClient_CommandReceivedAsync, which splits it into lines,
 * adds them to MessageQueue and then runs ProcessAllCommands. CloseSocketConnection tears the
 * client down for good. SocketReconnectForStandUp replaces the client and sends a JOINTBL request.
 * The isCloseApplication and isStandup flags tell the Disconnected handler whether a lost
 * connection was expected. When it was not, the UI gets a network count of 0 and the table is
 * cleared.
 */
namespace DalriRia.ViewModels.GameTables
{
	using System;
	using System.Collections.Concurrent;
	using System.Linq;
	using System.Net;
	using System.Threading.Tasks;
	using DalriRia.Models;
	using DalriRia.UtilityClasses;

	/// <summary>
	/// Class For Game Tables View Model
	/// </summary>
	public partial class GameTablesViewModel : Table
	{
		#region Methods
		/// <summary>
		/// Async Network State Change
		/// </summary>
		/// <param name="NetworkCount"></param>
		/// <returns></returns>
		private Task ObjAsyncSocketClient_OnNetworkStateChange(int NetworkCount)
		{
			try
			{
				// Raises a NETWORKCOUNT command event with the count as its only string argument;
				// the Disconnected handler passes 0 here.
				UpdateGameTableAllCommands?.Invoke(new Views.GameTables.CmdEventArgs(0, "NETWORKCOUNT", new string[] { Convert.ToString(NetworkCount) }));
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error GameLobby-ObjAsyncSocketClient_OnNetworkStateChange :" + ex.Message.ToString());
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Close Socket Connection
		/// </summary>
		public void CloseSocketConnection()
		{
			// Set before teardown so that a Disconnected event raised while closing skips the
			// network-count update and the table clearing.
			this.isCloseApplication = true;
			try
			{
				if (objAsyncSocketClient != null)
				{
					objAsyncSocketClient.ObjSocket?.Disconnect(false);
					objAsyncSocketClient.ObjSocket?.Close();
					objAsyncSocketClient.ObjSocket = null;
					objAsyncSocketClient.Connected = false;
					// Detaching the handlers before dropping the reference keeps the old client
					// from calling back into this view model.
					objAsyncSocketClient.OnCommandReceived -= ObjAsyncSocketClient_CommandReceived;
					objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
					objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
					objAsyncSocketClient = null;
				}
				// TokenSource is cancelled even when no client exists; any exception up to this
				// point is only logged.
				this.TokenSource.Cancel();
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error GameTables-CloseSocketConnection " + ex.Message);
			}
		}

		/// <summary>
		/// Object Async Socket Client On Connected
		/// </summary>
		/// <param name="connected"></param>
		private void ObjAsyncSocketClient_OnConnected(bool connected)
		{
			objAsyncSocketClient.OnCommandReceived += ObjAsyncSocketClient_CommandReceived;
			objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
			objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
		}

		/// <summary>
		/// Object Async Socket Client Command Received: the handler that is added to and removed from the client
		/// </summary>
		/// <param name="command"></param>
		private async void ObjAsyncSocketClient_CommandReceived(string command)
		{
			await ObjAsyncSocketClient_CommandReceivedAsync(command);
		}

		/// <summary>
		/// Object Async Socket Client Disconnected
		/// </summary>
		/// <param name="e"></param>
		private void ObjAsyncSocketClient_Disconnected(System.Net.Sockets.SocketAsyncEventArgs e)
		{
			// Disconnects caused by closing the application or by a stand-up reconnect are
			// expected; only other disconnects report count 0 and clear the table.
			if (!isCloseApplication && !isStandup)
			{
				ObjAsyncSocketClient_OnNetworkStateChange(0);
				clearTableOnDisconnection();
			}
		}

		/// <summary>
		/// clear Table On Disconnection
		/// </summary>
		private void clearTableOnDisconnection()
		{
			try
			{

				// Sends a made-up CLEARTABLE line through the same queue as server commands; the
				// trailing newline is required because text without one is ignored.
				ObjAsyncSocketClient_CommandReceivedAsync("CLEARTABLE\n");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Socket ReConnect For StandUp
		/// </summary>
		/// <returns></returns>
		private async Task SocketReconnectForStandUp()
		{
			try
			{
				// The old socket is closed and its handlers removed before a new client replaces
				// it, so events from the old connection no longer reach this view model.
				if (objAsyncSocketClient != null)
				{
					if (objAsyncSocketClient.ObjSocket != null)
					{
						objAsyncSocketClient.ObjSocket.Disconnect(false);
						objAsyncSocketClient.ObjSocket.Close();
						objAsyncSocketClient.ObjSocket = null;
					}
					objAsyncSocketClient.Connected = false;
					objAsyncSocketClient.OnCommandReceived -= ObjAsyncSocketClient_CommandReceived;
					objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
					objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
				}

				string[] server;
				// Ordinary tables get the server from the game type; tourney tables use TourneyIP
				// and TourneyPORT. If server[0] does not parse as an IP address or server[1] as an
				// integer, the exception is logged and no join is sent.
				if (!IsTourney)
				{
					server = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(GameID));
				}
				else
				{
					server = new string[] { TourneyIP, TourneyPORT };
				}


				objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(server[0]), Convert.ToInt32(server[1]), true);
				// Handlers and the join request are set up only when the new client reports it is
				// connected; otherwise isStandup keeps its value.
				if (objAsyncSocketClient.Connected)
				{
					objAsyncSocketClient.OnCommandReceived += ObjAsyncSocketClient_CommandReceived;
					objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
					objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
					// Waits 3 seconds when reconnecting after a stand-up and does not wait
					// otherwise.
					await Task.Delay(isStandup ? 3000 : 0);
					// The listed game IDs join with email, game, table, money type, stake type,
					// max players, IP and user id. All other games send the tourney form, which
					// uses the tourney id and tourney IP instead.
					if (GameID == "1" || GameID == "13" || GameID == "2" || GameID == "14" || GameID == "3" || GameID == "6" || GameID == "18" || GameID == "19" || GameID == "20" || GameID == "21" || GameID == "23" || GameID == "24" || GameID == "25" || GameID == "26")
					{
						objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail, GameID, tableid, MoneyType, StakeType, Maxplayers, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
					}
					else
					{
						objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail, TourneyID, tableid, TourneyIP, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
					}

					// Cleared only after the join is sent, so disconnects during the reconnect are
					// still ignored.
					isStandup = false;
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error GameTables-SocketReconnectForStandUp " + ex.Message);
			}
		}

		/// <summary>
		/// Object Async Socket Client Command Received Async 
		/// </summary>
		/// <param name="strcmd"></param>
		public async Task ObjAsyncSocketClient_CommandReceivedAsync(string strcmd)
		{
			// Text without any newline is dropped, not buffered.
			if (strcmd.Contains("\n"))
			{
				try
				{
					// For example "A\r\nB\n\n" becomes "A\nB\n\n", which queues "A" and "B"; blank
					// pieces are skipped.
					strcmd = strcmd.Replace("\r", "");

					foreach (string s in strcmd.Split('\n').ToList())
					{
						if (!string.IsNullOrWhiteSpace(s))
						{
							MessageQueue.Enqueue(s);
						}
					}
					// Runs only after every line of this chunk has been queued.
					await ProcessAllCommands();
				}
				catch (Exception ex)
				{
					ModCommon.TraceLog("Error GameTables-ObjAsyncSocketClient_CommandReceivedAsync " + ex.Message);
				}
			}
		}
		#endregion

	}
}
