/*
 * Handles the record page's buttons and menus for tab upkeep, item layout, template saving,
 * contact lens import, routing slips and medication warnings. The `names` array runs parallel to
 * tabControl1.TabPages: entry i describes tab page i, so every add, remove or move changes both in
 * the same order. button7 switches the template editor between moving items and numbering their
 * tab order, and button8 commits the editor `rpe` either as Arra data or as a saved template. The
 * drug checks find the other medication of each known interaction among earlier and current drug
 * fields, and record a single audit view entry per check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
	public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage
	{
		private void menuItem15_Click(object sender, EventArgs e)
		{
			// The template editor is reached only through getPermission with the edit-templates
			// request, not opened here.
			getPermission(getpermission.editMedRecTemplates);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// Constructing the window is all the call does; the instance is not kept.
			new Callaren.show_files(admin, acctid);
		}

		private void button21_Click(object sender, EventArgs e)
		{
            // Only one prescription view is held in rppv, so the previous one is closed before
            // either kind is opened.
            if (rppv != null) rppv.Close();
			// The spectacle view gets true and no callback; the contact lens view below gets false
			// and saveEditCLRX as its callback.
			rppv = new recPage_pres_view(admin, "Spectacle RX", gbSPrx, true, null, getDoctorID(), getMedRecDate(), this);
		}

		private void button22_Click(object sender, EventArgs e)
		{
            if (rppv != null) rppv.Close();
            rppv = new recPage_pres_view(admin, "Contact Lens RX", gbCLrx, false, new EventHandler(saveEditCLRX), getDoctorID(), getMedRecDate(), this);
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// The selected index addresses both the tab page and its entry in names.
			int i = tabControl1.SelectedIndex;
			// The prescription tab can never be removed; the drug tab is refused only while the
			// ini setting reads false. Only a Yes answer removes; No and Cancel leave everything
			// as is.
			if (names[i].pres)
                MessageBox.Show("Can not remove the Prescription tab", "Invalid");
            else if (names[i].drug && !IniSettings.GetIniValue<bool>(IniSettings.Settings.RecPage_Remove_Drug_DisplayErrorMessage))
                MessageBox.Show("Can not remove the Drug tab", "Invalid");
            else if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove this tab?", "Remove Tab?", MessageBoxButtons.YesNoCancel)))
            {
                // Rebuilds names without entry i, shifting later entries down one: with 4 entries
                // and i 1, the new array holds old entries 0, 2 and 3.
                int newlength = names.Length - 1;
                RecTabPage[] newnames = new RecTabPage[newlength];
                for (int j = 0; j < names.Length; j++)
                {
                    if (j != i)
                    {
                        if (j > i)
                        {
                            newnames[j - 1] = names[j];
                        }
                        else
                        {
                            newnames[j] = names[j];
                        }
                    }
                }
                // names shrinks before the page is removed so both lists keep the same order.
                names = newnames;
                TabPage tp = tabControl1.TabPages[i];
                tabControl1.TabPages.Remove(tp);
                tabControl1.Refresh();

                // The tab that slid into index i is selected; when the last tab was removed, its
                // left neighbour is. Example: removing index 3 of 4 leaves 3 tabs, so index 2 is
                // selected.
                if (tabControl1.TabPages.Count > i)
                {
                    tabControl1.SelectedIndex = i;
                }
                else
                {
                    tabControl1.SelectedIndex = i - 1;
                }
            }
		}

		private void button4_Click(object sender, EventArgs e)
		{
			// New tabs start with placeholder shortcut and tab names and all flags false.
			RecTabPage rtp = new RecTabPage(false, false, false, false, "Shortcut Name", "Name of Tab", 0, false);
			int newlength = names.Length + 1;
			RecTabPage[] newnames = new RecTabPage[newlength];
			// The new entry is appended last, matching the TabPage added last below.
			System.Array.Copy(names, 0, newnames, 0, names.Length);
			newnames[names.Length] = rtp;
			names = newnames;
			TabPage c = new TabPage("Name of Tab");
			c.AutoScroll = true;
			// New pages get the same MouseDown_TabPage handler as the rest.
			c.MouseDown += new MouseEventHandler(MouseDown_TabPage);
			tabControl1.TabPages.Add(c);
		}

		private void button5_Click(object sender, EventArgs e)
		{
			// The first tab cannot move left.
			int i = tabControl1.SelectedIndex;
			if (i != 0)
			{
				// Entry and page are swapped together, the selection follows the moved tab, and
				// adjustRecForProc is told the old index and the direction -1.
				TabPage c = tabControl1.TabPages[i - 1];
				RecTabPage rtp = names[i - 1];
				names[i - 1] = names[i];
				names[i] = rtp;
				tabControl1.TabPages[i - 1] = tabControl1.TabPages[i];
				tabControl1.TabPages[i] = c;
				tabControl1.SelectedIndex = i - 1;
				adjustRecForProc(i, -1);
			}
		}

		private void button6_Click(object sender, EventArgs e)
		{
			int i = tabControl1.SelectedIndex;
			// The last tab cannot move right; otherwise this mirrors button5 with direction +1.
			if (i != tabControl1.TabCount - 1)
			{
				TabPage c = tabControl1.TabPages[i + 1];
				RecTabPage rtp = names[i + 1];
				names[i + 1] = names[i];
				names[i] = rtp;
				tabControl1.TabPages[i + 1] = tabControl1.TabPages[i];
				tabControl1.TabPages[i] = c;
				tabControl1.SelectedIndex = i + 1;
				adjustRecForProc(i, 1);
			}
		}

		private void button7_Click(object sender, EventArgs e)
		{
            // The button text names the mode reached by the next click: if it read "Re-Order", the
            // page goes to tab-order numbering (reorder false); otherwise it goes to moving items
            // (reorder true).
            bool reorder = true;
            while (editRecsSelectedFields.Count != 0) removeEditRecsSelected(0);
            if (string.Equals(button7.Text, "Re-Order"))
			{
				button7.Text = "Move Items";
				reorder = false;
			}
			else
			{
				button7.Text = "Re-Order";
			}
			for (int i = 0; i < tabControl1.TabCount; i++)
			{
				TabPage tp = tabControl1.TabPages[i];
				// Controls on prescription tabs are left untouched in both modes.
				if (!names[i].pres)
				{
					for (int j = 0; j < tp.Controls.Count; j++)
					{
						Control c = tp.Controls[j];
                        // Text boxes turn read-only with the select and move handlers when moving
                        // items, and editable with tabIndexChanged on Leave when numbering tab
                        // order.
                        if (c is NORMETOTextBox)
                        {
                            if (reorder)
                            {
                                ((NORMETOTextBox)c).ReadOnly = true;
                                c.MouseDown += new MouseEventHandler(OnMouseDown);
                                c.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
                                c.GotFocus += new EventHandler(OnGotFocus);
                                c.KeyDown += new KeyEventHandler(moveItem);
                                c.Leave -= new EventHandler(tabIndexChanged);
                            }
                            else
                            {
                                ((NORMETOTextBox)c).ReadOnly = false;
                                c.MouseDown -= new MouseEventHandler(OnMouseDown);
                                c.MouseDoubleClick -= new MouseEventHandler(OnDoubleClick);
                                c.GotFocus -= new EventHandler(OnGotFocus);
                                c.KeyDown -= new KeyEventHandler(moveItem);
                                c.Leave += new EventHandler(tabIndexChanged);
                            }
                        }
                        else if (reorder)
						{
							// When moving items, a control's tab index is read from its tag box,
							// whose text starts with the number: "12 Name" gives 12. Text with no
							// space makes Substring throw; that is logged and the current TabIndex
							// is kept. In numbering mode the tag box is shown at the control's
							// location, above it.
							int index = c.TabIndex;
							if (c.Tag is TextBox)
							{
								((TextBox)c.Tag).Visible = false;
								string tag = ((TextBox)c.Tag).Text;
								try
								{
									index = int.Parse(tag.Substring(0, tag.IndexOf(" ")));
								}
								catch (Exception ex)
								{
									Logger.WriteError(ex);
								}
								c.TabIndex = index;
								c.Visible = true;
							}
							// Each handler is removed before it is added, so repeated toggles
							// never attach it twice; removing one that is not attached has no
							// effect.
							c.MouseDown -= new MouseEventHandler(OnMouseDown);
							c.MouseDoubleClick -= new MouseEventHandler(OnDoubleClick);
							c.GotFocus -= new EventHandler(OnGotFocus);
							c.KeyDown -= new KeyEventHandler(moveItem);
							c.MouseDown += new MouseEventHandler(OnMouseDown);
							c.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
							c.GotFocus += new EventHandler(OnGotFocus);
							c.KeyDown += new KeyEventHandler(moveItem);
                            // Group boxes get the right-click send-to-back menu; other controls
                            // except labels are brought to the front of the z-order.
                            if (c is GroupBox)
                            {
                                c.MouseClick-= new MouseEventHandler(groupBox_Edit_MouseClick);
                                c.MouseClick += new MouseEventHandler(groupBox_Edit_MouseClick);
                            }
                            else if (!(c is Label))
                                c.BringToFront();
						}
                        else if (c.Tag is TextBox)
                        {
                            ((TextBox)c.Tag).Visible = true;
                            ((TextBox)c.Tag).Location = c.Location;
                            ((TextBox)c.Tag).Leave -= new EventHandler(tabIndexChanged);
                            ((TextBox)c.Tag).Leave += new EventHandler(tabIndexChanged);
                            ((TextBox)c.Tag).BringToFront();
                        }
                        else
                        {
                            // In numbering mode group boxes lose the send-to-back menu.
                            if(c is GroupBox)
                            c.MouseClick-= new MouseEventHandler(groupBox_Edit_MouseClick);
                        }
					}
				}
			}
		}

        /// <summary>
        /// Static, so it can be attached to any group box; only the right button opens the menu.
        /// </summary>
        private static void groupBox_Edit_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Sets the static sendtobackclicked flag before the menu is shown.
                sendtobackclicked = true;
                ContextMenu cm = new ContextMenu();
                // The menu's Tag carries the clicked control, which sendBackGB reads back through
                // the menu item's parent.
                cm.Tag = sender;
                cm.MenuItems.Add("Send to Back", new EventHandler(sendBackGB));
                // The cursor's screen position is converted to the control's client coordinates,
                // as Show expects a point relative to the control.
                Point newlocation = ((Control)sender).PointToClient(Cursor.Position);
                cm.Show((Control)sender, newlocation);
            }
        }

        private static void sendBackGB(object sender, EventArgs e)
        {
            // The item's parent is the context menu built in groupBox_Edit_MouseClick, whose Tag
            // is the group box.
            var mi = (MenuItem)sender;
            ((Control)mi.Parent.Tag).SendToBack();
            ((Control)mi.Parent.Tag).TabIndex = sendToBackTabIndex++;
        }

		/// <summary>
		/// Commits the template editor. A null sender saves without closing the editor or asking
		/// anything.
		/// </summary>
		private void button8_Click(object sender, EventArgs e)
		{
            // Any selected fields are cleared before saving.
            if (editRecsSelectedFields != null)
            {
                while (editRecsSelectedFields.Count > 0) removeEditRecsSelected(0);
            }
            if (rpe != null)
			{
				// saveField is called before anything is read from rpe.
				saved_edit_mode = true;
				rpe.saveField();
				if (edit_arra_mode)
				{
					F9s[] f9s = rpe.f9s;
					for (int j = 0; j < f9s.Length; j++)
					{
						F9s f2 = f9s[j];
						// Negation flips the sign of every fid: 5 becomes -5 and -5 becomes 5.
						// Fields and pages below get the same flip before each write.
						f2.fid = -f2.fid;
					}
					admin.writeF9sFile(f9s, NORMETOAdmin.MedRecDataType.Arra);
					Field[] f8 = rpe.f;
					for (int k = 0; k < f8.Length; k++)
					{
						Field f6 = f8[k];
						f6.fid = -f6.fid;
					}
					admin.writeFieldsFile(rpe.f, NORMETOAdmin.MedRecDataType.Arra);
					FieldPage[] fieldPages = getFieldPages();
					for (int l = 0; l < fieldPages.Length; l++)
					{
						FieldPage fp = fieldPages[l];
						fp.fid = -fp.fid;
					}
					admin.writePageFiles(null, fieldPages, NORMETOAdmin.MedRecDataType.Arra);
				}
				else
				{
					MedRecTemplate template = new MedRecTemplate();
					// Only entries with a positive fid go into the template XML; the page XML is
					// built from names together with the field pages.
					template.F9sXML = NORMETOAdmin.convert2XML(removeNegative(rpe.f9s));
					template.FieldXML = NORMETOAdmin.convert2XML(removeNegative(rpe.f));
					template.PageXML = NORMETOAdmin.convert2XML(names, getFieldPages());
					if (!admin.saveTemplate(template))
					{
						MessageBox.Show("There was an error in saving this template.");
						// On failure the method returns before provider links are saved or the
						// editor is closed.
						return;
					}
					// Only combo items of type RecForProc are saved; other items are skipped.
					if (rfp_changed)
					{
						for (int j = 0; j < providerCmbBx.Items.Count; j++)
						{
							if (providerCmbBx.Items[j] is RecForProc)
							{
								admin.saveRecForProc((RecForProc)providerCmbBx.Items[j]);
							}
						}
					}
				}
			}
			// A real click closes the editor and then offers to share the new templates.
			if (sender != null)
			{
                mp.RemoveOwnedForm(rpe);
				rpe.Close();
                try
                {
                    // Yes loads the Updates window for this account; any other answer calls
                    // closeMP. A library exception from either is logged, not shown.
                    if (DialogResult.Yes.Equals(MessageBox.Show("Would you like to share these new templates with the GarteLix Community?", "Share Medical Record Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)))
                    {
                        admin.loadMainEH("Updates", new loadMainEventArgs(Utilities.mwtype.ADMIN, acctid));
                    }
                    else admin.closeMP();
                }
                catch (NORMETOException ex)
                {
                    Logger.WriteError(ex);
                }
            }
        }
        //fields whose fid is not positive are left out of the saved template
        private Field[] removeNegative(Field[] allfields)
        {
            // Order is kept: fids 3, -2, 0, 7 give 3 and 7.
            List<Field> newfields = new List<Field>();
            foreach (Field f in allfields)
            {
                if (f.fid > 0)
                    newfields.Add(f);
            }

            return newfields.ToArray();
        }

        //fields whose fid is not positive are left out of the saved template
        private F9s[] removeNegative(F9s[] allfields)
        {
            // Same filter for F9s: an entry is kept only when its fid is above zero.
            List<F9s> newfields = new List<F9s>();
            foreach (F9s f in allfields)
            {
                if (f.fid > 0)
                    newfields.Add(f);
            }

            return newfields.ToArray();
        }

        private void Import_CL_Click(object sender, EventArgs e)
		{
            // Returns at once when the page is being or has been disposed.
            if (this.IsDisposed || this.Disposing)
                return;
			// A record is passed over only when its start time's string equals that of
			// DateTime.Today.
			for (int i = 0; i < compsRX.Length; i++)
			{
				if (!string.Equals(compsRX[i].startDateTime.ToString(), System.DateTime.Today.ToString()))
				{
                    MedComp actualCL = compsRX[i];
					// The XML key follows the selected contact lens tab: index 1 reads "CL1".
					// Empty or missing data moves on to the next record.
					string xmlstr = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL" + tcCL.SelectedIndex.ToString());
					if (!string.IsNullOrEmpty(xmlstr))
					{
                       // Copy and view actions are both recorded before the values are displayed.
                       AuditLog_RecordAction wrap = new AuditLog_RecordAction(acctid,null,false,null,compsRX[i].startDateTime, "mcrx", 0, NORMETOAdmin.DataType.MedComp);
                       wrap.description="MedComp RX->Contact Lens RX";
                       AuditLog_RecordAction.AddWrapper awrap = new AuditLog_RecordAction.AddWrapper(wrap);
                       AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "old Contact Lens RX to current MedComp");
                       AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.View, "Displaying", null);
                       lastclindex1 = -1;
                       lastclindex2 = -1;
                       displayCL(xmlstr, false);
						// The first prescription tab is flagged for saving, the flag that
						// changeSaveTabs lists as saving.
						for (int j = 0; j < names.Length; j++)
						{
							if (names[j].pres)
							{
								names[j].save = true;
								break;
							}
						}
						// Only the first record in compsRX order that has data is imported.
						break;
					}
				}
			}
		}

		private void button9_Click(object sender, EventArgs e)
		{
            // Any open slip window is closed before a new one is built.
            Utilities.closeRslip();
            AuditLog_RecordAction.AddWrapper awrap = null;
			Rslip r = admin.getRslip(acctid, out awrap);
			// With no existing slip, a new one dated today is made for the current doctor; an
			// existing one is reassigned to the current doctor.
			if (r == null)
			{
				r = new Rslip(acctid, 0, new DateTime?(DateTime.Today), true, "", "", "", 0, getDoctorID(), 0);
			}
			else
			{
				r.empid= getDoctorID();
			}
			generateRSLIP(r);
			// The string "test" as sender saves the slip directly and opens no window.
			if (sender is string && string.Equals((string)sender, "test"))
				admin.createRslip(r);
			else
            {
                // The records' diagnosis and billing codes go with the slip, whose window offers
                // them as the refresh of its own codes.
                string uniqueDiags = getDiagCodesFromMedRecs(false);
                string uniqueBC = getBillCodesFromMedRecs();

                // The default slip window receives only the slip; the other window also receives
                // the collected codes.
                if (Utilities.defaultRslip)
                {
                    Utilities.setRslip(new recPage_rslip(admin, acctid, r));
                }
                else
                {
                    Utilities.setRslip(new Callaren.routing_slip(admin, acctid, r, uniqueDiags, uniqueBC));
                }
            }
        }

		private void calcBMI(object sender, EventArgs e)
		{
			// Looks for field -17 on tab 0 of tp_arra and acts only when it is a button.
			Control c = findControl(-17, 0, null, tp_arra, null);
			if (c != null && c is Button)
			{
				// Both flags are cleared for the simulated click and restored to their earlier
				// values afterwards, so the click runs as outside loading and text changes.
				bool textchanged = textchanging;
				textchanging = false;
				bool i = initialLoadingOfPageNoLinking;
				initialLoadingOfPageNoLinking = false;
				medrecBtn_Click(c, null);
				initialLoadingOfPageNoLinking = i;
				textchanging = textchanged;
			}
		}

		/// <summary>
		/// Updates the requirement list for the current provider's categories. Row cnt of listView2
		/// shows how many of category cnt's fields are filled, green when the count reaches the
		/// required number and red below it.
		/// </summary>
		private void calcRFP()
		{
			if (current_rbc != null)
			{
				if (NORMETOArray.NotNullOrEmpty<RFCat>(current_rbc.cats))
				{
					for (int cnt = 0; cnt < current_rbc.cats.Length; cnt++)
					{
						List<Control> search = new List<Control>();
						int filled = 0;
						if (NORMETOArray.NotNullOrEmpty<Pair>(current_rbc.cats[cnt].pairs))
						{
							for (int j = 0; j < current_rbc.cats[cnt].pairs.Length; j++)
							{
								// Pairs whose tab is past the last tab, or whose control is not
								// found, are skipped and not counted.
								if (current_rbc.cats[cnt].pairs[j].tab < tabControl1.TabCount)
								{
									Control c = findControl(current_rbc.cats[cnt].pairs[j].fid, current_rbc.cats[cnt].pairs[j].tab, null, null, null);
									if (c != null)
									{
										search.Add(c);
										if (MedComp.getFilled(c))
										{
											filled++;
										}
									}
								}
							}
						}
						// Categories beyond the list's rows are counted but shown nowhere.
						if (cnt < listView2.Items.Count)
						{
							listView2.Items[cnt].SubItems[3].Text = filled.ToString();
							if (filled >= current_rbc.cats[cnt].required)
							{
								listView2.Items[cnt].ForeColor = Color.Green;
								// Once a category is met, its empty text boxes with a nonzero
								// status are set to status 0. Example: required 2 with 3 fields
								// and 2 filled shows "2" in green, and the empty third box is
								// reset.
								for (int i = 0; i < search.Count; i++)
								{
									if (search[i] is NORMETOTextBox)
									{
										NORMETOTextBox t = (NORMETOTextBox)search[i];
										if (t != null && string.Equals(t.Text, "") && t.status != 0)
										{
											t.setStatus(0);
										}
									}
								}
							}
							else
							{
								listView2.Items[cnt].ForeColor = Color.Red;
							}
						}
					}
				}
			}
		}

		private void changeAcctid(object sender, EventArgs e)
		{
			// Changing the account, like the date below, goes through getPermission first.
			getPermission(getpermission.changeMedRecInfoAcctid);
		}

		private void changeDate(object sender, EventArgs e)
		{
			getPermission(getpermission.changeMedRecInfoDate);
		}

		private void changeMedRecAcctid()
		{
			// The patient finder calls updateMedRecAcctid with the choice.
			Callaren.findPat.getPat(new EventHandler(updateMedRecAcctid), true);
		}

		private void changeMedRecDate()
		{
			// The date picker uses the "MM/dd/yyyy h:mm tt" format and calls updateMedRecDate.
			new Callaren.admin_pu_date(new EventHandler(updateMedRecDate), false, "MM/dd/yyyy h:mm tt");
		}

		private void changeMedRecTemplate(object sender, EventArgs e)
		{
            // Allowed only when onTop is set and edit mode is off; the dialog starts from
            // savetemplatid.
            if (!onTop || Utilities.recPage_edit_mode)
            {
                MessageBox.Show("Only tabs on today's date can be modified");
            }
            else
            {
                new Callaren.recPage_changeTemplate(admin, savetemplatid, new EventHandler(changeMedRecTemplate2));
            }
		}

		private void changeMedRecTemplate2(object sender, EventArgs e)
		{
			// A null sender means no template was chosen. Otherwise the id is stored and the
			// patient's records are reloaded at editDate; if that throws, the error is logged and
			// the user is told to leave and return.
			if (sender != null)
			{
				savetemplatid = (string)sender;
				try
				{
					admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid, 0, editDate));
				}
				catch (Exception ex)
				{
                    Logger.WriteError(ex);
					MessageBox.Show("You will have to leave the records and come back for this change to register.");
				}
			}
		}

        /// <summary>
        /// Replaces every text box in the control tree with a linkable text box of the same name,
        /// size, location and tab index. Returns true only when ctrl itself was a text box;
        /// containers always return false.
        /// </summary>
        private bool changePerscriptionToCNITB(Control ctrl)
        {
            if (ctrl is TextBox)
            {
                BorderStyle bs = BorderStyle.Fixed3D;
                if (Utilities.recPage_hidebox)
                {
                    bs = BorderStyle.None;
                }
                CNILinkableTextBox cnitextbox = new CNILinkableTextBox(false, ctrl.Width, ctrl.Height, ctrl.Parent, new string[0][], bs);
                cnitextbox.Name = ctrl.Name;
                // Handlers are chosen by name: sp_0 and sp_10 rebuild on each text change, the
                // other listed boxes act on leave and key down, and only sp_1 to sp_3 and sp_11 to
                // sp_13 also run genPersBack.
                if (string.Equals(ctrl.Name, "sp_0") || string.Equals(ctrl.Name, "sp_10"))
                {
                    EventHandler eh = new EventHandler(genPers);
                    cnitextbox.TextChanged += eh;
                }
                else if (string.Equals(ctrl.Name, "sp_1") || string.Equals(ctrl.Name, "sp_2") || string.Equals(ctrl.Name, "sp_3") || string.Equals(ctrl.Name, "sp_11") || string.Equals(ctrl.Name, "sp_12") || string.Equals(ctrl.Name, "sp_13"))
                {
                    cnitextbox.Leave += new EventHandler(leaveSPRX);
                    cnitextbox.Leave += new EventHandler(genPersBack);
                    cnitextbox.KeyDown += new KeyEventHandler(keyDownSPRX);
                }
                else if (string.Equals(ctrl.Name, "sp_6") || string.Equals(ctrl.Name, "sp_16"))
                {
                    cnitextbox.Leave += new EventHandler(leaveSPRX);
                    cnitextbox.KeyDown += new KeyEventHandler(keyDownSPRX);
                }
                else if (string.Equals(ctrl.Name, "sp_20"))
                {
                    cnitextbox.f9s = spnotes;
                }
                cnitextbox.Enter += new EventHandler(displaySlider);
                cnitextbox.Location = ctrl.Location;
                cnitextbox.TabIndex = ctrl.TabIndex;
                // The index is taken before the add, since Add appends at the end and
                // SetChildIndex then moves the new box into the old one's place.
                int index = ctrl.Parent.Controls.IndexOf(ctrl);
                cnitextbox.TextChanged += new EventHandler(fieldTextChanged);

                ctrl.Parent.Controls.Add(cnitextbox);
                ctrl.Parent.Controls.SetChildIndex(cnitextbox, index);
                // The old box is removed and disposed only after its replacement holds its
                // position.
                ctrl.Parent.Controls.Remove(ctrl);

                ctrl.Dispose();
                return true;
            }
            else if (ctrl.Controls.Count > 0)
            {
                  // Each replacement adds one child and removes one at the same index, so the
                  // count stays the same and the loop moves on to the next child.
                  for (int i = 0; i < ctrl.Controls.Count; i++)
                  {
                      ctrl.SuspendLayout();
                      changePerscriptionToCNITB(ctrl.Controls[i]);
                      ctrl.ResumeLayout();
                  }
            }
            return false;
        }

		private void changeSaveTabs(object sender, EventArgs e)
		{
			// A previous saved-tabs dialog is closed before anything else.
			if (rst != null)
			{
				rst.Close();
			}
			if (!onTop || Utilities.recPage_edit_mode)
			{
				MessageBox.Show("Only tabs on today's date can be modified");
			}
			else
			{
                // Lists every tab name and, separately, those whose save flag is set; savedTabs2
                // receives the result.
                List<string> total = new List<string>();
                List<string> saving = new List<string>();
				for (int i = 0; i < names.Length; i++)
				{
                    total.Add(names[i].name);
					if (names[i].save)
                        saving.Add(names[i].name);
				}
                rst = new Callaren.recPage_savedTabs(total, saving, new EventHandler(savedTabs2));
			}
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			bool check = checkBox1.Checked;
			// The check box state is stored on the selected tab's entry; checkBox2 below does the
			// same for show_scs.
			names[tabControl1.SelectedIndex].show_old = check;
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			bool check = checkBox2.Checked;
			names[tabControl1.SelectedIndex].show_scs = check;
		}

		private void checkDrugAllergyInter(object sender, System.EventArgs e)
		{
			// Only a recognized medication is checked; free text raises no allergy warning.
			NORMETOTextBox cnitb = (NORMETOTextBox)sender;
			if (cnitb.getMed() != null)
			{
                AuditLog_RecordAction.AddWrapper awrap = null;
				List<drugallergyWrapper> alarms = drugallergyWrapper.checkMedication(cnitb.getMed(), Utilities.current_acctid, admin,out awrap);
                // One view audit entry is recorded before the warnings, however many are shown.
                AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.View, "in Allergy Warning Message Box");
                for (int i = 0; i < alarms.Count; i++)
				{
					drugallergyWrapper wrap = alarms[i];
					showAllergyWarning(cnitb, wrap.allergy.Drug, wrap.allergy.Severity);
				}
			}
		}

		private void checkDrugDrugInter(object sender, System.EventArgs e)
		{
			NORMETOTextBox cnitb = (NORMETOTextBox)sender;
			// The current medication list is field -5 on the drug tab.
			Callaren.CNIMedList list = (Callaren.CNIMedList)findControl(-5, 0, null, getDrugTab(),null);
			Medication m;
			List<drugInteractionWrapper> activepatientinteractions;
			List<drugInteractionWrapper> interactions;
			List<AuditLog_RecordAction.AddWrapper> awraps = null;
			bool hasCountedDisplay = false;
            // A recognized medication is matched by object; otherwise the typed text is matched by
            // name.
            if (cnitb.getMed() != null)
            {
                m = cnitb.getMed();
                activepatientinteractions = drugInteractionWrapper.getPatientConflictsWithDrug(m, Utilities.current_acctid, admin,out awraps);
                interactions = drugInteractionWrapper.interactionsContainingDrug(m, admin);
                for (int i = 0; i < interactions.Count; i++)
                {
                    drugInteractionWrapper inter = interactions[i];
                    // The other drug of each interaction is looked for: DrugB when the entered
                    // drug is DrugA, else DrugA. It is checked among earlier drug fields and the
                    // current list, so one interaction can be shown twice.
                    if (m.Equals(inter.interaction.DrugA, false))
                    {
                        if (hasDrugInOldDrugFields(inter.interaction.DrugB, cnitb, inter))
                        {
                            // hasCountedDisplay keeps the view audit entry to one per check.
                            if (!hasCountedDisplay)
                            {
                                hasCountedDisplay = true;
                                AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                            }
                            showDrugWarning(cnitb, inter);
                        }
                        if (hasDrugInNewDrugFields(inter.interaction.DrugB, list, inter))
                        {
                            if (!hasCountedDisplay)
                            {
                                hasCountedDisplay = true;
                                AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                            }
                            showDrugWarning(cnitb, inter);
                        }

                    }
                    else
                    {
                        if (hasDrugInOldDrugFields(inter.interaction.DrugA, cnitb, inter))
                        {
                            if (!hasCountedDisplay)
                            {
                                hasCountedDisplay = true;
                                AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                            }
                            showDrugWarning(cnitb, inter);
                        }
                        if (hasDrugInNewDrugFields(inter.interaction.DrugA, list, inter))
                        {
                            if (!hasCountedDisplay)
                            {
                                hasCountedDisplay = true;
                                AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                            }
                            showDrugWarning(cnitb, inter);
                        }

                    }
                }
            }
            else
            {
                string text = ((Control)cnitb).Text;
                activepatientinteractions = drugInteractionWrapper.getDrugDrugInteractions(text, Utilities.current_acctid, admin, out awraps);
                interactions = drugInteractionWrapper.interactionsContainingDrug(text, admin);
                for (int i = 0; i < interactions.Count; i++)
                {
                    drugInteractionWrapper inter = interactions[i];
                    // In the text path, interactions that do not contain the text are skipped, and
                    // nameSearchMatches decides which side is the entered drug.
                    if (inter.containsDrug(text))
                    {
                        if (inter.interaction.DrugA.nameSearchMatches(text, true))
                        {
                            if (hasDrugInOldDrugFields(inter.interaction.DrugB, cnitb, inter))
                            {
                                if (!hasCountedDisplay)
                                {
                                    hasCountedDisplay = true;
                                    AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                                }
                                showDrugWarning(cnitb, inter);
                            }
                            if (hasDrugInNewDrugFields(inter.interaction.DrugB, list, inter))
                            {
                                if (!hasCountedDisplay)
                                {
                                    hasCountedDisplay = true;
                                    AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                                }
                                showDrugWarning(cnitb, inter);
                            }
                        }
                        else
                        {
                            if (hasDrugInOldDrugFields(inter.interaction.DrugA, cnitb, inter))
                            {
                                if (!hasCountedDisplay)
                                {
                                    hasCountedDisplay = true;
                                    AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                                }
                                showDrugWarning(cnitb, inter);
                            }
                            if (hasDrugInNewDrugFields(inter.interaction.DrugA, list, inter))
                            {
                                if (!hasCountedDisplay)
                                {
                                    hasCountedDisplay = true;
                                    AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
                                }
                                showDrugWarning(cnitb, inter);
                            }
                        }
                    }
                }
            }

            // Ensures the audit entry is recorded even when no interaction warning was shown,
            // before the patient's active conflicts are shown.
            if (!hasCountedDisplay)
            {
                hasCountedDisplay = true;
                AuditLog_RecordAction.convertAndAdd(awraps, NORMETOAdmin.DataActionType.View, "Medication(s) in Drug Interaction Warning Message Box", null);
            }
            // Every active conflict returned for the patient is shown, whichever path found it.
            for (int i = 0; i < activepatientinteractions.Count; i++)
			{
				drugInteractionWrapper wrap = activepatientinteractions[i];
				showDrugWarning(cnitb, wrap);
			}
		}

		private bool hasDrugInNewDrugFields(Medication med, Callaren.CNIMedList list, drugInteractionWrapper wrap)
		{
			// A null list or medication counts as not found.
			if (list == null || med == null)
			{
				return false;
			}
			List<BasicOrder> meds = list.MedRecMeds;
			if (meds != null)
			{
				// Each order's item is cast to MedicationOrder, and its drug is compared with med
				// through Equals with false.
				foreach (BasicOrder bo in meds)
				{
					MedicationOrder mo = (MedicationOrder)bo.Item;
					if (med != null && med.Equals(mo.Drug, false))
					{
						return true;
					}
				}
			}
			return false;
		}

	}
}
