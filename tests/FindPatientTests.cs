using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Find Patient as the main window's Patients page opens it (its Find Patient button: findPat.getPat, a
    // dialog): a patient searched and chosen opens on the Patients tab; the dialog's Add New Patient button lies
    // inside its panel; Escape ends the dialog and leaves the main window enabled (under Mono a dialog disables
    // the other forms until its closed events run).
    public class FindPatientTests
    {
        private static T find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T && match((T)c)) return (T)c;
                T found = find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// A main window after the log-in of the regular employee with all rights; its Find Patient button
        /// is clicked and step runs on the shown dialog every 300 ms until it returns true.
        /// </summary>
        private static MainPage runFindPatient(Func<findPat, bool> step)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            Button findButton = find<Button>(mp, b => b.Text == "Find Patient");
            Timer t = new Timer { Interval = 300 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                findPat fp = Application.OpenForms.OfType<findPat>().FirstOrDefault(f => f.Visible);
                if (fp == null) return;
                if (step(fp)) t.Stop();
                else if (++ticks > 40) { t.Stop(); fp.DialogResult = DialogResult.Cancel; }
            };
            t.Start();
            findButton.PerformClick();
            t.Stop();
            t.Dispose();
            return mp;
        }

        [Fact]
        public void APatientChosenInFindPatientOpensOnThePatientsTab()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Ada";
            pat.patient_last_name = "Lovelace";
            pat.patient_sex = 'F';
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);

            MainPage mp = runFindPatient(fp =>
            {
                ListView list = find<ListView>(fp, l => l.Name == "search_listv");
                Button go = find<Button>(fp, b => b.Name == "btnGo");
                ListViewItem row = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems.Count > 6 && i.SubItems[6].Text == acctid.ToString());
                if (row == null)
                {
                    find<TextBox>(fp, c => c.Name == "search_text").Text = "Lovelace";
                    go.PerformClick();
                    return false;
                }
                row.Selected = true;
                go.PerformClick();
                return true;
            });
            Assert.Equal(0, find<TabControl>(mp, c => true).SelectedIndex);
            Assert.NotNull(find<Label>(mp, l => l.Text.EndsWith("(" + acctid + ")")));
            mp.Dispose();
        }

        [Fact]
        public void FindPatientShowsAddNewPatientAndEscapeLeavesTheMainWindowEnabled()
        {
            bool inside = false;
            MainPage mp = runFindPatient(fp =>
            {
                Button add = find<Button>(fp, b => b.Name == "addNewPatBtn");
                inside = add.Bottom <= add.Parent.ClientSize.Height;
                TextBox search = find<TextBox>(fp, c => c.Name == "search_text");
                typeof(findPat).GetMethod("search_text_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fp, new object[] { search, new KeyEventArgs(Keys.Escape) });
                return true;
            });
            Assert.True(inside);
            Assert.True(mp.Enabled);
            mp.Dispose();
        }
    }
}
