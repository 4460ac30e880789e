/*
 * Wraps the Action element under a patient; it holds just one Action property, not a list.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="Actions", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
    public class Actions { 
		[XmlElement(ElementName="Action", Namespace="http://www.himsa.com/PatientExport/PatientExport")] 
		public Action Action { get; set; } 
	}
}
