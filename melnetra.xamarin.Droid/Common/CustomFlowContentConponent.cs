/*
 * Shows one key/value row of flow content inside an inflated layout. The row can be filled three
 * ways: as plain text, as a value that opens a link when tapped, or as text built from a list of
 * Detail records. The constructor inflates the layout into this view and caches the row container,
 * both text views and the detail image. Every setter writes into those cached views, so the
 * constructor must have run first. The detail setter also reveals the image and wires a click on
 * the row that serializes the Detail list to JSON and opens FlowContentDetailActivity with it.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Droid.Controllers;

namespace melnetra.xamarin.Droid.Common
{
    public class CustomFlowContentConponent : RelativeLayout
    {
        private TextView customKey;
        private TextView customValue;
        private ImageView detail;
        private RelativeLayout layout;
        /// <summary>
        /// Kept as an Activity rather than a plain Context because the click handler in
        /// SetDetailData starts an activity and reads string resources from it.
        /// </summary>
        private Activity context;
        public CustomFlowContentConponent(Activity context) : base(context)
        {
            LayoutInflater mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            mInflater.Inflate(Resource.Layout.Layout_Common_Custom_FlowContent_Conponent, this);
            this.context = context;
            layout = this.FindViewById<RelativeLayout>(Resource.Id.customFlowContentConponentLayout);
            customKey = (TextView)this.FindViewById(Resource.Id.customFlowContentConponentKeyText);
            customValue = (TextView)this.FindViewById(Resource.Id.customFlowContentConponentValueText);
            detail = (ImageView)this.FindViewById(Resource.Id.customFlowContentConponentDetailImg);
        }

        /// <summary>
        /// 僅需自定義Key及Value的關鍵字及變數，即可顯示於頁面端
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetData(string name, string value)
        {
            customKey.Text = name;
            customValue.Text = value;
        }

        /// <summary>
        /// 僅需自定義Key及Value的關鍵字及變數，即可連結開啟Value上的鏈結
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="url"></param>
        public void SetUrlData(string name, string value, string url)
        {
            // A null value throws on value.Length below before any view is changed.
            SpannableString spannableString= new SpannableString(value);
            // The span runs from index 0 to value.Length, so tapping any part of the value opens
            // url.
            spannableString.SetSpan(new URLSpan(url), 0, value.Length, SpanTypes.ExclusiveInclusive);
            customKey.Text = name;
            // LinkMovementMethod makes the URLSpan react to taps; without it the text only looks
            // like a link.
            customValue.MovementMethod = LinkMovementMethod.Instance;
            customValue.TextFormatted = spannableString;
        }

        /// <summary>
        /// 串接後端細部內容，並可點開
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="detail"></param>
        public void SetDetailData(string name, string value, List<Detail> detail)
        {           
            // With two or more details, the text shown is the first DetailItems entry of each
            // detail, one per line, and the value argument is ignored. With zero or one detail,
            // value is shown as is. Each detail needs at least one DetailItems entry, or the index
            // throws.
            if (detail.Count > 1)
            {
                string temp="";
                for (int i = 0; i < detail.Count; i++)
                {                    
                    // Each pass prepends a newline, so for item values A and B, temp becomes a
                    // newline, A, a newline, then B.
                    temp = temp+"\n"+ detail[i].DetailItems[0].Value;
                }
                customKey.Text = name;
                // Substring(1) drops that leading newline, leaving A on the first line and B on
                // the second.
                customValue.Text = temp.Substring(1);
            }
            else
            {
                customKey.Text = name;
                customValue.Text = value;
            }
           
            this.detail.Visibility = ViewStates.Visible;

            // The lambda captures the detail parameter, not the field of the same name, and
            // serializes it when the row is clicked.
            this.layout.Click += (sender, e) =>
            {
                Intent intent = new Intent(context, typeof(FlowContentDetailActivity)); //宣告一個Intent
                // The same FlowDetailTag string is used as both the extra's key and its value.
                intent.PutExtra(context.GetString(Resource.String.FlowDetailTag), context.GetString(Resource.String.FlowDetailTag)); //傳入DetailTag到Intentu實例
                intent.PutExtra(context.GetString(Resource.String.FlowContentDetails), JsonConvert.SerializeObject(detail)); //序列化DetailList(物件類別)；型態為"System.Collections.Generic.List`1[melnetra.xamarin.Domains.Models.Detail]"
                context.StartActivity(intent); //檢視FlowContentDetailActivity
            };
        }
    }
}
