/*
 * Manages the list of sign-in modules in the kiosk editor, applies preset and wizard
 * configurations, and edits the list of selection options. Rows in listViewAddedModules carry a
 * KioskModuleWrapper in their Tag. Rows in listViewNOTAddedModules carry only the bare
 * KioskSignInModules value. Adding, removing and moving rows follows rules keyed on display text:
 * one module whose text starts with "Identify" leads the procedure, and Confirm, border and
 * date-of-birth modules need it to be present. storeCurrentSignInModuleOptions writes the editor
 * controls into the xml of the row at currentlySelectedSignInModuleIndex, so that index must still
 * name the row whose options the controls show. Preset style setup restyles whatever buttons the
 * list holds at that moment, so a config is loaded before a style.
 */
using libs = normeto.libs;

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Insight3
{
	public partial class adminPage_integrations_kioskEdit : Form
	{
        /// <summary>
        /// Reads the option controls for the selected added module and writes them into that
        /// module's xml string. The branch is chosen by the module kind, and each branch builds the
        /// string with makexml and updateXML calls.
        /// </summary>
        private void storeCurrentSignInModuleOptions()
        {
            // An index of -1 means no added module is selected, so nothing is written.
            if (currentlySelectedSignInModuleIndex != -1)
            {
                // In the added list the Tag is always a KioskModuleWrapper, unlike the not-added
                // list, which holds bare enum values.
                libs.KioskModuleWrapper w = ((libs.KioskModuleWrapper)(listViewAddedModules.Items[currentlySelectedSignInModuleIndex].Tag));
                // These three text-based modules share one text box and one title box. Only
                // textWithCheckbox also stores its checkbox, physical-signature and
                // counts-as-signature choices.
                if ((w.module == libs.KioskSignInModules.textWithCheckbox) || (w.module == libs.KioskSignInModules.textAndPhysicalSignature) ||
                    w.module == libs.KioskSignInModules.consentForm)
                {
                    w.xml = libs.CNIcomponent.makexml(textBoxModuleEditShowText.Text.Replace('"', '”'), "text");   // replaces the double quotes with rightward double quotes;
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "title", textBoxModuleEditShowTextTitle.Text);
                    if (w.module == libs.KioskSignInModules.textWithCheckbox)
                    {
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "checkbox", radioModuleEditShowTextCheckbox.Checked);
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "physicalSign", radioModuleEditShowTextPhysicalSign.Checked);
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "countAsSignature", chkModuleEditShowTextSignature.Checked);
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "countAsHIPAASignature", chkModuleEditShowTextHIPAA.Checked);
                    }
                }
                else if (w.module == libs.KioskSignInModules.identifyButtonStart || w.module == libs.KioskSignInModules.identifyButtonStartNoCalendar)
                {
                    // This branch updates the existing xml instead of starting a new one. Keys
                    // already in the string that are not written here stay as they were.
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "noMatch", chkModuleEditIdentifyNoMatch.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "scheduledExams", chkModuleEditIdentifyScheduledExams.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "signInToday", chkModuleEditIdentifySignInTodaysAppt.Checked);
                    // A disabled room combo, or its first entry at index 0, stores an empty
                    // signInRoom. Any other entry stores its text.
                    if (!comboBoxModuleEditIdentifyRoom.Enabled || comboBoxModuleEditIdentifyRoom.SelectedIndex == 0)
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", "");
                    else
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", comboBoxModuleEditIdentifyRoom.SelectedItem.ToString());
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "storeInDatabase", chkModuleEditIdentifyStoreInDatabase.Checked);
                }
                else if (w.module == libs.KioskSignInModules.identifyAndScanDL)
                {
                    // makexml starts a new string here, so the identifyAndScanDL xml holds only
                    // the keys written in this branch.
                    w.xml = libs.CNIcomponent.makexml(chkModuleEditIdentifyNoMatch.Checked, "noMatch");
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "signInToday", chkModuleEditIdentifySignInTodaysAppt.Checked);
                    if (!comboBoxModuleEditIdentifyRoom.Enabled || comboBoxModuleEditIdentifyRoom.SelectedIndex == 0)
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", "");
                    else
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", comboBoxModuleEditIdentifyRoom.SelectedItem.ToString());
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "storeInDatabase", chkModuleEditIdentifyStoreInDatabase.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "tryToScanDLIfNotFound", chkModuleEditIdentifyTryToScanDL.Checked);
                }
                else if (w.module == libs.KioskSignInModules.identifyIntelligently)
                {
                    // identifyIntelligently updates the existing xml and does not write noMatch,
                    // but it adds justName and required.
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "scheduledExams", chkModuleEditIdentifyScheduledExams.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "signInToday", chkModuleEditIdentifySignInTodaysAppt.Checked);
                    if (!comboBoxModuleEditIdentifyRoom.Enabled || comboBoxModuleEditIdentifyRoom.SelectedIndex == 0)
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", "");
                    else
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "signInRoom", comboBoxModuleEditIdentifyRoom.SelectedItem.ToString());
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "justName", chkModuleEditIdentifyJustName.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "required", chkModuleEditIdentifyRequired.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "storeInDatabase", chkModuleEditIdentifyStoreInDatabase.Checked);
                }
                else if (w.module == libs.KioskSignInModules.confirmDLInfo ||
                    w.module == libs.KioskSignInModules.confirmPhoneNumbers ||
                    w.module == libs.KioskSignInModules.confirmAddress ||
                    w.module == libs.KioskSignInModules.CONFIRM_NAME ||
                    w.module == libs.KioskSignInModules.confirmHowTheyFoundUs ||
                    w.module == libs.KioskSignInModules.confirmPrefLangNation ||
                    w.module == libs.KioskSignInModules.confirmDLInfoNoPrivacySettings ||
                    w.module == libs.KioskSignInModules.confirmDLEyesAddrGenderDOB ||
                    w.module == libs.KioskSignInModules.confirmOtherDLInfo ||
                    w.module == libs.KioskSignInModules.confirmEmployment ||
                    w.module == libs.KioskSignInModules.confirmInsurance ||
                    w.module == libs.KioskSignInModules.confirmIsPatientOrGuarantor ||
                    w.module == libs.KioskSignInModules.confirmSmartphonePatientInfo ||
                    w.module == libs.KioskSignInModules.confirmDateOfBirth
                    )
                {
                    // Every confirm module starts a new xml with the same six flags. Modules with
                    // a checklist then add a "checkList" or "insTabCheckList" entry built below.
                    w.xml = libs.CNIcomponent.makexml(chkModuleEditInfoConfirmIgnoreNOTID.Checked, "ignoreUnidentified");
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "ignoreIdentified", chkModuleEditInfoConfirmIgnoreIDed.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "missing", chkModuleEditInfoConfirmMissingInfo.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "noDefaults", chkModuleEditInfoConfirmNoDefaults.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "includeNote", chkModuleEditInfoConfirmIncludeNote.Checked);
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "patientDontFix", chkModuleEditInfoConfirmPatientDontFix.Checked);
                    
                    // The per-module checklists are only stored when the list has rows. An empty
                    // list leaves the key out of the new xml.
                    if (w.module == libs.KioskSignInModules.confirmInsurance)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // checkList for insurance is keyed by the numeric value of the
                            // matching Patient.ifields entry, not by row position. Reordering the
                            // rows therefore keeps each setting tied to its field.
                            string checkboxSettings = "";
                            for (int x = 0; x < checkListModuleEditInfoConfirm.Items.Count; x++)
                            {
                                // Each row's text is mapped back to its field by
                                // findIFieldInCheckbox.
                                libs.Patient.ifields ifield = findIFieldInCheckbox(x);
                                checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, ((int)ifield).ToString(), checkListModuleEditInfoConfirm.GetItemChecked(x));
                            }
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                        if (checkListModuleEditInfoConfirm2.Items.Count > 0)
                        {
                            // insTabCheckList is keyed by row position, for example "0", "1", "2".
                            // Its meaning depends on the second list always being filled in the
                            // same order.
                            string checkboxSettings = "";
                            for (int x = 0; x < checkListModuleEditInfoConfirm2.Items.Count; x++)
                            {
                                checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, x.ToString(), checkListModuleEditInfoConfirm2.GetItemChecked(x));
                            }
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "insTabCheckList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.confirmDLEyesAddrGenderDOB)
                    {
                        if (checkListModuleEditInfoConfirm2.Items.Count > 0)
                        {
                            // confirmDLEyesAddrGenderDOB reuses the second checklist and the same
                            // position-keyed insTabCheckList format as the insurance module.
                            string checkboxSettings = "";
                            for (int x = 0; x < checkListModuleEditInfoConfirm2.Items.Count; x++)
                            {
                                checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, x.ToString(), checkListModuleEditInfoConfirm2.GetItemChecked(x));
                            }
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "insTabCheckList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.confirmPhoneNumbers)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // Phone settings are keyed by fixed names and found by exact row text.
                            // Each of the four labels must be present, since FindStringExact
                            // returns -1 when a label is missing.
                            string checkboxSettings = "";
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Home", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Home Phone")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Cell", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Cell Phone")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Work", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Work Phone")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Other", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Other Phone")));
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.confirmAddress)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // Address settings use the same fixed-label lookup, so the rows must
                            // be titled exactly "Address", "City", "State" and "ZIP".
                            string checkboxSettings = "";
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Address", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Address")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "City", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("City")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "State", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("State")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "ZIP", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("ZIP")));
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.CONFIRM_NAME)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // Name settings map five exact row labels to the keys FirstLast,
                            // Middle, Title, Suffix and Nickname.
                            string checkboxSettings = "";
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "FirstLast", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("First & Last Name")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Middle", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Middle Initial")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Title", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Title")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Suffix", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Suffix")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "Nickname", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Nickname")));
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.confirmEmployment)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // Employment settings map the two labels "Employment Status" and
                            // "Employer" to the keys employment and employer.
                            string checkboxSettings = "";
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "employment", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Employment Status")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "employer", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Employer")));
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                    }
                    else if (w.module == libs.KioskSignInModules.confirmPrefLangNation)
                    {
                        if (checkListModuleEditInfoConfirm.Items.Count > 0)
                        {
                            // These settings map four exact labels to the keys language, race,
                            // ethnicity and smokingStatus.
                            string checkboxSettings = "";
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "language", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Preferred Language")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "race", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Race")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "ethnicity", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Ethnicity")));
                            checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, "smokingStatus", checkListModuleEditInfoConfirm.GetItemChecked(checkListModuleEditInfoConfirm.FindStringExact("Smoking Status")));
                            w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                        }
                    }
                }
                else if (w.module == libs.KioskSignInModules.confirmDLInfoYesBypass)
                {
                    // The bypass module starts a new xml with always and oneSource. It then stores
                    // every row of the DL checklist by position, even when the list is empty,
                    // which gives an empty checkList value.
                    w.xml = libs.CNIcomponent.makexml(chkModuleEditDLAlways.Checked, "always");
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "oneSource", chkModuleEditDLOneSource.Checked);
                    string checkboxSettings = "";
                    for (int x = 0; x < checkListModuleEditDL.Items.Count; x++)
                    {
                        checkboxSettings = libs.CNIcomponent.updateXML(checkboxSettings, x.ToString(), checkListModuleEditDL.GetItemChecked(x));
                    }
                    w.xml = libs.CNIcomponent.updateXML(w.xml, "checkList", checkboxSettings);
                }
                else if (w.module == libs.KioskSignInModules.masterResponse || w.module == libs.KioskSignInModules.ipadAlert)
                {
                    // Joins the option texts with "|". For example, rows "Late", "Early" and
                    // "Other" give "Late|Early|Other", one row gives just its text, and no rows
                    // give "".
                    string lvMessages = "";
                    if (listViewModuleEditSelectionOptions.Items.Count > 0)
                        lvMessages = listViewModuleEditSelectionOptions.Items[0].Text;
                    // The loop starts at 1 because row 0 is already the first piece, so no leading
                    // separator appears.
                    for (int x = 1; x < listViewModuleEditSelectionOptions.Items.Count; x++)
                    {
                        lvMessages += "|";
                        lvMessages += listViewModuleEditSelectionOptions.Items[x].Text;
                    }
                    // Both kinds share the same list and title controls. Only the key names
                    // differ: reasonList and reasonTitle, or alertList and alertTitle.
                    if (w.module == libs.KioskSignInModules.masterResponse)
                    {
                        w.xml = libs.CNIcomponent.makexml(lvMessages, "reasonList");
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "reasonTitle", textBoxModuleEditSelectionTitle.Text);
                    }
                    else if (w.module == libs.KioskSignInModules.ipadAlert)
                    {
                        w.xml = libs.CNIcomponent.makexml(lvMessages, "alertList");
                        w.xml = libs.CNIcomponent.updateXML(w.xml, "alertTitle", textBoxModuleEditSelectionTitle.Text);
                    }
                }
                else if (w.module == libs.KioskSignInModules.borderModule)
                {
                    // A border module has no options, so its xml is cleared to an empty string.
                    w.xml = "";
                }
                else
                {
                    // Any module kind not handled above stops the save with
                    // NotImplementedException. A new kind added to the enum needs its own branch
                    // here.
                    throw new NotImplementedException();
                }
                // Writing w back into the Tag keeps the updated xml on the row, whether the
                // wrapper type is a class or a struct.
                listViewAddedModules.Items[currentlySelectedSignInModuleIndex].Tag = w;
            }
        }
        /// <summary>
        /// Finds which Patient.ifields entry a row of the first confirm checklist stands for. It
        /// compares the row's text with grabInsEnumAsString for each field in turn and returns the
        /// first match.
        /// </summary>
        private libs.Patient.ifields findIFieldInCheckbox(int i)
        {
            // Casting each position 0..n-1 to the enum covers every field only if the enum's
            // values run in order from zero.
            for (int x = 0; x < Enum.GetNames(typeof(libs.Patient.ifields)).Length; x++)
            {
                // The row is cast to String, so the checklist rows must hold plain strings.
                if ((String)checkListModuleEditInfoConfirm.Items[i] == grabInsEnumAsString((libs.Patient.ifields)x))
                    return (libs.Patient.ifields)x;
            }
            // When no field's text matches the row, insid (the insurance name) is returned.
            return libs.Patient.ifields.insid;
        }
        /// <summary>
        /// Moves the one selected not-added module into the added list, wrapped with an empty xml.
        /// It then selects the row where the module landed, or shows a warning if placement was
        /// refused.
        /// </summary>
        private void btnModulesAdd_Click(object sender, EventArgs e)
        {
            if (listViewNOTAddedModules.SelectedItems.Count == 1)
            {
                //copy it into the Added box
                ListViewItem lvi = new ListViewItem(getModuleString((libs.KioskSignInModules)(listViewNOTAddedModules.SelectedItems[0].Tag)));
                // The not-added row's Tag is the bare enum value, which is wrapped here for the
                // added list.
                lvi.Tag = new libs.KioskModuleWrapper((libs.KioskSignInModules)listViewNOTAddedModules.SelectedItems[0].Tag, "");
                int placeWhereInsertedShouldBeSelected = addThatModuleIntoTheCorrectPlace(lvi);
                // -1 comes back only when the module needs an Identify module and none is in the
                // added list. In that case nothing has moved.
                if (placeWhereInsertedShouldBeSelected == -1)
                {
                    MessageBox.Show("This module requires a module starting with the word \"Identify\" to be added to the sign-in procedure first." + Environment.NewLine +
                        "Please add one before adding the currently-selected module.", "Missing Requirements");
                }
                else
                {
                    // The old selection is cleared first so that only the inserted row ends up
                    // selected.
                    if (listViewAddedModules.SelectedItems.Count == 1)
                        listViewAddedModules.SelectedItems[0].Selected = false;
                    listViewAddedModules.Items[placeWhereInsertedShouldBeSelected].Selected = true;
                }
            }
        }
        /// <summary>
        /// Inserts lvi into the added list according to its kind, removes the selected row from the
        /// not-added list, and returns the new index, or -1 if it is refused. The rules go by
        /// lvi.Text, which comes from getModuleString, so they depend on the display names.
        /// </summary>
        private int addThatModuleIntoTheCorrectPlace(ListViewItem lvi)
        {
            // Border, date-of-birth and any "Confirm..." module need an Identify module already in
            // the list.
            if (((libs.KioskModuleWrapper)lvi.Tag).module == libs.KioskSignInModules.borderModule || ((libs.KioskModuleWrapper)lvi.Tag).module == libs.KioskSignInModules.confirmDateOfBirth || lvi.Text.StartsWith("Confirm"))
            {
                int index = -1;
                // The loop stops at the first row whose text starts with "Identify".
                for (int x = 0; index == -1 && x < listViewAddedModules.Items.Count; x++)
                {
                    if (listViewAddedModules.Items[x].Text.StartsWith("Identify"))
                        index = x;
                }
                // Returning here leaves both lists unchanged, and the caller shows the warning.
                if (index == -1)
                    return -1;
                else
                {
                    // A border module goes right after the Identify module. With [IdentifyA, X]
                    // the result is [IdentifyA, border, X] and the method returns 1. Other Confirm
                    // or date-of-birth modules fall through and are appended at the end.
                    if (((libs.KioskModuleWrapper)lvi.Tag).module == libs.KioskSignInModules.borderModule)
                    {
                        listViewAddedModules.Items.Insert(index + 1, lvi);
                        listViewNOTAddedModules.SelectedItems[0].Remove();
                        return index + 1;
                    }
                }
            }
            
            // From here on the selected not-added row is always removed, because every path below
            // inserts lvi.
            listViewNOTAddedModules.SelectedItems[0].Remove();
            // Only one Identify module is kept. A new one takes the place of the first existing
            // one.
            if (lvi.Text.StartsWith("Identify"))
            {
                int index = -1;
                for (int x = 0; index == -1 && x < listViewAddedModules.Items.Count; x++)
                {
                    if (listViewAddedModules.Items[x].Text.StartsWith("Identify"))
                        index = x;
                }
                // With [IdentifyA, X, Y], adding IdentifyB gives [IdentifyB, X, Y], moves
                // IdentifyA back to the not-added list, and returns 0.
                if (index != -1)
                {
                    // The cloned old row is given its bare enum as Tag to match the format of the
                    // not-added list, so its xml settings are dropped.
                    ListViewItem temp = ((ListViewItem)(listViewAddedModules.Items[index].Clone()));
                    temp.Tag = ((libs.KioskModuleWrapper)temp.Tag).module;  //since this will be placed under NOT(Added), we don't really need the "substance" of its Tag
                    listViewAddedModules.Items.RemoveAt(index);
                    listViewAddedModules.Items.Insert(index, lvi);
                    listViewNOTAddedModules.Items.Add(temp);
                    return index;
                }
                else
                {
                    // With no Identify module yet, the new one goes to the top, position 0.
                    listViewAddedModules.Items.Insert(0, lvi); return 0;
                }
            }
            else
            {
                // All other modules are appended, so the returned index is the last row.
                listViewAddedModules.Items.Add(lvi);
                return listViewAddedModules.Items.Count - 1;
            }
        }
        /// <summary>
        /// Moves the one selected added module back to the not-added list as a bare enum row. It
        /// refuses if other modules depend on it, and otherwise selects the row just returned.
        /// </summary>
        private void btnModulesRemove_Click(object sender, EventArgs e)
        {
            if (listViewAddedModules.SelectedItems.Count == 1)
            {
                //copy it into the NOTAdded box
                ListViewItem lvi = new ListViewItem(getModuleString(((libs.KioskModuleWrapper)(listViewAddedModules.SelectedItems[0].Tag)).module));
                // Only the enum is kept for the not-added row, so the module's xml options are
                // lost on removal.
                lvi.Tag = ((libs.KioskModuleWrapper)(listViewAddedModules.SelectedItems[0].Tag)).module;
                bool itWasRemoved = removeModuleProperly(lvi);
                if (!itWasRemoved)
                    MessageBox.Show("Module cannot be removed, as there is at least one other module relying on its existence." + Environment.NewLine +
                        "You may replace this module with a similar one, or remove the modules relying on this one.", "Module Is Required For Another");
                else
                {
                    if (listViewNOTAddedModules.SelectedItems.Count == 1)
                        listViewNOTAddedModules.SelectedItems[0].Selected = false;
                    // removeModuleProperly appends to the end, so the last not-added row is the
                    // one just moved.
                    listViewNOTAddedModules.Items[listViewNOTAddedModules.Items.Count - 1].Selected = true;
                }
            }
        }
        /// <summary>
        /// Removes the selected added row and appends lvi to the not-added list, returning true. It
        /// returns false and changes nothing when lvi is an Identify module and any border,
        /// "Confirm..." or "Alert Note" module is still added.
        /// </summary>
        private bool removeModuleProperly(ListViewItem lvi)
        {
            if (lvi.Text.StartsWith("Identify"))
            {
                //look to see if there are any borderModules, Confirm___ or Alert Note modules left
                bool othersLeft = false;
                // The loop stops as soon as one dependent module is found.
                for (int x = 0; !othersLeft && x < listViewAddedModules.Items.Count; x++)
                {
                    if (((libs.KioskModuleWrapper)(listViewAddedModules.Items[x].Tag)).module == libs.KioskSignInModules.borderModule ||
                        listViewAddedModules.Items[x].Text.StartsWith("Confirm") ||
                        listViewAddedModules.Items[x].Text.Contains("Alert Note"))
                        othersLeft = true;
                }
                if (othersLeft)
                    return false;	//can't remove an identify module when there are borderModule, Confirm___ or Alert Note modules left
            }
            //No problem removing, so do it.
            listViewAddedModules.SelectedItems[0].Remove();
            listViewNOTAddedModules.Items.Add(lvi);

            return true;
        }
        /// <summary>
        /// Creates an empty "Sign-In Procedure" custom button with no modules and no module
        /// options, and adds it to the end of the button list.
        /// </summary>
        private void btnAddSignIn_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem("Sign-In Procedure");		//first, create a new listViewItem
            // These button visuals start as black and white with "[BUTTON TEXT]" as their text.
            libs.KioskButtonVisuals bv = new libs.KioskButtonVisuals(Color.Black, Color.White, false, false, null, true, "[BUTTON TEXT]", true);
            //first, make a new blank PageSignInProcedure
            libs.KioskPageSignInProcedure page = new libs.KioskPageSignInProcedure("Sign-In Procedure", bv, listViewCustomButtonsAdded.Items.Count, new libs.KioskSignInModules[0], new Dictionary<libs.KioskSignInModules, string>(), false, "");
                    
            // The page is given the current row count as its index, which is the position it takes
            // once added. For example, with 3 buttons it gets index 3.
            lvi.Tag = page;		//then, set the page as it's tag
            listViewCustomButtonsAdded.Items.Add(lvi);	//add it to the list
            addTipToListViewButton((libs.KioskCustomButton)lvi.Tag);
            autoSelectNewlyCreatedButton();
        }
        /// <summary>
        /// The delete, up and down buttons are enabled only while at least one option is selected.
        /// The up and down handlers depend on this when they read SelectedIndices[0].
        /// </summary>
        private void listViewModuleEditSelectionOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnModuleEditSelectionOptionsDelete.Enabled = listViewModuleEditSelectionOptions.SelectedIndices.Count > 0;
            btnModuleEditSelectionOptionsUP.Enabled = listViewModuleEditSelectionOptions.SelectedIndices.Count > 0;
            btnModuleEditSelectionOptionsDOWN.Enabled = listViewModuleEditSelectionOptions.SelectedIndices.Count > 0;
        }
        /// <summary>
        /// Asks for a new option name in a dialog that starts with "New Option". It adds the name
        /// unless the dialog reports "USER CANCELLED".
        /// </summary>
        private void btnModuleEditOptionsAdd_Click(object sender, EventArgs e)
        {
            invPage_snapName ovrlay = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskSelectionOptions);
            ovrlay.nameBox.Focus();
            ovrlay.nameBox.Text = "New Option";
            ovrlay.ShowDialog();
            if (ovrlay.returnThis != "USER CANCELLED")
            {
                // The text box content is what gets added, not returnThis.
                listViewModuleEditSelectionOptions.Items.Add(ovrlay.nameBox.Text);
            }
        }
        private void btnModuleEditOptionsDelete_Click(object sender, EventArgs e)
        {
            // Deletion acts only when exactly one option is selected.
            if (listViewModuleEditSelectionOptions.SelectedItems.Count == 1)
            {
                listViewModuleEditSelectionOptions.Items.RemoveAt(listViewModuleEditSelectionOptions.SelectedIndices[0]);
            }
        }
        /// <summary>
        /// Moves the selected option up one place. Row 2 becomes row 1, and row 0 stays where it
        /// is.
        /// </summary>
        private void btnModuleEditOptionsUP_Click(object sender, EventArgs e)
        {
            int index = listViewModuleEditSelectionOptions.SelectedIndices[0];
            if (index != 0)
            {
                listViewModuleEditSelectionOptions.Items[index].Selected = false;
                string replaceMe = listViewModuleEditSelectionOptions.Items[index].Text;
                // The row is re-created from its text alone, so only the text moves with it.
                listViewModuleEditSelectionOptions.Items.RemoveAt(index);
                listViewModuleEditSelectionOptions.Items.Insert(index - 1, replaceMe);
                listViewModuleEditSelectionOptions.Items[index - 1].Selected = true;
            }
        }
        /// <summary>
        /// Moves the selected option down one place. The last row stays where it is.
        /// </summary>
        private void btnModuleEditOptionsDOWN_Click(object sender, EventArgs e)
        {
            int index = listViewModuleEditSelectionOptions.SelectedIndices[0];
            if (index != listViewModuleEditSelectionOptions.Items.Count - 1)
            {
                listViewModuleEditSelectionOptions.Items[index].Selected = false;
                string replaceMe = listViewModuleEditSelectionOptions.Items[index].Text;
                listViewModuleEditSelectionOptions.Items.RemoveAt(index);
                listViewModuleEditSelectionOptions.Items.Insert(index + 1, replaceMe);
                listViewModuleEditSelectionOptions.Items[index + 1].Selected = true;
            }
        }
        /// <summary>
        /// Opens the presets dialog and applies the chosen config and/or style. Either one may be
        /// absent.
        /// </summary>
        private void btnPresets_Click(object sender, EventArgs e)
        {
            adminPage_integrations_kioskEdit_presets ovrlay = new adminPage_integrations_kioskEdit_presets(admin);
            ovrlay.ShowDialog();
            // Note that ovrlay.returnThisPresetConfig OR ovrlay.returnThisPresetStyle can be NULL!
            KioskPresetConfigWrapper presetConfig = ovrlay.returnThisPresetConfig;
            KioskPresetStyleWrapper presetStyle = ovrlay.returnThisPresetStyle;
            // Both results are read into locals before the dialog is disposed.
            ovrlay.Dispose();

            // Layout is suspended so the many control changes below are shown once, when
            // ResumeLayout runs.
            this.SuspendLayout();
            // The config runs first because presetStyleSetup restyles the buttons already in the
            // list. Applying the style first would leave the preset's new buttons unstyled.
            if (presetConfig != null)
            {
                presetConfigSetup(presetConfig);
            }
            if (presetStyle != null)
            {
                presetStyleSetup(presetStyle);
            }
            this.ResumeLayout(true);
        }
        /// <summary>
        /// Fills the editor from a wizard config. It sets the splash text and fixed default texts,
        /// loads the company logo, and rebuilds the button list from the config's dictionary.
        /// </summary>
        private void wizardConfigSetup(KioskWizardConfigWrapper config)
        {
            textBoxSplashTopText.Text = config.splashString;
            textBoxSplashBottomText.Text = "TOUCH TO START";
            textBoxWarningWarningText.Text = "";
            textBoxWarningTopText.Text = "[Pre-Warning]";
            loadCompLogoIntoPictureBox();
            //clear the listview
            if (listViewCustomButtonsAdded.SelectedItems.Count == 1)
                listViewCustomButtonsAdded.SelectedItems[0].Selected = false;
            // Existing buttons are discarded, not merged with the wizard's buttons.
            listViewCustomButtonsAdded.Items.Clear();
            int x = 0;
            // Buttons are numbered 0, 1, 2… in the order the dictionary yields its values. Each
            // button's index equals the row it was just added at, so Items[kcb.index] is that new
            // row.
            foreach (libs.KioskCustomButton kcb in config.mainButtonDictionary.Values)
            {
                kcb.index = x; x++;	//make sure the buttons are in the right order
                listViewCustomButtonsAdded.Items.Add(kcb.name);
                listViewCustomButtonsAdded.Items[kcb.index].Tag = kcb;
            }
            // The Crystal Blue style is applied after the buttons exist so that they receive its
            // visuals.
            if (config.useCrystalBlue)
            {
                presetStyleSetup(adminPage_integrations_kioskEdit_presets.CrystalBlue);
            }
        }
        /// <summary>
        /// Replaces the button list with a preset's buttons, renumbering each button's index to
        /// match its new row. It leaves splash, warning and colour settings alone.
        /// </summary>
        private void presetConfigSetup(KioskPresetConfigWrapper config)
        {
            //clear the listview
            if (listViewCustomButtonsAdded.SelectedItems.Count == 1)
                listViewCustomButtonsAdded.SelectedItems[0].Selected = false;
            listViewCustomButtonsAdded.Items.Clear();
            int x = 0;
            foreach (libs.KioskCustomButton kcb in config.mainButtonDictionary.Values)
            {
                kcb.index = x; x++;	//make sure the buttons are in the right order
                listViewCustomButtonsAdded.Items.Add(kcb.name);
                listViewCustomButtonsAdded.Items[kcb.index].Tag = kcb;
            }
        }
        /// <summary>
        /// Applies a preset style to the colour swatches, the background image, the font sample and
        /// every custom button currently in the list.
        /// </summary>
        private void presetStyleSetup(KioskPresetStyleWrapper style)
        {
            if (listViewCustomButtonsAdded.SelectedItems.Count == 1)
                listViewCustomButtonsAdded.SelectedItems[0].Selected = false;
            // The style always turns on the company splash option. The background image is used
            // only when the style has one.
            chkSplashUseComp.Checked = true;
            chkColorsUseBGImage.Checked = style.backgroundImage != null;
            if (chkColorsUseBGImage.Checked)
                pictureBoxColorsBGImage.Image = style.backgroundImage;
            else
                pictureBoxColorsBGImage.Image = null;
            // The swatch buttons show each colour pair: BackColor holds the background colour and
            // ForeColor the text colour of the area.
            btnColorsBGGeneral.BackColor = style.colorGeneralBack; btnColorsFont.BackColor = style.colorGeneralBack; btnColorsText.BackColor = style.colorGeneralBack;
            pictureBoxColorsBGImage.BackColor = style.colorGeneralBack;
            btnColorsBGGeneral.ForeColor = style.colorGeneralText; btnColorsFont.ForeColor = style.colorGeneralText; btnColorsText.ForeColor = style.colorGeneralText;
            btnColorsBoxesBG.BackColor = style.colorBoxBack; btnColorsBoxesText.BackColor = style.colorBoxBack;
            btnColorsBoxesBG.ForeColor = style.colorBoxText; btnColorsBoxesText.ForeColor = style.colorBoxText;
            btnColorsButtonsBG.BackColor = style.colorButtonBack; btnColorsButtonsText.BackColor = style.colorButtonBack;
            btnColorsButtonsBG.ForeColor = style.colorButtonText; btnColorsButtonsText.ForeColor = style.colorButtonText;

            // Only the font family comes from the style. The sample keeps its current size and
            // style.
            btnColorsFont.Font = new Font(style.fontTypeToUse.FontFamily, btnColorsFont.Font.Size, btnColorsFont.Font.Style);

            //Buttons will need to be visually updated
            for (int x = 0; x < listViewCustomButtonsAdded.Items.Count; x++)
            {
                //first set it back to base
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.useBackgroundImage = false;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.backgroundImage = null;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.stretchImage = false;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.useBorder = true;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.useText = true;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.buttonColor = style.colorButtonBack;
                ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.textColor = style.colorButtonText;
                //then if there's a default button, use that
                if (style.defaultButton != null)
                {
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.useBorder = style.defaultButton.useBorder;
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.useBackgroundImage = style.defaultButton.useBackgroundImage;
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.backgroundImage = style.defaultButton.backgroundImage;
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.stretchImage = style.defaultButton.stretchImage;
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.buttonColor = style.defaultButton.buttonColor;
                    ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv.textColor = style.defaultButton.textColor;
                }
                //then if there's a customIndividualButton list, iterate through it to find a match, and use that if found
                if (style.customIndividualButtons != null)
                {
                    // A custom entry whose text equals the row's text replaces the whole visuals
                    // object, so the base and default settings set above do not carry over. If
                    // several entries match, the last one wins.
                    for (int y = 0; y < style.customIndividualButtons.Length; y++)
                    {
                        if (listViewCustomButtonsAdded.Items[x].Text == style.customIndividualButtons[y].text)
                        {
                            ((libs.KioskCustomButton)(listViewCustomButtonsAdded.Items[x].Tag)).bv = style.customIndividualButtons[y];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves the selected added module up one row. It will not rise above the position given by
        /// getTopAllowedAddedModulePositionToMove.
        /// </summary>
        private void btnModulesUp_Click(object sender, EventArgs e)
        {
            if (listViewAddedModules.SelectedIndices.Count > 0)
            {
                int index = listViewAddedModules.SelectedIndices[0];
                int topAllowed = getTopAllowedAddedModulePositionToMove();
                if (index > topAllowed)
                {
                    listViewAddedModules.Items[index].Selected = false;
                    // The clone carries the row's text and Tag, so the module keeps its wrapper
                    // and xml when moved.
                    ListViewItem lviUP = (ListViewItem)listViewAddedModules.Items[index].Clone();
                    listViewAddedModules.Items.RemoveAt(index);
                    listViewAddedModules.Items.Insert(index - 1, lviUP);
                    listViewAddedModules.Items[index - 1].Selected = true;
                }
            }
        }
        /// <summary>
        /// Moves the selected added module down one row. The only limit is the end of the list.
        /// </summary>
        private void btnModulesDown_Click(object sender, EventArgs e)
        {
            if (listViewAddedModules.SelectedIndices.Count > 0)
            {
                int index = listViewAddedModules.SelectedIndices[0];
                if (index < listViewAddedModules.Items.Count - 1)
                {
                    listViewAddedModules.Items[index].Selected = false;
                    ListViewItem lviDOWN = (ListViewItem)listViewAddedModules.Items[index].Clone();
                    listViewAddedModules.Items.RemoveAt(index);
                    listViewAddedModules.Items.Insert(index + 1, lviDOWN);
                    listViewAddedModules.Items[index + 1].Selected = true;
                }
            }
        }
    }
}
