/*
 * A settings page for an administrator that loads one Company record into many tabs of controls,
 * lets the user edit employee access rights, logos and locations, and keeps per-location billing
 * values in XML strings held in fields. The constructor fills every control from admin.getComp()
 * and then wires some CheckedChanged handlers, so the initial loading does not fire them.
 * displayUser and the getAdminPages, getReports and getTabs methods turn one employee's access
 * lists into check marks and back into comma-separated id strings. listView4_SelectedIndexChanged
 * writes the fields of the previously selected location back into the XML strings before it loads
 * the newly selected one, so the shared last_loc_index must always name the location whose values
 * the text boxes show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using System.Threading;

namespace Insight3
{
	public partial class adminPage_comp : AdminUserControl
	{
        /// <summary>
        /// Holds days_edit_recs as it was loaded. It is kept apart from numericUpDown3, which the
        /// user can change.
        /// </summary>
        int initialnumdays;
        /// <summary>
        /// Stays null until it is assigned elsewhere in the class.
        /// </summary>
        private OtherCompany.ListContainer otherCompaniesListCont = null;
        /// <summary>
        /// Designer component container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets last_loc_index to -1 before anything else, so that no location counts as shown
        /// until listView4 has a selection. It assigns admin before any admin call, and suspends
        /// layout while the many controls are filled. The layout resumes before the final checkbox
        /// values and the event wiring.
        /// </summary>
        public adminPage_comp(NORMETOAdmin _admin)
		{
            last_loc_index = -1;
            savable = true;
			admin = _admin;

            SuspendLayout();
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            if (!CrystalGUI.isVision()) 
            {
                printNJ.Visible = false;
            }

            // The task below is run synchronously. It is given loadAuditLogStatus as its callback
            // and this control in its object list.
            auditLogGB.Enabled = false;

            //Set current emp in admin to an emp loaded by admin to fix issues with actions not recording the SDDataMode
            if((admin.currentEmp != null) && (admin.currentEmp.empid > 0))
                admin.currentEmp = admin.getEmployee(admin.currentEmp.empid);

            //Load the audit trail enabled status
            AuditLog_Status.Task taskLoadAuditLogStatus = new AuditLog_Status.Task();
            // TaskData is built with selectLatest and TaskType.Sync, and the callback is set
            // through an object initializer.
            taskLoadAuditLogStatus.runTask(new AuditLog_Status.Task.TaskData(AuditLog_Status.Task.selectLatest, null, false, false, false,
                                                            AuditLog_Status.Task.TaskType.Sync, null, new List<object>() { this })
            {
                adminPageComp_loadAuditLogStatus = loadAuditLogStatus
            });

            countryCmbBx.Items.AddRange(SelectableItem.country);
            hl7FacilityTypeCmbBx.Items.AddRange(SelectableItem.facilityType);
            comboBoxANSIcurrency.Items.AddRange(Ins837.currencyItems);
			// initialize the Receiver Name combobox for EHI venders
			Company.loadEHIVenders(comboBoxReceiverName);
			// get the company data for display in all the various fields
			Company comp = admin.getComp();
            // Remembered before any control shows the value.
            initialnumdays = comp.days_edit_recs;

            init = comp;
			npiTextBox.Text = comp.npi;

            txtCompanyName.Text = comp.name;
            txtAddress.Text = comp.address;
            txtPhone.Text = comp.phone;
			// The password comes from the company record into this text box.
			textBox4.Text = comp.password;
			// convert the tax data from xml format to a double and display it
			salesTax.Text = Utilities.displayTax(comp.getSTax(1));
            salesTax2.Text = Utilities.displayTax(comp.getSTax2(1));
            
            //Electronic data tab
            SelectableItem.setCode(comboBoxANSIcurrency, comp.currency);
            textBoxSiteID.Text = comp.ansisiteid;
			
			//If the Ansi Receiver is empty or null, select the "NONE" EHI Vender
			if (String.IsNullOrEmpty(comp.ansireceiver))
				Company.setSelectedEHIVender(comboBoxReceiverName, Company.EHI_venders.NONE);
			// if the Ansi Receiver = GATEWAY EDI, this is AbbamedX on Gateway Electronic Billing venders.  
			// need to select "GATWAY EDI" EHI Vender
			else if ("Gateway EDI".Equals(comp.ansireceiver))
				Company.setSelectedEHIVender(comboBoxReceiverName, Company.EHI_venders.GATEWAY_EDI);
			// get a matching EHI Vender based of the Ansi Receiver in the DB
			else
				Company.setSelectedEHIVender(comboBoxReceiverName, comp.ehivender);

			// receiver ID tab
			// populate the Receiver ID text box
			if (String.IsNullOrEmpty(comp.ansireceiverid))
				textBoxReceiverID.Text = "";
			else
				textBoxReceiverID.Text = comp.ansireceiverid;

            // Prefix
            if (String.IsNullOrEmpty(comp.ansiprefix))
                textBoxAnsiPrefix.Text = "";
            else
                textBoxAnsiPrefix.Text = comp.ansiprefix;
            
            // pay-to-address tab
            // populate the pay-to-address text boxes
            if (comp.ansiPayTo != null) {
				// The pay-to fields are filled only when ansiPayTo exists. Otherwise the boxes
				// keep their designer values.
				textBoxProvAdd1.Text = comp.ansiPayTo.Street1;
				textBoxProvAdd2.Text = comp.ansiPayTo.Street2;
				textBoxProvAddCity.Text = comp.ansiPayTo.City;
				textBoxProvAddSt.Text = comp.ansiPayTo.State;
				textBoxProvAddZip.Text = comp.ansiPayTo.Zip;
			}

			 // populate fields for Billing Tab
            string taxid_temp = comp.getTaxID(1);
            // A leading '*' marks the tax id as an SSN. For example, "*12345" shows "12345" with
            // radioButton2 checked. A null or empty value, or one without the '*', selects
            // radioButton1.
            if ((taxid_temp != null) && (taxid_temp.Length > 0) && (taxid_temp[0] == '*'))
            {
                // The '*' marker is removed before display and written back on save.
                textBox5.Text = taxid_temp.Substring(1);
                radioButton2.Checked = true;
            }
            else
            {
                if (taxid_temp != null)
                {
                    textBox5.Text = taxid_temp;
                }
                radioButton1.Checked = true; // Default to E.I.N. (vice S.S.N)
            }
            txtMedGroup.Text = comp.medgroup;
            textBox7.Text = comp.mpassword;
            // Id 1 is the company-wide logo. The location logos are loaded with their own ids in
            // listView4_SelectedIndexChanged.
            logo = admin.getCompLogo(1);
            if (logo != null && logo.Length != 0)
            {
                try
                {
                    // An image that cannot be decoded is ignored, so the picture box stays empty
                    // and the constructor continues.
                    pictureBox1.Image = System.Drawing.Image.FromStream(new MemoryStream(logo));
                }
                catch (Exception) { } // Put exception to handle incorrectly formatted Logos
            }

            overDisc.Text = comp.over_disc.ToString();

            // The names and indexes arrays are read in parallel, so position i in one must match
            // position i in the other.
            string[] adminPageNames = Utilities.getAdminPageNames();
            int[] adminPageIndexes = Utilities.getAdminPageIndexes();
            // This is an insertion sort into listView3. Each name goes before the first existing
            // row whose text compares greater, so the rows end up in ascending order. For example,
            // "Reports" added to ["Billing","Tax"] lands at index 1. Empty names are skipped.
            for (int i = 0; i < adminPageNames.Length; i++)
            {
                bool added = false;
                if (!adminPageNames[i].Equals(""))
                {
                    for (int j = 0; j < listView3.Items.Count; j++)
                    {
                        if (listView3.Items[j].SubItems[0].Text.CompareTo(adminPageNames[i]) > 0)
                        {
                            added = true;
                            // The second column stores the page index. displayUser matches
                            // employee page ids against this column.
                            listView3.Items.Insert(j, new ListViewItem(new String[] { adminPageNames[i], adminPageIndexes[i].ToString() }));
                            break;
                        }
                    }
                    if (!added)
                    {
                        listView3.Items.Add(new ListViewItem(new String[] { adminPageNames[i], adminPageIndexes[i].ToString() }));
                    }
                }
            }
            // The reports are sorted the same way as the admin pages.
            String[] reportnames = Utilities.getReportNames();
            for (int i = 0; i < reportnames.Length; i++)
            {
                bool added = false;
                if (!reportnames[i].Equals(""))
                {
                    for (int j = 0; j < listView2.Items.Count; j++)
                    {
                        if (listView2.Items[j].SubItems[0].Text.CompareTo(reportnames[i]) > 0)
                        {
                            added = true;
                            // The report id stored in the second column is the array position i. A
                            // stored report therefore means the same entry only while
                            // getReportNames keeps its order.
                            listView2.Items.Insert(j, new ListViewItem(new String[] { reportnames[i], i.ToString() }));
                            break;
                        }
                    }
                    if (!added)
                    {
                        listView2.Items.Add(new ListViewItem(new String[] { reportnames[i], i.ToString() }));
                    }
                }
            }

			regEmp = comp.regEmp;
			limitedEmp = comp.limitedEmp;
			mastEmp = comp.mastEmp;
            // Security level 0 checks radioButton3 and shows the regular employee's rights. Level
            // 1 checks radioButton4, and any other value leaves both radio buttons as designed.
            if (comp.security_access == 0)
            {
                radioButton3.Checked = true;
                displayUser(regEmp);
            }
            else if (comp.security_access == 1)
            {
                radioButton4.Checked = true;
            }
            
            checkBox8.Checked = comp.hcfa_form_zero;
            checkPayPlan.Checked = comp.resetPastDue;
            checkBox10.Checked = comp.useLockOut;
            if (comp.lockOutDate != null)
            {
                // lockOutDate is nullable, so the picker keeps its own value when no date is
                // stored.
                dateTimePicker1.Value = comp.lockOutDate.GetValueOrDefault();
            }
            numericUpDown3.Text = comp.days_edit_recs.ToString();
            txtTitleInfo.Text = comp.titleInfo;
            txtBarInfo.Text = comp.barInfo;
            chkPromptInventory.Checked = comp.promptInventory;
            chkDeleteLocal.Checked = !comp.saveLocal;
            chkSetMedRecDocToZero.Checked = comp.setMedRecDocToZero;
            chkSetNewRSlip.Checked = comp.setNewRSlip;
            useIns5010.Checked = comp.useIns5010;
            useExternalEditor.Checked = comp.useExternalPicEditor;
            useTemplateVersions.Checked = comp.keepOldTemplates;
            paymentReqCat.Checked = comp.paymentsRequireCategory;
            writeoffReqCat.Checked = comp.writeoffRequiresCategory;
            deleteRslip.Checked = comp.deleteRslip;
            ignoreLastExam.Checked = comp.ignoreLastExam;
            batchSeconday.Checked = comp.batchSecondayIns;
			checkhLink.Checked = comp.hLinkEnabled;
            checkOHIP.Checked = comp.ohipEnabled;
            checkMhsal.Checked = comp.mhsalEnabled;
            chkMU.Checked = comp.trackMU;

            // Zero counts as unset. The default of 9000 is written into comp itself before it is
            // shown.
            if (comp.logOutTime == 0)
            {
                comp.logOutTime = 9000; // Default logout time
            }
            logOutTime.Value = (comp.logOutTime);
            setSigToToday.Checked = comp.setSigToToday;
            transferInvoice.Checked = comp.transferInvoice;
            transferLinked.Checked = comp.transferLinked;
            useNewDrugRX.Checked = comp.useNewDrugRX;
            labelsLeft.Value = comp.labelMarginLeft;
            labelsTop.Value = comp.labelMarginTop;
            hideUPC.Checked = comp.hideFrameUPC;

            // A start date turns on the MU date range. The end date is applied only when a start
            // date exists.
            if (comp.MUfrom != null)
            {
                chkMUdates.Checked = true;
                dtpMUfrom.Value = comp.MUfrom.Value;
                if (comp.MUto != null)
                {
                    dtpMUto.Value = comp.MUto.Value;
                }
            }
            noEmpidOnInvoice.Checked = comp.noEmpidOnInvoice;
            multiLocation.Checked = comp.multiLocation;
            // Three entries are added: blank, patient location and last invoice location.
            comboBoxMultiLocPtRcRt.Items.AddRange(new object[] { "", "Merge Statements [use patient location]", "Merge Statements [use last invoice location]" });
            if (comp.pastduetype.Equals(Company.pastdue_multiloc.m_use_patient_location))
                comboBoxMultiLocPtRcRt.SelectedIndex = 3;
            else if (comp.pastduetype.Equals(Company.pastdue_multiloc.m_use_invoice_location))
                comboBoxMultiLocPtRcRt.SelectedIndex = 1;
            else
                comboBoxMultiLocPtRcRt.SelectedIndex = 2;
            // The location list is filled only when multi-location is on.
            if (comp.multiLocation)
            {
                reloadLocs();
            }
            hideClaimWarn.Checked = comp.hideClaimsAddWarning;
            RecForProc[] rfps = admin.getRecForProcs();
            comboBox2.Items.AddRange(rfps);
            // A defaultRFP of 0 means no default, which matches the 0 that getdefaultRFP returns.
            if (comp.defaultRFP != 0)
            {
                setRFP(comp.defaultRFP);
            }
            useCMS.Checked = comp.useCmsFontSize;

            // These are working copies of the per-location XML strings.
            // listView4_SelectedIndexChanged reads them with Company.getLocVal and rewrites them
            // with Company.setLocVal, keyed by location id.
            staxxml = comp.staxXML;
            stax2xml = comp.stax2XML;
            taxidxml = comp.taxidXML;
            placeOfServicexml = comp.placeOfServiceXML;
            specLocationsANSIString = comp.locSpecAnsi;
            groupnpixml = comp.groupNPIXML;
            billgroupnpixml = comp.billGroupNPIxml;
            locansiprefix = comp.ansiLocPrefix;

            printNJ.Checked = comp.printNJ;
            chkAddCorNoteOnPrintRx.Checked = comp.addCorNoteOnPrintRx;
            allSignedIn.Checked = comp.allSignedInChk;
            alwaysDisplayRecall.Checked = comp.alwaysDisplayRecall;
            neverDisplayRecall.Checked = comp.neverDisplayRecall;
            reqNewMedRec.Checked = comp.reqButtNewMedRec;
            rec_scroll_f9.Checked = comp.rec_scroll_f9;
            promptEditCMS1500.Checked = comp.promptEditCMS1500;
            checkBoxAuto.Checked = comp.autoInvoiceToPayment;
            useApex.Checked = comp.useApexEdi;
            apexUser.Text = comp.apexUser;
            apexPass.Text = comp.apexPass;
            useNewArra.Checked = comp.newArra;
            emergencyAccess.Checked = comp.emergencyAccess;
            promptPQRS.Checked = comp.promptPQRS;
            use0212.Checked = comp.use0212;
            useICD10.Checked = comp.useICD10;
            promptUploadMR.Checked = comp.promptUploadMedRec;
            timeClockCB.Checked = comp.enableTimeClock;
            enableUpdateLinkedCB.Checked = comp.enableUpdateLinked;
            useZirMed.Checked = comp.useZirMed;
            textBoxZirMedUser.Text = comp.zirmedUser;
            textBoxZirMedPass.Text = comp.zirmedPass;
            hideMedRecIncomplete.Checked = comp.hideMedRecComplete;
            defaultMedRecsComplete.Checked = comp.defaultMedRecComplete;
            removeRoomAssignment.Checked = comp.removeRoomAssignments;
            useTriz.Checked = comp.useTriz;
            trizUsername.Text = comp.trizUser;
            trizPassword.Text = comp.trizPassword;
            trizFTPPassword.Text = comp.trizFTPPassword;
            ralnedorMsgAllowSendEmpCB.Checked = comp.ralnedorMsgAllowSendEmp;
            ralnedorMsgAllowSendCompCB.Checked = comp.ralnedorMsgAllowSendComp;
            renWriteOff.Checked = comp.renWriteOff;
            // The facility type code defaults to "261QM2500X" when the company has none.
            String countrycode = null;
            if (string.IsNullOrEmpty(comp.hl7FacilityTypeCode))
                countrycode = "261QM2500X";
            else
                countrycode = comp.hl7FacilityTypeCode;
            SelectableItem.setCode(hl7FacilityTypeCmbBx, countrycode);
            String hl7Code = null;
            // The country code defaults to "USA" when it is empty.
            if (string.IsNullOrEmpty(comp.countryCode))
                hl7Code = "USA";
            else
                hl7Code = comp.countryCode;
            SelectableItem.setCode(countryCmbBx, hl7Code);
            // Refresh rates outside 1 to 120 fall back to 60. For example, 0 or 200 shows 60,
            // while 45 shows 45.
            if (comp.mailMsgRefreshRate > 0 && comp.mailMsgRefreshRate <= 120)
                mailMsgRefreshNUD.Value = (decimal)comp.mailMsgRefreshRate;
            else
                mailMsgRefreshNUD.Value = 60;
            if (comp.imMsgRefreshRate > 0 && comp.imMsgRefreshRate <= 120)
                imMsgRefreshNUD.Value = (decimal)comp.imMsgRefreshRate;
            else
                imMsgRefreshNUD.Value = 60;
            chkSSNonOnlinePatForm.Checked = comp.sSNonOnlinePatForm;
            chkTurnOffMessaging.Checked = comp.turnOffMessaging;
            chkTurnOffSignIn.Checked = comp.turnOffSignIn;
            promptAlerts.Checked = comp.promptAlerts;
            trizGroupNPI.Checked = comp.useTrizGroupNPI;
            trizGNPI.Text = comp.trizGroupNPI;
            noSTaxOnCopay.Checked = comp.noSTaxOnCopay;
            staxOnCMS.Checked = comp.sTaxOnCMS;
            chkExpandMedRecField.Checked = comp.expandMedHis;
            chkPromptClosing.Checked = comp.promptClosing;
           
            promptNoDiag.Checked = comp.promptNoDiags;
            promptNoCPT.Checked = comp.promptNoCPT;
            // box32 and box33 also hold per-location values and are edited like the other XML
            // strings.
            box32 = comp.box32;
            box33 = comp.box33;

            chkBillFrame.Checked = comp.allowBillFrameFreeText;
            
            otherCompaniesTpSetup();

            setSecurityStatus();

            // A Windows Forms timer raises Tick on the UI thread, so refreshTimeLabels can touch
            // controls. With an interval of 1 ms it fires as often as the system timer allows for
            // as long as it runs.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 1;
            timer.Tick += new EventHandler(refreshTimeLabels);
            timer.Start();
            this.ResumeLayout(false);

            checkTurnOff.Checked = comp.turnOffOnAutoLogout;
            chkNoPromptSignOut.Checked = comp.chkNoPromptSignOut;
            chkBox_DisableCreditTransferPrompt.Checked = comp.disableCreditTransferPrompt;

            // Marks the end of loading, after every control value has been set.
            initialLoad = true;

            // printNJ stays visible only in the Vision, Opti_Basic and Trial versions.
            if (CrystalGUI.currentVersion != CrystalGUI.Version.Vision &&
                CrystalGUI.currentVersion != CrystalGUI.Version.Opti_Basic &&
                CrystalGUI.currentVersion != CrystalGUI.Version.Trial)
                printNJ.Visible = false;
            Show();

            // These handlers are attached after the checkboxes are set, so loading the stored
            // values does not trigger checkCAD_CheckedChanged.
            this.checkOHIP.CheckedChanged += new EventHandler(checkCAD_CheckedChanged);
            this.checkhLink.CheckedChanged += new EventHandler(checkCAD_CheckedChanged);
            this.checkMhsal.CheckedChanged += new System.EventHandler(this.checkCAD_CheckedChanged);
        }

		private void button1_Click(object sender, EventArgs e)
		{		
            // Opens the field-insert helper aimed at the bar info text box.
            displayHelp(txtBarInfo);
		}		
        
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an OK from the dialog goes on to load and upload.
                if (DialogResult.OK.Equals(openFileDialog1.ShowDialog()))
				{
                    // filename is set before the image loads, and it is reset to null if loading
                    // or upload throws.
                    filename = openFileDialog1.FileName;
                    // A file that is not a readable image throws here, before uploadLogo runs.
                    pictureBox1.Image = System.Drawing.Image.FromFile(filename);
                    admin.uploadLogo(filename, 1);
                }
            }
            catch (Exception)
            {
                Logger.MessageBoxShow("This is not a valid logo image!");
                filename = null;
            }
        }

        //Delete the current logo
        private void button3_Click(object sender, EventArgs e)
        {
            //GLOBAL LOGO
            //Clear the image at the save location
            admin.uploadLogo(null, 1);

            // Clears the cached bytes and the picture, matching the cleared upload.
            logo = null;
            pictureBox1.Image = null; 
        }

        private void button4_Click(object sender, EventArgs e)
        {
			// Only Yes continues. No and Cancel both do nothing.
			if (System.Windows.Forms.DialogResult.Yes.Equals(System.Windows.Forms.MessageBox.Show("This only needs to be run on the server once, and " + 
                                                                                                    "only if other computers are unable to access the database.", 
                                                                                                        "Add Database Exception", 
                                                                                                            System.Windows.Forms.MessageBoxButtons.YesNoCancel)))
			{
				//get the path to the firewall exeuction
				String appl = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "netsh.exe");
				//execute show to make sure there is no exception for MySQL already

				if (runCommand(appl, "advfirewall firewall show rule MySQL").IndexOf("3306") != -1)
				{
					// Finding "3306" in the output of the show command, the MySQL default port,
					// counts as an existing rule, and no rule is added.
					System.Windows.Forms.MessageBox.Show("There is already an exception for MySQL");
					return;
				}
				else
				{
					// Adds an inbound TCP allow rule for port 3306 and shows netsh's output to the
					// user.
					String arg = @"advfirewall firewall add rule name=MYSQL dir=in action=allow protocol=TCP localport=3306";
					System.Windows.Forms.MessageBox.Show(runCommand(appl, arg));
				}
				
			}
        }

        /// <summary>
        /// Clears every access check. Unchecking checkBox5 makes its handler enable the individual
        /// controls again.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            setAll(false);
            if (checkBox5.Checked)
            {
                checkBox5.Checked = false;
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Multi-location needs security level 1 (radioButton4). Otherwise no popup opens.
            if (!radioButton4.Checked)
            {
                MessageBox.Show("System must be set to Security Level 1 for multi-location");
                return;
            }
            // The popup calls createLocation with its button as sender when it is confirmed.
            admin_pu.find_admin_pu(admin, "Location Name", "", false, createLocation, false);           
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // sel is -1 when no row is selected.
            int sel = listView4.SelectedIndices.Count > 0 ? listView4.SelectedIndices[0] : -1;
            // Row 0 is the primary location, and a list with a single row only has the primary, so
            // neither can be removed.
            if (listView4.Items.Count == 1 || sel == 0)
            {
                MessageBox.Show("You can not remove the primary location");
            }
            else if (sel == -1)
            {
                MessageBox.Show("No Location Selected");
            }
            else
            {
                // The location id is read from the first column. int.Parse throws if that text is
                // not a number.
                int locid = int.Parse(listView4.Items[sel].SubItems[0].Text);
                admin.removeLocation(locid);
                // The list is rebuilt so that it matches the stored locations.
                reloadLocs();
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Opens the field-insert helper aimed at the title info text box.
            displayHelp(txtTitleInfo);
           
        }
        private void checkBox10_CheckedChanged(object sender, EventArgs e)
        {
            // The lock-out date can only be edited while lock-out is on.
            dateTimePicker1.Enabled = checkBox10.Checked;
        }

        private void checkBox19_CheckedChanged(object sender, EventArgs e)
        {
            // The RFP combo is enabled from useDefaultRFP.
            comboBox2.Enabled = useDefaultRFP.Checked;
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            // Turning this on also selects the first item when nothing is chosen, so the combo
            // never sits enabled and empty if it has items.
            if (checkBox4.Checked)
            {
                comboBox1.Enabled = true;
                if (comboBox1.SelectedIndex == -1 && comboBox1.Items.Count > 0)
                {
                    comboBox1.SelectedIndex = 0;
                }
            }
            else
            {
                comboBox1.Enabled = false;
            }
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            // Checking it grants everything through setAll(true). Unchecking it does not clear the
            // checks, because button5_Click does that.
            if (checkBox5.Checked)
            {
                setAll(true);
            }
            // The master admin option covers every right, so the individual lists and checkboxes
            // are locked while it is on.
            bool enableCheckBox = !checkBox5.Checked;
            listView1.Enabled = enableCheckBox;
            listView2.Enabled = enableCheckBox;
            listView3.Enabled = enableCheckBox;
            checkBox1.Enabled = enableCheckBox;
            checkBox2.Enabled = enableCheckBox;
            checkBox3.Enabled = enableCheckBox;
            checkBox6.Enabled = enableCheckBox;
            checkBox7.Enabled = enableCheckBox;
            checkBox11.Enabled = enableCheckBox;
            checkBox16.Enabled = enableCheckBox;
            checkBox17.Enabled = enableCheckBox;
            checkBox18.Enabled = enableCheckBox;
            checkBox12.Enabled = enableCheckBox;

        }

        private void createLocation(object sender, EventArgs e)
        {
            // The sender is a control inside the popup, so its Parent is the popup. The name is
            // read before Close.
            admin_pu popup = (admin_pu)((Control)sender).Parent;
            String locationName = popup.textBox1.Text;
            popup.Close();
            admin.createLocation(locationName);
            reloadLocs();
        }

        /// <summary>
        /// Builds pairs of a display name and a token such as "&lt;fid&gt;" for each patient field.
        /// The helper uses them to insert placeholders into the given control.
        /// </summary>
        private void displayHelp(Control control)
        {
            List<String[]> fieldList = new List<String[]>();
            Field[] patientFields = LinkedFields.getPatientFields();
            for (int i = 0; i < patientFields.Length; i++)
            {
                fieldList.Add(new String[] { patientFields[i].text, "<" + patientFields[i].fid + ">" });
            }
            new adminPage_email_lv(control, fieldList.ToArray(), "Insert Fields", 280, null);
        }

        /// <summary>
        /// Clears all rights and hides none, then loads the named employee. A null name leaves
        /// everything cleared.
        /// </summary>
        private void displayUser(String temp)
        {
            panel2.Visible = true;
            setAll(false);
            checkBox5.Checked = false;
            if (temp != null)
            {
                // The employee is looked up by the given name, with an id of 0.
                Employee employee = new Employee(0, temp, true);
                panel2.Visible = true;
                if (employee.master_admin)
                {
                    // This fires checkBox5_CheckedChanged, which grants everything and locks the
                    // lists.
                    checkBox5.Checked = true;
                }
                else
                {                   
                    // Each stored page id is matched to the listView3 row whose second column
                    // holds that id. Ids with no row are ignored.
                    int[] adminpages = employee.getAdminPages();
                    for (int i = 0; i < adminpages.Length; i++)
                    {
                        for (int j = 0; j < listView3.Items.Count; j++)
                        {
                            if (listView3.Items[j].SubItems[1].Text.Equals(adminpages[i] + ""))
                            {
                                listView3.Items[j].Checked = true;
                                break;
                            }
                        }
                    }
                    adminpages = employee.getReports();
                    for (int i = 0; i < adminpages.Length; i++)
                    {
                        for (int j = 0; j < listView2.Items.Count; j++)
                        {
                            if (listView2.Items[j].SubItems[1].Text.Equals(adminpages[i] + ""))
                            {
                                listView2.Items[j].Checked = true;
                                break;
                            }
                        }
                    }
                    // Tab numbers below the listView1 row count check that row. The numbers 8 to
                    // 17 map to fixed checkboxes in the same order as getTabs. For example, with 8
                    // rows, tabs [2, 9] check row 2 and checkBox2.
                    adminpages = employee.getTabs();
                    for (int i = 0; i < adminpages.Length; i++)
                    {
                        if (adminpages[i] < listView1.Items.Count)
                        {
                            listView1.Items[adminpages[i]].Checked = true;
                        }
                        else if (adminpages[i] == 8)
                        {
                            checkBox1.Checked = true;
                        }
                        else if (adminpages[i] == 9)
                        {
                            checkBox2.Checked = true;
                        }
                        else if (adminpages[i] == 10)
                        {
                            checkBox3.Checked = true;
                        }
                        else if (adminpages[i] == 11)
                        {
                            checkBox6.Checked = true;
                        }
                        else if (adminpages[i] == 12)
                        {
                            checkBox7.Checked = true;
                        }
                        else if (adminpages[i] == 13)
                        {
                            checkBox11.Checked = true;
                        }
                        else if (adminpages[i] == 14)
                        {
                            checkBox16.Checked = true;
                        }
                        else if (adminpages[i] == 15)
                        {
                            checkBox17.Checked = true;
                        }
                        else if (adminpages[i] == 16)
                        {
                            checkBox18.Checked = true;
                        }
                        else if (adminpages[i] == 17)
                            checkBox12.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns "" when the list is hidden. Otherwise it joins the ids of the checked rows, for
        /// example "3,7".
        /// </summary>
        public virtual String getAdminPages()
        {
            if (!listView3.Visible)
            {
                return "";
            }
            else
            {
                List<String> pages = new List<String>();
                for (int i = 0; i < listView3.CheckedItems.Count; i++)
                {
                    pages.Add(listView3.CheckedItems[i].SubItems[1].Text);
                }
                return String.Join(",", pages.ToArray());
            }
        }

        private int getdefaultRFP()
        {
            // 0 means no default. It is returned when the option is off or the selection is not a
            // RecForProc.
            if (!useDefaultRFP.Checked || !(comboBox2.SelectedItem is RecForProc))
            {
                return 0;
            }
            return ((RecForProc)comboBox2.SelectedItem).rfid;
        }

        /// <summary>
        /// Index 1 maps to invoice location. Index 2, and -1 when nothing is selected, map to the
        /// default.
        /// </summary>
        private Company.pastdue_multiloc getPastDueMulti()
        {
            switch (comboBoxMultiLocPtRcRt.SelectedIndex)
            {
                case 1:
                    return Company.pastdue_multiloc.m_use_invoice_location;
                case 2:
                    return Company.pastdue_multiloc.m_default;
                case 3:
                    return Company.pastdue_multiloc.m_use_patient_location;
                default:
                    return Company.pastdue_multiloc.m_default;
            }
        }

        /// <summary>
        /// This builds the same kind of comma list as getAdminPages and trims the trailing comma.
        /// For example, rows 2 and 5 give "2,5", and nothing checked gives "".
        /// </summary>
        public virtual String getReports()
        {
            if (!listView2.Visible)
            {
                return "";
            }
            else
            {
                StringBuilder reports = new StringBuilder();
                for (int i = 0; i < listView2.CheckedItems.Count; i++)
                {
                    reports.Append(listView2.CheckedItems[i].SubItems[1].Text).Append(",");
                }
                if (reports.Length > 0)
                {
                    reports.Length = reports.Length - 1;
                }
                return reports.ToString();
            }
        }

        /// <summary>
        /// Tabs 0 through 7 are always included. Each checked box adds its number in the order that
        /// displayUser reads them back. For example, checkBox2 and checkBox12 give
        /// "0,1,2,3,4,5,6,7,9,17".
        /// </summary>
        public virtual String getTabs()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("0,1,2,3,4,5,6,7");
            if (checkBox1.Checked)
            {
                sb.Append(",8");
            }
            if (checkBox2.Checked)
            {
                sb.Append(",9");
            }
            if (checkBox3.Checked)
            {
                sb.Append(",10");
            }
            if (checkBox6.Checked)
            {
                sb.Append(",11");
            }
            if (checkBox7.Checked)
            {
                sb.Append(",12");
            }
            if (checkBox11.Checked)
            {
                sb.Append(",13");
            }
            if (checkBox16.Checked)
            {
                sb.Append(",14");
            }
            if (checkBox17.Checked)
            {
                sb.Append(",15");
            }
            if (checkBox18.Checked)
            {
                sb.Append(",16");
            }
            if (checkBox12.Checked)
                sb.Append(",17");
            return sb.ToString();
        }

        /// <summary>
        /// Display options to change the days_edit_recs value on this page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label19_DoubleClick(object sender, EventArgs e)
        {
            // Changes the label and shows the control for days_edit_recs.
            label19.Text = "Number of Days to Edit Medical Records";
            numericUpDown3.Visible = true;
        }

        private void listView4_DoubleClick(object sender, EventArgs e)
        {
            // sel is -1 when no row is selected, and then a double-click does nothing.
            int sel = listView4.SelectedIndices.Count > 0 ? listView4.SelectedIndices[0] : -1;
            if (sel != -1)
            {
                // edit_locid tells the updateLocation callback which location the popup is
                // renaming. The popup opens with the current name filled in.
                edit_locid = int.Parse(listView4.Items[sel].SubItems[0].Text);
                admin_pu.find_admin_pu(admin, "Location Name", listView4.Items[sel].SubItems[1].Text, false, updateLocation, false);
            }
        }

		/// <summary>
		/// Windows Forms raises this event when a row is deselected as well as when a new one is
		/// selected. The first part therefore saves the previous location, and it returns early
		/// when nothing is selected any more.
		/// </summary>
		private void listView4_SelectedIndexChanged(object sender, EventArgs e)
		{
			// add these lines to set an event flag 
			// if ADMIN PAGE LOcATIONS  (spec Rev 10.7.18)
			lv4_changed = true;
			// save the last location info to xml strings
			if ((last_loc_index > 1))
			{
				// save the last tax to xml
				staxxml = Company.setLocVal(staxxml, last_loc_index, NORMETOAdmin.getNumberValue(locSalesTax.Text).ToString());
				// save the last stax2xml
				stax2xml = Company.setLocVal(stax2xml, last_loc_index, NORMETOAdmin.getNumberValue(locSalesTax2.Text).ToString());
				// get whatever value is in the ID field
				String tID = "";
				// add the ssn digit if it is flagged ssn
				if (locTaxIDssn.Checked)
				{
					// The '*' prefix is the SSN marker, the same one that is stripped on load.
					tID = "*";
				}
				// save the taxid_xml
				taxidxml = Company.setLocVal(taxidxml, last_loc_index, tID + locTaxID.Text);

				// Each field goes into its own XML string under the previous location id, so the
				// values survive switching rows before the page is saved.
				placeOfServicexml = Company.setLocVal(placeOfServicexml, last_loc_index, locPlaceOfService.Text);
				// save the group NPI
				groupnpixml = Company.setLocVal(groupnpixml, last_loc_index, locGroupNPI.Text);
                // save the loc ansi prefix
                locansiprefix = Company.setLocVal(locansiprefix, last_loc_index, textBoxLocANSIprefix.Text);

                // save the bill NPI
                billgroupnpixml = Company.setLocVal(billgroupnpixml, last_loc_index, locBillNPI.Text);

				// Save 32 and 33
				box32 = Company.setLocVal(box32, last_loc_index, locBox32.Text);
				// The previous location's ANSI fields are saved next, while last_loc_index still
				// points to it.
				box33 = Company.setLocVal(box33, last_loc_index, locBox33.Text);

                //Current index has to be saved before getting loaded again
                updateSpecificLocationANSIString(last_loc_index);
            }

            // The color is written back only when a color button was shown for that location,
            // which means it had a color.
            if (selectedLocation != null)
            {
                bool editedLocationSettings = false;

                if (btn_Loc_Color.Visible)
                {
                    selectedLocation.Settings.Color = btn_Loc_Color.BackColor;
                    editedLocationSettings = true;
                }

                if (editedLocationSettings)
                    NORMETOAdmin.Admin.updateLocation(selectedLocation);
            }

            // Clears the previous location so that a run with no selection neither saves nor loads
            // anything.
            last_loc_index = -1;
            selectedLocation = null;

            // this will result in an error if NO index is selected, and the user clicks the "Save Admin Page" button
            //so check for no seleted items and put if-then around the assignments to last_loc_index and selectedLocation
            if (listView4.SelectedIndices.Count > 0)
            {
                // set the listview event time index
                Int32.TryParse(listView4.SelectedItems[0].SubItems[0].Text, out last_loc_index);
                // get the cni location object associated with this location
                if (listView4.SelectedItems[0].Tag is NORMETOLocation)
                    selectedLocation = listView4.SelectedItems[0].Tag as NORMETOLocation;
            }

			// Only locations with an id above 1 get button9 and the billing settings tab. Id 1 can
			// still be selected and its values are still loaded.
			bool show = false;
			if (last_loc_index > 1)
			{
				show = true;
			}
			button9.Visible = show;
            tabPage_Loc_BillingSettings.Enabled = show;
            groupBox3.Visible = true;

			// The early return happens when nothing is selected. A first column that fails to
			// parse becomes 0 through TryParse, and then loading continues.
			if ((last_loc_index == -1))
				return;
			// get the sales tax xml entry
            String temp = Company.getLocVal(staxxml, last_loc_index);
            // Missing or unparsable tax text shows as 0.
            long val = 0;
            if ((temp != null) && (!temp.Equals("")))
            {
                long.TryParse(temp, out val);
            }
            locSalesTax.Text = Utilities.displayTax(val);

            // get the sales tax2 xml entry
            String temp2 = Company.getLocVal(stax2xml, last_loc_index);
            long val2 = 0;
            if ((temp2 != null) && (!temp2.Equals("")))
            {
                long.TryParse(temp2, out val2);
            }
            locSalesTax2.Text = Utilities.displayTax(val2);

			// get the taxpayer ID and SSN settings
			String taxid = Company.getLocVal(taxidxml, last_loc_index);
			// get the flag if taxpayer ID is SSN
            if ((taxid != null) && (taxid.StartsWith("*")))
            {
                // An SSN-flagged id is shown without its '*'. A null id checks EIN.
                locTaxIDssn.Checked = true;
                taxid = taxid.Substring(1);
            }
            else
                locTaxIDein.Checked = true;

            // get the flag for EIN
            // set the tax id text field
            locTaxID.Text = taxid;
			// get the location place of service
			locPlaceOfService.Text = Company.getLocVal(placeOfServicexml, last_loc_index);
			// get the group NPI
			locGroupNPI.Text = Company.getLocVal(groupnpixml, last_loc_index);
            // get the loc ansi prefix
            textBoxLocANSIprefix.Text = Company.getLocVal(locansiprefix, last_loc_index);

            // get the bill NPI
            locBillNPI.Text = Company.getLocVal(billgroupnpixml, last_loc_index);
			// populate 32 and 33 text boxes
			locBox32.Text = Company.getLocVal(box32, last_loc_index);
			locBox33.Text = Company.getLocVal(box33, last_loc_index);

            // Loads the location-specific ANSI values into their controls.
            displayTextFromSpecificLocationANSIString(last_loc_index);


            //Load the logo for the current location
            logo = admin.getCompLogo(last_loc_index);
            // When the location has no logo, the picture box keeps its previous image.
            if (logo != null && logo.Length != 0)
            {
                try
                {
                    pictureBox1.Image = System.Drawing.Image.FromStream(new MemoryStream(logo));
                }
                catch (Exception) { } // Put exception to handle incorrectly formatted Logos
            }


            // The color button is reset and shown only for a location that has a color, which
            // decides whether the color is saved on the next switch.
            btn_Loc_Color.BackColor = Color.Empty;
            btn_Loc_Color.Visible = false;
            if (selectedLocation != null)
            {
                if (selectedLocation.Settings.Color != Color.Empty)
                {
                    btn_Loc_Color.BackColor = selectedLocation.Settings.Color;
                    btn_Loc_Color.Visible = true;
                }
            }

        }

        /// <summary>
        /// The entered rate is capped at 99.99. For example, 150 becomes "99.99".
        /// </summary>
        private void numericUpDown2_Leave(object sender, EventArgs e)
        {
            if (float.Parse(salesTax.Value.ToString()) > 99.99)
            {
                salesTax.Text = "99.99";
            }
        }

		private void checkMUdates_CheckedChanged(object sender, EventArgs e)
		{
			// The MU date range can only be edited while the checkbox is checked.
			panelMUdates.Enabled = chkMUdates.Checked;
		}
	}
}
