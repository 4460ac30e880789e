using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Asks for the text of an addendum to an exam record. The form shows itself; Add hands the
    /// form to eh, which reads getText() and closes it once the addendum is stored.
    /// </summary>
    public class addAddendum : Form
    {
        private TextBox textBox1;
        private Button addButton;
        private Button cancelButton;
        private EventHandler eh;

        public addAddendum(EventHandler _eh)
        {
            eh = _eh;
            this.Text = "Add Addendum";
            this.ClientSize = new Size(420, 260);
            this.StartPosition = FormStartPosition.CenterParent;

            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Location = new Point(10, 10);
            textBox1.Size = new Size(400, 205);

            addButton = new Button();
            addButton.Text = "Add";
            addButton.Location = new Point(250, 225);
            addButton.Click += (s, e) => { if (eh != null) eh(this, EventArgs.Empty); };
            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(335, 225);
            cancelButton.Click += (s, e) => Close();

            this.Controls.Add(textBox1);
            this.Controls.Add(addButton);
            this.Controls.Add(cancelButton);
            this.CancelButton = cancelButton;
            CrystalGUI.updateGUIcolors(this);
            this.Show();
        }

        public string getText()
        {
            return textBox1.Text;
        }
    }
}
