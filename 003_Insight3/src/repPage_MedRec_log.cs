/*
 * Shows the change log of one account, optionally for one date, in two lists. The constructor
 * reads the field definitions and the log once, writes a view entry to the audit log, fills the
 * upper list with one row per log entry (the entry kept in the row's Tag) and shows the window.
 * Selecting a row lists that entry's changed fields and values in the lower list, naming each
 * field id from the stored definitions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The change log of one medical record (the patient's record of the given day): each saved
    /// change with its time, employee, computer and number of fields changed; choosing one lists
    /// the fields it changed and their values.
    /// </summary>
    public class repPage_MedRec_log : Form
    {
        private NORMETOAdmin admin;
        private ListView logLV, fieldsLV;
        private MedCompLog[] logs;
        private Field[] fields;

        public repPage_MedRec_log(NORMETOAdmin admin, int acctid, DateTime? date)
        {
            this.admin = admin;
            // With no date the title has no date suffix.
            this.Text = "Medical Record Change Log" + (date.HasValue ? " - " + NORMETOAdmin.displayDate(date, "MM/dd/yyyy") : "");
            this.ClientSize = new Size(640, 480);
            logLV = new ListView() { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(10, 10), Size = new Size(620, 200) };
            logLV.Columns.Add("Changed", 140);
            logLV.Columns.Add("Employee", 180);
            logLV.Columns.Add("Computer", 180);
            logLV.Columns.Add("Fields", 80);
            fieldsLV = new ListView() { View = View.Details, FullRowSelect = true, Location = new Point(10, 220), Size = new Size(620, 250) };
            fieldsLV.Columns.Add("Field", 250);
            fieldsLV.Columns.Add("Value", 350);
            logLV.SelectedIndexChanged += logLV_SelectedIndexChanged;
            this.Controls.AddRange(new Control[] { logLV, fieldsLV });

            // Read only so the selection handler can turn field ids into names; the handler also
            // copes with a null result.
            fields = admin.readFieldsFile(NORMETOAdmin.MedRecDataType.All, admin.getCurrentTemplateID());
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // A null log becomes an empty array, so the loop adds no rows instead of failing.
            logs = admin.getMedCompLog(acctid, date, out alAddWrap) ?? new MedCompLog[0];
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Medical Record Change Log", null);
            Employee[] emps = admin.getAllEmps(false);
            foreach (MedCompLog log in logs)
            {
                ListViewItem lvi = new ListViewItem(new string[] { log.ToString(), admin.getEmpName(log.empid, emps), log.host, log.getNumberChanged().ToString() });
                // The handler reads the entry back from the Tag, so it needs no lookup.
                lvi.Tag = log;
                logLV.Items.Add(lvi);
            }
            // Show, not ShowDialog: the constructor returns with the window left open.
            this.Show();
        }

        private void logLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first because the event also fires when the selection is removed, which
            // should leave the lower list empty.
            fieldsLV.Items.Clear();
            if (logLV.SelectedItems.Count == 0) return;
            MedCompLog log = (MedCompLog)logLV.SelectedItems[0].Tag;
            foreach (int fid in MedComp.getIntsFromXML(log.xml))
            {
                // The fallback name is the bare id, e.g. "42"; a matching field with text "Weight"
                // gives "Weight (42)", and the first match wins.
                string name = fid.ToString();
                if (fields != null)
                    foreach (Field f in fields)
                        if (f != null && f.fid == fid && !string.IsNullOrEmpty(f.text)) { name = f.text + " (" + fid + ")"; break; }
                fieldsLV.Items.Add(new ListViewItem(new string[] { name, log.getValue(fid) }));
            }
        }
    }
}
