/*
 * Holds the measurement payload of an action: an audiogram standard block, an impedance
 * measurement, or both. Each is bound in its own measurement namespace rather than the parent's.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="PublicData", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
    public class PublicData { 
		[XmlElement(ElementName="HIMSAAudiometricStandard", Namespace="http://www.himsa.com/Measurement/Audiogram")] 
		public HIMSAAudiometricStandard HIMSAAudiometricStandard { get; set; } 
		[XmlElement(ElementName="AcousticImpedanceCompleteMeasurement", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public AcousticImpedanceCompleteMeasurement AcousticImpedanceCompleteMeasurement { get; set; } 
	}
}
