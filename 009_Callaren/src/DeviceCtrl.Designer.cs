namespace Callaren {
    partial class DeviceCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.titleLbl = new System.Windows.Forms.Label();
            this.deviceGF = new Callaren.DeviceGridField();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.deviceGF)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.ForeColor = System.Drawing.Color.Navy;
            this.titleLbl.Location = new System.Drawing.Point(3, 3);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new System.Drawing.Size(40, 16);
            this.titleLbl.TabIndex = 1;
            this.titleLbl.Text = "Title:";
            // 
            // deviceGF
            // 
            this.deviceGF.Acctid = 0;
            this.deviceGF.AllowUserToOrderColumns = true;
            this.deviceGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceGF.AutoGenerateColumns = false;
            this.deviceGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.deviceGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.deviceGF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.deviceGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.deviceGF.DefaultCellStyle = dataGridViewCellStyle2;
            this.deviceGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.deviceGF.GridColor = System.Drawing.Color.Navy;
            this.deviceGF.Location = new System.Drawing.Point(3, 22);
            this.deviceGF.MultiSelect = false;
            this.deviceGF.Name = "deviceGF";
            this.deviceGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.deviceGF.RowHeadersVisible = false;
            this.deviceGF.Size = new System.Drawing.Size(815, 116);
            this.deviceGF.TabIndex = 2;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(663, 0);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 4;
            // 
            // ProcedureCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.deviceGF);
            this.Controls.Add(this.titleLbl);
            this.Name = "ProcedureCtrl";
            this.Size = new System.Drawing.Size(823, 143);
            ((System.ComponentModel.ISupportInitialize)(this.deviceGF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label titleLbl;
        private DeviceGridField deviceGF;
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;
    }
}
