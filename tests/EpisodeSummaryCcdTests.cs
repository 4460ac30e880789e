/*
 * Creates a patient and has the HIE message system build a summary-of-episode action for it. The
 * test checks that the action's XML names a CCD and that the deserialized document, written to a
 * temp file, carries the expected document code. It then checks that CDAMessageReader reads the
 * patient's names and birthday back from that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023: a patient's summary-of-episode note (summaryOfEpisodeNoteCcd) as the regional HIE sync's create step builds
    // it (OneHealthPortMessageSystem.createMessages: the document carried binary-serialized on the queued action), then
    // written out as its send step writes it and read back in by CDAMessageReader.
    public class EpisodeSummaryCcdTests
    {
        [Fact]
        public void EpisodeNoteCarriesThePatientAndReadsBack()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Dorothy";
            pat.patient_last_name = "Hodgkin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1910, 5, 12);
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);
            Assert.True(acctid > 0);

            var saWrap = new HL7ServiceActionWrapper();
            saWrap.promptColl = new HL7PromptCollection();
            saWrap.promptColl.acctid = acctid;
            // createMessages fills in this service action's xml and data1Str, which are read
            // below.
            saWrap.saList = new List<HL7ServiceAction> { new HL7ServiceAction() };
            Assert.True(new OneHealthPortMessageSystem().createMessages(saWrap, NORMETOAdmin.Admin.getComp()));
            HL7ServiceAction sa = saWrap.saList[0];
            // MsgType sits inside the Msg element of the action's XML, hence the nested lookup.
            Assert.Equal("CCD", CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(sa.xml, "Msg"), "MsgType"));

            var doc = NORMETOAdmin.BinaryDeserializeFromString<CCD_SDTC.POCD_MT000040ClinicalDocument>(sa.data1Str);
            // The account id in the file name keeps files for different patients apart.
            string path = Path.Combine(Path.GetTempPath(), "episode-" + acctid + ".xml");
            NORMETOAdmin.Serialize2(doc, path);
            var xml = new XmlDocument();
            xml.Load(path);
            var ns = new XmlNamespaceManager(xml.NameTable);
            // CDA elements are in this default namespace, and unprefixed XPath names match no
            // namespace, so a prefix is bound.
            ns.AddNamespace("v3", "urn:hl7-org:v3");
            Assert.Equal("34133-9", xml.SelectSingleNode("/v3:ClinicalDocument/v3:code/@code", ns).Value);

            PatientWithInfo read = CDAMessageReader.readFile(path);
            Assert.NotNull(read);
            Assert.Equal("Dorothy", read.pat.patient_first_name);
            Assert.Equal("Hodgkin", read.pat.patient_last_name);
            Assert.Equal(new DateTime(1910, 5, 12), read.pat.birthday);
        }
    }
}
