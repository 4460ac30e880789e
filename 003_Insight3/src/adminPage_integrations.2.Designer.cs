namespace Insight3
{
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
            // 
            // gartelixFhirServer_endpointDoc_lnkLbl
            // 
            this.gartelixFhirServer_endpointDoc_lnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gartelixFhirServer_endpointDoc_lnkLbl.Location = new System.Drawing.Point(28, 279);
            this.gartelixFhirServer_endpointDoc_lnkLbl.Name = "gartelixFhirServer_endpointDoc_lnkLbl";
            this.gartelixFhirServer_endpointDoc_lnkLbl.Size = new System.Drawing.Size(164, 16);
            this.gartelixFhirServer_endpointDoc_lnkLbl.TabIndex = 86;
            this.gartelixFhirServer_endpointDoc_lnkLbl.TabStop = true;
            this.gartelixFhirServer_endpointDoc_lnkLbl.Text = "Endpoint Documentation";
            this.gartelixFhirServer_endpointDoc_lnkLbl.Click += new System.EventHandler(this.gartelixFhirServer_endpointDoc_lnkLbl_Click);
            // 
            // gartelixFhirServer_apiDoc_lnkLbl
            // 
            this.gartelixFhirServer_apiDoc_lnkLbl.AutoSize = true;
            this.gartelixFhirServer_apiDoc_lnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gartelixFhirServer_apiDoc_lnkLbl.Location = new System.Drawing.Point(28, 255);
            this.gartelixFhirServer_apiDoc_lnkLbl.Name = "gartelixFhirServer_apiDoc_lnkLbl";
            this.gartelixFhirServer_apiDoc_lnkLbl.Size = new System.Drawing.Size(130, 16);
            this.gartelixFhirServer_apiDoc_lnkLbl.TabIndex = 85;
            this.gartelixFhirServer_apiDoc_lnkLbl.TabStop = true;
            this.gartelixFhirServer_apiDoc_lnkLbl.Text = "API Documentation";
            this.gartelixFhirServer_apiDoc_lnkLbl.Click += new System.EventHandler(this.gartelixFhirServer_apiDoc_lnkLbl_Click);
            // 
            // gartelixFhirServer_help_btn
            // 
            this.gartelixFhirServer_help_btn.BackColor = System.Drawing.Color.Navy;
            this.gartelixFhirServer_help_btn.ForeColor = System.Drawing.Color.White;
            this.gartelixFhirServer_help_btn.Location = new System.Drawing.Point(334, 10);
            this.gartelixFhirServer_help_btn.Name = "gartelixFhirServer_help_btn";
            this.gartelixFhirServer_help_btn.Size = new System.Drawing.Size(20, 23);
            this.gartelixFhirServer_help_btn.TabIndex = 84;
            this.gartelixFhirServer_help_btn.Text = "?";
            this.gartelixFhirServer_help_btn.UseVisualStyleBackColor = false;
            this.gartelixFhirServer_help_btn.Click += new System.EventHandler(this.fhirServerHelpBtn_Click);
            // 
            // cniLabel2
            // 
            this.cniLabel2.AutoSize = true;
            this.cniLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cniLabel2.Location = new System.Drawing.Point(52, 148);
            this.cniLabel2.Name = "cniLabel2";
            this.cniLabel2.Size = new System.Drawing.Size(237, 24);
            this.cniLabel2.TabIndex = 83;
            this.cniLabel2.Text = "GarteLix FHIR Server";
            // 
            // gartelixFhirServer_description_lbl
            // 
            this.gartelixFhirServer_description_lbl.AutoSize = true;
            this.gartelixFhirServer_description_lbl.Location = new System.Drawing.Point(28, 177);
            this.gartelixFhirServer_description_lbl.Name = "gartelixFhirServer_description_lbl";
            this.gartelixFhirServer_description_lbl.Size = new System.Drawing.Size(301, 70);
            this.gartelixFhirServer_description_lbl.TabIndex = 82;
            this.gartelixFhirServer_description_lbl.Text = resources.GetString("gartelixFhirServer_description_lbl.Text");
            // 
            // gartelixFhirServer_save_btn
            // 
            this.gartelixFhirServer_save_btn.BackColor = System.Drawing.Color.Navy;
            this.gartelixFhirServer_save_btn.ForeColor = System.Drawing.Color.White;
            this.gartelixFhirServer_save_btn.Location = new System.Drawing.Point(131, 352);
            this.gartelixFhirServer_save_btn.Name = "gartelixFhirServer_save_btn";
            this.gartelixFhirServer_save_btn.Size = new System.Drawing.Size(55, 23);
            this.gartelixFhirServer_save_btn.TabIndex = 81;
            this.gartelixFhirServer_save_btn.Text = "Save";
            this.gartelixFhirServer_save_btn.UseVisualStyleBackColor = false;
            this.gartelixFhirServer_save_btn.Click += new System.EventHandler(this.fhirServerSaveBtn_Click);
            // 
            // gartelixFhirServer_enable_cb
            // 
            this.gartelixFhirServer_enable_cb.AutoSize = true;
            this.gartelixFhirServer_enable_cb.Location = new System.Drawing.Point(131, 328);
            this.gartelixFhirServer_enable_cb.Name = "gartelixFhirServer_enable_cb";
            this.gartelixFhirServer_enable_cb.Size = new System.Drawing.Size(58, 18);
            this.gartelixFhirServer_enable_cb.TabIndex = 78;
            this.gartelixFhirServer_enable_cb.Text = "Enable";
            this.gartelixFhirServer_enable_cb.UseVisualStyleBackColor = true;
            // 
            // gartelixFhirServer_pb
            // 
            this.gartelixFhirServer_pb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.gartelixFhirServer_pb.Image = ((System.Drawing.Image)(resources.GetObject("gartelixFhirServer_pb.Image")));
            this.gartelixFhirServer_pb.Location = new System.Drawing.Point(99, 19);
            this.gartelixFhirServer_pb.Name = "gartelixFhirServer_pb";
            this.gartelixFhirServer_pb.Size = new System.Drawing.Size(140, 126);
            this.gartelixFhirServer_pb.TabIndex = 2;
            this.gartelixFhirServer_pb.TabStop = false;
            // 
            // hieTP
            // 
            this.hieTP.Controls.Add(this.hie_tabCtrl);
            this.hieTP.Location = new System.Drawing.Point(4, 25);
            this.hieTP.Name = "hieTP";
            this.hieTP.Padding = new System.Windows.Forms.Padding(3);
            this.hieTP.Size = new System.Drawing.Size(876, 608);
            this.hieTP.TabIndex = 4;
            this.hieTP.Text = "HIEs";
            this.hieTP.UseVisualStyleBackColor = true;
            // 
            // hie_tabCtrl
            // 
            this.hie_tabCtrl.Controls.Add(this.hie_page1_tp);
            this.hie_tabCtrl.Controls.Add(this.hie_page2_tp);
            this.hie_tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hie_tabCtrl.Location = new System.Drawing.Point(3, 3);
            this.hie_tabCtrl.Name = "hie_tabCtrl";
            this.hie_tabCtrl.SelectedIndex = 0;
            this.hie_tabCtrl.Size = new System.Drawing.Size(870, 602);
            this.hie_tabCtrl.TabIndex = 85;
            // 
            // hie_page1_tp
            // 
            this.hie_page1_tp.Controls.Add(this.khieGB);
            this.hie_page1_tp.Controls.Add(this.myHealthGB);
            this.hie_page1_tp.Controls.Add(this.oneHealthPortGB);
            this.hie_page1_tp.Controls.Add(this.aoaMoreGB);
            this.hie_page1_tp.Location = new System.Drawing.Point(4, 23);
            this.hie_page1_tp.Name = "hie_page1_tp";
            this.hie_page1_tp.Padding = new System.Windows.Forms.Padding(3);
            this.hie_page1_tp.Size = new System.Drawing.Size(862, 575);
            this.hie_page1_tp.TabIndex = 0;
            this.hie_page1_tp.Text = "Page 1";
            this.hie_page1_tp.UseVisualStyleBackColor = true;
            // 
            // khieGB
            // 
            this.khieGB.Controls.Add(this.khieUseChiefComplaintTbsLbl);
            this.khieGB.Controls.Add(this.khieUseChiefComplaintTbsCB);
            this.khieGB.Controls.Add(this.cniLabel1);
            this.khieGB.Controls.Add(this.khieTestingCB);
            this.khieGB.Controls.Add(this.khieSaveBtn);
            this.khieGB.Controls.Add(this.khieHelpBtn);
            this.khieGB.Controls.Add(this.khieNpiTB);
            this.khieGB.Controls.Add(this.khiePartLocIdTB);
            this.khieGB.Controls.Add(this.khieBusinessNameTB);
            this.khieGB.Controls.Add(this.cniLabel3);
            this.khieGB.Controls.Add(this.khiePartLocIdLbl);
            this.khieGB.Controls.Add(this.khieBusinessNameLbl);
            this.khieGB.Controls.Add(this.khieEnableCB);
            this.khieGB.Controls.Add(this.khieLogoPB);
            this.khieGB.Location = new System.Drawing.Point(3, 3);
            this.khieGB.Name = "khieGB";
            this.khieGB.Size = new System.Drawing.Size(367, 236);
            this.khieGB.TabIndex = 0;
            this.khieGB.TabStop = false;
            this.khieGB.Text = "Kentucky Health Information Exchange";
            // 
            // khieUseChiefComplaintTbsLbl
            // 
            this.khieUseChiefComplaintTbsLbl.AutoSize = true;
            this.khieUseChiefComplaintTbsLbl.Location = new System.Drawing.Point(169, 209);
            this.khieUseChiefComplaintTbsLbl.Name = "khieUseChiefComplaintTbsLbl";
            this.khieUseChiefComplaintTbsLbl.Size = new System.Drawing.Size(160, 14);
            this.khieUseChiefComplaintTbsLbl.TabIndex = 81;
            this.khieUseChiefComplaintTbsLbl.Text = "Use Chief Complaint TextBoxes:";
            this.khieUseChiefComplaintTbsLbl.Visible = false;
            // 
            // khieUseChiefComplaintTbsCB
            // 
            this.khieUseChiefComplaintTbsCB.AutoSize = true;
            this.khieUseChiefComplaintTbsCB.Location = new System.Drawing.Point(343, 210);
            this.khieUseChiefComplaintTbsCB.Name = "khieUseChiefComplaintTbsCB";
            this.khieUseChiefComplaintTbsCB.Size = new System.Drawing.Size(15, 14);
            this.khieUseChiefComplaintTbsCB.TabIndex = 80;
            this.khieUseChiefComplaintTbsCB.UseVisualStyleBackColor = true;
            this.khieUseChiefComplaintTbsCB.Visible = false;
            // 
            // cniLabel1
            // 
            this.cniLabel1.AutoSize = true;
            this.cniLabel1.Location = new System.Drawing.Point(67, 180);
            this.cniLabel1.Name = "cniLabel1";
            this.cniLabel1.Size = new System.Drawing.Size(44, 14);
            this.cniLabel1.TabIndex = 79;
            this.cniLabel1.Text = "Testing:";
            // 
            // khieTestingCB
            // 
            this.khieTestingCB.AutoSize = true;
            this.khieTestingCB.Location = new System.Drawing.Point(117, 180);
            this.khieTestingCB.Name = "khieTestingCB";
            this.khieTestingCB.Size = new System.Drawing.Size(15, 14);
            this.khieTestingCB.TabIndex = 78;
            this.khieTestingCB.UseVisualStyleBackColor = true;
            // 
            // khieSaveBtn
            // 
            this.khieSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.khieSaveBtn.ForeColor = System.Drawing.Color.White;
            this.khieSaveBtn.Location = new System.Drawing.Point(7, 206);
            this.khieSaveBtn.Name = "khieSaveBtn";
            this.khieSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.khieSaveBtn.TabIndex = 77;
            this.khieSaveBtn.Text = "Save";
            this.khieSaveBtn.UseVisualStyleBackColor = false;
            this.khieSaveBtn.Click += new System.EventHandler(this.khieSaveBtn_Click);
            // 
            // khieHelpBtn
            // 
            this.khieHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.khieHelpBtn.ForeColor = System.Drawing.Color.White;
            this.khieHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.khieHelpBtn.Name = "khieHelpBtn";
            this.khieHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.khieHelpBtn.TabIndex = 76;
            this.khieHelpBtn.Text = "?";
            this.khieHelpBtn.UseVisualStyleBackColor = false;
            this.khieHelpBtn.Click += new System.EventHandler(this.khieHelpBtn_Click);
            // 
            // khieNpiTB
            // 
            this.khieNpiTB.Location = new System.Drawing.Point(117, 153);
            this.khieNpiTB.Name = "khieNpiTB";
            this.khieNpiTB.ReadOnly = true;
            this.khieNpiTB.Size = new System.Drawing.Size(241, 20);
            this.khieNpiTB.TabIndex = 7;
            // 
            // khiePartLocIdTB
            // 
            this.khiePartLocIdTB.Location = new System.Drawing.Point(117, 127);
            this.khiePartLocIdTB.Name = "khiePartLocIdTB";
            this.khiePartLocIdTB.Size = new System.Drawing.Size(241, 20);
            this.khiePartLocIdTB.TabIndex = 6;
            // 
            // khieBusinessNameTB
            // 
            this.khieBusinessNameTB.Location = new System.Drawing.Point(117, 101);
            this.khieBusinessNameTB.Name = "khieBusinessNameTB";
            this.khieBusinessNameTB.Size = new System.Drawing.Size(241, 20);
            this.khieBusinessNameTB.TabIndex = 5;
            // 
            // cniLabel3
            // 
            this.cniLabel3.AutoSize = true;
            this.cniLabel3.Location = new System.Drawing.Point(86, 156);
            this.cniLabel3.Name = "cniLabel3";
            this.cniLabel3.Size = new System.Drawing.Size(25, 14);
            this.cniLabel3.TabIndex = 4;
            this.cniLabel3.Text = "NPI:";
            // 
            // khiePartLocIdLbl
            // 
            this.khiePartLocIdLbl.AutoSize = true;
            this.khiePartLocIdLbl.Location = new System.Drawing.Point(10, 130);
            this.khiePartLocIdLbl.Name = "khiePartLocIdLbl";
            this.khiePartLocIdLbl.Size = new System.Drawing.Size(101, 14);
            this.khiePartLocIdLbl.TabIndex = 3;
            this.khiePartLocIdLbl.Text = "Partner Location ID:";
            // 
            // khieBusinessNameLbl
            // 
            this.khieBusinessNameLbl.AutoSize = true;
            this.khieBusinessNameLbl.Location = new System.Drawing.Point(26, 104);
            this.khieBusinessNameLbl.Name = "khieBusinessNameLbl";
            this.khieBusinessNameLbl.Size = new System.Drawing.Size(85, 14);
            this.khieBusinessNameLbl.TabIndex = 2;
            this.khieBusinessNameLbl.Text = "Business Name:";
            // 
            // khieEnableCB
            // 
            this.khieEnableCB.AutoSize = true;
            this.khieEnableCB.Location = new System.Drawing.Point(7, 77);
            this.khieEnableCB.Name = "khieEnableCB";
            this.khieEnableCB.Size = new System.Drawing.Size(58, 18);
            this.khieEnableCB.TabIndex = 1;
            this.khieEnableCB.Text = "Enable";
            this.khieEnableCB.UseVisualStyleBackColor = true;
            // 
            // khieLogoPB
            // 
            this.khieLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.khieLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("khieLogoPB.Image")));
            this.khieLogoPB.Location = new System.Drawing.Point(7, 20);
            this.khieLogoPB.Name = "khieLogoPB";
            this.khieLogoPB.Size = new System.Drawing.Size(128, 51);
            this.khieLogoPB.TabIndex = 0;
            this.khieLogoPB.TabStop = false;
            // 
            // myHealthGB
            // 
            this.myHealthGB.Controls.Add(this.myHealthDoc_lnkLbl);
            this.myHealthGB.Controls.Add(this.myHealthSaveBtn);
            this.myHealthGB.Controls.Add(this.myHealthHelpBtn);
            this.myHealthGB.Controls.Add(this.myHealthEnableCB);
            this.myHealthGB.Controls.Add(this.myHealthLogoPB);
            this.myHealthGB.Location = new System.Drawing.Point(376, 3);
            this.myHealthGB.Name = "myHealthGB";
            this.myHealthGB.Size = new System.Drawing.Size(254, 180);
            this.myHealthGB.TabIndex = 1;
            this.myHealthGB.TabStop = false;
            this.myHealthGB.Text = "MyHealth (Oklahoma)";
            // 
            // myHealthDoc_lnkLbl
            // 
            this.myHealthDoc_lnkLbl.AutoSize = true;
            this.myHealthDoc_lnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myHealthDoc_lnkLbl.Location = new System.Drawing.Point(6, 96);
            this.myHealthDoc_lnkLbl.Name = "myHealthDoc_lnkLbl";
            this.myHealthDoc_lnkLbl.Size = new System.Drawing.Size(167, 16);
            this.myHealthDoc_lnkLbl.TabIndex = 83;
            this.myHealthDoc_lnkLbl.TabStop = true;
            this.myHealthDoc_lnkLbl.Text = "MyHealth Documentation";
            this.myHealthDoc_lnkLbl.Click += new System.EventHandler(this.myHealthDoc_lnkLbl_Click);
            // 
            // myHealthSaveBtn
            // 
            this.myHealthSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.myHealthSaveBtn.ForeColor = System.Drawing.Color.White;
            this.myHealthSaveBtn.Location = new System.Drawing.Point(7, 150);
            this.myHealthSaveBtn.Name = "myHealthSaveBtn";
            this.myHealthSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.myHealthSaveBtn.TabIndex = 77;
            this.myHealthSaveBtn.Text = "Save";
            this.myHealthSaveBtn.UseVisualStyleBackColor = false;
            this.myHealthSaveBtn.Click += new System.EventHandler(this.myHealthSaveBtn_Click);
            // 
            // myHealthHelpBtn
            // 
            this.myHealthHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.myHealthHelpBtn.ForeColor = System.Drawing.Color.White;
            this.myHealthHelpBtn.Location = new System.Drawing.Point(229, 10);
            this.myHealthHelpBtn.Name = "myHealthHelpBtn";
            this.myHealthHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.myHealthHelpBtn.TabIndex = 76;
            this.myHealthHelpBtn.Text = "?";
            this.myHealthHelpBtn.UseVisualStyleBackColor = false;
            this.myHealthHelpBtn.Click += new System.EventHandler(this.myHealthHelpBtn_Click);
            // 
            // myHealthEnableCB
            // 
            this.myHealthEnableCB.AutoSize = true;
            this.myHealthEnableCB.Location = new System.Drawing.Point(7, 126);
            this.myHealthEnableCB.Name = "myHealthEnableCB";
            this.myHealthEnableCB.Size = new System.Drawing.Size(58, 18);
            this.myHealthEnableCB.TabIndex = 1;
            this.myHealthEnableCB.Text = "Enable";
            this.myHealthEnableCB.UseVisualStyleBackColor = true;
            // 
            // myHealthLogoPB
            // 
            this.myHealthLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.myHealthLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("myHealthLogoPB.Image")));
            this.myHealthLogoPB.Location = new System.Drawing.Point(7, 20);
            this.myHealthLogoPB.Name = "myHealthLogoPB";
            this.myHealthLogoPB.Size = new System.Drawing.Size(193, 65);
            this.myHealthLogoPB.TabIndex = 0;
            this.myHealthLogoPB.TabStop = false;
            // 
            // oneHealthPortGB
            // 
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortCompanyNameTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortCompanyNameLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortTinTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortTinLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortSaveBtn);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortHelpBtn);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortNpiTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortNpiLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortEnableCB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortLogoPB);
            this.oneHealthPortGB.Location = new System.Drawing.Point(376, 190);
            this.oneHealthPortGB.Name = "oneHealthPortGB";
            this.oneHealthPortGB.Size = new System.Drawing.Size(367, 215);
            this.oneHealthPortGB.TabIndex = 83;
            this.oneHealthPortGB.TabStop = false;
            this.oneHealthPortGB.Text = "One Health Port (Washington)";
            // 
            // oneHealthPortCompanyNameTB
            // 
            this.oneHealthPortCompanyNameTB.Location = new System.Drawing.Point(117, 103);
            this.oneHealthPortCompanyNameTB.Name = "oneHealthPortCompanyNameTB";
            this.oneHealthPortCompanyNameTB.ReadOnly = true;
            this.oneHealthPortCompanyNameTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortCompanyNameTB.TabIndex = 81;
            // 
            // oneHealthPortCompanyNameLbl
            // 
            this.oneHealthPortCompanyNameLbl.AutoSize = true;
            this.oneHealthPortCompanyNameLbl.Location = new System.Drawing.Point(26, 106);
            this.oneHealthPortCompanyNameLbl.Name = "oneHealthPortCompanyNameLbl";
            this.oneHealthPortCompanyNameLbl.Size = new System.Drawing.Size(85, 14);
            this.oneHealthPortCompanyNameLbl.TabIndex = 80;
            this.oneHealthPortCompanyNameLbl.Text = "Company Name:";
            // 
            // oneHealthPortTinTB
            // 
            this.oneHealthPortTinTB.Location = new System.Drawing.Point(117, 155);
            this.oneHealthPortTinTB.Name = "oneHealthPortTinTB";
            this.oneHealthPortTinTB.ReadOnly = true;
            this.oneHealthPortTinTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortTinTB.TabIndex = 79;
            // 
            // oneHealthPortTinLbl
            // 
            this.oneHealthPortTinLbl.AutoSize = true;
            this.oneHealthPortTinLbl.Location = new System.Drawing.Point(86, 158);
            this.oneHealthPortTinLbl.Name = "oneHealthPortTinLbl";
            this.oneHealthPortTinLbl.Size = new System.Drawing.Size(25, 14);
            this.oneHealthPortTinLbl.TabIndex = 78;
            this.oneHealthPortTinLbl.Text = "TIN:";
            // 
            // oneHealthPortSaveBtn
            // 
            this.oneHealthPortSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.oneHealthPortSaveBtn.ForeColor = System.Drawing.Color.White;
            this.oneHealthPortSaveBtn.Location = new System.Drawing.Point(7, 186);
            this.oneHealthPortSaveBtn.Name = "oneHealthPortSaveBtn";
            this.oneHealthPortSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.oneHealthPortSaveBtn.TabIndex = 77;
            this.oneHealthPortSaveBtn.Text = "Save";
            this.oneHealthPortSaveBtn.UseVisualStyleBackColor = false;
            this.oneHealthPortSaveBtn.Click += new System.EventHandler(this.oneHealthPortSaveBtn_Click);
            // 
            // oneHealthPortHelpBtn
            // 
            this.oneHealthPortHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.oneHealthPortHelpBtn.ForeColor = System.Drawing.Color.White;
            this.oneHealthPortHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.oneHealthPortHelpBtn.Name = "oneHealthPortHelpBtn";
            this.oneHealthPortHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.oneHealthPortHelpBtn.TabIndex = 76;
            this.oneHealthPortHelpBtn.Text = "?";
            this.oneHealthPortHelpBtn.UseVisualStyleBackColor = false;
            this.oneHealthPortHelpBtn.Click += new System.EventHandler(this.oneHealthPortHelpBtn_Click);
            // 
            // oneHealthPortNpiTB
            // 
            this.oneHealthPortNpiTB.Location = new System.Drawing.Point(117, 129);
            this.oneHealthPortNpiTB.Name = "oneHealthPortNpiTB";
            this.oneHealthPortNpiTB.ReadOnly = true;
            this.oneHealthPortNpiTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortNpiTB.TabIndex = 7;
            // 
            // oneHealthPortNpiLbl
            // 
            this.oneHealthPortNpiLbl.AutoSize = true;
            this.oneHealthPortNpiLbl.Location = new System.Drawing.Point(86, 132);
            this.oneHealthPortNpiLbl.Name = "oneHealthPortNpiLbl";
            this.oneHealthPortNpiLbl.Size = new System.Drawing.Size(25, 14);
            this.oneHealthPortNpiLbl.TabIndex = 4;
            this.oneHealthPortNpiLbl.Text = "NPI:";
            // 
            // oneHealthPortEnableCB
            // 
            this.oneHealthPortEnableCB.AutoSize = true;
            this.oneHealthPortEnableCB.Location = new System.Drawing.Point(7, 82);
            this.oneHealthPortEnableCB.Name = "oneHealthPortEnableCB";
            this.oneHealthPortEnableCB.Size = new System.Drawing.Size(58, 18);
            this.oneHealthPortEnableCB.TabIndex = 1;
            this.oneHealthPortEnableCB.Text = "Enable";
            this.oneHealthPortEnableCB.UseVisualStyleBackColor = true;
            // 
            // oneHealthPortLogoPB
            // 
            this.oneHealthPortLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.oneHealthPortLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("oneHealthPortLogoPB.Image")));
            this.oneHealthPortLogoPB.Location = new System.Drawing.Point(7, 20);
            this.oneHealthPortLogoPB.Name = "oneHealthPortLogoPB";
            this.oneHealthPortLogoPB.Size = new System.Drawing.Size(290, 54);
            this.oneHealthPortLogoPB.TabIndex = 0;
            this.oneHealthPortLogoPB.TabStop = false;
            // 
            // aoaMoreGB
            // 
            this.aoaMoreGB.Controls.Add(this.muMeasuresLnkLbl);
            this.aoaMoreGB.Controls.Add(this.cqmDocLnkLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreCompanyNameTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreCompanyNameLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreTinTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreTinLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreSaveBtn);
            this.aoaMoreGB.Controls.Add(this.aoaMoreHelpBtn);
            this.aoaMoreGB.Controls.Add(this.aoaMoreNpiTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreNpiLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreEnableCB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreLogoPB);
            this.aoaMoreGB.Enabled = false;
            this.aoaMoreGB.Location = new System.Drawing.Point(3, 245);
            this.aoaMoreGB.Name = "aoaMoreGB";
            this.aoaMoreGB.Size = new System.Drawing.Size(367, 280);
            this.aoaMoreGB.TabIndex = 82;
            this.aoaMoreGB.TabStop = false;
            this.aoaMoreGB.Text = "AOA MORE";
            this.aoaMoreGB.Visible = false;
            // 
            // muMeasuresLnkLbl
            // 
            this.muMeasuresLnkLbl.AutoSize = true;
            this.muMeasuresLnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.muMeasuresLnkLbl.Location = new System.Drawing.Point(6, 120);
            this.muMeasuresLnkLbl.Name = "muMeasuresLnkLbl";
            this.muMeasuresLnkLbl.Size = new System.Drawing.Size(269, 16);
            this.muMeasuresLnkLbl.TabIndex = 83;
            this.muMeasuresLnkLbl.TabStop = true;
            this.muMeasuresLnkLbl.Text = "MU Measures (MIPS/AOA) Documentation";
            this.muMeasuresLnkLbl.Click += new System.EventHandler(this.muMeasuresDocLnkLbl_Click);
            // 
            // cqmDocLnkLbl
            // 
            this.cqmDocLnkLbl.AutoSize = true;
            this.cqmDocLnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cqmDocLnkLbl.Location = new System.Drawing.Point(6, 96);
            this.cqmDocLnkLbl.Name = "cqmDocLnkLbl";
            this.cqmDocLnkLbl.Size = new System.Drawing.Size(215, 16);
            this.cqmDocLnkLbl.TabIndex = 82;
            this.cqmDocLnkLbl.TabStop = true;
            this.cqmDocLnkLbl.Text = "CQM (MIPS/AOA) Documentation";
            this.cqmDocLnkLbl.Click += new System.EventHandler(this.cqmDocLnkLbl_Click);
            // 
            // aoaMoreCompanyNameTB
            // 
            this.aoaMoreCompanyNameTB.Location = new System.Drawing.Point(117, 166);
            this.aoaMoreCompanyNameTB.Name = "aoaMoreCompanyNameTB";
            this.aoaMoreCompanyNameTB.ReadOnly = true;
            this.aoaMoreCompanyNameTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreCompanyNameTB.TabIndex = 81;
            // 
            // aoaMoreCompanyNameLbl
            // 
            this.aoaMoreCompanyNameLbl.AutoSize = true;
            this.aoaMoreCompanyNameLbl.Location = new System.Drawing.Point(26, 169);
            this.aoaMoreCompanyNameLbl.Name = "aoaMoreCompanyNameLbl";
            this.aoaMoreCompanyNameLbl.Size = new System.Drawing.Size(85, 14);
            this.aoaMoreCompanyNameLbl.TabIndex = 80;
            this.aoaMoreCompanyNameLbl.Text = "Company Name:";
            // 
            // aoaMoreTinTB
            // 
            this.aoaMoreTinTB.Location = new System.Drawing.Point(117, 218);
            this.aoaMoreTinTB.Name = "aoaMoreTinTB";
            this.aoaMoreTinTB.ReadOnly = true;
            this.aoaMoreTinTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreTinTB.TabIndex = 79;
            // 
            // aoaMoreTinLbl
            // 
            this.aoaMoreTinLbl.AutoSize = true;
            this.aoaMoreTinLbl.Location = new System.Drawing.Point(86, 221);
            this.aoaMoreTinLbl.Name = "aoaMoreTinLbl";
            this.aoaMoreTinLbl.Size = new System.Drawing.Size(25, 14);
            this.aoaMoreTinLbl.TabIndex = 78;
            this.aoaMoreTinLbl.Text = "TIN:";
            // 
            // aoaMoreSaveBtn
            // 
            this.aoaMoreSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.aoaMoreSaveBtn.ForeColor = System.Drawing.Color.White;
            this.aoaMoreSaveBtn.Location = new System.Drawing.Point(7, 249);
            this.aoaMoreSaveBtn.Name = "aoaMoreSaveBtn";
            this.aoaMoreSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.aoaMoreSaveBtn.TabIndex = 77;
            this.aoaMoreSaveBtn.Text = "Save";
            this.aoaMoreSaveBtn.UseVisualStyleBackColor = false;
            this.aoaMoreSaveBtn.Click += new System.EventHandler(this.aoaMoreSaveBtn_Click);
            // 
            // aoaMoreHelpBtn
            // 
            this.aoaMoreHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.aoaMoreHelpBtn.ForeColor = System.Drawing.Color.White;
            this.aoaMoreHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.aoaMoreHelpBtn.Name = "aoaMoreHelpBtn";
            this.aoaMoreHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.aoaMoreHelpBtn.TabIndex = 76;
            this.aoaMoreHelpBtn.Text = "?";
            this.aoaMoreHelpBtn.UseVisualStyleBackColor = false;
            this.aoaMoreHelpBtn.Click += new System.EventHandler(this.aoaMoreHelpBtn_Click);
            // 
            // aoaMoreNpiTB
            // 
            this.aoaMoreNpiTB.Location = new System.Drawing.Point(117, 192);
            this.aoaMoreNpiTB.Name = "aoaMoreNpiTB";
            this.aoaMoreNpiTB.ReadOnly = true;
            this.aoaMoreNpiTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreNpiTB.TabIndex = 7;
            // 
            // aoaMoreNpiLbl
            // 
            this.aoaMoreNpiLbl.AutoSize = true;
            this.aoaMoreNpiLbl.Location = new System.Drawing.Point(86, 195);
            this.aoaMoreNpiLbl.Name = "aoaMoreNpiLbl";
            this.aoaMoreNpiLbl.Size = new System.Drawing.Size(25, 14);
            this.aoaMoreNpiLbl.TabIndex = 4;
            this.aoaMoreNpiLbl.Text = "NPI:";
            // 
            // aoaMoreEnableCB
            // 
            this.aoaMoreEnableCB.AutoSize = true;
            this.aoaMoreEnableCB.Location = new System.Drawing.Point(7, 145);
            this.aoaMoreEnableCB.Name = "aoaMoreEnableCB";
            this.aoaMoreEnableCB.Size = new System.Drawing.Size(58, 18);
            this.aoaMoreEnableCB.TabIndex = 1;
            this.aoaMoreEnableCB.Text = "Enable";
            this.aoaMoreEnableCB.UseVisualStyleBackColor = true;
            // 
            // aoaMoreLogoPB
            // 
            this.aoaMoreLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.aoaMoreLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("aoaMoreLogoPB.Image")));
            this.aoaMoreLogoPB.Location = new System.Drawing.Point(7, 20);
            this.aoaMoreLogoPB.Name = "aoaMoreLogoPB";
            this.aoaMoreLogoPB.Size = new System.Drawing.Size(261, 66);
            this.aoaMoreLogoPB.TabIndex = 0;
            this.aoaMoreLogoPB.TabStop = false;
            // 
            // hie_page2_tp
            // 
            this.hie_page2_tp.Controls.Add(this.healthCareRegistries_gb);
            this.hie_page2_tp.Location = new System.Drawing.Point(4, 22);
            this.hie_page2_tp.Name = "hie_page2_tp";
            this.hie_page2_tp.Padding = new System.Windows.Forms.Padding(3);
            this.hie_page2_tp.Size = new System.Drawing.Size(862, 576);
            this.hie_page2_tp.TabIndex = 1;
            this.hie_page2_tp.Text = "Page 2";
            this.hie_page2_tp.UseVisualStyleBackColor = true;
            // 
            // healthCareRegistries_gb
            // 
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_fieldMapping_lbl);
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_fieldMapping_dgv);
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_save_btn);
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_help_btn);
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_enable_cb);
            this.healthCareRegistries_gb.Controls.Add(this.healthCareRegistries_pb);
            this.healthCareRegistries_gb.Location = new System.Drawing.Point(3, 3);
            this.healthCareRegistries_gb.Name = "healthCareRegistries_gb";
            this.healthCareRegistries_gb.Size = new System.Drawing.Size(419, 271);
            this.healthCareRegistries_gb.TabIndex = 84;
            this.healthCareRegistries_gb.TabStop = false;
            this.healthCareRegistries_gb.Text = "HealthCare Registries";
            // 
            // healthCareRegistries_fieldMapping_lbl
            // 
            this.healthCareRegistries_fieldMapping_lbl.AutoSize = true;
            this.healthCareRegistries_fieldMapping_lbl.Location = new System.Drawing.Point(6, 112);
            this.healthCareRegistries_fieldMapping_lbl.Name = "healthCareRegistries_fieldMapping_lbl";
            this.healthCareRegistries_fieldMapping_lbl.Size = new System.Drawing.Size(85, 14);
            this.healthCareRegistries_fieldMapping_lbl.TabIndex = 79;
            this.healthCareRegistries_fieldMapping_lbl.Text = "Business Name:";
            // 
            // healthCareRegistries_fieldMapping_dgv
            // 
            this.healthCareRegistries_fieldMapping_dgv.AllowUserToAddRows = false;
            this.healthCareRegistries_fieldMapping_dgv.AllowUserToDeleteRows = false;
            this.healthCareRegistries_fieldMapping_dgv.BackgroundColor = System.Drawing.Color.White;
            this.healthCareRegistries_fieldMapping_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.healthCareRegistries_fieldMapping_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldType,
            this.FieldTypeString,
            this.MappedFID});
            this.healthCareRegistries_fieldMapping_dgv.Location = new System.Drawing.Point(6, 130);
            this.healthCareRegistries_fieldMapping_dgv.Name = "healthCareRegistries_fieldMapping_dgv";
            this.healthCareRegistries_fieldMapping_dgv.RowHeadersVisible = false;
            this.healthCareRegistries_fieldMapping_dgv.Size = new System.Drawing.Size(407, 109);
            this.healthCareRegistries_fieldMapping_dgv.TabIndex = 78;
            // 
            // FieldType
            // 
            this.FieldType.DataPropertyName = "FieldType";
            this.FieldType.HeaderText = "Field Type Value";
            this.FieldType.Name = "FieldType";
            this.FieldType.ReadOnly = true;
            this.FieldType.Visible = false;
            // 
            // FieldTypeString
            // 
            this.FieldTypeString.DataPropertyName = "FieldTypeString";
            this.FieldTypeString.HeaderText = "Field Type";
            this.FieldTypeString.Name = "FieldTypeString";
            this.FieldTypeString.ReadOnly = true;
            this.FieldTypeString.Width = 300;
            // 
            // MappedFID
            // 
            this.MappedFID.DataPropertyName = "MappedFID";
            this.MappedFID.HeaderText = "Mapped FID";
            this.MappedFID.Name = "MappedFID";
            this.MappedFID.Width = 75;
            // 
            // healthCareRegistries_save_btn
            // 
            this.healthCareRegistries_save_btn.BackColor = System.Drawing.Color.Navy;
            this.healthCareRegistries_save_btn.ForeColor = System.Drawing.Color.White;
            this.healthCareRegistries_save_btn.Location = new System.Drawing.Point(6, 243);
            this.healthCareRegistries_save_btn.Name = "healthCareRegistries_save_btn";
            this.healthCareRegistries_save_btn.Size = new System.Drawing.Size(55, 23);
            this.healthCareRegistries_save_btn.TabIndex = 77;
            this.healthCareRegistries_save_btn.Text = "Save";
            this.healthCareRegistries_save_btn.UseVisualStyleBackColor = false;
            this.healthCareRegistries_save_btn.Click += new System.EventHandler(this.healthCareRegistries_save_btn_Click);
            // 
            // healthCareRegistries_help_btn
            // 
            this.healthCareRegistries_help_btn.BackColor = System.Drawing.Color.Navy;
            this.healthCareRegistries_help_btn.ForeColor = System.Drawing.Color.White;
            this.healthCareRegistries_help_btn.Location = new System.Drawing.Point(396, 10);
            this.healthCareRegistries_help_btn.Name = "healthCareRegistries_help_btn";
            this.healthCareRegistries_help_btn.Size = new System.Drawing.Size(20, 23);
            this.healthCareRegistries_help_btn.TabIndex = 76;
            this.healthCareRegistries_help_btn.Text = "?";
            this.healthCareRegistries_help_btn.UseVisualStyleBackColor = false;
            this.healthCareRegistries_help_btn.Click += new System.EventHandler(this.healthCareRegistries_help_btn_Click);
            // 
            // healthCareRegistries_enable_cb
            // 
            this.healthCareRegistries_enable_cb.AutoSize = true;
            this.healthCareRegistries_enable_cb.Location = new System.Drawing.Point(7, 90);
            this.healthCareRegistries_enable_cb.Name = "healthCareRegistries_enable_cb";
            this.healthCareRegistries_enable_cb.Size = new System.Drawing.Size(58, 18);
            this.healthCareRegistries_enable_cb.TabIndex = 1;
            this.healthCareRegistries_enable_cb.Text = "Enable";
            this.healthCareRegistries_enable_cb.UseVisualStyleBackColor = true;
            // 
            // healthCareRegistries_pb
            // 
            this.healthCareRegistries_pb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.healthCareRegistries_pb.Image = ((System.Drawing.Image)(resources.GetObject("healthCareRegistries_pb.Image")));
            this.healthCareRegistries_pb.Location = new System.Drawing.Point(7, 20);
            this.healthCareRegistries_pb.Name = "healthCareRegistries_pb";
            this.healthCareRegistries_pb.Size = new System.Drawing.Size(237, 66);
            this.healthCareRegistries_pb.TabIndex = 0;
            this.healthCareRegistries_pb.TabStop = false;
            //
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.label102);
            this.tabPage7.Controls.Add(this.useCodeSafeDeactive);
            this.tabPage7.Controls.Add(this.useCodeSafeActive);
            this.tabPage7.Controls.Add(this.label64);
            this.tabPage7.Controls.Add(this.button36);
            this.tabPage7.Controls.Add(this.panel2);
            this.tabPage7.Controls.Add(this.comboBox2);
            this.tabPage7.Controls.Add(this.label98);
            this.tabPage7.Controls.Add(this.button27);
            this.tabPage7.Controls.Add(this.groupBox11);
            this.tabPage7.Controls.Add(this.groupBox8);
            this.tabPage7.Controls.Add(this.groupBox7);
            this.tabPage7.Controls.Add(this.label19);
            this.tabPage7.Controls.Add(this.csUserKey);
            this.tabPage7.Controls.Add(this.label65);
            this.tabPage7.Controls.Add(pictureBox11);
            this.tabPage7.Location = new System.Drawing.Point(4, 25);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(876, 608);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "CodeSAFE";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(569, 22);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(202, 14);
            this.label102.TabIndex = 185;
            this.label102.Text = "Use CodeSAFE within Medical Records?";
            // 
            // useCodeSafeDeactive
            // 
            this.useCodeSafeDeactive.AutoSize = true;
            this.useCodeSafeDeactive.Checked = true;
            this.useCodeSafeDeactive.Location = new System.Drawing.Point(647, 39);
            this.useCodeSafeDeactive.Name = "useCodeSafeDeactive";
            this.useCodeSafeDeactive.Size = new System.Drawing.Size(38, 18);
            this.useCodeSafeDeactive.TabIndex = 184;
            this.useCodeSafeDeactive.TabStop = true;
            this.useCodeSafeDeactive.Text = "No";
            this.useCodeSafeDeactive.UseVisualStyleBackColor = true;
            // 
            // useCodeSafeActive
            // 
            this.useCodeSafeActive.AutoSize = true;
            this.useCodeSafeActive.Location = new System.Drawing.Point(588, 39);
            this.useCodeSafeActive.Name = "useCodeSafeActive";
            this.useCodeSafeActive.Size = new System.Drawing.Size(44, 18);
            this.useCodeSafeActive.TabIndex = 183;
            this.useCodeSafeActive.Text = "Yes";
            this.useCodeSafeActive.UseVisualStyleBackColor = true;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(29, 576);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(130, 14);
            this.label64.TabIndex = 181;
            this.label64.Text = "Powered By CodeSAFE®";
            // 
            // button36
            // 
            this.button36.Location = new System.Drawing.Point(543, 170);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(99, 23);
            this.button36.TabIndex = 179;
            this.button36.Text = "Search";
            this.button36.UseVisualStyleBackColor = true;
            this.button36.Click += new System.EventHandler(this.button36_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button26);
            this.panel2.Controls.Add(this.csRegistryName);
            this.panel2.Controls.Add(this.label101);
            this.panel2.Controls.Add(this.button35);
            this.panel2.Controls.Add(this.groupBox12);
            this.panel2.Controls.Add(this.button28);
            this.panel2.Controls.Add(this.button34);
            this.panel2.Controls.Add(this.button30);
            this.panel2.Controls.Add(this.button33);
            this.panel2.Controls.Add(this.button31);
            this.panel2.Controls.Add(this.button32);
            this.panel2.Location = new System.Drawing.Point(420, 214);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(362, 363);
            this.panel2.TabIndex = 178;
            this.panel2.Visible = false;
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(19, 17);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(99, 23);
            this.button26.TabIndex = 0;
            this.button26.Text = "Activate";
            this.button26.UseVisualStyleBackColor = true;
            this.button26.Click += new System.EventHandler(this.button26_Click_1);
            // 
            // csRegistryName
            // 
            this.csRegistryName.Location = new System.Drawing.Point(19, 92);
            this.csRegistryName.Name = "csRegistryName";
            this.csRegistryName.ReadOnly = true;
            this.csRegistryName.Size = new System.Drawing.Size(203, 20);
            this.csRegistryName.TabIndex = 3;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(16, 72);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(77, 14);
            this.label101.TabIndex = 2;
            this.label101.Text = "Registry Name";
            // 
            // button35
            // 
            this.button35.Location = new System.Drawing.Point(19, 225);
            this.button35.Name = "button35";
            this.button35.Size = new System.Drawing.Size(99, 23);
            this.button35.TabIndex = 8;
            this.button35.Text = "Lookup ICD10";
            this.button35.UseVisualStyleBackColor = true;
            this.button35.Click += new System.EventHandler(this.button35_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.csUsername);
            this.groupBox12.Controls.Add(this.label99);
            this.groupBox12.Controls.Add(this.label100);
            this.groupBox12.Controls.Add(this.csPassword);
            this.groupBox12.Location = new System.Drawing.Point(19, 280);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(306, 73);
            this.groupBox12.TabIndex = 10;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Website Login";
            this.groupBox12.Visible = false;
            // 
            // csUsername
            // 
            this.csUsername.Location = new System.Drawing.Point(68, 19);
            this.csUsername.Name = "csUsername";
            this.csUsername.Size = new System.Drawing.Size(216, 20);
            this.csUsername.TabIndex = 0;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(10, 48);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(57, 14);
            this.label99.TabIndex = 5;
            this.label99.Text = "Password";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(10, 22);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(56, 14);
            this.label100.TabIndex = 3;
            this.label100.Text = "Username";
            // 
            // csPassword
            // 
            this.csPassword.Location = new System.Drawing.Point(68, 45);
            this.csPassword.Name = "csPassword";
            this.csPassword.Size = new System.Drawing.Size(216, 20);
            this.csPassword.TabIndex = 1;
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(19, 249);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(99, 23);
            this.button28.TabIndex = 9;
            this.button28.Text = "Update Carriers";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // button34
            // 
            this.button34.Location = new System.Drawing.Point(19, 198);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(99, 23);
            this.button34.TabIndex = 7;
            this.button34.Text = "ICD10s for CPT";
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(19, 46);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(99, 23);
            this.button30.TabIndex = 1;
            this.button30.Text = "Deactivate";
            this.button30.UseVisualStyleBackColor = true;
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(19, 173);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(99, 23);
            this.button33.TabIndex = 6;
            this.button33.Text = "Lookup CPTs";
            this.button33.UseVisualStyleBackColor = true;
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(19, 118);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(99, 23);
            this.button31.TabIndex = 4;
            this.button31.Text = "CPTS for ICD10";
            this.button31.UseVisualStyleBackColor = true;
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(19, 147);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(99, 23);
            this.button32.TabIndex = 5;
            this.button32.Text = "Docs for CPTs";
            this.button32.UseVisualStyleBackColor = true;
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(374, 15);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(168, 22);
            this.comboBox2.TabIndex = 167;
            this.comboBox2.Visible = false;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(317, 18);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(51, 14);
            this.label98.TabIndex = 168;
            this.label98.Text = "Location:";
            this.label98.Visible = false;
            // 
            // button27
            // 
            this.button27.Enabled = false;
            this.button27.Location = new System.Drawing.Point(420, 170);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(99, 23);
            this.button27.TabIndex = 164;
            this.button27.Text = "Update Profile";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.csOfficeFax);
            this.groupBox11.Controls.Add(this.label97);
            this.groupBox11.Controls.Add(this.csOfficeZip4);
            this.groupBox11.Controls.Add(this.btnCsOffice);
            this.groupBox11.Controls.Add(this.csOfficeZip);
            this.groupBox11.Controls.Add(this.csOfficeName);
            this.groupBox11.Controls.Add(this.csOfficePhone);
            this.groupBox11.Controls.Add(this.csOfficeState);
            this.groupBox11.Controls.Add(this.csOfficeCity);
            this.groupBox11.Controls.Add(this.csOfficeAddress);
            this.groupBox11.Controls.Add(this.label96);
            this.groupBox11.Controls.Add(this.label95);
            this.groupBox11.Controls.Add(this.label94);
            this.groupBox11.Controls.Add(this.label92);
            this.groupBox11.Controls.Add(this.label93);
            this.groupBox11.Controls.Add(this.label91);
            this.groupBox11.Location = new System.Drawing.Point(24, 361);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(370, 231);
            this.groupBox11.TabIndex = 162;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Office Information";
            // 
            // csOfficeFax
            // 
            this.csOfficeFax.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeFax.HidePromptOnLeave = true;
            this.csOfficeFax.Location = new System.Drawing.Point(68, 188);
            this.csOfficeFax.Mask = "(999) 000-0000";
            this.csOfficeFax.Name = "csOfficeFax";
            this.csOfficeFax.Size = new System.Drawing.Size(279, 22);
            this.csOfficeFax.TabIndex = 8;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(15, 193);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(25, 14);
            this.label97.TabIndex = 165;
            this.label97.Text = "Fax";
            // 
            // csOfficeZip4
            // 
            this.csOfficeZip4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeZip4.Location = new System.Drawing.Point(248, 128);
            this.csOfficeZip4.Name = "csOfficeZip4";
            this.csOfficeZip4.Size = new System.Drawing.Size(99, 22);
            this.csOfficeZip4.TabIndex = 5;
            // 
            // btnCsOffice
            // 
            this.btnCsOffice.Location = new System.Drawing.Point(13, 19);
            this.btnCsOffice.Name = "btnCsOffice";
            this.btnCsOffice.Size = new System.Drawing.Size(133, 23);
            this.btnCsOffice.TabIndex = 150;
            this.btnCsOffice.Text = "Import From Company";
            this.btnCsOffice.UseVisualStyleBackColor = true;
            this.btnCsOffice.Click += new System.EventHandler(this.btnCsOffice_Click);
            // 
            // csOfficeZip
            // 
            this.csOfficeZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeZip.Location = new System.Drawing.Point(130, 129);
            this.csOfficeZip.Name = "csOfficeZip";
            this.csOfficeZip.Size = new System.Drawing.Size(99, 22);
            this.csOfficeZip.TabIndex = 4;
            // 
            // csOfficeName
            // 
            this.csOfficeName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeName.Location = new System.Drawing.Point(68, 48);
            this.csOfficeName.MaxLength = 20;
            this.csOfficeName.Name = "csOfficeName";
            this.csOfficeName.Size = new System.Drawing.Size(279, 22);
            this.csOfficeName.TabIndex = 0;
            // 
            // csOfficePhone
            // 
            this.csOfficePhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficePhone.HidePromptOnLeave = true;
            this.csOfficePhone.Location = new System.Drawing.Point(68, 159);
            this.csOfficePhone.Mask = "(999) 000-0000";
            this.csOfficePhone.Name = "csOfficePhone";
            this.csOfficePhone.Size = new System.Drawing.Size(279, 22);
            this.csOfficePhone.TabIndex = 7;
            // 
            // csOfficeState
            // 
            this.csOfficeState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeState.Location = new System.Drawing.Point(68, 129);
            this.csOfficeState.Name = "csOfficeState";
            this.csOfficeState.Size = new System.Drawing.Size(56, 24);
            this.csOfficeState.TabIndex = 3;
            // 
            // csOfficeCity
            // 
            this.csOfficeCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeCity.Location = new System.Drawing.Point(68, 99);
            this.csOfficeCity.Name = "csOfficeCity";
            this.csOfficeCity.Size = new System.Drawing.Size(279, 24);
            this.csOfficeCity.TabIndex = 2;
            // 
            // csOfficeAddress
            // 
            this.csOfficeAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeAddress.Location = new System.Drawing.Point(68, 71);
            this.csOfficeAddress.Name = "csOfficeAddress";
            this.csOfficeAddress.Size = new System.Drawing.Size(279, 22);
            this.csOfficeAddress.TabIndex = 1;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(13, 53);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(34, 14);
            this.label96.TabIndex = 160;
            this.label96.Text = "Name";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(14, 164);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(37, 14);
            this.label95.TabIndex = 161;
            this.label95.Text = "Phone";
            // 
            // label94
            // 
            this.label94.Location = new System.Drawing.Point(13, 134);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(64, 16);
            this.label94.TabIndex = 159;
            this.label94.Text = "State/Zip";
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(13, 76);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(49, 14);
            this.label92.TabIndex = 157;
            this.label92.Text = "Address";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(13, 104);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(25, 14);
            this.label93.TabIndex = 158;
            this.label93.Text = "City";
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(233, 134);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(11, 14);
            this.label91.TabIndex = 6;
            this.label91.Text = "-";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.csNPI);
            this.groupBox8.Controls.Add(this.label122);
            this.groupBox8.Controls.Add(this.csDrSpecialty);
            this.groupBox8.Controls.Add(this.label90);
            this.groupBox8.Controls.Add(this.button29);
            this.groupBox8.Controls.Add(this.label89);
            this.groupBox8.Controls.Add(this.csDrDegree);
            this.groupBox8.Controls.Add(this.label83);
            this.groupBox8.Controls.Add(this.csDrEmail);
            this.groupBox8.Controls.Add(this.csDrFirstName);
            this.groupBox8.Controls.Add(this.label84);
            this.groupBox8.Controls.Add(this.label85);
            this.groupBox8.Controls.Add(this.csDrLastName);
            this.groupBox8.Location = new System.Drawing.Point(24, 156);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(370, 199);
            this.groupBox8.TabIndex = 8;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Doctor Info";
            // 
            // csNPI
            // 
            this.csNPI.Location = new System.Drawing.Point(68, 176);
            this.csNPI.Name = "csNPI";
            this.csNPI.Size = new System.Drawing.Size(216, 20);
            this.csNPI.TabIndex = 5;
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(6, 179);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(22, 14);
            this.label122.TabIndex = 168;
            this.label122.Text = "NPI";
            // 
            // csDrSpecialty
            // 
            this.csDrSpecialty.Location = new System.Drawing.Point(68, 151);
            this.csDrSpecialty.Name = "csDrSpecialty";
            this.csDrSpecialty.Size = new System.Drawing.Size(216, 20);
            this.csDrSpecialty.TabIndex = 4;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(5, 154);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(51, 14);
            this.label90.TabIndex = 10;
            this.label90.Text = "Specialty";
            // 
            // button29
            // 
            this.button29.Location = new System.Drawing.Point(13, 17);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(154, 23);
            this.button29.TabIndex = 166;
            this.button29.Text = "Info Same As Account";
            this.button29.UseVisualStyleBackColor = true;
            this.button29.Click += new System.EventHandler(this.button29_Click);
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(6, 127);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(42, 14);
            this.label89.TabIndex = 9;
            this.label89.Text = "Degree";
            // 
            // csDrDegree
            // 
            this.csDrDegree.Location = new System.Drawing.Point(68, 124);
            this.csDrDegree.Name = "csDrDegree";
            this.csDrDegree.Size = new System.Drawing.Size(216, 20);
            this.csDrDegree.TabIndex = 3;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(6, 101);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(31, 14);
            this.label83.TabIndex = 7;
            this.label83.Text = "Email";
            // 
            // csDrEmail
            // 
            this.csDrEmail.Location = new System.Drawing.Point(68, 98);
            this.csDrEmail.Name = "csDrEmail";
            this.csDrEmail.Size = new System.Drawing.Size(216, 20);
            this.csDrEmail.TabIndex = 2;
            // 
            // csDrFirstName
            // 
            this.csDrFirstName.Location = new System.Drawing.Point(68, 46);
            this.csDrFirstName.Name = "csDrFirstName";
            this.csDrFirstName.Size = new System.Drawing.Size(216, 20);
            this.csDrFirstName.TabIndex = 0;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(6, 75);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(58, 14);
            this.label84.TabIndex = 5;
            this.label84.Text = "Last Name";
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(6, 49);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(58, 14);
            this.label85.TabIndex = 3;
            this.label85.Text = "First Name";
            // 
            // csDrLastName
            // 
            this.csDrLastName.Location = new System.Drawing.Point(68, 72);
            this.csDrLastName.Name = "csDrLastName";
            this.csDrLastName.Size = new System.Drawing.Size(216, 20);
            this.csDrLastName.TabIndex = 1;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label82);
            this.groupBox7.Controls.Add(this.csEmail);
            this.groupBox7.Controls.Add(this.csFirstName);
            this.groupBox7.Controls.Add(this.label81);
            this.groupBox7.Controls.Add(this.label80);
            this.groupBox7.Controls.Add(this.csLastName);
            this.groupBox7.Location = new System.Drawing.Point(24, 53);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(370, 97);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Account Info";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(5, 74);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(31, 14);
            this.label82.TabIndex = 7;
            this.label82.Text = "Email";
            // 
            // csEmail
            // 
            this.csEmail.Location = new System.Drawing.Point(68, 71);
            this.csEmail.Name = "csEmail";
            this.csEmail.Size = new System.Drawing.Size(216, 20);
            this.csEmail.TabIndex = 2;
            // 
            // csFirstName
            // 
            this.csFirstName.Location = new System.Drawing.Point(68, 19);
            this.csFirstName.Name = "csFirstName";
            this.csFirstName.Size = new System.Drawing.Size(216, 20);
            this.csFirstName.TabIndex = 0;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(5, 48);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(58, 14);
            this.label81.TabIndex = 5;
            this.label81.Text = "Last Name";
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(5, 22);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(58, 14);
            this.label80.TabIndex = 3;
            this.label80.Text = "First Name";
            // 
            // csLastName
            // 
            this.csLastName.Location = new System.Drawing.Point(68, 45);
            this.csLastName.Name = "csLastName";
            this.csLastName.Size = new System.Drawing.Size(216, 20);
            this.csLastName.TabIndex = 1;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(21, 19);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(52, 14);
            this.label19.TabIndex = 1;
            this.label19.Text = "User Key";
            // 
            // csUserKey
            // 
            this.csUserKey.Location = new System.Drawing.Point(79, 16);
            this.csUserKey.Name = "csUserKey";
            this.csUserKey.ReadOnly = true;
        }
    }
}
