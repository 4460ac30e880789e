/*
 * Wraps a single Patient inside the protocol block.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="Patients", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
    public class Patients { 
		[XmlElement(ElementName="Patient", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public Patient Patient { get; set; } 
		/// <summary>
		/// Using the XML namespace-declaration namespace makes Pt serialize as the xmlns:pt prefix
		/// declaration.
		/// </summary>
		[XmlAttribute(AttributeName="pt", Namespace="http://www.w3.org/2000/xmlns/")] 
		public string Pt { get; set; } 
	}
}
