/*
 * Builds a fixed-size prompt with a label, a drop-down list the user can only pick from, and OK
 * and Cancel buttons, and shows it through find_admin_pu_cb, since the constructor is private. In
 * dialog mode the buttons carry DialogResult values, so ShowDialog returns OK or Cancel and Enter
 * presses OK. In modeless mode Cancel closes the form itself. The caller's handler is attached to
 * OK's Click in both modes.
 */
namespace normeto.opti.utilities
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small prompt with a drop-down list: the caller's handler runs when OK is pressed (its
    /// sender's Parent is this form, whose comboBox1 holds the choice); shown as a dialog, OK and
    /// Cancel set DialogResult.
    /// </summary>
    public class admin_pu_cb : Form
    {
        public Label label1;
        public ComboBox comboBox1;
        public Button button1;
        public Button button2;

        private admin_pu_cb(string caption, string text, EventHandler f, object[] items, bool showDialog)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 110);

            label1 = new Label { Text = text, Location = new Point(12, 10), Size = new Size(296, 20) };
            comboBox1 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 34), Size = new Size(296, 21) };
            // Null items leave the list empty and null entries are skipped; the first entry is
            // preselected so that a list with items never starts with no selection.
            if (items != null)
                foreach (object o in items)
                    if (o != null) comboBox1.Items.Add(o);
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
            button1 = new Button { Text = "OK", Location = new Point(152, 72), Size = new Size(75, 25) };
            button2 = new Button { Text = "Cancel", Location = new Point(233, 72), Size = new Size(75, 25) };
            // In dialog mode a click on OK runs f and also ends ShowDialog with OK; in modeless
            // mode OK leaves the form open unless f closes it.
            if (showDialog)
            {
                button1.DialogResult = DialogResult.OK;
                button2.DialogResult = DialogResult.Cancel;
                AcceptButton = button1;
            }
            else
                button2.Click += delegate { Close(); };
            // Escape triggers Cancel in both modes.
            CancelButton = button2;
            if (f != null) button1.Click += f;
            Controls.Add(label1);
            Controls.Add(comboBox1);
            Controls.Add(button1);
            Controls.Add(button2);
        }

        public static admin_pu_cb find_admin_pu_cb(string caption, string text, EventHandler f, object[] items, bool showDialog = false)
        {
            admin_pu_cb pu = new admin_pu_cb(caption, text, f, items, showDialog);
            // ShowDialog returns only after the form closes, while Show returns at once with the
            // form still open.
            if (showDialog)
                pu.ShowDialog();
            else
                pu.Show();
            return pu;
        }
    }
}
