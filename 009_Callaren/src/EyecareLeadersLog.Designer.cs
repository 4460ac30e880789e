namespace Callaren {
    partial class EyecareLeadersLog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EyecareLeadersLog));
            this.splitCont = new System.Windows.Forms.SplitContainer();
            this.search_lbl = new System.Windows.Forms.Label();
            this.search_tb = new System.Windows.Forms.TextBox();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.viewRangeTb = new System.Windows.Forms.TextBox();
            this.backwardBtn = new System.Windows.Forms.Button();
            this.forwardBtn = new System.Windows.Forms.Button();
            this.endDateCb = new normeto.libs.NORMETOCheckBox();
            this.endDateLbl = new System.Windows.Forms.Label();
            this.endDateDtp = new System.Windows.Forms.DateTimePicker();
            this.startDateCb = new normeto.libs.NORMETOCheckBox();
            this.startDateLbl = new System.Windows.Forms.Label();
            this.startDateDtp = new System.Windows.Forms.DateTimePicker();
            this.msgLvLbl = new System.Windows.Forms.Label();
            this.msg_lv = new normeto.libs.NORMETOListView();
            this.eclPatIdCol = new System.Windows.Forms.ColumnHeader();
            this.descCol = new System.Windows.Forms.ColumnHeader();
            this.msgPatCol = new System.Windows.Forms.ColumnHeader();
            this.ralnedorPatCol = new System.Windows.Forms.ColumnHeader();
            this.dateCol = new System.Windows.Forms.ColumnHeader();
            this.status_col = new System.Windows.Forms.ColumnHeader();
            this.adtImportUserCtrl = new EyecareLeadersMessageUserCtrl();
            this.filter_lv = new normeto.libs.NORMETOListView();
            this.filter_lv_optionName_col = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.splitCont)).BeginInit();
            this.splitCont.Panel1.SuspendLayout();
            this.splitCont.Panel2.SuspendLayout();
            this.splitCont.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitCont
            // 
            this.splitCont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCont.Location = new System.Drawing.Point(0, 0);
            this.splitCont.Name = "splitCont";
            // 
            // splitCont.Panel1
            // 
            this.splitCont.Panel1.Controls.Add(this.filter_lv);
            this.splitCont.Panel1.Controls.Add(this.search_lbl);
            this.splitCont.Panel1.Controls.Add(this.search_tb);
            this.splitCont.Panel1.Controls.Add(this.refreshBtn);
            this.splitCont.Panel1.Controls.Add(this.viewRangeTb);
            this.splitCont.Panel1.Controls.Add(this.backwardBtn);
            this.splitCont.Panel1.Controls.Add(this.forwardBtn);
            this.splitCont.Panel1.Controls.Add(this.endDateCb);
            this.splitCont.Panel1.Controls.Add(this.endDateLbl);
            this.splitCont.Panel1.Controls.Add(this.endDateDtp);
            this.splitCont.Panel1.Controls.Add(this.startDateCb);
            this.splitCont.Panel1.Controls.Add(this.startDateLbl);
            this.splitCont.Panel1.Controls.Add(this.startDateDtp);
            this.splitCont.Panel1.Controls.Add(this.msgLvLbl);
            this.splitCont.Panel1.Controls.Add(this.msg_lv);
            // 
            // splitCont.Panel2
            // 
            this.splitCont.Panel2.Controls.Add(this.adtImportUserCtrl);
            this.splitCont.Size = new System.Drawing.Size(884, 561);
            this.splitCont.SplitterDistance = 407;
            this.splitCont.TabIndex = 0;
            // 
            // search_lbl
            // 
            this.search_lbl.AutoSize = true;
            this.search_lbl.Location = new System.Drawing.Point(13, 222);
            this.search_lbl.Name = "search_lbl";
            this.search_lbl.Size = new System.Drawing.Size(44, 13);
            this.search_lbl.TabIndex = 39;
            this.search_lbl.Text = "Search:";
            // 
            // search_tb
            // 
            this.search_tb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.search_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.search_tb.Location = new System.Drawing.Point(63, 219);
            this.search_tb.Name = "search_tb";
            this.search_tb.Size = new System.Drawing.Size(247, 22);
            this.search_tb.TabIndex = 38;
            // 
            // refreshBtn
            // 
            this.refreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point(316, 216);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(84, 28);
            this.refreshBtn.TabIndex = 36;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // viewRangeTb
            // 
            this.viewRangeTb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewRangeTb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewRangeTb.Location = new System.Drawing.Point(35, 252);
            this.viewRangeTb.Name = "viewRangeTb";
            this.viewRangeTb.ReadOnly = true;
            this.viewRangeTb.Size = new System.Drawing.Size(337, 22);
            this.viewRangeTb.TabIndex = 31;
            // 
            // backwardBtn
            // 
            this.backwardBtn.BackColor = System.Drawing.Color.Navy;
            this.backwardBtn.Enabled = false;
            this.backwardBtn.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backwardBtn.ForeColor = System.Drawing.Color.White;
            this.backwardBtn.Location = new System.Drawing.Point(7, 249);
            this.backwardBtn.Name = "backwardBtn";
            this.backwardBtn.Size = new System.Drawing.Size(26, 28);
            this.backwardBtn.TabIndex = 30;
            this.backwardBtn.Text = "<";
            this.backwardBtn.UseVisualStyleBackColor = false;
            this.backwardBtn.Click += new System.EventHandler(this.backwardBtn_Click);
            // 
            // forwardBtn
            // 
            this.forwardBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.forwardBtn.BackColor = System.Drawing.Color.Navy;
            this.forwardBtn.Enabled = false;
            this.forwardBtn.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.forwardBtn.ForeColor = System.Drawing.Color.White;
            this.forwardBtn.Location = new System.Drawing.Point(374, 249);
            this.forwardBtn.Name = "forwardBtn";
            this.forwardBtn.Size = new System.Drawing.Size(26, 28);
            this.forwardBtn.TabIndex = 29;
            this.forwardBtn.Text = ">";
            this.forwardBtn.UseVisualStyleBackColor = false;
            this.forwardBtn.Click += new System.EventHandler(this.forwardBtn_Click);
            // 
            // endDateCb
            // 
            this.endDateCb.AutoSize = true;
            this.endDateCb.Location = new System.Drawing.Point(74, 68);
            this.endDateCb.Name = "endDateCb";
            this.endDateCb.Size = new System.Drawing.Size(15, 14);
            this.endDateCb.TabIndex = 28;
            this.endDateCb.UseVisualStyleBackColor = true;
            // 
            // endDateLbl
            // 
            this.endDateLbl.AutoSize = true;
            this.endDateLbl.Location = new System.Drawing.Point(13, 68);
            this.endDateLbl.Name = "endDateLbl";
            this.endDateLbl.Size = new System.Drawing.Size(55, 13);
            this.endDateLbl.TabIndex = 27;
            this.endDateLbl.Text = "End Date:";
            // 
            // endDateDtp
            // 
            this.endDateDtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.endDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateDtp.Location = new System.Drawing.Point(94, 65);
            this.endDateDtp.Name = "endDateDtp";
            this.endDateDtp.Size = new System.Drawing.Size(150, 20);
            this.endDateDtp.TabIndex = 26;
            // 
            // startDateCb
            // 
            this.startDateCb.AutoSize = true;
            this.startDateCb.Checked = true;
            this.startDateCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.startDateCb.Location = new System.Drawing.Point(74, 38);
            this.startDateCb.Name = "startDateCb";
            this.startDateCb.Size = new System.Drawing.Size(15, 14);
            this.startDateCb.TabIndex = 25;
            this.startDateCb.UseVisualStyleBackColor = true;
            // 
            // startDateLbl
            // 
            this.startDateLbl.AutoSize = true;
            this.startDateLbl.Location = new System.Drawing.Point(11, 38);
            this.startDateLbl.Name = "startDateLbl";
            this.startDateLbl.Size = new System.Drawing.Size(58, 13);
            this.startDateLbl.TabIndex = 24;
            this.startDateLbl.Text = "Start Date:";
            // 
            // startDateDtp
            // 
            this.startDateDtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.startDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateDtp.Location = new System.Drawing.Point(94, 35);
            this.startDateDtp.Name = "startDateDtp";
            this.startDateDtp.Size = new System.Drawing.Size(150, 20);
            this.startDateDtp.TabIndex = 23;
            // 
            // msgLvLbl
            // 
            this.msgLvLbl.AutoSize = true;
            this.msgLvLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgLvLbl.ForeColor = System.Drawing.Color.Navy;
            this.msgLvLbl.Location = new System.Drawing.Point(8, 10);
            this.msgLvLbl.Name = "msgLvLbl";
            this.msgLvLbl.Size = new System.Drawing.Size(125, 19);
            this.msgLvLbl.TabIndex = 1;
            this.msgLvLbl.Text = "Message Filter:";
            // 
            // msg_lv
            // 
            this.msg_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msg_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.eclPatIdCol,
            this.descCol,
            this.msgPatCol,
            this.ralnedorPatCol,
            this.dateCol,
            this.status_col});
            this.msg_lv.FullRowSelect = true;
            this.msg_lv.GridLines = true;
            this.msg_lv.HideSelection = false;
            this.msg_lv.Location = new System.Drawing.Point(0, 283);
            this.msg_lv.MultiSelect = false;
            this.msg_lv.Name = "msg_lv";
            this.msg_lv.Size = new System.Drawing.Size(406, 277);
            this.msg_lv.TabIndex = 0;
            this.msg_lv.UseCompatibleStateImageBehavior = false;
            this.msg_lv.View = System.Windows.Forms.View.Details;
            this.msg_lv.SelectedIndexChanged += new System.EventHandler(this.msg_lv_SelectedIndexChanged);
            this.msg_lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.msg_lv_MouseDoubleClick);
            // 
            // eclPatIdCol
            // 
            this.eclPatIdCol.Text = "ECL Patient ID";
            this.eclPatIdCol.Width = 95;
            // 
            // descCol
            // 
            this.descCol.Text = "Description";
            this.descCol.Width = 88;
            // 
            // msgPatCol
            // 
            this.msgPatCol.Text = "Patient (Message)";
            this.msgPatCol.Width = 105;
            // 
            // ralnedorPatCol
            // 
            this.ralnedorPatCol.Text = "Patient (GarteLix)";
            this.ralnedorPatCol.Width = 102;
            // 
            // dateCol
            // 
            this.dateCol.Text = "Date";
            this.dateCol.Width = 103;
            // 
            // status_col
            // 
            this.status_col.Text = "Status";
            // 
            // adtImportUserCtrl
            // 
            this.adtImportUserCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adtImportUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.adtImportUserCtrl.Name = "adtImportUserCtrl";
            this.adtImportUserCtrl.Size = new System.Drawing.Size(473, 561);
            this.adtImportUserCtrl.TabIndex = 0;
            this.adtImportUserCtrl.Visible = false;
            // 
            // filter_lv
            // 
            this.filter_lv.CheckBoxes = true;
            this.filter_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.filter_lv_optionName_col});
            this.filter_lv.FullRowSelect = true;
            this.filter_lv.GridLines = true;
            this.filter_lv.HideSelection = false;
            this.filter_lv.Location = new System.Drawing.Point(7, 91);
            this.filter_lv.Name = "filter_lv";
            this.filter_lv.Size = new System.Drawing.Size(393, 122);
            this.filter_lv.TabIndex = 40;
            this.filter_lv.UseCompatibleStateImageBehavior = false;
            this.filter_lv.View = System.Windows.Forms.View.Details;
            this.filter_lv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.filter_lv_ItemChecked);
            // 
            // filter_lv_optionName_col
            // 
            this.filter_lv_optionName_col.Text = "Option";
            this.filter_lv_optionName_col.Width = 338;
            // 
            // EyecareLeadersLog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.splitCont);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "EyecareLeadersLog";
            this.Text = "Eyecare Leaders - Message Log";
            this.splitCont.Panel1.ResumeLayout(false);
            this.splitCont.Panel1.PerformLayout();
            this.splitCont.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitCont)).EndInit();
            this.splitCont.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label msgLvLbl;
        private normeto.libs.NORMETOListView msg_lv;
        private System.Windows.Forms.ColumnHeader descCol;
        private System.Windows.Forms.ColumnHeader dateCol;
        private System.Windows.Forms.ColumnHeader ralnedorPatCol;
        private EyecareLeadersMessageUserCtrl adtImportUserCtrl;
        private System.Windows.Forms.ColumnHeader eclPatIdCol;
        private normeto.libs.NORMETOCheckBox endDateCb;
        private System.Windows.Forms.Label endDateLbl;
        private System.Windows.Forms.DateTimePicker endDateDtp;
        private normeto.libs.NORMETOCheckBox startDateCb;
        private System.Windows.Forms.Label startDateLbl;
        private System.Windows.Forms.DateTimePicker startDateDtp;
        private System.Windows.Forms.TextBox viewRangeTb;
        private System.Windows.Forms.Button backwardBtn;
        private System.Windows.Forms.Button forwardBtn;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.ColumnHeader status_col;
        private System.Windows.Forms.ColumnHeader msgPatCol;
        private System.Windows.Forms.Label search_lbl;
        private System.Windows.Forms.TextBox search_tb;
        private normeto.libs.NORMETOListView filter_lv;
        private System.Windows.Forms.ColumnHeader filter_lv_optionName_col;
        private System.Windows.Forms.SplitContainer splitCont;
    }
}
