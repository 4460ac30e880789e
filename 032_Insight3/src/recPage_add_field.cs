/*
 * Builds the WinForms control that shows one record field on a tab page, taking position, size,
 * fonts and colours from its FieldPage layout and choosing the control kind from the field's type.
 * Before any control is made, a FieldWrapper for the field is inserted into the two caller-owned
 * sorted lists, and most branches later store the new control in that wrapper. The static
 * Utilities.recPage_edit_mode flag splits layout editing, where controls get move and focus
 * handlers and FieldPage.addEditModeTextBox, from data entry, where controls get the event
 * handlers passed in by the caller. When readOnly2 is set, each control that is kept is also
 * collected in the field's ctrlList. Types that no branch handles, and the decimal spinner in edit
 * mode, fall through to shared code that adds a label and then one of several text-box variants.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using normeto.libs;
using normeto.opti.utilities;
using NORMETO.VSP;
using Callaren;


namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// Returns the created control, or null when nothing usable is built. readOnly works as an
        /// enable flag: when it is false, controls are disabled or made read-only. readOnly2 skips
        /// most edit-mode wiring, makes some types return null, and adds the kept controls to
        /// f.ctrlList. The editmode parameter is read only by the shared label and text-box code at
        /// the end; the type branches read Utilities.recPage_edit_mode instead. When addControlToTp
        /// is false, controls are built and configured but not added to tp, so the caller must
        /// parent them.
        /// </summary>
        public static System.Windows.Forms.Control addField(normeto.libs.NORMETOAdmin admin, Field f, FieldPage fp, System.Windows.Forms.TabPage tp, bool show_old, string[][] f9, int tabOrder,
                            bool readOnly, bool editmode, System.Windows.Forms.BorderStyle bs,
                            System.EventHandler pictureBoxClick,
                            System.EventHandler btnClick,
                            string[][] diagc,
                            System.EventHandler diag_changed,
                            string[][] billing,
                            System.EventHandler bill_changed,
                            object[][] drugF9s,
                            string[][] allergyF9s,
                            System.EventHandler checkbox_link,
                            System.EventHandler diag_leave,
                            System.EventHandler bill_leave,
                            System.EventHandler problemListEH,
                            EventHandler<normeto.libs.BillingGridControlEventArgs> billGridCtrlEH,
                            System.EventHandler diagEnter,
                            System.EventHandler diagLeave,
                            System.EventHandler billEnter,
                            bool readOnly2,
                        ref List<FieldWrapper> fieldWrapFidSortedList, ref List<FieldWrapper> fieldWrapTypeSortedList,
                        FieldContainer fc = null, int tabindex = 0, bool addControlToTp = true)
        {

            /* add to fieldwrapsortedlist */
            FieldWrapper fw = new FieldWrapper(f);
            // The wrapper goes into both lists before any validation, so it is listed even when
            // this method later returns null, for example for a zero-size group box, a LABEL field
            // or a readOnly2 early return. Its ctrl member is filled in per branch after the
            // control exists. Both lists are passed by ref, so the helper may replace the list
            // instances the caller holds.
            ValneVo.InsertIntoSortedList<FieldWrapper>(ref fieldWrapFidSortedList, fw, FieldWrapper.GetFidComparer(), true);
            ValneVo.InsertIntoSortedList<FieldWrapper>(ref fieldWrapTypeSortedList, fw, FieldWrapper.GetTypeComparer(), true);
            /* add to fieldwrapsortedlist */

            Label l = null;
            /* test begin */
            if (fp.loc_y < 0) fp.loc_y = 0;
            // These clamps write back into the shared FieldPage, so the corrected coordinates
            // persist after this call. Both the label position (loc_*) and the text-box position
            // (tb_loc_*) are clamped; for example, a loc_x of -12 is stored as 0.
            if (fp.loc_x < 0) fp.loc_x = 0;
            if (fp.tb_loc_x < 0) fp.tb_loc_x = 0;
            if (fp.tb_loc_y < 0) fp.tb_loc_y = 0;
            /* test end */
            if (f == null) return null;

            // A local copy of the type. The NUMERIC_INCREMENT_DECIMAL branch can reset it to
            // NORMAL_TEXT in edit mode, and the shared code after the chain tests this copy, not
            // f.type, so the field itself keeps its real type.
            Field.FieldType type = f.type;

            // Each branch of this chain handles one field type and returns directly. The one
            // exception is NUMERIC_INCREMENT_DECIMAL in edit mode, which drops out of the chain.
            // LABEL, the text types, the search types and any other type reach the shared label
            // and text-box code after the chain.
            if (f.type.Equals(Field.FieldType.INSET_GROUP))
            {
                System.Windows.Forms.GroupBox gb = null;

                // In edit mode the NORMETOGroupBox subclass is used; outside edit mode a plain
                // GroupBox is enough.
                if (Utilities.recPage_edit_mode)
                    gb = new NORMETOGroupBox();
                else
                    gb = new System.Windows.Forms.GroupBox();

                gb.Text = f.text;
                gb.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                // A group box with no width or height is discarded and null is returned. Text and
                // location were already set on it, but it is never added to the page, and the
                // wrapper already inserted keeps no control.
                if (fp.width == 0 || fp.height == 0)
                {
                    return null;
                }
                else
                {
                    gb.Size = new System.Drawing.Size(fp.width, fp.height);
                    // The same pattern appears in every branch: the back colour is applied only
                    // when the layout says it was set, otherwise the control keeps its default
                    // back colour. The fore colour is always copied.
                    if (fp.IsLabelBackColorSet)
                    {
                        gb.BackColor = fp.LabelBackColor;
                    }
                    gb.ForeColor = fp.LabelForeColor;
                    // Control names are a kind prefix plus the field id, e.g. fid 42 becomes
                    // "gb_42". The other branches use "mc_", "lv_", "pb_", "bt_" and "lb_" for
                    // their control kinds.
                    gb.Name = "gb_" + f.fid.ToString();
                    gb.TabStop = false;

                    // Layout-editing handlers are attached only in edit mode and without
                    // readOnly2. Only group boxes and wrapping panels also get
                    // groupBox_Edit_MouseClick.
                    if (!readOnly2)
                        if (Utilities.recPage_edit_mode)
                        {
                            gb.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                            gb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                            gb.GotFocus += new EventHandler(OnGotFocus);
                            gb.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                            gb.MouseClick += new MouseEventHandler(groupBox_Edit_MouseClick);

                            // In edit mode the back colour goes through FieldPage.setBackColor as
                            // an ARGB integer, in addition to the plain assignment above.
                            FieldPage.setBackColor(gb, fp.LabelBackColor.ToArgb());
                        }

                    // ctrlList is passed by ref, so ValneVo.Add may replace the list stored on the
                    // field.
                    if (readOnly2)
                        ValneVo.Add(ref f.ctrlList, gb);

                    if (addControlToTp)
                        tp.Controls.Add(gb);
                    fw.ctrl = gb;
                    // Group boxes are sent to the back so that fields laid out inside their area
                    // stay visible above them. Field controls in the other branches are brought to
                    // the front instead.
                    gb.SendToBack();
                    return gb;
                }
            }
            else if (f.type.Equals(Field.FieldType.CHECKBOX))
            {
                // Checkboxes use the "mc_" prefix shared by most value-holding controls.
                NORMETOCheckBox cb = new NORMETOCheckBox();

                cb.Name = "mc_" + f.fid.ToString();

                // In layout editing the caption shows the field id, so text "Seen" with fid 17
                // reads "Seen (17)".
                if (!readOnly2 && Utilities.recPage_edit_mode)
                {
                    cb.Text = f.text + " (" + f.fid + ")";
                    cb.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    cb.GotFocus += new EventHandler(OnGotFocus);
                    cb.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    cb.AutoSize = true;
                    // Passes the checkbox together with the page, tab order and layout to the
                    // edit-mode helper. The same call appears in every type's edit-mode block.
                    FieldPage.addEditModeTextBox(cb, tp, tabOrder, fp);

                }
                else
                {
                    cb.Text = f.text;
                    // At data entry, CheckStateChanged is routed to checkbox_link only when the
                    // field has a non-zero link or non-empty data. Other checkboxes raise no
                    // caller handler.
                    if (f.link != 0 || !string.IsNullOrEmpty(f.data)) cb.CheckStateChanged += checkbox_link;
                }

                // Outside edit mode this sizes the checkbox to its text. In edit mode AutoSize was
                // set only in the branch above, so an edit-mode checkbox with readOnly2 keeps the
                // default size.
                if (!Utilities.recPage_edit_mode)
                {
                    cb.AutoSize = true;
                }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cb);

                cb.Font = fp.LabelFont;
                cb.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                cb.TabIndex = tabOrder;
                if (fp.IsLabelBackColorSet)
                {
                    cb.BackColor = fp.LabelBackColor;
                }
                // When readOnly is false the checkbox is disabled, so passing true keeps it
                // usable.
                if (!readOnly)
                {
                    cb.Enabled = false;
                }

                cb.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(cb);

                fw.ctrl = cb;
                cb.BringToFront();
                // Only the first placement records a page: default_page changes only while it
                // still holds -1. Later calls for the same field on other pages leave it as it is.
                // Group boxes, buttons and wrapping panels never set it.
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return cb;
            }
            else if (f.type.Equals(Field.FieldType.GRID))
            {
                // Column-click sorting via listview_ColumnClick is attached in every mode, before
                // the mode split.
                normeto.opti.NORMETOListView lv = new normeto.opti.NORMETOListView();
                lv.ColumnClick += new ColumnClickEventHandler(listview_ColumnClick);
                lv.Name = "lv_" + f.fid.ToString();

                if (!readOnly2 && Utilities.recPage_edit_mode)
                {
                    lv.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                    lv.GotFocus += new EventHandler(OnGotFocus);
                    lv.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);
                    lv.View = View.List;
                }
                else
                {
                    // At data entry, a "Show Active" button sits 80 px right of the list's left
                    // edge and 1 px below fp.height. With loc (10,200) and height 150 it lands at
                    // (90,351). The button and the list view point at each other through their Tag
                    // properties.
                    Button bt = new Button();

                    // Concatenating an enum value inserts its name, so every grid's button gets
                    // the same name built from "GRID". It does not contain the field id.
                    bt.Name = "bt_" + Field.FieldType.GRID + "_show";
                    bt.Text = "Show Active";
                    bt.Width = 88;
                    bt.Location = new System.Drawing.Point(fp.loc_x + 80, fp.loc_y + fp.height + 1);
                    bt.Tag = lv;
                    if (addControlToTp)
                        tp.Controls.Add(bt);
                    bt.BringToFront();

                    lv.Tag = bt;
                }



                lv.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, lv);

                // A stored height of 0 becomes 100 px. The width is used as stored, so a zero
                // width stays zero.
                int height = fp.height;

                if (height == 0)
                {
                    height = 100;
                }
                lv.Size = new System.Drawing.Size(fp.width, height);

                lv.TabIndex = tabOrder;
                lv.TabStop = true;

                if (fp.IsLabelBackColorSet)
                {
                    lv.BackColor = fp.LabelBackColor;
                }
                lv.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(lv);
                fw.ctrl = lv;
                lv.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return lv;

            }
            else if (f.type.Equals(Field.FieldType.OLD_LIST))
            {
                // The list view and its column handler are created before the readOnly2 check, and
                // readOnly2 then returns null without adding anything to the page or to ctrlList.
                normeto.opti.NORMETOListView lv = new normeto.opti.NORMETOListView();
                lv.ColumnClick += new ColumnClickEventHandler(listview_ColumnClick);
                if (readOnly2) return null;
                lv.Name = "lv_" + f.fid.ToString();

                // No readOnly2 test is needed here, because readOnly2 has already returned.
                if (Utilities.recPage_edit_mode)
                {
                    lv.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                    lv.GotFocus += new EventHandler(OnGotFocus);
                    lv.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);

                    lv.View = View.List;
                }
                lv.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                int height = fp.height;

                if (height == 0)
                {
                    height = 100;
                }
                lv.Size = new System.Drawing.Size(fp.width, height);

                lv.TabIndex = tabOrder;
                lv.TabStop = true;

                if (fp.IsLabelBackColorSet)
                {
                    lv.BackColor = fp.LabelBackColor;
                }
                lv.ForeColor = fp.LabelForeColor;
                if (addControlToTp)
                    tp.Controls.Add(lv);
                lv.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return lv;
            }
            else if (f.type.Equals(Field.FieldType.ALLERGY_LIST))
            {
                // Held as the base ListView type, and handled otherwise like the grid list view
                // but without the extra button.
                ListView lv = new normeto.opti.NORMETOListView();
                lv.Name = "lv_" + f.fid.ToString();
                lv.ColumnClick += new ColumnClickEventHandler(listview_ColumnClick);

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        lv.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                        lv.GotFocus += new EventHandler(OnGotFocus);
                        lv.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        lv.View = View.List;
                        FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);
                    }

                lv.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                if (readOnly2) ValneVo.Add(ref f.ctrlList, lv);

                // The same 100 px default for a zero height as the other list branches, written as
                // a conditional.
                int height = fp.height == 0 ? 100 : fp.height;

                lv.Size = new System.Drawing.Size(fp.width, height);

                lv.TabIndex = tabOrder;
                lv.TabStop = true;

                if (fp.IsLabelBackColorSet)
                {
                    lv.BackColor = fp.LabelBackColor;
                }
                lv.ForeColor = fp.LabelForeColor;
                if (addControlToTp)
                    tp.Controls.Add(lv);
                fw.ctrl = lv;
                lv.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return lv;

            }
            else if (f.type.Equals(Field.FieldType.REFILL_LIST))
            {
                // Refill lists use CNIMedList rather than a plain list view.
                CNIMedList lv = new CNIMedList();
                lv.Name = "lv_" + f.fid.ToString();

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        // In edit mode (without readOnly2) the method returns right after this
                        // wiring. Location, tab order, colours, adding to tp, fw.ctrl and
                        // default_page are set only in the data-entry path below.
                        lv.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                        lv.GotFocus += new EventHandler(OnGotFocus);
                        lv.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);
                        return lv;
                    }
                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, lv);

                // No size is taken from fp here, so the control keeps whatever size CNIMedList
                // sets up.
                lv.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                lv.TabIndex = tabOrder;
                lv.TabStop = true;
                // Rather than disabling it, readOnly false sets ReadOnly on the med list.
                if (!readOnly)
                {
                    lv.ReadOnly = true;
                }
                if (fp.IsLabelBackColorSet)
                {
                    lv.BackColor = fp.LabelBackColor;
                }
                lv.ForeColor = fp.LabelForeColor;
                if (addControlToTp)
                    tp.Controls.Add(lv);
                fw.ctrl = lv;
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return lv;
            }
            else if (f.type.Equals(Field.FieldType.MEDS))
            {
                // The name is set before the readOnly2 check, but under readOnly2 the view is
                // dropped and null is returned.
                normeto.opti.NORMETOListView medicationsView = new normeto.opti.NORMETOListView();
                medicationsView.Name = "lv_" + f.fid.ToString();

                if (readOnly2) return null;

                medicationsView.ColumnClick += new ColumnClickEventHandler(listview_ColumnClick);
                int height = fp.height;

                if (height == 0)
                {
                    height = 100;
                }
                // The size is applied first because the button positions below read
                // medicationsView.Height. With loc_y 50 and a zero stored height, the view is 100
                // tall and both buttons sit at y 150.
                medicationsView.Size = new System.Drawing.Size(fp.width, height);

                if (Utilities.recPage_edit_mode)
                {
                    medicationsView.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    medicationsView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                    medicationsView.GotFocus += new EventHandler(OnGotFocus);
                    medicationsView.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(medicationsView, tp, tabOrder, fp);

                    medicationsView.View = View.List;
                }
                else
                {
                    // At data entry the view uses Details mode. Edit mode shows List mode, as the
                    // other list branches do.
                    medicationsView.View = System.Windows.Forms.View.Details;
                    System.Windows.Forms.Button bt1 = new System.Windows.Forms.Button();
                    System.Windows.Forms.Button bt2 = new System.Windows.Forms.Button();

                    List<System.Windows.Forms.Button> buttons = new List<System.Windows.Forms.Button>();

                    bt1.Name = "bt_" + Field.FieldType.MEDS + "_add";
                    bt1.Text = "Add Medication";
                    bt1.Tag = medicationsView;
                    buttons.Add(bt1);

                    bt2.Name = "bt_" + Field.FieldType.MEDS + "_show";
                    bt2.Text = "Show All";
                    bt2.Tag = medicationsView;
                    buttons.Add(bt2);

                    bt1.Width = 122;
                    // "Add Medication" starts at loc_x and is 122 px wide. "Show All" starts at
                    // loc_x + 128, which leaves a 6 px gap between the two buttons.
                    bt1.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y + medicationsView.Height);
                    if (addControlToTp)
                        tp.Controls.Add(bt1);
                    bt1.BringToFront();

                    bt2.Width = 88;
                    bt2.Location = new System.Drawing.Point(fp.loc_x + 128, fp.loc_y + medicationsView.Height);
                    if (addControlToTp)
                        tp.Controls.Add(bt2);
                    bt2.BringToFront();

                    // The view's Tag holds both buttons as a list, and each button's Tag points
                    // back to the view. Handlers can reach either side from the other.
                    medicationsView.Tag = buttons;
                    // For medications, colours are applied only in the data-entry branch, so an
                    // edit-mode medications view keeps its default colours.
                    if (fp.IsLabelBackColorSet)
                    {
                        medicationsView.BackColor = fp.LabelBackColor;
                    }
                    medicationsView.ForeColor = fp.LabelForeColor;
                }

                medicationsView.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                medicationsView.TabIndex = tabOrder;
                medicationsView.TabStop = true;

                if (addControlToTp)
                    tp.Controls.Add(medicationsView);
                fw.ctrl = medicationsView;
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                return medicationsView;
            }
            else if (f.type.Equals(Field.FieldType.PICTUREBOX))
            {
                PictureBox pb;
                // In edit mode the picture box gets no click handler (null). At data entry
                // pictureBoxClick is passed to CNIPictureBox along with the field's link and
                // link_row.
                if (!readOnly2 && Utilities.recPage_edit_mode)
                {
                    pb = new CNIPictureBox(null, f.link, f.link_row);
                    pb.Name = "pb_" + f.fid;
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.Text = f.text + " (" + f.fid + ")";
                    pb.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    pb.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
                    pb.GotFocus += new EventHandler(OnGotFocus);
                    pb.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(pb, tp, tabOrder, fp);
                }
                else
                {
                    pb = new CNIPictureBox(pictureBoxClick, f.link, f.link_row);
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.Name = "pb_" + f.fid;
                }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, pb);

                pb.TabStop = true;

                int height = fp.height;

                if (height == 0)
                {
                    // With no stored height, the box uses a 4:3 shape from the width, truncated by
                    // the int cast. Width 200 gives 150, and width 201 gives 150.75, stored as
                    // 150.
                    height = (int)(fp.width * .75);
                }
                pb.Size = new System.Drawing.Size(fp.width, height);
                // The background image is looked up by link_row. The MAIN_ROW kind is used when
                // link is 2 or the running version is EYETRON, and TEMPLATE otherwise.
                pb.BackgroundImage = recPage_pic.getImage(f.link_row, f.link == 2 || CrystalGUI.currentVersion == CrystalGUI.Version.EYETRON ? recPage_pic.PicType.MAIN_ROW : recPage_pic.PicType.TEMPLATE);
                pb.BackgroundImageLayout = ImageLayout.Stretch;
                pb.BorderStyle = BorderStyle.FixedSingle;
                pb.Font = fp.LabelFont;

                // For the EYETRON and WM versions the border set just above is removed.
                // StretchImage is re-applied although both creation paths already set it.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.EYETRON || CrystalGUI.currentVersion == CrystalGUI.Version.WM)
                {
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.BorderStyle = BorderStyle.None;
                }

                if (fp.IsLabelBackColorSet)
                {
                    pb.BackColor = fp.LabelBackColor;
                }
                pb.ForeColor = fp.LabelForeColor;

                pb.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                pb.TabIndex = tabOrder;

                if (addControlToTp)
                    tp.Controls.Add(pb);
                fw.ctrl = pb;
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }
                pb.BringToFront();
                return pb;
            }
            else if (f.type.Equals(Field.FieldType.BUTTON))
            {
                Button btn;

                // The CNIButton subclass is used only in edit mode.
                if (Utilities.recPage_edit_mode)
                    btn = new CNIButton();
                else
                    btn = new Button();

                btn.Name = "bt_" + f.fid.ToString();
                btn.Width = fp.width;
                btn.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                btn.Text = f.text;
                // Field buttons are never tab stops, whatever tabOrder is passed.
                btn.TabStop = false;

                // A stored height of 0 leaves the button at the default WinForms button height.
                if (fp.height != 0)
                {
                    btn.Height = fp.height;
                }

                // In edit mode with readOnly2, neither this block nor the data-entry block below
                // runs, so such a button gets no handlers at all.
                if (!readOnly2 && Utilities.recPage_edit_mode)
                {
                    btn.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    btn.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                    btn.GotFocus += new EventHandler(OnGotFocus);
                    btn.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(btn, tp, tabOrder, fp);
                }
                else if (!Utilities.recPage_edit_mode)
                {
                    // At data entry the button carries the f9 rows in its Tag for btnClick to
                    // read.
                    btn.Tag = f9;
                    btn.Click += btnClick;
                }

                if (fp.IsLabelBackColorSet)
                {
                    btn.BackColor = fp.LabelBackColor;
                }
                btn.ForeColor = fp.LabelForeColor;
                btn.Font = fp.LabelFont;

                if (addControlToTp)
                    tp.Controls.Add(btn);
                fw.ctrl = btn;
                btn.BringToFront();

                // As with checkboxes, readOnly false disables the button.
                if (!readOnly)
                {
                    btn.Enabled = false;
                }

                return btn;
            }
            else if (f.type.Equals(Field.FieldType.NUMERIC_INCREMENT_DECIMAL))
            {
                // The spinner is built only outside edit mode. Its settings come from the first
                // row of f9: [0] decimal places, [1] minimum, [2] maximum, [3] a value used only
                // when [5] is "1", and [4] the increment. For {"1","0","10","2.5","0.5","1"} it
                // shows one decimal, runs 0 to 10 in steps of 0.5 and gets a MedCompControlHelp
                // tag holding 2.5.
                if (!Utilities.recPage_edit_mode)
                {
                    NORMETONumericUpDown numBox = new NORMETONumericUpDown(readOnly2);
                    numBox.Name = "mc_" + f.fid.ToString();

                    // int.Parse and decimal.Parse use the current culture and throw
                    // FormatException on text they cannot read, so malformed f9 rows stop the
                    // whole call here.
                    numBox.DecimalPlaces = int.Parse(f9[0][0]);
                    numBox.Minimum = decimal.Parse(f9[0][1]);
                    numBox.Maximum = decimal.Parse(f9[0][2]);
                    if (f9[0][5].Equals("1"))
                    {
                        decimal val = 0;
                        // Unlike the other entries, [3] is read with TryParse. An unreadable value
                        // just leaves the Tag unset instead of throwing.
                        if (decimal.TryParse(f9[0][3], out val))
                            numBox.Tag = new MedCompControlHelp(false, val);
                    }
                    numBox.Increment = decimal.Parse(f9[0][4]);

                    if (readOnly2)
                        ValneVo.Add(ref f.ctrlList, numBox);

                    numBox.Width = fp.width;
                    // The spinner goes at the text-box coordinates (tb_loc_*), while its caption
                    // label goes at loc_*. This is the same two-part layout as the shared
                    // text-field path.
                    numBox.Location = new System.Drawing.Point(fp.tb_loc_x, fp.tb_loc_y);
                    numBox.TextAlign = HorizontalAlignment.Right;

                    // The caption is a separate CNILabel named "lb_" + fid and added to the page
                    // before the spinner; only the spinner is returned.
                    Label label = new CNILabel(false, false);
                    label.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                    label.AutoSize = true;
                    label.Font = fp.LabelFont;
                    label.ForeColor = fp.LabelForeColor;
                    label.Name = "lb_" + f.fid.ToString();
                    label.Text = f.text;

                    if (fp.IsLabelBackColorSet)
                    {
                        label.BackColor = fp.LabelBackColor;
                    }
                    if (fp.IsTextBackColorSet)
                    {
                        numBox.BackColor = fp.TextBackColor;
                    }
                    numBox.ForeColor = fp.TextForeColor;

                    if (f.default_page == -1)
                    {
                        f.default_page = fp.page;
                    }

                    // readOnly false disables the spinner.
                    if (!readOnly)
                    {
                        numBox.Enabled = false;
                    }

                    if (addControlToTp)
                        tp.Controls.Add(label);
                    label.BringToFront();

                    numBox.TabIndex = tabOrder;
                    numBox.Font = fp.TextFont;
                    if (addControlToTp)
                        tp.Controls.Add(numBox);
                    fw.ctrl = numBox;
                    numBox.BringToFront();
                    return numBox;
                }
                // else it will go to the next one down and run that
                else
                {
                    // In edit mode the copied type is switched so that, after this chain ends, the
                    // shared code builds a label and a plain linkable text box for the field.
                    type = Field.FieldType.NORMAL_TEXT;
                }
            }
            else if (f.type.Equals(Field.FieldType.MED_GRID))
            {
                // On the INSIGHT version the medication grid is a DrivingGrid set up with init().
                // Otherwise it is a CLGridField loaded directly from f.data.
                GridField dg = null;

                if (CrystalGUI.currentVersion == CrystalGUI.Version.INSIGHT)
                {
                    dg = new DrivingGrid();
                    dg.init();
                }
                else
                {
                    dg = new CLGridField();
                    dg.setData(f.data);
                }

                dg.Name = "mc_" + f.fid.ToString();

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        // Inside this block recPage_edit_mode is true, so the grid is made
                        // read-only while the layout is edited.
                        dg.ReadOnly = Utilities.recPage_edit_mode;

                        dg.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        dg.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
                        dg.GotFocus += new EventHandler(OnGotFocus);
                        dg.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(dg, tp, tabOrder, fp);
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, dg);

                dg.Width = fp.width;
                dg.Font = fp.LabelFont;
                dg.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                // A zero stored height leaves the grid's own height.
                if (fp.height != 0)
                    dg.Height = fp.height;

                if (!readOnly)
                    dg.ReadOnly = true;

                dg.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(dg);
                fw.ctrl = dg;
                dg.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                // After the grid is placed, it is sorted ascending by the first data-bound column
                // whose name contains "Date" (a case-sensitive match). With bound columns "Drug",
                // "StartDate" and "EndDate", it sorts by StartDate. An unbound date column is
                // passed over.
                if (dg.Columns != null && dg.Columns.Count > 0)
                {
                    foreach (DataGridViewColumn col in dg.Columns)
                    {
                        if (col.Name.Contains("Date") && col.IsDataBound)
                        {
                            dg.Sort(col, System.ComponentModel.ListSortDirection.Ascending);
                            break;
                        }
                    }
                }

                return dg;
            }
            else if (f.type.Equals(Field.FieldType.PROBLEM_GRID))
            {
                // The problem grid is built with the admin object and the problemListEH callback
                // supplied by the caller.
                ProblemGridField dg = new ProblemGridField(admin, problemListEH, false);
                dg.Name = "mc_" + f.fid.ToString();

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        dg.ReadOnly = Utilities.recPage_edit_mode;

                        dg.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        dg.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
                        dg.GotFocus += new EventHandler(OnGotFocus);
                        dg.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);

                        FieldPage.addEditModeTextBox(dg, tp, tabOrder, fp);
                    }

                // At data entry a "Show Active" button is added using the same name and offset as
                // the grid list view. Unlike GRID, the grid's Tag holds a list containing the
                // button.
                if (!Utilities.recPage_edit_mode)
                {
                    List<Button> buttons = new List<Button>();

                    Button bt = new Button();
                    bt.Name = "bt_" + Field.FieldType.GRID + "_show";
                    bt.Text = "Show Active";
                    bt.Tag = dg;
                    bt.Width = 88;
                    bt.Location = new System.Drawing.Point(fp.loc_x + 80, fp.loc_y + fp.height + 1);
                    buttons.Add(bt);
                    bt.BringToFront();

                    dg.Tag = buttons;

                    if (addControlToTp)
                        tp.Controls.Add(bt);
                }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, dg);


                // init runs before setData, and both run after the Tag and button setup, in every
                // mode.
                dg.init();
                dg.setData(f.data);

                dg.Width = fp.width;
                dg.Font = fp.LabelFont;
                dg.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (fp.height != 0)
                    dg.Height = fp.height;
                if (!readOnly)
                    dg.ReadOnly = true;

                dg.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(dg);
                fw.ctrl = dg;
                dg.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return dg;
            }
            else if (f.type.Equals(Field.FieldType.BILLING_GRID))
            {
                // The billing grid receives the wrapper itself and billGridCtrlEH, so the control
                // can reach its field through fw.
                BillingGridControl dg = new BillingGridControl(fw, billGridCtrlEH, false);
                dg.Name = "mc_" + f.fid.ToString();

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        // Besides the shared designer handlers, the control's own editMode flag is
                        // raised.
                        dg.editMode = true;
                        dg.ReadOnly = Utilities.recPage_edit_mode;
                        dg.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        dg.MouseDoubleClick += new MouseEventHandler(OnDoubleClick);
                        dg.GotFocus += new EventHandler(OnGotFocus);
                        dg.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(dg, tp, tabOrder, fp);
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, dg);

                dg.init();
                dg.setData(f.data);
                dg.Width = fp.width;
                dg.Font = fp.LabelFont;
                dg.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (fp.height != 0)
                {
                    dg.Height = fp.height;
                }

                if (!readOnly)
                {
                    dg.ReadOnly = true;
                }

                dg.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(dg);
                fw.ctrl = dg;
                dg.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return dg;

            }
            else if (f.type.Equals(Field.FieldType.DIAGNOSIS_CODEBOX))
            {
                // The code box takes the wrapper and shows f.data as its text. Its size is fixed
                // at 200 by 50 and ignores the layout width and height.
                CodeUserCtrl cb = new CodeUserCtrl(fw);
                cb.Name = "mc_" + f.fid.ToString();
                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        cb.editMode = true;
                        cb.ReadOnly = Utilities.recPage_edit_mode;
                        cb.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        cb.GotFocus += new EventHandler(OnGotFocus);
                        cb.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(cb, tp, tabOrder, fp);
                    }

                // Editing is enabled whenever readOnly2 is off, in both modes. Only with readOnly2
                // is the box collected in ctrlList.
                if (!readOnly2)
                    cb.allowEdit(true);
                else
                    ValneVo.Add(ref f.ctrlList, cb);

                cb.Width = 200;
                cb.Height = 50;
                cb.Font = fp.LabelFont;
                cb.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                cb.Text = f.data;

                if (!readOnly)
                {
                    cb.ReadOnly = true;
                }

                cb.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(cb);
                cb.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return cb;
            }
            else if (f.type.Equals(Field.FieldType.PARTICIPANT_LIST_CONTROL))
            {
                // Participant lists have a fixed 800 by 140 size, and their data is loaded before
                // sizing and placement.
                ParticipantCtrl pc = new ParticipantCtrl(fw, true);
                pc.Name = "mc_" + f.fid.ToString();
                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        pc.editMode = true;
                        pc.ReadOnly = Utilities.recPage_edit_mode;
                        pc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        pc.GotFocus += new EventHandler(OnGotFocus);
                        pc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(pc, tp, tabOrder, fp);
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, pc);

                pc.setData(f.data);

                pc.Width = 800;
                pc.Height = 140;
                pc.Font = fp.LabelFont;
                pc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    pc.ReadOnly = true;
                }

                pc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(pc);
                pc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return pc;
            }
            else if (f.type.Equals(Field.FieldType.CARE_TEAM_CONTROL))
            {
                // The care team control follows the same pattern as the participant list: fixed
                // 800 by 140, data from f.data.
                CareTeamCtrl pc = new CareTeamCtrl(fw, true);
                pc.Name = "mc_" + f.fid.ToString();
                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        pc.editMode = true;
                        pc.ReadOnly = Utilities.recPage_edit_mode;
                        pc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        pc.GotFocus += new EventHandler(OnGotFocus);
                        pc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(pc, tp, tabOrder, fp);
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, pc);

                pc.setData(f.data);

                pc.Width = 800;
                pc.Height = 140;
                pc.Font = fp.LabelFont;
                pc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    pc.ReadOnly = true;
                }

                pc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(pc);
                pc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return pc;
            }
            else if (f.type.Equals(Field.FieldType.PROCEDURE_CTRL))
            {
                // Under readOnly2 no procedure control is built at all.
                if (readOnly2) return null;
                // The second constructor argument is passed as 0 here and by the intervention,
                // vital sign, smoking status and implantable device controls.
                ProcedureCtrl sc = new ProcedureCtrl(fw, 0, true);
                sc.Name = "mc_" + f.fid.ToString();

                if (Utilities.recPage_edit_mode)
                {
                    sc.editMode = true;
                    sc.ReadOnly = Utilities.recPage_edit_mode;
                    sc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    sc.GotFocus += new EventHandler(OnGotFocus);
                    sc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(sc, tp, tabOrder, fp);
                }

                // The control is loaded from the field's stored data before it is sized and
                // placed.
                sc.setData(f.data);

                sc.Width = 800;
                sc.Height = 140;
                sc.Font = fp.LabelFont;
                sc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    sc.ReadOnly = true;
                }

                sc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(sc);
                fw.ctrl = sc;
                sc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return sc;
            }
            else if (f.type.Equals(Field.FieldType.INTERVENTIONS_CTRL))
            {
                // Interventions follow the procedure pattern, including returning null under
                // readOnly2.
                if (readOnly2) return null;
                InterventionCtrl sc = new InterventionCtrl(fw, 0, true);
                sc.Name = "mc_" + f.fid.ToString();

                if (Utilities.recPage_edit_mode)
                {
                    sc.editMode = true;
                    sc.ReadOnly = Utilities.recPage_edit_mode;
                    sc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    sc.GotFocus += new EventHandler(OnGotFocus);
                    sc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(sc, tp, tabOrder, fp);
                }

                sc.setData(f.data);

                sc.Width = 800;
                sc.Height = 140;
                sc.Font = fp.LabelFont;
                sc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    sc.ReadOnly = true;
                }

                sc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(sc);
                fw.ctrl = sc;
                sc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return sc;
            }
            else if (f.type.Equals(Field.FieldType.VITAL_SIGN_CTRL))
            {
                // Vital signs are built even under readOnly2, in which case they are collected
                // into ctrlList after their data is loaded.
                VitalSignCtrl sc = new VitalSignCtrl(fw, 0, true);
                sc = new VitalSignCtrl(fw, 0, true);
                sc.Name = "mc_" + f.fid;

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        sc.editMode = true;
                        sc.ReadOnly = Utilities.recPage_edit_mode;
                        sc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        sc.GotFocus += new EventHandler(OnGotFocus);
                        sc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(sc, tp, tabOrder, fp);
                    }

                // setData runs before sizing and before the control is collected in ctrlList.
                sc.setData(f.data);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, sc);

                sc.Width = 800;
                sc.Height = 140;
                sc.Font = fp.LabelFont;
                sc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    sc.ReadOnly = true;
                }

                sc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(sc);
                fw.ctrl = sc;
                sc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return sc;
            }
            else if (f.type.Equals(Field.FieldType.SMOKING_STATUS_CTRL))
            {
                // Under readOnly2 the smoking status control is skipped and null is returned.
                if (readOnly2) return null;

                SmokingStatusCtrl ssc = new SmokingStatusCtrl(fw, 0, true);
                ssc.Name = "mc_" + f.fid.ToString();

                if (Utilities.recPage_edit_mode)
                {
                    ssc.editMode = true;
                    ssc.ReadOnly = Utilities.recPage_edit_mode;
                    ssc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    ssc.GotFocus += new EventHandler(OnGotFocus);
                    ssc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(ssc, tp, tabOrder, fp);
                }

                ssc.setData(f.data);

                ssc.Width = 800;
                ssc.Height = 140;
                ssc.Font = fp.LabelFont;
                ssc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    ssc.ReadOnly = true;
                }

                ssc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(ssc);
                fw.ctrl = ssc;
                ssc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return ssc;
            }
            else if (f.type.Equals(Field.FieldType.IMPLANTABLE_DEVICE_CTRL))
            {
                // Implantable devices follow the same readOnly2 early return as the procedure
                // branch.
                if (readOnly2) return null;

                ImplantableDeviceCtrl sc = new ImplantableDeviceCtrl(fw, 0, true);
                sc.Name = "mc_" + f.fid.ToString();

                if (Utilities.recPage_edit_mode)
                {
                    sc.editMode = true;
                    sc.ReadOnly = Utilities.recPage_edit_mode;
                    sc.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                    sc.GotFocus += new EventHandler(OnGotFocus);
                    sc.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                    FieldPage.addEditModeTextBox(sc, tp, tabOrder, fp);
                }

                sc.setData(f.data);

                sc.Width = 800;
                sc.Height = 140;
                sc.Font = fp.LabelFont;
                sc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (!readOnly)
                {
                    sc.ReadOnly = true;
                }

                sc.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(sc);
                sc.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return sc;
            }
            else if (f.type.Equals(Field.FieldType.CHIEUCOMPLAINT_GRID))
            {
                // The grid is constructed with true, then sized from the layout with the usual
                // zero-height rule.
                ChiefComplaintGridField dg = new ChiefComplaintGridField(true);

                dg.Name = "mc_" + f.fid.ToString();
                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        dg.ReadOnly = Utilities.recPage_edit_mode;

                        dg.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        dg.GotFocus += new EventHandler(OnGotFocus);
                        dg.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(dg, tp, tabOrder, fp);
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, dg);

                dg.setData(f.data);

                dg.Width = fp.width;
                dg.Font = fp.LabelFont;
                dg.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                if (fp.height != 0)
                    dg.Height = fp.height;
                if (!readOnly)
                    dg.ReadOnly = true;

                dg.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(dg);
                dg.BringToFront();
                if (f.default_page == -1)
                {
                    f.default_page = fp.page;
                }

                return dg;
            }
            else if (f.type.Equals(Field.FieldType.CAREPLAN))
            {
                // readOnly2 is passed to the constructor and, after the edit-mode block, also
                // assigned to ReadOnly.
                CarePlan cp = new CarePlan(readOnly2, true);
                cp.Name = "mc_" + f.fid.ToString();

                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        cp.ReadOnly = Utilities.recPage_edit_mode;

                        cp.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        cp.GotFocus += new EventHandler(OnGotFocus);
                        cp.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        FieldPage.addEditModeTextBox(cp, tp, tabOrder, fp);
                    }

                // This overrides the ReadOnly value set in the edit-mode block. In edit mode with
                // readOnly true, ReadOnly becomes true there, then false here, and stays false
                // because the check below only applies when readOnly is false.
                cp.ReadOnly = readOnly2;
                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cp);


                cp.setData(f.data);

                // The care plan has a fixed 865 by 364 size and ignores the layout width and
                // height.
                cp.Width = 865;
                cp.Font = fp.LabelFont;
                cp.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
                cp.Height = 364;
                if (!readOnly)
                    cp.ReadOnly = true;

                cp.ForeColor = fp.LabelForeColor;

                if (addControlToTp)
                    tp.Controls.Add(cp);
                cp.BringToFront();
                if (f.default_page == -1)
                    f.default_page = fp.page;
                return cp;
            }
            else if (f.type.Equals(Field.FieldType.WRAPPING_PANEL)) // wrapping panel
            {
                // The wrapping panel is held as a plain Control. It is cast back to
                // NORMETOPicPanel only to set a visible border while the layout is edited.
                System.Windows.Forms.Control cnipp = new NORMETOPicPanel();
                cnipp.Name = "gb_" + f.fid.ToString();
                if (!readOnly2)
                    if (Utilities.recPage_edit_mode)
                    {
                        ((NORMETOPicPanel)cnipp).BorderStyle = BorderStyle.FixedSingle;

                        cnipp.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                        cnipp.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                        cnipp.GotFocus += new EventHandler(OnGotFocus);
                        cnipp.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                        cnipp.MouseClick += new MouseEventHandler(groupBox_Edit_MouseClick);

                        FieldPage.setBackColor(cnipp, fp.LabelBackColor.ToArgb());
                    }

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cnipp);

                cnipp.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

                // Unlike the group box, a zero width or height is replaced with 100 and written
                // back into fp, so the panel is always created. A 0 by 0 layout becomes 100 by
                // 100.
                if (fp.width == 0)
                    fp.width = 100;

                if (fp.height == 0)
                    fp.height = 100;

                cnipp.Size = new System.Drawing.Size(fp.width, fp.height);

                // Without a stored label colour the panel is painted LightBlue.
                if (fp.IsLabelBackColorSet)
                    cnipp.BackColor = fp.LabelBackColor;
                else
                    cnipp.BackColor = Color.LightBlue;

                cnipp.ForeColor = fp.LabelForeColor;
                if (addControlToTp)
                    tp.Controls.Add(cnipp);
                fw.ctrl = cnipp;
                // Panels are sent to the back like group boxes so that the fields placed over them
                // stay visible.
                cnipp.SendToBack();
                return cnipp;
            }

            // Shared path for LABEL, the text and search types, and any type not handled above. It
            // always starts with a caption label. The non-short-circuit & gives the same result as
            // && for these two bools.
            if (!readOnly2 & editmode)
            {
                // The designer label carries the same move and focus handlers as the other
                // controls and shows the field id, e.g. "Name (5)".
                l = new CNILabel();
                l.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                l.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                l.GotFocus += new EventHandler(OnGotFocus);
                l.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                l.Text = f.text + " (" + f.fid + ")";

                if (fp.IsLabelBackColorSet)
                {
                    FieldPage.setBackColor(l, fp.LabelBackColor.ToArgb());
                }
            }
            // In data entry the caption is a CNILabel built with (false, false) and the plain
            // field text.
            if (!editmode)
            {
                l = new CNILabel(false, false);
                l.Text = f.text;
            }

            // A LABEL field's label gets no tab index; the caption of a text field takes the
            // field's tabOrder.
            if (!type.Equals(Field.FieldType.LABEL))
                l.TabIndex = tabOrder;
            l.AutoSize = true;
            l.Name = "lb_" + f.fid.ToString();
            l.Font = fp.LabelFont;
            // In edit mode this repeats, as a direct assignment, the colour already applied
            // through setBackColor.
            if (fp.IsLabelBackColorSet)
            {
                l.BackColor = fp.LabelBackColor;
            }
            l.ForeColor = fp.LabelForeColor;
            l.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
            if (l != null && addControlToTp)
                tp.Controls.Add(l);
            // A pure label stops here: the label is on the page, but null is returned and the
            // wrapper keeps no control.
            if (type.Equals(Field.FieldType.LABEL))
            {
                return null;
            }
            Control tb = null;

            if (type.Equals(Field.FieldType.NORMAL_TEXT) || type.Equals(Field.FieldType.SRH_TEXT))
            {
                // f9 is replaced, for this call only, with the result of
                // getF9sFromSelectableItemsARRATab for this field id.
                f9 = getF9sFromSelectableItemsARRATab(f.fid, f9);

                // Plain text, and any search text in edit mode, becomes a one-line (20 px)
                // linkable text box. At data entry a search text becomes a CNIListBox configured
                // with the "a" flag read from f.data and with readOnly2.
                if (type == Field.FieldType.NORMAL_TEXT || Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old || Utilities.recPage_edit_mode, fp.width, 20, tp, f9, bs);
                else if (type == Field.FieldType.SRH_TEXT)
                    tb = new CNIListBox(show_old || Utilities.recPage_edit_mode, fp.width, 20, tp, f9, bs, CNIcomponent.getBoolFromXML(f.data, "a"), readOnly2);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                // The pick-list Tag is set by field id only without readOnly2. Ids not listed keep
                // a null Tag, and several ids share the same list source.
                if (!readOnly2)
                    switch (f.fid)
                    {
                        // Smoking status
                        case -31:
                            tb.Tag = SelectableItem.getSmokingStatusDescSortedArr();
                            break;
                        // Race
                        case FieldID.RACE_TB:
                            tb.Tag = SelectableItem.getLanguageArr();
                            break;
                        case FieldID.RACE_DESC_SRH:
                            tb.Tag = SelectableItem.getRaceDescSortedArr();
                            break;
                        case FieldID.MORE_GRANULAR_RACE_DESC_SRH:
                            tb.Tag = SelectableItem.getMoreGranularRaceDescSortedArr();
                            break;
                        case FieldID.ETHNICITY_TB:
                            tb.Tag = SelectableItem.getEthnicityArr();
                            break;
                        case FieldID.MORE_GRANULAR_ETHNICITY_TB:
                            tb.Tag = SelectableItem.getMoreGranularEthnicityArr();
                            break;
                        case FieldID.RETINAL_PHOTO_DESC_SRH:
                            tb.Tag = SelectableItem.getRetinalOrDilatedEyeExamDescSortedArr();
                            break;
                        case FieldID.SEX_ORIENTATION_DESC_SRH:
                            tb.Tag = SelectableItem.getSexOrientationDescSortedArr();
                            break;
                        case FieldID.GENDER_IDENTITY_DESC_SRH:
                            tb.Tag = SelectableItem.getGenderIdentityDescSortedArr();
                            break;
                            //CCDA
                        case FieldID.TOBACCO_SCREENING_DESC_SRH:
                            tb.Tag = SelectableItem.getTobaccoUseScreeningDescSortedArr();
                            break;
                        case FieldID.DILATED_EYE_EXAM_AOA_DESC_SRH:
                            tb.Tag = SelectableItem.getRetinalOrDilatedEyeExamAoaDescSortedArr();
                            break;
                        case FieldID.NUTRITION_COUNSELING_DESC_SRH:
                            tb.Tag = SelectableItem.getNutritionCounselingDescSortedArr();
                            break;
                        case FieldID.EXERCISE_COUNSELING_DESC_SRH:
                            tb.Tag = SelectableItem.getCounselingForPhysicalActivityDescSortedArr();
                            break;
                        case FieldID.REFERRAL_TYPE_TEXT_SRH:
                            tb.Tag = SelectableItem.getReferralTypeTextSortedArray();
                            break;
                        case FieldID.CONSULTATION_REPORT_TYPES_DESC_SRH:
                            tb.Tag = SelectableItem.getConsultationReportTypeDescSortedArr();
                            break;
                        case FieldID.COMPLETED_TOBACCO_CESSATION_COUNSELING_DESC_SRH:
                            tb.Tag = SelectableItem.getTobaccoUseCessationCounselingDescSortedArr();
                            break;
                        case FieldID.TOBACCO_NOT_EXPOSED_DESC_SRH:
                            tb.Tag = SelectableItem.getTobaccoNonUserDescSortedArr();
                            break;
                        case FieldID.REASON_NOT_PERFORMED_OTHER_REASON_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
                            break;
                        // This id and the "other reason" id above both read the same
                        // medical-reason list.
                        case FieldID.REASON_NOT_PERFORMED_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
                            break;
                        case FieldID.TOBACCO_EXPOSED_DESC_SRH:
                            tb.Tag = SelectableItem.getTobaccoUserDescSortedArr();
                            break;
                        case FieldID.REASON_NOT_PERFORMED_DOCUMENT_DESC_SRH:
                            tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
                            break;
                        case FieldID.RETINOPATHY_SEVERITY_DESC_SRH:
                            tb.Tag = SelectableItem.getSeverityOfRetinopathyDescSortedArr();
                            break;
                        case FieldID.RETINOPATHY_SEVRITY_AUTO_DESC_SRH:
                            tb.Tag = SelectableItem.getSeverityOfRetinopathyDescSortedArr();
                            break;
                        case FieldID.REASON_NOT_DOCUMENT_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
                            break;
                        case FieldID.MACULAR_EDEMA_FINDINGS_PRESENT_DESC_SRH:
                            tb.Tag = SelectableItem.getMacularEdemaFindingsPresentDescSortedArr();
                            break;
                        case FieldID.MACULAR_EDEMA_FINDINGS_PRESENT_AUTO_DESC_SRH:
                            tb.Tag = SelectableItem.getMacularEdemaFindingsPresentDescSortedArr();
                            break;
                        case FieldID.REASON_NOT_DOCUMENT_AOA_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
                            break;
                        case FieldID.MACULAR_EDEMA_FINDINGS_NO_DESC_SRH:
                            tb.Tag = SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr();
                            break;
                        case FieldID.MACULAR_EDEMA_FINDINGS_NO_AUTO_DESC_SRH:
                            tb.Tag = SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr();
                            break;
                        case FieldID.REASON_NOT_PERFORMED_AOA_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
                            break;
                        case FieldID.REASON_NOT_PERFORMED_OTHER_REASON_AOA_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalOrOtherReasonNotDoneTextSortedArr();
                            break;
                        case FieldID.REASON_CURRENT_MEDICATIONS_DESC_SRH:
                            tb.Tag = SelectableItem.getReasonCurrentMedicationsNotDocumentedAoaDescSortedArr();
                            break;
                        case FieldID.DIABETES_PRESENTATION_DESC_SRH:
                            tb.Tag = SelectableItem.getNegativeFindingDescSortedArr();
                            break;
                        case FieldID.MEDICAL_OR_OTHER_REASON_NOT_PERFORMED_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
                            break;
                        case FieldID.MEDICAL_OR_OTHER_REASON_NOT_PERFORMED_OTHER_TEXT_SRH:
                            tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
                            break;
                        case FieldID.MEDICATION_PATIENT_REFUSED_DESC_SRH:
                            tb.Tag = SelectableItem.getPatientReasonRefusedDescSortedArr();
                            break;
                        default:
                            break;
                    }
            }
            else if (type.Equals(Field.FieldType.NUMERIC_TEXT) || type.Equals(Field.FieldType.LARGE_TEXT))
            {
                // The width is raised to at least 5 and written back into fp; for example, a
                // stored 3 becomes 5. The height defaults to 90 when none is stored.
                if (fp.width < 5)
                {
                    fp.width = 5;
                }
                int height = 90;

                if (fp.height != 0)
                {
                    height = fp.height;
                }

                // The first argument is show_old at data entry and true in edit mode. This switch
                // also appears in the multiline, diagnosis, billing and drug branches.
                if (!Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old, fp.width, height, tp, f9, bs);
                else
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, height, tp, f9, bs);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                ((TextBox)tb).ScrollBars = ScrollBars.Vertical;
            }
            else if (type.Equals(Field.FieldType.MULTILINE_TEXT))
            {
                // Multiline text defaults to 48 px high, about half the numeric and large text
                // default.
                int height = 48;
                if (fp.height != 0)
                {
                    height = fp.height;
                }

                if (!Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old, fp.width, height, tp, f9, bs);
                else
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, height, tp, f9, bs);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                ((TextBox)tb).ScrollBars = ScrollBars.Vertical;
            }
            else if (type.Equals(Field.FieldType.DIAG_SEARCH))
            {
                // Only the diagnosis row at link_row is offered. With diagc of length 4, link_row
                // 2 gives {diagc[2]}, while link_row 4 or a null diagc gives an empty set.
                string[][] f9s = new string[0][];
                if (diagc != null && diagc.Length > f.link_row)
                    f9s = new string[][] { diagc[f.link_row] };

                if (!Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old, fp.width, 20, tp, f9s, bs);
                else
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, 20, tp, f9s, bs);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                ((CNILinkableTextBox)tb).MultiSelect = false;

                // Each supplied handler is attached only when it is not null. diag_leave and
                // diagLeave both subscribe to Leave, so with both given and readOnly2 off, two
                // handlers run on leave.
                if (diag_changed != null)
                {
                    tb.TextChanged += diag_changed;
                }
                if (diag_leave != null) tb.Leave += diag_leave;
                if (!readOnly2)
                {
                    // The Tag marks row 0 as "diagc" and every other row as "diag", for handlers
                    // that tell the rows apart.
                    if (f.link_row == 0)
                        tb.Tag = "diagc";
                    else
                        tb.Tag = "diag";

                    if (diagEnter != null) tb.Enter += diagEnter;
                    if (diagLeave != null) tb.Leave += diagLeave;
                }
            }
            else if (type.Equals(Field.FieldType.BILL_SEARCH))
            {
                // Billing rows are selected from billing by link_row in the same way as diagnosis
                // rows.
                string[][] f9s = new string[0][];
                if (billing != null && billing.Length > f.link_row)
                    f9s = new string[][] { billing[f.link_row] };

                if (!Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old, fp.width, 20, tp, f9s, bs);
                else
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, 20, tp, f9s, bs);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                ((CNILinkableTextBox)tb).MultiSelect = false;

                // Only billing rows 0 to 2 report text changes. Row 3 and above still get the
                // leave and enter handlers but no TextChanged handler.
                if (bill_changed != null && f.link_row < 3)
                {
                    tb.TextChanged += bill_changed;
                }
                if (bill_leave != null) tb.Leave += bill_leave;
                if (billEnter != null) tb.Enter += billEnter;

                if (!readOnly2)
                    tb.Tag = "bill";
            }
            else if (type.Equals(Field.FieldType.MULTILINE_ONETIME_DRUG_SEARCH))
            {
                // The drug box takes the object[][] drug rows. Its height is fixed at 20 at data
                // entry but uses fp.height in edit mode.
                if (!Utilities.recPage_edit_mode)
                    tb = new CNILinkableTextBox(show_old, fp.width, 20, tp, drugF9s, bs);
                else
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, fp.height, tp, drugF9s, bs);

                if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

                ((CNILinkableTextBox)tb).isDrugField = true;
            }

            // Only types that built no text box reach this return, handing back the label alone.
            // Past this check tb is cast to TextBoxBase, and its ReadOnly is set to the inverse of
            // readOnly.
            if (tb == null)
            {
                return l;
            }

            ((TextBoxBase)tb).ReadOnly = !readOnly;

            // The input box sits at the tb_loc_* coordinates, apart from its caption label. Its
            // name uses fp.fid, where the other branches use f.fid.
            tb.Location = new System.Drawing.Point(fp.tb_loc_x, fp.tb_loc_y);
            tb.Name = "mc_" + fp.fid.ToString();
            tb.TabIndex = tabOrder;
            tb.Font = fp.TextFont;
            tb.ForeColor = fp.TextForeColor;
            // In layout editing the box is forced read-only and its text shows the tab index and
            // field id; TabIndex 7 with fid 120 reads "7   (120)". The back colour becomes the
            // text colour if set, otherwise the system Control colour. A stored label colour
            // resets it to Control.
            if (editmode)
            {
                tb.KeyDown += new System.Windows.Forms.KeyEventHandler(moveItem);
                tb.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
                tb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClick);
                tb.GotFocus += new EventHandler(OnGotFocus);
                ((TextBoxBase)tb).ReadOnly = true;
                tb.Text = tb.TabIndex + "   (" + f.fid + ")";
                if (fp.IsTextBackColorSet)
                {
                    FieldPage.setBackColor(tb, fp.TextBackColor.ToArgb());
                }
                else tb.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
                if (fp.IsLabelBackColorSet)
                {
                    tb.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
                }
                // An empty context menu replaces the text box's default edit menu while the layout
                // is edited.
                tb.ContextMenu = new System.Windows.Forms.ContextMenu();
            }

            if (addControlToTp)
                tp.Controls.Add(tb);
            // This runs after the edit-mode colours. With both colours stored, the box goes text
            // colour, then Control, then ends on the text colour again here.
            if (fp.IsTextBackColorSet)
            {
                tb.BackColor = fp.TextBackColor;
            }
            fw.ctrl = tb;
            tb.BringToFront();
            if (f.default_page == -1)
            {
                f.default_page = fp.page;
            }
            // Only the input control is returned; its caption label is already on the page but is
            // not returned or stored in the wrapper.
            return tb;
        }
    }
}
