/*
 * A WinForms user control for editing message header values: date/time, control ID, sending and
 * receiving application and facility, sending and receiving organization with their assigning
 * authorities, acknowledgement types, and the patient ID assigning authority. The constructor
 * first builds the layout, then seeds every combo box with one or more suggested entries, and
 * seeds the four code-list boxes from shared SelectableItem arrays. Outside code reaches the
 * controls through read-only properties and reads or writes what is shown. clear() blanks the
 * typed text but keeps every seeded item, so the suggestions stay in each dropdown after a reset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

using normeto.opti;

namespace Callaren
{
    public partial class hl7_2x_messageHeaderConfigUserCtrl : UserControl
    {
        /// <summary>
        /// Each property below returns the live control object rather than its current value. A
        /// caller can therefore read the user's entry at any time, and can also change the items,
        /// text or selection shown on screen.
        /// </summary>
        public DateTimePicker MessageDateTimePicker
        {
            get { return messageDateTimePicker; }
        }

        /// <summary>
        /// The message control ID box is seeded with four query identifiers in the constructor. It
        /// starts with none of them selected, so its text is empty until the user picks or types
        /// one.
        /// </summary>
        public ComboBox MessageControlIdCmbBx
        {
            get { return messageControlIdCmbBx; }
        }

        public ComboBox SendingApplicationNamespaceIdCmbBx
        {
            get { return sendingApplicationNamespaceIdCmbBx; }
        }

        public ComboBox SendingApplicationUniversalIdCmbBx
        {
            get { return sendingApplicationUniversalIdCmbBx; }
        }

        public ComboBox SendingApplicationUniversalIdTypeCmbBx
        {
            get { return sendingApplicationUniversalIdTypeCmbBx; }
        }

        public ComboBox SendingFacilityNamespaceIdCmbBx
        {
            get { return sendingFacilityNamespaceIdCmbBx; }
        }

        public ComboBox SendingFacilityUniversalIdCmbBx
        {
            get { return sendingFacilityUniversalIdCmbBx; }
        }

        public ComboBox SendingFacilityUniversalIdTypeCmbBx
        {
            get { return sendingFacilityUniversalIdTypeCmbBx; }
        }

        public ComboBox ReceivingApplicationNamespaceIdCmbBx
        {
            get { return receivingApplicationNamespaceIdCmbBx; }
        }

        public ComboBox ReceivingApplicationUniversalIdCmbBx
        {
            get { return receivingApplicationUniversalIdCmbBx; }
        }

        public ComboBox ReceivingApplicationUniversalIdTypeCmbBx
        {
            get { return receivingApplicationUniversalIdTypeCmbBx; }
        }

        public ComboBox ReceivingFacilityNamespaceIdCmbBx
        {
            get { return receivingFacilityNamespaceIdCmbBx; }
        }

        public ComboBox ReceivingFacilityUniversalIdCmbBx
        {
            get { return receivingFacilityUniversalIdCmbBx; }
        }

        public ComboBox ReceivingFacilityUniversalIdTypeCmbBx
        {
            get { return receivingFacilityUniversalIdTypeCmbBx; }
        }

        public ComboBox SendingOrganizationNameCmbBx
        {
            get { return sendingOrganizationNameCmbBx; }
        }

        public ComboBox SendingOrganizationAssigningAuthorityNamespaceIdCmbBx
        {
            get { return sendingOrganizationAssigningAuthorityNamespaceIdCmbBx; }
        }

        public ComboBox SendingOrganizationAssigningAuthorityUniversalIdCmbBx
        {
            get { return sendingOrganizationAssigningAuthorityUniversalIdCmbBx; }
        }

        public ComboBox SendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx
        {
            get { return sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx; }
        }

        /// <summary>
        /// The list behind this box comes from SelectableItem.identifierType, the same array that
        /// feeds ReceivingOrganizationIdentifierTypeCodeCmbBx.
        /// </summary>
        public ComboBox SendingOrganizationTypeCodeCmbBx
        {
            get { return sendingOrganizationTypeCodeCmbBx; }
        }

        public ComboBox SendingOrganizationIdentifierCmbBx
        {
            get { return sendingOrganizationIdentifierCmbBx; }
        }

        public ComboBox ReceivingOrganizationNameCmbBx
        {
            get { return receivingOrganizationNameCmbBx; }
        }

        public ComboBox ReceivingOrganizationAssigningAuthorityNamespaceIdCmbBx
        {
            get { return receivingOrganizationAssigningAuthorityNamespaceIdCmbBx; }
        }

        public ComboBox ReceivingOrganizationAssigningAuthorityUniversalIdCmbBx
        {
            get { return receivingOrganizationAssigningAuthorityUniversalIdCmbBx; }
        }

        public ComboBox ReceivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx
        {
            get { return receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx; }
        }

        public ComboBox ReceivingOrganizationIdentifierTypeCodeCmbBx
        {
            get { return receivingOrganizationIdentifierTypeCodeCmbBx; }
        }

        public ComboBox ReceivingOrganizationIdentifierCmbBx
        {
            get { return receivingOrganizationIdentifierCmbBx; }
        }

        /// <summary>
        /// This box and AppAckTypeComboBox are the only boxes the constructor and clear() leave on
        /// a selected entry, index 0, rather than blank.
        /// </summary>
        public ComboBox AcceptAckTypeComboBox
        {
            get { return acceptAckTypeComboBox; }
        }

        public ComboBox AppAckTypeComboBox
        {
            get { return appAckTypeComboBox; }
        }

        public ComboBox PatientIdAssigningAuthorityNamespaceIdCmbBx
        {
            get { return patientIdAssigningAuthorityNamespaceIdCmbBx; }
        }

        public ComboBox PatientIdAssigningAuthorityUniversalIdCmbBx
        {
            get { return patientIdAssigningAuthorityUniversalIdCmbBx; }
        }

        public ComboBox PatientIdAssigningAuthorityUniversalIdTypeCmbBx
        {
            get { return patientIdAssigningAuthorityUniversalIdTypeCmbBx; }
        }

        /// <summary>
        /// Order matters here: the fields are null until InitializeComponent has created them, so
        /// any Items call placed above it would throw a NullReferenceException.
        /// </summary>
        public hl7_2x_messageHeaderConfigUserCtrl()
        {
            InitializeComponent();

            // message control id combbox
            messageControlIdCmbBx.Items.Add("NIST-IZ-QR-1.1_Query_Q11_Z44");
            messageControlIdCmbBx.Items.Add("NIST-IZ-QR-2.1_Query_Q11_Z44");
            messageControlIdCmbBx.Items.Add("NIST-IZ-QR-3.1_Query_Q11_Z44");
            messageControlIdCmbBx.Items.Add("NIST-IZ-QR-4.1_Query_Q11_Z44");
            // Sending Organization
                
            // sending organization identifier type combobox
            sendingOrganizationTypeCodeCmbBx.Items.Clear();
            // AddRange puts the shared array's entries into this box's own Items collection. Each
            // box keeps a separate collection, so adding to or removing from one box later does
            // not change the other box that uses the same array.
            sendingOrganizationTypeCodeCmbBx.Items.AddRange(SelectableItem.identifierType);
            // An index of -1 means no entry is selected, so the box opens blank and any code
            // reading SelectedItem gets null until the user chooses.
            sendingOrganizationTypeCodeCmbBx.SelectedIndex = -1;
            
            // Receiving Organization
            // receiving organization identifier type combobox
            receivingOrganizationIdentifierTypeCodeCmbBx.Items.Clear();
            receivingOrganizationIdentifierTypeCodeCmbBx.Items.AddRange(SelectableItem.identifierType);
            receivingOrganizationIdentifierTypeCodeCmbBx.SelectedIndex = -1;
            
            // accept acknowledgement type combobox
            acceptAckTypeComboBox.Items.Clear();
            acceptAckTypeComboBox.Items.AddRange(SelectableItem.acceptAcknowledgementTypeComboBox);
            // Index 0 selects the first entry of the shared array as the default. If that array
            // were empty, setting SelectedIndex to 0 would throw ArgumentOutOfRangeException and
            // the control could not be constructed.
            acceptAckTypeComboBox.SelectedIndex = 0;

            // application acknowledgement type combobox
            appAckTypeComboBox.Items.Clear();
            appAckTypeComboBox.Items.AddRange(SelectableItem.applicationAcknowledgementTypeComboBox);
            appAckTypeComboBox.SelectedIndex = 0;

            // sending settings
            sendingApplicationNamespaceIdCmbBx.Items.Add("NISTEHRAPP");
            // Each of these boxes gets exactly one suggestion and none is selected. DropDownStyle
            // is left at its default, so the user can also type any other text instead of the
            // suggestion.
            sendingApplicationUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.1");
            sendingApplicationUniversalIdTypeCmbBx.Items.Add("ISO");
            sendingFacilityNamespaceIdCmbBx.Items.Add("NISTEHRFAC");
            sendingFacilityUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.2");
            sendingFacilityUniversalIdTypeCmbBx.Items.Add("ISO");
            // receiving settings
            receivingApplicationNamespaceIdCmbBx.Items.Add("NISTIISAPP");
            // The receiving application and facility follow the same three-part pattern as the
            // sending side: namespace ID, universal ID, and "ISO" as the universal ID type.
            receivingApplicationUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.3");
            receivingApplicationUniversalIdTypeCmbBx.Items.Add("ISO");
            receivingFacilityNamespaceIdCmbBx.Items.Add("NISTIISFAC");
            receivingFacilityUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.4");
            receivingFacilityUniversalIdTypeCmbBx.Items.Add("ISO");

            // organizations
            // sending
            sendingOrganizationNameCmbBx.Items.Add("NISTEHRFAC");

            // receiving
            receivingOrganizationNameCmbBx.Items.Add("NISTIISFAC");

            // patient
            patientIdAssigningAuthorityNamespaceIdCmbBx.Items.Add("NIST-MPI-1");
            patientIdAssigningAuthorityUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.5");
            patientIdAssigningAuthorityUniversalIdTypeCmbBx.Items.Add("ISO");

            // Assigning Authority for sending organization
            sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Items.Add("NIST-AA-IZ-1");
            // The receiving organization's assigning authority below is seeded with the same
            // namespace ID, universal ID and type as this one. Editing one box later has no effect
            // on the other.
            sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.9");
            sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Items.Add("ISO");

            // Identifier for sending organization
            sendingOrganizationIdentifierCmbBx.Items.Add("100-6482");

            // Assigning Authority for receiving organization
            receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Items.Add("NIST-AA-IZ-1");
            receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Items.Add("2.16.840.1.113883.3.72.5.40.9");
            receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Items.Add("ISO");

            // Identifier for receiving organization
            receivingOrganizationIdentifierCmbBx.Items.Add("100-3322");
        }

        // clear all data in the form
        public void clear()
        {
            // A DateTimePicker always holds a value, so the closest thing to a reset is the
            // current time at the moment clear() runs. Seconds are kept in Value but are not
            // shown, because the custom format stops at minutes.
            messageDateTimePicker.Value = DateTime.Now;
            // Setting Text only blanks the visible edit text. The Items list filled by the
            // constructor is untouched, so the seeded suggestions can still be picked again after
            // a reset.
            messageControlIdCmbBx.Text = string.Empty;

            sendingApplicationNamespaceIdCmbBx.Text = string.Empty;
            sendingApplicationUniversalIdCmbBx.Text = string.Empty;
            sendingApplicationUniversalIdTypeCmbBx.Text = string.Empty;

            sendingFacilityNamespaceIdCmbBx.Text = string.Empty;
            sendingFacilityUniversalIdCmbBx.Text = string.Empty;
            sendingFacilityUniversalIdTypeCmbBx.Text = string.Empty;

            receivingApplicationNamespaceIdCmbBx.Text = string.Empty;
            receivingApplicationUniversalIdCmbBx.Text = string.Empty;
            receivingApplicationUniversalIdTypeCmbBx.Text = string.Empty;

            receivingFacilityNamespaceIdCmbBx.Text = string.Empty;
            receivingFacilityUniversalIdCmbBx.Text = string.Empty;
            receivingFacilityUniversalIdTypeCmbBx.Text = string.Empty;

            sendingOrganizationNameCmbBx.Text = string.Empty;
            sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = string.Empty;
            sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Text = string.Empty;
            sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text = string.Empty;
            // The identifier type boxes are blanked through Text here. The constructor blanks them
            // through SelectedIndex = -1 instead, and either way they show no choice until the
            // user picks one.
            sendingOrganizationTypeCodeCmbBx.Text = string.Empty;
            sendingOrganizationIdentifierCmbBx.Text = string.Empty;

            receivingOrganizationNameCmbBx.Text = string.Empty;
            receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Text = string.Empty;
            receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Text = string.Empty;
            receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Text = string.Empty;
            receivingOrganizationIdentifierTypeCodeCmbBx.Text = string.Empty;
            receivingOrganizationIdentifierCmbBx.Text = string.Empty;

            // Unlike the other boxes, these two go back to their first entry rather than to blank,
            // which matches the state the constructor leaves them in. The same rule applies as in
            // the constructor: each list must hold at least one item, or setting index 0 throws.
            acceptAckTypeComboBox.SelectedIndex = 0;
            appAckTypeComboBox.SelectedIndex = 0;

            // The patient assigning authority boxes are reset last. Like the other text boxes,
            // they keep the single seeded suggestion in their list after being blanked.
            patientIdAssigningAuthorityNamespaceIdCmbBx.Text = string.Empty;
            patientIdAssigningAuthorityUniversalIdCmbBx.Text = string.Empty;
            patientIdAssigningAuthorityUniversalIdTypeCmbBx.Text = string.Empty;
        }
    }
}
