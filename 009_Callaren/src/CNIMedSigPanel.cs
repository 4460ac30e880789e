/*
 * Edits an ordered list of medication direction entries (MedOrderSIG) in a WinForms control.
 * getMedOrderSIG copies the input controls into one working entry, mo, and updateTextBoxes shows
 * its short and long text as read-only previews. Selecting a row loads that entry into the inputs.
 * Add then either appends a new entry or, if mo is already in the list, writes the edits into it
 * in place. The list is held by reference from setDirections, so Add, Remove and Up/Down change
 * the caller's list. The updateText flag stops preview rebuilds and selection reloads while code
 * is setting control values itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.UI;
using normeto.opti.utilities;
using System.Linq;
using DORSAREN;

namespace Callaren
{
    public class CNIMedSIGPanel : UserControl
    {
        /// <summary>
        /// Working entry. It is null while a new entry is being composed, points at the selected
        /// list entry after loadMedOrderSIG, and is reset to null by clear.
        /// </summary>
        MedOrderSIG mo;
        List<MedOrderSIG> list;
        /// <summary>
        /// False while code fills or resets controls, so their change events neither rebuild mo nor
        /// reload a selection.
        /// </summary>
        bool updateText = true;

        /// <summary>
        /// Lazily creates an empty list so callers never get null; it returns the live list that
        /// the buttons edit.
        /// </summary>
        public List<MedOrderSIG> Directions { 
            get {
                if (list == null)
                    list = new List<MedOrderSIG>();
                return list;
            } 
        }

        /// <summary>
        /// A null argument becomes an empty list. A non-null list is kept as the same object, not
        /// copied, and the form is reset around it.
        /// </summary>
        public void setDirections(List<MedOrderSIG> directions)
        {
            if (directions == null)
                list = new List<MedOrderSIG>();
            else
                list = directions;

            loadListBox();
        }

        public CNIMedSIGPanel()
        {
            InitializeComponent();

            // Duration and frequency offer the same SelectableItem.times choices, so both store a
            // period code from one list.
            comboBoxMedDuration.Items.AddRange(SelectableItem.times);
            comboBoxMedFreq.Items.AddRange(SelectableItem.times);
            medDoseUnits.Items.AddRange(SelectableItem.unitsRxNorm);
            whichEyeStr.Items.AddRange(SelectableItem.sites);
            routeCmbBx.Items.AddRange(SelectableItem.medroutesccd);
            route2CmbBx.Items.AddRange(SelectableItem.routeOfAdministrationNcit);

            buttonRemove.Visible = false;
            sigPanel.Visible = true;

            CodeControl.init_ComboBox(medDoseUnits);
            CodeControl.init_ComboBox(whichEyeStr);
            CodeControl.init_ComboBox(comboBoxMedFreq);
            CodeControl.init_ComboBox(comboBoxMedDuration);
            CodeControl.init_ComboBox(routeCmbBx);
            CodeControl.init_ComboBox(route2CmbBx);

            medDoseUnits.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
            whichEyeStr.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
            comboBoxMedFreq.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
            comboBoxMedDuration.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
            routeCmbBx.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
            route2CmbBx.DropDown += NORMETOComboBox.AdjustWidthComboBox_DropDown;
        }
        
        /// <summary>
        /// Reuses the existing mo instance, so when mo is a list entry the edits land in that
        /// entry. Amount and both TimePeriods are new objects on every call. decimal.ToInt32 drops
        /// any fraction, and the designer caps each numeric box at 0 to 1000.
        /// </summary>
        private MedOrderSIG getMedOrderSIG()
        {
            if (mo == null)
                mo = new MedOrderSIG();

            mo.PeriodicAmount = new Amount();
            mo.PeriodicAmount.Value = decimal.ToInt32(numericUpDownMedAmountNum.Value);
            mo.PeriodicAmount.Units = SelectableItem.getCode(medDoseUnits);

            mo.Site = SelectableItem.getCode(whichEyeStr);
            
            mo.Rate = new TimePeriod();
            mo.Rate.Occurances = decimal.ToInt32(numericUpDownMedFreqNum.Value);
            mo.Rate.Period = SelectableItem.getCode(comboBoxMedFreq);

            mo.Duration = new TimePeriod();
            mo.Duration.Occurances = decimal.ToInt32(numericUpDownMedDurationNum.Value);
            mo.Duration.Period = SelectableItem.getCode(comboBoxMedDuration);

            mo.Route = SelectableItem.getCode(routeCmbBx);
            mo.Route2 = SelectableItem.getCode(route2CmbBx);

            mo.FreeText = textBoxOverride.Text;

            return mo;
        }

        /// <summary>
        /// Fills the inputs from an entry and switches Add into Update mode. Fields whose
        /// sub-object is null leave their controls as they were, while both routes and the free
        /// text are always set.
        /// </summary>
        private void loadMedOrderSIG(MedOrderSIG mo)
        {
            // Needed because this.mo still points at the previous entry until further down.
            // Without the flag, each control change would call getMedOrderSIG and write
            // half-loaded values into that previous entry.
            updateText = false;
            buttonAdd.Text = "Update";
            buttonRemove.Visible = true;

            if (mo.PeriodicAmount != null)
            {
                // Setting NumericUpDown.Value outside its 0 to 1000 range throws, so stored
                // amounts, occurrences and durations must stay in that range.
                numericUpDownMedAmountNum.Value = mo.PeriodicAmount.Value;
                SelectableItem.setCode(medDoseUnits, mo.PeriodicAmount.Units);
            }

            if (mo.Site != null)
                SelectableItem.setCode(whichEyeStr, mo.Site);

            if (mo.Rate != null)
            {
                numericUpDownMedFreqNum.Value = mo.Rate.Occurances;
                SelectableItem.setCode(comboBoxMedFreq, mo.Rate.Period);
            }

            if (mo.Duration != null)
            {
                numericUpDownMedDurationNum.Value = mo.Duration.Occurances;
                SelectableItem.setCode(comboBoxMedDuration, mo.Duration.Period);
            }

            SelectableItem.setCode(routeCmbBx, mo.Route);
            SelectableItem.setCode(route2CmbBx, mo.Route2);

            this.textBoxOverride.Text = mo.FreeText;
            
            this.mo = mo;
            updateText = true;
            // Rebuilds the loaded entry from the controls at once, replacing its sub-objects, and
            // refreshes the previews.
            updateTextBoxes(null, null);
        }

        /// <summary>
        /// Starts with clear, so every reload also drops the selection and resets mo to null. Each
        /// row's Tag holds the entry object itself, and the row text comes from ToString.
        /// </summary>
        private void loadListBox()
        {
            clear();

            listBox2.Items.Clear();
            foreach (MedOrderSIG mo in Directions)
            {
                ListViewItem item = new ListViewItem(new string[] { mo.ToString() });
                item.Tag = mo;
                listBox2.Items.Add(item);
            }
        }

        #region event code
        /// <summary>
        /// Raised with empty args when Save is clicked. The panel stores nothing itself, so a
        /// handler reads Directions.
        /// </summary>
        public event EventHandler SaveSig;
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (SaveSig != null)
            {
                SaveSig(this, new EventArgs());
            }
        }
        /// <summary>
        /// Visible only after an entry has been loaded, so mo is normally a member of the list; the
        /// list is then reloaded and the form cleared.
        /// </summary>
        void buttonRemove_Click(object sender, EventArgs e)
        {
            list.Remove(this.mo);
            loadListBox();
        }

        /// <summary>
        /// Contains decides between append and update. Because loadListBox resets mo to null, the
        /// next Add after any reload builds a fresh entry rather than appending the same object
        /// twice.
        /// </summary>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            if (list == null)
                list = new List<MedOrderSIG>();

            if (!list.Contains(this.mo))
                list.Add(getMedOrderSIG());
            else
                getMedOrderSIG(); // assures that any updates are passed to ref object

            loadListBox();
        }

        void buttonClear_Click(object sender, EventArgs e)
        {
            clear();
        }

        /// <summary>
        /// With the flag off, resetting controls cannot run getMedOrderSIG and create a blank mo.
        /// Clearing the selection also fires listBox2_SelectedIndexChanged, which skips loading.
        /// </summary>
        private void clear()
        {
            updateText = false;
            this.mo = null;
            listBox2.SelectedItems.Clear();
            buttonAdd.Text = "Add";
            buttonRemove.Visible = false;

            this.numericUpDownMedAmountNum.Value = 0;
            this.medDoseUnits.SelectedItem = null;
            this.whichEyeStr.SelectedItem = null;

            this.numericUpDownMedFreqNum.Value = 0;
            this.comboBoxMedFreq.SelectedItem = null;
            this.numericUpDownMedDurationNum.Value = 0;
            this.comboBoxMedDuration.SelectedItem = null;

            this.routeCmbBx.SelectedItem = null;
            this.route2CmbBx.SelectedItem = null;

            this.textBoxShort.Text = "";
            this.textBoxLong.Text = "";
            this.textBoxOverride.Text = "";

            updateText = true;
        }

        /// <summary>
        /// Wired to the three numeric boxes and the unit, site, frequency and duration combos, but
        /// not to the route combos or the override text. When mo is a list entry it changes at
        /// once, while its row text refreshes only on the next loadListBox.
        /// </summary>
        void updateTextBoxes(object sender, EventArgs e)
        {
            if (updateText)
            {
                getMedOrderSIG();
                this.textBoxShort.Text = mo.ToShortString();
                this.textBoxLong.Text = mo.ToLongString();
            }
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is loaded.
        /// </summary>
        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listBox2.SelectedItems)
            {
                if (updateText)
                    loadMedOrderSIG((MedOrderSIG)item.Tag);
            }
        }
        #endregion

        #region Move Up/Down
        /// <summary>
        /// Returns the first selected entry, or null when no row is selected.
        /// </summary>
        private MedOrderSIG getSelectedSig()
        {
            foreach (ListViewItem item in listBox2.SelectedItems)
            {
                return (MedOrderSIG)item.Tag;
            }
            return null;
        }

        /// <summary>
        /// With nothing selected, IndexOf(null) gives -1 and nothing moves. For example, with
        /// [A,B,C] and B selected, i=1, so B goes to index 0 and the list becomes [B,A,C]; the
        /// reload then clears the selection.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            MedOrderSIG med = getSelectedSig();
            int i = list.IndexOf(med);
            if (i > 0)
            {
                list.RemoveAt(i);
                list.Insert(i - 1, med);
                loadListBox();
            }
        }
        private void buttonDown_Click(object sender, EventArgs e)
        {
            MedOrderSIG med = getSelectedSig();
            int i = list.IndexOf(med);
            // Needed here, since -1 would pass the next test on a non-empty list and RemoveAt(-1)
            // would throw.
            if (i == -1)
                return;

            // With [A,B,C] and B selected, i=1 and 1<2, so B is reinserted at index 2 and the list
            // becomes [A,C,B]; the last entry does not move.
            if (i < list.Count - 1)
            {
                list.RemoveAt(i);
                list.Insert(i + 1, med);
                loadListBox();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            // Passes the control tree to
            // VelteRix.BasicUtilities.Dispose_Control_DisposeSubControls whether or not disposing
            // is true, before base disposal.
            VelteRix.BasicUtilities.Dispose_Control_DisposeSubControls(this);
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sigPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.whichEyeStr = new System.Windows.Forms.ComboBox();
            this.comboBoxMedDuration = new System.Windows.Forms.ComboBox();
            this.medDoseUnits = new System.Windows.Forms.ComboBox();
            this.numericUpDownMedDurationNum = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMedAmountNum = new System.Windows.Forms.NumericUpDown();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.buttonClear = new System.Windows.Forms.Button();
            this.comboBoxMedFreq = new System.Windows.Forms.ComboBox();
            this.labelFrequency = new System.Windows.Forms.Label();
            this.numericUpDownMedFreqNum = new System.Windows.Forms.NumericUpDown();
            this.listBox2 = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAdd = new System.Windows.Forms.Button();
            this.textBoxShort = new System.Windows.Forms.TextBox();
            this.textBoxOverride = new System.Windows.Forms.TextBox();
            this.textBoxLong = new System.Windows.Forms.TextBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.labelShort = new System.Windows.Forms.Label();
            this.labelLong = new System.Windows.Forms.Label();
            this.labelOverride = new System.Windows.Forms.Label();
            this.route2Lbl = new System.Windows.Forms.Label();
            this.route2CmbBx = new System.Windows.Forms.ComboBox();
            this.routeLbl = new System.Windows.Forms.Label();
            this.routeCmbBx = new System.Windows.Forms.ComboBox();
            this.sigPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedDurationNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedAmountNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedFreqNum)).BeginInit();
            this.SuspendLayout();
            // 
            // sigPanel
            // 
            this.sigPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sigPanel.Controls.Add(this.route2Lbl);
            this.sigPanel.Controls.Add(this.route2CmbBx);
            this.sigPanel.Controls.Add(this.routeLbl);
            this.sigPanel.Controls.Add(this.routeCmbBx);
            this.sigPanel.Controls.Add(this.label3);
            this.sigPanel.Controls.Add(this.whichEyeStr);
            this.sigPanel.Controls.Add(this.comboBoxMedDuration);
            this.sigPanel.Controls.Add(this.medDoseUnits);
            this.sigPanel.Controls.Add(this.numericUpDownMedDurationNum);
            this.sigPanel.Controls.Add(this.numericUpDownMedAmountNum);
            this.sigPanel.Controls.Add(this.labelAmount);
            this.sigPanel.Controls.Add(this.labelDuration);
            this.sigPanel.Controls.Add(this.buttonClear);
            this.sigPanel.Controls.Add(this.comboBoxMedFreq);
            this.sigPanel.Controls.Add(this.labelFrequency);
            this.sigPanel.Controls.Add(this.numericUpDownMedFreqNum);
            this.sigPanel.Location = new System.Drawing.Point(3, 3);
            this.sigPanel.Name = "sigPanel";
            this.sigPanel.Size = new System.Drawing.Size(391, 141);
            this.sigPanel.TabIndex = 43;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(232, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "Location";
            // 
            // whichEyeStr
            // 
            this.whichEyeStr.FormattingEnabled = true;
            this.whichEyeStr.Location = new System.Drawing.Point(286, 3);
            this.whichEyeStr.Name = "whichEyeStr";
            this.whichEyeStr.Size = new System.Drawing.Size(100, 21);
            this.whichEyeStr.TabIndex = 54;
            this.whichEyeStr.SelectedIndexChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // comboBoxMedDuration
            // 
            this.comboBoxMedDuration.FormattingEnabled = true;
            this.comboBoxMedDuration.Location = new System.Drawing.Point(126, 57);
            this.comboBoxMedDuration.Name = "comboBoxMedDuration";
            this.comboBoxMedDuration.Size = new System.Drawing.Size(100, 21);
            this.comboBoxMedDuration.TabIndex = 7;
            this.comboBoxMedDuration.SelectedIndexChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // medDoseUnits
            // 
            this.medDoseUnits.FormattingEnabled = true;
            this.medDoseUnits.Location = new System.Drawing.Point(126, 3);
            this.medDoseUnits.Name = "medDoseUnits";
            this.medDoseUnits.Size = new System.Drawing.Size(100, 21);
            this.medDoseUnits.TabIndex = 1;
            this.medDoseUnits.SelectedIndexChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // numericUpDownMedDurationNum
            // 
            this.numericUpDownMedDurationNum.Location = new System.Drawing.Point(82, 58);
            this.numericUpDownMedDurationNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMedDurationNum.Name = "numericUpDownMedDurationNum";
            this.numericUpDownMedDurationNum.Size = new System.Drawing.Size(38, 20);
            this.numericUpDownMedDurationNum.TabIndex = 6;
            this.numericUpDownMedDurationNum.ValueChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // numericUpDownMedAmountNum
            // 
            this.numericUpDownMedAmountNum.Location = new System.Drawing.Point(82, 4);
            this.numericUpDownMedAmountNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMedAmountNum.Name = "numericUpDownMedAmountNum";
            this.numericUpDownMedAmountNum.Size = new System.Drawing.Size(38, 20);
            this.numericUpDownMedAmountNum.TabIndex = 0;
            this.numericUpDownMedAmountNum.ValueChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(5, 6);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(71, 13);
            this.labelAmount.TabIndex = 42;
            this.labelAmount.Text = "Dose Amount";
            // 
            // labelDuration
            // 
            this.labelDuration.AutoSize = true;
            this.labelDuration.Location = new System.Drawing.Point(29, 60);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(47, 13);
            this.labelDuration.TabIndex = 43;
            this.labelDuration.Text = "Duration";
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(340, 112);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(48, 23);
            this.buttonClear.TabIndex = 55;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // comboBoxMedFreq
            // 
            this.comboBoxMedFreq.FormattingEnabled = true;
            this.comboBoxMedFreq.Location = new System.Drawing.Point(126, 30);
            this.comboBoxMedFreq.Name = "comboBoxMedFreq";
            this.comboBoxMedFreq.Size = new System.Drawing.Size(100, 21);
            this.comboBoxMedFreq.TabIndex = 5;
            this.comboBoxMedFreq.SelectedIndexChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // labelFrequency
            // 
            this.labelFrequency.AutoSize = true;
            this.labelFrequency.Location = new System.Drawing.Point(19, 33);
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.Size = new System.Drawing.Size(57, 13);
            this.labelFrequency.TabIndex = 40;
            this.labelFrequency.Text = "Frequency";
            // 
            // numericUpDownMedFreqNum
            // 
            this.numericUpDownMedFreqNum.Location = new System.Drawing.Point(82, 31);
            this.numericUpDownMedFreqNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMedFreqNum.Name = "numericUpDownMedFreqNum";
            this.numericUpDownMedFreqNum.Size = new System.Drawing.Size(38, 20);
            this.numericUpDownMedFreqNum.TabIndex = 4;
            this.numericUpDownMedFreqNum.ValueChanged += new System.EventHandler(this.updateTextBoxes);
            // 
            // listBox2
            // 
            this.listBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listBox2.FullRowSelect = true;
            this.listBox2.GridLines = true;
            this.listBox2.Location = new System.Drawing.Point(1, 262);
            this.listBox2.MultiSelect = false;
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(393, 127);
            this.listBox2.TabIndex = 0;
            this.listBox2.UseCompatibleStateImageBehavior = false;
            this.listBox2.View = System.Windows.Forms.View.Details;
            this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "SIG directions";
            this.columnHeader1.Width = 388;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.Location = new System.Drawing.Point(344, 233);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(48, 23);
            this.buttonAdd.TabIndex = 54;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // textBoxShort
            // 
            this.textBoxShort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxShort.Location = new System.Drawing.Point(86, 155);
            this.textBoxShort.Name = "textBoxShort";
            this.textBoxShort.ReadOnly = true;
            this.textBoxShort.Size = new System.Drawing.Size(306, 20);
            this.textBoxShort.TabIndex = 57;
            this.textBoxShort.TabStop = false;
            this.textBoxShort.WordWrap = false;
            // 
            // textBoxOverride
            // 
            this.textBoxOverride.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOverride.Location = new System.Drawing.Point(86, 207);
            this.textBoxOverride.Name = "textBoxOverride";
            this.textBoxOverride.Size = new System.Drawing.Size(306, 20);
            this.textBoxOverride.TabIndex = 58;
            // 
            // textBoxLong
            // 
            this.textBoxLong.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLong.Location = new System.Drawing.Point(86, 181);
            this.textBoxLong.Name = "textBoxLong";
            this.textBoxLong.ReadOnly = true;
            this.textBoxLong.Size = new System.Drawing.Size(306, 20);
            this.textBoxLong.TabIndex = 59;
            this.textBoxLong.TabStop = false;
            this.textBoxLong.WordWrap = false;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.Location = new System.Drawing.Point(281, 233);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(55, 23);
            this.buttonRemove.TabIndex = 60;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(344, 395);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(48, 23);
            this.buttonSave.TabIndex = 61;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUp.Location = new System.Drawing.Point(1, 395);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(43, 23);
            this.buttonUp.TabIndex = 62;
            this.buttonUp.Text = "Up";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDown.Location = new System.Drawing.Point(50, 395);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(43, 23);
            this.buttonDown.TabIndex = 63;
            this.buttonDown.Text = "Down";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // labelShort
            // 
            this.labelShort.AutoSize = true;
            this.labelShort.Location = new System.Drawing.Point(24, 158);
            this.labelShort.Name = "labelShort";
            this.labelShort.Size = new System.Drawing.Size(56, 13);
            this.labelShort.TabIndex = 64;
            this.labelShort.Text = "Short Text";
            // 
            // labelLong
            // 
            this.labelLong.AutoSize = true;
            this.labelLong.Location = new System.Drawing.Point(25, 184);
            this.labelLong.Name = "labelLong";
            this.labelLong.Size = new System.Drawing.Size(55, 13);
            this.labelLong.TabIndex = 65;
            this.labelLong.Text = "Long Text";
            // 
            // labelOverride
            // 
            this.labelOverride.AutoSize = true;
            this.labelOverride.Location = new System.Drawing.Point(9, 210);
            this.labelOverride.Name = "labelOverride";
            this.labelOverride.Size = new System.Drawing.Size(71, 13);
            this.labelOverride.TabIndex = 66;
            this.labelOverride.Text = "Override Text";
            // 
            // route2Lbl
            // 
            this.route2Lbl.AutoSize = true;
            this.route2Lbl.Location = new System.Drawing.Point(40, 115);
            this.route2Lbl.Name = "route2Lbl";
            this.route2Lbl.Size = new System.Drawing.Size(36, 13);
            this.route2Lbl.TabIndex = 65;
            this.route2Lbl.Text = "Route";
            // 
            // route2CmbBx
            // 
            this.route2CmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.route2CmbBx.FormattingEnabled = true;
            this.route2CmbBx.Location = new System.Drawing.Point(82, 112);
            this.route2CmbBx.Name = "route2CmbBx";
            this.route2CmbBx.Size = new System.Drawing.Size(182, 21);
            this.route2CmbBx.TabIndex = 64;
            // 
            // routeLbl
            // 
            this.routeLbl.AutoSize = true;
            this.routeLbl.Location = new System.Drawing.Point(40, 88);
            this.routeLbl.Name = "routeLbl";
            this.routeLbl.Size = new System.Drawing.Size(36, 13);
            this.routeLbl.TabIndex = 63;
            this.routeLbl.Text = "Route";
            // 
            // routeCmbBx
            // 
            this.routeCmbBx.FormattingEnabled = true;
            this.routeCmbBx.Location = new System.Drawing.Point(82, 85);
            this.routeCmbBx.Name = "routeCmbBx";
            this.routeCmbBx.Size = new System.Drawing.Size(182, 21);
            this.routeCmbBx.TabIndex = 62;
            // 
            // CNIMedSIGPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelOverride);
            this.Controls.Add(this.labelLong);
            this.Controls.Add(this.labelShort);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.textBoxLong);
            this.Controls.Add(this.textBoxOverride);
            this.Controls.Add(this.textBoxShort);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.sigPanel);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.MinimumSize = new System.Drawing.Size(396, 420);
            this.Name = "CNIMedSIGPanel";
            this.Size = new System.Drawing.Size(396, 420);
            this.sigPanel.ResumeLayout(false);
            this.sigPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedDurationNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedAmountNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedFreqNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region declarations
        private Panel sigPanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelAmount;
        /// <summary>
        /// Supplies the Site code of the entry.
        /// </summary>
        private System.Windows.Forms.ComboBox whichEyeStr;
        private System.Windows.Forms.ComboBox comboBoxMedDuration;
        private System.Windows.Forms.ComboBox medDoseUnits;
        private System.Windows.Forms.NumericUpDown numericUpDownMedDurationNum;
        private System.Windows.Forms.NumericUpDown numericUpDownMedAmountNum;
        private System.Windows.Forms.Label labelDuration;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.ComboBox comboBoxMedFreq;
        private System.Windows.Forms.Label labelFrequency;
        private System.Windows.Forms.NumericUpDown numericUpDownMedFreqNum;
        /// <summary>
        /// A details-view ListView with one column and single selection, whose row Tags are the
        /// entries of Directions.
        /// </summary>
        private System.Windows.Forms.ListView listBox2;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox textBoxShort;
        private System.Windows.Forms.TextBox textBoxOverride;
        private System.Windows.Forms.TextBox textBoxLong;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label labelShort;
        private System.Windows.Forms.Label labelLong;
        private System.Windows.Forms.Label labelOverride;
        private System.Windows.Forms.Label routeLbl;
        private System.Windows.Forms.ComboBox routeCmbBx;
        private System.Windows.Forms.Label route2Lbl;
        private System.Windows.Forms.ComboBox route2CmbBx;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    }
}
