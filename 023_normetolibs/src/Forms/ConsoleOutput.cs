using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs.Forms
{
    /// <summary>
    /// The window that shows the program's activity log (NORMETOAdmin.ShowLog): while it is open,
    /// NORMETOLog.printToLog writes into its box.
    /// </summary>
    public class ConsoleOutput : Form
    {
        private RichTextBox outputRtb;

        public ConsoleOutput()
        {
            outputRtb = new RichTextBox();
            outputRtb.Dock = DockStyle.Fill;
            outputRtb.ReadOnly = true;
            outputRtb.BackColor = Color.White;
            outputRtb.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(outputRtb);
            Text = "Activity Log";
            Size = new Size(800, 500);
            NORMETOLog.outputRtb = outputRtb;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && NORMETOLog.outputRtb == outputRtb)
                NORMETOLog.outputRtb = null;
            base.Dispose(disposing);
        }
    }
}
