using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009 Admin > Routing Slips (adminPage.createPage(10): new adminPage_rslip(admin)): "Initially Collapse All
    // Diag Codes" ticked and saved with the page's Save is stored (writeRslipDefaults) and a routing slip opened
    // afterwards shows its diagnosis tree collapsed and its billing tree open.
    public class RoutingSlipSettingsTests
    {
        [Fact]
        public void CollapseDiagnosisCodesIsStoredAndFollowedByTheSlip()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            adminPage_rslip page = new adminPage_rslip(admin);
            Form adminTab = new Form();
            adminTab.Controls.Add(page);
            adminTab.Show();
            page.Controls.Find("checkBox1", true).Cast<CheckBox>().Single().Checked = false;
            page.Controls.Find("checkBox2", true).Cast<CheckBox>().Single().Checked = true;
            page.Controls.Find("btnSave", true).Cast<Button>().Single().PerformClick();
            adminTab.Dispose();

            Assert.Equal(new[] { false, true }, admin.readRslipDefaults());
            Patient pat = new Patient();
            pat.patient_first_name = "Ada";
            pat.patient_last_name = "Slip";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1960, 1, 1);
            int acctid = admin.createPatient(pat, true);
            routing_slip slip = new routing_slip(admin, acctid, new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0), "", "");
            Utilities.setRslip(slip);
            Assert.Equal("Collapse All", slip.Controls.Find("linkExpandB", true).Single().Text);
            Assert.Equal("Expand All", slip.Controls.Find("linkExpandD", true).Single().Text);
            Utilities.closeRslip();
        }
    }
}
