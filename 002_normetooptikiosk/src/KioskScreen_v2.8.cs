/*
 * Runs the scanner-driven steps of the kiosk sign-in: the driver's license step, the
 * insurance-card step and the Yes/No confirmation screens. signInScanImage_Click runs the scanner
 * routine under a lock, from a button press or from the auto-scan timer. twainScan then takes the
 * outcome as a Boolean sender, loads the saved page images and hands insurance modules to
 * twainInsurance. For license modules it parses the copied license text with parsePatient and its
 * helpers, and stores the parsed patient and per-field read flags in the picture box Tag.
 * signInDLBtnConfirm_Click reads that Tag back to merge fields into patients and append
 * confirmation modules. Every handler works on the shared module list, module and patient indexes,
 * sub-stage and moduleOptions, and calls reload() after changing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Globalization;
using normeto.libs;
using normeto.opti.utilities;

using txt = System.String;
using System.Text;
using System.Collections.Concurrent;
using normeto.opti;
using normeto.opti.twain;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        #region Patient Sign Ins

        private void twainScan(object sender, EventArgs e)
        {
            // The sender carries a success flag: a non-Boolean sender or false takes this failure
            // branch, and only a true value goes on to read the scanned pages.
            if (!(sender != null && sender is Boolean) || !((Boolean)sender))
            {
                // Without perpetual scanning a failed scan returns with no message and changes no
                // buttons.
                if (isPerpetualScanningSet())
                {
                    // An automatic attempt fails quietly and the timer is restarted to try again;
                    // only a scan the user started shows a status message.
                    if (scanIsAuto)
                    {
                        scanIsAuto = false;
                        timerAutoScan.Start();
                    }
                    else
                    {
                        signInDLBtnConfirm.Enabled = false;
                        signInDLBtnSkip.Enabled = true;
                        signInDLTextBoxStatus.Text = "Current Status: Unable to read the text on the license. Please press the image again or press \"Skip.\"";
                    }
                }

                return;
            }

            // Insurance modules use the same scanner callback, but their pages go to the insurance
            // picture boxes, so they are handled separately.
            if(currentModules[currentModuleIndex] == KioskSignInModules.Insurance || currentModules[currentModuleIndex] == KioskSignInModules.InsuranceScanAndExit)
            {
                twainInsurance(sender, e);
                return;
            }

            // Disposes the shared scanner session's data source manager and clears the reference,
            // so the session is not reused after this scan.
            if (MainFrame.twain != null)
            {
                MainFrame.twain._dataSourceManager.Dispose();
                MainFrame.twain = null;
            }

            // Clears the previous front and back images for this patient first, so a failed read
            // cannot leave an older license image in place.
            dlFront[currentPatientIndex] = null;
            dlBack[currentPatientIndex] = null;

            // Pages are saved as the temp name followed by the page index and ".jpg", so index 0
            // holds the front of the card and index 1 the back.
            int n = 0;
            string twaintempdir = temptwain_filename;
            string f = twaintempdir + n + ".jpg";
            // Reaching this file means the scan produced an image, so the inactivity timer is
            // stopped.
            if (normeto.libs.File.fileExists(f))
            {
                timeOutTimer.Stop();
                dlFront[currentPatientIndex] = normeto.libs.File.getBytesFromFile(f, false);
                normeto.libs.File.deleteFile(f);
                // On the first successful scan with no settings file present, the operator is
                // asked once and the answer is stored as "true|true" or "true|false".
                if (!System.IO.File.Exists(Utilities.rootDir + @"\kioskSet.ini"))
                {
                    string What = "true|";
                    if (MessageBox.Show("Would you like to turn on perpetual scanning?" + Environment.NewLine + "(If not sure, press \"No\")", "Perpetual Scanning?", MessageBoxButtons.YesNo) == DialogResult.Yes) What += "true";
                    else What += "false";
                    System.IO.File.WriteAllText(Utilities.rootDir + @"\kioskSet.ini", What);
                }
            }
            n++;
            f = twaintempdir + n + ".jpg";
            // The second page is only deleted, not kept. If the first page was missing but this
            // one exists, a settings file holding just "true" is written.
            if (normeto.libs.File.fileExists(f))
            {
                normeto.libs.File.deleteFile(f);
                if (!System.IO.File.Exists(Utilities.rootDir + @"\kioskSet.ini")) System.IO.File.WriteAllText(Utilities.rootDir + @"\kioskSet.ini", "true");
            }
            
            // A DLScan step with an empty checklist has nothing to verify, so the clipboard text
            // is not required for it to succeed.
            bool patientInfoFakeAndShouldBeIgnored = currentModules[currentModuleIndex] == KioskSignInModules.DLScan && string.IsNullOrEmpty(CNIcomponent.getStrFromXML(moduleOptions[KioskSignInModules.DLScan], "checkList"));
            // The license text is taken from the clipboard. It counts as a read only when it
            // contains the "Cardholder Info" marker.
            string txtToCopy = Clipboard.GetText();
            if (dlFront[currentPatientIndex] != null)
            {
                using (MemoryStream readFrontStream = new MemoryStream(dlFront[currentPatientIndex]))
                {
                    this.signInDLPictureBox.Image = Image.FromStream(readFrontStream);
                    this.signInDLPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                }
            }
            // Without readable license text the user can only rescan or skip; Confirm stays
            // disabled.
            if (!patientInfoFakeAndShouldBeIgnored && (string.IsNullOrEmpty(txtToCopy) || !txtToCopy.Contains("Cardholder Info")))
            {
                this.signInDLBtnConfirm.Enabled = false;
                this.signInDLBtnSkip.Enabled = true;
                this.signInDLTextBoxStatus.Text = "Scanner was unable to read the information from the license. Please scan the license again or press \"Skip.\"";
            }
            else
            {
                Patient patientRead = parsePatient(txtToCopy);
                // The Tag first gets an empty flag array. The DLScan and IdentifyDL branches
                // replace it with real flags; any other module keeps the empty array.
                signInDLPictureBox.Tag = new KeyValuePair<Patient, bool[]>(patientRead, new bool[0]);

                string opt = moduleOptions[currentModules[currentModuleIndex]];
                // Holds one read flag per KioskDLCheckList value, indexed by the value's position.
                bool[] infoRead = new bool[System.Enum.GetNames(typeof(KioskDLCheckList)).Length];
                for (int i = 0; i < infoRead.Length; i++) infoRead[i] = false;
                if (currentModules[currentModuleIndex] == KioskSignInModules.DLScan)
                {
                    string checkList = CNIcomponent.getStrFromXML(opt, "checkList");
                    for (int i = 0; i < System.Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
                    {
                        // Checklist keys are the positions written as strings, "0", "1" and so on,
                        // so the key "3" controls the fourth checklist value.
                        bool thisNeedsToBeSet = CNIcomponent.getBoolFromXML(checkList, i + "");
                        if (thisNeedsToBeSet)
                        {
                            KioskDLCheckList checkThisInfo = (KioskDLCheckList)i;

                            // A text field counts as read when it is not an empty string, a
                            // birthday when it parsed to a value, and sex when it is neither a
                            // space nor NUL.
                            if ( (checkThisInfo == KioskDLCheckList.First && patientRead.patient_first_name != "") ||
                                 (checkThisInfo == KioskDLCheckList.Last && patientRead.patient_last_name != "") ||
                                 (checkThisInfo == KioskDLCheckList.Middle && patientRead.patient_middle_name != "") ||
                                 (checkThisInfo == KioskDLCheckList.Address && patientRead.patient_address1 != "") ||
                                 (checkThisInfo == KioskDLCheckList.City && patientRead.patient_city != "") ||
                                 (checkThisInfo == KioskDLCheckList.State && patientRead.patient_state != "") ||
                                 (checkThisInfo == KioskDLCheckList.ZIP && patientRead.patient_zip != "") ||
                                 (checkThisInfo == KioskDLCheckList.Birthday && patientRead.birthday.HasValue && patientRead.birthday.HasValue) ||
                                 (checkThisInfo == KioskDLCheckList.Sex && patientRead.patient_sex != ' ' && patientRead.patient_sex != '\0'))
                            {
                                infoRead[i] = true;
                            }
                        }
                    }
                    // The loop stops at the first required field that was not read. For example,
                    // if First and ZIP are required and ZIP came back empty, allGood is false and
                    // the status says "Partial Success!".
                    bool allGood = true;
                    for (int i = 0; allGood && i < System.Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
                    {
                        if (CNIcomponent.getBoolFromXML(checkList, "" + i))
                        {
                            if (!infoRead[i]) allGood = false;
                        }
                    }

                    // A partial read in perpetual mode schedules another automatic scan, while the
                    // partial result stays on screen.
                    if (!allGood && isPerpetualScanningSet()) timerAutoScan.Start();

                    StringBuilder newStatus = new StringBuilder();
                    newStatus.Append("Current Status: ");
                    if (allGood) newStatus.Append("Success!");
                    else newStatus.Append("Partial Success!");
                    newStatus.Append(Environment.NewLine);
                    if (allGood) newStatus.Append("Please press \"Confirm.\"");
                    else newStatus.Append("You may press \"Confirm\" and manually input the remaining information," + Environment.NewLine + "or you can attempt the scan again by inserting your card and pressing the button again.");

                    for (int i = 0; i < System.Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
                    {
                        if (CNIcomponent.getBoolFromXML(checkList, "" + i))
                        {
                            newStatus.Append(Environment.NewLine);
                            // The enum name is shown with underscores turned into spaces.
                            newStatus.Append(((KioskDLCheckList)i).ToString().Replace('_', ' '));
                            newStatus.Append(": ");
                            if (infoRead[i]) newStatus.Append("Yes");
                            else newStatus.Append("No");
                        }
                    }
                    this.signInDLTextBoxStatus.Text = newStatus.ToString();

                    // Confirm is enabled even after a partial read, because the missing fields can
                    // be entered manually in later modules.
                    this.signInDLBtnConfirm.Enabled = true;
                    this.signInDLBtnSkip.Enabled = false;
                    signInDLPictureBox.Tag = new KeyValuePair<Patient, bool[]>(patientRead, infoRead);
                }
                else if (currentModules[currentModuleIndex] == KioskSignInModules.IdentifyDL)
                {
                    // IdentifyDL ignores the checklist and checks every field. Only the three
                    // fields below decide success.
                    for (int i = 0; i < System.Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
                    {
                        KioskDLCheckList checkThisInfo = (KioskDLCheckList)i;

                        if ((checkThisInfo == KioskDLCheckList.First && patientRead.patient_first_name != "") ||
                             (checkThisInfo == KioskDLCheckList.Last && patientRead.patient_last_name != "") ||
                             (checkThisInfo == KioskDLCheckList.Middle && patientRead.patient_middle_name != "") ||
                             (checkThisInfo == KioskDLCheckList.Address && patientRead.patient_address1 != "") ||
                             (checkThisInfo == KioskDLCheckList.City && patientRead.patient_city != "") ||
                             (checkThisInfo == KioskDLCheckList.State && patientRead.patient_state != "") ||
                             (checkThisInfo == KioskDLCheckList.ZIP && patientRead.patient_zip != "") ||
                             (checkThisInfo == KioskDLCheckList.Birthday && patientRead.birthday.HasValue && patientRead.birthday.HasValue) ||
                             (checkThisInfo == KioskDLCheckList.Sex && patientRead.patient_sex != ' ' && patientRead.patient_sex != '\0'))
                        {
                            infoRead[i] = true;
                        }
                    }
                    bool allGood = true;
                    // Identification needs first and last name, plus a birthday unless the
                    // "justName" option is set.
                    if (!infoRead[(int)KioskDLCheckList.First]) allGood = false;
                    if (!infoRead[(int)KioskDLCheckList.Last]) allGood = false;
                    if (!CNIcomponent.getBoolFromXML(opt, "justName") && !infoRead[(int)KioskDLCheckList.Birthday]) allGood = false;

                    if (allGood)
                    {
                        this.signInDLTextBoxStatus.Text = "Current Status: Success!";

                        this.signInDLBtnConfirm.Enabled = true;
                        this.signInDLBtnSkip.Enabled = false;
                    }
                    else
                    {
                        this.signInDLTextBoxStatus.Text = "Current Status: Not enough information read." + Environment.NewLine + "Try again, or press the \"Skip\" button.";
                        this.signInDLBtnConfirm.Enabled = false;
                        this.signInDLBtnSkip.Enabled = true;

                        if (isPerpetualScanningSet()) timerAutoScan.Start();
                    }
                    signInDLPictureBox.Tag = new KeyValuePair<Patient, bool[]>(patientRead, infoRead);
                }
            }
        }
        /// <summary>
        /// Called from twainScan while the current module is Insurance or InsuranceScanAndExit.
        /// </summary>
        private void twainInsurance(object sender, EventArgs e)
        {
            if (MainFrame.twain != null)
            {
                MainFrame.twain._dataSourceManager.Dispose();
                MainFrame.twain = null;
            }

            int n = 0;
            string twaintempdir = temptwain_filename;
            string f = twaintempdir + n + ".jpg";

            Image img1 = null;
            Image img2 = null;

            // Starting from empty arrays lets the length checks below treat a missing page the
            // same as an unreadable one.
            byte[] imgRead1 = new byte[0];
            byte[] imgRead2 = new byte[0];

            if (normeto.libs.File.fileExists(f))
            {
                timeOutTimer.Stop();
                // The raw bytes are kept in currentInsFront and currentInsBack only when they are
                // not empty, so a failed page leaves the earlier bytes in place.
                imgRead1 = normeto.libs.File.getBytesFromFile(f, false);
                System.IO.File.Delete(f);
            }
            n++;
            f = twaintempdir + n + ".jpg";
            if (normeto.libs.File.fileExists(f))
            {
                imgRead2 = normeto.libs.File.getBytesFromFile(f, false);
                System.IO.File.Delete(f);
            }

            // Decoding errors are swallowed and the image stays null. A bad front page is then
            // reported as a scanning error below.
            try
            {
                if (imgRead1 != null && imgRead1.Length > 0)
                {
                    currentInsFront = imgRead1;
                    using (MemoryStream readFrontStream = new MemoryStream(imgRead1))
                    {
                        img1 = Image.FromStream(readFrontStream);
                    }
                }
                if (imgRead2 != null && imgRead2.Length > 0)
                {
                    currentInsBack = imgRead2;
                    using (MemoryStream readFrontStream = new MemoryStream(imgRead2))
                    {
                        img2 = Image.FromStream(readFrontStream);
                    }
                }
            }
            catch (Exception)
            {

            }

            if (img1 == null)
            {
                // Only a scan the user started shows the error popup. An automatic attempt just
                // clears the auto flag.
                if (!scanIsAuto)
                {
                    messagePopUp("Please try again, hit \"NONE,\" or ask staff for help.", "Scanning Error", MessageBoxButtons.OK, kioskPopUpSpecials.NONE);
                }
                else
                {
                    scanIsAuto = false;
                }

                if (isPerpetualScanningSet()) timerAutoScan.Start();
            }
            else if (!System.IO.File.Exists(Utilities.rootDir + @"\kioskSet.ini")) System.IO.File.WriteAllText(Utilities.rootDir + @"\kioskSet.ini", "true");

            // Picture boxes are updated only with new images, so a scan with no back page keeps
            // the back image already shown.
            if (img1 != null) insPictureBoxFront.Image = img1;
            if (img2 != null) insPictureBoxBack.Image = img2;

            // Clear is available once a front image is shown, and NONE only while no front image
            // is shown. Confirm is always enabled after a scan attempt.
            insBtnClear.Enabled = insPictureBoxFront.Image != null;
            
            signInConfirmStuffBtnConfirm.Enabled = true;
            signInConfirmStuffBtnNONE.Enabled = insPictureBoxFront.Image == null;
        }

        /// <summary>
        /// Builds a Patient from the tagged license text. A field that is absent or unreadable ends
        /// up as an empty string; an unparseable birthday leaves birthday unset.
        /// </summary>
        private Patient parsePatient(string dlInfo)
        {
            Patient toReturn = new Patient();

            string[] names = parseName(getDLValue(dlInfo, "ID_NAME"));

            toReturn.patient_first_name = capitalizeProperlyPlease( names[0] );
            // A middle part longer than one character is cut to its first letter, so "Ann Marie"
            // becomes "A".
            toReturn.patient_middle_name = names[1].Length <= 1 ? names[1] : ("" + names[1][0]);
            toReturn.patient_last_name = capitalizeProperlyPlease( names[2] );
            toReturn.patient_address1 = capitalizeProperlyPlease( getDLValue(dlInfo, "ID_ADDR") );
            toReturn.patient_city = capitalizeProperlyPlease( getDLValue(dlInfo, "ID_CITY") );
            toReturn.patient_state = getDLValue(dlInfo, "ID_STAT");
            toReturn.patient_zip = getDLValue(dlInfo, "ID_CODE");

            try
            {
                // The birth date must be exactly in MM-dd-yyyy form, for example "07-04-1980". Any
                // other text throws, and the catch leaves birthday without a value.
                toReturn.birthday = DateTime.ParseExact(getDLValue(dlInfo, "ID_BRTH"), "MM-dd-yyyy", new CultureInfo("en-US"));
            }
            catch (Exception)
            {

            }

            string sex = getDLValue(dlInfo, "SEX");
            // Only the first character of the SEX value is kept.
            if (!string.IsNullOrEmpty(sex) && sex.Length > 0) toReturn.patient_sex = sex[0];

            return toReturn;
        } 
        /// <summary>
        /// Returns "" for null or empty input. Otherwise it upper-cases the first character,
        /// lower-cases the rest and upper-cases a letter that follows whitespace inside the rest.
        /// </summary>
        private static String capitalizeProperlyPlease(String name)
        {
            if (name == null || name.Length == 0) return "";

            string first = ("" + name[0]).ToUpper();
            string rest = name.Substring(1).ToLower();

            // Trace for "JOHN SMITH": first is "J" and rest is "ohn smith". At i = 3 rest[3] is a
            // space, so rest[4] 's' becomes 'S', giving "John Smith".
            for (int i = 0; i < rest.Length - 2; i++)
            {
                if (Char.IsWhiteSpace(rest[i]))
                {
                    char l = ("" + rest[i + 1]).ToUpper()[0];
                    rest = rest.Substring(0, i + 1) + l + rest.Substring(i + 2);
                }
            }

            return first + rest;
        }
        /// <summary>
        /// Splits on single spaces into first, middle and last name.
        /// </summary>
        private string[] parseName(string name)
        {
            string[] names = name.Split(' ');
            // Exactly three words pass through unchanged.
            if (names.Length == 3)
            {
                return names;
            }
            else if (names.Length < 2)
            {
                // A single word becomes the first name, with empty middle and last names.
                return new string[] { names[0], "", (names.Length > 1 ? names[1] : "") };
            }
            else
            {
                // Two words give an empty middle name, because combine is called with start 1 and
                // end 0. Four words "A B C D" give first "A", middle "B C" and last "D".
                string middle = combine(names, 1, names.Length - 2);
                return new string[] { names[0], middle, names[names.Length - 1] };
            }
        }
        /// <summary>
        /// Joins names[start] through names[end] inclusive with single spaces. It returns "" when
        /// start is greater than end.
        /// </summary>
        private string combine(string[] names, int start, int end)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = start; i <= end; i++)
            {
                if (i != start) builder.Append(' ');
                builder.Append(names[i]);
            }
            return builder.ToString();
        }
        /// <summary>
        /// Values are stored as "[ID]:value" followed by a carriage return. Returns "" for null or
        /// empty data, or when the tag is missing.
        /// </summary>
        private string getDLValue(string data, string id)
        {
            if (string.IsNullOrEmpty(data)) return "";

            try
            {
                int index = data.IndexOf("[" + id + "]:");
                if (index == -1) return "";

                // The value starts after the '[', the ID, ']' and ':' (3 + id.Length characters
                // past the match). For "[SEX]:M\r" found at index 0 it starts at 6 and is one
                // character long. If no '\r' follows, the negative length throws and the catch
                // returns "".
                return data.Substring(index + 3 + id.Length, (data.IndexOf('\r', index + 3 + id.Length) - index - 3 - id.Length));
            }
            catch (Exception)
            {
                return "";
            }
        }

        #region Insurance Stuff
        /// <summary>
        /// Used both as the scan button handler and as the auto-scan timer's handler. A timer
        /// sender marks the attempt as automatic.
        /// </summary>
        private void signInScanImage_Click(object sender, EventArgs e)
        {
            try
            {
                scanIsAuto = sender == timerAutoScan;
                // The timer is stopped before scanning so it cannot start another scan while this
                // one runs. Later failure paths restart it.
                timerAutoScan.Stop();
                // The lock stops two scans from overlapping, and Invoke runs the scanner routine
                // on the form's UI thread.
                lock(twainScannerLock)
                {
                    this.Invoke(twainScannerRun);
                }
            } 
            catch (System.BadImageFormatException)
            {
                // This exception is reported only for a manual scan. An automatic attempt that
                // hits it stays silent and does not restart the timer.
                if (!(sender == timerAutoScan)) messagePopUp("Scanning images only works on the Kiosk itself, not through \"Test Kiosk.\"" + Environment.NewLine + "(Run GarteLixKiosk.exe)", "Error: Not Using Kiosk", MessageBoxButtons.OK, kioskPopUpSpecials.NONE);
            }
            catch (Exception)
            {
                if (!(sender == timerAutoScan)) messagePopUp("Make sure the appropriate scanning software is installed, and try again.", "Scanning Error", MessageBoxButtons.OK, kioskPopUpSpecials.NONE);
                else
                {
                    // Any other failure in an automatic attempt restarts the timer when perpetual
                    // scanning is on, so polling goes on.
                    if (isPerpetualScanningSet()) timerAutoScan.Start();
                }
            }
        }
        #endregion

        #region DL Confirm
        /// <summary>
        /// Reads the parsed patient and read flags that twainScan left in signInDLPictureBox.Tag,
        /// so it relies on a scan having set that Tag.
        /// </summary>
        private void signInDLBtnConfirm_Click(object sender, EventArgs e)
        {
            string opt = moduleOptions[currentModules[currentModuleIndex]];

            if (currentModules[currentModuleIndex] == KioskSignInModules.IdentifyDL)
            {
                Patient p = ((KeyValuePair<Patient, bool[]>)(signInDLPictureBox.Tag)).Key;

                // A usable identification replaces the whole patient list with the scanned
                // patient. acctid 0 marks it as not yet matched to an account.
                if (!string.IsNullOrEmpty(p.patient_first_name) &&
                    !string.IsNullOrEmpty(p.patient_last_name) &&
                    (CNIcomponent.getBoolFromXML(opt, "justName") || (p.birthday.HasValue && p.birthday.HasValue)))
                {
                    patients = new List<Patient>();
                    patients.Add(p);
                    patients[0].acctid = 0;
                    if (CNIcomponent.getBoolFromXML(opt, "storeInDatabase")) storePatientInDatabase = true;
                }

                if (!CNIcomponent.getBoolFromXML(opt, "scheduledExams"))
                {
                    advanceToNextModule();
                }
                else
                {
                    List<KioskSignInModules> updatedModuleList = new List<KioskSignInModules>(currentModules);
                    // With scheduled exams a follow-up module is inserted at position 1 of the
                    // module list. The "justName" option picks signInExamined, otherwise
                    // identifyAndAdd.
                    if (CNIcomponent.getBoolFromXML(opt, "justName")) updatedModuleList.Insert(1, KioskSignInModules.signInExamined);
                    else updatedModuleList.Insert(1, KioskSignInModules.identifyAndAdd);
                    currentModules = updatedModuleList.ToArray();

                    // The inserted module reuses the IdentifyDL options, so later steps see the
                    // same flags.
                    moduleOptions.Add(currentModules[1], moduleOptions[KioskSignInModules.IdentifyDL]);

                    if (CNIcomponent.getBoolFromXML(opt, "scheduledExams"))
                    {
                        currentModuleSubStage = 1;
                    }

                    advanceToNextModule();
                }

                // These values are only stored here, after the step has advanced.
                if (CNIcomponent.getBoolFromXML(opt, "signInToday"))
                {
                    signPatientInIfScheduled = true;
                    signInRoom = CNIcomponent.getStrFromXML(opt, "signInRoom");
                }

                reload();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.DLScan)
            {
                string checkList = CNIcomponent.getStrFromXML(opt, "checkList");
                bool[] infoRead = ((KeyValuePair<Patient, bool[]>)(signInDLPictureBox.Tag)).Value;
                Patient updatedPatient = ((KeyValuePair<Patient, bool[]>)(signInDLPictureBox.Tag)).Key;

                List<KioskDLCheckList> confirmationModulesToAdd = new List<KioskDLCheckList>();

                // The license front image is saved as the patient's photo only when the patient
                // already has an account.
                if (patients[currentPatientIndex].acctid != 0)
                {
                    if (dlFront[currentPatientIndex] != null)
                    {
                        admin.set(out err, KioskAdminRequests.SavePatPhoto, dlFront[currentPatientIndex], new string[] { patients[currentPatientIndex].acctid + "", "0" } );
                        quickErrorCheck("Error saving patient photo");
                    }
                }

                for (int i = 0; i < System.Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
                {
                    if (CNIcomponent.getBoolFromXML(checkList, i + ""))
                    {
                        // A field needs confirmation when it has a value from the scan or the
                        // record, and when "oneSource" is set or both sources have one, unless
                        // both values print the same. For example, ZIP read "12345" against
                        // "12345" on file adds nothing, but against "54321" it adds an address
                        // confirmation.
                        if ((infoRead[i] || currentPatientHasSpecificDLInfo((KioskDLCheckList)i)) && (CNIcomponent.getBoolFromXML(opt, "oneSource") || (infoRead[i] && currentPatientHasSpecificDLInfo((KioskDLCheckList)i))) && !((getSpecificDLInfoFromPatient(updatedPatient, (KioskDLCheckList)i) != null && getSpecificDLInfoFromPatient(patients[currentPatientIndex], (KioskDLCheckList)i) != null) && (getSpecificDLInfoFromPatient(updatedPatient, (KioskDLCheckList)i).ToString() == getSpecificDLInfoFromPatient(patients[currentPatientIndex], (KioskDLCheckList)i).ToString())))
                        {
                            confirmationModulesToAdd.Add((KioskDLCheckList)i);
                        }

                        // Read values overwrite the stored ones only after the comparison above,
                        // so that comparison sees the old record. Fields the scan missed keep
                        // their stored values.
                        if (infoRead[i])
                        {
                            if (i == (int)KioskDLCheckList.Address) { patients[currentPatientIndex].patient_address1 = updatedPatient.patient_address1; patients[currentPatientIndex].patient_address2 = updatedPatient.patient_address2; }
                            if (i == (int)KioskDLCheckList.Birthday) patients[currentPatientIndex].birthday = updatedPatient.birthday;
                            if (i == (int)KioskDLCheckList.City) patients[currentPatientIndex].patient_city = updatedPatient.patient_city;
                            if (i == (int)KioskDLCheckList.First) patients[currentPatientIndex].patient_first_name = updatedPatient.patient_first_name;
                            if (i == (int)KioskDLCheckList.Last) patients[currentPatientIndex].patient_last_name = updatedPatient.patient_last_name;
                            if (i == (int)KioskDLCheckList.Middle) patients[currentPatientIndex].patient_middle_name = updatedPatient.patient_middle_name[0] + "";
                            if (i == (int)KioskDLCheckList.Sex) patients[currentPatientIndex].patient_sex = updatedPatient.patient_sex;
                            if (i == (int)KioskDLCheckList.State) patients[currentPatientIndex].patient_state = updatedPatient.patient_state;
                            if (i == (int)KioskDLCheckList.ZIP) patients[currentPatientIndex].patient_zip = updatedPatient.patient_zip;
                        }
                    }
                }

                // Confirmation modules are appended before advancing, so they run later in this
                // sign-in.
                if (confirmationModulesToAdd.Count > 0) addDLConfirmationModules(confirmationModulesToAdd);

                advanceToNextModule();
                reload();
            }
        }

        /// <summary>
        /// Checks whether the current patient already has a value for the field: a non-empty
        /// string, a birthday with a value, or a sex character that is not whitespace.
        /// </summary>
        private bool currentPatientHasSpecificDLInfo(KioskDLCheckList checkList)
        {
            if (checkList == KioskDLCheckList.Address && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_address1)) return true;
            if (checkList == KioskDLCheckList.Birthday && patients[currentPatientIndex].birthday.HasValue && patients[currentPatientIndex].birthday.HasValue) return true;
            if (checkList == KioskDLCheckList.City && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_city)) return true;
            if (checkList == KioskDLCheckList.First && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_first_name)) return true;
            if (checkList == KioskDLCheckList.Last && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_last_name)) return true;
            if (checkList == KioskDLCheckList.Middle && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_middle_name)) return true;
            if (checkList == KioskDLCheckList.Sex && !char.IsWhiteSpace(patients[currentPatientIndex].patient_sex)) return true;
            if (checkList == KioskDLCheckList.State && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_state)) return true;
            if (checkList == KioskDLCheckList.ZIP && !string.IsNullOrEmpty(patients[currentPatientIndex].patient_zip)) return true;

            return false;
        }
        /// <summary>
        /// Returns the field boxed as an object for the text comparison in
        /// signInDLBtnConfirm_Click. A birthday without a value boxes to null, which skips the
        /// equality test.
        /// </summary>
        private object getSpecificDLInfoFromPatient(Patient p, KioskDLCheckList checkList)
        {
            if (p == null) return null;
            if (checkList == KioskDLCheckList.Address) return p.patient_address1;
            if (checkList == KioskDLCheckList.Birthday) return p.birthday;
            if (checkList == KioskDLCheckList.City) return p.patient_city;
            if (checkList == KioskDLCheckList.First) return p.patient_first_name;
            if (checkList == KioskDLCheckList.Last) return p.patient_last_name;
            if (checkList == KioskDLCheckList.Middle) return p.patient_middle_name;
            if (checkList == KioskDLCheckList.Sex) return p.patient_sex;
            if (checkList == KioskDLCheckList.State) return p.patient_state;
            if (checkList == KioskDLCheckList.ZIP) return p.patient_zip;

            return null;
        }
        /// <summary>
        /// Appends at most one module per kind to the end of the list. Address, City, State and ZIP
        /// all share the address confirmation module, and First, Last and Middle share the patient
        /// info module.
        /// </summary>
        private void addDLConfirmationModules(List<KioskDLCheckList> confirmationModulesToAdd)
        {
            List<KioskSignInModules> updatedModuleList = new List<KioskSignInModules>(currentModules);
            foreach(KioskDLCheckList item in confirmationModulesToAdd)
            {
                KioskSignInModules newModule = KioskSignInModules.None;
                if (item == KioskDLCheckList.Address || item == KioskDLCheckList.City || item == KioskDLCheckList.State || item == KioskDLCheckList.ZIP) newModule = KioskSignInModules.ConfirmContactInfoPatientAddress;
                if (item == KioskDLCheckList.First || item == KioskDLCheckList.Last || item == KioskDLCheckList.Middle) newModule = KioskSignInModules.ConfirmPatientInfo;
                if (item == KioskDLCheckList.Birthday) newModule = KioskSignInModules.Birthday;
                if (item == KioskDLCheckList.Sex) newModule = KioskSignInModules.Sex;

                if (newModule != KioskSignInModules.None && !updatedModuleList.Contains(newModule))
                {
                    updatedModuleList.Add(newModule);

                    // A module added here with no options of its own gets default options with
                    // "includeNote" turned on.
                    if (!moduleOptions.ContainsKey(newModule)) moduleOptions.Add(newModule, normeto.libs.CNIcomponent.makexml(true, "includeNote"));
                }

                // For address and name modules, the matching entry in the module's checkList is
                // switched on. For example, mismatched City and ZIP give one address module with
                // "City" and "ZIP" set. First and Last both set "FirstLast".
                if (newModule != KioskSignInModules.None && newModule != KioskSignInModules.Birthday && newModule != KioskSignInModules.Sex)
                {
                    string xml = CNIcomponent.getStrFromXML(moduleOptions[newModule], "checkList");
                    string name = "ERROR";
                    switch (item)
                    {
                        case KioskDLCheckList.Address:
                            name = "Address";
                            break;
                        case KioskDLCheckList.City:
                            name = "City";
                            break;
                        case KioskDLCheckList.State:
                            name = "State";
                            break;
                        case KioskDLCheckList.ZIP:
                            name = "ZIP";
                            break;
                        case KioskDLCheckList.First:
                        case KioskDLCheckList.Last:
                            name = "FirstLast";
                            break;
                        case KioskDLCheckList.Middle:
                            name = "Middle";
                            break;
                    }
                    xml = CNIcomponent.updateXML(xml, name, true);
                    moduleOptions[newModule] = CNIcomponent.updateXML(moduleOptions[newModule], "checkList", xml);
                }
            }

            currentModules = updatedModuleList.ToArray();
        }
        #endregion

        private void signInConfirmYNBtnYes_Click(object sender, EventArgs e)
        {
            // Sub-stage -1 of the address confirmation copies the previous patient's address onto
            // this one. It reads index currentPatientIndex - 1, so it needs a current patient
            // index of at least 1.
            if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress && currentModuleSubStage == -1)
            {
                patients[currentPatientIndex].Patient_State = patients[currentPatientIndex - 1].Patient_State;
                patients[currentPatientIndex].Patient_Zip = patients[currentPatientIndex - 1].Patient_Zip;
                patients[currentPatientIndex].patient_city = patients[currentPatientIndex - 1].patient_city;
                patients[currentPatientIndex].patient_address1 = patients[currentPatientIndex - 1].patient_address1;
                patients[currentPatientIndex].patient_address2 = patients[currentPatientIndex - 1].patient_address2;
            }
            // When the next insurance field is SPACE, Yes moves on to the next insurance entry.
            if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance && nextIField(currentInsuranceField) == Patient.ifields.SPACE)
            {
                advanceInsurance();
                reload();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance && addingInsuranceNow && currentModuleSubStage < 11)
            {
                addingInsuranceNow = false;
                // The sub-stage is mapped by s to -(s + 1), so -3 becomes 2 and -1 becomes 0. The
                // result is then used as the index of the insurance ID slot being marked.
                currentModuleSubStage = -1 * (currentModuleSubStage + 1);
                currentInsIDList[currentModuleSubStage] = int.MinValue;
                advanceInsurance();
                currentInsuranceField = Patient.ifields.None;
                reload();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.authorizedUser)
            {
                currentModuleSubStage++;
                reload();
            }
            else
            {
                // Without a consolidated confirmation, Yes may leave a missing-information note
                // and then moves to the next module.
                if (consolidatedConfirmationUpTo == KioskSignInModules.None)
                {
                    if (CNIcomponent.getBoolFromXML(moduleOptions[currentModules[currentModuleIndex]], "includeNote")) checkIfConfirmedInfoIsMissingAndLeaveNote();
                    advanceToNextModule();
                    reload();
                }
                else
                {
                    while (!(currentModules[currentModuleIndex] == consolidatedConfirmationUpTo)) ++currentModuleIndex;
                    // On a consolidated screen, Yes skips past every module up to and including
                    // consolidatedConfirmationUpTo, then starts again at the first patient and
                    // sub-stage 0.
                    currentModuleIndex++;
                    currentPatientIndex = 0;
                    currentModuleSubStage = 0;
                    reload();
                }
            }
        }
        private void signInConfirmYNBtnNo_Click(object sender, EventArgs e)
        {
            // No while adding insurance cancels the add and steps the sub-stage back by one.
            if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance && addingInsuranceNow)
            {
                addingInsuranceNow = false;
                currentInsuranceField = Patient.ifields.None;
                currentModuleSubStage--;
                reload();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance && nextIField(currentInsuranceField) != Patient.ifields.SPACE)
            {
                // No on an insurance field that is not the last one sets fixInsurance and reloads.
                fixInsurance = true;
                reload();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.authorizedUser)
            {
                // Declining an authorized user can leave a "none" note, then the step moves on.
                string opt = moduleOptions[KioskSignInModules.authorizedUser];
                if (CNIcomponent.getBoolFromXML(opt, "includeNote")) addNoneNote("Authorized User");
                advanceToNextModule();
                reload();
            }
            else
            {
                // On a consolidated screen, No turns consolidation off instead of moving on.
                // Elsewhere it moves to the next sub-stage.
                if (consolidatedConfirmationUpTo != KioskSignInModules.None) useConsolidatedConfirmation = false;
                else currentModuleSubStage++;
                currentInsuranceField = Patient.ifields.None;
                reload();
            }
        }

        /// <summary>
        /// Adds a "Missing Part Of" note only when grabInfoForConfirmation reports no information
        /// at all for this module and patient. Partial information adds no note.
        /// </summary>
        private void checkIfConfirmedInfoIsMissingAndLeaveNote()
        {
            bool hasStuff, allStuff;
            grabInfoForConfirmation(currentModules[currentModuleIndex], patients[currentPatientIndex], out hasStuff, out allStuff);

            if (!hasStuff) addNote("Missing Part Of: " + moduleNameToInfoString(currentModules[currentModuleIndex]));
        }
        #endregion
    }
}
