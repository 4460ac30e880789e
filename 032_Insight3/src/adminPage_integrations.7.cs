/*
 * Backs the integrations admin page: it exports a notification CSV, saves and reloads per-location
 * vendor settings, runs catalog update checks and drives codesafe account actions.
 * runNotifications reads frame page data and contact orders, looks up each patient, logs audit
 * entries and writes one CSV in one of two layouts. For vendor settings, each location's values
 * live in an in-memory XML string (abbdata, edrdata, ogpdata, wisdata, clxdata, csxml) under a
 * per-location key. Changing the location first writes the controls into the old key and then
 * loads the new key. Most handlers do nothing while initialLoad is set, and save() persists
 * everything to INI data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.Common;
using System.Diagnostics.Eventing.Reader;
using normeto.libs;
using System.ComponentModel;
using System.IO;
using Callaren;

using normeto.opti.utilities;
using codesafe = normeto.opti.codesafe;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        /// <summary>
        /// Writes one CSV to filename using one of two layouts, picked by INI flags. If both flags
        /// are "1", the first layout wins; if neither is, nothing is written and any existing file
        /// is left alone. Frame rows come first (filtered by frameStatus), then contact-order rows
        /// (filtered by contStatus). bw is used right away, so it must not be null.
        /// </summary>
        public virtual void runNotifications(string filename, BackgroundWorker bw, string frameStatus, string contStatus)
        {
            bw.ReportProgress(0, "Running Notifications");

            StringBuilder oSB;
            Patient curPatient;
            // Shared audit wrapper: it is passed by ref to the bulk fetches and overwritten
            // through out by getPatient and getDateFromDef, so each convertAndAdd call logs
            // whatever the previous call left in it.
            AuditLog_RecordAction.AddWrapper oAW = null;

            // First layout: one row per item with six status/date pairs and two provider triples.
            if (admin.getINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.NotificationExportOutpatientFlowSheetsStyle) == "1")
            {
                oSB = new StringBuilder();

                // 24 columns; the argument order of every outputResultsCSV call below must match
                // this header exactly.
                oSB.Append("PatientFirstName, PatientLastName, PatientID, HomePhone, Birthday, Location, " +
                           "CompleteStatus, CompleteDate, ManualStatus, ManualDate,WaitingForMyManualStatus, WaitingForMyManualDate," +
                           "CallBackStatus, CallBackDate, RescheduleStatus, RescheduleDate, " +
                           "CheckedInNoLensesStatus, CheckedInNoLensesDate," +
                           "RDVStatus, RDVDateTime, RDVProvider," +
                           "ADVStatus, ADVDateTime, ADVProvider");
                // CRLF ends the header, so the first data row starts on its own line.
                oSB.Append("\r\n");
          
                FramePageData[] pdary = admin.getFramePageData(frameStatus, ref oAW);
                // One bulk audit entry for the frame data set, logged before any rows are built.
                AuditLog_RecordAction.convertAndAdd2(oAW, NORMETOAdmin.DataActionType.MainPageDataAccessOrSearch, "Copying ", "to CSV file");

                for (int i = 0; i < pdary.Length; i++) {
                    // An acctid below 1 has no linked patient record, so the item is skipped
                    // rather than exported with blank demographics.
                    if (pdary[i].acctid < 1) continue;
                    curPatient = admin.getPatient(pdary[i].acctid, out oAW);
                    if (curPatient == null) continue;

                    AuditLog_RecordAction.convertAndAdd(oAW, NORMETOAdmin.DataActionType.MainPageDataAccessOrSearch, "Copying Patient Demographics to CSV file",
                           new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.CustomerMainPage_Demographics }));

                    // Each status pair takes the status column from getDateFromDef and the date
                    // column from getFrameDateFromDef, in the header's order: STS_COMPLETE,
                    // STS_ATTENTION, STS_WAITING, STS_ASLEEP, STS_RESCHD, STS_IN_WOL. The RX and
                    // ADDRX triples add the patient's doc1 and doc2 as providers.
                    oSB.Append(outputResultsCSV(
                            curPatient.patient_first_name,
                            curPatient.patient_last_name,
                            curPatient.acctid.ToString(),
                            curPatient.patient_home_phone,
                            NORMETOAdmin.displayDate(curPatient.birthday),
                            LocationDefs.getInstance().getLocationDefText(CompanyType.FRAME, pdary[i].locationDef),
                            getDateFromDef(pdary[i], STS_COMPLETE, out oAW), getFrameDateFromDef(pdary[i],STS_COMPLETE),
                            getDateFromDef(pdary[i], STS_ATTENTION, out oAW), getFrameDateFromDef(pdary[i], STS_ATTENTION),
                            getDateFromDef(pdary[i], STS_WAITING, out oAW), getFrameDateFromDef(pdary[i], STS_WAITING),
                            getDateFromDef(pdary[i], STS_ASLEEP, out oAW), getFrameDateFromDef(pdary[i], STS_ASLEEP),
                            getDateFromDef(pdary[i], STS_RESCHD, out oAW), getFrameDateFromDef(pdary[i], STS_RESCHD),
                            getDateFromDef(pdary[i], STS_IN_WOL, out oAW), getFrameDateFromDef(pdary[i], STS_IN_WOL),
                            getDateFromDef(pdary[i], STS_CHKIN_RX, out oAW), getFrameDateFromDef(pdary[i], STS_CHKIN_RX), curPatient.doc1,
                            getDateFromDef(pdary[i], STS_CHKIN_ADDRX, out oAW), getFrameDateFromDef(pdary[i], STS_CHKIN_ADDRX), curPatient.doc2));


                }

                // Logged before contact orders are fetched, using whatever wrapper the frame loop
                // last left in oAW.
                AuditLog_RecordAction.convertAndAdd2(oAW, NORMETOAdmin.DataActionType.MainPageDataAccessOrSearch, "Copying ", "to CSV file");

                // Contact rows use CompanyType.CONTACT for the location text, and take providers
                // from the order's docname and docname2 rather than from the patient.
                ContactOrder[] coary = admin.getContOrders(contStatus, ref oAW);
                for (int i = 0; i < coary.Length; i++) {
                    if (coary[i].acctid < 1) continue;
                    curPatient = admin.getPatient(coary[i].acctid, out oAW);
                    if (curPatient == null) continue;

                    AuditLog_RecordAction.convertAndAdd(oAW, NORMETOAdmin.DataActionType.MainPageDataAccessOrSearch, "Copying Patient Demographics to CSV file",
                           new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.CustomerMainPage_Demographics }));

                    oSB.Append(outputResultsCSV(
                            curPatient.patient_first_name, 
                            curPatient.patient_last_name, 
                            curPatient.acctid.ToString(), 
                            curPatient.patient_home_phone, 
                            NORMETOAdmin.displayDate(curPatient.birthday),
                            LocationDefs.getInstance().getLocationDefText(CompanyType.CONTACT, coary[i].locationDef),
                            getDateFromDef(coary[i], STS_COMPLETE, out oAW), getContDateFromDef(coary[i], STS_COMPLETE),
                            getDateFromDef(coary[i], STS_ATTENTION, out oAW), getContDateFromDef(coary[i],STS_ATTENTION),
                            getDateFromDef(coary[i], STS_WAITING, out oAW), getContDateFromDef(coary[i], STS_WAITING), 
                            getDateFromDef(coary[i], STS_ASLEEP, out oAW), getContDateFromDef(coary[i], STS_ASLEEP),
                            getDateFromDef(coary[i], STS_RESCHD, out oAW), getContDateFromDef(coary[i], STS_RESCHD), 
                            getDateFromDef(coary[i], STS_IN_WOL, out oAW),getContDateFromDef(coary[i], STS_IN_WOL),
                            getDateFromDef(coary[i], STS_CHKIN_RX, out oAW), getContDateFromDef(coary[i], STS_CHKIN_RX), coary[i].docname,
                            getDateFromDef(coary[i], STS_CHKIN_ADDRX, out oAW), getContDateFromDef(coary[i], STS_CHKIN_ADDRX), coary[i].docname2));
                };

                // The whole CSV is built in memory and written in one call; WriteAllText replaces
                // any existing file.
                File.WriteAllText(filename, oSB.ToString());
            }
            else if (admin.getINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.NotificationExportTempoStyle) == "1")
            {
                oSB = new StringBuilder();

                oSB.Append("PatientFirstName, PatientLastName, PatientID, HomePhone, NotificationID, LocationID, DateItemReceived, ProductType, SSN, DOB, WorkPhone, CellPhone, OtherPhone, Gender, Email, Address1, Address2, City, State, Zip, PreferredContactMethod1");
                oSB.Append("\r\n");
                int iReports;
                // The same frameStatus filter as the first layout; only the column set differs.
                FramePageData[] pdary = admin.getFramePageData(frameStatus, ref oAW);
                AuditLog_RecordAction.convertAndAdd2(oAW, NORMETOAdmin.DataActionType.LoadData, "Copying", "to CSV file");

                for (int i = 0; i < pdary.Length; i++)
                {
                    if (pdary[i].acctid < 1) continue;
                    curPatient = admin.getPatient(pdary[i].acctid, out oAW);
                    if (curPatient == null) continue;

                    // Audit type here is LoadData, whereas the first layout logs
                    // MainPageDataAccessOrSearch.
                    AuditLog_RecordAction.convertAndAdd(oAW, NORMETOAdmin.DataActionType.LoadData, "Copying Patient Demographics to CSV file",
                           new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.CustomerMainPage_Demographics }));

                    iReports = 21;
                    // Supplies the DateItemReceived column; its audit wrapper is logged on the
                    // next line.
                    String frameStatusChange = getFrameStatusChange(pdary[i], frameStatus, out oAW);
                    AuditLog_RecordAction.convertAndAdd(oAW, NORMETOAdmin.DataActionType.LoadData, "Copying Frame status to CSV file");
                    // NotificationID is acctid*10000 + fpid; for example, acctid 42 with fpid 7
                    // gives 420007. LocationID is always "1" and ProductType is "Frame".
                    oSB.Append(outputResultsCSV(curPatient.patient_first_name,
                            curPatient.patient_last_name,
                            curPatient.acctid.ToString(),
                            curPatient.patient_home_phone,
                            (((pdary[i].acctid * 10000) + pdary[i].fpid)).ToString(),
                            "1",
                            frameStatusChange,
                            "Frame",
                            curPatient.ssn,
                            NORMETOAdmin.displayDate(curPatient.birthday),
                            curPatient.patient_work_phone,
                            curPatient.getCellPhone(),
                            curPatient.getOtherPhone(),
                            curPatient.patient_sex.ToString(),
                            curPatient.getEmailAddress(),
                            curPatient.patient_address1,
                            curPatient.patient_address2,
                            curPatient.patient_city,
                            curPatient.patient_state,
                            curPatient.patient_zip,
                            curPatient.getPrefInfo(false, false)));
                }

                // The bulk audit entry for contact orders is logged after the fetch, with its own
                // message.
                ContactOrder[] coary = admin.getContOrders(contStatus, ref oAW);
                AuditLog_RecordAction.convertAndAdd2(oAW, NORMETOAdmin.DataActionType.LoadData, "Copying", "status to CSV file");

                for (int i = 0; i < coary.Length; i++)
                {
                    if (coary[i].acctid < 1) continue;
                    curPatient = admin.getPatient(coary[i].acctid, out oAW);
                    if (curPatient == null) continue;

                    AuditLog_RecordAction.convertAndAdd(oAW, NORMETOAdmin.DataActionType.LoadData, "Copying Patient Demographics to CSV file",
                           new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.CustomerMainPage_Demographics }));

                    iReports = 21;
                    // Contact NotificationIDs add 5000: acctid 42 with fpid 7 gives 425007. This
                    // keeps them apart from frame IDs for the same account as long as fpid stays
                    // below 5000. ProductType is "Contact".
                    oSB.Append(outputResultsCSV(curPatient.patient_first_name,
                            curPatient.patient_last_name,
                            curPatient.acctid.ToString(),
                            curPatient.patient_home_phone,
                            ((coary[i].acctid*10000) + 5000 + coary[i].fpid).ToString(),
                            "1",
                            getContStatusChange(coary[i], contStatus, out oAW),
                            "Contact",
                            curPatient.ssn,
                            NORMETOAdmin.displayDate(curPatient.birthday),
                            curPatient.patient_work_phone,
                            curPatient.getCellPhone(),
                            curPatient.getOtherPhone(),
                            curPatient.patient_sex.ToString(),
                            curPatient.getEmailAddress(),
                            curPatient.patient_address1,
                            curPatient.patient_address2,
                            curPatient.patient_city,
                            curPatient.patient_state,
                            curPatient.patient_zip,
                            curPatient.getPrefInfo(false, false)));
                }
                // Overwrites filename with the complete second-layout CSV.
                File.WriteAllText(filename, oSB.ToString());
            }
            
        }

        /// <summary>
        /// Persists every integration setting. It returns false if write4PatientCare or writeEyeCor
        /// fails. INI writes made before the failure stay in place; nothing is rolled back.
        /// </summary>
        public override bool save()
        {
            // The tech grid is rewritten only when its cells were edited.
            if (cellschanged)
            {
                // The grid's Tag is a string array parallel to the rows: tags[i] holds XML for row
                // i, and element "b" is the tech name that gets encrypted.
                String[] tags = (String[])gridField1.Tag;
                List<String> techs = new List<string>();

                // Column 2 is compared to the string "True", so only rows whose cell value is
                // exactly "True" are kept.
                for (int i = 0; i < gridField1.Rows.Count; i++)
                    if ((String)gridField1.Rows[i].Cells[2].Value == "True")
                        techs.Add(NORMETOAdmin.encrypt(CNIcomponent.getStrFromXML(tags[i], "b")));

                // The serialized array replaces the whole setting, so unticked techs are removed.
                admin.writeINIData(INI_FID_Types.TechNameSetup, NORMETOAdmin.XmlSerializeToString(techs.ToArray()));
            }

            button14_Click(null, null);
            String ogpSettings = getOGPSettings();
            // A null OGP result is replaced by marking the integration inactive and reading the
            // settings again, so a non-null inactive configuration is what gets stored.
            if (ogpSettings == null)
            {
                ogInactive.Checked = true;
                ogpSettings = getOGPSettings();
            }
            admin.writeINIData(INI_FID_Types.OGP, ogpSettings);

            admin.writeINIData(INI_FID_Types.WIS, getWisSettings().ToString());

            admin.writeINIData(INI_FID_Types.EDoctor, getEDrSettings().ToString());

            admin.writeINIData(INI_FID_Types.CLX3000, getCLXSettings().ToString());

            // The XML fragment holds radioButton2's state as "a" and the two combo texts as "b"
            // and "c". The thirdparty and satisfied elements are added only when they have a
            // value.
            StringBuilder sb1 = new StringBuilder()
                .Append(CNIcomponent.makexml(radioButton2.Checked, "a"))
                .Append(CNIcomponent.makexml(comboBox4.Text, "b"))
                .Append(CNIcomponent.makexml(comboBox5.Text, "c"));
            if (!String.IsNullOrEmpty((String)thirdPartyCmbBx.SelectedItem))
                sb1.Append(CNIcomponent.makexml((String)thirdPartyCmbBx.SelectedItem, "thirdparty"));

            String sSatTag = String.Empty;

            // satisfied is "1" for yes and "0" for no; when neither radio is checked, the element
            // is omitted instead of being written empty.
            if (satisfiedYesRadBtn.Checked)
                sSatTag = "1";
            else if (satisfiedNoRadBtn.Checked)
                sSatTag = "0";

            if (!String.IsNullOrEmpty(sSatTag))
                sb1.Append(CNIcomponent.makexml(sSatTag, "satisfied"));
            
            // Returning here skips the codesafe, vendor and eye settings below, so none of them
            // are saved on this path.
            if (!admin.write4PatientCare(sb1.ToString()))
            {
                return false;
            }

            // Built now but written last, through writeEyeCor.
            StringBuilder sb2 = new StringBuilder()
                .Append(CNIcomponent.makexml(radioButton3.Checked, "a"))
                .Append(CNIcomponent.makexml(textBox4.Text, "b"));

            // Must run before csxml is written, so the current location's control values are
            // merged into it.
            saveCodeSafeVars();

            admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.CodeSafeVariables, csxml);

            // The true/false results of saveLensFerry and saveOptikam are not checked here.
            saveCoolDoc();
            saveEyeCarrot();
            saveLensFerry();
            saveOptikam();
            saveKiosk_v2();
            saveClientPortal();

            if (!admin.writeEyeCor(sb2.ToString()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the element named "Loc" + abbLocID in abbdata with the serialized form fields;
        /// for example, abbLocID 3 targets "Loc3". Other locations' elements are untouched, and
        /// nothing is written to storage here.
        /// </summary>
        private void saveABB()
        {
            abbdata = CNIcomponent.updateXML(abbdata, "Loc" + abbLocID, (new CLOrderSettings(abb_customerid.Text, abb_Name.Text,
                abb_address1.Text, abb_address2.Text, abb_city.Text, abb_state.Text, abb_zipcode.Text, abb_phone.Text,
                abbActive.Checked, 0, abb_shipto.Text, chkAbbVS.Checked, abb_ponum.Text)).ToString());
        }
        /// <summary>
        /// Same per-location update for edrdata, with empty strings and false in the fields this
        /// integration does not use.
        /// </summary>
        private void saveEDr()
        {
            edrdata = CNIcomponent.updateXML(edrdata, "Loc" + edrLocID, (new CLOrderSettings(edr_customerid.Text, edr_name.Text,
                edr_address1.Text, edr_address2.Text, edr_city.Text, edr_state.Text, edr_zip.Text, edr_phone.Text,
                edrActive.Checked, 0, "", false, "")).ToString());
        }
        /// <summary>
        /// ogpdata is updated before the checks, so even when false is returned the entered values
        /// stay in memory. Account number and ship-to are required only while the integration is
        /// active.
        /// </summary>
        private bool saveOGP()
        {
            ogpdata = CNIcomponent.updateXML(ogpdata, "Loc" + ogpLocID, (new CLOrderSettings(ogpCustomer.Text, ogpName.Text,
                ogpAddr1.Text, ogpAddr2.Text, ogpCity.Text, ogpState.Text, ogpZip.Text, ogpPhone.Text,
                ogpActive.Checked, 0, "", chkOGPVS.Checked, ogpShipTo.Text, ogpEmail.Text)).ToString());
            if (ogpActive.Checked)
            {
                if (String.IsNullOrEmpty(ogpCustomer.Text))
                {
                    MessageBox.Show("OOGP Account Number cannot be blank");
                    return false;
                }
                if (String.IsNullOrEmpty(ogpShipTo.Text))
                {
                    MessageBox.Show("OOGP Ship To cannot be blank");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stores a single enabled flag as element "a" and returns the INI write result.
        /// </summary>
        private bool saveLensFerry()
        {
            String s;
            s = CNIcomponent.makexml(radioEnableLensferry.Checked, "a");
            return admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.Lensferry, s);
        }
        /// <summary>
        /// Elements: "a" enabled flag, "b" user, "c" day count kept as raw text with no numeric
        /// check.
        /// </summary>
        private bool saveOptikam()
        {
            string s;
            s = CNIcomponent.makexml(radioEnableOptikam.Checked, "a") + CNIcomponent.makexml(optikamUser.Text, "b") + CNIcomponent.makexml(optikamDays.Text, "c");
            return admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.Optikam, s);
        }

        /// <summary>
        /// The account-number check applies only when active and when wischanged was set by
        /// wisActive_CheckedChanged. Ship-to goes in the same argument slot that saveABB uses for
        /// abb_ponum.
        /// </summary>
        private bool saveWIS()
        {
            wisdata = CNIcomponent.updateXML(wisdata, "Loc" + wisLocID, (new CLOrderSettings(wisAcct.Text, wisName.Text,
                wisAddr1.Text, wisAddr2.Text, wisCity.Text, wisState.Text, wisZip.Text, wisPhone.Text,
                wisActive.Checked, 0, wisPass.Text, chkWisVS.Checked, wisShipTo.Text, wisEmail.Text)).ToString());
            if (wisActive.Checked && wischanged)
            {
                if (String.IsNullOrEmpty(wisAcct.Text))
                {
                    MessageBox.Show("WVA Account Number cannot be blank");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// clxCatalog2 takes the argument slot that the other save methods use for their checkbox
        /// flag.
        /// </summary>
        private bool saveCLX()
        {
            clxdata = CNIcomponent.updateXML(clxdata, "Loc" + clxLocID, (new CLOrderSettings(clxAcct.Text, clxName.Text,
                clxAddress1.Text, clxAddress2.Text, clxCity.Text, clxState.Text, clxZip.Text, clxPhone.Text,
                clxActive.Checked, 0, clxPassword.Text, clxCatalog2.Checked, clxShipTo.Text, clxEmail.Text)).ToString());
            if (clxActive.Checked)
            {
                if (String.IsNullOrEmpty(clxAcct.Text))
                {
                    MessageBox.Show("CLX Account Number cannot be blank");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// framesDefs is loaded on first use and reused after that. Tab index i reads framesDefs[i
        /// + 1]; for example, the first tab shows framesDefs[1]. The array therefore needs one more
        /// entry than there are tabs.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (framesDefs == null)
            {
                framesDefs = admin.readFramesPageDefaults();
            }
            listView1.Items.Clear();
            int r = tabControl1.SelectedIndex + 1;
            for (int i = 0; i < framesDefs[r].Length; i++)
            {
                listView1.Items.Add(getLVItem(r, framesDefs[r][i]));
            }
        }

        /// <summary>
        /// Rebuilds listView2 from abblink for the series named by the selected tab's text. Each
        /// item shows series and bc, and keeps its CLLink in Tag. The list stays empty when no tab
        /// is selected.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            listView2.Items.Clear();
            if (tabControl2.TabCount != 0 && tabControl2.SelectedTab != null)
            {
                String t = tabControl2.SelectedTab.Text;
                CLLink[] links = CLLink.getSeries(abblink, t);
                for (int i = 0; i < links.Length; i++)
                {
                    ListViewItem lvItem = new ListViewItem(new String[] {
                    links[i].series, links[i].bc});
                    lvItem.Tag = links[i];
                    listView2.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// sender sits on an admin_pu_cb popup. The chosen tablet id goes into column 1 of row
        /// doubleClickIndex, and every row's column 1 is then saved under its row index as the
        /// element name ("0", "1", ...). The popup is closed before the write.
        /// </summary>
        private void tabletDefLetter(object sender, EventArgs e)
        {
            admin_pu_cb f = (admin_pu_cb)((Control)sender).Parent;
            if (f.comboBox1.SelectedItem != null)
            {
                listView4.Items[doubleClickIndex].SubItems[1].Text = "" + ((TabletInfo)f.comboBox1.SelectedItem).id;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                sb.Append(CNIcomponent.makexml(listView4.Items[i].SubItems[1].Text, "" + i));
            }
            f.Close();
            admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.TabletDefs, sb.ToString());
        }

        /// <summary>
        /// Every text change writes Dvi record 1 immediately; there is no separate save step for
        /// it.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            Dvi d = new Dvi(1, CNIcomponent.makexml(textBox1.Text,"a"));
            admin.updateDvi(d);
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
        }

        private void pictureBox8_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.solutionreach.com/COMPANY/Partner-Request-SR-Demo-Form?affid=Aff-SR-DR-Starbucks10&affname=Sample-Partner-00001");
        }

        /// <summary>
        /// Toggles between expanded ("+" goes to "-", height +450) and collapsed. Callers that
        /// invoke it directly flip the state each time.
        /// </summary>
        private void label48_Click(object sender, EventArgs e)
        {
            if (label48.Text.Equals("+"))
            {
                groupBox1.Height = groupBox1.Height + 450;
                label48.Text = "-";
            }
            else
            {
                groupBox1.Height = groupBox1.Height - 450;
                label48.Text = "+";
            }
            groupBox1.BringToFront();
        }

        private void tabControl4_SelectedIndexChanged(object sender, EventArgs e)
        {
            listView5.Items.Clear();
            if (tabControl4.TabCount != 0 && tabControl4.SelectedTab != null)
            {
                String t = tabControl4.SelectedTab.Text;
                CLLink[] links = CLLink.getSeries(ogplink, t);
                for (int i = 0; i < links.Length; i++)
                {
                    ListViewItem lvItem = new ListViewItem(new String[] {
                    links[i].series, links[i].bc});
                    lvItem.Tag = links[i];
                    listView5.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Compares the server catalog version with the stored one by exact string match. A right
        /// click forces the stored value to "0"; for example, stored "12" and server "12" shows no
        /// update, but a right click compares "0" with "12" and downloads. i is 1 when chkOGPVS is
        /// checked.
        /// </summary>
        private void button20_MouseDown(object sender, MouseEventArgs mey)
        {
            int i = 0;
            if (chkOGPVS.Checked)
                i = 1;
            String newVersion = admin.getCbean().checkForCatUpdate(CLProduct.ProductType.OOGP, i);
            String currentVersion = admin.readINIString(INI_FID_Types.INIFID_OOGP_VERSION);
            if (mey != null && mey.Button.Equals(MouseButtons.Right))
            {
                currentVersion = "0";
            }
            if (currentVersion == null || currentVersion.Equals(""))
            {
                currentVersion = "0";
            }
            if (String.Equals(newVersion, currentVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + newVersion, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + newVersion, "Download New Version");
                run(6, currentVersion, newVersion, i);
            }
        }

        /// <summary>
        /// Fills the address fields from the company record: lines split on '\n' and parsed into
        /// address1, address2, city, state and zip (indices 0 to 4).
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            String[] addr = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            ogpName.Text = comp.name;
            ogpAddr1.Text = addr[0];
            ogpAddr2.Text = addr[1];
            ogpCity.Text = addr[2];
            ogpState.Text = addr[3];
            ogpZip.Text = addr[4];
            ogpPhone.Text = comp.phone;
        }

        /// <summary>
        /// Opens the vendor website in the default browser through the shell.
        /// </summary>
        private void pictureBox10_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.uptempogroup.com/");
        }

        /// <summary>
        /// Same version check as button20_MouseDown, using the WIS version key and run code 7. i is
        /// taken from chkWisVS.
        /// </summary>
        private void button14_MouseDown(object sender, MouseEventArgs mey)
        {
            int i = 0;
            if (chkWisVS.Checked)
                i = 1;
            String newVersion = admin.getCbean().checkForCatUpdate(CLProduct.ProductType.WIS, 0);
            String currentVersion = admin.readINIString(INI_FID_Types.INIFID_WIS_VERSION);
            if (mey != null && mey.Button.Equals(MouseButtons.Right))
            {
                currentVersion = "0";
            }
            if (currentVersion == null || currentVersion.Equals(""))
            {
                currentVersion = "0";
            }
            if (String.Equals(newVersion, currentVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + newVersion, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + newVersion, "Download New Version");
                run(7, currentVersion, newVersion, i);
            }
        }

        /// <summary>
        /// Ignored during initialLoad. It sets wischanged so saveWIS validates, toggles the group
        /// box, writes the WIS setting at once, and offers an update check only when activating. No
        /// and Cancel both skip the check.
        /// </summary>
        private void wisActive_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                wischanged = true;
                label48_Click(null, null);
                admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.WIS, getWisSettings().ToString());
                if (wisActive.Checked && MessageBox.Show("Check For Updates Now?", "Wis Vis Check For Updates.", MessageBoxButtons.YesNoCancel).Equals(DialogResult.Yes))
                {
                    button14_MouseDown(null, null);
                }
            }
        }

        /// <summary>
        /// The order matters: saveWIS stores the fields under the old wisLocID before it changes,
        /// and then the new location's values are loaded. Ship-to is read back from os.ponum,
        /// matching the slot saveWIS writes it to.
        /// </summary>
        private void wisLoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveWIS();
                wisLocID = getWISLocID();
                CLOrderSettings os = new CLOrderSettings(wisdata, wisLocID);
                wisAcct.Text = os.customerid;
                wisName.Text = os.name;
                wisAddr1.Text = os.address1;
                wisAddr2.Text = os.address2;
                wisCity.Text = os.city;
                wisState.Text = os.state;
                wisZip.Text = os.zip;
                wisPhone.Text = os.phone;
                wisShipTo.Text = os.ponum;
                wisActive.Checked = os.active;
                wisInactive.Checked = !os.active;
                wisEmail.Text = os.email;
            }
        }

        /// <summary>
        /// Same series list rebuild as tabControl2, using wislink and wisLV.
        /// </summary>
        private void wisTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            wisLV.Items.Clear();
            if (wisTC.TabCount != 0 && wisTC.SelectedTab != null)
            {
                String t = wisTC.SelectedTab.Text;
                CLLink[] links = CLLink.getSeries(wislink, t);
                for (int i = 0; i < links.Length; i++)
                {
                    ListViewItem lvItem = new ListViewItem(new String[] {
                    links[i].series, links[i].bc});
                    lvItem.Tag = links[i];
                    wisLV.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Fills the WIS address fields from the company record, as button16 does for OGP.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            String[] addr = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            wisName.Text = comp.name;
            wisAddr1.Text = addr[0];
            wisAddr2.Text = addr[1];
            wisCity.Text = addr[2];
            wisState.Text = addr[3];
            wisZip.Text = addr[4];
            wisPhone.Text = comp.phone;
        }

        /// <summary>
        /// Only constructs a patientCommunicator; any effect comes from its constructor.
        /// </summary>
        private void pictureBox12_DoubleClick(object sender, EventArgs e)
        {
            patientCommunicator pc = new patientCommunicator();
        }

        /// <summary>
        /// Opens the vendor website in the default browser through the shell.
        /// </summary>
        private void pictureBox6_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.oogp.com/");
        }

        /// <summary>
        /// Opens the vendor website in the default browser through the shell.
        /// </summary>
        private void pictureBox9_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.wisvis.com/");
        }

        /// <summary>
        /// Deletes the read-only account named "user". A false result is reported as the user
        /// possibly not existing.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            if (admin.deleteReadOnlyUser("user"))
            {
                MessageBox.Show("User \"user\" no longer exists.");
            }
            else
            {
                MessageBox.Show("User not deleted.  User may not exist.");
            }
        }

        /// <summary>
        /// Version check for E_DR with run code 9; the flag passed is always 0.
        /// </summary>
        private void button23_MouseDown(object sender, MouseEventArgs mey)
        {
            CrystalBean cb = admin.getCbean();
            String newVersion = cb.checkForCatUpdate(CLProduct.ProductType.E_DR, 0);
            String currentVersion = admin.readINIString(INI_FID_Types.INIFID_EDR_VERSION);
            if (mey != null && mey.Button.Equals(MouseButtons.Right))
            {
                currentVersion = "0";
            }
            if (currentVersion == null || currentVersion.Equals(""))
            {
                currentVersion = "0";
            }
            if (String.Equals(newVersion, currentVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + newVersion, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + newVersion, "Download New Version");
                run(9, currentVersion, newVersion, 0);
            }
        }

        /// <summary>
        /// Fills the edr address fields from the company record.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            String[] addr = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            edr_name.Text = comp.name;
            edr_address1.Text = addr[0];
            edr_address2.Text = addr[1];
            edr_city.Text = addr[2];
            edr_state.Text = addr[3];
            edr_zip.Text = addr[4];
            edr_phone.Text = comp.phone;
        }
        /// <summary>
        /// Writes the EDoctor setting immediately when toggled after load, and offers an update
        /// check only when activating.
        /// </summary>
        private void edrActive_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                admin.writeINIData((NORMETOAdmin.INI_FID_Types)INI_FID_Types.EDoctor, getEDrSettings().ToString());
                if (edrActive.Checked && MessageBox.Show("Check For Updates Now?", "E-Dr Check For Updates.", MessageBoxButtons.YesNoCancel).Equals(DialogResult.Yes))
                {
                    button23_MouseDown(null, null);
                }
            }
        }

        /// <summary>
        /// Saves the fields into the old edrLocID, then switches and loads the new location's
        /// values into the form.
        /// </summary>
        private void edrloc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveEDr();
                edrLocID = getEDrLocID();
                CLOrderSettings os = new CLOrderSettings(edrdata, edrLocID);
                edr_customerid.Text = os.customerid;
                edr_name.Text = os.name;
                edr_address1.Text = os.address1;
                edr_address2.Text = os.address2;
                edr_city.Text = os.city;
                edr_state.Text = os.state;
                edr_zip.Text = os.zip;
                edr_phone.Text = os.phone;
                edr_po_grp.Text = os.ponum;
                edrActive.Checked = os.active;
                edrInactive.Checked = !os.active;
            }
        }

        /// <summary>
        /// Same series list rebuild, using edrlink and edrLV.
        /// </summary>
        private void edrTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            edrLV.Items.Clear();
            if (edrTC.TabCount != 0 && edrTC.SelectedTab != null)
            {
                String t = edrTC.SelectedTab.Text;
                CLLink[] links = CLLink.getSeries(edrlink, t);
                for (int i = 0; i < links.Length; i++)
                {
                    ListViewItem lvItem = new ListViewItem(new String[] {
                    links[i].series, links[i].bc});
                    lvItem.Tag = links[i];
                    edrLV.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Version check for ABB with run code 8; the flag passed is always 0.
        /// </summary>
        private void button18_MouseDown(object sender, MouseEventArgs mey)
        {
            String newVersion = admin.getCbean().checkForCatUpdate(CLProduct.ProductType.ABB, 0);
            String currentVersion = admin.readINIString(INI_FID_Types.INIFID_ABB_VERSION);
            if (mey != null && mey.Button.Equals(MouseButtons.Right))
            {
                currentVersion = "0";
            }
            if (currentVersion == null || currentVersion.Equals(""))
            {
                currentVersion = "0";
            }
            if (String.Equals(newVersion, currentVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + newVersion, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + newVersion, "Download New Version");
                run(8, currentVersion, newVersion, 0);
            }
        }

        private void button25_Click(object sender, EventArgs e)
        {
            admin.update3rdPartyIntegration();
        }

        private void button26_Click(object sender, EventArgs e)
        {

        }

        private void btnCsOffice_Click(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            String[] addr = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            csOfficeName.Text = comp.name;
            csOfficeAddress.Text = (addr[0] + " " + addr[1]).Trim();
            csOfficeCity.Text = addr[2];
            csOfficeState.Text = addr[3];
            csOfficeZip.Text = addr[4];
            if (csOfficeZip.Text.Length > 5)
            {
                csOfficeZip4.Text = csOfficeZip.Text.Substring(5);
                csOfficeZip.Text = csOfficeZip.Text.Substring(0, 5);
            }
            csOfficePhone.Text = comp.phone;
        }

        /// <summary>
        /// Each control is stored under a letter for its index plus the location id: index 0 is
        /// 'a', so control 2 at location 3 becomes "c3". Radio buttons store "1" or "0", and other
        /// controls store their Text. Nothing is written before any location has been loaded
        /// (cslocid 0).
        /// </summary>
        private void saveCodeSafeVars()
        {
            if (csControls != null && cslocid != 0)
            {
                for (int i = 0; i < csControls.Length; i++)
                    csxml = CNIcomponent.updateXML(csxml, ((char)(97 + i)) + cslocid.ToString(),
                        csControls[i] is RadioButton ?
                            (((RadioButton)csControls[i]).Checked ? "1" : "0") : (csControls[i].Text));
            }
        }

        /// <summary>
        /// Sets cslocid first, so a later saveCodeSafeVars writes back to this same location.
        /// Values are read with the same letter-plus-location keys. Unlike saveCodeSafeVars, this
        /// assumes csControls is not null.
        /// </summary>
        private void loadCodeSafeVars()
        {
            cslocid = getCSLocationID();
            // The user key is "ralnedor" + the GarteLix id + "-" + the location id. For example, id
            // 123 at location 2 gives "ralnedor123-2".
            csUserKey.Text = "ralnedor" + admin.getGarteLixID().ToString() + "-" + getCSLocationID().ToString();
            for (int i = 0; i < csControls.Length; i++)
                if (csControls[i] is RadioButton)
                    ((RadioButton)csControls[i]).Checked = CNIcomponent.getBoolFromXML(csxml, ((char)(97 + i)) + getCSLocationID().ToString());
                else
                    csControls[i].Text = CNIcomponent.getStrFromXML(csxml, ((char)(97 + i)) + getCSLocationID().ToString());

        }

        /// <summary>
        /// Returns 1 when the practice is single-location or no location is selected, so
        /// single-location data always lives under the "1" keys.
        /// </summary>
        private int getCSLocationID()
        {
            if (!admin.multiLocation || comboBox2.SelectedIndex == -1)
            {
                return 1;
            }
            else
                return ((NORMETOLocation)comboBox2.SelectedItem).locid;
        }

        /// <summary>
        /// Copies the contact person's name and email into the doctor fields.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
        {
            csDrFirstName.Text = csFirstName.Text;
            csDrLastName.Text = csLastName.Text;
            csDrEmail.Text = csEmail.Text;
        }

        /// <summary>
        /// Creates or updates the codesafe profile; this constructor is given an empty user key.
        /// NPI is required before any call is made. Exceptions are shown as missing-information
        /// messages, and a non-empty return value becomes the registry name.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            codesafe.CodeSafe cs = new codesafe.CodeSafe("", csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);

            try
            {
                if (String.IsNullOrEmpty(csNPI.Text))
                {
                    CustomMessageBox.ShowBox("NPI is required", "NPI is a required field");
                    return;
                }

                String sReturn = cs.updateProfile(csUserKey.Text, csFirstName.Text, csLastName.Text, csEmail.Text, csDrFirstName.Text,
                    csDrLastName.Text, csDrEmail.Text, csDrDegree.Text, csDrSpecialty.Text, csOfficeName.Text, csOfficeAddress.Text,
                    csOfficeCity.Text, csOfficeState.Text, csOfficeZip.Text, csOfficeZip4.Text, csOfficePhone.Text, csOfficeFax.Text,
                    csUsername.Text, "<CODESAFE_DEFAULT_PASSWORD>", csNPI.Text);

                if (!String.IsNullOrEmpty(sReturn))
                {
                    csRegistryName.Text = sReturn;
                    CustomMessageBox.ShowBox("Account Updated/Created", "Your account was successfully created.  " +
                        "For you account to be activated you must contact Northwind Support to discuss payment (800) 555-0100 ext 2.");
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowBox("Missing Required Information", "Message:" + ex.Message);
            }
        }

        /// <summary>
        /// cslocid still holds the old location here, so saving first stores the old values before
        /// loadCodeSafeVars switches to the new selection.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveCodeSafeVars();
                loadCodeSafeVars();
            }
        }

        /// <summary>
        /// Builds pipe-separated lists with one entry per insurance: ids and checked flags come
        /// from csxml keys "i&lt;insid&gt;-&lt;loc&gt;" and "c&lt;insid&gt;-&lt;loc&gt;". For
        /// example, two insurances mapped to 4 and 9 give ids "4|9". isHSC is "1" for each entry.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            codesafe.CodeSafe cs = new codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string ids = "";
            string names = "";
            string planNames = "";
            string isHSC = "";
            string checked1 = "";

            Insurance[] ins = admin.getInsurances();
            for (int i = 0; i < ins.Length; i++)
            {
                int id = CNIcomponent.getIntFromXML(csxml, "i" + ins[i].insid.ToString() + "-" + getCSLocationID().ToString());
                string ck = CNIcomponent.getStrFromXML(csxml, "c" + ins[i].insid.ToString() + "-" + getCSLocationID().ToString());
                if (!String.IsNullOrEmpty(ids))
                {
                    ids += "|";
                    names += "|";
                    planNames += "|";
                    isHSC += "|";
                    checked1 += "|";
                }
                ids += id.ToString();
                names += ins[i].Name;
                planNames += ins[i].PlanName;
                isHSC += "1";
                checked1 += ck;
            }
        }

        /// <summary>
        /// Activates the codesafe user for the current key; a message is shown only on success.
        /// </summary>
        private void button26_Click_1(object sender, EventArgs e)
        {
            codesafe.CodeSafe cs = new codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            if(cs.activateUser()) CustomMessageBox.ShowBox("User activated", "User activated");
        }

        /// <summary>
        /// Deactivates the codesafe user for the current key; a message is shown only on success.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            codesafe.CodeSafe cs = new codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            if (cs.deactivateUser()) CustomMessageBox.ShowBox("User deactivated", "User deactivated");
        }
    }
}
