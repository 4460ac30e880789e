namespace Callaren
{
    partial class InterventionCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.titleLbl = new System.Windows.Forms.Label();
            this.interventionGF = new Callaren.InterventionGridField();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.interventionGF)).BeginInit();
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
            // interventionGF
            // 
            this.interventionGF.Acctid = 0;
            this.interventionGF.AllowUserToOrderColumns = true;
            this.interventionGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.interventionGF.AutoGenerateColumns = false;
            this.interventionGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.interventionGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.interventionGF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.interventionGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.interventionGF.DefaultCellStyle = dataGridViewCellStyle2;
            this.interventionGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.interventionGF.GridColor = System.Drawing.Color.Navy;
            this.interventionGF.Location = new System.Drawing.Point(3, 22);
            this.interventionGF.MultiSelect = false;
            this.interventionGF.Name = "interventionGF";
            this.interventionGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.interventionGF.RowHeadersVisible = false;
            this.interventionGF.Size = new System.Drawing.Size(815, 116);
            this.interventionGF.TabIndex = 2;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(663, 0);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 5;
            // 
            // InterventionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.interventionGF);
            this.Controls.Add(this.titleLbl);
            this.Name = "InterventionCtrl";
            this.Size = new System.Drawing.Size(823, 143);
            ((System.ComponentModel.ISupportInitialize)(this.interventionGF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label titleLbl;
        private InterventionGridField interventionGF;
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;
    
    }
}
