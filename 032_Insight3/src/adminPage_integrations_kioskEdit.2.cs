/*
 * Lets the kiosk settings form edit the sign-in modules listed in listViewAddedModules. When the
 * selection changes, the handler hands the previous row's options to
 * storeCurrentSignInModuleOptions, hides all the shared editor controls with resetModuleVisiblity,
 * shows help text from explainModule and then calls loadInModuleData. loadInModuleData turns on
 * only the controls the selected module uses and fills them from that module's xml string, key by
 * key, through getStrFromXML and getBoolFromXML. The field currentlySelectedSignInModuleIndex
 * connects these steps, so the order store, reset, set index, load has to stay as it is.
 */
using System;
using System.Windows.Forms;
using GARMEMEX;

using normeto.libs;
using normeto.opti.utilities;
using System.Text.RegularExpressions;
using normeto.opti.codesafe;
using normeto.opti.cooldoc;

using static normeto.libs.CNIcomponent;

namespace Insight3
{
public partial class adminPage_integrations_kioskEdit : System.Windows.Forms.Form
{
/// <summary>
/// Returns the help text for one module type; the selection handler puts it in
/// textBoxModuleExplain. Each branch builds a heading line, then a description, and for most
/// modules that need an earlier identify step, a closing "Requires: Identify Module" line.
/// </summary>
string explainModule(KioskSignInModules moduleToExplain)
{
	// This is the fallback for any module value that none of the branches below matches, so new
	// enum values still get some text instead of an empty box.
	string explanation = "No explanation available - module likely not working yet.";
	if(moduleToExplain == KioskSignInModules.SHOW_TEXT_AND_PROCEED)
		explanation = "Show Text And Proceed:" + Environment.NewLine + "Shows the patient a box of text with a large \"Proceed\" button at the bottom.";
	else if(moduleToExplain == KioskSignInModules.SHOW_TEXT_AND_SIGN)
		explanation = "Show Text And Sign:" + Environment.NewLine + "Shows the patient a box of text with options to sign their consent either via checkmark or via physically signing on the screen.";
	else if(moduleToExplain == KioskSignInModules.IDENTIFY_BY_NAME)
		explanation = "Identify - Name:" + Environment.NewLine + "Asks the patient to input their first and last name before proceeding." + Environment.NewLine + "Optional: Afterwards, will show the patient a list of potentially matching patient names with an appointment today. They may identify which specific patient in the database they are in this manner.";
	else if(moduleToExplain == KioskSignInModules.IDENTIFY_BY_NAME_AND_BIRTH)
		explanation = "Identify - Name & Birth:" + Environment.NewLine + "Asks the patient to input their first name, last name, and date of birth before proceeding." + Environment.NewLine + "Optional: Afterwards, will show the patient a list of potentially matching patients names with an appointment today. They may identify which specific patient in the database they are in this manner.";
	else if(moduleToExplain == KioskSignInModules.IDENTIFY_BY_SELECT_NAME)
		explanation = "Identify - Select:" + Environment.NewLine + "Shows the patient a list of all patients with an scheduled appointment today, prompting them to select one." + Environment.NewLine + "Optional: If unable to locate their appointment, they may be told to visit the front desk. Otherwise, they will only be asked to input their name, and be logged-in as a currently-unrecognized patient.";
	else if(moduleToExplain == KioskSignInModules.IDENTIFY_BY_LICENSE)
		explanation = "Identify - Via License:" + Environment.NewLine + "Prompts the patient to scan their license using a compatible twain scanner.";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_DRIVERS_LICENSE)
		explanation = "Confirm - Driver's License:" + Environment.NewLine + "Prompts the patient to scan their license using a compatible twain scanner." + Environment.NewLine + "Any checked-off patient details in the checkbox-list below will be confirmed and stored, whether through previously-stored information, details provided by the scanned license, or by the patient providing their details manually." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.confirmAddress)
		explanation = "Confirm - Address:" + Environment.NewLine + "Prompts the patient to confirm their city, state, zip code, and/or address." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_BIRTH)
		explanation = "Confirm - Birthday:" + Environment.NewLine + "Prompts the patient to confirm their birthday." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.confirmEmail)
		explanation = "Confirm - E-Mail Address:" + Environment.NewLine + "Prompts the patient to confirm their e-mail address." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.confirmEmployment)
		explanation = "Confirm - Employment Details:" + Environment.NewLine + "Prompts the patient to confirm their current employment status and employer." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_NAME)
		explanation = "Confirm - Full Name:" + Environment.NewLine + "Prompts the patient to confirm their first name, last name, middle initial, title, and/or suffix." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_MARITAL)
		explanation = "Confirm - Marital Status:" + Environment.NewLine + "Prompts the patient to confirm their marital status." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_PHONE)
		explanation = "Confirm - Phone Numbers:" + Environment.NewLine + "Prompts the patient to confirm their home, cell, work, and/or other phone numbers." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_PREFERRED_COMMUNICATION)
		explanation = "Confirm - Preferred Form of Contact:" + Environment.NewLine + "Prompts the patient to confirm their preferred form of contact from the practice." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_SEX)
		explanation = "Confirm - Physical Sex:" + Environment.NewLine + "Prompts the patient to confirm their physical sex." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.NOTE_SELECT_REASON)
		explanation = "Notes - Select Reason:" + Environment.NewLine + "Provides a list of custom choices; the patient may select one, which will be stored as a note when they sign in.";
	else if(moduleToExplain == KioskSignInModules.CONNECTED_ACCOUNT_PROMPT)
		explanation = "Connected Accounts Sign In:" + Environment.NewLine + "If one or more connected accounts of a patient is found to also have an appointment scheduled today, this module will prompt the patient if they would like to sign any connected accounts in at the same time." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.confirmInsurance)
		explanation = "Confirm - Insurance:" + Environment.NewLine + "Prompts the patient to confirm their insurance information." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_CARD_PICTURES)
		explanation = "Confirm - Insurance Images:" + Environment.NewLine + "Prompts the patient to confirm/scan their insurance cards - and only their insurance cards." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_ARRA)
		explanation = "Confirm - ARRA:" + Environment.NewLine + "Prompts the patient to confirm ARRA-related information." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.ALERT_SHOW_TEXT_AND_ADD_NOTE)
		explanation = "Create Patient Alert Note:" + Environment.NewLine + "Adds an alert note to the patient's page that will show up on their appointments." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.ALERT_QUESTION_AND_ADD_NOTE)
		explanation = "Question Patient & Create Alert Note:" + Environment.NewLine + "Asks the patient a question - their response is recorded as an alert noteon the patient's page that will show up on their appointments." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.CONFIRM_REFERRAL)
		explanation = "Confirm - Referral:" + Environment.NewLine + "Prompts the patient to confirm who/what referred them to this practice." + Environment.NewLine + "Requires: Identify Module";
	else if(moduleToExplain == KioskSignInModules.PROMPT_FOR_AUTHORIZED_USER)
		explanation = "Prompt For Authorized User:" + Environment.NewLine + "If the patient doesn't have any authorized user on-file, they're asked if they would like to add one. Adding one only involves typing in the name of the new user." + Environment.NewLine + "Requires: Identify Module";
	// The result is always a non-empty string, because of the default set above.
	return explanation;
}
/// <summary>
/// Runs on every selection change, including when the selection is cleared. While
/// currentlySelectedSignInModuleIndex is -1, no module is being edited.
/// </summary>
private void listViewAddedModules_SelectedIndexChanged(object sender, System.EventArgs e)
{
	// This saves the edits for the row that was selected before. It has to run while the index
	// still points at that row and before resetModuleVisiblity clears the shared check lists;
	// otherwise those edits would be read from emptied controls or credited to the wrong row.
	if(currentlySelectedSignInModuleIndex > -1)
		storeCurrentSignInModuleOptions();
	// Controls are reset on every change so that nothing set up for the previous module stays
	// visible. Each load branch then turns on only the controls it uses.
	resetModuleVisiblity();
	// Only a single selection opens the module editor. Zero or several selected rows go to the
	// else branch and show the general details group instead.
	if(listViewAddedModules.SelectedItems.Count == 1)
	{
		// loadInModuleData reads the module back through this index with Items[index].Tag, so it
		// must be set before that call.
		currentlySelectedSignInModuleIndex = listViewAddedModules.SelectedIndices[0];
		// Every row's Tag is expected to hold a KioskModuleWrapper; a Tag of any other type makes
		// this cast throw.
		textBoxModuleExplain.Text = explainModule(((KioskModuleWrapper)listViewAddedModules.SelectedItems[0].Tag).module);
		// The up and down buttons are enabled only when the row is at or below the position that
		// getTopAllowedAddedModulePositionToMove returns. Rows above that position cannot be
		// moved, so both buttons stay disabled for them.
		btnModulesDown.Enabled = btnModulesUp.Enabled = listViewAddedModules.SelectedIndices[0] >= getTopAllowedAddedModulePositionToMove();
		groupBoxModuleEdit.Visible = true;
		groupBoxEditDetails.Visible = false;
		loadInModuleData();
	}
	else
	{
		// Setting -1 makes the next selection change skip storeCurrentSignInModuleOptions, because
		// no single module was being edited.
		currentlySelectedSignInModuleIndex = -1;
		groupBoxModuleEdit.Visible = false;
		groupBoxEditDetails.Visible = true;
		btnModulesDown.Enabled = btnModulesUp.Enabled = false;
	}
}

/// <summary>
/// Returns every module-specific control to a baseline state. Most controls are hidden, but a few
/// identify controls are left visible because the identify branches hide only the ones they do not
/// use.
/// </summary>
private void resetModuleVisiblity()
{
	groupBoxModuleEditShowText.Visible = false;
	radioModuleEditShowTextCheckbox.Visible = false;
	radioModuleEditShowTextPhysicalSign.Visible = false;
	chkModuleEditShowTextSignature.Visible = false;
	chkModuleEditShowTextHIPAA.Visible = false;
	groupBoxModuleEditIdentify.Visible = false;
	// These identify options are shown by default; the identify branches below hide some of them
	// for particular module types.
	chkModuleEditIdentifyNoMatch.Visible = true;
	chkModuleEditIdentifyScheduledExams.Visible = true;
	chkModuleEditIdentifyJustName.Visible = false;
	chkModuleEditIdentifyRequired.Visible = false;
	chkModuleEditIdentifyTryToScanDL.Visible = false;
	chkModuleEditIdentifyStoreInDatabase.Visible = true;
	chkModuleEditIdentifySignInTodaysAppt.Visible = true;
	// The room combo starts disabled. The identify branches enable it only when the sign-in-today
	// box is checked.
	comboBoxModuleEditIdentifyRoom.Enabled = false;
	comboBoxModuleEditIdentifyRoom.Visible = true;
	lblModuleEditIdentifyRoom.Visible = true;
	groupBoxModuleEditDL.Visible = false;
	groupBoxModuleEditInfoConfirm.Visible = false;
	groupBoxModuleEditSelectionOptions.Visible = false;
	chkModuleEditInfoConfirmIncludeNote.Visible = true;
	// Both check lists are emptied here and rebuilt only by the confirm branches that use them.
	// This is why the previous module's options must be stored before this method runs.
	checkListModuleEditInfoConfirm.Items.Clear();
	checkListModuleEditInfoConfirm.Visible = false;
	checkListModuleEditInfoConfirm2.Items.Clear();
	checkListModuleEditInfoConfirm2.Visible = false;
}
/// <summary>
/// Fills the editor for the row at currentlySelectedSignInModuleIndex from its xml string. It
/// relies on resetModuleVisiblity having run first, because each branch only makes visible what it
/// needs. Any module value that none of the branches handles throws NotImplementedException.
/// </summary>
private void loadInModuleData()
{
	KioskModuleWrapper m = (KioskModuleWrapper)listViewAddedModules.Items[currentlySelectedSignInModuleIndex].Tag;
	if(m.module == KioskSignInModules.SHOW_TEXT_AND_PROCEED || m.module == KioskSignInModules.SHOW_TEXT_AND_SIGN || m.module == KioskSignInModules.ALERT_SHOW_TEXT_AND_ADD_NOTE)
	{
		groupBoxModuleEditShowText.Visible = true;
		textBoxModuleEditShowText.Text = getStrFromXML(m.xml, "text");
		textBoxModuleEditShowTextTitle.Text = getStrFromXML(m.xml, "title");
		// The alert version of show-text has no title box; the text box is all it uses.
		textBoxModuleEditShowTextTitle.Visible = (m.module == KioskSignInModules.ALERT_SHOW_TEXT_AND_ADD_NOTE ? false : true);
		if(m.module == KioskSignInModules.SHOW_TEXT_AND_SIGN)
		{
			radioModuleEditShowTextCheckbox.Visible = true;
			radioModuleEditShowTextPhysicalSign.Visible = true;
			chkModuleEditShowTextSignature.Visible = true;
			chkModuleEditShowTextHIPAA.Visible = true;
			radioModuleEditShowTextCheckbox.Checked = getBoolFromXML(m.xml, "checkbox");
			radioModuleEditShowTextPhysicalSign.Checked = getBoolFromXML(m.xml, "physicalSign");
			chkModuleEditShowTextSignature.Checked = getBoolFromXML(m.xml, "countAsSignature");
			chkModuleEditShowTextHIPAA.Checked = getBoolFromXML(m.xml, "countAsHIPAASignature");
			// If neither signing mode was stored, checkbox consent is selected, so one of the two
			// radio buttons is always chosen.
			if(!radioModuleEditShowTextCheckbox.Checked && !radioModuleEditShowTextPhysicalSign.Checked)
				radioModuleEditShowTextCheckbox.Checked = true;
		}
	}
	else if(m.module == KioskSignInModules.IDENTIFY_BY_NAME || m.module == KioskSignInModules.IDENTIFY_BY_NAME_AND_BIRTH || m.module == KioskSignInModules.IDENTIFY_BY_SELECT_NAME)
	{
		groupBoxModuleEditIdentify.Visible = true;
		// Only the select-from-list identify module offers scanning a license when no match is
		// found; it hides the scheduled-exams option instead.
		chkModuleEditIdentifyTryToScanDL.Visible = (m.module == KioskSignInModules.IDENTIFY_BY_SELECT_NAME ? true : false);
		chkModuleEditIdentifyScheduledExams.Visible = (m.module == KioskSignInModules.IDENTIFY_BY_SELECT_NAME ? false : true);
		chkModuleEditIdentifyNoMatch.Checked = getBoolFromXML(m.xml, "noMatch");
		chkModuleEditIdentifyScheduledExams.Checked = getBoolFromXML(m.xml, "scheduledExams");
		chkModuleEditIdentifyStoreInDatabase.Checked = getBoolFromXML(m.xml, "storeInDatabase");
		chkModuleEditIdentifySignInTodaysAppt.Checked = getBoolFromXML(m.xml, "signInToday");
		chkModuleEditIdentifyTryToScanDL.Checked = getBoolFromXML(m.xml, "tryToScanDLIfNotFound");
		// The room choice matters only when today's appointment is signed in, so the combo is
		// enabled only while that box is checked.
		comboBoxModuleEditIdentifyRoom.Enabled = chkModuleEditIdentifySignInTodaysAppt.Checked;
		// Item 0 is the fallback when nothing matches. The combo needs at least one item, because
		// setting SelectedIndex 0 on an empty combo throws.
		comboBoxModuleEditIdentifyRoom.SelectedIndex = 0;
		string roomSetting = getStrFromXML(m.xml, "signInRoom");
		if(!string.IsNullOrEmpty(roomSetting))
		{
			// The search starts at 1 so the fallback item is never compared. For example, if the
			// stored room equals the text of item 3, SelectedIndex becomes 3; if nothing matches,
			// it stays 0. If two items have equal text, the later one wins.
			for(int i = 1; i < comboBoxModuleEditIdentifyRoom.Items.Count; i++) 
			{
				if(comboBoxModuleEditIdentifyRoom.Items[i].ToString() == roomSetting) comboBoxModuleEditIdentifyRoom.SelectedIndex = i;
			}
		}
	}
	else if(m.module == KioskSignInModules.IDENTIFY_BY_LICENSE)
	{
		// For license identification, the no-match option is hidden and the just-name and required
		// options are shown. Only the keys read in this branch are loaded.
		groupBoxModuleEditIdentify.Visible = true;
		chkModuleEditIdentifyNoMatch.Visible = false;
		chkModuleEditIdentifyJustName.Visible = true;
		chkModuleEditIdentifyRequired.Visible = true;
		chkModuleEditIdentifyScheduledExams.Checked = getBoolFromXML(m.xml, "scheduledExams");
		chkModuleEditIdentifySignInTodaysAppt.Checked = getBoolFromXML(m.xml, "signInToday");
		comboBoxModuleEditIdentifyRoom.Enabled = chkModuleEditIdentifySignInTodaysAppt.Checked;
		// Same room lookup as above: index 0 is the fallback, and later matching items override
		// earlier ones.
		comboBoxModuleEditIdentifyRoom.SelectedIndex = 0;
		string roomSetting = getStrFromXML(m.xml, "signInRoom");
		if(!string.IsNullOrEmpty(roomSetting))
		{
			for(int i = 1; i < comboBoxModuleEditIdentifyRoom.Items.Count; i++) 
			{
				if(comboBoxModuleEditIdentifyRoom.Items[i].ToString() == roomSetting) comboBoxModuleEditIdentifyRoom.SelectedIndex = i;
			}
		}
		chkModuleEditIdentifyJustName.Checked = getBoolFromXML(m.xml, "justName");
		chkModuleEditIdentifyRequired.Checked = getBoolFromXML(m.xml, "required");
		chkModuleEditIdentifyStoreInDatabase.Checked = getBoolFromXML(m.xml, "storeInDatabase");
	}
	else if(m.module == KioskSignInModules.CONFIRM_PHONE || m.module == KioskSignInModules.confirmAddress || m.module == KioskSignInModules.CONFIRM_NAME || m.module == KioskSignInModules.CONFIRM_SEX || m.module == KioskSignInModules.confirmEmployment || m.module == KioskSignInModules.CONFIRM_MARITAL || m.module == KioskSignInModules.CONFIRM_BIRTH || m.module == KioskSignInModules.confirmEmail  || m.module == KioskSignInModules.CONFIRM_PREFERRED_COMMUNICATION  || m.module == KioskSignInModules.confirmInsurance || m.module == KioskSignInModules.CONFIRM_ARRA || m.module == KioskSignInModules.CONFIRM_CARD_PICTURES || m.module == KioskSignInModules.CONFIRM_REFERRAL || m.module == KioskSignInModules.PROMPT_FOR_AUTHORIZED_USER)
	{
		// Every confirm module shares these six flags. Modules that have no branch below, such as
		// sex, marital status, birthday, e-mail, preferred contact, referral and authorized user,
		// show only these flags, and their check lists stay hidden.
		groupBoxModuleEditInfoConfirm.Visible = true;
		chkModuleEditInfoConfirmIgnoreNOTID.Checked = getBoolFromXML(m.xml, "ignoreUnidentified");
		chkModuleEditInfoConfirmIgnoreIDed.Checked = getBoolFromXML(m.xml, "ignoreIdentified");
		chkModuleEditInfoConfirmMissingInfo.Checked = getBoolFromXML(m.xml, "missing");
		chkModuleEditInfoConfirmNoDefaults.Checked = getBoolFromXML(m.xml, "noDefaults");
		chkModuleEditInfoConfirmIncludeNote.Checked = getBoolFromXML(m.xml, "includeNote");
		chkModuleEditInfoConfirmPatientDontFix.Checked = getBoolFromXML(m.xml, "patientDontFix");
		if(m.module == KioskSignInModules.confirmInsurance)
		{
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm2.Visible = true;
			// The checked state of each insurance field is stored under a key equal to the field's
			// numeric enum value, written as a string.
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Items.Clear();
			// The loop casts each integer from 0 up to the number of names to Patient.ifields, so
			// it assumes the enum values run contiguously from 0.
			for(int i = 0; i < Enum.GetNames(typeof(Patient.ifields)).Length; i++)
			{
				string name = grabInsEnumAsString((Patient.ifields)i);
				// Fields that grabInsEnumAsString cannot label are skipped. Row positions can then
				// differ from i, but the stored key is still i. For example, enum value 5 always
				// reads key "5", whatever row it lands in.
				if(name != "ERROR") 
				{
					checkListModuleEditInfoConfirm.Items.Add(name);
					// FindStringExact finds the row that was just added by its label, so the label
					// text must be unique in the list.
					checkListModuleEditInfoConfirm.SetItemChecked(checkListModuleEditInfoConfirm.FindStringExact(name), getBoolFromXML(innerText, i.ToString()));
				}
			}
			innerText = getStrFromXML(m.xml, "insTabCheckList");
			checkListModuleEditInfoConfirm2.Items.Clear();
			// The second list is built from the entries of patDefaults[13]. Each entry's checked
			// state is stored under its position in that array, and it is read from the
			// "insTabCheckList" value rather than "checkList".
			for(int i = 0; i < patDefaults[13].Length; i++) 
			{
				checkListModuleEditInfoConfirm2.Items.Add(patDefaults[13][i]);
				checkListModuleEditInfoConfirm2.SetItemChecked(checkListModuleEditInfoConfirm2.FindStringExact(patDefaults[13][i]), getBoolFromXML(innerText, i.ToString()));
			}
			// If no entry is stored as checked, every entry is checked. A module saved with
			// nothing selected, or never configured, therefore opens with everything selected.
			if(checkListModuleEditInfoConfirm2.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm2.Items.Count; i++)
					checkListModuleEditInfoConfirm2.SetItemChecked(i, true);
			}
		}
		else if(m.module == KioskSignInModules.CONFIRM_CARD_PICTURES)
		{
			checkListModuleEditInfoConfirm2.Visible = true;
			// Uses the same "insTabCheckList" key and the same entries as the insurance branch,
			// but without the field list.
			string innerText = getStrFromXML(m.xml, "insTabCheckList");
			checkListModuleEditInfoConfirm2.Items.Clear();
			for(int i = 0; i < patDefaults[13].Length; i++) 
			{
				checkListModuleEditInfoConfirm2.Items.Add(patDefaults[13][i]);
				checkListModuleEditInfoConfirm2.SetItemChecked(checkListModuleEditInfoConfirm2.FindStringExact(patDefaults[13][i]), getBoolFromXML(innerText, i.ToString()));
			}
			// Same rule as above: an empty selection loads as everything checked.
			if(checkListModuleEditInfoConfirm2.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm2.Items.Count; i++)
					checkListModuleEditInfoConfirm2.SetItemChecked(i, true);
			}
		}
		else if(m.module == KioskSignInModules.CONFIRM_PHONE)
		{
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm.Items.Clear();
			// This Items.Add overload of CheckedListBox takes the checked state as its second
			// argument. The stored keys here are short names such as "Home", not the row labels.
			checkListModuleEditInfoConfirm.Items.Add("Home Phone", getBoolFromXML(innerText, "Home"));
			checkListModuleEditInfoConfirm.Items.Add("Cell Phone", getBoolFromXML(innerText, "Cell"));
			checkListModuleEditInfoConfirm.Items.Add("Work Phone", getBoolFromXML(innerText, "Work"));
			checkListModuleEditInfoConfirm.Items.Add("Other Phone", getBoolFromXML(innerText, "Other"));
			// If none of the four phones is stored as checked, all four are checked.
			if(checkListModuleEditInfoConfirm.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm.Items.Count; i++)
				{
					checkListModuleEditInfoConfirm.SetItemChecked(i, true);
				}
			}
		}
		else if(m.module == KioskSignInModules.confirmAddress)
		{
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm.Items.Clear();
			// The address keys match the row labels word for word, unlike the phone and name keys.
			checkListModuleEditInfoConfirm.Items.Add("Address", getBoolFromXML(innerText, "Address"));
			checkListModuleEditInfoConfirm.Items.Add("City", getBoolFromXML(innerText, "City"));
			checkListModuleEditInfoConfirm.Items.Add("State", getBoolFromXML(innerText, "State"));
			checkListModuleEditInfoConfirm.Items.Add("ZIP", getBoolFromXML(innerText, "ZIP"));
			// An empty address selection loads as all four parts checked.
			if(checkListModuleEditInfoConfirm.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm.Items.Count; i++)
				{
					checkListModuleEditInfoConfirm.SetItemChecked(i, true);
				}
			}
		}
		else if(m.module == KioskSignInModules.CONFIRM_NAME)
		{
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm.Items.Clear();
			// "FirstLast" covers first and last name together as one row.
			checkListModuleEditInfoConfirm.Items.Add("First & Last Name", getBoolFromXML(innerText, "FirstLast"));
			checkListModuleEditInfoConfirm.Items.Add("Middle Initial", getBoolFromXML(innerText, "Middle"));
			checkListModuleEditInfoConfirm.Items.Add("Title", getBoolFromXML(innerText, "Title"));
			checkListModuleEditInfoConfirm.Items.Add("Suffix", getBoolFromXML(innerText, "Suffix"));
			checkListModuleEditInfoConfirm.Items.Add("Nickname", getBoolFromXML(innerText, "Nickname"));
			// An empty name selection loads as all five parts checked.
			if(checkListModuleEditInfoConfirm.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm.Items.Count; i++)
				{
					checkListModuleEditInfoConfirm.SetItemChecked(i, true);
				}
			}
		}
		else if(m.module == KioskSignInModules.confirmEmployment)
		{
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm.Items.Clear();
			checkListModuleEditInfoConfirm.Items.Add("Employment Status", getBoolFromXML(innerText, "employment"));
			checkListModuleEditInfoConfirm.Items.Add("Employer", getBoolFromXML(innerText, "employer"));
			// An empty employment selection loads as both rows checked.
			if(checkListModuleEditInfoConfirm.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm.Items.Count; i++)
				{
					checkListModuleEditInfoConfirm.SetItemChecked(i, true);
				}
			}
		}
		else if(m.module == KioskSignInModules.CONFIRM_ARRA)
		{
			string innerText = getStrFromXML(m.xml, "checkList");
			checkListModuleEditInfoConfirm.Visible = true;
			checkListModuleEditInfoConfirm.Items.Clear();
			checkListModuleEditInfoConfirm.Items.Add("Preferred Language", getBoolFromXML(innerText, "language"));
			checkListModuleEditInfoConfirm.Items.Add("Race", getBoolFromXML(innerText, "race"));
			checkListModuleEditInfoConfirm.Items.Add("Ethnicity", getBoolFromXML(innerText, "ethnicity"));
			checkListModuleEditInfoConfirm.Items.Add("Smoking Status", getBoolFromXML(innerText, "smokingStatus"));
			// An empty selection loads as all four rows checked.
			if(checkListModuleEditInfoConfirm.CheckedItems.Count == 0) 
			{
				for(int i = 0; i < checkListModuleEditInfoConfirm.Items.Count; i++)
				{
					checkListModuleEditInfoConfirm.SetItemChecked(i, true);
				}
			}
		}
	}
	else if(m.module == KioskSignInModules.CONFIRM_DRIVERS_LICENSE)
	{
		groupBoxModuleEditDL.Visible = true;
		// The license module uses its own group box and check list rather than the shared confirm
		// controls.
		chkModuleEditDLAlways.Checked = getBoolFromXML(m.xml, "always");
		chkModuleEditDLOneSource.Checked = getBoolFromXML(m.xml, "oneSource");
		string innerText = getStrFromXML(m.xml, "checkList");
		checkListModuleEditDL.Items.Clear();
		// Row labels come from the KioskDLCheckList enum names, with each underscore turned into a
		// space. As with the insurance fields, this assumes the values run contiguously from 0.
		for(int i = 0; i < Enum.GetNames(typeof(KioskDLCheckList)).Length; i++)
		{
			checkListModuleEditDL.Items.Add(((KioskDLCheckList)i).ToString().Replace('_', ' '));
		}
		// Each row's checked state is stored under its row index. Unlike the confirm lists, an
		// empty selection stays empty here.
		for(int i = 0; i < checkListModuleEditDL.Items.Count; i++)
		{
			checkListModuleEditDL.SetItemChecked(i, getBoolFromXML(innerText, i.ToString()));
		}
	}
	else if(m.module == KioskSignInModules.NOTE_SELECT_REASON || m.module == KioskSignInModules.ALERT_QUESTION_AND_ADD_NOTE)
	{
		// Both modules edit a list of text options and a title, using the same controls.
		groupBoxModuleEditSelectionOptions.Visible = true;
		listViewModuleEditSelectionOptions.Items.Clear();
		// After the list is cleared nothing is selected, so only Add is enabled; delete and move
		// need a selected option.
		btnModuleEditSelectionOptionsAdd.Enabled = true;
		btnModuleEditSelectionOptionsDelete.Enabled = false;
		btnModuleEditSelectionOptionsUP.Enabled = false;
		btnModuleEditSelectionOptionsDOWN.Enabled = false;
		if(m.module == KioskSignInModules.NOTE_SELECT_REASON)
		{
			// All options are kept in one value, separated by '|', and split by CSV.readCSV. Each
			// piece becomes one row.
			string[] reasons = CSV.readCSV(getStrFromXML(m.xml, "reasonList"), false, '|');
			for(int i = 0; i < reasons.Length; i++) listViewModuleEditSelectionOptions.Items.Add(reasons[i]);
			textBoxModuleEditSelectionTitle.Text = getStrFromXML(m.xml, "reasonTitle");
			// An empty stored title is replaced by a default, so the title box is never left
			// blank.
			if(string.IsNullOrEmpty(textBoxModuleEditSelectionTitle.Text)) textBoxModuleEditSelectionTitle.Text = "Select Reason";
		}
		else if(m.module == KioskSignInModules.ALERT_QUESTION_AND_ADD_NOTE)
		{
			string[] reasons = CSV.readCSV(getStrFromXML(m.xml, "alertList"), false, '|');
			for(int i = 0; i < reasons.Length; i++) listViewModuleEditSelectionOptions.Items.Add(reasons[i]);
			textBoxModuleEditSelectionTitle.Text = getStrFromXML(m.xml, "alertTitle");
			// Same default rule as the reason title, with a different default text.
			if(string.IsNullOrEmpty(textBoxModuleEditSelectionTitle.Text)) textBoxModuleEditSelectionTitle.Text = "Question for Alert";
		}
	}
	else if(m.module == KioskSignInModules.CONNECTED_ACCOUNT_PROMPT)
	{
		//? Nothing to load.
	}
	else
		throw new NotImplementedException();
	
}
/// <summary>
/// Turns an insurance field into the label shown in the check list. Any field not listed returns
/// the marker "ERROR", which loadInModuleData checks for to leave that field out of the list.
/// </summary>
public static string grabInsEnumAsString(Patient.ifields i)
{
	if(i == Patient.ifields.insid) return "Ins. Name";
	else if(i == Patient.ifields.insplanid) return "Ins. Plan";
	else if(i == Patient.ifields.patient_id) return "Patient ID";
	else if(i == Patient.ifields.policy_group) return "Policy Group";
	else if(i == Patient.ifields.copay) return "Copay";
	else if(i == Patient.ifields.p_name) return "Prim. Name";
	else if(i == Patient.ifields.p_address) return "Prim. Address";
	else if(i == Patient.ifields.p_city) return "Prim. City";
	else if(i == Patient.ifields.p_state) return "Prim. State";
	else if(i == Patient.ifields.p_zip) return "Prim. ZIP";
	else if(i == Patient.ifields.p_ph) return "Prim. Phone";
	else if(i == Patient.ifields.p_bd) return "Prim. Birthday";
	else if(i == Patient.ifields.p_sex) return "Prim. Sex";
	else if(i == Patient.ifields.p_employer) return "Prim. Employer";
	else if(i == Patient.ifields.p_InsRelation) return "Prim. Relation";
	else return "ERROR";
}
}
}
