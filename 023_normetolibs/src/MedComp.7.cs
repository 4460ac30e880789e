/*
 * Sorts a form's fields into sub-data-type and data-type categories, copies field descriptions
 * onto reflected XML sub-patterns, and picks the record whose start time lies nearest a given
 * time. It also steps numeric text boxes with the arrow keys and holds static tables of import
 * keys and contact lens column labels. getSubDataTypeListForFids reads the fields twice: once in
 * their given order to test fid codes, and once through a copy ordered by Field.CompareType to
 * look up fields by type. Each comparer accessor builds its comparer on first call and keeps it in
 * a static field. getBestMedCompForItemStartDate searches its list with CompareStartDate, which
 * matches the start-date order its list parameter is named for.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using NHapi.Model.V251.Message;
using NHapi.Model.V251.Segment;
using NHapi.Model.V251.Group;
using NHapi.Base.parser;
using NHapi.Base.Parser;
using NHapi.Base.Model;
using System.Windows.Forms.Integration;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;


namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, IxdeLor.I_ObjectReflection
    {
        /// <summary>
        /// Returns the sub-data types found and also fills dataTypeList. dataTypeList stays null
        /// unless something is added to it. Example: one FID_HEIGHT field plus one drugrx field
        /// with external false gives [Demographics, Prescription] and dataTypeList [MedComp]. Types
        /// found by fid are listed in the order their first matching field appears. Types found by
        /// field type follow in the fixed order of the checks below.
        /// </summary>
        public static List<NORMETOAdmin.SubDataType> getSubDataTypeListForFids(bool external, List<Field> fieldList, List<Field> fieldListTypeSorted, out List<NORMETOAdmin.DataType> dataTypeList)
        {
            // Set whenever any sub-data type is added; further down it decides whether
            // DataType.MedComp goes into dataTypeList.
            bool existed = false;
            // The out parameter has to be assigned before the early return below, so it starts as
            // null.
            dataTypeList = null;

            // A null or empty field list gives a null result, with dataTypeList also null.
            if (!ValneVo.NotNullOrEmpty(fieldList)) return null;

            // A caller that already has the type-sorted list can pass it in and skip the sort.
            // Otherwise one is built here, because every type lookup below searches with
            // Field.CompareType.
            if (fieldListTypeSorted == null)
            {
                fieldListTypeSorted = ValneVo.getNewList(fieldList);
                ValneVo.Sort(ref fieldListTypeSorted, Field.CompareType());
            }

            // Stays null until the first Add, so every Contains check below must cope with a null
            // list.
            List<NORMETOAdmin.SubDataType> subDataTypeList = null;
            // Tests each field's fid against three groups of codes. The Contains guard on each
            // group means each type is added at most once, however many fields match.
            foreach (Field field1 in fieldList)
            {
                // Null entries in the field list are skipped rather than failing on field1.fid.
                if (field1 == null) continue;

                // Any one of these fids is enough to mark the whole Demographics group as present.
                if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.Demographics) && (field1.fid == FID_PREFERRED_LANGUAGE || field1.fid == FID_RACE || field1.fid == FID_ETHNICITY || field1.fid == FID_ETHNICITY_GRANULAR ||
                    field1.fid == FID_HEIGHT || field1.fid == FID_HEIGHT2 || field1.fid == FID_WEIGHT || field1.fid == FID_CALCBMI || field1.fid == FID_BMI ||
                    field1.fid == FID_HYPERTENSION || field1.fid == FID_INFLUENZA ||
                    field1.fid == FID_NO_ALLERGIES || field1.fid == FID_NO_MEDICATIONS || field1.fid == FID_NO_FAMILY_HISTORY ||
                    field1.fid == FID_SEXUAL_ORIENTATION || field1.fid == FID_GENDER_IDENTITY || field1.fid == FID_RACE_MORE_GRANULAR))
                {
                    ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.Demographics);
                    existed = true;
                }

                // Smoking and tobacco fids together produce the SmokingStatus sub-data type. The
                // external branch checks for this type before it adds the separate smoking grid
                // data type.
                if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.SmokingStatus) && (field1.fid == FID_SMOKING_STATUS || field1.fid == FID_SMOKING_STATUS_CESSATION || field1.fid == FID_SMOKING_STATUS_CESSATION || field1.fid == FID_TOBACCO_USER || field1.fid == FID_TOBACCO_NON_USER || field1.fid == FID_TOBACCO_USE_SCREENING))
                {
                    ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.SmokingStatus);
                    existed = true;
                }

                // Individual vital-sign fids produce VitalSigns. The vitalSignGrid check further
                // down only adds it when none of these fids matched.
                if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.VitalSigns) && (field1.fid == FID_BLOOD_SYSTOLIC || field1.fid == FID_BLOOD_DIASTOLIC || field1.fid == FID_HEART_RATE || field1.fid == FID_RESPITORY_RATE || field1.fid == FID_BODY_TEMPERATURE || field1.fid == FID_PULSE_OXIMETRY))
                {
                    ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.VitalSigns);
                    existed = true;
                }

                // Once all three fid-based types are present, later fields cannot add anything in
                // this loop, so the scan stops early.
                if (ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.Demographics) && ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.SmokingStatus) && ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.VitalSigns))
                    break;
            }

            // A probe Field with only its type set. The search compares by type alone, so it finds
            // any field of that type in the sorted list.
            Field field = new Field();

            field.type = Field.FieldType.problemgridfield;
            // Both problemgridfield and problemlist lead to ProblemList. The Contains guard on the
            // second check keeps the list from holding it twice.
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.ProblemList); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.problemlist;
            if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.ProblemList) && ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.ProblemList); existed = true;
            }

            // Field types from here on that have a single source need no Contains guard; each adds
            // its sub-data type once when any field of that type exists.
            field = new Field();
            field.type = Field.FieldType.familyHistory;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.FamilyHealthHistory); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.diagCode;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.DiagnosisCodes); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.billCode;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.BillingCodes); existed = true;
            }

            // A billing grid adds BillingCodes only if a billCode field has not already added it.
            field = new Field();
            field.type = Field.FieldType.billingGridField;
            if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.BillingCodes) && ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.BillingCodes); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.drugrx;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.Prescription); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.careTeamGrid;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.CareTeam); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.participantGrid;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.Participants); existed = true;
            }

            field = new Field();
            field.type = Field.FieldType.planOfCare;
            if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.PlanOfCare); existed = true;
            }

            // A vital sign grid counts only when no vital-sign fid matched in the loop, so
            // VitalSigns appears at most once.
            field = new Field();
            field.type = Field.FieldType.vitalSignGrid;
            if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.VitalSigns) && ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
            {
                ValneVo.Add(ref subDataTypeList, NORMETOAdmin.SubDataType.VitalSigns); existed = true;
            }

            // Inserted at index 0 so that MedComp comes before any external data types added
            // below. Example: with external true and a procedureGrid field, the result is
            // [MedComp, Procedure].
            if (existed) ValneVo.Insert(ref dataTypeList, NORMETOAdmin.DataType.MedComp, 0);

            // The external checks add only to dataTypeList. They leave subDataTypeList and existed
            // unchanged, so without fid or type matches above, dataTypeList can hold only these
            // entries.
            if (external)
            {
                field = new Field();
                field.type = Field.FieldType.smokingStatusGrid;
                // The separate SmokingStatus data type is added only when the smoking fids did not
                // already produce the SmokingStatus sub-data type.
                if (!ValneVo.Contains(subDataTypeList, NORMETOAdmin.SubDataType.SmokingStatus) && ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.SmokingStatus);
                }

                field = new Field();
                field.type = Field.FieldType.implantableDeviceGrid;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.ImplantableDevice);
                }

                field = new Field();
                field.type = Field.FieldType.procedureGrid;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.Procedure);
                }

                field = new Field();
                field.type = Field.FieldType.interventionGrid;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.Intervention);
                }

                field = new Field();
                field.type = Field.FieldType.drughistlist;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.MedicationHistory);
                }

                field = new Field();
                field.type = Field.FieldType.drugallergy;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.DrugAllergy);
                }

                field = new Field();
                field.type = Field.FieldType.diagnosticStudy;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.DiagnosticStudy);
                }

                field = new Field();
                field.type = Field.FieldType.deviceGrid;
                if (ValneVo.SearchList_GetFirstMatching(field, fieldListTypeSorted, Field.CompareType()) != null)
                {
                    ValneVo.Add(ref dataTypeList, NORMETOAdmin.DataType.Device);
                }
            }


            // Can be null when no fid or field type matched, even if dataTypeList received
            // external entries.
            return subDataTypeList;
        }

        /// <summary>
        /// For each sub-pattern of the reflected "xml" field, reads a fid from the pattern, finds
        /// the matching field in the UI settings, and sets the pattern's description to that
        /// field's best description. The method returns quietly when any step in this chain is
        /// missing.
        /// </summary>
        public void correctObjectReflection(IxdeLor.ObjectReflection objReflection)
        {
            // The is-check also rejects null; the settings must be UISettings to reach the
            // fid-sorted field list.
            if (objReflection.uiSettings == null || !(objReflection.uiSettings is UISettings)) return;
            UISettings uiSettings = (UISettings)objReflection.uiSettings;

            // The field list must be ordered by fid, because the lookup below searches it with
            // Field.CompareFid.
            if (!ValneVo.NotNullOrEmpty(uiSettings.fieldListFidSorted)) return;

            // Looks up the member at the single-step path "xml". Anything other than an
            // ObjectField ends the method.
            object obj = objReflection.getFromPath(new List<string>() { "xml" });
            if (obj == null || !(obj is IxdeLor.ObjectField)) return;

            IxdeLor.ObjectField MedXMLField = (IxdeLor.ObjectField)obj;
            if (!ValneVo.NotNullOrEmpty(MedXMLField.subXmlPattValList)) { return; }

            for (int i = 0; i < MedXMLField.subXmlPattValList.Count; i++)
            {
                XmlPatternAndValue fidFld = MedXMLField.subXmlPattValList[i];

                if (String.IsNullOrEmpty(fidFld.pattern)) continue;
                // Patterns from which no fid can be read are skipped.
                int? fidNull = CNIcomponent.getFidFromPattern(fidFld.pattern);
                if (!fidNull.HasValue) continue;
                // Probe field carrying only the fid, used as the search key; the result replaces
                // it, or is null when no field has that fid.
                Field field = new Field(); field.fid = fidNull.Value;
                field = ValneVo.SearchList_GetFirstMatching(field, uiSettings.fieldListFidSorted, Field.CompareFid());

                if (field == null) continue;
                string description = field.getBestDesc();
                // An existing description is kept when no field matches or the field has no
                // description.
                if (String.IsNullOrEmpty(description)) continue;

                fidFld.description = description;
            }
        }

        /// <summary>
        /// Returns false unconditionally for the I_ObjectReflection contract.
        /// </summary>
        public bool dontGenerateSubForXmlField()
        {
            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, so no field names are supplied.
        /// </summary>
        public List<string> getIgnoreFieldNameList()
        {
            return null;
        }


        #region comparers
        /// <summary>
        /// Cache for CompareStartDateTime; it stays null until that accessor first runs.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> StartDateTimeComparer = null;

        /// <summary>
        /// Collects every record that CompareStartDate treats as equal to itemStartDate, then
        /// returns the one whose start time is nearest. Example: for an item at 10:00 with matches
        /// at 08:00 and 11:30, the gaps are 2h and 1h30m, so the 11:30 record is returned. Returns
        /// null when nothing matches.
        /// </summary>
        public static MedComp getBestMedCompForItemStartDate(DateTime itemStartDate, List<MedComp> mcStartDateTimeSortedSortedList)
        {
            if (!ValneVo.NotNullOrEmpty(mcStartDateTimeSortedSortedList)) return null;

            // Throwaway probe record; only its startDateTime takes part in the comparison.
            MedComp mc = new MedComp(0, null, 0);

            mc.startDateTime = itemStartDate;

            // CompareStartDate decides which records count as candidates; the exact time is
            // weighed afterwards.
            List<MedComp> mcSList = ValneVo.SearchList_GetAllMatching(mc, mcStartDateTimeSortedSortedList, MedComp.CompareStartDate());

            if (!ValneVo.NotNullOrEmpty(mcSList)) return null;

            List<MedComp_TimeSpan> tsList = null;

            foreach (MedComp mc1 in mcSList)
            {
                // Records without a start time cannot be measured and are skipped.
                if (mc1.startDateTime == null) continue;

                // The subtraction runs from the later time to the earlier one, so the gap is never
                // negative. Example: 08:00 against an item at 10:00 gives 2h, and 11:30 gives
                // 1h30m.
                TimeSpan ts = itemStartDate >= mc1.startDateTime ? itemStartDate - (DateTime)mc1.startDateTime : (DateTime)mc1.startDateTime - itemStartDate;

                MedComp_TimeSpan mcts = new MedComp_TimeSpan(mc1, ts);
                // Each pair is inserted in CompareTs order, so the record with the smallest gap
                // ends up at index 0.
                ValneVo.InsertIntoSortedList(ref tsList, mcts, MedComp_TimeSpan.CompareTs());
            }

            // Null here means every candidate lacked a start time.
            if (!ValneVo.NotNullOrEmpty(tsList)) return null;

            return ValneVo.getValueAtIndex(tsList, 0).Mc;
        }

        /// <summary>
        /// Creates the comparer on the first call and returns the same instance on later calls.
        /// </summary>
        public static IComparer<MedComp> CompareStartDateTime()
        {
            if (StartDateTimeComparer == null) StartDateTimeComparer = new ComparerClasses.CompareStartDateTime();
            return StartDateTimeComparer;
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> StartDateTimeDescComparer = null;
        /// <summary>
        /// Same caching as CompareStartDateTime, for ComparerClasses.CompareStartDateTimeDesc.
        /// </summary>
        public static IComparer<MedComp> CompareStartDateTimeDesc()
        {
            if (StartDateTimeDescComparer == null) StartDateTimeDescComparer = new ComparerClasses.CompareStartDateTimeDesc();
            return StartDateTimeDescComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> StartDateComparer = null;
        /// <summary>
        /// Cached comparer used by getBestMedCompForItemStartDate both to search the list and to
        /// pick candidates.
        /// </summary>
        public static IComparer<MedComp> CompareStartDate()
        {
            if (StartDateComparer == null) StartDateComparer = new ComparerClasses.CompareStartDate();
            return StartDateComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> AcctidAndStartDateTimeComparer = null;
        /// <summary>
        /// Same caching pattern, for the acctid-then-start-time comparer.
        /// </summary>
        public static IComparer<MedComp> CompareAcctidAndStartDateTime()
        {
            if (AcctidAndStartDateTimeComparer == null) AcctidAndStartDateTimeComparer = new ComparerClasses.CompareAcctidAndStartDateTime();
            return AcctidAndStartDateTimeComparer;
        }

        // EMPID AND START DATE TIME COMPARE
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> EmpidAndStartDateTimeComparer = null;
        /// <summary>
        /// Same caching pattern, for the empid-then-start-time comparer.
        /// </summary>
        public static IComparer<MedComp> CompareEmpidAndStartDateTime()
        {
            if (EmpidAndStartDateTimeComparer == null) EmpidAndStartDateTimeComparer = new ComparerClasses.CompareEmpidAndStartDateTime();
            return EmpidAndStartDateTimeComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> Custom1Comparer = null;
        /// <summary>
        /// Same caching pattern, for ComparerClasses.CompareCustom1.
        /// </summary>
        public static IComparer<MedComp> CompareCustom1()
        {
            if (Custom1Comparer == null) Custom1Comparer = new ComparerClasses.CompareCustom1();
            return Custom1Comparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedComp> Custom2Comparer = null;
        /// <summary>
        /// Same caching pattern, for ComparerClasses.CompareCustom2.
        /// </summary>
        public static IComparer<MedComp> CompareCustom2()
        {
            if (Custom2Comparer == null) Custom2Comparer = new ComparerClasses.CompareCustom2();
            return Custom2Comparer;
        }
        #endregion

        #region PHYSICAN/PROVIDER KEY FOR ENTRY
        /// <summary>
        /// Arrow-key handler for numeric entry fields. Up and Down change the value by incr, Left
        /// and Right by smallIncr. The result is then rounded to a multiple of smallIncr and
        /// written back to the control's text in the format for that field type.
        /// </summary>
        public static void quickKey(Control c, textFieldType type, KeyEventArgs e)
        {
            // Person-lookup field types return at once and leave the key unhandled.
            if (type == textFieldType.Employees || type == textFieldType.Providers || type == textFieldType.Provider_Staff || type == textFieldType.Staff) return;

            // Defaults: 1.00 for Up/Down and 0.25 for Left/Right. Axis fields use whole steps of
            // 10 and 1 instead.
            decimal incr = 1.0M;
            decimal smallIncr = 0.25M;
            if (type == textFieldType.Axis)
            {
                incr = 10;
                smallIncr = 1;
            }

            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                decimal d = 0.0m;
                // Text that does not parse leaves d at 0, so stepping starts from zero.
                decimal.TryParse(c.Text, out d);
                if (e.KeyCode == Keys.Up) d += incr; else if (e.KeyCode == Keys.Down) d -= incr; else if (e.KeyCode == Keys.Left) d -= smallIncr; else if (e.KeyCode == Keys.Right) d += smallIncr;

                if (d != 0.0m)
                {
                    // Snaps to the nearest multiple of smallIncr, with halves going to the even
                    // multiple. Example: "1.1" with Up becomes 2.1, 2.1/0.25 = 8.4 rounds to 8,
                    // giving 2.00; 2.125/0.25 = 8.5 rounds to 8, also giving 2.00.
                    d = Math.Round(d / smallIncr, MidpointRounding.ToEven) * smallIncr;
                }

                // Add cannot go below zero and Cylinder cannot go above zero. Positive values get
                // an explicit plus sign: 0.25 shows as "+0.25", -0.5 as "-0.50", and 0 as "0.00".
                if (type == textFieldType.Add || type == textFieldType.Cylinder || type == textFieldType.Sphere)
                {
                    if (type == textFieldType.Add) { if (d < 0) d = 0; }
                    if (type == textFieldType.Cylinder) { if (d > 0) d = 0; }
                    c.Text = (d > 0 ? "+" : "") + d.ToString("F2");
                }
                else if (type == textFieldType.Decimal) c.Text = d.ToString("F2");
                else if (type == textFieldType.Axis)
                {
                    // Axis is only floored at 0; after rounding with smallIncr 1 it is already
                    // whole, so the conversion to int drops no fraction.
                    if (d < 0) d = 0;
                    c.Text = decimal.ToInt32(d).ToString();
                }
                // Set for every arrow key that gets this far. For field types not handled above,
                // the text is left unchanged but the key is still consumed.
                e.Handled = true;

                try
                {
                    // Hides the shared list box popup. Any exception from touching it is swallowed
                    // so that the focus step still runs.
                    if (NORMETOListTextBox.lb != null && !NORMETOListTextBox.lb.IsDisposed) NORMETOListTextBox.lb.Visible = false;
                }
                catch (Exception) { }

                // Focus goes back to the edited control.
                c.Focus();

                try
                {
                    // Hidden a second time after Focus, so the list box ends up hidden even if the
                    // focus change shows it.
                    if (NORMETOListTextBox.lb != null && !NORMETOListTextBox.lb.IsDisposed) NORMETOListTextBox.lb.Visible = false;
                }
                catch (Exception) { }
            }
        }
        #endregion

        #region input fields
        /// <summary>
        /// Import keys for one device feed. Index 0 is the input file location; the other entries
        /// are Section:Name keys given in OD and OS pairs, with a PD key closing each section.
        /// </summary>
        public static string[] MarcoInputFields = new string[]
        { "Input_File_Location",
        "ARData:Sphere_OD",
        "ARData:Cylinder_OD",
        "ARData:Axis_OD",
        "ARData:Sphere_OS",
        "ARData:Cylinder_OS",
        "ARData:Axis_OS",
        "ARData:PD",
        "LMData:Sphere_OD",
        "LMData:Cylinder_OD",
        "LMData:Axis_OD",
        "LMData:Add_OD",
        "LMData:H_Prism_OD",
        "LMData:H_Base_OD",
        "LMData:V_Prism_OD",
        "LMData:V_Base_OD",
        "LMData:Sphere_OS",
        "LMData:Cylinder_OS",
        "LMData:Axis_OS",
        "LMData:Add_OS",
        "LMData:H_Prism_OS",
        "LMData:H_Base_OS",
        "LMData:V_Prism_OS",
        "LMData:V_Base_OS",
        "LMData:PD"
        };

        /// <summary>
        /// Import keys for another device feed. The first entry is the file location, then "Model"
        /// and "SourceID", then per-eye keys with up to three colon-separated levels and some
        /// shared keys at the end.
        /// </summary>
        public static string[] ReichertInputFields = new string[]
        {
        "File Location",
        "Model",
        "SourceID",
        "OD:Correction_Data:Sphere",
        "OD:Correction_Data:Cylinder",
        "OD:Correction_Data:Axis",
        "OD:Add_Diop",
        "OD:Prism_Data:Vert_Prism",
        "OD:Prism_Data:Vert_PrismBase",
        "OD:Prism_Data:Horz_Prism",
        "OD:Prism_Data:Horz_PrismBase",
        "OD:Pupil_Dist_mm",
        "OD:Accomm_Range",
        "OS:Correction_Data:Sphere",
        "OS:Correction_Data:Cylinder",
        "OS:Correction_Data:Axis",
        "OS:Add_Diop",
        "OS:Prism_Data:Vert_Prism",
        "OS:Prism_Data:Vert_PrismBase",
        "OS:Prism_Data:Horz_Prism",
        "OS:Prism_Data:Horz_PrismBase",
        "OS:Pupil_Dist_mm",
        "OS:Accomm_Range",
        "Vertex_Dist_mm",
        "Pupil_Dist_mm",
        "Blur_Point"
        };

        /// <summary>
        /// Questionnaire keys, with index 0 as the file location. MedCompFields refers to entries
        /// here by position, so adding or removing an entry before index 34 shifts those positions.
        /// </summary>
        public static string[] DigitalOptoFields = new string[]
        {
        "File Location",
        "ReasonForExam",
        "CurrentlyWearGlasses",
        "CurrentlyWearContacts",
        "ContactLensesType",
        "InterestedInContacts",
        "PreviousEyeSurgery",
        "PriorEyeDoctorInfo",
        "BackUpPairOfGlasses",
        "WantThinnerLigterLenses",
        "Sunglasses",
        "Sports",
        "Hobbies",
        "EyeAndVisionHistory",
        "OtherConcerns",
        "Arthritis",
        "Cancer",
        "Diabetes",
        "HeartDisease",
        "HighBloodPressure",
        "ThyroidDisease",
        "SkinDisorder",
        "Asthma",
        "Allergies",
        "Blindness",
        "Cataracts",
        "EyeDiseaseInjury",
        "Glaucoma",
        "LazyEye",
        "MacularDegeneration",
        "EyeSurgery",
        "OtherMedicalHistory",
        "MajorHospitalizations",
        "PregnantNursing",
        "PrimaryCarePhysician",
        "AllergicToMedications",
        "MedicationsTaken",
        "AdditionalInformation"
        };

        /// <summary>
        /// Positions in DigitalOptoFields: the medical history starts at PreviousMedRec
        /// (Arthritis), and PatientImmune_HIV (PrimaryCarePhysician) is read from the patient.
        /// </summary>
        public enum MedCompFields { PreviousMedRec = 15, PatientImmune_HIV = 34 }

        /// <summary>
        /// Index 0 is a folder location rather than a file. The remaining keys come in OD/OS pairs
        /// grouped under PD, Lens, Auto and MR prefixes.
        /// </summary>
        public static string[] VMaxFields = new string[]
        {
        "Folder_Location",
        "PD:OD",
        "PD:OS",
        "PD:Total",
        "Lens:Sph_OD",
        "Lens:Sph_OS",
        "Lens:Cyl_OD",
        "Lens:Cyl_OS",
        "Lens:Axis_OD",
        "Lens:Axis_OS",
        "Lens:Add_OD",
        "Lens:Add_OS",
        "Auto:Sph_OD",
        "Auto:Sph_OS",
        "Auto:Cyl_OD",
        "Auto:Cyl_OS",
        "Auto:Axis_OD",
        "Auto:Axis_OS",
        "MR:Sph_OD",
        "MR:Sph_OS",
        "MR:Cyl_OD",
        "MR:Cyl_OS",
        "MR:Axis_OD",
        "MR:Axis_OS"
        };

        /// <summary>
        /// Four short keys with no location entry, unlike the tables above.
        /// </summary>
        public static string[] LuxFields = new string[]
        {
        "AKR",
        "ALM",
        "APH",
        "TONO"
        };

        #region fields

        /// <summary>
        /// Static, so one flag is shared by every MedComp; it is paired with sqlColumnList_lockObj
        /// below.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Lock object that goes with sqlColumnList_isInit.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();



        /// <summary>
        /// Four-level table: group, then lens layout, then rows, then column labels. The first two
        /// groups hold five layouts with a single header row each. The third holds six layouts with
        /// header and fields rows. The last holds two layouts with header, rear and front rows.
        /// Every row starts with "^OD/OS". Most labels carry a leading marker character before the
        /// caption, so code reading a label has to handle that prefix.
        /// </summary>
        public static string[][][][] clrx = {
            //OPTHALMIC
            new string[][][]
            {
                //CONTACT LENS
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Tint" }
                    },
                    
                //CONTACT LENS Toric
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "Tint" }
                    },

                //CONTACT LENS Bifocal
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "%Other", "%Tint" }
                    },

                //CONTACT LENS Toric Bifocal
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "%Add", "%Tint" }
                    },

                //CONTACT LENS Gas Permeable
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "%Add", "%Tint" }
                    }
            },

            //CRYSTALLINE/LENSMETER
            new string[][][]
            {
                //CONTACT LENS
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Tint", "Add" }
                    },
                    
                //CONTACT LENS Toric
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "Tint" }
                    },

                //CONTACT LENS Bifocal
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "%Other", "%Tint" }
                    },

                //CONTACT LENS Toric Bifocal
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "%Add", "%Tint" }
                    },

                //CONTACT LENS Gas Permeable
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "#Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "%Add", "%Tint" }
                    }
            },

            //DEVICE
            new string[][][]
            {
                //CONTACT LENS
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "2nd Curve", "^X", "2nd Width", "^mm" },

                        //FIELDS
                        new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "OZ", "Cent Thick", "Tint", "$Blend/DOT" }
                    },

                //CONTACT LENS
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "OZ", "2nd Curve", "^X", "2nd Width", "^mm" },

                        //FIELDS
                        new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "Tint", "$Blend/DOT" }
                    },

                //CONTACT LENS Bifocal
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "Prism", "%BS", "%OZ" },

                        //FIELDS
                        new string[] { "^OD/OS", "2nd Curve", "^X", "2nd Width", "^mm", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "$Blend/DOT", "%Tint" }
                    },

                //CONTACT LENS Toric
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "%Add", "%OZ", "2nd Curve", "^X", "2nd Width", "^mm" },

                        //FIELDS
                        new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "Tint", "$Blend/DOT" }
                    },

                //CONTACT LENS BIFOCAL TORIC
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "%Sphere", "%Cylinder", "%Axis", "%Add", "%OZ", "%2nd Curve", "^X", "%2nd Width", "^mm" },

                        //FIELDS
                        new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "Tint", "$Blend/DOT" }
                    },

                //CONTACT LENS Hard
                new string[][]
                    { 
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Sphere", "Cylinder", "%Axis", "%Add", "Add Diameter", "OZ Diameter" },

                        //FIELDS
                        new string[] { "^OD/OS", "%SAG", "Limbal Zone", "Edge Zone", "%CT"}
                    },
            },

            //10-20
            new string[][][]
            {   
                //CONTACT LENS CT
                new string[][]
                    {
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "!Series", "Material", "Color", "Base Curve", "Power", "%OAD", "Base Ecc", "Front Ecc" },

                        //Rear
                        new string[] {"^OD/OS", "%RZ1", "^x", "%RZD1", "^mm", "%RZ2", "^x", "%RZD2", "^mm", "%AZ1", "^x", "%AZD1", "^mm", "%AZ2", "^x", "%AZD2", "^mm", "%PZ1", "^x", "%PZD1", "^mm", "%PZ2", "^x", "%PZD2"},

                        //Front
                        new string[] {"^OD/OS", "%FOZD", "%BOZD", "%ET", "%CT"}        
                    },

                //CONTACT LENS Front Toric
                new string[][]
                    {
                        //HEADER
                        new string[] { "^OD/OS", "!Manufacturer", "!Series", "Material", "Color", "Base Curve", "Power", "%OAD", "Base Ecc", "Front Ecc" },

                        //Rear
                        new string[] {"^OD/OS", "%RZ1", "^x", "%RZD1", "^mm", "%RZ2", "^x", "%RZD2", "^mm", "%AZ1", "^x", "%AZD1", "^mm", "%AZ2", "^x", "%AZD2", "^mm", "%PZ1", "^x", "%PZD1", "^mm", "%PZ2", "^x", "%PZD2"},

                        //Front
                        new string[] {"^OD/OS", "%RZ1-2", "^-", "%RZ2-2", "^-", "%AZ1-2", "^-", "%AZ2-2", "^-", "%PZ1-2", "^-", "%PZ2-2", "%FOZD", "%BOZD", "%ET", "%CT"}        
                    },
            }

        };

        /// <summary>
        /// Uses the same leading-marker style as clrx, but here Manufacturer is marked with '#'
        /// where the clrx rows use '!'.
        /// </summary>
        public static string[] abbvals = {
            "^OD/OS",
            "#Manufacturer",
            "&Series",
            "&Description"
        };

        /// <summary>
        /// Shared UI text held in a static, non-readonly field, so any code can replace it at run
        /// time.
        /// </summary>
        public static string selectmultipleStr = "Select Multiple Items";
        public static string sendF9sToFieldStr = "Send F9s to Field";

        /// <summary>
        /// Flag and lock for setting up the static subDataTypeList below once.
        /// </summary>
        private static bool subDataTypeList_isInit = false;
        private static readonly object subDataTypeList_lockObj = new object();

        /// <summary>
        /// Static cache shared by all instances. The local variable of the same name in
        /// getSubDataTypeListForFids hides it, so that method never reads or writes this field.
        /// </summary>
        private static List<NORMETOAdmin.SubDataType> subDataTypeList = null;

        #endregion
        #endregion
    }
}
