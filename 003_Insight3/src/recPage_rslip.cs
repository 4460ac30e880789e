/*
 * Edits one routing slip for an account. The constructor lays out the controls and calls fill,
 * which redraws both code lists and the notes from the slip object. Removing, saving and closing
 * act on that object and then redraw or close the form. With a null slip the lists stay empty and
 * every button except Cancel does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The plain routing slip (used while the company has not switched to the newer slip): the
    /// slip's billing codes, diagnosis codes and notes. A selected code can be removed; Save
    /// stores the slip (createRslip updates an existing one), Close Slip closes it.
    /// </summary>
    public class recPage_rslip : Form
    {
        private NORMETOAdmin admin;
        private int acctid;
        private Rslip rslip;
        private ListView billLV, diagLV;
        private TextBox notesTB;

        public recPage_rslip(NORMETOAdmin admin, int acctid, Rslip r)
        {
            this.admin = admin;
            this.acctid = acctid;
            this.rslip = r;
            InitializeComponent();
            fill();
        }

        private void InitializeComponent()
        {
            this.Text = "Routing Slip";
            this.ClientSize = new Size(520, 470);
            billLV = newList("Billing Code", 10);
            diagLV = newList("Diagnosis Code", 190);
            Label notesLbl = new Label() { Text = "Notes", Location = new Point(10, 370), AutoSize = true };
            notesTB = new TextBox() { Multiline = true, Location = new Point(10, 388), Size = new Size(500, 40) };
            Button remove = new Button() { Text = "Remove Code", Location = new Point(10, 436), Size = new Size(110, 25) };
            Button save = new Button() { Text = "Save", Location = new Point(260, 436), Size = new Size(80, 25) };
            Button closeSlip = new Button() { Text = "Close Slip", Location = new Point(345, 436), Size = new Size(80, 25) };
            Button cancel = new Button() { Text = "Cancel", Location = new Point(430, 436), Size = new Size(80, 25) };
            remove.Click += remove_Click;
            save.Click += save_Click;
            closeSlip.Click += closeSlip_Click;
            cancel.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { billLV, diagLV, notesLbl, notesTB, remove, save, closeSlip, cancel });
        }

        private ListView newList(string codeHeader, int y)
        {
            // With HideSelection off, selected rows stay highlighted while focus moves to a button
            // such as Remove Code.
            ListView lv = new ListView() { View = View.Details, FullRowSelect = true, HideSelection = false, Location = new Point(10, y), Size = new Size(500, 170) };
            lv.Columns.Add(codeHeader, 120);
            lv.Columns.Add("Description", 290);
            lv.Columns.Add("Modifier", 70);
            return lv;
        }

        private void fill()
        {
            billLV.Items.Clear();
            diagLV.Items.Clear();
            if (rslip == null) return;
            // Each row shows elements 0, 1 and 5 of the slip's arrays under the code, Description
            // and Modifier columns.
            foreach (string[] b in rslip.getBills()) billLV.Items.Add(new ListViewItem(new string[] { b[0], b[1], b[5] }));
            foreach (string[] d in rslip.getDiags()) diagLV.Items.Add(new ListViewItem(new string[] { d[0], d[1], d[5] }));
            notesTB.Text = rslip.notes;
        }

        private void remove_Click(object sender, EventArgs e)
        {
            if (rslip == null) return;
            // Codes are removed by the text of their first column, and the selections in both
            // lists are handled in one click. Fill then redraws the lists from the slip.
            foreach (ListViewItem i in billLV.SelectedItems) rslip.removeBillCode(i.Text);
            foreach (ListViewItem i in diagLV.SelectedItems) rslip.removeDiagCode(i.Text);
            fill();
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (rslip == null) return;
            // The account id and the current notes are copied onto the slip before it is saved. On
            // failure the form stays open and keeps its edits.
            rslip.acctid = acctid;
            rslip.notes = notesTB.Text;
            if (!admin.createRslip(rslip))
            {
                MessageBox.Show("There was an error in saving this routing slip.");
                return;
            }
            this.Close();
        }

        private void closeSlip_Click(object sender, EventArgs e)
        {
            if (rslip == null) return;
            if (DialogResult.Yes.Equals(MessageBox.Show("Close this routing slip?", "Close Slip", MessageBoxButtons.YesNo)))
            {
                // The typed notes are stored with the slip before it is closed, so the text
                // entered here is kept.
                rslip.notes = notesTB.Text;
                admin.createRslip(rslip);
                admin.closeRslip(rslip);
                this.Close();
            }
        }
    }
}
