using System.Collections.Generic;
using System.Xml.Serialization;

namespace melnetra.xamarin.Domains.Models
{
    /// <summary>
    /// One row of the ems_form: a name and its value, an optional link, the visibility flag
    /// ("T" shows it) and the detail groups a detail row opens.
    /// </summary>
    public class FlowRowItem
    {
        [XmlAttributeAttribute("name")]
        public string Name { get; set; }

        [XmlAttributeAttribute("value")]
        public string Value { get; set; }

        [XmlAttributeAttribute("url")]
        public string Url { get; set; }

        [XmlAttributeAttribute("visible")]
        public string Visible { get; set; }

        [XmlElementAttribute("detail")]
        public List<Detail> Details { get; set; }
    }

    /// <summary>
    /// An operation element of the ems_form.
    /// </summary>
    public class OperationItem
    {
    }

    /// <summary>
    /// One sign-off step: its id, its title and the lines (職稱, 簽核人員, 簽核意見, 簽核內容,
    /// 簽核日期) that it shows.
    /// </summary>
    public class SignoffItem
    {
        [XmlAttributeAttribute("id")]
        public string Id { get; set; }

        [XmlAttributeAttribute("title")]
        public string Title { get; set; }

        [XmlElementAttribute("item")]
        public List<DetailItem> SignoffDetails { get; set; }
    }

    public class DetailItem
    {
        [XmlAttributeAttribute("name")]
        public string Name { get; set; }

        [XmlAttributeAttribute("value")]
        public string Value { get; set; }
    }
}
