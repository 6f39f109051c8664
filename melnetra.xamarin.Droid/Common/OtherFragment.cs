/*
 * Shows a grid of seven system tiles, each with a localized title and a 0-or-1 badge, and opens
 * the matching web menu page when a tile is tapped. When the view is created, GetGridData reads a
 * badge count and a notification-read list through view models. It then builds the tiles in a
 * fixed order and sets a capped total on the launcher icon badge. A tap records the action on a
 * background task, marks that system's notifications read, gets a token with GetOTP and opens the
 * page through an ActionView intent. The tile order in GetGridData, the LanguageTxt SYS keys and
 * the click cases must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using ME.Leolin.Shortcutbadger;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Droid.Access;
using melnetra.xamarin.Droid.Adapters;
using melnetra.xamarin.ViewModels;
using Evmetra.Xamarin.Core.Droid;

namespace melnetra.xamarin.Droid.Common
{
    /// <summary>
    /// Holds no state beyond gridView and MenuDatas; everything shown is rebuilt from view models
    /// each time the view is created.
    /// </summary>
    public class OtherFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Assigned in OnCreateView; ItemClick attaches its handler to this field, so it must be
        /// assigned first.
        /// </summary>
        GridView gridView;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Builds the data, the adapter and the click handler in that order; the view-model calls
        /// inside GetGridData run here, before the grid is shown.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment's container adds the returned view
            // itself.
            View view = inflater.Inflate(Resource.Layout.fragment_other, container, false);
            // 取得Data列表
            List<GridData> gridData = GetGridData(MenuDatas);

            // 建立適配器
            ItemGridViewOtherAdapter gridViewAdapter = new ItemGridViewOtherAdapter(this, gridData);

            // The grid comes from the newly inflated view, so each recreated view gets its own
            // adapter and handler.
            gridView = (GridView)view.FindViewById(Resource.Id.gridView);
            // 設定adapter
            gridView.Adapter = gridViewAdapter;
            // item的點擊事件
            ItemClick();
            return view;
        }
        /// <summary>
        /// Public list that OnCreateView passes to GetGridData.
        /// </summary>
        public List<MenuModel> MenuDatas = new List<MenuModel>();
        #region ItemClick
        /// <summary>
        /// Each case follows the same steps: record the tap, mark notifications read for that
        /// system, get a token, open the page. Case n uses key SYS00(n+1) and system ID
        /// TYGAPP-1(n+1)00; for example, case 2 uses SYS003 and TYGAPP-1300.
        /// </summary>
        void ItemClick()
        {
            Intent intent = new Intent();
            gridView.ItemClick += (sender, e) =>
            {
                // The switch uses the adapter's item id rather than the position, so the ids must
                // run 0 to 6 in the same order GetGridData adds the tiles.
                var clickIndex = e.Parent.GetItemIdAtPosition(e.Position);
                // Ids outside 0 to 6 match no case, so such a tap does nothing.
                switch (clickIndex)
                {
                    //之服系統
                    case 0:
                        // The title falls back from the LanguageTxt value to the built-in string
                        // resource, the same choice GetGridData makes for the tile label.
                        if (string.IsNullOrEmpty(LanguageTxt.SYS001))
                        {
                            // The title is resolved before Task.Run, so the background task only
                            // receives the finished string.
                            var title = GetString(Resource.String.O_btn_org1);
                            // Task.Run is not awaited; recording continues in the background while
                            // the page opens.
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS001));
                        }
                        // Builds the read-mark request for this system ID with the literal "0",
                        // then applies it with a new Preferences instance.
                        var notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1100", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        // A separate view model instance fetches the token, which is concatenated
                        // with LangCode into the page's query string.
                        var OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        var uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1100&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        // An ActionView intent with an https Uri hands the page to whichever
                        // installed app handles web links.
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);

                        break;
                    //備品領用系統
                    case 1:
                        // Tile 1 uses key SYS002 and system ID TYGAPP-1200; only those two values
                        // and the fallback resource differ from case 0.
                        if (string.IsNullOrEmpty(LanguageTxt.SYS002))
                        {
                            var title = GetString(Resource.String.O_btn_org2);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS002));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1200", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1200&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);
                        break;
                    //請假加班系統
                    case 2:
                        if (string.IsNullOrEmpty(LanguageTxt.SYS003))
                        { 
                            var title = GetString(Resource.String.O_btn_org3);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {  
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS003));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1300", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1300&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);

                        break;
                    //公務車系統
                    case 3:
                        if (string.IsNullOrEmpty(LanguageTxt.SYS004))
                        {
                            var title = GetString(Resource.String.O_btn_org4);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS004));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1400", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1400&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);

                        break;

                    //固資建置系統
                    case 4:
                        if (string.IsNullOrEmpty(LanguageTxt.SYS005))
                        {
                            var title = GetString(Resource.String.O_btn_org5);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS005));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1500", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1500&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);

                        break;
                    //健康管理系統
                    case 5:
                        if (string.IsNullOrEmpty(LanguageTxt.SYS006))
                        {
                            var title = GetString(Resource.String.O_btn_org6);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS006));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1600", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1600&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);
                        break;
                    //一二三等獎查詢系統
                    case 6:
                        // Last tile: SYS007 with TYGAPP-1700. A new tile needs its own case here
                        // and a matching entry at the same position in GetGridData.
                        if (string.IsNullOrEmpty(LanguageTxt.SYS007))
                        {
                            var title = GetString(Resource.String.O_btn_org7);
                            Task.Run(() => RecordActionInfo(title));
                        }
                        else
                        {
                            Task.Run(() => RecordActionInfo(LanguageTxt.SYS007));
                        }
                        notificationReadViewModel = new NotificationReadViewModel().SetNotificationReadViewModel(Util.Account, "TYGAPP-1700", "0", new Network());
                        notificationReadViewModel.SetNotificationRead(new Preferences());

                        OTP = new NotificationReadViewModel().GetOTP(Util.Account, new Network());
                        uri = global::Android.Net.Uri.Parse("https://apps.example/APPMenu/P_APPMenu.aspx?SYSTEMID=TYGAPP-1700&platform=Android&lang=" + LanguageTxt.LangCode + "&Token=" + OTP);
                        intent = new Intent(Intent.ActionView, uri);
                        // 打開網頁
                        StartActivity(intent);
                        break;
                }
            };
        }
        #endregion


        /// <summary>
        /// Linear search that returns true at the first entry whose SystemID equals Service. It
        /// returns false when no entry matches or the list is empty, and it expects Data to be
        /// non-null, which GetGridData ensures before calling.
        /// </summary>
        public bool checkServiceRead(string Service, Response<List<NotificationInfo>> notificationReadDatas)
        {
            var result = false;
            foreach (var notificationReadData in notificationReadDatas.Data)
            {

                if (notificationReadData.SystemID.Equals(Service))
                {
                    result = true;
                    break;
                }
            }



            return result;
        }

        /// <summary>
        /// Adds tiles in the fixed order SYS001 to SYS007, which gives the item positions that
        /// ItemClick's switch depends on. Each tile gets an image, a title from LanguageTxt or the
        /// fallback string resource, and a badge.
        /// </summary>
        private List<GridData> GetGridData(List<MenuModel> MenuDatas)
        {
            var datas = new List<GridData>();
            var data = new GridData();

            // This count is read before the tiles are built and is used only for the launcher
            // badge total at the end.
            var badgeCountViewModel = new BadgeCountViewModel().GetBadgeCountViewModel(Util.Account, Util.AuthToken, new Network());

            var count = badgeCountViewModel.GetBadgeCount(new Preferences());

            // The notification-read list feeds both the per-tile badges and the launcher total.
            var notificationReadViewModel = new NotificationReadViewModel().GetNotificationReadViewModel(Util.Account, new Network());
            var notificationReadDatas = notificationReadViewModel.GetNotificationRead(new Preferences());
            // A read that failed or found no network comes back with no Data: nothing is marked.
            notificationReadDatas.Data = notificationReadDatas.Data ?? new List<NotificationInfo>();

            //之服系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.s01;
            if (string.IsNullOrEmpty(LanguageTxt.SYS001))
            {
                data.Title = GetString(Resource.String.O_btn_org1);
            }
            else
            {
                data.Title = LanguageTxt.SYS001;
            }
            // Convert.ToInt32 maps true to 1 and false to 0, so a tile's badge is 1 whenever any
            // entry has this key, however many entries there are.
            data.Badge = Convert.ToInt32(checkServiceRead("SYS001", notificationReadDatas));
            datas.Add(data);

            //備品領用系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.s02;
            if (string.IsNullOrEmpty(LanguageTxt.SYS002))
            {
                data.Title = GetString(Resource.String.O_btn_org2);
            }
            else
            {
                data.Title = LanguageTxt.SYS002;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS002", notificationReadDatas));
            datas.Add(data);

            //請假加班系統
            data = new GridData();
            // Image resources don't follow the tile numbers (s04b for the third tile, s06b for the
            // fifth, r5 for the seventh), so check them when reordering tiles.
            data.ImgSource = Resource.Drawable.s04b;
            if (string.IsNullOrEmpty(LanguageTxt.SYS003))
            {
                data.Title = GetString(Resource.String.O_btn_org3);
            }
            else
            {
                data.Title = LanguageTxt.SYS003;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS003", notificationReadDatas));
            datas.Add(data);

            //公務車系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.s05;
            if (string.IsNullOrEmpty(LanguageTxt.SYS004))
            {
                data.Title = GetString(Resource.String.O_btn_org4);
            }
            else
            {
                data.Title = LanguageTxt.SYS004;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS004", notificationReadDatas));
            datas.Add(data);

            //固資建置系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.s06b;
            if (string.IsNullOrEmpty(LanguageTxt.SYS005))
            {
                data.Title = GetString(Resource.String.O_btn_org5);
            }
            else
            {
                data.Title = LanguageTxt.SYS005;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS005", notificationReadDatas));
            datas.Add(data);

            //健康管理系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.s08;
            if (string.IsNullOrEmpty(LanguageTxt.SYS006))
            {
                data.Title = GetString(Resource.String.O_btn_org6);
            }
            else
            {
                data.Title = LanguageTxt.SYS006;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS006", notificationReadDatas));
            datas.Add(data);

            //一二三等獎查詢系統
            data = new GridData();
            data.ImgSource = Resource.Drawable.r5;
            if (string.IsNullOrEmpty(LanguageTxt.SYS007))
            {
                data.Title = GetString(Resource.String.O_btn_org7);
            }
            else
            {
                data.Title = LanguageTxt.SYS007;
            }
            data.Badge = Convert.ToInt32(checkServiceRead("SYS007", notificationReadDatas));
            datas.Add(data);

            // The launcher total adds the badge count to the number of list entries, not to the
            // tile badges. For example, a count of 90 and 15 entries gives 105, which is capped to
            // 99.
            var num = count + notificationReadDatas.Data.Count;
            if (num > 99)
                num = 99;
            // Sets the number on the app's launcher icon through ShortcutBadger, using the
            // fragment's Context.
            ShortcutBadger.ApplyCount(Context, num);
            return datas;
        }

        /// <summary>
        /// Builds an action record from the account, the N_title_append string and the tile title,
        /// then records it with a new Preferences instance.
        /// </summary>
        private async void RecordActionInfo(string action)
        {
            var helper = new NotificationHelper();
            var actionInfo = helper.GetActionInfo(Util.Account, GetString(Resource.String.N_title_append), action);

            // Recording runs on a further pooled task; the method returns to its caller at this
            // await.
            await Task.Run(() => helper.RecordActionInfo(actionInfo, new Preferences()));
        }
    }
}
