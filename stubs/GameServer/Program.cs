// Stand-in for the operator's game server (not the real server): starts it and sends typed lines to its players.
using System;
using System.Threading;

namespace DalriRia.StandIns
{
    public static class Program
    {
        /// <summary>
        /// Args: --http N --tcp N (0 = a free port) --data file
        /// </summary>
        public static void Main(string[] args)
        {
            int httpPort = 5080, tcpPort = 5081;
            string dataFile = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http": httpPort = int.Parse(args[i + 1]); break;
                    case "--tcp": tcpPort = int.Parse(args[i + 1]); break;
                    case "--data": dataFile = args[i + 1]; break;
                }
            }

            var server = new GameServer(httpPort, tcpPort, dataFile);
            server.Log = Console.WriteLine;
            server.Start();
            Console.WriteLine("Game server stand-in: HTTP http://127.0.0.1:{0}/  socket 127.0.0.1:{1}", server.HttpPort, server.TcpPort);
            Console.WriteLine("Type 'push <line>' (\\t for a tab, e.g. push KICKED) to send a line to the connected players, 'table <table id> <line>' (e.g. table 101 PREPLAY\\tF,L,R\\t20) to a table's players, 'quit' to stop.");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.StartsWith("push "))
                {
                    Console.WriteLine("sent to {0} connection(s)", server.Push(line.Substring(5).Replace("\\t", "\t")));
                }
                else if (line.StartsWith("table "))
                {
                    var parts = line.Split(new[] { ' ' }, 3);
                    Console.WriteLine("sent to {0} connection(s)", parts.Length < 3 ? 0 : server.PushTable(parts[1], parts[2].Replace("\\t", "\t")));
                }
                else if (line == "quit")
                {
                    server.Stop();
                    return;
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
