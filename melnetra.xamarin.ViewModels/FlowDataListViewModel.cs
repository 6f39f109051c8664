/*
 * Loads the account's flow list, filters it to items flagged for approval, and maps a numeric
 * priority code to a display label. GetFlowDataList copies Account and AuthToken into a FlowModel
 * and runs the service call on the thread pool. It passes any unsuccessful response or exception
 * message to ParsingErrorMsg. After an exception it returns a response with an empty, non-null
 * list.
 */
using melnetra.xamarin.ViewModels;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Evmetra.Xamarin.Core;
using System.Runtime.ExceptionServices;

namespace melnetra.xamarin.ViewModels
{
    public class FlowDataListViewModel : ViewModelBase
    {
        private IPreferences preferences;

        private enum Priority
        {
            IsFast = 1,
            IsHighFast = 2
        }

        public string Account { get; set; }
        public string AuthToken { get; set; }
        public NetworkDetect NetworkDetect { get; set; }

        /// <summary>
        /// Returns a new configured instance and leaves the one it is called on unchanged, so
        /// GetFlowDataList must be called on the returned object.
        /// </summary>
        public FlowDataListViewModel GetFlowDataListViewModel(string account, string authToken, NetworkDetect NetworkDetect)
        {
            return new FlowDataListViewModel
            {
                Account = account,
                AuthToken = authToken,
                NetworkDetect = NetworkDetect
            };
        }

        /// <summary>
        /// Keeps only items whose IsApprove is exactly "1", in their original order. These DataList
        /// entries are what PrevOrNext.GetPrevOrNextUuid walks.
        /// </summary>
        public List<FlowContentViewModel.DataList> GetNeedSubmitDataList(List<FlowInfo> flowInfos)
        {
            return flowInfos.Where(o => o.IsApprove == "1").Select(o => new FlowContentViewModel.DataList()
            {
                Uuid = o.Uuid,
                IsApprove = o.IsApprove
            }).ToList();
        }

        /// <summary>
        /// Enum.Parse accepts a member name or a number: "1" gives IsFast and "2" gives IsHighFast.
        /// A number such as "3" parses but matches no case, so the default label is kept. A null,
        /// empty, or non-numeric unknown string throws.
        /// </summary>
        public string GetPriorityValue(string priority)
        {
            string value = "普通件";
            switch ((Priority)Enum.Parse(typeof(Priority), priority))
            {
                case Priority.IsFast:
                    value = "速件";
                    break;
                case Priority.IsHighFast:
                    value = "最速件";
                    break;
            }

            return value;
        }

        public async Task<Response<List<FlowInfo>>> GetFlowDataList(IPreferences preferences)
        {
            this.preferences = preferences;
            var response = NewResponse();

            if (NetworkDetect.HasNetworkState())
            {
                var user = new FlowModel()
                {
                    Account = Account,
                    AuthToken = AuthToken
                };

                ExceptionDispatchInfo capturedException = null;
                try
                {
                    response = await Task.Run(() => ServiceContext.FlowDataListService.GetFlowDataList(user));

                    if (response == null || !response.IsSuccess)
                    {
                        ParsingErrorMsg(response.MessageCode, this.preferences);
                    }
                }
                catch (Exception ex)
                {
                    // A fresh response replaces whatever was assigned before the failure, so
                    // callers can enumerate Data without a null check.
                    response = NewResponse();
                    capturedException = ExceptionDispatchInfo.Capture(ex);
                    response.MessageCode = ex.Message;
                }

                if (capturedException != null)
                {
                    ParsingErrorMsg(response.MessageCode, this.preferences);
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

        private Response<List<FlowInfo>> NewResponse()
        {
            return new Response<List<FlowInfo>>
            {
                Data = new List<FlowInfo>()
            };
        }

    }
}
