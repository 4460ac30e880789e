/*
 * Each test saves Company settings, then builds and shows MainPage and pumps messages so its
 * start-up log-in runs; promptShown reports whether the time-clock prompt is open and visible.
 */
using System.Linq;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Crystal.exe's main window: the time-clock prompt shows only when Admin > Company's Enable TimeClock is
    // on, and at File > Log Off the next log-in waits until the leaving employee has closed his clock-out prompt;
    // the Reminders page's Tasks menu shows only with its tab.
    public class LogOffTests
    {
        /// <summary>
        /// The settings are saved before MainPage is built so the window reads them at start-up;
        /// the NotNull check confirms an employee got signed in.
        /// </summary>
        private static MainPage logIn(bool timeClock)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            comp.enableTimeClock = timeClock;
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Assert.NotNull(admin.currentEmp);
            return mp;
        }

        private static bool promptShown()
        {
            Form tc = Application.OpenForms["timeClockUserNotification"];
            return tc != null && tc.Visible;
        }

        [Fact]
        public void AtLogOffTheLogInWaitsForTheClockOutPrompt()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // Closes any prompt left open by an earlier test so the first check starts clean.
            timeClockUserNotification.close();
            MainPage mp = logIn(false);
            Assert.False(promptShown());
            // The first window is disposed before the second is built, so only one main window is
            // up.
            mp.Dispose();

            mp = logIn(true);
            try
            {
                Assert.True(promptShown());
                Application.OpenForms["timeClockUserNotification"].Close();
                mp.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "Log Off").PerformClick();
                Application.DoEvents();
                // Log Off brings up the clock-out prompt, and while it is open no employee is
                // signed in.
                Assert.True(promptShown());
                Assert.Null(admin.currentEmp);
                Application.OpenForms["timeClockUserNotification"].Close();
                // Closing the prompt and pumping messages lets the waiting log-in run.
                Application.DoEvents();
                Assert.NotNull(admin.currentEmp);
            }
            finally
            {
                // Runs even when an assert fails and switches the time clock off again, so later
                // main windows open without the prompt.
                timeClockUserNotification.close();
                Company comp = admin.getComp();
                comp.enableTimeClock = false;
                admin.updateComp(comp);
                mp.Dispose();
            }
        }

        [Fact]
        public void TheRemindersTasksMenuShowsOnlyWithItsTab()
        {
            MainPage mp = logIn(false);
            TabControl tabs = mp.Controls.OfType<TabControl>().Single();
            tabs.SelectedIndex = MainPage.REMINDERS;
            Application.DoEvents();
            MenuItem tasks = mp.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Tasks");
            Assert.True(tasks.Visible);
            // Switching to the Patients tab must hide the Tasks menu again.
            tabs.SelectedIndex = MainPage.PATIENTS;
            Assert.False(tasks.Visible);
            mp.Dispose();
        }
    }
}
