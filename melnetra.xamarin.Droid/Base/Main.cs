/*
 * Application object that stamps the launch time into Util.sDate in OnCreate. It also carries one
 * untyped object between screens, which GetTempObject reads back with a cast.
 */
using System;
using Android.App;
using Android.Runtime;
using melnetra.xamarin.ViewModels;

namespace melnetra.xamarin.Droid.Base
{
    /// <summary>
    /// 應用程式：保存畫面之間傳遞的暫存物件
    /// </summary>
    [Application]
    public class Main : Application
    {
        public Main(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // 啟動時間，LoginActivity 以此記錄啟動耗時
            Util.sDate = DateTime.Now;
        }

        /// <summary>
        /// 暫存物件，例如登入成功後的使用者資料
        /// </summary>
        public object TempObject { get; set; }

        public T GetTempObject<T>()
        {
            // Throws InvalidCastException when TempObject holds another type; a null comes back as
            // null for a reference type.
            return (T)TempObject;
        }
    }
}
