/*
 * These members of the record page write patient demographics into exchange files for external
 * imaging programs, drive the layout editor's grid, snapping, alignment and tab-order tools, and
 * run the prompts that cross-check diagnosis codes against billing codes when an insurer asks for
 * PQRS prompts. checkDiag and checkBill share the cached insurance array, the cached bill list,
 * the checkedIns/insResults memo and the insidePqrs flag, which stops a prompt round from starting
 * inside another. The grid handlers share scroll fields: tab_scroll records how far a tab has
 * scrolled, and tab_paint turns that into the start offsets of the lines it draws. The other
 * handlers cover family history, vital-sign alerts, medication reconciliation controls and
 * completion colouring.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using Callaren;
using static Callaren.AbeoLibsExtend;
using File = System.IO.File;
using DiagCode = normeto.libs.DiagCode;
using NORMETOListView = normeto.libs.NORMETOListView;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        #region new
        /// <summary>
        /// Builds an INI-style text with [Patient data] and [Command] sections and writes it to
        /// filename, replacing any existing file. Errors are logged and shown in a message box
        /// instead of thrown, so the caller gets no signal that the write failed.
        /// </summary>
        private void writeEyeQuipFile(bool acquire, string filename)
        {
            try
            {

                StringBuilder eyeQ = new StringBuilder();
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // getPat supplies both the patient and the audit wrapper that the following audit
                // entry is recorded against.
                Patient pat = getPat(out alAddWrap);

                // The Print audit action is recorded before any text is built or written, so it is
                // logged even if the write fails later.
                AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print, "Copying Patient Demographics to Eye Quip file");

                eyeQ.AppendLine("[Patient data]");
                // Each value is appended directly after its key; a null string field leaves the
                // value empty because StringBuilder.Append ignores null strings.
                eyeQ.Append("Surname=").Append(pat.patient_last_name).AppendLine();
                eyeQ.Append("Name=").Append(pat.patient_first_name).AppendLine();
                eyeQ.Append("DOB=").Append(NORMETOAdmin.displayDate(pat.birthday)).AppendLine();
                eyeQ.Append("Sex=").Append(pat.patient_sex).AppendLine();
                eyeQ.Append("Address=").Append(pat.patient_address1).AppendLine();
                eyeQ.Append("Phone 1=").Append(pat.patient_home_phone).AppendLine();
                eyeQ.Append("Phone 2=").Append(pat.patient_work_phone).AppendLine();
                eyeQ.Append("Id Number=").Append(pat.acctid).AppendLine();
                eyeQ.Append("SS Number=").Append(pat.ssn).AppendLine();
                eyeQ.AppendLine("[Command]");
                // acquire chooses the operation code: true writes 2 and false writes 1. The other
                // command keys are fixed.
                if (acquire) eyeQ.AppendLine("Operation=2");
                else eyeQ.AppendLine("Operation=1");
                eyeQ.AppendLine("Select=1");
                eyeQ.AppendLine("Final=2");
                eyeQ.AppendLine("Status=1");

                File.WriteAllText(filename, eyeQ.ToString());

            }
            catch (Exception x)
            {
                Logger.WriteError(x);
                MessageBox.Show("Error :" + x);
            }
        }

        /// <summary>
        /// Writes a command file with one field per line, laid out according to type. Returns true
        /// on success, or false after logging the error and showing it to the user.
        /// </summary>
        private bool writeImageNetFile(string filename, int type, string mach = null)
        {
            try
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // The returned patient is discarded, and the call is kept for its audit wrapper.
                // The lines below read the pat member, not this return value.
                getPat(out alAddWrap);

                AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print, "Copying Patient Demographics to Image Net file", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));

                StringBuilder ageFile = new StringBuilder();
                // The header depends on type: 0, 2 and 4 write @GRAB, 6 writes @PATIENTINFO, and
                // every other value, such as 1, 3 or 5, writes @VIEW.
                if (type == 0 || type == 2 || type == 4) ageFile.AppendLine("@GRAB"); //Grab
                else if (type == 6) ageFile.AppendLine("@PATIENTINFO"); //Patient Info
                else ageFile.AppendLine("@VIEW"); //View
                // Types 0 and 1, and any negative type, identify the patient by ssn. Any type
                // above 1 uses acctid instead.
                if (type > 1) ageFile.AppendLine(pat.acctid.ToString());
                else ageFile.AppendLine(pat.ssn);
                ageFile.AppendLine(pat.patient_last_name);
                ageFile.AppendLine(pat.patient_first_name);
                // Types below 2 add the birth date, an equipment name and three fixed flag lines.
                // Types 2 and 3 stop after the name lines, and types 4 and above take the longer
                // layout below. For example, type 1 with mach null writes @VIEW, ssn, last name,
                // first name, birth date, ICG, 0, 1, 0.
                if (type < 2)
                {
                    ageFile.AppendLine(NORMETOAdmin.displayDate(pat.birthday));
                    // A non-null mach replaces the default equipment name in both layouts.
                    if (mach != null) ageFile.AppendLine(mach);
                    else ageFile.AppendLine("ICG");
                    ageFile.AppendLine("0");
                    ageFile.AppendLine("1");
                    ageFile.AppendLine("0");
                }
                else if (type > 3)
                {
                    ageFile.AppendLine();//marital status
                    if (mach != null) ageFile.AppendLine(mach);
                    else ageFile.AppendLine("NW8FGrab");//equipment
                    ageFile.AppendLine();//diabetes
                    // The loop writes nineteen empty placeholder lines, so birthday and gender
                    // come after them. Changing the count moves both fields.
                    for (int i = 0; i < 19; i++) ageFile.AppendLine();//skip a bunch
                    // This layout formats the birthday as yyyy-MM-dd instead of using displayDate,
                    // and writes an empty line when there is no birthday.
                    ageFile.Append(pat.birthday.HasValue ? pat.birthday.Value.ToString("yyyy-MM-dd") : "").AppendLine();//birthday
                    ageFile.Append(pat.patient_sex).AppendLine();//gender
                }
                File.WriteAllText(filename, ageFile.ToString());
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                MessageBox.Show("Unable to save file " + e);
                return false;
            }
        }

        /// <summary>
        /// Opens a colour picker and applies the chosen colour to the clicked button's background.
        /// Cancelling leaves the colour unchanged. sender must be a Button, or the cast throws.
        /// </summary>
        private void backColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (((DialogResult.OK)).Equals(cd.ShowDialog()))
            {
                ((Button)sender).BackColor = cd.Color;
            }
        }

        /// <summary>
        /// Uses the same picker behaviour as backColor_Click.
        /// </summary>
        private void alphaColor_Click(object sender, EventArgs e)
        {
            backColor_Click(sender, e);
        }

        private void tabBackColor_Click(object sender, EventArgs e)
        {
            backColor_Click(sender, e);
        }

        /// <summary>
        /// Runs only in edit mode with the grid or snapping on. It stores how far the tab page has
        /// scrolled since the last paint in gridOffsetY or gridOffsetX, then invalidates the page
        /// so tab_paint redraws the grid.
        /// </summary>
        private void tab_scroll(object sender, ScrollEventArgs e)
        {
            if (Utilities.recPage_edit_mode && (snapOn || gridOn))
            {
                if (sender is TabPage)
                {
                    TabPage tp = (TabPage)sender;
                    tabHeight = tp.Bounds.Height;
                    tabWidth = tp.Bounds.Width;
                    if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                    {
                        // -1 means no scroll position has been recorded yet. It is treated as 0,
                        // so the first offset equals the scroll value.
                        if (lastY == -1) lastY = 0;
                        gridOffsetY = tp.VerticalScroll.Value - lastY;
                    }
                    else if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                    {
                        if (lastX == -1) lastX = 0;
                        gridOffsetX = tp.HorizontalScroll.Value - lastX;
                    }
                    // Invalidate queues a repaint. lastX and lastY are updated in that repaint,
                    // not here.
                    tp.Invalidate();
                }

            }
        }

        /// <summary>
        /// Draws the blue grid on the selected tab and moves its first row and column to follow
        /// scrolling. base.OnPaint runs whether or not a grid was drawn.
        /// </summary>
        private void tab_paint(object sender, PaintEventArgs e)
        {
            if (Utilities.recPage_edit_mode && (gridOn || snapOn))
            {
                TabPage tp = tabControl1.SelectedTab;
                tabHeight = tp.Bounds.Height;
                tabWidth = tp.Bounds.Width;
                if (lastStartX == -1) lastStartX = 0;
                if (lastStartY == -1) lastStartY = 0;
                // The offset modulo the spacing, negated, is how far the grid lines shift back.
                // For example, gridSpacing 20 and gridOffsetY 45 give 45 % 20 = 5, so currSpacingY
                // is -5.
                currSpacingX = gridOffsetX % gridSpacing * -1;
                currSpacingY = gridOffsetY % gridSpacing * -1;
                // The start position moves only when exactly one scroll axis changed since the
                // last paint. If both axes changed, or neither did, lastStartX and lastStartY stay
                // as they were.
                if (tp.HorizontalScroll.Value != lastX && tp.VerticalScroll.Value == lastY) lastStartX += currSpacingX;
                else if (tp.HorizontalScroll.Value == lastX && tp.VerticalScroll.Value != lastY) lastStartY += currSpacingY;
                // Storing the current scroll values here makes the next tab_scroll measure its
                // offset from this paint.
                lastY = tp.VerticalScroll.Value;
                lastX = tp.HorizontalScroll.Value;
                if (gridOn)
                {
                    Graphics g = e.Graphics;
                    // Lines start at lastStartY and lastStartX and repeat every gridSpacing pixels
                    // across the tab's bounds. lineThickness sets the pen width.
                    Pen p = new Pen(Color.Blue, lineThickness);
                    for (int i = lastStartY; i < tabHeight; i += gridSpacing)
                    {
                        g.DrawLine(p, 0, i, tabWidth, i);
                    }
                    for (int j = lastStartX; j < tabWidth; j += gridSpacing)
                    {
                        g.DrawLine(p, j, 0, j, tabHeight);
                    }
                }
            }
            base.OnPaint(e);
        }
        private void reOrderAll_Click(object sender, EventArgs e)
        {
            // Shows the reorder menu opening above and to the right of the button's top-left
            // corner.
            cmReOrderAll.Show(reOrderAll, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// Flips gridOn and the menu item's check mark together, then refreshes the selected tab so
        /// tab_paint draws or clears the grid. A sender that is not a ToolStripMenuItem does
        /// nothing.
        /// </summary>
        private void enableGrid(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                if (gridOn)
                {
                    tsmi.Checked = false;
                    gridOn = false;
                }
                else
                {
                    tsmi.Checked = true;
                    gridOn = true;
                }
                tabControl1.SelectedTab.Refresh();
            }
        }

        /// <summary>
        /// Flips snapOn and the menu check mark the same way enableGrid flips gridOn, then
        /// refreshes the tab.
        /// </summary>
        private void enableSnapping(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                if (snapOn)
                {
                    tsmi.Checked = false;
                    snapOn = false;
                }
                else
                {
                    tsmi.Checked = true;
                    snapOn = true;
                }
                tabControl1.SelectedTab.Refresh();
            }
        }

        /// <summary>
        /// Sorts the selected controls with ControlSort and takes the gap between the first two
        /// (top of the second minus bottom of the first) as the spacing. Each later control moves
        /// to sit that gap below the previous one, and keeps its X. For example, a first control at
        /// Y 10 with height 20 and a second at Y 40 give a space of 10. A third control then moves
        /// to 40 plus the second's height plus 10. With exactly two controls, nothing moves.
        /// </summary>
        private void verticalEqual(object sender, EventArgs e)
        {
            if (editRecsSelectedFields.Count < 2)
            {
                MessageBox.Show("There must be at least 3 items selected. Space is determined by distance between the topmost items.");

            }
            else
            {
                // The sort works on the shared editRecsSelectedFields list by reference, so the
                // selection stays in ControlSort order after this call.
                ValneVo.Sort<Control>(ref editRecsSelectedFields, new ControlSort());
                int space = editRecsSelectedFields[1].Location.Y - (editRecsSelectedFields[0].Location.Y + editRecsSelectedFields[0].Height);
                for (int i = 2; i < editRecsSelectedFields.Count; i++)
                {
                    editRecsSelectedFields[i].Location = new Point(editRecsSelectedFields[i].Location.X, editRecsSelectedFields[i - 1].Location.Y + editRecsSelectedFields[i - 1].Height + space);
                }
            }

        }
        /// <summary>
        /// Works like verticalEqual along X. The gap between the first two controls, left edge of
        /// the second minus right edge of the first, spaces every later control, and each keeps its
        /// Y.
        /// </summary>
        private void horizontalEqual(object sender, EventArgs e)
        {
            if (editRecsSelectedFields.Count < 2)
            {
                MessageBox.Show("There must be at least 3 items selected. Space is determined by distance between the leftmost items.");

            }
            else
            {
                ValneVo.Sort<Control>(ref editRecsSelectedFields, new ControlSort());

                int space = editRecsSelectedFields[1].Location.X - (editRecsSelectedFields[0].Location.X + editRecsSelectedFields[0].Width);
                for (int i = 2; i < editRecsSelectedFields.Count; i++)
                {
                    editRecsSelectedFields[i].Location = new Point(editRecsSelectedFields[i - 1].Location.X + editRecsSelectedFields[i - 1].Width + space, editRecsSelectedFields[i].Location.Y);
                }
            }
        }
        /// <summary>
        /// After a Yes answer, moves every control on the selected tab to the nearest grid
        /// multiple, using gridnumx for X and gridnumy for Y. The prescription tab is refused. No
        /// and Cancel both leave the page unchanged.
        /// </summary>
        private void snapGrid(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tp_pers)
            {
                MessageBox.Show("Cannot Grid Prescription Tab");
            }
            else
            {
                DialogResult dr = MessageBox.Show("Are you certain this will move fields on the entire page?", "Snap Fields To Grid?", MessageBoxButtons.YesNoCancel);
                if (!DialogResult.Yes.Equals(dr)) return;
                List<Control> controlList = new List<Control>();
                for (int i = 0; i < tabControl1.SelectedTab.Controls.Count; i++)
                {
                    Control ctrl = tabControl1.SelectedTab.Controls[i];
                    controlList.Add(ctrl);
                }
                for (int i = 0; i < controlList.Count; i++)
                {
                    Control ctrl = controlList[i];
                    int xPos = ctrl.Location.X;
                    int yPos = ctrl.Location.Y;
                    if (ctrl.Location.Y % gridnumy != 0)
                    {
                        // Rounds to the nearest multiple: a remainder below half the step rounds
                        // down, otherwise it rounds up. For example, with gridnumy 10, Y 14
                        // becomes 10, Y 16 becomes 20, and Y 15 becomes 20 because 5 is not below
                        // 10 / 2.
                        yPos = ctrl.Location.Y % gridnumy < gridnumy / 2 ? ctrl.Location.Y / gridnumy * gridnumy : (ctrl.Location.Y / gridnumy + 1) * gridnumy;
                        // Controls other than text boxes are placed 3 pixels below the grid line.
                        // This happens only when Y was off the grid; a control already on a
                        // multiple keeps its Y.
                        if (!(ctrl is TextBox)) yPos += 3;
                    }
                    // X uses the same rounding, with no extra offset.
                    if (ctrl.Location.X % gridnumx != 0)
                        xPos = ctrl.Location.X % gridnumx < gridnumx / 2 ? ctrl.Location.X / gridnumx * gridnumx : (ctrl.Location.X / gridnumx + 1) * gridnumx;
                    ctrl.Location = new Point(xPos, yPos);
                }
            }
        }

        /// <summary>
        /// After a Yes answer, sorts the text boxes on the selected tab with ControlSort and
        /// numbers them from 1 in that order. Each number becomes the box's TabIndex and the start
        /// of its displayed text. Controls that are not text boxes are left untouched.
        /// </summary>
        private void reOrderPage(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tp_pers)
            {
                MessageBox.Show("Cannot reorder Prescription Tab");
            }
            else
            {
                DialogResult dr = MessageBox.Show("Are you certain this will reorder the entire page, top-left to bottom-right?", "Reorder Page?", MessageBoxButtons.YesNoCancel);
                if (!DialogResult.Yes.Equals(dr)) return;
                List<Control> tb_pairs = new List<Control>();
                for (int i = 0; i < tabControl1.SelectedTab.Controls.Count; i++)
                {
                    Control ctrl = tabControl1.SelectedTab.Controls[i];
                    if (ctrl is TextBox) tb_pairs.Add(ctrl);
                }
                ValneVo.Sort<Control>(ref tb_pairs, new ControlSort());

                // changing is true only while this loop rewrites Text and TabIndex.
                changing = true;
                for (int i = 0; i < tb_pairs.Count; i++)
                {
                    Control ctrl = tb_pairs[i];
                    int num = i + 1;
                    int customBackColor = FieldPage.getBackColor(ctrl);
                    ctrl.TabIndex = num;
                    // The text is the number, three spaces, then the control name without its
                    // first three characters in parentheses. For example, the third box named
                    // abcWeight shows "3   (Weight)". Names must be at least three characters
                    // long, or Substring throws.
                    ctrl.Text = new StringBuilder().Append(num).Append("   (").Append(ctrl.Name.Substring(3)).Append(")").ToString();
                    // A non-zero custom back colour from FieldPage is appended in brackets, for
                    // example "3   (Weight) [5]".
                    if (customBackColor != 0)
                    {
                        ctrl.Text = new StringBuilder().Append(ctrl.Text).Append(" [").Append(customBackColor).Append(']').ToString();
                    }
                }
                changing = false;
            }
        }

        /// <summary>
        /// Handles this check box the same way as the concise-option check box.
        /// </summary>
        private void useOGP_CheckedChanged(object sender, EventArgs e)
        {
            useABBConcise_CheckedChanged(sender, e);

        }

        /// <summary>
        /// sender may be a Button whose Tag holds the list view, or the list view itself. Both
        /// paths end in showFamilyHistory, which finds its own list view.
        /// </summary>
        private void familyLV_DoubleClick(object sender, EventArgs e)
        {
            NORMETOListView lv;
            if (sender is Button)
            {
                lv = ((NORMETOListView)(((Button)sender).Tag));
            }
            else
            {
                lv = (NORMETOListView)sender;
            }
            showFamilyHistory();
        }
        /// <summary>
        /// Finds the family-history list view on tp_arra and reads a FamilyHistory from its Tag,
        /// either stored directly or inside a ControlTag as origTagObj. It then opens the editor or
        /// the read-only viewer.
        /// </summary>
        private void showFamilyHistory()
        {

            ListView lv;
            lv = (ListView)(object)findControl(-76, tabControl1.TabPages.IndexOf(tp_arra), null, null, null);
            // On an editable page, or a read-only page with readOnlyNum 1, nothing opens when the
            // list view is not found.
            if (((!readOnly) ||
                (readOnly && readOnlyNum == 1)) && lv == null)
                return;

            FamilyHistory fh = null;
            if (lv != null && lv.Tag != null)
            {
                if (lv.Tag is FamilyHistory) fh = (FamilyHistory)lv.Tag;
                else if (lv.Tag is NORMETOControl.ControlTag)
                {
                    NORMETOControl.ControlTag ct = (NORMETOControl.ControlTag)lv.Tag;
                    if (ct.origTagObj != null && ct.origTagObj is FamilyHistory) fh = (FamilyHistory)(object)ct.origTagObj;
                }
            }
            if (!readOnly || (readOnly && readOnlyNum == 1))
            {
                recPage_FamilyHistory frmFamilyHistory;
                // An existing FamilyHistory is opened with the component audit wrapper. Without
                // one, the form is built from acctid and admin instead.
                if (fh != null) frmFamilyHistory =
                    new recPage_FamilyHistory(fh,
                    alAddWrapComps,
                    readOnly,
                    0,
                    null);
                else frmFamilyHistory = new recPage_FamilyHistory(acctid, admin, readOnly, 0, null);

                // Only editable pages subscribe updateFamilyHistory to Updated, so read-only
                // viewing never pushes changes back.
                if (!readOnly) frmFamilyHistory.Updated += new EventHandler<FamilyHistoryUpdatedEventArgs>(updateFamilyHistory);
                frmFamilyHistory.Show();
            }
            else if (readOnly && readOnlyNum == 0 && ctrlWrap != null)
            {
                // A read-only page with readOnlyNum 0 and a ctrlWrap shows the history through the
                // extension control, built from the wrapper's parent collection and data version.
                // Other read-only cases do nothing.
                AbeoLibsExtend.RecPageFamilyHistory_ALC recPageFamilyHistory_ALC1 = new AbeoLibsExtend.RecPageFamilyHistory_ALC(0);
                recPageFamilyHistory_ALC1.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, null, null, fh, null, true);
            }
        }


        /// <summary>
        /// Shows the records-page alerts of each non-null insurance, titled with the insurer's
        /// name. A null insurance array is treated as empty.
        /// </summary>
        private void displayInsAlerts()
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Insurance[] insar = getPatIns(out alAddWrap);
            if (insar == null)
            {
                insar = new Insurance[0];
            }
            for (int i = 0; i < insar.Length; i++)
            {
                if (insar[i] != null)
                {
                    Alert.displayAlerts(Alert.AlertPage.records, insar[i].Alerts, new StringBuilder().Append("Insurance Alert - ").Append(insar[i].Name).ToString());
                }
            }
        }
        /// <summary>
        /// Goes to the database if patins is null
        /// </summary>
        private Insurance[] getPatIns(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // alAddWrap is filled only when the database is queried. A cached hit leaves it null.
            // A null result from getPatientIns is not cached, so the next call queries again.
            alAddWrap = null;
            if (patins == null)
                patins = admin.getPatientIns(getPat(out alAddWrap));
            return patins;
        }

        /// <summary>
        /// Works out once per page whether any of the patient's insurances asks for PQRS prompts,
        /// and stores the answer in insResults. Later calls return it without querying. No
        /// insurances counts as false.
        /// </summary>
        private bool checkInsWithPQRS()
        {
            if (checkedIns) return insResults;
            checkedIns = true;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Insurance[] insar = getPatIns(out alAddWrap);
            insResults = false;
            if (insar == null || insar.Length == 0)
            {
                return insResults;
            }
            for (int i = 0; i < insar.Length; i++)
                if (insar[i].getPQRSPrompts())
                {
                    // The assignment records true and returns it in one step, so the first
                    // matching insurance ends the search.
                    return insResults = true;
                }
            return insResults;
        }
        /// <summary>
        /// For each diagnosis code not yet prompted, collects the billing codes it recommends that
        /// are missing from the medical record. It then runs the PQRS measure prompt and may offer
        /// to add the missing bills. Always returns true.
        /// </summary>
        private bool checkDiag(DiagCode[] dcodes)
        {
            // Returns true without prompting while the page first loads, for an empty array, or
            // when no insurance wants PQRS prompts.
            if (initialLoadingOfPageNoLinking) return true;
            if (dcodes.Length == 0) return true;
            if (!checkInsWithPQRS()) return true;
            string[][] b = normeto.libs.Rslip.getVals(getBillCodesFromMedRecs());
            List<Billing> need = new List<Billing>();
            string display = "";

            for (int i = 0; i < dcodes.Length; i++)
            {
                DiagCode d = dcodes[i];
                if (d == null) continue;
                // diagcPrompts remembers each code already checked, so a code is prompted at most
                // once per page, even if the prompt round below is skipped.
                if (diagcPrompts.Contains(d)) continue;
                else diagcPrompts.Add(d);
                string[][] h = d.getBillCodes();
                for (int j = 0; j < h.Length; j++)
                {
                    bool found = false;
                    for (int k = 0; k < b.Length; k++)
                        if (b[k][0].Equals(h[j][0])) { found = true; break; }
                    if (!found)
                    {
                        // Missing bills are resolved through getBill. Ids not in the bill list are
                        // neither offered nor shown.
                        Billing bill = getBill(h[j][0]);
                        if (bill != null)
                        {
                            need.Add(bill);
                            // Each shown line reads: code, diagnosis in brackets, then the bill id
                            // and the recommending row's second column.
                            display += "\r\n" + d.code + " [" + d.diag + "] : " + h[j][0] + " - " + h[j][1];
                        }
                    }
                }
            }
            List<Billing> bcodes = getBillCodes();
            List<DiagCode> dcodes2 = getDiagCodes();
            // insidePqrs makes any check that runs during a prompt round skip the prompts, while
            // the outer round finishes.
            if (!insidePqrs)
            {
                insidePqrs = true;
                // The measure prompt runs only when the record has at least one bill and one
                // diagnosis and further prompts were not declined. Its results arrive in
                // pqrsMeasureCodesAdded_target.
                if (bcodes.Count > 0 && dcodes2.Count > 0
                    && !ignorePqrsPrompts)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap;
                    pqrsPrompt.getResults(admin, pqrsMeasureCodesAdded_target, admin.getPatient(acctid, out alAddWrap), bcodes.ToArray(), dcodes2.ToArray());
                }
                // The offer to add missing bills appears only when something is missing and the
                // company setting promptPQRS is on.
                if (need.Count > 0 && company.promptPQRS)
                {
                    Billing[] c = pqrsPrompt.getResults<Billing>(need.ToArray(), "Some of these diagnosis codes recommend billing codes which are not present. " + display, "Would you like to add them now?");
                    if (c != null)
                    {
                        // Each bill the user picks is added by running the FBill, STV command with
                        // its bill id.
                        for (int i = 0; i < c.Length; i++) runButtonCommands(new string[] { "FBill", "STV", c[i].billid });
                    }
                }
                insidePqrs = false;
            }
            return true;
        }
        /// <summary>
        /// Loads the full bill list on first use and keeps it in billing. It then searches it one
        /// entry at a time by id and returns null when nothing matches. String == compares values.
        /// </summary>
        private Billing getBill(string billid)
        {
            if (billing == null)
            {
                billing = admin.getBills(false);
            }
            for (int i = 0; i < billing.Length; i++)
            {
                if (billing[i].billid == billid)
                    return billing[i];
            }
            return null;
        }

        /// <summary>
        /// Mirrors checkDiag from the billing side. For each bill not yet prompted, it collects the
        /// diagnosis codes the bill requires that are missing from the record, then runs the same
        /// measure prompt and offer. Always returns true.
        /// </summary>
        private bool checkBill(Billing[] bcodes)
        {
            if (initialLoadingOfPageNoLinking) return true;

            if (!checkInsWithPQRS()) return true;
            string[][] b = normeto.libs.Rslip.getVals(getDiagCodesFromMedRecs(true));
            List<DiagCode> need = new List<DiagCode>();
            string display = "";

            for (int i = 0; i < bcodes.Length; i++)
            {
                Billing bill = bcodes[i];
                if (billingPrompts.Contains(bill)) continue;
                // billingPrompts makes each bill's requirements checked at most once per page.
                billingPrompts.Add(bill);
                string[] diags = bill.getDiags();
                for (int j = 0; j < diags.Length; j++)
                {
                    bool found = false;
                    // This scan has no break; a match anywhere in the record rows marks the
                    // diagnosis as present.
                    for (int k = 0; k < b.Length; k++) if (b[k][0].Equals(diags[j])) found = true;
                    if (!found)
                    {
                        found = false;
                        // A diagnosis required by several bills is offered only once, the first
                        // time it is collected.
                        for (int k = 0; k < need.Count; k++)
                            if (need[k].code.Equals(diags[j])) { found = true; break; }
                        if (!found)
                        {
                            DiagCode diag = getDiagCode(diags[j]);
                            if (diag != null)
                            {
                                display += "\r\n" + diag.code + " [" + diag.diag + "] required by " + bill.description + "\r\n";
                                need.Add(diag);
                            }
                        }
                    }
                }
            }
            List<Billing> bcodes2 = getBillCodes();
            List<DiagCode> dcodes = getDiagCodes();
            if (!insidePqrs)
            {
                insidePqrs = true;
                if (bcodes2.Count > 0 && dcodes.Count > 0
                    && !ignorePqrsPrompts)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap;
                    pqrsPrompt.getResults(admin, pqrsMeasureCodesAdded_target, admin.getPatient(acctid, out alAddWrap), bcodes2.ToArray(), dcodes.ToArray());
                }

                // display is non-empty exactly when need has entries, so this gate matches
                // checkDiag's need.Count check.
                if (!display.Equals(String.Empty) && company.promptPQRS)
                {
                    DiagCode[] d = pqrsPrompt.getResults<DiagCode>(need.ToArray(), "Some Billing codes recommend diagnosis codes which are not present. " + display, "Would you like to add them now?");
                    if (d != null)
                    {
                        // Each chosen diagnosis is added by running the FDiag, STV command with
                        // its code.
                        for (int i = 0; i < d.Length; i++) runButtonCommands(new string[] { "FDiag", "STV", d[i].code });
                    }
                }
                insidePqrs = false;
            }
            return true;
        }
        #endregion


        /// <summary>
        /// Stores the control's text at focus time in its context menu's Tag, creating an empty
        /// context menu if there is none. LostFocus compares against this value to detect an edit.
        /// </summary>
        private void vitalSigns_GotFocus(object sender, EventArgs e)
        {
            if (sender is NumericUpDown)
            {
                NORMETONumericUpDown nud = (NORMETONumericUpDown)sender;
                if (nud.ContextMenu == null) nud.ContextMenu = new ContextMenu();
                nud.ContextMenu.Tag = nud.Text;
            }
        }
        /// <summary>
        /// Runs the blood-pressure check only when the text on leaving differs from the text stored
        /// at focus.
        /// </summary>
        private void vitalSigns_LostFocus(object sender, EventArgs k)
        {
            if (sender is NumericUpDown)
            {
                NORMETONumericUpDown nud = (NORMETONumericUpDown)sender;
                if (nud.ContextMenu.Tag != null && !nud.Text.Equals(nud.ContextMenu.Tag.ToString()))
                {
                    checkVitalSigns();
                }
            }
        }

        /// <summary>
        /// Unless the logged-in employee has disableCDS set, reads two numeric fields from the
        /// first tab by field id. It warns only when the first is above 180 and the second above
        /// 110: 185 and 115 warn, but 185 and 100 do not.
        /// </summary>
        private void checkVitalSigns()
        {
            if (!admin.getEmployee(empid).disableCDS)
            {
                NORMETONumericUpDown partAsystDEC = (NORMETONumericUpDown)(object)findControl(-19, 0, null, null, null);
                NORMETONumericUpDown partAdiastDEC = (NORMETONumericUpDown)(object)findControl(-20, 0, null, null, null);
                if (partAsystDEC.Value > 180 && partAdiastDEC.Value > 110)
                    MessageBox.Show("This is a critically high blood pressure, notify provider immediately!");
            }
        }

        private void miConsolidate_Click(object sender, EventArgs e)
        {
            // The reconciliation dialog is modal and gets markMedRecConcil as its callback.
            recPage_clinicalRecon medCon =
                new recPage_clinicalRecon(admin, acctid, null, markMedRecConcil);
            medCon.ShowDialog();
        }

        /// <summary>
        /// Reloads drugs, allergies and problems in that order, then runs the clinical decision
        /// import. The null arguments mean no particular sender.
        /// </summary>
        public void refreshMedAllergyProblems(object sender, EventArgs e)
        {
            updateDrugList(null, null);
            updateDrugAllergy(null, null);
            updateProblemList(null, null);
            runClinicalDecisionImportCCD();
        }
        #region qkasst

        /// <summary>
        /// If the user chose to ignore further prompts, sets the flag, stores it in the
        /// todayDisplayMR XML so it persists with the record, and adds nothing. Otherwise it turns
        /// each Billing start code into a BillingWrapper, with an optional modifier, adds them to
        /// the billing grid and raises a field change.
        /// </summary>
        private void pqrsMeasureCodesAdded_target(object sender, CodeRangeCollection.MeasureCodesAddedEventArgs e)
        {
            if (e == null) return;
            if (e.ignoreFurtherPrompts)
            {
                ignorePqrsPrompts = true;
                todayDisplayMR = normeto.libs.CNIcomponent.updateXML(todayDisplayMR, "ignorePqrsPrompts", e.ignoreFurtherPrompts);
                return;
            }
            if (e.measureCodeRangeColl == null) return;
            if (e.measureCodeRangeColl.codeRangeList == null) return;
            if (e.measureCodeRangeColl.codeRangeList.Count < 1) return;
            FieldWrapper ctr = null;
            // This call comes before the field lookup, and its return value is not used.
            getMedCompControl(MedComp.FID_BILLING_GRID);
            // The handler stops when no billing grid field is found, when it has no control, or
            // when that control is not a BillingGridControl.
            if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billingGridField, null, null, null, true, null, out ctr)) return;
            if (ctr.ctrl == null) return;
            if (!(ctr.ctrl is BillingGridControl)) return;
            BillingGridControl bgc = (BillingGridControl)ctr.ctrl;
            List<BillingWrapper> toAdd = new List<BillingWrapper>();
            foreach (CodeRange cr in e.measureCodeRangeColl.codeRangeList)
            {
                // A range is added only when its start code has non-empty text and its original
                // code object is a Billing.
                if (cr.startCode == null)
                {
                    continue;
                }
                if (String.IsNullOrEmpty(cr.startCode.CodeStr))
                {
                    continue;
                }
                if (cr.startCode.originalCode == null)
                {
                    continue;
                }
                if (!(cr.startCode.originalCode is Billing))
                {
                    continue;
                }
                BillingWrapper bw = new BillingWrapper();
                bw.bill = (Billing)cr.startCode.originalCode;
                toAdd.Add(bw);
                if (ValneVo.NotNullOrEmpty(cr.miscObjList))
                {
                    foreach (object o in cr.miscObjList)
                    {
                        if (!(o is CodeRange))
                        {
                            continue;
                        }
                        CodeRange cr2 = (CodeRange)o;
                        // Empty modifiers and the text "None" are skipped. Each valid modifier
                        // replaces bw.mod, so with modifiers 25 then 59 the bill keeps 59.
                        if (cr2.startCode == null || String.IsNullOrEmpty(cr2.startCode.CodeStr) || String.Equals(cr2.startCode.CodeStr, "None"))
                        {
                            continue;
                        }
                        bw.mod = new Billing_Mod();
                        bw.mod.modifier = cr2.startCode.CodeStr;
                    }
                }
            }
            // When nothing qualified, the handler returns without touching the grid or raising a
            // change.
            if (!ValneVo.NotNullOrEmpty(toAdd)) return;
            bgc.addBillWrapList(toAdd);
            // Reports the added bills through fieldTextChanged, like an edit to the grid.
            fieldTextChanged(bgc, new EventArgs());
        }
        #endregion

        #region complete
        /// <summary>
        /// complete follows the check box only while this page is on top, but the colour always
        /// updates.
        /// </summary>
        public void mcsCompleteCB_CheckedChanged(object sender, EventArgs e)
        {
            if (onTop)
                complete = mcsCompleteCB.Checked;
            colorCompleteCB();
        }

        private void colorCompleteCB()
        {
            // Checked shows light green; unchecked shows light pink.
            if (mcsCompleteCB.Checked)
                mcsCompleteCB.BackColor = Color.LightGreen;
            else
                mcsCompleteCB.BackColor = Color.LightPink;
        }

        #endregion

        #region med reconciliation
        private void mrStartDateTimeTB_DoubleClick(object sender, EventArgs e)
        {
            // Reads a CCR document from a fixed file path and returns silently when the file does
            // not exist.
            string path = "C:\\Users\\jdoe\\Desktop\\22PatientCCR.ccr";
            if (!File.Exists(path)) return;
            string ccr = System.IO.File.ReadAllText(path);
            // An empty file shows "Invalid CCR". Otherwise the modal browser loads the document,
            // and allergies then drugs are refreshed after it closes.
            if (ccr != null && !String.Empty.Equals(ccr))
            {
                recPage_Doc_Browser r = new recPage_Doc_Browser(acctid, admin);
                r.loadCCR(ccr, null, null);
                r.BringToFront();
                r.ShowDialog();
                updateDrugAllergy(this, null);
                updateDrugList(this, null);
            }
            else
            {
                MessageBox.Show("Invalid CCR");
            }
        }

        private void mrEndDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored on read-only pages or when this page is not on top. Otherwise it enables the
            // picker and sets endDateTime from the picker, or clears it to null when the box is
            // unchecked.
            if (readOnly || !onTop)
                return;
            mrEndDateTimePicker.Enabled = !readOnly && mrEndDateTimeCB.Checked;
            if (mrEndDateTimeCB.Checked)
                endDateTime = mrEndDateTimePicker.Value;
            else
                endDateTime = null;
        }

        private void mrEndDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // The picker writes endDateTime only while the end-date box is checked, so a hidden
            // value never overrides a null end date.
            if (readOnly || !mrEndDateTimeCB.Checked) return;
            endDateTime = mrEndDateTimePicker.Value;
        }

        private void providerCmbBx_DropDownClosed(object sender, EventArgs e)
        {
            // Moves focus back to the selected tab after the provider list closes.
            if (tabControl1.SelectedTab != null)
                tabControl1.SelectedTab.Focus();
        }
        private void providerCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // provid stays 0 when nothing is selected or the selection is not an Employee. That 0
            // is then passed to the care team grid check.
            int provid = 0;
            if (providerCmbBx.SelectedItem != null && providerCmbBx.SelectedItem is normeto.libs.Employee)
                provid = ((normeto.libs.Employee)providerCmbBx.SelectedItem).empid;
            FieldWrapper ctr = null;
            MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.careTeamGrid, null, null, null, true, null, out ctr);
            // Does nothing when the page has no care team grid control.
            if (ctr == null || ctr.ctrl == null) return;
            if (!(ctr.ctrl is CareTeamCtrl)) return;
            CareTeamCtrl today_CTC = (CareTeamCtrl)ctr.ctrl;
            today_CTC.CareTeamGF.ErrorCheckAndCorrect(provid);
            
        }
        #endregion

        #region quick load appts/alerts
        private void btnQKAlerts_Click(object sender, EventArgs e)
        {
            // The alerts form is constructed and not kept; this handler does nothing more with it.
            new show_Alerts(admin, acctid);
        }

        private void btnQKAppts_Click(object sender, EventArgs e)
        {
            // The appointments form is constructed and not kept; this handler does nothing more
            // with it.
            new recPage_appts(admin, acctid);
        }
        #endregion
    }
}
