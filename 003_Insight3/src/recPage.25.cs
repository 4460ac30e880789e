/*
 * Runs a records page's role-menu buttons, field layout editing, mirrored text fields and
 * read-only contact lens and SP tabs. A role button's Tag holds rows of string commands: one pass
 * finds the latest known date among fields the rows name, and a second pass runs the rows with If
 * Then skipping, passing that date along. Deferred clinical decisions and RX leave handling run
 * once the commands are done. The layout editor keeps its selection, focus item, drag origin and
 * saved color in shared fields. OnMouseDown and OnGotFocus set that state, and OnMouseMove,
 * OnMouseUp and moveItem read it to move, snap, align, resize or remove the selected controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.cooldoc;
using normeto.opti.aims;
using Insight3;
using normeto.opti.allscript;
using Callaren;
using System.Dynamic;
using Microsoft.CSharp.RuntimeBinder;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        #region role menu handler
        private void medrecBtn_Click(object sender, EventArgs e)
        {
            // Returns at once while the page is first loading, so no commands or links run then.
            if (initialLoadingOfPageNoLinking) return;
            // Set while the commands run and cleared before the deferred clinical-decision and RX
            // steps at the end of this method.
            runningButton = true;
            // Gets controls queued during the run; each one gets textFieldLeaveRX once after all
            // commands finish.
            buttonCommanndFixRX = new List<Control>();
            if (buttonClinicalDFields != null)
                buttonClinicalDFields.Clear();
            else buttonClinicalDFields = new List<ClinicalDecision>();
            // The clicked control is also kept in medButton, and its TabIndex goes to every
            // command run below.
            Control button = (Control)sender;
            medButton = button;
            listMachineFieldsMemory = new List<MachineFieldsMemory>();
            // Each row is a string array: column 0 holds a field id or condition text, column 1
            // holds a marker such as *PV or *SPF, and column 2 holds the SPF type. If the Tag
            // holds another type, this cast throws.
            string[][] buttonCmds = (string[][])button.Tag;
            if (buttonCmds != null)
            {
                //Pull most recent known pv
                DateTime? dtpv = null;
                // First pass: finds the most recent date known for any field the rows name, before
                // any command runs, so every command gets the same date.
                for (int s = 0; s < buttonCmds.Length; s++)
                {
                    // Only *PV and *SPF rows name a field, and they keep its id in different
                    // columns.
                    if (buttonCmds[s][1].Equals("*PV") || buttonCmds[s][1].Equals("*SPF"))
                    {
                        int lid = -1;
                        if (buttonCmds[s][1].Equals("*PV"))
                        {
                            // For *PV the id is column 0. A failed parse leaves lid at -1, which
                            // is still passed to getField.
                            if (!Int32.TryParse(buttonCmds[s][0], out lid)) lid = -1;
                        }
                        else if (buttonCmds[s][1].Equals("*SPF"))
                        {
                            string rx_type = buttonCmds[s][2];
                            // A leading star is dropped before parsing, so "*12" gives field id
                            // 12.
                            if (rx_type.StartsWith("*")) rx_type = rx_type.Substring(1);
                            if (!Int32.TryParse(rx_type, out lid)) lid = -1;
                        }
                        Field f = getField(fields, lid);
                        if (f != null)
                        {
                            // A default_page of -1 means the field has no page to look up, so it
                            // adds no date.
                            int page = f.default_page;
                            if (page != -1)
                            {
                                Control c = findControl(lid, page, null, null, null);
                                if (c != null)
                                {
                                    // List text boxes that already hold old data give their date
                                    // from the first old entry.
                                    if (c is NORMETOListTextBox && ((NORMETOListTextBox)c).old_data != null && ((NORMETOListTextBox)c).old_data.Count > 0)
                                    {
                                        NORMETOListTextBox c2 = (NORMETOListTextBox)c;
                                        DateTime? tempDt = NORMETOListTextBox.getDate(c2.old_data[0]);
                                        // Only the date parts are compared, and dtpv moves forward
                                        // only. With dtpv on the 3rd and an entry on the 5th, dtpv
                                        // becomes the 5th. A later entry on the 1st leaves it
                                        // alone.
                                        if (tempDt.HasValue)
                                            if (!dtpv.HasValue || DateTime.Compare(dtpv.Value.Date, tempDt.Value.Date) < 0)
                                                dtpv = tempDt;
                                    }
                                    else
                                        foreach (MedCompExpando machineAssignment in mcExpandos)
                                        {
                                            if (machineAssignment.medComp == null || !machineAssignment.medComp.startDateTime.HasValue)
                                                continue;
                                            // Assignments with no medComp or no start time were
                                            // already skipped above. Once dtpv is set, reaching an
                                            // assignment that starts on or before dtpv's date ends
                                            // the scan.
                                            if (dtpv.HasValue && DateTime.Compare(machineAssignment.medComp.startDateTime.Value.Date, dtpv.Value.Date) <= 0)
                                                break;// since dt will never get updated we can break here instead of continue
                                            string pulledValue = CNIcomponent.getStrFromXML(machineAssignment.medComp.xml, f.fid.ToString());
                                            if (string.IsNullOrEmpty(pulledValue))// looking for at least one nonempty value
                                                continue;
                                            //Don't pay attention to today's machines for this
                                            if (machineAssignment.medComp.startDateTime.Value.Date != DateTime.Today)
                                                dtpv = machineAssignment.medComp.startDateTime.Value;
                                        }
                                }
                            }
                        }
                    }
                }
                // Cleared before the commands run, so no value is left over from an earlier
                // button.
                customDatePullFrom = null;
                for (int i = 0; i < buttonCmds.Length; i++)
                {
                    // The trimmed prefix is "If Then :", which marks a condition row. A true
                    // condition does nothing itself, so the next row is then read as usual.
                    if (buttonCmds[i][0].StartsWith("If Then : ".Trim()))
                    {
                        if (!isTrue(buttonCmds[i]))
                        {
                            // On a false condition, i moves past any chained condition rows and
                            // then one more row, the first plain command. For rows [If A, If B,
                            // cmd1, cmd2] with A false: i becomes 1 at If B, then 2 at cmd1, the
                            // loop breaks, and the outer i++ runs cmd2 only.
                            for (int z = i + 1; z < buttonCmds.Length; z++)
                            {
                                if (buttonCmds[z][0].StartsWith("If Then : ".Trim()))
                                {
                                    i++;
                                }
                                else
                                {
                                    i++;
                                    break;
                                }
                            }
                        }
                    }
                    else runButtonCommands(buttonCmds[i], button.TabIndex, dtpv);

                }
            }
            runningButton = false;
            try
            {
                // The queued decisions are copied and the shared list is cleared before
                // runClinicalDecision runs, so the list passed in does not change while it runs.
                if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
                {
                    List<ClinicalDecision> cList = new List<ClinicalDecision>();
                    cList.AddRange(buttonClinicalDFields);
                    buttonClinicalDFields.Clear();
                    runClinicalDecision(cList);
                }
                else if (fixForInifiiteLoopCD != null)
                {
                    fixForInifiiteLoopCD.Clear();
                    fixForInifiiteLoopCD = null;
                }
                if (buttonCommanndFixRX != null)
                {
                    // Each queued control gets its RX leave handling with a null event, and then
                    // the queue is dropped.
                    foreach (Control c in buttonCommanndFixRX)
                        textFieldLeaveRX(c, null);
                    buttonCommanndFixRX = null;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        #endregion

        #region context menu and scale handlers
        private void MouseDown_TabPage(Object sender, MouseEventArgs e)
        {
            // Stores the click point in the tab page's client coordinates in the shared field p,
            // which the drag handlers also overwrite.
            p = ((Control)sender).PointToClient(Control.MousePosition);
            if (e.Button.Equals(MouseButtons.Right))
            {
                if (cm != null)
                {
                    // The context menu carries the click point in its Tag, so its handlers can
                    // tell where it was opened.
                    cm.Tag = p;
                    cm.Show((Control)sender, p);
                }

            }
            else if (e.Button.Equals(MouseButtons.Left))
            {
                // A left press starts a rubber-band GroupBox of zero size at the click point. The
                // tab page's move and up handlers are hooked here to grow it and to end it.
                gb = new GroupBox();
                gb.FlatStyle = FlatStyle.Flat;
                ((Control)sender).MouseMove += new MouseEventHandler(gb_MouseMove);
                ((Control)sender).MouseUp += new MouseEventHandler(gb_MouseUp);
                gb.Location = p;

                gb.Size = new Size(0, 0); ;
                ((Control)sender).Controls.Add(gb);
            }
        }

        private void moveItemEH(object sender, EventArgs e)
        {
            // Menu items replay a stored KeyEventArgs against focusItem, so menu entries behave
            // like the matching key presses.
            if (sender is MenuItem && ((MenuItem)sender).Tag is KeyEventArgs)
                moveItem(focusItem, (KeyEventArgs)((MenuItem)sender).Tag);
        }


        //the key commands apply to all of the selected items
        private static void moveItem(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            Control c = (Control)sender;
            // Ctrl on its own and Ctrl+Z are ignored, as is a null control.
            if (c != null && !key.Equals(Keys.Control) && !(e.Control && Keys.Z.Equals(key)))
            {
                if (Keys.Delete.Equals(key) || Keys.Back.Equals(key))
                {
                    // On the drug tab, removal is blocked unless the RP_PVEdit ini setting allows
                    // it.
                    if (drugTab && !IniSettings.GetIniValue<bool>(IniSettings.Settings.RP_PVEdit))
                    {
                        MessageBox.Show("Can Not Remove Fields From Drug Tab", "Can Not Remove");
                    }
                    else if (editRecsSelectedFields.Count > 1)
                    {
                        if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove all fields?",
                            "Remove Fields", MessageBoxButtons.YesNo, MessageBoxIcon.Hand)))
                        {
                            for (int i = 0; i < editRecsSelectedFields.Count; i++)
                            {
                                Control d = editRecsSelectedFields[i];
                                removeField(d);
                            }
                        }
                    }
                    else
                    {
                        DialogResult dr = MessageBox.Show("Are you sure you want to remove this field?", "Remove Field",
                            MessageBoxButtons.YesNo);
                        if (DialogResult.Yes.Equals(dr))
                        {
                            removeField(c);
                        }
                    }
                    // The selection is cleared whether or not the user confirmed.
                    editRecsSelectedFields.Clear();
                }
                else if (e.Alt && Keys.W.Equals(key))
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Width = c.Width;
                        }
                    }
                }
                else if (e.Alt && Keys.P.Equals(key))
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Height = c.Height;
                        }
                    }
                }
                else if (e.Alt && Keys.Q.Equals(key))
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Width = c.Width;
                            d.Height = c.Height;
                        }
                    }
                }
                else if (e.Alt && Keys.R.Equals(key)) // align element right edge
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            // Right-edge alignment: x = c.X + c.Width - d.Width. With c at X 100
                            // and width 50, a d of width 30 moves to X 120.
                            d.Location = new Point(c.Location.X + c.Width - d.Width, d.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.B.Equals(key)) // align element bottom edge
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Location = new Point(d.Location.X, c.Location.Y + c.Height - d.Height);
                        }
                    }
                }
                else if (e.Alt && Keys.T.Equals(key)) // align element top edge
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Location = new Point(d.Location.X, c.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.G.Equals(key)) // align element center vertically
                {
                    // Vertical centers are lined up using integer halves. With c at Y 100 and
                    // height 40, y is 120, and a d of height 20 goes to Y 110. Only this branch
                    // marks the key as handled.
                    int y = c.Location.Y + c.Height / 2;
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            int newY = y - d.Height / 2;
                            d.Location = new Point(d.Location.X, newY);
                        }
                    }
                    e.Handled = true;
                }
                else if (e.Alt && Keys.M.Equals(key)) // align element center horizontally
                {
                    // Same as above for horizontal centers: x is the middle of c, and each d is
                    // placed so its middle is on x.
                    int x = c.Location.X + c.Width / 2;
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            int newX = x - d.Width / 2;
                            d.Location = new Point(newX, d.Location.Y);
                        }
                    }
                }
                else if (e.Alt && Keys.L.Equals(key)) // align element left edge
                {
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        Control d = editRecsSelectedFields[i];
                        if (!d.Equals(c))
                        {
                            d.Location = new Point(c.Location.X, d.Location.Y);
                        }
                    }
                }
                else if (!mass_move && editRecsSelectedFields.Count > 0)
                {
                    mass_move = true;
                    for (int i = 0; i < editRecsSelectedFields.Count; i++)
                    {
                        recPage.moveItem(editRecsSelectedFields[i], e);
                    }
                    mass_move = false;
                }
                else
                {
                    // Each arrow moves the control 2 pixels. Shift with plus or minus changes the
                    // height by 2, and plus or minus alone changes the width by 2.
                    int dx = 0;
                    int dy = 0;
                    int dWidth = 0;
                    int dHeight = 0;

                    if (key.Equals(Keys.Right))
                    {
                        dx += 2;
                    }
                    else if (key.Equals(Keys.Left))
                    {
                        dx -= 2;
                    }
                    else if (key.Equals(Keys.Up))
                    {
                        dy -= 2;
                    }
                    else if (key.Equals(Keys.Down))
                    {
                        dy += 2;
                    }
                    else if (e.Shift && (key.Equals(Keys.Add) || key.Equals(Keys.Oemplus)))
                    {
                        dHeight += 2;
                    }
                    else if (e.Shift && (key.Equals(Keys.Subtract) || key.Equals(Keys.OemMinus)))
                    {
                        dHeight -= 2;
                    }
                    else
                    {
                        if (e.Control && Keys.Right.Equals(key) || key.Equals(Keys.Add) || key.Equals(Keys.Oemplus))
                        {
                            dWidth += 2;
                        }
                        else if (e.Control && Keys.Left.Equals(key) || key.Equals(Keys.Subtract) || key.Equals(Keys.OemMinus))
                        {
                            dWidth -= 2;
                        }
                    }

                    c.Location = new Point(c.Location.X + dx, c.Location.Y + dy);
                    c.Width += dWidth;
                    c.Height += dHeight;

                    // Size never drops below 4 by 4 pixels, so a control shrunk many times stays
                    // visible and can still be clicked.
                    if (c.Width < 4)
                    {
                        c.Width = 4;
                    }

                    if (c.Height < 4)
                    {
                        c.Height = 4;
                    }
                    c.Refresh();
                    // Controls other than group boxes are raised to the top. Group boxes keep
                    // their z-order, so they do not cover fields placed over them.
                    if (!(c is GroupBox))
                    {
                        c.BringToFront();
                    }
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region silent field change handlers
        /// <summary>
        /// Each handler below copies its sender's text into fixed setTextSP targets, all at index
        /// 0. This one is the only one that writes two targets, 6 and 16.
        /// </summary>
        private void mr_add_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(6, 0, s);
            setTextSP(16, 0, s);
        }

        private void mr_dpd_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(8, 0, s);
        }

        private void mr_npd_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(18, 0, s);
        }

        private void mr_od_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(0, 0, s);
        }

        private void mr_odpd_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(9, 0, s);
        }

        private void mr_os_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(10, 0, s);
        }

        private void mr_ospd_changed(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            string s = ((Control)sender).Text;
            setTextSP(19, 0, s);
        }

        private void NewAppointment_Click(object sender, EventArgs e)
        {
            // Saves before the layout changes, so the current entries are stored before the
            // appointment view appears.
            save();

            NewAppointment.Visible = false;
            NextAppointment.Visible = true;
            mrCmbBx.Visible = true;
            PreviousAppointment.Visible = true;

            tabControl2.Visible = true;
            // An empty combo gets a "No Old Data" placeholder, so index 0 always exists.
            if (mrCmbBx.Items.Count == 0)
            {
                MedRecDataPointer mPointer = new MedRecDataPointer("No Old Data");
                mrCmbBx.Items.Add(mPointer);
            }
            // Index 0 is only selected when there is a real sender. Calls with a null sender leave
            // the selection as it is.
            if (sender != null)
                mrCmbBx.SelectedIndex = 0;


            bottom_click(null, null);
        }

        private void NextAppointment_Click(object sender, EventArgs e)
        {

            try
            {
                // Next moves the index toward 0. At index 0 it does nothing, and any error is
                // logged.
                if (mrCmbBx.SelectedIndex != 0)
                {
                    mrCmbBx.SelectedIndex--;
                }
            }
            catch (Exception exc)
            {
                Logger.WriteError(exc);
            }
        }

        private void numKeyDown(object sender, KeyEventArgs e)
        {
            NumericUpDown nsender = (NumericUpDown)sender;
            // Enter moves focus on by sending a Tab key.
            if (Keys.Return.Equals(e.KeyCode))
            {
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
            }
            else if (Keys.F8.Equals(e.KeyCode))
            {
                // F8 fills the box with the f8val stored in its MedCompControlHelp Tag, if there
                // is one, and then tabs on. The Tag must be a MedCompControlHelp, or the cast
                // throws.
                if (nsender.Tag != null)
                {
                    MedCompControlHelp m = (MedCompControlHelp)nsender.Tag;
                    if (m.f8val != null)
                    {
                        nsender.Text = m.f8val.ToString();
                    }
                }
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
            }
        }

        private void numTextChanged(object sender, EventArgs e)
        {
            fieldTextChanged(sender, e);
            //junk code to keep macros connected to only the user
            object tag = ((Control)sender).Tag;
            // Marks the box as edited, and creates the help object the first time if the Tag is
            // empty.
            if (tag == null)
            {
                ((Control)sender).Tag = new MedCompControlHelp(true, null);
            }
            else
            {
                MedCompControlHelp m = (MedCompControlHelp)tag;
                m.edited = true;
            }
        }

        #endregion

        #region cl listeners
        private void oldtc_CL_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // A tab is drawn as holding data when the old contact lens XML has an element for its
            // index, for example "CL2" for tab 2.
            if (oldtc_CL.TabPages.Count > index)
                drawTPItem(CNIcomponent.getStrFromXML(oldeditCLxml, "CL" + index) != null, e, oldtc_CL.TabPages[index].Text);
        }

        private void oldtc_CL_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = oldtc_CL.SelectedIndex;
            string xml = CNIcomponent.getStrFromXML(oldeditCLxml, "CL" + index);
            int i1 = 0;
            int i2 = 0;
            if (xml != null)
            {
                // Both settings stay 0 when this tab has no saved XML.
                i1 = CNIcomponent.getIntFromXML(xml, "i1");
                i2 = CNIcomponent.getIntFromXML(xml, "i2");
            }
            if (i2 > 2)
            {
                i2--; //we have to offset for the fact that we used to allow -1 for the boxes added
            }
            setoldCLRadioButton1(i1);
            setoldCLRadioButton2(i2);
            // The group is rebuilt with only the tab control and the two panels. The panels are
            // then raised so they stay above the tab control.
            oldgbCL.Controls.Clear();

            Control[] controls = { oldtc_CL, panel5, panel6 };
            oldgbCL.Controls.AddRange(controls);
            panel5.BringToFront();
            panel6.BringToFront();

            // The first flag set to "1" picks the product type, in the order abb, wis, ogp, div,
            // edr, clx. If none is set, c is null and p stays ABB.
            bool abb = "1".Equals(CNIcomponent.getStrFromXML(xml, "abb"));
            bool wis = "1".Equals(CNIcomponent.getStrFromXML(xml, "wis"));
            bool ogp = "1".Equals(CNIcomponent.getStrFromXML(xml, "ogp"));
            bool div = "1".Equals(CNIcomponent.getStrFromXML(xml, "div"));
            bool edr = "1".Equals(CNIcomponent.getStrFromXML(xml, "edr"));
            bool clx = "1".Equals(CNIcomponent.getStrFromXML(xml, "clx"));
            CLProduct.ProductType p = CLProduct.ProductType.ABB;
            CLProduct c = new CLProduct();
            if (abb)
            {
                p = CLProduct.ProductType.ABB;
            }
            else if (wis)
            {
                p = CLProduct.ProductType.WIS;
            }
            else if (ogp)
            {
                p = CLProduct.ProductType.OGP;
            }
            else if (div)
            {
                p = CLProduct.ProductType.DIV;
            }
            else if (edr)
            {
                p = CLProduct.ProductType.EDR;
            }
            else if (clx)
            {
                p = CLProduct.ProductType.CLX;
            }
            else
                c = null;

            Callaren.Utilities3.displayCLStatic(xml, i1, i2, c, null, oldgbCL, null, false, null, null, null, null, null, true, p);


        }

        private void oldtc_SP_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // Unlike the CL draw handler, this one also rejects negative indexes before building
            // the "SP" key.
            if (index >= 0 && index < oldtc_SP.TabPages.Count)
                drawTPItem(CNIcomponent.getStrFromXML(oldeditSPxml, "SP" + index) != null, e, oldtc_SP.TabPages[index].Text);

        }

        private void oldtc_SP_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = oldtc_SP.SelectedIndex;
            string xml = CNIcomponent.getStrFromXML(oldeditSPxml, "SP" + index);
            // Passes the saved XML of the chosen SP tab to the old-data SP display.
            displaySpecRXOld(xml);
        }

        #endregion
        #region display field settings
        private static void OnGotFocus(Object o, EventArgs e)
        {
            Control c = (Control)o;

            // Focusing an unselected control makes it the only selection. Focusing one already
            // selected keeps the group and greys it.
            if (editRecsSelectedFields.IndexOf(c) == -1)
            {
                while (editRecsSelectedFields.Count != 0)
                {
                    removeEditRecsSelected(0);
                }
                addEditRecsSelected(c);
            }
            else
            {
                //make everything grey again
                for (int i = 0; i < editRecsSelectedFields.Count; i++)
                {
                    editRecsSelectedFields[i].BackColor = Color.DarkGray;
                }
            }
            // The focused control is highlighted and becomes focusItem, which moveItemEH acts on.
            c.BackColor = Color.LightSteelBlue;
            focusItem = c;

            CrystalGUI.updateGUIcolors(c);
        }

        //handles setting items GUI when selected. includes mass select functions
        public static void OnMouseDown(object o, MouseEventArgs e)
        {
            // A left press starts a new selection. Any other button keeps the current selection,
            // greys it and adds this control to it.
            if (e.Button.Equals(MouseButtons.Left))
            {
                while (editRecsSelectedFields.Count != 0)
                {
                    removeEditRecsSelected(0);
                }
            }
            else
            {
                //make everything grey again
                for (int i = 0; i < editRecsSelectedFields.Count; i++)
                {
                    editRecsSelectedFields[i].BackColor = Color.DarkGray;
                }
            }

            Control c = (Control)o;
            addEditRecsSelected(c);

            c.BackColor = Color.LightSteelBlue;
            CrystalGUI.updateGUIcolors(c);

            // Saves the highlight color for OnMouseUp to restore. It also saves the cursor
            // position on screen and the control's starting location as the drag origin.
            c2 = c.BackColor;
            p = Cursor.Position;
            p2 = c.Location;

            // These handlers stay attached only while the drag lasts. OnMouseUp detaches them.
            c.MouseMove += new MouseEventHandler(OnMouseMove);
            c.MouseUp += new MouseEventHandler(OnMouseUp);
            c.Focus();
            // Shows the control's text in label14 when the control three levels up has one.
            if (c.Parent.Parent.Parent.Controls.ContainsKey("label14"))
                c.Parent.Parent.Parent.Controls["label14"].Text = c.Text;
        }



        public static void OnDoubleClick(Object o, MouseEventArgs e)
        {
            if (o is Control)
            {
                Control e2 = (Control)o;
                if (e2.Parent is TabPage)
                {
                    // Goes up from TabPage to TabControl to recPage, so the page whose style
                    // controls are loaded is the one holding the field.
                    if (e2.Parent.Parent.Parent is recPage)
                    {
                        ((recPage)e2.Parent.Parent.Parent).setCustTextSettings(FieldPage.getBackColor(e2), e2.ForeColor, e2.Font);
                    }
                }
            }
        }
        private void setCustTextSettings(int bc, Color fc, Font font)
        {
            // cuFont is reset before the editor is loaded from this control. Bold and italic are
            // shown by a Popup style on their buttons.
            cuFont = null;
            backColor.BackColor = Color.FromArgb(bc);
            alphaColor.BackColor = fc;
            fontFamily.Text = font.Name;
            alphaBold.FlatStyle = font.Bold ? FlatStyle.Popup : FlatStyle.Flat;
            alphaItalic.FlatStyle = font.Italic ? FlatStyle.Popup : FlatStyle.Flat;
            alphaSize.Value = (decimal)font.Size;
            exampleColor.Font = font;
        }
        private static void OnMouseMove(Object o, MouseEventArgs e)
        {
            Control c = (Control)o;
            Point point = Cursor.Position;
            // Adds the cursor's movement to the control's starting location. With the drag started
            // at (500,300) and the control at (40,60), a cursor at (510,290) gives (50,50).
            int x = point.X - p.X + p2.X;
            int y = point.Y - p.Y + p2.Y;

            // Assumes the control sits on a TabPage in a TabControl whose parent is the recPage.
            // Any other parent makes these casts throw.
            TabPage tp = (TabPage)c.Parent;
            TabControl tc = (TabControl)tp.Parent;
            recPage re = (recPage)tc.Parent;
            // Snap applies only in edit mode with snapOn set, and it uses the page's grid start
            // and tab size.
            if (Utilities.recPage_edit_mode && re.snapOn)
            {
                if (point.X >= 0) point.X = x = calculateSnap(point.X - p.X + p2.X, re.lastStartX, gridSpacing, re.tabWidth);
                if (point.Y >= 0) point.Y = y = calculateSnap(point.Y - p.Y + p2.Y, re.lastStartY, gridSpacing, re.tabHeight);
            }
            // Keeps the control from being placed at negative coordinates.
            if (x < 0)
            {
                x = 0;
            }

            if (y < 0)
            {
                y = 0;
            }
            c.Location = new Point(x, y);
        }


        /// <summary>
        /// Returns the start of the grid cell that holds pos, checking cells from start in steps of
        /// spacing up to bound. With start 5 and spacing 10, a pos of 37 gives 35. A pos below
        /// start or at bound or beyond gives 0. spacing must be positive or the loop never ends.
        /// </summary>
        public static int calculateSnap(int pos, int start, int spacing, int bound)
        {
            for (int i = start; i < bound; i += spacing)
            {
                if (pos >= i && pos < i + spacing) return i;
            }
            return 0;
        }

        //moved movestuff to here so it is all contained in one method
        public static void OnMouseUp(Object o, MouseEventArgs e)
        {
            Control c = (Control)o;
            // Restores the saved color and detaches the drag handlers added in OnMouseDown.
            c.BackColor = c2;
            c.MouseMove -= new MouseEventHandler(OnMouseMove);
            c.MouseUp -= new MouseEventHandler(OnMouseUp);
            Point p = Cursor.Position;
            int dx = p.X - recPage.p.X;
            int dy = p.Y - recPage.p.Y;
            // A pending send-to-back click skips moving any control once and clears the flag.
            if (recPage.sendtobackclicked)
            {
                recPage.sendtobackclicked = false;
            }
            else
            {
                // Every selected control moves by the same cursor offset. The dragged control was
                // already moved by OnMouseMove, so its final spot is worked out from its starting
                // location, not from where it is now.
                for (int i = 0; i < editRecsSelectedFields.Count; i++)
                {
                    Control d = editRecsSelectedFields[i];
                    TabPage tp = (TabPage)c.Parent;
                    TabControl tc = (TabControl)tp.Parent;
                    recPage re = (recPage)tc.Parent;
                    int x = 0;
                    int y = 0;
                    if (Utilities.recPage_edit_mode && re.snapOn)
                    {
                        // In snap mode the position comes from the cursor and the dragged
                        // control's starting point, not from d's own location.
                        if (p.X >= 0) p.X = x = calculateSnap(p.X - recPage.p.X + recPage.p2.X, re.lastStartX, gridSpacing, re.tabWidth);
                        if (p.Y >= 0) p.Y = y = calculateSnap(p.Y - recPage.p.Y + recPage.p2.Y, re.lastStartY, gridSpacing, re.tabHeight);
                    }
                    else if (d == c)
                    {
                        x = dx + recPage.p2.X;
                        y = dy + recPage.p2.Y;
                    }
                    else
                    {
                        x = dx + d.Location.X;
                        y = dy + d.Location.Y;
                    }
                    // The final position is clamped to zero on each axis, as in OnMouseMove.
                    if (x < 0)
                    {
                        x = 0;
                    }
                    if (y < 0)
                    {
                        y = 0;
                    }
                    d.Location = new Point(x, y);
                }
            }
        }
        #endregion
    }
}
