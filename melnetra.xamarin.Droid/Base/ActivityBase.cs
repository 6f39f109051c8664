/*
 * Base activity that exposes the Main application object and shows view-model errors: on
 * ErrorEvent it closes the progress dialog and shows the message in an alert.
 */
using Android.App;
using Evmetra.Xamarin.Core.Droid;
using melnetra.xamarin.ViewModels;

namespace melnetra.xamarin.Droid
{
    public class ActivityBase : Activity
    {
        protected Base.Main AppApplication
        {
            get { return (Base.Main)Application; }
        }

        /// <summary>
        /// ViewModel 發生錯誤時關閉讀取動畫並以提示視窗顯示
        /// </summary>
        protected void SetVMErrorEvent(ViewModelBase viewModel)
        {
            ShowVMError(this, viewModel);
        }

        /// <summary>
        /// Static and given the activity, so a fragment such as PeopleFragment can use it too;
        /// RunOnUiThread moves the dialog work to the UI thread whatever thread raises the event.
        /// </summary>
        internal static void ShowVMError(Activity activity, ViewModelBase viewModel)
        {
            viewModel.ErrorEvent += (sender, e) => activity.RunOnUiThread(() =>
            {
                UIHelper.CloseProgress(activity);
                UIHelper.ShowAlert(activity, Util.Messages.Tips, e.ErrorMessage, Util.Messages.OK);
            });
        }
    }
}
