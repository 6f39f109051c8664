/*
 * Defines the request for one flow's content by account, token and uuid. It also defines the XML
 * shape that content maps to through XmlSerializer attributes: an ems_form root whose XML
 * attributes become string properties and whose repeated row, operation and signoff elements
 * become lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace melnetra.xamarin.Domains.Models
{
	public class FlowContentModel
	{
		public string Account { get; set; }
		public string AuthToken { get; set; }
		public string Uuid { get; set; }
	}
	[XmlRootAttribute("ems_form")]
	public class FlowContentInfo
	{
		[XmlAttributeAttribute("DbNum")]
		public string DbNum { get; set; }

		[XmlAttributeAttribute("uuid")]
		public string Uuid { get; set; }

		[XmlAttributeAttribute("proxy")]
		public string Proxy { get; set; }

		[XmlAttributeAttribute("title")]
		public string Title { get; set; }

		[XmlAttributeAttribute("sender")]
		public string Sender { get; set; }

		[XmlAttributeAttribute("sender_nickname")]
		public string SenderNickname { get; set; }

		[XmlAttributeAttribute("password_required")]
		public string PasswordRequired { get; set; }

		[XmlAttributeAttribute("comment_required")]
		public string CommentRequired { get; set; }

		/// <summary>
		/// Because XmlElement is on a List, each row child sits directly under ems_form with no
		/// wrapping element, and the list collects every one.
		/// </summary>
		[XmlElementAttribute("row")]
		public List<FlowRowItem> FlowRowItems { get; set; }

		[XmlElementAttribute("operation")]
		public List<OperationItem> OperationItems { get; set; }

		//如果傳來時都是null，他會自動去配置null物件
		//so當他自動配置時就必需使用可變參數(List)
		[XmlElementAttribute("signoff")]
		public List<SignoffItem> SignoffItems { get; set; }

	}

	/// <summary>
	/// Maps each repeated item child element into DetailItems.
	/// </summary>
	public class Detail
	{
		[XmlElementAttribute("item")]
		public List<DetailItem> DetailItems { get; set; }
	}
}
