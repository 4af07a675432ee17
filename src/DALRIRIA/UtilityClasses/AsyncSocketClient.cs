/*
 * Keeps a TCP connection to a game server, sending commands and handing out received text in whole
 * lines. The constructor connects synchronously, then starts a loop of asynchronous reads that
 * reuse one 8192-byte buffer. Received handles each completed read, whether it is called from the
 * Completed event or directly when ReceiveAsync finishes at once. Decoded text builds up in
 * pending until a newline has arrived and a handler is subscribed. A failed read, a read of zero
 * bytes or an exception ends the loop, clears Connected and raises OnDisconnected.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Input;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// Line socket to a game server: tab-separated fields, each line ended by '\n'
    /// </summary>
    public class AsyncSocketClient
    {
        /// <summary>
        /// The decoder keeps its state between reads, so a UTF-8 character split across two reads
        /// is still decoded as one character.
        /// </summary>
        private readonly Decoder decoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// Holds text not yet handed out: the part after the last newline, or all of it while
        /// OnCommandReceived has no handler.
        /// </summary>
        private readonly StringBuilder pending = new StringBuilder();

        public event Action<string> OnCommandReceived;

        public event Action<SocketAsyncEventArgs> OnDisconnected;

        public event Action<bool> OnConnected;

        public bool Connected { get; set; }

        public Socket ObjSocket { get; set; }

        public ICommand SendCommand { get; }

        /// <summary>
        /// Connects at once; Connected tells whether it did
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        /// <param name="noDelay">send each command at once</param>
        public AsyncSocketClient(IPAddress ipAddress, int port, bool noDelay)
        {
            // Built before connecting, so the command exists even when the connection fails; Send
            // then does nothing because Connected is false.
            SendCommand = new SocketCommand(Send);
            try
            {
                ObjSocket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = noDelay };
                ObjSocket.Connect(ipAddress, port);
                Connected = true;
                var args = new SocketAsyncEventArgs();
                // The same buffer serves every read, and each read overwrites it, so Received
                // decodes the bytes before it starts the next read.
                args.SetBuffer(new byte[8192], 0, 8192);
                args.Completed += (sender, e) => Received(e);
                Receive(ObjSocket, args);
            }
            catch (Exception ex)
            {
                Connected = false;
                ObjSocket?.Close();
                ObjSocket = null;
                ModCommon.TraceLog("Error AsyncSocketClient-AsyncSocketClient " + ex.Message);
            }
            OnConnected?.Invoke(Connected);
        }

        /// <summary>
        /// Sends the command as is
        /// </summary>
        /// <param name="command"></param>
        private void Send(object command)
        {
            try
            {
                if (Connected && ObjSocket != null)
                {
                    // Convert.ToString of a null command gives an empty string, so nothing is
                    // sent.
                    ObjSocket.Send(Encoding.UTF8.GetBytes(Convert.ToString(command)));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-Send " + ex.Message);
            }
        }

        private void Receive(Socket socket, SocketAsyncEventArgs args)
        {
            args.UserToken = socket;
            // ReceiveAsync returns false when the read completed at once; Completed is not raised
            // then, so Received is called here.
            if (!socket.ReceiveAsync(args))
            {
                Received(args);
            }
        }

        /// <summary>
        /// Raises OnCommandReceived with the whole lines received so far, keeps the rest for the next read
        /// (all of it while nothing listens yet, as receiving starts before the caller subscribes)
        /// </summary>
        /// <param name="args"></param>
        private void Received(SocketAsyncEventArgs args)
        {
            try
            {
                // Zero bytes means the server closed the connection. Reads that complete at once
                // are handled by this loop rather than by recursion.
                while (args.SocketError == SocketError.Success && args.BytesTransferred > 0)
                {
                    var chars = new char[decoder.GetCharCount(args.Buffer, 0, args.BytesTransferred)];
                    decoder.GetChars(args.Buffer, 0, args.BytesTransferred, chars, 0);
                    pending.Append(chars);
                    string text = pending.ToString();
                    // For example, pending "A\tB\nC" gives end 3: the handler gets "A\tB\n" and
                    // pending keeps "C". One call can carry several lines.
                    int end = text.LastIndexOf('\n');
                    if (end >= 0 && OnCommandReceived != null)
                    {
                        pending.Remove(0, end + 1);
                        OnCommandReceived?.Invoke(text.Substring(0, end + 1));
                    }
                    var socket = (Socket)args.UserToken;
                    // True means Completed will call Received later, so this call returns; false
                    // means data is already there and the loop goes on.
                    if (socket.ReceiveAsync(args))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-Received " + ex.Message);
            }
            Connected = false;
            OnDisconnected?.Invoke(args);
        }

        /// <summary>
        /// ICommand that sends its parameter
        /// </summary>
        private class SocketCommand : ICommand
        {
            private readonly Action<object> execute;

            public SocketCommand(Action<object> execute)
            {
                this.execute = execute;
            }

            /// <summary>
            /// Never raised, since CanExecute is always true.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                execute(parameter);
            }
        }
    }
}
