namespace Callaren
{
    partial class billPage_linkpay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(billPage_linkpay));
            this.textBoxRemaining = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonCloseOutAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAppliedAmount = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cniDataGridView1 = new normeto.libs.NORMETODataGridView(this.components);
            this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InvoiceCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPtBal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColApplyAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.cniDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxRemaining
            // 
            this.textBoxRemaining.Location = new System.Drawing.Point(123, 324);
            this.textBoxRemaining.Name = "textBoxRemaining";
            this.textBoxRemaining.ReadOnly = true;
            this.textBoxRemaining.Size = new System.Drawing.Size(100, 20);
            this.textBoxRemaining.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 327);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Remaining Amount";
            // 
            // buttonCloseOutAll
            // 
            this.buttonCloseOutAll.BackColor = System.Drawing.Color.Navy;
            this.buttonCloseOutAll.ForeColor = System.Drawing.Color.White;
            this.buttonCloseOutAll.Location = new System.Drawing.Point(414, 327);
            this.buttonCloseOutAll.Name = "buttonCloseOutAll";
            this.buttonCloseOutAll.Size = new System.Drawing.Size(97, 23);
            this.buttonCloseOutAll.TabIndex = 17;
            this.buttonCloseOutAll.Text = "Auto Transfer";
            this.buttonCloseOutAll.UseVisualStyleBackColor = false;
            this.buttonCloseOutAll.Click += new System.EventHandler(this.buttonCloseOutAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 309);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Initial Amount ";
            // 
            // buttonApply
            // 
            this.buttonApply.BackColor = System.Drawing.Color.Navy;
            this.buttonApply.ForeColor = System.Drawing.Color.White;
            this.buttonApply.Location = new System.Drawing.Point(602, 327);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 15;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = false;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Navy;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(517, 327);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(466, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "To Transfer Payments to other invoices, type amount to transfer in the \"Transfer A" +
    "mount\" column.";
            // 
            // txtAppliedAmount
            // 
            this.txtAppliedAmount.Location = new System.Drawing.Point(547, 303);
            this.txtAppliedAmount.Name = "txtAppliedAmount";
            this.txtAppliedAmount.ReadOnly = true;
            this.txtAppliedAmount.Size = new System.Drawing.Size(100, 20);
            this.txtAppliedAmount.TabIndex = 24;
            this.txtAppliedAmount.Text = "0.00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(459, 306);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Total Transfer";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(126, 308);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 25;
            this.label5.Text = "0.00";
            // 
            // cniDataGridView1
            // 
            this.cniDataGridView1.AllowUserToAddRows = false;
            this.cniDataGridView1.AllowUserToDeleteRows = false;
            this.cniDataGridView1.AllowUserToOrderColumns = true;
            this.cniDataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.NullValue = "-";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.cniDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.cniDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cniDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColDate,
            this.InvoiceCol,
            this.ColPt,
            this.ColIns,
            this.ColPtBal,
            this.ColLoc,
            this.ColApplyAmt});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.NullValue = "-";
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cniDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.cniDataGridView1.GridColor = System.Drawing.Color.White;
            this.cniDataGridView1.Location = new System.Drawing.Point(0, 24);
            this.cniDataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.cniDataGridView1.Name = "cniDataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.cniDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.cniDataGridView1.RowHeadersVisible = false;
            this.cniDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.cniDataGridView1.Size = new System.Drawing.Size(683, 276);
            this.cniDataGridView1.TabIndex = 19;
            this.cniDataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cniDataGridView1_CellDoubleClick);
            this.cniDataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.cniDataGridView1_CellFormatting);
            this.cniDataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.cniDataGridView1_CellEndEdit);
            this.cniDataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cniDataGridView1_CellClick);
            this.cniDataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.cniDataGridView1_EditingControlShowing);
            // 
            // ColDate
            // 
            this.ColDate.HeaderText = "Date";
            this.ColDate.Name = "ColDate";
            this.ColDate.ReadOnly = true;
            this.ColDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColDate.Width = 80;
            // 
            // InvoiceCol
            // 
            this.InvoiceCol.HeaderText = "Invoice";
            this.InvoiceCol.Name = "InvoiceCol";
            this.InvoiceCol.Width = 80;
            // 
            // ColPt
            // 
            this.ColPt.HeaderText = "Patient";
            this.ColPt.Name = "ColPt";
            this.ColPt.ReadOnly = true;
            // 
            // ColIns
            // 
            this.ColIns.HeaderText = "Ins Bal";
            this.ColIns.Name = "ColIns";
            this.ColIns.ReadOnly = true;
            // 
            // ColPtBal
            // 
            this.ColPtBal.HeaderText = "Pt Bal";
            this.ColPtBal.Name = "ColPtBal";
            this.ColPtBal.ReadOnly = true;
            // 
            // ColLoc
            // 
            this.ColLoc.HeaderText = "Loc ID";
            this.ColLoc.Name = "ColLoc";
            this.ColLoc.ReadOnly = true;
            this.ColLoc.Width = 65;
            // 
            // ColApplyAmt
            // 
            this.ColApplyAmt.HeaderText = "Transfer Amount";
            this.ColApplyAmt.Name = "ColApplyAmt";
            this.ColApplyAmt.Width = 120;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(234, 304);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(143, 17);
            this.checkBox1.TabIndex = 26;
            this.checkBox1.Text = "Display Linked Accounts";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // billPage_linkpay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 362);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.txtAppliedAmount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxRemaining);
            this.Controls.Add(this.cniDataGridView1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCloseOutAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "billPage_linkpay";
            this.Text = "Link Payment to Other Invoices";
            this.Load += new System.EventHandler(this.billPage_linkpay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cniDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private normeto.libs.NORMETODataGridView cniDataGridView1; 
        private System.Windows.Forms.TextBox textBoxRemaining;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonCloseOutAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAppliedAmount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn InvoiceCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColPt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColPtBal;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColApplyAmt;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
