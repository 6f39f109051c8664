// Stand-in for Android.Content (Context, Intent, broadcasts, SharedPreferences) and its PM / Res parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        /// <summary>
        /// Only four names give a service, and each call makes a new object; Android knows many
        /// more names and returns the same manager again for a context.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new Net.ConnectivityManager();
                case LayoutInflaterService: return new Views.LayoutInflater(this);
                case InputMethodService: return new Views.InputMethods.InputMethodManager();
                case NotificationService: return new App.NotificationManager();
            }
            return null;
        }

        public Res.Resources Resources => Res.Resources.Instance;
        public string GetString(int id) { return Resources.GetString(id); }
        public Context ApplicationContext => App.Application.Context;
        public string PackageName => Device.PackageName;
        public PM.PackageManager PackageManager => new PM.PackageManager();
        /// <summary>
        /// This only names the cache path, while Android's getCacheDir also creates the directory
        /// when it is missing.
        /// </summary>
        public Java.IO.File CacheDir => new Java.IO.File(Path.Combine(Device.DataDir, "cache"));

        public virtual void StartActivity(Intent intent) { Device.StartActivity(intent); }
        public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }

        /// <summary>
        /// Always returns null. Android returns the last matching sticky broadcast, if there is
        /// one, and also delivers it to the receiver at once.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Device.Gate) Device.Receivers.Add(Tuple.Create(receiver, filter, this));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Device.Gate)
            {
                if (Device.Receivers.RemoveAll(r => r.Item1 == receiver && r.Item3 == this) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        /// <summary>
        /// The mode is ignored, and each call makes a new object that rereads the file; Android
        /// returns one shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(name);
        }
    }

    public class ContextWrapper : Context
    {
    }

    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        internal Type Component;
        internal ActivityFlags Flags;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Net.Uri Data { get; set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        internal Intent PutExtra(string name, Java.Lang.Object value) { Extras[name] = value; return this; }
        public string GetStringExtra(string name) { return Extras.TryGetValue(name, out var v) ? v as string : null; }
        public Java.Lang.Object GetParcelableExtra(string name) { return Extras.TryGetValue(name, out var v) ? v as Java.Lang.Object : null; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly string Action;
        public IntentFilter(string action) { Action = action; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public interface IDialogInterface
    {
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    /// <summary>
    /// Kept in the device's data folder as shared_prefs/NAME.xml, Android's own layout, so a second
    /// start of the app sees what the first one wrote.
    /// </summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, object> edits = new Dictionary<string, object>();

        public SharedPreferences(string name)
        {
            path = Path.Combine(Device.DataDir, "shared_prefs", name + ".xml");
        }

        Dictionary<string, object> Load()
        {
            var map = new Dictionary<string, object>();
            if (!File.Exists(path)) return map;
            foreach (var e in XDocument.Load(path).Root.Elements())
            {
                string key = (string)e.Attribute("name");
                switch (e.Name.LocalName)
                {
                    case "string": map[key] = e.Value; break;
                    case "int": map[key] = (int)e.Attribute("value"); break;
                    case "float": map[key] = (float)e.Attribute("value"); break;
                    case "boolean": map[key] = (bool)e.Attribute("value"); break;
                }
            }
            return map;
        }

        T Get<T>(string key, T defValue)
        {
            lock (Device.Gate)
                return Load().TryGetValue(key, out var v) ? (T)v : defValue;
        }

        public bool Contains(string key) { lock (Device.Gate) return Load().ContainsKey(key); }
        public string GetString(string key, string defValue) { return Get(key, defValue); }
        public int GetInt(string key, int defValue) { return Get(key, defValue); }
        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
        public float GetFloat(string key, float defValue) { return Get(key, defValue); }

        public ISharedPreferencesEditor Edit() { return new SharedPreferences(Path.GetFileNameWithoutExtension(path)); }
        public ISharedPreferencesEditor PutString(string key, string value) { edits[key] = value; return this; }
        public ISharedPreferencesEditor PutInt(string key, int value) { edits[key] = value; return this; }
        public ISharedPreferencesEditor PutFloat(string key, float value) { edits[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { edits[key] = value; return this; }
        public ISharedPreferencesEditor Remove(string key) { edits[key] = null; return this; }
        /// <summary>
        /// Writes the file before returning, whereas Android's apply updates memory at once and
        /// writes to disk in the background.
        /// </summary>
        public void Apply() { Commit(); }

        public bool Commit()
        {
            lock (Device.Gate)
            {
                var map = Load();
                foreach (var edit in edits)
                {
                    if (edit.Value == null) map.Remove(edit.Key); else map[edit.Key] = edit.Value;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XDocument(new XElement("map", map.Select(kv =>
                    kv.Value is string s ? new XElement("string", new XAttribute("name", kv.Key), s)
                    : new XElement(kv.Value is int ? "int" : kv.Value is float ? "float" : "boolean",
                        new XAttribute("name", kv.Key), new XAttribute("value", kv.Value))))).Save(path);
                // Always true here, and an I/O error throws instead; Android's commit returns
                // false when the write fails.
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Ignores the package name and the flags; Android throws NameNotFoundException for a
        /// package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            return new PackageInfo { VersionName = Device.VersionName };
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public string GetString(int id) { return Device.GetString(id); }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
