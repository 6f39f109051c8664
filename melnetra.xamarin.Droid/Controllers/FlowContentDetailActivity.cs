/*
 * Detail screen for one form row. It reads a JSON list of Detail groups from the intent and adds
 * one name/value row per DetailItem, group after group, to flowDetailLayout. Both extras are keyed
 * by the text of string resources: FlowDetailTag only has to be present, and FlowContentDetails
 * carries the JSON.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Droid.Common;
using Newtonsoft.Json;

namespace melnetra.xamarin.Droid.Controllers
{
    /// <summary>
    /// 表單明細：顯示 CustomFlowContentConponent.SetDetailData 傳入的明細
    /// </summary>
    [Activity(Label = "@string/app_name", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FlowContentDetailActivity : ActivityBase
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.FlowContentDetail);
            var layout = FindViewById<LinearLayout>(Resource.Id.flowDetailLayout);

            // Without the tag extra the screen stays empty; the sender must use the same resource
            // strings as keys.
            if (Intent.GetStringExtra(GetString(Resource.String.FlowDetailTag)) != null)
            {
                var details = JsonConvert.DeserializeObject<List<Detail>>(Intent.GetStringExtra(GetString(Resource.String.FlowContentDetails)));
                // The groups are flattened: two groups of three and two items give five rows.
                foreach (var detail in details)
                {
                    foreach (var item in detail.DetailItems)
                    {
                        var customFlowContentDetails = new CustomFlowContentDetails(this);
                        customFlowContentDetails.SetData(item.Name, item.Value);
                        layout.AddView(customFlowContentDetails);
                    }
                }
            }
        }
    }
}
