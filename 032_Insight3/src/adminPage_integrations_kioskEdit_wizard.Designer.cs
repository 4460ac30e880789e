namespace Insight3
{
    partial class adminPage_integrations_kioskEdit_wizard
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations_kioskEdit_wizard));
            this.textBoxTop = new System.Windows.Forms.TextBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.panelTextInput = new System.Windows.Forms.Panel();
            this.textBoxInputLarge = new System.Windows.Forms.TextBox();
            this.labelTypeYourAnswer = new System.Windows.Forms.Label();
            this.textBoxInputSmall = new System.Windows.Forms.TextBox();
            this.panelSelect = new System.Windows.Forms.Panel();
            this.labelSelectYourAnswer = new System.Windows.Forms.Label();
            this.listViewOptions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panelReasonList = new System.Windows.Forms.Panel();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.listViewReasons = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panelTextInput.SuspendLayout();
            this.panelSelect.SuspendLayout();
            this.panelReasonList.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTop
            // 
            this.textBoxTop.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTop.Location = new System.Drawing.Point(13, 13);
            this.textBoxTop.Multiline = true;
            this.textBoxTop.Name = "textBoxTop";
            this.textBoxTop.ReadOnly = true;
            this.textBoxTop.Size = new System.Drawing.Size(860, 76);
            this.textBoxTop.TabIndex = 0;
            this.textBoxTop.Text = "[QUESTION TEXT]";
            this.textBoxTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.Location = new System.Drawing.Point(13, 423);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(125, 53);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "BACK";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.ForeColor = System.Drawing.Color.Navy;
            this.btnContinue.Location = new System.Drawing.Point(589, 423);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(284, 53);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "CONTINUE";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // panelTextInput
            // 
            this.panelTextInput.Controls.Add(this.textBoxInputLarge);
            this.panelTextInput.Controls.Add(this.labelTypeYourAnswer);
            this.panelTextInput.Controls.Add(this.textBoxInputSmall);
            this.panelTextInput.Location = new System.Drawing.Point(13, 96);
            this.panelTextInput.Name = "panelTextInput";
            this.panelTextInput.Size = new System.Drawing.Size(860, 321);
            this.panelTextInput.TabIndex = 3;
            // 
            // textBoxInputLarge
            // 
            this.textBoxInputLarge.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInputLarge.Location = new System.Drawing.Point(3, 56);
            this.textBoxInputLarge.Multiline = true;
            this.textBoxInputLarge.Name = "textBoxInputLarge";
            this.textBoxInputLarge.Size = new System.Drawing.Size(854, 262);
            this.textBoxInputLarge.TabIndex = 2;
            this.textBoxInputLarge.Text = "TEXT INPUT LARGE";
            this.textBoxInputLarge.TextChanged += new System.EventHandler(this.adjustContinueEnable);
            // 
            // labelTypeYourAnswer
            // 
            this.labelTypeYourAnswer.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTypeYourAnswer.Location = new System.Drawing.Point(4, 4);
            this.labelTypeYourAnswer.Name = "labelTypeYourAnswer";
            this.labelTypeYourAnswer.Size = new System.Drawing.Size(853, 49);
            this.labelTypeYourAnswer.TabIndex = 1;
            this.labelTypeYourAnswer.Text = "Please Type Your Answer Below";
            this.labelTypeYourAnswer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBoxInputSmall
            // 
            this.textBoxInputSmall.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInputSmall.Location = new System.Drawing.Point(3, 56);
            this.textBoxInputSmall.Name = "textBoxInputSmall";
            this.textBoxInputSmall.Size = new System.Drawing.Size(854, 39);
            this.textBoxInputSmall.TabIndex = 0;
            this.textBoxInputSmall.Text = "TEXT INPUT SMALL";
            this.textBoxInputSmall.TextChanged += new System.EventHandler(this.adjustContinueEnable);
            // 
            // panelSelect
            // 
            this.panelSelect.Controls.Add(this.labelSelectYourAnswer);
            this.panelSelect.Controls.Add(this.listViewOptions);
            this.panelSelect.Location = new System.Drawing.Point(13, 96);
            this.panelSelect.Name = "panelSelect";
            this.panelSelect.Size = new System.Drawing.Size(860, 321);
            this.panelSelect.TabIndex = 4;
            // 
            // labelSelectYourAnswer
            // 
            this.labelSelectYourAnswer.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectYourAnswer.Location = new System.Drawing.Point(3, 4);
            this.labelSelectYourAnswer.Name = "labelSelectYourAnswer";
            this.labelSelectYourAnswer.Size = new System.Drawing.Size(853, 40);
            this.labelSelectYourAnswer.TabIndex = 2;
            this.labelSelectYourAnswer.Text = "Please Select Your Answer Below";
            this.labelSelectYourAnswer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // listViewOptions
            // 
            this.listViewOptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewOptions.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewOptions.FullRowSelect = true;
            this.listViewOptions.GridLines = true;
            this.listViewOptions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewOptions.Location = new System.Drawing.Point(3, 47);
            this.listViewOptions.MultiSelect = false;
            this.listViewOptions.Name = "listViewOptions";
            this.listViewOptions.Size = new System.Drawing.Size(853, 271);
            this.listViewOptions.TabIndex = 0;
            this.listViewOptions.UseCompatibleStateImageBehavior = false;
            this.listViewOptions.View = System.Windows.Forms.View.Details;
            this.listViewOptions.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewOptions_ItemChecked);
            this.listViewOptions.SelectedIndexChanged += new System.EventHandler(this.listViewOptions_IndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 825;
            // 
            // panelReasonList
            // 
            this.panelReasonList.Controls.Add(this.btnMoveDown);
            this.panelReasonList.Controls.Add(this.btnMoveUp);
            this.panelReasonList.Controls.Add(this.btnDelete);
            this.panelReasonList.Controls.Add(this.btnEdit);
            this.panelReasonList.Controls.Add(this.btnAddNew);
            this.panelReasonList.Controls.Add(this.listViewReasons);
            this.panelReasonList.Location = new System.Drawing.Point(13, 96);
            this.panelReasonList.Name = "panelReasonList";
            this.panelReasonList.Size = new System.Drawing.Size(860, 321);
            this.panelReasonList.TabIndex = 5;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveDown.Location = new System.Drawing.Point(40, 256);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(147, 37);
            this.btnMoveDown.TabIndex = 8;
            this.btnMoveDown.Text = "Move Down";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveUp.Location = new System.Drawing.Point(40, 213);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(147, 37);
            this.btnMoveUp.TabIndex = 7;
            this.btnMoveUp.Text = "Move Up";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Location = new System.Drawing.Point(40, 102);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(147, 37);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEdit.Location = new System.Drawing.Point(40, 59);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(147, 37);
            this.btnEdit.TabIndex = 5;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAddNew
            // 
            this.btnAddNew.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddNew.Location = new System.Drawing.Point(40, 16);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(147, 37);
            this.btnAddNew.TabIndex = 4;
            this.btnAddNew.Text = "Add New";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // listViewReasons
            // 
            this.listViewReasons.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewReasons.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewReasons.FullRowSelect = true;
            this.listViewReasons.GridLines = true;
            this.listViewReasons.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewReasons.Location = new System.Drawing.Point(231, 4);
            this.listViewReasons.Name = "listViewReasons";
            this.listViewReasons.Size = new System.Drawing.Size(625, 314);
            this.listViewReasons.TabIndex = 3;
            this.listViewReasons.UseCompatibleStateImageBehavior = false;
            this.listViewReasons.View = System.Windows.Forms.View.Details;
            this.listViewReasons.SelectedIndexChanged += new System.EventHandler(this.listViewReasons_IndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 580;
            // 
            // adminPage_integrations_kioskEdit_wizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(885, 488);
            this.Controls.Add(this.panelReasonList);
            this.Controls.Add(this.panelSelect);
            this.Controls.Add(this.panelTextInput);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.textBoxTop);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "adminPage_integrations_kioskEdit_wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kiosk Setup Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.adminPage_integrations_kioskEdit_wizard_FormClosing);
            this.panelTextInput.ResumeLayout(false);
            this.panelTextInput.PerformLayout();
            this.panelSelect.ResumeLayout(false);
            this.panelReasonList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxTop;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Panel panelTextInput;
        private System.Windows.Forms.TextBox textBoxInputLarge;
        private System.Windows.Forms.Label labelTypeYourAnswer;
        private System.Windows.Forms.TextBox textBoxInputSmall;
        private System.Windows.Forms.Panel panelSelect;
        private System.Windows.Forms.Label labelSelectYourAnswer;
        private System.Windows.Forms.ListView listViewOptions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panelReasonList;
        private System.Windows.Forms.ListView listViewReasons;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAddNew;
    }
}
