/*
 * Derives summary ethnicity and race fields from granular code lists, auto-saves on a timer, and
 * copies edited contact lens and spectacle prescriptions back into their XML while keeping stored
 * ids. It also exports the selected tab as an HTML form, toggles preferences kept in ini values,
 * sends email, and writes billing and contact lens product values into page fields. The methods
 * share page state: the fields array, the names tab entries with their save and pres flags,
 * editCLxml and editSPxml with their current tab indexes, and the loaded components currMcrx and
 * compsRX. Prescription saving always resolves the component whose start date equals
 * getMedRecDate() before any ids are copied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Timers;

using normeto.opti.eyecarrot;
using normeto.audio.himsa;
using normeto.libs;
using CNI_Interface;

namespace Insight3
{
	public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage
	{
		/// <summary>
		/// Change handler for field -168. It splits that field's text box into granular codes, maps
		/// each to its linking code, looks each new linking code up once in the sorted ethnicity
		/// list, and writes the joined texts into field -30. Example: granular codes A, B and C
		/// linking to X, X and Y give "TextX | TextY".
		/// </summary>
		private void processEthnicityGranular(object sender, System.EventArgs e)
		{
			// While the page is loading, derived fields must keep the values read from the record,
			// so no linking is done.
			if (initialLoadingOfPageNoLinking)
			{
				return;
			}
			String eths = this.getFieldVal(-168);
			// An empty granular field returns early, which leaves field -30 unchanged rather than
			// clearing it.
			if (String.IsNullOrEmpty(eths))
			{
				return;
			}

			normeto.libs.Field f = getField(this.fields, -168);
			if (f == null)
			{
				return;
			}
			// getFieldBox must return a TextBox here, or the cast throws.
			String[] codes = normeto.opti.utilities.SelectableItem.getCodeArray((TextBox)this.getFieldBox(f));
			StringBuilder sb = new StringBuilder();
			List<String> theLinked = new List<string>();
			for (int i = 0; i < codes.Length; i++)
			{
				String sm = normeto.opti.utilities.SelectableItem.getLinkingFromGranular(codes[i]);
				if (!String.IsNullOrEmpty(sm))
				{
					// Several granular codes can share one linking code; its text is added only
					// once.
					if (theLinked.Contains(sm))
					{
						continue;
					}
					theLinked.Add(sm);
					// A code-only item with null text serves as the search key; CompareCode
					// matches it against the sorted list by code.
					normeto.opti.utilities.SelectableItem si = new normeto.opti.utilities.SelectableItem(sm, (string)null);
					normeto.opti.utilities.SelectableItem si_f = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(si, normeto.opti.utilities.SelectableItem.getEthnicityCodeSortedList(), normeto.opti.utilities.SelectableItem.CompareCode());
					// Linking codes with no match or with empty text are skipped, and the
					// separator goes only between appended texts.
					if(si_f != null && !String.IsNullOrEmpty(si_f.Text))
					{
						if(sb.Length > 0)
						{
							sb.Append(" | ");
						}
						sb.Append(si_f.Text);
					}
				}
			}
			// Field -30 is overwritten even when nothing matched, in which case it becomes an
			// empty string.
			this.setField(-30, 0, true, sb.ToString());
		}

		/// <summary>
		/// Same pattern as the ethnicity handler: the granular codes in field -153 are mapped to
		/// distinct linking codes, each code's text comes from the race array, and the " | " joined
		/// result goes to field -29.
		/// </summary>
		private void processRaceGranular(object sender, System.EventArgs e)
		{
			if (initialLoadingOfPageNoLinking)
			{
				return;
			}
			String race = this.getFieldVal(-153);
			if (String.IsNullOrEmpty(race))
			{
				return;
			}
			normeto.libs.Field fldRace = getField(this.fields, -153);
			if (fldRace == null)
			{
				return;
			}
			String[] codes = normeto.opti.utilities.SelectableItem.getCodeArray((TextBox)this.getFieldBox(fldRace));
			StringBuilder sb = new StringBuilder();
			List<String> theLinked = new List<string>();
			for (int i = 0; i < codes.Length; i++)
			{
				String sm = normeto.opti.utilities.SelectableItem.getLinkingFromGranular(codes[i]);
				if (!String.IsNullOrEmpty(sm))
				{
					if (theLinked.Contains(sm))
					{
						continue;
					}
					theLinked.Add(sm);
					String s = normeto.opti.utilities.SelectableItem.getText(normeto.opti.utilities.SelectableItem.getRaceArr(), sm);
					if (!String.IsNullOrEmpty(s))
					{
						if (sb.Length > 0)
						{
							sb.Append(" | ");
						}
						sb.Append(s);
					}
				}
			}
			this.setField(-29, 0, true, sb.ToString());
		}

		/// <summary>
		/// Timer handler. The timer is stopped first so another tick cannot start a second save
		/// while secretSave runs.
		/// </summary>
		private void saveAuto(object sender, EventArgs e)
		{
			this.everyMin.Stop();
			// In edit mode no save happens and the timer is left stopped.
			if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
			{ // can't be if rec is saved this way.
				this.secretSave(false);
				this.everyMin.Start();
			}
		}

		/// <summary>
		/// The sender is the list of saved tab names; each names entry gets save true only when its
		/// name is in the list, so entries not listed are reset to false.
		/// </summary>
		private void savedTabs2(object sender, EventArgs e)
		{
			List<string> savedtabs = (List<string>) sender;
			for (int i = 0; i< this.names.Length; i++)
			{
				this.names[i].save = savedtabs.Contains(this.names[i].name);
			}
		}

		/// <summary>
		/// Saves the selected CLRX RadioButtons to the xml, by utilizing Utilities3.saveEditCLRX 
		/// Makes sure the date is the same in XML to avoid overwriting a previous entry
		/// </summary>
		public void saveEditCLRX(bool ignoreAbbCheckBox)
		{
			// The prescriptions stored for this record date supply the ids that the edited
			// prescriptions must keep.
			List<normeto.libs.RX.ContactLensRX> originalCLRX_OBJ = null;
			// With a null date no stored component is looked up, so no ids are copied onto the
			// edited prescriptions.
			DateTime? medDate = getMedRecDate();   
			if (medDate != null)
			{
				normeto.libs.MedComp mc = null;
				if (currMcrx != null)
				{
					// The component the page is showing wins when its start date equals the record
					// date.
					if (normeto.libs.DateTimeHelpers.CompareDateNullable().Compare(currMcrx.StartDateTime, medDate) == 0)
					{
						mc = currMcrx;
					}
				}
				if (mc == null) 	// if the above didn't find a match because the rec date was changed but not saved
				{
					// Otherwise the first compsRX entry with the same start date is used.
					if (normeto.opti.utilities.CNIArray.NotNullOrEmpty(compsRX))
					{
						for (int i = 0; i < compsRX.Length; i++)
						{
							if (!(normeto.libs.DateTimeHelpers.CompareDateNullable().Compare(compsRX[i].StartDateTime, medDate) == 0))
							{
								continue;
							}
							mc = compsRX[i];
							break;
						}
					}
				}
				if (mc != null) originalCLRX_OBJ = mc.getContactLensRXes();
			}

			// Writes the radio button state and current tab into editCLxml; the flag passed is
			// true when any of the six format check boxes is checked.
			this.editCLxml = Utilities3.saveEditCLRX(this.editCLxml, this.getCLRadioButton1(), this.getCLRadioButton2(), this.gbCLrx, this.tcCL, this.currentCLtab, this.lastclindex1, this.lastclindex2, (((this.useABBConcise.Checked || this.useWIS.Checked) || this.useOGP.Checked) || this.useDiv.Checked) || this.useEdr.Checked || useCLX.Checked, ignoreAbbCheckBox);
			
			// An empty list makes the id-copy loop below run zero times.
			if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(originalCLRX_OBJ)) originalCLRX_OBJ = new List<normeto.libs.RX.ContactLensRX>();

			List<normeto.libs.RX.ContactLensRX> editedRXs = normeto.libs.MedComp.getContactLensRxList(this.editCLxml, medDate);
			
			if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(editedRXs))
			{
				// Ids are copied by position and only up to the shorter list. Example: 3 stored
				// and 2 edited prescriptions give edited 0 and 1 the ids of stored 0 and 1; the
				// third stored id is not used.
				for (int i = 0; i < originalCLRX_OBJ.Count && i < editedRXs.Count; i++)
				{
					normeto.libs.RX.ContactLensRX origRX = originalCLRX_OBJ[i];
					normeto.libs.RX.ContactLensRX editRX = editedRXs[i];
					editRX.Id = origRX.Id;
				}

				// The XML is rebuilt from the list so the copied ids are written into editCLxml.
				editCLxml = normeto.libs.MedComp.generateContactLensRxXml(editedRXs, editCLxml);
			}
			this.tcCL.Invalidate();
					
		}
		/// <summary>
		/// Event handler overload; it passes false for ignoreAbbCheckBox.
		/// </summary>
		public void saveEditCLRX(object sender, EventArgs e)
		{
			this.saveEditCLRX(false);
		}

		/// <summary>
		/// Saves the current spectacle tab into editSPxml. It finds the stored component for the
		/// record date just like the contact lens save, then carries its prescription ids over to
		/// the edited prescriptions.
		/// </summary>
		public void saveEditSPrx()
		{
			List<normeto.libs.RX.SpectacleRX> originalSPRX_OBJ = null;
			DateTime? medDate = getMedRecDate();
			if (medDate != null) 
			{
				normeto.libs.MedComp mc = null;
				if (currMcrx != null)
				{
					if (normeto.libs.DateTimeHelpers.CompareDateNullable().Compare(currMcrx.StartDateTime, medDate) == 0)
					{   // Use the one the rec page is currently showing.
						mc = currMcrx;
					}
				}
				if (mc == null)
				{
					if (normeto.opti.utilities.CNIArray.NotNullOrEmpty(compsRX)) 
					{
						for (int i = 0; i < compsRX.Length; i++)
						{
							if (!(normeto.libs.DateTimeHelpers.CompareDateNullable().Compare(compsRX[i].StartDateTime, medDate) == 0))
							{
								continue;
							}
							mc = compsRX[i];
							break;
						}
					}
				}
				if (mc != null) originalSPRX_OBJ = mc.getSpectacleRXes();
			}

			// The group box controls are serialized and stored under the key "SP" plus the current
			// tab index.
			string str = normeto.libs.MedComp.getMedComp(this.gbSPrx);
			this.editSPxml = normeto.libs.CNIcomponent.updateXML(this.editSPxml, "SP" + currentSPtab, str);
			for (int i = 0; i < this.tcSP.TabPages.Count; i++)
			{
				String tn = this.tcSP.TabPages[i].Text;
				// Only renamed tabs are stored: default titles "Spectacle Rx n" with n equal to
				// index plus one, empty titles and "PL Sun/CL" are skipped. Example: a tab at
				// index 1 titled "Reading" is stored under "tabName1", while one titled "Spectacle
				// Rx 2" is not.
				if (!tn.Equals("Spectacle Rx " + (i + 1)) && !tn.Equals("") && !tn.Equals("PL Sun/CL"))
				{
					this.editSPxml = normeto.libs.CNIcomponent.updateXML(this.editSPxml, "tabName" + i, this.tcSP.TabPages[i].Text);
				}
			}
			// Unlike the contact lens save, the XML is rebuilt only when stored prescriptions
			// exist for the date.
			if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(originalSPRX_OBJ))
			{
				List<normeto.libs.RX.SpectacleRX> editedRXs = normeto.libs.MedComp.getSpectacleRxListFromXml(this.editSPxml, medDate);
				if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(editedRXs))
				{
					for (int i = 0; i < originalSPRX_OBJ.Count && i < editedRXs.Count; i++)
					{
						normeto.libs.RX.SpectacleRX origRX = originalSPRX_OBJ[i];
						normeto.libs.RX.SpectacleRX editRX = editedRXs[i];
						editRX.Id = origRX.Id;
					}

					editSPxml = normeto.libs.MedComp.generateSpectacleRxXml(editedRXs, editSPxml);
				}
			}
			this.tcSP.Invalidate();
			
		}

		/// <summary>
		/// Writes the bytes to temp/filename relative to the process working directory, replacing
		/// any earlier file of that name.
		/// </summary>
		private void saveFile(string filename, byte[] bytes)
		{
			try
			{
				string dirName = "temp";
				// A plain file named "temp" would block creating the directory, so it is deleted
				// first.
				if (System.IO.File.Exists(dirName))
				{
					System.IO.File.Delete(dirName);
				}
				if (!System.IO.Directory.Exists(dirName))
				{
					System.IO.Directory.CreateDirectory(dirName);
				}
				if (System.IO.File.Exists(dirName + "/" + filename))
				{
					System.IO.File.Delete(dirName + "/" + filename);
				}
				System.IO.File.WriteAllBytes(dirName + "/" + filename, bytes);
			}
			catch (Exception e)
			{
				// Errors are logged and not rethrown, so the caller gets no signal that the write
				// failed.
				normeto.opti.utilities.Logger.WriteError(e);
				
			}
		}
		/// <summary>
		/// Uses dynamic Form creation to create a medical history of this page and prompts to save
		/// </summary>
		private void saveMedHis(object sender, EventArgs e)
		{
			// These local switches choose the layout: with useNewLine each labeled text box sits
			// in its own table, and with useJavascript off, list boxes become a select plus a
			// hidden text input driven by the inline script.
			bool useNewLine = true;
			bool useJavascript = false;
			SaveFileDialog dfd = new SaveFileDialog();
			dfd.CheckPathExists = true;
			dfd.DefaultExt = ".html";
			dfd.FileName = "medhis.html";
			dfd.Title = "Save Medical History File";
			if (DialogResult.OK.Equals(dfd.ShowDialog()))
			{
				TabPage tabPage = this.tabControl1.SelectedTab;
				if (tabPage != null)
				{
					StringBuilder ret = new StringBuilder();
					if (useJavascript)
					{
						ret.Append("<script language=\"javascript\" src=\"https://www.vendor-scripts.example/m-x.js\"></script>\r\n");
						ret.Append("<script language=\"javascript\" src=\"https://www.vendor-scripts.example/DcomboBox.js\"></script>\r\n");
					}
					// DropDownChanged hides a select when "Other" is picked and shows its sibling
					// input named name plus "txt"; DDTEXTChange strips that three-letter suffix,
					// adds the typed value as a new option, selects it and swaps the controls
					// back.
					ret.Append("    <SCRIPT LANGUAGE=\"JavaScript\">   \r\n");
					ret.Append(" function DropDownChanged(oDDL) {\r\n");
					ret.Append("var name = oDDL.name;  \r\n");
					ret.Append("if(oDDL.value=='Other')\r\n");
					ret.Append("{\r\n");
					ret.Append("oDDL.style.display= 'none';\r\n");
					ret.Append("var oTextbox = oDDL.form.elements[name+'txt'];\r\n");
					ret.Append("oTextbox.style.display = '';\r\n");
					ret.Append("oTextbox.focus();\r\n");
					ret.Append("}\r\n");
					ret.Append("}\r\n");

					ret.Append("function DDTEXTChange(oTextbox){\r\n");
					ret.Append("var name = oTextbox.name.substring(0,oTextbox.name.length-3); \r\n");
					ret.Append("var oDDL = oTextbox.form.elements[name];\r\n");
					ret.Append("var option = document.createElement(\"option\");\r\n");
					ret.Append("option.text = oTextbox.value;\r\n");
					ret.Append("option.value = oTextbox.value;\r\n");
					ret.Append("oDDL.appendChild(option);\r\n");
					ret.Append("oDDL.selectedIndex =oDDL.options.length-1;\r\n");
					ret.Append("oDDL.style.display = '';\r\n");
					ret.Append("oTextbox.style.display= 'none';\r\n");
					ret.Append("}\r\n");
					ret.Append("</SCRIPT>\r\n");

					// Controls are walked in tab order, starting from the tab page itself.
					Control control = tabPage.GetNextControl(tabPage, true);
					// The tab name is taken from names by the selected index, so names must line
					// up with the tab pages.
					ret.Append("<input type=\"hidden\" name=\"med_tab\"  value=\"" + this.names[this.tabControl1.SelectedIndex].name + "\">");
					int ycoord = 0;
					while (control != null)
					{
						// Controls on the same Y coordinate are separated by four spaces; a new Y
						// starts a new row.
						int thisycoord = control.Location.Y;
						if (ycoord == thisycoord)
						{
							ret.Append("    ");
						}
						else
						{
							if (!useNewLine)
							{
								ret.Append("<BR>\r\n");
							}
							ycoord = thisycoord;
						}
						if (control is TextBox)
						{
							// if the next control is a label, this will expect the label controll to have
							// proper alignment and it will create a table on this basis
							Control labelControl = tabPage.GetNextControl(control, true);
							bool gotLabel = false;
							if (labelControl != null && labelControl is Label)
							{
								gotLabel = true;
								if (useNewLine)
								{
									ret.Append("<table><tr><td>\r\n");
								}
								ret.Append(labelControl.Text);
								if (useNewLine)
								{
									ret.Append("</td></tr><tr><td>\r\n");
								}
							}

							// Rows are estimated at 20 pixels each: a height from 20 to 39 gives
							// one line and a single-line input, while a height of 60 gives a
							// three-row textarea.
							int minlines = ((TextBox)control).Height / 20;
							if (minlines == 1)
							{
								string[][] theItems = null;
								// The first row of f9s, when it is a jagged string array, supplies
								// the drop-down choices.
								if (control is NORMETOListTextBox)
								{
									if (((NORMETOListTextBox)control).f9s is string[][])
									{
										theItems = (string[][])((NORMETOListTextBox)control).f9s;
									}
								}

								if (theItems == null || theItems.Length == 0 || theItems[0].Length == 0)
								{
									// Width is scaled down by ten for the size attribute, so a 150
									// pixel box gets size 15.
									ret.Append("<input type=\"text\" name='" + control.Name + "' size='" + (control.Width / 10) + "'>\r\n");
								}
								else if (useJavascript)
								{
									ret.Append("<script language=\"JavaScript\">\r\n");
									ret.Append("WriteDCBox( \"" + control.Name + "\" , \"\" ,  \"");

									for (int i = 0; i < theItems[0].Length; i++)
									{
										ret.Append((string)theItems[0][i]);
										if (i != (theItems[0].Length - 1))
											ret.Append(',');
									}
									ret.Append("\");");
									ret.Append("</script>\r\n");
								}
								else
								{
									ret.Append("    <input type=\"text\" name=\"" + control.Name + "txt\"  style=\"display: none;\"  onblur=\"DDTEXTChange(this);\"  /><select name=\"" + control.Name + "\" size=\"1\" onchange=\"DropDownChanged(this);\" id=\"medrecdropdown\" style=\"display: '';\" >\r\n");
									ret.Append("   <option value=\"\"> </option>");
									for (int i = 0; i < theItems[0].Length; i++)
									{
										ret.Append("      <option value=\"" + theItems[0][i] + "\">" + theItems[0][i] + "</option>\r\n");
									}
									ret.Append("      <option value=\"Other\">Other</option>\r\n");
									ret.Append("</select>");
								}
							}
							else
							{
								ret.Append("<TEXTAREA name=\"" + control.Name + "\" COLS=" + (control.Width / 10) + " ROWS=" + minlines + "></TEXTAREA>\r\n");
							}
							if (gotLabel & useNewLine)
							{
								ret.Append("</td></tr></table>\r\n");
							}
							// If a label was consumed, the walk skips past it; otherwise the
							// control already fetched becomes the current one, so it is still
							// processed.
							if (labelControl is Label)
							{
								control = tabPage.GetNextControl(labelControl, true);
							}
							else
							{
								control = labelControl;
							}
						}
						else if (control is CheckBox)
						{
							ret.Append("<INPUT type=\"checkbox\" name=\"" + control.Name + "\">" + control.Text);
							control = tabPage.GetNextControl(control, true);
						}
						else
						{
							control = tabPage.GetNextControl(control, true);
						}
					}

					// With ASCII encoding, any character outside ASCII is written as a question
					// mark.
					System.IO.File.WriteAllText(dfd.FileName, ret.ToString(), Encoding.ASCII);
				}
			}
		}
		/// <summary>
		/// use static positions, including fields with the date that belong on the page and don't reflect the current tab, so when you're on 
		/// a different tab, it uses the same positions.
		/// </summary>
		private void saveMedHis2(object sender, EventArgs e)
		{
			// Builds the same kind of HTML form as saveMedHis, but from the reOrder list instead
			// of tab order. Labels are written as plain text in sequence instead of being paired
			// with the text box that follows.
			SaveFileDialog dfd = new SaveFileDialog();
			dfd.CheckPathExists = true;
			dfd.DefaultExt = ".html";
			dfd.FileName = "medhis.html";
			dfd.Title = "Save Medical History File";
			if (DialogResult.OK.Equals(dfd.ShowDialog()))
			{
				TabPage tabPage = this.tabControl1.SelectedTab;
				if (tabPage != null)
				{
					StringBuilder ret = new StringBuilder();

					// The output order follows the list returned by reOrder, not the tab order.
					ArrayList arr = Callaren.recPage_print.reOrder((Control.ControlCollection)tabPage.Controls);
					int ycoord = 0;
					ret.Append("<input type=\"hidden\" name=\"med_tab\"  value=\"" + this.names[this.tabControl1.SelectedIndex].name + "\">");
					for (int i = 0; i < arr.Count; i++)
					{
						Control control = (Control)arr[i];
						int thisycoord = control.Location.Y;
						if (ycoord == thisycoord)
						{
							ret.Append("    ");
						}
						else
						{
							// A line break is written whenever Y changes, including before the
							// first control unless its Y is 0.
							ret.Append("<BR>\r\n");
							ycoord = thisycoord;
						}
						if (control is TextBox)
						{
							int minlines = ((TextBox)control).Height / 20;
							if (minlines == 1)
							{
								string[][] temp = null;
								if (control is NORMETOListTextBox)
								{
									if (((NORMETOListTextBox)control).f9s is string[][])
									{
										temp = (string[][])((NORMETOListTextBox)control).f9s;
									}
								}
								if (temp == null || temp.Length == 0 || temp[0].Length == 0)
								{
									ret.Append("<input type=\"text\" name='" + control.Name + "' size='" + (control.Width / 10) + "'>\r\n");
								}
								else
								{
									// A plain select with an empty first option; no "Other" entry
									// or script is generated in this variant.
									ret.Append("   <select name=\"" + control.Name + "\" size=\"1\">\r\n");
									ret.Append("   <option value=\"\"> </option>");
									for (int count = 0; count < temp[0].Length; count++)
									{
										ret.Append("      <option value=\"" + temp[0][count] + "\">" + temp[0][count] + "</option>\r\n");
									}
									ret.Append("</select>");
								}
							}
							else
							{
								ret.Append("<TEXTAREA name=\"" + control.Name + "\" COLS=" + (control.Width / 10) + " ROWS=" + minlines + "></TEXTAREA>\r\n");
							}
						}
						else if (control is CheckBox)
						{
							ret.Append("<INPUT type=\"checkbox\" name=\"" + control.Name + "\">" + control.Text);

						}
						else if (control is Label)
						{
							// Labels are written inline with two trailing spaces.
							ret.Append(control.Text + "  ");

						}
					}

					System.IO.File.WriteAllText(dfd.FileName, ret.ToString(), Encoding.ASCII);

				}
			}
		}
		/// <summary>
		/// Flips the menu check, copies it into the shared Utilities flag and writes it to the
		/// ScrollF9 ini value.
		/// </summary>
		private void scrollF9mouse(object sender, System.EventArgs e)
		{
			MenuItem mi = this.scrollF9mouseMI;
			mi.Checked = !mi.Checked;
			normeto.opti.utilities.Utilities.recPage_scrollF9 = this.scrollF9mouseMI.Checked;
			normeto.libs.NORMETOAdmin.setBoolIniValue("ScrollF9", normeto.opti.utilities.Utilities.recPage_scrollF9);
		}

		/// <summary>
		/// Replaces the edit selection with every direct child of the selected tab and darkens each
		/// one; controls nested inside containers are not added.
		/// </summary>
		private void selectAll(object sender, EventArgs e)
		{
			editRecsSelectedFields.Clear();
			for (int i = 0; i < this.tabControl1.SelectedTab.Controls.Count; i++)
			{
				Control c = this.tabControl1.SelectedTab.Controls[i];
				addEditRecsSelected(c);
				c.BackColor = System.Drawing.Color.DarkGray;
			}
		}

		/// <summary>
		/// Same toggle pattern as scrollF9mouse, stored under SelectAllFocus.
		/// </summary>
		private void selectAllFocus(object sender, System.EventArgs e)
		{
			MenuItem mi = this.selectAllMI;
			mi.Checked = !mi.Checked;
			normeto.opti.utilities.Utilities.recPage_selectAll = this.selectAllMI.Checked;
			normeto.libs.NORMETOAdmin.setBoolIniValue("SelectAllFocus", normeto.opti.utilities.Utilities.recPage_selectAll);
		}

		/// <summary>
		/// The sender must be a Button; cancelling the dialog leaves its color unchanged.
		/// </summary>
		private static void selectColorButton_Click(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			if (cd.ShowDialog().Equals(DialogResult.OK))
			{
				((Button)sender).BackColor = cd.Color;
			}
		}

		private void sendEmail(object sender, EventArgs e)
		{
			// The flag is set before the address is read, so it is true even if sending later
			// fails.
			emailsent = true;
			// The clicked control's parent is the popup holding the address box; it is closed once
			// the address is read.
			normeto.libs.admin_pu pu = (admin_pu)((Control)sender).Parent;
			string to = pu.textBox1.Text;
			pu.Close();
			if (this.EmailAttachment != null)
			{
				int i = 1;
				// The attachment path is wrapped in a one-element array for the mail settings
				// sender.
				string[] att = new string[i];
				att[0] = this.EmailAttachment;
				admin.getEmailSettingsDirect().sendEmail(EmailFromAddr, EmailFromName, EmailSubject, EmailBody, to,
				                                         null, att, false, false, true, null);
			}
			else
			{
				// Without an attachment, a mailto URI with a fixed subject is opened through the
				// shell; no body is included.
				string email = "mailto:" + to + "?Subject=Information From Your Optometry Office Visit";
				System.Diagnostics.Process.Start(email);
			}
		}

		/// <summary>
		/// Only called in Patient Create Form
		/// </summary>
		public override void set_disabled(bool onOff)
		{
			// A page already disabled only hides the create button, and onOff is not used on that
			// path; otherwise the page is marked disabled and every control under tabControl1 gets
			// the onOff enable state.
			if (this.disabled)
			{
				this.btnCreateMedRec.Visible = false;
			}
			else
			{
				this.disabled = true;
				normeto.libs.NORMETOAdmin.set_enableAll((Control)this.tabControl1, onOff);
			}
		}

		/// <summary>
		/// Fills the Insurance fields linked to slot num: link_row 0 gets billid, 1 procid and 2
		/// description. A null bill clears those rows, and other link_row values are left alone.
		/// </summary>
		private void setBilling(normeto.libs.Billing bill, int num)
		{
			for (int i = 0; i < this.fields.Length; i++)
			{
				if ((this.fields[i].type.Equals(normeto.libs.Field.FieldType.Insurance)) && (this.fields[i].link == num))
				{
					if (this.fields[i].link_row == 0)
					{
						this.setField(this.fields[i].fid, 0, true, ((bill == null) ? "" : bill.billid));
					}
					else if (this.fields[i].link_row == 1)
					{
						this.setField(this.fields[i].fid, 0, true, ((bill == null) ? "" : bill.procid));
					}
					else if (this.fields[i].link_row == 2)
					{
						this.setField(this.fields[i].fid, 0, true, ((bill == null) ? "" : bill.description));
					}
				}
			}
		}

		private void setBillingFromList(List<normeto.libs.Billing> billList, int num)
		{
			// A null or empty list returns without clearing anything.
			if (billList == null) return;
			if (billList.Count < 1)
				return;
			for (int i = 0; i < this.fields.Length; i++)
			{
				if ((this.fields[i].type.Equals(normeto.libs.Field.FieldType.Insurance)) && (this.fields[i].link == num))
				{
					if (this.fields[i].link_row == 0)
					{
						// Ids are joined with "|": bills A1 and B2 give "A1|B2".
						StringBuilder sb = new StringBuilder();
						int c = 0;
						foreach (Billing myBill in billList)
						{
							if (c > 0)
								sb.Append("|");
							sb.Append(myBill.billid);
							c++;
						}
						this.setField(this.fields[i].fid, 0, true, sb.ToString());
					}
					else if (this.fields[i].link_row == 1)
					{
						StringBuilder sb = new StringBuilder();
						int c = 0;
						foreach (Billing myBill in billList)
						{
							if (c > 0)
								sb.Append("|");
							sb.Append(myBill.procid);
							c++;
						}
						this.setField(this.fields[i].fid, 0, true, sb.ToString());
					}
					else if (this.fields[i].link_row == 2)
					{
						// The description row is cleared.
						this.setField(this.fields[i].fid, 0, true, "");
					}
				}
			}
		}

		/// <summary>
		/// Same field matching as setBilling, for the modifier rows: link_row 3 gets modifier and 4
		/// gets description, and a null mod clears both.
		/// </summary>
		private void setBillingModifier(normeto.libs.Billing_Mod mod, int num)
		{
			for (int i = 0; i < this.fields.Length; i++)
			{
				if ((this.fields[i].type.Equals(normeto.libs.Field.FieldType.Insurance)) && (this.fields[i].link == num))
				{
					if (this.fields[i].link_row == 3)
					{
						this.setField(this.fields[i].fid, 0, true, ((mod == null) ? "" : mod.modifier));
					}
					else if (this.fields[i].link_row == 4)
					{
						this.setField(this.fields[i].fid, 0, true, ((mod == null) ? "" : mod.description));
					}
				}
			}
		}


		/// <summary>
		/// Writes the product XML into the current contact lens tab fragment under the key "OD" or
		/// "OS" plus the lowercased search type; BOTH writes both eyes.
		/// </summary>
		private void setCLProduct(normeto.libs.searchEventArgs sa, normeto.libs.CLProduct prod)
		{
			normeto.libs.searchEventArgs.eyeType flag = sa.eyeFlag;
			string str = normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab);
			// A tab with no stored fragment starts from an empty one.
			if (str == null)
			{
				str = "";
			}
			if (flag.Equals(normeto.libs.searchEventArgs.eyeType.OD) || flag.Equals(normeto.libs.searchEventArgs.eyeType.BOTH))
			{
				str = normeto.libs.CNIcomponent.updateXML(str, "OD" + sa.type.ToString().ToLower(), prod.toXML());
			}
			if (flag.Equals(normeto.libs.searchEventArgs.eyeType.OS) || flag.Equals(normeto.libs.searchEventArgs.eyeType.BOTH))
			{
				str = normeto.libs.CNIcomponent.updateXML(str, "OS" + sa.type.ToString().ToLower(), prod.toXML());
			}
			this.editCLxml = normeto.libs.CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab, str);
			// Every tab entry with pres set is marked for saving so the changed lens data is
			// included.
			if (this.names != null)
			{
				for (int i = 0; i < this.names.Length; i++)
				{
					if (this.names[i].pres)
					{
						this.names[i].save = true;
					}
				}
			}
		}

		/// <summary>
		/// Sets the value of the field with the given fid (non-zero) to val, and optionally
		/// sets its R/O state to readOnlyStatus, if a non-null value was entered.
		/// </summary>
		private void updateGridRow(int fid, string val, bool? readOnlyStatus)
		{
			// Fid 0 marks an empty grid slot and is ignored.
			if (fid == 0)
				return;
			setFieldVal(fid, val);
			setFieldReadOnly(fid, readOnlyStatus);
		}

		/// <summary>
		/// Returns "" for fid 0; otherwise the read-only state is applied before the value is read.
		/// </summary>
		private string getGridRow(int fid, bool? readOnlyStatus)
		{
			if (fid == 0)
				return "";
			setFieldReadOnly(fid, readOnlyStatus);
			string val =  getFieldVal(fid);
			return val;
		}

		private void setFieldReadOnly(int fid, bool? readOnlyStatus)
		{
			// Null means the read-only state stays as it is.
			if (readOnlyStatus == null)
				return;

			// Every tab page is searched, so each control with this fid is updated.
			for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
			{
				Control c = findControl(fid, i, null, null, null);
				// Text boxes toggle ReadOnly and check boxes toggle Enabled inversely; other
				// control types are left unchanged.
				if (c != null)
					if (c is TextBox)
						((TextBox)c).ReadOnly = (bool)readOnlyStatus;
					else if (c is CheckBox)
						((CheckBox)c).Enabled = !(bool)readOnlyStatus;
			}
		}

		private void setCLProductGrid(string xml, string upc)
		{
			normeto.libs.CLProduct pr = new normeto.libs.CLProduct();
			// The catalog type decides which product property takes the code: CL and VIAL set
			// prodid, RGP sets upc, and other types leave the query product empty.
			normeto.libs.CLProduct.ProductType type = normeto.libs.CLGridField.getCatalog(xml);
			if (type.Equals(normeto.libs.CLProduct.ProductType.CL))
			{
				pr.prodid = upc;
			}
			else if (type.Equals(normeto.libs.CLProduct.ProductType.RGP))
			{
				pr.upc = upc;
			}
			else if (type == normeto.libs.CLProduct.ProductType.VIAL)
				pr.prodid = upc;
			normeto.libs.searchEventArgs.eyeType flag = normeto.libs.CLGridField.getEye(xml);
			normeto.libs.CLProduct[] p = admin.getCLProduct(type, pr);
			// Only the first product returned is filled in, for the eye read from the XML.
			if ((p != null) && (p.Length > 0))
			{
				this.fillContact(p[0], new normeto.libs.searchEventArgs(flag, type, null));
			}
		}

		/// <summary>
		/// Indexes 0 to 3 enable and check one lens type button; any other value changes nothing.
		/// </summary>
		private void setCLRadioButton1(int num)
		{
			if (num == 0)
			{
				this.radioButton1.Enabled = true;
				this.radioButton1.Checked = true;
			}
			else if (num == 1)
			{
				this.radioButton2.Enabled = true;
				this.radioButton2.Checked = true;
			}
			else if (num == 2)
			{
				this.radioButton3.Enabled = true;
				this.radioButton3.Checked = true;
			}
			else if (num == 3)
			{
				this.radioButton4.Enabled = true;
				this.radioButton4.Checked = true;
			}
		}
		/// <summary>
		/// Indexes 0 to 6 enable and check one lens design button; any other value changes nothing.
		/// </summary>
		private void setCLRadioButton2(int num)
		{
			if (num == 0)
			{
				this.clrxRadioSph.Enabled = true;
				this.clrxRadioSph.Checked = true;
			}
			else if (num == 1)
			{
				this.clrxRadioToric.Enabled = true;
				this.clrxRadioToric.Checked = true;
			}
			else if (num == 2)
			{
				this.clrxRadioBi.Enabled = true;
				this.clrxRadioBi.Checked = true;
			}
			else if (num == 3)
			{
				this.clrxRadioMulti.Enabled = true;
				this.clrxRadioMulti.Checked = true;
			}
			else if (num == 4)
			{
				this.clrxRadioMultiToric.Enabled = true;
				this.clrxRadioMultiToric.Checked = true;
			}
			else if (num == 5)
			{
				this.clrxGasPerm.Enabled = true;
				this.clrxGasPerm.Checked = true;
			}
			else if (num == 6)
			{
				this.clrxScleral.Enabled = true;
				this.clrxScleral.Checked = true;
			}
		}
	}
}
