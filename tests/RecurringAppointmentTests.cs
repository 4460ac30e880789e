/*
 * Books a patient's appointment with the appointment window's Save, then opens a second window on
 * the saved appointment. It fills that window's recurring dialog through private fields read by
 * reflection and reads each later day back from the schedule. The head is saved first because
 * every copy is checked against its schedid. The dialog is looked up among the open forms after
 * the click returns, so it must be shown without blocking. With every 7 days and 3 in all, the
 * head counts as one, so copies fall 7 and 14 days later and none 21 days later.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032 Schedule, recurring appointments: the appointment window of a booked appointment (schedPage_ma) opens the
    // Create Appts dialog with its Recurring button (schedPage_ma_ra); daily, every 7 days, 3 in all makes the
    // booked appointment the head of a series and books two copies a week apart, each read back for its day.
    public class RecurringAppointmentTests
    {
        /// <summary>
        /// Reads a non-public instance field by name; a wrong name makes GetField return null, and
        /// the call then throws.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void DailyEverySevenDaysBooksTheCopiesAWeekApart()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Clara";
            pat.patient_last_name = "Immerwahr";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1970, 6, 21);
            int acctid = admin.createPatient(pat, true);
            DateTime day = DateTime.Today.AddDays(60);

            // Only the time of day of this value is compared later, as 9:30; the date part plays
            // no role in the check.
            Schedule sch = new Schedule(0, acctid, day, new DateTime(1900, 1, 1, 9, 30, 0), 15, admin.getCurrentEmpid());
            sch.locid = Math.Max(1, admin.locid);
            sch.notes = "Pressure check";
            new schedPage_ma(admin, sch, null, null).Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.True(sch.schedid > 0);

            schedPage_ma ma = new schedPage_ma(admin, sch, null, null);
            ma.Controls.OfType<Button>().Single(b => b.Text == "Recurring").PerformClick();
            schedPage_ma_ra ra = Application.OpenForms.OfType<schedPage_ma_ra>().Single();
            Field<RadioButton>(ra, "dailyRadBtn").Checked = true;
            Field<RadioButton>(ra, "dEveryNumDaysRadBtn").Checked = true;
            Field<NumericUpDown>(ra, "dEveryNumDaysNUD").Value = 7;
            Field<RadioButton>(ra, "createTotalRadBtn").Checked = true;
            Field<NumericUpDown>(ra, "createTotalNUD").Value = 3;
            Field<CheckBox>(ra, "promptConflictsCB").Checked = false;
            Field<Button>(ra, "createApptsBtn").PerformClick();

            AuditLog_RecordAction.AddWrapper alAddWrap;
            foreach (int week in new[] { 1, 2 })
            {
                // For weeks 1 and 2 the day is 7 and 14 days past the head; Single requires
                // exactly one of this patient's appointments on that day.
                Schedule copy = admin.getSchedd(day.AddDays(7 * week), sch.locid, out alAddWrap).Single(s => s.acctid == acctid);
                Assert.Equal(sch.schedid, copy.reschedid);
                Assert.Equal(new TimeSpan(9, 30, 0), copy.time.Value.TimeOfDay);
                Assert.Equal("Pressure check", copy.notes);
            }
            Assert.DoesNotContain(admin.getSchedd(day.AddDays(21), sch.locid, out alAddWrap), s => s.acctid == acctid);
        }
    }
}
