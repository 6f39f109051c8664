// Stand-in for the Android device itself: one UI thread with a looper, the activity stack, the
// app's resources, dialogs, toasts, notifications, the launcher badge, the browser, the network
// and the push token. stubs/Device drives it and prints its screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    public static class Device
    {
        internal static readonly object Gate = new object();
        internal static readonly List<Tuple<BroadcastReceiver, IntentFilter, Context>> Receivers = new List<Tuple<BroadcastReceiver, IntentFilter, Context>>();
        internal static readonly List<Activity> Activities = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();
        internal static readonly List<string> Crashes = new List<string>();
        internal static int? Badge;
        internal static string Browser;
        internal static View Focused;
        internal static bool KeyboardShown;

        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static int pending;
        static Thread uiThread;
        static Assembly app;
        static Type resource;
        static Dictionary<string, string> strings;

        public static string DataDir { get; private set; }
        public static string AppDir { get; private set; }
        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static ConnectivityType? Network { get; private set; } = ConnectivityType.Wifi;
        public static string Token { get; set; } = "device-token-0001";

        /// <summary>
        /// Loads the app's resources and manifest, creates its [Application] class and launches
        /// its main activity, all on the calling thread, which becomes the UI thread.
        /// </summary>
        public static void Start(Assembly appAssembly, string dataDir)
        {
            app = appAssembly;
            DataDir = dataDir;
            AppDir = Path.GetDirectoryName(new System.Uri(appAssembly.CodeBase).LocalPath);
            uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new LooperContext());
            var designer = appAssembly.GetCustomAttribute<Runtime.ResourceDesignerAttribute>();
            resource = appAssembly.GetType(designer.FullName);
            // Only the \n, \' and \" escapes are undone. Android's resource compiler also handles
            // other escapes, drops unescaped double quotes and collapses runs of white space.
            strings = XDocument.Load(Path.Combine(AppDir, "Resources", "values", "strings.xml")).Root.Elements("string")
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\""));
            var manifest = XDocument.Load(Path.Combine(AppDir, "Properties", "AndroidManifest.xml")).Root;
            PackageName = (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(android + "versionName");

            var appType = appAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var application = appType == null ? new Application()
                : (Application)Activator.CreateInstance(appType, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer);
            Application.Context = application;
            application.OnCreate();
            var main = appAssembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(application, main));
        }

        /// <summary>
        /// Runs the looper on the UI thread until <see cref="Stop"/>.
        /// </summary>
        public static void Loop()
        {
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception ex)
                {
                    lock (Gate) Crashes.Add(ex.GetBaseException().GetType().Name + ": " + ex.GetBaseException().Message);
                    Console.Error.WriteLine(ex);
                }
                finally { Interlocked.Decrement(ref pending); }
            }
        }

        public static void Stop() { queue.CompleteAdding(); }

        internal static void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (Thread.CurrentThread == uiThread) { action(); return; }
            var done = new ManualResetEventSlim();
            Exception error = null;
            Post(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw new InvalidOperationException(error.Message, error);
        }

        /// <summary>
        /// True once the looper is empty and no worker thread is busy, several checks in a row.
        /// </summary>
        public static bool WaitIdle(int timeoutMs = 30000)
        {
            int quiet = 0;
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < until)
            {
                ThreadPool.GetMaxThreads(out int maxWorkers, out int maxIo);
                ThreadPool.GetAvailableThreads(out int workers, out int io);
                quiet = pending == 0 && maxWorkers == workers ? quiet + 1 : 0;
                if (quiet >= 4) return true;
                Thread.Sleep(25);
            }
            return false;
        }

        class LooperContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { Device.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { Invoke(() => d(state)); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        // ---- resources ----

        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        internal static string Name(string kind, int id)
        {
            return resource.GetNestedType(kind)?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;
        }

        internal static int Id(string kind, string name)
        {
            var field = resource.GetNestedType(kind)?.GetField(name);
            if (field == null) throw new KeyNotFoundException($"no {kind} resource '{name}'");
            return (int)field.GetValue(null);
        }

        internal static string GetString(int id)
        {
            string name = Name("String", id);
            if (name == null || !strings.TryGetValue(name, out var value))
                throw new Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            return value;
        }

        static string Text(string value)
        {
            return value != null && value.StartsWith("@string/") ? strings[value.Substring(8)] : value;
        }

        internal static View Inflate(Context context, int layout)
        {
            string name = Name("Layout", layout);
            return Build(context, XDocument.Load(Path.Combine(AppDir, "Resources", "layout", name + ".xml")).Root);
        }

        /// <summary>
        /// Reads only id, visibility, text, hint, checked and src from a layout element. Every
        /// other attribute, styles included, is ignored, while Android's inflater applies them.
        /// </summary>
        static View Build(Context context, XElement e)
        {
            string typeName = e.Name.LocalName.Split('.').Last();
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == typeName && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            string id = (string)e.Attribute(android + "id");
            if (id != null) view.Id = Id("Id", id.Substring(id.IndexOf('/') + 1));
            string visibility = (string)e.Attribute(android + "visibility");
            if (visibility != null) view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            if (view is TextView text)
            {
                text.Text = Text((string)e.Attribute(android + "text")) ?? "";
                text.Hint = Text((string)e.Attribute(android + "hint"));
            }
            if (view is CompoundButton box) box.Checked = (bool?)e.Attribute(android + "checked") ?? false;
            string src = (string)e.Attribute(android + "src");
            if (view is ImageView image && src != null) image.Image = Id(src.Contains("mipmap") ? "Mipmap" : "Drawable", src.Substring(src.IndexOf('/') + 1));
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(context, child));
            return view;
        }

        // ---- activities ----

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component != null)
                Post(() => Launch(intent));
            else if (intent.Action == Intent.ActionView && intent.Data != null)
                OpenBrowser(intent.Data.ToString());
        }

        /// <summary>
        /// The browser comes to the front and pauses the app until the user goes back.
        /// </summary>
        static void OpenBrowser(string url)
        {
            lock (Gate) Browser = url;
            // The top activity only has Resumed cleared; Android would call its onPause and onStop
            // when another app comes to the front.
            if (Top != null) Top.Resumed = false;
        }

        /// <summary>
        /// Calls only OnResume. Android calls onStart before onResume, both after onCreate and
        /// after the activity has been stopped.
        /// </summary>
        static void Resume(Activity activity)
        {
            activity.Resumed = true;
            activity.OnResume();
        }

        static void Launch(Intent intent)
        {
            lock (Gate) Browser = null;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                int at = Activities.FindIndex(a => a.GetType() == intent.Component);
                if (at >= 0)
                {
                    // The cleared activities, the target among them, are marked finishing and
                    // dropped without OnDestroy. Android destroys each of them and then creates
                    // the target anew in the standard launch mode.
                    foreach (var a in Activities.Skip(at).ToList()) a.IsFinishing = true;
                    Activities.RemoveRange(at, Activities.Count - at);
                }
            }
            // The activity below is only marked not resumed; Android calls its onPause, and its
            // onStop once the new one is visible.
            if (Activities.Count > 0) Activities.Last().Resumed = false;
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.OnCreate(null);
            if (!activity.IsFinishing && Activities.Last() == activity)
                Resume(activity);
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            // Only OnDestroy runs, on a later turn of the looper. Android calls onPause and onStop
            // first, and resumes the activity below before destroying this one.
            Post(() =>
            {
                bool wasTop = Activities.LastOrDefault() == activity;
                Activities.Remove(activity);
                activity.OnDestroy();
                var top = Activities.LastOrDefault();
                if (wasTop && top != null && !top.Resumed && Browser == null)
                    Resume(top);
            });
        }

        static Activity Top => Activities.LastOrDefault();

        // ---- what the user does ----

        static IEnumerable<View> Visible(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewPager pager)
            {
                if (pager.CurrentItem < pager.ChildCount)
                    foreach (var v in Visible(pager.GetChildAt(pager.CurrentItem))) yield return v;
            }
            else if (view is ViewGroup group)
            {
                foreach (var child in group.Children.ToList())
                    foreach (var v in Visible(child)) yield return v;
            }
        }

        static View Find(string idName, int index = 0)
        {
            int id = Id("Id", idName);
            var found = Top == null ? null : Visible(Top.Window.DecorView).Where(v => v.Id == id).ElementAtOrDefault(index);
            if (found == null) throw new InvalidOperationException($"no visible view '{idName}'");
            return found;
        }

        public static void Type(string idName, string text)
        {
            var field = (EditText)Find(idName);
            Focused = field;
            KeyboardShown = true;
            field.Text = text;
        }

        /// <summary>
        /// A tap: the touch reaches the window's root first, then the view is clicked, or, if it
        /// handles no click, its nearest ancestor that does.
        /// </summary>
        public static void Tap(string idName, int index)
        {
            var view = Find(idName, index);
            var root = Top.Window.DecorView.RootView;
            root.DispatchTouch(MotionEventActions.Down);
            root.DispatchTouch(MotionEventActions.Up);
            if (!view.Enabled) return;
            if (view is EditText) { Focused = view; KeyboardShown = true; }
            if (view is CompoundButton box) box.Checked = !box.Checked;
            if (view is TextView text && text.MovementMethod is Text.Method.LinkMovementMethod
                && text.Formatted is Text.SpannableString spanned && spanned.Spans.OfType<Text.Style.URLSpan>().Any())
                OpenBrowser(spanned.Spans.OfType<Text.Style.URLSpan>().First().URL);
            var clicked = view;
            while (!clicked.Clickable && clicked.Parent != null) clicked = clicked.Parent;
            if (clicked.Enabled) clicked.PerformClick();
        }

        public static void Item(string idName, int position) { ((AdapterView)Find(idName)).PerformItemClick(position); }

        public static void Page(int page)
        {
            var pager = Top == null ? null : Visible(Top.Window.DecorView).OfType<ViewPager>().FirstOrDefault();
            if (pager == null) throw new InvalidOperationException("no pager on the screen");
            if (page < 0 || page >= pager.ChildCount) throw new InvalidOperationException($"no page {page}");
            pager.CurrentItem = page;
        }

        static AlertDialog OpenDialog
        {
            get
            {
                var dialog = Dialogs.OfType<AlertDialog>().LastOrDefault(d => !(d is ProgressDialog));
                if (dialog == null) throw new InvalidOperationException("no dialog open");
                return dialog;
            }
        }

        public static void Choose(int item)
        {
            var dialog = OpenDialog;
            if (dialog.Items == null || item < 0 || item >= dialog.Items.Length) throw new InvalidOperationException($"no item {item}");
            dialog.Checked = item;
            dialog.ItemHandler?.Invoke(dialog, new DialogClickEventArgs(item));
        }

        public static void Button(string text)
        {
            var dialog = OpenDialog;
            var button = dialog.Buttons.FirstOrDefault(b => b.Item2 == text);
            if (button == null) throw new InvalidOperationException($"no button '{text}'");
            button.Item3?.Invoke(dialog, new DialogClickEventArgs(button.Item1));
            dialog.Dismiss();
        }

        public static void Back()
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable) dialog.Cancel();
                return;
            }
            if (Browser != null)
            {
                Browser = null;
                if (Top != null && !Top.Resumed) Resume(Top);
                return;
            }
            Top?.OnKeyDown(Keycode.Back, new KeyEvent());
        }

        /// <summary>
        /// Changes the network and sends the ConnectivityAction broadcast to registered receivers.
        /// </summary>
        public static void SetNetwork(ConnectivityType? network)
        {
            var previous = Network;
            Network = network;
            var intent = new Intent(ConnectivityManager.ConnectivityAction);
            // Only the network-info extra is set; Android's broadcast also carries
            // EXTRA_NO_CONNECTIVITY set to true when no network is left.
            intent.PutExtra(ConnectivityManager.ExtraNetworkInfo, new NetworkInfo((network ?? previous) ?? ConnectivityType.Wifi, network != null));
            // Receivers run on the calling thread, in registration order, before this returns;
            // Android queues each onReceive on the app's main thread.
            foreach (var r in Receivers.ToList().Where(r => r.Item2.Action == intent.Action))
                r.Item1.OnReceive(r.Item3, intent);
        }

        static Firebase.Messaging.FirebaseMessagingService Messaging()
        {
            var type = app.GetTypes().First(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && t.GetCustomAttribute<ServiceAttribute>() != null);
            // A new instance is made on each call and no OnCreate runs. Android creates the
            // service and calls its onCreate before delivering, and Firebase calls these callbacks
            // off the main thread.
            return (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(type);
        }

        public static void NewToken(string token)
        {
            Token = token;
            Messaging().OnNewToken(token);
        }

        public static void Push(IDictionary<string, string> data) { Messaging().OnMessageReceived(new Firebase.Messaging.RemoteMessage(data)); }

        /// <summary>
        /// Taps the notification with this id: it sends its PendingIntent and, if it auto-cancels,
        /// goes away.
        /// </summary>
        public static void TapNotification(int id)
        {
            if (!Notifications.TryGetValue(id, out var notification)) throw new InvalidOperationException($"no notification {id}");
            if (notification.AutoCancel) Notifications.Remove(id);
            if (notification.ContentIntent != null) StartActivity(notification.ContentIntent.Intent);
        }

        // ---- the screen ----

        public static string Screen()
        {
            var s = new StringBuilder();
            lock (Gate)
            {
                var top = Top;
                s.AppendLine(top == null ? "activity: (none, the app is closed)" : "activity: " + top.GetType().Name);
                if (top != null)
                    foreach (var view in Visible(top.Window.DecorView)) Describe(s, view, "  ");
                foreach (var dialog in Dialogs)
                {
                    if (dialog is ProgressDialog) { s.AppendLine("progress: " + dialog.Message); continue; }
                    var alert = dialog as AlertDialog;
                    s.AppendLine($"dialog: {dialog.Title} | {dialog.Message?.Replace("\n", "\\n")}");
                    if (alert?.Items != null)
                        s.AppendLine("  items: " + string.Join(" | ", alert.Items.Select((t, i) => (i == alert.Checked ? "(*) " : "( ) ") + t)));
                    if (alert != null)
                        s.AppendLine("  buttons: " + string.Join(" | ", alert.Buttons.Select(b => b.Item2)));
                }
                foreach (var toast in Toasts) s.AppendLine("toast: " + toast);
                Toasts.Clear();
                foreach (var n in Notifications) s.AppendLine($"notification {n.Key}: {n.Value.Title} | {n.Value.Text}");
                if (Badge != null) s.AppendLine("badge: " + Badge);
                if (Browser != null) s.AppendLine("browser: " + Browser);
                if (KeyboardShown) s.AppendLine("keyboard: shown");
                s.AppendLine("network: " + (Network?.ToString().ToLowerInvariant() ?? "off"));
                foreach (var crash in Crashes) s.AppendLine("crash: " + crash);
                Crashes.Clear();
            }
            return s.ToString();
        }

        static void Describe(StringBuilder s, View view, string indent)
        {
            if (view.Id == 0 && !(view is AdapterView)) return;
            s.Append(indent).Append(view.Id == 0 ? "-" : Name("Id", view.Id) ?? view.Id.ToString()).Append(' ').Append(view.GetType().Name);
            if (view is TextView text)
            {
                s.Append(" \"").Append(text.Text.Replace("\n", "\\n")).Append('"');
                if (text.Formatted is Text.SpannableString spanned)
                    foreach (var link in spanned.Spans.OfType<Text.Style.URLSpan>()) s.Append(" link=").Append(link.URL);
            }
            if (view is CompoundButton box && box.Checked) s.Append(" checked");
            if (!view.Enabled) s.Append(" disabled");
            if (view is ImageView image && image.Image != 0) s.Append(" image=").Append(Name("Drawable", image.Image) ?? Name("Mipmap", image.Image));
            if (view.Background != 0) s.Append(" bg=").Append(Name("Drawable", view.Background));
            if (view is ViewPager pager) s.Append($" page {pager.CurrentItem + 1}/{pager.ChildCount}");
            if (view is TabLayout tabs)
                foreach (var tab in tabs.Tabs.Select((t, i) => new { t, i }))
                    s.Append(tabs.Pager?.CurrentItem == tab.i ? " [*" : " [").Append(tab.t.Text).Append(tab.t.Icon != 0 ? " " + Name("Drawable", tab.t.Icon) : "").Append(']');
            s.AppendLine();
            if (view is AdapterView list && list.Adapter != null)
            {
                for (int i = 0; i < list.Adapter.Count; i++)
                {
                    var item = new StringBuilder();
                    foreach (var v in Visible(list.Adapter.GetView(i, null, list))) Describe(item, v, "");
                    s.Append(indent).Append("  [").Append(i).Append("] ").AppendLine(item.ToString().Replace(Environment.NewLine, "; ").TrimEnd(' ', ';'));
                }
            }
        }
    }
}
