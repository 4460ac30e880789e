namespace normeto.opti.easyappt
{
    partial class OverrideUserControl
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
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.buttonSortUP = new System.Windows.Forms.Button();
            this.buttonSortDown = new System.Windows.Forms.Button();
            this.buttonPanelDispell = new System.Windows.Forms.Button();
            this.floatPanel = new System.Windows.Forms.Panel();
            this.buttonPanelOpen = new System.Windows.Forms.Button();
            this.floatPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxActive
            // 
            this.checkBoxActive.AutoSize = true;
            this.checkBoxActive.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxActive.Location = new System.Drawing.Point(4, 4);
            this.checkBoxActive.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.Size = new System.Drawing.Size(83, 21);
            this.checkBoxActive.TabIndex = 0;
            this.checkBoxActive.Text = "Display";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            this.checkBoxActive.CheckedChanged += new System.EventHandler(this.checkBoxActive_CheckedChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(104, 5);
            this.labelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(46, 17);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "label1";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(108, 4);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 22);
            this.textBox1.TabIndex = 3;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // labelDisplay
            // 
            this.labelDisplay.AutoSize = true;
            this.labelDisplay.Location = new System.Drawing.Point(8, 4);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(85, 17);
            this.labelDisplay.TabIndex = 4;
            this.labelDisplay.Text = "Display Text";
            // 
            // buttonSortUP
            // 
            this.buttonSortUP.Location = new System.Drawing.Point(70, 4);
            this.buttonSortUP.Name = "buttonSortUP";
            this.buttonSortUP.Size = new System.Drawing.Size(12, 23);
            this.buttonSortUP.TabIndex = 0;
            this.buttonSortUP.Text = "↑";
            this.buttonSortUP.UseVisualStyleBackColor = true;
            this.buttonSortUP.Click += new System.EventHandler(this.buttonSortUP_Click);
            // 
            // buttonSortDown
            // 
            this.buttonSortDown.Location = new System.Drawing.Point(83, 4);
            this.buttonSortDown.Name = "buttonSortDown";
            this.buttonSortDown.Size = new System.Drawing.Size(12, 23);
            this.buttonSortDown.TabIndex = 0;
            this.buttonSortDown.Text = "↓";
            this.buttonSortDown.UseVisualStyleBackColor = true;
            this.buttonSortDown.Click += new System.EventHandler(this.buttonSortDown_Click);
            // 
            // buttonPanelDispell
            // 
            this.buttonPanelDispell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPanelDispell.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonPanelDispell.Location = new System.Drawing.Point(273, 4);
            this.buttonPanelDispell.Name = "buttonPanelDispell";
            this.buttonPanelDispell.Size = new System.Drawing.Size(23, 23);
            this.buttonPanelDispell.TabIndex = 0;
            this.buttonPanelDispell.Text = "✖";
            this.buttonPanelDispell.UseVisualStyleBackColor = false;
            this.buttonPanelDispell.Click += new System.EventHandler(this.buttonPanelDispell_Click);
            // 
            // floatPanel
            // 
            this.floatPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.floatPanel.Controls.Add(this.buttonPanelDispell);
            this.floatPanel.Location = new System.Drawing.Point(0, 23);
            this.floatPanel.Name = "floatPanel";
            this.floatPanel.Visible = false;
            this.floatPanel.Size = new System.Drawing.Size(273, 35);
            this.floatPanel.TabIndex = 0;
            // 
            // buttonPanelOpen
            // 
            this.buttonPanelOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPanelOpen.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonPanelOpen.Location = new System.Drawing.Point(273, 4);
            this.buttonPanelOpen.Name = "buttonPanelOpen";
            this.buttonPanelOpen.Size = new System.Drawing.Size(23, 23);
            this.buttonPanelOpen.TabIndex = 0;
            this.buttonPanelOpen.Text = "▼";
            this.buttonPanelOpen.UseVisualStyleBackColor = false;
            this.buttonPanelOpen.Click += new System.EventHandler(this.buttonPanelOpen_Click);
            this.floatPanel.Controls.Add(this.textBox1);
            this.floatPanel.Controls.Add(this.labelDisplay);
            this.Controls.Add(this.buttonPanelOpen); 
            this.Controls.Add(this.buttonPanelDispell); 
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.buttonSortUP);
            this.Controls.Add(this.buttonSortDown);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(300, 29);
            this.LocationChanged += new System.EventHandler(this.OverrideUserControl_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.OverrideUserControl_SizeChanged);
            this.ParentChanged += new System.EventHandler(this.OverrideUserControl_ParentChanged);
            this.floatPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.CheckBox checkBoxActive;
        protected System.Windows.Forms.Label labelName;
        protected System.Windows.Forms.TextBox textBox1;
        protected System.Windows.Forms.Label labelDisplay;
        protected System.Windows.Forms.Button buttonSortUP;
        protected System.Windows.Forms.Button buttonSortDown;
        protected System.Windows.Forms.Button buttonPanelDispell;
        protected System.Windows.Forms.Panel floatPanel;
        protected System.Windows.Forms.Button buttonPanelOpen;
    }
    partial class OverrideControl2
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
        }

        #endregion
    }
    partial class ProviderUserControl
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
            this.SuspendLayout();
            // 
            // ProviderUserControl
            // 
            this.Name = "ProviderUserControl";
            this.Margin = new System.Windows.Forms.Padding(4);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
