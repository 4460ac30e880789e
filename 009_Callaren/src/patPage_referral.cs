/*
 * Implements a Windows Forms dialog for viewing, creating, editing, deleting and picking
 * professional referrals tied to a patient's insurance. The constructor fixes one of three setups.
 * Edit lists the referrals fetched for an account, insurance and plan. Select shows a list the
 * caller supplies and hands the chosen referral back through selProfRefrl. Read-only shows one
 * referral without the list pane. loadReferral copies a referral into the controls and keeps a
 * copy for revert, and getReferral validates the controls and writes them back into currReferral
 * before a save. Diagnosis and billing codes are edited through popup dialogs whose callbacks
 * update the lists the form shares with the current referral.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.printing;
using normeto.opti.utilities;
using DORSAREN;
using ElteVel;
using VelteRix;

namespace Callaren {
    public class patPage_referral : Form {
        /// <summary>
        /// Edit lets the user change and save referrals; Select only lets the user pick one from a
        /// list the caller supplied.
        /// </summary>
        public enum Mode { Edit, Select };

        /// <summary>
        /// Held for the employee lookup in loadProviderUI, which fills the provider combo box.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// Fixed at construction; setUiForMode, load, loadReferral, reloadReferralLV and the
        /// New/Select button all branch on it.
        /// </summary>
        private Mode mode;

        /// <summary>
        /// Employees sorted by employee id with Employee.CompareEmpid, the same comparer
        /// loadReferral uses to find a referral's stored provider.
        /// </summary>
        private List<Employee> empIdSortedList;
        /// <summary>
        /// Employees plus the custom providers read from patient defaults, sorted by last then
        /// first name; this is the source of providerDT.
        /// </summary>
        private List<ProfRefrlProvider> providerList;
        /// <summary>
        /// Table bound to selProviderCmbBx; each row's "SourceAndId" value is a two-element long
        /// array of source and id, and its "Obj" column holds the provider object.
        /// </summary>
        private DataTable providerDT;

        /// <summary>
        /// Account, insurance and plan ids used for the server query in Edit mode; the Select and
        /// read-only constructors pass 0 for all three.
        /// </summary>
        private int acctid;
        private int insId;
        private int insPlanId;

        /// <summary>
        /// In Edit mode load() replaces this with an empty list that reloadReferralLV fills from
        /// the server; in Select mode it is the caller's list, and referrals get removed from it
        /// when they fail the checks in selReferral.
        /// </summary>
        private ProfessionalReferralList referralList;
        /// <summary>
        /// Makes sure the view of the whole list is written to the audit log only once per form,
        /// however many times the list is reloaded.
        /// </summary>
        private bool loggedReferralList;

        /// <summary>
        /// Copy taken at the end of loadReferral; revertReferral reloads it to throw away unsaved
        /// edits. It is null while newReferral is building a blank referral.
        /// </summary>
        private ProfessionalReferral oldReferral;
        /// <summary>
        /// The referral shown in the controls; getReferral writes the control values into it, and
        /// save, delete and select all act on it.
        /// </summary>
        private ProfessionalReferral currReferral;

        /// <summary>
        /// Same list object as the current referral's authBillList, so adding or removing codes
        /// changes that referral directly. getReferral assigns it back because an add may have
        /// replaced a null list.
        /// </summary>
        public List<Billing> authBillList;
        public List<DiagCode> authDiagList;

        /// <summary>
        /// When true, the referral list pane is taken off the form and reloadReferralLV does
        /// nothing.
        /// </summary>
        public bool readOnly;
        /// <summary>
        /// Set only by selReferral just before the form closes; callers read it after the dialog
        /// ends, and it stays null if the user closes without selecting.
        /// </summary>
        public ProfessionalReferral selProfRefrl;

        /// <summary>
        /// Every other constructor chains here, so each construction logs one trace entry before
        /// any setup.
        /// </summary>
        private patPage_referral() {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), String.Empty));
        }

        /// <summary>
        /// Select fcn. Opens only selected professional referrals for selected patient.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="referralList"></param>
        public patPage_referral(NORMETOAdmin admin, ProfessionalReferralList referralList)
            : this(admin, Mode.Select, 0, 0, 0, referralList, null, false) {
        }

        /// <summary>
        /// Edit fcn. Opens all professional referrals for selected patient.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="acctid"></param>
        /// <param name="insid"></param>
        public patPage_referral(NORMETOAdmin admin, int acctid, int insid, int planInsid)
            : this(admin, Mode.Edit, acctid, insid, planInsid, null, null, false) {
        }

        /// <summary>
        /// Read only fcn. Opens a single, selected, professional referral.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="proRefrl"></param>
        public patPage_referral(NORMETOAdmin admin, ProfessionalReferral proRefrl, bool readOnly)
            : this(admin, Mode.Edit, 0, 0, 0, null, proRefrl, readOnly) {
        }

        /// <summary>
        /// Shared constructor. The order matters: the controls have to exist before setUiForMode
        /// touches them, and the provider and qualifier tables have to be bound before any referral
        /// is loaded into the combo boxes.
        /// </summary>
        private patPage_referral(NORMETOAdmin admin, Mode mode, int acctid, int insid, int planInsid,
            ProfessionalReferralList referralList, ProfessionalReferral proRefrl, bool readOnly)
            : this() {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            this.admin = admin;
            this.mode = mode;

            this.acctid = acctid;
            this.insId = insid;
            this.insPlanId = planInsid;

            this.referralList = referralList;

            this.readOnly = readOnly;

            // Creates the designer controls, all of them referenced by the steps that follow.
            this.InitializeComponent();
            this.setUiForMode();

            // Lets the provider drop-down widen itself to fit long descriptions.
            this.selProviderCmbBx.DropDown += new EventHandler(NORMETOComboBox.AdjustWidthComboBox_DropDown);
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            // With Panel2 fixed, giving it a minimum size equal to the current splitter distance
            // and locking the splitter keeps the editing pane from being squeezed when the form is
            // resized.
            this.splitContainer1.Panel2MinSize = this.splitContainer1.SplitterDistance;
            this.splitContainer1.IsSplitterFixed = true;
            this.setControlTags();

            // In Edit mode this fetches the referrals from the server, so the check below sees the
            // fetched list and opens its first entry.
            this.load();

            // The first referral is opened when the list has entries. In read-only mode the list
            // stays empty because reloadReferralLV returns early, so the referral passed in is
            // shown. Otherwise a blank new referral is prepared.
            if (NORMETOObjectListContainer_Base<ProfessionalReferral>.NotNullOrEmpty(this.referralList))
                this.loadReferral(this.referralList.list[0]);
            else if (this.readOnly && proRefrl != null)
                this.loadReferral(proRefrl);
            else
                this.newReferral();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Disposes the designer component container, which owns the four context menus, and then
        /// lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Gives five input controls a ControlTag carrying a readable label.
        /// </summary>
        private void setControlTags() {
            this.referralNameTB.Tag = new NORMETOControl.ControlTag("Referral Name");
            this.effectiveStartDTP.Tag = new NORMETOControl.ControlTag("Effective Start Date-Time");
            this.effectiveEndDTP.Tag = new NORMETOControl.ControlTag("Effective End Date-Time");
            this.diagCodeLV.Tag = new NORMETOControl.ControlTag("Authorized Diagnosis Code List");
            this.billCodeLV.Tag = new NORMETOControl.ControlTag("Authorized Bill Code List");
        }

        /// <summary>
        /// The caption of the shared button changes with the mode, and the same click handler,
        /// newBtn_Click, dispatches on the mode.
        /// </summary>
        private void setUiForMode() {
            this.newSelectBtn.Text = mode.Equals(Mode.Edit) ? "New" : "Select";

            // One chained assignment shows or enables every editing control only in Edit mode. In
            // Select mode save, revert, delete, refresh and the code-add buttons are hidden, and
            // the pickers and lists are disabled.
            this.saveBtn.Visible 
                = this.saveBtn.Enabled 
                = this.revertBtn.Visible 
                = this.revertBtn.Enabled 
                = this.deleteBtn.Visible 
                = this.deleteBtn.Enabled 
                = this.refreshBtn.Visible 
                = this.refreshBtn.Enabled 
                = this.activeCB.Enabled
                = this.selProviderCmbBx.Enabled
                = this.provTypeCmbBx.Enabled
                = this.authTypeCmbBx.Enabled
                = this.numberOfVisitsAuthNUD.Enabled
                = this.numberOfVisitsRemainNUD.Enabled
                = this.addDiagCodeBtn.Visible
                = this.addDiagCodeBtn.Enabled
                = this.addBillCodeBtn.Visible
                = this.addBillCodeBtn.Enabled
                = this.effectiveStartDTP.Enabled
                = this.effectiveEndDTP.Enabled
                = this.diagCodeLV.Enabled
                = this.billCodeLV.Enabled 
                = this.injuryDate.Enabled
                = mode.Equals(Mode.Edit);

            // Text boxes and numeric fields become read-only rather than disabled in Select mode,
            // so their contents can still be selected and copied.
            this.referralNameTB.ReadOnly
                = this.refrProvLastNameTB.ReadOnly
                = this.refrProvFirstNameTB.ReadOnly
                = this.refrProvMiddleNameTB.ReadOnly
                = this.refrProvSuffixTB.ReadOnly
                = this.refrProvNpiTB.ReadOnly
                = this.authorizationNumberTB.ReadOnly
                = this.numberOfVisitsRemainNUD.ReadOnly
                = this.numberOfVisitsAuthNUD.ReadOnly
                = !mode.Equals(Mode.Edit);

            // Read-only mode reparents the editing panel straight onto the form and drops the
            // split container with the referral list. Clearing the size limits lets the smaller
            // layout size freely, and unhooking the right-click handlers means no add, edit or
            // remove menu can appear.
            if (this.readOnly) {
                this.splitContainer1.Panel1.Controls.Remove(this.referralLV);
                this.splitContainer1.Panel2.Controls.Remove(this.normetoPanel1);
                this.Controls.Remove(this.splitContainer1);
                this.Controls.Add(this.normetoPanel1);
                this.MinimumSize = new Size(0, 0);
                this.MaximumSize = new Size(0, 0);
                this.diagCodeLV.MouseUp -= new MouseEventHandler(this.diagCodeLV_MouseUp);
                this.billCodeLV.MouseUp -= new MouseEventHandler(this.billCodeLV_MouseUp);
            }
        }

        /// <summary>
        /// Runs once from the constructor: it prepares the referral list and then fills the
        /// provider, provider-type and authorization-type choices.
        /// </summary>
        private void load() {
            if (this.mode.Equals(Mode.Edit))
                this.referralList = new ProfessionalReferralList();

            this.reloadReferralLV();
            this.loadProviderUI();
        }

        /// <summary>
        /// Rebuilds the referral list view. In Edit mode it first merges fresh server data into
        /// referralList. In Select mode it only redraws the current, possibly shortened, list.
        /// </summary>
        private void reloadReferralLV() {
            if (this.readOnly)
                return;

            // Captured before the server query so the merge below knows when the fetched data was
            // current.
            DateTime timeOfRefresh;

            this.referralLV.Items.Clear();

            if (this.mode.Equals(Mode.Edit)) {
                //get the server's time of this refresh
                timeOfRefresh = NORMETOClock.getNow();

                //create new referralList with data from the server, 
                //then refresh the old one
                ProfessionalReferralList newReferralList = new ProfessionalReferralList();
                // Query flagged false; the returned list carries its audit wrappers in
                // alAddWrapList, which are copied onto the refresh object so the merged list keeps
                // them.
                newReferralList.proRefrlSelectForPatIns(acctid, insId, insPlanId, false);
                NORMETOObjectRefresh<ProfessionalReferral> refr
                    = new NORMETOObjectRefresh<ProfessionalReferral>(newReferralList.list);
                refr.alAddWrapList = newReferralList.alAddWrapList;

                // Merges into the existing list object instead of replacing it, so referrals
                // already held by reference, such as currReferral, stay in the list that
                // selReferral and the list view work on.
                this.referralList.refreshFromUtdList(refr, timeOfRefresh);
            }

            // Logs a view action for every referral in the list the first time it is displayed;
            // later refreshes skip this because the flag stays set for the life of the form.
            if (!this.loggedReferralList && this.referralList != null) {
                AuditLog_RecordAction.convertAndAdd(
                    this.referralList.alAddWrapList,
                    NORMETOAdmin.DataActionType.View,
                    "Displaying Professional Referral details in list",
                    null);
                this.loggedReferralList = true;
            }

            if (NORMETOObjectListContainer_Base<ProfessionalReferral>.NotNullOrEmpty(this.referralList)) {
                foreach (ProfessionalReferral refrl in this.referralList.list) {
                    // Seven columns in data order: name, active, provider last name, visits left,
                    // expiry date or "None" when no end date is enabled, then diagnosis codes and
                    // bill codes filled in below. The designer's DisplayIndex values move the
                    // expiry column to the far right on screen.
                    string[] values = new string[] {
                        refrl.name,
                        refrl.active.ToString(),
                        refrl.provLastName,
                        refrl.numberOfVisitsRemaining.ToString(),
                        refrl.effectiveEndDateTimeEnabled ? refrl.effectiveEndDateTime.ToString("yyyy/MM/dd") : "None",
                        null,
                        null
                    };

                    // Joins non-empty codes with ", ". The separator goes in front of every code
                    // after the first one appended, so for codes "A1", "" and "B2" the empty code
                    // is skipped and the cell reads "A1, B2".
                    StringBuilder sb = new StringBuilder();
                    bool separatorNeeded = false;

                    if (ValneVo.NotNullOrEmpty(refrl.authDiagList)) {
                        for (int j = 0; j < refrl.authDiagList.Count; j++) {
                            DiagCode diag = refrl.authDiagList[j];
                            if (String.IsNullOrEmpty(diag.code))
                                continue;

                            if (separatorNeeded)
                                sb.Append(", ");

                            sb.Append(diag.code);

                            if (separatorNeeded == false)
                                separatorNeeded = true;
                        }
                    }

                    // With no authorized diagnosis codes the builder is empty and the cell is
                    // blank.
                    values[5] = sb.ToString();

                    // A fresh builder and a reset flag, so the bill codes don't inherit the
                    // diagnosis codes or a leading separator.
                    sb = new StringBuilder();
                    separatorNeeded = false;

                    if (ValneVo.NotNullOrEmpty(refrl.authBillList)) {
                        for (int j = 0; j < refrl.authBillList.Count; j++) {
                            Billing bill = refrl.authBillList[j];
                            if (String.IsNullOrEmpty(bill.procid))
                                continue;

                            if (separatorNeeded)
                                sb.Append(", ");

                            sb.Append(bill.procid);

                            if (separatorNeeded == false)
                                separatorNeeded = true;
                        }
                    }

                    values[6] = sb.ToString();

                    ListViewItem lvi = new ListViewItem(values);
                    // The referral object rides on the row so a double-click can load it without a
                    // lookup.
                    lvi.Tag = refrl;

                    this.referralLV.Items.Add(lvi);
                }
            }

            // Fits the column widths after the rows change.
            this.referralLV.resizeColumns();
        }

        /// <summary>
        /// Builds the three combo box sources: providers from employees and the patient defaults,
        /// plus two fixed qualifier tables.
        /// </summary>
        private void loadProviderUI() {
            //get patient level ref providers
            Employee[] providers = admin.getAllEmps(true, true, null, null);

            // Sorted by employee id so loadReferral can find a referral's provider with the same
            // comparer.
            this.empIdSortedList = NORMETOArray.ToList(providers, false);
            ValneVo.Sort(ref this.empIdSortedList, Employee.CompareEmpid());

            // Converts a second list made from the same array, keeping empIdSortedList in its own
            // order.
            this.providerList = ProfRefrlProvider.convertEmployeeList(NORMETOArray.ToList(providers, false));

            //get admin level ref providers
            string[][] customDefaults = NORMETOAdmin.Admin.readPatientDefaults();
            // Defaults arrive as rows of strings. Row 6 holds referral providers and row 18 holds
            // primary care providers; the length checks of at least 7 and at least 19 make sure
            // each row exists before it is indexed.
            if (NORMETOArray.NotNullOrEmpty(customDefaults)) {
                if (NORMETOArray.getLength(customDefaults, false) >= 7
                    && NORMETOArray.NotNullOrEmpty(customDefaults[6])) {
                    for (int i = 0; i < customDefaults[6].Length; i++) {
                        if (String.IsNullOrEmpty(customDefaults[6][i]))
                            continue;

                        bool success = false;
                        // Each non-empty entry is parsed into a provider tagged with its source;
                        // entries the constructor reports as failed are skipped, not added.
                        ProfRefrlProvider pr = new ProfRefrlProvider(ProfRefrlProvider.Source.PatPageDef_ProRefrl,
                            customDefaults[6][i], out success);
                        if (!success)
                            continue;

                        ValneVo.Add(ref this.providerList, pr);
                    }
                }

                if (NORMETOArray.getLength(customDefaults, false) >= 19
                    && NORMETOArray.NotNullOrEmpty(customDefaults[18])) {
                    for (int i = 0; i < customDefaults[18].Length; i++) {
                        if (String.IsNullOrEmpty(customDefaults[18][i]))
                            continue;

                        bool success = false;
                        ProfRefrlProvider pr = new ProfRefrlProvider(ProfRefrlProvider.Source.PatPageDef_PrimCareProv,
                            customDefaults[18][i], out success);
                        if (!success)
                            continue;

                        ValneVo.Add(ref this.providerList, pr);
                    }
                }
            }

            // The sort runs after the custom providers are merged, so employees and custom entries
            // are interleaved by last and first name in the drop-down.
            ValneVo.Sort(ref this.providerList, ProfRefrlProvider.CompareLastAndFirstName());

            this.providerDT = ProfRefrlProvider.getDT(this.providerList, true, true, "Custom");

            // The handler is removed while the data source is bound, because binding selects a
            // first item and the handler would copy that provider's names into the text boxes.
            this.selProviderCmbBx.SelectedIndexChanged -= new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
            this.selProviderCmbBx.DisplayMember = "Desc";
            this.selProviderCmbBx.ValueMember = "SourceAndId";
            // Its own BindingContext keeps this combo's current position independent of any other
            // control bound to the same data.
            this.selProviderCmbBx.BindingContext = new BindingContext();
            this.selProviderCmbBx.DataSource = this.providerDT;
            this.selProviderCmbBx.SelectedIndexChanged += new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);

            // Provider-type choices: the two-letter code is what gets stored on the referral and
            // the text is what the user sees. The code column is the key, so each code appears
            // only once.
            DataTable qualifierDT = new DataTable("ProvTypeTable");
            DataColumn col1 = new DataColumn("qualVal", typeof(string));
            DataColumn col2 = new DataColumn("qualDisp", typeof(string));
            qualifierDT.Columns.Add(col1);
            qualifierDT.Columns.Add(col2);
            qualifierDT.PrimaryKey = new DataColumn[] { col1 };

            DataRow row = qualifierDT.NewRow();
            row["qualVal"] = "DN";
            row["qualDisp"] = "Referring Provider";
            qualifierDT.Rows.Add(row);

            row = qualifierDT.NewRow();
            row["qualVal"] = "DK";
            row["qualDisp"] = "Ordering Provider";
            qualifierDT.Rows.Add(row);

            row = qualifierDT.NewRow();
            row["qualVal"] = "DQ";
            row["qualDisp"] = "Supervising Provider";
            qualifierDT.Rows.Add(row);

            // DataSource is set before DisplayMember and ValueMember here, the reverse of the
            // provider combo; SelectedValue then yields the qualVal string that getReferral casts
            // to string.
            this.provTypeCmbBx.DataSource = qualifierDT;
            this.provTypeCmbBx.DisplayMember = "qualDisp";
            this.provTypeCmbBx.ValueMember = "qualVal";

            // Authorization-type choices, built the same way: stored code plus display text, keyed
            // on the code.
            DataTable authDT = new DataTable("AuthTypeTable");
            col1 = new DataColumn("qualVal", typeof(string));
            col2 = new DataColumn("qualDisp", typeof(string));
            authDT.Columns.Add(col1);
            authDT.Columns.Add(col2);
            authDT.PrimaryKey = new DataColumn[] { col1 };

            row = authDT.NewRow();
            row["qualVal"] = "G1";
            row["qualDisp"] = "QIO Prior Authorization";
            authDT.Rows.Add(row);

            row = authDT.NewRow();
            row["qualVal"] = "LX";
            row["qualDisp"] = "IDE Number";
            authDT.Rows.Add(row);

            row = authDT.NewRow();
            row["qualVal"] = "1J";
            row["qualDisp"] = "Care Plan Oversight Number";
            authDT.Rows.Add(row);

            row = authDT.NewRow();
            row["qualVal"] = "X4";
            row["qualDisp"] = "CLIA Certification Number";
            authDT.Rows.Add(row);

            row = authDT.NewRow();
            row["qualVal"] = "9F";
            row["qualDisp"] = "Referral Number";
            authDT.Rows.Add(row);

            row = authDT.NewRow();
            row["qualVal"] = "F4";
            row["qualDisp"] = "Referring CLIA Number";
            authDT.Rows.Add(row);

            this.authTypeCmbBx.DataSource = authDT;
            this.authTypeCmbBx.DisplayMember = "qualDisp";
            this.authTypeCmbBx.ValueMember = "qualVal";
        }

        /// <summary>
        /// Starts an unsaved referral for the form's insurance and plan. It clears oldReferral,
        /// presets the effective window to now through one year later with no injury date, and then
        /// lets loadReferral apply the new object's own values and enabled flags.
        /// </summary>
        private void newReferral() {
            this.oldReferral = null;

            DateTime now = DateTime.Now;
            this.effectiveStartDTP.Checked = true;
            this.effectiveStartDTP.Value = now;
            this.effectiveEndDTP.Checked = true;
            this.effectiveEndDTP.Value = now.AddYears(1);
            this.injuryDate.Checked = false;

            this.currReferral = new ProfessionalReferral(this.insId, this.insPlanId);

            this.loadReferral(this.currReferral);
        }

        /// <summary>
        /// Runs when Select is pressed. It re-reads the chosen referral from the server and either
        /// returns it to the caller and closes, or warns and keeps the form open. Edit mode and a
        /// missing referral are ignored.
        /// </summary>
        private void selReferral() {
            //only allow for select mode
            if (!this.mode.Equals(Mode.Select) || this.currReferral == null)
                return;

            //get object from server based on ref list pk, see if changed or already exists or removed
            //and has actionable outsideSave status, else load, but return
            bool errorReloading = false;
            StringBuilder sb = new StringBuilder();

            // Because of short-circuiting, the deleted status is checked only when the re-read
            // fails. A deleted referral is dropped from the list and the view is redrawn so it
            // can't be picked again.
            if (!this.currReferral.sqlSelect<ProfessionalReferral>()
                && this.currReferral.outsideSave.Equals(NORMETOObject.OutsideSave.Deleted)) {
                //remove from list, but stay open for another select
                ValneVo.Remove(this.referralList.list, this.currReferral);
                this.reloadReferralLV();

                errorReloading = true;

                sb.Append("The referral you just selected has been deleted since you opened it.\r\n");
                sb.Append("Please select a different referral or close this window.\r\n");
            } else if (this.currReferral.outsideSave.Equals(NORMETOObject.OutsideSave.Edited)) {
                //refresh the object
                this.loadReferral(this.currReferral);

                errorReloading = true;

                sb.Append("The referral you just selected has changed since you opened it.\r\n");
            }

            //make sure it has number visits left > 0
            if (this.currReferral.numberOfVisitsRemaining < 1
                && !this.currReferral.outsideSave.Equals(NORMETOObject.OutsideSave.Deleted)) {
                //remove from list, but stay open for another select
                ValneVo.Remove(this.referralList.list, this.currReferral);
                this.reloadReferralLV();

                errorReloading = true;

                sb.Append("The referral you selected no longer has any remaining visits.\r\n");
                sb.Append("Please select a different referral or close this window.\r\n");
            } else if (this.currReferral.outsideSave.Equals(NORMETOObject.OutsideSave.Edited))
                sb.Append("Please review the referral before you select it again.\r\n");

            //continue with select or show error and stay open
            if (errorReloading) {
                // Any problem leaves selProfRefrl null and the form open for another choice.
                CustomMessageBox.ShowBox("Warning", sb.ToString());
            } else {
                this.selProfRefrl = this.currReferral;
                this.Close();
            }
        }

        /// <summary>
        /// Copies a referral into every control and makes it current. It is called on open, after
        /// save, on revert, on double-click and when a change is found during Select. A null
        /// referral leaves everything as it was.
        /// </summary>
        private void loadReferral(ProfessionalReferral referral) {
            if (referral == null)
                return;

            //if not readOnly and audit log status enabled, audit log it as accessed
            if (!this.readOnly && AuditLog_Status.auditLogIsEnabled()) {
                // Each display of one referral writes its own audit entry, separate from the
                // one-time list entry in reloadReferralLV.
                AuditLog_RecordAction refrlAccessAL = new AuditLog_RecordAction(
                    referral.acctid,
                    null,
                    false,
                    referral.id,
                    null,
                    "pro_refrl",
                    referral.sourceTableNumber,
                    null,
                    NORMETOAdmin.DataType.ProfessionalReferral,
                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View,
                    false, null, null, null);
                refrlAccessAL.description = "Displaying Professional Referral";
                AuditLog_RecordAction.add(refrlAccessAL);
            }

            // Revert and Delete are shown only for a referral that has a database id; a new,
            // unsaved one has neither.
            if (this.mode.Equals(Mode.Edit))
                this.revertBtn.Visible = this.deleteBtn.Visible = referral.id.HasValue;
            else if (this.mode.Equals(Mode.Select)) {
                bool enabled = false;
                if (referral != null) {
                    //check active, numofvisitsremain, effectivedates?  client will check
                    enabled = referral.active && (referral.numberOfVisitsRemaining > 0);
                }

                this.newSelectBtn.Enabled = enabled;
            }

            this.referralNameTB.Text = referral.name;

            Employee provider = null;
            // A provider is selected only when the stored employee id is positive and still among
            // the loaded employees. Otherwise the combo is set to the None entry with id -1.
            if (referral.providerEmpid > 0) {
                provider = ValneVo.SearchList_GetFirstMatching(new Employee(referral.providerEmpid), 
                    this.empIdSortedList, Employee.CompareEmpid());

                if (provider != null) {
                    // The selection handler is detached around each assignment so the referral's
                    // stored provider names and NPI are not overwritten by the combo's provider.
                    this.selProviderCmbBx.SelectedIndexChanged -=
                        new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
                    this.selProviderCmbBx.SelectedValue = new long[] { (int)ProfRefrlProvider.Source.Employees, referral.providerEmpid };
                    this.selProviderCmbBx.SelectedIndexChanged +=
                        new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
                }
            }
            
            if (provider == null) {
                this.selProviderCmbBx.SelectedIndexChanged -=
                        new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
                this.selProviderCmbBx.SelectedValue = new long[] { (int)ProfRefrlProvider.Source.None, -1 };
                this.selProviderCmbBx.SelectedIndexChanged +=
                        new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
            }

            // Detached because the handler calls getReferral, which would write the partly loaded
            // controls into the previous currReferral and might show a validation warning.
            this.activeCB.CheckedChanged -= new EventHandler(this.activeCB_CheckedChanged);
            this.activeCB.Checked = referral.active;
            this.activeCB.CheckedChanged += new EventHandler(this.activeCB_CheckedChanged);

            // Picks the stored qualifier, or the first entry when none is stored, but only once
            // the table is bound and has rows.
            if (this.provTypeCmbBx.Items.Count > 0) {
                if (!String.IsNullOrEmpty(referral.provTypeQualifier))
                    this.provTypeCmbBx.SelectedValue = referral.provTypeQualifier;
                else
                    this.provTypeCmbBx.SelectedIndex = 0;
            }

            this.refrProvLastNameTB.Text = referral.provLastName;
            this.refrProvFirstNameTB.Text = referral.provFirstName;
            this.refrProvMiddleNameTB.Text = referral.provMiddleName;
            this.refrProvSuffixTB.Text = referral.provSuffix;
            this.refrProvNpiTB.Text = referral.provNpi;

            if (this.authTypeCmbBx.Items.Count > 0) {
                if (!String.IsNullOrEmpty(referral.authTypeQualifier))
                    this.authTypeCmbBx.SelectedValue = referral.authTypeQualifier;
                else
                    this.authTypeCmbBx.SelectedIndex = 0;
            }

            this.authorizationNumberTB.Text = referral.authNumber;

            // The injury date picker's checkbox stands for whether the referral has an injury
            // date; unchecked means none.
            if (referral.injuryDate.HasValue) {
                this.injuryDate.Checked = true;
                this.injuryDate.Value = referral.injuryDate.Value;
            } else
                this.injuryDate.Checked = false;

            // Visit counts and effective dates go through NORMETOAdmin's setters.
            NORMETOAdmin.setNumericUpDownSafely(ref this.numberOfVisitsRemainNUD, referral.numberOfVisitsRemaining);
            NORMETOAdmin.setNumericUpDownSafely(ref this.numberOfVisitsAuthNUD, referral.numberOfVisitsAuthorized);

            NORMETOAdmin.setDateTimePickerSafely(ref this.effectiveStartDTP, referral.effectiveStartDateTime);
            NORMETOAdmin.setDateTimePickerSafely(ref this.effectiveEndDTP, referral.effectiveEndDateTime);

            if (referral.injuryDate.HasValue) {
                this.injuryDate.Checked = true;
                NORMETOAdmin.setDateTimePickerSafely(ref this.injuryDate, referral.injuryDate.Value);
            } else
                this.injuryDate.Checked = false;

            // The enabled flags are applied after the dates, so the referral's own on/off state
            // for each bound is what the pickers end up showing.
            this.effectiveStartDTP.Checked = referral.effectiveStartDateTimeEnabled;
            this.effectiveEndDTP.Checked = referral.effectiveEndDateTimeEnabled;

            // The form takes the referral's own code lists, not copies, so the code handlers below
            // edit the current referral's lists.
            this.authDiagList = referral.authDiagList;
            this.loadDiagCodeList();
            this.authBillList = referral.authBillList;
            this.loadBillCodeList();

            // The revert baseline is copied only after the controls are filled. currReferral is
            // set last, so during loading it still refers to the previous referral.
            this.oldReferral = NORMETOObject.MakeCopy<ProfessionalReferral>(referral, true, true);
            this.currReferral = referral;

            this.referralNameTB.Focus();
        }

        /// <summary>
        /// Rebuilds the bill code view from authBillList, one row per bill with ID, code and
        /// description, each row tagged with its Billing object.
        /// </summary>
        private void loadBillCodeList() {
            this.billCodeLV.Items.Clear();

            if (ValneVo.NotNullOrEmpty(this.authBillList)) {
                for (int i = 0; i < this.authBillList.Count; i++) {
                    Billing bill = this.authBillList[i];
                    string[] values = new string[3];
                    values[0] = bill.BillID;
                    values[1] = bill.procid;
                    values[2] = bill.Description;

                    ListViewItem lvi = new ListViewItem(values);
                    lvi.Tag = bill;

                    this.billCodeLV.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Returns the first selected bill row and its Billing object. It returns false with both
        /// outputs null when nothing is selected or the row carries no Billing.
        /// </summary>
        private bool getSelectedBillCode(out ListViewItem lvi, out Billing bill) {
            lvi = null;
            bill = null;

            if (this.billCodeLV.SelectedItems.Count < 1)
                return false;

            lvi = this.billCodeLV.SelectedItems[0];
            if (lvi.Tag == null)
                return false;

            if (!(lvi.Tag is Billing))
                return false;

            bill = (Billing)lvi.Tag;
            return true;
        }

        /// <summary>
        /// Rebuilds the diagnosis view from authDiagList, one row per code and description, each
        /// row tagged with its DiagCode object.
        /// </summary>
        private void loadDiagCodeList() {
            this.diagCodeLV.Items.Clear();

            if (ValneVo.NotNullOrEmpty(this.authDiagList)) {
                for (int i = 0; i < this.authDiagList.Count; i++) {
                    DiagCode diag = this.authDiagList[i];
                    string[] values = new string[2];
                    values[0] = diag.code;
                    values[1] = diag.diag;

                    ListViewItem lvi = new ListViewItem(values);
                    lvi.Tag = diag;

                    this.diagCodeLV.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Returns the first selected diagnosis row and its DiagCode object. It returns false with
        /// both outputs null when nothing is selected or the row carries no DiagCode.
        /// </summary>
        private bool getSelectedDiagCode(out ListViewItem lvi, out DiagCode diag) {
            lvi = null;
            diag = null;

            if (this.diagCodeLV.SelectedItems.Count < 1)
                return false;

            lvi = this.diagCodeLV.SelectedItems[0];
            if (lvi.Tag == null)
                return false;

            if (!(lvi.Tag is DiagCode))
                return false;

            diag = (DiagCode)lvi.Tag;
            return true;
        }

        /// <summary>
        /// Gets valid data (if AOK) or shows message if not valid.  Saves the object.
        /// </summary>
        private void saveReferral() {
            string errMsg;
            // On failure the warning lists every problem at once; nothing is written to the
            // database, although getReferral has already copied the control values into
            // currReferral.
            if (!this.getReferral(out errMsg)) {
                if (!String.IsNullOrEmpty(errMsg))
                    CustomMessageBox.ShowBox("Warning", errMsg);
                return;
            }

            // Inserts or updates the referral under the referral-edit view type.
            this.currReferral.sqlInsertUpdate<ProfessionalReferral>(NORMETOAdmin.DataViewType.ProfessionalReferralEdit, true);
			
			//database has changed -- update referralList
			reloadReferralLV();
			//refresh object on the UI
			loadReferral(currReferral);
        }

        /// <summary>
        /// Discards unsaved edits by reloading the saved copy. Afterwards that copy becomes
        /// currReferral, and a new copy becomes the baseline.
        /// </summary>
        private void revertReferral() {
            this.loadReferral(this.oldReferral);
        }

        /// <summary>
        /// Deletes the current referral, refreshes the list from the server and leaves the form on
        /// a blank new referral.
        /// </summary>
        private void deleteReferral() {
            this.currReferral.sqlDelete(NORMETOAdmin.DataViewType.ProfessionalReferralEdit);

            this.reloadReferralLV();
            this.newReferral();
        }

        /// <summary>
        /// Validates the controls and copies them into currReferral. Every check runs so all
        /// messages are gathered, and the copy happens whether or not validation passed. errMsg
        /// stays null when there are no messages.
        /// </summary>
        private bool getReferral(out string errMsg) {
            errMsg = null;
            bool aok = true;
            StringBuilder sb = new StringBuilder();

            //referral name must not be empty
            if (String.IsNullOrEmpty(this.referralNameTB.Text)) {
                aok = false;
                sb.Append("Referral name missing.\r\n");
            }

            //lastName, firstName, npi must not be empty
            if (String.IsNullOrEmpty(this.refrProvLastNameTB.Text)) {
                aok = false;
                sb.Append("Referring provider last name missing.\r\n");
            }
            if (String.IsNullOrEmpty(this.refrProvFirstNameTB.Text)) {
                aok = false;
                sb.Append("Referring provider first name missing.\r\n");
            }
            if (String.IsNullOrEmpty(this.refrProvNpiTB.Text)) {
                aok = false;
                sb.Append("Referring provider NPI missing.\r\n");
            }

            if (String.IsNullOrEmpty(this.authorizationNumberTB.Text)) {
                aok = false;
                sb.Append("Authorization number missing.\r\n");
            }

            // Remaining visits may not exceed authorized visits: remaining 5 with authorized 3
            // fails, while 3 with 3 passes.
            if (this.numberOfVisitsRemainNUD.Value > this.numberOfVisitsAuthNUD.Value) {
                aok = false;
                sb.Append("Number of visits remaining is greater than the number authorized.\r\n");
            }

            // Start and end are compared only when both are enabled, so an open-ended or
            // open-started referral always passes this check.
            if (this.effectiveStartDTP.Checked && this.effectiveEndDTP.Checked) {
                if (this.effectiveStartDTP.Value > this.effectiveEndDTP.Value) {
                    aok = false;
                    sb.Append("Enabled effective start date is greater than the enabled effective end date.\r\n");
                }
            }

            this.currReferral.active = this.activeCB.Checked;
            // The account id comes from the form, which holds 0 when the Select or read-only
            // constructor was used.
            this.currReferral.acctid = this.acctid;
            this.currReferral.name = this.referralNameTB.Text;

            this.currReferral.provTypeQualifier = (string)this.provTypeCmbBx.SelectedValue;
            this.currReferral.provLastName = this.refrProvLastNameTB.Text;
            this.currReferral.provFirstName = this.refrProvFirstNameTB.Text;
            this.currReferral.provMiddleName = this.refrProvMiddleNameTB.Text;
            this.currReferral.provSuffix = this.refrProvSuffixTB.Text;
            this.currReferral.provNpi = this.refrProvNpiTB.Text;

            this.currReferral.authTypeQualifier = (string)this.authTypeCmbBx.SelectedValue;
            this.currReferral.authNumber = this.authorizationNumberTB.Text;
            this.currReferral.numberOfVisitsRemaining = (int)this.numberOfVisitsRemainNUD.Value;
            this.currReferral.numberOfVisitsAuthorized = (int)this.numberOfVisitsAuthNUD.Value;
            
            this.currReferral.effectiveStartDateTimeEnabled = this.effectiveStartDTP.Checked;
            // Seconds and smaller parts are dropped: a picker value of 14:35:27.9 is stored as
            // 14:35:00.
            DateTime dt = this.effectiveStartDTP.Value;
            dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            this.currReferral.effectiveStartDateTime = dt;
            
            this.currReferral.effectiveEndDateTimeEnabled = this.effectiveEndDTP.Checked;
            dt = this.effectiveEndDTP.Value;
            dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            this.currReferral.effectiveEndDateTime = dt;

            // The combo value is a (source, id) pair. The employee id is kept only when the source
            // is Employees and the id is positive; custom providers and None store 0, and their
            // details live in the name and NPI fields.
            long[] selVal = (long[])this.selProviderCmbBx.SelectedValue;
            int providerEmpId = 0;
            if (NORMETOArray.NotNullOrEmpty(selVal) && NORMETOArray.getLength(selVal, false) == 2) {
                if (selVal[0].Equals((long)ProfRefrlProvider.Source.Employees) && selVal[1] > 0)
                    providerEmpId = (int)selVal[1];
            }
            this.currReferral.providerEmpid = providerEmpId;

            // Written back because adding a code to a null list creates a new list that the
            // referral wouldn't otherwise hold.
            this.currReferral.authBillList = this.authBillList;
            this.currReferral.authDiagList = this.authDiagList;

            // An unchecked injury picker clears the stored injury date to null.
            if (this.injuryDate.Checked)
                this.currReferral.injuryDate = this.injuryDate.Value;
            else
                this.currReferral.injuryDate = null;

            if (sb.Length > 0)
                errMsg = sb.ToString();

            return aok;
        }

        /// <summary>
        /// Double clicking referral lv item, loads referral for edit.
        /// </summary>
        private void referralLV_DoubleClick(object sender, EventArgs e) {
            // Ignores double-clicks with no selection or a row that carries no referral.
            if (this.referralLV.SelectedItems.Count < 1)
                return;
            if (this.referralLV.SelectedItems[0].Tag == null)
                return;
            if (!(this.referralLV.SelectedItems[0].Tag is ProfessionalReferral))
                return;

            this.loadReferral((ProfessionalReferral)this.referralLV.SelectedItems[0].Tag);
        }

        /// <summary>
        /// One button serves both modes: New starts a blank referral in Edit mode, and Select
        /// returns the highlighted referral in Select mode.
        /// </summary>
        private void newBtn_Click(object sender, EventArgs e) {
            if (this.mode.Equals(Mode.Edit))
                this.newReferral();
            else if (this.mode.Equals(Mode.Select))
                this.selReferral();
        }

        private void saveBtn_Click(object sender, EventArgs e) {
            this.saveReferral();
        }

        private void revertBtn_Click(object sender, EventArgs e) {
            this.revertReferral();
        }

        private void deleteBtn_Click(object sender, EventArgs e) {
            this.deleteReferral();
        }

        /// <summary>
        /// Checking Active validates the whole form first; if anything is invalid, the box is
        /// unchecked again and the problems are shown. Unchecking is always allowed.
        /// </summary>
        private void activeCB_CheckedChanged(object sender, EventArgs e) {
            // Detached so that unchecking the box after a failed check doesn't run this handler
            // again.
            this.activeCB.CheckedChanged -= new EventHandler(this.activeCB_CheckedChanged);

            bool aok = true;
            string errMsg = null;

            //not active, no problems
            //active, but not currReferral, means error on insert, so none of these are there yet
            //    so who cares if they aren't valid
            if (this.activeCB.Checked) {
                //active, see if it checks out, all must be valid
                aok = this.getReferral(out errMsg);

                if (!aok)
                    this.activeCB.Checked = false;
            }

            this.activeCB.CheckedChanged += new EventHandler(this.activeCB_CheckedChanged);

            // The warning is shown only after the handler is reattached, so the form is back in
            // its normal state while the message box is open.
            if (!aok) {
                if (!String.IsNullOrEmpty(errMsg))
                    CustomMessageBox.ShowBox("Warning", errMsg);
            }
        }

        /// <summary>
        /// Copies the chosen provider's last, first and middle names and NPI into the text boxes,
        /// replacing missing parts with empty strings; the suffix box is left alone. It then warns
        /// about any missing name or NPI.
        /// </summary>
        private void selProviderCmbBx_SelectedIndexChanged(object sender, EventArgs e) {
            this.selProviderCmbBx.SelectedIndexChanged -= new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);

            bool errorMissingFields = false;
            StringBuilder sb = new StringBuilder();
            ProfRefrlProvider prp = null;
            bool aokNameAndNpi = false, aokName = false, aokNpi = false;

            // The value is looked up in providerDT to reach the provider object stored in the
            // row's "Obj" column.
            long[] srcAndId = (long[])this.selProviderCmbBx.SelectedValue;
            if (NORMETOArray.NotNullOrEmpty(srcAndId) && NORMETOArray.getLength(srcAndId, false) == 2) {
                DataRow row = this.providerDT.Rows.Find(srcAndId);
                if (row != null) {
                    prp = (ProfRefrlProvider)EvvoNixRow.getValueForColumn(row, "Obj");

                    if (prp != null) {
                        aokNameAndNpi = !String.IsNullOrEmpty(prp.firstName) 
                            && !String.IsNullOrEmpty(prp.lastName) && !String.IsNullOrEmpty(prp.npi);
                        aokName = !String.IsNullOrEmpty(prp.firstName) && !String.IsNullOrEmpty(prp.lastName);
                        aokNpi = !String.IsNullOrEmpty(prp.npi);

                        // A warning is raised when first name, last name or NPI is missing. For
                        // example, a provider without an NPI clears the NPI box and shows
                        // "Provider missing NPI."
                        errorMissingFields = !aokNameAndNpi;
                        if (String.IsNullOrEmpty(prp.firstName))
                            sb.Append("Provider missing first name.\r\n");
                        if (String.IsNullOrEmpty(prp.lastName))
                            sb.Append("Provider missing last name.\r\n");
                        if (String.IsNullOrEmpty(prp.npi))
                            sb.Append("Provider missing NPI.\r\n");
                    }
                }
            }

            //if prp != null set UI values with prp
            if (prp != null) {
                // Reached for any found provider, complete or not, so fields from a previously
                // chosen provider don't linger.
                this.refrProvLastNameTB.Text = !String.IsNullOrEmpty(prp.lastName) ? prp.lastName : String.Empty;
                this.refrProvFirstNameTB.Text = !String.IsNullOrEmpty(prp.firstName) ? prp.firstName : String.Empty;
                this.refrProvMiddleNameTB.Text = !String.IsNullOrEmpty(prp.middleName) ? prp.middleName : String.Empty;
                this.refrProvNpiTB.Text = !String.IsNullOrEmpty(prp.npi) ? prp.npi : String.Empty;
            }

            this.selProviderCmbBx.SelectedIndexChanged += new EventHandler(this.selProviderCmbBx_SelectedIndexChanged);

            if (errorMissingFields && sb.Length > 0)
                CustomMessageBox.ShowBox("Warning", sb.ToString());
        }

        #region Diag Code Menu Items

        /// <summary>
        /// A right-click on a row opens the add, edit and remove menu; a right-click on empty space
        /// opens the add-only menu. Other buttons do nothing.
        /// </summary>
        private void diagCodeLV_MouseUp(object sender, MouseEventArgs e) {
            ListViewHitTestInfo info = this.diagCodeLV.HitTest(e.Location);
            if (info.Item != null) {
                if (e.Button == MouseButtons.Right)
                    this.diagCMS.Show(this.diagCodeLV, e.Location);
            } else {
                if (e.Button == MouseButtons.Right)
                    this.diagShortCMS.Show(this.diagCodeLV, e.Location);
            }
        }

        private void diagAddMenuItem_Click(object sender, EventArgs e) {
            this.addDiagCodeBtn_Click(sender, e);
        }

        /// <summary>
        /// Opens the diagnosis dialog on the selected code; its result comes back through
        /// diagAdd_target.
        /// </summary>
        private void diagEditMenuItem_Click(object sender, EventArgs e) {
            ListViewItem lvi; DiagCode diag;

            if (!this.getSelectedDiagCode(out lvi, out diag))
                return;

            DiagAdd.show(diag, new EventHandler<DiagAddEventArgs>(this.diagAdd_target));
        }

        /// <summary>
        /// Removes the code from the view and from the shared list, and so from the current
        /// referral's list until a revert or reload.
        /// </summary>
        private void diagRemoveMenuItem_Click(object sender, EventArgs e) {
            ListViewItem lvi; DiagCode diag;

            if (!this.getSelectedDiagCode(out lvi, out diag))
                return;

            this.diagCodeLV.Items.Remove(lvi);
            ValneVo.Remove(this.authDiagList, diag);
        }

        private void addDiagCodeBtn_Click(object sender, EventArgs e) {
            DiagAdd.show(null, new EventHandler<DiagAddEventArgs>(this.diagAdd_target));
        }

        /// <summary>
        /// Callback for both adding and editing. A result that is the same object already in the
        /// list is not added twice, and the view is rebuilt either way so edits show up.
        /// </summary>
        private void diagAdd_target(object sender, DiagAddEventArgs e) {
            if (e == null)
                return;
            if (e.diag == null)
                return;

            bool containsDiag = false;
            if (e.diag != null)
                containsDiag = ValneVo.ContainsReference(this.authDiagList, e.diag);

            if (!containsDiag)
                ValneVo.Add(ref this.authDiagList, e.diag);
            this.loadDiagCodeList();
        }

        #endregion Diag Code Menu Items

        #region Bill Code Menu Items

        /// <summary>
        /// Same right-click split as the diagnosis list: full menu over a row, add-only menu over
        /// empty space.
        /// </summary>
        private void billCodeLV_MouseUp(object sender, MouseEventArgs e) {
            ListViewHitTestInfo info = this.billCodeLV.HitTest(e.Location);
            if (info.Item != null) {
                if (e.Button == MouseButtons.Right)
                    this.billCMS.Show(this.billCodeLV, e.Location);
            } else {
                if (e.Button == MouseButtons.Right)
                    this.billShortCMS.Show(this.billCodeLV, e.Location);
            }
        }

        private void billAddMenuItem_Click(object sender, EventArgs e) {
            this.addBillCodeBtn_Click(sender, e);
        }

        /// <summary>
        /// The bill is wrapped before the dialog is opened, and the result comes back through
        /// billAdd_target.
        /// </summary>
        private void billEditMenuItem_Click(object sender, EventArgs e) {
            ListViewItem lvi; Billing bill;

            if (!this.getSelectedBillCode(out lvi, out bill))
                return;

            BillingWrapper billWrap = new BillingWrapper();
            billWrap.bill = bill;

            BillingAdd.show(billWrap, false, new EventHandler<BillingAddEventArgs>(this.billAdd_target));
        }

        private void billRemoveMenuItem_Click(object sender, EventArgs e) {
            ListViewItem lvi; Billing bill;

            if (!this.getSelectedBillCode(out lvi, out bill))
                return;

            this.billCodeLV.Items.Remove(lvi);
            ValneVo.Remove(this.authBillList, bill);
        }

        private void addBillCodeBtn_Click(object sender, EventArgs e) {
            BillingAdd.show(null, false, new EventHandler<BillingAddEventArgs>(this.billAdd_target));
        }

        /// <summary>
        /// When the dialog reports the original bill and that object is in the list, its ID, code
        /// and description are overwritten in place so the referral keeps the same object.
        /// Otherwise the returned bill is appended as a new entry.
        /// </summary>
        private void billAdd_target(object sender, BillingAddEventArgs e) {
            if (e == null)
                return;
            if (e.billWrap == null)
                return;
            if (e.billWrap.bill == null)
                return;

            Billing newBill = e.billWrap.bill;
            Billing oldBill = null;

            bool containsBill = false;
            if (e.oldBillWrap != null)
                if (e.oldBillWrap.bill != null) {
                    containsBill = ValneVo.ContainsReference(this.authBillList, e.oldBillWrap.bill);
                    oldBill = e.oldBillWrap.bill;
                }

            if (containsBill) {
                oldBill.BillID = newBill.BillID;
                oldBill.procid = newBill.procid;
                oldBill.Description = newBill.Description;
            } else
                ValneVo.Add(ref this.authBillList, newBill);
            this.loadBillCodeList();
        }
        #endregion Bill Code Menu Items

        /// <summary>
        /// In Edit mode this re-queries the server; in Select mode it only redraws the current
        /// list.
        /// </summary>
        private void refreshBtn_Click(object sender, EventArgs e) {
            this.reloadReferralLV();
        }

        /// <summary>
        /// Opens the default browser on the public NPI registry search, with the first and last
        /// names URL-escaped (for example "Mary Ann" becomes "Mary%20Ann") and null text sent as
        /// empty.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            System.Diagnostics.Process.Start(@"https://npiregistry.cms.hhs.gov/registry/search-results-table?first_name=" + Uri.EscapeDataString(refrProvFirstNameTB.Text ?? String.Empty) + @"&last_name=" + Uri.EscapeDataString(refrProvLastNameTB.Text ?? String.Empty) + @"&addressType=ANY");
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.SplitContainer splitContainer1;
        private normeto.libs.NORMETOListView referralLV;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader activeColumnHeader;
        private System.Windows.Forms.ColumnHeader providerColumnHeader;
        private System.Windows.Forms.ColumnHeader visitsLeftColumnHeader;
        private System.Windows.Forms.ColumnHeader expireDateColumnHeader;
        private System.Windows.Forms.ColumnHeader diagCodesColumnHeader;
        private System.Windows.Forms.ColumnHeader billCodesColumnHeader;
        private System.Windows.Forms.ContextMenuStrip billCMS;
        private System.Windows.Forms.ContextMenuStrip billShortCMS;
        private System.Windows.Forms.ContextMenuStrip diagCMS;
        private System.Windows.Forms.ContextMenuStrip diagShortCMS;
        private System.Windows.Forms.ToolStripMenuItem billAddMI;
        private System.Windows.Forms.ToolStripMenuItem billEditMI;
        private System.Windows.Forms.ToolStripMenuItem billRemoveMI;
        private System.Windows.Forms.ToolStripMenuItem billAddShortMI;
        private System.Windows.Forms.ToolStripMenuItem diagAddMI;
        private System.Windows.Forms.ToolStripMenuItem diagEditMI;
        private System.Windows.Forms.ToolStripMenuItem diagRemoveMI;
        private System.Windows.Forms.ToolStripMenuItem diagAddShortMI;
        private normeto.libs.NORMETOPanel normetoPanel1;
        private normeto.libs.NORMETOGroupBox normetoGroupBox5;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.Button newSelectBtn;
        private System.Windows.Forms.Button revertBtn;
        private System.Windows.Forms.Button deleteBtn;
        private normeto.libs.NORMETOGroupBox normetoGroupBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox selProviderCmbBx;
        private normeto.libs.NORMETOTextBox authorizationNumberTB;
        private normeto.libs.NORMETOTextBox refrProvNpiTB;
        private normeto.libs.NORMETOTextBox refrProvLastNameTB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Label label8;
        private normeto.libs.NORMETOGroupBox normetoGroupBox2;
        private System.Windows.Forms.NumericUpDown numberOfVisitsRemainNUD;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker effectiveEndDTP;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DateTimePicker effectiveStartDTP;
        private System.Windows.Forms.NumericUpDown numberOfVisitsAuthNUD;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private normeto.libs.NORMETOTextBox referralNameTB;
        private normeto.libs.NORMETOGroupBox normetoGroupBox3;
        private System.Windows.Forms.Button addDiagCodeBtn;
        private normeto.libs.NORMETOListView diagCodeLV;
        private System.Windows.Forms.ColumnHeader diagCode1ColumnHeader;
        private System.Windows.Forms.ColumnHeader diagDesc1ColumnHeader;
        private normeto.libs.NORMETOCheckBox activeCB;
        private normeto.libs.NORMETOGroupBox normetoGroupBox4;
        private System.Windows.Forms.Button addBillCodeBtn;
        private normeto.libs.NORMETOListView billCodeLV;
        private System.Windows.Forms.ColumnHeader billIdColumnHeader;
        private System.Windows.Forms.ColumnHeader billCodeColumnHeader;
        private System.Windows.Forms.ColumnHeader billDescColumnHeader;
        private normeto.libs.NORMETOTextBox refrProvMiddleNameTB;
        private System.Windows.Forms.Label label12;
        private normeto.libs.NORMETOTextBox refrProvFirstNameTB;
        private System.Windows.Forms.Label label6;
        private normeto.libs.NORMETOTextBox refrProvSuffixTB;
        private System.Windows.Forms.Label label13;
        private normeto.libs.NORMETOGroupBox normetoGroupBox6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox authTypeCmbBx;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox provTypeCmbBx;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.DateTimePicker injuryDate;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Owns the four context menus created with it, and Dispose releases them through this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout: the split container holds the referral list on the left and the
        /// scrolling edit panel on the right. The list view MouseUp handlers wired here are the
        /// ones setUiForMode removes in read-only mode.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(patPage_referral));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.referralLV = new normeto.libs.NORMETOListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.activeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.providerColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.visitsLeftColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.expireDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.diagCodesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.billCodesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.normetoPanel1 = new normeto.libs.NORMETOPanel();
            this.normetoGroupBox5 = new normeto.libs.NORMETOGroupBox();
            this.normetoGroupBox6 = new normeto.libs.NORMETOGroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.authTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.authorizationNumberTB = new normeto.libs.NORMETOTextBox();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.newSelectBtn = new System.Windows.Forms.Button();
            this.revertBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.normetoGroupBox1 = new normeto.libs.NORMETOGroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.provTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.refrProvSuffixTB = new normeto.libs.NORMETOTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.refrProvMiddleNameTB = new normeto.libs.NORMETOTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.refrProvFirstNameTB = new normeto.libs.NORMETOTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.selProviderCmbBx = new System.Windows.Forms.ComboBox();
            this.refrProvNpiTB = new normeto.libs.NORMETOTextBox();
            this.refrProvLastNameTB = new normeto.libs.NORMETOTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.normetoGroupBox2 = new normeto.libs.NORMETOGroupBox();
            this.injuryDate = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.numberOfVisitsRemainNUD = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.effectiveEndDTP = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.effectiveStartDTP = new System.Windows.Forms.DateTimePicker();
            this.numberOfVisitsAuthNUD = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.referralNameTB = new normeto.libs.NORMETOTextBox();
            this.normetoGroupBox3 = new normeto.libs.NORMETOGroupBox();
            this.addDiagCodeBtn = new System.Windows.Forms.Button();
            this.diagCodeLV = new normeto.libs.NORMETOListView();
            this.diagCode1ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.diagDesc1ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.activeCB = new normeto.libs.NORMETOCheckBox();
            this.normetoGroupBox4 = new normeto.libs.NORMETOGroupBox();
            this.addBillCodeBtn = new System.Windows.Forms.Button();
            this.billCodeLV = new normeto.libs.NORMETOListView();
            this.billIdColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.billCodeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.billDescColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.billCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.billAddMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billEditMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billRemoveMI = new System.Windows.Forms.ToolStripMenuItem();
            this.billShortCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.billAddShortMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.diagAddMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagEditMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagRemoveMI = new System.Windows.Forms.ToolStripMenuItem();
            this.diagShortCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.diagAddShortMI = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.normetoPanel1.SuspendLayout();
            this.normetoGroupBox5.SuspendLayout();
            this.normetoGroupBox6.SuspendLayout();
            this.normetoGroupBox1.SuspendLayout();
            this.normetoGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfVisitsRemainNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfVisitsAuthNUD)).BeginInit();
            this.normetoGroupBox3.SuspendLayout();
            this.normetoGroupBox4.SuspendLayout();
            this.billCMS.SuspendLayout();
            this.billShortCMS.SuspendLayout();
            this.diagCMS.SuspendLayout();
            this.diagShortCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.referralLV);
            this.splitContainer1.Panel2.Controls.Add(this.normetoPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(760, 729);
            this.splitContainer1.SplitterDistance = 279;
            this.splitContainer1.TabIndex = 12;
            // 
            // referralLV
            // 
            this.referralLV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.referralLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.nameColumnHeader,
                this.activeColumnHeader,
                this.providerColumnHeader,
                this.visitsLeftColumnHeader,
                this.expireDateColumnHeader,
                this.diagCodesColumnHeader,
                this.billCodesColumnHeader});
            this.referralLV.FullRowSelect = true;
            this.referralLV.HideSelection = false;
            this.referralLV.Location = new System.Drawing.Point(0, 0);
            this.referralLV.Name = "referralLV";
            this.referralLV.Size = new System.Drawing.Size(277, 727);
            this.referralLV.TabIndex = 12;
            this.referralLV.UseCompatibleStateImageBehavior = false;
            this.referralLV.View = System.Windows.Forms.View.Details;
            this.referralLV.DoubleClick += new System.EventHandler(this.referralLV_DoubleClick);
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            // 
            // activeColumnHeader
            // 
            this.activeColumnHeader.Text = "Active";
            // 
            // providerColumnHeader
            // 
            this.providerColumnHeader.Text = "Provider";
            // 
            // visitsLeftColumnHeader
            // 
            this.visitsLeftColumnHeader.Text = "Visits Left";
            // 
            // expireDateColumnHeader
            // 
            this.expireDateColumnHeader.DisplayIndex = 6;
            this.expireDateColumnHeader.Text = "Expire Date";
            // 
            // diagCodesColumnHeader
            // 
            this.diagCodesColumnHeader.DisplayIndex = 4;
            this.diagCodesColumnHeader.Text = "Diag Codes";
            // 
            // billCodesColumnHeader
            // 
            this.billCodesColumnHeader.DisplayIndex = 5;
            this.billCodesColumnHeader.Text = "Bill Codes";
            // 
            // normetoPanel1
            // 
            this.normetoPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.normetoPanel1.AutoScroll = true;
            this.normetoPanel1.Controls.Add(this.normetoGroupBox5);
            this.normetoPanel1.Location = new System.Drawing.Point(0, 0);
            this.normetoPanel1.Name = "normetoPanel1";
            this.normetoPanel1.Size = new System.Drawing.Size(475, 727);
            this.normetoPanel1.TabIndex = 12;
            // 
            // normetoGroupBox5
            // 
            this.normetoGroupBox5.Controls.Add(this.normetoGroupBox6);
            this.normetoGroupBox5.Controls.Add(this.refreshBtn);
            this.normetoGroupBox5.Controls.Add(this.newSelectBtn);
            this.normetoGroupBox5.Controls.Add(this.revertBtn);
            this.normetoGroupBox5.Controls.Add(this.deleteBtn);
            this.normetoGroupBox5.Controls.Add(this.normetoGroupBox1);
            this.normetoGroupBox5.Controls.Add(this.saveBtn);
            this.normetoGroupBox5.Controls.Add(this.label8);
            this.normetoGroupBox5.Controls.Add(this.normetoGroupBox2);
            this.normetoGroupBox5.Controls.Add(this.referralNameTB);
            this.normetoGroupBox5.Controls.Add(this.normetoGroupBox3);
            this.normetoGroupBox5.Controls.Add(this.activeCB);
            this.normetoGroupBox5.Controls.Add(this.normetoGroupBox4);
            this.normetoGroupBox5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox5.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox5.Location = new System.Drawing.Point(0, 0);
            this.normetoGroupBox5.Name = "normetoGroupBox5";
            this.normetoGroupBox5.Size = new System.Drawing.Size(451, 931);
            this.normetoGroupBox5.TabIndex = 12;
            this.normetoGroupBox5.TabStop = false;
            this.normetoGroupBox5.Text = "Referral:";
            // 
            // normetoGroupBox6
            // 
            this.normetoGroupBox6.Controls.Add(this.label15);
            this.normetoGroupBox6.Controls.Add(this.authTypeCmbBx);
            this.normetoGroupBox6.Controls.Add(this.label4);
            this.normetoGroupBox6.Controls.Add(this.authorizationNumberTB);
            this.normetoGroupBox6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox6.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox6.Location = new System.Drawing.Point(11, 320);
            this.normetoGroupBox6.Name = "normetoGroupBox6";
            this.normetoGroupBox6.Size = new System.Drawing.Size(429, 87);
            this.normetoGroupBox6.TabIndex = 14;
            this.normetoGroupBox6.TabStop = false;
            this.normetoGroupBox6.Text = "Authorization:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Navy;
            this.label15.Location = new System.Drawing.Point(6, 27);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(131, 16);
            this.label15.TabIndex = 20;
            this.label15.Text = "Authorization Type:";
            // 
            // authTypeCmbBx
            // 
            this.authTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authTypeCmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.authTypeCmbBx.FormattingEnabled = true;
            this.authTypeCmbBx.Location = new System.Drawing.Point(162, 24);
            this.authTypeCmbBx.Name = "authTypeCmbBx";
            this.authTypeCmbBx.Size = new System.Drawing.Size(260, 24);
            this.authTypeCmbBx.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(6, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(151, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Authorization Number:";
            // 
            // authorizationNumberTB
            // 
            this.authorizationNumberTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.authorizationNumberTB.Location = new System.Drawing.Point(162, 54);
            this.authorizationNumberTB.Name = "authorizationNumberTB";
            this.authorizationNumberTB.Size = new System.Drawing.Size(260, 22);
            this.authorizationNumberTB.TabIndex = 15;
            // 
            // refreshBtn
            // 
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point(336, 24);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(75, 29);
            this.refreshBtn.TabIndex = 4;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // newSelectBtn
            // 
            this.newSelectBtn.BackColor = System.Drawing.Color.Navy;
            this.newSelectBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newSelectBtn.ForeColor = System.Drawing.Color.White;
            this.newSelectBtn.Location = new System.Drawing.Point(11, 24);
            this.newSelectBtn.Name = "newSelectBtn";
            this.newSelectBtn.Size = new System.Drawing.Size(75, 29);
            this.newSelectBtn.TabIndex = 0;
            this.newSelectBtn.Text = "New";
            this.newSelectBtn.UseVisualStyleBackColor = false;
            this.newSelectBtn.Click += new System.EventHandler(this.newBtn_Click);
            // 
            // revertBtn
            // 
            this.revertBtn.BackColor = System.Drawing.Color.Navy;
            this.revertBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.revertBtn.ForeColor = System.Drawing.Color.White;
            this.revertBtn.Location = new System.Drawing.Point(173, 24);
            this.revertBtn.Name = "revertBtn";
            this.revertBtn.Size = new System.Drawing.Size(75, 29);
            this.revertBtn.TabIndex = 2;
            this.revertBtn.Text = "Revert";
            this.revertBtn.UseVisualStyleBackColor = false;
            this.revertBtn.Click += new System.EventHandler(this.revertBtn_Click);
            // 
            // deleteBtn
            // 
            this.deleteBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteBtn.ForeColor = System.Drawing.Color.White;
            this.deleteBtn.Location = new System.Drawing.Point(255, 24);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(75, 29);
            this.deleteBtn.TabIndex = 3;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // normetoGroupBox1
            // 
            this.normetoGroupBox1.Controls.Add(this.linkLabel1);
            this.normetoGroupBox1.Controls.Add(this.label14);
            this.normetoGroupBox1.Controls.Add(this.provTypeCmbBx);
            this.normetoGroupBox1.Controls.Add(this.refrProvSuffixTB);
            this.normetoGroupBox1.Controls.Add(this.label13);
            this.normetoGroupBox1.Controls.Add(this.refrProvMiddleNameTB);
            this.normetoGroupBox1.Controls.Add(this.label12);
            this.normetoGroupBox1.Controls.Add(this.refrProvFirstNameTB);
            this.normetoGroupBox1.Controls.Add(this.label6);
            this.normetoGroupBox1.Controls.Add(this.label9);
            this.normetoGroupBox1.Controls.Add(this.selProviderCmbBx);
            this.normetoGroupBox1.Controls.Add(this.refrProvNpiTB);
            this.normetoGroupBox1.Controls.Add(this.refrProvLastNameTB);
            this.normetoGroupBox1.Controls.Add(this.label3);
            this.normetoGroupBox1.Controls.Add(this.label2);
            this.normetoGroupBox1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox1.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox1.Location = new System.Drawing.Point(11, 90);
            this.normetoGroupBox1.Name = "normetoGroupBox1";
            this.normetoGroupBox1.Size = new System.Drawing.Size(429, 224);
            this.normetoGroupBox1.TabIndex = 7;
            this.normetoGroupBox1.TabStop = false;
            this.normetoGroupBox1.Text = "Provider:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(89, 195);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(68, 18);
            this.linkLabel1.TabIndex = 53;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Find NPI";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Navy;
            this.label14.Location = new System.Drawing.Point(6, 53);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 16);
            this.label14.TabIndex = 18;
            this.label14.Text = "Provider Type:";
            // 
            // provTypeCmbBx
            // 
            this.provTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.provTypeCmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.provTypeCmbBx.FormattingEnabled = true;
            this.provTypeCmbBx.Location = new System.Drawing.Point(163, 50);
            this.provTypeCmbBx.Name = "provTypeCmbBx";
            this.provTypeCmbBx.Size = new System.Drawing.Size(260, 24);
            this.provTypeCmbBx.TabIndex = 8;
            // 
            // refrProvSuffixTB
            // 
            this.refrProvSuffixTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refrProvSuffixTB.Location = new System.Drawing.Point(163, 164);
            this.refrProvSuffixTB.Name = "refrProvSuffixTB";
            this.refrProvSuffixTB.Size = new System.Drawing.Size(260, 22);
            this.refrProvSuffixTB.TabIndex = 12;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Navy;
            this.label13.Location = new System.Drawing.Point(6, 167);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 16);
            this.label13.TabIndex = 16;
            this.label13.Text = "Suffix Name:";
            // 
            // refrProvMiddleNameTB
            // 
            this.refrProvMiddleNameTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refrProvMiddleNameTB.Location = new System.Drawing.Point(163, 136);
            this.refrProvMiddleNameTB.Name = "refrProvMiddleNameTB";
            this.refrProvMiddleNameTB.Size = new System.Drawing.Size(260, 22);
            this.refrProvMiddleNameTB.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(6, 139);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 16);
            this.label12.TabIndex = 14;
            this.label12.Text = "Middle Name:";
            // 
            // refrProvFirstNameTB
            // 
            this.refrProvFirstNameTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refrProvFirstNameTB.Location = new System.Drawing.Point(163, 108);
            this.refrProvFirstNameTB.Name = "refrProvFirstNameTB";
            this.refrProvFirstNameTB.Size = new System.Drawing.Size(260, 22);
            this.refrProvFirstNameTB.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(5, 111);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 16);
            this.label6.TabIndex = 12;
            this.label6.Text = "First Name:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(6, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(126, 16);
            this.label9.TabIndex = 11;
            this.label9.Text = "Selected Provider:";
            // 
            // selProviderCmbBx
            // 
            this.selProviderCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selProviderCmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selProviderCmbBx.FormattingEnabled = true;
            this.selProviderCmbBx.Location = new System.Drawing.Point(163, 20);
            this.selProviderCmbBx.Name = "selProviderCmbBx";
            this.selProviderCmbBx.Size = new System.Drawing.Size(260, 24);
            this.selProviderCmbBx.TabIndex = 7;
            this.selProviderCmbBx.SelectedIndexChanged += new System.EventHandler(this.selProviderCmbBx_SelectedIndexChanged);
            // 
            // refrProvNpiTB
            // 
            this.refrProvNpiTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refrProvNpiTB.Location = new System.Drawing.Point(162, 192);
            this.refrProvNpiTB.Name = "refrProvNpiTB";
            this.refrProvNpiTB.Size = new System.Drawing.Size(260, 22);
            this.refrProvNpiTB.TabIndex = 13;
            // 
            // refrProvLastNameTB
            // 
            this.refrProvLastNameTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refrProvLastNameTB.Location = new System.Drawing.Point(163, 80);
            this.refrProvLastNameTB.Name = "refrProvLastNameTB";
            this.refrProvLastNameTB.Size = new System.Drawing.Size(260, 22);
            this.refrProvLastNameTB.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(6, 195);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "NPI:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(6, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Last Name:";
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(92, 24);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 29);
            this.saveBtn.TabIndex = 1;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Location = new System.Drawing.Point(8, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 18);
            this.label8.TabIndex = 6;
            this.label8.Text = "Name:";
            // 
            // normetoGroupBox2
            // 
            this.normetoGroupBox2.Controls.Add(this.injuryDate);
            this.normetoGroupBox2.Controls.Add(this.label16);
            this.normetoGroupBox2.Controls.Add(this.numberOfVisitsRemainNUD);
            this.normetoGroupBox2.Controls.Add(this.label1);
            this.normetoGroupBox2.Controls.Add(this.effectiveEndDTP);
            this.normetoGroupBox2.Controls.Add(this.label11);
            this.normetoGroupBox2.Controls.Add(this.label10);
            this.normetoGroupBox2.Controls.Add(this.effectiveStartDTP);
            this.normetoGroupBox2.Controls.Add(this.numberOfVisitsAuthNUD);
            this.normetoGroupBox2.Controls.Add(this.label7);
            this.normetoGroupBox2.Controls.Add(this.label5);
            this.normetoGroupBox2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox2.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox2.Location = new System.Drawing.Point(11, 413);
            this.normetoGroupBox2.Name = "normetoGroupBox2";
            this.normetoGroupBox2.Size = new System.Drawing.Size(429, 184);
            this.normetoGroupBox2.TabIndex = 16;
            this.normetoGroupBox2.TabStop = false;
            this.normetoGroupBox2.Text = "Timespan:";
            // 
            // injuryDate
            // 
            this.injuryDate.CustomFormat = "yyyy/MM/dd";
            this.injuryDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.injuryDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.injuryDate.Location = new System.Drawing.Point(300, 156);
            this.injuryDate.Name = "injuryDate";
            this.injuryDate.ShowCheckBox = true;
            this.injuryDate.Size = new System.Drawing.Size(122, 22);
            this.injuryDate.TabIndex = 21;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.Navy;
            this.label16.Location = new System.Drawing.Point(7, 149);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(81, 16);
            this.label16.TabIndex = 20;
            this.label16.Text = "Injury Date:";
            // 
            // numberOfVisitsRemainNUD
            // 
            this.numberOfVisitsRemainNUD.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numberOfVisitsRemainNUD.Location = new System.Drawing.Point(200, 19);
            this.numberOfVisitsRemainNUD.Maximum = new decimal(new int[] { -1530494977, 232830, 0, 0 });
            this.numberOfVisitsRemainNUD.Name = "numberOfVisitsRemainNUD";
            this.numberOfVisitsRemainNUD.Size = new System.Drawing.Size(222, 22);
            this.numberOfVisitsRemainNUD.TabIndex = 16;
            this.numberOfVisitsRemainNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "Number of Visits Remaining:";
            // 
            // effectiveEndDTP
            // 
            this.effectiveEndDTP.CustomFormat = "yyyy/MM/dd hh:mm tt";
            this.effectiveEndDTP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.effectiveEndDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.effectiveEndDTP.Location = new System.Drawing.Point(200, 119);
            this.effectiveEndDTP.Name = "effectiveEndDTP";
            this.effectiveEndDTP.ShowCheckBox = true;
            this.effectiveEndDTP.Size = new System.Drawing.Size(222, 22);
            this.effectiveEndDTP.TabIndex = 19;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Navy;
            this.label11.Location = new System.Drawing.Point(52, 124);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 16);
            this.label11.TabIndex = 14;
            this.label11.Text = "End:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Navy;
            this.label10.Location = new System.Drawing.Point(52, 96);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 16);
            this.label10.TabIndex = 13;
            this.label10.Text = "Start:";
            // 
            // effectiveStartDTP
            // 
            this.effectiveStartDTP.CustomFormat = "yyyy/MM/dd hh:mm tt";
            this.effectiveStartDTP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.effectiveStartDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.effectiveStartDTP.Location = new System.Drawing.Point(200, 91);
            this.effectiveStartDTP.Name = "effectiveStartDTP";
            this.effectiveStartDTP.ShowCheckBox = true;
            this.effectiveStartDTP.Size = new System.Drawing.Size(222, 22);
            this.effectiveStartDTP.TabIndex = 18;
            // 
            // numberOfVisitsAuthNUD
            // 
            this.numberOfVisitsAuthNUD.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numberOfVisitsAuthNUD.Location = new System.Drawing.Point(200, 47);
            this.numberOfVisitsAuthNUD.Maximum = new decimal(new int[] { -1530494977, 232830, 0, 0 });
            this.numberOfVisitsAuthNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberOfVisitsAuthNUD.Name = "numberOfVisitsAuthNUD";
            this.numberOfVisitsAuthNUD.Size = new System.Drawing.Size(222, 22);
            this.numberOfVisitsAuthNUD.TabIndex = 17;
            this.numberOfVisitsAuthNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(6, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(188, 16);
            this.label7.TabIndex = 9;
            this.label7.Text = "Number of Visits Authorized:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(6, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "Effective:";
            // 
            // referralNameTB
            // 
            this.referralNameTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.referralNameTB.Location = new System.Drawing.Point(66, 62);
            this.referralNameTB.Name = "referralNameTB";
            this.referralNameTB.Size = new System.Drawing.Size(300, 22);
            this.referralNameTB.TabIndex = 5;
            // 
            // normetoGroupBox3
            // 
            this.normetoGroupBox3.Controls.Add(this.addDiagCodeBtn);
            this.normetoGroupBox3.Controls.Add(this.diagCodeLV);
            this.normetoGroupBox3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox3.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox3.Location = new System.Drawing.Point(11, 603);
            this.normetoGroupBox3.Name = "normetoGroupBox3";
            this.normetoGroupBox3.Size = new System.Drawing.Size(429, 172);
            this.normetoGroupBox3.TabIndex = 20;
            this.normetoGroupBox3.TabStop = false;
            this.normetoGroupBox3.Text = "Authorized Diagnosis Codes:";
            // 
            // addDiagCodeBtn
            // 
            this.addDiagCodeBtn.BackColor = System.Drawing.Color.Navy;
            this.addDiagCodeBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addDiagCodeBtn.ForeColor = System.Drawing.Color.White;
            this.addDiagCodeBtn.Location = new System.Drawing.Point(9, 133);
            this.addDiagCodeBtn.Name = "addDiagCodeBtn";
            this.addDiagCodeBtn.Size = new System.Drawing.Size(63, 29);
            this.addDiagCodeBtn.TabIndex = 20;
            this.addDiagCodeBtn.Text = "Add";
            this.addDiagCodeBtn.UseVisualStyleBackColor = false;
            this.addDiagCodeBtn.Click += new System.EventHandler(this.addDiagCodeBtn_Click);
            // 
            // diagCodeLV
            // 
            this.diagCodeLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.diagCode1ColumnHeader,
                this.diagDesc1ColumnHeader});
            this.diagCodeLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagCodeLV.FullRowSelect = true;
            this.diagCodeLV.HideSelection = false;
            this.diagCodeLV.Location = new System.Drawing.Point(9, 25);
            this.diagCodeLV.Name = "diagCodeLV";
            this.diagCodeLV.Size = new System.Drawing.Size(414, 102);
            this.diagCodeLV.TabIndex = 0;
            this.diagCodeLV.UseCompatibleStateImageBehavior = false;
            this.diagCodeLV.View = System.Windows.Forms.View.Details;
            this.diagCodeLV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.diagCodeLV_MouseUp);
            // 
            // diagCode1ColumnHeader
            // 
            this.diagCode1ColumnHeader.Text = "Code";
            this.diagCode1ColumnHeader.Width = 136;
            // 
            // diagDesc1ColumnHeader
            // 
            this.diagDesc1ColumnHeader.Text = "Description";
            this.diagDesc1ColumnHeader.Width = 273;
            // 
            // activeCB
            // 
            this.activeCB.AutoSize = true;
            this.activeCB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.activeCB.ForeColor = System.Drawing.Color.Navy;
            this.activeCB.Location = new System.Drawing.Point(372, 64);
            this.activeCB.Name = "activeCB";
            this.activeCB.Size = new System.Drawing.Size(66, 20);
            this.activeCB.TabIndex = 6;
            this.activeCB.Text = "Active";
            this.activeCB.UseVisualStyleBackColor = true;
            this.activeCB.CheckedChanged += new System.EventHandler(this.activeCB_CheckedChanged);
            // 
            // normetoGroupBox4
            // 
            this.normetoGroupBox4.Controls.Add(this.addBillCodeBtn);
            this.normetoGroupBox4.Controls.Add(this.billCodeLV);
            this.normetoGroupBox4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normetoGroupBox4.ForeColor = System.Drawing.Color.Navy;
            this.normetoGroupBox4.Location = new System.Drawing.Point(11, 781);
            this.normetoGroupBox4.Name = "normetoGroupBox4";
            this.normetoGroupBox4.Size = new System.Drawing.Size(429, 172);
            this.normetoGroupBox4.TabIndex = 21;
            this.normetoGroupBox4.TabStop = false;
            this.normetoGroupBox4.Text = "Authorized Billing Codes:";
            // 
            // addBillCodeBtn
            // 
            this.addBillCodeBtn.BackColor = System.Drawing.Color.Navy;
            this.addBillCodeBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addBillCodeBtn.ForeColor = System.Drawing.Color.White;
            this.addBillCodeBtn.Location = new System.Drawing.Point(9, 132);
            this.addBillCodeBtn.Name = "addBillCodeBtn";
            this.addBillCodeBtn.Size = new System.Drawing.Size(63, 29);
            this.addBillCodeBtn.TabIndex = 21;
            this.addBillCodeBtn.Text = "Add";
            this.addBillCodeBtn.UseVisualStyleBackColor = false;
            this.addBillCodeBtn.Click += new System.EventHandler(this.addBillCodeBtn_Click);
            // 
            // billCodeLV
            // 
            this.billCodeLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.billIdColumnHeader,
                this.billCodeColumnHeader,
                this.billDescColumnHeader});
            this.billCodeLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.billCodeLV.FullRowSelect = true;
            this.billCodeLV.HideSelection = false;
            this.billCodeLV.Location = new System.Drawing.Point(9, 24);
            this.billCodeLV.Name = "billCodeLV";
            this.billCodeLV.Size = new System.Drawing.Size(414, 102);
            this.billCodeLV.TabIndex = 1;
            this.billCodeLV.UseCompatibleStateImageBehavior = false;
            this.billCodeLV.View = System.Windows.Forms.View.Details;
            this.billCodeLV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.billCodeLV_MouseUp);
            // 
            // billIdColumnHeader
            // 
            this.billIdColumnHeader.Text = "ID";
            this.billIdColumnHeader.Width = 115;
            // 
            // billCodeColumnHeader
            // 
            this.billCodeColumnHeader.Text = "Code";
            this.billCodeColumnHeader.Width = 111;
            // 
            // billDescColumnHeader
            // 
            this.billDescColumnHeader.Text = "Description";
            this.billDescColumnHeader.Width = 184;
            // 
            // billCMS
            // 
            this.billCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.billAddMI,
                this.billEditMI,
                this.billRemoveMI});
            this.billCMS.Name = "billCMS";
            this.billCMS.Size = new System.Drawing.Size(118, 70);
            // 
            // billAddMI
            // 
            this.billAddMI.Name = "billAddMI";
            this.billAddMI.Size = new System.Drawing.Size(117, 22);
            this.billAddMI.Text = "Add";
            this.billAddMI.Click += new System.EventHandler(this.billAddMenuItem_Click);
            // 
            // billEditMI
            // 
            this.billEditMI.Name = "billEditMI";
            this.billEditMI.Size = new System.Drawing.Size(117, 22);
            this.billEditMI.Text = "Edit";
            this.billEditMI.Click += new System.EventHandler(this.billEditMenuItem_Click);
            // 
            // billRemoveMI
            // 
            this.billRemoveMI.Name = "billRemoveMI";
            this.billRemoveMI.Size = new System.Drawing.Size(117, 22);
            this.billRemoveMI.Text = "Remove";
            this.billRemoveMI.Click += new System.EventHandler(this.billRemoveMenuItem_Click);
            // 
            // billShortCMS
            // 
            this.billShortCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.billAddShortMI});
            this.billShortCMS.Name = "billShortCMS";
            this.billShortCMS.Size = new System.Drawing.Size(97, 26);
            // 
            // billAddShortMI
            // 
            this.billAddShortMI.Name = "billAddShortMI";
            this.billAddShortMI.Size = new System.Drawing.Size(96, 22);
            this.billAddShortMI.Text = "Add";
            this.billAddShortMI.Click += new System.EventHandler(this.billAddMenuItem_Click);
            // 
            // diagCMS
            // 
            this.diagCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.diagAddMI,
                this.diagEditMI,
                this.diagRemoveMI});
            this.diagCMS.Name = "diagCMS";
            this.diagCMS.Size = new System.Drawing.Size(118, 70);
            // 
            // diagAddMI
            // 
            this.diagAddMI.Name = "diagAddMI";
            this.diagAddMI.Size = new System.Drawing.Size(117, 22);
            this.diagAddMI.Text = "Add";
            this.diagAddMI.Click += new System.EventHandler(this.diagAddMenuItem_Click);
            // 
            // diagEditMI
            // 
            this.diagEditMI.Name = "diagEditMI";
            this.diagEditMI.Size = new System.Drawing.Size(117, 22);
            this.diagEditMI.Text = "Edit";
            this.diagEditMI.Click += new System.EventHandler(this.diagEditMenuItem_Click);
            // 
            // diagRemoveMI
            // 
            this.diagRemoveMI.Name = "diagRemoveMI";
            this.diagRemoveMI.Size = new System.Drawing.Size(117, 22);
            this.diagRemoveMI.Text = "Remove";
            this.diagRemoveMI.Click += new System.EventHandler(this.diagRemoveMenuItem_Click);
            // 
            // diagShortCMS
            // 
            this.diagShortCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.diagAddShortMI});
            this.diagShortCMS.Name = "diagShortCMS";
            this.diagShortCMS.Size = new System.Drawing.Size(97, 26);
            // 
            // diagAddShortMI
            // 
            this.diagAddShortMI.Name = "diagAddShortMI";
            this.diagAddShortMI.Size = new System.Drawing.Size(96, 22);
            this.diagAddShortMI.Text = "Add";
            this.diagAddShortMI.Click += new System.EventHandler(this.diagAddMenuItem_Click);
            // 
            // patPage_referral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(760, 729);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(748, 768);
            this.Name = "patPage_referral";
            this.Text = "Provider Referral";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.normetoPanel1.ResumeLayout(false);
            this.normetoGroupBox5.ResumeLayout(false);
            this.normetoGroupBox5.PerformLayout();
            this.normetoGroupBox6.ResumeLayout(false);
            this.normetoGroupBox6.PerformLayout();
            this.normetoGroupBox1.ResumeLayout(false);
            this.normetoGroupBox1.PerformLayout();
            this.normetoGroupBox2.ResumeLayout(false);
            this.normetoGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfVisitsRemainNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfVisitsAuthNUD)).EndInit();
            this.normetoGroupBox3.ResumeLayout(false);
            this.normetoGroupBox4.ResumeLayout(false);
            this.billCMS.ResumeLayout(false);
            this.billShortCMS.ResumeLayout(false);
            this.diagCMS.ResumeLayout(false);
            this.diagShortCMS.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
