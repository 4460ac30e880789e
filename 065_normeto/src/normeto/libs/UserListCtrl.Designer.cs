namespace normeto.libs
{
    partial class UserListCtrl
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
            this.deleteBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.itemLV = new normeto.libs.NORMETOListView();
            this.lvCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.editTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.lvShortCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.add2TSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.lvCMS.SuspendLayout();
            this.lvShortCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // deleteBtn
            // 
            this.deleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteBtn.ForeColor = System.Drawing.Color.White;
            this.deleteBtn.Location = new System.Drawing.Point(175, 101);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(85, 23);
            this.deleteBtn.TabIndex = 9;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.editBtn.BackColor = System.Drawing.Color.Navy;
            this.editBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBtn.ForeColor = System.Drawing.Color.White;
            this.editBtn.Location = new System.Drawing.Point(88, 101);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(81, 23);
            this.editBtn.TabIndex = 8;
            this.editBtn.Text = "Edit";
            this.editBtn.UseVisualStyleBackColor = false;
            this.editBtn.Click += new System.EventHandler(this.editBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addBtn.BackColor = System.Drawing.Color.Navy;
            this.addBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addBtn.ForeColor = System.Drawing.Color.White;
            this.addBtn.Location = new System.Drawing.Point(3, 101);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(79, 23);
            this.addBtn.TabIndex = 7;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = false;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // itemLV
            // 
            this.itemLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemLV.FullRowSelect = true;
            this.itemLV.GridLines = true;
            this.itemLV.Location = new System.Drawing.Point(3, 3);
            this.itemLV.Name = "itemLV";
            this.itemLV.Size = new System.Drawing.Size(547, 96);
            this.itemLV.TabIndex = 5;
            this.itemLV.UseCompatibleStateImageBehavior = false;
            this.itemLV.View = System.Windows.Forms.View.Details;
            this.itemLV.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.itemLV_MouseDoubleClick);
            this.itemLV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.itemLV_MouseUp);
            // 
            // lvCMS
            // 
            this.lvCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTSMI,
            this.editTSMI,
            this.deleteTSMI});
            this.lvCMS.Name = "lvCMS";
            this.lvCMS.Size = new System.Drawing.Size(108, 70);
            // 
            // addTSMI
            // 
            this.addTSMI.Name = "addTSMI";
            this.addTSMI.Size = new System.Drawing.Size(107, 22);
            this.addTSMI.Text = "Add";
            this.addTSMI.Click += new System.EventHandler(this.addTSMI_Click);
            // 
            // editTSMI
            // 
            this.editTSMI.Name = "editTSMI";
            this.editTSMI.Size = new System.Drawing.Size(107, 22);
            this.editTSMI.Text = "Edit";
            this.editTSMI.Click += new System.EventHandler(this.editTSMI_Click);
            // 
            // deleteTSMI
            // 
            this.deleteTSMI.Name = "deleteTSMI";
            this.deleteTSMI.Size = new System.Drawing.Size(107, 22);
            this.deleteTSMI.Text = "Delete";
            this.deleteTSMI.Click += new System.EventHandler(this.deleteTSMI_Click);
            // 
            // lvShortCMS
            // 
            this.lvShortCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.add2TSMI});
            this.lvShortCMS.Name = "lvShortCMS";
            this.lvShortCMS.Size = new System.Drawing.Size(97, 26);
            // 
            // add2TSMI
            // 
            this.add2TSMI.Name = "add2TSMI";
            this.add2TSMI.Size = new System.Drawing.Size(96, 22);
            this.add2TSMI.Text = "Add";
            this.add2TSMI.Click += new System.EventHandler(this.add2TSMI_Click);
            // 
            // UserListCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.deleteBtn);
            this.Controls.Add(this.editBtn);
            this.Controls.Add(this.addBtn);
            this.Controls.Add(this.itemLV);
            this.Name = "UserListCtrl";
            this.Size = new System.Drawing.Size(553, 127);
            this.lvCMS.ResumeLayout(false);
            this.lvShortCMS.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.Button editBtn;
        private System.Windows.Forms.Button addBtn;
        private NORMETOListView itemLV;
        private System.Windows.Forms.ContextMenuStrip lvCMS;
        private System.Windows.Forms.ToolStripMenuItem addTSMI;
        private System.Windows.Forms.ToolStripMenuItem editTSMI;
        private System.Windows.Forms.ToolStripMenuItem deleteTSMI;
        private System.Windows.Forms.ContextMenuStrip lvShortCMS;
        private System.Windows.Forms.ToolStripMenuItem add2TSMI;
    }
} // end namespace normeto.libs
