/*
 * Plain data holders: a flow request with account and auth token, a notification record with read
 * flag, user, system and update time, and a flow list entry.
 */
using System;

namespace melnetra.xamarin.Domains
{
	public class FlowModel
	{
		public string Account { get; set; }
		public string AuthToken { get; set; }
		public FlowModel ()
		{
		}
	}


	public class NotificationInfo
	{
		public string isRead { get; set; }
		public string UserID { get; set; }
		public string SystemID { get; set; }
		public DateTime UpdateDateTime { get; set; }
		public NotificationInfo ()
		{
		}
	}

	public class FlowInfo
	{

		public string Uuid { get; set; }
		public string Proxy { get; set; }
		public string SendDatetime { get; set; }
		public string MessageName { get; set; }
		public string Priority { get; set; }
		public string SenderName { get; set; }
		/// <summary>
		/// IsApprove, like the other FlowInfo fields, is held as a string rather than a bool.
		/// </summary>
		public string IsApprove { get; set; }

		//   申請
		public string Opration { get; set; }

		// 簽核
		public string Command { get; set; }

		public FlowInfo ()
		{
		}
	}
}
