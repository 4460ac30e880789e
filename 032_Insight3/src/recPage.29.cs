/*
 * Exports patient data to text files for outside imaging and exam devices and supports the page's
 * layout editor. Each export first records an audit entry, then writes its own layout: key=value
 * lines between BEGIN and END with checklist tallies and diagnosis codes, a sectioned
 * patient/command file, or positional lines chosen by a type code. In edit mode, scroll and paint
 * handlers share the offset and last-position fields that keep a drawn grid aligned, and other
 * handlers align, snap and renumber controls on the selected tab. The rest opens family history,
 * shows insurance alerts with a cached insurance list, and offers billing codes that diagnoses
 * recommend when PQRS insurance applies.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DORSAREN;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using Callaren;
using Insight3;
using Control = System.Windows.Forms.Control;
using Logger = normeto.opti.utilities.Logger;
using TextBox = System.Windows.Forms.TextBox;

namespace Insight3 {
	public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage {
//*********************** Private Methods ********************************************//
		private bool writeEyeCorFile(string path)
		{
			// Writes TOEyeCORExam.ini into the folder given by path. Returns true on success; on
			// any exception it logs, shows the error and returns false.
			try
			{
				AuditLog_RecordAction.AddWrapper ha = null;
				// The audit entry is added before any line is built, so a later failure still
				// leaves the audit record. The returned patient is not used; the lines below read
				// the pat field.
				getPat (out ha);
				AuditLog_RecordAction.convertAndAdd (ha, NORMETOAdmin.DataActionType.Edit,
				                                     "Copying Patient Demographics to EyeCor file");
				StringBuilder sb = new StringBuilder ();
				sb.AppendLine ("BEGIN");
				sb.Append ("ID=").Append (pat.acctid).AppendLine ();
				sb.Append ("LName=").Append (pat.patient_last_name).AppendLine ();
				sb.Append ("FName=").Append (pat.patient_first_name).AppendLine ();
				// ExamDate is the machine's current date as month/day/four-digit year, not a date
				// stored on the patient.
				sb.Append ("ExamDate=").Append (DateTime.Now.ToString ("MM/dd/yyyy")).AppendLine ();
				sb.Append ("DOB=").Append (normeto.libs.NORMETOAdmin.displayDate (pat.birthday)).AppendLine ();
				sb.Append ("Sex=").Append (pat.patient_sex).AppendLine ();
				sb.Append ("Address=").Append (pat.patient_address1).AppendLine ();
				sb.Append ("Address2=").Append (pat.patient_address2).AppendLine ();
				sb.Append ("City=").Append (pat.patient_city).AppendLine ();
				sb.Append ("State=").Append (pat.patient_state).AppendLine ();
				sb.Append ("ZipCode=").Append (pat.patient_zip).AppendLine ();
				sb.Append ("SSN=").Append (pat.ssn).AppendLine ();
				sb.Append ("phone_primary=").Append (pat.getPrefInfo (false, true)).AppendLine ();
				sb.Append ("phone_office=").Append (pat.patient_work_phone).AppendLine ();
				sb.Append ("phone_cell=").Append (
					pat.getValue (Patient.pfields.patient_phone_cell)).AppendLine ();
				sb.Append ("marital_status=")
				  .Append (pat.getValue (Patient.pfields.marital_status)).AppendLine ();
				// Primary and secondary insurance are the integer values stored under "aa" and
				// "ba"; each is passed to both getInsName and getInsID.
				int ins1 = pat.getIntValue ("aa");
				sb.Append ("insurance_primary_name=").Append (getInsName (ins1)).AppendLine ();
				sb.Append ("insurance_primary_id=").Append (pat.getInsID (ins1)).AppendLine ();
				int ins2 = pat.getIntValue ("ba");
				sb.Append ("insurance_secondary_name=").Append (getInsName (ins2)).AppendLine ();
				sb.Append ("insurance_secondary_id=").Append (pat.getInsID (ins2)).AppendLine ();
				sb.Append ("occupation=").Append (pat.getValue (Patient.pfields.occupation))
				  .AppendLine ();
				
				// Takes the first comboBox2 item that is a RecForProc named exactly "EyeCor". If
				// there is none, no category lines are written, only demographics and Dx lines.
				RecForProc recToCheck = null;
				for (int i = 0; i < comboBox2.Items.Count; i++)
				{
					if (comboBox2.Items[i] is RecForProc && "EyeCor".Equals(((RecForProc) comboBox2.Items[i]).name))
					{
						recToCheck = (RecForProc) comboBox2.Items[i];
						break;
					}
				}
				if (recToCheck != null)
				{
					// For each category, iRes counts answered fields: a checked CheckBox or any
					// other control with nonempty Text. Pairs whose tab index is not below
					// TabCount, or whose control findControl cannot find, add nothing.
					for (int j = 0; j < recToCheck.cats.Length; j++)
					{
						RFCat eRecCat = recToCheck.cats[j];
						int iRes = 0;
						for (int k = 0; k < eRecCat.pairs.Length; k++)
						{
							Pair pRecPair = eRecCat.pairs[k];
							if (pRecPair.tab < tabControl1.TabCount)
							{
								Control c = findControl (pRecPair.fid, pRecPair.tab, null);
								if (c != null)
								{
									if (c is CheckBox)
									{
										if (((CheckBox) c).Checked)
											iRes++;
									}
									else
									{
										if (!"".Equals (c.Text))
											iRes++;
									}
								}
							}
						}
						// The helper is picked by the category's position j, so category order
						// must line up with getECHelpFromName.
						EyeCorHelp ech = getECHelpFromName (j);
						// With no field answered, helpers numbered 26 and 28 to 31 fall back to
						// derived checks: a drug entered today, a new, established or missing
						// diagnosis code, or a changed Rx. Each adds one.
						if (iRes == 0) //Special cases only occur if answer not given
						{
							if (ech.num == 26)
							{
								if (prescribedMed ())
								{
									Logger.Write ("EC:Prescribed Drug");
									iRes++;
								}
							}
							else if (ech.num == 28)
							{
								if (newDiagCode ())
								{
									Logger.Write ("EC:New DiagCode");
									iRes++;
								}
							}
							else if (ech.num == 29)
							{
								if (establishDiagCode ())
								{
									Logger.Write ("EC:Established DiagCode");
									iRes++;
								}
							}
							else if (ech.num == 30)
							{
								if (noDiagCode ())
								{
									Logger.Write ("No Diag Code");
									iRes++;
								}
							}
							else if (ech.num == 31)
							{
								if (rxChanged ())
								{
									Logger.Write ("RX Changed");
									iRes++;
								}
							}
						}
						// ech.type picks the format: type 0 writes the label, a colon and the
						// count (three answered fields give "label:3"), type 1 writes the bare
						// label, and any other type writes the label with ":Y".
						if (iRes != 0)
						{
							if (ech != null)
							{
								if (ech.type == 0)
								{
									sb.AppendLine(new StringBuilder().Append(ech.label).Append(":").Append(iRes).ToString());
								}
								else if (ech.type == 1)
								{
									sb.AppendLine (ech.label);
								}
								else
									sb.AppendLine(
										new StringBuilder().Append(ech.label).Append(":").Append(iRes == 0 ? 'N' : 'Y').
											ToString());
							}
						}
						else
						{
							// An unanswered category writes nothing, except helper 36, which
							// writes "Pat:NEW".
							if (ech != null && ech.num == 36)
								sb.AppendLine ("Pat:NEW");
						}
					}
				}
				// Each row that Rslip.getVals parses from the diagnosis codes becomes a numbered
				// line from its first column. Two codes give Dx1= and Dx2=.
				string all_dc = getDiagCodesFromMedRecs (true);
				if (all_dc != null && !"".Equals (all_dc))
				{
					string[][] all_dc_val = Rslip.getVals (all_dc);
					for (int i = 0; i < all_dc_val.Length; i++)
					{
						sb.AppendLine (new StringBuilder ().Append ("Dx").Append (i + 1).Append ("=").Append (all_dc_val[i][0]).ToString ());
					}
				}
				sb.AppendLine ("END");
				string strFilename = path;
				// A backslash is inserted before the file name, so path should be a folder without
				// a trailing separator. WriteAllText overwrites an existing file.
				File.WriteAllText (strFilename + "\\TOEyeCORExam.ini", sb.ToString ());
				
				return true;
			}
			catch (Exception ex)
			{
				Logger.WriteError (ex);
				MessageBox.Show ("Unable to save file " + ex);
			}
			return false;
		}
		/// <summary>
		/// Returns true when a drug was entered for today. Any exception outside the per-field loop
		/// gives false.
		/// </summary>
		private bool prescribedMed () {
			try {
				if (company.useNewDrugRX) {
					// In the new drug mode only the first order counts. CompareTo returns 0 only
					// for an identical DateTime, so order.Date must equal today at midnight.
					var medList = (CNIMedList)findControl (-5, 0, null, tp_drug);
					BasicOrder order = medList.getOrder (0);
					if (order == null) return false;
					if (DateTime.Today.CompareTo (order.Date) == 0) return true;
				}
				else {
					TabPage drugTab = getDrugTab ();
					for (int i = 0; i < 4; i++) {
						try {
							// Four fields are checked, ids 43, 48, 53 and 58 for i = 0 to 3. Any
							// nonempty one means a drug was entered. A failing lookup is logged
							// and the next field is tried.
							int fid = 43 + i * 5;
							if (!string.Equals ("", findControl (fid, 0, null, drugTab).Text)) return true;
						}
						catch (Exception ex) {
							Logger.WriteError (ex);
						}
					}
				}
			}
			catch (Exception) {
			}
			return false;
		}
		private bool newDiagCode () {
			return getDiagCodeStatus (diagcodestatus.newcode);
		}
		/// <summary>
		/// Checks whether each medical-record diagnosis code appears in some component's
		/// getMedRecDiags list. For newcode it returns true at the first code found nowhere. For
		/// establishcode it returns false at that code, and true only if every code was found. With
		/// no codes both return false. Example: with codes A and B and only A on record, newcode
		/// gives true and establishcode gives false.
		/// </summary>
		private bool getDiagCodeStatus (diagcodestatus status) {
			string[][] dcodes = Rslip.getVals (getDiagCodesFromMedRecs (true));
			if (dcodes == null || dcodes.Length == 0) return false;
			for (int i = 0; i < dcodes.Length; i++) {
				bool found = false;
				for (int j = 0; j < comps.Length; j++) {
					// After a match, the remaining components are skipped without calling
					// getMedRecDiags.
					if (found) continue;
					AuditLog_RecordAction.AddWrapper ha = null;
					List<MedRecProblem> diags = comps[j].getMedRecDiags (fields, ref ha);
					for (int k = 0; k < diags.Count; k++) {
						if (((object)diags[k].code).Equals (dcodes[i][0])) {
							found = true;
							break;
						}
					}
				}
				if (!found) {
					if (status == diagcodestatus.newcode) return true;
					if (status == diagcodestatus.establishcode) return false;
				}
			}
			// Reaching here with newcode means every code was found, so the result is false.
			return status == diagcodestatus.establishcode;
		}
		private bool noDiagCode () {
			// True when the diagnosis text yields null or no rows. It uses the same source as
			// getDiagCodeStatus.
			string[][] dcodes = Rslip.getVals (getDiagCodesFromMedRecs (true));
			return dcodes == null || dcodes.Length == 0;
		}
		private bool rxChanged () {
			// Saves the on-screen contact lens and spectacle edits into editCLxml and editSPxml
			// first, so the comparison uses current values.
			saveEditCLRX (false);
			saveEditSPrx ();
			string rxXml = CNIcomponent.makexml (editCLxml, "CL") + CNIcomponent.makexml (editSPxml, "SP");
			// No current Rx gives false. A current Rx with no earlier RX components gives true.
			if (rxXml.Equals ("")) return false;
			if (compsRX.Length == 0) return true;
			// Checks the four spectacle Rx slots for each eye. A value counts as unchanged if it
			// equals any of the four slots of any earlier component. The first value not matched
			// returns true.
			for (int rx = 0; rx < 4; rx++) {
				for (int eye = 0; eye < 2; eye++) {
					bool found = false;
					string curr = MedComp.getSPRX (rxXml, rx, eye == 0);
					if (string.IsNullOrEmpty (curr) || curr.Equals ("None")) {
						found = true;
						break;
					}
					for (int i = 0; i < compsRX.Length && !found; i++) {
						for (int j = 0; j < 4; j++) if (string.Equals (curr, MedComp.getSPRX (compsRX[i].xml, j, eye == 0))) {
							found = true;
							break;
						}
					}
					if (!found) return true;
				}
			}
			// Contact lens Rx is checked the same way over three current slots, still matched
			// against four slots of each earlier component.
			for (int rx = 0; rx < 3; rx++) {
				for (int eye = 0; eye < 2; eye++) {
					bool found = false;
					string curr = MedComp.getCLRX (rxXml, rx, eye == 0);
					if (string.IsNullOrEmpty (curr) || curr.Equals ("None")) {
						found = true;
						break;
					}
					for (int i = 0; i < compsRX.Length && !found; i++) {
						for (int j = 0; j < 4; j++) if (string.Equals (curr, MedComp.getCLRX (compsRX[i].xml, j, eye == 0))) {
							found = true;
							break;
						}
					}
					if (!found) return true;
				}
			}
			return false;
		}
		private bool establishDiagCode () {
			return getDiagCodeStatus (diagcodestatus.establishcode);
		}
		/// <summary>
		/// Writes an INI-style file with [Patient data] and [Command] sections and overwrites
		/// filename. Errors are logged and shown but not reported to the caller, since the method
		/// returns nothing.
		/// </summary>
		private void writeEyeQuipFile(bool acquire, string filename)
		{
			try
			{
				StringBuilder st = new StringBuilder();
				AuditLog_RecordAction.AddWrapper ha = null;
				Patient nExamPat = getPat (out ha);
				AuditLog_RecordAction.convertAndAdd(ha, NORMETOAdmin.DataActionType.Edit,
													 "Copying Patient Demographics to Eye Quip file");
				st.AppendLine("[Patient data]");
				st.Append("Surname=").Append(nExamPat.patient_last_name).AppendLine();
				st.Append("Name=").Append(nExamPat.patient_first_name).AppendLine();
				st.Append("DOB=").Append(normeto.libs.NORMETOAdmin.displayDate(nExamPat.birthday)).AppendLine();
				st.Append("Sex=").Append(nExamPat.patient_sex).AppendLine();
				st.Append("Address=").Append(nExamPat.patient_address1).AppendLine();
				st.Append("Phone 1=").Append(nExamPat.patient_home_phone).AppendLine();
				st.Append("Phone 2=").Append(nExamPat.patient_work_phone).AppendLine();
				st.Append("Id Number=").Append(nExamPat.acctid).AppendLine();
				st.Append("SS Number=").Append(nExamPat.ssn).AppendLine();
				st.AppendLine("[Command]");

				// acquire writes Operation=2; otherwise Operation=1. Select, Final and Status are
				// fixed.
				if (acquire)
				{
					st.AppendLine("Operation=2");
				}
				else
				{
					st.AppendLine("Operation=1");
				}

				st.AppendLine("Select=1");
				st.AppendLine("Final=2");
				st.AppendLine("Status=1");

				File.WriteAllText(filename, st.ToString());
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex);
				MessageBox.Show("Error :" + ex);
			}
		}
		private bool writeImageNetFile(string filename, int type)
		{
			try
			{
				AuditLog_RecordAction.AddWrapper ha = null;
				getPat (out ha);
				AuditLog_RecordAction.convertAndAdd(ha, NORMETOAdmin.DataActionType.Edit,
													 "Copying Patient Demographics to Image Net file",
													 new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {NORMETOAdmin.SubDataType.ImageNet}));
				StringBuilder st = new StringBuilder();
				if (type == 0 || type == 2 || type == 4)
				{
					st.AppendLine("@GRAB");
				}
				else
				{
					st.AppendLine("@VIEW");
				}

				if (type > 1)
					st.AppendLine(pat.acctid.ToString());
				else
					st.AppendLine(pat.ssn);
				st.AppendLine(pat.patient_last_name);
				st.AppendLine(pat.patient_first_name);
				// Types 0 and 1 add the display-format birth date and fixed lines. Types above 3
				// use a long positional layout.
				if (type < 2)
				{
					st.AppendLine( normeto.libs.NORMETOAdmin.displayDate(pat.birthday));
					st.AppendLine("ICG");
					st.AppendLine("0");
					st.AppendLine("1");
					st.AppendLine("0");
				}
				else if (type > 3)
				{
					st.AppendLine();
					// Only type 4 writes the NW8FGrab marker; other types leave that line empty.
					if (type == 4)
						st.Append("NW8FGrab");
					st.AppendLine();
					// The lines are positional, so these 19 blank lines fix where the yyyy-MM-dd
					// birth date and sex fall. A missing birthday writes an empty line.
					for (int i = 0; i < 19; i++)
						st.AppendLine();
					st.Append(pat.birthday.HasValue? pat.birthday.Value.ToString("yyyy-MM-dd") : "").
						AppendLine();
					st.Append(pat.patient_sex).AppendLine();
				}
				File.WriteAllText(filename, st.ToString());
				return true;
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex);
				MessageBox.Show("Unable to save file " + ex);
			}
			return false;
		}
		/// <summary>
		/// Changes the clicked button's BackColor only when the dialog returns OK. sender must be a
		/// Button or the cast throws. The alpha and tab color handlers reuse it.
		/// </summary>
		private void backColor_Click (object sender, EventArgs e) {
			var dlgclr = new ColorDialog ();
			var res = dlgclr.ShowDialog ();
			if (res.Equals (DialogResult.OK)) ((Button)sender).BackColor = dlgclr.Color;
		}
		private void alphaColor_Click (object sender, EventArgs e) {
			backColor_Click (sender, e);
		}
		private void tabBackColor_Click (object sender, EventArgs e) {
			backColor_Click (sender, e);
		}
		/// <summary>
		/// In edit mode with grid or snap on, stores the scroll moved since the last paint in
		/// gridOffsetX or gridOffsetY. A last position of -1 means none is recorded and counts as
		/// 0. Invalidate makes tab_paint use the offset.
		/// </summary>
		private void tab_scroll (object sender, ScrollEventArgs e) {
			if (Utilities.recPage_edit_mode && (snapOn || gridOn)) {
				if (sender is TabPage) {
					var currTab = (TabPage)sender;
					tabHeight = currTab.Bounds.Height;
					tabWidth = currTab.Bounds.Width;
					if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) {
						if (lastY == -1) lastY = 0;
						gridOffsetY = currTab.VerticalScroll.Value - lastY;
					}
					else if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) {
						if (lastX == -1) lastX = 0;
						gridOffsetX = currTab.HorizontalScroll.Value - lastX;
					}
					currTab.Invalidate ();
				}
			}
		}
		//Draws the snapping grid
		private void tab_paint (object sender, PaintEventArgs e) {

			if (Utilities.recPage_edit_mode && (gridOn || snapOn)) {
				var currTab = tabControl1.SelectedTab;
				tabHeight = currTab.Bounds.Height;
				tabWidth = currTab.Bounds.Width;
				if (lastStartX == -1)
					lastStartX = 0;
				if (lastStartY == -1)
					lastStartY = 0;
				// The grid shift is the negated remainder of the offset by the spacing. With
				// spacing 10 and an offset of 23 it is -3, moving line starts back 3 pixels to
				// follow the content.
				currSpacingX = gridOffsetX % gridSpacing * -1;
				currSpacingY = gridOffsetY % gridSpacing * -1;
				// The start moves only when exactly one axis changed since the last paint.
				if (currTab.HorizontalScroll.Value != lastX && currTab.VerticalScroll.Value == lastY)
					lastStartX += currSpacingX;
				else if (currTab.HorizontalScroll.Value == lastX && currTab.VerticalScroll.Value != lastY)
					lastStartY += currSpacingY;
				// Saving the current scroll values here makes the next scroll event measure its
				// offset from this paint.
				lastY = currTab.VerticalScroll.Value;
				lastX = currTab.HorizontalScroll.Value;
				// Only gridOn draws lines. snapOn alone updates the offsets without drawing.
				if (gridOn) {
					var g = e.Graphics;
					var p = new Pen (Color.Blue, lineThickness);
					for (int i = lastStartY; i < tabHeight; i += gridSpacing) {
						g.DrawLine (p, 0, i, tabWidth, i);
					}
					for (int i = lastStartX; i < tabWidth; i += gridSpacing) {
						g.DrawLine (p, i, 0, i, tabHeight);
					}
				}
			}
			base.OnPaint (e);
		}
		private void reOrderAll_Click (object sender, EventArgs e) {
			this.cmReOrderAll.Show (this.reOrderAll, new Point (0, 0), ToolStripDropDownDirection.AboveRight);
		}
		/// <summary>
		/// Flips gridOn and the menu check mark together, then repaints so the grid appears or
		/// disappears at once.
		/// </summary>
		private void enableGrid (object sender, EventArgs e) {
			var item = sender as ToolStripMenuItem;
			if (item != null) {
				if (gridOn) {
					item.Checked = false;
					gridOn = false;
				}
				else {
					item.Checked = true;
					gridOn = true;
				}
				tabControl1.SelectedTab.Refresh ();
			}
		}
		/// <summary>
		/// Same toggle for snapOn.
		/// </summary>
		private void enableSnapping (object sender, EventArgs e) {
			var item = sender as ToolStripMenuItem;
			if (item != null) {
				if (snapOn) {
					item.Checked = false;
					snapOn = false;
				}
				else {
					item.Checked = true;
					snapOn = true;
				}
				tabControl1.SelectedTab.Refresh ();
			}
		}
		/// <summary>
		/// After sorting with ControlSort, the gap from the bottom of the first item to the top of
		/// the second is repeated below each later item, keeping X. Example: first at Y=10 with
		/// height 20 and second at Y=40 give a gap of 10, so the third goes to the second's Y plus
		/// its height plus 10.
		/// </summary>
		private void verticalEqual (object sender, EventArgs e) {

			if (editRecsSelectedFields.Count < 2) {
				MessageBox.Show ("There must be at least 3 items selected. Space is determined by distance between the topmost items.");
				return;
			}

			editRecsSelectedFields.Sort (new ControlSort ());

			var space_between = editRecsSelectedFields [1].Location.Y - (editRecsSelectedFields [0].Location.Y + editRecsSelectedFields [0].Height);
			for (int i = 2; i < editRecsSelectedFields.Count; i++) {
				editRecsSelectedFields [i].Location = new Point (editRecsSelectedFields [i].Location.X, editRecsSelectedFields [i - 1].Location.Y + editRecsSelectedFields [i - 1].Height + space_between);
			}
		}
		private void horizontalEqual (object sender, EventArgs e) {
			if (editRecsSelectedFields.Count < 2) {
				MessageBox.Show ("There must be at least 3 items selected. Space is determined by distance between the leftmost items.");
				return;
			}
			// Uses the same ordering and spacing rule as verticalEqual, but horizontally from the
			// right edge of each previous item, keeping Y.
			editRecsSelectedFields.Sort (new ControlSort ());

			var space_between = editRecsSelectedFields [1].Location.X -  (editRecsSelectedFields [0].Location.X + editRecsSelectedFields [0].Width);
			for (int i = 2; i < editRecsSelectedFields.Count; i++) {
				editRecsSelectedFields [i].Location = new Point (editRecsSelectedFields [i - 1].Location.X + editRecsSelectedFields [i - 1].Width + space_between, editRecsSelectedFields [i].Location.Y);
			}
		}
		private void snapGrid (object sender, EventArgs e) {
			if (tabControl1.SelectedTab == tp_pers) {
				MessageBox.Show ("Cannot Grid Prescription Tab");
				return;
			}
			// Continues only on an explicit Yes; No and Cancel leave the page as it is.
			if (!DialogResult.Yes.Equals (MessageBox.Show ("Are you certain this will move fields on the entire page?", "Snap Fields To Grid?", MessageBoxButtons.YesNoCancel))) return;
			List<Control> allControls = new List<Control>();
			for (int i = 0; i < (tabControl1.SelectedTab).Controls.Count; i++) {
				var ctrl = (tabControl1.SelectedTab).Controls[i];
					allControls.Add(ctrl);
			}
			for (int i = 0; i < allControls.Count; i++) {
				Control c = allControls[i];
				int newx = c.Location.X;
				int newy = c.Location.Y;
				if (c.Location.Y % gridnumy != 0) {
					// Rounds to the nearest multiple of gridnumy: a remainder below half rounds
					// down, otherwise up. With gridnumy 20, Y=47 becomes 40 and Y=53 becomes 60.
					// Moved controls that are not TextBoxes sit 3 pixels lower.
					newy = c.Location.Y % gridnumy < gridnumy / 2 ? (c.Location.Y / gridnumy) * gridnumy : (c.Location.Y / gridnumy + 1) * gridnumy;
					if (!(c is TextBox))
						newy += 3;
				} //Adjust y location if not on grid
				// X is rounded the same way with gridnumx. Controls already on the grid keep their
				// position.
				if (c.Location.X % gridnumx != 0) newx = c.Location.X % gridnumx < gridnumx / 2 ? (c.Location.X / gridnumx) * gridnumx : (c.Location.X / gridnumx + 1) * gridnumx; //Adjust x location if not on grid
				c.Location = new Point(newx, newy);
			}
		}
		/// <summary>
		/// Renumbers only TextBoxes on the selected tab, in ControlSort order, setting TabIndex and
		/// showing the number in the text.
		/// </summary>
		private void reOrderPage (object sender, EventArgs e) {
			if (tabControl1.SelectedTab == tp_pers) {
				MessageBox.Show ("Cannot reorder Prescription Tab");
				return;
			}
			if (!DialogResult.Yes.Equals (MessageBox.Show ("Are you certain this will reorder the entire page, top-left to bottom-right?", "Reorder Page?", MessageBoxButtons.YesNoCancel))) return;
			List<Control> allControls = new List<Control>();
			for (int i = 0; i < (tabControl1.SelectedTab).Controls.Count; i++) {
				var ctrl = (tabControl1.SelectedTab).Controls[i];
				if (ctrl is TextBox) {
					allControls.Add(ctrl);
				}
			}
			allControls.Sort (new ControlSort ());
			changing = true;
			for (int i = 0; i < allControls.Count; i++) {
				Control c = allControls[i];

				int bcolor = FieldPage.getBackColor (c);
				int n = i + 1;
				c.TabIndex = n;
				// Example: the third box, named "txt12" with back color 5, shows "3   (12) [5]".
				// Names must have at least three characters or Substring throws.
				c.Text = n + "   (" + c.Name.Substring(3) + ")";
				if (bcolor != 0) {
					c.Text += " [" + bcolor + ']';
				}
			}
			changing = false;
		}
		private void useOGP_CheckedChanged (object sender, EventArgs e) {
			this.useABBConcise_CheckedChanged (sender, e);
		}
		private void familyLV_DoubleClick (object sender, EventArgs e) {
			NORMETOListView lv;
			if (sender is System.Windows.Forms.Button) {
				lv = (NORMETOListView)((System.Windows.Forms.Button)sender).Tag;
			}
			else {
				lv = (NORMETOListView)sender;
			}
			showFamilyHistory ();
		}
		/// <summary>
		/// Finds the list view with id -76 on tp_arra. Its Tag holds a FamilyHistory either
		/// directly or as origTagObj of a ControlTag.
		/// </summary>
		private void showFamilyHistory () {

			var famLV = (ListView)findControl (-76, tabControl1.TabPages.IndexOf(tp_arra));
			if (!readOnly && famLV == null) return;
			FamilyHistory fh = null;
			if (famLV.Tag != null) if (famLV.Tag is FamilyHistory) fh = (FamilyHistory)famLV.Tag; else if (famLV.Tag is NORMETOControl.ControlTag) { var ct = (NORMETOControl.ControlTag)famLV.Tag; if (ct.origTagObj != null && ct.origTagObj is FamilyHistory) fh = (FamilyHistory)ct.origTagObj; }
			if (!readOnly) {
				// Opens the editor with the existing history, or with a new one for this account.
				// Updated calls updateFamilyHistory.
				var fhform = fh != null ? new recPage_FamilyHistory (fh, alAddWrapComps, readOnly) : new recPage_FamilyHistory (acctid, admin, readOnly);
				fhform.Updated += new EventHandler<FamilyHistoryUpdatedEventArgs> (updateFamilyHistory);
				fhform.Show ();
			}
			else if (readOnly && ctrlWrap != null) {
				// In read-only mode with ctrlWrap set, the history is shown through
				// RecPageFamilyHistory_ALC instead of the editor form.
				new AbeoLibsExtend.RecPageFamilyHistory_ALC (0).setAndInit (null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, null, null, fh, null, true);
			}
		}
		/// <summary>
		/// A null insurance list is treated as empty, and null entries are skipped. Each
		/// insurance's alerts carry its name in the title.
		/// </summary>
		private void displayInsAlerts () {
			AuditLog_RecordAction.AddWrapper ha = null;
			var inss = getPatIns(out ha);
			if (inss == null) {
				inss = new Insurance[0];
			}
			for (int i = 0; i < inss.Length; i++) {

				if (inss[i] != null) {
					Alert.displayAlerts (Alert.AlertPage.INSURANCE, inss[i].Alerts, "Insurance Alert - " + inss[i].Name);
				}
			}
		}
		private Insurance[] getPatIns (out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			// The list is loaded once into patins. Later calls skip getPat and leave alAddWrap
			// null.
			if (patins==null)patins = admin.getPatientIns (getPat (out alAddWrap));
			return patins;
		}
		private bool checkInsWithPQRS () {
			// The result is cached with checkedIns and insResults. It is true if any insurance
			// returns true from getPQRSPrompts.
			if (checkedIns) return insResults;

			checkedIns = true;
			AuditLog_RecordAction.AddWrapper ha = null;
			var inss = getPatIns(out ha);
			insResults = false;
			if (inss == null || inss.Length == 0) {
				return insResults;
			}
			for (int i = 0; i < inss.Length; i++) if (inss[i].getPQRSPrompts ()) {
				return insResults = true;
			}
			return insResults;
		}
		/// <summary>
		/// Always returns true. Prompts are skipped during initial loading, for no codes, or
		/// without PQRS insurance.
		/// </summary>
		private bool checkDiag (DiagCode[] dcodes) {
			if (initialLoadingOfPageNoLinking) return true;
			if (dcodes.Length == 0) return true;
			if (!checkInsWithPQRS ()) return true;
			var bcodes = Rslip.getVals (getBillCodesFromMedRecs ());
			var newbills = new List<Billing> ();
			string strnewbills = "";
			for (int i = 0; i < dcodes.Length; i++) {
				var d = dcodes[i];
				if (d == null) continue;
				// diagcPrompts holds diagnoses already handled, so each one is processed only
				// once.
				if (diagcPrompts.Contains (d)) {
					continue;
				}
				diagcPrompts.Add (d);
				var bills = d.getBillCodes ();
				for (int k = 0; k < bills.Length; k++) {
					bool foundbill = false;
					// A recommended bill code counts as present if it equals the first column of
					// any bill-code row from the medical records. Missing codes that getBill
					// resolves are collected with a line of code, diagnosis and bill description.
					for (int j = 0; j < bcodes.Length; j++) if (bcodes[j][0].Equals (bills[k][0])) {
						foundbill = true;
						break;
					}
					if (!foundbill) {
						var thebill = getBill (bills[k][0]);
						if (thebill != null) {
							newbills.Add (thebill);
							strnewbills += "\r\n" + d.code + " [" + d.diag + "] : " + bills[k][0] + " - " + bills[k][1];
						}
					}
				}
			}
			var billCodes = getBillCodes ();
			var diagCodes = getDiagCodes ();
			//Handles entire meas code range collection
			if (!insidePqrs) {
				// insidePqrs is set while prompts are shown and bills are added, so a nested call
				// skips this block.
				insidePqrs = true;
				//Handles PQRS for CPT codes
				if (billCodes.Count > 0 && diagCodes.Count > 0 && !ignorePqrsPrompts) {
					AuditLog_RecordAction.AddWrapper ha = null;
					pqrsPrompt.getResults (admin, this.pqrsMeasureCodesAdded_target, admin.getPatient (acctid, out ha), billCodes.ToArray (), diagCodes.ToArray ());
				}
				//Handles PQRS for Diag codes
				if (newbills.Count > 0 && company.promptPQRS) {
					var choice = pqrsPrompt.getResults (newbills.ToArray (), "Some of these diagnosis codes recommend billing codes which are not present. " + strnewbills, "Would you like to add them now?");
					if (choice != null) {
						for (int i = 0; i < choice.Length; i++) {
							// Each chosen bill is added by running the FBill and STV button
							// commands with its billid.
							runButtonCommands (new string[] { "FBill", "STV", choice[i].billid });
						}
					}
				}
				insidePqrs = false;
			}
			return true;
		}

		private Billing getBill (string billid) {
			// Loads all bills once into billing. Later lookups scan the cached array and return
			// null when no billid matches.
			if (billing == null) {
				billing = admin.getBills (false);
			}
			for (int i = 0; i < billing.Length; i++) {
				if (billing[i].billid == billid) return billing[i];
			}
			return null;
		}
	}
}
