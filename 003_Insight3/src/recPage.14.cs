/*
 * Handles part of the patient record page: drawing its tab strips, tearing it down, handling menu
 * and key commands, and moving data between fields and external services. Dispose releases timers,
 * shared pop-up controls, menu items, connections and field controls, each in its own guard so
 * that one failure does not stop the rest. The ePrescribe methods send the logged-in employee's
 * credentials out, then compare the patient's CCR before and after to pull in new medication
 * orders and the pharmacy. The equals and field-link handlers copy text between controls that are
 * found by numeric names, and linked fields are written through setField.
 */
namespace Insight3
{
using Patient = normeto.libs.Patient;
	using NORMETO;
	using VelteRix;
	using Callaren;
	using Kno2.ApiTestClient.Core;
	using System;
	using System.Collections.Generic;
	using System.Data.OleDb;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Net.NetworkInformation;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Timers;
	using System.Windows.Forms;
	using System.Xml.Xsl;
	using Timer = System.Windows.Forms.Timer;
	using normeto.libs;
	using normeto.opti.utilities;
	using System.Xml.Linq;
	using normeto.opti.allscript;
	using ZenviBex;
	using normeto.opti.cooldoc;
	using normeto.audio.himsa;
	using System.Linq.Expressions;


	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
	{
		/// <summary>
		/// Loads the employee list on first use and caches it in _allemps, so every later lookup
		/// reuses that same array rather than querying admin again.
		/// </summary>
		private Employee[] allemps
		{
			get
			{
				if (_allemps == null) _allemps = admin.getAllEmps(false);
				return _allemps;
			}
		}

		/// <summary>
		/// Returns the initials of the first employee whose empid matches, or that employee's
		/// ToString() when the initials are null or empty. Ids below 1 return "" before the list is
		/// loaded, and an unmatched id also returns "".
		/// </summary>
		private string getEmpInitials(int empid)
		{
			if (empid < 1)
				return "";
			for (int i = 0; i < allemps.Length; i++)
				if (allemps[i].empid == empid)
				{
					if (!String.IsNullOrEmpty(allemps[i].initials))
						return allemps[i].initials;
					return allemps[i].ToString();
				}
			return "";
		}

		/// <summary>
		/// Flips the menu check, copies the new state into the shared static flag that other code
		/// reads, and saves it to the ini file under eh_disabled_helptext.
		/// </summary>
		private void displayToolTipEh(object sender, EventArgs e)
		{
			displayToolTip.Checked = !displayToolTip.Checked;
			normeto.opti.utilities.Utilities.recPage_displaytt = displayToolTip.Checked;
			normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.eh_disabled_helptext, normeto.opti.utilities.Utilities.recPage_displaytt, null, null, true);
		}

		/// <summary>
		/// Each teardown step sits in its own try/catch so that a failure in one does not skip the
		/// ones after it. The TempLog entries mark the start and end of the whole sequence.
		/// </summary>
		protected override void Dispose(bool disposing)
		{

			normeto.libs.TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			// Stops the per-minute timer before disposing it, so it cannot fire into a page that
			// is half torn down.
			if (everyMin != null)
			{
				try { everyMin.Stop(); }
				catch (Exception) { }
				BasicUtilities.Dispose(everyMin);
			}
			// Global state such as the EHR files and the edit-mode flag is reset only by a page
			// that is editable and was set as main.
			if (!readOnly && wasSetToMain)
			{
				admin.resetEHRFiles(0, 0);
				// The template edit mode ends with the page that entered it.
				normeto.opti.utilities.Utilities.recPage_edit_mode = false;
			}
			normeto.opti.utilities.NORMETOToolTip.Dispose(toti, this);
			normeto.opti.utilities.NORMETOToolTip.Dispose(promptDiagList_tt, this);
			try { this.tabControl1.GotFocus -= new System.EventHandler(this.top_click); }
			catch (Exception) { }
			try { this.tabControl1.SelectedIndexChanged -= new System.EventHandler(this.top_click); }
			catch (Exception) { }
			try { this.tabControl1.Selecting -= new TabControlCancelEventHandler(tabControl1_Selecting); }
			catch (Exception) { }
			try { if (top_name != null) top_name.Focus(); }
			catch (Exception) { }
			try
			{
				if (noahTimer != null)
				{
					BasicUtilities.Dispose(noahTimer);
					noahTimer = null;
				}
			}
			catch (Exception) { }
			try
			{
				if (editRecsSelectedFields != null)
					editRecsSelectedFields.Clear();
			}
			catch (Exception) { }
			editCLxml = null;
			editSPxml = null;
			gb = null;
			focusItem = null;
			normeto.libs.NORMETOTextBox.current_focus = null;

			// The context menu, list box and handwriting control are shared statics, so they are
			// only emptied and detached from their current parent here, not disposed, which leaves
			// them usable by the next page.
			try
			{
				if (normeto.libs.NORMETOListTextBox.cm != null)
				{
					normeto.libs.NORMETOListTextBox.cm.Items.Clear();
					if (normeto.libs.NORMETOListTextBox.cm.Parent != null)
						normeto.libs.NORMETOListTextBox.cm.Parent.Controls.Remove(normeto.libs.NORMETOListTextBox.cm);
				}
			}
			catch (Exception e3)
			{
			}
			try
			{
				if (normeto.libs.NORMETOListTextBox.lb != null)
				{
					normeto.libs.NORMETOListTextBox.lb.Items.Clear();
					if (normeto.libs.NORMETOListTextBox.lb.Parent != null)
						normeto.libs.NORMETOListTextBox.lb.Parent.Controls.Remove(normeto.libs.NORMETOListTextBox.lb);
				}
			}
			catch (Exception e3)
			{
			}
			try
			{
				if (NORMETOTabletTextBox.handWriting != null)
				{
					if (NORMETOTabletTextBox.handWriting.Parent != null)
						NORMETOTabletTextBox.handWriting.Parent.Controls.Remove(NORMETOTabletTextBox.handWriting);
				}
			}
			catch (Exception e3)
			{
			}
			try { recTimer.Dispose(); }
			catch (Exception e3)
			{
			}
			pat = null;
			company = null;
			patProRef = null;
			patOtherRef = null;
			patPrimCare = null;
			cds = null;
			try
			{
				if (importMachsMI != null)
				{
					foreach (MenuItem m in importMachsMI)
						BasicUtilities.Dispose(m);
				}
				importMachsMI = null;
			}
			catch (Exception) { }
			clmans = null;
			clseries = null;
			clmats = null;
			clnotes = null;
			drs = null;
			try
			{
				if (fields != null)
				{
					foreach (normeto.libs.Field f in fields)
						BasicUtilities.Dispose(f);
				}
				fields = null;
			}
			catch (Exception) { }
			try
			{
				if (pages != null)
				{
					foreach (normeto.libs.FieldPage o in pages)
					{
						BasicUtilities.Dispose(o);
					}
				}
				pages = null;
			}
			catch (Exception) { }
			f9s = null;
			names = null;
			billing = null;
			billmods = null;
			_dc = null;

			try
			{
				if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.fieldWrapFidSortedList))
				{
					// Each wrapper's field and control are disposed and the references nulled
					// before the list itself is dropped.
					foreach (normeto.libs.FieldWrapper e in this.fieldWrapFidSortedList)
					{
						BasicUtilities.Dispose(e.field);
						e.field = null;
						BasicUtilities.Dispose(e.ctrl);
						e.ctrl = null;
					}
				}
				this.fieldWrapFidSortedList = null;
			}
			catch (Exception) { }
			try
			{
				if (noahImportFile != null)
					noahImportFile.EnableRaisingEvents = false;
			}
			catch (Exception) { }
			try
			{
				if (cdsupport != null)
				{
					cdsupport.Close();
				}
			}
			catch (Exception) { }
			if (!readOnly && wasSetToMain)
			{
				try { EHRForm.clear(); }
				catch (Exception) { }
				try { recPage_clinicalNotes.clear(); }
				catch (Exception) { }
				try { repPage_MedAdd.clear(); }
				catch (Exception) { }
				try { OrderResultGroupForm.clear(); }
				catch (Exception) { }
				try { recPage_jumpToField.clear(); }
				catch (Exception) { }
			}
			if (this.controlsToAdd != null)
				this.controlsToAdd.Clear();
			this.controlsToAdd = null;
			// Every expando is disposed and its slot nulled first, and the list is cleared only
			// after that, in a separate guard, so a failed dispose still lets the clear run.
			if (mcExpandos != null)
			{
				try
				{
					for (int i = 0; i < mcExpandos.Count; i++)
					{
						dynamic expando = mcExpandos[i];
						VelteRix.BasicUtilities.Dispose(expando);
						mcExpandos[i] = null;
					}
				}
				catch (Exception)
				{
				}
				try
				{
					mcExpandos.Clear();
				}
				catch (Exception)
				{
				}
			}
			VelteRix.BasicUtilities.Dispose(mcExpando);
			mcExpando = null;

			// Menu items are removed only while the host is a live Control, because searching the
			// menu of a disposed or disposing host would fail.
			if (this.mh != null && this.mh is Control && !((Control)this.mh).IsDisposed && !((Control)this.mh).Disposing)
			{
				try
				{

					MenuItem mi = null;
					mi = mh.FindMenuItem(new List<String>(new String[] { "File", "Print Options" }));
					if (mi != null)
					{
						if (this.ppsMI != null)
							mi.MenuItems.Remove(PpsMI);
					}
				}
				catch (Exception) { }
				try
				{
					MenuItem mi = null;
					mi = mh.FindMenuItem(new List<String>(new String[] { "Support" }));
					if (mi != null)
					{
						if (this.jumpToFieldMI != null)
							mi.MenuItems.Remove(jumpToFieldMI);
					}
				}
				catch (Exception) { }
				try { MenuItem mi = mh.FindMenuItem(new List<String>(new String[] { "Import / Export" })); if (mi != null) { if (this.uploadSocCcdMI != null) mi.MenuItems.Remove(uploadSocCcdMI); } }
				catch (Exception) { }
			}
			try
			{
				if (watchForDicom != null)
				{
					BasicUtilities.Dispose(watchForDicom);
					watchForDicom = null;
				}
			}
			catch (Exception) { }
			try
			{
				if (this._selectConnection != null)
					this._selectConnection.Close();
			}
			catch (Exception) { }
			BasicUtilities.Dispose(this._selectConnection);
			this._selectConnection = null;
			focusItem = null;
			try
			{
				// Layout on mp is suspended here and resumed only after base.Dispose, so the
				// parent does not relayout for each control removed in between.
				if (mp != null) mp.SuspendLayout();
			}
			catch (Exception) { }
			// Auto log-off is restarted and the EHR settings and tele menu items are removed only
			// when the host is a Control that is neither disposed nor disposing.
			if (this.mh != null && this.mh is Control && !((Control)this.mh).IsDisposed && !((Control)this.mh).Disposing)
			{
				try { admin.startAutoLogOff(); }
				catch (Exception) { }
				try { this.mh.RemoveMenuItem(EHR_SettingsMI); }
				catch (Exception) { }
				try { if (teleMI != null) this.mh.RemoveMenuItem(teleMI); }
				catch (Exception) { }
			}
			if (!readOnly && wasSetToMain)
			{
				try { findAndReplace.CloseForm(); }
				catch (Exception) { }
			}
			normeto.libs.NORMETOTextBox.current_focus = null;
			try
			{
				if (NORMETOTabletTextBox.handWriting != null)
					if (NORMETOTabletTextBox.handWriting.Parent != null)
						NORMETOTabletTextBox.handWriting.Parent.Controls.Remove(NORMETOTabletTextBox.handWriting);
			}
			catch (Exception e2)
			{
			}
			try { if (normeto.libs.NORMETOListTextBox.f9Butt != null) if (normeto.libs.NORMETOListTextBox.f9Butt.Parent != null) normeto.libs.NORMETOListTextBox.f9Butt.Parent.Controls.Remove(normeto.libs.NORMETOListTextBox.f9Butt); }
			catch (Exception ev) { Logger.WriteError(ev); }
			try { if (rst != null) rst.Close(); }
			catch (Exception) { }
			try { if (rppv != null) rppv.Close(); }
			catch (Exception) { }
			try { if (rpe != null) if (this.mp != null) this.mp.RemoveOwnedForm(rpe); }
			catch (Exception) { }
			try { if (rpe != null) rpe.Close(); }
			catch (Exception) { }
			if (!readOnly && wasSetToMain)
			{
				try { normeto.opti.utilities.Utilities.closeRslip(); }
				catch (Exception) { }
			}

			try { if (disposing && (components != null)) BasicUtilities.Dispose(components); }
			catch (Exception) { }
			try { base.Dispose(disposing); }
			catch (Exception) { }
			try { if (mp != null) mp.ResumeLayout(); }
			catch (Exception) { }
			try { if (ClinicalHelpMC != null) ClinicalHelpMC.Clear(); }
			catch (Exception) { }
			normeto.libs.TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// A tab is highlighted yellow and drawn at shift 0 only when it is selected and the bottom
		/// strip is active (onTop false). Every other tab is drawn 3 pixels higher. Example: with
		/// bounds Y=20, an unselected tab puts its bold 8pt Text at 17 and its 7pt Tag at 27.
		/// </summary>
		private void DrawBottomTabBox(Object sender, DrawItemEventArgs e)
		{
			int shift = -3;

			// If the item requiring painting is the selected item, it will
			// be painted with a different background color.
			if ((e.Index == this.tabControl2.SelectedIndex) && (!this.onTop))
			{
				shift = 0;
				e.Graphics.FillRectangle(
				  System.Drawing.Brushes.Yellow,
				  e.Bounds.X,
				  e.Bounds.Y,
				  e.Bounds.Width,
				  e.Bounds.Height);
			}

			TabPage tp = this.tabControl2.TabPages[e.Index];
			Color tc = Color.Black;

			String tStr = tp.Text;
			Object tObj = tp.Tag;
			// A tab with no Tag draws an empty second line instead of failing on ToString.
			if (tObj == null) tObj = "";


			e.Graphics.DrawString(tStr, new Font(System.Drawing.FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(tc), e.Bounds.X, e.Bounds.Y + shift);
			e.Graphics.DrawString(tObj.ToString(), new Font(System.Drawing.FontFamily.GenericSansSerif, 7, FontStyle.Regular), new SolidBrush(tc), e.Bounds.X, e.Bounds.Y + 10 + shift);
		}
		/// <summary>
		/// The fill colour is chosen in priority order. A tab whose status is non-zero takes the
		/// suggested colour (getTabStatus 1) or the required colour (2). Otherwise the selected tab
		/// takes yellow while the top strip is active, and a tab marked save takes dark grey.
		/// </summary>
		private void DrawTopTabBox(Object sender, DrawItemEventArgs e)
		{
			//test for unusual activation of draw event.
			if (e == null || e.Graphics == null) return;
			{
				var bounds = e.Bounds;
			}

			// If the item requiring painting is the selected item, it will
			// be painted with a different background color.

			Color c = Color.Empty;
			// Looks up the tab's entry in names by draw index. When the lookup gives null, the tab
			// gets no status colour and draws an empty name.
			RecTabPage rtp = NORMETOArray.getItemAtIndex(names, e.Index);
			if (rtp != null && rtp.status != 0)
			{
				switch (getTabStatus(e.Index))
				{
					case 1: c = RecForProc.suggestedColor; break;
					case 2: c = RecForProc.requiredColor; break;
				}

			}
			if (c.Equals(Color.Empty))
			{
				if ((tabControl1 != null) && (e.Index == tabControl1.SelectedIndex) && (onTop))
				{
					c = Color.Yellow;
				}
				else if (rtp != null)
					if (rtp.save)
						c = Color.DarkGray;
			}
			e.Graphics.FillRectangle(
					  new SolidBrush(c),
					  e.Bounds);

			string s = string.Empty;
			if (rtp != null)
				if (rtp.name != null)
					s = rtp.name;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			// The name is centred horizontally at X + Width/2, 4 pixels below the top of the
			// bounds.
			e.Graphics.DrawString(s, new Font("Arial",

				8,
				FontStyle.Bold,
			GraphicsUnit.Point, (byte)(0)), new SolidBrush(Color.Black),
							  e.Bounds.X + e.Bounds.Width / 2,
							  e.Bounds.Y + 4, sf);
			//day
			if (rtp != null)
				if (!rtp.show_old)
				{
					e.Graphics.DrawString("today", new Font("Arial",

					8,
					FontStyle.Regular,
					GraphicsUnit.Point, (byte)(0)), new SolidBrush(Color.Blue),
									  e.Bounds.X + e.Bounds.Width / 2,
									  e.Bounds.Y + 15, sf);
				}

		}

		/// <summary>
		/// Fills the item yellow when background is true, otherwise with the tcSP back colour. The
		/// text is then centred in tcSP's font, 2 pixels below the top.
		/// </summary>
		private void drawTPItem(bool background, DrawItemEventArgs e, string text)
		{

			// Draw the background depending on background
			if (background)
			{
				e.Graphics.FillRectangle(
				  new SolidBrush(Color.Yellow),
				  e.Bounds);
			}
			else
			{
				e.Graphics.FillRectangle(
				  new SolidBrush(tcSP.BackColor),
				  e.Bounds);
			}


			// Draw the text
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			e.Graphics.DrawString(text,
				tcSP.Font,
				new SolidBrush(Color.Black),
							  e.Bounds.X + e.Bounds.Width / 2,
							  e.Bounds.Y + 2,
							  sf);
		}

		private void editRecsHelp_Click(object sender, EventArgs e)
		{
			MessageBox.Show("To add a new Field to the Template.\r\n 1)Select Field in 'Edit Records' Window\r\n 2)Right click location to add field and select 'Add Field To Tab'.\r\n\r\nField Options: \r\n + = Increase Width\r\n - = Decrease Width\r\nShift-+ = Increase Height\r\nShift-- = Decrease Height\r\n\r\n To select multiple fields either Right-Click or drag a box around fields.\r\nMultiple Field Options:\r\nDrag field with Right-Click and all selected fields move\r\nAlt-T = Align Tops\r\nAlt-G = Align Middles (horizontal)\r\nAlt-B = Align Bottoms\r\nAlt-L = Align Left\r\nAlt-M = Align Middles (vertical)\r\nAlt-R = Align Right\r\nAlt-W = Same Width\r\nAlt-P = Same Height\r\nAlt-Q = Same Width and Height", "Edit Records Help");
		}
		/// <summary>
		/// Passes the current fields, pages, names and RecForProc list to the editor, with
		/// reloadRecForProc as the callback for when it finishes. The new editor is not stored.
		/// </summary>
		private void editRFBC(object sender, EventArgs e)
		{
			new recPage_rfbc(admin, fields, pages, names, false, getRecForProcs().ToArray(), new EventHandler(this.reloadRecForProc));
		}

		/// <summary>
		/// Builds the PDF attachment first, then logs a demographics view in the audit trail,
		/// because the patient's email address is read to prefill the prompt.
		/// </summary>
		private void emailEHR(string _EmailFromName, string _EmailFromAddr, string _EmailSubject, string _EmailBody)
		{
			string attachment;
			attachment = this.createEHRPDF();

			AuditLog_RecordAction.AddWrapper wrap = null;
			Patient pat = getPat(out wrap);
			AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.View, "Copying Patient email address to email", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);
			// These fields are set before the address prompt opens because sendEmail, the prompt's
			// callback, reads them. emailsent is reset so that each prompt starts unsent.
			EmailAttachment = attachment;
			EmailFromName = _EmailFromName;
			EmailFromAddr = _EmailFromAddr;
			EmailSubject = _EmailSubject;
			EmailBody = _EmailBody;
			emailsent = false;
			normeto.libs.admin_pu.find_admin_pu(admin, "Send e-mail to what address?", "Send E-mail", false, new EventHandler(sendEmail), false, true, pat.getEmailAddress(), true);
		}
		/// <summary>
		/// Security level 0 blocks ePrescribing outright. An employee with a userguid goes through
		/// SSO() and returns there, so only employees without one reach the credential path below.
		/// </summary>
		private void eprescribe(object sender, EventArgs e)
		{
			Employee emp = null;
			if (admin.getSecurityAccess() == 0)
			{
				MessageBox.Show("You must set security to Level 1 [User / Password Login] to ePrescribe.  [Modify under Admin->Company->Security tab]");
				return;
			}
			else
			{
				emp = getEmpLoggedIn();
				if (!String.IsNullOrEmpty(emp.userguid))
				{
					SSO();
					return;
				}
			}
			// The free-tier settings are read once and cached in dat. Slots 0 and 1 are then
			// overwritten with the employee's user and password, and a null value becomes "".
			if (dat == null)
			{
				dat = admin.readAllScriptFree();
			}

			string user = "";
			string pass = "";
			if (emp != null)
			{
				user = emp.as_user;
				pass = emp.as_passwd;
			}
			if (user == null) user = "";
			if (pass == null) pass = "";
			dat[0] = user;
			dat[1] = pass;
			AuditLog_RecordAction.AddWrapper wrap = null;
			Patient pat = this.getPat(out wrap);

			printDrugRX.runAllScripts(dat, pat, getDrugNotes(), new FormClosedEventHandler(this.promptMeaningfulUse));
			// Called straight after runAllScripts to compare the patient's CCR and pull in any new
			// orders.
			eprescribeReturn(null, null);
		}
		/// <summary>
		/// Uses slots 0 to 3 of the paid settings for the web service and slot 4 as the license of
		/// the MRN lookup, which uses acctid. Nothing happens unless original_ccr was set.
		/// </summary>
		private void eprescribeReturn(object sender, EventArgs e)
		{
			string[] ss = admin.readAllScriptPaid();

			ASWebServices webService = new ASWebServices(NORMETOAdmin.rootDir, ss[1], ss[2], ss[0], ss[3], NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));
			if (original_ccr != null)
			{

				PatientID pi = new PatientID();
				pi.LicenseID = ss[4];
				pi.Type = PatientIDType.MRN;
				pi.Value = acctid.ToString();
				string tmp_ccr = webService.getPatientObj(pi).p.CCR;

				// Only when the CCR differs from the original does it copy the pharmacy into field
				// -137, row 0, replacing its text. It then takes the orders that are in the new
				// CCR but not the old one.
				if (ccrWrapper.EPrescribeChangedBetween(original_ccr, tmp_ccr))
				{
					ccrWrapper new_ccr = new ccrWrapper(tmp_ccr, acctid, admin, null);
					setField(-137, 0, true, new_ccr.getPharmacy());
					//set prescribe for surgery to true
					ccrWrapper old_ccr = new ccrWrapper(original_ccr, acctid, admin, null);
					BasicOrder[] surg = ccrWrapper.getNewMedOrders(old_ccr, new_ccr, userguiid);
					// Any new order ticks the checkbox with id -59.
					if (surg.Length > 0)
					{
						CheckBox cb = (CheckBox)(Control)findControl(-59, 0, null, tp_arra, null);
						if (cb != null)
						{
							cb.Checked = true;
						}
					}
					for (int i = 0; i < surg.Length; i++)
					{
						if (getComp().useNewDrugRX)
						{
							// With the new drug RX, each order is added to the med list control
							// with id -5.
							int plusNum = -5;
							Callaren.CNIMedList rxList = (Callaren.CNIMedList)findControl(plusNum, 0, null, tp_drug, null);
							rxList.AcctID = this.acctid;
							rxList.addOrder(surg[i]);
						}
						else
						{
							// The older layout has four medication rows whose list boxes have ids
							// 43, 48, 53 and 58. Each order goes into the first row that has no
							// data object and no text. drugnum is set first because
							// updateMedication receives the order as its sender. Example: with
							// rows 0 and 1 filled, j=2 gives id 53 and drugnum 2. When all four
							// rows are filled, the order is dropped.
							for (int j = 0; j < 4; j++)
							{
								NORMETOListTextBox tb = (NORMETOListTextBox)findControl(43 + (5 * j), 0, null, tp_drug, null);
								if (tb.getDataObject() == null && tb.Text.Equals(""))
								{
									drugnum = j;
									EventHandler eh1 = new EventHandler(this.updateMedication);
									eh1(surg[i], null);
									break;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The button's Name holds its row index in the clrx table.
		/// </summary>
		private void equalsClick(object sender, EventArgs e)
		{
			int first = int.Parse(((Button)sender).Name);
			int x = getCLRadioButton1();
			int y = getCLRadioButton2();
			int counter = 0;
			// A y above 2 is shifted down by one before it indexes clrx.
			if (y > 2) y--;
			// Each non-"^" entry in the earlier rows owns two cl_ controls, so counting those
			// entries and doubling gives this row's starting offset.
			for (int i = 0; i < first; i++)
			{
				for (int j = 0; j < normeto.libs.MedComp.clrx[x][y][i].Length; j++)
					if (!normeto.libs.MedComp.clrx[x][y][i][j].StartsWith("^")) counter++;
			}
			counter *= 2;
			int total;
			total = 0;
			for (int j = 0; j < normeto.libs.MedComp.clrx[x][y][first].Length; j++)
				if (!normeto.libs.MedComp.clrx[x][y][first][j].StartsWith("^")) total++;
			total = total * 2 + counter;
			// Copies each odd control into the even one after it. Example: earlier rows with 3 and
			// 2 plain entries give counter=10. A row with 4 entries gives total=18, so cl_11 is
			// copied to cl_12, cl_13 to cl_14, cl_15 to cl_16 and cl_17 to cl_18.
			for (int i = counter; i < total; i += 2)
			{
				Control tb = normeto.libs.MedComp.findItem(("cl_" + (i + 2)), ((Control)sender).Parent);
				if (tb != null)
				{
					Control before = normeto.libs.MedComp.findItem(("cl_" + (i + 1)), ((Control)sender).Parent);
					if (before != null)
					{
						tb.Text = before.Text;
					}
				}
			}
			if (useABBConcise.Checked || useOGP.Checked || useWIS.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked)
				equalsClickForIntegration();
		}
		/// <summary>
		/// Picks one integration type in a fixed priority order, copies that type's OD value onto
		/// its OS key inside the CL block for the current tab, and writes the block back into
		/// editCLxml. When no option is checked, the type stays "error".
		/// </summary>
		private void equalsClickForIntegration()
		{
			string key = normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab.ToString());
			string type = "error";
			if (this.useABBConcise.Checked)
				type = "abb";
			else if (this.useDiv.Checked)
				type = "div";
			else if (this.useEdr.Checked)
				type = "edr";
			else if (this.useOGP.Checked)
				type = "ogp";
			else if (this.useWIS.Checked)
				type = "wis";
			else if (this.useCLX.Checked)
				type = "clx";


			string check = normeto.libs.CNIcomponent.getStrFromXML(key, "OD" + type);
			key = normeto.libs.CNIcomponent.updateXML(key, "OS" + type, check);

			this.editCLxml = normeto.libs.CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab.ToString(), key);
		}
		private void f12_click(object sender, EventArgs e)
		{
			// Outside edit mode, hide_old_data receives the check state from before the toggle.
			// The ini file then stores the inverse of the new state. Example: checked true gives
			// hide_old_data(true), the item becomes unchecked, and true is saved.
			if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
			{
				normeto.libs.NORMETOListTextBox.hide_old_data(menuItem14.Checked);

			}
			menuItem14.Checked = !menuItem14.Checked;
			normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.eh_hide_old_data, !menuItem14.Checked, null, null, true);

		}
		/// <summary>
		/// Ignored while disposing or in edit mode. With the bottom tab control hidden, F5 starts a
		/// new appointment. Otherwise it switches focus between the top and bottom tab strips.
		/// </summary>
		private void f5_click(object sender, EventArgs e)
		{
			if (this.IsDisposed || this.Disposing)
				return;
			if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
			{
				if (!tabControl2.Visible)
				{
					NewAppointment_Click(null, null);
				}
				else if (onTop)
				{
					bottom_click(null, null);
				}
				else
				{
					top_click(null, null);
				}
			}
		}
		public void fieldLinkData(object o, EventArgs e = null)
		{
			if (this.Disposing)
				return;
			if (o == null || !(o is Control))
				return;
			string text;
			int fid;
			normeto.libs.Field f;
			// A call without event args adds to the current chain, and a control already in linkAL
			// returns at once, so one control is not processed twice before the list is cleared. A
			// call with event args starts a fresh chain that holds only this control.
			if (e == null)
			{
				if (linkAL == null)
				{
					linkAL = new List<Control>();
				}
				else
				{
					for (int i = 0; i < linkAL.Count; i++)
						if (linkAL[i] == o)
							return;
				}
				linkAL.Add((Control)o);
			}
			else
			{
				if (linkAL == null)
					linkAL = new List<Control>();
				linkAL.Clear();
				linkAL.Add((Control)o);
			}
			text = ((Control)o).Text;
			// The field id is the control Name from its fourth character onward. Example: a Name
			// of "abc42" gives fid 42. A Name that is not numeric there makes int.Parse throw.
			fid = int.Parse(((Control)o).Name.Substring(3));
			f = getField(fields, fid);
			if (f != null)
			{
				// Buttons, pictures and labels are skipped, and so is text that still equals what
				// it was on entry, so an unchanged value is never copied to the linked field.
				if (!f.type.Equals(normeto.libs.Field.FieldType.button) && !f.type.Equals(normeto.libs.Field.FieldType.picture) && !f.type.Equals(normeto.libs.Field.FieldType.label) && !text.Equals(field_data_enter))
				{
					int linkFid = f.link;
					int linkRow = f.link_row;
					bool replace = f.replace;
					// A link id of 0 means no linked field. After a successful copy the chain list
					// is emptied.
					if (linkFid != 0)
					{
						setField(linkFid, linkRow, replace, text);
						linkAL.Clear();
					}
				}
			}
		}
		/// <summary>
		/// Records the control's text on entry so that fieldLinkData can tell whether the value
		/// changed.
		/// </summary>
		private void fieldLinkDataEnter(object o, EventArgs e)
		{
			field_data_enter = ((Control)o).Text;
		}
	}
}
