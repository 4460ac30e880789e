using System;
using System.Xml.Serialization;

namespace normeto.libs.AccessGudidWS.Snomed
{
	/// <summary>
	/// The reply of the SNOMED look-up of a device (snomed.xml): a list of snomed entries, each a
	/// SNOMED CT identifier and name.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class snomed
	{
		[XmlElement("snomedIdentifier")]
		public snomedSnomedIdentifier[] snomedIdentifier;
		public string snomedCTName;
		[XmlElement("snomed")]
		public snomed[] snomed1;
		[XmlAttribute]
		public string type;
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	public class snomedSnomedIdentifier
	{
		[XmlAttribute]
		public string type;
		[XmlText]
		public string Value;
	}
}
