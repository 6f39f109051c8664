// Stand-in for the Android host's start: given the app's assembly it sets up the device's data
// folder, starts the app on the device stand-in (stubs/Android) and reads one command a line from
// stdin, printing the screen once the app is idle after each.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Net;
using Android.StandIn;

namespace DeviceHost
{
    public static class Program
    {
        // Usage: Device APP.dll [DATA_DIR]
        public static int Main(string[] args)
        {
            string appPath = Path.GetFullPath(args[0]);
            string dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "melnetra-device"));
            string files = Path.Combine(dataDir, "files");
            Directory.CreateDirectory(files);
            // The app's private files folder is the Personal folder, which Mono takes from HOME at start.
            if (Environment.GetEnvironmentVariable("HOME") != files)
            {
                var self = new ProcessStartInfo("mono", $"\"{Assembly.GetExecutingAssembly().Location}\" \"{appPath}\" \"{dataDir}\"") { UseShellExecute = false };
                self.EnvironmentVariables["HOME"] = files;
                var child = Process.Start(self);
                child.WaitForExit();
                return child.ExitCode;
            }
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            Device.Start(Assembly.LoadFrom(appPath), dataDir);
            // Commands are read from stdin on a background thread while the device loop runs on
            // this one, in place of the touches and system events Android delivers; each command
            // runs on the loop through Device.Invoke.
            new Thread(Commands) { IsBackground = true }.Start();
            Device.Loop();
            return 0;
        }

        static void Commands()
        {
            Show();
            string line;
            while ((line = Console.In.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Device.Invoke(() => Run(line.Trim()));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
                Show();
            }
            Device.Stop();
        }

        static void Show()
        {
            if (!Device.WaitIdle()) Console.WriteLine("(the app is still busy)");
            string screen = null;
            Device.Invoke(() => screen = Device.Screen());
            Console.Write(screen);
            Console.WriteLine("--");
            Console.Out.Flush();
        }

        static void Run(string line)
        {
            var words = line.Split(new[] { ' ' }, 3);
            string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
            switch (words[0])
            {
                case "type": Device.Type(words[1], words.Length > 2 ? words[2] : ""); break;
                case "tap": Device.Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); break;
                case "item": Device.Item(words[1], int.Parse(words[2])); break;
                case "page": Device.Page(int.Parse(words[1])); break;
                case "choose": Device.Choose(int.Parse(words[1])); break;
                case "button": Device.Button(rest); break;
                case "back": Device.Back(); break;
                case "network":
                    var states = new Dictionary<string, ConnectivityType?> { { "off", null }, { "wifi", ConnectivityType.Wifi }, { "mobile", ConnectivityType.Mobile } };
                    if (!states.ContainsKey(rest)) throw new ArgumentException("network off|wifi|mobile");
                    Device.SetNetwork(states[rest]);
                    break;
                case "push":
                    Device.Push(Regex.Matches(rest, "(\\w+)=(\"([^\"]*)\"|\\S*)").Cast<Match>()
                        .ToDictionary(m => m.Groups[1].Value, m => m.Groups[3].Success ? m.Groups[3].Value : m.Groups[2].Value));
                    break;
                case "token": Device.NewToken(rest); break;
                case "notification": Device.TapNotification(int.Parse(rest)); break;
                case "screen": break;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
        }
    }
}
