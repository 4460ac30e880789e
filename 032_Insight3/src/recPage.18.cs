/*
 * Event handlers for the record page: a record button runs the command rows stored in its Tag, and
 * a set of static mouse and key handlers select, drag, snap, align, resize and remove field
 * controls on a tab page. The static list editRecsSelectedFields is the shared selection.
 * OnGotFocus and OnMouseDown fill it, while moveItem, OnMouseUp and pasteFields act on every
 * control in it. The static points p and p2 carry a drag from OnMouseDown through OnMouseMove to
 * OnMouseUp, which removes the per-drag handlers again. p also holds the last press on the tab
 * page, which pasteFields uses as its paste target. The remaining handlers forward text changes to
 * setTextSP, switch the appointment view, and redraw the old contact-lens and SP tabs from stored
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.libs;
using normeto.opti.eyecarrot;
using CNI_Interface;
using ExportToWord = normeto.audio.export.Document;
using NewCropAccountLevel = Kno2.ApiTestClient.Core.NewCropAccountLevel;
using normeto.opti.printing;
using MailBrowserControlPackage;

using normeto.opti.cooldoc;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
	{
		/// <summary>
		/// Runs the command rows held in the button's Tag as a string[][]. Column 0 holds either a
		/// field id or an "If Then :" condition, and column 1 holds a marker such as "*PV" or
		/// "*SPF". A first pass finds the latest old-data date among the referenced fields. A
		/// second pass runs each row through runButtonCommands with that date. Clinical decisions
		/// collected during the run are processed last.
		/// </summary>
		private void medrecBtn_Click(object sender, EventArgs e)
		{
            if (initialLoadingOfPageNoLinking) return;
            // runningButton stays true only while the command rows run and is reset before
            // runClinicalDecision is called.
            runningButton = true;
            // buttonClinicalDFields starts empty, so only entries added during this click are
            // handed to runClinicalDecision below.
            if (buttonClinicalDFields != null)
                buttonClinicalDFields.Clear();
            else
                buttonClinicalDFields = new List<ClinicalDecision>();
            Control c = (Control)sender;
            // The pressed control is kept in medButton, and a fresh listMachineFieldsMemory is
            // made for each click.
            medButton = c;
            listMachineFieldsMemory = new List<MachineFieldsMemory>();
            string[][] macReadBits = (string[][])c.Tag;
            if (macReadBits != null)
            {
                // let's find teh date
                DateTime? dtDate = null;
                for (int i = 0; i < macReadBits.Length; i++)
                {
                    // For "*PV" the field id is column 0. For "*SPF" it is column 2, with one
                    // leading '*' dropped, so "*15" gives 15. int.Parse throws on a non-numeric
                    // id, and this loop is outside the try below.
                    if (macReadBits[i][1].Equals("*PV") || macReadBits[i][1].Equals("*SPF"))
                    {
                        int fid = -1;
                        if (macReadBits[i][1].Equals("*PV"))
                            fid = int.Parse(macReadBits[i][0]);
                        else if (macReadBits[i][1].Equals("*SPF"))
                        {
                            if (macReadBits[i][2].StartsWith("*"))
                                fid = int.Parse(macReadBits[i][2].Substring(1));
                            else
                                fid = int.Parse(macReadBits[i][2]);
                        }
                        Field f = getField(fields, fid);
                        if(f != null)
                        {
                            // A default_page of -1 means the field has no page to look up, so no
                            // date can come from it.
                            int fpage = f.default_page;
                            if (fpage != -1)
                            {
                                Control ctr = findControl(fid, fpage, null, null, null);
                                NORMETOListTextBox ctb = ctr as NORMETOListTextBox;
                                if(ctb != null)
                                {
                                    if(ctb.old_data != null && ctb.old_data.Count > 0)
                                    {
                                        // Only the first old_data entry of each list text box is
                                        // read.
                                        DateTime? dt = NORMETOListTextBox.getDate(ctb.old_data[0]);
                                        if(dt.HasValue)
                                        {
                                            // Keeps the latest calendar date; times are ignored.
                                            // For example, 3 May 10:00 against 5 May 08:00 keeps 5
                                            // May. A tie keeps the entry found first, and dtDate
                                            // stays null if no field yields a date.
                                            if (!dtDate.HasValue || DateTime.Compare(dtDate.Value.Date, dt.Value.Date) < 0)
                                                dtDate = dt;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < macReadBits.Length; i++)
                {
                    // "If Then : ".Trim() is "If Then :", so any row whose column 0 starts with
                    // that text is a condition rather than a command.
                    if (!macReadBits[i][0].StartsWith("If Then : ".Trim()))
                    {
                        runButtonCommands(macReadBits[i], c.TabIndex, dtDate);
                    }
                    else
                    {
                        // A true condition does nothing, so the next row is evaluated normally.
                        // Consecutive conditions therefore act together as a guard on the first
                        // command row after them.
                        if (!isTrue(macReadBits[i]))
                        {
                            // On a false condition, i advances past the remaining consecutive
                            // condition rows and onto the first command row, and the outer loop's
                            // i++ then skips that row too. Trace for rows [If A, If B, cmd X, cmd
                            // Y] with A false: i becomes 1, then 2, and then 3, so only cmd Y
                            // runs.
                            for (int j = i + 1; j < macReadBits.Length; j++)
                            {
                                if (macReadBits[j][0].StartsWith("If Then : ".Trim()))
                                {
                                    i++;
                                }
                                else
                                {
                                    i++;//get out and continue down the tree
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            runningButton = false;
            try
            {
                if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
                {
                    // Working on a copy and clearing the field first means anything added to
                    // buttonClinicalDFields during runClinicalDecision does not alter the list
                    // being processed.
                    List<ClinicalDecision> lclinicalDecisions = new List<ClinicalDecision>();

                    lclinicalDecisions.AddRange(buttonClinicalDFields);
                    buttonClinicalDFields.Clear();

                    runClinicalDecision(lclinicalDecisions);

                }
                else if(fixForInifiiteLoopCD != null)
                {
                    fixForInifiiteLoopCD.Clear();
                    fixForInifiiteLoopCD = null;
                }
            }
            catch(Exception ex)
            {

            }
		}

		private void MouseDown_TabPage(object sender, MouseEventArgs e)
		{
			// p is stored in the page's client coordinates. It becomes the context menu's Tag and
			// position, and pasteFields later reads p.Y as where pasted fields go.
			p = (sender as Control).PointToClient(Control.MousePosition);
			if (e.Button.Equals(MouseButtons.Right))
			{
				if (cm != null)
				{
					cm.Tag = p;
					cm.Show((sender as Control), p);
				}
			}
			else if (e.Button.Equals(MouseButtons.Left))
			{
				// A left press places a zero-size flat GroupBox at the press point. gb_MouseMove
				// and gb_MouseUp, subscribed here on the page, take it from there.
				gb = new GroupBox();
				gb.FlatStyle = FlatStyle.Flat;
				(sender as Control).MouseMove += new MouseEventHandler(gb_MouseMove);
				(sender as Control).MouseUp += new MouseEventHandler(gb_MouseUp);
				gb.Location = p;
				gb.Size = new Size(0, 0);
				(sender as Control).Controls.Add(gb);
			}
		}

        /// <summary>
        /// Replays the KeyEventArgs stored in a menu item's Tag on focusItem, the control last
        /// focused through OnGotFocus, so menu commands share the keyboard logic of moveItem.
        /// </summary>
        private void moveItemEH(object sender, EventArgs e)
        {
            if (sender is MenuItem && ((MenuItem)sender).Tag is KeyEventArgs)
                moveItem(focusItem, (KeyEventArgs)((MenuItem)sender).Tag);
        }

		/// <summary>
		/// Keyboard layout editing for a field control. Delete removes fields, Alt+letter aligns or
		/// matches sizes across the selection to the control c, and arrows or plus/minus nudge by 2
		/// pixels. A bare Control key press and Ctrl+Z are ignored.
		/// </summary>
		private static void moveItem(object sender, KeyEventArgs e)
		{
			Keys k = e.KeyCode;
			Control c = (Control)sender;
			if (c != null && !k.Equals(Keys.Control) && (!e.Control || !Keys.Z.Equals(k)))
			{
				if (Keys.Delete.Equals(k) || Keys.Back.Equals(k))
				{
					// Removal from the drug tab is allowed only when the "editDrug" ini value is
					// true.
					if (recPage.drugTab && !NORMETOAdmin.getBoolIniVal("editDrug"))
					{
                        MessageBox.Show("Can Not Remove Fields From Drug Tab",
                            "Can Not Remove");
					}
					else if (recPage.editRecsSelectedFields.Count > 1)
					{
						if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove all fields?", "Remove Fields", MessageBoxButtons.YesNo, MessageBoxIcon.Hand)))
						{
							for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
							{
								Control ct = editRecsSelectedFields[i];
								removeField(ct);
							}
						}
					}
					else if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove this field?", "Remove Field", MessageBoxButtons.YesNo)))
					{
						removeField(c);
					}
                    // The selection is emptied after any Delete/Back press, whether or not the
                    // user confirmed.
                    recPage.editRecsSelectedFields.Clear();
				}
                else if (e.Alt && Keys.W.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            ct.Width = c.Width;
                        }
                    }
                }
                else if (e.Alt && Keys.P.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            ct.Height = c.Height;
                        }
                    }
                }
                else if (e.Alt && Keys.Q.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            ct.Width = c.Width;
                            ct.Height = c.Height;
                        }
                    }
                }
                else if (e.Alt && Keys.R.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            // Right-aligns each control to c. If c is at X=100 and width 80, its
                            // right edge is 180, so a control of width 50 moves to X=130.
                            ct.Location = new Point(c.Location.X + c.Width - ct.Width, ct.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.B.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            // Bottom-aligns each control to c's bottom edge; Y keeps its X.
                            ct.Location = new Point(ct.Location.X, c.Location.Y + c.Height - ct.Height);
                        }
                    }
                }
                else if (e.Alt && Keys.T.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            ct.Location = new Point(ct.Location.X, c.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.G.Equals(k))
                {
                    // Vertical centre line of c, using integer division. With c at Y=40 and height
                    // 20, midRight is 50, so a control of height 10 moves to Y=45.
                    int midRight = c.Location.Y + c.Height / 2;
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            int nx = midRight - ct.Height / 2;
                            ct.Location = new Point(ct.Location.X, nx);
                        }
                    }
                    e.Handled = true;
                }
                else if (e.Alt && Keys.M.Equals(k))
                {
                    // Horizontal centre of c. With c at X=100 and width 80, midR is 140, so a
                    // control of width 30 moves to X=125.
                    int midR = c.Location.X + c.Width / 2;
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            int nx = midR - ct.Width / 2;
                            ct.Location = new Point(nx, ct.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.L.Equals(k))
                {
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        Control ct = editRecsSelectedFields[i];
                        if (!ct.Equals(c))
                        {
                            ct.Location = new Point(c.Location.X, ct.Location.Y);
                        }
                    }
                }
                else if (!mass_move && editRecsSelectedFields.Count > 0)
                {
                    mass_move = true;
                    for (int i = 0; i < recPage.editRecsSelectedFields.Count; i++)
                    {
                        moveItem(editRecsSelectedFields[i], e);
                    }
                    mass_move = false;
                }
				else
				{
					int dx = 0;
					int dy = 0;
					int dw = 0;
					int dh = 0;
					// KeyCode carries no modifier bits, so an arrow key always moves the control
					// by 2 pixels. Add/Oemplus and Subtract/OemMinus change height when Shift is
					// held and width otherwise.
					if (k.Equals(Keys.Right))
					{
						dx += 2;
					}
					else if (k.Equals(Keys.Left))
					{
						dx -= 2;
					}
					else if (k.Equals(Keys.Up))
					{
						dy -= 2;
					}
					else if (k.Equals(Keys.Down))
					{
						dy += 2;
					}
					else if (e.Shift && (k.Equals(Keys.Add) || k.Equals(Keys.Oemplus)))
					{
						dh += 2;
					}
					else if (e.Shift && (k.Equals(Keys.Subtract) || k.Equals(Keys.OemMinus)))
					{
						dh -= 2;
					}
                    else if (e.Control && Keys.Right.Equals(k) || k.Equals(Keys.Add) || k.Equals(Keys.Oemplus))
					{
						dw += 2;
					}
                    else if (e.Control && Keys.Left.Equals(k) || k.Equals(Keys.Subtract) || k.Equals(Keys.OemMinus))
					{
						dw -= 2;
					}
					c.Location = new Point(c.Location.X + dx, c.Location.Y + dy);
					c.Width += dw;
					c.Height += dh;
					// Width and height never drop below 4 pixels, so repeated shrinking cannot
					// make a control vanish.
					if (c.Width < 4)
					{
						c.Width = 4;
					}
					if (c.Height < 4)
					{
						c.Height = 4;
					}
					c.Refresh();
					// GroupBoxes are not brought to the front, which keeps the fields placed
					// inside them visible.
					if (!(c is GroupBox))
					{
						c.BringToFront();
					}
					e.Handled = true;
				}
			}
		}

        /// <summary>
        /// Each mr_*_changed handler passes the sender's Text to setTextSP with a fixed first
        /// argument and 0. mr_add_changed is the only one that writes two slots, 6 and 16.
        /// </summary>
        private void mr_add_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(6, 0, t);
            setTextSP(16, 0, t);
        }
        private void mr_dpd_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(8, 0, t);
        }
        private void mr_npd_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(18, 0, t);
        }
        private void mr_od_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(0, 0, t);
        }
        private void mr_odpd_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(9, 0, t);
        }
        private void mr_os_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(10, 0, t);
        }
        private void mr_ospd_changed(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            setTextSP(19, 0, t);
        }

        private void NewAppointment_Click(object sender, EventArgs e)
		{
			// Saves the current record before comps is reloaded from admin for acctid.
			save();
			comps = admin.getMedComp(acctid, ref alAddWrapComps);
            
            NewAppointment.Visible = false;
            NextAppointment.Visible = true;
            mrCmbBx.Visible = true;
            PreviousAppointment.Visible = true;
			tabControl2.Visible = true;
            // A placeholder "No Old Data" item keeps SelectedIndex = 0 valid. On an empty
            // ComboBox, that assignment would throw ArgumentOutOfRangeException.
            if(mrCmbBx.Items.Count == 0)
            {
                recPage.MedRecDataPointer data_p = new recPage.MedRecDataPointer("No Old Data");
                mrCmbBx.Items.Add(data_p);
            }
            mrCmbBx.SelectedIndex = 0;

            bottom_click(null, null);
        }

        private void NextAppointment_Click(object sender, EventArgs e)
		{
            try
            {
                // Moves the selection one entry toward the top of mrCmbBx, stopping at index 0.
                // With no selection, SelectedIndex is -1, and the assignment of -2 throws; that
                // exception is logged.
                if (mrCmbBx.SelectedIndex != 0)
                {
                    mrCmbBx.SelectedIndex--;
                }
            }
            catch(Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
		}

        private void numKeyDown(object sender, KeyEventArgs e)
		{
			NumericUpDown num = (NumericUpDown)sender;
			// Enter behaves like Tab. F8 first fills in the f8val stored in the control's
			// MedCompControlHelp Tag, when there is one, and then tabs on.
			if (Keys.Return.Equals(e.KeyCode))
			{
				SendKeys.Send("{TAB}");
				SendKeys.Flush();
			}
			else if (Keys.F8.Equals(e.KeyCode))
			{
				if (num.Tag != null)
				{
                    MedCompControlHelp cch = (MedCompControlHelp)num.Tag;
					if (cch.f8val != null)
					{
						num.Text = cch.f8val + "";
					}
				}
				SendKeys.Send("{TAB}");
				SendKeys.Flush();
			}
		}

        /// <summary>
        /// After normal field handling, the control is marked edited through its MedCompControlHelp
        /// Tag. One is created with edited true when the Tag is empty.
        /// </summary>
        private void numTextChanged(object sender, EventArgs e)
		{
			fieldTextChanged(sender, e);
			object o = ((Control)sender).Tag;
			if (o == null)
			{
                ((Control)sender).Tag = new MedCompControlHelp(true, null);
			}
			else
			{
                MedCompControlHelp cch = (MedCompControlHelp)o;
				cch.edited = true;
			}
		}

        private void oldtc_CL_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // A tab is drawn as having data when oldeditCLxml has an element named "CL" plus its
            // index, for example "CL2" for the third tab.
            this.drawTPItem(CNIcomponent.getStrFromXML(oldeditCLxml, "CL" + index) != null, e, this.oldtc_CL.TabPages[index].Text);
        }

        private void oldtc_CL_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.oldtc_CL.SelectedIndex;
            string xmlval = CNIcomponent.getStrFromXML(this.oldeditCLxml, "CL" + index);
            // i1 and i2 default to 0 when the tab has no stored XML.
            int clRadio1 = 0;
            int clRadio2 = 0;
            if (xmlval != null)
            {
                clRadio1 = CNIcomponent.getIntFromXML(xmlval, "i1");
                clRadio2 = CNIcomponent.getIntFromXML(xmlval, "i2");
            }
            // Stored i2 values above 2 are shifted down by one before use, so 3 becomes 2 and 4
            // becomes 3.
            if (clRadio2 > 2)
            {
                clRadio2--;
            }
            this.setoldCLRadioButton1(clRadio1);
            this.setoldCLRadioButton2(clRadio2);
            // oldgbCL is rebuilt to hold only the tab control and the two panels, and the panels
            // are raised above it before the display routine adds its content.
            this.oldgbCL.Controls.Clear();
            Control[] controls = new Control[] { this.oldtc_CL, this.panel5, this.panel6 };
            this.oldgbCL.Controls.AddRange(controls);
            this.panel5.BringToFront();
            this.panel6.BringToFront();

            bool isAbb = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "abb"));
            bool isWis = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "wis"));
            bool isOgp = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "ogp"));
            bool isDiv = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "div"));
            bool isEdr = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "edr"));
            bool isClx = "1".Equals(CNIcomponent.getStrFromXML(xmlval, "clx"));
            CLProduct product = new CLProduct();
            CLProduct.ProductType productType = CLProduct.ProductType.UNDEFINED;
            // The first flag set to "1" decides the product type, checked in the order abb, wis,
            // ogp, div, edr, clx. abb keeps UNDEFINED but still passes a product object. With no
            // flag set, product is null and the type is UNDEFINED.
            if (isAbb)
            {
                productType = CLProduct.ProductType.UNDEFINED;
            }
            else if (isWis)
            {
                productType = CLProduct.ProductType.AIR_OPTIX_COLORS;
            }
            else if (isOgp)
            {
                productType = CLProduct.ProductType.EX_SPHERICAL;
            }
            else if (isDiv)
            {
                productType = CLProduct.ProductType.SOFLEN;
            }
            else if (isEdr)
            {
                productType = CLProduct.ProductType.DAILIES_COLORS_ENHANCERS;
            }
            else if (isClx)
            {
                productType = CLProduct.ProductType.CLEAN_CONFORT;
            }
            else
            {
                product = null;
            }
            Utilities3.displayCLStatic(xmlval, clRadio1, clRadio2, product, null, this.oldgbCL, null, false, null, null, null, null, null, true, productType);
        }

        private void oldtc_SP_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // Same presence check as the CL tabs, using elements named "SP" plus the tab index in
            // oldeditSPxml.
            this.drawTPItem(CNIcomponent.getStrFromXML(this.oldeditSPxml, "SP" + index) != null, e, this.oldtc_SP.TabPages[index].Text);
        }

        private void oldtc_SP_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.oldtc_SP.SelectedIndex;
            string xmlval = CNIcomponent.getStrFromXML(this.oldeditSPxml, "SP" + index);
            displaySpecRXOld(xmlval);
        }

        /// <summary>
        /// Focusing a control outside the selection makes it the only selected control. Focusing
        /// one already in the selection keeps the multi-selection and greys all its members. The
        /// focused control is then highlighted and recorded in focusItem for moveItemEH.
        /// </summary>
        private static void OnGotFocus(object o, EventArgs e)
        {
            Control c = (Control)o;
            if(editRecsSelectedFields.IndexOf(c) == -1)
            {
                while (editRecsSelectedFields.Count != 0)
                {
                    removeEditRecsSelected(0);
                }
                addEditRecsSelected(c);
            }
            else
            {
                for (int i = 0; i < editRecsSelectedFields.Count; i++)
                {
                    editRecsSelectedFields[i].BackColor = Color.DarkGray;
                }
            }

            c.BackColor = Color.LightSteelBlue;
            focusItem = c;
            CrystalGUI.updateGUIcolors(c);
        }

        public static void OnMouseDown(object o, MouseEventArgs e)
		{
            Control c;

            // A left press starts a new selection. Any other button adds c to the current one and
            // greys its existing members.
            if (e.Button.Equals(MouseButtons.Left))
			{
				while (editRecsSelectedFields.Count != 0)
				{
					removeEditRecsSelected(0);
				}
			}
			else
			{
				for (int i = 0; i < editRecsSelectedFields.Count; i++)
				{
					editRecsSelectedFields[i].BackColor = Color.DarkGray;
				}
			}

            c = (Control)o;

			addEditRecsSelected(c);
			c.BackColor = Color.LightSteelBlue;
			CrystalGUI.updateGUIcolors(c);
			// c2 keeps the colour c has after updateGUIcolors, and OnMouseUp puts it back.
			recPage.c2 = c.BackColor;

            // p is the cursor position on screen and p2 is the control's location at the press.
            // OnMouseMove and OnMouseUp measure the drag from these two points.
            p = Cursor.Position;
			p2 = c.Location;

            // The move and up handlers are attached for this drag only; OnMouseUp detaches them.
            c.MouseMove += new MouseEventHandler(OnMouseMove);
            c.MouseUp += new MouseEventHandler(OnMouseUp);
            c.Focus();

			// The control's parent chain is TabPage, then TabControl, then recPage. When the
			// recPage has a "label14", it shows the pressed control's text.
			if(c.Parent.Parent.Parent.Controls.ContainsKey("label14"))
				c.Parent.Parent.Parent.Controls["label14"].Text = c.Text;
		}

        /// <summary>
        /// On a double click of a field sitting directly on a recPage tab page, the page's custom
        /// text settings are loaded from that field's colours and font.
        /// </summary>
        public static void OnDoubleClick(object o, MouseEventArgs e)
        {
            if(o is Control)
            {
                Control c = (Control)o;
                if(c.Parent is TabPage)
                {
                    if(c.Parent.Parent.Parent is recPage)
                    {
                        recPage r = (recPage)c.Parent.Parent.Parent;
                        r.setCustTextSettings(FieldPage.getBackColor(c), c.ForeColor, c.Font);
                    }
                }
            }
        }

		private void setCustTextSettings(int bc, Color fc, Font font)
		{
            // cuFont is reset, and the bold and italic buttons show Popup when the font has that
            // style and Flat otherwise.
            cuFont = null;
            backColor.BackColor = Color.FromArgb(bc);
			alphaColor.BackColor = fc;
            fontFamily.Text = font.Name;
            alphaBold.FlatStyle = (font.Bold ? FlatStyle.Popup : FlatStyle.Flat);
			alphaItalic.FlatStyle = (font.Italic ? FlatStyle.Popup : FlatStyle.Flat);
			alphaSize.Value = (decimal)font.Size;
			exampleColor.Font = font;
		}

		private static void OnMouseMove(object o, MouseEventArgs e)
		{
			Control c = (Control)o;

            Point cp = Cursor.Position;
			// The new position is the start location plus the cursor's movement. A press at
			// (500,300) on a control at (40,60), with the cursor now at (512,295), gives (52,55).
			int nx = cp.X - p.X + p2.X;
			int ny = cp.Y - p.Y + p2.Y;

            TabPage page = (TabPage)c.Parent;
            TabControl tabControl1 = (TabControl)page.Parent;
            recPage page1 = (recPage)tabControl1.Parent;

            // In edit mode with snapping on, the position is rounded down to a grid cell start
            // within the tab's size.
            if(normeto.opti.utilities.Utilities.recPage_edit_mode && page1.snapOn)
            {
                if(cp.X >= 0)
                    cp.X = nx = calculateSnap((cp.X - p.X + p2.X), page1.lastStartX, gridSpacing, page1.tabWidth);
                if (cp.Y >= 0)
                    cp.Y = ny = calculateSnap((cp.Y - p.Y + p2.Y), page1.lastStartY, gridSpacing, page1.tabHeight);
                
            }

			// Positions are clamped so the control never moves above or left of the page origin.
			if(nx < 0) 
			{ 
				nx = 0; 
			} 
			if(ny < 0)
			{
				ny = 0;
			}
			c.Location = new Point(nx, ny);
		}

        /// <summary>
        /// Returns the start of the grid cell containing pos, walking cells from start in steps of
        /// spacing below bound. With start 0, spacing 10 and bound 500, pos 37 gives 30. A pos
        /// before start, or at or beyond the last cell, gives 0. spacing must be positive for the
        /// loop to advance.
        /// </summary>
        public static int calculateSnap(int pos, int start, int spacing, int bound)
        {
            for(int i = start; i < bound; i += spacing)
            {
                if (pos >= i && pos < (i + spacing))
                    return i;
            }
            return 0;
        }

        /// <summary>
		/// Name: OnMouseUp
		/// 
		/// Param: o - The control.
		/// Param: e - MouseEventArgs.
		/// 
		/// Return: void
		/// </summary>
		public static void OnMouseUp(object o, MouseEventArgs e)
		{
            Control c = (Control)o;
			// The colour saved in c2 by OnMouseDown is restored.
			c.BackColor = c2;

			// Removing a newly built delegate works because delegates for the same static method
			// compare equal.
			c.MouseMove -= new MouseEventHandler(OnMouseMove);
			c.MouseUp -= new MouseEventHandler(OnMouseUp);

			Point p3 = Cursor.Position;
			// dx and dy are the whole drag distance in screen pixels since the press.
			int dx = p3.X - p.X;
			int dy = p3.Y - p.Y;

            // When the send-to-back flag is set, the flag is cleared and no selected control is
            // repositioned.
            if(sendtobackclicked)
            {
                sendtobackclicked = false;
                return;
            }

            for (int i = 0; i < editRecsSelectedFields.Count; i++)
			{
				Control ct = editRecsSelectedFields[i];

                TabPage page = (TabPage)c.Parent;
                TabControl tabControl1 = (TabControl)page.Parent;
                recPage page1 = (recPage)tabControl1.Parent;
                int nx = 0;
                int ny = 0;

                // In snap mode the position comes from the cursor and the dragged control's start
                // point p2, not from ct's own location.
                if (normeto.opti.utilities.Utilities.recPage_edit_mode && page1.snapOn)
                {
                    if (p3.X >= 0)
                        p3.X = nx = calculateSnap((p3.X - p.X + p2.X), page1.lastStartX, gridSpacing, page1.tabWidth);
                    if (p3.Y >= 0)
                        p3.Y = ny = calculateSnap((p3.Y - p.Y + p2.Y), page1.lastStartY, gridSpacing, page1.tabHeight);

                }
                else if(ct == c)
                {
                    nx = dx + p2.X;
                    ny = dy + p2.Y;
                }
                else
                {
                    nx = dx + ct.Location.X;
                    ny = dy + ct.Location.Y;
                }

				if (nx < 0)
				{ 
					nx = 0;
				} 
				if (ny < 0)
				{
					ny = 0;
				}
				ct.Location = new Point(nx, ny);
			}
		}

        /// <summary>
        /// Pastes the controls in copyFieldsList onto the selected tab, and the new controls become
        /// the selection. Pasted fields are shifted down so that the top-most copied field lands at
        /// the last press point p.Y.
        /// </summary>
        private void pasteFields(object sender, EventArgs e)
		{
			if (!copyFieldsList.NotNullOrEmpty())
			{
				MessageBox.Show("No fields set to copy");
				return;
			}
			while (editRecsSelectedFields.Count != 0)
			{
                removeEditRecsSelected(0);
			}
            TabPage tp = tabControl1.SelectedTab;

            bool overwrite = false;
			int smallestY = -1;
            int smallestX = -1;
            for (int i = 0; i < copyFieldsList.Count; i++)
			{
				Control ct = copyFieldsList[i];
				if (smallestY < 0 || ct.Location.Y < smallestY)
				{
					smallestY = ct.Location.Y;
                    smallestX = ct.Location.X;
				}
				// Only the first conflict prompts the user. Answering No or Cancel aborts the
				// whole paste before anything is added, and Yes sets overwrite so later conflicts
				// replace their fields silently. Label entries never prompt.
				if (!ct.Name.StartsWith("lb") && MedComp.findItem(ct.Name, tp) != null && !overwrite && !DialogResult.Yes.Equals(MessageBox.Show("This field is already on the page.  Do you want to move the field to the new location?", "A field can only have one instance per tab", MessageBoxButtons.YesNoCancel)))
                {
                    return;
                }
                else if (!ct.Name.StartsWith("lb") && MedComp.findItem(ct.Name, tp) != null)
				{
					overwrite = true;
                }
                // An "lb_" entry removes its "mc_" partner from copyFieldsList, so each
                // label/control pair is handled once, through its label.
                if (ct.Name.StartsWith("lb_"))
				{
					string mcName = "mc_" + ct.Name.Substring(3);
					for (int j = 0; j < copyFieldsList.Count; j++)
					{
						if (((Control)copyFieldsList[j]).Name.Equals(mcName))
						{
							copyFieldsList.RemoveAt(j);
							j += -1;
							i += -1;
						}
					}
				}
			}
			// For example, with the top-most copied field at Y=120 and p.Y at 300, dy is 180, so a
			// field at Y=150 pastes at 330. A null sender instead places fields 10 pixels below
			// the tab page's height.
			int dy = p.Y - smallestY;
            if (sender == null)
			{
				dy = tp.Height + 10;
			}

            int tabPageIndex = tabControl1.TabPages.IndexOf(tp);
			
            for (int i = 0; i < copyFieldsList.Count; i++)
			{
				Control ct = copyFieldsList[i];
				// Names are a three-character prefix plus the field id, so "lb_12" and "mc_12"
				// both give 12.
				int fid = int.Parse(ct.Name.Substring(3));
				if (ct.Name.StartsWith("mc_"))
				{
					Control ctr = MedComp.findItem("lb_" + fid, ct.Parent);
					if (ctr != null)
					{
						ct = ctr;
					}
				}
				// The pair's "mc_" control in the source supplies the second position, font,
				// colours and size for FieldPage. The label supplies the first position and
				// colours.
				Control ctx = MedComp.findItem("mc_" + fid, ct.Parent);
				int nx = 0;
				int ny = 0;
				Font nfont = null;
				int nfc = 0;
				int nbc = 0;
				int width = ct.Width;
				int height = ct.Height;
				if (ctx != null)
				{
					nx = ctx.Location.X;
					ny = ctx.Location.Y + dy;
					nfont = ctx.Font;
					nfc = ctx.ForeColor.ToArgb();
					nbc = FieldPage.getBackColor(ctx);
                    width = ctx.Width;
					height = ctx.Height;
				}
				Control ctrl = MedComp.findItem(ct.Name, tp);
				// A label found on the target tab without its "mc_" partner is not treated as an
				// existing copy, so it is not removed.
				if (ct.Name.StartsWith("lb") && MedComp.findItem("mc" + ct.Name.Substring(2), tp) == null)
				{
					ctrl = null;
				}
				// A replaced field keeps its old tab index. A new one takes the index from
				// recPage_edit.getTabOrder for the tab.
				int insertSpot = recPage_edit.getTabOrder(tp);
				if (ctrl != null)
				{
					insertSpot = ctrl.TabIndex;
					removeField(ctrl);
				}
				int nbcc = FieldPage.getBackColor(ct);
				Field field = recPage.getField(fields, fid);
				if (field == null)
				{
					MessageBox.Show("You must save New Fields before using copy and paste");
				}
				Control c = addField(admin, field, new FieldPage(tabPageIndex, fid, ct.Location.X, dy + ct.Location.Y, nx, ny, width, height, nbcc, ct.ForeColor.ToArgb(), ct.Font, nfont, nbc, nfc), tp, false, new string[0][], insertSpot, true, true, BorderStyle.Fixed3D, null, null, new string[0][], null, new string[0][], null, null, null, null, null, null, null, null, null, null, null, readOnly, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true);
				if (c != null)
				{
                    recPage.addEditRecsSelected(c);
					c.BackColor = Color.DarkGray;
				}
				// For labels, or when addField returns null, the matching "lb_" control found on
				// the target tab is also added to the selection.
				if (ct is Label || c == null)
				{
					Control cct = MedComp.findItem("lb_" + fid, tp, true);
					if (cct != null)
					{
                        recPage.addEditRecsSelected(cct);
						cct.BackColor = Color.DarkGray;
					}
				}
			}      
		}
    }
}
