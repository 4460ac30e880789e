using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 032 Letters: the Records page's letter button (recPage.button10_Click) opens letterModule2 for the patient; the
    // letter picked is a template stored as the template wizard's Save stores it (name, field patterns, controls and
    // their text: savePostLetterLM/WF/WC/XML), and the window shows it made out for the patient, the pattern replaced
    // by the patient's last name. (The wizard's own field grid does not take rows under Mono's DataGridView binding.)
    public class LetterTests
    {
        [Fact]
        public void ALetterFromATemplateIsMadeOutForThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Grete";
            pat.patient_last_name = "Lindqvist";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1958, 3, 9);
            int acctid = admin.createPatient(pat, true);
            AuditLog_RecordAction.AddWrapper aw;
            pat = admin.getPatient(acctid, out aw);

            LetterMod lm = admin.createLetterMod();
            Assert.True(admin.savePostLetterLM(lm.index, "Referral " + lm.index));
            Assert.True(admin.savePostLetterWF(lm.index, new[] { new WizField(0, "-8", "LN") }));
            Assert.True(admin.savePostLetterWC(lm.index, new[] { new WizControl(0, 1, 3, 10, 10, 400, 100, "") }));
            Assert.True(admin.savePostLetterXML(lm.index, CNIcomponent.makexml("Dear Ms. <LN>,", "1")));

            letterModule2 letter = new letterModule2(admin, new Field[0], new MedComp[0], pat, lm.index, 0, null, 0, null);
            Panel page = (Panel)typeof(letterModule2).GetField("panel2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(letter);
            Assert.Equal("Referral " + lm.index, ((ComboBox)typeof(letterModule2).GetField("comboBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(letter)).Text);
            Assert.Equal("Dear Ms. Lindqvist,", page.Controls.OfType<TextBox>().Single().Text);
            letter.Close();
        }

        // letterModule2's Admin Wizard (master password given) opens letterModule_wiz on the letter; its Save Letter
        // Template stores it and reopens it in letterModule2. The wizard's field grid ends with its empty new row,
        // whose Field cell is empty: Save threw a NullReferenceException on it (letterModule_wiz.save), saving nothing.
        [Fact]
        public void TheLetterWizardSavesTheLetter()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.mpassword = "wizard-pw";
            Assert.True(admin.updateComp(comp));
            Patient pat = new Patient();
            pat.patient_first_name = "Lise";
            pat.patient_last_name = "Meitner";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1948, 11, 7);
            int acctid = admin.createPatient(pat, true);
            AuditLog_RecordAction.AddWrapper aw;
            pat = admin.getPatient(acctid, out aw);
            LetterMod lm = admin.createLetterMod();
            Assert.True(admin.savePostLetterLM(lm.index, "Wizard " + lm.index));
            Assert.True(admin.savePostLetterWC(lm.index, new[] { new WizControl(0, 1, 3, 10, 10, 400, 100, "") }));
            Assert.True(admin.savePostLetterXML(lm.index, CNIcomponent.makexml("Dear colleague,", "1")));

            letterModule2 letter = new letterModule2(admin, new Field[0], new MedComp[0], pat, lm.index, 0, null, 0, null);
            ((Button)typeof(letterModule2).GetField("button3", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(letter)).PerformClick();
            admin_pu pw = Application.OpenForms.OfType<admin_pu>().Single(f => f.Visible);
            pw.textBox1.Text = "wizard-pw";
            pw.button1.PerformClick();
            letterModule_wiz wiz = Application.OpenForms.OfType<letterModule_wiz>().Single();
            Application.DoEvents();
            ((Button)typeof(letterModule_wiz).GetField("button1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wiz)).PerformClick();

            Assert.True(wiz.IsDisposed);
            letterModule2 made = Application.OpenForms.OfType<letterModule2>().Single(f => !f.IsDisposed);
            Panel page = (Panel)typeof(letterModule2).GetField("panel2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(made);
            Assert.Equal("Wizard " + lm.index, ((ComboBox)typeof(letterModule2).GetField("comboBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(made)).Text);
            Assert.Equal("Dear colleague,", page.Controls.OfType<TextBox>().Single().Text);
            made.Close();
        }
    }
}
