/*
 * Edits a stored letter template. A combo box lists the letters from admin, a grid maps text
 * patterns to field ids, and the scrolling panel4 holds the letter's positioned controls. Choosing
 * a letter loads three things from admin: its WizControl layout, its WizField list and an XML
 * string of control contents keyed by fid. redraw then fills the grid and displayPage rebuilds the
 * panel from them. Each layout control carries its fid as a string Tag, while the buttons and
 * editors placed beside list views and rich text boxes carry that control itself as Tag, and
 * moving, resizing, deleting and saving all rely on that split. Saving first pulls the grid back
 * into fields (save), then copies on-screen geometry into the layout (saveControl), sorts the
 * layout and writes name, fields, layout and XML before opening letterModule2.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using normeto.opti.utilities;

using normeto.libs;


namespace Insight3 {
    /// <summary>
    /// The constructor ends by calling Show, so building an instance is enough to display it;
    /// loading the chosen letter happens later, in the Load handler.
    /// </summary>
    public class letterModule_wiz : System.Windows.Forms.Form {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One layout record per control on panel4, paired with its on-screen control by fid;
        /// saveControl writes on-screen geometry back into these records.
        /// </summary>
        private List<WizControl> controlsOnPanel;
        private int current_mc;
        /// <summary>
        /// Installed font families, filled on the first rich text box drawn and reused by
        /// setRTBFamily to turn a name back into a FontFamily.
        /// </summary>
        private FontFamily[] ff;
        /// <summary>
        /// Pattern/fid pairs shown in the grid; save() rebuilds this list from the grid rows, so it
        /// is only current right after save().
        /// </summary>
        private List<WizField> fields;
        /// <summary>
        /// Last panel control that received focus; insertText pastes patterns into it.
        /// </summary>
        private System.Windows.Forms.Control focussed;
        private FieldStr[] fs;
        private Insurance[] ins;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabel19;
        /// <summary>
        /// List view that the latest list-view button acted on; addtoListView and assignFid2 run
        /// later, from a popup, and rely on it still pointing there.
        /// </summary>
        private ListView lv;

        private NORMETOAdmin admin;
        /// <summary>
        /// Position of the caller's letter in the sorted combo box; the Load handler selects it,
        /// and it stays 0 when no stored letter matches.
        /// </summary>
        private int loadindex = 0;
        /// <summary>
        /// Highest fid seen so far; each new control takes ++max_fid so its XML key differs from
        /// the loaded ones. Loading a letter only raises it.
        /// </summary>
        private int max_fid;
        private MedComp[] mc;
        private AuditLog_RecordAction.AddWrapper alAddWrapMc;
        /// <summary>
        /// Texts of panel4's children captured before Show Values, restored by child position when
        /// switching back.
        /// </summary>
        private string[] old_texts;
        private Patient p;
        private ColorDialog cd = new ColorDialog();
        /// <summary>
        /// Panel-relative point of the last mouse press on panel4; new controls are placed there.
        /// </summary>
        private System.Drawing.Point p2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Highest page index that already has an end-of-page label; displayPage resets it to -1.
        /// </summary>
        private int tot_page;

        private LinkLabel linkLabel2;

        /// <summary>
        /// Stored contents of the current letter, read per fid when controls are drawn and replaced
        /// wholesale by the two RTF import links.
        /// </summary>
        private string xml;
        private CheckBox chkDoNotPrintLogo;
        private CheckBox chkPrintInvoice;
        private GridField gridField1;
        Field[] medFieldArray;
        DataBean.MedRecSettings medRecSettings;

        /// <summary>
        /// Stores the inputs before InitializeComponent, fills the combo box and picks loadindex,
        /// then configures the grid columns and shows the form.
        /// </summary>
        public letterModule_wiz(NORMETOAdmin _admin, FieldStr[] _fs, string xml, MedComp[] _mc,
            Patient p,  LetterMod lm, int _current_mc, Field[] _medFieldArray, DataBean.MedRecSettings medRecSettings, AuditLog_RecordAction.AddWrapper alAddWrapMc) {

            medFieldArray = _medFieldArray;

            this.cd.AnyColor = true;
            this.cd.FullOpen = true;

            this.admin = _admin;
            this.fs = _fs;
            this.xml = xml;
            this.mc = _mc;
            this.p = p;
            this.current_mc = _current_mc;
            this.alAddWrapMc = alAddWrapMc;
            this.medRecSettings = medRecSettings;


            this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            this.textBox1.Text = lm.name;

            // Because comboBox1 is sorted, the search compares Items[i] rather than lms[i], so
            // loadindex is the letter's position after sorting.
            LetterMod[] lms = this.admin.getLetterMod();
            if (lms.Length != 0) {
                this.comboBox1.Items.AddRange(lms);
                for (int i = 0; i < lms.Length; i++) {
                    if (((LetterMod)(this.comboBox1.Items[i])).index == lm.index) {
                        this.loadindex = i;
                        break;
                    }
                }
            }
            else {
                // The placeholder is a plain string, so the selection handler and the save and
                // delete buttons all treat it as "no letter".
                this.comboBox1.Items.Add("No Letters in DataBase");
            }

            // Column order matters: gridField1_CellClick treats column 0 as Insert and column 3 as
            // Remove, while save reads Pattern and Field by name.
            List<serialDataGridViewColumn> serCollArr = new List<serialDataGridViewColumn>();
            serCollArr.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 75, "Insert", "Insert", (string)null));
            serCollArr.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 200, "Pattern", "Pattern", (string)null));
            serCollArr.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Field", "Field", FieldStr.getSelectableItemsFromField(fs), true));
            serCollArr.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 75, "Remove", "Remove", (string)null));
            this.gridField1.setData(serCollArr.ToArray());

            // Showing the form raises Load, whose selection change loads the letter into the grid
            // and the panel.
            this.Show();
        }

        /// <summary>
        /// The clicked button's Tag is its list view; the popup later calls addtoListView, which
        /// adds to this.lv.
        /// </summary>
        private void add_lv(object sender, System.EventArgs e) {
            Control c = (Control)sender;
            this.lv = (ListView)c.Tag;
            admin_pu.find_admin_pu(admin, "Symptom to Add", "Enter the Symptom Text:", false, new System.EventHandler(addtoListView), false);
        }

        private void addControlToPage(WizControl wc, bool focus) {
            // AutoScrollPosition.Y is zero or negative, so subtracting it turns a screen y into a
            // content y. Example: after displayPage sets tot_page to -1, a control at y 100 gives
            // 100/910 = 0 > -1, so page 0's end label is drawn.
            int pos = wc.y - panel4.AutoScrollPosition.Y;
            if (pos / 910 > tot_page) {
                this.tot_page = pos / 910;

                this.addPage(tot_page);
            }

            // Builds the actual Windows control for this layout record; the branches below add
            // companions by its concrete type.
            Control con = wc.getControl(true);
            // Right edge of the control; all companion buttons and editors are placed starting
            // here.
            int tmpX = con.Location.X + con.Width;

            // A list view gets five buttons stacked 23 px apart at its right edge, each tagged
            // with the list view so its handler and the move/delete code can find them.
            if (con is ListView) {
                Button b = new Button();
                b.Text = "Add Item";
                b.Tag = con;
                b.Click += new System.EventHandler(add_lv);

                b.Location = new System.Drawing.Point(tmpX, con.Location.Y);
                b.Width = 80;

                panel4.Controls.Add(b);

                b = new Button();
                b.Tag = con;
                b.Width = 80;

                b.Text = "Remove";
                b.Click += new System.EventHandler(remove_lv);

                b.Location = new System.Drawing.Point(tmpX, con.Location.Y + 23);

                panel4.Controls.Add(b);

                b = new Button();
                b.Tag = con;
                b.Width = 80;

                b.Text = "Up";
                b.Click += new System.EventHandler(moveUp_lv);

                b.Location = new System.Drawing.Point(tmpX, con.Location.Y + 46);

                panel4.Controls.Add(b);

                b = new Button();
                b.Tag = con;
                b.Width = 80;

                b.Text = "Down";
                b.Click += new System.EventHandler(moveDown_lv);

                b.Location = new System.Drawing.Point(tmpX, con.Location.Y + 69);

                panel4.Controls.Add(b);

                b = new Button();
                b.Tag = con;
                b.Width = 80;

                b.Text = "Assign FID";
                b.Click += new EventHandler(assignFid);

                b.Location = new System.Drawing.Point(tmpX, con.Location.Y + 92);

                panel4.Controls.Add(b);

                ((ListView)con).Columns[0].Width = ((ListView)con).Columns[0].Width - 30;
                ((ListView)con).Columns.Add("FID", 30);
                ((ListView)con).HideSelection = false;
                // The list view's items come from the XML entry under this control's fid.
                WizControl.setListViewText((ListView)con, CNIcomponent.getStrFromXML(xml, wc.fid.ToString()));
            }
            else if (con is RichTextBox) {
                // The B, I, U, colour and Table buttons all share setRTBFont, which tells them
                // apart by their Text; the colour button has empty Text on purpose.
                EventHandler eh = new System.EventHandler(setRTBFont);

                Button b = new Button();

                b.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                b.Location = new System.Drawing.Point(tmpX, con.Location.Y);
                b.Size = new System.Drawing.Size(26, 23);
                b.Text = "B";
                b.UseVisualStyleBackColor = true;
                b.Tag = con;
                b.Click += eh;
                this.panel4.Controls.Add(b);

                b = new Button();
                b.Font = new System.Drawing.Font("Castellar", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                b.Location = new System.Drawing.Point(tmpX+28, con.Location.Y);
                b.Size = new System.Drawing.Size(26, 23);
                b.Text = "I";
                b.UseVisualStyleBackColor = true;
                b.Tag = con;
                b.Click += eh;
                this.panel4.Controls.Add(b);

                b = new Button();
                b.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Underline , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                b.Location = new System.Drawing.Point(tmpX + 56, con.Location.Y);
                b.Size = new System.Drawing.Size(26, 23);
                b.Text = "U";

                b.UseVisualStyleBackColor = true;
                b.Tag = con;
                b.Click += eh;

                this.panel4.Controls.Add(b);

                // This button is given no Text; setRTBFont takes empty Text to mean "pick a
                // colour".
                b = new Button();

                b.BackColor = Color.Black;
                b.Location = new System.Drawing.Point(tmpX + 84, con.Location.Y);
                b.Size = new System.Drawing.Size(26, 23);

                b.UseVisualStyleBackColor = true;
                b.Tag = con;
                b.Click += eh;

                this.panel4.Controls.Add(b);

                NumericUpDown nu = new NumericUpDown();
                nu.DecimalPlaces = 1;
                nu.Location = new System.Drawing.Point(tmpX, con.Location.Y + 25);

                // The int[] decimal constructor gives a minimum of 1 here and a starting value of
                // 12 below.
                nu.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
                nu.Size = new System.Drawing.Size(50, 20);
                nu.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
                nu.Tag = con;
                nu.ValueChanged += new EventHandler(setRTBSize);
                this.panel4.Controls.Add(nu);

                ComboBox cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Tag = con;
                // Enumerating installed fonts is done once per form, on the first rich text box.
                if (ff == null) {
                    ff = System.Drawing.FontFamily.Families;
                }
                for (int i = 0; i < ff.Length; i++) {
                    cb.Items.Add(ff[i].Name);
                }

                // Setting Text on a drop-down list only selects a matching item; when no item is
                // named Arial, the first family is chosen instead.
                if (cb.Items.Count > 0) {
                    cb.Text = "Arial";
                    if (cb.SelectedIndex == -1 && cb.Items.Count > 0)
                        cb.SelectedIndex = 0;
                }
                
                cb.FormattingEnabled = true;

                cb.Location = new System.Drawing.Point(tmpX, con.Location.Y + 47);

                cb.Size = new System.Drawing.Size(172, 21);
                // The handler is attached after the initial selection, so choosing the default
                // family does not change the box's font.
                cb.SelectedIndexChanged += new System.EventHandler(setRTBFamily);

                this.panel4.Controls.Add(cb);

                
                Button butTable = new Button();
                butTable.Location = new System.Drawing.Point(tmpX, con.Location.Y + 68);
                butTable.Text = "Table";
                butTable.AutoSize = true;;
                butTable.Tag = con;
                butTable.Click += eh;

                this.panel4.Controls.Add(butTable);

                // Assigning text that is not valid RTF throws; the exception is swallowed, so such
                // a stored value is not loaded into the box.
                try {
                    ((RichTextBox)con).Rtf = CNIcomponent.getStrFromXML(xml, wc.fid.ToString());
                }
                catch (Exception) { }
            }
            else {
                con.Text = CNIcomponent.getStrFromXML(xml, wc.fid.ToString());
            }
            // The fid string Tag marks this as a layout control; companions carry the control
            // object instead, which is how getXML, saveControl and deleteControl tell them apart.
            con.Tag = wc.fid.ToString();
            con.GotFocus += new System.EventHandler(gotFocus);
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add("Delete Item", new EventHandler(deleteControl));
            if (con is RichTextBox) {
                // The clipboard is checked once, when the control is drawn, so Paste, Copy and Cut
                // appear only if it held RTF or text at that moment.
                IDataObject iData = Clipboard.GetDataObject();
                if (iData.GetDataPresent(DataFormats.Rtf) || iData.GetDataPresent(DataFormats.Text)) {
                    MenuItem mi = new MenuItem("Paste", new System.EventHandler(pasteRTB));
                    mi.Tag = con;
                    cm.MenuItems.Add(mi);

                    mi = new MenuItem("Copy", new System.EventHandler(copyRTB));
                    mi.Tag = con;
                    cm.MenuItems.Add(mi);

                    mi = new MenuItem("Cut", new System.EventHandler(cutRTB));
                    mi.Tag = con;
                    cm.MenuItems.Add(mi);
                }
            }
            con.ContextMenu = cm;
            // Ctrl+arrow moves and Shift+arrow resizes this control, see controlKeyDown.
            con.KeyDown += new System.Windows.Forms.KeyEventHandler(controlKeyDown);

            this.panel4.Controls.Add(con);
            if (focus) {
                con.Focus();
            }
        }

        /// <summary>
        /// Only wf's pattern and fid reach the grid, written into the Pattern and Field columns;
        /// save later turns that fid string back through getFID.
        /// </summary>
        private void addField(WizField wf, int y, int x, string text, int num, bool focus) {
            System.Data.DataRow dr = gridField1.getNewRow();
            dr["Pattern"] = wf.pattern;
            dr["Field"] = wf.fid.ToString();
            gridField1.addRow(dr);
        }

        /// <summary>
        /// The third WizControl argument picks the control kind: the menu's Header 1, 2 and 3 pass
        /// 1, 2 and 5, TextBox 3, Rich TextBox 6 and CheckBoxes 4. Each new control is placed at p2
        /// with a fresh fid.
        /// </summary>
        private void addHeader1(object sender, System.EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 1, p2.X, p2.Y, 200, 26, "New Text Here"));
        }

        private void addHeader2(object sender, EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 2, p2.X, p2.Y, 200, 26, "New Text Here"));
        }

        private void addHeader3(object sender, System.EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 5, p2.X, p2.Y, 200, 26, "New Text Here"));
        }

        private void addLV(object sender, EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 4, p2.X, p2.Y, 200, 200, "New Text Here"));
        }

        /// <summary>
        /// The record is added before drawing so saveControl and deleteControl can find it by fid.
        /// </summary>
        private void addNewControl(WizControl wc) {
            this.controlsOnPanel.Add(wc);
            this.addControlToPage(wc, true);
        }

        /// <summary>
        /// Page breaks sit every 910 px of panel content; for page 0 the label is at 910 - 15 =
        /// 895, shifted by AutoScrollPosition.Y so it lands correctly when the panel is scrolled.
        /// BringToFront keeps it drawn over controls.
        /// </summary>
        private void addPage(int page) {
            Label lab = new Label();
            lab.AutoSize = true;
            lab.Text = "__________________________________________________  End of Page " + (page + 1) + "   __________________________________________________";
            lab.Location = new Point(1, (page + 1) * 910 - 15 + this.panel4.AutoScrollPosition.Y);
            this.panel4.Controls.Add(lab);
            lab.BringToFront();
        }

        private void addRTF(object sender, System.EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 6, p2.X, p2.Y, 200, 200, "New Text Here"));
        }

        private void addTB(object sender, EventArgs e) {
            this.addNewControl(new WizControl(0, ++max_fid, 3, p2.X, p2.Y, 200, 200, "New Text Here"));
        }

        /// <summary>
        /// The sender sits inside the popup, whose Parent is the admin_pu holding the entered text.
        /// </summary>
        private void addtoListView(object sender, System.EventArgs e) {
            admin_pu pu = (admin_pu)((Control)sender).Parent;
            this.lv.Items.Add(new ListViewItem(pu.textBox1.Text));
            pu.Close();
        }

        /// <summary>
        /// The order of steps matters: save() must rebuild fields from the grid before they are
        /// written, and saveControl must copy geometry into the layout before reOrderWC sorts it.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e) {
            if (!(this.comboBox1.SelectedItem is LetterMod)) {
                MessageBox.Show("You must first create a Letter.", "No Letter Selected");
                return;
            }

            int lmid = ((LetterMod)this.comboBox1.SelectedItem).index;

            admin.savePostLetterLM(lmid, this.textBox1.Text);

            this.save();
            WizField[] wfs = null;
            if (this.fields.Count > 0) {
                wfs = this.fields.ToArray();
            }
            else {
                wfs = new WizField[0];
            }



            admin.savePostLetterWF(lmid, wfs);

            this.saveControl();

            // reOrderWC sorts controlsOnPanel in place, top to bottom then left to right.
            admin.savePostLetterWC(lmid, letterModule_wiz.reOrderWC(this.controlsOnPanel));

            // getXML reads the current panel controls, so it captures edits made since the letter
            // was loaded.
            admin.savePostLetterXML(lmid, this.getXML());

            new letterModule2(this.admin, this.fs, this.mc, this.p, lmid, this.current_mc, null, 0, this.medFieldArray, this.alAddWrapMc);
            this.Close();
        }

        /// <summary>
        /// Deletes the selected letter after confirmation, then removes it from the combo box and
        /// selects the first remaining item.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e) {
            object lm = this.comboBox1.SelectedItem;
            if ((lm is LetterMod) && System.Windows.Forms.DialogResult.Yes.Equals(System.Windows.Forms.MessageBox.Show("Are you sure you want to Delete this Letter?",
                "Delete Letter", MessageBoxButtons.YesNo))) {
                this.admin.deletePostLetter(((LetterMod)lm).index);
                if (this.comboBox1.Items.Count == 1) {
                    this.Close();
                }

                this.comboBox1.Items.Remove(lm);
                // Setting SelectedIndex raises SelectedIndexChanged, which loads that letter into
                // the panel.
                if (this.comboBox1.Items.Count > 0) this.comboBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// save() runs first so edits already in the grid are in fields before the new entry is
        /// appended at index num with fid "0".
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e) {
            this.save();
            int num = this.fields.Count;
            WizField wf = new WizField(num, "0", "Name Here");
            this.fields.Add(wf);
            this.addField(wf, ((num / 2) * 30) + 5, ((num % 2) * 370) + 2, "", num, true);
        }

        private void button4_Click(object sender, System.EventArgs e) {
            // Selecting the new letter raises SelectedIndexChanged, which loads its empty layout.
            LetterMod lm = this.admin.createLetterMod();
            this.comboBox1.Items.Add(lm);
            this.comboBox1.SelectedItem = lm;
        }

        private void button8_Click(object sender, System.EventArgs e) {
            MessageBox.Show( @"The input fields are in the following order:
 negative numbers [-1]:: Patient Fields 
 0 [0]:: Blank
 positive numbers [1] :: Fields on Medical Records
 negative number with an a [-1a] :: ARRA fields");
        }

        /// <summary>
        /// The panel is cleared on every change, so choosing the placeholder string leaves it
        /// empty. For a real letter the panel is hidden while layout, XML, the three option flags
        /// and the fields are loaded and redrawn.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.SuspendLayout();
            panel4.Controls.Clear();
            object lm = comboBox1.SelectedItem;
            if (lm is LetterMod) {
                panel4.Visible = false;
                int lmIndex = ((LetterMod)lm).index;
                textBox1.Text = ((LetterMod)lm).name;

                WizControl[] wcs = this.admin.getPostLetterWC(lmIndex);
                xml = this.admin.getPostLetterXML(lmIndex);
                // The three checkboxes are read from the same XML string that holds control
                // contents, under the LetterMod keys that getXML writes back.
                checkBox1.Checked = CNIcomponent.getBoolFromXML(xml, LetterMod.displayOne);
                chkDoNotPrintLogo.Checked = CNIcomponent.getBoolFromXML(xml, LetterMod.doNotPrintLogo);
                chkPrintInvoice.Checked = CNIcomponent.getBoolFromXML(xml, LetterMod.printHeader);

                WizField[] wfs = this.admin.getPostLetterWF(lmIndex);
                this.fields = new List<WizField>();
                for (int i = 0; i < wfs.Length; i++) {
                    this.fields.Add(wfs[i]);
                }

                this.controlsOnPanel = new List<WizControl>();
                for (int i = 0; i < wcs.Length; i++) {
                    if (wcs[i].fid > max_fid) {
                        max_fid = wcs[i].fid;
                    }
                    this.controlsOnPanel.Add(wcs[i]);
                }


                // redraw fills the grid from fields; displayPage builds panel4 from
                // controlsOnPanel and xml.
                redraw();

                displayPage();

                textBox1.Focus();

                panel4.ResumeLayout();
                panel4.Visible = true;
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Ctrl+arrow moves the control 2 px; a list view or rich text box moves together with
        /// every panel child tagged with it, so its buttons stay alongside.
        /// </summary>
        private void controlKeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                Control tmpC = (Control)sender;
                int tmpYpos = 0;
                int tmpXpos = 0;

                if (e.KeyCode.Equals(Keys.Left)) {
                    tmpXpos = -2;
                    e.Handled = true;
                }
                else if (e.KeyCode.Equals(Keys.Right)) {
                    tmpXpos = 2;
                    e.Handled = true;
                }
                else if (e.KeyCode.Equals(Keys.Up)) {
                    tmpYpos = -2;
                    e.Handled = true;
                }
                else if (e.KeyCode.Equals(Keys.Down)) {
                    tmpYpos = 2;

                    // The page check uses the position before this 2 px step, so a new end-of-page
                    // label appears once the control is already past the boundary.
                    int pos = tmpC.Location.Y - panel4.AutoScrollPosition.Y;
                    if (pos / 910 > tot_page) {
                        this.tot_page = pos / 910;

                        this.addPage(tot_page);
                    }


                    e.Handled = true;
                }
                if (e.Handled)
                    if ((tmpC is ListView) || (tmpC is RichTextBox) || (tmpC is NORMETORichTextBox)) {
                        for (int i = 0; i < panel4.Controls.Count; i++) {
                            object o = panel4.Controls[i].Tag;
                            if ((o != null && o.Equals(tmpC)) || tmpC == panel4.Controls[i]) {
                                Point p = panel4.Controls[i].Location;
                                panel4.Controls[i].Location = new Point(p.X + tmpXpos, p.Y + tmpYpos);
                            }
                        }
                    }
                    else
                        tmpC.Location = new Point(tmpC.Location.X + tmpXpos, tmpC.Location.Y + tmpYpos);
            }

            // Shift+Left/Right changes width by 2 px and shifts the companions by the same amount
            // so they stay at the right edge; Shift+Up/Down changes height. The key is marked
            // handled for any Shift press.
            if (e.Shift) {
                Control c = (Control)sender;

                int tmpX = 0;
                if (e.KeyCode.Equals(Keys.Left)) {
                    tmpX = -2;
                }
                else if (e.KeyCode.Equals(Keys.Right)) {
                    tmpX = 2;
                }
                else if (e.KeyCode.Equals(Keys.Up)) {
                    c.Height -= 2;
                }
                else if (e.KeyCode.Equals(Keys.Down)) {
                    c.Height += 2;
                }

                if (tmpX != 0) {
                    c.Width += tmpX;
                    if ((c is ListView) || (c is RichTextBox)) {
                        for (int i = 0; i < panel4.Controls.Count; i++) {
                            object o = panel4.Controls[i].Tag;
                            if (o != null && o.Equals(c)) {
                                Point p = panel4.Controls[i].Location;
                                panel4.Controls[i].Location = new Point(p.X + tmpX, p.Y);
                            }
                        }
                        // The first column follows the width change so the 30 px FID column keeps
                        // its size.
                        if (c is ListView) {
                            ColumnHeader ch = ((ListView)c).Columns[0];
                            ch.Width += tmpX;
                        }
                    }
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// The menu item's Tag is the rich text box it was created for.
        /// </summary>
        private void copyRTB(object sender, System.EventArgs e) {
            RichTextBox rtb = (RichTextBox)((MenuItem)sender).Tag;
            rtb.Copy();
        }

        private void cutRTB(object sender, System.EventArgs e) {
            RichTextBox rtb = (RichTextBox)((MenuItem)sender).Tag;
            rtb.Cut();
        }

        /// <summary>
        /// The context menu's SourceControl is the layout control right-clicked; its Tag gives the
        /// fid used to drop the matching layout record.
        /// </summary>
        private void deleteControl(object sender, System.EventArgs e) {
            Control Deletee = ((ContextMenu)((MenuItem)sender).Parent).SourceControl;
            int pos = int.Parse((string)Deletee.Tag);

            if ((Deletee is ListView) || (Deletee is RichTextBox)) {
                for (int i = 0; i < panel4.Controls.Count; i++) {
                    object o = panel4.Controls[i].Tag;
                    if (o != null && o.Equals(Deletee)) {
                        // The i-- after RemoveAt keeps the loop from skipping the child that
                        // slides into index i.
                        panel4.Controls.RemoveAt(i--);
                    }
                }
            }

            panel4.Controls.Remove(Deletee);
            for (int i = 0; i < controlsOnPanel.Count; i++) {
                if (controlsOnPanel[i].fid == pos) {
                    controlsOnPanel.RemoveAt(i--);
                    break;
                }
            }
        }

        /// <summary>
        /// tot_page starts at -1 so the first control drawn adds page 0's end label; rebuilding
        /// with focus off avoids jumping between controls.
        /// </summary>
        private void displayPage() {
            this.tot_page = -1;
            panel4.Controls.Clear();
            panel4.SuspendLayout();

            for (int i = 0; i < controlsOnPanel.Count; i++) {
                addControlToPage(controlsOnPanel[i], false);
            }
            panel4.ResumeLayout();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Insurances are fetched on first use and cached; id 0 or an id with no match yields null.
        /// </summary>
        private Insurance getInsurance(int insid) {
            if (insid != 0) {
                if (ins == null) {
                    ins = admin.getInsurances();
                }

                for (int i = 0; i < ins.Length; i++) {
                    if (insid == ins[i].insid) {
                        return ins[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the patient defaults once for both provider lookups, then resolves wf.fid against
        /// the patient, the employee of mc[0], up to six insurance plans, referral and primary care
        /// provider. alAddWrap is an out argument of three calls, so the caller receives the value
        /// set by the last one.
        /// </summary>
        private string getPatValue(WizField wf, DataBean.MedRecSettings medRecSettings, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            string[][] strs = admin.readPatientDefaults();
            return LinkedFields.getPatientValue(wf.fid, p, admin.getEmployee(mc[0].empid), mc, this.getInsurance(p.getInsuranceNameWithPlan(0)), this.getInsurance(p.getInsuranceNameWithPlan(1)), this.getInsurance(p.getInsuranceNameWithPlan(2)),
                LinkedFields.getProRefInfo(p.acctid, p.getReferral(), strs, true, out alAddWrap), admin, this.getInsurance(p.getInsuranceNameWithPlan(3)), this.getInsurance(p.getInsuranceNameWithPlan(4)), this.getInsurance(p.getInsuranceNameWithPlan(5)),
                LinkedFields.getProRefInfo(p.acctid, p.getValue(Patient.pfields.primaryCareDoc), strs, false, out alAddWrap),
                medFieldArray, GridField.getExportText, true, medRecSettings, null, out alAddWrap);
        }

        /// <summary>
        /// Only text boxes, list views and rich text boxes are written, each under its fid Tag, so
        /// labels and companion buttons are skipped. The three option flags are appended after
        /// them.
        /// </summary>
        private string getXML() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < panel4.Controls.Count; i++) {
                Control temp = panel4.Controls[i];
                if (temp is System.Windows.Forms.TextBox) {
                    sb.Append(CNIcomponent.makexml(temp.Text, (string)temp.Tag));
                }
                else if (temp is ListView) {
                    sb.Append(CNIcomponent.makexml(WizControl.getListViewXML((ListView)temp), (string)temp.Tag));
                }
                else if (temp is RichTextBox) {
                    sb.Append(CNIcomponent.makexml(((RichTextBox)temp).Rtf, (string)temp.Tag));
                }
            }
            sb.Append(CNIcomponent.makexml(this.checkBox1.Checked, LetterMod.displayOne));
            sb.Append(CNIcomponent.makexml(this.chkDoNotPrintLogo.Checked, LetterMod.doNotPrintLogo));
            sb.Append(CNIcomponent.makexml(this.chkPrintInvoice.Checked, LetterMod.printHeader));
            return sb.ToString();
        }

        /// <summary>
        /// Wired to every layout control's GotFocus, so focussed follows the user's last click into
        /// the panel.
        /// </summary>
        private void gotFocus(object sender, System.EventArgs e) {
            this.focussed = (Control)sender;
        }

        /// <summary>
        /// Builds and positions the form's fixed controls and wires the combo, grid, buttons,
        /// links, panel mouse-down and Load handlers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(letterModule_wiz));
            this.linkLabel19 = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.chkDoNotPrintLogo = new System.Windows.Forms.CheckBox();
            this.chkPrintInvoice = new System.Windows.Forms.CheckBox();
            this.gridField1 = new normeto.libs.GridField();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridField1)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabel19
            // 
            this.linkLabel19.Location = new System.Drawing.Point(480, 16);
            this.linkLabel19.Name = "linkLabel19";
            this.linkLabel19.Size = new System.Drawing.Size(72, 15);
            this.linkLabel19.TabIndex = 52;
            this.linkLabel19.TabStop = true;
            this.linkLabel19.Text = "Show Values";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.linkLabel19);
            this.panel3.Location = new System.Drawing.Point(0, 668);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(778, 40);
            this.panel3.TabIndex = 53;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "Shift + Direction > change Size";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 13);
            this.label1.TabIndex = 54;
            this.label1.Text = "Ctrl + Direction > change Location";
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.AutoScroll = true;
            this.panel4.BackColor = System.Drawing.Color.Gainsboro;
            this.panel4.Location = new System.Drawing.Point(0, 212);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(776, 388);
            this.panel4.TabIndex = 6;
            this.panel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel4_MouseDown);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(368, 8);
            this.textBox1.MaxLength = 200;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(272, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "textBox1";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(120, 24);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 24);
            this.button2.TabIndex = 2;
            this.button2.Text = "Delete Letter";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(8, 24);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = "Create New Letter";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(304, 608);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(160, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "Save Letter Template";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(288, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 60;
            this.label4.Text = "Letter Name";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(8, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(224, 21);
            this.comboBox1.Sorted = true;
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.Location = new System.Drawing.Point(0, 600);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(208, 16);
            this.label5.TabIndex = 62;
            this.label5.Text = "Ctrl and direction :> (change position)";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.Location = new System.Drawing.Point(0, 616);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(208, 16);
            this.label6.TabIndex = 63;
            this.label6.Text = "Shift and direction :> (change size)";
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox1.ForeColor = System.Drawing.Color.Navy;
            this.checkBox1.Location = new System.Drawing.Point(474, 604);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(266, 32);
            this.checkBox1.TabIndex = 64;
            this.checkBox1.Text = "Do not use previous medical record information (data from 1 day only)";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(655, 8);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 13);
            this.linkLabel1.TabIndex = 65;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Convert to RTF";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(365, 196);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(373, 13);
            this.label7.TabIndex = 66;
            this.label7.Text = "*Do not use field ids for Medication or Allergy, use patient codes (-168 -> -171)";
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(697, 53);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(18, 23);
            this.button8.TabIndex = 67;
            this.button8.Text = "?";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(655, 26);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(60, 13);
            this.linkLabel2.TabIndex = 68;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Import RTF";
            this.linkLabel2.Visible = false;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // chkDoNotPrintLogo
            // 
            this.chkDoNotPrintLogo.AutoSize = true;
            this.chkDoNotPrintLogo.Location = new System.Drawing.Point(386, 32);
            this.chkDoNotPrintLogo.Name = "chkDoNotPrintLogo";
            this.chkDoNotPrintLogo.Size = new System.Drawing.Size(102, 17);
            this.chkDoNotPrintLogo.TabIndex = 69;
            this.chkDoNotPrintLogo.Text = "do not print logo";
            this.chkDoNotPrintLogo.UseVisualStyleBackColor = true;
            // 
            // chkPrintInvoice
            // 
            this.chkPrintInvoice.AutoSize = true;
            this.chkPrintInvoice.Location = new System.Drawing.Point(494, 32);
            this.chkPrintInvoice.Name = "chkPrintInvoice";
            this.chkPrintInvoice.Size = new System.Drawing.Size(119, 17);
            this.chkPrintInvoice.TabIndex = 70;
            this.chkPrintInvoice.Text = "print invoice header";
            this.chkPrintInvoice.UseVisualStyleBackColor = true;
            // 
            // gridField1
            // 
            this.gridField1.AllowUserToOrderColumns = true;
            this.gridField1.AutoGenerateColumns = false;
            this.gridField1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridField1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridField1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridField1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridField1.GridColor = System.Drawing.Color.Navy;
            this.gridField1.Location = new System.Drawing.Point(82, 53);
            this.gridField1.MultiSelect = false;
            this.gridField1.Name = "gridField1";
            this.gridField1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridField1.RowHeadersVisible = false;
            this.gridField1.Size = new System.Drawing.Size(572, 140);
            this.gridField1.TabIndex = 71;
            this.gridField1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridField1_CellClick);
            // 
            // letterModule_wiz
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(778, 638);
            this.Controls.Add(this.gridField1);
            this.Controls.Add(this.chkDoNotPrintLogo);
            this.Controls.Add(this.chkPrintInvoice);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label7);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "letterModule_wiz";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Patient Letters";
            this.Load += new System.EventHandler(this.letterModule_wiz_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridField1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Inserts "&lt;pattern&gt;", the placeholder form that Show Values replaces, at the caret
        /// of the last focused control; failures are swallowed.
        /// </summary>
        private void insertText(string text) {
            if (this.focussed != null) {
                try {
                    if (this.focussed is System.Windows.Forms.TextBox) {
                        ((System.Windows.Forms.TextBox)this.focussed).Paste("<" + text + ">");
                    }
                    else if (this.focussed is System.Windows.Forms.RichTextBox) {
                        RichTextBox rtb = ((System.Windows.Forms.RichTextBox)this.focussed);
                        // Rich text boxes receive the placeholder through the clipboard, which
                        // replaces whatever the clipboard held.
                        Clipboard.SetText("<" + text + ">", TextDataFormat.Text);
                        rtb.Paste();
                        rtb.Focus();
                        rtb.ScrollToCaret();
                        // The panel is then scrolled so the caret's line, the box's y plus the
                        // caret's offset inside it, comes into view.
                        Point p = rtb.GetPositionFromCharIndex(rtb.SelectionStart);
                        ((rtb.Parent as Panel)).AutoScrollPosition = new Point(0, rtb.Location.Y + p.Y);
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// The combo box starts with no selection, so this assignment raises SelectedIndexChanged
        /// and loads the letter.
        /// </summary>
        private void letterModule_wiz_Load(object sender, System.EventArgs e) {
            comboBox1.SelectedIndex = loadindex;
        }

        /// <summary>
        /// Replaces the whole layout with a single rich text box of fid 1 built from panel4. xml is
        /// set before addNewControl because drawing reads the box's content from xml by fid.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            RichTextBox rtb = NORMETOAdmin.createRTF(this.panel4, null);
            panel4.Controls.Clear();
            this.controlsOnPanel.Clear();

            xml = CNIcomponent.makexml(rtb.Rtf, "1");
            this.addNewControl(new WizControl(0, 1, 6, rtb.Location.X, rtb.Location.Y, rtb.Width, rtb.Height, ""));
        }

        /// <summary>
        /// Toggles between editing and previewing. Show Values saves the grid, snapshots every
        /// panel child's Text, logs a view for each field's patient value and replaces that field's
        /// "&lt;pattern&gt;" in every child before disabling the form; Input Values restores the
        /// snapshot and re-enables it.
        /// </summary>
        private void linkLabel19_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            if (string.Equals(this.linkLabel19.Text, "Show Values")) {
                save();
                int num = this.panel4.Controls.Count;
                old_texts = new String[num];
                for (int i = 0; i < old_texts.Length; i++) {
                    old_texts[i] = this.panel4.Controls[i].Text;
                }

                // Settings are fetched once when none were passed in and kept for later previews.
                if (this.medRecSettings == null)
                    this.medRecSettings = DataBean.getMedRecSettings();

                for (int i = 0; i < this.fields.Count; i++) {
                    WizField wf = this.fields[i];
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    string s = this.getPatValue(wf, this.medRecSettings, out alAddWrap);
                    AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View);
                    for (int j = 0; j < this.panel4.Controls.Count; j++) {
                        Control c = this.panel4.Controls[j];
                        string ss = c.Text.Replace("<" + wf.pattern + ">", s);
                        c.Text = ss;
                    }
                }
                this.linkLabel19.Text = "Input Values";
                NORMETOAdmin.set_enableAll(this, false);
            }
            else {
                this.linkLabel19.Text = "Show Values";
                NORMETOAdmin.set_enableAll(this, true);
                for (int i = 0; i < old_texts.Length; i++) {
                    this.panel4.Controls[i].Text = this.old_texts[i];
                }
            }
        }

        /// <summary>
        /// Moves the selected item one place down; it is a no-op on the last item, and with no
        /// selection the index error is swallowed.
        /// </summary>
        private void moveDown_lv(object sender, System.EventArgs e) {
            try {
                Control c = (Control)sender;
                this.lv = (ListView)c.Tag;
                ListViewItem lvi = lv.SelectedItems[0];
                int tmp = lvi.Index;
                if (tmp != lv.Items.Count - 1) {
                    lv.Items.RemoveAt(tmp);
                    lv.Items.Insert(tmp + 1, lvi);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps the selected item in assignItem for assignFid2 and opens a popup prefilled with
        /// its current FID sub-item, or empty if it has none.
        /// </summary>
        private void assignFid(object sender, System.EventArgs e) {
            try {
                Control c = (Control)sender;
                this.lv = (ListView)c.Tag;
                this.assignItem = lv.SelectedItems[0];
                int tmp = assignItem.Index;
                string text = "";
                if (assignItem.SubItems.Count > 1)
                    text = assignItem.SubItems[1].Text;
                admin_pu.find_admin_pu(admin, "Enter the FID (must be a checkbox)", assignItem.SubItems[0].Text, false, new System.EventHandler(assignFid2), false, true, text);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Item whose FID the popup is editing; set by assignFid and read by assignFid2.
        /// </summary>
        private ListViewItem assignItem;
        /// <summary>
        /// Text that is not an integer keeps the popup open with a message; a number closes it and
        /// is stored as sub-item 1, which is created when missing.
        /// </summary>
        private void assignFid2(object sender, System.EventArgs e) {
            admin_pu pu = (admin_pu)((Control)sender).Parent;
            int i = 0;
            string s = pu.textBox1.Text;
            if (!int.TryParse(s, out i)) {
                pu.label1.Text = "Must be a number";
            }
            else {
                pu.Close();
                if (assignItem.SubItems.Count < 2)
                    assignItem.SubItems.Add(s);
                else
                    assignItem.SubItems[1].Text = s;
            }
        }

        /// <summary>
        /// Moves the selected item one place up; it is a no-op on the first item, and with no
        /// selection the index error is swallowed.
        /// </summary>
        private void moveUp_lv(object sender, System.EventArgs e) {
            try {
                Control c = (Control)sender;
                this.lv = (ListView)c.Tag;
                ListViewItem lvi = lv.SelectedItems[0];
                int tmp = lvi.Index;
                if (tmp != 0) {
                    lv.Items.RemoveAt(tmp);
                    lv.Items.Insert(tmp - 1, lvi);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// p2 is recorded on every press, so the add handlers place the new control where the
        /// right-click menu was opened.
        /// </summary>
        private void panel4_MouseDown(object sender, MouseEventArgs e) {
            this.p2 = panel4.PointToClient(MousePosition);
            if (e.Button.Equals(MouseButtons.Right)) {
                ContextMenu cm = new ContextMenu();
                cm.MenuItems.Add("Header 1 (Bold, Size 14, Center)", new EventHandler(addHeader1));
                cm.MenuItems.Add("Header 2 (Bold/Underline, Size 12)", new EventHandler(addHeader2));
                cm.MenuItems.Add("Header 3 (Underline, Size 10)", new EventHandler(addHeader3));
                cm.MenuItems.Add("TextBox (Multi-Line, Size 10)", new EventHandler(addTB));
                cm.MenuItems.Add("Rich TextBox", new EventHandler(addRTF));
                cm.MenuItems.Add("CheckBoxes", new EventHandler(addLV));

                cm.Show(this.panel4, p2);
            }
            else if (e.Button.Equals(MouseButtons.Left)) {
            }
        }

        /// <summary>
        /// RTF on the clipboard is pasted with formatting; otherwise text is pasted, with
        /// conversion allowed.
        /// </summary>
        private void pasteRTB(object sender, System.EventArgs e) {
            RichTextBox rtb = (RichTextBox)((MenuItem)sender).Tag;
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Rtf, false)) {
                rtb.SelectedRtf = iData.GetData(DataFormats.Rtf).ToString();
            }
            else if (iData.GetDataPresent(DataFormats.Text, true)) {
                rtb.SelectedText = iData.GetData(DataFormats.Text, true).ToString();
            }
        }

        /// <summary>
        /// Clears the grid and adds one row per entry in fields, in order.
        /// </summary>
        private void redraw() {
            gridField1.Clear();
            int y = 0;
            int x = 0;

            int count = this.fields.Count;
            for (int i = 0; i < count; i++) {
                y = (i / 2) * 30 + 5;
                x = (i % 2) * 370 + 2;
                string s = "";
                this.addField(fields[i], y, x, s, i, (i == count - 1));
            }
        }

        /// <summary>
        /// save() runs first so fields matches the grid before the entry at the index in the
        /// sender's Tag is removed and the grid redrawn.
        /// </summary>
        private void remove_Item(object sender, System.EventArgs e) {
            this.save();
            Control c = (Control)sender;
            this.fields.RemoveAt(int.Parse((string)c.Tag));
            this.panel4.Visible = false;
            this.redraw();
            this.panel4.Visible = true;
        }

        /// <summary>
        /// Removes the selected item; with no selection the index error is swallowed.
        /// </summary>
        private void remove_lv(object sender, System.EventArgs e) {
            try {
                Control c = (Control)sender;
                this.lv = (ListView)c.Tag;
                lv.Items.Remove(lv.SelectedItems[0]);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Exchange sort by y, then x, done in place, so the caller's list is reordered too.
        /// Example: (x50,y10), (x20,y10), (x0,y5) ends as (0,5), (20,10), (50,10).
        /// </summary>
        private static WizControl[] reOrderWC(List<WizControl> al) {
            for (int i = 0; i < al.Count; i++) {
                for (int j = (i + 1); j < al.Count; j++) {
                    if ((al[i].y > al[j].y) || ((al[i].y == al[j].y) &&
                        (al[i].x > al[j].x))) {
                        WizControl a = al[j];
                        al[j] = al[i];
                        al[i] = a;
                    }
                }
            }

            return al.ToArray();
        }

        /// <summary>
        /// Rebuilds fields from the grid rows. A Field cell holds a string when the row came from
        /// addField, or a SelectableItem when it was picked in the drop-down, whose Code is used.
        /// Each WizField takes its grid row index, so skipped rows leave gaps in those indexes.
        /// </summary>
        private void save() {
            List<WizField> tmp = new List<WizField>();
            for (int i = 0; i < this.gridField1.Rows.Count; i++) {
                string fid;
                // A row with no pattern (the grid's new row among them) is dropped before its
                // Field cell, which it may leave empty, is read.
                if (string.IsNullOrEmpty(gridField1.Rows[i].Cells["Pattern"].Value as string))
                    continue;
                if (gridField1.Rows[i].Cells["Field"].Value is string)
                    fid = getFID((string)gridField1.Rows[i].Cells["Field"].Value);
                else
                    fid = ((SelectableObject)((SelectableItem)gridField1.Rows[i].Cells["Field"].Value)).Code;
                string pattern = (string)gridField1.Rows[i].Cells["Pattern"].Value;

                if (!string.IsNullOrEmpty(pattern))
                    tmp.Add(new WizField(i, fid, pattern));
            }
            this.fields = tmp;
        }

        /// <summary>
        /// Keeps the text before the first dot: "12.x" gives "12", while "-3", having no dot, is
        /// returned whole.
        /// </summary>
        private string getFID(string val) {
            if (string.IsNullOrEmpty(val))
                return "";

            int index = val.IndexOf('.');
            if (index == -1)
                return val;
            else
                return val.Substring(0, index);
        }

        /// <summary>
        /// Copies size and position from each panel child with a string Tag to the layout record
        /// with that fid; companions, tagged with a control, are passed over.
        /// </summary>
        private void saveControl() {
            panel4.AutoScrollPosition = new Point(0);//need to reset the AutoScrollPosition or it will be off by the postion when this was last drawn
            for (int i = 0; i < panel4.Controls.Count; i++) {
                Control c = panel4.Controls[i];
                if (c.Tag is string) {
                    int f = int.Parse((string)c.Tag);
                    for (int j = 0; j < controlsOnPanel.Count; j++) {
                        WizControl wc = controlsOnPanel[j];
                        if (wc.fid == f) {
                            wc.height = c.Height;
                            wc.width = c.Width;
                            wc.x = c.Location.X;
                            wc.y = c.Location.Y;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the family of the selection while keeping its size and bold, italic and underline.
        /// A mixed selection has no SelectionFont, so the box's own font is used as the base; a
        /// name matching no family changes nothing.
        /// </summary>
        private void setRTBFamily(object sender, System.EventArgs e) {
            ComboBox cb = (ComboBox)sender;
            RichTextBox rtb = (RichTextBox)cb.Tag;
            string s = cb.Text;
            FontFamily temp = null;
            if (ff != null) {
                for (int i = 0; i < ff.Length; i++) {
                    if (string.Equals(s, ff[i].Name)) {
                        temp = ff[i];
                        break;
                    }
                }
                if (temp != null) {
                    Font f = rtb.SelectionFont;
                    if (f == null) {
                        f = rtb.Font;
                    }
                    FontStyle fs = System.Drawing.FontStyle.Regular;
                    if (f.Bold) {
                        fs = fs | System.Drawing.FontStyle.Bold;
                    }
                    if (f.Italic) {
                        fs = fs | System.Drawing.FontStyle.Italic;
                    }
                    if (f.Underline) {
                        fs = fs | System.Drawing.FontStyle.Underline;
                    }
                    rtb.SelectionFont = new Font(temp, f.Size, fs);
                }
            }
        }

        private void setRTBFont(object sender, System.EventArgs e) {
            Button b = (Button)sender;
            RichTextBox rtb = (RichTextBox)b.Tag;
            Font f = rtb.SelectionFont;
            if (f == null) {
                f = rtb.Font;
            }
            bool Bold = f.Bold;
            bool Underline = f.Underline;
            bool Italic = f.Italic;
            if (string.Equals(b.Text, "")) {
                if (!DialogResult.OK.Equals(this.cd.ShowDialog(this))) {
                    return;
                }
                b.BackColor = this.cd.Color;
                rtb.SelectionColor = this.cd.Color;
            }
            else if (string.Equals(b.Text, "B")) {
                Bold = !Bold;
            }
            else if (string.Equals(b.Text, "I")) {
                Italic = !Italic;
            }
            else if (string.Equals(b.Text, "U")) {
                Underline = !Underline;
            }
            else if ("Table".Equals(b.Text)) {
                Clipboard.Clear();
                StringBuilder sb = new StringBuilder();
                sb.Append(@"{\rtf \trowd\trgaph10\trpaddl10\trpaddr10\trpaddfl3\trpaddfr3")
                    .AppendLine(@"\cellx4000\cellx8000")
                    .AppendLine(@"\pard\intbl \cell \cell \row")
                    .Append(@"\pard")
                    .Append(@"\par}");

                Clipboard.SetText(sb.ToString(), TextDataFormat.Rtf);
                rtb.Paste();
                return;
            }

            FontStyle fs = System.Drawing.FontStyle.Regular;
            if (Bold) {
                fs = fs | System.Drawing.FontStyle.Bold;
            }
            if (Italic) {
                fs = fs | System.Drawing.FontStyle.Italic;
            }
            if (Underline) {
                fs = fs | System.Drawing.FontStyle.Underline;
            }
            // After a colour change this reapplies the unchanged style, so only the colour
            // actually changes.
            rtb.SelectionFont = new Font(f.FontFamily, f.Size, fs);
        }

        /// <summary>
        /// Applies the spinner's value as the selection's size, keeping its family and style; a
        /// mixed selection uses the box's font as the base.
        /// </summary>
        private void setRTBSize(object sender, System.EventArgs e) {
            NumericUpDown b = (NumericUpDown)sender;
            RichTextBox rtb = (RichTextBox)b.Tag;
            Font f = rtb.SelectionFont;
            if (f == null) {
                f = rtb.Font;
            }
            FontStyle fs = System.Drawing.FontStyle.Regular;
            if (f.Bold) {
                fs = fs | System.Drawing.FontStyle.Bold;
            }
            if (f.Italic) {
                fs = fs | System.Drawing.FontStyle.Italic;
            }
            if (f.Underline) {
                fs = fs | System.Drawing.FontStyle.Underline;
            }
            rtb.SelectionFont = new Font(f.FontFamily, decimal.ToSingle(b.Value), fs);
        }

        /// <summary>
        /// The designer hides this link. It replaces the layout with one rich text box of fid 1,
        /// the form's width minus 100 and 1000 px high, whose content is the chosen file's text
        /// stored in xml before drawing.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Open RTF, this will delete all other fields";
            ofd.DefaultExt = "rtf";

            DialogResult dr = ofd.ShowDialog();
            if (dr != DialogResult.OK)
                return;

            RichTextBox rtb = new RichTextBox();
            rtb.Location = new Point(0, 0);
            rtb.Width = this.Width - 100;
            rtb.Height = 1000;

            panel4.Controls.Clear();
            this.controlsOnPanel.Clear();

            xml = CNIcomponent.makexml(System.IO.File.ReadAllText(ofd.FileName), "1");
            this.addNewControl(new WizControl(0, 1, 6, rtb.Location.X, rtb.Location.Y, rtb.Width, rtb.Height, ""));
        }

        /// <summary>
        /// Column 0 inserts the row's pattern into the last focused control; column 3 removes the
        /// row, matching the column order set in the constructor.
        /// </summary>
        private void gridField1_CellClick(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 0)
                insertText(gridField1.Rows[e.RowIndex].Cells["Pattern"].Value.ToString());
            else if (e.ColumnIndex == 3) {
                gridField1.removeRow(e.RowIndex);
            }
        }
    }
}
