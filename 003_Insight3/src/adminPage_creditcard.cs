/*
 * Loads one XML settings string from the admin INI store (type CreditCardInfo) into the
 * payment-processor controls, keeps it in the xml field as the page is edited, and writes it back
 * when save() is called. The constructor reads each key into a checkbox or text box, and setting
 * those values fires the CheckedChanged handlers that enable or show the dependent controls. The
 * Worldpay credentials and headers can be stored per location: redrawWorldPay reads and
 * saveWorldPay writes keys with a "_<locid>" suffix, and abbLoc_SelectedIndexChanged saves the
 * location being left before loading the new one. The two "Run" buttons send a zero-amount
 * PaymentInfo to a processor wrapper, whose PaymentReturned event lands in p_PaymentReturned for
 * printing or saving a receipt. A separate button runs a portal download on a BackgroundWorker and
 * shows its progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Callaren;

namespace Insight3
    {
    /// <summary>
    /// Admin settings page for card processing; it is savable, so the host calls save() to persist
    /// the edited XML.
    /// </summary>
    public class adminPage_creditcard:AdminUserControl
        {
        /// <summary>
        /// Host admin object that supplies INI storage, locations, employees, printer settings and
        /// the bean used for portal uploads.
        /// </summary>
        public NORMETOAdmin admin;
        /// <summary>
        /// Working copy of the CreditCardInfo XML. Every updateXML call returns a new string that
        /// is assigned back here, and nothing reaches storage until save() calls writeINIData.
        /// </summary>
        string xml;
        /// <summary>
        /// Handed from p_PaymentReturned to pd_PrintPage, because the PrintPage handler receives
        /// only PrintPageEventArgs and must read the font and text from fields.
        /// </summary>
        private System.Drawing.Font printFont;
        private string printData;
        /// <summary>
        /// Stays false while the constructor fills the controls, so that saveWorldPay writes
        /// nothing from half-loaded boxes; it is set true only after loading ends.
        /// </summary>
        private bool loaded = false;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox USAePay_checkBoxEnable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox USAePay_textBoxSourceKey;
        private System.Windows.Forms.TextBox USAePay_textBoxPIN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label USAePay_infolabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tpXpressLink;
        private System.Windows.Forms.Label XpressLink_infolabel;
        private System.Windows.Forms.CheckBox XpressLink_checkBoxEnable;
        private System.Windows.Forms.Button XpressLink_setup_btn;
        private System.Windows.Forms.CheckBox cBoxXcharge_overide;
        private System.Windows.Forms.TextBox textBoxXch_pass;
        private System.Windows.Forms.TextBox textBoxXch_user;
        private System.Windows.Forms.Label labelXch_pass;
        private System.Windows.Forms.Label labelXch_user;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tsys_pin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox tsys_enable;
        private System.Windows.Forms.CheckBox tsys_doNotAllowTokens;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox tsys_Portal;
        private System.Windows.Forms.GroupBox groupBoxPP;
        private System.Windows.Forms.Label labelHostPwd;
        private System.Windows.Forms.TextBox textBoxHostPwd;
        private System.Windows.Forms.Label labelHostID;
        private System.Windows.Forms.TextBox textBoxHostid;
        private System.Windows.Forms.Label labelDomainKey;
        private System.Windows.Forms.TextBox textBoxDomainKey;
        private System.Windows.Forms.Label labelMerchantid;
        private System.Windows.Forms.TextBox textBoxMerchantid;
        private System.Windows.Forms.Button buttonPortalUpload;
        private System.Windows.Forms.CheckBox signatureChk;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tsys_header3;
        private System.Windows.Forms.TextBox tsys_header2;
        private System.Windows.Forms.TextBox tsys_header1;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.TextBox textBoxDevice;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox worldpay_accept;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox worldpay_token;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox worldpay_id;
        private System.Windows.Forms.TextBox worldpay_header3;
        private System.Windows.Forms.TextBox worldpay_header2;
        private System.Windows.Forms.TextBox worldpay_header1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox worldpay_enable;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBoxWPOnline;
        private System.Windows.Forms.CheckBox checkBoxWPPortal;
        private System.Windows.Forms.Button buttonWPUpload;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxWPPPAcceptID;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxWPPPToken;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxWPPPAcctID;
        private System.Windows.Forms.Button buttonDownPP;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label15;
        private NORMETOCheckBox chkEnableLocations;
        private System.Windows.Forms.ComboBox abbLoc;
        private System.Windows.Forms.Label label53;
        /// <summary>
        /// This tab is removed from tabControl1 in the constructor, but its controls still load and
        /// save the USAePay keys.
        /// </summary>
        private System.Windows.Forms.TabPage tpUSAePay;

        /// <summary>
        /// Order matters here: InitializeComponent must create the controls before the stored
        /// values are assigned, and loaded is set only at the end, so any Worldpay save triggered
        /// during loading is skipped.
        /// </summary>
        public adminPage_creditcard(NORMETOAdmin _admin)
            {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            admin = _admin;
            this.SuspendLayout();
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            savable = true;


            //////////////// Get DB stored settings
            xml = admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            USAePay_textBoxSourceKey.Text = CNIcomponent.getStrFromXML(xml,"USAePay_SourceKey");
            USAePay_textBoxPIN.Text = CNIcomponent.getStrFromXML(xml,"USAePay_PIN");
            // Setting Checked to true raises checkBoxEnable_CheckedChanged, which enables the key
            // and PIN boxes. A stored false leaves them disabled as the designer made them.
            USAePay_checkBoxEnable.Checked = CNIcomponent.getBoolFromXML(xml,"USAePay_Enabled");
            XpressLink_checkBoxEnable.Checked = CNIcomponent.getBoolFromXML(xml,"XpressLink_Enabled");
            cBoxXcharge_overide.Checked = CNIcomponent.getBoolFromXML(xml,"XpressLink_O");
            textBoxXch_pass.Text = CNIcomponent.getStrFromXML(xml,"XpressLink_P");
            textBoxXch_user.Text = CNIcomponent.getStrFromXML(xml,"XpressLink_U");
            tsys_enable.Checked = CNIcomponent.getBoolFromXML(xml,"Tsys_Enabled");
            tsys_doNotAllowTokens.Checked = CNIcomponent.getBoolFromXML(xml,"tsys_doNotAllowTokens");
            tsys_Portal.Checked = CNIcomponent.getBoolFromXML(xml,"Tsys_P");
            textBoxMerchantid.Text = CNIcomponent.getStrFromXML(xml,"Tsys_P_Merchantid");
            textBoxDomainKey.Text = CNIcomponent.getStrFromXML(xml,"Tsys_P_Key");
            textBoxHostid.Text = CNIcomponent.getStrFromXML(xml,"Tsys_P_Hostid");
            textBoxHostPwd.Text = CNIcomponent.getStrFromXML(xml,"Tsys_P_Password");
            textBoxDevice.Text = CNIcomponent.getStrFromXML(xml,"Tsys_P_Deviceid");
            signatureChk.Checked = CNIcomponent.getBoolFromXML(xml,"Tsys_reqSig");
            tsys_header1.Text = CNIcomponent.getStrFromXML(xml,"Tsys_head1");
            tsys_header2.Text = CNIcomponent.getStrFromXML(xml,"Tsys_head2");
            tsys_header3.Text = CNIcomponent.getStrFromXML(xml,"Tsys_head3");
            // In the multi-location branch redrawWorldPay is not called here; the Worldpay boxes
            // are filled when abbLoc raises SelectedIndexChanged. Otherwise redrawWorldPay runs
            // now, and with no location selected it uses location 1 and the unsuffixed keys.
            if(admin.multiLocation)
                {
                chkEnableLocations.Visible = true;
                // Checking this box shows the location combo and its labels through
                // chkEnableLocations_CheckedChanged.
                chkEnableLocations.Checked = CNIcomponent.getBoolFromXML(xml,"Wpay_useLocs");
                admin.setLocs(abbLoc,false,false,-1,false,null);
                }
            else
                redrawWorldPay();

            // The USAePay tab is always removed, whatever the stored settings say.
            tabControl1.TabPages.Remove(tpUSAePay);
            // The XCharge tab is kept only when the CREDIT_CARD_PROCESSING ini setting is true.
            if(!IniSettings.GetIniValue<bool>(IniSettings.Settings.CREDIT_CARD_PROCESSING))
                tabControl1.TabPages.Remove(tpXpressLink);

            this.ResumeLayout(false);
            // From here on, saveWorldPay is allowed to write.
            loaded = true;
            this.Show();



            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
            }

        /// <summary>
        /// Designer layout. Many controls start disabled or hidden (groupBoxPP, the tsys header
        /// boxes, the XCharge user and password) and are revealed only by the CheckedChanged
        /// handlers.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_creditcard));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBoxPP = new System.Windows.Forms.GroupBox();
            this.labelDevice = new System.Windows.Forms.Label();
            this.textBoxDevice = new System.Windows.Forms.TextBox();
            this.buttonPortalUpload = new System.Windows.Forms.Button();
            this.labelHostPwd = new System.Windows.Forms.Label();
            this.textBoxHostPwd = new System.Windows.Forms.TextBox();
            this.labelHostID = new System.Windows.Forms.Label();
            this.textBoxHostid = new System.Windows.Forms.TextBox();
            this.labelDomainKey = new System.Windows.Forms.Label();
            this.textBoxDomainKey = new System.Windows.Forms.TextBox();
            this.labelMerchantid = new System.Windows.Forms.Label();
            this.textBoxMerchantid = new System.Windows.Forms.TextBox();
            this.tsys_header3 = new System.Windows.Forms.TextBox();
            this.tsys_header2 = new System.Windows.Forms.TextBox();
            this.tsys_header1 = new System.Windows.Forms.TextBox();
            this.signatureChk = new System.Windows.Forms.CheckBox();
            this.tsys_Portal = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tsys_doNotAllowTokens = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tsys_pin = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tsys_enable = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.chkEnableLocations = new NORMETOCheckBox();
            this.abbLoc = new System.Windows.Forms.ComboBox();
            this.label53 = new System.Windows.Forms.Label();
            this.groupBoxWPOnline = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxWPPPAcceptID = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxWPPPToken = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxWPPPAcctID = new System.Windows.Forms.TextBox();
            this.buttonWPUpload = new System.Windows.Forms.Button();
            this.checkBoxWPPortal = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.worldpay_accept = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.worldpay_token = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.worldpay_id = new System.Windows.Forms.TextBox();
            this.worldpay_header3 = new System.Windows.Forms.TextBox();
            this.worldpay_header2 = new System.Windows.Forms.TextBox();
            this.worldpay_header1 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.worldpay_enable = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tpXpressLink = new System.Windows.Forms.TabPage();
            this.labelXch_pass = new System.Windows.Forms.Label();
            this.labelXch_user = new System.Windows.Forms.Label();
            this.textBoxXch_pass = new System.Windows.Forms.TextBox();
            this.textBoxXch_user = new System.Windows.Forms.TextBox();
            this.XpressLink_setup_btn = new System.Windows.Forms.Button();
            this.XpressLink_infolabel = new System.Windows.Forms.Label();
            this.XpressLink_checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.cBoxXcharge_overide = new System.Windows.Forms.CheckBox();
            this.tpUSAePay = new System.Windows.Forms.TabPage();
            this.USAePay_infolabel = new System.Windows.Forms.Label();
            this.USAePay_textBoxPIN = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.USAePay_textBoxSourceKey = new System.Windows.Forms.TextBox();
            this.USAePay_checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonDownPP = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBoxPP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBoxWPOnline.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tpXpressLink.SuspendLayout();
            this.tpUSAePay.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tpXpressLink);
            this.tabControl1.Controls.Add(this.tpUSAePay);
            this.tabControl1.Location = new System.Drawing.Point(12,72);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(843,492);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBoxPP);
            this.tabPage1.Controls.Add(this.tsys_header3);
            this.tabPage1.Controls.Add(this.tsys_header2);
            this.tabPage1.Controls.Add(this.tsys_header1);
            this.tabPage1.Controls.Add(this.signatureChk);
            this.tabPage1.Controls.Add(this.tsys_Portal);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.tsys_doNotAllowTokens);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.tsys_pin);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.tsys_enable);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Location = new System.Drawing.Point(4,25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(835,463);
            this.tabPage1.TabIndex = 6;
            this.tabPage1.Text = "TSYS";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBoxPP
            // 
            this.groupBoxPP.Controls.Add(this.labelDevice);
            this.groupBoxPP.Controls.Add(this.textBoxDevice);
            this.groupBoxPP.Controls.Add(this.buttonPortalUpload);
            this.groupBoxPP.Controls.Add(this.labelHostPwd);
            this.groupBoxPP.Controls.Add(this.textBoxHostPwd);
            this.groupBoxPP.Controls.Add(this.labelHostID);
            this.groupBoxPP.Controls.Add(this.textBoxHostid);
            this.groupBoxPP.Controls.Add(this.labelDomainKey);
            this.groupBoxPP.Controls.Add(this.textBoxDomainKey);
            this.groupBoxPP.Controls.Add(this.labelMerchantid);
            this.groupBoxPP.Controls.Add(this.textBoxMerchantid);
            this.groupBoxPP.Location = new System.Drawing.Point(433,86);
            this.groupBoxPP.Name = "groupBoxPP";
            this.groupBoxPP.Size = new System.Drawing.Size(379,250);
            this.groupBoxPP.TabIndex = 18;
            this.groupBoxPP.TabStop = false;
            this.groupBoxPP.Text = "Portal Payment Merchant Info";
            this.groupBoxPP.Visible = false;
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point(53,167);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size(75,16);
            this.labelDevice.TabIndex = 10;
            this.labelDevice.Text = "Device ID";
            // 
            // textBoxDevice
            // 
            this.textBoxDevice.Location = new System.Drawing.Point(141,164);
            this.textBoxDevice.Name = "textBoxDevice";
            this.textBoxDevice.Size = new System.Drawing.Size(226,23);
            this.textBoxDevice.TabIndex = 5;
            // 
            // buttonPortalUpload
            // 
            this.buttonPortalUpload.Location = new System.Drawing.Point(255,207);
            this.buttonPortalUpload.Name = "buttonPortalUpload";
            this.buttonPortalUpload.Size = new System.Drawing.Size(112,37);
            this.buttonPortalUpload.TabIndex = 8;
            this.buttonPortalUpload.Text = "Upload";
            this.buttonPortalUpload.UseVisualStyleBackColor = true;
            this.buttonPortalUpload.Click += new System.EventHandler(this.buttonPortalUpload_Click);
            // 
            // labelHostPwd
            // 
            this.labelHostPwd.AutoSize = true;
            this.labelHostPwd.Location = new System.Drawing.Point(6,101);
            this.labelHostPwd.Name = "labelHostPwd";
            this.labelHostPwd.Size = new System.Drawing.Size(112,16);
            this.labelHostPwd.TabIndex = 7;
            this.labelHostPwd.Text = "Host Password";
            // 
            // textBoxHostPwd
            // 
            this.textBoxHostPwd.Location = new System.Drawing.Point(141,98);
            this.textBoxHostPwd.Name = "textBoxHostPwd";
            this.textBoxHostPwd.Size = new System.Drawing.Size(226,23);
            this.textBoxHostPwd.TabIndex = 3;
            // 
            // labelHostID
            // 
            this.labelHostID.AutoSize = true;
            this.labelHostID.Location = new System.Drawing.Point(68,134);
            this.labelHostID.Name = "labelHostID";
            this.labelHostID.Size = new System.Drawing.Size(58,16);
            this.labelHostID.TabIndex = 5;
            this.labelHostID.Text = "Host ID";
            // 
            // textBoxHostid
            // 
            this.textBoxHostid.Location = new System.Drawing.Point(141,131);
            this.textBoxHostid.Name = "textBoxHostid";
            this.textBoxHostid.Size = new System.Drawing.Size(226,23);
            this.textBoxHostid.TabIndex = 4;
            // 
            // labelDomainKey
            // 
            this.labelDomainKey.AutoSize = true;
            this.labelDomainKey.Location = new System.Drawing.Point(32,68);
            this.labelDomainKey.Name = "labelDomainKey";
            this.labelDomainKey.Size = new System.Drawing.Size(90,16);
            this.labelDomainKey.TabIndex = 3;
            this.labelDomainKey.Text = "Domain Key";
            // 
            // textBoxDomainKey
            // 
            this.textBoxDomainKey.Enabled = false;
            this.textBoxDomainKey.Location = new System.Drawing.Point(141,65);
            this.textBoxDomainKey.Name = "textBoxDomainKey";
            this.textBoxDomainKey.Size = new System.Drawing.Size(226,23);
            this.textBoxDomainKey.TabIndex = 2;
            // 
            // labelMerchantid
            // 
            this.labelMerchantid.AutoSize = true;
            this.labelMerchantid.Location = new System.Drawing.Point(32,35);
            this.labelMerchantid.Name = "labelMerchantid";
            this.labelMerchantid.Size = new System.Drawing.Size(93,16);
            this.labelMerchantid.TabIndex = 1;
            this.labelMerchantid.Text = "Merchant ID";
            // 
            // textBoxMerchantid
            // 
            this.textBoxMerchantid.Location = new System.Drawing.Point(141,32);
            this.textBoxMerchantid.Name = "textBoxMerchantid";
            this.textBoxMerchantid.Size = new System.Drawing.Size(226,23);
            this.textBoxMerchantid.TabIndex = 0;
            // 
            // tsys_header3
            // 
            this.tsys_header3.Enabled = false;
            this.tsys_header3.Location = new System.Drawing.Point(486,427);
            this.tsys_header3.MaxLength = 32;
            this.tsys_header3.Name = "tsys_header3";
            this.tsys_header3.Size = new System.Drawing.Size(301,23);
            this.tsys_header3.TabIndex = 21;
            // 
            // tsys_header2
            // 
            this.tsys_header2.Enabled = false;
            this.tsys_header2.Location = new System.Drawing.Point(486,398);
            this.tsys_header2.MaxLength = 32;
            this.tsys_header2.Name = "tsys_header2";
            this.tsys_header2.Size = new System.Drawing.Size(301,23);
            this.tsys_header2.TabIndex = 20;
            // 
            // tsys_header1
            // 
            this.tsys_header1.Enabled = false;
            this.tsys_header1.Location = new System.Drawing.Point(486,370);
            this.tsys_header1.MaxLength = 32;
            this.tsys_header1.Name = "tsys_header1";
            this.tsys_header1.Size = new System.Drawing.Size(301,23);
            this.tsys_header1.TabIndex = 19;
            // 
            // signatureChk
            // 
            this.signatureChk.AutoSize = true;
            this.signatureChk.Location = new System.Drawing.Point(19,285);
            this.signatureChk.Name = "signatureChk";
            this.signatureChk.Size = new System.Drawing.Size(185,20);
            this.signatureChk.TabIndex = 18;
            this.signatureChk.Text = "Prompt for a Signature";
            this.signatureChk.UseVisualStyleBackColor = true;
            // 
            // tsys_Portal
            // 
            this.tsys_Portal.AutoSize = true;
            this.tsys_Portal.Location = new System.Drawing.Point(199,16);
            this.tsys_Portal.Name = "tsys_Portal";
            this.tsys_Portal.Size = new System.Drawing.Size(139,20);
            this.tsys_Portal.TabIndex = 17;
            this.tsys_Portal.Text = "Portal Payments";
            this.tsys_Portal.UseVisualStyleBackColor = true;
            this.tsys_Portal.CheckedChanged += new System.EventHandler(this.tsys_Portal_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(114,118);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(106,27);
            this.button1.TabIndex = 14;
            this.button1.Text = "Run TSYS";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tsys_doNotAllowTokens
            // 
            this.tsys_doNotAllowTokens.Location = new System.Drawing.Point(19,314);
            this.tsys_doNotAllowTokens.Name = "tsys_doNotAllowTokens";
            this.tsys_doNotAllowTokens.Size = new System.Drawing.Size(328,56);
            this.tsys_doNotAllowTokens.TabIndex = 13;
            this.tsys_doNotAllowTokens.Text = "Do NOT Allow Tokens [Cards cannot be used for future payments]";
            this.tsys_doNotAllowTokens.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6,42);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(195,52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(446,33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(341,50);
            this.label3.TabIndex = 11;
            this.label3.Text = "Contact TSYS for more information.  This feature requires the .NET Framework 4.0. ";
            // 
            // tsys_pin
            // 
            this.tsys_pin.Enabled = false;
            this.tsys_pin.Location = new System.Drawing.Point(129,398);
            this.tsys_pin.Name = "tsys_pin";
            this.tsys_pin.Size = new System.Drawing.Size(301,23);
            this.tsys_pin.TabIndex = 10;
            this.tsys_pin.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(87,401);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31,16);
            this.label5.TabIndex = 9;
            this.label5.Text = "PIN";
            this.label5.Visible = false;
            // 
            // tsys_enable
            // 
            this.tsys_enable.AutoSize = true;
            this.tsys_enable.Location = new System.Drawing.Point(16,16);
            this.tsys_enable.Name = "tsys_enable";
            this.tsys_enable.Size = new System.Drawing.Size(75,20);
            this.tsys_enable.TabIndex = 6;
            this.tsys_enable.Text = "Enable";
            this.tsys_enable.UseVisualStyleBackColor = true;
            this.tsys_enable.CheckedChanged += new System.EventHandler(this.tsys_enable_CheckedChanged);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial",9.75F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.label7.Location = new System.Drawing.Point(3,157);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(410,79);
            this.label7.TabIndex = 16;
            this.label7.Text = resources.GetString("label7.Text");
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(483,351);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(150,16);
            this.label6.TabIndex = 22;
            this.label6.Text = "Receipt Header Text";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.chkEnableLocations);
            this.tabPage2.Controls.Add(this.abbLoc);
            this.tabPage2.Controls.Add(this.label53);
            this.tabPage2.Controls.Add(this.groupBoxWPOnline);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.worldpay_header3);
            this.tabPage2.Controls.Add(this.worldpay_header2);
            this.tabPage2.Controls.Add(this.worldpay_header1);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.pictureBox2);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.worldpay_enable);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Location = new System.Drawing.Point(4,25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(835,463);
            this.tabPage2.TabIndex = 7;
            this.tabPage2.Text = "Worldpay";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial",9.75F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.label15.Location = new System.Drawing.Point(39,220);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(279,16);
            this.label15.TabIndex = 170;
            this.label15.Text = "Patient Portal uses credentials from Location 1";
            this.label15.Visible = false;
            // 
            // chkEnableLocations
            // 
            this.chkEnableLocations.AutoSize = true;
            this.chkEnableLocations.Location = new System.Drawing.Point(16,171);
            this.chkEnableLocations.Name = "chkEnableLocations";
            this.chkEnableLocations.Size = new System.Drawing.Size(315,20);
            this.chkEnableLocations.TabIndex = 2;
            this.chkEnableLocations.Text = "Enable different credentials per Location";
            this.chkEnableLocations.UseVisualStyleBackColor = true;
            this.chkEnableLocations.Visible = false;
            this.chkEnableLocations.CheckedChanged += new System.EventHandler(this.chkEnableLocations_CheckedChanged);
            // 
            // abbLoc
            // 
            this.abbLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.abbLoc.Location = new System.Drawing.Point(115,191);
            this.abbLoc.Name = "abbLoc";
            this.abbLoc.Size = new System.Drawing.Size(168,24);
            this.abbLoc.TabIndex = 3;
            this.abbLoc.Visible = false;
            this.abbLoc.SelectedIndexChanged += new System.EventHandler(this.abbLoc_SelectedIndexChanged);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(39,194);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(72,16);
            this.label53.TabIndex = 168;
            this.label53.Text = "Location:";
            this.label53.Visible = false;
            // 
            // groupBoxWPOnline
            // 
            this.groupBoxWPOnline.Controls.Add(this.label8);
            this.groupBoxWPOnline.Controls.Add(this.textBoxWPPPAcceptID);
            this.groupBoxWPOnline.Controls.Add(this.label10);
            this.groupBoxWPOnline.Controls.Add(this.textBoxWPPPToken);
            this.groupBoxWPOnline.Controls.Add(this.label14);
            this.groupBoxWPOnline.Controls.Add(this.textBoxWPPPAcctID);
            this.groupBoxWPOnline.Controls.Add(this.buttonWPUpload);
            this.groupBoxWPOnline.Controls.Add(this.checkBoxWPPortal);
            this.groupBoxWPOnline.Location = new System.Drawing.Point(433,250);
            this.groupBoxWPOnline.Name = "groupBoxWPOnline";
            this.groupBoxWPOnline.Size = new System.Drawing.Size(378,204);
            this.groupBoxWPOnline.TabIndex = 7;
            this.groupBoxWPOnline.TabStop = false;
            this.groupBoxWPOnline.Text = "Portal Payments";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(39,118);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89,16);
            this.label8.TabIndex = 13;
            this.label8.Text = "Acceptor ID";
            // 
            // textBoxWPPPAcceptID
            // 
            this.textBoxWPPPAcceptID.Location = new System.Drawing.Point(141,115);
            this.textBoxWPPPAcceptID.Name = "textBoxWPPPAcceptID";
            this.textBoxWPPPAcceptID.Size = new System.Drawing.Size(226,23);
            this.textBoxWPPPAcceptID.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17,85);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(111,16);
            this.label10.TabIndex = 12;
            this.label10.Text = "Account Token";
            // 
            // textBoxWPPPToken
            // 
            this.textBoxWPPPToken.Location = new System.Drawing.Point(141,82);
            this.textBoxWPPPToken.Name = "textBoxWPPPToken";
            this.textBoxWPPPToken.Size = new System.Drawing.Size(226,23);
            this.textBoxWPPPToken.TabIndex = 1;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(45,52);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(83,16);
            this.label14.TabIndex = 9;
            this.label14.Text = "Account ID";
            // 
            // textBoxWPPPAcctID
            // 
            this.textBoxWPPPAcctID.Location = new System.Drawing.Point(141,49);
            this.textBoxWPPPAcctID.Name = "textBoxWPPPAcctID";
            this.textBoxWPPPAcctID.Size = new System.Drawing.Size(226,23);
            this.textBoxWPPPAcctID.TabIndex = 0;
            // 
            // buttonWPUpload
            // 
            this.buttonWPUpload.Enabled = false;
            this.buttonWPUpload.Location = new System.Drawing.Point(164,158);
            this.buttonWPUpload.Name = "buttonWPUpload";
            this.buttonWPUpload.Size = new System.Drawing.Size(190,28);
            this.buttonWPUpload.TabIndex = 3;
            this.buttonWPUpload.Text = "Upload Worldpay";
            this.buttonWPUpload.UseVisualStyleBackColor = true;
            this.buttonWPUpload.Click += new System.EventHandler(this.buttonWPayUpload_Click);
            // 
            // checkBoxWPPortal
            // 
            this.checkBoxWPPortal.AutoSize = true;
            this.checkBoxWPPortal.Location = new System.Drawing.Point(6,19);
            this.checkBoxWPPortal.Name = "checkBoxWPPortal";
            this.checkBoxWPPortal.Size = new System.Drawing.Size(191,20);
            this.checkBoxWPPortal.TabIndex = 0;
            this.checkBoxWPPortal.Text = "Enable Portal Payments";
            this.checkBoxWPPortal.UseVisualStyleBackColor = true;
            this.checkBoxWPPortal.CheckedChanged += new System.EventHandler(this.checkBoxWPPortal_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.worldpay_accept);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.worldpay_token);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.worldpay_id);
            this.groupBox1.Location = new System.Drawing.Point(433,86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(379,150);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Worldpay Information";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(255,207);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112,37);
            this.button2.TabIndex = 8;
            this.button2.Text = "Upload";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(39,101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89,16);
            this.label9.TabIndex = 7;
            this.label9.Text = "Acceptor ID";
            // 
            // worldpay_accept
            // 
            this.worldpay_accept.Location = new System.Drawing.Point(141,98);
            this.worldpay_accept.Name = "worldpay_accept";
            this.worldpay_accept.Size = new System.Drawing.Size(226,23);
            this.worldpay_accept.TabIndex = 2;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17,68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(111,16);
            this.label11.TabIndex = 3;
            this.label11.Text = "Account Token";
            // 
            // worldpay_token
            // 
            this.worldpay_token.Location = new System.Drawing.Point(141,65);
            this.worldpay_token.Name = "worldpay_token";
            this.worldpay_token.Size = new System.Drawing.Size(226,23);
            this.worldpay_token.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(45,35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(83,16);
            this.label12.TabIndex = 1;
            this.label12.Text = "Account ID";
            // 
            // worldpay_id
            // 
            this.worldpay_id.Location = new System.Drawing.Point(141,32);
            this.worldpay_id.Name = "worldpay_id";
            this.worldpay_id.Size = new System.Drawing.Size(226,23);
            this.worldpay_id.TabIndex = 0;
            // 
            // worldpay_header3
            // 
            this.worldpay_header3.Location = new System.Drawing.Point(6,326);
            this.worldpay_header3.MaxLength = 32;
            this.worldpay_header3.Name = "worldpay_header3";
            this.worldpay_header3.Size = new System.Drawing.Size(301,23);
            this.worldpay_header3.TabIndex = 6;
            // 
            // worldpay_header2
            // 
            this.worldpay_header2.Location = new System.Drawing.Point(6,297);
            this.worldpay_header2.MaxLength = 32;
            this.worldpay_header2.Name = "worldpay_header2";
            this.worldpay_header2.Size = new System.Drawing.Size(301,23);
            this.worldpay_header2.TabIndex = 5;
            // 
            // worldpay_header1
            // 
            this.worldpay_header1.Location = new System.Drawing.Point(6,269);
            this.worldpay_header1.MaxLength = 32;
            this.worldpay_header1.Name = "worldpay_header1";
            this.worldpay_header1.Size = new System.Drawing.Size(301,23);
            this.worldpay_header1.TabIndex = 4;
            // 
            // button3
            // 
            this.button3.Enabled = false;
            this.button3.Location = new System.Drawing.Point(114,118);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(138,27);
            this.button3.TabIndex = 1;
            this.button3.Text = "Run Worldpay";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(16,42);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(229,70);
            this.pictureBox2.TabIndex = 27;
            this.pictureBox2.TabStop = false;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(446,33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(341,50);
            this.label13.TabIndex = 26;
            this.label13.Text = "Contact Worldpay for more information.  This feature requires the .NET Framework 4.0. ";
            // 
            // worldpay_enable
            // 
            this.worldpay_enable.AutoSize = true;
            this.worldpay_enable.Location = new System.Drawing.Point(16,16);
            this.worldpay_enable.Name = "worldpay_enable";
            this.worldpay_enable.Size = new System.Drawing.Size(75,20);
            this.worldpay_enable.TabIndex = 0;
            this.worldpay_enable.Text = "Enable";
            this.worldpay_enable.UseVisualStyleBackColor = true;
            this.worldpay_enable.CheckedChanged += new System.EventHandler(this.worldpay_enable_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3,250);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150,16);
            this.label16.TabIndex = 37;
            this.label16.Text = "Receipt Header Text";
            // 
            // tpXpressLink
            // 
            this.tpXpressLink.Controls.Add(this.labelXch_pass);
            this.tpXpressLink.Controls.Add(this.labelXch_user);
            this.tpXpressLink.Controls.Add(this.textBoxXch_pass);
            this.tpXpressLink.Controls.Add(this.textBoxXch_user);
            this.tpXpressLink.Controls.Add(this.XpressLink_setup_btn);
            this.tpXpressLink.Controls.Add(this.XpressLink_infolabel);
            this.tpXpressLink.Controls.Add(this.XpressLink_checkBoxEnable);
            this.tpXpressLink.Controls.Add(this.cBoxXcharge_overide);
            this.tpXpressLink.Location = new System.Drawing.Point(4,25);
            this.tpXpressLink.Name = "tpXpressLink";
            this.tpXpressLink.Size = new System.Drawing.Size(835,463);
            this.tpXpressLink.TabIndex = 5;
            this.tpXpressLink.Text = "XCharge";
            this.tpXpressLink.UseVisualStyleBackColor = true;
            // 
            // labelXch_pass
            // 
            this.labelXch_pass.AutoSize = true;
            this.labelXch_pass.Enabled = false;
            this.labelXch_pass.Location = new System.Drawing.Point(575,271);
            this.labelXch_pass.Name = "labelXch_pass";
            this.labelXch_pass.Size = new System.Drawing.Size(41,16);
            this.labelXch_pass.TabIndex = 13;
            this.labelXch_pass.Text = "Pass";
            this.labelXch_pass.Visible = false;
            // 
            // labelXch_user
            // 
            this.labelXch_user.AutoSize = true;
            this.labelXch_user.Enabled = false;
            this.labelXch_user.Location = new System.Drawing.Point(419,271);
            this.labelXch_user.Name = "labelXch_user";
            this.labelXch_user.Size = new System.Drawing.Size(41,16);
            this.labelXch_user.TabIndex = 12;
            this.labelXch_user.Text = "User";
            this.labelXch_user.Visible = false;
            // 
            // textBoxXch_pass
            // 
            this.textBoxXch_pass.Enabled = false;
            this.textBoxXch_pass.Location = new System.Drawing.Point(622,268);
            this.textBoxXch_pass.Name = "textBoxXch_pass";
            this.textBoxXch_pass.PasswordChar = '*';
            this.textBoxXch_pass.Size = new System.Drawing.Size(100,23);
            this.textBoxXch_pass.TabIndex = 10;
            this.textBoxXch_pass.Visible = false;
            // 
            // textBoxXch_user
            // 
            this.textBoxXch_user.Enabled = false;
            this.textBoxXch_user.Location = new System.Drawing.Point(466,268);
            this.textBoxXch_user.Name = "textBoxXch_user";
            this.textBoxXch_user.Size = new System.Drawing.Size(100,23);
            this.textBoxXch_user.TabIndex = 9;
            this.textBoxXch_user.Visible = false;
            // 
            // XpressLink_setup_btn
            // 
            this.XpressLink_setup_btn.Enabled = false;
            this.XpressLink_setup_btn.Location = new System.Drawing.Point(112,136);
            this.XpressLink_setup_btn.Name = "XpressLink_setup_btn";
            this.XpressLink_setup_btn.Size = new System.Drawing.Size(75,23);
            this.XpressLink_setup_btn.TabIndex = 8;
            this.XpressLink_setup_btn.Text = "Setup";
            this.XpressLink_setup_btn.UseVisualStyleBackColor = true;
            this.XpressLink_setup_btn.Click += new System.EventHandler(this.XpressLink_setup_btn_Click);
            // 
            // XpressLink_infolabel
            // 
            this.XpressLink_infolabel.AutoSize = true;
            this.XpressLink_infolabel.Location = new System.Drawing.Point(109,22);
            this.XpressLink_infolabel.Name = "XpressLink_infolabel";
            this.XpressLink_infolabel.Size = new System.Drawing.Size(425,96);
            this.XpressLink_infolabel.TabIndex = 7;
            this.XpressLink_infolabel.Text = resources.GetString("XpressLink_infolabel.Text");
            // 
            // XpressLink_checkBoxEnable
            // 
            this.XpressLink_checkBoxEnable.AutoSize = true;
            this.XpressLink_checkBoxEnable.Location = new System.Drawing.Point(19,22);
            this.XpressLink_checkBoxEnable.Name = "XpressLink_checkBoxEnable";
            this.XpressLink_checkBoxEnable.Size = new System.Drawing.Size(75,20);
            this.XpressLink_checkBoxEnable.TabIndex = 6;
            this.XpressLink_checkBoxEnable.Text = "Enable";
            this.XpressLink_checkBoxEnable.UseVisualStyleBackColor = true;
            this.XpressLink_checkBoxEnable.CheckedChanged += new System.EventHandler(this.XpressLink_checkBoxEnable_CheckedChanged);
            // 
            // cBoxXcharge_overide
            // 
            this.cBoxXcharge_overide.Enabled = false;
            this.cBoxXcharge_overide.Location = new System.Drawing.Point(386,213);
            this.cBoxXcharge_overide.Name = "cBoxXcharge_overide";
            this.cBoxXcharge_overide.Size = new System.Drawing.Size(370,61);
            this.cBoxXcharge_overide.TabIndex = 11;
            this.cBoxXcharge_overide.Text = "Override default username and password\r\n DO NOT do this unless instructed to do so by support";
            this.cBoxXcharge_overide.UseVisualStyleBackColor = true;
            this.cBoxXcharge_overide.CheckedChanged += new System.EventHandler(this.cBoxXcharge_overide_CheckedChanged);
            // 
            // tpUSAePay
            // 
            this.tpUSAePay.BackColor = System.Drawing.Color.Transparent;
            this.tpUSAePay.Controls.Add(this.USAePay_infolabel);
            this.tpUSAePay.Controls.Add(this.USAePay_textBoxPIN);
            this.tpUSAePay.Controls.Add(this.label2);
            this.tpUSAePay.Controls.Add(this.label1);
            this.tpUSAePay.Controls.Add(this.USAePay_textBoxSourceKey);
            this.tpUSAePay.Controls.Add(this.USAePay_checkBoxEnable);
            this.tpUSAePay.Location = new System.Drawing.Point(4,25);
            this.tpUSAePay.Name = "tpUSAePay";
            this.tpUSAePay.Padding = new System.Windows.Forms.Padding(3);
            this.tpUSAePay.Size = new System.Drawing.Size(835,463);
            this.tpUSAePay.TabIndex = 4;
            this.tpUSAePay.Text = "USAePay";
            this.tpUSAePay.UseVisualStyleBackColor = true;
            // 
            // USAePay_infolabel
            // 
            this.USAePay_infolabel.AutoSize = true;
            this.USAePay_infolabel.Location = new System.Drawing.Point(125,60);
            this.USAePay_infolabel.Name = "USAePay_infolabel";
            this.USAePay_infolabel.Size = new System.Drawing.Size(234,48);
            this.USAePay_infolabel.TabIndex = 5;
            this.USAePay_infolabel.Text = "Here is some information \r\nabout how to setup this service.\r\nHere is some contact info.\r\n";
            // 
            // USAePay_textBoxPIN
            // 
            this.USAePay_textBoxPIN.Enabled = false;
            this.USAePay_textBoxPIN.Location = new System.Drawing.Point(222,265);
            this.USAePay_textBoxPIN.Name = "USAePay_textBoxPIN";
            this.USAePay_textBoxPIN.Size = new System.Drawing.Size(301,23);
            this.USAePay_textBoxPIN.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125,265);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31,16);
            this.label2.TabIndex = 3;
            this.label2.Text = "PIN";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(125,235);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88,16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Source Key";
            // 
            // USAePay_textBoxSourceKey
            // 
            this.USAePay_textBoxSourceKey.Enabled = false;
            this.USAePay_textBoxSourceKey.Location = new System.Drawing.Point(222,235);
            this.USAePay_textBoxSourceKey.Name = "USAePay_textBoxSourceKey";
            this.USAePay_textBoxSourceKey.Size = new System.Drawing.Size(301,23);
            this.USAePay_textBoxSourceKey.TabIndex = 1;
            // 
            // USAePay_checkBoxEnable
            // 
            this.USAePay_checkBoxEnable.AutoSize = true;
            this.USAePay_checkBoxEnable.Location = new System.Drawing.Point(23,17);
            this.USAePay_checkBoxEnable.Name = "USAePay_checkBoxEnable";
            this.USAePay_checkBoxEnable.Size = new System.Drawing.Size(75,20);
            this.USAePay_checkBoxEnable.TabIndex = 0;
            this.USAePay_checkBoxEnable.Text = "Enable";
            this.USAePay_checkBoxEnable.UseVisualStyleBackColor = true;
            this.USAePay_checkBoxEnable.CheckedChanged += new System.EventHandler(this.checkBoxEnable_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32,17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(500,16);
            this.label4.TabIndex = 48;
            this.label4.Text = "GarteLix can accept credit card payments directly in the Billing Page.";
            // 
            // buttonDownPP
            // 
            this.buttonDownPP.BackColor = System.Drawing.Color.Navy;
            this.buttonDownPP.ForeColor = System.Drawing.Color.White;
            this.buttonDownPP.Location = new System.Drawing.Point(541,57);
            this.buttonDownPP.Name = "buttonDownPP";
            this.buttonDownPP.Size = new System.Drawing.Size(262,37);
            this.buttonDownPP.TabIndex = 2;
            this.buttonDownPP.Text = "Download Portal Payments";
            this.buttonDownPP.UseVisualStyleBackColor = false;
            this.buttonDownPP.Click += new System.EventHandler(this.DownloadPortalPayments_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(98,39);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(672,31);
            this.progressBar1.TabIndex = 0;
            this.progressBar1.Visible = false;
            // 
            // adminPage_creditcard
            // 
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonDownPP);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tabControl1);
            this.Name = "adminPage_creditcard";
            this.Size = new System.Drawing.Size(858,567);
            this.Load += new System.EventHandler(this.adminPage_creditcard_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.adminPage_creditcard_MouseDoubleClick);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBoxPP.ResumeLayout(false);
            this.groupBoxPP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBoxWPOnline.ResumeLayout(false);
            this.groupBoxWPOnline.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tpXpressLink.ResumeLayout(false);
            this.tpXpressLink.PerformLayout();
            this.tpUSAePay.ResumeLayout(false);
            this.tpUSAePay.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        /// <summary>
        /// Win32 call that adds a folder to the DLL search path; it is used before XC_Setup so
        /// XCClient.dll can be found there.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll",SetLastError = true,CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// Native entry point that takes a window handle and a parameter string and writes its
        /// reply into the StringBuilder, which must be given enough capacity.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("XCClient.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void XC_eXpressLink(
         IntPtr hHandle,
         string Parameters,
         System.Text.StringBuilder Result
     );

        /// <summary>
        /// Native setup dialog, owned by the window whose handle is passed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("XCClient.dll",CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void XC_Setup(IntPtr hHandle);



        /// <summary>
        /// Wraps the base disposal with start and end log entries.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
            }
        private void adminPage_creditcard_MouseDoubleClick(object sender,MouseEventArgs e)
            {
            }
        /// <summary>
        /// Writes every non-Worldpay key into xml, then the Worldpay keys for the location on
        /// screen, and only then persists, so the write includes both. Returns whatever
        /// writeINIData reports.
        /// </summary>
        public override bool save()
            {

            xml = CNIcomponent.updateXML(xml,"USAePay_SourceKey",USAePay_textBoxSourceKey.Text);
            xml = CNIcomponent.updateXML(xml,"USAePay_PIN",USAePay_textBoxPIN.Text);
            xml = CNIcomponent.updateXML(xml,"USAePay_Enabled",USAePay_checkBoxEnable.Checked);

            xml = CNIcomponent.updateXML(xml,"XpressLink_Enabled",XpressLink_checkBoxEnable.Checked);
            xml = CNIcomponent.updateXML(xml,"XpressLink_O",cBoxXcharge_overide.Checked);
            // The XCharge user and password are written only when non-empty. Clearing a box keeps
            // the old stored value: if XpressLink_U held "abc" and the box is emptied, "abc" stays
            // in xml.
            if(!string.IsNullOrEmpty(textBoxXch_user.Text))
                xml = CNIcomponent.updateXML(xml,"XpressLink_U",textBoxXch_user.Text);
            if(!string.IsNullOrEmpty(textBoxXch_pass.Text))
                xml = CNIcomponent.updateXML(xml,"XpressLink_P",textBoxXch_pass.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_Enabled",tsys_enable.Checked);
            xml = CNIcomponent.updateXML(xml,"tsys_doNotAllowTokens",tsys_doNotAllowTokens.Checked);
            xml = CNIcomponent.updateXML(xml,"Tsys_P",tsys_Portal.Checked);
            xml = CNIcomponent.updateXML(xml,"Tsys_P_Merchantid",textBoxMerchantid.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_P_Hostid",textBoxHostid.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_P_Password",textBoxHostPwd.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_P_Deviceid",textBoxDevice.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_reqSig",signatureChk.Checked);
            xml = CNIcomponent.updateXML(xml,"Tsys_head1",tsys_header1.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_head2",tsys_header2.Text);
            xml = CNIcomponent.updateXML(xml,"Tsys_head3",tsys_header3.Text);

            // last_locid is the location whose values the boxes now show. If it is -1 or 1,
            // saveWorldPay writes the unsuffixed keys.
            saveWorldPay(last_locid);

            return admin.writeINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo,xml);
            }

        /// <summary>
        /// Ties the USAePay key and PIN boxes to the enable box.
        /// </summary>
        private void checkBoxEnable_CheckedChanged(object sender,EventArgs e)
            {
            USAePay_textBoxSourceKey.Enabled = USAePay_checkBoxEnable.Checked;
            USAePay_textBoxPIN.Enabled = USAePay_checkBoxEnable.Checked;
            }
        public override void reload()
            {
            base.reload();
            }
        /// <summary>
        /// The two try blocks are independent: if setting the DLL directory fails, the message is
        /// shown and XC_Setup is still attempted.
        /// </summary>
        private void XpressLink_setup_btn_Click(object sender,EventArgs e)
            {
            try
                {
                SetDllDirectory(@"C:\Windows\SysWOW64");
                }
            catch(DllNotFoundException)
                {
                Logger.MessageBoxShow("XCClient application is not installed correctly on your machine.  Please install the XCharge application prior to running setup.");
                }
            catch(Exception e1)
                {
                Logger.MessageBoxShow(e1);
                }
            try
                {
                // P/Invoke loads XCClient.dll at the first call, so a missing DLL surfaces here as
                // DllNotFoundException, not when the class loads.
                XC_Setup(this.Handle);
                }
            catch(DllNotFoundException e1)
                {
                Logger.MessageBoxShow("XCClient application is not installed correctly on your machine.  Please install the XCharge application prior to running setup.",e1);
                }
            catch(Exception e1)
                {
                Logger.MessageBoxShow(e1);
                }

            }

        /// <summary>
        /// The enable box controls whether the XCharge setup button, the override box and the user
        /// and password fields can be used. It does not show or hide them.
        /// </summary>
        private void XpressLink_checkBoxEnable_CheckedChanged(object sender,EventArgs e)
            {

            XpressLink_setup_btn.Enabled = XpressLink_checkBoxEnable.Checked;
            cBoxXcharge_overide.Enabled = XpressLink_checkBoxEnable.Checked;

            labelXch_user.Enabled = XpressLink_checkBoxEnable.Checked;
            labelXch_pass.Enabled = XpressLink_checkBoxEnable.Checked;
            textBoxXch_user.Enabled = XpressLink_checkBoxEnable.Checked;
            textBoxXch_pass.Enabled = XpressLink_checkBoxEnable.Checked;
            }

        /// <summary>
        /// Only shows or hides the user and password fields. save() still writes their non-empty
        /// text whether or not override is checked.
        /// </summary>
        private void cBoxXcharge_overide_CheckedChanged(object sender,EventArgs e)
            {
            textBoxXch_pass.Visible = cBoxXcharge_overide.Checked;
            textBoxXch_user.Visible = cBoxXcharge_overide.Checked;
            labelXch_pass.Visible = cBoxXcharge_overide.Checked;
            labelXch_user.Visible = cBoxXcharge_overide.Checked;
            }

        /// <summary>
        /// Gates the TSYS test button, token option, receipt headers and signature prompt. The
        /// portal checkbox and its group are not affected.
        /// </summary>
        private void tsys_enable_CheckedChanged(object sender,EventArgs e)
            {
            button1.Enabled = tsys_enable.Checked;
            tsys_doNotAllowTokens.Enabled = tsys_enable.Checked;
            tsys_header1.Enabled = tsys_enable.Checked;
            tsys_header2.Enabled = tsys_enable.Checked;
            tsys_header3.Enabled = tsys_enable.Checked;
            signatureChk.Enabled = tsys_enable.Checked;
            }

        /// <summary>
        /// Opens the processor's site in the default browser.
        /// </summary>
        private void pictureBox1_Click(object sender,EventArgs e)
            {
            System.Diagnostics.Process.Start("http://www.tsys.com");
            }

        private void tabControl1_Click(object sender,EventArgs e)
            {

            }

        /// <summary>
        /// Sends a zero-amount TSYS transaction. The wrapper is built from stored INI data, not
        /// from xml, so edits on this page count only after save().
        /// </summary>
        private void button1_Click(object sender,EventArgs e)
            {
            // Shows the explanatory label7 text once a test run starts.
            label7.Visible = true;
            try
                {

                PaymentInfo pi = new PaymentInfo();
                pi.setProcessingDate(DateTime.Today);
                pi.setHandle(this.Handle.ToInt32());
                // The employee is identified by the initials of the current employee.
                pi.setEmployeeID(admin.getEmployee(admin.getCurrentEmpid()).initials);
                if(admin.multiLocation)
                    {
                    pi.setLocation(admin.getLocationName(admin.locid));
                    }
                // new decimal() is 0, so the test is started with a zero amount.
                decimal amount = new decimal();
                pi.setAmount(amount);
                // The result arrives through the PaymentReturned event, handled by
                // p_PaymentReturned.
                pi.PaymentReturned +=new PaymentInfo.PaymentReturnedHandler(p_PaymentReturned);

                // The stored settings string, re-read from the admin store here, configures the
                // wrapper.
                IPaymentProcessor cc = new CC_TSYS_Wrapper(admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo));
                pi.PaymentProcesser = cc.ToString();
                cc.makePayment(pi);
                }
            catch(Exception e1)
                {
                Logger.MessageBoxShow("Error making payment - Try again.",e1);
                }
            }

        /// <summary>
        /// Builds receipt text and a file name from the processor's JSON reply according to e.type.
        /// Any other type leaves both empty.
        /// </summary>
        void p_PaymentReturned(object sender,PaymentInfo.ReferenceArgs e)
            {

            string amt = e.paidAmount.ToString("F2");

            string receipt = "";
            string sentFile = "";

            if(e.type == "TSYS")
                {
                // The JSON reply is deserialised into the TSYS response shape, and its fields are
                // joined with CRLF into the receipt.
                CC_TSYS_Wrapper.PaymentResponse response = Utilities.json2obj<CC_TSYS_Wrapper.PaymentResponse>(e.Reference());
                receipt = "TimeStamp:" + response.Timestamp +
                "\r\nApproval Code:" + response.ResultCode + ":" + response.ResultTxt +
                "\r\nCard Type:" + response.CardType +
                "\r\nRef Num:" + response.RefNum +
                "\r\nAuth Code:" + response.AuthCode +
                "\r\nRequested: " + response.RequestedAmount +
                "\r\nApproved: " + response.ApprovedAmount +
                "\r\nRemaining" + response.RemainingBalance +
                "\r\nData: " + response.ExtData;

                // For example, a CardType of "VISA" and a RefNum of "123" give "ccVISA_123.txt".
                sentFile = "cc" + response.CardType + "_" + response.RefNum + ".txt";

                }

            else if(e.type == "Wpay")
                {
                CC_Wpay_Wrapper.SaleResponse response = Utilities.json2obj<CC_Wpay_Wrapper.SaleResponse>(e.Reference());
                // The Worldpay file name uses cardLogo and binValue in the same "cc<a>_<b>.txt"
                // pattern.
                sentFile = "cc" + response.cardLogo + "_" + response.binValue + ".txt";
                // Receipt headers come from the Worldpay header boxes as they are now, which may
                // hold unsaved text.
                receipt = CC_Wpay_Wrapper.printReceipt(response,
                    new string[] { worldpay_header1.Text,worldpay_header2.Text,worldpay_header3.Text },
                    false,
                    null );
                }
            int result = 0;

            // The dialog is shown again after Print, Save or Store Print. Only Close (result 4)
            // returns, and the loop also stops once RensaFen.ApplicationEnding is true. Results 1
            // to 3 follow the button order, as the checks below use them.
            do
                {
                result = CustomMessageBox.ShowBox("Credit Card Info","This was a manual transaction, so the information was not stored or attached to a patients chart.  We recommend you save a copy or print out the response.\r\n" + receipt,new string[] { "Print","Save","Store Print","Close" },4);
                if(result == 4) return;
                if(result == 1)
                    {
                    try
                        {
                        // Set before printing because pd_PrintPage reads these fields.
                        printFont = label5.Font;
                        printData = receipt;
                        System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                        pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pd_PrintPage);
                        pd.DocumentName = "GarteLix";
                        PrintPreviewDialog ppd = new PrintPreviewDialog();


                        ppd.Document = pd;

                        ppd.Size = new System.Drawing.Size(800,600);
                        // If no printer settings come back, nothing is printed and no message is
                        // shown.
                        System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings(admin.getSelectPrint(),null,1);
                        if(ps != null)
                            {

                            pd.PrinterSettings = ps;
                            pd.DefaultPageSettings = ps.DefaultPageSettings;
                            // The admin print-preview preference decides between the preview
                            // dialog and direct printing.
                            if(admin.getPrintPreview())
                                {
                                ppd.ShowDialog();
                                }
                            else
                                {
                                pd.Print();
                                }

                            }
                        }
                    catch(System.Drawing.Printing.InvalidPrinterException)
                        {
                        Utilities.showInvalidPrinterMessageBox();
                        }
                    catch(Exception ex)
                        {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        }
                    }
                // Save hands the receipt and the file name to Utilities.printToFile.
                if(result == 2)
                    Utilities.printToFile(receipt,sentFile);
                else if(result == 3)
                    {
                    // Store Print writes the receipt under rootDir/temp, creating the folder if
                    // needed, and registers that path with setPrinterFile.
                    if(!System.IO.Directory.Exists(NORMETOAdmin.rootDir + "/temp"))
                        System.IO.Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
                    System.IO.File.WriteAllText(NORMETOAdmin.rootDir + "/temp/" + sentFile,receipt);
                    NORMETOAdmin.setPrinterFile(NORMETOAdmin.rootDir + "/temp/" + sentFile);
                    }
                }
            while(!RensaFen.ApplicationEnding);
            }
        /// <summary>
        /// Renders printData to a bitmap and draws it at (100,100) page units, which is about one
        /// inch in with the default print units. HasMorePages stays false, so one page is printed.
        /// </summary>
        private void pd_PrintPage(object sender,System.Drawing.Printing.PrintPageEventArgs ev)
            {

            string printIn = printData;

            Bitmap img = TextToBitmap(printIn,printFont,System.Drawing.Rectangle.Empty,Color.Black,Color.White);
            Point pnt = new Point(100,100); //where you want to draw the text


            ev.Graphics.DrawImage(img,pnt);

            }
        /// <summary>
        /// With an empty rect, the height is measured for text wrapped at 500 pixels and a bitmap
        /// of that size is made; a given rect sets the size directly. The text is always drawn in
        /// black.
        /// </summary>
        private Bitmap TextToBitmap(String text,Font font,Rectangle rect,Color fontcolor,Color backColor)
            {
            //first, create a dummy bitmap just to get a graphics object
            Graphics graphics;
            Bitmap bitmap;
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);

            if(rect == Rectangle.Empty)
                {
                // A 1x1 bitmap exists only to obtain a Graphics object for MeasureString.
                bitmap = new Bitmap(1,1);
                graphics = Graphics.FromImage(bitmap);
                int width = 500;
                SizeF textSize = graphics.MeasureString(text,font,width,sf);
                // The cast truncates: a measured height of 183.6 gives a 500x183 bitmap.
                int height = (int)textSize.Height;
                rect = new Rectangle(0,0,width,height);
                bitmap.Dispose();
                bitmap = new Bitmap(width,height);
                }
            else
                {
                bitmap = new Bitmap(rect.Width,rect.Height);
                }
            // A new Graphics object on the final bitmap does the drawing.
            graphics = Graphics.FromImage(bitmap);
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;


            // The whole rectangle is filled with the background colour before the text is drawn.
            graphics.FillRectangle(new SolidBrush(backColor),rect);



            graphics.DrawString(text,font,Brushes.Black,rect,sf);
            return bitmap;
            }

        /// <summary>
        /// The TSYS portal merchant group is shown only while portal payments are checked.
        /// </summary>
        private void tsys_Portal_CheckedChanged(object sender,EventArgs e)
            {
            groupBoxPP.Visible = tsys_Portal.Checked;
            }

        /// <summary>
        /// Pushes the TSYS portal merchant fields to the web company record, passing 2; the
        /// Worldpay upload passes 3.
        /// </summary>
        private void buttonPortalUpload_Click(object sender,EventArgs e)
            {

            CrystalBean cb = admin.getCbean(false);

            cb.setMerchantInfo(textBoxMerchantid.Text,textBoxDomainKey.Text,textBoxHostid.Text,textBoxHostPwd.Text,textBoxDevice.Text);
            cb.updateWebCompany_tsys(cb.gartelixid,2);
            }

        /// <summary>
        /// When TSYS portal payments are enabled, the stored merchant info is fetched for the
        /// merchant ID in the box. Only "hostpass" is synced: if it differs from the box, the box
        /// is overwritten, and the new value is persisted at the next save().
        /// </summary>
        private void adminPage_creditcard_Load(object sender,EventArgs e)
            {
            if(tsys_Portal.Checked)
                {
                CrystalBean cb = admin.getCbean(false);
                Dictionary<string,string> mi = cb.getMerhantInfo(cb.gartelixid,textBoxMerchantid.Text);
                string temp = string.Empty;
                string temp2 = string.Empty;
                if(mi.TryGetValue("hostpass",out temp2))
                    if(!temp2.Equals(textBoxHostPwd.Text))
                        textBoxHostPwd.Text = temp2;
                }
            }

        /// <summary>
        /// Worldpay test run. The Account XML and the headers come from the current boxes, while
        /// the wrapper itself is configured from stored INI data.
        /// </summary>
        private void button3_Click(object sender,EventArgs e)
            {
            try
                {

                PaymentInfo pi = new PaymentInfo();
                pi.setProcessingDate(DateTime.Today);
                pi.setHandle(this.Handle.ToInt32());
                pi.setEmployeeID(admin.getEmployee(admin.getCurrentEmpid()).initials);
                if(admin.multiLocation)
                    {
                    pi.setLocation(admin.getLocationName(admin.locid));
                    }
                decimal amount = new decimal();
                pi.setAmount(amount);
                // The three credentials are wrapped with the tags wid, wtoken and waccept and
                // concatenated into one string.
                pi.Account = CNIcomponent.makexml(worldpay_id.Text,"wid") + CNIcomponent.makexml(worldpay_token.Text,"wtoken") + CNIcomponent.makexml(worldpay_accept.Text,"waccept");
                pi.headerText = new string[] { worldpay_header1.Text,worldpay_header2.Text,worldpay_header3.Text };
                pi.PaymentReturned +=new PaymentInfo.PaymentReturnedHandler(p_PaymentReturned);

                IPaymentProcessor cc = new CC_Wpay_Wrapper(admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo));
                pi.PaymentProcesser = cc.ToString();
                cc.makePayment(pi);
                }
            catch(Exception e1)
                {
                Logger.MessageBoxShow("Error making payment - Try again.",e1);
                }

            }

        /// <summary>
        /// Only the test button depends on this box; the credential boxes stay editable.
        /// </summary>
        private void worldpay_enable_CheckedChanged(object sender,EventArgs e)
            {
            button3.Enabled = worldpay_enable.Checked;
            }

        /// <summary>
        /// Uploads the Worldpay portal account ID, token and acceptor ID, with fixed literal
        /// strings in the last two positions, under mode 3.
        /// </summary>
        private void buttonWPayUpload_Click(object sender,EventArgs e)
            {
            CrystalBean cb = admin.getCbean(false);

            cb.setMerchantInfo(textBoxWPPPAcctID.Text,textBoxWPPPToken.Text,textBoxWPPPAcceptID.Text,"not used","not used");
            cb.updateWebCompany_tsys(cb.gartelixid,3);
            }

        /// <summary>
        /// The three portal boxes follow the upload button's enabled state, which follows the
        /// checkbox.
        /// </summary>
        private void checkBoxWPPortal_CheckedChanged(object sender,EventArgs e)
            {
            buttonWPUpload.Enabled = checkBoxWPPortal.Checked;
            textBoxWPPPAcceptID.Enabled = buttonWPUpload.Enabled;
            textBoxWPPPAcctID.Enabled = buttonWPUpload.Enabled;
            textBoxWPPPToken.Enabled = buttonWPUpload.Enabled;

 
            }

        /// <summary>
        /// A new worker is created on each click and replaces bw. The download method gets
        /// buttonDownPP as e.Argument. Because the worker is created on the UI thread, its progress
        /// and completion events run there and can touch progressBar1.
        /// </summary>
        private void DownloadPortalPayments_Click(object sender,EventArgs e)
            {
            progressBar1.Visible = true;

            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(repPage_pd.portalDownload);             // assigning method to Do work


            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged);
            bw.RunWorkerAsync(buttonDownPP);
            }
        /// <summary>
        /// Hides the progress bar whether the download succeeded, failed or was cancelled.
        /// </summary>
        public virtual void workCompleted(object sender,RunWorkerCompletedEventArgs e)
            {
            progressBar1.Visible = false;
            }
        /// <summary>
        /// ProgressBar.Value must lie within Minimum and Maximum (0 to 100 by default), or
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        public virtual void progChanged(object sender,ProgressChangedEventArgs e)
            {
            // Get progress percentage value and update progress bar.
            int progressPercentage = e.ProgressPercentage;
            progressBar1.Value = progressPercentage;

            }

        private void progressBar1_VisibleChanged(object sender,EventArgs e)
            {

            }
        /// <summary>
        /// The most recently started download worker.
        /// </summary>
        private BackgroundWorker bw = null;
        /// <summary>
        /// The location combo and the note that portal payments use location 1 credentials appear
        /// only when per-location credentials are enabled.
        /// </summary>
        private void chkEnableLocations_CheckedChanged(object sender,EventArgs e)
            {
            label53.Visible = chkEnableLocations.Checked;
            abbLoc.Visible = chkEnableLocations.Checked;
            label15.Visible = chkEnableLocations.Checked;
            }
        /// <summary>
        /// Location whose Worldpay values the boxes now hold; it stays -1 until redrawWorldPay
        /// first runs.
        /// </summary>
        private int last_locid = -1;
        /// <summary>
        /// Saves the boxes under the location being left, then loads the new one. For example,
        /// moving from location 1 to 3 with per-location enabled writes the unsuffixed keys, then
        /// reads the "_3" keys. The &gt;0 check skips the save on the first selection.
        /// </summary>
        private void abbLoc_SelectedIndexChanged(object sender,EventArgs e)
            {
            if(last_locid > 0) saveWorldPay(last_locid);
            redrawWorldPay();
            }
        /// <summary>
        /// Returns the selected location's locid, or 1 when nothing selected is a NORMETOLocation.
        /// </summary>
        private int getWpayLocation()
            {
            if(abbLoc.SelectedItem is NORMETOLocation) return ((NORMETOLocation)abbLoc.SelectedItem).locid;
            return 1;
            }
        /// <summary>
        /// Headers and credentials get the suffix only for locid &gt; 1 with per-location enabled,
        /// so locid 4 writes "Wpay_id_4" and location 1 keeps the base keys. The portal keys,
        /// Wpay_Enabled and Wpay_useLocs are always unsuffixed and so shared by every location.
        /// </summary>
        private void saveWorldPay(int locid)
            {
            if(!loaded) return;
            string suffix = "";
            if(locid > 1 && chkEnableLocations.Checked) suffix = "_" + locid.ToString();

            xml = CNIcomponent.updateXML(xml,"WpayPP_id",textBoxWPPPAcctID.Text);
            xml = CNIcomponent.updateXML(xml,"WpayPP_token",textBoxWPPPToken.Text);
            xml = CNIcomponent.updateXML(xml,"WpayPP_accept",textBoxWPPPAcceptID.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_portal",checkBoxWPPortal.Checked);
            xml = CNIcomponent.updateXML(xml,"Wpay_Enabled",worldpay_enable.Checked);
            xml = CNIcomponent.updateXML(xml,"Wpay_useLocs",chkEnableLocations.Checked);
            xml = CNIcomponent.updateXML(xml,"Wpay_head1" + suffix,worldpay_header1.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_head2" + suffix,worldpay_header2.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_head3" + suffix,worldpay_header3.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_id" + suffix,worldpay_id.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_token" + suffix,worldpay_token.Text);
            xml = CNIcomponent.updateXML(xml,"Wpay_accept" + suffix,worldpay_accept.Text);
            }
        /// <summary>
        /// Sets last_locid first, so the next saveWorldPay targets the location being shown. The
        /// suffix is computed from chkEnableLocations before the last line reloads that box from
        /// the stored value, which can fire its CheckedChanged handler.
        /// </summary>
        private void redrawWorldPay()
            {
            last_locid = getWpayLocation();
            string loc = "";
            if(last_locid > 1 && chkEnableLocations.Checked) loc = "_" + last_locid.ToString();
            worldpay_header1.Text = CNIcomponent.getStrFromXML(xml,"Wpay_head1" + loc);
            worldpay_header2.Text = CNIcomponent.getStrFromXML(xml,"Wpay_head2" + loc);
            worldpay_header3.Text = CNIcomponent.getStrFromXML(xml,"Wpay_head3" + loc);
            worldpay_id.Text = CNIcomponent.getStrFromXML(xml,"Wpay_id" + loc);
            worldpay_token.Text = CNIcomponent.getStrFromXML(xml,"Wpay_token" + loc);
            worldpay_accept.Text = CNIcomponent.getStrFromXML(xml,"Wpay_accept" + loc);
            worldpay_enable.Checked = CNIcomponent.getBoolFromXML(xml,"Wpay_Enabled");

            textBoxWPPPAcctID.Text = CNIcomponent.getStrFromXML(xml,"WpayPP_id");
            textBoxWPPPToken.Text = CNIcomponent.getStrFromXML(xml,"WpayPP_token");
            textBoxWPPPAcceptID.Text = CNIcomponent.getStrFromXML(xml,"WpayPP_accept");
            checkBoxWPPortal.Checked = CNIcomponent.getBoolFromXML(xml,"Wpay_portal");
            chkEnableLocations.Checked = CNIcomponent.getBoolFromXML(xml,"Wpay_useLocs");
            }
        }
    }
