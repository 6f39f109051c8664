using Android.Support.V7.App;
using melnetra.xamarin.Droid.Controllers;
using melnetra.xamarin.ViewModels;

namespace melnetra.xamarin.Droid
{
    public class ActionBarActivityBase : AppCompatActivity
    {
        protected Base.Main AppApplication
        {
            get { return (Base.Main)Application; }
        }

        /// <summary>
        /// 時效過期等訊息留在 Util.Message 時回到登入頁，傳回 true 讓畫面關閉
        /// </summary>
        protected bool CheckMessage()
        {
            if (string.IsNullOrEmpty(Util.Message))
            {
                return false;
            }
            StartActivity(typeof(LoginActivity));
            return true;
        }
    }
}
