using System;
using System.Windows.Forms;

namespace normeto.opti.allscript
{
    /// <summary>
    /// Window that shows the ePrescribe pages: it loads the given HTML (a form that posts itself to the
    /// service) and, when closed, calls the handler given so the caller can read back the changes.
    /// </summary>
    public class ASBrowser2 : Form
    {
        private WebBrowser browser;
        private EventHandler closedHandler;

        public ASBrowser2(string html, bool show, EventHandler eh)
        {
            closedHandler = eh;
            Text = "E-Prescribe";
            Width = 1024;
            Height = 768;
            browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            Controls.Add(browser);
            FormClosed += new FormClosedEventHandler(ASBrowser2_FormClosed);
            browser.DocumentText = html;
            if (show) Show();
        }

        private void ASBrowser2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedHandler != null) closedHandler(this, EventArgs.Empty);
        }
    }
}
