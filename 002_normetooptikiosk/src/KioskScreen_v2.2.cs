/*
 * Rebuilds the kiosk form for the current state: reload() reads currentPage and, while signing in,
 * the active entry of currentModules with its XML options from moduleOptions, then shows that
 * page's panel and hides the rest. Going to the main page resets every per-visit field (patients,
 * buffers, sub-stage counters, signature and alert lists), so each new visit starts from scratch.
 * On the sign-in page it branches on the module type. A module with nothing to show calls
 * advanceToNextModule() and sets reloading, and the method then calls itself to draw whichever
 * module is current next. The module handlers share currentModuleIndex, currentModuleSubStage,
 * patients, currentPatientIndex and infoObtainedDicts, so they must be set before this runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using GARMEMEX;
using BRIBERO;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Takes no arguments and returns nothing; everything it draws comes from form fields.
        /// Callers change currentPage, currentModuleIndex or currentModuleSubStage first and then
        /// call this to redraw the screen.
        /// </summary>
        private void reload()
        {
            // Layout is held while many panels change visibility and size; ResumeLayout(true) runs
            // near the end, on the path that does not call reload again.
            SuspendLayout();
            // Per-reload flags are cleared first; reloading becomes true only when a module below
            // skips itself and the screen must be drawn again for the next module.
            alAddWrap = null;
            bool reloading = false;
            scanIsAuto = false;
            // -1 cast to the module enum is the same reset used below when the confirm modules
            // drop consolidated confirmation.
            consolidatedConfirmationUpTo = (KioskSignInModules)(-1);
            // The pop-up panel is hidden on every redraw, whatever page comes next.
            panelPopUp.Visible = false;

            // splash screen page
            if (currentPage == KioskPage.Splash)
            {
                // The splash page hides the Home button and stops the inactivity timer, so an idle
                // kiosk stays on the splash screen.
                panelSplash.Visible = true;
                btnHome.Visible = false;
                timeOutTimer.Stop();
                // With both splash texts blank, the splash page is skipped within this same call:
                // currentPage moves to Warning when warning text exists and to MainPage otherwise,
                // and the page checks further down draw that page instead.
                if (string.IsNullOrWhiteSpace(k.splashText) && string.IsNullOrWhiteSpace(k.splashBottomText))
                {
                    if (k.warningTextExists) currentPage = KioskPage.Warning;
                    else currentPage = KioskPage.MainPage;
                    panelSplash.Visible = false;
                    btnHome.Visible = true;
                }
            }
            else
            {
                // On every page except the splash, the timer is stopped and started again, so each
                // redraw gives a full timeout period from this point.
                panelSplash.Visible = false;
                btnHome.Visible = true;
                timeOutTimer.Stop();
                timeOutTimer.Start();
            }
            // warning page
            if (currentPage == KioskPage.Warning) panelWarning.Visible = true;
            else panelWarning.Visible = false;

            // main action page
            if (currentPage == KioskPage.MainPage)
            {
                panelMain.Visible = true; // needs to be on top while the panelMain is being built
                // Focus goes to the main panel so that no control from the previous visit keeps
                // keyboard input.
                panelMain.Focus();

                // -1 for both counters means no sign-in module is active yet.
                currentModuleIndex = -1;
                currentModuleSubStage = -1;
                // One empty inner list is added so that index 0 exists before anything is stored
                // for the first patient.
                medCompList = new List<List<KeyValuePair<int, normeto.opti.utilities.SelectableItem>>>();
                medCompList.Add(new List<KeyValuePair<int, normeto.opti.utilities.SelectableItem>>());
                otherSelectedNowItsTimeToType = false;
                fixInsurance = false;
                insListsMade = false;
                // These flags decide whether a patient is stored or signed in at the end of the
                // visit; all of them start off false for every new visit.
                storePatientInDatabase = false;
                signPatientInIfScheduled = false;
                signInRoom = null;
                addingInsuranceNow = false;
                currentInsuranceField = Patient.ifields.p_InsRelation;
                onScreenKeyboardIsOn = false;
                signInClicked = false;
                signatures = null;
                // alertTextSaved starts empty; the alertsAutoSave module indexes it by
                // currentPatientIndex, so an entry for that patient must be added before that
                // module runs.
                alertTextSaved = new List<string>();

                // New lists for the back and front licence images, so scans from the previous
                // visit are not kept.
                dlBack = new List<byte[]>();
                dlFront = new List<byte[]>();

                // Setting the schedule and patient buffers to null and buffersBuilt to false makes
                // the next visit build them again; the identify step reads tempPatientBuffer.
                tempScheduleBuffer = null;
                tempPatientBuffer = null;
                buffersBuilt = false;
                signInSelectPanelLoading.Visible = false;

                patients = new List<Patient>();
                // The old list is cleared and then replaced. The new list gets a null entry so
                // that slot 0 exists for currentPatientIndex 0.
                authUserDT.Clear();
                authUserDT = new List<DataTable>();
                authUserDT.Add(null);
                currentPatientIndex = 0;

                useConsolidatedConfirmation = false;
                // One dictionary per patient, keyed by module. It holds a flag and values, and the
                // flags drive consolidated confirmation.
                infoObtainedDicts = new List<Dictionary<KioskSignInModules, Tuple<bool, string[]>>>();

                // If an earlier visit moved the on-screen keyboard into the web keyboard panel, it
                // is put back on the form at its fixed position (0,386) without docking. The web
                // control and both web panels are then removed and disposed, and their fields are
                // set to null so later code can check for null.
                if (keyboardControl.Parent == webKeyboardPanel)
                {
                    keyboardControl.Parent = this;
                    keyboardControl.Location = new Point(0,386);
                    keyboardControl.Dock = DockStyle.None;
                    if (web != null)
                    {
                        web.Dispose();
                        web = null;
                    }
                    if (webKeyboardPanel != null)
                    {
                        Controls.Remove(webKeyboardPanel);
                        webKeyboardPanel.Dispose();
                        webKeyboardPanel = null;
                    }
                    if(webBrowserPanel != null)
                    {
                        Controls.Remove(webBrowserPanel);
                        webBrowserPanel.Dispose();
                        webBrowserPanel = null;
                    }
                }
            }
            else panelMain.Visible = false;
            // custom page
            if (currentPage == KioskPage.customTextOnly)
            {
                // The shared text box is 480 tall on the text-only custom page and 364 everywhere
                // else. This includes the sign-in modules below that reuse panelCustomTextOnly,
                // because currentPage is signIn there.
                panelCustomTextOnly.Visible = true;
                customTextOnlyTextBox.Height = 480;
            }
            else
            {
                panelCustomTextOnly.Visible = false;
                customTextOnlyTextBox.Height = 364;
            }
            if (currentPage == KioskPage.customWImage) panelCustomWImage.Visible = true;
            else panelCustomWImage.Visible = false;
            if (currentPage == KioskPage.customLinks)
            {
                panelCustomLinks.Visible = true;
            }
            else panelCustomLinks.Visible = false;

            // These panels and overlays start hidden on every redraw; individual sign-in modules
            // below turn them back on.
            panelEndScreen.Visible = false;
            keyboardControl.Visible = false;
            swipeToScroll.Visible = false;
            tapScreen.Visible = false;


            // signing in
            resetAllSignInKioskPages();
            if (currentPage == KioskPage.signIn)
            {
                // An index past the last module means every sign-in module has been handled, so
                // the end page is shown instead.
                if ((currentModuleIndex >= currentModules.Length))
                {
                    runEndPage(false, true);
                }
                else
                {
                    // Holds the current module's XML option string; each branch reads its settings
                    // from it through the getStrFromXML and getBoolFromXML helpers.
                    string XMLmodOptions = moduleOptions[currentModules[currentModuleIndex]];
                    if (currentModules[currentModuleIndex] == KioskSignInModules.customTextOnly)
                    {
                        panelCustomTextOnly.Visible = true;
                        customTextBtnCheck.Visible = false;
                        customTextSignHere.Visible = false;
                        customTextBtnSignHere.Visible = false;
                        customTextButton.Enabled = true;
                        customTextButton.Text = "PROCEED";
                        // Title and body come from the module's "title" and "text" options; the
                        // body is drawn at 24 points in the box's current font family.
                        customTextLblTop.Text = CNIcomponent.getStrFromXML(XMLmodOptions, "title");
                        customTextOnlyTextBox.Text = CNIcomponent.getStrFromXML(XMLmodOptions, "text");
                        customTextOnlyTextBox.Font = new Font(customTextOnlyTextBox.Font.FontFamily, 24);
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.custom2ConfirmText)
                    {
                        // The "physicalSign" option picks the form of agreement. When set, a
                        // signature area and its button are shown (grey background, dark red text,
                        // in front of other controls). When not set, a check-box-style "I Agree"
                        // button is shown instead.
                        if (CNIcomponent.getBoolFromXML(XMLmodOptions, "physicalSign"))
                        {
                            customTextSignHere.Visible = true;
                            customTextBtnSignHere.Visible = true;
                            customTextBtnSignHere.BringToFront();
                            customTextBtnSignHere.BackColor = Color.LightGray;
                            customTextBtnSignHere.ForeColor = Color.DarkRed;
                            customTextBtnCheck.Visible = false;
                        }
                        else
                        {
                            customTextBtnCheck.Visible = true;
                            customTextSignHere.Visible = false;
                            customTextBtnSignHere.Visible = false;
                        }
                        // The agree text and the signature image are reset, so an agreement from
                        // an earlier patient or module does not carry over.
                        customTextBtnCheck.Text = "☐ I Agree";
                        customTextSignHere.Image = null;

                        // PROCEED starts disabled for this module; this method never enables it,
                        // so the agree or sign step has to.
                        customTextButton.Enabled = false;
                        customTextButton.Text = "PROCEED";
                        // The current patient's name is added after the configured title with " -
                        // " between them.
                        customTextLblTop.Text = CNIcomponent.getStrFromXML(XMLmodOptions, "title") + " - " + getPatName(patients[currentPatientIndex]);
                        customTextOnlyTextBox.Text = CNIcomponent.getStrFromXML(XMLmodOptions, "text");
                        customTextOnlyTextBox.Font = new Font(customTextOnlyTextBox.Font.FontFamily, 24);
                        panelCustomTextOnly.Visible = true;
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.DLScan ||
                        currentModules[currentModuleIndex] == KioskSignInModules.IdentifyDL)
                    {
                        // Both licence modules show the tap-screen overlay in front of the scan
                        // panel.
                        tapScreen.Visible = true;
                        tapScreen.BringToFront();

                        if (currentModules[currentModuleIndex] == KioskSignInModules.DLScan)
                        {
                            // DLScan is skipped for a patient whose birthday is known and whose
                            // age is under 16. A patient with no birthday on file is still asked
                            // to scan.
                            if (patients[currentPatientIndex].Birthday != null &&
                                patients[currentPatientIndex].getAge() < 16)
                            {
                                advanceToNextModule();
                                reloading = true;
                            }
                            else if (currentModuleSubStage == 0)
                            {
                                string chkLst = CNIcomponent.getStrFromXML(XMLmodOptions, "checkList");
                                // At sub-stage 0 the scan screen is shown when the "always" option
                                // is set or when dlAllInfoExistsAlready() returns false; the empty
                                // body just falls through to the display code. Otherwise the
                                // module is skipped. At other sub-stages this check is not made.
                                if (CNIcomponent.getBoolFromXML(XMLmodOptions, "always") ||
                                    !dlAllInfoExistsAlready())
                                {

                                }
                                else
                                {
                                    advanceToNextModule();
                                    reloading = true;
                                }
                            }
                        }

                        // Unless the module was skipped, the licence panel is shown with its
                        // picture. The inactivity timer is stopped while waiting for the scan, and
                        // the auto-scan timer is started.
                        if (!reloading)
                        {
                            panelSignInDL.Visible = true;
                            timeOutTimer.Stop();
                            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KioskScreen_v2));
                            signInDLPictureBox.Image = Properties.Resources.kioskScanLicense;
                            signInDLPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                            // IdentifyDL shows only the status, because no patient is known yet.
                            // DLScan puts the current patient's name on the line above the status.
                            if(currentModules[currentModuleIndex] == KioskSignInModules.IdentifyDL)
                                signInDLTextBoxStatus.Text = "Current Status: Waiting";
                            else signInDLTextBoxStatus.Text = getPatName(patients[currentPatientIndex])+Environment.NewLine+
                                    "Current Status: Waiting";
                            // Skip stays available, and Confirm stays disabled until a scan result
                            // exists.
                            signInDLBtnSkip.Enabled = true;
                            signInDLBtnConfirm.Enabled = false;
                            timerAutoScan.Start();
                        }
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.identify ||
                        currentModules[currentModuleIndex] == KioskSignInModules.signInExamined ||
                        currentModules[currentModuleIndex] == KioskSignInModules.identifyAndAdd)
                    {
                        // The plain identify module has no name-entry step. Sub-stage 0 is raised
                        // to 1, so it goes straight to the list of scheduled patients.
                        if(currentModules[currentModuleIndex] == KioskSignInModules.identify && currentModuleSubStage == 0)
                            currentModuleSubStage = 1;

                        // Sub-stage 0 shows name entry, with the on-screen keyboard visible only
                        // if the patient turned it on earlier in the visit.
                        if (currentModuleSubStage == 0)
                        {
                            keyboardControl.Visible = onScreenKeyboardIsOn;
                            keyboardControl.BringToFront();
                            tapScreen.Visible = true;
                            tapScreen.BringToFront();

                            panelSignInNameEntry.Visible = true;
                            signInIdentifyTextBoxFirstName.Text = "";
                            signInIdentifyTextBoxLastName.Text = "";
                            signInIdentifyLblTitle.Text = "Patient Name";
                            // identifyAndAdd also asks for a birth date. The month combo and the
                            // day and year buttons start at today's date; Month - 1 turns the
                            // month number 1–12 into index 0–11.
                            if (currentModules[currentModuleIndex] == KioskSignInModules.identifyAndAdd)
                            {
                                signInIdentifyComboMonth.Visible = true;
                                signInIdentifyBtnDay.Visible = true;
                                signInIdentifyBtnYear.Visible = true;
                                signInIdentifyLblDOB.Visible = true;
                                DateTime today = DateTime.Today;
                                signInIdentifyComboMonth.SelectedIndex = today.Month - 1;
                                signInIdentifyBtnDay.Text = "" + today.Day;
                                signInIdentifyBtnYear.Text = "" + today.Year;
                            }
                        }
                        else if (currentModuleSubStage > 0)
                        {
                            // Sub-stage 1 lists the matching scheduled patients, and sub-stage 2
                            // asks for a birthday check.
                            panelSignInSelection.Visible = true;

                            if (currentModuleSubStage == 1)
                            {
                                List<Patient> pats = new List<Patient>();
                                // A null result means the schedule request failed. The error text
                                // in err is shown and logged, and the form closes. The method
                                // returns before ResumeLayout and before any reload.
                                List<Schedule> schedules = getSchedulesWhileShowingLoadingMessage();
                                if (schedules == null)
                                {
                                    MessageBox.Show("Error during Admin Request - getting schedules" + Environment.NewLine + err, "Info Retrieval Error");
                                    Logger.Write("Error during Admin Request - getting schedules");
                                    Close();
                                    return;
                                }

                                // Filters the schedule list in place. Only unconfirmed, confirmed,
                                // signed-in and in-room appointments are kept, and every other
                                // status is removed. After each Remove, i-- is needed so the next
                                // item, which moved into slot i, is not skipped.
                                for(int i = 0; i < schedules.Count; i++)
                                {
                                    Schedule s = schedules[i];
                                    switch(s.getSchedStatus())
                                    {
                                        case Schedule.SchedStatus.unconfirmed:
                                        case Schedule.SchedStatus.confirmed:
                                        case Schedule.SchedStatus.signedin:
                                        case Schedule.SchedStatus.InRoom:
                                            Patient pat = null;
                                            // The patient record comes from tempPatientBuffer by
                                            // account id. If the account is not there, break only
                                            // leaves the switch: the schedule stays in the list,
                                            // but no patient is added.
                                            if (tempPatientBuffer.ContainsKey(s.acctid))
                                            {
                                                pat = tempPatientBuffer[s.acctid];
                                            }
                                            else break;

                                            // identify keeps every scheduled patient. The
                                            // name-based modules keep a patient only when the
                                            // entered name in patients[0] matches, ignoring case.
                                            // The entered first name may match the record's first
                                            // name or nickname, and the last name must match. If
                                            // patients[0] has a birthday, it must also be equal.
                                            // For example, an entry of "bob smith" matches first
                                            // name Robert, nickname Bob, last name Smith.
                                            if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
                                            {
                                                pats.Add(pat);
                                            }
                                            else
                                            {
                                                if (!((pat.patient_first_name.ToUpper() == patients[0].patient_first_name.ToUpper()
                                                    || pat.patient_nickname.ToUpper() == patients[0].patient_first_name.ToUpper())
                                                    && pat.patient_last_name.ToUpper() == patients[0].patient_last_name.ToUpper()) ||
                                                    (patients[0].birthday.HasValue && pat.birthday != patients[0].birthday))
                                                {
                                                    schedules.Remove(s);
                                                    i--;
                                                }
                                                else
                                                {
                                                    pats.Add(pat);
                                                }
                                            }
                                            break;
                                        default:
                                            schedules.Remove(s);
                                            i--;
                                            break;
                                    }
                                }

                                // With no candidates, the "noMatch" option sends the visitor to
                                // the front desk. Otherwise identify turns itself into
                                // signInExamined at sub-stage 0, which is name entry, and any
                                // other module is skipped.
                                if (pats.Count == 0)
                                {
                                    if (CNIcomponent.getBoolFromXML(XMLmodOptions, "noMatch"))
                                    {
                                        runEndPageRedirectToFrontDesk();
                                    }
                                    else
                                    {
                                        if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
                                        {
                                            currentModules[currentModuleIndex] = KioskSignInModules.signInExamined;
                                            currentModuleSubStage = 0;
                                            // The identify options are copied under the
                                            // signInExamined key, so the lookup at the top of the
                                            // sign-in branch finds options for the converted
                                            // module on the next redraw.
                                            moduleOptions.Add(KioskSignInModules.signInExamined, moduleOptions[KioskSignInModules.identify]);
                                        }
                                        else advanceToNextModule();
                                        reloading = true;
                                    }
                                }
                                else if(pats.Count == 1 && currentModules[currentModuleIndex] != KioskSignInModules.identify)
                                {
                                    if (patients.Count == 0)
                                        patients.Add(new Patient());
                                    patients[0] = pats[0];
                                    // The info dictionaries are rebuilt for the single matched
                                    // patient and consolidated confirmation is turned on. The
                                    // "signInToday" option also asks for a sign-in into the room
                                    // named by "signInRoom"; the module then advances.
                                    infoObtainedDicts = new List<Dictionary<KioskSignInModules, Tuple<bool, string[]>>>();
                                    infoObtainedDicts.Add(getInfoObtainedDictForPat(patients[0]));
                                    useConsolidatedConfirmation = true;
                                    if (CNIcomponent.getBoolFromXML(XMLmodOptions, "signInToday"))
                                    {
                                        signPatientInIfScheduled = true;
                                        signInRoom = CNIcomponent.getStrFromXML(XMLmodOptions, "signInRoom");
                                    }
                                    advanceToNextModule();
                                    reloading = true;
                                }
                                else
                                {
                                    // Several matches, or any number of matches for identify, are
                                    // shown as a list. identify has a visible first column 100
                                    // wide and shortened names. The other modules hide the first
                                    // column (width 0) and show full names in a wider column.
                                    if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
                                    {
                                        signInSelectLV.Columns.Add("", 100);
                                        signInSelectLV.Columns.Add("Name (partially censored)", 740, HorizontalAlignment.Left);
                                        signInSelectLV.Columns.Add("Appt. Time", 320, HorizontalAlignment.Right);
                                    }
                                    else
                                    {
                                        signInSelectLV.Columns.Add("", 0);
                                        signInSelectLV.Columns.Add("Name", 840, HorizontalAlignment.Left);
                                        signInSelectLV.Columns.Add("Appt. Time", 320, HorizontalAlignment.Right);
                                    }
                                    for (int i = 0; i < pats.Count; i++)
                                    {
                                        string temp = "";
                                        if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
                                        {
                                            // Shortened name: up to three letters of each name. A
                                            // name shorter than four letters shows its length
                                            // minus one, but at least one letter. "Elizabeth
                                            // Jones" becomes "Eli... Jon..."; "Ann Li" becomes
                                            // "An... L...".
                                            int index1 = (pats[i].patient_first_name.Length < 4 ?
                                                            Math.Max(pats[i].patient_first_name.Length - 1, 1) : 3);
                                            int index2 = (pats[i].patient_last_name.Length < 4 ?
                                                Math.Max(pats[i].patient_last_name.Length - 1, 1) : 3);
                                            temp = pats[i].patient_first_name.Substring(0, index1) +
                                                "... " + pats[i].patient_last_name.Substring(0, index2) + "...";
                                        }
                                        else temp = getPatName(pats[i]);
                                        // The time column reads schedules[i], so it relies on
                                        // schedules and pats lining up by index after the
                                        // filtering above.
                                        ListViewItem temp1 = new ListViewItem(new string[] { "",
                                            temp, NORMETOAdmin.displayTime(schedules[i].getStartTime()) });
                                        // The Patient is stored in the row's Tag, so the selection
                                        // handler gets the record back without another lookup.
                                        temp1.Tag = pats[i];
                                        signInSelectLV.Items.Add(temp1);
                                    }

                                    // The swipe hint is moved into the list view's parent if it
                                    // sits elsewhere. Its right edge is lined up with the list's
                                    // right edge. Its Y is the list top minus the hint height plus
                                    // 50, so its bottom edge lies 50 pixels below the list's top.
                                    if (swipeToScroll.Parent != signInSelectLV.Parent)
                                    {
                                        swipeToScroll.Parent.Controls.Remove(swipeToScroll);
                                        signInSelectLV.Parent.Controls.Add(swipeToScroll);
                                    }
                                            
                                    swipeToScroll.Location = new Point(
                                        signInSelectLV.Location.X + signInSelectLV.Size.Width - swipeToScroll.Size.Width,
                                        signInSelectLV.Location.Y - swipeToScroll.Size.Height + 50);
                                    swipeToScroll.Visible = true;
                                    swipeToScroll.BringToFront();
                                }
                            }
                            // Sub-stage 2 checks the birthday of the chosen patient. With no
                            // birthday on file there is nothing to compare against, so the module
                            // is skipped.
                            if (currentModuleSubStage == 2)
                            {
                                if (patients[0].birthday == null)
                                {
                                    advanceToNextModule();
                                    reloading = true;
                                }
                                else
                                {
                                    panelSignInSelection.Visible = false;
                                    panelSignInConfirmStuff.Visible = true;
                                    signInConfirmStuffComboMonth.Visible = true;
                                    signInConfirmStuffBtnDay.Visible = true;
                                    signInConfirmStuffBtnYear.Visible = true;
                                    signInConfirmStuffBtnNONE.Visible = false;
                                    signInConfirmStuffLblTop.Text = "Input Your Birthday";
                                    keyboardControl.Visible = onScreenKeyboardIsOn;
                                    keyboardControl.BringToFront();
                                    tapScreen.Visible = true;
                                    tapScreen.BringToFront();

                                    // The date controls start at today's date rather than the
                                    // stored birthday, so the patient has to enter it.
                                    DateTime today = DateTime.Today;
                                    signInConfirmStuffComboMonth.SelectedIndex = today.Month - 1;
                                    signInConfirmStuffBtnDay.Text = "" + today.Day;
                                    signInConfirmStuffBtnYear.Text = "" + today.Year;
                                    // The day and year button Tags must already hold a
                                    // Tuple<List<int>, int>. Item1 is kept, and Item2 is replaced
                                    // with the stored birthday's day and year.
                                    signInConfirmStuffBtnDay.Tag = new Tuple<List<int>, int>(
                                        ((Tuple<List<int>, int>)signInConfirmStuffBtnDay.Tag).Item1,
                                    ((DateTime)patients[0].birthday).Day);
                                    signInConfirmStuffBtnYear.Tag = new Tuple<List<int>, int>(
                                        ((Tuple<List<int>, int>)signInConfirmStuffBtnYear.Tag).Item1,
                                    ((DateTime)patients[0].birthday).Year);
                                }
                            }
                        }
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.rescheduleReasons)
                    {
                        // ListView.Clear removes both columns and items, so the reason list is
                        // rebuilt from scratch. The title falls back to "Select Reason" when
                        // "reasonTitle" is empty.
                        panelSignInSelection.Visible = true;
                        signInSelectLV.Clear();
                        string t = CNIcomponent.getStrFromXML(XMLmodOptions, "reasonTitle");
                        if (string.IsNullOrEmpty(t)) t = "Select Reason";
                        signInSelectLblTitle.Text = t;
                        // "reasonList" is one option string split on '|' into rows, so
                        // "Sick|Travel" gives two rows. The single column header is the current
                        // patient's name.
                        string[] lst = CSV.readCSV(CNIcomponent.getStrFromXML(XMLmodOptions, "reasonList"), false, '|');
                        signInSelectLV.Columns.Add(getPatName(patients[currentPatientIndex]) + ":", 1100, HorizontalAlignment.Left);
                        for (int i = 0; i < lst.Length; i++)
                        {
                            signInSelectLV.Items.Add(new ListViewItem(lst[i]));
                        }
                        // When several patients are signing in, the current patient's first name
                        // is added to the title.
                        if (patients.Count > 1)
                        {
                            signInSelectLblTitle.Text += " - " + patients[currentPatientIndex].patient_first_name;
                        }
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.alertsQuestions)
                    {
                        // Built the same way as the reason list, from "alertTitle" and the
                        // '|'-separated "alertList". A missing title shows a visible placeholder.
                        panelSignInSelection.Visible = true;
                        signInSelectLV.Clear();
                        string t = CNIcomponent.getStrFromXML(XMLmodOptions, "alertTitle");
                        if (string.IsNullOrEmpty(t)) t = "[QUESTION MISSING]";
                        signInSelectLblTitle.Text = t;
                        string[] lst = CSV.readCSV(CNIcomponent.getStrFromXML(XMLmodOptions, "alertList"), false, '|');
                        signInSelectLV.Columns.Add(getPatName(patients[currentPatientIndex]) + ":", 1100, HorizontalAlignment.Left);
                        for (int i = 0; i < lst.Length; i++)
                        {
                            signInSelectLV.Items.Add(new ListViewItem(lst[i]));
                        }
                        if (patients.Count > 1)
                        {
                            signInSelectLblTitle.Text += " - " + patients[currentPatientIndex].patient_first_name;
                        }
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.alertsAutoSave)
                    {
                        // Shows no screen. It adds a line made of the short date, ": " and the
                        // module's "text" option to the current patient's saved alert text, with a
                        // newline first if text is already there. It then advances and calls
                        // reload directly, without using the reloading flag.
                        if (!string.IsNullOrWhiteSpace(alertTextSaved[currentPatientIndex]))
                        {
                            alertTextSaved[currentPatientIndex] += Environment.NewLine;
                        }
                        alertTextSaved[currentPatientIndex] += DateTime.Today.ToShortDateString() + ": " +
                            CNIcomponent.getStrFromXML(moduleOptions[currentModules[currentModuleIndex]], "text");
                        advanceToNextModule();
                        reload();
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.whoIsComingIn)
                    {
                        // Runs only when the first patient is matched to a record (acctid not 0)
                        // and belongs to a family (family_id not 0). Otherwise the list stays
                        // empty and the module is skipped below.
                        if (patients[0].acctid != 0 && patients[0].family_id != 0)
                        {
                            // Schedules for localLocID are fetched and checked with
                            // quickErrorCheck, then filtered in place with the same status rule as
                            // the identify step.
                            List<Schedule> fSchedules = new List<Schedule>(
                                admin.get<Schedule[]>(out err, KioskAdminRequests.GetSchedd, localLocID.ToString(), true));
                            quickErrorCheck("Error retrieving schedules");

                            for (int i = 0; i < fSchedules.Count; i++)
                            {
                                Schedule s = fSchedules[i];
                                switch (s.getSchedStatus())
                                {
                                    case Schedule.SchedStatus.unconfirmed:
                                    case Schedule.SchedStatus.confirmed:
                                    case Schedule.SchedStatus.signedin:
                                    case Schedule.SchedStatus.InRoom:
                                        break;
                                    default:
                                        fSchedules.Remove(s);
                                        i--;
                                        break;
                                }
                            }
                            // Linked patients for the family come from a second request.
                            Patient[] patFam = admin.get<Patient[]>(out err, KioskAdminRequests.GetLinkedPatients, patients[0].family_id.ToString(), false);

                            // The list gets check boxes so several family members can be chosen.
                            // The skip button reads "Just Me", meaning nobody else is signing in.
                            panelSignInSelection.Visible = true;
                            signInSelectLV.Clear();
                            signInSelectLblTitle.Text = "Who Else Is Signing In?";
                            signInSelectBtnNotListed.Text = "Just Me";
                            signInSelectLV.CheckBoxes = true;
                            signInSelectLV.Columns.Add("Name", 900, HorizontalAlignment.Left);
                            for (int i = 0; i < patFam.Length; i++)
                            {
                                // The first patient is left out. A family member is listed only if
                                // their account id appears in the filtered schedules; the inner
                                // loop stops at the first match.
                                if (patFam[i].acctid == patients[0].acctid) continue;
                                bool b = false;
                                for (int j = 0; !b && j < fSchedules.Count; j++)
                                {
                                    if (fSchedules[j].acctid == patFam[i].acctid)
                                        b = true;
                                }
                                if (b)
                                {
                                    ListViewItem temp = new ListViewItem(getPatName(patFam[i]));
                                    temp.Tag = patFam[i];
                                    signInSelectLV.Items.Add(temp);
                                }
                            }
                        }

                        // When at least one family member is listed, the empty branch leaves the
                        // list on screen; otherwise the module is skipped.
                        if(signInSelectLV.Items.Count > 0)
                        {

                        }
                        else
                        {
                            advanceToNextModule();
                            reloading = true;
                        }
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmPatientInfo ||
                        currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPhone ||
                        currentModules[currentModuleIndex] == KioskSignInModules.ConfirmDemographics ||
                        currentModules[currentModuleIndex] == KioskSignInModules.ConfirmEmployment ||
                        currentModules[currentModuleIndex] == KioskSignInModules.Birthday ||
                        currentModules[currentModuleIndex] == KioskSignInModules.Email ||
                        currentModules[currentModuleIndex] == KioskSignInModules.MaritalStatus ||
                        currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress ||
                        currentModules[currentModuleIndex] == KioskSignInModules.PrefContact ||
                        currentModules[currentModuleIndex] == KioskSignInModules.Referral ||
                        currentModules[currentModuleIndex] == KioskSignInModules.InsuranceLogo ||
                        currentModules[currentModuleIndex] == KioskSignInModules.Sex)
                    {
                        // For the address module at sub-stage -1, every patient after the first is
                        // asked whether to share the previous patient's address. The first patient
                        // goes straight to sub-stage 0 through a redraw.
                        if (currentModuleSubStage == -1 && currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress)
                        {
                            if(currentPatientIndex > 0)
                            {
                                panelSignInConfirmYN.Visible = true;
								signInConfirmYNLblIsThisCorrect.Text = "Link Address?";
                                signInConfirmYNText.Text = "Should " + getPatName(patients[currentPatientIndex]) + "'s " +
                                    "address be the same as " + getPatName(patients[currentPatientIndex - 1]) + "'s address?";
                            }
                            else
                            {
                                currentModuleSubStage = 0;
                                reloading = true;
                            }
                        }
                        else if (currentModules[currentModuleIndex] == KioskSignInModules.InsuranceLogo)
                        {
                            // The insurance-logo screen is built by reloadInsImages, which returns
                            // whether another redraw is needed; the other helpers below return the
                            // same kind of value.
                            reloading = reloadInsImages();
                        }
                        else
                        {
                            // "ignoreIdentified" skips the module for a patient linked to a record
                            // (acctid not 0); "ignoreUnidentified" skips it for a patient with
                            // acctid 0.
                            bool optionToIgnoreIfPatIdentified =
                                CNIcomponent.getBoolFromXML(moduleOptions[currentModules[currentModuleIndex]], "ignoreIdentified"),
                                optionToIgnoreIfPatNotIdentified =
                                CNIcomponent.getBoolFromXML(moduleOptions[currentModules[currentModuleIndex]], "ignoreUnidentified");
                            if((optionToIgnoreIfPatIdentified && patients[currentPatientIndex].acctid != 0) ||
                                (optionToIgnoreIfPatNotIdentified && patients[currentPatientIndex].acctid == 0))
                            {
                                advanceToNextModule();
                                reloading = true;
                            }
                            else if (useConsolidatedConfirmation && infoObtainedDicts != null &&
                                infoObtainedDicts.Count == patients.Count && infoObtainedDicts[currentPatientIndex].Count > 0 &&
                                infoObtainedDicts.TrueForAll(d => d[currentModules[currentModuleIndex]].Item1))
                            {
                                reloading = loadConsolidatedConfirmation();
                            }
                            else
                            {
                                // Otherwise consolidated mode is turned off and its marker reset
                                // for the rest of the visit, and this module is confirmed on its
                                // own screen.
                                useConsolidatedConfirmation = false;
                                consolidatedConfirmationUpTo = (KioskSignInModules)(-1);
                                reloading = loadConfirmModule();
                            }
                        }
                    }
                    else if(currentModules[currentModuleIndex] == KioskSignInModules.authorizedUser)
                    {
                        reloading = reloadAuthorizedUser();
                    }
                    else if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance)
                    {
                        reloading = reloadInsurance();
                    }
                    else
                    {
                        // A module type with no branch here is reported to the error log, and the
                        // visit ends on the end page.
                        ErrorHandling.errorReport(this, "KioskScreen", "unrecognized signInModule " + currentModules[currentModuleIndex].ToString(), kioskErrorLogPath);
                        runEndPage();
                    }
                }
            }

            // The form is brought to the front on every redraw.
            BringToFront();
            // When a module skipped itself, the method calls itself to draw whatever is current
            // now. It returns at once, so the closing steps run in the innermost call.
            if (reloading)
            {
                reload();
                return;
            }
            else
            {
                // re-enable the confirm buttons here:
                signInConfirmStuffBtnConfirm.Enabled = true;
                signInConfirmStuffBtnNONE.Enabled = true;
                // The pending layout now runs, once every visibility and size change above is
                // done.
                ResumeLayout(true);
                // With exactly one link on the custom links page, it is selected automatically.
                if (currentPage == KioskPage.customLinks && customLinksListOfLinks.Items.Count == 1)
                {
                    customLinksListOfLinks.SelectedItem = customLinksListOfLinks.Items[0];
                }
                if (currentPage == KioskPage.MainPage)
                {
                    // On the main page with exactly one main button, the button is clicked
                    // automatically, but only when warning text or either splash text exists. The
                    // first control of the main table is passed as the sender, with no event args.
                    if (k.mainButtonDictionary.Count == 1 && ((k.warningTextExists || !string.IsNullOrWhiteSpace(k.splashText))
                        || !string.IsNullOrWhiteSpace(k.splashBottomText)))
                    {
                        mainBtn_Click(mainTable.Controls[0], null);
                    }
                }
                // The form is resized to the primary screen's bounds on every completed redraw.
                Size = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;
            }
        }
    }
}
