/*
 * Deserializes a minimal ClinicalDocument and checks which string CCD_Utilities.II.getGuid derives
 * from different subsets of its patient ids.
 */
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Crystal.Tests
{
    // Reading a C-CDA back in (023 CCD_Utilities): the patient's id is taken from the document's ids.
    public class CdaTests
    {
        [Fact]
        public void PatientIdIsTakenFromTheDocumentIds()
        {
            // There are three ids: the first two share a root and only the second has an
            // extension, while the third has a different root.
            string xml = "<ClinicalDocument xmlns='urn:hl7-org:v3'><recordTarget><patientRole>" +
                "<id root='1.3.6.1.4.1.115'/><id root='1.3.6.1.4.1.115' extension='AB-12'/><id root='2.16.840.1'/>" +
                "</patientRole></recordTarget></ClinicalDocument>";
            var doc = (CCD_SDTC.POCD_MT000040ClinicalDocument)new XmlSerializer(typeof(CCD_SDTC.POCD_MT000040ClinicalDocument)).Deserialize(new StringReader(xml));
            var ids = doc.recordTarget[0].patientRole.id;
            // With all three ids, the result is the extension with its hyphen dropped.
            Assert.Equal("AB12", normeto.libs.CCD_Utilities.II.getGuid(ids));
            // Without the second id, the result is the third id's root with its dots dropped; with
            // the first id alone, the result is null.
            Assert.Equal("2168401", normeto.libs.CCD_Utilities.II.getGuid(new[] { ids[0], ids[2] }));
            Assert.Null(normeto.libs.CCD_Utilities.II.getGuid(new[] { ids[0] }));
        }
    }
}
