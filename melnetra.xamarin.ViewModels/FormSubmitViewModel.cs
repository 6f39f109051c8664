/*
 * Builds and sends an approve or reject submission for one flow. GetFormSubmitModel derives the
 * submission from loaded flow content, and CheckContentLength validates the comment.
 * GetFormSubmitViewModel then copies the model into a new instance. FormSubmit on that instance
 * rebuilds a FormSubmitModel from its properties and posts it through the form submit service on
 * the thread pool. Failures go to ParsingErrorMsg, and after an exception the returned response is
 * a new empty one carrying the exception message.
 */
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Evmetra.Xamarin.Core;
using System.Runtime.ExceptionServices;

namespace melnetra.xamarin.ViewModels
{
    public class FormSubmitViewModel : ViewModelBase
    {
        private IPreferences preferences;

        public string Account { get; set; }
        public string AuthToken { get; set; }
        public string Proxy { get; set; }
        public string DbNum { get; set; }
        public string Uuid { get; set; }
        public string Sender { get; set; }
        public string Operation { get; set; }
        public string Command { get; set; }
        public string Url { get; set; }
        public string ReceiptNo { get; set; }

        public NetworkDetect NetworkDetect { get; set; }

        /// <summary>
        /// Copies every field of the model, including ReceiptNo, into a new instance; the instance
        /// it is called on is not changed.
        /// </summary>
        public FormSubmitViewModel GetFormSubmitViewModel(FormSubmitModel formSubmitModel, NetworkDetect NetworkDetect)
        {
            return new FormSubmitViewModel
            {
                Account = formSubmitModel.Account,
                AuthToken = formSubmitModel.AuthToken,
                DbNum = formSubmitModel.DbNum,
                Proxy = formSubmitModel.Proxy,
                Uuid = formSubmitModel.Uuid,
                Sender = formSubmitModel.Sender,
                Operation = formSubmitModel.Operation,
                Command = formSubmitModel.Command,
                Url = formSubmitModel.Url,
                NetworkDetect = NetworkDetect,
                ReceiptNo = formSubmitModel.ReceiptNo
            };
        }

        /// <summary>
        /// The account doubles as Sender. Operation is "Confirmed" or "rejected", and that exact
        /// lowercase spelling is what CheckContentLength tests. ReceiptNo is the Value of the first
        /// row item with the receipt-number name, or null when none exists.
        /// </summary>
        public FormSubmitModel GetFormSubmitModel(string account, string authToken, FlowContentInfo flowContentInfo, bool isApprove, string command)
        {
            var formSubmitModel = new FormSubmitModel();
            var url = GetUrl(flowContentInfo, isApprove);
            formSubmitModel.Account = account;
            formSubmitModel.AuthToken = authToken;
            formSubmitModel.DbNum = flowContentInfo.DbNum;
            formSubmitModel.Proxy = flowContentInfo.Proxy;
            formSubmitModel.Uuid = flowContentInfo.Uuid;
            formSubmitModel.Sender = account;
            formSubmitModel.Operation = isApprove == true ? "Confirmed" : "rejected";
            formSubmitModel.Command = command;
            formSubmitModel.Url = url;
            formSubmitModel.ReceiptNo = flowContentInfo.FlowRowItems.Where(o => o.Name == "單據編號").Select(o => o.Value).FirstOrDefault();
            return formSubmitModel;
        }

        /// <summary>
        /// Returns a message to show, or an empty string when the submission passes. A reject needs
        /// a non-empty comment, while an approve may have none. A comment of 100 characters passes
        /// and one of 101 fails.
        /// </summary>
        public string CheckContentLength(FormSubmitModel formSubmitModel)
        {
            if (string.IsNullOrEmpty(formSubmitModel.Command) && formSubmitModel.Operation == "rejected")
            {
                return "簽核意見不得為空";
            }

            if (formSubmitModel.Command != null && formSubmitModel.Command.Length > 100)
            {
                return "簽核意見不得超過 100 字元";
            }

            return string.Empty;
        }

        public async Task<Response<string>> FormSubmit(IPreferences preferences)
        {
            this.preferences = preferences;
            var response = NewResponse();

            if (NetworkDetect.HasNetworkState())
            {
                // The request is rebuilt from the instance's properties, so it sends exactly what
                // GetFormSubmitViewModel copied in.
                var formSubmitModel = new FormSubmitModel
                {
                    Account = Account,
                    AuthToken = AuthToken,
                    DbNum = DbNum,
                    Proxy = Proxy,
                    Uuid = Uuid,
                    Sender = Sender,
                    Operation = Operation,
                    Command = Command,
                    Url = Url,
                    ReceiptNo = ReceiptNo
                };

                ExceptionDispatchInfo capturedException = null;
                try
                {
                    response = await Task.Run(() => ServiceContext.FormSubmitService.FormSubmit(formSubmitModel));

                    if (response == null || !response.IsSuccess)
                    {
                        ParsingErrorMsg(response.MessageCode, this.preferences);
                    }
                }
                catch (Exception ex)
                {
                    // Discards any earlier response so the message reported below comes from the
                    // exception.
                    response = NewResponse();
                    capturedException = ExceptionDispatchInfo.Capture(ex);
                    response.MessageCode = ex.Message;
                }

                if (capturedException != null)
                {
                    ParsingErrorMsg(response.MessageCode, preferences);
                }
            }
            else
            {
                OnErrorEvent(new ErrorInfo
                {
                    ErrorMessage = "沒有網路"
                });
            }

            return response;
        }

        /// <summary>
        /// Starts from the row item named appsignng and overrides it by Proxy. For agentflow it
        /// switches to appsignagree only on approval. Three other proxies use fixed reply addresses
        /// whatever the decision, and any other proxy keeps appsignng. For example, Proxy agentflow
        /// with isApprove false yields the appsignng value. A missing row item yields null.
        /// </summary>
        private string GetUrl(FlowContentInfo flowContentInfo, bool isApprove)
        {
            var appsignagree = flowContentInfo.FlowRowItems.Where(o => o.Name == "appsignagree").Select(o => o.Value).FirstOrDefault();
            var appsignng = flowContentInfo.FlowRowItems.Where(o => o.Name == "appsignng").Select(o => o.Value).FirstOrDefault();
            string url = appsignng;

            switch (flowContentInfo.Proxy)
            {
                case "agentflow":
                    if (isApprove == true) { url = appsignagree; }
                    break;
                case "notes":
                    url = "http://mflow.example:8080/_NotesMobile/Replier.aspx";
                    break;
                case "HR":
                    url = "http://hr.example/Portal/MIS/MisReply.aspx";
                    break;
                case "FLOTA-1001":
                    url = "http://webap02.example:8080/Purchase/replier.jsp";
                    break;
            }

            return url;
        }

        private Response<string> NewResponse()
        {
            return new Response<string>();
        }

    }
}
