/*
 * Fills the record page's controls from incoming values and keeps related state in step.
 * Contact-lens values are routed by their description to radio buttons, a lens text box or the
 * per-tab editing XML. Generic values go through setField, which imports machine files and images
 * or writes into text boxes, combo lists, check boxes and numeric fields by field id and line.
 * Earlier visits' lens and spectacle results are copied into history list boxes. Several setters
 * mark the first present entry of names for saving, and SP edits re-run matching clinical decision
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.renlato;
using System.Xml.Linq;
using System.Xml;

namespace Insight3 {
	public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage {
		// put things into the a textbox
		private void setCLVal2(string desc, string mrString) {
			// A null description is ignored; the description is then upper-cased and trimmed, so
			// every later comparison on desc uses upper-case constants.
			if (desc == null) return;

			desc = desc.ToUpper().Trim();
			// A cylinder or add value can arrive without the RX button being pressed, so the lens
			// sub-type is chosen here. With no cylinder or add shown or sent, sub-type 2 is left
			// as it is.
			if (desc.Contains("CYLINDER") || desc.Contains("ADD")) { //rx without the RX button
				int index = getCLRadioButton1();
				if (index == 0) {
					int index2 = getCLRadioButton2();

					// Each flag is true when this call brings a non-empty value for that part, or
					// when that part is already visible. Cylinder alone selects sub-type 1, add
					// alone selects 2, and both select 4.
					bool addVisible = ((desc.Contains("ADD") && !mrString.Equals("")) || getCLAddVisible());
					bool cylVisible = ((desc.Contains("CYLINDER") && !mrString.Equals("")) || getCLCylVisible());

					if (cylVisible && !addVisible) {
						setCLRadioButton2(1);
					} else if (!cylVisible && addVisible) {
						setCLRadioButton2(2);
					} else if (cylVisible && addVisible) {
						setCLRadioButton2(4);
					}
				}
			}

			CLTransferField newfield = new normeto.libs.CLTransferField(desc, mrString);
			// When the value targets the tab already shown, the on-screen entries are saved into
			// the editing XML first, so the later update starts from current data.
			if (tcCL.SelectedIndex == newfield.page - 1) { //about to change the tab page while typing, so save the rx before the change
				saveEditCLRX(false);
			}

			// Only the first entry of names with pres set is flagged for saving.
			for (int i = 0; i < names.Length; i++) {
				if (names[i].pres) {
					names[i].save = true;
					break;
				}
			}
			// Tab pages are stored as CL0, CL1 and so on, one less than the field's page number;
			// page 2, for example, reads CL1.
			String editXML = CNIcomponent.getStrFromXML(editCLxml, "CL" + (newfield.page - 1));
			if (editXML == null) { //null when there is no MR Xml for this visit so make it an empty string
				editXML = "";
			}
			// CLRX2 and CLRX3 prefixes pick tab index 1 or 2, then become plain CLRX so the checks
			// below treat them alike.
			if (desc.StartsWith("CLRX2")) { // set the CLRX2 choices
				tcCL.SelectedIndex = 1;
				desc = desc.Replace("CLRX2", "CLRX");
			} else if (desc.StartsWith("CLRX3")) {
				tcCL.SelectedIndex = 2;
				desc = desc.Replace("CLRX3", "CLRX");
			}
			// CLRX 0 goes straight into the cl_0 box, since it has no page in the lens tab
			// control.
			if (desc.Equals("CLRX 0")) { // check if it is CLRX 0 as this is not a tabpage in tab control1
				(MedComp.findItem("cl_0", gbCLrx)).Text = mrString;
			} else if (desc.Equals("CLRX T")) { // setting the Type button
				// Type accepts a digit or a word, with words matched case-insensitively: "Soft"
				// and "2" both check radioButton2. An unmatched value changes no button.
				if (string.Equals(mrString, "1") || string.Equals(mrString, "disp", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "disposable", StringComparison.OrdinalIgnoreCase)) {
					radioButton1.Checked = true;
				} else if (string.Equals(mrString, "2") || string.Equals(mrString, "soft", StringComparison.OrdinalIgnoreCase)) {
					radioButton2.Checked = true;
				} else if (string.Equals(mrString, "3") || string.Equals(mrString, "rigid", StringComparison.OrdinalIgnoreCase)) {
					radioButton3.Checked = true;
				} else if (string.Equals(mrString, "4") || string.Equals(mrString, "ortho-k", StringComparison.OrdinalIgnoreCase)) radioButton4.Checked = true;
			} else if (string.Equals(desc, "CLRX T2")) { // setting the Type 2 button
				// The second type uses the same scheme with digits 1 to 6; "scleral" selects the
				// same button as bifocal.
				if (string.Equals(mrString, "1") || string.Equals(mrString, "sphere", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "sph", StringComparison.OrdinalIgnoreCase)) {
					clrxRadioSph.Checked = true;
				} else if (string.Equals(mrString, "2") || string.Equals(mrString, "toric", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "tor", StringComparison.OrdinalIgnoreCase)) {
					clrxRadioToric.Checked = true;
				} else if (string.Equals(mrString, "3") || string.Equals(mrString, "bifocal", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "bi", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "scleral", StringComparison.OrdinalIgnoreCase)) {
					clrxRadioBi.Checked = true;
				} else if (string.Equals(mrString, "4") || string.Equals(mrString, "multifocal", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "multi", StringComparison.OrdinalIgnoreCase)) {
					clrxRadioMulti.Checked = true;
				} else if (string.Equals(mrString, "5") || string.Equals(mrString, "multifocaltoric", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "multitoric", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "multi-toric", StringComparison.OrdinalIgnoreCase)) {
					clrxRadioMultiToric.Checked = true;
				} else if (string.Equals(mrString, "6") || string.Equals(mrString, "gasperm", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "gas-perm", StringComparison.OrdinalIgnoreCase) || string.Equals(mrString, "gas perm", StringComparison.OrdinalIgnoreCase)) clrxGasPerm.Checked = true;
			} else {
				// All other descriptions rewrite this tab's XML and store it back in editCLxml
				// before the tab is shown.
				String updateds = updateCLRX(editXML, newfield); //for the rest of the fields - simple cases
				//// update Editing XML
				editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + (newfield.page - 1), updateds);
				if (!useCrystalRX.Checked) {
					useCrystalRX.Checked = true;
				}
				// Changing SelectedIndex normally runs the tab-change handling; when currentCLtab
				// still differs afterward, the page is redrawn here so the new XML is not drawn
				// onto a stale page.
				if (tcCL.SelectedIndex != (newfield.page - 1)) {
					tcCL.SelectedIndex = (newfield.page - 1);
					if (currentCLtab != (newfield.page - 1)) {//if the tab is ready to be changed.
						reDrawCL(null, null);
					}
				}
				displayCL(updateds, true);
			}
		}//setCLVal2

		private void setDaigCode(normeto.libs.DiagCode dc, int num) {
			// settingDiag makes nested calls return at once while setField runs, which may fire
			// handlers that call back here.
			if (settingDiag) return;
			settingDiag = true;
			for (int j = 0; j < fields.Length; j++) {
				if (fields[j].type.Equals(Field.FieldType.Diag) && fields[j].link == num) {
					if (fields[j].link_row == 0) {
						setField(fields[j].fid, 0, true, dc.code);
					} else {
						setField(fields[j].fid, 0, true, dc.diag);
					}
				}
			}
			settingDiag = false;
		}

		/// <summary>
		/// Shows the visit's provider in providerCmbBx; 0 and -1 both mean no doctor.
		/// </summary>
		private void setDoctor(int empid) {
			if (empid == 0 || empid == -1) {
				// The placeholder is inserted only when the first item is an Employee, so repeated
				// calls do not stack copies of it.
				if (providerCmbBx.Items.Count == 0) {
					providerCmbBx.Items.Add("No Doctor Assigned");
				} else if (providerCmbBx.Items[0] is Employee) {
					providerCmbBx.Items.Insert(0, "No Doctor Assigned");
				}
				providerCmbBx.SelectedIndex = 0;
				providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
				return;
			} else {
				bool providerFoundInList = false;
				// Selects the first Employee item whose empid matches; an error on one item is
				// logged and the search goes on.
				for (int i = 0; i < providerCmbBx.Items.Count; i++) {
					try {
						if (providerCmbBx.Items[i] is Employee) {
							if (empid == ((Employee)providerCmbBx.Items[i]).empid) {
								providerFoundInList = true;
								providerCmbBx.SelectedIndex = i;
								providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
								return;
							}
						}
					} catch (Exception ex) {
						Logger.WriteError(ex);
					}
				}

				// For a visit not dated today, a provider missing from the list is loaded and
				// added when it has a first name, then selected.
				if (editDate != null) {
					if (!providerFoundInList && editDate.Value.Date != DateTime.Today) {
						Employee emp = admin.getEmployee(empid);
						if (emp != null && emp.first != null)
							providerCmbBx.Items.Add(emp);
						providerCmbBx.SelectedItem = emp;
						return;
					}
				}
				// Otherwise, when onTop is false, the name is shown as free text by switching to
				// the editable DropDown style, without adding an item.
				if (!onTop) {
					Employee tempEmp = admin.getEmployee(empid);
					if (tempEmp != null && tempEmp.first != null) {
						providerCmbBx.DropDownStyle = ComboBoxStyle.DropDown;
						providerCmbBx.Text = tempEmp.ToString();
						return;
					}
				}

			}
			// Fallback when no case above returned: a list-only box set to its first item, if it
			// has any.
			providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
			if (providerCmbBx.Items.Count > 0)
				providerCmbBx.SelectedIndex = 0;
		}

		/// <summary>
		/// set multiple drug fields to read only or not.
		/// </summary>
		/// <param name="drugNum">drug to set</param>
		/// <param name="readOnly">set to read only or not</param>
		private void setDrugReadOnly(int drugNum, bool readOnly) {
			// Each drug uses three consecutive field ids, starting at 43 and spaced by 5 per drug;
			// drugNum 2, for example, covers 53, 54 and 55.
			if (getComp().useNewDrugRX) {
				((TextBox)findControl(43 + drugNum * 5, 0, null, tp_drug, null)).ReadOnly = readOnly;
				((TextBox)findControl(44 + drugNum * 5, 0, null, tp_drug, null)).ReadOnly = readOnly;
				((TextBox)findControl(45 + drugNum * 5, 0, null, tp_drug, null)).ReadOnly = readOnly;
			}
		}

		/// <summary>
		/// Short form of setField: appendAlways is false and appendComma is true.
		/// </summary>
		private void setField(int link, int link_row, bool replace, string data) {
			setField(link, link_row, replace, data, false, true);
		}

		/// <summary>
		/// Returns the text after the last dot, so "scan.v2.pdf" gives "pdf"; a null or empty name,
		/// or one with no dot, gives "NA".
		/// </summary>
		private string getExt(string filename) {
			if (string.IsNullOrEmpty(filename) || !filename.Contains(".")) return "NA";
			return filename.Substring(filename.LastIndexOf('.') + 1);
		}

		/// <summary>
		/// Under the RenlaTo version, paths containing DigitalOptometrics are read while
		/// impersonating the stored account, which is disposed after the read. When the login
		/// fails, a message is shown and the file is read without impersonation.
		/// </summary>
		private byte[] getByteData(string filename) {
			if (CrystalGUI.currentVersion == CrystalGUI.Version.RenlaTo && filename.Contains("DigitalOptometrics")) {
				using (UserImpersonation user = new UserImpersonation(vwUser, vwDomain, vwPass)) {
					if (user.ImpersonateValidUser()) {
						return normeto.libs.File.getBytesFromFile(filename, true);
					} else {
						MessageBox.Show("User Failed to Authenticate");
					}
				}
			}
			return normeto.libs.File.getBytesFromFile(filename, true);
		}

		/// <summary>
		/// Central setter for a field id. The two import ids create stored files from a machine
		/// path; other ids write data into the field's control on its default page. link_row -1
		/// targets the whole text or the first line; replace overwrites instead of appending. Any
		/// error is shown in a message box together with the arguments.
		/// </summary>
		private void setField(int link, int link_row, bool replace, string data, bool appendAlways, bool appendComma) {
			try {
				// An import field's data is a file name. A name without a slash is taken relative
				// to machinefolder, and the description starts with the extension, for example
				// "pdf - Imported From Machine".
				if (link == ImportToFileID) {
					if (string.IsNullOrEmpty(data)) return;
					DateTime? now = DateTime.Now;
					normeto.libs.File newFile = new normeto.libs.File(0,0,acctid, 0, "", getExt(data) + " - Imported From Machine", now, string.Empty,0,null);
					if (data.Contains("/") || data.Contains("\\"))
						newFile.filePath = data;
					else
						newFile.filePath = machinefolder + "/" + data;
					newFile.filename = data;
					newFile.data = getByteData(data);
					admin.createOtherFile(newFile, false);
					return;
				} else if (link == ImportToPicID) {
					if (string.IsNullOrEmpty(data)) return;
					DateTime? t = DateTime.Now;
					normeto.libs.File newFile = new normeto.libs.File(0,0,acctid,0,"",NORMETOAdmin.displayDate(t) + " - Imported From Machine",t, string.Empty, 0, null);
					if (data.Contains("/") || data.Contains("\\")) {
						newFile.filePath = data;
						newFile.filename = data;
					} else {
						newFile.filePath = machinefolder + "/" + data;
						newFile.filename = machinefolder + "/" + data;
					}
					newFile.data = getByteData(data);
					admin.createMedRecImage(newFile);
					return;
				}
				Field temp = getField(fields, link);
				if (temp != null) {
					int page = temp.default_page;
					// A default_page of -1 means the field has no control to fill.
					if (page != -1) {
						if (data == null) {
							data = "";
						}
						Control ctrl;
						if (temp.type == Field.FieldType.INSIMAGE) {
							try {
								Control cont = findControl(temp.fid, temp.default_page, null, null, null);
								if (cont == null || !(cont is CNIPictureBox)) {
									return;
								}
								// An image path without a drive colon is relative: it is taken
								// from the ImportFolder ini value, or rootDir\temp when that is
								// unset.
								if (!data.Contains(":")) {
									string folderPath = NORMETOAdmin.rootDir + "\\temp";
									String tempFolder = NORMETOAdmin.getIniValue("ImportFolder");
									if (tempFolder != null) {
										folderPath = tempFolder;
									}
									data = folderPath + "\\" + data;
								}
								// For an existing file, an image record is created and linked to
								// the picture box. It is shown resized with a Display audit entry,
								// and the box text holds the new fid.
								if (System.IO.File.Exists(data)) {
									DateTime? now = DateTime.Now;
									normeto.libs.File newFile = new normeto.libs.File(0,0,acctid,0,NORMETOAdmin.displayDate(now) + " - Imported From Machine","",now, string.Empty, 0, null);
									newFile.filename = data;
									admin.createMedRecImage(newFile);
									CNIPictureBox picBox = (CNIPictureBox)cont;
									picBox.setImg(newFile.fid, newFile.table);
									AuditLog_RecordAction.AddWrapper wrapper = null;
									picBox.Image = Utilities.resizeImage(getImage(newFile.fid, out wrapper), picBox.Size);
									AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.Display, "Displaying", null);
									picBox.Text = newFile.fid.ToString();
									((CNIPictureBox)cont).Image = Image.FromFile(data);
								}
							} catch (Exception) {
							}
							return;
						}


						ctrl = findControl(link, page, null, null, null);
						// Negative field ids belong to the tp_arra tab, whose names entry is
						// flagged for saving.
						if (link < 0) {
							names[tabControl1.TabPages.IndexOf(tp_arra)].save = true;
						}
						if (ctrl != null) {
							// field_data_enter keeps the control's text from before this change.
							field_data_enter = ctrl.Text;
							if (temp.type == normeto.libs.Field.FieldType.COMBOBOX) {
								if (link_row == -1) link_row = 0;

								// f9s holds the selectable values, one row per link_row; a missing
								// row leaves the control unchanged.
								object[][] dropData = ((normeto.libs.NORMETOListTextBox)ctrl).f9s;
								if (dropData == null || dropData.Length <= link_row) return;

								// Multi-select values are split on " | " for selectable-item lists
								// and ", " otherwise. Each part is matched case-insensitively and
								// rejoined in the list's own spelling; unmatched parts are
								// dropped, so "soft, XYZ" against ["Soft"] gives "Soft".
								if (((normeto.libs.NORMETOListTextBox)ctrl).MultiSelect) {
									bool itemIsSItem = ((normeto.libs.NORMETOListTextBox)ctrl).isSelectableItem();
									string[] vals = new string[0];
									if (itemIsSItem)
										vals = data.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
									else
										vals = data.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
									StringBuilder ssb = new StringBuilder();

									for (int l = 0; l < vals.Length; l++) {
										for (int m = 0; m < dropData[link_row].Length; m++) {
											if (dropData[link_row][m] is string && ((string)dropData[link_row][m]).ToLower().Equals(vals[l].ToLower())) {
												if (ssb.Length != 0)
													if (itemIsSItem)
														ssb.Append(" | ");
													else
														ssb.Append(", ");
												ssb.Append(dropData[link_row][m].ToString());
												break;
											}
										}
									}
									// With appendAlways, an empty match result changes nothing,
									// and matches are appended only when the control already has
									// text; otherwise the result replaces the text.
									if (appendAlways) {
										if (ssb.Length == 0) return;
										if (!string.IsNullOrEmpty(ctrl.Text))
											ctrl.Text = ctrl.Text + (itemIsSItem ? " | " : ", ") + ssb.ToString();
									} else
										ctrl.Text = ssb.ToString();
								} else {
									// Single-select takes the first case-insensitive match, or
									// clears the text when none matches.
									string res = string.Empty;
									for (int i = 0; i < dropData[link_row].Length; i++) {
										if (dropData[link_row][i] is string && ((string)dropData[link_row][i]).ToLower().Equals(data.ToLower())) {
											res = dropData[link_row][i].ToString();
											break;
										}
									}
									ctrl.Text = res;
								}
							} else if (ctrl is normeto.libs.NORMETOTextBox) {
								string old_data = ctrl.Text;
								if (link_row == -1) {//set value in first line
									if (replace)
										ctrl.Text = data;
									else
										ctrl.Text = ctrl.Text + " " + data;
								} else if (string.Equals(old_data, "")) {//first value
									StringBuilder sb = new StringBuilder();
									for (int i = 0; i < link_row; i++) {
										sb.Append("\r\n");
									}
									sb.Append(data);
									ctrl.Text = sb.ToString();
								} else if (!data.Equals("") && !appendAlways && old_data.IndexOf(data) != -1 && !replace || //data to set is in there already and append always is not on
										 replace && old_data.Equals(data)) { //if its in the box already and replacing it would be the same so do nothing

								} else {
									NORMETOTextBox box = (NORMETOTextBox)ctrl;
									string[] lines = box.Lines;
									if (lines.Length < link_row + 1) {//if the line to set is not there
										int count = link_row + 1;
										string[] newlines = new string[count];//create a new string and copy the old to it.
										for (int z = 0; z < link_row + 1; z++) {
											newlines[z] = "";
										}
										Array.Copy(lines, 0, newlines, 0, lines.Length);
										lines = newlines;
									}
									if (string.Equals(lines[link_row], "")) {
										lines[link_row] = data;
									} else if (replace) {
										lines[link_row] = data;
									} else if ((appendAlways || lines[link_row].ToLower().IndexOf(data.ToLower()) == -1)) {
										if (appendComma)
											lines[link_row] = lines[link_row] + ", " + data;
										else
											lines[link_row] = lines[link_row] + " " + data;
									}
									box.Lines = lines;
								}

							} else if (ctrl is CheckBox) {
								((CheckBox)ctrl).Checked = string.Equals("1", data) || string.Equals("X", data)
											|| string.Equals("YES", data) || string.Equals("True", data);
							} else if (ctrl is NumericUpDown) {
								try {
									ctrl.Text = data;
								} catch (Exception ex) {
									Logger.WriteError(ex);
									MessageBox.Show("Bad Number:" + data);
								}
							} else {
								ctrl.Text = data;
							}
							// After any write, linked fields are updated, and clinical help rules
							// registered for this id are run against the control.
							fieldLinkData(ctrl, null);
							if (ClinicalHelpMC != null && ClinicalHelpMC.ContainsKey(link))
								clinicalD_TextChanged(ctrl, null, ClinicalHelpMC[link]);
						}
					}
				}

			} catch (Exception e) {
				MessageBox.Show(link + " " + link_row + " " + replace + " " + data + " " + appendAlways + " " + e.Message);
			}
		}

		/// <summary>
		/// Applies status to the control by its type, then returns MedComp.setStatus's result. The
		/// result is 0 when the tab index is out of range, the control is missing, or an error is
		/// logged.
		/// </summary>
		private short setFieldStatus(Pair p, short status) {
			try {
				if (p.tab < tabControl1.TabCount) {
					Control c = findControl(p.fid, p.tab, null, null, null);
					if (c != null) {
						if (c is normeto.libs.NORMETOTextBox) {
							((normeto.libs.NORMETOTextBox)c).setStatus(status);
						} else if (c is normeto.libs.NORMETONumericUpDown) {
							((normeto.libs.NORMETONumericUpDown)c).status = status;
						} else if (c is normeto.libs.NORMETOCheckBox) {
							((normeto.libs.NORMETOCheckBox)c).status = status;
						}
						return MedComp.setStatus(c, status);
					}
				}
			} catch (Exception e) {
				Logger.WriteError(e);
			}
			return 0;
		}

		/// <summary>
		/// Replaces the whole value: link_row -1 with replace true.
		/// </summary>
		private void setFieldVal(int fid, string val) {
			setField(fid, -1, true, val);
		}

		/// <summary>
		/// Only the chosen button is enabled and checked: 0 maps to radioButton9, 1 to 8, 2 to 7
		/// and 3 to 5. Any other number leaves all four disabled.
		/// </summary>
		private void setoldCLRadioButton1(int num) {
			radioButton5.Enabled = false;
			radioButton9.Enabled = false;
			radioButton8.Enabled = false;
			radioButton7.Enabled = false;
			if (num == 0) {
				radioButton9.Enabled = true;
				radioButton9.Checked = true;
			} else if (num == 1) {
				radioButton8.Enabled = true;
				radioButton8.Checked = true;
			} else if (num == 2) {
				radioButton7.Enabled = true;
				radioButton7.Checked = true;
			} else if (num == 3) {
				radioButton5.Enabled = true;
				radioButton5.Checked = true;
			}
		}

		/// <summary>
		/// Same scheme for the six old lens sub-types, 0 to 5 in the order disabled above.
		/// </summary>
		private void setoldCLRadioButton2(int num) {
			oldclrxSph.Enabled = false;
			oldclrxToric.Enabled = false;
			oldclrxBi.Enabled = false;
			oldclrxMulti.Enabled = false;
			oldclrxMultiToric.Enabled = false;
			oldclrxGasPerm.Enabled = false;
			if (num == 0) {
				oldclrxSph.Enabled = true;
				oldclrxSph.Checked = true;
			} else if (num == 1) {
				oldclrxToric.Enabled = true;
				oldclrxToric.Checked = true;
			} else if (num == 2) {
				oldclrxBi.Enabled = true;
				oldclrxBi.Checked = true;
			} else if (num == 3) {
				oldclrxMulti.Enabled = true;
				oldclrxMulti.Checked = true;
			} else if (num == 4) {
				oldclrxMultiToric.Enabled = true;
				oldclrxMultiToric.Checked = true;
			} else if (num == 5) {
				oldclrxGasPerm.Enabled = true;
				oldclrxGasPerm.Checked = true;
			}
		}

		/// <summary>
		/// Fills the clod, clos, spod and spos list boxes from compsRX and does nothing when
		/// read-only or compsRX is null or empty. Each group clears its history, then walks compsRX
		/// in order. The first visit with a result sets the box text, later ones are added to
		/// old_data, and "NONE" is shown when none has a result.
		/// </summary>
		private void setOldCLsSPs() {
			if (readOnly || !CNIArray.NotNullOrEmpty(compsRX))
				return;
			if (compsRX.Length != 0) {
				if (clod != null) {
					for (int j = 0; j < clod.Count; j++) {
						((NORMETOListTextBox)clod[j]).old_data.Clear();
					}
					string cld = null;
					bool found = false;
					for (int i = 0; i < compsRX.Length; i++) {
						// The CL groups skip visits started today. For each remaining visit, pages
						// CL0 to CL3 are tried and only the first page that gives a result counts.
						if (compsRX[i].startDateTime != DateTime.Today) {
							string visitDate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
							string cl = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL");
							if (cl != null && !string.Equals(cl, "")) {
								string xml = null;
								for (int j = 0; j < 4; j++) {
									xml = CNIcomponent.getStrFromXML(cl, "CL" + j);
									if (xml != null && !string.Equals(xml, "")) {

										// findcl gets 1 for the clod boxes and 2 for the clos
										// boxes below.
										cld = findcl(xml, 1, visitDate);
										if (cld != null) {
											if (found) {
												for (int k = 0; k < clod.Count; k++) {
													((NORMETOListTextBox)clod[k]).old_data.Add(cld);
												}
											} else {
												for (int k = 0; k < clod.Count; k++) {
													clod[k].Text = cld;
												}
												found = true;
											}
											break;
										}
									}
								}
							}

						}
					}
					if (!found) {
						for (int k = 0; k < clod.Count; k++) {
							clod[k].Text = "NONE";
						}
					}
				}
				if (clos != null) {
					for (int j = 0; j < clos.Count; j++) {
						((NORMETOListTextBox)clos[j]).old_data.Clear();
					}
					string clos1 = null;
					bool foundc = false;
					for (int i = 0; i < compsRX.Length; i++) {
						if (compsRX[i].startDateTime != DateTime.Today) {
							string cl = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL");
							if (cl != null && !string.Equals(cl, "")) {
								string xml = null;
								string visitDate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
								for (int j = 0; j < 4; j++) {
									xml = CNIcomponent.getStrFromXML(cl, "CL" + j);
									if (xml != null && !string.Equals(xml, "")) {
										clos1 = findcl(xml, 2, visitDate);
										if (clos1 != null) {
											if (foundc) {
												for (int k = 0; k < clos.Count; k++) {
													((NORMETOListTextBox)clos[k]).old_data.Add(clos1);
												}
											} else {
												for (int k = 0; k < clos.Count; k++) {
													clos[k].Text = clos1;
												}
												foundc = true;
											}
											break;
										}
									}
								}
							}

						}
					}
					if (!foundc) {
						for (int k = 0; k < clos.Count; k++) {
							clos[k].Text = "NONE";
						}
					}
				}
				if (spod != null) {
					for (int j = 0; j < spod.Count; j++) {
						((NORMETOListTextBox)spod[j]).old_data.Clear();
					}
					string spd = null;
					bool foundd = false;
					for (int i = 0; i < compsRX.Length; i++) {
						// The SP groups use only today's visits. Here the raw start value must
						// equal today at midnight, while the spos group compares only the date
						// part.
						if (compsRX[i].startDateTime == DateTime.Today) {
							string sp = CNIcomponent.getStrFromXML(compsRX[i].xml, "SP");
							if (sp != null && !string.Equals(sp, "")) {
								string xml = null;
								string visitDate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
								for (int j = 0; j < 4; j++) {
									xml = CNIcomponent.getStrFromXML(sp, "SP" + j);
									if (xml != null && !string.Equals(xml, "")) {
										// findsp gets 0 for the spod boxes and 1 for the spos
										// boxes.
										spd = findsp(xml, 0, visitDate);
										if (spd != null) {
											if (foundd) {
												for (int k = 0; k < spod.Count; k++) {
													((NORMETOListTextBox)spod[k]).old_data.Add(spd);
												}
											} else {
												for (int k = 0; k < spod.Count; k++) {
													spod[k].Text = spd;
												}
												foundd = true;
											}
											break;
										}
									}
								}
							}

						}
					}
					if (!foundd) {
						for (int k = 0; k < spod.Count; k++) {
							spod[k].Text = "NONE";
						}
					}
				}
				if (spos != null) {
					for (int j = 0; j < spos.Count; j++) {
						((NORMETOListTextBox)spos[j]).old_data.Clear();
					}
					string spo = null;
					bool foundd = false;
					for (int i = 0; i < compsRX.Length; i++) {
						DateTime compDate = new DateTime(compsRX[i].startDateTime.Value.Year, compsRX[i].startDateTime.Value.Month, compsRX[i].startDateTime.Value.Day, 0, 0, 0);
						if (compDate.Equals(DateTime.Today)) {
							string sp = CNIcomponent.getStrFromXML(compsRX[i].xml, "SP");
							if (sp != null && !string.Equals(sp, "")) {
								string xml = null;
								string visitDate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
								for (int j = 0; j < 4; j++) {
									xml = CNIcomponent.getStrFromXML(sp, "SP" + j);
									if (xml != null && !string.Equals(xml, "")) {
										spo = findsp(xml, 1, visitDate);
										if (spo != null) {
											if (foundd) {
												for (int k = 0; k < spos.Count; k++) {
													((NORMETOListTextBox)spos[k]).old_data.Add(spo);
												}
											} else {
												for (int k = 0; k < spos.Count; k++) {
													spos[k].Text = spo;
												}
												foundd = true;
											}
											break;
										}
									}
								}
							}

						}
					}
					if (!foundd) {
						for (int k = 0; k < spos.Count; k++) {
							spos[k].Text = "NONE";
						}
					}
				}
			}
		}

		/// <summary>
		/// Selects the first RecForProc with this rfid; with no match the current selection stays.
		/// </summary>
		private void setProcedure(int rfid) {
			for (int i = 0; i < comboBox2.Items.Count; i++) {
				if (comboBox2.Items[i] is RecForProc && rfid == ((normeto.libs.RecForProc)comboBox2.Items[i]).rfid) {
					comboBox2.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Switches the lens tab, flags the first present names entry for saving, and writes text
		/// into the cl_ box numbered num, if that box exists.
		/// </summary>
		private void setTextCL(int num, int page, string text) {
			tcCL.SelectedIndex = page;

			for (int i = 0; i < names.Length; i++) {
				if (names[i].pres) {
					names[i].save = true;
					break;
				}
			}
			Control c = MedComp.findItem("cl_" + num, gbCLrx);
			if (c != null) {
				c.Text = text;
			}
		}

		/// <summary>
		/// Parses descriptions such as "SPRX2 7", which gives tab index 1 and box 7, or "SPRX 12",
		/// which gives tab 0 and box 12. A parse failure, including a description too short to
		/// index, is logged.
		/// </summary>
		private void setTextSP(String desc, String text) {
			if (desc.StartsWith("SPRX")) {
				try {
					int tabPage = 0;
					if (desc[4] == '1' || desc[4] == '2' || desc[4] == '3' || desc[4] == '4') {
						tabPage = Int32.Parse(desc[4] + "") - 1;
						desc = desc.Substring(5).Trim();
					} else {
						desc = desc.Substring(4).Trim();
					}
					int num = Int32.Parse(desc);
					// Numbers above 20 are left alone.
					if (num > 20) {//duplicates
					} else {
						setTextSP(num, tabPage, text);
					}
				} catch (Exception e) {
					Logger.WriteError(e);
				}
			}
		}

		private void setTextSP(int num, int index, string text) {
			// Before switching spectacle tabs, the current tab's entries are saved. The change
			// handler is run directly when currentSPtab was not updated by the switch.
			if (index != tcSP.SelectedIndex) {
				saveEditSPrx();
				tcSP.SelectedIndex = index;
				if (currentSPtab != index) {
					tcSP_SelectedIndexChanged(null, null);
				}
			}
			for (int i = 0; i < names.Length; i++) {
				if (names[i].pres) {
					names[i].save = true;
					break;
				}
			}
			Control c = MedComp.findItem("sp_" + num, gbSPrx);
			if (c != null) {
				c.Text = text;
				// After the text is set, the clinical decision rules watching this box are
				// checked, in the same way as when the user leaves the field.
				runSPLeaveEH(c);
			}
		}//setTextSP

		/// <summary>
		/// Collects active decisions that have a FIELDDATA criterion naming this control as "sp_"
		/// plus its number. A decision is added once for each matching criterion. The text-changed
		/// handler runs only when at least one decision matched.
		/// </summary>
		private void runSPLeaveEH(Control c) {
			if (cds == null)
				return;
			List<ClinicalDecision> hitCDs = new List<ClinicalDecision>();
			int i = 0;
			while (i < cds.Length) {
				if (!cds[i].active) {
					++i;
					continue;
				}
				Criteria[] filters = cds[i].getCriteria();
				for (int j = 0; j < filters.Length; j++)
					if (filters[j].type == Criteria.alertCriteria.FIELDDATA) {
						if (string.Equals("sp_" + (filters[j]).getFieldNumeric(), c.Name)) {
							hitCDs.Add(cds[i]);
						}
					}
				++i;
			}
			if (hitCDs.Count > 0)
				clinicalD_TextChanged(c, null, hitCDs);
		}
	 }
}
