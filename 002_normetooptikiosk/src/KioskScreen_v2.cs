/*
 * Runs a full-screen touch kiosk form. The constructor fetches its settings through a series of
 * admin.get calls, each followed by an error check, and closes the form if the connection or
 * configuration is missing. Otherwise it sets up timers and date-picker data, builds the main
 * button grid, themes every control, shrinks the splash text until it fits, and calls reload to
 * show the splash page. Later touches move currentPage from splash to the optional warning page
 * and then to the main page, and reload redraws after each move. InitializeComponent has to run
 * before the setup helpers because they all work on designer controls, and setupMainPage has to
 * run before setColorsAndFont so that its generated buttons get themed too. messagePopUp shows a
 * dialog inside the form instead of a separate window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using KeyboardClassLibrary;
using System.ComponentModel;
using System.IO;
using System.Data.SqlClient;
using normeto.opti.twain;
using System.Net.Http;

namespace normeto.opti.kiosk
{
    /// <summary>
    /// The GarteLix Touch Screen Kiosk
    /// </summary>
    public partial class KioskScreen_v2 : Form
    {
        #region Design-Related Things
        // CurrentPage
        KioskPage currentPage;

        // Controls
        private IContainer components = null;
        NORMETOPanel panelSplash;
        Label splashLabelTop;
        NORMETOPanel panelWarning;
        PictureBox splashLogo;
        Label splashLabelBottom;
        Button btnQuit;
        Label warningTitle;
        TextBox warningText;
        Button warningButton;
        Button btnHome;
        NORMETOPanel panelMain;
        TableLayoutPanel mainTable;
        NORMETOPanel panelCustomTextOnly;
        Button customTextButton;
        Label customTextLblTop;
        TextBox customTextOnlyTextBox;
        NORMETOPanel panelCustomWImage;
        TextBox customWImageTextBox;
        Button customWImageButton;
        PictureBox customWImagePicture;
        NORMETOPanel panelCustomLinks;
        Label customLinksTitleText;
        Button customLinksButtonText;
        ListBox customLinksListOfLinks;
        NORMETOPanel panelEndScreen;
        Label endScreenLblBottomText;
        Label endScreenLblTopText;
        NORMETOPanel panelSignInNameEntry;
        WaterMarkTextBox signInIdentifyTextBoxFirstName;
        Label signInIdentifyLblTitle;
        WaterMarkTextBox signInIdentifyTextBoxLastName;
        Label signInIdentifyLblDOB;
        Button signInIdentifyBtn;
        NORMETOPanel panelSignInSelection;
        Label signInSelectLblTitle;
        ListView signInSelectLV;
        Button signInSelectBtnSelect;
        Button signInSelectBtnNotListed;
        Keyboardcontrol keyboardControl;
        NORMETOPanel panelSignInDL;
        Label signInDLLblTitle;
        Button signInDLBtnConfirm;
        PictureBox signInDLPictureBox;
        NORMETOPanel panelSignInConfirmYN;
        Label signInConfirmYNLblIsThisCorrect;
        Button signInConfirmYNBtnNo;
        Button signInConfirmYNBtnYes;
        TextBox signInConfirmYNText;
        NORMETOPanel panelSignInConfirmStuff;
        WaterMarkTextBox signInConfirmStuffTextBox2;
        Label signInConfirmStuffLblTop;
        WaterMarkTextBox signInConfirmStuffTextBox1;
        Button signInConfirmStuffBtnConfirm;
        Button signInConfirmStuffBtnNONE;
        MaskedTextBox signInConfirmStuffPhone;
        TextBox signInDLTextBoxStatus;
        Button signInDLBtnSkip;
        Button customTextBtnCheck;
        PictureBox customTextSignHere;
        Panel subPanelInsImages;
        PictureBox insPictureBoxFront;
        PictureBox insPictureBoxBack;
        Label insLblBack;
        Label insLblFront;
        Button insBtnScan;
        Button insBtnClear;
        WebBrowser web;
        /// <summary>
        /// Fires after 7000 ms and calls btnHome_Click, so an end screen returns home on its own.
        /// </summary>
        Timer timerEndToSplash;
        /// <summary>
        /// Idle timeout of 120000 ms (two minutes) that also goes through btnHome_Click to send the
        /// kiosk back home.
        /// </summary>
        Timer timeOutTimer;
        bool onScreenKeyboardIsOn;
        ComboBox signInIdentifyComboMonth;
        ComboBox signInConfirmStuffComboMonth;
        Button customTextBtnSignHere;
        ListView signInIdentifyLVpu;
        /// <summary>
        /// Like the other Day and Year buttons, its Tag holds a Tuple of the choices and a selected
        /// index, starting at -1; the color pass treats that Tag type as a cycler and leaves its
        /// colors alone.
        /// </summary>
        Button signInIdentifyBtnDay;
        Button signInIdentifyBtnYear;
        Button signInConfirmStuffBtnDay;
        Button signInConfirmStuffBtnYear;
        ListView signInConfirmStuffLVpu;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        Panel signInSelectPanelLoading;
        TextBox signInSelectTextBoxLoadingAppts;
        TextBox signInSelectTextBoxLowerLoading;
        PictureBox swipeToScroll;
        NORMETOPanel panelLoading;
        Label lblLoading;
        PictureBox tapScreen;
        NORMETOPanel panelPopUp;
        Label lblPopUpTop;
        Label lblPopUpMain;
        Button btnPopUp2;
        Button btnPopUp1;
        Button btnPopUp3;
        #endregion

        #region Non - Design Related
        // +++++++++++++ Class Members +++++++++++++ //
        KioskAdmin admin;
        Company c;
        Kiosk_v2 k;
        string temptwain_filename;
        string err;

        /// <summary>
        /// Jagged array of patient defaults; the constructor replaces entry 13 with Primary,
        /// Secondary and Tertiary when that entry is empty.
        /// </summary>
        string[][] patDefaults;

        bool otherSelectedNowItsTimeToType;
        bool storePatientInDatabase;
        bool signPatientInIfScheduled;
        string signInRoom;

        /// <summary>
        /// Both this and currentModuleSubStage start at -1, meaning no sign-in module has started
        /// yet.
        /// </summary>
        int currentModuleIndex;
        KioskSignInModules[] currentModules;
        Dictionary<KioskSignInModules, string> moduleOptions;
        bool addingInsuranceNow;


        /// <summary>
        /// Counts presses for quitting, together with timerQuitMultiClick, which ticks every 500 ms
        /// once it is started.
        /// </summary>
        int quitMultiClick;
        Timer timerQuitMultiClick;

        Patient.ifields currentInsuranceField;
        /// <summary>
        /// After the constructor runs, this list keeps only entries whose ParentId is 0; every
        /// entry with a parent moves to allInsPlans.
        /// </summary>
        List<Insurance> allInsurances;
        List<int> currentInsIDList;
        List<Insurance> allInsPlans;
        List<int> currentInsPlanList;
        bool fixInsurance;
        bool insListsMade;
        bool signInClicked;
        List<Patient> patients;
        Image signature;
        Point sigPoint;
        int localLocID;
        byte[] localCompLogo;

        List<byte[]> dlFront;
        List<byte[]> dlBack;
        Image[] signatures;
        List<string> alertTextSaved;
        List<byte[][][]> insImages;
        byte[] currentInsFront;
        byte[] currentInsBack;
        int currentPatientIndex;
        int currentModuleSubStage;

        KioskLink currentCQueueLink;
        string currentCQueueJSON;

        List<List<string>> notesStrings;

        string sharedFolderPath;

        List<List<KeyValuePair<int, SelectableItem>>> medCompList;

        List<Schedule> tempScheduleBuffer;
        Dictionary<int, Patient> tempPatientBuffer;
        bool buffersBuilt;

        /// <summary>
        /// One-shot 200 ms timer (AutoReset is false), so each scan attempt has to start it again.
        /// </summary>
        System.Timers.Timer timerAutoScan;
        bool scanIsAuto;

        // For use when the Consolidated Confirmation setting is on
        List<Dictionary<KioskSignInModules, Tuple<bool /*Is ins image*/, string[] /*field dbnames*/>>> infoObtainedDicts;
        /// <summary>
        /// Starts false and consolidatedConfirmationUpTo starts at None until something else
        /// switches them.
        /// </summary>
        bool useConsolidatedConfirmation;
        KioskSignInModules consolidatedConfirmationUpTo;

        List<List<KioskMoreInsProgress>> moreInsProgress;

        /// <summary>
        /// Created first in the constructor, so it exists before any scanner code can lock on it.
        /// </summary>
        private readonly object twainScannerLock;

        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap;

        List<DataTable> authUserDT;

        // =========================================== //


        // +++++++++++++++ Delegates +++++++++++++++ //
        // Scans images
        twainScanDelegate twainScannerRun;

        #endregion
        #region Initialization

        /// <summary>
        /// Sets up our new kiosk
        /// </summary>
        /// <param name="_admin">A KioskAdmin object that has been initialized properly</param>
        public KioskScreen_v2(KioskAdmin _admin)
            : this(_admin, null, false) { }
        /// <summary>
        /// Used directly to test a given kiosk, or through the single-argument overload, which
        /// passes null so that the kiosk definition is loaded through admin instead. _sharedFolder
        /// switches on shared-folder mode and changes which failure messages are shown.
        /// </summary>
        public KioskScreen_v2(KioskAdmin _admin, Kiosk_v2 testKiosk, bool _sharedFolder = false)
        {
            twainScannerLock = new object();

            admin = _admin;
            // The shared folder path is looked up only in shared-folder mode; otherwise
            // sharedFolderPath stays null.
            if (_sharedFolder)
                sharedFolderPath = getSharedFolder();

            // Each admin.get call reports problems through the out err field, which the next check
            // reads before it is overwritten.
            c = admin.get<Company>(out err, KioskAdminRequests.GetCompany, (string[])null, false);

            // Closes when the fetch reported an error, or when it returned null in shared-folder
            // mode; a null result without shared-folder mode and without an error carries on into
            // setup.
            if (err != null || (c == null && _sharedFolder))
            {
                MessageBox.Show("Connection failed. Check that your shared folder is available and a machine running GarteLix with access to your database has activated their shared folder functionality. If you wish to change the location of the shared folder, delete the kioskSharedFolder file in the Kiosk folder.");
                Close();
            }
            else
            {
                // The location ID is fetched first because it is passed as the string argument of
                // the logo request.
                localLocID = admin.get<int>(out err, KioskAdminRequests.LocID, (string[])null, false);
                quickErrorCheck("Error retrieving location ID");
                localCompLogo = admin.get<byte[]>(out err, KioskAdminRequests.GetCompLogo, localLocID.ToString(), true);
                quickErrorCheck("Error retrieving company logo");

                // Allows us to test one kiosk from the KioskCreationScreen and still use the same methods
                if (testKiosk == null)
                    k = admin.get<Kiosk_v2>(out err, KioskAdminRequests.GetKioskItself, new string[] { }, true);
                else
                    k = testKiosk;

                // Resets the quit press counter and prepares its 500 ms timer in a stopped state,
                // so nothing ticks until a quit press starts it.
                quitMultiClick = 0;
                timerQuitMultiClick = new Timer();
                timerQuitMultiClick.Interval = 500;
                timerQuitMultiClick.Tick += timerQuitMultiClick_Tick;
                timerQuitMultiClick.Stop();


                // Both the end-screen timer and the idle timer use btnHome_Click as their Tick
                // handler, so either one expiring takes the same path as pressing Home.
                timerEndToSplash = new Timer();
                timerEndToSplash.Interval = 7000;
                timerEndToSplash.Tick += btnHome_Click;
                timerEndToSplash.Stop();
                timeOutTimer = new Timer();
                timeOutTimer.Interval = 120000;
                timeOutTimer.Tick += btnHome_Click;
                timeOutTimer.Stop();
                // Auto-scan timer: when it elapses, TimerAutoScan_Tick stops it and triggers a
                // scan with the timer as the sender.
                timerAutoScan = new System.Timers.Timer();
                timerAutoScan.Interval = 200;
                timerAutoScan.Stop();
                timerAutoScan.AutoReset = false;
                timerAutoScan.Elapsed += TimerAutoScan_Tick;
                // Scans go through this delegate, which points at the twain method.
                twainScannerRun = twain;
                // Insurance entry starts on the insid field.
                currentInsuranceField = Patient.ifields.insid;

                onScreenKeyboardIsOn = false;
                scanIsAuto = false;

                infoObtainedDicts = new List<Dictionary<KioskSignInModules, Tuple<bool, string[]>>>();

                useConsolidatedConfirmation = false;
                consolidatedConfirmationUpTo = KioskSignInModules.None;

                authUserDT = new List<DataTable>();

                // Creates the designer controls; every step below that touches a control depends
                // on this having run first.
                InitializeComponent();

                // Asks Windows to keep the display on by resetting its display idle timer.
                NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_DISPLAY_REQUIRED);
                // A missing kiosk definition or button dictionary closes the form, with a
                // connection message in shared-folder mode or a configuration hint otherwise.
                if (k == null || k.mainButtonDictionary == null)
                {
                    if (_sharedFolder)
                        MessageBox.Show("Connection Failed. Check that your shared folder is available and at least one machine running GarteLix with access to your database has activated their shared folder functionality. If you wish to change the location of the shared folder, delete the kioskSharedFolder file in the Kiosk folder.");
                    else
                        MessageBox.Show("Go to Admin->Integrations->Kiosk->Edit Kiosk to configure this office's kiosks");
                    Close();
                }
                else if (k.mainButtonDictionary.Count == 0)
                {
                    // A kiosk with no main buttons has nothing to show, so it also closes with the
                    // configuration hint.
                    MessageBox.Show("Go to Admin->Integrations->Kiosk->Edit Kiosk to configure this office's kiosks");
                    Close();
                }
                else
                {
                    // Stores the mode on the kiosk object so later code can see it.
                    k.useSharedFolder = _sharedFolder;

                    patDefaults = admin.get<string[][]>(out err, KioskAdminRequests.GetPatientDefaults, (string[])null, false);

                    quickErrorCheck("Error retrieving patient defaults");

                    // Fallback labels used when entry 13 of the defaults is an empty array.
                    if (patDefaults[13].Length == 0)
                        patDefaults[13] = new string[3] { "Primary", "Secondary", "Tertiary" };

                    allInsurances = new List<Insurance>(admin.get<Insurance[]>(out err, KioskAdminRequests.GetInsurances, (string[])null, false));
                    allInsPlans = new List<Insurance>();

                    quickErrorCheck("Error retrieving insurances");

                    // Splits the fetched list in place. After RemoveAt, i is decremented so the
                    // item that moved into slot i is also checked. For example, ParentIds [0, 5,
                    // 7, 0] leave insurances with the first and fourth items and move the second
                    // and third to allInsPlans.
                    for (int i = 0; i < allInsurances.Count; i++)
                    {
                        if (allInsurances[i].ParentId != 0)
                        {
                            allInsPlans.Add(allInsurances[i]);
                            allInsurances.RemoveAt(i);
                            i--;
                        }
                    }

                    // Fills the Day and Year cycler Tags before the color pass, which tells these
                    // buttons apart by their Tag type.
                    setupDateDropdowns();

                    // Initial navigation state: splash page, no module, and a medication list
                    // holding one empty inner list.
                    currentPage = KioskPage.Splash;
                    currentModuleIndex = -1;
                    currentModuleSubStage = -1;
                    medCompList = new List<List<KeyValuePair<int, SelectableItem>>>();
                    medCompList.Add(new List<KeyValuePair<int, SelectableItem>>());

                    /* Background Images / Colors */
                    if (k.usingBackgroundImage)
                        BackgroundImage = Kiosk_v2.Base64ToImage(k.backgroundImage);
                    else
                    {
                        // Without a background image, the general background color from the
                        // settings fills the form.
                        BackColor = k.colorGeneralBack;
                        BackgroundImage = null;
                    }

                    // Splash page text / images
                    splashLabelTop.Text = k.splashText;
                    // Uses the configured bottom splash text, or TOUCH TO START when none is set.
                    if (k.splashBottomText != null)
                        splashLabelBottom.Text = k.splashBottomText;
                    else
                        splashLabelBottom.Text = "TOUCH TO START";
                    // The company logo bytes are decoded only when present and not empty; a decode
                    // failure is swallowed and leaves the logo unset.
                    if (k.splashUseCompLogo)
                    {
                        byte[] logo = localCompLogo;
                        if (logo != null && logo.Length > 0)
                        {
                            try
                            {
                                splashLogo.Image = Image.FromStream(new MemoryStream(logo));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (k.splashImage != null)
                    {
                        // Otherwise the configured splash image is decoded from base64.
                        splashLogo.Image = Kiosk_v2.Base64ToImage(k.splashImage);
                    }

                    // Warning text / buttons
                    if (k.warningTextExists)
                    {
                        // Warning page texts are filled only when a warning is configured, which
                        // is also the only case in which tapToAdvance routes through that page.
                        warningTitle.Text = k.warningTitleText;
                        warningText.Text = k.warningTextBoxText;
                        warningButton.Text = k.warningButtonText;
                    }

                    // Builds the button grid first so the color pass below also reaches the new
                    // buttons.
                    setupMainPage();
                    setColorsAndFont();

                    // Auto-size for the Splash screen text
                    bool step1Success = false;
                    // Shrinks the top splash font in steps of 2, starting at 100, until the
                    // measured text is at least 16 px smaller than the label in both width and
                    // height. For example, if 100 does not fit and 98 does, the label keeps 98 and
                    // the loop exits with fontsize already at 96.
                    int fontsize = 100;
                    while (!step1Success)
                    {
                        splashLabelTop.Font = new Font(splashLabelTop.Font.FontFamily, fontsize, splashLabelTop.Font.Style);
                        Size textSize = TextRenderer.MeasureText(splashLabelTop.Text, splashLabelTop.Font, splashLabelTop.Size);

                        if (textSize.Width < splashLabelTop.Size.Width - 16 && textSize.Height < splashLabelTop.Size.Height - 16)
                        {
                            step1Success = true;
                        }
                        fontsize -= 2;
                    }

                    bool step2Success = false;
                    // Same fitting loop for the bottom splash label, starting at 64.
                    int fontsize2 = 64;
                    while (!step2Success)
                    {
                        splashLabelBottom.Font = new Font(splashLabelBottom.Font.FontFamily, fontsize2, splashLabelBottom.Font.Style);
                        Size textSize2 = TextRenderer.MeasureText(splashLabelBottom.Text, splashLabelBottom.Font, splashLabelBottom.Size);

                        if (textSize2.Width < splashLabelBottom.Size.Width - 16 && textSize2.Height < splashLabelBottom.Size.Height - 16)
                        {
                            step2Success = true;
                        }
                        fontsize2 -= 2;
                    }
                    // Shows the splash page that currentPage was set to above.
                    reload();
                }
            }
        }
        #endregion



        /// <summary>
        /// Timer hits 0 on a consistent tick and then tries to scan
        /// </summary>
        private void TimerAutoScan_Tick(object sender, EventArgs e)
        {
            // Stops the timer before scanning, and passes the timer as the sender so the scan
            // handler can tell this call from a button press.
            timerAutoScan.Stop();
            signInScanImage_Click(timerAutoScan, null);
        }

        /// <summary>
        /// Gives both date forms their day and year options. Days run from 1 to 31 whatever the
        /// month. Years run from the current year back 119 years, giving 120 entries with the
        /// newest first, so if the year is Y the list is Y, Y-1, ..., Y-119. Each Tag is a Tuple of
        /// the list and -1, meaning nothing is chosen yet.
        /// </summary>
        void setupDateDropdowns()
        {
            List<int> days = new List<int>();
            for (int i = 1; i < 32; i++)
                days.Add(i);
            
            signInIdentifyBtnDay.Tag = new Tuple<List<int>, int>(days, -1);
            signInConfirmStuffBtnDay.Tag = new Tuple<List<int>, int>(days, -1);

            List<int> years = new List<int>();
            int currentYear = DateTime.Today.Year;
            for (int i = 0; i < 120; i++)
                years.Add(currentYear - i);

            signInIdentifyBtnYear.Tag = new Tuple<List<int>, int>(years, -1);
            signInConfirmStuffBtnYear.Tag = new Tuple<List<int>, int>(years, -1);
        }

        /// <summary>
        /// Grows a grid from 1x1 until it has a cell for every configured button. When the count
        /// passes the number of cells, a row is added if there are more columns than rows, and a
        /// column is added otherwise, so columns stay equal to or one more than rows. Tracing it: 2
        /// buttons give 2x1, 3 give 2x2, 5 give 3x2, and 7 give 3x3.
        /// </summary>
        void setupMainPage()
        {
            mainTable.ColumnCount = 1;
            mainTable.RowCount = 1;

            for (int i = 1; i <= k.mainButtonDictionary.Count; i++)
            {
                if (i > mainTable.ColumnCount * mainTable.RowCount)
                {
                    if (mainTable.ColumnCount > mainTable.RowCount)
                    {
                        mainTable.RowCount++;
                        mainTable.RowStyles.Add(new RowStyle());
                    }
                    else
                    {
                        mainTable.ColumnCount++;
                        mainTable.ColumnStyles.Add(new ColumnStyle());
                    }
                }
            }
            // Cells get fixed, equal sizes by integer division, so 1000 px over 3 columns gives
            // 333 px each and the leftover pixel stays unused.
            foreach (ColumnStyle c in mainTable.ColumnStyles)
            {
                c.SizeType = SizeType.Absolute;
                c.Width = mainTable.Width / mainTable.ColumnCount;
            }
            foreach (RowStyle r in mainTable.RowStyles)
            {
                r.SizeType = SizeType.Absolute;
                r.Height = mainTable.Height / mainTable.RowCount;
            }
            // Each button carries its KioskButtonLink in Tag; the color pass uses it to look up
            // the button's look, and the click handler gets it from the sender.
            foreach (KioskButtonLink kbl in k.mainButtonDictionary.Keys)
            {
                Button b = new Button();
                b.Tag = kbl;

                b.Dock = DockStyle.Fill;
                b.ImageAlign = ContentAlignment.MiddleCenter;
                b.FlatStyle = FlatStyle.Flat;
                // Text is used only when the button is set to show text and that text is not
                // empty. The font shrinks by 2 from 128 until the text width, plus (margin + 8)
                // times the column count, is narrower than one column; only width is checked.
                if (k.mainButtonDictionary[kbl].bv.useText && k.mainButtonDictionary[kbl].bv.text.Length > 0)
                {
                    b.Text = k.mainButtonDictionary[kbl].bv.text;
                    bool success = false;
                    int frontsize = 128;
                    while (!success)
                    {
                        b.Font = new Font(k.fontTypeToUse.FontFamily, frontsize, FontStyle.Bold);
                        if (TextRenderer.MeasureText(b.Text, b.Font).Width + (mainTable.Margin.Horizontal + 8) * mainTable.ColumnCount < mainTable.Width / mainTable.ColumnCount)
                        {
                            success = true;
                        }
                        frontsize -= 2;
                    }
                }
                // AutoSize is off so the Fill docking alone decides the button size.
                b.AutoSize = false;

                b.Click += mainBtn_Click;
                mainTable.Controls.Add(b);
            }
        }

        /// <summary>
        /// Themes the whole control tree, then sets the pop-up labels to box colors. This overrides
        /// the general label colors that the recursion gave them.
        /// </summary>
        void setColorsAndFont()
        {
            foreach (Control c in Controls)
                recursion_SetColorsAndFont(c);

            lblPopUpTop.BackColor = lblPopUpMain.BackColor = k.colorBoxBack;
            lblPopUpTop.ForeColor = lblPopUpMain.ForeColor = k.colorBoxText;
        }

        /// <summary>
        /// Does nothing unless k, its font and its button dictionary are all present. A control
        /// with children only passes the call down to them, apart from a ListView, whose font is
        /// set first. Leaf labels, buttons and text-type boxes each get their own theme.
        /// </summary>
        void recursion_SetColorsAndFont(Control _con)
        {
            if (_con != null && k != null && k.fontTypeToUse != null && k.mainButtonDictionary != null)
            {
                if (_con is ListView)
                    _con.Font = new Font(k.fontTypeToUse.FontFamily, _con.Font.Size, FontStyle.Bold);


                if (_con.Controls != null && _con.Controls.Count > 0)
                {
                    foreach (Control newcon in _con.Controls)
                        recursion_SetColorsAndFont(newcon);
                }
                else if (_con is Label)
                {
                    _con.ForeColor = k.colorGeneralText;
                    _con.Font = new Font(k.fontTypeToUse.FontFamily, _con.Font.Size, FontStyle.Bold);
                }
                else if (_con is Button)
                {
                    _con.Font = new Font(k.fontTypeToUse.FontFamily, _con.Font.Size, FontStyle.Bold);
                    if (_con.Tag == null)
                    {
                        _con.BackColor = k.colorButtonBack;
                        _con.ForeColor = k.colorButtonText;
                        // Untagged buttons take the general button colors, then confirm-type
                        // buttons are tinted green and decline-type buttons red. For example,
                        // (100,100,100) becomes (94,112,94) for confirm and (112,94,94) for
                        // decline, with each channel clamped to 0 to 255.
                        if (_con.Equals(signInConfirmStuffBtnConfirm) || _con.Equals(signInDLBtnConfirm) || _con.Equals(signInSelectBtnSelect) || _con.Equals(signInConfirmYNBtnYes))
                        {
                            _con.BackColor = Color.FromArgb(Math.Max(_con.BackColor.R - 6, 0), Math.Min(_con.BackColor.G + 12, 255), Math.Max(_con.BackColor.B - 6, 0));
                        }
                        else if (_con.Equals(signInConfirmStuffBtnNONE) || _con.Equals(signInDLBtnSkip) || _con.Equals(signInSelectBtnNotListed) || _con.Equals(signInConfirmYNBtnNo))
                        {
                            _con.BackColor = Color.FromArgb(Math.Min(_con.BackColor.R + 12, 255), Math.Max(_con.BackColor.G - 6, 0), Math.Max(_con.BackColor.B - 6, 0));
                        }
                    }
                    else
                    {
                        if (_con.Tag is Tuple<List<int>, int>)
                        {
                            // It's a cycler button.
                        }
                        else
                        {
                            KioskCustomButton kcb;
                            bool success = false;
                            // Any Tag other than the cycler Tuple is cast directly to
                            // KioskButtonLink, so a Tag of another type would throw here. Only
                            // links found in the dictionary get the custom look.
                            success = k.mainButtonDictionary.TryGetValue((KioskButtonLink)_con.Tag, out kcb);
                            if (success)
                            {
                                // Starts transparent; a configured background image is shown
                                // stretched or zoomed, and without one the configured button color
                                // is used.
                                _con.BackColor = Color.Transparent;
                                if (kcb.bv.useBackgroundImage && kcb.bv.backgroundImage != null)
                                {
                                    _con.BackgroundImage = Kiosk_v2.Base64ToImage(kcb.bv.backgroundImage);
                                    if (kcb.bv.stretchImage)
                                        ((Button)_con).BackgroundImageLayout = ImageLayout.Stretch;
                                    else
                                        ((Button)_con).BackgroundImageLayout = ImageLayout.Zoom;
                                }
                                else
                                {
                                    _con.BackColor = kcb.bv.buttonColor;
                                }
                                if (kcb.bv.useText && !String.IsNullOrEmpty(kcb.bv.text))
                                {
                                    _con.ForeColor = kcb.bv.textColor;
                                }
                                ((Button)_con).FlatAppearance.BorderSize = kcb.bv.useBorder ? 3 : 0;
                            }
                            else
                            {
                                // A link missing from the dictionary falls back to the general
                                // button colors.
                                _con.BackColor = k.colorButtonBack;
                                _con.ForeColor = k.colorButtonText;
                            }

                        }
                    }
                }
                else if (_con is TextBox || _con is ListBox || _con is ComboBox)
                {
                    // Boxes take the box colors and a regular-weight font, since no style is
                    // passed.
                    _con.BackColor = k.colorBoxBack;
                    _con.ForeColor = k.colorBoxText;
                    _con.Font = new Font(k.fontTypeToUse.FontFamily, _con.Font.Size);
                    if (_con is WaterMarkTextBox)
                        ((WaterMarkTextBox)_con).WaterMarkColor = Color.FromArgb((k.colorBoxText.R + k.colorBoxBack.R) / 2, (k.colorBoxText.G + k.colorBoxBack.G) / 2, (k.colorBoxText.B + k.colorBoxBack.B) / 2);
                }
            }
        }
        /// <summary>
        /// Moves splash to warning when a warning is configured, or straight to main otherwise, and
        /// moves warning to main. On any other page the page stays the same but reload still runs.
        /// </summary>
        void tapToAdvance(object sender, MouseEventArgs e)
        {
            switch (currentPage)
            {
                case KioskPage.Splash:
                    if (k.warningTextExists)
                        currentPage = KioskPage.Warning;
                    else
                        currentPage = KioskPage.MainPage;
                    break;
                case KioskPage.Warning:
                    currentPage = KioskPage.MainPage;
                    break;
            }
            reload();
        }


        #region Popup alt

        /// <summary>
        /// Similar to MessageBox, only it's inside the program.
        /// </summary>
        /// <param name="message">The center message of the message box.</param>
        /// <param name="title">The title of the message box.</param>
        /// <param name="buttons">The buttons to display on the message box.</param>
        void messagePopUp(string message, string title, MessageBoxButtons buttons = MessageBoxButtons.OK, kioskPopUpSpecials special = kioskPopUpSpecials.NONE)
        {
            /*
                Abort - Retry - Ignore : Abort / Retry / Ignore
                Ok Cancel : OK / Blank / Cancel
                Retry Cancel : Retry / Blank / Cancel
                Yes No : Yes / Blank / No
                Yes No Cancel : Yes / No / Cancel
             */
            btnHome.Enabled = false;
            // Three-slot layout: OK uses only the middle button, AbortRetryIgnore and YesNoCancel
            // use all three, and the other two-button sets use the outer pair.
            btnPopUp1.Visible = buttons != MessageBoxButtons.OK;
            btnPopUp2.Visible = buttons == MessageBoxButtons.OK || buttons == MessageBoxButtons.AbortRetryIgnore || buttons == MessageBoxButtons.YesNoCancel;
            btnPopUp3.Visible = buttons != MessageBoxButtons.OK;

            // The enum name sets shared labels first: Yes on the left for both Yes sets, and
            // Cancel on the right for every Cancel set. The switch below then fills the remaining
            // slots; YesNoCancel, for example, ends as Yes / No / Cancel.
            if (buttons.ToString().StartsWith("Yes"))
                btnPopUp1.Text = "Yes";
            if (buttons.ToString().EndsWith("Cancel"))
                btnPopUp3.Text = "Cancel";

            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    btnPopUp2.Text = "OK";
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    btnPopUp1.Text = "Abort";
                    btnPopUp2.Text = "Retry";
                    btnPopUp3.Text = "Ignore";
                    break;
                case MessageBoxButtons.OKCancel:
                    btnPopUp1.Text = "OK";
                    break;
                case MessageBoxButtons.RetryCancel:
                    btnPopUp1.Text = "Retry";
                    break;
                case MessageBoxButtons.YesNo: btnPopUp3.Text = "No";
                    break;
                case MessageBoxButtons.YesNoCancel: btnPopUp2.Text = "No";
                    break;
            }
            // The texts are set after the buttons; Home stays disabled while the pop-up is open.
            lblPopUpMain.Text = message;
            lblPopUpTop.Text = title;
            // The special value is kept in the panel's Tag for whatever handles the pop-up
            // buttons.
            panelPopUp.Tag = special;
            // Brought to the front so the pop-up covers whichever page panel is showing.
            panelPopUp.BringToFront();
            panelPopUp.Visible = true;
        }
        #endregion
    }
}
