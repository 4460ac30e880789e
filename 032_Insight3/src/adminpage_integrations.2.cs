/*
 * Backs the integrations admin page for three outside systems: Zeiss FORUM, Kno2 and
 * Ellkay/Progenity. For Zeiss FORUM, displayZeissForumSettings reads the ini enabled flag, the
 * shared settings row and the per-employee user rows, and wraps each employee in a
 * ZeissForumUserWrapper. It keeps cloned copies of the loaded data so that saveZeissForumSettings
 * inserts or updates only what changed. The text box and checkbox handlers edit whichever wrapper
 * is selected, either an employee from the combo box or a shared settings wrapper in one-account
 * mode, and enabling is kept only after zfVerifySettings marks the settings verified. The Kno2 and
 * Ellkay sections load XML fragments from ini data into controls, validate on save, write the
 * fragments back and then reinitialize their data handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZenviBex;
using normeto.libs;
using Crystal;
using System.Drawing;
using normeto.opti.utilities;
using VelteRix;

namespace Insight3 {
    public partial class adminPage_integrations : Callaren.AdminUserControl {


        #region Zeiss Forum Stuff

        // stores the actual zeiss forum settings
        public ZeissForumSettings forumSettings;
        // stores a clone of the original forumSettings. Needed for comparison to see if forum settings need updated
        public ZeissForumSettings forumSettingsOld;
        // stores only the forum users from the db
        public List<ZeissForumUser> forumUserList;
        // stores a clone of the original forumUserList.  Needed for comparison to see if the users list needs updated.
        public List<ZeissForumUser> forumUserOldList;
        // this is the run-time list of all the Zeiss Forum users
        public List<ZeissForumUserWrapper> forumUserWrapList;
        // contains the currently showing ZeissForumUserWrapper
        public ZeissForumUserWrapper selForumUserWrap;
        // this will keep track of the settings (shared) forum user wrapper if it exists
        public ZeissForumUserWrapper settingsForumUserWrap;
        // is this integration enabled?  This is a duplicate check since forumSettings is a part of the user settings, not the global app settings
        public bool zfEnabled;

        // used to determine if saving is needed for the API path
        public string zfOldApiPath;
        // used to determine if saving is needed for the EMR path
        public string zfOldEmrPath;

        /// <summary>
        /// Loads the enabled flag from the ini data, the shared settings and the per-employee forum
        /// users, and builds one wrapper per RALNEDOR employee. Old copies are kept for change
        /// detection.
        /// </summary>
        public void displayZeissForumSettings() {

            // first load the base zeiss forum data to see if enabled or not
            string data = admin.getINIData( NORMETOAdmin.INI_FID_Types.ZEISS_FORUM_INTEGRATION );
            // Missing or empty ini data leaves the integration disabled and does not touch the
            // checkbox.
            if ( string.IsNullOrEmpty( data ) ) zfEnabled = false;
            else {
                ZeissForumData zfd = NORMETOAdmin.XmlDeserializeFromString<ZeissForumData>( data );
                zfEnabled = zfd.enabled;

                // The handler is unhooked so that setting Checked from stored data does not run
                // zfEnableCB_CheckedChanged, which would verify the settings and could show
                // message boxes during loading.
                zfEnableCB.CheckedChanged -= zfEnableCB_CheckedChanged;
                zfEnableCB.Checked = zfd.enabled;
                zfEnableCB.CheckedChanged += zfEnableCB_CheckedChanged;
            }

            // load the settings from the db
            List<ZeissForumSettings> zfsl;
            // Only the first returned row is used as the shared settings. With no rows,
            // forumSettingsOld stays null, and saveZeissForumSettings reads that as a new row to
            // insert.
            admin.forumSettingsSelect( null, true, out zfsl );
            bool haveSettings = true;
            if ( zfsl == null ) haveSettings = false;
            else if ( zfsl.Count < 1 ) haveSettings = false;
            if ( haveSettings ) {
                this.forumSettings = zfsl[ 0 ];
                // A deep clone is kept so that Equals in saveZeissForumSettings can tell whether
                // the edited settings differ from what was loaded.
                this.forumSettingsOld = BasicUtilities.clone<ZeissForumSettings>( this.forumSettings, true, true );
            }
            // A blank settings object stands in when nothing was loaded, so later code can read
            // forumSettings without null checks.
            if ( this.forumSettings == null ) this.forumSettings = new ZeissForumSettings();
            
            // load the user settings from the db
            List<ZeissForumUser> zfuList = null;
            // The list is filled through the ref argument. When it comes back null or empty, both
            // forumUserList and forumUserOldList keep whatever they held before.
            admin.forumUserSelect( null, null, null, null, true, ref zfuList );
            bool haveUsers = true;
            if ( !ValneVo.NotNullOrEmpty<ZeissForumUser>( zfuList ) ) haveUsers = false;
            
            if ( haveUsers ) {
                this.forumUserList = zfuList;
                this.forumUserOldList = BasicUtilities.cloneList<ZeissForumUser>( this.forumUserList, true );
            }

            // only display the user settings if there are valid RALNEDOR employees
            if ( CNIArray.NotNullOrEmpty<Employee>( this.employees ) ) {
                if ( haveUsers ) {
                    // Both lists are sorted with the same empid comparer that the lookups in the
                    // loop below pass to SearchList_GetFirstMatching.
                    ValneVo.Sort<ZeissForumUser>( ref this.forumUserList, ZeissForumUser.CompareEmpid() );
                    ValneVo.Sort<ZeissForumUser>( ref this.forumUserOldList, ZeissForumUser.CompareEmpid() );
                }
                this.forumUserWrapList = new List<ZeissForumUserWrapper>();
                foreach ( Employee emp in this.employees ) {
                    ZeissForumUserWrapper zfuw = new ZeissForumUserWrapper( emp );

                    // The wrapper for the logged-in employee becomes the initial selection.
                    if ( emp.empid.Equals( admin.getCurrentEmpid() ) ) this.selForumUserWrap = zfuw;

                    if ( haveUsers ) {
                        ZeissForumUser zfu = ValneVo.SearchList_GetFirstMatching<ZeissForumUser>( new ZeissForumUser( emp.empid ), this.forumUserList, ZeissForumUser.CompareEmpid(), false ) as ZeissForumUser;
                        if ( zfu != null ) zfuw.forumUser = zfu;
                        else zfuw.forumUser = new ZeissForumUser();

                        // forumUserOld stays null when this employee had no stored row, and the
                        // save loop treats that as a new user.
                        ZeissForumUser zfuOld = ValneVo.SearchList_GetFirstMatching<ZeissForumUser>( new ZeissForumUser( emp.empid ), this.forumUserOldList, ZeissForumUser.CompareEmpid(), false ) as ZeissForumUser;
                        if ( zfuOld != null ) zfuw.forumUserOld = zfuOld;
                    }
                    if ( zfuw.forumUser == null ) zfuw.forumUser = new ZeissForumUser( emp.empid );

                    this.forumUserWrapList.Add( zfuw);
                }
                this.zfEmpCmbBx.Items.AddRange( this.forumUserWrapList.ToArray() );
                // If the current employee is not among the wrappers, the first wrapper is selected
                // instead.
                if ( this.selForumUserWrap == null ) if ( ValneVo.NotNullOrEmpty<ZeissForumUserWrapper>( this.forumUserWrapList ) ) this.selForumUserWrap = this.forumUserWrapList[ 0 ];
                
                // The selection handler is unhooked while the selection is set in code. It is then
                // called directly once so the username and password boxes show the selected user.
                this.zfEmpCmbBx.SelectedIndexChanged -= zfEmpCmbBx_SelectedIndexChanged;

                if ( this.selForumUserWrap != null ) {
                    this.zfEmpCmbBx.SelectedItem = this.selForumUserWrap;
                    this.zfEmpCmbBx_SelectedIndexChanged( null, null );
                }
                else {
                    if ( this.zfEmpCmbBx.Items.Count > 0 ) this.zfEmpCmbBx.SelectedIndex = 0;
                }
                
                this.zfEmpCmbBx.SelectedIndexChanged += zfEmpCmbBx_SelectedIndexChanged;
            }

            // The stored useOneAccount value is passed as the sender. The handler treats a bool
            // sender as a value coming from the settings and sets the checkbox to its inverse. For
            // example, useOneAccount true leaves the checkbox unchecked, hides the combo box and
            // selects the shared wrapper.
            zfUseMultipleAcctsCB_CheckedChanged( this.forumSettings.useOneAccount, null );
            // After the call above, selForumUserWrap may be the shared settings wrapper rather
            // than an employee wrapper.
            if(this.selForumUserWrap != null) this.zfPopulateUIForUser();
            this.zfPopulateUIForSettings();
        }

        public void zfPopulateUIForSettings() {
            // The label shows the verified flag as it was stored, until zfVerifySettings runs
            // again.
            setVerificationStatus();


            // The ini paths are kept in zfOldApiPath and zfOldEmrPath. An empty stored value
            // leaves the text box as it already is.
            zfOldApiPath = NORMETOAdmin.getIniValue( "ZFApiPath" );
            if ( !string.IsNullOrEmpty( zfOldApiPath ) ) zfApiPathTB.Text = zfOldApiPath;

            zfOldEmrPath = NORMETOAdmin.getIniValue( "ZFEmrPath" );
            if ( !string.IsNullOrEmpty( zfOldEmrPath ) ) zfEmrPathTB.Text = zfOldEmrPath;

            zfPatIdMinNumofDigitsCB.Checked = forumSettings.patIdHasMinimumNumberOfDigits;
            // Only values from 6 to 10 are copied into the NumericUpDown. A stored 4, for example,
            // leaves the control at its current value.
            if ( forumSettings.patIdMinimumNumberOfDigits >= 6 && forumSettings.patIdMinimumNumberOfDigits <= 10 ) zfPatIdMinNumofDigitsNUD.Value = forumSettings.patIdMinimumNumberOfDigits;

        }
        /// <summary>
        /// Requires selForumUserWrap and its forumUser to be non-null. Null or empty fields clear
        /// the boxes so the previous user's credentials do not stay visible.
        /// </summary>
        public void zfPopulateUIForUser() {
            if ( !string.IsNullOrEmpty( this.selForumUserWrap.forumUser.Username ) ) this.zfUsernameTB.Text = this.selForumUserWrap.forumUser.Username;
            else this.zfUsernameTB.Text = string.Empty;
            
            if ( !string.IsNullOrEmpty( this.selForumUserWrap.forumUser.Password ) ) this.zfPasswordTB.Text = this.selForumUserWrap.forumUser.Password;
            else this.zfPasswordTB.Text = string.Empty;
        }

        /// <summary>
        /// The save runs in this order: the ini enabled flag, the text boxes into the selected
        /// wrapper, the ini paths, the shared settings row, and then each employee's user row.
        /// </summary>
        public void saveZeissForumSettings() {
            //// save forum settings
            // data that gets saved to ini file
            if ( this.zfEnabled != this.zfEnableCB.Checked ) {
                ZeissForumData zfd = new ZeissForumData( this.zfEnableCB.Checked );
                string iniData = NORMETOAdmin.XmlSerializeToString( zfd );
                admin.writeINIData( NORMETOAdmin.INI_FID_Types.ZEISS_FORUM_INTEGRATION, iniData );
            }

            // Text typed into the boxes is copied into the selected wrapper, whether that is an
            // employee wrapper or the shared one.
            if ( this.selForumUserWrap != null ) {
                this.selForumUserWrap.forumUser.Username = this.zfUsernameTB.Text;
                this.selForumUserWrap.forumUser.Password = this.zfPasswordTB.Text;
            }

            bool haveUsers = true;
            if ( this.forumUserWrapList == null ) haveUsers = false;
            else if ( this.forumUserWrapList.Count < 1 ) haveUsers = false;
            // Both paths are written on every save, whatever was loaded into zfOldApiPath and
            // zfOldEmrPath.
            NORMETOAdmin.setIniValue( "ZFApiPath", this.zfApiPathTB.Text, true );
            NORMETOAdmin.setIniValue( "ZFEmrPath", this.zfEmrPathTB.Text, true );

            bool forumSettingsModified = false;
            bool forumSettingsIsNew = false;

            this.forumSettings.patIdHasMinimumNumberOfDigits = this.zfPatIdMinNumofDigitsCB.Checked;
            this.forumSettings.patIdMinimumNumberOfDigits = (int)this.zfPatIdMinNumofDigitsNUD.Value;
            
            // With no loaded copy there is no row in the database, so the settings are marked as
            // both modified and new.
            if ( this.forumSettingsOld != null ) {
                if ( !forumSettings.Equals( forumSettingsOld ) ) forumSettingsModified = true;
            }
            else {
                forumSettingsModified = true;
                forumSettingsIsNew = true;
            }

            // check to see if we need to save the settings ( shared ) user data
            if ( this.settingsForumUserWrap != null ) {
                if ( this.settingsForumUserWrap.forumUserOld != null ) {
                    if ( !this.settingsForumUserWrap.forumUser.Equals( this.settingsForumUserWrap.forumUserOld ) ) {
                        this.forumSettings.zfUser = this.settingsForumUserWrap.forumUser;
                        forumSettingsModified = true;
                    }
                }
                else if ( (
                    !string.IsNullOrEmpty(this.settingsForumUserWrap.forumUser.Username)
                    || !string.IsNullOrEmpty(this.settingsForumUserWrap.forumUser.Password) ) ) {
                    this.forumSettings.zfUser = this.settingsForumUserWrap.forumUser;
                    forumSettingsModified = true;
                }
                // The shared user is enabled only when both username and password are non-empty.
                // This runs after the Equals comparison above.
                this.settingsForumUserWrap.forumUser.enabled = ( !string.IsNullOrEmpty( this.settingsForumUserWrap.forumUser.Username ) && !string.IsNullOrEmpty( this.settingsForumUserWrap.forumUser.Password ) );
            }

            if ( forumSettingsModified) {
                bool ret = false;
                // The choice between insert and update depends only on whether a settings row was
                // loaded.
                if ( forumSettingsIsNew ) ret = admin.forumSettingsInsert( this.forumSettings );
                else ret = admin.forumSettingsUpdate( this.forumSettings );
            }

            //// save forum users

            if ( haveUsers ) {
                // Each wrapper is compared with its own old copy, so only changed or newly filled
                // users reach the database.
                foreach ( ZeissForumUserWrapper zfuw in this.forumUserWrapList ) {
                    // take a shortcut if no ralnedor employee.
                    if ( zfuw.forumUser.ralnedor_empid == null ) continue;

                    // sanity checks to make sure no null or empty strings are inserted as null.
                    if ( zfuw.forumUser.Username == null ) zfuw.forumUser.Username = String.Empty;
                    // Nulls are turned into empty strings before the Equals comparison and the
                    // write.
                    if ( zfuw.forumUser.Password == null ) zfuw.forumUser.Password = String.Empty;

                    // determine if user is enabled again, just in case
                    zfuw.forumUser.enabled = !string.IsNullOrEmpty( zfuw.forumUser.Username ) && !string.IsNullOrEmpty( zfuw.forumUser.Password );
                    
                    bool forumUserModified = false;
                    bool forumUserIsNew = false;
                    
                    if ( zfuw.forumUserOld != null ) {
                        // An existing row is updated on any difference, including cleared
                        // credentials, which also turn enabled to false.
                        if ( !zfuw.forumUser.Equals( zfuw.forumUserOld ) ) forumUserModified = true;
                    }
                    else { // the user didn't exist in the database before
                        // A user with no stored row is inserted only when enabled, that is, with
                        // both fields filled. An employee left blank therefore writes nothing.
                        forumUserModified = zfuw.forumUser.enabled;
                        forumUserIsNew = true;
                    }

                    if ( forumUserModified ) {
                        if ( forumUserIsNew ) admin.forumUserInsert( zfuw.forumUser );
                        else admin.forumUserUpdate( zfuw.forumUser );
                    }
                }
            }
            
        }

        /// <summary>
        /// Errors block verification, while warnings about empty paths are only reported. The
        /// result goes into forumSettings.verified, which zfEnableCB_CheckedChanged then reads.
        /// </summary>
        private void zfVerifySettings() {
            bool error = false;
            StringBuilder errMsg = new StringBuilder();
            bool warning = false;
            StringBuilder warnMsg = new StringBuilder();
            // if multiple accounts, at least one account needs entered.  If only one account, that one account needs entered.
            if ( !this.forumSettings.useOneAccount ) {
                // In multiple-account mode at least one employee needs credentials.
                if ( !ValneVo.NotNullOrEmpty<ZeissForumUserWrapper>( this.forumUserWrapList ) ) {
                    if ( error ) errMsg.Append( Environment.NewLine );
                    errMsg.Append( "No Zeiss FORUM users have been entered." );
                    error = true;
                }
                else {
                    bool userFound = false;
                    foreach ( var fu in this.forumUserWrapList ) {
                        // A wrapper counts only if it has an employee, a user, and both username
                        // and password.
                        if ( fu.ralnedorEmp == null || fu.forumUser == null ) continue;
                        if ( String.IsNullOrEmpty( fu.forumUser.Username ) || String.IsNullOrEmpty( fu.forumUser.Password ) ) continue;
                        userFound = true;
                        break;
                    }
                    if ( !userFound ) {
                        if ( error ) errMsg.Append( Environment.NewLine );
                        errMsg.Append( "No RALNEDOR employees have an entered Zeiss FORUM username and password." );
                        error = true;
                    }
                }
            }
            else {
                // In one-account mode only the selected wrapper is checked. After
                // zfUseMultipleAcctsCB_CheckedChanged this is the shared settings wrapper, and the
                // code needs selForumUserWrap to be non-null here.
                ZeissForumUser zfu = this.selForumUserWrap.forumUser;
                if ( String.IsNullOrEmpty( zfu.Username ) || String.IsNullOrEmpty( zfu.Password ) ) {
                    if ( error ) errMsg.Append( Environment.NewLine );
                    errMsg.Append( "No Zeiss FORUM username and password has been entered." );
                    error = true;
                }
            }

            if ( String.IsNullOrEmpty( zfApiPathTB.Text ) ) {
                if ( warning ) warnMsg.Append( Environment.NewLine );
                warnMsg.Append( "FORUM Viewer API Path is empty." );
                warning = true;
            }

            if ( String.IsNullOrEmpty( zfEmrPathTB.Text ) ) {
                if ( warning ) warnMsg.Append( Environment.NewLine );
                warnMsg.Append( "FORUM EMR Path is empty." );
                warning = true;
            }

            // Verification depends on errors alone. Empty paths still leave the settings verified.
            this.forumSettings.verified = !error;
            setVerificationStatus();

            // When there are both errors and warnings, the warnings are appended to the error text
            // so one box shows both. Warnings alone get their own box.
            if ( warning && warnMsg.Length > 0 ) errMsg.Append( "\n\nWarning:\n" ).Append( warnMsg.ToString() );
            if ( error ) MessageBox.Show( errMsg.ToString(), "Error" );
            else if ( warning ) MessageBox.Show( warnMsg.ToString(), "Warning" );

        }

        // feedback function for user
        public void setVerificationStatus() {
            // Green "Verified" or red "Not Verified", taken from forumSettings.verified.
            if ( this.forumSettings.verified ) {
                this.zfVerifiedLbl.ForeColor = Color.DarkGreen;
                this.zfVerifiedLbl.Text = "Verified";
            }
            else {
                this.zfVerifiedLbl.ForeColor = Color.Red;
                this.zfVerifiedLbl.Text = "Not Verified";
            }
        }

        /// <summary>
        /// Does nothing when no user is selected or the selected wrapper has no user.
        /// </summary>
        public void setUserMainAccount( bool enabled ) {
            bool haveUser = true;
            if ( this.selForumUserWrap == null ) haveUser = false;
            else if ( this.selForumUserWrap.forumUser == null ) haveUser = false;
            if ( !haveUser ) return;

            this.selForumUserWrap.forumUser.isMainAccount = enabled;
        }


        #region UI events

        /// <summary>
        /// The selection is cleared first, so a null or foreign item leaves nothing selected and
        /// the text boxes unchanged.
        /// </summary>
        private void zfEmpCmbBx_SelectedIndexChanged( object sender, EventArgs e ) {
            this.selForumUserWrap = null;
            if ( zfEmpCmbBx.SelectedItem == null ) return;
            if ( !( zfEmpCmbBx.SelectedItem is ZeissForumUserWrapper ) ) return;
            
            this.selForumUserWrap = (ZeissForumUserWrapper)zfEmpCmbBx.SelectedItem;
            this.zfPopulateUIForUser();
        }

        /// <summary>
        /// Checking the box runs verification, and the box stays checked only if the settings end
        /// up verified. Unchecking needs no check. The handler is unhooked so that resetting
        /// Checked here does not run it again.
        /// </summary>
        private void zfEnableCB_CheckedChanged( object sender, EventArgs e ) {
            zfEnableCB.CheckedChanged -= zfEnableCB_CheckedChanged;
            bool uncheckCB = false;
            bool forumSettingsLoaded = true;
            if ( this.forumSettings == null ) forumSettingsLoaded = false;
            if ( zfEnableCB.Checked ) {
                zfVerifySettings();
                if ( forumSettingsLoaded ) {
                    if ( !this.forumSettings.verified ) uncheckCB = true;
                    zfEnableCB.Checked = !uncheckCB;
                }
                else zfEnableCB.Checked = false;
            }
            zfEnableCB.CheckedChanged += zfEnableCB_CheckedChanged;
        }

        /// <summary>
        /// Called in two ways. With a bool sender, from displayZeissForumSettings, it sets the
        /// checkbox to the inverse of that value. With a real UI event, it writes the checkbox back
        /// into forumSettings.useOneAccount. Checked means one account for each employee.
        /// </summary>
        private void zfUseMultipleAcctsCB_CheckedChanged( object sender, EventArgs e ) {
            zfUseMultipleAcctsCB.CheckedChanged -= zfUseMultipleAcctsCB_CheckedChanged;
            bool senderBool = false;
            if ( sender != null ) if ( sender is bool ) senderBool = true;

            bool chbxChecked;

            if ( senderBool ) {
                chbxChecked = !(bool)sender;
                this.zfUseMultipleAcctsCB.Checked = chbxChecked;
            }
            else {
                chbxChecked = this.zfUseMultipleAcctsCB.Checked;
                this.forumSettings.useOneAccount = !chbxChecked;

            }
            // if checked means one account for all users, so no combo box needed
            this.zfEmpLbl.Visible = this.zfEmpCmbBx.Visible = chbxChecked;

            // When the combo box is hidden, the fields move up into its space. For example,
            // unchecked puts the username box at y 48 instead of 76.
            this.zfUserLbl.Location = new Point( this.zfUserLbl.Location.X, ( chbxChecked ) ? 79 : 51 );
            this.zfUsernameTB.Location = new Point( this.zfUsernameTB.Location.X, ( chbxChecked ) ? 76 : 48 );
            this.zfPassLbl.Location = new Point( this.zfPassLbl.Location.X, ( chbxChecked ) ? 105 : 79 );
            this.zfPasswordTB.Location = new Point( this.zfPasswordTB.Location.X, ( chbxChecked ) ? 102 : 76 );

            // if one account for all users, then need to set a default settings account+user wrapper
            if ( !chbxChecked ) {
                // An existing shared wrapper is reselected. A new one is built from
                // forumSettings.zfUser, with a clone as its old copy so saveZeissForumSettings can
                // detect edits, and is kept in settingsForumUserWrap.
                if ( this.settingsForumUserWrap != null ) this.selForumUserWrap = this.settingsForumUserWrap;
                else {
                    ZeissForumUserWrapper zfuw = new ZeissForumUserWrapper();
                    if ( this.forumSettings.zfUser != null ) {
                        zfuw.forumUser = this.forumSettings.zfUser;
                        zfuw.forumUserOld = BasicUtilities.clone<ZeissForumUser>( this.forumSettings.zfUser, true, true );
                    }
                    else zfuw.forumUser = new ZeissForumUser();

                    this.selForumUserWrap = zfuw;
                    this.settingsForumUserWrap = zfuw;
                    zfPopulateUIForUser();
                }
                
            }
            else this.zfEmpCmbBx_SelectedIndexChanged( null, null );

            // The handler is hooked again only after all changes to the checkbox made by this
            // method are done.
            zfUseMultipleAcctsCB.CheckedChanged += zfUseMultipleAcctsCB_CheckedChanged;
        }

        /// <summary>
        /// Pushes the typed username into the selected user when it differs. With no selection, the
        /// box is cleared.
        /// </summary>
        private void zfUsernameTB_Leave( object sender, EventArgs e ) {
            if ( this.selForumUserWrap == null ) {
                this.zfUsernameTB.Text = string.Empty;
                return;
            }
            
            if ( !string.Equals( this.selForumUserWrap.forumUser.Username, this.zfUsernameTB.Text ) ) this.selForumUserWrap.forumUser.Username = this.zfUsernameTB.Text;
        }
        /// <summary>
        /// Same as the username handler, for the password.
        /// </summary>
        private void zfPasswordTB_Leave( object sender, EventArgs e ) {
            if ( this.selForumUserWrap == null ) {
                this.zfPasswordTB.Text = string.Empty;
                return;
            }

            if ( !string.Equals( this.selForumUserWrap.forumUser.Password, this.zfPasswordTB.Text ) ) this.selForumUserWrap.forumUser.Password = this.zfPasswordTB.Text;
        }

        private void zfApiPathTB_Leave( object sender, EventArgs e ) {}
        /// <summary>
        /// The default path is only put into the text box. It reaches the ini file on the next
        /// save.
        /// </summary>
        private void zfDefaultApiPathBtn_Click( object sender, EventArgs e ) {
            this.zfApiPathTB.Text = ZeissForumSettings.defaultForumViewerApiPath;
            zfApiPathTB_Leave( null, null );
        }


        private void zfEmrPathTB_Leave(object sender, EventArgs e) {}
        /// <summary>
        /// The default EMR path is written to the ini file only by the next save.
        /// </summary>
        private void zfDefaultEmrPathBtn_Click( object sender, EventArgs e ) {
            this.zfEmrPathTB.Text = ZeissForumSettings.defaultForumEmrPath;
            zfEmrPathTB_Leave( null, null );
        }

        private void zfHelpUseOneAccountBtn_Click( object sender, EventArgs e ) {
            MessageBox.Show( "Use one account or an account for each employee to open Zeiss FORUM Viewer.", "Help" );
        }

        private void zfHelpApiPathBtn_Click( object sender, EventArgs e ) {
            MessageBox.Show( "Path to the FORUM Viewer API. This may be different from the default path.", "Help" );
        }

        private void zfHelpEmrPathBtn_Click( object sender, EventArgs e ) {
            MessageBox.Show( "Path to the EMR (Patient Message) folder on the machine where the FORUM server is installed. You will probably have to add file permissions (read/write) for this machine on the server machine.", "Help" );
        }

        /// <summary>
        /// The digit count can be edited only while the minimum-digits option is checked.
        /// </summary>
        private void zfPatIdMinNumofDigitsCB_CheckedChanged( object sender, EventArgs e ) {
            this.zfPatIdMinNumofDigitsNUD.Enabled = this.zfPatIdMinNumofDigitsCB.Checked;
        }

        private void zfHelpPatIdMinNumofDigitsBtn_Click( object sender, EventArgs e ) {
            MessageBox.Show(
                "Example: If set to 6, a GarteLix patient with an Account ID of 1 would be created or opened with a Patient ID of 000001 in Zeiss FORUM." ,
                "Help"
            );
        }
        
        /// <summary>
        /// Settings and users are written only from this button.
        /// </summary>
        private void zfSaveBtn_Click( object sender, EventArgs e ) {
            this.saveZeissForumSettings();
        }

        #endregion

        #endregion

        #region Kno2 Integration

        /// <summary>
        /// Reads the "settings" element from the KNO2_INTEGRATION entry and the "settingsMr"
        /// element from the message-retrieval entry. A missing element leaves its controls
        /// unchanged. The save button's Click is wired here, so running this more than once would
        /// attach kno2_saveBtn_Click again and save once per attachment.
        /// </summary>
        private void kno2_load()
        {
            bool kno2_ready = false;
            string iniData = null;

            iniData = NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.KNO2_INTEGRATION );
            string kno2_str = CNIcomponent.getStrFromXML( iniData, "settings" );

            iniData = NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.KNO2_INTEGRATION_MESSAGE_RETRIEVAL );
            string kno2_mr_str = CNIcomponent.getStrFromXML( iniData, "settingsMr" );

            Kno2_Settings kno2_set = null;
            if ( !string.IsNullOrEmpty( kno2_str ) )
            {
                kno2_set = NORMETOAdmin.XmlDeserializeFromString<Kno2_Settings>( kno2_str );
                if ( kno2_set != null )
                {
                    if ( kno2_set.BaseUri != null ) kno2_baseUri_tb.Text = kno2_set.BaseUri;
                    if ( kno2_set.ClientId != null ) kno2_clientId_tb.Text = kno2_set.ClientId;
                    if ( kno2_set.ClientSecret != null ) kno2_clientSecret_tb.Text = kno2_set.ClientSecret;
                    if ( kno2_set.AppId != null) kno2_appId_tb.Text = kno2_set.AppId;
                }
            }

            Kno2_MessageRetrieval_Settings kno2_mr_set = null;
            if ( !string.IsNullOrEmpty( kno2_mr_str ) )
            {
                kno2_mr_set = NORMETOAdmin.XmlDeserializeFromString<Kno2_MessageRetrieval_Settings>( kno2_mr_str );
                if ( kno2_mr_set != null )
                {
                    // Each radio button is checked only if the stored mode matches it.
                    this.kno2_manual_radBtn.Checked = kno2_mr_set.MessageRetrievalModeProp.Equals( Kno2_MessageRetrieval_Settings.MessageRetrievalMode.MANUAL );
                    this.kno2_automatic_radBtn.Checked = kno2_mr_set.MessageRetrievalModeProp.Equals( Kno2_MessageRetrieval_Settings.MessageRetrievalMode.AUTOMATIC );

                    // An interval outside the NumericUpDown's Minimum to Maximum range is ignored
                    // and the current value stays.
                    if ( ( kno2_mr_set.AutomaticMessageRetrievalIntervalInMinutes >= (int)this.kno2_interval_nud.Minimum )
                        && ( kno2_mr_set.AutomaticMessageRetrievalIntervalInMinutes <= (int)this.kno2_interval_nud.Maximum ) )
                    {
                        this.kno2_interval_nud.Value = kno2_mr_set.AutomaticMessageRetrievalIntervalInMinutes;
                    }
                }
            }

            // The enable checkbox is read from ini only when the settings parsed and ready()
            // returns true. Otherwise the checkbox is left as it is.
            kno2_ready = ( kno2_set != null && kno2_set.ready() );
            if ( kno2_ready ) kno2_enable_cb.Checked = CNIcomponent.getBoolFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.KNO2_ENABLED ), "enabled" );

            kno2_save_btn.Click += kno2_saveBtn_Click;
        }

        /// <summary>
        /// The four fields are required only when the integration is enabled. Disabled settings are
        /// saved as they are, blanks included.
        /// </summary>
        private void kno2_Save()
        {
            StringBuilder errorMsg = null;
            NORMETOErrorTracker callback = null;

            if ( this.kno2_enable_cb.Checked )
            {
                if ( this.kno2_baseUri_tb.Text.Equals( string.Empty ) ) NORMETOErrorTracker.addStr( ref callback, "Base URI is empty", true );
                if ( this.kno2_clientId_tb.Text.Equals( string.Empty ) ) NORMETOErrorTracker.addStr( ref callback, "Client ID is empty", true );
                if ( this.kno2_clientSecret_tb.Text.Equals( string.Empty ) ) NORMETOErrorTracker.addStr( ref callback, "Client Secret is empty", true );
                if ( this.kno2_appId_tb.Text.Equals( string.Empty ) ) NORMETOErrorTracker.addStr( ref callback, "App ID is empty", true );
            }
            // Any fatal entry stops the save and shows all collected messages together.
            if ( NORMETOErrorTracker.containsFatalError( callback ) )
            {
                errorMsg = new StringBuilder( "The settings provided are invalid." ).Append( Environment.NewLine ).Append( Environment.NewLine );
                errorMsg.Append( callback.ErrorMsg );
                CustomMessageBox.ShowBox( "Warning", errorMsg.ToString(), true );
            }
            else
            {
                Kno2_Settings kno2Settings = new Kno2_Settings();
                kno2Settings.BaseUri = this.kno2_baseUri_tb.Text;
                kno2Settings.ClientId = this.kno2_clientId_tb.Text;
                kno2Settings.ClientSecret = this.kno2_clientSecret_tb.Text;
                kno2Settings.AppId = this.kno2_appId_tb.Text;

                Kno2_MessageRetrieval_Settings kno2MessageRetrievalSettings = new Kno2_MessageRetrieval_Settings();
                kno2MessageRetrievalSettings.MessageRetrievalModeProp = this.kno2_automatic_radBtn.Checked ? Kno2_MessageRetrieval_Settings.MessageRetrievalMode.AUTOMATIC : Kno2_MessageRetrieval_Settings.MessageRetrievalMode.MANUAL;
                kno2MessageRetrievalSettings.AutomaticMessageRetrievalIntervalInMinutes = (int)this.kno2_interval_nud.Value;

                string kno2IntegrationSettings = NORMETOAdmin.XmlSerializeToString( kno2Settings );
                string kno2MessageRetrievalSettingsStr = NORMETOAdmin.XmlSerializeToString( kno2MessageRetrievalSettings );

                // The enabled flag is written to its own ini entry, separate from the settings.
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.KNO2_ENABLED, CNIcomponent.updateXML( null, "enabled", this.kno2_enable_cb.Checked ) );

                string data = null;
                data = CNIcomponent.updateXML( data, "settings", kno2IntegrationSettings );
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.KNO2_INTEGRATION, data );

                // data still holds the "settings" element added above, so the message-retrieval
                // entry receives both elements. kno2_load reads only "settingsMr" from that entry.
                data = CNIcomponent.updateXML( data, "settingsMr", kno2MessageRetrievalSettingsStr );
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.KNO2_INTEGRATION_MESSAGE_RETRIEVAL, data );

                MainPage mainpg = null;
                // MainDataHandler is reinitialized with the main page's Kno2 UI update callback
                // when the main page is a MainPage, and with null otherwise.
                if ( NORMETOAdmin.mainPageCntrl != null && NORMETOAdmin.mainPageCntrl is MainPage ) mainpg = (MainPage)NORMETOAdmin.mainPageCntrl;
                if ( mainpg != null ) MainDataHandler.init( mainpg.kno2Integration_updateUi );
                else MainDataHandler.init( null );
            }
        }

        private void kno2_saveBtn_Click( object sender, EventArgs e )
        {
            this.kno2_Save();
        }

        #endregion

        #region Ellkay/Progenity Integration

        /// <summary>
        /// The account number and the check interval both come from the FTP_ELLKAY entry, and the
        /// enabled flag comes from ELLKAY_INTEGRATION. The handlers are wired here, after the
        /// checkbox has been set, so loading does not trigger the enable warning.
        /// </summary>
        private void ellkayProgenityLoad()
        {
            this.ellkayProgenityEnableCB.Checked = CNIcomponent.getBoolFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.ELLKAY_INTEGRATION ), "enabled" );
            string acctNumStr = CNIcomponent.getStrFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.FTP_ELLKAY ), "acctNum" );
            string ftpUrlStr = CNIcomponent.getStrFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.FTP_ELLKAY ), "checkInterval" );
            this.ellkayProgenityAcctNumTB.Text = ( acctNumStr != null ) ? acctNumStr : string.Empty;

            int ftpUrlInt = 0;
            // A missing, non-numeric or out-of-range interval falls back to 60. The decimal(int[])
            // constructor here has only the low word set, to 60, with scale 0.
            if ( !string.IsNullOrEmpty( ftpUrlStr ) && int.TryParse( ftpUrlStr, out ftpUrlInt ) && ftpUrlInt >= this.ellkayProgenityIntervalNud.Minimum && ftpUrlInt <= this.ellkayProgenityIntervalNud.Maximum )
                this.ellkayProgenityIntervalNud.Value = ftpUrlInt;
            else this.ellkayProgenityIntervalNud.Value = new decimal( new[] { 60, 0, 0, 0 } );

            this.ellkayProgenityEnableCB.CheckedChanged += new EventHandler( this.ellkayProgenityEnableCB_CheckedChanged );
            this.ellkayProgenitySaveBtn.Click += new EventHandler( this.ellkayProgenitySaveBtn_Click );
        }

        /// <summary>
        ///     Attempts to save settings to the database.
        /// </summary>
        private void ellkayProgenitySave()
        {
            NORMETOErrorTracker myCallback = new NORMETOErrorTracker();

            if ( this.ellkayProgenityEnableCB.Checked )
            {
                // A location number is required only when the integration is enabled.
                if ( this.ellkayProgenityAcctNumTB.Text.Equals( string.Empty ) ) myCallback.addStr( "Location number missing", true );
            }
            if ( myCallback.ContainsFatalError )
            {
                CustomMessageBox.ShowBox( "Warning", myCallback.ErrorMsg );
            }
            else
            {
                // The enabled flag and the FTP values go to two separate ini entries, matching
                // what ellkayProgenityLoad reads.
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.ELLKAY_INTEGRATION, CNIcomponent.updateXML( null, "enabled", this.ellkayProgenityEnableCB.Checked ) );

                string data = null;
                data = CNIcomponent.updateXML( data, "acctNum", this.ellkayProgenityAcctNumTB.Text );
                // The interval is stored as the decimal's text, for example "60", which
                // int.TryParse reads back on load.
                data = CNIcomponent.updateXML( data, "checkInterval", this.ellkayProgenityIntervalNud.Value.ToString() );
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.FTP_ELLKAY, data );

                // LabDataHandler is reinitialized so that the saved values are picked up.
                LabDataHandler.init();
            }
        }

        private void ellkayProgenityEnableCB_CheckedChanged( object sender, EventArgs e )
        {
            // The handler returns unless the box was just checked while the account number is
            // empty. In that case it unchecks the box without running itself again and asks for a
            // number.
            if ( !this.ellkayProgenityEnableCB.Checked || ( this.ellkayProgenityEnableCB.Checked && !this.ellkayProgenityAcctNumTB.Text.Equals( string.Empty ) ) ) return;

            this.ellkayProgenityEnableCB.CheckedChanged -= ellkayProgenityEnableCB_CheckedChanged;
            this.ellkayProgenityEnableCB.Checked = false;
            this.ellkayProgenityEnableCB.CheckedChanged += ellkayProgenityEnableCB_CheckedChanged;
            MessageBox.Show( "Please enter an Account Number to enable the Progenity-ELLKAY lab integration.", "Warning" );
        }

        private void ellkayProgenitySaveBtn_Click( object sender, EventArgs e )
        {
            this.ellkayProgenitySave();
        }

        #endregion
    }
}
