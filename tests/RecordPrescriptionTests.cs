using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003 Records: a template's prescription tab (RecTabPage pres) shows the spectacle Rx panel; the sphere typed
    // there is saved with the page's save() as the visit's prescription (mcrx, the RX button's list) and read back.
    public class RecordPrescriptionTests
    {
        [Fact]
        public void TheSpectacleRxTypedOnThePrescriptionTabIsSaved()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            MedRecTemplate template = new MedRecTemplate();
            RecTabPage exam = new RecTabPage(false, false, false, false, "EX", "Exam", 0, false);
            RecTabPage rx = new RecTabPage(false, false, true, false, "RX", "Rx", 1, false);
            exam.save = rx.save = true;
            template.FieldArray = new[] { new Field { fid = 9501, type = Field.FieldType.textBox1line, visible = true, default_page = 0, text = "Note" } };
            template.PageXML = NORMETOAdmin.convert2XML(new[] { exam, rx }, new[] { new FieldPage(0, 9501, 10, 10, 120, 10, 200, 20, 0, 0, FieldPage.DefaultLabelFont, FieldPage.DefaultFieldFont, 0, 0) });
            template.F9sXML = NORMETOAdmin.convert2XML(new F9s[0]);
            Assert.True(admin.saveTemplate(template));
            Employee dr = new Employee();
            dr.first = "Frans";
            dr.last = "Donders";
            dr.active = true;
            dr.doctor = true;
            dr.password = "rx-" + DateTime.Now.Ticks;
            Assert.True(admin.createEmp(dr, false));
            Patient pat = new Patient();
            pat.patient_first_name = "Allvar";
            pat.patient_last_name = "Donders";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1952, 5, 27);
            int acctid = admin.createPatient(pat, true);
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));

            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid)));
            Application.DoEvents();
            var pages = (Callaren.mainPage_win[])typeof(MainPage).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mp);
            Insight3.recPage rec = pages.OfType<Insight3.recPage>().Single();
            RecordGridFieldsTests.Call(rec, "top_click", null, null);
            ComboBox provider = (ComboBox)rec.GetType().GetField("providerCmbBx", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rec);
            provider.SelectedItem = provider.Items.OfType<Employee>().Single(e => e.empid == dr.empid);
            ((TabControl)rec.Controls.Find("tabControl1", true).Single()).SelectedIndex = 1;
            Application.DoEvents();
            Control gbSPrx = (Control)typeof(Insight3.recPage).GetField("gbSPrx", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rec);
            gbSPrx.Controls.Find("sp_0", true).Single().Text = "-1.50";
            Assert.True(rec.save());

            AuditLog_RecordAction.AddWrapper al;
            MedComp saved = Assert.Single(admin.getMedCompRX(acctid, out al));
            Assert.Equal("-1.50", CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(saved.xml, "SP"), "SP0"), "0"));
            mp.Dispose();
        }
    }
}
