namespace normeto.libs
{
    partial class hl7_promptCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.patApptLbl = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.patNameLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.promptLV = new System.Windows.Forms.ListView();
            this.countCol = new System.Windows.Forms.ColumnHeader();
            this.nameCol = new System.Windows.Forms.ColumnHeader();
            this.descCol = new System.Windows.Forms.ColumnHeader();
            this.statusCol = new System.Windows.Forms.ColumnHeader();
            this.locationCol = new System.Windows.Forms.ColumnHeader();
            this.dateCol = new System.Windows.Forms.ColumnHeader();
            this.requiringHieCol = new System.Windows.Forms.ColumnHeader();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.allFieldsVerifiedLbl = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numberLbl = new System.Windows.Forms.Label();
            this.removeBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // patApptLbl
            // 
            this.patApptLbl.AutoSize = true;
            this.patApptLbl.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.patApptLbl.ForeColor = System.Drawing.Color.Black;
            this.patApptLbl.Location = new System.Drawing.Point( 145, 87 );
            this.patApptLbl.Name = "patApptLbl";
            this.patApptLbl.Size = new System.Drawing.Size( 24, 16 );
            this.patApptLbl.TabIndex = 16;
            this.patApptLbl.Text = "No";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point( 11, 87 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 135, 16 );
            this.label2.TabIndex = 15;
            this.label2.Text = "Appointment Today:";
            // 
            // patNameLbl
            // 
            this.patNameLbl.AutoSize = true;
            this.patNameLbl.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.patNameLbl.ForeColor = System.Drawing.Color.Black;
            this.patNameLbl.Location = new System.Drawing.Point( 145, 33 );
            this.patNameLbl.Name = "patNameLbl";
            this.patNameLbl.Size = new System.Drawing.Size( 38, 16 );
            this.patNameLbl.TabIndex = 14;
            this.patNameLbl.Text = "None";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point( 11, 33 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 57, 16 );
            this.label1.TabIndex = 13;
            this.label1.Text = "Patient:";
            // 
            // promptLV
            // 
            this.promptLV.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.promptLV.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.promptLV.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.countCol,
            this.nameCol,
            this.descCol,
            this.statusCol,
            this.locationCol,
            this.dateCol,
            this.requiringHieCol} );
            this.promptLV.FullRowSelect = true;
            this.promptLV.GridLines = true;
            this.promptLV.HideSelection = false;
            this.promptLV.Location = new System.Drawing.Point( 6, 110 );
            this.promptLV.Name = "promptLV";
            this.promptLV.Size = new System.Drawing.Size( 971, 203 );
            this.promptLV.TabIndex = 12;
            this.promptLV.UseCompatibleStateImageBehavior = false;
            this.promptLV.View = System.Windows.Forms.View.Details;
            this.promptLV.DoubleClick += new System.EventHandler( this.promptLV_DoubleClick );
            // 
            // countCol
            // 
            this.countCol.Text = "Count";
            this.countCol.Width = 81;
            // 
            // nameCol
            // 
            this.nameCol.Text = "Name";
            this.nameCol.Width = 162;
            // 
            // descCol
            // 
            this.descCol.Text = "Description";
            this.descCol.Width = 177;
            // 
            // statusCol
            // 
            this.statusCol.Text = "Status";
            this.statusCol.Width = 108;
            // 
            // locationCol
            // 
            this.locationCol.Text = "Location";
            this.locationCol.Width = 113;
            // 
            // dateCol
            // 
            this.dateCol.Text = "Date";
            this.dateCol.Width = 135;
            // 
            // requiringHieCol
            // 
            this.requiringHieCol.Text = "Requiring HIE(s)";
            this.requiringHieCol.Width = 166;
            // 
            // refreshBtn
            // 
            this.refreshBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point( 892, 7 );
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size( 83, 27 );
            this.refreshBtn.TabIndex = 11;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler( this.refreshBtn_Click );
            // 
            // allFieldsVerifiedLbl
            // 
            this.allFieldsVerifiedLbl.AutoSize = true;
            this.allFieldsVerifiedLbl.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.allFieldsVerifiedLbl.ForeColor = System.Drawing.Color.Red;
            this.allFieldsVerifiedLbl.Location = new System.Drawing.Point( 145, 59 );
            this.allFieldsVerifiedLbl.Name = "allFieldsVerifiedLbl";
            this.allFieldsVerifiedLbl.Size = new System.Drawing.Size( 25, 16 );
            this.allFieldsVerifiedLbl.TabIndex = 18;
            this.allFieldsVerifiedLbl.Text = "No";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point( 11, 59 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 124, 16 );
            this.label4.TabIndex = 17;
            this.label4.Text = "All Fields Verified:";
            // 
            // numberLbl
            // 
            this.numberLbl.AutoSize = true;
            this.numberLbl.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.numberLbl.ForeColor = System.Drawing.Color.Navy;
            this.numberLbl.Location = new System.Drawing.Point( 11, 8 );
            this.numberLbl.Name = "numberLbl";
            this.numberLbl.Size = new System.Drawing.Size( 27, 19 );
            this.numberLbl.TabIndex = 19;
            this.numberLbl.Text = "#1";
            // 
            // removeBtn
            // 
            this.removeBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.removeBtn.BackColor = System.Drawing.Color.Navy;
            this.removeBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.removeBtn.ForeColor = System.Drawing.Color.White;
            this.removeBtn.Location = new System.Drawing.Point( 892, 40 );
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size( 83, 27 );
            this.removeBtn.TabIndex = 20;
            this.removeBtn.Text = "Remove";
            this.removeBtn.UseVisualStyleBackColor = false;
            this.removeBtn.Click += new System.EventHandler( this.removeBtn_Click );
            // 
            // hl7_promptCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add( this.removeBtn );
            this.Controls.Add( this.numberLbl );
            this.Controls.Add( this.allFieldsVerifiedLbl );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.patApptLbl );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.patNameLbl );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.promptLV );
            this.Controls.Add( this.refreshBtn );
            this.Name = "hl7_promptCtrl";
            this.Size = new System.Drawing.Size( 983, 319 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label patApptLbl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label patNameLbl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView promptLV;
        private System.Windows.Forms.ColumnHeader countCol;
        private System.Windows.Forms.ColumnHeader nameCol;
        private System.Windows.Forms.ColumnHeader descCol;
        private System.Windows.Forms.ColumnHeader statusCol;
        private System.Windows.Forms.ColumnHeader locationCol;
        private System.Windows.Forms.ColumnHeader requiringHieCol;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.Label allFieldsVerifiedLbl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label numberLbl;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.ColumnHeader dateCol;
    }
}
