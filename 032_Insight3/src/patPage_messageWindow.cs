/*
 * Shows a patient's secure messages in a checkable list and sends a new one to the patient through
 * the portal, to another provider by Direct email, or both. The constructor fills the list and
 * pre-checks patient messages still waiting for a reply. The ItemCheck handler blocks checks on
 * office messages and on answered ones, so the rows still checked at send time are the ones Send
 * marks as responded. Send first validates every input and returns before any send if a check
 * fails. It then sends, writes Meaningful Use records when the portal message went through, and
 * reports one combined success or error box.
 */
using System;

using System.Collections.Generic;

using normeto.libs;

namespace Insight3
{
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for patPage_messageWindow.
    /// </summary>
    public partial class patPage_messageWindow : Form
    {
        /// <summary>
        /// Supplies the web-message and email calls that Send makes.
        /// </summary>
        NORMETOAdmin admin;
        /// <summary>
        /// Account that the new message and the Meaningful Use records are filed under.
        /// </summary>
        int acctid;

        /// <summary>
        /// Patient whose active flag gates sending and whose location and primary doctor are
        /// stamped on the new portal message.
        /// </summary>
        normeto.libs.Patient pat;

        /// <summary>
        /// Fills the list with the given messages and sets the email-notice choice from the
        /// patient's address state. Each row's Tag holds its NORMETOMessage, which the check handler
        /// and Send read back.
        /// </summary>
        public patPage_messageWindow(NORMETOAdmin _admin, int _acctid, normeto.libs.NORMETOMessage[] mess, string email, bool declinedEmail, normeto.libs.Patient _pat)
        {
            pat = _pat;
            admin = _admin;
            acctid = _acctid;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The window is raised to the top once, when it is first shown, rather than here at
            // construction.
            Shown += this_Shown;
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            // Attached before the rows are added; the rows pre-checked below are patient messages
            // with no response date, which the handler would accept anyway.
            msgLV.ItemCheck += msgLV_ItemCheck;

            // A declined address wins over a missing one in the shown text; either way the
            // email-notice box starts disabled and unchecked, so Send skips the patient address
            // checks.
            if (declinedEmail || String.IsNullOrEmpty(email))
            {
                if (declinedEmail)
                    patientEmailTB.Text = "Email Address Declined";
                else
                    patientEmailTB.Text = "No Email Address On File";
                sendEmailToPatientCB.Enabled = false;
            }
            else
            {
                // With a usable address the notice defaults to on, and the read-only box shows the
                // address Send will email.
                sendEmailToPatientCB.Checked = true;
                patientEmailTB.Text = email;
            }

            // Cells follow the designer's column order: date, text, author, request flag, response
            // date, notes.
            for (int i = 0; i < mess.Length; i++)
            {
                ListViewItem lvi = new ListViewItem(new string[]{
                    normeto.libs.NORMETOAdmin.displayDate(mess[i].createdt),
                    mess[i].getText(),
                    mess[i].frompat ? "Patient" : "Office",
                    mess[i].reqresp ? "REQ" : "",
                    normeto.libs.NORMETOAdmin.displayDate(mess[i].dateresponded),
                    mess[i].notes
                });
                // Patient messages that ask for a reply get the required-response color and are
                // pre-checked if still unanswered; other patient messages get the plain web color;
                // office messages are green.
                if (mess[i].frompat)
                {
                    if (mess[i].reqresp)
                    {
                        lvi.ForeColor = normeto.libs.Reminder.WebMessageRequiresRespColor;
                        if (!mess[i].dateresponded.HasValue)
                            lvi.Checked = true;
                    }
                    else
                        lvi.ForeColor = normeto.libs.Reminder.WebMessageColor;
                }
                else
                    lvi.ForeColor = System.Drawing.Color.Green;
                lvi.Tag = mess[i];
                msgLV.Items.Add(lvi);
            }
        }

        void this_Shown(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.Focus();
            this.BringToFront();
        }

        /// <summary>
        /// Vetoes a new check by setting NewValue back to Unchecked before it applies:
        /// office-written messages and messages that already have a response date cannot be
        /// checked. Unchecking is never blocked.
        /// </summary>
        void msgLV_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = ((ListView)sender).Items[e.Index];
            NORMETOMessage cnim = (NORMETOMessage)item.Tag;

            if (e.NewValue == CheckState.Checked)
            {
                if (!cnim.frompat)
                {
                    System.Windows.Forms.MessageBox.Show("You can not respond to your own message");
                    e.NewValue = CheckState.Unchecked;
                }
                else if (cnim.dateresponded.HasValue)
                {
                    System.Windows.Forms.MessageBox.Show("This message has already been marked as responded.");
                    e.NewValue = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Works in two phases. Every validation first adds a fatal line to one tracker, and the
        /// method returns before sending if any were added. A fresh tracker then collects a success
        /// or failure line per destination, so a failure on one route does not stop the other.
        /// </summary>
        private void sendBtn_Click(object sender, EventArgs e)
        {
            normeto.opti.utilities.NORMETOErrorTracker cet = new normeto.opti.utilities.NORMETOErrorTracker();
            // An inactive patient blocks sending even when only the other-provider route is
            // chosen.
            if (!pat.active)
                cet.addStr("Patient is inactive and must be active to send a secure message to them.", true);
            if (!sendToPatientCB.Checked && !sendToOtherProviderCB.Checked)
                cet.addStr("Not sending to patient or other provider. Please check at least one of those options.", true);
            else
            {
                if (sendToPatientCB.Checked)
                {
                    // An address only needs an '@' and a '.' somewhere in it; for example "a@b" is
                    // rejected for lacking a dot, while "a.b@c" passes.
                    if (sendEmailToPatientCB.Checked)
                    {
                        if (String.IsNullOrEmpty(patientEmailTB.Text))
                            cet.addStr("Patient's email is blank.", true);
                        else if (patientEmailTB.Text.IndexOf('@') == -1 || patientEmailTB.Text.IndexOf('.') == -1)
                            cet.addStr("Patient's email is invalid.", true);
                    }
                }
                if (sendToOtherProviderCB.Checked)
                {
                    if (String.IsNullOrEmpty(otherProviderSecureEmailWMTB.Text))
                        cet.addStr("Other provider's email is blank.", true);
                    else if (otherProviderSecureEmailWMTB.Text.IndexOf('@') == -1 || otherProviderSecureEmailWMTB.Text.IndexOf('.') == -1)
                        cet.addStr("Other provider's email is invalid.", true);

                    // The subject is required only on the provider route; the portal message is
                    // built from the body alone.
                    if (String.IsNullOrEmpty(subjectWMTB.Text))
                        cet.addStr("Subject is blank, which is required when sending to another provider.", true);
                }
            }
            if (String.IsNullOrEmpty(bodyWMTB.Text))
                cet.addStr("Body is blank.", true);
            if (cet.ContainsFatalError)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Error", cet.ErrorMsg, true);
                return;
            }

            // Replaced so that the second phase reports only send results, not validation lines.
            cet = new normeto.opti.utilities.NORMETOErrorTracker();
            bool sentToPatient = false;
            bool sentToOtherClinician = false;
            bool ssDocumentSharedPatientPortal = false;
            bool ssInvitationToAuthenticate = false;
            bool ssSecureMessage = false;
            if (sendToPatientCB.Checked)
            {
                // The portal message is stored as an office message (frompat false) with no reply
                // requested. Its body is wrapped through makexml, and it is tagged with the
                // patient's location and primary doctor.
                NORMETOWebResponse cwr = admin.createWebMessage(
                    new NORMETOMessage(0/*messid*/, acctid, normeto.libs.CNIcomponent.makexml(bodyWMTB.Text, "a"),
                    false/*frompat*/, false/*reqresp*/,
                    DateTime.Now/*actiondate*/,
                    null/*dateresponded*/, null/*deletedon*/, notesWMTB.Text, pat.locid, pat.getPrimaryDrEmpid()));
                // Mark the messages as responded, if any were responded to.
                for (int i = 0; i < msgLV.CheckedItems.Count; i++)
                {
                    // Checked rows are stamped with the current time and saved as responded before
                    // cwr.passed is tested, so this happens whether or not the portal send
                    // succeeded; it only happens on the patient route.
                    NORMETOMessage cnim = (NORMETOMessage)msgLV.CheckedItems[i].Tag;
                    cnim.dateresponded = DateTime.Now;
                    admin.respondedWebMessage(cnim);
                    if (cnim.frompat)
                        sentToOtherClinician = true;
                }


                if (cwr.passed)
                {
                    sentToPatient = true;
                    cet.addStr("Successfully sent secure message to patient.", false);

                    //If sent to the patient using the Patient Portal, add the patient to the SS_DocumentSharedPatientPortal MU report so that the secure message we just sent counts towards the MU total.
                    ssDocumentSharedPatientPortal = true;
                    ssInvitationToAuthenticate = true;
                    ssSecureMessage = true;
                    // The notice email carries a portal link built from the portal host and the
                    // practice id, not the message text, and it goes out only after the portal
                    // message succeeded.
                    if (sendEmailToPatientCB.Checked)
                    {
                        normeto.libs.Company compa = admin.getComp();
                        string url = "https://" + normeto.libs.NORMETO_SSH_DB.patientportalWWWURL + "/PatientPortal.jsp?gartelixid=" + admin.getGarteLixID();

                        admin.sendEmail(patientEmailTB.Text,
                            "<html><p>Communication From " + compa.name,
                            "You have a secure message waiting for you at " + url + " .  Please login to view this message.\r\n" +
                                "<a href='" + url + "'>Portal Link</a></p></html>",
                                null, null, false, true);
                    }
                }
                else
                    cet.addStr("Failed to send secure message to patient, message: " + cwr.message, true);
            }
            // Runs regardless of the patient branch's outcome, so with both boxes checked the body
            // goes out once through the portal and once by Direct email with the subject.
            if (sendToOtherProviderCB.Checked)
            {
                if (normeto.libs.NORMETOAdmin.Admin.sendDirectEmail(otherProviderSecureEmailWMTB.Text, subjectWMTB.Text,
                    bodyWMTB.Text, null, (string[])null, false, false))
                {
                    sentToOtherClinician = true;
                    cet.addStr("Successfully sent secure message to other provider.", false);
                }
                else
                    cet.addStr("Failed to send secure message to other provider.", true);
            }

            // Starts null and is passed by ref to ValneVo.Add. The NotNullOrEmpty check below
            // covers the case where nothing was added.
            List<normeto.libs.MU.MeaningfulUse_Record.DataType> datatypes = null;
            // Records are written only when the portal send succeeded; the provider route by
            // itself adds none. All three flags are set together on that success, so all three Add
            // calls run then.
            if (sentToPatient)
            {
                if (ssDocumentSharedPatientPortal)
                    normeto.opti.utilities.ValneVo.Add(ref datatypes, normeto.libs.MU.MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData);
                if (ssInvitationToAuthenticate)
                    normeto.opti.utilities.ValneVo.Add(ref datatypes, normeto.libs.MU.MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData);
                if (ssSecureMessage)
                    normeto.opti.utilities.ValneVo.Add(ref datatypes, normeto.libs.MU.MeaningfulUse_Record.DataType.ProviderSendsSecureMessageToPatientOrAuthRep);
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(datatypes))
                {
                    int? assistingEmpId = null;
                    int? doctorEmpId = null;
                    DateTime dt = normeto.libs.NORMETOClock.getNow();
                    // Resolves the doctor and assisting employee for the account; dt is passed by
                    // ref so the call can adjust the time, and every record below uses those ids
                    // and that time.
                    normeto.libs.doctorOwnershipAssignment.attempt(acctid, out doctorEmpId, out assistingEmpId, ref dt);
                    foreach (normeto.libs.MU.MeaningfulUse_Record.DataType dataType in datatypes)
                    {
                        // One row is inserted for each collected data type.
                        normeto.libs.MU.MeaningfulUse_Record mu_rec = new normeto.libs.MU.MeaningfulUse_Record(doctorEmpId.Value, assistingEmpId.Value, acctid, dt, dataType, null);
                        mu_rec.sqlInsert<normeto.libs.MU.MeaningfulUse_Record>(true);
                    }
                }
            }

            // If any send failed, the window stays open and shows the combined lines; otherwise it
            // shows the success lines and closes.
            if (cet.ContainsFatalError)
                normeto.opti.utilities.CustomMessageBox.ShowBox("Error", cet.ErrorMsg, true);
            else
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Success", cet.ErrorMsg, true);
                Close();
            }
        }

        /// <summary>
        /// Turning the patient route off clears and disables the email notice; turning it back on
        /// enables and checks it again.
        /// </summary>
        private void sendToPatientCB_CheckedChanged(object sender, EventArgs e)
        {
            sendEmailToPatientCB.Enabled = sendToPatientCB.Checked;
            sendEmailToPatientCB.Checked = sendToPatientCB.Checked;
        }

        /// <summary>
        /// Send reads this address only while the provider route is checked.
        /// </summary>
        private void sendToOtherProviderCB_CheckedChanged(object sender, EventArgs e)
        {
            otherProviderSecureEmailWMTB.Enabled = sendToOtherProviderCB.Checked;
        }
    }
}
