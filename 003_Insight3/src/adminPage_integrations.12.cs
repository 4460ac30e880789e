/*
 * Adds to the integrations admin page a double-click handler that opens a web page, and declares
 * three combo boxes and a list column header.
 */
using System;
using System.Windows.Forms;

namespace Insight3
{
    // Members that only the older copy in 032_Insight3 held (adminPage_integrations.7.cs, adminPage_integrations.cs).
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {


        private void pictureBox10_DoubleClick(object sender, EventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it in the default browser.
            System.Diagnostics.Process.Start("http://www.uptempogroup.com/");
        }


		private System.Windows.Forms.ComboBox dviDefs1;

		private System.Windows.Forms.ComboBox dviDefs3;

		private System.Windows.Forms.ComboBox dviDefs2;

		private System.Windows.Forms.ColumnHeader columnHeader3;


    }
}
