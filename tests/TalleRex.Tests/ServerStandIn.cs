/*
 * Before tests run, this copies the repository's stubs/server/app_data files into a fresh temp
 * folder and adds a versione3 copy of menugino1.xml whose versione tag is changed from 2 to 3. It
 * then serves the folder with a python3 HTTP process on a free loopback port and waits for that
 * port to accept connections before putting the app_data URL in TALLEREX_APP_DATA. At process
 * exit, the server is killed and the folder is deleted.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalleRex.Tests
{
    /// <summary>
    /// Before any test: the server stand-in (python3 -m http.server on 127.0.0.1) over a copy of stubs/server,
    /// with beside it a folder "versione3" holding menugino1.xml at versione 3; TALLEREX_APP_DATA points at it.
    /// </summary>
    static class ServerStandIn
    {
        public static string Root { get; private set; } = "";

        [ModuleInitializer]
        internal static void Start()
        {
            var repo = AppContext.BaseDirectory;
            // This walks up from the test output folder to the first folder that holds
            // TalleRex.sln, which is taken as the repository root.
            while (!File.Exists(Path.Combine(repo, "TalleRex.sln")))
            {
                repo = Path.GetDirectoryName(repo)!;
            }
            Root = Directory.CreateTempSubdirectory("tallerex-server").FullName;
            var appData = Path.Combine(repo, "stubs", "server", "app_data");
            Directory.CreateDirectory(Path.Combine(Root, "app_data"));
            Directory.CreateDirectory(Path.Combine(Root, "versione3"));
            foreach (var file in Directory.GetFiles(appData))
            {
                File.Copy(file, Path.Combine(Root, "app_data", Path.GetFileName(file)));
            }
            File.WriteAllText(Path.Combine(Root, "versione3", "menugino1.xml"),
                File.ReadAllText(Path.Combine(appData, "menugino1.xml")).Replace("<versione>2</versione>", "<versione>3</versione>"));

            // Port 0 makes the OS pick a free port, and the listener is stopped right away so
            // python3 can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {Root}")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            })!;
            // The empty handlers, together with the asynchronous reads, drain the redirected
            // output so the child process does not stall on full pipes.
            server.OutputDataReceived += (_, _) => { };
            server.ErrorDataReceived += (_, _) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (_, _) =>
            {
                server.Kill();
                Directory.Delete(Root, true);
            };
            // This polls up to 100 times at 100 ms each, about 10 seconds in all, and if no
            // connection succeeds the loop simply ends.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using var probe = new TcpClient("127.0.0.1", port);
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Environment.SetEnvironmentVariable("TALLEREX_APP_DATA", $"http://127.0.0.1:{port}/app_data/");
        }
    }
}
