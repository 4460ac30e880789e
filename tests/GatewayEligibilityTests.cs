/*
 * Stores a serialized eligibility response as a patient file, reads it back and opens it through
 * File.executeFile with show_files' handlers, then checks the displayEli form that opens. The form
 * is closed in finally so it does not stay among the open forms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.gateway;
using Xunit;
using File = normeto.libs.File;

namespace Crystal.Tests
{
    // 010: a saved eligibility response (a patient file ending .cpmgweli) opened as show_files opens a stored file:
    // the bytes read with getPatFile and handed to File.executeFile with show_files' handlers, which open displayEli:
    // one tab a benefit, the saved text beside it.
    public class GatewayEligibilityTests
    {
        [Fact]
        public void SavedEligibilityResponseOpensWithATabABenefit()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Elig";
            pat.patient_last_name = "Gateway";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1970, 3, 4);
            // The returned account id ties the stored file to this patient.
            int acctid = admin.createPatient(pat, true);

            eligibilityresponseSubscriberBenefit vision = new eligibilityresponseSubscriberBenefit();
            vision.servicetypecode = "AL";
            vision.servicetype = "Vision (Optometry)";
            vision.benefitamount = "150";
            eligibilityresponseSubscriberBenefit exam = new eligibilityresponseSubscriberBenefit();
            exam.servicetypecode = "30";
            exam.servicetype = "Health Benefit Plan Coverage";
            exam.percent = "20";
            // Serialized in this order, which the tab order follows: each tab's title is the code,
            // a space and the service type.
            string text = normeto.opti.utilities.Utilities.Serialize(new[] { vision, exam });
            // The random part lets the Single lookup below match only this file, and the .cpmgweli
            // ending is what leads to displayEli.
            string name = "elig" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".cpmgweli";
            File f = new File(0, acctid, 0, name, "Eligibility", DateTime.Now, "cpmgweli", 0, null);
            f.data = System.Text.Encoding.UTF8.GetBytes(text);
            Assert.True(admin.createOtherFile(f));

            AuditLog_RecordAction.AddWrapper awrap;
            File stored = admin.getPatFiles(acctid, out awrap).Single(x => x.filename == name);
            byte[] bytes = admin.getPatFile(stored, out awrap);
            File.executeFile(stored.filename, bytes, Callaren.show_files.getExecutableArgs());

            // Last picks the newest displayEli in case an earlier one is still open.
            displayEli form = Application.OpenForms.OfType<displayEli>().Last();
            try
            {
                GWEligibility gw = form.Controls.OfType<GWEligibility>().Single();
                TabControl tabs = gw.Controls.OfType<TabControl>().Single();
                Assert.Equal(new[] { "AL Vision (Optometry)", "30 Health Benefit Plan Coverage" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                Assert.Contains("150", ((RichTextBox)tabs.TabPages[0].Controls[0]).Text);
                Assert.Equal(text, gw.Controls.OfType<TextBox>().Single().Text);
                // The label should end with the file name cut at its first dot.
                Assert.EndsWith(name.Substring(0, name.IndexOf('.')), gw.Controls.OfType<Label>().Single().Text);
            }
            finally { form.Close(); }
        }
    }
}
