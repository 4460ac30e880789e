/*
 * Loads saved chart values from MedComp records into the record page's controls, and keeps tab
 * numbers consistent when a tab is moved. addTextValuesToNewPage gathers field ids from one record
 * or a list of records, collects the matching FieldContainers from the shared mcExpando container,
 * and then either writes the current values into controls (today) or attaches dated past values to
 * the containers. addTextValuesToOldPage walks one tab page's controls, takes each field id from
 * the control name, and fills the control from one record's xml, marking past differences in red
 * when highlitepast is set. addTextValuesToRXNewPage appends dated past entries to list text
 * boxes. adjustRecForProc swaps a tab index with its neighbour in both the RecForProc pairs and
 * the pages array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Dynamic;

namespace Insight3 {
	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage {

		/// <summary>
		/// Gets the data from a record on the patient's chart.
		/// </summary>
		private void addTextValuesToNewPage(MedComp mc, bool today, MedComp_FieldInfo_Collection mcFiColl, List<MedComp> comps = null) {
			// Field info from mcFiColl is applied to the controls before any value is read or
			// written.
			setMedCompFieldInfoToControls(mcFiColl);

			normeto.libs.DataBean.MedRecSettings ms = null;
			// Settings are fetched only when the page is editable, or read-only with a nonzero
			// readOnlyNum. The audit calls below run only when the page is not read-only, so they
			// always get a loaded ms.
			if (!readOnly || (readOnly && readOnlyNum != 0))
				ms = normeto.libs.NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);

			// ia starts empty, so when both mc and comps are null the matching block below is
			// skipped and nothing is loaded.
			int[] ia = new int[0];
			int[][] iaa = null;
			if (mc != null) {
				ia = MedComp.getIntsFromXML(mc.xml);
				if (!readOnly)
					addTextNewAuditLog(mc, ia, ms);
			} else if (comps != null) {
				// iaa keeps each record's field ids at the same index as comps, so the past-value
				// branch can tell which records hold a field.
				iaa = new int[comps.Count][];
				for (int ii = 0; ii < comps.Count; ii++) {
					iaa[ii] = MedComp.getIntsFromXML(comps[ii].xml);
					// ia collects the union of all records' ids, e.g. {1,2} and {2,5} give
					// {1,2,5}.
					ia = ia.Union(iaa[ii]).ToArray();

					if (!readOnly)
						addTextNewAuditLog(comps[ii], iaa[ii], ms);
				}
			}

			List<FieldContainer> newFciList = null;
			// newFciList stays null, and no control is touched, when there are no ids or the
			// expando container is empty.
			if (NORMETOArray.NotNullOrEmpty(ia) && mcExpando != null && List_ThreadSafe.NotNullOrEmpty(((MedCompExpando)mcExpando).container)) {
				// One probe container is reused for every search; only its fid changes.
				FieldContainer newFci = new FieldContainer();
				// Ids are visited in ascending order, so containers are collected in fid order.
				foreach (int i in ia.OrderBy(n => n)) {
					newFci.fid = i;//select all of the fcs for one fid
					List<FieldContainer> thisFciList = ((MedCompExpando)mcExpando).container.search_getAllMatching(newFci, FieldContainer.CompareFid(), null);
					if (NORMETOArray.NotNullOrEmpty(ignoreFieldTypes) && ValneVo.NotNullOrEmpty(thisFciList)) {
						// Walks backwards so RemoveAt does not shift entries that have not been
						// checked yet.
						for (int c = thisFciList.Count - 1; c >= 0; c--) {
							FieldContainer fc = thisFciList[c];
							if (!ignoreFieldTypes.Contains(fc.field.type))
								continue;
							thisFciList.RemoveAt(c);
						}
					}
					// Appends this fid's remaining containers to newFciList, which is passed by
					// ref.
					ValneVo.AddRange(ref newFciList, thisFciList);
				}
			}

			if (ValneVo.NotNullOrEmpty(newFciList)) {
				#region for each
				foreach (FieldContainer fc in newFciList) {
					try {
						Field field = null;
						if (fc != null)
							field = fc.field;
						// Fields with default_page -1 are not loaded.
						if (field.default_page == -1)
							continue;

						// For a family history field, five suffixed keys are copied from mc into
						// three xml strings, keyed by fid plus suffix. For fid 120 these are
						// "120s", "120d", "120DiagType", then "120snomedCode", "120snomedDesc" and
						// "120ignoreSnomedCode".
						if (field.type == normeto.libs.Field.FieldType.familyHistory && today) {
							AuditLog_RecordAction.AddWrapper wrapper = null;
							//status
							diagStatusXML = CNIcomponent.updateXML(diagStatusXML, field.fid + "s", mc.getValue(field.fid + "s", true, field.fid, out wrapper));
							//details
							diagStatusXML = CNIcomponent.updateXML(diagStatusXML, field.fid + "d", mc.getValue(field.fid + "d", true, field.fid, out wrapper));
							//diagnosis type
							diagTypeXML = CNIcomponent.updateXML(diagTypeXML, field.fid + "DiagType", mc.getValue(field.fid + "DiagType", true, field.fid, out wrapper));
							//snomedDiagCode
							diagSnomedXML = CNIcomponent.updateXML(diagSnomedXML, field.fid + "snomedCode", mc.getValue(field.fid + "snomedCode", true, field.fid, out wrapper));
							//snomedDiagDesc
							diagSnomedXML = CNIcomponent.updateXML(diagSnomedXML, field.fid + "snomedDesc", mc.getValue(field.fid + "snomedDesc", true, field.fid, out wrapper));
							//ignoreSnomedDiag
							diagSnomedXML = CNIcomponent.updateXML(diagSnomedXML, field.fid + "ignoreSnomedCode", mc.getValue(field.fid + "ignoreSnomedCode", true, field.fid, out wrapper));

						}
						//for problems and newer components, always display as new
						if (today) {
							Control c = findControl(field.fid, 0, null, null, fc);
							if (c is CheckBox) {
								((CheckBox)c).Checked = mc.getBoolValue(field.fid);

							} else if (c is PictureBox) {
								// A picture value holds an image id and a selected link. An empty
								// string or an image id of 0 leaves the control unchanged.
								string idStr = mc.xml.getStrFromXML(field.fid.ToString());

								if (!string.IsNullOrEmpty(idStr)) {
									int[] ids = CNIPictureBox.parseIdStr(idStr);
									int image_id = ids[0]; int selected_link = ids[1];
									if (image_id != 0) {
										CNIPictureBox pb = (c as CNIPictureBox);
										pb.setImg(image_id, selected_link);
										normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
										var img = getImage(image_id, out wrapper);
										if (img != null) {
											// The image is scaled to the control's size and the
											// background image is cleared so only the loaded image
											// shows.
											pb.Image = Utilities.resizeImage(img, c.Size);
											pb.BackgroundImage = null;
										}
										c.Text = image_id.ToString();
									}
								}
							} else if (c is NORMETOTextBox) {
								// For drug allergy and drugrx fields, a serialized MedicationOrder
								// stored under "drugf0" is preferred; the plain field value is the
								// fallback.
								if (field.type.Equals(normeto.libs.Field.FieldType.drugallergy)) {
									string medStr = mc.xml.getStrFromXML("drugf0");
									if (medStr != null) {
										((NORMETOTextBox)c).setDataObject(medicationOrderWrappper.Deserialize<MedicationOrder>(medStr));
									} else {
										c.Text = mc.getValue(field.fid);
									}
								} else if (field.type.Equals(normeto.libs.Field.FieldType.drugrx)) {
										string otcStr = mc.xml.getStrFromXML("drugf0");
										if (otcStr != null) {
											((NORMETOTextBox)c).setDataObject(medicationOrderWrappper.Deserialize<MedicationOrder>(otcStr));
										} else {
											c.Text = mc.getValue(field.fid);
										}
									} else {
										c.Text = mc.getValue(field.fid);
									}
							} else if (c is NORMETONumericUpDown) {
								c.Text = mc.getValue(field.fid);
							} else if (c is GridField) {
								// lockLinkingData is set for the duration of the load and cleared
								// afterwards.
								if (c is Callaren.ProblemGridField)
									((Callaren.ProblemGridField)c).lockLinkingData = true;
								c.Text = mc.getValue(field.fid);
								// fieldTextChanged is called directly, with null arguments, after
								// the text is set.
								fieldTextChanged(c, null);

								//see if last row is empty row, and remove it if it is
								bool empty = true;
								if (((GridField)c).MyTable.Rows.Count > 0) {
									foreach (object o in ((GridField)c).MyTable.Rows[((GridField)c).MyTable.Rows.Count - 1].ItemArray) {
										string text = o.ToString();
										if (!String.IsNullOrEmpty(text))
											empty = false;
									}
									if (empty)
										((GridField)c).MyTable.Rows.RemoveAt(((GridField)c).MyTable.Rows.Count - 1);
								}

								// The binding-complete handler is called directly, choosing the
								// CLGridField one when the control is of that type.
								if (c is CLGridField)
									CLGridField.dgv_DataBindingComplete(c, null);
								else
									GridField.dgv_DataBindingComplete(c, null);

								if (c is Callaren.ProblemGridField)
									((Callaren.ProblemGridField)c).lockLinkingData = false;
							} else if (c is Callaren.CarePlan) {
								// Each composite control gets its text first, then
								// binding-complete runs on its inner grid.
								Callaren.CarePlan cp = (Callaren.CarePlan)c;
								cp.Text = mc.getValue(field.fid);
								GridField.dgv_DataBindingComplete(cp.gridField, null);
							} else if (c is BillingGridControl) {
								c.Text = mc.getValue(field.fid);
								BillingGridControl bgc = (BillingGridControl)c;
								GridField.dgv_DataBindingComplete(bgc.BillGF, null);
							} else if (c is Callaren.ParticipantCtrl) {
								c.Text = mc.getValue(field.fid);
								Callaren.ParticipantCtrl pc = (Callaren.ParticipantCtrl)c;
								GridField.dgv_DataBindingComplete(pc.ParticipantGF, null);
							} else if (c is Callaren.CareTeamCtrl) {
								c.Text = mc.getValue(field.fid);
								Callaren.CareTeamCtrl ct = (Callaren.CareTeamCtrl)c;
								GridField.dgv_DataBindingComplete(ct.CareTeamGF, null);
							} else if (c is Callaren.VitalSignCtrl) {
								c.Text = mc.getValue(field.fid);
								Callaren.VitalSignCtrl vs = (Callaren.VitalSignCtrl)c;
								GridField.dgv_DataBindingComplete(vs.VitalSignGF, null);
							} else if (c is Callaren.ProcedureCtrl || c is Callaren.InterventionCtrl || c is Callaren.DiagnosticStudyCtrl
							|| c is Callaren.SmokingStatusCtrl || c is Callaren.ImplantableDeviceCtrl || c is Callaren.DeviceCtrl) {
								if (c != null) {
									c.Text = mc.getValue(field.fid);
								}
							}
						} else {//!today
							// Past mode records one dated old value from each record whose id set
							// holds this fid; drughistlist stops after the first match.
							for (int i = 0; i < comps.Count(); i++) {
								if (iaa[i].Contains(fc.fid)) {
									string mcValue = comps[i].getValue(field.fid);
									fc.AddOldValue(comps[i].StartDateTime, mcValue);

									if (field.type.Equals(normeto.libs.Field.FieldType.drughistlist))
										break;//only need the first one since our lists go old->new
								}
							}
							// Old values are pushed into every control already registered on the
							// container.
							if (fc.fieldControls.Count > 0) {
								foreach (Control c in fc.fieldControls.Values)
									fc.AddOldValuesToControl(c);
							}
							// When not every tab is loaded, findControls runs for all types except
							// text box list types, labels and pictures.
							if (!LoadAllTabs)
								if (
									!normeto.libs.Field.getFieldTypeTextBoxList().Contains(field.type)
									&& field.type != Field.FieldType.label
									&& !(field.type == Field.FieldType.picture)
								)
									findControls(fc.fid, null, fc);
						}
					} catch (Exception ex) {
						// Errors are logged per field, so one failing field does not stop the rest
						// from loading.
						Logger.WriteError(ex);
					}
				}//end foreach (FieldContainer fc in newFciList)
			#endregion
			}
		}

		/// <summary>
		/// Fills every control on one tab page from a single past record, without going through
		/// FieldContainers.
		/// </summary>
		private void addTextValuesToOldPage(normeto.libs.MedComp mc, TabPage tp,
			Field[] fields) {
			// The control count is read once, before the loop.
			int j = tp.Controls.Count;

			//remove the data on diag_rslip since it's sensitive
			string xml = mc.xml.removeXML("diag_rslip").removeXML("bill_rslip");

			// The ids come from the xml with the rslip keys removed, so those keys are neither
			// audit logged nor displayed.
			int[] ia = MedComp.getIntsFromXML(xml);
			// When editable, one View audit entry covers all fields of this record.
			if (!readOnly) {
				//LOG ADD
				normeto.libs.DataBean.MedRecSettings ms = normeto.libs.NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);
				List<Field> mcg_fields = MedComp.getFieldsForFids(ia.ToList(false), ms.fieldListFidSorted);
				normeto.libs.AuditLog_RecordAction arac_all = new normeto.libs.AuditLog_RecordAction(acctid, null, false, null, mc.startDateTime, "mcs", 0, normeto.libs.NORMETOAdmin.DataType.MedComp);
				arac_all.subDataTypeList = MedComp.getSubDataTypeListForFids(!readOnly, mcg_fields, null, out arac_all.dataTypeList);

				var arg_wrapper_all = new normeto.libs.AuditLog_RecordAction.AddWrapper(arac_all);
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(arg_wrapper_all, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", null);
			}

			bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
			for (int i = 0; i < j; i++) {
				Control c = tp.Controls[i];
				int fid;
				// The fid is the part of the name after its first three characters, e.g. "txt42"
				// gives 42. Names shorter than four characters or with a non-numeric tail give 0.
				if (c.Name.Length < 3 || !int.TryParse(c.Name.Substring(3), out fid))
					fid = 0;
				if (c is TextBox) {
					c.Text = xml.getStrFromXML(fid.ToString());

					// With highlitepast, a multiline text turns red when the first past value from
					// getF9s differs from it.
					if (highlitepast && ((TextBox)c).Multiline && !string.IsNullOrEmpty(c.Text)) {
						string[][] ff2 = getF9s(f9s, fid);
						if (ff2 != null && ff2.Length > 0 && ff2[0].Length > 0 && ff2[0][0] != null && !ff2[0][0].ToString().Equals(c.Text))
							c.ForeColor = Color.Red;
					}

				} else if (c is CheckBox) {
					((CheckBox)c).Checked = xml.getBoolFromXML(fid.ToString());
					// With highlitepast, any checked box is shown in red.
					if (highlitepast)
						if (((CheckBox)c).Checked)
							c.ForeColor = Color.Red;
				} else if (c is PictureBox) {
					int[] ids = CNIPictureBox.parseIdStr(xml.getStrFromXML(fid.ToString()));
					int image_id = ids[0]; int selected_link = ids[1];
					if (image_id != 0) {
						try {
							((CNIPictureBox)c).setImg(image_id, selected_link);
							normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
							((CNIPictureBox)c).Image = Utilities.resizeImage(getImage(image_id, out wrapper), c.Size);
						} catch (Exception) { }
					} else {
						// With no stored image, a default picture is drawn from the field's
						// link_row. Its type is 1 when link is 2 or the Opthamology version is
						// running, otherwise 0. Errors here are ignored.
						try {

							normeto.libs.Field field = getField(fields, fid);
							if (field != null) {
								var cni_pb = (CNIPictureBox)c;
								int link_row = field.link_row;
								int selected_link1;
								if ((field.link == 2) || (normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.Opthamology))
									selected_link1 = 1;
								else
									selected_link1 = 0;
								cni_pb.Image = Utilities.resizeImage(recPage_pic.getImage(link_row, (recPage_pic.PicType)selected_link1), c.Size);
							}
						} catch (Exception) { }
					}
				} else if (c is NORMETONumericUpDown) {
					c.Text = xml.getStrFromXML(fid.ToString());
					// The number turns red when the f8val kept in its MedCompControlHelp tag
					// differs from the shown value, and black otherwise.
					if (highlitepast) {
						NORMETONumericUpDown nud = (NORMETONumericUpDown)c;
						if (nud.Tag != null && nud.Tag is MedCompControlHelp && ((MedCompControlHelp)nud.Tag).f8val != null
							&& !((MedCompControlHelp)nud.Tag).f8val.ToString().Equals(nud.Value.ToString()))
							nud.ForeColor = Color.Red;
						else
							nud.ForeColor = Color.Black;
					}
				} else if (c is Callaren.CNIMedList) {
					Callaren.CNIMedList ml = (Callaren.CNIMedList)c;

					drug_med_xml = xml.getStrFromXML("drug_med_xml");
					if (drug_med_xml != null && !string.Empty.Equals(drug_med_xml)) {
						c.Text = drug_med_xml;
					}
					drugnum = 0;
					// Reads up to four drug slots, each five keys apart starting at 43. Slot 0
					// uses keys 43, 44 and 45 for type, strength and route; slot 3 uses 58, 59 and
					// 60. A slot is added only when its type is set; an empty strength or route
					// becomes a single space.
					while (drugnum < 4) {
						var type = xml.getStrFromXML(Convert.ToString(43 + (5 * drugnum)));
						if (type != null && !string.Empty.Equals(type)) {
							var strength = xml.getStrFromXML(Convert.ToString(44 + (5 * drugnum)));
							if (strength == null || string.Empty.Equals(strength)) {
								strength = " ";
							}
							var route = xml.getStrFromXML(Convert.ToString(45 + (5 * drugnum)));
							if (route == null || string.Empty.Equals(route)) {
								route = " ";
							}

							ml.addOrder(orderWrapper.createBasicOrder(type, strength, route, mc.startDateTime.Value));
						}
						drugnum++;
					}
				} else if (c is normeto.libs.DatedGridField) {
					// The dated grid receives the record's date, or the default date when none is
					// set; failures are logged.
					try {
						((normeto.libs.DatedGridField)c).addOldData(mc.startDateTime.GetValueOrDefault(),xml.getStrFromXML(fid.ToString()));
					} catch (Exception ex) {
						normeto.opti.utilities.Logger.WriteError(ex);
					}

				} else if (c is DataGridView || c is Callaren.CarePlan || c is BillingGridControl ||
					c is Callaren.ParticipantCtrl || c is Callaren.CareTeamCtrl || c is Callaren.VitalSignCtrl) {
					c.Text = xml.getStrFromXML(fid.ToString());
				} else if (c is ListView) {
					Field field = getField(fields, fid);
					if (field != null) {
						if (field.type == Field.FieldType.familyHistory) {
							string famHistStr = xml.getStrFromXML(fid.ToString());
							normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
							//ADD AUDIT LOG ENTRY
							if (auditLogIsEnabled) {
								// The audit wrapper is built only when logging is enabled;
								// otherwise null is passed to PopulateListView.
								normeto.libs.AuditLog_RecordAction arac = new normeto.libs.AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0, null, normeto.libs.NORMETOAdmin.DataType.MedComp, normeto.libs.NORMETOAdmin.DataViewType.RecordsPage, normeto.libs.NORMETOAdmin.DataActionType.None, false, null, null, null);
								arac.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new[] { normeto.libs.NORMETOAdmin.SubDataType.FamilyHealthHistory });
								wrapper = new AuditLog_RecordAction.AddWrapper(arac);
							}
							// The stored family history string is used when present; otherwise the
							// history is rebuilt from the patient and this one record.
							if (famHistStr != null) {
								FamilyHistory fh = new FamilyHistory(famHistStr);
								FamilyHistory.PopulateListView(acctid, readOnly, readOnlyNum, (ListView)c, fh, wrapper);
							} else {
								FamilyHistory fh = new FamilyHistory(pat, new MedComp[] { mc });
								FamilyHistory.PopulateListView(acctid, readOnly, readOnlyNum, (ListView)c, fh, wrapper);
							}
						} else if (field.type == Field.FieldType.scriptlist)
							orderWrapper.populateMedicationListView((ListView)c, acctid, true);
						else if (field.type == Field.FieldType.drugallergy)
							drugallergyWrapper.populateListView((ListView)c, acctid);
						else if (field.type == Field.FieldType.problemlist)
							problemWrapper.populateListView((ListView)c, acctid, true);
					}
				} else if (c is Callaren.CodeUserCtrl)
					c.Text = xml.getStrFromXML(fid.ToString());
			}

		}

		/// <summary>
		/// For each field id in xml, finds a list text box named chars, then "_", then the id (e.g.
		/// "rx_7"), inside c and appends the date and value as one old-data line. A null xml adds
		/// nothing.
		/// </summary>
		private void addTextValuesToRXNewPage(Control c, string xml, string date, string chars) {
			if (xml != null) {
				int[] old_ff = MedComp.getIntsFromXML(xml);
				for (int j = 0; j < old_ff.Length; j++) {
					NORMETOListTextBox txt = (NORMETOListTextBox)MedComp.findItem(chars + '_' + old_ff[j].ToString(), c);
					if (txt != null) {
						txt.old_data.Add(date + ' ' + xml.getStrFromXML(old_ff[j].ToString()));
					}
				}
			}
		}

		/// <summary>
		/// Swaps tab index with index + upOrDown, e.g. index 2 and upOrDown 1 turns tab 2 into 3
		/// and tab 3 into 2. Values other than -1 and 1 do nothing.
		/// </summary>
		private void adjustRecForProc(int index, int upOrDown) {
			if (-1 == upOrDown || 1 == upOrDown) {
				List<RecForProc> recForProcs = getRecForProcs();
				for (int i = 0; i < recForProcs.Count; i++) {
					RecForProc rfp = recForProcs[i];
					for (int j = 0; j < rfp.cats.Length; j++) {
						for (int k = 0; k < rfp.cats[j].pairs.Length; k++) {
							if (rfp.cats[j].pairs[k].tab == index) {
								// rfp_changed is raised only when a RecForProc pair moves; the
								// page swap below sets no flag.
								rfp_changed = true;
								rfp.cats[j].pairs[k].tab = index + upOrDown;
							} else if (rfp.cats[j].pairs[k].tab == (index + upOrDown)) {
								rfp_changed = true;
								rfp.cats[j].pairs[k].tab = index;
							}
						}
					}
				}

				// Page numbers are swapped the same way, so pages keep pointing at the tabs they
				// held before the move.
				for (int i = 0; i < pages.Length; i++) {
					if (pages[i].page == index) {
						pages[i].page = index + upOrDown;
					} else if (pages[i].page == index + upOrDown) {
						pages[i].page = index;
					}
				}
			}
		}
	}
}
