/*
 * Handles the record page's buttons and events. It opens prescription view windows, adds, removes
 * and reorders tabs, switches the move and re-order editing modes, saves edited templates, imports
 * a contact lens prescription, builds routing slips, recounts a procedure's filled fields and
 * checks drug allergy and drug-drug interactions. The names array runs in parallel with
 * tabControl1.TabPages, so each add, remove or swap here changes both at the same index. Several
 * handlers only open another window and pass a callback, such as updateMedRecAcctid,
 * changeMedRecTemplate2 or savedTabs2, which carries the work on once the user finishes there.
 */
namespace Insight3 {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using GaldeRel;
	using normeto.libs;
	using Callaren;
	using CNI_Interface;
	using normeto.opti.utilities;

	public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage {

		/// <summary>
		/// Any prescription view already held in rppv is closed first, so only one is open at a
		/// time; the spectacle view passes true and no save callback.
		/// </summary>
		private void button21_Click(object sender, EventArgs e) {
			if (rppv != null) {
				rppv.Close();
			}

			rppv = new recPage_pres_view(admin, "Spectacle RX",
				gbSPrx, true, null, getDoctorID(), getMedRecDate(), this);
		}

		/// <summary>
		/// Same flow as the spectacle button but for the contact lens group box, passing false and
		/// saveEditCLRX as the save callback.
		/// </summary>
		private void button22_Click(object sender, EventArgs e) {
			if (rppv != null) {
				rppv.Close();
			}

			rppv = new recPage_pres_view(admin, "Contact Lens RX",
				gbCLrx, false, saveEditCLRX, getDoctorID(), getMedRecDate(), this);
		}

		/// <summary>
		/// The prescription tab is never removed, and the drug tab only when the ini flag editDrug
		/// is true; only a Yes answer removes, while No and Cancel leave everything as is.
		/// </summary>
		private void button3_Click(object sender, EventArgs e) {
			int selindex = tabControl1.SelectedIndex;
			if (names[selindex].pres) {
				MessageBox.Show("Can not remove the Prescription tab",
					"Invalid");
			} else if (names[selindex].drug
				&& !NORMETOAdmin.getBoolIniVal("editDrug")) {
				MessageBox.Show("Can not remove the Drug tab",
					"Invalid");
			} else {
				if (DialogResult.Yes.Equals(MessageBox.Show
						("Are you sure you want to remove this tab?",
						"Remove Tab?", MessageBoxButtons.YesNoCancel))) {
					//remove the tabpage from the names array
					int length = names.Length - 1;
					// Builds a copy one shorter that skips selindex and shifts later entries down;
					// with four tabs and selindex 1, temp becomes names[0], names[2], names[3].
					RecTabPage[] temp = new RecTabPage[length];
					for (int i = 0; i < names.Length; i++) {
						if (i != selindex) {
							if (i > selindex)
								temp[i - 1] = names[i];
							else
								temp[i] = names[i];
						}
					}
					names = temp;
					//remove the indexed shortcut
					TabPage selTP = tabControl1.TabPages[selindex];
					tabControl1.TabPages.Remove(selTP);
					tabControl1.Refresh();
					// Keeps the same index selected when a tab slid into it, otherwise the
					// previous one; removing index 2 of three tabs leaves two, so index 1 is
					// selected.
					if (tabControl1.TabPages.Count > selindex)
						tabControl1.SelectedIndex = selindex;
					else
						tabControl1.SelectedIndex = selindex - 1;
				}
			}
		}

		/// <summary>
		/// Appends a placeholder RecTabPage and a matching TabPage with default titles, so names
		/// and TabPages keep the same length and order.
		/// </summary>
		private void button4_Click(object sender, EventArgs e) {
			RecTabPage tp = new RecTabPage(false, false, false, false,
				"Shortcut Name", "Name of Tab", 0, false);
			int length = names.Length + 1;
			RecTabPage[] temp = new RecTabPage[length];
			Array.Copy(names, 0, temp, 0, names.Length);
			temp[names.Length] = tp;
			names = temp;

			TabPage newPage = new TabPage("Name of Tab");
			newPage.AutoScroll = true;
			newPage.MouseDown += MouseDown_TabPage;
			tabControl1.TabPages.Add(newPage);
		}

		/// <summary>
		/// Swaps the selected tab with its left neighbour in both names and TabPages and keeps it
		/// selected; nothing happens on the first tab.
		/// </summary>
		private void button5_Click(object sender, EventArgs e) {
			int selTP = tabControl1.SelectedIndex;
			if (selTP != 0) {
				// The left page is held in tp before its slot is overwritten so it can be put back
				// at selTP.
				TabPage tp = tabControl1.TabPages[selTP - 1];
				RecTabPage rtp = names[selTP - 1];
				names[selTP - 1] = names[selTP];
				names[selTP] = rtp;
				tabControl1.TabPages[selTP - 1] = tabControl1.TabPages[selTP];
				tabControl1.TabPages[selTP] = tp;
				tabControl1.SelectedIndex = selTP - 1;
				// adjustRecForProc gets the index before the move and the direction -1.
				adjustRecForProc(selTP, -1);
			}
		}

		/// <summary>
		/// Mirror of the move-left button: swaps with the right neighbour and does nothing on the
		/// last tab.
		/// </summary>
		private void button6_Click(object sender, EventArgs e) {
			int selTP = tabControl1.SelectedIndex;
			if (selTP != tabControl1.TabCount - 1) {
				TabPage tp = tabControl1.TabPages[selTP + 1];
				RecTabPage rtp = names[selTP + 1];
				names[selTP + 1] = names[selTP];
				names[selTP] = rtp;
				tabControl1.TabPages[selTP + 1] = tabControl1.TabPages[selTP];
				tabControl1.TabPages[selTP] = tp;
				tabControl1.SelectedIndex = selTP + 1;
				adjustRecForProc(selTP, 1);
			}
		}

		/// <summary>
		/// When the button reads Re-Order, this enters the mode where text boxes are editable and
		/// the hidden Tag text boxes appear; any other caption enters the mode where text boxes are
		/// read-only and take the mouse and key handlers used to pick and move items.
		/// </summary>
		private void button7_Click(object sender, EventArgs e) {
			bool gotorvalue = true;
			// Clear the list of selected objects incase there was any previously.
			while (editRecsSelectedFields.Count != 0) {
				removeEditRecsSelected(0);
			}
			if (string.Equals(button7.Text, "Re-Order")) {
				button7.Text = "Move Items";
				gotorvalue = false;
			} else {
				button7.Text = "Re-Order";
			}
			for (int p = 0; p < tabControl1.TabCount; p++) {
				TabPage tp = tabControl1.TabPages[p];
				// The prescription tab's controls are skipped in both modes.
				if (!names[p].pres) {
					for (int i = 0; i < tp.Controls.Count; i++) {
						Control ctrl = tp.Controls[i];
						if (ctrl is NORMETOTextBox) {
							if (gotorvalue) {
								((NORMETOTextBox)ctrl).ReadOnly = true;
								ctrl.MouseDown += OnMouseDown;
								ctrl.MouseDoubleClick += OnDoubleClick;
								ctrl.GotFocus += OnGotFocus;
								ctrl.KeyDown += moveItem;
								ctrl.Leave -= tabIndexChanged;
							} else {
								((NORMETOTextBox)ctrl).ReadOnly = false;
								ctrl.MouseDown -= OnMouseDown;
								ctrl.MouseDoubleClick -= OnDoubleClick;
								ctrl.GotFocus -= OnGotFocus;
								ctrl.KeyDown -= moveItem;
								ctrl.Leave += tabIndexChanged;
							}
						} else if (gotorvalue) {
							// The current TabIndex is kept as the fallback if the Tag text cannot
							// be read.
							int tabInd = ctrl.TabIndex;
							if (ctrl.Tag is TextBox) {
								((TextBox)ctrl.Tag).Visible = false;
								string text = ((TextBox)ctrl.Tag).Text;
								try {
									// Reads the number before the first space of the Tag text as
									// the tab index, so "12 Name" gives 12; with no space IndexOf
									// returns -1 and Substring throws, which is logged and leaves
									// the old index.
									tabInd = int.Parse(text.Substring(0, text.IndexOf(" ")));
								} catch (Exception ex) {
									Logger.WriteError(ex);
								}
								ctrl.TabIndex = tabInd;
								ctrl.Visible = true;
							}
							// Removing each handler before adding it keeps it attached only once
							// when this mode is entered again; removing a handler that is not
							// attached does nothing.
							ctrl.MouseDown -= OnMouseDown;
							ctrl.MouseDoubleClick -= OnDoubleClick;
							ctrl.GotFocus -= OnGotFocus;
							ctrl.KeyDown -= moveItem;
							ctrl.MouseDown += OnMouseDown;
							ctrl.MouseDoubleClick += OnDoubleClick;
							ctrl.GotFocus += OnGotFocus;
							ctrl.KeyDown += moveItem;
							// Group boxes get the right-click menu, labels are left alone, and
							// other controls are raised in the z-order.
							if (ctrl is GroupBox) {
								ctrl.MouseClick -= groupBox_Edit_MouseClick;
								ctrl.MouseClick += groupBox_Edit_MouseClick;
							} else if (!(ctrl is Label))
								ctrl.BringToFront();
						} else {
							// In the other mode the Tag text box is shown on top at its control's
							// location, and tabIndexChanged is attached to its Leave event only
							// once.
							if (ctrl.Tag is TextBox) {
								((TextBox)ctrl.Tag).Visible = true;
								((TextBox)ctrl.Tag).Location = ctrl.Location;
								((TextBox)ctrl.Tag).Leave -= tabIndexChanged;
								((TextBox)ctrl.Tag).Leave += tabIndexChanged;
								((TextBox)ctrl.Tag).BringToFront();
							} else if (ctrl is GroupBox)
								ctrl.MouseClick -= groupBox_Edit_MouseClick;
						}
					}
				}
			}
		}
		/// <summary>
		/// A right click opens a one-item menu whose Tag holds the clicked box so sendBackGB can
		/// reach it; it also sets the static sendtobackclicked flag.
		/// </summary>
		private static void groupBox_Edit_MouseClick(
			object sender,
			MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				sendtobackclicked = true;
				ContextMenu cm = new ContextMenu();
				cm.Tag = sender;
				cm.MenuItems.Add("Send to Back", sendBackGB);
				// The screen mouse position is converted to the box's own coordinates, which Show
				// expects.
				Point pt = ((Control)sender).PointToClient(Control.MousePosition);
				cm.Show((Control)sender, pt);
			}
		}

		/// <summary>
		/// Sends the box behind its siblings and gives it the current value of the static
		/// sendToBackTabIndex counter, which then grows by one, so each box sent back gets a larger
		/// index.
		/// </summary>
		private static void sendBackGB(object sender, EventArgs e) {
			MenuItem cconmenu = (MenuItem)sender;
			((Control)cconmenu.Parent.Tag).SendToBack();
			((Control)cconmenu.Parent.Tag).TabIndex =
				sendToBackTabIndex++;
		}

		/// <summary>
		/// Clears the selection, then saves through rpe. In edit_arra_mode the field ids are
		/// negated and written to files; otherwise only entries with positive fid go into the
		/// template XML, and on a failed save the method stops with a message.
		/// </summary>
		private void button8_Click(object sender, EventArgs e) {
			if (editRecsSelectedFields != null)
				while (editRecsSelectedFields.Count > 0)
					removeEditRecsSelected(0);

			if (rpe != null) {
				saved_edit_mode = true;
				rpe.saveField();
				if (edit_arra_mode) {
					F9s[] tf9s = rpe.f9s;
					for (int i = 0; i < tf9s.Length; i++) {
						// Every fid's sign is flipped before the file is written; the same is done
						// to fields and pages below.
						tf9s[i].fid = -tf9s[i].fid;
					}
					admin.writeF9sFile(tf9s,
						NORMETOAdmin.MedRecDataType.MedRecord);
					Field[] tf = rpe.f;
					for (int i = 0; i < tf.Length; i++) {
						tf[i].fid = -tf[i].fid;
					}
					admin.writeFieldsFile(rpe.f,
						NORMETOAdmin.MedRecDataType.MedRecord);
					FieldPage[] tp = getFieldPages();
					for (int i = 0; i < tp.Length; i++) {
						tp[i].fid = -tp[i].fid;
					}
					admin.writePageFiles(null, tp,
						NORMETOAdmin.MedRecDataType.MedRecord);
				} else {
					MedRecTemplate mrt = new MedRecTemplate();
					mrt.F9sXML = NORMETOAdmin.convert2XML(removeNegative(rpe.f9s));
					mrt.FieldXML = NORMETOAdmin.convert2XML(removeNegative(rpe.f));
					mrt.PageXML = NORMETOAdmin.convert2XML(names, getFieldPages());
					if (!admin.saveTemplate(mrt)) {
						MessageBox.Show("There was an error in saving this template.");
						return;
					}
					// When rfp_changed is set, every RecForProc item in providerCmbBx is saved.
					if (rfp_changed) {
						for (int i = 0; i < providerCmbBx.Items.Count; i++) {
							if (providerCmbBx.Items[i] is RecForProc) {
								admin.saveRecForProc((RecForProc)providerCmbBx.Items[i]);
							}
						}
					}
				}
			}
			// The editor is closed and the user is asked about sharing; Yes loads the Updates
			// window, No calls closeMP, and a NORMETOException is only logged.
			if (sender != null) { // if sender is null, then we are not going back to arra
				mp.RemoveOwnedForm(rpe);
				rpe.Close();
				try {
					if (DialogResult.Yes.Equals(
						MessageBox.Show("Would you like to share these new templates with the GarteLix Community?",
							"Share Medical Record Updates",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1))) {
						admin.loadMainEH("Updates", new loadMainEventArgs(Utilities.mwtype.updates, acctid));
					} else {
						admin.closeMP();
					}
				} catch (NORMETOException ex) {
					Logger.WriteError((Exception)ex);
				}
			}
		}

		/// <summary>
		/// Keeps only entries whose fid is above zero, in their original order, so fid 0 is dropped
		/// as well; an empty array gives an empty array.
		/// </summary>
		private Field[] removeNegative(Field[] allfields) {
			List<Field> lf = new List<Field>();
			foreach (Field f in allfields) {
				if (f.fid > 0)
					lf.Add(f);
			}
			return lf.ToArray();
		}

		/// <summary>
		/// Same filter as the Field overload, for F9s entries.
		/// </summary>
		private F9s[] removeNegative(F9s[] allfields) {
			List<F9s> lf = new List<F9s>();
			foreach (F9s f in allfields) {
				if (f.fid > 0)
					lf.Add(f);
			}
			return lf.ToArray();
		}

		/// <summary>
		/// Takes the first compsRX entry whose start date-time text differs from midnight today and
		/// has a value under "CL" plus the selected tcCL index, such as "CL1" for the second tab;
		/// it logs the copy, shows it and stops.
		/// </summary>
		private void Import_CL_Click(object sender, EventArgs e) {
			for (int i = 0; i < compsRX.Length; i++) {
				if (!compsRX[i].startDateTime.ToString().Equals(DateTime.Today.ToString())) {//Tells if the start dates are different
					MedComp sel = compsRX[i]; // Gets the selected MedComp from the list of MedComps
					string clrx = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL" + tcCL.SelectedIndex.ToString());
					if (!string.IsNullOrEmpty(clrx)) {
						AuditLog_RecordAction al = new AuditLog_RecordAction(acctid,null, false,
								 null, sel.startDateTime, "mcrx", 0L, NORMETOAdmin.DataType.MedCompData);
						al.description = "MedComp RX->Contact Lens RX";
						AuditLog_RecordAction.AddWrapper wrap = new AuditLog_RecordAction.AddWrapper(al);
						AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.CopiedOver, "Copying", "old Contact Lens RX to current MedComp");
						AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displayed, "Displaying", null);
						// Both last indexes are reset to -1 before displayCL runs.
						lastclindex1 = lastclindex2 = -1;
						displayCL(clrx,false);
						// Only the first prescription tab is flagged to be saved.
						for (int p = 0; p < names.Length; p++) {
							if (names[p].pres) {
								names[p].save = true;
								break;
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Any open routing slip is closed. A stored slip is reused with the current doctor, or a
		/// new one is built from the record's diagnosis and bill codes, and USE_DEFAULT_RSLIP then
		/// picks which form shows it.
		/// </summary>
		private void button9_Click(object sender, EventArgs e) {
			Utilities.closeRslip();
			AuditLog_RecordAction.AddWrapper wrap = null;
			Rslip rslip = this.admin.getRslip(acctid,ref wrap);
			if (rslip == null) {
				rslip = new Rslip(acctid, getDiagCodesFromMedRecs(false),
					getBillCodesFromMedRecs(),
					(JitemData[])null, getDoctorID(),false);
			} else
				rslip.empid = getDoctorID();
			generateRSLIP(rslip);
			if (Utilities.USE_DEFAULT_RSLIP.Value) {
				Utilities.setRslip(new recPage_rslip(admin, acctid, rslip));
			} else {
				Utilities.setRslip(new Callaren.routing_slip(admin, acctid, rslip,
					getDiagCodesFromMedRecs(false), getBillCodesFromMedRecs()));
			}
		}

		/// <summary>
		/// Calcuate the Body Mass Index
		/// </summary>
		private void calcBMI(object sender, EventArgs e) {
			// Looks up control -17 on tab 0 of tp_arra and, if it is a Button, runs its click
			// handler with textchanging and initialLoadingOfPageNoLinking set to false, then
			// restores both flags.
			Control shmeat = findControl(-17, 0, null, tp_arra);
			if (shmeat != null && shmeat is Button) {
				bool tchange = textchanging;
				textchanging = false;
				bool initload = initialLoadingOfPageNoLinking;
				initialLoadingOfPageNoLinking = false;
				medrecBtn_Click(shmeat, null);
				initialLoadingOfPageNoLinking = initload;
				textchanging = tchange;
			}
		}

		/// <summary>
		/// For each category of current_rbc, counts filled controls among its pairs, skipping pairs
		/// whose tab is beyond the current tab count or whose control is not found. The count goes
		/// into column 3 of the listView2 row with the same index, and categories past the last row
		/// are counted but not shown.
		/// </summary>
		private void calcRFP() {
			if (current_rbc != null) {
				if (CNIArray.NotNullOrEmpty(current_rbc.cats)) {
					for (
						int i = 0; i < current_rbc.cats.Length; i++) {
						List<Control> ls = new List<Control>();
						int count = 0;
						if (CNIArray.NotNullOrEmpty(
							current_rbc.cats[i].pairs)) {
							for (int a = 0;
								a < current_rbc.cats[i].pairs.Length; a++) {
								if (current_rbc.cats[i].pairs[a].tab
									< tabControl1.TabCount) {
									Control ctrl = findControl(current_rbc.cats[i].pairs[a].fid,
										current_rbc.cats[i].pairs[a].tab, null, null);
									if (ctrl != null) {
										ls.Add(ctrl);
										if (MedComp.getFilled(ctrl))
											count++;
									}
								}
							}
						}

						if (i < listView2.Items.Count) {
							listView2.Items[i].SubItems[3].Text = count.ToString();
							// Meeting the requirement turns the row green and sets blank text
							// boxes to ok; with required 2 and two of three fields filled, the row
							// turns green and the empty third box becomes ok.
							if (count >= current_rbc.cats[i].required) {
								listView2.Items[i].ForeColor = Color.Green;
								for (int a = 0; a < ls.Count; a++) {
									if (ls[a] is NORMETOTextBox) {
										NORMETOTextBox ctb = (NORMETOTextBox)ls[a];
										if (ctb != null
											&& string.Equals(ctb.Text, "")
											&& ctb.status != MedComp.tbstatus.ok)
											ctb.setStatus(MedComp.tbstatus.ok);
									}
								}
							} else {
								listView2.Items[i].ForeColor = Color.Red;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks getPermission for the acctid change; the change itself is not made here.
		/// </summary>
		private void changeAcctid(object sender, EventArgs e) {
			getPermission(getpermission.changeMedRecInfoAcctid);
		}

		/// <summary>
		/// Asks getPermission for the date change in the same way.
		/// </summary>
		private void changeDate(object sender, EventArgs e) {
			getPermission(getpermission.changeMedRecInfoDate);
		}

		/// <summary>
		/// Opens the patient finder with updateMedRecAcctid as the callback for the chosen patient.
		/// </summary>
		private void changeMedRecAcctid() {
			Callaren.findPat.getPat(updateMedRecAcctid, true);
		}

		/// <summary>
		/// Opens a date popup in the given format that reports back through updateMedRecDate.
		/// </summary>
		private void changeMedRecDate() {
			new admin_pu_date(updateMedRecDate,
				false, "MM/dd/yyyy h:mm tt");
		}

		/// <summary>
		/// Only allowed when onTop is set and the page is not in edit mode; the chooser starts from
		/// savetemplatid and reports back to changeMedRecTemplate2.
		/// </summary>
		private void changeMedRecTemplate(object sender, EventArgs e) {
			if (!onTop || Utilities.recPage_edit_mode) {
				MessageBox.Show("Only tabs on today's date can be modified");
				return;
			}
			new recPage_changeTemplate(admin, savetemplatid, changeMedRecTemplate2);
		}

		/// <summary>
		/// sender carries the chosen template id, and null leaves everything unchanged; the records
		/// window is then reloaded for acctid at editDate, and on failure the user is told to
		/// reopen the records.
		/// </summary>
		private void changeMedRecTemplate2(object sender, EventArgs e) {
			if (sender != null) {
				savetemplatid = (string)sender;
				try {
					admin.loadMainEH(null,
						new loadMainEventArgs(Utilities.mwtype.recs,
						acctid, 0, editDate));
				} catch (Exception ex) {
					Logger.WriteError(ex);
					MessageBox.Show("You will have to leave the records and come back for this change to register.");
				}
			}
		}

		/// <summary>
		/// Recursively swaps each TextBox under ctrl for a CNILinkableTextBox with the same name,
		/// size, location, tab index and child position, wiring handlers by name; it returns true
		/// only when ctrl itself was a TextBox.
		/// </summary>
		private bool changePerscriptionToCNITB(Control ctrl) {
			if (ctrl is TextBox) {
				BorderStyle bdr = BorderStyle.Fixed3D;
				if (Utilities.recPage_hidebox)
					bdr = BorderStyle.None;
				CNILinkableTextBox tb = new CNILinkableTextBox(
					false, ctrl.Width, ctrl.Height, ctrl.Parent,
					new string[0][], bdr);
				tb.Name = ctrl.Name;

				if (string.Equals(ctrl.Name, "sp_0") ||
					string.Equals(ctrl.Name, "sp_10")) {
					EventHandler eventHandler = new EventHandler(genPers);
					tb.TextChanged += eventHandler;
				} else if (string.Equals(ctrl.Name, "sp_1") ||
										 string.Equals(ctrl.Name, "sp_2") ||
										 string.Equals(ctrl.Name, "sp_3") ||
										 string.Equals(ctrl.Name, "sp_11") ||
										 string.Equals(ctrl.Name, "sp_12") ||
										 string.Equals(ctrl.Name, "sp_13")) {
					tb.Leave += leaveSPRX;
					tb.Leave += genPersBack;
				} else if (string.Equals(ctrl.Name, "sp_6") ||
										 string.Equals(ctrl.Name, "sp_16")) {
					tb.Leave += leaveSPRX;
				} else if (string.Equals(ctrl.Name, "sp_20")) {
					tb.f9s = spnotes;
				}

				tb.Enter += displaySlider;

				tb.Location = ctrl.Location;
				tb.TabIndex = ctrl.TabIndex;

				// The old child index is read before adding, so the new box takes the old one's
				// place before the old one is removed and disposed.
				int index = ctrl.Parent.Controls.IndexOf(ctrl);
				tb.TextChanged += fieldTextChanged;
				ctrl.Parent.Controls.Add(tb);
				ctrl.Parent.Controls.SetChildIndex(tb, index);
				ctrl.Parent.Controls.Remove(ctrl);
				ctrl.Dispose();
				return true;
			} else {
				// Each swap adds, reorders and removes one child, so the count and position stay
				// the same and index i is still valid for the next child.
				for (int i = 0; i < ctrl.Controls.Count; i++) {
					ctrl.SuspendLayout();
					changePerscriptionToCNITB(ctrl.Controls[i]);
					ctrl.ResumeLayout();
				}
				return false;
			}
		}

		/// <summary>
		/// Closes any open saved-tabs dialog, keeps the same today-only rule, and passes all tab
		/// names plus those flagged to save.
		/// </summary>
		private void changeSaveTabs(object sender, EventArgs e) {
			if (rst != null) {
				rst.Close();
			}
			if (!onTop || Utilities.recPage_edit_mode) {
				MessageBox.Show("Only tabs on today's date can be modified");
				return;
			}

			List<String> ls1 = new List<string>();
			List<String> ls2 = new List<string>();
			for (int i = 0; i < names.Length; i++) {
				ls1.Add(names[i].name);
				if (names[i].save) {
					ls2.Add(names[i].name);
				}
			}
			rst = new Callaren.recPage_savedTabs(ls1, ls2, savedTabs2);
		}

		/// <summary>
		/// Stores the checkbox state on the selected tab's RecTabPage.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			bool pos = checkBox1.Checked;
			names[tabControl1.SelectedIndex].show_old = pos;
		}

		/// <summary>
		/// Stores the checkbox state on the selected tab's RecTabPage, like checkBox1.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, EventArgs e) {
			bool pos = checkBox2.Checked;
			names[tabControl1.SelectedIndex].show_scs = pos;
		}

		/// <summary>
		/// Only runs when the box has a linked medication; it logs the display, then shows one
		/// warning for each allergy match found for the current patient.
		/// </summary>
		private void checkDrugAllergyInter(object sender, EventArgs e) {
			NORMETOTextBox cntb = (NORMETOTextBox)sender;

			if (cntb.getMed() != null) {
				AuditLog_RecordAction.AddWrapper wrap = null;
				List<drugallergyWrapper> lw = drugallergyWrapper.checkMedication(cntb.getMed(), Utilities.current_acctid,
					admin, out wrap);
				AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displayed, "Allergy Warning Message Box");
				foreach (drugallergyWrapper dw in lw) {
					showAllergyWarning(cntb, dw.allergy.Drug, dw.allergy.Severity);
				}
			}
		}

		//if a drug interaction connected to this drug or connected to a medication already in the 
		//med rec is found, all involved medications will be shown in the warning 
		private void checkDrugDrugInter(object sender, EventArgs e) {
			NORMETOTextBox cntb = (NORMETOTextBox)sender;
			CNIMedList medlist = (CNIMedList)findControl(-5, 0, null,
				getDrugTab(), null);

			List<AuditLog_RecordAction.AddWrapper> wraps = null;
			List<drugInteractionWrapper> lw;
			List<drugInteractionWrapper> intersForDrug;
			if (cntb.getMed() != null) {
				Medication med = cntb.getMed();
				lw = drugInteractionWrapper.getPatientConflictsWithDrug(
					med, Utilities.current_acctid, admin, out wraps);
				intersForDrug = drugInteractionWrapper.interactionsContainingDrug(
					med, admin);
				string displayAL = "Displaying Medication(s) in Drug Interaction Warning Message Box";
				for (int i = 0; i < intersForDrug.Count; i++) {
					drugInteractionWrapper dw = intersForDrug[i];
					// If the entered drug is DrugA, its partner is DrugB; otherwise the partner is
					// DrugA.
					if (med.Equals(dw.interaction.DrugA, false)) {
						if (hasDrugInOldDrugFields(dw.interaction.DrugB, cntb, dw)) {
							AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, displayAL);
							showDrugWarning(cntb, dw);
						}
						if (hasDrugInNewDrugFields(dw.interaction.DrugB, medlist, dw)) {
							AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, displayAL);
							showDrugWarning(cntb, dw);
						}
					} else {
						if (hasDrugInOldDrugFields(dw.interaction.DrugA, cntb, dw)) {
							AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, displayAL);
							showDrugWarning(cntb, dw);
						}
						if (hasDrugInNewDrugFields(dw.interaction.DrugA, medlist, dw)) {
							AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, displayAL);
							showDrugWarning(cntb, dw);
						}
					}
				}
			} else {
				string text = cntb.Text;
				lw = drugInteractionWrapper.getDrugDrugInteractions(
					text, Utilities.current_acctid, admin, out wraps);
				intersForDrug = drugInteractionWrapper.interactionsContainingDrug(text, admin);
				for (int i = 0; i < intersForDrug.Count; i++) {
					drugInteractionWrapper dw = intersForDrug[i];
					// On the text path only interactions that contain the typed name are checked.
					if (dw.containsDrug(text)) {
						if (dw.interaction.DrugA.nameSearchMatches(text, true)) {
							if (hasDrugInOldDrugFields(dw.interaction.DrugB, cntb, dw)) {
								AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, "in Drug Interaction Warning Message Box");
								showDrugWarning(cntb, dw);
							}
							if (hasDrugInNewDrugFields(dw.interaction.DrugB, medlist, dw)) {
								AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, "in Drug Interaction Warning Message Box");
								showDrugWarning(cntb, dw);
							}
						} else {
							if (hasDrugInOldDrugFields(dw.interaction.DrugA, cntb, dw)) {
								AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, "in Drug Interaction Warning Message Box");
								showDrugWarning(cntb, dw);
							}
							if (hasDrugInNewDrugFields(dw.interaction.DrugA, medlist, dw)) {
								AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, "in Drug Interaction Warning Message Box");
								showDrugWarning(cntb, dw);
							}
						}
					}
				}
			}

			// After the interaction scan, each conflict in lw for the current patient is also
			// shown.
			AuditLog_RecordAction.convertAndAdd(wraps, NORMETOAdmin.DataActionType.Displayed, "in Drug Interaction Warning Message Box");

			for (int i = 0; i < lw.Count; i++) {
				drugInteractionWrapper dw = lw[i];
				showDrugWarning(cntb, dw);
			}
		}

		/// <summary>
		/// Returns true when any order in the list's MedRecMeds has a Drug equal to med, and false
		/// when list, med or MedRecMeds is null; each item is cast to MedicationOrder.
		/// </summary>
		private bool hasDrugInNewDrugFields(Medication med, CNIMedList list, drugInteractionWrapper wrap) {
			if (list == null || med == null)
				return false;
			List<BasicOrder> li = list.MedRecMeds;
			if (li != null) {
				foreach (BasicOrder bo in li) {
					MedicationOrder mo = (MedicationOrder)bo.Item;
					if (med != null && med.Equals(mo.Drug, false))
						return true;
				}
			}
			return false;
		}

		private bool hasDrugInOldDrugFields(Medication med, NORMETOTextBox text, drugInteractionWrapper wrap) {
			// Checks the fields with ids 43, 48, 53 and 58 in the same parent as text, skipping
			// text itself, by linked medication or else by name match on the field's text.
			string[] tabids = new [] { "43", "48", "53", "58" };
			foreach (string s in tabids) {
				NORMETOTextBox tb = (NORMETOTextBox)findControl(int.Parse(s), 0, null, text.Parent);
				if (tb == text) {
					continue;
				}
				if (tb.getMed() != null) {
					Medication medItem = tb.getMed();
					if (med.Equals(medItem, false)) {
						return true;
					}
				} else {
					string oldDrugFieldDrug = tb.Text;
					if (med.nameSearchMatches(oldDrugFieldDrug, true)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks to see if any required fields have not been filled out.  
		/// </summary>
		/// <returns>tells if leaving the page has been canceled</returns>
		public override bool checkReadyToSave() {
			// Only runs when a procedure is set. For each required tab with a blank field, it
			// selects that tab, focuses the field and asks; No returns false, Yes goes on to the
			// next tab, and true is returned when no tab stops it.
			if (current_rbc != null) {
				for (int i = 0; i < names.Length; i++) {
					if (names[i].status == MedComp.tbstatus.required) {
						NORMETOTextBox tb = getRequiredField(i);
						if (tb != null) {
							tabControl1.SelectedIndex = i;
							tb.Focus();
							if (DialogResult.No.Equals(MessageBox.Show("For this Procedure there is a required Field, " +
																															 "which is still blank.  " +
																															 "Would you like to Force a Leave, " +
																															 "without updating this field?",
								"Required Field Blank",
								MessageBoxButtons.YesNo))) {
								return false;
							}
						}
					}
				}
			}
			return true;
		}
	}
}
