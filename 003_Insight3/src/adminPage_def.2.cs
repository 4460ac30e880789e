/*
 * Event handlers for an admin defaults screen, in a partial class whose shared state decides what
 * each button does: the jagged string array data, indexed by page and then by tab, plus
 * current_combo, current_tp, the list views and the combos. Most rows are small XML fragments
 * built with makexml and read back with getStrFromXML under single-letter tags such as "a", "b",
 * "c" and "d". The add, edit, move and remove buttons branch on the current page and tab, or on
 * which drug panel is visible. They then edit the list view directly, swap entries in a
 * collection, or open a dialog whose callback applies the change. Many branches end with
 * redraw(false) or by repopulating a list, so the view matches the changed data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NORMETO.VSP;

namespace Insight3 {
	/// <remarks>
	/// Defaults Screen
	/// </remarks>
	public partial class adminPage_def : Callaren.AdminUserControl {

		/// <summary>
		/// Rebuilds the current tab's entries of page 11 from the option list returned by
		/// admin.getList, carrying over values already stored for the same option. Each new row is
		/// an XML fragment: "a" is the option name, "b" the stored focus values, "c" the option Id
		/// and "d" the display length, which only tab 2 fills. The result replaces data[11][tab]
		/// wholesale, so stored entries whose option is not in the fresh list are dropped.
		/// </summary>
		private void btnCovertVSP_PMIValues2CHWeb_Click(object sender, EventArgs e) {
			// Under the NonVision version nothing happens at all, not even the VSP-disabled
			// message.
			if (normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.NonVision) return;
			if (vspActive) {
				try {

					if (vspPromptForBackups) {
						string msg = "Would you like to backup the current VSP Frames Page defaults?";
						// The backup is offered only when the list view has rows; declining goes
						// straight on with the rebuild.
						if (listView1.Items.Count > 0 && MessageBox.Show(msg, "Backup Defaults?", MessageBoxButtons.YesNo).Equals(DialogResult.Yes)) {
							backupVspDefaults();
						}
					}

					Cursor = Cursors.WaitCursor;

					// newArr is sized like page_values[11], but only the slot for the selected tab
					// is filled below.
					int count = adminPage_def.page_values[11].Length;
					string[][] newArr = new string[count][];
					//used to convert values from the current tab and synax to the new tab and syntax as required
					int[] conversionTable = new int[]{ 2, 4, 5, 9, 12, 24, 25, 28, 27, 0 };
					// The selected tab indexes the table directly: tab 0 uses column 2 and tab 3
					// uses column 9. This one column drives the option list, the PMI map and the
					// name conversion alike.
					int conversionColumnIndex = conversionTable[defaultsTabControl.SelectedIndex]; 

					//PMI values come from this database table
					DownloadCollection existingFramesDefaults = null;
					existingFramesDefaults = admin.getList(conversionColumnIndex);

					List<string> newValues = new List<string>();

					//pmi/chweb lookup table
					string[][] pmimap_tbl = admin.getPMImap(conversionColumnIndex);

					string[][] page_data = admin.readVspFramesPageDefaults();

					//for each option instance loaded from the PMI Component
					for (int i = 0; i < existingFramesDefaults.Items.Count; i++) {
						string option_text = existingFramesDefaults.Items[i].Name;
						string web_text = string.Empty;
						string focus_values = null;
						string pmi_id = existingFramesDefaults.Items[i].Id;
						string display_length = null;
						// With no stored rows for this tab, the option is written with null focus
						// values and display length.
						if (page_data[defaultsTabControl.SelectedIndex].Length > 0) {
							if (defaultsTabControl.SelectedIndex == 2) {
								for (int j = 0; j < page_data[defaultsTabControl.SelectedIndex].Length; j++) {
									string page_data_pmi_val = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "c");
									// On tab 2 an unmapped "c" value is compared as it is; the
									// branch for other tabs compares only mapped values.
									string mapped_pmi_val = page_data_pmi_val;
									if (page_data_pmi_val != null && pmimap_tbl != null && pmimap_tbl.Length > 0) {
										foreach (string[] entry in pmimap_tbl) {
											if (page_data_pmi_val.Equals(entry[0])) {
												mapped_pmi_val = entry[1];
												break;
											}
										}
									}

									// The first stored row whose mapped "c" equals this option's
									// Id supplies both "b" and "d".
									if (pmi_id.Equals(mapped_pmi_val)) {
										focus_values = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "b");
										display_length = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "d");
										break;
									}
								} //for each PAGE LOADED VALUE
							} else {
								for (int j = 0; j < page_data[defaultsTabControl.SelectedIndex].Length; j++) {
									string focus_text = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "b");
									// Rows without focus values are skipped, since there is
									// nothing to carry over from them.
									if (!string.IsNullOrEmpty(focus_text)) {
										string stored_text = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "a");
										string page_data_pmi_val = normeto.libs.CNIcomponent.getStrFromXML(page_data[defaultsTabControl.SelectedIndex][j], "c");
										string mapped_pmi_val = null;
										// Computed lazily, at most once per option, and only when
										// a row with focus values is reached.
										if (string.IsNullOrEmpty(web_text)) web_text = admin.convertCHWEBtoPMI(conversionColumnIndex, option_text);
										if (!string.IsNullOrEmpty(page_data_pmi_val) && pmimap_tbl != null && pmimap_tbl.Length > 0) {
											foreach (string[] entry in pmimap_tbl) {
												if (page_data_pmi_val.Equals(entry[0])) {
													mapped_pmi_val = entry[1];
													break;
												}
											}
										}

										// A row matches either through its mapped PMI id or
										// through its stored name "a" equalling the converted
										// name, so a row with no mappable "c" can still match by
										// its text.
										if ((!string.IsNullOrEmpty(mapped_pmi_val) && mapped_pmi_val.Equals(pmi_id)) || (!string.IsNullOrEmpty(stored_text) && stored_text.Equals(web_text))) {
											focus_values = focus_text;
											break;
										}
									}
								} //for PAGE LOADED VALUES
							} //else for selected tab
						}
						if (pmi_id == null && defaultsTabControl.SelectedIndex == 2) {
							pmi_id = existingFramesDefaults.Items[i].Id;
						}
						// option_text is reused to hold the finished XML row.
						option_text = normeto.libs.CNIcomponent.makexml(option_text, "a")
							+ normeto.libs.CNIcomponent.makexml(focus_values, "b")
							+ normeto.libs.CNIcomponent.makexml(pmi_id, "c")
							+ normeto.libs.CNIcomponent.makexml(display_length, "d");
						newValues.Add(option_text);
					} //for each option instance from PMI Component

					newArr[defaultsTabControl.SelectedIndex] = newValues.ToArray();

					if (newArr.Length > 0) {
						data[11][defaultsTabControl.SelectedIndex] = newArr[defaultsTabControl.SelectedIndex];
					}

					redraw(false);//load the union of the in memory info and the db/component
				} catch (Exception ee) {
					// Failures are logged, not shown. data[11] is replaced only after every option
					// has been processed, so an exception inside the loop leaves it as it was.
					normeto.opti.utilities.Logger.WriteError(ee);
				} finally {
					// Runs on every path through the VSP branch, including after an exception.
					Cursor = Cursors.Arrow;
				}
			} else {
				MessageBox.Show("VSP is not enabled for this office.  Please check Admin->VSP settings.", "VSP Disabled");
			}
		}

		/// <summary>
		/// Writes the current page's defaults to a user-chosen .dat file as XML.
		/// </summary>
		private void btnSaveBackup_Click(object sender, EventArgs e) {
			// saveData runs before the dialog opens, so it runs even if the save is then
			// cancelled.
			saveData();

			SaveFileDialog saveDiag = new SaveFileDialog();
			saveDiag.DefaultExt = "dat";
			saveDiag.Filter = "DAT files (*.dat)|*.dat";
			if (saveDiag.ShowDialog().Equals(DialogResult.OK)) {
				try {
					// Only the current page's slice, data[(int)current_combo], is serialized.
					File.WriteAllText(saveDiag.FileName, normeto.libs.NORMETOAdmin.XmlSerializeToString(data[(int)current_combo]));
				} catch (Exception) {
					MessageBox.Show("Could not save defaults to disk at this time.", "Error");
				}
			}
		}

		/// <summary>
		/// Lists the entries of data[11][2] flagged as hidden in a dialog with checkboxes; its
		/// Restore Values button is handled by showHiddenStyles.
		/// </summary>
		private void btnShowHidden_Click(object sender, EventArgs e) {
			List<string> hiddenStyles = new List<string>();
			Cursor = Cursors.WaitCursor;
			for (int i = 0; i < data[11][2].Length; i++) {
				// Only a "d" value of exactly "0" marks an entry as hidden; a missing or different
				// value leaves it out.
				if ("0".Equals(normeto.libs.CNIcomponent.getStrFromXML(data[11][2][i], "d"))) {//hiddenFlag
					hiddenStyles.Add(data[11][2][i]);
				}
			}
			ListView lvHidden = new ListView();
			lvHidden.Size = new System.Drawing.Size(650, 250);
			lvHidden.CheckBoxes = true;
			lvHidden.FullRowSelect = true;
			lvHidden.View = System.Windows.Forms.View.Details;
			lvHidden.Name = "lvHidden";
			lvHidden.MultiSelect = true;
			ColumnHeader newColumn = new System.Windows.Forms.ColumnHeader();
			newColumn.Text = "Style";
			newColumn.Width = 300;
			lvHidden.Columns.Add(newColumn);
			newColumn = new System.Windows.Forms.ColumnHeader();
			newColumn.Text = "Type";
			newColumn.Width = 200;
			lvHidden.Columns.Add(newColumn);
			newColumn = new System.Windows.Forms.ColumnHeader();
			newColumn.Text = "ID";
			newColumn.Width = 150;
			lvHidden.Columns.Add(newColumn);
			
			for (int i = 0; i < hiddenStyles.Count; i++) {
				// The "c" field holds the lens style ID, shown both raw and as a type name from
				// getLensStyleTypeString.
				string lensStyleID = normeto.libs.CNIcomponent.getStrFromXML(hiddenStyles[i], "c");
				string[] values = new string[]{
							normeto.libs.CNIcomponent.getStrFromXML(hiddenStyles[i], "a"),
							getLensStyleTypeString(lensStyleID),
							lensStyleID };
				lvHidden.Items.Add(new ListViewItem(values));
			}
			Button showHiddenValues = new Button();
			showHiddenValues.Size= new System.Drawing.Size(100, 50);
			showHiddenValues.Click += new EventHandler(showHiddenStyles);
			showHiddenValues.Text = "Restore Values";
			Form newDialog = new Form();
			newDialog.Font = new System.Drawing.Font("Arial", 12.0f);
			newDialog.Text = "Restore Hidden Values";
			newDialog.Size= new System.Drawing.Size(730, 400);
			newDialog.Controls.Add(lvHidden);
			newDialog.Controls.Add(showHiddenValues);
			showHiddenValues.Location = new System.Drawing.Point(25, 285);
			lvHidden.Location = new System.Drawing.Point(25, 25);
			Cursor = Cursors.Arrow;
			// Show, not ShowDialog, so this method returns while the dialog stays open.
			newDialog.Show();
		}

		/// <summary>
		/// Adds billing codes to the selected list-view row through the routing slip search.
		/// </summary>
		private void btnAddBillingCode_Click(object sender, EventArgs e) {
			if (listView1.SelectedItems.Count != 0) {
				// Bills are fetched once and cached in bs for later clicks.
				if (bs == null) {
					bs = admin.getBills(false);
				}

				Callaren.routing_slip_search rs = new Callaren.routing_slip_search(bs);
				if (rs.ShowDialog().Equals(DialogResult.OK)) {
					// Each selection is resolved with getBill; selections that resolve to null are
					// skipped.
					for (int i = 0; i < rs.selections.Count; i++) {
						normeto.libs.Billing bi = getBill(rs.selections[i]);
						if (bi != null) {
							addBillCode(bi);
						}
					}
				} //if a runslip was selected
				// The search form is closed whether or not the user confirmed.
				rs.Close();
			}//if an item was selected to add a billing code to
		}

		/// <summary>
		/// Moves the selection one place up in whichever list the current page or panel shows.
		/// </summary>
		private void moveUp_Click(object sender, EventArgs e) {
			if (current_combo == cboPages.CBO_MARKETING && current_tp == 0) {
				// Handle Market Order...
				if (defaultsListBox.SelectedItems.Count > 0) {
					if (defaultsListBox.SelectedIndex > 0) {
						// Swaps the entry with the previous one. The list box index is used
						// directly as the marketList index, so both must stay in the same order;
						// the guard above stops at the first entry.
						normeto.libs.Market moveItem = marketCollection.marketList[defaultsListBox.SelectedIndex];
						marketCollection.marketList[defaultsListBox.SelectedIndex] = marketCollection.marketList[defaultsListBox.SelectedIndex-1];
						marketCollection.marketList[defaultsListBox.SelectedIndex - 1] = moveItem;
						redraw(false);
					}
				}
			}//if market
			else if (panelDrugFormulary.Visible) {
				ListView.SelectedListViewItemCollection lvs = f9formularyListView.SelectedItems;
				if (lvs.Count != 0) {
					int lvItmIndex = lvs[0].Index;
					// The wrapper reorders the stored list. The view is then cleared and
					// repopulated from it, which drops the selection.
					normeto.libs.formularyWrapper.moveUp(admin, lvItmIndex);
					f9formularyListView.Items.Clear();
					normeto.libs.formularyWrapper.populateListView(f9formularyListView);
					try {
						// Reselects the moved item at its new place; on the first row the index
						// becomes -1, and the resulting exception is swallowed.
						f9formularyListView.Items[lvItmIndex - 1].Selected = true;
						f9formularyListView.EnsureVisible(lvItmIndex - 1);
					} catch (Exception) { }
				}
			}//if the formulary panel is visible
			else if (panelDrugSystemic.Visible) {
				ListView.SelectedListViewItemCollection lvs = f9SysMedListView.SelectedItems;
				if (lvs.Count != 0) {
					int lvItmIndex = lvs[0].Index;
					normeto.libs.drugF9Wrapper.moveUp(admin, lvItmIndex);
					f9SysMedListView.Items.Clear();
					normeto.libs.drugF9Wrapper.populateListView(f9SysMedListView);
					try {
						f9SysMedListView.Items[lvItmIndex - 1].Selected = true;
						f9SysMedListView.EnsureVisible(lvItmIndex - 1);
						f9SysMedListView.Focus();
					} catch (Exception) { }
				}
			} else {
				// All other pages go through moveItem, with -1 for up and +1 for down.
				moveItem(-1);
			}
		}

		/// <summary>
		/// Mirrors moveUp_Click, with +1 offsets in place of -1.
		/// </summary>
		private void moveDown_Click(object sender, EventArgs e) {
			if (current_combo == cboPages.CBO_MARKETING && current_tp == 0) {
				// Handle Market Order...
				if (defaultsListBox.SelectedItems.Count > 0) {
					// Stops at the last entry, since there is no next entry to swap with.
					if (defaultsListBox.SelectedIndex < defaultsListBox.Items.Count - 1) {
						normeto.libs.Market moveItem = marketCollection.marketList[defaultsListBox.SelectedIndex];
						marketCollection.marketList[defaultsListBox.SelectedIndex] = marketCollection.marketList[defaultsListBox.SelectedIndex + 1];
						marketCollection.marketList[defaultsListBox.SelectedIndex + 1] = moveItem;
						redraw(false);
					}
				}
			}//if market
			else if (panelDrugFormulary.Visible) {
				ListView.SelectedListViewItemCollection lvs = f9formularyListView.SelectedItems;
				if (lvs.Count != 0) {
					int lvItmIndex = lvs[0].Index;
					normeto.libs.formularyWrapper.moveDown(admin, lvItmIndex);
					f9formularyListView.Items.Clear();
					normeto.libs.formularyWrapper.populateListView(f9formularyListView);
					try {
						// On the last row the index runs past the end, and the resulting exception
						// is ignored.
						f9formularyListView.Items[lvItmIndex + 1].Selected = true;
						f9formularyListView.EnsureVisible(lvItmIndex + 1);
						f9formularyListView.Focus();
					} catch (Exception) { }
				}
			}//if the formulary panel is visible
			else if (panelDrugSystemic.Visible) {
				ListView.SelectedListViewItemCollection lvs = f9SysMedListView.SelectedItems;
				if (lvs.Count != 0) {
					int lvItmIndex = lvs[0].Index;
					normeto.libs.drugF9Wrapper.moveDown(admin, lvItmIndex);
					f9SysMedListView.Items.Clear();
					normeto.libs.drugF9Wrapper.populateListView(f9SysMedListView);
					try {
						f9SysMedListView.Items[lvItmIndex + 1].Selected = true;
						f9SysMedListView.EnsureVisible(lvItmIndex + 1);
						f9SysMedListView.Focus();
					} catch (Exception) { }
				}
			} else {
				moveItem(1);
			}
		}

		/// <summary>
		/// Removes billing codes from the selected row's second column, which holds a ",
		/// "-separated list.
		/// </summary>
		private void btnRemoveBillingCode_Click(object sender, EventArgs e) {
			if (listView1.Visible &&( listView1.SelectedItems.Count != 0)) {
				string[] values = new string[]{", "};
				// RemoveEmptyEntries drops blanks, so "A, B, " yields two codes.
				string[] codes = listView1.SelectedItems[0].SubItems[1].Text.Split(values, StringSplitOptions.RemoveEmptyEntries);
				if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2 && codes.Length>1) {
					// With more than one code on the VSP frames page tab 2, the user picks which
					// one to remove in a popup whose handler is removeBillCode.
					normeto.opti.utilities.admin_pu_cb.find_admin_pu_cb("Remove Billing Code", "Please select Billing Code to remove:", new EventHandler(removeBillCode), codes);
				} else if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2 && (codes.Length == 1)) {
					// A single code goes straight to removeBillCode as the sender, with no popup.
					removeBillCode(codes[0], null);
				} else {
					// On other pages, or on tab 2 with no codes, the whole column is cleared.
					listView1.SelectedItems[0].SubItems[1].Text = "";
				}
			}
		}

		/// <summary>
		/// Opens the editor that fits the current page and tab: a market entry, a lens package, the
		/// frames list, or a referral-style record.
		/// </summary>
		private void btnEdit_Click(object sender, EventArgs e) {
			if (current_combo == cboPages.CBO_MARKETING && current_tp == 0) {
				// Handle Market Order...
				if (defaultsListBox.SelectedItems.Count < 1) return;
				normeto.libs.Market mk = (normeto.libs.Market)defaultsListBox.SelectedItem;
				adminPage_def_market pgMk = new adminPage_def_market(admin, new EventHandler<normeto.libs.MarketEventArgs>(marketChanged_Target), mk.Id, mk, normeto.libs.Market.Mode.Edit);
				pgMk.ShowDialog();
			} else if (current_combo == cboPages.CBO_FRAMES_PAGE && current_tp == 23) {
				if (listView1.SelectedItems.Count == 0) {
					normeto.opti.utilities.CustomMessageBox.ShowBox("No Item Selected", "Select an Item Prior To Editting");
					return;
				}
				// Column 2 holds the package's lens XML.
				string loadmefromDB = listView1.SelectedItems[0].SubItems[2].Text;

				// framesPage is built only for its lens controls. button1_Click is called and the
				// form hidden before its groupBox2 is moved into a new dialog.
				framesPage mypg = new framesPage(admin, -1, "", 0, 0, null);
				mypg.button1_Click(null, null);
				mypg.Hide();

				mypg.clearLens();
				mypg.loadLensInfoXML(loadmefromDB);
				Form newf = new Form();
				newf.Size = new System.Drawing.Size(450, 395);
				newf.Icon = mypg.Icon;
				newf.Text = "Package Defaults";
				// Adding groupBox2 to newf takes it out of mypg, but mypg is still used afterwards
				// to read the lens XML.
				mypg.groupBox2.Location = new System.Drawing.Point(0, 0);
				mypg.groupBox2.Height = 240;
				newf.Controls.Add(mypg.groupBox2);

				CheckBox clearAll = new CheckBox();
				clearAll.Text = "Clear All Lens Other Options (can not be combined with other Packages)";
				clearAll.Location = new System.Drawing.Point(20, 260);
				clearAll.AutoSize = true;
				newf.Controls.Add(clearAll);

				TextBox chooseName = new TextBox();
				chooseName.Text = listView1.SelectedItems[0].SubItems[0].Text;
				chooseName.Location = new System.Drawing.Point(20, 300);
				newf.Controls.Add(chooseName);

				Button clickMeToContinue = new Button();
				clickMeToContinue.Text = "SAVE";
				clickMeToContinue.Location = new System.Drawing.Point(150, 325);
				clickMeToContinue.Size = new System.Drawing.Size(150, 20);
				// b_Click sets DialogResult.OK; closing the window any other way leaves the row
				// untouched.
				clickMeToContinue.Click += new EventHandler(b_Click);
				newf.Controls.Add(clickMeToContinue);
				newf.TopMost = true;


				DialogResult dr = newf.ShowDialog();
				if (dr == DialogResult.OK) {
					// The "clear" tag records the checkbox and is appended after the lens XML.
					string newpackinfo = mypg.getLensInfoXML() + normeto.libs.CNIcomponent.makexml(clearAll.Checked, "clear");
					listView1.SelectedItems[0].SubItems[2].Text = newpackinfo;
					// An empty name keeps the old one.
					if (!string.IsNullOrEmpty(chooseName.Text)) listView1.SelectedItems[0].SubItems[0].Text = chooseName.Text;
				} //if PRESS OK TO SAVE

				// mypg is closed only after getLensInfoXML has been read from it.
				mypg.Close();
			} else if (current_combo == cboPages.CBO_FRAMES_PAGE && current_tp == 26) {//frames list management
				// Collects every row, not just the selected one; a row without a fourth column is
				// wrapped as an "a" fragment holding its name.
				List<string> loadmefromDB_list = new List<string>();
				foreach (ListViewItem lvi in listView1.Items) {
					if (lvi.SubItems.Count > 3) loadmefromDB_list.Add(lvi.SubItems[3].Text);
					else {
						loadmefromDB_list.Add(normeto.libs.CNIcomponent.makexml(lvi.SubItems[0].Text, "a"));
					}
				}

				// The frames editor reports back through addInfo.
				adminPage_def_frames adff = new adminPage_def_frames(loadmefromDB_list.ToArray(), new EventHandler(addInfo));
			} else if (listView1.Visible && (listView1.SelectedItems.Count != 0)) {
				// Only one referral editor is kept open; the previous one is closed first.
				if (adf != null) {
					adf.Close();
				}
				// editindex keeps the index of the row being edited.
				editindex = listView1.SelectedIndices[0];
				string editme = "";
				if (listView1.SelectedItems[0].SubItems.Count > 3) {
					editme = listView1.SelectedItems[0].SubItems[3].Text;
				} else {
					editme = normeto.libs.CNIcomponent.makexml(listView1.SelectedItems[0].SubItems[0].Text, "a");
				}
				// The last argument is true only on tabs 6 and 18.
				adf = new Callaren.adminPage_def_referral(admin, editme, new EventHandler(addInfo), (current_tp == 6 || current_tp == 18));
			}
		}

		/// <summary>
		/// Works only when the button sits directly on the form, since its Parent is cast to Form.
		/// </summary>
		private void b_Click(object sender, EventArgs e) {
			((Form)((Button)sender).Parent).DialogResult = DialogResult.OK;
			((Form)((Button)sender).Parent).Close();
		}

		/// <summary>
		/// Switches the shared list view's columns whenever the edit button's visibility changes; a
		/// width of 0 hides a column.
		/// </summary>
		private void button4_VisibleChanged(object sender, EventArgs e) {
			if (btnEdit.Visible) {
				if (current_combo == cboPages.CBO_FRAMES_PAGE) {
					// Tab 26 shows only the second column; other frames tabs show only the third,
					// titled Package Info.
					if (current_tp == 26) {
						btnAddBillingCode.Visible = false;
						btnRemoveBillingCode.Visible = false;
						columnHeader3.Width = 0;
						columnHeader2.Width = 167;
					} else {
						btnAddBillingCode.Visible = false;
						btnRemoveBillingCode.Visible = false;
						columnHeader3.Text = "Package Info";
						columnHeader3.Width = 167;
						columnHeader2.Width = 0;
					}
				} else {
					// Other pages with the edit button show both columns, under the 17a and 17b
					// titles.
					btnAddBillingCode.Visible = false;
					btnRemoveBillingCode.Visible = false;
					columnHeader2.Text = "17a (UPIN)";
					columnHeader3.Text = "17b (NPI)";
					columnHeader2.Width = 167;
					columnHeader3.Width = 167;
				}
			} else if (listView1.Visible) {
				// Without the edit button the billing-code buttons are shown, and the Linking
				// column appears only when addLink is visible.
				btnAddBillingCode.Visible = true;
				btnRemoveBillingCode.Visible = true;
				if (addLink.Visible) {
					columnHeader2.Text = "Billing Code";
					columnHeader2.Width = 167;
					columnHeader3.Text = "Linking";
					columnHeader3.Width = 167;
				} else {
					columnHeader2.Width = 325;
					columnHeader3.Width = 0;
					columnHeader2.Text = "Billing Code";
					columnHeader3.Text = "";
				}
			}
		}

		/// <summary>
		/// Searches lens styles, then points the combos and the list at the chosen style.
		/// </summary>
		private void btnSearchStyles_Click(object sender, EventArgs e) {

			DownloadCollection lensStyles = admin.getList_LensStyle();

			string[] colNames = new string[] { "Style Name", "ID" };
			string[] propNames = new string[] { "Name", "Id" };
			normeto.libs.search_form frmSearch = normeto.libs.search_form.get_search_form<DownloadItem>(admin, colNames, propNames, "Search Lens Styles", "Style Name", lensStyles.Items);
						
			if (frmSearch.ShowDialog().Equals(DialogResult.OK)) {
				// The first character of the ID picks the style combo entry and the second picks
				// the material entry, each compared with a DownloadItem's Id.
				string lensStyleID = frmSearch.getLensStyleID();
				for (int i = 0; i < comboLensStyle.Items.Count; i++) {
					if (comboLensStyle.Items[i] is DownloadItem && System.String.Equals(normeto.opti.utilities.NORMETOString.substring(lensStyleID, 0, 1), ((DownloadItem)comboLensStyle.Items[i]).Id)) {
						// The loop does not break, so the last matching entry wins.
						comboLensStyle.SelectedIndex = i;
					}
				} for (int i = 0; i < comboLensMater.Items.Count; i++) {
					if (comboLensMater.Items[i] is DownloadItem && System.String.Equals(normeto.opti.utilities.NORMETOString.substring(lensStyleID, 1, 1), ((DownloadItem)comboLensMater.Items[i]).Id)) {
						comboLensMater.SelectedIndex = i;
					}
				}

				for (int i = 0; i < listView1.Items.Count; i++) {
					ListViewItem lvi = listView1.Items[i];
					string lvi_text = lvi.SubItems[0].Text;
					// A leading "*" on a row's text is ignored when matching the chosen name.
					if (lvi_text.StartsWith("*")) {
						lvi_text = lvi_text.Substring(1);
					}

					if (lvi_text.Equals(frmSearch.chosenValue)) {
						// Every matching row is selected and scrolled into view.
						lvi.Selected = true;
						lvi.EnsureVisible();
						listView1.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Exports the XML record in column 3 of each list-view row as one CSV line; the default
		/// file name is today's date in MM_dd_yyyy form plus ".csv".
		/// </summary>
		private void Export_Click(object sender, EventArgs e) {
			SaveFileDialog saveDiag = new SaveFileDialog();
			DateTime curr = System.DateTime.Now;
			saveDiag.AddExtension = true;
			saveDiag.FileName = curr.ToString("MM_dd_yyyy") + ".csv";
			if (saveDiag.ShowDialog().Equals(DialogResult.OK)) {
				try {
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < listView1.Items.Count; i++) {
						string item = listView1.Items[i].SubItems[3].Text;
						string[] farrs = Enum.GetNames(typeof(normeto.libs.ProfessionalReferral.proRefFields));
						// Reads the tags from "a" up to and including the letter at 97 plus the
						// number of proRefFields names; with 5 names that is "a" to "f", six
						// columns.
						for (char charo = 'a'; charo <= 97 + farrs.Length; charo++) {
							if (charo != 'a') {
								// Commas go only between fields, so there is none before the
								// first.
								sb.Append(',');
							}
                            // Each value passes through validateStrCSV before it is appended.
                            sb.Append(normeto.opti.utilities.Utilities.validateStrCSV(normeto.libs.CNIcomponent.getStrFromXML(item, charo.ToString())));
						}
						sb.AppendLine();
					}
					System.IO.File.WriteAllText(saveDiag.FileName, sb.ToString());
				} catch (Exception) {
					// couldn't get write to file, so we can't do anything
				}
			}
		}

		private void button6_VisibilityChanged(object sender, EventArgs e) {
			// Keeps the Import button's visibility tied to Export's.
			btnImport.Visible = btnExport.Visible;
		}

		/// <summary>
		/// Adds an item in the way the current page, tab or visible drug panel calls for.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e) {

			if (current_combo == cboPages.CBO_DRUG_RX && current_tp == 5) {
				// On this tab, adding marks the selected entry with a leading "*", and never adds
				// a second one.
				string changeThisName = (string)defaultsListBox.SelectedItem;
				if (!changeThisName.StartsWith("*")) {
					defaultsListBox.Items[defaultsListBox.SelectedIndex] = "*" + changeThisName;
				}
			} else if (panelDrugInteractions.Visible) {
				new Callaren.adminPage_InteractionAdd(admin, new EventHandler(updateDrugInteraction)).Show();
			} else if (panelDrugFormulary.Visible) {
				new Callaren.recPage_formulary(new normeto.libs.MedicationOrder(), new EventHandler(updateDrugFormulary), 0);
			} else if (panelDrugSystemic.Visible) {
				new Callaren.adminPage_MedAdd(admin, new EventHandler(updateDrugSystemic)).Show();
			} else if (panelDrugSig.Visible) {
				new Callaren.adminPage_MedSig(new EventHandler(updateDrugSig), new normeto.libs.sigList(string.Empty, new List<normeto.libs.MedOrderSIG>(), true, true)).Show();
			} else if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2) {
				DownloadCollection lensStyles = admin.getList_LensStyle();

				string[] colNames = new string[] { "Style Name" };
				string[] propNames = new string[] { "Name" };
				normeto.libs.search_form frmSearch = normeto.libs.search_form.get_search_form<DownloadItem>(admin, colNames, propNames, "Add Lens Style", "Style Name", lensStyles.Items);
				
				if (frmSearch.ShowDialog().Equals(DialogResult.OK)) {
					// The new row belongs to tab 2, so that tab is selected before the row is
					// added; the list is then re-sorted.
					defaultsTabControl.SelectedIndex = 2;
					string[] values = new string[] { frmSearch.chosenValue, "", ""};
					listView1.Items.Add(new ListViewItem(values));
					listView1.Sort();
				}
			} else if (this.current_combo.Equals(cboPages.CBO_FRAMES_PAGE) && this.current_tp == 16) {
				//open patient field options list
				if (this.patient_field_list == null || this.patient_field_list.IsDisposed || !this.patient_field_list.Visible) {
					// Reached only when no field list is open and visible; each new instance gets
					// its own FieldSelected subscription, and an existing one is simply brought to
					// the front.
					this.patient_field_list = new adminPage_fields_lv(this.patientValidator.GetEligibleFields(), "Patient Fields");
					this.patient_field_list.FieldSelected += new EventHandler<adminPage_fields_lv.FieldSelectedEventArgs>(patient_FieldSelected);
				}
				this.patient_field_list.Show();
				this.patient_field_list.BringToFront();
			} else if (current_combo == cboPages.CBO_MARKETING && current_tp == 0) {
				// Handle Market Order...
				if (marketCollection == null) marketCollection = new normeto.libs.MarketCollection();
				// The collection is created on first use, so nextId can supply the new market's
				// Id.
				adminPage_def_market pgMk = new adminPage_def_market(admin, new EventHandler<normeto.libs.MarketEventArgs>(marketChanged_Target), marketCollection.nextId, null, normeto.libs.Market.Mode.Add);
				pgMk.ShowDialog();
			} else {
				// The default case is a plain text prompt, handled by addItem2.
				normeto.libs.admin_pu.find_admin_pu(admin, "Enter text for ComboBox", "New Text Value:", false, new EventHandler(addItem2), false);
			}
		}

		private void defaultsComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			// redraw gets true when the control raised the event, and false when the method is
			// called directly with a null sender.
			redraw(sender!=null);
			defaultsComboBox.Focus();
		}

		/// <summary>
		/// Filters the lens-style rows of data[11][2] down to those that fit the chosen style and
		/// material.
		/// </summary>
		private void comboLensMater_SelectedIndexChanged(object sender, EventArgs e) {
			// The lens list is loaded on first use.
			if (lensListFromDB == null) loadDBLensList();

			VSP_Lens_VisionType lensStyle = null; 
			VSP_Lens_MaterialType lensMater = null;

			// If loading left the list null, neither combo is read, so the else branch below runs.
			if (lensListFromDB != null) {
				if (comboLensStyle.SelectedItem != null && comboLensStyle.SelectedItem is DownloadItem) {
					lensStyle = (VSP_Lens_VisionType)((DownloadItem)comboLensStyle.SelectedItem).baseobj;
				}
				if (comboLensMater.SelectedItem != null && comboLensMater.SelectedItem is DownloadItem) {
					lensMater = (VSP_Lens_MaterialType)((DownloadItem)comboLensMater.SelectedItem).baseobj;
				}
			}

			if (lensMater != null) {
				List<string> levitTrifocals = new List<string>();
				// Collects the externalId of each lens that passes both filters; these are
				// compared with each row's "c" value.
				foreach (VSP_Lens lens in lensListFromDB) {
					if (Utils.passesFilter(lens, lensStyle) &&
						Utils.passesFilter(lens, lensMater)) {
						levitTrifocals.Add(lens.externalId);
					}
				}
				List<LVIhelper> result = new List<LVIhelper>();
				{
					// Checks that page 11 and its tab 2 exist before indexing into them.
					if (normeto.opti.utilities.NORMETOArray.getItemAtIndex(data, 11) != null && normeto.opti.utilities.NORMETOArray.getItemAtIndex(data[11], 2) != null) {
						for (int i = 0; i < data[11][2].Length; i++) {
							string tofil = normeto.libs.CNIcomponent.getStrFromXML(data[11][2][i], "c");
							// LVIhelper keeps each row's text together with its index in
							// data[11][2].
							if (levitTrifocals.Contains(tofil))
								result.Add(new LVIhelper(data[11][2][i], i));
						}
					}
				}
				addListToLV(result);
			} else {
				// With no material chosen, falls back to the style handler, or to the tab handler
				// when no style is chosen either.
				if (comboLensStyle.SelectedItem is DownloadItem)
					comboLensStyle_SelectedIndexChanged(null, null);
				else
					defaultsTabControl_SelectedIndexChanged(null, null);
			}
		}
	}//END CLASS DEFINITION adminPage_def
}//END NAMESPACE Insight3
