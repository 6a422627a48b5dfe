using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Melvano.Tests
{
    /// <summary>
    /// The tablet app as a user starts it: the UWP host stand-in in its own process, with a fresh
    /// LocalState folder, page messages written on its input and what it prints read back.
    /// </summary>
    public sealed class TabletHost : IDisposable
    {
        public static readonly string Root = FindRoot();
        public static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:9696/api/") };

        public readonly string LocalState;
        public readonly List<string> Lines = new List<string>();
        private readonly BlockingCollection<string> incoming = new BlockingCollection<string>();
        private readonly Process process;

        /// <param name="xvfb">started under `xvfb-run -a`, for the desktop process's window</param>
        /// <param name="folder">the name of the LocalState folder</param>
        public TabletHost(Dictionary<string, string> environment = null, bool xvfb = false, string folder = "LocalState")
        {
            LocalState = Directory.CreateTempSubdirectory("melvano-").FullName + "/" + folder;
            Directory.CreateDirectory(LocalState);
            string dll = Root + "/stubs/UwpHost/bin/" + Configuration + "/net10.0/UwpHost.dll";
            var start = new ProcessStartInfo(xvfb ? "xvfb-run" : "dotnet", xvfb ? "-a dotnet \"" + dll + "\"" : dll)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = LocalState
            };
            start.Environment["MELVANO_LOCALSTATE"] = LocalState;
            foreach (var pair in environment ?? new Dictionary<string, string>())
            {
                start.Environment[pair.Key] = pair.Value;
            }
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) incoming.Add(e.Data); };
            process.BeginOutputReadLine();
            WaitFor("navigate: ");
            WaitForServer();
        }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// The next printed line that contains the text; fails after the timeout
        /// </summary>
        public string WaitFor(string text, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (incoming.TryTake(out string line, Math.Max(0, (int)(until - DateTime.Now).TotalMilliseconds)))
            {
                Lines.Add(line);
                if (line.Contains(text))
                {
                    return line;
                }
            }
            throw new TimeoutException("no line with '" + text + "' in:\n" + string.Join("\n", Lines));
        }

        /// <summary>
        /// Sends the page's start-up message, as the web page always does first
        /// </summary>
        public string StartUp()
        {
            Send("{\"Method\":\"AppStartUpSent\"}");
            return WaitFor("AppStartUpReceived");
        }

        public bool Exited(int seconds) => process.WaitForExit(seconds * 1000);

        public static string Post(string path, string json)
        {
            return Http.PostAsync(path, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        public static string Get(string path) => Http.GetStringAsync(path).Result;

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on now, for a server a test starts
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForServer()
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    Get("FileSystem/GetStoragePath");
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill(true);
                process.WaitForExit();
            }
        }

#if DEBUG
        internal const string Configuration = "Debug";
#else
        internal const string Configuration = "Release";
#endif

        private static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Melvano.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }
    }
}
