// Stand-in for the Android support libraries (V4, V7, Design), Firebase messaging and
// ShortcutBadger, as far as the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Android.Views.View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public string GetString(int resId) { return Activity.GetString(resId); }
        public void StartActivity(Intent intent) { Activity.StartActivity(intent); }
    }

    public class FragmentActivity : Android.App.Activity
    {
        /// <summary>
        /// A new, empty manager on each read; Android returns the activity's single manager.
        /// </summary>
        public FragmentManager SupportFragmentManager => new FragmentManager();
    }

    public class FragmentManager : Java.Lang.Object
    {
    }

    public abstract class FragmentPagerAdapter : V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) { }
        public abstract Fragment GetItem(int position);
    }

    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Android.App.Notification notification = new Android.App.Notification();

            public Builder(Context context, string channelId) { }

            /// <summary>
            /// SetSmallIcon and SetSound keep nothing here, and the channel id is ignored, while
            /// Android stores all three in the notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(Android.App.PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetSound(Net.Uri sound) { return this; }
            public Android.App.Notification Build() { return notification; }
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) { return new NotificationManagerCompat(); }

        public void Notify(int id, Android.App.Notification notification)
        {
            lock (Device.Gate) Device.Notifications[id] = notification;
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) { return null; }
    }

    /// <summary>
    /// Setting the adapter creates its fragments and their views; one page shows at a time.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;

        public ViewPager(Context context) : base(context) { }

        public int CurrentItem { get; set; }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                RemoveAllViews();
                CurrentItem = 0;
                // All pages are created and inflated here at once, each with one OnCreate and one
                // OnCreateView call and no fragment manager; Android's ViewPager creates only the
                // pages near the current one, through the fragment manager.
                if (value is V4.App.FragmentPagerAdapter pages)
                {
                    for (int i = 0; i < pages.Count; i++)
                    {
                        var fragment = pages.GetItem(i);
                        fragment.Activity = (V4.App.FragmentActivity)Context;
                        fragment.OnCreate(null);
                        fragment.View = fragment.OnCreateView(new LayoutInflater(Context), this, null);
                        AddView(fragment.View ?? new ViewGroup(Context));
                    }
                }
            }
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : V4.App.FragmentActivity
    {
    }

    public class ActionBarDrawerToggle : Java.Lang.Object
    {
        public ActionBarDrawerToggle(Android.App.Activity activity, V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class TabLayout : ViewGroup
    {
        internal readonly List<Tab> Tabs = new List<Tab>();
        internal V4.View.ViewPager Pager;

        public TabLayout(Context context) : base(context) { }

        public void SetupWithViewPager(V4.View.ViewPager viewPager)
        {
            Pager = viewPager;
            Tabs.Clear();
            for (int i = 0; i < viewPager.Adapter.Count; i++)
                Tabs.Add(new Tab { Text = viewPager.Adapter.GetPageTitleFormatted(i)?.ToString() });
        }

        public Tab GetTabAt(int index) { return index < Tabs.Count ? Tabs[index] : null; }

        public class Tab : Java.Lang.Object
        {
            internal string Text;
            internal int Icon;

            public Tab SetIcon(int resId) { Icon = resId; return this; }
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        internal RemoteMessage(IDictionary<string, string> data) { Data = data; }
        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token) { }
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>
        /// The device's current push token.
        /// </summary>
        public string Token => Device.Token;
    }
}

namespace ME.Leolin.Shortcutbadger
{
    public static class ShortcutBadger
    {
        public static bool ApplyCount(Context context, int badgeCount)
        {
            // Always reports success; the real ShortcutBadger returns false when the launcher has
            // no badge support.
            Device.Badge = badgeCount;
            return true;
        }
    }
}
