/*
 * Runs a kiosk setup wizard as a chain of question pages and turns the collected answers into a
 * kiosk configuration stored in result. getPageInfo describes each page, reload shows the matching
 * input panel, and btnContinue_Click stores the answer in answers before asking advancePage for
 * the next page, which branches on earlier answers. Each answer is kept as an option index, a
 * string or a list, and later code casts it back by page, so each page's option order and stored
 * type form a contract between these methods. On the last page formResultFromAnswers builds the
 * sign-in button and an optional pick-up button from answers. Closing the form before result is
 * set asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit_wizard : Form
    {
        /// <summary>
        /// Used only in the constructor, to load the company, the patient defaults and the room
        /// list.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// Its name feeds the default splash text, so it must be set before the first getPageInfo
        /// call.
        /// </summary>
        private Company c;
        
        /// <summary>
        /// The room names become the options of the RoomAssign page, in this list's order.
        /// </summary>
        private List<RoomInfo> rooms;
        /// <summary>
        /// Entry 13 supplies the insurance type options; the indices stored for CheckInsTypesOfIns
        /// are positions in that array.
        /// </summary>
        private string[][] patDefaults;

        /// <summary>
        /// Stays null until the last page is completed; FormClosing treats null as an unfinished
        /// wizard.
        /// </summary>
        public KioskWizardConfigWrapper result;

        /// <summary>
        /// One entry per answered page. MultiChoice pages store the selected index as an int
        /// (RoomAssign stores the room name), text pages store a string, CheckBox pages store a
        /// List&lt;int&gt; of checked indices (CheckInsInfo stores a List&lt;string&gt; of texts),
        /// and Reasons stores a List&lt;string&gt;. Whether a key is present also steers
        /// advancePage.
        /// </summary>
        Dictionary<KioskWizardPages, object> answers;

        /// <summary>
        /// adjustContinueEnable reads this page's type, so it has to describe the page whose
        /// controls are showing when a handler fires.
        /// </summary>
        KioskWizardPageWrapper page;
        /// <summary>
        /// Only one step of history is kept; Back works only while these two differ.
        /// </summary>
        KioskWizardPages currentPage, previousPage;

        /// <summary>
        /// Loads the data that getPageInfo needs, builds the controls and shows the first page,
        /// which is the splash text page.
        /// </summary>
        public adminPage_integrations_kioskEdit_wizard(NORMETOAdmin _admin)
        {
            admin = _admin;
            c = admin.getComp();
            patDefaults = admin.readPatientDefaults();
            rooms = RoomInfo.getRooms(admin.getINIData(NORMETOAdmin.INI_FID_Types.Sched_Rooms), admin.locid).ToList();

            result = null;

            answers = new Dictionary<KioskWizardPages, object>();
            currentPage = KioskWizardPages.SetSplashText;
            previousPage = KioskWizardPages.SetSplashText;
            // reload clears the text boxes before it replaces page, and that raises TextChanged
            // and so adjustContinueEnable, which reads page.type; setting page here keeps it
            // non-null on the first reload.
            page = getPageInfo(currentPage);

            InitializeComponent();
            // Runs after InitializeComponent, once the controls it recolours exist.
            CrystalGUI.updateGUIcolors(this);

            btnContinue.Enabled = false;

            reload();

            textBoxInputSmall.Focus();

            // In Details view a ListView row is at least as tall as its small image, so a 1x48
            // blank image makes each option row 48 pixels high.
            ImageList il = new ImageList();
            il.ImageSize = new Size(1, 48);
            listViewOptions.SmallImageList = il;
        }

        /// <summary>
        /// Resets all three panels and both lists, then shows the panel for currentPage. The
        /// clearing steps raise text, selection and check events whose handlers call
        /// adjustContinueEnable while page still holds the old page. Continue is therefore forced
        /// off afterwards, and only events raised after page is replaced can turn it back on.
        /// </summary>
        private void reload()
        {
            panelSelect.Visible = false;
            panelTextInput.Visible = false;
            panelReasonList.Visible = false;

            // Clearing selection and checks before the items are removed runs the list handlers
            // while the old items are still present.
            if (listViewOptions.SelectedItems.Count == 1) listViewOptions.SelectedItems[0].Selected = false;
            for(int i = 0; listViewOptions.CheckBoxes && i < listViewOptions.CheckedItems.Count; i++) listViewOptions.CheckedItems[i].Checked = false;

            for (int i = 0; i < listViewReasons.SelectedItems.Count; i++) listViewReasons.SelectedItems[i].Selected = false;

            listViewOptions.Items.Clear();
            listViewReasons.Items.Clear();

            labelSelectYourAnswer.Text = "Please Select Your Answer Below";

            textBoxInputLarge.Text = "";
            textBoxInputSmall.Text = "";

            btnContinue.Enabled = false;

            // getPageInfo returns null for any page it does not match.
            page = getPageInfo(currentPage);
            textBoxTop.Text = page.topText;

            // Both boxes get the default text but only one is visible. Setting Text raises
            // adjustContinueEnable, so a non-blank default such as "WELCOME TO " plus the
            // upper-cased company name enables Continue at once.
            if (page.type == KioskWizardPageType.TextInput || page.type == KioskWizardPageType.SignText)
            {
                panelTextInput.Visible = true;

                textBoxInputLarge.Visible = (page.type == KioskWizardPageType.SignText);
                textBoxInputSmall.Visible = (page.type == KioskWizardPageType.TextInput);

                textBoxInputLarge.Text = page.defaultText;
                textBoxInputSmall.Text = page.defaultText;
            }
            else if (page.type == KioskWizardPageType.MultiChoice || page.type == KioskWizardPageType.CheckBox)
            {
                if(page.type == KioskWizardPageType.CheckBox) labelSelectYourAnswer.Text = "Please Select Your Answer(s) Below";

                panelSelect.Visible = true;

                // Check boxes appear only on CheckBox pages; MultiChoice pages rely on row
                // selection alone.
                listViewOptions.CheckBoxes = (page.type == KioskWizardPageType.CheckBox);

                // Each option's position in this list is the index that btnContinue_Click stores,
                // so reordering options changes what later code reads.
                listViewOptions.Items.AddRange(page.options.ToList().ConvertAll<ListViewItem>(s => new ListViewItem(s)).ToArray()); 
            }
            else if (page.type == KioskWizardPageType.Reasons)
            {
                // listViewReasons was cleared above, so reasons typed earlier are gone whenever
                // this page is shown again, including after Back.
                panelReasonList.Visible = true;
            }
        }

        /// <summary>
        /// On check box pages, selecting a row toggles its check. Moving to another row raises this
        /// event once with no selection and once with the new one, so the check toggles only for
        /// the newly selected row.
        /// </summary>
        private void listViewOptions_IndexChanged(object sender, EventArgs e)
        {
            if (listViewOptions.CheckBoxes && listViewOptions.SelectedItems.Count == 1)
            {
                listViewOptions.SelectedItems[0].Checked = !listViewOptions.SelectedItems[0].Checked;
            }

            
            adjustContinueEnable(sender, e);
        }

        /// <summary>
        /// Delete acts on the whole selection; Edit and the move buttons work only on a single row.
        /// </summary>
        private void listViewReasons_IndexChanged(object sender, EventArgs e)
        {

            bool hasAtLeastOne = (listViewReasons.SelectedItems.Count > 0);
            bool hasExactlyOne = (listViewReasons.SelectedItems.Count == 1);

            btnDelete.Enabled = hasAtLeastOne;

            btnEdit.Enabled = hasExactlyOne;
            btnMoveUp.Enabled = hasExactlyOne;
            btnMoveDown.Enabled = hasExactlyOne;

            adjustContinueEnable(sender, e);
        }

        /// <summary>
        /// Decides Continue for the current page type. Text pages need non-blank text in at least
        /// one of the two boxes, the hidden box included. MultiChoice needs exactly one selected
        /// row, and Reasons needs at least one item. CheckBox pages and any other type leave
        /// shouldEnable true, so a CheckBox page can be continued with nothing checked, which
        /// stores an empty list.
        /// </summary>
        private void adjustContinueEnable(object sender, EventArgs e)
        {
            bool shouldEnable = true;

            if (page.type == KioskWizardPageType.TextInput || page.type == KioskWizardPageType.SignText)
            {
                if (string.IsNullOrWhiteSpace(textBoxInputLarge.Text) && string.IsNullOrWhiteSpace(textBoxInputSmall.Text)) shouldEnable = false;
            }
            if (page.type == KioskWizardPageType.MultiChoice)
            {
                shouldEnable = (listViewOptions.SelectedItems.Count == 1);
            }
            if(page.type == KioskWizardPageType.Reasons)
            {
                shouldEnable = (listViewReasons.Items.Count > 0);
            }

            btnContinue.Enabled = shouldEnable;
        }

        /// <summary>
        /// Maps a page to its type, its question text and either a default text or its options.
        /// Callers depend on the option order: for example SignIn index 0..3 picks the sign-in
        /// module, and Extras index 0 is "sign a form" while 11 is "physical sex".
        /// </summary>
        private KioskWizardPageWrapper getPageInfo(KioskWizardPages page)
        {
            // Extras indices are 0 form, 1 driver's license, 2 address, 3 ARRA, 4 birthday, 5
            // email, 6 employment, 7 full name, 8 insurance, 9 phone, 10 preferred contact and 11
            // physical sex. CheckInsTypesOfIns is built only when patDefaults[13] has entries;
            // otherwise that page matches nothing and the method returns null. CheckDL options
            // come from the enum names with underscores replaced by spaces, and CheckInsInfo drops
            // any field whose text is "ERROR".
            if (page == KioskWizardPages.SetSplashText)
                return new KioskWizardPageWrapper(KioskWizardPageType.TextInput,
                    "When a patient first approaches the kiosk, what will the kiosk say?",
                    "WELCOME TO " + c.name.ToUpper());

            else if (page == KioskWizardPages.SignIn)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "The patient wants to sign in for an appointment. They sign in by...",
                    options: new string[] {
                        "... typing in their first and last name.",
                        "... typing in their first and last name, and selecting their birthday.",
                        "... scanning their driver's license.",
                        "... selecting their appointment from a list of today's appointments, and confirming their identity via their birthday." });
            else if (page == KioskWizardPages.DoHaveAppt)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "The patient's identity is confirmed - they DO have an appointment today. What happens next?",
                    options: new string[] {
                        "The patient is NOT automatically signed into Crystal's schedule, but the information about their sign-in and identity is sent to the front desk.",
                        "The patient is automatically signed in, and their information is sent to the front desk.",
                        "The patient is automatically signed in, their information is sent to the front desk, AND they are automatically assigned a room."
                    });
            else if (page == KioskWizardPages.RoomAssign)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Which room will the patient be automatically assigned?", options: rooms.Select(r => r.name).ToArray());
            else if (page == KioskWizardPages.DontHaveAppt)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "The patient's identity couldn't be confirmed - they DON'T have an appointment today. What happens next?",
                    options: new string[] {
                        "Treat them the same as an identified patient, and send their info to the front desk.",
                        "Don't ask them any extra questions, and send their info to the front desk.",
                        "Stop their sign-in; tell them to see the front desk in-person."
                    });
            else if (page == KioskWizardPages.OnScreenKeyboard)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "The Kiosk can come with a Crystal-made, built-in, on-screen keyboard. Should that be enabled?",
                    options: new string[] {
                        "Yes - enable the on-screen keyboard for when the patient has to type something.",
                        "No - I have attached a physical keyboard to the kiosk, and do not need an on-screen keyboard."
                    });
            else if(page == KioskWizardPages.Extras)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Would you like to add anything extra to the sign-in process?" + Environment.NewLine + "Check any additional elements you want added to the sign-in.",
                    options: new string[] {
                        "Have the patient sign a form.",
                        "Have the patient confirm information through their driver's license.",
                        "Have the patient confirm their address.",
                        "Have the patient confirm their ARRA/demographic information.",
                        "Have the patient confirm their birthday.",
                        "Have the patient confirm their email address.",
                        "Have the patient confirm their employment details.",
                        "Have the patient confirm their full name.",
                        "Have the patient confirm their insurance information.",
                        "Have the patient confirm their phone number(s).",
                        "Have the patient confirm their preferred form of contact.",
                        "Have the patient confirm their physical sex."
                    });



            else if(page == KioskWizardPages.SignHIPAA)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Should the patient's signature on the signed form count on their file as a signature and/or HIPAA signature?",
                    options: new string[] {
                        "Update the patient's most recent signature date AND their most recent HIPAA signature date.",
                        "Update ONLY the patient's most recent signature date.",
                        "Update ONLY the patient's most recent HIPAA signature date.",
                        "Don't update any date in the patient's files for signatures."
                    });
            else if(page == KioskWizardPages.SignHow)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "How should the patient sign the form?",
                    options: new string[] {
                        "The patient should check a checkbox indicating they agree to the form.",
                        "The patient should physically draw their signature on the screen, indicating they agree to the form."
                    });
            else if(page== KioskWizardPages.SignText)
                return new KioskWizardPageWrapper(KioskWizardPageType.SignText,
                    "Please input the text to appear on the form for the patient to sign." + Environment.NewLine + "(This can be changed at any time.)");


            else if(page == KioskWizardPages.ConfirmMissInfo)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Should the patient only confirm additional information if that information may be missing?",
                    options: new string[]{"Yes - if the patient has all the information of a certain type, don't ask them to confirm it.", "No - ask the patient to confirm ALL the information we ask of them."});
            else if(page == KioskWizardPages.ConfirmFixInaccuracies)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Should the patient manually enter information that is currently missing or outdated?",
                    options: new string[]{"Yes - if the patient's information is missing or incorrect, have them manually correct it themselves.",
                        "No - if the patient's information is missing or incorrect, alert the front desk about it when the patient signs in."});
            else if(page == KioskWizardPages.CheckAddress)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which parts of the patient's address should they confirm?",
                    options: new string[] { "Address", "City", "State", "ZIP" });
            else if(page == KioskWizardPages.CheckARRA)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which parts of the patient's ARRA/demographics should they confirm?",
                    options: new string[] { "Preferred Language", "Race", "Ethnicity", "Smoking Status" });
            else if(page == KioskWizardPages.CheckDL)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which information should be gathered by scanning the patient's Driver's License?",
                    options: Enum.GetNames(typeof(KioskDLCheckList)).ToList().ConvertAll<string>(s => s.Replace('_', ' ')).ToArray());
            else if(page == KioskWizardPages.CheckEmploymentDetails)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which parts of the patient's employment details should they confirm?",
                    options: new string[] { "Employment Status", "Employer" });
            else if(page == KioskWizardPages.CheckFullName)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which parts of the patient's full name should they confirm?",
                    options: new string[] { "First & Last Name", "Middle Initial", "Title", "Suffix", "Nickname" });
            else if(page == KioskWizardPages.CheckInsTypesOfIns && patDefaults[13].Length > 0)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which of the patient's insurances should be checked?",
                    options: patDefaults[13]);
            else if(page == KioskWizardPages.CheckInsInfo)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which parts of the patient's insurance information should they confirm?",
                    options: Enum.GetValues(typeof(Patient.ifields)).Cast<Patient.ifields>().ToList().ConvertAll<string>(field =>
                        adminPage_integrations_kioskEdit.grabInsEnumAsString(field)).Where<string>(str => str != "ERROR").ToArray());
            else if(page == KioskWizardPages.CheckPhone)
                return new KioskWizardPageWrapper(KioskWizardPageType.CheckBox,
                    "Which phone numbers should the patient confirm?",
                    options: new string[] { "Home Phone", "Cell Phone", "Work Phone", "Other Phone" });
            else if(page == KioskWizardPages.PickUpYesNo)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Should there be a simpler sign-in option for patients to come in for pick-ups?",
                    options: new string[] { "Yes - create a \"Pick Up\" button.", "No - do not create a \"Pick Up\" button." });
            else if(page == KioskWizardPages.PickUpReasons)
                return new KioskWizardPageWrapper(KioskWizardPageType.Reasons, "What are the potential options for the patient to pick up?");


            
            else if(page == KioskWizardPages.CrystalBlue)
                return new KioskWizardPageWrapper(KioskWizardPageType.MultiChoice,
                    "Would you like the Kiosk to use the \"Crystal Blue\" preset visual style?",
                    options: new string[]{"Yes - Make this kiosk look like the Crystal Blue preset.",
                        "No - Keep the kiosk with its default, non-themed look."});
            else return null;
        }

        /// <summary>
        /// Chooses the next page from the current one and from the answers stored so far. For
        /// example, with Extras {0,2,8} the path runs Extras, SignHIPAA, SignHow, SignText,
        /// ConfirmMissInfo, ConfirmFixInaccuracies, CheckAddress, CheckInsTypesOfIns, CheckInsInfo
        /// and then PickUpYesNo. Any page not matched, CrystalBlue included, maps back to
        /// SetSplashText.
        /// </summary>
        private KioskWizardPages advancePage(KioskWizardPages currentPage)
        {
            if (currentPage == KioskWizardPages.SetSplashText) return KioskWizardPages.SignIn;
            else if (currentPage == KioskWizardPages.SignIn) return KioskWizardPages.DoHaveAppt;
            else if (currentPage == KioskWizardPages.DoHaveAppt)
            {
                // Index 2 is the option that also assigns a room, so only that answer visits
                // RoomAssign.
                if ((int)answers[KioskWizardPages.DoHaveAppt] == 2) return KioskWizardPages.RoomAssign;
                else return KioskWizardPages.DontHaveAppt;
            }
            else if (currentPage == KioskWizardPages.RoomAssign) return KioskWizardPages.DontHaveAppt;
            else if (currentPage == KioskWizardPages.DontHaveAppt) return KioskWizardPages.OnScreenKeyboard;
            else if (currentPage == KioskWizardPages.OnScreenKeyboard) return KioskWizardPages.Extras;

            // Determine if we're going to SIGN A FORM.
            
            else if(currentPage == KioskWizardPages.Extras)
            {
                // Extras index 0 (sign a form) sends the flow through the three form pages first.
                // Without it this block returns nothing and control falls into the if chain below,
                // where Extras is handled again.
                List<int> extrasCheck = (List<int>)answers[KioskWizardPages.Extras];
                if(extrasCheck.Contains(0)) return KioskWizardPages.SignHIPAA;
            }
            // A fresh if, so Extras without index 0 and SignText both reach the check below. Any
            // checked extra other than 0 leads to ConfirmMissInfo; otherwise the flow goes
            // straight to PickUpYesNo.
            if (currentPage == KioskWizardPages.SignHIPAA) return KioskWizardPages.SignHow;
            else if (currentPage == KioskWizardPages.SignHow) return KioskWizardPages.SignText;
            else if (currentPage == KioskWizardPages.SignText || currentPage == KioskWizardPages.Extras) {
                // if any of these are checked, we go to the MissInfo page next.
                if (((List<int>)answers[KioskWizardPages.Extras]).Where<int>(i => i != 0).Count() > 0) return KioskWizardPages.ConfirmMissInfo;
                else return KioskWizardPages.PickUpYesNo;
            }

            // if we're going to "confirm" something, determine which is next
            else if(currentPage == KioskWizardPages.ConfirmMissInfo) return KioskWizardPages.ConfirmFixInaccuracies;
            else if (currentPage >= KioskWizardPages.ConfirmFixInaccuracies && currentPage <= KioskWizardPages.CheckPhone)
            {
                // Picks the first check page whose extra is ticked and which has no answer yet, in
                // a fixed order: DL, Address, ARRA, Employment, FullName, InsTypesOfIns, then
                // Phone. The range test assumes the enum declares the check pages between
                // ConfirmFixInaccuracies and CheckPhone. Extras 4, 5, 10 and 11 have no detail
                // page and are skipped here.
                List<int> extrasCheck = (List<int>)answers[KioskWizardPages.Extras];
                if (extrasCheck.Contains(1) && !answers.ContainsKey(KioskWizardPages.CheckDL))   return KioskWizardPages.CheckDL;
                if (extrasCheck.Contains(2) && !answers.ContainsKey(KioskWizardPages.CheckAddress))   return KioskWizardPages.CheckAddress;
                if (extrasCheck.Contains(3) && !answers.ContainsKey(KioskWizardPages.CheckARRA))   return KioskWizardPages.CheckARRA;
                if (extrasCheck.Contains(6) && !answers.ContainsKey(KioskWizardPages.CheckEmploymentDetails))   return KioskWizardPages.CheckEmploymentDetails;
                if (extrasCheck.Contains(7) && !answers.ContainsKey(KioskWizardPages.CheckFullName))   return KioskWizardPages.CheckFullName;
                if (extrasCheck.Contains(8) && !answers.ContainsKey(KioskWizardPages.CheckInsTypesOfIns))   return KioskWizardPages.CheckInsTypesOfIns;
                // By this point InsTypesOfIns has an answer, so its own test above was skipped;
                // CheckInsInfo always follows it.
                if (currentPage == KioskWizardPages.CheckInsTypesOfIns) return KioskWizardPages.CheckInsInfo;
                if (extrasCheck.Contains(9) && !answers.ContainsKey(KioskWizardPages.CheckPhone))   return KioskWizardPages.CheckPhone;
                return KioskWizardPages.PickUpYesNo;
            }

            // pickup yes/no
            else if(currentPage == KioskWizardPages.PickUpYesNo)
            {
                // Index 0 is "Yes", which leads to the reasons editor.
                if((int)answers[KioskWizardPages.PickUpYesNo] == 0) return KioskWizardPages.PickUpReasons;
                else return KioskWizardPages.CrystalBlue;
            }
            else if(currentPage == KioskWizardPages.PickUpReasons) return KioskWizardPages.CrystalBlue;
            else return KioskWizardPages.SetSplashText;
        }

        /// <summary>
        /// Turns answers into result. It casts each answer to the type btnContinue_Click stored, so
        /// it needs every page on the taken path to have an answer; pages off the path are read
        /// only under the matching Extras or yes/no condition. Sign-in modules are added in the
        /// order of this code, not in Extras index order.
        /// </summary>
        private void formResultFromAnswers()
        {
            result = new KioskWizardConfigWrapper();

            foreach(KeyValuePair<KioskWizardPages, object> kvp in answers)
            {
                if (kvp.Key == KioskWizardPages.SetSplashText) result.splashString = (string)kvp.Value;
                // Index 0 of the CrystalBlue page is "Yes".
                if (kvp.Key == KioskWizardPages.CrystalBlue) result.useCrystalBlue = ((int)kvp.Value == 0);
            }

            result.mainButtonDictionary = new Dictionary<KioskButtonLink, KioskCustomButton>();

            // Build Sign In (required)
            KioskButtonLink link = new KioskButtonLink(KioskButtonType.SignIn, 0);
            KioskButtonVisuals visuals = new KioskButtonVisuals(Color.Black, Color.White, false, false, null, true, "Sign In", true);
            List<KioskSignInModules> signInModules = new List<KioskSignInModules>();
            Dictionary<KioskSignInModules, string> signInButtonOptions = new Dictionary<KioskSignInModules, string>();

            // Build Sign In: MAIN MODULE //
            int sii = (int)answers[KioskWizardPages.SignIn];
            string roomAssign = "";
            List<int> signInExtras = new List<int>();
            // Stays as -1 only if the SignIn index is outside 0..3.
            KioskSignInModules submoduleToUse = (KioskSignInModules)(-1);

            // Same order as the SignIn options: name, name plus birthday, license scan,
            // appointment list.
            if (sii == 0) submoduleToUse = KioskSignInModules.nameOnly;
            if (sii == 1) submoduleToUse = KioskSignInModules.nameAndBday;
            if (sii == 2) submoduleToUse = KioskSignInModules.DLScan;
            if (sii == 3) submoduleToUse = KioskSignInModules.appointmentList;

            signInModules.Add(submoduleToUse);
            // Each main module's option string starts with scheduledExams set; later steps layer
            // more tags onto it with updateXML.
            signInButtonOptions.Add(submoduleToUse, CNIcomponent.makexml(true, "scheduledExams"));

            sii = (int)answers[KioskWizardPages.DoHaveAppt];
            // DoHaveAppt 0 adds nothing, 1 adds signInToday, and 2 also adds signInRoom with the
            // room name stored as a string by btnContinue_Click.
            if (sii >= 1)
            {
                signInButtonOptions[submoduleToUse] = CNIcomponent.updateXML(signInButtonOptions[submoduleToUse], "signInToday", true);
                if (sii == 2)
                {
                    roomAssign = (string)answers[KioskWizardPages.RoomAssign];
                    signInButtonOptions[submoduleToUse] = CNIcomponent.updateXML(signInButtonOptions[submoduleToUse], "signInRoom", roomAssign);
                }
            }

            bool ignoreUnidenitifed = false;
            // DontHaveAppt 0 changes nothing, 1 sets the ignoreUnidenitifed flag used further
            // down, and 2 marks noMatch and required on the main module.
            sii = (int)answers[KioskWizardPages.DontHaveAppt];
            if (sii == 1) ignoreUnidenitifed = true;
            if(sii == 2){
                signInButtonOptions[submoduleToUse] = CNIcomponent.updateXML(signInButtonOptions[submoduleToUse], "noMatch", true);
                signInButtonOptions[submoduleToUse] = CNIcomponent.updateXML(signInButtonOptions[submoduleToUse], "required", true);
            }

            // Build Sign In: CONFIRMATION MINISTEPS //
            signInModules.Add(KioskSignInModules.confirmation);
            // The confirmation module is always second in the list, with empty options.
            signInButtonOptions.Add(KioskSignInModules.confirmation, "");

            signInExtras = (List<int>)answers[KioskWizardPages.Extras];

            // Extra 1: Sign Form
            if(signInExtras.Contains(0))
            {
                signInModules.Add(KioskSignInModules.form);
                signInButtonOptions.Add(KioskSignInModules.form, CNIcomponent.makexml("REQUIRED FORM", "title"));

                // SignHow 0 is the checkbox agreement and 1 is a drawn signature.
                sii = (int)answers[KioskWizardPages.SignHow];
                if (sii == 0) signInButtonOptions[KioskSignInModules.form] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.form], "checkbox", true);
                if (sii == 1) signInButtonOptions[KioskSignInModules.form] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.form], "physicalSign", true);

                // SignHIPAA 0 sets both flags, 1 only the signature flag, 2 only the HIPAA flag,
                // and 3 neither.
                sii = (int)answers[KioskWizardPages.SignHIPAA];
                if (sii == 0 || sii == 1) signInButtonOptions[KioskSignInModules.form] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.form], "countAsSignature", true);
                if (sii == 0 || sii == 2) signInButtonOptions[KioskSignInModules.form] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.form], "countAsHIPAASignature", true);

                string text = (string)answers[KioskWizardPages.SignText];
                signInButtonOptions[KioskSignInModules.form] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.form], "text", text);
            }

            // Extra 2: DL
            if (signInExtras.Contains(1))
            {
                signInModules.Add(KioskSignInModules.confirmDL);
                signInButtonOptions.Add(KioskSignInModules.confirmDL, CNIcomponent.makexml(true, "oneSource"));

                // Tags are the checked indices as text; for example, checks {0,3} add tags "0" and
                // "3", which then nest under checkList.
                List<int> checkList = (List<int>)answers[KioskWizardPages.CheckDL];
                string checkListForOptions = "";
                foreach (int i in checkList)
                {
                    checkListForOptions = CNIcomponent.updateXML(checkListForOptions, i.ToString(), true);
                }

                signInButtonOptions[KioskSignInModules.confirmDL] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.confirmDL], "checkList", checkListForOptions);
            }

            // Extra 3: Physical Sex & Full Name
            if (signInExtras.Contains(11))
            {
                signInModules.Add(KioskSignInModules.confirmPhysicalSex);
                signInButtonOptions.Add(KioskSignInModules.confirmPhysicalSex, CNIcomponent.makexml(true, "includeNote"));
            }
            if (signInExtras.Contains(7))
            {
                addingConfirmModuleHelper(ref signInModules, ref signInButtonOptions, KioskSignInModules.confirmFirstLast, KioskWizardPages.CheckFullName,
                    new string[] { "FirstLast", "Middle", "Title", "Suffix", "Nickname" });
            }

            // Extra 4: Birthday
            if (signInExtras.Contains(4))
            {
                signInModules.Add(KioskSignInModules.confirmBday);
                signInButtonOptions.Add(KioskSignInModules.confirmBday, CNIcomponent.makexml(true, "includeNote"));
            }

            // Extra 5: Address
            if (signInExtras.Contains(2))
            {
                addingConfirmModuleHelper(ref signInModules, ref signInButtonOptions, KioskSignInModules.confirmAddress, KioskWizardPages.CheckAddress,
                    new string[] { "Address", "City", "State", "ZIP" });
            }

            // Extra 6: Email & Phone
            if (signInExtras.Contains(5))
            {
                signInModules.Add(KioskSignInModules.confirmEmail);
                signInButtonOptions.Add(KioskSignInModules.confirmEmail, CNIcomponent.makexml(true, "includeNote"));
            }
            if (signInExtras.Contains(9))
            {
                addingConfirmModuleHelper(ref signInModules, ref signInButtonOptions, KioskSignInModules.CONFIRM_PHONE, KioskWizardPages.CheckPhone,
                    new string[] { "Home", "Cell", "Work", "Other" });
            }

            // Extra 7: Preferred Contact
            if (signInExtras.Contains(10))
            {
                signInModules.Add(KioskSignInModules.confirmPreferredContact);
                signInButtonOptions.Add(KioskSignInModules.confirmPreferredContact, CNIcomponent.makexml(true, "includeNote"));
            }

            // Extra 8: ARRA
            if (signInExtras.Contains(3))
            {
                addingConfirmModuleHelper(ref signInModules, ref signInButtonOptions, KioskSignInModules.CONFIRM_ARRA, KioskWizardPages.CheckARRA,
                    new string[] { "language", "race", "ethnicity", "smokingStatus" });
            }
            // Extra 9: Insurance Info
            if (signInExtras.Contains(8))
            {
                signInModules.Add(KioskSignInModules.confirmInsurance);
                signInButtonOptions.Add(KioskSignInModules.confirmInsurance, CNIcomponent.makexml(true, "includeNote"));

                // Checked positions in patDefaults[13] become numeric tags under insTabCheckList.
                List<int> checkList = (List<int>)answers[KioskWizardPages.CheckInsTypesOfIns];
                string checkListForTabCheckList = "";
                foreach (int i in checkList) checkListForTabCheckList = CNIcomponent.updateXML(checkListForTabCheckList, i.ToString(), true);

                // CheckInsInfo stored field texts. Each enum position is converted back to its
                // text and, if that text was checked, the position is added as a tag. This treats
                // the position in the names array as the enum value.
                List<string> checkListOfField = (List<string>)answers[KioskWizardPages.CheckInsInfo];
                string checkListForOptions = "";
                string[] names = Enum.GetNames(typeof(Patient.ifields));
                for (int i = 0; i < names.Length; i++)
                {
                    if (checkListOfField.Contains(adminPage_integrations_kioskEdit.grabInsEnumAsString((Patient.ifields)i))) 
                    {
                        checkListForOptions = CNIcomponent.updateXML(checkListForOptions, i.ToString(), true);
                    }
                }

                signInButtonOptions[KioskSignInModules.confirmInsurance] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.confirmInsurance], "checkList", checkListForOptions);
                signInButtonOptions[KioskSignInModules.confirmInsurance] = CNIcomponent.updateXML(signInButtonOptions[KioskSignInModules.confirmInsurance], "insTabCheckList", checkListForTabCheckList);

            }
            // Extra 10: Employment
            if (signInExtras.Contains(6))
            {
                addingConfirmModuleHelper(ref signInModules, ref signInButtonOptions, KioskSignInModules.confirmEmployment, KioskWizardPages.CheckEmploymentDetails,
                    new string[] { "employment", "employer" });
            }

            // Extra iX: Ignore Unidentified patient
            if (ignoreUnidenitifed)
            {
                // The key list is snapshotted with ToList on each pass and values are changed
                // through the indexer rather than inside a foreach over the dictionary. Only keys
                // whose enum name begins with exactly "Confirm" are tagged.
                for (int i = 0; i < signInButtonOptions.Count; i++)
                {
                    if(signInButtonOptions.ToList()[i].Key.ToString().StartsWith("Confirm"))
                    signInButtonOptions[signInButtonOptions.ToList()[i].Key] = CNIcomponent.updateXML(signInButtonOptions[signInButtonOptions.ToList()[i].Key], "ignoreUnidentified", true);
                }
            }

            // ContainsKey guards this because ConfirmMissInfo is visited only when an extra other
            // than the form was checked; index 0 is "Yes".
            if(answers.ContainsKey(KioskWizardPages.ConfirmMissInfo) && (int)answers[KioskWizardPages.ConfirmMissInfo] == 0)
                for (int i = 0; i < signInButtonOptions.Count; i++)
                {
                    if (signInButtonOptions.ToList()[i].Key.ToString().StartsWith("Confirm"))
                    signInButtonOptions[signInButtonOptions.ToList()[i].Key] = CNIcomponent.updateXML(signInButtonOptions[signInButtonOptions.ToList()[i].Key], "missing", true);
                }

            // Index 1 is "No", meaning the front desk is alerted instead of the patient fixing
            // data, so patientDontFix is set.
            if (answers.ContainsKey(KioskWizardPages.ConfirmFixInaccuracies) && (int)answers[KioskWizardPages.ConfirmFixInaccuracies] == 1)
                for (int i = 0; i < signInButtonOptions.Count; i++)
                {
                    if (signInButtonOptions.ToList()[i].Key.ToString().StartsWith("Confirm"))
                        signInButtonOptions[signInButtonOptions.ToList()[i].Key] = CNIcomponent.updateXML(signInButtonOptions[signInButtonOptions.ToList()[i].Key], "patientDontFix", true);
                }

            // The on-screen keyboard flag is true when OnScreenKeyboard index 0 ("Yes") was
            // chosen.
            result.mainButtonDictionary.Add(link, new KioskPageSignInProcedure("Sign In", visuals, 0, signInModules.ToArray(), signInButtonOptions, (int)answers[KioskWizardPages.OnScreenKeyboard] == 0, "Sign In"));

            // Build Sign In: OPTIONAL PICK UP BUTTON //
            if((int)answers[KioskWizardPages.PickUpYesNo] == 0)
            {
                // The pick-up flow asks for a name and then offers a choice from the entered
                // reasons.
                List<KioskSignInModules> pu = new List<KioskSignInModules>();
                Dictionary<KioskSignInModules, string> opus = new Dictionary<KioskSignInModules, string>();

                pu.Add(KioskSignInModules.nameOnly);
                opus.Add(KioskSignInModules.nameOnly, "");
                pu.Add(KioskSignInModules.selectionOption);

                List<string> reasonList = (List<string>)answers[KioskWizardPages.PickUpReasons];
                string opuVal = CNIcomponent.makexml("Select Reason", "reasonTitle");
                string opuList = "";
                // Reasons are joined with "|"; for example, ["Glasses","Contacts"] becomes
                // "Glasses|Contacts". The Reasons page demands at least one item before Continue.
                if (reasonList.Count > 0) opuList += reasonList[0];
                
                for (int i = 1; i < reasonList.Count; i++) opuList += ("|" + reasonList[i]);

                opuVal = CNIcomponent.updateXML(opuVal, "reasonList", opuList);

                opus.Add(KioskSignInModules.selectionOption, opuVal);

                // Index 1 keeps this key apart from the sign-in key, which uses 0.
                KioskButtonLink pul = new KioskButtonLink(KioskButtonType.SignIn, 1);
                KioskButtonVisuals puv = new KioskButtonVisuals(Color.Black, Color.White, false, false, null, true, "Pick Up", true);

                result.mainButtonDictionary.Add(pul, new KioskPageSignInProcedure("Pick Up", puv, 1, pu.ToArray(), opus, (int)answers[KioskWizardPages.OnScreenKeyboard] == 0, "Picking Up"));
            }
        }

        /// <summary>
        /// Adds a confirm module with includeNote set and a checkList whose tags are the xmlCats
        /// names at the checked indices. xmlCats must follow the same order as that page's options.
        /// For example, CheckAddress checks {0,3} give tags "Address" and "ZIP".
        /// </summary>
        private void addingConfirmModuleHelper(ref List<KioskSignInModules> signInModules, ref Dictionary<KioskSignInModules, string> signInButtonOptions,
            KioskSignInModules ksim, KioskWizardPages page, string[] xmlCats)
        {
            signInModules.Add(ksim);
            signInButtonOptions.Add(ksim, CNIcomponent.makexml(true, "includeNote"));

            List<int> checkList = (List<int>)answers[page];
            string checkListForOptions = "";
            for (int i = 0; i < xmlCats.Length; i++)
            {
                if (checkList.Contains(i))
                {
                    checkListForOptions = CNIcomponent.updateXML(checkListForOptions, xmlCats[i], true);
                }
            }

            signInButtonOptions[ksim] = CNIcomponent.updateXML(signInButtonOptions[ksim], "checkList", checkListForOptions);
        }


        /// <summary>
        /// Check changes also decide Continue, even though CheckBox pages currently leave it
        /// enabled.
        /// </summary>
        private void listViewOptions_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            adjustContinueEnable(sender, e);
        }

        /// <summary>
        /// Goes back a single step: after this currentPage equals previousPage, so Back does
        /// nothing until Continue is pressed again.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if(currentPage != previousPage)
            {
                btnBack.Enabled = false;
                currentPage = previousPage;
                // The answer is removed so that btnContinue_Click can Add it again without a
                // duplicate-key exception and advancePage sees the page as unanswered.
                answers.Remove(currentPage);
                reload();
            }
        }

        /// <summary>
        /// Saves the current page's answer under currentPage with Dictionary.Add, which throws if
        /// that page already has an entry, then moves on. Each stored type must match the casts in
        /// advancePage and formResultFromAnswers.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            btnBack.Enabled = true;
            btnContinue.Enabled = false; // will be automatically enabled by reload(), if appropriate

            // Record the user's answers, if any.
            if (page.type == KioskWizardPageType.TextInput) answers.Add(currentPage, textBoxInputSmall.Text);
            if (page.type == KioskWizardPageType.SignText) answers.Add(currentPage, textBoxInputLarge.Text);
            if(page.type == KioskWizardPageType.MultiChoice)
            {
                // RoomAssign keeps the room name, because formResultFromAnswers writes the name
                // into signInRoom.
                if (currentPage == KioskWizardPages.RoomAssign) answers.Add(currentPage, listViewOptions.SelectedItems[0].Text);
                else answers.Add(currentPage, listViewOptions.SelectedIndices[0]);
            }
            if (page.type == KioskWizardPageType.Reasons) answers.Add(currentPage, listViewReasons.Items.Cast<ListViewItem>().ToList().ConvertAll<string>(lvi => lvi.Text));
            if (page.type == KioskWizardPageType.CheckBox)
            {

                // CheckInsInfo keeps texts because its options drop "ERROR" entries, so list
                // positions do not line up with enum positions.
                if (currentPage == KioskWizardPages.CheckInsInfo) answers.Add(currentPage, listViewOptions.CheckedItems.Cast<ListViewItem>().ToList().ConvertAll<string>(lvi => lvi.Text));
                else answers.Add(currentPage, listViewOptions.CheckedIndices.Cast<int>().ToList());
            }

            // CrystalBlue is the last page: the result is built here, which also stops FormClosing
            // from asking for confirmation.
            if(currentPage == KioskWizardPages.CrystalBlue) // this is the last page
            {
                formResultFromAnswers();
                MessageBox.Show("Your kiosk was successfully created!");
                Close();
            }

            // Advance the page, because we don't have to do anything else
            previousPage = currentPage;
            // previousPage is the page just answered, so Back returns to it and removes its
            // answer.
            currentPage = advancePage(currentPage);

            reload();
        }

        /// <summary>
        /// Opens a name dialog; its returnThis holds "USER CANCELLED" when the user cancels. It
        /// then refreshes the buttons and Continue, since the Reasons page needs at least one item.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {

            invPage_snapName snp = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskSelectionOptions);
            snp.nameBox.Focus();
            snp.ShowDialog();
            if (snp.returnThis != "USER CANCELLED")
            {
                listViewReasons.Items.Add(snp.nameBox.Text);
            }
            listViewReasons_IndexChanged(sender, e);
        }

        /// <summary>
        /// Replaces only the text of the single selected reason, keeping its position, then
        /// refreshes the buttons.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (listViewReasons.SelectedItems.Count == 1)
            {
                int index = listViewReasons.SelectedIndices[0];

                invPage_snapName snp = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskSelectionOptions);
                snp.nameBox.Text = listViewReasons.SelectedItems[0].Text;
                snp.nameBox.Focus();
                snp.ShowDialog();
                if (snp.returnThis != "USER CANCELLED")
                {
                    listViewReasons.Items[index].Text = snp.returnThis;
                }
                listViewReasons_IndexChanged(sender, e);
            }
            
        }

        /// <summary>
        /// Removes every selected reason.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            foreach(ListViewItem lvi in listViewReasons.SelectedItems)
            {
                listViewReasons.Items.Remove(lvi);
            }
        }

        /// <summary>
        /// Moves the single selected reason up one place by removing it and reinserting its text,
        /// then reselects it; for example, index 2 moves to 1. The first row is left alone.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (listViewReasons.SelectedItems.Count == 1)
            {
                int index = listViewReasons.SelectedIndices[0];
                if(index != 0)
                {
                    listViewReasons.Items[index].Selected = false;
                    string text = listViewReasons.Items[index].Text;
                    listViewReasons.Items.RemoveAt(index);
                    listViewReasons.Items.Insert(index - 1, text);
                    listViewReasons.Items[index - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click; for example, index 1 moves to 2, and the last row is left
        /// alone.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (listViewReasons.SelectedItems.Count == 1)
            {
                int index = listViewReasons.SelectedIndices[0];
                if(index != listViewReasons.Items.Count - 1)
                {
                    listViewReasons.Items[index].Selected = false;
                    string text = listViewReasons.Items[index].Text;
                    listViewReasons.Items.RemoveAt(index);
                    listViewReasons.Items.Insert(index + 1, text);
                    listViewReasons.Items[index + 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// While result is null the wizard is unfinished, so closing asks first; answering No
        /// cancels the close and keeps the wizard open.
        /// </summary>
        private void adminPage_integrations_kioskEdit_wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(result == null)
            {
                if(MessageBox.Show("Are you sure you would like to leave the Kiosk Setup Wizard without saving?", "Leave Without Saving?", MessageBoxButtons.YesNo) == DialogResult.No) e.Cancel = true;
            }
        }
    }
}
