using System;
using System.Linq;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032 Schedule: the Schedule tab's page in its WinForms mode (UseWpfScheduler off, as the page's Schedule menu
    // toggle sets it) books a new appointment as avail_Click does: a Schedule for the picked day, time (on 1900-01-01)
    // and provider handed to the appointment window, schedPage_ma, whose Save stores the window's fields (readForm,
    // updateSched). Read back for its day as the day view reads it (getSchedd).
    public class SchedulePageTests
    {
        [Fact]
        public void AppointmentSavedFromTheAppointmentWindowIsReadBackForItsDay()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1960, 7, 25);
            int acctid = admin.createPatient(pat, true);
            DateTime day = DateTime.Today.AddDays(45);

            admin.UseWpfScheduler = false;
            MainPage mp = new MainPage(admin);
            schedPage page = new schedPage(admin, mp, mp, day);

            Schedule sch = new Schedule(0, acctid, day, new DateTime(1900, 1, 1, 14, 15, 0), 30, admin.getCurrentEmpid());
            sch.locid = Math.Max(1, admin.locid);
            schedPage_ma ma = new schedPage_ma(admin, sch, null, null);
            // The notes box is the window's last text box (after the patient's).
            ma.Controls.OfType<TextBox>().Last().Text = "Contact lens follow-up";
            ma.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.True(sch.schedid > 0);

            AuditLog_RecordAction.AddWrapper alAddWrap;
            Schedule found = admin.getSchedd(day, sch.locid, out alAddWrap).Single(s => s.acctid == acctid);
            Assert.Equal(sch.schedid, found.schedid);
            Assert.Equal(new TimeSpan(14, 15, 0), found.time.Value.TimeOfDay);
            Assert.Equal(30, found.duration);
            Assert.Equal("Contact lens follow-up", found.notes);
        }
    }
}
