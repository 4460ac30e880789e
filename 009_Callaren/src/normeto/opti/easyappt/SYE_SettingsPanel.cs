/*
 * Backs the settings panel for the online scheduling website. Each tab loads office, appointment
 * type, provider, location, insurance, email or color settings from EasyApptSettings and the
 * online settings into editable controls. Each upload button writes the edits back to
 * EasyApptSettings, then hands them to an EasyApptManager method on a BackgroundWorker. Most
 * handlers share the ea manager, the admin object and the currentTP tab, and they create ea lazily
 * when it is still null. Every block of EasyApptSettings writes is wrapped in the
 * EasyApptBean.changingConfiguration semaphore, which is released in finally. A timer refreshes
 * the status banner every 1500 ms, and a double click on panel1 toggles the hidden support tools.
 */
using normeto.libs;
using normeto.opti.allscript;
using normeto.opti.codesafe;
using normeto.opti.printing;
using normeto.opti.utilities;
using System;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace normeto.opti.easyappt {
    public partial class SYE_SettingsPanel : UserControl
    {
        /// <summary>
        /// Manager shared by all tabs. The constructor may take it from the admin's registered
        /// external appointment sync, and most handlers create a new one for admin when it is still
        /// null.
        /// </summary>
        private EasyApptManager ea;
        private NORMETOAdmin admin;
        /// <summary>
        /// Tab to return to when a background job finishes. Handlers set it before starting a
        /// worker, and bw_RunWorkerCompleted reselects it.
        /// </summary>
        private TabPage currentTP = null;
		/// <summary>
		/// Maps each color setting name to its row panel, whose Tag is the row's checkbox. Once it
		/// holds entries, displayColors returns early, so the rows are built only once.
		/// </summary>
		System.Collections.Generic.Dictionary<string, Panel> colorpaneldict = new System.Collections.Generic.Dictionary<string, Panel>();

		public SYE_SettingsPanel()
        {
            InitializeComponent();
			// The Colors page is taken out of the tab control right after InitializeComponent adds
			// it, so the constructed panel does not show that tab.
			tabControl1.Controls.Remove(tabPageColors);
			// Sending both controls to the back matches the disabled, hidden state that the
			// designer gives groupBoxSupport and that panel1_MouseDoubleClick toggles from.
			groupBoxSupport.SendToBack();
            panel1.SendToBack();
            CrystalGUI.updateGUIcolors(this);

            // When admin already has an external appointment sync, that object is cast and reused
            // as the manager, so the panel and the sync work on the same instance. Otherwise a new
            // EasyApptManager is built for admin.
            admin = NORMETOAdmin.Admin;
            if (admin != null)
                if (admin.getExternalAppointmentSync() == null)
                    ea = new EasyApptManager(admin);
                else
                    ea = (EasyApptManager)admin.getExternalAppointmentSync();
            // The debug button starts green when debug mode is already on, the same color
            // buttonDebug_Click sets.
            if (EasyApptManager.isDebugModeOn)
                buttonDebug.BackColor = System.Drawing.Color.Green;
            ea.log(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "Panel started, Status::" + EasyApptManager.readStatusInfo());
            // Calling the tick handler once fills the status banner straight away instead of after
            // the first 1500 ms interval.
            enabledCheckTimer_Tick(null, null);
            enabledCheckTimer.Start();
        }

        /*Buttons*/
        private void buttonOfficeReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Remembers the Office tab so the completion handler returns there when the office
                // upload ends.
                currentTP = tabPageSupport;
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

                // If the support tools are open, this toggle closes them before the job starts.
                // The same check comes before most background jobs in this panel.
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                setProgressbarVisible(true);
                // The progress and completion handlers are attached before RunWorkerAsync.
                // initOffice runs on the worker thread, and UI changes come back through
                // bw_ProgressChanged and bw_RunWorkerCompleted.
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += initOffice;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        /// <summary>
        /// Worker body for the office reset. It uploads office info first, then the office email
        /// settings, handing both calls the worker as sender and the same DoWorkEventArgs.
        /// </summary>
        private void initOffice(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ea.updateOfficeInfo(sender, e);
            ea.updateOfficeEmail(sender, e);
        }

        private void buttonResetApptTypes_Click(object sender, EventArgs e)
        {
            try
            {
                currentTP = tabPageApptTpes;
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                // The manager's resetApptTypes is the worker body here and gets no argument.
                // buttonApptTypeUpload_Click, by contrast, passes the edited list.
                bw.DoWork += ea.resetApptTypes;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void buttonRestProviders_Click(object sender, EventArgs e)
        {
            try
            {
                currentTP = tabPageProviders;
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                // Unlike the other reset buttons, this one runs resetProviders on the UI thread
                // with a null sender and null args. No progress bar is shown, and the panel waits
                // until the call returns.
                ea.resetProviders(null, null);
                CustomMessageBox.ShowBox("SYE Info", "done");
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void buttonResetAppointments_Click(object sender, EventArgs e)
        {
            // Keeps whatever tab is open, so the completion handler leaves the user where they
            // were.
            currentTP = tabControl1.SelectedTab;
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
            setProgressbarVisible(true);
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            // The lock check and the reset both happen inside resetAppointments on the worker
            // thread.
            bw.DoWork += resetAppointments;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }

        private void resetAppointments(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                // Calls the lock with false, the same call buttonDisable_Click uses to turn
                // scheduling off for all clients. Appointments are reset only when that call
                // returns true; otherwise the user is told the system is disabled.
                if (ea.getSynchronizeLockForAllClientsAndOnline(false)) {
                    ea.resetAppointments(sender, e);
                    // Refreshes the banner so it shows the state the lock call left behind.
                    resetStatusLabel();
                    CustomMessageBox.ShowBox("SYE Info", "done");
                }
                else
                    CustomMessageBox.ShowBox("SYE Info", "Unable to reset Appointments, system is temporarily disabled.");
            }
            catch (Exception ex) {
                Logger.MessageBoxShow(ex);
            }
        }

        /*progress bar stuff*/
        private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Percentages above 100 are clamped because ProgressBar.Value rejects values over
            // Maximum, which is 100 by default. For example, ReportProgress(130) shows as 100.
            int incoming = e.ProgressPercentage;
            if (incoming > 100)
                incoming = 100;
            if (incoming != progressBar1.Value) {
                progressBar1.Value = incoming;
            }
            // The label changes only when a non-empty UserState arrives, so plain
            // ReportProgress(int) calls keep the last message on screen.
            if (e != null && e.UserState != null && !string.IsNullOrEmpty(e.UserState.ToString()))
                progressLabel.Text = e.UserState.ToString();
        }

        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Hides the bar, then reselects currentTP. When that tab differs from the open one,
            // tabControl1_SelectedIndexChanged runs and refreshes it.
            setProgressbarVisible(false);
            if (currentTP != null)
                tabControl1.SelectedTab = currentTP;
        }

        /// <summary>
        /// Delegate used to re-enter setProgressbarVisible on the UI thread.
        /// </summary>
        private delegate void setProgressbarVisisbleDelegate(bool visible);
        private void setProgressbarVisible(bool visible)
        {
            // Worker code such as resetAll also calls this, so off the UI thread it marshals
            // itself through Invoke. An InvalidOperationException from Invoke, which it raises
            // when the control has no window handle, is swallowed and the change is dropped.
            if (progressBar1.InvokeRequired) {
                try {
                    progressBar1.Invoke(new setProgressbarVisisbleDelegate(setProgressbarVisible), visible);
                }
                catch (InvalidOperationException) {
                }
            }
            else {
                progressLabel.Visible = visible;
                progressBar1.Visible = visible;
            }
        }

        private delegate void setCursorDelegate(Cursor c);
        private void setCursor(Cursor c)
        {
            // Same marshalling pattern as setProgressbarVisible. resetAll uses it to show the wait
            // cursor while the database is rebuilt.
            if (progressBar1.InvokeRequired) {
                try {
                    progressBar1.Invoke(new setCursorDelegate(setCursor), c);
                }
                catch (InvalidOperationException) {
                }
            }
            else {
                // Sets the cursor for this whole user control, not just the progress bar.
                Cursor = c;
            }
        }

        /* end progress bar stuff*/

        private void buttonLocation_Click(object sender, EventArgs e)
        {
            try
            {
                currentTP = tabPageLocations;
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                // The worker body is the manager's resetLocations with no argument, as with the
                // other reset buttons.
                bw.DoWork += ea.resetLocations;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void buttonMessage_Click(object sender, EventArgs e)
        {
            try {
                // Waits up to configurationTimeout for the configuration semaphore. The wait
                // result is not checked, so the save goes ahead either way, and the Release in
                // finally ignores SemaphoreFullException.
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                // The message is stored locally first and then sent through
                // updateNotificationMessage. If the upload throws, the local value stays saved and
                // the error text asks the user to check the connection and activation.
                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailMessage, textBoxEmailMessage.Text, true);


                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                ea.updateNotificationMessage(textBoxEmailMessage.Text);
                CustomMessageBox.ShowBox("SYE Info", "Message Saved");
            }
            catch (Exception ex) {
                Logger.MessageBoxShow("Please make sure the internet is active and that SYE has been activated for your office.\n" + ex.Message);
            }
            finally
            {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
        }

        private void SettingsPanel_Load(object sender, EventArgs e)
        {
            try
            {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                // Builds the site address from the manager's server and cpmid.
                // linkLabel1_LinkClicked opens exactly this text.
                linkLabel1.Text = "https://" + ea.getServer() + "/v3/index.php/" + ea.cpmid + "/";
                // Selecting the Office tab normally raises SelectedIndexChanged, which loads it.
                // If the Office tab is the first page and already selected, the index does not
                // change and no event fires, so the handler is called directly.
                tabControl1.SelectedTab = tabPageSupport;
                if (tabControl1.TabPages[0].Equals(tabControl1.SelectedTab))
                    tabControl1_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        //Hide/show support
        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click on panel1 toggles the support tools. Many handlers also call this
            // with a null MouseEventArgs to close the tools, which works because e is never read.
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel panel pressed");
            // When the tools are enabled they are pushed behind the settings group; otherwise they
            // are brought in front.
            if (groupBoxSupport.Enabled)
            {
                groupBoxSupport.SendToBack();
                panel1.SendToBack();
            }
            else
            {
                panel1.BringToFront();
                groupBoxSupport.BringToFront();
            }
            // Enabled is flipped first and then drives the delay box, its label, the Connect and
            // Disconnect buttons and the group's own visibility, which keeps all of them in step.
            groupBoxSupport.Enabled = !groupBoxSupport.Enabled;
            textBoxDelay.Enabled = groupBoxSupport.Enabled;
            label8.Visible = groupBoxSupport.Enabled;
            textBoxDelay.Visible = groupBoxSupport.Enabled;
            buttonDisconnect.Visible = groupBoxSupport.Enabled;
            buttonConnect.Visible = groupBoxSupport.Enabled;
            groupBoxSupport.Visible = groupBoxSupport.Enabled;
        }

        //Force a download
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            try
            {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                // Runs the download synchronously on the UI thread with the current status info,
                // and confirms only after it returns.
                ea.downloadDelayShort(EasyApptManager.readStatusInfo());
                CustomMessageBox.ShowBox("SYE Info", "Download Complete");
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void buttonFixit_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

            // Repair tool. It reads a comma-separated file in which column 0 is a schedule id and
            // column 1 a value written back into that schedule. The filter accepts any file.
            System.Windows.Forms.OpenFileDialog ofTxtDialog = new System.Windows.Forms.OpenFileDialog();
            ofTxtDialog.Filter = "All Files (*.*)|*.*";
            ofTxtDialog.DefaultExt = "csv";
            try
            {
                if (ofTxtDialog.ShowDialog().Equals(DialogResult.OK))
                {
                    // The current employee is replaced with Employee(-5) before the updates run,
                    // and it is not put back afterwards.
                    admin.currentEmp = new Employee(-5);
                    StreamReader sr = new StreamReader(ofTxtDialog.FileName);
                    while (!sr.EndOfStream)
                    {
                        // Fields are split on every comma. A line with fewer than two fields makes
                        // fields[1] throw, and the catch below then stops all remaining lines.
                        String[] fields = sr.ReadLine().Split(',');
                        // A header line starts with a quoted schedid column and is skipped.
                        if (fields[0].StartsWith("\"schedid"))
                            continue;

                        int tempId = 0;
                        // Lines whose first field does not parse as an integer, including quoted
                        // ids, are skipped without notice.
                        if (Int32.TryParse(fields[0], out tempId))
                        {
                            Schedule temp = admin.getSched(tempId);
                            if (temp != null)
                            {
                                // A clone taken before editing is passed to updateSched as the
                                // original, alongside the edited schedule.
                                Schedule original = temp.Clone();
                                // Removes the b element from the schedule xml. The result of
                                // updateXML with key 0 and column 1 (quotes stripped) is then
                                // stored in type.
                                temp.xml = CNIcomponent.removeXML(temp.xml, "b");
                                temp.type = CNIcomponent.updateXML(temp.xml, "0", fields[1].Replace("\"", string.Empty));
                                admin.updateSched(temp, original, true, false, false);
                            }
                        }
                    }
                    sr.Close();
                    CustomMessageBox.ShowBox("SYE Info", "done");
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }


        private void buttonResetAll_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

            // Reset All returns to the Office tab when done. The label is cleared so the worker's
            // first message starts fresh.
            currentTP = tabPageSupport;
            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
            progressLabel.Text = string.Empty;
            setProgressbarVisible(true);
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += resetAll;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Worker body for Reset All. On V4 it can rebuild the website database. Then, under the
        /// sync lock, it uploads office data, locations, types, providers and appointments in that
        /// order, and finally offers to enable the site.
        /// </summary>
        private void resetAll(object sender, System.ComponentModel.DoWorkEventArgs e) {
            try {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                // Only the V4 version creates the database. The id comes from the RALNEDOR update
                // data and is also copied into NORMETO_SSH_DB.cpmid.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.V4) {
                    normeto.sye.easyappt.SYE_DB eadb = new normeto.sye.easyappt.SYE_DB();
                    eadb.cpmid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                    NORMETO_SSH_DB.cpmid = eadb.cpmid.ToString();
                    // The database name is the prefix abeoappt followed by the cpmid.
                    eadb.database = "abeoappt" + eadb.cpmid.ToString();
                    eadb.bean = new EasyApptBean(eadb.cpmid);
                    bool DBExists = false;
                    // Probes the company_name setting; a non-empty value means the database
                    // already holds data.
                    try {
                        if (!string.IsNullOrEmpty(eadb.bean.getSetting("company_name")))
                            DBExists = true;
                    }
                    catch (Exception exc) {
                        // A missing ea_settings table, an unknown database or the DBRemovedMsg
                        // text all count as no database, so DBExists stays false. Any other error
                        // is shown and rethrown, which ends the reset in the outer catch.
                        if (! ("Table '" + eadb.database + ".ea_settings' doesn't exist").Equals(exc.Message))
                            if(!exc.Message.StartsWith("Unknown database") && !exc.Message.StartsWith(EasyApptBean.DBRemovedMsg)){ 
                                Logger.MessageBoxShow(exc);
                                throw exc;
                            }
                    }
                    // With no database the rebuild runs without asking; with one, the user must
                    // answer Yes. Answering No skips only the rebuild, and the uploads below still
                    // run.
                    if (!DBExists || DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Warning DB exists", "Database already exists. This will wipe out all stored information, do you want to continue?", MessageBoxButtons.YesNo))) {
                        try {
                            CustomMessageBox.ShowBox("SYE Info", "Creating new DB on Server " + ea.getDBServer());

                            // Shows the wait cursor while resetDB runs. A false result throws
                            // ApplicationException, and finally restores the default cursor either
                            // way.
                            setCursor(Cursors.WaitCursor);
                            if (!eadb.resetDB())
                                throw new ApplicationException("Error creating database and/or tables for Appointment website");
                            setCursor(Cursors.Default);
                            CustomMessageBox.ShowBox("SYE Info", "DB created successfully");
                        }
                        finally {
                            setCursor(Cursors.Default);
                        }
                    }
                }

                // Takes the lock with false, as buttonDisable_Click does, so scheduling stays off
                // for all clients during the upload. If the call fails, nothing below runs and an
                // error is shown.
                if (ea.getSynchronizeLockForAllClientsAndOnline(false, true)) {
                    //this is all we need to do to inform other terminals to bail on syncing.
                    ea.setDisconnected(false);
                    // Both the disconnected and out-of-sync flags are cleared before any upload
                    // starts.
                    ea.setOutOfSync(false);


                    //at this point we have the lock
                    //administrative info
                    ea.updateOfficeInfo(sender, e);
                    ea.updateOfficeEmail(sender, e);
                    // Office info and email go up first. downloadDelayShort then runs with the
                    // saved status before locations, types and providers are reset, in that order.
                    ea.downloadDelayShort(EasyApptManager.readStatusInfo());
                    //Update Locations, Appt Types and Providers.
                    ea.resetLocations(sender, e);
                    ea.resetApptTypes(sender, e);
                    ea.resetProviders(sender, e);

                    // changesAttempted is cleared before each appointment pass. If it reads true
                    // after a pass, the loop runs another, so the upload ends only after a pass
                    // that leaves it false.
                    ea.changesAttempted = false;

                    //Loop while schedules changed before we uploadalll
                    ea.resetAppointments(sender, e);
                    while (ea.changesAttempted) {
                        //at this point we have the lock
                        ea.changesAttempted = false;
                        ea.resetAppointments(sender, e);
                    }
                    // Yes enables the site by taking the lock with true; No or Cancel leave it
                    // disabled.
                    if (DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Done", "Finished Uploading all the information.  Would You like to ENABLE the website now?", MessageBoxButtons.YesNoCancel)))
                        ea.getSynchronizeLockForAllClientsAndOnline(true, true);
                }
                else {
                    Logger.MessageBoxShow("Error in reset ALL, failed to get lock");
                }
                // Hides the bar from the worker thread through setProgressbarVisible's
                // marshalling, on both success and failure.
                setProgressbarVisible(false);
            }
            catch (Exception ex) {
                Logger.MessageBoxShow(ex);
                setProgressbarVisible(false);
            }
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                // Only sets the disconnected flag and leaves the enable lock alone.
                // buttonConnect_Click clears the flag again.
                ea.setDisconnected(true);
                CustomMessageBox.ShowBox("SYE Info", "done");
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                ea.setDisconnected(false);
                CustomMessageBox.ShowBox("SYE Info", "done");
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each tab loads its data when selected. The list tabs build their controls once
                // and return early on later visits, while Office and Email reread their values
                // every time.
                currentTP = tabControl1.SelectedTab;
                if (tabControl1.SelectedTab.Equals(tabPageApptTpes))
                {
                    displayAppointmentTypes();
                }
                if (tabControl1.SelectedTab.Equals(tabPageProviders))
                {
                    displayProviders();
                }
                if (tabControl1.SelectedTab.Equals(tabPageLocations))
                {
                    displayLocations();
                }
                if (tabControl1.SelectedTab.Equals(tabPageInsurances))
                {
                    displayInsurances();
                }
                if (tabControl1.SelectedTab.Equals(tabPageSupport))
                {
                    displayOffice();
                }

                if (tabControl1.SelectedTab.Equals(tabPageColors))
                {
                    displayColors();
                }

                if (tabControl1.SelectedTab.Equals(tabPageEmailMsg)) {
                    if (ea == null)
                        ea = new EasyApptManager(admin);
                    textBoxEmailMessage.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailMessage);
                    // The CheckedChanged handler is detached while the stored value is applied,
                    // because that handler saves the setting and starts an email upload.
                    checkBoxEmailDefault.CheckedChanged -= checkBoxEmailDefault_CheckedChanged;
                    //we store this as not default which makes for easier scripting for all clients
                    checkBoxEmailDefault.Checked = !EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.CustomEmailOption);
                    checkBoxEmailDefault.CheckedChanged += checkBoxEmailDefault_CheckedChanged;
                    string emailtext = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.NotifyAddress);
                    textBoxEmailusername.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailUsername);
                    textBoxEmailpassword.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailPassword);
                    textBoxEmailserver.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailServer);
                    textBoxEmailport.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailPort);
                    // When the admin's non-direct email is used, its username, password, server
                    // and port replace the stored custom values shown in the boxes.
                    if (checkBoxEmailDefault.Checked) {
                        Email eml = admin.getEmailSettings();
                        textBoxEmailusername.Text = eml.username;
                        textBoxEmailpassword.Text = eml.password;
                        textBoxEmailserver.Text = eml.server;
                        textBoxEmailport.Text = eml.port.ToString();
                    }
                    // The notification address falls back to the company email when none is
                    // stored.
                    if (!string.IsNullOrEmpty(emailtext))
                        textBoxEmailNotification.Text = emailtext;
                    else {
                        textBoxEmailNotification.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyEmail);
                    }
                    // The token button is enabled only when the SMTP server is smtp.gmail.com,
                    // compared ignoring case.
                    buttonToken.Enabled = textBoxEmailserver.Text.Equals("smtp.gmail.com", StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown with a setup message, and the tab stays selected
                // with whatever had loaded.
                Logger.WriteError(ex);
                Logger.MessageBoxShow(ex.Message + "\nPlease call Lumina Support (800) 555-0147 to setup ScheduleYourExam\n");
            }
        }

        /// <summary>
        /// Builds one item per slot from the schedule definitions. Each item uses the slot text as
        /// both id and label, and only some slots start enabled.
        /// </summary>
        private System.Collections.Generic.List<One2Many.ManyItem> convertTimesToItems(string sDefs)
        {
            System.Collections.Generic.List<One2Many.ManyItem> times = new System.Collections.Generic.List<One2Many.ManyItem>();
            System.Collections.Generic.List<string> slots = EasyApptManager.getSlots(sDefs);
            int interval = CNIcomponent.getIntFromXML(sDefs, "e");
            if (interval == 0) {
                interval = 15;
            }
            // The interval comes from element e and defaults to 15 when it reads 0. Every
            // (interval / 5)th slot is enabled: with 15, div is 3, so slots 0, 3, 6 and so on are
            // enabled; with 10, every second slot is.
            int div = interval / 5;
            for (int i = 0; i < slots.Count; i++) {
                One2Many.ManyItem item = new One2Many.ManyItem();
                item.enabled = (i % div) == 0;
                item.id = slots[i];
                item.label = slots[i];
                times.Add(item);
            }
            return times;
        }

        private void displayAppointmentTypes()
        {
            // Built only once, so later visits keep the existing controls and any unsaved edits.
            if (apptTypePanel.Controls.Count > 0)
                return;
            string sDefs = admin.readSchedPageDefs();
            ScheduleApptType[] apptTypes = ScheduleApptType.getScheduleApptTypes(sDefs);
            // Saved overrides, each an XML string carrying id, active, sort, T1, T2 and slots.
            System.Collections.Generic.List<string> resultList = EasyApptSettings.getValue<System.Collections.Generic.List<string>>(EasyApptSettings.Settings.ApptTypeList);
            // The panel is hidden and its layout suspended while controls are added; it is shown
            // again after PerformLayout.
            apptTypePanel.Visible = false;
            apptTypePanel.AutoScroll = true;
            apptTypePanel.SuspendLayout();
            if (apptTypes != null && apptTypes.Length > 0) {
                int width = apptTypePanel.ClientSize.Width;
                int height = 0;
                for (int i = 0; i < apptTypes.Length; i++) {
                    ScheduleApptType exam = apptTypes[i];
                    // Inactive types get no control and never appear in the panel.
                    if (exam.inactive)
                        continue;
                    // Defaults when no override matches: active, sorted by list position, with
                    // empty texts and slots.
                    int sortOrder = i;
                    String Text1 = String.Empty;
                    String Text2 = String.Empty;
                    String Slots = String.Empty;
                    bool activated = true;
                    if (resultList != null)
                        foreach (string xml in resultList) {
                            // Override ids are the type's typeid plus one; for example, typeid 0
                            // matches id 1.
                            if (CNIcomponent.getIntFromXML(xml, "id").Equals(exam.typeid + 1)) {
                                activated = CNIcomponent.getBoolFromXML(xml, "active");
                                sortOrder = CNIcomponent.getIntFromXML(xml, "sort");
                                Text1 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T1"));
                                Text2 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T2"));
                                Slots = CNIcomponent.getStrFromXML(xml, "slots");
                                if (string.IsNullOrEmpty(Slots))
                                    Slots = string.Empty;
                                break;
                            }
                        }
                    //ID is one higher than index
                    ApptTypeUserControl etemp = new ApptTypeUserControl(activated, sortOrder, exam.typeid + 1, convertTimesToItems(sDefs), exam.text, Text1, Text2);
                    etemp.loadSavedInfo(Slots);
                    // Every control takes the height of the first one built and the panel's client
                    // width.
                    if (height == 0) {
                        height = etemp.Height;
                        etemp.Size = new System.Drawing.Size(width, height);
                    }
                    else
                        etemp.Size = new System.Drawing.Size(width, height);
					etemp.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
					apptTypePanel.Add(etemp);
                    // Only the control built at index 0 reports size changes, and each change
                    // re-sorts the panel.
                    if (i == 0)
                        etemp.SizeChanged += new EventHandler(Appttype_SizeChanged);
                }
            }
            // Sorting after all controls are added orders them by their sort values.
            apptTypePanel.SortChanged(null, null);
            apptTypePanel.ResumeLayout(false);
            apptTypePanel.PerformLayout();
            apptTypePanel.Visible = true;
        }

        private void Appttype_SizeChanged(object sender, EventArgs e)
        {

            apptTypePanel.SortChanged(null, null);
        }

        private void buttonAptTypeClear_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in apptTypePanel.Controls) {
                if (!(ipanel is ApptTypeUserControl))
                    continue;
                // Clear and Display All only flip Activated on each control. Nothing is saved
                // until the upload button is pressed.
                OverrideUserControl control = (ApptTypeUserControl)ipanel;
                control.Activated = false;
            }
        }

        private void buttonApptTypeAll_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in apptTypePanel.Controls) {
                if (!(ipanel is ApptTypeUserControl))
                    continue;
                OverrideUserControl control = (ApptTypeUserControl)ipanel;
                control.Activated = true;
            }
        }

        private void buttonApptTypeUpload_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            System.Collections.Generic.List<ScheduleApptType> serviceList = new System.Collections.Generic.List<ScheduleApptType>();
            string sDefs = admin.readSchedPageDefs();
            ScheduleApptType[] apptTypes = ScheduleApptType.getScheduleApptTypes(sDefs);
            System.Collections.Generic.List<string> nonDefaults = new System.Collections.Generic.List<string>();

			// Only controls that differ from their defaults are stored, each as its ToString XML.
			foreach (Control ipanel in apptTypePanel.Controls) {
                if (!(ipanel is ApptTypeUserControl))
                    continue;
                ApptTypeUserControl control = (ApptTypeUserControl)ipanel;
				if (control.notDefaults())
					nonDefaults.Add(control.ToString());

			}
			// One service is sent per type in the definitions, including inactive types. A type
			// with no matching control keeps the values the EA_Service constructor gives it.
			foreach (ScheduleApptType type in apptTypes) {
                EA_Service service = new EA_Service(type);
                foreach (Control ipanel in apptTypePanel.Controls) {
                    if (!(ipanel is ApptTypeUserControl))
                        continue;
                    ApptTypeUserControl control = (ApptTypeUserControl)ipanel;
                    OverrideControl2 otemp = (OverrideControl2)control;
                    if (otemp.ID == (type.typeid + 1)) {
                        // An empty display text keeps the type's own text. The description, active
                        // flag, sort order and slots are always taken from the control, even when
                        // empty.
                        if (!String.IsNullOrEmpty(otemp.DisplayText))
                            service.text = otemp.DisplayText;
                        service.description = otemp.DisplayText2;
                        service.active = otemp.Activated;
                        service.sortOrder = otemp.SortOrder;
                        service.slots = control.getSlots();
                        break;
                    }

                }
                serviceList.Add(service);
            }
            try {
                // ApptTypeList is replaced with only the non-default entries, so controls set back
                // to defaults drop out of the stored list.
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                EasyApptSettings.setValue(EasyApptSettings.Settings.ApptTypeList, nonDefaults, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
            // Records an update time under AptTypLastUpdateTime before the upload starts.
            EasyApptManager.saveStatusNow("AptTypLastUpdateTime");
            try
            {
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                progressLabel.Text = string.Empty;
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += ea.resetApptTypes;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                // The service array becomes DoWorkEventArgs.Argument for resetApptTypes on the
                // worker thread.
                bw.RunWorkerAsync(serviceList.ToArray());
            }
            catch (ApplicationException aex) {
                // An ApplicationException that has both a message and an inner exception is shown
                // with both; otherwise the exception itself is shown.
                if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                    Logger.MessageBoxShow(aex.Message, aex.InnerException);
                else
                    Logger.MessageBoxShow(aex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void displayProviders()
        {
            if (panelProviders.Controls.Count > 0)
                return;
            panelProviders.Visible = false;
            panelProviders.SuspendLayout();
            Employee[] emps = admin.getAllEmpSched();
            string sDefs = admin.readSchedPageDefs();
            ScheduleApptType[] exams = ScheduleApptType.getScheduleApptTypes(sDefs);

            // checkBoxOnlyAny's CheckedChanged handler is empty, so setting the box here has no
            // side effect.
            checkBoxOnlyAny.Checked = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.ProviderEnableAny);

            System.Collections.Generic.List<string> resultList = EasyApptSettings.getValue<System.Collections.Generic.List<string>>(EasyApptSettings.Settings.ProviderList);
            System.Collections.Generic.List<string> locations = EasyApptSettings.getValue<System.Collections.Generic.List<string>>(EasyApptSettings.Settings.LocationList);
            // Controls collect in a plain list first, so they can be counted and positioned before
            // being added to the panel.
            System.Collections.Generic.List<ProviderUserControl> fakePanel = new System.Collections.Generic.List<ProviderUserControl>();
            int height = 0;
            if (emps != null && emps.Length > 0) {
                int width = panelProviders.ClientSize.Width;
                for (int i = 0; i < emps.Length; i++) {
                    int sortOrder = i;
                    String Text1 = String.Empty;
                    String Text2 = String.Empty;
                    String Text3 = String.Empty;
                    String sUser = String.Empty;
                    String sPass = String.Empty;
                    String Exams = String.Empty;
                    // Providers default to inactive, unlike appointment types and locations.
                    bool activated = false;
                    if (resultList != null)
                        foreach (string xml in resultList) {
                            // Provider overrides match on the employee id directly, with no
                            // offset.
                            if (CNIcomponent.getIntFromXML(xml, "id").Equals(emps[i].empid)) {
                                activated = CNIcomponent.getBoolFromXML(xml, "active");
                                sortOrder = CNIcomponent.getIntFromXML(xml, "sort");
                                sUser = CNIcomponent.getStrFromXML(xml, "syeuser");
                                sPass = CNIcomponent.getStrFromXML(xml, "syepass");
                                Text1 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T1"));
                                Text2 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T2"));
                                Text3 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T3"));
                                Exams = CNIcomponent.getStrFromXML(xml, "exams");
                                if (string.IsNullOrEmpty(Exams))
                                    Exams = string.Empty;
                                break;
                            }
                        }
                    // Counts the saved locations whose JSON providers array lists this employee.
                    // The count decides which activation warning is attached.
                    int numL = 0;
                    if (locations != null)
                        foreach (string xLoc in locations) {
                            string provs = CNIcomponent.getStrFromXML(xLoc, "providers");
                            if (!string.IsNullOrEmpty(provs)) {
                                System.Collections.Generic.List<string> provList = EasyApptManager.json2obj<System.Collections.Generic.List<string>>(provs);
                                if (provList != null) {
                                    foreach (string s in provList)
                                        if (emps[i].empid.ToString().Equals(s)) {
                                            numL++;
                                            break;
                                        }
                                }
                            }
                        }
                    
                    // The login falls back from the saved syeuser to the employee's email and then
                    // to first_last. The password falls back to the employee's own.
                    if (string.IsNullOrEmpty(sUser))
                        sUser = emps[i].email;
                    if (string.IsNullOrEmpty(sUser))
                        sUser = emps[i].first + "_" + emps[i].last;
                    if (string.IsNullOrEmpty(sPass))
                        sPass = emps[i].password;


                    ProviderUserControl etemp = new ProviderUserControl(activated, sortOrder, emps[i].empid, EasyApptManager.convertExamsToItems(exams), emps[i].getSchedName(), Text1, Text2, Text3, sUser, sPass);
                    // No saved locations, or none listing this provider, attaches
                    // LocationsMissing. Being listed at some but not all locations attaches
                    // LocationsPartial; being listed at every location attaches neither. For
                    // example, with 3 locations and numL 2, LocationsPartial is used.
                    if (locations == null || numL < 1)
                        etemp.registerActivationHandler(this.LocationsMissing);
                    else if (!numL.Equals(locations.Count))
                        etemp.registerActivationHandler(this.LocationsPartial);
                    etemp.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
                    etemp.loadExamInfo(Exams);
                    if (height == 0) {
                        height = etemp.Height;
                        etemp.Size = new System.Drawing.Size(width, height);
                    }
                    else
                        etemp.Size = new System.Drawing.Size(width, height);
                    fakePanel.Add(etemp);
                }
            }
            int count = 0;
            for (int i = 0; i < fakePanel.Count; i++) {
                ProviderUserControl etemp = fakePanel[i];
                if (etemp.Activated)
                    count++;
                // Rows first stack at height times index; SortChanged then reorders them.
                etemp.Location = new System.Drawing.Point(0, (height * i));
                panelProviders.Add(etemp);
                if (i == 0)
                    etemp.SizeChanged += new EventHandler(Provider_SizeChanged);
            }
            panelProviders.SortChanged(null, null);
            // When no provider is active, the online max_providers value switches on providers
            // from the top, guarded by i < Count - 1. With a limit of 3 and 5 providers, indexes
            // 0, 1 and 2 are activated.
            if (count < 1)
            {
                System.Collections.Generic.List<OnlineSetting> oss = ea.getOnlineSettings();
                // The online settings connection is closed right after the read.
                ea.closeConnection();
                int lookForProv = 0;
                foreach (OnlineSetting os in oss)
                    switch (os.name)
                    {
                        case "max_providers":
                            if (int.TryParse(os.settingVal, out lookForProv) && lookForProv > 0)
                            {
                                for (int i = 0; i < lookForProv; i++)
                                    if (i < fakePanel.Count - 1)
                                        fakePanel[i].Activated = true;
                            }
                            continue;
                        default:
                            continue;
                    }
            }
            panelProviders.ResumeLayout();
            panelProviders.PerformLayout();
            panelProviders.Visible = true;            
        }

        /// <summary>
        /// Activation callbacks receive the control's checkbox as sender, and the notice shows only
        /// when it becomes checked.
        /// </summary>
        public void LocationsMissing(object sender, EventArgs e) {
            if (((CheckBox)sender).Checked)
                CustomMessageBox.ShowBox("SYE Info", "You must also add this provider to a location before they will show on the website.");
        }

        public void LocationsPartial(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
                CustomMessageBox.ShowBox("SYE Info", "This provider is not active at all locations.");
        }
        
        private void Provider_SizeChanged(object sender, EventArgs e)
        {
            int check = 0;
            // The scroll position is reset to the top first because child Location values are
            // relative to the scrolled view. Rows are then restacked in ControlList order, each
            // below the previous one plus its top margin; heights of 60 with a margin of 3 give
            // rows at 0, 63 and 126.
            this.panelProviders.AutoScrollPosition = new System.Drawing.Point(0, 0);
            var pControls = this.panelProviders.ControlList;
            for (int i = 0; i < pControls.Count; i++) {
                Control pC = (Control)pControls[i];
                pC.Location = new System.Drawing.Point(0, check);
                check = check + pC.Height + pC.Margin.Top;
            }
        }
        
        private void buttonProviderClear_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in panelProviders.Controls) {
                if (!(ipanel is ProviderUserControl))
                    continue;
                ProviderUserControl control = (ProviderUserControl)ipanel;
                control.Activated = false;
            }
        }

        private void buttonProviderAll_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in panelProviders.Controls) {
                if (!(ipanel is ProviderUserControl))
                    continue;
                ProviderUserControl control = (ProviderUserControl)ipanel;
                control.Activated = true;
            }
        }

        private void buttonProviderUpload_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            System.Collections.Generic.List<Employee> empList = new System.Collections.Generic.List<Employee>();
            Employee[] allEmps = admin.getAllEmpSched();
            System.Collections.Generic.List<string> nonDefaults = new System.Collections.Generic.List<string>();
            int numActive = 0;
			foreach (Control ipanel in panelProviders.Controls) {
                if (!(ipanel is ProviderUserControl))
                    continue;
                ProviderUserControl control = (ProviderUserControl)ipanel;
                OverrideUserControl otemp = (OverrideUserControl)control;
				if (control.notDefaults())
					nonDefaults.Add(control.ToString());
				// Only employees that have a control go into the upload list, each taking the
				// control's display text as scheduleText. Active ones are counted for the limit
				// check below.
				foreach (Employee emp in allEmps) {
                    if (otemp.ID == emp.empid) {
                        emp.scheduleText = otemp.DisplayText;
                        if (otemp.Activated)
                            numActive++;
                        empList.Add(emp);
                        break;
                    }
                }
            }
            try {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                // The only-any flag and the non-default provider list are saved locally before the
                // limit check.
                EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderEnableAny, checkBoxOnlyAny.Checked, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderList, nonDefaults, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
            EasyApptManager.saveStatusNow("ProvidersLastUpdateTime");
            try
            {
                // only_any_provider is uploaded before the limit check, so it reaches the server
                // even when the provider upload is refused. More active providers than
                // getMaxProviders allows, such as 6 against 5, stops here with a message.
                int maxAllowed = ea.getMaxProviders();
                System.Collections.Generic.List<OnlineSetting> oss = ea.getOnlineSettings();
                ea.addSetting(oss, "only_any_provider", checkBoxOnlyAny.Checked);
                ea.closeConnection();
                if (numActive > maxAllowed)
                {
                    CustomMessageBox.ShowBox("SYE Info", "The number of allowed providers is " + maxAllowed + ".  Call Lumina Support to increase this number.");
                    return;
                }
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                progressLabel.Text = string.Empty;
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += ea.resetProviders;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync(empList.ToArray());
            }
            catch (ApplicationException aex)
            {
                if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                    Logger.MessageBoxShow(aex.Message, aex.InnerException);
                else
                    Logger.MessageBoxShow(aex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }
        /// <summary>
        /// Every employee becomes an enabled item keyed by its id and labeled with its schedule
        /// name.
        /// </summary>
        private System.Collections.Generic.List<One2Many.ManyItem> convertEmpsToItems(Employee[] emps)
        {
            System.Collections.Generic.List<One2Many.ManyItem> providers = new System.Collections.Generic.List<One2Many.ManyItem>();
            foreach (Employee emp in emps) {
                One2Many.ManyItem item = new One2Many.ManyItem();
                item.id = emp.empid.ToString();
                item.label = emp.getSchedName();
                item.enabled = true;
                providers.Add(item);
            }
            return providers;
        }
        private void displayLocations()
        {
            if (panelLocations.Controls.Count > 0)
                return;
            panelLocations.Visible = false;
            panelLocations.SuspendLayout();
            NORMETOLocation[] locs = admin.getLocs(false, false);
            Employee[] emps = admin.getAllEmpSched();
            string defaultmsg = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyLink);
            System.Collections.Generic.List<string> resultList = EasyApptSettings.getValue<System.Collections.Generic.List<string>>(EasyApptSettings.Settings.LocationList);

            // With no locations on file, a single location with id 1 named Primary Location is
            // used, so the tab still shows one row.
            if (locs == null || locs.Length < 1) {
                locs = new NORMETOLocation[] { new NORMETOLocation(1, "Primary Location") };
            }
            int width = panelLocations.ClientSize.Width;
            int height = 0;
            for (int i = 0; i < locs.Length; i++)
            {

                String Text1 = String.Empty;
                String Text2 = String.Empty;
                String Text3 = String.Empty;
                String Text4 = String.Empty;
                String Text5 = String.Empty;
                String Text6 = String.Empty;
                String Provs = String.Empty;
                int sortOrder = i;
                // Locations default to active.
                bool activated = true;
                if (resultList != null)
                    foreach (string xml in resultList) {
                        if (CNIcomponent.getIntFromXML(xml, "id").Equals(locs[i].locid)) {
                            activated = CNIcomponent.getBoolFromXML(xml, "active");
                            sortOrder = CNIcomponent.getIntFromXML(xml, "sort");
                            Text1 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T1"));
                            Text2 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T2"));
                            Text3 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T3"));
                            Text4 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T4"));
                            Text5 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T5"));
                            Text6 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T6"));
                            Provs = CNIcomponent.getStrFromXML(xml, "providers");
                            if (string.IsNullOrEmpty(Provs))
                                Provs = string.Empty;
                            break;
                        }
                    }
                // An empty T6 falls back to the CompanyLink setting.
                if (string.IsNullOrEmpty(Text6) && !string.IsNullOrEmpty(defaultmsg))
                    Text6 = defaultmsg;
                // Each location control gets the full employee list as enabled items;
                // loadProviderInfo then applies the saved provider choices.
                LocationUserControl etemp = new LocationUserControl(activated, sortOrder, locs[i].locid, convertEmpsToItems(admin.getAllEmpSched()), locs[i].name, Text1, Text2, Text3, Text4, Text5, Text6);
                etemp.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                    | AnchorStyles.Right)));
                etemp.loadProviderInfo(Provs);
                if (height == 0) {
                    height = etemp.Height;
                    etemp.Size = new System.Drawing.Size(width, height);
                }
                else
                    etemp.Size = new System.Drawing.Size(width, height);
                etemp.Location = new System.Drawing.Point(0, (height * i));
                panelLocations.Add(etemp);
                if (i == 0)
                    etemp.SizeChanged += new EventHandler(Locations_SizeChanged);
            }
            panelLocations.SortChanged(null, null);
            panelLocations.ResumeLayout(false);
            panelLocations.PerformLayout();
            panelLocations.Visible = true;            
        }

		private void Locations_SizeChanged(object sender, EventArgs e)
		{
            int check = 0;
            // Same restacking as Provider_SizeChanged: scroll is reset to the top, then rows stack
            // by height plus top margin in ControlList order.
            this.panelLocations.AutoScrollPosition = new System.Drawing.Point(0, 0);
            var pControls = this.panelLocations.ControlList;
            for (int i = 0; i < pControls.Count; i++) {
                Control pC = (Control)pControls[i];
                pC.Location = new System.Drawing.Point(0, check);
                check = check + pC.Height + pC.Margin.Top;
            }
        }
		private void buttonLocClear_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in panelLocations.Controls) {
                if (!(ipanel is LocationUserControl))
                    continue;
                LocationUserControl control = (LocationUserControl)ipanel;
                control.Activated = false;
            }
        }

        private void buttonLocAll_Click(object sender, EventArgs e)
        {
            foreach (Control ipanel in panelLocations.Controls) {
                if (!(ipanel is LocationUserControl))
                    continue;
                LocationUserControl control = (LocationUserControl)ipanel;
                control.Activated = true;
            }
        }

        private void buttonLocUpload_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            // Geocodes every location first, so the latlong text read below is whatever
            // locateAddress left in each control.
            buttonLatLng_Click(sender, e);
            System.Collections.Generic.List<EA_Location> locList = new System.Collections.Generic.List<EA_Location>();
            NORMETOLocation[] allLocs = admin.getLocs(false, false);
            System.Collections.Generic.List<string> nonDefaults = new System.Collections.Generic.List<string>();
			foreach (Control ipanel in panelLocations.Controls) {
                if (!(ipanel is LocationUserControl))
                    continue;
                LocationUserControl control = (LocationUserControl)ipanel;
                OverrideControl6 otemp = (OverrideControl6)control;
                if (!String.IsNullOrEmpty(otemp.DisplayText6) && !otemp.DisplayText6.ToLower().StartsWith("http"))
                    otemp.DisplayText6 = "http://" + otemp.DisplayText6;
				if (control.notDefaults())
					nonDefaults.Add(control.ToString());
				// A control whose id matches no location from getLocs still counts toward
				// nonDefaults but sends nothing. A matched control sends its name, address, phone,
				// hours, latlong, logo and provider ids.
				foreach (NORMETOLocation loc in allLocs) {
                    EA_Location eaLoc = new EA_Location();
                    eaLoc.locid = loc.locid;
                    eaLoc.name = loc.name;
                    if (otemp.ID == eaLoc.locid) {
                        eaLoc.active = otemp.Activated;
                        eaLoc.sortOrder = otemp.SortOrder;
                        eaLoc.name = otemp.DisplayText;
                        eaLoc.address = otemp.DisplayText2;
                        eaLoc.phone = otemp.DisplayText3;
                        eaLoc.hours = otemp.DisplayText4;
                        eaLoc.latlong = otemp.DisplayText5;
                        eaLoc.logoURL = otemp.DisplayText6;
						eaLoc.providersIDs = control.getProviders();
                        locList.Add(eaLoc);
                        break;
                    }

                }

            }
            try {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                EasyApptSettings.setValue(EasyApptSettings.Settings.LocationList, nonDefaults, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }

            EasyApptManager.saveStatusNow("LocationsLastUpdateTime");
            try
            {
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                progressLabel.Text = string.Empty;
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += ea.resetLocations;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync(locList.ToArray());
            }
            catch (ApplicationException aex) {
                if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                    Logger.MessageBoxShow(aex.Message, aex.InnerException);
                else
                    Logger.MessageBoxShow(aex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void displayOffice()
        {
            // Starts the reminder box at index 0 before the stored index replaces it.
            if (remindersComboBox.Items.Count > 0)
                remindersComboBox.SelectedIndex = 0;
            // Local settings fill the boxes first. The online settings read here then override max
            // days, the max providers label and both address options.
            System.Collections.Generic.List<OnlineSetting> oss = ea.getOnlineSettings();
            ea.closeConnection();
            textBoxOfficeCompName.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyName);
            textBoxHavingTrouble.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.HelpText);
            textBoxGglAnalytics.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GoogleAnalytics);
            textBoxGglTag.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GoogleTag);
            textBoxOfficeTimeout.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.BookAdvanceTime);
            textBoxMaxDays.Text = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.MaximumDays);
            remindersComboBox.SelectedIndex = EasyApptSettings.getValue<int>(EasyApptSettings.Settings.ReminderOption);
            checkBoxPatAddr.Checked = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.PatAddressOption);
            // ReqAddr is set after PatAddr, so its handler can force PatAddr on and lock it when
            // an address is required.
            checkBoxReqAddr.Checked = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.PatAddressReqdOption);

            //interval between updates
            textBoxDelay.Text = CNIcomponent.getStrFromXML(EasyApptManager.readStatusInfo(), "Delay");
            // Furthest Out Days defaults to 65 when nothing is stored, unless an online max_days
            // value replaces it.
            if (String.IsNullOrEmpty(textBoxMaxDays.Text))
                textBoxMaxDays.Text = "65";
            foreach (OnlineSetting os in oss)
                switch (os.name) {
                    case "max_days":
                        textBoxMaxDays.Text = os.settingVal;
                        break;
                    case "max_providers":
                        labelMaxProviders.Text = os.settingVal;
                        break;
                    case "patient_address":
                        // An online flag counts as true only for the exact lowercase string true.
                        checkBoxPatAddr.Checked = os.settingVal.Equals("true");
                        break;
                    case "require_address":
                        checkBoxReqAddr.Checked = os.settingVal.Equals("true");
                        break;
                    default:
                        continue;
                }
        }

        private void buttonSupportUploadSettings_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

            try {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                // The delay is checked and saved only while the support tools enable its box. The
                // text must parse as an integer, and no other bound is applied here.
                int i = 300;
                if (textBoxDelay.Enabled && !int.TryParse(textBoxDelay.Text, out i))
                {
                    CustomMessageBox.ShowBox("SYE Info", "Delay must be a valid integer greater than 29.");
                    return;
                }
                if (textBoxDelay.Enabled)
                    EasyApptManager.saveStatusInfo("Delay", i.ToString());

                // These three options are saved before the numeric checks below, so a failed check
                // still leaves them stored. A return inside try still releases the semaphore in
                // finally.
                EasyApptSettings.setValue(EasyApptSettings.Settings.ReminderOption, remindersComboBox.SelectedIndex, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.PatAddressOption, checkBoxPatAddr.Checked, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.PatAddressReqdOption, checkBoxReqAddr.Checked, true);

                int ii = 0;
                // Closest Appt Slot accepts any integer, including zero or negatives, while
                // Furthest Out Days must be above zero.
                if (int.TryParse(textBoxOfficeTimeout.Text, out ii))
                    EasyApptSettings.setValue(EasyApptSettings.Settings.BookAdvanceTime, textBoxOfficeTimeout.Text, true);
                else
                {
                    CustomMessageBox.ShowBox("SYE Info", "Time Out must be a valid integer.");
                    return;
                }

                if (int.TryParse(textBoxMaxDays.Text, out ii) && ii > 0)
                    EasyApptSettings.setValue(EasyApptSettings.Settings.MaximumDays, textBoxMaxDays.Text, true);
                else
                {
                    CustomMessageBox.ShowBox("SYE Info", "Furthest Days must be a valid positive integer.");
                    return;
                }


                // The company name must be non-empty. Analytics, tag and help text are saved as
                // typed, even when blank.
                if (String.IsNullOrEmpty(textBoxOfficeCompName.Text)) {
                    CustomMessageBox.ShowBox("SYE Info", "Company Name must have a valid value.");
                    return;
                }
                EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyName, textBoxOfficeCompName.Text, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleAnalytics, textBoxGglAnalytics.Text, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleTag, textBoxGglTag.Text, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.HelpText, textBoxHavingTrouble.Text, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
            EasyApptManager.saveStatusNow("OfficeLastUpdateTime");
            try
            {
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                progressLabel.Text = string.Empty;
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                // After OfficeLastUpdateTime is recorded, the worker runs only updateOfficeInfo.
                bw.DoWork += uploadOffice;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync();
            }
            catch (ApplicationException aex) {
                if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                    Logger.MessageBoxShow(aex.Message, aex.InnerException);
                else
                    Logger.MessageBoxShow(aex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void uploadOffice(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ea.updateOfficeInfo(sender, e);
        }

        /// <summary>
        /// Pushes the office fields to the online settings, reporting 10, 15, 20, 25, 35 and then
        /// 100 percent when a worker calls it; a null sender skips the reports. It reads the text
        /// boxes directly and closes the connection at the end.
        /// </summary>
        public void settingsUpload(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bw = null;
            if (sender != null) {
                bw = (System.ComponentModel.BackgroundWorker)sender;
                bw.ReportProgress(10, "Upload Settings");
            }
            System.Collections.Generic.List<OnlineSetting> oss = ea.getOnlineSettings();
            if (bw != null)
                bw.ReportProgress(15);
            ea.addSetting(oss, "book_advance_timeout", textBoxOfficeTimeout.Text);
            if (bw != null)
                bw.ReportProgress(20);
            ea.addSetting(oss, "max_days", textBoxMaxDays.Text);
            if (bw != null)
                bw.ReportProgress(25);
            ea.addSetting(oss, "company_name", textBoxOfficeCompName.Text);
            if (bw != null)
                bw.ReportProgress(35);
            ea.addSetting(oss, "help_text", textBoxHavingTrouble.Text);
            ea.addSetting(oss, "ga_code", textBoxGglAnalytics.Text);
            ea.addSetting(oss, "gtm_code", textBoxGglTag.Text);
            ea.addSetting(oss, "patient_address", checkBoxPatAddr.Checked);
            ea.addSetting(oss, "require_address", checkBoxReqAddr.Checked);
            if (bw != null)
                bw.ReportProgress(100);
            ea.closeConnection();
        }
        private void displayInsurances() {
            if (panelInsurance.Controls.Count > 0)
                return;
            panelInsurance.Visible = false;
            panelInsurance.SuspendLayout();
            // Insurance controls are built once. Separate is set before Require Vision, so
            // Separate's handler has already enabled or disabled that box.
            Insurance[] insurances = EasyApptManager.getInsurances();
            checkBoxMedVisSeperate.Checked = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.BothMedVisOption);
            checkBoxMedVisRequireV.Checked = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.VisionReqdOption);
            System.Collections.Generic.List<string> resultList = EasyApptSettings.getValue<System.Collections.Generic.List<string>>(EasyApptSettings.Settings.InsuranceList);
            int width = panelInsurance.ClientSize.Width;
            int height = 0;
            for (int i = 0; i < insurances.Length; i++)
            {

                String Text1 = String.Empty;
                String Text2 = String.Empty;
                String Text3 = String.Empty;
                String Text4 = String.Empty;
                String Text5 = String.Empty;
                String iType = String.Empty;
                int sortOrder = i;
                // Insurances default to inactive. The type string from the override is
                // HTML-decoded like the texts.
                bool activated = false;
                if (resultList != null)
                    foreach (string xml in resultList) {
                        if (CNIcomponent.getIntFromXML(xml, "id").Equals(insurances[i].insid)) {
                            activated = CNIcomponent.getBoolFromXML(xml, "active");
                            sortOrder = CNIcomponent.getIntFromXML(xml, "sort");
                            Text1 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T1"));
                            Text2 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T2"));
                            Text3 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T3"));
                            Text4 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T4"));
                            Text5 = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "T5"));
                            iType = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(xml, "type"));
                            break;
                        }
                    }

                InsuranceUserControl etemp = new InsuranceUserControl(activated, sortOrder, insurances[i].insid, insurances[i].Name, Text1, Text2, Text3, Text4, Text5, iType);
                etemp.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                    | AnchorStyles.Right)));
                if (height == 0) {
                    height = etemp.Height;
                    etemp.Size = new System.Drawing.Size(width, height);
                }
                else
                    etemp.Size = new System.Drawing.Size(width, height);
                etemp.Location = new System.Drawing.Point(0, (height * i));
                panelInsurance.Add(etemp);
            }

            panelInsurance.SortChanged(null, null);
            panelInsurance.ResumeLayout(false);
            panelInsurance.PerformLayout();
            panelInsurance.Visible = true;            
        }

        private void Insurance_SizeChanged(object sender, EventArgs e) {

        }

        private void buttonInsClear_Click(object sender, EventArgs e) {
            foreach (Control ipanel in panelInsurance.Controls) {
                if (!(ipanel is InsuranceUserControl))
                    continue;
                InsuranceUserControl control = (InsuranceUserControl)ipanel;
                control.Activated = false;
            }
        }

        private void buttonInsAll_Click(object sender, EventArgs e) {
            foreach (Control ipanel in panelInsurance.Controls) {
                if (!(ipanel is InsuranceUserControl))
                    continue;
                InsuranceUserControl control = (InsuranceUserControl)ipanel;
                control.Activated = true;
            }
        }

        private void buttonInsUpload_Click(object sender, EventArgs e) {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            System.Collections.Generic.List<OnlineInsurance> sList = new System.Collections.Generic.List<OnlineInsurance>();
            Insurance[] insurances = EasyApptManager.getInsurances();
            System.Collections.Generic.List<string> nonDefaults = new System.Collections.Generic.List<string>();
			foreach (Control ipanel in panelInsurance.Controls) {
                if (!(ipanel is InsuranceUserControl))
                    continue;
                InsuranceUserControl control = (InsuranceUserControl)ipanel;
                OverrideControl5 otemp = (OverrideControl5)control;
				if (control.notDefaults())
					nonDefaults.Add(control.ToString());
				// Each control is matched to an insurance by insid. The name and four texts come
				// from the control, and the type comes from its InsuranceType.
				foreach (Insurance ins in insurances) {
                    OnlineInsurance eaIns = new OnlineInsurance(ins);
                    if (otemp.ID == eaIns.insid) {
                        eaIns.active = otemp.Activated;
                        eaIns.sortOrder = otemp.SortOrder;
                        eaIns.Name = otemp.DisplayText;
                        eaIns.text1 = otemp.DisplayText2;
                        eaIns.text2 = otemp.DisplayText3;
                        eaIns.text3 = otemp.DisplayText4;
                        eaIns.text4 = otemp.DisplayText5;
                        eaIns.type = control.InsuranceType;
                        sList.Add(eaIns);
                        break;
                    }

                }

            }
            try {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                // Both medical and vision options and the non-default list are saved under one
                // hold of the semaphore.
                EasyApptSettings.setValue(EasyApptSettings.Settings.BothMedVisOption, checkBoxMedVisSeperate.Checked, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.VisionReqdOption, checkBoxMedVisRequireV.Checked, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.InsuranceList, nonDefaults, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
            EasyApptManager.saveStatusNow("InsurancesLastUpdateTime");
            try
            {
                if (groupBoxSupport.Visible)
                    panel1_MouseDoubleClick(sender, null);
                progressLabel.Text = string.Empty;
                setProgressbarVisible(true);
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += ea.resetInsurances;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync(sList.ToArray());
            }
            catch (ApplicationException aex) {
                if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                    Logger.MessageBoxShow(aex.Message, aex.InnerException);
                else
                    Logger.MessageBoxShow(aex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }
        /// <summary>
        /// Empty handler kept because the designer file wires it to progressBar1.Click; removing it
        /// means removing that wiring too.
        /// </summary>
        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the address built in SettingsPanel_Load through Process.Start.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(linkLabel1.Text);
        }

        private void buttonRemoveTAB_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            // Clears the CAMBIA_TAB entry in the INI data by writing an empty string.
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.CAMBIA_TAB, string.Empty);
        }

        private void buttonRemoveOAuth2_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            try {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                // Both OAuth2 tokens are cleared locally; email_refresh_token is then cleared in
                // the online settings.
                EasyApptSettings.setValue(EasyApptSettings.Settings.email_access_token, string.Empty, true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.GmailRefreshToken, string.Empty, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }

            ea.addSetting(ea.getOnlineSettings(), "email_refresh_token", string.Empty);
            ea.closeConnection();

            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
        }

        /// <summary>
        /// Sets the online email_debug setting to 2. buttonCancelDebugEmail_Click sets it back to
        /// 0, and both close the tools afterwards.
        /// </summary>
        private void buttonDebugEmail_Click(object sender, EventArgs e) {
            if (ea == null)
                ea = new EasyApptManager(admin);
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

            //turn on any debugging settings
            ea.addSetting(ea.getOnlineSettings(), "email_debug", "2");
            ea.closeConnection();

            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
        }

        private void buttonCancelDebugEmail_Click(object sender, EventArgs e) {
            if (ea == null)
                ea = new EasyApptManager(admin);
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);

            //turn off any debugging settings
            ea.addSetting(ea.getOnlineSettings(), "email_debug", "0");
            ea.closeConnection();

            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
        }

        /// <summary>
        /// Fires every 1500 ms once the constructor starts the timer, and repaints the banner from
        /// the manager's enable record.
        /// </summary>
        private void enabledCheckTimer_Tick(object sender, EventArgs e)
        {
            resetStatusLabel();
        }

        private void buttonDisable_Click(object sender, EventArgs e)
        {
            if (ea == null)
                ea = new EasyApptManager(admin);
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            try
            {
                // Taking the lock with false turns scheduling off for all clients. A false return
                // means it was already off or the server could not be reached.
                if (ea.getSynchronizeLockForAllClientsAndOnline(false, true))
                    CustomMessageBox.ShowBox("SYE Info", "Online Scheduling has been turned OFF for all clients");
                else
                {
                    CustomMessageBox.ShowBox("SYE Info", "Enable change not performed.\nIt was already disabled or could not connect to " + ea.getServer());
                    return;
                }
            }
            catch(Exception ex)
            {
                Logger.WriteError(ex);
                Logger.MessageBoxShow("Please call Lumina Support (800) 555-0147 to setup ScheduleYourExam");
            }
        }

        private void buttonEnable_Click(object sender, EventArgs e)
        {
            if (ea == null)
                ea = new EasyApptManager(admin);
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            try
            {
                // Taking the lock with true turns scheduling on; a false return is reported as
                // already enabled.
                if (ea.getSynchronizeLockForAllClientsAndOnline(true, true))
                    CustomMessageBox.ShowBox("SYE Info", "Online Scheduling has been turned ON for all clients");
                else
                {
                    CustomMessageBox.ShowBox("SYE Info", "Enable change not performed.\nIt was already enabled");
                    return;
                }
            }
            catch(Exception ex)
            {
                Logger.WriteError(ex);
                Logger.MessageBoxShow("Please call Lumina Support (800) 555-0147 to setup ScheduleYourExam");
            }
        }

        private void resetStatusLabel()
        {
            if (ea == null)
                ea = new EasyApptManager(admin);
            EA_Enable qq = ea.getEnabledSetting();
            // A removed record shows the activation notice in yellow on black and skips the rest.
            if (qq.removed)
            {
                labelStatus.ForeColor = System.Drawing.Color.Yellow;
                labelStatus.BackColor = System.Drawing.Color.Black;
                labelStatus.Text = "Call Lumina Support (800) 555-0147 to activate ScheduleYourExam";
                return;
            }
            System.Drawing.Color cEnabledChars = System.Drawing.Color.Red;
            System.Drawing.Color cDisabledChars = System.Drawing.Color.WhiteSmoke;
            System.Drawing.Color cEnabledBack = System.Drawing.Color.MediumSeaGreen;
            System.Drawing.Color cDisabledBack = System.Drawing.Color.Navy;

            System.Drawing.Color cAutoBack = System.Drawing.Color.Yellow;
            System.Drawing.Color cAutoChars = System.Drawing.Color.Navy;

            System.Drawing.Color cOtherBack = System.Drawing.Color.SkyBlue;
            System.Drawing.Color cOtherChars = System.Drawing.Color.WhiteSmoke;

            System.Drawing.Color cDefBack = System.Drawing.SystemColors.Control;
            System.Drawing.Color cDefChars = System.Drawing.SystemColors.ControlText;
            // Four cases, checked in order. Enabled gives navy text on medium sea green.
            // Otherwise, manually disabled gives white smoke on red. Otherwise, a disabler equal
            // to disablerString gives white smoke on sky blue. Anything else gives navy on yellow.
            if (qq.enabled) {
                cDefChars = cDisabledBack;
                cDefBack = cEnabledBack;
            }
            else if (qq.manually) {
                cDefChars = cDisabledChars;
                cDefBack = cEnabledChars;
            }
            else if (qq.disabler.Equals(EasyApptManager.disablerString())) {
                cDefChars = cOtherChars;
                cDefBack = cOtherBack;
            }
            else {
                cDefChars = cAutoChars;
                cDefBack = cAutoBack;
            }
            labelStatus.ForeColor = cDefChars;
            labelStatus.BackColor = cDefBack;
            // The time is formatted as month/day and 24-hour hour:minute, followed by the first
            // letter of the AM/PM designator.
            labelStatus.Text = (qq.manually ? "User on" : "Machine") + " " + qq.disabler + " set to " + (qq.enabled ? "Enabled" : "DISABLED") + " at " + qq.since.ToString("MM/dd HH:mmt");
        }

        private void remindersComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonReEnable_Click(object sender, EventArgs e)
        {
            try
            {
                if (ea == null)
                    ea = new EasyApptManager(admin);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                // After enableAfterRemoved, the manager is registered with admin as both the
                // appointment sync and the provider schedule sync.
                ea.enableAfterRemoved();
                admin.registerExternalAppointmentSync(ea);
                admin.registerExternalProviderScheduleSync(ea);
                CustomMessageBox.ShowBox("SYE Info", "done");
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void checkBoxEmailDefault_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The custom fields are editable only when the admin email is not used. The stored
                // flag is the inverse of the checkbox.
                groupBoxEmail.Enabled = !checkBoxEmailDefault.Checked;
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                EasyApptSettings.setValue(EasyApptSettings.Settings.CustomEmailOption, !checkBoxEmailDefault.Checked, true);
            }
            finally {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
            // Saving and uploading follow at once by calling the Update Settings handler with the
            // checkbox as sender, which is why that handler casts sender to Control.
            buttonEmailCustom_Click(sender, e);
        }
        
        private void buttonEmailCustom_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Control)sender).Text);
            // A blank notification address blocks both the save and the upload.
            if (String.IsNullOrEmpty(textBoxEmailNotification.Text)) {
                CustomMessageBox.ShowBox("SYE Info", "Notification Email must have a valid value.");
            }
            else {
                try {
                    EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.EmailUsername, textBoxEmailusername.Text, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.EmailPassword, textBoxEmailpassword.Text, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.EmailServer, textBoxEmailserver.Text, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.EmailPort, textBoxEmailport.Text, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.NotifyAddress, textBoxEmailNotification.Text, true);
                }
                finally {
                    try
                    {
                        EasyApptBean.changingConfiguration.Release();
                    }
                    catch (System.Threading.SemaphoreFullException) { }
                }
                EasyApptManager.saveStatusNow("EmailLastUpdateTime");
                try {
                    if (groupBoxSupport.Visible)
                        panel1_MouseDoubleClick(sender, null);
                    progressLabel.Text = string.Empty;
                    setProgressbarVisible(true);
                    System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    // After EmailLastUpdateTime is recorded, the worker runs updateOfficeEmail.
                    bw.DoWork += ea.updateOfficeEmail;
                    bw.ProgressChanged += bw_ProgressChanged;
                    bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                    bw.RunWorkerAsync();
                }
                catch (ApplicationException aex) {
                    if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
                        Logger.MessageBoxShow(aex.Message, aex.InnerException);
                    else
                        Logger.MessageBoxShow(aex);
                }
                catch (Exception ex) {
                    Logger.MessageBoxShow(ex);
                }
            }
        }

        private void buttonToken_Click(object sender, EventArgs e)
        {
            try
            {
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
                if (ea == null)
                    ea = new EasyApptManager(admin);
                // Passes the button as sender with null args.
                ea.downloadGmailToken(sender, null);
            }
            catch (Exception ex) {Logger.MessageBoxShow(ex);
            }
        }

        private void buttonLatLng_Click(object sender, EventArgs e)
        {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            // Only LocationUserControl children are geocoded; other controls in the panel are
            // passed over.
            foreach (Control c in panelLocations.Controls)
                if (c is LocationUserControl)
                    ((LocationUserControl)c).locateAddress();
        }

        private void labelStatus_DoubleClick(object sender, EventArgs e) {
            // Double-clicking the banner asks the manager to release its semaphores, when a
            // manager exists.
            if (ea != null)
                ea.releaseSemaphores();
        }

		private void buttonColor_Click(object sender, EventArgs e)
		{
            // Opens the alpha color dialog on the row's current color. Any change ticks the row's
            // checkbox, which is found through the parent panel's Tag.
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            Button b = (Button)sender;
			this.colorDialog1.Color = b.BackColor;
			if (this.colorDialog1.ShowDialog() == DialogResult.OK) {
				if (b.BackColor.ToArgb()  != colorDialog1.Color.ToArgb()) {
					((CheckBox)b.Parent.Tag).Checked = true;
				}
				System.Drawing.Color col = colorDialog1.Color;
				b.Text = string.Empty;
				// A chosen alpha of 0 becomes Color.Transparent with the button text none, which
				// toString turns back into none.
				if (col.A == 0) {
					col = System.Drawing.Color.Transparent;
					b.Text = "none";
				}
				b.BackColor = col;
			}
		}
		/// <summary>
		/// A default button keeps its row's color button in its Tag; a click copies the default
		/// button's color onto it.
		/// </summary>
		private void buttonDefaultColor_Click(object sender, EventArgs e) {
			((Button)((Button)sender).Tag).BackColor = ((Button)sender).BackColor;
		}
		
		private void panelColors_Paint(object sender, PaintEventArgs e)
		{

		}
		/// <summary>
		/// Parses a stored color string into b's BackColor and returns it. Hex strings go through
		/// getColor, and none or Transparent become transparent with that text. A linear-gradient
		/// becomes the average of its two colors, with their ARGB parts kept in b.Tag for toString.
		/// Anything else goes through Color.FromName.
		/// </summary>
		private System.Drawing.Color setColor(Button b, string colortext) {
			System.Drawing.Color col = System.Drawing.Color.Transparent;
			if (colortext.StartsWith("#")) {
				col = getColor(colortext);
			}
			else {
				if (colortext.Equals("none") || colortext.Equals("Transparent")) {
					b.Text = colortext;
					col = System.Drawing.Color.Transparent;
				}
				else {
					if (colortext.StartsWith("linear-gradient")) {
						System.Drawing.Color light = getLightColor(colortext);
						System.Drawing.Color dark = getDarkColor(colortext);
						col = average(light, dark);
						// The Tag layout is light A, R, G, B followed by dark A, R, G, B; toString
						// rebuilds the gradient from it.
						b.Tag = new int[] { light.A, light.R, light.G, light.B, dark.A, dark.R, dark.G, dark.B };
					}
					else
						col = System.Drawing.Color.FromName(colortext);
				}
			}
			b.BackColor = col;
			return col;
		}

		/// <summary>
		/// Accepts #RRGGBBAA with alpha last, #RRGGBB and #RGB; any other length throws
		/// ApplicationException. For example, #F80 expands to FF, 88, 00.
		/// </summary>
		private System.Drawing.Color getColor(string hexstring) {
			if (hexstring.Length.Equals(9)) {
				// The 9-character form reads alpha from the last two digits, so #FF000080 gives A
				// 128, R 255, G 0, B 0.
				return getColor(hexstring.Substring(7, 2), hexstring.Substring(1, 2), hexstring.Substring(3, 2), hexstring.Substring(5, 2));
			}
			else if (hexstring.Length.Equals(7)) {
				return getColor(hexstring.Substring(1, 2), hexstring.Substring(3, 2), hexstring.Substring(5, 2));
			}
			else if (hexstring.Length.Equals(4)) {
				return getColor(hexstring.Substring(1, 1) + hexstring.Substring(1, 1), hexstring.Substring(2, 1) + hexstring.Substring(2, 1), hexstring.Substring(3, 1) + hexstring.Substring(3, 1));
			}
			else
				throw new ApplicationException("not a valid color");
		}
		private System.Drawing.Color getColor(string r, string g, string b) {
			return getColor("FF", r, g, b);
		}
		/// <summary>
		/// Each part is parsed as hex on its own. A part that fails keeps its default: 255 for
		/// alpha and 128 for each color.
		/// </summary>
		private System.Drawing.Color getColor(string a, string r, string g, string b) {
			int ai = 255, ri = 128, gi = 128, bi = 128;
			try {
				ai = int.Parse(a, System.Globalization.NumberStyles.HexNumber);
			}
			catch (Exception) { }
			try {
				ri = int.Parse(r, System.Globalization.NumberStyles.HexNumber);
			}
			catch (Exception) { }
			try {
				gi = int.Parse(g, System.Globalization.NumberStyles.HexNumber);
			}
			catch (Exception) { }
			try {
				bi = int.Parse(b, System.Globalization.NumberStyles.HexNumber);
			}
			catch (Exception) { }
			return System.Drawing.Color.FromArgb(ai,ri,gi,bi);
		}

		/// <summary>
		/// The light color starts after the 16-character linear-gradient( prefix and runs to the
		/// first comma. For linear-gradient(#ffffff, #000000) the comma sits at index 23, giving
		/// #ffffff.
		/// </summary>
		private System.Drawing.Color getLightColor(string gradient) {
			//linear-gradient(#abcdef, #123456)
			int comma = gradient.IndexOf(',');
			string color = gradient.Substring(16, comma - 16);
			if (color.StartsWith("#"))
				return getColor(color);
			else
				return System.Drawing.Color.FromName(color);
		}
		/// <summary>
		/// The dark color starts two characters after the comma, skipping the comma and one space,
		/// and stops before the closing parenthesis. In the same example this is Substring(25, 7),
		/// #000000.
		/// </summary>
		private System.Drawing.Color getDarkColor(string gradient) {
			//linear-gradient(#abcdef, #123456)
			int comma = gradient.IndexOf(',');
			string color = gradient.Substring(comma + 2, gradient.Length - comma - 3);
			if (color.StartsWith("#"))
				return getColor(color);
			else
				return System.Drawing.Color.FromName(color);
		}
		/// <summary>
		/// Moves a channel up by half the light-to-dark gap, rounded with Math.Round and clamped to
		/// 0 through 255. With light 255 and dark 0 the half is 127.5, which rounds to 128, so 127
		/// becomes 255.
		/// </summary>
		private int lighten(int chosen, int light, int dark) {
			double d = light - dark;
			int i = (int)Math.Round(d / 2);
			int num = chosen + i;
			return num > 255 ? 255: num < 0 ? 0 : num;
		}
		/// <summary>
		/// Mirror of lighten: it subtracts the same half-gap, so 127 - 128 = -1 clamps to 0.
		/// </summary>
		private int darken(int chosen, int light, int dark) {
			double d = light - dark;
			int i = (int)Math.Round(d / 2);
			int num = chosen - i;
			return num > 255 ? 255 : num < 0 ? 0 : num;
		}
		/// <summary>
		/// Averages R, G and B with integer division and full alpha; white and black average to
		/// 127, 127, 127.
		/// </summary>
		private System.Drawing.Color average(System.Drawing.Color a, System.Drawing.Color b) {
			return System.Drawing.Color.FromArgb((a.R + b.R) / 2, (a.G + b.G) / 2, (a.B + b.B) / 2);
		}
		private void displayColors()
		{
			// Rows are built only once, guarded by the row dictionary.
			if (colorpaneldict.Count > 0)
				return;
	        System.Collections.Generic.IDictionary<string, string> colors = EasyApptManager.getDefaultColors();

            System.Collections.Generic.Dictionary<string, EasyApptManager.ColorSetting> colordict = EasyApptSettings.getValue < System.Collections.Generic.Dictionary < string, EasyApptManager.ColorSetting >>(EasyApptSettings.Settings.ColorList);
    
            // With no stored list, every default color becomes an inactive entry.
            if(colordict == null || colordict.Count < 1) {
                colordict = new System.Collections.Generic.Dictionary<string, EasyApptManager.ColorSetting>();
                foreach (System.Collections.Generic.KeyValuePair<string, string> pair in colors)
                {
                    EasyApptManager.ColorSetting cs = new EasyApptManager.ColorSetting();
                    cs.active = false;
                    cs.color = pair.Value;
                    colordict.Add(pair.Key, cs);
                }
            }
			
			panelColors.SuspendLayout();
			panelColors.Visible = false;
			loadColors(colordict);
			panelColors.Visible = true;
			panelColors.ResumeLayout(true);
		}

        /// <summary>
        /// Each entry becomes a panel row holding a checkbox, a default button and a color button.
        /// The panel's Tag is the checkbox, and both the checkbox and the default button keep the
        /// color button in their Tag.
        /// </summary>
        private void loadColors(System.Collections.Generic.Dictionary<string, EasyApptManager.ColorSetting> colordict) {
            int index = 0;
            panelColors.SuspendLayout();
			this.SuspendLayout();
			foreach (string key in colordict.Keys) {
				Panel p = new Panel();
				Button b= new Button();
				CheckBox checkBox = new CheckBox();
				Button defaultb = new Button();
				// A row that throws while being built is skipped by the empty catch below.
				try {
					EasyApptManager.ColorSetting setting = null;
					if (colordict.TryGetValue(key, out setting)) {
						p.SuspendLayout();
                        p.Controls.Add(defaultb);
                        p.Controls.Add(checkBox);
                        p.Controls.Add(b);
                        p.TabIndex = index++;
                        p.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                        p.Size = new System.Drawing.Size(538, 50);
                        // index is increased before it is used, so the first row sits at 45 + 50 =
                        // 95 and each following row 50 lower.
                        p.Location = new System.Drawing.Point(50, 45+index*p.Size.Height);
                        p.Name = key;
                        p.Tag = checkBox;
						//
						//button1
						//
						b.Anchor = ((AnchorStyles)((AnchorStyles.Top| AnchorStyles.Right)));
						b.Location = new System.Drawing.Point(463,0);
						b.Name = "buttonColor";
						b.Size = new System.Drawing.Size(75,23);
						b.TabIndex = 0;
						b.UseVisualStyleBackColor = true;
						b.Click += new System.EventHandler(buttonColor_Click);
						//
						//checkBox
						//
						checkBox.Location = new System.Drawing.Point(0,1);
						checkBox.Name = "checkBox1";
						checkBox.Size = new System.Drawing.Size(286,23);
						checkBox.TabIndex = 2;
						checkBox.Text = key;
						checkBox.UseVisualStyleBackColor = true;
						checkBox.Tag = b;
						checkBox.Checked = setting.active;
						checkBox.Click += new System.EventHandler(CheckBox1_Click);
						//
						//button1Default
						//
						defaultb.Anchor = ((AnchorStyles)((AnchorStyles.Top| AnchorStyles.Right)));
						defaultb.Location = new System.Drawing.Point(389,0);
						defaultb.Name = "buttonDefault";
						defaultb.Size = new System.Drawing.Size(75,23);
						defaultb.TabIndex = 3;
						defaultb.UseVisualStyleBackColor = true;
						defaultb.Click += new System.EventHandler(buttonDefaultColor_Click);
						defaultb.Tag = b;
						// setColor fills the color button, and its return value also colors the
						// default button, so both start with the stored color.
						defaultb.BackColor = setColor(b, setting.color);
						if (setting.color.Equals("none")) {
							defaultb.Text = setting.color;
							b.Text = setting.color;
						}
						p.ResumeLayout();
						panelColors.Controls.Add(p);
						colorpaneldict.Add(key, p);
					}
				}
				catch (Exception) { }
			}
			panelColors.ResumeLayout();
			this.ResumeLayout();
		}
		/// <summary>
		/// Unticking a row puts the color from getDefaultColors back on its color button, looked up
		/// by the panel name, which is the color key.
		/// </summary>
		private void CheckBox1_Click(object sender, EventArgs e)
		{
			CheckBox b = (CheckBox)sender;
			Button p = (Button)b.Tag;
			if (!b.Checked) {
				System.Collections.Generic.IDictionary<string, string> colors = EasyApptManager.getDefaultColors();
				string color = string.Empty;
				if (colors.TryGetValue(b.Parent.Name, out color))
					setColor(p, color);
			}
		}

		/// <summary>
		/// Setting Checked in code does not raise Click, so None unticks the rows without restoring
		/// default colors.
		/// </summary>
		private void linkLabelNone_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			foreach (Panel p in colorpaneldict.Values)
				((CheckBox)p.Tag).Checked = false;
		}

		private void linkLabelAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			foreach (Panel p in colorpaneldict.Values)
				((CheckBox)p.Tag).Checked = true;
		}

        /// <summary>
        /// Writes #RRGGBB and appends alpha as two more digits only when it is below 255;
        /// getColor's 9-character form reads that back.
        /// </summary>
        private static string toHexString(System.Drawing.Color c) {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") + (c.A < 255 ? c.A.ToString("X2") : string.Empty);
		}
		private string toString(Panel p) {
			CheckBox b = (CheckBox)p.Tag;
			return toString((Button)b.Tag);
		}
		/// <summary>
		/// Gradient rows rebuild linear-gradient(light, dark) by spreading the chosen color by half
		/// the stored gap in each direction. Known colors give their name, with Transparent written
		/// as none; anything else is written as hex.
		/// </summary>
		private string toString(Button b) {
			System.Drawing.Color color = b.BackColor;
			if (b.Tag != null && b.Tag is int[]) {
				int[] vals = (int[])b.Tag;
				System.Drawing.Color lightc = System.Drawing.Color.FromArgb(lighten(color.A, vals[0], vals[4]), lighten(color.R, vals[1], vals[5]), lighten(color.G, vals[2], vals[6]), lighten(color.B, vals[3], vals[7]));
				System.Drawing.Color darkc = System.Drawing.Color.FromArgb(darken(color.A, vals[0], vals[4]), darken(color.R, vals[1], vals[5]), darken(color.G, vals[2], vals[6]), darken(color.B, vals[3], vals[7]));
				System.Text.StringBuilder sb = new System.Text.StringBuilder("linear-gradient(");
				sb.Append(toHexString(lightc));
				sb.Append(", ");
				sb.Append(toHexString(darkc));
				sb.Append(")");
				return sb.ToString();
			}
			if (color.IsKnownColor) {
				if (System.Drawing.Color.Transparent.ToArgb().Equals(color.ToArgb()))
					return "none";
				else
					return color.Name;
			}
			return toHexString(color);
        }

		private void buttonColorsUploads_Click(object sender, EventArgs e)
		{
			System.Collections.Generic.Dictionary<string, EasyApptManager.ColorSetting> colors = new System.Collections.Generic.Dictionary<string, EasyApptManager.ColorSetting>();
			// Active rows store the color button's value. Inactive rows store the value of the
			// row's other button, the default button.
			foreach (Panel p in colorpaneldict.Values) {
				CheckBox check = (CheckBox)p.Tag;
                EasyApptManager.ColorSetting cs = new EasyApptManager.ColorSetting();
                cs.active = check.Checked;
                if (cs.active)
                    cs.color = toString(p);
                else {
				    Button b = ((Button)check.Tag);
                    foreach(Control c in p.Controls)
                        if(c is Button && !c.Equals(b))
                            cs.color = toString((Button)c);
                }
				// Keys come from the checkbox text, which loadColors set to the color key.
				colors.Add(check.Text, cs);
                
			}
			try {
				EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
				EasyApptSettings.setValue(EasyApptSettings.Settings.ColorList, colors, true);
			}
			finally {
				try
				{
					EasyApptBean.changingConfiguration.Release();
				}
				catch (System.Threading.SemaphoreFullException) { }
			}
			EasyApptManager.saveStatusNow("ColorsLastUpdateTime");
			try {
				if (groupBoxSupport.Visible)
					panel1_MouseDoubleClick(sender, null);
				progressLabel.Text = string.Empty;
				setProgressbarVisible(true);
				System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
				bw.WorkerReportsProgress = true;
				bw.DoWork += ea.resetColors;
				bw.ProgressChanged += bw_ProgressChanged;
				bw.RunWorkerCompleted += bw_RunWorkerCompleted;
				// The whole dictionary goes to resetColors as the worker argument.
				bw.RunWorkerAsync(colors);
			}
			catch (ApplicationException aex) {
				if (!string.IsNullOrEmpty(aex.Message) && aex.InnerException != null)
					Logger.MessageBoxShow(aex.Message, aex.InnerException);
				else
					Logger.MessageBoxShow(aex);
			}
			catch (Exception ex) {
				Logger.MessageBoxShow(ex);
			}
		}

		/// <summary>
		/// Empty handler kept because the designer file wires it to panel1.Paint.
		/// </summary>
		private void panel1_Paint(object sender, PaintEventArgs e)
		{

		}

        private void panelInsurance_Scroll(object sender, ScrollEventArgs e) {

        }

        private void buttonDebug_Click(object sender, EventArgs e) {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            EasyApptManager.setDebugging(admin, true);
            // Green marks debug as on. Cancel Debug copies its own back color over it to restore
            // the normal look.
            buttonDebug.BackColor = System.Drawing.Color.Green;
            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
        }

        private void buttonCancelDebug_Click(object sender, EventArgs e) {
            admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.SETTINGSPANEL, "SettingsPanel button pressed: " + ((Button)sender).Text);
            EasyApptManager.setDebugging(admin, false);
            buttonDebug.BackColor = buttonCancelDebug.BackColor;
            if (groupBoxSupport.Visible)
                panel1_MouseDoubleClick(sender, null);
        }

        private void checkBoxMedVisRequireV_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxMedVisRequireV.Checked) {
                bool foundMed = false, foundVis = false;
                foreach (Control ipanel in panelInsurance.Controls) {
                    if (!(ipanel is InsuranceUserControl))
                        continue;
                    InsuranceUserControl control = (InsuranceUserControl)ipanel;
                    if (!control.Activated)
                        continue;
                    // InsuranceType 0 sets the vision flag and 1 the medical flag, and other types
                    // are ignored. The scan stops as soon as both have been seen.
                    switch (control.InsuranceType) {
                        case 0:
                            foundVis = true;
                            break;
                        case 1:
                            foundMed = true;
                            break;
                        default:
                            break;
                    }
                    if (foundMed && foundVis)
                        break;
                }
                // When one type is missing, the warning names it; with neither active, the type
                // name is left blank.
                if (!foundMed || !foundVis)
                    Logger.MessageBoxShow("You are requiring insurances of all types, but have not specified any " + (foundVis ? "Medical" : (foundMed ? "Vision" : string.Empty)) + " insurance.  This can lead to unexpected results.");
            }
        }

        private void checkBoxMedVisSeperate_CheckedChanged(object sender, EventArgs e) {
            // Require Vision is enabled only while Separate is checked. Unchecking Separate leaves
            // Require Vision's Checked value as it was.
            this.checkBoxMedVisRequireV.Enabled = this.checkBoxMedVisSeperate.Checked;
        }

        /// <summary>
        /// Empty handler kept because the designer file wires it to checkBoxOnlyAny.CheckedChanged.
        /// </summary>
        private void checkBoxOnlyAny_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxReqAddr_CheckedChanged(object sender, EventArgs e)
        {
            // Requiring the address forces asking for it and locks that box. Unticking Require
            // re-enables the box but leaves it checked.
            checkBoxPatAddr.Enabled = !checkBoxReqAddr.Checked;
            if (checkBoxReqAddr.Checked)
                checkBoxPatAddr.Checked = true;
        }
    }
}
