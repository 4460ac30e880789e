using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Records: a double-click on a chart's drug-allergy list opens the Allergy Add dialog (recPage.3 wires
    // allergyLV_DoubleClick to the list that recPage.addField builds for a drug-allergy field, normeto.libs'
    // NORMETOListView, not 075's normeto.opti one); a double-click on no row opens it empty.
    public class RecordsAllergyListTests
    {
        [Fact]
        public void DoubleClickOnTheDrugAllergyListOpensTheAllergyDialog()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 7, 25);
            int acctid = admin.createPatient(pat, true);
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PtMr, acctid)));
            Application.DoEvents();
            Control page = Descendants(mp).Single(c => c.GetType().Name == "recPage");
            {
                Field f = new Field(-912);
                f.type = Field.FieldType.drugallergy;
                FieldPage fp = new FieldPage();
                fp.width = 300;
                List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
                Control lv = Insight3.recPage.addField(admin, f, fp, new TabPage(), false, null, 0, false, false, BorderStyle.None, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);

                page.GetType().GetMethod("allergyLV_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(page, new object[] { lv, EventArgs.Empty });

                repPage_AllergyAdd dlg = Application.OpenForms.OfType<repPage_AllergyAdd>().Single();
                dlg.Close();
            }
            mp.Dispose();
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in Descendants(child)) yield return d;
            }
        }
    }
}
