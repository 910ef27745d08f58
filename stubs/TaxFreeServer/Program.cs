// Stand-in for the remote tax-free server: command line of the loopback replacement.
//   mono TaxFreeServer.exe --store FILE [--tcp 127.0.0.1:8443] [--http 127.0.0.1:8080]
//                          [--user NAME:PASSWORD]... [--desk DESKCONFIG.xml]... [--cert tfs-test.pfx]
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace TaxFreeServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string storePath = null;
            string cert = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tfs-test.pfx");
            IPEndPoint tcp = null, http = null;
            Store store = null;
            var users = new System.Collections.Generic.List<string>();
            var desks = new System.Collections.Generic.List<string>();
            if (args.Length % 2 != 0) return Usage();
            for (int i = 0; i < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--store": storePath = args[i + 1]; break;
                    case "--tcp": tcp = ParseEndPoint(args[i + 1]); break;
                    case "--http": http = ParseEndPoint(args[i + 1]); break;
                    case "--user": users.Add(args[i + 1]); break;
                    case "--desk": desks.Add(args[i + 1]); break;
                    case "--cert": cert = args[i + 1]; break;
                    default: return Usage();
                }
            }
            if (storePath == null || (tcp == null && http == null)) return Usage();

            store = new Store(storePath);
            foreach (string user in users)
            {
                int colon = user.IndexOf(':');
                if (colon < 1) return Usage();
                store.SetUser(user.Substring(0, colon), user.Substring(colon + 1));
            }
            foreach (string desk in desks)
            {
                store.SetDeskConfiguration(desk);
            }
            Server server = new Server(store, new X509Certificate2(cert, ""));
            server.Start(tcp, http);
            Console.WriteLine("TaxFreeServer: store {0}, TCP (SSL or plain) port {1}, HTTP(S) port {2}",
                storePath, tcp == null ? "-" : server.TcpPort.ToString(), http == null ? "-" : server.HttpPort.ToString());
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Only loopback addresses are accepted.</summary>
        private static IPEndPoint ParseEndPoint(string text)
        {
            int colon = text.LastIndexOf(':');
            IPAddress address = IPAddress.Parse(text.Substring(0, colon));
            if (!IPAddress.IsLoopback(address)) throw new ArgumentException("loopback only: " + text);
            return new IPEndPoint(address, int.Parse(text.Substring(colon + 1)));
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: TaxFreeServer.exe --store FILE [--tcp 127.0.0.1:PORT] [--http 127.0.0.1:PORT] [--user NAME:PASSWORD]... [--desk DESKCONFIG.xml]... [--cert FILE.pfx]");
            return 2;
        }
    }
}
