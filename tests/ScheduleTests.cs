/*
 * Checks appointment storage without the screens. The first test saves a new appointment with
 * updateSched, finds it by its day, and confirms it is absent the day after. The second reads two
 * copies of one appointment and saves a change from the first. It then shows that saving the
 * second copy returns Conflict and that the stored time stays at the first change.
 */
using System;
using System.Linq;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032 Schedule: an appointment booked as the appointment window (schedPage_ma) saves it (updateSched) and read
    // back for its day as schedPage's daily view reads it (getSchedd).
    public class ScheduleTests
    {
        [Fact]
        public void AppointmentIsFoundOnItsDayAndNotTheNext()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Elizabeth";
            pat.patient_last_name = "Blackwell";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1961, 2, 3);
            int acctid = admin.createPatient(pat, true);

            DateTime day = DateTime.Today.AddDays(40);
            // A schedid of 0 marks a new appointment; updateSched gives it an id, which the next
            // assertion checks.
            Schedule sched = new Schedule(0, acctid, day, day.AddHours(10).AddMinutes(30), 20, admin.getCurrentEmpid());
            // Math.Max keeps the location at 1 or above when admin.locid is 0 or negative.
            sched.locid = Math.Max(1, admin.locid);
            sched.notes = "Annual exam";
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, true));
            Assert.True(sched.schedid > 0);

            AuditLog_RecordAction.AddWrapper alAddWrap;
            Schedule found = admin.getSchedd(day, sched.locid, out alAddWrap).Single(s => s.acctid == acctid);
            Assert.Equal(sched.schedid, found.schedid);
            // Only the time of day is compared: AddHours(10).AddMinutes(30) gives 10:30.
            Assert.Equal(new TimeSpan(10, 30, 0), found.time.Value.TimeOfDay);
            Assert.Equal(20, found.duration);
            Assert.Equal("Annual exam", found.notes);
            Assert.DoesNotContain(admin.getSchedd(day.AddDays(1), sched.locid, out alAddWrap), s => s.acctid == acctid);
        }

        // Two screens holding the same appointment: the later save of the older copy is refused (schedPage_ma
        // then reports that the appointment could not be saved), so the first change is kept.
        [Fact]
        public void SavingAStaleCopyOfAnAppointmentIsRefused()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Virginia";
            pat.patient_last_name = "Apgar";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1959, 6, 7);
            int acctid = admin.createPatient(pat, true);
            DateTime day = DateTime.Today.AddDays(41);
            Schedule sched = new Schedule(0, acctid, day, day.AddHours(9), 15, admin.getCurrentEmpid());
            sched.locid = Math.Max(1, admin.locid);
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, true));

            // Two separate reads of the same row stand for two screens holding the appointment.
            Schedule first = admin.getSched(sched.schedid);
            Schedule stale = admin.getSched(sched.schedid);
            // A pause of just over a second means the first save happens at least a second after
            // both copies were read.
            System.Threading.Thread.Sleep(1100);
            first.time = day.AddHours(11);
            // The second argument is the copy read before editing; the first save passes the
            // untouched copy.
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(first, stale, false, true));
            stale.time = day.AddHours(14);
            Assert.Equal(NORMETOAdmin.UpdateStatus.Conflict, admin.updateSched(stale, first, false, true));
            // The refused save leaves the 11:00 time from the first change.
            Assert.Equal(new TimeSpan(11, 0, 0), admin.getSched(sched.schedid).time.Value.TimeOfDay);
        }
    }
}
