using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Canadian claims: with Ontario's integration switched on (Admin > Company's OHIP box, CreateCadType), the
    // provincial claims window opens from the EDI admin page's button (adminPage_ec: hLink_Summary.getSummaryForm);
    // its New Claim opens the OHIP claim form, whose Save stores the claim (saveCanadaTrans) and lists it; opened
    // again, the window lists the pending claim from the database.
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
            try
            {
                adminPage_ec ec = new adminPage_ec(admin);
                Form summary = OpenSummary(ec);
                summary.Controls.Find("btnNewClaim", true).OfType<Button>().Single().PerformClick();
                OHIPClaimForm claim = Application.OpenForms.OfType<OHIPClaimForm>().Last();
                hLinkTransaction trans = claim.currentTrans;
                string healthNumber = "99" + DateTime.Now.ToString("HHmmssfff");
                trans.BaseSegment.RecipientULI = healthNumber;
                trans.BaseSegment.ClaimedAmount = "45.00";
                claim.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                Assert.Contains(Listed(summary), i => i.SubItems[5].Text == healthNumber);
                summary.Close();

                summary = OpenSummary(ec);
                ListViewItem row = Listed(summary).Single(i => i.SubItems[5].Text == healthNumber);
                Assert.Equal(hLinkTransaction.TransStatus.Pending.ToString(), row.SubItems[4].Text);
                summary.Close();
                ec.Dispose();
            }
            finally
            {
                admin.currentEmp = before;
                admin.CreateCadType(NORMETOAdmin.CadType.Ohip, false);
            }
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
