/*
 * Designer half of the market dialog. It builds three panels stacked down the form: the top one
 * holds Save and Close, the middle one holds the name box, the don't-display check box and three
 * mode radio buttons, and the bottom one holds three group boxes at the same point and size, so
 * that load can show one at a time. It also creates two context menus whose item Name values the
 * constructor uses as lookup keys.
 */
namespace Insight3 {
    using normeto.libs;
    partial class adminPage_def_market {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The context menus and the binding source were created with the components container,
            // so disposing it releases them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_def_market));
            this.marketingContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.marketingShortContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainPanel = new normeto.libs.NORMETOPanel();
            this.saveBtn = new System.Windows.Forms.Button();
            this.modePanel = new normeto.libs.NORMETOPanel();
            this.dontShowNameCB = new normeto.libs.NORMETOCheckBox();
            this.nameLbl = new CNILabel();
            this.nameTB = new normeto.libs.NORMETOTextBox();
            this.modeLabel = new CNILabel();
            this.checkBoxRadBtn = new System.Windows.Forms.RadioButton();
            this.comboBoxRadBtn = new System.Windows.Forms.RadioButton();
            this.textBoxRadBtn = new System.Windows.Forms.RadioButton();
            this.editPanel = new normeto.libs.NORMETOPanel();
            this.comboBoxModeGB = new normeto.libs.NORMETOGroupBox();
            this.marketNameLV = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.addBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.checkBoxModeGB = new normeto.libs.NORMETOGroupBox();
            this.checkBoxModeTB = new normeto.libs.NORMETOTextBox();
            this.marketNameLbl = new CNILabel();
            this.checkBoxModeLbl = new CNILabel();
            this.textBoxModeGB = new normeto.libs.NORMETOGroupBox();
            this.textBoxModeLbl = new CNILabel();
            this.marketBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.marketingContextMenu.SuspendLayout();
            this.marketingShortContextMenu.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.modePanel.SuspendLayout();
            this.editPanel.SuspendLayout();
            this.comboBoxModeGB.SuspendLayout();
            this.checkBoxModeGB.SuspendLayout();
            this.textBoxModeGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marketBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // marketingContextMenu
            // 
            this.marketingContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeMenuItem,
            this.editMenuItem,
            this.addMenuItem});
            this.marketingContextMenu.Name = "timeClockContextMenu";
            this.marketingContextMenu.Size = new System.Drawing.Size(118, 70);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Name = "removeMenuItem";
            this.removeMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeMenuItem.Text = "Remove";
            // 
            // editMenuItem
            // 
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Size = new System.Drawing.Size(117, 22);
            this.editMenuItem.Text = "Edit";
            // 
            // addMenuItem
            // 
            this.addMenuItem.Name = "addMenuItem";
            this.addMenuItem.Size = new System.Drawing.Size(117, 22);
            this.addMenuItem.Text = "Add";
            // 
            // marketingShortContextMenu
            // 
            this.marketingShortContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMenuItem2});
            this.marketingShortContextMenu.Name = "timeClockShortContextMenu";
            this.marketingShortContextMenu.Size = new System.Drawing.Size(97, 26);
            // 
            // addMenuItem2
            // 
            this.addMenuItem2.Name = "addMenuItem2";
            this.addMenuItem2.Size = new System.Drawing.Size(96, 22);
            this.addMenuItem2.Text = "Add";
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.saveBtn);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(407, 44);
            this.mainPanel.TabIndex = 30;
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(252, 3);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(152, 32);
            this.saveBtn.TabIndex = 5;
            this.saveBtn.Text = "Save and Close";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // modePanel
            // 
            this.modePanel.Controls.Add(this.dontShowNameCB);
            this.modePanel.Controls.Add(this.nameLbl);
            this.modePanel.Controls.Add(this.nameTB);
            this.modePanel.Controls.Add(this.modeLabel);
            this.modePanel.Controls.Add(this.checkBoxRadBtn);
            this.modePanel.Controls.Add(this.comboBoxRadBtn);
            this.modePanel.Controls.Add(this.textBoxRadBtn);
            this.modePanel.Location = new System.Drawing.Point(0, 47);
            this.modePanel.Name = "modePanel";
            this.modePanel.Size = new System.Drawing.Size(407, 63);
            this.modePanel.TabIndex = 35;
            // 
            // dontShowNameCB
            // 
            this.dontShowNameCB.AutoSize = true;
            this.dontShowNameCB.ForeColor = System.Drawing.Color.Navy;
            this.dontShowNameCB.Location = new System.Drawing.Point(285, 36);
            this.dontShowNameCB.Name = "dontShowNameCB";
            this.dontShowNameCB.Size = new System.Drawing.Size(119, 17);
            this.dontShowNameCB.TabIndex = 38;
            this.dontShowNameCB.Text = "Don\'t Display Name";
            this.dontShowNameCB.UseVisualStyleBackColor = true;
            // 
            // nameLbl
            // 
            this.nameLbl.AutoSize = true;
            this.nameLbl.ForeColor = System.Drawing.Color.Navy;
            this.nameLbl.Location = new System.Drawing.Point(12, 12);
            this.nameLbl.Name = "nameLbl";
            this.nameLbl.Size = new System.Drawing.Size(38, 13);
            this.nameLbl.TabIndex = 37;
            this.nameLbl.Text = "Name:";
            // 
            // nameTB
            // 
            this.nameTB.Location = new System.Drawing.Point(55, 9);
            this.nameTB.Name = "nameTB";
            this.nameTB.Size = new System.Drawing.Size(343, 20);
            this.nameTB.TabIndex = 0;
            // 
            // modeLabel
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.ForeColor = System.Drawing.Color.Navy;
            this.modeLabel.Location = new System.Drawing.Point(12, 37);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(37, 13);
            this.modeLabel.TabIndex = 34;
            this.modeLabel.Text = "Mode:";
            // 
            // checkBoxRadBtn
            // 
            this.checkBoxRadBtn.AutoSize = true;
            this.checkBoxRadBtn.Location = new System.Drawing.Point(55, 35);
            this.checkBoxRadBtn.Name = "checkBoxRadBtn";
            this.checkBoxRadBtn.Size = new System.Drawing.Size(74, 17);
            this.checkBoxRadBtn.TabIndex = 1;
            this.checkBoxRadBtn.TabStop = true;
            this.checkBoxRadBtn.Text = "CheckBox";
            this.checkBoxRadBtn.UseVisualStyleBackColor = true;
            // 
            // comboBoxRadBtn
            // 
            this.comboBoxRadBtn.AutoSize = true;
            this.comboBoxRadBtn.Location = new System.Drawing.Point(205, 35);
            this.comboBoxRadBtn.Name = "comboBoxRadBtn";
            this.comboBoxRadBtn.Size = new System.Drawing.Size(76, 17);
            this.comboBoxRadBtn.TabIndex = 3;
            this.comboBoxRadBtn.TabStop = true;
            this.comboBoxRadBtn.Text = "ComboBox";
            this.comboBoxRadBtn.UseVisualStyleBackColor = true;
            // 
            // textBoxRadBtn
            // 
            this.textBoxRadBtn.AutoSize = true;
            this.textBoxRadBtn.Location = new System.Drawing.Point(135, 35);
            this.textBoxRadBtn.Name = "textBoxRadBtn";
            this.textBoxRadBtn.Size = new System.Drawing.Size(64, 17);
            this.textBoxRadBtn.TabIndex = 2;
            this.textBoxRadBtn.TabStop = true;
            this.textBoxRadBtn.Text = "TextBox";
            this.textBoxRadBtn.UseVisualStyleBackColor = true;
            // 
            // editPanel
            // 
            this.editPanel.Controls.Add(this.comboBoxModeGB);
            this.editPanel.Controls.Add(this.checkBoxModeGB);
            this.editPanel.Controls.Add(this.textBoxModeGB);
            this.editPanel.Location = new System.Drawing.Point(0, 116);
            this.editPanel.Name = "editPanel";
            this.editPanel.Size = new System.Drawing.Size(407, 318);
            this.editPanel.TabIndex = 36;
            // 
            // comboBoxModeGB
            // 
            this.comboBoxModeGB.Controls.Add(this.marketNameLV);
            this.comboBoxModeGB.Controls.Add(this.addBtn);
            this.comboBoxModeGB.Controls.Add(this.editBtn);
            this.comboBoxModeGB.Controls.Add(this.deleteBtn);
            this.comboBoxModeGB.Location = new System.Drawing.Point(15, 3);
            this.comboBoxModeGB.Name = "comboBoxModeGB";
            this.comboBoxModeGB.Size = new System.Drawing.Size(372, 304);
            this.comboBoxModeGB.TabIndex = 29;
            this.comboBoxModeGB.TabStop = false;
            this.comboBoxModeGB.Text = "ComboBox Mode";
            // 
            // marketNameLV
            // 
            this.marketNameLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marketNameLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10});
            this.marketNameLV.FullRowSelect = true;
            this.marketNameLV.GridLines = true;
            this.marketNameLV.HideSelection = false;
            this.marketNameLV.Location = new System.Drawing.Point(12, 19);
            this.marketNameLV.Name = "marketNameLV";
            this.marketNameLV.Size = new System.Drawing.Size(347, 240);
            this.marketNameLV.TabIndex = 25;
            this.marketNameLV.UseCompatibleStateImageBehavior = false;
            this.marketNameLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Market Name";
            this.columnHeader10.Width = 342;
            // 
            // addBtn
            // 
            this.addBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.addBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addBtn.ForeColor = System.Drawing.Color.White;
            this.addBtn.Location = new System.Drawing.Point(12, 266);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(112, 32);
            this.addBtn.TabIndex = 22;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = false;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.editBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.editBtn.ForeColor = System.Drawing.Color.White;
            this.editBtn.Location = new System.Drawing.Point(129, 266);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(112, 32);
            this.editBtn.TabIndex = 23;
            this.editBtn.Text = "Edit";
            this.editBtn.UseVisualStyleBackColor = false;
            this.editBtn.Click += new System.EventHandler(this.editBtn_Click);
            // 
            // deleteBtn
            // 
            this.deleteBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.deleteBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.deleteBtn.ForeColor = System.Drawing.Color.White;
            this.deleteBtn.Location = new System.Drawing.Point(247, 266);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(112, 32);
            this.deleteBtn.TabIndex = 24;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // checkBoxModeGB
            // 
            this.checkBoxModeGB.Controls.Add(this.checkBoxModeTB);
            this.checkBoxModeGB.Controls.Add(this.marketNameLbl);
            this.checkBoxModeGB.Controls.Add(this.checkBoxModeLbl);
            this.checkBoxModeGB.Location = new System.Drawing.Point(15, 3);
            this.checkBoxModeGB.Name = "checkBoxModeGB";
            this.checkBoxModeGB.Size = new System.Drawing.Size(372, 304);
            this.checkBoxModeGB.TabIndex = 31;
            this.checkBoxModeGB.TabStop = false;
            this.checkBoxModeGB.Text = "CheckBox Mode";
            // 
            // checkBoxModeTB
            // 
            this.checkBoxModeTB.Location = new System.Drawing.Point(86, 51);
            this.checkBoxModeTB.Name = "checkBoxModeTB";
            this.checkBoxModeTB.Size = new System.Drawing.Size(279, 20);
            this.checkBoxModeTB.TabIndex = 4;
            // 
            // marketNameLbl
            // 
            this.marketNameLbl.AutoSize = true;
            this.marketNameLbl.ForeColor = System.Drawing.Color.Navy;
            this.marketNameLbl.Location = new System.Drawing.Point(6, 54);
            this.marketNameLbl.Name = "marketNameLbl";
            this.marketNameLbl.Size = new System.Drawing.Size(74, 13);
            this.marketNameLbl.TabIndex = 31;
            this.marketNameLbl.Text = "Market Name:";
            // 
            // checkBoxModeLbl
            // 
            this.checkBoxModeLbl.AutoSize = true;
            this.checkBoxModeLbl.ForeColor = System.Drawing.Color.Navy;
            this.checkBoxModeLbl.Location = new System.Drawing.Point(6, 19);
            this.checkBoxModeLbl.Name = "checkBoxModeLbl";
            this.checkBoxModeLbl.Size = new System.Drawing.Size(300, 13);
            this.checkBoxModeLbl.TabIndex = 30;
            this.checkBoxModeLbl.Text = "CheckBox Mode: A CheckBox will be next to the market name";
            // 
            // textBoxModeGB
            // 
            this.textBoxModeGB.Controls.Add(this.textBoxModeLbl);
            this.textBoxModeGB.Location = new System.Drawing.Point(15, 3);
            this.textBoxModeGB.Name = "textBoxModeGB";
            this.textBoxModeGB.Size = new System.Drawing.Size(372, 304);
            this.textBoxModeGB.TabIndex = 30;
            this.textBoxModeGB.TabStop = false;
            this.textBoxModeGB.Text = "TextBox Mode";
            // 
            // textBoxModeLbl
            // 
            this.textBoxModeLbl.AutoSize = true;
            this.textBoxModeLbl.ForeColor = System.Drawing.Color.Navy;
            this.textBoxModeLbl.Location = new System.Drawing.Point(6, 19);
            this.textBoxModeLbl.Name = "textBoxModeLbl";
            this.textBoxModeLbl.Size = new System.Drawing.Size(177, 13);
            this.textBoxModeLbl.TabIndex = 29;
            this.textBoxModeLbl.Text = "TextBox Mode: Manually set Market";
            // 
            // marketBindingSource
            // 
            this.marketBindingSource.DataSource = typeof(normeto.libs.Market);
            // 
            // adminPage_def_market
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 437);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.modePanel);
            this.Controls.Add(this.editPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "adminPage_def_market";
            this.Text = "Marketing Information";
            this.marketingContextMenu.ResumeLayout(false);
            this.marketingShortContextMenu.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.modePanel.ResumeLayout(false);
            this.modePanel.PerformLayout();
            this.editPanel.ResumeLayout(false);
            this.comboBoxModeGB.ResumeLayout(false);
            this.checkBoxModeGB.ResumeLayout(false);
            this.checkBoxModeGB.PerformLayout();
            this.textBoxModeGB.ResumeLayout(false);
            this.textBoxModeGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marketBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.Button editBtn;
        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.BindingSource marketBindingSource;
        private normeto.libs.NORMETOGroupBox comboBoxModeGB;
        private normeto.libs.NORMETOPanel mainPanel;
        private System.Windows.Forms.ListView marketNameLV;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private CNILabel modeLabel;
        /// <summary>
        /// These three share modePanel as their parent, so WinForms lets only one of them be
        /// checked at a time.
        /// </summary>
        private System.Windows.Forms.RadioButton checkBoxRadBtn;
        private System.Windows.Forms.RadioButton textBoxRadBtn;
        private System.Windows.Forms.RadioButton comboBoxRadBtn;
        private normeto.libs.NORMETOGroupBox textBoxModeGB;
        private normeto.libs.NORMETOPanel modePanel;
        private normeto.libs.NORMETOPanel editPanel;
        private CNILabel textBoxModeLbl;
        private normeto.libs.NORMETOGroupBox checkBoxModeGB;
        private normeto.libs.NORMETOTextBox checkBoxModeTB;
        private CNILabel marketNameLbl;
        private CNILabel checkBoxModeLbl;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.ContextMenuStrip marketingContextMenu;
        /// <summary>
        /// The Name values set for these items in InitializeComponent must match the keys the
        /// constructor uses to attach Click handlers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addMenuItem;
        private System.Windows.Forms.ContextMenuStrip marketingShortContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addMenuItem2;
        private CNILabel nameLbl;
        private normeto.libs.NORMETOTextBox nameTB;
        private normeto.libs.NORMETOCheckBox dontShowNameCB;
    }
}
