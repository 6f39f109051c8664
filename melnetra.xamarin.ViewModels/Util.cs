/*
 * Groups the app's string constants and its process-wide static state. CheckValue holds flow
 * identifiers and short codes, and Content holds server addresses plus the timeout and
 * registration names ServiceContext uses. Messages holds the user-facing texts and Preferences the
 * storage keys. The static properties at the end keep session data that any code in the process
 * can read or overwrite.
 */
using System;
using System.Collections.Generic;

namespace melnetra.xamarin.ViewModels
{
    public class Util
    {
        public static class CheckValue
        {
            /// <summary>
            /// Same text as Messages.Reject.
            /// </summary>
            public const string Reject = "rejected";
            public const string UrlSignagree = "appsignagree";
            public const string UrlSignng = "appsignng";
            public const string AgentFlow = "agentflow";
            public const string NotesFlow = "notes";
            public const string HRFlow = "HR";
            public const string PurchaseFlow = "FLOTA-1001";
            public const string ReceiptNo = "單據編號";
            public const string IsApprove = "1";

            /// <summary>
            /// Codes are strings, and IsApprove and AccountFail both equal "1", so a value alone
            /// doesn't say which meaning applies; several codes share names with Messages entries,
            /// such as AccountFail, PwdFail and TokenExpired.
            /// </summary>
            public const string AccountFail = "1";
            public const string PwdFail = "2";
            public const string TokenExpired = "3";
            public const string ServerBusy = "4";
            public const string NoNetwork = "6";
            public const string AppVersionFail = "7";
            public const string IsVisible = "T";
            public const string FlowContent = "FlowContent";
        }

        public static class Content
        {
            /// <summary>
            /// static readonly, not const: the environment variable is read once when Content is
            /// first used; when it is unset the fixed default is used, and later changes to the
            /// variable have no effect.
            /// </summary>
            public static readonly string Url = Environment.GetEnvironmentVariable("MELNETRA_API_URL") ?? "https://mobileapp.example/App/api/";

            public const string UrlNotes = "http://mflow.example:8080/_NotesMobile/Replier.aspx";

            public const string UrlHR = "http://hr.example/Portal/MIS/DEF_MisReply.aspx";

            public const string UrlPurchase = "http://webap02.example:8080/Purchase/replier.jsp";

            /// <summary>
            /// Passed together with Url to the UnityContainer constructor in ServiceContext.
            /// </summary>
            public const int TimeOut = 60000;

            /// <summary>
            /// Matches the constructor parameter name that ServiceContext overrides when resolving
            /// each service.
            /// </summary>
            public const string content = "content";

            /// <summary>
            /// ServiceContext repeats these registration names as string literals, so both places
            /// must change together.
            /// </summary>
            public const string LoginService = "LoginService";
            public const string FlowDataListService = "FlowDataListService";
            public const string FlowContentService = "FlowContentService";
            public const string FlowSignProgressService = "FlowSignProgressService";
            public const string FormSubmitService = "FormSubmitService";
            public const string RegistryDeviceService = "RegistryDeviceService";
            public const string RecordActionService = "RecordActionService";
            public const string BadgeCountService = "BadgeCountService";
            public const string NotificationReadService = "NotificationReadService";
        }

        public static class Messages
        {
            public const string NoNetwork = "沒有網路";
            public const string AccountFail = "帳號錯誤";
            public const string PwdFail = "密碼錯誤";
            public const string ServerBusy = "伺服器忙錄中";
            public const string CanNotNull = "簽核意見不得為空";
            public const string Limit100 = "簽核意見不得超過 100 字元";
            public const string Accept = "Confirmed";
            public const string Reject = "rejected";
            public const string AppVersionFail = "TYGAPP已有新版本，請更新後再登入!";
            public const string Tips = "提示";
            public const string OK = "OK";
            public const string Loading = "Loading...";
            public const string TokenExpired = "時效過期，請重新登入";
            public const string Success = "簽核完成";
            public const string Priority_normal = "普通件";
            public const string Priority_fast = "速件";
            public const string Priority_high_fast = "最速件";
        }

        public static class Preferences
        {
            /// <summary>
            /// Keys for IPreferences; LoginViewModel and NotificationHelper use the same strings as
            /// literals instead of these constants, so renaming one side breaks stored lookups.
            /// </summary>
            public const string Account = "Account";
            public const string Pwd = "Pwd";
            public const string Remember = "Remember";
            public const string AuthToken = "AuthToken";
            public const string DeviceToken = "DeviceToken";
            public const string Department = "Department";
            public const string IsReadNote = "IsReadNote";
        }
        /// <summary>
        /// Mutable static state shared by the whole process; nothing here clears it.
        /// </summary>
        public static string Account { get; set; }
        public static string UserName { get; set; }
        public static string AuthToken { get; set; }

        /// <summary>
        /// Separate from LoginViewModel.HasDeviceToken; setting one does not update the other.
        /// </summary>
        public static bool HasDeviceToken { get; set; }
        public static string DeviceToken { get; set; }

        public static List<FlowContentViewModel.DataList> DataLists { get; set; }

        public static string Message { get; set; }

        public static bool IsInsideAPP { get; set; }

        public static bool isNoteRead { get; set; }

        public static DateTime sDate { get; set; }

        public static bool isNotification { get; set; }

        public static string CurrentDevice { get; set; }

        public static string AppVersion { get; set; }

        public static string DeviceModel { get; set; }

        public static string Vender { get; set; }
    }
}
