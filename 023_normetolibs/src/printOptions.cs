/*
 * A modal Windows Forms dialog that lets the user choose which print fields are visible, a font,
 * or both, depending on the options list it is given. The main constructor shows only the
 * requested group boxes, stacked from startCtrlPoint, fills them from the passed fields and font,
 * and then blocks in ShowDialog. When the form closes, the FormClosing handler copies checkbox
 * states back to each NORMETOField and replaces normetoFont with a newly built font, or with null
 * if the font input is incomplete. Callers therefore read results from those objects once
 * construction returns. Two static helpers load and store the label printer font as XML through
 * IniSettings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using normeto.opti.utilities;

namespace normeto.libs {
    public class printOptions : Form {
        public enum Options {
            Fields,
            Font,
        }
        /// <summary>
        /// Lists which group boxes to show, in display order; set once by the constructor.
        /// </summary>
        private List<Options> optionsList;
        /// <summary>
        /// Public so callers can read the result after the dialog closes; save replaces it.
        /// </summary>
        public NORMETOFont normetoFont;
        private List<NORMETOField> fieldList;
        private List<NORMETOFontFamily> fontFamilyWrapList;
        private List<NORMETOFontStyle> fontStyleWrapList;
        private NORMETOListView controlOptionsLV;
        private Button selectAllBtn;
        private ColumnHeader fieldNameColumn;
        private Button closeBtn;
        private NORMETOGroupBox fieldsGB;
        private NORMETOGroupBox fontGB;
        private NORMETOTextBox fontSizeTB;
        private Label normetoLabel3;
        private ComboBox fontStyleCmbBx;
        private Label normetoLabel2;
        private Label normetoLabel1;
        private ComboBox fontTypeCmbBx;

        /// <summary>
        /// Font-only dialog. On return normetoFont holds the chosen font, or null when any font
        /// part was left invalid.
        /// </summary>
        public printOptions(NORMETOFont normetoFont) : this(new List<Options>(new Options[] { Options.Font }), normetoFont, null) {}
        /// <summary>
        /// new Options[1] holds one default element, which is Options.Fields because Fields is the
        /// enum's first value. So this dialog shows only the field list.
        /// </summary>
        public printOptions(List<NORMETOField> fieldList) : this(new List<Options>(new Options[1]), null, fieldList) {}

        /// <summary>
        /// Blocks inside ShowDialog. Field visibility and normetoFont are written during
        /// FormClosing, before this returns.
        /// </summary>
        public printOptions(List<Options> optionsList, NORMETOFont normetoFont, List<NORMETOField> fieldList) {
            this.optionsList = optionsList;
            this.normetoFont = normetoFont;
            this.fieldList = fieldList;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            FormClosing += new FormClosingEventHandler(this_FormClosing);
            // If setUI rejects the options list, the closing handler is detached first. save then
            // never runs, the passed font and fields stay as they were, and ShowDialog is never
            // reached.
            if (!setUI()) {
                FormClosing -= new FormClosingEventHandler(this_FormClosing);
                Close();
                return;
            }
            // load must run after setUI and before ShowDialog so the controls are filled when the
            // dialog appears.
            load();
            ShowDialog();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The top-left point of the first visible group box, just below the Close button. Its Y is
        /// also the form's starting height in setUI.
        /// </summary>
        private static Point startCtrlPoint = new Point(12, 37);

        /// <summary>
        /// Reads the stored font XML and lets the user edit it in the font-only dialog. The result
        /// is written back only when the dialog left a non-null font and serialisation returned
        /// text; an incomplete choice keeps the stored value.
        /// </summary>
        public static void setLabelPrintingFont() {
            var fontXml = IniSettings.GetIniValue<string>(IniSettings.Settings.Label_Printer_Font, null, null);
            var normetoFont = NORMETOAdmin.XmlDeserializeFromString<NORMETOFont>(fontXml);
            var po = new printOptions(normetoFont);
            if (po.normetoFont != null) {
                fontXml = NORMETOAdmin.XmlSerializeToString(po.normetoFont);
                if (!string.IsNullOrEmpty(fontXml))
                    IniSettings.SetIniValue(IniSettings.Settings.Label_Printer_Font, fontXml, null, null, true);
            }
        }

        /// <summary>
        /// Falls back to Arial 10 in pixel units when NORMETOFont.getFont returns null for the
        /// stored XML.
        /// </summary>
        public static Font getLabelPrintingFont() {
            var fontXml = IniSettings.GetIniValue<string>(IniSettings.Settings.Label_Printer_Font, null, null);
            var normetoFont = NORMETOAdmin.XmlDeserializeFromString<NORMETOFont>(fontXml);
            var font = NORMETOFont.getFont(normetoFont);
            if (font == null) font = new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            return font;
        }

        /// <summary>
        /// Hides both group boxes, then shows and positions each one named in optionsList. Returns
        /// false only when ValneVo.NotNullOrEmpty rejects optionsList, which makes the constructor
        /// close the form.
        /// </summary>
        private bool setUI() {
            Size = new Size(Size.Width, startCtrlPoint.Y);
            fieldsGB.Visible = false;
            fontGB.Visible = false;
            if (!ValneVo.NotNullOrEmpty(optionsList))
                return false;
            var startPoint = startCtrlPoint;
            int change = 0;
            foreach (var option in optionsList) {
                GroupBox gBox = null;
                if (option.Equals(Options.Fields))
                    gBox = fieldsGB;
                else if (option.Equals(Options.Font))
                    gBox = fontGB;
                if (gBox != null) {
                    gBox.Visible = true;
                    gBox.Location = startPoint;
                    // Each shown box adds its height plus a 10-pixel gap to change. For a
                    // font-only dialog, change is 100 + 10 = 110, so the form height becomes 37 +
                    // 110 + 30 = 177.
                    change += gBox.Size.Height + 10;
                    startPoint = new Point(startPoint.X, startPoint.Y + change);
                }
            }
            Size = new Size(Size.Width, Size.Height + change + 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            return true;
        }

        private void load() {
            if (!ValneVo.NotNullOrEmpty(optionsList))
                return;
            if (optionsList.Contains(Options.Fields)) {
                controlOptionsLV.Items.Clear();
                if (!ValneVo.NotNullOrEmpty(fieldList)) return;
                foreach (var field in fieldList) {
                    if (field == null) continue;
                    // Fields without a name or without controls are left out of the list, so save
                    // never writes to them.
                    if (!ValneVo.NotNullOrEmpty(field.ctrlList) || string.IsNullOrEmpty(field.name)) continue;
                    var lvItem = new ListViewItem(new string[] { field.ToString() });
                    lvItem.Tag = field;
                    // Tag keeps the field so that save and the select-all logic can write back to
                    // it. Each box starts with the field's current visibility.
                    lvItem.Checked = field.visible;
                    controlOptionsLV.Items.Add(lvItem);
                }
                updateSelectAllBtn();
            }
            if (optionsList.Contains(Options.Font)) {
                fontFamilyWrapList = NORMETOFontFamily.getFontFamilyWrapperList();
                this.fontTypeCmbBx.Items.AddRange(fontFamilyWrapList.ToArray());
                fontStyleWrapList = NORMETOFontStyle.getFontStyleWrapperList();
                this.fontStyleCmbBx.Items.AddRange(fontStyleWrapList.ToArray());

                bool fontFamilySelected = false, fontStyleSelected = false, fontSizeSet = false;
                if (normetoFont != null) {
                    if (normetoFont.fontFamilyWrap != null && normetoFont.fontFamilyWrap.fontFamilyName != null
                        && ValneVo.NotNullOrEmpty(fontFamilyWrapList)) {
                        // A stored family or style is preselected only if the freshly built
                        // wrapper list contains it. Otherwise index 0 is selected, and the size
                        // defaults to 10 when the stored size is not above zero.
                        if (fontFamilyWrapList.Contains(normetoFont.fontFamilyWrap)) {
                            fontTypeCmbBx.SelectedItem = normetoFont.fontFamilyWrap;
                            fontFamilySelected = true;
                        }
                    }
                    if (normetoFont.fontStyleWrap != null && ValneVo.NotNullOrEmpty(fontStyleWrapList)) {
                        if (fontStyleWrapList.Contains(normetoFont.fontStyleWrap)) {
                            fontStyleCmbBx.SelectedItem = normetoFont.fontStyleWrap;
                            fontStyleSelected = true;
                        }
                    }
                    if (normetoFont.size > 0) {
                        fontSizeTB.Text = normetoFont.size.ToString();
                        fontSizeSet = true;
                    }
                }
                if (!fontFamilySelected)
                    fontTypeCmbBx.SelectedIndex = 0;
                if (!fontStyleSelected)
                    fontStyleCmbBx.SelectedIndex = 0;
                if (!fontSizeSet)
                    fontSizeTB.Text = 10.ToString();
            }
        }

        /// <summary>
        /// Copies checkbox states to the fields and validates the font. Any missing font part sets
        /// normetoFont to null and shows one warning listing every gap. The dialog still closes
        /// when this returns false.
        /// </summary>
        private bool save() {
            if (!ValneVo.NotNullOrEmpty(optionsList))
                return false;
            bool anyErrors = false;
            var message = new StringBuilder();
            if (optionsList.Contains(Options.Fields)) {
                if (controlOptionsLV.Items.Count > 0) {
                    for (int lvIdx = 0; lvIdx < controlOptionsLV.Items.Count; lvIdx++) {
                        if (controlOptionsLV.Items[lvIdx] == null) continue;
                        var item = controlOptionsLV.Items[lvIdx];
                        // Only items whose Tag is a NORMETOField are written back. These are the
                        // same field objects the caller passed in.
                        if (item.Tag != null && item.Tag is NORMETOField) {
                            var field = (NORMETOField)item.Tag;
                            field.visible = item.Checked;
                        }
                    }
                }
            }
            if (optionsList.Contains(Options.Font)) {
                bool anyError = false;
                NORMETOFontFamily fontFamilyWrap = null;
                NORMETOFontStyle fontStyleWrap = null;
                int size = 0;
                bool fontFamilySet = false, fontStyleSet = false, fontSizeSet = false;
                if (fontTypeCmbBx.SelectedItem != null) {
                    if (fontTypeCmbBx.SelectedItem is NORMETOFontFamily) {
                        fontFamilyWrap = (NORMETOFontFamily)fontTypeCmbBx.SelectedItem;
                        fontFamilySet = true;
                    }
                }
                if (fontStyleCmbBx.SelectedItem != null) {
                    if (fontStyleCmbBx.SelectedItem is NORMETOFontStyle) {
                        fontStyleWrap = (NORMETOFontStyle)fontStyleCmbBx.SelectedItem;
                        fontStyleSet = true;
                    }
                }
                // The size must parse as an int and be above zero; '0', '-3' and '12.5' all count
                // as not set.
                if(!String.IsNullOrEmpty(fontSizeTB.Text)) {
                    if (Int32.TryParse(fontSizeTB.Text, out size))
                        if (size > 0) fontSizeSet = true;
                }
                // A newline is added only before the second and later messages. For example, a
                // missing family and size give 'Font Family not set.' and 'Font Size not set.' on
                // two lines.
                if (!fontFamilySet) {
                    if (anyError) message.Append(Environment.NewLine);
                    message.Append("Font Family not set.");
                    anyError = true;
                }
                if (!fontStyleSet) {
                    if (anyError) message.Append(Environment.NewLine);
                    message.Append("Font Style not set.");
                    anyError = true;
                }
                if (!fontSizeSet) {
                    if (anyError) message.Append(Environment.NewLine);
                    message.Append("Font Size not set.");
                    anyError = true;
                }
                if (!anyError)
                    normetoFont = new NORMETOFont(fontFamilyWrap, fontStyleWrap, size);
                else normetoFont = null;
                // anyErrors gathers errors across sections; only the font section can set it.
                if (anyError && !anyErrors) anyErrors = true;
            }
            if (anyErrors) {
                MessageBox.Show(message.ToString(), "Warning");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The result of save is ignored, so the form closes even after the warning is shown.
        /// </summary>
        private void closing() {
            save();
        }

        /// <summary>
        /// Shows 'Deselect All' as soon as any field item is checked, and 'Select All' only when
        /// none are checked.
        /// </summary>
        private void updateSelectAllBtn() {
            if (controlOptionsLV.Items.Count < 1)
                return;
            for (int lvIdx = 0; lvIdx < controlOptionsLV.Items.Count; lvIdx++) {
                if (controlOptionsLV.Items[lvIdx] == null) continue;
                var item = controlOptionsLV.Items[lvIdx];
                if (item.Tag != null && item.Tag is NORMETOField) {
                    if (item.Checked) {
                        selectAllBtn.Text = "Deselect All";
                        return;
                    }
                }
            }
            selectAllBtn.Text = "Select All";
        }

        private void selectAllBtn_Click(object sender, EventArgs e) {
            if (controlOptionsLV.Items.Count < 1)
                return;
            // The button label decides the action: 'Select All' checks every field item, and any
            // other label unchecks them. Each change also raises ItemChecked, which refreshes the
            // label.
            var value = selectAllBtn.Text.Equals("Select All");
            for (int lvIdx = 0; lvIdx < controlOptionsLV.Items.Count; lvIdx++) {
                if (controlOptionsLV.Items[lvIdx] == null) continue;
                var item = controlOptionsLV.Items[lvIdx];
                if (item.Tag != null && item.Tag is NORMETOField)
                    item.Checked = value;
            }
            updateSelectAllBtn();
        }

        private void closeBtn_Click(object sender, EventArgs e) {
            Close();
        }

        private void controlOptionsLV_ItemChecked(object sender, ItemCheckedEventArgs e) {
            updateSelectAllBtn();
        }

        /// <summary>
        /// Runs on every close path, including the Close button, and never sets e.Cancel.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e) {
            closing();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Here fontGB sits below fieldsGB, but setUI moves whichever boxes are
        /// shown so they stack from startCtrlPoint.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(printOptions));
            this.closeBtn = new System.Windows.Forms.Button();
            this.fontGB = new NORMETOGroupBox();
            this.fontSizeTB = new NORMETOTextBox();
            this.normetoLabel3 = new System.Windows.Forms.Label();
            this.fontStyleCmbBx = new System.Windows.Forms.ComboBox();
            this.normetoLabel2 = new System.Windows.Forms.Label();
            this.normetoLabel1 = new System.Windows.Forms.Label();
            this.fontTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.fieldsGB = new NORMETOGroupBox();
            this.controlOptionsLV = new NORMETOListView();
            this.fieldNameColumn = new System.Windows.Forms.ColumnHeader();
            this.selectAllBtn = new System.Windows.Forms.Button();
            this.fontGB.SuspendLayout();
            this.fieldsGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(19, 8);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(57, 23);
            this.closeBtn.TabIndex = 3;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // fontGB
            // 
            this.fontGB.Controls.Add(this.fontSizeTB);
            this.fontGB.Controls.Add(this.normetoLabel3);
            this.fontGB.Controls.Add(this.fontStyleCmbBx);
            this.fontGB.Controls.Add(this.normetoLabel2);
            this.fontGB.Controls.Add(this.normetoLabel1);
            this.fontGB.Controls.Add(this.fontTypeCmbBx);
            this.fontGB.Location = new System.Drawing.Point(12, 425);
            this.fontGB.Name = "fontGB";
            this.fontGB.Size = new System.Drawing.Size(437, 100);
            this.fontGB.TabIndex = 5;
            this.fontGB.TabStop = false;
            this.fontGB.Text = "Font";
            // 
            // fontSizeTB
            // 
            this.fontSizeTB.Location = new System.Drawing.Point(46, 73);
            this.fontSizeTB.Name = "fontSizeTB";
            this.fontSizeTB.Size = new System.Drawing.Size(61, 20);
            this.fontSizeTB.TabIndex = 5;
            // 
            // normetoLabel3
            // 
            this.normetoLabel3.AutoSize = true;
            this.normetoLabel3.Location = new System.Drawing.Point(6, 49);
            this.normetoLabel3.Name = "normetoLabel3";
            this.normetoLabel3.Size = new System.Drawing.Size(33, 13);
            this.normetoLabel3.TabIndex = 4;
            this.normetoLabel3.Text = "Style:";
            // 
            // fontStyleCmbBx
            // 
            this.fontStyleCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontStyleCmbBx.FormattingEnabled = true;
            this.fontStyleCmbBx.Location = new System.Drawing.Point(46, 46);
            this.fontStyleCmbBx.Name = "fontStyleCmbBx";
            this.fontStyleCmbBx.Size = new System.Drawing.Size(228, 21);
            this.fontStyleCmbBx.TabIndex = 3;
            // 
            // normetoLabel2
            // 
            this.normetoLabel2.AutoSize = true;
            this.normetoLabel2.Location = new System.Drawing.Point(10, 76);
            this.normetoLabel2.Name = "normetoLabel2";
            this.normetoLabel2.Size = new System.Drawing.Size(30, 13);
            this.normetoLabel2.TabIndex = 2;
            this.normetoLabel2.Text = "Size:";
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new System.Drawing.Point(6, 22);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new System.Drawing.Size(34, 13);
            this.normetoLabel1.TabIndex = 1;
            this.normetoLabel1.Text = "Type:";
            // 
            // fontTypeCmbBx
            // 
            this.fontTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontTypeCmbBx.FormattingEnabled = true;
            this.fontTypeCmbBx.Location = new System.Drawing.Point(46, 19);
            this.fontTypeCmbBx.Name = "fontTypeCmbBx";
            this.fontTypeCmbBx.Size = new System.Drawing.Size(228, 21);
            this.fontTypeCmbBx.TabIndex = 0;
            // 
            // fieldsGB
            // 
            this.fieldsGB.Controls.Add(this.controlOptionsLV);
            this.fieldsGB.Controls.Add(this.selectAllBtn);
            this.fieldsGB.Location = new System.Drawing.Point(12, 37);
            this.fieldsGB.Name = "fieldsGB";
            this.fieldsGB.Size = new System.Drawing.Size(437, 381);
            this.fieldsGB.TabIndex = 4;
            this.fieldsGB.TabStop = false;
            this.fieldsGB.Text = "Print Fields";
            // 
            // controlOptionsLV
            // 
            this.controlOptionsLV.CheckBoxes = true;
            this.controlOptionsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fieldNameColumn});
            this.controlOptionsLV.Location = new System.Drawing.Point(7, 42);
            this.controlOptionsLV.Name = "controlOptionsLV";
            this.controlOptionsLV.Size = new System.Drawing.Size(423, 331);
            this.controlOptionsLV.TabIndex = 0;
            this.controlOptionsLV.UseCompatibleStateImageBehavior = false;
            this.controlOptionsLV.View = System.Windows.Forms.View.Details;
            this.controlOptionsLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.controlOptionsLV_ItemChecked);
            // 
            // fieldNameColumn
            // 
            this.fieldNameColumn.Text = "Field Name";
            this.fieldNameColumn.Width = 418;
            // 
            // selectAllBtn
            // 
            this.selectAllBtn.BackColor = System.Drawing.Color.Navy;
            this.selectAllBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectAllBtn.ForeColor = System.Drawing.Color.White;
            this.selectAllBtn.Location = new System.Drawing.Point(7, 13);
            this.selectAllBtn.Name = "selectAllBtn";
            this.selectAllBtn.Size = new System.Drawing.Size(100, 23);
            this.selectAllBtn.TabIndex = 1;
            this.selectAllBtn.Text = "Select All";
            this.selectAllBtn.UseVisualStyleBackColor = false;
            this.selectAllBtn.Click += new System.EventHandler(this.selectAllBtn_Click);
            // 
            // printOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 532);
            this.Controls.Add(this.fontGB);
            this.Controls.Add(this.fieldsGB);
            this.Controls.Add(this.closeBtn);
            this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
            this.Name = "printOptions";
            this.Text = "Print Options";
            this.fontGB.ResumeLayout(false);
            this.fontGB.PerformLayout();
            this.fieldsGB.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
