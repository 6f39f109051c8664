/*
 * Shows one approval step as a block with a manager caption and three optional groups: manager,
 * sign and date. The constructor inflates the layout into the view, and Init caches its children,
 * so the setters work any number of times afterwards. SetSubmitData picks a group by parsing the
 * field name into an enum member. It then makes that group visible and writes the name as its
 * label and the value beside it.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Evmetra.Xamarin.Core;
using APP = melnetra.xamarin.Droid.Base.Main;

namespace melnetra.xamarin.Droid.Common
{

    public class CustomFlowSubmitProgress : RelativeLayout
    {
        //enum 職稱/簽核人員/簽核意見/簽核內容/簽核日期

        enum xmlName
        {
            職稱, 簽核人員, 簽核意見, 簽核內容, 簽核日期
        }

        private RelativeLayout signContent;
        private RelativeLayout managerContent;
        private RelativeLayout dateContent;

        private TextView manager;
        private TextView managerName;
        private TextView managerValue;
        private TextView signName;
        private TextView signValue;
        private TextView dateName;
        private TextView dateValue;

        public CustomFlowSubmitProgress(Context context) : base(context)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.FlowSubmitProgress, this);
            Init();
        }

        /// <summary>
        /// Shows the caption and sets its text; it does not touch the three groups filled by
        /// SetSubmitData.
        /// </summary>
        public void SetManagerName(string manager)
        {
            this.manager.Visibility = ViewStates.Visible;
            this.manager.Text = manager;
        }

        public void SetSubmitData(string name, string value)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
            // matches none of the five members.
            var xName = (xmlName)Enum.Parse(typeof(xmlName), name);
            switch (xName)
            {
                // Two field names share the manager group, so if both arrive, the later call
                // overwrites the earlier label and value.
                case xmlName.職稱:
                case xmlName.簽核人員:
                    managerContent.Visibility = ViewStates.Visible;
                    managerName.Text = name;
                    managerValue.Text = value;
                    break;
                case xmlName.簽核意見:
                case xmlName.簽核內容:
                    signContent.Visibility = ViewStates.Visible;
                    signName.Text = name;
                    signValue.Text = value;
                    break;
                // Only one field name feeds the date group; for example, a 簽核日期 pair shows that
                // name as the label and its value beside it.
                case xmlName.簽核日期:
                    dateContent.Visibility = ViewStates.Visible;
                    dateName.Text = name;
                    dateValue.Text = value;
                    break;
            }
        }

        /// <summary>
        /// Must run after the inflate in the constructor; before that, none of these ids exist
        /// among the view's children.
        /// </summary>
        private void Init()
        {
            manager = FindViewById<TextView>(Resource.Id.manager);
            managerContent = FindViewById<RelativeLayout>(Resource.Id.manager_content);
            managerName = FindViewById<TextView>(Resource.Id.manager_name);
            managerValue = FindViewById<TextView>(Resource.Id.manager_value);
            signContent = FindViewById<RelativeLayout>(Resource.Id.sign_content);
            signName = FindViewById<TextView>(Resource.Id.sign_name);
            signValue = FindViewById<TextView>(Resource.Id.sign_value);
            dateContent = FindViewById<RelativeLayout>(Resource.Id.date_content);
            dateName = FindViewById<TextView>(Resource.Id.date_name);
            dateValue = FindViewById<TextView>(Resource.Id.date_value);
        }
    }

}
