/*
 * Maps one recorded action of a patient for XmlSerializer: descriptive fields and dates kept as
 * unparsed strings, plus a PublicData child that carries the measurement itself. Actions holds it,
 * and it is the link from the patient record down to the audiogram and impedance data.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="Action", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
    public class Action { 
		[XmlElement(ElementName="TypeOfData", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string TypeOfData { get; set; } 
		[XmlElement(ElementName="Description", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string Description { get; set; } 
		/// <summary>
		/// Dates are stored as the text found in the document, so their format is neither checked
		/// nor converted on read or write.
		/// </summary>
		[XmlElement(ElementName="ActionDate", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string ActionDate { get; set; } 
		[XmlElement(ElementName="LastModifiedDate", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string LastModifiedDate { get; set; } 
		[XmlElement(ElementName="UserId", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string UserId { get; set; } 
		[XmlElement(ElementName="PublicData", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public PublicData PublicData { get; set; } 
		[XmlElement(ElementName="ActionGroup", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string ActionGroup { get; set; } 
		[XmlElement(ElementName="DeviceType", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string DeviceType { get; set; } 
	}
}
