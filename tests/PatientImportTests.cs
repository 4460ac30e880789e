using System;
using System.Collections.Generic;
using System.IO;
using CYDERO;
using normeto.libs;
using normeto.libs.HL7;
using normeto.libs.Import;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023 patient import from another system: an ADT message file from the other system is read as the message log's
    // import reads a stored message (Parser.run, Hl7ImportDataWrapper into a patient), then matched and stored as the
    // import window does (Import.DataImportMatching: Import.Task.getMatching; no exact match, the user picks
    // "(new patient)"; Import.Task.getMatchingPairs inserts the patient).
    public class PatientImportTests
    {
        [Fact]
        public void PatientFromMessageFileIsImportedAsNewPatient()
        {
            string last = "Imp" + (Environment.TickCount & 0xFFFFF);
            string file = Path.Combine(Path.GetTempPath(), last + ".hl7");
            System.IO.File.WriteAllText(file, "MSH|^~\\&|OTHER|CLINIC|CRYSTAL|EYECLINIC|20260101120000||ADT^A04|" + last + "|P|2.5.1\r"
                + "PID|1||X" + last + "||" + last + "^Greta^^^^^L||19610214|F\r");
            HL7Message msg = new Parser().run(System.IO.File.ReadAllText(file));
            var patDataWrap = new PatientDataWrapper();
            patDataWrap.pat = new Patient();
            NORMETOErrorTracker et = null;
            Assert.True(new Hl7ImportDataWrapper(Import.ImportMethod.UserImportFromMessage)
                .importFromHl7Msg(patDataWrap, new List<Import.DataType> { Import.DataType.Patient }, msg, DateTime.Now, ref et), et?.ErrorMsg);

            var taskData = new Import.Task.TaskData(Import.Task.getMatching, null, Import.Task.TaskType.GetMatching, null);
            taskData.importMethod = Import.ImportMethod.UserImportFromMessage;
            taskData.patDataWrapList = new List<PatientDataWrapper> { patDataWrap };
            Import.Task.getMatching(taskData);
            Assert.False(NORMETOErrorTracker.containsFatalError(taskData.errorTracker), taskData.errorTracker?.ErrorMsg);
            Assert.False(patDataWrap.autoImportMatchAcctid.HasValue);
            patDataWrap.userCreateNew = true;
            Import.Task.getMatchingPairs(taskData);
            Assert.False(NORMETOErrorTracker.containsFatalError(taskData.errorTracker), taskData.errorTracker?.ErrorMsg);

            int acctid = Assert.Single(taskData.patDataWrapPairList).existingDataWrap.pat.acctid;
            Assert.True(acctid > 0);
            Patient stored = NORMETOAdmin.Admin.getPatient(acctid, true, out AuditLog_RecordAction.AddWrapper al);
            Assert.Equal("Greta", stored.patient_first_name);
            Assert.Equal(last, stored.patient_last_name);
            Assert.Equal(new DateTime(1961, 2, 14), stored.birthday);
        }
    }
}
