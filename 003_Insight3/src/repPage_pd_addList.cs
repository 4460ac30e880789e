/*
 * Shows a modal checklist of patients, one ticked item per balance entry with name and balance,
 * and returns the account ids still ticked. getInts creates the form, waits for the dialog and
 * reads the ticked items before the form is disposed, throwing on cancel so the caller stops.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Asks which of the patients the location check would add to the past-due statements are
    /// to be added: all are ticked at first.
    /// </summary>
    public class repPage_pd_addList : Form
    {
        private CheckedListBox list;

        /// <summary>
        /// Private, so the dialog is only built and shown through getInts.
        /// </summary>
        private repPage_pd_addList(List<repPage_pd.BalHelp> bhs)
        {
            Text = "Add Patients";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 360);
            Label label = new Label { Text = "These patients have a balance at the chosen location. Add the ticked ones:", Dock = DockStyle.Top, Height = 30 };
            list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            AuditLog_RecordAction.AddWrapper alName = null;
            foreach (repPage_pd.BalHelp bh in bhs)
                list.Items.Add(new KeyValuePair<int, string>(bh.acctid, bh.patient.getName(out alName) + "   $" + NORMETOAdmin.displayMoney(bh.patient.balance, false)), true);
            // Without this the list would show the pair's default text with the key; only the name
            // and balance are shown.
            list.Format += (s, e) => e.Value = ((KeyValuePair<int, string>)e.ListItem).Value;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Docked controls added later are laid out first, so the label and buttons take the
            // top and bottom edges and the list fills what is left.
            Controls.Add(list);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The acctids of the ticked patients; throws OperationCanceledException when the
        /// user cancels, so the caller stops.</summary>
        public static int[] getInts(List<repPage_pd.BalHelp> bhs)
        {
            using (repPage_pd_addList f = new repPage_pd_addList(bhs))
            {
                // Any result but OK, closing the window too, throws instead of returning an empty
                // array.
                if (f.ShowDialog() != DialogResult.OK) throw new OperationCanceledException();
                List<int> ids = new List<int>();
                foreach (object o in f.list.CheckedItems)
                    ids.Add(((KeyValuePair<int, string>)o).Key);
                return ids.ToArray();
            }
        }
    }
}
