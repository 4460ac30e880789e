using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023/009: a patient's QRDA Category I document written by the CQM page's export (Calculator_Task.generateQrdaCat1Ccds,
    // as repPage_CQM_2017 runs it for a patient of the measure) and read back by the QRDA import window (QrdaCat1Reader).
    public class QrdaTests
    {
        [Fact]
        public void PatientsQrdaCat1DocumentIsWrittenAndReadBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            CqmTests.WriteValueSets();
            MedRecTemplate template = new MedRecTemplate();
            template.FieldArray = new[] { new Field { fid = 9003, type = Field.FieldType.billCode, visible = true, text = "Procedure" } };
            Assert.True(admin.saveTemplate(template));
            admin.AppDataCont.getMedRecSettings().getData(template.templateid, null);
            // The test sets no birth date itself, so the date asserted at the end comes from this
            // helper's patient.
            Patient pat = CqmTests.PatientWithExam("Noether", "<9003>92004</9003><9003r>[92004]</9003r><" + MedComp.FID_REFERRAL_TYPE + "r>[103696004]</" + MedComp.FID_REFERRAL_TYPE + "r>");

            long lastId = 0;
            ClinicalQualityMeasureSpec spec = new CqmTests.Cms50Spec();
            spec.initLogic(ref lastId);
            string dir = Path.Combine(Path.GetTempPath(), "qrda-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            NORMETOErrorTracker errorTracker = null;
            bool found;
            var outDir = new RennoZa.File(dir, true, true, true, false, ref errorTracker, out found, false);
            // The account-id list limits the export to this one patient; the reporting period
            // covers all of 2022.
            var export = new Calculator_Task.TaskData(Calculator_Task.generateQrdaCat1Ccds, Calculator_Task.completed, Calculator_Task.TaskType.GenerateQrdaCat1Ccds,
                true, EnumTypes_CQM.CqmStandard.MeaningfulUse, EnumTypes_CQM.CqmVersion.v2022,
                new ClinicalQualityMeasureSpecCollection(new List<ClinicalQualityMeasureSpec> { spec }),
                new ReportingPeriod(new DateTime(2022, 1, 1), new DateTime(2022, 12, 31, 23, 59, 59)), "1234567893", "123456789", null,
                null, new List<int> { pat.acctid }, 100, outDir, false, null, null);
            new Calculator_Task(false).runTask(export);
            Assert.False(export.errorTracker != null && export.errorTracker.ContainsFatalError, export.errorTracker?.ErrorMsg);
            // The file name includes the account id, so Single checks that one document was
            // written for this patient.
            string file = Directory.GetFiles(dir, "qrdaCat1Ccd_" + pat.acctid + "_*.xml").Single();

            // The errorTracker left by the folder wrapper is passed by ref again here.
            var files = new List<RennoZa.File> { new RennoZa.File(file, true, true, true, false, ref errorTracker, out found, false) };
            var read = new QrdaCat1Reader.Task.TaskData(QrdaCat1Reader.Task.read, QrdaCat1Reader.Task.completed, false, QrdaCat1Reader.Task.TaskType.Read, files, new QrdaCat1Reader(), null);
            new QrdaCat1Reader.Task().runTask(read);
            Assert.False(read.errorTracker != null && read.errorTracker.ContainsFatalError, read.errorTracker?.ErrorMsg);
            // One file was read, so exactly one imported patient is expected.
            PatientDataImport imported = read.PatientDataImportList.Single();
            // Contains accepts the surname anywhere within the name the reader produced.
            Assert.Contains("Noether", imported.SourcePatientName);
            Assert.Equal(new DateTime(1950, 3, 1), imported.SourcePatientDateOfBirth);
        }
    }
}
