/*
 * Fills the list from checkForNewPatients(0), one row per pending web form, with the WebPat kept
 * in each row's Tag so Import and Remove can act on the chosen form. After either action succeeds,
 * reload rebuilds the list from the same call. eh is the only link to the caller and is invoked
 * only after a successful import. The constructor shows the window itself, so callers only
 * construct it.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The patient forms filled in on the website and not imported yet. Import brings the selected form in: a
    /// form without an account becomes a new patient, and its medical history is saved as a record marked as
    /// coming from the web; the form is then marked imported and the patient handed to eh, as addPatient does.
    /// Remove drops a form without importing it.
    /// </summary>
    public class importWebPage : Form
    {
        /// <summary>
        /// Receives the imported account id as a string in the sender slot, with null event args;
        /// may be null, in which case nothing is notified.
        /// </summary>
        private EventHandler eh;
        private ListView formList;

        public importWebPage(EventHandler _eh)
        {
            eh = _eh;
            Text = "Import Patients from Website";
            Width = 560;
            Height = 400;
            StartPosition = FormStartPosition.CenterScreen;

            // MultiSelect is off, so SelectedItems[0] is always the one form the buttons act on;
            // HideSelection off keeps the row marked while a button has focus.
            formList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            formList.Columns.Add("Patient", 220);
            formList.Columns.Add("Filled", 130);
            formList.Columns.Add("Notes", 180);
            formList.DoubleClick += import_Click;

            Button import = new Button { Text = "Import", Dock = DockStyle.Right, Width = 90 };
            Button remove = new Button { Text = "Remove", Dock = DockStyle.Right, Width = 90 };
            Button close = new Button { Text = "Close", Dock = DockStyle.Right, Width = 90 };
            import.Click += import_Click;
            remove.Click += remove_Click;
            close.Click += (s, e) => Close();
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(import);
            buttons.Controls.Add(remove);
            buttons.Controls.Add(close);

            // The Fill list is added before the bottom panel, so it docks last and takes only the
            // space the panel leaves.
            Controls.Add(formList);
            Controls.Add(buttons);
            // The list is filled before the window is shown, so it never appears empty.
            reload();
            Show();
        }

        private void reload()
        {
            formList.Items.Clear();
            foreach (WebPat wp in NORMETOAdmin.Admin.checkForNewPatients(0))
            {
                AuditLog_RecordAction.AddWrapper alAddWrap;
                // getName hands back an audit wrapper for the name it exposes, which the next line
                // logs as a View, so every displayed name is audited.
                ListViewItem lvi = new ListViewItem(new string[] { wp.getName(out alAddWrap), wp.datefilled, wp.notes });
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in website import list");
                lvi.Tag = wp;
                formList.Items.Add(lvi);
            }
        }

        private void import_Click(object sender, EventArgs e)
        {
            if (formList.SelectedItems.Count == 0) return;
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            WebPat wp = (WebPat)formList.SelectedItems[0].Tag;

            int acctid = wp.acctid;
            // An account id of zero or less means the form has no patient yet; a new one is
            // created from the form, and a non-positive result stops the import before anything
            // else is saved.
            if (acctid <= 0)
            {
                acctid = admin.createPatient(wp.getPatient());
                if (acctid <= 0)
                {
                    MessageBox.Show("Unable to create the patient");
                    return;
                }
            }

            MedComp medHis = wp.getMedHis();
            // A missing history is skipped; otherwise a new record for the account, stamped now
            // and with the current employee, is saved with importWebPageFlag appended to its XML.
            // If saving fails, the form is not marked imported and stays listed.
            if (medHis != null && !admin.updateMC(new MedComp(acctid, DateTime.Now, admin.getCurrentEmpid(), medHis.xml + MedComp.importWebPageFlag)))
            {
                MessageBox.Show("Unable to save the medical history");
                return;
            }

            // The form is marked imported before reload, so the rebuilt list reflects the import.
            admin.addedPatient(wp);
            reload();
            if (eh != null)
                eh(acctid.ToString(), null);
        }

        private void remove_Click(object sender, EventArgs e)
        {
            if (formList.SelectedItems.Count == 0) return;
            // The list is rebuilt only when removePatient reports success; otherwise it stays as
            // it was.
            if (NORMETOAdmin.Admin.removePatient((WebPat)formList.SelectedItems[0].Tag))
                reload();
        }
    }
}
