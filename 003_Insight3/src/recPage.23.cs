/*
 * Builds the record page's whole control tree in one pass: InitializeComponent creates every child
 * control and sets its position, style and starting state. It hooks each control's events to
 * handler methods kept elsewhere in the class, then nests the control in its panel, group box or
 * tab page. Two matching prescription views are laid out: the live one on tabControl1's
 * Prescription page, and a read-only copy on tabControl2, which starts hidden. Most editing tools
 * along the bottom edge also start hidden until other code makes them visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto;
using normeto.audio;
using normeto.libs;
using Callaren;
using System.Drawing;
using NORMETO_Interface;
using Google.Authenticator;

namespace Insight3 {
    public partial class recPage : mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage {

        /// <summary>
        /// Holds the five layout commands (line up, reorder page, grid, snapping, hide panels);
        /// cmReOrderAll_Opening runs before it opens and can cancel it through its CancelEventArgs.
        /// </summary>
        private ContextMenuStrip cmReOrderAll;
        private ToolStripMenuItem lineUpFieldsMenuItem;
        private ToolStripMenuItem reOrderPageMenuItem;
        private ToolStripMenuItem enableGridMenuItem;
        private ToolStripMenuItem enableSnapMenuItem;
        private ToolStripMenuItem hidePanelsToolStripMenuItem;
        private Button reOrderAll;
        private Button editRecsHelp;
        private Button btnCreateMedRec;
        private Button resetTab;
        private Button tabBackColor;
        /// <summary>
        /// alphaItalic and alphaBold share the alphaBold_Click handler, so only the sender tells
        /// the two clicks apart.
        /// </summary>
        private Button alphaItalic;
        private Button alphaBold;
        private Label exampleColor;
        private Button backColor;
        private Button alphaColor;
        private ComboBox fontFamily;
        /// <summary>
        /// One decimal place, minimum 1, starting value 8; its setup sits between BeginInit and
        /// EndInit so Minimum and Value are applied together rather than checked one at a time.
        /// </summary>
        private NumericUpDown alphaSize;
        private RadioButton rbDrawMode;
        private RadioButton rbSelectMode;
        private Button button16;
        private Button NewAppointment;
        private TabControl tabControl1;
        private TabPage tp_pers;
        private GroupBox gbCLrx;
        private CLOrderPanel clOrderPanel1;
        private CheckBox checkBox3;
        private Button ImportCLRX1;
        private Button btnClearCL;
        private Button btnVertexCalc;
        private Button clOrder;
        private Panel gbUseCLRX;
        private RadioButton useCLX;
        private RadioButton useCrystalRX;
        private RadioButton useABBConcise;
        private RadioButton useDiv;
        private RadioButton useEdr;
        private RadioButton useOGP;
        private RadioButton useWIS;
        private Button btnClRename;
        private Button btnSearchInven;
        private Button Import_CL;
        private Panel panel2;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private TabControl tcCL;
        private Panel panel1;
        private RadioButton clrxScleral;
        private RadioButton clrxGasPerm;
        private RadioButton clrxRadioMultiToric;
        private RadioButton clrxRadioMulti;
        private RadioButton clrxRadioBi;
        private RadioButton clrxRadioToric;
        private RadioButton clrxRadioSph;
        private GroupBox gbSPrx;
        private Button button12;
        private Button ImportSPRX1;
        private Button clearSP;
        private Button button17;
        private Button btnSpRename;
        private Button Import_SP;
        private Label label23;
        /// <summary>
        /// sp_0 to sp_20 form the spectacle grid. Indexes 0 to 9 are the OD row and 10 to 19 the OS
        /// row, with matching columns at the same x: sp_1 and sp_11 sit under Sphere at x 128, sp_3
        /// and sp_13 under Axis at 320, sp_8 under Dist PD and sp_18 under Near PD. sp_20 is the
        /// multiline notes box, and all start read-only.
        /// </summary>
        private TextBox sp_20;
        private TextBox sp_10;
        private TextBox sp_0;
        private TextBox sp_9;
        private TextBox sp_7;
        private TextBox sp_8;
        private TextBox sp_6;
        private TextBox sp_5;
        private TextBox sp_4;
        private TextBox sp_3;
        private TextBox sp_2;
        private TextBox sp_18;
        private TextBox sp_19;
        private TextBox sp_12;
        private TextBox sp_13;
        private TextBox sp_16;
        private TextBox sp_15;
        private TextBox sp_14;
        private TextBox sp_17;
        private TextBox sp_11;
        private TextBox sp_1;
        private Label label220;
        private Label label221;
        private Label label222;
        private Label label30;
        private Label label213;
        private Label label214;
        private Label label215;
        private Label label216;
        private Label label217;
        private Label label218;
        private Label label219;
        private Label label223;
        private TabControl tcSP;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private TabPage tabPage13;
        private Button button1;
        private TabPage tp_arra;
        private TabPage tabPage22;
        private TabPage tabPage23;
        private TabPage tabPage14;
        private Panel quickKeyPanel;
        private Button btnQKOff;
        private Button btnQKRX;
        private Button btnQKProc;
        private Button btnQKObs;
        private Button btnQKExtern;
        private Button btnQKDrug;
        private Button btnQKDiag;
        private Button btnQKTask;
        private Button btnQKAlerts;
        private Button btnShiftF8;
        private TextBox textBox2;
        private ComboBox comboBox2;
        private Button button2;
        private Button button13;
        private Button button11;
        private Button button10;
        private Button button9;
        private Button button8;
        private Button button7;
        private Panel panel3;
        private Label label14;
        private Panel quickPanel2;
        private Button button22;
        private Button button21;
        private Button PreviousAppointment;
        private ComboBox mrCmbBx;
        private Button NextAppointment;
        private ComboBox providerCmbBx;
        private TextBox mrStartDateTimeTB;
        private Panel panel4;
        private Button button3;
        private Button button6;
        private Button button5;
        private Button button4;
        private TextBox textBox1;
        private Button editBtn;
        private Label top_name;
        private Button btnAddAddendum;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private TabControl tabControl2;
        private TabPage tabPage1;
        private GroupBox oldgbSP;
        private Label label1;
        /// <summary>
        /// op_0 to op_20 repeat the sp_ layout index for index, except that the Mono PD column and
        /// the notes box sit five pixels further left.
        /// </summary>
        private TextBox op_20;
        private TextBox op_10;
        private TextBox op_0;
        private TextBox op_9;
        private TextBox op_7;
        private TextBox op_8;
        private TextBox op_6;
        private TextBox op_5;
        private TextBox op_4;
        private TextBox op_3;
        private TextBox op_2;
        private TextBox op_18;
        private TextBox op_19;
        private TextBox op_12;
        private TextBox op_13;
        private TextBox op_16;
        private TextBox op_15;
        private TextBox op_14;
        private TextBox op_17;
        private TextBox op_11;
        private TextBox op_1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        /// <summary>
        /// Like oldtc_CL, tcSP and tcCL, it draws its own tab headers (OwnerDrawFixed) in its
        /// DrawItem handler; all radio buttons in the old contact lens group start disabled.
        /// </summary>
        private TabControl oldtc_SP;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private GroupBox oldgbCL;
        private Panel panel5;
        private RadioButton radioButton5;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private RadioButton radioButton9;
        private TabControl oldtc_CL;
        private Panel panel6;
        private RadioButton oldclrxGasPerm;
        private RadioButton oldclrxMultiToric;
        private RadioButton oldclrxMulti;
        private RadioButton oldclrxBi;
        private RadioButton oldclrxToric;
        private RadioButton oldclrxSph;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private CheckBox chkSummaryTab;
        private normeto.libs.NORMETOCheckBox mcsCompleteCB;
        /// <summary>
        /// Uses a spin control rather than a drop-down calendar and shows month/day/year with
        /// 12-hour time and AM/PM; mrEndDateTimeCB beside it has its own CheckedChanged handler.
        /// </summary>
        private DateTimePicker mrEndDateTimePicker;
        private Label mrStartDateTimeLbl;
        private Label mrEndDateTimeLbl;
        private CheckBox mrEndDateTimeCB;
        private Button btnQKEmail;
        private TextBox txtPageTimer;
        private Button btnNotes;
        /// <summary>
        /// Columns run Category, Total, Required, Filled, the last at default width; selection is
        /// full-row and single, and the list starts hidden.
        /// </summary>
        private ListViewRFP listView2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

        /// <summary>
        /// Handler names often differ from control names, so search by handler: btnVertexCalc calls
        /// button12_Click_1, clOrder calls button18_Click, editBtn calls button15_Click, btnShiftF8
        /// calls button14_Click and btnAddAddendum calls button12_Click. All radio buttons in
        /// panel1 and panel2 except Rigid and Ortho-K, plus tcCL's tab change, go to reDrawCL.
        /// Controls added to the page first lie on top, so reordering Controls.Add lines changes
        /// which overlapping control shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage));
            this.cmReOrderAll = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lineUpFieldsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reOrderPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableSnapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hidePanelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reOrderAll = new System.Windows.Forms.Button();
            this.editRecsHelp = new System.Windows.Forms.Button();
            this.btnCreateMedRec = new System.Windows.Forms.Button();
            this.resetTab = new System.Windows.Forms.Button();
            this.tabBackColor = new System.Windows.Forms.Button();
            this.alphaItalic = new System.Windows.Forms.Button();
            this.alphaBold = new System.Windows.Forms.Button();
            this.exampleColor = new System.Windows.Forms.Label();
            this.backColor = new System.Windows.Forms.Button();
            this.alphaColor = new System.Windows.Forms.Button();
            this.fontFamily = new System.Windows.Forms.ComboBox();
            this.alphaSize = new System.Windows.Forms.NumericUpDown();
            this.rbDrawMode = new System.Windows.Forms.RadioButton();
            this.rbSelectMode = new System.Windows.Forms.RadioButton();
            this.button16 = new System.Windows.Forms.Button();
            this.NewAppointment = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tp_pers = new System.Windows.Forms.TabPage();
            this.gbCLrx = new System.Windows.Forms.GroupBox();
            this.clOrderPanel1 = new Callaren.CLOrderPanel();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.ImportCLRX1 = new System.Windows.Forms.Button();
            this.btnClearCL = new System.Windows.Forms.Button();
            this.btnVertexCalc = new System.Windows.Forms.Button();
            this.clOrder = new System.Windows.Forms.Button();
            this.gbUseCLRX = new System.Windows.Forms.Panel();
            this.useCLX = new System.Windows.Forms.RadioButton();
            this.useCrystalRX = new System.Windows.Forms.RadioButton();
            this.useABBConcise = new System.Windows.Forms.RadioButton();
            this.useDiv = new System.Windows.Forms.RadioButton();
            this.useEdr = new System.Windows.Forms.RadioButton();
            this.useOGP = new System.Windows.Forms.RadioButton();
            this.useWIS = new System.Windows.Forms.RadioButton();
            this.btnClRename = new System.Windows.Forms.Button();
            this.btnSearchInven = new System.Windows.Forms.Button();
            this.Import_CL = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.tcCL = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.clrxScleral = new System.Windows.Forms.RadioButton();
            this.clrxGasPerm = new System.Windows.Forms.RadioButton();
            this.clrxRadioMultiToric = new System.Windows.Forms.RadioButton();
            this.clrxRadioMulti = new System.Windows.Forms.RadioButton();
            this.clrxRadioBi = new System.Windows.Forms.RadioButton();
            this.clrxRadioToric = new System.Windows.Forms.RadioButton();
            this.clrxRadioSph = new System.Windows.Forms.RadioButton();
            this.gbSPrx = new System.Windows.Forms.GroupBox();
            this.button12 = new System.Windows.Forms.Button();
            this.ImportSPRX1 = new System.Windows.Forms.Button();
            this.clearSP = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.btnSpRename = new System.Windows.Forms.Button();
            this.Import_SP = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.sp_20 = new System.Windows.Forms.TextBox();
            this.sp_10 = new System.Windows.Forms.TextBox();
            this.sp_0 = new System.Windows.Forms.TextBox();
            this.sp_9 = new System.Windows.Forms.TextBox();
            this.sp_7 = new System.Windows.Forms.TextBox();
            this.sp_8 = new System.Windows.Forms.TextBox();
            this.sp_6 = new System.Windows.Forms.TextBox();
            this.sp_5 = new System.Windows.Forms.TextBox();
            this.sp_4 = new System.Windows.Forms.TextBox();
            this.sp_3 = new System.Windows.Forms.TextBox();
            this.sp_2 = new System.Windows.Forms.TextBox();
            this.sp_18 = new System.Windows.Forms.TextBox();
            this.sp_19 = new System.Windows.Forms.TextBox();
            this.sp_12 = new System.Windows.Forms.TextBox();
            this.sp_13 = new System.Windows.Forms.TextBox();
            this.sp_16 = new System.Windows.Forms.TextBox();
            this.sp_15 = new System.Windows.Forms.TextBox();
            this.sp_14 = new System.Windows.Forms.TextBox();
            this.sp_17 = new System.Windows.Forms.TextBox();
            this.sp_11 = new System.Windows.Forms.TextBox();
            this.sp_1 = new System.Windows.Forms.TextBox();
            this.label220 = new System.Windows.Forms.Label();
            this.label221 = new System.Windows.Forms.Label();
            this.label222 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label213 = new System.Windows.Forms.Label();
            this.label214 = new System.Windows.Forms.Label();
            this.label215 = new System.Windows.Forms.Label();
            this.label216 = new System.Windows.Forms.Label();
            this.label217 = new System.Windows.Forms.Label();
            this.label218 = new System.Windows.Forms.Label();
            this.label219 = new System.Windows.Forms.Label();
            this.label223 = new System.Windows.Forms.Label();
            this.tcSP = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.tp_arra = new System.Windows.Forms.TabPage();
            this.tabPage22 = new System.Windows.Forms.TabPage();
            this.tabPage23 = new System.Windows.Forms.TabPage();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.quickKeyPanel = new System.Windows.Forms.Panel();
            this.btnQKOff = new System.Windows.Forms.Button();
            this.btnQKRX = new System.Windows.Forms.Button();
            this.btnQKProc = new System.Windows.Forms.Button();
            this.btnQKObs = new System.Windows.Forms.Button();
            this.btnQKExtern = new System.Windows.Forms.Button();
            this.btnQKDrug = new System.Windows.Forms.Button();
            this.btnQKDiag = new System.Windows.Forms.Button();
            this.btnQKTask = new System.Windows.Forms.Button();
            this.btnQKAlerts = new System.Windows.Forms.Button();
            this.btnShiftF8 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.quickPanel2 = new System.Windows.Forms.Panel();
            this.button22 = new System.Windows.Forms.Button();
            this.button21 = new System.Windows.Forms.Button();
            this.PreviousAppointment = new System.Windows.Forms.Button();
            this.mrCmbBx = new System.Windows.Forms.ComboBox();
            this.NextAppointment = new System.Windows.Forms.Button();
            this.providerCmbBx = new System.Windows.Forms.ComboBox();
            this.mrStartDateTimeTB = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.editBtn = new System.Windows.Forms.Button();
            this.top_name = new System.Windows.Forms.Label();
            this.btnAddAddendum = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.oldgbSP = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.op_20 = new System.Windows.Forms.TextBox();
            this.op_10 = new System.Windows.Forms.TextBox();
            this.op_0 = new System.Windows.Forms.TextBox();
            this.op_9 = new System.Windows.Forms.TextBox();
            this.op_7 = new System.Windows.Forms.TextBox();
            this.op_8 = new System.Windows.Forms.TextBox();
            this.op_6 = new System.Windows.Forms.TextBox();
            this.op_5 = new System.Windows.Forms.TextBox();
            this.op_4 = new System.Windows.Forms.TextBox();
            this.op_3 = new System.Windows.Forms.TextBox();
            this.op_2 = new System.Windows.Forms.TextBox();
            this.op_18 = new System.Windows.Forms.TextBox();
            this.op_19 = new System.Windows.Forms.TextBox();
            this.op_12 = new System.Windows.Forms.TextBox();
            this.op_13 = new System.Windows.Forms.TextBox();
            this.op_16 = new System.Windows.Forms.TextBox();
            this.op_15 = new System.Windows.Forms.TextBox();
            this.op_14 = new System.Windows.Forms.TextBox();
            this.op_17 = new System.Windows.Forms.TextBox();
            this.op_11 = new System.Windows.Forms.TextBox();
            this.op_1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.oldtc_SP = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.oldgbCL = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.oldtc_CL = new System.Windows.Forms.TabControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.oldclrxGasPerm = new System.Windows.Forms.RadioButton();
            this.oldclrxMultiToric = new System.Windows.Forms.RadioButton();
            this.oldclrxMulti = new System.Windows.Forms.RadioButton();
            this.oldclrxBi = new System.Windows.Forms.RadioButton();
            this.oldclrxToric = new System.Windows.Forms.RadioButton();
            this.oldclrxSph = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.chkSummaryTab = new System.Windows.Forms.CheckBox();
            this.mcsCompleteCB = new normeto.libs.NORMETOCheckBox();
            this.mrEndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.mrStartDateTimeLbl = new System.Windows.Forms.Label();
            this.mrEndDateTimeLbl = new System.Windows.Forms.Label();
            this.mrEndDateTimeCB = new System.Windows.Forms.CheckBox();
            this.btnQKEmail = new System.Windows.Forms.Button();
            this.txtPageTimer = new System.Windows.Forms.TextBox();
            this.listView2 = new ListViewRFP();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnNotes = new System.Windows.Forms.Button();
            this.cmReOrderAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alphaSize)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tp_pers.SuspendLayout();
            this.gbCLrx.SuspendLayout();
            this.gbUseCLRX.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbSPrx.SuspendLayout();
            this.tcSP.SuspendLayout();
            this.quickPanel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.oldgbSP.SuspendLayout();
            this.oldtc_SP.SuspendLayout();
            this.oldgbCL.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmReOrderAll
            // 
            this.cmReOrderAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineUpFieldsMenuItem,
            this.reOrderPageMenuItem,
            this.enableGridMenuItem,
            this.enableSnapMenuItem,
            this.hidePanelsToolStripMenuItem});
            this.cmReOrderAll.Name = "cmReOrderAll";
            this.cmReOrderAll.Size = new System.Drawing.Size(168, 114);
            this.cmReOrderAll.Opening += new System.ComponentModel.CancelEventHandler(this.cmReOrderAll_Opening);
            // 
            // lineUpFieldsMenuItem
            // 
            this.lineUpFieldsMenuItem.Name = "lineUpFieldsMenuItem";
            this.lineUpFieldsMenuItem.Size = new System.Drawing.Size(167, 22);
            this.lineUpFieldsMenuItem.Text = "Line Up Fields";
            this.lineUpFieldsMenuItem.Click += new System.EventHandler(this.snapGrid);
            // 
            // reOrderPageMenuItem
            // 
            this.reOrderPageMenuItem.Name = "reOrderPageMenuItem";
            this.reOrderPageMenuItem.Size = new System.Drawing.Size(167, 22);
            this.reOrderPageMenuItem.Text = "ReOrder Tab Page";
            this.reOrderPageMenuItem.Click += new System.EventHandler(this.reOrderPage);
            // 
            // enableGridMenuItem
            // 
            this.enableGridMenuItem.Name = "enableGridMenuItem";
            this.enableGridMenuItem.Size = new System.Drawing.Size(167, 22);
            this.enableGridMenuItem.Text = "Enable Grid";
            this.enableGridMenuItem.Click += new System.EventHandler(this.enableGrid);
            // 
            // enableSnapMenuItem
            // 
            this.enableSnapMenuItem.Name = "enableSnapMenuItem";
            this.enableSnapMenuItem.Size = new System.Drawing.Size(167, 22);
            this.enableSnapMenuItem.Text = "Enable Snapping";
            this.enableSnapMenuItem.Click += new System.EventHandler(this.enableSnapping);
            // 
            // hidePanelsToolStripMenuItem
            // 
            this.hidePanelsToolStripMenuItem.Name = "hidePanelsToolStripMenuItem";
            this.hidePanelsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.hidePanelsToolStripMenuItem.Text = "Hide Panels";
            this.hidePanelsToolStripMenuItem.Click += new System.EventHandler(this.hidePanelsToolStripMenuItem_Click);
            // 
            // reOrderAll
            // 
            this.reOrderAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.reOrderAll.BackColor = System.Drawing.SystemColors.Control;
            this.reOrderAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("reOrderAll.BackgroundImage")));
            this.reOrderAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.reOrderAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reOrderAll.Location = new System.Drawing.Point(79, 586);
            this.reOrderAll.Name = "reOrderAll";
            this.reOrderAll.Size = new System.Drawing.Size(30, 23);
            this.reOrderAll.TabIndex = 51;
            this.reOrderAll.UseVisualStyleBackColor = false;
            this.reOrderAll.Visible = false;
            this.reOrderAll.Click += new System.EventHandler(this.reOrderAll_Click);
            // 
            // editRecsHelp
            // 
            this.editRecsHelp.BackColor = System.Drawing.Color.Navy;
            this.editRecsHelp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editRecsHelp.ForeColor = System.Drawing.Color.White;
            this.editRecsHelp.Location = new System.Drawing.Point(649, 11);
            this.editRecsHelp.Name = "editRecsHelp";
            this.editRecsHelp.Size = new System.Drawing.Size(51, 24);
            this.editRecsHelp.TabIndex = 49;
            this.editRecsHelp.Text = "HELP";
            this.editRecsHelp.UseVisualStyleBackColor = false;
            this.editRecsHelp.Visible = false;
            this.editRecsHelp.Click += new System.EventHandler(this.editRecsHelp_Click);
            // 
            // btnCreateMedRec
            // 
            this.btnCreateMedRec.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.btnCreateMedRec.ForeColor = System.Drawing.Color.White;
            this.btnCreateMedRec.Location = new System.Drawing.Point(394, 3);
            this.btnCreateMedRec.Name = "btnCreateMedRec";
            this.btnCreateMedRec.Size = new System.Drawing.Size(246, 26);
            this.btnCreateMedRec.TabIndex = 50;
            this.btnCreateMedRec.Text = "Create Medical Record";
            this.btnCreateMedRec.UseVisualStyleBackColor = false;
            this.btnCreateMedRec.Visible = false;
            this.btnCreateMedRec.Click += new System.EventHandler(this.btnCreateMedRec_Click);
            // 
            // resetTab
            // 
            this.resetTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resetTab.BackColor = System.Drawing.Color.White;
            this.resetTab.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resetTab.Location = new System.Drawing.Point(1, 586);
            this.resetTab.Name = "resetTab";
            this.resetTab.Size = new System.Drawing.Size(52, 23);
            this.resetTab.TabIndex = 48;
            this.resetTab.Text = "RESET";
            this.resetTab.UseVisualStyleBackColor = false;
            this.resetTab.Visible = false;
            this.resetTab.Click += new System.EventHandler(this.resetTab_Click);
            // 
            // tabBackColor
            // 
            this.tabBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tabBackColor.BackColor = System.Drawing.SystemColors.Control;
            this.tabBackColor.Location = new System.Drawing.Point(53, 586);
            this.tabBackColor.Name = "tabBackColor";
            this.tabBackColor.Size = new System.Drawing.Size(26, 23);
            this.tabBackColor.TabIndex = 47;
            this.tabBackColor.UseVisualStyleBackColor = false;
            this.tabBackColor.Visible = false;
            this.tabBackColor.BackColorChanged += new System.EventHandler(this.tabBackColor_BackColorChanged);
            this.tabBackColor.Click += new System.EventHandler(this.tabBackColor_Click);
            // 
            // alphaItalic
            // 
            this.alphaItalic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.alphaItalic.BackColor = System.Drawing.Color.White;
            this.alphaItalic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alphaItalic.Location = new System.Drawing.Point(992, 586);
            this.alphaItalic.Name = "alphaItalic";
            this.alphaItalic.Size = new System.Drawing.Size(16, 22);
            this.alphaItalic.TabIndex = 46;
            this.alphaItalic.Text = "I";
            this.alphaItalic.UseVisualStyleBackColor = false;
            this.alphaItalic.Visible = false;
            this.alphaItalic.Click += new System.EventHandler(this.alphaBold_Click);
            // 
            // alphaBold
            // 
            this.alphaBold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.alphaBold.BackColor = System.Drawing.Color.White;
            this.alphaBold.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.alphaBold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alphaBold.Location = new System.Drawing.Point(976, 586);
            this.alphaBold.Name = "alphaBold";
            this.alphaBold.Size = new System.Drawing.Size(16, 22);
            this.alphaBold.TabIndex = 45;
            this.alphaBold.Text = "B";
            this.alphaBold.UseVisualStyleBackColor = false;
            this.alphaBold.Visible = false;
            this.alphaBold.Click += new System.EventHandler(this.alphaBold_Click);
            // 
            // exampleColor
            // 
            this.exampleColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exampleColor.AutoSize = true;
            this.exampleColor.BackColor = System.Drawing.SystemColors.Control;
            this.exampleColor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exampleColor.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.exampleColor.Location = new System.Drawing.Point(638, 568);
            this.exampleColor.Name = "exampleColor";
            this.exampleColor.Size = new System.Drawing.Size(333, 16);
            this.exampleColor.TabIndex = 44;
            this.exampleColor.Text = "Background Color, Text Color, Font Size, Font Style";
            this.exampleColor.Visible = false;
            // 
            // backColor
            // 
            this.backColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.backColor.BackColor = System.Drawing.SystemColors.Control;
            this.backColor.Location = new System.Drawing.Point(707, 586);
            this.backColor.Name = "backColor";
            this.backColor.Size = new System.Drawing.Size(26, 23);
            this.backColor.TabIndex = 41;
            this.backColor.UseVisualStyleBackColor = false;
            this.backColor.Visible = false;
            this.backColor.BackColorChanged += new System.EventHandler(this.backColor_BackColorChanged);
            this.backColor.Click += new System.EventHandler(this.backColor_Click);
            // 
            // alphaColor
            // 
            this.alphaColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.alphaColor.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.alphaColor.Location = new System.Drawing.Point(734, 586);
            this.alphaColor.Name = "alphaColor";
            this.alphaColor.Size = new System.Drawing.Size(26, 23);
            this.alphaColor.TabIndex = 38;
            this.alphaColor.UseVisualStyleBackColor = false;
            this.alphaColor.Visible = false;
            this.alphaColor.BackColorChanged += new System.EventHandler(this.alphaColor_BackColorChanged);
            this.alphaColor.Click += new System.EventHandler(this.alphaColor_Click);
            // 
            // fontFamily
            // 
            this.fontFamily.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fontFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontFamily.FormattingEnabled = true;
            this.fontFamily.Location = new System.Drawing.Point(803, 585);
            this.fontFamily.Name = "fontFamily";
            this.fontFamily.Size = new System.Drawing.Size(172, 24);
            this.fontFamily.TabIndex = 40;
            this.fontFamily.Visible = false;
            this.fontFamily.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // alphaSize
            // 
            this.alphaSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.alphaSize.DecimalPlaces = 1;
            this.alphaSize.Location = new System.Drawing.Point(760, 587);
            this.alphaSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.alphaSize.Name = "alphaSize";
            this.alphaSize.Size = new System.Drawing.Size(44, 22);
            this.alphaSize.TabIndex = 39;
            this.alphaSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.alphaSize.Visible = false;
            this.alphaSize.ValueChanged += new System.EventHandler(this.alphaSize_ValueChanged);
            // 
            // rbDrawMode
            // 
            this.rbDrawMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbDrawMode.AutoSize = true;
            this.rbDrawMode.Location = new System.Drawing.Point(896, 588);
            this.rbDrawMode.Name = "rbDrawMode";
            this.rbDrawMode.Size = new System.Drawing.Size(55, 20);
            this.rbDrawMode.TabIndex = 37;
            this.rbDrawMode.Text = "Draw";
            this.rbDrawMode.UseVisualStyleBackColor = true;
            this.rbDrawMode.Visible = false;
            this.rbDrawMode.CheckedChanged += new System.EventHandler(this.rbDrawMode_CheckedChanged);
            // 
            // rbSelectMode
            // 
            this.rbSelectMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbSelectMode.AutoSize = true;
            this.rbSelectMode.Checked = true;
            this.rbSelectMode.Location = new System.Drawing.Point(830, 588);
            this.rbSelectMode.Name = "rbSelectMode";
            this.rbSelectMode.Size = new System.Drawing.Size(63, 20);
            this.rbSelectMode.TabIndex = 36;
            this.rbSelectMode.TabStop = true;
            this.rbSelectMode.Text = "Select";
            this.rbSelectMode.UseVisualStyleBackColor = true;
            this.rbSelectMode.Visible = false;
            this.rbSelectMode.CheckedChanged += new System.EventHandler(this.rbSelectMode_CheckedChanged);
            // 
            // button16
            // 
            this.button16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button16.BackColor = System.Drawing.Color.Navy;
            this.button16.ForeColor = System.Drawing.Color.White;
            this.button16.Location = new System.Drawing.Point(602, 585);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(105, 24);
            this.button16.TabIndex = 35;
            this.button16.Text = "Change Font";
            this.button16.UseVisualStyleBackColor = false;
            this.button16.Visible = false;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // NewAppointment
            // 
            this.NewAppointment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NewAppointment.BackColor = System.Drawing.Color.Navy;
            this.NewAppointment.ForeColor = System.Drawing.Color.White;
            this.NewAppointment.Location = new System.Drawing.Point(832, 586);
            this.NewAppointment.Name = "NewAppointment";
            this.NewAppointment.Size = new System.Drawing.Size(91, 24);
            this.NewAppointment.TabIndex = 3;
            this.NewAppointment.Text = "Old Records";
            this.NewAppointment.UseVisualStyleBackColor = false;
            this.NewAppointment.Click += new System.EventHandler(this.NewAppointment_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tp_pers);
            this.tabControl1.Controls.Add(this.tp_arra);
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.ItemSize = new System.Drawing.Size(100, 30);
            this.tabControl1.Location = new System.Drawing.Point(0, 72);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(999, 491);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Deselected);
            this.tabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseDown);
            // 
            // tp_pers
            // 
            this.tp_pers.BackColor = System.Drawing.SystemColors.Control;
            this.tp_pers.Controls.Add(this.gbCLrx);
            this.tp_pers.Controls.Add(this.gbSPrx);
            this.tp_pers.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tp_pers.Location = new System.Drawing.Point(4, 34);
            this.tp_pers.Name = "tp_pers";
            this.tp_pers.Size = new System.Drawing.Size(991, 453);
            this.tp_pers.TabIndex = 6;
            this.tp_pers.Text = "Prescription";
            // 
            // gbCLrx
            // 
            this.gbCLrx.Controls.Add(this.clOrderPanel1);
            this.gbCLrx.Controls.Add(this.checkBox3);
            this.gbCLrx.Controls.Add(this.ImportCLRX1);
            this.gbCLrx.Controls.Add(this.btnClearCL);
            this.gbCLrx.Controls.Add(this.btnVertexCalc);
            this.gbCLrx.Controls.Add(this.clOrder);
            this.gbCLrx.Controls.Add(this.gbUseCLRX);
            this.gbCLrx.Controls.Add(this.btnClRename);
            this.gbCLrx.Controls.Add(this.btnSearchInven);
            this.gbCLrx.Controls.Add(this.Import_CL);
            this.gbCLrx.Controls.Add(this.panel2);
            this.gbCLrx.Controls.Add(this.tcCL);
            this.gbCLrx.Controls.Add(this.panel1);
            this.gbCLrx.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.gbCLrx.Location = new System.Drawing.Point(0, 184);
            this.gbCLrx.Name = "gbCLrx";
            this.gbCLrx.Size = new System.Drawing.Size(987, 344);
            this.gbCLrx.TabIndex = 122;
            this.gbCLrx.TabStop = false;
            // 
            // clOrderPanel1
            // 
            this.clOrderPanel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.clOrderPanel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clOrderPanel1.ForeColor = System.Drawing.Color.Navy;
            this.clOrderPanel1.Location = new System.Drawing.Point(674, 63);
            this.clOrderPanel1.Name = "clOrderPanel1";
            this.clOrderPanel1.Size = new System.Drawing.Size(315, 26);
            this.clOrderPanel1.TabIndex = 509;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(3, 18);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(96, 20);
            this.checkBox3.TabIndex = 508;
            this.checkBox3.Text = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // ImportCLRX1
            // 
            this.ImportCLRX1.BackColor = System.Drawing.Color.Navy;
            this.ImportCLRX1.ForeColor = System.Drawing.Color.White;
            this.ImportCLRX1.Location = new System.Drawing.Point(739, 14);
            this.ImportCLRX1.Name = "ImportCLRX1";
            this.ImportCLRX1.Size = new System.Drawing.Size(95, 24);
            this.ImportCLRX1.TabIndex = 507;
            this.ImportCLRX1.Text = "CLRX 1";
            this.ImportCLRX1.UseVisualStyleBackColor = false;
            this.ImportCLRX1.Click += new System.EventHandler(this.ImportCLRX1_Click);
            // 
            // btnClearCL
            // 
            this.btnClearCL.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnClearCL.ForeColor = System.Drawing.Color.White;
            this.btnClearCL.Location = new System.Drawing.Point(930, 14);
            this.btnClearCL.Name = "btnClearCL";
            this.btnClearCL.Size = new System.Drawing.Size(57, 24);
            this.btnClearCL.TabIndex = 505;
            this.btnClearCL.Text = "clear";
            this.btnClearCL.UseVisualStyleBackColor = false;
            this.btnClearCL.Click += new System.EventHandler(this.btnClearCL_Click);
            // 
            // btnVertexCalc
            // 
            this.btnVertexCalc.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnVertexCalc.ForeColor = System.Drawing.Color.White;
            this.btnVertexCalc.Location = new System.Drawing.Point(451, 14);
            this.btnVertexCalc.Name = "btnVertexCalc";
            this.btnVertexCalc.Size = new System.Drawing.Size(100, 23);
            this.btnVertexCalc.TabIndex = 501;
            this.btnVertexCalc.Text = "Vertex Calc";
            this.btnVertexCalc.UseVisualStyleBackColor = false;
            this.btnVertexCalc.Click += new System.EventHandler(this.button12_Click_1);
            // 
            // clOrder
            // 
            this.clOrder.BackColor = System.Drawing.Color.Navy;
            this.clOrder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clOrder.ForeColor = System.Drawing.Color.White;
            this.clOrder.Location = new System.Drawing.Point(834, 14);
            this.clOrder.Name = "clOrder";
            this.clOrder.Size = new System.Drawing.Size(89, 24);
            this.clOrder.TabIndex = 504;
            this.clOrder.Text = "Orders";
            this.clOrder.UseVisualStyleBackColor = false;
            this.clOrder.Click += new System.EventHandler(this.button18_Click);
            // 
            // gbUseCLRX
            // 
            this.gbUseCLRX.Controls.Add(this.useCLX);
            this.gbUseCLRX.Controls.Add(this.useCrystalRX);
            this.gbUseCLRX.Controls.Add(this.useABBConcise);
            this.gbUseCLRX.Controls.Add(this.useDiv);
            this.gbUseCLRX.Controls.Add(this.useEdr);
            this.gbUseCLRX.Controls.Add(this.useOGP);
            this.gbUseCLRX.Controls.Add(this.useWIS);
            this.gbUseCLRX.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbUseCLRX.Location = new System.Drawing.Point(432, 39);
            this.gbUseCLRX.Name = "gbUseCLRX";
            this.gbUseCLRX.Size = new System.Drawing.Size(395, 24);
            this.gbUseCLRX.TabIndex = 405;
            // 
            // useCLX
            // 
            this.useCLX.AutoSize = true;
            this.useCLX.Location = new System.Drawing.Point(171, 2);
            this.useCLX.Name = "useCLX";
            this.useCLX.Size = new System.Drawing.Size(49, 20);
            this.useCLX.TabIndex = 411;
            this.useCLX.Text = "CLX";
            this.useCLX.UseVisualStyleBackColor = true;
            this.useCLX.CheckedChanged += new System.EventHandler(this.useCLX_CheckedChanged);
            // 
            // useCrystalRX
            // 
            this.useCrystalRX.AutoSize = true;
            this.useCrystalRX.Checked = true;
            this.useCrystalRX.Location = new System.Drawing.Point(3, 3);
            this.useCrystalRX.Name = "useCrystalRX";
            this.useCrystalRX.Size = new System.Drawing.Size(84, 20);
            this.useCrystalRX.TabIndex = 404;
            this.useCrystalRX.TabStop = true;
            this.useCrystalRX.Text = "default RX";
            this.useCrystalRX.UseVisualStyleBackColor = true;
            this.useCrystalRX.CheckedChanged += new System.EventHandler(this.useCrystalRX_CheckedChanged);
            // 
            // useABBConcise
            // 
            this.useABBConcise.AutoSize = true;
            this.useABBConcise.Location = new System.Drawing.Point(103, 3);
            this.useABBConcise.Name = "useABBConcise";
            this.useABBConcise.Size = new System.Drawing.Size(53, 20);
            this.useABBConcise.TabIndex = 405;
            this.useABBConcise.Text = "ABB";
            this.useABBConcise.UseVisualStyleBackColor = true;
            this.useABBConcise.CheckedChanged += new System.EventHandler(this.useABBConcise_CheckedChanged);
            // 
            // useDiv
            // 
            this.useDiv.AutoSize = true;
            this.useDiv.Location = new System.Drawing.Point(339, 2);
            this.useDiv.Name = "useDiv";
            this.useDiv.Size = new System.Drawing.Size(68, 20);
            this.useDiv.TabIndex = 409;
            this.useDiv.Text = "Div Opt";
            this.useDiv.UseVisualStyleBackColor = true;
            this.useDiv.CheckedChanged += new System.EventHandler(this.useDiv_CheckedChanged);
            // 
            // useEdr
            // 
            this.useEdr.AutoSize = true;
            this.useEdr.Location = new System.Drawing.Point(219, 3);
            this.useEdr.Name = "useEdr";
            this.useEdr.Size = new System.Drawing.Size(52, 20);
            this.useEdr.TabIndex = 410;
            this.useEdr.Text = "E-Dr";
            this.useEdr.UseVisualStyleBackColor = true;
            this.useEdr.CheckedChanged += new System.EventHandler(this.useEdr_CheckedChanged);
            // 
            // useOGP
            // 
            this.useOGP.AutoSize = true;
            this.useOGP.Location = new System.Drawing.Point(155, 2);
            this.useOGP.Name = "useOGP";
            this.useOGP.Size = new System.Drawing.Size(65, 20);
            this.useOGP.TabIndex = 408;
            this.useOGP.Text = "OOGP";
            this.useOGP.UseVisualStyleBackColor = true;
            this.useOGP.CheckedChanged += new System.EventHandler(this.useOGP_CheckedChanged);
            // 
            // useWIS
            // 
            this.useWIS.AutoSize = true;
            this.useWIS.Location = new System.Drawing.Point(271, 3);
            this.useWIS.Name = "useWIS";
            this.useWIS.Size = new System.Drawing.Size(56, 20);
            this.useWIS.TabIndex = 407;
            this.useWIS.Text = "WVA";
            this.useWIS.UseVisualStyleBackColor = true;
            this.useWIS.CheckedChanged += new System.EventHandler(this.useWIS_CheckedChanged);
            // 
            // btnClRename
            // 
            this.btnClRename.BackColor = System.Drawing.Color.Navy;
            this.btnClRename.ForeColor = System.Drawing.Color.White;
            this.btnClRename.Location = new System.Drawing.Point(569, 14);
            this.btnClRename.Name = "btnClRename";
            this.btnClRename.Size = new System.Drawing.Size(75, 23);
            this.btnClRename.TabIndex = 502;
            this.btnClRename.Text = "Rename";
            this.btnClRename.UseVisualStyleBackColor = false;
            this.btnClRename.Click += new System.EventHandler(this.btnClRename_Click);
            // 
            // btnSearchInven
            // 
            this.btnSearchInven.BackColor = System.Drawing.Color.Navy;
            this.btnSearchInven.ForeColor = System.Drawing.Color.White;
            this.btnSearchInven.Location = new System.Drawing.Point(833, 39);
            this.btnSearchInven.Name = "btnSearchInven";
            this.btnSearchInven.Size = new System.Drawing.Size(127, 24);
            this.btnSearchInven.TabIndex = 506;
            this.btnSearchInven.Text = "Search Inventory";
            this.btnSearchInven.UseVisualStyleBackColor = false;
            this.btnSearchInven.Visible = false;
            this.btnSearchInven.Click += new System.EventHandler(this.btnSearchInven_Click);
            // 
            // Import_CL
            // 
            this.Import_CL.BackColor = System.Drawing.Color.Navy;
            this.Import_CL.ForeColor = System.Drawing.Color.White;
            this.Import_CL.Location = new System.Drawing.Point(644, 14);
            this.Import_CL.Name = "Import_CL";
            this.Import_CL.Size = new System.Drawing.Size(95, 24);
            this.Import_CL.TabIndex = 503;
            this.Import_CL.Text = "Last Exam";
            this.Import_CL.UseVisualStyleBackColor = false;
            this.Import_CL.Click += new System.EventHandler(this.Import_CL_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton4);
            this.panel2.Controls.Add(this.radioButton3);
            this.panel2.Controls.Add(this.radioButton2);
            this.panel2.Controls.Add(this.radioButton1);
            this.panel2.Location = new System.Drawing.Point(16, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(345, 20);
            this.panel2.TabIndex = 0;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(256, 0);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(74, 20);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "Ortho-K";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(176, 0);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(59, 20);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "Rigid";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(104, 0);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(51, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Soft";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(8, 0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(95, 20);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Disposable";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // tcCL
            // 
            this.tcCL.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcCL.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcCL.Location = new System.Drawing.Point(16, 12);
            this.tcCL.Name = "tcCL";
            this.tcCL.SelectedIndex = 0;
            this.tcCL.Size = new System.Drawing.Size(400, 24);
            this.tcCL.TabIndex = 500;
            this.tcCL.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tcCL_DrawItem);
            this.tcCL.SelectedIndexChanged += new System.EventHandler(this.reDrawCL);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.clrxScleral);
            this.panel1.Controls.Add(this.clrxGasPerm);
            this.panel1.Controls.Add(this.clrxRadioMultiToric);
            this.panel1.Controls.Add(this.clrxRadioMulti);
            this.panel1.Controls.Add(this.clrxRadioBi);
            this.panel1.Controls.Add(this.clrxRadioToric);
            this.panel1.Controls.Add(this.clrxRadioSph);
            this.panel1.Location = new System.Drawing.Point(16, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(665, 24);
            this.panel1.TabIndex = 1;
            // 
            // clrxScleral
            // 
            this.clrxScleral.AutoSize = true;
            this.clrxScleral.Location = new System.Drawing.Point(540, 2);
            this.clrxScleral.Name = "clrxScleral";
            this.clrxScleral.Size = new System.Drawing.Size(122, 20);
            this.clrxScleral.TabIndex = 6;
            this.clrxScleral.Text = "Custom Scleral";
            this.clrxScleral.Visible = false;
            this.clrxScleral.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxGasPerm
            // 
            this.clrxGasPerm.AutoSize = true;
            this.clrxGasPerm.Location = new System.Drawing.Point(448, 2);
            this.clrxGasPerm.Name = "clrxGasPerm";
            this.clrxGasPerm.Size = new System.Drawing.Size(88, 20);
            this.clrxGasPerm.TabIndex = 5;
            this.clrxGasPerm.Text = "Gas Perm";
            this.clrxGasPerm.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxRadioMultiToric
            // 
            this.clrxRadioMultiToric.AutoSize = true;
            this.clrxRadioMultiToric.Location = new System.Drawing.Point(350, 2);
            this.clrxRadioMultiToric.Name = "clrxRadioMultiToric";
            this.clrxRadioMultiToric.Size = new System.Drawing.Size(92, 20);
            this.clrxRadioMultiToric.TabIndex = 4;
            this.clrxRadioMultiToric.Text = "Multi-Toric";
            this.clrxRadioMultiToric.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxRadioMulti
            // 
            this.clrxRadioMulti.AutoSize = true;
            this.clrxRadioMulti.Location = new System.Drawing.Point(256, 2);
            this.clrxRadioMulti.Name = "clrxRadioMulti";
            this.clrxRadioMulti.Size = new System.Drawing.Size(88, 20);
            this.clrxRadioMulti.TabIndex = 3;
            this.clrxRadioMulti.Text = "Multifocal";
            this.clrxRadioMulti.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxRadioBi
            // 
            this.clrxRadioBi.AutoSize = true;
            this.clrxRadioBi.Location = new System.Drawing.Point(176, 2);
            this.clrxRadioBi.Name = "clrxRadioBi";
            this.clrxRadioBi.Size = new System.Drawing.Size(70, 20);
            this.clrxRadioBi.TabIndex = 2;
            this.clrxRadioBi.Text = "Bifocal";
            this.clrxRadioBi.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxRadioToric
            // 
            this.clrxRadioToric.AutoSize = true;
            this.clrxRadioToric.Location = new System.Drawing.Point(104, 2);
            this.clrxRadioToric.Name = "clrxRadioToric";
            this.clrxRadioToric.Size = new System.Drawing.Size(57, 20);
            this.clrxRadioToric.TabIndex = 1;
            this.clrxRadioToric.Text = "Toric";
            this.clrxRadioToric.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxRadioSph
            // 
            this.clrxRadioSph.AutoSize = true;
            this.clrxRadioSph.Checked = true;
            this.clrxRadioSph.Location = new System.Drawing.Point(8, 2);
            this.clrxRadioSph.Name = "clrxRadioSph";
            this.clrxRadioSph.Size = new System.Drawing.Size(72, 20);
            this.clrxRadioSph.TabIndex = 0;
            this.clrxRadioSph.TabStop = true;
            this.clrxRadioSph.Text = "Sphere";
            this.clrxRadioSph.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // gbSPrx
            // 
            this.gbSPrx.Controls.Add(this.button12);
            this.gbSPrx.Controls.Add(this.ImportSPRX1);
            this.gbSPrx.Controls.Add(this.clearSP);
            this.gbSPrx.Controls.Add(this.button17);
            this.gbSPrx.Controls.Add(this.btnSpRename);
            this.gbSPrx.Controls.Add(this.Import_SP);
            this.gbSPrx.Controls.Add(this.label23);
            this.gbSPrx.Controls.Add(this.sp_20);
            this.gbSPrx.Controls.Add(this.sp_10);
            this.gbSPrx.Controls.Add(this.sp_0);
            this.gbSPrx.Controls.Add(this.sp_9);
            this.gbSPrx.Controls.Add(this.sp_7);
            this.gbSPrx.Controls.Add(this.sp_8);
            this.gbSPrx.Controls.Add(this.sp_6);
            this.gbSPrx.Controls.Add(this.sp_5);
            this.gbSPrx.Controls.Add(this.sp_4);
            this.gbSPrx.Controls.Add(this.sp_3);
            this.gbSPrx.Controls.Add(this.sp_2);
            this.gbSPrx.Controls.Add(this.sp_18);
            this.gbSPrx.Controls.Add(this.sp_19);
            this.gbSPrx.Controls.Add(this.sp_12);
            this.gbSPrx.Controls.Add(this.sp_13);
            this.gbSPrx.Controls.Add(this.sp_16);
            this.gbSPrx.Controls.Add(this.sp_15);
            this.gbSPrx.Controls.Add(this.sp_14);
            this.gbSPrx.Controls.Add(this.sp_17);
            this.gbSPrx.Controls.Add(this.sp_11);
            this.gbSPrx.Controls.Add(this.sp_1);
            this.gbSPrx.Controls.Add(this.label220);
            this.gbSPrx.Controls.Add(this.label221);
            this.gbSPrx.Controls.Add(this.label222);
            this.gbSPrx.Controls.Add(this.label30);
            this.gbSPrx.Controls.Add(this.label213);
            this.gbSPrx.Controls.Add(this.label214);
            this.gbSPrx.Controls.Add(this.label215);
            this.gbSPrx.Controls.Add(this.label216);
            this.gbSPrx.Controls.Add(this.label217);
            this.gbSPrx.Controls.Add(this.label218);
            this.gbSPrx.Controls.Add(this.label219);
            this.gbSPrx.Controls.Add(this.label223);
            this.gbSPrx.Controls.Add(this.tcSP);
            this.gbSPrx.Controls.Add(this.button1);
            this.gbSPrx.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.gbSPrx.Location = new System.Drawing.Point(0, 0);
            this.gbSPrx.Name = "gbSPrx";
            this.gbSPrx.Size = new System.Drawing.Size(987, 192);
            this.gbSPrx.TabIndex = 121;
            this.gbSPrx.TabStop = false;
            this.gbSPrx.ParentChanged += new System.EventHandler(this.gbSPrx_ParentChanged);
            // 
            // button12
            // 
            this.button12.BackColor = System.Drawing.Color.Navy;
            this.button12.ForeColor = System.Drawing.Color.White;
            this.button12.Location = new System.Drawing.Point(521, 6);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(75, 24);
            this.button12.TabIndex = 406;
            this.button12.Text = "Print RX";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new System.EventHandler(this.button12_Click_2);
            // 
            // ImportSPRX1
            // 
            this.ImportSPRX1.BackColor = System.Drawing.Color.Navy;
            this.ImportSPRX1.ForeColor = System.Drawing.Color.White;
            this.ImportSPRX1.Location = new System.Drawing.Point(760, 6);
            this.ImportSPRX1.Name = "ImportSPRX1";
            this.ImportSPRX1.Size = new System.Drawing.Size(87, 24);
            this.ImportSPRX1.TabIndex = 405;
            this.ImportSPRX1.Text = "SPRX 1";
            this.ImportSPRX1.UseVisualStyleBackColor = false;
            this.ImportSPRX1.Visible = false;
            this.ImportSPRX1.Click += new System.EventHandler(this.ImportSPRX1_Click);
            // 
            // clearSP
            // 
            this.clearSP.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.clearSP.ForeColor = System.Drawing.Color.White;
            this.clearSP.Location = new System.Drawing.Point(930, 8);
            this.clearSP.Name = "clearSP";
            this.clearSP.Size = new System.Drawing.Size(57, 24);
            this.clearSP.TabIndex = 404;
            this.clearSP.Text = "clear";
            this.clearSP.UseVisualStyleBackColor = false;
            this.clearSP.Click += new System.EventHandler(this.clearSP_Click);
            // 
            // button17
            // 
            this.button17.BackColor = System.Drawing.Color.Navy;
            this.button17.ForeColor = System.Drawing.Color.White;
            this.button17.Location = new System.Drawing.Point(847, 6);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(79, 24);
            this.button17.TabIndex = 403;
            this.button17.Text = "Orders";
            this.button17.UseVisualStyleBackColor = false;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // btnSpRename
            // 
            this.btnSpRename.BackColor = System.Drawing.Color.Navy;
            this.btnSpRename.ForeColor = System.Drawing.Color.White;
            this.btnSpRename.Location = new System.Drawing.Point(598, 6);
            this.btnSpRename.Name = "btnSpRename";
            this.btnSpRename.Size = new System.Drawing.Size(75, 24);
            this.btnSpRename.TabIndex = 402;
            this.btnSpRename.Text = "Rename";
            this.btnSpRename.UseVisualStyleBackColor = false;
            this.btnSpRename.Click += new System.EventHandler(this.btnSpRename_Click);
            // 
            // Import_SP
            // 
            this.Import_SP.BackColor = System.Drawing.Color.Navy;
            this.Import_SP.ForeColor = System.Drawing.Color.White;
            this.Import_SP.Location = new System.Drawing.Point(673, 6);
            this.Import_SP.Name = "Import_SP";
            this.Import_SP.Size = new System.Drawing.Size(87, 24);
            this.Import_SP.TabIndex = 390;
            this.Import_SP.Text = "Last Exam";
            this.Import_SP.UseVisualStyleBackColor = false;
            this.Import_SP.Click += new System.EventHandler(this.Import_SP_Click);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(16, 128);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(48, 16);
            this.label23.TabIndex = 389;
            this.label23.Text = "Notes:";
            // 
            // sp_20
            // 
            this.sp_20.Location = new System.Drawing.Point(64, 128);
            this.sp_20.Multiline = true;
            this.sp_20.Name = "sp_20";
            this.sp_20.ReadOnly = true;
            this.sp_20.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sp_20.Size = new System.Drawing.Size(880, 56);
            this.sp_20.TabIndex = 388;
            // 
            // sp_10
            // 
            this.sp_10.Location = new System.Drawing.Point(2, 96);
            this.sp_10.Name = "sp_10";
            this.sp_10.ReadOnly = true;
            this.sp_10.Size = new System.Drawing.Size(96, 22);
            this.sp_10.TabIndex = 377;
            // 
            // sp_0
            // 
            this.sp_0.Location = new System.Drawing.Point(2, 49);
            this.sp_0.Name = "sp_0";
            this.sp_0.ReadOnly = true;
            this.sp_0.Size = new System.Drawing.Size(96, 22);
            this.sp_0.TabIndex = 359;
            // 
            // sp_9
            // 
            this.sp_9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sp_9.Location = new System.Drawing.Point(896, 48);
            this.sp_9.Name = "sp_9";
            this.sp_9.ReadOnly = true;
            this.sp_9.Size = new System.Drawing.Size(88, 22);
            this.sp_9.TabIndex = 375;
            // 
            // sp_7
            // 
            this.sp_7.Location = new System.Drawing.Point(704, 48);
            this.sp_7.Name = "sp_7";
            this.sp_7.ReadOnly = true;
            this.sp_7.Size = new System.Drawing.Size(88, 22);
            this.sp_7.TabIndex = 371;
            // 
            // sp_8
            // 
            this.sp_8.Location = new System.Drawing.Point(800, 48);
            this.sp_8.Name = "sp_8";
            this.sp_8.ReadOnly = true;
            this.sp_8.Size = new System.Drawing.Size(88, 22);
            this.sp_8.TabIndex = 373;
            // 
            // sp_6
            // 
            this.sp_6.Location = new System.Drawing.Point(608, 48);
            this.sp_6.Name = "sp_6";
            this.sp_6.ReadOnly = true;
            this.sp_6.Size = new System.Drawing.Size(88, 22);
            this.sp_6.TabIndex = 370;
            // 
            // sp_5
            // 
            this.sp_5.Location = new System.Drawing.Point(512, 48);
            this.sp_5.Name = "sp_5";
            this.sp_5.ReadOnly = true;
            this.sp_5.Size = new System.Drawing.Size(88, 22);
            this.sp_5.TabIndex = 367;
            // 
            // sp_4
            // 
            this.sp_4.Location = new System.Drawing.Point(416, 48);
            this.sp_4.Name = "sp_4";
            this.sp_4.ReadOnly = true;
            this.sp_4.Size = new System.Drawing.Size(88, 22);
            this.sp_4.TabIndex = 366;
            // 
            // sp_3
            // 
            this.sp_3.Location = new System.Drawing.Point(320, 48);
            this.sp_3.Name = "sp_3";
            this.sp_3.ReadOnly = true;
            this.sp_3.Size = new System.Drawing.Size(88, 22);
            this.sp_3.TabIndex = 364;
            // 
            // sp_2
            // 
            this.sp_2.Location = new System.Drawing.Point(224, 48);
            this.sp_2.Name = "sp_2";
            this.sp_2.ReadOnly = true;
            this.sp_2.Size = new System.Drawing.Size(88, 22);
            this.sp_2.TabIndex = 361;
            // 
            // sp_18
            // 
            this.sp_18.Location = new System.Drawing.Point(800, 96);
            this.sp_18.Name = "sp_18";
            this.sp_18.ReadOnly = true;
            this.sp_18.Size = new System.Drawing.Size(88, 22);
            this.sp_18.TabIndex = 384;
            // 
            // sp_19
            // 
            this.sp_19.Location = new System.Drawing.Point(896, 96);
            this.sp_19.Name = "sp_19";
            this.sp_19.ReadOnly = true;
            this.sp_19.Size = new System.Drawing.Size(88, 22);
            this.sp_19.TabIndex = 385;
            // 
            // sp_12
            // 
            this.sp_12.Location = new System.Drawing.Point(224, 96);
            this.sp_12.Name = "sp_12";
            this.sp_12.ReadOnly = true;
            this.sp_12.Size = new System.Drawing.Size(88, 22);
            this.sp_12.TabIndex = 378;
            // 
            // sp_13
            // 
            this.sp_13.Location = new System.Drawing.Point(320, 96);
            this.sp_13.Name = "sp_13";
            this.sp_13.ReadOnly = true;
            this.sp_13.Size = new System.Drawing.Size(88, 22);
            this.sp_13.TabIndex = 379;
            // 
            // sp_16
            // 
            this.sp_16.Location = new System.Drawing.Point(608, 96);
            this.sp_16.Name = "sp_16";
            this.sp_16.ReadOnly = true;
            this.sp_16.Size = new System.Drawing.Size(88, 22);
            this.sp_16.TabIndex = 382;
            // 
            // sp_15
            // 
            this.sp_15.Location = new System.Drawing.Point(512, 96);
            this.sp_15.Name = "sp_15";
            this.sp_15.ReadOnly = true;
            this.sp_15.Size = new System.Drawing.Size(88, 22);
            this.sp_15.TabIndex = 381;
            // 
            // sp_14
            // 
            this.sp_14.Location = new System.Drawing.Point(416, 96);
            this.sp_14.Name = "sp_14";
            this.sp_14.ReadOnly = true;
            this.sp_14.Size = new System.Drawing.Size(88, 22);
            this.sp_14.TabIndex = 380;
            // 
            // sp_17
            // 
            this.sp_17.Location = new System.Drawing.Point(704, 96);
            this.sp_17.Name = "sp_17";
            this.sp_17.ReadOnly = true;
            this.sp_17.Size = new System.Drawing.Size(88, 22);
            this.sp_17.TabIndex = 383;
            // 
            // sp_11
            // 
            this.sp_11.Location = new System.Drawing.Point(128, 96);
            this.sp_11.Name = "sp_11";
            this.sp_11.ReadOnly = true;
            this.sp_11.Size = new System.Drawing.Size(88, 22);
            this.sp_11.TabIndex = 377;
            // 
            // sp_1
            // 
            this.sp_1.Location = new System.Drawing.Point(128, 48);
            this.sp_1.Name = "sp_1";
            this.sp_1.ReadOnly = true;
            this.sp_1.Size = new System.Drawing.Size(88, 22);
            this.sp_1.TabIndex = 360;
            // 
            // label220
            // 
            this.label220.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label220.Location = new System.Drawing.Point(96, 96);
            this.label220.Name = "label220";
            this.label220.Size = new System.Drawing.Size(40, 24);
            this.label220.TabIndex = 358;
            this.label220.Text = "OS";
            // 
            // label221
            // 
            this.label221.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label221.Location = new System.Drawing.Point(96, 48);
            this.label221.Name = "label221";
            this.label221.Size = new System.Drawing.Size(40, 24);
            this.label221.TabIndex = 357;
            this.label221.Text = "OD";
            // 
            // label222
            // 
            this.label222.Location = new System.Drawing.Point(800, 80);
            this.label222.Name = "label222";
            this.label222.Size = new System.Drawing.Size(88, 16);
            this.label222.TabIndex = 374;
            this.label222.Text = "Near PD";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(896, 32);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(88, 16);
            this.label30.TabIndex = 386;
            this.label30.Text = "Mono PD";
            // 
            // label213
            // 
            this.label213.Location = new System.Drawing.Point(704, 32);
            this.label213.Name = "label213";
            this.label213.Size = new System.Drawing.Size(65, 16);
            this.label213.TabIndex = 376;
            this.label213.Text = "Seg Ht";
            // 
            // label214
            // 
            this.label214.Location = new System.Drawing.Point(608, 32);
            this.label214.Name = "label214";
            this.label214.Size = new System.Drawing.Size(48, 16);
            this.label214.TabIndex = 369;
            this.label214.Text = "Add";
            // 
            // label215
            // 
            this.label215.Location = new System.Drawing.Point(512, 32);
            this.label215.Name = "label215";
            this.label215.Size = new System.Drawing.Size(80, 16);
            this.label215.TabIndex = 368;
            this.label215.Text = "Hori Prism";
            // 
            // label216
            // 
            this.label216.Location = new System.Drawing.Point(416, 32);
            this.label216.Name = "label216";
            this.label216.Size = new System.Drawing.Size(73, 16);
            this.label216.TabIndex = 365;
            this.label216.Text = "Vert Prism";
            // 
            // label217
            // 
            this.label217.Location = new System.Drawing.Point(320, 32);
            this.label217.Name = "label217";
            this.label217.Size = new System.Drawing.Size(41, 16);
            this.label217.TabIndex = 363;
            this.label217.Text = "Axis";
            // 
            // label218
            // 
            this.label218.Location = new System.Drawing.Point(224, 32);
            this.label218.Name = "label218";
            this.label218.Size = new System.Drawing.Size(64, 16);
            this.label218.TabIndex = 362;
            this.label218.Text = "Cylinder";
            // 
            // label219
            // 
            this.label219.Location = new System.Drawing.Point(128, 32);
            this.label219.Name = "label219";
            this.label219.Size = new System.Drawing.Size(72, 16);
            this.label219.TabIndex = 359;
            this.label219.Text = "Sphere";
            // 
            // label223
            // 
            this.label223.Location = new System.Drawing.Point(800, 32);
            this.label223.Name = "label223";
            this.label223.Size = new System.Drawing.Size(55, 16);
            this.label223.TabIndex = 372;
            this.label223.Text = "Dist PD";
            // 
            // tcSP
            // 
            this.tcSP.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcSP.Controls.Add(this.tabPage10);
            this.tcSP.Controls.Add(this.tabPage11);
            this.tcSP.Controls.Add(this.tabPage12);
            this.tcSP.Controls.Add(this.tabPage13);
            this.tcSP.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcSP.Location = new System.Drawing.Point(16, 8);
            this.tcSP.Name = "tcSP";
            this.tcSP.SelectedIndex = 0;
            this.tcSP.Size = new System.Drawing.Size(464, 24);
            this.tcSP.TabIndex = 120;
            this.tcSP.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tcSP_DrawItem);
            this.tcSP.SelectedIndexChanged += new System.EventHandler(this.tcSP_SelectedIndexChanged);
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new System.Drawing.Point(4, 28);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(456, 0);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "Spectacle Rx 1";
            // 
            // tabPage11
            // 
            this.tabPage11.Location = new System.Drawing.Point(4, 28);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(456, 0);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Spectacle Rx 2";
            this.tabPage11.Visible = false;
            // 
            // tabPage12
            // 
            this.tabPage12.Location = new System.Drawing.Point(4, 28);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(456, 0);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Spectacle Rx 3";
            this.tabPage12.Visible = false;
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new System.Drawing.Point(4, 28);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(456, 0);
            this.tabPage13.TabIndex = 3;
            this.tabPage13.Text = "PL Sun/CL";
            this.tabPage13.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(160, 75);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 17);
            this.button1.TabIndex = 376;
            this.button1.Text = "=";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tp_arra
            // 
            this.tp_arra.BackColor = System.Drawing.SystemColors.Control;
            this.tp_arra.Font = new System.Drawing.Font("Arial", 9.75F);
            this.tp_arra.Location = new System.Drawing.Point(4, 34);
            this.tp_arra.Name = "tp_arra";
            this.tp_arra.Size = new System.Drawing.Size(991, 453);
            this.tp_arra.TabIndex = 7;
            this.tp_arra.Text = "ARRA";
            // 
            // tabPage22
            // 
            this.tabPage22.Location = new System.Drawing.Point(4, 28);
            this.tabPage22.Name = "tabPage22";
            this.tabPage22.Size = new System.Drawing.Size(392, 0);
            this.tabPage22.TabIndex = 1;
            this.tabPage22.Text = "Contact Lens Rx 1";
            // 
            // tabPage23
            // 
            this.tabPage23.Location = new System.Drawing.Point(4, 28);
            this.tabPage23.Name = "tabPage23";
            this.tabPage23.Size = new System.Drawing.Size(392, 0);
            this.tabPage23.TabIndex = 2;
            this.tabPage23.Text = "Contact Lens Rx 2";
            this.tabPage23.Visible = false;
            // 
            // tabPage14
            // 
            this.tabPage14.Location = new System.Drawing.Point(4, 28);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size(392, 0);
            this.tabPage14.TabIndex = 3;
            this.tabPage14.Text = "Contact Lens Rx 3";
            this.tabPage14.Visible = false;
            // 
            // quickKeyPanel
            // 
            this.quickKeyPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.quickKeyPanel.Location = new System.Drawing.Point(118, 20);
            this.quickKeyPanel.Name = "quickKeyPanel";
            this.quickKeyPanel.Size = new System.Drawing.Size(252, 16);
            this.quickKeyPanel.TabIndex = 406;
            this.quickKeyPanel.VisibleChanged += new System.EventHandler(this.quickKeyPanel_VisibleChanged);
            // 
            // btnQKOff
            // 
            this.btnQKOff.AutoSize = true;
            this.btnQKOff.BackColor = System.Drawing.Color.Navy;
            this.btnQKOff.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKOff.ForeColor = System.Drawing.Color.White;
            this.btnQKOff.Location = new System.Drawing.Point(657, 41);
            this.btnQKOff.Name = "btnQKOff";
            this.btnQKOff.Size = new System.Drawing.Size(33, 24);
            this.btnQKOff.TabIndex = 8;
            this.btnQKOff.Text = "Off";
            this.btnQKOff.UseVisualStyleBackColor = false;
            this.btnQKOff.Click += new System.EventHandler(this.btnQKOff_Click);
            // 
            // btnQKRX
            // 
            this.btnQKRX.AutoSize = true;
            this.btnQKRX.BackColor = System.Drawing.Color.Navy;
            this.btnQKRX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKRX.ForeColor = System.Drawing.Color.White;
            this.btnQKRX.Location = new System.Drawing.Point(969, 41);
            this.btnQKRX.Name = "btnQKRX";
            this.btnQKRX.Size = new System.Drawing.Size(31, 24);
            this.btnQKRX.TabIndex = 7;
            this.btnQKRX.Text = "RX";
            this.btnQKRX.UseVisualStyleBackColor = false;
            this.btnQKRX.Click += new System.EventHandler(this.btnQKRX_Click);
            // 
            // btnQKProc
            // 
            this.btnQKProc.AutoSize = true;
            this.btnQKProc.BackColor = System.Drawing.Color.Navy;
            this.btnQKProc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKProc.ForeColor = System.Drawing.Color.White;
            this.btnQKProc.Location = new System.Drawing.Point(879, 11);
            this.btnQKProc.Name = "btnQKProc";
            this.btnQKProc.Size = new System.Drawing.Size(42, 24);
            this.btnQKProc.TabIndex = 6;
            this.btnQKProc.Text = "Proc";
            this.btnQKProc.UseVisualStyleBackColor = false;
            this.btnQKProc.Click += new System.EventHandler(this.btnQKProc_Click);
            // 
            // btnQKObs
            // 
            this.btnQKObs.AutoSize = true;
            this.btnQKObs.BackColor = System.Drawing.Color.Navy;
            this.btnQKObs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKObs.ForeColor = System.Drawing.Color.White;
            this.btnQKObs.Location = new System.Drawing.Point(842, 11);
            this.btnQKObs.Name = "btnQKObs";
            this.btnQKObs.Size = new System.Drawing.Size(37, 24);
            this.btnQKObs.TabIndex = 5;
            this.btnQKObs.Text = "Obs";
            this.btnQKObs.UseVisualStyleBackColor = false;
            this.btnQKObs.Click += new System.EventHandler(this.btnQKObs_Click);
            // 
            // btnQKExtern
            // 
            this.btnQKExtern.AutoSize = true;
            this.btnQKExtern.BackColor = System.Drawing.Color.Navy;
            this.btnQKExtern.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKExtern.ForeColor = System.Drawing.Color.White;
            this.btnQKExtern.Location = new System.Drawing.Point(794, 11);
            this.btnQKExtern.Name = "btnQKExtern";
            this.btnQKExtern.Size = new System.Drawing.Size(48, 24);
            this.btnQKExtern.TabIndex = 4;
            this.btnQKExtern.Text = "Extern";
            this.btnQKExtern.UseVisualStyleBackColor = false;
            this.btnQKExtern.Click += new System.EventHandler(this.btnQKExtern_Click);
            // 
            // btnQKDrug
            // 
            this.btnQKDrug.AutoSize = true;
            this.btnQKDrug.BackColor = System.Drawing.Color.Navy;
            this.btnQKDrug.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKDrug.ForeColor = System.Drawing.Color.White;
            this.btnQKDrug.Location = new System.Drawing.Point(747, 11);
            this.btnQKDrug.Name = "btnQKDrug";
            this.btnQKDrug.Size = new System.Drawing.Size(47, 24);
            this.btnQKDrug.TabIndex = 3;
            this.btnQKDrug.Text = "Drugs";
            this.btnQKDrug.UseVisualStyleBackColor = false;
            this.btnQKDrug.Click += new System.EventHandler(this.btnQKDrug_Click);
            // 
            // btnQKDiag
            // 
            this.btnQKDiag.AutoSize = true;
            this.btnQKDiag.BackColor = System.Drawing.Color.Navy;
            this.btnQKDiag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKDiag.ForeColor = System.Drawing.Color.White;
            this.btnQKDiag.Location = new System.Drawing.Point(700, 11);
            this.btnQKDiag.Name = "btnQKDiag";
            this.btnQKDiag.Size = new System.Drawing.Size(47, 24);
            this.btnQKDiag.TabIndex = 2;
            this.btnQKDiag.Text = "Diags";
            this.btnQKDiag.UseVisualStyleBackColor = false;
            this.btnQKDiag.Click += new System.EventHandler(this.btnQKDiag_Click);
            // 
            // btnQKTask
            // 
            this.btnQKTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnQKTask.AutoSize = true;
            this.btnQKTask.BackColor = System.Drawing.Color.Navy;
            this.btnQKTask.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKTask.ForeColor = System.Drawing.Color.White;
            this.btnQKTask.Location = new System.Drawing.Point(46, 0);
            this.btnQKTask.Name = "btnQKTask";
            this.btnQKTask.Size = new System.Drawing.Size(45, 24);
            this.btnQKTask.TabIndex = 8;
            this.btnQKTask.Text = "Tasks";
            this.btnQKTask.UseVisualStyleBackColor = false;
            this.btnQKTask.Click += new System.EventHandler(this.btnQKTask_Click);
            // 
            // btnQKAlerts
            // 
            this.btnQKAlerts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnQKAlerts.AutoSize = true;
            this.btnQKAlerts.BackColor = System.Drawing.Color.Navy;
            this.btnQKAlerts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKAlerts.ForeColor = System.Drawing.Color.White;
            this.btnQKAlerts.Location = new System.Drawing.Point(0, 0);
            this.btnQKAlerts.Name = "btnQKAlerts";
            this.btnQKAlerts.Size = new System.Drawing.Size(46, 24);
            this.btnQKAlerts.TabIndex = 0;
            this.btnQKAlerts.Text = "Alerts";
            this.btnQKAlerts.UseVisualStyleBackColor = false;
            this.btnQKAlerts.Click += new System.EventHandler(this.btnQKAlerts_Click);
            // 
            // btnShiftF8
            // 
            this.btnShiftF8.BackColor = System.Drawing.Color.Navy;
            this.btnShiftF8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShiftF8.ForeColor = System.Drawing.Color.White;
            this.btnShiftF8.Location = new System.Drawing.Point(330, -1);
            this.btnShiftF8.Name = "btnShiftF8";
            this.btnShiftF8.Size = new System.Drawing.Size(64, 20);
            this.btnShiftF8.TabIndex = 29;
            this.btnShiftF8.Text = "Shift F8";
            this.btnShiftF8.UseVisualStyleBackColor = false;
            this.btnShiftF8.Visible = false;
            this.btnShiftF8.Click += new System.EventHandler(this.button14_Click);
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox2.Location = new System.Drawing.Point(110, 586);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(104, 22);
            this.textBox2.TabIndex = 23;
            this.textBox2.Text = "Old Rec Name";
            this.textBox2.Visible = false;
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.Leave += new System.EventHandler(this.textBox2_Leave);
            // 
            // comboBox2
            // 
            this.comboBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] {
            ""});
            this.comboBox2.Location = new System.Drawing.Point(100, 586);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(128, 24);
            this.comboBox2.TabIndex = 28;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(821, 41);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(39, 24);
            this.button2.TabIndex = 31;
            this.button2.Text = "Files";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button13
            // 
            this.button13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button13.BackColor = System.Drawing.Color.Navy;
            this.button13.ForeColor = System.Drawing.Color.White;
            this.button13.Location = new System.Drawing.Point(8, 596);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(96, 37);
            this.button13.TabIndex = 27;
            this.button13.Text = "Import Twain";
            this.button13.UseVisualStyleBackColor = false;
            this.button13.Visible = false;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.Color.Navy;
            this.button11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button11.ForeColor = System.Drawing.Color.White;
            this.button11.Location = new System.Drawing.Point(690, 41);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(37, 24);
            this.button11.TabIndex = 12;
            this.button11.Text = "Pics";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.Color.Navy;
            this.button10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.Location = new System.Drawing.Point(727, 41);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(43, 24);
            this.button10.TabIndex = 13;
            this.button10.Text = "Letter";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.Navy;
            this.button9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(770, 41);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(51, 24);
            this.button9.TabIndex = 14;
            this.button9.Text = "R Slip";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button8
            // 
            this.button8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(210, 585);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(308, 24);
            this.button8.TabIndex = 19;
            this.button8.Text = " Stop Editing and Save Changes To Database";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Visible = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button7
            // 
            this.button7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(522, 585);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(75, 24);
            this.button7.TabIndex = 16;
            this.button7.Text = "Re-Order";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel3.Location = new System.Drawing.Point(229, 580);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(608, 30);
            this.panel3.TabIndex = 19;
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 566);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(0, 16);
            this.label14.TabIndex = 510;
            // 
            // quickPanel2
            // 
            this.quickPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.quickPanel2.Controls.Add(this.btnQKTask);
            this.quickPanel2.Controls.Add(this.btnQKAlerts);
            this.quickPanel2.Location = new System.Drawing.Point(2, 585);
            this.quickPanel2.Name = "quickPanel2";
            this.quickPanel2.Size = new System.Drawing.Size(92, 24);
            this.quickPanel2.TabIndex = 123;
            // 
            // button22
            // 
            this.button22.BackColor = System.Drawing.Color.Navy;
            this.button22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button22.ForeColor = System.Drawing.Color.White;
            this.button22.Location = new System.Drawing.Point(918, 41);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(51, 24);
            this.button22.TabIndex = 16;
            this.button22.Text = "CL RX";
            this.button22.UseVisualStyleBackColor = false;
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // button21
            // 
            this.button21.BackColor = System.Drawing.Color.Navy;
            this.button21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button21.ForeColor = System.Drawing.Color.White;
            this.button21.Location = new System.Drawing.Point(860, 41);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(58, 24);
            this.button21.TabIndex = 15;
            this.button21.Text = "Spec RX";
            this.button21.UseVisualStyleBackColor = false;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // PreviousAppointment
            // 
            this.PreviousAppointment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PreviousAppointment.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.PreviousAppointment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousAppointment.ForeColor = System.Drawing.Color.Black;
            this.PreviousAppointment.Location = new System.Drawing.Point(837, 585);
            this.PreviousAppointment.Name = "PreviousAppointment";
            this.PreviousAppointment.Size = new System.Drawing.Size(25, 24);
            this.PreviousAppointment.TabIndex = 1;
            this.PreviousAppointment.Text = "<";
            this.PreviousAppointment.UseVisualStyleBackColor = false;
            this.PreviousAppointment.Visible = false;
            this.PreviousAppointment.Click += new System.EventHandler(this.PreviousAppointment_Click);
            // 
            // mrCmbBx
            // 
            this.mrCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mrCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mrCmbBx.Location = new System.Drawing.Point(861, 586);
            this.mrCmbBx.Name = "mrCmbBx";
            this.mrCmbBx.Size = new System.Drawing.Size(116, 24);
            this.mrCmbBx.TabIndex = 6;
            this.mrCmbBx.Visible = false;
            this.mrCmbBx.SelectedIndexChanged += new System.EventHandler(this.med_rec_date_SelectedIndexChanged);
            // 
            // NextAppointment
            // 
            this.NextAppointment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextAppointment.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.NextAppointment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextAppointment.ForeColor = System.Drawing.Color.Black;
            this.NextAppointment.Location = new System.Drawing.Point(976, 585);
            this.NextAppointment.Name = "NextAppointment";
            this.NextAppointment.Size = new System.Drawing.Size(25, 24);
            this.NextAppointment.TabIndex = 2;
            this.NextAppointment.Text = ">";
            this.NextAppointment.UseVisualStyleBackColor = false;
            this.NextAppointment.Visible = false;
            this.NextAppointment.Click += new System.EventHandler(this.NextAppointment_Click);
            // 
            // providerCmbBx
            // 
            this.providerCmbBx.BackColor = System.Drawing.Color.WhiteSmoke;
            this.providerCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.providerCmbBx.Location = new System.Drawing.Point(396, 5);
            this.providerCmbBx.Name = "providerCmbBx";
            this.providerCmbBx.Size = new System.Drawing.Size(244, 24);
            this.providerCmbBx.TabIndex = 8;
            this.providerCmbBx.DropDownClosed += new System.EventHandler(this.providerCmbBx_DropDownClosed);
            // 
            // mrStartDateTimeTB
            // 
            this.mrStartDateTimeTB.Location = new System.Drawing.Point(117, 42);
            this.mrStartDateTimeTB.Name = "mrStartDateTimeTB";
            this.mrStartDateTimeTB.ReadOnly = true;
            this.mrStartDateTimeTB.Size = new System.Drawing.Size(190, 22);
            this.mrStartDateTimeTB.TabIndex = 25;
            this.mrStartDateTimeTB.TabStop = false;
            this.mrStartDateTimeTB.DoubleClick += new System.EventHandler(this.mrStartDateTimeTB_DoubleClick);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.button3);
            this.panel4.Controls.Add(this.button6);
            this.panel4.Controls.Add(this.button5);
            this.panel4.Controls.Add(this.button4);
            this.panel4.Controls.Add(this.textBox1);
            this.panel4.Location = new System.Drawing.Point(0, 8);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(344, 32);
            this.panel4.TabIndex = 24;
            this.panel4.Visible = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(120, 0);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(96, 23);
            this.button3.TabIndex = 23;
            this.button3.Text = "Remove Tab";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(312, 0);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(24, 23);
            this.button6.TabIndex = 26;
            this.button6.Text = ">";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(288, 0);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(24, 23);
            this.button5.TabIndex = 25;
            this.button5.Text = "<";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(216, 0);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(72, 23);
            this.button4.TabIndex = 24;
            this.button4.Text = "New Tab";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 22);
            this.textBox1.TabIndex = 22;
            this.textBox1.Text = "Name of Tab";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            // 
            // editBtn
            // 
            this.editBtn.BackColor = System.Drawing.Color.Navy;
            this.editBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBtn.ForeColor = System.Drawing.Color.White;
            this.editBtn.Location = new System.Drawing.Point(353, -2);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(44, 20);
            this.editBtn.TabIndex = 30;
            this.editBtn.Text = "EDIT";
            this.editBtn.UseVisualStyleBackColor = false;
            this.editBtn.Visible = false;
            this.editBtn.Click += new System.EventHandler(this.button15_Click);
            // 
            // top_name
            // 
            this.top_name.AutoSize = true;
            this.top_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.top_name.Location = new System.Drawing.Point(3, -3);
            this.top_name.Name = "top_name";
            this.top_name.Size = new System.Drawing.Size(129, 20);
            this.top_name.TabIndex = 5;
            this.top_name.Text = "Name goes Here";
            this.top_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddAddendum
            // 
            this.btnAddAddendum.BackColor = System.Drawing.Color.Navy;
            this.btnAddAddendum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddAddendum.ForeColor = System.Drawing.Color.White;
            this.btnAddAddendum.Location = new System.Drawing.Point(245, -2);
            this.btnAddAddendum.Name = "btnAddAddendum";
            this.btnAddAddendum.Size = new System.Drawing.Size(108, 20);
            this.btnAddAddendum.TabIndex = 26;
            this.btnAddAddendum.Text = "Add Addendum";
            this.btnAddAddendum.UseVisualStyleBackColor = false;
            this.btnAddAddendum.Visible = false;
            this.btnAddAddendum.VisibleChanged += new System.EventHandler(this.button12_VisibleChanged);
            this.btnAddAddendum.Click += new System.EventHandler(this.button12_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(352, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(304, 18);
            this.checkBox1.TabIndex = 20;
            this.checkBox1.Text = "This tab will not use Auto-History (show previous values)";
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox2.Location = new System.Drawing.Point(352, 15);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(129, 18);
            this.checkBox2.TabIndex = 21;
            this.checkBox2.Text = "Show Shift F8 Button";
            this.checkBox2.Visible = false;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // tabControl2
            // 
            this.tabControl2.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.tabPage1);
            this.tabControl2.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl2.Location = new System.Drawing.Point(0, 104);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(999, 482);
            this.tabControl2.TabIndex = 7;
            this.tabControl2.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.Controls.Add(this.oldgbSP);
            this.tabPage1.Controls.Add(this.oldgbCL);
            this.tabPage1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(991, 453);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Prescription";
            // 
            // oldgbSP
            // 
            this.oldgbSP.Controls.Add(this.label1);
            this.oldgbSP.Controls.Add(this.op_20);
            this.oldgbSP.Controls.Add(this.op_10);
            this.oldgbSP.Controls.Add(this.op_0);
            this.oldgbSP.Controls.Add(this.op_9);
            this.oldgbSP.Controls.Add(this.op_7);
            this.oldgbSP.Controls.Add(this.op_8);
            this.oldgbSP.Controls.Add(this.op_6);
            this.oldgbSP.Controls.Add(this.op_5);
            this.oldgbSP.Controls.Add(this.op_4);
            this.oldgbSP.Controls.Add(this.op_3);
            this.oldgbSP.Controls.Add(this.op_2);
            this.oldgbSP.Controls.Add(this.op_18);
            this.oldgbSP.Controls.Add(this.op_19);
            this.oldgbSP.Controls.Add(this.op_12);
            this.oldgbSP.Controls.Add(this.op_13);
            this.oldgbSP.Controls.Add(this.op_16);
            this.oldgbSP.Controls.Add(this.op_15);
            this.oldgbSP.Controls.Add(this.op_14);
            this.oldgbSP.Controls.Add(this.op_17);
            this.oldgbSP.Controls.Add(this.op_11);
            this.oldgbSP.Controls.Add(this.op_1);
            this.oldgbSP.Controls.Add(this.label2);
            this.oldgbSP.Controls.Add(this.label3);
            this.oldgbSP.Controls.Add(this.label4);
            this.oldgbSP.Controls.Add(this.label5);
            this.oldgbSP.Controls.Add(this.label6);
            this.oldgbSP.Controls.Add(this.label7);
            this.oldgbSP.Controls.Add(this.label8);
            this.oldgbSP.Controls.Add(this.label9);
            this.oldgbSP.Controls.Add(this.label10);
            this.oldgbSP.Controls.Add(this.label11);
            this.oldgbSP.Controls.Add(this.label12);
            this.oldgbSP.Controls.Add(this.label13);
            this.oldgbSP.Controls.Add(this.oldtc_SP);
            this.oldgbSP.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.oldgbSP.Location = new System.Drawing.Point(9, 8);
            this.oldgbSP.Name = "oldgbSP";
            this.oldgbSP.Size = new System.Drawing.Size(979, 192);
            this.oldgbSP.TabIndex = 123;
            this.oldgbSP.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 389;
            this.label1.Text = "Notes:";
            // 
            // op_20
            // 
            this.op_20.Location = new System.Drawing.Point(59, 128);
            this.op_20.Multiline = true;
            this.op_20.Name = "op_20";
            this.op_20.ReadOnly = true;
            this.op_20.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.op_20.Size = new System.Drawing.Size(880, 56);
            this.op_20.TabIndex = 388;
            // 
            // op_10
            // 
            this.op_10.Location = new System.Drawing.Point(2, 96);
            this.op_10.Name = "op_10";
            this.op_10.ReadOnly = true;
            this.op_10.Size = new System.Drawing.Size(96, 22);
            this.op_10.TabIndex = 377;
            // 
            // op_0
            // 
            this.op_0.Location = new System.Drawing.Point(2, 49);
            this.op_0.Name = "op_0";
            this.op_0.ReadOnly = true;
            this.op_0.Size = new System.Drawing.Size(96, 22);
            this.op_0.TabIndex = 359;
            // 
            // op_9
            // 
            this.op_9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.op_9.Location = new System.Drawing.Point(891, 48);
            this.op_9.Name = "op_9";
            this.op_9.ReadOnly = true;
            this.op_9.Size = new System.Drawing.Size(88, 22);
            this.op_9.TabIndex = 375;
            // 
            // op_7
            // 
            this.op_7.Location = new System.Drawing.Point(704, 48);
            this.op_7.Name = "op_7";
            this.op_7.ReadOnly = true;
            this.op_7.Size = new System.Drawing.Size(88, 22);
            this.op_7.TabIndex = 371;
            // 
            // op_8
            // 
            this.op_8.Location = new System.Drawing.Point(800, 48);
            this.op_8.Name = "op_8";
            this.op_8.ReadOnly = true;
            this.op_8.Size = new System.Drawing.Size(88, 22);
            this.op_8.TabIndex = 373;
            // 
            // op_6
            // 
            this.op_6.Location = new System.Drawing.Point(608, 48);
            this.op_6.Name = "op_6";
            this.op_6.ReadOnly = true;
            this.op_6.Size = new System.Drawing.Size(88, 22);
            this.op_6.TabIndex = 370;
            // 
            // op_5
            // 
            this.op_5.Location = new System.Drawing.Point(512, 48);
            this.op_5.Name = "op_5";
            this.op_5.ReadOnly = true;
            this.op_5.Size = new System.Drawing.Size(88, 22);
            this.op_5.TabIndex = 367;
            // 
            // op_4
            // 
            this.op_4.Location = new System.Drawing.Point(416, 48);
            this.op_4.Name = "op_4";
            this.op_4.ReadOnly = true;
            this.op_4.Size = new System.Drawing.Size(88, 22);
            this.op_4.TabIndex = 366;
            // 
            // op_3
            // 
            this.op_3.Location = new System.Drawing.Point(320, 48);
            this.op_3.Name = "op_3";
            this.op_3.ReadOnly = true;
            this.op_3.Size = new System.Drawing.Size(88, 22);
            this.op_3.TabIndex = 364;
            // 
            // op_2
            // 
            this.op_2.Location = new System.Drawing.Point(224, 48);
            this.op_2.Name = "op_2";
            this.op_2.ReadOnly = true;
            this.op_2.Size = new System.Drawing.Size(88, 22);
            this.op_2.TabIndex = 361;
            // 
            // op_18
            // 
            this.op_18.Location = new System.Drawing.Point(800, 96);
            this.op_18.Name = "op_18";
            this.op_18.ReadOnly = true;
            this.op_18.Size = new System.Drawing.Size(88, 22);
            this.op_18.TabIndex = 384;
            // 
            // op_19
            // 
            this.op_19.Location = new System.Drawing.Point(891, 96);
            this.op_19.Name = "op_19";
            this.op_19.ReadOnly = true;
            this.op_19.Size = new System.Drawing.Size(88, 22);
            this.op_19.TabIndex = 385;
            // 
            // op_12
            // 
            this.op_12.Location = new System.Drawing.Point(224, 96);
            this.op_12.Name = "op_12";
            this.op_12.ReadOnly = true;
            this.op_12.Size = new System.Drawing.Size(88, 22);
            this.op_12.TabIndex = 378;
            // 
            // op_13
            // 
            this.op_13.Location = new System.Drawing.Point(320, 96);
            this.op_13.Name = "op_13";
            this.op_13.ReadOnly = true;
            this.op_13.Size = new System.Drawing.Size(88, 22);
            this.op_13.TabIndex = 379;
            // 
            // op_16
            // 
            this.op_16.Location = new System.Drawing.Point(608, 96);
            this.op_16.Name = "op_16";
            this.op_16.ReadOnly = true;
            this.op_16.Size = new System.Drawing.Size(88, 22);
            this.op_16.TabIndex = 382;
            // 
            // op_15
            // 
            this.op_15.Location = new System.Drawing.Point(512, 96);
            this.op_15.Name = "op_15";
            this.op_15.ReadOnly = true;
            this.op_15.Size = new System.Drawing.Size(88, 22);
            this.op_15.TabIndex = 381;
            // 
            // op_14
            // 
            this.op_14.Location = new System.Drawing.Point(416, 96);
            this.op_14.Name = "op_14";
            this.op_14.ReadOnly = true;
            this.op_14.Size = new System.Drawing.Size(88, 22);
            this.op_14.TabIndex = 380;
            // 
            // op_17
            // 
            this.op_17.Location = new System.Drawing.Point(704, 96);
            this.op_17.Name = "op_17";
            this.op_17.ReadOnly = true;
            this.op_17.Size = new System.Drawing.Size(88, 22);
            this.op_17.TabIndex = 383;
            // 
            // op_11
            // 
            this.op_11.Location = new System.Drawing.Point(128, 96);
            this.op_11.Name = "op_11";
            this.op_11.ReadOnly = true;
            this.op_11.Size = new System.Drawing.Size(88, 22);
            this.op_11.TabIndex = 377;
            // 
            // op_1
            // 
            this.op_1.Location = new System.Drawing.Point(128, 48);
            this.op_1.Name = "op_1";
            this.op_1.ReadOnly = true;
            this.op_1.Size = new System.Drawing.Size(88, 22);
            this.op_1.TabIndex = 360;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(96, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 24);
            this.label2.TabIndex = 358;
            this.label2.Text = "OS";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(96, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 24);
            this.label3.TabIndex = 357;
            this.label3.Text = "OD";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(800, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 374;
            this.label4.Text = "Near PD";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(891, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 386;
            this.label5.Text = "Mono PD";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(704, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 16);
            this.label6.TabIndex = 376;
            this.label6.Text = "Seg Ht";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(608, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 369;
            this.label7.Text = "Add";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(512, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 368;
            this.label8.Text = "Hori Prism";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(416, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(73, 16);
            this.label9.TabIndex = 365;
            this.label9.Text = "Vert Prism";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(320, 32);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 16);
            this.label10.TabIndex = 363;
            this.label10.Text = "Axis";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(224, 32);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 16);
            this.label11.TabIndex = 362;
            this.label11.Text = "Cylinder";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(128, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 16);
            this.label12.TabIndex = 359;
            this.label12.Text = "Sphere";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(800, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 16);
            this.label13.TabIndex = 372;
            this.label13.Text = "Dist PD";
            // 
            // oldtc_SP
            // 
            this.oldtc_SP.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.oldtc_SP.Controls.Add(this.tabPage5);
            this.oldtc_SP.Controls.Add(this.tabPage6);
            this.oldtc_SP.Controls.Add(this.tabPage7);
            this.oldtc_SP.Controls.Add(this.tabPage8);
            this.oldtc_SP.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.oldtc_SP.Location = new System.Drawing.Point(16, 8);
            this.oldtc_SP.Name = "oldtc_SP";
            this.oldtc_SP.SelectedIndex = 0;
            this.oldtc_SP.Size = new System.Drawing.Size(464, 24);
            this.oldtc_SP.TabIndex = 120;
            this.oldtc_SP.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.oldtc_SP_DrawItem);
            this.oldtc_SP.SelectedIndexChanged += new System.EventHandler(this.oldtc_SP_SelectedIndexChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 28);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(456, 0);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "Spectacle Rx 1";
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 28);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(456, 0);
            this.tabPage6.TabIndex = 1;
            this.tabPage6.Text = "Spectacle Rx 2";
            this.tabPage6.Visible = false;
            // 
            // tabPage7
            // 
            this.tabPage7.Location = new System.Drawing.Point(4, 28);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(456, 0);
            this.tabPage7.TabIndex = 2;
            this.tabPage7.Text = "Spectacle Rx 3";
            this.tabPage7.Visible = false;
            // 
            // tabPage8
            // 
            this.tabPage8.Location = new System.Drawing.Point(4, 28);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(456, 0);
            this.tabPage8.TabIndex = 3;
            this.tabPage8.Text = "PL Sun/CL";
            this.tabPage8.Visible = false;
            // 
            // oldgbCL
            // 
            this.oldgbCL.Controls.Add(this.panel5);
            this.oldgbCL.Controls.Add(this.oldtc_CL);
            this.oldgbCL.Controls.Add(this.panel6);
            this.oldgbCL.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.oldgbCL.Location = new System.Drawing.Point(9, 192);
            this.oldgbCL.Name = "oldgbCL";
            this.oldgbCL.Size = new System.Drawing.Size(979, 300);
            this.oldgbCL.TabIndex = 124;
            this.oldgbCL.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radioButton5);
            this.panel5.Controls.Add(this.radioButton7);
            this.panel5.Controls.Add(this.radioButton8);
            this.panel5.Controls.Add(this.radioButton9);
            this.panel5.Location = new System.Drawing.Point(16, 40);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(345, 20);
            this.panel5.TabIndex = 0;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Enabled = false;
            this.radioButton5.Location = new System.Drawing.Point(256, 1);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(74, 20);
            this.radioButton5.TabIndex = 3;
            this.radioButton5.Text = "Ortho-K";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Enabled = false;
            this.radioButton7.Location = new System.Drawing.Point(176, 1);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(59, 20);
            this.radioButton7.TabIndex = 2;
            this.radioButton7.Text = "Rigid";
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Enabled = false;
            this.radioButton8.Location = new System.Drawing.Point(104, 1);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(51, 20);
            this.radioButton8.TabIndex = 1;
            this.radioButton8.Text = "Soft";
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Checked = true;
            this.radioButton9.Enabled = false;
            this.radioButton9.Location = new System.Drawing.Point(8, 1);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(95, 20);
            this.radioButton9.TabIndex = 0;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "Disposable";
            // 
            // oldtc_CL
            // 
            this.oldtc_CL.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.oldtc_CL.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.oldtc_CL.Location = new System.Drawing.Point(16, 12);
            this.oldtc_CL.Name = "oldtc_CL";
            this.oldtc_CL.SelectedIndex = 0;
            this.oldtc_CL.Size = new System.Drawing.Size(400, 24);
            this.oldtc_CL.TabIndex = 150;
            this.oldtc_CL.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.oldtc_CL_DrawItem);
            this.oldtc_CL.SelectedIndexChanged += new System.EventHandler(this.oldtc_CL_SelectedIndexChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.oldclrxGasPerm);
            this.panel6.Controls.Add(this.oldclrxMultiToric);
            this.panel6.Controls.Add(this.oldclrxMulti);
            this.panel6.Controls.Add(this.oldclrxBi);
            this.panel6.Controls.Add(this.oldclrxToric);
            this.panel6.Controls.Add(this.oldclrxSph);
            this.panel6.Location = new System.Drawing.Point(16, 64);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(575, 24);
            this.panel6.TabIndex = 1;
            // 
            // oldclrxGasPerm
            // 
            this.oldclrxGasPerm.AutoSize = true;
            this.oldclrxGasPerm.Enabled = false;
            this.oldclrxGasPerm.Location = new System.Drawing.Point(453, 2);
            this.oldclrxGasPerm.Name = "oldclrxGasPerm";
            this.oldclrxGasPerm.Size = new System.Drawing.Size(88, 20);
            this.oldclrxGasPerm.TabIndex = 5;
            this.oldclrxGasPerm.Text = "Gas Perm";
            // 
            // oldclrxMultiToric
            // 
            this.oldclrxMultiToric.AutoSize = true;
            this.oldclrxMultiToric.Enabled = false;
            this.oldclrxMultiToric.Location = new System.Drawing.Point(355, 2);
            this.oldclrxMultiToric.Name = "oldclrxMultiToric";
            this.oldclrxMultiToric.Size = new System.Drawing.Size(92, 20);
            this.oldclrxMultiToric.TabIndex = 4;
            this.oldclrxMultiToric.Text = "Multi-Toric";
            // 
            // oldclrxMulti
            // 
            this.oldclrxMulti.AutoSize = true;
            this.oldclrxMulti.Enabled = false;
            this.oldclrxMulti.Location = new System.Drawing.Point(256, 2);
            this.oldclrxMulti.Name = "oldclrxMulti";
            this.oldclrxMulti.Size = new System.Drawing.Size(88, 20);
            this.oldclrxMulti.TabIndex = 3;
            this.oldclrxMulti.Text = "Multifocal";
            // 
            // oldclrxBi
            // 
            this.oldclrxBi.AutoSize = true;
            this.oldclrxBi.Enabled = false;
            this.oldclrxBi.Location = new System.Drawing.Point(176, 2);
            this.oldclrxBi.Name = "oldclrxBi";
            this.oldclrxBi.Size = new System.Drawing.Size(70, 20);
            this.oldclrxBi.TabIndex = 2;
            this.oldclrxBi.Text = "Bifocal";
            // 
            // oldclrxToric
            // 
            this.oldclrxToric.AutoSize = true;
            this.oldclrxToric.Enabled = false;
            this.oldclrxToric.Location = new System.Drawing.Point(104, 2);
            this.oldclrxToric.Name = "oldclrxToric";
            this.oldclrxToric.Size = new System.Drawing.Size(57, 20);
            this.oldclrxToric.TabIndex = 1;
            this.oldclrxToric.Text = "Toric";
            // 
            // oldclrxSph
            // 
            this.oldclrxSph.AutoSize = true;
            this.oldclrxSph.Checked = true;
            this.oldclrxSph.Enabled = false;
            this.oldclrxSph.Location = new System.Drawing.Point(8, 2);
            this.oldclrxSph.Name = "oldclrxSph";
            this.oldclrxSph.Size = new System.Drawing.Size(72, 20);
            this.oldclrxSph.TabIndex = 0;
            this.oldclrxSph.TabStop = true;
            this.oldclrxSph.Text = "Sphere";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 28);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(392, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Contact Lens Rx 1";
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 28);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(392, 0);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Contact Lens Rx 2";
            this.tabPage3.Visible = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 28);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(392, 0);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Contact Lens Rx 3";
            this.tabPage4.Visible = false;
            // 
            // chkSummaryTab
            // 
            this.chkSummaryTab.AutoSize = true;
            this.chkSummaryTab.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSummaryTab.Location = new System.Drawing.Point(505, 13);
            this.chkSummaryTab.Name = "chkSummaryTab";
            this.chkSummaryTab.Size = new System.Drawing.Size(91, 18);
            this.chkSummaryTab.TabIndex = 407;
            this.chkSummaryTab.Text = "Summary Tab";
            this.chkSummaryTab.Visible = false;
            this.chkSummaryTab.CheckedChanged += new System.EventHandler(this.chkSummaryTab_CheckedChanged);
            // 
            // mcsCompleteCB
            // 
            this.mcsCompleteCB.AutoSize = true;
            this.mcsCompleteCB.BackColor = System.Drawing.Color.LightPink;
            this.mcsCompleteCB.Enabled = false;
            this.mcsCompleteCB.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mcsCompleteCB.Location = new System.Drawing.Point(1, 18);
            this.mcsCompleteCB.Name = "mcsCompleteCB";
            this.mcsCompleteCB.Size = new System.Drawing.Size(114, 18);
            this.mcsCompleteCB.TabIndex = 53;
            this.mcsCompleteCB.Text = "Record Completed";
            this.mcsCompleteCB.UseVisualStyleBackColor = false;
            this.mcsCompleteCB.Visible = false;
            this.mcsCompleteCB.CheckedChanged += new System.EventHandler(this.mcsCompleteCB_CheckedChanged);
            // 
            // mrEndDateTimePicker
            // 
            this.mrEndDateTimePicker.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.mrEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.mrEndDateTimePicker.Location = new System.Drawing.Point(437, 42);
            this.mrEndDateTimePicker.Name = "mrEndDateTimePicker";
            this.mrEndDateTimePicker.ShowUpDown = true;
            this.mrEndDateTimePicker.Size = new System.Drawing.Size(159, 22);
            this.mrEndDateTimePicker.TabIndex = 408;
            // 
            // mrStartDateTimeLbl
            // 
            this.mrStartDateTimeLbl.AutoSize = true;
            this.mrStartDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mrStartDateTimeLbl.Location = new System.Drawing.Point(4, 44);
            this.mrStartDateTimeLbl.Name = "mrStartDateTimeLbl";
            this.mrStartDateTimeLbl.Size = new System.Drawing.Size(111, 16);
            this.mrStartDateTimeLbl.TabIndex = 409;
            this.mrStartDateTimeLbl.Text = "Start Date/Time:";
            // 
            // mrEndDateTimeLbl
            // 
            this.mrEndDateTimeLbl.AutoSize = true;
            this.mrEndDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mrEndDateTimeLbl.Location = new System.Drawing.Point(311, 44);
            this.mrEndDateTimeLbl.Name = "mrEndDateTimeLbl";
            this.mrEndDateTimeLbl.Size = new System.Drawing.Size(105, 16);
            this.mrEndDateTimeLbl.TabIndex = 410;
            this.mrEndDateTimeLbl.Text = "End Date/Time:";
            // 
            // mrEndDateTimeCB
            // 
            this.mrEndDateTimeCB.AutoSize = true;
            this.mrEndDateTimeCB.Location = new System.Drawing.Point(416, 46);
            this.mrEndDateTimeCB.Name = "mrEndDateTimeCB";
            this.mrEndDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.mrEndDateTimeCB.TabIndex = 508;
            this.mrEndDateTimeCB.UseVisualStyleBackColor = true;
            this.mrEndDateTimeCB.CheckedChanged += new System.EventHandler(this.mrEndDateTimeCB_CheckedChanged);
            // 
            // btnQKEmail
            // 
            this.btnQKEmail.AutoSize = true;
            this.btnQKEmail.BackColor = System.Drawing.Color.Navy;
            this.btnQKEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQKEmail.ForeColor = System.Drawing.Color.White;
            this.btnQKEmail.Location = new System.Drawing.Point(921, 11);
            this.btnQKEmail.Name = "btnQKEmail";
            this.btnQKEmail.Size = new System.Drawing.Size(41, 24);
            this.btnQKEmail.TabIndex = 511;
            this.btnQKEmail.Text = "Email";
            this.btnQKEmail.UseVisualStyleBackColor = false;
            this.btnQKEmail.Click += new System.EventHandler(this.btnQKEmail_Click);
            // 
            // txtPageTimer
            // 
            this.txtPageTimer.Location = new System.Drawing.Point(602, 42);
            this.txtPageTimer.Name = "txtPageTimer";
            this.txtPageTimer.ReadOnly = true;
            this.txtPageTimer.Size = new System.Drawing.Size(40, 22);
            this.txtPageTimer.TabIndex = 512;
            this.txtPageTimer.TabStop = false;
            this.txtPageTimer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // listView2
            // 
            this.listView2.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.listView2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader1,
            this.columnHeader2});
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(3, 450);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(325, 108);
            this.listView2.TabIndex = 32;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Category";
            this.columnHeader3.Width = 124;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Total";
            this.columnHeader4.Width = 46;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Required";
            this.columnHeader1.Width = 71;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Filled";
            // 
            // btnNotes
            // 
            this.btnNotes.AutoSize = true;
            this.btnNotes.BackColor = System.Drawing.Color.Navy;
            this.btnNotes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNotes.ForeColor = System.Drawing.Color.White;
            this.btnNotes.Location = new System.Drawing.Point(962, 11);
            this.btnNotes.Name = "btnNotes";
            this.btnNotes.Size = new System.Drawing.Size(45, 24);
            this.btnNotes.TabIndex = 513;
            this.btnNotes.Text = "Notes";
            this.btnNotes.UseVisualStyleBackColor = false;
            this.btnNotes.Click += new System.EventHandler(this.btnNotes_Click);
            // 
            // recPage
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnNotes);
            this.Controls.Add(this.txtPageTimer);
            this.Controls.Add(this.btnQKEmail);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.mrEndDateTimeCB);
            this.Controls.Add(this.mrEndDateTimeLbl);
            this.Controls.Add(this.mrStartDateTimeLbl);
            this.Controls.Add(this.mrEndDateTimePicker);
            this.Controls.Add(this.btnQKOff);
            this.Controls.Add(this.btnQKRX);
            this.Controls.Add(this.btnQKProc);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnQKObs);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.btnQKExtern);
            this.Controls.Add(this.quickPanel2);
            this.Controls.Add(this.btnQKDrug);
            this.Controls.Add(this.quickKeyPanel);
            this.Controls.Add(this.btnQKDiag);
            this.Controls.Add(this.mcsCompleteCB);
            this.Controls.Add(this.top_name);
            this.Controls.Add(this.reOrderAll);
            this.Controls.Add(this.editRecsHelp);
            this.Controls.Add(this.resetTab);
            this.Controls.Add(this.tabBackColor);
            this.Controls.Add(this.btnShiftF8);
            this.Controls.Add(this.alphaItalic);
            this.Controls.Add(this.alphaBold);
            this.Controls.Add(this.exampleColor);
            this.Controls.Add(this.backColor);
            this.Controls.Add(this.alphaColor);
            this.Controls.Add(this.fontFamily);
            this.Controls.Add(this.alphaSize);
            this.Controls.Add(this.rbDrawMode);
            this.Controls.Add(this.rbSelectMode);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.NewAppointment);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.button22);
            this.Controls.Add(this.button21);
            this.Controls.Add(this.PreviousAppointment);
            this.Controls.Add(this.mrCmbBx);
            this.Controls.Add(this.NextAppointment);
            this.Controls.Add(this.providerCmbBx);
            this.Controls.Add(this.mrStartDateTimeTB);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.editBtn);
            this.Controls.Add(this.btnAddAddendum);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.btnCreateMedRec);
            this.Controls.Add(this.chkSummaryTab);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "recPage";
            this.Size = new System.Drawing.Size(1008, 613);
            this.cmReOrderAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alphaSize)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tp_pers.ResumeLayout(false);
            this.gbCLrx.ResumeLayout(false);
            this.gbCLrx.PerformLayout();
            this.gbUseCLRX.ResumeLayout(false);
            this.gbUseCLRX.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbSPrx.ResumeLayout(false);
            this.gbSPrx.PerformLayout();
            this.tcSP.ResumeLayout(false);
            this.quickPanel2.ResumeLayout(false);
            this.quickPanel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.oldgbSP.ResumeLayout(false);
            this.oldgbSP.PerformLayout();
            this.oldtc_SP.ResumeLayout(false);
            this.oldgbCL.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
