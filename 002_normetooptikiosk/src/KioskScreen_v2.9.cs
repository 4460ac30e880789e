/*
 * Handles the kiosk sign-in form's data-entry screens. It enables or disables the confirm and
 * "none" buttons on the confirm screen, then submits the entered values, and handles skipping the
 * driver-license step by inserting follow-up modules. It also captures a finger-drawn signature
 * into a bitmap and shows a pop-up number list that writes the picked value back to the button
 * that opened it. Progress is kept in shared form state: `currentModules`, `currentModuleIndex`,
 * `currentModuleSubStage`, `patients` and `currentPatientIndex`. Each submit path stores the value
 * first, then moves the module, sub-stage or insurance position forward, and calls `reload()` last
 * so the next screen is drawn from the updated state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Maps a sign-in module to its display label; any module not listed here, such as
        /// `identify` or `MoreInsurance`, gets the fallback text from the default branch.
        /// </summary>
        private string moduleNameToInfoString(KioskSignInModules module)
        {
            switch (module)
            {
                case KioskSignInModules.ConfirmContactInfoPatientAddress: return "Address";
                case KioskSignInModules.ConfirmDemographics: return "ARRA";
                case KioskSignInModules.Birthday: return "Birthday";
                case KioskSignInModules.Email: return "E-Mail";
                case KioskSignInModules.ConfirmEmployment: return "Employment Details";
                case KioskSignInModules.ConfirmPatientInfo: return "Full Name";
                case KioskSignInModules.Insurance: return "Insurance";
                case KioskSignInModules.MaritalStatus: return "Marital Status";
                case KioskSignInModules.ConfirmContactInfoPhone: return "Phone Numbers";
                case KioskSignInModules.PrefContact: return "Preferred Contact Method";
                case KioskSignInModules.Referral: return "Referral";
                case KioskSignInModules.Sex: return "Physical Sex";
                default: return "(crystal error)";
            }
        }
        #region Confirm Stuff choices

        /// <summary>
        /// Re-checks the current confirm entry and sets both buttons from it; image-type entries
        /// are skipped entirely, so their buttons keep whatever state the image handlers left.
        /// </summary>
        private void signInConfirmStuff_changeEnabled(object sender, EventArgs e)
        {
            KioskConfirmDataEntryWrapper currentConfirmData = getConfirmEntryForThisModuleAndSubStage();

            if (currentConfirmData.type != KioskConfirmDataEntry.insImages)
            {
                bool pass = true;
                // Text-based entries need a non-empty first box; two-box entries also need the
                // second box, except on the address module.
                if (currentConfirmData.type == KioskConfirmDataEntry.oneString ||
                    currentConfirmData.type == KioskConfirmDataEntry.twoString ||
                    currentConfirmData.type == KioskConfirmDataEntry.choiceWithOther)
                {
                    if (signInConfirmStuffTextBox1.Text.Length == 0)
                        pass = false;
                    if (currentConfirmData.type == KioskConfirmDataEntry.twoString &&
                        currentModules[currentModuleIndex] != KioskSignInModules.ConfirmContactInfoPatientAddress)
                    {//address keeps it's number seperate
                        if (signInConfirmStuffTextBox2.Text.Length == 0) pass = false;
                    }
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.date)
                {
                    // `TryParse` runs before the `Int32.Parse` calls below so that non-numeric day
                    // or year text fails the check instead of throwing.
                    int assisting;
                    if (!Int32.TryParse(this.signInConfirmStuffBtnDay.Text, out assisting) ||
                        !Int32.TryParse(this.signInConfirmStuffBtnYear.Text, out assisting))//day and year must be integers or crash
                        pass = false;
                    else
                    {
                        // A date equal to today's day, month and year is treated as not entered,
                        // so Confirm stays off. `SelectedIndex + 1` converts the zero-based month
                        // list to a month number.
                        if (Int32.Parse(this.signInConfirmStuffBtnDay.Text) == DateTime.Today.Day &&
                            Int32.Parse(this.signInConfirmStuffBtnYear.Text) == DateTime.Today.Year &&
                            this.signInConfirmStuffComboMonth.SelectedIndex + 1 == DateTime.Today.Month)
                            pass = false;
                    }
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.phone)
                {//one number needed to continue
                    if (!NORMETOString.containsNumeric(this.signInConfirmStuffPhone.Text)) pass = false;
                }

                // `pass` covers only the checks above; a date type with a valid but impossible
                // date (e.g. day 31 in April) still passes here and is rejected on Confirm.
                this.signInConfirmStuffBtnConfirm.Enabled = pass;

                // "None" is offered only while the input does not pass and the entry allows it, so
                // the two buttons are never both enabled.
                if (currentConfirmData.allowChoosingNone)
                    this.signInConfirmStuffBtnNONE.Enabled = !pass;
                else
                    this.signInConfirmStuffBtnNONE.Enabled = false;
            }
        }

        /// <summary>
        /// Validates and stores the confirm-screen input, then advances. The button is disabled
        /// first, so it also stays disabled on the early returns below.
        /// </summary>
        private void signInConfirmStuffBtnConfirm_Click(object sender, EventArgs e)
        {
            signInConfirmStuffBtnConfirm.Enabled = false;

            // On the identify step, the typed date must equal the birthday of `patients[0]` before
            // the kiosk moves on; a mismatch only shows a pop-up.
            if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
            {
                // The one-tick `DateTime` is only a placeholder. The `DateTime` constructor throws
                // for impossible dates such as February 30, which the catch turns into a pop-up.
                DateTime resultDate = new DateTime(1);
                try { resultDate = new DateTime(Int32.Parse(this.signInConfirmStuffBtnYear.Text), this.signInConfirmStuffComboMonth.SelectedIndex + 1, Int32.Parse(this.signInConfirmStuffBtnDay.Text)); }
                catch (Exception)
                {
                    this.messagePopUp("This date does not exist.", "Please Enter Valid Date");
                    return;
                }

                if(!patients[0].birthday.Value.Equals(resultDate))
                {
                    messagePopUp("Confirm the selected patient's birthdate." + Environment.NewLine + "(Including Year)", "Incorrect Birthday");
                    return;
                }
                else
                {
                    advanceToNextModule();
                    reload();
                }
            }
            else
            {
                KioskConfirmDataEntryWrapper currentConfirmData = getConfirmEntryForThisModuleAndSubStage();

                // In "other" typing mode, or for choice-with-other entries, the typed text is
                // stored as a selection and the typing flag is cleared.
                if (otherSelectedNowItsTimeToType || currentConfirmData.type == KioskConfirmDataEntry.choiceWithOther)
                {
                    handleSettingForSelection(this.signInConfirmStuffTextBox1.Text, null);
                    otherSelectedNowItsTimeToType = false;
                }
                else
                {
                    if (currentConfirmData.type == KioskConfirmDataEntry.date)
                    {
                        // Day and year are checked separately so the pop-up names the missing part
                        // and focus moves to that field.
                        int assisting;
                        if (!Int32.TryParse(this.signInConfirmStuffBtnDay.Text, out assisting))
                        {
                            messagePopUp("The day is required.", "Please Enter Day");

                            this.signInConfirmStuffBtnDay.Focus();
                            return;
                        }
                        if (!Int32.TryParse(this.signInConfirmStuffBtnYear.Text, out assisting))
                        {
                            messagePopUp("The year is required.", "Please Enter Year");

                            this.signInConfirmStuffBtnYear.Focus();
                            return;
                        }

                        DateTime result = new DateTime(1);
                        try { result = new DateTime(Int32.Parse(this.signInConfirmStuffBtnYear.Text), this.signInConfirmStuffComboMonth.SelectedIndex + 1, Int32.Parse(this.signInConfirmStuffBtnDay.Text)); }
                        catch (Exception)
                        {
                            messagePopUp("This date does not exist.", "Valid Date Needed");
                            return;
                        }

                        // The placeholder holds one tick, a value no year/month/day construction
                        // produces, so only a successfully built date is stored.
                        if (result.Ticks != 1)
                            handleSettingForStandardInput((object)result, null);
                    }
                    else if (currentConfirmData.type == KioskConfirmDataEntry.oneString)
                    {
                        handleSettingForStandardInput(signInConfirmStuffTextBox1.Text, null);
                    }
                    else if (currentConfirmData.type == KioskConfirmDataEntry.phone)
                    {
                        handleSettingForStandardInput(signInConfirmStuffPhone.Text, null);
                    }
                    else if (currentConfirmData.type == KioskConfirmDataEntry.twoString)
                    {
                        handleSettingForStandardInput(signInConfirmStuffTextBox1.Text, signInConfirmStuffTextBox2.Text);
                    }
                    else if (currentConfirmData.type == KioskConfirmDataEntry.insImages)
                    {
                        // Insurance cards pass the front and back images held in `currentInsFront`
                        // and `currentInsBack`.
                        handleSettingForStandardInput(currentInsFront, currentInsBack);
                    }
                }

                if (currentModules[currentModuleIndex] == KioskSignInModules.MoreInsurance)
                {
                    if (moreInsProgress[currentPatientIndex][0] == KioskMoreInsProgress.NotSureYet)
                        moreInsProgress[currentPatientIndex][0] = KioskMoreInsProgress.NotSureYet;
                }

                // The insurance module advances through its own field sequence via
                // `advanceInsurance`; every other module just moves to its next sub-stage before
                // `reload()` redraws.
                if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance)
                {
                    advanceInsurance();
                }
                else
                {
                    currentModuleSubStage++;
                }
                reload();
            }
        }

        /// <summary>
        /// Stores an empty value of the matching type (null for dates and images, empty strings for
        /// text and phone) and advances the same way Confirm does.
        /// </summary>
        private void signInConfirmStuffBtnNONE_Click(object sender, EventArgs e)
        {
            signInConfirmStuffBtnNONE.Enabled = false;

            KioskConfirmDataEntryWrapper currentConfirmData = getConfirmEntryForThisModuleAndSubStage();

            if (otherSelectedNowItsTimeToType || currentConfirmData.type == KioskConfirmDataEntry.choiceWithOther)
            {
                otherSelectedNowItsTimeToType = false;
                // In "other" mode this hands off to the Not Listed handler, which does its own
                // advancing, so the advance below is not run.
                signInSelectBtnNotListed_Click(sender, e); //will uncheck other, too
            }
            else
            {
                if (currentConfirmData.type == KioskConfirmDataEntry.date)
                {
                    handleSettingForStandardInput(null, null);
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.oneString)
                {
                    handleSettingForStandardInput("", null);
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.phone)
                {
                    handleSettingForStandardInput("", null);
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.twoString)
                {
                    handleSettingForStandardInput("", "");
                }
                else if (currentConfirmData.type == KioskConfirmDataEntry.insImages)
                {
                    handleSettingForStandardInput(null, null);
                }

                if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance)
                {
                    advanceInsurance();
                }
                else
                {
                    currentModuleSubStage++;
                }
                reload();
            }
        }

        #endregion

        #region Select Stuff Choices

        /// <summary>
        /// Only applies to checkbox lists: Select needs at least one checked item, and Not Listed
        /// is offered only while none are checked.
        /// </summary>
        private void signInSelectLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.signInSelectLV.CheckBoxes)
            {
                this.signInSelectBtnSelect.Enabled =
                    this.signInSelectLV.CheckedItems.Count != 0;
                this.signInSelectBtnNotListed.Enabled =
                    this.signInSelectLV.CheckedItems.Count == 0;
            }
        }

        /// <summary>
        /// Skipping a required driver-license step sends the patient to the front desk. Otherwise
        /// it prepares fallback state and moves to the next module.
        /// </summary>
        private void signInDLBtnSkip_Click(object sender, EventArgs e)
        {
            // Module options are XML strings keyed by module and read with the `getBoolFromXML`
            // and `getStrFromXML` helpers.
            string optionsData = moduleOptions[currentModules[currentModuleIndex]];

            if (optionsData.getBoolFromXML("required"))
            {
                this.runEndPageRedirectToFrontDesk();
            }
            else
            {
                if (currentModules[currentModuleIndex] == KioskSignInModules.IdentifyDL)
                {
                    // Inserts a manual identification module right after this one, then starts
                    // over with a single blank patient whose `acctid` is 0.
                    addDLIdentifyBackup(optionsData);

                    patients = new List<Patient>();
                    patients.Add(new Patient());
                    patients[0].acctid = 0;

                    // Makes sure a notes list exists for the first patient before the "Skipped DL"
                    // note is added.
                    if (notesStrings == null) notesStrings = new List<List<string>>();
                    if (notesStrings.Count == 0) notesStrings.Add(new List<string>());
                    notesStrings[currentPatientIndex].Add("Skipped DL");
                    
                    insImages = new List<byte[][][]>();
                    // Resets the insurance images to one patient entry with 12 empty slots.
                    insImages.Add(new byte[12][][]);
                }
                else if(currentModules[currentModuleIndex] == KioskSignInModules.DLScan)
                {
                    notesStrings[currentPatientIndex].Add("Skipped DL");
                    string cSkip = optionsData.getStrFromXML("checkList");
                    List<KioskDLCheckList> needToConfirm = new List<KioskDLCheckList>();
                    // Walks every `KioskDLCheckList` value by its index; the `checkList` XML
                    // stores one flag per index, e.g. a tag named "2" for the third value.
                    for (int i = 0; i < Enum.GetNames(typeof(KioskDLCheckList)).Length; i++ )
                        if (cSkip.getBoolFromXML(i.ToString()))
                        {
                            // With `oneSource` set, an item needs confirming only when the current
                            // patient lacks that license detail; without it, every flagged item is
                            // confirmed.
                            if(!optionsData.getBoolFromXML("oneSource")
                                || !currentPatientHasSpecificDLInfo((KioskDLCheckList)i))
                            {
                                needToConfirm.Add((KioskDLCheckList)i);
                            }
                        }
                    if (needToConfirm.Count > 0) addDLConfirmationModules(needToConfirm);
                }

                advanceToNextModule();
                reload();
            }
        }

        /// <summary>
        /// Picks the name-only module or the identify-and-add module from the `justName` option and
        /// inserts it right after the current module. The module array is rebuilt through a list
        /// because an array cannot grow in place; the options XML is registered under the new
        /// module key.
        /// </summary>
        private void addDLIdentifyBackup(string xml)
        {
            List<KioskSignInModules> temp = new List<KioskSignInModules>(currentModules);
            KioskModuleWrapper kek = new KioskModuleWrapper();
            if (xml.getBoolFromXML("justName"))
            {
                kek.module = KioskSignInModules.signInExamined;
            }
            else
            {
                kek.module = KioskSignInModules.identifyAndAdd;
            }
            kek.xml = xml;
            temp.Insert(currentModuleIndex + 1, kek.module);
            moduleOptions.Add(kek.module, kek.xml);

            currentModules = temp.ToArray();
        }

        #endregion

        #region Misc

        /// <summary>
        /// Strips a leading "*" from each choice, then puts the pre-entered value first. Example:
        /// {"*Single","Married"} with "Married" gives {"Married","Single"}. A pre-entered value not
        /// in the list is still added at the top.
        /// </summary>
        private string[] fixUpDefaultChoices(string[] _defaultList, string _preInput)
        {
            List<string> temp = new List<string>(_defaultList);
            for (int i = 0; i < temp.Count; i++)
            {
                if (!String.IsNullOrEmpty(temp[i]) && temp[i].StartsWith("*"))
                    temp[i] = temp[i].Substring(1);
            }

            // The comparison uses the stripped names; `Remove` drops only the first match, so a
            // duplicate further down stays.
            if (!String.IsNullOrEmpty(_preInput))
            {
                //bring pre-check to top of list if it's included in the array
                if (temp.Contains(_preInput))
                    temp.Remove(_preInput);

                temp.Insert(0, _preInput);
            }

            return temp.ToArray();
        }

        /// <summary>
        /// Resets the quit multi-click counter when the timer fires and stops the timer.
        /// </summary>
        private void timerQuitMultiClick_Tick(object sender, EventArgs e)
        {
            quitMultiClick = 0;
            timerQuitMultiClick.Stop();
        }

        /// <summary>
        /// Builds insurance names or plan names, depending on `currentInsuranceField`; for any
        /// other field nothing is added, so the result is empty. A null list also yields an empty
        /// array.
        /// </summary>
        private string[] insListToStringArray(List<Insurance> ins, bool sortByAlpha)
        {
            if (ins == null) return new string[0];
            List<string> simpleStrings = new List<string>();

            for (int i = 0; i < ins.Count; i++)
            {
                if (currentInsuranceField == Patient.ifields.insid)
                    simpleStrings.Add(ins[i].Name);
                else if (currentInsuranceField == Patient.ifields.insplanid)
                    simpleStrings.Add(ins[i].PlanName);
            }

            if(sortByAlpha)
                simpleStrings.Sort();
            return simpleStrings.ToArray();
        }

        //0>>20 for primary
        //17>>1
        //4 if zero stop
        //9>>10
        private Patient.ifields nextIField(Patient.ifields currentIField)
        {
            switch (currentIField)
            {
                case Patient.ifields.insid: return Patient.ifields.insplanid;
                case Patient.ifields.insplanid: return Patient.ifields.p_name;
                case Patient.ifields.p_name: return Patient.ifields.policy_group;
                case Patient.ifields.policy_group: return Patient.ifields.patient_id;
                case Patient.ifields.patient_id: return Patient.ifields.p_bd;
                case Patient.ifields.p_bd: return Patient.ifields.NUMBEROFINSURANCES;
                case Patient.ifields.NUMBEROFINSURANCES:
                    //#NOTE 0 (number of insurances) will be sent as a string that's why this works
                    if(String.Equals(patients[currentPatientIndex].getPatientInsValue(Patient.ifields.NUMBEROFINSURANCES, currentModuleSubStage), "0"))
                        return Patient.ifields.SPACE;
                    return Patient.ifields.INSURANCECOMPANY;
                case Patient.ifields.INSURANCECOMPANY: return Patient.ifields.p_InsRelation;
                case Patient.ifields.p_InsRelation: return Patient.ifields.p_employer;
                case Patient.ifields.p_employer: return Patient.ifields.WORKSCHEDULE;
                case Patient.ifields.WORKSCHEDULE: return Patient.ifields.POINTOFCONTACT;
                case Patient.ifields.POINTOFCONTACT: return Patient.ifields.POINTOFCONTACTPHONENUMBER;
                case Patient.ifields.POINTOFCONTACTPHONENUMBER: return Patient.ifields.ASSIGNSBENEFITSTO;
                case Patient.ifields.ASSIGNSBENEFITSTO: return Patient.ifields.POLICYHOLDERSEMPLOYERPHONENUM;
                case Patient.ifields.POLICYHOLDERSEMPLOYERPHONENUM: return Patient.ifields.POLICYHOLDERSEMPLOYERADDRESS;
                case Patient.ifields.POLICYHOLDERSEMPLOYERADDRESS: return Patient.ifields.notes;
                default:
                    return Patient.ifields.SPACE;
            }
        }
        #endregion

        #region: other/type in

        /// <summary>
        /// Toggles the agree button and swaps the box glyph in the label to match, so the label
        /// always shows the button's state.
        /// </summary>
        private void customTextBtnCheck_Click(object sender, EventArgs e)
        {
            customTextButton.Enabled = !customTextButton.Enabled;
            customTextBtnCheck.Text = (customTextButton.Enabled) ? "☑ I Agree" : "☐ I Agree";
        }

        #endregion
        #region: insert signature

        /// <summary>
        /// Paints the signature bitmap at the top-left of the signing area; nothing is drawn until
        /// a bitmap exists.
        /// </summary>
        private void customTextSignHere_Paint(object sender, PaintEventArgs e)
        {
            if (signature != null)
                e.Graphics.DrawImage(signature, 0, 0);
        }

        /// <summary>
        /// Starts a stroke at the touch point and hides the "sign here" prompt button.
        /// </summary>
        private void customTextSignHere_MouseDown(object sender, MouseEventArgs e)
        {
            signInClicked = true;
            sigPoint = e.Location;
            customTextBtnSignHere.Visible = false;
        }

        private void customTextSignHere_MouseUp(object sender, MouseEventArgs e)
        {
            signInClicked = false;
        }

        /// <summary>
        /// While pressed, draws a line from the previous point to the current one and moves the
        /// previous point forward, so the segments join into one stroke.
        /// </summary>
        private void customTextSignHere_MouseMove(object sender, MouseEventArgs e)
        {
            if (signInClicked)
            {
                // The bitmap is created on the first stroke at the signing area's size, with a
                // white background, a baseline and an X.
                if (signature == null)
                {
                    signature = new System.Drawing.Bitmap(customTextSignHere.Width, customTextSignHere.Height);
                    using (Graphics g = Graphics.FromImage(this.signature))
                    {
                        g.Clear(Color.White);
                        drawSigLine(g);
                    }
                }
                using (Graphics g = Graphics.FromImage(this.signature))
                {
                    g.DrawLine(Pens.Black, sigPoint, e.Location);
                    sigPoint = e.Location;
                    customTextSignHere.Invalidate();
                }
                // Any drawn stroke enables the continue button.
                customTextButton.Enabled = true;
            }
        }

        /// <summary>
        /// The baseline runs 20 px above the bottom edge, inset 5 px on each side; the X fills the
        /// 30 px square from (7, height-52) to (37, height-22), just above the line.
        /// </summary>
        private void drawSigLine(Graphics g)
        {
            //line
            g.DrawLine(Pens.LightGray, 5, customTextSignHere.Height - 20, customTextSignHere.Width - 5, customTextSignHere.Height - 20);
            //X
            g.DrawLine(Pens.DarkGray, 7, customTextSignHere.Height - 52, 37, customTextSignHere.Height - 22);
            g.DrawLine(Pens.DarkGray, 7, customTextSignHere.Height - 22, 37, customTextSignHere.Height - 52);
        }

        /// <summary>
        /// Leaving the area ends the stroke, so re-entering does not draw a line across the gap.
        /// </summary>
        private void customTextSignHere_MouseLeave(object sender, EventArgs e)
        {
            signInClicked = false;
        }

        /// <summary>
        /// The signature is thrown away whenever this panel's visibility changes, so each visit
        /// starts with a blank signing area.
        /// </summary>
        private void panelCustomTextOnly_VisibleChanged(object sender, EventArgs e)
        {
            if (signature != null)
            {
                signature.Dispose();
                signature = null;
            }
        }

        /// <summary>
        /// Clears both card images, disables Confirm and offers "None" instead.
        /// </summary>
        private void insBtnClear_Click(object sender, EventArgs e)
        {
            insPictureBoxBack.Image = null; insPictureBoxFront.Image = null;
            currentInsBack = null; currentInsFront = null;
            insBtnClear.Enabled = false;
            signInConfirmStuffBtnConfirm.Enabled = false;
            signInConfirmStuffBtnNONE.Enabled = true;
        }

        /// <summary>
        /// Creates the blank signing bitmap so the line and X appear before any stroke is drawn.
        /// </summary>
        private void customTextBtnSignHere_MouseDown(object sender, MouseEventArgs e)
        {
            customTextBtnSignHere.Visible = false;
            this.customTextOnlyTextBox.Focus();

            if (signature == null)
            {
                signature = new System.Drawing.Bitmap(customTextSignHere.Width, customTextSignHere.Height);
                using (Graphics g = Graphics.FromImage(this.signature))
                {
                    g.Clear(Color.White);
                    drawSigLine(g);
                }
            }
            customTextSignHere.Invalidate();
        }

        private void customTextBtnSignHere_MouseUp(object sender, MouseEventArgs e)
        {
            this.customTextOnlyTextBox.Focus();
            // Reuses the signing area's MouseDown, which sets the drawing flag and the start point
            // from this button event's location.
            customTextSignHere_MouseDown(sender, e);
        }

        #endregion
        /// <summary>
        /// Header cells are drawn as white italic text on black; item and sub-item drawing stay on
        /// the default renderer.
        /// </summary>
        private void signInSelectLV_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Black, e.Bounds);
            e.Graphics.DrawString(e.Header.Text, new System.Drawing.Font(e.Font, System.Drawing.FontStyle.Italic), Brushes.White, e.Bounds);
        }

        private void signInSelectLV_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void signInSelectLV_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }
        #region: signInFillOutLV

        private void signInFillOutLV_Leave(object sender, EventArgs e)
        {
            ((ListView)sender).Visible = false;
        }
        //http://stackoverflow.com/questions/22380110/c-sharp-list-tag-controls-tuples
        private void signInFillOutLV_Click(object sender, EventArgs e)
        {
            // The button's `Tag` carries the numbers to list and the value to scroll to; any other
            // sender or tag is ignored.
            if (sender is Button && ((Button)sender).Tag is Tuple<List<int>, int>)
            {
                List<int> popUpItems = ((Tuple<List<int>, int>)((Button)sender).Tag).Item1;
                int scrollTo = ((Tuple<List<int>, int>)((Button)sender).Tag).Item2;

                // The identify list view is used unless the confirm panel is showing.
                ListView lvToUse = this.signInIdentifyLVpu;
                if (panelSignInConfirmStuff.Visible) lvToUse = this.signInConfirmStuffLVpu;

                // The handler is detached while items are refilled and pre-selected, so that
                // setting `Selected` does not write back to the button or hide the list.
                lvToUse.SelectedIndexChanged -= signInFillOutLV_SelectedIndexChanged;

                lvToUse.BringToFront();
                lvToUse.Items.Clear();
                for (int i = 0; i < popUpItems.Count; i++)
                {
                    lvToUse.Items.Add(popUpItems[i].ToString());
                    if (lvToUse.Items[i].Text == ((Button)sender).Text) lvToUse.Items[i].Selected = true;
                }
                lvToUse.Visible = true;
                lvToUse.Tag = sender;
                // The list is aligned with the button horizontally and made the same width; the
                // column leaves 30 px, which fits the scroll bar.
                lvToUse.Location = new System.Drawing.Point(((Button)sender).Location.X, lvToUse.Location.Y);
                lvToUse.Size = new System.Drawing.Size(((Button)sender).Size.Width, lvToUse.Size.Height);
                lvToUse.Columns[0].Width = lvToUse.Width - 30;

                // The swipe-to-scroll control is moved into the list's parent if needed, then
                // placed against the list's left side, level with its bottom edge.
                if (lvToUse.Parent != swipeToScroll.Parent)
                {
                    swipeToScroll.Parent.Controls.Remove(swipeToScroll);
                    lvToUse.Parent.Controls.Add(swipeToScroll);
                }

                swipeToScroll.Location = new System.Drawing.Point(lvToUse.Location.X - swipeToScroll.Size.Width,
                    lvToUse.Location.Y + lvToUse.Size.Height - swipeToScroll.Size.Height);
                swipeToScroll.Visible = true;
                swipeToScroll.BringToFront();

                lvToUse.Focus();
                //if you don't scroll to the selected, it will be in the center of view 
                //focus would have highlighted it, but focus needs to be called on the control (listview)

                ListViewItem focus = lvToUse.Items.Cast<ListViewItem>().FirstOrDefault(lvi => lvi.Text == scrollTo.ToString());
                // Scrolls the target value into view when it is in the list.
                if (focus != null)
                {
                    lvToUse.EnsureVisible(focus.Index);
                }

                //reset focus at the same time as control capture event
                lvToUse.MouseCaptureChanged -= signInFillOutLV_Leave;
                lvToUse.SelectedIndexChanged += signInFillOutLV_SelectedIndexChanged;
            }
        }

        //Function needed when value is changed in the list of year
        private void signInFillOutLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the single selected value onto the button that opened the list, re-attaches
            // the hide-on-capture-change handler, and hides the list and the swipe control.
            if (sender is ListView && ((ListView)sender).Tag is Button)
            {
                if (((ListView)sender).SelectedIndices.Count == 1)
                {
                    ((Button)((ListView)sender).Tag).Text = ((ListView)sender).Items[((ListView)sender).SelectedIndices[0]].Text;
                    ((ListView)sender).MouseCaptureChanged += signInFillOutLV_Leave;

                    ((ListView)sender).Visible = false;
                    swipeToScroll.Visible = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Joins first and last name with one space; null parts become empty text.
        /// </summary>
        private string getPatName(Patient p)
        {
            return p.patient_first_name + " " + p.patient_last_name;
        }

        /// <summary>
        /// Builds "Last, First Middle (Nick) Suffix", e.g. "Doe, Jan (JJ)" when only last, first
        /// and nickname are set; the trailing space is trimmed.
        /// </summary>
        private string getPatNameLong(Patient p)
        {
            StringBuilder kek = new StringBuilder();

            // First and last names are checked only for null, so an empty last name still adds ",
            // ".
            if (p.patient_last_name != null)
            {
                kek.Append(p.patient_last_name).Append(", ");
            }

            if (p.patient_first_name != null)
            {
                kek.Append(p.patient_first_name).Append(" ");
            }

            //null entry is happening somewhere/sometime, this is just a fail safe fur now
            if (!string.IsNullOrEmpty(p.patient_middle_name) && !string.Equals(p.patient_middle_name, " "))
            {
                kek.Append(p.patient_middle_name).Append(" ");
            }

            if (!String.IsNullOrEmpty(p.patient_nickname))
            {
                kek.Append("(")
                   .Append(p.patient_nickname)
                   .Append(") ");
            }

            if (!string.IsNullOrEmpty(p.patient_suffix) && !string.Equals(p.patient_suffix, " "))
            {
                kek.Append(p.patient_suffix).Append(" ");
            }

            // With no parts at all, the fixed placeholder text is returned instead of an empty
            // string.
            if (kek.ToString().Length == 0)
            {
                return "No Name Available";
            }
            return kek.ToString().TrimEnd();
        }

        #region: popup

        /// <summary>
        /// Closes the pop-up and re-enables Home. The panel's `Tag` marks a "home, are you sure"
        /// pop-up, and its "Yes" button runs the Home handler before hiding.
        /// </summary>
        private void btnPopUp_Click(object sender, EventArgs e)
        {
            this.btnHome.Enabled = true;

            kioskPopUpSpecials specialCase = (kioskPopUpSpecials)panelPopUp.Tag;
            if (specialCase == kioskPopUpSpecials.HomeAreYouSure && ((Button)sender).Text == "Yes")
            {
                btnHome_Click(panelPopUp, null);
            }

            panelPopUp.Visible = false;
        }

        #endregion

        /// <summary>
        /// If an admin request left an error in `err`, shows and logs it with the given note, then
        /// closes the form.
        /// </summary>
        private void quickErrorCheck(string note)
        {
            if (err != null)
            {
                MessageBox.Show("Error during Admin Request (" + note + ")" + Environment.NewLine + this.err, "Info Retrieval Error");
                Logger.Write("Error during Admin Request (" + note + ")");
                this.Close();
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
