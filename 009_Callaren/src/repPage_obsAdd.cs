/*
 * Dialog for creating or editing a single observation record. The constructor fills the pick lists
 * according to the Settings parent type and code type, then copies any existing Observation into
 * the controls through load. Save reads the controls back into that Observation as HL7-style data
 * types and collects every validation problem into one warning. For encounter parents it stores
 * the record itself, and for all parents it calls hl7SyncPatient and raises the codeAdded
 * callback. Four code finder dialogs feed their picks back through callback methods that fill the
 * matching text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using normeto.libs;
using ElteVel;
using System.Drawing;
using normeto.opti.utilities;
using normeto.opti.uts;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.NORMETOControl;
using static normeto.opti.uts.UmlsCodeFinder;

namespace Callaren
{
    public partial class repPage_obsAdd : Form, I_AuditLog_Control
    {

        #region Vars

        /// <summary>
        /// The observation being edited. It is null for a new entry until Save creates one, and
        /// Save writes straight into this same instance rather than into a copy.
        /// </summary>
        Observation obs;
        /// <summary>
        /// Raised after a valid Save with the observation and the existing flag. It may be null, in
        /// which case no callback is made.
        /// </summary>
        EventHandler<ObsCodeAddedEventArgs> codeAdded;
        DataSet DS = new DataSet();
        DataTable DT = new DataTable();
        /// <summary>
        /// Last Code picked in the observation code finder. Save builds the identifier from the
        /// text boxes, so any edits typed after a pick are what gets stored.
        /// </summary>
        Code obsCode;
        Code obsMtdCode;
        Code adtlCode;
        Code altCode;
        /// <summary>
        /// Patient account id passed to the audit log, saveObservation, updateEhrFile, addUserLog
        /// and hl7SyncPatient.
        /// </summary>
        int acctid;

        /// <summary>
        /// Fixed in the constructor from obs != null. It chooses insert versus update on Save and
        /// is passed to the callback; Clear does not change it.
        /// </summary>
        bool existing = false;
        /// <summary>
        /// Never null once the constructor has run. Its parentType and codeType decide which code
        /// list loads, which value tabs Save reads and whether a value is required.
        /// </summary>
        Settings settings;
        normeto.libs.UISettings parentSettings;
        /// <summary>
        /// When true, date pickers are reset through setDateTimePickerValuesToMin, the notes editor
        /// opens read-only, and load writes no audit entry.
        /// </summary>
        bool readOnly = false;
        /// <summary>
        /// Handed to the notes item editor as its parent wrapper.
        /// </summary>
        private ControlWrapper ctrlWrap;

        /// <summary>
        /// After a valid Save this holds the stored observation, including one created for a new
        /// entry; it stays null if a new entry is closed unsaved.
        /// </summary>
        public Observation Obs
        {
            get
            {
                return obs;
            }
        }

        /// <summary>
        /// Gives callers access to the notes list control.
        /// </summary>
        public UserListCtrl NotesListCtrl
        {
            get { return notesCtrl; }
        }
        #endregion

        #region Functions


        #region Constructors



        /// <summary>
        /// Overload with no parent UI settings; it forwards null for them.
        /// </summary>
        public repPage_obsAdd(Settings settings, EventHandler<ObsCodeAddedEventArgs> codeAdded, Observation obs, int acctid) : this(settings, null, codeAdded, obs, acctid) { }

        /// <summary>
        /// Overload for an editable form: readOnly is false and no control wrapper is passed.
        /// </summary>
        public repPage_obsAdd(Settings settings, normeto.libs.UISettings parentSettings, EventHandler<ObsCodeAddedEventArgs> codeAdded, Observation obs, int acctid) : this(settings, parentSettings, codeAdded, obs, acctid, false, null) { }

        /// <summary>
        /// All fields must be set before InitializeComponent, setupNotes and load, because those
        /// read readOnly, ctrlWrap, obs and settings. Event handlers are attached only at the very
        /// end, so the checkbox and radio changes made by load do not fire the mutual-exclusion
        /// handler or the combo change handler.
        /// </summary>
        public repPage_obsAdd(Settings settings, normeto.libs.UISettings parentSettings, EventHandler<ObsCodeAddedEventArgs> codeAdded, Observation obs, int acctid, bool readOnly, ControlWrapper ctrlWrap)
        {

            #region Initiallization
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            //A class that we can use to handle the ui settings with.
            this.settings = settings;
            //How we pass in UI settings from another window, such as the ability to view otherwise, uneditable information.
            this.parentSettings = parentSettings;
            this.codeAdded = codeAdded;
            this.obs = obs;
            this.acctid = acctid;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            CrystalGUI.updateGUIcolors(this);

            // Only read-only forms get this reset, and it runs on the freshly built controls
            // before any values are loaded into them.
            if (readOnly) setDateTimePickerValuesToMin(this);

            // A missing Settings is replaced by a default one, which leaves parentType and
            // codeType at their enum defaults.
            if (this.settings == null) this.settings = new Settings();

            #region Settings
            // Binds each name declared in Settings.setControlNameList to the control it governs so
            // that updateUI can show, hide or enable it. Status is a parent entry with Label and
            // ComboBox children, and Save looks up that same Status/ComboBox path.
            this.settings.setControlSettings(new ControlSettings("SubId", idGB));
            this.settings.setControlSettings(new ControlSettings("Time", timeGB));
            this.settings.setControlSettings(new ControlSettings("Method", methodGB));
            this.settings.setControlSettings(new ControlSettings("Status")).setControlSettings(new ControlSettings("Label", statusLbl)).setControlSettings(new ControlSettings("ComboBox", statusCmbBx));
            this.settings.updateUI();
            #endregion




            // Drops the designer's placeholder items. The list is refilled only when codeType is
            // None, so with any other code type the common code combo stays empty.
            codeComboBox.Items.Clear();
            if (this.settings.parentType.Equals(Observation.ParentType.ENCOUNTER))
            {
                if (this.settings.codeType.Equals(Observation.CodeType.None))
                {
                    codeComboBox.Items.AddRange(SelectableItem.obsIdent);
                }
            }
            else if (this.settings.parentType.Equals(Observation.ParentType.Immunization))
            {
                if (this.settings.codeType.Equals(Observation.CodeType.None))
                {

                    // Immunization entries are sorted with CompareText before being added. The
                    // combo is also marked Sorted in the designer, which orders the items by their
                    // string form.
                    List<SelectableItem> immzObs = NORMETOArray.ToList(SelectableItem.immzObservation);
                    ValneVo.Sort(ref immzObs, SelectableItem.CompareText());
                    codeComboBox.Items.AddRange(ValneVo.ToArray(immzObs));
                }
            }
            else if (this.settings.parentType.Equals(Observation.ParentType.ESIGNATURE))
            {
                if (this.settings.codeType.Equals(Observation.CodeType.None))
                {

                    codeComboBox.Items.AddRange(SelectableItem.obsIdent);
                }
            }

            // Units come from the UCUM array, and Save looks the unit text up again in that same
            // array.
            unitTypeComboBox.Items.Clear();
            unitTypeComboBox.Items.AddRange(SelectableItem.getUcumArr());

            // Save stores only the first character of the selected status code.
            statusCmbBx.Items.Clear();
            statusCmbBx.Items.AddRange(SelectableItem.resultstatus);

            // Sets up the notes control before load, because load fills that list.
            setupNotes();
            // This tab is removed exactly when codeType is None, which is the only case in which
            // Save reads the other value tabs. Otherwise it stays, and Save reads none of the
            // value tabs at all.
            if (this.settings.codeType.Equals(Observation.CodeType.None)) obsValueTabControl.TabPages.Remove(progenityTab);
            // The company name and the group NPI for the current location pre-fill the Facility
            // tab; load overwrites them when the observation carries a facility value.
            Company comp = Admin.getComp();
            facilityNameTextBox.Text = comp.name;
            facilityNpiTextBox.Text = comp.getGroupNPI(Admin.locid);

            

            // existing obs ?
            existing = (obs != null);
            // load returns at once for a new entry, leaving the defaults set above.
            load(obs);

            // The More button is always hidden and disabled.
            moreBtn.Enabled = false;
            moreBtn.Visible = false;
            
            // New entries default to choosing from the common code list; for existing ones load
            // has already set the radio buttons.
            if (!existing) selectableObsCodeRadBtn.Checked = true;

            codeComboBox.SelectedIndexChanged += new EventHandler(codeComboBox_SelectedIndexChanged);
            obsMtdCodeFinderBtn.Click += new EventHandler(obsMtdCodeFinderBtn_Click);
            codeFinderButton.Click += new EventHandler(codeFinderButton_Click);
            adtlCodeFinderButton.Click += new EventHandler(adtlCodeFinderButton_Click);
            // The description finder buttons share the code finder handlers, so either button
            // opens the same dialog and fills all four fields of its group.
            adtlDescriptionFinderBtn.Click += new EventHandler(adtlCodeFinderButton_Click);
            altCodeFinderBtn.Click += new EventHandler(altCodeFinderButton_Click);
            altDescriptionFinderBtn.Click += new EventHandler(altCodeFinderButton_Click);
            // All six "Selected" checkboxes share one handler, which keeps at most one of them
            // checked.
            additionalCodeCheckBox.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            timeCheckBox.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            this.selectedDtCB.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            facilityCheckBox.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            narrativeCheckBox.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            measurementCheckBox.CheckedChanged += new EventHandler(selectedValueCheckBoxes_ValueChanged);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
            #endregion
        }
        #endregion

        /// <summary>
        /// Builds a one-column list, with a "Note" column 540 pixels wide, and configures the item
        /// editor with its edit dialog, the readOnly flag and the control wrapper before calling
        /// notesCtrl.setup. setup has to run before any loadItemList call.
        /// </summary>
        private void setupNotes()
        {
            List<ColumnHeader> colHList = new List<ColumnHeader>();
            ColumnHeader colH = new ColumnHeader();
            colH.Name = "text";
            colH.Text = "Note";
            colH.Width = 540;
            colHList.Add(colH);
            
            normeto.libs.Note.SubUserListItemEdit itemEdit = new normeto.libs.Note.SubUserListItemEdit(new UserListCtrl.Settings(colHList, false));

            #region listView setup
            itemEdit.showDialogEditForm2 = AbeoLibsExtend.Note.SubUserListItemEdit.showDialogEditForm;
            itemEdit.readOnly = this.readOnly;
            itemEdit.parentCtrlWrap = ctrlWrap;

            #endregion

            //pass the items to the contol
            notesCtrl.setup(itemEdit);

            // Existing notes are loaded here, and load loads them again from the same NoteList.
            if (obs != null) notesCtrl.loadItemList(obs.NoteList.CastListToBase<normeto.libs.Note, IUserListItem>());

        }

        /// <summary>
        /// Widens the drop-down list so the longest SelectableItem text fits, and never makes it
        /// narrower. For example, with DropDownWidth 260, a longest text measuring 300 and more
        /// items than MaxDropDownItems, the width becomes 300 plus the system scroll bar width.
        /// With no items the width stays unchanged.
        /// </summary>
        private void codeComboBox_DropDown(object sender, EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;
            int width = senderComboBox.DropDownWidth;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            // Room for the vertical scroll bar is reserved only when the list is long enough to
            // show one.
            int vertScrollBarWidth =
                (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            if (senderComboBox.Items != null && senderComboBox.Items.Count > 0)
            {
                foreach (var item in senderComboBox.Items)
                {
                    // 'item' may not be a SelectableItem, so check its type first.
                    if (item is SelectableItem)
                    {
                        var itemAsString = (SelectableItem)item;
                        // Items with empty text add no width and are skipped.
                        if(string.IsNullOrEmpty(itemAsString.Text))
                        {
                            continue;
                        }
                        int newWidth = (int)g.MeasureString(itemAsString.Text, font).Width
                                     + vertScrollBarWidth;
                        if (width < newWidth)
                            width = newWidth;

                    }
                }
            }
            // Because width starts from the current DropDownWidth, the list only ever grows across
            // repeated openings.
            senderComboBox.DropDownWidth = width;

        }

        /// <summary>
        /// Writes every input into obs, creating it for a new entry, and collects each problem into
        /// missingValue instead of stopping at the first one. Fields are written as they are read,
        /// so even when validation fails the instance already holds the partly updated values.
        /// Nothing is stored or closed until all checks pass.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // if new observation
            if (obs == null) obs = new Observation();

            // validation flag & string
            bool validationFlag = false;
            StringBuilder missingValue = new StringBuilder();

            #region Identifier
            // The identifier is rebuilt from scratch, so fields from a previous identifier that
            // are not set again below do not survive.
            obs.Identifier = new HL7DataType();
            // A non-empty long description takes precedence: only OriginalText is set, neither
            // radio path runs, and IdentifierSelType is left as it was. If neither radio is
            // checked and the box is empty, the identifier stays blank and no message is added.
            if (!string.IsNullOrEmpty(longDescriptionTextBox.Text))
            {
                obs.Identifier.OriginalText = longDescriptionTextBox.Text;
            }
            else if (selectableObsCodeRadBtn.Checked)
            {
                if (codeComboBox.SelectedItem != null)
                {
                    // The code comes from the selected item. The display text and coding system
                    // are then looked up again by that code in the list that matches the parent
                    // type.
                    obs.Identifier.Identifier = SelectableItem.getCode(codeComboBox);
                    //For an immunization, the text and system come from the immunization observation list.
                    if(settings.parentType.Equals(Observation.ParentType.Immunization))
                    {
                        obs.Identifier.Text = SelectableItem.getText(SelectableItem.immzObservation, obs.Identifier.Identifier);
                        obs.Identifier.NameOfCodingSystem = SelectableItem.immzObservationSystem;
                    }
                    else
                    {
                        obs.Identifier.Text = SelectableItem.getText(SelectableItem.obsIdent, obs.Identifier.Identifier);
                        SelectableObject sObs = SelectableObject.getSelectable(SelectableItem.obsIdent, obs.Identifier.Identifier);
                        obs.Identifier.NameOfCodingSystem = sObs.CodingSystem;
                    }

                    obs.IdentifierSelType = Observation.CodeSelectionType.ComboBox;
                }
                else
                {
                    validationFlag = true;
                    missingValue.Append("Observation is missing Identifer.").AppendLine();
                }
            }
            else if (searchableObsCodeRadioBtn.Checked)
            {
                // The search path requires a code; the description, class and system are copied as
                // typed, even when empty.
                if (!string.IsNullOrEmpty(codeTextBox.Text))
                {
                    obs.Identifier.Identifier = codeTextBox.Text;
                    obs.Identifier.Text = descriptionTextBox.Text;
                    obs.Identifier.CodeClass = classTextBox.Text;
                    obs.Identifier.NameOfCodingSystem = systemTextBox.Text;
                    obs.IdentifierSelType = Observation.CodeSelectionType.Search;
                }
                else
                {
                    validationFlag = true;
                    missingValue.Append("Observation is missing Identifer.").AppendLine();
                }
            }
            #endregion

            #region ObsMethodIdentier
            // The method is written only when a code is present. An empty code box leaves any
            // existing method identifier as it was.
            if (!string.IsNullOrEmpty(obsMtdCodeTextBox.Text))
            {
                if (obs.ObsMethodIdentifier == null) obs.ObsMethodIdentifier = new HL7DataType();
                obs.ObsMethodIdentifier.Identifier = obsMtdCodeTextBox.Text;
                obs.ObsMethodIdentifier.Text = obsMtdDescriptionTextBox.Text;
                obs.ObsMethodIdentifier.CodeClass = obsMtdClassTextBox.Text;
                obs.ObsMethodIdentifier.NameOfCodingSystem = obsMtdSystemTextBox.Text;
            }
            #endregion

            #region SubId
            // Convert.ToInt16 accepts only whole numbers from -32768 to 32767. For example, "7"
            // stores 7, while "40000" or "abc" throws inside the try, and SubId keeps its previous
            // value.
            if (!string.IsNullOrEmpty(subIdTextBox.Text))
            {
                try
                {
                    obs.SubId = Convert.ToInt16(subIdTextBox.Text);
                }
                catch (Exception ex) 
                { 
                }
            }
            #endregion

            #region DateTime
            // An unchecked picker clears any stored date.
            if (dateTimePicker.Checked) obs.DateTime = dateTimePicker.Value;
            else obs.DateTime = null;
            #endregion

            #region ObservationValue
            // Becomes true only when a complete observation value has actually been built; it is
            // the flag the required-value check and the immunization prompt depend on.
            bool obsValueFlag = false;

            // The value tabs are read only for this code type, and the if/else chain gives
            // precedence in the order facility, timestamp, date, narrative, measurement,
            // additional code.
            if (settings.codeType.Equals(Observation.CodeType.None))
            {
                // Facility
                if (facilityCheckBox.Checked)
                {
                    // Both the name and the NPI are checked, so each missing one adds its own
                    // message. The value is built only when both are present.
                    if (string.IsNullOrEmpty(facilityNameTextBox.Text))
                    {
                        validationFlag = true;
                        missingValue.Append("Facility name missing (Admin->Company).").AppendLine();
                    }
                    if (string.IsNullOrEmpty(facilityNpiTextBox.Text))
                    {
                        validationFlag = true;
                        missingValue.Append("Facility NPI missing (Admin->Company).").AppendLine();
                    }
                    if (!string.IsNullOrEmpty(facilityNameTextBox.Text) && !string.IsNullOrEmpty(facilityNpiTextBox.Text))
                    {
                        obs.ObservationValue = new ObservationValue();
                        obs.ValueType = Observation.Type.HD;
                        obs.ObservationValue.Hd = new HL7DataType();
                        obs.ObservationValue.Hd.Text = facilityNameTextBox.Text;
                        obs.ObservationValue.Hd.Identifier = facilityNpiTextBox.Text;
                        obs.ObservationValue.Hd.NameOfCodingSystem = "NPI";
                        obsValueFlag = true;
                    }
                }
                // TimeStamp
                else if (timeCheckBox.Checked)
                {
                    // Timestamp and date values need no validation; the picker always holds a
                    // value.
                    obs.ObservationValue = new ObservationValue();
                    obs.ValueType = Observation.Type.TS;
                    obs.ObservationValue.Ts = new HL7DataType();
                    obs.ObservationValue.Ts.DateValue = timeStampPicker.Value;
                    obsValueFlag = true;
                }
                // Date
                else if (selectedDtCB.Checked)
                {
                    obs.ObservationValue = new ObservationValue();
                    obs.ValueType = Observation.Type.DT;
                    obs.ObservationValue.Dt = new HL7DataType();
                    obs.ObservationValue.Dt.DateValue = this.dtDTP.Value;
                    obsValueFlag = true;
                }
                // Narrative
                else if (narrativeCheckBox.Checked)
                {
                    if (string.IsNullOrEmpty(narrativeTextBox.Text))
                    {
                        validationFlag = true;
                        missingValue.Append("Narrative missing. Please enter a narrative to use it as the observation value.").AppendLine();
                    }
                    else
                    {
                        obs.ObservationValue = new ObservationValue();
                        obs.ValueType = Observation.Type.TX;
                        obs.ObservationValue.Tx = new HL7DataType();
                        obs.ObservationValue.Tx.Narrative = narrativeTextBox.Text;
                        obsValueFlag = true;
                    }
                }
                // Measurement
                else if (measurementCheckBox.Checked)
                {
                    // A unit must be chosen before anything else is checked.
                    if (unitTypeComboBox.SelectedItem == null)
                    {
                        validationFlag = true;
                        missingValue.Append("Unit Type missing.").AppendLine();
                    }
                    else
                    {
                        bool nullFlavor = false;
                        string unitCode = SelectableItem.getCode(unitTypeComboBox);
                        // The unit code "UNK" marks a null flavor, which needs no numeric value.
                        if (!string.IsNullOrEmpty(unitCode))
                        {
                            //Actual null-flavor
                            if (unitCode.Equals("UNK"))
                            {
                                nullFlavor = true;
                            }
                        }
                        // The value and units objects are replaced before the number is parsed, so
                        // a failed parse still leaves the new empty Nm and Units in place.
                        obs.ObservationValue = new ObservationValue();
                        obs.ValueType = Observation.Type.NM;
                        obs.ObservationValue.Nm = new HL7DataType();
                        obs.Units = new HL7DataType();
                        obs.Units.Identifier = unitCode;
                        if (!nullFlavor) // We want to include a value if we are not dealing with a null flavor.
                        {
                            if (string.IsNullOrEmpty(measurementTextBox.Text))
                            {
                                validationFlag = true;
                                missingValue.Append("Measurement value missing.").AppendLine();
                            }
                            else
                            {
                                bool success = false;
                                try
                                {
                                    // Parsing follows the current culture. For example, "12.5"
                                    // gives 12.5 and then fills the unit text and the UCUM system,
                                    // while "abc" throws, adds the "invalid" message and leaves
                                    // obsValueFlag false.
                                    obs.ObservationValue.Nm.NumericValue = Convert.ToDecimal(measurementTextBox.Text);
                                    success = true;
                                }
                                catch (Exception ex)
                                {
                                    validationFlag = true;
                                    missingValue.Append("Measurement value invalid.").AppendLine();
                                }

                                if (success)
                                {
                                    obs.Units.Text = SelectableItem.getText(SelectableItem.getUcumArr(), obs.Units.Identifier);
                                    obs.Units.NameOfCodingSystem = SelectableItem.ucumSystem;
                                    obsValueFlag = true;
                                }
                            }
                        }
                        else
                        {
                            // For a null flavor, the coding system is set to "NULLFL" and no
                            // numeric value is stored.
                            obs.Units.NameOfCodingSystem = "NULLFL";
                            obsValueFlag = true;
                        }
                    }
                }
                // AdditionalCode
                else if (additionalCodeCheckBox.Checked)
                {
                    // Either a code or a long description is enough; all other fields, the
                    // alternate code included, are copied as typed, even when empty.
                    if (string.IsNullOrEmpty(adtlCodeTextBox.Text) && string.IsNullOrEmpty(adtlLongDescriptionTextBox.Text))
                    {
                        validationFlag = true;
                        missingValue.Append("Additional code and long description missing. Please set either.").AppendLine();
                    }
                    else
                    {
                        obs.ObservationValue = new ObservationValue();
                        obs.ValueType = Observation.Type.CWE;
                        obs.ObservationValue.Cwe = new HL7DataType();
                        obs.ObservationValue.Cwe.Identifier = adtlCodeTextBox.Text;
                        obs.ObservationValue.Cwe.Text = adtlDescriptionTextBox.Text;
                        obs.ObservationValue.Cwe.CodeClass = adtlClassTextBox.Text;
                        obs.ObservationValue.Cwe.NameOfCodingSystem = adtlSystemTextBox.Text;
                        obs.ObservationValue.Cwe.OriginalText = adtlLongDescriptionTextBox.Text;
                        obs.ObservationValue.Cwe.AlternateIdentifier = altCodeTextBox.Text;
                        obs.ObservationValue.Cwe.AlternateText = altDescriptionTextBox.Text;
                        obs.ObservationValue.Cwe.AlternateCodeClass = altClassTextBox.Text;
                        obs.ObservationValue.Cwe.NameOfAlternateCodingSystem = altSystemTextBox.Text;
                        obsValueFlag = true;
                    }
                }
                // None
                else
                {
                    // When no value checkbox is selected, the value type is set to None.
                    obs.ValueType = Observation.Type.None;
                }

                // Validating that an observation value is checked and thus selected
                if (!settings.parentType.Equals(Observation.ParentType.ENCOUNTER))
                {
                    // Encounter observations may have no value; every other parent type requires
                    // one.
                    if (!obsValueFlag)
                    {
                        validationFlag = true;
                        missingValue.Append("Observation value missing.").AppendLine();
                    }
                }
            }
            #endregion

            // The status is required only when its combo is both enabled and visible under the
            // settings. For example, a selected code "AB" would store 'A'.
            if (ControlSettings.IsEnabledAndVisible(settings.getControlSettings(new List<string>() { "Status", "ComboBox" })))
            {
                if (statusCmbBx.SelectedItem == null)
                {
                    validationFlag = true;
                    missingValue.Append("Status missing.").AppendLine();
                }
                else obs.ResultStatus = SelectableItem.getCode(statusCmbBx)[0];
            }
            // Notes are copied back from the list control on every Save, whether or not validation
            // passes.
            obs.NoteList = ValneVo.CastListToDerived<IUserListItem, normeto.libs.Note>(notesCtrl.ItemList);
            
            //Actual validation step
            if (validationFlag)
            {
                //Pop up a messagebox with missing comments to fix - example: missing BloodPressure.
                CustomMessageBox.ShowBox("Warning", missingValue.ToString());
            }
            else
            {
                //LOINC 64994-7
                //If we are adding an immunizaton observation, we need to include the observation Method with VXC40 due to needing to check to see if this is for a funding program.
                //It was decided that if we did not include the method of PHIN-VS IZ Procedure/Observation Method, then this Immunization should be considered ineligible for any funding programs.
                if(settings.parentType.Equals(Observation.ParentType.Immunization) & obsValueFlag)
                {
                    // The prompt appears only for an immunization observation with a value,
                    // identifier 64994-7 and no method code. Answering No saves without a method;
                    // answering Yes overwrites any method fields with the fixed VXC40 values.
                    if(obs.Identifier != null && obs.Identifier.Identifier == "64994-7")
                    {
                        if(obs.ObsMethodIdentifier == null || obs.ObsMethodIdentifier.Identifier == null)
                        {
                            if(DialogResult.Yes.Equals(MessageBox.Show("A funding source typically requires an observation method.\r\n" +
                                                                        "(example: Eligibility captured at the immunization level).\r\n\r\n" +
                                                                        "Would you like to add this observation method now?", "Add Observation Method?", MessageBoxButtons.YesNo)))
                            {
                                if(obs.ObsMethodIdentifier == null)
                                {
                                    obs.ObsMethodIdentifier = new HL7DataType();
                                }
                                obs.ObsMethodIdentifier.Identifier = "VXC40";
                                obs.ObsMethodIdentifier.Text = "Eligibility captured at the immunization level";
                                obs.ObsMethodIdentifier.CodeClass = "";
                                obs.ObsMethodIdentifier.NameOfCodingSystem = "CDCPHINVS";
                            }
                        }
                    }
                }


                // Only encounter observations are stored here: new ones are inserted, and existing
                // ones are serialized and written back under obs.fid. Other parent types depend on
                // the caller taking obs from the callback or the Obs property.
                if (settings.parentType.Equals(Observation.ParentType.ENCOUNTER))
                {
                    if (!existing)
                    {
                        Admin.saveObservation(acctid, obs, null);
                        Admin.addUserLog(39, 1, "Observation added", (short)LogRecord.LogLevel.Basic, acctid);
                    }
                    else
                    {
                        Admin.updateEhrFile(obs.fid, Wrapper.StrToByteArray(NORMETOAdmin.Serialize(obs)), 16, DataViewType.Observation, acctid);
                        Admin.addUserLog(39, 2, "Observation edited", (short)LogRecord.LogLevel.Required, acctid);
                    }
                }

                // Runs after every valid Save, for every parent type.
                NORMETOAdmin.hl7SyncPatient(acctid, null);

                // callback
                if (codeAdded != null) codeAdded(this, new ObsCodeAddedEventArgs(obs, existing));

                // close
                DialogResult = DialogResult.OK;
                // DialogResult OK tells a ShowDialog caller that obs holds a saved observation.
                Close();
            }
        }

        /// <summary>
        /// Leaves obs unchanged; any edits made in the controls are discarded.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            // close without doing anything
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Resets the inputs only; obs, the existing flag, the radio buttons and the facility name
        /// and NPI boxes keep their values. Unchecking the value checkboxes here fires the shared
        /// handler, which does nothing for unchecked boxes.
        /// </summary>
        private void clearButton_Click(object sender, EventArgs e)
        {
            this.codeComboBox.SelectedIndex = -1;
            this.codeTextBox.Text = "";
            this.descriptionTextBox.Text = "";
            this.classTextBox.Text = "";
            this.systemTextBox.Text = "";
            this.subIdTextBox.Text = "";
            this.longDescriptionTextBox.Text = "";
            this.dateTimePicker.Checked = false;
            this.dateTimePicker.Value = DateTime.Now;
            obsMtdCodeTextBox.Text = "";
            obsMtdDescriptionTextBox.Text = "";
            obsMtdClassTextBox.Text = "";
            obsMtdSystemTextBox.Text = "";
            additionalCodeCheckBox.Checked = false;
            adtlCodeTextBox.Text = "";
            adtlDescriptionTextBox.Text = "";
            adtlClassTextBox.Text = "";
            adtlSystemTextBox.Text = "";
            adtlLongDescriptionTextBox.Text = "";
            altCodeTextBox.Text = "";
            altDescriptionTextBox.Text = "";
            altClassTextBox.Text = "";
            altSystemTextBox.Text = "";
            timeCheckBox.Checked = false;
            timeStampPicker.Value = DateTime.Now;
            this.selectedDtCB.Checked = false;
            this.dtDTP.Value = DateTime.Now;
            facilityCheckBox.Checked = false;
            narrativeCheckBox.Checked = false;
            narrativeTextBox.Text = "";
            measurementCheckBox.Checked = false;
            measurementTextBox.Text = "";
            unitTypeComboBox.SelectedIndex = -1;
            statusCmbBx.SelectedIndex = -1;
            notesCtrl.clearItemList();
        }

        /// <summary>
        /// Empty handler; load calls it directly after setting the identifier.
        /// </summary>
        private void codeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a modal finder for observation method codes limited to CPT; a pick comes back
        /// through obsMtdCodeSet_Target.
        /// </summary>
        private void obsMtdCodeFinderBtn_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button senderBtn = (Button)sender;
                CodeFinderPage codeFinderPage = null;
                List<CodeSystems> stdLst = new List<CodeSystems>() { CodeSystems.CPT };
                EventHandler<CodeSetEventArgs> target = new EventHandler<CodeSetEventArgs>(obsMtdCodeSet_Target);
                codeFinderPage = new CodeFinderPage(target, CodeType.Type.OBSERVATION_METHOD, stdLst, null);
                codeFinderPage.ShowDialog();
            }
        }

        /// <summary>
        /// This finder is built with only the callback and the CPT list, without the
        /// OBSERVATION_METHOD code type the other finders pass.
        /// </summary>
        private void codeFinderButton_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button senderBtn = (Button)sender;
                CodeFinderPage codeFinderPage = null;
                List<CodeSystems> stdLst = new List<CodeSystems>() { CodeSystems.CPT };
                EventHandler<CodeSetEventArgs> target = new EventHandler<CodeSetEventArgs>(codeSet_Target);
                codeFinderPage = new CodeFinderPage(target, stdLst);
                codeFinderPage.ShowDialog();
            }
        }

        /// <summary>
        /// The additional code finder searches SNOMED CT rather than CPT, but still uses the
        /// OBSERVATION_METHOD code type.
        /// </summary>
        private void adtlCodeFinderButton_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button senderBtn = (Button)sender;
                CodeFinderPage codeFinderPage = null;
                List<CodeSystems> stdLst = new List<CodeSystems>() { CodeSystems.SNOMED_CT };
                EventHandler<CodeSetEventArgs> target = new EventHandler<CodeSetEventArgs>(adtlCodeSet_Target);
                codeFinderPage = new CodeFinderPage(target, CodeType.Type.OBSERVATION_METHOD, stdLst, null);
                codeFinderPage.ShowDialog();
            }
        }

        /// <summary>
        /// The alternate code finder searches CPT and fills the alternate fields through
        /// altCodeSet_Target.
        /// </summary>
        private void altCodeFinderButton_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button senderBtn = (Button)sender;
                CodeFinderPage codeFinderPage = null;
                List<CodeSystems> stdLst = new List<CodeSystems>() { CodeSystems.CPT };
                EventHandler<CodeSetEventArgs> target = new EventHandler<CodeSetEventArgs>(altCodeSet_Target);
                codeFinderPage = new CodeFinderPage(target, CodeType.Type.OBSERVATION_METHOD, stdLst, null);
                codeFinderPage.ShowDialog();
            }
        }


        /// <summary>
        /// Checking any value box unchecks the other five. Each of those unchecks fires this
        /// handler again with Checked false, which does nothing, so there is no loop. Unchecking
        /// the sender itself leaves no value selected.
        /// </summary>
        private void selectedValueCheckBoxes_ValueChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox senderCheckBox = (CheckBox)sender;
                if (senderCheckBox.Checked)
                {
                    if (!senderCheckBox.Equals(additionalCodeCheckBox)) additionalCodeCheckBox.Checked = false;
                    if (!senderCheckBox.Equals(timeCheckBox)) timeCheckBox.Checked = false;
                    if (!senderCheckBox.Equals(this.selectedDtCB)) this.selectedDtCB.Checked = false;
                    if (!senderCheckBox.Equals(facilityCheckBox)) facilityCheckBox.Checked = false;
                    if (!senderCheckBox.Equals(narrativeCheckBox)) narrativeCheckBox.Checked = false;
                    if (!senderCheckBox.Equals(measurementCheckBox)) measurementCheckBox.Checked = false;
                }
            }
        }

        #region Code Finder Callback


        /// <summary>
        /// Picks from the method finder land here. A null code, such as a dialog closed without a
        /// choice, changes nothing; otherwise the Code is kept and its code, description, class and
        /// system fill the four method boxes.
        /// </summary>
        private void obsMtdCodeSet_Target(Object sender, CodeSetEventArgs e)
        {
            if (e.wrapper.code != null)
            {
                obsMtdCode = e.wrapper.code;
                obsMtdCodeTextBox.Text = e.wrapper.code.CodeStr;
                obsMtdDescriptionTextBox.Text = e.wrapper.code.Description;
                obsMtdClassTextBox.Text = e.wrapper.code.codeClass;
                obsMtdSystemTextBox.Text = e.wrapper.code.CodeSystem;
            }
        }

        /// <summary>
        /// Same pattern for the main observation code; the search radio button is not changed, so
        /// Save uses these boxes only when searchable mode is checked and no long description is
        /// set.
        /// </summary>
        private void codeSet_Target(Object sender, CodeSetEventArgs e)
        {
            if (e.wrapper.code != null)
            {
                obsCode = e.wrapper.code;
                codeTextBox.Text = e.wrapper.code.CodeStr;
                descriptionTextBox.Text = e.wrapper.code.Description;
                classTextBox.Text = e.wrapper.code.codeClass;
                systemTextBox.Text = e.wrapper.code.CodeSystem;
            }
        }

        /// <summary>
        /// Same pattern for the additional code, which Save reads only when the additional code
        /// checkbox is selected.
        /// </summary>
        private void adtlCodeSet_Target(Object sender, CodeSetEventArgs e)
        {
            if (e.wrapper.code != null)
            {
                adtlCode = e.wrapper.code;
                adtlCodeTextBox.Text = e.wrapper.code.CodeStr;
                adtlDescriptionTextBox.Text = e.wrapper.code.Description;
                adtlClassTextBox.Text = e.wrapper.code.codeClass;
                adtlSystemTextBox.Text = e.wrapper.code.CodeSystem;
            }
        }

        /// <summary>
        /// Same pattern for the alternate code, which Save copies into the CWE value together with
        /// the additional code.
        /// </summary>
        private void altCodeSet_Target(Object sender, CodeSetEventArgs e)
        {
            if (e.wrapper.code != null)
            {
                altCode = e.wrapper.code;
                altCodeTextBox.Text = e.wrapper.code.CodeStr;
                altDescriptionTextBox.Text = e.wrapper.code.Description;
                altClassTextBox.Text = e.wrapper.code.codeClass;
                altSystemTextBox.Text = e.wrapper.code.CodeSystem;
            }
        }
        #endregion
        /// <summary>
        /// Load the object into the correct controlable elements.
        /// </summary>
        /// <param name="obs"></param>
        private void load(Observation obs)
        {
            // A new entry has nothing to load.
            if(obs == null)
            {
                return;
            }
            // Records a viewing entry only when the audit log is enabled, the form is editable and
            // the parent is an encounter.
            if (AuditLog_Status.auditLogIsEnabled() && !readOnly && settings != null && settings.parentType.Equals(Observation.ParentType.ENCOUNTER))
            {
                AuditLog_RecordAction.add(new AuditLog_RecordAction(acctid, null, false, (long?)obs.fid, null, "ehr_file", 0, DataType.Observation, DataActionType.Query)
                    { description = "Displaying Observation" });
            }
            
            #region Identifier
            // A missing selection type is treated as the combo path; the radio buttons are set to
            // match the path taken, so Save reads back from the same source.
            if (!obs.IdentifierSelType.HasValue || obs.IdentifierSelType.Equals(Observation.CodeSelectionType.ComboBox))
            {
                SelectableItem.setCode(codeComboBox, obs.Identifier.Identifier);
                selectableObsCodeRadBtn.Checked = true;
                searchableObsCodeRadioBtn.Checked = false;
            }
            else if (obs.IdentifierSelType.Equals(Observation.CodeSelectionType.Search))
            {
                codeTextBox.Text = obs.Identifier.Identifier;
                descriptionTextBox.Text = obs.Identifier.Text;
                classTextBox.Text = obs.Identifier.CodeClass;
                systemTextBox.Text = obs.Identifier.NameOfCodingSystem;
                selectableObsCodeRadBtn.Checked = false;
                searchableObsCodeRadioBtn.Checked = true;
            }
            #endregion
            codeComboBox_SelectedIndexChanged(null, null);

            #region ObsMethodIdentier
            if (obs.ObsMethodIdentifier != null)
            {
                obsMtdCodeTextBox.Text = obs.ObsMethodIdentifier.Identifier;
                obsMtdDescriptionTextBox.Text = obs.ObsMethodIdentifier.Text;
                obsMtdClassTextBox.Text = obs.ObsMethodIdentifier.CodeClass;
                obsMtdSystemTextBox.Text = obs.ObsMethodIdentifier.NameOfCodingSystem;
            }
            #endregion

            #region SubId
            // SubId is always shown, so an unset value appears as its default number rather than
            // as an empty box.
            subIdTextBox.Text = obs.SubId.ToString();
            #endregion

            statusCmbBx.Enabled = true;
            // The stored status character is turned back into a string to select the matching
            // combo item.
            SelectableItem.setCode(statusCmbBx, obs.ResultStatus.ToString());
            // Because Save gives the long description precedence, an observation loaded with
            // OriginalText is saved with only OriginalText unless this box is cleared.
            longDescriptionTextBox.Text = obs.Identifier.OriginalText;
            #region DateTime
            // Without a stored date the picker keeps its unchecked default, so Save will write
            // null again.
            if (obs.DateTime != null)
            {
                dateTimePicker.Value = (DateTime)obs.DateTime;
                dateTimePicker.Checked = true;
            }
            #endregion
            #region ObservationValue
            // Each branch selects the value tab and checks its box; handlers are not attached yet,
            // so the other checkboxes are left alone.
            if (settings.codeType.Equals(Observation.CodeType.None))
            {
                // Facility
                if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    obsValueTabControl.SelectedTab = hdTab;
                    facilityCheckBox.Checked = true;
                    facilityNpiTextBox.Text = obs.ObservationValue.Hd.Identifier;
                    facilityNameTextBox.Text = obs.ObservationValue.Hd.Text;
                }
                // TimeStamp
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    obsValueTabControl.SelectedTab = tsTab;
                    timeCheckBox.Checked = true;
                    timeStampPicker.Value = obs.ObservationValue.Ts.DateValue;
                }
                // Date
                else if (obs.ValueType.Equals(Observation.Type.DT))
                {
                    obsValueTabControl.SelectedTab = dtTab;
                    this.selectedDtCB.Checked = true;
                    this.dtDTP.Value = obs.ObservationValue.Dt.DateValue;
                }
                // Narrative
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    obsValueTabControl.SelectedTab = txTab;
                    narrativeCheckBox.Checked = true;
                    narrativeTextBox.Text = obs.ObservationValue.Tx.Narrative;
                }
                // Measurement
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    obsValueTabControl.SelectedTab = nmTab;
                    measurementCheckBox.Checked = true;
                    // Mirrors Save: a "UNK" unit means no numeric value was stored, so the
                    // measurement box stays empty.
                    bool nullFlavor = false;
                    if (!string.IsNullOrEmpty(obs.Units.Identifier))
                    {
                        //Actual null-flavor
                        if (obs.Units.Identifier.Equals("UNK"))
                        {
                            nullFlavor = true;
                        }
                    }
                    if (!nullFlavor) measurementTextBox.Text = obs.ObservationValue.Nm.NumericValue.ToString();
                    SelectableItem.setCode(unitTypeComboBox, obs.Units.Identifier);
                }
                // AdditionalCode
                else if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    obsValueTabControl.SelectedTab = cweTab;
                    additionalCodeCheckBox.Checked = true;
                    adtlCodeTextBox.Text = obs.ObservationValue.Cwe.Identifier;
                    adtlDescriptionTextBox.Text = obs.ObservationValue.Cwe.Text;
                    adtlClassTextBox.Text = obs.ObservationValue.Cwe.CodeClass;
                    adtlSystemTextBox.Text = obs.ObservationValue.Cwe.NameOfCodingSystem;
                    adtlLongDescriptionTextBox.Text = obs.ObservationValue.Cwe.OriginalText;
                    altCodeTextBox.Text = obs.ObservationValue.Cwe.AlternateIdentifier;
                    altDescriptionTextBox.Text = obs.ObservationValue.Cwe.AlternateText;
                    altClassTextBox.Text = obs.ObservationValue.Cwe.AlternateCodeClass;
                    altSystemTextBox.Text = obs.ObservationValue.Cwe.NameOfAlternateCodingSystem;
                }
            }
            #endregion
            // Replaces the list with the observation's notes.
            notesCtrl.loadItemList(obs.NoteList.CastListToBase<normeto.libs.Note, IUserListItem>());
        }

        #endregion

        #region I_AuditLog_Control Implimentaion
        /// <summary>
        /// Nothing to adjust before processing.
        /// </summary>
        public void correctControlsPreProc()
        {

        }

        /// <summary>
        /// This is how we designate the lists and ctrlWrap on the panel.
        /// </summary>
        public void correctControlsPostProc()
        {
            #region Default
            // Gives each audited control a display name tag; the notes entry tags the inner list
            // view rather than the control itself.
            codeComboBox.Tag = new NORMETOControl.ControlTag("Code");
            longDescriptionTextBox.Tag = new NORMETOControl.ControlTag("Long Description");
            dateTimePicker.Tag = new NORMETOControl.ControlTag("DateTime");


            adtlLongDescriptionTextBox.Tag = new NORMETOControl.ControlTag("Long Description");
            timeStampPicker.Tag = new NORMETOControl.ControlTag("TimeStamp");
            this.dtDTP.Tag = new NORMETOControl.ControlTag("DateTime");
            narrativeTextBox.Tag = new NORMETOControl.ControlTag("Narrative");
            statusCmbBx.Tag = new NORMETOControl.ControlTag("Status");
            #endregion
            #region Other
            notesCtrl.ItemLV.Tag = new NORMETOControl.ControlTag("Notes");
            #endregion
        }

        #endregion

        #region Settings
        /// <summary>
        /// UI settings for this form: parentType chooses the code list, the save behaviour and the
        /// audit rule, and codeType chooses whether the value tabs apply.
        /// </summary>
        public class Settings : normeto.libs.UISettings
        {
            public Observation.ParentType parentType;
            public Observation.CodeType codeType;

            public Settings()
            {
            }

            /// <summary>
            /// Declares the names the constructor binds to controls: SubId, Time, Method, and
            /// Status with Label and ComboBox children. Renaming an entry here also requires the
            /// matching setControlSettings call and the lookup path in Save to change.
            /// </summary>
            protected override void setControlNameList()
            {
                CtrlStngsList = new List<ControlSettings>();
                CtrlStngsList.Add(new ControlSettings("SubId"));
                CtrlStngsList.Add(new ControlSettings("Time"));
                CtrlStngsList.Add(new ControlSettings("Method"));
                ControlSettings statusSettings = new ControlSettings("Status");
                statusSettings.CtrlStngsList = new List<ControlSettings>();
                statusSettings.CtrlStngsList.Add(new ControlSettings("Label"));
                statusSettings.CtrlStngsList.Add(new ControlSettings("ComboBox"));
                CtrlStngsList.Add(statusSettings);
            }
        }
        #endregion
    }

}
