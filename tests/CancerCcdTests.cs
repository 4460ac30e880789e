/*
 * Creates a patient, builds its cancer report document, and writes it to a temp file. The XML is
 * then checked for its document code, its time and its section count. Finally the file is parsed
 * back and the demographics are compared.
 */
using System;
using System.IO;
using System.Xml;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023: a patient's cancer event report (CancerCcd, a C-CDA R2.1 document) built from the database and read back
    // in by CDAMessageReader.
    public class CancerCcdTests
    {
        [Fact]
        public void CancerReportCarriesThePatientAndReadsBack()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Gertrude";
            pat.patient_last_name = "Elion";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1918, 1, 23);
            pat.patient_address1 = "12 Main St";
            pat.patient_address2 = "";
            pat.patient_city = "Albany";
            pat.patient_state = "NY";
            pat.patient_zip = "12207";
            pat.ssn = "123-45-6789";
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);
            // createPatient must return a positive account id, which CancerCcd and the file name
            // both use.
            Assert.True(acctid > 0);

            CCD_SDTC.POCD_MT000040ClinicalDocument doc = new CancerCcd(acctid).get();
            string path = Path.Combine(Path.GetTempPath(), "cancer-" + acctid + ".xml");
            // Serialize2 writes the document to path; both the XPath checks and readFile read that
            // same file.
            NORMETOAdmin.Serialize2(doc, path);

            var xml = new XmlDocument();
            xml.Load(path);
            var ns = new XmlNamespaceManager(xml.NameTable);
            // v3 is bound to the HL7 v3 namespace so XPath can address the elements, which sit in
            // a default namespace.
            ns.AddNamespace("v3", "urn:hl7-org:v3");
            Assert.Equal("72134-0", xml.SelectSingleNode("/v3:ClinicalDocument/v3:code/@code", ns).Value);
            // The document's time is now (yyyyMMddHHmm, then seconds and the zone offset).
            DateTime written = DateTime.ParseExact(xml.SelectSingleNode("/v3:ClinicalDocument/v3:effectiveTime/@value", ns).Value.Substring(0, 12), "yyyyMMddHHmm", null);
            // Only the first twelve characters are parsed, and the five-minute window holds
            // whether the written time is ahead of or behind the clock.
            Assert.True(Math.Abs((DateTime.Now - written).TotalMinutes) < 5, written.ToString());
            // Counts the sections under the structured body, which must be twelve.
            Assert.Equal(12, xml.SelectNodes("/v3:ClinicalDocument/v3:component/v3:structuredBody/v3:component/v3:section", ns).Count);

            PatientWithInfo read = CDAMessageReader.readFile(path);
            Assert.NotNull(read);
            Assert.Equal("Gertrude", read.pat.patient_first_name);
            Assert.Equal("Elion", read.pat.patient_last_name);
            Assert.Equal('F', read.pat.patient_sex);
            // The birth date must come back whole from the written document, along with the name,
            // sex, city and SSN.
            Assert.Equal(new DateTime(1918, 1, 23), read.pat.birthday);
            Assert.Equal("Albany", read.pat.patient_city);
            Assert.Equal("123-45-6789", read.pat.ssn);
        }
    }
}
