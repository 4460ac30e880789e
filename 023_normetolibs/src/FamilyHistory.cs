using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.libs.HL7v3;
using normeto.opti.utilities;

namespace normeto.libs {
    public class FamilyHistory {
        /// <summary>
        /// Format given to DateTime.ToString in TimeSpanFromDate, so a TS value holds eight digits
        /// (year, month, day) and the time of day is dropped.
        /// </summary>
        public const String DATE_FORMAT = "yyyyMMdd";

        /// <summary>
        /// Relationship choices as code/label pairs; CodeFromRelative copies a chosen item's Code
        /// and Text straight into a CD, so these labels become the displayName that
        /// PopulateListView later shows.
        /// </summary>
        public static SelectableItem[] RelativeCodes = new SelectableItem[] {
            new SelectableItem("66839005", "Father"),
            new SelectableItem("72705000", "Mother"),
            new SelectableItem("375005", "Sibling"),
            new SelectableItem("66089001", "Daughter"),
            new SelectableItem("65616008", "Son"),
            new SelectableItem("25211005", "Aunt"),
            new SelectableItem("125679009", "Blood relative"),
            new SelectableItem("70924004", "Brother"),
            new SelectableItem("55538000", "Cousin"),
            new SelectableItem("394860006", "Distant relative"),
            new SelectableItem("394568007", "Extended family member"),
            new SelectableItem("303071001", "Family member"),
            new SelectableItem("431549007", "Female child"),
            new SelectableItem("2959006", "Female cousin"),
            new SelectableItem("21506002", "Female second cousin"),
            new SelectableItem("4577005", "First cousin"),
            new SelectableItem("125678001", "First degree blood relative"),
            new SelectableItem("81467001", "Fraternal twin brother"),
            new SelectableItem("113158006", "Fraternal twin sibling"),
            new SelectableItem("29644004", "Fraternal twin sister"),
            new SelectableItem("86372007", "Grand child"),
            new SelectableItem("44181008", "Grand daughter"),
            new SelectableItem("70578009", "Grand son"),
            new SelectableItem("34871008", "Grand-father"),
            new SelectableItem("113157001", "Grand-mother"),
            new SelectableItem("38312007", "Grand-parent"),
            new SelectableItem("72012000", "Great grand child"),
            new SelectableItem("50261002", "Great grand-father"),
            new SelectableItem("78652007", "Great grand-mother"),
            new SelectableItem("33969000", "Great grand-parent"),
            new SelectableItem("394862003", "Great-aunt"),
            new SelectableItem("394567002", "Great-granddaughter"),
            new SelectableItem("394566006", "Great-grandson"),
            new SelectableItem("11393001", "Great-great grand child"),
            new SelectableItem("80386000", "Great-great grand-father"),
            new SelectableItem("2368000", "Great-great grand-mother"),
            new SelectableItem("68021009", "Great-great grand-parent"),
            new SelectableItem("394861005", "Great-uncle"),
            new SelectableItem("45929001", "Half-brother"),
            new SelectableItem("21093007", "Half-sibling"),
            new SelectableItem("2272004", "Half-sister"),
            new SelectableItem("313416000", "Heterozygous twin"),
            new SelectableItem("313415001", "Identical twin"),
            new SelectableItem("78194006", "Identical twin brother"),
            new SelectableItem("10896006", "Identical twin sibling"),
            new SelectableItem("50058005", "Identical twin sister"),
            new SelectableItem("394854006", "Immediate family member"),
            new SelectableItem("11993008", "Male first cousin"),
            new SelectableItem("11434005", "Male second cousin"),
            new SelectableItem("394857004", "Maternal grand-father"),
            new SelectableItem("394859001", "Maternal grand-mother"),
            new SelectableItem("72705000", "Mother"),
            new SelectableItem("60614009", "Natural brother"),
            new SelectableItem("75226009", "Natural child"),
            new SelectableItem("83420006", "Natural daughter"),
            new SelectableItem("9947008", "Natural father"),
            new SelectableItem("62296006", "Natural grand-father"),
            new SelectableItem("17945006", "Natural grand-mother"),
            new SelectableItem("78272007", "Natural grand-parent"),
            new SelectableItem("65656005", "Natural mother"),
            new SelectableItem("13646006", "Natural parent"),
            new SelectableItem("82101005", "Natural sibling"),
            new SelectableItem("73678001", "Natural sister"),
            new SelectableItem("113160008", "Natural son"),
            new SelectableItem("83559000", "Nephew"),
            new SelectableItem("34581001", "Niece"),
            new SelectableItem("394855007", "Non-immediate family member"),
            new SelectableItem("394738000", "Other related persons"),
            new SelectableItem("40683002", "Parent"),
            new SelectableItem("394856008", "Paternal grand-father"),
            new SelectableItem("394858009", "Paternal grand-mother"),
            new SelectableItem("13443008", "Second cousin"),
            new SelectableItem("27733009", "Sister"),
            new SelectableItem("81276006", "Twin brother"),
            new SelectableItem("11286003", "Twin sibling"),
            new SelectableItem("19343003", "Twin sister"),
            new SelectableItem("38048003", "Uncle")};

        /// <summary>
        /// Age-range choices whose Code strings are the exact keys IntervalFromAge switches on; a
        /// Code changed here without changing that switch falls to its default case and becomes an
        /// NI interval, while "unknown" maps to an ASKU interval there.
        /// </summary>
        public static SelectableItem[] AgeRanges = new SelectableItem[] {
            new SelectableItem("0", "0-729 days"),
            new SelectableItem("2", "2-9 years"),
            new SelectableItem("10", "10-19 years"),
            new SelectableItem("20", "20-29 years"),
            new SelectableItem("30", "30-39 years"),
            new SelectableItem("40", "40-49 years"),
            new SelectableItem("50", "50-59 years"),
            new SelectableItem("60", "Over 60 years"),
            new SelectableItem("unknown", "Unknown")};

        /// <summary>
        /// Observation code pairs whose Text values are short lowercase keys rather than display
        /// labels.
        /// </summary>
        public static SelectableItem[] Observations = {
            new SelectableItem("60621009", "bmi"),
            new SelectableItem("107647005", "weight"),
            new SelectableItem("271603002", "height"),
            new SelectableItem("313416000", "fraternalTwin"),
            new SelectableItem("313415001", "identicalTwin"),
            new SelectableItem("160496001", "adopted"),
            new SelectableItem("419620001", "death")
        };

        /// <summary>
        /// The one document all instance members work on; the static list methods reach it through
        /// a FamilyHistory argument. Most instance methods dereference subject.patient (and often
        /// patientPerson) without null checks, so they need that chain in place, as the
        /// Patient/MedComp constructor builds it.
        /// </summary>
        private POCG_MT000040UV01FamilyHistory _hl7Document;


        /// <summary>
        /// True only when a document exists and its person holds at least one relative; past the
        /// null test on the document it reads subject, patient and patientPerson directly, so those
        /// must be set.
        /// </summary>
        public bool HasRelatives {
            get {
                if ((_hl7Document != null) && (_hl7Document.subject.patient.patientPerson.relative != null) && (_hl7Document.subject.patient.patientPerson.relative.Length > 0)) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Keeps the given document without any checks; a null argument leaves HasRelatives
        /// returning false.
        /// </summary>
        public FamilyHistory(POCG_MT000040UV01FamilyHistory _hl7Document) {
            this._hl7Document = _hl7Document;
        }

        /// <summary>
        /// When deserialization yields null, a new empty document takes its place, so the field is
        /// non-null afterwards, although its subject chain may still be unset.
        /// </summary>
        public FamilyHistory(String xml) {
            this._hl7Document = NORMETOAdmin.Deserialize<POCG_MT000040UV01FamilyHistory>(xml, true);
            if (_hl7Document == null) _hl7Document = new POCG_MT000040UV01FamilyHistory();
        }

        /// <summary>
        /// Builds a new document coded LOINC 10157-6 with a complete subject, patient and person
        /// chain, which AddRelative, AddCondition and the remove methods rely on. A null patient
        /// leaves gender and birth time unset, and null or empty MedComps give empty race and
        /// ethnicity arrays rather than null ones.
        /// </summary>
        public FamilyHistory(Patient p, MedComp[] medcomps) {
            _hl7Document = new POCG_MT000040UV01FamilyHistory();
            _hl7Document.code = new CD();
            _hl7Document.code.codeSystemName = "LOINC";
            _hl7Document.code.displayName = "History of family member diseases";
            _hl7Document.code.code = "10157-6";
            // DateTime.Now picks the non-nullable overload, so effectiveTime always carries a date
            // value and never NI.
            _hl7Document.effectiveTime = TimeSpanFromDate(DateTime.Now);

            _hl7Document.subject = new POCG_MT000040UV01Subject5();
            POCG_MT000040UV01Patient patient = new POCG_MT000040UV01Patient();
            _hl7Document.subject.patient = patient;
            POCG_MT000040UV01Person person = new POCG_MT000040UV01Person();
            patient.patientPerson = person;
            if (p != null) {
                person.administrativeGenderCode = CodeFromGender(p.patient_sex);
                person.birthTime = TimeSpanFromDate(p.birthday);
            }
            // The person is recorded as not deceased; valueSpecified follows the XmlSerializer
            // convention whereby the value is written only when its Specified flag is true.
            person.deceasedInd = new BL{ value = false, valueSpecified = true };


            #region Race

            // Collects race strings across every MedComp, keeping the first occurrence of each and
            // its order: values "A, B" and "B, C" give A, B, C. This block splits on ", " while
            // GetRaceCodes splits on " | ".
            List<String> raceCodes = new List<string>();
            if (NORMETOArray.NotNullOrEmpty(medcomps)) {
                for (var i = 0; i < medcomps.Length; i++) {
                    // The string read with -29; null or empty values add nothing, and
                    // RemoveEmptyEntries drops blanks left by adjacent separators.
                    string raceText = medcomps[i].getValue(-29);
                    if (!String.IsNullOrEmpty(raceText)) {
                        string[] bits = raceText.Split(new string[] {", "}, StringSplitOptions.RemoveEmptyEntries);
                        for (var j = 0; j < bits.Length; j++) {
                            if (!raceCodes.Contains(bits[j]))
                                raceCodes.Add(bits[j]);
                        }
                    }
                }
            }
            // ConvertAll keeps list order, giving one CD per distinct string through CodeFromRace.
            person.raceCode = raceCodes.ConvertAll(CodeFromRace).ToArray();
            #endregion

            #region Ethnicity

            // Same gathering as the race block, but reads -30 and converts with CodeFromEthnicity,
            // which codes only four exact strings; any other text becomes an NI entry.
            List<String> ethnicityCodes = new List<string>();
            if (NORMETOArray.NotNullOrEmpty(medcomps)) {
                for (var i = 0; i < medcomps.Length; i++) {
                    string ethnicityText = medcomps[i].getValue(-30);
                    if (!String.IsNullOrEmpty(ethnicityText)) {
                        string[] bits = ethnicityText.Split(new string[] {", "}, StringSplitOptions.RemoveEmptyEntries);
                        for (var j = 0; j < bits.Length; j++) {
                            if (!ethnicityCodes.Contains(bits[j]))
                                ethnicityCodes.Add(bits[j]);
                        }
                    }
                }
            }
            person.ethnicGroupCode = ethnicityCodes.ConvertAll(CodeFromEthnicity).ToArray();
            #endregion
        }

        /// <summary>
        /// Patient and MedComp data are fetched for acctid only when not read-only; in read-only
        /// mode the document is built from nulls, so it has no gender, birth time, race or
        /// ethnicity. Only the MedComp audit wrapper is passed on to the row-filling overload. A
        /// document built this way has no relatives yet, so this call yields the placeholder row
        /// whenever that row's condition holds.
        /// </summary>
        public static void PopulateListView(ListView listview, int acctid, NORMETOAdmin admin, bool readOnly, int readOnlyNum) {
            Patient p = null;
            MedComp[] medcomps = null;
            AuditLog_RecordAction.AddWrapper mcAddition = null;
            if (!readOnly) {
                AuditLog_RecordAction.AddWrapper patAddition;
                p = admin.getPatient(acctid, out patAddition);
                medcomps = admin.getMedComp(acctid, out mcAddition);
            }
            FamilyHistory fh = new FamilyHistory(p, medcomps);
            PopulateListView(acctid, readOnly, readOnlyNum, listview, fh, mcAddition);
        }

        /// <summary>
        /// MedComps are fetched only when the caller passed none, a patient is given and the mode
        /// is not read-only with readOnlyNum 0; a null patient passes account id 0 on to the row
        /// filler.
        /// </summary>
        public static void PopulateListView(ListView listview, Patient p, NORMETOAdmin admin, bool readOnly, int readOnlyNum, MedComp[] medcomps) {
            AuditLog_RecordAction.AddWrapper mcAddition = null;
            // && binds tighter than ||, so this reads !readOnly || (readOnly && readOnlyNum != 0):
            // every case except read-only with readOnlyNum equal to 0.
            if ((!readOnly || readOnly && readOnlyNum != 0) && medcomps == null && p != null)
                medcomps = admin.getMedComp(p.acctid, out mcAddition);
            FamilyHistory fh = new FamilyHistory(p, medcomps);
            PopulateListView(p == null ? 0 : p.acctid, readOnly, readOnlyNum, listview, fh, mcAddition);
        }

        /// <summary>
        /// Audits, sets up columns, then lists relatives. The audit step runs only when the mode
        /// check passes and the document's person holds relatives, and a View action is recorded
        /// only when not read-only, so read-only with a nonzero readOnlyNum builds a wrapper but
        /// logs nothing. Each relative with a code becomes a row tagged with that relative object.
        /// </summary>
        public static void PopulateListView(int acctid, bool readOnly, int readOnlyNum, ListView listview, FamilyHistory fh, AuditLog_RecordAction.AddWrapper alAddWrapMc) {
            if ((!readOnly || readOnly && readOnlyNum != 0) && fh != null && fh._hl7Document != null && fh._hl7Document.subject != null && fh._hl7Document.subject.patient != null && fh._hl7Document.subject.patient.patientPerson != null && NORMETOArray.NotNullOrEmpty(fh._hl7Document.subject.patient.patientPerson.relative)) {
                // Without a wrapper from the caller, one is created for this account with the
                // MedComp data type and the None action, so the View entry below always has a
                // wrapper to attach to.
                if (alAddWrapMc == null) {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataActionType.None);
                    alAddWrapMc = new AuditLog_RecordAction.AddWrapper(al);
                }
                if (!readOnly)
                    AuditLog_RecordAction.convertAndAdd(alAddWrapMc, NORMETOAdmin.DataActionType.View, "Displaying Patient's Family History in list", new List<NORMETOAdmin.SubDataType>() {NORMETOAdmin.SubDataType.FamilyHealthHistory}, null);
            }

            // Columns are rebuilt only when the first header is not "Relationship", so repeated
            // calls keep the existing headers and widths, while a list last set up by
            // PopulateConditionListView (first header "Disease or Condition") is reset.
            if (listview.Columns.Count == 0 || listview.Columns[0].Text != "Relationship") {
                listview.Columns.Clear();
                listview.View = View.Details;
                listview.BorderStyle = BorderStyle.FixedSingle;
                ColumnHeader header;
                header = new ColumnHeader();
                header.Text = "Relationship";
                header.TextAlign = HorizontalAlignment.Left;
                header.Width = 300;
                ColumnHeader header2;
                header2 = new ColumnHeader();
                header2.Text = "Disease or Condition";
                header2.TextAlign = HorizontalAlignment.Left;
                header2.Width = 380;
                listview.Columns.AddRange(new ColumnHeader[] {header, header2});
                listview.ForeColor = System.Drawing.Color.Black;
                listview.FullRowSelect = true;
                listview.GridLines = true;
                listview.MultiSelect = false;
                listview.UseCompatibleStateImageBehavior = false;
            }
            // Items are cleared on every call, so the list shows only this document's relatives.
            listview.Items.Clear();
            POCG_MT000040UV01FamilyHistory doc = null;
            if (fh != null && fh._hl7Document != null)
                doc = fh._hl7Document;
            if (doc != null && doc.subject != null && doc.subject.patient != null) {
                POCG_MT000040UV01Patient fhPatient = doc.subject.patient;
                if (fhPatient != null && fhPatient.patientPerson != null && fhPatient.patientPerson.relative != null) {
                    for (var i = 0; i < fhPatient.patientPerson.relative.Length; i++) {
                        POCG_MT000040UV01Relative fhr = fhPatient.patientPerson.relative[i];
                        if (fhr != null && fhr.code != null) {
                            // The first column reads "No Information" whenever the relationship
                            // code has a null flavor set (AddRelative creates relatives that way),
                            // otherwise its displayName; the second column is ConditionString over
                            // the relative's conditions, which reads "Empty List" when none have
                            // codes.
                            ListViewItem item = new ListViewItem(new string[] {(fhr.code.nullFlavorSpecified ? "No Information" : fhr.code.displayName), ConditionString(fhr.subjectOf2)});
                            // The Tag carries the relative object for later lookup; rows are
                            // skipped for relatives without a code, so a row's position can differ
                            // from its index in the relative array used by RemoveRelative.
                            item.Tag = fhr;
                            listview.Items.Add(item);
                        }
                    }
                }
            }

            // The "Empty List" placeholder has a null Tag, so code reading Tag must allow for
            // null; in read-only mode with readOnlyNum 0 an empty list stays blank.
            if ((!readOnly || readOnly && readOnlyNum != 0) && listview.Items.Count == 0) {
                ListViewItem item = new ListViewItem(new string[] {"Empty List", string.Empty});
                item.Tag = null;
                listview.Items.Add(item);
            }
        }

        /// <summary>
        /// Lists one row per subject whose Item is a ClinicalObservation, tagged with that
        /// observation; other item kinds are skipped. The placeholder row depends only on readOnly
        /// here, not on a readOnlyNum as in PopulateListView.
        /// </summary>
        public static void PopulateConditionListView(bool readOnly, ListView listview, POCG_MT000040UV01Subject[] subject) {
            // As in PopulateListView, columns are rebuilt only when the first header differs, here
            // from "Disease or Condition".
            if (listview.Columns.Count == 0 || listview.Columns[0].Text != "Disease or Condition") {
                listview.Columns.Clear();
                listview.View = View.Details;
                listview.BorderStyle = BorderStyle.FixedSingle;
                ColumnHeader header;
                header = new ColumnHeader();
                header.Text = "Disease or Condition";
                header.TextAlign = HorizontalAlignment.Left;
                header.Width = 300;
                ColumnHeader header2;
                header2 = new ColumnHeader();
                header2.Text = "Age";
                header2.TextAlign = HorizontalAlignment.Left;
                header2.Width = 380;
                listview.Columns.AddRange(new ColumnHeader[] {header, header2});
                listview.ForeColor = System.Drawing.Color.Black;
                listview.FullRowSelect = true;
                listview.GridLines = true;
                listview.MultiSelect = false;
                listview.UseCompatibleStateImageBehavior = false;
            }
            listview.Items.Clear();
            if (subject != null) {
                for (var i = 0; i < subject.Length; i++) {
                    POCG_MT000040UV01ClinicalObservation cond = subject[i].Item as POCG_MT000040UV01ClinicalObservation;
                    if (cond != null) {
                        string[] subitems = new string[2];
                        // The name shows "No Information" only for nullFlavor NI; otherwise the
                        // code's displayName; an observation with another null flavor and no code
                        // leaves this entry null.
                        if (cond.nullFlavorSpecified && cond.nullFlavor == NullFlavor.NI) {
                            subitems[0] = "No Information";
                        }
                        else if (cond.code != null) {
                            subitems[0] = cond.code.displayName;
                        }

                        // Age text from the estimated-age interval: ASKU gives "Unknown"; low 20
                        // and high 29 give "20 - 29"; low 60 with no high gives "60+"; equal
                        // bounds such as 45 and 45 give "45"; no low bound and no ASKU give an
                        // empty string. The interval value itself is read without a null check.
                        if (cond.subject != null && cond.subject.dataEstimatedAge != null) {
                            string ageText = String.Empty;
                            IVL_REAL ageInterval = cond.subject.dataEstimatedAge.value;
                            if (ageInterval.nullFlavorSpecified && ageInterval.nullFlavor == NullFlavor.ASKU) {
                                ageText = "Unknown";
                            }
                            else if (ageInterval.low != null) {
                                ageText += ageInterval.low.value.ToString();
                                if (ageInterval.high != null && ageInterval.high.value != ageInterval.low.value) {
                                    ageText += " - " + ageInterval.high.value;
                                }
                                else if (ageInterval.high == null) {
                                    ageText += "+";
                                }
                            }
                            subitems[1] = ageText;
                        }

                        ListViewItem item = new ListViewItem(subitems);
                        // Tagging the observation lets a handler edit the object behind the
                        // selected row.
                        item.Tag = cond;
                        listview.Items.Add(item);
                    }
                }
            }

            if (!readOnly && listview.Items.Count == 0) {
                ListViewItem item = new ListViewItem(new string[] {"Empty List", string.Empty});
                item.Tag = null;
                listview.Items.Add(item);
            }
        }

        #region Linq To XML Serialization Methods
        /// <summary>
        /// Appends a relative with NI relationship and gender, empty race and ethnicity arrays
        /// (splitting an empty string yields no parts), and an NI deceased flag, then returns it
        /// for the caller to fill. Needs subject.patient.patientPerson to be set.
        /// </summary>
        public POCG_MT000040UV01Relative AddRelative() {
            POCG_MT000040UV01Relative r = new POCG_MT000040UV01Relative();
            r.code = new CD();
            r.code.nullFlavor = NullFlavor.NI;
            r.code.nullFlavorSpecified = true;
            r.relationshipHolder = new POCG_MT000040UV01Person();
            r.relationshipHolder.administrativeGenderCode = CodeFromGender(null);
            r.relationshipHolder.raceCode = GetRaceCodes(string.Empty);
            r.relationshipHolder.ethnicGroupCode = GetEthnicityCodes(string.Empty);
            r.relationshipHolder.deceasedInd = new BL {
                nullFlavor = NullFlavor.NI, nullFlavorSpecified = true
            };
            POCG_MT000040UV01Relative[] relatives = _hl7Document.subject.patient.patientPerson.relative;
            if (relatives == null) {
                relatives = new POCG_MT000040UV01Relative[] {r};
            }
            else {
                // Array.Resize allocates a larger array and points the local variable at it, so
                // the write-back after this branch is what makes the new relative part of the
                // document.
                Array.Resize(ref relatives, relatives.Length + 1);
                relatives[relatives.Length - 1] = r;
            }
            _hl7Document.subject.patient.patientPerson.relative = relatives;
            return r;
        }

        /// <summary>
        /// Removes by position in the relative array; a null array or an index at or past its end
        /// changes nothing, while a negative index passes the check and RemoveAt throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveRelative(int relativeIndex) {
            if (_hl7Document.subject.patient.patientPerson.relative != null && relativeIndex < _hl7Document.subject.patient.patientPerson.relative.Length) {
                List<POCG_MT000040UV01Relative> relatives = new List<POCG_MT000040UV01Relative>(_hl7Document.subject.patient.patientPerson.relative);
                relatives.RemoveAt(relativeIndex);
                _hl7Document.subject.patient.patientPerson.relative = relatives.ToArray();
            }
        }

        /// <summary>
        /// Adds an NI observation, wrapped in a new Subject, to the patient's own condition array
        /// (patient.subjectOf2), not to any relative, and returns it for the caller to fill.
        /// </summary>
        public POCG_MT000040UV01ClinicalObservation AddCondition() {
            POCG_MT000040UV01ClinicalObservation co = new POCG_MT000040UV01ClinicalObservation();
            co.nullFlavor = NullFlavor.NI;
            co.nullFlavorSpecified = true;
            POCG_MT000040UV01Subject[] ptSubjects = _hl7Document.subject.patient.subjectOf2;
            if (ptSubjects == null) {
                ptSubjects = new POCG_MT000040UV01Subject[] {new POCG_MT000040UV01Subject()};
                ptSubjects[0].Item = co;
            }
            else {
                Array.Resize(ref ptSubjects, ptSubjects.Length + 1);
                ptSubjects[ptSubjects.Length - 1] = new POCG_MT000040UV01Subject();
                ptSubjects[ptSubjects.Length - 1].Item = co;
            }
            _hl7Document.subject.patient.subjectOf2 = ptSubjects;
            return co;
        }

        /// <summary>
        /// Appends an NI observation to the relative at the given index; with a null array or an
        /// out-of-range index the document is unchanged but the new observation is still returned,
        /// attached to nothing.
        /// </summary>
        public POCG_MT000040UV01ClinicalObservation AddConditionToRelative(int relativeIndex) {
            POCG_MT000040UV01ClinicalObservation co = new POCG_MT000040UV01ClinicalObservation();
            co.nullFlavor = NullFlavor.NI;
            co.nullFlavorSpecified = true;
            if (_hl7Document.subject.patient.patientPerson.relative != null && relativeIndex < _hl7Document.subject.patient.patientPerson.relative.Length) {
                POCG_MT000040UV01Relative r = _hl7Document.subject.patient.patientPerson.relative[relativeIndex];
                POCG_MT000040UV01Subject[] subjects = r.subjectOf2;
                if (subjects == null) {
                    subjects = new POCG_MT000040UV01Subject[] {new POCG_MT000040UV01Subject()};
                    subjects[0].Item = co;
                }
                else {
                    Array.Resize(ref subjects, subjects.Length + 1);
                    subjects[subjects.Length - 1] = new POCG_MT000040UV01Subject();
                    subjects[subjects.Length - 1].Item = co;
                }
                r.subjectOf2 = subjects;
            }
            return co;
        }

        /// <summary>
        /// Removes a patient-level condition by position in subjectOf2, counting entries of any
        /// item kind, whereas PopulateConditionListView shows rows only for ClinicalObservation
        /// items; bad indexes behave as in RemoveRelative.
        /// </summary>
        public void RemoveCondition(int conditionIndex) {
            POCG_MT000040UV01Patient patient = _hl7Document.subject.patient;
            if (patient.subjectOf2 != null && conditionIndex < patient.subjectOf2.Length) {
                List<POCG_MT000040UV01Subject> subjects = new List<POCG_MT000040UV01Subject>(_hl7Document.subject.patient.subjectOf2);
                subjects.RemoveAt(conditionIndex);
                patient.subjectOf2 = subjects.ToArray();
            }
        }

        /// <summary>
        /// Both indexes are checked against their array lengths; either one out of range leaves the
        /// document unchanged, and a negative condition index throws from RemoveAt.
        /// </summary>
        public void RemoveConditionFromRelative(int relativeIndex, int conditionIndex) {
            if (_hl7Document.subject.patient.patientPerson.relative != null && relativeIndex < _hl7Document.subject.patient.patientPerson.relative.Length) {
                POCG_MT000040UV01Relative r = _hl7Document.subject.patient.patientPerson.relative[relativeIndex];
                if (r.subjectOf2 != null && conditionIndex < r.subjectOf2.Length) {
                    List<POCG_MT000040UV01Subject> subjects = new List<POCG_MT000040UV01Subject>(r.subjectOf2);
                    subjects.RemoveAt(conditionIndex);
                    r.subjectOf2 = subjects.ToArray();
                }
            }
        }

        /// <summary>
        /// Joins with ", " the displayName of every observation that has a code: "Asthma" and
        /// "Diabetes" give "Asthma, Diabetes". Observations without a code, such as fresh ones from
        /// AddCondition, are left out, a null displayName joins as an empty entry, and no names at
        /// all give "Empty List".
        /// </summary>
        public static String ConditionString(POCG_MT000040UV01Subject[] subject) {
            List<string> conditions = new List<string>();
            if (subject != null) {
                for (var i = 0; i < subject.Length; i++) {
                    POCG_MT000040UV01ClinicalObservation cond = subject[i].Item as POCG_MT000040UV01ClinicalObservation;
                    if (cond != null && cond.code != null) {
                        conditions.Add(cond.code.displayName);
                    }
                }
            }
            if (conditions.Count == 0)
                conditions.Add("Empty List");
            return String.Join(", ", conditions.ToArray());
        }

        #endregion

        /// <summary>
        /// A null date gives a TS carrying only nullFlavor NI and no value; otherwise the DateTime
        /// overload formats it.
        /// </summary>
        public static TS TimeSpanFromDate(DateTime? date) {
            if (date != null) {
                return TimeSpanFromDate((DateTime) date);
            }
            TS ts = new TS();
            ts.nullFlavor = NullFlavor.NI;
            ts.nullFlavorSpecified = true;
            return ts;
        }

        /// <summary>
        /// Only value is set, so the result carries no null flavor.
        /// </summary>
        public static TS TimeSpanFromDate(DateTime date) {
            TS ts = new TS();
            ts.value = date.ToString(DATE_FORMAT);
            return ts;
        }

        #region Convert Codes
        /// <summary>
        /// Copies the selected item's Code and Text with no code system; null gives NI.
        /// </summary>
        public static CD CodeFromGender(SelectableItem gender) {
            CD cd = new CD();
            if (gender != null) {
                cd.code = gender.Code;
                cd.displayName = gender.Text;
            }
            else {
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// Only uppercase 'M', 'F' and 'U' become codes, with no displayName; any other character,
        /// lowercase included, gives NI.
        /// </summary>
        public static CD CodeFromGender(char gender) {
            CD cd = new CD();
            switch (gender) {
                case 'M':
                    cd.code = "M";
                    break;
                case 'F':
                    cd.code = "F";
                    break;
                case 'U':
                    cd.code = "U";
                    break;
                default:
                    cd.nullFlavor = NullFlavor.NI;
                    cd.nullFlavorSpecified = true;
                    break;
            }
            return cd;
        }

        /// <summary>
        /// The label is placed in codeSystem, not codeSystemName, unlike the other converters here.
        /// </summary>
        public static CD CodeFromRelative(SelectableItem relative) {
            CD cd = new CD();
            if (relative != null) {
                cd.codeSystem = "HL7 Family History Model";
                cd.code = relative.Code;
                cd.displayName = relative.Text;
            }
            else {
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// Splits on " | " with empties dropped and converts each part with CodeFromRace: "A | B"
        /// gives two CDs, an empty string gives an empty array, and a null argument throws when
        /// Split is called.
        /// </summary>
        public static CD[] GetRaceCodes(string raceText) {
            List<CD> codes = new List<CD>();
            string[] bits = raceText.Split(new string[] {" | "}, StringSplitOptions.RemoveEmptyEntries);
            if (bits.Length > 0) {
                codes.AddRange(Array.ConvertAll(bits, CodeFromRace));
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Same splitting as GetRaceCodes, converting each part with CodeFromGranularRace.
        /// </summary>
        public static CD[] GetGranularRaceCodes(string raceText) {
            List<CD> codes = new List<CD>();
            string[] bits = raceText.Split(new string[] {" | "}, StringSplitOptions.RemoveEmptyEntries);
            if (bits.Length > 0) {
                codes.AddRange(Array.ConvertAll(bits, CodeFromGranularRace));
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Same splitting, converting each part with CodeFromEthnicity, so only its four exact
        /// strings produce coded or ASKU entries.
        /// </summary>
        public static CD[] GetEthnicityCodes(string ethnicityText) {
            List<CD> codes = new List<CD>();
            string[] bits = ethnicityText.Split(new string[] {" | "}, StringSplitOptions.RemoveEmptyEntries);
            if (bits.Length > 0) {
                codes.AddRange(Array.ConvertAll(bits, CodeFromEthnicity));
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Same splitting, converting each part with CodeFromGranularEthnicity.
        /// </summary>
        public static CD[] GetGranularEthnicityCodes(string ethnicityText) {
            List<CD> codes = new List<CD>();
            string[] bits = ethnicityText.Split(new string[] {" | "}, StringSplitOptions.RemoveEmptyEntries);
            if (bits.Length > 0) {
                codes.AddRange(Array.ConvertAll(bits, CodeFromGranularEthnicity));
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Looks up the text with ValneVo.SearchList_GetFirstMatching over the description-sorted
        /// race list using the text comparer. A match coded "ASKU" gives an ASKU null flavor; a
        /// match with another code gives an HL7 CD with that code and the input text as
        /// displayName; no match or an empty code falls back to the entry found under code 2131-1,
        /// or to the fixed 2131-1 "Other Race" pair if that lookup fails. Null or empty input gives
        /// NI.
        /// </summary>
        public static CD CodeFromRace(string race) {
            CD cd = new CD();
            if (!String.IsNullOrEmpty(race)) {
                SelectableItem item = new SelectableItem(null, race);
                SelectableItem first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getRaceDescSortedList(), SelectableItem.CompareText());
                String code = null;
                if (first != null) code = first.Code;
                if (String.Equals(code, "ASKU")) {
                    cd.nullFlavor = NullFlavor.ASKU;
                    cd.nullFlavorSpecified = true;
                }
                else if (!String.IsNullOrEmpty(code)) {
                    cd.codeSystemName = "HL7";
                    cd.code = code;
                    cd.displayName = race;
                }
                else {
                    cd.codeSystemName = "HL7";
                    item = new SelectableItem("2131-1", (string) null);
                    first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                    if (first != null) {
                        cd.code = first.Code;
                        cd.displayName = first.Text;
                    }
                    else {
                        cd.code = "2131-1";
                        cd.displayName = "Other Race";
                    }
                }
            }
            else {
                cd.codeSystemName = null;
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// Same flow as CodeFromRace over the more granular race lists, with the same 2131-1
        /// fallback.
        /// </summary>
        public static CD CodeFromGranularRace(string race) {
            CD cd = new CD();
            if (!String.IsNullOrEmpty(race)) {
                SelectableItem item = new SelectableItem(null, race);
                SelectableItem first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getMoreGranularRaceDescSortedList(), SelectableItem.CompareText());
                String code = null;
                if (first != null) code = first.Code;
                if (String.Equals(code, "ASKU")) {
                    cd.nullFlavor = NullFlavor.ASKU;
                    cd.nullFlavorSpecified = true;
                }
                else if (!String.IsNullOrEmpty(code)) {
                    cd.codeSystemName = "HL7";
                    cd.code = code;
                    cd.displayName = race;
                }
                else {
                    cd.codeSystemName = "HL7";
                    item = new SelectableItem("2131-1", (string) null);
                    first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getMoreGranularRaceCodeSortedList(), SelectableItem.CompareCode());
                    if (first != null) {
                        cd.code = first.Code;
                        cd.displayName = first.Text;
                    }
                    else {
                        cd.code = "2131-1";
                        cd.displayName = "Other Race";
                    }
                }
            }
            else {
                cd.codeSystemName = null;
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// Exact, case-sensitive matching with no list lookup: two strings get HL7 codes, "Unknown"
        /// and "Patient Declined to Specify" get ASKU, and anything else, null included, gets NI.
        /// </summary>
        public static CD CodeFromEthnicity(string ethnicity) {
            CD cd = new CD();
            switch (ethnicity) {
                case "Hispanic or Latino":
                    cd.codeSystemName = "HL7";
                    cd.code = "2135-2";
                    cd.displayName = "Hispanic or Latino";
                    break;
                case "Not Hispanic or Latino":
                    cd.codeSystemName = "HL7";
                    cd.code = "2186-5";
                    cd.displayName = "Not Hispanic or Latino";
                    break;
                case "Unknown":
                case "Patient Declined to Specify":
                    cd.nullFlavor = NullFlavor.ASKU;
                    cd.nullFlavorSpecified = true;
                    break;
                default:
                    cd.nullFlavor = NullFlavor.NI;
                    cd.nullFlavorSpecified = true;
                    break;
            }
            return cd;
        }

        /// <summary>
        /// Same flow as CodeFromGranularRace over the granular ethnicity lists, but an unmatched
        /// text falls back to the entry found under code "U", or to the fixed "U"/"Unknown" pair.
        /// </summary>
        public static CD CodeFromGranularEthnicity(string ethnicity) {
            CD cd = new CD();
            if (!String.IsNullOrEmpty(ethnicity)) {
                SelectableItem item = new SelectableItem(null, ethnicity);
                SelectableItem first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getMoreGranularEthnicityDescSortedList(), SelectableItem.CompareText());
                string code = null;
                if (first != null) code = first.Code;
                if (String.Equals(code, "ASKU")) {
                    cd.nullFlavor = NullFlavor.ASKU;
                    cd.nullFlavorSpecified = true;
                }
                else if (!String.IsNullOrEmpty(code)) {
                    cd.codeSystemName = "HL7";
                    cd.code = code;
                    cd.displayName = ethnicity;
                }
                else {
                    cd.codeSystemName = "HL7";
                    item = new SelectableItem("U", (string) null);
                    first = ValneVo.SearchList_GetFirstMatching(item, SelectableItem.getMoreGranularEthnicityCodeSortedList(), SelectableItem.CompareCode());
                    if (first != null) {
                        cd.code = first.Code;
                        cd.displayName = first.Text;
                    }
                    else {
                        cd.code = "U";
                        cd.displayName = "Unknown";
                    }
                }
            }
            else {
                cd.codeSystemName = null;
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// A selected problem becomes a SNOMED CT coded CD with its code and text; null gives NI.
        /// </summary>
        public static CD CodeFromProblem(SelectableItem problem) {
            CD cd = new CD();
            if (problem != null) {
                cd.codeSystemName = "SNOMED CT";
                cd.code = problem.Code;
                cd.displayName = problem.Text;
            }
            else {
                cd.nullFlavor = NullFlavor.NI;
                cd.nullFlavorSpecified = true;
            }
            return cd;
        }

        /// <summary>
        /// Each call builds a fresh CD, so a caller may change the returned object without
        /// affecting later calls.
        /// </summary>
        public static CD AgeAtDeathCode() {
            CD cd = new CD();
            cd.codeSystemName = "LOINC";
            cd.code = "39016-1";
            cd.displayName = "Age at death";
            return cd;
        }

        /// <summary>
        /// Fixed LOINC code for age at onset in the patient, returned as a new CD on every call.
        /// </summary>
        public static CD AgeAtDiagnosisPatientCode() {
            CD cd = new CD();
            cd.codeSystemName = "LOINC";
            cd.code = "54130-0";
            cd.displayName = "Age range at onset of disease patient";
            return cd;
        }

        /// <summary>
        /// Fixed LOINC code for age at onset in a family member, the relative-side counterpart of
        /// AgeAtDiagnosisPatientCode.
        /// </summary>
        public static CD AgeAtDiagnosisFamilyCode() {
            CD cd = new CD();
            cd.codeSystemName = "LOINC";
            cd.code = "54115-1";
            cd.displayName = "Age range at onset of disease family member";
            return cd;
        }

        /// <summary>
        /// Fixed LOINC code for an estimated age, again a new CD on every call.
        /// </summary>
        public static CD EstimatedAgeCode() {
            CD cd = new CD();
            cd.codeSystemName = "LOINC";
            cd.code = "21611-9";
            cd.displayName = "Age estimated";
            return cd;
        }

        /// <summary>
        /// Maps an AgeRanges Code to an interval: "30" gives 30 to 39, "0" gives 0 to 2, "60" gives
        /// low 60 with no high (shown as "60+" by PopulateConditionListView), "unknown" gives ASKU
        /// with no bounds, any other code gives NI with no bounds, and null gives NI.
        /// </summary>
        public static IVL_REAL IntervalFromAge(SelectableItem ageRange) {
            IVL_REAL int_real = new IVL_REAL();
            if (ageRange != null) {
                // Both bounds are created with valueSpecified true before the switch so each range
                // case sets only values; the open and unknown cases null them again.
                int_real.low = new REAL();
                int_real.low.valueSpecified = true;
                int_real.high = new REAL();
                int_real.high.valueSpecified = true;
                switch (ageRange.Code) {
                    case "0":
                        int_real.low.value = 0;
                        int_real.high.value = 2;
                        break;
                    case "2":
                        int_real.low.value = 2;
                        int_real.high.value = 9;
                        break;
                    case "10":
                        int_real.low.value = 10;
                        int_real.high.value = 19;
                        break;
                    case "20":
                        int_real.low.value = 20;
                        int_real.high.value = 29;
                        break;
                    case "30":
                        int_real.low.value = 30;
                        int_real.high.value = 39;
                        break;
                    case "40":
                        int_real.low.value = 40;
                        int_real.high.value = 49;
                        break;
                    case "50":
                        int_real.low.value = 50;
                        int_real.high.value = 59;
                        break;
                    case "60":
                        int_real.low.value = 60;
                        int_real.high = null;
                        break;
                    case "unknown":
                        int_real.low = null;
                        int_real.high = null;
                        int_real.nullFlavor = NullFlavor.ASKU;
                        int_real.nullFlavorSpecified = true;
                        break;

                    default:
                        int_real.low = null;
                        int_real.high = null;
                        int_real.nullFlavor = NullFlavor.NI;
                        int_real.nullFlavorSpecified = true;
                        break;
                }
            }
            else {
                int_real.nullFlavor = NullFlavor.NI;
                int_real.nullFlavorSpecified = true;
            }

            return int_real;
        }

        #endregion

        /// <summary>
        /// Serializes only when the patient has at least one condition or the person at least one
        /// relative, returning an empty string otherwise; once subject is set it reads patient and
        /// patientPerson without checks.
        /// </summary>
        public String Serialize() {
            if (_hl7Document.subject != null && ((_hl7Document.subject.patient.subjectOf2 != null && _hl7Document.subject.patient.subjectOf2.Length > 0) || (_hl7Document.subject.patient.patientPerson.relative != null && _hl7Document.subject.patient.patientPerson.relative.Length > 0))) {
                return NORMETOAdmin.XmlSerializeToString(_hl7Document);
            }
            return String.Empty;
        }

    }
}
