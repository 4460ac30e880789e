namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : System.Windows.Forms.Form, CNI_Interface.IDirectMail_Base_View
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectMail_Base_View));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.messagesTp = new System.Windows.Forms.TabPage();
            this.markAs_lbl = new System.Windows.Forms.Label();
            this.markAsUnread_btn = new System.Windows.Forms.Button();
            this.checkDelivieryStatus_cb = new System.Windows.Forms.CheckBox();
            this.retrieveMessages_btn = new System.Windows.Forms.Button();
            this.emp_only_cb = new System.Windows.Forms.CheckBox();
            this.viewRange_tb = new System.Windows.Forms.TextBox();
            this.backward_btn = new System.Windows.Forms.Button();
            this.forward_btn = new System.Windows.Forms.Button();
            this.markAsRead_btn = new System.Windows.Forms.Button();
            this.delete_btn = new System.Windows.Forms.Button();
            this.directAddress_only_cb = new System.Windows.Forms.CheckBox();
            this.endDate_dtp = new System.Windows.Forms.DateTimePicker();
            this.endDate_cb = new System.Windows.Forms.CheckBox();
            this.startDate_dtp = new System.Windows.Forms.DateTimePicker();
            this.startDate_cb = new System.Windows.Forms.CheckBox();
            this.trash_radBtn = new System.Windows.Forms.RadioButton();
            this.draft_radBtn = new System.Windows.Forms.RadioButton();
            this.sent_radBtn = new System.Windows.Forms.RadioButton();
            this.inbox_radBtn = new System.Windows.Forms.RadioButton();
            this.messages_lv = new normeto.libs.NORMETOListView();
            this.dateCol = new System.Windows.Forms.ColumnHeader();
            this.subjectCol = new System.Windows.Forms.ColumnHeader();
            this.patientRalnedorCol = new System.Windows.Forms.ColumnHeader();
            this.patientMsgCol = new System.Windows.Forms.ColumnHeader();
            this.fromCol = new System.Windows.Forms.ColumnHeader();
            this.toCol = new System.Windows.Forms.ColumnHeader();
            this.priorityCol = new System.Windows.Forms.ColumnHeader();
            this.attachmentsCol = new System.Windows.Forms.ColumnHeader();
            this.deliveryStatusPendingCol = new System.Windows.Forms.ColumnHeader();
            this.deliveryStatusDeliveredCol = new System.Windows.Forms.ColumnHeader();
            this.deliveryStatusFailureCol = new System.Windows.Forms.ColumnHeader();
            this.composeTp = new System.Windows.Forms.TabPage();
            this.rolodex_btn = new System.Windows.Forms.Button();
            this.log_gb = new System.Windows.Forms.GroupBox();
            this.log_lv = new System.Windows.Forms.ListView();
            this.log_lv_date_col = new System.Windows.Forms.ColumnHeader();
            this.log_lv_desc_col = new System.Windows.Forms.ColumnHeader();
            this.log_btn = new System.Windows.Forms.Button();
            this.composeTp_showHeaders_btn = new System.Windows.Forms.Button();
            this.attachments_dgv = new normeto.libs.NORMETODataGridView(this.components);
            this.attachments_dgv_fileName_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.attachments_dgv_documentType_col = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.attachments_dgv_confidentiality_col = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.attachments_dgv_date_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.attachments_dgv_size_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refresh_releaseTypes_btn = new System.Windows.Forms.Button();
            this.subject_cmbBx = new System.Windows.Forms.ComboBox();
            this.to_existingMsg_dgv = new normeto.libs.NORMETODataGridView(this.components);
            this.address_toDgv_existingMsg_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name_toDgv_existingMsg_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addEditContact_toDgv_existingMsg_col = new System.Windows.Forms.DataGridViewButtonColumn();
            this.from_existingMsg_dgv = new normeto.libs.NORMETODataGridView(this.components);
            this.address_fromDgv_existingMsg_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name_fromDgv_existingMsg_col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addEditContact_fromDgv_existingMsg_col = new System.Windows.Forms.DataGridViewButtonColumn();
            this.addressBook_btn = new System.Windows.Forms.Button();
            this.isRequestForSocCcd_cb = new System.Windows.Forms.CheckBox();
            this.new_btn = new System.Windows.Forms.Button();
            this.from_cmbBx = new System.Windows.Forms.ComboBox();
            this.importAttachment_btn = new System.Windows.Forms.Button();
            this.patient_gb = new System.Windows.Forms.GroupBox();
            this.patient_dateOfBirth_cb = new System.Windows.Forms.CheckBox();
            this.patient_dateOfBirth_dtp = new System.Windows.Forms.DateTimePicker();
            this.patient_gender_tb = new System.Windows.Forms.TextBox();
            this.patient_lastName_tb = new System.Windows.Forms.TextBox();
            this.patient_middleName_tb = new System.Windows.Forms.TextBox();
            this.patient_firstName_tb = new System.Windows.Forms.TextBox();
            this.patient_dateOfBirth_lbl = new System.Windows.Forms.Label();
            this.patient_gender_lbl = new System.Windows.Forms.Label();
            this.patient_lastName_lbl = new System.Windows.Forms.Label();
            this.patient_middleName_lbl = new System.Windows.Forms.Label();
            this.patient_firstName_lbl = new System.Windows.Forms.Label();
            this.patient_lbl = new System.Windows.Forms.Label();
            this.patient_tb = new System.Windows.Forms.TextBox();
            this.findPatient_btn = new System.Windows.Forms.Button();
            this.delete2_btn = new System.Windows.Forms.Button();
            this.saveAsDraft_btn = new System.Windows.Forms.Button();
            this.send_btn = new System.Windows.Forms.Button();
            this.removeAttachment_btn = new System.Windows.Forms.Button();
            this.addAttachment_btn = new System.Windows.Forms.Button();
            this.isUrgent_cb = new System.Windows.Forms.CheckBox();
            this.attachments_lbl = new System.Windows.Forms.Label();
            this.body_lbl = new System.Windows.Forms.Label();
            this.subject_tb = new System.Windows.Forms.TextBox();
            this.subject_lbl = new System.Windows.Forms.Label();
            this.body_rtb = new System.Windows.Forms.RichTextBox();
            this.to_lbl = new System.Windows.Forms.Label();
            this.from_lbl = new System.Windows.Forms.Label();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.composeTp_markAsUnread_btn = new System.Windows.Forms.Button();
            this.tabCtrl.SuspendLayout();
            this.messagesTp.SuspendLayout();
            this.composeTp.SuspendLayout();
            this.log_gb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachments_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.to_existingMsg_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.from_existingMsg_dgv)).BeginInit();
            this.patient_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.messagesTp);
            this.tabCtrl.Controls.Add(this.composeTp);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(884, 561);
            this.tabCtrl.TabIndex = 0;
            // 
            // messagesTp
            // 
            this.messagesTp.BackColor = System.Drawing.Color.Transparent;
            this.messagesTp.Controls.Add(this.markAs_lbl);
            this.messagesTp.Controls.Add(this.markAsUnread_btn);
            this.messagesTp.Controls.Add(this.checkDelivieryStatus_cb);
            this.messagesTp.Controls.Add(this.retrieveMessages_btn);
            this.messagesTp.Controls.Add(this.emp_only_cb);
            this.messagesTp.Controls.Add(this.viewRange_tb);
            this.messagesTp.Controls.Add(this.backward_btn);
            this.messagesTp.Controls.Add(this.forward_btn);
            this.messagesTp.Controls.Add(this.markAsRead_btn);
            this.messagesTp.Controls.Add(this.delete_btn);
            this.messagesTp.Controls.Add(this.directAddress_only_cb);
            this.messagesTp.Controls.Add(this.endDate_dtp);
            this.messagesTp.Controls.Add(this.endDate_cb);
            this.messagesTp.Controls.Add(this.startDate_dtp);
            this.messagesTp.Controls.Add(this.startDate_cb);
            this.messagesTp.Controls.Add(this.trash_radBtn);
            this.messagesTp.Controls.Add(this.draft_radBtn);
            this.messagesTp.Controls.Add(this.sent_radBtn);
            this.messagesTp.Controls.Add(this.inbox_radBtn);
            this.messagesTp.Controls.Add(this.messages_lv);
            this.messagesTp.Location = new System.Drawing.Point(4, 22);
            this.messagesTp.Name = "messagesTp";
            this.messagesTp.Padding = new System.Windows.Forms.Padding(3);
            this.messagesTp.Size = new System.Drawing.Size(876, 535);
            this.messagesTp.TabIndex = 0;
            this.messagesTp.Text = "Messages";
            // 
            // markAs_lbl
            // 
            this.markAs_lbl.AutoSize = true;
            this.markAs_lbl.Location = new System.Drawing.Point(10, 34);
            this.markAs_lbl.Name = "markAs_lbl";
            this.markAs_lbl.Size = new System.Drawing.Size(49, 13);
            this.markAs_lbl.TabIndex = 39;
            this.markAs_lbl.Text = "Mark As:";
            // 
            // markAsUnread_btn
            // 
            this.markAsUnread_btn.BackColor = System.Drawing.Color.Navy;
            this.markAsUnread_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.markAsUnread_btn.ForeColor = System.Drawing.Color.White;
            this.markAsUnread_btn.Location = new System.Drawing.Point(56, 50);
            this.markAsUnread_btn.Name = "markAsUnread_btn";
            this.markAsUnread_btn.Size = new System.Drawing.Size(64, 26);
            this.markAsUnread_btn.TabIndex = 38;
            this.markAsUnread_btn.Text = "Unread";
            this.markAsUnread_btn.UseVisualStyleBackColor = false;
            this.markAsUnread_btn.Click += new System.EventHandler(this.markAsUnread_btn_Click);
            // 
            // checkDelivieryStatus_cb
            // 
            this.checkDelivieryStatus_cb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkDelivieryStatus_cb.AutoSize = true;
            this.checkDelivieryStatus_cb.Location = new System.Drawing.Point(733, 33);
            this.checkDelivieryStatus_cb.Name = "checkDelivieryStatus_cb";
            this.checkDelivieryStatus_cb.Size = new System.Drawing.Size(131, 17);
            this.checkDelivieryStatus_cb.TabIndex = 37;
            this.checkDelivieryStatus_cb.Text = "Check Delivery Status";
            this.checkDelivieryStatus_cb.UseVisualStyleBackColor = true;
            // 
            // retrieveMessages_btn
            // 
            this.retrieveMessages_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.retrieveMessages_btn.BackColor = System.Drawing.Color.Navy;
            this.retrieveMessages_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.retrieveMessages_btn.ForeColor = System.Drawing.Color.White;
            this.retrieveMessages_btn.Location = new System.Drawing.Point(728, 4);
            this.retrieveMessages_btn.Name = "retrieveMessages_btn";
            this.retrieveMessages_btn.Size = new System.Drawing.Size(144, 26);
            this.retrieveMessages_btn.TabIndex = 36;
            this.retrieveMessages_btn.Text = "Retrieve Messages";
            this.retrieveMessages_btn.UseVisualStyleBackColor = false;
            this.retrieveMessages_btn.Click += new System.EventHandler(this.retrieveMessages_btn_Click);
            // 
            // emp_only_cb
            // 
            this.emp_only_cb.AutoSize = true;
            this.emp_only_cb.Location = new System.Drawing.Point(237, 54);
            this.emp_only_cb.Name = "emp_only_cb";
            this.emp_only_cb.Size = new System.Drawing.Size(115, 17);
            this.emp_only_cb.TabIndex = 35;
            this.emp_only_cb.Text = "Unread to Me Only";
            this.emp_only_cb.UseVisualStyleBackColor = true;
            this.emp_only_cb.CheckedChanged += new System.EventHandler(this.unreadOnly_cb_CheckedChanged);
            // 
            // viewRange_tb
            // 
            this.viewRange_tb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewRange_tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewRange_tb.Location = new System.Drawing.Point(506, 56);
            this.viewRange_tb.Name = "viewRange_tb";
            this.viewRange_tb.ReadOnly = true;
            this.viewRange_tb.Size = new System.Drawing.Size(337, 22);
            this.viewRange_tb.TabIndex = 34;
            // 
            // backward_btn
            // 
            this.backward_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.backward_btn.BackColor = System.Drawing.Color.Navy;
            this.backward_btn.Enabled = false;
            this.backward_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backward_btn.ForeColor = System.Drawing.Color.White;
            this.backward_btn.Location = new System.Drawing.Point(478, 53);
            this.backward_btn.Name = "backward_btn";
            this.backward_btn.Size = new System.Drawing.Size(26, 28);
            this.backward_btn.TabIndex = 33;
            this.backward_btn.Text = "<";
            this.backward_btn.UseVisualStyleBackColor = false;
            this.backward_btn.Click += new System.EventHandler(this.backward_btn_Click);
            // 
            // forward_btn
            // 
            this.forward_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.forward_btn.BackColor = System.Drawing.Color.Navy;
            this.forward_btn.Enabled = false;
            this.forward_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.forward_btn.ForeColor = System.Drawing.Color.White;
            this.forward_btn.Location = new System.Drawing.Point(845, 53);
            this.forward_btn.Name = "forward_btn";
            this.forward_btn.Size = new System.Drawing.Size(26, 28);
            this.forward_btn.TabIndex = 32;
            this.forward_btn.Text = ">";
            this.forward_btn.UseVisualStyleBackColor = false;
            this.forward_btn.Click += new System.EventHandler(this.forward_btn_Click);
            // 
            // markAsRead_btn
            // 
            this.markAsRead_btn.BackColor = System.Drawing.Color.Navy;
            this.markAsRead_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.markAsRead_btn.ForeColor = System.Drawing.Color.White;
            this.markAsRead_btn.Location = new System.Drawing.Point(8, 50);
            this.markAsRead_btn.Name = "markAsRead_btn";
            this.markAsRead_btn.Size = new System.Drawing.Size(49, 26);
            this.markAsRead_btn.TabIndex = 11;
            this.markAsRead_btn.Text = "Read";
            this.markAsRead_btn.UseVisualStyleBackColor = false;
            this.markAsRead_btn.Click += new System.EventHandler(this.markAsRead_btn_Click);
            // 
            // delete_btn
            // 
            this.delete_btn.BackColor = System.Drawing.Color.Navy;
            this.delete_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.delete_btn.ForeColor = System.Drawing.Color.White;
            this.delete_btn.Location = new System.Drawing.Point(146, 51);
            this.delete_btn.Name = "delete_btn";
            this.delete_btn.Size = new System.Drawing.Size(78, 25);
            this.delete_btn.TabIndex = 10;
            this.delete_btn.Text = "Delete";
            this.delete_btn.UseVisualStyleBackColor = false;
            this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
            // 
            // directAddress_only_cb
            // 
            this.directAddress_only_cb.AutoSize = true;
            this.directAddress_only_cb.Checked = true;
            this.directAddress_only_cb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.directAddress_only_cb.Location = new System.Drawing.Point(237, 33);
            this.directAddress_only_cb.Name = "directAddress_only_cb";
            this.directAddress_only_cb.Size = new System.Drawing.Size(169, 17);
            this.directAddress_only_cb.TabIndex = 9;
            this.directAddress_only_cb.Text = "Unread to Direct Address Only";
            this.directAddress_only_cb.UseVisualStyleBackColor = true;
            this.directAddress_only_cb.CheckedChanged += new System.EventHandler(this.unreadOnly_cb_CheckedChanged);
            // 
            // endDate_dtp
            // 
            this.endDate_dtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.endDate_dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDate_dtp.Location = new System.Drawing.Point(559, 7);
            this.endDate_dtp.Name = "endDate_dtp";
            this.endDate_dtp.Size = new System.Drawing.Size(151, 20);
            this.endDate_dtp.TabIndex = 8;
            this.endDate_dtp.Leave += new System.EventHandler(this.endDate_dtp_Leave);
            // 
            // endDate_cb
            // 
            this.endDate_cb.AutoSize = true;
            this.endDate_cb.Location = new System.Drawing.Point(479, 9);
            this.endDate_cb.Name = "endDate_cb";
            this.endDate_cb.Size = new System.Drawing.Size(74, 17);
            this.endDate_cb.TabIndex = 7;
            this.endDate_cb.Text = "End Date:";
            this.endDate_cb.UseVisualStyleBackColor = true;
            this.endDate_cb.CheckedChanged += new System.EventHandler(this.endDate_cb_CheckedChanged);
            // 
            // startDate_dtp
            // 
            this.startDate_dtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.startDate_dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDate_dtp.Location = new System.Drawing.Point(317, 7);
            this.startDate_dtp.Name = "startDate_dtp";
            this.startDate_dtp.Size = new System.Drawing.Size(151, 20);
            this.startDate_dtp.TabIndex = 6;
            this.startDate_dtp.Leave += new System.EventHandler(this.startDate_dtp_Leave);
            // 
            // startDate_cb
            // 
            this.startDate_cb.AutoSize = true;
            this.startDate_cb.Location = new System.Drawing.Point(237, 9);
            this.startDate_cb.Name = "startDate_cb";
            this.startDate_cb.Size = new System.Drawing.Size(77, 17);
            this.startDate_cb.TabIndex = 5;
            this.startDate_cb.Text = "Start Date:";
            this.startDate_cb.UseVisualStyleBackColor = true;
            this.startDate_cb.CheckedChanged += new System.EventHandler(this.startDate_cb_CheckedChanged);
            // 
            // trash_radBtn
            // 
            this.trash_radBtn.AutoSize = true;
            this.trash_radBtn.Location = new System.Drawing.Point(172, 9);
            this.trash_radBtn.Name = "trash_radBtn";
            this.trash_radBtn.Size = new System.Drawing.Size(52, 17);
            this.trash_radBtn.TabIndex = 4;
            this.trash_radBtn.Text = "Trash";
            this.trash_radBtn.UseVisualStyleBackColor = true;
            this.trash_radBtn.CheckedChanged += new System.EventHandler(this.category_radBtn_CheckedChanged);
            // 
            // draft_radBtn
            // 
            this.draft_radBtn.AutoSize = true;
            this.draft_radBtn.Location = new System.Drawing.Point(65, 9);
            this.draft_radBtn.Name = "draft_radBtn";
            this.draft_radBtn.Size = new System.Drawing.Size(48, 17);
            this.draft_radBtn.TabIndex = 3;
            this.draft_radBtn.Text = "Draft";
            this.draft_radBtn.UseVisualStyleBackColor = true;
            this.draft_radBtn.CheckedChanged += new System.EventHandler(this.category_radBtn_CheckedChanged);
            // 
            // sent_radBtn
            // 
            this.sent_radBtn.AutoSize = true;
            this.sent_radBtn.Location = new System.Drawing.Point(119, 9);
            this.sent_radBtn.Name = "sent_radBtn";
            this.sent_radBtn.Size = new System.Drawing.Size(47, 17);
            this.sent_radBtn.TabIndex = 2;
            this.sent_radBtn.Text = "Sent";
            this.sent_radBtn.UseVisualStyleBackColor = true;
            this.sent_radBtn.CheckedChanged += new System.EventHandler(this.category_radBtn_CheckedChanged);
            // 
            // inbox_radBtn
            // 
            this.inbox_radBtn.AutoSize = true;
            this.inbox_radBtn.Checked = true;
            this.inbox_radBtn.Location = new System.Drawing.Point(8, 9);
            this.inbox_radBtn.Name = "inbox_radBtn";
            this.inbox_radBtn.Size = new System.Drawing.Size(51, 17);
            this.inbox_radBtn.TabIndex = 1;
            this.inbox_radBtn.TabStop = true;
            this.inbox_radBtn.Text = "Inbox";
            this.inbox_radBtn.UseVisualStyleBackColor = true;
            this.inbox_radBtn.CheckedChanged += new System.EventHandler(this.category_radBtn_CheckedChanged);
            // 
            // messages_lv
            // 
            this.messages_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messages_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateCol,
            this.subjectCol,
            this.patientRalnedorCol,
            this.patientMsgCol,
            this.fromCol,
            this.toCol,
            this.priorityCol,
            this.attachmentsCol,
            this.deliveryStatusPendingCol,
            this.deliveryStatusDeliveredCol,
            this.deliveryStatusFailureCol});
            this.messages_lv.FullRowSelect = true;
            this.messages_lv.GridLines = true;
            this.messages_lv.HideSelection = false;
            this.messages_lv.Location = new System.Drawing.Point(0, 85);
            this.messages_lv.Name = "messages_lv";
            this.messages_lv.Size = new System.Drawing.Size(876, 450);
            this.messages_lv.TabIndex = 0;
            this.messages_lv.UseCompatibleStateImageBehavior = false;
            this.messages_lv.View = System.Windows.Forms.View.Details;
            this.messages_lv.DoubleClick += new System.EventHandler(this.messages_lv_DoubleClick);
            this.messages_lv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.messages_lv_MouseClick);
            // 
            // dateCol
            // 
            this.dateCol.Text = "Date";
            this.dateCol.Width = 84;
            // 
            // subjectCol
            // 
            this.subjectCol.Text = "Subject";
            this.subjectCol.Width = 133;
            // 
            // patientRalnedorCol
            // 
            this.patientRalnedorCol.Text = "Patient (RALNEDOR)";
            this.patientRalnedorCol.Width = 134;
            // 
            // patientMsgCol
            // 
            this.patientMsgCol.Text = "Patient (Message)";
            this.patientMsgCol.Width = 151;
            // 
            // fromCol
            // 
            this.fromCol.Text = "From";
            this.fromCol.Width = 129;
            // 
            // toCol
            // 
            this.toCol.Text = "To";
            this.toCol.Width = 121;
            // 
            // priorityCol
            // 
            this.priorityCol.Text = "Priority";
            this.priorityCol.Width = 95;
            // 
            // attachmentsCol
            // 
            this.attachmentsCol.Text = "Attachments";
            this.attachmentsCol.Width = 122;
            // 
            // deliveryStatusPendingCol
            // 
            this.deliveryStatusPendingCol.Text = "Delivery Status - Pending";
            // 
            // deliveryStatusDeliveredCol
            // 
            this.deliveryStatusDeliveredCol.Text = "Delivery Status - Delivered";
            // 
            // deliveryStatusFailureCol
            // 
            this.deliveryStatusFailureCol.Text = "Delivery Status - Failure";
            // 
            // composeTp
            // 
            this.composeTp.BackColor = System.Drawing.Color.Transparent;
            this.composeTp.Controls.Add(this.composeTp_markAsUnread_btn);
            this.composeTp.Controls.Add(this.rolodex_btn);
            this.composeTp.Controls.Add(this.log_gb);
            this.composeTp.Controls.Add(this.log_btn);
            this.composeTp.Controls.Add(this.composeTp_showHeaders_btn);
            this.composeTp.Controls.Add(this.attachments_dgv);
            this.composeTp.Controls.Add(this.refresh_releaseTypes_btn);
            this.composeTp.Controls.Add(this.subject_cmbBx);
            this.composeTp.Controls.Add(this.to_existingMsg_dgv);
            this.composeTp.Controls.Add(this.from_existingMsg_dgv);
            this.composeTp.Controls.Add(this.addressBook_btn);
            this.composeTp.Controls.Add(this.isRequestForSocCcd_cb);
            this.composeTp.Controls.Add(this.new_btn);
            this.composeTp.Controls.Add(this.from_cmbBx);
            this.composeTp.Controls.Add(this.importAttachment_btn);
            this.composeTp.Controls.Add(this.patient_gb);
            this.composeTp.Controls.Add(this.delete2_btn);
            this.composeTp.Controls.Add(this.saveAsDraft_btn);
            this.composeTp.Controls.Add(this.send_btn);
            this.composeTp.Controls.Add(this.removeAttachment_btn);
            this.composeTp.Controls.Add(this.addAttachment_btn);
            this.composeTp.Controls.Add(this.isUrgent_cb);
            this.composeTp.Controls.Add(this.attachments_lbl);
            this.composeTp.Controls.Add(this.body_lbl);
            this.composeTp.Controls.Add(this.subject_tb);
            this.composeTp.Controls.Add(this.subject_lbl);
            this.composeTp.Controls.Add(this.body_rtb);
            this.composeTp.Controls.Add(this.to_lbl);
            this.composeTp.Controls.Add(this.from_lbl);
            this.composeTp.Location = new System.Drawing.Point(4, 22);
            this.composeTp.Name = "composeTp";
            this.composeTp.Padding = new System.Windows.Forms.Padding(3);
            this.composeTp.Size = new System.Drawing.Size(876, 535);
            this.composeTp.TabIndex = 1;
            this.composeTp.Text = "Compose";
            // 
            // rolodex_btn
            // 
            this.rolodex_btn.BackColor = System.Drawing.Color.Navy;
            this.rolodex_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rolodex_btn.ForeColor = System.Drawing.Color.White;
            this.rolodex_btn.Location = new System.Drawing.Point(11, 77);
            this.rolodex_btn.Name = "rolodex_btn";
            this.rolodex_btn.Size = new System.Drawing.Size(47, 24);
            this.rolodex_btn.TabIndex = 39;
            this.rolodex_btn.Text = "Rolo.";
            this.rolodex_btn.UseVisualStyleBackColor = false;
            this.rolodex_btn.Click += new System.EventHandler(this.rolodex_btn_Click);
            // 
            // log_gb
            // 
            this.log_gb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.log_gb.Controls.Add(this.log_lv);
            this.log_gb.Location = new System.Drawing.Point(563, 169);
            this.log_gb.Name = "log_gb";
            this.log_gb.Size = new System.Drawing.Size(305, 324);
            this.log_gb.TabIndex = 38;
            this.log_gb.TabStop = false;
            this.log_gb.Text = "Log";
            this.log_gb.Visible = false;
            // 
            // log_lv
            // 
            this.log_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.log_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.log_lv_date_col,
            this.log_lv_desc_col});
            this.log_lv.FullRowSelect = true;
            this.log_lv.GridLines = true;
            this.log_lv.HideSelection = false;
            this.log_lv.Location = new System.Drawing.Point(6, 19);
            this.log_lv.Name = "log_lv";
            this.log_lv.Size = new System.Drawing.Size(293, 299);
            this.log_lv.TabIndex = 0;
            this.log_lv.UseCompatibleStateImageBehavior = false;
            this.log_lv.View = System.Windows.Forms.View.Details;
            // 
            // log_lv_date_col
            // 
            this.log_lv_date_col.Text = "Date & Time";
            this.log_lv_date_col.Width = 129;
            // 
            // log_lv_desc_col
            // 
            this.log_lv_desc_col.Text = "Description";
            this.log_lv_desc_col.Width = 157;
            // 
            // log_btn
            // 
            this.log_btn.BackColor = System.Drawing.Color.Navy;
            this.log_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.log_btn.ForeColor = System.Drawing.Color.White;
            this.log_btn.Location = new System.Drawing.Point(806, 139);
            this.log_btn.Name = "log_btn";
            this.log_btn.Size = new System.Drawing.Size(62, 24);
            this.log_btn.TabIndex = 37;
            this.log_btn.Text = "Log";
            this.log_btn.UseVisualStyleBackColor = false;
            this.log_btn.Visible = false;
            this.log_btn.Click += new System.EventHandler(this.log_btn_Click);
            // 
            // composeTp_showHeaders_btn
            // 
            this.composeTp_showHeaders_btn.BackColor = System.Drawing.Color.Navy;
            this.composeTp_showHeaders_btn.Enabled = false;
            this.composeTp_showHeaders_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.composeTp_showHeaders_btn.ForeColor = System.Drawing.Color.White;
            this.composeTp_showHeaders_btn.Location = new System.Drawing.Point(425, 94);
            this.composeTp_showHeaders_btn.Name = "composeTp_showHeaders_btn";
            this.composeTp_showHeaders_btn.Size = new System.Drawing.Size(100, 24);
            this.composeTp_showHeaders_btn.TabIndex = 36;
            this.composeTp_showHeaders_btn.Text = "Show Headers";
            this.composeTp_showHeaders_btn.UseVisualStyleBackColor = false;
            this.composeTp_showHeaders_btn.Visible = false;
            this.composeTp_showHeaders_btn.Click += new System.EventHandler(this.composeTp_showHeaders_btn_Click);
            // 
            // attachments_dgv
            // 
            this.attachments_dgv.AllowUserToAddRows = false;
            this.attachments_dgv.AllowUserToDeleteRows = false;
            this.attachments_dgv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachments_dgv.BackgroundColor = System.Drawing.Color.White;
            this.attachments_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.attachments_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.attachments_dgv_fileName_col,
            this.attachments_dgv_documentType_col,
            this.attachments_dgv_confidentiality_col,
            this.attachments_dgv_date_col,
            this.attachments_dgv_size_col});
            this.attachments_dgv.Location = new System.Drawing.Point(563, 25);
            this.attachments_dgv.Name = "attachments_dgv";
            this.attachments_dgv.RowHeadersVisible = false;
            this.attachments_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.attachments_dgv.Size = new System.Drawing.Size(305, 108);
            this.attachments_dgv.TabIndex = 35;
            this.attachments_dgv.DoubleClick += new System.EventHandler(this.attachments_dgv_DoubleClick);
            // 
            // attachments_dgv_fileName_col
            // 
            this.attachments_dgv_fileName_col.DataPropertyName = "FileName";
            this.attachments_dgv_fileName_col.HeaderText = "File Name";
            this.attachments_dgv_fileName_col.Name = "attachments_dgv_fileName_col";
            // 
            // attachments_dgv_documentType_col
            // 
            this.attachments_dgv_documentType_col.DataPropertyName = "DocumentType";
            this.attachments_dgv_documentType_col.HeaderText = "Document Type";
            this.attachments_dgv_documentType_col.Items.AddRange(new object[] {
            "CCD",
            "Consent",
            "Lab Result",
            "Progress Note",
            "Provider Note",
            "Radiology Report",
            "Referral"});
            this.attachments_dgv_documentType_col.Name = "attachments_dgv_documentType_col";
            // 
            // attachments_dgv_confidentiality_col
            // 
            this.attachments_dgv_confidentiality_col.DataPropertyName = "ConfidentialityStr";
            this.attachments_dgv_confidentiality_col.HeaderText = "Confidentiality";
            this.attachments_dgv_confidentiality_col.Items.AddRange(new object[] {
            "Normal",
            "Restricted",
            "Very Restricted"});
            this.attachments_dgv_confidentiality_col.Name = "attachments_dgv_confidentiality_col";
            this.attachments_dgv_confidentiality_col.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // attachments_dgv_date_col
            // 
            this.attachments_dgv_date_col.DataPropertyName = "FileCreatedDateTimeStr";
            this.attachments_dgv_date_col.HeaderText = "Date";
            this.attachments_dgv_date_col.Name = "attachments_dgv_date_col";
            // 
            // attachments_dgv_size_col
            // 
            this.attachments_dgv_size_col.DataPropertyName = "SizeInBytes";
            this.attachments_dgv_size_col.HeaderText = "Size";
            this.attachments_dgv_size_col.Name = "attachments_dgv_size_col";
            // 
            // refresh_releaseTypes_btn
            // 
            this.refresh_releaseTypes_btn.BackColor = System.Drawing.Color.Navy;
            this.refresh_releaseTypes_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refresh_releaseTypes_btn.ForeColor = System.Drawing.Color.White;
            this.refresh_releaseTypes_btn.Location = new System.Drawing.Point(425, 122);
            this.refresh_releaseTypes_btn.Name = "refresh_releaseTypes_btn";
            this.refresh_releaseTypes_btn.Size = new System.Drawing.Size(63, 24);
            this.refresh_releaseTypes_btn.TabIndex = 34;
            this.refresh_releaseTypes_btn.Text = "Refresh";
            this.refresh_releaseTypes_btn.UseVisualStyleBackColor = false;
            this.refresh_releaseTypes_btn.Click += new System.EventHandler(this.refresh_releaseTypes_btn_Click);
            // 
            // subject_cmbBx
            // 
            this.subject_cmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subject_cmbBx.FormattingEnabled = true;
            this.subject_cmbBx.Location = new System.Drawing.Point(60, 124);
            this.subject_cmbBx.Name = "subject_cmbBx";
            this.subject_cmbBx.Size = new System.Drawing.Size(359, 21);
            this.subject_cmbBx.TabIndex = 33;
            this.subject_cmbBx.Visible = false;
            // 
            // to_existingMsg_dgv
            // 
            this.to_existingMsg_dgv.AllowUserToAddRows = false;
            this.to_existingMsg_dgv.AllowUserToDeleteRows = false;
            this.to_existingMsg_dgv.BackgroundColor = System.Drawing.Color.White;
            this.to_existingMsg_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.to_existingMsg_dgv.ColumnHeadersVisible = false;
            this.to_existingMsg_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.address_toDgv_existingMsg_col,
            this.name_toDgv_existingMsg_col,
            this.addEditContact_toDgv_existingMsg_col});
            this.to_existingMsg_dgv.Location = new System.Drawing.Point(60, 31);
            this.to_existingMsg_dgv.Name = "to_existingMsg_dgv";
            this.to_existingMsg_dgv.RowHeadersVisible = false;
            this.to_existingMsg_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.to_existingMsg_dgv.Size = new System.Drawing.Size(359, 87);
            this.to_existingMsg_dgv.TabIndex = 32;
            this.to_existingMsg_dgv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.to_existingMsg_dgv_MouseClick);
            // 
            // address_toDgv_existingMsg_col
            // 
            this.address_toDgv_existingMsg_col.DataPropertyName = "Address";
            this.address_toDgv_existingMsg_col.HeaderText = "Address";
            this.address_toDgv_existingMsg_col.Name = "address_toDgv_existingMsg_col";
            // 
            // name_toDgv_existingMsg_col
            // 
            this.name_toDgv_existingMsg_col.DataPropertyName = "ContactDesc";
            this.name_toDgv_existingMsg_col.HeaderText = "Name";
            this.name_toDgv_existingMsg_col.Name = "name_toDgv_existingMsg_col";
            // 
            // addEditContact_toDgv_existingMsg_col
            // 
            this.addEditContact_toDgv_existingMsg_col.DataPropertyName = "AddEdit";
            this.addEditContact_toDgv_existingMsg_col.HeaderText = "Contact";
            this.addEditContact_toDgv_existingMsg_col.Name = "addEditContact_toDgv_existingMsg_col";
            // 
            // from_existingMsg_dgv
            // 
            this.from_existingMsg_dgv.AllowUserToAddRows = false;
            this.from_existingMsg_dgv.AllowUserToDeleteRows = false;
            this.from_existingMsg_dgv.BackgroundColor = System.Drawing.Color.White;
            this.from_existingMsg_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.from_existingMsg_dgv.ColumnHeadersVisible = false;
            this.from_existingMsg_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.address_fromDgv_existingMsg_col,
            this.name_fromDgv_existingMsg_col,
            this.addEditContact_fromDgv_existingMsg_col});
            this.from_existingMsg_dgv.Location = new System.Drawing.Point(60, 4);
            this.from_existingMsg_dgv.Name = "from_existingMsg_dgv";
            this.from_existingMsg_dgv.RowHeadersVisible = false;
            this.from_existingMsg_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.from_existingMsg_dgv.Size = new System.Drawing.Size(359, 23);
            this.from_existingMsg_dgv.TabIndex = 31;
            // 
            // address_fromDgv_existingMsg_col
            // 
            this.address_fromDgv_existingMsg_col.DataPropertyName = "Address";
            this.address_fromDgv_existingMsg_col.HeaderText = "Address";
            this.address_fromDgv_existingMsg_col.Name = "address_fromDgv_existingMsg_col";
            // 
            // name_fromDgv_existingMsg_col
            // 
            this.name_fromDgv_existingMsg_col.DataPropertyName = "ContactDesc";
            this.name_fromDgv_existingMsg_col.HeaderText = "Name";
            this.name_fromDgv_existingMsg_col.Name = "name_fromDgv_existingMsg_col";
            // 
            // addEditContact_fromDgv_existingMsg_col
            // 
            this.addEditContact_fromDgv_existingMsg_col.DataPropertyName = "AddEdit";
            this.addEditContact_fromDgv_existingMsg_col.HeaderText = "Contact";
            this.addEditContact_fromDgv_existingMsg_col.Name = "addEditContact_fromDgv_existingMsg_col";
            // 
            // addressBook_btn
            // 
            this.addressBook_btn.BackColor = System.Drawing.Color.Navy;
            this.addressBook_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressBook_btn.ForeColor = System.Drawing.Color.White;
            this.addressBook_btn.Location = new System.Drawing.Point(11, 47);
            this.addressBook_btn.Name = "addressBook_btn";
            this.addressBook_btn.Size = new System.Drawing.Size(47, 24);
            this.addressBook_btn.TabIndex = 30;
            this.addressBook_btn.Text = "Addr.";
            this.addressBook_btn.UseVisualStyleBackColor = false;
            this.addressBook_btn.Click += new System.EventHandler(this.addressBook_btn_Click);
            // 
            // isRequestForSocCcd_cb
            // 
            this.isRequestForSocCcd_cb.AutoSize = true;
            this.isRequestForSocCcd_cb.Location = new System.Drawing.Point(432, 36);
            this.isRequestForSocCcd_cb.Name = "isRequestForSocCcd_cb";
            this.isRequestForSocCcd_cb.Size = new System.Drawing.Size(106, 43);
            this.isRequestForSocCcd_cb.TabIndex = 29;
            this.isRequestForSocCcd_cb.Text = "Is Request for\r\nSummary of Care\r\nCCD";
            this.isRequestForSocCcd_cb.UseVisualStyleBackColor = true;
            this.isRequestForSocCcd_cb.CheckedChanged += new System.EventHandler(this.isRequestForSocCcd_cb_CheckedChanged);
            // 
            // new_btn
            // 
            this.new_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.new_btn.BackColor = System.Drawing.Color.Navy;
            this.new_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.new_btn.ForeColor = System.Drawing.Color.White;
            this.new_btn.Location = new System.Drawing.Point(563, 499);
            this.new_btn.Name = "new_btn";
            this.new_btn.Size = new System.Drawing.Size(62, 28);
            this.new_btn.TabIndex = 28;
            this.new_btn.Text = "New";
            this.new_btn.UseVisualStyleBackColor = false;
            this.new_btn.Click += new System.EventHandler(this.new_btn_Click);
            // 
            // from_cmbBx
            // 
            this.from_cmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.from_cmbBx.FormattingEnabled = true;
            this.from_cmbBx.Location = new System.Drawing.Point(60, 6);
            this.from_cmbBx.Name = "from_cmbBx";
            this.from_cmbBx.Size = new System.Drawing.Size(359, 21);
            this.from_cmbBx.TabIndex = 27;
            this.from_cmbBx.Visible = false;
            // 
            // importAttachment_btn
            // 
            this.importAttachment_btn.BackColor = System.Drawing.Color.Navy;
            this.importAttachment_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importAttachment_btn.ForeColor = System.Drawing.Color.White;
            this.importAttachment_btn.Location = new System.Drawing.Point(644, 139);
            this.importAttachment_btn.Name = "importAttachment_btn";
            this.importAttachment_btn.Size = new System.Drawing.Size(75, 24);
            this.importAttachment_btn.TabIndex = 26;
            this.importAttachment_btn.Text = "Import";
            this.importAttachment_btn.UseVisualStyleBackColor = false;
            this.importAttachment_btn.Visible = false;
            this.importAttachment_btn.Click += new System.EventHandler(this.importAttachment_btn_Click);
            // 
            // patient_gb
            // 
            this.patient_gb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.patient_gb.Controls.Add(this.patient_dateOfBirth_cb);
            this.patient_gb.Controls.Add(this.patient_dateOfBirth_dtp);
            this.patient_gb.Controls.Add(this.patient_gender_tb);
            this.patient_gb.Controls.Add(this.patient_lastName_tb);
            this.patient_gb.Controls.Add(this.patient_middleName_tb);
            this.patient_gb.Controls.Add(this.patient_firstName_tb);
            this.patient_gb.Controls.Add(this.patient_dateOfBirth_lbl);
            this.patient_gb.Controls.Add(this.patient_gender_lbl);
            this.patient_gb.Controls.Add(this.patient_lastName_lbl);
            this.patient_gb.Controls.Add(this.patient_middleName_lbl);
            this.patient_gb.Controls.Add(this.patient_firstName_lbl);
            this.patient_gb.Controls.Add(this.patient_lbl);
            this.patient_gb.Controls.Add(this.patient_tb);
            this.patient_gb.Controls.Add(this.findPatient_btn);
            this.patient_gb.Location = new System.Drawing.Point(563, 169);
            this.patient_gb.Name = "patient_gb";
            this.patient_gb.Size = new System.Drawing.Size(305, 324);
            this.patient_gb.TabIndex = 25;
            this.patient_gb.TabStop = false;
            this.patient_gb.Text = "Patient";
            // 
            // patient_dateOfBirth_cb
            // 
            this.patient_dateOfBirth_cb.AutoSize = true;
            this.patient_dateOfBirth_cb.Enabled = false;
            this.patient_dateOfBirth_cb.Location = new System.Drawing.Point(86, 158);
            this.patient_dateOfBirth_cb.Name = "patient_dateOfBirth_cb";
            this.patient_dateOfBirth_cb.Size = new System.Drawing.Size(15, 14);
            this.patient_dateOfBirth_cb.TabIndex = 28;
            this.patient_dateOfBirth_cb.UseVisualStyleBackColor = true;
            // 
            // patient_dateOfBirth_dtp
            // 
            this.patient_dateOfBirth_dtp.CustomFormat = "MM/dd/yyyy";
            this.patient_dateOfBirth_dtp.Enabled = false;
            this.patient_dateOfBirth_dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.patient_dateOfBirth_dtp.Location = new System.Drawing.Point(108, 155);
            this.patient_dateOfBirth_dtp.Name = "patient_dateOfBirth_dtp";
            this.patient_dateOfBirth_dtp.Size = new System.Drawing.Size(101, 20);
            this.patient_dateOfBirth_dtp.TabIndex = 27;
            // 
            // patient_gender_tb
            // 
            this.patient_gender_tb.Location = new System.Drawing.Point(84, 129);
            this.patient_gender_tb.Name = "patient_gender_tb";
            this.patient_gender_tb.ReadOnly = true;
            this.patient_gender_tb.Size = new System.Drawing.Size(215, 20);
            this.patient_gender_tb.TabIndex = 26;
            // 
            // patient_lastName_tb
            // 
            this.patient_lastName_tb.Location = new System.Drawing.Point(84, 103);
            this.patient_lastName_tb.Name = "patient_lastName_tb";
            this.patient_lastName_tb.ReadOnly = true;
            this.patient_lastName_tb.Size = new System.Drawing.Size(215, 20);
            this.patient_lastName_tb.TabIndex = 25;
            // 
            // patient_middleName_tb
            // 
            this.patient_middleName_tb.Location = new System.Drawing.Point(84, 77);
            this.patient_middleName_tb.Name = "patient_middleName_tb";
            this.patient_middleName_tb.ReadOnly = true;
            this.patient_middleName_tb.Size = new System.Drawing.Size(215, 20);
            this.patient_middleName_tb.TabIndex = 24;
            // 
            // patient_firstName_tb
            // 
            this.patient_firstName_tb.Location = new System.Drawing.Point(84, 51);
            this.patient_firstName_tb.Name = "patient_firstName_tb";
            this.patient_firstName_tb.ReadOnly = true;
            this.patient_firstName_tb.Size = new System.Drawing.Size(215, 20);
            this.patient_firstName_tb.TabIndex = 23;
            // 
            // patient_dateOfBirth_lbl
            // 
            this.patient_dateOfBirth_lbl.AutoSize = true;
            this.patient_dateOfBirth_lbl.Location = new System.Drawing.Point(6, 159);
            this.patient_dateOfBirth_lbl.Name = "patient_dateOfBirth_lbl";
            this.patient_dateOfBirth_lbl.Size = new System.Drawing.Size(69, 13);
            this.patient_dateOfBirth_lbl.TabIndex = 22;
            this.patient_dateOfBirth_lbl.Text = "Date of Birth:";
            // 
            // patient_gender_lbl
            // 
            this.patient_gender_lbl.AutoSize = true;
            this.patient_gender_lbl.Location = new System.Drawing.Point(6, 132);
            this.patient_gender_lbl.Name = "patient_gender_lbl";
            this.patient_gender_lbl.Size = new System.Drawing.Size(45, 13);
            this.patient_gender_lbl.TabIndex = 21;
            this.patient_gender_lbl.Text = "Gender:";
            // 
            // patient_lastName_lbl
            // 
            this.patient_lastName_lbl.AutoSize = true;
            this.patient_lastName_lbl.Location = new System.Drawing.Point(6, 106);
            this.patient_lastName_lbl.Name = "patient_lastName_lbl";
            this.patient_lastName_lbl.Size = new System.Drawing.Size(61, 13);
            this.patient_lastName_lbl.TabIndex = 20;
            this.patient_lastName_lbl.Text = "Last Name:";
            // 
            // patient_middleName_lbl
            // 
            this.patient_middleName_lbl.AutoSize = true;
            this.patient_middleName_lbl.Location = new System.Drawing.Point(6, 79);
            this.patient_middleName_lbl.Name = "patient_middleName_lbl";
            this.patient_middleName_lbl.Size = new System.Drawing.Size(72, 13);
            this.patient_middleName_lbl.TabIndex = 19;
            this.patient_middleName_lbl.Text = "Middle Name:";
            // 
            // patient_firstName_lbl
            // 
            this.patient_firstName_lbl.AutoSize = true;
            this.patient_firstName_lbl.Location = new System.Drawing.Point(6, 54);
            this.patient_firstName_lbl.Name = "patient_firstName_lbl";
            this.patient_firstName_lbl.Size = new System.Drawing.Size(60, 13);
            this.patient_firstName_lbl.TabIndex = 18;
            this.patient_firstName_lbl.Text = "First Name:";
            // 
            // patient_lbl
            // 
            this.patient_lbl.AutoSize = true;
            this.patient_lbl.Location = new System.Drawing.Point(6, 25);
            this.patient_lbl.Name = "patient_lbl";
            this.patient_lbl.Size = new System.Drawing.Size(43, 13);
            this.patient_lbl.TabIndex = 10;
            this.patient_lbl.Text = "Patient:";
            // 
            // patient_tb
            // 
            this.patient_tb.Location = new System.Drawing.Point(84, 22);
            this.patient_tb.Name = "patient_tb";
            this.patient_tb.ReadOnly = true;
            this.patient_tb.Size = new System.Drawing.Size(166, 20);
            this.patient_tb.TabIndex = 11;
            // 
            // findPatient_btn
            // 
            this.findPatient_btn.BackColor = System.Drawing.Color.Navy;
            this.findPatient_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.findPatient_btn.ForeColor = System.Drawing.Color.White;
            this.findPatient_btn.Location = new System.Drawing.Point(256, 21);
            this.findPatient_btn.Name = "findPatient_btn";
            this.findPatient_btn.Size = new System.Drawing.Size(43, 22);
            this.findPatient_btn.TabIndex = 17;
            this.findPatient_btn.Text = "Find";
            this.findPatient_btn.UseVisualStyleBackColor = false;
            this.findPatient_btn.Click += new System.EventHandler(this.findPatient_btn_Click);
            // 
            // delete2_btn
            // 
            this.delete2_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.delete2_btn.BackColor = System.Drawing.Color.Navy;
            this.delete2_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.delete2_btn.ForeColor = System.Drawing.Color.White;
            this.delete2_btn.Location = new System.Drawing.Point(802, 499);
            this.delete2_btn.Name = "delete2_btn";
            this.delete2_btn.Size = new System.Drawing.Size(66, 28);
            this.delete2_btn.TabIndex = 22;
            this.delete2_btn.Text = "Delete";
            this.delete2_btn.UseVisualStyleBackColor = false;
            this.delete2_btn.Click += new System.EventHandler(this.delete2_btn_Click);
            // 
            // saveAsDraft_btn
            // 
            this.saveAsDraft_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsDraft_btn.BackColor = System.Drawing.Color.Navy;
            this.saveAsDraft_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveAsDraft_btn.ForeColor = System.Drawing.Color.White;
            this.saveAsDraft_btn.Location = new System.Drawing.Point(696, 499);
            this.saveAsDraft_btn.Name = "saveAsDraft_btn";
            this.saveAsDraft_btn.Size = new System.Drawing.Size(102, 28);
            this.saveAsDraft_btn.TabIndex = 21;
            this.saveAsDraft_btn.Text = "Save as Draft";
            this.saveAsDraft_btn.UseVisualStyleBackColor = false;
            this.saveAsDraft_btn.Click += new System.EventHandler(this.saveAsDraft_btn_Click);
            // 
            // send_btn
            // 
            this.send_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.send_btn.BackColor = System.Drawing.Color.Navy;
            this.send_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.send_btn.ForeColor = System.Drawing.Color.White;
            this.send_btn.Location = new System.Drawing.Point(630, 499);
            this.send_btn.Name = "send_btn";
            this.send_btn.Size = new System.Drawing.Size(62, 28);
            this.send_btn.TabIndex = 20;
            this.send_btn.Text = "Send";
            this.send_btn.UseVisualStyleBackColor = false;
            this.send_btn.Click += new System.EventHandler(this.send_btn_Click);
            // 
            // removeAttachment_btn
            // 
            this.removeAttachment_btn.BackColor = System.Drawing.Color.Navy;
            this.removeAttachment_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removeAttachment_btn.ForeColor = System.Drawing.Color.White;
            this.removeAttachment_btn.Location = new System.Drawing.Point(725, 139);
            this.removeAttachment_btn.Name = "removeAttachment_btn";
            this.removeAttachment_btn.Size = new System.Drawing.Size(75, 24);
            this.removeAttachment_btn.TabIndex = 19;
            this.removeAttachment_btn.Text = "Remove";
            this.removeAttachment_btn.UseVisualStyleBackColor = false;
            this.removeAttachment_btn.Click += new System.EventHandler(this.removeAttachment_btn_Click);
            // 
            // addAttachment_btn
            // 
            this.addAttachment_btn.BackColor = System.Drawing.Color.Navy;
            this.addAttachment_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addAttachment_btn.ForeColor = System.Drawing.Color.White;
            this.addAttachment_btn.Location = new System.Drawing.Point(563, 139);
            this.addAttachment_btn.Name = "addAttachment_btn";
            this.addAttachment_btn.Size = new System.Drawing.Size(75, 24);
            this.addAttachment_btn.TabIndex = 18;
            this.addAttachment_btn.Text = "Add";
            this.addAttachment_btn.UseVisualStyleBackColor = false;
            this.addAttachment_btn.Click += new System.EventHandler(this.addAttachment_btn_Click);
            // 
            // isUrgent_cb
            // 
            this.isUrgent_cb.AutoSize = true;
            this.isUrgent_cb.Location = new System.Drawing.Point(432, 10);
            this.isUrgent_cb.Name = "isUrgent_cb";
            this.isUrgent_cb.Size = new System.Drawing.Size(69, 17);
            this.isUrgent_cb.TabIndex = 16;
            this.isUrgent_cb.Text = "Is Urgent";
            this.isUrgent_cb.UseVisualStyleBackColor = true;
            // 
            // attachments_lbl
            // 
            this.attachments_lbl.AutoSize = true;
            this.attachments_lbl.Location = new System.Drawing.Point(560, 4);
            this.attachments_lbl.Name = "attachments_lbl";
            this.attachments_lbl.Size = new System.Drawing.Size(69, 13);
            this.attachments_lbl.TabIndex = 9;
            this.attachments_lbl.Text = "Attachments:";
            // 
            // body_lbl
            // 
            this.body_lbl.AutoSize = true;
            this.body_lbl.Location = new System.Drawing.Point(6, 151);
            this.body_lbl.Name = "body_lbl";
            this.body_lbl.Size = new System.Drawing.Size(34, 13);
            this.body_lbl.TabIndex = 7;
            this.body_lbl.Text = "Body:";
            // 
            // subject_tb
            // 
            this.subject_tb.Location = new System.Drawing.Point(60, 124);
            this.subject_tb.Name = "subject_tb";
            this.subject_tb.ReadOnly = true;
            this.subject_tb.Size = new System.Drawing.Size(359, 20);
            this.subject_tb.TabIndex = 6;
            // 
            // subject_lbl
            // 
            this.subject_lbl.AutoSize = true;
            this.subject_lbl.Location = new System.Drawing.Point(8, 127);
            this.subject_lbl.Name = "subject_lbl";
            this.subject_lbl.Size = new System.Drawing.Size(46, 13);
            this.subject_lbl.TabIndex = 5;
            this.subject_lbl.Text = "Subject:";
            // 
            // body_rtb
            // 
            this.body_rtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.body_rtb.Location = new System.Drawing.Point(0, 176);
            this.body_rtb.Name = "body_rtb";
            this.body_rtb.Size = new System.Drawing.Size(554, 351);
            this.body_rtb.TabIndex = 4;
            this.body_rtb.Text = "";
            // 
            // to_lbl
            // 
            this.to_lbl.AutoSize = true;
            this.to_lbl.Location = new System.Drawing.Point(8, 31);
            this.to_lbl.Name = "to_lbl";
            this.to_lbl.Size = new System.Drawing.Size(23, 13);
            this.to_lbl.TabIndex = 2;
            this.to_lbl.Text = "To:";
            // 
            // from_lbl
            // 
            this.from_lbl.AutoSize = true;
            this.from_lbl.Location = new System.Drawing.Point(8, 8);
            this.from_lbl.Name = "from_lbl";
            this.from_lbl.Size = new System.Drawing.Size(33, 13);
            this.from_lbl.TabIndex = 0;
            this.from_lbl.Text = "From:";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "ContactDesc";
            this.dataGridViewComboBoxColumn1.HeaderText = "Name";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.DataPropertyName = "AddEdit";
            this.dataGridViewButtonColumn1.HeaderText = "Contact";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.DataPropertyName = "ContactDesc";
            this.dataGridViewComboBoxColumn2.HeaderText = "Name";
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.DataPropertyName = "AddEdit";
            this.dataGridViewButtonColumn2.HeaderText = "Contact";
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Address";
            this.dataGridViewTextBoxColumn1.HeaderText = "Address";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ContactDesc";
            this.dataGridViewTextBoxColumn2.HeaderText = "Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Address";
            this.dataGridViewTextBoxColumn3.HeaderText = "Address";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ContactDesc";
            this.dataGridViewTextBoxColumn4.HeaderText = "Name";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // composeTp_markAsUnread_btn
            // 
            this.composeTp_markAsUnread_btn.BackColor = System.Drawing.Color.Navy;
            this.composeTp_markAsUnread_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.composeTp_markAsUnread_btn.ForeColor = System.Drawing.Color.White;
            this.composeTp_markAsUnread_btn.Location = new System.Drawing.Point(60, 150);
            this.composeTp_markAsUnread_btn.Name = "composeTp_markAsUnread_btn";
            this.composeTp_markAsUnread_btn.Size = new System.Drawing.Size(104, 24);
            this.composeTp_markAsUnread_btn.TabIndex = 40;
            this.composeTp_markAsUnread_btn.Text = "Mark as Unread";
            this.composeTp_markAsUnread_btn.UseVisualStyleBackColor = false;
            this.composeTp_markAsUnread_btn.Click += new System.EventHandler(this.composeTp_markAsUnread_btn_Click);
            // 
            // DirectMail_Base_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.tabCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "DirectMail_Base_View";
            this.Text = "Direct Mail";
            this.tabCtrl.ResumeLayout(false);
            this.messagesTp.ResumeLayout(false);
            this.messagesTp.PerformLayout();
            this.composeTp.ResumeLayout(false);
            this.composeTp.PerformLayout();
            this.log_gb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.attachments_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.to_existingMsg_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.from_existingMsg_dgv)).EndInit();
            this.patient_gb.ResumeLayout(false);
            this.patient_gb.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
