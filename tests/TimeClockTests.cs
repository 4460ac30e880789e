/*
 * Creates an employee, shows the main window, opens the log-in time-clock prompt and clicks its
 * Clock-In button, then reads that day's clock record back for the employee and the office
 * location. The prompt is reached through a private static field of timeClockUserNotification and
 * its button through a private instance field, so the test depends on both field names.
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
    // 003 Time clock: the prompt the main window shows an employee at log-in (timeClockUserNotification.show);
    // its Clock-In button stores today's clock-in for the employee at the office's location, read back as the
    // prompt reads it (EmpTimeClock.ListContainer.sqlSelect).
    public class TimeClockTests
    {
        [Fact]
        public void ClockInFromTheLogInPromptIsStoredForToday()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Employee emp = new Employee();
            emp.first = "Hedy";
            emp.last = "Kiesler";
            emp.active = true;
            // The tick count makes the password differ on every run.
            emp.password = "clock-" + DateTime.Now.Ticks;
            Assert.True(admin.createEmp(emp, false));
            MainPage mp = new MainPage(admin);
            mp.Show();
            // Pending window messages are processed so the shown main window is drawn before the
            // prompt opens over it.
            Application.DoEvents();

            timeClockUserNotification.show(MainPage.UserStatus.LoggedIn, emp);
            Form prompt = (Form)typeof(timeClockUserNotification).GetField("notification", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Button clockIn = (Button)prompt.GetType().GetField("signInOutBtn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prompt);
            Assert.Equal("Clock-In", clockIn.Text);
            // PerformClick runs the button's handler at once, and the label turning to Clock-Out
            // is the prompt's own sign that the clock-in was taken.
            clockIn.PerformClick();
            Assert.Equal("Clock-Out", clockIn.Text);
            timeClockUserNotification.close();

            EmpTimeClock.ListContainer back = new EmpTimeClock.ListContainer();
            // The range runs from midnight today to the clock's current time, and the two Single
            // calls require exactly one day entry holding exactly one punch.
            back.sqlSelect(emp.empid, admin.locid, DateTime.Today, NORMETOClock.getNow(), null, null, false);
            TimeClock tc = back.list.Single().TimeClockList.Single();
            Assert.Equal(DateTime.Today, tc.ClockInTime.Value.Date);
            Assert.Null(tc.ClockOutTime);
            mp.Dispose();
        }
    }
}
