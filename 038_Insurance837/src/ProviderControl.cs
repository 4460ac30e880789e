/*
 * Edits an InsProvider in a Windows Forms user control, covering name, address, taxonomy code,
 * signature flag, provider type, and a list of reference identifiers that each pair a qualifier
 * code with text. The Value setter copies the held provider into the controls through
 * ProviderControl_Load. The Value getter writes the controls back into that same object and
 * returns it. While editing, reference identifiers live in reflist; the qualifier combo, text box,
 * list box and Remove button all read and change reflist, and each change redraws the list box
 * through loadRefText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace Insurance837
{
    public class ProviderControl : UserControl
    {
        /// <summary>
        /// Provider being edited; the Value getter changes and returns this same instance rather
        /// than building a new one.
        /// </summary>
        private InsProvider s;
        private TextBox textBoxProvAddCity;
        private TextBox textBoxProvAddSt;
        private TextBox textBoxProvAddZip;
        private TextBox textBoxProvAdd2;
        private TextBox textBoxProvAdd1;
        private GroupBox groupBox4;
        private ComboBox comboBoxClaimRef;
        private TextBox textBoxClaimRef;
        private ListBox listBoxReferenceIDs;
        private Button buttonRefDelete;
        private TextBox textBoxPtNmSuf;
        private TextBox textBoxPtNmLast;
        private TextBox textBoxPtNmMI;
        private TextBox textBoxPtNmFirst;
        private TextBox textBoxPtNmPre;
        private TextBox textBoxProvTaxonomy;
        private ToolTip toolTip1;
        private CheckBox checkBoxSubSig;
        private ComboBox comboBoxProvType;
        /// <summary>
        /// Qualifier choices for the reference combo, headed by a placeholder whose code is the
        /// literal "null" and whose text is empty; used to translate between qualifier codes and
        /// display text.
        /// </summary>
        private List<SelectableItem> idqualifiers = new List<SelectableItem>();
        /// <summary>
        /// Working set of reference identifiers as (qualifier code, identifier text) pairs; it
        /// reaches the provider only when the Value getter is read.
        /// </summary>
        private List<SelectableItem> reflist = new List<SelectableItem>();
        private IContainer components = null;

        public ProviderControl()
        {
            InitializeComponent();
            // Placeholder goes first so buttonRefDelete_Click can reset the combo to it by the
            // code "null".
            idqualifiers.Add(new SelectableItem("null", string.Empty));
            idqualifiers.AddRange(normeto.libs.Ins837.providerqualifierItems);
            comboBoxClaimRef.Items.AddRange(idqualifiers.ToArray());
            comboBoxProvType.Items.AddRange(Ins837.providertypeItems);
        }

        public ProviderControl(InsProvider s) : this()
        {
            this.s = s;
        }

        /// <summary>
        /// Fills the controls from s, or creates an empty provider when none is held; the Value
        /// setter calls it with null arguments. An exception such as a null Name or Address is
        /// logged and leaves the remaining controls unfilled.
        /// </summary>
        public void ProviderControl_Load(object sender, EventArgs e)
        {
            if (s == null) { s = new InsProvider(); }
            else
            {
                try
                {
                    textBoxPtNmPre.Text = s.Name.Prefix;
                    textBoxPtNmFirst.Text = s.Name.First;
                    textBoxPtNmMI.Text = s.Name.Middle;
                    textBoxPtNmLast.Text = s.Name.Last;
                    textBoxPtNmSuf.Text = s.Name.Suffix;
                    textBoxProvAdd1.Text = s.Address.Street1;
                    textBoxProvAdd2.Text = s.Address.Street2;
                    textBoxProvAddCity.Text = s.Address.City;
                    textBoxProvAddSt.Text = s.Address.State;
                    textBoxProvAddZip.Text = s.Address.Zip;
                    checkBoxSubSig.Checked = s.SigOnFile;
                    textBoxProvTaxonomy.Text = s.TaxonomyCode;
                    SelectableItem.setCode(comboBoxProvType, s.Type);
                    // Cleared first so that loading another provider replaces the earlier
                    // references instead of appending to them.
                    reflist.Clear();
                    foreach(SelectableItem si in s.References)
                        reflist.Add(si);
                    loadRefText(reflist);
                }
                catch (Exception ex) { Logger.WriteError(ex); }
            }
        }

        public InsProvider Value { get
            {
                if (s == null) s = new InsProvider();
                s.Name.Prefix = textBoxPtNmPre.Text;
                s.Name.First = textBoxPtNmFirst.Text;
                s.Name.Middle = textBoxPtNmMI.Text;
                s.Name.Last = textBoxPtNmLast.Text;
                s.Name.Suffix = textBoxPtNmSuf.Text;
                s.Address.Street1 = textBoxProvAdd1.Text;
                s.Address.Street2 = textBoxProvAdd2.Text;
                s.Address.City = textBoxProvAddCity.Text;
                s.Address.State = textBoxProvAddSt.Text;
                s.Address.Zip = textBoxProvAddZip.Text;
                s.SigOnFile = checkBoxSubSig.Checked;
                s.TaxonomyCode = textBoxProvTaxonomy.Text;
                s.Type = SelectableItem.getCode(comboBoxProvType);
                // References are replaced wholesale by an array built from reflist.
                if (reflist != null)
                    s.References = reflist.ToArray();
                return s;
            }
            set
            {
                s = value;
                ProviderControl_Load(null, null);
            }
        }

        private void comboBoxClaimRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler can fire while the control is being torn down; touching child controls
            // then is skipped.
            if (this.IsDisposed || this.Disposing)
                return;
            string val = SelectableItem.getCode(comboBoxClaimRef);
            bool found = false;
            if (reflist.NotNullOrEmpty())
                foreach (SelectableItem item in reflist)
                    if (item.Code != null && item.Code.Equals(val))
                    {
                        // Setting the text raises textBoxClaimRef_TextChanged, which finds this
                        // same entry, writes the same text back and redraws the list.
                        textBoxClaimRef.Text = item.Text;
                        found = true;
                        break;
                    }
            if (!found)
            {
                // Empty text makes textBoxClaimRef_TextChanged return at once, so clearing here
                // adds no entry.
                textBoxClaimRef.Text = string.Empty;
                loadRefText(reflist);
            }
        }

        /// <summary>
        /// Saves each edit straight into reflist under the selected qualifier. Typing "A" then "B"
        /// adds an entry "A" on the first keystroke and updates it to "AB" on the second. Empty
        /// text and the literal "null" are ignored, so the entry keeps its last non-empty text.
        /// </summary>
        private void textBoxClaimRef_TextChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing || string.IsNullOrEmpty(((TextBox)sender).Text)
                || "null".Equals(((TextBox)sender).Text))
                return;
            string val = SelectableItem.getCode(comboBoxClaimRef);
            if (reflist.NotNullOrEmpty())
                foreach (SelectableItem item in reflist)
                    if (item.Code != null && item.Code.Equals(val))
                    {
                        item.Text = textBoxClaimRef.Text;
                        loadRefText(reflist);
                        return;
                    }
            reflist.Add(new SelectableItem(val, textBoxClaimRef.Text));
            loadRefText(reflist);
        }

        /// <summary>
        /// Rebuilds the list box with one line per entry in the form "text: qualifier display
        /// text". The selection handler is detached while the data source is swapped so rebinding
        /// pushes no selection into the combo. A previous index past the new end becomes -1,
        /// meaning no selection.
        /// </summary>
        private void loadRefText(List<SelectableItem> refs)
        {
            List<string> tmps = new List<string>();
            if (refs.NotNullOrEmpty())
                foreach (SelectableItem item in refs)
                    if (item != null)
                        tmps.Add(item.Text + ": " + SelectableObject.ToString(idqualifiers.ToArray(), item.Code));
            int index = listBoxReferenceIDs.SelectedIndex;
            listBoxReferenceIDs.SelectedIndexChanged -= listBoxReferenceIDs_SelectedIndexChanged;
            listBoxReferenceIDs.DataSource = tmps;
            if (index > listBoxReferenceIDs.Items.Count - 1) index = -1;
            listBoxReferenceIDs.SelectedIndex = index;
            listBoxReferenceIDs.SelectedIndexChanged += listBoxReferenceIDs_SelectedIndexChanged;
            listBoxReferenceIDs.Invalidate();
        }

        private void listBoxReferenceIDs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxReferenceIDs.SelectedItem == null) return;
            // Recovers the qualifier by taking the part after ": " and mapping its text back to a
            // code; for "12345: X", qual is "X". Selecting that code then shows the entry's text
            // through comboBoxClaimRef_SelectedIndexChanged.
            string[] str = listBoxReferenceIDs.SelectedItem.ToString().Split(new string[] { ": " }, StringSplitOptions.None);
            if (str.Length < 2) return;
            string qual = str[1];
            string code = SelectableItem.getCode(idqualifiers.ToArray(), qual);
            SelectableItem.setCode(comboBoxClaimRef, code);
        }

        private void buttonRefDelete_Click(object sender, EventArgs e)
        {
            // Entries are collected first and removed after the loop, because removing from
            // reflist while enumerating it would throw.
            List<SelectableItem> toDelete = new List<SelectableItem>();
            if (reflist.NotNullOrEmpty())
            {
                foreach(SelectableItem s in reflist)
                {
                    // Drops entries with no code, or with a qualifier other than the placeholder
                    // but empty text; the else branch drops the entry for the qualifier selected
                    // in the combo.
                    if (string.IsNullOrEmpty(s.Code) || 
                        (!"null".Equals(s.Code) && string.IsNullOrEmpty(s.Text)))
                    {
                        toDelete.Add(s);
                    }
                    else if (comboBoxClaimRef.SelectedItem != null && (comboBoxClaimRef.SelectedItem is SelectableItem)
                        && s.Code != null && s.Code.Equals(((SelectableItem)comboBoxClaimRef.SelectedItem).Code))
                        toDelete.Add(s);
                }
            }
            if (toDelete.NotNullOrEmpty())
            {
                foreach (SelectableItem itm in toDelete) reflist.Remove(itm);
            }
            // Returns the combo to the placeholder qualifier before the list is redrawn.
            SelectableItem.setCode(comboBoxClaimRef, "null");
            loadRefText(reflist);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions the child controls and wires the handlers that connect the
        /// qualifier combo, text box, list box and Remove button to reflist.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxProvAddCity = new TextBox();
            this.textBoxProvAddSt = new TextBox();
            this.textBoxProvAddZip = new TextBox();
            this.textBoxProvAdd2 = new TextBox();
            this.textBoxProvAdd1 = new TextBox();
            this.groupBox4 = new GroupBox();
            this.comboBoxClaimRef = new ComboBox();
            this.textBoxClaimRef = new TextBox();
            this.listBoxReferenceIDs = new ListBox();
            this.buttonRefDelete = new Button();
            this.textBoxPtNmSuf = new TextBox();
            this.textBoxPtNmLast = new TextBox();
            this.textBoxPtNmMI = new TextBox();
            this.textBoxPtNmFirst = new TextBox();
            this.textBoxPtNmPre = new TextBox();
            this.textBoxProvTaxonomy = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.checkBoxSubSig = new CheckBox();
            this.comboBoxProvType = new ComboBox();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxProvAddCity
            // 
            this.textBoxProvAddCity.Location = new System.Drawing.Point(4, 97);
            this.textBoxProvAddCity.Margin = new Padding(2);
            this.textBoxProvAddCity.Name = "textBoxProvAddCity";
            this.textBoxProvAddCity.Size = new System.Drawing.Size(117, 20);
            this.textBoxProvAddCity.TabIndex = 9;
            // 
            // textBoxProvAddSt
            // 
            this.textBoxProvAddSt.Location = new System.Drawing.Point(125, 97);
            this.textBoxProvAddSt.Margin = new Padding(2);
            this.textBoxProvAddSt.Name = "textBoxProvAddSt";
            this.textBoxProvAddSt.Size = new System.Drawing.Size(27, 20);
            this.textBoxProvAddSt.TabIndex = 10;
            // 
            // textBoxProvAddZip
            // 
            this.textBoxProvAddZip.Location = new System.Drawing.Point(156, 97);
            this.textBoxProvAddZip.Margin = new Padding(2);
            this.textBoxProvAddZip.Name = "textBoxProvAddZip";
            this.textBoxProvAddZip.Size = new System.Drawing.Size(62, 20);
            this.textBoxProvAddZip.TabIndex = 11;
            // 
            // textBoxProvAdd2
            // 
            this.textBoxProvAdd2.Location = new System.Drawing.Point(4, 75);
            this.textBoxProvAdd2.Margin = new Padding(2);
            this.textBoxProvAdd2.Name = "textBoxProvAdd2";
            this.textBoxProvAdd2.Size = new System.Drawing.Size(214, 20);
            this.textBoxProvAdd2.TabIndex = 8;
            // 
            // textBoxProvAdd1
            // 
            this.textBoxProvAdd1.Location = new System.Drawing.Point(4, 52);
            this.textBoxProvAdd1.Margin = new Padding(2);
            this.textBoxProvAdd1.Name = "textBoxProvAdd1";
            this.textBoxProvAdd1.Size = new System.Drawing.Size(214, 20);
            this.textBoxProvAdd1.TabIndex = 7;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBoxClaimRef);
            this.groupBox4.Controls.Add(this.textBoxClaimRef);
            this.groupBox4.Controls.Add(this.listBoxReferenceIDs);
            this.groupBox4.Controls.Add(this.buttonRefDelete);
            this.groupBox4.Location = new System.Drawing.Point(4, 122);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(219, 106);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Identifiers";
            // 
            // comboBoxClaimRef
            // 
            this.comboBoxClaimRef.DropDownWidth = 600;
            this.comboBoxClaimRef.FormattingEnabled = true;
            this.comboBoxClaimRef.Location = new System.Drawing.Point(6, 19);
            this.comboBoxClaimRef.Margin = new Padding(3, 3, 1, 3);
            this.comboBoxClaimRef.Name = "comboBoxClaimRef";
            this.comboBoxClaimRef.Size = new System.Drawing.Size(83, 21);
            this.comboBoxClaimRef.TabIndex = 20;
            this.comboBoxClaimRef.SelectedIndexChanged += new EventHandler(this.comboBoxClaimRef_SelectedIndexChanged);
            // 
            // textBoxClaimRef
            // 
            this.textBoxClaimRef.Location = new System.Drawing.Point(92, 19);
            this.textBoxClaimRef.Name = "textBoxClaimRef";
            this.textBoxClaimRef.Size = new System.Drawing.Size(66, 20);
            this.textBoxClaimRef.TabIndex = 21;
            this.textBoxClaimRef.TextChanged += new EventHandler(this.textBoxClaimRef_TextChanged);
            // 
            // listBoxReferenceIDs
            // 
            this.listBoxReferenceIDs.FormattingEnabled = true;
            this.listBoxReferenceIDs.Location = new System.Drawing.Point(5, 44);
            this.listBoxReferenceIDs.Name = "listBoxReferenceIDs";
            this.listBoxReferenceIDs.Size = new System.Drawing.Size(209, 56);
            this.listBoxReferenceIDs.Sorted = true;
            this.listBoxReferenceIDs.TabIndex = 23;
            this.listBoxReferenceIDs.SelectedIndexChanged += new EventHandler(this.listBoxReferenceIDs_SelectedIndexChanged);
            // 
            // buttonRefDelete
            // 
            this.buttonRefDelete.Location = new System.Drawing.Point(161, 19);
            this.buttonRefDelete.Name = "buttonRefDelete";
            this.buttonRefDelete.Size = new System.Drawing.Size(55, 23);
            this.buttonRefDelete.TabIndex = 22;
            this.buttonRefDelete.Text = "Remove";
            this.buttonRefDelete.UseVisualStyleBackColor = true;
            this.buttonRefDelete.Click += new EventHandler(this.buttonRefDelete_Click);
            // 
            // textBoxPtNmSuf
            // 
            this.textBoxPtNmSuf.Location = new System.Drawing.Point(196, 29);
            this.textBoxPtNmSuf.Margin = new Padding(1, 2, 2, 2);
            this.textBoxPtNmSuf.Name = "textBoxPtNmSuf";
            this.textBoxPtNmSuf.Size = new System.Drawing.Size(23, 20);
            this.textBoxPtNmSuf.TabIndex = 6;
            // 
            // textBoxPtNmLast
            // 
            this.textBoxPtNmLast.Location = new System.Drawing.Point(114, 29);
            this.textBoxPtNmLast.Margin = new Padding(1, 2, 1, 2);
            this.textBoxPtNmLast.Name = "textBoxPtNmLast";
            this.textBoxPtNmLast.Size = new System.Drawing.Size(81, 20);
            this.textBoxPtNmLast.TabIndex = 5;
            // 
            // textBoxPtNmMI
            // 
            this.textBoxPtNmMI.Location = new System.Drawing.Point(88, 29);
            this.textBoxPtNmMI.Margin = new Padding(1, 2, 1, 2);
            this.textBoxPtNmMI.Name = "textBoxPtNmMI";
            this.textBoxPtNmMI.Size = new System.Drawing.Size(26, 20);
            this.textBoxPtNmMI.TabIndex = 4;
            // 
            // textBoxPtNmFirst
            // 
            this.textBoxPtNmFirst.Location = new System.Drawing.Point(28, 29);
            this.textBoxPtNmFirst.Margin = new Padding(1, 2, 1, 2);
            this.textBoxPtNmFirst.Name = "textBoxPtNmFirst";
            this.textBoxPtNmFirst.Size = new System.Drawing.Size(60, 20);
            this.textBoxPtNmFirst.TabIndex = 3;
            // 
            // textBoxPtNmPre
            // 
            this.textBoxPtNmPre.Location = new System.Drawing.Point(4, 29);
            this.textBoxPtNmPre.Margin = new Padding(2, 2, 1, 2);
            this.textBoxPtNmPre.Name = "textBoxPtNmPre";
            this.textBoxPtNmPre.Size = new System.Drawing.Size(23, 20);
            this.textBoxPtNmPre.TabIndex = 2;
            // 
            // textBoxProvTaxonomy
            // 
            this.textBoxProvTaxonomy.AutoCompleteCustomSource.AddRange(new string[] {
            "152W00000X",
            "207W00000X",
            "156F00000X",
            "261QS0132X"});
            this.textBoxProvTaxonomy.Location = new System.Drawing.Point(4, 228);
            this.textBoxProvTaxonomy.Name = "textBoxProvTaxonomy";
            this.textBoxProvTaxonomy.Size = new System.Drawing.Size(137, 20);
            this.textBoxProvTaxonomy.TabIndex = 24;
            this.toolTip1.SetToolTip(this.textBoxProvTaxonomy, "Taxomony Code");
            // 
            // checkBoxSubSig
            // 
            this.checkBoxSubSig.AutoSize = true;
            this.checkBoxSubSig.Location = new System.Drawing.Point(146, 230);
            this.checkBoxSubSig.Margin = new Padding(2);
            this.checkBoxSubSig.Name = "checkBoxSubSig";
            this.checkBoxSubSig.Size = new System.Drawing.Size(72, 17);
            this.checkBoxSubSig.TabIndex = 25;
            this.checkBoxSubSig.Text = "Sig on file";
            this.checkBoxSubSig.UseVisualStyleBackColor = true;
            // 
            // comboBoxProvType
            // 
            this.comboBoxProvType.FormattingEnabled = true;
            this.comboBoxProvType.Location = new System.Drawing.Point(3, 3);
            this.comboBoxProvType.Name = "comboBoxProvType";
            this.comboBoxProvType.Size = new System.Drawing.Size(215, 21);
            this.comboBoxProvType.TabIndex = 1;
            // 
            // ProviderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxProvType);
            this.Controls.Add(this.checkBoxSubSig);
            this.Controls.Add(this.textBoxProvTaxonomy);
            this.Controls.Add(this.textBoxPtNmSuf);
            this.Controls.Add(this.textBoxPtNmLast);
            this.Controls.Add(this.textBoxPtNmMI);
            this.Controls.Add(this.textBoxPtNmFirst);
            this.Controls.Add(this.textBoxPtNmPre);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.textBoxProvAddCity);
            this.Controls.Add(this.textBoxProvAddSt);
            this.Controls.Add(this.textBoxProvAddZip);
            this.Controls.Add(this.textBoxProvAdd2);
            this.Controls.Add(this.textBoxProvAdd1);
            this.Name = "ProviderControl";
            this.Size = new System.Drawing.Size(223, 252);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
