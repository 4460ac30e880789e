/*
 * Shows text in a resizable rich text box with a Close button. Callers fill it through TextRTB,
 * and Dispose releases the box before the form.
 */
using System;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class RtbForm : Form, IDisposable
    {
        public RtbForm(string title)
        {
            InitializeComponent();
            // A null title keeps the default caption.
            if(title != null) { this.Text = title; }
        }

        public RichTextBox TextRTB
        {
            get { return textRTB; }
        }

        public new void Dispose()
        {
            VelteRix.BasicUtilities.Dispose(textRTB);

            base.Dispose();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
