using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace normeto.opti
{
    /// <summary>
    /// Shows an HTML report in a browser window; the read of the record it came from is logged
    /// as viewed when the window opens.
    /// </summary>
    public class displayHTML : Form
    {
        private WebBrowser browser;

        public displayHTML(string html, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            this.browser = new WebBrowser() { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.browser);
            this.Text = "Report";
            this.browser.DocumentText = html ?? string.Empty;
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View);
        }
    }
}
