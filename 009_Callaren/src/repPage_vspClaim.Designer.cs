namespace Callaren
{
    partial class repPage_vspClaim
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_vspClaim));
			this.refreshBtn = new System.Windows.Forms.Button();
			this.printToFileBtn = new System.Windows.Forms.Button();
			this.printBtn = new System.Windows.Forms.Button();
			this.mainTable = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.labelDate = new System.Windows.Forms.Label();
			this.lblLoc = new System.Windows.Forms.Label();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// refreshBtn
			// 
			this.refreshBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.refreshBtn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.refreshBtn.ForeColor = System.Drawing.Color.Navy;
			this.refreshBtn.Location = new System.Drawing.Point(773, 3);
			this.refreshBtn.Name = "refreshBtn";
			this.refreshBtn.Size = new System.Drawing.Size(69, 22);
			this.refreshBtn.TabIndex = 103;
			this.refreshBtn.Text = "Refresh";
			this.refreshBtn.UseVisualStyleBackColor = false;
			this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
			// 
			// printToFileBtn
			// 
			this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
			this.printToFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.printToFileBtn.ForeColor = System.Drawing.Color.White;
			this.printToFileBtn.Location = new System.Drawing.Point(848, 26);
			this.printToFileBtn.Name = "printToFileBtn";
			this.printToFileBtn.Size = new System.Drawing.Size(92, 22);
			this.printToFileBtn.TabIndex = 102;
			this.printToFileBtn.Text = "Print to File";
			this.printToFileBtn.UseVisualStyleBackColor = false;
			this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
			// 
			// printBtn
			// 
			this.printBtn.BackColor = System.Drawing.Color.Navy;
			this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.printBtn.ForeColor = System.Drawing.Color.White;
			this.printBtn.Location = new System.Drawing.Point(848, 4);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(92, 22);
			this.printBtn.TabIndex = 101;
			this.printBtn.Text = "Print";
			this.printBtn.UseVisualStyleBackColor = false;
			this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// mainTable
			// 
			this.mainTable.AllowColumnReorder = true;
			this.mainTable.AllowSortByColumn = true;
			this.mainTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mainTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
			this.mainTable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mainTable.FullRowSelect = true;
			this.mainTable.GridLines = true;
			this.mainTable.HideSelection = false;
			this.mainTable.Location = new System.Drawing.Point(10, 69);
			this.mainTable.Name = "mainTable";
			this.mainTable.Size = new System.Drawing.Size(1068, 381);
			this.mainTable.TabIndex = 98;
			this.mainTable.UseCompatibleStateImageBehavior = false;
			this.mainTable.View = System.Windows.Forms.View.Details;
			this.mainTable.DoubleClick += new System.EventHandler(this.mainTable_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Patient";
			this.columnHeader1.Width = 156;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Primary";
			this.columnHeader2.Width = 125;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Auth #";
			this.columnHeader3.Width = 128;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Invoice ID";
			this.columnHeader4.Width = 111;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Loc ID";
			this.columnHeader5.Width = 70;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Invoice Date";
			this.columnHeader6.Width = 127;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Filed Date";
			this.columnHeader7.Width = 107;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Amount Billed";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 121;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Remaining";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Width = 91;
			// 
			// labelDate
			// 
			this.labelDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDate.Location = new System.Drawing.Point(292, 44);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(365, 23);
			this.labelDate.TabIndex = 97;
			this.labelDate.Text = "Date:";
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblLoc
			// 
			this.lblLoc.AutoSize = true;
			this.lblLoc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLoc.Location = new System.Drawing.Point(17, 19);
			this.lblLoc.Name = "lblLoc";
			this.lblLoc.Size = new System.Drawing.Size(68, 18);
			this.lblLoc.TabIndex = 96;
			this.lblLoc.Text = "Location";
			this.lblLoc.Visible = false;
			// 
			// cmbLocation
			// 
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.DropDownWidth = 191;
			this.cmbLocation.FormattingEnabled = true;
			this.cmbLocation.Location = new System.Drawing.Point(91, 18);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(191, 21);
			this.cmbLocation.TabIndex = 95;
			this.cmbLocation.Visible = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(311, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(327, 32);
			this.label1.TabIndex = 93;
			this.label1.Text = "VSP Claims Report";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// repPage_vspClaim
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1090, 450);
			this.Controls.Add(this.refreshBtn);
			this.Controls.Add(this.printToFileBtn);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.mainTable);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.lblLoc);
			this.Controls.Add(this.cmbLocation);
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "repPage_vspClaim";
			this.Text = "VSP Claims Report";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		private System.Windows.Forms.Button refreshBtn;
		private System.Windows.Forms.Button printToFileBtn;
		private System.Windows.Forms.Button printBtn;
		private normeto.libs.NORMETOListView mainTable;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label lblLoc;
		private System.Windows.Forms.ComboBox cmbLocation;
		private System.Windows.Forms.Label label1;
    }
}
