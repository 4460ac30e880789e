namespace Callaren
{
    partial class recPage_clinicalNotes
    {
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_clinicalNotes));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.clinicalNote_lv = new normeto.libs.NORMETOListView();
            this.dateTime_lvc = new System.Windows.Forms.ColumnHeader();
            this.emp_lvc = new System.Windows.Forms.ColumnHeader();
            this.type_lvc = new System.Windows.Forms.ColumnHeader();
            this.note_lvc = new System.Windows.Forms.ColumnHeader();
            this.cniPanel1 = new normeto.libs.NORMETOPanel();
            this.cniGroupBox5 = new normeto.libs.NORMETOGroupBox();
            this.note_rtb = new System.Windows.Forms.RichTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.type_cmbBx = new System.Windows.Forms.ComboBox();
            this.newSelectBtn = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.emp_cmbBx = new System.Windows.Forms.ComboBox();
            this.date_dtp = new System.Windows.Forms.DateTimePicker();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            this.billCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.billAddMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billEditMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billRemoveMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billShortCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.billAddShortMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.diagAddMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagEditMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagRemoveMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagShortCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.diagAddShortMI = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cniPanel1.SuspendLayout();
            this.cniGroupBox5.SuspendLayout();
            this.billCMS.SuspendLayout();
            this.billShortCMS.SuspendLayout();
            this.diagCMS.SuspendLayout();
            this.diagShortCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.clinicalNote_lv);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.cniPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(760, 729);
            this.splitContainer1.SplitterDistance = 279;
            this.splitContainer1.TabIndex = 12;
            // 
            // clinicalNote_lv
            // 
            this.clinicalNote_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clinicalNote_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateTime_lvc,
            this.emp_lvc,
            this.type_lvc,
            this.note_lvc});
            this.clinicalNote_lv.FullRowSelect = true;
            this.clinicalNote_lv.HideSelection = false;
            this.clinicalNote_lv.Location = new System.Drawing.Point(0, 0);
            this.clinicalNote_lv.Name = "clinicalNote_lv";
            this.clinicalNote_lv.Size = new System.Drawing.Size(277, 727);
            this.clinicalNote_lv.TabIndex = 12;
            this.clinicalNote_lv.UseCompatibleStateImageBehavior = false;
            this.clinicalNote_lv.View = System.Windows.Forms.View.Details;
            this.clinicalNote_lv.DoubleClick += new System.EventHandler(this.clinicalNote_lv_DoubleClick);
            // 
            // dateTime_lvc
            // 
            this.dateTime_lvc.Text = "Date";
            this.dateTime_lvc.Width = 143;
            // 
            // emp_lvc
            // 
            this.emp_lvc.Text = "Employee";
            this.emp_lvc.Width = 200;
            // 
            // type_lvc
            // 
            this.type_lvc.Text = "Type";
            this.type_lvc.Width = 100;
            // 
            // note_lvc
            // 
            this.note_lvc.Text = "Note";
            this.note_lvc.Width = 200;
            // 
            // cniPanel1
            // 
            this.cniPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cniPanel1.AutoScroll = true;
            this.cniPanel1.Controls.Add(this.cniGroupBox5);
            this.cniPanel1.Location = new System.Drawing.Point(0, 0);
            this.cniPanel1.Name = "cniPanel1";
            this.cniPanel1.Size = new System.Drawing.Size(475, 727);
            this.cniPanel1.TabIndex = 12;
            // 
            // cniGroupBox5
            // 
            this.cniGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cniGroupBox5.Controls.Add(this.note_rtb);
            this.cniGroupBox5.Controls.Add(this.label14);
            this.cniGroupBox5.Controls.Add(this.type_cmbBx);
            this.cniGroupBox5.Controls.Add(this.newSelectBtn);
            this.cniGroupBox5.Controls.Add(this.label9);
            this.cniGroupBox5.Controls.Add(this.emp_cmbBx);
            this.cniGroupBox5.Controls.Add(this.date_dtp);
            this.cniGroupBox5.Controls.Add(this.deleteBtn);
            this.cniGroupBox5.Controls.Add(this.label10);
            this.cniGroupBox5.Controls.Add(this.label8);
            this.cniGroupBox5.Controls.Add(this.saveBtn);
            this.cniGroupBox5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cniGroupBox5.ForeColor = System.Drawing.Color.Navy;
            this.cniGroupBox5.Location = new System.Drawing.Point(3, 3);
            this.cniGroupBox5.Name = "cniGroupBox5";
            this.cniGroupBox5.Size = new System.Drawing.Size(469, 721);
            this.cniGroupBox5.TabIndex = 12;
            this.cniGroupBox5.TabStop = false;
            this.cniGroupBox5.Text = "Clinical Note:";
            // 
            // note_rtb
            // 
            this.note_rtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.note_rtb.Font = new System.Drawing.Font("Arial", 9.75F);
            this.note_rtb.Location = new System.Drawing.Point(6, 186);
            this.note_rtb.Name = "note_rtb";
            this.note_rtb.Size = new System.Drawing.Size(457, 529);
            this.note_rtb.TabIndex = 19;
            this.note_rtb.Text = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Navy;
            this.label14.Location = new System.Drawing.Point(8, 130);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 16);
            this.label14.TabIndex = 18;
            this.label14.Text = "Type:";
            // 
            // type_cmbBx
            // 
            this.type_cmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.type_cmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.type_cmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.type_cmbBx.FormattingEnabled = true;
            this.type_cmbBx.Location = new System.Drawing.Point(165, 128);
            this.type_cmbBx.Name = "type_cmbBx";
            this.type_cmbBx.Size = new System.Drawing.Size(296, 24);
            this.type_cmbBx.TabIndex = 8;
            // 
            // newSelectBtn
            // 
            this.newSelectBtn.BackColor = System.Drawing.Color.Navy;
            this.newSelectBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newSelectBtn.ForeColor = System.Drawing.Color.White;
            this.newSelectBtn.Location = new System.Drawing.Point(11, 24);
            this.newSelectBtn.Name = "newSelectBtn";
            this.newSelectBtn.Size = new System.Drawing.Size(75, 29);
            this.newSelectBtn.TabIndex = 0;
            this.newSelectBtn.Text = "New";
            this.newSelectBtn.UseVisualStyleBackColor = false;
            this.newSelectBtn.Click += new System.EventHandler(this.newBtn_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(8, 101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 16);
            this.label9.TabIndex = 11;
            this.label9.Text = "Doctor:";
            // 
            // emp_cmbBx
            // 
            this.emp_cmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.emp_cmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.emp_cmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emp_cmbBx.FormattingEnabled = true;
            this.emp_cmbBx.Location = new System.Drawing.Point(165, 98);
            this.emp_cmbBx.Name = "emp_cmbBx";
            this.emp_cmbBx.Size = new System.Drawing.Size(296, 24);
            this.emp_cmbBx.TabIndex = 7;
            // 
            // date_dtp
            // 
            this.date_dtp.CustomFormat = "yyyy/MM/dd hh:mm tt";
            this.date_dtp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.date_dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.date_dtp.Location = new System.Drawing.Point(165, 64);
            this.date_dtp.Name = "date_dtp";
            this.date_dtp.Size = new System.Drawing.Size(177, 22);
            this.date_dtp.TabIndex = 18;
            // 
            // deleteBtn
            // 
            this.deleteBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteBtn.ForeColor = System.Drawing.Color.White;
            this.deleteBtn.Location = new System.Drawing.Point(173, 24);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(75, 29);
            this.deleteBtn.TabIndex = 3;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Navy;
            this.label10.Location = new System.Drawing.Point(8, 66);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 16);
            this.label10.TabIndex = 13;
            this.label10.Text = "Date && Time:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Location = new System.Drawing.Point(9, 161);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "Note:";
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(92, 24);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 29);
            this.saveBtn.TabIndex = 1;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // billCMS
            // 
            this.billCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.billAddMI,
            this.billEditMI,
            this.billRemoveMI});
            this.billCMS.Name = "billCMS";
            this.billCMS.Size = new System.Drawing.Size(118, 70);
            // 
            // billAddMI
            // 
            this.billAddMI.Name = "billAddMI";
            this.billAddMI.Size = new System.Drawing.Size(117, 22);
            this.billAddMI.Text = "Add";
            // 
            // billEditMI
            // 
            this.billEditMI.Name = "billEditMI";
            this.billEditMI.Size = new System.Drawing.Size(117, 22);
            this.billEditMI.Text = "Edit";
            // 
            // billRemoveMI
            // 
            this.billRemoveMI.Name = "billRemoveMI";
            this.billRemoveMI.Size = new System.Drawing.Size(117, 22);
            this.billRemoveMI.Text = "Remove";
            // 
            // billShortCMS
            // 
            this.billShortCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.billAddShortMI});
            this.billShortCMS.Name = "billShortCMS";
            this.billShortCMS.Size = new System.Drawing.Size(97, 26);
            // 
            // billAddShortMI
            // 
            this.billAddShortMI.Name = "billAddShortMI";
            this.billAddShortMI.Size = new System.Drawing.Size(96, 22);
            this.billAddShortMI.Text = "Add";
            // 
            // diagCMS
            // 
            this.diagCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diagAddMI,
            this.diagEditMI,
            this.diagRemoveMI});
            this.diagCMS.Name = "diagCMS";
            this.diagCMS.Size = new System.Drawing.Size(118, 70);
            // 
            // diagAddMI
            // 
            this.diagAddMI.Name = "diagAddMI";
            this.diagAddMI.Size = new System.Drawing.Size(117, 22);
            this.diagAddMI.Text = "Add";
            // 
            // diagEditMI
            // 
            this.diagEditMI.Name = "diagEditMI";
            this.diagEditMI.Size = new System.Drawing.Size(117, 22);
            this.diagEditMI.Text = "Edit";
            // 
            // diagRemoveMI
            // 
            this.diagRemoveMI.Name = "diagRemoveMI";
            this.diagRemoveMI.Size = new System.Drawing.Size(117, 22);
            this.diagRemoveMI.Text = "Remove";
            // 
            // diagShortCMS
            // 
            this.diagShortCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diagAddShortMI});
            this.diagShortCMS.Name = "diagShortCMS";
            this.diagShortCMS.Size = new System.Drawing.Size(97, 26);
            // 
            // diagAddShortMI
            // 
            this.diagAddShortMI.Name = "diagAddShortMI";
            this.diagAddShortMI.Size = new System.Drawing.Size(96, 22);
            this.diagAddShortMI.Text = "Add";
            // 
            // recPage_clinicalNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(760, 729);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(748, 768);
            this.Name = "recPage_clinicalNotes";
            this.Text = "Clinical Notes";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cniPanel1.ResumeLayout(false);
            this.cniGroupBox5.ResumeLayout(false);
            this.cniGroupBox5.PerformLayout();
            this.billCMS.ResumeLayout(false);
            this.billShortCMS.ResumeLayout(false);
            this.diagCMS.ResumeLayout(false);
            this.diagShortCMS.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.SplitContainer splitContainer1;
        private normeto.libs.NORMETOListView clinicalNote_lv;
        private System.Windows.Forms.ContextMenuStrip billCMS;
        private System.Windows.Forms.ContextMenuStrip billShortCMS;
        private System.Windows.Forms.ContextMenuStrip diagCMS;
        private System.Windows.Forms.ContextMenuStrip diagShortCMS;
        private System.Windows.Forms.ToolStripMenuItem billAddMI;
        private System.Windows.Forms.ToolStripMenuItem billEditMI;
        private System.Windows.Forms.ToolStripMenuItem billRemoveMI;
        private System.Windows.Forms.ToolStripMenuItem billAddShortMI;
        private System.Windows.Forms.ToolStripMenuItem diagAddMI;
        private System.Windows.Forms.ToolStripMenuItem diagEditMI;
        private System.Windows.Forms.ToolStripMenuItem diagRemoveMI;
        private System.Windows.Forms.ToolStripMenuItem diagAddShortMI;
        private normeto.libs.NORMETOPanel cniPanel1;
        private normeto.libs.NORMETOGroupBox cniGroupBox5;
        private System.Windows.Forms.Button newSelectBtn;
        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox emp_cmbBx;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DateTimePicker date_dtp;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox type_cmbBx;
        private System.Windows.Forms.ColumnHeader dateTime_lvc;
        private System.Windows.Forms.ColumnHeader emp_lvc;
        private System.Windows.Forms.ColumnHeader type_lvc;
        private System.Windows.Forms.ColumnHeader note_lvc;
        private System.Windows.Forms.RichTextBox note_rtb;
    }
}
