/*
 * Shows the data-confirmation step for the current sign-in module and sub-stage, or skips it when
 * there is nothing to collect. It reads the entry's type and fills one of two panels: the text,
 * date, phone and insurance-image fields panel, or the list-selection panel. Each branch loads
 * prefilled values from the entry's preInput, whose shape differs by type, into the controls. At
 * the end it runs the matching enable or selection handler once so the screen reflects those
 * values. A true result means the step finished at once with no screen left waiting; false means a
 * panel is showing and waiting for input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using KeyboardClassLibrary;
using System.Timers;
using System.Linq;
using normeto.opti.twain;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Returns true only from three early exits: no entry for the sub-stage, a plain choice
        /// with an empty list, or a choice-with-other that must go straight to typing.
        /// </summary>
        private bool runConfirmationDataEntry()
        {
            // The entry is chosen by both currentModuleIndex and currentModuleSubStage, so those
            // must already point at the step being shown.
            KioskConfirmDataEntryWrapper dataEntry = getConfirmEntryForThisModuleAndSubStage();
            bool idChk = false;
            // This option name is used only by the noDefaults lookup in the choice-with-other
            // branch.
            string cfgName = moduleOptions[currentModules[currentModuleIndex]];

            if (dataEntry.type == KioskConfirmDataEntry.NULL)
            {
                //just means that there is no unique data collection for this areas substage - we can just progress infinitely forward
                advanceToNextModule();
                // The module has already been advanced here, so returning true tells the caller no
                // panel was opened.
                idChk = true;
                return idChk;
            }
            else if (dataEntry.type == KioskConfirmDataEntry.oneString || dataEntry.type == KioskConfirmDataEntry.twoString)
            {
                //configure the panel the way we want for the oneString/twoString panel
                panelSignInConfirmStuff.Visible = true;
                signInConfirmStuffTextBox1.Visible = true;
                // NONE is only made visible here, never hidden, so an earlier step's visibility
                // carries over when this entry disallows it.
                if (dataEntry.allowChoosingNone)
                    signInConfirmStuffBtnNONE.Visible = true;
                signInConfirmStuffLblTop.Text = dataEntry.title;

                // The keyboard follows the onScreenKeyboardIsOn setting and is brought to the
                // front so the panel does not cover it.
                keyboardControl.Visible = onScreenKeyboardIsOn;
                keyboardControl.BringToFront();

                if (dataEntry.type == KioskConfirmDataEntry.twoString)
                {
                    signInConfirmStuffTextBox2.Visible = true;

                    // For two strings, preInput is treated as a string array; a null element
                    // becomes an empty box rather than the text "null".
                    string[] prein = (string[])dataEntry.preInput;
                    signInConfirmStuffTextBox1.Text = prein[0] == null ? "" : prein[0];
                    signInConfirmStuffTextBox2.Text = prein[1] == null ? "" : prein[1];

                    // Each watermark falls back to empty when the array is null, too short or
                    // holds an empty value; with one watermark, box 2 gets an empty watermark.
                    if (dataEntry.watermarks != null && dataEntry.watermarks.Length >= 1 && !string.IsNullOrEmpty(dataEntry.watermarks[0]))
                        signInConfirmStuffTextBox1.WaterMarkText = dataEntry.watermarks[0];
                    else
                        signInConfirmStuffTextBox1.WaterMarkText = "";
                    if (dataEntry.watermarks != null && dataEntry.watermarks.Length >= 2 && !string.IsNullOrEmpty(dataEntry.watermarks[1]))
                        signInConfirmStuffTextBox2.WaterMarkText = dataEntry.watermarks[1];
                    else
                        signInConfirmStuffTextBox2.WaterMarkText = "";
                }
                else
                {
                    // For one string, preInput is a single string or null.
                    signInConfirmStuffTextBox1.Text = dataEntry.preInput == null ? "" : (string)dataEntry.preInput;

                    if (dataEntry.watermarks != null && dataEntry.watermarks.Length >= 1 && !string.IsNullOrEmpty(dataEntry.watermarks[0]))
                        signInConfirmStuffTextBox1.WaterMarkText = dataEntry.watermarks[0];
                    else
                        signInConfirmStuffTextBox1.WaterMarkText = "";
                }

                // Focus goes to the first box so typing, whether on screen or physical, lands
                // there.
                signInConfirmStuffTextBox1.Focus();
            }
            else if (dataEntry.type == KioskConfirmDataEntry.date)
            {
                //configure the panel the way we want for the date panel
                panelSignInConfirmStuff.Visible = true;
                signInConfirmStuffComboMonth.Visible = true;
                signInConfirmStuffBtnDay.Visible = true;
                signInConfirmStuffBtnYear.Visible = true;
                if (dataEntry.allowChoosingNone)
                    signInConfirmStuffBtnNONE.Visible = true;
                signInConfirmStuffLblTop.Text = dataEntry.title;

                keyboardControl.Visible = onScreenKeyboardIsOn;
                keyboardControl.BringToFront();

                // Today's date is loaded first and then overwritten by any prefilled date, so an
                // entry without a value still opens on today.
                DateTime today = DateTime.Today;
                //default to today
                signInConfirmStuffComboMonth.SelectedIndex = today.Month - 1;
                signInConfirmStuffBtnDay.Text = today.Day.ToString();
                signInConfirmStuffBtnYear.Text = today.Year.ToString();
                // preInput counts as a date only when it is non-null and its text is non-empty; it
                // is then cast to a nullable DateTime.
                DateTime? prein = (dataEntry.preInput != null && dataEntry.preInput.ToString() != "" ? (DateTime?)dataEntry.preInput : null);
                if (prein != null && prein.HasValue)
                {
                    signInConfirmStuffComboMonth.SelectedIndex = ((DateTime)prein).Month - 1;
                    signInConfirmStuffBtnDay.Text = ((DateTime)prein).Day.ToString();
                    signInConfirmStuffBtnYear.Text = ((DateTime)prein).Year.ToString();
                }
            }
            else if (dataEntry.type == KioskConfirmDataEntry.phone)
            {
                //configure the panel the way we want for the phone panel
                panelSignInConfirmStuff.Visible = true;
                signInConfirmStuffPhone.Visible = true;
                if (dataEntry.allowChoosingNone)
                    signInConfirmStuffBtnNONE.Visible = true;
                signInConfirmStuffLblTop.Text = dataEntry.title;

                keyboardControl.Visible = onScreenKeyboardIsOn;
                keyboardControl.BringToFront();

                // The phone box gets the prefilled string, or empty when there is none.
                signInConfirmStuffPhone.Text = dataEntry.preInput == null ? "" : (string)dataEntry.preInput;
                signInConfirmStuffPhone.Focus();
            }
            else if (dataEntry.type == KioskConfirmDataEntry.insImages)
            {
                //configure the panel the way we want for the insurance images panel
                panelSignInConfirmStuff.Visible = true;
                // The images sub-panel always shows NONE and hides the keyboard, since no typing
                // is needed.
                subPanelInsImages.Visible = true;
                signInConfirmStuffBtnNONE.Visible = true;
                keyboardControl.Visible = false;
                signInConfirmStuffLblTop.Text = dataEntry.title;

                // The auto-scan timer starts as soon as the image panel opens.
                timerAutoScan.Start();

                // preInput is used only when it is an Image array; index 0 is the front image and
                // index 1 the back.
                if (dataEntry.preInput != null && dataEntry.preInput is Image[])
                {
                    if (((Image[])dataEntry.preInput).Length > 0)
                    {
                        insPictureBoxFront.Image = ((Image[])dataEntry.preInput)[0];
                        if (insPictureBoxFront.Image != null)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // Each prefilled image is re-encoded as JPEG bytes into
                                // currentInsFront or currentInsBack, so those fields hold the same
                                // images the picture boxes show.
                                insPictureBoxFront.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                currentInsFront = ms.ToArray();
                            }
                        }
                    }
                    if (((Image[])dataEntry.preInput).Length > 1)
                    {
                        insPictureBoxBack.Image = ((Image[])dataEntry.preInput)[1];
                        if (insPictureBoxBack.Image != null)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                insPictureBoxBack.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                currentInsBack = ms.ToArray();
                            }
                        }
                    }
                }

                // Clear needs a front image; NONE stays usable only while no back image exists,
                // and Confirm is always enabled here.
                insBtnClear.Enabled = insPictureBoxFront.Image != null;
                signInConfirmStuffBtnConfirm.Enabled = true;
                signInConfirmStuffBtnNONE.Enabled = insPictureBoxBack.Image == null;
            }
            else if (dataEntry.type == KioskConfirmDataEntry.choice || dataEntry.type == KioskConfirmDataEntry.choiceWithOther)
            {
                panelSignInSelection.Visible = true;
                signInSelectLblTitle.Text = dataEntry.title;

                signInSelectBtnNotListed.Visible = dataEntry.allowChoosingNone;
                signInSelectBtnNotListed.Text = "NONE";

                keyboardControl.Visible = false;

                // Insurance steps title the list column with the patDefaults[13] entry for the
                // sub-stage when one exists, and add the patient's name when several patients sign
                // in together.
                if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance &&
                    currentModuleSubStage < patDefaults[13].Length)
                {
                    //get around the NONE bug for multi-patient.
                    if (patients.Count > 1)
                        signInSelectLV.Columns.Add(getPatName(patients[currentPatientIndex]) + " - " + patDefaults[13][currentModuleSubStage], signInSelectLV.Width - 24);
                    else
                        signInSelectLV.Columns.Add(patDefaults[13][currentModuleSubStage], signInSelectLV.Width - 24);
                }
                else if (patients.Count > 1)
                    signInSelectLV.Columns.Add("Select One - " + getPatName(patients[currentPatientIndex]), signInSelectLV.Width - 24);
                else
                    signInSelectLV.Columns.Add("Select One", signInSelectLV.Width - 24);

                // preInput comes in three shapes: label to string array, label to paired arrays of
                // names and IDs, or label to SelectableItem list. Any other shape leaves the list
                // empty.
                string[] items = new string[] { };
                if (dataEntry.preInput is KeyValuePair<string, string[]>)
                {
                    items = ((KeyValuePair<string, string[]>)dataEntry.preInput).Value;
                }
                else if (dataEntry.preInput is KeyValuePair<string, KeyValuePair<string[], string[]>>)
                {
                    items = ((KeyValuePair<string, KeyValuePair<string[], string[]>>)dataEntry.preInput).Value.Key;
                }
                else if (dataEntry.preInput is KeyValuePair<string, List<SelectableItem>>)
                {
                    items = ((KeyValuePair<string, List<SelectableItem>>)dataEntry.preInput).Value.ConvertAll<string>(si => si.Text).ToArray();
                }
                for (int i = 0; i < items.Length; i++)
                {
                    signInSelectLV.Items.Add(items[i]);
                }

                // For the insurance plan field, each row's Tag takes the ID at the same index from
                // the second array, so both arrays must line up with the names.
                if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance &&
                    currentInsuranceField == Patient.ifields.insplanid)
                {
                    for (int i = 0; i < signInSelectLV.Items.Count; i++)
                    {
                        signInSelectLV.Items[i].Tag = ((KeyValuePair<string, KeyValuePair<string[], string[]>>)dataEntry.preInput).Value.Value[i];
                    }
                }
                // For demographic confirmation each row is tagged with its SelectableItem, so the
                // handler can read the full item and not just its text.
                if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmDemographics)
                {
                    for (int i = 0; i < signInSelectLV.Items.Count; i++)
                    {
                        signInSelectLV.Items[i].Tag = ((KeyValuePair<string, List<SelectableItem>>)dataEntry.preInput).Value[i];
                    }
                }
                if (dataEntry.type == KioskConfirmDataEntry.choice)
                {
                    // An empty plain choice is stored as an empty setting and insurance is
                    // advanced with no screen shown.
                    if (signInSelectLV.Items.Count == 0)
                    {
                        handleSettingForSelection("", null);
                        advanceInsurance();
                        idChk = true;
                        return idChk;
                    }
                }
                if (dataEntry.type == KioskConfirmDataEntry.choiceWithOther)
                {
                    // With no items, or with the module's noDefaults option set, the list is
                    // skipped and the flag switches the step to free typing.
                    if ((signInSelectLV.Items.Count == 0) ||
                        normeto.libs.CNIcomponent.getBoolFromXML(cfgName, "noDefaults"))
                    {
                        otherSelectedNowItsTimeToType = true;//its whatever we say it is, type it in!!!
                        idChk = true;
                        return idChk;
                    }
                    // OTHER is placed second when a prior value exists and first otherwise. Tags
                    // are set before this insert, so the OTHER row has no Tag and the rows after
                    // it move down one place.
                    if (dataEntry.preInput != null && !string.IsNullOrEmpty(((KeyValuePair<string, string[]>)dataEntry.preInput).Key))
                        signInSelectLV.Items.Insert(1, "OTHER (Specify)");
                    else
                        signInSelectLV.Items.Insert(0, "OTHER (Specify)");
                }

                // Only the two shapes with a string key can carry a prior choice; the first row
                // whose text matches it exactly is selected, and every other row is deselected.
                string pi = null;
                if (dataEntry.preInput is KeyValuePair<string, string[]>)
                {
                    pi = ((KeyValuePair<string, string[]>)dataEntry.preInput).Key;
                }
                else if (dataEntry.preInput is KeyValuePair<string, KeyValuePair<string[], string[]>>)
                {
                    pi = ((KeyValuePair<string, KeyValuePair<string[], string[]>>)dataEntry.preInput).Key;
                }
                if (!string.IsNullOrEmpty(pi))
                {
                    for (int i = 0; i < signInSelectLV.Items.Count; i++)
                    {
                        signInSelectLV.Items[i].Selected = (signInSelectLV.Items[i].Text == pi);
                    }
                }

                #region  Croll bar
                //Here set the location of the swipe to scroll lable to the top of the selectList lable
                //and remove the swip to scroll lable from its panel and add it to the outside List's panel so it will not be hidden.

                if (currentModules[currentModuleIndex] != KioskSignInModules.medReconReviewCDS)
                {
                    // The swipe hint is moved into the list's parent so it is not hidden inside
                    // its old panel; the medication review module skips it.
                    if (signInSelectLV.Parent != swipeToScroll.Parent)
                    {
                        swipeToScroll.Parent.Controls.Remove(swipeToScroll);
                        signInSelectLV.Parent.Controls.Add(swipeToScroll);
                    }

                    // The hint is aligned to the list's right edge and raised above its top: a
                    // list at (100,200), 600 wide, with an 80×60 hint gives (620,190).
                    swipeToScroll.Location = new Point(signInSelectLV.Location.X + signInSelectLV.Size.Width - swipeToScroll.Size.Width,
                                                       signInSelectLV.Location.Y - (swipeToScroll.Size.Height) + 50);
                    swipeToScroll.Visible = true;
                    swipeToScroll.BringToFront();
                }

                #endregion
            }

            // These suffixes are added after every branch, so the top label gets the patient name
            // and insurance sub-stage name even when the list panel is the one on screen.
            if (patients.Count > 1)
                signInConfirmStuffLblTop.Text += " - " + patients[currentPatientIndex].patient_first_name;
            if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance &&
                currentModuleSubStage < patDefaults[13].Length)
                signInConfirmStuffLblTop.Text += " - " + patDefaults[13][currentModuleSubStage];
            
            // Field entries, and choice-with-other in typing mode, run the enable handler once;
            // list entries run the selection handler once. The null arguments mark a direct call
            // rather than a control event.
            if (dataEntry.type != KioskConfirmDataEntry.choice &&
                        (dataEntry.type != KioskConfirmDataEntry.choiceWithOther || otherSelectedNowItsTimeToType))
                signInConfirmStuff_changeEnabled(null, null);
            else
                signInSelectLV_SelectedIndexChanged(null, null);

            // Reaching here means a panel was set up and the step now waits for the user.
            return false;//NOT auto advancing so berak the LOOP!!!!

        }
    }
}
