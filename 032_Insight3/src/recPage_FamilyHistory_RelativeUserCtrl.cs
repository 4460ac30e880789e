/*
 * Edits one family-history relative in a Windows Forms control: relationship, gender, living
 * status, birth date or age, age at death, and race and ethnicity in general and detailed forms.
 * this_load overlays list boxes on placeholder text boxes and fills the combo boxes, and it must
 * run before setData, which clears those list boxes. setData resets every field and refills it
 * from the patient or relative held by the selected list item, or from the stored relative when
 * read-only. SetRelativeInfo writes the form back into a relative object, and the detailed race
 * and ethnicity boxes push their linked general descriptions into the general boxes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using normeto.libs;
using normeto.libs.HL7v3;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Holds the read-only flags and the relative given to setup; the four list boxes are built in
    /// this_load rather than by the designer, so they stay null until it has run.
    /// </summary>
    public class recPage_FamilyHistory_RelativeUserCtrl : UserControl, I_AuditLog_Control
    {
        // Members 
        private bool readOnly;
        /// <summary>
        /// A value of 2 makes setup fill the form at once from the parent page's lists, and 0 lets
        /// setData select the first condition row; other values do neither.
        /// </summary>
        private int readOnlyMode;

        /// <summary>
        /// Relative passed to setup; setData reads it only when readOnly is true.
        /// </summary>
        private POCG_MT000040UV01Relative relative;

        /// <summary>
        /// General race box, filled in this_load from the description-sorted race list with a blank
        /// first entry.
        /// </summary>
        private CNIListBox raceList;
        /// <summary>
        /// General ethnicity box, filled in this_load from the ethnicity list with a blank first
        /// entry.
        /// </summary>
        private CNIListBox ethnicityList;
        /// <summary>
        /// Detailed race box; changes to its text drive raceList through RaceListg_TextChanged.
        /// </summary>
        private CNIListBox raceListg;
        /// <summary>
        /// Detailed ethnicity box; changes to its text drive ethnicityList through
        /// EthnicityListg_TextChanged.
        /// </summary>
        private CNIListBox ethnicityListg;

        // Constructor
        public recPage_FamilyHistory_RelativeUserCtrl()
        {
            // Subscribing here lets setup remove the handler again in read-only mode and call it
            // directly instead.
            Load += this_load;
            InitializeComponent();
        }
        
        // Internal Member Access
        public Button BtnAddRelative
        {
            // Exposes the designer button to the owning page; this control attaches no click
            // handler to it.
            get { return btnAddRelative; }
        }
        public Button BtnUpdateRelative
        {
            get { return btnUpdateRelative; }
        }
        public Button BtnRemoveRelative
        {
            get { return btnRemoveRelative; }
        }

        // Public methods
        public void setup(
            int mode,
            bool readOnly,
            int readOnlyMode,
            POCG_MT000040UV01Relative relative)
        {
            // The flags and relative are stored first because this_load and setData, both called
            // below, read them.
            this.readOnly = readOnly;
            this.readOnlyMode = readOnlyMode;
            this.relative = relative;

            // Mode 0 preselects the date-of-birth option and the exact age-at-death option; other
            // modes keep whatever the radio buttons already hold.
            if (mode == 0)
            {
                rbAge1.Checked = true;
                rbDeath1.Checked = true;
            }

            if (this.readOnly)
            {
                // In read-only mode the Load handler and the three age radio handlers are removed
                // and the layout is built now, so the list boxes exist before setData runs, and
                // toggling the age radio buttons in setData no longer changes which age input is
                // enabled.
                this.Load -= this_load;
                this.rbAge1.CheckedChanged -= rbAge_CheckedChanged;
                this.rbAge2.CheckedChanged -= rbAge_CheckedChanged;
                this.rbAge3.CheckedChanged -= rbAge_CheckedChanged;

                // Both arguments are ignored by this_load, so nulls are fine here.
                this.this_load(null, null);

                if (this.readOnlyMode == 2)
                {
                    NORMETOListView relativeList = null;
                    NORMETOListView conditionList = null;

                    // Only a recPage_FamilyHistory parent supplies the relative and condition
                    // lists; with any other parent, or none, both stay null.
                    if ((this.Parent != null) &&
                        (this.Parent is recPage_FamilyHistory))
                    {
                        recPage_FamilyHistory parent =
                            (recPage_FamilyHistory)this.Parent;

                        relativeList = parent.RelativeList;
                        conditionList = parent.ConditionList;
                    }

                    this.setData(relativeList, conditionList);
                }
            }
        }

        /// <summary>
        /// Clears every input first, so fields the new source lacks stay empty instead of keeping
        /// the previous relative's values. The source is picked in order: the stored relative when
        /// read-only, otherwise the first selected row of relativeList, whose Tag may hold the
        /// patient or a relative; no selection or a null Tag leaves the form blank.
        /// </summary>
        public void setData(NORMETOListView relativeList, NORMETOListView conditionList)
        {
            cboRelationships.SelectedIndex = -1;
            cboGender.SelectedIndex = -1;
            cboTwin.SelectedIndex = -1;
            cboLiving.SelectedIndex = -1;

            rbAge1.Checked = true;
            dateTimePicker1.Value = DateTime.Today;
            txtAgeOfRelative.Clear();
            cboAgeLiving.SelectedIndex = -1;

            txtAgeAtDeath.Clear();
            cboAgeDeceased.SelectedIndex = -1;

            // These list boxes are created in this_load, so it must have run before setData is
            // called.
            raceList.Clear();
            ethnicityList.Clear();
            raceListg.Clear();
            ethnicityListg.Clear();

            POCG_MT000040UV01Patient patient = null;
            POCG_MT000040UV01Relative relative = null;

            if (this.readOnly &&
                (this.relative != null))
            {
                relative = this.relative;
            }

            else if (
                (relativeList != null) &&
                (relativeList.SelectedItems.Count > 0))
            {
                ListViewItem item = relativeList.SelectedItems[0];

                if (!this.readOnly)
                {
                    // A row without a Tag can be neither updated nor removed; the type checks
                    // below then refine both buttons.
                    btnUpdateRelative.Enabled = (item.Tag != null);
                    btnRemoveRelative.Enabled = (item.Tag != null);
                }

                if (item.Tag != null)
                {
                    // The patient's own row is shown but can't be updated or removed as a
                    // relative, so both buttons are disabled.
                    if (item.Tag is POCG_MT000040UV01Patient)
                    {
                        if (!this.readOnly)
                        {
                            btnRemoveRelative.Enabled = false;
                            btnUpdateRelative.Enabled = false;
                        }

                        patient = (POCG_MT000040UV01Patient)item.Tag;
                    }

                    else if (item.Tag is POCG_MT000040UV01Relative)
                    {
                        if (!this.readOnly)
                        {
                            btnRemoveRelative.Enabled = true;
                            btnUpdateRelative.Enabled = true;
                        }

                        relative = (POCG_MT000040UV01Relative)item.Tag;
                    }
                }
            }

            // Patient data fills gender, birth date, race, ethnicity and conditions only;
            // relationship, living status and estimated ages keep their cleared values.
            if (patient != null)
            {
                // Population for the patient
                SelectableItem.setCode(
                    cboGender,
                    patient.patientPerson.administrativeGenderCode.code);

                DateTime date;
                // Only an eight-digit year-month-day value sets the picker; any other birth time
                // leaves today's date from the reset.
                if (DateTime.TryParseExact(
                    patient.patientPerson.birthTime.value,
                    "yyyyMMdd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out date))
                {
                    this.rbAge1.Checked = true;
                    this.dateTimePicker1.Value = date;
                }

                // When every code is found in the detailed table the descriptions go to the
                // detailed box, which fires its TextChanged handler and refills the general box
                // from the linked codes; otherwise they go to the general box and the detailed box
                // is emptied. A null or empty code array counts as detailed and writes an empty
                // string.
                if (this.checkGranular(
                    SelectableItem.getMoreGranularRaceArr(),
                    patient.patientPerson.raceCode))
                {
                    this.raceListg.Text =
                        this.ConcatCodeDescriptions(
                            patient.patientPerson.raceCode,
                            SelectableItem.getMoreGranularRaceArr());
                }
                else
                {
                    this.raceList.Text =
                        this.ConcatCodeDescriptions(
                            patient.patientPerson.raceCode,
                            SelectableItem.getRaceArr());
                    this.raceListg.Text = "";
                }

                if (this.checkGranular(
                    SelectableItem.getMoreGranularEthnicityArr(),
                    patient.patientPerson.ethnicGroupCode))
                {
                    this.ethnicityListg.Text =
                        this.ConcatCodeDescriptions(
                            patient.patientPerson.ethnicGroupCode,
                            SelectableItem.getMoreGranularEthnicityArr());
                }
                else
                {
                    this.ethnicityList.Text =
                        this.ConcatCodeDescriptions(
                            patient.patientPerson.ethnicGroupCode,
                            SelectableItem.getEthnicityArr());
                    this.ethnicityListg.Text = "";
                }

                // Hands the patient's condition entries to the shared condition list view with the
                // current read-only flag.
                FamilyHistory.PopulateConditionListView(
                    this.readOnly,
                    conditionList,
                    patient.subjectOf2);
            }

            else if (relative != null)
            {
                // Population for a relative

                // Relationship and gender
                SelectableItem.setCode(
                    cboRelationships,
                    relative.code.code);

                // The stored gender is set right after the relationship, so it replaces any gender
                // that cboRelationships_SelectedIndexChanged picked from the relationship code.
                SelectableItem.setCode(
                    cboGender,
                    relative.relationshipHolder.administrativeGenderCode.code);

                // Age

                if (relative.relationshipHolder.birthTime != null)
                {
                    DateTime date;

                    // A full yyyyMMdd value sets the picker; a bare year, which is what
                    // SetRelativeInfo stores for an entered age, fails that parse and is turned
                    // back into an age here. For example, an age of 40 is stored as the current
                    // year minus 40, and the current year minus that stored year gives 40 again.
                    if (DateTime.TryParseExact(
                        relative.relationshipHolder.birthTime.value,
                        "yyyyMMdd",
                        CultureInfo.CurrentCulture,
                        DateTimeStyles.None,
                        out date))
                    {
                        this.rbAge1.Checked = true;
                        this.dateTimePicker1.Value = date;
                    }
                    else
                    {
                        int years;
                        if (int.TryParse(
                            relative.relationshipHolder.birthTime.value,
                            out years))
                        {
                            this.rbAge2.Checked = true;
                            this.txtAgeOfRelative.Text =
                                (DateTime.Today.Year - years).ToString();
                        }
                    }
                }
                
                // Maps the deceased indicator to cboLiving indices: the ASKU null flavour gives 3
                // (Unknown), true gives 2 (No) and false gives 1 (Yes); anything else leaves index
                // -1 from the reset.
                if ((relative.relationshipHolder.deceasedInd.nullFlavorSpecified) &&
                    (relative.relationshipHolder.deceasedInd.nullFlavor == NullFlavor.ASKU))
                {
                    this.cboLiving.SelectedIndex = 3;
                }

                else if (relative.relationshipHolder.deceasedInd.valueSpecified)
                {
                    if (relative.relationshipHolder.deceasedInd.value)
                    {
                        this.cboLiving.SelectedIndex = 2;
                    }
                    else
                    {
                        this.cboLiving.SelectedIndex = 1;
                    }
                }

                // Only the first subjectOf1 entry is read, and its item type decides whether the
                // living or the deceased age inputs are filled.
                if (relative.subjectOf1 != null &&
                    relative.subjectOf1.Length > 0)
                {
                    if (relative.subjectOf1[0].Item is POCG_MT000040UV01LivingEstimatedAge)
                    {
                        POCG_MT000040UV01LivingEstimatedAge ea =
                            (POCG_MT000040UV01LivingEstimatedAge)relative.subjectOf1[0].Item;

                        // ASKU selects the range option with the item coded unknown, and equal low
                        // and high bounds mean an exact age. A low bound with a missing or
                        // different high bound selects the range item coded with the low bound's
                        // text; for example, low 40 and high 49 looks up code 40.
                        if (ea.value.nullFlavorSpecified &&
                            (ea.value.nullFlavor == NullFlavor.ASKU))
                        {
                            this.rbAge3.Checked = true;
                            SelectableItem.setCode(this.cboAgeLiving, "unknown");
                        }
                        else if (
                            (ea.value.high != null) &&
                            (ea.value.low != null) &&
                            (ea.value.low.value == ea.value.high.value))
                        {
                            this.rbAge2.Checked = true;
                            this.txtAgeOfRelative.Text =
                                ea.value.low.value.ToString();
                        }
                        else if (ea.value.low != null)
                        {
                            this.rbAge3.Checked = true;
                            SelectableItem.setCode(
                                this.cboAgeLiving,
                                ea.value.low.value.ToString());
                        }
                    }
                    else if (relative.subjectOf1[0].Item is POCG_MT000040UV01DeceasedEstimatedAge)
                    {
                        POCG_MT000040UV01DeceasedEstimatedAge ea =
                            (POCG_MT000040UV01DeceasedEstimatedAge)relative.subjectOf1[0].Item;

                        // Same three cases as the living estimate, applied to the age-at-death
                        // inputs.
                        if (ea.value.nullFlavorSpecified &&
                            (ea.value.nullFlavor == NullFlavor.ASKU))
                        {
                            this.rbDeath2.Checked = true;
                            SelectableItem.setCode(this.cboAgeDeceased, "unknown");
                        }
                        else if (
                            (ea.value.high != null) &&
                            (ea.value.low != null) &&
                            (ea.value.low.value == ea.value.high.value))
                        {
                            this.rbDeath1.Checked = true;
                            this.txtAgeAtDeath.Text =
                                ea.value.low.value.ToString();
                        }
                        else if (ea.value.low != null)
                        {
                            this.rbDeath2.Checked = true;
                            SelectableItem.setCode(
                                this.cboAgeDeceased,
                                ea.value.low.value.ToString());
                        }
                    }
                }

                // Race and ethnicity follow the same detailed-or-general rule used for the patient
                // above.
                bool granularMatch = this.checkGranular(
                    SelectableItem.getMoreGranularRaceArr(),
                    relative.relationshipHolder.raceCode);

                if (granularMatch)
                {
                    this.raceListg.Text =
                        this.ConcatCodeDescriptions(
                            relative.relationshipHolder.raceCode,
                            SelectableItem.getMoreGranularRaceArr());
                }
                else
                {
                    this.raceList.Text =
                        this.ConcatCodeDescriptions(
                            relative.relationshipHolder.raceCode,
                            SelectableItem.getRaceArr());
                    this.raceListg.Text = "";
                }

                granularMatch = this.checkGranular(
                    SelectableItem.getMoreGranularEthnicityArr(),
                    relative.relationshipHolder.ethnicGroupCode);
                
                if (granularMatch)
                {
                    this.ethnicityListg.Text =
                        this.ConcatCodeDescriptions(
                            relative.relationshipHolder.ethnicGroupCode,
                            SelectableItem.getMoreGranularEthnicityArr());
                }
                else
                {
                    this.ethnicityList.Text =
                        this.ConcatCodeDescriptions(
                            relative.relationshipHolder.ethnicGroupCode,
                            SelectableItem.getEthnicityArr());
                    this.ethnicityListg.Text = "";
                }

                FamilyHistory.PopulateConditionListView(
                    this.readOnly,
                    conditionList,
                    relative.subjectOf2);
            }

            // Note, we do this after the condition list has been populated.
            if ((!this.readOnly ||
                (this.readOnly && (this.readOnlyMode == 0))) &&
                (conditionList.Items.Count > 0))
            {
                // Runs after the condition list is populated so that the first row exists, and
                // only for editable forms or read-only mode 0; whenever that holds, conditionList
                // is dereferenced and must be non-null.
                conditionList.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Returns true when every code's value appears among the item codes, and also when codes
        /// is null or empty. For example, codes A and B checked against items holding only A return
        /// false when the loop reaches B.
        /// </summary>
        private bool checkGranular(
            SelectableItem[] items,
            CD[] codes)
        {
            if (NORMETOArray.NotNullOrEmpty<CD>(codes))
            {
                for (int i = 0; i < codes.Length; i++)
                {
                    if (!Array.Exists<SelectableItem>(
                        items,
                        delegate(SelectableItem s)
                        {
                            return (s.Code == codes[i].code);
                        }))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // Event handlers
        private void this_load(object sender, EventArgs e)
        {
            // Page Layout - Alpha list boxes over placeholders

            // Race
            List<string> races = new List<string>();
            // The leading empty string gives the box a blank choice ahead of the sorted
            // descriptions.
            races.Add(string.Empty);
            foreach (SelectableItem s in SelectableItem.getRaceDescSortedArr())
            {
                races.Add(s.Text);
            }

            // The list box takes the placeholder's width and a fixed height of 21, is added to the
            // placeholder's parent at the placeholder's location and brought to front, so it
            // covers the placeholder text box. readOnly is read here, so it must already be set
            // when this runs.
            raceList = new CNIListBox(
                true,
                racePlaceholder.Width,
                21,
                this,
                new string[][] { races.ToArray() },
                BorderStyle.Fixed3D,
                true,
                this.readOnly);
            raceList.Name = "raceListTB";
            // The Tag keeps the sorted items that the displayed texts came from, in the same order
            // minus the blank entry.
            raceList.Tag = SelectableItem.getRaceDescSortedArr();
            racePlaceholder.Parent.Controls.Add(raceList);
            raceList.Location = racePlaceholder.Location;
            raceList.BringToFront();

            //race granular
            raceListg = new CNIListBox(
                true,
                raceGranularPlaceHolder.Width,
                21,
                this,
                recPage.getF9sFromSelectableItemsARRATab(
                    MedComp.FID_RACE_MORE_GRANULAR, null),
                BorderStyle.Fixed3D,
                true,
                this.readOnly);
            raceListg.Name = "raceListGTB";
            raceListg.Location = raceGranularPlaceHolder.Location;
            
            // Hooking TextChanged means any change to the detailed text, including the assignments
            // in setData, updates the general race box.
            raceListg.TextChanged +=
                new EventHandler(this.RaceListg_TextChanged);
            
            raceListg.Tag = SelectableItem.getMoreGranularRaceDescSortedArr();
            raceGranularPlaceHolder.Parent.Controls.Add(raceListg);
            raceGranularPlaceHolder.Location = raceGranularPlaceHolder.Location;
            raceListg.BringToFront();

            // Ethnicity
            List<string> ethnicities = new List<string>();
            ethnicities.Add(string.Empty);
            // Unlike race, ethnicity uses getEthnicityArr for both the displayed texts and the
            // Tag, with no description sort.
            foreach (SelectableItem s in SelectableItem.getEthnicityArr())
            {
                ethnicities.Add(s.Text);
            }

            ethnicityList = new CNIListBox(
                true,
                ethnicityPlaceholder.Width,
                21,
                this,
                new string[][] { ethnicities.ToArray() },
                BorderStyle.Fixed3D,
                true,
                this.readOnly);
            ethnicityList.Name = "ethnicityListTB";
            ethnicityList.Tag = SelectableItem.getEthnicityArr();
            ethnicityPlaceholder.Parent.Controls.Add(ethnicityList);
            ethnicityList.Location = ethnicityPlaceholder.Location;
            ethnicityList.BringToFront();

            // Ethnicity granualar
            ethnicityListg = new CNIListBox(                                 
                true,
                ethnicityGranularPlaceHolder.Width,
                21,
                this,
                recPage.getF9sFromSelectableItemsARRATab(
                    MedComp.FID_ETHNICITY_GRANULAR, null),
                BorderStyle.Fixed3D,
                true,
                this.readOnly);

            // Same linkage as for race: changes to the detailed ethnicity text update the general
            // ethnicity box.
            ethnicityListg.TextChanged +=
                new EventHandler(this.EthnicityListg_TextChanged);

            ethnicityListg.Name = "ethnicityListGTB";
            ethnicityListg.Tag = SelectableItem.getMoreGranularEthnicityArr();
            ethnicityListg.Location = ethnicityGranularPlaceHolder.Location;
            ethnicityGranularPlaceHolder.Parent.Controls.Add(ethnicityListg);
            ethnicityGranularPlaceHolder.Location = ethnicityGranularPlaceHolder.Location;
            ethnicityListg.BringToFront();

            // Population
            SelectableItem ETblank = new SelectableItem(
                string.Empty,
                string.Empty);
            // One blank item is shared as the first entry of all four combo boxes, so index 0 is
            // an empty choice; choosing it in cboRelationships clears the gender, because its code
            // is empty.
            cboRelationships.Items.Add(ETblank);
            cboRelationships.Items.AddRange(FamilyHistory.RelativeCodes);
            // The Tag holds the code list; correctControlsPostProc replaces this Tag with a label
            // when it is called.
            cboRelationships.Tag = FamilyHistory.RelativeCodes;

            this.cboAgeLiving.Items.Add(ETblank);
            this.cboAgeLiving.Items.AddRange(FamilyHistory.AgeRanges);
            this.cboAgeLiving.Tag = FamilyHistory.AgeRanges;

            this.cboAgeDeceased.Items.Add(ETblank);
            this.cboAgeDeceased.Items.AddRange(FamilyHistory.AgeRanges);
            this.cboAgeDeceased.Tag = FamilyHistory.AgeRanges;

            cboGender.Items.Add(ETblank);
            cboGender.Items.AddRange(SelectableItem.getGenderIdentityDescSortedArr());
            cboGender.Tag = SelectableItem.getGenderIdentityDescSortedArr();
        }

        /// <summary>
        /// When the shared focused text box still has focus, shows a context menu under it listing
        /// that box's codes, and returns with no menu when there are none.
        /// </summary>
        private void displayCodeEH(object sender, EventArgs e)       
        {

            if (NORMETOTextBox.current_focus != null &&
                NORMETOTextBox.current_focus.Focused)
            {
                string[] codes =
                    SelectableItem.getCodeArray(
                        NORMETOTextBox.current_focus as TextBox);

                if (codes == null || codes.Length == 0)
                    return;

                if (NORMETOTextBox.current_focus.Name == "mc_" + MedComp.FID_RACE.ToString())
                {
                    // For the race field each code is rewritten in place with convertLang's result
                    // appended in brackets before the menu is built.
                    for (int nn = 0; nn < codes.Length; nn++)
                        codes[nn] = codes[nn] + " [" + SelectableItem.convertLang(codes[nn]) + "]";
                 }

                ContextMenu l = new ContextMenu();

                for (int i = 0; i < codes.Length; i++)
                    l.MenuItems.Add(codes[i]);

                l.Show(NORMETOTextBox.current_focus, new System.Drawing.Point(0, NORMETOTextBox.current_focus.Height));
            }
        }
        
        /// <summary>
        /// Maps each detailed race code to its linked general code, skips empty links and repeats,
        /// and joins the matching general descriptions with " | ". For example, two detailed codes
        /// linked to the same general code yield one description.
        /// </summary>
        private void RaceListg_TextChanged(object sender, EventArgs e)
        {
            string[] codes = SelectableItem.getCodeArray(this.raceListg);
            StringBuilder texts = new StringBuilder();
            List<string> done = new List<string>();

            for (int i = 0; i < codes.Length; i++)
            {
                string code =
                    SelectableItem.getLinkingFromGranular(codes[i]);

                if (!string.IsNullOrEmpty(code))
                {
                    if (done.Contains(code))
                        continue;

                    done.Add(code);

                    string text = SelectableItem.getText(
                        SelectableItem.getRaceArr(),
                        code);
                    
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (texts.Length > 0)
                            texts.Append(" | ");
                        
                        texts.Append(text);
                    }
                }
            }

            // Any linked description disables the general box and overwrites its text; with none
            // the box is enabled again and its text is left as it was.
            this.raceList.Enabled = (texts.Length == 0);
            if (texts.Length != 0)
                this.raceList.Text = texts.ToString();
        }

        /// <summary>
        /// Same mapping as for race, but each general text is found as the first entry with the
        /// linked code in the code-sorted ethnicity list, searched with a probe item that carries
        /// only the code.
        /// </summary>
        private void EthnicityListg_TextChanged(object sender, EventArgs e)         
        {
            string[] codes = SelectableItem.getCodeArray(
                this.ethnicityListg);

            StringBuilder texts = new StringBuilder();
            List<string> done = new List<string>();

            for (int i = 0; i < codes.Length; i++)
            {
                string code =
                    SelectableItem.getLinkingFromGranular(codes[i]);

                if (!string.IsNullOrEmpty(code))                   
                {
                    if (done.Contains(code))
                        continue;

                    done.Add(code);

                    SelectableItem key = new SelectableItem(code, null);
                    SelectableItem item =
                        ValneVo.SearchList_GetFirstMatching<
                            SelectableItem>(
                            key,
                            SelectableItem.getEthnicityCodeSortedList(),
                            SelectableItem.CompareCode());

                    if ((item != null) && !string.IsNullOrEmpty(item.Text))
                    {
                        if (texts.Length > 0)
                            texts.Append(" | ");

                        texts.Append(item.Text);
                    }
                }
            }

            this.ethnicityList.Enabled = (texts.Length == 0);
            if (texts.Length != 0)
                this.ethnicityList.Text = texts.ToString();
        }

        /// <summary>
        /// Index 1 (Yes) shows the living-age panel and index 2 (No) the deceased-age panel; blank
        /// and Unknown hide both. The two panels share one position, so at most one of them is
        /// visible.
        /// </summary>
        private void cboLiving_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.pnlLivingAge.Visible = (this.cboLiving.SelectedIndex == 1);
            this.pnlDeceasedAge.Visible = (this.cboLiving.SelectedIndex == 2);
        }

        /// <summary>
        /// Sets gender from the relationship code: the listed male relations choose M, the listed
        /// female relations F, and cousins, the blank entry and unlisted codes clear the gender. A
        /// selection that is not a SelectableItem leaves gender unchanged.
        /// </summary>
        private void cboRelationships_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectableItem item = this.cboRelationships.SelectedItem as SelectableItem;
            if (item != null)
            {
                switch (item.Code)
                {
                    case "NFTH":
                    case "NBRO":
                    case "HBRO":
                    case "MGRFTH":
                    case "PGRFTH":
                    case "MUNCLE":
                    case "PUNCLE":
                    case "NEPHEW":
                    case "SON":
                    case "GRNDSON":
                        SelectableItem.setCode(cboGender, "M");
                        break;

                    case "NMTH":
                    case "NSIS":
                    case "HSIS":
                    case "MGRMTH":
                    case "PGRMTH":
                    case "MAUNT":
                    case "PAUNT":
                    case "NIECE":
                    case "DAU":
                    case "GRNDDAU":
                        SelectableItem.setCode(cboGender, "F");
                        break;

                    case "MCOUSN":
                    case "PCOUSN":
                    default:
                        cboGender.SelectedIndex = -1;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Writes the form into the given relative, which must already hold a relationshipHolder.
        /// The relationship code changes only when one is selected, while gender, race, ethnicity
        /// and the deceased indicator are replaced on every call.
        /// </summary>
        public void SetRelativeInfo(POCG_MT000040UV01Relative relative)
        {
            SelectableItem relationship = this.cboRelationships.SelectedItem as SelectableItem;
            if (relationship != null)
            {
                relative.code = FamilyHistory.CodeFromRelative(relationship);
            }

            relative.relationshipHolder.administrativeGenderCode =
                FamilyHistory.CodeFromGender(cboGender.SelectedItem as SelectableItem);

            // A non-empty detailed race text wins, and the general text is used only when the
            // detailed box is empty; ethnicity below follows the same rule.
            if (!string.IsNullOrEmpty(this.raceListg.Text))
            {
                CD[] raceCodes =
                    FamilyHistory.GetGranularRaceCodes(this.raceListg.Text);

                relative.relationshipHolder.raceCode = raceCodes;
            }
            else
            {
                CD[] raceCodes =
                    FamilyHistory.GetRaceCodes(raceList.Text);

                relative.relationshipHolder.raceCode = raceCodes;
            }

            if (!string.IsNullOrEmpty(this.ethnicityListg.Text))
            {
                relative.relationshipHolder.ethnicGroupCode =
                    FamilyHistory.GetGranularEthnicityCodes(this.ethnicityListg.Text);
            }
            else
            {
                relative.relationshipHolder.ethnicGroupCode =
                    FamilyHistory.GetEthnicityCodes(ethnicityList.Text);
            }

            // A fresh indicator is built each call, and cboLiving indices map back as in setData:
            // 1 stores false, 2 stores true, 3 the ASKU null flavour, and blank or no selection
            // the NA null flavour.
            relative.relationshipHolder.deceasedInd = new BL();
            switch (this.cboLiving.SelectedIndex)
            {
                case 1:
                    relative.relationshipHolder.deceasedInd.value = false;
                    relative.relationshipHolder.deceasedInd.valueSpecified = true;
                    break;

                case 2:
                    relative.relationshipHolder.deceasedInd.value = true;
                    relative.relationshipHolder.deceasedInd.valueSpecified = true;
                    break;

                case 3:
                    relative.relationshipHolder.deceasedInd.nullFlavor = NullFlavor.ASKU;
                    relative.relationshipHolder.deceasedInd.nullFlavorSpecified = true;
                    break;

                case -1:
                default:
                    relative.relationshipHolder.deceasedInd.nullFlavor = NullFlavor.NA;
                    relative.relationshipHolder.deceasedInd.nullFlavorSpecified = true;
                    break;
            }

            // birthTime and subjectOf1 are written only for Yes (1) or No (2); for other choices
            // they keep whatever the relative already held.
            if (this.cboLiving.SelectedIndex == 1)
            {
                // Living age
                if (rbAge2.Checked && Utilities.isInt(txtAgeOfRelative.Text))
                {
                    // An entered age is stored as a bare year, the current year minus the age,
                    // which setData turns back into an age.
                    int age = int.Parse(txtAgeOfRelative.Text);
                    int year = DateTime.Today.Year - age;

                    relative.relationshipHolder.birthTime = new TS();
                    relative.relationshipHolder.birthTime.value = year.ToString();
                }
                else if (rbAge1.Checked)
                {
                    // The exact date option drops any estimated age and stores the picker's date.
                    relative.subjectOf1 = null;
                    relative.relationshipHolder.birthTime =
                        FamilyHistory.TimeSpanFromDate(this.dateTimePicker1.Value);
                }

                // An estimated age is attached for a whole-number exact age, in addition to the
                // year above, or for the range option; the range option leaves birthTime
                // unchanged.
                if ((this.rbAge2.Checked && Utilities.isInt(txtAgeOfRelative.Text)) ||
                    this.rbAge3.Checked)
                {
                    POCG_MT000040UV01LivingEstimatedAge le =
                        new POCG_MT000040UV01LivingEstimatedAge();
                    le.code = FamilyHistory.EstimatedAgeCode();

                    if (this.rbAge2.Checked)
                    {
                        double age;
                        // The exact age becomes an interval whose low and high bounds are equal,
                        // which setData reads back as an exact age.
                        if (double.TryParse(txtAgeOfRelative.Text, out age))
                        {
                            le.value = new IVL_REAL();
                            le.value.low = new REAL();
                            le.value.low.value = age;
                            le.value.low.valueSpecified = true;

                            le.value.high = new REAL();
                            le.value.high.value = age;
                            le.value.high.valueSpecified = true;
                        }
                    }
                    else
                    {
                        // The range option turns the selected range item into an interval through
                        // FamilyHistory.IntervalFromAge.
                        le.value = FamilyHistory.IntervalFromAge(
                            cboAgeLiving.SelectedItem as SelectableItem);
                    }

                    // subjectOf1 is replaced by a single new entry, so any earlier estimate is
                    // dropped.
                    relative.subjectOf1 = new POCG_MT000040UV01Subject3[] { new POCG_MT000040UV01Subject3() };
                    relative.subjectOf1[0].Item = le;
                }
            }
            else if (this.cboLiving.SelectedIndex == 2)
            {
                // Deceased age
                POCG_MT000040UV01DeceasedEstimatedAge le =
                    new POCG_MT000040UV01DeceasedEstimatedAge();
                // The deceased estimate replaces subjectOf1 regardless of which option is checked;
                // birthTime is not touched in this branch.
                le.code = FamilyHistory.AgeAtDeathCode();
                
                double age;
                // The exact age at death is used only when that option is checked and the text
                // parses as a number; otherwise the range combo is used, even when the exact
                // option is checked.
                if (this.rbDeath1.Checked &&
                    double.TryParse(txtAgeAtDeath.Text, out age))
                {
                    le.value = new IVL_REAL();
                    le.value.low = new REAL();
                    le.value.low.value = age;
                    le.value.low.valueSpecified = true;

                    le.value.high = new REAL();
                    le.value.high.value = age;
                    le.value.high.valueSpecified = true;
                }
                else
                {
                    le.value = FamilyHistory.IntervalFromAge(
                        cboAgeDeceased.SelectedItem as SelectableItem);
                }
                
                relative.subjectOf1 = new POCG_MT000040UV01Subject3[] { new POCG_MT000040UV01Subject3() };
                relative.subjectOf1[0].Item = le;
            }
        }

        /// <summary>
        /// Enables only the input that belongs to the checked option: the picker for date of birth,
        /// the text box for age and the combo box for age range.
        /// </summary>
        private void rbAge_CheckedChanged(object sender, EventArgs e)
        {
            this.dateTimePicker1.Enabled = this.rbAge1.Checked;
            this.txtAgeOfRelative.Enabled = this.rbAge2.Checked;
            this.cboAgeLiving.Enabled = this.rbAge3.Checked;
        }

        /// <summary>
        /// Enables the age text box or the range combo box to match the checked age-at-death
        /// option.
        /// </summary>
        private void rbDeath_CheckedChanged(object sender, EventArgs e)
        {
            this.txtAgeAtDeath.Enabled = this.rbDeath1.Checked;
            this.cboAgeDeceased.Enabled = this.rbDeath2.Checked;
        }

        /// <summary>
        /// Joins one text per code with " | ": the source item coded ASKU for a code carrying the
        /// ASKU null flavour, otherwise the code's displayName. A null array gives an empty string;
        /// for example, a code shown as X followed by an ASKU code gives "X | " plus that item's
        /// text.
        /// </summary>
        private string ConcatCodeDescriptions(
            CD[] codes,
            SelectableItem[] source)
        {
            if (codes != null)
            {
                List<string> terms = new List<string>(codes.Length);

                for (int i = 0; i < codes.Length; i++)
                {
                    if ((codes[i].nullFlavorSpecified) &&
                        (codes[i].nullFlavor == NullFlavor.ASKU))
                    {
                        terms.Add(SelectableItem.getText(source, "ASKU"));
                    }
                    else
                    {
                        terms.Add(codes[i].displayName);
                    }
                }

                return string.Join(" | ", terms.ToArray());
            }

            return string.Empty;
        }
        
        // REQUIREMENT: Correct for the time being the control tag default values.
        public void correctControlsPreProc()
        {
        }
        /// <summary>
        /// Replaces the Tags of the main inputs with ControlTag labels, which overwrites the code
        /// lists that this_load stored on cboRelationships, cboGender and cboAgeLiving.
        /// </summary>
        public void correctControlsPostProc()
        {
            this.cboRelationships.Tag = new NORMETOControl.ControlTag("Relationship");
            this.cboGender.Tag = new NORMETOControl.ControlTag("Gender");
            this.cboTwin.Tag = new NORMETOControl.ControlTag("Born a Twin - Type");
            this.cboLiving.Tag = new NORMETOControl.ControlTag("Living");
            this.rbAge1.Tag = new NORMETOControl.ControlTag("Date of Birth - Date Set");
            this.dateTimePicker1.Tag = new NORMETOControl.ControlTag("Date of Birth - Date");
            this.rbAge2.Tag = new NORMETOControl.ControlTag("Date of Birth - Years Set");
            this.txtAgeOfRelative.Tag = new NORMETOControl.ControlTag("Date of Birth - Years");
            this.rbAge3.Tag = new NORMETOControl.ControlTag("Date of Birth - Range Set");
            this.cboAgeLiving.Tag = new NORMETOControl.ControlTag("Date of Birth - Range");
        }
        
        #region Visual Studio generated code
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
	{
		// The designer container is released only on an explicit dispose, before the base class
		// cleans up the control itself.
		if( disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Both age panels sit at the same position; cboLiving_SelectedIndexChanged decides which
        /// one is shown.
        /// </summary>
        private System.Windows.Forms.Panel pnlLivingAge;
	private System.Windows.Forms.RadioButton rbAge3;
	private System.Windows.Forms.RadioButton rbAge2;
	private System.Windows.Forms.RadioButton rbAge1;
	private System.Windows.Forms.ComboBox cboAgeLiving;
	private System.Windows.Forms.TextBox txtAgeOfRelative;
	private System.Windows.Forms.DateTimePicker dateTimePicker1;
	private System.Windows.Forms.Panel pnlDeceasedAge;
	private System.Windows.Forms.RadioButton rbDeath2;
	private System.Windows.Forms.RadioButton rbDeath1;
	private System.Windows.Forms.ComboBox cboAgeDeceased;
	private System.Windows.Forms.TextBox txtAgeAtDeath;
	private System.Windows.Forms.Button btnUpdateRelative;
	private System.Windows.Forms.TextBox ethnicityPlaceholder;
	private System.Windows.Forms.TextBox racePlaceholder;
	private System.Windows.Forms.Label label15;
	private System.Windows.Forms.Label label9;
	private System.Windows.Forms.ComboBox cboTwin;
	private System.Windows.Forms.Label label12;
	/// <summary>
	/// The item order set in InitializeComponent fixes the indices used by setData and
	/// SetRelativeInfo: 0 blank, 1 Yes, 2 No, 3 Unknown.
	/// </summary>
	private System.Windows.Forms.ComboBox cboLiving;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.ComboBox cboGender;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ComboBox cboRelationships;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button btnRemoveRelative;
	private System.Windows.Forms.Button btnAddRelative;
        private System.Windows.Forms.TextBox ethnicityGranularPlaceHolder;
        private System.Windows.Forms.TextBox raceGranularPlaceHolder;
        private Label label4;
        private Label label5;
	
	/// <summary>
	/// Designer layout; the race and ethnicity text boxes built here are placeholders whose width
	/// and position this_load copies to the list boxes laid over them.
	/// </summary>
	private void InitializeComponent()
	{
            this.pnlLivingAge = new System.Windows.Forms.Panel();
            this.rbAge3 = new System.Windows.Forms.RadioButton();
            this.rbAge2 = new System.Windows.Forms.RadioButton();
            this.rbAge1 = new System.Windows.Forms.RadioButton();
            this.cboAgeLiving = new System.Windows.Forms.ComboBox();
            this.txtAgeOfRelative = new System.Windows.Forms.TextBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.pnlDeceasedAge = new System.Windows.Forms.Panel();
            this.rbDeath2 = new System.Windows.Forms.RadioButton();
            this.rbDeath1 = new System.Windows.Forms.RadioButton();
            this.cboAgeDeceased = new System.Windows.Forms.ComboBox();
            this.txtAgeAtDeath = new System.Windows.Forms.TextBox();
            this.btnUpdateRelative = new System.Windows.Forms.Button();
            this.ethnicityPlaceholder = new System.Windows.Forms.TextBox();
            this.racePlaceholder = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboTwin = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cboLiving = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboGender = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboRelationships = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemoveRelative = new System.Windows.Forms.Button();
            this.btnAddRelative = new System.Windows.Forms.Button();
            this.ethnicityGranularPlaceHolder = new System.Windows.Forms.TextBox();
            this.raceGranularPlaceHolder = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlLivingAge.SuspendLayout();
            this.pnlDeceasedAge.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLivingAge
            // 
            this.pnlLivingAge.Controls.Add(this.rbAge3);
            this.pnlLivingAge.Controls.Add(this.rbAge2);
            this.pnlLivingAge.Controls.Add(this.rbAge1);
            this.pnlLivingAge.Controls.Add(this.cboAgeLiving);
            this.pnlLivingAge.Controls.Add(this.txtAgeOfRelative);
            this.pnlLivingAge.Controls.Add(this.dateTimePicker1);
            this.pnlLivingAge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlLivingAge.Location = new System.Drawing.Point(325, 38);
            this.pnlLivingAge.Margin = new System.Windows.Forms.Padding(4);
            this.pnlLivingAge.Name = "pnlLivingAge";
            this.pnlLivingAge.Size = new System.Drawing.Size(624, 31);
            this.pnlLivingAge.TabIndex = 119;
            // 
            // rbAge3
            // 
            this.rbAge3.AutoSize = true;
            this.rbAge3.ForeColor = System.Drawing.Color.Navy;
            this.rbAge3.Location = new System.Drawing.Point(365, 5);
            this.rbAge3.Name = "rbAge3";
            this.rbAge3.Size = new System.Drawing.Size(95, 20);
            this.rbAge3.TabIndex = 78;
            this.rbAge3.Text = "Age Range";
            this.rbAge3.UseVisualStyleBackColor = true;
            this.rbAge3.CheckedChanged += new System.EventHandler(this.rbAge_CheckedChanged);
            // 
            // rbAge2
            // 
            this.rbAge2.AutoSize = true;
            this.rbAge2.ForeColor = System.Drawing.Color.Navy;
            this.rbAge2.Location = new System.Drawing.Point(256, 5);
            this.rbAge2.Name = "rbAge2";
            this.rbAge2.Size = new System.Drawing.Size(51, 20);
            this.rbAge2.TabIndex = 77;
            this.rbAge2.Text = "Age";
            this.rbAge2.UseVisualStyleBackColor = true;
            this.rbAge2.CheckedChanged += new System.EventHandler(this.rbAge_CheckedChanged);
            // 
            // rbAge1
            // 
            this.rbAge1.AutoSize = true;
            this.rbAge1.ForeColor = System.Drawing.Color.Navy;
            this.rbAge1.Location = new System.Drawing.Point(4, 5);
            this.rbAge1.Name = "rbAge1";
            this.rbAge1.Size = new System.Drawing.Size(55, 20);
            this.rbAge1.TabIndex = 76;
            this.rbAge1.Text = "DOB";
            this.rbAge1.UseVisualStyleBackColor = true;
            this.rbAge1.CheckedChanged += new System.EventHandler(this.rbAge_CheckedChanged);
            // 
            // cboAgeLiving
            // 
            this.cboAgeLiving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAgeLiving.FormattingEnabled = true;
            this.cboAgeLiving.Location = new System.Drawing.Point(467, 2);
            this.cboAgeLiving.Margin = new System.Windows.Forms.Padding(4);
            this.cboAgeLiving.Name = "cboAgeLiving";
            this.cboAgeLiving.Size = new System.Drawing.Size(147, 24);
            this.cboAgeLiving.TabIndex = 2;
            // 
            // txtAgeOfRelative
            // 
            this.txtAgeOfRelative.Location = new System.Drawing.Point(314, 4);
            this.txtAgeOfRelative.Margin = new System.Windows.Forms.Padding(4);
            this.txtAgeOfRelative.Name = "txtAgeOfRelative";
            this.txtAgeOfRelative.Size = new System.Drawing.Size(44, 22);
            this.txtAgeOfRelative.TabIndex = 1;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "MM/dd/yyyy";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(114, 4);
            this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(4);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(123, 22);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // pnlDeceasedAge
            // 
            this.pnlDeceasedAge.Controls.Add(this.rbDeath2);
            this.pnlDeceasedAge.Controls.Add(this.rbDeath1);
            this.pnlDeceasedAge.Controls.Add(this.cboAgeDeceased);
            this.pnlDeceasedAge.Controls.Add(this.txtAgeAtDeath);
            this.pnlDeceasedAge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlDeceasedAge.Location = new System.Drawing.Point(325, 38);
            this.pnlDeceasedAge.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDeceasedAge.Name = "pnlDeceasedAge";
            this.pnlDeceasedAge.Size = new System.Drawing.Size(624, 31);
            this.pnlDeceasedAge.TabIndex = 129;
            // 
            // rbDeath2
            // 
            this.rbDeath2.AutoSize = true;
            this.rbDeath2.ForeColor = System.Drawing.Color.Navy;
            this.rbDeath2.Location = new System.Drawing.Point(234, 5);
            this.rbDeath2.Name = "rbDeath2";
            this.rbDeath2.Size = new System.Drawing.Size(95, 20);
            this.rbDeath2.TabIndex = 84;
            this.rbDeath2.Text = "Age Range";
            this.rbDeath2.UseVisualStyleBackColor = true;
            this.rbDeath2.CheckedChanged += new System.EventHandler(this.rbDeath_CheckedChanged);
            // 
            // rbDeath1
            // 
            this.rbDeath1.AutoSize = true;
            this.rbDeath1.ForeColor = System.Drawing.Color.Navy;
            this.rbDeath1.Location = new System.Drawing.Point(4, 5);
            this.rbDeath1.Name = "rbDeath1";
            this.rbDeath1.Size = new System.Drawing.Size(104, 20);
            this.rbDeath1.TabIndex = 83;
            this.rbDeath1.Text = "Age at Death";
            this.rbDeath1.UseVisualStyleBackColor = true;
            this.rbDeath1.CheckedChanged += new System.EventHandler(this.rbDeath_CheckedChanged);
            // 
            // cboAgeDeceased
            // 
            this.cboAgeDeceased.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAgeDeceased.FormattingEnabled = true;
            this.cboAgeDeceased.Location = new System.Drawing.Point(355, 2);
            this.cboAgeDeceased.Margin = new System.Windows.Forms.Padding(4);
            this.cboAgeDeceased.Name = "cboAgeDeceased";
            this.cboAgeDeceased.Size = new System.Drawing.Size(147, 24);
            this.cboAgeDeceased.TabIndex = 82;
            // 
            // txtAgeAtDeath
            // 
            this.txtAgeAtDeath.Location = new System.Drawing.Point(162, 4);
            this.txtAgeAtDeath.Margin = new System.Windows.Forms.Padding(4);
            this.txtAgeAtDeath.Name = "txtAgeAtDeath";
            this.txtAgeAtDeath.Size = new System.Drawing.Size(57, 22);
            this.txtAgeAtDeath.TabIndex = 80;
            // 
            // btnUpdateRelative
            // 
            this.btnUpdateRelative.BackColor = System.Drawing.Color.Navy;
            this.btnUpdateRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateRelative.ForeColor = System.Drawing.Color.White;
            this.btnUpdateRelative.Location = new System.Drawing.Point(725, 99);
            this.btnUpdateRelative.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpdateRelative.Name = "btnUpdateRelative";
            this.btnUpdateRelative.Size = new System.Drawing.Size(107, 28);
            this.btnUpdateRelative.TabIndex = 123;
            this.btnUpdateRelative.Text = "Update";
            this.btnUpdateRelative.UseVisualStyleBackColor = false;
            // 
            // ethnicityPlaceholder
            // 
            this.ethnicityPlaceholder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ethnicityPlaceholder.Location = new System.Drawing.Point(439, 75);
            this.ethnicityPlaceholder.Margin = new System.Windows.Forms.Padding(4);
            this.ethnicityPlaceholder.Name = "ethnicityPlaceholder";
            this.ethnicityPlaceholder.Size = new System.Drawing.Size(278, 22);
            this.ethnicityPlaceholder.TabIndex = 121;
            // 
            // racePlaceholder
            // 
            this.racePlaceholder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.racePlaceholder.Location = new System.Drawing.Point(100, 75);
            this.racePlaceholder.Margin = new System.Windows.Forms.Padding(4);
            this.racePlaceholder.Name = "racePlaceholder";
            this.racePlaceholder.Size = new System.Drawing.Size(216, 22);
            this.racePlaceholder.TabIndex = 120;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Navy;
            this.label15.Location = new System.Drawing.Point(325, 79);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 16);
            this.label15.TabIndex = 131;
            this.label15.Text = "Ethnicity";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(4, 79);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 16);
            this.label9.TabIndex = 130;
            this.label9.Text = "Race";
            // 
            // cboTwin
            // 
            this.cboTwin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTwin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTwin.FormattingEnabled = true;
            this.cboTwin.Items.AddRange(new object[] {
            "No",
            "Yes - Identical",
            "Yes - Fraternal",
            "Unknown"});
            this.cboTwin.Location = new System.Drawing.Point(792, 5);
            this.cboTwin.Margin = new System.Windows.Forms.Padding(4);
            this.cboTwin.Name = "cboTwin";
            this.cboTwin.Size = new System.Drawing.Size(146, 24);
            this.cboTwin.TabIndex = 117;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(747, 9);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 16);
            this.label12.TabIndex = 128;
            this.label12.Text = "twin?";
            // 
            // cboLiving
            // 
            this.cboLiving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLiving.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboLiving.FormattingEnabled = true;
            this.cboLiving.Items.AddRange(new object[] {
            "",
            "Yes",
            "No",
            "Unknown"});
            this.cboLiving.Location = new System.Drawing.Point(100, 42);
            this.cboLiving.Margin = new System.Windows.Forms.Padding(4);
            this.cboLiving.Name = "cboLiving";
            this.cboLiving.Size = new System.Drawing.Size(216, 24);
            this.cboLiving.TabIndex = 118;
            this.cboLiving.SelectedIndexChanged += new System.EventHandler(this.cboLiving_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(4, 45);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 16);
            this.label3.TabIndex = 127;
            this.label3.Text = "Living";
            // 
            // cboGender
            // 
            this.cboGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGender.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboGender.FormattingEnabled = true;
            this.cboGender.Location = new System.Drawing.Point(377, 5);
            this.cboGender.Margin = new System.Windows.Forms.Padding(4);
            this.cboGender.Name = "cboGender";
            this.cboGender.Size = new System.Drawing.Size(306, 24);
            this.cboGender.TabIndex = 116;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(325, 9);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 16);
            this.label2.TabIndex = 126;
            this.label2.Text = "Gender";
            // 
            // cboRelationships
            // 
            this.cboRelationships.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelationships.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboRelationships.FormattingEnabled = true;
            this.cboRelationships.Location = new System.Drawing.Point(100, 5);
            this.cboRelationships.Margin = new System.Windows.Forms.Padding(4);
            this.cboRelationships.Name = "cboRelationships";
            this.cboRelationships.Size = new System.Drawing.Size(216, 24);
            this.cboRelationships.TabIndex = 115;
            this.cboRelationships.SelectedIndexChanged += new System.EventHandler(this.cboRelationships_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(4, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 125;
            this.label1.Text = "Relationship";
            // 
            // btnRemoveRelative
            // 
            this.btnRemoveRelative.BackColor = System.Drawing.Color.Navy;
            this.btnRemoveRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveRelative.ForeColor = System.Drawing.Color.White;
            this.btnRemoveRelative.Location = new System.Drawing.Point(840, 99);
            this.btnRemoveRelative.Margin = new System.Windows.Forms.Padding(4);
            this.btnRemoveRelative.Name = "btnRemoveRelative";
            this.btnRemoveRelative.Size = new System.Drawing.Size(107, 28);
            this.btnRemoveRelative.TabIndex = 124;
            this.btnRemoveRelative.Text = "Remove";
            this.btnRemoveRelative.UseVisualStyleBackColor = false;
            // 
            // btnAddRelative
            // 
            this.btnAddRelative.BackColor = System.Drawing.Color.Navy;
            this.btnAddRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddRelative.ForeColor = System.Drawing.Color.White;
            this.btnAddRelative.Location = new System.Drawing.Point(725, 69);
            this.btnAddRelative.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddRelative.Name = "btnAddRelative";
            this.btnAddRelative.Size = new System.Drawing.Size(147, 28);
            this.btnAddRelative.TabIndex = 122;
            this.btnAddRelative.Text = "Add Relative";
            this.btnAddRelative.UseVisualStyleBackColor = false;
            // 
            // ethnicityGranularPlaceHolder
            // 
            this.ethnicityGranularPlaceHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ethnicityGranularPlaceHolder.Location = new System.Drawing.Point(439, 105);
            this.ethnicityGranularPlaceHolder.Margin = new System.Windows.Forms.Padding(4);
            this.ethnicityGranularPlaceHolder.Name = "ethnicityGranularPlaceHolder";
            this.ethnicityGranularPlaceHolder.Size = new System.Drawing.Size(278, 22);
            this.ethnicityGranularPlaceHolder.TabIndex = 133;
            // 
            // raceGranularPlaceHolder
            // 
            this.raceGranularPlaceHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.raceGranularPlaceHolder.Location = new System.Drawing.Point(100, 105);
            this.raceGranularPlaceHolder.Margin = new System.Windows.Forms.Padding(4);
            this.raceGranularPlaceHolder.Name = "raceGranularPlaceHolder";
            this.raceGranularPlaceHolder.Size = new System.Drawing.Size(216, 22);
            this.raceGranularPlaceHolder.TabIndex = 132;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(325, 109);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 16);
            this.label4.TabIndex = 135;
            this.label4.Text = "Ethnicity Detailed";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(4, 109);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 16);
            this.label5.TabIndex = 134;
            this.label5.Text = "Race Detailed";
            // 
            // recPage_FamilyHistory_RelativeUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ethnicityGranularPlaceHolder);
            this.Controls.Add(this.raceGranularPlaceHolder);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pnlLivingAge);
            this.Controls.Add(this.pnlDeceasedAge);
            this.Controls.Add(this.btnUpdateRelative);
            this.Controls.Add(this.ethnicityPlaceholder);
            this.Controls.Add(this.racePlaceholder);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cboTwin);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cboLiving);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboGender);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboRelationships);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRemoveRelative);
            this.Controls.Add(this.btnAddRelative);
            this.Name = "recPage_FamilyHistory_RelativeUserCtrl";
            this.Size = new System.Drawing.Size(956, 135);
            this.pnlLivingAge.ResumeLayout(false);
            this.pnlLivingAge.PerformLayout();
            this.pnlDeceasedAge.ResumeLayout(false);
            this.pnlDeceasedAge.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

	}
	#endregion
    }
}
