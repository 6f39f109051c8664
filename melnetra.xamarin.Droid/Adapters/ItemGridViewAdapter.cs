using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Droid.Common;

namespace melnetra.xamarin.Droid.Adapters
{
    /// <summary>
    /// Menu tile grid; each tile shows an icon, a two-line title and a badge for its unread count.
    /// </summary>
    public class ItemGridViewAdapter : BaseAdapter
    {
        private List<string> lists;      //存放要顯示的文字
        private List<GridData> gridDatas; //存放要顯示的文字與來源
        private Android.Support.V4.App.Fragment activity;
        //建構式
        public ItemGridViewAdapter()
        {

        }
        /// <summary>
        /// Leaves gridDatas null, so Count and GetView throw if this constructor is used.
        /// </summary>
        public ItemGridViewAdapter(Android.Support.V4.App.Fragment activity, List<String> lists)
        {
            //実行するカレント(自分自身)を取得
            this.activity = activity;
            this.lists = lists;
        }
        public ItemGridViewAdapter(Android.Support.V4.App.Fragment activity, List<GridData> gridDatas)
        {
            //実行するカレント(自分自身)を取得
            this.activity = activity;
            this.gridDatas = gridDatas;
        }
        public override int Count
        {
            get
            {
                // Throws when gridDatas is null, as after the parameterless or string-list
                // constructor.
                return gridDatas.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            //如果畫面上不存在物件,就建立一個含薪的物件,若存在,返回原物件
            View gridView = convertView ?? activity.Activity.LayoutInflater.Inflate(Resource.Layout.item_grid_view, parent, false);
            ImageView image = gridView.FindViewById<ImageView>(Resource.Id.imgMenuIconImportant);
            TextView item = gridView.FindViewById<TextView>(Resource.Id.lblMenuTitleImportant);
            TextView badge = gridView.FindViewById<TextView>(Resource.Id.msgBadge);

            image.SetImageResource(gridDatas[position].ImgSource);
            item.Text = gridDatas[position].Title;
            item.SetLines(2);
            int pendingCount = gridDatas[position].Badge;
            // Zero or negative hides the badge; a positive count shows it again, since a recycled
            // view may come in hidden.
            if (pendingCount > 0)
            {
                badge.Text = pendingCount.ToString();
                badge.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                badge.Visibility = Android.Views.ViewStates.Invisible;
            }
            return gridView;
        }

    }
}
