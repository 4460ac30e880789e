/*
 * Gives a patient access to the online portal, or adds an authorized user to the patient's
 * account, and can ask the portal to email a password reset. The constructor loads the patient and
 * fills in a default username. "Add Access" checks the input and, in patient mode, the record
 * lock. It then copies the form values into the bw_ fields and starts a BackgroundWorker. Its
 * DoWork reads those fields and leaves its result in bw_resp, which the completion handler reads
 * to decide between closing with OK and showing an error. The radio buttons switch between the two
 * modes, and the reset-email button does its username update directly on the UI thread.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using System.ComponentModel;
using VelteRix;
using System.Web;

namespace Callaren
{
    public partial class WebAuthGet : Form
    {
        /// <summary>
        /// Patient loaded in the constructor from the account id; autofill, the worker and the
        /// reset-email handler all read and edit this instance.
        /// </summary>
        private Patient p;
        private NORMETOAdmin admin;

        /// <summary>
        /// The patient is loaded before InitializeComponent, but autofill has to run after it
        /// because it writes into the authUser box.
        /// </summary>
        public WebAuthGet(NORMETOAdmin admin, int acctid)
        {
            
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            
            AuditLog_RecordAction.AddWrapper ad = null;
            p = admin.getPatient(acctid,out ad);
            this.admin = admin;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            autofill();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Builds the form without a patient, so p stays null and autofill is not called.
        /// </summary>
        private WebAuthGet()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        /// <summary>
        /// Uses the stored online username when it is not blank or whitespace; otherwise it builds
        /// last name, underscore, first name, e.g. "Smith_Ann".
        /// </summary>
        private void autofill()
        {
            String un = p.getValue(Patient.pfields.onlineUserName);
            if (String.IsNullOrEmpty(un.Trim()))
            {
                un = p.patient_last_name + "_" + p.patient_first_name;
                authUser.Text = un;

            }
            else
                authUser.Text = un;
        }

        /// <summary>
        /// Puts back the captions that progress reports may have replaced. The form closes with OK
        /// only when bw_resp reports success. If bw_resp is null, nothing is shown and the form
        /// stays open.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            groupBox18.Text = "Authorized Users";
            this.Text = "Add Online Access";
            if (bw_resp != null)
            {
                if (bw_resp.passed)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                    CustomMessageBox.ShowBox("Error: Setting Username / Password", bw_resp.message);
            }
            

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Progress text goes to the group box caption while it is visible (authorized-user mode);
        /// otherwise it goes to the window title.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null) {
                if (groupBox18.Visible)
                    groupBox18.Text = e.UserState.ToString();
                else
                    this.Text = e.UserState.ToString();
            }
        }
        /// <summary>
        /// Snapshot of the form inputs taken on the UI thread before the worker starts, so DoWork
        /// reads these fields instead of the controls.
        /// </summary>
        private String bw_email,bw_username;
        private bool bw_auth;
        private String bw_authnotes;
        /// <summary>
        /// Result left by DoWork for the completion handler; it is not reset between runs.
        /// </summary>
        private NORMETOWebResponse bw_resp;

        private void button75_Click(object sender, EventArgs e)
        {
            
            // The trimmed username must have at least 4 characters, so "abc" is rejected. An email
            // is required only in authorized-user mode.
            if (authUser.Text.Trim().Length < 4 || ( authUserRB.Checked && String.IsNullOrEmpty(authEmail.Text.Trim())) )
            {
                if (authUserRB.Checked)
                    MessageBox.Show("Username or Email are invalid.  Username must be at least 4 characters.  Email and Password cannot be blank.");
                else
                    MessageBox.Show("Username is invalid.  Username must be at least 4 characters.");
            }
            else
            {
                bw_username = authUser.Text.Trim();
                bw_email = authEmail.Text.Trim();
                bw_auth = authUserRB.Checked;
                // The record lock is checked only in patient mode, because only that branch edits
                // the patient record. A non-null result names where the record is checked out, and
                // the click ends there.
                if (!bw_auth ) {
                    String co = admin.getRecordLockedBy(1,p.acctid);
                    if (co != null)
                        {
                        CustomMessageBox.ShowBox("Patient Record Currently Checked out.", "Another user is connected to the patient's profile at '" + co + "'.\r\n" +
                                "To make changes, the other user must exit the patient's page.\r\n(If " + co + " is not connected, then Reset the Computer Connected Log under 'Admin->Computers->Reset Connections')");
                        return;
                    }
                }
                bw_authnotes = authNotes.Text;

                // A new worker is created on each click, with its handlers attached before
                // RunWorkerAsync so no progress or completion event is missed.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += bw_DoWork;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += bw_ProgressChanged;

                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                bw.RunWorkerAsync();
            }
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            BackgroundWorker bw = (BackgroundWorker)sender;

            // A 10-character key, upper-cased, is generated as the initial password for either
            // branch.
            String pass = Utilities.GetUniqueKey(10).ToUpper();

            if (bw_auth)
            {
                
                // Authorized-user mode hands the worker to createAuthUser, which may report its
                // own progress, and keeps its response.
                bw_resp = admin.createAuthUser(bw, p.acctid, bw_username, pass, bw_authnotes, bw_email);
               
            }
            else
            {
                bw.ReportProgress(0, "Checking Username");
                // A username that is already in use ends in a failure response, and the patient is
                // not changed.
                if (!admin.checkWebFilePatientExists(p.acctid, bw_username))
                {
                    // Sets the username on the in-memory patient first, then sends the credentials
                    // to the web side, then saves locally by passing the edited patient along with
                    // a freshly loaded copy.
                    p.setPatValue(Patient.pfields.onlineUserName, bw_username);

                    bw.ReportProgress(0, "Updating Profile");

                    NORMETOErrorTracker ce = new NORMETOErrorTracker();
                    admin.updateOnlinePatientUserPassword(p, bw_username, pass, ce);
                    if (ce.ContainsFatalError)
                        CustomMessageBox.ShowBox("Error", ce.ErrorMsg, true);

                    AuditLog_RecordAction.AddWrapper ad = null;
                    Patient pat = admin.getPatient(p.acctid, out ad);
                    bool up = admin.updatePatient(p, pat, true);
                    if (up)
                    {
                        // Success text built from the username box; the completion handler then
                        // closes the form with OK.
                        bw_resp = new NORMETOWebResponse(true, "Username: " + authUser.Text);
                    }
                    else
                        MessageBox.Show("Unable to update patient profile");
                }
                else
                {
                    bw_resp = new NORMETOWebResponse(false, "Username already exists");
                }
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Authorized-user mode shows the group box and hides Clear. It also empties the
            // username and gives both radio buttons the group's color. Going back restores the
            // form color and refills the username through autofill.
            button1.Visible = !authUserRB.Checked;
            groupBox18.Visible = authUserRB.Checked;
            if (authUserRB.Checked)
            {
                authUser.Text = "";
                authUserRB.BackColor = groupBox18.BackColor;
                patAccessRB.BackColor = groupBox18.BackColor;
            }
            else
            {
                authUserRB.BackColor = this.BackColor;
                patAccessRB.BackColor = this.BackColor;
                autofill();
            }
            authNotes.Visible = authUserRB.Checked;
            listView12.Visible = authUserRB.Checked;
        }

        /// <summary>
        /// Intentionally empty, because the handler for the other radio button covers both
        /// directions of the switch.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            authUser.Text = String.Empty;
            authEmail.Text = String.Empty;
        }

        /// <summary>
        /// Needs both an email and a username. When the username differs from the stored one, it
        /// first registers the new name the same way the worker's patient branch does, and any
        /// failure returns before the reset request is sent.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(authEmail.Text))
            {
                CustomMessageBox.ShowBox("No email on file", "Please enter patient's email before clicking button.");
            }
            else if ( String.IsNullOrEmpty( authUser.Text ) ) {
                CustomMessageBox.ShowBox("Missing Username", "You must enter a username first");
                authUser.Focus();
            }
            else
            {
                // String.Equals here is ordinal and case-sensitive, so a username that changes
                // only in case counts as a new name.
                if (!String.Equals(p.getValue(Patient.pfields.onlineUserName), authUser.Text))
                {
                    if (!admin.checkWebFilePatientExists(p.acctid, authUser.Text))
                    {
                        p.setPatValue(Patient.pfields.onlineUserName, authUser.Text);
                        NORMETOErrorTracker c = new NORMETOErrorTracker();
                        bool g = admin.updateOnlinePatientUserPassword(p, authUser.Text, Utilities.GetUniqueKey(10).ToUpper(), c);

                        // Both failure reasons are gathered into one message, separated by a blank
                        // line when both apply.
                        if (!g || c.ContainsFatalError)
                        {
                            StringBuilder sb = new StringBuilder();
                            if (!g)
                                sb.Append("Unable to update web");
                            if (c.ContainsFatalError)
                            {
                                if (sb.Length > 0)
                                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                                sb.Append(c.ErrorMsg);
                            }
                            CustomMessageBox.ShowBox("Error", sb.ToString());
                            return;
                        }


                        AuditLog_RecordAction.AddWrapper ad = null;
                        Patient pat = admin.getPatient(p.acctid, out ad);
                        bool up = admin.updatePatient(p, pat, true);
                        if (!up)
                        {
                            CustomMessageBox.ShowBox("Unable to Update", "Unable to Update Local Patient");
                            return;
                        }
                    }
                    else
                    {
                        CustomMessageBox.ShowBox("Username already exists", "Username already exists");
                        authUser.Focus();
                        return;
                    }
                }

                // Posts form-encoded data with the username URL-encoded. Success is recognised
                // only when the reply, once null characters are removed, contains the reset-sent
                // phrase.
                String cont = Utilities.sendWebData("https://portal.example/PatientPortal.jsp", "POST", "gartelixid=" + NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid.ToString() + "&action=resetpassword&username=" + HttpUtility.UrlEncode(authUser.Text), "application/x-www-form-urlencoded");
                if (cont != null && cont.Replace("\0", "").Contains("Password Reset Email Sent"))
                    CustomMessageBox.ShowBox("Reset Email Sent", "Email Sent to " + authEmail.Text);
                else
                {
                    // A null or unexpected reply is logged with its content and reported as no
                    // email sent.
                    Logger.Write("No email sent " + cont);
                    CustomMessageBox.ShowBox("No email sent", "No email sent");
                }
            }
        }
    }
}
