#region

using System.ComponentModel;

#endregion

namespace Insight3
{
    partial class repPage_claimsByDoc
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// This method is required for Windows Form designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_claimsByDoc));
            this.btnRefresh = new System.Windows.Forms.Button();
            this.labelClaimsByDoc = new System.Windows.Forms.Label();
            this.listViewMain = new normeto.libs.NORMETOListView();
            this.labelDate = new System.Windows.Forms.Label();
            this.comboBoxLoc = new System.Windows.Forms.ComboBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.btnBackAndGraph = new System.Windows.Forms.Button();
            this.printBtn = new System.Windows.Forms.Button();
            this.printToFileBtn = new System.Windows.Forms.Button();
            this.checkBoxUseGroups = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelCurrent = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(871, 47);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 24);
            this.btnRefresh.TabIndex = 511;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // labelClaimsByDoc
            // 
            this.labelClaimsByDoc.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelClaimsByDoc.Location = new System.Drawing.Point(298, 12);
            this.labelClaimsByDoc.Name = "labelClaimsByDoc";
            this.labelClaimsByDoc.Size = new System.Drawing.Size(363, 32);
            this.labelClaimsByDoc.TabIndex = 70;
            this.labelClaimsByDoc.Text = "Claims by Doctor Report";
            this.labelClaimsByDoc.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // listViewMain
            // 
            this.listViewMain.FullRowSelect = true;
            this.listViewMain.GridLines = true;
            this.listViewMain.Location = new System.Drawing.Point(14, 75);
            this.listViewMain.Name = "listViewMain";
            this.listViewMain.Size = new System.Drawing.Size(931, 392);
            this.listViewMain.TabIndex = 71;
            this.listViewMain.UseCompatibleStateImageBehavior = false;
            this.listViewMain.DoubleClick += new System.EventHandler(this.cniListView1_DoubleClick);
            // 
            // labelDate
            // 
            this.labelDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDate.Location = new System.Drawing.Point(352, 48);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(310, 23);
            this.labelDate.TabIndex = 74;
            this.labelDate.Text = "Date:";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // comboBoxLoc
            // 
            this.comboBoxLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLoc.DropDownWidth = 191;
            this.comboBoxLoc.FormattingEnabled = true;
            this.comboBoxLoc.Location = new System.Drawing.Point(84, 16);
            this.comboBoxLoc.Name = "comboBoxLoc";
            this.comboBoxLoc.Size = new System.Drawing.Size(208, 24);
            this.comboBoxLoc.TabIndex = 94;
            this.comboBoxLoc.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLoc_SelectionChangeCommitted);
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLocation.Location = new System.Drawing.Point(11, 20);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(68, 18);
            this.labelLocation.TabIndex = 93;
            this.labelLocation.Text = "Location";
            this.labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBackAndGraph
            // 
            this.btnBackAndGraph.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackAndGraph.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBackAndGraph.Location = new System.Drawing.Point(871, 12);
            this.btnBackAndGraph.Name = "btnBackAndGraph";
            this.btnBackAndGraph.Size = new System.Drawing.Size(74, 32);
            this.btnBackAndGraph.TabIndex = 95;
            this.btnBackAndGraph.Text = "Back";
            this.btnBackAndGraph.UseVisualStyleBackColor = true;
            this.btnBackAndGraph.Click += new System.EventHandler(this.btnBackAndGraph_Click);
            // 
            // printBtn
            // 
            this.printBtn.BackColor = System.Drawing.Color.Navy;
            this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printBtn.ForeColor = System.Drawing.Color.White;
            this.printBtn.Location = new System.Drawing.Point(667, 11);
            this.printBtn.Name = "printBtn";
            this.printBtn.Size = new System.Drawing.Size(92, 22);
            this.printBtn.TabIndex = 96;
            this.printBtn.Text = "Print";
            this.printBtn.UseVisualStyleBackColor = false;
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // printToFileBtn
            // 
            this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
            this.printToFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printToFileBtn.ForeColor = System.Drawing.Color.White;
            this.printToFileBtn.Location = new System.Drawing.Point(668, 33);
            this.printToFileBtn.Name = "printToFileBtn";
            this.printToFileBtn.Size = new System.Drawing.Size(92, 22);
            this.printToFileBtn.TabIndex = 97;
            this.printToFileBtn.Text = "Print to File";
            this.printToFileBtn.UseVisualStyleBackColor = false;
            this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
            // 
            // checkBoxUseGroups
            // 
            this.checkBoxUseGroups.Location = new System.Drawing.Point(775, 9);
            this.checkBoxUseGroups.Name = "checkBoxUseGroups";
            this.checkBoxUseGroups.Size = new System.Drawing.Size(87, 55);
            this.checkBoxUseGroups.TabIndex = 98;
            this.checkBoxUseGroups.Text = "Use Employee Groups";
            this.checkBoxUseGroups.UseVisualStyleBackColor = true;
            this.checkBoxUseGroups.CheckedChanged += new System.EventHandler(this.checkBoxUseGroups_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(553, 75);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(392, 392);
            this.pictureBox1.TabIndex = 99;
            this.pictureBox1.TabStop = false;
            // 
            // labelCurrent
            // 
            this.labelCurrent.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrent.Location = new System.Drawing.Point(11, 49);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(342, 23);
            this.labelCurrent.TabIndex = 100;
            this.labelCurrent.Text = "Insurance/Provider:";
            // 
            // repPage_claimsByDoc
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(958, 476);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.checkBoxUseGroups);
            this.Controls.Add(this.printToFileBtn);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.btnBackAndGraph);
            this.Controls.Add(this.comboBoxLoc);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.listViewMain);
            this.Controls.Add(this.labelClaimsByDoc);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "repPage_claimsByDoc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Claims by Doctor Report";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label labelClaimsByDoc;
        private normeto.libs.NORMETOListView listViewMain;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.ComboBox comboBoxLoc;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.Button btnBackAndGraph;
        private System.Windows.Forms.Button printBtn;
        private System.Windows.Forms.Button printToFileBtn;
        private System.Windows.Forms.CheckBox checkBoxUseGroups;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelCurrent;
    }
}
