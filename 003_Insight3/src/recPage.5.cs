/*
 * Builds the Windows Forms control for one record field from its Field definition and its
 * FieldPage layout, and places it on a TabPage or in a per-page list the caller adds later.
 * addField first registers a FieldWrapper for the field in two caller-owned sorted lists, then
 * branches on the field type. Each special type (group box, list views, grids, picture, button and
 * similar) builds, sizes and places its own control and returns early. Remaining types get a
 * caption label and, for text-like types, a linkable text box or list box beside it. The static
 * flag Utilities.recPage_edit_mode decides whether controls are wired for dragging and selecting
 * in the form designer or for data entry, while readOnly2 gathers controls into f.ctrlList and
 * makes some types return null.
 */
using System;
using normeto.opti.utilities;
using normeto.opti;
using normeto.libs;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using NORMETO_Interface;
using NORMETOListView = normeto.libs.NORMETOListView;

namespace Insight3
{
	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage
	{
		/// <summary>
		/// Returns the main control built for f, or null when f is null, when a panel has zero
		/// width or height, when a plain label field is laid out, or when readOnly2 skips a type. A
		/// false readOnly disables or locks the control; true leaves it usable. When controlsToAdd
		/// is given it must hold a list at index fp.page, because controls go there instead of into
		/// tp; addControlToTp false adds nothing at all.
		/// </summary>
		public static Control addField(NORMETOAdmin admin, Field f, FieldPage fp, TabPage tp, bool show_old, string[][] f9, int tabOrder, bool readOnly, bool editmode, BorderStyle bs, EventHandler pictureBoxClick, EventHandler btnClick, string[][] diagc, EventHandler diag_changed, string[][] billing, EventHandler bill_changed, object[][] drugF9s, string[][] allergyF9s, EventHandler checkbox_link, EventHandler diag_leave, EventHandler bill_leave, EventHandler problemListEH, EventHandler<normeto.libs.BillingGridControlEventArgs> billGridCtrlEH, EventHandler diagEnter, EventHandler diagLeave, EventHandler billEnter, bool readOnly2, ref List<FieldWrapper> fieldWrapFidSortedList, ref List<FieldWrapper> fieldWrapTypeSortedList, FieldContainer fc = null, int tabindex = 0, bool addControlToTp = true, List<List<Control>> controlsToAdd = null) {
			// The wrapper is created and inserted before the null check and before any type
			// branch. Every call therefore adds an entry to both lists, including calls that go on
			// to return null.
			FieldWrapper fw = new FieldWrapper(f);
			// Each wrapper goes into two lists, one ordered by field id and one by field type, so
			// both lists hold the same wrappers in different orders.
			ValneVo.InsertIntoSortedList(ref fieldWrapFidSortedList, fw, FieldWrapper.GetFidComparer(), true);
			ValneVo.InsertIntoSortedList(ref fieldWrapTypeSortedList, fw, FieldWrapper.GetTypeComparer(), true);

			// Make sure label is always within page height and width.
			if (fp.loc_y < 0)
				fp.loc_y = 0;
			// The clamp keeps a negative coordinate at the page edge; for example a loc_x of -15
			// becomes 0. It writes back into fp, so the corrected value stays in the layout for
			// later use.
			if (fp.loc_x < 0)
				fp.loc_x = 0;
			// tb_loc_x and tb_loc_y place the separate entry control (text box or numeric box)
			// that sits beside a caption label, so they are clamped the same way as the label's
			// position.
			if (fp.tb_loc_x < 0)
				fp.tb_loc_x = 0;
			if (fp.tb_loc_y < 0)
				fp.tb_loc_y = 0;

			// Only the generic path near the end assigns this label; every special type returns
			// before it is used.
			Label label = null;

			// This check comes after fp has already been changed and the wrapper inserted, so a
			// null field still leaves a wrapper in both lists.
			if (f == null)
				return null;

			// fieldType starts as a copy of f.type, and the numeric branch may rewrite it to
			// textBox1line. The special branches test f.type, but the generic label and text box
			// code tests fieldType, which lets a numeric field in edit mode be built as a one-line
			// text box.
			Field.FieldType fieldType = f.type;

			// A panel field becomes a captioned GroupBox that frames other fields. It is returned
			// without a separate label.
			if (f.type.Equals(Field.FieldType.panel)) {  // 16
                GroupBox groupBox;

				// The edit-mode group box subclass is used only while the designer flag is on;
				// normal use gets a plain GroupBox.
				if (Utilities.recPage_edit_mode)
                    groupBox = new NORMETOGroupBox();
				else
                    groupBox = new GroupBox();
				groupBox.Text = f.text;
                groupBox.Location = new Point(fp.loc_x, fp.loc_y);
                
				// A panel with no width or height is dropped: the method returns null before the
				// box is placed, although its wrapper is already in both sorted lists.
				if (fp.width == 0 || fp.height == 0) {
					return null;
				}

				groupBox.Size = new System.Drawing.Size(fp.width, fp.height);
				// The back color is copied only when the layout marks it as set, so an unset color
				// leaves the parent's default in place.
				if (fp.IsLabelBackColorSet) {
                    groupBox.BackColor = fp.LabelBackColor;
				}
                groupBox.ForeColor = fp.LabelForeColor;
				// Controls are named with a type prefix plus the field id, for example "gb_" for
				// boxes, "mc_" for entry controls, "lv_" for lists, "pb_" for pictures, "bt_" for
				// buttons and "lb_" for labels.
				groupBox.Name = "gb_" + f.fid;
				groupBox.TabStop = false;

				// In the designer, and only when not collecting read-only controls, the box gets
				// the mouse, focus and key handlers used to pick, open and move fields.
				if (!readOnly2 && Utilities.recPage_edit_mode) {
					groupBox.MouseDown += OnMouseDown;
					groupBox.MouseDoubleClick += OnDoubleClick;
					groupBox.GotFocus += OnGotFocus;
					groupBox.KeyDown += moveItem;
					groupBox.MouseClick += groupBox_Edit_MouseClick;
                    // This applies the layout's back color through the FieldPage helper on top of
                    // the plain assignment above; the color is passed as an ARGB integer.
                    FieldPage.setBackColor(groupBox, fp.LabelBackColor.ToArgb());
				}

				// With readOnly2 each built control is appended to the field's own ctrlList, so
				// the field keeps a reference to every control created for it.
				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, groupBox);

				// When controlsToAdd is supplied, the control is queued in the list for its page
				// (fp.page) and the caller adds it later. Otherwise it goes straight onto tp.
				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(groupBox);
					else
						tp.Controls.Add(groupBox);
				}
				fw.ctrl = groupBox;

				// The layout's own index wins when it is positive; otherwise a positive tabindex
				// argument is used. For example, fp.index 0 and tabindex 5 gives TabIndex 5, and
				// when both are 0 the box keeps its default.
				if ((fp != null) && (fp.index > 0)) {
					groupBox.TabIndex = fp.index;
				}
				else if (tabindex > 0) {
					groupBox.TabIndex = tabindex;
				}
                return groupBox;
			}

			// A checkbox is its own caption, so no separate label is built for it.
			if (f.type.Equals(Field.FieldType.checkbox)) { // 5
                NORMETOCheckBox cbox = new NORMETOCheckBox();
				cbox.Name = "mc_" + f.fid;
				if (!readOnly2 && Utilities.recPage_edit_mode) {
					// In the designer the caption carries the field id, for example "Smoker (42)"
					// for text "Smoker" and fid 42, and auto-sizing lets the longer text fit.
					cbox.Text = f.text + " (" + f.fid + ")";
					cbox.MouseDown += OnMouseDown;
					cbox.GotFocus += OnGotFocus;
					cbox.KeyDown += moveItem;
					cbox.AutoSize = true;
					
                    FieldPage.addEditModeTextBox(cbox, tp, tabOrder, fp);
				}
				else {
					cbox.Text = f.text;
					// The link handler is attached only outside the designer and only when the
					// field has a link or non-empty data, so plain checkboxes raise nothing on a
					// state change.
					if (f.link != 0 || !string.IsNullOrEmpty(f.data))
						cbox.CheckStateChanged += checkbox_link;
				}

				// Outside the designer the box always auto-sizes. In the designer it auto-sizes
				// only when not collecting read-only controls, in the branch above.
				if (!Utilities.recPage_edit_mode) {
					cbox.AutoSize = true;
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cbox);

				cbox.Font = fp.LabelFont;
				cbox.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y) ;
				cbox.TabIndex = tabOrder;

				if (fp.IsLabelBackColorSet) {
					cbox.BackColor = fp.LabelBackColor;
				}

				// A false readOnly disables the box entirely rather than just locking its value.
				if (!readOnly) {
					cbox.Enabled = false;
				}

				cbox.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(cbox);
					else {
						tp.Controls.Add(cbox);
						// BringToFront keeps the checkbox above controls added to the page
						// earlier, such as a group box it overlaps.
						cbox.BringToFront();
					}
				}
				fw.ctrl = cbox;

				// default_page stays -1 until the first call that reaches this point records
				// fp.page; later calls for the same field leave it unchanged.
				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return cbox;
			}

			// A problem-list field becomes a list view. Outside the designer it also gets a "Show
			// Active" button under it.
			if (f.type.Equals(Field.FieldType.problemlist)) {  // 23

				NORMETOListView lv = new NORMETOListView();
				// Every list view here forwards column header clicks to the shared
				// listview_ColumnClick handler.
				lv.ColumnClick += listview_ColumnClick;
				lv.Name = "lv_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					lv.MouseDown += OnMouseDown;
					lv.MouseDoubleClick += OnDoubleClick;
					lv.GotFocus += OnGotFocus;
					lv.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);

					// The designer shows the list in List view; outside it the view is left at the
					// control's default.
					lv.View = View.List;
				}
				else {
					// The button sits 80 px right of the list origin and 1 px below the list's
					// layout height. For example, loc (10,200) and height 150 give a button at
					// (90,351).
					Button btn = new Button();
					btn.Name = "bt_" + Field.FieldType.problemlist + "_show";
					btn.Text = "Show Active";
					btn.Width = 88;
					btn.Location = new Point(fp.loc_x + 80, fp.loc_y + fp.height + 1);
					// The button's Tag points at the list, and the list's Tag points back at the
					// button, so a handler on either control can reach the other.
					btn.Tag = lv;

					if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(btn);
					else {
						tp.Controls.Add(btn);
						btn.BringToFront();
					}
				}

					lv.Tag = btn;
				}

				lv.Location = new Point(fp.loc_x, fp.loc_y);

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, lv);

				int height = fp.height;
				// A zero layout height falls back to 100 px. The width is always taken from the
				// layout as given.
				if (height == 0) {
					height = 100;
				}
				lv.Size = new Size(fp.width, height);
				lv.TabIndex = tabOrder;
				lv.TabStop = true;

				if (fp.IsLabelBackColorSet) {
					lv.BackColor = fp.LabelBackColor;
				}

				lv.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(lv);
					else {
						tp.Controls.Add(lv);
						lv.BringToFront();
					}
				}
				fw.ctrl = lv;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return lv;
			}

			// A drug-allergy field becomes a list view. Unlike the problem list, it is never built
			// when collecting read-only controls.
			if (f.type.Equals(Field.FieldType.drugallergy)) {  //12
                NORMETOListView lv = new NORMETOListView();

				// The readOnly2 exit comes after the list view is constructed but before anything
				// is wired, so the new instance is discarded.
				if (readOnly2)
					return null;

				lv.ColumnClick += listview_ColumnClick;
				lv.Name = "lv_" + f.fid;

				// With readOnly2 already excluded, this branch depends only on the designer flag.
				if (Utilities.recPage_edit_mode) {
					lv.MouseDown += OnMouseDown;
					lv.MouseDoubleClick += OnDoubleClick;
					lv.GotFocus += OnGotFocus;
					lv.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);

					lv.View = View.List;
				}

				// Position, size, tab order and colors are set the same way as for the problem
				// list, without extra buttons.
				lv.Location = new Point(fp.loc_x, fp.loc_y);

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, lv);

				int height = fp.height;
				if (height == 0) {
					height = 100;
				}
				lv.Size = new Size(fp.width, height);
				lv.TabIndex = tabOrder;
				lv.TabStop = true;
				
                if (fp.IsLabelBackColorSet) {
					lv.BackColor = fp.LabelBackColor;
				}

				lv.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(lv);
					else {
						tp.Controls.Add(lv);
						lv.BringToFront();
					}
				}

				// Unlike most branches, this one does not store the list in the wrapper's ctrl
				// before returning.
				if (f.default_page == -1) {
					f.default_page = fp.page;
				}
				
				return lv;
			}

			// A family-history field becomes a list view laid out the same way as the problem
			// list, but without a button.
			if (f.type.Equals(Field.FieldType.familyHistory)) {  //20
				ListView lvpl = new NORMETOListView();
				lvpl.Name = "lv_" + f.fid;

				lvpl.ColumnClick += listview_ColumnClick;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					lvpl.MouseDown += OnMouseDown;
					lvpl.MouseDoubleClick += OnDoubleClick;
					lvpl.GotFocus += OnGotFocus;
					lvpl.KeyDown += moveItem;
					lvpl.View = View.List;
					
                    FieldPage.addEditModeTextBox(lvpl, tp, tabOrder, fp);
				}

				lvpl.Location = new Point(fp.loc_x, fp.loc_y);

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, lvpl);

				// A zero layout height becomes 100 px; any other height is used as given.
				int height = fp.height == 0 ? 100 : fp.height;
                lvpl.Size = new Size(fp.width, height);
				lvpl.TabIndex = tabOrder;
				lvpl.TabStop = true;
				
                if (fp.IsLabelBackColorSet) {
                    lvpl.BackColor = fp.LabelBackColor;
				}

                lvpl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(lvpl);
					else {
						tp.Controls.Add(lvpl);
						lvpl.BringToFront();
					}
				}
				// The wrapper keeps a reference to the list so later lookups by fid or type can
				// reach the control.
				fw.ctrl = lvpl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return lvpl;
			}

			// A script-list field uses the medication-list control from the Callaren namespace.
			if (f.type.Equals(Field.FieldType.scriptlist)) {  //14
                Callaren.CNIMedList lv = new Callaren.CNIMedList();
				lv.Name = "lv_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					lv.MouseDown += OnMouseDown;
					lv.MouseDoubleClick += OnDoubleClick;
					lv.GotFocus += OnGotFocus;
					lv.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);
					// In the designer the control is returned straight after addEditModeTextBox.
					// This method does not give it a location or tab order, does not add it to the
					// page, and does not store it in the wrapper.
					return lv;
				}
				else {
					if (readOnly2)
                        ValneVo.Add(ref f.ctrlList, lv);
					lv.Location = new Point(fp.loc_x, fp.loc_y);
					lv.TabIndex = tabOrder;
					lv.TabStop = true;

					// A false readOnly sets the list's own ReadOnly flag instead of disabling it.
					if (!readOnly) {
						lv.ReadOnly = true;
					}

					if (fp.IsLabelBackColorSet) {
						lv.BackColor = fp.LabelBackColor;
					}

					lv.ForeColor = fp.LabelForeColor;

					// This list is added without BringToFront, so it stays under controls added
					// earlier that overlap it.
					if (addControlToTp) {
						if (controlsToAdd != null)
							controlsToAdd[fp.page].Add(lv);
						else
							tp.Controls.Add(lv);
					}
					fw.ctrl = lv;

					if (f.default_page == -1) {
						f.default_page = fp.page;
					}

					return lv;
				}
			}

			// A drug-history list returns null before anything is created when collecting
			// read-only controls.
			if (f.type.Equals(Field.FieldType.drughistlist)) { //13
				if (readOnly2)
					return null;

                NORMETOListView lv = new NORMETOListView();
				lv.Name = "lv_" + f.fid;
				lv.ColumnClick += listview_ColumnClick;

				int height = fp.height;
				if (height == 0) {
					height = 100;
				}
				// The size is set before the buttons are made, because both buttons are placed
				// from lv.Height, just under the list.
				lv.Size = new Size(fp.width, height);

				Button btn_add = null;
				Button btn_show = null;

				if (Utilities.recPage_edit_mode) {
					lv.MouseDown += OnMouseDown;
					lv.MouseDoubleClick += OnDoubleClick;
					lv.GotFocus += OnGotFocus;
					lv.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(lv, tp, tabOrder, fp);
					lv.View = View.List;
				}
				else {
					// Outside the designer the list uses Details view, and "Add Medication" and
					// "Show All" buttons sit in a row under it.
					lv.View = View.Details;
					btn_add = new Button();
					btn_show = new Button();
					// Both buttons are collected in a list that becomes the list view's Tag, and
					// each button's Tag points back at the list view.
					List<Button> buttons = new List<Button>();

					btn_add.Name = "bt_" + Field.FieldType.drughistlist + "_add";
					btn_add.Text = "Add Medication";
					btn_add.Tag = lv;
					buttons.Add(btn_add);

					btn_show.Name = "bt_" + Field.FieldType.drughistlist + "_show";
					btn_show.Text = "Show All";
					btn_show.Tag = lv;
					buttons.Add(btn_show);

					btn_add.Width = 122;
					// The add button sits at the list's left edge, just under it. For example, loc
					// (20,300) with a zero layout height (so 100) gives (20,400).
					btn_add.Location = new Point(fp.loc_x, fp.loc_y + lv.Height);

					if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(btn_add);
					else {
						tp.Controls.Add(btn_add);
						btn_add.BringToFront();
					}
				}

					btn_show.Width = 88;
					// The show button starts 128 px right of the list, which is the add button's
					// 122 px width plus a 6 px gap. With the same example it sits at (148,400).
					btn_show.Location = new Point(fp.loc_x + 128, fp.loc_y + lv.Height);

					if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(btn_show);
					else {
						tp.Controls.Add(btn_show);
						btn_show.BringToFront();
					}
				}

					lv.Tag = buttons;

					// Colors are applied only outside the designer; in the designer the list keeps
					// its default colors.
					if (fp.IsLabelBackColorSet) {
						lv.BackColor = fp.LabelBackColor;
					}

					lv.ForeColor = fp.LabelForeColor;
				}

				// The list is placed and added after its buttons, so in the direct-add case the
				// buttons are already on the page beneath it.
				lv.Location = new Point(fp.loc_x, fp.loc_y);
				lv.TabIndex = tabOrder;
				lv.TabStop = true;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(lv);
					else
						tp.Controls.Add(lv);
				}
				fw.ctrl = lv;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return lv;
			}

			// A picture field becomes the picture box from this project, built with the field's
			// link and link row.
			if (f.type.Equals(Field.FieldType.picture)) { // 6
				PictureBox pb;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					// The designer instance gets no click handler (null), so clicking selects the
					// field instead of running pictureBoxClick. The caption shows the field id.
					pb = new CNIPictureBox(null, f.link, f.link_row);
					pb.Name = "pb_" + f.fid;
					pb.SizeMode = PictureBoxSizeMode.StretchImage;
					pb.Text = f.text + " (" + f.fid + ")";
					pb.MouseDown += OnMouseDown;
					pb.MouseDoubleClick += OnDoubleClick;
					pb.GotFocus += OnGotFocus;
					pb.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(pb, tp, tabOrder, fp);
				}
				else {
					pb = new CNIPictureBox(pictureBoxClick, f.link, f.link_row);
					pb.SizeMode = PictureBoxSizeMode.StretchImage;
					pb.Name = "pb_" + f.fid;
				}

				if (readOnly2)
					ValneVo.Add(ref f.ctrlList, pb);

				pb.TabStop = true;

				int height = fp.height;
				if (height == 0) {
					// A zero layout height is derived as three quarters of the width. For example,
					// width 200 gives height 150 (200 × 0.75, cast to int).
					height = (int)(fp.width * 0.75);
				}
				pb.Size = new System.Drawing.Size(fp.width, height);

				// The image type cast is 1 when the field's link is 2 or the current version is
				// Opthamology, and 0 otherwise. The image is loaded by link row.
				pb.BackgroundImage = recPage_pic.getImage(f.link_row, (recPage_pic.PicType)(f.link == 2 || CrystalGUI.currentVersion == CrystalGUI.Version.Opthamology ? 1 : 0));
				pb.BackgroundImageLayout = ImageLayout.Stretch;
				pb.BorderStyle = BorderStyle.FixedSingle;
				pb.Font = fp.LabelFont;

				// For the two eye-care versions the border set just above is removed again and
				// stretching is reapplied.
				if ((CrystalGUI.currentVersion == CrystalGUI.Version.Opthamology || CrystalGUI.currentVersion == CrystalGUI.Version.Optometry)) {
					pb.SizeMode = PictureBoxSizeMode.StretchImage;
					pb.BorderStyle = BorderStyle.None;
				}

				if (fp.IsLabelBackColorSet) {
					pb.BackColor = fp.LabelBackColor;
				}

				pb.ForeColor = fp.LabelForeColor;
				pb.Location = new Point(fp.loc_x, fp.loc_y);
				pb.TabIndex = tabOrder;
				
                if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(pb);
					else {
						tp.Controls.Add(pb);
						pb.BringToFront();
					}
				}
				fw.ctrl = pb;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}
				return pb;
			}

			// A button field becomes a plain Button, or a CNIButton in the designer. It has no
			// separate label.
			if (f.type.Equals(Field.FieldType.button)) {    // 7

                Button btn;

				if (Utilities.recPage_edit_mode)
                    btn = new CNIButton();
				else
                    btn = new Button();

                btn.Name = "bt_" + f.fid;
				btn.Width = fp.width;
                btn.Location = new Point(fp.loc_x, fp.loc_y);
				btn.Text = f.text;
				// A tab order of 0 takes the button out of tab navigation instead of giving it
				// index 0.
				if (tabOrder != 0)
					btn.TabIndex = tabOrder;
				else btn.TabStop = false;

				// A zero layout height keeps the button's default height; the width always comes
				// from the layout.
				if (fp.height != 0) {
					btn.Height = fp.height;
				}

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					btn.MouseDown += OnMouseDown;
					btn.MouseDoubleClick += OnDoubleClick;
					btn.GotFocus += OnGotFocus;
					btn.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(btn, tp, tabOrder, fp);
				}
				else if (!Utilities.recPage_edit_mode) {
					// Outside the designer the button's Tag carries the f9 rows, so btnClick can
					// read them from the sender. In the designer with readOnly2 set, no handlers
					// are attached.
					btn.Tag = f9;
                    btn.Click += btnClick;
				}

				if (fp.IsLabelBackColorSet) {
					btn.BackColor = fp.LabelBackColor;
				}

				btn.ForeColor = fp.LabelForeColor;
				btn.Font = fp.LabelFont;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(btn);
					else {
						tp.Controls.Add(btn);
						btn.BringToFront();
					}
				}
				fw.ctrl = btn;

				// A false readOnly disables the button after it has been added to the page.
				if (!readOnly) {
					btn.Enabled = false;
				}
				return btn;
			}

			// Outside the designer a numeric field becomes a NumericUpDown with its own caption
			// label. In the designer it falls through to the generic text box path.
			if (f.type.Equals(Field.FieldType.numeric)) {     // 10

				if (!Utilities.recPage_edit_mode) {
                    NORMETONumericUpDown numupdown = new NORMETONumericUpDown(readOnly2);
					numupdown.Name = "mc_" + f.fid;

					//set min/max/increment/data values
					if (f9 != null) {
                        // f9[0] is read by position: 0 decimal places, 1 minimum, 2 maximum, 3
                        // default, 4 increment and 5 a flag where "1" applies the default. The
                        // Parse calls throw if an entry is missing or not a number.
                        numupdown.DecimalPlaces = Int32.Parse(f9[0][0]);
                        numupdown.Minimum = decimal.Parse(f9[0][1]);
                        numupdown.Maximum = decimal.Parse(f9[0][2]);

						// The default is parsed with TryParse, so a default that does not parse is
						// skipped and leaves Tag unset. With the flag "1" and a default of "2.5",
						// Tag carries 2.5.
						if (f9[0][5].Equals("1")) {
							decimal defaultVal = default(decimal);
							if (decimal.TryParse(f9[0][3], out defaultVal))
								numupdown.Tag = new MedCompControlHelp(false, defaultVal);
						}

                        numupdown.Increment = decimal.Parse(f9[0][4]);
					}

					if (readOnly2)
                        ValneVo.Add(ref f.ctrlList, numupdown);

					numupdown.Width = fp.width;
					// The numeric box sits at the text position (tb_loc) and its caption at the
					// label position (loc), the same split the generic text path uses.
					numupdown.Location = new System.Drawing.Point(fp.tb_loc_x, fp.tb_loc_y);

					numupdown.TextAlign = HorizontalAlignment.Right;

					// This separate caption label is used instead of the shared label variable,
					// which only the generic path assigns.
					Label label2 = new CNILabel(false, false);
					label2.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
					label2.AutoSize = true;
					label2.Font = fp.LabelFont;
					label2.ForeColor = fp.LabelForeColor;
					label2.Name = "lb_" + f.fid;
					label2.Text = f.text;

					if (fp.IsLabelBackColorSet) {
						label2.BackColor = fp.LabelBackColor;
					}

					if (fp.IsTextBackColorSet) {
						numupdown.BackColor = fp.TextBackColor;
					}

					numupdown.ForeColor = fp.TextForeColor;

					if (f.default_page == -1) {
						f.default_page = fp.page;
					}

					// A false readOnly disables the numeric box, as it does the checkbox and the
					// button.
					if (!readOnly) {
						numupdown.Enabled = false;
					}

					// add the label 
					if (addControlToTp) {
						if (controlsToAdd != null)
							controlsToAdd[fp.page].Add(label2);
						else {
							tp.Controls.Add(label2);
							label2.BringToFront();
						}
					}

					// set up the tab indices
					numupdown.TabIndex = tabOrder;

					// add the text box that was being used as the control
					numupdown.Font = fp.TextFont;

					if (addControlToTp) {
						if (controlsToAdd != null)
							controlsToAdd[fp.page].Add(numupdown);
						else {
							tp.Controls.Add(numupdown);
							numupdown.BringToFront();
						}
					}
					fw.ctrl = numupdown;

					return numupdown;
				}

				// Only the designer reaches this line. The field is treated as a one-line text box
				// from here on, so the generic path builds a label and a CNILinkableTextBox for
				// it.
				fieldType = Field.FieldType.textBox1line;
			}

			// Which control is built depends on the product version. The Audio version uses the
			// driving grid and initialises it with init, while others use the contact-lens grid
			// filled from f.data.
			if (f.type.Equals(Field.FieldType.contactlensgrid)) {
				GridField gf = null;

				if (CrystalGUI.currentVersion == CrystalGUI.Version.Audio) {
					gf = new Callaren.DrivingGrid();
					(gf as Callaren.DrivingGrid).init();
				}
				else {
					gf = new CLGridField();
					gf.setData(f.data);
				}
				gf.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					// In the designer the grid is read-only, so clicks select the field instead of
					// editing cells.
					gf.ReadOnly = true;
					gf.MouseDown += OnMouseDown;
					gf.MouseDoubleClick += OnDoubleClick;
					
					gf.GotFocus += OnGotFocus;
					gf.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(gf, tp, tabOrder, fp);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, gf);
				gf.Width = fp.width;
				gf.Font = fp.LabelFont;
				gf.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				// A zero layout height keeps the grid's own default height; the width always comes
				// from the layout.
				if (fp.height != 0)
					gf.Height = fp.height;

				if (!readOnly)
					gf.ReadOnly = true;
				gf.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(gf);
					else {
						tp.Controls.Add(gf);
						gf.BringToFront();
					}
				}
				fw.ctrl = gf;

				if (f.default_page == -1)
					f.default_page = fp.page;

				return gf;
			}

			// The problem grid takes the admin object and problemListEH at construction and is
			// filled from f.data below.
			if (f.type.Equals(Field.FieldType.problemgridfield)) {
				Callaren.ProblemGridField pgf = new Callaren.ProblemGridField(admin, problemListEH, false);
				pgf.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					pgf.ReadOnly = true;
					pgf.MouseDown += OnMouseDown;
					pgf.MouseDoubleClick += OnDoubleClick;
					
					pgf.GotFocus += OnGotFocus;
					pgf.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(pgf, tp, tabOrder, fp);
				}

				if (!Utilities.recPage_edit_mode) {
					var buttons = new List<Button>();
					// Outside the designer the grid gets a "Show Active" button with the same name
					// and placement as the problem-list button: 80 px right and 1 px below the
					// layout height.
					var btn_all_allergies = new Button();
					btn_all_allergies.Name = "bt_" + Field.FieldType.problemlist + "_show";
					btn_all_allergies.Text = "Show Active";
					btn_all_allergies.Tag = pgf;
					btn_all_allergies.Width = 88;
					btn_all_allergies.Location = new Point(fp.loc_x + 80, fp.loc_y + fp.height + 1);
					buttons.Add(btn_all_allergies);
					// The grid's Tag is a list of buttons, matching the drug-history list, and the
					// button's Tag points back at the grid.
					pgf.Tag = buttons;

					if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(btn_all_allergies);
					else {
						tp.Controls.Add(btn_all_allergies);
						btn_all_allergies.BringToFront();

					}
				}
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, pgf);

				// init runs before setData, so the grid is set up before the field's stored data
				// is loaded into it.
				pgf.init();
				pgf.setData(f.data);

				pgf.Width = fp.width;
				pgf.Font = fp.LabelFont;
				pgf.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (fp.height != 0)
					pgf.Height = fp.height;

				if (!readOnly)
					pgf.ReadOnly = true;

				pgf.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(pgf);
					else {
						tp.Controls.Add(pgf);
						pgf.BringToFront();
					}
				}
				fw.ctrl = pgf;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return pgf;
			}

			// The billing grid receives the wrapper itself and billGridCtrlEH at construction,
			// before being filled from f.data.
			if (f.type.Equals(Field.FieldType.billingGridField)) {  //24
				normeto.libs.BillingGridControl bgc = new normeto.libs.BillingGridControl(fw, billGridCtrlEH, true);
				bgc.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					// Designer mode is flagged on the control as well as making it read-only.
					bgc.editMode = true;
					bgc.ReadOnly = true;
					bgc.MouseDown += OnMouseDown;
					bgc.MouseDoubleClick += OnDoubleClick;
					
					bgc.GotFocus += OnGotFocus;
					bgc.KeyDown += moveItem;
				
                    FieldPage.addEditModeTextBox(bgc, tp, tabOrder, fp);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, bgc);

				// The data is loaded before size and location are set; height is taken from the
				// layout only when non-zero.
				bgc.setData(f.data);

				bgc.Width = fp.width;
				bgc.Font = fp.LabelFont;
				bgc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (fp.height != 0) {
					bgc.Height = fp.height;
				}

				if (!readOnly) {
					bgc.ReadOnly = true;
				}

				bgc.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(bgc);
					else {
						tp.Controls.Add(bgc);
						bgc.BringToFront();
					}
				}
				fw.ctrl = bgc;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return bgc;
			}

			// A code field becomes a fixed-size code control whose text is the field's stored
			// data.
			if (f.type.Equals(Field.FieldType.code)) {  //26
                Callaren.CodeUserCtrl cuc = new Callaren.CodeUserCtrl(fw);
				cuc.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					cuc.editMode = true;
					cuc.ReadOnly = true;
					cuc.MouseDown += OnMouseDown;
					cuc.GotFocus += OnGotFocus;
					cuc.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(cuc, tp, tabOrder, fp);
				}

				// Outside read-only collection, editing is switched on through allowEdit. With
				// readOnly2 the control is only collected into f.ctrlList.
				if (!readOnly2)
					cuc.allowEdit(true);
                else ValneVo.Add(ref f.ctrlList, cuc);

				// The code control always takes a fixed 200×50 size and ignores the layout width
				// and height.
				cuc.Width = 200;
				cuc.Height = 50;
				cuc.Font = fp.LabelFont;
				cuc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);
				cuc.Text = f.data;

				if (!readOnly) {
					cuc.ReadOnly = true;
				}

				cuc.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(cuc);
					else {
						tp.Controls.Add(cuc);
						cuc.BringToFront();
					}
				}

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return cuc;
			}

			// The participant grid is always 800×140 regardless of layout, and it is filled from
			// f.data before sizing.
			if (f.type.Equals(Field.FieldType.participantGrid)) {  //27
                Callaren.ParticipantCtrl pac = new Callaren.ParticipantCtrl(fw, true);
				pac.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					pac.editMode = true;
					pac.ReadOnly = true;
					pac.MouseDown += OnMouseDown;
					pac.GotFocus += OnGotFocus;
					pac.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(pac, tp, tabOrder, fp);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, pac);

				pac.setData(f.data);

				pac.Width = 800;
				pac.Height = 140;
				pac.Font = fp.LabelFont;
				pac.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					pac.ReadOnly = true;
				}

				pac.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(pac);
					else {
						tp.Controls.Add(pac);
						pac.BringToFront();
					}
				}

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return pac;
			}

			// The care team grid follows the participant grid: fixed 800×140, filled from f.data,
			// and read-only in the designer.
			if (f.type.Equals(Field.FieldType.careTeamGrid)) {    //28
                Callaren.CareTeamCtrl cc = new Callaren.CareTeamCtrl(fw, true);
				cc.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					cc.editMode = true;
					cc.ReadOnly = true;
					cc.MouseDown += OnMouseDown;
					cc.GotFocus += OnGotFocus;
					cc.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(cc, tp, tabOrder, fp);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cc);

				cc.setData(f.data);

				cc.Width = 800;
				cc.Height = 140;
				cc.Font = fp.LabelFont;
				cc.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					cc.ReadOnly = true;
				}

				cc.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(cc);
					else {
						tp.Controls.Add(cc);
						cc.BringToFront();
					}
				}

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return cc;
			}

			// The procedure, intervention, diagnostic-study, smoking-status, implantable-device
			// and device grids all return null when collecting read-only controls.
			if (f.type.Equals(Field.FieldType.procedureGrid)) {    //29
                if (readOnly2)
                    return null;

                // Each of these grids is built with the wrapper, 0 and true, then filled from
                // f.data and given a fixed 800×140 size.
                Callaren.ProcedureCtrl procCtrl = new Callaren.ProcedureCtrl(fw, 0, true);
				procCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					procCtrl.editMode = true;
					procCtrl.ReadOnly = true;
					procCtrl.MouseDown += OnMouseDown;
					procCtrl.GotFocus += OnGotFocus;
					procCtrl.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(procCtrl, tp, tabOrder, fp);
				}

				procCtrl.setData(f.data);

				procCtrl.Width = 800;
				procCtrl.Height = 140;
				procCtrl.Font = fp.LabelFont;
				procCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					procCtrl.ReadOnly = true;
				}

				procCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(procCtrl);
					else {
						tp.Controls.Add(procCtrl);
						procCtrl.BringToFront();
					}
				}
				fw.ctrl = procCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return procCtrl;
			}

			if (f.type.Equals(Field.FieldType.interventionGrid)) {    //33	
                if (readOnly2)
                    return null;

                // The intervention grid repeats the procedure-grid steps unchanged apart from the
                // control class.
                Callaren.InterventionCtrl procCtrl = new Callaren.InterventionCtrl(fw, 0, true);
				procCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					procCtrl.editMode = true;
					procCtrl.ReadOnly = true;
					procCtrl.MouseDown += OnMouseDown;
					procCtrl.GotFocus += OnGotFocus;
					procCtrl.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(procCtrl, tp, tabOrder, fp);
				}

				procCtrl.setData(f.data);

				procCtrl.Width = 800;
				procCtrl.Height = 140;
				procCtrl.Font = fp.LabelFont;
				procCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					procCtrl.ReadOnly = true;
				}

				procCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(procCtrl);
					else {
						tp.Controls.Add(procCtrl);
						procCtrl.BringToFront();
					}
				}
				fw.ctrl = procCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return procCtrl;
			}

			if (f.type.Equals(Field.FieldType.diagnosticStudy)) {    //34	
                if (readOnly2)
                    return null;

                // The diagnostic-study grid repeats the same steps: readOnly2 exit, designer
                // wiring, data, fixed size, read-only lock and placement.
                Callaren.DiagnosticStudyCtrl dsCtrl = new Callaren.DiagnosticStudyCtrl(fw, 0, true);
				dsCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					dsCtrl.editMode = true;
					dsCtrl.ReadOnly = true;
					dsCtrl.MouseDown += OnMouseDown;
					dsCtrl.GotFocus += OnGotFocus;
					dsCtrl.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(dsCtrl, tp, tabOrder, fp);
				}

				dsCtrl.setData(f.data);

				dsCtrl.Width = 800;
				dsCtrl.Height = 140;
				dsCtrl.Font = fp.LabelFont;
				dsCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					dsCtrl.ReadOnly = true;
				}

				dsCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(dsCtrl);
					else {
						tp.Controls.Add(dsCtrl);
						dsCtrl.BringToFront();
					}
				}
				fw.ctrl = dsCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return dsCtrl;
			}

			// Unlike its neighbours, the vital-sign grid is still built under readOnly2, and there
			// it is collected into f.ctrlList.
			if (f.type.Equals(Field.FieldType.vitalSignGrid)) {    //30
                Callaren.VitalSignCtrl vsCtrl = new Callaren.VitalSignCtrl(fw, 0, true);
				vsCtrl.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					vsCtrl.editMode = true;
					vsCtrl.ReadOnly = true;
					vsCtrl.MouseDown += OnMouseDown;
					vsCtrl.GotFocus += OnGotFocus;
					vsCtrl.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(vsCtrl, tp, tabOrder, fp);
				}

				// Data is loaded before the control is added to ctrlList and sized.
				vsCtrl.setData(f.data);

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, vsCtrl);
				
                vsCtrl.Width = 800;
				vsCtrl.Height = 140;
				vsCtrl.Font = fp.LabelFont;
				vsCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					vsCtrl.ReadOnly = true;
				}

				vsCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(vsCtrl);
					else {
						tp.Controls.Add(vsCtrl);
						vsCtrl.BringToFront();
					}
				}
				fw.ctrl = vsCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return vsCtrl;
			}

			// The smoking-status grid returns null under readOnly2, like the procedure grid.
			if (f.type.Equals(Field.FieldType.smokingStatusGrid)) {  //31
                if (readOnly2)
                    return null;

                Callaren.SmokingStatusCtrl ssCtrl = new Callaren.SmokingStatusCtrl(fw, 0, true);
				ssCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					ssCtrl.editMode = true;
					ssCtrl.ReadOnly = true;
					ssCtrl.MouseDown += OnMouseDown;
					ssCtrl.GotFocus += OnGotFocus;
					ssCtrl.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(ssCtrl, tp, tabOrder, fp);
				}

				ssCtrl.setData(f.data);

				ssCtrl.Width = 800;
				ssCtrl.Height = 140;
				ssCtrl.Font = fp.LabelFont;
				ssCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					ssCtrl.ReadOnly = true;
				}

				ssCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(ssCtrl);
					else {
						tp.Controls.Add(ssCtrl);
						ssCtrl.BringToFront();
					}
				}
				fw.ctrl = ssCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return ssCtrl;
			}

			if (f.type.Equals(Field.FieldType.implantableDeviceGrid)) {   // 32
                if (readOnly2)
                    return null;

                // The implantable-device grid is built and filled like the procedure grid but is
                // not stored in the wrapper's ctrl.
                Callaren.ImplantableDeviceCtrl idCtrl = new Callaren.ImplantableDeviceCtrl(fw, 0, true);
				idCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					idCtrl.editMode = true;
					idCtrl.ReadOnly = true;
					idCtrl.MouseDown += OnMouseDown;
					idCtrl.GotFocus += OnGotFocus;
					idCtrl.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(idCtrl, tp, tabOrder, fp);
				}

				idCtrl.setData(f.data);

				idCtrl.Width = 800;
				idCtrl.Height = 140;
				idCtrl.Font = fp.LabelFont;
				idCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					idCtrl.ReadOnly = true;
				}

				idCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(idCtrl);
					else {
						tp.Controls.Add(idCtrl);
						idCtrl.BringToFront();
					}
				}

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return idCtrl;
			}

			if (f.type.Equals(Field.FieldType.deviceGrid)) {   // 35
                if (readOnly2)
                    return null;

                // The device grid is built like the procedure grid and is stored in the wrapper.
                Callaren.DeviceCtrl dCtrl = new Callaren.DeviceCtrl(fw, 0, true);
				dCtrl.Name = "mc_" + f.fid;

				if (Utilities.recPage_edit_mode) {
					dCtrl.editMode = true;
					dCtrl.ReadOnly = true;
					dCtrl.MouseDown += OnMouseDown;
					dCtrl.GotFocus += OnGotFocus;
					dCtrl.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(dCtrl, tp, tabOrder, fp);
				}

				dCtrl.setData(f.data);

				dCtrl.Width = 800;
				dCtrl.Height = 140;
				dCtrl.Font = fp.LabelFont;
				dCtrl.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (!readOnly) {
					dCtrl.ReadOnly = true;
				}

				dCtrl.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(dCtrl);
					else {
						tp.Controls.Add(dCtrl);
						dCtrl.BringToFront();
					}
				}
				fw.ctrl = dCtrl;

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return dCtrl;
			}

			if (f.type.Equals(Field.FieldType.chiefcomplaint)) { //21
                // The chief-complaint grid uses the layout width, and the layout height only when
                // non-zero, unlike the fixed-size grids above.
                Callaren.ChiefComplaintGridField ccgf = new Callaren.ChiefComplaintGridField(true);
				ccgf.Name = "mc_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					ccgf.ReadOnly = true;
					ccgf.MouseDown += OnMouseDown;
					ccgf.GotFocus += OnGotFocus;
					ccgf.KeyDown += moveItem;
					
                    FieldPage.addEditModeTextBox(ccgf, tp, tabOrder, fp);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, ccgf);

				ccgf.setData(f.data);

				ccgf.Width = fp.width;
				ccgf.Font = fp.LabelFont;
				ccgf.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				if (fp.height != 0)
					ccgf.Height = fp.height;

				if (!readOnly)
					ccgf.ReadOnly = true;

				ccgf.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(ccgf);
					else {
						tp.Controls.Add(ccgf);
						ccgf.BringToFront();
					}
				}

				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return ccgf;
			}

			if (f.type.Equals(Field.FieldType.planOfCare)) {   //22
				// The care plan receives readOnly2 at construction as well as through its ReadOnly
				// property below.
				Callaren.CarePlan cp1 = new Callaren.CarePlan(readOnly2, true);
				cp1.Name = "mc_" + f.fid;
				
				if (!readOnly2 && Utilities.recPage_edit_mode) {
					cp1.ReadOnly = true;
					
                    cp1.MouseDown += OnMouseDown;
					cp1.GotFocus += OnGotFocus;
					cp1.KeyDown += moveItem;

                    FieldPage.addEditModeTextBox(cp1, tp, tabOrder, fp);
				}
				
				// ReadOnly is reset to readOnly2 after the designer assignment above. The final
				// state is readOnly2, unless the false readOnly check below forces it on.
				cp1.ReadOnly = readOnly2;

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, cp1);

				cp1.setData(f.data);

				// The width is fixed at 865 px whatever the layout says.
				cp1.Width = 865;
				cp1.Font = fp.LabelFont;
				cp1.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				// The height is set to the constant, which is the size that should show up on the recPage.
				// Matches WYSIWYG.
				cp1.Height = 364;

				if (!readOnly)
					cp1.ReadOnly = true;

				cp1.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(cp1);
					else {
						tp.Controls.Add(cp1);
						cp1.BringToFront();
					}
				}

				if (f.default_page == -1)
					f.default_page = fp.page;

				return cp1;
			}

			// A picture-list field becomes a picture panel that acts as a container, named with
			// the "gb_" prefix like group boxes.
			if (f.type.Equals(Field.FieldType.picturelist)) {
                NORMETOPicPanel panel = new NORMETOPicPanel(0);
				panel.Name = "gb_" + f.fid;

				if (!readOnly2 && Utilities.recPage_edit_mode) {
					(panel as UserControl).BorderStyle = BorderStyle.FixedSingle;
					panel.MouseDown += OnMouseDown;
					panel.MouseDoubleClick += OnDoubleClick;
					panel.GotFocus += OnGotFocus;
					panel.KeyDown += moveItem;
					panel.MouseClick += groupBox_Edit_MouseClick;
                    FieldPage.setBackColor(panel, fp.LabelBackColor.ToArgb());
					// In the designer the panel is disabled after its handlers are attached, and
					// it has a single border so its bounds are visible.
					panel.Enabled = false;
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, panel);

				panel.Location = new System.Drawing.Point(fp.loc_x, fp.loc_y);

				// Zero width or height defaults to 100 px. The default is written back into fp, so
				// the layout itself changes.
				if (fp.width == 0)
					fp.width = 100;

				if (fp.height == 0)
					fp.height = 100;

				panel.Size = new Size(fp.width, fp.height);

				if (fp.IsLabelBackColorSet)
					panel.BackColor = fp.LabelBackColor;
				else
					panel.BackColor = System.Drawing.Color.LightBlue;     // Blue from WYSIWYG commands panel likely...

				panel.ForeColor = fp.LabelForeColor;

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(panel);
					else
						tp.Controls.Add(panel);
				}
				fw.ctrl = panel;
				// SendToBack keeps fields placed over the panel visible above it.
				panel.SendToBack();
				return panel;
			}

			// The generic path begins here: types not handled above get a caption label. In edit
			// mode (the editmode argument, not the static flag) the label shows the field id, for
			// example "Name (12)", and gets the designer handlers.
			if (!readOnly2 & editmode) {
				label = new CNILabel();

				label.MouseDown += OnMouseDown;
				label.MouseDoubleClick += OnDoubleClick;
				label.GotFocus += OnGotFocus;
				label.KeyDown += moveItem;
				label.Text = f.text + " (" + f.fid + ")";
				
                if (fp.IsLabelBackColorSet) {
				   FieldPage.setBackColor(label, fp.LabelBackColor.ToArgb());
				}
			}

			// Outside edit mode the label shows only the field's text.
			if (!editmode) {
				label = new CNILabel(false, false);
				label.Text = f.text;
			}
			
            // Label-only fields keep their default tab index; other fields give the caption the
            // same tab order as the entry control.
            if (!fieldType.Equals(Field.FieldType.label))
				label.TabIndex = tabOrder;
			label.AutoSize = true;
			label.Name = "lb_" + f.fid;
			label.Font = fp.LabelFont;

			if (fp.IsLabelBackColorSet) {
				label.BackColor = fp.LabelBackColor;
			}

			label.ForeColor = fp.LabelForeColor;

			label.Location = new Point(fp.loc_x, fp.loc_y);

			// The label goes onto the page or the per-page list before the entry control, so a
			// text box added after it stacks above.
			if (label != null & addControlToTp) {
				if (controlsToAdd != null)
					controlsToAdd[fp.page].Add(label);
				else
					tp.Controls.Add(label);
			}


			// A label field returns null after its caption has been placed; no entry control is
			// built.
			if (fieldType.Equals(Field.FieldType.label)) {
				return null;
			}

            // if its a code or a text box then show the contextual
			// from the database right after.
			TextBox tb = null;

			#region DOC_LOOKUPS, LANG, RACE, ETNC, TOBACCO, SOCIAL, ETC...
			// One-line text boxes and dropdowns share this branch. f9 is replaced by the
			// selectable items for this fid before the control is built.
			if (fieldType.Equals(Field.FieldType.textBox1line) || fieldType.Equals(Field.FieldType.dropdownlist)) {    // 1
				f9 = getF9sFromSelectableItemsARRATab(f.fid, f9);

				// Widths below 5 are raised to 5, for example 0 becomes 5, and the change is
				// written back into fp.
				if (fp.width < 5)
					fp.width = 5;

				// In the designer a dropdown is shown as a linkable text box too. Only outside the
				// designer does a dropdown become a CNIListBox.
				if ((fieldType == Field.FieldType.textBox1line) || Utilities.recPage_edit_mode) {
					tb = new CNILinkableTextBox(show_old || Utilities.recPage_edit_mode, fp.width, 20, tp, f9, bs);
				}
				else if (fieldType == Field.FieldType.dropdownlist) {
					// The list box's extra flags come from the "a" value read from f.data (or
					// forced on in the designer) and from readOnly2.
					tb = new CNIListBox(show_old || Utilities.recPage_edit_mode, fp.width, 20, tp, f9, bs, CNIcomponent.getBoolFromXML(f.data, "a") || Utilities.recPage_edit_mode, readOnly2);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);
				if (!readOnly2) {
					// For known field ids the control's Tag gets the matching array of selectable
					// items. Ids not listed leave Tag unset.
					switch (f.fid) {
						case (int)(MedComp.FID_PREFERRED_LANGUAGE) :
							tb.Tag = SelectableItem.getLanguageArr();
							break;
						case (int)(MedComp.FID_RACE) :
							tb.Tag = SelectableItem.getRaceDescSortedArr();
							break;
						case (int)(MedComp.FID_RACE_MORE_GRANULAR) :
							tb.Tag = SelectableItem.getMoreGranularRaceDescSortedArr();
							break;
						case (int)(MedComp.FID_ETHNICITY) :
							tb.Tag = SelectableItem.getEthnicityArr();
							break;
						case (int)(MedComp.FID_ETHNICITY_GRANULAR) :
							tb.Tag = SelectableItem.getMoreGranularEthnicityArr();
							break;
						case (int)(MedComp.FID_RETINAL_EXAM_TYPE) :
							tb.Tag = SelectableItem.getRetinalOrDilatedEyeExamDescSortedArr();
							break;
						case (int)(MedComp.FID_SEXUAL_ORIENTATION) :
							tb.Tag = SelectableItem.getSexOrientationDescSortedArr();
							break;
						case (int)(MedComp.FID_GENDER_IDENTITY) :
							tb.Tag = SelectableItem.getGenderIdentityDescSortedArr();
							break;
						case (int)(MedComp.FID_TOBACCO_USE_SCREENING) :
							tb.Tag = SelectableItem.getTobaccoUseScreeningDescSortedArr();
							break;
						case (int)(MedComp.FID_SMOKING_STATUS) :
							tb.Tag = SelectableItem.getSmokingStatusDescSortedArr();
							break;
						case (int)(MedComp.FID_RETINAL_OR_DILATED_EYE_EXAM_TYPE_AOA) :
							tb.Tag = SelectableItem.getRetinalOrDilatedEyeExamAoaDescSortedArr();
							break;
						case (int)(MedComp.FID_COUNSELING_NUTRITION_DD) :
							tb.Tag = SelectableItem.getNutritionCounselingDescSortedArr();
							break;
						case (int)(MedComp.FID_COUNSELING_PHYSICAL_ACTIVITY_DD) :
							tb.Tag = SelectableItem.getCounselingForPhysicalActivityDescSortedArr();
							break;
						case (int)(MedComp.FID_REFERRAL_TYPE) :
							tb.Tag = SelectableItem.getReferralTypeTextSortedArray();
							break;
						case (int)(MedComp.FID_CONSULTATION_REPORT_TYPE) :
							tb.Tag = SelectableItem.getConsultationReportTypeDescSortedArr();
							break;
						case (int)(MedComp.FID_TOBACCO_USE_CESSATION_COUNSELING) :
							tb.Tag = SelectableItem.getTobaccoUseCessationCounselingDescSortedArr();
							break;
						case (int)(MedComp.FID_TOBACCO_NON_USER) :
							tb.Tag = SelectableItem.getTobaccoNonUserDescSortedArr();
							break;
						// Two reason fields share the same medical-reason list, so both case
						// labels fall through to one assignment.
						case (int)(DBstandards.f_ReasonForNotPerformingMedicalReasonCode) :
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneExam):
							tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
							break;
						case (int)(MedComp.FID_TOBACCO_USER) :
							tb.Tag = SelectableItem.getTobaccoUserDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDone) :
							tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
							break;
						// Several field pairs, such as the retinopathy and macular-edema types and
						// their "communicated" variants, map to the same list getter.
						case (int)(MedComp.FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE) :
							tb.Tag = SelectableItem.getSeverityOfRetinopathyDescSortedArr();
							break;
						case (int)(MedComp.FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE_COMMUNICATED) :
							tb.Tag = SelectableItem.getSeverityOfRetinopathyDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneCde):
							tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
							break;
						case (int)(MedComp.FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE) :
							tb.Tag = SelectableItem.getMacularEdemaFindingsPresentDescSortedArr();
							break;
						case (int)(MedComp.FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE_COMMUNICATED) :
							tb.Tag = SelectableItem.getMacularEdemaFindingsPresentDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneCdeAoaAnnual) :
							tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
							break;
						case (int)(MedComp.FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE):
							tb.Tag = SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr();
							break;
						case (int)(MedComp.FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE_COMMUNICATED):
							tb.Tag = SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneCdeMedReconciliation):
							tb.Tag = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
							break;
                        case (int)(MedComp.FID_REASON_CURRENT_MEDICATIONS_NOT_DOCUMENTED):
							tb.Tag = SelectableItem.getMedicalOrOtherReasonNotDoneTextSortedArr();
							break;
						case (int)(MedComp.FID_REASON_CURRENT_MEDICATIONS_NOT_DOCUMENTED_AOA):
							tb.Tag = SelectableItem.getReasonCurrentMedicationsNotDocumentedAoaDescSortedArr();
							break;
						case (int)(MedComp.FID_RETINAL_OR_DILATED_EXAM_NEGATIVE_FINDING) :
							tb.Tag = SelectableItem.getNegativeFindingDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneExamOnly):
							tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalOrOtherReasonNotDoneMedReconcOnly):
							tb.Tag = SelectableItem.getMedicalReasonDescSortedArr();
							break;
						case (int)(DBstandards.f_PatientReasonRefusedUrlGiven) :
							tb.Tag = SelectableItem.getPatientReasonRefusedDescSortedArr();
							break;
						case (int)(DBstandards.f_MedicalReasonAndPatientDeclinedDilated):
							tb.Tag = SelectableItem.getMedicalReasonAndPatientDeclinedTextSortedArr();
							break;
						case (int)(DBstandards.f_MedicalReasonAndPatientDeclinedSmokingStatus):
							tb.Tag = SelectableItem.getMedicalReasonAndPatientDeclinedTextSortedArr();
							break;
						case (int)(MedComp.FID_FALLS_SCREENING):
							tb.Tag = SelectableItem.getFallsScreeningDescSortedArr();
							break;
						case (int)(MedComp.FID_DEPRESSION_SCREENING_RESULT):
							tb.Tag = SelectableItem.getPositiveAndNegativeDepressionScreeningTextSortedArr();
							break;
						case (int)(DBstandards.f_MedicalReasonAndPatientDeclinedReconcAndGen) :
							tb.Tag = SelectableItem.getMedicalReasonAndPatientDeclinedTextSortedArr();
							break;
					}
				}


			}
			else if (fieldType.Equals(Field.FieldType.textBox4line) || fieldType.Equals(Field.FieldType.textBoxCustom)) { // 2, 15
				// if its a multiline textbox set it to multiline
				if (fp.width < 5) {
					fp.width = 5;
				}
				// Four-line and custom text boxes default to 90 px high; a non-zero layout height
				// replaces that.
				int height = 90;
				if (fp.height != 0) {
					height = fp.height;
				}
				//multiline
				if (!Utilities.recPage_edit_mode) {
					// Outside the designer the first argument is show_old; in the designer it is
					// always true.
					tb = new CNILinkableTextBox(show_old, fp.width, height, tp, f9, bs);
				}
				else {
					tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, height, tp, f9, bs);
				}
				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

				// Multi-line boxes get a vertical scroll bar so longer text can be scrolled.
				tb.ScrollBars = ScrollBars.Vertical;
			}
			else if (fieldType.Equals(Field.FieldType.textBox2line)) { // 4
				// if its a narrative multiline textbox set it to multiline
				if (fp.width < 5) {
					fp.width = 5;
				}
				// Two-line narrative boxes default to 48 px high; a non-zero layout height
				// replaces that.
				int height = 48;
				if (fp.height != 0) {
					height = fp.height;
				}

				if (!Utilities.recPage_edit_mode) {
					tb = new CNILinkableTextBox(show_old, fp.width, height, tp, f9, bs);
				}
				else {
					tb = new CNILinkableTextBox(Utilities.recPage_edit_mode, fp.width, height, tp, f9, bs);
				}
				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

				tb.ScrollBars = ScrollBars.Vertical;
			}
			else if (fieldType.Equals(Field.FieldType.diagCode)) {   // 8
                // Only the diagnostic-code row selected by the field's link row is offered. For
                // example, link_row 2 with three rows picks diagc[2], while link_row 2 with two
                // rows gives an empty array.
                string[][] diagT1 = new string[0][];
				if (diagc != null && diagc.Length > f.link_row)
					diagT1 = new string[][] { diagc[f.link_row] };  // diagnostic type 1 (from diagnostic codes data)
				
				if (!Utilities.recPage_edit_mode) {
					tb = new CNILinkableTextBox(show_old,
					fp.width,
						20, tp, diagT1, bs);
				}
				else {
					tb = new CNILinkableTextBox(Utilities.recPage_edit_mode,
					fp.width,
						20, tp, diagT1, bs);
				}

				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);
				
				// don't allow multiselect!
				((CNILinkableTextBox)tb).MultiSelect = false;

				// Change and leave handlers are attached only when the caller supplies them.
				if (diag_changed != null) {
  
					tb.TextChanged += diag_changed;
				}
			
				if (diag_leave != null)
					tb.Leave += diag_leave;
				if (!readOnly2) {
					// Link row 0 is tagged "diagc" and every other row "diag", so handlers can
					// tell them apart by the sender's Tag.
					if (f.link_row == 0)
						tb.Tag = "diagc";
					else
						tb.Tag = "diag";

					if (diagEnter != null)
							tb.Enter += diagEnter;
					if (diagLeave != null)
							tb.Leave += diagLeave;
				}
			}
			else if (fieldType.Equals(Field.FieldType.billCode)) {   // 9
                string[][] billingT1 = new string[0][];
				// Billing codes are chosen by link row the same way: one row when it exists,
				// otherwise an empty array.
				if (billing != null && billing.Length > f.link_row)
					billingT1 = new string[][] { billing[f.link_row] };  // billing type 1 (from billing codes data)

				if (!Utilities.recPage_edit_mode) {
					tb = new CNILinkableTextBox(show_old,
					fp.width,
						20, tp, billingT1, bs);
				}
				else {
					tb = new CNILinkableTextBox(Utilities.recPage_edit_mode,
							fp.width,
						20, tp, billingT1, bs);
				}
				
				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

				// don't allow multiselect!
				((CNILinkableTextBox)tb).MultiSelect = false;
				
				// don't subscribe to the event if we are configuring the form
				if (bill_changed != null && f.link_row < 3) {
						// Only link rows 0, 1 and 2 get bill_changed. A field on row 3 or above
						// keeps its leave and enter handlers but raises no change event.
						tb.TextChanged += bill_changed;
					
				}
				
				if (bill_leave != null)
					tb.Leave += bill_leave;

				if (billEnter != null)
					tb.Enter += billEnter;

				// Every billing text box is tagged "bill" whatever its link row, unlike diagnosis
				// boxes.
				if (!readOnly2)
						tb.Tag = "bill";
				
			}
				// if it is a drug field
			else if (fieldType.Equals(Field.FieldType.drugrx)) { // 11
				// Drug fields are filled from drugF9s. Outside the designer the box is 20 px high;
				// in the designer it uses the layout height.
				if (!Utilities.recPage_edit_mode) {
                    tb = new CNILinkableTextBox(show_old,
					fp.width,
						20, tp, drugF9s, bs);
				}
				else {
                    tb = new CNILinkableTextBox(Utilities.recPage_edit_mode,
					fp.width,
						fp.height , tp, drugF9s, bs);
				}
				
				if (readOnly2)
                    ValneVo.Add(ref f.ctrlList, tb);

				((CNILinkableTextBox)tb).isDrugField = true;
			}
			#endregion DOC_LOOKUPS
			// Types that built no entry control return their caption label instead.
			if (tb == null)
				return label;
			else {
			

				// general code to set locations, fonts and ref numbers
				tb.ReadOnly = !readOnly;
				// The entry control sits at the text position and is named from fp's fid with the
				// "mc_" prefix.
				tb.Location = new System.Drawing.Point(fp.tb_loc_x, fp.tb_loc_y); ;
				tb.Name = "mc_" + fp.fid;
				// The text box and its caption share the same tab order value.
				tb.TabIndex = tabOrder;
				tb.Font = fp.TextFont;
				tb.ForeColor = fp.TextForeColor;

				// In edit mode the box is locked and shows its tab index and field id, for example
				// "7   (42)" for tab order 7 and fid 42.
				if (editmode) {
                    tb.KeyDown += moveItem;
					tb.MouseDown += OnMouseDown;
					tb.MouseDoubleClick += OnDoubleClick;
					tb.GotFocus += OnGotFocus;
					tb.ReadOnly = true;
					tb.Text = tb.TabIndex + "   (" + f.fid + ")";
					if (fp.IsTextBackColorSet) {
						FieldPage.setBackColor(tb, fp.TextBackColor.ToArgb());
					}
					else
						tb.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
					// A set label back color overrides the text back color with the system Control
					// color during editing; the text color step further down can still replace it.
					if (fp.IsLabelBackColorSet) {
						tb.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);

					}
					// An empty context menu replaces the text box's default editing menu while
					// designing.
					tb.ContextMenu = new ContextMenu();
				}

				if (addControlToTp) {
					if (controlsToAdd != null)
						controlsToAdd[fp.page].Add(tb);
					else
						tp.Controls.Add(tb);
				}

				// The text back color is applied after the control is added and after the
				// edit-mode colors, so when it is set it becomes the final color. Any exception
				// from the assignment is swallowed and the earlier color kept.
				if (fp.IsTextBackColorSet) {
					try {
						tb.BackColor = fp.TextBackColor;
					}
					catch (Exception) {
					}
				}

				// Storing the control in the wrapper lets lookups through either sorted list reach
				// the text box.
				fw.ctrl = tb;

				// The first page to host this field becomes its default page, as in the
				// special-type branches.
				if (f.default_page == -1) {
					f.default_page = fp.page;
				}

				return tb;
			}
		}
	}
}
