using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009 Routing slip: the record page's Routing Slip button (recPage.button9_Click) opens a new slip for the
    // patient (Utilities.setRslip(new routing_slip(admin, acctid, r, diags, bills))); a diagnosis ticked in the
    // slip's tree and a note typed in are stored when the slip is closed, and read back with admin.getRslip.
    public class RoutingSlipTests
    {
        [Fact]
        public void ClosingTheSlipStoresTheTickedDiagnosisAndTheNotes()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ida";
            pat.patient_last_name = "Mann";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1955, 2, 28);
            int acctid = admin.createPatient(pat, true);
            string code = "H40." + (DateTime.Now.Ticks % 100000);
            Assert.True(admin.createDiagCode(new DiagCode(code, "Open-angle glaucoma", true, true, "", NORMETOAdmin.codeType)));

            Rslip r = new Rslip(acctid, 0, new DateTime?(DateTime.Today), true, "", "", "", 0, 0, 0);
            routing_slip slip = new routing_slip(admin, acctid, r, "", "");
            Utilities.setRslip(slip);
            Application.DoEvents();

            TreeView tree = (TreeView)slip.Controls.Find("treeDiag1", true).Single();
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                .Single(n => code.Equals(n.Tag));
            node.Checked = true;
            slip.Controls.Find("txtNotes", true).Single().Text = "Dilate next visit";
            Utilities.closeRslip();

            AuditLog_RecordAction.AddWrapper al;
            Rslip back = admin.getRslip(acctid, out al);
            Assert.NotNull(back);
            Assert.Contains(code, back.diag_codes);
            Assert.Equal("Dilate next visit", back.notes);
            Assert.Equal(DateTime.Today, back.Day);
        }
    }
}
