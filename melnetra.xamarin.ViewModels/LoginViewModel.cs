/*
 * Drives the login screen. The constructor restores the remembered credentials and the
 * device-token flag from IPreferences. Login then validates the input, saves the remember choice
 * and checks connectivity. It calls the login service on a pool thread and, on success, stores the
 * auth token and raises OnLoginSuccess. Validation and connectivity failures go to OnErrorEvent,
 * while failed responses and exceptions go to ParsingErrorMsg.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using System.ComponentModel.DataAnnotations;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by the constructor; Login writes the remember choice, the auth token and the
        /// department back through it.
        /// </summary>
        IPreferences preferences;

        /// <summary>
        /// Login joins whatever messages Validation.ValidViewModel returns; these Required
        /// attributes on Account and Pwd are the only validation rules declared in this class.
        /// </summary>
        [RequiredAttribute(ErrorMessage = "請輸入帳號")]
        public string Account { get; set; }

        [RequiredAttribute(ErrorMessage = "請輸入pw")]
        public string Pwd { get; set; }

        /// <summary>
        /// EncAcc and EncPwd, not Account and Pwd, are what gets saved under the Account and Pwd
        /// keys and restored at construction.
        /// </summary>
        public string EncAcc { get; set; }

        public string EncPwd { get; set; }

        public bool Remember { get; set; }

        public string PlatForm { get; set; }

        public bool HasDeviceToken { get; set; }

        /// <summary>
        /// The constructor doesn't set this; it must be assigned before Login, which calls
        /// HasNetworkState on it.
        /// </summary>
        public NetworkDetect NetworkDetect { get; set; }

        public string DeviceToken { get; set; }

        /// <summary>
        /// Raised with a null sender and the service response after a successful login.
        /// </summary>
        public event EventHandler<Response<UserInfo>> OnLoginSuccess;

        public LoginViewModel(IPreferences preferences)
        {
            this.preferences = preferences;

            // GetBoolean yields a nullable value here: null means the flag was never saved, so
            // EncAcc, EncPwd and Remember keep their defaults.
            var remember = preferences.GetBoolean("Remember");

            if (remember != null)
            {
                // The saved values load whenever the flag exists, even when it is false, because
                // Login stops writing them but doesn't remove them.
                EncAcc = preferences.GetString("Account");
                EncPwd = preferences.GetString("Pwd");
                if (remember.Value == true)
                {
                    Remember = true;
                }
                else
                {
                    Remember = false;
                }
            }

            DeviceToken = preferences.GetString("DeviceToken");

            // True only for a non-empty stored token; NotificationHelper.RegistryDeviceInfo stores
            // it after a successful registration.
            HasDeviceToken = !string.IsNullOrEmpty(preferences.GetString("DeviceToken"));
        }

        public async Task Login()
        {
            Response<UserInfo> response = new Response<UserInfo>();

            var errors = Validation.ValidViewModel(this);

            if (errors.Any())
            {
                // Every returned message goes into one ErrorInfo, separated by newlines, and
                // nothing is saved or sent.
                OnErrorEvent(new ErrorInfo { ErrorMessage = string.Join("\n", errors.Select(c => c.ErrorMessage)) });
            }
            else
            {
                // The remember choice is saved before the network check, so it persists even when
                // the device is offline or the login later fails.
                if (Remember)
                {
                    preferences.Set("Account", EncAcc);
                    preferences.Set("Pwd", EncPwd);
                    preferences.Set("Remember", true);
                }
                else
                {
                    preferences.Set("Remember", false);
                }

                if (NetworkDetect.HasNetworkState())
                {
                    LoginModel loginModel = new LoginModel()
                    {
                        Account = Account,
                        Pwd = Pwd,
                        AppVersion = "1.3.2",
                    };

                    try
                    {
                        // The synchronous service call runs on a pool thread so the awaiting
                        // caller isn't blocked while the server responds.
                        response = await Task.Run(() =>
                        {
                            return ServiceContext.LoginService.Login(loginModel);
                        });

                        if (response != null && response.IsSuccess)
                        {
                            // The token is saved whether or not anyone subscribes to
                            // OnLoginSuccess, but Department is saved only when a handler exists.
                            preferences.Set("AuthToken", response.AuthToken);

                            if (OnLoginSuccess != null)
                            {
                                // Assumes Data is non-null on success; a null Data throws and
                                // lands in the catch below.
                                preferences.Set("Department", response.Data.Department);

                                OnLoginSuccess(null, response);
                            }
                        }
                        else
                        {
                            // Reached with a null response too, which throws here and is handled
                            // by the catch below.
                            ParsingErrorMsg(response.MessageCode, preferences);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message stands in for a server message code, so
                        // ParsingErrorMsg receives free text in this case; a fresh response
                        // carries it, since the service's may be null.
                        response = new Response<UserInfo>();
                        response.MessageCode = ex.Message;
                        ParsingErrorMsg(response.MessageCode, preferences);
                    }
                }
                else
                {
                    OnErrorEvent(new ErrorInfo { ErrorMessage = Util.Messages.NoNetwork });
                }
            }
        }
    }
}
