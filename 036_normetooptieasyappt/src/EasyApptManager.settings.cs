/*
 * Loads the stored online-scheduler configuration into EasyApptSettings, and builds that
 * configuration from the stored status info when it is empty. Two semaphores on EasyApptBean guard
 * this: changingConfiguration for reading settings and changingStatus for the migration, each
 * released in a finally block. The file also holds UI helpers: a popup marshalled onto the main
 * form's thread and a progress form. The last part is the colour upload: resetColors and addColors
 * push each active ColorSetting to the server, delete inactive ones, and when nothing is saved
 * they delete every key listed by getDefaultColors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace normeto.opti.easyappt
{
    partial class EasyApptManager
    {
        /// <summary>
        /// Returns true when every value was copied into EasyApptSettings. On any exception it logs
        /// the error and returns false, and values written before the failure stay set.
        /// </summary>
        private static bool convertConfiguration2Settings()
        {
            bool retValue = true;
            try
            {
                // The finally block below releases this semaphore whether or not the body throws.
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);

                // readINIConfiguration may run the status-info migration, which takes
                // changingStatus while changingConfiguration is held here, so the lock order is
                // configuration first, then status.
                string configAsXml = EasyApptManager.readINIConfiguration();

                // convert values from xml
                string customEmails = CNIcomponent.getStrFromXML(configAsXml, "CustomEmail");
                // Worked case: OverrideEmail true gives customDefaultIsSelected false, so
                // CustomEmailOption is stored as true and the custom email lines below are parsed.
                bool customDefaultIsSelected = !CNIcomponent.getBoolFromXML(configAsXml, "OverrideEmail");

                EasyApptSettings.setValue(EasyApptSettings.Settings.CustomEmailOption, !customDefaultIsSelected, true);
                if (!customDefaultIsSelected)
                {
                    // fill custom email config
                    List<string> emailConfig = new List<string>();
                    // Each list entry is one XML fragment such as a single element; the null and
                    // count check covers an empty or undecodable CustomEmail value.
                    emailConfig = json2obj<List<string>>(customEmails);
                    if (emailConfig != null && emailConfig.Count > 0)
                    {
                        foreach (string line in emailConfig)
                        {
                            // The start of each fragment picks the setting, and the value is read
                            // back out of that same fragment by its element name.
                            if (line.StartsWith("<username"))
                                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailUsername, CNIcomponent.getStrFromXML(line, "username"), true);

                            else if (line.StartsWith("<password"))
                                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailPassword, CNIcomponent.getStrFromXML(line, "password"), true);

                            else if (line.StartsWith("<server"))
                                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailServer, CNIcomponent.getStrFromXML(line, "server"), true);

                            else if (line.StartsWith("<port"))
                                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailPort, CNIcomponent.getStrFromXML(line, "port"), true);
                        }
                    }
                }

                EasyApptSettings.setValue(EasyApptSettings.Settings.NotifyAddress, CNIcomponent.getStrFromXML(configAsXml, "notify_email"), true);
                // The Email element holds JSON text, so it is decoded to a string before it is
                // stored.
                EasyApptSettings.setValue(EasyApptSettings.Settings.EmailMessage, json2obj<string>(CNIcomponent.getStrFromXML(configAsXml, "Email")), true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.ReminderOption, CNIcomponent.getIntFromXML(configAsXml, "reminder_set"), true);

                List<string> properties;
                string officeInfo = CNIcomponent.getStrFromXML(configAsXml, "Office");

                // Starts as an empty list so that an absent Office element skips the loop instead
                // of reaching a null list.
                properties = new List<string>();
                if (!string.IsNullOrEmpty(officeInfo))
                    properties = json2obj<List<string>>(officeInfo);

                // json2obj's result is checked again because the decode can give back null.
                if (properties != null && properties.Count > 0)
                {
                    foreach (string line in properties)
                    {                       
                        // Same prefix dispatch as the email block; none of these prefixes is a
                        // prefix of another, so the order of the branches does not change which
                        // one matches.
                        if (line.StartsWith("<company_email"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyEmail, CNIcomponent.getStrFromXML(line, "company_email"), true);

                        else if (line.StartsWith("<company_name"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyName, CNIcomponent.getStrFromXML(line, "company_name"), true);

                        else if (line.StartsWith("<company_link"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyLink, CNIcomponent.getStrFromXML(line, "company_link"), true);

                        else if (line.StartsWith("<company_logo"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyLogo, CNIcomponent.getStrFromXML(line, "company_logo"), true);

                        else if (line.StartsWith("<help_text"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.HelpText, CNIcomponent.getStrFromXML(line, "help_text"), true);

                        else if (line.StartsWith("<gglA"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleAnalytics, CNIcomponent.getStrFromXML(line, "gglA"), true);

                        else if (line.StartsWith("<ggltag"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleTag, CNIcomponent.getStrFromXML(line, "ggltag"), true);

                        else if (line.StartsWith("<book_advance_timeout"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.BookAdvanceTime, CNIcomponent.getIntFromXML(line, "book_advance_timeout"), true);

                        else if (line.StartsWith("<max_days"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.MaximumDays, CNIcomponent.getIntFromXML(line, "max_days"), true);

                        else if (line.StartsWith("<GMailToken"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.GmailRefreshToken, CNIcomponent.getIntFromXML(line, "GMailToken"), true);

                        else if (line.StartsWith("<GMailAddress"))
                            EasyApptSettings.setValue(EasyApptSettings.Settings.GmailAddress, CNIcomponent.getIntFromXML(line, "GMailAddress"), true);
                    }                    
                }

                // These run after the Office loop, so whatever that loop stored for
                // GmailRefreshToken and GmailAddress is replaced by the top-level GMailToken and
                // GMailAddress elements.
                EasyApptSettings.setValue(EasyApptSettings.Settings.GmailRefreshToken, CNIcomponent.getStrFromXML(configAsXml, "GMailToken"), true);
                EasyApptSettings.setValue(EasyApptSettings.Settings.GmailAddress, CNIcomponent.getStrFromXML(configAsXml, "GMailAddress"), true);

                string providerList = CNIcomponent.getStrFromXML(configAsXml, "Providers");
                // When Providers is empty, setValue is not called and ProviderList keeps its
                // previous value; the location, appointment type and insurance lists below follow
                // the same rule.
                if (!string.IsNullOrEmpty(providerList))
                    EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderList, EasyApptManager.json2obj<List<string>>(providerList), true);

                // ProviderEnableAny is taken from the OnlyAny element.
                EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderEnableAny, CNIcomponent.getBoolFromXML(configAsXml, "OnlyAny"), true);

                string locList = CNIcomponent.getStrFromXML(configAsXml, "Locs");
                if (!string.IsNullOrEmpty(locList))
                    EasyApptSettings.setValue(EasyApptSettings.Settings.LocationList, EasyApptManager.json2obj<List<string>>(locList), true);
                
                string apttypList = CNIcomponent.getStrFromXML(configAsXml, "AptTyp");
                if (!string.IsNullOrEmpty(apttypList))
                    EasyApptSettings.setValue(EasyApptSettings.Settings.ApptTypeList, EasyApptManager.json2obj<List<string>>(apttypList), true);

                string insurances = CNIcomponent.getStrFromXML(configAsXml, "Insurances");
                if (!string.IsNullOrEmpty(insurances))
                    EasyApptSettings.setValue(EasyApptSettings.Settings.InsuranceList, EasyApptManager.json2obj<List<string>>(insurances), true);

                EasyApptSettings.setValue(EasyApptSettings.Settings.BothMedVisOption, CNIcomponent.getBoolFromXML(configAsXml, "medvis"), true);

                EasyApptSettings.setValue(EasyApptSettings.Settings.VisionReqdOption, CNIcomponent.getBoolFromXML(configAsXml, "reqdvis"), true);

                string colorString = CNIcomponent.getStrFromXML(configAsXml, "Colors");
                // Unlike the lists above, Colors is decoded and stored without an emptiness check,
                // so whatever json2obj returns replaces ColorList.
                Dictionary<string, ColorSetting> colorSettings = EasyApptManager.json2obj<Dictionary<string, ColorSetting>>(colorString);
                EasyApptSettings.setValue(EasyApptSettings.Settings.ColorList, colorSettings, true);

            }
            catch (Exception ex)
            {                
                // The error goes both to the general log and to the schedule log under
                // ClientFunctions.
                Logger.WriteError(ex);
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.ClientFunctions, Logger.ExceptionString(ex));

                retValue = false;
            }
            finally
            {
                // Make sure that we release this semaphore.
                try
                {
                    // If the semaphore is already at its maximum count, Release throws
                    // SemaphoreFullException, which is swallowed so that it does not hide the
                    // method's result.
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (System.Threading.SemaphoreFullException)
                {
                    // ignore
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns false without writing anything when the status info has no Locs value. Otherwise
        /// it copies the listed keys into a new configuration, saves it, writes the status info
        /// back and returns true. There is no catch, so read and write errors reach the caller
        /// after the semaphore is released.
        /// </summary>
        private static bool convertStatusInfo2Configuration()
        {
            bool retValue = true;
            try
            {
                // Holds changingStatus so that the status info is not changed between this read
                // and the write-back below.
                EasyApptBean.changingStatus.WaitOne(EasyApptBean.configurationTimeout);

                // do this only if there is no data in the configuration
                string statusInfoAsXml = readStatusInfo();

                // An empty Locs element is taken to mean the status info holds nothing worth
                // migrating.
                if (string.IsNullOrEmpty(CNIcomponent.getStrFromXML(statusInfoAsXml, "Locs")))
                {
                    retValue = false;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();

                    // Only these elements move into the configuration; anything else in the status
                    // info is left out of it.
                    string[] keys = new string[]{"Locs",
                                            "Providers",
                                            "AptTyp",
                                            "Insurances",
                                            "GMailAddress",
                                            "GMailToken",                                            
                                            "reminder_set",
                                            "Email",
                                            "Office"
                    };
                    

                    // For each key, the status value is wrapped back into an element of the same
                    // name and appended, and then the status XML is passed through updateXML for
                    // that key. The resulting status XML is what gets written back.
                    foreach (string key in keys)
                    {
                        sb.Append(CNIcomponent.makexml(CNIcomponent.getStrFromXML(statusInfoAsXml, key), key));
                        statusInfoAsXml = CNIcomponent.updateXML(statusInfoAsXml, key, false);
                    }
                                        
                    // save in both places, scheduleconfig and status scheduleconfig, to keep the client copy issue as small as possible
                    saveConfiguration(sb.ToString());                
                    // The configuration is saved before the status info is rewritten, so a failure
                    // between the two writes leaves the keys still present in the status info.
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.SYE_StatusInfo, statusInfoAsXml);
                }
            }
            finally
            {
                // Make sure that we release this semaphore.
                try
                {
                    EasyApptBean.changingStatus.Release();
                }
                catch (System.Threading.SemaphoreFullException)
                {
                    // ignore
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the stored configuration XML. When it is empty or the read throws, it logs the
        /// call stack and tries the status-info migration. When that returns true, it reads again.
        /// When it returns false, it gives back an empty string.
        /// </summary>
        public static string readINIConfiguration()
        {
            try
            {
                string data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.SYE_Configuration);
                if (!string.IsNullOrEmpty(data))
                    return data;
            }
            catch (Exception ex)
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.ClientFunctions, Logger.ExceptionString(ex));
            }
            // Both the empty path and the exception path reach this log line, with the current
            // stack trace so the caller can be found.
            NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.ClientFunctions, "Configuration was empty\n" + Environment.StackTrace);
            
            // convert the other values to the configuration

            if (convertStatusInfo2Configuration())
                return readINIConfiguration();
            
            // Callers such as convertConfiguration2Settings then parse an empty string.
            return string.Empty;
        }

        /// <summary>
        /// An empty or null string is never written, so the stored configuration cannot be blanked
        /// here; that attempt is only logged with the call stack.
        /// </summary>
        public static void saveConfiguration(string settings)
        {
            if (!String.IsNullOrEmpty(settings))
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.SYE_Configuration, settings);
            else
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.ClientFunctions, "Tried to wipe out Status Info\n" + Environment.StackTrace);
        }

       
        

        /// <summary>
        /// The different semaphores can be freed to make room for other calls.
        /// This is usually necessary if an exception was thrown and we should not have to wait
        /// for a re-initialization to occur ...
        /// </summary>
        public void releaseSemaphores()
        {
            // Up to three releases per semaphore. Once a semaphore reaches its maximum count,
            // Release throws and the remaining releases in that block are skipped.
            try
            {
                EasyApptBean.changingConfiguration.Release();
                EasyApptBean.changingConfiguration.Release();
                EasyApptBean.changingConfiguration.Release();
            }
            catch (Exception) { /* ignore */ }

            // Kept in its own try so that a failure on changingConfiguration does not stop
            // changingStatus from being released.
            try
            {
                EasyApptBean.changingStatus.Release();
                EasyApptBean.changingStatus.Release();
                EasyApptBean.changingStatus.Release();
            }
            catch (Exception) { /* ignore */ }
        }
        private delegate void PopupInAnotherThreadDelegate( string msg, string title );
        /// <summary>
        /// BeginInvoke queues showMessage on the main form's UI thread and returns at once, so a
        /// worker thread can raise the popup without blocking or touching controls off their
        /// thread.
        /// </summary>
        private void launchPopupInAnotherThread(string msg, string title)
        {
            PopupInAnotherThreadDelegate showmsgdelegate = new PopupInAnotherThreadDelegate(showMessage);
            ((Form)(object)NORMETOAdmin.mainPage).BeginInvoke(showmsgdelegate, new object[] { msg, title });
        }
        private void showMessage(string msg, string title)
        {
            // The fully qualified name is needed because inside EasyApptManager the plain name
            // CustomMessageBox resolves to the nested form class below.
            normeto.opti.utilities.CustomMessageBox.ShowBox(title, msg);
            // Runs only after ShowBox returns, so the schedule reload follows the message.
            NORMETOAdmin.Admin.reloadSchedule.Invoke(null, null);
        }
        /// <summary>
        /// Progress window with a bar, a status label and a fixed warning message, built in code
        /// rather than by a designer file.
        /// </summary>
        public class CustomMessageBox : Form
        {
            public System.Windows.Forms.ProgressBar progressBar1;
            public System.Windows.Forms.Label progressLabel;
            public System.Windows.Forms.Label messageLabel;
            public System.ComponentModel.BackgroundWorker bw;

            public CustomMessageBox()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasyApptManager.CustomMessageBox));
                this.SuspendLayout();
                                
                // Takes the icon from the form that contains the main page control, so that
                // control must already be placed on a form.
                Icon = NORMETOAdmin.mainPageCntrl.FindForm().Icon;

                // 
                // progressBar1
                // 
                this.progressBar1 = new System.Windows.Forms.ProgressBar();
                // Anchored top, left and right, the bar widens with the window while keeping its
                // height.
                this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                            | System.Windows.Forms.AnchorStyles.Right)));
                this.progressBar1.Location = new System.Drawing.Point(20, 3);
                this.progressBar1.Name = "progressBar1";
                this.progressBar1.Size = new System.Drawing.Size(500, 28);
                
                // 
                // progressLabel
                // 
                this.progressLabel = new System.Windows.Forms.Label();
                this.progressLabel.AutoSize = true;
                this.progressLabel.BackColor = System.Drawing.Color.Transparent;
                this.progressLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                this.progressLabel.Location = new System.Drawing.Point(78, 10);
                this.progressLabel.Name = "progressLabel";
                this.progressLabel.Size = new System.Drawing.Size(132, 19);
                this.progressLabel.Text = "Connecting to Online Scheduler";

                // messageLabel
                this.messageLabel = new Label();
                this.messageLabel.AutoSize = true;
                this.messageLabel.BackColor = System.Drawing.Color.Transparent;
                this.messageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                this.messageLabel.Location = new System.Drawing.Point(40, 45);
                this.messageLabel.Font = new System.Drawing.Font("Arial", 12);
                this.messageLabel.Name = "messageLabel";
                this.messageLabel.Size = new System.Drawing.Size(132, 19);
                // The message label sits under the progress bar, at y 45 against the bar's y 3 and
                // height 28.
                this.messageLabel.Text = "Please wait ... Crystal is uploading changes to the online scheduler. \n DO NOT close Crystal until this process has completed.";
                             


                // 
                // CustomMessageBox
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(558, 150);
                // Set after ClientSize, so the window's outer height ends at 200, while the client
                // width of 558 stays.
                this.Height = 200;
                this.Controls.Add(this.messageLabel);
                this.Controls.Add(this.progressLabel);
                this.Controls.Add(this.progressBar1);
                this.ForeColor = System.Drawing.Color.Navy;
                this.Name = "CustomMessageBox";
                this.Text = "Title";
                // Layout is suspended while the controls are added and resumed here, and then run
                // once with PerformLayout.
                this.ResumeLayout(false);
                this.PerformLayout();

                // The shared colour scheme is applied last, after all controls exist, so it
                // reaches each of them.
                normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            }
        }
        /// <summary>
        /// A new dictionary is built on each call, so callers may change it freely. addColors uses
        /// only its keys, as setting names to delete when no colours are saved.
        /// </summary>
        public static IDictionary<string, string> getDefaultColors()
        {
            IDictionary<string, string> colorsNORMETO = new Dictionary<string, string>() {
                { "main-bg-color", "white" },
                { "main-bg-color-border","black" },
                { "main-bg-color-border-shadow","#949494"},
                { "main-txt-color", "#222222" },

                { "header-bg-color", "#1f4367" },
                { "header-txt-color", "#fff" },
                { "header-txt-color-shadow", "#999" },


                // wizard
                { "wizard-bg-color", "#fff" },
                { "wizard-bg-color-shadow","#a0a0a0"},
                { "wizard-bg-color-border","#000000"},
                { "wizard-bg-color-inactive", "#3DD481" },
                { "wizard-bg-color-selected", "#4fea6063" },

                { "wizard-txt-color", "#222222" },
                { "wizard-txt-color-selected", "#38A07A" },
                { "wizard-txt-color-inactive", "red" },

                { "wizard-footer-bg-color-border","#949494"},
                { "wizard-footer-bg-color","white"},

                // control buttons
                { "control-active-bg-color", "linear-gradient(#265180, #18324e)"},
                { "control-active-txt-color", "White"}, 
                { "control-active-bg-color-border","Black"},

                { "control-inactive-bg-color", "LightBlue"},
                { "control-inactive-txt-color", "White" },
                { "control-inactive-bg-color-border","Black"},

                { "control-default-bg-color", "linear-gradient(white, #dadada)"},
                { "control-default-txt-color", "Black" },
                { "control-default-bg-color-border","#bdbdbd"},

                { "command-next-bg-color", "linear-gradient(#4791e2, #2b5c90)"},
                { "command-next-txt-color", "White"},

                { "command-back-bg-color", "linear-gradient(white, #dadada)"},
                { "command-back-txt-color", "Black"},

                // calendar buttons
                { "calendar-default-bg-color", "none"},
                { "calendar-default-txt-color", "Black" },

                { "calendar-selected-bg-color", "linear-gradient(#265180, #18324e)"},
                { "calendar-selected-txt-color", "White" }, 
                { "calendar-selected-border-color","Black"},

                { "calendar-inactive-bg-color", "none"},
                { "calendar-inactive-txt-color", "#f7f7f7" }
            };

            return colorsNORMETO;
        }

        /// <summary>
        /// One colour entry as decoded from the Colors JSON: whether the override is on, and its
        /// value. The public fields and parameterless constructor let it be created and filled by
        /// name.
        /// </summary>
        public class ColorSetting
        {
            public bool active;
            public string color;

            public ColorSetting() { }
        }
        
        /// <summary>
        /// Signature matches BackgroundWorker.DoWork, and sender may be null for a direct call.
        /// With a worker, ReportProgress needs WorkerReportsProgress set or it throws
        /// InvalidOperationException.
        /// </summary>
        public void resetColors(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (System.ComponentModel.BackgroundWorker)sender;
                bw.ReportProgress(0, "Colors");
            }
                                    
            // save that we are beginning uploading
            saveStatusNow("ColorsUploadTime");
            
            // The upload start time was saved under ColorsUploadTime just before this, so it is
            // recorded even if addColors throws.
            addColors(sender, e);

            // addColors stops below 100, so the final 100 is reported here, before the connection
            // is closed.
            if (bw != null) bw.ReportProgress(100);
            closeConnection();
        }
        /// <summary>
        /// Progress runs from 20 to just under 100 across the colour entries.
        /// </summary>
        private void addColors(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (System.ComponentModel.BackgroundWorker)sender;
                bw.ReportProgress(20, "Colors");
            }

            Dictionary<string, ColorSetting> colors = null;

            // The colour dictionary comes from the DoWork argument when there is one, and
            // otherwise from sender.
            if (e == null || e.Argument == null)
            {
                colors = (Dictionary<string, ColorSetting>)sender;
            }
            else
            {
                colors = (Dictionary<string, ColorSetting>)e.Argument;
            }

            // The current online settings are fetched once and passed to every addSetting and
            // deleteSetting call in the loop.
            List<OnlineSetting> onlineSettings = getOnlineSettings();

            int count = 0;
            if (colors != null && colors.Count > 0)
            {
                // there was some configuration saved for colors, iterate all defined ones
                List<String> listOfActiveColors = new List<string>();
                foreach (string setting in colors.Keys)
                {
                    // Multiplication comes before the integer division, so with 3 colours the
                    // reports are 20 + 0, 20 + 80/3 = 46 and 20 + 160/3 = 73.
                    if (bw != null) bw.ReportProgress(20 + (count++ * 80 / colors.Count));

                    ColorSetting info = null;
                    if (colors.TryGetValue(setting, out info))
                    {
                        // Active entries are written to the server and collected for the log line.
                        // Inactive ones are deleted so that the server falls back to its default.
                        if (info.active)
                        {
                            OnlineSetting onlineSetting = new OnlineSetting(0, setting, info.color);
                            listOfActiveColors.Add(onlineSetting.ToString());
                            addSetting(onlineSettings, setting, info.color);
                        }
                        else
                            deleteSetting(onlineSettings, setting);
                    }
                }
                log(NORMETOAdmin.ScheduleYourExamLogType.ServerFunctions, "Colors=" + String.Join(", ", listOfActiveColors.ToArray()));
            }
            else
            {
                // No saved colours means reset: every default key is deleted on the server through
                // bean.deleteSetting, not the list-based deleteSetting used above.
                IDictionary<string, string> colorsNORMETO = getDefaultColors();

                foreach (string color in colorsNORMETO.Keys)
                {
                    if (bw != null) bw.ReportProgress(20 + (count++ * 80 / colorsNORMETO.Keys.Count));
                    bean.deleteSetting(color);
                }
                log(NORMETOAdmin.ScheduleYourExamLogType.ServerFunctions, "Colors set to default");
            }
        }
        
    }
}
