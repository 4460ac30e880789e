/*
 * Runs several steps of the kiosk sign-in flow on one form: offering to add an authorized user,
 * choosing insurance cards and stepping through their fields, building a consolidated confirmation
 * screen, loading the location's schedules on a worker, and showing the yes/no or data-entry panel
 * for each confirmation module. Most steps read their settings from the XML in moduleOptions for
 * the current entry of currentModules. They track progress in the shared fields
 * currentModuleIndex, currentModuleSubStage, currentPatientIndex and currentInsuranceField. The
 * bool-returning steps mostly either show a panel and return false to wait for input, or change
 * that state (often through advanceToNextModule) and return true. Insurance is walked field by
 * field through Patient.ifields and card by card through the names in patDefaults[13], and a
 * negative substage marks a card whose addition must first be asked about.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using normeto.libs;
using System.ComponentModel;
using System.Threading;
using System.Text.RegularExpressions;
using normeto.opti.utilities;
using normeto.opti.twain;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Substage 0 decides whether to offer adding an authorized user and shows the yes/no
        /// question; substage 1 shows the name-entry panel with the on-screen keyboard. Returns
        /// true only when it skipped to the next module.
        /// </summary>
        private bool reloadAuthorizedUser()
        {
            if (currentModuleSubStage == 0)
            {
                // With more than one patient signing in together, the step is skipped outright and
                // this patient's slot is cleared.
                if (patients.Count > 1)
                {
                    authUserDT[currentPatientIndex] = null;
                    advanceToNextModule();
                    return true;
                }
                // The lookup only runs for an account with a positive acctid; otherwise whatever
                // authUserDT already holds for this slot is used below.
                if (patients[currentPatientIndex].acctid > 0)
                {
                    authUserDT[currentPatientIndex] = admin.get<DataTable>(out err, KioskAdminRequests.AuthUser, patients[currentPatientIndex].acctid.ToString(), false);
                    quickErrorCheck("Error retrieving authorized users");
                }
                // Only a non-null table with zero rows skips the step; a null table or one with
                // rows falls through to the yes/no question.
                if (authUserDT[currentPatientIndex] != null && authUserDT[currentPatientIndex].Rows.Count == 0)
                {
                    authUserDT[currentPatientIndex] = null;
                    advanceToNextModule();
                    return true;
                }
                panelSignInConfirmYN.Visible = true;
                signInConfirmYNLblIsThisCorrect.Text = "Add Authorized User?";
                signInConfirmYNText.Text = getPatName(patients[currentPatientIndex]) + ":" + Environment.NewLine + "You don't have any other person listed as being authorized to view your medical information." + Environment.NewLine + "Would you like to add one?";
            }
            else if (currentModuleSubStage == 1)
            {
                keyboardControl.Visible = true;
                keyboardControl.BringToFront();
                panelSignInNameEntry.Visible = true;
                signInIdentifyLblTitle.Text = "Name of Authorized";
                // Both boxes are emptied on each visit, so the panel starts blank even if it was
                // filled earlier in the session.
                signInIdentifyTextBoxFirstName.Text = "";
                signInIdentifyTextBoxLastName.Text = "";
            }
            return false;
        }

        /// <summary>
        /// On the first pass (progress slot 0 still No1stWizard) it builds a checklist of the cards
        /// enabled in insTabCheckList. On later passes it moves currentModuleSubStage to the next
        /// card marked WillDo and runs data entry for it, ending the module when none is left.
        /// </summary>
        private bool reloadInsImages()
        {
            if (moreInsProgress[currentPatientIndex][0] == KioskMoreInsProgress.No1stWizard) //haven't done the basic tab stuff yet
            {
                string currentXML = moduleOptions[currentModules[currentModuleIndex]];
                string cardsToShowXML = CNIcomponent.getStrFromXML(currentXML, "insTabCheckList");
                signInSelectLV.Clear();
                signInSelectLV.CheckBoxes = true;
                signInSelectLV.Columns.Add(getPatName(patients[currentPatientIndex]) + " - Check Off Each Card You Have With You", 1200);
                // Card i is offered only when insTabCheckList has a true entry keyed by i as text,
                // and i is kept in Tag so the selection can be mapped back to its card.
                for (int i = 0; i < patDefaults[13].Length; i++)
                {
                    if (CNIcomponent.getBoolFromXML(cardsToShowXML, i.ToString()))
                    {
                        ListViewItem currentInsLI = new ListViewItem(patDefaults[13][i]);
                        currentInsLI.Tag = i;
                        signInSelectLV.Items.Add(currentInsLI);
                    }
                }
                // With no enabled cards there is nothing to ask, so the module is skipped.
                if (signInSelectLV.Items.Count == 0)
                {
                    advanceToNextModule();
                    return true;
                }
                signInSelectLblTitle.Text = "Insurance Cards?";
                panelSignInSelection.Visible = true;
                // With exactly one card offered, it is checked and submitted through the Select
                // button's click handler, so the patient never has to pick from a one-item list.
                if (signInSelectLV.Items.Count == 1)
                {
                    signInSelectLV.Items[0].Checked = true;
                    signInSelectBtnSelect.PerformClick();
                }
            }
            else
            {
                // Skips every card not marked WillDo; e.g. with three names, substage 1, and slots
                // 1 and 2 not WillDo, the substage reaches 3 and the module ends below.
                while (currentModuleSubStage < patDefaults[13].Length && moreInsProgress[currentPatientIndex][currentModuleSubStage] != KioskMoreInsProgress.WillDo)
                    currentModuleSubStage++;
                if (currentModuleSubStage >= patDefaults[13].Length)
                {
                    advanceToNextModule();
                    return true;
                }
                else
                    return runConfirmationDataEntry();
            }
            return false;
        }//End reloadInsImages

        /// <summary>
        /// For each patient, collects the confirmation lines of consecutive modules from the
        /// current one onward and shows them all on one yes/no panel. Collection continues only
        /// while every patient's Item1 flag for the module is true, and stops at the first module
        /// where any flag is false. Returns true and turns useConsolidatedConfirmation off when
        /// nothing was collected; otherwise returns false with the panel filled.
        /// </summary>
        private bool loadConsolidatedConfirmation()
        {
            panelSignInConfirmYN.Visible = true;
            //all this instantiation only happens once:
            if (signInConfirmYNText.Parent != swipeToScroll.Parent)
            {
                // Moves the scroll control into the text box's container so the location below is
                // in the same coordinates; the Parent check keeps the move from repeating.
                swipeToScroll.Parent.Controls.Remove(swipeToScroll);
                signInConfirmYNText.Parent.Controls.Add(swipeToScroll);
            }
            // Puts the control flush with the text box's right edge and 50 pixels lower than its
            // own height above the box; e.g. a box at (100,200) with width 600 and a 40x60 control
            // gives (660,190).
            swipeToScroll.Location = new Point(signInConfirmYNText.Location.X + signInConfirmYNText.Size.Width - swipeToScroll.Size.Width,
                signInConfirmYNText.Location.Y - swipeToScroll.Size.Height + 50);
            swipeToScroll.Visible = true;
            swipeToScroll.BringToFront();


            // Each patient's list starts with a header line holding the long name, so a count of 1
            // later means no module lines were added.
            List<List<string>> myStrings = new List<List<string>>();
            for (int patIndex = 0; patIndex < patients.Count; patIndex++)
            {
                myStrings.Add(new List<string>());
                myStrings[patIndex].Add(getPatNameLong(patients[patIndex]) + ":");
            }
            for (int i = currentModuleIndex; i < currentModules.Length; i++)
            {
                // The module's lines are added only when its "missing" option is off.
                if (infoObtainedDicts.TrueForAll(d => d[currentModules[i]].Item1))
                {
                    if (!CNIcomponent.getBoolFromXML(moduleOptions[currentModules[i]], "missing"))
                        for (int patIndex = 0; patIndex < patients.Count; patIndex++)
                            myStrings[patIndex].AddRange(infoObtainedDicts[patIndex][currentModules[i]].Item2);
                    // Updated even when the lines were left out, so it marks the last module this
                    // screen covers.
                    consolidatedConfirmationUpTo = currentModules[i];
                }
                else
                    break;
            }//End for currentModuleIndex
            // Only the first patient's list is checked for having just its header line.
            if (myStrings[0].Count == 1) //nothing accumulated
            {
                useConsolidatedConfirmation = false;
                return true;
            }
            signInConfirmYNText.Clear();
            // Each patient's block is its header and lines, one per line, followed by a blank line
            // before the next patient.
            for (int patIndex = 0; patIndex < myStrings.Count; patIndex++)
            {
                for (int strIndex = 0; strIndex < myStrings[patIndex].Count; strIndex++)
                    signInConfirmYNText.Text += myStrings[patIndex][strIndex] + Environment.NewLine;
                signInConfirmYNText.Text += Environment.NewLine;
            }
            return false;

        }//End loadConsolidatedConfirmation

        /// <summary>
        /// Builds, for one patient, a map from every module in currentModules to a pair of a flag
        /// and the lines from grabInfoForConfirmation. While insListsMade is false it also fills
        /// the shared currentInsIDList and currentInsPlanList from this patient; later calls, even
        /// for other patients, reuse those lists until the flag is cleared.
        /// </summary>
        private Dictionary<KioskSignInModules, Tuple<bool, string[]>> getInfoObtainedDictForPat(Patient p)
        {
            Dictionary<KioskSignInModules, Tuple<bool, string[]>> infoObtainedDict = new Dictionary<KioskSignInModules, Tuple<bool, string[]>>();
            //I don't have a wrapper for Insurance, and we don't want a wrapper variable anyway
            if (!insListsMade)
            {
                insListsMade = true;
                currentInsIDList = new List<int>();
                currentInsPlanList = new List<int>();
                // Slots 0 through 11 of both lists are read from the patient.
                for (int i = 0; i < 12; i++)
                {
                    currentInsIDList.Add(p.getInsuranceId(i));
                    currentInsPlanList.Add(p.getInsurancePlanId(i));
                }
            }
            for (int i = 0; i < currentModules.Length; i++)
            {
                bool missing, incorrect;
                string[] toReturn = grabInfoForConfirmation(currentModules[i], p, out missing, out incorrect);
                // When a module reports both missing and incorrect, the stored flag is false; it
                // is true only for missing and not incorrect.
                if (missing && incorrect)
                    missing = false;
                // Dictionary.Add throws ArgumentException if currentModules lists the same module
                // twice.
                infoObtainedDict.Add(currentModules[i], new Tuple<bool, string[]>(missing, toReturn));
            }//end for all modules
            return infoObtainedDict;
        }

        /// <summary>
        /// Starts loadSchedBW_DoWork on a worker and blocks the UI thread until it sets
        /// buffersBuilt, repainting the panel by hand so the loading text keeps changing. Returns
        /// tempScheduleBuffer; tempPatientBuffer is filled as a side effect for the caller to use.
        /// </summary>
        private List<Schedule> getSchedulesWhileShowingLoadingMessage()
        {
            List<Schedule> toreturn = new List<Schedule>();
            signInSelectTextBoxLowerLoading.Text = "Gathering Appointments...";
            signInSelectPanelLoading.Visible = true;
            panelSignInSelection.Refresh();
            NorroZo schedulesBW = new NorroZo();
            schedulesBW.DoWork += new DoWorkEventHandler(loadSchedBW_DoWork);
            schedulesBW.RunWorkerAsync();
            int waitTime = 0;
            // Cleared so that the loops below and the worker's own loop all wait for a fresh
            // result.
            buffersBuilt = false;
            // Waits up to 330 ticks of 200 ms, about 66 seconds, switching message every 31 ticks;
            // e.g. tick 62 shows index 2. Once the index passes the end of loadingApptMessages,
            // the apology text is shown.
            while (!buffersBuilt && waitTime < 330)
            {
                waitTime++;
                int thisMessageNum = waitTime / 31;
                if (thisMessageNum >= loadingApptMessages.Length)
                    signInSelectTextBoxLowerLoading.Text = "Our apologies - this is taking longer than expected.";
                else
                    signInSelectTextBoxLowerLoading.Text = loadingApptMessages[thisMessageNum];
                // Refresh forces a repaint because the UI thread is sleeping here and does not
                // process paint messages.
                panelSignInSelection.Refresh();
                System.Threading.Thread.Sleep(200);
            }
            // After those 66 seconds the wait goes on without further text updates until the
            // worker finishes.
            while (!buffersBuilt)
            { System.Threading.Thread.Sleep(200); } //In theory, this will return a list of schedules and patients
            toreturn = tempScheduleBuffer;
            signInSelectPanelLoading.Visible = false; //Doesn't seem to work when done in the loadSchedBW_DoWork_Done method
            return toreturn;
        }

        /// <summary>
        /// Runs on the worker: fetches the schedules for localLocID, then fetches every distinct
        /// patient with acctid above 1 found in them in one request, keyed by acctid in
        /// tempPatientBuffer. Setting buffersBuilt releases the UI thread waiting in
        /// getSchedulesWhileShowingLoadingMessage.
        /// </summary>
        private void loadSchedBW_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!buffersBuilt)//we may not actually need this but anything dowork related is built to return stuff until all the other stuff is done.
            {
                tempScheduleBuffer = new List<Schedule>(admin.get<Schedule[]>(out err, KioskAdminRequests.GetSchedd, localLocID.ToString(), false));//Yes, "localLocID"
                tempPatientBuffer = new Dictionary<int, Patient>();
                if (tempScheduleBuffer != null)
                {
                    List<int> patIdToDLList = new List<int>();
                    foreach (Schedule currentSched in tempScheduleBuffer)
                    {
                        // Account IDs of 0 and 1 are not looked up, and each ID is requested once
                        // no matter how many appointments share it.
                        if (currentSched.acctid > 1 && !tempPatientBuffer.Keys.Contains(currentSched.acctid))
                            if (!patIdToDLList.Contains(currentSched.acctid))
                                patIdToDLList.Add(currentSched.acctid);
                    }
                    if (patIdToDLList.Count > 0)
                    {
                        // The whole ID list is sent as JSON text in a single GetPatients request.
                        Patient[] patArray = admin.get<Patient[]>(out err, KioskAdminRequests.GetPatients, Utilities.obj2json(patIdToDLList.ToArray()), false);
                        foreach (Patient patItem in patArray)
                            tempPatientBuffer.Add(patItem.acctid, patItem);
                    }
                    // The UI thread reads tempScheduleBuffer only after seeing this flag, so it is
                    // set once both buffers are filled.
                    buffersBuilt = true;
                }

            }
        }

        /// <summary>
        /// Asks whether to add the insurance named at the given index of patDefaults[13] for the
        /// current patient, setting addingInsuranceNow before the shared yes/no panel is shown. An
        /// index past the end skips to the next module and returns true.
        /// </summary>
        private bool askAboutMoreInsurance(int index)
        {
            if (index >= patDefaults[13].Length) //no insurance names
            {
                advanceToNextModule();
                return true;
            }
            addingInsuranceNow = true;
            panelSignInConfirmYN.Visible = true;
            signInConfirmYNLblIsThisCorrect.Text = "Add Insurance?";
            signInConfirmYNText.Text = "Would you like to add " + patDefaults[13][index] + " insurance for " + getPatName(patients[currentPatientIndex]) + "?";
            return false;
        }

        /// <summary>
        /// True when every Patient.ifields value switched on in the module's checkList, keyed by
        /// its integer value as text, has a non-empty value on the current card.
        /// </summary>
        private bool insAllInfoExistsAlready()
        {
            string moduleXml = moduleOptions[currentModules[currentModuleIndex]];
            string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
            for (int i = 0; i < Enum.GetNames(typeof(Patient.ifields)).Length; i++)
            {
                if (CNIcomponent.getBoolFromXML(checkListXml, i.ToString()))
                {
                    if (!currentPatientHasSpecificInsInfo((Patient.ifields)i))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the card at currentModuleSubStage, so the substage must already be a non-negative
        /// card index.
        /// </summary>
        private bool currentPatientHasSpecificInsInfo(Patient.ifields i)
        {
            return !String.IsNullOrEmpty(patients[currentPatientIndex].getPatientInsValue(i, currentModuleSubStage));
        }

        /// <summary>
        /// Handles one field of one insurance card for the current patient. When a card is starting
        /// (field insid), the substage is moved past cards not enabled in insTabCheckList; a
        /// negative substage -(k+1) stands for card k. The module ends past the last card. If the
        /// current field is wanted, the confirm screen is loaded; otherwise advanceInsurance moves
        /// to the next field and true is returned so the caller calls back.
        /// </summary>
        private bool reloadInsurance() //note: called directly by a registration module - meaning this is registration && "NewInsurance"
        {
            string moduleXML = moduleOptions[currentModules[currentModuleIndex]];

            if (currentInsuranceField == Patient.ifields.insid) //The only way this should happen is when the method first starts
            {
                string cardsToShowXML = CNIcomponent.getStrFromXML(moduleXML, "insTabCheckList");
                if (currentModuleSubStage < 0) //This means it has been called back by a daughter method "askAboutMoreInsurance"
                {
                    // For the negative form the card index is -sub-1, so decrementing moves to the
                    // next card; e.g. sub -2 (card 1) not enabled becomes -3 (card 2).
                    while (currentModuleSubStage * -1 - 1 < patDefaults[13].Length && !CNIcomponent.getBoolFromXML(cardsToShowXML, (currentModuleSubStage * -1 - 1).ToString()))
                        currentModuleSubStage--;
                }
                else
                {
                    while (currentModuleSubStage < patDefaults[13].Length && !CNIcomponent.getBoolFromXML(cardsToShowXML, currentModuleSubStage.ToString()))
                        currentModuleSubStage++;
                }
            }

            // Either form past the last card ends the module; e.g. with four names, sub 4 or sub
            // -5 both stop here.
            if (currentModuleSubStage >= patDefaults[13].Length || currentModuleSubStage * -1 - 1 >= patDefaults[13].Length)
            {
                //This means we have more substages than insurance names: we have arrived at the end of the insurance names
                advanceToNextModule();
                return true;
            }
            // For the negative form, a card with ID 0 or below is first offered for adding, unless
            // the module sets patientDontFix; otherwise the substage becomes the plain card index
            // again.
            if (currentModuleSubStage < 0)
            {
                //This means we start reloading for an open insurance that has been detected to exist
                if (!CNIcomponent.getBoolFromXML(moduleXML, "patientDontFix") && currentInsIDList[currentModuleSubStage * -1 - 1] <= 0)
                {
                    return askAboutMoreInsurance(currentModuleSubStage * -1 - 1);
                }
                else
                    currentModuleSubStage = currentModuleSubStage * -1 - 1;
            }
            // Fills the ID and plan slots from the current patient unless already filled;
            // advanceInsurance clears the flag after each finished card.
            if (!insListsMade)
            {
                insListsMade = true;
                currentInsIDList = new List<int>();
                currentInsPlanList = new List<int>();
                for (int i = 0; i < 12; i++)
                {
                    currentInsIDList.Add(patients[currentPatientIndex].getInsuranceId(i));
                    currentInsPlanList.Add(patients[currentPatientIndex].getInsurancePlanId(i));
                }
            }

            // An unwanted field is passed over, and the true return brings the caller back for the
            // next field.
            if (insuranceFieldWanted(currentInsuranceField, moduleXML))
                return loadConfirmModule();
            advanceInsurance();
            return true;
        }

        /// <summary>
        /// Reads the module's checkList entry for the field's integer value. policy_group is also
        /// treated as wanted when unchecked, if either none of the listed p_ fields is wanted or
        /// insplanid is wanted, because &amp;&amp; binds before || in that test; otherwise it is
        /// false.
        /// </summary>
        private bool insuranceFieldWanted(Patient.ifields insField, string xml)
        {
            if (insField == Patient.ifields.policy_group) //Group number is a special case, since high-deductible custom plans are sometimes without group numbers at other sites
            {
                if (CNIcomponent.getBoolFromXML(CNIcomponent.getStrFromXML(xml, "checkList"), ((int)insField).ToString()))
                    return true; //this module definitely wants group number
                else //this module thinks it doesn't want group number. Let's see why:
                    if (!insuranceFieldWanted(Patient.ifields.p_allotEff, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_allotExp, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_bd, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_name, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_ph, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_name, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_sex, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_ssn, xml)
                        && !insuranceFieldWanted(Patient.ifields.p_InsRelation, xml)
                        || insuranceFieldWanted(Patient.ifields.insplanid, xml)
                        )
                        return true;//Because it still needs group number - both the other checks that don't explicitly want it need to run
                    else
                        return false; //Because all the other fields we definitely don't need, so why would we need the group number field?
            }
            string checkListOfFields = CNIcomponent.getStrFromXML(xml, "checkList");
            return CNIcomponent.getBoolFromXML(checkListOfFields, ((int)insField).ToString());
        }

        /// <summary>
        /// Moves currentInsuranceField on through nextIField. Reaching SPACE ends the card:
        /// ins_last_change_date gets today's date, the field resets to insid, and the substage
        /// moves to the next card. Past the last name this ends the module; if the next card's ID
        /// is 0, the substage becomes -(k+1) so reloadInsurance asks about it. Example: finishing
        /// card 1 when card 2's ID is 0 gives substage -3.
        /// </summary>
        private void advanceInsurance()
        {
            string xml = moduleOptions[currentModules[currentModuleIndex]];
            currentInsuranceField = nextIField(currentInsuranceField);
            if (currentInsuranceField == Patient.ifields.SPACE)
            {
                patients[currentPatientIndex].setPatientInsValue(Patient.ifields.ins_last_change_date, currentModuleSubStage, NORMETOAdmin.displayDate(DateTime.Today));
                currentModuleSubStage++;
                currentInsuranceField = Patient.ifields.insid;
                fixInsurance = false;
                insListsMade = false;
                if (currentModuleSubStage >= patDefaults[13].Length)
                {
                    currentModuleSubStage = 0;
                    advanceToNextModule();
                }
                else if (currentInsIDList[currentModuleSubStage] == 0)
                {
                    if (currentModuleSubStage < patDefaults[13].Length)
                    {
                        currentModuleSubStage = currentModuleSubStage * -1;
                        currentModuleSubStage--;
                    }
                    else
                    {
                        currentModuleSubStage = 0;
                        advanceToNextModule();
                    }
                }
            }
            else if (currentModuleSubStage < patDefaults[13].Length && currentModuleSubStage >= 0 && currentInsIDList[currentModuleSubStage] == Int32.MinValue)
            {
                // An ID of Int32.MinValue on the current card is replaced by 0, and fixInsurance
                // is set so loadConfirmModule goes to data entry instead of the yes/no question.
                currentInsIDList[currentModuleSubStage] = 0;
                fixInsurance = true;
            }
        }//End advanceInsurance

        /// <summary>
        /// False for a patient with no account or with no stored card photos; otherwise true only
        /// when every KioskDLCheckList index enabled in checkList passes
        /// currentPatientHasSpecificDLInfo. Each call makes a new photo request to admin.
        /// </summary>
        private bool dlAllInfoExistsAlready()
        {
            if (patients[currentPatientIndex].acctid == 0)
                return false;
            string moduleXml = moduleOptions[currentModules[currentModuleIndex]];
            string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
            List<Image> photos = admin.get<List<Image>>(out err, KioskAdminRequests.GetPatCardPhotos, patients[currentPatientIndex].acctid.ToString(), false);
            quickErrorCheck("Error retrieving patient photos");
            if (photos == null || photos.Count == 0)
                return false;
            for (int i = 0; i < Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
            {
                if (CNIcomponent.getBoolFromXML(checkListXml, i.ToString()))
                {
                    if (!currentPatientHasSpecificDLInfo((KioskDLCheckList)i))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For substages above 0, a substage whose checkList item is off for the current module is
        /// skipped by incrementing it and returning true, so the caller reloads. After that, one of
        /// three screens is shown: the typing panel when otherSelectedNowItsTimeToType is set, the
        /// yes/no summary at substage 0 unless fixInsurance is set, or data entry.
        /// </summary>
        private bool loadConfirmModule() //returning true means all is well
        {
            string moduleXml = moduleOptions[currentModules[currentModuleIndex]];
            if (currentModuleSubStage > 0)
            {
                if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPhone)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        // Substages 1 to 4 map to Home, Cell, Work and Other; e.g. substage 2 with
                        // Cell unchecked becomes 3. An empty checkList skips no substage.
                        if (currentModuleSubStage == 1 && !CNIcomponent.getBoolFromXML(checkListXml, "Home")
                            || currentModuleSubStage == 2 && !CNIcomponent.getBoolFromXML(checkListXml, "Cell")
                            || currentModuleSubStage == 3 && !CNIcomponent.getBoolFromXML(checkListXml, "Work")
                            || currentModuleSubStage == 4 && !CNIcomponent.getBoolFromXML(checkListXml, "Other")
                            )
                        { currentModuleSubStage++; return true; }
                    }
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        if (currentModuleSubStage == 1 && !CNIcomponent.getBoolFromXML(checkListXml, "State")
                            || currentModuleSubStage == 2 && !CNIcomponent.getBoolFromXML(checkListXml, "City")
                            || currentModuleSubStage == 3 && !CNIcomponent.getBoolFromXML(checkListXml, "ZIP")
                            || currentModuleSubStage == 4 && !CNIcomponent.getBoolFromXML(checkListXml, "Address")
                            )
                        { currentModuleSubStage++; return true; }
                    }
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "insTabCheckList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        // Insurance substage i+1 maps to card i in insTabCheckList.
                        for (int i = 0; i < patDefaults[13].Length; i++) //patDefaultInsuranceNames.Length
                        {
                            if (currentModuleSubStage == i + 1 && !CNIcomponent.getBoolFromXML(checkListXml, i.ToString()))
                            { currentModuleSubStage++; return true; }
                        }
                    }
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmPatientInfo)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        if (currentModuleSubStage == 1 && !CNIcomponent.getBoolFromXML(checkListXml, "Title")
                            || currentModuleSubStage == 2 && !CNIcomponent.getBoolFromXML(checkListXml, "FirstLast")
                            || currentModuleSubStage == 3 && !CNIcomponent.getBoolFromXML(checkListXml, "Middle")
                            || currentModuleSubStage == 4 && !CNIcomponent.getBoolFromXML(checkListXml, "Suffix")
                            || currentModuleSubStage == 5 && !CNIcomponent.getBoolFromXML(checkListXml, "Nickname")
                            )
                        { currentModuleSubStage++; return true; }
                    }
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmDemographics)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        if (
                            currentModuleSubStage == 1 && !CNIcomponent.getBoolFromXML(checkListXml, "language")
                            || currentModuleSubStage == 2 && !CNIcomponent.getBoolFromXML(checkListXml, "race")
                            || currentModuleSubStage == 3 && !CNIcomponent.getBoolFromXML(checkListXml, "ethnicity")
                            || currentModuleSubStage == 4 && !CNIcomponent.getBoolFromXML(checkListXml, "smokingStatus")
                            )
                        { currentModuleSubStage++; return true; }
                    }
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmEmployment)
                {
                    string checkListXml = CNIcomponent.getStrFromXML(moduleXml, "checkList");
                    if (!String.IsNullOrEmpty(checkListXml))
                    {
                        if (
                            currentModuleSubStage == 1 && !CNIcomponent.getBoolFromXML(checkListXml, "employment")
                            || currentModuleSubStage == 2 && !CNIcomponent.getBoolFromXML(checkListXml, "employer")
                            )
                        { currentModuleSubStage++; return true; }
                    }
                }
            } //end if currentModuleSubStage > 0
            // fixInsurance only matters inside the Insurance module, so it is dropped when any
            // other module reaches this point.
            if (fixInsurance && currentModules[currentModuleIndex] != KioskSignInModules.Insurance)
                fixInsurance = false;
            if (otherSelectedNowItsTimeToType)
            {//currentModuleSubStage != 0 meanas you don't see one
                panelSignInConfirmStuff.Visible = true;
                signInConfirmStuffBtnNONE.Visible = true; //don't want to reset this default, since we have at least one different case
                signInConfirmStuffTextBox1.Visible = true;
                KioskConfirmDataEntryWrapper confDataE = getConfirmEntryForThisModuleAndSubStage();
                signInConfirmStuffLblTop.Text = confDataE.title;
                if (patients.Count > 1) //Just display, don't name it specifically
                    signInConfirmStuffLblTop.Text += "-" + patients[currentPatientIndex].patient_first_name;
                keyboardControl.Visible = onScreenKeyboardIsOn;
                keyboardControl.BringToFront();
                signInConfirmStuffTextBox1.Focus();
                // The change handler is called directly with null sender and args, so it runs once
                // for the newly shown panel.
                signInConfirmStuff_changeEnabled(null, null);
            }
            else if (currentModuleSubStage == 0 && !fixInsurance) //time to show for yes/no
            {
                keyboardControl.Visible = false;
                bool missing, incorrect;
                string[] stringsToDisplay = grabInfoForConfirmation(currentModules[currentModuleIndex], patients[currentPatientIndex], out missing, out incorrect);
                if (CNIcomponent.getBoolFromXML(moduleXml, "missing") && missing) //Don't whine about it, just skip the module
                { advanceToNextModule(); return true; }
                // An incorrect result never shows the yes/no panel. With patientDontFix, a MISSING
                // note is added and the module skipped; otherwise Insurance sets fixInsurance and
                // other modules go to substage 1, returning true so the caller reloads into data
                // entry.
                if (incorrect)
                {
                    if (CNIcomponent.getBoolFromXML(moduleXml, "patientDontFix")) //no case any more where we need this check
                    { addNote("MISSING: " + signInConfirmationModuleToString(currentModules[currentModuleIndex])); advanceToNextModule(); return true; }
                    else
                    {
                        if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance) fixInsurance = true;
                        else currentModuleSubStage = 1;
                        return true;
                    }
                }
                else
                {
                    panelSignInConfirmYN.Visible = true;
                    signInConfirmYNText.Text = getPatName(patients[currentPatientIndex]) + ":";
                    foreach (string s in stringsToDisplay)
                        signInConfirmYNText.Text += Environment.NewLine + s;
                    signInConfirmYNBtnYes.Focus();
                }
            }
            else //it's time to ask for a change
            {
                // With patientDontFix set, nothing is edited: an INCORRECT note is added and the
                // module skipped.
                if (CNIcomponent.getBoolFromXML(moduleXml, "patientDontFix"))
                { addNote("INCORRECT: " + signInConfirmationModuleToString(currentModules[currentModuleIndex])); advanceToNextModule(); return true; }
                else
                    return runConfirmationDataEntry();
            }//End else it's time to for a change
            return false;
        }
        /// <summary>
        /// Returns the enum name without its 7-character "Confirm" prefix, e.g. ConfirmDemographics
        /// gives Demographics; a name without that prefix, such as Insurance, gives "Error".
        /// </summary>
        private string signInConfirmationModuleToString(KioskSignInModules kioskSignInModule)
        {//This exists because I don't want to go back through the whole addNote system now that I have two possible messages. I'll just decipher between the two here
            string toreturn = "Error";
            if (Enum.GetName(typeof(KioskSignInModules), kioskSignInModule).StartsWith("Confirm"))
                toreturn = Enum.GetName(typeof(KioskSignInModules), kioskSignInModule).Substring(7); //Performs better than replace
            return toreturn;
        }//End signInConfirmationModuleToString
    }
}
