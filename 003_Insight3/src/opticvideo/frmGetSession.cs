/*
 * Builds a small modeless form with a Session box and one labelled box for each Batch.MMFields
 * entry, and shows it from the constructor. OK packs the trimmed session id and each non-blank
 * value into a new Batch and closes the form. It then calls the handler given at construction,
 * passing an object array of the settings string and the batch as its sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.opticvideo
{
    /// <summary>
    /// Takes the measurements of a MagicMirror / SmartMirror session of the store: the session
    /// id and each measurement of Batch.MMFields as the mirror shows them. OK hands
    /// { the button's settings, the Batch } to the caller's handler as the sender.
    /// </summary>
    public class frmGetSession : Form
    {
        private EventHandler eh;
        /// <summary>
        /// This value is not read here; it is handed back unchanged as the first element of the
        /// sender array.
        /// </summary>
        private string settings;
        private TextBox sessionTB;
        private TextBox[] valueTBs;

        public frmGetSession(string storeID, EventHandler eh, string settings)
        {
            this.eh = eh;
            this.settings = settings;
            this.Text = "Mirror Session - Store " + storeID;
            int y = 10;
            Label sessionLbl = new Label() { Text = "Session", Location = new Point(10, y + 3), Size = new Size(120, 20) };
            sessionTB = new TextBox() { Location = new Point(135, y), Size = new Size(150, 21) };
            this.Controls.Add(sessionLbl);
            this.Controls.Add(sessionTB);
            // valueTBs[i] belongs to MMFields[i], and ok_Click relies on that pairing.
            valueTBs = new TextBox[Batch.MMFields.Length];
            for (int i = 0; i < Batch.MMFields.Length; i++)
            {
                y += 27;
                this.Controls.Add(new Label() { Text = Batch.MMFields[i], Location = new Point(10, y + 3), Size = new Size(120, 20) });
                valueTBs[i] = new TextBox() { Location = new Point(135, y), Size = new Size(150, 21) };
                this.Controls.Add(valueTBs[i]);
            }
            y += 35;
            Button ok = new Button() { Text = "OK", Location = new Point(125, y), Size = new Size(75, 25) };
            Button cancel = new Button() { Text = "Cancel", Location = new Point(210, y), Size = new Size(75, 25) };
            ok.Click += ok_Click;
            cancel.Click += (s, e) => this.Close();
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            // Rows step 27 pixels, so with 11 fields y ends at 10 + 11*27 + 35 = 342, and the
            // client area is 377 high.
            this.ClientSize = new Size(295, y + 35);
            this.Show();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // The session id is only trimmed, so it may be empty.
            Batch batch = new Batch(sessionTB.Text.Trim());
            for (int i = 0; i < valueTBs.Length; i++)
                if (valueTBs[i].Text.Trim().Length > 0) batch.setValue(Batch.MMFields[i], valueTBs[i].Text.Trim());
            this.Close();
            // The form closes before the handler runs; with no handler, the input is dropped.
            if (eh != null) eh(new object[] { settings, batch }, EventArgs.Empty);
        }
    }
}
