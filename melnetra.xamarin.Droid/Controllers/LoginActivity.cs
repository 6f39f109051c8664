/*
 * Runs the app's launch screen. It restores a remembered account and password, shows the login
 * form in a language chosen from a local SQLite table, and starts a login through LoginViewModel.
 * OnCreate builds the views in Init, hooks the view model's success event, records a login action
 * in the background and logs in at once when Remember is checked. Stored credentials pass through
 * EncryptDescrypt, which DES-encrypts them to Base64 for saving and decrypts them when loading. A
 * language picked in the dialog is saved to shared preferences and copied into static LanguageTxt
 * fields, and ChangeLanguage then copies those fields onto the labels.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Firebase.Iid;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Droid.Access;
using melnetra.xamarin.Droid.Common;
using melnetra.xamarin.ViewModels;
using Evmetra.Xamarin.Core.Droid;

namespace melnetra.xamarin.Droid.Controllers
{
    /// <summary>
    /// MainLauncher makes this activity the app's entry screen, and the screen is locked to
    /// portrait.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@mipmap/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LoginActivity : ActivityBase
    {
        private Button btnLogin;
        private EditText txtAcc;
        private EditText txtPwd;
        private CheckBox chkRemember;
        /// <summary>
        /// Holds the form input and the encrypted remembered credentials; its OnLoginSuccess event
        /// drives the move to MenuActivity.
        /// </summary>
        private LoginViewModel loginVM;
        private TextView zensarix;        
        private TextView forgot_pwd;
        private TextView change_pwd;
        private TextView tvAccount;
        private TextView tvPwd;
        private TextView tvLang;
        private Button btnLang;
        /// <summary>
        /// The language picker that is currently open; LangPositiveListener acts only while this is
        /// set.
        /// </summary>
        private Android.App.AlertDialog dialog;
        /// <summary>
        /// Zero-based index of the chosen language in list. It starts at 0, changes on each tap in
        /// the picker and survives between openings of the dialog.
        /// </summary>
        private int position;
        /// <summary>
        /// Language names read from APP_LANGUAGE. It stays null until a query returns rows, and
        /// while it is null the language button does nothing.
        /// </summary>
        private List<string> list;

        /// <summary>
        /// Called after OnCreate and again on each return to the screen. It reloads the language
        /// list and, when a language code is known, reloads and reapplies that language's labels.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            SQLiteOperation();
            if (!string.IsNullOrEmpty(LanguageTxt.LangCode))
            {
                LoadLanguageContent(LanguageTxt.LangCode);
                ChangeLanguage();
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // 設定一開始顯示的頁面
            SetContentView(Resource.Layout.Activity_Login);
            // Seconds elapsed since Util.sDate, written to the error log. It only measures startup
            // time and does not change the flow.
            System.TimeSpan timeSpan = System.DateTime.Now - Util.sDate;
            Android.Util.Log.Error("end", timeSpan.TotalSeconds.ToString());
            Init();
            SetVMErrorEvent(loginVM);
            // The handler is attached before the automatic login further down, so that login's
            // success is handled too.
            loginVM.OnLoginSuccess += (sender, e) =>
            {
                UIHelper.CloseProgress(this);
                //登入成功 跳轉頁面
                this.AppApplication.TempObject = e;
                Util.Account = txtAcc.Text;
                Util.UserName = e.Data.Name;
                Util.AuthToken = e.AuthToken;
                Util.Message = string.Empty;

                StartActivity(typeof(MenuActivity));
                // Finish removes this screen from the back stack, so pressing Back on the menu
                // does not return to the login form.
                Finish();
            };

            // Not awaited, so startup does not wait for the action record to be sent.
            _ = Task.Run(() =>
            {
                RecordActionInfo("登入");
            });

            // Remember was restored from the view model in Init. When it is checked, login starts
            // at once with the decrypted stored account and password.
            if (chkRemember.Checked)
            {
                API_Login();
            }

            btnLogin.Click += (sender, e) =>
            {
                API_Login();
            };
            timeSpan = System.DateTime.Now - Util.sDate;
            Android.Util.Log.Error("end2 : ", timeSpan.TotalSeconds.ToString());
            UIHelper.SetAutoKeyboardDismiss(this); //進行點畫面收鍵盤
        }

        /// <summary>
        /// Order matters here. Views are found before the view model's stored values fill them. The
        /// saved language name and code are read after SQLiteOperation and before the
        /// change-password link is built from that code.
        /// </summary>
        private void Init()
        {
            this.forgot_pwd = this.FindViewById<TextView>(Resource.Id.forgot_pwd);
            // Built before the saved language code is read further down, so this link first
            // carries whatever LangCode held at that point. ChangeLanguage rebuilds the link when
            // a ForgotAD text has been loaded.
            this.forgot_pwd.TextFormatted = Html.FromHtml("<a href=\"https://password.example/ChgPW/login.aspx?lang=" + LanguageTxt.LangCode + "\">忘記AD密碼</a>");
            // Without LinkMovementMethod the anchor from Html.FromHtml would not respond to taps.
            this.forgot_pwd.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            txtAcc = FindViewById<EditText>(Resource.Id.txtAcc);
            txtPwd = FindViewById<EditText>(Resource.Id.txtPwd);
            chkRemember = FindViewById<CheckBox>(Resource.Id.chkRemember);
            this.zensarix = this.FindViewById<TextView>(Resource.Id.zensarix);
            this.zensarix.SetBackgroundColor(Color.ParseColor("#303861"));
            btnLang = FindViewById<Button>(Resource.Id.btnLang);
            btnLang.Click += BtnLang_Click;

            //建構LoginVM，Layer0取得手機資料並傳送到網路層
            loginVM = new LoginViewModel(new Evmetra.Xamarin.Core.Droid.Preferences());
            // Assigned right after construction, before any Login call that could use it.
            loginVM.NetworkDetect = new Evmetra.Xamarin.Core.Droid.Network();

            // The stored values are Base64 ciphertext. Passing the encryptFlag string makes
            // EncryptDescrypt decrypt them, and an empty stored value gives an empty field.
            txtAcc.Text = EncryptDescrypt(Resources.GetString(Resource.String.encryptFlag), loginVM.EncAcc);
            txtPwd.Text = EncryptDescrypt(Resources.GetString(Resource.String.encryptFlag), loginVM.EncPwd);
            chkRemember.Checked = loginVM.Remember;
            this.tvAccount = this.FindViewById<TextView>(Resource.Id.tvAccount);
            this.tvPwd = this.FindViewById<TextView>(Resource.Id.tvPwd);
            this.tvLang = this.FindViewById<TextView>(Resource.Id.tvLang);

            this.SQLiteOperation();
            // Both values come from shared preferences and can be empty if no language was ever
            // confirmed in the picker.
            LanguageTxt.LangName = ControlAccess.GetStringWithSharePreferences(ControlAccess.KeyLangName);
            LanguageTxt.LangCode = ControlAccess.GetStringWithSharePreferences(ControlAccess.KeyLangCode);
            this.change_pwd = this.FindViewById<TextView>(Resource.Id.change_pwd);
            // The lang query value is the saved code read just above.
            this.change_pwd.TextFormatted = Html.FromHtml("<a href=\"https://password.example/ModPW/ADModify.aspx?lang=" + LanguageTxt.LangCode + "\">修改密碼</a>");
            this.change_pwd.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            // Loads the labels for code CT first and applies them. OnResume later reloads the
            // saved language when its code is not empty.
            LoadLanguageContent("CT");
            ChangeLanguage();            

            // Reads the Firebase token synchronously. It can be null if no token has been issued
            // yet, and HasDeviceToken records that.
            Util.DeviceToken = FirebaseInstanceId.Instance.Token;
            //紀錄這次啟動Firebase後推播服務的deviceToken是否有取到，然後將布林值存到Runtime的Util靜態屬性
            Util.HasDeviceToken = !string.IsNullOrEmpty(Util.DeviceToken);
            // Setting the status and navigation bar colours needs API 21 (Lollipop); older devices
            // keep their default bars.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // 透過這裡改變狀態欄、導航欄專體
                this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                // 設置狀態欄的背景顏色
                this.Window.SetStatusBarColor(Color.ParseColor("#303861"));
                // 设置导航栏的背景颜色
                this.Window.SetNavigationBarColor(Color.ParseColor("#303861"));
            }
        }

        /// <summary>
        /// Copies the form into the view model, stores trimmed and encrypted copies for the
        /// remember feature, shows a progress dialog, awaits the action record and then awaits
        /// Login. The OnLoginSuccess handler closes the progress dialog.
        /// </summary>
        private async void API_Login()
        {
            loginVM.Account = txtAcc.Text;
            loginVM.Pwd = txtPwd.Text;
            // The encrypted copies use the trimmed text, while Account and Pwd keep the text
            // exactly as typed. A remembered value therefore loses any leading or trailing spaces.
            loginVM.EncAcc = EncryptDescrypt(Resources.GetString(Resource.String.encryptEn), txtAcc.Text.Trim());
            loginVM.EncPwd = EncryptDescrypt(Resources.GetString(Resource.String.encryptEn), txtPwd.Text.Trim());
            loginVM.Remember = chkRemember.Checked;            
            // The platform string from the type resource; RecordActionInfo sends the same resource
            // with each record.
            loginVM.PlatForm = this.GetString(Resource.String.type);

            UIHelper.ShowProgress(this, "Loading...");

            // RecordActionInfo is async void, so this await finishes once that method reaches its
            // own inner await, not when the record has been sent.
            await Task.Run(() =>
            {
                this.RecordActionInfo("登入");
            });

            await loginVM.Login();
        }

        /// <summary>
        /// 密碼加密解密方法
        /// </summary>
        /// <param name="crypt_type">加密解密方式</param>
        /// <param name="source">需要操作的字串</param>
        /// <returns>傳出操作後的字串</returns>
        private static string EncryptDescrypt(string crypt_type, string source)
        {
            // Works in two modes chosen by crypt_type. If crypt_type equals the encryptFlag
            // string, the source is Base64-decoded, DES-decrypted and returned as UTF-8 text. Any
            // other value makes it UTF-8-encode the source, DES-encrypt it and return Base64. The
            // key and IV are the ASCII bytes of string resources, and DES needs 8 of each. For
            // example, encrypting "ab" pads its 2 bytes to one 8-byte block, which gives 12 Base64
            // characters; decrypting those 12 characters gives "ab" back.
            string strResult = string.Empty;
            // Null or empty input returns an empty string without touching the cipher, which is
            // how a value that was never saved ends up as a blank field.
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }
            // Any exception, such as bad Base64, bad padding or a key of the wrong length, is
            // caught. strResult is then returned as set so far, which is empty if the failure
            // comes before the output is read.
            try
            {
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                byte[] Key_byte = Encoding.ASCII.GetBytes(Application.Context.GetString(Resource.String.Key));
                byte[] IV_byte = Encoding.ASCII.GetBytes(Application.Context.GetString(Resource.String.IV));
                byte[] Source_byte = Encoding.UTF8.GetBytes(source);
                if (crypt_type == Application.Context.GetString(Resource.String.encryptFlag))
                {
                    // In decrypt mode the input bytes come from Base64 and replace the UTF-8 bytes
                    // computed above.
                    Source_byte = Convert.FromBase64String(source);
                }
                DES.Key = Key_byte;
                DES.IV = IV_byte;
                using (MemoryStream output = new MemoryStream())
                {
                    using (CryptoStream crypto_stream = new CryptoStream(output, crypt_type == Application.Context.GetString(Resource.String.encryptFlag) ? DES.CreateDecryptor() : DES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        crypto_stream.Write(Source_byte, 0, Source_byte.Length);
                        // FlushFinalBlock writes the padded last block when encrypting, or checks
                        // and strips the padding when decrypting. Reading output before this call
                        // would miss that final block.
                        crypto_stream.FlushFinalBlock();
                        // The Base64 form is always computed first; in decrypt mode it is then
                        // overwritten with the UTF-8 text.
                        strResult = Convert.ToBase64String(output.ToArray());
                        if (crypt_type == Application.Context.GetString(Resource.String.encryptFlag))
                        {
                            strResult = Encoding.UTF8.GetString(output.ToArray());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return strResult;
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back finishes this activity, and the key is still passed on to the base handler
            // afterwards.
            if (keyCode == Keycode.Back)
            {
                //每次按下返回鍵時才做的動作寫在這裡
                this.Finish();
            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Builds the action record on the calling thread from the current account, the platform
        /// type and the action name, then sends it on a worker thread. Because this method is async
        /// void, callers cannot wait for the send.
        /// </summary>
        private async void RecordActionInfo(string action)
        {
            var notificationHelper = new NotificationHelper();
            ActionInfo actionInfo = notificationHelper.GetActionInfo(this.loginVM.Account, this.GetString(Resource.String.type), action);
            //透過非同步執行緒將login記錄傳送至伺服器
            await Task.Run(() =>
            {
                notificationHelper.RecordActionInfo(actionInfo, new Evmetra.Xamarin.Core.Droid.Preferences());
            });
        }

        /// <summary>
        /// 變更語系
        /// </summary>
        private void ChangeLanguage()
        {
            // Each label is replaced only when its translation is not empty. Tags missing from the
            // table leave the previous text instead of blanking it.
            if (!string.IsNullOrEmpty(LanguageTxt.ACC))
            {
                this.tvAccount.Text = LanguageTxt.ACC + ":";
            }

            if (!string.IsNullOrEmpty(LanguageTxt.ForgotAD))
            {
                // Rebuilt with the current LangCode as the lang query value and the translated
                // text as the link label.
                forgot_pwd.TextFormatted = Html.FromHtml("<a href=\"https://password.example/ChgPW/login.aspx?lang=" + LanguageTxt.LangCode + "\">" + LanguageTxt.ForgotAD + "</a>");
                forgot_pwd.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;                
            }

            if (!string.IsNullOrEmpty(LanguageTxt.ChangeAD))
            {                
                change_pwd.TextFormatted = Html.FromHtml("<a href=\"https://password.example/ModPW/ADModify.aspx?lang=" + LanguageTxt.LangCode + "\">" + LanguageTxt.ChangeAD + "</a>");
                change_pwd.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            }

            if (!string.IsNullOrEmpty(LanguageTxt.PWD))
            {
                this.tvPwd.Text = LanguageTxt.PWD + ":";
            }

            if (!string.IsNullOrEmpty(LanguageTxt.LangID))
            {
                this.tvLang.Text = LanguageTxt.LangID + ":";
            }

            if (!string.IsNullOrEmpty(LanguageTxt.Remember))
            {
                chkRemember.Text = LanguageTxt.Remember;
            }

            if (!string.IsNullOrEmpty(LanguageTxt.LoginBtn))
            {
                btnLogin.Text = LanguageTxt.LoginBtn;
                // The 24 sp text size is applied together with the translated login text.
                btnLogin.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);
            }

            if (!string.IsNullOrEmpty(LanguageTxt.LangName))
            {
                btnLang.Text = LanguageTxt.LangName;
            }
        }

        /// <summary>
        /// 選擇語言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLang_Click(object sender, EventArgs e)
        {
            // The picker opens only if LoadLanguageItem found at least one row; otherwise the tap
            // does nothing.
            if (list != null)
            {
                if (list.Count != 0)
                {
                    Android.App.AlertDialog.Builder customizeDialog = new Android.App.AlertDialog.Builder(this);
                    // Preselects position, so reopening the dialog shows the last row that was
                    // tapped.
                    customizeDialog.SetSingleChoiceItems(list.ToArray(), position, LangSingleListener);
                    customizeDialog.SetPositiveButton("OK", LangPositiveListener);
                    dialog = customizeDialog.Show();
                }
            }
        }

        /// <summary>
        /// 語系設定-提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void LangPositiveListener(object sender, DialogClickEventArgs args)
        {
            // Confirming applies the tapped name, looks up its code in SQLite and saves each
            // non-empty value to shared preferences. It then reloads and applies the labels and
            // closes the dialog. If GetLangCode finds no row, LangCode becomes null, only the name
            // is saved, and the label query matches nothing.
            if (dialog != null)
            {
                btnLang.Text = list[position];
                LanguageTxt.LangName = list[position];
                LanguageTxt.LangCode = GetLangCode(list[position]);
                if (!string.IsNullOrEmpty(LanguageTxt.LangName))
                {
                    ControlAccess.SaveStringToSharePreferences(ControlAccess.KeyLangName, LanguageTxt.LangName);
                }
                if (!string.IsNullOrEmpty(LanguageTxt.LangCode))
                {
                    ControlAccess.SaveStringToSharePreferences(ControlAccess.KeyLangCode, LanguageTxt.LangCode);
                }
                LoadLanguageContent(LanguageTxt.LangCode);
                ChangeLanguage();
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// 語系設定-一次選一個
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void LangSingleListener(object sender, DialogClickEventArgs args)
        {
            // Which is the zero-based row that was tapped. It is only stored here and takes effect
            // when OK is pressed.
            position = args.Which;
        }

        /// <summary>
        /// SQLite操作
        /// </summary>
        private void SQLiteOperation()
        {
            // Runs setup and list loading when either dbHost or dbUser is set. If both are empty,
            // the list keeps its current value and the picker does nothing while that value is
            // null.
            if (!string.IsNullOrEmpty(ControlAccess.dbHost) || !string.IsNullOrEmpty(ControlAccess.dbUser))
            {
                ControlAccess.SQLiteSetup();
                LoadLanguageItem();
            }
        }

        /// <summary>
        /// 載入語系選項
        /// </summary>
        private void LoadLanguageItem()
        {
            // Rows come back in Id order, which is the order shown in the picker and the index
            // that position refers to.
            string strSQL = "SELECT LANG_NAME FROM APP_LANGUAGE ORDER BY Id ASC;";
            SqliteConnection conn = new SqliteConnection("URI=file:" + ControlAccess.SQLitePath());
            SqliteCommand cmd = new SqliteCommand(strSQL, conn);

            try
            {
                conn.Open();
                using (SqliteDataReader dataReader = cmd.ExecuteReader())
                {
                    if (dataReader.HasRows)
                    {
                        // A fresh list is created on each load that returns rows, so loading again
                        // does not duplicate names. If no rows are returned, the previous list is
                        // kept.
                        list = new List<string>();
                        while (dataReader.Read())
                        {
                            list.Add(dataReader[0].ToString());
                        }
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
            catch (Exception ex)
            {
                ControlAccess.LogMessage("LoadLanguageItem:" + ex.Message, ControlAccess.typeMessage.EXCEPTION);
            }
            finally
            {
                // The finally block repeats the cleanup at the end of try so that the connection
                // is also closed when an exception is thrown.
                cmd.Cancel();
                cmd.Dispose();
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// 取得語言代碼
        /// </summary>
        /// <param name="langName"></param>
        /// <returns></returns>
        private string GetLangCode(string langName)
        {
            string strRst = null;
            // The name is bound through the @LangName parameter rather than joined into the SQL
            // text.
            string strSQL = "SELECT LANG_CODE FROM APP_LANGUAGE WHERE LANG_NAME= @LangName;";
            SqliteConnection conn = new SqliteConnection("URI=file:" + ControlAccess.SQLitePath());
            SqliteCommand cmd = new SqliteCommand(strSQL, conn);

            try
            {
                conn.Open();
                cmd.Parameters.Add(new SqliteParameter("LangName", langName));
                using (SqliteDataReader dataReader = cmd.ExecuteReader())
                {
                    if (dataReader.HasRows)
                    {
                        // If several rows share the name, the loop keeps the last row's code; if
                        // there are no rows, the result stays null.
                        while (dataReader.Read())
                        {
                            strRst = dataReader[0].ToString();
                        }
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
                return strRst;
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and the method falls through to return null,
                // or the code read before the failure.
                ControlAccess.LogMessage("GetLangCode:" + ex.Message, ControlAccess.typeMessage.EXCEPTION);
            }
            finally
            {
                cmd.Cancel();
                cmd.Dispose();
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return strRst;
        }

        /// <summary>
        /// 載入語系內容
        /// </summary>
        /// <param name="langCode"></param>
        private void LoadLanguageContent(string langCode)
        {
            // Each row maps one tag to its translation for the given code. Tags without a case
            // below are ignored, and tags missing for this code leave the matching LanguageTxt
            // field unchanged.
            string strSQL = "SELECT LANG_TAG, LANG_TRANSLATE FROM APP_LANGUAGE_REFERENCE WHERE LANG_CODE= @LangCode;";
            SqliteConnection conn = new SqliteConnection("URI=file:" + ControlAccess.SQLitePath());
            SqliteCommand cmd = new SqliteCommand(strSQL, conn);

            try
            {
                conn.Open();
                cmd.Parameters.Add(new SqliteParameter("LangCode", langCode));
                using (SqliteDataReader dataReader = cmd.ExecuteReader())
                {
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // Every tag read is logged as a message before it is matched.
                            ControlAccess.LogMessage("LoadLanguageContent:" + dataReader[0].ToString(), ControlAccess.typeMessage.MSG);
                            switch (dataReader[0].ToString())
                            {
                                case "Account":
                                    LanguageTxt.ACC = dataReader[1].ToString();
                                    break;
                                case "ForgotAD":
                                    LanguageTxt.ForgotAD = dataReader[1].ToString();
                                    break;
                                case "LangID":
                                    LanguageTxt.LangID = dataReader[1].ToString();
                                    break;
                                case "Login":
                                    LanguageTxt.LoginBtn = dataReader[1].ToString();
                                    break;
                                case "PWD":
                                    LanguageTxt.PWD = dataReader[1].ToString();
                                    break;
                                case "RememberMe":
                                    LanguageTxt.Remember = dataReader[1].ToString();
                                    break;
                                case "FOOD-0005":
                                    LanguageTxt.FOOD0005 = dataReader[1].ToString();
                                    break;
                                case "NOS-2002":
                                    LanguageTxt.NOS2002 = dataReader[1].ToString();
                                    break;
                                case "OTHER-0001":
                                    LanguageTxt.OTHER0001 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0001":
                                    LanguageTxt.TYGAPP0001 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0002":
                                    LanguageTxt.TYGAPP0002 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0003":
                                    LanguageTxt.TYGAPP0003 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0004":
                                    LanguageTxt.TYGAPP0004 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0005":
                                    LanguageTxt.TYGAPP0005 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0006":
                                    LanguageTxt.TYGAPP0006 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0007":
                                    LanguageTxt.TYGAPP0007 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0008":
                                    LanguageTxt.TYGAPP0008 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0009":
                                    LanguageTxt.TYGAPP0009 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0010":
                                    LanguageTxt.TYGAPP0010 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0012":
                                    LanguageTxt.TYGAPP0012 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0013":
                                    LanguageTxt.TYGAPP0013 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0014":
                                    LanguageTxt.TYGAPP0014 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0017":
                                    LanguageTxt.TYGAPP0017 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0018":
                                    LanguageTxt.TYGAPP0018 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0019":
                                    LanguageTxt.TYGAPP0019 = dataReader[1].ToString();
                                    break;
                                case "TYGAPP-0020":
                                    LanguageTxt.TYGAPP0020 = dataReader[1].ToString();
                                    break;
                                case "CSM0014":
                                    LanguageTxt.CSM0014 = dataReader[1].ToString();
                                    break;
                                case "DEVC0004":
                                    LanguageTxt.DEVC0004 = dataReader[1].ToString();
                                    break;
                            }
                        }
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
            catch (Exception ex)
            {
                ControlAccess.LogMessage("LoadLanguageContent:" + ex.Message, ControlAccess.typeMessage.EXCEPTION);
            }
            finally
            {
                cmd.Cancel();
                cmd.Dispose();
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a two-button alert that shows message; each button only shows a toast naming the
        /// button pressed.
        /// </summary>
        private void normalDialog(string message)
        {
            Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this).Create();
            dialog.SetTitle("警告視窗TITLE");
            dialog.SetMessage(message);
            dialog.SetIcon(Resource.Mipmap.Icon);
            dialog.SetButton("OK", (c, ev) =>
            {
                Toast.MakeText(this, "OK被按下了", ToastLength.Short).Show();
            });
            dialog.SetButton2("取消", (c, ev) =>
            {
                Toast.MakeText(this, "取消被按下了", ToastLength.Short).Show();
            });
            dialog.Show();
        }
    }
}
