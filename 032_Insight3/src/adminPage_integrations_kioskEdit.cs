/*
 * Edits a kiosk configuration in a modal Windows Forms dialog. editThatKiosk builds the form
 * around an imported Kiosk_v2, blocks on ShowDialog, and returns the edited kiosk only when the
 * save button ran to its end, otherwise the object it was given. The constructor loads patient
 * defaults and builds the controls. It then copies the kiosk's splash, warning, end-screen, color
 * and main-button settings into them, using fixed default texts when the kiosk is new or a text is
 * null. The save handler first writes back the button being edited, then checks that there is at
 * least one main button and that each sign-in procedure has modules, and only then saves, sets the
 * saved flag and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Ink;
using System.IO;
using System.Drawing;
using normeto.libs;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit : Form
    {
        /// <summary>
        /// Opens the editor modally and chooses what the caller gets back. ShowDialog blocks until
        /// the form closes, so the save flag and the kiosk are read only after the user is done.
        /// The tooltip and the form are disposed here, after those two values have been copied into
        /// locals.
        /// </summary>
        public static Kiosk_v2 editThatKiosk(NORMETOAdmin _admin, Kiosk_v2 importedKiosk)
        {
            // The constructor can already show the setup-wizard prompt before ShowDialog opens the
            // form itself.
            adminPage_integrations_kioskEdit apik = new adminPage_integrations_kioskEdit(_admin, importedKiosk);
            apik.ShowDialog();
            // savedOnExit is true only if btnSaveKiosk_Click got past its checks and kioskSave;
            // closing the window any other way leaves it false.
            bool status = apik.savedOnExit;
            Kiosk_v2 tmp = apik.returnThis;
            // The ToolTip created in addToolTips is held in its own field and is released here
            // together with the form.
            if(apik.toot != null)
                apik.toot.Dispose();
            apik.Dispose();

            // Examples: cancelling an edit of an existing kiosk returns importedKiosk. For a new
            // kiosk passed in as null, cancelling returns null, while saving returns the Kiosk_v2
            // that loadKioskInfo created.
            if (status) return tmp; else return importedKiosk;
        }
        /// <summary>
        /// Looks up a module's display label by scanning moduleStrings in order; the first matching
        /// pair wins. Any module not in the table yields the literal "ERROR" instead of throwing.
        /// For example, KioskSignInModules.ConfirmSexPage gives "Confirm Sex".
        /// </summary>
        private string getModuleString(KioskSignInModules ksim)
        {
            string answer = "ERROR";
            for (int i = 0; i < moduleStrings.Length; i++)
            {
                if (moduleStrings[i].Key == ksim) return moduleStrings[i].Value;
            }
            return answer;
        }
        /// <summary>
        /// Set to true only in btnSaveKiosk_Click, after validation and kioskSave; editThatKiosk
        /// uses it to choose between the edited and the original kiosk.
        /// </summary>
        private bool savedOnExit = false;

        /// <summary>
        /// Display labels for sign-in modules, read through getModuleString. Because this is an
        /// array of pairs and not a dictionary, the order here is kept and a duplicate key would
        /// not throw. A KioskSignInModules value with no entry here is shown as "ERROR".
        /// </summary>
        KeyValuePair<KioskSignInModules, string>[] moduleStrings = new KeyValuePair<KioskSignInModules, string>[]{
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.IdentifyPatientSelect, "Identify (Select)"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.IdentifyPatientSSN_DOB, "Identify (Name)"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.IdentifyPatientSSN_Name, "Identify (Name & Birth)"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.IdentifyPatientSSN_DLScan, "Identify (Driver's License)"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.AccountsSignIn, "Connected Accounts Sign In"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.NotesPageSelectOnly, "Notes (Select Reason)"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.TextAndProceed, "Show Text & Proceed"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.textAndPhysicalSignature, "Show Text & Sign"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.PatientAlert, "Create Patient Alert Note"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.QuestionPatientAlert, "Question Patient & Create Alert Note"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmAddressPage, "Confirm Address"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmARRAPage, "Confirm ARRA"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmBirthdayPage, "Confirm Birthday"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmDLPage, "Confirm Driver's License"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmEMailPage, "Confirm E-Mail"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmEmployerPage, "Confirm Employment Details"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmEmployerPage2, "Confirm Full Name"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmInsurancePage, "Confirm Insurance"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmInsurancePage2, "Confirm Insurance Images"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmMaritalPage, "Confirm Marital Status"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmPhonePage, "Confirm Phone Numbers"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmPreferredContactPage, "Confirm Preferred Contact"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmReferralPage, "Confirm Referral"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.ConfirmSexPage, "Confirm Sex"),
            new KeyValuePair<KioskSignInModules, string>(KioskSignInModules.PROMPT_FOR_AUTHORIZED_USER, "Prompt For Authorized User")
        };
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Supplies the patient defaults, company name and logo, room list and location id used
        /// while the form is filled.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// The kiosk being edited. It starts as the imported kiosk, and loadKioskInfo replaces a
        /// null one with a new Kiosk_v2 and makes mainButtonDictionary non-null. After that, the
        /// later constructor steps can read it without null checks.
        /// </summary>
        private Kiosk_v2 returnThis;
        /// <summary>
        /// Position of the main button currently being edited in listViewCustomButtonsAdded. The
        /// value -1 means none is selected, which btnSaveKiosk_Click checks before writing edits
        /// back.
        /// </summary>
        private int currentlySelectedButtonIndex;
        private int currentlySelectedSignInModuleIndex;
        /// <summary>
        /// Lists of patient defaults from admin.readPatientDefaults, indexed by list number. List
        /// 13 gets fallback values in the constructor when it is empty.
        /// </summary>
        private string[][] patDefaults;
        /// <summary>
        /// Created in addToolTips and disposed by editThatKiosk.
        /// </summary>
        private ToolTip toot;

        private ListView listViewCustomButtonsAdded;
        private Button btnAddSignIn;
        private Button btnAddJustText;
        private Button btnAddTextAndImage;
        private Label lblCurrentButtons;
        private Button btnAddPageWithLinks;
        private GroupBox groupBoxAddButtons;
        private ListView listViewAddedModules;
        private GroupBox groupBoxSplashScreen;
        private PictureBox pictureBoxSplash;
        private CheckBox chkSplashUseComp;
        private Button btnSplashFindImage;
        private TextBox textBoxSplashTopText;
        private Label lblSplashTopText;
        private ListView listViewNOTAddedModules;
        private Button btnDeleteSelectedButton;
        private GroupBox groupBoxEditDetails;
        private GroupBox groupBoxModules;
        private GroupBox groupBoxWarning;
        private Button btnModulesRemove;
        private Button btnModulesAdd;
        private TextBox textBoxWarningTopText;
        private Label lblWarningTopText;
        private Label lblWarningButtonText;
        private TextBox textBoxWarningButtonText;
        private Button btnSaveKiosk;
        private Label lblWarningText;
        private TextBox textBoxWarningWarningText;
        private GroupBox groupBoxColors;
        private Button btnColorsButtonsBG;
        private Button btnColorsText;
        private Label lblColorsButtons;
        private Button btnColorsButtonsText;
        private Label lblColorsBoxes;
        private Button btnColorsFont;
        private Button btnColorsBoxesText;
        private Button btnColorsBoxesBG;
        private CheckBox chkColorsUseBGImage;
        private Button btnColorsFindBGImage;
        private PictureBox pictureBoxColorsBGImage;
        private Button btnColorsBGGeneral;
        private CheckBox chkDetailsUseButtonImage;
        private Button btnDetailsFindImage;
        private PictureBox pictureBoxDetailsButtonImage;
        private Button btnDetailsBG;
        private Button btnDetailsText;
        private CheckBox chkDetailsStretch;
        private TextBox textBoxDetailsButtonText;
        private CheckBox chkDetailsUseText;
        private Label lblDetailsTextSize;
        private NumericUpDown numDetailsFontSize;
        private GroupBox groupBoxDetailsPageEdit;
        private Button btnRenameButton;
        private PictureBox pictureBoxDetailsPageEdit;
        private Button btnDetailsPageEditFindImage;
        private TextBox textBoxDetailsPageEditButtonText;
        private TextBox textBoxDetailsPageEditTitleText;
        private TextBox textBoxDetailsPageEditTextBoxText;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader2;
        private CheckBox chkDetailsBorder;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private GroupBox groupBoxDetailsLinks;
        private TextBox textBoxDetailsLinksTitle;
        private TextBox textBoxDetailsLinksButton;
        private Label lblDetailsLinksTextSize;
        private NumericUpDown numDetailsLinksTextSize;
        private ListView listViewDetailsLinks;
        private ColumnHeader columnHeader4;
        private Button btnDetailsLinksEdit;
        private Button btnDetailsLinksAdd;
        private Button btnDetailsLinksDelete;
        private Button btnDetailsLinksMoveDown;
        private Button btnDetailsLinksMoveUp;
        private TextBox textBoxModuleExplain;
        private GroupBox groupBoxModuleEdit;
        private GroupBox groupBoxDetailsSignInProcedureEdit;
        private TextBox textBoxDetailsSignInNote;
        private Label lblDetailsSignInNote;
        private CheckBox chkDetailsSignInTouchKeyboard;
        private GroupBox groupBoxModuleEditShowText;
        private TextBox textBoxModuleEditShowText;
        private RadioButton radioModuleEditShowTextPhysicalSign;
        private RadioButton radioModuleEditShowTextCheckbox;
        private normeto.opti.utilities.WaterMarkTextBox textBoxModuleEditShowTextTitle;
        private GroupBox groupBoxModuleEditIdentify;
        private CheckBox chkModuleEditIdentifyScheduledExams;
        private CheckBox chkModuleEditIdentifyNoMatch;
        private GroupBox groupBoxModuleEditDL;
        private CheckedListBox checkListModuleEditDL;
        private Label lblModuleEditDLCheck;
        private CheckBox chkModuleEditDLOneSource;
        private CheckBox chkModuleEditDLAlways;
        private GroupBox groupBoxModuleEditInfoConfirm;
        private CheckBox chkModuleEditInfoConfirmMissingInfo;
        private CheckBox chkModuleEditInfoConfirmIgnoreIDed;
        private CheckBox chkModuleEditInfoConfirmIgnoreNOTID;
        private CheckBox chkModuleEditInfoConfirmNoDefaults;
        private CheckBox chkModuleEditInfoConfirmIncludeNote;
        private GroupBox groupBoxModuleEditSelectionOptions;
        private ListView listViewModuleEditSelectionOptions;
        private ColumnHeader columnHeader5;
        private Button btnModuleEditSelectionOptionsDelete;
        private Button btnModuleEditSelectionOptionsAdd;
        private Button btnModuleEditSelectionOptionsDOWN;
        private Button btnModuleEditSelectionOptionsUP;
        private CheckBox chkDetailsLinksKeyboard;
        private CheckBox chkModuleEditIdentifyJustName;
        private CheckBox chkModuleEditIdentifyRequired;
        private CheckBox chkModuleEditIdentifyStoreInDatabase;
        private Button btnPresets;
        private CheckBox chkModuleEditIdentifySignInTodaysAppt;
        private CheckedListBox checkListModuleEditInfoConfirm;
        private CheckBox chkModuleEditInfoConfirmPatientDontFix;
        private CheckBox chkModuleEditShowTextHIPAA;
        private CheckBox chkModuleEditShowTextSignature;
        private Label lblModuleEditSelectionTitle;
        private TextBox textBoxModuleEditSelectionTitle;
        private Label lblNOTAddedModules;
        private Label lblAddedModules;
        private Label lblDetailsButtonText;
        private Label lblDetailsTitleText;
        private Button btnModulesDown;
        private Button btnModulesUp;
        private Label lblModuleEditIdentifyRoom;
        private ComboBox comboBoxModuleEditIdentifyRoom;
        private CheckedListBox checkListModuleEditInfoConfirm2;
        private TextBox textBoxSplashBottomText;
        private Label lblSplashBottomText;
        private GroupBox groupBoxEndScreens;
        private Label lblEndError;
        private Label lblEndNotFound;
        private Label lblEndSuccess;
        private TextBox textBoxEndSuccess;
        private TextBox textBoxEndNotFound;
        private TextBox textBoxEndError;
        private CheckBox chkModuleEditIdentifyTryToScanDL;
        private Button btnKioskSetupWizard;
        private TabControl tabControlBasicSettings;
        private TabPage tabPageSplashScreen;
        private TabPage tabPageForewarning;
        private TabPage tabPageColors;
        private TabPage tabPageEndScreens;

        /// <summary>
        /// Overload for a kiosk with no imported data. Passing null makes loadKioskInfo start a new
        /// Kiosk_v2 with the default texts.
        /// </summary>
        public adminPage_integrations_kioskEdit(NORMETOAdmin _admin)
            : this(_admin, null)
        { }

        /// <summary>
        /// The order of steps matters. Fields are set before InitializeComponent, and
        /// loadKioskInfo, addToolTips and fillOutComboBox all write into controls, so they must
        /// come after it. promptForWizard runs last because it reads
        /// returnThis.mainButtonDictionary, which loadKioskInfo has made non-null even when
        /// importedKiosk was null.
        /// </summary>
        public adminPage_integrations_kioskEdit(NORMETOAdmin _admin, Kiosk_v2 importedKiosk)
        {
            admin = _admin;
            returnThis = importedKiosk;
            // readPatientDefaults must return at least 14 lists, or indexing list 13 below throws.
            patDefaults = admin.readPatientDefaults();
            // An empty list 13 is replaced with three fixed entries; a non-empty list is kept as
            // it is.
            if (patDefaults[13].Length == 0)
                patDefaults[13] = new string[] { "Primary", "Secondary", "Tertiary" };

            currentlySelectedButtonIndex = -1;

            InitializeComponent();

            // Runs after the controls exist and before loadKioskInfo. Any BackColor, ForeColor or
            // Font that loadKioskInfo later sets on the color buttons therefore overrides whatever
            // this call applied to them.
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

            loadKioskInfo();
            addToolTips();
            fillOutComboBox();
            promptForWizard();
        }

        /// <summary>
        /// Offers the setup wizard only when the kiosk has no main buttons, which covers a new
        /// kiosk as well as an imported one with an empty dictionary. The wizard click handler is
        /// called directly with a null sender and null arguments. Because this runs inside the
        /// constructor, the prompt appears before the editor form is shown.
        /// </summary>
        private void promptForWizard()
        {
            if (returnThis.mainButtonDictionary.Count == 0)
            {
                if (MessageBox.Show("It looks like you don't have a Kiosk set up yet." + Environment.NewLine + "Would you like to start the Kiosk Setup Wizard?", "Setup New Kiosk?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    btnKioskSetupWizard_Click(null, null);
                }
            }
        }

        /// <summary>
        /// "No Room" is added first, so it is always item 0, with the location's rooms after it.
        /// Items are added without clearing, so this must run only once per form.
        /// </summary>
        private void fillOutComboBox()
        {
            comboBoxModuleEditIdentifyRoom.Items.Add("No Room");
            // The room entries come from RoomInfo.getRooms, given the scheduling-rooms INI data
            // and admin.locid.
            comboBoxModuleEditIdentifyRoom.Items.AddRange(RoomInfo.getRooms(admin.getINIData(NORMETOAdmin.INI_FID_Types.Sched_Rooms), admin.locid));
        }

        /// <summary>
        /// Attaches help texts to option controls. Where a label and its input get the same text,
        /// as with the sign-in note and the room dropdown, hovering over either one shows the help.
        /// </summary>
        private void addToolTips()
        {
            toot = new ToolTip();
            toot.SetToolTip(textBoxDetailsSignInNote, "This is the first note displayed to your employees in the \"Notes\" column when this sign-in is complete");
            toot.SetToolTip(lblDetailsSignInNote, "This is the first note displayed to your employees in the \"Notes\" column when this sign-in is complete");
            toot.SetToolTip(chkModuleEditDLAlways, "If checked: This screen will always appear; otherwise, if a patient has all checked-for information on-file as well as a Driver's License photo, this screen will be skipped.");
            toot.SetToolTip(chkModuleEditDLOneSource, "If checked: As long as the patient has the checked-for information on-file or scanned-in via their Driver's License, the information will be considered confirmed." + Environment.NewLine + "If not checked, the patient's information must be verified in both forms or will be considered not-confirmed." + Environment.NewLine + "Discrepancies in required information or a lack of required information will always be considered not-confirmed.");
            toot.SetToolTip(chkModuleEditIdentifyScheduledExams, "If checked: Today's scheduled appointments are checked to see if any" + Environment.NewLine + "of them are for the patient who signed in.");
            toot.SetToolTip(chkModuleEditIdentifyNoMatch, "If checked: If the patient cannot find themselves in the list(s) of matching" + Environment.NewLine + "patients provided, then they are not signed in - instead, they are directed to seek a member of staff.");
            toot.SetToolTip(chkModuleEditIdentifyRequired, "If checked: The patient MUST successfully scan their license, or will be directed" + Environment.NewLine + "to the front desk instead.");
            toot.SetToolTip(chkModuleEditIdentifyJustName, "If checked: Retrieving the patient's name is all that is required to successfully" + Environment.NewLine + "scan their license, as opposed to needing both name and date of birth.");
            toot.SetToolTip(chkModuleEditIdentifyTryToScanDL, "If checked: If the patient can't find their name, they will first be asked to" + Environment.NewLine + "scan their license before finally resorting to typing in their name manually.");
            toot.SetToolTip(chkModuleEditIdentifyStoreInDatabase, "If checked: Once sign-in is complete, the patient will be automatically" + Environment.NewLine + "stored inside the database, if they are not already.");
            toot.SetToolTip(chkModuleEditIdentifySignInTodaysAppt, "If checked: If the patient has a scheduled appointment today and finishes" + Environment.NewLine + "this sign-in procedure, that appointment is considered \"signed in\" within the database.");
            toot.SetToolTip(lblModuleEditIdentifyRoom, "If \"Sign In Today's Appointment\" is checked, the room selected in the dropdown" + Environment.NewLine + "will be the room that the patient is automatically assigned if signed-in through the kiosk.");
            toot.SetToolTip(comboBoxModuleEditIdentifyRoom, "If \"Sign In Today's Appointment\" is checked, the room selected in the dropdown" + Environment.NewLine + "will be the room that the patient is automatically assigned if signed-in through the kiosk.");
            toot.SetToolTip(chkModuleEditInfoConfirmIgnoreIDed, "If checked: This module will be skipped if the current patient has been" + Environment.NewLine + "identified as already existing in your database.");
            toot.SetToolTip(chkModuleEditInfoConfirmIgnoreNOTID, "If checked: This module will be skipped if the current patient has NOT" + Environment.NewLine + "been identified as already existing in your database.");
            toot.SetToolTip(chkModuleEditInfoConfirmMissingInfo, "If checked: This module will be skipped if the information this module" + Environment.NewLine + "is checking for is already in the database for the current patient, or has been confirmed via" + Environment.NewLine + "driver's license or other method during this sign-in procedure.");
            toot.SetToolTip(chkModuleEditInfoConfirmNoDefaults, "When unchecked, the Admin->Defaults->Patient Page default lists will be used" + Environment.NewLine + "as initial choices for patients to choose from, with \"Other\" as an option allowing manual input." + Environment.NewLine + "If checked: The kiosk automatically jumps to the manual input.");
            toot.SetToolTip(chkModuleEditInfoConfirmIncludeNote, "When checked, the Kiosk window displayed when an employee clicks \"Kiosk\"" + Environment.NewLine + "will include a note with the patient if the patient answered \"NONE\"," + Environment.NewLine + "or if they confirmed information that contained a missing field.");
            toot.SetToolTip(btnPresets, "Contains preset configurations and styles for Kiosks.");
            toot.SetToolTip(btnKioskSetupWizard, "If you're unsure of where to start with creating the Kiosk," + Environment.NewLine + "click here!");
            toot.SetToolTip(chkModuleEditInfoConfirmPatientDontFix, "When checked, if a patient selects the option indicating this information" + Environment.NewLine + "is incorrect and needs updating, a note is included with their sign-in indicating what needs updating;" + Environment.NewLine + "the patient immediately advances to the next module and does not need to fill in any information." + Environment.NewLine + "If left unchecked, the patient will be prompted to fill in the correct information.");
            toot.SetToolTip(radioModuleEditShowTextCheckbox, "If this is selected, the patient will be prompted to press a button -" + Environment.NewLine + "this will check a box indicating their agreement, allowing them to proceed.");
            toot.SetToolTip(radioModuleEditShowTextPhysicalSign, "If this is selected, the patient must use their mouse/hand to physically" + Environment.NewLine + "sign a signature box indicating their agreement, allowing them to proceed.");
            toot.SetToolTip(chkModuleEditShowTextSignature, "When checked, this procedure will update the signature" + Environment.NewLine + "on file for the patient to today's date.");
            toot.SetToolTip(chkModuleEditShowTextHIPAA, "When checked, this procedure will update the HIPAA signature" + Environment.NewLine + "on file for the patient to today's date.");
        }

        /// <summary>
        /// Copies the kiosk into the controls. A kiosk that is null, has a null button dictionary
        /// or has an empty one takes the first branch: company logo, solid background and fixed
        /// default texts. In that branch the object and dictionary are created only if missing, so
        /// an imported kiosk with zero buttons keeps its own object but shows the defaults instead
        /// of its stored texts. Otherwise each stored value is shown, and any null text falls back
        /// to the same defaults.
        /// </summary>
        private void loadKioskInfo()
        {
            if (returnThis == null || returnThis.mainButtonDictionary == null || returnThis.mainButtonDictionary.Count == 0)
            {
                loadCompLogoIntoPictureBox();
                loadSolidColorIntoBGPictureBox();
                // Example: a company named "abc" gives "WELCOME TO ABC".
                textBoxSplashTopText.Text = "WELCOME TO " + admin.getComp().name.ToUpper();
                textBoxSplashBottomText.Text = "TOUCH TO START";
                // The default warning text is guidance for the admin rather than an empty string,
                // so a new kiosk starts with text in the warning box.
                textBoxWarningWarningText.Text = "[This is where you would put any warning text - legal reasons, etc. - before the Kiosk proceeds]" + Environment.NewLine + Environment.NewLine + "(Make this blank to have no warning screen)";

                textBoxEndSuccess.Text = "Your sign-in has been stored." + Environment.NewLine + "You will be attended to shortly.";
                textBoxEndNotFound.Text = "Don't worry, this should be okay." + Environment.NewLine + "Please speak to staff at the front desk to continue.";
                textBoxEndError.Text = "Don't be alarmed!" + Environment.NewLine + "Please speak to staff at the front desk.";

                // Created only here, after the defaults have been written into the controls; from
                // this point returnThis is never null.
                if (returnThis == null)
                    returnThis = new Kiosk_v2();
                if (returnThis.mainButtonDictionary == null)
                    returnThis.mainButtonDictionary = new Dictionary<KioskButtonLink, KioskCustomButton>();
            }
            else
            {
                // When the company logo is used, the stored splashImage is ignored and the logo is
                // loaded instead. Otherwise a non-null stored image is decoded from Base64. If
                // neither applies, the picture box keeps whatever image it already had.
                chkSplashUseComp.Checked = returnThis.splashUseCompLogo;
                if (!chkSplashUseComp.Checked && returnThis.splashImage != null)
                    pictureBoxSplash.Image = Kiosk_v2.Base64ToImage(returnThis.splashImage);
                if (chkSplashUseComp.Checked)
                    loadCompLogoIntoPictureBox();

                // A null splash or end-screen text falls back to the same string a new kiosk gets,
                // so a kiosk saved without these texts shows the standard wording.
                if (returnThis.splashText != null)
                    textBoxSplashTopText.Text = returnThis.splashText;
                else 
                    textBoxSplashTopText.Text = "WELCOME TO " + admin.getComp().name.ToUpper();

                if (returnThis.splashBottomText != null)
                    textBoxSplashBottomText.Text = returnThis.splashBottomText;
                else
                    textBoxSplashBottomText.Text = "TOUCH TO START";

                if (returnThis.successText != null)
                    textBoxEndSuccess.Text = returnThis.successText;
                else
                    textBoxEndSuccess.Text = "Your sign-in has been stored." + Environment.NewLine + "You will be attended to shortly.";

                if (returnThis.notFoundText != null)
                    textBoxEndNotFound.Text = returnThis.notFoundText;
                else
                    textBoxEndNotFound.Text = "Don't worry, this should be okay." + Environment.NewLine + "Please speak to staff at the front desk to continue.";

                if (returnThis.errorText != null)
                    textBoxEndError.Text = returnThis.errorText;
                else
                    textBoxEndError.Text = "Don't be alarmed!" + Environment.NewLine + "Please speak to staff at the front desk.";

                // warningTextExists decides whether the three stored warning fields are shown at
                // all. When it is false, all three boxes are cleared even if the kiosk's warning
                // fields hold text.
                if (returnThis.warningTextExists)
                {
                    textBoxWarningTopText.Text = returnThis.warningTitleText;
                    textBoxWarningWarningText.Text = returnThis.warningTextBoxText;
                    textBoxWarningButtonText.Text = returnThis.warningButtonText;
                }
                else
                {
                    textBoxWarningTopText.Text = "";
                    textBoxWarningWarningText.Text = "";
                    textBoxWarningButtonText.Text = "";
                }

                // Each color setting is previewed on several buttons at once. The general pair
                // goes on the text, font and general background buttons, the box pair on both box
                // buttons, and the button pair on both button buttons. Each button shows the back
                // color with its text color on top.
                btnColorsText.BackColor = returnThis.colorGeneralBack;
                btnColorsFont.BackColor = returnThis.colorGeneralBack;
                btnColorsBGGeneral.BackColor = returnThis.colorGeneralBack;

                btnColorsText.ForeColor = returnThis.colorGeneralText;
                btnColorsFont.ForeColor = returnThis.colorGeneralText;
                btnColorsBGGeneral.ForeColor = returnThis.colorGeneralText;

                // The font button previews the kiosk font itself.
                btnColorsFont.Font = returnThis.fontTypeToUse;

                btnColorsBoxesBG.BackColor = returnThis.colorBoxBack;
                btnColorsBoxesText.BackColor = returnThis.colorBoxBack;

                btnColorsBoxesBG.ForeColor = returnThis.colorBoxText;
                btnColorsBoxesText.ForeColor = returnThis.colorBoxText;

                btnColorsButtonsBG.BackColor = returnThis.colorButtonBack;
                btnColorsButtonsText.BackColor = returnThis.colorButtonBack;

                btnColorsButtonsBG.ForeColor = returnThis.colorButtonText;
                btnColorsButtonsText.ForeColor = returnThis.colorButtonText;

                chkColorsUseBGImage.Checked = returnThis.usingBackgroundImage;

                // The background preview always gets the general back color. The stored image is
                // decoded only when usingBackgroundImage is true.
                pictureBoxColorsBGImage.BackColor = returnThis.colorGeneralBack;
                if (chkColorsUseBGImage.Checked)
                    pictureBoxColorsBGImage.Image = Kiosk_v2.Base64ToImage(returnThis.backgroundImage);
                // Each main button becomes a list row whose Tag holds the KioskCustomButton
                // itself, which btnSaveKiosk_Click later tests by type. The Tag is set through
                // Items[kcb.index], so each kcb.index must equal the row's position as rows are
                // added in dictionary order. For example, values with indexes 0, 1 and 2 fill rows
                // 0, 1 and 2.
                foreach (KioskCustomButton kcb in returnThis.mainButtonDictionary.Values)
                {
                    listViewCustomButtonsAdded.Items.Add(kcb.name);
                    listViewCustomButtonsAdded.Items[kcb.index].Tag = kcb;
                    addTipToListViewButton(kcb);
                }
            }
        }


        /// <summary>
        /// Loads the company logo for admin.locid into the splash preview. Null or empty bytes, or
        /// bytes that Image.FromStream cannot decode, leave the current image unchanged. The decode
        /// exception is caught and ignored, so a bad logo does not stop the form from loading.
        /// Refresh redraws the box in every case.
        /// </summary>
        private void loadCompLogoIntoPictureBox()
        {
            byte[] tmp = admin.getCompLogo(admin.locid);
            if (tmp != null && tmp.Length > 0)
            {
                try
                {
                    pictureBoxSplash.Image = Image.FromStream(new MemoryStream(tmp));
                }
                catch (Exception)
                { }
            }
            pictureBoxSplash.Refresh();
        }

        /// <summary>
        /// Clears any background image so the preview shows only the general background color taken
        /// from btnColorsBGGeneral.
        /// </summary>
        private void loadSolidColorIntoBGPictureBox()
        {
            pictureBoxColorsBGImage.Image = null;
            pictureBoxColorsBGImage.BackColor = btnColorsBGGeneral.BackColor;
        }

        /// <summary>
        /// Order matters here. Edits to the selected button are written back to its row first, so
        /// the checks below and kioskSave see them. Saving is refused when there is no main button,
        /// or when any row whose Tag is a KioskPageSignInProcedure has an empty modules array or no
        /// signInModuleOptions. In those cases a message is shown and the form stays open. Only
        /// after kioskSave does it set savedOnExit and close, which ends ShowDialog in
        /// editThatKiosk.
        /// </summary>
        private void btnSaveKiosk_Click(object sender, EventArgs e)
        {
            if (currentlySelectedButtonIndex != -1)
            {
                storeCurrentButtonIntoButtonListView();
            }

            if (listViewCustomButtonsAdded.Items.Count == 0)
            {
                DialogResult dr = MessageBox.Show("A Kiosk must have at least one main menu button", "Must Have Buttons", MessageBoxButtons.OK);
                return;
            }
            bool missingModules = false;
            // Every row is checked, not only the selected one, and a single failing procedure is
            // enough to block the save. Example: procedures with 3 modules and with 0 modules
            // together still block it. A procedure with modules but an empty signInModuleOptions
            // is also counted as missing.
            foreach(ListViewItem lvi in listViewCustomButtonsAdded.Items)
            {
                if (lvi.Tag is KioskPageSignInProcedure)
                {
                    if (((KioskPageSignInProcedure)lvi.Tag).modules.Length == 0 || ((KioskPageSignInProcedure)lvi.Tag).signInModuleOptions.Count == 0)
                        missingModules = true;
                }
            }
            if (missingModules)
            {
                DialogResult dr = MessageBox.Show("Every Sign-In Procedure must have at least 1 Sign-In Module", "Must Have Modules", MessageBoxButtons.OK);
                return;
            }

            // savedOnExit is set after kioskSave, so an exception thrown from kioskSave leaves the
            // flag false and skips Close.
            kioskSave();
            savedOnExit = true;
            Close();
        }

        
    }

}
