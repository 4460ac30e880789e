/*
 * Builds the VSP insurance tools form for one patient. Construction loads the patient, the list of
 * selectable credentials and the insurance at the given index, then fills the membership fields
 * from the patient's stored insurance data. The authorization panel is filled either from locally
 * stored eligibility and authorizations (loadAuthorization) or from a VSP response held in
 * chosenPatient, chosenInsurance and chosenBenefits (loadVSP_Authorization). Two grid builders
 * turn member responses into linked member and dependent tables, and two validators check the
 * authorization fields before a request. insuranceIndex, memberID and patientRelation are set
 * during construction and read by the later methods, so the constructor path must run first.
 */
using normeto.libs;
using normeto.opti.utilities;
using NORMETO.VSP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace normeto.opti
{
    public partial class frmVSP_Tools : Form, NORMETO.VSP.Interface.IForm
    {

        #region Constructor and Designer Section

        /// <summary>
        /// Loads the patient by acctid and stops early with a message if none is found. Otherwise
        /// it sets up the location and credential combos and resolves the insurance at
        /// defaultInsIndex. runForm ends true only when that insurance resolves; a -1 index or a
        /// null insurance shows a message and leaves runForm false.
        /// </summary>
        public frmVSP_Tools(NORMETOAdmin _admin, String database, String user, String password, int acctid, int defaultInsIndex)
        {
            Logger.Write(LoggingLevel.Debug3, "Entered Contructor for frmVSP_Tools");
            // The password is logged as asterisks when it is not empty, so its value never reaches
            // the log.
            Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools( admin, " + String.Join(", ", new String[5] { database, user, String.IsNullOrEmpty(password) ? "" : "********", acctid.ToString(), defaultInsIndex.ToString() }) + ")");

            InitializeComponent();
            benefitsSet = new DataSet();
            admin = _admin;
            // VSPConnection.admin is assigned through the class name, so the value is shared by
            // every instance, not only this form.
            VSPConnection.admin = _admin;
            this.acctid = acctid;
            // Stays -1 unless a valid defaultInsIndex is accepted below.
            insuranceIndex = -1;
            // True only when the admin debug value is above 1: a value of 2 gives true, a value of
            // 1 gives false.
            debug = NORMETOAdmin.getDebugVal() > 1;

            //Temporarily load from INI settings.
            RequestMessage.logTransactions = IniSettings.GetIniValue<bool>(IniSettings.Settings.EnableVSPLogging);
            RequestMessage.logDirectory = NORMETOAdmin.rootDir;
            Logger.Write(LoggingLevel.Debug2, "frmVSP_Tools logging set to " + RequestMessage.logTransactions.ToString());

            // The audit wrapper returned here in alAddWrapPatient is kept in a field and reused by
            // loadVSP_MembershipInfo when the patient is the primary insured.
            patient = admin.getPatient(acctid, out alAddWrapPatient);
            
            // The view is recorded before the null check, so it is logged even when the patient is
            // not found.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.convertAndAdd(alAddWrapPatient, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, null);

            if (null == patient)
            {
                Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools admin.getPatient(" + acctid.ToString() + ") returned NULL, closing window");
                Logger.MessageBoxShow("Patient Not found");
                // The return skips all remaining setup, so the combos, insurance and runForm keep
                // their default values.
                Close();
                return;
            }

            Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools admin.getPatient(" + acctid.ToString() + ") returned ", patient);

            // The location picker is shown only in multi-location setups; getLocationID reads it
            // only in that case.
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                lblLoc.Visible = true;
                admin.setLocs(cmbLocation, false, false, admin.locid, false);
            }

            Employee[] emps = admin.getAllEmps(true, false);
            Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools admin.getAllEmps(true, false); returned", emps);
            comboDoc.Items.AddRange(emps);
            // The "Default Credentials" string sits at index 0 and is preselected, so the
            // employees start at index 1.
            comboDoc.Items.Insert(0, "Default Credentials");
            comboDoc.SelectedIndex = 0;
            // Selects the last employee that has a VSP phone and whose empid matches the patient's
            // primary doctor. A later match overwrites an earlier one: if items 2 and 5 both
            // match, index 5 stays selected. If nothing matches, index 0 stays selected.
            for (int i = 0; i < comboDoc.Items.Count; i++)
            {
                // Skips the placeholder string at index 0, which cannot be cast to Employee.
                if (!(comboDoc.Items[i] is normeto.libs.Employee))
                    continue;

                Employee emp = (Employee)comboDoc.Items[i];
                if (emp.vspPhone != null && emp.vspPhone != "" && emp.empid == patient.getPrimaryDrEmpid())
                {
                    comboDoc.SelectedIndex = i;
                }
            }
            if (defaultInsIndex == -1)
            {
                Logger.MessageBoxShow("VSP Insurance not found for this patient.  Please check VSP settings in the Admin page.");
                runForm = false;
            }
            else
            {
                insuranceIndex = defaultInsIndex;
                // The index is first turned into the patient's insurance id, then the insurance
                // record is fetched by that id.
                vspInsurance = admin.getInsurance(patient.getInsuranceId(insuranceIndex));
                if (null == vspInsurance)
                {
                    Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools admin.getInsurance(patient.getInsuranceId(" + insuranceIndex.ToString() + ")); returned NULL");
                    Logger.MessageBoxShow("VSP Insurance not found for this patient.  Please check VSP settings in the Admin page.");
                    runForm = false;
                }
                else
                {
                    Logger.Write(LoggingLevel.Debug3, "frmVSP_Tools admin.getInsurance(patient.getInsuranceId(" + insuranceIndex.ToString() + ")); returned \"" + vspInsurance?.ToString() + "\"");
                    runForm = true;
                    AuditLog_RecordAction.AddWrapper alw = null;
                    Text = "VSP Information - " + patient.getName(false, true, out alw);
                    if (AuditLog_Status.auditLogIsEnabled())
                        AuditLog_RecordAction.convertAndAdd2(alw, NORMETOAdmin.DataActionType.View, "Displaying", "in Form Title Bar");
                    
                    // Membership data is loaded only once the insurance has resolved, because it
                    // reads insuranceIndex set just above.
                    loadVSP_MembershipInfo();
                    NORMETOAdmin.AdjustComboWidthToText(comboReportType);
                    // Fills the relation combo of the authorization panel from the admin's
                    // relation list.
                    populateDropDown(cdRelationAuth, admin.getList_Relation().Items);
                }
            }
        }

        private IContainer components = null;

        #endregion


        #region Private Functions

        /// <summary>
        /// Returns 1 when the setup has a single location or no location is selected; otherwise
        /// returns the locid of the selected NORMETOLocation.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedItem == null)
                return 1;
            else
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Refills a combo while keeping the user's earlier choice. The current text is saved
        /// first, and the item whose Name equals it is selected again: for text "Spouse", the new
        /// item named "Spouse" becomes selected. If no name matches, the text stays empty.
        /// </summary>
        private void populateDropDown(ComboBox combo, List<DownloadItem> list)
        {
            string text = combo.Text;
            combo.Items.Clear();
            // The text is cleared so that a value with no match in the new list does not linger.
            combo.Text = "";
            foreach (DownloadItem vspDI in list)
            {
                combo.DisplayMember = "Name";
                combo.Items.Add(vspDI);
                if (vspDI.Name == text)
                    combo.SelectedItem = vspDI;
            }

            NORMETOAdmin.AdjustComboWidthToText(combo);
        }

        /// <summary>
        /// Fills the member ID, authorization number, names and DOB pickers for the insurance at
        /// insuranceIndex. It also sets primaryMember and patientRelation, which loadAuthorization
        /// and the validators read later.
        /// </summary>
        private void loadVSP_MembershipInfo()
        {
            // There are two member ID sources. The generic member ID wins when it is non-empty and
            // different: a VSP id of "123" and a member id of "456" give "456".
            memberID = patient.getVspId(insuranceIndex);
            string tempMemberID = patient.getMemberID(insuranceIndex);
            authNum = patient.getPatientInsValue(Patient.ifields.auth_number, insuranceIndex);
            if (!String.IsNullOrEmpty(authNum))
                txtAuthNum.Text = authNum;

            if (!String.IsNullOrEmpty(tempMemberID) && tempMemberID != memberID)
            {
                memberID = tempMemberID;
                
            }
            // An empty VSP id also falls back to the member ID, even when that one is empty too.
            if (memberID == "") memberID = tempMemberID;
            // Dashes are stripped and the value trimmed, so "12-34-5 " becomes "12345".
            if (!String.IsNullOrEmpty(memberID))
                memberID = memberID.Replace("-", "").Trim();
            AuditLog_RecordAction.AddWrapper alw = null;
            // For a non-primary insured, primaryMember is loaded from the insured's account id.
            // int.Parse throws on a non-numeric id, and an empty id leaves primaryMember
            // unchanged.
            if (!patient.getIsPrimary(insuranceIndex))
            {
                String tempId = patient.getInsuredAcctid(insuranceIndex);
                if (String.Empty != tempId)
                    primaryMember = admin.getPatient(int.Parse(tempId), out alw);

                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd(alw, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, null);

            }
            else
            {
                primaryMember = patient;
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd(alAddWrapPatient, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, null);
            }

            char insChar = (char)('a' + insuranceIndex);
            // The patient's birthday first fills all three DOB pickers; the branch below may
            // overwrite them.
            if (patient.birthday.HasValue)
            {
                NORMETOAdmin.setDateTimePickerSafely(ref dtpMemberDOB, patient.birthday.Value);
                NORMETOAdmin.setDateTimePickerSafely(ref dtpAuthPatientDOB, patient.birthday.Value);
                NORMETOAdmin.setDateTimePickerSafely(ref dtpClaimPatientDOB, patient.birthday.Value);
            }

            // Unless the stored relation value is exactly "1", names and DOBs come from
            // primaryMember. For "1", they come from the insured name and DOB stored on the
            // insurance itself.
            if (!String.Equals(patient.getPatientInsValue(Patient.ifields.p_InsRelation, insuranceIndex, false), "1"))
            {
                txtFirstName.Text = primaryMember.patient_first_name;
                txtLastName.Text = primaryMember.patient_last_name;
                if (primaryMember.birthday.HasValue)
                {
                    NORMETOAdmin.setDateTimePickerSafely(ref dtpMemberDOB, primaryMember.birthday.Value);
                    NORMETOAdmin.setDateTimePickerSafely(ref dtpAuthPatientDOB, primaryMember.birthday.Value);
                    NORMETOAdmin.setDateTimePickerSafely(ref dtpClaimPatientDOB, primaryMember.birthday.Value);
                }
            }
            else
            {
                AuditLog_RecordAction.AddWrapper alDebug = null;
                // The insured name is expected as "Last, First". "Smith, John" splits into "Smith"
                // and " John", and after trimming gives first name "John" and last name "Smith". A
                // name without a comma yields a single part, which shows the format message.
                String[] nameParts = patient.getInsuredName(insuranceIndex, out alDebug).Split(',');
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd2(alDebug, NORMETOAdmin.DataActionType.View, "Displaying");
                if (nameParts.Length > 1)
                    txtFirstName.Text = nameParts[1].Trim();
                else
                    Logger.MessageBoxShow("Error in insured name. \nFirst name must be provided. \nMake sure to follow (Last, First) format");
                // Part 0 is the text before the first comma, or the whole name when there is no
                // comma.
                if (nameParts.Length > 0)
                    txtLastName.Text = nameParts[0].Trim();

                DateTime tempDate = DateTime.MinValue;
                String tInsuredDOB = patient.getInsuredDOB(insuranceIndex);
                // The insured DOB is applied only when it parses, and only to the member DOB
                // picker; the other two keep the patient's birthday.
                if (!string.IsNullOrEmpty(tInsuredDOB) && DateTime.TryParse(tInsuredDOB, out tempDate))
                    NORMETOAdmin.setDateTimePickerSafely(ref dtpMemberDOB, tempDate);

            }
            // A primary insured is always converted from relation code "0"; otherwise the
            // patient's stored relation is converted.
            if (patient.getIsPrimary(insuranceIndex))
                patientRelation = NORMETO.VSP.Utils.convertToVSPRelation("0");
            else
                patientRelation = NORMETO.VSP.Utils.convertToVSPRelation(patient.getPatientRelation(insuranceIndex));

            txtMemberID.Text = memberID;
        }

        /// <summary>
        /// Fills the authorization panel from local data: member and patient names, the patient's
        /// address, the benefits of the most recent stored eligibility, and the identifiers of
        /// stored authorizations.
        /// </summary>
        private void loadAuthorization()
        {
            if( AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction auditBox = new AuditLog_RecordAction(
patient.acctid, null, false, null, null, "patients", 0,
null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View);
                auditBox.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                auditBox.description = "Displaying Patient Demographics";
                AuditLog_RecordAction.add(auditBox);
            }

            // The insurance index becomes a letter, so index 0 gives 'a' and index 1 gives 'b'.
            // Adding "f" builds the patient field key, for example "bf".
            char insChar = (char)('a' + insuranceIndex);
            AuditLog_RecordAction.AddWrapper alDebug = null;
            // When patientRelation is not "Member", the member name is read from that insurance
            // field; otherwise the patient's own name is used.
            if (patientRelation != "Member")
                txtAuthMemberName.Text = patient.getValue(insChar + "f");
            else
                txtAuthMemberName.Text = patient.getName(false, true, out alDebug);

            txtAuthMemberID.Text = memberID;
            txtAuthPatientName.Text = patient.getName(false, true, out alDebug);
            cdRelationAuth.Text = patientRelation;
            txtMemberAddress.Text = patient.patient_address1;
            txtMemberCity.Text = patient.patient_city;
            txtMemberState.Text = patient.patient_state;
            txtMemberZip.Text = patient.patient_zip;
            // set comboBenefit
            MemberBenefit eligibility = admin.getEligibilityLast(patient.acctid, out alDebug);
            // An Id of 0 is treated as "no stored eligibility", and the benefit combo is left as
            // it is.
            if (eligibility.Id != 0)
            {
                mostRecentEligibilityID = eligibility.Id;
                List<AuditLog_RecordAction.AddWrapper> alMemberBenefits = null;
                List<Benefit> mbs = admin.getBenefits(mostRecentEligibilityID, out alMemberBenefits);
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd2(alMemberBenefits, NORMETOAdmin.DataActionType.View, "Displaying list of", "in ComboBox");
                // A benefit is listed only if at least one of its services has
                // ServiceAvailableText exactly "YES". The comparison is case-sensitive, so "Yes"
                // does not count.
                foreach (Benefit b in mbs)
                {
                    bool isAvailable = false;
                    foreach (Service s in b.Services)
                    {
                        if (s.ServiceAvailableText == "YES")
                            isAvailable = true;
                    }
                    if (isAvailable)
                        comboBenefit.Items.Add(b);
                }
                comboBenefit.DisplayMember = "BenefitName";
                NORMETOAdmin.AdjustComboWidthToText(comboBenefit);
            }
            // setup existing authorizations
            alDebug = null;
            // Authorizations are fetched only when the field is still null and are reused on later
            // calls. On a reuse, alDebug stays null when it is passed to the audit log.
            if (authorizations == null)
                authorizations = admin.getAuthorizations(patient.acctid, out alDebug);
            if (authorizations.Count > 0)
            {
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd2(alDebug, NORMETOAdmin.DataActionType.View, "Displaying", "in ComboBox");
                foreach (AuthorizeMember am in authorizations)
                {
                    // Identifiers that are already listed are skipped: two authorizations sharing
                    // one identifier give a single entry. Items are never cleared, so repeated
                    // calls keep the earlier entries.
                    if (!comboExistingAuth.Items.Contains(am.AuthorizationIdentifier))
                        comboExistingAuth.Items.Add(am.AuthorizationIdentifier);
                }
                NORMETOAdmin.AdjustComboWidthToText(comboExistingAuth);
            }
        }

        /// <summary>
        /// Builds a display name from VSP name parts. The generation is appended directly to the
        /// last name, and the middle name is cut to its first letter ("Anne" becomes "A"). A null
        /// or empty middle name is passed through unchanged, and Patient.getName does the final
        /// formatting.
        /// </summary>
        public static String getFormattedName(VSP_Name n)
        {
            AuditLog_RecordAction.AddWrapper alw = null;
            return Patient.getName (0, "", n.lastName + n.generation, n.firstName, string.IsNullOrEmpty(n.middle) ? n.middle : n.middle.Substring(0, 1), n.nameSuffix, "", false, out alw);
        }

        /// <summary>
        /// Fills the same authorization panel, but from the VSP response held in chosenPatient,
        /// chosenInsurance and chosenBenefits. Each part is skipped when its object is null.
        /// </summary>
        private void loadVSP_Authorization()
        {
            if(AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction auditBox = new AuditLog_RecordAction(
patient.acctid, null, false, null, null, "patients", 0,
null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View);
                auditBox.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                auditBox.description = "Displaying Patient Demographics";
                AuditLog_RecordAction.add(auditBox);
            }

            char insChar = (char)('a' + insuranceIndex);
            if (null != chosenPatient)
            {
                // The member name comes from the subscriber of the chosen insurance; the patient
                // name comes from the chosen patient.
                txtAuthMemberName.Text = getFormattedName(chosenInsurance.getSubscriber().name);
                txtAuthMemberID.Text = chosenPatient.consumerId;
                txtAuthPatientName.Text = getFormattedName(chosenPatient.name);
                cdRelationAuth.Text = chosenPatient.relationToSubscriber;
                // Only the first address is shown, and only when the address array is non-null and
                // non-empty.
                if (null != chosenPatient.addresses && chosenPatient.addresses.Length != 0)
                {
                    txtMemberAddress.Text = chosenPatient.addresses[0].street1;
                    txtMemberCity.Text = chosenPatient.addresses[0].city;
                    txtMemberState.Text = chosenPatient.addresses[0].stateCode;
                    txtMemberZip.Text = chosenPatient.addresses[0].zipCode;
                }

            }

            // set comboBenefit
            if (null != chosenBenefits)
            {
                List<AuditLog_RecordAction.AddWrapper> alMemberBenefits = null;
                if(AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd2(alMemberBenefits, NORMETOAdmin.DataActionType.View, "Displaying list of", "in ComboBox");
                // A package is listed only if at least one of its eligible items reports
                // isAvailable; packages with null eligibleItems are skipped.
                foreach (VSP_Package p in chosenBenefits.packages)
                {
                    bool isAvailable = false;
                    if (null != p.eligibleItems)
                        foreach (VSP_EligibleItem item in p.eligibleItems)
                        {
                            if (item.isAvailable())
                                isAvailable = true;
                        }
                    if (isAvailable)
                        comboBenefit.Items.Add(p);
                }
                comboBenefit.DisplayMember = "businessName";
                NORMETOAdmin.AdjustComboWidthToText(comboBenefit);
                // A single listed package is selected automatically.
                if (1 == comboBenefit.Items.Count)
                    comboBenefit.SelectedIndex = 0;
            }
            loadVSP_Authorizations();
            // The automatic selection is checked again after loadVSP_Authorizations. This also
            // covers the case where chosenBenefits is null but the combo already holds exactly one
            // item.
            if (1 == comboBenefit.Items.Count)
                comboBenefit.SelectedIndex = 0;
        }

        public void loadVSP_Authorizations()
        {
        }

        /// <summary>
        /// Returns the Id of the selected DownloadItem, or the typed text when nothing is selected.
        /// The cast expects the items that populateDropDown adds.
        /// </summary>
        private string getDropDownId(ComboBox combo)
        {
            if (combo.SelectedIndex != -1)
                return ((DownloadItem)combo.SelectedItem).Id;
            return combo.Text;
        }

        /// <summary>
        /// Same rule as getDropDownId, but returns the item's Name instead of its Id.
        /// </summary>
        private string getDropDownName(ComboBox combo)
        {
            if (combo.SelectedIndex != -1)
                return ((DownloadItem)combo.SelectedItem).Name;
            return combo.Text;
        }

        /// <summary>
        /// Keeps only the last four characters of an SSN. Null, empty or the bare separator text "-
        /// -" give "", input of four characters or fewer is returned as is, and "123-45-6789" gives
        /// "6789".
        /// </summary>
        private String fixSSN(String p)
        {
            if (String.IsNullOrEmpty(p) ||
                String.Equals("-  -", p.Trim()))
                return "";
            if (p.Length <= 4)
                return p;
            return p.Substring(p.Length - 4);
        }


        #endregion

        private void frmVSP_Tools_Load(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The three radio handlers each show one of the three group boxes and hide the other two.
        /// They act only on the button that became checked, so the unchecking event of the other
        /// button changes nothing.
        /// </summary>
        private void rbGetExistingAuth_CheckedChanged(object sender, EventArgs e)
        {
            if (rbGetExistingAuth.Checked)
            {
                grbGetAuthorization.Visible = false;
                grbRemoveAuth.Visible = false;
                grbAuthExisting.Visible = true;
            }
        }

        private void rbDeleteAuth_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDeleteAuth.Checked)
            {
                grbRemoveAuth.Visible = true;
                grbGetAuthorization.Visible = false;
                grbAuthExisting.Visible = false;
            }
        }

        private void rbGetAuthorization_CheckedChanged(object sender, EventArgs e)
        {
            if (rbGetAuthorization.Checked)
            {
                grbGetAuthorization.Visible = true;
                grbRemoveAuth.Visible = false;
                grbAuthExisting.Visible = false;
            }
        }

        /// <summary>
        /// Builds a two-table DataSet from a Member response: one member row keyed by MemberID,
        /// plus dependent rows linked to it through the "Dependents" relation on MemberID. Both
        /// grids are bound to it, the ID column is hidden, and the Action cells are styled like
        /// links.
        /// </summary>
        private void FillMemberGrid(NORMETO.VSP.Member member)
        {
            DataTable tblMembers = new DataTable("Member");
            DataTable tblDependents = new DataTable("Dependents");
            DataSet myDataSet = new DataSet();
            myDataSet.Tables.Add(tblMembers);
            myDataSet.Tables.Add(tblDependents);

            tblMembers.Columns.Add("MemberID");
            tblMembers.Columns.Add("MemberName");
            tblMembers.Columns.Add("MemberDOB");
            tblMembers.Columns.Add("MemberStatus");
            tblMembers.Columns.Add("GroupID");
            tblMembers.Columns.Add("GroupName");
            tblMembers.Columns.Add("TracksDependents");

            tblMembers.PrimaryKey = new DataColumn[1] { tblMembers.Columns["MemberID"] };

            tblDependents.Columns.Add("MemberID");
            tblDependents.Columns.Add("PatientName");
            tblDependents.Columns.Add("GroupID");
            tblDependents.Columns.Add("PatientDOB");
            tblDependents.Columns.Add("PatientRelation");
            tblDependents.Columns.Add("Action");

            DataRelation nameRelation = new DataRelation("Dependents", tblMembers.Columns["MemberID"], tblDependents.Columns["MemberID"]);
            // Rows are built only when the member is non-null and its Errors is null.
            if (null != member && null == member.Errors)
            {
                if (NORMETO.VSP.Utils.isGenericVSPResponse(member.Errors))
                {
                    Logger.MessageBoxShow(NORMETO.VSP.Utils.genericVSPAnswer());
                }
                else
                {
                    DataRow myMemberRow = tblMembers.NewRow();
                    myMemberRow["MemberID"] = member.MemberId;
                    myMemberRow["MemberName"] = member.MemberName;
                    myMemberRow["MemberDOB"] = member.MemberDOB.HasValue ? member.MemberDOB.Value.ToString("d") : null;
                    myMemberRow["MemberStatus"] = member.MemberStatus;
                    String memberId = member.MemberId;

                    // For each group, the member row's group columns are overwritten, so the last
                    // group wins. The patients are added once per group: 2 groups with 3 patients
                    // give 6 dependent rows.
                    if (null != member.Groups)
                        foreach (NORMETO.VSP.Group g in member.Groups)
                        {
                            String groupId = g.GroupId;
                            myMemberRow["GroupId"] = g.GroupId;
                            myMemberRow["GroupName"] = g.GroupName;
                            myMemberRow["TracksDependents"] = g.TracksDependent;
                            if (null != member.Patients)
                                foreach (NORMETO.VSP.VSPPatient p in member.Patients)
                                {
                                    DataRow myDependentRow = tblDependents.NewRow();
                                    myDependentRow["MemberID"] = memberId;
                                    myDependentRow["PatientName"] = p.PatientName;
                                    myDependentRow["GroupId"] = groupId;
                                    myDependentRow["PatientDOB"] = p.PatientDOB.HasValue ? p.PatientDOB.Value.ToString("d") : "";
                                    myDependentRow["PatientRelation"] = p.PatientRelation;
                                    myDependentRow["Action"] = "Eligibility";

                                    // A missing member DOB is taken from the patient whose
                                    // relation is "MEMBER", when that patient has one.
                                    if ("MEMBER" == p.PatientRelation && !member.MemberDOB.HasValue)
                                    {
                                        if (p.PatientDOB.HasValue)
                                            myMemberRow["MemberDOB"] = p.PatientDOB.Value.ToString("d");
                                    }

                                    tblDependents.Rows.Add(myDependentRow);
                                }
                        }
                    tblMembers.Rows.Add(myMemberRow);
                    // The relation is added only after both tables are filled. The dependent rows
                    // were added before the member row, so the foreign-key rule that comes with
                    // the relation only has to hold once both rows exist.
                    myDataSet.Relations.Add(nameRelation);
                    dgMemberInfo.DataSource = myDataSet;
                    dgMemberInfo.DataMember = "Member";

                    dgDependents.DataSource = myDataSet;
                    dgDependents.DataMember = "Dependents";
                }
            }
            dgMemberInfo.Columns[0].Visible = false;
            dgDependents.Columns[0].Visible = false;

            // Column 5 is "Action", the sixth dependent column added above.
            for (int i = 0; i < tblDependents.Rows.Count; i++)
            {
                dgDependents[5, i].Style.Font = new Font(dgDependents.DefaultCellStyle.Font.FontFamily, dgDependents.DefaultCellStyle.Font.Size, FontStyle.Underline);
                dgDependents[5, i].Style.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Builds the grids from a VSP_Member. The subscriber row is keyed by ConsumerID, and
        /// dependent rows are linked to it through SubscriberID. The DataObj columns keep the
        /// source objects on each row.
        /// </summary>
        private void FillVSP_MemberGrid(VSP_Member member)
        {
            DataTable tblMembers = new DataTable("Member");
            DataTable tblDependents = new DataTable("Dependents");
            DataSet myDataSet = new DataSet();
            myDataSet.Tables.Add(tblMembers);
            myDataSet.Tables.Add(tblDependents);

            tblMembers.Columns.Add("ConsumerID");
            tblMembers.Columns.Add("Name");
            tblMembers.Columns.Add("DOB");
            tblMembers.Columns.Add("Status");
            tblMembers.Columns.Add("ClientId");
            tblMembers.Columns.Add("ClientName");
            tblMembers.Columns.Add("Effective");
            tblMembers.Columns.Add("DataObj");

            tblMembers.PrimaryKey = new DataColumn[1] { tblMembers.Columns["ConsumerID"] };

            tblDependents.Columns.Add("ConsumerID");
            tblDependents.Columns.Add("PatientName");
            tblDependents.Columns.Add("Status");
            tblDependents.Columns.Add("PatientDOB");
            tblDependents.Columns.Add("SubscriberRelation");
            tblDependents.Columns.Add("SubscriberID");
            tblDependents.Columns.Add("Action");
            tblDependents.Columns.Add("DataObj");

            DataRelation nameRelation = new DataRelation("Dependents", tblMembers.Columns["ConsumerID"], tblDependents.Columns["SubscriberID"]);
            if (null != member)
            {

                VSP_Membership subscriber = member.getSubscriber();
                DataRow row = tblMembers.NewRow();
                row["ConsumerID"] = subscriber.consumerId;
                row["Name"] = getFormattedName(subscriber.name);
                row["DOB"] = subscriber.dateOfBirth;
                row["Status"] = subscriber.status;
                row["ClientId"] = member.clientId;
                row["ClientName"] = member.clientName;
                row["Effective"] = member.getEffectiveDateText();
                row["DataObj"] = member;
                // Memberships whose policy subscriber id differs from the subscriber's consumerId
                // are skipped, so only that subscriber's family is listed.
                foreach (VSP_Membership m in member.memberships)
                {
                    if (!m.memberPolicyKey.subscriberConsumerId.Equals(subscriber.consumerId))
                        continue;
                    DataRow m_row = tblDependents.NewRow();
                    m_row["ConsumerID"] = m.consumerId;
                    m_row["PatientName"] = getFormattedName(m.name);
                    m_row["Status"] = m.status;
                    m_row["PatientDOB"] = m.dateOfBirth;
                    m_row["SubscriberRelation"] = m.relationToSubscriber;
                    m_row["SubscriberID"] = m.memberPolicyKey.subscriberConsumerId;
                    m_row["Action"] = "Eligibility";
                    m_row["DataObj"] = m;

                    tblDependents.Rows.Add(m_row);
                }
                tblMembers.Rows.Add(row);
                myDataSet.Relations.Add(nameRelation);
                dgMemberInfo.DataSource = myDataSet;
                dgMemberInfo.DataMember = "Member";

                dgDependents.DataSource = myDataSet;
                dgDependents.DataMember = "Dependents";

                // The indexes follow the order of the Columns.Add calls above. On the member grid,
                // 0 is ConsumerID and 7 is DataObj. On the dependents grid, 0 is ConsumerID, 5 is
                // SubscriberID and 7 is DataObj.
                dgMemberInfo.Columns[0].Visible = false;
                dgDependents.Columns[5].Visible = false;

                dgDependents.Columns[0].Visible = true;
                dgMemberInfo.Columns[7].Visible = false;
                dgDependents.Columns[7].Visible = false;


                // Column 6 is "Action" in the dependents table.
                for (int i = 0; i < tblDependents.Rows.Count; i++)
                {
                    dgDependents[6, i].Style.Font = new Font(dgDependents.DefaultCellStyle.Font.FontFamily, dgDependents.DefaultCellStyle.Font.Size, FontStyle.Underline);
                    dgDependents[6, i].Style.ForeColor = Color.Blue;
                }
            }
        }

        /// <summary>
        /// Checks the authorization fields built from local data: all nine must be non-empty. For
        /// relation MEMBER (case-insensitive), a member name that differs from the patient name or
        /// from the stored insurance field brings up Abort/Retry/Ignore. Only Ignore lets the check
        /// continue to true.
        /// </summary>
        private bool checkAuthInputs()
        {
            if (txtAuthMemberName.Text == "" ||
                txtAuthMemberID.Text == "" ||
                txtMemberAddress.Text == "" ||
                txtMemberCity.Text == "" ||
                comboBenefit.Text == "" ||
                txtMemberState.Text == "" ||
                txtMemberZip.Text == "" ||
                txtAuthPatientName.Text == "" ||
                cdRelationAuth.Text == "")
            {
                Logger.MessageBoxShow("One or more required fields are missing.");
                return false;
            }

            if ("MEMBER".Equals(cdRelationAuth.Text, StringComparison.CurrentCultureIgnoreCase))
            {
                if (!txtAuthMemberName.Text.Equals(txtAuthPatientName.Text, StringComparison.CurrentCultureIgnoreCase))
                    if (DialogResult.Ignore != Logger.MessageBoxShow("You are submitting an authorization for the MEMBER, but you have a different patient.  Please check the relation or the names.", "Warning", MessageBoxButtons.AbortRetryIgnore))
                        return false;

                String s = patient.getValue(((char)('a' + insuranceIndex)) + "f");
                if (!String.IsNullOrEmpty(s) && !txtAuthMemberName.Text.Equals(s, StringComparison.CurrentCultureIgnoreCase))
                    if (DialogResult.Ignore != Logger.MessageBoxShow("You are submitting an authorization for the MEMBER [" + s + "], but you are using a different Member name.  Please check the relation or the names.", "Warning", MessageBoxButtons.AbortRetryIgnore))
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the authorization fields built from a VSP response: five fields must be
        /// non-empty, and the address fields are not checked here. For MEMBER, chosenPatient is
        /// compared with the chosen insurance's subscriber, so both must be set. A last prompt runs
        /// whenever frmVSP_Claim.areEqual finds that chosenPatient and the loaded patient differ.
        /// </summary>
        private bool checkVSP_AuthInputs()
        {
            if (txtAuthMemberName.Text == "" ||
                txtAuthMemberID.Text == "" ||
                comboBenefit.Text == "" ||
                txtAuthPatientName.Text == "" ||
                cdRelationAuth.Text == "")
            {
                Logger.MessageBoxShow("One or more required fields are missing.");
                return false;
            }

            if ("MEMBER".Equals(cdRelationAuth.Text.ToUpper(), StringComparison.CurrentCultureIgnoreCase))
            {
                if(!chosenPatient.Equals(chosenInsurance.getSubscriber()))
                    if (DialogResult.Ignore != Logger.MessageBoxShow("You are submitting an authorization for the MEMBER, but you have a different patient.  Please check the relation or the names.", "Warning", MessageBoxButtons.AbortRetryIgnore))
                        return false;

                // The same insurance field key as in loadAuthorization: the letter for
                // insuranceIndex followed by "f".
                String s = patient.getValue(((char)('a' + insuranceIndex)) + "f");
                if (!String.IsNullOrEmpty(s) && !txtAuthMemberName.Text.Equals(s, StringComparison.CurrentCultureIgnoreCase))
                    if (DialogResult.Ignore != Logger.MessageBoxShow("You are submitting an authorization for the MEMBER [" + s + "], but you are using a different Member name.  Please check the relation or the names.", "Warning", MessageBoxButtons.AbortRetryIgnore))
                        return false;
            }

            if(!frmVSP_Claim.areEqual( chosenPatient, patient))
            {
                if (DialogResult.Ignore != Logger.MessageBoxShow("You are requesting an authorization, but you have loaded the eligibility information for a different patient.  Please go back and load the eligibility information for this patient before requesting an authorization.", "Warning", MessageBoxButtons.AbortRetryIgnore))
                    return false;
            }

            return true;
        }


    }

}
