/*
 * Fills the record page's controls from stored medical component data.
 * setMedCompFieldInfoToControls runs first: it gathers the page's field wrappers of eight input
 * types, ordered by fid, and hands per-fid field info to list text boxes and numeric boxes.
 * addTextValuesToNewPage takes its fids from one component, or from the union of several, and logs
 * a display audit action per component when the page is editable. It then writes values into
 * controls found through the expando container: the current value when today is set, dated history
 * entries otherwise. addTextValuesToOldPage works directly on a TabPage's controls, keyed by
 * indexes parsed from control names, and can mark values in red when highlitepast is set.
 */
using System;
using System.Linq;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Windows.Forms;


using normeto.opti.utilities;
using normeto.opti.codesafe;
using normeto.opti.printing;

using normeto.opti.cooldoc;

using normeto.libs;
using static normeto.libs.DataBean;

using Callaren;

using RichTextBox = System.Windows.Forms.RichTextBox;

using RecPageDot = NORMETO_Interface.IRecPage;
using System.IO.Compression;

namespace Insight3 {
	public partial class recPage : mainPage_win, I_AuditLog_Control, RecPageDot {
		/// <summary>
		/// Returns without touching any control when mcFiColl is null; otherwise merges the
		/// wrappers of all eight listed field types into one fid-ordered list and gives field info
		/// only to list text boxes and numeric boxes.
		/// </summary>
		void setMedCompFieldInfoToControls(MedComp_FieldInfo_Collection mcFiColl) {
			if (mcFiColl == null)
				return;
			FieldWrapper wrap = null;
			List<normeto.libs.FieldWrapper> matchingFields = null;
			List<FieldWrapper> sortedMatch = null;
			
			// A fresh Field with only its type set acts as the search key, and the type comparer
			// is used for the match.
			Field _f = new Field();
			_f.type = Field.FieldType.textbox;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			// sortedMatch starts null and goes by ref, so each call merges into whatever list the
			// helper keeps there; merging uses the fid comparer, not the type comparer used for
			// the search.
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.textbox_1line;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.numericUpDown;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.audrecControl;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.auxCntl;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.textbox_diagStatus;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.procedureCntl;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			_f = new Field();
			_f.type = Field.FieldType.interventionCntl;
			wrap = new FieldWrapper(_f);
			matchingFields = ValneVo.SearchList_GetAllMatching(wrap, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
			ValneVo.InsertListIntoSortedList(ref sortedMatch, matchingFields, FieldWrapper.GetFidComparer(), true);

			// Wrappers without a control are skipped, and matched types whose control is neither
			// of the two classes below get nothing here.
			if (sortedMatch.NotNullOrEmpty()) {
				foreach (var f in sortedMatch) {
					if (f.ctrl == null) continue;
					
					if (f.ctrl is NORMETOListTextBox) {
						var tbox = (NORMETOListTextBox)f.ctrl;
						// The info passed is the entry in mcFiColl for this wrapper's field fid.
						tbox.setMcFi(MedComp_FieldInfo_Collection.getMcFiForFid(mcFiColl, f.field.fid));
					}
					else if (f.ctrl is NORMETONumericUpDown) {
						var NumericBox = (NORMETONumericUpDown)f.ctrl;
						NumericBox.setMcFi(MedComp_FieldInfo_Collection.getMcFiForFid(mcFiColl, f.field.fid));
					}
				}
			}
		}
		/// <summary>
		/// Logs a DISPLAY audit action for one component: the fid array becomes full Field objects
		/// via the settings' fid-sorted list, then sub data types, while dataTypeList is filled
		/// through the ref argument; callers here invoke it only when readOnly is false.
		/// </summary>
		public void addTextNewAuditLog(MedComp mc, int[] numArray, MedRecSettings medRecSettings) {
			List<Field> fullFields;
			fullFields = MedComp.getFieldsForFids(numArray.ToList(), medRecSettings.fieldListFidSorted);
			var actionLog = new AuditLog_RecordAction(acctid, null, false, null, mc.startDateTime, "mcs", 0, NORMETOAdmin.DataType.DOC_MED_REC);
			actionLog.subDataTypeList = MedComp.getSubDataTypeListForFids((readOnly == false), fullFields, null, ref actionLog.dataTypeList);

			var addWrapper = new AuditLog_RecordAction.AddWrapper(actionLog);

			AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", null);
		}
		/// <summary>
		/// Adds data to various controls (textboxes, pictureboxes, etc.) within the recPage.
		/// </summary>
		/// <param name="mc">mc.fieldID (fid) -> abreviation, used as tag index.  abbr provides corresponding xml tag.</param>
		private void addTextValuesToNewPage(MedComp mc, bool today, MedComp_FieldInfo_Collection mcFiColl, List<MedComp> comps = null) {
			// Field info is pushed to the controls before any values are written.
			setMedCompFieldInfoToControls(mcFiColl);
			MedRecSettings medRecSettings = null;
			// Settings are loaded only when editable, since in this method they are used only for
			// audit logging.
			if (readOnly == false) medRecSettings = getMedRecSettings();
			
			// fids starts as an empty array, not null, so the Union below works for the first
			// component.
			int[] fids = new int[0];
			int[][] compsFids = null;
			// A single mc takes precedence and comps is used only when mc is null; compsFids keeps
			// each component's own fids so the history path can tell which component holds a
			// field.
			if (!(mc == null)) {
				fids = MedComp.getIntsFromXML(mc.xml);
				
				if (readOnly == false) addTextNewAuditLog(mc, fids, medRecSettings);
			} else if (comps != null) {
				compsFids = new int[comps.Count][];
				for (int i = 0; i < comps.Count; ++i) {
					compsFids[i] = MedComp.getIntsFromXML(((NORMETOObject)comps[i]).xml);
					// Union drops duplicates in order, e.g. {3,5} then {5,7} gives {3,5,7}.
					fids = fids.Union(compsFids[i]).ToArray();

					if (readOnly == false) addTextNewAuditLog(comps[i], compsFids[i], medRecSettings);
				}
			}

			List<FieldContainer> foundMedCompFields = null;
			
			#region /* loops to control's text = mc text */
			// For each fid, every container in the expando with that fid is collected; the one key
			// object is reused with only its fid changed.
			if (fids.NotNullOrEmpty() && ((MedCompExpando)mcExpando).container.NotNullOrEmpty()) {
				FieldContainer fieldContainer = new FieldContainer();
				foreach (int fid in fids) {
					fieldContainer.fid = fid;
					var withThisFid = ((MedCompExpando)mcExpando).container.search_getAllMatching(fieldContainer, FieldContainer.CompareFid());
					if (ignoreFieldTypes.NotNullOrEmpty() && withThisFid.NotNullOrEmpty()) {
						// Walks backward so RemoveAt does not shift items not yet visited;
						// containers whose field type is in ignoreFieldTypes are dropped.
						for (int i = withThisFid.Count - 1; i >= 0; --i) {
							var container = withThisFid[i];
							if (ignoreFieldTypes.Contains(container.field.type) == false) continue;

							withThisFid.RemoveAt(i);
						}
					}
					// One fid can match several containers, so foundMedCompFields may hold several
					// entries with the same fid, merged in fid order.
					ValneVo.InsertListIntoSortedList(ref foundMedCompFields, withThisFid, FieldContainer.CompareFid(), true);
				}
			}

			if (foundMedCompFields.NotNullOrEmpty()) {
				foreach (FieldContainer fieldContainer in foundMedCompFields) {
					// Each field has its own try, so a failure is written by WriteError and the
					// remaining fields still load.
					try {
						Field f = null;
						if (fieldContainer != null) f = fieldContainer.field;

						// Fields with default_page -1 are left out of the page.
						if (f.default_page == -1) continue;

						if (f.type == Field.FieldType.textbox_diagStatus && today) {
							AuditLog_RecordAction.AddWrapper wrap = null;

							// Six keys are built by suffixing the fid, e.g. fid 12 gives "12s",
							// "12d", "12DiagType", "12snomedCode", "12snomedDesc" and
							// "12ignoreSnomedCode", and stored into three page-level XML strings.
							diagStatusXML = diagStatusXML.updateXML(f.fid + "s", mc.getValue(f.fid + "s", true, f.fid, ref wrap));
							diagStatusXML = diagStatusXML.updateXML(f.fid + "d", mc.getValue(f.fid + "d", true, f.fid, ref wrap));
							diagTypeXML = diagTypeXML.updateXML(f.fid + "DiagType", mc.getValue(f.fid + "DiagType", true, f.fid, ref wrap));
							diagSnomedXML = diagSnomedXML.updateXML(f.fid + "snomedCode", mc.getValue(f.fid + "snomedCode", true, f.fid, ref wrap));
							diagSnomedXML = diagSnomedXML.updateXML(f.fid + "snomedDesc", mc.getValue(f.fid + "snomedDesc", true, f.fid, ref wrap));
							diagSnomedXML = diagSnomedXML.updateXML(f.fid + "ignoreSnomedCode", mc.getValue(f.fid + "ignoreSnomedCode", true, f.fid, ref wrap));
						}
						if (today) {
							// The today path reads values from mc alone.
							Control control = findControl(f.fid, 0, null, null, fieldContainer);
							if (control is CheckBox) {
								((CheckBox)control).Checked = mc.getBoolValue(f.fid);
							} else if (control is PictureBox) {
								string val = mc.xml.getStrFromXML(f.fid.ToString());	// to get past problem with the setValue again
								if (string.IsNullOrEmpty(val)==false) {
									// find the pic number and page number to retreieve from the database
									int[] picPageArray = NORMETOPictureBox.parseIdStr(val);
									int picId = picPageArray[0];
									int pageNum = picPageArray[1];
									if (picId != 0) {
										(control as NORMETOPictureBox).setImg(picId, pageNum);
										AuditLog_RecordAction.AddWrapper wrap = null;
										Image image = getImage(picId, out wrap);
										if (image != null) {
											(control as NORMETOPictureBox).Image = image.resizeImage(control.Size);
											(control as NORMETOPictureBox).BackgroundImage = null;
										}
										// The control's Text holds the picture id as a string.
										control.Text = picId.ToString();
									}
								}
							} else if (control is NORMETOTextBox) {
								// Drug allergy and medication fields share one rule: when the xml
								// holds "drugf0", the deserialized MedicationOrder becomes the
								// box's data object, otherwise the plain value becomes its text.
								if (f.type.Equals(Field.FieldType.drugAllergyCntl)) {
									string drug_f0_xml = mc.xml.getStrFromXML("drugf0");
									if (drug_f0_xml != null) {
										(control as NORMETOTextBox).setDataObject(medicationOrderWrappper.Deserialize<MedicationOrder>(drug_f0_xml));
									}
									else {
										control.Text = mc.getValue(f.fid);
									}
								} else if (f.type.Equals(Field.FieldType.medicationCntl)) {
									string drug_f0_xml = mc.xml.getStrFromXML("drugf0");
									if (drug_f0_xml != null) {
										(control as NORMETOTextBox).setDataObject(medicationOrderWrappper.Deserialize<MedicationOrder>(drug_f0_xml));
									}
									else {
										control.Text = mc.getValue(f.fid);
									}
								} else {
									control.Text = mc.getValue(f.fid);
								}
							} else if (control is GridField) {
								// lockLinkingData is raised while the problem grid is reloaded and
								// lowered again after binding completes.
								if (control is ProblemGridField) (control as ProblemGridField).lockLinkingData = true;

								control.Text = mc.getValue(f.fid);
								// fieldTextChanged is called by hand with the grid as sender,
								// before the last row is checked.
								fieldTextChanged(control, null);

								// The last row is removed when every cell reads as an empty
								// string, e.g. a row of ("", "") goes while ("", "x") stays.
								bool gridEmpty = true;
								foreach (object o in ((control as GridField).MyTable as DataTable).Rows[((control as GridField).MyTable as DataTable).Rows.Count - 1].ItemArray) {
									string s = o.ToString();
									if (string.IsNullOrEmpty(s)) continue;

									gridEmpty = false;
								}
								if (gridEmpty) {
									((control as GridField).MyTable as DataTable).Rows.RemoveAt(((control as GridField).MyTable as DataTable).Rows.Count - 1);
								}

								// CLGridField uses its own binding-complete handler; every other
								// grid uses the GridField one.
								if (control is CLGridField) CLGridField.dgv_DataBindingComplete(control, null);
								else GridField.dgv_DataBindingComplete(control, null);

								if (control is ProblemGridField) (control as ProblemGridField).lockLinkingData = false;
							}else if (control is CarePlan) {
								// Composite controls take the value as text, then run binding
								// complete on their inner grid.
								control.Text = mc.getValue(f.fid);
								var cp = (control as CarePlan);
								GridField.dgv_DataBindingComplete(cp.gridField, null);
							}
							else if (control is BillingGridControl) {
								control.Text = mc.getValue(f.fid);
								BillingGridControl bill = (control as BillingGridControl);
								
								GridField.dgv_DataBindingComplete(bill.BillGF, null);
							} else if (control is ParticipantCtrl) {
								control.Text = mc.getValue(f.fid);
								ParticipantCtrl part = (control as ParticipantCtrl);

								GridField.dgv_DataBindingComplete(part.ParticipantGF, null);
							}
							else if (control is CareTeamCtrl) {
								control.Text = mc.getValue(f.fid);
								CareTeamCtrl call = (control as CareTeamCtrl);

								GridField.dgv_DataBindingComplete(call.CareTeamGF, null);
							}else if (control is VitalSignCtrl) {
								control.Text = mc.getValue(f.fid);
								VitalSignCtrl vs = (control as VitalSignCtrl);

								GridField.dgv_DataBindingComplete(vs.VitalSignGF, null);
							}
							else if (!(control is ProcedureCtrl || control is InterventionCtrl || control is SmokingStatusCtrl || control is ImplantableDeviceCtrl)) {
								if (control != null) control.Text = mc.getValue(f.fid);
							}
						} else { // not today
							// Without today, every control for the fid receives history from each
							// component in comps whose own fids include this fid.
							Control[] foundControls = findControls(f.fid, null, fieldContainer);
							if (foundControls.NotNullOrEmpty()) {
								for (int i = 0; i < comps.Count(); i++) {
									if (compsFids[i].Contains(fieldContainer.fid)) {
										foreach (Control control in foundControls) {
											if (control != null) {
												// Each history entry is the component's start date
												// formatted MM/dd/yyyy, a space, then that
												// component's value for the field.
												if (control is NORMETOListTextBox) {
													(control as NORMETOListTextBox).addOldData(new StringBuilder()
														.Append(NORMETOAdmin.displayDate(comps[i].startDateTime, "MM/dd/yyyy"))
														.Append(' ')
														.Append(comps[i].getValue(f.fid))
														.ToString());
												}
												else if (control is NORMETONumericUpDown) (control as NORMETONumericUpDown).addOldData(new StringBuilder()
														.Append(NORMETOAdmin.displayDate(comps[i].startDateTime, "MM/dd/yyyy"))
														.Append(' ')
														.Append(comps[i].getValue(f.fid))
														.ToString());
												else if (control is CLGridField && (control as CLGridField).isEmpty()) {
													// A CLGridField is filled only while isEmpty reports
													// true.
													control.Text = comps[i].getValue(f.fid);
													var clGrd = (control as CLGridField);
													// Only the first column whose name contains "Date"
													// is used: the grid is sorted ascending on it, and a
													// blank top row that is not the new-row placeholder
													// is removed, with any error on removal ignored.
													foreach (DataGridViewColumn col in clGrd.Columns) if (col.Name.Contains("Date")) {
														clGrd.Sort(col, ListSortDirection.Ascending);
														if (clGrd.Rows.Count > 0) if(string.IsNullOrEmpty(clGrd.Rows[0].Cells[col.Name].EditedFormattedValue.ToString())) {
															try {
																if (clGrd.Rows[0].IsNewRow == false) clGrd.Rows.RemoveAt(0);
															} catch (Exception ex) { }
														}
														break;
													}
												}
												else if (control is DatedGridField) {
													// Components without a start date add no entry to a
													// dated grid.
													if (comps[i].startDateTime.HasValue) {
														(control as DatedGridField).addOldData(comps[i].startDateTime.Value, comps[i].getValue(f.fid));
													}
												}
											}
										}
									}
								}
							}
						}
					} catch (Exception ex) {
						ex.WriteError();
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Fills every control on one tab page from a single component, matching controls by the
		/// number in their names rather than through the expando container.
		/// </summary>
		void addTextValuesToOldPage(MedComp mc, TabPage tp, Field[] fields) {
			int count = tp.Controls.Count;
			
			// The "diag_rslip" and "bill_rslip" sections are stripped first, and both the fids and
			// every value read below come from the stripped xml.
			string rmMeds_diag_rcmLinkedDoc = CNIcomponent.removeXML(CNIcomponent.removeXML(mc.xml, "diag_rslip"), "bill_rslip");
			var fids = MedComp.getIntsFromXML(rmMeds_diag_rcmLinkedDoc);

			// Same display audit steps as addTextNewAuditLog, done inline for this component.
			if (readOnly == false) {
				MedRecSettings medRecSettings = getMedRecSettings();
				var fullFields = MedComp.getFieldsForFids(fids.ToList(), medRecSettings.fieldListFidSorted);

				var actionLog = new AuditLog_RecordAction(acctid, null, false, null, mc.startDateTime, "mcs", 0, NORMETOAdmin.DataType.DOC_MED_REC);
				actionLog.subDataTypeList = MedComp.getSubDataTypeListForFids((readOnly == false), fullFields, null, ref actionLog.dataTypeList);

				var addWrapper = new AuditLog_RecordAction.AddWrapper(actionLog);

				AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", null);
			}
			
			for (int i = 0; i < count; i++) {
				Control c = tp.Controls[i];
				int index;
				// The index is the control name after its first three characters, e.g. "txt17"
				// gives 17; names shorter than three characters, exactly three, or with a
				// non-numeric tail give 0.
				if (c.Name.Length < 3 || !(int.TryParse(c.Name.Substring(3), out index)))
					index = 0;
				if (c is TextBox) {
					c.Text = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString());

					// When highlitepast is set, multiline text differing from the first entry
					// returned by getF9s for this index turns red.
					if (highlitepast && (c as TextBox).Multiline && !string.IsNullOrEmpty(c.Text)) {
						string[][] mystrarr = getF9s(f9s, index);
						if (mystrarr != null && mystrarr.Length > 0 && mystrarr[0].Length > 0 && mystrarr[0][0] != null && !mystrarr[0][0].ToString().Equals(c.Text)) {
							c.ForeColor = Color.Red;
						}
					}
				} else if (c is CheckBox) {
					((CheckBox)c).Checked = CNIcomponent.getBoolFromXML(rmMeds_diag_rcmLinkedDoc,index.ToString());
					// When highlighting, a checked box turns red whatever its earlier value was.
					if (highlitepast)
						if (((CheckBox)c).Checked)
							c.ForeColor = Color.Red;
				} else if (c is PictureBox) {
					// get the xml string for the current pic under consideration from recording xml. 
					int[] picPageArray = NORMETOPictureBox.parseIdStr(CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString()));
					int picId = picPageArray[0];
					int pageNum = picPageArray[1];
					// A stored picture id loads that image; with id 0 the field's linked image is
					// shown instead, and errors in either branch are swallowed.
					if (picId != 0) {
						try {
							//new image is retrieved from the database based on the picture 
							//recording and the resulting image is shown in a picbox with the 
							//size accordingly resized and added to the new form page
							(c as NORMETOPictureBox).setImg(picId, pageNum);
							AuditLog_RecordAction.AddWrapper wrap = null;
							(c as NORMETOPictureBox).Image = getImage(picId, out wrap).resizeImage(c.Size);
						} catch (Exception) { };
					} else {
						try {
							Field fld = getField(fields, index);
							if (fld != null) {
								NORMETOPictureBox pic = ((NORMETOPictureBox)c);
								int link_row = fld.link_row;
								// link is 1 when the field's link is 2 or the running version is
								// Free, else 0, and is cast to PicType.
								int link = ((fld.link == 2) || (CrystalGUI.currentVersion == CrystalGUI.Version.Free))?1:0;
								pic.Image = recPage_pic.getImage(link_row, (recPage_pic.PicType)link).resizeImage(c.Size);
							}
						} catch (Exception) { };
					}
				} else if (c is NORMETONumericUpDown) {
					c.Text = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString());
					if (highlitepast) {
						NORMETONumericUpDown me = (c as NORMETONumericUpDown);
						// Red when the tag's f8val differs from the current value as strings,
						// black otherwise.
						if (me.Tag != null && me.Tag is MedCompControlHelp && ((MedCompControlHelp)me.Tag).f8val != null && !((MedCompControlHelp)me.Tag).f8val.ToString().Equals(me.Value.ToString())) me.ForeColor = Color.Red;
						else me.ForeColor = Color.Black;
					}
				} else if (c is NORMETOMedList) {
					NORMETOMedList cml = c as NORMETOMedList;

					// DEAL W/ 1st MED G/C SAVED G/C UNIQUE W/ NAME
					string DrugXML0 = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, "drug_med_xml");
					// drug_med_xml, when present and not empty, becomes the list's text before the
					// older orders are added.
					if (DrugXML0 != null && !DrugXML0.Equals(string.Empty)) {
						cml.Text = DrugXML0;
					}

					// DEAL W/ OLD MEDICATION DATA:
					for(drugnum = 0; drugnum<4; drugnum++) {
						// Four drug slots are read at a stride of five keys: drugnum 0 uses "43",
						// "44", "45", and drugnum 3 uses "58", "59", "60".
						string drug = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, Convert.ToString(43 + 5 * drugnum));
						if (drug != null && !drug.Equals(string.Empty)) {
							string code = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, Convert.ToString(44 + 5 * drugnum));
							// A blank code or order becomes a single space, while a blank drug
							// skips the slot.
							if (code == null || code.Equals(String.Empty)) {
								code = " ";
							}
							string order = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, Convert.ToString(45 + 5 * drugnum));
							if (order == null || order.Equals(String.Empty)) {
								order = " ";
							}

							cml.addOrder(orderWrapper.createBasicOrder(drug, code, order, mc.startDateTime.Value));
						}
					}
				} else if (c is DatedGridField) {
					(c as DatedGridField).addOldData(mc.startDateTime.GetValueOrDefault(), CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString()));
				} else if (c is DataGridView || c is CarePlan || c is BillingGridControl || c is ParticipantCtrl || c is CareTeamCtrl || c is VitalSignCtrl) {
					// These grid-like controls take the raw stored string as their text.
					c.Text = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString());
				} else if (c is ListView) {
					// List views are filled according to their field type; fields with no match in
					// fields, or of another type, leave the list unchanged.
					Field myField = getField(fields, index);
					if (myField != null) {
						if (myField.type == Field.FieldType.familyHxCntrl) {
							string familyHistoryXml = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString());
							// The audit wrapper is tagged with the FAMILY_HISTORY sub data type
							// and passed to PopulateListView.
							var dataAction = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime,
									"mcs", 0, null, NORMETOAdmin.DataType.DOC_MED_REC, NORMETOAdmin.DataViewType.DEFAULT, NORMETOAdmin.DataActionType.UNSPECIFIED,
									false, null, null, null);
							dataAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.FAMILY_HISTORY };
							var wrapper = new AuditLog_RecordAction.AddWrapper(dataAction);
							// Family history comes from the stored xml when present, otherwise
							// from pat and this component alone.
							if (familyHistoryXml != null) {
								var fh20 = new FamilyHistory(familyHistoryXml);
								FamilyHistory.PopulateListView(acctid, readOnly, (ListView)c, fh20, wrapper);
							}
							else {
								var fh21 = new FamilyHistory(pat, new MedComp[] { mc });
								FamilyHistory.PopulateListView(acctid, readOnly, (ListView)c, fh21, wrapper);
							}
						} else if (myField.type == Field.FieldType.medOrdersCntl) {
							// Medication, allergy and problem lists are filled by acctid, not from
							// this component's xml.
							orderWrapper.populateMedicationListView(c as ListView, acctid, true);
						} else if (myField.type == Field.FieldType.drugAllergyCntl) {
							drugallergyWrapper.populateListView(c as ListView, acctid);
						} else if (myField.type == Field.FieldType.problemList) {
							problemWrapper.populateListView(c as ListView, acctid, true);
						}
					}
				} else if (c is CodeUserCtrl) {
					c.Text = CNIcomponent.getStrFromXML(rmMeds_diag_rcmLinkedDoc, index.ToString());
				}
			}
		}
	}
}
