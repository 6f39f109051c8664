/*
 * Shows one name/value pair inside a layout that is inflated into this view. The constructor
 * inflates the layout and then calls Init to cache the container and both text views. SetData
 * writes into those views, so Init must run after the inflate or its lookups return nothing.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Droid.Common
{
    public class CustomFlowContentDetails : RelativeLayout
    {
        private RelativeLayout customFlowContentDetails_Layout;
        private TextView customName;
        private TextView customValue;        

        public CustomFlowContentDetails(Context context) : base(context)
        {
            LayoutInflater mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            mInflater.Inflate(Resource.Layout.Layout_Common_Custom_FlowContent_Details, this);
            // Init must come after Inflate because FindViewById searches only this view's
            // children.
            Init();
        }

        /// <summary>
        /// Overwrites both texts on each call; null clears a text view.
        /// </summary>
        public void SetData(string name, string value)
        {
            customName.Text = name;
            customValue.Text = value;
        }

        private void Init()
        {
            customFlowContentDetails_Layout = this.FindViewById<RelativeLayout>(Resource.Id.customFlowContentDetails_Layout);
            customName = (TextView)this.FindViewById(Resource.Id.customFlowContentDetails_Name);
            customValue = (TextView)this.FindViewById(Resource.Id.customFlowContentDetails_Value);            
        }
    }
}
