using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using CNI_Winforms_WPF_Controls;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Reminders: a task for a patient saved as the page's Create Task saves it (getRem's Reminder, createRem), listed
    // by the Reminders page as the Reminders tab opens it (new remPage(admin, main window): displayDate lists the day's
    // tasks, "patient: text", in its task list). Under Mono the page's WPF controls are the run-time stand-ins.
    public class RemindersPageTests
    {
        [Fact]
        public void TaskOfTheDayIsListedWithItsPatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Gertrude";
            pat.patient_last_name = "Elion";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1957, 1, 23);
            int acctid = admin.createPatient(pat, true);
            string text = "Call about contact lens order " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Reminder task = new Reminder(0, DateTime.Today, text, null, -1, null, 0, 0, Math.Max(1, admin.locid), admin.getCurrentEmpid(), null, null, null, null);
            task.acctid = acctid;
            Assert.True(admin.createRem(task));

            MainPage mp = new MainPage(admin);
            remPage page = new remPage(admin, mp);
            WPF_UI_ListView list = page.Controls.OfType<WPF_UI_ListView>().Single();
            ListViewItem row = ((IEnumerable)list.ItemsSource).Cast<ListViewItem>().Single(i => i.Text.Contains(text));
            Assert.StartsWith(admin.getPatientName(acctid, out _) + ": ", row.Text);
            page.Dispose();
            mp.Dispose();
        }
    }
}
