/*
 * Loads, edits, checks and saves the settings of three integrations on an admin page: the forum
 * controls (zf prefix), the kno2 controls and the ecl controls. Each load method reads stored
 * records through the admin object, deserializes them and fills controls. Each save method
 * validates the controls, serializes new objects and writes them back. The forum part keeps live
 * objects next to cloned originals for the settings row and for each employee's user. On save it
 * compares each pair to choose insert, update or nothing, and it switches between one shared
 * account and one account per employee. Several handlers unhook themselves while code sets control
 * values, so those changes don't run them again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ZenviBex;
using VelteRix;

using normeto.libs;
using Crystal;

using normeto.opti.utilities;

namespace Insight3 {
    public partial class adminPage_integrations : Callaren.AdminUserControl {

        #region ZEISS FORUM

        /// <summary>
        /// Builds the page state in a fixed order: enabled flag, settings row, stored users, one
        /// wrapper per employee, and only then the account-mode layout and the text boxes. The
        /// later steps read the selForumUserWrap and forumSettings values set by the earlier ones.
        /// An empty INI record counts as disabled.
        /// </summary>
        public void displayZeissForumSettings() {
            string strData = admin.getINIData(NORMETOAdmin.INI_FID_Types.ZeissFORUM);
            if (string.IsNullOrEmpty(strData)) {
                zfEnabled = false;
            } else {
                ZeissForumData zfd = NORMETOAdmin.XmlDeserializeFromString<ZeissForumData>(strData);
                zfEnabled = zfd.enabled;

                // The handler is unhooked while the box is set from stored data; otherwise
                // checking it here would run zfVerifySettings during load.
                zfEnableCB.CheckedChanged -= new EventHandler(zfEnableCB_CheckedChanged);
                zfEnableCB.Checked = zfd.enabled;
                zfEnableCB.CheckedChanged += new EventHandler(zfEnableCB_CheckedChanged);
            }

            #region Settings

            List<ZeissForumSettings> settings;
            bool settingsPulled = false;
            // Only the first returned row is used. A null or empty result assigns neither
            // forumSettings nor forumSettingsOld here, and a null original later makes
            // saveZeissForumSettings insert instead of update.
            admin.forumSettingsSelect(null, true, out settings);
            settingsPulled = true;
            if (settings == null) settingsPulled = false;
            else if (settings.Count < 1) settingsPulled = false;
            if (settingsPulled) {
                forumSettings = settings[0];
                // This deep clone is the baseline that saveZeissForumSettings compares with Equals
                // to decide whether an update is needed.
                forumSettingsOld = BasicUtilities.clone<ZeissForumSettings>(forumSettings, true, true, null);
            }

            //create new forum settings if need be
            if (forumSettings == null) forumSettings = new ZeissForumSettings();

            #endregion

            #region Users

            List<ZeissForumUser> userList = null;
            bool usersPulled = false;
            // A null or empty list leaves usersPulled false. Then no wrapper gets a stored user or
            // an original copy, so every employee's user is treated as new on save.
            admin.forumUserSelect(null, null, null, null, true, out userList);
            usersPulled = true;
            if (!ValneVo.NotNullOrEmpty<ZeissForumUser>(userList)) usersPulled = false;
            if (usersPulled) {
                forumUserList = userList;
                forumUserOldList = BasicUtilities.cloneList<ZeissForumUser>(forumUserList, true, false, true, null);
            }

            #endregion

            #region Employees

            if (NORMETOArray.NotNullOrEmpty<Employee>(employees)) {
                if (usersPulled) {
                    // Both lists are sorted by empid with the same comparer that the lookups below
                    // use.
                    ValneVo.Sort<ZeissForumUser>(ref forumUserList, ZeissForumUser.CompareEmpid());
                    ValneVo.Sort<ZeissForumUser>(ref forumUserOldList, ZeissForumUser.CompareEmpid());
                }
                forumUserWrapList = new List<ZeissForumUserWrapper>();
                ZeissForumUserWrapper wrap;
                foreach (Employee emp in employees) {
                    wrap = new ZeissForumUserWrapper(emp);
                    // The employee matching the current login becomes the initial combo selection;
                    // if none matches, the first wrapper is chosen further down.
                    if (emp.empid.Equals(admin.getCurrentEmpid())) selForumUserWrap = wrap;

                    #region Wrap User

                    #region New User

                    if (usersPulled) {
                        // The live user and its original are looked up separately by empid, so the
                        // wrapper holds two objects: one the page edits and one left alone for
                        // comparison. An employee with no stored user gets an empty user and no
                        // original.
                        ZeissForumUser user = ValneVo.SearchList_GetFirstMatching<ZeissForumUser>(new ZeissForumUser(emp.empid), forumUserList, ZeissForumUser.CompareEmpid(), false);
                        if (user != null) wrap.forumUser = user;
                        else wrap.forumUser = new ZeissForumUser();

                        ZeissForumUser oldUser = ValneVo.SearchList_GetFirstMatching<ZeissForumUser>(new ZeissForumUser(emp.empid), forumUserOldList, ZeissForumUser.CompareEmpid(), false);
                        if (oldUser != null) wrap.forumUserOld = oldUser;
                    }

                    // A user is still null here only when the user list was not loaded; the new
                    // user is then built from the employee's empid.
                    if (wrap.forumUser == null) wrap.forumUser = new ZeissForumUser(emp.empid);

                    #endregion

                    #endregion

                    forumUserWrapList.Add(wrap);
                }
                zfEmpCmbBx.Items.AddRange(forumUserWrapList.ToArray());

                if (selForumUserWrap == null && ValneVo.NotNullOrEmpty<ZeissForumUserWrapper>(forumUserWrapList)) selForumUserWrap = forumUserWrapList[0];

                // With the handler unhooked, setting the selection does not fire it. It is
                // therefore called directly once, which sets selForumUserWrap from the selection
                // and fills the username and password boxes.
                zfEmpCmbBx.SelectedIndexChanged -= new EventHandler(zfEmpCmbBx_SelectedIndexChanged);
                if (selForumUserWrap != null) {
                    zfEmpCmbBx.SelectedItem = selForumUserWrap;
                    zfEmpCmbBx_SelectedIndexChanged(null, null);
                } else {
                    if (zfEmpCmbBx.Items.Count > 0) zfEmpCmbBx.SelectedIndex = 0;
                }
                zfEmpCmbBx.SelectedIndexChanged += new EventHandler(zfEmpCmbBx_SelectedIndexChanged);
            }

            #endregion

            //visibility
            zfUseMultipleAcctsCB_CheckedChanged(forumSettings.useOneAccount, null);
            // The call just above passes forumSettings.useOneAccount as a boxed bool sender. That
            // makes the mode handler set the multiple-accounts box to the inverse instead of
            // reading it, and in one-account mode it also swaps in the shared-account wrapper
            // before the user boxes are filled here.
            if (selForumUserWrap != null) zfPopulateUIForUser();
            zfPopulateUIForSettings();
        }

        /// <summary>
        /// Stored paths are kept in zfOldApiPath and zfOldEmrPath; an empty stored path leaves its
        /// text box as it was.
        /// </summary>
        public void zfPopulateUIForSettings() {
            setVerificationStatus();

            zfOldApiPath = IniSettings.GetIniValue<string>(IniSettings.Settings.Zeiss_Api_Path, null, null);
            if (!string.IsNullOrEmpty(zfOldApiPath)) zfApiPathTB.Text = zfOldApiPath;
            zfOldEmrPath = IniSettings.GetIniValue<string>(IniSettings.Settings.Zeiss_Emr_Path, null, null);
            if (!string.IsNullOrEmpty(zfOldEmrPath)) zfEmrPathTB.Text = zfOldEmrPath;

            zfPatIdMinNumofDigitsCB.Checked = forumSettings.patIdHasMinimumNumberOfDigits;
            // Only counts from 6 to 10 are copied into the spinner. Any other stored value leaves
            // the control's current value, and saveZeissForumSettings writes that value back.
            if (forumSettings.patIdMinimumNumberOfDigits >= 6 && forumSettings.patIdMinimumNumberOfDigits <= 10) zfPatIdMinNumofDigitsNUD.Value = forumSettings.patIdMinimumNumberOfDigits;
        }

        /// <summary>
        /// Needs a non-null selForumUserWrap, which every caller checks first. Empty credentials
        /// clear the boxes, so values from the previously selected user don't remain.
        /// </summary>
        public void zfPopulateUIForUser() {
            if (!string.IsNullOrEmpty(selForumUserWrap.forumUser.Username)) zfUsernameTB.Text = selForumUserWrap.forumUser.Username;
            else zfUsernameTB.Text = string.Empty;
            if (!string.IsNullOrEmpty(selForumUserWrap.forumUser.Password)) zfPasswordTB.Text = selForumUserWrap.forumUser.Password;
            else zfPasswordTB.Text = string.Empty;
        }

        /// <summary>
        /// Saves in stages. The enabled flag is written only when it differs from the loaded value,
        /// and both INI paths are written every time. The settings row is written when it is new or
        /// changed. Each employee's user is written when it is new and filled in, or when it has
        /// changed.
        /// </summary>
        public void saveZeissForumSettings() {
            #region zfd

            if (zfEnabled != zfEnableCB.Checked) {
                ZeissForumData zfd = new ZeissForumData(zfEnableCB.Checked);
                string str = NORMETOAdmin.XmlSerializeToString(zfd);
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.ZeissFORUM, str);
            }

            #endregion

            #region zfUser presets

            // The text boxes are copied into the selected user first, so the save does not depend
            // on the Leave handlers having done it already.
            if (selForumUserWrap != null) {
                selForumUserWrap.forumUser.Username = zfUsernameTB.Text;
                selForumUserWrap.forumUser.Password = zfPasswordTB.Text;
            }

            #endregion

            #region list and string pre-checks

            bool users = true;
            if (forumUserWrapList == null) users = false;
            else if (forumUserWrapList.Count < 1) users = false;

            IniSettings.SetIniValue(IniSettings.Settings.Zeiss_Api_Path, zfApiPathTB.Text, null, null, true);
            IniSettings.SetIniValue(IniSettings.Settings.Zeiss_Emr_Path, zfEmrPathTB.Text, null, null, true);

            #endregion

            //vars for extra checks
            bool settingsInserting = false;
            bool settingsDirty = false;

            #region forum settings

            forumSettings.patIdHasMinimumNumberOfDigits = zfPatIdMinNumofDigitsCB.Checked;
            // The spinner value is stored even when the checkbox is off; the flag alone says
            // whether the minimum applies.
            forumSettings.patIdMinimumNumberOfDigits = (int)zfPatIdMinNumofDigitsNUD.Value;

            //setting to db
            if (forumSettingsOld != null) {
                // Equals against the original decides whether the row is dirty. With no original
                // loaded, the row is always written, as an insert.
                if (!forumSettings.Equals(forumSettingsOld)) settingsDirty = true;
            } else {
                settingsDirty = true;
                settingsInserting = true;
            }

            #endregion

            #region forum user if one account

            // settingsForumUserWrap is assigned only by zfUseMultipleAcctsCB_CheckedChanged in
            // one-account mode. Its user is kept inside forumSettings.zfUser, so a change to the
            // shared account marks the settings row dirty instead of being written as a separate
            // user. A shared account that was never saved is attached only if a username or
            // password was typed.
            if (settingsForumUserWrap != null) {
                if (settingsForumUserWrap.forumUserOld != null) {
                    if (!settingsForumUserWrap.forumUser.Equals(settingsForumUserWrap.forumUserOld)) {
                        forumSettings.zfUser = settingsForumUserWrap.forumUser;
                        settingsDirty = true;
                    }
                } else {
                    if (!string.IsNullOrEmpty(settingsForumUserWrap.forumUser.Username) || !string.IsNullOrEmpty(settingsForumUserWrap.forumUser.Password)) {
                        forumSettings.zfUser = settingsForumUserWrap.forumUser;
                        settingsDirty = true;
                    }
                }
                // Needs both credentials: a username with an empty password gives false. This runs
                // before the write below, on the object forumSettings.zfUser points to whenever it
                // was attached, so the written row carries the flag.
                settingsForumUserWrap.forumUser.enabled = !string.IsNullOrEmpty(settingsForumUserWrap.forumUser.Username) && !string.IsNullOrEmpty(settingsForumUserWrap.forumUser.Password);
            }

            //setting to db
            if (settingsDirty) {
                bool updateSuccessful = false;
                if (settingsInserting) updateSuccessful = admin.forumSettingsInsert(forumSettings);
                else updateSuccessful = admin.forumSettingsUpdate(forumSettings);
            }

            #endregion

            #region forum users

            if (users) {
                foreach (ZeissForumUserWrapper wrap in forumUserWrapList) {
                    // Users without a ralnedor_empid are not written as per-employee users.
                    if (!wrap.forumUser.ralnedor_empid.HasValue) {
                        continue;
                    }

                    // Null credentials become empty strings before enabled is computed and before
                    // the comparison with the original.
                    if (wrap.forumUser.Username == null) wrap.forumUser.Username = string.Empty;
                    if (wrap.forumUser.Password == null) wrap.forumUser.Password = string.Empty;
                    wrap.forumUser.enabled = !string.IsNullOrEmpty(wrap.forumUser.Username) && !string.IsNullOrEmpty(wrap.forumUser.Password);

                    bool userDirty = false;
                    bool userInserting = false;
                    if (wrap.forumUserOld != null) {
                        if (!wrap.forumUser.Equals(wrap.forumUserOld)) userDirty = true;
                    } else {
                        // A user with no original is inserted only when enabled, so an employee
                        // left blank creates no row. An existing user whose fields changed is
                        // updated even if it is now disabled.
                        userDirty = wrap.forumUser.enabled;
                        userInserting = true;
                    }
                    //setting to db
                    if (userDirty) {
                        if (userInserting) admin.forumUserInsert(wrap.forumUser);
                        else admin.forumUserUpdate(wrap.forumUser);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Sorts problems into failures, which clear forumSettings.verified, and warnings, which
        /// only inform. In per-employee mode it is enough that one wrapper with an employee and a
        /// user has both username and password. In one-account mode the selected wrapper's user
        /// must have both.
        /// </summary>
        private void zfVerifySettings() {
            bool verFailure = false;
            StringBuilder verFailureStr = new StringBuilder();
            bool verWarning = false;
            StringBuilder verWarningStr = new StringBuilder();

            #region Use one account?

            if (!forumSettings.useOneAccount) {
                #region forumUser

                if (!ValneVo.NotNullOrEmpty<ZeissForumUserWrapper>(forumUserWrapList)) {
                    // A message gets a leading newline only when an earlier one of the same kind
                    // exists, so the text never starts with a blank line.
                    if (verFailure) verFailureStr.Append(Environment.NewLine);
                    verFailureStr.Append("No Zeiss FORUM users have been entered.");
                    verFailure = true;
                } else {
                    bool forumUserFilled = false;
                    foreach (ZeissForumUserWrapper wrap in forumUserWrapList) {
                        if (wrap.ralnedorEmp == null || wrap.forumUser == null) {
                            continue;
                        }
                        if (string.IsNullOrEmpty(wrap.forumUser.Username) || string.IsNullOrEmpty(wrap.forumUser.Password)) {
                            continue;
                        }

                        forumUserFilled = true;
                        break;
                    }

                    if (!forumUserFilled) {
                        if (verFailure) verFailureStr.Append(Environment.NewLine);
                        verFailureStr.Append("No RALNEDOR employees have an entered Zeiss FORUM username and password.");
                        verFailure = true;
                    }
                }

                #endregion
            }
            else {
                #region forumSettings.forumUsr

                ZeissForumUser forumUser = selForumUserWrap.forumUser;
                if (string.IsNullOrEmpty(forumUser.Username) || string.IsNullOrEmpty(forumUser.Password)) {
                    if (verFailure) verFailureStr.Append(Environment.NewLine);
                    verFailureStr.Append("No Zeiss FORUM username and password has been entered.");
                    verFailure = true;
                }

                #endregion
            }

            #endregion

            #region Forum API Path

            if (string.IsNullOrEmpty(zfApiPathTB.Text)) {
                if (verWarning) verWarningStr.Append(Environment.NewLine);
                verWarningStr.Append("FORUM Viewer API Path is empty.");
                verWarning = true;
            }

            #endregion

            #region Forum EMR Path

            if (string.IsNullOrEmpty(zfEmrPathTB.Text)) {
                if (verWarning) verWarningStr.Append(Environment.NewLine);
                verWarningStr.Append("FORUM EMR Path is empty.");
                verWarning = true;
            }
                        
            #endregion

            #region Display of Verification

            forumSettings.verified = !verFailure;
            setVerificationStatus();

            // Warnings are appended to the failure text under a Warning heading. A failure
            // therefore shows one Error box with both lists, while warnings alone show a Warning
            // box; for example, an empty API path by itself leaves verified true and only warns.
            if (verWarning && verWarningStr.Length > 0) verFailureStr.Append("\n\nWarning:\n" + verWarningStr.ToString());
            if (verFailure) MessageBox.Show(verFailureStr.ToString(), "Error");
            else if (verWarning) MessageBox.Show(verWarningStr.ToString(), "Warning");

            #endregion
        }

        /// <summary>
        /// Reads forumSettings.verified, so forumSettings must be non-null before this is called.
        /// </summary>
        public void setVerificationStatus() {
            if (forumSettings.verified) {
                zfVerifiedLbl.ForeColor = Color.DarkGreen;
                zfVerifiedLbl.Text = "Verified";
            } else {
                zfVerifiedLbl.ForeColor = Color.Red;
                zfVerifiedLbl.Text = "Not Verified";
            }
        }

        /// <summary>
        /// Changes only the selected user; with no selected wrapper or user, nothing happens.
        /// </summary>
        public void setUserMainAccount(bool enabled) {
            bool wrapNotNull = true;
            if (selForumUserWrap == null) wrapNotNull = false;
            else if (selForumUserWrap.forumUser == null) wrapNotNull = false;

            if (wrapNotNull) selForumUserWrap.forumUser.isMainAccount = enabled;
        }

        #region Events

        #region General

        /// <summary>
        /// selForumUserWrap is cleared first, so a null or non-wrapper selection leaves no selected
        /// user and does not touch the text boxes.
        /// </summary>
        private void zfEmpCmbBx_SelectedIndexChanged(object sender, EventArgs e) {
            selForumUserWrap = null;
            if (zfEmpCmbBx.SelectedItem == null) return;
            if (!(zfEmpCmbBx.SelectedItem is ZeissForumUserWrapper)) return;
            selForumUserWrap = (ZeissForumUserWrapper)zfEmpCmbBx.SelectedItem;
            zfPopulateUIForUser();
        }

        /// <summary>
        /// Only checking the box runs verification; unchecking is always accepted. A failed check,
        /// or a null forumSettings, turns the box back off, and the handler stays unhooked so that
        /// reset does not run it again.
        /// </summary>
        private void zfEnableCB_CheckedChanged(object sender, EventArgs e) {
            zfEnableCB.CheckedChanged -= new EventHandler(zfEnableCB_CheckedChanged);

            bool hasFailures = false;
            bool forumSettingsNotNull = true;
            if (forumSettings == null) forumSettingsNotNull = false;

            if (zfEnableCB.Checked) {
                zfVerifySettings();

                if (forumSettingsNotNull) {
                    if (!forumSettings.verified) hasFailures = true;
                    zfEnableCB.Checked = !hasFailures;
                } else zfEnableCB.Checked = false;
            }

            zfEnableCB.CheckedChanged += new EventHandler(zfEnableCB_CheckedChanged);
        }

        /// <summary>
        /// Serves two callers. When called from code with a boxed bool sender (useOneAccount), it
        /// sets the checkbox to the inverse. When fired by the checkbox, it reads the box and
        /// stores the inverse in forumSettings.useOneAccount. b true means one account per
        /// employee; for example, useOneAccount true gives b false, which hides the combo and shows
        /// the shared account.
        /// </summary>
        private void zfUseMultipleAcctsCB_CheckedChanged(object sender, EventArgs e) {
            zfUseMultipleAcctsCB.CheckedChanged -= new EventHandler(zfUseMultipleAcctsCB_CheckedChanged);

            #region Determine Checked

            bool senderIsSet = false;
            if (sender != null) if (sender is bool) senderIsSet = true;

            bool b;
            if (senderIsSet) {
                b = !(bool)sender;
                zfUseMultipleAcctsCB.Checked = b;
            } else {
                b = zfUseMultipleAcctsCB.Checked;
                forumSettings.useOneAccount = !b;
            }
            #endregion

            #region Button Visibility

            // The employee picker is shown only in per-employee mode.
            zfEmpLbl.Visible = zfEmpCmbBx.Visible = b;

            //YUCK - I know this is clunky - but we're hardcoding values here, not loading from the UI. IDC. It works just fine.
            //    Trying to load values from the UI got SO crazy with DPI and layouts and anchoring and docking. >_>
            zfUserLbl.Location = new Point(zfUserLbl.Location.X, b ? 79 : 51);
            zfUsernameTB.Location = new Point(zfUsernameTB.Location.X, b ? 76 : 48);

            zfPassLbl.Location = new Point(zfPassLbl.Location.X, b ? 105 : 79);
            zfPasswordTB.Location = new Point(zfPasswordTB.Location.X, b ? 102 : 76);
            
            #endregion

            #region Control Content

            // In one-account mode the shared wrapper is built once and cached in
            // settingsForumUserWrap. When forumSettings.zfUser exists, the wrapper uses that
            // object with a clone as its original, so edits change the settings object directly.
            // Switching back to per-employee mode re-reads the combo to restore selForumUserWrap.
            if (!b) {
                if (settingsForumUserWrap != null) {
                    selForumUserWrap = settingsForumUserWrap;
                    zfPopulateUIForUser();
                }
                else {
                    ZeissForumUserWrapper forumUserWrap = new ZeissForumUserWrapper();
                    if (forumSettings.zfUser != null) {
                        forumUserWrap.forumUser = forumSettings.zfUser;
                        forumUserWrap.forumUserOld = BasicUtilities.clone<ZeissForumUser>(forumSettings.zfUser, true, true, null);
                    }
                    else forumUserWrap.forumUser = new ZeissForumUser();
                    selForumUserWrap = forumUserWrap;
                    settingsForumUserWrap = forumUserWrap;
                    zfPopulateUIForUser();
                }
            } else zfEmpCmbBx_SelectedIndexChanged(null, null);

            #endregion

            zfUseMultipleAcctsCB.CheckedChanged += new EventHandler(zfUseMultipleAcctsCB_CheckedChanged);
        }

        #endregion

        #region Forum Settings

        #region Settings Username/Password

        /// <summary>
        /// Copies the box into the selected user when it differs; with no selected user, the box is
        /// cleared, since nothing would hold the text.
        /// </summary>
        private void zfUsernameTB_Leave(object sender, EventArgs e) {
            if(selForumUserWrap == null) {
                zfUsernameTB.Text = string.Empty;
            } else if (!string.Equals(selForumUserWrap.forumUser.Username,zfUsernameTB.Text)) selForumUserWrap.forumUser.Username = zfUsernameTB.Text;
        }

        private void zfPasswordTB_Leave(object sender, EventArgs e) {
            if (selForumUserWrap == null) {
                zfPasswordTB.Text = string.Empty;
            } else if (!string.Equals(selForumUserWrap.forumUser.Password, zfPasswordTB.Text)) selForumUserWrap.forumUser.Password = zfPasswordTB.Text;
        }
        #endregion

        #region API Path

        private void zfApiPathTB_Leave(object sender, EventArgs e) {
        }

        /// <summary>
        /// Fills in the default path and then runs the Leave handler as if focus had left the box.
        /// </summary>
        private void zfDefaultApiPathBtn_Click(object sender, EventArgs e) {
            zfApiPathTB.Text = ZeissForumSettings.defaultForumViewerApiPath;
            zfApiPathTB_Leave(null, null);
        }

        private void zfEmrPathTB_Leave(object sender, EventArgs e) {
        }

        private void zfDefaultEmrPathBtn_Click(object sender, EventArgs e) {
            zfEmrPathTB.Text = ZeissForumSettings.defaultForumEmrPath;
            zfEmrPathTB_Leave(null, null);
        }

        #endregion

        #region Help Buttons

        private void zfHelpUseOneAccountBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("Use one account or an account for each employee to open Zeiss FORUM Viewer.", "Help");
        }

        private void zfHelpApiPathBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("Path to the FORUM Viewer API. This may be different from the default path.", "Help");
        }

        private void zfHelpEmrPathBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("Path to the EMR (Patient Message) folder on the machine where the FORUM server is installed. You will probably have to add file permissions (read/write) for this machine on the server machine.", "Help");
        }

        #endregion

        #endregion

        #region Patient Identification

        private void zfPatIdMinNumofDigitsCB_CheckedChanged(object sender, EventArgs e) {
            zfPatIdMinNumofDigitsNUD.Enabled = zfPatIdMinNumofDigitsCB.Checked;
        }

        private void zfHelpPatIdMinNumofDigitsBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("Example: If set to 6, a GarteLix patient with an Account ID of 1 would be created or opened with a Patient ID of 000001 in Zeiss FORUM.", "Help");
        }

        #endregion

        #region Save

        private void zfSaveBtn_Click(object sender, EventArgs e) {
            saveZeissForumSettings();
        }

        #endregion
        #endregion

        #endregion

        #region KNO2

        /// <summary>
        /// Reads two records: the connection settings wrapped in a settings element and the
        /// retrieval options wrapped in settingsMr. Controls are filled only from non-null values.
        /// The enable box is read from its own record only when the connection settings deserialize
        /// and report ready(); otherwise it keeps its state. Each call also attaches the save
        /// handler.
        /// </summary>
        void kno2_load() {
            bool valid = false;
            //grab db data
            string iniData = null;
            iniData = normeto.libs.NORMETOAdmin.Admin.getINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings);
            string intString = CNIcomponent.getStrFromXML(iniData, "settings");
            
            iniData = normeto.libs.NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_MessageRetrieval_Settings);
            string intMrString = CNIcomponent.getStrFromXML(iniData, "settingsMr");

            Kno2_Settings intSetting = null;
            if (!string.IsNullOrEmpty(intString)) {
                intSetting = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>(intString);
                if (intSetting != null) {                    
                    if (intSetting.BaseUri != null)      kno2_baseUri_tb.Text = intSetting.BaseUri;
					if (intSetting.ClientId != null)     kno2_clientId_tb.Text = intSetting.ClientId;
                    if (intSetting.ClientSecret != null) kno2_clientSecret_tb.Text = intSetting.ClientSecret;
                    if (intSetting.AppId != null)        kno2_appId_tb.Text = intSetting.AppId;
                }
            }

            Kno2_MessageRetrieval_Settings intMrSetting = null;
            if (!string.IsNullOrEmpty(intMrString)) {
                intMrSetting = NORMETOAdmin.XmlDeserializeFromString<Kno2_MessageRetrieval_Settings>(intMrString);
                if(intMrSetting != null) {
                    // Both radio buttons are set from the stored mode, so a mode that is neither
                    // value leaves both unchecked.
                    kno2_manual_radBtn.Checked = intMrSetting.MessageRetrievalModeProp.Equals(Kno2_MessageRetrieval_Settings.MessageRetrievalMode.Manual);
                    kno2_automatic_radBtn.Checked = intMrSetting.MessageRetrievalModeProp.Equals(Kno2_MessageRetrieval_Settings.MessageRetrievalMode.Automatic);
                    // The interval is applied only within the spinner's Minimum and Maximum,
                    // because a NumericUpDown throws when given a value outside them.
                    if(intMrSetting.AutomaticMessageRetrievalIntervalInMinutes >= kno2_interval_nud.Minimum && intMrSetting.AutomaticMessageRetrievalIntervalInMinutes <= kno2_interval_nud.Maximum)
						kno2_interval_nud.Value = intMrSetting.AutomaticMessageRetrievalIntervalInMinutes;
                }
            }

            valid = intSetting != null && intSetting.ready();
            if(valid) kno2_enable_cb.Checked = normeto.libs.CNIcomponent.getBoolFromXML(normeto.libs.NORMETOAdmin.Admin.getINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled), "enabled");

            kno2_save_btn.Click += new EventHandler(kno2_saveBtn_Click);
        }
        /// <summary>
        /// Fields are checked only while the integration is enabled, so a disabled one can be saved
        /// with empty fields. Every empty field is added as a fatal error; all of them are shown
        /// together and nothing is written.
        /// </summary>
        void kno2_Save() {
            StringBuilder sb = null;
            normeto.opti.utilities.NORMETOErrorTracker et = null;

            //verify settings
            if (kno2_enable_cb.Checked) {
                if (kno2_baseUri_tb.Text.Equals(string.Empty))       NORMETOErrorTracker.addStr(ref et, "Base URI is empty", true);
                if (kno2_clientId_tb.Text.Equals(string.Empty))      NORMETOErrorTracker.addStr(ref et, "Client ID is empty", true);
                if (kno2_clientSecret_tb.Text.Equals(string.Empty))  NORMETOErrorTracker.addStr(ref et, "Client Secret is empty", true);
                if (kno2_appId_tb.Text.Equals(string.Empty))         NORMETOErrorTracker.addStr(ref et, "App ID is empty", true);
            }

            if(NORMETOErrorTracker.containsFatalError(et)) {
                sb = new StringBuilder("The settings provided are invalid.").Append(Environment.NewLine).Append(Environment.NewLine);
                sb.Append(et.ErrorMsg);

                CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
                return;
            }

            Kno2_Settings intSettings = new Kno2_Settings();
            intSettings.BaseUri     = kno2_baseUri_tb.Text;
            intSettings.ClientId    = kno2_clientId_tb.Text;
            intSettings.ClientSecret = kno2_clientSecret_tb.Text;
            intSettings.AppId       = kno2_appId_tb.Text;
            
            Kno2_MessageRetrieval_Settings mrSetting = new Kno2_MessageRetrieval_Settings();
            mrSetting.MessageRetrievalModeProp = kno2_automatic_radBtn.Checked ? Kno2_MessageRetrieval_Settings.MessageRetrievalMode.Automatic : Kno2_MessageRetrieval_Settings.MessageRetrievalMode.Manual;
            mrSetting.AutomaticMessageRetrievalIntervalInMinutes = (int)kno2_interval_nud.Value;

            string intStr   = NORMETOAdmin.XmlSerializeToString(intSettings);
            string mrStr    = NORMETOAdmin.XmlSerializeToString(mrSetting);
            
            //enable flag
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled, CNIcomponent.updateXML(null, "enabled", kno2_enable_cb.Checked));
            //serialize connection settings
            string strToSave = null;
            strToSave = CNIcomponent.updateXML(strToSave, "settings", intStr);
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings, strToSave);
            //serialize message retrieval settings
            strToSave = CNIcomponent.updateXML(strToSave, "settingsMr", mrStr);
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_MessageRetrieval_Settings, strToSave);

            MainPage mp = null;
            // After saving, the data handler is initialised again. It gets the main page's UI
            // update callback when the main page control is a MainPage, and null otherwise.
            if (NORMETOAdmin.mainPageCntrl != null && NORMETOAdmin.mainPageCntrl is MainPage) mp = (MainPage)NORMETOAdmin.mainPageCntrl;
            if (mp != null) normeto.libs.Kno2.Kno2_DataHandler_ValvaRel.MainDataHandler.init(mp.kno2Integration_updateUi);
            else normeto.libs.Kno2.Kno2_DataHandler_ValvaRel.MainDataHandler.init(null);
        }
        void kno2_saveBtn_Click(object sender, EventArgs e) {
            kno2_Save();
        }
        #endregion

        #region Ellkay Progenity
        private void ellkayProgenityEnableCB_CheckedChanged(object sender, EventArgs e) {
        }

        private void ellkayProgenitySaveBtn_Click(object sender, EventArgs e) {
        }
        #endregion

        #region ECL

        /// <summary>
        /// Follows the kno2_load pattern for one record: the IP boxes and port spinners are filled
        /// from non-null values, and the enable flag is read only when the settings report ready().
        /// </summary>
        void eclLoad() {
            //grab db data
            string iniData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationData);
            bool valid = false;

            string intString = CNIcomponent.getStrFromXML(iniData, "settings");

            EyecareLeadersSystem.Settings intSetting = null;
            if (!string.IsNullOrEmpty(intString)) {
                intSetting = NORMETOAdmin.XmlDeserializeFromString<EyecareLeadersSystem.Settings>(intString);
                if (intSetting != null) {
                    if (intSetting.RemoteListenerIp != null) eclImw_remoteListenerIp_Tb.Text = intSetting.RemoteListenerIp;
                    if (intSetting.RemoteListenerPort.HasValue) eclImw_remoteListenerPort_Nud.Value = intSetting.RemoteListenerPort.Value;

                    if (intSetting.LocalListenerIp != null) eclImw_localListenerIp_Tb.Text = intSetting.LocalListenerIp;
                    if (intSetting.LocalListenerPort.HasValue) eclImw_localListenerPort_Nud.Value = intSetting.LocalListenerPort.Value;

                }
            }


            valid = intSetting != null && intSetting.ready();
            if (valid) eclEnableCb.Checked = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");

            eclSaveBtn.Click += new EventHandler(eclSaveBtn_Click);
        }
        /// <summary>
        /// When enabled, only the two IP addresses are required; the ports always come from the
        /// spinners.
        /// </summary>
        void eclSave() {
            StringBuilder sb = null;
            normeto.opti.utilities.NORMETOErrorTracker et = null;

            //verify settings
            if (eclEnableCb.Checked) {
                if (eclImw_remoteListenerIp_Tb.Text.Equals(string.Empty)) NORMETOErrorTracker.addStr(ref et, "MI7 Remote IP Address is empty", true);
                if (eclImw_localListenerIp_Tb.Text.Equals(string.Empty)) NORMETOErrorTracker.addStr(ref et, "Local IP Address is empty", true);
            }

            if (NORMETOErrorTracker.containsFatalError(et)) {
                sb = new StringBuilder("The settings provided are invalid.").Append(Environment.NewLine).Append(Environment.NewLine);
                sb.Append(et.ErrorMsg);

                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
                return;
            }

            EyecareLeadersSystem.Settings intSettings = new EyecareLeadersSystem.Settings();
            intSettings.RemoteListenerIp = eclImw_remoteListenerIp_Tb.Text;
            intSettings.RemoteListenerPort = (int)eclImw_remoteListenerPort_Nud.Value;
            intSettings.LocalListenerIp = eclImw_localListenerIp_Tb.Text;
            intSettings.LocalListenerPort = (int)eclImw_localListenerPort_Nud.Value;
            
            string intStr = NORMETOAdmin.XmlSerializeToString(intSettings);

            //enable flag
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationEnabled, CNIcomponent.updateXML(null, "enabled", eclEnableCb.Checked));
            //serialize connection settings
            string strToSave = null;
            strToSave = CNIcomponent.updateXML(strToSave, "settings", intStr);
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationData, strToSave);

            // While the integration is enabled, every save also runs the admin table-alteration
            // routines for patients, appts, insurance and hl7_record, after the settings have been
            // written.
            if (eclEnableCb.Checked) {
                #region patients
                NORMETOAdmin.Admin.alterTables_patients(true, false);
                #endregion
                #region appts
                NORMETOAdmin.Admin.alterTables_appts("appts", true, false);
                #endregion
                #region insurance
                NORMETOAdmin.Admin.alterTables_insurance(true, false);
                #endregion
                #region hl7_record
                NORMETOAdmin.Admin.alterTables_hl7_record(true);
                #endregion
            }
        }
        void eclSaveBtn_Click(object sender, EventArgs e) {
            eclSave();
        }
        #endregion
    }
}
