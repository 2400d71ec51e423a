// Stands in for the dispatch server (see StandInServer.cs): the console host.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace CylaVan.StandInServer
{
    public static class Program
    {
        /// <summary>
        /// CylaVan.StandInServer.exe [--data FILE] [--port N] [--address IP]: data.json beside the
        /// program, the port the data names (4021), 127.0.0.1. Runs until Ctrl+C or stdin closes.
        /// </summary>
        public static int Main(string[] args)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            var address = IPAddress.Loopback;
            int? port = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": file = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--address": address = IPAddress.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("usage: CylaVan.StandInServer.exe [--data FILE] [--port N] [--address IP]"); return 2;
                }
            }
            var data = DataFile.Load(file);
            using (var server = new StandInServer(data) { Log = Console.WriteLine })
            {
                server.Start(new IPEndPoint(address, port ?? data.Server.Port));
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
