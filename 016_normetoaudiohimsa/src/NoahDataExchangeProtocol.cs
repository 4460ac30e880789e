/*
 * Carries the sender and transmission identifiers as plain strings, along with the Patients block
 * that holds the patient data.
 */
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    [XmlRoot(ElementName="NoahDataExchangeProtocol", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
    public class NoahDataExchangeProtocol {
        [XmlElement(ElementName="NoahSiteID", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
        public string NoahSiteID { get; set; }
        [XmlElement(ElementName="NoahUserID", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
        public string NoahUserID { get; set; }
        [XmlElement(ElementName="BusinessSystemUserID", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
        public string BusinessSystemUserID { get; set; }
        [XmlElement(ElementName="TransmissionID", Namespace="http://www.himsa.com/XMLWrapper/XMLWrapper")]
        public string TransmissionID { get; set; }
        /// <summary>
        /// Patients lives in the patient-export namespace, unlike its siblings. XmlSerializer
        /// matches on both name and namespace, so a mismatched namespace here would make it skip
        /// the element and leave Patients null.
        /// </summary>
        [XmlElement(ElementName="Patients", Namespace="http://www.himsa.com/PatientExport/PatientExport")]
        public Patients Patients { get; set; }
    }
}
