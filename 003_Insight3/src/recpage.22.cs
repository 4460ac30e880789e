/*
 * Handles record-page menu actions: printing the selected tab, toggling menu items backed by INI
 * settings, and forwarding a PDF variant to printToPDF. Printing records audit entries, builds a
 * recPage_print for whichever tab control is active, then passes its PrintPage to the base print
 * routine along with audit wrappers for the displayed data.
 */
namespace Insight3 {
    using Callaren;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using normeto.libs;
    using System.Linq;



    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage {

        // Methods
      private void printLandscapeLarge_Click(object sender, EventArgs e)
      { 
        Invoice_View invoice = null;
        byte[] compLogoBytes = null;
        // Invoice header and company logo are loaded only when the sender is a menu item whose
        // text contains "header" in any case; otherwise both stay null.
        if(sender is MenuItem && (sender as MenuItem).Text.ToLower().Contains("header")) {
          invoice = admin.getInvoiceView(admin.locid);
          compLogoBytes = admin.getCompLogo(invoice.locid);
        }
        Callaren.recPage_print print;

				AuditLog_RecordAction.AddWrapper wrapper = null;
				string patientName = this.getPatName(out wrapper);
      	normeto.libs.AuditLog_RecordAction.convertAndAdd2(wrapper, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
      	// onTop selects between tabControl1 and tabControl2, and the tab is scrolled back to its
      	// origin before being handed to the printer.
      	if(onTop) {
					tabControl1.SelectedTab.AutoScrollPosition = new System.Drawing.Point(0, 0);
					DateTime? dt = admin.getPatBday(acctid, out wrapper);
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(wrapper, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					print = new Callaren.recPage_print(tabControl1, tabControl1.SelectedTab.Text, patientName, providerCmbBx.Text, mrStartDateTimeTB.Text, 1, dt, invoice, compLogoBytes);
      	}
      	else {
					// With no selected tab, the method returns without printing, although the
					// first audit entry has already been added.
					if(tabControl2.SelectedTab == null) return;
					tabControl2.SelectedTab.AutoScrollPosition = new System.Drawing.Point(0, 0);
					DateTime? dt = admin.getPatBday(acctid, out wrapper);
      		normeto.libs.AuditLog_RecordAction.convertAndAdd2(wrapper, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
      		print = new Callaren.recPage_print(tabControl2, tabControl2.SelectedTab.Text, patientName, providerCmbBx.Text, mrStartDateTimeTB.Text, 1f, dt, invoice, compLogoBytes);
      	}
				List<AuditLog_RecordAction.AddWrapper> wrappers = null;
				this.getAuditLogsForDisplayedData(null, out wrappers);
				Callaren.mainPage_win.print(print.PrintPage, true, true, this.admin.getPrinterSettings(), null, wrappers);
			}
      /// <summary>
      /// Stores the inverse of the new checked state, so a checked item writes false.
      /// </summary>
      private void menuItemSetInINIFlip(object sender, EventArgs e) {
        MenuItem tag = (MenuItem)sender;
        tag.Checked = !tag.Checked;
        if(tag.Tag is Enum) {
          // For the round-RX setting item, unchecking also unchecks menuItemRoundRX, and that item
          // stays enabled only while this one is checked.
          if((IniSettings.Settings)tag.Tag == IniSettings.Settings.Records_RoundRX) {
            if(!tag.Checked) this.menuItemRoundRX.Checked = false;
            this.menuItemRoundRX.Enabled = tag.Checked;
          }
          IniSettings.SetIniValue(tag.Tag as Enum, !tag.Checked, null, null, true);
        }
      }
      private void menuItemSetInINI(object sender, EventArgs e) {
        MenuItem tag = (MenuItem)sender;
        tag.Checked = !tag.Checked;
        // Unlike the flip handler, this one stores the checked state as is.
        if(tag.Tag is Enum) IniSettings.SetIniValue(tag.Tag as Enum, tag.Checked, null, null, true);
      }

      private void printToPDFHideBlanksMI_Click(object sender, EventArgs e) {
        this.printToPDF(sender, e);
      }
    }
}
