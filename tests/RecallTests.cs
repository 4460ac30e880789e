using System;
using System.Linq;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032/009 Recalls: a recall set for a patient as recall_pu saves it (createRecall), found by the recall filter of
    // the patient report (repPage_cr: getRecalls over the due-date range, inside or outside it).
    public class RecallTests
    {
        [Fact]
        public void RecallDueInTheRangeIsFoundAndNotOutsideIt()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Dorothy";
            pat.patient_last_name = "Hodgkin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1958, 5, 12);
            int acctid = admin.createPatient(pat, true);
            RecallType type = new RecallType(0, "Annual exam " + Guid.NewGuid().ToString("N").Substring(0, 8), 0, 0, 12, 0, "");
            Assert.True(admin.createRecallType(type));

            DateTime due = DateTime.Today.AddMonths(12);
            PatRecall recall = new PatRecall(acctid, 0, due, type.rtid);
            Assert.True(admin.createRecall(recall, null));

            AuditLog_RecordAction.AddWrapper alAddWrap;
            Recall found = admin.getRecalls(due.AddDays(-7), due.AddDays(7), true, out alAddWrap).Single(r => r.acctid == acctid);
            Assert.Equal(type.rtid, found.recall_type);
            Assert.Equal(due, found.day);
            Assert.DoesNotContain(admin.getRecalls(due.AddDays(-7), due.AddDays(7), false, out alAddWrap), r => r.acctid == acctid);
            Assert.DoesNotContain(admin.getRecalls(due.AddDays(1), due.AddDays(30), true, out alAddWrap), r => r.acctid == acctid);
        }
    }
}
