using System;
using System.Xml.Serialization;

namespace normeto.libs.AccessGudidWS.Lookup
{
	/// <summary>
	/// The reply of the device lookup (lookup.xml): one or more device records in the GUDID
	/// namespace. Every value is kept as the text the service sends.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	[XmlRoot(Namespace = gudid.ns, IsNullable = false)]
	public class gudid
	{
		public const string ns = "http://www.fda.gov/cdrh/gudid";

		[XmlElement("device")]
		public gudidDevice[] Items;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDevice
	{
		public string publicDeviceRecordKey;
		public string publicVersionStatus;
		public string deviceRecordStatus;
		public string publicVersionNumber;
		public string publicVersionDate;
		public string devicePublishDate;
		public string deviceCommDistributionEndDate;
		public string deviceCommDistributionStatus;
		[XmlArrayItem("identifier", IsNullable = false)]
		public gudidDeviceIdentifiersIdentifier[] identifiers;
		public string brandName;
		public string versionModelNumber;
		public string catalogNumber;
		public string dunsNumber;
		public string companyName;
		public string deviceCount;
		public string deviceDescription;
		public string DMExempt;
		public string premarketExempt;
		public string deviceHCTP;
		public string deviceKit;
		public string deviceCombinationProduct;
		public string singleUse;
		public string lotBatch;
		public string serialNumber;
		public string manufacturingDate;
		public string expirationDate;
		public string donationIdNumber;
		public string labeledContainsNRL;
		public string labeledNoNRL;
		public string MRISafetyStatus;
		public string rx;
		public string otc;
		[XmlArrayItem("customerContact", IsNullable = false)]
		public gudidDeviceContactsCustomerContact[] contacts;
		[XmlArrayItem("gmdn", IsNullable = false)]
		public gudidDeviceGmdnTermsGmdn[] gmdnTerms;
		[XmlArrayItem("fdaProductCode", IsNullable = false)]
		public gudidDeviceProductCodesFdaProductCode[] productCodes;
		[XmlArrayItem("deviceSize", IsNullable = false)]
		public gudidDeviceDeviceSizesDeviceSize[] deviceSizes;
		[XmlArrayItem("storageHandling", IsNullable = false)]
		public gudidDeviceEnvironmentalConditionsStorageHandling[] environmentalConditions;
		[XmlElement("sterilization")]
		public gudidDeviceSterilization[] sterilization;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceIdentifiersIdentifier
	{
		public string deviceId;
		public string deviceIdType;
		public string deviceIdIssuingAgency;
		public string containsDINumber;
		public string pkgQuantity;
		public string pkgDiscontinueDate;
		public string pkgStatus;
		public string pkgType;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceContactsCustomerContact
	{
		public string phone;
		public string phoneExtension;
		public string email;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceGmdnTermsGmdn
	{
		public string gmdnPTName;
		public string gmdnPTDefinition;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceProductCodesFdaProductCode
	{
		public string productCode;
		public string productCodeName;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceDeviceSizesDeviceSize
	{
		public string sizeType;
		[XmlElement("size")]
		public gudidMeasure[] size;
		public string sizeText;
	}

	/// <summary>
	/// A measured value and its unit, given as attributes (device sizes, storage limits).
	/// </summary>
	[Serializable]
	[XmlType(Namespace = gudid.ns)]
	public class gudidMeasure
	{
		[XmlAttribute]
		public string unit;
		[XmlAttribute]
		public string value;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceEnvironmentalConditionsStorageHandling
	{
		public string storageHandlingType;
		[XmlElement("storageHandlingHigh")]
		public gudidMeasure[] storageHandlingHigh;
		[XmlElement("storageHandlingLow")]
		public gudidMeasure[] storageHandlingLow;
		public string storageHandlingSpecialConditionText;
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = gudid.ns)]
	public class gudidDeviceSterilization
	{
		public string deviceSterile;
		public string sterilizationPriorToUse;
		public string methodTypes;
	}
}
