/*
 * Event handlers and helpers for the record page. Contact-lens manufacturer text fills a series
 * list, and diagnosis entries are matched against a cached list of codes. Selected fields are
 * copied in tab order, and a PDF of the record is written to a temp folder. Read-only snapshot
 * tabs of past records are built from the live tabs, and imported machine values are mapped into
 * fields for verification. Much of the state is shared: `fields`, `names`, `tabControl1`, the
 * cached `dc` list and `editCLxml` are read and written across these methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti;
using normeto.opti.medlineplus;
using normeto.opti.utilities;
using DicomImageViewer.Dicom.Network;
using NORMETO_Interface;
using Tamir.SharpSsh;
using Tamir.SharpSsh.jsch;
using System.Linq;
using System.Data;
using Callaren;
namespace Insight3
{
	public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage
	{
		/// <summary>
		/// Only runs for an editable box with text. The part of the sender's name after its first
		/// "_" must parse as an integer, and 2 is added to find the matching series control in the
		/// same parent. For example, "_3" gives index 5. A name without "_" leaves the index at 0,
		/// and nothing happens.
		/// </summary>
		private void clManu_TextChanged(object sender, EventArgs e){
			NORMETOTextBox s = (NORMETOTextBox)sender;
			if (!s.ReadOnly && !s.Text.Equals("")) {
				int clindex = 0;
				int ind = s.Name.IndexOf ("_");
				if (ind != -1) {
					clindex = int.Parse (s.Name.Substring (ind + 1)) + 2;
				}
				if (clindex > 0) {
					NORMETOListTextBox sname = (NORMETOListTextBox)findControl (clindex, 0, null, s.Parent, null);
					if (sname != null) {
						sname.series = getSeriesFromManu(s.Text);
					}
				}
			}
		}
		/// <summary>
		/// Builds a new instance through its public parameterless constructor. It then copies the
		/// value of every writable public property from the source. Read-only properties and fields
		/// keep whatever the constructor set, and reference-typed property values end up shared
		/// between source and copy.
		/// </summary>
		private object CloneObject( object o )
		{
			Type t = o.GetType();
			PropertyInfo[] pis = t.GetProperties();
			
			object p = t.InvokeMember( "", 
			                          BindingFlags.CreateInstance, 
			                          null, o, null );  
			for ( int i = 0; i < pis.Length; i++ )
			{
				if ( pis[i].CanWrite )
					pis[i].SetValue( p, pis[i].GetValue( o, null ), null );                               
			}
			
			return p;           
		}
		private void close_NoSave(object sender, EventArgs e)
		{
			// The flag is set before closeMP so it is already in place during any closing that
			// call triggers. A NORMETOException from closing is logged, not rethrown.
			noSave = true;
			try {
				admin.closeMP();
			} catch (NORMETOException ex) {
				Logger.WriteError(ex);
			}
		}
		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any selection that is not a RecForProc, including no selection, passes null to
			// generateBillCode.
			if(comboBox2.SelectedItem is RecForProc){
				generateBillCode((RecForProc)comboBox2.SelectedItem);
			}else{
				generateBillCode(null);
			}
		}
		
		private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Passes null sender and args, so alphaSize_ValueChanged must not depend on either.
			alphaSize_ValueChanged(null, null);
		}
		private void copyFields(object sender, EventArgs e){
			// With no selected fields the message is shown and the previous copyFieldsList is
			// kept.
			if (!ValneVo.NotNullOrEmpty(editRecsSelectedFields)) {
				MessageBox.Show("No fields selected");
			}else{
				copyFieldsList = new List<Control>();
				// Insertion sort by TabIndex; at step i the list holds exactly i items, so j < i
				// stays in range. Selected indexes 5, 2, 7 become [5], then [2, 5], then [2, 5,
				// 7]. Equal TabIndex values stay in selection order because the test is strictly
				// greater.
				for(int i = 0; i < editRecsSelectedFields.Count; i++){
					int tabindex = editRecsSelectedFields[i].TabIndex;
					bool copied = false;
					for(int j = 0; j < i; j++){
						if(copyFieldsList[j].TabIndex>tabindex){
							copied = true;
							copyFieldsList.Insert(j, editRecsSelectedFields[i]);
							break;
						}
					}
					if(!copied) copyFieldsList.Add(editRecsSelectedFields[i]);
				}
			}
		}
		private string createEHRPDF(){
			// The file name is "medrec" plus today's display date with "/" and ":" turned into
			// "_", so it is valid on disk. A second export on the same day reuses that name.
			string des = "medrec"+NORMETOAdmin.displayDate(DateTime.Today).Replace("/","_").Replace(":","_")+".pdf";
			try{
				string path = NORMETOAdmin.rootDir + "\\temp";
				// A plain file named temp would block creating the folder, so it is removed first.
				// An existing PDF of the same name is also deleted so printToPDF writes a fresh
				// file.
				if (File.Exists(path)) File.Delete(path);
				if (!Directory.Exists(path)) Directory.CreateDirectory(path);
				des = path + "\\" + des;
				if (File.Exists(des)) File.Delete(des);
			}catch (Exception e) {
				Logger.WriteError(e);
			}
			// Returns the full path on success, or null after telling the user.
			if (printToPDF(tabControl1, names, des, false, false, false)){
				return des;
			}else{
				MessageBox.Show("Unable to write file :"+des);
				return null;
			}
		}
		/// <summary>
		/// Rebuilds every control of src as a read-only or disabled copy on dest, chosen by the
		/// first matching type test. Grid-style controls copy their data from the source.
		/// Procedure, intervention, smoking-status and implantable-device controls instead reload
		/// from the source's Acctid. Unrecognised types become a Label with the same text. It
		/// finally appends an empty read-only addendum box below the lowest control.
		/// </summary>
		private static void createOldTabFromNewTab(NORMETOAdmin admin, TabPage src, TabPage dest, Point offset){
			int maxy = 0;
			for(int i = 0; i < src.Controls.Count; i++){
				Control ci = src.Controls[i];
				Control newc;
				if(ci is NORMETOTextBox){
					NORMETOScrollTextBox x = new NORMETOScrollTextBox(false);
					x.ReadOnly = true;
					x.Multiline = ((TextBox)ci).Multiline;
					if(x.Multiline){
						x.ScrollBars = ScrollBars.Vertical;
					}
					newc = x;
				}else if(ci is CheckBox){
					newc = new CheckBox();
					newc.Enabled = false;
					newc.Text = ci.Text;
				}else if(ci is NORMETOPictureBox){
					NORMETOPictureBox pict = ((NORMETOPictureBox)ci);
					newc = new NORMETOPictureBox(pict.eh, pict.ctype, pict.createnew);
					if(CrystalGUI.currentVersion == CrystalGUI.Version.rx12 || CrystalGUI.currentVersion == CrystalGUI.Version.scs){
						((NORMETOPictureBox)newc).SizeMode = PictureBoxSizeMode.StretchImage;
						((NORMETOPictureBox)newc).BorderStyle = BorderStyle.None;
					}
					((NORMETOPictureBox)newc).SizeMode = pict.SizeMode;
				}else if(ci is Button){
					newc = new Button();
					newc.Text = ci.Text;
					newc.Enabled = false;
				}else if(ci is NORMETONumericUpDown){
					newc = ((NORMETONumericUpDown)ci).Clone();
					newc.Text = ci.Text;
					newc.Enabled = false;
				}else if(ci is NORMETOMedList){
					newc = new NORMETOMedList();
					((NORMETOMedList)newc).ReadOnly = true;
				}else if(ci is NORMETOListView){
					newc = ((NORMETOListView)ci).Clone();
				}else if(ci is GroupBox){
					newc = new GroupBox();
					newc.Text = ci.Text;
				}else if(ci is CLGridField){
					newc = new CLGridField();
					((CLGridField)newc).setData(((GridField)ci).getData());
					((CLGridField)newc).ReadOnly = true;
				}else if(ci is ProblemGridField){
					newc = new ProblemGridField(admin, null, true);
					((GridField)newc).setData(((GridField)ci).getData());
					((ProblemGridField)newc).ReadOnly = true;
				}else if(ci is ChiefComplaintGridField){
					newc = new ChiefComplaintGridField(true);
					((GridField)newc).setData(((GridField)ci).getData());
					((ChiefComplaintGridField)newc).ReadOnly = true;
				}else if (ci is BillingGridControl) {
					BillingGridControl b = (BillingGridControl)ci;
					newc = new BillingGridControl(b.fieldWrap, b.eh, true);
					BillingGridControl bgrc = ((BillingGridControl)newc);
					bgrc.setData(b.BillGF.getData());
					bgrc.ReadOnly = true;
				}else if(ci is CodeUserCtrl){
					CodeUserCtrl ic = (CodeUserCtrl)ci;
					newc = new CodeUserCtrl(ic.FieldWrap);
					CodeUserCtrl cuc = (CodeUserCtrl)newc;
					cuc.Text = ic.Text;
					cuc.ReadOnly = true;
				}else if(ci is ParticipantCtrl){
					ParticipantCtrl pc = (ParticipantCtrl)ci;
					newc = new ParticipantCtrl(pc.fieldWrap, true);
					ParticipantCtrl pcc = (ParticipantCtrl)newc;
					pcc.setData(pc.ParticipantGF.getData());
					pcc.ReadOnly = true;
				}else if(ci is CareTeamCtrl){
					CareTeamCtrl pc = (CareTeamCtrl)ci;
					newc = new CareTeamCtrl(pc.fieldWrap, true);
					CareTeamCtrl pcc = (CareTeamCtrl)newc;
					pcc.setData(pc.CareTeamGF.getData());
					pcc.ReadOnly = true;
				}else if(ci is CarePlan){
					newc = new CarePlan();
					((CarePlan)newc).setData(((CarePlan)ci).getData());
					((CarePlan)newc).ReadOnly = true;
				}else if(ci is ProcedureCtrl){
					ProcedureCtrl pc = (ProcedureCtrl)ci;
					newc = new ProcedureCtrl(pc.fieldWrap, pc.ProcedureGF.Acctid, true);
					ProcedureCtrl pcc = (ProcedureCtrl)newc;
					pcc.ReadOnly = true;
					pcc.ProcedureGF.reload();
				}else if(ci is InterventionCtrl){
					InterventionCtrl pc = (InterventionCtrl)ci;
					newc = new InterventionCtrl(pc.fieldWrap, pc.InterventionGF.Acctid, true);
					InterventionCtrl pcc = (InterventionCtrl)newc;
					pcc.ReadOnly = true;
					pcc.InterventionGF.reload();
				}else if(ci is VitalSignCtrl){
					VitalSignCtrl vc = (VitalSignCtrl)ci;
					newc = new VitalSignCtrl(vc.fieldWrap, vc.VitalSignGF.Acctid, true);
					VitalSignCtrl vcc = (VitalSignCtrl)newc;
					vcc.ReadOnly = true;
					vcc.VitalSignGF.setData(((GridField)vc.VitalSignGF).getData());
				}else if(ci is SmokingStatusCtrl){
					SmokingStatusCtrl vc = (SmokingStatusCtrl)ci;
					newc = new SmokingStatusCtrl(vc.fieldWrap, vc.SmokingStatusGF.Acctid, true);
					SmokingStatusCtrl vcc = (SmokingStatusCtrl)newc;
					vcc.ReadOnly = true;
					vcc.SmokingStatusGF.reload();
				}else if(ci is ImplantableDeviceCtrl){
					ImplantableDeviceCtrl vc = (ImplantableDeviceCtrl)ci;
					newc = new ImplantableDeviceCtrl(vc.fieldWrap, vc.ImplantableDeviceGF.Acctid, true);
					ImplantableDeviceCtrl vcc = (ImplantableDeviceCtrl)newc;
					vcc.ReadOnly = true;
					vcc.ImplantableDeviceGF.reload(false);
				}else{
					newc = new Label();
					newc.Text = ci.Text;
				}
				newc.Font = ci.Font;
				
				// Controls whose handles are not yet created have the scroll offset removed from
				// their position. This moves the source control itself, not just the copy; Labels
				// are left where they are.
				if(!ci.IsHandleCreated && !(ci is Label)){
					Point newp = new Point(ci.Location.X-offset.X, ci.Location.Y-offset.Y);
					ci.Location = newp;
				}
				newc.Location = ci.Location;
				newc.Size = ci.Size;
				newc.BackColor = ci.BackColor;
				newc.Name = ci.Name;
				newc.TabIndex = ci.TabIndex;
				newc.ForeColor = ci.ForeColor;
				dest.Controls.Add(newc);
				// The copied group box is a sibling of the copied fields, not their parent, so it
				// is sent to the back to keep them visible over it.
				if(newc is GroupBox){
					newc.SendToBack();
				}
				// maxy tracks the lowest bottom edge. A control at Y=300 with height 40 gives 340,
				// putting the addendum label at 348 and its box at 368.
				if(ci.Location.Y+ci.Height>maxy){
					maxy = ci.Location.Y+ci.Height;
				}
				// Copied contact-lens grids go on top and are sorted ascending by the first column
				// whose name contains "Date", if any.
				if(newc is CLGridField){
					newc.BringToFront();
					CLGridField cn = (CLGridField)newc;
					if(cn.Columns != null && cn.Columns.Count>0){
						foreach(DataGridViewColumn d in cn.Columns){
							if(d.Name.Contains("Date")){
								cn.Sort(d, System.ComponentModel.ListSortDirection.Ascending);
								break;
							}
						}
					}
				}
			}
			maxy += 8;
			Label l = new Label();
			l.AutoSize = true;
			l.Text = "Addendum:";
			l.Location = new Point(10, maxy);
			dest.Controls.Add(l);
			NORMETOScrollTextBox t = new NORMETOScrollTextBox(false);
			t.Multiline = true;
			t.ReadOnly = true;
			t.Size = new System.Drawing.Size(900, 100);
			t.ScrollBars = ScrollBars.Vertical;
			t.Location = new Point(10, maxy+20);
			// displayOldTabPage finds the addendum box by this fixed name to fill it, and the Tag
			// keeps the source tab's title.
			t.Name = "ot_-1";
			t.Tag = src.Text;
			t.BackColor = Color.White;
			dest.Controls.Add(t);
		}
		/// <summary>
		/// Removes both the record and its RX rows for this account and edit date, then closes the
		/// page without saving.
		/// </summary>
		private void deleteMedRec()
		{
			admin.deleteMedRec(acctid, editDate);
			admin.deleteMedRecRX(acctid, editDate);
			noSave = true;
			try {
				admin.closeMP();
			} catch (NORMETOException ex) {
				Logger.WriteError(ex);
			}
		}
		private void deleteMedRec(object sender, EventArgs e)
		{
			// Only requests the deleteMedRecs permission; the handler does nothing else itself.
			getPermission(getpermission.deleteMedRecs);
		}
		
		private void deleteAddendum(object sender, EventArgs e)
		{
			// Only requests the addendum-deletion permission; nothing is deleted here.
			getPermission(getpermission.deleteAddednum);
		}
		private void diag_changed(object sender, EventArgs e){
			// In edit mode the handler returns before anything, including fieldTextChanged.
			if (Utilities.recPage_edit_mode)
				return;
			NORMETOTextBox t1 = (NORMETOTextBox)sender;
			// While settingDiag is true, matching is skipped but fieldTextChanged still runs at
			// the end.
			if (!settingDiag) {
				int cur = tabControl1.SelectedIndex;
				names[cur].save = true;
				// The control name after its first three characters must be the numeric field id.
				int fid = int.Parse(t1.Name.Substring(3));
				Field f = getField(fields, fid);
				string new_val = t1.Text;
				int link = f.link;
				// The code list is cached in dc. In read-only mode it comes from uiSettings and is
				// refreshed only when empty; otherwise it is loaded from admin once, while dc is
				// null.
				if(readOnly && uiSettings!=null && !NORMETOArray.NotNullOrEmpty(dc)) dc = ValneVo.ToArray(uiSettings.diagCodeList);
				else if(!readOnly && dc==null) dc = admin.getAllDiagCodes(NORMETOAdmin.codeType, false, true, null);
				bool si = false;
					for(int i = 0; i<dc.Length; i++){
					// link_row 0 means this box holds the code and 1 means it holds the
					// description. The first exact match fills the linked pair.
					if((f.link_row==0 && dc[i].code.Equals(new_val)) || (f.link_row==1 && dc[i].diag.Equals(new_val))){
						setDaigCode(dc[i], link);
						si = true;
						break;
					}
				}
				if(!si){
					// With no exact match, text like "A, B, C" is split on ", ". The first part
					// that matches goes back into this box and is processed again by recursion.
					// Each later matching part is written as a code into the first blank diagnosis
					// field. Parts with no match are dropped.
					string[] codes = new_val.Split(new string[]{", "}, StringSplitOptions.RemoveEmptyEntries);
					if(codes.Length>1){
						bool changed = false;
						for(int x = 0; x<codes.Length; x++){
							for(int i = 0; i<dc.Length; i++){
								if((f.link_row==0 && dc[i].code.Equals(codes[x])) || (f.link_row==1 && dc[i].diag.Equals(codes[x]))){
									if(!changed){
										t1.Text = codes[x];
										diag_changed(t1, null);
										diag_leave(t1, null);
										changed = true;
									}else{
										int a = getFirstBlankField(Field.FieldType.dc);
										if(a!=-1){
											setFieldVal(a, dc[i].code);
											Control cnn = getMedCompControl(a);
											diag_changed(cnn, null);
											diag_leave(cnn, null);
										}
									}
									break;
								}
							}
						}
					}else{
						// A single unmatched value is kept as typed. It is paired with the other
						// half taken from the partner field with the same link.
						string code = f.link_row==0?t1.Text:getDiagCodeText(link);
						string diag = f.link_row==0?getDiagCodeDescription(link):t1.Text;
						setDaigCode(new DiagCode(code, diag), link);
					}
				}
			}
			fieldTextChanged(t1, null);
		}
		/// <summary>
		/// Returns the value of the first on-page code field (link_row 0) sharing this link, or ""
		/// if there is none.
		/// </summary>
		string getDiagCodeText(int link){
			for(int i = 0; i < fields.Length; i++){
				if(fields[i].type.Equals(Field.FieldType.dc) && fields[i].link_row==0 && fields[i].link == link && fields[i].default_page != -1){
					return getFieldVal(fields[i].fid);
				}
			}
			return "";
		}
		private void displayChangeLog(object sender, EventArgs e)
		{
			DateTime? date = getMedRecDate();
			try {
				// When the page is not on top, the start-date box overrides the record date. That
				// box must hold text in the "MM/dd/yyyy h:mm tt" form.
				if (!onTop) {
					date = DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
				}
				// The page is closed before the log window opens. Any exception, including a bad
				// date, is logged and no log window is shown.
				admin.closeMP();
				new Callaren.repPage_MedRec_log(admin, acctid, date).Show();
			} catch (Exception ex) {
				Logger.WriteError(ex);
			}
		}
		private void displayCL(string xml, bool transferFromField){
			// Null is treated as an empty block and stored under "CL" plus the current tab number.
			if (xml == null) {
				xml = "";
			}
			editCLxml = CNIcomponent.updateXML(editCLxml, "CL"+currentCLtab, xml);
			
			bool abb = "1".Equals(CNIcomponent.getStrFromXML(xml, "abb"));
			bool wis = "1".Equals(CNIcomponent.getStrFromXML(xml, "wis"));
			bool ogp = "1".Equals(CNIcomponent.getStrFromXML(xml, "ogp"));
			bool divo = "1".Equals(CNIcomponent.getStrFromXML(xml, "div"));
			bool edr = "1".Equals(CNIcomponent.getStrFromXML(xml, "edr"));
			bool clx = "1".Equals(CNIcomponent.getStrFromXML(xml, "clx"));
			
			CLProduct tempclp = new CLProduct();
			CLProduct.ProductType pt = CLProduct.ProductType.abb;
			// The first flag equal to "1", checked in the order abb, wis, ogp, div, edr, clx,
			// picks the product type and selects its option. With none set, the CrystalRX option
			// is selected and pt keeps its abb default.
			if (abb) {
				if (!useABBConcise.Checked) {
					useABBConcise.Checked = true;
				}
				pt = CLProduct.ProductType.abb;
			}else if (wis) {
				if (!useWIS.Checked) {
					useWIS.Checked = true;
				}
				pt = CLProduct.ProductType.wis;
			}else if (ogp) {
				if (!useOGP.Checked)
					useOGP.Checked = true;
				pt = CLProduct.ProductType.ogp;
			}else if (divo) {
				if (!useDiv.Checked)
					useDiv.Checked = true;
				pt = CLProduct.ProductType.divo;
			}else if (edr) {
				if (!useEdr.Checked)
					useEdr.Checked = true;
				pt = CLProduct.ProductType.edr;
			}else if (clx) {
				if (!useCLX.Checked)
					useCLX.Checked = true;
				pt = CLProduct.ProductType.clx;
			} else {
				if (!useCrystalRX.Checked) {
					useCrystalRX.Checked = true;
				}
			}
			// With the CrystalRX option selected, no product object is passed to the display.
			if (useCrystalRX.Checked)
				tempclp = null;
			int ind1 = CNIcomponent.getIntFromXML(xml, "i1");
			int ind2 = CNIcomponent.getIntFromXML(xml, "i2");
			setCLRadioButton1(ind1);
			setCLRadioButton2(ind2);
			// The raw indexes are stored before adjustment. Values above 2 are then lowered by one
			// for display, so a stored i2 of 4 is passed on as 3.
			lastclindex1 = ind1;
			lastclindex2 = ind2;
			if (ind2 > 2) {
				ind2--;
			}
			// The group is reset to its fixed set of controls before the static display adds field
			// controls. The panels are then raised so they sit above those fields.
			gbCLrx.Controls.Clear();
			gbCLrx.Controls.Add(tcCL);
			gbCLrx.Controls.Add(panel1);
			gbCLrx.Controls.Add(panel2);
			gbCLrx.Controls.Add(Import_CL);
			gbCLrx.Controls.Add(clOrderPanel1);
			gbCLrx.Controls.Add(ImportCLRX1);
			gbCLrx.Controls.Add(btnSearchInven);
			gbCLrx.Controls.Add(btnClRename);
			gbCLrx.Controls.Add(gbUseCLRX);
			gbCLrx.Controls.Add(btnVertexCalc);
			gbCLrx.Controls.Add(clOrder);
			gbCLrx.Controls.Add(btnClearCL);
			panel1.BringToFront();
			panel2.BringToFront();
			clOrderPanel1.BringToFront();
			EventHandler fieldTextChanged = new EventHandler(this.fieldTextChanged);
			Utilities3.displayCLStatic(xml, ind1, ind2, tempclp, fieldTextChanged, gbCLrx, null, Utilities.recPage_hidebox, new EventHandler(equalsClick), clmans, clseries, clmats, clnotes, false, compsRX, tcCL.SelectedIndex, pt, linkCLtoExternal);
		}
		private void displayFormulary(object sender, EventArgs e){
			if(!Utilities.recPage_edit_mode){
				Control t = (Control)sender;
				// The Add/Edit button is created once and then reused for whichever drug field
				// raised the event.
				if(displayForm==null){
					displayForm = new Button();
					displayForm.Text = "Add";
					displayForm.Size = new System.Drawing.Size(80, 24);
					displayForm.Click+=new System.EventHandler(this.addMedicationOrderToField);
					tp_drug.Controls.Add(displayForm);
				}
				
				if(t.Text.Equals("")){
					displayForm.Text = "Add";
				}else{
					displayForm.Text = "Edit";
				}
				// Each drug uses five consecutive field ids starting at 43. Field id 53 gives
				// (53-43)/5 = 2, and ids 43 to 47 all give drug 0.
				drugnum = (int.Parse(t.Name.Substring(3))-43)/5;
				displayForm.Tag = drugnum.ToString();
				// The button is placed 100 pixels in from the field's right edge, on the same row.
				displayForm.Location = new Point(t.Location.X+t.Size.Width-100, t.Location.Y);
				displayForm.BringToFront();
			}
		}
		private void displayImportData(string[][] vals, string id, string defaultDir){
			List<string[]> updates = new List<string[]>();
			// vals rows are [key, value] pairs. Each field's desc is a comma-separated list, and
			// entries starting with the lowered id plus ":" define a template.
			id = id.ToLower().Trim();
			for(int i = 0; i<fields.Length; i++){
				string[] descs = fields[i].desc.Split(new char[]{','});
				for(int j = 0; j<descs.Length; j++){
					descs[j] = descs[j].ToLower().Trim();
					if(descs[j].StartsWith(id+":")){
						try{
							StringBuilder text = new StringBuilder();
							// Template tokens are split on spaces. Integer tokens are replaced by
							// the value whose key equals the number, so "01" matches key "1".
							// Other tokens are added literally with "space", "enter" and "comma"
							// replaced. For example, "1 space 2" with values a and b gives "a b".
							string[] all = descs[j].Substring(id.Length+1).Trim().Split(new char[]{' '});
							for(int k = 0; k<all.Length; k++){
								if(!all[k].Equals("")){
									if(Utilities.isInt(all[k])){
										int t = int.Parse(all[k]);
										for(int l = 0; l < vals.Length; l++){
											if(vals[l][0].Equals(t.ToString())){
												text.Append(vals[l][1]);
												break;
											}
										}
									}else{
										text.Append(all[k].Replace("space"," ").Replace("enter","\r\n").Replace("comma",","));
									}
								}
							}
							string ntext = text.ToString();
							if(ntext.Equals("")) continue;
							int page = fields[i].default_page;
							// Empty results and fields not placed on any page are skipped.
							if(page == -1) continue;
							// For image fields only the first entry per field id is kept, and only
							// when the control is a picture box. A name without ":" is treated as
							// relative to defaultDir.
							if(fields[i].type.Equals(Field.FieldType.images)){
								if(findControl(fields[i].fid, page, null, null, null) is NORMETOPictureBox){
									string id1 = fields[i].fid.ToString();
									bool found = false;
									foreach(string[] s in updates){
										if(string.Equals(id1, s[0])){
											found = true;
											break;
										}
									}
									if(!found){
										string imp = ntext;
										if(!ntext.Contains(":")){
											imp = defaultDir+"\\"+ntext;
										}
										updates.Add(new string[]{id1, fields[i].text, "IMAGE", imp, "IMAGE"});
									}
								}
								continue;
							}
							object c = findControl(fields[i].fid, page, null, null, null);
							if(c is NORMETOTextBox){ //any kind of NORMETOTextBox
								string id1 = fields[i].fid.ToString();
								bool found = false;
								// Several entries for the same text field are joined with commas
								// into the new-value slot. The row layout is [field id, label,
								// current text, new text].
								foreach(string[] s in updates){
									if(string.Equals(id1, s[0])){
										s[3]+=','+ntext;
										found = true;
										break;
									}
								}
								if(!found){
									updates.Add(new string[]{id1, fields[i].text, ((NORMETOTextBox)c).Text, ntext});
								}
							}
						}catch(Exception e){
							Logger.WriteError(e);
						}
					}
				}
			}
			// The no-match notice is shown, and the verify window still opens afterwards, with an
			// empty list.
			if(updates.Count==0){
				viewCom v = new viewCom(admin, new Comment(0, 0, null, "File found, but no matching criteria found.:\r\n"+id, 'F'), "Data not Imported", false);
				v.button1.Text = "Close";
				v.BringToFront();
				v.ShowDialog();
			}
			new recPage_machine_verify(admin, updates.ToArray(), new EventHandler(machine_verify), vals);
		}
		private void displayOldTabPage(TabPage new_tp, string tag, string text, MedComp mc){
			TabPage t = new TabPage(text);
			t.Name = text;
			t.Tag = tag;
			t.AutoScroll = true;
			t.BackColor = new_tp.BackColor;
			// The scroll position is saved and the source tab scrolled to its origin. Controls
			// therefore report unscrolled locations, and the saved offset is used for those
			// without handles.
			Point off = new Point(new_tp.AutoScrollPosition.X, new_tp.AutoScrollPosition.Y);
			new_tp.AutoScrollPosition = new Point(0, 0);
			createOldTabFromNewTab(admin, new_tp, t, off);
			addTextValuesToOldPage(mc, t, fields);
			setDoctor(mc.empid);
			tabControl2.TabPages.Add(t);
			// The addendum text is read from the record's "ADD" section under the source tab's
			// title. When present, it fills the addendum box and the new tab's title gets a "*".
			string xml = CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(mc.xml, "ADD"), new_tp.Text);
			Control c = normeto.libs.MedComp.findItem("ot_-1", t);
			if(c!=null && xml!=null){
				c.Text = xml;
				t.Text+="*";
			}
		}
		private void displaySlider(object sender, EventArgs e){
		}
		private void displaySpecRXOld(string xml){
			// The group is cleared first, then each integer key found in the block sets the
			// matching control to the value stored under that key.
			NORMETOAdmin.clear(oldgbSP, true);
			int[] ints = normeto.libs.MedComp.getIntsFromXML(xml);
			for(int i = 0; i < ints.Length; i++){
				normeto.libs.MedComp.setOSPValue(ints[i], CNIcomponent.getStrFromXML(xml, ints[i].ToString()), oldgbSP);
			}
		}
		private void displayTabEdit(object sender, EventArgs e)
		{
			int t = tabControl1.SelectedIndex;
			// With no tab selected, the edit boxes keep their previous contents.
			if(t!=-1){
				textBox1.Text = names[t].name;
				textBox2.Text = names[t].sc_name;
				checkBox1.Checked = names[t].show_old;
				checkBox2.Checked = names[t].show_scs;
				chkSummaryTab.Checked = names[t].summaryTab;
			}
		}
		private Employee[] getAllDrs()
		{
			// Only active doctors are returned, sorted by last name and then first name.
			return allemps.Where(x => x.active && x.doctor).OrderBy(x => x.last).ThenBy(x => x.first).ToArray();
		}
	}
}
