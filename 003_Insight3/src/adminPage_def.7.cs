/*
 * Creates, positions and wires the defaults admin page's controls, with many buttons and panels
 * starting hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Callaren;
using normeto.libs;

namespace Insight3
{
	public partial class adminPage_def : AdminUserControl
	{
		/// <summary>
		/// The four drug panels share one location and size, so which one shows depends only on
		/// visibility.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			D = new RichTextBox();
			panelDrugInteractions = new Panel();
			interactionsListView = new NORMETOListView();
			panelDrugFormulary = new Panel();
			f9formularyListView = new NORMETOListView();
			panelDrugSystemic = new Panel();
			f9SysMedListView = new NORMETOListView();
			panelDrugSig = new Panel();
			f9MedSigListView = new NORMETOListView();
			toolTip1 = new ToolTip(components);
			groupBox1 = new GroupBox();
			buttonRefreshEyefinityList = new Button();
			btnCovertPMI = new Button();
			panelFilter = new Panel();
			comboLensMater = new ComboBox();
			comboLensStyle = new ComboBox();
			label4 = new Label();
			label1 = new Label();
			btnImportDefaults = new Button();
			btnCaptureWizard = new Button();
			cpyBillingCode = new Button();
			btnCapHelp = new Button();
			btnEqn = new Button();
			helpLink = new Button();
			restoreBtn = new Button();
			btnSort = new Button();
			addLink = new Button();
			btnImport = new Button();
			btnShowHidden = new Button();
			btnSaveBackup = new Button();
			btnImportBackup = new Button();
			btnExport = new Button();
			btnSearchStyles = new Button();
			btnRefreshVSP = new Button();
			btnEdit = new Button();
			btnRemoveBillingCode = new Button();
			btnAddBillingCode = new Button();
			defaultsComboBox = new ComboBox();
			label3 = new Label();
			defaultsTabControl = new TabControl();
			label2 = new Label();
			btnAdd = new Button();
			setDefaultButt = new Button();
			defaultsListBox = new ListBox();
			btnMoveUp = new Button();
			btnRemove = new Button();
			btnMoveDown = new Button();
			listView1 = new NORMETOListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			panelShowVSPSupportButtons = new Panel();
			panelDrugInteractions.SuspendLayout();
			panelDrugFormulary.SuspendLayout();
			panelDrugSystemic.SuspendLayout();
			panelDrugSig.SuspendLayout();
			groupBox1.SuspendLayout();
			panelFilter.SuspendLayout();
			SuspendLayout();
			// 
			// D
			// 
			D.Location = new Point(0, 0);
			D.Name = "D";
			D.Size = new Size(100, 96);
			D.TabIndex = 0;
			D.Text = "";
			// 
			// panelDrugInteractions
			// 
			panelDrugInteractions.BackColor = SystemColors.Control;
			panelDrugInteractions.Controls.Add(interactionsListView);
			panelDrugInteractions.Location = new Point(32, 120);
			panelDrugInteractions.Name = "panelDrugInteractions";
			panelDrugInteractions.Size = new Size(770, 273);
			panelDrugInteractions.TabIndex = 37;
			// 
			// interactionsListView
			// 
			interactionsListView.HideSelection = false;
			interactionsListView.Location = new Point(6, 0);
			interactionsListView.Name = "interactionsListView";
			interactionsListView.Size = new Size(771, 274);
			interactionsListView.TabIndex = 0;
			interactionsListView.UseCompatibleStateImageBehavior = false;
			interactionsListView.DoubleClick += new EventHandler(interactionsListView_DoubleClick);
			// 
			// panelDrugFormulary
			// 
			panelDrugFormulary.BackColor = SystemColors.Control;
			panelDrugFormulary.Controls.Add(f9formularyListView);
			panelDrugFormulary.Location = new Point(32, 120);
			panelDrugFormulary.Name = "panelDrugFormulary";
			panelDrugFormulary.Size = new Size(770, 273);
			panelDrugFormulary.TabIndex = 38;
			// 
			// f9formularyListView
			// 
			f9formularyListView.HideSelection = false;
			f9formularyListView.Location = new Point(6, 0);
			f9formularyListView.Name = "f9formularyListView";
			f9formularyListView.Size = new Size(771, 274);
			f9formularyListView.TabIndex = 0;
			f9formularyListView.UseCompatibleStateImageBehavior = false;
			f9formularyListView.DoubleClick += new EventHandler(f9formularyListView_DoubleClick);
			// 
			// panelDrugSystemic
			// 
			panelDrugSystemic.BackColor = SystemColors.Control;
			panelDrugSystemic.Controls.Add(f9SysMedListView);
			panelDrugSystemic.Location = new Point(32, 120);
			panelDrugSystemic.Name = "panelDrugSystemic";
			panelDrugSystemic.Size = new Size(770, 273);
			panelDrugSystemic.TabIndex = 38;
			// 
			// f9SysMedListView
			// 
			f9SysMedListView.HideSelection = false;
			f9SysMedListView.Location = new Point(6, 0);
			f9SysMedListView.Name = "f9SysMedListView";
			f9SysMedListView.Size = new Size(771, 274);
			f9SysMedListView.TabIndex = 0;
			f9SysMedListView.UseCompatibleStateImageBehavior = false;
			f9SysMedListView.DoubleClick += new EventHandler(f9SysMedListView_DoubleClick);
			// 
			// panelDrugSig
			// 
			panelDrugSig.BackColor = SystemColors.Control;
			panelDrugSig.Controls.Add(f9MedSigListView);
			panelDrugSig.Location = new Point(32, 120);
			panelDrugSig.Name = "panelDrugSig";
			panelDrugSig.Size = new Size(770, 273);
			panelDrugSig.TabIndex = 38;
			// 
			// f9MedSigListView
			// 
			f9MedSigListView.HideSelection = false;
			f9MedSigListView.Location = new Point(6, 0);
			f9MedSigListView.Name = "f9MedSigListView";
			f9MedSigListView.Size = new Size(771, 274);
			f9MedSigListView.TabIndex = 0;
			f9MedSigListView.UseCompatibleStateImageBehavior = false;
			f9MedSigListView.DoubleClick += new EventHandler(f9MedSigListView_DoubleClick);
			// 
			// groupBox1
			// 
			groupBox1.BackColor = Color.FromArgb(192, 192, 255);
			groupBox1.Controls.Add(buttonRefreshEyefinityList);
			groupBox1.Controls.Add(btnCovertPMI);
			groupBox1.Controls.Add(panelFilter);
			groupBox1.Controls.Add(btnImportDefaults);
			groupBox1.Controls.Add(btnCaptureWizard);
			groupBox1.Controls.Add(cpyBillingCode);
			groupBox1.Controls.Add(btnCapHelp);
			groupBox1.Controls.Add(btnEqn);
			groupBox1.Controls.Add(helpLink);
			groupBox1.Controls.Add(restoreBtn);
			groupBox1.Controls.Add(btnSort);
			groupBox1.Controls.Add(addLink);
			groupBox1.Controls.Add(btnImport);
			groupBox1.Controls.Add(btnShowHidden);
			groupBox1.Controls.Add(btnSaveBackup);
			groupBox1.Controls.Add(btnImportBackup);
			groupBox1.Controls.Add(btnExport);
			groupBox1.Controls.Add(btnSearchStyles);
			groupBox1.Controls.Add(btnRefreshVSP);
			groupBox1.Controls.Add(btnEdit);
			groupBox1.Controls.Add(btnRemoveBillingCode);
			groupBox1.Controls.Add(btnAddBillingCode);
			groupBox1.Controls.Add(defaultsComboBox);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(defaultsTabControl);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(btnAdd);
			groupBox1.Controls.Add(setDefaultButt);
			groupBox1.Controls.Add(defaultsListBox);
			groupBox1.Controls.Add(btnMoveUp);
			groupBox1.Controls.Add(btnRemove);
			groupBox1.Controls.Add(btnMoveDown);
			groupBox1.Controls.Add(listView1);
			groupBox1.Controls.Add(panelShowVSPSupportButtons);
			groupBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
			groupBox1.ForeColor = Color.Black;
			groupBox1.Location = new Point(0, 9);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(881, 606);
			groupBox1.TabIndex = 28;
			groupBox1.TabStop = false;
			groupBox1.Text = "Default Values";
			groupBox1.Resize += new EventHandler(groupBox1_Resize);
			// 
			// buttonRefreshEyefinityList
			// 
			buttonRefreshEyefinityList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonRefreshEyefinityList.BackColor = Color.Navy;
			buttonRefreshEyefinityList.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			buttonRefreshEyefinityList.ForeColor = Color.White;
			buttonRefreshEyefinityList.Location = new Point(37, 555);
			buttonRefreshEyefinityList.Name = "buttonRefreshEyefinityList";
			buttonRefreshEyefinityList.Size = new Size(144, 23);
			buttonRefreshEyefinityList.TabIndex = 53;
			buttonRefreshEyefinityList.Text = "Reload Eyefinity List";
			buttonRefreshEyefinityList.UseVisualStyleBackColor = false;
			buttonRefreshEyefinityList.Visible = false;
			buttonRefreshEyefinityList.Click += new EventHandler(btnRefreshefinity_Click);
			// 
			// btnCovertPMI
			// 
			btnCovertPMI.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnCovertPMI.BackColor = Color.Navy;
			btnCovertPMI.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnCovertPMI.ForeColor = Color.White;
			btnCovertPMI.Location = new Point(182, 555);
			btnCovertPMI.Name = "btnCovertPMI";
			btnCovertPMI.Size = new Size(144, 23);
			btnCovertPMI.TabIndex = 52;
			btnCovertPMI.Text = "get OLD billcodes";
			btnCovertPMI.UseVisualStyleBackColor = false;
			btnCovertPMI.Click += new EventHandler(btnCovertVSP_PMIValues2CHWeb_Click);
			// 
			// panelFilter
			// 
			panelFilter.BackColor = SystemColors.Control;
			panelFilter.Controls.Add(comboLensMater);
			panelFilter.Controls.Add(comboLensStyle);
			panelFilter.Controls.Add(label4);
			panelFilter.Controls.Add(label1);
			panelFilter.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			panelFilter.ForeColor = Color.Navy;
			panelFilter.Location = new Point(465, 0);
			panelFilter.Name = "panelFilter";
			panelFilter.Size = new Size(305, 56);
			panelFilter.TabIndex = 38;
			panelFilter.Visible = false;
			// 
			// comboLensMater
			// 
			comboLensMater.DropDownStyle = ComboBoxStyle.DropDownList;
			comboLensMater.FormattingEnabled = true;
			comboLensMater.Location = new Point(95, 29);
			comboLensMater.Name = "comboLensMater";
			comboLensMater.Size = new Size(200, 24);
			comboLensMater.TabIndex = 1;
			comboLensMater.SelectedIndexChanged += new EventHandler(comboLensMater_SelectedIndexChanged);
			// 
			// comboLensStyle
			// 
			comboLensStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			comboLensStyle.FormattingEnabled = true;
			comboLensStyle.Location = new Point(95, 3);
			comboLensStyle.Name = "comboLensStyle";
			comboLensStyle.Size = new Size(200, 24);
			comboLensStyle.TabIndex = 0;
			comboLensStyle.SelectedIndexChanged += new EventHandler(comboLensStyle_SelectedIndexChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(6, 32);
			label4.Name = "label4";
			label4.Size = new Size(90, 16);
			label4.TabIndex = 3;
			label4.Text = "Lens Material:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(6, 8);
			label1.Name = "label1";
			label1.Size = new Size(71, 16);
			label1.TabIndex = 2;
			label1.Text = "Lens Type:";
			// 
			// btnImportDefaults
			// 
			btnImportDefaults.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnImportDefaults.BackColor = Color.FromArgb(0, 0, 192);
			btnImportDefaults.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnImportDefaults.ForeColor = Color.White;
			btnImportDefaults.Location = new Point(34, 555);
			btnImportDefaults.Name = "btnImportDefaults";
			btnImportDefaults.Size = new Size(127, 23);
			btnImportDefaults.TabIndex = 51;
			btnImportDefaults.Text = "Import Defaults";
			btnImportDefaults.UseVisualStyleBackColor = false;
			btnImportDefaults.Visible = false;
			btnImportDefaults.Click += new EventHandler(btnDownloadFrameBillCat_Click);
			btnImportDefaults.MouseDown += new MouseEventHandler(btnLensDefaults_MouseDown);
			// 
			// btnCaptureWizard
			// 
			btnCaptureWizard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnCaptureWizard.BackColor = Color.Navy;
			btnCaptureWizard.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnCaptureWizard.ForeColor = Color.White;
			btnCaptureWizard.Location = new Point(614, 578);
			btnCaptureWizard.Name = "btnCaptureWizard";
			btnCaptureWizard.Size = new Size(114, 23);
			btnCaptureWizard.TabIndex = 50;
			btnCaptureWizard.Text = "Capture Wizard";
			btnCaptureWizard.UseVisualStyleBackColor = false;
			btnCaptureWizard.Visible = false;
			btnCaptureWizard.Click += new EventHandler(btnCaptureWizard_Click);
			// 
			// cpyBillingCode
			// 
			cpyBillingCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cpyBillingCode.BackColor = Color.Navy;
			cpyBillingCode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			cpyBillingCode.ForeColor = Color.White;
			cpyBillingCode.Location = new Point(456, 578);
			cpyBillingCode.Name = "cpyBillingCode";
			cpyBillingCode.Size = new Size(120, 23);
			cpyBillingCode.TabIndex = 49;
			cpyBillingCode.Text = "Copy Billing Code";
			cpyBillingCode.UseVisualStyleBackColor = false;
			cpyBillingCode.Visible = false;
			cpyBillingCode.Click += new EventHandler(cpyBillingCode_Click);
			cpyBillingCode.MouseDown += new MouseEventHandler(cpyBillingCode_MouseDown);
			// 
			// btnCapHelp
			// 
			btnCapHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnCapHelp.BackColor = Color.Navy;
			btnCapHelp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnCapHelp.ForeColor = Color.White;
			btnCapHelp.Location = new Point(614, 555);
			btnCapHelp.Name = "btnCapHelp";
			btnCapHelp.Size = new Size(114, 23);
			btnCapHelp.TabIndex = 48;
			btnCapHelp.Text = "Capture HELP";
			btnCapHelp.UseVisualStyleBackColor = false;
			btnCapHelp.Visible = false;
			btnCapHelp.VisibleChanged += new EventHandler(btnCapHelp_VisibleChanged);
			btnCapHelp.Click += new EventHandler(button1_Click_1);
			// 
			// btnEqn
			// 
			btnEqn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnEqn.BackColor = Color.Navy;
			btnEqn.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnEqn.ForeColor = Color.White;
			btnEqn.Location = new Point(733, 555);
			btnEqn.Name = "btnEqn";
			btnEqn.Size = new Size(120, 23);
			btnEqn.TabIndex = 47;
			btnEqn.Text = "Add Criteria / Eqn";
			btnEqn.UseVisualStyleBackColor = false;
			btnEqn.Visible = false;
			btnEqn.VisibleChanged += new EventHandler(btnEqn_VisibleChanged);
			btnEqn.Click += new EventHandler(button1_Click);
			// 
			// helpLink
			// 
			helpLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			helpLink.BackColor = Color.Navy;
			helpLink.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			helpLink.ForeColor = Color.White;
			helpLink.Location = new Point(216, 578);
			helpLink.Name = "helpLink";
			helpLink.Size = new Size(110, 23);
			helpLink.TabIndex = 38;
			helpLink.Text = "Help Linking";
			helpLink.UseVisualStyleBackColor = false;
			helpLink.Visible = false;
			helpLink.Click += new EventHandler(helpLink_Click);
			// 
			// restoreBtn
			// 
			restoreBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			restoreBtn.BackColor = Color.Navy;
			restoreBtn.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			restoreBtn.ForeColor = Color.White;
			restoreBtn.Location = new Point(34, 526);
			restoreBtn.Name = "restoreBtn";
			restoreBtn.Size = new Size(113, 23);
			restoreBtn.TabIndex = 46;
			restoreBtn.Text = "Restore  Item";
			restoreBtn.UseVisualStyleBackColor = false;
			restoreBtn.Click += new EventHandler(restoreBtn_Click);
			// 
			// btnSort
			// 
			btnSort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnSort.BackColor = Color.FromArgb(192, 192, 255);
			btnSort.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnSort.ForeColor = Color.White;
			btnSort.Location = new Point(758, 526);
			btnSort.Name = "btnSort";
			btnSort.Size = new Size(60, 23);
			btnSort.TabIndex = 45;
			btnSort.Text = "Alpha";
			btnSort.UseVisualStyleBackColor = false;
			btnSort.Click += new EventHandler(btnSort_Click);
			// 
			// addLink
			// 
			addLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			addLink.BackColor = Color.Navy;
			addLink.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			addLink.ForeColor = Color.White;
			addLink.Location = new Point(37, 578);
			addLink.Name = "addLink";
			addLink.Size = new Size(110, 23);
			addLink.TabIndex = 33;
			addLink.Text = "Add Linking";
			addLink.UseVisualStyleBackColor = false;
			addLink.Visible = false;
			addLink.Click += new EventHandler(addLink_Click);
			// 
			// btnImport
			// 
			btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnImport.BackColor = Color.Navy;
			btnImport.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnImport.ForeColor = Color.White;
			btnImport.Location = new Point(657, 526);
			btnImport.Name = "btnImport";
			btnImport.Size = new Size(98, 23);
			btnImport.TabIndex = 42;
			btnImport.Text = "Import List";
			btnImport.UseVisualStyleBackColor = false;
			btnImport.Visible = false;
			btnImport.Click += new EventHandler(Import_Click);
			// 
			// btnShowHidden
			// 
			btnShowHidden.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnShowHidden.BackColor = Color.Navy;
			btnShowHidden.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnShowHidden.ForeColor = Color.White;
			btnShowHidden.Location = new Point(578, 555);
			btnShowHidden.Name = "btnShowHidden";
			btnShowHidden.Size = new Size(177, 23);
			btnShowHidden.TabIndex = 44;
			btnShowHidden.Text = "Show Hidden Lens Styles";
			btnShowHidden.UseVisualStyleBackColor = false;
			btnShowHidden.Visible = false;
			btnShowHidden.Click += new EventHandler(btnShowHidden_Click);
			// 
			// btnSaveBackup
			// 
			btnSaveBackup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnSaveBackup.BackColor = Color.Navy;
			btnSaveBackup.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnSaveBackup.ForeColor = Color.White;
			btnSaveBackup.Location = new Point(456, 555);
			btnSaveBackup.Name = "btnSaveBackup";
			btnSaveBackup.Size = new Size(116, 23);
			btnSaveBackup.TabIndex = 43;
			btnSaveBackup.Text = "Save Backup";
			btnSaveBackup.UseVisualStyleBackColor = false;
			btnSaveBackup.Visible = false;
			btnSaveBackup.Click += new EventHandler(btnSaveBackup_Click);
			// 
			// btnImportBackup
			// 
			btnImportBackup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnImportBackup.BackColor = Color.Navy;
			btnImportBackup.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnImportBackup.ForeColor = Color.White;
			btnImportBackup.Location = new Point(332, 555);
			btnImportBackup.Name = "btnImportBackup";
			btnImportBackup.Size = new Size(116, 23);
			btnImportBackup.TabIndex = 42;
			btnImportBackup.Text = "Import Backup";
			btnImportBackup.UseVisualStyleBackColor = false;
			btnImportBackup.Visible = false;
			btnImportBackup.Click += new EventHandler(btnImportBackup_Click);
			// 
			// btnExport
			// 
			btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnExport.BackColor = Color.Navy;
			btnExport.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnExport.ForeColor = Color.White;
			btnExport.Location = new Point(550, 526);
			btnExport.Name = "btnExport";
			btnExport.Size = new Size(98, 23);
			btnExport.TabIndex = 41;
			btnExport.Text = "Export List";
			btnExport.UseVisualStyleBackColor = false;
			btnExport.Visible = false;
			btnExport.VisibleChanged += new EventHandler(button6_VisibilityChanged);
			btnExport.Click += new EventHandler(Export_Click);
			// 
			// btnSearchStyles
			// 
			btnSearchStyles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnSearchStyles.BackColor = Color.Navy;
			btnSearchStyles.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnSearchStyles.ForeColor = Color.White;
			btnSearchStyles.Location = new Point(182, 555);
			btnSearchStyles.Name = "btnSearchStyles";
			btnSearchStyles.Size = new Size(144, 23);
			btnSearchStyles.TabIndex = 36;
			btnSearchStyles.Text = "Search Lens Styles";
			btnSearchStyles.UseVisualStyleBackColor = false;
			btnSearchStyles.Visible = false;
			btnSearchStyles.Click += new EventHandler(btnSearchStyles_Click);
			// 
			// btnRefreshVSP
			// 
			btnRefreshVSP.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRefreshVSP.BackColor = Color.Navy;
			btnRefreshVSP.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnRefreshVSP.ForeColor = Color.White;
			btnRefreshVSP.Location = new Point(37, 577);
			btnRefreshVSP.Name = "btnRefreshVSP";
			btnRefreshVSP.Size = new Size(144, 23);
			btnRefreshVSP.TabIndex = 35;
			btnRefreshVSP.Text = "Reload VSP List";
			btnRefreshVSP.UseVisualStyleBackColor = false;
			btnRefreshVSP.Visible = false;
			btnRefreshVSP.Click += new EventHandler(btnRefreshVSP_Click);
			// 
			// btnEdit
			// 
			btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnEdit.BackColor = Color.Navy;
			btnEdit.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnEdit.ForeColor = Color.White;
			btnEdit.Location = new Point(456, 526);
			btnEdit.Name = "btnEdit";
			btnEdit.Size = new Size(74, 23);
			btnEdit.TabIndex = 34;
			btnEdit.Text = "Edit Item";
			btnEdit.UseVisualStyleBackColor = false;
			btnEdit.Visible = false;
			btnEdit.VisibleChanged += new EventHandler(button4_VisibleChanged);
			btnEdit.Click += new EventHandler(btnEdit_Click);
			// 
			// btnRemoveBillingCode
			// 
			btnRemoveBillingCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRemoveBillingCode.BackColor = Color.Navy;
			btnRemoveBillingCode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnRemoveBillingCode.ForeColor = Color.White;
			btnRemoveBillingCode.Location = new Point(584, 526);
			btnRemoveBillingCode.Name = "btnRemoveBillingCode";
			btnRemoveBillingCode.Size = new Size(144, 23);
			btnRemoveBillingCode.TabIndex = 33;
			btnRemoveBillingCode.Text = "Remove Billing Code";
			btnRemoveBillingCode.UseVisualStyleBackColor = false;
			btnRemoveBillingCode.Visible = false;
			btnRemoveBillingCode.Click += new EventHandler(btnRemoveBillingCode_Click);
			// 
			// btnAddBillingCode
			// 
			btnAddBillingCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnAddBillingCode.BackColor = Color.Navy;
			btnAddBillingCode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnAddBillingCode.ForeColor = Color.White;
			btnAddBillingCode.Location = new Point(456, 526);
			btnAddBillingCode.Name = "btnAddBillingCode";
			btnAddBillingCode.Size = new Size(120, 23);
			btnAddBillingCode.TabIndex = 32;
			btnAddBillingCode.Text = "Add Billing Code";
			btnAddBillingCode.UseVisualStyleBackColor = false;
			btnAddBillingCode.Visible = false;
			btnAddBillingCode.VisibleChanged += new EventHandler(btnAddBillingCode_VisibleChanged);
			btnAddBillingCode.Click += new EventHandler(btnAddBillingCode_Click);
			// 
			// defaultsComboBox
			// 
			defaultsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			defaultsComboBox.Location = new Point(52, 24);
			defaultsComboBox.Name = "defaultsComboBox";
			defaultsComboBox.Size = new Size(312, 26);
			defaultsComboBox.TabIndex = 28;
			defaultsComboBox.SelectedIndexChanged += new EventHandler(defaultsComboBox_SelectedIndexChanged);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			label3.ForeColor = Color.Navy;
			label3.Location = new Point(370, 29);
			label3.Name = "label3";
			label3.Size = new Size(96, 16);
			label3.TabIndex = 30;
			label3.Text = "* = default item";
			// 
			// defaultsTabControl
			// 
			defaultsTabControl.Appearance = TabAppearance.Buttons;
			defaultsTabControl.ItemSize = new Size(130, 27);
			defaultsTabControl.Location = new Point(0, 56);
			defaultsTabControl.Multiline = true;
			defaultsTabControl.Name = "defaultsTabControl";
			defaultsTabControl.SelectedIndex = 0;
			defaultsTabControl.Size = new Size(881, 64);
			defaultsTabControl.TabIndex = 3;
			defaultsTabControl.SelectedIndexChanged += new EventHandler(defaultsTabControl_SelectedIndexChanged);
			defaultsTabControl.SizeChanged += new EventHandler(defaultsTabControl_SizeChanged);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.ForeColor = Color.Navy;
			label2.Location = new Point(6, 27);
			label2.Name = "label2";
			label2.Size = new Size(50, 18);
			label2.TabIndex = 29;
			label2.Text = "Page:";
			label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// btnAdd
			// 
			btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnAdd.BackColor = Color.Navy;
			btnAdd.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnAdd.ForeColor = Color.White;
			btnAdd.Location = new Point(34, 526);
			btnAdd.Name = "btnAdd";
			btnAdd.Size = new Size(88, 23);
			btnAdd.TabIndex = 23;
			btnAdd.Text = "Add Item";
			btnAdd.UseVisualStyleBackColor = false;
			btnAdd.Click += new EventHandler(btnAdd_Click);
			// 
			// setDefaultButt
			// 
			setDefaultButt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			setDefaultButt.BackColor = Color.Navy;
			setDefaultButt.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			setDefaultButt.ForeColor = Color.White;
			setDefaultButt.Location = new Point(336, 526);
			setDefaultButt.Name = "setDefaultButt";
			setDefaultButt.Size = new Size(112, 23);
			setDefaultButt.TabIndex = 27;
			setDefaultButt.Text = "Set Default";
			setDefaultButt.UseVisualStyleBackColor = false;
			setDefaultButt.Click += new EventHandler(setDefault_Click);
			// 
			// defaultsListBox
			// 
			defaultsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			defaultsListBox.ItemHeight = 18;
			defaultsListBox.Location = new Point(8, 120);
			defaultsListBox.Name = "defaultsListBox";
			defaultsListBox.Size = new Size(851, 400);
			defaultsListBox.TabIndex = 4;
			defaultsListBox.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
			defaultsListBox.LocationChanged += new EventHandler(defaultsListBox_LocationChanged);
			defaultsListBox.SizeChanged += new EventHandler(defaultsListBox_SizeChanged);
			defaultsListBox.DoubleClick += new EventHandler(defaultsListBox_DoubleClick);
			// 
			// btnMoveUp
			// 
			btnMoveUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnMoveUp.BackColor = Color.Navy;
			btnMoveUp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnMoveUp.ForeColor = Color.White;
			btnMoveUp.Location = new Point(216, 526);
			btnMoveUp.Name = "btnMoveUp";
			btnMoveUp.Size = new Size(40, 23);
			btnMoveUp.TabIndex = 25;
			btnMoveUp.Text = "Up";
			btnMoveUp.UseVisualStyleBackColor = false;
			btnMoveUp.Click += new EventHandler(moveUp_Click);
			// 
			// btnRemove
			// 
			btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRemove.BackColor = Color.Navy;
			btnRemove.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnRemove.ForeColor = Color.White;
			btnRemove.Location = new Point(128, 526);
			btnRemove.Name = "btnRemove";
			btnRemove.Size = new Size(80, 23);
			btnRemove.TabIndex = 24;
			btnRemove.Text = "Remove";
			btnRemove.UseVisualStyleBackColor = false;
			btnRemove.Click += new EventHandler(btnRemove_Click);
			// 
			// btnMoveDown
			// 
			btnMoveDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnMoveDown.BackColor = Color.Navy;
			btnMoveDown.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnMoveDown.ForeColor = Color.White;
			btnMoveDown.Location = new Point(264, 526);
			btnMoveDown.Name = "btnMoveDown";
			btnMoveDown.Size = new Size(64, 23);
			btnMoveDown.TabIndex = 26;
			btnMoveDown.Text = "Down";
			btnMoveDown.UseVisualStyleBackColor = false;
			btnMoveDown.Click += new EventHandler(moveDown_Click);
			// 
			// listView1
			// 
			listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
			listView1.FullRowSelect = true;
			listView1.GridLines = true;
			listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listView1.HideSelection = false;
			listView1.Location = new Point(6, 120);
			listView1.MultiSelect = false;
			listView1.Name = "listView1";
			listView1.Size = new Size(851, 392);
			listView1.TabIndex = 31;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = View.Details;
			listView1.Visible = false;
			listView1.VisibleChanged += new EventHandler(listView1_VisibleChanged);
			listView1.DoubleClick += new EventHandler(listView1_DoubleClick);
			listView1.KeyUp += new KeyEventHandler(listView1_KeyUp);
			listView1.MouseDown += new MouseEventHandler(listView1_MouseDown);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Value";
			columnHeader1.Width = 402;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Billing Code";
			columnHeader2.Width = 343;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "NPI";
			columnHeader3.Width = 0;
			// 
			// panelShowVSPSupportButtons
			// 
			panelShowVSPSupportButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			panelShowVSPSupportButtons.Location = new Point(833, 482);
			panelShowVSPSupportButtons.Name = "panelShowVSPSupportButtons";
			panelShowVSPSupportButtons.Size = new Size(48, 67);
			panelShowVSPSupportButtons.TabIndex = 54;
			panelShowVSPSupportButtons.Paint += new PaintEventHandler(panelShowVSPSupportButtons_Paint);
			panelShowVSPSupportButtons.DoubleClick += new EventHandler(panelShowVSPSupportButtons_DoubleClick);
			// 
			// adminPage_def
			// 
			Controls.Add(groupBox1);
			Name = "adminPage_def";
			panelDrugInteractions.ResumeLayout(false);
			panelDrugFormulary.ResumeLayout(false);
			panelDrugSystemic.ResumeLayout(false);
			panelDrugSig.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			panelFilter.ResumeLayout(false);
			panelFilter.PerformLayout();
			ResumeLayout(false);
		}
	}
}
