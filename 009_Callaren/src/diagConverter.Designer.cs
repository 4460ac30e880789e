namespace Callaren {
	partial class diagConverter {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing){
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(diagConverter));
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cniListView1 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.waterMarkTextBox1 = new normeto.opti.utilities.WaterMarkTextBox();
			this.SuspendLayout();
			//
			// radioButton1
			//
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(12, 62);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(58, 20);
			this.radioButton1.TabIndex = 2;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "ICD 9";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.Visible = false;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			//
			// radioButton2
			//
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(94, 62);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(91, 20);
			this.radioButton2.TabIndex = 3;
			this.radioButton2.Text = "Description";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.Visible = false;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			//
			// button1
			//
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(191, 24);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 31);
			this.button1.TabIndex = 4;
			this.button1.Text = ">>";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(12, 212);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(217, 44);
			this.label1.TabIndex = 5;
			this.label1.Text = "Download ICD10 codes prior to search. [Admin->Diag Codes]";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(151, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "ICD Code or Description:";
			//
			// cniListView1
			//
			this.cniListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cniListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.cniListView1.FullRowSelect = true;
			this.cniListView1.GridLines = true;
			this.cniListView1.HideSelection = false;
			this.cniListView1.Location = new System.Drawing.Point(232, 12);
			this.cniListView1.MultiSelect = false;
			this.cniListView1.Name = "cniListView1";
			this.cniListView1.Size = new System.Drawing.Size(468, 244);
			this.cniListView1.TabIndex = 1;
			this.cniListView1.UseCompatibleStateImageBehavior = false;
			this.cniListView1.View = System.Windows.Forms.View.Details;
			this.cniListView1.DoubleClick += new System.EventHandler(this.cniListView1_DoubleClick);
			this.cniListView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cniListView1_KeyDown);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Code";
			this.columnHeader1.Width = 85;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 342;
			//
			// waterMarkTextBox1
			//
			this.waterMarkTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.waterMarkTextBox1.Location = new System.Drawing.Point(12, 30);
			this.waterMarkTextBox1.Name = "waterMarkTextBox1";
			this.waterMarkTextBox1.Size = new System.Drawing.Size(173, 20);
			this.waterMarkTextBox1.TabIndex = 0;
			this.waterMarkTextBox1.WaterMarkColor = System.Drawing.Color.Gray;
			this.waterMarkTextBox1.WaterMarkText = "Search Text";
			this.waterMarkTextBox1.TextChanged += new System.EventHandler(this.waterMarkTextBox1_TextChanged);
			this.waterMarkTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.waterMarkTextBox1_KeyDown);
			//
			// diagConverter
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(712, 269);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.cniListView1);
			this.Controls.Add(this.waterMarkTextBox1);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "diagConverter";
			this.Text = "Diagnosis Search";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        private normeto.opti.utilities.WaterMarkTextBox waterMarkTextBox1;
        private normeto.libs.NORMETOListView cniListView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
    }
}
