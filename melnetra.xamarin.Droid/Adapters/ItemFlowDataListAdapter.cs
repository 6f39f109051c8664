/*
 * Binds a list of FlowInfo records to rows of the layout_pending_flow view. Count and the indexer
 * read the list directly, and GetView fills four text fields per row: sender and time through
 * format strings from the resources, and priority through FlowDataListViewModel. The list is held
 * by reference in the public FlowInfos field, so changes to it appear when the adapter is told to
 * refresh.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using melnetra.xamarin.Domains;
using melnetra.xamarin.ViewModels;

namespace melnetra.xamarin.Droid.Adapters
{
    /// <summary>
    /// 待審核清單
    /// </summary>
    public class ItemFlowDataListAdapter: BaseAdapter<string>
    {
        /// <summary>
        /// 存放待審核資訊
        /// </summary>
        public List<FlowInfo> FlowInfos;
        private Context context;

        public ItemFlowDataListAdapter(List<FlowInfo> flowInfos, Context context)
        {
            FlowInfos = flowInfos;
            this.context = context;
        }
        /// <summary>
        /// 待審核清單之項目
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public override string this[int position]
        {
            // The indexer yields the row's Uuid string, which is why the adapter's item type is
            // string.
            get { return FlowInfos[position].Uuid; }
        }
        /// <summary>
        /// 待審核清單之筆數
        /// </summary>
        /// <returns></returns>
        public override int Count
        {
            get { return FlowInfos.Count; }
        }

        public override long GetItemId(int position)
        {
            // Ids are row positions, so they shift when items are inserted or removed.
            return position;
        }
        /// <summary>
        /// 待審核清單
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater layoutInflater = LayoutInflater.FromContext(context);
            // A recycled row is reused and every field below is overwritten. A new row is inflated
            // with attachToRoot false, so the list attaches it itself.
            View section = convertView ?? layoutInflater.Inflate(Resource.Layout.layout_pending_flow, parent, false);

            TextView txtFlowName = section.FindViewById<TextView>(Resource.Id.txt_item_flowname);
            TextView txtFlowSender = section.FindViewById<TextView>(Resource.Id.txt_item_flowsender);
            TextView txtFlowDateTime = section.FindViewById<TextView>(Resource.Id.txt_item_flowdatetime);
            TextView txtFlowPriority = section.FindViewById<TextView>(Resource.Id.txt_item_priority);

            txtFlowName.Text = FlowInfos[position].MessageName;
            // The resource string supplies the label text, and string.Format places the sender
            // name into it.
            txtFlowSender.Text = string.Format(context.GetString(Resource.String.lblSenderName),FlowInfos[position].SenderName);
            txtFlowDateTime.Text = string.Format(context.GetString(Resource.String.lblFinalSendDT),FlowInfos[position].SendDatetime);
            // A new FlowDataListViewModel is created for each row only to turn the Priority value
            // into display text.
            txtFlowPriority.Text = new FlowDataListViewModel().GetPriorityValue(FlowInfos[position].Priority);
            return section;
        }
    }
}
