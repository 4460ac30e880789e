using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Microsoft.Ink;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 037/009 Patient search on a tablet station (NORMETOAdmin.tablet): findPat.getPat puts a pen field
    // (MedComp.getInkEditControl, an InkEdit) above the list; the text the pen gives (the InkEdit stand-in takes it
    // typed) is moved into the search box, the pen field is emptied, and the search lists the patient.
    public class InkSearchTests
    {
        private static IEnumerable<Control> all(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grand in all(child))
                    yield return grand;
            }
        }

        [Fact]
        public void PenTextGoesIntoTheSearchBoxAndFindsThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Quill";
            pat.patient_last_name = "Inkwell" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).Take(6).ToArray());
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1958, 8, 8);
            int acctid = admin.createPatient(pat, true);

            bool tablet = admin.tablet;
            admin.tablet = true;
            findPat.resetTablet();
            findPat fp = null;
            try
            {
                fp = findPat.getPat((s, e) => { }, false);
                ComboBox criteria = (ComboBox)fp.Controls.Find("comboSearchCriteria", true).Single();
                criteria.SelectedItem = "Last, First";
                TextBox search = (TextBox)fp.Controls.Find("search_text", true).Single();
                ListView list = (ListView)fp.Controls.Find("search_listv", true).Single();
                InkEdit pen = all(fp).OfType<InkEdit>().Single();

                pen.Text = pat.patient_last_name;

                Assert.Equal("", pen.Text);
                Assert.Equal(pat.patient_last_name, search.Text);
                // The search waits for the typing timer (300 ms after the last change); its tick is run here.
                typeof(findPat).GetMethod("typeTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fp, new object[] { null, EventArgs.Empty });
                ListViewItem found = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Contains(found.SubItems.Cast<ListViewItem.ListViewSubItem>(), si => si.Text == acctid.ToString());
            }
            finally
            {
                admin.tablet = tablet;
                findPat.resetTablet();
                if (fp != null) fp.Dispose();
            }
        }
    }
}
