/*
 * Builds an HL7 immunization (VXU) message for one account from the header fields of an embedded
 * configuration control, shows its text in a box the user can only copy from, and lets the user
 * export that text to a file or pass it to a handler the caller supplied. Picking a preset clears
 * the header control and then fills it with fixed values. generate() checks three required fields,
 * copies every header field into an HL7MessageCreator, and stores the returned wrapper and its
 * audit wrapper in fields. Export calls generate() again before writing the file, while Save
 * reuses whatever the last generate() left behind.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    public class EHRForm_patientExport_VXU : Form
    {
        private NORMETOAdmin admin;
        /// <summary>
        /// Account id passed to createMessage and, on Save, into the hl7_message built from the
        /// last result.
        /// </summary>
        private int acctid;
        /// <summary>
        /// Set true only when the last generate() passed validation and createMessage reported no
        /// error. Each failure path sets it back to false.
        /// </summary>
        private bool successfullyGenerated = false;
        /// <summary>
        /// Handler supplied by the caller and invoked by Save; when it is null the Save button does
        /// nothing.
        /// </summary>
        private EventHandler<hl7_message.GeneratedEventArgs> generatedEH;
        /// <summary>
        /// Cleared at the start of each generate(). It is assigned before the error check, so after
        /// a failed createMessage it is non-null even though successfullyGenerated is false.
        /// </summary>
        private HL7MessageWrapper msgWrap;
        /// <summary>
        /// Audit wrapper taken from msgWrap; it is used for the View and Copy audit entries and is
        /// passed along in Save's event arguments.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapHl7Msg;

        private Button generateBtn;
        private Button closeBtn;
        private Button exportBtn;
        private RichTextBox outputRtb;
        private Button saveBtn;
        private Label presetLbl;
        private ComboBox presetCmbBx;
        private hl7_2x_messageHeaderConfigUserCtrl headerConfigUserCtrl;
        private IContainer components = null;

        /// <summary>
        /// The preset names added here must match, character for character, the strings compared in
        /// presetCmbBx_SelectedIndexChanged, or selecting them fills in nothing beyond the shared
        /// fields.
        /// </summary>
        public EHRForm_patientExport_VXU(NORMETOAdmin _admin, int _acctid, EventHandler<hl7_message.GeneratedEventArgs> generatedEH)
        {
            this.InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            this.admin = _admin;
            this.acctid = _acctid;
            this.generatedEH = generatedEH;
            this.presetCmbBx.Items.Add("None");
            this.presetCmbBx.Items.Add("IZ-AD-1_Admin_Child");
            this.presetCmbBx.Items.Add("IZ-AD-2_Admin_Adult");
            this.presetCmbBx.Items.Add("IZ-AD-3_No_Consent");
            this.presetCmbBx.Items.Add("IZ-AD-4_Delete_Record");
            this.presetCmbBx.Items.Add("IZ-AD-5_Refusal");
            this.presetCmbBx.Items.Add("IZ-AD-6_Update_Record");
            this.presetCmbBx.Items.Add("IZ-AD-7_Historical_IIS-Error");
            this.presetCmbBx.Items.Add("IZ-AD-8_Admin_IIS-Warning");
            this.presetCmbBx.Items.Add("IZ-AD-9_Admin_IIS-2Warnings");
            this.presetCmbBx.Items.Add("IZ-AD-10_Historical_IIS-SysError");
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Regenerates before saving, so the file reflects the header fields as they are now rather
        /// than an earlier Generate. When validation or creation fails, generate() has already
        /// shown its message and no file dialog opens.
        /// </summary>
        private void exportBtn_Click(object sender, EventArgs e)
        {
            if (generate())
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.AddExtension = true;
                saveFileDialog.FileName = "adt_message";
                saveFileDialog.DefaultExt = "txt";
                saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The Copy audit entry is written before the file, so a failure inside
                    // SaveFile still leaves the entry in the audit log.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapHl7Msg, NORMETOAdmin.DataActionType.Copy, "Copying", "in HL7 message to file");
                    // TextTextOleObjs writes the box contents as plain text, with OLE objects
                    // written as their text form.
                    outputRtb.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.TextTextOleObjs);
                }
            }
        }

        private void generateBtn_Click(object sender, EventArgs e)
        {
            generate();
        }

        /// <summary>
        /// Does not regenerate: edits made to the header after the last Generate are not included
        /// until Generate is pressed again.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            if (generatedEH == null) return;
            // Both checks are needed because msgWrap stays non-null after a createMessage error,
            // while successfullyGenerated is false in that case.
            if (successfullyGenerated == false || msgWrap == null)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "A message has not been generated to save.", false);
                return;
            }

            // Packages the account, the Immunization type, the current clock time, the control id
            // from the wrapper and the message text; the handler receives a null sender.
            hl7_message msg = new hl7_message(acctid, hl7_message.hl7_message_type.Immunization, NORMETOClock.getNow(), msgWrap.msgCtrlId, msgWrap.msg.ToString());
            hl7_message.GeneratedEventArgs eventArgs = new hl7_message.GeneratedEventArgs(msg, alAddWrapHl7Msg);
            generatedEH(null, eventArgs);
        }

        private void presetCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops values from a previous preset carrying over. Selecting "None"
            // therefore leaves the header control empty.
            headerConfigUserCtrl.clear();

            // Control ID
            if (presetCmbBx.Text.Equals("IZ-AD-1_Admin_Child"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-1.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-2_Admin_Adult"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-2.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-3_No_Consent"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-3.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-4_Delete_Record"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-4.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-5_Refusal"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-5.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-6_Update_Record"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-6.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-7_Historical_IIS-Error"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-7.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-8_Admin_IIS-Warning"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-8.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-9_Admin_IIS-2Warnings"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-9.1_Send_V04_Z22";
            else if (presetCmbBx.Text.Equals("IZ-AD-10_Historical_IIS-SysError"))
                headerConfigUserCtrl.MessageControlIdCmbBx.Text = "NIST-IZ-AD-10.1_Send_V04_Z22";

            // Date/Time
            if (presetCmbBx.Text.Equals("IZ-AD-1_Admin_Child") ||
                presetCmbBx.Text.Equals("IZ-AD-2_Admin_Adult") ||
                presetCmbBx.Text.Equals("IZ-AD-3_No_Consent") ||
                presetCmbBx.Text.Equals("IZ-AD-4_Delete_Record") ||
                presetCmbBx.Text.Equals("IZ-AD-5_Refusal") ||
                presetCmbBx.Text.Equals("IZ-AD-6_Update_Record") ||
                presetCmbBx.Text.Equals("IZ-AD-7_Historical_IIS-Error") ||
                presetCmbBx.Text.Equals("IZ-AD-10_Historical_IIS-SysError"))
                headerConfigUserCtrl.MessageDateTimePicker.Value = new DateTime(2015, 06, 24);
            else if (presetCmbBx.Text.Equals("IZ-AD-8_Admin_IIS-Warning") ||
                     presetCmbBx.Text.Equals("IZ-AD-9_Admin_IIS-2Warnings"))
                headerConfigUserCtrl.MessageDateTimePicker.Value = new DateTime(2015, 06, 25);

            // Fields shared by every preset except "None". For example, IZ-AD-7 gets the control
            // id NIST-IZ-AD-7.1_Send_V04_Z22, the 24 June 2015 date, these namespaces and the
            // organization identifiers below, but no universal IDs.
            if (presetCmbBx.Text.Equals("None") == false)
            {
                headerConfigUserCtrl.SendingApplicationNamespaceIdCmbBx.Text = "NISTEHRAPP";
                headerConfigUserCtrl.SendingFacilityNamespaceIdCmbBx.Text = "NISTEHRFAC";
                headerConfigUserCtrl.ReceivingApplicationNamespaceIdCmbBx.Text = "NISTIISAPP";
                headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text = "NISTIISFAC";
                headerConfigUserCtrl.SendingOrganizationNameCmbBx.Text = "NISTEHRFAC";
                headerConfigUserCtrl.ReceivingOrganizationNameCmbBx.Text = "NISTIISFAC";
                // Acknowledgement types are set through SelectableItem.setCode rather than through
                // Text. generate() reads them back with getCode.
                normeto.opti.utilities.SelectableItem.setCode(headerConfigUserCtrl.AcceptAckTypeComboBox, "ER");
                normeto.opti.utilities.SelectableItem.setCode(headerConfigUserCtrl.AppAckTypeComboBox, "AL");
                headerConfigUserCtrl.PatientIdAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-MPI-1";
            }

            // Only IZ-AD-8 fills in the universal ID and universal ID type fields. Every other
            // preset leaves them empty after the clear.
            if (presetCmbBx.Text.Equals("IZ-AD-8_Admin_IIS-Warning"))
            {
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
            // IZ-AD-7 and IZ-AD-8 are the only presets that fill in the assigning authority,
            // identifier type code and identifier for both organizations.
            if (presetCmbBx.Text.Equals("IZ-AD-7_Historical_IIS-Error") ||
                presetCmbBx.Text.Equals("IZ-AD-8_Admin_IIS-Warning"))
            {
                headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-AA-IZ-1";
                normeto.opti.utilities.SelectableItem.setCode(headerConfigUserCtrl.SendingOrganizationTypeCodeCmbBx, "XX");
                headerConfigUserCtrl.SendingOrganizationIdentifierCmbBx.Text = "100-6482";
                headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = "NIST-AA-IZ-1";
                normeto.opti.utilities.SelectableItem.setCode(headerConfigUserCtrl.ReceivingOrganizationIdentifierTypeCodeCmbBx, "XX");
                headerConfigUserCtrl.ReceivingOrganizationIdentifierCmbBx.Text = "100-3322";
            }
        }

        private void outputRTB_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppresses every key press except Ctrl+C without Shift. So Ctrl+C copies, while
            // Ctrl+Shift+C, Ctrl+A, typing and Delete are all blocked.
            e.SuppressKeyPress = !(e.KeyCode == Keys.C && e.Control) || e.Shift;
        }


        // generate message ---------------------------------------------------------------------

        public bool generate()
        {
            // Resetting here means that a validation failure leaves Save no wrapper from an
            // earlier run.
            msgWrap = null;
            bool hasInvalidData = false;
            StringBuilder sb = new StringBuilder();
            // All missing fields are gathered before anything is shown, so with both
            // acknowledgement types empty the box lists two lines under the ERROR header.
            sb.Append("ERROR:\r\n");
            // Only these three fields are required here. Every other header field may be empty and
            // is passed on as it is.
            if (string.IsNullOrEmpty(headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text))
            {
                sb.Append("Missing receiving facility.\r\n");
                hasInvalidData = true;
            }
            if (string.IsNullOrEmpty(headerConfigUserCtrl.AcceptAckTypeComboBox.Text))
            {
                sb.Append("Missing Acceptance Acknowledgement Type.\r\n");
                hasInvalidData = true;
            }
            if (string.IsNullOrEmpty(headerConfigUserCtrl.AppAckTypeComboBox.Text))
            {
                sb.Append("Missing Application Acknowledgement Type.\r\n");
                hasInvalidData = true;
            }

            // On validation failure the output box is not cleared, so text from an earlier run
            // stays visible while successfullyGenerated is false.
            if (hasInvalidData)
            {
                successfullyGenerated = false;
                MessageBox.Show(sb.ToString());
                return false;
            }


            // Cleared before AppendText so that the box holds exactly one message.
            outputRtb.Clear();

            HL7MessageCreator msg = new HL7MessageCreator();

            // setup config from user control
            msg.messageControlId = headerConfigUserCtrl.MessageControlIdCmbBx.Text;
            msg.sendingApplicationNamespaceId = headerConfigUserCtrl.SendingApplicationNamespaceIdCmbBx.Text;
            msg.sendingApplicationUniversalId = headerConfigUserCtrl.SendingApplicationUniversalIdCmbBx.Text;
            msg.sendingApplicationUniversalIdType = headerConfigUserCtrl.SendingApplicationUniversalIdTypeCmbBx.Text;
            msg.sendingFacilityNamespaceId = headerConfigUserCtrl.SendingFacilityNamespaceIdCmbBx.Text;
            msg.sendingFacilityUniversalId = headerConfigUserCtrl.SendingFacilityUniversalIdCmbBx.Text;
            msg.sendingFacilityUniversalIdType = headerConfigUserCtrl.SendingFacilityUniversalIdTypeCmbBx.Text;
            msg.receivingApplicationNamespaceId = headerConfigUserCtrl.ReceivingApplicationNamespaceIdCmbBx.Text;
            msg.receivingApplicationUniversalId = headerConfigUserCtrl.ReceivingApplicationUniversalIdCmbBx.Text;
            msg.receivingApplicationUniversalIdType = headerConfigUserCtrl.ReceivingApplicationUniversalIdTypeCmbBx.Text;
            msg.receivingFacilityNamespaceId = headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text;
            msg.receivingFacilityUniversalId = headerConfigUserCtrl.ReceivingFacilityUniversalIdCmbBx.Text;
            msg.receivingFacilityUniversalIdType = headerConfigUserCtrl.ReceivingFacilityUniversalIdTypeCmbBx.Text;
            msg.sendingOrganizationName = headerConfigUserCtrl.SendingOrganizationNameCmbBx.Text;
            // A new HierarchicalDesignator is built on each call, so no designator is shared
            // between runs.
            msg.sendingOrganizationAssigningAuthority = new HierarchicalDesignator();
            msg.sendingOrganizationAssigningAuthority.NamespaceId = headerConfigUserCtrl.SendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text;
            msg.sendingOrganizationAssigningAuthority.UniversalId = headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text;
            msg.sendingOrganizationAssigningAuthority.UniversalIdType = headerConfigUserCtrl.SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text;
            // Identifier type codes are read with getCode, whereas the other organization fields
            // are read from Text.
            msg.sendingOrganizationIdentifierTypeCode = normeto.opti.utilities.SelectableItem.getCode(headerConfigUserCtrl.SendingOrganizationTypeCodeCmbBx);
            msg.sendingOrganizationIdentifier = headerConfigUserCtrl.SendingOrganizationIdentifierCmbBx.Text;
            msg.receivingOrganizationName = headerConfigUserCtrl.ReceivingOrganizationNameCmbBx.Text;
            msg.receivingOrganizationAssigningAuthority = new HierarchicalDesignator();
            msg.receivingOrganizationAssigningAuthority.NamespaceId = headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text;
            msg.receivingOrganizationAssigningAuthority.UniversalId = headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text;
            msg.receivingOrganizationAssigningAuthority.UniversalIdType = headerConfigUserCtrl.ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text;
            msg.receivingOrganizationIdentifierTypeCode = normeto.opti.utilities.SelectableItem.getCode(headerConfigUserCtrl.ReceivingOrganizationIdentifierTypeCodeCmbBx);
            msg.receivingOrganizationIdentifier = headerConfigUserCtrl.ReceivingOrganizationIdentifierCmbBx.Text;
            msg.patientIdAssigningAuthorityNamespaceId = headerConfigUserCtrl.PatientIdAssigningAuthorityNamespaceIdCmbBx.Text;
            msg.patientIdAssigningAuthorityUniversalId = headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdCmbBx.Text;
            msg.patientIdAssigningAuthorityUniversalIdType = headerConfigUserCtrl.PatientIdAssigningAuthorityUniversalIdTypeCmbBx.Text;

            // The acknowledgement types were checked by their Text but are passed here as codes
            // from getCode. The receiving facility namespace is passed both here and through the
            // field set above.
            msgWrap = msg.createMessage(headerConfigUserCtrl.MessageDateTimePicker.Value,
                                        null,
                                        headerConfigUserCtrl.ReceivingFacilityNamespaceIdCmbBx.Text,
                                        normeto.opti.utilities.SelectableItem.getCode(headerConfigUserCtrl.AcceptAckTypeComboBox),
                                        normeto.opti.utilities.SelectableItem.getCode(headerConfigUserCtrl.AppAckTypeComboBox),
                                        acctid, 
                                        CYDERO.HL7Message.MessageType.EHR_VXU,
                                        false);
            // Taken before the error check, so the audit wrapper is updated even when creation
            // fails.
            alAddWrapHl7Msg = msgWrap.alAddWrap;
            if (msgWrap.errExists)
            {
                successfullyGenerated = false;
                MessageBox.Show(msgWrap.errMsg);
                return false;
            }

            // The View audit entry is written only on success, just before the message text is
            // displayed.
            AuditLog_RecordAction.convertAndAdd2(alAddWrapHl7Msg, NORMETOAdmin.DataActionType.View, "Displaying", "in HL7 message");

            successfullyGenerated = true;

            outputRtb.AppendText(msgWrap.msg.ToString());
            return true;
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the buttons along the top, the header control below them, and the output box at
        /// the bottom anchored on all four sides so it grows with the form. This method wires the
        /// click handlers, the copy-only KeyDown handler and the preset SelectedIndexChanged
        /// handler, and loads the form icon from resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EHRForm_patientExport_VXU));
            this.generateBtn = new Button();
            this.closeBtn = new Button();
            this.exportBtn = new Button();
            this.outputRtb = new RichTextBox();
            this.saveBtn = new Button();
            this.presetLbl = new Label();
            this.presetCmbBx = new ComboBox();
            this.headerConfigUserCtrl = new hl7_2x_messageHeaderConfigUserCtrl();
            this.SuspendLayout();
            // 
            // generateBtn
            // 
            this.generateBtn.BackColor = Color.Navy;
            this.generateBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.generateBtn.ForeColor = Color.White;
            this.generateBtn.Location = new Point(12, 12);
            this.generateBtn.Name = "generateBtn";
            this.generateBtn.Size = new Size(101, 29);
            this.generateBtn.TabIndex = 20;
            this.generateBtn.Text = "Generate";
            this.generateBtn.UseVisualStyleBackColor = false;
            this.generateBtn.Click += new EventHandler(this.generateBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = Color.Navy;
            this.closeBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = Color.White;
            this.closeBtn.Location = new Point(285, 12);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new Size(77, 29);
            this.closeBtn.TabIndex = 18;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // exportBtn
            // 
            this.exportBtn.BackColor = Color.Navy;
            this.exportBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.exportBtn.ForeColor = Color.White;
            this.exportBtn.Location = new Point(119, 12);
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.Size = new Size(77, 29);
            this.exportBtn.TabIndex = 17;
            this.exportBtn.Text = "Export";
            this.exportBtn.UseVisualStyleBackColor = false;
            this.exportBtn.Click += new EventHandler(this.exportBtn_Click);
            // 
            // outputRtb
            // 
            this.outputRtb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.outputRtb.Location = new Point(12, 435);
            this.outputRtb.Name = "outputRtb";
            this.outputRtb.Size = new Size(844, 170);
            this.outputRtb.TabIndex = 16;
            this.outputRtb.Text = "";
            this.outputRtb.KeyDown += new KeyEventHandler(this.outputRTB_KeyDown);
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = Color.Navy;
            this.saveBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = Color.White;
            this.saveBtn.Location = new Point(202, 12);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new Size(77, 29);
            this.saveBtn.TabIndex = 52;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new EventHandler(this.saveBtn_Click);
            // 
            // presetLbl
            // 
            this.presetLbl.AutoSize = true;
            this.presetLbl.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.presetLbl.ForeColor = Color.Navy;
            this.presetLbl.Location = new Point(373, 6);
            this.presetLbl.Margin = new Padding(2, 0, 2, 0);
            this.presetLbl.Name = "presetLbl";
            this.presetLbl.Size = new Size(47, 14);
            this.presetLbl.TabIndex = 53;
            this.presetLbl.Text = "Preset:";
            // 
            // presetCmbBx
            // 
            this.presetCmbBx.Location = new Point(424, 3);
            this.presetCmbBx.Margin = new Padding(2);
            this.presetCmbBx.Name = "presetCmbBx";
            this.presetCmbBx.Size = new Size(172, 21);
            this.presetCmbBx.TabIndex = 54;
            this.presetCmbBx.SelectedIndexChanged += new EventHandler(this.presetCmbBx_SelectedIndexChanged);
            // 
            // headerConfigUserCtrl
            // 
            this.headerConfigUserCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.headerConfigUserCtrl.AutoScroll = true;
            this.headerConfigUserCtrl.Location = new Point(0, 47);
            this.headerConfigUserCtrl.Name = "headerConfigUserCtrl";
            this.headerConfigUserCtrl.Size = new Size(867, 373);
            this.headerConfigUserCtrl.TabIndex = 55;
            // 
            // EHRForm_patientExport_VXU
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(868, 617);
            this.Controls.Add(this.headerConfigUserCtrl);
            this.Controls.Add(this.presetLbl);
            this.Controls.Add(this.presetCmbBx);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.generateBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.exportBtn);
            this.Controls.Add(this.outputRtb);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(884, 656);
            this.Name = "EHRForm_patientExport_VXU";
            this.Text = "Patient VXU Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
