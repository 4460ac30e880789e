/*
 * Maps one patient record for XmlSerializer: identity, demographic and address fields as unparsed
 * strings, and an Actions child that leads to that patient's recorded measurements. Every field is
 * optional to the serializer. An element absent from the input leaves its property null, and a
 * null property is left out when writing.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="Patient", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
    public class Patient { 
		[XmlElement(ElementName="PatientGUID", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string PatientGUID { get; set; } 
		[XmlElement(ElementName="FirstName", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string FirstName { get; set; } 
		[XmlElement(ElementName="LastName", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string LastName { get; set; } 
		/// <summary>
		/// ActivePatient and Gender are kept as text, so any value in the document passes through
		/// unvalidated.
		/// </summary>
		[XmlElement(ElementName="ActivePatient", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string ActivePatient { get; set; } 
		[XmlElement(ElementName="Gender", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string Gender { get; set; } 
		[XmlElement(ElementName="BirthDate", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string BirthDate { get; set; } 
		[XmlElement(ElementName="UserId", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string UserId { get; set; } 
		[XmlElement(ElementName="CreateDate", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string CreateDate { get; set; } 
		[XmlElement(ElementName="Address1", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string Address1 { get; set; } 
		[XmlElement(ElementName="Zip", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string Zip { get; set; } 
		[XmlElement(ElementName="City", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string City { get; set; } 
		/// <summary>
		/// Kept next to PatientGUID as a second identifier; this class neither relates nor checks
		/// the two.
		/// </summary>
		[XmlElement(ElementName="BackEndSystemPatientId", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public string BackEndSystemPatientId { get; set; } 
		/// <summary>
		/// Entry point to the patient's actions and their measurement data.
		/// </summary>
		[XmlElement(ElementName="Actions", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public Actions Actions { get; set; } 
	}
}
