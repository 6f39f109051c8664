using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Droid.Common;

namespace melnetra.xamarin.Droid.Adapters
{
    /// <summary>
    /// Same as ItemGridViewAdapter but with the item_grid_view_other layout and its view ids.
    /// </summary>
    public class ItemGridViewOtherAdapter : BaseAdapter
    {
        private List<string> lists;      //存放要顯示的文字
        private List<GridData> gridDatas; //存放要顯示的文字與來源
        private Android.Support.V4.App.Fragment activity;
        //建構式
        public ItemGridViewOtherAdapter()
        {

        }
        /// <summary>
        /// This constructor leaves gridDatas null, so Count and GetView throw if it is used.
        /// </summary>
        public ItemGridViewOtherAdapter(Android.Support.V4.App.Fragment activity, List<String> lists)
        {
            //実行するカレント(自分自身)を取得
            this.activity = activity;
            this.lists = lists;
        }
        public ItemGridViewOtherAdapter(Android.Support.V4.App.Fragment activity, List<GridData> gridDatas)
        {
            //実行するカレント(自分自身)を取得
            this.activity = activity;
            this.gridDatas = gridDatas;
        }
        public override int Count
        {
            get
            {
                // Throws if built with the parameterless or string-list constructor, since
                // gridDatas is then null.
                return gridDatas.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns null, so callers cannot get a tile through GetItem.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            //如果畫面上不存在物件,就建立一個含薪的物件,若存在,返回原物件
            View gridView = convertView ?? activity.Activity.LayoutInflater.Inflate(Resource.Layout.item_grid_view_other, parent, false);
            ImageView image = gridView.FindViewById<ImageView>(Resource.Id.imgMenuIcon);
            TextView item = gridView.FindViewById<TextView>(Resource.Id.lblMenuTitle);
            TextView badge = gridView.FindViewById<TextView>(Resource.Id.msgBadgeOther);

            image.SetImageResource(gridDatas[position].ImgSource);
            item.Text = gridDatas[position].Title;
            // Two lines keep tiles the same height whatever the title length.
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
