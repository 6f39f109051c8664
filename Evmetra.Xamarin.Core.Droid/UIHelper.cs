/*
 * Extension methods for showing alerts, confirmations, a progress dialog, toasts and keyboard
 * dismissal on Android. Alert and confirm dialogs cannot be cancelled, so a button press is their
 * only way to close, and the awaitable variants turn that press into a completed Task. The
 * progress dialog is kept in one static field shared by ShowProgress and CloseProgress.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System.Threading.Tasks;

namespace Evmetra.Xamarin.Core.Droid
{
    public static class UIHelper
    {
        /// <summary>
        /// Only one progress dialog is tracked; a second ShowProgress closes the first before it
        /// replaces the reference.
        /// </summary>
        private static ProgressDialog progress = null;

        /// <summary>
        /// Fire-and-forget: returns right after showing, without waiting for the button.
        /// </summary>
        public static void ShowAlert(this Context context, string title, string message, string dismissButtonText = "OK")
        {
            CreateAlert(context, title, message, dismissButtonText);
        }

        public static Task ShowAlertAndWait(this Context context, string title, string message, string dismissButtonText = "OK")
        {
            // The task completes with true when the dismiss button is pressed. Because the dialog
            // cannot be cancelled, that press is the only way it finishes.
            var task = new TaskCompletionSource<bool>();
            CreateAlert(context, title, message, dismissButtonText, () => task.SetResult(true));
            return task.Task;
        }

        private static void CreateAlert(this Context context, string title, string message, string dismissButtonText, System.Action action = null)
        {
            AlertDialog alert;

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetCancelable(false);
            // Set to null before the click lambda captures it. The lambda reads the variable only
            // on click, after Create has assigned it below.
            alert = null;
            builder.SetPositiveButton(dismissButtonText, (sender, e) =>
            {
                alert.Dismiss();
                // The callback runs after dismissal, so a waiting caller resumes with the dialog
                // already closed.
                if (action != null)
                    action();
            });
            alert = builder.Create();
            alert.SetMessage(message);
            alert.SetTitle(title);
            alert.Show();
        }

        public static Task<bool> ShowConfirm(this Context context, string title, string message, string okButtonText = "OK", string cancelButtonText = "Cancel")
        {
            // Declared before the lambdas so they can capture it. It is assigned by Create before
            // any button can be clicked.
            AlertDialog alertConfirm = null;
            // Each dialog's buttons complete its own task, so confirms opened one over another
            // each get their answer.
            var confirmTask = new TaskCompletionSource<bool>();
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetCancelable(false);
            builder.SetPositiveButton(okButtonText, (sender, e) =>
            {
                // Completed before dismissing so the awaiting caller gets the answer.
                confirmTask.TrySetResult(true);
                alertConfirm.Dismiss();
            });
            builder.SetNegativeButton(cancelButtonText, (sender, e) =>
            {
                // TrySetResult ignores a second completion instead of throwing if a button fires
                // again.
                confirmTask.TrySetResult(false);
                alertConfirm.Dismiss();
            });
            alertConfirm = builder.Create();
            alertConfirm.SetMessage(message);
            alertConfirm.SetTitle(title);
            alertConfirm.Show();
            return confirmTask.Task;
        }

        /// <summary>
        /// 開啟讀取動畫
        /// </summary>
        /// <param name="context"></param>
        /// <param name="message">讀取時顯示的標題</param>
        /// <returns></returns>
        public static ProgressDialog ShowProgress(this Context context, string message)
        {
            // Each call creates a new dialog; one still showing is closed first, since the static
            // reference is its only handle.
            CloseProgress(context);
            // The new dialog overwrites the static reference even if the previous one was no
            // longer showing.
            progress = new ProgressDialog(context);
            progress.SetCancelable(false);
            progress.SetCanceledOnTouchOutside(false);
            progress.SetMessage(message);
            progress.Show();
            return progress;
        }

        /// <summary>
        /// 關閉讀取動畫
        /// </summary>
        /// <param name="context"></param>
        public static void CloseProgress(this Context context)
        {
            // Cancel is called only while the dialog is showing. The static reference is kept, so
            // a later call just sees IsShowing as false.
            if (progress != null && progress.IsShowing)
            {
                progress.Cancel();
            }
        }

        /// <summary>
        /// Toast 3.5秒
        /// </summary>
        /// <param name="context"></param>
        /// <param name="message"></param>
        public static void ShowToast(this Context context, string message)
        {
            Toast toast = Toast.MakeText(context, message, ToastLength.Long);
            toast.Show();
        }

        /// <summary>
        /// 按下除了 EditText 的地方將鍵盤收起
        /// </summary>
        /// <param name="context"></param>
        public static void SetAutoKeyboardDismiss(this Activity context)
        {
            // Each call adds another Touch handler to the root view. On finger-up, the keyboard is
            // hidden using the window token of whichever EditText holds focus.
            context.Window.DecorView.RootView.Touch += (sender, e) =>
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                    IBinder token = FindEditTextFocus(sender as ViewGroup);
                    imm.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                }
            };
        }

        /// <summary>
        /// Depth-first search that returns the window token of the first focused EditText, or null
        /// if none is focused. A focused EditText ends the search at once, and a token found in a
        /// nested group stops the outer loop too.
        /// </summary>
        private static IBinder FindEditTextFocus(ViewGroup view)
        {
            int len = view.ChildCount;
            IBinder token = null;
            for (int idx = 0; idx < len; idx++)
            {
                View child = view.GetChildAt(idx);
                if (child is EditText && child.IsFocused)
                {
                    token = child.WindowToken;
                    break;
                }
                // Only groups with children are searched, since empty ones cannot hold an
                // EditText.
                if (child is ViewGroup && ((ViewGroup)child).ChildCount > 0)
                {
                    token = FindEditTextFocus(child as ViewGroup);
                    if (token != null)
                    {
                        break;
                    }
                }
            }
            return token;
        }
    }
}
