/*
 * Handles several event handlers of the kiosk sign-in form. Handlers read and change shared form
 * state (currentPage, currentModules with currentModuleIndex and currentModuleSubStage,
 * currentPatientIndex and the per-patient lists), then call advanceToNextModule and reload so the
 * screen is redrawn from that state. A custom confirmation screen records either a signature image
 * or a text file named by today's date. Custom links open in an embedded WebBrowser laid out
 * beside the on-screen keyboard, or run a three-stage queue sign-in. On that path,
 * reloadCQueueLink draws each sub-stage while the name and select handlers append fields to
 * currentCQueueJSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using KeyboardClassLibrary;
using Microsoft.Win32;


namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Handles the continue button of the custom screen. On the sign-in page it records the
        /// current patient's signature when the module is custom2ConfirmText, then moves to the
        /// next module. On any other page it only returns to the sign-in page. reload runs in both
        /// cases so the screen is redrawn from the changed state.
        /// </summary>
        private void customScreenBackButton_Click(object sender, EventArgs e)
        {
            if (currentPage == KioskPage.signIn)
            {
                // The bounds and null checks guard against an empty or short patient list; when
                // they fail, no signature is recorded but advanceToNextModule still runs.
                if (patients != null && patients.Count > currentPatientIndex && patients[currentPatientIndex] != null && currentModules[currentModuleIndex] == KioskSignInModules.custom2ConfirmText)
                {
                    // modOptions is this module's XML option string; the flags read from it below
                    // decide how the signature is stored and what it counts as.
                    string modOptions = moduleOptions[currentModules[currentModuleIndex]];
                    if (CNIcomponent.getBoolFromXML(modOptions, "physicalSign"))
                    {
                        // The array is created on first use with one slot per patient, so its size
                        // is the patient count at the first signed screen.
                        if (signatures == null)
                            signatures = new Image[patients.Count];
                        // Clone gives a separate Image object, so later changes to the shared
                        // signature field do not alter the stored entry.
                        signatures[currentPatientIndex] = (Image)signature.Clone();
                    }
                    else
                    {
                        // Without a physical signature, the module's title and text options are
                        // written to a text file that is kept as the signed record.
                        string title = CNIcomponent.getStrFromXML(modOptions, "title");
                        string text = CNIcomponent.getStrFromXML(modOptions, "text");
                        // The name depends only on today's date in MMddyyyy form, and the file
                        // goes in a temp folder beside the executable.
                        string expectedFName = "sig_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
                        string sigFileSave = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp\\" + expectedFName;

                        // The folder is created on demand because opening a StreamWriter fails
                        // when the directory does not exist.
                        if (!Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp\\"))
                            Directory.CreateDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp\\");

                        // The using block closes the writer before the file is handed to the admin
                        // request below, so all three lines are flushed first.
                        using (StreamWriter file = new StreamWriter(sigFileSave))
                        {
                            file.WriteLine("Title: " + title);
                            file.WriteLine("Text: " + text);
                            file.WriteLine("(Signed " + NORMETOAdmin.displayDate(DateTime.Today) + ")");
                        }

                        // The record is tied to the current patient's acctid, carries the "Kiosk
                        // Signature" description and the local path of the text file; locid then
                        // stamps it with this kiosk's location.
                        normeto.libs.File newFile = new normeto.libs.File(0, 0, patients[currentPatientIndex].acctid, 0, expectedFName, "Kiosk Signature", DateTime.Today, String.Empty, 0, sigFileSave);
                        newFile.locid = localLocID;
                        admin.set(out err, KioskAdminRequests.CreateOtherFile, newFile);
                        // quickErrorCheck receives the err result of the request together with
                        // this message.
                        quickErrorCheck("Error creating signature file");
                    }
                    // These two flags are independent of the storage choice above. Either kind of
                    // signature can mark the patient as having a signature on file, a HIPAA
                    // signature, or both, dated today.
                    if (CNIcomponent.getBoolFromXML(modOptions, "countAsSignature"))
                        patients[currentPatientIndex].setSigOnFile(NORMETOAdmin.displayDate(DateTime.Today));
                    if (CNIcomponent.getBoolFromXML(modOptions, "countAsHIPAASignature"))
                        patients[currentPatientIndex].setHIPAASig(NORMETOAdmin.displayDate(DateTime.Today));
                }

                // Runs even when no signature was recorded, so the flow always moves past this
                // module when on the sign-in page.
                advanceToNextModule();
            }
            else
                currentPage = KioskPage.signIn;
            reload();
        }

        /// <summary>
        /// Opens the selected custom link. Disabled links only show a message. Links flagged cqueue
        /// start the queue sign-in flow, and the others open in a new embedded WebBrowser.
        /// timeOutTimer is stopped before either path takes over the screen.
        /// </summary>
        private void customLinksListOfLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (customLinksListOfLinks.SelectedItems.Count == 1)
            {
                // Only KioskLink items are acted on; any other item in the list is ignored.
                if (customLinksListOfLinks.SelectedItem is KioskLink)
                {
                    if (!((KioskLink)customLinksListOfLinks.SelectedItem).enabled)
                    {
                        messagePopUp("Link has been disabled", "Link Not Enabled", MessageBoxButtons.OK);
                        return;
                    }
                    if (((KioskLink)customLinksListOfLinks.SelectedItem).cqueue)
                    {
                        timeOutTimer.Stop();
                        activateCQueueLink((KioskLink)customLinksListOfLinks.SelectedItem);
                    }
                    else
                    {
                        WebBrowserHelper.FixBrowserVersion();
                        string link = ((KioskLink)customLinksListOfLinks.SelectedItem).url;
                        if (string.IsNullOrEmpty(link))
                        {
                            messagePopUp("This is not a valid link! Please check the settings for it carefully.", "Link Not Valid", MessageBoxButtons.OK);
                            return;
                        }
                        if (link.Equals("about:blank"))
                        {
                            messagePopUp("This is not a valid link! Please check the settings for it carefully.", "Link Not Valid", MessageBoxButtons.OK);
                            return;
                        }
                        if (!link.StartsWith("http://") && !link.StartsWith("https://"))
                        {
                            link = "http://" + link;
                        }

                        // A fresh WebBrowser is created for each opening. web must be set before
                        // handlePlacementOfWebBrowserAndKeyboard runs, because that method parents
                        // it into the new panel.
                        web = new WebBrowser();
                        web.ScriptErrorsSuppressed = true;
                        timeOutTimer.Stop();
                        handlePlacementOfWebBrowserAndKeyboard();
                        try
                        {
                            // new Uri throws UriFormatException for text that still does not parse
                            // after the scheme prefix; the catch below undoes the layout built
                            // just above.
                            web.Navigate(new Uri(link));
                        }
                        catch (UriFormatException)
                        {
                            // Rolls back what handlePlacementOfWebBrowserAndKeyboard built. The
                            // browser and its panel are disposed. If the keyboard had been moved
                            // into webKeyboardPanel, it is reparented to the form at (0, 386) with
                            // docking removed before that panel is disposed, so disposing the
                            // panel does not dispose the keyboard along with its children.
                            web.Dispose();
                            web = null;
                            webBrowserPanel.Dispose();
                            webBrowserPanel = null;
                            if (webKeyboardPanel != null)
                            {
                                webKeyboardPanel.Controls.Remove(keyboardControl);
                                keyboardControl.Parent = this;
                                keyboardControl.Location = new Point(0, 386);
                                keyboardControl.Dock = DockStyle.None;
                                webKeyboardPanel.Dispose();
                                webKeyboardPanel = null;
                            }
                            messagePopUp("This is not a valid link! Please check the settings for it carefully.", "Link Not Valid", MessageBoxButtons.OK);
                            return;
                        }
                        // The links panel is hidden, and the browser and keyboard are shown.
                        // btnHome and btnQuit are raised above the new panels so the user can
                        // still leave the page.
                        panelCustomLinks.Visible = false;
                        webBrowserPanel.Show();
                        if (webKeyboardPanel != null)
                        {
                            webKeyboardPanel.Show();
                            keyboardControl.Show();
                        }
                        web.Show();
                        btnHome.BringToFront();
                        btnQuit.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the queue sign-in for link. It stores the link and begins currentCQueueJSON as an
        /// unclosed JSON object holding the request type, system id and password, then moves to
        /// sub-stage 1. Later steps append ,"key":"value" pairs, and sub-stage 3 closes the object.
        /// </summary>
        private void activateCQueueLink(KioskLink link)
        {
            currentCQueueLink = link;
            // Values go through JavaScriptStringEncode so quotes or backslashes in them keep the
            // JSON string well formed.
            currentCQueueJSON = "{\"request\":\"insert\",\"systemid\":\"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(currentCQueueLink.cqueueID)) + "\",\"password\":\""
                    + HttpUtility.JavaScriptStringEncode(Convert.ToString(currentCQueueLink.cqueuePass)) + "\"";
            currentModuleSubStage = 1;
            reloadCQueueLink();
        }

        /// <summary>
        /// Draws the current queue sub-stage. Sub-stage 1 shows name entry with optional date of
        /// birth, 2 shows the reason list built from the link's XML, and 3 closes and posts the
        /// JSON and shows the end page. reload runs first, and this method then overrides which
        /// panels are visible.
        /// </summary>
        private void reloadCQueueLink()
        {
            reload();
            panelCustomLinks.Visible = false;
            if (currentModuleSubStage == 1)//patient name
            {
                panelSignInNameEntry.Visible = true;
                // The keyboard appears only when the on-screen keyboard option is on.
                keyboardControl.Visible = onScreenKeyboardIsOn;
                keyboardControl.BringToFront();
                // The NoDOB option hides every date-of-birth control. signInIdentifyBtn_Click then
                // skips its date checks, because it keys them off signInIdentifyBtnYear.Visible.
                bool showDOB = !CNIcomponent.getBoolFromXML(currentCQueueLink.cqueueXML, "NoDOB");
                signInIdentifyTextBoxFirstName.Text = "";
                signInIdentifyTextBoxLastName.Text = "";
                signInIdentifyLblTitle.Text = "Patient Name";
                signInIdentifyLblDOB.Visible = showDOB;
                signInIdentifyBtnDay.Visible = showDOB;
                signInIdentifyComboMonth.Visible = showDOB;
                signInIdentifyBtnYear.Visible = showDOB;
                // The date controls are preset to today. signInIdentifyBtn_Click treats an
                // unchanged today's date as no date entered and asks again.
                DateTime now = DateTime.Today;
                signInIdentifyComboMonth.SelectedIndex = now.Month - 1;
                signInIdentifyBtnDay.Text = now.Day.ToString();
                signInIdentifyBtnYear.Text = now.Year.ToString();
            }
            if (currentModuleSubStage == 2)//reasons
            {
                List<String> reasons = new List<String>();
                bool done = false;
                // Reasons are read from keys R1, R2, … up to the first missing or empty one, so a
                // gap ends the list. With R1, R2 and R4 set, only R1 and R2 are shown.
                for (int i = 1; !done; i++)
                {
                    string r = CNIcomponent.getStrFromXML(currentCQueueLink.cqueueXML, "R" + i);
                    if (String.IsNullOrEmpty(r))
                        done = true;
                    else
                        reasons.Add(r);
                }


                // With no reasons configured, the reason screen is skipped by recursing straight
                // into sub-stage 3.
                if (reasons.Count == 0)
                {
                    currentModuleSubStage++;
                    reloadCQueueLink();
                    return;
                }
                List<List<String>> subreasons = new List<List<String>>();
                for (int i = 0; i < reasons.Count; i++)
                {
                    List<String> mysubreasons = new List<String>();
                    done = false;
                    // Subreasons of reason n use keys nSR1, nSR2, … with the same
                    // stop-at-first-empty rule; for the second reason they are 2SR1, 2SR2 and so
                    // on.
                    for (int s = 1; !done; ++s)
                    {
                        string sr = CNIcomponent.getStrFromXML(currentCQueueLink.cqueueXML, (i + 1).ToString() + "SR" + s);
                        if (String.IsNullOrEmpty(sr))
                            done = true;
                        else
                            mysubreasons.Add(sr);
                    }
                    subreasons.Add(mysubreasons);
                }

                panelSignInSelection.Visible = true;
                signInSelectLV.Clear();
                signInSelectLblTitle.Text = "Select Reason";
                signInSelectBtnNotListed.Visible = false;
                signInSelectLV.Columns.Add("Reason", 900, HorizontalAlignment.Left);

                for (int i = 0; i < reasons.Count; i++)
                {
                    ListViewItem lvi = new ListViewItem(reasons[i]);
                    // Each item's Tag holds its subreason list. signInSelectBtnSelect_Click uses a
                    // List<string> Tag to tell a top-level reason from a subreason row.
                    lvi.Tag = subreasons[i];
                    signInSelectLV.Items.Add(lvi);
                }
            }
            if (currentModuleSubStage == 3)
            {
                // Closes the JSON object opened in activateCQueueLink, so this stage must run only
                // once per link activation.
                currentCQueueJSON += "}";
                using (HttpClient client = new HttpClient())
                {
                    try
                    {
                        StringContent cont = new StringContent(currentCQueueJSON, Encoding.UTF8, "application/json");

                        cont.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                        // The post is waited on synchronously on the calling thread. runEndPage
                        // gets true as its second argument when the task was neither cancelled nor
                        // faulted, whatever the HTTP status of the response.
                        var read = client.PostAsync("https://www.cqueue.com/login/webapi.php", cont);
                        read.Wait();

                        if (read.IsCanceled || read.IsFaulted)
                            runEndPage(true, false);
                        else
                            runEndPage(true, true);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Panels built on each browser opening by handlePlacementOfWebBrowserAndKeyboard.
        /// webKeyboardPanel is built only while the on-screen keyboard is on, and the catch in
        /// customLinksListOfLinks_SelectedIndexChanged sets both back to null.
        /// </summary>
        private Panel webKeyboardPanel = null;
        private Panel webBrowserPanel = null;

        /// <summary>
        /// Lays out the browser. With the on-screen keyboard on, the form is split into a top half
        /// for web and a bottom half for the keyboard, which is reparented into its own panel and
        /// docked to fill it. Without it, the browser takes the full height less btnHome's height.
        /// On a 1080-pixel-tall form with the keyboard, each panel is 540 pixels and the keyboard
        /// panel starts at y = 540.
        /// </summary>
        private void handlePlacementOfWebBrowserAndKeyboard()
        {
            webBrowserPanel = new Panel();
            webBrowserPanel.Location = new Point(0, 0);
            if (onScreenKeyboardIsOn)
            {
                webBrowserPanel.Size = new Size(Bounds.Width, Bounds.Height / 2);
                webKeyboardPanel = new Panel();
                webKeyboardPanel.Location = new Point(0, (Bounds.Height / 2));
                webKeyboardPanel.Size = new Size(Bounds.Width, Bounds.Height / 2);
                webKeyboardPanel.Visible = true;

                keyboardControl.Parent = webKeyboardPanel;
                keyboardControl.Dock = DockStyle.Fill;
                keyboardControl.Visible = true;
                keyboardControl.BringToFront();
            }
            else
            {
                webBrowserPanel.Size = new Size(Bounds.Width, Bounds.Height - btnHome.Height);
                keyboardControl.Visible = false;
            }

            web.Parent = webBrowserPanel;
            web.Dock = DockStyle.Fill;
            web.Visible = true;
            webBrowserPanel.Visible = true;
            Controls.Add(webBrowserPanel);
            Controls.Add(webKeyboardPanel);
            // The browser panel is raised first and the keyboard panel last, so both sit above the
            // form's other controls.
            webBrowserPanel.BringToFront();
            if (webKeyboardPanel != null)
                webKeyboardPanel.BringToFront();
        }

        /// <summary>
        /// Disposes the embedded browser, if one was created, when the form closes.
        /// </summary>
        private void KioskScreen_v2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (web != null)
            {
                web.Dispose();
            }
        }

        /// <summary>
        /// Validates the typed name, then takes one of three routes. In the authorizedUser module
        /// it adds the name as an authorized-user row. On the queue-link page it appends the name
        /// and date of birth to the JSON. Otherwise it replaces the patient list with one new
        /// Patient and moves on according to the module options.
        /// </summary>
        private void signInIdentifyBtn_Click(object sender, EventArgs e)
        {
            // Names are trimmed before the check, so input of only spaces counts as empty.
            if (string.IsNullOrEmpty(signInIdentifyTextBoxFirstName.Text.Trim()))
            {
                messagePopUp("Your first name is required." + Environment.NewLine + "Please try again.", "Enter First Name", MessageBoxButtons.OK);
                signInIdentifyTextBoxFirstName.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(signInIdentifyTextBoxLastName.Text.Trim()))
            {
                messagePopUp("Your last name is required." + Environment.NewLine + "Please try again.", "Enter Last Name", MessageBoxButtons.OK);
                signInIdentifyTextBoxLastName.Focus();
                return;
            }
            if (currentModuleIndex != -1 && currentModules != null && currentModules.Length > currentModuleIndex
                && currentModules[currentModuleIndex] == KioskSignInModules.authorizedUser)// In Authorized User module
            {
                // The table for this patient is created on first use from the authorized-user grid
                // setup, and the row below fills its First, Last and Auth columns.
                if (authUserDT[currentPatientIndex] == null)
                {
                    GridField ffs = new GridField();
                    string msg = null;
                    normeto.libs.UI.AuthorizedUserGridField.setupAuthUserGF(0, ref ffs, ref msg, false, false);
                    authUserDT[currentPatientIndex] = ffs.MyTable;
                }
                DataRow authUsr = authUserDT[currentPatientIndex].NewRow();
                authUsr["First"] = signInIdentifyTextBoxFirstName.Text.Trim();
                authUsr["Last"] = signInIdentifyTextBoxLastName.Text.Trim();
                // Auth is stored as the string "True", not as a bool.
                authUsr["Auth"] = "True";

                authUserDT[currentPatientIndex].Rows.Add(authUsr);

                advanceToNextModule();
                reload();
                return;
            }

            Patient pat = new Patient();
            // Date-of-birth checks run only while the year control is visible, which
            // reloadCQueueLink ties to the NoDOB option.
            if (signInIdentifyBtnYear.Visible)
            {
                int val = -1;
                if (!int.TryParse(signInIdentifyBtnDay.Text, out val))
                {
                    messagePopUp("Your date of birth is required." + Environment.NewLine + "Please try again.", "Enter Date Of Birth", MessageBoxButtons.OK);
                    signInIdentifyBtnDay.Focus();
                    return;
                }
                if (!int.TryParse(signInIdentifyBtnYear.Text, out val))
                {
                    messagePopUp("Your date of birth is required." + Environment.NewLine + "Please try again.", "Enter Date of Birth", MessageBoxButtons.OK);
                    signInIdentifyBtnYear.Focus();
                    return;
                }
                DateTime now = DateTime.Today;
                // The controls start at today's date, so leaving all three unchanged counts as no
                // date of birth given.
                if (int.Parse(signInIdentifyBtnDay.Text) == now.Day
                    && int.Parse(signInIdentifyBtnYear.Text) == now.Year
                    && signInIdentifyComboMonth.SelectedIndex + 1 == now.Month)
                {
                    messagePopUp("Your date of birth is required." + Environment.NewLine + "Please try again.", "Enter Date of Birth", MessageBoxButtons.OK);
                    signInIdentifyComboMonth.Focus();
                    return;
                }
                // The DateTime constructor throws for days that do not exist in the chosen month,
                // such as day 30 of February. That case is shown as "That date does not exist".
                try
                {
                    pat.birthday = new DateTime(int.Parse(signInIdentifyBtnYear.Text)
                           , signInIdentifyComboMonth.SelectedIndex + 1, int.Parse(signInIdentifyBtnDay.Text));
                }
                catch (Exception)
                {
                    messagePopUp("That date does not exist." + Environment.NewLine + "Please try again.", "Enter Date of Birth", MessageBoxButtons.OK);
                    return;
                }
            }
            pat.patient_first_name = capitalizeProperlyPlease(signInIdentifyTextBoxFirstName.Text.Trim());
            pat.patient_last_name = capitalizeProperlyPlease(signInIdentifyTextBoxLastName.Text.Trim());
            pat.acctid = 0;
            // Earlier patients are dropped, so from here the flow works on this single entered
            // patient at index 0.
            patients.Clear();
            patients.Add(pat);
            if (currentPage == KioskPage.CQUEUE_LINK)
            {
                currentModuleSubStage++;
                // The name goes through getPatName and JavaScriptStringEncode. The date of birth
                // is added only when its controls were shown, in zero-padded year-month-day form.
                currentCQueueJSON = currentCQueueJSON + ",\"name\":\"" + HttpUtility.JavaScriptStringEncode(getPatName(patients[0])) + "\"";
                if (signInIdentifyBtnYear.Visible && patients[0].birthday.HasValue)
                    currentCQueueJSON = currentCQueueJSON + ",\"dob\":\"" + patients[0].birthday.Value.ToString("yyyy-MM-dd") + "\"";
                reloadCQueueLink();
                return;
            }
            string modOptions = moduleOptions[currentModules[currentModuleIndex]];
            // This handler sets the flag to true but never clears it, so an earlier true value
            // stays.
            if (CNIcomponent.getBoolFromXML(modOptions, "storeInDatabase"))
                storePatientInDatabase = true;
            // Without scheduledExams the flow moves to the next module. With it, the module stays
            // current and sub-stage 1 is set, so reload shows that module's next step.
            if (!CNIcomponent.getBoolFromXML(modOptions, "scheduledExams"))
            {
                advanceToNextModule();
            }
            else
            {
                if (CNIcomponent.getBoolFromXML(modOptions, "scheduledExams"))
                {
                    currentModuleSubStage = 1;
                }
            }
            reload();
        }

        /// <summary>
        /// Forwards each on-screen key to the focused control through SendKeys; Flush processes the
        /// queued keystrokes before the handler returns.
        /// </summary>
        private void keyboardControl_UserKeyPressed(object sender, KeyboardEventArgs e)
        {
            SendKeys.Send(e.KeyboardKeyPressed);
            SendKeys.Flush();
        }

        /// <summary>
        /// In single-select mode, a selection enables the Select button. In checkbox mode,
        /// selecting a row toggles its check.
        /// </summary>
        private void signInSelectLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!signInSelectLV.CheckBoxes)
            {
                signInSelectBtnSelect.Enabled = signInSelectLV.SelectedItems.Count == 0 ? false : true;
                return;
            }
            else
            {
                if (signInSelectLV.SelectedItems.Count != 0)
                {
                    signInSelectLV.SelectedItems[0].Checked = !signInSelectLV.SelectedItems[0].Checked;
                }
            }
        }

        /// <summary>
        /// Applies the selected list item according to the current page and module. The branches
        /// are tried in order and the first match wins. Most end in reload, and a case that matches
        /// none returns without redrawing.
        /// </summary>
        private void signInSelectBtnSelect_Click(object sender, EventArgs e)
        {
            if (currentPage == KioskPage.CQUEUE_LINK)
            {
                // Top-level reason rows carry a List<string> Tag. Rows added from a subreason list
                // have no Tag and go to the else branch, which sends them as the subreason.
                if (signInSelectLV.SelectedItems[0].Tag != null && signInSelectLV.SelectedItems[0].Tag is List<string>) //has subreasons
                {
                    List<string> subreasons = (List<string>)signInSelectLV.SelectedItems[0].Tag;
                    currentCQueueJSON = currentCQueueJSON + ",\"reason\":\"" + HttpUtility.JavaScriptStringEncode(signInSelectLV.SelectedItems[0].Text) + "\"";
                    // With zero or one subreason no second pick is needed: a single subreason is
                    // sent automatically and the flow goes to sub-stage 3. With two or more, the
                    // list is refilled with the subreasons and the user picks again while still in
                    // sub-stage 2.
                    if (subreasons.Count < 2)
                    {
                        if (subreasons.Count == 1)
                            currentCQueueJSON = currentCQueueJSON + ",\"subreason\":\"" + HttpUtility.JavaScriptStringEncode(subreasons[0]) + "\"";
                        currentModuleSubStage++;
                        reloadCQueueLink();
                        return;
                    }
                    signInSelectLV.Items.Clear();
                    for (int i = 0; i < subreasons.Count; i++)
                    {
                        signInSelectLV.Items.Add(subreasons[i]);
                    }
                    return;
                }
                else
                {
                    currentCQueueJSON = currentCQueueJSON + ",\"subreason\":\"" + HttpUtility.JavaScriptStringEncode(signInSelectLV.SelectedItems[0].Text) + "\"";
                    currentModuleSubStage++;
                    reloadCQueueLink();
                    return;
                }
            }
            else if (
                !(currentModules[currentModuleIndex] != KioskSignInModules.identifyAndAdd //So this line says "if this is NOT select exam"
                && currentModules[currentModuleIndex] != KioskSignInModules.signInExamined)// or the temp select module
                || currentModules[currentModuleIndex] == KioskSignInModules.identify)
            {
                // Reached for the identifyAndAdd, signInExamined and identify modules. The
                // selected row's Tag is the chosen Patient, which fills the first slot.
                if (patients.Count == 0)
                    patients.Add(new Patient());
                patients[0] = (Patient)signInSelectLV.SelectedItems[0].Tag; //then this is what was selected for the patient
                // Per-patient tracking restarts with only this patient.
                infoObtainedDicts = new List<Dictionary<KioskSignInModules, Tuple<bool, string[]>>>();
                infoObtainedDicts.Add(getInfoObtainedDictForPat(patients[0]));
                useConsolidatedConfirmation = true;
                string modOptions = moduleOptions[currentModules[currentModuleIndex]];
                // With signInToday, the flag and the configured signInRoom are recorded for later
                // steps.
                if (CNIcomponent.getBoolFromXML(modOptions, "signInToday"))
                {
                    signPatientInIfScheduled = true;
                    signInRoom = CNIcomponent.getStrFromXML(modOptions, "signInRoom");
                }
                // identify stays in its module at sub-stage 2, while the other two modules
                // advance.
                if (currentModules[currentModuleIndex] == KioskSignInModules.identify)
                    currentModuleSubStage = 2;
                else
                    advanceToNextModule();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.rescheduleReasons)
            {
                // reasonTitle prefixes the note and defaults to "Reason", so choosing "Running
                // late" with no title adds "Reason: Running late" to this patient's notes.
                string reasonGrabber = CNIcomponent.getStrFromXML(moduleOptions[currentModules[currentModuleIndex]], "reasonTitle");
                if (string.IsNullOrEmpty(reasonGrabber))
                    reasonGrabber = "Reason";

                notesStrings[currentPatientIndex].Add(reasonGrabber + ": " + signInSelectLV.SelectedItems[0].Text);
                advanceToNextModule();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.alertsQuestions)
            {
                // Each alert entry is today's short date plus the module's text option, separated
                // by a newline from any earlier non-blank text.
                if (!string.IsNullOrWhiteSpace(alertTextSaved[currentPatientIndex]))
                    alertTextSaved[currentPatientIndex] += Environment.NewLine;
                alertTextSaved[currentPatientIndex] += (DateTime.Today.ToShortDateString() + ": " + CNIcomponent.getStrFromXML(moduleOptions[currentModules[currentModuleIndex]], "text"));
                advanceToNextModule();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.whoIsComingIn)
            {
                // Each checked Patient is appended, and every parallel per-patient list gets a
                // matching entry so its indexes stay aligned with patients. The new entries are:
                // notes copied from the first patient's, a 12-slot insImages entry, no
                // authorized-user table, an empty medCompList entry, a moreInsProgress list
                // starting with KNOWN_TO_BE_EMPTY, null dlFront and dlBack, and empty alert text.
                for (int i = 0; i < signInSelectLV.CheckedItems.Count; ++i)
                {
                    patients.Add((Patient)signInSelectLV.CheckedItems[i].Tag);
                    infoObtainedDicts.Add(getInfoObtainedDictForPat(patients[patients.Count - 1]));
                    notesStrings.Add(new List<string>(notesStrings[0]));
                    insImages.Add(new Byte[12][][]);
                    authUserDT.Add(null);
                    medCompList.Add(new List<KeyValuePair<int, SelectableItem>>());
                    moreInsProgress.Add(new List<KioskMoreInsProgress>(patDefaults[13].Length));
                    moreInsProgress[moreInsProgress.Count - 1].Add(KioskMoreInsProgress.KNOWN_TO_BE_EMPTY);
                    dlFront.Add(null);
                    dlBack.Add(null);
                    alertTextSaved.Add("");
                }
                advanceToNextModule();
            }
            else if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance && currentInsuranceField == Patient.ifields.acctid)
            {
                if (signInSelectLV.SelectedItems[0].Text == "I am" || signInSelectLV.SelectedItems[0].Text == getPatName(patients[currentPatientIndex]))
                {
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_name, currentModuleSubStage, getPatNameLong(patients[currentPatientIndex]));
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_address, currentModuleSubStage, patients[currentPatientIndex].patient_address1);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_city, currentModuleSubStage, patients[currentPatientIndex].patient_city);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_state, currentModuleSubStage, patients[currentPatientIndex].Patient_State);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_zip, currentModuleSubStage, patients[currentPatientIndex].Patient_Zip);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_ph, currentModuleSubStage, "(" + patients[currentPatientIndex].getAreaCode() + ")" + patients[currentPatientIndex].getPhoneNum());
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_bd, currentModuleSubStage, NORMETOAdmin.displayDate(patients[currentPatientIndex].birthday));
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_sex, currentModuleSubStage, patients[currentPatientIndex].patient_sex.ToString());
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_employer, currentModuleSubStage, patients[currentPatientIndex].getEmployer());
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.patient_id, currentModuleSubStage, String.Empty);
                    patients[currentPatientIndex].setNotPrimaryOnAcct(currentModuleSubStage, false);
                    patients[currentPatientIndex].setInsuredAcctid(currentModuleSubStage, patients[currentPatientIndex].acctid.ToString());
                    currentInsuranceField = Patient.ifields.patient_id;
                }
                else if (signInSelectLV.SelectedItems[0].Text == "Somebody else is")
                {
                    patients[currentPatientIndex].setNotPrimaryOnAcct(currentModuleSubStage, true);
                    patients[currentPatientIndex].setInsuredAcctid(currentModuleSubStage, "0");
                }
                else
                {
                    Patient employer = new Patient();
                    // Rows map to patients with the current patient left out: a row below
                    // currentPatientIndex uses the same index, and a row at or past it is shifted
                    // by one. With currentPatientIndex 1, row 0 is patients[0] and row 1 is
                    // patients[2].
                    if (signInSelectLV.SelectedIndices[0] < currentPatientIndex)
                        employer = patients[signInSelectLV.SelectedIndices[0]];
                    else
                        employer = patients[signInSelectLV.SelectedIndices[0] + 1];
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_name, currentModuleSubStage, getPatNameLong(employer));
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_address, currentModuleSubStage, employer.patient_address1);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_city, currentModuleSubStage, employer.patient_city);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_state, currentModuleSubStage, employer.Patient_State);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_zip, currentModuleSubStage, employer.Patient_Zip);
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_ph, currentModuleSubStage, "(" + employer.getAreaCode() + ")" + employer.getPhoneNum());
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_bd, currentModuleSubStage, NORMETOAdmin.displayDate(new System.Nullable<DateTime>(employer.birthday.Value)));
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_sex, currentModuleSubStage, employer.patient_sex.ToString());
                    patients[currentPatientIndex].setPatientInsValue(Patient.ifields.p_employer, currentModuleSubStage, employer.getEmployer());
                    patients[currentPatientIndex].setNotPrimaryOnAcct(currentModuleSubStage, true);
                    patients[currentPatientIndex].setInsuredAcctid(currentModuleSubStage, employer.acctid.ToString());
                    // currentInsuranceField records the last field set here (patient_id or
                    // p_employer) before advanceInsurance is called.
                    currentInsuranceField = Patient.ifields.p_employer;
                }
                advanceInsurance();
                reload();
                return;
            }
            else if (currentPage == KioskPage.signIn && (currentModuleSubStage > 0 || currentModules[currentModuleIndex] == KioskSignInModules.Insurance))
            {
                // Generic data-entry step. When the entry type is choiceWithOther and "OTHER
                // (Specify)" is picked, otherSelectedNowItsTimeToType is set instead of storing a
                // value, and the sub-stage is left unchanged.
                KioskConfirmDataEntryWrapper kcdew = getConfirmEntryForThisModuleAndSubStage();
                if (kcdew.type == KioskConfirmDataEntry.choiceWithOther && signInSelectLV.SelectedItems[0].Text == "OTHER (Specify)")
                {
                    otherSelectedNowItsTimeToType = true;
                }
                else
                {
                    handleSettingForSelection(signInSelectLV.SelectedItems[0].Text, signInSelectLV.SelectedItems[0].Tag);
                    // Insurance steps move through advanceInsurance rather than the sub-stage
                    // counter.
                    if (!(currentModules[currentModuleIndex] == KioskSignInModules.Insurance))
                        currentModuleSubStage++;
                    else
                        advanceInsurance();
                }
            }
            else if (currentPage == KioskPage.signIn && currentModules[currentModuleIndex] == KioskSignInModules.MoreInsurance)
            {
                // Each row's Tag is an int slot index. The progress list is rebuilt with one entry
                // per slot of patDefaults[13]: WillDo when a checked row carries that index,
                // otherwise NOT_REQUESTING. With three slots and rows tagged 0 and 2, where only
                // the second row is checked, the result is NOT_REQUESTING, NOT_REQUESTING, WillDo.
                List<Int32> checkedThings = signInSelectLV.Items.Cast<ListViewItem>().ToList().ConvertAll(lvi => (Int32)lvi.Tag);
                moreInsProgress[currentPatientIndex].Clear();
                for (int i = 0; i < patDefaults[13].Length; i++)
                {
                    int indexOfI = checkedThings.IndexOf(i);
                    moreInsProgress[currentPatientIndex].Add((indexOfI >= 0 && signInSelectLV.Items[indexOfI].Checked) ? KioskMoreInsProgress.WillDo : KioskMoreInsProgress.NOT_REQUESTING);
                }
            }
            else
                return;
            reload();
        }
    }
}
