using normeto.opti.utilities;

namespace normeto.libs
{
	partial class schedPage_confCorr
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( schedPage_confCorr ) );
			this.saveChangesBtn = new System.Windows.Forms.Button();
			this.closeBtn = new System.Windows.Forms.Button();
			this.schedGridField = new SchedConfCorrGridField();
			this.refreshDataBtn = new System.Windows.Forms.Button();
			this.rightBtn = new System.Windows.Forms.Button();
			this.leftBtn = new System.Windows.Forms.Button();
			this.currentDateTB = new NORMETOTextBox();
			( (System.ComponentModel.ISupportInitialize)( this.schedGridField ) ).BeginInit();
			this.SuspendLayout();
			// 
			// saveChangesBtn
			// 
			this.saveChangesBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.saveChangesBtn.BackColor = System.Drawing.Color.Navy;
			this.saveChangesBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.saveChangesBtn.ForeColor = System.Drawing.Color.White;
			this.saveChangesBtn.Location = new System.Drawing.Point( 882, 5 );
			this.saveChangesBtn.Name = "saveChangesBtn";
			this.saveChangesBtn.Size = new System.Drawing.Size( 145, 34 );
			this.saveChangesBtn.TabIndex = 2;
			this.saveChangesBtn.Text = "Save Changes";
			this.saveChangesBtn.UseVisualStyleBackColor = false;
			this.saveChangesBtn.Click += new System.EventHandler( this.saveChangesBtn_Click );
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.closeBtn.BackColor = System.Drawing.Color.Navy;
			this.closeBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.closeBtn.ForeColor = System.Drawing.Color.White;
			this.closeBtn.Location = new System.Drawing.Point( 1033, 5 );
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size( 75, 34 );
			this.closeBtn.TabIndex = 3;
			this.closeBtn.Text = "Close";
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler( this.closeBtn_Click );
			// 
			// schedGridField
			// 
			this.schedGridField.AllowUserToOrderColumns = true;
			this.schedGridField.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
			| System.Windows.Forms.AnchorStyles.Left )
			| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.schedGridField.AutoGenerateColumns = false;
			this.schedGridField.BackgroundColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
			headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
			headerCellStyle.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			headerCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
			headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.schedGridField.ColumnHeadersDefaultCellStyle = headerCellStyle;
			this.schedGridField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.schedGridField.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.schedGridField.GridColor = System.Drawing.Color.Navy;
			this.schedGridField.Location = new System.Drawing.Point( 1, 85 );
			this.schedGridField.MultiSelect = false;
			this.schedGridField.Name = "schedGridField";
			this.schedGridField.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.schedGridField.RowHeadersVisible = false;
			this.schedGridField.Size = new System.Drawing.Size( 1118, 368 );
			this.schedGridField.TabIndex = 4;
			// 
			// refreshDataBtn
			// 
			this.refreshDataBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.refreshDataBtn.BackColor = System.Drawing.Color.Navy;
			this.refreshDataBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.refreshDataBtn.ForeColor = System.Drawing.Color.White;
			this.refreshDataBtn.Location = new System.Drawing.Point( 740, 5 );
			this.refreshDataBtn.Name = "refreshDataBtn";
			this.refreshDataBtn.Size = new System.Drawing.Size( 136, 34 );
			this.refreshDataBtn.TabIndex = 6;
			this.refreshDataBtn.Text = "Refresh Data";
			this.refreshDataBtn.UseVisualStyleBackColor = false;
			this.refreshDataBtn.Click += new System.EventHandler( this.refreshDataBtn_Click );
			// 
			// rightBtn
			// 
			this.rightBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.rightBtn.BackColor = System.Drawing.Color.Navy;
			this.rightBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.rightBtn.ForeColor = System.Drawing.Color.White;
			this.rightBtn.Location = new System.Drawing.Point( 1049, 44 );
			this.rightBtn.Name = "rightBtn";
			this.rightBtn.Size = new System.Drawing.Size( 59, 38 );
			this.rightBtn.TabIndex = 7;
			this.rightBtn.Text = ">";
			this.rightBtn.UseVisualStyleBackColor = false;
			this.rightBtn.Click += new System.EventHandler( this.rightBtn_Click );
			// 
			// leftBtn
			// 
			this.leftBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.leftBtn.BackColor = System.Drawing.Color.Navy;
			this.leftBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.leftBtn.ForeColor = System.Drawing.Color.White;
			this.leftBtn.Location = new System.Drawing.Point( 845, 44 );
			this.leftBtn.Name = "leftBtn";
			this.leftBtn.Size = new System.Drawing.Size( 59, 38 );
			this.leftBtn.TabIndex = 8;
			this.leftBtn.Text = "<";
			this.leftBtn.UseVisualStyleBackColor = false;
			this.leftBtn.Click += new System.EventHandler( this.leftBtn_Click );
			// 
			// currentDateTB
			// 
			this.currentDateTB.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.currentDateTB.BackColor = System.Drawing.Color.Gainsboro;
			this.currentDateTB.Font = new System.Drawing.Font( "Microsoft Sans Serif", 18.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.currentDateTB.Location = new System.Drawing.Point( 910, 45 );
			this.currentDateTB.Name = "currentDateTB";
			this.currentDateTB.ReadOnly = true;
			this.currentDateTB.Size = new System.Drawing.Size( 133, 36 );
			this.currentDateTB.TabIndex = 9;
			this.currentDateTB.Text = "0000/00/00";
			// 
			// schedPage_confCorr
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 1120, 454 );
			this.Controls.Add( this.currentDateTB );
			this.Controls.Add( this.leftBtn );
			this.Controls.Add( this.rightBtn );
			this.Controls.Add( this.schedGridField );
			this.Controls.Add( this.refreshDataBtn );
			this.Controls.Add( this.closeBtn );
			this.Controls.Add( this.saveChangesBtn );
			this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
			this.MinimumSize = new System.Drawing.Size( 1026, 493 );
			this.Name = "schedPage_confCorr";
			this.Text = "Schedule Conflict Correction";
			( (System.ComponentModel.ISupportInitialize)( this.schedGridField ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		private System.Windows.Forms.Button saveChangesBtn;
		private System.Windows.Forms.Button closeBtn;
		public SchedConfCorrGridField schedGridField;
		private System.Windows.Forms.Button refreshDataBtn;
		private System.Windows.Forms.Button rightBtn;
		private System.Windows.Forms.Button leftBtn;
		private NORMETOTextBox currentDateTB;
	}
}
