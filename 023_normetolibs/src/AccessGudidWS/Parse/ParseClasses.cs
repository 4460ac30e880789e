using System;
using System.Xml.Serialization;

namespace normeto.libs.AccessGudidWS.Parse
{
	/// <summary>
	/// The reply of the UDI parser (parse_udi.xml): the parts read out of one UDI string. Dates come
	/// normalized (yyyy-MM-dd) with a type attribute, and also as written with their format.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class result
	{
		public string udi;
		[XmlElement("issuing-agency")]
		public string issuingagency;
		public string di;
		[XmlElement("expiration-date")]
		public resultDate[] expirationdate;
		[XmlElement("expiration-date-original")]
		public string expirationdateoriginal;
		[XmlElement("expiration-date-original-format")]
		public string expirationdateoriginalformat;
		[XmlElement("manufacturing-date")]
		public resultDate[] manufacturingdate;
		[XmlElement("manufacturing-date-original")]
		public string manufacturingdateoriginal;
		[XmlElement("manufacturing-date-original-format")]
		public string manufacturingdateoriginalformat;
		[XmlElement("lot-number")]
		public string lotnumber;
		[XmlElement("serial-number")]
		public string serialnumber;
		[XmlElement("donation-id")]
		public string donationid;
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	public class resultDate
	{
		[XmlAttribute]
		public string type;
		[XmlText]
		public string Value;
	}
}
