/*
 * Loads the company-wide admin settings page from the company record and saves logo changes at
 * once. The constructor creates the controls, fills the pick lists, starts an audit-log status
 * lookup, then copies each company field into its matching control, falling back to defaults for
 * empty or out-of-range values. Control creation has to come before any control is touched, and
 * each combo box is filled before a value is selected in it. Three CheckedChanged handlers are
 * attached only after their boxes are set, and a one-millisecond timer keeps refreshTimeLabels
 * running until Dispose stops it. The logo buttons send changes through admin as soon as they are
 * clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using System.Collections.Generic;
using VelteRix;
using AuditLog_Status = normeto.libs.AuditLog_Status;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    /// <summary>
    /// Summary description for adminPage_comp.
    /// </summary>
    public partial class adminPage_comp : Callaren.AdminUserControl
    {
        // Initial number of days you can edit recs
        private int initialnumdays = 0;
        /// <summary>
        /// Starts as null; the constructor does not assign it directly.
        /// </summary>
        private OtherCompany.ListContainer otherCompaniesListCont = null;

        /// <summary>
        /// Designer container for components; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        ///  Constructor for Admin Page
        /// </summary>
        public adminPage_comp(NORMETOAdmin _admin)
        {
            // Writes a start entry here and a matching end entry as the constructor's last step,
            // so the two bracket the whole load.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            
            // Starts at -1, which is never a valid list index, before any location rows are
            // loaded.
            this.last_loc_index = -1;
            
            this.savable = true;
            this.admin = _admin;

            // Layout stays suspended until ResumeLayout(false) further down; the checkboxes set
            // after that call are outside the suspended block.
            this.SuspendLayout();

            // Both initializers must run first, because every later line reads or writes controls
            // they create.
            InitializeComponent();
            InitializeComponentNewControls();
            // Colors are applied only after both initializers have created the controls they
            // affect.
            CrystalGUI.updateGUIcolors(this);    // update colors from Crystal Property file
            // if not vision hide valio print button
            if (!CrystalGUI.isVision())
            {
                // printNJ may also be hidden later by the version check near the end of the
                // constructor, so either test can hide it.
                this.printNJ.Visible = false;
            }
            // The group starts disabled. The audit-log task below receives loadAuditLogStatus as a
            // callback and this page in its object list.
            auditLogGB.Enabled = false;

            //To make sure the timeclock is showing up for admin
            if (admin.currentEmp != null && admin.currentEmp.empid > 0)
                admin.currentEmp = admin.getEmployee(admin.currentEmp.empid);


            
            AuditLog_Status.Task task = new AuditLog_Status.Task();
            // Builds a SelectLatest request with selectLatest as its operation, three false flags
            // and this page in the object list; the callback is attached to the data before
            // runTask is called.
            AuditLog_Status.Task.TaskData data = new AuditLog_Status.Task.TaskData(AuditLog_Status.Task.selectLatest, null,
                                                                                                    false, false, false, AuditLog_Status.Task.TaskType.SelectLatest, null, new List<object>() {this});
            data.adminPageComp_loadAuditLogStatus = loadAuditLogStatus;
            task.runTask(data);
     

            //assign the types of countries
            countryCmbBx.Items.AddRange(SelectableItem.country);
            //assign Facility types
            this.hl7FacilityTypeCmbBx.Items.AddRange(SelectableItem.facilityType);
            //assign ANSI 835 currency
            this.comboBoxANSIcurrency.Items.AddRange(Ins837.currencyItems);

            // assign RCM vender list
            normeto.libs.Company.loadEHIVenders(this.comboBoxReceiverName);


            // The company record is read once and used for every field below. initialnumdays keeps
            // days_edit_recs exactly as loaded, separate from the editable numericUpDown3 value
            // set later.
            normeto.libs.Company comp = admin.getComp();
            initialnumdays = comp.days_edit_recs;
            this.init = comp;
            this.npiTextBox.Text = comp.npi;
            this.txtCompanyName.Text = comp.name;
            this.hasVSP = comp.vspEnabled;
            this.txtAddress.Text = comp.address;
            this.txtPhone.Text = comp.phone;
            this.textBox4.Text = comp.password;
            // Both tax rates go through Utilities.displayTax for display rather than being shown
            // as raw values.
            this.salesTax.Text = Utilities.displayTax(comp.getSTax(1));
            this.salesTax2.Text = Utilities.displayTax(comp.getSTax2(1));
            // Only works because the currency items were added to comboBoxANSIcurrency above;
            // setCode picks an existing item by code.
            SelectableItem.setCode(comboBoxANSIcurrency, comp.currency);
            this.textBoxSiteID.Text = comp.ansisiteid;

            // Receiver choice: an empty ansireceiver selects the Normal vendor; the exact text
            // "Gateway EDI" selects GatewayEDI whatever ehivender holds; any other text uses
            // comp.ehivender.
            if (String.IsNullOrEmpty(comp.ansireceiver))
            {       // set default because nothing has been setup
                normeto.libs.Company.setSelectedEHIVender(comboBoxReceiverName, normeto.libs.Company.EHI_venders.Normal);
            }
            else if ("Gateway EDI".Equals(comp.ansireceiver))
            {   // Special case where Downloadable/Upgrade where comp.ehivender is null
                normeto.libs.Company.setSelectedEHIVender(comboBoxReceiverName, normeto.libs.Company.EHI_venders.GatewayEDI);
            }
            else
            {
                normeto.libs.Company.setSelectedEHIVender(comboBoxReceiverName, comp.ehivender);
            }

            // A null or empty receiver ID and prefix both show as an empty text box, so the
            // controls never receive null.
            if (String.IsNullOrEmpty(comp.ansireceiverid))
            {       // set default 
                textBoxReceiverID.Text = "";
            }
            else
            {
                textBoxReceiverID.Text = comp.ansireceiverid;
            }
            if (String.IsNullOrEmpty(comp.ansiprefix))
            {       // set default 
                textBoxAnsiPrefix.Text = "";
            }
            else
            {
                textBoxAnsiPrefix.Text = comp.ansiprefix;
            }

            // ANSI Pay To address
            if (comp.ansiPayTo != null)
            {
                this.textBoxProvAdd1.Text = comp.ansiPayTo.Street1;
                this.textBoxProvAdd2.Text = comp.ansiPayTo.Street2;
                this.textBoxProvAddCity.Text = comp.ansiPayTo.City;
                this.textBoxProvAddSt.Text = comp.ansiPayTo.State;
                this.textBoxProvAddZip.Text = comp.ansiPayTo.Zip;
            }

            // A leading '*' on the tax ID selects radioButton2 and is removed from the text. For
            // example "*123456789" shows "123456789" with radioButton2 checked, while "123456789"
            // is shown unchanged with radioButton1 checked. A null ID leaves textBox5 untouched
            // but still checks radioButton1.
            String taxid = comp.getTaxID(1);
            if (taxid != null && taxid.Length > 0 && taxid[0].Equals('*')) {
                this.textBox5.Text = taxid.Substring(1);
                this.radioButton2.Checked = true;
            } else {
                if (taxid != null) {
                    this.textBox5.Text = taxid;
                }
                this.radioButton1.Checked = true;
            }

            this.txtMedGroup.Text = comp.medgroup;
            this.textBox7.Text = comp.mpassword;
            // The raw logo bytes are kept in logo. If the bytes do not decode as an image, the
            // exception is swallowed and pictureBox1 stays empty.
            logo = admin.getCompLogo(1);
            if (logo != null && logo.Length != 0)
            {
                try
                {
                    // The image keeps using the MemoryStream; Image.FromStream needs its stream
                    // open for as long as the image is used.
                    this.pictureBox1.Image = Image.FromStream(new MemoryStream(logo));
                }
                catch (Exception) { }
            }
            this.overDisc.Text = comp.over_disc.ToString();

		    // Inserts each page name into listView3 in sorted order, checking column 0 for the
		    // first item that sorts after it. For example, with "Billing" and "Records" already
		    // listed, "Inventory" goes in at index 1, and a name that sorts last is appended.
		    // Empty names are skipped. indexes must be at least as long as the names array because
		    // it is read with the same i.
		    string[] enableDisableOptions = Utilities.getAdminPageNames();
		    int[] indexes = Utilities.getAdminPageIndexes();
		    for (int i = 0; i < enableDisableOptions.Length; i++)
		    {
			    bool insered = false;
			    if (!enableDisableOptions[i].Equals("")){
		            for (int j = 0; j < this.listView3.Items.Count; j++)
		            {
			            if (this.listView3.Items[j].SubItems[0].Text.CompareTo(enableDisableOptions[i]) > 0)
			            {
				            insered = true;
				            this.listView3.Items.Insert(j, new ListViewItem(new String[]{ enableDisableOptions[i], "" + indexes[i]}));
				            break;
			            }
		            }
		            if (!insered)
                    {
			            this.listView3.Items.Add(new ListViewItem(new String[]{ enableDisableOptions[i], "" + indexes[i]}));
                    }
			    }
		    }
		    // load viewable reports
		    List<Report> reports = Report.GetViewableReports();
		    // Reports are appended in the order GetViewableReports returns them; the second column
		    // holds the numeric report type.
		    for (int i = 0; i < reports.Count; i++)
		    {
			    this.listView2.Items.Add(new ListViewItem(new String[]{ reports[i].Name, "" + (int)reports[i].reportType}));
		    }
		    this.regEmp = comp.regEmp;
		    this.limitedEmp = comp.limitedEmp;
		    this.mastEmp = comp.mastEmp;
		    // security_access 0 checks radioButton3 and shows the regEmp user, and 1 checks
		    // radioButton4. Any other value leaves both unchecked and calls displayUser for
		    // nobody.
		    if (comp.security_access == 0)
		    {
			    this.radioButton3.Checked = true;
			    this.displayUser(this.regEmp);
		    }
		    else if (comp.security_access == 1)
		    {
			    this.radioButton4.Checked = true;
		    }

            // Tab #1
            this.checkBox8.Checked = comp.hcfa_form_zero;
            this.checkPayPlan.Checked = comp.resetPastDue;

            // Payment Features C Tab
            this.checkBox10.Checked = comp.useLockOut;
            // lockOutDate can be null; the date picker then keeps its default value.
            if (comp.lockOutDate != null)
            {
                this.dateTimePicker1.Value = (DateTime)comp.lockOutDate;
            }
            this.numericUpDown3.Text = comp.days_edit_recs.ToString();
            this.txtTitleInfo.Text = comp.titleInfo;
            this.txtBarInfo.Text = comp.barInfo;

            // These fields must hold a value when read, because the explicit bool casts fail on
            // null.
            this.chkPromptInventory.Checked = (bool)comp.promptInventory;
            // The checkbox shows the opposite of saveLocal: it is checked when local copies are
            // not kept.
            this.chkDeleteLocal.Checked = !(bool)comp.saveLocal;
            this.chkSetMedRecDocToZero.Checked = (bool)comp.setMedRecDocToZero;
            this.chkSetNewRSlip.Checked = (bool)comp.setNewRSlip;

            this.useIns5010.Checked = (bool)comp.useIns5010;
            this.useExternalEditor.Checked = (bool)comp.useExternalPicEditor;
            this.useTemplateVersions.Checked = (bool)comp.keepOldTemplates;
            this.paymentReqCat.Checked = comp.paymentsRequireCategory;
            this.writeoffReqCat.Checked = comp.writeoffRequiresCategory;
            
            //garteLix features
            this.deleteRslip.Checked = comp.deleteRslip;
            this.ignoreLastExam.Checked = comp.ignoreLastExam;
            this.batchSeconday.Checked = comp.batchSecondayIns;
            this.checkhLink.Checked = comp.hLinkEnabled;
            this.checkOHIP.Checked = comp.ohipEnabled;
            this.checkMhsal.Checked = comp.mhsalEnabled;
            //check if auto logout time is zero, if so, make it some default amount
            if (comp.logOutTime == 0)
            {
                // A zero time is replaced on the company object itself, not only in the control,
                // so the in-memory record now holds 9000.
                comp.logOutTime = 9000;
            }
            this.logOutTime.Value = comp.logOutTime;
            this.setSigToToday.Checked = comp.setSigToToday;
            // transfer invoice in account receivable
            this.transferInvoice.Checked = comp.transferInvoice;
            this.transferLinked.Checked = comp.transferLinked;
            // Rx in drugRx
            this.useNewDrugRX.Checked = comp.useNewDrugRX;

            this.labelsLeft.Value = comp.labelMarginLeft;
            this.labelsTop.Value = comp.labelMarginTop;
            this.hideUPC.Checked = comp.hideFrameUPC;

            // chkMUdates is checked only when MUfrom exists, and MUto is read only then. An MUto
            // with no MUfrom is not shown.
            if (comp.MUfrom != null)
            {
                this.chkMUdates.Checked = true;
                this.dtpMUfrom.Value = (DateTime)comp.MUfrom;
                if (comp.MUto != null) {
                    this.dtpMUto.Value = (DateTime)comp.MUto;
                }
            }

            this.noEmpidOnInvoice.Checked = comp.noEmpidOnInvoice;
            this.multiLocation.Checked = comp.multiLocation;

            // The item order is significant: the switch below selects by index, so index 1 is
            // merge by patient location, 3 is completely separate, and so on. Index 0 is the blank
            // entry.
            this.comboBoxMultiLocPtRcRt.Items.AddRange(new String[] {"", "Merge Statements [use patient loc, ignore pay loc]", 
	                               "Merge Statements [use last invoice loc, ignore pay loc]", 
	                               "Completely Separate Statements [possible multiple statements]",
                                   "Completely Separate Statements, ignore payment loc [possible multiple statements]",
	                               "Merge Statements [use patient loc, keep pay loc]",
	                               "Merge Statements [use last invoice loc, keep pay loc]"});

            // Translates the stored past-due mode to a combo index, for example
            // merge_last_invoice_with_pay_loc to 6. A value with no case leaves the combo with no
            // selection.
            switch (comp.pastduetype)
            {
                // SEPERATE
                case normeto.libs.Company.pastdue_multiloc.separate:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 3;
                    break;
                // MERGE PLOC
                case normeto.libs.Company.pastdue_multiloc.merge_patient_loc:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 1;
                    break;
                // SEPERATE IGNORE PAY
                case normeto.libs.Company.pastdue_multiloc.seperate_ignore:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 4;
                    break;
                // MERGE ILOC
                case normeto.libs.Company.pastdue_multiloc.merge_last_invoice:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 2;
                    break;
                // MERGE PAY PLOC   
                case normeto.libs.Company.pastdue_multiloc.merge_patient_loc_with_pay_locs:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 5;
                    break;
                // MERGE PAY ILOC
                case normeto.libs.Company.pastdue_multiloc.merge_last_invoice_with_pay_loc:
                    comboBoxMultiLocPtRcRt.SelectedIndex = 6;
                    break;

            }
             
            if (comp.multiLocation)
            {
                // Location rows are loaded only for multi-location companies.
                this.reloadLocs();
            }
            this.hideClaimWarn.Checked = comp.hideClaimsAddWarning;

            normeto.libs.RecForProc[] proc = admin.getRecForProcs();
            // The procedure list must be filled before setRFP so it has items to pick from. A
            // defaultRFP of 0 means no default and skips the call.
            this.comboBox2.Items.AddRange(proc);
            if (comp.defaultRFP != 0)
                this.setRFP(comp.defaultRFP);
            
            this.useCMS.Checked = comp.useCmsFontSize;

            // These strings are kept in fields, not shown in controls, so other members can read
            // or write them without reloading the company.
            this.staxxml = comp.staxXML;
            this.stax2xml = comp.stax2XML;
            this.taxidxml = comp.taxidXML;
            this.placeOfServicexml = comp.placeOfServiceXML;
            this.specLocationsANSIString = comp.locSpecAnsi;
            this.groupnpixml = comp.groupNPIXML;
            this.billgroupnpixml = comp.billGroupNPIxml;
            this.locansiprefix = comp.ansiLocPrefix;
            this.printNJ.Checked = comp.printNJ;
            chkAddCorNoteOnPrintRx.Checked = comp.addCorNoteOnPrintRx;
            this.allSignedIn.Checked = comp.allSignedInChk;
            this.alwaysDisplayRecall.Checked = comp.alwaysDisplayRecall;
            this.neverDisplayRecall.Checked = comp.neverDisplayRecall;

            this.reqNewMedRec.Checked = comp.reqButtNewMedRec;
            this.rec_scroll_f9.Checked = comp.rec_scroll_f9;
            this.promptEditCMS1500.Checked = comp.promptEditCMS1500;


            checkBoxAuto.Checked = comp.autoInvoiceToPayment;
            // edi 
            useApex.Checked = comp.useApexEdi;
            apexUser.Text = comp.apexUser;
            apexPass.Text = comp.apexPass;
            // use of edi instead of arra in medical record
            this.useNewArra.Checked = comp.newArra;
            // emergency access
            this.emergencyAccess.Checked = comp.emergencyAccess;
            // PQRS
            this.promptPQRS.Checked = comp.promptPQRS;
            // use 0212 cms form as default cms form
            this.use0212.Checked = comp.use0212;
            this.useICD10.Checked = comp.useICD10;

            this.promptUploadMR.Checked = comp.promptUploadMedRec;

            //Timeclock
            this.timeClockCB.Checked = comp.enableTimeClock;

            this.enableUpdateLinkedCB.Checked = comp.enableUpdateLinked;

            // Zirmed page one       
            useZirMed.Checked = comp.useZirMed;
            textBoxZirMedUser.Text = comp.zirmedUser;
            textBoxZirMedPass.Text = comp.zirmedPass;
            textZirmedFTP.Text = comp.zirmedFTPPass;

            //Record Status Checkbox
            this.hideMedRecIncomplete.Checked = comp.hideMedRecComplete;
            this.defaultMedRecsComplete.Checked = comp.defaultMedRecComplete;

            //Remove Room Assignments
            this.removeRoomAssignment.Checked = comp.removeRoomAssignments;

            // Trizetto
            this.useTriz.Checked = comp.useTriz;
            this.trizUsername.Text = comp.trizUser;
            this.trizPassword.Text = comp.trizPassword;
            this.trizFTPPassword.Text = comp.trizFTPPassword;

            this.ralnedorMsgAllowSendEmpCB.Checked = comp.ralnedorMsgAllowSendEmp;
            this.ralnedorMsgAllowSendCompCB.Checked = comp.ralnedorMsgAllowSendComp;
            this.renWriteOff.Checked = comp.renWriteOff;

            String tempHl7FacilityTypeCode = null;
            // An empty facility type code or country code falls back to a fixed default
            // ("261QM2500X" and "USA") before setCode selects it in its combo.
            if (String.IsNullOrEmpty(comp.hl7FacilityTypeCode)) tempHl7FacilityTypeCode = "261QM2500X"; else tempHl7FacilityTypeCode = comp.hl7FacilityTypeCode;
            SelectableItem.setCode(hl7FacilityTypeCmbBx, tempHl7FacilityTypeCode);
            String tempCountryCode = null;
            if (String.IsNullOrEmpty(comp.countryCode)) tempCountryCode = "USA"; else tempCountryCode = comp.countryCode;
            SelectableItem.setCode(countryCmbBx, tempCountryCode);

            // Refresh rates from 1 to 120 are shown as stored; anything else, including 0 or 200,
            // shows 60. A stored 30 shows 30.
            if (comp.mailMsgRefreshRate > 0 && comp.mailMsgRefreshRate <= 120)
                mailMsgRefreshNUD.Value = (decimal)comp.mailMsgRefreshRate;
            else
                mailMsgRefreshNUD.Value = 60;

            if (comp.imMsgRefreshRate > 0 && comp.imMsgRefreshRate <= 120)
                imMsgRefreshNUD.Value = (decimal)comp.imMsgRefreshRate;
            else
                imMsgRefreshNUD.Value = 60;

            this.chkSSNonOnlinePatForm.Checked = comp.sSNonOnlinePatForm;
            this.chkTurnOffMessaging.Checked = comp.turnOffMessaging;
            this.chkTurnOffSignIn.Checked = comp.turnOffSignIn;
            this.promptAlerts.Checked = comp.promptAlerts;

            this.trizGroupNPI.Checked = comp.useTrizGroupNPI;
            this.trizGNPI.Text = comp.trizGroupNPI;
            
            //Sales Tax options
            this.noSTaxOnCopay.Checked = comp.noSTaxOnCopay;
            this.staxOnCMS.Checked = comp.sTaxOnCMS;

            this.chkExpandMedRecField.Checked = comp.expandMedHis;
            this.chkPromptClosing.Checked = comp.promptClosing;
            this.promptNoDiag.Checked = comp.promptNoDiags;
            this.promptNoCPT.Checked = comp.promptNoCPT;

            // box32 and box33 are copied into fields as they are, without a control.
            box32 = comp.box32;
            box33 = comp.box33;

            this.chkBillFrame.Checked = comp.allowBillFrameFreeText;

            // Tab setup for other companies and security status both run after the company fields
            // are loaded.
            otherCompaniesTpSetup();

            setSecurityStatus();

            // With an Interval of 1 the Windows Forms timer ticks as often as the message loop
            // allows, so refreshTimeLabels runs repeatedly until Dispose stops it.
            t = new Timer();
            t.Interval = 1;
            t.Tick += new EventHandler(refreshTimeLabels);
            t.Start();
            // Passing false resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
            this.checkTurnOff.Checked = comp.turnOffOnAutoLogout;
            this.chkNoPromptSignOut.Checked = comp.chkNoPromptSignOut;
            this.chkBox_DisableCreditTransferPrompt.Checked = comp.disableCreditTransferPrompt;
            this.chkAllowDayOfServiceDifferent.Checked = comp.allowDayOfServiceDifferent;
            this.chkAddApptTypeToRecordDropdown.Checked = comp.addApptTypeToRecordDropdown;
            this.chkDispF9FullList.Checked = comp.recPage_ignore_searchText;
            this.zirGNPI.Text = comp.zirmedGroupNPI;
            this.chkCLSig.Checked = comp.chkCLSig;
            this.chkUploadFTC.Checked = comp.uploadCLRX_FTC;
            this.chkUploadFTCdisplay.Checked = comp.chkUploadFTCdisplay;
            this.chkCLRX_SigPrompt.Checked = comp.chkCLSig_Prompt;
            this.chkCLRX_Print2.Checked = comp.chkCLPrint2;

            // Marks loading done once most fields are set; chkCLIntStatus is still set afterwards.
            this.initialLoad = true;

            // Hides printNJ for every version except Optometry, NonVision and RenlaTo, on top of
            // the earlier vision check.
            if (CrystalGUI.currentVersion != CrystalGUI.Version.Optometry &&
                CrystalGUI.currentVersion != CrystalGUI.Version.NonVision && 
                CrystalGUI.currentVersion != CrystalGUI.Version.RenlaTo
                ) this.printNJ.Visible = false;
            this.Show();
            // These handlers are attached after the three boxes were set above, so the loaded
            // values do not call checkCAD_CheckedChanged. All three boxes share the same handler.
            this.checkOHIP.CheckedChanged += new EventHandler(checkCAD_CheckedChanged);
            this.checkhLink.CheckedChanged += new EventHandler(checkCAD_CheckedChanged);
            this.checkMhsal.CheckedChanged += new EventHandler(checkCAD_CheckedChanged);
            // Set after the handlers and Show, as one of the last control assignments.
            this.chkCLIntStatus.Checked = comp.chkCLOrderStatusDoNotUpdate;
            // Tooltips come last so every control they refer to already exists.
            setToolTips();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Releases the tooltip and the refresh timer before the designer components, and logs a
        /// start and end entry around the work.
        /// </summary>
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            // Any exception from disposing the tooltip is swallowed. tt1 is set to null only if
            // Dispose returns normally.
            if (tt1 != null) {
                try { tt1.Dispose(); tt1 = null; } catch (Exception) { }
            }
            if (t != null) {
                // Stopping the timer keeps refreshTimeLabels from running after this control is
                // disposed; an exception from Stop is ignored.
                try { t.Stop(); } catch (Exception) { }
            }
            // Designer components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Uses a single balloon ToolTip that fades and shows even when the form is not active,
        /// giving each option its help text. It is called once, at the end of the constructor, and
        /// its ToolTip is stored in tt1 for Dispose to release.
        /// </summary>
        private void setToolTips()
        {
            tt1 = new ToolTip();
            tt1.Active = true;
            tt1.ShowAlways = true;
            tt1.IsBalloon = true;
            tt1.UseFading = true;
            // Each tooltip text uses "\r\n" to force a line break, because balloon tooltips
            // otherwise wrap on their own.
            tt1.SetToolTip(allSignedIn, "Displays all the patients currently marked as signed-in, not just from today's date,"
                + "\r\nin the Sign-In List on the top of the main screen.");
            tt1.SetToolTip(chkDeleteLocal, "When adding a new file to the patient's files, always mark the local copy to be deleted."
                + "\r\nThis deletes the file stored on the computer and allows a file to only be accessed through GarteLix.");
            tt1.SetToolTip(ignoreLastExam, "If your recall templates use the last exam field, this option is recommended. "
                + "\r\nWhen left unchecked, it searches each patient for the last time a full exam was billed out"
                + "\r\nand the report runs much slower.");
            tt1.SetToolTip(alwaysDisplayRecall, "If this option is checked, recalls will always be displayed anytime that an"
                + "\r\ninvoice is saved. If unchecked, recalls will only display when a full exam is billed. ");
            tt1.SetToolTip(neverDisplayRecall, "Never display recalls after creating an invoice.");
            tt1.SetToolTip(timeClockCB, "Enables use of the TimeClock for individual employees.");
            tt1.SetToolTip(enableUpdateLinkedCB, "When enabled and changing Patient Demographic information, this will display"
                + "\r\na window asking to update any linked accounts.");
            tt1.SetToolTip(checkTurnOff, "Disables Auto-Logout due to inactivity in GarteLix."
                + "\r\nNOTE: Auto-Logout is strongly recommended for security");
            tt1.SetToolTip(removeRoomAssignment, "Remove the room assignments column from the Sign-In List at the top of Crystal,"
                + "\r\nmaking it smaller and giving more space for the other columns.");
            tt1.SetToolTip(chkSSNonOnlinePatForm, "Remove the Social Security Number from being pre-loaded with Online Forms.");
            tt1.SetToolTip(chkPromptClosing, "Prompt the user with a pop-up when the GarteLix application is closing.");
            tt1.SetToolTip(chkTurnOffSignIn, "Disables the Sign-In Sheet at the top of Crystal. This will allow a patient"
                + "\r\nto see the screen without seeing any other patient information from the Sign-In screen.");
            tt1.SetToolTip(chkCLIntStatus, "Disables Contact Ordering integrations to update the status of a CL Order."
                + "\r\nIf you are using a 3rd party messaging system for notifying users "
                + "\r\nwhen a CL order is ready, this setting will help the 3rd party "
                + "\r\nfrom reading a status it is not familiar with set by the CL integration.");
            tt1.SetToolTip(chkTurnOffMessaging, "Turns off the Instant Messaging and Mail features. It is recommended to turn"
                + "\r\nthis setting off if you are not using these features. When enabled,"
                + "\r\nCrystal will be slowed down by checking for messages based off the settings below.");
            tt1.SetToolTip(ralnedorMsgAllowSendCompCB, "Allows messages to be sent to a computer instead of only an employee."
                + "\r\nThis can be used to send a message to the front desk regardless who is working.");
            tt1.SetToolTip(ralnedorMsgAllowSendEmpCB, "Allows messages to be sent to specific employees.");
            tt1.SetToolTip(deleteRslip, "Allows the user to delete the routing slip when prompted to create an invoice in the Billing section.");
            tt1.SetToolTip(checkBox10, "Disables the ability to edit any invoice prior to the date set.");
            tt1.SetToolTip(transferInvoice, "Prompts the user to transfer a patient credit into an invoice that has a balance");
            tt1.SetToolTip(transferLinked, "Prompts the user to transfer a patient credit into an linked account's invoice that has a balance");
            tt1.SetToolTip(checkBoxAuto, "Displays the \"Make Payment Screen\" when creating an invoice.");
            tt1.SetToolTip(promptUploadMR, "Prompts if you would like to upload the medical record created for the day after creating an invoice.");
            tt1.SetToolTip(promptNoDiag, "Enables a prompt to warn when creating an invoice with an insurance attached but no Diagnosis Codes.");
            tt1.SetToolTip(noEmpidOnInvoice, "Enables a provider to be attached to an invoice only if the patient"
                + "\r\nhas a record or appointment created for the current day.");
            tt1.SetToolTip(promptNoCPT, "Enables a prompt to warn when creating an invoice with an insurance attached but no Procedure Codes.");
            tt1.SetToolTip(noSTaxOnCopay, "Disables sales tax for copays. The laws for this can vary by state to state.");
            tt1.SetToolTip(chkNoPromptSignOut, "Disables the prompt asking to sign out a patient when creating an invoice.");
            tt1.SetToolTip(chkBox_DisableCreditTransferPrompt, "Turns off the prompt to transfer credits from one invoice to another or to linked patients.");
            tt1.SetToolTip(chkAllowDayOfServiceDifferent, "Enables the ability to edit the date when creating an invoice.");
            tt1.SetToolTip(chkPromptInventory, "When invoicing an item from inventory, prompt to remove the item from inventory."
                + "\r\bWhen unchecked, invoicing automatically removes the item from inventory.");
            tt1.SetToolTip(chkBillFrame, "Allows free typing of Inventory Items whenever an item is not found in inventory.");
            tt1.SetToolTip(hideUPC, "Disables printing of the UPC on invoices."
                + "\r\nNOTE: This helps prevent a patient from searching online for a better price.");
            tt1.SetToolTip(renWriteOff, "Renames the term \"insurance write off\" to use \"Provider Responsibility\" instead.");
            tt1.SetToolTip(staxOnCMS, "Includes Sales Tax on the CMS Form. This setting can vary state by state.");
            tt1.SetToolTip(promptAlerts, "Displays an alert for all patients with a balance and amount.");
            tt1.SetToolTip(paymentReqCat, "Prompts the user to set payment details when creating a payment.");
            tt1.SetToolTip(writeoffReqCat, "Prompts the user to set payment details when creating a discount.");
            tt1.SetToolTip(use0212, "Use the latest version of the CMS Form 02/12. This is required if located in the USA.");
            tt1.SetToolTip(batchSeconday, "Add support for batching secondary claims.  Some clearing houses do not allow secondary claims to be batched.");
            tt1.SetToolTip(checkBox8, "Sets the patient payment amount to zero on all CMS forms.");
            tt1.SetToolTip(setSigToToday, "Sets the Signature on File to today's date on all CMS forms and ignores the date on file from the patient page.");
            tt1.SetToolTip(hideClaimWarn, "Disables claim warnings when creating CMS forms.");
            tt1.SetToolTip(useCMS, "Makes the font size larger and easier to read when printing. "
                + "\r\nNOTE: This may cause overlap with information outside of box.");
            tt1.SetToolTip(promptEditCMS1500, "Disables the prompt that the CMS Form may no longer be valid when editing invoices.");
            tt1.SetToolTip(useIns5010, "Enables the ANSI 5010 format for Insurance Claims. When unchecked, enables print image.");
            tt1.SetToolTip(reqNewMedRec, "Disables the Records page from automatically creating a new medical record and requires"
                + "\r\n the user to click a button on the top to create a new record.");
            tt1.SetToolTip(chkSetMedRecDocToZero, "Defaults all new medical records created to \"No Doctor Assigned\"\r\n" +
                "instead of assigning a provider.");
            tt1.SetToolTip(useNewDrugRX, "Enables the ability to select the drug from the RxNorm list of medications."
                + "\r\nWhen disabled, allows free typing textboxes instead.");
            tt1.SetToolTip(useExternalEditor, "Enables the External Image Editor, which allows for more options but is more difficult to use.");
            tt1.SetToolTip(chkSetNewRSlip, "Enables the newer version of Routing Slip format.");
            tt1.SetToolTip(promptPQRS, "Displays PQRS prompts within Medical Records.");
            tt1.SetToolTip(chkMUdates, "Defines the time period for Meaningful Use Reporting and Clinical Quality Measures reports.");
            tt1.SetToolTip(rec_scroll_f9, "Disables the option to scroll through F9s with the scroll-wheel on a mouse.");
            tt1.SetToolTip(chkAddApptTypeToRecordDropdown, "Enables the appointment type associated with the visit to appear previous medical records drop-down.");
            tt1.SetToolTip(chkDispF9FullList, "Always displays the full F9 instead of only showing the F9 options that match text entered into the textbox.");
            tt1.SetToolTip(useTemplateVersions, "When enabled, show previous medical records with the template they were created in instead of the current template."
                + "\r\nNOTE: This slows down viewing old records.");
            tt1.SetToolTip(useNewArra, "Enables the alternative ARRA tab.");
            tt1.SetToolTip(useDefaultRFP, "Enables the ability to assign a default Record for Procedure when creating a new Medical Record.");
            tt1.SetToolTip(printNJ, "For New Jersey offices: The law requires that the RX is printed onto NJ script sheets.");
            tt1.SetToolTip(chkAddCorNoteOnPrintRx, "Adds a correspondence note whenever an RX is printed or uploaded to the Patient Portal.");
            tt1.SetToolTip(chkUploadFTC, "Prompts the user to upload the Contact Lens Prescription when leaving the Records page.");
            tt1.SetToolTip(chkUploadFTCdisplay, "Displays the Contact Lens Prescription when leaving the Records page.");
            tt1.SetToolTip(chkCLSig, "Adds a patient signature line to the Contact Lens Prescription."
                + "\r\nNOTE: Signatures of patient confirmation are required in the US by the FTC.");
            tt1.SetToolTip(chkCLRX_SigPrompt, "Enables a prompt asking to scan in the Contact Lens Presciption."
                + "\r\nNOTE: This meetings the FTC requirement of keeping a record of the signature.");
            tt1.SetToolTip(chkCLRX_Print2, "Prints two copies of the Contact Lens Prescription; one for the patient and one for the office."
                + "\r\nNOTE: This is meant to assist meeting the FTC requirements.");
            tt1.SetToolTip(useICD10, "Use ICD10 codes in the Records page." + "\r\nNOTE: Required when located in the US.");
            tt1.SetToolTip(hideMedRecIncomplete, "Disables completion status on medical records (Record Complete/Incomplete).");
            tt1.SetToolTip(defaultMedRecsComplete, "Mark every newly created medical record as complete.");
            tt1.SetToolTip(chkExpandMedRecField, "Sets Previous History drop-down to size of screen instead of the size of the field.");
            
        }

        /// <summary>
        /// Opens help for the bar info text box through displayHelp.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            displayHelp(this.txtBarInfo);
        }

        /// <summary>
        /// Lets the user pick an image, shows it, then uploads it as the logo straight away, not at
        /// save time. Any exception, from a file that is not an image or from the upload, shows one
        /// message and clears filename. If only the upload fails, the picture box may already show
        /// the new image.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogResult.OK.Equals(openFileDialog1.ShowDialog()))
                {
                    this.filename = openFileDialog1.FileName;
                    // The picture is shown before the upload, so a file that cannot be loaded as
                    // an image is never uploaded.
                    this.pictureBox1.Image = Image.FromFile(this.filename);
                    admin.uploadLogo(this.filename, 1);
                }
            }
            catch (Exception)
            {
                Logger.MessageBoxShow("This is not a valid logo image!");
                this.filename = null;
            }
        }

        /// <summary>
        /// Removes the logo at once by uploading null, then clears both the stored bytes and the
        /// displayed picture so they match the record.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            admin.uploadLogo(null, 1);
            this.logo = null;
            this.pictureBox1.Image = null;
        }


    }
}
