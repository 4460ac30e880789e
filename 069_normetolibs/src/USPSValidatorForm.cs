using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class USPSValidatorForm : Form
    {
        private USPSValidator uspsValidator;
        private List<USPSValueSet> uspsValueSetList;

        private ListView listView;
        private Button saveAndCloseBtn;
        private Button selectAllBtn;
        private ColumnHeader valueNameColumn;
        private ColumnHeader originalValueColumn;
        private ColumnHeader validationValueColumn;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// With a null validator or an empty list, the form closes and returns before
        /// InitializeComponent, so no controls are built.
        /// </summary>
        public USPSValidatorForm(USPSValidator uspsValidator, List<USPSValueSet> uspsValueSetList)
        {
            this.uspsValidator = uspsValidator;
            this.uspsValueSetList = uspsValueSetList;

            if (this.uspsValidator == null || !ValneVo.NotNullOrEmpty<USPSValueSet>(this.uspsValueSetList))
            {
                this.Close();
                return;
            }

            InitializeComponent();

            CrystalGUI.updateGUIcolors(this);

            if (this.uspsValidator.type.Equals(USPSValidator.Type.Address))
                this.Text = "Address Validator";

            load();
        }

        private void load()
        {
            listView.Items.Clear();

            if (ValneVo.NotNullOrEmpty<USPSValueSet>(this.uspsValueSetList))
            {
                foreach (USPSValueSet uspsValueSet in this.uspsValueSetList)
                {
                    if (uspsValueSet == null)
                        continue;
                    else
                        loadItem(uspsValueSet);
                }


            }

            updateSelectAllBtn();
        }

        private void loadItem(USPSValueSet uspsValueSet)
        {
            // Columns: field name, current control text (empty when the row has no control) and
            // validated value.
            ListViewItem lvi = new ListViewItem(new string[] { uspsValueSet.valueName
                        , uspsValueSet.ctrl!=null?uspsValueSet.ctrl.Text:string.Empty
                        , uspsValueSet.validValue});

            // Back-reference that save uses to read another row's check state.
            uspsValueSet.lvi = lvi;

            lvi.Checked = true;
            lvi.Tag = uspsValueSet;
            listView.Items.Add(lvi);
        }

        /// <summary>
        /// Labels the button "Deselect All" only when at least one row has a validated value and
        /// every such row is checked; rows with an empty value are ignored.
        /// </summary>
        private void updateSelectAllBtn()
        {
            if (listView.Items.Count < 1)
                return;

            bool allChecked = true;
            bool containsValidAtLeastOne = false;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                ListViewItem lvi = listView.Items[i];
                if (lvi.Tag == null)
                    continue;

                if (!(lvi.Tag is USPSValueSet))
                    continue;

                USPSValueSet uspsValueSet = (USPSValueSet)lvi.Tag;

                if (string.IsNullOrEmpty(uspsValueSet.validValue))
                    continue;

                containsValidAtLeastOne = true;

                if (!lvi.Checked)
                {
                    allChecked = false;
                    break;
                }
            }

            selectAllBtn.Text = allChecked && containsValidAtLeastOne ? "Deselect All" : "Select All";
        }

        /// <summary>
        /// Processes checked rows in list order, which USPSValidator builds as Address1, Address2,
        /// City, State, Zip, ZipPlus4.
        /// </summary>
        private void save()
        {
            if (listView.Items.Count < 1)
                return;

            foreach (ListViewItem lvi in listView.Items)
            {
                if (!lvi.Checked || lvi.Tag == null)
                    continue;

                if (!(lvi.Tag is USPSValueSet))
                {
                    continue;
                }

                USPSValueSet uspsValueSet = (USPSValueSet)lvi.Tag;

                bool specialCaseValueSetSet = false;
                if (this.uspsValidator.type.Equals(USPSValidator.Type.Address))
                {
                    // A zip row with a control absorbs a checked, non-empty zip+4 row that has no
                    // control. The zip text is cut to five characters when longer, then set to zip
                    // and zip+4 joined by a hyphen, so "12345" and "6789" give "12345-6789". If
                    // the zip+4 row is unchecked or empty, the normal path below is used.
                    if (uspsValueSet.addressFieldType.Equals(USPSValidator.AddressField.Zip)) // got zip
                    {
                        if (uspsValueSet.ctrl != null)
                        {
                            foreach (USPSValueSet tempUspsValueSet in uspsValueSetList)
                            {
                                if (tempUspsValueSet.addressFieldType.Equals(USPSValidator.AddressField.ZipPlus4)) // got zip plus 4
                                {
                                    if (!tempUspsValueSet.lvi.Checked
                                        || string.IsNullOrEmpty(tempUspsValueSet.validValue))
                                        break;

                                    if (tempUspsValueSet.ctrl == null) // show zip plus 4 checkbox
                                    {
                                        //update zip plus 4 4
                                        if (uspsValueSet.ctrl.Text.Length >= 6)
                                            uspsValueSet.ctrl.Text = uspsValueSet.ctrl.Text.Substring(0, 5);

                                        if (uspsValueSet.ctrl is ComboBox)
                                        {
                                            //jump table for data directly could cause error, we need to detach first
                                            ((ComboBox)uspsValueSet.ctrl).DataSource = null;

                                            //add zip with zip plus 4
                                            ((ComboBox)uspsValueSet.ctrl).Items.Insert(0, uspsValueSet.validValue + "-" + tempUspsValueSet.validValue);
                                        }

                                        uspsValueSet.newValue = uspsValueSet.validValue + "-" + tempUspsValueSet.validValue;
                                        uspsValueSet.ctrl.Text = uspsValueSet.newValue;
                                        if (uspsValidator.valueSetForAddressFieldTypeEh != null)
                                            uspsValidator.valueSetForAddressFieldTypeEh(null, new USPSValueSetArgs(uspsValueSet));

                                        specialCaseValueSetSet = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (uspsValueSet.addressFieldType.Equals(USPSValidator.AddressField.Address2)) //got address line 2
                    {
                        if (uspsValueSet.ctrl == null) //no ctrl aka checkbox: used for adding address line 1 and line 2
                        {
                            foreach (USPSValueSet tempUspsValueSet in uspsValueSetList)
                            {
                                if (tempUspsValueSet.addressFieldType.Equals(USPSValidator.AddressField.Address1)) //got address line 1
                                {
                                    if (tempUspsValueSet.ctrl == null)
                                        break;

                                    tempUspsValueSet.newValue = tempUspsValueSet.ctrl.Text + " " + uspsValueSet.validValue;
                                    tempUspsValueSet.ctrl.Text = tempUspsValueSet.newValue;
                                    if (uspsValidator.valueSetForAddressFieldTypeEh != null)
                                        uspsValidator.valueSetForAddressFieldTypeEh(null, new USPSValueSetArgs(tempUspsValueSet));


                                    specialCaseValueSetSet = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                // A ComboBox whose list lacks the value gets it added first: inserted at the top
                // of Items, or added as a new row when bound, which requires the DataSource to be
                // a DataTable whose first column accepts a string. The text is then set and the
                // callback raised for every control that reaches this branch.
                if (!specialCaseValueSetSet && uspsValueSet.ctrl != null)
                {
                    if (uspsValueSet.ctrl is ComboBox)
                        if (((ComboBox)uspsValueSet.ctrl).FindStringExact(uspsValueSet.validValue) != -1) //exisits
                        {
                            uspsValueSet.newValue = uspsValueSet.validValue;
                            ((ComboBox)uspsValueSet.ctrl).Text = uspsValueSet.newValue;
                            if (uspsValidator.valueSetForAddressFieldTypeEh != null)
                                uspsValidator.valueSetForAddressFieldTypeEh(null, new USPSValueSetArgs(uspsValueSet));
                        }
                        else
                        {
                            if (((ComboBox)uspsValueSet.ctrl).DataSource == null)
                                ((ComboBox)uspsValueSet.ctrl).Items.Insert(0, uspsValueSet.validValue);
                            else
                                ((DataTable)((ComboBox)uspsValueSet.ctrl).DataSource).Rows.Add(new object[] { uspsValueSet.validValue });
                        }

                    uspsValueSet.newValue = uspsValueSet.validValue;
                    uspsValueSet.ctrl.Text = uspsValueSet.newValue;
                    if (uspsValidator.valueSetForAddressFieldTypeEh != null)
                        uspsValidator.valueSetForAddressFieldTypeEh(null, new USPSValueSetArgs(uspsValueSet));
                }
            }
        }

        /// <summary>
        /// Checks or unchecks every row, including rows with no validated value, according to the
        /// current button label.
        /// </summary>
        private void selectAllBtn_Click(object sender, EventArgs e)
        {
            if (listView.Items.Count < 1)
                return;

            bool forcedChecked = selectAllBtn.Text.Equals("Select All");

            for (int i = 0; i < listView.Items.Count; i++)
            {
                ListViewItem lvi = listView.Items[i];
                lvi.Checked = forcedChecked;
            }

            updateSelectAllBtn();
        }

        private void saveAndCloseBtn_Click(object sender, EventArgs e)
        {
            save();
            Close();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter activates Save &amp; Close through AcceptButton, and TopMost keeps the dialog
        /// above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USPSValidatorForm));
            this.saveAndCloseBtn = new Button();
            this.selectAllBtn = new Button();
            this.listView = new ListView();
            this.valueNameColumn = new ColumnHeader();
            this.originalValueColumn = new ColumnHeader();
            this.validationValueColumn = new ColumnHeader();
            this.SuspendLayout();
            // 
            // saveAndCloseBtn
            // 
            this.saveAndCloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.saveAndCloseBtn.BackColor = System.Drawing.Color.Navy;
            this.saveAndCloseBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.saveAndCloseBtn.ForeColor = System.Drawing.Color.White;
            this.saveAndCloseBtn.Location = new System.Drawing.Point(557, 12);
            this.saveAndCloseBtn.Name = "saveAndCloseBtn";
            this.saveAndCloseBtn.Size = new System.Drawing.Size(107, 23);
            this.saveAndCloseBtn.TabIndex = 1;
            this.saveAndCloseBtn.Text = "Save && Close";
            this.saveAndCloseBtn.UseVisualStyleBackColor = false;
            this.saveAndCloseBtn.Click += new EventHandler(this.saveAndCloseBtn_Click);
            // 
            // selectAllBtn
            // 
            this.selectAllBtn.BackColor = System.Drawing.Color.Navy;
            this.selectAllBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.selectAllBtn.ForeColor = System.Drawing.Color.White;
            this.selectAllBtn.Location = new System.Drawing.Point(12, 12);
            this.selectAllBtn.Name = "selectAllBtn";
            this.selectAllBtn.Size = new System.Drawing.Size(86, 23);
            this.selectAllBtn.TabIndex = 3;
            this.selectAllBtn.Text = "Select All";
            this.selectAllBtn.UseVisualStyleBackColor = false;
            this.selectAllBtn.Click += new EventHandler(this.selectAllBtn_Click);
            // 
            // listView
            // 
            this.listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new ColumnHeader[] {
                this.valueNameColumn,
                this.originalValueColumn,
                this.validationValueColumn});
            this.listView.Location = new System.Drawing.Point(12, 42);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(652, 225);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            // 
            // valueNameColumn
            // 
            this.valueNameColumn.Text = "Value Name";
            this.valueNameColumn.Width = 178;
            // 
            // originalValueColumn
            // 
            this.originalValueColumn.Text = "Original Value";
            this.originalValueColumn.Width = 215;
            // 
            // validationValueColumn
            // 
            this.validationValueColumn.Text = "Validation Value";
            this.validationValueColumn.Width = 206;
            // 
            // USPSValidatorForm
            // 
            this.AcceptButton = this.saveAndCloseBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 279);
            this.Controls.Add(this.selectAllBtn);
            this.Controls.Add(this.saveAndCloseBtn);
            this.Controls.Add(this.listView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(680, 300);
            this.Name = "USPSValidatorForm";
            this.Text = "USPS Validator";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
