using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using TaxFreeServer;

namespace GripsNow.Tests.Core
{
    /// <summary>
    /// A folder holding the GripsNow client (a copy of the test output: GripsNow.exe, its libraries and the files it
    /// reads), its dll config pointed at a server stand-in started here on free loopback ports, and a Mono user trust
    /// store holding the stand-in's test certificate. Run starts the client there, as the program is started.
    /// </summary>
    public sealed class ClientRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "gripsnow-" + Guid.NewGuid().ToString("N"));
        private readonly Server server;

        public ClientRun()
        {
            Copy(AppDomain.CurrentDomain.BaseDirectory, Dir);
            string store = Path.Combine(Dir, "tfs-store.xml");
            File.Copy(Data("tfs-store.xml"), store);
            Store data = new Store(store);
            data.SetDeskConfiguration(Data("tfs-desk-1001.xml"));
            server = new Server(data, new X509Certificate2(Path.Combine(Dir, "tfs-test.pfx"), ""));
            server.Start(new IPEndPoint(IPAddress.Loopback, 0), new IPEndPoint(IPAddress.Loopback, 0));

            string config = Path.Combine(Dir, "TalviTia.GripsNow.dll.config");
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("\"sslsocketPortNum\" propertyValue=\"8443\"", "\"sslsocketPortNum\" propertyValue=\"" + server.TcpPort + "\"")
                .Replace("\"httpsPortNum\" propertyValue=\"8080\"", "\"httpsPortNum\" propertyValue=\"" + server.HttpPort + "\""));
            Exec("cert-sync", "--user gripsnownet.crt");
        }

        /// <summary>A file of this test folder in the source tree.</summary>
        public static string Data(string name, [CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        public int TcpPort { get { return server.TcpPort; } }

        public string Path_(string name)
        {
            return Path.Combine(Dir, name);
        }

        /// <summary>Runs GripsNow.exe with the arguments; returns its exit code, output in Output.</summary>
        public int Run(params string[] args)
        {
            return Exec("mono", "GripsNow.exe " + string.Join(" ", args));
        }

        public string Output { get; private set; }

        private int Exec(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Dir, "xdg");
            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                Output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        public void Dispose()
        {
            server.Stop();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
