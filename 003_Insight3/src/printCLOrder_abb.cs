/*
 * Shows one contact lens request's xml in an editable box and lets the user correct and store it.
 * On Save the text is parsed as xml, written back to the batch through the admin, and copied into
 * the request. The refresh callback then runs and the form closes. The form shows itself as soon
 * as it is built.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// A batched contact lens order request: its xml as it will be sent, which can be corrected and saved back
    /// to the batch. refresh is called after a save so the batch list shows the change.
    /// </summary>
    public partial class printCLOrder_abb : Form
    {
        private NORMETOAdmin admin;
        private CLRequest req;
        private EventHandler refresh;
        private TextBox xmlBox;

        public printCLOrder_abb(NORMETOAdmin _admin, CLRequest _req, EventHandler _refresh, int locid)
        {
            admin = _admin;
            req = _req;
            refresh = _refresh;
            Text = req.cltype + " Order " + req.ordernum;
            Width = 640;
            Height = 520;
            StartPosition = FormStartPosition.CenterScreen;

            // The box starts with the request's stored xml, with wrapping off so long xml lines
            // keep their layout; edits stay only in the box until Save succeeds.
            xmlBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = req.xml };
            Button save = new Button { Text = "Save", Dock = DockStyle.Right, Width = 90 };
            Button close = new Button { Text = "Close", Dock = DockStyle.Right, Width = 90 };
            save.Click += save_Click;
            close.Click += (s, e) => Close();
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(save);
            buttons.Controls.Add(close);
            Controls.Add(xmlBox);
            Controls.Add(buttons);
            Show();
        }

        private void save_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing into a throwaway document only checks that the text is well-formed xml;
                // a malformed order stops here and the batch is left untouched.
                new XmlDocument().LoadXml(xmlBox.Text);
            }
            catch (XmlException ex)
            {
                MessageBox.Show("The order is not valid xml: " + ex.Message);
                return;
            }
            // The request object is updated only after the batch accepts the text, so a failed
            // save leaves req.xml holding the last stored version.
            if (!admin.updateCLBatch(req.reqid, xmlBox.Text, req.cltype))
            {
                MessageBox.Show("Unable to save the order");
                return;
            }
            req.xml = xmlBox.Text;
            // refresh is null when the form is opened for a newly created order, so nothing is
            // notified in that case.
            if (refresh != null)
                refresh(this, EventArgs.Empty);
            Close();
        }
    }
}
