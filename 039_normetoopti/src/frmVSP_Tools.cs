/*
 * Declares the state of a Windows Forms window that also implements NORMETO.VSP.Interface.IForm.
 * The state covers the person being worked on, their insurance, eligibility and authorizations,
 * the controls that show and collect member, eligibility, authorization and claim details, and an
 * event that hands out an updated Patient. Data for the current person lives in private fields
 * such as patient, memberID, authNum, authorizations and mostRecentEligibilityID. The public
 * chosen* fields hold the VSP objects picked on the form and can be read from outside the class.
 * All of it is instance state, so every member of the class reads and writes the same values for
 * one open form.
 */
using System.Data;
using System.Windows.Forms;


using normeto.libs;
using System.Collections.Generic;



using NORMETO.VSP;



namespace normeto.opti
{
    public partial class frmVSP_Tools : System.Windows.Forms.Form, NORMETO.VSP.Interface.IForm
    {
        #region Variables and Properties

        //  Flag for debug run
        public bool runForm;

        /// <summary>
        /// The Patient the form works on. It has the same type as primaryMember and as the argument
        /// that patientUpdated handlers receive, so any Patient held here can be passed straight to
        /// that event.
        /// </summary>
        private Patient patient;
        /// <summary>
        /// Audit-log helper of type AuditLog_RecordAction.AddWrapper, held per form instance next
        /// to the patient field it is named after. Its declaration gives it no value, so it keeps
        /// the type's default until it is assigned.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPatient;

        /// <summary>
        /// An int field starts at 0, so reading this before it is set gives index 0. In a
        /// zero-based list that is the first entry and not a "none chosen" marker, so do not read 0
        /// as "no insurance picked" without another check.
        /// </summary>
        private int insuranceIndex;
        /// <summary>
        /// memberID and authNum are plain strings kept apart from the txtMemberID and txtAuthNum
        /// text boxes. Typing in a box does not change its field, so the two can differ until one
        /// is copied into the other. Both fields start null rather than empty, so a test for an
        /// empty string alone lets an unset value through.
        /// </summary>
        private string memberID;
        private string authNum;
        /// <summary>
        /// The list is declared but not created here, so it is null until assigned, and calling Add
        /// or reading Count before then throws NullReferenceException. It holds AuthorizeMember
        /// entries, a different type from the VSP_ServiceRequest array in
        /// chosenPatientServiceRequests.
        /// </summary>
        private List<AuthorizeMember> authorizations;
        /// <summary>
        /// Starts at 0, which is also the default of an int field. acctid uses the same starting
        /// value to mean that nothing has been chosen yet.
        /// </summary>
        private int mostRecentEligibilityID = 0;
        /// <summary>
        /// Text form of the patient's relation, held apart from the comboClaimPatientRelation and
        /// cdRelationAuth combo boxes. Changing either combo leaves this string as it was until
        /// code copies the selection across.
        /// </summary>
        private string patientRelation;

        //  For reporting
        private DataTable patientReports;

        /// <summary>
        /// The invoice ID for the current member we are working on's authorization.
        /// default is 0, if it is zero that means a patient has not been chosen
        /// </summary>
        private int acctid = 0;
        /// <summary>
        /// This data set keeps track of what patient benefits are currently being viewed by the data grids
        /// </summary>
        private DataSet benefitsSet;

        /// <summary>
        /// Kept as a field so every member of the form reaches the same NORMETOAdmin object without
        /// passing it as an argument.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// Held as a string, so leading zeros and any formatting in the identifier are stored
        /// exactly as given and not turned into a number.
        /// </summary>
        private string officePhoneID;
        /// <summary>
        /// An Insurance object, separate from the public chosenInsurance, which is a VSP_Member.
        /// The two types differ, so neither field can be assigned from the other without
        /// conversion.
        /// </summary>
        private Insurance vspInsurance;
        /// <summary>
        /// Private flag that is separate from the public runForm flag above. Setting one leaves the
        /// other unchanged, and both start false as bool fields do.
        /// </summary>
        private bool debug;

        #region IForm
        /// <summary>
        /// If there is a primary member (because the patient was an eligible dependent)
        /// </summary>
        private Patient primaryMember;
        /// <summary>
        /// The insurance that was chosen on the VSP form
        /// </summary>
        public VSP_Member chosenInsurance;
        /// <summary>
        /// The person that was chosen in the VSP form.
        /// This person can be a member or a dependent
        /// </summary>
        public VSP_Membership chosenPatient;
        /// <summary>
        /// The benefits that were chosen on the VSP form
        /// </summary>
        public VSP_Eligibility chosenBenefits;
        /// <summary>
        /// The authorizations that were chosen on the VSP form
        /// </summary>
        public VSP_ServiceRequest[] chosenPatientServiceRequests;
        #endregion


        #region WinForm Variables
        /// <summary>
        /// Main tab strip. The five TabPage fields that follow are named for member info,
        /// eligibility, authorization, claim order and status.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabMemberInfo;
        private System.Windows.Forms.TabPage tabEligibility;
        private System.Windows.Forms.TabPage tabGetAuth;
        private System.Windows.Forms.TabPage tabClaimOrder;
        private System.Windows.Forms.TabPage tabStatus;

        /// <summary>
        /// Uses the older DataGrid control, unlike the DataGridView fields further down. The two
        /// have different column and binding APIs, so code written for one does not work on the
        /// other.
        /// </summary>
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// A DateTimePicker always holds some date, starting at the moment it was created, so an
        /// untouched picker yields that date and never an empty value.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpMemberDOB;
        /// <summary>
        /// Member search inputs: authorization number, first and last name and member ID, each a
        /// text box whose Text is a string and is empty when nothing has been typed.
        /// </summary>
        private System.Windows.Forms.TextBox txtAuthNum;
        private System.Windows.Forms.Label lblAuthNum;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtMemberID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnShowMemberInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnEligibility;
        /// <summary>
        /// Second legacy DataGrid. Like dataGrid1, it is not a DataGridView, so DataGridView row
        /// and cell members do not apply to it.
        /// </summary>
        private System.Windows.Forms.DataGrid grvMember;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnAuth;
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// Inputs for a new authorization request: a split-service option, a back-date picker with
        /// its check box, and the patient and member name, ID, birth date and address fields below.
        /// </summary>
        private System.Windows.Forms.GroupBox grbGetAuthorization;
        private System.Windows.Forms.CheckBox checkSplitService;
        private System.Windows.Forms.DateTimePicker dateBackDate;
        /// <summary>
        /// The back-date picker always holds a date, so reading it alone cannot show whether
        /// back-dating was wanted. Only the state of this check box carries that.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBackDated;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dtpAuthPatientDOB;
        private System.Windows.Forms.Label lblBenifitName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblPatientDOB;
        private System.Windows.Forms.TextBox txtAuthPatientName;
        private System.Windows.Forms.Label lblPatientId;
        private System.Windows.Forms.TextBox txtMemberZip;
        private System.Windows.Forms.Label lblZip;
        private System.Windows.Forms.TextBox txtMemberState;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TextBox txtMemberCity;
        private System.Windows.Forms.Label lblMemberCity;
        private System.Windows.Forms.TextBox txtMemberAddress;
        private System.Windows.Forms.Label lblMemberAddress;
        private System.Windows.Forms.TextBox txtAuthMemberName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtAuthMemberID;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Request-type radio buttons, together with rbDeleteAuth and rbGetExistingAuth further
        /// down. WinForms makes radio buttons exclusive only among buttons in the same parent
        /// container, so their placement decides whether more than one can be checked at once.
        /// </summary>
        private System.Windows.Forms.GroupBox grbRequestType;
        private System.Windows.Forms.RadioButton rbGetAuthorization;
        /// <summary>
        /// Nested tab strip. Its pages are named for patient, diagnosis, prescription, frame and
        /// contacts, additional details, and lens (tabLens, declared later).
        /// </summary>
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPatient;
        private System.Windows.Forms.TabPage tabDiagnosis;
        private System.Windows.Forms.TabPage tabPrescription;
        private System.Windows.Forms.TabPage tabFrameContacts;
        private System.Windows.Forms.TabPage tabAdditional;
        private System.Windows.Forms.Label lblClaimPatientName;
        private System.Windows.Forms.DateTimePicker dtpClaimPatientDOB;
        private System.Windows.Forms.TextBox txtClaimPatientAddress2;
        private System.Windows.Forms.TextBox txtClaimPatientAddress1;
        private System.Windows.Forms.Label lblClaimPatientDOB;
        private System.Windows.Forms.Label lblClaimPatientZip;
        private System.Windows.Forms.TextBox txtClaimPatientState;
        private System.Windows.Forms.Label lblClaimPatientState;
        private System.Windows.Forms.TextBox txtClaimPatientCity;
        private System.Windows.Forms.Label lblClaimPatientCity;
        private System.Windows.Forms.Label lblClaimPatientAddress;
        /// <summary>
        /// The female and male radio buttons are exclusive only if they share a parent, such as one
        /// of the panels declared next to them. With neither checked, both Checked values are
        /// false, so the sex can be left unset.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoClaimPatientFemale;
        private System.Windows.Forms.RadioButton rdoClaimPatientMale;
        private System.Windows.Forms.Label lblClaimPatientSex;
        private System.Windows.Forms.TextBox txtClaimPatientZip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblPatientRelation;
        private System.Windows.Forms.Label lblClaimPatientStatus;
        /// <summary>
        /// While nothing is picked, a ComboBox reports SelectedIndex -1 and SelectedItem null, so
        /// code reading the relation, marital status or status combo before a choice must handle
        /// both.
        /// </summary>
        private System.Windows.Forms.ComboBox comboClaimPatientRelation;
        private System.Windows.Forms.ComboBox comboClaimPatientMaritalStatus;
        private System.Windows.Forms.ComboBox comboClaimPatientVSPStatus;
        private System.Windows.Forms.Label lblClaimPatientVSPStatus;
        /// <summary>
        /// Going by the names, the insured-side controls mirror the patient-side ones: two address
        /// lines, city, state, zip, phone and a male/female pair. No date-of-birth picker is
        /// declared for the insured.
        /// </summary>
        private System.Windows.Forms.GroupBox groupInsured;
        private System.Windows.Forms.GroupBox groupPatient;
        private System.Windows.Forms.TextBox txtClaimPatientPhone;
        private System.Windows.Forms.Label lblClaimPatientPhone;
        private System.Windows.Forms.TextBox txtClaimInsuredPhone;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdoClaimInsuredMale;
        private System.Windows.Forms.RadioButton rdoClaimInsuredFemale;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtClaimInsuredZip;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtClaimInsuredState;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtClaimInsuredCity;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtClaimInsuredAddress2;
        private System.Windows.Forms.TextBox txtClaimInsuredAddress1;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Insured plan, employer and policy group are free text, so their contents are passed on
        /// exactly as typed.
        /// </summary>
        private System.Windows.Forms.TextBox txtClaimInsuredPlan;
        private System.Windows.Forms.TextBox txtClaimInsuredEmployer;
        private System.Windows.Forms.TextBox txtClaimInsuredPolicyGroup;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Yes/no pair for another benefit plan. If neither is checked, both read false, which
        /// differs from an explicit "No".
        /// </summary>
        private System.Windows.Forms.RadioButton rdoAnotherBenefitPlanYes;
        private System.Windows.Forms.RadioButton rdoAnotherBenefitPlanNo;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtSecondaryAuth;
        /// <summary>
        /// Exam options: dilation and refraction check boxes, an exam type combo and a
        /// date-of-service picker, which, like every DateTimePicker, always holds a date.
        /// </summary>
        private System.Windows.Forms.CheckBox checkDilation;
        private System.Windows.Forms.CheckBox checkRefraction;
        private System.Windows.Forms.ComboBox comboExamType;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.DateTimePicker dtpDateOfService;
        /// <summary>
        /// Four diagnosis combos, primary through quaternary. This is the same count as the four
        /// diagnosis-code text boxes on each service row.
        /// </summary>
        private System.Windows.Forms.ComboBox comboSecondaryDiag;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox comboTertiaryDiag;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox comboQuaternaryDiag;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox comboPrimaryDiag;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox groupProServ;
        private System.Windows.Forms.Label labelProc1;
        private System.Windows.Forms.GroupBox groupDiagnosis;
        /// <summary>
        /// Start of five service rows. By their names, each row n from 1 to 5 has a from-date and
        /// to-date picker, a POS combo, a procedure combo, charges, units, a modifier, four
        /// diagnosis-code boxes and EPSDT and EMG check boxes. In txtDiagCodeK_n the first number
        /// is the diagnosis slot and the second is the row, so txtDiagCode3_2 is slot 3 on row 2.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpServiceToDate1;
        private System.Windows.Forms.DateTimePicker dtpServiceFromDate1;
        private System.Windows.Forms.ComboBox comboPOS1;
        private System.Windows.Forms.ComboBox comboProcedure1;
        /// <summary>
        /// Charges and units are text boxes, so their values arrive as strings. Empty or
        /// non-numeric text has to be handled when parsing before any sum can be made.
        /// </summary>
        private System.Windows.Forms.TextBox txtCharges1;
        private System.Windows.Forms.TextBox txtDiagCode2_1;
        private System.Windows.Forms.TextBox txtDiagCode3_1;
        private System.Windows.Forms.TextBox txtDiagCode4_1;
        private System.Windows.Forms.TextBox txtDiagCode1_1;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        /// <summary>
        /// Per-row flags as check boxes. Each one is simply true or false, with no "not answered"
        /// state unless ThreeState is turned on.
        /// </summary>
        private System.Windows.Forms.CheckBox checkEPSDT1;
        private System.Windows.Forms.CheckBox checkEMG1;
        private System.Windows.Forms.TextBox txtUnits1;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label labelDollar5;
        private System.Windows.Forms.CheckBox checkEPSDT5;
        private System.Windows.Forms.CheckBox checkEMG5;
        private System.Windows.Forms.TextBox txtUnits5;
        private System.Windows.Forms.TextBox txtCharges5;
        private System.Windows.Forms.TextBox txtDiagCode2_5;
        private System.Windows.Forms.TextBox txtDiagCode3_5;
        private System.Windows.Forms.TextBox txtDiagCode4_5;
        private System.Windows.Forms.TextBox txtDiagCode1_5;
        private System.Windows.Forms.ComboBox comboProcedure5;
        private System.Windows.Forms.ComboBox comboPOS5;
        private System.Windows.Forms.DateTimePicker dtpServiceToDate5;
        private System.Windows.Forms.DateTimePicker dtpServiceFromDate5;
        private System.Windows.Forms.Label labelProc5;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.CheckBox checkEPSDT4;
        private System.Windows.Forms.CheckBox checkEMG4;
        private System.Windows.Forms.TextBox txtUnits4;
        private System.Windows.Forms.TextBox txtCharges4;
        private System.Windows.Forms.TextBox txtDiagCode2_4;
        private System.Windows.Forms.TextBox txtDiagCode3_4;
        private System.Windows.Forms.TextBox txtDiagCode4_4;
        private System.Windows.Forms.TextBox txtDiagCode1_4;
        private System.Windows.Forms.ComboBox comboProcedure4;
        private System.Windows.Forms.ComboBox comboPOS4;
        private System.Windows.Forms.DateTimePicker dtpServiceToDate4;
        private System.Windows.Forms.DateTimePicker dtpServiceFromDate4;
        private System.Windows.Forms.Label labelProc4;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.CheckBox checkEPSDT3;
        private System.Windows.Forms.CheckBox checkEMG3;
        private System.Windows.Forms.TextBox txtUnits3;
        private System.Windows.Forms.TextBox txtCharges3;
        private System.Windows.Forms.TextBox txtDiagCode2_3;
        private System.Windows.Forms.TextBox txtDiagCode3_3;
        private System.Windows.Forms.TextBox txtDiagCode4_3;
        private System.Windows.Forms.TextBox txtDiagCode1_3;
        private System.Windows.Forms.ComboBox comboProcedure3;
        private System.Windows.Forms.ComboBox comboPOS3;
        private System.Windows.Forms.DateTimePicker dtpServiceToDate3;
        private System.Windows.Forms.DateTimePicker dtpServiceFromDate3;
        private System.Windows.Forms.Label labelProc3;
        private System.Windows.Forms.Label labelDollar2;
        private System.Windows.Forms.CheckBox checkEPSDT2;
        private System.Windows.Forms.CheckBox checkEMG2;
        private System.Windows.Forms.TextBox txtUnits2;
        private System.Windows.Forms.TextBox txtCharges2;
        private System.Windows.Forms.TextBox txtDiagCode2_2;
        private System.Windows.Forms.TextBox txtDiagCode3_2;
        private System.Windows.Forms.TextBox txtDiagCode4_2;
        private System.Windows.Forms.TextBox txtDiagCode1_2;
        private System.Windows.Forms.ComboBox comboProcedure2;
        private System.Windows.Forms.ComboBox comboPOS2;
        private System.Windows.Forms.DateTimePicker dtpServiceToDate2;
        private System.Windows.Forms.DateTimePicker dtpServiceFromDate2;
        private System.Windows.Forms.Label labelProc2;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label labelDollar1;
        /// <summary>
        /// Frame details: manufacturer, shape, type and source combos plus free-text color, name
        /// and collection.
        /// </summary>
        private System.Windows.Forms.ComboBox comboFrameManu;
        private System.Windows.Forms.ComboBox comboBox17;
        private System.Windows.Forms.Label label57;
        /// <summary>
        /// Frame measurements (eye size, DBL, temple, A, B and ED) are plain text boxes, so no
        /// numeric format or range is enforced by the control.
        /// </summary>
        private System.Windows.Forms.TextBox txtFrameColor;
        private System.Windows.Forms.TextBox txtFrameName;
        private System.Windows.Forms.TextBox txtFrameCollection;
        private System.Windows.Forms.TextBox txtEDMeas;
        private System.Windows.Forms.TextBox txtBMeas;
        private System.Windows.Forms.TextBox txtAMeas;
        private System.Windows.Forms.TextBox txtTemple;
        private System.Windows.Forms.TextBox txtDbl;
        private System.Windows.Forms.TextBox txtEyeSize;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label214;
        /// <summary>
        /// Monocular PD for each eye and binocular distant and near PD are separate text boxes, so
        /// nothing ties the monocular values to the binocular ones.
        /// </summary>
        private System.Windows.Forms.TextBox txtPdMonoLeft;
        private System.Windows.Forms.Label label213;
        private System.Windows.Forms.TextBox txtPdMonoRight;
        private System.Windows.Forms.Label label217;
        private System.Windows.Forms.Label label218;
        private System.Windows.Forms.Label label219;
        private System.Windows.Forms.Label label220;
        private System.Windows.Forms.Label label221;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label74;
        /// <summary>
        /// Prescription fields, seven text boxes per eye: sphere, cylinder, axis, add, horizontal
        /// prism, vertical prism and segment height. Being text, they accept any characters, so
        /// signs, decimals and axis ranges have to be checked wherever they are read.
        /// </summary>
        private System.Windows.Forms.TextBox txtLeftVertPrism;
        private System.Windows.Forms.TextBox txtLeftCylinder;
        private System.Windows.Forms.TextBox txtRightAdd;
        private System.Windows.Forms.TextBox txtLeftHorizPrism;
        private System.Windows.Forms.TextBox txtPdBinDistant;
        private System.Windows.Forms.TextBox txtLeftSphere;
        private System.Windows.Forms.TextBox txtLeftAxis;
        private System.Windows.Forms.TextBox txtRightSegHeight;
        private System.Windows.Forms.TextBox txtPdBinNear;
        private System.Windows.Forms.TextBox txtRightSphere;
        private System.Windows.Forms.TextBox txtLeftSegHeight;
        private System.Windows.Forms.TextBox txtRightHorizPrism;
        private System.Windows.Forms.TextBox txtRightAxis;
        private System.Windows.Forms.TextBox txtRightVertPrism;
        private System.Windows.Forms.TextBox txtRightCylinder;
        private System.Windows.Forms.TextBox txtLeftAdd;
        private System.Windows.Forms.Label label216;
        private System.Windows.Forms.Label label215;
        /// <summary>
        /// Delete-authorization and get-existing-authorization choices that sit alongside
        /// rbGetAuthorization. The same-parent rule for radio buttons decides whether they exclude
        /// one another.
        /// </summary>
        private System.Windows.Forms.RadioButton rbDeleteAuth;
        private System.Windows.Forms.RadioButton rbGetExistingAuth;
        private System.Windows.Forms.GroupBox grbRemoveAuth;
        private System.Windows.Forms.Label label75;
        /// <summary>
        /// Authorization ID typed as text, so any leading zeros are kept exactly as entered.
        /// </summary>
        private System.Windows.Forms.TextBox txtAuthorizationId;
        private System.Windows.Forms.Label lblAuthrizationId;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label lblPatientNameValue;
        private System.Windows.Forms.CheckBox checkExam;
        private System.Windows.Forms.CheckBox checkFrame;
        private System.Windows.Forms.GroupBox groupFrame;
        /// <summary>
        /// Calculate-order and submit-claim buttons. Declaring a button attaches no Click handler,
        /// so each does nothing until one is wired up.
        /// </summary>
        private System.Windows.Forms.Button btnCalcOrder;
        private System.Windows.Forms.Button btnSubmitClaim;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.GroupBox groupContacts;
        private System.Windows.Forms.CheckBox checkContacts;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ComboBox comboContactType;
        private System.Windows.Forms.Label label78;
        /// <summary>
        /// Elective versus covered contacts. If neither button is checked, neither choice holds,
        /// and the elective reason combo then has no selected item unless one is picked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbElectiveContacts;
        private System.Windows.Forms.RadioButton rbCoveredContacts;
        private System.Windows.Forms.Label labelElectiveReason;
        private System.Windows.Forms.ComboBox comboElectiveReason;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.ComboBox comboSupplyProgram;
        private System.Windows.Forms.TextBox txtPriorAuth;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.ComboBox comboContactService;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.ComboBox comboFrameShape;
        private System.Windows.Forms.ComboBox comboFrameType;
        private System.Windows.Forms.ComboBox comboFrameSource;
        private System.Windows.Forms.ComboBox comboExamCPT;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label84;
        /// <summary>
        /// Four radio buttons named for other, auto, employment and none. They exclude one another
        /// only if they share a parent.
        /// </summary>
        private System.Windows.Forms.RadioButton radioRelatedOther;
        private System.Windows.Forms.RadioButton radioRelatedAuto;
        private System.Windows.Forms.RadioButton radioRelatedEmpl;
        private System.Windows.Forms.RadioButton radioRelatedNone;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox txtRepairReason;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.CheckBox checkRepair;
        private System.Windows.Forms.Label label86;
        /// <summary>
        /// The current and similar illness date pickers always hold a date. checkSimilar and
        /// checkRelatedIllness are the only fields that show whether those dates apply.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateCurrent;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.DateTimePicker dateSimilar;
        private System.Windows.Forms.GroupBox groupUnableToWork;
        /// <summary>
        /// Unable-to-work period: a check box with from and to pickers. Two separate pickers do not
        /// enforce that From is on or before To.
        /// </summary>
        private System.Windows.Forms.CheckBox checkWork;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.DateTimePicker dateWorkTo;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.DateTimePicker dateWorkFrom;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.GroupBox groupHospital;
        private System.Windows.Forms.DateTimePicker dateHospitalTo;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.DateTimePicker dateHospitalFrom;
        private System.Windows.Forms.Label label93;
        /// <summary>
        /// Hospital stay period, following the same pattern of a check box with from and to
        /// pickers, which are not ordered against each other.
        /// </summary>
        private System.Windows.Forms.CheckBox checkHospital;
        /// <summary>
        /// Referring doctor name and NPI, both free text with no length or digit check in the
        /// control itself.
        /// </summary>
        private System.Windows.Forms.TextBox txtReferNPI;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.TextBox txtReferDoctor;
        private System.Windows.Forms.GroupBox groupBox9;
        /// <summary>
        /// Resubmission code and number, kept as text.
        /// </summary>
        private System.Windows.Forms.TextBox txtResubmitNum;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.TextBox txtResubmitCode;
        private System.Windows.Forms.Label label95;
        /// <summary>
        /// Other-insured details: name, policy number, employer, plan name, birth date and a sex
        /// pair made of radioOIMale and radioButton2.
        /// </summary>
        private System.Windows.Forms.GroupBox groupOtherInsured;
        private System.Windows.Forms.TextBox txtOIName;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioOIMale;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.TextBox txtOIPlanName;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.TextBox txtOIEmplName;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.TextBox txtOIPolicyNum;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.DateTimePicker dateOIDOB;
        private System.Windows.Forms.Label label101;
        /// <summary>
        /// Authorization number chosen from a list, separate from the txtAuthNum search box and the
        /// authNum field.
        /// </summary>
        private System.Windows.Forms.ComboBox comboAuthNumber;
        private System.Windows.Forms.CheckBox checkSimilar;
        private System.Windows.Forms.CheckBox checkRelatedIllness;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.ComboBox comboDisability;
        private System.Windows.Forms.Label label102;
        /// <summary>
        /// The service rows are five fixed sets of separate fields, not a collection, so code that
        /// walks the rows must refer to each set by name.
        /// </summary>
        private System.Windows.Forms.Button btnAddRow;
        private System.Windows.Forms.ComboBox comboRxDates;
        private System.Windows.Forms.Label labelLabs;
        private System.Windows.Forms.ComboBox comboLabs;
        private System.Windows.Forms.Label label25;
        /// <summary>
        /// Amount due, paid and total are text boxes, so all three are strings. Nothing in the
        /// controls keeps them consistent with the row charges or with each other.
        /// </summary>
        private System.Windows.Forms.TextBox txtAmntDue;
        private System.Windows.Forms.TextBox txtPaid;
        private System.Windows.Forms.TextBox txtTotal;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label36;
        /// <summary>
        /// Lens page for the nested tab strip, holding lens type, style, material, edge, coatings,
        /// tint, bevel and base-curve inputs.
        /// </summary>
        private System.Windows.Forms.TabPage tabLens;
        private System.Windows.Forms.GroupBox groupLens;
        private System.Windows.Forms.ComboBox comboBevel;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label108;
        /// <summary>
        /// Tint percent is free text, so a value outside 0 to 100 or a non-number is not rejected
        /// by the control.
        /// </summary>
        private System.Windows.Forms.TextBox txtTintPercent;
        private System.Windows.Forms.ComboBox comboTintSample;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.ComboBox comboTintColor;
        private System.Windows.Forms.Label label106;
        /// <summary>
        /// Left and right base curves are separate text boxes, so one can be filled without the
        /// other.
        /// </summary>
        private System.Windows.Forms.TextBox txtBaseCurveLeft;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.TextBox txtBaseCurveRight;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.ComboBox comboOther;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.ComboBox comboTintType;
        private System.Windows.Forms.ComboBox comboUV;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox comboLensMaterial;
        private System.Windows.Forms.ComboBox comboSCR;
        private System.Windows.Forms.ComboBox comboAR;
        private System.Windows.Forms.ComboBox comboEdge;
        private System.Windows.Forms.ComboBox comboLensStyle;
        private System.Windows.Forms.ComboBox comboLensType;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.CheckBox checkLens;
        private System.Windows.Forms.ComboBox comboTintOther;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.ComboBox comboGlass;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox comboMirror;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label46;
        /// <summary>
        /// Another tab strip, whose four pages are named only by number.
        /// </summary>
        private System.Windows.Forms.TabControl tcSP;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.TabPage tabPage13;
        /// <summary>
        /// Modifiers for rows 2 to 5, with txtModifier1 below, complete the per-row control sets
        /// begun with the service rows.
        /// </summary>
        private System.Windows.Forms.TextBox txtModifier2;
        private System.Windows.Forms.TextBox txtModifier5;
        private System.Windows.Forms.TextBox txtModifier4;
        private System.Windows.Forms.TextBox txtModifier3;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox txtModifier1;
        private System.Windows.Forms.DataGrid dataGrid2;
        /// <summary>
        /// DataGridView grids for dependents, member info and eligibility, unlike the legacy
        /// DataGrid fields above.
        /// </summary>
        private System.Windows.Forms.DataGridView dgDependents;
        private System.Windows.Forms.DataGridView dgMemberInfo;
        private System.Windows.Forms.DataGridView dgEligibility;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Benefit browsing controls: a services grid, a benefits tree, a benefit combo and a
        /// services list. benefitsSet is a DataSet these views could be bound to.
        /// </summary>
        private System.Windows.Forms.DataGridView dgServices;
        private System.Windows.Forms.TreeView treeBenefits;
        private System.Windows.Forms.ComboBox comboBenefit;
        private System.Windows.Forms.ListBox listServices;
        private System.Windows.Forms.ComboBox comboExistingAuth;
        private System.Windows.Forms.ComboBox comboReportType;
        private System.Windows.Forms.Button btnShowReport;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.DataGridView dgAuthorization;
        /// <summary>
        /// ListView sub-items match columns by their position in the Columns collection, not by
        /// these field names. Items added here must list their values in the same order as the
        /// date, ID, benefit, status and services headers.
        /// </summary>
        private System.Windows.Forms.ListView listViewAuth;
        private System.Windows.Forms.ColumnHeader columnDate;
        private System.Windows.Forms.ColumnHeader columnID;
        private System.Windows.Forms.ColumnHeader columnBenefit;
        private System.Windows.Forms.ColumnHeader columnStatus;
        private System.Windows.Forms.ColumnHeader columnServices;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.ComboBox cdRelationAuth;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.ComboBox comboDoc;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.Label lblLoc;
        private System.Windows.Forms.Label labelClaims;
        /// <summary>
        /// Saved authorizations list with five numbered column headers. The same rule applies: each
        /// item's sub-items follow the order of the headers in the Columns collection.
        /// </summary>
        private System.Windows.Forms.ListView listViewSavedAuths;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        /// <summary>
        /// Previous reports combo and show-report button on the claim side, alongside
        /// comboReportType and btnShowReport. patientReports is a DataTable field held for
        /// reporting.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxPreviousReports;
        private System.Windows.Forms.Button buttonClaimShowReport;
        private System.Windows.Forms.Label labelGetAuth;
        private System.Windows.Forms.GroupBox grbAuthExisting;
        /// <summary>
        /// Member download inputs: a button, a text box and its label inside the
        /// existing-authorization group.
        /// </summary>
        private System.Windows.Forms.Button buttonDownloadAuthMember;
        private System.Windows.Forms.TextBox textBoxDownloadAuthMember;
        private System.Windows.Forms.Label labelDownloadAuthMember;
        private System.Windows.Forms.Label label1;
        #endregion

        #region Callbacks
        /// <summary>
        /// Handlers receive the Patient that was updated. The event below starts null, so
        /// raising it with no subscriber throws NullReferenceException unless it is null-checked
        /// first.
        /// </summary>
        public delegate void PatUpdated(Patient newPat);

        /// <summary>
        /// Event Handler for when a patient has been updated
        /// </summary>
        public event PatUpdated patientUpdated = null;
        #endregion
        #endregion

    }
}
