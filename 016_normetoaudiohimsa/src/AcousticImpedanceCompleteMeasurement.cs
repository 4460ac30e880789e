/*
 * Maps an impedance measurement element onto objects for XmlSerializer, holding one tympanogram
 * test, a list of reflex tests, an opaque private-data string and four attributes kept as raw
 * text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="AcousticImpedanceCompleteMeasurement", Namespace="http://www.himsa.com/Measurement/Impedance")]
    public class AcousticImpedanceCompleteMeasurement { 
		[XmlElement(ElementName="TympanogramTest", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public TympanogramTest TympanogramTest { get; set; } 
		/// <summary>
		/// XmlElement on a list makes each ReflexTest a direct child of this element, repeated once
		/// per item, with no wrapper element around them.
		/// </summary>
		[XmlElement(ElementName="ReflexTest", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public List<ReflexTest> ReflexTest { get; set; } 
		[XmlElement(ElementName="PrivateImpedanceData", Namespace="http://www.himsa.com/Measurement/Impedance")] 
		public string PrivateImpedanceData { get; set; } 
		[XmlAttribute(AttributeName="xmlns")] 
		public string Xmlns { get; set; } 
		[XmlAttribute(AttributeName="Version")] 
		public string Version { get; set; } 
		[XmlAttribute(AttributeName="ValidatedByNOAH")] 
		public string ValidatedByNOAH { get; set; } 
		[XmlAttribute(AttributeName="ConvertedFromDataStandard")] 
		public string ConvertedFromDataStandard { get; set; } 
	}
}
