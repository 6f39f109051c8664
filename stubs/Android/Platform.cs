// Stand-in for the smaller Android namespaces the app calls: OS, Net, Graphics, Media,
// Preferences, Runtime, Text, Util and Android.Resource.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.StandIn;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public enum BuildVersionCodes { Lollipop = 21, O = 26, P = 28 }

    public static class Build
    {
        /// <summary>
        /// Fixed values; a device reports its own.
        /// </summary>
        public static string Model => "StandIn Phone";
        public static string Manufacturer => "StandIn";

        public static class VERSION
        {
            public static string Release => "9";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static string DirectoryMovies => "Movies";
        public static string DirectoryMusic => "Music";
        public static string DirectoryPictures => "Pictures";
        public static string DirectoryDownloads => "Download";
        /// <summary>
        /// Each read builds a new File, whose stub constructor creates the folder; Java's File
        /// constructor touches no disk.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Device.DataDir, "sdcard"));
    }
}

namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool connected) { Type = type; IsConnected = connected; }
        public ConnectivityType Type { get; }
        public bool IsConnected { get; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ExtraNetworkInfo = "networkInfo";

        /// <summary>
        /// Follows the device's network state; null with no network.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo => Device.Network == null ? null : new NetworkInfo(Device.Network.Value, true);
    }

    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public override string ToString() { return text; }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public int Argb;

        public static Color ParseColor(string colorString)
        {
            // "#RRGGBB" gives alpha 0 here and colour names throw; Android's ParseColor gives
            // alpha 255 for six digits and accepts names like "red".
            return new Color { Argb = Convert.ToInt32(colorString.TrimStart('#'), 16) };
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        public static Net.Uri GetDefaultUri(RingtoneType type) { return Net.Uri.Parse("content://settings/system/notification_sound"); }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(Device.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the app's generated Resource class, through which the device finds its resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public enum SpanTypes { ExclusiveInclusive = 17 }

    public class SpannableString : Java.Lang.String, ISpanned
    {
        internal readonly List<object> Spans = new List<object>();

        public SpannableString(string source) : base(source) { }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { Spans.Add(what); }
    }

    public static class Html
    {
        /// <summary>
        /// The text without its tags; each anchor becomes a URLSpan.
        /// </summary>
        public static ISpanned FromHtml(string source)
        {
            // Tags are simply removed, so <br> and <p> give no line breaks as on Android, and each
            // URLSpan keeps its URL but no range of text.
            var spanned = new SpannableString(System.Net.WebUtility.HtmlDecode(Regex.Replace(source, "<[^>]*>", "")));
            foreach (Match m in Regex.Matches(source, "<a\\s+href=\"([^\"]*)\""))
                spanned.Spans.Add(new Style.URLSpan(m.Groups[1].Value));
            return spanned;
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Style
{
    public class URLSpan : Java.Lang.Object
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Sp = 2 }

    public static class Log
    {
        /// <summary>
        /// Both drop the message and return 0; Android's Log writes to logcat.
        /// </summary>
        public static int Error(string tag, string msg) { return 0; }
        public static int Debug(string tag, string msg) { return 0; }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}
