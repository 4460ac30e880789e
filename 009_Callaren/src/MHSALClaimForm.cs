/*
 * A Windows Forms dialog for creating or editing one Manitoba (MHSAL) claim transaction and its
 * single patient person segment. The constructor either takes an existing MHSALTransaction or
 * builds a new one, numbered by the admin service and seeded with facility and provider defaults.
 * On Load the form fills a person segment from the stored patient record when none exists, then
 * two-way binds the controls to the transaction, its base segment and the person segment through
 * three BindingSources. Saving validates the transaction, copies back values the bindings do not
 * carry, persists it through the admin service, calls the caller's callback, and can also rewrite
 * the patient's stored registration value before the dialog closes with OK.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs.Canadian_Claim_Integrations.Manitoba;
using System.Linq;
using System.Text.RegularExpressions;

namespace Callaren
{
    /// <summary>
    /// The public currentTrans, currentBase and currentPerson fields hold the objects being edited.
    /// Callers can read them after the dialog returns.
    /// </summary>
    public class MHSALClaimForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Data service used here to issue transaction numbers, look up and update patients, check
        /// whether a transaction is already stored, and save it.
        /// </summary>
        private normeto.libs.NORMETOAdmin admin;

        /// <summary>
        /// Replaced whenever transBindingSource reports a new Current item, so it always points at
        /// the bound transaction after Load.
        /// </summary>
        public MHSALTransaction currentTrans;
        public MhsalBaseSegment currentBase;
        public normeto.libs.hLinkPersonSegment currentPerson;
        private System.Windows.Forms.BindingSource personBindingSource;
        private System.Windows.Forms.BindingSource baseBindingSource;
        private System.Windows.Forms.BindingSource transBindingSource;
        /// <summary>
        /// Optional callback run after a successful save, with the saved transaction passed as the
        /// sender and null as the event args.
        /// </summary>
        private EventHandler saveTrans;
        /// <summary>
        /// Jagged array of schedule codes indexed by the integer value of ScheduleCode.CodeTypes;
        /// loadComboBox reads one inner array per combo.
        /// </summary>
        private normeto.libs.hLinkBatch.ScheduleCode[][] selections;

        /// <summary>
        /// Set once the user confirms editing the registration number, and never cleared; while
        /// true, a successful save also writes the field back to the patient record.
        /// </summary>
        private bool txtVcChanged = false;
        private System.Windows.Forms.BindingSource bindingSource1;
        private TextBox txtBatchNum;
        private ListView lvTrans;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label label47;
        private Label label48;
        private ColumnHeader columnHeader6;
        private Button btnSaveTrans;
        private ComboBox comboActionCode;
        private Label label49;
        private ColumnHeader columnHeader7;
        private ComboBox comboStatus;
        private Label label52;
        private Label label53;
        private TextBox txtClaimNumber;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ComboBox comboPersonType;
        private TextBox txtLastName;
        private TextBox txtMiddleName;
        private TextBox txtFirstName;
        private TextBox txtCountryCode;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private TextBox txtAddress3;
        private TextBox txtProvince;
        private TextBox txtParentCode;
        private TextBox txtParentRegNum;
        private DateTimePicker dtpBirthday;
        private ComboBox comboGender;
        private TextBox txtPostalCode;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label44;
        private Label label45;
        private Label label46;
        private Button btnSavePerson;
        private ComboBox comboCity;
        private TabPage tpBaseClaim;
        private Label label4;
        private TextBox txtRegistrationNum;
        private TextBox txtInterceptReason;
        private TextBox txtChartNumber;
        private TextBox txtReferralULI;
        private TextBox txtOrigFacility;
        private TextBox txtLocationCode;
        private TextBox txtCalls;
        private TextBox txtHealthNumber;
        private TextBox txtProviderULI;
        private DataGridView HealthServCodesGrid;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private ComboBox comboFunctCenter;
        private ComboBox comboFacilityNum;
        private Label label33;
        private NumericUpDown numClaimedAmount;
        private Label label32;
        private Label label31;
        private Label label29;
        private Label lblHospitalCode;
        private Label label24;
        private Label lblDistrictLoc;
        private Label label18;
        private Label lblServiceLoc;
        private Label label12;
        private Label label11;
        private Label label6;
        private Label label3;
        private Label label1;
        private DateTimePicker dtpAdmissionDate;
        private ComboBox comboServiceLocation;
        private NumericUpDown numEncounter;
        private DateTimePicker dtpServiceStart;
        private TabControl tabControl1;
        private PictureBox Manitoba_Logo;
        private Panel panel1;
        private Label label5;
        private System.Diagnostics.Process process1;
        private Label label7;
        private Label label8;
        private Panel panel2;
        private Panel panel3;
        private Label label9;
        private Panel panel4;
        private Label label10;
        private Label label17;
        private Panel panel5;
        private Panel panel6;
        private CheckBox chkBox_NonResident;
        private NumericUpDown numPatAmount;
        private Label lvlPatAmt;
        private CheckBox chkBoxPreAuth;
        private CheckBox chkBoxWCB;
        private CheckBox chkBoxProvOnCall;
        private ComboBox comboServicePrefix;
        private Label lblServicePrefix;
        private CheckBox chkBoxConfidential;
        private Label lblOptReasonCode;
        private CheckBox chkBox3rdParty;
        private ComboBox combo3rdParty;
        private ComboBox comboOptometricReason;
        private Label lblSpecialCircum;
        private ComboBox comboSpecialCircumstance;
        private ComboBox comboLocationOfServ;
        private Label lblAddRemark;

        /// <summary>
        /// Shortest overload: opens the dialog for a brand-new transaction by chaining with a null
        /// transaction.
        /// </summary>
        public MHSALClaimForm(normeto.libs.NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, normeto.libs.hLinkBatch.ScheduleCode[][] selections)
            : this(admin, batchNumber, saveTrans, selections, null)
        {
        }

        /// <summary>
        /// Passes empty strings for all defaults, so a new transaction made here starts with blank
        /// facility, provider, prefix and source values.
        /// </summary>
        public MHSALClaimForm(normeto.libs.NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, normeto.libs.hLinkBatch.ScheduleCode[][] selections, MHSALTransaction trans)
            : this(admin, batchNumber, saveTrans, selections, trans, "", "", "", "", "", "", "")
        {
        }

        /// <summary>
        /// Copies the defaults from an existing base segment's settings; these are only applied
        /// when trans is null and a new transaction is built.
        /// </summary>
        public MHSALClaimForm(normeto.libs.NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, normeto.libs.hLinkBatch.ScheduleCode[][] selections, MHSALTransaction trans, MhsalBaseSegment settings)
            : this(admin, batchNumber, saveTrans, selections, trans, settings.FacilityNum, 
                  settings.FuncCenter, settings.SkillCode, settings.BusinessArrangement, 
                  settings.ProviderULI, settings.SubmitterPrefix, settings.SourceCode)
        {
        }

        /// <summary>
        /// Designer container; Dispose releases it together with any component registered in it,
        /// such as bindingSource1.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Main constructor. It must call InitializeComponent before touching any control, because
        /// the control fields are null until then.
        /// </summary>
        public MHSALClaimForm(normeto.libs.NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, normeto.libs.hLinkBatch.ScheduleCode[][] selections,
            MHSALTransaction trans, string facility, string functionalCenter, string skillCode, string MasterNum, string providerULI, string submitterPrefix, string sourceCode)
        {
            // Start and end markers go to the TempLog list so the constructor's run can be traced.
            // Dispose uses the same pattern.
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();
            this.admin = admin;
            this.currentTrans = trans;
            this.selections = selections;
            // Provider, health number and registration fields start read-only; only the
            // registration number can be unlocked, by double-clicking it.
            this.txtProviderULI.ReadOnly = true;
            this.txtHealthNumber.ReadOnly = true;
            this.txtRegistrationNum.ReadOnly = true;
            comboFacilityNum.Enabled = false;

            // Double-click unlocks the registration number after confirmation, and losing focus
            // locks it again.
            txtRegistrationNum.DoubleClick += new EventHandler(this.txtVersionCode_DoubleClick);
            txtRegistrationNum.LostFocus += new EventHandler(this.txtVersionCode_LostFocus);
            HealthServCodesGrid.CellDoubleClick += new DataGridViewCellEventHandler(healthCodeGrid_CellDoubleClick);

            comboActionCode.Items.AddRange(normeto.libs.hLinkTransaction.actionTypes);
            comboStatus.Items.AddRange(Enum.GetNames(typeof(normeto.libs.hLinkTransaction.TransStatus)));

            this.saveTrans = saveTrans;

            // A null transaction means a new claim. It gets the next Mhsal transaction number, the
            // Add action and the default facility, provider and source values.
            if(currentTrans == null)
            {
                currentTrans = new MHSALTransaction();
                currentTrans.TransID = admin.getCanadaTransNumber(normeto.libs.NORMETOAdmin.CadType.Mhsal);
                currentTrans.ActionCode = "Add";
                currentTrans.SubmitterPrefix = submitterPrefix;

                currentTrans.BaseSegmentMHSAL.FacilityNum = facility;
                currentTrans.BaseSegmentMHSAL.FuncCenter = functionalCenter;
                currentTrans.BaseSegmentMHSAL.SkillCode = skillCode;
                currentTrans.BaseSegmentMHSAL.ProviderULI = providerULI;
                currentTrans.SourceCode = sourceCode;
            }
            else
            {
                // An existing transaction that can no longer be submitted is shown with its tab
                // contents and action code disabled.
                if (!currentTrans.CanSubmit) disableEditing();
            }
            // Maps status to a combo position by subtracting one. For example, a status whose
            // numeric value is 1 selects index 0, and saveClaim reverses this with + 1.
            comboStatus.SelectedIndex = (int)currentTrans.Status - 1;

            // City items display their Code property, while facility numbers use the default
            // display of each ScheduleCode.
            loadComboBox(comboCity, normeto.libs.hLinkBatch.ScheduleCode.CodeTypes.CityName, "Code"); //City
            loadComboBox(comboFacilityNum, normeto.libs.hLinkBatch.ScheduleCode.CodeTypes.FacilityNumbers); //Facility Number

            //Property Binding for new dropdown boxes
            comboServicePrefix.DataSource = SelectionDefaults.ServicePrefixes;
            // These six combos list the fixed option sets from SelectionDefaults. bindBase later
            // binds their SelectedItem to base segment properties.
            comboServiceLocation.DataSource = SelectionDefaults.ServiceLocations;
            comboLocationOfServ.DataSource = SelectionDefaults.ProvinceLocations;
            combo3rdParty.DataSource = SelectionDefaults.ThirdpartyLiabilities;
            comboOptometricReason.DataSource = SelectionDefaults.OptometricReasonCodes;
            comboSpecialCircumstance.DataSource = SelectionDefaults.SpecialCircumStances;

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Only a managed dispose (disposing == true) releases the designer container;
            // base.Dispose then tears down the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Event Handlers
        /// <summary>
        /// Disables every direct child of each tab page plus the action code combo. Disabling a
        /// panel also makes its nested controls unusable. The status combo, claim number box and
        /// Save button lie outside the tabs and stay enabled.
        /// </summary>
        private void disableEditing()
        {
            comboActionCode.Enabled = false;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                for (int j = 0; j < tabControl1.TabPages[i].Controls.Count; j++)
                {
                    tabControl1.TabPages[i].Controls[j].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Convenience overload that leaves DisplayMember empty, so items show their default string
        /// form.
        /// </summary>
        private void loadComboBox(System.Windows.Forms.ComboBox combo, normeto.libs.hLinkBatch.ScheduleCode.CodeTypes t)
        {
            loadComboBox(combo, t, "");
        }

        /// <summary>
        /// Replaces a combo's items with the schedule codes of one type, then widens the drop-down
        /// to fit.
        /// </summary>
        private void loadComboBox(System.Windows.Forms.ComboBox combo, normeto.libs.hLinkBatch.ScheduleCode.CodeTypes t, string displayMember)
        {
            int tInt = (int)t;

            // If selections is null, too short for this type, or holds no codes of it, the combo
            // keeps whatever items it already had.
            if (selections != null && selections.Length > tInt && selections[tInt].Length > 0)
            {
                combo.Items.Clear();
                combo.ValueMember = "Code";
                combo.DisplayMember = displayMember;
                combo.Items.AddRange(selections[tInt]);
                // Available width runs from the combo's left edge to the form's right edge. For
                // example, a form Width of 838, tab Left of 12 and combo Left of 121 give 705.
                int width = this.Width - tabControl1.Left - combo.Left;
                normeto.libs.NORMETOAdmin.AdjustComboWidthToText(combo, width);
            }
        }

        #endregion

        #region Form Events
        /// <summary>
        /// Runs on the Load event wired in InitializeComponent. By then the constructor has
        /// guaranteed that currentTrans is non-null.
        /// </summary>
        private void MhsalClaim_Load(object sender, EventArgs e)
        {
            currentBase = currentTrans.BaseSegmentMHSAL;
            // A transaction without person segments gets one filled from the patient record before
            // it is added, so element 0 exists from here on.
            if (currentTrans.PersonSegments.Count == 0)
            {
                currentPerson = new normeto.libs.hLinkPersonSegment();
                LoadPatient();
                currentTrans.PersonSegments.Add(currentPerson);
            }
            else
            {
                currentPerson = currentTrans.PersonSegments[0];
            }

            // One BindingSource per edited object. Each CurrentChanged handler keeps the matching
            // current* field pointing at the bound item.
            baseBindingSource = new BindingSource();
            baseBindingSource.DataSource = currentBase;
            baseBindingSource.CurrentChanged += new EventHandler(baseBindingSource_CurrentChanged);
            personBindingSource = new BindingSource();
            personBindingSource.DataSource = currentPerson;
            personBindingSource.CurrentChanged += new EventHandler(personBindingSource_CurrentChanged);
            transBindingSource = new BindingSource();
            // The handler is attached before DataSource is set, so any CurrentChanged raised by
            // that assignment already updates currentTrans.
            transBindingSource.CurrentChanged += new EventHandler(transBindingSource_CurrentChanged);
            transBindingSource.DataSource = currentTrans;

            //set update sources
            bindBase(baseBindingSource);
            bindPerson(personBindingSource);
            bindTransaction(transBindingSource);
        }

        /// <summary>
        /// If the transaction is not stored yet, the user is offered a save. If it is stored, a
        /// fresh claim number is generated from the next Mhsal transaction number and TransID is
        /// reset from it, so ClaimNum must parse as an int.
        /// </summary>
        private void MhsalClaim_Closing(object sender, FormClosingEventArgs e)
        {
            if (!admin.checkCanadaTransExistsByTransID(normeto.libs.NORMETOAdmin.CadType.Mhsal, currentTrans.TransID))
            {
                DialogResult result = MessageBox.Show("Would you like to save this Claim?", "Claim Has Not Been Saved", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    btnSaveTrans_Click(this, e);
                }
            else
            {
                currentTrans.ClaimNum = MhsalBaseSegment.generateClaimNum(admin.getCanadaTransNumber(normeto.libs.NORMETOAdmin.CadType.Mhsal).ToString());;
                currentTrans.TransID = int.Parse(currentTrans.ClaimNum);
            }
        }

        #endregion

        #region Data Binding Events
        /// <summary>
        /// Casts the new Current back to the transaction type. Binding any other object type would
        /// throw here.
        /// </summary>
        private void transBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            currentTrans = (MHSALTransaction)transBindingSource.Current;
        }

        private void personBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            currentPerson = (normeto.libs.hLinkPersonSegment)personBindingSource.Current;
        }

        private void baseBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            currentBase = (MhsalBaseSegment)baseBindingSource.Current;
        }

        private void bindTransaction(BindingSource trans)
        {
            comboActionCode.DataBindings.Add(new Binding("Text", trans, "ActionCode"));
            txtClaimNumber.DataBindings.Add(new Binding("Text", trans, "TransID"));
        }

        /// <summary>
        /// Binds the base segment fields. The admission/originating date is overwritten with today
        /// before binding, so any stored value is replaced each time the form loads.
        /// </summary>
        private void bindBase(BindingSource seg)
        {
            if(seg.DataSource != null) ((MhsalBaseSegment)seg.DataSource).OrigEncounterDate = DateTime.Today;
            txtProviderULI.DataBindings.Add(new Binding("Text", seg, "ProviderULI"));
            txtHealthNumber.DataBindings.Add(new Binding("Text", seg, "RecipientULI"));
            chkBox_NonResident.DataBindings.Add(new Binding("Checked", seg, "IsNonResident"));
            chkBoxPreAuth.DataBindings.Add(new Binding("Checked", seg, "PreAuth"));
            chkBoxProvOnCall.DataBindings.Add(new Binding("Checked", seg, "OnCall"));
            chkBoxWCB.DataBindings.Add(new Binding("Checked", seg, "WorkComp"));
            chkBoxConfidential.DataBindings.Add(new Binding("Checked", seg, "ConfidentialIndicator"));
            txtReferralULI.DataBindings.Add(new Binding("Text", seg, "ReferralULI"));
            txtChartNumber.DataBindings.Add(new Binding("Text", seg, "ChartNumber"));
            // Both amount spinners bind their Text rather than Value, so the property receives or
            // supplies the displayed text.
            numClaimedAmount.DataBindings.Add(new Binding("Text", seg, "ClaimedAmount"));
            numPatAmount.DataBindings.Add(new Binding("Text", seg, "Tot_PatAmt_Billed"));
            numEncounter.DataBindings.Add(new Binding("Value", seg, "EncounterNum"));
            dtpAdmissionDate.DataBindings.Add(new Binding("Value", seg, "OrigEncounterDate"));
            dtpServiceStart.DataBindings.Add(new Binding("Value", seg, "ServiceStartDate"));
            txtRegistrationNum.DataBindings.Add(new Binding("Text", seg, "RegistrationNumber"));
            txtLocationCode.DataBindings.Add(new Binding("Text", seg, "HospitalCode"));
            // The option combos bind SelectedItem, so the stored property must equal one of the
            // SelectionDefaults entries to be shown as selected.
            comboServicePrefix.DataBindings.Add(new Binding("SelectedItem", seg, "ServicePrefix"));
            comboServiceLocation.DataBindings.Add(new Binding("SelectedItem", seg, "ServiceLocation"));
            comboLocationOfServ.DataBindings.Add(new Binding("SelectedItem", seg, "LocationOfService"));
            comboOptometricReason.DataBindings.Add(new Binding("SelectedItem", seg, "OptometricReasonCode"));
            combo3rdParty.DataBindings.Add(new Binding("SelectedItem", seg, "ThirdPartyLiability"));
            comboSpecialCircumstance.DataBindings.Add(new Binding("SelectedItem", seg, "SpecialCircumstance"));
            comboFacilityNum.DataBindings.Add(new Binding("Text", seg, "FacilityNumber"));
            // The grid is bound straight to the segment's HealthServiceCodes. saveClaim later
            // casts the grid source back to DataTable, so that object must be a DataTable.
            HealthServCodesGrid.DataSource = ((MhsalBaseSegment)seg.DataSource).HealthServiceCodes;
        }

        private void bindPerson(BindingSource person)
        {
            comboPersonType.DataBindings.Add(new Binding("Text", person, "PersonType"));
            txtLastName.DataBindings.Add(new Binding("Text", person, "Surname"));
            txtMiddleName.DataBindings.Add(new Binding("Text", person, "MiddleName"));
            txtFirstName.DataBindings.Add(new Binding("Text", person, "FirstName"));
            dtpBirthday.DataBindings.Add(new Binding("Value", person, "Birthdate"));
            comboGender.DataBindings.Add(new Binding("Text", person, "Gender"));
            txtAddress1.DataBindings.Add(new Binding("Text", person, "Address1"));
            txtAddress2.DataBindings.Add(new Binding("Text", person, "Address2"));
            txtAddress3.DataBindings.Add(new Binding("Text", person, "Address3"));
            comboCity.DataBindings.Add(new Binding("Text", person, "City"));
            txtPostalCode.DataBindings.Add(new Binding("Text", person, "PostalCode"));
            txtProvince.DataBindings.Add(new Binding("Text", person, "ProvinceCode"));
            txtCountryCode.DataBindings.Add(new Binding("Text", person, "CountryCode"));
        }

        #endregion

        #region GUI Events
        /// <summary>
        /// update is fixed at 0. An empty list gets the new row appended; otherwise the first row
        /// is replaced with the current transaction's row.
        /// </summary>
        private void btnSaveBase_Click(object sender, EventArgs e)
        {
            int update = 0;
            ListViewItem lvi = getTransLVI(currentTrans);
            if (update >= lvTrans.Items.Count)
                lvTrans.Items.Add(lvi);
            else
                lvTrans.Items[update] = lvi;
        }

        /// <summary>
        /// Builds a row of transaction ID, service start date, action code and creation date. The
        /// fifth value is the list's item count at the time of the call.
        /// </summary>
        private ListViewItem getTransLVI(MHSALTransaction currentTrans)
        {
            return new ListViewItem(new string[] {
                    currentTrans.TransID.ToString(),
                    currentTrans.BaseSegmentMHSAL.ServiceStartDate.ToShortDateString(),
                    currentTrans.ActionCode,
                    currentTrans.CreateDate.ToShortDateString(),
                    lvTrans.Items.Count.ToString()
                    });
        }

        /// <summary>
        /// Copies name, address, birth date and sex from the patient whose ID is the transaction's
        /// Acctid into currentPerson.
        /// </summary>
        private void LoadPatient()
        {
            normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
            int patientId = currentTrans.Acctid;
            normeto.libs.Patient p = admin.getPatient(patientId, out wrapper);
            // When no patient is found, only a message is shown. The person segment stays blank
            // but is still added to the transaction by the Load handler.
            if (p == null)
            {
                System.Windows.Forms.MessageBox.Show("Invoice/Patient not found.");
                return;
            }

            currentPerson.Address1 = p.patient_address1;
            currentPerson.Address2 = p.patient_address2;
            // Birthdate is copied only when the patient has one, so a missing birthday leaves the
            // segment's existing value.
            if (p.birthday.HasValue)
                currentPerson.Birthdate = p.birthday.Value;
            currentPerson.City = p.patient_city;
            currentPerson.FirstName = p.patient_first_name;
            currentPerson.Gender = p.patient_sex.ToString();
            currentPerson.MiddleName = p.patient_middle_name;
            currentPerson.PostalCode = p.patient_zip;
            currentPerson.ProvinceCode = p.patient_state;
            currentPerson.Surname = p.patient_last_name;
        }
        
        /// <summary>
        /// Save sequence: validate, persist, notify the caller, optionally update the patient, then
        /// close with OK. Any failure before the callback stops the sequence and leaves the dialog
        /// open.
        /// </summary>
        public void btnSaveTrans_Click(object sender, EventArgs e)
        {
            if (!currentTrans.verifyFields(false)) return;

            bool rtn = saveClaim();
            if (!rtn)
            {
                System.Windows.Forms.MessageBox.Show("Could not save Claim.");
                return;
            }

            if (saveTrans != null)
                saveTrans(currentTrans, null);

            // After a confirmed registration-number edit, the patient's XML is updated with the
            // text box value under the "ac" key and the patient is saved.
            if (txtVcChanged)
            {
                normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
                normeto.libs.Patient p = admin.getPatient(currentTrans.Acctid, out wrapper);
                p.xml = normeto.libs.CNIcomponent.updateXML(p.xml, "ac", txtRegistrationNum.Text);
                admin.updatePatient(p, p);
            }

            // Setting DialogResult before Close lets a ShowDialog caller see OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Copies into the transaction the values the bindings do not carry, then saves it for the
        /// base segment's location. Returns false only when the admin save reports failure.
        /// </summary>
        public bool saveClaim()
        {
            // A picked facility item overrides the bound text with that ScheduleCode's Code. With
            // no selection (-1), the existing value is kept.
            if(comboFacilityNum.SelectedIndex != -1)
                currentTrans.BaseSegmentMHSAL.FacilityNum = ((normeto.libs.hLinkBatch.ScheduleCode)comboFacilityNum.SelectedItem).Code;
            ((MhsalBaseSegment)baseBindingSource.DataSource).HealthServiceCodes = ((DataTable)HealthServCodesGrid.DataSource);

            // Inverse of the constructor's mapping: combo index 0 becomes status value 1.
            currentTrans.Status = (normeto.libs.hLinkTransaction.TransStatus)(comboStatus.SelectedIndex + 1);
            if (!admin.saveCanadaTrans(normeto.libs.NORMETOAdmin.CadType.Mhsal, currentTrans, currentTrans.BaseSegmentMHSAL.Locid))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A double-click on the disabled chart number or on its label asks for confirmation, then
        /// enables the box. Once enabled, further double-clicks do nothing.
        /// </summary>
        private void txtChartNumber_DoubleClick(object sender, EventArgs e)
        {
            if (!txtChartNumber.Enabled)
            {
                if (System.Windows.Forms.MessageBox.Show("Crystal uses this number to link OHIP claims to invoices.\r\n\r\nAre you sure you would like to edit the chart number?", "Edit Chart Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    txtChartNumber.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Static leave-handler for any text box holding a health number. Empty text is skipped. On
        /// an invalid check digit, Yes returns focus with the text selected and No keeps the value.
        /// </summary>
        public static void checkDigitOnLeave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;

            if (!normeto.libs.hLinkTransaction.isCheckDigitValid(t.Text))
            {
                if (System.Windows.Forms.MessageBox.Show("Personal Health Number invalid.  Would you like to change the number?",
                    "Invalid PHN", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    t.Focus();
                    t.SelectAll();
                }
            }
        }

        /// <summary>
        /// Static handler for a version code. Length is checked first, so "a1b" reports too long.
        /// "a1" reports non-letters, and "ab" is accepted and rewritten as "AB".
        /// </summary>
        public static void checkVersionCode(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;

            if (t.Text.Length > 2)
            {
                MessageBox.Show("The Version Code is too long.");
            }
            else if (!Regex.IsMatch(t.Text, @"^[a-zA-Z]+$"))
            {
                MessageBox.Show("Version Code must only contain letters");
            }
            else
                t.Text = t.Text.ToUpper();
        }

        /// <summary>
        /// Opens a small modal editor for the remark in column 4 of the double-clicked row. Header
        /// clicks (row -1) and rows with an empty first cell are ignored.
        /// </summary>
        public void healthCodeGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DataGridViewRow currentRow = HealthServCodesGrid.Rows[e.RowIndex];

            if (currentRow.Cells[0].Value != null && !string.IsNullOrEmpty(currentRow.Cells[0].Value.ToString()))
            {
                Form addRemarkForm = new Form();
                addRemarkForm.Icon = this.Icon;
                addRemarkForm.Width = 400;
                addRemarkForm.Height = 160;
                addRemarkForm.Text = "Add Remark";
                addRemarkForm.StartPosition = FormStartPosition.CenterParent;
                addRemarkForm.TopMost = true;

                Button btnSave = new Button();
                btnSave.Text = "Save";
                btnSave.Size = new Size(60, 25);
                btnSave.Location = new Point(320, 80);
                btnSave.Click += new EventHandler(btnRemarkSave_Click);
                addRemarkForm.Controls.Add(btnSave);

                TextBox txt_remarkText = new TextBox();
                // The name "txtRemark" is how btnRemarkSave_Click finds this box again through the
                // dialog's Controls collection.
                txt_remarkText.Name = "txtRemark";
                txt_remarkText.Text = Convert.ToString(currentRow.Cells[4].Value);
                txt_remarkText.Size = new Size(300, 80);
                txt_remarkText.Location = new Point(15, 25);
                txt_remarkText.Multiline = true;
                addRemarkForm.Controls.Add(txt_remarkText);

                Label serviceCode = new Label();
                serviceCode.Text = "Code: " + currentRow.Cells[0].Value.ToString();
                serviceCode.AutoSize = true;
                serviceCode.Location = new Point(5, 5);
                addRemarkForm.Controls.Add(serviceCode);
                            
                // ShowDialog blocks until the remark dialog closes, so the grid row stays current
                // while the remark is edited.
                addRemarkForm.ShowDialog();
            }
        }

        /// <summary>
        /// The button's Parent is the remark dialog, so the edited text can be read back by name
        /// and written to column 4 of the grid's current row.
        /// </summary>
        public void btnRemarkSave_Click(object sender, EventArgs e)
        {
            Button senderObj = (Button)sender;
            Form senderForm = (Form)senderObj.Parent;

            HealthServCodesGrid.CurrentRow.Cells[4].Value = senderForm.Controls["txtRemark"].Text;
                        
            senderForm.Close();
        }

        /// <summary>
        /// Double-clicking the facility label temporarily enables the facility combo.
        /// comboFacilityNum_LostFocus disables it again.
        /// </summary>
        private void label24_DoubleClick(object sender, EventArgs e)
        {
            comboFacilityNum.Enabled = true;
        }

        #endregion

        private void bindingSource1_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After a Yes, the registration box becomes editable and the save path also updates the
        /// patient record. A No leaves the box read-only.
        /// </summary>
        private void txtVersionCode_DoubleClick(object sender, EventArgs e)
        {
            DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Are you sure you want to change the Registration Number?\r\r*Please note that this will also update the Patients Insurance Section*", "", System.Windows.Forms.MessageBoxButtons.YesNo);
            if ( dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                txtVcChanged = true;
                txtRegistrationNum.ReadOnly = false;
            }
        }

        private void txtVersionCode_LostFocus(object sender, EventArgs e)
        {
            txtRegistrationNum.ReadOnly = true;
        }

        private void comboFacilityNum_LostFocus(object sender, EventArgs e)
        {
            comboFacilityNum.Enabled = false;
        }

        //Service Location_SelectedIndexChanged()
        private void comboServiceLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The first selection change makes the hospital code label and box visible. Nothing on
            // the form hides them again.
            if (!lblHospitalCode.Visible)
                lblHospitalCode.Visible = txtLocationCode.Visible = true;
        }

        /// <summary>
        /// The liability code combo is shown only while the 3rd-party box is checked. Unchecking
        /// hides it but keeps its selection.
        /// </summary>
        private void chkBox3rdParty_CheckedChanged(object sender, EventArgs e)
        {
            combo3rdParty.Visible = chkBox3rdParty.Checked;
        }

        //Third Party Liability
        private void combo3rdParty_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a non-empty liability code ticks the checkbox, which in turn keeps the
            // combo visible.
            ComboBox combo = (ComboBox)sender;
            if (combo.Text != "") chkBox3rdParty.Checked = true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: creates every control, places them on nested panels inside the single
        /// tab page, and wires the Click, Load, DoubleClick, LostFocus and selection handlers used
        /// above. It must run before any other code touches the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MHSALClaimForm));
            this.txtBatchNum = new System.Windows.Forms.TextBox();
            this.lvTrans = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.btnSaveTrans = new System.Windows.Forms.Button();
            this.comboActionCode = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.comboStatus = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.txtClaimNumber = new System.Windows.Forms.TextBox();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.comboPersonType = new System.Windows.Forms.ComboBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtMiddleName = new System.Windows.Forms.TextBox();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtCountryCode = new System.Windows.Forms.TextBox();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.txtAddress3 = new System.Windows.Forms.TextBox();
            this.txtProvince = new System.Windows.Forms.TextBox();
            this.txtParentCode = new System.Windows.Forms.TextBox();
            this.txtParentRegNum = new System.Windows.Forms.TextBox();
            this.dtpBirthday = new System.Windows.Forms.DateTimePicker();
            this.comboGender = new System.Windows.Forms.ComboBox();
            this.txtPostalCode = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.btnSavePerson = new System.Windows.Forms.Button();
            this.comboCity = new System.Windows.Forms.ComboBox();
            this.tpBaseClaim = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.comboSpecialCircumstance = new System.Windows.Forms.ComboBox();
            this.lblSpecialCircum = new System.Windows.Forms.Label();
            this.combo3rdParty = new System.Windows.Forms.ComboBox();
            this.chkBox3rdParty = new System.Windows.Forms.CheckBox();
            this.chkBoxConfidential = new System.Windows.Forms.CheckBox();
            this.chkBoxWCB = new System.Windows.Forms.CheckBox();
            this.chkBoxProvOnCall = new System.Windows.Forms.CheckBox();
            this.chkBoxPreAuth = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtInterceptReason = new System.Windows.Forms.TextBox();
            this.txtLocationCode = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.lblHospitalCode = new System.Windows.Forms.Label();
            this.lblServiceLoc = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.dtpAdmissionDate = new System.Windows.Forms.DateTimePicker();
            this.comboServiceLocation = new System.Windows.Forms.ComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.comboOptometricReason = new System.Windows.Forms.ComboBox();
            this.lblServicePrefix = new System.Windows.Forms.Label();
            this.lblOptReasonCode = new System.Windows.Forms.Label();
            this.comboServicePrefix = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtReferralULI = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboLocationOfServ = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lblDistrictLoc = new System.Windows.Forms.Label();
            this.comboFacilityNum = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.txtProviderULI = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkBox_NonResident = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtRegistrationNum = new System.Windows.Forms.TextBox();
            this.txtHealthNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOrigFacility = new System.Windows.Forms.TextBox();
            this.comboFunctCenter = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numPatAmount = new System.Windows.Forms.NumericUpDown();
            this.lvlPatAmt = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.HealthServCodesGrid = new System.Windows.Forms.DataGridView();
            this.label11 = new System.Windows.Forms.Label();
            this.dtpServiceStart = new System.Windows.Forms.DateTimePicker();
            this.numEncounter = new System.Windows.Forms.NumericUpDown();
            this.txtChartNumber = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.numClaimedAmount = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCalls = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.Manitoba_Logo = new System.Windows.Forms.PictureBox();
            this.process1 = new System.Diagnostics.Process();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAddRemark = new System.Windows.Forms.Label();
            this.tpBaseClaim.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPatAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HealthServCodesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEncounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClaimedAmount)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Manitoba_Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtBatchNum
            // 
            this.txtBatchNum.Enabled = false;
            this.txtBatchNum.Location = new System.Drawing.Point(33, 32);
            this.txtBatchNum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtBatchNum.MaxLength = 6;
            this.txtBatchNum.Name = "txtBatchNum";
            this.txtBatchNum.Size = new System.Drawing.Size(116, 22);
            this.txtBatchNum.TabIndex = 0;
            // 
            // lvTrans
            // 
            this.lvTrans.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lvTrans.FullRowSelect = true;
            this.lvTrans.GridLines = true;
            this.lvTrans.Location = new System.Drawing.Point(367, 32);
            this.lvTrans.MultiSelect = false;
            this.lvTrans.Name = "lvTrans";
            this.lvTrans.Size = new System.Drawing.Size(406, 95);
            this.lvTrans.TabIndex = 9;
            this.lvTrans.UseCompatibleStateImageBehavior = false;
            this.lvTrans.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "ID #";
            this.columnHeader7.Width = 68;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Date";
            this.columnHeader4.Width = 102;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Type";
            this.columnHeader5.Width = 108;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Created";
            this.columnHeader6.Width = 108;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(30, 12);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(95, 16);
            this.label47.TabIndex = 4;
            this.label47.Text = "Batch Number:";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(417, 12);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(86, 16);
            this.label48.TabIndex = 5;
            this.label48.Text = "Transactions:";
            // 
            // btnSaveTrans
            // 
            this.btnSaveTrans.Location = new System.Drawing.Point(33, 61);
            this.btnSaveTrans.Name = "btnSaveTrans";
            this.btnSaveTrans.Size = new System.Drawing.Size(75, 23);
            this.btnSaveTrans.TabIndex = 2;
            this.btnSaveTrans.Text = "Save";
            this.btnSaveTrans.UseVisualStyleBackColor = true;
            this.btnSaveTrans.Click += new System.EventHandler(this.btnSaveTrans_Click);
            // 
            // comboActionCode
            // 
            this.comboActionCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboActionCode.FormattingEnabled = true;
            this.comboActionCode.Location = new System.Drawing.Point(155, 32);
            this.comboActionCode.Name = "comboActionCode";
            this.comboActionCode.Size = new System.Drawing.Size(121, 24);
            this.comboActionCode.TabIndex = 1;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(152, 12);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(83, 16);
            this.label49.TabIndex = 11;
            this.label49.Text = "Action Code:";
            // 
            // comboStatus
            // 
            this.comboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboStatus.FormattingEnabled = true;
            this.comboStatus.Location = new System.Drawing.Point(282, 32);
            this.comboStatus.Name = "comboStatus";
            this.comboStatus.Size = new System.Drawing.Size(121, 24);
            this.comboStatus.TabIndex = 12;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(283, 12);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(46, 16);
            this.label52.TabIndex = 13;
            this.label52.Text = "Status";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(406, 12);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(94, 16);
            this.label53.TabIndex = 15;
            this.label53.Text = "Claim Number:";
            // 
            // txtClaimNumber
            // 
            this.txtClaimNumber.Location = new System.Drawing.Point(409, 32);
            this.txtClaimNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtClaimNumber.MaxLength = 6;
            this.txtClaimNumber.Name = "txtClaimNumber";
            this.txtClaimNumber.Size = new System.Drawing.Size(116, 22);
            this.txtClaimNumber.TabIndex = 14;
            // 
            // columnHeader1
            // 
            this.columnHeader1.DisplayIndex = 0;
            this.columnHeader1.Text = "Last";
            this.columnHeader1.Width = 103;
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 1;
            this.columnHeader2.Text = "First";
            this.columnHeader2.Width = 92;
            // 
            // columnHeader3
            // 
            this.columnHeader3.DisplayIndex = 2;
            this.columnHeader3.Text = "Type";
            this.columnHeader3.Width = 105;
            // 
            // comboPersonType
            // 
            this.comboPersonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPersonType.FormattingEnabled = true;
            this.comboPersonType.Location = new System.Drawing.Point(12, 29);
            this.comboPersonType.MaxLength = 4;
            this.comboPersonType.Name = "comboPersonType";
            this.comboPersonType.Size = new System.Drawing.Size(121, 21);
            this.comboPersonType.TabIndex = 0;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(12, 91);
            this.txtLastName.MaxLength = 30;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(100, 20);
            this.txtLastName.TabIndex = 3;
            // 
            // txtMiddleName
            // 
            this.txtMiddleName.Location = new System.Drawing.Point(224, 91);
            this.txtMiddleName.MaxLength = 12;
            this.txtMiddleName.Name = "txtMiddleName";
            this.txtMiddleName.Size = new System.Drawing.Size(100, 20);
            this.txtMiddleName.TabIndex = 5;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(118, 91);
            this.txtFirstName.MaxLength = 12;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(100, 20);
            this.txtFirstName.TabIndex = 4;
            // 
            // txtCountryCode
            // 
            this.txtCountryCode.Location = new System.Drawing.Point(246, 301);
            this.txtCountryCode.MaxLength = 4;
            this.txtCountryCode.Name = "txtCountryCode";
            this.txtCountryCode.Size = new System.Drawing.Size(78, 20);
            this.txtCountryCode.TabIndex = 12;
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new System.Drawing.Point(12, 145);
            this.txtAddress1.MaxLength = 25;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(312, 20);
            this.txtAddress1.TabIndex = 6;
            // 
            // txtAddress2
            // 
            this.txtAddress2.Location = new System.Drawing.Point(12, 173);
            this.txtAddress2.MaxLength = 25;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(312, 20);
            this.txtAddress2.TabIndex = 7;
            // 
            // txtAddress3
            // 
            this.txtAddress3.Location = new System.Drawing.Point(12, 201);
            this.txtAddress3.MaxLength = 25;
            this.txtAddress3.Name = "txtAddress3";
            this.txtAddress3.Size = new System.Drawing.Size(312, 20);
            this.txtAddress3.TabIndex = 8;
            // 
            // txtProvince
            // 
            this.txtProvince.Location = new System.Drawing.Point(12, 301);
            this.txtProvince.MaxLength = 2;
            this.txtProvince.Name = "txtProvince";
            this.txtProvince.Size = new System.Drawing.Size(61, 20);
            this.txtProvince.TabIndex = 10;
            // 
            // txtParentCode
            // 
            this.txtParentCode.Location = new System.Drawing.Point(12, 361);
            this.txtParentCode.MaxLength = 9;
            this.txtParentCode.Name = "txtParentCode";
            this.txtParentCode.Size = new System.Drawing.Size(100, 20);
            this.txtParentCode.TabIndex = 13;
            // 
            // txtParentRegNum
            // 
            this.txtParentRegNum.Location = new System.Drawing.Point(118, 361);
            this.txtParentRegNum.MaxLength = 12;
            this.txtParentRegNum.Name = "txtParentRegNum";
            this.txtParentRegNum.Size = new System.Drawing.Size(131, 20);
            this.txtParentRegNum.TabIndex = 14;
            // 
            // dtpBirthday
            // 
            this.dtpBirthday.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBirthday.Location = new System.Drawing.Point(149, 29);
            this.dtpBirthday.Name = "dtpBirthday";
            this.dtpBirthday.Size = new System.Drawing.Size(95, 20);
            this.dtpBirthday.TabIndex = 1;
            // 
            // comboGender
            // 
            this.comboGender.FormattingEnabled = true;
            this.comboGender.Items.AddRange(new object[] {
            "M",
            "F"});
            this.comboGender.Location = new System.Drawing.Point(257, 27);
            this.comboGender.MaxLength = 1;
            this.comboGender.Name = "comboGender";
            this.comboGender.Size = new System.Drawing.Size(67, 21);
            this.comboGender.TabIndex = 2;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(140, 301);
            this.txtPostalCode.MaxLength = 6;
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new System.Drawing.Size(100, 20);
            this.txtPostalCode.TabIndex = 11;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(9, 8);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(84, 16);
            this.label34.TabIndex = 16;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(9, 70);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(64, 16);
            this.label35.TabIndex = 17;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(115, 70);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(38, 16);
            this.label36.TabIndex = 18;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(221, 70);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(50, 16);
            this.label37.TabIndex = 19;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(146, 8);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(70, 16);
            this.label38.TabIndex = 20;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(9, 124);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(60, 16);
            this.label39.TabIndex = 21;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(254, 6);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(54, 16);
            this.label40.TabIndex = 22;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(9, 231);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(35, 16);
            this.label41.TabIndex = 23;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(9, 280);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(96, 16);
            this.label42.TabIndex = 24;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(137, 280);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(79, 16);
            this.label43.TabIndex = 25;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(243, 280);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(57, 16);
            this.label44.TabIndex = 26;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(15, 340);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(73, 16);
            this.label45.TabIndex = 27;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(115, 340);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(134, 16);
            this.label46.TabIndex = 28;
            // 
            // btnSavePerson
            // 
            this.btnSavePerson.Location = new System.Drawing.Point(257, 361);
            this.btnSavePerson.Name = "btnSavePerson";
            this.btnSavePerson.Size = new System.Drawing.Size(96, 23);
            this.btnSavePerson.TabIndex = 15;
            this.btnSavePerson.Text = "Save Person";
            this.btnSavePerson.UseVisualStyleBackColor = true;
            // 
            // comboCity
            // 
            this.comboCity.FormattingEnabled = true;
            this.comboCity.Location = new System.Drawing.Point(12, 252);
            this.comboCity.Name = "comboCity";
            this.comboCity.Size = new System.Drawing.Size(312, 21);
            this.comboCity.TabIndex = 3;
            // 
            // tpBaseClaim
            // 
            this.tpBaseClaim.Controls.Add(this.panel6);
            this.tpBaseClaim.Controls.Add(this.panel5);
            this.tpBaseClaim.Controls.Add(this.panel4);
            this.tpBaseClaim.Controls.Add(this.panel3);
            this.tpBaseClaim.Controls.Add(this.panel2);
            this.tpBaseClaim.Controls.Add(this.txtOrigFacility);
            this.tpBaseClaim.Controls.Add(this.comboFunctCenter);
            this.tpBaseClaim.Controls.Add(this.panel1);
            this.tpBaseClaim.Location = new System.Drawing.Point(4, 25);
            this.tpBaseClaim.Name = "tpBaseClaim";
            this.tpBaseClaim.Padding = new System.Windows.Forms.Padding(3);
            this.tpBaseClaim.Size = new System.Drawing.Size(790, 532);
            this.tpBaseClaim.TabIndex = 0;
            this.tpBaseClaim.Text = "Manitoba Claim";
            this.tpBaseClaim.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel6.Controls.Add(this.comboSpecialCircumstance);
            this.panel6.Controls.Add(this.lblSpecialCircum);
            this.panel6.Controls.Add(this.combo3rdParty);
            this.panel6.Controls.Add(this.chkBox3rdParty);
            this.panel6.Controls.Add(this.chkBoxConfidential);
            this.panel6.Controls.Add(this.chkBoxWCB);
            this.panel6.Controls.Add(this.chkBoxProvOnCall);
            this.panel6.Controls.Add(this.chkBoxPreAuth);
            this.panel6.Controls.Add(this.label17);
            this.panel6.Controls.Add(this.txtInterceptReason);
            this.panel6.Controls.Add(this.txtLocationCode);
            this.panel6.Controls.Add(this.label31);
            this.panel6.Controls.Add(this.lblHospitalCode);
            this.panel6.Controls.Add(this.lblServiceLoc);
            this.panel6.Controls.Add(this.label12);
            this.panel6.Controls.Add(this.dtpAdmissionDate);
            this.panel6.Controls.Add(this.comboServiceLocation);
            this.panel6.Location = new System.Drawing.Point(484, 1);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(305, 350);
            this.panel6.TabIndex = 119;
            // 
            // comboSpecialCircumstance
            // 
            this.comboSpecialCircumstance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSpecialCircumstance.FormattingEnabled = true;
            this.comboSpecialCircumstance.Location = new System.Drawing.Point(154, 269);
            this.comboSpecialCircumstance.Name = "comboSpecialCircumstance";
            this.comboSpecialCircumstance.Size = new System.Drawing.Size(139, 24);
            this.comboSpecialCircumstance.TabIndex = 128;
            // 
            // lblSpecialCircum
            // 
            this.lblSpecialCircum.AutoSize = true;
            this.lblSpecialCircum.Location = new System.Drawing.Point(14, 272);
            this.lblSpecialCircum.Name = "lblSpecialCircum";
            this.lblSpecialCircum.Size = new System.Drawing.Size(139, 16);
            this.lblSpecialCircum.TabIndex = 127;
            this.lblSpecialCircum.Text = "Special Circumstance:";
            // 
            // combo3rdParty
            // 
            this.combo3rdParty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo3rdParty.FormattingEnabled = true;
            this.combo3rdParty.Location = new System.Drawing.Point(148, 236);
            this.combo3rdParty.Name = "combo3rdParty";
            this.combo3rdParty.Size = new System.Drawing.Size(64, 24);
            this.combo3rdParty.TabIndex = 127;
            this.combo3rdParty.Visible = false;
            this.combo3rdParty.SelectedIndexChanged += new System.EventHandler(this.combo3rdParty_SelectedIndexChanged);
            // 
            // chkBox3rdParty
            // 
            this.chkBox3rdParty.AutoSize = true;
            this.chkBox3rdParty.Location = new System.Drawing.Point(21, 238);
            this.chkBox3rdParty.Name = "chkBox3rdParty";
            this.chkBox3rdParty.Size = new System.Drawing.Size(128, 20);
            this.chkBox3rdParty.TabIndex = 126;
            this.chkBox3rdParty.Text = "3rd Party Liability";
            this.chkBox3rdParty.UseVisualStyleBackColor = true;
            this.chkBox3rdParty.CheckedChanged += new System.EventHandler(this.chkBox3rdParty_CheckedChanged);
            // 
            // chkBoxConfidential
            // 
            this.chkBoxConfidential.AutoSize = true;
            this.chkBoxConfidential.Location = new System.Drawing.Point(21, 212);
            this.chkBoxConfidential.Name = "chkBoxConfidential";
            this.chkBoxConfidential.Size = new System.Drawing.Size(94, 20);
            this.chkBoxConfidential.TabIndex = 123;
            this.chkBoxConfidential.Text = "Confidential";
            this.chkBoxConfidential.UseVisualStyleBackColor = true;
            // 
            // chkBoxWCB
            // 
            this.chkBoxWCB.AutoSize = true;
            this.chkBoxWCB.Location = new System.Drawing.Point(132, 212);
            this.chkBoxWCB.Name = "chkBoxWCB";
            this.chkBoxWCB.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkBoxWCB.Size = new System.Drawing.Size(161, 20);
            this.chkBoxWCB.TabIndex = 122;
            this.chkBoxWCB.Text = "Workers Comp. (WCB)";
            this.chkBoxWCB.UseVisualStyleBackColor = true;
            // 
            // chkBoxProvOnCall
            // 
            this.chkBoxProvOnCall.AutoSize = true;
            this.chkBoxProvOnCall.Location = new System.Drawing.Point(132, 186);
            this.chkBoxProvOnCall.Name = "chkBoxProvOnCall";
            this.chkBoxProvOnCall.Size = new System.Drawing.Size(70, 20);
            this.chkBoxProvOnCall.TabIndex = 121;
            this.chkBoxProvOnCall.Text = "On-Call";
            this.chkBoxProvOnCall.UseVisualStyleBackColor = true;
            // 
            // chkBoxPreAuth
            // 
            this.chkBoxPreAuth.AutoSize = true;
            this.chkBoxPreAuth.Location = new System.Drawing.Point(21, 186);
            this.chkBoxPreAuth.Name = "chkBoxPreAuth";
            this.chkBoxPreAuth.Size = new System.Drawing.Size(113, 20);
            this.chkBoxPreAuth.TabIndex = 120;
            this.chkBoxPreAuth.Text = "Pre-Authorized";
            this.chkBoxPreAuth.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(6, 8);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(233, 19);
            this.label17.TabIndex = 118;
            this.label17.Text = "Additional Claim/Hospital Info";
            // 
            // txtInterceptReason
            // 
            this.txtInterceptReason.Location = new System.Drawing.Point(91, 322);
            this.txtInterceptReason.MaxLength = 4;
            this.txtInterceptReason.Name = "txtInterceptReason";
            this.txtInterceptReason.Size = new System.Drawing.Size(207, 22);
            this.txtInterceptReason.TabIndex = 30;
            // 
            // txtLocationCode
            // 
            this.txtLocationCode.Location = new System.Drawing.Point(124, 98);
            this.txtLocationCode.MaxLength = 4;
            this.txtLocationCode.Name = "txtLocationCode";
            this.txtLocationCode.Size = new System.Drawing.Size(100, 22);
            this.txtLocationCode.TabIndex = 13;
            this.txtLocationCode.Visible = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(7, 325);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(74, 16);
            this.label31.TabIndex = 73;
            this.label31.Text = "Error Code:";
            // 
            // lblHospitalCode
            // 
            this.lblHospitalCode.AutoSize = true;
            this.lblHospitalCode.Location = new System.Drawing.Point(25, 102);
            this.lblHospitalCode.Name = "lblHospitalCode";
            this.lblHospitalCode.Size = new System.Drawing.Size(93, 16);
            this.lblHospitalCode.TabIndex = 68;
            this.lblHospitalCode.Text = "Hospital Code:";
            this.lblHospitalCode.Visible = false;
            // 
            // lblServiceLoc
            // 
            this.lblServiceLoc.AutoSize = true;
            this.lblServiceLoc.Location = new System.Drawing.Point(11, 76);
            this.lblServiceLoc.Name = "lblServiceLoc";
            this.lblServiceLoc.Size = new System.Drawing.Size(107, 16);
            this.lblServiceLoc.TabIndex = 55;
            this.lblServiceLoc.Text = "Service Location:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(11, 30);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(133, 33);
            this.label12.TabIndex = 54;
            this.label12.Text = "Hospital Admission/ Originating Encounter";
            // 
            // dtpAdmissionDate
            // 
            this.dtpAdmissionDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpAdmissionDate.Location = new System.Drawing.Point(146, 41);
            this.dtpAdmissionDate.Name = "dtpAdmissionDate";
            this.dtpAdmissionDate.Size = new System.Drawing.Size(91, 22);
            this.dtpAdmissionDate.TabIndex = 18;
            // 
            // comboServiceLocation
            // 
            this.comboServiceLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboServiceLocation.FormattingEnabled = true;
            this.comboServiceLocation.Items.AddRange(new object[] {
            "",
            "OTHR",
            "HOME"});
            this.comboServiceLocation.Location = new System.Drawing.Point(124, 68);
            this.comboServiceLocation.MaxLength = 4;
            this.comboServiceLocation.Name = "comboServiceLocation";
            this.comboServiceLocation.Size = new System.Drawing.Size(121, 24);
            this.comboServiceLocation.TabIndex = 19;
            this.comboServiceLocation.SelectedIndexChanged += new System.EventHandler(this.comboServiceLocation_SelectedIndexChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.comboOptometricReason);
            this.panel5.Controls.Add(this.lblServicePrefix);
            this.panel5.Controls.Add(this.lblOptReasonCode);
            this.panel5.Controls.Add(this.comboServicePrefix);
            this.panel5.Controls.Add(this.label10);
            this.panel5.Controls.Add(this.txtReferralULI);
            this.panel5.Controls.Add(this.label18);
            this.panel5.Location = new System.Drawing.Point(0, 223);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(486, 128);
            this.panel5.TabIndex = 117;
            // 
            // comboOptometricReason
            // 
            this.comboOptometricReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOptometricReason.FormattingEnabled = true;
            this.comboOptometricReason.Location = new System.Drawing.Point(156, 22);
            this.comboOptometricReason.Name = "comboOptometricReason";
            this.comboOptometricReason.Size = new System.Drawing.Size(306, 24);
            this.comboOptometricReason.TabIndex = 126;
            // 
            // lblServicePrefix
            // 
            this.lblServicePrefix.AutoSize = true;
            this.lblServicePrefix.Location = new System.Drawing.Point(8, 57);
            this.lblServicePrefix.Name = "lblServicePrefix";
            this.lblServicePrefix.Size = new System.Drawing.Size(45, 16);
            this.lblServicePrefix.TabIndex = 119;
            this.lblServicePrefix.Text = "Prefix:";
            // 
            // lblOptReasonCode
            // 
            this.lblOptReasonCode.AutoSize = true;
            this.lblOptReasonCode.Location = new System.Drawing.Point(4, 28);
            this.lblOptReasonCode.Name = "lblOptReasonCode";
            this.lblOptReasonCode.Size = new System.Drawing.Size(154, 16);
            this.lblOptReasonCode.TabIndex = 125;
            this.lblOptReasonCode.Text = "Optometic Reason Code:";
            // 
            // comboServicePrefix
            // 
            this.comboServicePrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboServicePrefix.FormattingEnabled = true;
            this.comboServicePrefix.Location = new System.Drawing.Point(59, 54);
            this.comboServicePrefix.Name = "comboServicePrefix";
            this.comboServicePrefix.Size = new System.Drawing.Size(306, 24);
            this.comboServicePrefix.TabIndex = 110;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(2, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 19);
            this.label10.TabIndex = 116;
            this.label10.Text = "Claim Info.";
            // 
            // txtReferralULI
            // 
            this.txtReferralULI.Location = new System.Drawing.Point(161, 90);
            this.txtReferralULI.MaxLength = 10;
            this.txtReferralULI.Name = "txtReferralULI";
            this.txtReferralULI.Size = new System.Drawing.Size(140, 22);
            this.txtReferralULI.TabIndex = 24;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 93);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(147, 16);
            this.label18.TabIndex = 60;
            this.label18.Text = "Referring Provider Code:";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.comboLocationOfServ);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.lblDistrictLoc);
            this.panel4.Controls.Add(this.comboFacilityNum);
            this.panel4.Controls.Add(this.label24);
            this.panel4.Location = new System.Drawing.Point(0, 134);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(487, 91);
            this.panel4.TabIndex = 115;
            // 
            // comboLocationOfServ
            // 
            this.comboLocationOfServ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLocationOfServ.FormattingEnabled = true;
            this.comboLocationOfServ.Location = new System.Drawing.Point(147, 60);
            this.comboLocationOfServ.Name = "comboLocationOfServ";
            this.comboLocationOfServ.Size = new System.Drawing.Size(126, 24);
            this.comboLocationOfServ.TabIndex = 114;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(3, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 19);
            this.label9.TabIndex = 113;
            this.label9.Text = "Facility";
            // 
            // lblDistrictLoc
            // 
            this.lblDistrictLoc.AutoSize = true;
            this.lblDistrictLoc.Location = new System.Drawing.Point(17, 63);
            this.lblDistrictLoc.Name = "lblDistrictLoc";
            this.lblDistrictLoc.Size = new System.Drawing.Size(124, 16);
            this.lblDistrictLoc.TabIndex = 61;
            this.lblDistrictLoc.Text = "Office/District Code:";
            // 
            // comboFacilityNum
            // 
            this.comboFacilityNum.Enabled = false;
            this.comboFacilityNum.FormattingEnabled = true;
            this.comboFacilityNum.Location = new System.Drawing.Point(121, 28);
            this.comboFacilityNum.Name = "comboFacilityNum";
            this.comboFacilityNum.Size = new System.Drawing.Size(121, 24);
            this.comboFacilityNum.TabIndex = 11;
            this.comboFacilityNum.LostFocus += new System.EventHandler(this.comboFacilityNum_LostFocus);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(17, 31);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(103, 16);
            this.label24.TabIndex = 66;
            this.label24.Text = "Facility Number:";
            this.label24.DoubleClick += new System.EventHandler(this.label24_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.txtProviderULI);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(0, 80);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(488, 65);
            this.panel3.TabIndex = 112;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(4, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(74, 19);
            this.label8.TabIndex = 111;
            this.label8.Text = "Provider";
            // 
            // txtProviderULI
            // 
            this.txtProviderULI.Location = new System.Drawing.Point(101, 24);
            this.txtProviderULI.MaxLength = 10;
            this.txtProviderULI.Name = "txtProviderULI";
            this.txtProviderULI.Size = new System.Drawing.Size(127, 22);
            this.txtProviderULI.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 16);
            this.label1.TabIndex = 43;
            this.label1.Text = "Provider Code:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.chkBox_NonResident);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.txtRegistrationNum);
            this.panel2.Controls.Add(this.txtHealthNumber);
            this.panel2.Controls.Add(this.label3);
            this.panel2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(488, 81);
            this.panel2.TabIndex = 110;
            // 
            // chkBox_NonResident
            // 
            this.chkBox_NonResident.AutoSize = true;
            this.chkBox_NonResident.Location = new System.Drawing.Point(365, 3);
            this.chkBox_NonResident.Name = "chkBox_NonResident";
            this.chkBox_NonResident.Size = new System.Drawing.Size(105, 20);
            this.chkBox_NonResident.TabIndex = 17;
            this.chkBox_NonResident.Text = "Non-Resident";
            this.chkBox_NonResident.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(3, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 19);
            this.label7.TabIndex = 109;
            this.label7.Text = "Patient";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(246, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 106;
            this.label4.Text = "Reg. Number:";
            // 
            // txtRegistrationNum
            // 
            this.txtRegistrationNum.Location = new System.Drawing.Point(340, 31);
            this.txtRegistrationNum.Name = "txtRegistrationNum";
            this.txtRegistrationNum.Size = new System.Drawing.Size(125, 22);
            this.txtRegistrationNum.TabIndex = 105;
            // 
            // txtHealthNumber
            // 
            this.txtHealthNumber.Location = new System.Drawing.Point(110, 31);
            this.txtHealthNumber.MaxLength = 10;
            this.txtHealthNumber.Name = "txtHealthNumber";
            this.txtHealthNumber.Size = new System.Drawing.Size(127, 22);
            this.txtHealthNumber.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 16);
            this.label3.TabIndex = 45;
            this.label3.Text = "Health Number:";
            // 
            // txtOrigFacility
            // 
            this.txtOrigFacility.Location = new System.Drawing.Point(0, 0);
            this.txtOrigFacility.Name = "txtOrigFacility";
            this.txtOrigFacility.Size = new System.Drawing.Size(100, 22);
            this.txtOrigFacility.TabIndex = 114;
            // 
            // comboFunctCenter
            // 
            this.comboFunctCenter.Location = new System.Drawing.Point(0, 0);
            this.comboFunctCenter.Name = "comboFunctCenter";
            this.comboFunctCenter.Size = new System.Drawing.Size(121, 24);
            this.comboFunctCenter.TabIndex = 114;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.SlateGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lblAddRemark);
            this.panel1.Controls.Add(this.numPatAmount);
            this.panel1.Controls.Add(this.lvlPatAmt);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.HealthServCodesGrid);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.dtpServiceStart);
            this.panel1.Controls.Add(this.numEncounter);
            this.panel1.Controls.Add(this.txtChartNumber);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.numClaimedAmount);
            this.panel1.Controls.Add(this.label33);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.txtCalls);
            this.panel1.Controls.Add(this.label29);
            this.panel1.Location = new System.Drawing.Point(0, 351);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 179);
            this.panel1.TabIndex = 108;
            // 
            // numPatAmount
            // 
            this.numPatAmount.DecimalPlaces = 2;
            this.numPatAmount.Location = new System.Drawing.Point(684, 77);
            this.numPatAmount.Name = "numPatAmount";
            this.numPatAmount.Size = new System.Drawing.Size(75, 22);
            this.numPatAmount.TabIndex = 109;
            // 
            // lvlPatAmt
            // 
            this.lvlPatAmt.AutoSize = true;
            this.lvlPatAmt.Location = new System.Drawing.Point(576, 80);
            this.lvlPatAmt.Name = "lvlPatAmt";
            this.lvlPatAmt.Size = new System.Drawing.Size(101, 16);
            this.lvlPatAmt.TabIndex = 108;
            this.lvlPatAmt.Text = "Patient Amount:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(5, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 19);
            this.label5.TabIndex = 107;
            this.label5.Text = "Invoice";
            // 
            // HealthServCodesGrid
            // 
            this.HealthServCodesGrid.BackgroundColor = System.Drawing.SystemColors.ActiveBorder;
            this.HealthServCodesGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Sunken;
            this.HealthServCodesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.HealthServCodesGrid.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.HealthServCodesGrid.GridColor = System.Drawing.SystemColors.ActiveBorder;
            this.HealthServCodesGrid.Location = new System.Drawing.Point(8, 25);
            this.HealthServCodesGrid.Name = "HealthServCodesGrid";
            this.HealthServCodesGrid.RowHeadersVisible = false;
            this.HealthServCodesGrid.Size = new System.Drawing.Size(393, 118);
            this.HealthServCodesGrid.TabIndex = 104;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(576, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(85, 16);
            this.label11.TabIndex = 53;
            this.label11.Text = "Service Date:";
            // 
            // dtpServiceStart
            // 
            this.dtpServiceStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpServiceStart.Location = new System.Drawing.Point(667, 5);
            this.dtpServiceStart.Name = "dtpServiceStart";
            this.dtpServiceStart.Size = new System.Drawing.Size(92, 22);
            this.dtpServiceStart.TabIndex = 9;
            // 
            // numEncounter
            // 
            this.numEncounter.Location = new System.Drawing.Point(714, 29);
            this.numEncounter.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numEncounter.Name = "numEncounter";
            this.numEncounter.Size = new System.Drawing.Size(45, 22);
            this.numEncounter.TabIndex = 10;
            // 
            // txtChartNumber
            // 
            this.txtChartNumber.Enabled = false;
            this.txtChartNumber.Location = new System.Drawing.Point(470, 105);
            this.txtChartNumber.MaxLength = 14;
            this.txtChartNumber.Name = "txtChartNumber";
            this.txtChartNumber.Size = new System.Drawing.Size(100, 22);
            this.txtChartNumber.TabIndex = 28;
            this.txtChartNumber.DoubleClick += new System.EventHandler(this.txtChartNumber_DoubleClick);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(613, 31);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(102, 16);
            this.label32.TabIndex = 74;
            this.label32.Text = "Encounter Num:";
            // 
            // numClaimedAmount
            // 
            this.numClaimedAmount.DecimalPlaces = 2;
            this.numClaimedAmount.Location = new System.Drawing.Point(684, 103);
            this.numClaimedAmount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numClaimedAmount.Name = "numClaimedAmount";
            this.numClaimedAmount.Size = new System.Drawing.Size(75, 22);
            this.numClaimedAmount.TabIndex = 26;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(576, 107);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(107, 16);
            this.label33.TabIndex = 76;
            this.label33.Text = "Claimed Amount:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(671, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 16);
            this.label6.TabIndex = 48;
            this.label6.Text = "Calls:";
            // 
            // txtCalls
            // 
            this.txtCalls.Location = new System.Drawing.Point(714, 53);
            this.txtCalls.MaxLength = 3;
            this.txtCalls.Name = "txtCalls";
            this.txtCalls.Size = new System.Drawing.Size(45, 22);
            this.txtCalls.TabIndex = 5;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(403, 107);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 16);
            this.label29.TabIndex = 71;
            this.label29.Text = "Invoice ID:";
            this.label29.DoubleClick += new System.EventHandler(this.txtChartNumber_DoubleClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpBaseClaim);
            this.tabControl1.Location = new System.Drawing.Point(12, 121);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(798, 561);
            this.tabControl1.TabIndex = 3;
            // 
            // Manitoba_Logo
            // 
            this.Manitoba_Logo.Image = ((System.Drawing.Image)(resources.GetObject("Manitoba_Logo.Image")));
            this.Manitoba_Logo.Location = new System.Drawing.Point(531, 12);
            this.Manitoba_Logo.Name = "Manitoba_Logo";
            this.Manitoba_Logo.Size = new System.Drawing.Size(272, 108);
            this.Manitoba_Logo.TabIndex = 16;
            this.Manitoba_Logo.TabStop = false;
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(normeto.libs.Canadian_Claim_Integrations.Manitoba.MhsalBatch);
            this.bindingSource1.CurrentChanged += new System.EventHandler(this.bindingSource1_CurrentChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Service_Code";
            this.dataGridViewTextBoxColumn1.HeaderText = "Service Code";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 75;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Diag_Code";
            this.dataGridViewTextBoxColumn2.HeaderText = "Diagnosis Code";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 75;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Fee_Mods";
            this.dataGridViewTextBoxColumn3.HeaderText = "Fee Mods";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 75;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Charge_Amt";
            this.dataGridViewTextBoxColumn4.HeaderText = "Charge Amount";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 75;
            // 
            // lblAddRemark
            // 
            this.lblAddRemark.AutoSize = true;
            this.lblAddRemark.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddRemark.ForeColor = System.Drawing.Color.Navy;
            this.lblAddRemark.Location = new System.Drawing.Point(11, 146);
            this.lblAddRemark.Name = "lblAddRemark";
            this.lblAddRemark.Size = new System.Drawing.Size(309, 14);
            this.lblAddRemark.TabIndex = 110;
            this.lblAddRemark.Text = "* Double Click a Service Code in order to add a Remark.";
            // 
            // MHSALClaimForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 741);
            this.Controls.Add(this.Manitoba_Logo);
            this.Controls.Add(this.label53);
            this.Controls.Add(this.txtClaimNumber);
            this.Controls.Add(this.label52);
            this.Controls.Add(this.comboStatus);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.comboActionCode);
            this.Controls.Add(this.btnSaveTrans);
            this.Controls.Add(this.label47);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.txtBatchNum);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MHSALClaimForm";
            this.Text = "MHSAL Claim Transaction";
            this.Load += new System.EventHandler(this.MhsalClaim_Load);
            this.tpBaseClaim.ResumeLayout(false);
            this.tpBaseClaim.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPatAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HealthServCodesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEncounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClaimedAmount)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Manitoba_Logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
