/*
 * Outermost element of an exchange document; deserializing this type walks down through the
 * protocol element to the patients and their measurements.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="NOAHDataExchange", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
    public class NOAHDataExchange { 
		[XmlElement(ElementName="NoahDataExchangeProtocol", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")] 
		public NoahDataExchangeProtocol NoahDataExchangeProtocol { get; set; } 
		[XmlAttribute(AttributeName="xmlns")] 
		public string Xmlns { get; set; } 
	}
}
