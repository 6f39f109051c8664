/*
 * Supplies the test doubles and process drivers the test classes use. MemoryPreferences and
 * FixedNetwork take the place of device preferences and network detection for view models run
 * in-process. BackEnd runs the server executable under mono on a free loopback port with a seed
 * file. AppDevice runs the device executable with the app assembly against that server. It sends
 * text commands to it over standard input and reads back screens from standard output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Evmetra.Xamarin.Core;

namespace melnetra.Tests
{
    class MemoryPreferences : IPreferences
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void Set(string key, string value) { Values[key] = value; }
        public void Set(string key, int value) { Values[key] = value; }
        public void Set(string key, float value) { Values[key] = value; }
        public void Set(string key, bool value) { Values[key] = value; }
        /// <summary>
        /// A missing key reads as an empty string here and as null from the nullable getters; a
        /// value stored under another type makes the cast throw.
        /// </summary>
        public string GetString(string key) { return Values.TryGetValue(key, out var v) ? (string)v : string.Empty; }
        public int? GetInt32(string key) { return Values.TryGetValue(key, out var v) ? (int?)v : null; }
        public bool? GetBoolean(string key) { return Values.TryGetValue(key, out var v) ? (bool?)v : null; }
        public float? GetFloat(string key) { return Values.TryGetValue(key, out var v) ? (float?)v : null; }
        public void Remove(string key) { Values.Remove(key); }
    }

    class FixedNetwork : NetworkDetect
    {
        readonly bool on;
        public FixedNetwork(bool on) { this.on = on; }
        public override bool HasNetworkState() { return on; }
        /// <summary>
        /// The type follows the flag: on gives Wifi, off gives None.
        /// </summary>
        public override NetWork.NetworkType NetworkType => on ? NetWork.NetworkType.Wifi : NetWork.NetworkType.None;
    }

    /// <summary>
    /// The replacement back end (stubs/Server) as a child process on a port of its own.
    /// </summary>
    class BackEnd : IDisposable
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Chosen once at construction and kept across restarts, so ApiUrl stays the same when
        /// Start is called again.
        /// </summary>
        public readonly int Port = FreePort();
        /// <summary>
        /// A background reader fills this with every server output line after the first; tests
        /// search it for requests they expect or forbid.
        /// </summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Log = new System.Collections.Concurrent.ConcurrentQueue<string>();
        Process process;

        public string ApiUrl => $"http://127.0.0.1:{Port}/App/api/";
        public string LanguageUrl => $"http://127.0.0.1:{Port}/SqlService/ServiceLanguage.asmx";

        /// <summary>
        /// (Re)starts the server, from the seed beside it changed by <paramref name="edit"/>.
        /// </summary>
        public BackEnd Start(Func<string, string> edit = null)
        {
            // Stopping first makes Start a restart; the seed copy is named by port, so instances
            // on different ports keep their edits apart.
            Stop();
            string seed = File.ReadAllText(Path.Combine(Dir, "seed.json"));
            string path = Path.Combine(Path.GetTempPath(), $"seed-{Port}.json");
            File.WriteAllText(path, edit == null ? seed : edit(seed));
            process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(Dir, "Server.exe")}\" {Port} \"{path}\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = new UTF8Encoding(false)
            });
            var output = process.StandardOutput;
            // The first line is read and dropped; ReadLine blocks until the server prints it, so
            // Start returns only after that line is out.
            output.ReadLine();
            System.Threading.Tasks.Task.Run(() => { string line; while ((line = output.ReadLine()) != null) Log.Enqueue(line); });
            return this;
        }

        public void Stop()
        {
            if (process == null) return;
            // Closing standard input is the signal to exit; a process still running after five
            // seconds is killed.
            process.StandardInput.Close();
            if (!process.WaitForExit(5000)) process.Kill();
            process = null;
        }

        public void Dispose() { Stop(); }

        static int FreePort()
        {
            // Port 0 makes the system pick a free port; the listener is stopped right away so the
            // server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// The app on the device stand-in (stubs/Device), started the README's way against a server.
    /// </summary>
    class AppDevice : IDisposable
    {
        /// <summary>
        /// BaseDirectory ends in a slash, which is trimmed so Parent steps up from the output
        /// folder itself.
        /// </summary>
        static readonly DirectoryInfo bin = new DirectoryInfo(BackEnd.Dir.TrimEnd('/'));
        static readonly string root = bin.Parent.Parent.Parent.Parent.FullName;
        /// <summary>
        /// The last two folder names under bin, so the device executable and the app assembly are
        /// taken from the same configuration path in their own projects.
        /// </summary>
        static readonly string output = Path.Combine("bin", bin.Parent.Name, bin.Name);
        readonly Process process;
        readonly StreamWriter input;

        public readonly string DataDir;
        public string Screen { get; private set; }

        public AppDevice(BackEnd server, string dataDir = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "stubs", "Device", output, "Device.exe")}\" \"{Path.Combine(root, "melnetra.xamarin.Droid", output, "melnetra.xamarin.Droid.dll")}\" \"{DataDir}\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = new UTF8Encoding(false)
            };
            start.EnvironmentVariables["MELNETRA_API_URL"] = server.ApiUrl;
            // The app reads both server URLs from these variables.
            start.EnvironmentVariables["MELNETRA_LANGUAGE_URL"] = server.LanguageUrl;
            process = Process.Start(start);
            // UTF-8 without a byte-order mark keeps the first command free of a leading mark;
            // AutoFlush sends each command at once.
            input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)) { AutoFlush = true };
            // The constructor blocks until the app's first screen is printed.
            Screen = Read();
        }

        /// <summary>
        /// One command; returns the screen that the device prints once the app is idle.
        /// </summary>
        public string Do(string command)
        {
            input.WriteLine(command);
            return Screen = Read();
        }

        public string SignIn(string account, string pwd)
        {
            Do("type txtAcc " + account);
            Do("type txtPwd " + pwd);
            return Do("tap btnLogin");
        }

        string Read()
        {
            var screen = new StringBuilder();
            string line;
            // A screen ends at a "--" line or at end of output, and the marker is not included.
            while ((line = process.StandardOutput.ReadLine()) != null && line != "--")
                screen.AppendLine(line);
            return screen.ToString();
        }

        public void Dispose()
        {
            // Writing quit asks the device to exit; an IOException here means its input is already
            // gone, and after ten seconds the process is killed.
            try { input.WriteLine("quit"); } catch (IOException) { }
            if (!process.WaitForExit(10000)) process.Kill();
        }
    }
}
