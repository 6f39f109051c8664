/*
 * Screen for one form. LoadFlowContent fetches the form's rows and then its sign-off progress, and
 * fills three layouts, ending with a submit section built from the content. Util.DataLists, filled
 * by PeopleFragment, is the list that previous and next walk. Each load recomputes prevOrNext from
 * that list, and the buttons and the submit visibility read that field. Moving reloads the form in
 * this same activity rather than starting a new one. Submitting first checks the text length, then
 * posts the form and finishes the activity after a success alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Droid.Common;
using melnetra.xamarin.ViewModels;
using Evmetra.Xamarin.Core.Droid;

namespace melnetra.xamarin.Droid.Controllers
{
    /// <summary>
    /// 表單內容：欄位、簽核進度、同意/退回與意見；上一筆/下一筆在待簽核清單間移動
    /// </summary>
    [Activity(Label = "@string/app_name", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FlowContentActivity : ActivityBase
    {
        private LinearLayout flowContentLayout;
        private LinearLayout flowProgressLayout;
        private LinearLayout flowSubmitLayout;
        private TextView txtPage;
        private TextView txtNoData;
        private Button btnSubmit;
        private CustomFlowContentSubmit customFlowContentSubmit;
        /// <summary>
        /// Recomputed at the start of every load; the previous and next handlers read it at click
        /// time, so they step from whichever form was loaded last.
        /// </summary>
        private FlowContentViewModel.PrevOrNext prevOrNext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.FlowContent);
            flowContentLayout = FindViewById<LinearLayout>(Resource.Id.flowContentLayout);
            flowProgressLayout = FindViewById<LinearLayout>(Resource.Id.flowProgressLayout);
            flowSubmitLayout = FindViewById<LinearLayout>(Resource.Id.flowSubmitLayout);
            txtPage = FindViewById<TextView>(Resource.Id.txtPage);
            txtNoData = FindViewById<TextView>(Resource.Id.txtNoData);
            btnSubmit = FindViewById<Button>(Resource.Id.btnSubmit);
            btnSubmit.Click += BtnSubmit_Click;
            FindViewById<Button>(Resource.Id.btnPrev).Click += (sender, e) => MoveTo(prevOrNext.PrevUuid);
            FindViewById<Button>(Resource.Id.btnNext).Click += (sender, e) => MoveTo(prevOrNext.NextUuid);

            // The uuid, Opration and Command come from the extras PeopleFragment set; only this
            // first load receives the last two.
            LoadFlowContent(Intent.GetStringExtra(Util.CheckValue.FlowContent), Intent.GetStringExtra(nameof(FlowInfo.Opration)), Intent.GetStringExtra(nameof(FlowInfo.Command)));
        }

        private void MoveTo(int index)
        {
            // An index outside the list, such as -1, is ignored and the current form stays on
            // screen.
            if (index >= 0 && index < Util.DataLists.Count)
            {
                // Previous and next only reach pending forms, so no earlier result or opinion is
                // passed.
                LoadFlowContent(Util.DataLists[index].Uuid, null, null);
            }
        }

        private async void LoadFlowContent(string uuid, string opration, string command)
        {
            // The page text is set before any await, so it changes at once while the content is
            // still loading.
            prevOrNext = new FlowContentViewModel.PrevOrNext().GetPrevOrNextUuid(Util.DataLists, uuid);
            txtPage.Text = prevOrNext.CurrentPage + " / " + prevOrNext.Total;
            // Clearing all three layouts keeps a reload from stacking the old form's views under
            // the new ones.
            flowContentLayout.RemoveAllViews();
            flowProgressLayout.RemoveAllViews();
            flowSubmitLayout.RemoveAllViews();

            var flowContentViewModel = new FlowContentViewModel().GetFlowContentViewModel(Util.Account, Util.AuthToken, uuid, new Network());
            // Each load makes a new view model and gives it its own handler, which closes the
            // progress dialog and shows any error.
            SetVMErrorEvent(flowContentViewModel);
            UIHelper.ShowProgress(this, Util.Messages.Loading);

            var content = await flowContentViewModel.GetFlowContent(new Preferences());
            // On failure nothing below runs, and closing the progress dialog is left to the
            // ErrorEvent handler subscribed above.
            if (!content.IsSuccess)
            {
                return;
            }
            // Only rows whose Visible equals Util.CheckValue.IsVisible are shown, in the order the
            // server sent them.
            foreach (var flowRowItem in content.Data.FlowRowItems.Where(o => o.Visible == Util.CheckValue.IsVisible))
            {
                var conponent = new CustomFlowContentConponent(this);
                // Detail groups take precedence over a link: a row with both opens its details,
                // and a row with neither shows only its name and value.
                if (flowRowItem.Details != null && flowRowItem.Details.Count > 0)
                {
                    conponent.SetDetailData(flowRowItem.Name, flowRowItem.Value, flowRowItem.Details);
                }
                else if (!string.IsNullOrEmpty(flowRowItem.Url))
                {
                    conponent.SetUrlData(flowRowItem.Name, flowRowItem.Value, flowRowItem.Url);
                }
                else
                {
                    conponent.SetData(flowRowItem.Name, flowRowItem.Value);
                }
                flowContentLayout.AddView(conponent);
            }

            var progress = await flowContentViewModel.GetFlowSignProgress(new Preferences());
            // A null progress list is treated as empty, so the no-data check and the loop still
            // run.
            var signoffItems = progress.Data ?? new List<SignoffItem>();
            txtNoData.Visibility = flowContentViewModel.IsSignOffItemsNoData(signoffItems) ? ViewStates.Visible : ViewStates.Gone;
            foreach (var signoffItem in signoffItems)
            {
                var customFlowSubmitProgress = new CustomFlowSubmitProgress(this);
                customFlowSubmitProgress.SetManagerName(signoffItem.Title);
                // A step with no detail lines shows only its title.
                foreach (var item in signoffItem.SignoffDetails ?? new List<DetailItem>())
                {
                    customFlowSubmitProgress.SetSubmitData(item.Name, item.Value);
                }
                flowProgressLayout.AddView(customFlowSubmitProgress);
            }

            // The submit section keeps content.Data and whether the form was already signed;
            // BtnSubmit_Click reads its model from this field.
            customFlowContentSubmit = new CustomFlowContentSubmit(this, content.Data, prevOrNext.IsSubmited, opration, command);
            flowSubmitLayout.AddView(customFlowContentSubmit);
            // An already signed form can be viewed but not submitted again.
            btnSubmit.Visibility = prevOrNext.IsSubmited ? ViewStates.Gone : ViewStates.Visible;
            UIHelper.CloseProgress(this);
        }

        /// <summary>
        /// Uses the submit section of the form loaded last.
        /// </summary>
        private async void BtnSubmit_Click(object sender, EventArgs e)
        {
            var formSubmitViewModel = new FormSubmitViewModel();
            FormSubmitModel formSubmitModel = customFlowContentSubmit.GetFormSubmitModel();
            // The length check runs before any network call or progress dialog; a non-empty
            // message stops the submit here with an alert.
            string message = formSubmitViewModel.CheckContentLength(formSubmitModel);
            if (!string.IsNullOrEmpty(message))
            {
                UIHelper.ShowAlert(this, Util.Messages.Tips, message, Util.Messages.OK);
                return;
            }

            // Returns the configured view model, which replaces the one used only for the length
            // check.
            formSubmitViewModel = formSubmitViewModel.GetFormSubmitViewModel(formSubmitModel, new Network());
            SetVMErrorEvent(formSubmitViewModel);
            UIHelper.ShowProgress(this, Util.Messages.Loading);
            var response = await formSubmitViewModel.FormSubmit(new Preferences());
            // On failure the ErrorEvent handler closes the progress dialog; on success the alert
            // is awaited, so Finish runs only after the user closes it.
            if (response.IsSuccess)
            {
                UIHelper.CloseProgress(this);
                await UIHelper.ShowAlertAndWait(this, Util.Messages.Tips, Util.Messages.Success, Util.Messages.OK);
                Finish();
            }
        }
    }
}
