/*
 * Hosts the main tabbed screen. On creation it fills device details into Util, starts device-token
 * registration in the background, and builds a ViewPager whose second tab appears only when
 * GetPower returns true for the current account. OnResume rebuilds the adapter and tab icons each
 * time the screen returns, sets Util.IsInsideAPP, and clears all posted notifications. The drawer
 * toggle subclass passes drawer events on only for the drawer whose tag matches its drawerType.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System;
using melnetra.xamarin.Droid.Adapters;
using melnetra.xamarin.Domains;
using melnetra.xamarin.ViewModels;
using melnetra.xamarin.Droid.Common;
using Evmetra.Xamarin.Core.Droid;
using Android.Support.V7.Widget;
using melnetra.xamarin.Domains.Models;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace melnetra.xamarin.Droid
{
    /// <summary>
    /// Filters drawer callbacks so that only the drawer whose View.Tag, read as an int, equals
    /// drawerType drives the toggle's open, close and slide handling.
    /// </summary>
    public class MyActionBarDrawerToggle : ActionBarDrawerToggle
    {
        AppCompatActivity mHostActivity;
        int mOpenedResource;
        int mClosedResource;
        int drawerType;
        /// <summary>
        /// Passing 0 for both description resources means the toggle has no open or close
        /// accessibility text.
        /// </summary>
        public MyActionBarDrawerToggle(AppCompatActivity host, DrawerLayout drawerLayout) : base(host, drawerLayout, 0, 0)
        {
            mHostActivity = host;
        }

        public override void OnDrawerOpened(View drawerView)
        {
            // The Tag is cast to int, so a drawer view without an integer tag makes this cast
            // throw before any filtering happens.
            var drawer = (int)drawerView.Tag;
            if (drawer == drawerType)
            {
                base.OnDrawerOpened(drawerView);
            }
        }

        public override void OnDrawerClosed(View drawerView)
        {
            var drawer = (int)drawerView.Tag;
            if (drawer == drawerType)
            {
                base.OnDrawerClosed(drawerView);
            }
        }

        public override void OnDrawerSlide(View drawerView, float slideOffset)
        {
            var drawer = (int)drawerView.Tag;

            if (drawer == drawerType)
            {
                base.OnDrawerSlide(drawerView, slideOffset);
            }
        }
    }

    /// <summary>
    /// A link using the melnetra.app.menu scheme opens this screen directly.
    /// </summary>
    [Activity(Icon = "@mipmap/icon", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataScheme = "melnetra.app.menu")]
    public class MenuActivity : ActionBarActivityBase
    {
        Android.Support.V7.Widget.Toolbar toolbar;
        TextView zensarix;
        TabLayout tabLayout;
        ViewPager viewPager;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Menu);

            Init();

            var dataResource = AppApplication.GetTempObject<Response<UserInfo>>();

            // These four Util values must be set before RegisterDeviceToken runs, because
            // GetDeviceInfo reads them from Util.
            Util.CurrentDevice = $"Android {Build.VERSION.Release}";
            Util.AppVersion = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionName;
            Util.DeviceModel = Android.OS.Build.Model;
            Util.Vender = Build.Manufacturer;

            // RegisterDeviceToken is async void, so this await only waits until it reaches its
            // first await. The registration itself keeps running after OnCreate continues.
            await Task.Run(() => RegisterDeviceToken());
            var flowViewModel = new FlowDataListViewModel();

            flowViewModel.NetworkDetect = new Network();

            Resources.GetString(Resource.String.bank);
            FillViewPager();
            var notificationRead = new NotificationReadViewModel().GetNotificationReadViewModel(Util.Account, new Network());
            bool power = notificationRead.GetPower(Util.Account, "TYGAPP-1000", new Network());

            // Tab 1 exists only when FillViewPager added the second page, so this block must stay
            // behind the same check.
            if (power)
            {
                // SetupWithViewPager rebuilds the tabs from the adapter's pages, which drops any
                // earlier icons. The icons must therefore be set after this call.
                tabLayout.SetupWithViewPager(viewPager);
                var command = tabLayout.GetTabAt(0);
                var other = tabLayout.GetTabAt(1);

                command.SetIcon(Resource.Drawable.ic_setting);
                other.SetIcon(Resource.Drawable.ic_ani);
            }
            // Cancels every notification this app has posted, including ones whose tap did not
            // lead here.
            var notifyManager = (NotificationManager)GetSystemService(NotificationService);
            notifyManager.CancelAll();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The Home button is consumed here with no action, so it never reaches the base
                // handler.
                case Android.Resource.Id.Home:
                    {
                        return true;
                    }
                default:
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        void Init()
        {
            zensarix = FindViewById<TextView>(Resource.Id.zensarix);
            viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            // Found whatever the permission is now, since OnResume checks it again and may find it
            // granted.
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
            // Status and navigation bar colours can only be set from API 21 (Lollipop), so older
            // devices keep the theme's bars.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Color.ParseColor("#303861"));
                Window.SetNavigationBarColor(Color.ParseColor("#303861"));
            }
        }

        // Builds a DeviceInfo from the Util fields and the app name, then sends it on a
        // thread-pool task. Failures there are never observed by OnCreate.
        async void RegisterDeviceToken()
        {

            var helper = new NotificationHelper();
            DeviceInfo deviceInfo = helper.GetDeviceInfo(Util.Account, Util.AuthToken, Util.DeviceToken, GetString(Resource.String.app_name),
                Util.CurrentDevice, Util.AppVersion, Util.DeviceModel, Util.Vender);
            
            await Task.Run(() => helper.RegistryDeviceInfo(deviceInfo, new Evmetra.Xamarin.Core.Droid.Preferences()));
        }

        // Creates a new adapter on every call, so each call resets the pager to one page, or two
        // when GetPower is true. Example: if GetPower changes from true to false between OnCreate
        // and OnResume, the second tab disappears.
        void FillViewPager()
        {
            ViewPagerAdapter viewPagerAdapter = new ViewPagerAdapter(SupportFragmentManager);
            viewPagerAdapter.AddFragment(new PeopleFragment(), GetString(Resource.String.aa));
            var notificationRead = new NotificationReadViewModel().GetNotificationReadViewModel(Util.Account, new Network());
            bool power = notificationRead.GetPower(Util.Account, "TYGAPP-1000", new Network());
            if (power)
            {
                viewPagerAdapter.AddFragment(new OtherFragment(), GetString(Resource.String.ay));
            }
            viewPager.Adapter = viewPagerAdapter;
        }

        protected override void OnResume()
        {
            // Lifecycle order means OnResume runs right after OnCreate, so on first launch the
            // pager and tabs are built twice.
            base.OnResume();
            // MyFirebaseMessagingService reads this flag to decide whether a notification tap
            // opens this screen or LoginActivity.
            Util.IsInsideAPP = true;
            FillViewPager();
            var notificationRead = new NotificationReadViewModel().GetNotificationReadViewModel(Util.Account, new Network());
            bool power = notificationRead.GetPower(Util.Account, "TYGAPP-1000", new Network());
            if (power)
            {
                tabLayout.SetupWithViewPager(viewPager);

                var command = tabLayout.GetTabAt(0);
                var other = tabLayout.GetTabAt(1);

                command.SetIcon(Resource.Drawable.ic_setting);
                other.SetIcon(Resource.Drawable.ic_ani);
            }

            // Finish only requests closing the screen. The notification cancel below still runs in
            // the same call.
            if (CheckMessage())
            {
                Finish();
            }
            var notifyManager = (NotificationManager)GetSystemService(NotificationService);
            notifyManager.CancelAll();
        }

        public override bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back finishes the activity and is then also passed to the base handler, which
            // receives the same key event.
            if (keyCode == Keycode.Back)
            {
                this.Finish();
            }
            return base.OnKeyDown(keyCode, e);
        }

        // Sends an ActionInfo built from the account, app name and action name on a thread-pool
        // task, with a fresh Preferences instance.
        async void RecordActionInfo(string action)
        {
            var helper = new NotificationHelper();
            ActionInfo actionInfo = helper.GetActionInfo(Util.Account, GetString(Resource.String.app_name), action);
            await Task.Run(() => helper.RecordActionInfo(actionInfo, new Evmetra.Xamarin.Core.Droid.Preferences()));
        }
    }
}
