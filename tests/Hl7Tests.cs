using System;
using CYDERO;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023/021: an HL7 v2 message built from a patient in the database and read back by the parser.
    public class Hl7Tests
    {
        [Fact]
        public void ImmunizationMessageCarriesThePatientAndParsesBack()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1920, 7, 25);
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);

            // An admit message takes its visit from the patient's last appointment, which this patient lacks.
            HL7MessageWrapper admit = new HL7MessageCreator().createMessage(DateTime.Now, "A04", "EYECLINIC", "AL", "NE", acctid, HL7Message.MessageType.ADT, false);
            Assert.Contains("previous appointment", admit.errMsg);
            Assert.Equal("", admit.msg.ToString());

            HL7MessageWrapper wrap = new HL7MessageCreator().createMessage(DateTime.Now, "V04", "EYECLINIC", "AL", "NE", acctid, HL7Message.MessageType.VXU, false);
            Assert.True(wrap.msg.ToString().Contains("Franklin"), wrap.errMsg);

            HL7Message read = new HL7Message();
            read.parse(wrap.msg.ToString());
            Assert.Equal(1, read.getSegmentCount(HL7SegmentType.SegmentType.pid));
            Assert.Equal("Franklin", read.getFieldValue(HL7SegmentType.SegmentType.pid, null, new int?[] { 5, 1 }));
        }
    }
}
