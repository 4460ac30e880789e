namespace normeto.opti
{
  partial class frmVSP_Tools
  {
    private void InitializeComponentPart2()
    {
      this.grbGetAuthorization.Controls.Add(this.label9);
      this.grbGetAuthorization.Controls.Add(this.txtAuthMemberID);
      this.grbGetAuthorization.Controls.Add(this.label10);
      this.grbGetAuthorization.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.grbGetAuthorization.Location = new System.Drawing.Point(40, 70);
      this.grbGetAuthorization.Name = "grbGetAuthorization";
      this.grbGetAuthorization.Size = new System.Drawing.Size(801, 205);
      this.grbGetAuthorization.TabIndex = 1;
      this.grbGetAuthorization.TabStop = false;
      this.grbGetAuthorization.Text = "Get Authorization";
      // 
      // cdRelationAuth
      // 
      this.cdRelationAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cdRelationAuth.Font = new System.Drawing.Font("Arial", 9.75F);
      this.cdRelationAuth.FormattingEnabled = true;
      this.cdRelationAuth.Location = new System.Drawing.Point(131, 140);
      this.cdRelationAuth.Name = "cdRelationAuth";
      this.cdRelationAuth.Size = new System.Drawing.Size(139, 24);
      this.cdRelationAuth.TabIndex = 4;
      // 
      // listServices
      // 
      this.listServices.Enabled = false;
      this.listServices.Font = new System.Drawing.Font("Arial", 9.75F);
      this.listServices.FormattingEnabled = true;
      this.listServices.ItemHeight = 16;
      this.listServices.Location = new System.Drawing.Point(614, 87);
      this.listServices.Name = "listServices";
      this.listServices.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
      this.listServices.Size = new System.Drawing.Size(133, 52);
      this.listServices.TabIndex = 11;
      // 
      // comboBenefit
      // 
      this.comboBenefit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBenefit.FormattingEnabled = true;
      this.comboBenefit.Location = new System.Drawing.Point(614, 26);
      this.comboBenefit.Name = "comboBenefit";
      this.comboBenefit.Size = new System.Drawing.Size(170, 24);
      this.comboBenefit.TabIndex = 9;
      this.comboBenefit.SelectedIndexChanged += new System.EventHandler(this.comboVSP_Benefit_SelectedIndexChanged);
      // 
      // checkSplitService
      // 
      this.checkSplitService.AutoSize = true;
      this.checkSplitService.Font = new System.Drawing.Font("Arial", 9F);
      this.checkSplitService.Location = new System.Drawing.Point(509, 87);
      this.checkSplitService.Name = "checkSplitService";
      this.checkSplitService.Size = new System.Drawing.Size(99, 19);
      this.checkSplitService.TabIndex = 115;
      this.checkSplitService.Text = "Split Service :";
      this.checkSplitService.UseVisualStyleBackColor = true;
      this.checkSplitService.CheckedChanged += new System.EventHandler(this.checkSplitService_CheckedChanged);
      // 
      // dateBackDate
      // 
      this.dateBackDate.Enabled = false;
      this.dateBackDate.Font = new System.Drawing.Font("Arial", 9.75F);
      this.dateBackDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dateBackDate.Location = new System.Drawing.Point(614, 56);
      this.dateBackDate.Name = "dateBackDate";
      this.dateBackDate.Size = new System.Drawing.Size(133, 22);
      this.dateBackDate.TabIndex = 10;
      // 
      // checkBackDated
      // 
      this.checkBackDated.AutoSize = true;
      this.checkBackDated.Font = new System.Drawing.Font("Arial", 9F);
      this.checkBackDated.ForeColor = System.Drawing.SystemColors.ControlText;
      this.checkBackDated.Location = new System.Drawing.Point(512, 59);
      this.checkBackDated.Name = "checkBackDated";
      this.checkBackDated.Size = new System.Drawing.Size(96, 19);
      this.checkBackDated.TabIndex = 113;
      this.checkBackDated.Text = "Back-Dated :";
      this.checkBackDated.UseVisualStyleBackColor = true;
      this.checkBackDated.CheckedChanged += new System.EventHandler(this.checkBackDated_CheckedChanged);
      // 
      // label7
      // 
      this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
      this.label7.ForeColor = System.Drawing.Color.SteelBlue;
      this.label7.Location = new System.Drawing.Point(313, 189);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(137, 15);
      this.label7.TabIndex = 112;
      this.label7.Text = "* Bold = Required Field";
      // 
      // dtpAuthPatientDOB
      // 
      this.dtpAuthPatientDOB.Font = new System.Drawing.Font("Arial", 9.75F);
      this.dtpAuthPatientDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dtpAuthPatientDOB.Location = new System.Drawing.Point(131, 112);
      this.dtpAuthPatientDOB.Name = "dtpAuthPatientDOB";
      this.dtpAuthPatientDOB.Size = new System.Drawing.Size(139, 22);
      this.dtpAuthPatientDOB.TabIndex = 3;
      // 
      // lblBenifitName
      // 
      this.lblBenifitName.AutoSize = true;
      this.lblBenifitName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblBenifitName.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblBenifitName.Location = new System.Drawing.Point(506, 29);
      this.lblBenifitName.Name = "lblBenifitName";
      this.lblBenifitName.Size = new System.Drawing.Size(102, 16);
      this.lblBenifitName.TabIndex = 48;
      this.lblBenifitName.Text = "Benefit Name :";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.label8.ForeColor = System.Drawing.Color.SteelBlue;
      this.label8.Location = new System.Drawing.Point(56, 143);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(69, 16);
      this.label8.TabIndex = 46;
      this.label8.Text = "Relation :";
      // 
      // lblPatientDOB
      // 
      this.lblPatientDOB.AutoSize = true;
      this.lblPatientDOB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblPatientDOB.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblPatientDOB.Location = new System.Drawing.Point(32, 115);
      this.lblPatientDOB.Name = "lblPatientDOB";
      this.lblPatientDOB.Size = new System.Drawing.Size(93, 16);
      this.lblPatientDOB.TabIndex = 44;
      this.lblPatientDOB.Text = "Patient DOB :";
      // 
      // txtAuthPatientName
      // 
      this.txtAuthPatientName.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtAuthPatientName.Location = new System.Drawing.Point(131, 85);
      this.txtAuthPatientName.Name = "txtAuthPatientName";
      this.txtAuthPatientName.Size = new System.Drawing.Size(139, 22);
      this.txtAuthPatientName.TabIndex = 2;
      // 
      // lblPatientId
      // 
      this.lblPatientId.AutoSize = true;
      this.lblPatientId.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblPatientId.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblPatientId.Location = new System.Drawing.Point(23, 88);
      this.lblPatientId.Name = "lblPatientId";
      this.lblPatientId.Size = new System.Drawing.Size(102, 16);
      this.lblPatientId.TabIndex = 42;
      this.lblPatientId.Text = "Patient Name :";
      // 
      // txtMemberZip
      // 
      this.txtMemberZip.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtMemberZip.Location = new System.Drawing.Point(356, 112);
      this.txtMemberZip.Name = "txtMemberZip";
      this.txtMemberZip.Size = new System.Drawing.Size(133, 22);
      this.txtMemberZip.TabIndex = 8;
      // 
      // lblZip
      // 
      this.lblZip.AutoSize = true;
      this.lblZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblZip.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblZip.Location = new System.Drawing.Point(307, 113);
      this.lblZip.Name = "lblZip";
      this.lblZip.Size = new System.Drawing.Size(35, 16);
      this.lblZip.TabIndex = 36;
      this.lblZip.Text = "Zip :";
      // 
      // txtMemberState
      // 
      this.txtMemberState.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtMemberState.Location = new System.Drawing.Point(356, 84);
      this.txtMemberState.Name = "txtMemberState";
      this.txtMemberState.Size = new System.Drawing.Size(133, 22);
      this.txtMemberState.TabIndex = 7;
      // 
      // lblState
      // 
      this.lblState.AutoSize = true;
      this.lblState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblState.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblState.Location = new System.Drawing.Point(293, 88);
      this.lblState.Name = "lblState";
      this.lblState.Size = new System.Drawing.Size(49, 16);
      this.lblState.TabIndex = 34;
      this.lblState.Text = "State :";
      // 
      // txtMemberCity
      // 
      this.txtMemberCity.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtMemberCity.Location = new System.Drawing.Point(356, 55);
      this.txtMemberCity.Name = "txtMemberCity";
      this.txtMemberCity.Size = new System.Drawing.Size(133, 22);
      this.txtMemberCity.TabIndex = 6;
      // 
      // lblMemberCity
      // 
      this.lblMemberCity.AutoSize = true;
      this.lblMemberCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblMemberCity.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblMemberCity.Location = new System.Drawing.Point(302, 59);
      this.lblMemberCity.Name = "lblMemberCity";
      this.lblMemberCity.Size = new System.Drawing.Size(40, 16);
      this.lblMemberCity.TabIndex = 32;
      this.lblMemberCity.Text = "City :";
      // 
      // txtMemberAddress
      // 
      this.txtMemberAddress.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtMemberAddress.Location = new System.Drawing.Point(356, 26);
      this.txtMemberAddress.Name = "txtMemberAddress";
      this.txtMemberAddress.Size = new System.Drawing.Size(133, 22);
      this.txtMemberAddress.TabIndex = 5;
      // 
      // lblMemberAddress
      // 
      this.lblMemberAddress.AutoSize = true;
      this.lblMemberAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.lblMemberAddress.ForeColor = System.Drawing.Color.SteelBlue;
      this.lblMemberAddress.Location = new System.Drawing.Point(276, 30);
      this.lblMemberAddress.Name = "lblMemberAddress";
      this.lblMemberAddress.Size = new System.Drawing.Size(66, 16);
      this.lblMemberAddress.TabIndex = 30;
      this.lblMemberAddress.Text = "Address :";
      // 
      // txtAuthMemberName
      // 
      this.txtAuthMemberName.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtAuthMemberName.Location = new System.Drawing.Point(131, 57);
      this.txtAuthMemberName.Name = "txtAuthMemberName";
      this.txtAuthMemberName.Size = new System.Drawing.Size(139, 22);
      this.txtAuthMemberName.TabIndex = 1;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.label9.ForeColor = System.Drawing.Color.SteelBlue;
      this.label9.Location = new System.Drawing.Point(16, 60);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(109, 16);
      this.label9.TabIndex = 28;
      this.label9.Text = "Member Name :";
      // 
      // txtAuthMemberID
      // 
      this.txtAuthMemberID.Font = new System.Drawing.Font("Arial", 9.75F);
      this.txtAuthMemberID.Location = new System.Drawing.Point(131, 28);
      this.txtAuthMemberID.Name = "txtAuthMemberID";
      this.txtAuthMemberID.Size = new System.Drawing.Size(139, 22);
      this.txtAuthMemberID.TabIndex = 0;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.label10.ForeColor = System.Drawing.Color.SteelBlue;
      this.label10.Location = new System.Drawing.Point(40, 31);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(85, 16);
      this.label10.TabIndex = 26;
      this.label10.Text = "Member ID :";
      // 
      // grbRemoveAuth
      // 
      this.grbRemoveAuth.Controls.Add(this.comboExistingAuth);
      this.grbRemoveAuth.Controls.Add(this.label75);
      this.grbRemoveAuth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.grbRemoveAuth.Location = new System.Drawing.Point(40, 70);
      this.grbRemoveAuth.Name = "grbRemoveAuth";
      this.grbRemoveAuth.Size = new System.Drawing.Size(802, 205);
      this.grbRemoveAuth.TabIndex = 17;
      this.grbRemoveAuth.TabStop = false;
      this.grbRemoveAuth.Text = "Authorization Number";
      this.grbRemoveAuth.Visible = false;
      // 
      // comboExistingAuth
      // 
      this.comboExistingAuth.FormattingEnabled = true;
      this.comboExistingAuth.Location = new System.Drawing.Point(365, 102);
      this.comboExistingAuth.Name = "comboExistingAuth";
      this.comboExistingAuth.Size = new System.Drawing.Size(206, 24);
      this.comboExistingAuth.TabIndex = 53;
      // 
      // label75
      // 
      this.label75.AutoSize = true;
      this.label75.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.label75.Location = new System.Drawing.Point(232, 105);
      this.label75.Name = "label75";
      this.label75.Size = new System.Drawing.Size(118, 16);
      this.label75.TabIndex = 52;
      this.label75.Text = "Authorization ID :";
      // 
      // tabStatus
      // 
      this.tabStatus.Controls.Add(this.labelClaims);
      this.tabStatus.Controls.Add(this.listViewSavedAuths);
      this.tabStatus.Controls.Add(this.comboBoxPreviousReports);
      this.tabStatus.Controls.Add(this.buttonClaimShowReport);
      this.tabStatus.Controls.Add(this.label111);
      this.tabStatus.Controls.Add(this.listViewAuth);
      this.tabStatus.Controls.Add(this.comboReportType);
      this.tabStatus.Controls.Add(this.btnShowReport);
      this.tabStatus.Font = new System.Drawing.Font("Arial", 9F);
      this.tabStatus.Location = new System.Drawing.Point(4, 28);
      this.tabStatus.Name = "tabStatus";
      this.tabStatus.Size = new System.Drawing.Size(881, 480);
      this.tabStatus.TabIndex = 4;
      this.tabStatus.Text = "Status";
      this.tabStatus.UseVisualStyleBackColor = true;
      this.tabStatus.Enter += new System.EventHandler(this.tabVSP_Status_Enter);
      // 
      // labelClaims
      // 
      this.labelClaims.AutoSize = true;
      this.labelClaims.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelClaims.Location = new System.Drawing.Point(89, 210);
      this.labelClaims.Name = "labelClaims";
      this.labelClaims.Size = new System.Drawing.Size(67, 16);
      this.labelClaims.TabIndex = 20;
      this.labelClaims.Text = "Previous:";
      // 
      // listViewSavedAuths
      // 
      this.listViewSavedAuths.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
      this.listViewSavedAuths.FullRowSelect = true;
      this.listViewSavedAuths.GridLines = true;
      this.listViewSavedAuths.HideSelection = false;
      this.listViewSavedAuths.Location = new System.Drawing.Point(89, 231);
      this.listViewSavedAuths.MultiSelect = false;
      this.listViewSavedAuths.Name = "listViewSavedAuths";
      this.listViewSavedAuths.Size = new System.Drawing.Size(682, 208);
      this.listViewSavedAuths.TabIndex = 16;
      this.listViewSavedAuths.UseCompatibleStateImageBehavior = false;
      this.listViewSavedAuths.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Transaction Date";
      this.columnHeader1.Width = 118;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Auth ID";
      this.columnHeader2.Width = 122;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Benefit";
      this.columnHeader3.Width = 129;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Status";
      this.columnHeader4.Width = 96;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Services";
      this.columnHeader5.Width = 210;
      // 
      // comboBoxPreviousReports
      // 
      this.comboBoxPreviousReports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxPreviousReports.FormattingEnabled = true;
      this.comboBoxPreviousReports.Items.AddRange(new object[] {
            "Patient Record",
            "Patient Coverage",
            "Patient History",
            "Well Vision Savings Statement"});
      this.comboBoxPreviousReports.Location = new System.Drawing.Point(505, 449);
      this.comboBoxPreviousReports.Name = "comboBoxPreviousReports";
      this.comboBoxPreviousReports.Size = new System.Drawing.Size(157, 23);
      this.comboBoxPreviousReports.TabIndex = 18;
      // 
      // buttonClaimShowReport
      // 
      this.buttonClaimShowReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.buttonClaimShowReport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.buttonClaimShowReport.ForeColor = System.Drawing.Color.White;
      this.buttonClaimShowReport.Location = new System.Drawing.Point(668, 445);
      this.buttonClaimShowReport.Name = "buttonClaimShowReport";
      this.buttonClaimShowReport.Size = new System.Drawing.Size(103, 27);
      this.buttonClaimShowReport.TabIndex = 19;
      this.buttonClaimShowReport.Text = "Show Report";
      this.buttonClaimShowReport.UseVisualStyleBackColor = false;
      this.buttonClaimShowReport.Click += new System.EventHandler(this.buttonPreviousShowReport_Click);
      // 
      // label111
      // 
      this.label111.AutoSize = true;
      this.label111.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label111.Location = new System.Drawing.Point(89, 41);
      this.label111.Name = "label111";
      this.label111.Size = new System.Drawing.Size(59, 16);
      this.label111.TabIndex = 15;
      this.label111.Text = "Current:";
      // 
      // listViewAuth
      // 
      this.listViewAuth.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDate,
            this.columnID,
            this.columnBenefit,
            this.columnStatus,
            this.columnServices});
      this.listViewAuth.FullRowSelect = true;
      this.listViewAuth.GridLines = true;
      this.listViewAuth.HideSelection = false;
      this.listViewAuth.Location = new System.Drawing.Point(89, 62);
      this.listViewAuth.MultiSelect = false;
      this.listViewAuth.Name = "listViewAuth";
      this.listViewAuth.Size = new System.Drawing.Size(682, 107);
      this.listViewAuth.TabIndex = 3;
      this.listViewAuth.UseCompatibleStateImageBehavior = false;
      this.listViewAuth.View = System.Windows.Forms.View.Details;
      // 
      // columnDate
      // 
      this.columnDate.Text = "Transaction Date";
      this.columnDate.Width = 118;
      // 
      // columnID
      // 
      this.columnID.Text = "Auth ID";
      this.columnID.Width = 122;
      // 
      // columnBenefit
      // 
      this.columnBenefit.Text = "Benefit";
      this.columnBenefit.Width = 129;
      // 
      // columnStatus
      // 
      this.columnStatus.Text = "Status";
      this.columnStatus.Width = 96;
      // 
      // columnServices
      // 
      this.columnServices.Text = "Services";
      this.columnServices.Width = 210;
      // 
      // comboReportType
      // 
      this.comboReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboReportType.FormattingEnabled = true;
      this.comboReportType.Items.AddRange(new object[] {
            "Patient Record",
            "Patient Coverage",
            "Patient History",
            "Well Vision Savings Statement"});
      this.comboReportType.Location = new System.Drawing.Point(502, 175);
      this.comboReportType.Name = "comboReportType";
      this.comboReportType.Size = new System.Drawing.Size(157, 23);
      this.comboReportType.TabIndex = 5;
      // 
      // btnShowReport
      // 
      this.btnShowReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.btnShowReport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
      this.btnShowReport.ForeColor = System.Drawing.Color.White;
      this.btnShowReport.Location = new System.Drawing.Point(665, 171);
      this.btnShowReport.Name = "btnShowReport";
      this.btnShowReport.Size = new System.Drawing.Size(103, 27);
      this.btnShowReport.TabIndex = 6;
      this.btnShowReport.Text = "Show Report";
      this.btnShowReport.UseVisualStyleBackColor = false;
      this.btnShowReport.Click += new System.EventHandler(this.btnShowReport_Click);
      // 
      // label118
      // 
      this.label118.AutoSize = true;
      this.label118.Location = new System.Drawing.Point(670, 43);
      this.label118.Name = "label118";
      this.label118.Size = new System.Drawing.Size(235, 13);
      this.label118.TabIndex = 18;
      this.label118.Text = "(only use if each doctor uses different VSP login)";
      // 
      // label117
      // 
      this.label117.AutoSize = true;
      this.label117.Location = new System.Drawing.Point(681, 1);
      this.label117.Name = "label117";
      this.label117.Size = new System.Drawing.Size(131, 13);
      this.label117.TabIndex = 17;
      this.label117.Text = "Use Employee VSP Login:";
      // 
      // comboDoc
      // 
      this.comboDoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboDoc.FormattingEnabled = true;
      this.comboDoc.Location = new System.Drawing.Point(684, 17);
      this.comboDoc.Name = "comboDoc";
      this.comboDoc.Size = new System.Drawing.Size(168, 21);
      this.comboDoc.TabIndex = 16;
      this.comboDoc.SelectedIndexChanged += new System.EventHandler(this.comboDoc_SelectedIndexChanged_1);
      // 
      // tabClaimOrder
      // 
      this.tabClaimOrder.Controls.Add(this.comboAuthNumber);
      this.tabClaimOrder.Controls.Add(this.label77);
      this.tabClaimOrder.Controls.Add(this.btnCalcOrder);
      this.tabClaimOrder.Controls.Add(this.btnSubmitClaim);
      this.tabClaimOrder.Controls.Add(this.lblPatientNameValue);
      this.tabClaimOrder.Controls.Add(this.lblClaimPatientName);
      this.tabClaimOrder.Controls.Add(this.tabControl2);
      this.tabClaimOrder.Font = new System.Drawing.Font("Arial", 9F);
      this.tabClaimOrder.Location = new System.Drawing.Point(4, 28);
      this.tabClaimOrder.Name = "tabClaimOrder";
      this.tabClaimOrder.Size = new System.Drawing.Size(881, 534);
      this.tabClaimOrder.TabIndex = 3;
      this.tabClaimOrder.Text = "Claim/Order";
      this.tabClaimOrder.UseVisualStyleBackColor = true;
      // 
      // comboAuthNumber
      // 
      this.comboAuthNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboAuthNumber.DropDownWidth = 200;
      this.comboAuthNumber.FormattingEnabled = true;
      this.comboAuthNumber.Location = new System.Drawing.Point(428, 23);
      this.comboAuthNumber.Name = "comboAuthNumber";
      this.comboAuthNumber.Size = new System.Drawing.Size(242, 21);
      this.comboAuthNumber.TabIndex = 80;
      // 
      // label77
      // 
      this.label77.AutoSize = true;
      this.label77.Location = new System.Drawing.Point(286, 26);
      this.label77.Name = "label77";
      this.label77.Size = new System.Drawing.Size(128, 15);
      this.label77.TabIndex = 79;
      this.label77.Text = "Authorization Number:";
      // 
      // btnCalcOrder
      // 
      this.btnCalcOrder.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnCalcOrder.Location = new System.Drawing.Point(676, 20);
      this.btnCalcOrder.Name = "btnCalcOrder";
      this.btnCalcOrder.Size = new System.Drawing.Size(92, 28);
      this.btnCalcOrder.TabIndex = 3;
      this.btnCalcOrder.Text = "Calculate Order";
      this.btnCalcOrder.UseVisualStyleBackColor = true;
      // 
      // btnSubmitClaim
      // 
      this.btnSubmitClaim.Enabled = false;
      this.btnSubmitClaim.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnSubmitClaim.Location = new System.Drawing.Point(774, 20);
      this.btnSubmitClaim.Name = "btnSubmitClaim";
      this.btnSubmitClaim.Size = new System.Drawing.Size(92, 28);
      this.btnSubmitClaim.TabIndex = 2;
      this.btnSubmitClaim.Text = "Submit Claim";
      this.btnSubmitClaim.UseVisualStyleBackColor = true;
      // 
      // lblPatientNameValue
      // 
      this.lblPatientNameValue.AutoSize = true;
      this.lblPatientNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPatientNameValue.Location = new System.Drawing.Point(115, 25);
      this.lblPatientNameValue.Name = "lblPatientNameValue";
      this.lblPatientNameValue.Size = new System.Drawing.Size(0, 16);
      this.lblPatientNameValue.TabIndex = 1;
      // 
      // lblClaimPatientName
      // 
      this.lblClaimPatientName.AutoSize = true;
      this.lblClaimPatientName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblClaimPatientName.Location = new System.Drawing.Point(4, 25);
      this.lblClaimPatientName.Name = "lblClaimPatientName";
      this.lblClaimPatientName.Size = new System.Drawing.Size(98, 16);
      this.lblClaimPatientName.TabIndex = 0;
      this.lblClaimPatientName.Text = "Patient Name:";
      // 
      // tabControl2
      // 
      this.tabControl2.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
      this.tabControl2.Controls.Add(this.tabPatient);
      this.tabControl2.Controls.Add(this.tabDiagnosis);
      this.tabControl2.Controls.Add(this.tabPrescription);
      this.tabControl2.Controls.Add(this.tabLens);
      this.tabControl2.Controls.Add(this.tabFrameContacts);
      this.tabControl2.Controls.Add(this.tabAdditional);
      this.tabControl2.Location = new System.Drawing.Point(3, 65);
      this.tabControl2.Name = "tabControl2";
      this.tabControl2.Padding = new System.Drawing.Point(10, 5);
      this.tabControl2.SelectedIndex = 0;
      this.tabControl2.Size = new System.Drawing.Size(875, 472);
      this.tabControl2.TabIndex = 0;
      // 
      // tabPatient
      // 
      this.tabPatient.Controls.Add(this.groupInsured);
      this.tabPatient.Controls.Add(this.groupPatient);
      this.tabPatient.Location = new System.Drawing.Point(4, 31);
      this.tabPatient.Name = "tabPatient";
      this.tabPatient.Padding = new System.Windows.Forms.Padding(3);
      this.tabPatient.Size = new System.Drawing.Size(867, 437);
      this.tabPatient.TabIndex = 0;
      this.tabPatient.Text = "Patient Info";
      this.tabPatient.UseVisualStyleBackColor = true;
      // 
      // groupInsured
      // 
      this.groupInsured.Controls.Add(this.txtSecondaryAuth);
      this.groupInsured.Controls.Add(this.label22);
      this.groupInsured.Controls.Add(this.panel3);
      this.groupInsured.Controls.Add(this.txtClaimInsuredPlan);
      this.groupInsured.Controls.Add(this.txtClaimInsuredEmployer);
      this.groupInsured.Controls.Add(this.txtClaimInsuredPolicyGroup);
      this.groupInsured.Controls.Add(this.txtClaimInsuredPhone);
      this.groupInsured.Controls.Add(this.label14);
      this.groupInsured.Controls.Add(this.label11);
      this.groupInsured.Controls.Add(this.label12);
      this.groupInsured.Controls.Add(this.label13);
      this.groupInsured.Controls.Add(this.panel4);
      this.groupInsured.Controls.Add(this.txtClaimInsuredZip);
      this.groupInsured.Controls.Add(this.label16);
      this.groupInsured.Controls.Add(this.txtClaimInsuredState);
      this.groupInsured.Controls.Add(this.label17);
      this.groupInsured.Controls.Add(this.txtClaimInsuredCity);
      this.groupInsured.Controls.Add(this.label18);
      this.groupInsured.Controls.Add(this.label19);
      this.groupInsured.Controls.Add(this.txtClaimInsuredAddress2);
      this.groupInsured.Controls.Add(this.txtClaimInsuredAddress1);
      this.groupInsured.Controls.Add(this.label20);
      this.groupInsured.Location = new System.Drawing.Point(375, 6);
      this.groupInsured.Name = "groupInsured";
      this.groupInsured.Size = new System.Drawing.Size(481, 258);
      this.groupInsured.TabIndex = 24;
      this.groupInsured.TabStop = false;
      this.groupInsured.Text = "Insured Member Details";
      // 
      // txtSecondaryAuth
      // 
      this.txtSecondaryAuth.Location = new System.Drawing.Point(346, 188);
      this.txtSecondaryAuth.Name = "txtSecondaryAuth";
      this.txtSecondaryAuth.Size = new System.Drawing.Size(100, 21);
      this.txtSecondaryAuth.TabIndex = 46;
      // 
      // label22
      // 
      this.label22.Location = new System.Drawing.Point(343, 139);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(129, 46);
      this.label22.TabIndex = 14;
      this.label22.Text = "VSP Coordination of Benefits Secondary Authorization Number";
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.rdoAnotherBenefitPlanYes);
      this.panel3.Controls.Add(this.rdoAnotherBenefitPlanNo);
      this.panel3.Controls.Add(this.label21);
      this.panel3.Location = new System.Drawing.Point(346, 46);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(101, 65);
      this.panel3.TabIndex = 45;
      // 
      // rdoAnotherBenefitPlanYes
      // 
      this.rdoAnotherBenefitPlanYes.AutoSize = true;
      this.rdoAnotherBenefitPlanYes.Location = new System.Drawing.Point(6, 45);
      this.rdoAnotherBenefitPlanYes.Name = "rdoAnotherBenefitPlanYes";
      this.rdoAnotherBenefitPlanYes.Size = new System.Drawing.Size(45, 19);
      this.rdoAnotherBenefitPlanYes.TabIndex = 12;
      this.rdoAnotherBenefitPlanYes.Text = "Yes";
      this.rdoAnotherBenefitPlanYes.UseVisualStyleBackColor = true;
      // 
      // rdoAnotherBenefitPlanNo
      // 
      this.rdoAnotherBenefitPlanNo.AutoSize = true;
      this.rdoAnotherBenefitPlanNo.Checked = true;
      this.rdoAnotherBenefitPlanNo.Location = new System.Drawing.Point(56, 44);
      this.rdoAnotherBenefitPlanNo.Name = "rdoAnotherBenefitPlanNo";
      this.rdoAnotherBenefitPlanNo.Size = new System.Drawing.Size(41, 19);
      this.rdoAnotherBenefitPlanNo.TabIndex = 13;
      this.rdoAnotherBenefitPlanNo.TabStop = true;
      this.rdoAnotherBenefitPlanNo.Text = "No";
      this.rdoAnotherBenefitPlanNo.UseVisualStyleBackColor = true;
      // 
      // label21
      // 
      this.label21.Location = new System.Drawing.Point(0, 0);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(101, 47);
      this.label21.TabIndex = 11;
      this.label21.Text = "Is There Another Health Benefit Plan?";
      // 
      // txtClaimInsuredPlan
      // 
      this.txtClaimInsuredPlan.Location = new System.Drawing.Point(151, 212);
      this.txtClaimInsuredPlan.Name = "txtClaimInsuredPlan";
      this.txtClaimInsuredPlan.Size = new System.Drawing.Size(149, 21);
      this.txtClaimInsuredPlan.TabIndex = 44;
      // 
      // txtClaimInsuredEmployer
      // 
      this.txtClaimInsuredEmployer.Location = new System.Drawing.Point(151, 173);
      this.txtClaimInsuredEmployer.Name = "txtClaimInsuredEmployer";
      this.txtClaimInsuredEmployer.Size = new System.Drawing.Size(150, 21);
      this.txtClaimInsuredEmployer.TabIndex = 43;
      // 
      // txtClaimInsuredPolicyGroup
      // 
      this.txtClaimInsuredPolicyGroup.Location = new System.Drawing.Point(148, 133);
      this.txtClaimInsuredPolicyGroup.Name = "txtClaimInsuredPolicyGroup";
      this.txtClaimInsuredPolicyGroup.Size = new System.Drawing.Size(150, 21);
      this.txtClaimInsuredPolicyGroup.TabIndex = 42;
      // 
      // txtClaimInsuredPhone
      // 
      this.txtClaimInsuredPhone.Location = new System.Drawing.Point(151, 46);
      this.txtClaimInsuredPhone.Name = "txtClaimInsuredPhone";
      this.txtClaimInsuredPhone.Size = new System.Drawing.Size(150, 21);
      this.txtClaimInsuredPhone.TabIndex = 41;
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(148, 96);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(153, 34);
      this.label14.TabIndex = 4;
      this.label14.Text = "Insured Policy Group or FECA Number";
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(152, 30);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(98, 15);
      this.label11.TabIndex = 40;
      this.label11.Text = "Insured Phone #";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(152, 196);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(178, 15);
      this.label12.TabIndex = 38;
      this.label12.Text = "Insurance Plan/Program Name";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(152, 157);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(137, 15);
      this.label13.TabIndex = 36;
      this.label13.Text = "Employer/School Name";
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.rdoClaimInsuredMale);
      this.panel4.Controls.Add(this.rdoClaimInsuredFemale);
      this.panel4.Controls.Add(this.label15);
      this.panel4.Location = new System.Drawing.Point(148, 71);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(101, 22);
      this.panel4.TabIndex = 34;
      // 
      // rdoClaimInsuredMale
      // 
      this.rdoClaimInsuredMale.AutoSize = true;
      this.rdoClaimInsuredMale.Location = new System.Drawing.Point(32, 2);
      this.rdoClaimInsuredMale.Name = "rdoClaimInsuredMale";
      this.rdoClaimInsuredMale.Size = new System.Drawing.Size(34, 19);
      this.rdoClaimInsuredMale.TabIndex = 12;
      this.rdoClaimInsuredMale.TabStop = true;
      this.rdoClaimInsuredMale.Text = "M";
      this.rdoClaimInsuredMale.UseVisualStyleBackColor = true;
      // 
      // rdoClaimInsuredFemale
      // 
      this.rdoClaimInsuredFemale.AutoSize = true;
      this.rdoClaimInsuredFemale.Location = new System.Drawing.Point(67, 3);
      this.rdoClaimInsuredFemale.Name = "rdoClaimInsuredFemale";
      this.rdoClaimInsuredFemale.Size = new System.Drawing.Size(32, 19);
      this.rdoClaimInsuredFemale.TabIndex = 13;
      this.rdoClaimInsuredFemale.TabStop = true;
      this.rdoClaimInsuredFemale.Text = "F";
      this.rdoClaimInsuredFemale.UseVisualStyleBackColor = true;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(3, 4);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(27, 15);
      this.label15.TabIndex = 11;
      this.label15.Text = "Sex";
      // 
      // txtClaimInsuredZip
      // 
      this.txtClaimInsuredZip.Location = new System.Drawing.Point(48, 212);
      this.txtClaimInsuredZip.Name = "txtClaimInsuredZip";
      this.txtClaimInsuredZip.Size = new System.Drawing.Size(83, 21);
      this.txtClaimInsuredZip.TabIndex = 33;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(48, 195);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(51, 15);
      this.label16.TabIndex = 32;
      this.label16.Text = "Zipcode";
      // 
      // txtClaimInsuredState
      // 
      this.txtClaimInsuredState.Location = new System.Drawing.Point(9, 212);
      this.txtClaimInsuredState.Name = "txtClaimInsuredState";
      this.txtClaimInsuredState.Size = new System.Drawing.Size(32, 21);
      this.txtClaimInsuredState.TabIndex = 31;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(9, 195);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(35, 15);
      this.label17.TabIndex = 30;
      this.label17.Text = "State";
      // 
      // txtClaimInsuredCity
      // 
      this.txtClaimInsuredCity.Location = new System.Drawing.Point(9, 168);
      this.txtClaimInsuredCity.Name = "txtClaimInsuredCity";
      this.txtClaimInsuredCity.Size = new System.Drawing.Size(122, 21);
      this.txtClaimInsuredCity.TabIndex = 29;
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(9, 152);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(27, 15);
      this.label18.TabIndex = 28;
      this.label18.Text = "City";
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.Location = new System.Drawing.Point(9, 80);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(97, 15);
      this.label19.TabIndex = 27;
      this.label19.Text = "Insured Address";
      // 
      // txtClaimInsuredAddress2
      // 
      this.txtClaimInsuredAddress2.Location = new System.Drawing.Point(9, 125);
      this.txtClaimInsuredAddress2.Name = "txtClaimInsuredAddress2";
      this.txtClaimInsuredAddress2.Size = new System.Drawing.Size(122, 21);
      this.txtClaimInsuredAddress2.TabIndex = 26;
      // 
      // txtClaimInsuredAddress1
      // 
      this.txtClaimInsuredAddress1.Location = new System.Drawing.Point(9, 99);
      this.txtClaimInsuredAddress1.Name = "txtClaimInsuredAddress1";
      this.txtClaimInsuredAddress1.Size = new System.Drawing.Size(122, 21);
      this.txtClaimInsuredAddress1.TabIndex = 25;
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Location = new System.Drawing.Point(9, 30);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(78, 15);
      this.label20.TabIndex = 24;
      this.label20.Text = "Insured DOB";
      // 
      // groupPatient
      // 
      this.groupPatient.Controls.Add(this.txtClaimPatientPhone);
      this.groupPatient.Controls.Add(this.lblClaimPatientPhone);
      this.groupPatient.Controls.Add(this.comboClaimPatientVSPStatus);
      this.groupPatient.Controls.Add(this.lblClaimPatientVSPStatus);
      this.groupPatient.Controls.Add(this.comboClaimPatientMaritalStatus);
      this.groupPatient.Controls.Add(this.lblClaimPatientStatus);
      this.groupPatient.Controls.Add(this.panel2);
      this.groupPatient.Controls.Add(this.panel1);
      this.groupPatient.Controls.Add(this.txtClaimPatientZip);
      this.groupPatient.Controls.Add(this.lblClaimPatientZip);
      this.groupPatient.Controls.Add(this.txtClaimPatientState);
      this.groupPatient.Controls.Add(this.lblClaimPatientState);
      this.groupPatient.Controls.Add(this.txtClaimPatientCity);
      this.groupPatient.Controls.Add(this.lblClaimPatientCity);
      this.groupPatient.Controls.Add(this.lblClaimPatientAddress);
      this.groupPatient.Controls.Add(this.txtClaimPatientAddress2);
      this.groupPatient.Controls.Add(this.txtClaimPatientAddress1);
      this.groupPatient.Controls.Add(this.lblClaimPatientDOB);
      this.groupPatient.Controls.Add(this.dtpClaimPatientDOB);
      this.groupPatient.Location = new System.Drawing.Point(6, 6);
      this.groupPatient.Name = "groupPatient";
      this.groupPatient.Size = new System.Drawing.Size(352, 258);
      this.groupPatient.TabIndex = 23;
      this.groupPatient.TabStop = false;
      this.groupPatient.Text = "Patient Details";
      // 
      // txtClaimPatientPhone
      // 
      this.txtClaimPatientPhone.Location = new System.Drawing.Point(176, 46);
      this.txtClaimPatientPhone.Name = "txtClaimPatientPhone";
      this.txtClaimPatientPhone.Size = new System.Drawing.Size(150, 21);
      this.txtClaimPatientPhone.TabIndex = 22;
      // 
      // lblClaimPatientPhone
      // 
      this.lblClaimPatientPhone.AutoSize = true;
      this.lblClaimPatientPhone.Location = new System.Drawing.Point(177, 30);
      this.lblClaimPatientPhone.Name = "lblClaimPatientPhone";
      this.lblClaimPatientPhone.Size = new System.Drawing.Size(94, 15);
      this.lblClaimPatientPhone.TabIndex = 20;
      this.lblClaimPatientPhone.Text = "Patient Phone #";
      // 
      // comboClaimPatientVSPStatus
      // 
      this.comboClaimPatientVSPStatus.FormattingEnabled = true;
      this.comboClaimPatientVSPStatus.Items.AddRange(new object[] {
            "Employed",
            "Full-Time Student",
            "Part-Time Student"});
      this.comboClaimPatientVSPStatus.Location = new System.Drawing.Point(176, 212);
      this.comboClaimPatientVSPStatus.Name = "comboClaimPatientVSPStatus";
      this.comboClaimPatientVSPStatus.Size = new System.Drawing.Size(152, 23);
      this.comboClaimPatientVSPStatus.TabIndex = 19;
      // 
      // lblClaimPatientVSPStatus
      // 
      this.lblClaimPatientVSPStatus.AutoSize = true;
      this.lblClaimPatientVSPStatus.Location = new System.Drawing.Point(177, 195);
      this.lblClaimPatientVSPStatus.Name = "lblClaimPatientVSPStatus";
      this.lblClaimPatientVSPStatus.Size = new System.Drawing.Size(114, 15);
      this.lblClaimPatientVSPStatus.TabIndex = 18;
      this.lblClaimPatientVSPStatus.Text = "Employment Status";
      // 
      // comboClaimPatientMaritalStatus
      // 
      this.comboClaimPatientMaritalStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboClaimPatientMaritalStatus.FormattingEnabled = true;
      this.comboClaimPatientMaritalStatus.Items.AddRange(new object[] {
            "Single",
            "Married",
            "Other"});
      this.comboClaimPatientMaritalStatus.Location = new System.Drawing.Point(176, 171);
      this.comboClaimPatientMaritalStatus.Name = "comboClaimPatientMaritalStatus";
      this.comboClaimPatientMaritalStatus.Size = new System.Drawing.Size(152, 23);
      this.comboClaimPatientMaritalStatus.TabIndex = 17;
      // 
      // lblClaimPatientStatus
      // 
      this.lblClaimPatientStatus.AutoSize = true;
      this.lblClaimPatientStatus.Location = new System.Drawing.Point(177, 155);
      this.lblClaimPatientStatus.Name = "lblClaimPatientStatus";
      this.lblClaimPatientStatus.Size = new System.Drawing.Size(81, 15);
      this.lblClaimPatientStatus.TabIndex = 16;
      this.lblClaimPatientStatus.Text = "Marital Status";
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.comboClaimPatientRelation);
      this.panel2.Controls.Add(this.lblPatientRelation);
      this.panel2.Location = new System.Drawing.Point(173, 104);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(159, 42);
      this.panel2.TabIndex = 15;
      // 
      // comboClaimPatientRelation
      // 
      this.comboClaimPatientRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboClaimPatientRelation.FormattingEnabled = true;
      this.comboClaimPatientRelation.Items.AddRange(new object[] {
            "Member",
            "Spouse",
            "Child",
            "Other"});
      this.comboClaimPatientRelation.Location = new System.Drawing.Point(4, 18);
      this.comboClaimPatientRelation.Name = "comboClaimPatientRelation";
      this.comboClaimPatientRelation.Size = new System.Drawing.Size(151, 23);
      this.comboClaimPatientRelation.TabIndex = 5;
      // 
      // lblPatientRelation
      // 
      this.lblPatientRelation.AutoSize = true;
      this.lblPatientRelation.Location = new System.Drawing.Point(4, 1);
      this.lblPatientRelation.Name = "lblPatientRelation";
      this.lblPatientRelation.Size = new System.Drawing.Size(176, 15);
      this.lblPatientRelation.TabIndex = 4;
      this.lblPatientRelation.Text = "Patient Relationship to Insured";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rdoClaimPatientMale);
      this.panel1.Controls.Add(this.rdoClaimPatientFemale);
      this.panel1.Controls.Add(this.lblClaimPatientSex);
      this.panel1.Location = new System.Drawing.Point(173, 71);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(101, 22);
      this.panel1.TabIndex = 14;
      // 
      // rdoClaimPatientMale
      // 
      this.rdoClaimPatientMale.AutoSize = true;
      this.rdoClaimPatientMale.Location = new System.Drawing.Point(32, 2);
      this.rdoClaimPatientMale.Name = "rdoClaimPatientMale";
      this.rdoClaimPatientMale.Size = new System.Drawing.Size(34, 19);
      this.rdoClaimPatientMale.TabIndex = 12;
      this.rdoClaimPatientMale.TabStop = true;
      this.rdoClaimPatientMale.Text = "M";
      this.rdoClaimPatientMale.UseVisualStyleBackColor = true;
      // 
      // rdoClaimPatientFemale
      // 
      this.rdoClaimPatientFemale.AutoSize = true;
      this.rdoClaimPatientFemale.Location = new System.Drawing.Point(67, 3);
      this.rdoClaimPatientFemale.Name = "rdoClaimPatientFemale";
      this.rdoClaimPatientFemale.Size = new System.Drawing.Size(32, 19);
      this.rdoClaimPatientFemale.TabIndex = 13;
      this.rdoClaimPatientFemale.TabStop = true;
      this.rdoClaimPatientFemale.Text = "F";
      this.rdoClaimPatientFemale.UseVisualStyleBackColor = true;
      // 
      // lblClaimPatientSex
      // 
      this.lblClaimPatientSex.AutoSize = true;
      this.lblClaimPatientSex.Location = new System.Drawing.Point(3, 4);
      this.lblClaimPatientSex.Name = "lblClaimPatientSex";
      this.lblClaimPatientSex.Size = new System.Drawing.Size(27, 15);
      this.lblClaimPatientSex.TabIndex = 11;
      this.lblClaimPatientSex.Text = "Sex";
      // 
      // txtClaimPatientZip
      // 
      this.txtClaimPatientZip.Location = new System.Drawing.Point(57, 212);
      this.txtClaimPatientZip.Name = "txtClaimPatientZip";
      this.txtClaimPatientZip.Size = new System.Drawing.Size(83, 21);
      this.txtClaimPatientZip.TabIndex = 10;
      // 
      // lblClaimPatientZip
      // 
      this.lblClaimPatientZip.AutoSize = true;
      this.lblClaimPatientZip.Location = new System.Drawing.Point(57, 195);
      this.lblClaimPatientZip.Name = "lblClaimPatientZip";
      this.lblClaimPatientZip.Size = new System.Drawing.Size(51, 15);
      this.lblClaimPatientZip.TabIndex = 9;
      this.lblClaimPatientZip.Text = "Zipcode";
      // 
      // txtClaimPatientState
      // 
      this.txtClaimPatientState.Location = new System.Drawing.Point(18, 212);
      this.txtClaimPatientState.Name = "txtClaimPatientState";
      this.txtClaimPatientState.Size = new System.Drawing.Size(32, 21);
      this.txtClaimPatientState.TabIndex = 8;
      // 
      // lblClaimPatientState
      // 
      this.lblClaimPatientState.AutoSize = true;
      this.lblClaimPatientState.Location = new System.Drawing.Point(18, 195);
      this.lblClaimPatientState.Name = "lblClaimPatientState";
      this.lblClaimPatientState.Size = new System.Drawing.Size(35, 15);
      this.lblClaimPatientState.TabIndex = 7;
      this.lblClaimPatientState.Text = "State";
      // 
      // txtClaimPatientCity
      // 
      this.txtClaimPatientCity.Location = new System.Drawing.Point(18, 168);
      this.txtClaimPatientCity.Name = "txtClaimPatientCity";
      this.txtClaimPatientCity.Size = new System.Drawing.Size(122, 21);
      this.txtClaimPatientCity.TabIndex = 6;
      // 
      // lblClaimPatientCity
      // 
      this.lblClaimPatientCity.AutoSize = true;
      this.lblClaimPatientCity.Location = new System.Drawing.Point(18, 152);
      this.lblClaimPatientCity.Name = "lblClaimPatientCity";
      this.lblClaimPatientCity.Size = new System.Drawing.Size(27, 15);
      this.lblClaimPatientCity.TabIndex = 5;
      this.lblClaimPatientCity.Text = "City";
      // 
      // lblClaimPatientAddress
      // 
      this.lblClaimPatientAddress.AutoSize = true;
      this.lblClaimPatientAddress.Location = new System.Drawing.Point(18, 80);
      this.lblClaimPatientAddress.Name = "lblClaimPatientAddress";
      this.lblClaimPatientAddress.Size = new System.Drawing.Size(93, 15);
      this.lblClaimPatientAddress.TabIndex = 4;
      this.lblClaimPatientAddress.Text = "Patient Address";
      // 
      // txtClaimPatientAddress2
      // 
      this.txtClaimPatientAddress2.Location = new System.Drawing.Point(18, 125);
      this.txtClaimPatientAddress2.Name = "txtClaimPatientAddress2";
      this.txtClaimPatientAddress2.Size = new System.Drawing.Size(122, 21);
      this.txtClaimPatientAddress2.TabIndex = 3;
      // 
      // txtClaimPatientAddress1
      // 
      this.txtClaimPatientAddress1.Location = new System.Drawing.Point(18, 99);
      this.txtClaimPatientAddress1.Name = "txtClaimPatientAddress1";
      this.txtClaimPatientAddress1.Size = new System.Drawing.Size(122, 21);
      this.txtClaimPatientAddress1.TabIndex = 2;
      // 
      // lblClaimPatientDOB
      // 
      this.lblClaimPatientDOB.AutoSize = true;
      this.lblClaimPatientDOB.Location = new System.Drawing.Point(18, 30);
      this.lblClaimPatientDOB.Name = "lblClaimPatientDOB";
      this.lblClaimPatientDOB.Size = new System.Drawing.Size(74, 15);
      this.lblClaimPatientDOB.TabIndex = 1;
      this.lblClaimPatientDOB.Text = "Patient DOB";
      // 
      // dtpClaimPatientDOB
      // 
      this.dtpClaimPatientDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dtpClaimPatientDOB.Location = new System.Drawing.Point(17, 46);
      this.dtpClaimPatientDOB.Name = "dtpClaimPatientDOB";
      this.dtpClaimPatientDOB.Size = new System.Drawing.Size(86, 21);
      this.dtpClaimPatientDOB.TabIndex = 0;
      // 
      // tabDiagnosis
      // 
      this.tabDiagnosis.Controls.Add(this.labelLabs);
      this.tabDiagnosis.Controls.Add(this.comboLabs);
      this.tabDiagnosis.Controls.Add(this.comboExamCPT);
      this.tabDiagnosis.Controls.Add(this.label82);
      this.tabDiagnosis.Controls.Add(this.checkExam);
      this.tabDiagnosis.Controls.Add(this.groupProServ);
      this.tabDiagnosis.Controls.Add(this.groupDiagnosis);
      this.tabDiagnosis.Controls.Add(this.checkDilation);
      this.tabDiagnosis.Controls.Add(this.checkRefraction);
      this.tabDiagnosis.Controls.Add(this.comboExamType);
      this.tabDiagnosis.Controls.Add(this.label24);
      this.tabDiagnosis.Controls.Add(this.label23);
      this.tabDiagnosis.Controls.Add(this.dtpDateOfService);
      this.tabDiagnosis.Location = new System.Drawing.Point(4, 31);
      this.tabDiagnosis.Name = "tabDiagnosis";
      this.tabDiagnosis.Padding = new System.Windows.Forms.Padding(3);
      this.tabDiagnosis.Size = new System.Drawing.Size(867, 437);
      this.tabDiagnosis.TabIndex = 1;
      this.tabDiagnosis.Text = "Diagnosis/Services";
      this.tabDiagnosis.UseVisualStyleBackColor = true;
      // 
      // labelLabs
      // 
      this.labelLabs.AutoSize = true;
      this.labelLabs.Enabled = false;
      this.labelLabs.Location = new System.Drawing.Point(167, 17);
      this.labelLabs.Name = "labelLabs";
      this.labelLabs.Size = new System.Drawing.Size(68, 15);
      this.labelLabs.TabIndex = 21;
      this.labelLabs.Text = "Select Lab:";
      // 
      // comboLabs
      // 
      this.comboLabs.DropDownWidth = 350;
      this.comboLabs.Enabled = false;
      this.comboLabs.FormattingEnabled = true;
      this.comboLabs.Location = new System.Drawing.Point(170, 34);
      this.comboLabs.Name = "comboLabs";
      this.comboLabs.Size = new System.Drawing.Size(266, 23);
      this.comboLabs.TabIndex = 20;
      // 
      // comboExamCPT
      // 
      this.comboExamCPT.DropDownWidth = 450;
      this.comboExamCPT.Enabled = false;
      this.comboExamCPT.FormattingEnabled = true;
      this.comboExamCPT.Location = new System.Drawing.Point(486, 103);
      this.comboExamCPT.Name = "comboExamCPT";
      this.comboExamCPT.Size = new System.Drawing.Size(351, 23);
      this.comboExamCPT.TabIndex = 19;
      this.comboExamCPT.Visible = false;
      // 
      // label82
      // 
      this.label82.AutoSize = true;
      this.label82.Enabled = false;
      this.label82.Location = new System.Drawing.Point(485, 87);
      this.label82.Name = "label82";
      this.label82.Size = new System.Drawing.Size(101, 15);
      this.label82.TabIndex = 18;
      this.label82.Text = "Exam CPT Code:";
      this.label82.Visible = false;
      // 
      // checkExam
      // 
      this.checkExam.AutoSize = true;
      this.checkExam.Location = new System.Drawing.Point(592, 13);
      this.checkExam.Name = "checkExam";
      this.checkExam.Size = new System.Drawing.Size(100, 19);
      this.checkExam.TabIndex = 17;
      this.checkExam.Text = "Exam Service";
      this.checkExam.UseVisualStyleBackColor = true;
      // 
      // groupProServ
      // 
      this.groupProServ.Controls.Add(this.txtModifier2);
      this.groupProServ.Controls.Add(this.txtModifier5);
      this.groupProServ.Controls.Add(this.txtModifier4);
      this.groupProServ.Controls.Add(this.txtModifier3);
      this.groupProServ.Controls.Add(this.label47);
      this.groupProServ.Controls.Add(this.txtModifier1);
      this.groupProServ.Controls.Add(this.label46);
      this.groupProServ.Controls.Add(this.label40);
      this.groupProServ.Controls.Add(this.label36);
      this.groupProServ.Controls.Add(this.label25);
      this.groupProServ.Controls.Add(this.txtAmntDue);
      this.groupProServ.Controls.Add(this.txtPaid);
      this.groupProServ.Controls.Add(this.txtTotal);
      this.groupProServ.Controls.Add(this.btnAddRow);
      this.groupProServ.Controls.Add(this.labelDollar5);
      this.groupProServ.Controls.Add(this.checkEPSDT5);
      this.groupProServ.Controls.Add(this.checkEMG5);
      this.groupProServ.Controls.Add(this.txtUnits5);
      this.groupProServ.Controls.Add(this.txtCharges5);
      this.groupProServ.Controls.Add(this.txtDiagCode2_5);
      this.groupProServ.Controls.Add(this.txtDiagCode3_5);
      this.groupProServ.Controls.Add(this.txtDiagCode4_5);
      this.groupProServ.Controls.Add(this.txtDiagCode1_5);
      this.groupProServ.Controls.Add(this.comboProcedure5);
      this.groupProServ.Controls.Add(this.comboPOS5);
      this.groupProServ.Controls.Add(this.dtpServiceToDate5);
      this.groupProServ.Controls.Add(this.dtpServiceFromDate5);
      this.groupProServ.Controls.Add(this.labelProc5);
      this.groupProServ.Controls.Add(this.label44);
      this.groupProServ.Controls.Add(this.checkEPSDT4);
      this.groupProServ.Controls.Add(this.checkEMG4);
      this.groupProServ.Controls.Add(this.txtUnits4);
      this.groupProServ.Controls.Add(this.txtCharges4);
      this.groupProServ.Controls.Add(this.txtDiagCode2_4);
      this.groupProServ.Controls.Add(this.txtDiagCode3_4);
      this.groupProServ.Controls.Add(this.txtDiagCode4_4);
      this.groupProServ.Controls.Add(this.txtDiagCode1_4);
      this.groupProServ.Controls.Add(this.comboProcedure4);
      this.groupProServ.Controls.Add(this.comboPOS4);
      this.groupProServ.Controls.Add(this.dtpServiceToDate4);
      this.groupProServ.Controls.Add(this.dtpServiceFromDate4);
      this.groupProServ.Controls.Add(this.labelProc4);
      this.groupProServ.Controls.Add(this.label42);
      this.groupProServ.Controls.Add(this.checkEPSDT3);
      this.groupProServ.Controls.Add(this.checkEMG3);
      this.groupProServ.Controls.Add(this.txtUnits3);
      this.groupProServ.Controls.Add(this.txtCharges3);
      this.groupProServ.Controls.Add(this.txtDiagCode2_3);
      this.groupProServ.Controls.Add(this.txtDiagCode3_3);
      this.groupProServ.Controls.Add(this.txtDiagCode4_3);
      this.groupProServ.Controls.Add(this.txtDiagCode1_3);
      this.groupProServ.Controls.Add(this.comboProcedure3);
      this.groupProServ.Controls.Add(this.comboPOS3);
      this.groupProServ.Controls.Add(this.dtpServiceToDate3);
      this.groupProServ.Controls.Add(this.dtpServiceFromDate3);
      this.groupProServ.Controls.Add(this.labelProc3);
      this.groupProServ.Controls.Add(this.labelDollar2);
      this.groupProServ.Controls.Add(this.checkEPSDT2);
      this.groupProServ.Controls.Add(this.checkEMG2);
      this.groupProServ.Controls.Add(this.txtUnits2);
      this.groupProServ.Controls.Add(this.txtCharges2);
      this.groupProServ.Controls.Add(this.txtDiagCode2_2);
      this.groupProServ.Controls.Add(this.txtDiagCode3_2);
      this.groupProServ.Controls.Add(this.txtDiagCode4_2);
      this.groupProServ.Controls.Add(this.txtDiagCode1_2);
      this.groupProServ.Controls.Add(this.comboProcedure2);
      this.groupProServ.Controls.Add(this.comboPOS2);
      this.groupProServ.Controls.Add(this.dtpServiceToDate2);
      this.groupProServ.Controls.Add(this.dtpServiceFromDate2);
      this.groupProServ.Controls.Add(this.labelProc2);
      this.groupProServ.Controls.Add(this.label39);
      this.groupProServ.Controls.Add(this.label38);
      this.groupProServ.Controls.Add(this.label37);
      this.groupProServ.Controls.Add(this.labelDollar1);
      this.groupProServ.Controls.Add(this.label35);
      this.groupProServ.Controls.Add(this.label34);
      this.groupProServ.Controls.Add(this.label33);
      this.groupProServ.Controls.Add(this.label32);
      this.groupProServ.Controls.Add(this.label31);
      this.groupProServ.Controls.Add(this.label30);
      this.groupProServ.Controls.Add(this.checkEPSDT1);
      this.groupProServ.Controls.Add(this.checkEMG1);
      this.groupProServ.Controls.Add(this.txtUnits1);
      this.groupProServ.Controls.Add(this.txtCharges1);
      this.groupProServ.Controls.Add(this.txtDiagCode2_1);
      this.groupProServ.Controls.Add(this.txtDiagCode3_1);
      this.groupProServ.Controls.Add(this.txtDiagCode4_1);
      this.groupProServ.Controls.Add(this.txtDiagCode1_1);
      this.groupProServ.Controls.Add(this.comboProcedure1);
      this.groupProServ.Controls.Add(this.comboPOS1);
      this.groupProServ.Controls.Add(this.dtpServiceToDate1);
      this.groupProServ.Controls.Add(this.dtpServiceFromDate1);
      this.groupProServ.Controls.Add(this.labelProc1);
      this.groupProServ.Location = new System.Drawing.Point(6, 125);
      this.groupProServ.Name = "groupProServ";
      this.groupProServ.Size = new System.Drawing.Size(855, 312);
      this.groupProServ.TabIndex = 16;
      this.groupProServ.TabStop = false;
      this.groupProServ.Text = "Procedures/Services";
      // 
      // txtModifier2
      // 
      this.txtModifier2.Location = new System.Drawing.Point(395, 73);
      this.txtModifier2.Name = "txtModifier2";
      this.txtModifier2.Size = new System.Drawing.Size(66, 21);
      this.txtModifier2.TabIndex = 91;
      // 
      // txtModifier5
      // 
      this.txtModifier5.Location = new System.Drawing.Point(395, 153);
      this.txtModifier5.Name = "txtModifier5";
      this.txtModifier5.Size = new System.Drawing.Size(66, 21);
      this.txtModifier5.TabIndex = 90;
      // 
      // txtModifier4
      // 
      this.txtModifier4.Location = new System.Drawing.Point(395, 127);
      this.txtModifier4.Name = "txtModifier4";
      this.txtModifier4.Size = new System.Drawing.Size(66, 21);
      this.txtModifier4.TabIndex = 89;
      // 
      // txtModifier3
      // 
      this.txtModifier3.Location = new System.Drawing.Point(395, 100);
      this.txtModifier3.Name = "txtModifier3";
      this.txtModifier3.Size = new System.Drawing.Size(66, 21);
      this.txtModifier3.TabIndex = 88;
      // 
      // label47
      // 
      this.label47.AutoSize = true;
      this.label47.Location = new System.Drawing.Point(405, 20);
      this.label47.Name = "label47";
      this.label47.Size = new System.Drawing.Size(37, 15);
      this.label47.TabIndex = 87;
      this.label47.Text = "Mods";
      // 
      // txtModifier1
      // 
      this.txtModifier1.Location = new System.Drawing.Point(395, 45);
      this.txtModifier1.Name = "txtModifier1";
      this.txtModifier1.Size = new System.Drawing.Size(66, 21);
      this.txtModifier1.TabIndex = 6;
      // 
      // label46
      // 
      this.label46.AutoSize = true;
      this.label46.Location = new System.Drawing.Point(514, 205);
      this.label46.Name = "label46";
      this.label46.Size = new System.Drawing.Size(14, 15);
      this.label46.TabIndex = 85;
      this.label46.Text = "$";
      // 
      // label40
      // 
      this.label40.AutoSize = true;
      this.label40.Location = new System.Drawing.Point(688, 185);
      this.label40.Name = "label40";
      this.label40.Size = new System.Drawing.Size(64, 15);
      this.label40.TabIndex = 84;
      this.label40.Text = "Amnt Due:";
      // 
      // label36
      // 
      this.label36.AutoSize = true;
      this.label36.Location = new System.Drawing.Point(619, 185);
      this.label36.Name = "label36";
      this.label36.Size = new System.Drawing.Size(35, 15);
      this.label36.TabIndex = 83;
      this.label36.Text = "Paid:";
      // 
      // label25
      // 
      this.label25.AutoSize = true;
      this.label25.Location = new System.Drawing.Point(537, 185);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(36, 15);
      this.label25.TabIndex = 82;
      this.label25.Text = "Total:";
      // 
      // txtAmntDue
      // 
      this.txtAmntDue.Location = new System.Drawing.Point(683, 202);
      this.txtAmntDue.Name = "txtAmntDue";
      this.txtAmntDue.Size = new System.Drawing.Size(66, 21);
      this.txtAmntDue.TabIndex = 81;
      // 
      // txtPaid
      // 
      this.txtPaid.Location = new System.Drawing.Point(604, 202);
      this.txtPaid.Name = "txtPaid";
      this.txtPaid.Size = new System.Drawing.Size(66, 21);
      this.txtPaid.TabIndex = 80;
      // 
      // txtTotal
      // 
      this.txtTotal.Location = new System.Drawing.Point(527, 202);
      this.txtTotal.Name = "txtTotal";
      this.txtTotal.Size = new System.Drawing.Size(66, 21);
      this.txtTotal.TabIndex = 79;
      // 
      // btnAddRow
      // 
      this.btnAddRow.Location = new System.Drawing.Point(762, 202);
      this.btnAddRow.Name = "btnAddRow";
      this.btnAddRow.Size = new System.Drawing.Size(69, 20);
      this.btnAddRow.TabIndex = 20;
      this.btnAddRow.Text = "Add Row";
      this.btnAddRow.UseVisualStyleBackColor = true;
      // 
      // labelDollar5
      // 
      this.labelDollar5.AutoSize = true;
      this.labelDollar5.Location = new System.Drawing.Point(588, 157);
      this.labelDollar5.Name = "labelDollar5";
      this.labelDollar5.Size = new System.Drawing.Size(14, 15);
      this.labelDollar5.TabIndex = 78;
      this.labelDollar5.Text = "$";
      // 
      // checkEPSDT5
      // 
      this.checkEPSDT5.AutoSize = true;
      this.checkEPSDT5.Location = new System.Drawing.Point(759, 156);
      this.checkEPSDT5.Name = "checkEPSDT5";
      this.checkEPSDT5.Size = new System.Drawing.Size(15, 14);
      this.checkEPSDT5.TabIndex = 60;
      this.checkEPSDT5.UseVisualStyleBackColor = true;
      // 
      // checkEMG5
      // 
      this.checkEMG5.AutoSize = true;
      this.checkEMG5.Location = new System.Drawing.Point(269, 156);
      this.checkEMG5.Name = "checkEMG5";
      this.checkEMG5.Size = new System.Drawing.Size(15, 14);
      this.checkEMG5.TabIndex = 52;
      this.checkEMG5.UseVisualStyleBackColor = true;
      // 
      // txtUnits5
      // 
      this.txtUnits5.Location = new System.Drawing.Point(678, 153);
      this.txtUnits5.Name = "txtUnits5";
      this.txtUnits5.Size = new System.Drawing.Size(66, 21);
      this.txtUnits5.TabIndex = 59;
      // 
      // txtCharges5
      // 
      this.txtCharges5.Location = new System.Drawing.Point(601, 153);
      this.txtCharges5.Name = "txtCharges5";
      this.txtCharges5.Size = new System.Drawing.Size(66, 21);
      this.txtCharges5.TabIndex = 58;
      // 
      // txtDiagCode2_5
      // 
      this.txtDiagCode2_5.Location = new System.Drawing.Point(498, 153);
      this.txtDiagCode2_5.Name = "txtDiagCode2_5";
      this.txtDiagCode2_5.Size = new System.Drawing.Size(28, 21);
      this.txtDiagCode2_5.TabIndex = 55;
      // 
      // txtDiagCode3_5
      // 
      this.txtDiagCode3_5.Location = new System.Drawing.Point(526, 153);
      this.txtDiagCode3_5.Name = "txtDiagCode3_5";
      this.txtDiagCode3_5.Size = new System.Drawing.Size(28, 21);
      this.txtDiagCode3_5.TabIndex = 56;
      // 
      // txtDiagCode4_5
      // 
      this.txtDiagCode4_5.Location = new System.Drawing.Point(554, 153);
      this.txtDiagCode4_5.Name = "txtDiagCode4_5";
      this.txtDiagCode4_5.Size = new System.Drawing.Size(28, 21);
      this.txtDiagCode4_5.TabIndex = 57;
      // 
      // txtDiagCode1_5
      // 
      this.txtDiagCode1_5.Location = new System.Drawing.Point(470, 153);
      this.txtDiagCode1_5.Name = "txtDiagCode1_5";
      this.txtDiagCode1_5.Size = new System.Drawing.Size(28, 21);
      this.txtDiagCode1_5.TabIndex = 54;
      // 
      // comboProcedure5
      // 
      this.comboProcedure5.FormattingEnabled = true;
      this.comboProcedure5.Location = new System.Drawing.Point(294, 153);
      this.comboProcedure5.Name = "comboProcedure5";
      this.comboProcedure5.Size = new System.Drawing.Size(95, 23);
      this.comboProcedure5.TabIndex = 53;
      // 
      // comboPOS5
      // 
      this.comboPOS5.FormattingEnabled = true;
      this.comboPOS5.Location = new System.Drawing.Point(207, 153);
      this.comboPOS5.Name = "comboPOS5";
      this.comboPOS5.Size = new System.Drawing.Size(49, 23);
    }
  }
}
