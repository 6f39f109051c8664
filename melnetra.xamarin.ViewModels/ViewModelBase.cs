/*
 * Base of the view models: ParsingErrorMsg maps a server code to display text and raises
 * ErrorEvent with it, which ActivityBase turns into an alert.
 */
using System;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.ViewModels
{
    /// <summary>
    /// Base of every view model: raises the error event that a screen subscribes to.
    /// </summary>
    public class ViewModelBase
    {
        public event EventHandler<ErrorInfo> ErrorEvent;

        protected void OnErrorEvent(ErrorInfo errorInfo)
        {
            ErrorEvent?.Invoke(this, errorInfo);
        }

        /// <summary>
        /// 將伺服器代碼轉為訊息；其他文字原樣傳出。時效過期時留下訊息給畫面檢查
        /// </summary>
        protected void ParsingErrorMsg(string messageCode, IPreferences preferences)
        {
            // Starts as the code itself, so an unknown code or plain server text is shown
            // unchanged.
            string message = messageCode;
            switch (messageCode)
            {
                case Util.CheckValue.AccountFail:
                    message = Util.Messages.AccountFail;
                    break;
                case Util.CheckValue.PwdFail:
                    message = Util.Messages.PwdFail;
                    break;
                case Util.CheckValue.TokenExpired:
                    message = Util.Messages.TokenExpired;
                    // Only the expired-token case also leaves its text in Util.Message for a
                    // screen to check later.
                    Util.Message = message;
                    break;
                case Util.CheckValue.ServerBusy:
                    message = Util.Messages.ServerBusy;
                    break;
                case Util.CheckValue.NoNetwork:
                    message = Util.Messages.NoNetwork;
                    break;
                case Util.CheckValue.AppVersionFail:
                    message = Util.Messages.AppVersionFail;
                    break;
            }
            // Raised on every call, whether or not the code matched a case.
            OnErrorEvent(new ErrorInfo { ErrorMessage = message });
        }
    }
}
