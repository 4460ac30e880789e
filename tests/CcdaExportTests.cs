/*
 * Creates a patient, builds its clinical summary C-CDA, writes it to a temp file, and parses it
 * back to compare name, sex and birth date.
 */
using System;
using System.IO;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023: a patient's C-CDA built from the database as Ccd_Task's FHIR upload builds it, and read back in by CDAMessageReader.
    public class CcdaExportTests
    {
        [Fact]
        public void PatientsCcdaCarriesThePatientAndReadsBack()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Barbara";
            pat.patient_last_name = "McClintock";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1902, 6, 16);
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);
            Assert.True(acctid > 0);

            AuditLog_RecordAction.AddWrapper alAddWrap;
            // Load reads the patient by acctid; its out value is overwritten by the next call.
            ccdWrapper ccdw = ccdWrapper_R21.Load(acctid, null, out alAddWrap);
            CCD_SDTC.POCD_MT000040ClinicalDocument doc = ccdw.getCCDClinicalSummary(out alAddWrap);
            // The file name carries the account id, so each patient is written to its own file.
            string path = Path.Combine(Path.GetTempPath(), "ccda-" + acctid + ".xml");
            NORMETOAdmin.Serialize2(doc, path);

            PatientWithInfo read = CDAMessageReader.readFile(path);
            Assert.NotNull(read);
            Assert.Equal("Barbara", read.pat.patient_first_name);
            Assert.Equal("McClintock", read.pat.patient_last_name);
            Assert.Equal('F', read.pat.patient_sex);
            Assert.Equal(new DateTime(1902, 6, 16), read.pat.birthday);
        }
    }
}
