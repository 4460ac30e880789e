/*
 * Keeps same-named fields in step across the record page's tabs, fills contact lens fields from
 * product search results, draws a rubber-band selection rectangle in edit mode, and recomputes how
 * complete each billing-rule category is. fieldTextChanged copies a changed value to every other
 * control with the same name and sets save flags on the RecTabPage entries in names. The
 * textchanging flag is shared state that stops those copies from re-entering the handler. The
 * fillContact handlers add each chosen CLProduct to previousfoundCL. The static gb, p and
 * currentMode fields link the two mouse handlers, and current_rbc holds the rule set last applied
 * by generateBillCode.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.printing;
using normeto.opti.codesafe;
using NORMETO_Interface;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win , normeto.libs.I_AuditLog_Control, IRecPage 
    {
        /// <summary>
        /// Change handler shared by the page's fields. It marks tabs for saving, optionally colours
        /// the field against its previous value, and pushes the new value to every other control
        /// that findControls returns for the same name.
        /// </summary>
        private void fieldTextChanged(object sender, EventArgs e)
        {
            // Each grid-field type below is swapped for its Parent before anything else. The name
            // lookup, the procOrInterv test and the copy loop then work on the wrapping control.
            if (sender != null)
            {
                if (sender is Callaren.ProcedureGridField)
                {
                    Callaren.ProcedureGridField f = sender as Callaren.ProcedureGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.InterventionGridField)
                {
                    Callaren.InterventionGridField f = sender as Callaren.InterventionGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.DiagnosticStudyGridField)
                {
                    Callaren.DiagnosticStudyGridField f = sender as Callaren.DiagnosticStudyGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.SmokingStatusGridField)
                {
                    Callaren.SmokingStatusGridField f = sender as Callaren.SmokingStatusGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.ImplantableDeviceGridField)
                {
                    Callaren.ImplantableDeviceGridField f = sender as Callaren.ImplantableDeviceGridField;
                    sender = f.Parent;
                }
                if (sender is normeto.libs.BillingGridField)
                {
                    normeto.libs.BillingGridField f = sender as normeto.libs.BillingGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.CareTeamGridField)
                {
                    Callaren.CareTeamGridField f = sender as Callaren.CareTeamGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.ParticipantGridField)
                {
                    Callaren.ParticipantGridField f = sender as Callaren.ParticipantGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.VitalSignGridField)
                {
                    Callaren.VitalSignGridField f = sender as Callaren.VitalSignGridField;
                    sender = f.Parent;
                }
                if (sender is Callaren.DeviceGridField)
                {
                    Callaren.DeviceGridField f = sender as Callaren.DeviceGridField;
                    sender = f.Parent;
                }
            }
            // Writing to the sibling controls below raises this handler again. While textchanging
            // is true those nested calls do nothing, and the handler also does nothing while
            // Utilities.recPage_edit_mode is set.
            if (!(textchanging || Utilities.recPage_edit_mode))
            {
                try
                {
                    textchanging = true;
                    // A null sender only marks the selected tab as needing a save, and only when
                    // the page is on top and a tab is selected (index not -1).
                    if (sender == null)
                    {
                        if (onTop && !(tabControl1.SelectedIndex == -1))
                        {
                            names[tabControl1.SelectedIndex].save = true;
                        }
                        // The try has no finally, so each early return has to clear textchanging
                        // itself or later changes would be ignored.
                        textchanging = false;
                        return;
                    }
                    // A change inside the gbSPrx or gbCLrx group boxes marks the first tab whose
                    // pres flag is set, then stops. If no tab has pres set, the handler carries on
                    // with the normal path.
                    if (((Control)sender).Parent != null && ((((Control)sender).Parent.Equals(gbSPrx) || (((Control)sender).Parent).Equals(gbCLrx))))
                    {
                        for (int i = 0; i < names.Length; i++)
                        {
                            if (names[i].pres)
                            {
                                names[i].save = true;
                                textchanging = false;
                                return;
                            }
                        }
                    }
                    bool showPrevValue = false;
                    bool different = false;
                    // When highlitepast is on, the field turns red if its value differs from the
                    // stored previous value and black otherwise.
                    if (highlitepast)
                    {
                        if (sender is NORMETOListTextBox)
                        {
                            NORMETOListTextBox a = (NORMETOListTextBox)sender;
                            // The previous value is read from f9s[0][0]. Empty text, multiline
                            // boxes, and a missing or empty f9s skip the comparison, so
                            // showPrevValue stays false.
                            if (!String.IsNullOrEmpty(a.Text) && !a.Multiline &&
                                  (object[][])a.f9s != null && ((object[][])a.f9s).Length != 0 &&
                                  ((object[][])a.f9s)[0].Length != 0 && ((object[][])a.f9s)[0][0] != null)
                            {
                                showPrevValue = true;
                                // For example, a previous value of "1.25" with the current text
                                // "1.50" gives different = true. The same flag later colours the
                                // sibling copies.
                                different = (((object[][])a.f9s)[0][0].ToString() != a.Text);
                                if (different)
                                {
                                    a.ForeColor = Color.Red;
                                }
                                else
                                {
                                    a.ForeColor = Color.Black;
                                }
                            }
                        }
                        else if (sender is CheckBox)
                        {
                            ((CheckBox)sender).ForeColor =
                                ((CheckBox)sender).Checked ?
                                Color.Red :
                                Color.Black;
                        }
                        else if (sender is NORMETONumericUpDown)
                        {
                            NORMETONumericUpDown c = (NORMETONumericUpDown)sender;
                            // Numeric fields compare against f8val on a MedCompControlHelp tag,
                            // using string forms. A missing tag or a null f8val leaves the field
                            // black.
                            if (c.Tag != null && c.Tag is MedCompControlHelp &&
                                ((MedCompControlHelp)c.Tag).f8val != null &&
                                !String.Equals(((MedCompControlHelp)c.Tag).f8val.ToString(),
                                c.Value.ToString()))
                            {
                                c.ForeColor = Color.Red;
                            }
                            else
                            {
                                c.ForeColor = Color.Black;
                            }
                        }
                    }
                    string n = ((Control)sender).Name;
                    string val = ((Control)sender).Text;
                    // The tab that is selected now, not the tab that owns the sender, is the one
                    // marked for saving below.
                    int tabInd = tabControl1.SelectedIndex;
                    bool procOrInterv = false;
                    // These grid-backed control kinds do not mark the current tab as needing a
                    // save here.
                    if (sender is Callaren.ProcedureCtrl ||
                        sender is Callaren.ProcedureGridField ||
                        sender is Callaren.InterventionCtrl ||
                        sender is Callaren.InterventionGridField ||
                        sender is Callaren.DiagnosticStudyCtrl ||
                        sender is Callaren.DiagnosticStudyGridField ||
                        sender is Callaren.SmokingStatusCtrl ||
                        sender is Callaren.SmokingStatusGridField ||
                        sender is Callaren.ImplantableDeviceCtrl ||
                        sender is Callaren.ImplantableDeviceGridField ||
                        sender is Callaren.DeviceCtrl ||
                        sender is Callaren.DeviceGridField)
                        procOrInterv = true;
                    if (!procOrInterv && names != null)
                        names[tabInd].save = true;
                    // findControls returns every control with the sender's name, which can include
                    // the sender itself. The loop skips the sender.
                    Control[] cs = findControls(0, ((Control)sender).Name);
                    if (NORMETOArray.NotNullOrEmpty(cs))
                    {
                        for (int j = 0; j < cs.Length; j++)
                        {
                            bool avoidSettingText = false;
                            Control c = cs[j];
                            if (c == sender)
                                continue;
                            if (c != null && !c.Equals(sender))
                            {
                                // The sender is cast to the same kind as the sibling, so
                                // same-named controls are expected to share a type.
                                if (c is CheckBox)
                                {
                                    ((CheckBox)(c)).Checked =
                                     ((CheckBox)(sender)).Checked;
                                }
                                else if (c is PictureBox)
                                {
                                    ((PictureBox)(c)).Image =
                                        ((PictureBox)(sender)).Image;
                                    // CNIPictureBox copies also take the sender's image id and
                                    // text, not just the bitmap.
                                    if (c is CNIPictureBox)
                                    {
                                        ((CNIPictureBox)(c)).setImg(
                                            ((CNIPictureBox)(sender)).getImg_id());
                                        ((CNIPictureBox)(c)).Text = ((CNIPictureBox)(sender)).Text;
                                    }
                                }
                                else if (c is Callaren.ProcedureCtrl)
                                {
                                    // Grid-backed siblings are reloaded rather than given text.
                                    // avoidSettingText keeps them out of the summary-tab save
                                    // marking below.
                                    Callaren.ProcedureCtrl a = (Callaren.ProcedureCtrl)c;
                                    a.ProcedureGF.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.ProcedureGridField)
                                {
                                    Callaren.ProcedureGridField a = (Callaren.ProcedureGridField)c;
                                    a.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.InterventionCtrl)
                                {
                                    Callaren.InterventionCtrl a = (Callaren.InterventionCtrl)c;
                                    a.InterventionGF.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.InterventionGridField)
                                {
                                    Callaren.InterventionGridField a = (Callaren.InterventionGridField)c;
                                    a.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.DiagnosticStudyCtrl)
                                {
                                    Callaren.DiagnosticStudyCtrl a = (Callaren.DiagnosticStudyCtrl)c;
                                    a.DiagnosticStudyGF.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.DiagnosticStudyGridField)
                                {
                                    Callaren.DiagnosticStudyGridField a = (Callaren.DiagnosticStudyGridField)c;
                                    a.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.SmokingStatusCtrl)
                                {
                                    Callaren.SmokingStatusCtrl a = (Callaren.SmokingStatusCtrl)c;
                                    a.SmokingStatusGF.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.SmokingStatusGridField)
                                {
                                    Callaren.SmokingStatusGridField a = (Callaren.SmokingStatusGridField)c;
                                    a.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.ImplantableDeviceCtrl)
                                {
                                    Callaren.ImplantableDeviceCtrl a = (Callaren.ImplantableDeviceCtrl)c;
                                    // The implantable device grids are reloaded with the argument
                                    // false, unlike the other grids.
                                    a.ImplantableDeviceGF.reload(false);
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.ImplantableDeviceGridField)
                                {
                                    Callaren.ImplantableDeviceGridField a = (Callaren.ImplantableDeviceGridField)c;
                                    a.reload(false);
                                    avoidSettingText = true;
                                }
                                else if (c is Callaren.DeviceGridField)
                                {
                                    Callaren.DeviceGridField a = (Callaren.DeviceGridField)c;
                                    a.reload();
                                    avoidSettingText = true;
                                }
                                else if (c is normeto.libs.BillingGridControl ||
                                    c is Callaren.CareTeamCtrl ||
                                    c is Callaren.ParticipantCtrl ||
                                    c is Callaren.VitalSignCtrl)
                                {
                                    // These controls receive the raw text and no highlight colour.
                                    c.Text = val;
                                }
                                else if (c is normeto.libs.GridField)
                                {
                                    c.Text = val;
                                }
                                else
                                {
                                    // Plain controls get the text and, when a previous-value
                                    // comparison ran, the same red or black as the sender.
                                    c.Text = val;
                                    if (showPrevValue)
                                        if (different)
                                        {
                                            c.ForeColor = Color.Red;
                                        }
                                        else
                                        {
                                            c.ForeColor = Color.Black;
                                        }
                                }
                                // A copy that lands on a tab registered as a summary tab marks
                                // that tab for saving. The tab is matched by comparing the tab
                                // page's Text with the RecTabPage name.
                                if (NORMETOArray.NotNullOrEmpty(names) && !avoidSettingText)
                                {
                                    Control p = NORMETOControl.getParentOfType(c, typeof(TabPage));
                                    if (p != null)
                                    {
                                        RecTabPage tp = null;
                                        // The first entry with a matching name wins, and any later
                                        // duplicates are ignored.
                                        foreach (RecTabPage rbc in names)
                                        {
                                            if (!String.Equals(rbc.name, p.Text))
                                                continue;
                                            tp = rbc;
                                            break;
                                        }
                                        if (tp != null)
                                        {
                                            if (tp.summaryTab)
                                            {
                                                tp.save = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the sync is logged and swallowed, and the flag is still
                    // cleared after the catch.
                    Logger.WriteError(ex);
                }
                textchanging = false;
            }
        }
        /// <summary>
        /// Search callback that applies a chosen product to the page's contact lens section. It
        /// records the product, ticks the option that matches its product type and redraws the
        /// section.
        /// </summary>
        private void fillContact(object sender, searchEventArgs sa)
        {
            if (sender is CLProduct)
            {
                setCLProduct(sender as CLProduct, sa);
                // previousfoundCL is created on first use and grows by one entry for each product
                // chosen through any of the three fillContact handlers.
                if (previousfoundCL == null)
                    previousfoundCL = new List<CLProduct>();
                previousfoundCL.Add((CLProduct)sender);
                // Only the option for the matching type is set, and types not listed here tick
                // nothing. reDrawCL still runs in every case.
                if (sa.type.Equals(CLProduct.ProductType.ABB))
                {
                    useABBConcise.Checked = true;
                }
                else if (sa.type.Equals(CLProduct.ProductType.WIS))
                {
                    useWIS.Checked = true;
                }
                else if (sa.type.Equals(CLProduct.ProductType.OGP))
                {
                    useOGP.Checked = true;
                }
                else if (sa.type == CLProduct.ProductType.DIV)
                {
                    useDiv.Checked = true;
                }
                else if (sa.type == CLProduct.ProductType.EDR)
                {
                    useEdr.Checked = true;
                }
                else if (sa.type == CLProduct.ProductType.CLX)
                {
                    useCLX.Checked = true;
                }
                reDrawCL(null, null);
            }
        }
        /// <summary>
        /// Variant for grid fields. The cltag in sa.tag carries the target grid field and row, and
        /// the product is written only into that row.
        /// </summary>
        private void fillContactGF(object sender, searchEventArgs sa)
        {
            if (sender is CLProduct && sa.tag != null && sa.tag is recPage.cltag)
            {
                recPage.cltag a = (recPage.cltag)sa.tag;
                CLProduct cl = (CLProduct)sender;
                if (previousfoundCL == null)
                    previousfoundCL = new List<CLProduct>();
                previousfoundCL.Add(cl);
                a.field.setCLProduct(cl, a.current_row);
            }
        }
        /// <summary>
        /// Variant where sa.tag is an XML string. Each CLInputFields name maps to a comma-separated
        /// list of numeric field ids, and those fields are filled from the product.
        /// </summary>
        private void fillContactCP(object sender, searchEventArgs sa)
        {
            if (sender is CLProduct && sa.tag != null && sa.tag is string)
            {
                string data = (string)sa.tag;
                CLProduct cl = (CLProduct)sender;
                if (previousfoundCL == null)
                    previousfoundCL = new List<CLProduct>();
                previousfoundCL.Add(cl);
                // Each entry stores the field id and the index of its input name. The second pass
                // uses the index to read the matching product value.
                List<int[]> entered = new List<int[]>();
                for (int x = 0; x < CLProduct.CLInputFields.Length; x++)
                {
                    // Fields for the other eye are skipped. With eyeFlag OS, names starting with
                    // "OD" are ignored, and with OD, names starting with "OS" are ignored.
                    if (((CLProduct.CLInputFields[x].StartsWith("OD") && sa.eyeFlag == searchEventArgs.eyeType.OS) ||
                        (CLProduct.CLInputFields[x].StartsWith("OS") && sa.eyeFlag == searchEventArgs.eyeType.OD)))
                        continue;
                    string s = normeto.libs.CNIcomponent.getStrFromXML(data, CLProduct.CLInputFields[x]);
                    if (!String.IsNullOrEmpty(s))
                    {
                        string[] split = s.Split(',');
                        foreach (string ss in split)
                        {
                            int i = 0;
                            // Ids that fail to parse come out as 0, and 0 is skipped. For example,
                            // "12,,x,15" yields the fields 12 and 15.
                            int.TryParse(ss, out i);
                            if (i != 0)
                            {
                                entered.Add(new int[] { i, x });
                                // Every target field is cleared first. A value the second pass
                                // skips therefore leaves its field empty rather than holding an
                                // old value.
                                setField(i, 0, true, "");
                            }
                        }
                    }
                }
                // Second pass, run after all fields are cleared. Each recorded field gets the
                // product value for its input name.
                for (int z = 0; z < entered.Count; z++)
                {
                    string value = CLProduct.getCLInputVal(cl, entered[z][1]);
                    // For products with stype "S", zero values ("0" or "0.00") are not written, so
                    // those fields stay blank.
                    if (cl.stype == "S" && value != null &&
                        (value.Equals("0") || value.Equals("0.00")))
                        continue;
                    setField(entered[z][0], 0, false, value);
                }
            }
        }
        private static String findcl(String xml, int num, String date)
        {
            return MedComp.findcl(xml, num, date);
        }
        /// <summary>
        /// Joins nine numbered XML entries with "/" and appends " (date)" when a date is given.
        /// Missing entries give empty segments, for example "a//c/…".
        /// </summary>
        private static String findsp(String xml, int num, String date)
        {
            String dummy = "";
            // num 1 is remapped to 11, so it reads keys 12 to 20. Any other num n reads keys n+1
            // to n+9, for example 0 reads keys 1 to 9.
            if (num == 1)
            {
                num = num + 10;
            }
            for (int i = 1 + num; i < 10 + num; i++)
            {
                String value = normeto.libs.CNIcomponent.getStrFromXML(xml, "" + i);
                if (value == null)
                {
                    value = "";
                }
                dummy = dummy + value + "/";
            }
            // The loop always adds a trailing "/", and this removes it.
            if (dummy.EndsWith("/"))
            {
                dummy = dummy.Substring(0, dummy.Length - 1);
            }
            if (date != null)
            {
                dummy = dummy + " (" + date + ")";
            }
            return dummy;
        }
        /// <summary>
        /// Resizes the rubber-band control gb between the anchor point p and the current mouse
        /// position, in the sender's client coordinates.
        /// </summary>
        private static void gb_MouseMove(object sender, MouseEventArgs e)
        {
            if (gb != null)
            {
                Point p2 = ((Control)sender).PointToClient(Control.MousePosition);
                // Min and Abs allow dragging in any direction. For example, p=(50,40) and the
                // mouse at (20,60) give location (20,40) and size (30,20).
                int x = System.Math.Min(p2.X, p.X);
                int y = System.Math.Min(p2.Y, p.Y);
                int w = System.Math.Abs(p2.X - p.X);
                int h = System.Math.Abs(p2.Y - p.Y);
                gb.Location = new Point(x, y);
                gb.Size = new Size(w, h);
            }
        }
        /// <summary>
        /// Ends the drag by detaching both mouse handlers. In Select mode it replaces the selection
        /// with the visible child controls that the rectangle overlaps.
        /// </summary>
        private static void gb_MouseUp(object sender, MouseEventArgs e)
        {
            ((Control)sender).MouseMove -= new MouseEventHandler(gb_MouseMove);
            ((Control)sender).MouseUp -= new MouseEventHandler(gb_MouseUp);
            // gb is removed from the container before the scan, so the rectangle cannot select
            // itself.
            if (currentMode.Equals(EditMode.Select))
            {
                ((Control)sender).Controls.Remove(gb);
                // Entries are removed from the front until the list is empty, so all previously
                // selected fields are cleared before the new set is built.
                while (editRecsSelectedFields.Count != 0)
                {
                    removeEditRecsSelected(0);
                }
                for (int i = 0; i < ((Control)sender).Controls.Count; i++)
                {
                    Control c = ((Control)sender).Controls[i];
                    if (!c.Visible)
                        continue;
                    // Rectangle.Intersect returns Empty only when there is no overlap. A control
                    // whose edge only touches the rectangle gives a zero-width result that is not
                    // Empty, so it is selected too.
                    if (gb != null && !Rectangle.Intersect(gb.Bounds, c.Bounds).Equals(Rectangle.Empty))
                    {
                        addEditRecsSelected(c);
                        c.BackColor = Color.DarkGray;
                        c.Focus();
                    }
                }
            }
            // gb is cleared in every mode, so a later MouseMove does nothing until a new rectangle
            // is created.
            gb = null;
        }
        /// <summary>
        /// Switches the active billing rule set to rbc. It clears the old set's field and tab
        /// statuses and removes its codes from the account's slip, then lists each new category
        /// with its required and filled counts.
        /// </summary>
        private void generateBillCode(RecForProc rbc)
        {
            listView2.Items.Clear();
            Rslip rslip = null;
            // Cleanup for the old rule set. Statuses go back to 0, and the old rule set's bill and
            // diagnosis codes are taken off the account's Rslip.
            if (current_rbc != null)
            {
                for (int i = 0; i < current_rbc.cats.Length; i++)
                {
                    for (int j = 0; j < current_rbc.cats[i].pairs.Length; j++)
                    {
                        setFieldStatus(current_rbc.cats[i].pairs[j], 0);
                        if (current_rbc.cats[i].pairs[j].tab < names.Length)
                        {
                            names[current_rbc.cats[i].pairs[j].tab].status = 0;
                        }
                    }
                }
                AuditLog_RecordAction.AddWrapper r = null;
                rslip = admin.getRslip(acctid, out r);
                if (rslip != null && (current_rbc.bill_codes != null || current_rbc.diag_codes != null))
                {
                    if (current_rbc.bill_codes != null)
                    {
                        // Rslip.getVals splits the stored codes into rows, and column 0 of each
                        // row is the code to remove.
                        string[][] codes = Rslip.getVals(current_rbc.bill_codes);
                        for (int i = 0; i < codes.Length; i++)
                        {
                            rslip.removeBillCode(codes[i][0]);
                        }
                    }
                    if ((current_rbc.diag_codes != null))
                    {
                        string[][] codes = Rslip.getVals(current_rbc.diag_codes);
                        for (int i = 0; i < codes.Length; i++)
                        {
                            rslip.removeDiagCode(codes[i][0]);
                        }
                    }
                }
            }
            // All tab statuses are reset, not only the tabs the old set used, so tabs outside the
            // new set end at 0.
            for (int i = 0; i < names.Length; i++)
            {
                names[i].status = 0;
            }
            // A null rbc leaves only the cleanup and an empty list.
            this.current_rbc = rbc;
            if (current_rbc != null)
            {
                for (int i = 0; i < current_rbc.cats.Length; i++)
                {
                    // List row columns: category name, number of fields, number required, number
                    // filled.
                    int ar = 4;
                    string[] d = new string[ar];
                    RFCat rbcc = current_rbc.cats[i];
                    d[0] = rbcc.name;
                    int req = 0;
                    d[1] = rbcc.pairs.Length.ToString();
                    for (int j = 0; j < rbcc.pairs.Length; j++)
                    {
                        Pair p = rbcc.pairs[j];
                        // Fields on tabs past TabCount are not looked up and never count as
                        // filled.
                        if (p.tab < tabControl1.TabCount)
                        {
                            Control c = findControl(p.fid, p.tab);
                            if (c != null && MedComp.getFilled(c))
                            {
                                req++;
                            }
                        }
                    }
                    // Status 1 means enough fields are filled and 2 means short. For example, 5
                    // fields with 3 required and 2 filled gives 2 and a red row.
                    Int16 status = 2;
                    if (req >= rbcc.required)
                    {
                        status = 1;
                    }
                    d[2] = rbcc.required.ToString();
                    d[3] = req.ToString();
                    for (int j = 0; j < rbcc.pairs.Length; j++)
                    {
                        setFieldStatus(current_rbc.cats[i].pairs[j], status);
                        if (current_rbc.cats[i].pairs[j].tab < names.Length)
                        {
                            // Several categories can share a tab, and the last category processed
                            // sets that tab's status.
                            names[current_rbc.cats[i].pairs[j].tab].status = status;
                        }
                    }
                    ListViewItem lvi = new ListViewItem(d);
                    if (status == 2)
                    {
                        lvi.ForeColor = Color.Red;
                    }
                    listView2.Items.Add(lvi);
                }
            }
            // The slip is closed and the tab strip is repainted so the new tab statuses show.
            Utilities.closeRslip();
            tabControl1.Invalidate();
        }
    }
}
