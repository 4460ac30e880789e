/*
 * Event handlers and helpers for a claims summary control that works on one provincial claim type
 * (curType) and one location (locid) at a time. Filter and date controls call reDrawListView or
 * reDrawListView2 to rebuild the transaction views. reload saves the current settings, then
 * reloads transactions, batches, results and settings from admin when the claim type changes, and
 * block_enable_Settings shows or hides settings fields and rewires validation handlers for that
 * type. A background status check copies the status of loaded results onto pending transactions
 * and saves them. The error-report import and the batch display build pop-up forms and store them
 * in ctl so the Print button can print them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.Canadian_Claim_Integrations;
using normeto.libs.Canadian_Claim_Integrations.Manitoba;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using normeto.libs.Canadian_Claim_Integrations.Objects;
using normeto.opti.utilities;
using VelteRix;



namespace Callaren
{
	public partial class hLink_Summary : System.Windows.Forms.UserControl
	{
		void button1_Click(object sender, EventArgs e)// Select all displayed transactions button.
		{
			for (int i = 0; i < lvTrans.Items.Count; i++)
				lvTrans.Items[i].Checked = true;
		}
		/// <summary>
		/// Any change to this filter rebuilds the transaction list using the current filter
		/// controls.
		/// </summary>
		void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			reDrawListView(null, null);
		}
		/// <summary>
		/// The checkbox turns the date-range filter on and off. The list is redrawn in both
		/// directions, so turning the filter off also removes the date restriction from the view.
		/// </summary>
		void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			groupBox2.Visible = checkBox2.Checked;
			reDrawListView(null, null);
		}
		/// <summary>
		/// A change to the date only matters while the date group is shown. When the filter is off,
		/// no redraw happens.
		/// </summary>
		void dateTimePicker1_ValueChanged(object sender, EventArgs e)
		{
			if (groupBox2.Visible)
				reDrawListView(null, null);
		}
		void dateTimePicker2_ValueChanged(object sender, EventArgs e)
		{
			if (groupBox2.Visible)
				reDrawListView(null, null);
		}
		/// <summary>
		/// Turns a preset index into a start and end date. Setting the pickers raises their
		/// ValueChanged handlers, which redraw the list only while the date filter is visible.
		/// Index 11 matches no case, so the dates stay as they are.
		/// </summary>
		void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
		{
			DateTime tdy = DateTime.Today;
			int i = comboBox6.SelectedIndex;

			// Indexes 0 to 2 select a single day: two days ago, yesterday and today. Start and end
			// are the same date.
			if (i < 3)
			{
				int val = 0;
				switch (i)
				{
					case 0: val = -2; break;
					case 1: val = -1; break;
					case 2: val = 0; break;
				}

				dateTimePicker1.Value = tdy.AddDays(val);
				dateTimePicker2.Value = dateTimePicker1.Value;
			}
			else if (i < 7)
			{
				// Week presets. Index 3 matches no case, so val stays 0 and gives the current
				// week, the same as index 6.
				int val = 0;
				switch (i)
				{
					case 4: val = -14; break;
					case 5: val = -7; break;
					case 6: val = 0; break;
				}

				// Subtracting DayOfWeek moves back to Sunday. On a Wednesday (DayOfWeek 3) that is
				// 3 days back. Index 5 then moves 7 days earlier, and the end date is that Sunday
				// plus 6, which is a Saturday.
				dateTimePicker1.Value = tdy.AddDays(-(int)tdy.DayOfWeek).AddDays(val);
				dateTimePicker2.Value = dateTimePicker1.Value.AddDays(6);
			}
			else if (i < 11)
			{
				// Month presets. Index 7 matches no case, so val stays 0 and gives the current
				// month, the same as index 10.
				int val = 0;
				switch (i)
				{
					case 8: val = -2; break;
					case 9: val = -1; break;
					case 10: val = 0; break;
				}

				// AddDays(1 - Day) moves to the 1st of the month. On the 17th it subtracts 16. The
				// end date is the 1st of the following month minus one day, which is the last day
				// of the chosen month, whatever its length.
				dateTimePicker1.Value = tdy.AddDays(1 - tdy.Day).AddMonths(val);
				dateTimePicker2.Value = dateTimePicker1.Value.AddMonths(1).AddDays(-1);
			}
			else
			{
				switch (i)
				{
					// Index 12 selects month to date and index 13 selects year to date. Both end
					// today.
					case 12: dateTimePicker1.Value = new DateTime(tdy.Year, tdy.Month, 1); dateTimePicker2.Value = tdy; break;
					case 13: dateTimePicker1.Value = new DateTime(tdy.Year, 1, 1); dateTimePicker2.Value = tdy; break;
				}
			}
		}
		void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			reDrawListView2(null, null);
		}
		void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.logicresources.com/forms/ExplanationCodes.pdf");
		}
		/// <summary>
		/// The tab control is disabled while the worker runs, so the user cannot reload or edit the
		/// transactions that the worker is changing. bw_RunWorkerCompleted3 enables it again.
		/// </summary>
		void btnCheckStatus_Click(object sender, EventArgs e)
		{
			CadTabControl.Enabled = false;
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(bw_DoWork3);
			bw.WorkerReportsProgress = true;
			bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged2);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted3);
			bw.RunWorkerAsync();
		}
		/// <summary>
		/// Runs on the UI thread after bw_DoWork3 finishes. It clears the progress text, shows both
		/// counters and redraws the list so the new statuses appear.
		/// </summary>
		void bw_RunWorkerCompleted3(object sender, RunWorkerCompletedEventArgs e)
		{
			lblStatus.Text = "";
			CadTabControl.Enabled = true;
			CustomMessageBox.ShowBox("Status Check Complete", "Number of Transactions Checked: " + bw3_check.ToString() + "\r\nNumber of Transactions Updated: " + bw3_count.ToString());
			redrawLV();
		}
		/// <summary>
		/// Runs on a worker thread. Each pending transaction is matched by claim number against the
		/// results list that reload loaded earlier. No new results are fetched here. bw3_check
		/// counts pending transactions that were examined. bw3_count counts only those that saved
		/// successfully and have a status other than Pending.
		/// </summary>
		void bw_DoWork3(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			bw3_check = 0;
			bw3_count = 0;
			for (int i = 0; i < transactions.Count; i++)
			{
				if (transactions[i].Status == hLinkTransaction.TransStatus.Pending)
				{
					// The progress text is sent as UserState for bw_ProgressChanged2. It uses
					// integer division, so with 8 transactions and i = 3 it reads "37% Claim:"
					// followed by the id. The value 0 is passed as the percentage itself.
					worker.ReportProgress(0, (i * 100 / transactions.Count).ToString() + "% Claim:" + transactions[i].TransID.ToString());
					bw3_check++;
					for (int j = 0; j < results.Count; j++)
					{
						// Only the first result with a matching claim number is applied, because
						// of the break below.
						if (String.Equals(results[j].ClaimNumber, transactions[i].getClaimNumber()))
						{
							transactions[i].Status = results[j].getTransStatus();
							transactions[i].Explanation = results[j].getExplanations();
							if (admin.saveCanadaTrans(curType, transactions[i], transactions[i].BaseSegment.Locid))
								if (transactions[i].Status != hLinkTransaction.TransStatus.Pending)
									bw3_count++;
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns 1 when the installation has a single location, 0 when there are several
		/// locations and none is selected, and otherwise the id of the selected location. Elsewhere
		/// the value 0 hides the Ontario settings and shows labelMultiAllow.
		/// </summary>
		int getLocationID()
		{
			if (!admin.multiLocation)
				return 1;
			else if (ComboLocation.SelectedItem == null)
			{
				return 0;
			}
			else
				return ((NORMETOLocation)ComboLocation.SelectedItem).locid;
		}
		public virtual void reload(object sender, EventArgs f)
		{
			reload();
		}
		/// <summary>
		/// Save runs first so edits bound to the old settings object are stored before locid and
		/// possibly settings are replaced. The heavy reload happens only when the selected claim
		/// type differs from curType. A change of location alone goes straight to the
		/// multi-location block and the redraws.
		/// </summary>
		public void reload()
		{
			Save();
			locid = getLocationID();
			settings.Locid = locid;
			if (ComboCadType.SelectedIndex >= 0)
			{
				if (curType != (NORMETOAdmin.CadType)ComboCadType.SelectedItem)
				{
					// setType has to run before block_enable_Settings, because that method chooses
					// its branch from curType.
					setType();
					if (curType == NORMETOAdmin.CadType.Hlink)
						block_enable_Settings(true, true, true);
					else if (curType == NORMETOAdmin.CadType.Ohip)
					{
						block_enable_Settings(true, false, true);
						CadTabControl.Controls.Add(tbDirectAccess);
					}
					else if (curType == NORMETOAdmin.CadType.Mhsal)
						block_enable_Settings(true, false, false);
					// The direct-access tab exists only for the Ohip type. It is added above for
					// Ohip and removed for every other type.
					if (curType != NORMETOAdmin.CadType.Ohip)
						CadTabControl.Controls.Remove(tbDirectAccess);
					transactions = admin.getCanadaTrans(curType, locid, hLinkTransaction.TransStatus.Applied, true);
					batchNumber = admin.getCanadaBatchNumber();
					batches = admin.getCanadaBatches(dtBatchRangeStart.Value, dtBatchRangeEnd.Value, curType, locid);
					results = admin.getCanadaResults(curType, locid);
					settings = admin.getCanadaSettings(curType);
					if (settings.CAD_Insid != 0)  // set the insurance item
					{
						Insurance i = admin.getInsurance(settings.CAD_Insid);
						comboCadInsid.SelectedItem = i;
					}
					// The old bindings are cleared before the new settings object becomes the data
					// source, so the controls do not stay bound to the previous type's settings.
					clearBindingSettings();
					bs.DataSource = settings;
					bindSettings(bs);
					setInsItem();
				}
			}
			// For Ohip with several locations, the location combo is shown. Settings are enabled
			// and location-specific data is loaded through get_Mxml only once a location is
			// chosen. With locid 0, the general settings are hidden and only the web login fields
			// stay visible.
			if (admin.multiLocation && curType == NORMETOAdmin.CadType.Ohip) { //if multi-location
				if (locid != 0) {
					block_enable_Settings(true, false, true);
					labelMultiAllow.Visible = false;
					settings.get_Mxml(locid); }
				else
					block_enable_Settings(false, false, true);
				ComboLocation.Visible = true;
			} else
				ComboLocation.Visible = false;
			redrawLV();
			reDrawSettings();
		}
		/// <summary>
		/// When no active types exist, only a message is shown and the combo stays empty. The combo
		/// is shown only when there is more than one type to choose from.
		/// </summary>
		public void loadComboType()
		{

			List<NORMETOAdmin.CadType> cadTypes = admin.getCadActiveTypes();
			if (cadTypes.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("Missing Settings. Please go to Admin -> Company -> Billing -> EDI -> Canada Offices -> Unselect and reselect your provinces integration option. Then restart GarteLix.");
			}
			else {
				foreach (NORMETOAdmin.CadType ct in cadTypes) ComboCadType.Items.Add(ct);
				if (cadTypes.Count > 1) ComboCadType.Visible = true;
				if (ComboCadType.Items.Count > 0) {
					// Selecting index 0 can raise the combo's change handlers. Any exception
					// thrown during that selection is swallowed here.
					try {
						ComboCadType.SelectedIndex = 0;
					}
					catch (Exception) { }
				}
			}
		}
		/// <summary>
		/// curType changes only when the selected item really is a CadType. Otherwise the previous
		/// type is kept.
		/// </summary>
		void setType()
		{
			if (ComboCadType.SelectedItem != null && ComboCadType.SelectedItem is NORMETOAdmin.CadType)
				curType = (NORMETOAdmin.CadType)ComboCadType.SelectedItem;
		}
		/// <summary>
		/// setTo controls the general provider fields, ftp controls the file-transfer and schedule
		/// fields, and webLogin controls the credential fields. After that, every type-specific
		/// button is hidden and then shown again only in the branch for curType.
		/// </summary>
		public void block_enable_Settings(bool setTo, bool ftp, bool webLogin)
		{
			comboFacilityNumber.Visible = setTo;
			comboSkillCode.Visible = setTo;
			txtBA.Visible = setTo;
			txtProviderULI.Visible = setTo;
			comboSourceCode.Visible = setTo;
			txtSubPrefix.Visible = setTo;
			label3.Visible = setTo;
			label5.Visible = setTo;
			label7.Visible = setTo;
			label8.Visible = setTo;
			label9.Visible = setTo;
			label11.Visible = setTo;
			label15.Visible = setTo;

			comboFuncCenterCode.Visible = ftp;
			label4.Visible = ftp;
			// label7 is also set in the setTo group. This later assignment wins, so label7 follows
			// ftp.
			label7.Visible = ftp;
			dtpEndYear.Visible = ftp;
			dtpStartYear.Visible = ftp;
			btnImportSchedule.Visible = ftp;
			btnFtpTest.Visible = ftp;
			btnKeyFile.Visible = ftp;
			txtKeyPass.Visible = ftp;
			label6.Visible = ftp;
			label14.Visible = ftp;
			txtFtpUser.Visible = webLogin;
			txtFtpPass.Visible = webLogin;
			label12.Visible = webLogin;
			label10.Visible = webLogin;
			btnBatchResults.Visible = false;
			btnUploadBatch.Visible = false;
			btnBatchUpload.Visible = false;
			btnImportResult.Visible = false;
			btnImportResultFile.Visible = false;
			btnImportErrorReport.Visible = false;
			btnBatchandSave.Visible = false;
			btnSaveLoc.Visible = false;
			tbCntrlDirectAccess.Enabled = false;
			comboSourceCode.DropDownStyle = ComboBoxStyle.DropDown;
			chkboxOhipAutoClaims.Visible = false;
			chkboxHlinkAutoRemit.Visible = false;

			if(admin.multiLocation && locid == 0) //if multi-location
				labelMultiAllow.Visible = true;
			else
				labelMultiAllow.Visible = false;

			// The current handlers are detached before the fields are reassigned below, so
			// repeated calls do not attach the same validation more than once. This must happen
			// before the reassignment, or the old handler could not be removed.
			txtboxHcvHealthCardNum.Leave -= HcvCardLeaveEvent;
			txtboxHcvVersionCode.Leave -= HcvCodeLeaveEvent;
			txtProviderULI.Leave -= checkProviderULIevent;

			if (curType == NORMETOAdmin.CadType.Hlink)
			{
				btnImportResult.Visible = true;
				chkboxHlinkAutoRemit.Visible = true;
				btnUploadBatch.Visible = true;
				btnBatchResults.Visible = true;
				btnBatchUpload.Visible = true;
				labelMultiAllow.Visible = false;
				PatHealthID.Text = "Alberta ID";
				label8.Text = "Business Arrangement";
				label11.Text = "Submitter Prefix";
				label15.Text = "Default Source Code";
				label12.Text = "FTP Username";
				label10.Text = "FTP Password";
				checkProviderULIevent = hLinkClaimForm.checkDigitOnLeave;
			}
			else if (curType == NORMETOAdmin.CadType.Ohip)
			{
				btnImportErrorReport.Visible = true;
				btnBatchandSave.Visible = true;
				btnSaveLoc.Visible = true;
				chkboxOhipAutoClaims.Visible = true;
				tbCntrlDirectAccess.Enabled = true;
				PatHealthID.Text = "Ontario ID";
				label8.Text = "Master Number";
				label11.Text = "Submitter Prefix (Default is HE)";
				label15.Text = "District Code:";
				label12.Text = "GoNet Username";
				label10.Text = "GoNet Password";
				HcvCardLeaveEvent = OHIPClaimForm.checkDigitOnLeave;
				HcvCodeLeaveEvent = OHIPClaimForm.checkVersionCode;
				checkProviderULIevent = OHIPClaimForm.checkProviderULIOnLeave;
			}
			else if (curType == NORMETOAdmin.CadType.Mhsal)
			{
				// Manitoba reuses the general fields but always shows the facility number. It
				// hides skill code, submitter prefix and business arrangement even when setTo is
				// true, and the source code combo only accepts values from its list.
				label3.Visible = comboFacilityNumber.Visible = true;
				btnBatchandSave.Visible = true;
				comboSkillCode.Visible = label5.Visible = false;
				label11.Visible = txtSubPrefix.Visible = false;
				label8.Visible = txtBA.Visible = false;
				labelMultiAllow.Visible = false;
				comboSourceCode.DropDownStyle = ComboBoxStyle.DropDownList;
				PatHealthID.Text = "Manitoba ID";
				label15.Text = "District Code";
				// For Mhsal only the provider handler is replaced. The two health-card handlers
				// keep their earlier values and are attached again unchanged.
				checkProviderULIevent = MhsalBaseSegment.checkProviderNum;
			}
			txtboxHcvHealthCardNum.Leave += HcvCardLeaveEvent;
			txtboxHcvVersionCode.Leave += HcvCodeLeaveEvent;
			txtProviderULI.Leave += checkProviderULIevent;
		}
		/// <summary>
		/// The cast requires settings to be an OhipBaseSegment, and block_enable_Settings shows
		/// this button only for the Ohip type.
		/// </summary>
		void btnSaveLoc_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog savefile = new System.Windows.Forms.SaveFileDialog();
			OhipBaseSegment s = (OhipBaseSegment)settings;
			// The placeholder file name is appended to the stored folder so the dialog opens in
			// that folder.
			if (s.DefSaveLoc != "" && s.DefSaveLoc != null)
				savefile.FileName = s.DefSaveLoc + "Choose File Path";
			else
				savefile.FileName = "C:\\Choose File Path";

			if (savefile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Only the folder of the chosen path is kept, with a trailing backslash. Choosing
				// C:\Claims\a.txt stores C:\Claims\.
				string loc = Path.GetDirectoryName(savefile.FileName);
				if (!loc.EndsWith("\\"))
					loc += "\\";
				s.DefSaveLoc = loc;
			}
		}
		/// <summary>
		/// Only insurances whose ParentId is 0 are listed. If there are none, a plain string
		/// placeholder is added instead.
		/// </summary>
		void fillInsCombo()
		{
			List<Insurance> insList = new List<Insurance>(admin.getInsurances());

			List<Insurance> topLevel = new List<Insurance>();

			for(int i=0; i<insList.Count; i++)
			{
				if (insList[i].ParentId == 0)
					topLevel.Add(insList[i]);
			}
			comboCadInsid.Items.AddRange(topLevel.ToArray());
			if (comboCadInsid.Items.Count == 0) {
				comboCadInsid.Items.Add("No Insurances");
			}
		}
		/// <summary>
		/// Each combo item is cast to Insurance and compared by insid. The first match is selected.
		/// If nothing matches, the current selection is left alone.
		/// </summary>
		void setInsItem()
		{
			if (settings.CAD_Insid != 0) // set the insurance item
			{
				Insurance i = admin.getInsurance(settings.CAD_Insid);
				for (int k = 0; k < comboCadInsid.Items.Count; k++)
					if (i.insid == ((Insurance)comboCadInsid.Items[k]).insid)
					{
						comboCadInsid.SelectedIndex = k;
						break;
					}
			}
		}
		void printControl(Control control)
		{
			PrintDocument pd = new PrintDocument();
			CNIPrinter cp = null;
			// A Form is printed at 0.9 scale. Any other control is wrapped in a printer with no
			// form, printed at 0.7 scale, and added to its control list.
			if (control is Form)
				cp = new CNIPrinter((Form)control, (List<Control>)null, .9f);
			else
			{
				cp = new CNIPrinter((Form)null, .7f);
				cp.ct.Add(control);
			}
			cp.background = true;

			pd.PrintPage += new PrintPageEventHandler(cp.print_PrintPage);
			try
			{
				System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
				// When admin returns no printer settings, nothing is printed and no message is
				// shown.
				if (ps == null)
					return;

				ps.DefaultPageSettings.Landscape = true;

				pd.PrinterSettings = ps;
				pd.DefaultPageSettings = ps.DefaultPageSettings;
				// Margins takes left, right, top and bottom, so this gives 50 on the left, 35 at
				// the top and none elsewhere.
				pd.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(50, 0, 35, 0);
				// The admin preference decides whether to show a preview dialog or send the page
				// straight to the printer.
				if (admin.getPrintPreview())
				{
					PrintPreviewDialog dlg = new PrintPreviewDialog();
					dlg.Document = (pd);
					dlg.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
					dlg.AutoScale = true;
					dlg.Size = new System.Drawing.Size(800, 600);

					dlg.ShowDialog();
				}
				else
				{
					pd.Print();
				}
			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				System.Windows.Forms.MessageBox.Show("Settings to access the printer you've selected are not valid." + Environment.NewLine +
				"Please select another printer, or make sure the following are true:" + Environment.NewLine +
				"-You have selected a plugged-in and powered-on printer" + Environment.NewLine +
				"-You are connected to the selected printer" + Environment.NewLine +
				"-You have permissions to access the selected printer", "Printer Settings Invalid");
			}
		}
		/// <summary>
		/// ctl holds the form most recently opened by btnImportErrorReport_Click or displayBatch,
		/// so this button prints that pop-up.
		/// </summary>
		void btnPrint_Click(object sender, EventArgs e)
		{
			printControl(ctl);
		}
		/// <summary>
		/// The columns and rows are cloned into a separate list view. A ListViewItem can belong to
		/// only one ListView, and cloning also leaves lvTrans in place on screen.
		/// </summary>
		void btnPrintClaims_Click(object sender, EventArgs e)
		{
			NORMETOListView lv = new NORMETOListView();
			lv.Size = new Size(1250, 400);
			lv.View = System.Windows.Forms.View.Details;
			lv.GridLines = true;
			lv.Font = new System.Drawing.Font("Arial", 11);
			foreach (ColumnHeader ch in lvTrans.Columns)
			{
				lv.Columns.Add(ch.Clone() as ColumnHeader);
			}
			foreach (ListViewItem item in lvTrans.Items)
			{
				lv.Items.Add(item.Clone() as ListViewItem);
			}


			printControl(lv);
		}
		void btnImportErrorReport_Click(object sender, EventArgs e)
		{
			OpenFileDialog openfile = new OpenFileDialog();

			DialogResult res = openfile.ShowDialog();
			if (res == DialogResult.OK)
			{
				Form f = new System.Windows.Forms.Form();
				ctl = f;
				Button btnPrintLv = new System.Windows.Forms.Button();
				btnPrintLv.Size = new Size(80, 25);
				btnPrintLv.Text = "Print";
				btnPrintLv.Location = new Point(5, 5);
				btnPrintLv.Click += new EventHandler(btnPrint_Click);
				f.Controls.Add(btnPrintLv);
				NORMETOListView lvPreviewRemit = new NORMETOListView();
				lvPreviewRemit.Size = new Size(1250, 400);
				lvPreviewRemit.Location = new Point(20, 40);
				lvPreviewRemit.View = System.Windows.Forms.View.Details;
				lvPreviewRemit.GridLines = true;
				lvPreviewRemit.Font = new System.Drawing.Font("Arial", 11);

				ColumnHeader invid = new ColumnHeader();
				invid.Width = 100;
				invid.Text = "Invoice ID";
				ColumnHeader clmLoc = new ColumnHeader();
				clmLoc.Width = 50;
				clmLoc.Text = "Loc";
				ColumnHeader clmDate = new ColumnHeader();
				clmDate.Width = 100;
				clmDate.Text = "Date";
				ColumnHeader clmlname = new ColumnHeader();
				clmlname.Width = 100;
				clmlname.Text = "Last Name";
				ColumnHeader clmfname = new ColumnHeader();
				clmfname.Width = 150;
				clmfname.Text = "First Name";
				ColumnHeader clmExp = new ColumnHeader();
				clmExp.Width = 550;
				clmExp.Text = "Explanation";
				lvPreviewRemit.Columns.Add(invid);
				lvPreviewRemit.Columns.Add(clmLoc);
				lvPreviewRemit.Columns.Add(clmDate);
				lvPreviewRemit.Columns.Add(clmlname);
				lvPreviewRemit.Columns.Add(clmfname);
				lvPreviewRemit.Columns.Add(clmExp);

				// set all found transactions to rejected
				List<OhipTransaction> otList = normeto.opti.utilities.ValneVo.CastListToDerived<hLinkTransaction, OhipTransaction>(transactions);

				string filepath = openfile.FileName;
				OhipErrorReport er = OhipErrorReport.getErrorReport(filepath, admin);
				OHIPRejection reject = new OHIPRejection();
				foreach (OhipErrorProvClaims epc in er.ProvClaims)
				{
					foreach (OhipErrorClaim eClaim in epc.Claims)
					{
						// A transaction is matched when the claim's invoice id, as text, equals
						// its chart number. Only the first match is marked Refused and added to
						// the list view. The status is changed on the in-memory object, and this
						// method does not save it.
						foreach (OhipTransaction t in otList)
						{
							if (eClaim != null && t != null && t.BaseSegment != null && eClaim.Invoiceid.ToString() == t.BaseSegment.ChartNumber)
							{
								t.Status = hLinkTransaction.TransStatus.Refused;
								addTransToLV(t, null);
								break;
							}
						}
						// add claim to result view
						ListViewItem lvi = new ListViewItem(new string[] { eClaim.Invoiceid.ToString(), eClaim.Locid.ToString(), eClaim.claimDate.ToString("MM-dd-yyyy"),
						eClaim.lastName, eClaim.firstName, "" });
						// Each claim becomes a dark gray header row. White rows below it carry
						// each error code, with a bullet, in the last column.
						lvi.BackColor = System.Drawing.Color.DarkGray;
						lvPreviewRemit.Items.Add(lvi);

						for (int k = 0; k < eClaim.errorCodes.Count; k++)
						{
							ListViewItem lviCode = new ListViewItem(new string[] { "", "", "", "", "", "• " + eClaim.errorCodes[k] });
							lviCode.BackColor = System.Drawing.Color.White;
							lvPreviewRemit.Items.Add(lviCode);
						}


						foreach (OhipErrorItem er2 in eClaim.Items)
						{
							// add item to result view
							ListViewItem lvi2 = new ListViewItem(new string[] { "", "", er2.serviceDate.ToString("MM-dd-yyyy"), er2.serviceCode, er2.fee, er2.explaination });
							// Item rows reuse the columns from the third one onward, so service
							// code, fee and explanation appear under the Last Name, First Name and
							// Explanation headers.
							lvi2.BackColor = System.Drawing.Color.LightGray;
							lvPreviewRemit.Items.Add(lvi2);
							for (int k = 0; k < er2.errorCodes.Count; k++)
							{
								ListViewItem lviCode = new ListViewItem(new string[] { "", "", "", "", "", "• " + er2.errorCodes[k] });
								lviCode.BackColor = System.Drawing.Color.White;
								lvPreviewRemit.Items.Add(lviCode);
							}
						}
					}
				}
				f.Controls.Add(lvPreviewRemit);
				f.Size = new Size(lvPreviewRemit.Size.Width + 50, lvPreviewRemit.Size.Height + 60);
				f.Text = "View Results";
				f.Show();

				FileInfo fi = new FileInfo(filepath);
				admin.addUserLog(43, 5, fi.Name, 1, 0);
			}
		}
		/// <summary>
		/// Builds a read-only pop-up listing a batch's transactions with a running total. The form
		/// is stored in ctl so its Print button prints it.
		/// </summary>
		public void displayBatch(hLinkBatch batch)
		{
			Form f = new System.Windows.Forms.Form();
			ctl = f;
			Button btnPrintLv = new System.Windows.Forms.Button();
			btnPrintLv.Size = new Size(80, 25);
			btnPrintLv.Text = "Print";
			btnPrintLv.Location = new Point(5, 5);
			btnPrintLv.Click += new EventHandler(btnPrint_Click);
			f.Controls.Add(btnPrintLv);
			decimal total;
			total = 0;
			TextBox tbTotal = new TextBox();
			tbTotal.Size = new System.Drawing.Size(80, 25);
			tbTotal.Location = new System.Drawing.Point(650, 5);
			tbTotal.Enabled = false;
			f.Controls.Add(tbTotal);
			Label lblTotal = new Label();
			lblTotal.Size = new Size(50, 15);
			// The label sits 35 pixels to the left of the total box and 3 pixels lower, to line up
			// with its text.
			lblTotal.Location = new System.Drawing.Point(tbTotal.Location.X - 35, tbTotal.Location.Y + 3);
			lblTotal.Text = "Total:";
			f.Controls.Add(lblTotal);
			NORMETOListView lvPreviewRemit = new NORMETOListView();
			lvPreviewRemit.Size = new Size(1250, 400);
			lvPreviewRemit.Location = new Point(20, 40);
			lvPreviewRemit.View = System.Windows.Forms.View.Details;
			lvPreviewRemit.GridLines = true;
			lvPreviewRemit.Font = new System.Drawing.Font("Arial", 11);

			ColumnHeader clmlname = new ColumnHeader();
			clmlname.Width = 150;
			clmlname.Text = "Patient Last Name";
			ColumnHeader clmfname = new ColumnHeader();
			clmfname.Width = 150;
			clmfname.Text = "Patient First Name";
			ColumnHeader invid = new ColumnHeader();
			invid.Width = 100;
			invid.Text = "Invoice ID";
			ColumnHeader clmPN = new ColumnHeader();
			clmPN.Width = 150;
			clmPN.Text = "Provider";
			ColumnHeader clmLoc = new ColumnHeader();
			clmLoc.Width = 50;
			clmLoc.Text = "Loc";
			ColumnHeader clmDate = new ColumnHeader();
			clmDate.Width = 100;
			clmDate.Text = "Date";
			lvPreviewRemit.Columns.Add(clmlname);
			lvPreviewRemit.Columns.Add(clmfname);
			lvPreviewRemit.Columns.Add(invid);
			lvPreviewRemit.Columns.Add(clmPN);
			lvPreviewRemit.Columns.Add(clmLoc);
			lvPreviewRemit.Columns.Add(clmDate);

			// Rows are grouped by location in ascending order, then by provider ULI in descending
			// order.
			List<hLinkTransaction> tlist = batch.Transactions.OrderBy(t => t.BaseSegment.Locid).ThenByDescending(t => t.BaseSegment.ProviderULI).ToList();
			foreach (hLinkTransaction t in tlist)
			{
				ListViewItem lvi = null;
				// The dollar sign and the configured currency symbol are stripped before parsing,
				// so "$12.50" adds 12.50. Text that is still not a number makes decimal.Parse
				// throw.
				total += decimal.Parse(t.BaseSegment.ClaimedAmount.Replace("$", "").Replace(VelteRix.BasicUtilities.currency_symbol, ""));
				AuditLog_RecordAction.AddWrapper wrapper = null;
				// The chart number is parsed as an invoice id. When the invoice is found, its
				// employee fills the Provider column. Otherwise the row is marked as a missing
				// invoice and the Provider column is left empty.
				if (admin.getInvoice(int.Parse(t.BaseSegment.ChartNumber), out wrapper) != null)
				{
					Employee e = admin.getEmployee(admin.getInvoice(int.Parse(t.BaseSegment.ChartNumber), out wrapper).empid);
					// Only the first person segment supplies the patient's names.
					lvi = new ListViewItem(new string[] { t.PersonSegments[0].Surname, t.PersonSegments[0].FirstName, t.BaseSegment.ChartNumber, e.first + " " + e.last, t.BaseSegment.Locid.ToString(), t.BaseSegment.ServiceStartDate.ToString("MM-dd-yyyy") });
				}
				else
					lvi = new ListViewItem(new string[] { "(Invoice No Longer Exists) " + t.PersonSegments[0].Surname, t.PersonSegments[0].FirstName, t.BaseSegment.ChartNumber, "", t.BaseSegment.Locid.ToString(), t.BaseSegment.ServiceStartDate.ToString("MM-dd-yyyy") });
				lvi.BackColor = System.Drawing.Color.DarkGray;
				lvPreviewRemit.Items.Add(lvi);

			}
			tbTotal.Text = BasicUtilities.currency_symbol + total.ToString();
			f.Controls.Add(lvPreviewRemit);
			f.Size = new Size(lvPreviewRemit.Size.Width + 50, lvPreviewRemit.Size.Height + 60);
			f.Text = "View Results";
			f.Show();
		}
		void lvTrans_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The report is written to the chosen folder. The action type is turned into a
		/// webActionType by matching the Description of the selected item. Cancelling the dialog
		/// exports nothing and shows a message.
		/// </summary>
		void btnWebLogExport_Click(object sender, EventArgs e)
		{
			string filePath = "";
			FolderBrowserDialog saveDialog = new FolderBrowserDialog();
			saveDialog.ShowNewFolderButton = true;
			DialogResult res = saveDialog.ShowDialog(this);

			if (res == DialogResult.OK)
			{
				filePath = saveDialog.SelectedPath;
				webLog.exportReport(filePath, dtWebLogStart.Value, dtWebLogEnd.Value, normeto.opti.utilities.MeldeVo.GetValueFromDescription<webActionType>(((webAction)cmboxActionType.SelectedItem).Description), curType, admin);
			}
			else
				MessageBox.Show("A file path must be chosen");
		}
	}
}
