using System;

namespace Callaren
{
    partial class adminPage_rslip
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtBilling3;
        private System.Windows.Forms.DataGridView dgvBilling3;
        private System.Windows.Forms.TextBox txtBilling2;
        private System.Windows.Forms.DataGridView dgvBilling2;
        private System.Windows.Forms.TextBox txtBilling1;
        private System.Windows.Forms.DataGridView dgvBilling1;
        private System.Windows.Forms.TextBox txtProcFilter;
        private System.Windows.Forms.TextBox txtBillFilter;
        private System.Windows.Forms.DataGridView dgBilling;
        private System.Windows.Forms.Button btnAddDiag;
        private System.Windows.Forms.Button btnSaveDiag;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtDiag3;
        private System.Windows.Forms.DataGridView dgvDiag3;
        private System.Windows.Forms.TextBox txtDiag2;
        private System.Windows.Forms.DataGridView dgvDiag2;
        private System.Windows.Forms.TextBox txtDiag1;
        private System.Windows.Forms.DataGridView dgvDiag1;
        private System.Windows.Forms.TextBox txtDiagDescFilter;
        private System.Windows.Forms.TextBox txtDiagFilter;
        private System.Windows.Forms.DataGridView dgDiag;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClearDiag;
        private System.Windows.Forms.LinkLabel linkBillingClear3;
        private System.Windows.Forms.LinkLabel linkBillingClear2;
        private System.Windows.Forms.LinkLabel linkBillingClear1;
        private System.Windows.Forms.LinkLabel linkDiagClear3;
        private System.Windows.Forms.LinkLabel linkDiagClear2;
        private System.Windows.Forms.LinkLabel linkDiagClear1;
        private System.Windows.Forms.Panel panelHelp;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnImportFile;
        private System.Windows.Forms.Button btnSaveToFile;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnClear = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkBillingClear3 = new System.Windows.Forms.LinkLabel();
            this.linkBillingClear2 = new System.Windows.Forms.LinkLabel();
            this.linkBillingClear1 = new System.Windows.Forms.LinkLabel();
            this.txtBilling3 = new System.Windows.Forms.TextBox();
            this.dgvBilling3 = new System.Windows.Forms.DataGridView();
            this.txtBilling2 = new System.Windows.Forms.TextBox();
            this.dgvBilling2 = new System.Windows.Forms.DataGridView();
            this.txtBilling1 = new System.Windows.Forms.TextBox();
            this.dgvBilling1 = new System.Windows.Forms.DataGridView();
            this.txtProcFilter = new System.Windows.Forms.TextBox();
            this.txtBillFilter = new System.Windows.Forms.TextBox();
            this.dgBilling = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnClearDiag = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddDiag = new System.Windows.Forms.Button();
            this.btnSaveDiag = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkDiagClear3 = new System.Windows.Forms.LinkLabel();
            this.linkDiagClear2 = new System.Windows.Forms.LinkLabel();
            this.linkDiagClear1 = new System.Windows.Forms.LinkLabel();
            this.txtDiag3 = new System.Windows.Forms.TextBox();
            this.dgvDiag3 = new System.Windows.Forms.DataGridView();
            this.txtDiag2 = new System.Windows.Forms.TextBox();
            this.dgvDiag2 = new System.Windows.Forms.DataGridView();
            this.txtDiag1 = new System.Windows.Forms.TextBox();
            this.dgvDiag1 = new System.Windows.Forms.DataGridView();
            this.txtDiagDescFilter = new System.Windows.Forms.TextBox();
            this.txtDiagFilter = new System.Windows.Forms.TextBox();
            this.dgDiag = new System.Windows.Forms.DataGridView();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panelHelp = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.btnImportFile = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBilling)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDiag)).BeginInit();
            this.panelHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(886, 618);
            this.tabControl1.TabIndex = 29;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.btnClear);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.btnAdd);
            this.tabPage1.Controls.Add(this.btnSave);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.txtProcFilter);
            this.tabPage1.Controls.Add(this.txtBillFilter);
            this.tabPage1.Controls.Add(this.dgBilling);
            this.tabPage1.Location = new System.Drawing.Point(4, 30);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(878, 584);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Billing Codes";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(456, 509);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(115, 28);
            this.btnClear.TabIndex = 44;
            this.btnClear.Text = "Clear Groups";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(335, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 18);
            this.label4.TabIndex = 43;
            this.label4.Text = "Search Code:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 18);
            this.label3.TabIndex = 42;
            this.label3.Text = "Search Name:";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(355, 509);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(95, 28);
            this.btnAdd.TabIndex = 34;
            this.btnAdd.Text = "Add Group";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(123, 509);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 28);
            this.btnSave.TabIndex = 33;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoScrollMinSize = new System.Drawing.Size(450, 400);
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.linkBillingClear3);
            this.panel1.Controls.Add(this.linkBillingClear2);
            this.panel1.Controls.Add(this.linkBillingClear1);
            this.panel1.Controls.Add(this.txtBilling3);
            this.panel1.Controls.Add(this.dgvBilling3);
            this.panel1.Controls.Add(this.txtBilling2);
            this.panel1.Controls.Add(this.dgvBilling2);
            this.panel1.Controls.Add(this.txtBilling1);
            this.panel1.Controls.Add(this.dgvBilling1);
            this.panel1.Location = new System.Drawing.Point(9, 233);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(562, 270);
            this.panel1.TabIndex = 32;
            // 
            // linkBillingClear3
            // 
            this.linkBillingClear3.AutoSize = true;
            this.linkBillingClear3.Font = new System.Drawing.Font("Arial", 8F);
            this.linkBillingClear3.Location = new System.Drawing.Point(379, 386);
            this.linkBillingClear3.Name = "linkBillingClear3";
            this.linkBillingClear3.Size = new System.Drawing.Size(65, 14);
            this.linkBillingClear3.TabIndex = 33;
            this.linkBillingClear3.TabStop = true;
            this.linkBillingClear3.Text = "Clear Group";
            this.linkBillingClear3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // linkBillingClear2
            // 
            this.linkBillingClear2.AutoSize = true;
            this.linkBillingClear2.Font = new System.Drawing.Font("Arial", 8F);
            this.linkBillingClear2.Location = new System.Drawing.Point(379, 208);
            this.linkBillingClear2.Name = "linkBillingClear2";
            this.linkBillingClear2.Size = new System.Drawing.Size(65, 14);
            this.linkBillingClear2.TabIndex = 32;
            this.linkBillingClear2.TabStop = true;
            this.linkBillingClear2.Text = "Clear Group";
            this.linkBillingClear2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // linkBillingClear1
            // 
            this.linkBillingClear1.AutoSize = true;
            this.linkBillingClear1.Font = new System.Drawing.Font("Arial", 8F);
            this.linkBillingClear1.Location = new System.Drawing.Point(379, 30);
            this.linkBillingClear1.Name = "linkBillingClear1";
            this.linkBillingClear1.Size = new System.Drawing.Size(65, 14);
            this.linkBillingClear1.TabIndex = 31;
            this.linkBillingClear1.TabStop = true;
            this.linkBillingClear1.Text = "Clear Group";
            this.linkBillingClear1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // txtBilling3
            // 
            this.txtBilling3.ForeColor = System.Drawing.Color.Silver;
            this.txtBilling3.Location = new System.Drawing.Point(2, 382);
            this.txtBilling3.Name = "txtBilling3";
            this.txtBilling3.Size = new System.Drawing.Size(166, 24);
            this.txtBilling3.TabIndex = 29;
            this.txtBilling3.Text = "Enter Group Name...";
            this.txtBilling3.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtBilling3.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvBilling3
            // 
            this.dgvBilling3.AllowDrop = true;
            this.dgvBilling3.AllowUserToAddRows = false;
            this.dgvBilling3.AllowUserToResizeRows = false;
            this.dgvBilling3.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBilling3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBilling3.Location = new System.Drawing.Point(2, 411);
            this.dgvBilling3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvBilling3.Name = "dgvBilling3";
            this.dgvBilling3.ReadOnly = true;
            this.dgvBilling3.RowHeadersVisible = false;
            this.dgvBilling3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBilling3.Size = new System.Drawing.Size(537, 120);
            this.dgvBilling3.TabIndex = 28;
            this.dgvBilling3.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvBilling3.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            this.dgvBilling3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvBilling3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvBilling3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            // 
            // txtBilling2
            // 
            this.txtBilling2.ForeColor = System.Drawing.Color.Silver;
            this.txtBilling2.Location = new System.Drawing.Point(2, 204);
            this.txtBilling2.Name = "txtBilling2";
            this.txtBilling2.Size = new System.Drawing.Size(166, 24);
            this.txtBilling2.TabIndex = 27;
            this.txtBilling2.Text = "Enter Group Name...";
            this.txtBilling2.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtBilling2.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvBilling2
            // 
            this.dgvBilling2.AllowDrop = true;
            this.dgvBilling2.AllowUserToAddRows = false;
            this.dgvBilling2.AllowUserToResizeRows = false;
            this.dgvBilling2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBilling2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBilling2.Location = new System.Drawing.Point(2, 233);
            this.dgvBilling2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvBilling2.Name = "dgvBilling2";
            this.dgvBilling2.ReadOnly = true;
            this.dgvBilling2.RowHeadersVisible = false;
            this.dgvBilling2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBilling2.Size = new System.Drawing.Size(537, 120);
            this.dgvBilling2.TabIndex = 26;
            this.dgvBilling2.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvBilling2_RowPostPaint);
            this.dgvBilling2.DragOver += new System.Windows.Forms.DragEventHandler(this.dgGroup_DragOver);
            this.dgvBilling2.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvBilling2.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            this.dgvBilling2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvBilling2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvBilling2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            // 
            // txtBilling1
            // 
            this.txtBilling1.ForeColor = System.Drawing.Color.Silver;
            this.txtBilling1.Location = new System.Drawing.Point(2, 26);
            this.txtBilling1.Name = "txtBilling1";
            this.txtBilling1.Size = new System.Drawing.Size(166, 24);
            this.txtBilling1.TabIndex = 25;
            this.txtBilling1.Text = "Enter Group Name...";
            this.txtBilling1.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtBilling1.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvBilling1
            // 
            this.dgvBilling1.AllowDrop = true;
            this.dgvBilling1.AllowUserToAddRows = false;
            this.dgvBilling1.AllowUserToResizeRows = false;
            this.dgvBilling1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBilling1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBilling1.Location = new System.Drawing.Point(2, 55);
            this.dgvBilling1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvBilling1.Name = "dgvBilling1";
            this.dgvBilling1.ReadOnly = true;
            this.dgvBilling1.RowHeadersVisible = false;
            this.dgvBilling1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBilling1.Size = new System.Drawing.Size(537, 120);
            this.dgvBilling1.TabIndex = 24;
            this.dgvBilling1.DragOver += new System.Windows.Forms.DragEventHandler(this.dgGroup_DragOver);
            this.dgvBilling1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvBilling1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            this.dgvBilling1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvBilling1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvBilling1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            // 
            // txtProcFilter
            // 
            this.txtProcFilter.Location = new System.Drawing.Point(445, 6);
            this.txtProcFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtProcFilter.Name = "txtProcFilter";
            this.txtProcFilter.Size = new System.Drawing.Size(108, 24);
            this.txtProcFilter.TabIndex = 31;
            this.txtProcFilter.TextChanged += new System.EventHandler(this.txtProcFilter_TextChanged);
            // 
            // txtBillFilter
            // 
            this.txtBillFilter.Location = new System.Drawing.Point(117, 6);
            this.txtBillFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtBillFilter.Name = "txtBillFilter";
            this.txtBillFilter.Size = new System.Drawing.Size(108, 24);
            this.txtBillFilter.TabIndex = 30;
            this.txtBillFilter.TextChanged += new System.EventHandler(this.txtBillFilter_TextChanged);
            // 
            // dgBilling
            // 
            this.dgBilling.AllowUserToAddRows = false;
            this.dgBilling.AllowUserToDeleteRows = false;
            this.dgBilling.AllowUserToResizeRows = false;
            this.dgBilling.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgBilling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgBilling.Location = new System.Drawing.Point(9, 32);
            this.dgBilling.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgBilling.Name = "dgBilling";
            this.dgBilling.ReadOnly = true;
            this.dgBilling.RowHeadersVisible = false;
            this.dgBilling.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgBilling.Size = new System.Drawing.Size(562, 151);
            this.dgBilling.TabIndex = 29;
            this.dgBilling.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgBilling.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseMove);
            this.dgBilling.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseUp);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.btnClearDiag);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.btnAddDiag);
            this.tabPage2.Controls.Add(this.btnSaveDiag);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.txtDiagDescFilter);
            this.tabPage2.Controls.Add(this.txtDiagFilter);
            this.tabPage2.Controls.Add(this.dgDiag);
            this.tabPage2.Location = new System.Drawing.Point(4, 30);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(878, 584);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Diagnosis Codes";
            // 
            // btnClearDiag
            // 
            this.btnClearDiag.Location = new System.Drawing.Point(456, 509);
            this.btnClearDiag.Name = "btnClearDiag";
            this.btnClearDiag.Size = new System.Drawing.Size(115, 28);
            this.btnClearDiag.TabIndex = 43;
            this.btnClearDiag.Text = "Clear Groups";
            this.btnClearDiag.UseVisualStyleBackColor = true;
            this.btnClearDiag.Click += new System.EventHandler(this.btnClearDiag_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(292, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(148, 18);
            this.label2.TabIndex = 42;
            this.label2.Text = "Search Description:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 18);
            this.label1.TabIndex = 41;
            this.label1.Text = "Search Code:";
            // 
            // btnAddDiag
            // 
            this.btnAddDiag.Location = new System.Drawing.Point(355, 509);
            this.btnAddDiag.Name = "btnAddDiag";
            this.btnAddDiag.Size = new System.Drawing.Size(95, 28);
            this.btnAddDiag.TabIndex = 40;
            this.btnAddDiag.Text = "Add Group";
            this.btnAddDiag.UseVisualStyleBackColor = true;
            this.btnAddDiag.Click += new System.EventHandler(this.btnAddDiag_Click);
            // 
            // btnSaveDiag
            // 
            this.btnSaveDiag.Location = new System.Drawing.Point(123, 509);
            this.btnSaveDiag.Name = "btnSaveDiag";
            this.btnSaveDiag.Size = new System.Drawing.Size(95, 28);
            this.btnSaveDiag.TabIndex = 39;
            this.btnSaveDiag.Text = "Save";
            this.btnSaveDiag.UseVisualStyleBackColor = true;
            this.btnSaveDiag.Click += new System.EventHandler(this.btnSaveDiag_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.AutoScrollMinSize = new System.Drawing.Size(450, 400);
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.linkDiagClear3);
            this.panel2.Controls.Add(this.linkDiagClear2);
            this.panel2.Controls.Add(this.linkDiagClear1);
            this.panel2.Controls.Add(this.txtDiag3);
            this.panel2.Controls.Add(this.dgvDiag3);
            this.panel2.Controls.Add(this.txtDiag2);
            this.panel2.Controls.Add(this.dgvDiag2);
            this.panel2.Controls.Add(this.txtDiag1);
            this.panel2.Controls.Add(this.dgvDiag1);
            this.panel2.Location = new System.Drawing.Point(9, 233);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(562, 270);
            this.panel2.TabIndex = 38;
            // 
            // linkDiagClear3
            // 
            this.linkDiagClear3.AutoSize = true;
            this.linkDiagClear3.Font = new System.Drawing.Font("Arial", 8F);
            this.linkDiagClear3.Location = new System.Drawing.Point(379, 386);
            this.linkDiagClear3.Name = "linkDiagClear3";
            this.linkDiagClear3.Size = new System.Drawing.Size(65, 14);
            this.linkDiagClear3.TabIndex = 34;
            this.linkDiagClear3.TabStop = true;
            this.linkDiagClear3.Text = "Clear Group";
            this.linkDiagClear3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // linkDiagClear2
            // 
            this.linkDiagClear2.AutoSize = true;
            this.linkDiagClear2.Font = new System.Drawing.Font("Arial", 8F);
            this.linkDiagClear2.Location = new System.Drawing.Point(379, 208);
            this.linkDiagClear2.Name = "linkDiagClear2";
            this.linkDiagClear2.Size = new System.Drawing.Size(65, 14);
            this.linkDiagClear2.TabIndex = 33;
            this.linkDiagClear2.TabStop = true;
            this.linkDiagClear2.Text = "Clear Group";
            this.linkDiagClear2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // linkDiagClear1
            // 
            this.linkDiagClear1.AutoSize = true;
            this.linkDiagClear1.Font = new System.Drawing.Font("Arial", 8F);
            this.linkDiagClear1.Location = new System.Drawing.Point(379, 30);
            this.linkDiagClear1.Name = "linkDiagClear1";
            this.linkDiagClear1.Size = new System.Drawing.Size(65, 14);
            this.linkDiagClear1.TabIndex = 32;
            this.linkDiagClear1.TabStop = true;
            this.linkDiagClear1.Text = "Clear Group";
            this.linkDiagClear1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // txtDiag3
            // 
            this.txtDiag3.ForeColor = System.Drawing.Color.Silver;
            this.txtDiag3.Location = new System.Drawing.Point(2, 382);
            this.txtDiag3.Name = "txtDiag3";
            this.txtDiag3.Size = new System.Drawing.Size(166, 24);
            this.txtDiag3.TabIndex = 29;
            this.txtDiag3.Text = "Enter Group Name...";
            this.txtDiag3.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtDiag3.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvDiag3
            // 
            this.dgvDiag3.AllowDrop = true;
            this.dgvDiag3.AllowUserToAddRows = false;
            this.dgvDiag3.AllowUserToResizeRows = false;
            this.dgvDiag3.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvDiag3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDiag3.Location = new System.Drawing.Point(2, 411);
            this.dgvDiag3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvDiag3.Name = "dgvDiag3";
            this.dgvDiag3.ReadOnly = true;
            this.dgvDiag3.RowHeadersVisible = false;
            this.dgvDiag3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiag3.Size = new System.Drawing.Size(537, 120);
            this.dgvDiag3.TabIndex = 28;
            this.dgvDiag3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvDiag3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvDiag3.DragOver += new System.Windows.Forms.DragEventHandler(this.dgGroup_DragOver);
            this.dgvDiag3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            this.dgvDiag3.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvDiag3.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            // 
            // txtDiag2
            // 
            this.txtDiag2.ForeColor = System.Drawing.Color.Silver;
            this.txtDiag2.Location = new System.Drawing.Point(2, 204);
            this.txtDiag2.Name = "txtDiag2";
            this.txtDiag2.Size = new System.Drawing.Size(166, 24);
            this.txtDiag2.TabIndex = 27;
            this.txtDiag2.Text = "Enter Group Name...";
            this.txtDiag2.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtDiag2.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvDiag2
            // 
            this.dgvDiag2.AllowDrop = true;
            this.dgvDiag2.AllowUserToAddRows = false;
            this.dgvDiag2.AllowUserToResizeRows = false;
            this.dgvDiag2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvDiag2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDiag2.Location = new System.Drawing.Point(2, 233);
            this.dgvDiag2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvDiag2.Name = "dgvDiag2";
            this.dgvDiag2.ReadOnly = true;
            this.dgvDiag2.RowHeadersVisible = false;
            this.dgvDiag2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiag2.Size = new System.Drawing.Size(537, 120);
            this.dgvDiag2.TabIndex = 26;
            this.dgvDiag2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvDiag2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvDiag2.DragOver += new System.Windows.Forms.DragEventHandler(this.dgGroup_DragOver);
            this.dgvDiag2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            this.dgvDiag2.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvDiag2.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            // 
            // txtDiag1
            // 
            this.txtDiag1.ForeColor = System.Drawing.Color.Silver;
            this.txtDiag1.Location = new System.Drawing.Point(2, 26);
            this.txtDiag1.Name = "txtDiag1";
            this.txtDiag1.Size = new System.Drawing.Size(166, 24);
            this.txtDiag1.TabIndex = 25;
            this.txtDiag1.Text = "Enter Group Name...";
            this.txtDiag1.Leave += new System.EventHandler(this.groupTextBox_Leave);
            this.txtDiag1.Enter += new System.EventHandler(this.groupTextBox_Enter);
            // 
            // dgvDiag1
            // 
            this.dgvDiag1.AllowDrop = true;
            this.dgvDiag1.AllowUserToAddRows = false;
            this.dgvDiag1.AllowUserToResizeRows = false;
            this.dgvDiag1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvDiag1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDiag1.Location = new System.Drawing.Point(2, 55);
            this.dgvDiag1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvDiag1.Name = "dgvDiag1";
            this.dgvDiag1.ReadOnly = true;
            this.dgvDiag1.RowHeadersVisible = false;
            this.dgvDiag1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiag1.Size = new System.Drawing.Size(537, 120);
            this.dgvDiag1.TabIndex = 24;
            this.dgvDiag1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgvDiag1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseMove);
            this.dgvDiag1.DragOver += new System.Windows.Forms.DragEventHandler(this.dgGroup_DragOver);
            this.dgvDiag1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgGroup_MouseUp);
            this.dgvDiag1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvDiag1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            // 
            // txtDiagDescFilter
            // 
            this.txtDiagDescFilter.Location = new System.Drawing.Point(445, 6);
            this.txtDiagDescFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtDiagDescFilter.Name = "txtDiagDescFilter";
            this.txtDiagDescFilter.Size = new System.Drawing.Size(108, 24);
            this.txtDiagDescFilter.TabIndex = 37;
            this.txtDiagDescFilter.TextChanged += new System.EventHandler(this.txtDiagDescFilter_TextChanged);
            // 
            // txtDiagFilter
            // 
            this.txtDiagFilter.Location = new System.Drawing.Point(117, 6);
            this.txtDiagFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtDiagFilter.Name = "txtDiagFilter";
            this.txtDiagFilter.Size = new System.Drawing.Size(108, 24);
            this.txtDiagFilter.TabIndex = 36;
            this.txtDiagFilter.TextChanged += new System.EventHandler(this.txtDiagFilter_TextChanged);
            // 
            // dgDiag
            // 
            this.dgDiag.AllowUserToAddRows = false;
            this.dgDiag.AllowUserToDeleteRows = false;
            this.dgDiag.AllowUserToResizeRows = false;
            this.dgDiag.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgDiag.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgDiag.Location = new System.Drawing.Point(9, 32);
            this.dgDiag.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgDiag.Name = "dgDiag";
            this.dgDiag.ReadOnly = true;
            this.dgDiag.RowHeadersVisible = false;
            this.dgDiag.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgDiag.Size = new System.Drawing.Size(562, 151);
            this.dgDiag.TabIndex = 35;
            this.dgDiag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            this.dgDiag.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseMove);
            this.dgDiag.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseUp);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox2.Location = new System.Drawing.Point(11, 575);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(174, 18);
            this.checkBox2.TabIndex = 46;
            this.checkBox2.Text = "Initially Collapse All Diag Codes";
            this.checkBox2.UseVisualStyleBackColor = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(11, 594);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(166, 18);
            this.checkBox1.TabIndex = 45;
            this.checkBox1.Text = "Initially Collapse All Bill Codes";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // panelHelp
            // 
            this.panelHelp.BackColor = System.Drawing.Color.Transparent;
            this.panelHelp.Controls.Add(this.btnPreview);
            this.panelHelp.Controls.Add(this.label10);
            this.panelHelp.Controls.Add(this.label9);
            this.panelHelp.Controls.Add(this.label8);
            this.panelHelp.Controls.Add(this.label7);
            this.panelHelp.Controls.Add(this.label6);
            this.panelHelp.Controls.Add(this.label5);
            this.panelHelp.Location = new System.Drawing.Point(583, 65);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Size = new System.Drawing.Size(300, 236);
            this.panelHelp.TabIndex = 46;
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(61, 197);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(188, 25);
            this.btnPreview.TabIndex = 6;
            this.btnPreview.Text = "Preview Routing Slip";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 201);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 22);
            this.label10.TabIndex = 5;
            this.label10.Text = "Step 5:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 167);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(288, 22);
            this.label9.TabIndex = 4;
            this.label9.Text = "Step 4:  Click Save when finished";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 119);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(288, 32);
            this.label8.TabIndex = 3;
            this.label8.Text = "Step 3:  Right-click code or drag and drop to add the code to a group";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 86);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(288, 22);
            this.label7.TabIndex = 2;
            this.label7.Text = "Step 2:  Type in a group name";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(288, 37);
            this.label6.TabIndex = 1;
            this.label6.Text = "Step 1:  Search for a billing or diagnosis code by typing in the search boxes";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 19);
            this.label5.TabIndex = 0;
            this.label5.Text = "Directions:";
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.Location = new System.Drawing.Point(229, 542);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(111, 28);
            this.btnSaveToFile.TabIndex = 45;
            this.btnSaveToFile.Text = "Save To File";
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // btnImportFile
            // 
            this.btnImportFile.Location = new System.Drawing.Point(229, 572);
            this.btnImportFile.Name = "btnImportFile";
            this.btnImportFile.Size = new System.Drawing.Size(111, 28);
            this.btnImportFile.TabIndex = 46;
            this.btnImportFile.Text = "Import File";
            this.btnImportFile.UseVisualStyleBackColor = true;
            this.btnImportFile.Click += new System.EventHandler(this.btnImportFile_Click);
            // 
            // adminPage_rslip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.btnSaveToFile);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.btnImportFile);
            this.Controls.Add(this.panelHelp);
            this.Controls.Add(this.tabControl1);
            this.Name = "adminPage_rslip";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBilling1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBilling)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiag1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDiag)).EndInit();
            this.panelHelp.ResumeLayout(false);
            this.panelHelp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
