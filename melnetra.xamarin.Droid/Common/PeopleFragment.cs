/*
 * Fragment that lists the user's flows. OnCreateView inflates the list, binds an adapter to the
 * flowInfos field and starts the async load. The load fills flowInfos from the server, stores the
 * pending subset in Util.DataLists for FlowContentActivity's previous and next buttons, and
 * refreshes the adapter. Tapping a row opens FlowContentActivity with that form's uuid, Opration
 * and Command.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Droid.Adapters;
using melnetra.xamarin.Droid.Controllers;
using melnetra.xamarin.ViewModels;
using Evmetra.Xamarin.Core.Droid;

namespace melnetra.xamarin.Droid.Common
{
    /// <summary>
    /// 待簽核清單：點選後開啟該表單；已簽核的表單帶著當時的簽核結果與意見
    /// </summary>
    public class PeopleFragment : Android.Support.V4.App.Fragment
    {
        ListView listView;
        List<FlowInfo> flowInfos = new List<FlowInfo>();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_people, container, false);
            listView = view.FindViewById<ListView>(Resource.Id.listView);
            // The adapter holds the flowInfos list itself, so AddRange followed by
            // NotifyDataSetChanged is how the loaded rows appear.
            listView.Adapter = new ItemFlowDataListAdapter(flowInfos, Activity);
            listView.ItemClick += (sender, e) =>
            {
                // The position indexes flowInfos directly, because the adapter shows that list in
                // the same order.
                var flowInfo = flowInfos[e.Position];
                Intent intent = new Intent(Activity, typeof(FlowContentActivity));
                // FlowContentActivity.OnCreate reads these three extras back under the same keys.
                intent.PutExtra(Util.CheckValue.FlowContent, flowInfo.Uuid);
                intent.PutExtra(nameof(FlowInfo.Opration), flowInfo.Opration);
                intent.PutExtra(nameof(FlowInfo.Command), flowInfo.Command);
                StartActivity(intent);
            };
            LoadFlowDataList();
            return view;
        }

        private async void LoadFlowDataList()
        {
            var flowDataListViewModel = new FlowDataListViewModel().GetFlowDataListViewModel(Util.Account, Util.AuthToken, new Network());
            // A fragment is not an ActivityBase, so the static helper is given the host activity
            // instead.
            ActivityBase.ShowVMError(Activity, flowDataListViewModel);
            var response = await flowDataListViewModel.GetFlowDataList(new Preferences());
            // 失敗時伺服器回傳的 Data 為 null
            if (response.Data != null)
            {
                flowInfos.AddRange(response.Data);
            }
            // 上一筆/下一筆只在待簽核的表單間移動
            Util.DataLists = flowDataListViewModel.GetNeedSubmitDataList(flowInfos);
            ((ItemFlowDataListAdapter)listView.Adapter).NotifyDataSetChanged();
        }
    }
}
