using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using Xunit;

namespace Crystal.Tests
{
    // 009 Canadian claims: with Ontario's integration switched on (Admin > Company's OHIP box, CreateCadType), the
    // provincial claims window opens from the EDI admin page's button (adminPage_ec: hLink_Summary.getSummaryForm);
    // its New Claim opens the OHIP claim form, whose Save stores the claim (saveCanadaTrans) and lists it; opened
    // again, the window lists the pending claim from the database. The claim carries the patient's person segment and
    // its service row, and the Ontario checks refuse an invalid one.
    public class ProvincialClaimsTests
    {
        [Fact]
        public void NewOhipClaimIsSavedAndListedWhenTheWindowOpensAgain()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            admin.CreateCadType(NORMETOAdmin.CadType.Ohip, true);
            // Signed in as the office's regular employee, as the main window's log-in does without user-level security.
            Employee before = admin.currentEmp;
            admin.currentEmp = new Employee(1, admin.getComp().regEmp, true);
            List<string> shown = new List<string>();
            EventHandler idle = Answer(null, shown);
            Application.Idle += idle;
            try
            {
                adminPage_ec ec = new adminPage_ec(admin);
                Form summary = OpenSummary(ec);
                string healthNumber = NewClaim(admin, summary, "A237A");
                Assert.Empty(shown);
                Assert.Contains(Listed(summary), i => i.SubItems[5].Text == healthNumber);
                summary.Close();

                summary = OpenSummary(ec);
                ListViewItem row = Listed(summary).Single(i => i.SubItems[5].Text == healthNumber);
                Assert.Equal(hLinkTransaction.TransStatus.Pending.ToString(), row.SubItems[4].Text);
                Assert.NotEqual("0", row.Text);
                summary.Close();
                ec.Dispose();
            }
            finally
            {
                Application.Idle -= idle;
                admin.currentEmp = before;
                admin.CreateCadType(NORMETOAdmin.CadType.Ohip, false);
            }
        }

        // A claim with a health number that fails Ontario's check digit is refused (its form stays open); the claim
        // for the patient's own health number is saved, checked and written by Batch and Save File: the file holds
        // the patient's header record (health number) and the service's item record.
        [Fact]
        public void OhipClaimIsBatchedIntoTheSavedFile()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            admin.CreateCadType(NORMETOAdmin.CadType.Ohip, true);
            Employee before = admin.currentEmp;
            admin.currentEmp = new Employee(1, admin.getComp().regEmp, true);
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ohip" + DateTime.Now.Ticks);
            System.IO.Directory.CreateDirectory(dir);
            List<string> shown = new List<string>();
            EventHandler idle = Answer(dir, shown);
            Application.Idle += idle;
            try
            {
                adminPage_ec ec = new adminPage_ec(admin);
                Form summary = OpenSummary(ec);
                string healthNumber = NewClaim(admin, summary, "A112A", "1234567890");
                Assert.Contains(shown, m => m.Contains("Invalid Patients Health Number"));
                OHIPClaimForm refused = Application.OpenForms.OfType<OHIPClaimForm>().Last();
                Assert.True(refused.Visible);
                Assert.DoesNotContain(Listed(summary), i => i.Text == refused.currentTrans.TransID.ToString());
                refused.currentTrans.BaseSegment.RecipientULI = "";
                refused.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                Listed(summary).Single(i => i.SubItems[5].Text == healthNumber).Checked = true;
                summary.Controls.Find("btnBatchandSave", true).OfType<Button>().Single().PerformClick();
                Assert.Contains(shown, m => m.Contains("File saved."));
                string file = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(dir).Single());
                Assert.Contains("HEH" + healthNumber + "AB", file);
                Assert.Contains("HETA112A", file);
                summary.Close();
                ec.Dispose();
            }
            finally
            {
                Application.Idle -= idle;
                admin.currentEmp = before;
                admin.CreateCadType(NORMETOAdmin.CadType.Ohip, false);
            }
        }

        // The user's answers while the program idles: the file dialog saves its proposed name in dir, a message box
        // (Mono's, which paints its text) is noted and closed.
        private static EventHandler Answer(string dir, List<string> shown)
        {
            return (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.Text.StartsWith("H"));
                    if (name != null) { name.Text = System.IO.Path.Combine(dir, name.Text); All(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick(); }
                    else { shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)); f.Close(); }
                }
            };
        }

        private static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        // New Claim for a new patient whose first policy holds an Ontario health number (the check digit made valid)
        // and version code AB; the service and the provider's fields are typed on the form, which Save stores.
        private static string NewClaim(NORMETOAdmin admin, Form summary, string service, string typedNumber = "")
        {
            string healthNumber = Enumerable.Range(0, 10).Select(d => DateTime.Now.ToString("HHmmssfff") + d).First(OhipTransaction.isCheckDigitValid);
            Patient pat = new Patient { patient_first_name = "Ada", patient_last_name = "Ohip", patient_sex = 'F', birthday = new DateTime(1958, 3, 9) };
            int acctid = admin.createPatient(pat, true);
            AuditLog_RecordAction.AddWrapper al;
            pat = admin.getPatient(acctid, out al);
            Patient orig = pat.MakeCopy<Patient>();
            pat.setInsId(0, healthNumber);
            pat.setInsPolicyGroupNumber(0, "ab");
            Assert.True(admin.updatePatient(pat, orig));
            summary.Controls.Find("btnNewClaim", true).OfType<Button>().Single().PerformClick();
            OHIPClaimForm claim = Application.OpenForms.OfType<OHIPClaimForm>().Last();
            hLinkTransaction trans = claim.currentTrans;
            trans.Acctid = acctid;
            trans.BaseSegment.RecipientULI = typedNumber;
            trans.BaseSegment.HealthServiceCode = service;
            trans.BaseSegment.ClaimedAmount = "45.00";
            trans.BaseSegment.ProviderULI = "123456";
            trans.BaseSegment.SkillCode = "56";
            trans.BaseSegment.PayToCode = "HCP";
            trans.BaseSegment.PayToULI = "P";
            trans.BaseSegment.FacilityNum = "0000";
            trans.BaseSegment.Calls = trans.BaseSegment.EncounterNum = 1;
            claim.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            return healthNumber;
        }

        private static Form OpenSummary(adminPage_ec ec)
        {
            typeof(adminPage_ec).GetMethod("btnHlink_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ec, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
            return Application.OpenForms.Cast<Form>().Last(f => f.Controls.OfType<hLink_Summary>().Any());
        }

        private static ListViewItem[] Listed(Form summary)
        {
            return ((ListView)summary.Controls.Find("lvTrans", true).Single()).Items.Cast<ListViewItem>().ToArray();
        }
    }
}
