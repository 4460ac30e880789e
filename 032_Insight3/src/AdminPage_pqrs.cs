/*
 * Lets an administrator keep a list of PQRS preset collections: pick one, edit it in a grid, save,
 * copy, delete, export or import it, mark one as active and switch PQRS on or off. Presets come
 * from the admin object as a bundle, and its defaultCollList is mirrored by the combo box items.
 * Choosing a combo item loads that preset into the grid and checkboxes. Saving reads it back from
 * the grid and stores it through the admin. Copy and import build a collection themselves and send
 * it through the save handler inside a CommandWrapper. Handlers unhook themselves while they set
 * checkbox or combo values, so those assignments do not run the handlers again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System.Xml.Serialization;
namespace Insight3
{
    public class adminPage_pqrs : Callaren.AdminUserControl
    {
        #region vars
        public normeto.libs.NORMETOAdmin admin;
        private Panel panel1;
        Button deletePresetBtn;
        Button newPresetBtn;
        normeto.libs.NORMETOTextBox presetNameTB;
        Button savePresetBtn;
        Label presetComboBoxLbl;
        ComboBox presetComboBox;
        Callaren.PqrsGridField pqrsGridField;
        /// <summary>
        /// Never null once the constructor has run; its defaultCollList holds the same collection
        /// objects that fill presetComboBox.
        /// </summary>
        public normeto.libs.PqrsPresetBundle defaultBundle;
        public normeto.libs.DiagCode[] diagCodes;
        Button copyPresetBtn;
        NORMETOCheckBox enablePqrsCB;
        NORMETOCheckBox presetActiveCB;
        NORMETOCheckBox ignoreModLogicCB;
        Button addNoneToAllModBtn;
        Button importPresetBtn;
        Button exportPresetBtn;
        /// <summary>
        /// Set to true after a save or a delete; it is not read anywhere in this class.
        /// </summary>
        public bool modified;
        #endregion

        #region constructor
        public adminPage_pqrs(normeto.libs.NORMETOAdmin admin)
        {
            this.admin = admin;
            // Called before getPqrsDefaultBundle, so the bundle that is read afterwards includes
            // whatever this call inserts.
            this.admin.checkInsertStandardPqrsDefaultCollection(false, true, false);
            this.defaultBundle = this.admin.getPqrsDefaultBundle();
            if (this.defaultBundle == null)
                this.defaultBundle = new normeto.libs.PqrsPresetBundle();
          
            
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            normeto.libs.PqrsPresetCollection active = null;
            Boolean temp = false;
            if (this.defaultBundle.defaultCollList != null)
            {
                if (this.defaultBundle.defaultCollList.Count > 0)
                {
                    this.presetComboBox.Items.AddRange(this.defaultBundle.defaultCollList.ToArray());
                    // activeSet fills active through the ref and returns whether an active preset
                    // was found; when none is found the first collection is shown instead, but
                    // temp stays false.
                    temp = this.defaultBundle.activeSet(ref active);
                    if (!temp)
                        active = this.defaultBundle.defaultCollList[0];
                }//if
            }
            // With no active preset the enable box is locked, and PQRS is switched off in the
            // admin if it was on, so PQRS is never left enabled without an active preset.
            if (!temp)
            {
                this.enablePqrsCB.Enabled = false;
                if (this.admin.pqrsEnabled())
                    this.admin.disablePqrs();
            }
            else
            {
                this.enablePqrsCB.Enabled = true;
                // The handler is detached so that syncing the box to the stored state does not
                // call enablePqrs or disablePqrs again.
                this.enablePqrsCB.CheckedChanged -= new System.EventHandler(this.enablePqrsCB_CheckedChanged);
                this.enablePqrsCB.Checked = this.admin.pqrsEnabled();
                this.enablePqrsCB.CheckedChanged += new System.EventHandler(this.enablePqrsCB_CheckedChanged);
            }
            // Must run after InitializeComponent, because it adds the grid to panel1, and before
            // the selection below, which loads the chosen preset into the grid.
            this.setupPqrsGridField();
            // Assigning SelectedItem fires presetComboBox_SelectedIndexChanged, which fills the
            // name box, grid and checkboxes from this preset.
            if (active != null)
                this.presetComboBox.SelectedItem = active;
            this.Show();
        }//constructor
        #endregion

        #region functions

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.addNoneToAllModBtn = new System.Windows.Forms.Button();
            this.ignoreModLogicCB = new normeto.libs.NORMETOCheckBox();
            this.presetActiveCB = new normeto.libs.NORMETOCheckBox();
            this.enablePqrsCB = new normeto.libs.NORMETOCheckBox();
            this.copyPresetBtn = new System.Windows.Forms.Button();
            this.deletePresetBtn = new System.Windows.Forms.Button();
            this.newPresetBtn = new System.Windows.Forms.Button();
            this.presetNameTB = new normeto.libs.NORMETOTextBox();
            this.savePresetBtn = new System.Windows.Forms.Button();
            this.presetComboBoxLbl = new System.Windows.Forms.Label();
            this.presetComboBox = new System.Windows.Forms.ComboBox();
            this.exportPresetBtn = new System.Windows.Forms.Button();
            this.importPresetBtn = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.importPresetBtn);
            this.panel1.Controls.Add(this.exportPresetBtn);
            this.panel1.Controls.Add(this.addNoneToAllModBtn);
            this.panel1.Controls.Add(this.ignoreModLogicCB);
            this.panel1.Controls.Add(this.presetActiveCB);
            this.panel1.Controls.Add(this.enablePqrsCB);
            this.panel1.Controls.Add(this.copyPresetBtn);
            this.panel1.Controls.Add(this.deletePresetBtn);
            this.panel1.Controls.Add(this.newPresetBtn);
            this.panel1.Controls.Add(this.presetNameTB);
            this.panel1.Controls.Add(this.savePresetBtn);
            this.panel1.Controls.Add(this.presetComboBoxLbl);
            this.panel1.Controls.Add(this.presetComboBox);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(881, 618);
            this.panel1.TabIndex = 35;
            // 
            // addNoneToAllModBtn
            // 
            this.addNoneToAllModBtn.Location = new System.Drawing.Point(13, 575);
            this.addNoneToAllModBtn.Name = "addNoneToAllModBtn";
            this.addNoneToAllModBtn.Size = new System.Drawing.Size(190, 30);
            this.addNoneToAllModBtn.TabIndex = 1045;
            this.addNoneToAllModBtn.Text = "Add None Modifer to All";
            this.addNoneToAllModBtn.UseVisualStyleBackColor = true;
            // 
            // ignoreModLogicCB
            // 
            this.ignoreModLogicCB.AutoSize = true;
            this.ignoreModLogicCB.Enabled = false;
            this.ignoreModLogicCB.Location = new System.Drawing.Point(704, 40);
            this.ignoreModLogicCB.Name = "ignoreModLogicCB";
            this.ignoreModLogicCB.Size = new System.Drawing.Size(174, 22);
            this.ignoreModLogicCB.TabIndex = 1044;
            this.ignoreModLogicCB.Text = "Ignore Modifier Logic";
            this.ignoreModLogicCB.UseVisualStyleBackColor = true;
            // 
            // presetActiveCB
            // 
            this.presetActiveCB.AutoSize = true;
            this.presetActiveCB.Enabled = false;
            this.presetActiveCB.Location = new System.Drawing.Point(579, 40);
            this.presetActiveCB.Name = "presetActiveCB";
            this.presetActiveCB.Size = new System.Drawing.Size(119, 22);
            this.presetActiveCB.TabIndex = 1043;
            this.presetActiveCB.Text = "Preset Active";
            this.presetActiveCB.UseVisualStyleBackColor = true;
            this.presetActiveCB.CheckedChanged += new System.EventHandler(this.presetActiveCB_CheckedChanged);
            // 
            // enablePqrsCB
            // 
            this.enablePqrsCB.AutoSize = true;
            this.enablePqrsCB.Enabled = false;
            this.enablePqrsCB.Location = new System.Drawing.Point(743, 7);
            this.enablePqrsCB.Name = "enablePqrsCB";
            this.enablePqrsCB.Size = new System.Drawing.Size(125, 22);
            this.enablePqrsCB.TabIndex = 1042;
            this.enablePqrsCB.Text = "Enable PQRS";
            this.enablePqrsCB.UseVisualStyleBackColor = true;
            this.enablePqrsCB.CheckedChanged += new System.EventHandler(this.enablePqrsCB_CheckedChanged);
            // 
            // copyPresetBtn
            // 
            this.copyPresetBtn.Enabled = false;
            this.copyPresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyPresetBtn.Location = new System.Drawing.Point(194, 35);
            this.copyPresetBtn.Name = "copyPresetBtn";
            this.copyPresetBtn.Size = new System.Drawing.Size(83, 27);
            this.copyPresetBtn.TabIndex = 1041;
            this.copyPresetBtn.Text = "Copy Preset";
            this.copyPresetBtn.UseVisualStyleBackColor = true;
            this.copyPresetBtn.Click += new System.EventHandler(this.copyPresetBtn_Click);
            // 
            // deletePresetBtn
            // 
            this.deletePresetBtn.Enabled = false;
            this.deletePresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deletePresetBtn.Location = new System.Drawing.Point(103, 35);
            this.deletePresetBtn.Name = "deletePresetBtn";
            this.deletePresetBtn.Size = new System.Drawing.Size(85, 27);
            this.deletePresetBtn.TabIndex = 1040;
            this.deletePresetBtn.Text = "Delete Preset";
            this.deletePresetBtn.UseVisualStyleBackColor = true;
            this.deletePresetBtn.Click += new System.EventHandler(this.deletePresetBtn_Click);
            // 
            // newPresetBtn
            // 
            this.newPresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newPresetBtn.Location = new System.Drawing.Point(283, 35);
            this.newPresetBtn.Name = "newPresetBtn";
            this.newPresetBtn.Size = new System.Drawing.Size(80, 27);
            this.newPresetBtn.TabIndex = 1039;
            this.newPresetBtn.Text = "New Preset";
            this.newPresetBtn.UseVisualStyleBackColor = true;
            this.newPresetBtn.Click += new System.EventHandler(this.newPresetBtn_Click);
            // 
            // presetNameTB
            // 
            this.presetNameTB.Location = new System.Drawing.Point(324, 6);
            this.presetNameTB.Name = "presetNameTB";
            this.presetNameTB.Size = new System.Drawing.Size(286, 26);
            this.presetNameTB.TabIndex = 1038;
            // 
            // savePresetBtn
            // 
            this.savePresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.savePresetBtn.Location = new System.Drawing.Point(13, 35);
            this.savePresetBtn.Name = "savePresetBtn";
            this.savePresetBtn.Size = new System.Drawing.Size(84, 27);
            this.savePresetBtn.TabIndex = 1037;
            this.savePresetBtn.Text = "Save Preset";
            this.savePresetBtn.UseVisualStyleBackColor = true;
            this.savePresetBtn.Click += new System.EventHandler(this.savePresetBtn_Click);
            // 
            // presetComboBoxLbl
            // 
            this.presetComboBoxLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.presetComboBoxLbl.ForeColor = System.Drawing.Color.Navy;
            this.presetComboBoxLbl.Location = new System.Drawing.Point(10, 9);
            this.presetComboBoxLbl.Name = "presetComboBoxLbl";
            this.presetComboBoxLbl.Size = new System.Drawing.Size(60, 23);
            this.presetComboBoxLbl.TabIndex = 1035;
            this.presetComboBoxLbl.Text = "Preset:";
            // 
            // presetComboBox
            // 
            this.presetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presetComboBox.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.presetComboBox.Location = new System.Drawing.Point(76, 7);
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.Size = new System.Drawing.Size(233, 25);
            this.presetComboBox.TabIndex = 1036;
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
            // 
            // exportPresetBtn
            // 
            this.exportPresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportPresetBtn.Location = new System.Drawing.Point(369, 35);
            this.exportPresetBtn.Name = "exportPresetBtn";
            this.exportPresetBtn.Size = new System.Drawing.Size(84, 27);
            this.exportPresetBtn.TabIndex = 1046;
            this.exportPresetBtn.Text = "Export Preset";
            this.exportPresetBtn.UseVisualStyleBackColor = true;
            this.exportPresetBtn.Click += new System.EventHandler(this.exportPresetBtn_Click);
            // 
            // importPresetBtn
            // 
            this.importPresetBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importPresetBtn.Location = new System.Drawing.Point(459, 35);
            this.importPresetBtn.Name = "importPresetBtn";
            this.importPresetBtn.Size = new System.Drawing.Size(84, 27);
            this.importPresetBtn.TabIndex = 1047;
            this.importPresetBtn.Text = "Import Preset";
            this.importPresetBtn.UseVisualStyleBackColor = true;
            this.importPresetBtn.Click += new System.EventHandler(this.importPresetBtn_Click);
            // 
            // adminPage_pqrs
            // 
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "adminPage_pqrs";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each call creates a new grid bound to the admin and adds it to panel1 below the button
        /// row, at y = 72. The constructor calls it once.
        /// </summary>
        public void setupPqrsGridField()
        {
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.pqrsGridField = new Callaren.PqrsGridField(this.admin);
            this.pqrsGridField.AutoGenerateColumns = false;
            this.pqrsGridField.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.pqrsGridField.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.pqrsGridField.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pqrsGridField.EditMode = DataGridViewEditMode.EditOnEnter;
            this.pqrsGridField.GridColor = System.Drawing.Color.Navy;
            this.pqrsGridField.Location = new System.Drawing.Point(13, 72);
            this.pqrsGridField.MultiSelect = false;
            this.pqrsGridField.Name = "pqrsGridField";
            this.pqrsGridField.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.pqrsGridField.RowHeadersVisible = false;
            this.pqrsGridField.Size = new System.Drawing.Size(854, 500);
            this.pqrsGridField.TabIndex = 1036;
            this.panel1.Controls.Add(this.pqrsGridField);
        }

        /// <summary>
        /// The sender carries the command. A CommandWrapper supplies a ready collection from copy
        /// or import. A Boolean sets whether the grid validates. Anything else is a plain button
        /// click. Static presets are refused only for button clicks.
        /// </summary>
        private void savePresetBtn_Click(object sender, EventArgs e)
        {
            CommandWrapper cw = null;
            if (sender != null) { if (sender is CommandWrapper) { cw = (CommandWrapper)sender; } }
            if (cw == null)
            {
                if (this.presetComboBox.SelectedItem != null)
                {
                    PqrsPresetCollection test = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
                    if (test.isStatic)
                    {
                        MessageBox.Show("You cannot edit the default PQRS preset.", "Warning");
                        return;
                    }//if
                }//if
            }//if
            PqrsPresetCollection copy = null;
            // A collection from a wrapper does not go through the grid and counts as validated.
            if (cw != null) { if (cw.copy != null){ copy = cw.copy; } }
            Boolean validated = false;
            if (copy == null)
            {
                Boolean validate = true;
                if (sender != null) { if (sender is Boolean) { validate = (Boolean)sender; } }
                // Reads the collection from the grid; validated reports whether the grid accepted
                // it, and only then is anything stored.
                copy = this.pqrsGridField.savePreset(validate,false, ref validated);
            }
            else
                validated = true;
            if (validated)
            {
               
                // This also applies to copied and imported collections, so they take the checkbox
                // state that is currently shown.
                copy.ignoreModLogic = this.ignoreModLogicCB.Checked;
                this.admin.updatePqrsDefaultCollection(copy);
                if (validated)
                {
                    Boolean flag = false;
                    // A collection not yet listed is appended to both the bundle list and the
                    // combo box. A listed one causes a reload from the bundle list, which also
                    // clears the form through newPresetBtn_Click, before it is selected again.
                    if (!this.presetComboBox.Items.Contains(copy))
                    {
                        this.defaultBundle.defaultCollList.Add(copy);
                        this.presetComboBox.Items.Add(copy);
                        flag = true;
                    }//if
                    if (!flag)
                        this.reloadPresetComboBox();
                    // The selection change reloads the grid from the stored collection, so the
                    // display matches what was saved.
                    this.presetComboBox.SelectedItem = copy;
                    this.modified = true;
                }//if validate
            }//if
        }//savePresetBtn_Click

        /// <summary>
        /// Removes the preset from the bundle list first, so the reload leaves it out, then deletes
        /// it through the admin. Static presets are refused. With nothing selected, it only clears
        /// the form like New Preset.
        /// </summary>
        private void deletePresetBtn_Click(object sender, EventArgs e)
        {

            if (this.presetComboBox.SelectedItem != null)
            {
                PqrsPresetCollection target = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
                if (!target.isStatic)
                {
                    this.defaultBundle.defaultCollList.Remove(target);
                    this.reloadPresetComboBox();
                    this.admin.deletePqrsDefaultCollection(target);
                    this.modified = true;
                }
                else
                    MessageBox.Show("You cannot delete the default PQRS preset.", "Warning");
            }//if
            else
                this.newPresetBtn_Click(null, null);
        }//deletePresetBtn_Click

        /// <summary>
        /// Clears the form for a new preset. Clearing the selection fires
        /// presetComboBox_SelectedIndexChanged with no item, unless that handler is detached, as it
        /// is in reloadPresetComboBox.
        /// </summary>
        private void newPresetBtn_Click(object sender, EventArgs e)
        {
            this.presetNameTB.Text = "";
            this.presetComboBox.SelectedItem = null;
            // Detached so that unchecking does not mark the previously selected preset inactive
            // through presetActiveCB_CheckedChanged.
            this.presetActiveCB.CheckedChanged -= new System.EventHandler(this.presetActiveCB_CheckedChanged);
            this.presetActiveCB.Checked = false;
            this.presetActiveCB.CheckedChanged += new System.EventHandler(this.presetActiveCB_CheckedChanged);
            this.ignoreModLogicCB.Checked = false;
            this.pqrsGridField.reset();
        }//newPresetBtn_Click

        /// <summary>
        /// Detaches itself and the active-box handler while it fills the controls, so that setting
        /// presetActiveCB.Checked does not write an active state back to the admin.
        /// </summary>
        public void presetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.presetComboBox.SelectedIndexChanged -= new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
            this.presetActiveCB.CheckedChanged -= new System.EventHandler(this.presetActiveCB_CheckedChanged);
            if (this.presetComboBox.SelectedItem != null)
            {
                PqrsPresetCollection ppc = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
                this.presetNameTB.Text = ppc.name;
                this.pqrsGridField.loadPreset(ppc);

                this.presetActiveCB.Checked = ppc.active;
                this.ignoreModLogicCB.Checked = ppc.ignoreModLogic;
                this.deletePresetBtn.Enabled = true;
                this.copyPresetBtn.Enabled = true;
                this.presetActiveCB.Enabled = true;
              // Static presets can be viewed and marked active, but their modifier-logic flag and
              // the add-none button stay locked.
              this.ignoreModLogicCB.Enabled = !ppc.isStatic;
                this.addNoneToAllModBtn.Enabled = !ppc.isStatic;
            }//if
            else
            {
                
                // With no selection the form is in new-preset mode: delete, copy and active are
                // locked, and modifier options can be edited.
                this.ignoreModLogicCB.Checked = false;
                this.deletePresetBtn.Enabled = false;
                this.copyPresetBtn.Enabled = false;
                this.presetActiveCB.Enabled = false;
                this.ignoreModLogicCB.Enabled =true;
                this.addNoneToAllModBtn.Enabled = true;
            }//else
            this.presetActiveCB.CheckedChanged += new System.EventHandler(this.presetActiveCB_CheckedChanged);
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
        }//presetComboBox_SelectedIndexChanged

        /// <summary>
        /// Rebuilds the combo box from defaultCollList while its handler is detached, so the
        /// cleared selection does not run presetComboBox_SelectedIndexChanged, and the form is
        /// cleared through newPresetBtn_Click.
        /// </summary>
        private void reloadPresetComboBox()
        {
            this.presetComboBox.SelectedIndexChanged -= new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
            this.presetComboBox.Items.Clear();
            this.presetComboBox.Items.AddRange(this.defaultBundle.defaultCollList.ToArray());
            this.newPresetBtn_Click(null, null);
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
        }//reloadPresetComboBox

        /// <summary>
        /// Saves a clone of the selected preset as a new, non-static preset through
        /// savePresetBtn_Click. Because it is sent in a wrapper, it skips the grid and the static
        /// check. For example, "Standard" is saved as "Standard (Copy)".
        /// </summary>
        private void copyPresetBtn_Click(object sender, EventArgs e)
        {
            if (this.presetComboBox.SelectedItem == null)
                return;
            if (!(this.presetComboBox.SelectedItem is PqrsPresetCollection))
                return;
            PqrsPresetCollection temp = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
            PqrsPresetCollection copy = VelteRix.BasicUtilities.clone<PqrsPresetCollection>(temp, true, true, null);
            copy.isStatic = false;
            // The id is set to -1, as import also does.
            copy.id = -1;
            copy.name = copy.name + " (Copy)";
            CommandWrapper wrapper = new CommandWrapper(true, copy);
            this.savePresetBtn_Click(wrapper, null);
        }//copyPresetBtn

        /// <summary>
        /// Exports what is in the grid, validated, so unsaved edits are included. The text is the
        /// XML from XmlSerializeToString, and an empty result stops the export. For a preset named
        /// "Standard" the suggested file name is "PQRS_Preset_Export-Standard".
        /// </summary>
        private void exportPresetBtn_Click(object sender, EventArgs e)
        {

            Boolean validate = false;
            PqrsPresetCollection ppc = this.pqrsGridField.savePreset(true,false, ref validate);
            if(validate)
            {
                if (ppc != null)
                {
                    string str = normeto.libs.NORMETOAdmin.XmlSerializeToString(ppc);
                    if (string.IsNullOrEmpty(str))
                        return;
                    System.IO.Stream myStream = null;

                    SaveFileDialog sfd = new SaveFileDialog();

                    sfd.FileName = "PQRS_Preset_Export-" + ppc.name;
                    sfd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";

                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if ((myStream = sfd.OpenFile()) != null)
                        {
                            using (StreamWriter sw = new StreamWriter(myStream))
                            {
                                sw.WriteLine(str);
                            }
                            myStream.Close();
                        }
                    }
                }//if
            }//if
        }// exportPresetBtn_Click

        /// <summary>
        /// Reads the whole chosen file as text, turns it into a PqrsPresetCollection and saves it
        /// as a new preset through a wrapper. A cancelled dialog leaves str null and ends at the
        /// null check. A read error or a failed conversion shows a warning and stops.
        /// </summary>
        private void importPresetBtn_Click(object sender, EventArgs e)
        {

            string str = null;
            System.IO.Stream fileStream = null;

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
           
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                try
                {
                    if ((fileStream = ofd.OpenFile()) != null)
                    {
                        StreamReader sr = new StreamReader(fileStream);
                        str = sr.ReadToEnd();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not read file from disk.", "Warning");
                    return;
                }
                
            }//if
            PqrsPresetCollection ppc = null;
            if (!string.IsNullOrEmpty(str))
            {
                ppc = normeto.libs.NORMETOAdmin.XmlDeserializeFromString<PqrsPresetCollection>(str);
                if (ppc == null)
                {
                    MessageBox.Show("Could not open a PQRS Preset from the text file.", "Warning");
                    return;
                }
            }//if
            if (ppc == null)
                return;
            // For example, an exported preset named "Standard" comes back as "Standard (Import)".
            ppc.name += " (Import)";
            ppc.id = -1;
            CommandWrapper wrapper = new CommandWrapper(false, ppc);
            this.savePresetBtn_Click(wrapper, null);
        }//importPresetBtn

        /// <summary>
        /// Detached for the whole handler, so that unchecking the box here does not call the
        /// handler again.
        /// </summary>
        private void enablePqrsCB_CheckedChanged(object sender, EventArgs e)
        {
            this.enablePqrsCB.CheckedChanged -= new System.EventHandler(this.enablePqrsCB_CheckedChanged);
            if (enablePqrsCB.Checked)
            {
                // With an empty preset list, checking the box does nothing here and the box stays
                // checked.
                if (this.defaultBundle.defaultCollList.Count > 0)
                {
                    PqrsPresetCollection temp = null;
                    Boolean param = this.defaultBundle.activeSet(ref temp);
                    if (param)
                    {
                        // Shows the active preset, loading it into the grid, before PQRS is
                        // switched on.
                        this.presetComboBox.SelectedItem = temp;
                        this.admin.enablePqrs();
                    }
                    else
                    {
                        this.enablePqrsCB.Checked = false;
                        MessageBox.Show("Please set a preset as active before enabling PQRS triggers.", "Warning");
                    }
                }//if
            }//if
            else
                this.admin.disablePqrs();
            enablePqrsCB.CheckedChanged += new System.EventHandler(this.enablePqrsCB_CheckedChanged);
        }//enablePqrsCB_CheckedChanged

        /// <summary>
        /// Keeps at most one preset active. Checking the box marks every other collection inactive
        /// and stores each one, then stores the selected one as active. Unchecking stores the
        /// selected one as inactive and locks the enable box. Setting that box's Checked to false
        /// runs enablePqrsCB_CheckedChanged, which calls disablePqrs.
        /// </summary>
        private void presetActiveCB_CheckedChanged(object sender, EventArgs e)
        {
            this.presetActiveCB.CheckedChanged -= new System.EventHandler(this.presetActiveCB_CheckedChanged);
            if (presetActiveCB.Checked)
            {
                if (this.presetComboBox.SelectedItem == null)
                {
                    MessageBox.Show("Please create, name and save a preset before setting it as active.", "Warning");
                    // Reverts the tick; with no selection, unchecking only shows a warning.
                    this.presetActiveCB.Checked = false;
                }//if
                else
                {
                    PqrsPresetCollection ppc = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
                    foreach (PqrsPresetCollection ppc2 in this.defaultBundle.defaultCollList)
                    {
                        // Compared with ==, so only the selected object itself is skipped.
                        if (ppc2 == ppc)
                            continue;
                        ppc2.active = false;
                        this.admin.updatePqrsDefaultCollection(ppc2);
                    }//foreach
                    ppc.active = true;
                    this.admin.updatePqrsDefaultCollection(ppc);
                    this.enablePqrsCB.Enabled = true;
                }//else
            }//if
            else
            {
                if (this.presetComboBox.SelectedItem == null)
                    MessageBox.Show("Please create, name and save a preset before setting it as inactive.", "Warning");
                else
                {
                    PqrsPresetCollection ppc = (PqrsPresetCollection)this.presetComboBox.SelectedItem;
                    ppc.active = false;
                    this.admin.updatePqrsDefaultCollection(ppc);
                    this.enablePqrsCB.Enabled = false;
                    this.enablePqrsCB.Checked = false;
                }//else
            }//else
            this.presetActiveCB.CheckedChanged += new System.EventHandler(this.presetActiveCB_CheckedChanged);
        }//presetActiveCB_CheckedChanged

        #endregion
       
        /// <summary>
        /// Sent as the sender to savePresetBtn_Click to supply a finished collection. copying is
        /// true from copy and false from import, and it is not read in this class.
        /// </summary>
        public class CommandWrapper
        {
            public PqrsPresetCollection copy;
            public bool copying = false;
            public CommandWrapper(bool copying, PqrsPresetCollection copy)
            {
                this.copying = copying;
                this.copy = copy;
            }//constructor
        }//CommandWrapper
         
    }//adminPage_pqrs
}//namespace Insight3
