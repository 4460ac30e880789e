/*
 * Builds an HL7 v2 immunization query message for one account's patient from header fields typed
 * into an embedded configuration control, then shows, exports or hands it on. generate() resets
 * the form's state, checks three required fields, and copies the fields into a generator input,
 * creating each nested designator or organization only when one of its fields has text. It then
 * loads the patient for acctid and stores the result in hl7Msg, with successfullyGenerated set.
 * Export regenerates before writing the shown text to a file, and Save passes the last generated
 * message and its audit wrapper to the caller's handler. The preset list fills the header fields
 * with fixed test values.
 */
using System;
using System.Windows.Forms;

using System.Text;
namespace Callaren
{
    using normeto.libs;
    using normeto.opti.utilities;

    public partial class EHRForm_patientExport_QBP : Form
    {
        NORMETOAdmin admin;
        /// <summary>
        /// Account whose patient is loaded and under which the message is created; generate() reads
        /// it on every run.
        /// </summary>
        int acctid;
        /// <summary>
        /// Callback supplied by the opener; Save invokes it with the generated message, and Save
        /// does nothing when it is null.
        /// </summary>
        private EventHandler<hl7_message.GeneratedEventArgs> generatedEH;

        /// <summary>
        /// Message from the latest generate() run; it is reset to null at the start of each run and
        /// assigned just before the generator is called.
        /// </summary>
        private hl7_message hl7Msg = null;
        /// <summary>
        /// Audit wrapper filled by the message generator through an out parameter; Export and
        /// display log against it, and Save forwards it to generatedEH.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapHl7Msg;

        /// <summary>
        /// Set true only at the very end of a complete generate(), so a run that stops on
        /// validation or partway through leaves it false.
        /// </summary>
        bool successfullyGenerated = false;

        /// <summary>
        /// The five preset names below must match the strings compared in
        /// presetCmbBx_SelectedIndexChanged exactly, or choosing one fills nothing. Adding items
        /// does not change the selected index, so no preset is applied until the user picks one.
        /// </summary>
        public EHRForm_patientExport_QBP(NORMETOAdmin _admin, int _acctid, EventHandler<hl7_message.GeneratedEventArgs> generatedEH)
        {
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            admin = _admin;
            acctid = _acctid;
            this.generatedEH = generatedEH;

            presetCmbBx.Items.Add("None");
            presetCmbBx.Items.Add("IZ-QR-1_Query_Child");
            presetCmbBx.Items.Add("IZ-QR-2_Query_Adult");
            presetCmbBx.Items.Add("IZ-QR-3_Query_No_Patients");
            presetCmbBx.Items.Add("IZ-QR-4_Query_Too_Many");
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Regenerates from the current fields before saving, so the file always matches what is on
        /// screen. If validation fails, no dialog opens; if the dialog is cancelled, nothing is
        /// written and no audit entry is made.
        /// </summary>
        private void exportBtn_Click(object sender, EventArgs e)
        {
            if (generate()) {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.AddExtension = true;
                sfd.FileName = "qbp_message";
                sfd.DefaultExt = "txt";
                sfd.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (sfd.ShowDialog() == DialogResult.OK) {
                    // The audit copy entry is recorded before the write, so it is logged even if
                    // SaveFile then throws.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapHl7Msg, NORMETOAdmin.DataActionType.Copy, "Copying", "in HL7 message to file");
                    // Writes the rich text box's content as plain text with OLE objects as text,
                    // which is the message string generate() placed there.
                    outputRtb.SaveFile(sfd.FileName, RichTextBoxStreamType.TextTextOleObjs);
                }
            }
        }

        private void generateBtn_Click(object sender, EventArgs e)
        {
            generate();
        }

        /// <summary>
        /// Hands over the message from the last successful Generate or Export, not the current
        /// field values; edits made since then are not reflected until the message is generated
        /// again.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            if (this.generatedEH == null) {
                return;
            }

            // Both checks are needed, because hl7Msg is already non-null while the generator runs,
            // so a run that fails inside the generator leaves a message object but
            // successfullyGenerated still false.
            if (this.successfullyGenerated == false
                || this.hl7Msg == null) {
                CustomMessageBox.ShowBox("Warning", "A message has not been generated to save.", false);
            } else {
                // The sender is passed as null; the receiver gets only the message and its audit
                // wrapper through the event args.
                generatedEH(null, new hl7_message.GeneratedEventArgs(this.hl7Msg, this.alAddWrapHl7Msg));
            }
        }

        private void presetCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps values from an earlier preset from leaking into the new one;
            // for example, the universal IDs set for IZ-QR-3 would otherwise remain after
            // switching to IZ-QR-1. Choosing "None" therefore just leaves the control cleared.
            headerConfigUserCtrl.clear();

            if (presetCmbBx.Text.Equals("IZ-QR-1_Query_Child")) {
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-QR-1.1_Query_Q11_Z44";
            } else if (presetCmbBx.Text.Equals("IZ-QR-2_Query_Adult")) {
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-QR-2.1_Query_Q11_Z44";
            } else if (presetCmbBx.Text.Equals("IZ-QR-3_Query_No_Patients")) {
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-QR-3.1_Query_Q11_Z44";
            } else if (presetCmbBx.Text.Equals("IZ-QR-4_Query_Too_Many")) {
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-QR-4.1_Query_Q11_Z44";
            }
            // QR-1 and QR-2 share one fixed timestamp, and QR-3 and QR-4 share another; "None"
            // leaves the picker as clear() left it.
            if (presetCmbBx.Text.Equals("IZ-QR-1_Query_Child") || presetCmbBx.Text.Equals("IZ-QR-2_Query_Adult")) {
                headerConfigUserCtrl.MessageDateTimePicker.Value = new DateTime(2014, 10, 31, 14, 52, 33);
            } else if (presetCmbBx.Text.Equals("IZ-QR-3_Query_No_Patients") || presetCmbBx.Text.Equals("IZ-QR-4_Query_Too_Many")) {
                headerConfigUserCtrl.MessageDateTimePicker.Value = new DateTime(2015, 5, 31, 14, 51, 56);
            }

            // These namespace, organization, acknowledgement and patient-ID values are shared by
            // all four presets.
            if (presetCmbBx.Text.Equals("None") == false) {
                headerConfigUserCtrl.SendingApplicationNamespaceIdCmbBx.Text = "NISTEHRAPP";
                headerConfigUserCtrl.SendingFacilityNamespaceIdCmbBx.Text = "NISTEHRFAC";
                headerConfigUserCtrl.ReceivingApplicationNamespaceIdCmbBx.Text = "NISTIISAPP";
                headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text = "NISTIISFAC";

                headerConfigUserCtrl.SendingOrganizationNameCmbBx.Text = "NISTEHRFAC";
                headerConfigUserCtrl.ReceivingOrganizationNameCmbBx.Text = "NISTIISFAC";

                headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-AA-IZ-1";
                // The type code combo boxes are set through SelectableItem by code rather than
                // through Text, matching how generate() reads them back with getCode.
                SelectableItem.setCode(headerConfigUserCtrl.SendingOrganizationTypeCodeCmbBx, "XX");
                headerConfigUserCtrl.SendingOrganizationIdentifierCmbBx.Text = "100-6482";

                headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-AA-IZ-1";
                SelectableItem.setCode(headerConfigUserCtrl.ReceivingOrganizationIdentifierTypeCodeCmbBx, "XX");
                headerConfigUserCtrl.ReceivingOrganizationIdentifierCmbBx.Text = "100-3322";

                SelectableItem.setCode(headerConfigUserCtrl.AcceptAckTypeComboBox, "ER");
                SelectableItem.setCode(headerConfigUserCtrl.AppAckTypeComboBox, "AL");

                headerConfigUserCtrl.PatientIdAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-MPI-1";
            }

            // Only this preset fills the universal ID and ISO type fields, so only its generated
            // message carries full hierarchical designators; the other presets produce designators
            // with just a namespace ID.
            if (presetCmbBx.Text.Equals("IZ-QR-3_Query_No_Patients")) {
                headerConfigUserCtrl.SendingApplicationUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.1";
                headerConfigUserCtrl.SendingApplicationUniversalIdTypeCmbBx.Text = "ISO";
                headerConfigUserCtrl.SendingFacilityUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.2";
                headerConfigUserCtrl.SendingFacilityUniversalIdTypeCmbBx.Text = "ISO";
                headerConfigUserCtrl.ReceivingApplicationUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.3";
                headerConfigUserCtrl.ReceivingApplicationUniversalIdTypeCmbBx.Text = "ISO";
                headerConfigUserCtrl.ReceivingFacilityUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.4";
                headerConfigUserCtrl.ReceivingFacilityUniversalIdTypeCmbBx.Text = "ISO";

                headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.5";
                headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdTypeCmbBx.Text = "ISO";

                headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.9";
                headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text = "ISO";
                headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text = "2.16.840.1.113883.3.72.5.40.9";
                headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text = "ISO";
            }
        }

        private void outputRTB_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppresses every key except Ctrl+C without Shift, so the output can be copied but
            // not typed over; for example, Ctrl+Shift+C and plain letters are both suppressed.
            e.SuppressKeyPress = e.KeyCode == Keys.C && e.Control && !e.Shift ? false : true;
        }

        /// <summary>
        /// Returns false only when validation fails; past that point it returns true or throws.
        /// State is reset first so that a failed run never leaves an earlier message available to
        /// Save.
        /// </summary>
        public bool generate() {
            this.outputRtb.Clear();
            this.successfullyGenerated = false;
            this.hl7Msg = null;

            bool hasErrors = false;
            StringBuilder sbErr = new StringBuilder();

            // Every failed check below is appended before anything is shown, so the user sees all
            // three problems in one box instead of one at a time.
            sbErr.Append("ERROR:" + "\r\n");

            if (string.IsNullOrEmpty(headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text)) {
                sbErr.Append("Missing receiving facility." + "\r\n");
                hasErrors = true;
            }

            // This checks the visible text, while the value later put into the message comes from
            // getCode on the same box, and acceptAckType is set only when that code is non-empty.
            if (string.IsNullOrEmpty(headerConfigUserCtrl.AcceptAckTypeComboBox.Text)) {
                sbErr.Append("Missing Acceptance Acknowledgement Type." + "\r\n");
                hasErrors = true;
            }

            if (string.IsNullOrEmpty(headerConfigUserCtrl.AppAckTypeComboBox.Text)) {
                sbErr.Append("Missing Application Acknowledgement Type." + "\r\n");
                hasErrors = true;
            }

            if (hasErrors) {
                MessageBox.Show(sbErr.ToString());
                return false;
            }

            hl7_message.Generator.Input input = new normeto.libs.hl7_message.Generator.Input();

            // The date and control ID are copied as they stand; an empty control ID is passed
            // through unchanged.
            input.date =
                    headerConfigUserCtrl.MessageDateTimePicker.Value;

            input.messageControlId =
                    headerConfigUserCtrl.MessageControlIdCmbBx.Text;

            // A designator is created only if at least one of its three parts has text, and then
            // all three are copied, empty ones included. For example, namespace "A" with both
            // universal fields empty gives NamespaceId "A", UniversalId "" and UniversalIdType "".
            // If all three are empty, the input field keeps its default.
            if (!headerConfigUserCtrl.SendingApplicationNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingApplicationUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingApplicationUniversalIdTypeCmbBx.Text.Equals(string.Empty))
            {
                input.sendingApplication =
                        new HierarchicalDesignator();
                input.sendingApplication.NamespaceId =
                        headerConfigUserCtrl.SendingApplicationNamespaceIdCmbBx.Text;
                input.sendingApplication.UniversalId =
                        headerConfigUserCtrl.SendingApplicationUniversalIdCmbBx.Text;
                input.sendingApplication.UniversalIdType =
                        headerConfigUserCtrl.SendingApplicationUniversalIdTypeCmbBx.Text;
            }

            if (!headerConfigUserCtrl.SendingFacilityNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingFacilityUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingFacilityUniversalIdTypeCmbBx.Text.Equals(string.Empty))
            {
                input.sendingFacility =
                        new HierarchicalDesignator();
                input.sendingFacility.NamespaceId =
                        headerConfigUserCtrl.SendingFacilityNamespaceIdCmbBx.Text;
                input.sendingFacility.UniversalId =
                        headerConfigUserCtrl.SendingFacilityUniversalIdCmbBx.Text;
                input.sendingFacility.UniversalIdType =
                        headerConfigUserCtrl.SendingFacilityUniversalIdTypeCmbBx.Text;
            }

            if (!headerConfigUserCtrl.ReceivingApplicationNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingApplicationUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingApplicationUniversalIdTypeCmbBx.Text.Equals(string.Empty))
            {
                input.receivingApplication =
                        new HierarchicalDesignator();
                input.receivingApplication.NamespaceId =
                        headerConfigUserCtrl.ReceivingApplicationNamespaceIdCmbBx.Text;
                input.receivingApplication.UniversalId =
                        headerConfigUserCtrl.ReceivingApplicationUniversalIdCmbBx.Text;
                input.receivingApplication.UniversalIdType =
                        headerConfigUserCtrl.ReceivingApplicationUniversalIdTypeCmbBx.Text;
            }

            if (!headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingFacilityUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingFacilityUniversalIdTypeCmbBx.Text.Equals(string.Empty))
            {
                input.receivingFacility =
                        new HierarchicalDesignator();
                input.receivingFacility.NamespaceId =
                        headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text;
                input.receivingFacility.UniversalId =
                        headerConfigUserCtrl.ReceivingFacilityUniversalIdCmbBx.Text;
                input.receivingFacility.UniversalIdType =
                        headerConfigUserCtrl.ReceivingFacilityUniversalIdTypeCmbBx.Text;
            }

            // The code is read first because a non-empty code alone is enough to create the
            // organization below.
            string sendingCode = SelectableItem.getCode(headerConfigUserCtrl.SendingOrganizationTypeCodeCmbBx);

            // The organization is created if any of its six inputs has text. Its name and
            // identifier are then always copied, even when empty, while the assigning authority
            // and the identifier type code are each attached only when their own inputs are
            // non-empty.
            if (!headerConfigUserCtrl.SendingOrganizationNameCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text.Equals(string.Empty)
                || !string.IsNullOrEmpty(sendingCode)
                || !headerConfigUserCtrl.SendingOrganizationIdentifierCmbBx.Text.Equals(string.Empty))
            {
                input.sendingResponsibleOrganization =
                        new HL7_XON();
                input.sendingResponsibleOrganization.organizationName =
                        headerConfigUserCtrl.SendingOrganizationNameCmbBx.Text;
                if (!headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text.Equals(string.Empty)
                    || !headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text.Equals(string.Empty)
                    || !headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text.Equals(string.Empty))
                {
                    input.sendingResponsibleOrganization.assigningAuthority =
                            new HierarchicalDesignator();
                    input.sendingResponsibleOrganization.assigningAuthority.NamespaceId =
                            headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text;
                    input.sendingResponsibleOrganization.assigningAuthority.UniversalId =
                            headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text;
                    input.sendingResponsibleOrganization.assigningAuthority.UniversalIdType =
                            headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text;
                }
                if (string.IsNullOrEmpty(sendingCode) == false)
                {
                    input.sendingResponsibleOrganization.identifierTypeCode =
                            new HL7_ID();
                    input.sendingResponsibleOrganization.identifierTypeCode.value = sendingCode;
                }
                input.sendingResponsibleOrganization.organizationIdentifier =
                        headerConfigUserCtrl.SendingOrganizationIdentifierCmbBx.Text;
            }

            // Same rules as the sending organization, read from the receiving fields.
            string receivingCode = SelectableItem.getCode(headerConfigUserCtrl.ReceivingOrganizationIdentifierTypeCodeCmbBx);

            if (!headerConfigUserCtrl.ReceivingOrganizationNameCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text.Equals(string.Empty)
                || !string.IsNullOrEmpty(receivingCode)
                || !headerConfigUserCtrl.ReceivingOrganizationIdentifierCmbBx.Text.Equals(string.Empty))
            {
                input.receivingResponsibleOrganization =
                        new HL7_XON();
                input.receivingResponsibleOrganization.organizationName =
                        headerConfigUserCtrl.ReceivingOrganizationNameCmbBx.Text;
                if (!headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text.Equals(string.Empty)
                    || !headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text.Equals(string.Empty)
                    || !headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text.Equals(string.Empty))
                {
                    input.receivingResponsibleOrganization.assigningAuthority =
                            new HierarchicalDesignator();
                    input.receivingResponsibleOrganization.assigningAuthority.NamespaceId =
                            headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text;
                    input.receivingResponsibleOrganization.assigningAuthority.UniversalId =
                            headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text;
                    input.receivingResponsibleOrganization.assigningAuthority.UniversalIdType =
                            headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text;
                }
                if (string.IsNullOrEmpty(receivingCode) == false)
                {
                    input.receivingResponsibleOrganization.identifierTypeCode =
                            new HL7_ID();
                    input.receivingResponsibleOrganization.identifierTypeCode.value = receivingCode;
                }
                input.receivingResponsibleOrganization.organizationIdentifier =
                        headerConfigUserCtrl.ReceivingOrganizationIdentifierCmbBx.Text;
            }

            // Follows the same any-part-non-empty rule as the other designators.
            if (!headerConfigUserCtrl.PatientIdAssigningAuthorityNamespaceIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdCmbBx.Text.Equals(string.Empty)
                || !headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdTypeCmbBx.Text.Equals(string.Empty))
            {
                input.patientIdAssigningAuthority =
                        new HierarchicalDesignator();
                input.patientIdAssigningAuthority.NamespaceId =
                        headerConfigUserCtrl.PatientIdAssigningAuthorityNamespaceIdCmbBx.Text;
                input.patientIdAssigningAuthority.UniversalId =
                        headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdCmbBx.Text;
                input.patientIdAssigningAuthority.UniversalIdType =
                        headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdTypeCmbBx.Text;
            }

            // The acknowledgement values come from the selected item's code, not the box text, and
            // each is attached only when that code is non-empty.
            string acceptAck = SelectableItem.getCode(headerConfigUserCtrl.AcceptAckTypeComboBox);
            if (!string.IsNullOrEmpty(acceptAck)) {
                input.acceptAckType = new HL7_ID();
                input.acceptAckType.value = acceptAck;
            }

            string appAck = SelectableItem.getCode(headerConfigUserCtrl.AppAckTypeComboBox);
            if (!string.IsNullOrEmpty(appAck)) {
                input.appAckType = new HL7_ID();
                input.appAckType.value = appAck;
            }

            // The message is created before the patient is loaded and generated, so an exception
            // from here on leaves hl7Msg set while successfullyGenerated stays false.
            hl7Msg = new hl7_message(this.acctid, hl7_message.hl7_message_type.Immunization_Query, NORMETOClock.getNow(), null, null);

            input.patW = new PatientWithInfo();
            AuditLog_RecordAction.AddWrapper alAddWrapPatient = null;
            // Loads the patient for this form's account into the input; the patient lookup also
            // returns its own audit wrapper through the out parameter.
            input.patW.pat = NORMETOAdmin.Admin.getPatient(this.acctid, out alAddWrapPatient);

            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();

            // Passes the assembled input to the message, which fills the alAddWrapHl7Msg field
            // directly through the out parameter.
            this.hl7Msg.generate(input, errorTracker, out this.alAddWrapHl7Msg);

            // A view audit entry is recorded each time a message is shown, including each
            // regeneration that Export triggers.
            AuditLog_RecordAction.convertAndAdd2(this.alAddWrapHl7Msg, NORMETOAdmin.DataActionType.View, "Displaying", "in HL7 message");
            this.outputRtb.Text = this.hl7Msg.Message;
            this.successfullyGenerated = true;
            return true;
        }
    }
}
