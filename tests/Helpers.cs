using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
        public override NetWork.NetworkType NetworkType => on ? NetWork.NetworkType.Wifi : NetWork.NetworkType.None;
    }

    /// <summary>
    /// The replacement back end (stubs/Server) as a child process on a port of its own.
    /// </summary>
    class BackEnd : IDisposable
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public readonly int Port = FreePort();
        Process process;

        public string ApiUrl => $"http://127.0.0.1:{Port}/App/api/";
        public string LanguageUrl => $"http://127.0.0.1:{Port}/SqlService/ServiceLanguage.asmx";

        /// <summary>
        /// (Re)starts the server, from the seed beside it changed by <paramref name="edit"/>.
        /// </summary>
        public BackEnd Start(Func<string, string> edit = null)
        {
            Stop();
            string seed = File.ReadAllText(Path.Combine(Dir, "seed.json"));
            string path = Path.Combine(Path.GetTempPath(), $"seed-{Port}.json");
            File.WriteAllText(path, edit == null ? seed : edit(seed));
            process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(Dir, "Server.exe")}\" {Port} \"{path}\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            var output = process.StandardOutput;
            output.ReadLine();
            System.Threading.Tasks.Task.Run(() => output.ReadToEnd());
            return this;
        }

        public void Stop()
        {
            if (process == null) return;
            process.StandardInput.Close();
            if (!process.WaitForExit(5000)) process.Kill();
            process = null;
        }

        public void Dispose() { Stop(); }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
