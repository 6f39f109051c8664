/*
 * Loads one flow's content and its sign-off progress for an account, and works out previous and
 * next positions within a list of items awaiting approval. Both loaders copy Account, AuthToken
 * and Uuid into a FlowContentModel and run the service call on the thread pool. They hand any
 * unsuccessful response or exception message to ParsingErrorMsg, using the preferences stored for
 * that call. After an exception they return a freshly built response whose Data collections are
 * empty rather than null.
 */
using melnetra.xamarin.Domains;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using melnetra.xamarin.Domains.Models;
using Evmetra.Xamarin.Core;
using System.Runtime.ExceptionServices;

namespace melnetra.xamarin.ViewModels
{
	public class FlowContentViewModel : ViewModelBase
	{
		private IPreferences preferences;

		public string Account { get; set; }
		public string AuthToken { get; set; }
		public string Uuid { get; set; }
		public NetworkDetect NetworkDetect { get; set; }

		public FlowContentViewModel GetFlowContentViewModel(string account, string authToken, string uuid, NetworkDetect networkDetect)
		{
			return new FlowContentViewModel
			{
				Account = account,
				AuthToken = authToken,
				Uuid = uuid,
				NetworkDetect = networkDetect
			};
		}

		/// <summary>
		/// True when no item has a non-empty Id or Title, so an empty list and a list of blank
		/// placeholder rows both count as no data.
		/// </summary>
		public bool IsSignOffItemsNoData(List<SignoffItem> signoffItems)
		{
			return signoffItems.Where(o => !string.IsNullOrEmpty(o.Id) || !string.IsNullOrEmpty(o.Title)).Count() == 0;
		}

		public async Task<Response<FlowContentInfo>> GetFlowContent(IPreferences preferences)
		{
			this.preferences = preferences;
			var response = NewResponse();

			if (NetworkDetect.HasNetworkState())
			{
				var flowContentModel = new FlowContentModel()
				{
					Account = Account,
					AuthToken = AuthToken,
					Uuid = Uuid
				};

				ExceptionDispatchInfo capturedException = null;
				try
				{
					// Task.Run moves the synchronous service call off the awaiting thread.
					response = await Task.Run(() => ServiceContext.FlowContentService.GetFlowContent(flowContentModel));

					if (response == null || !response.IsSuccess)
					{
						ParsingErrorMsg(response.MessageCode, this.preferences);
					}
				}
				catch (Exception ex)
				{
					// Replacing the response here means the caller gets empty, non-null Data plus
					// the exception message in MessageCode, instead of any earlier value.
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

		public async Task<Response<List<SignoffItem>>> GetFlowSignProgress(IPreferences preferences)
		{
			this.preferences = preferences;
			var response = NewSignRespose();

			if (NetworkDetect.HasNetworkState())
			{
				var flowContentModel = new FlowContentModel()
				{
					Account = Account,
					AuthToken = AuthToken,
					Uuid = Uuid
				};

				ExceptionDispatchInfo capturedException = null;
				try
				{
					response = await Task.Run(() => ServiceContext.FlowSignProgressService.GetFlowSignProgress(flowContentModel));

					if (response == null || !response.IsSuccess)
					{
						ParsingErrorMsg(response.MessageCode, this.preferences);
					}
				}
				catch (Exception ex)
				{
					response = NewSignRespose();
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

		private Response<FlowContentInfo> NewResponse()
		{
			var response = new Response<FlowContentInfo>();
			response.Data = new FlowContentInfo();
			response.Data.FlowRowItems = new List<FlowRowItem>();
			response.Data.OperationItems = new List<OperationItem>();
			response.Data.SignoffItems = new List<SignoffItem>();
			return response;
		}

		private Response<List<SignoffItem>> NewSignRespose()
		{
			return new Response<List<SignoffItem>>
			{
				Data = new List<SignoffItem>()
			};
		}

		public class PrevOrNext
		{
			public string Total { get; set; }
			public bool IsSubmited { get; set; }
			public int CurrentPage { get; set; }
			public int PrevUuid { get; set; }
			public int NextUuid { get; set; }

			/// <summary>
			/// Positions are worked from the 1-based CurrentPage into 0-based neighbour indexes
			/// that wrap around. With three items and uuid second: CurrentPage 2, PrevUuid 0,
			/// NextUuid 2. With uuid first, PrevUuid becomes Total - 1 = 2. With uuid last,
			/// NextUuid becomes 0.
			/// </summary>
			public PrevOrNext GetPrevOrNextUuid(List<DataList> dataLists, string uuid)
			{
				var prevOrNext = new PrevOrNext();
				prevOrNext.Total = dataLists.Count.ToString();
				prevOrNext.CurrentPage = GetCurrentUuid(dataLists, uuid);
				// True when uuid is not in the list. GetCurrentUuid then returns the list's count,
				// so CurrentPage equals Total and NextUuid is 0.
				prevOrNext.IsSubmited = dataLists.Where(o => o.Uuid == uuid).Count() <= 0;
				prevOrNext.PrevUuid = prevOrNext.CurrentPage - 2;
				prevOrNext.NextUuid = prevOrNext.CurrentPage;

				if (prevOrNext.CurrentPage == 1)
				{
					prevOrNext.PrevUuid = Convert.ToInt32(prevOrNext.Total) - 1;
				}

				if (prevOrNext.CurrentPage.ToString() == prevOrNext.Total)
				{
					prevOrNext.NextUuid = 0;
				}
				return prevOrNext;
			}

			/// <summary>
			/// Returns the 1-based position of the first matching item, or the count of the list
			/// when none matches.
			/// </summary>
			private int GetCurrentUuid(List<DataList> dataLists, string uuid)
			{
				int iCounter = 0;
				foreach (var dataList in dataLists)
				{
					iCounter = iCounter + 1;
					if (dataList.Uuid == uuid)
					{
						break;
					}
				}
				return iCounter;
			}
		}

		public class DataList
		{
			public string Uuid { get; set; }
			public string IsApprove { get; set; }
		}

	}
}
