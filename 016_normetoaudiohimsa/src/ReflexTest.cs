/*
 * Maps one reflex test for XmlSerializer: a ReflexCurve, an ImpedanceMeasurementCondition and the
 * result as unparsed text. AcousticImpedanceCompleteMeasurement holds a list of these.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="ReflexTest", Namespace="http://www.himsa.com/Measurement/Impedance")]
    public class ReflexTest { 
		[XmlElement(ElementName="ReflexCurve", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public ReflexCurve ReflexCurve { get; set; } 
		[XmlElement(ElementName="ResultOfReflexTest", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public string ResultOfReflexTest { get; set; } 
		[XmlElement(ElementName="ImpedanceMeasurementCondition", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public ImpedanceMeasurementCondition ImpedanceMeasurementCondition { get; set; } 
	}
}
