using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 StatusBar: the main window's status bar (MainPage creates MainPageStatusBar). After the log-in it shows the
    // employee; a HIE prompt bundle with a patient whose demographics are missing, handed to it as the HIE prompt
    // does (mainPage.getStatusBar().refreshFromHl7PromptBundle), shows the HIE data-completion controls with one
    // patient not verified and the demographics light blinking; when the patient leaves the bundle the count goes
    // back to 0 and the light stops.
    public class StatusBarTests
    {
        [Fact]
        public void HieBundleWithMissingDemographicsShowsOneUnverifiedPatientAndBlinks()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 7, 25);
            int acctid = admin.createPatient(pat, true);

            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Control bar = (Control)NORMETOAdmin.mainPage.getStatusBar();
            Assert.Contains(bar.Controls.OfType<Label>(), l => l.Text == admin.currentEmp.ToString());

            HL7PromptBundle bundle = new HL7PromptBundle();
            HL7PromptCollection coll = new HL7PromptCollection(bundle, null, null, null, acctid, new List<DateTime> { DateTime.Today });
            HL7Prompt prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.infoStatus = HL7Prompt.InfoStatus.Missing;
            coll.addPrompt(prompt);
            bundle.promptCollAcctidSortedList.Add(coll);

            NORMETOAdmin.mainPage.getStatusBar().refreshFromHl7PromptBundle(bundle);
            Application.DoEvents();
            Assert.Contains(bar.Controls.OfType<Label>(), l => l.Text == "HIE Data Completion:");
            Label count = (Label)Field(bar, "patientsNotVerifiedNumberLbl");
            Assert.Equal("1", count.Text);
            Assert.Equal(Color.DarkRed, count.ForeColor);
            Assert.True(((System.Timers.Timer)Field(bar, "demogStatusLightBlinkTimer")).Enabled);
            Assert.False(((System.Timers.Timer)Field(bar, "mrStatusLightBlinkTimer")).Enabled);

            // The prompt removes a finished patient from the bundle and refreshes the bar.
            bundle.promptCollAcctidSortedList.Remove(coll);
            NORMETOAdmin.mainPage.getStatusBar().refreshFromHl7PromptBundle(bundle);
            Application.DoEvents();
            Assert.Equal("0", count.Text);
            Assert.False(((System.Timers.Timer)Field(bar, "demogStatusLightBlinkTimer")).Enabled);
            mp.Dispose();
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
