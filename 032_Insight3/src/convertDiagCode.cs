/*
 * Shows the diagnosis codes passed to the constructor in the left list, and when one is selected,
 * fills the right list with the codes returned for it by NORMETOAdmin.Admin.convertDiagCode10. The
 * constructor loads the left list once, and the selection handler rebuilds the right list each
 * time the selection changes.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3 {
	public class convertDiagCode : Form {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private WaterMarkTextBox waterMarkTextBox1;
		private WaterMarkTextBox waterMarkTextBox2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ListBox listBox2;

		/// <summary>
		/// Passing null gives a form whose left list starts empty.
		/// </summary>
		public convertDiagCode() : this((DiagCode[])null) {
		
        }

        /// <summary>
        /// InitializeComponent must run first because it creates listBox1. Null input adds nothing,
        /// and elements are added in array order.
        /// </summary>
        public convertDiagCode(DiagCode[] diags) {
            InitializeComponent();

            if (diags != null) {
                for (int i = 0; i < diags.Length; i++) {
                    listBox1.Items.Add(diags[i]);
                }
            }

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Clearing first means a selection that is not a DiagCode, such as no selection,
            // leaves the right list empty.
            listBox2.Items.Clear();

            if (listBox1.SelectedItem is DiagCode) {
                DiagCode list1Diag = (DiagCode)listBox1.SelectedItem;
                DiagCode[] diags;
                
                // The returned codes are shown in the order they are returned.
                diags = normeto.libs.NORMETOAdmin.Admin.convertDiagCode10(list1Diag);

                for (int i = 0; i < diags.Length; i++)
                    listBox2.Items.Add(diags[i]);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(convertDiagCode));
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.waterMarkTextBox1 = new normeto.opti.utilities.WaterMarkTextBox();
			this.waterMarkTextBox2 = new normeto.opti.utilities.WaterMarkTextBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(12, 12);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(52, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "ICD 9";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(91, 12);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(58, 17);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "ICD 10";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// waterMarkTextBox1
			// 
			this.waterMarkTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.waterMarkTextBox1.Location = new System.Drawing.Point(3, 35);
			this.waterMarkTextBox1.Name = "waterMarkTextBox1";
			this.waterMarkTextBox1.Size = new System.Drawing.Size(137, 20);
			this.waterMarkTextBox1.TabIndex = 2;
			this.waterMarkTextBox1.WaterMarkColor = System.Drawing.Color.Gray;
			this.waterMarkTextBox1.WaterMarkText = "Code";
			// 
			// waterMarkTextBox2
			// 
			this.waterMarkTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.waterMarkTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.waterMarkTextBox2.Location = new System.Drawing.Point(155, 35);
			this.waterMarkTextBox2.Name = "waterMarkTextBox2";
			this.waterMarkTextBox2.Size = new System.Drawing.Size(441, 20);
			this.waterMarkTextBox2.TabIndex = 3;
			this.waterMarkTextBox2.WaterMarkColor = System.Drawing.Color.Gray;
			this.waterMarkTextBox2.WaterMarkText = "Description";
			// 
			// listBox1
			// 
			this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(3, 61);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(137, 160);
			this.listBox1.TabIndex = 4;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// listBox2
			// 
			this.listBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBox2.FormattingEnabled = true;
			this.listBox2.Location = new System.Drawing.Point(155, 61);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new System.Drawing.Size(466, 160);
			this.listBox2.TabIndex = 5;
			// 
			// convertDiagCode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(633, 236);
			this.Controls.Add(this.listBox2);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.waterMarkTextBox2);
			this.Controls.Add(this.waterMarkTextBox1);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "convertDiagCode";
			this.Text = "Convert Diag Code";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
    }
}
