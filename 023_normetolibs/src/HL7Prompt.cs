/*
 * Models one checklist entry for HL7 data: a demographic field, insurance item, observation,
 * diagnosis, appointment, allergy or medication whose presence is tracked through infoStatus, with
 * an optional collection of nested sub-prompts. Attached service wrappers are kept sorted by id
 * and decide whether the prompt is hidden, hidden once complete, or has its result ignored. Those
 * rules feed both subComplete, which walks the nested prompts recursively, and getListViewItems,
 * which turns a visible prompt into a colored WinForms row. Equality, copying, CQM-measure
 * filtering and a set of lazily cached comparers let callers compare, duplicate, filter and sort
 * prompts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using normeto.opti.utilities;
using System.ComponentModel;
using System.Drawing;

namespace normeto.libs {
    public class HL7Prompt {
		
		/// <summary>
		/// Identifies which data item a prompt checks. Members count up from None = 0 in
		/// declaration order, and CompareTypes sorts on these integer values, so inserting a member
		/// in the middle changes the sort order of every later member.
		/// </summary>
		public enum Field {
			
			None = 0,
			
			FirstName,
			
			LastName,
			
			DateOfBirth,
			
			Address1,
			
			City,
			
			State,
			
			Zip,
			
			CountyParishCode,
			
			Sex,
			
			InsuranceMemberId,
			
			InsuranceRelationshiptoInsured,
			
			Diag,
			
			DiagType,
			
			[Description("Diagnosis - SNOMED Code")]
			DiagSnomedCode,
			
			Race,
			
			Ethnicity,
			
			ChiefComplaint,
			
			ApptToday,
			
			#region observations
			
			[Description("Facility Type")]
			ObsFacilityType,

            [Description("Age of Patient")]
            ObsAgeOfPatient,
			
			[Description("Chief Complaint")]
			ObsChiefComplaint,
			
			#endregion
			
			#region allergies
			
			[Description("Allergy - SNOMED Code")]
			AllergySnomedCode,
			
			#endregion
			
			#region medications
			
			[Description("Medication - RxNorm Code")]
			MedicationRxNormCode,
			
			[Description("Medication - Form Type")]
			MedicationFormType,
			
			#endregion
			
			#region z messages
			
			[Description("Retinal or Dilated Exam Type")]
			RetinalOrDilatedExamType,
			
			[Description("Retinal or Dilated Exam Type (AOA)")]
			RetinalOrDilatedExamTypeAoa,
			
			[Description("Dilated Macular Fundus Exam")]
			DilatedMacularFundusExam,
			
			[Description("Retinopathy Severity Level Type")]
			RetinopathySeverityLevelType,
			
			[Description("Retinopathy Severity Level Type Communicated")]
			RetinopathySeverityLevelTypeCommunicated,
			
			[Description("Macular Exam Findings Present")]
			MacularExamFindingsPresent,
			
			[Description("Macular Exam Findings Present Type")]
			MacularEdemaFindingsPresentType,

            [Description("Macular Exam Findings Present Type Communicated")]
            MacularEdemaFindingsPresentTypeCommunicated,

			[Description("Macular Exam Findings Absent Type")]
			MacularEdemaFindingsAbsentType,

            [Description("Macular Exam Findings Absent Type Communicated")]
			MacularEdemaFindingsAbsentTypeCommunicated,
			
			[Description("Communicated to Diabetes Care Provider: Exam Findings")]
			CommunicatedToDiabetesCareProviderExamFindings,
			
			[Description("Communicated to Diabetes Care Provider: Severity of Retinopathy")]
			CommunicatedToDiabetesCareProviderSeverityOfRetinopathy,

            [Description("Cup to Disk Ratio - High - Left Eye")]
            CupToDiskRatioHighLeftEye,

            [Description("Cup to Disk Ratio - High - Right Eye")]
            CupToDiskRatioHighRightEye,

            [Description("Optic Disc Exam for Structural Abnormalities - Left Eye")]
            OpticDiscExamForStructuralAbnormalitiesLeftEye,

            [Description("Optic Disc Exam for Structural Abnormalities - Right Eye")]
            OpticDiscExamForStructuralAbnormalitiesRightEye,

            [Description("Optic Disc Exam for Structural Abnormalities - Result - Left Eye")]
            OpticDiscExamForStructuralAbnormalitiesResultLeftEye,

            [Description("Optic Disc Exam for Structural Abnormalities - Result - Right Eye")]
            OpticDiscExamForStructuralAbnormalitiesResultRightEye,

            [Description("Smoking Status")]
            SmokingStatus,

            [Description("Discussed Cessation")]
            DiscussedCessation,

            [Description("Tobacco Use Screening")]
            TobaccoUseScreening,

            [Description("Tobacco Use Cessation Counseling")]
            TobaccoUseCessationCounseling,

            [Description("Tobacco User")]
            TobaccoUser,

            [Description("Tobacco Non-User")]
            TobaccoNonUser,

            [Description("Systolic Blood Pressure")]
            SystolicBloodPressure,

            [Description("Diastolic Blood Pressure")]
            DiastolicBloodPressure,

            [Description("Referral Type with Consultation Report Type")]
            ReferralTypeWithConsulationReportType
			
			#endregion
    	
    	}
		
		/// <summary>
		/// Top-level category of a prompt and the first key in CompareTypes: Demographic (1) sorts
		/// before Insurance (2) whatever the field.
		/// </summary>
		public enum InfoType {
			[Description("None")]
			None = 0,
			[Description("Demographic")]
			Demographic,
			[Description("Insurance")]
			Insurance,
			[Description("Medical Record")]
			MedicalRecord,
            [Description("Appointments")]
            Appointments
		}
		
		/// <summary>
		/// Second key in CompareTypes, compared only when infoType ties.
		/// </summary>
		public enum SubInfoType {
			[Description("None")]
			None = 0,
			[Description("Field")]
			Field,
			[Description("Observation")]
			Observation,
			[Description("Diagnosis")]
			Diagnosis,
			[Description("Appointment")]
			Appointment,
            [Description("Allergy")]
            Allergy,
			[Description("Medication")]
			Medication,
		}
		
		/// <summary>
		/// Drives the status cell in getListViewItems: Missing is orange or red depending on
		/// optional, Set is green, and None keeps the default colors.
		/// </summary>
		public enum InfoStatus {
			[Description("None")]
			None = 0,
			[Description("Set")]
			Set,
			[Description("Missing")]
			Missing
		}

        /// <summary>
        /// Tags prompts with the quality measures they serve. None also acts as a filter value in
        /// matchesCqmMeasureCriteria that selects prompts with no measures.
        /// </summary>
        public enum CqmMeasure {

            None = 0,

            [Description("Diabetes Eye Exam - 131")]
            DiabetesEyeExam_131,

            [Description("Diabetic Retinopathy Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy - 167")]
            DiabeticRetinopathy_DocumentationOf_167,

            [Description("Diabetic Retinopathy Communication with the Physician Managing Ongoing Diabetes Care - 142")]
            DiabeticRetinopathy_Communication_142,

            [Description("Primary Open-Angle Glaucoma (POAG) Optic Nerve Evaluation - 143")]
            PrimaryOpenAngleGlaucoma_OpticNerveEval_143,

            [Description("Preventative Care and Screening Tobacco Use Screening and Cessation Intervention - 138")]
            TobaccoUse_ScreeningAndCessationIntervention_138,

            [Description("Controlling High Blood Pressure - 165")]
            ControllingHighBloodPressure_165,

            [Description("Closing the Referral Loop Receipt of Specialist Report - 50")]
            ClosingTheReferralLoop_50

        }

		/// <summary>
		/// Last key in CompareTypes; All is 0 and Today is 1, so All sorts first on a tie.
		/// </summary>
		public enum TimePeriod {
			All,
			Today
		}
		
		/// <summary>
		/// Only CompareId reads this; it is not part of Equals and copy leaves it null.
		/// </summary>
		public long? id;
		
		public bool isSub;
		
		public bool setAutomatically;
		
		public InfoType infoType;
		
		public SubInfoType subInfoType;
		
		public Utilities.mwtype infoLocation;

        public InfoStatus infoStatus;
		
		public Field field;
		
		public TimePeriod timePeriod;
		
		public int? index;
		
		public string name;
        
        public string description;

		/// <summary>
		/// Overwritten by getListViewItems with the running row number of the prompt's visible row.
		/// </summary>
		public int count;

        public bool optional;

        /// <summary>
        /// Kept sorted by wrapper id through addHl7Service; the hide and ignore queries pass the
        /// whole list to static helpers on the wrapper class.
        /// </summary>
        public List<HL7PromptServiceWrapper> serviceWrapList;

        public object defaultValue;
        
        public bool defaultValueReady;
        
        /// <summary>
        /// The collection holding this prompt; copy hands the same reference to the duplicate.
        /// </summary>
        public HL7PromptCollection parentPromptColl;
        
        /// <summary>
        /// Nested prompts; subComplete locks on this collection's lockObj while walking its list.
        /// </summary>
        public HL7PromptCollection subPromptColl;
        
        public Logic logic;

        public DateTime? date;
        
        public object value;

        /// <summary>
        /// Tri-state: subComplete treats only an explicit false as incomplete, so null counts as
        /// not failing.
        /// </summary>
        public bool? complete;

        /// <summary>
        /// Compared element-wise in Equals and shared by reference in copy.
        /// </summary>
        public List<CqmMeasure> relatedCqmMeasures;
        
        /// <summary>
        /// Enum fields and the location are set to their None values; timePeriod keeps its default
        /// All, and the lists, id and date stay null.
        /// </summary>
        public HL7Prompt() {

			infoType = InfoType.None;
			subInfoType = SubInfoType.None;
			infoLocation = Utilities.mwtype.NONE;
			infoStatus = InfoStatus.None;
			field = Field.None;
			count = 0;

            defaultValueReady = false;
		}

        #region equals
        // override object.Equals
        public override bool Equals(object obj) {

            // Returns false for null and for any non-HL7Prompt, then delegates to the typed
            // overload.
            if (obj == null)
                return false;

            if (!(obj is HL7Prompt)) {
                return false;
            }

            return Equals((HL7Prompt)obj);
        }

        public bool Equals(HL7Prompt other) {

            // Since this is never null, the static comparison returns false only when other is
            // null or a compared field differs.
            return HL7Prompt.Equals(this, other);

        }

        /// <summary>
        /// Two nulls are equal and exactly one null is unequal. Otherwise infoType, subInfoType,
        /// infoLocation, infoStatus, field, name, description, date and relatedCqmMeasures must all
        /// match. id, value, complete, timePeriod, index, optional, count and the services are not
        /// compared.
        /// </summary>
        public static bool Equals(HL7Prompt promptA, HL7Prompt promptB) {

            if (promptA == null && promptB == null)
                return true;

            if ((promptA != null && promptB == null) || (promptA == null && promptB != null))
                return false;

			if (!promptA.infoType.Equals(promptB.infoType))
				return false;

			if (!promptA.subInfoType.Equals(promptB.subInfoType))
				return false;

			if (!promptA.infoLocation.Equals(promptB.infoLocation))
				return false;

			if (!promptA.infoStatus.Equals(promptB.infoStatus))
				return false;

			if (!promptA.field.Equals(promptB.field))
				return false;

			// string.Equals with two arguments is ordinal and case-sensitive, and treats two nulls
			// as equal.
			if (!string.Equals(promptA.name, promptB.name))
				return false;
            
            if (!string.Equals(promptA.description, promptB.description))
                return false;

            // DateTime? cannot convert to HL7Prompt, so this resolves to object.Equals(object,
            // object). Two null dates box to null and compare equal.
            if (!Equals(promptA.date, promptB.date))
                return false;

            if (!ValneVo.ListEquals(promptA.relatedCqmMeasures, promptB.relatedCqmMeasures))
                return false;

            return true;
        }

        public override int GetHashCode() {

            return base.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Field-by-field duplicate. serviceWrapList, defaultValue, relatedCqmMeasures and
        /// parentPromptColl are shared by reference with the source. id, logic, date, value and
        /// complete are not copied and stay at their defaults.
        /// </summary>
        public HL7Prompt copy() {

            HL7Prompt copy = new HL7Prompt();

			copy.isSub = this.isSub;
			
			copy.setAutomatically = this.setAutomatically;
			
			copy.infoType = infoType;
			
			copy.subInfoType = subInfoType;
			
			copy.infoLocation = infoLocation;
			
			copy.infoStatus = infoStatus;
			
			copy.field = field;
			
			copy.timePeriod = timePeriod;
			
			copy.index = index;
			
			copy.name = name;

            copy.description = description;

            copy.count = count;

            copy.optional = optional;

            copy.serviceWrapList = serviceWrapList;
			
			copy.defaultValue = defaultValue;
            
            copy.defaultValueReady = defaultValueReady;
			
			copy.parentPromptColl = this.parentPromptColl;
			
            // The sub-collection is rebuilt through its own copy method, which is handed the new
            // prompt so the rebuilt collection can be tied to the duplicate rather than the
            // source.
            copy.subPromptColl = (subPromptColl != null) ? subPromptColl.copy(copy) : null;

            copy.relatedCqmMeasures = relatedCqmMeasures;

			return copy;
		}

        /// <summary>
        /// All three queries delegate to static helpers over the wrapper list, so the result
        /// depends on every attached service, not on one alone.
        /// </summary>
        public bool shouldHide() {

            return HL7PromptServiceWrapper.hideForList(serviceWrapList);
        }

        public bool shouldHideIfComplete() {

            return HL7PromptServiceWrapper.hideIfCompleteForList(serviceWrapList);
        }

        public bool shouldIgnoreResult() {

            return HL7PromptServiceWrapper.ignoreResultForList(serviceWrapList);
        }

        /// <summary>
        /// Every shorter overload funnels into the five-argument version with false for the flags
        /// it omits. hide can be set only through that version.
        /// </summary>
        public void addHl7Service(HL7Service hl7Service) {

            addHl7Service(hl7Service, false);
        }

        /// <summary>
        /// The single flag means notRequiredForSyncing here, not hideIfComplete.
        /// </summary>
        public void addHl7Service(HL7Service hl7Service, bool notRequiredForSyncing) {

            addHl7Service(hl7Service, false, false, false, notRequiredForSyncing);
        }

        public void addHl7Service(HL7Service hl7Service, bool hideIfComplete, bool notRequiredForSyncing) {

            addHl7Service(hl7Service, false, hideIfComplete, false, notRequiredForSyncing);
        }

        public void addHl7Service(HL7Service hl7Service, bool hideIfComplete, bool ignoreResult, bool notRequiredForSyncing) {

            addHl7Service(hl7Service, false, hideIfComplete, ignoreResult, notRequiredForSyncing);
        }

        public void addHl7Service(HL7Service hl7Service, bool hide, bool hideIfComplete, bool ignoreResult, bool notRequiredForSyncing) {

            // A null service is silently ignored and leaves the list unchanged.
            if (hl7Service == null)
                return;

            HL7PromptServiceWrapper wrap = new HL7PromptServiceWrapper(hl7Service, hide, hideIfComplete, ignoreResult, notRequiredForSyncing);

            // Inserts in wrapper-id order using the wrapper comparer, so the list stays sorted as
            // services are added.
            ValneVo.InsertIntoSortedList(ref serviceWrapList, wrap, null, HL7PromptServiceWrapper.CompareId());
        }

        /// <summary>
        /// Recursive completeness check over nested prompts. It returns true when there is no
        /// sub-collection or the collection is not ready. A sub prompt fails the check when it is
        /// explicitly incomplete or its own subtree is, unless its services say to ignore the
        /// result. For example, a child with complete = false but an ignore-result service still
        /// lets the parent pass.
        /// </summary>
        public bool subComplete()
        {
            if (subPromptColl == null)
                return true;

            // The lock is held across the recursive calls, so each nested collection's lock is
            // taken while its ancestors' locks are still held.
            lock (subPromptColl.lockObj)
            {
                if (!(subPromptColl.isReady()))
                    return true;

                foreach (HL7Prompt subPrompt in subPromptColl.list)
                {
                    if (((subPrompt.complete != null && !(subPrompt.complete.Value)) || !(subPrompt.subComplete())) && !(subPrompt.shouldIgnoreResult()))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Decides whether this prompt belongs to a measure filter. For example, an empty filter
        /// returns true. A filter of [None] matches a prompt with no measures. Related
        /// [DiabetesEyeExam_131] with filter [ControllingHighBloodPressure_165] returns false, and
        /// a prompt with no measures under filter [DiabetesEyeExam_131] reaches the final false.
        /// </summary>
        public bool matchesCqmMeasureCriteria(List<CqmMeasure> cqmMeasureList) {

            if (!cqmMeasureList.NotNullOrEmpty())
                return true;

            // A None entry in the filter selects prompts that have no related measures or that
            // list None explicitly.
            if ((!relatedCqmMeasures.NotNullOrEmpty() || relatedCqmMeasures.Contains(CqmMeasure.None)) && cqmMeasureList.Contains(CqmMeasure.None))
                return true;

            if (relatedCqmMeasures.NotNullOrEmpty()) {

                bool foundOneThatMatches = false;

                // Any single overlap between this prompt's measures and the filter is enough to
                // match.
                foreach (CqmMeasure cqmMeasure in relatedCqmMeasures) {

                    if (cqmMeasureList.Contains(cqmMeasure)) {

                        foundOneThatMatches = true;
                        break;
                    }
                }

                return foundOneThatMatches;
            }

            return false;
        }
		
		/// <summary>
		/// Builds one ListViewItem for this prompt and appends it, unless services hide it outright
		/// or hide it once complete. It does not descend into subPromptColl.
		/// </summary>
		public void getListViewItems(ref List<ListViewItem> lviList, ref int count) {

            if (shouldHide() || (complete != null && complete.Value && shouldHideIfComplete()))
                return;

            // count is a counter shared by reference across calls. It is incremented before it is
            // stored, so the first visible prompt is row 1 and hidden prompts use no number.
            count++;
			this.count = count;

            // Column order is row number, name, description, status, location, date, services. A
            // null or empty name or description becomes an empty cell.
            string[] data = {
                                
                this.count.ToString(),
                ((!String.IsNullOrEmpty(name)) ? (name) : (string.Empty)), // name
                ((!String.IsNullOrEmpty(description)) ? (description) : (string.Empty)), // description
                MeldeVo.GetEnumDescription(infoStatus), // status
                MeldeVo.GetEnumDescription(infoLocation), // location
                (date != null) ? (date.Value.ToString("MM/dd/yyyy")) : (string.Empty), // date
                HL7PromptServiceWrapper.printListOf(serviceWrapList) // services
            };

            ListViewItem lvi = new ListViewItem(data);

            Color backgroundColor = default(Color);
            Color foregroundColor = default(Color);

            if (infoStatus.Equals(InfoStatus.Missing))
            {

                if (optional)
                {
                    backgroundColor = Color.DarkOrange;
                    foregroundColor = Color.White;
                }
                else
                {
                    backgroundColor = Color.DarkRed;
                    foregroundColor = Color.White;
                }
            }
            else if (infoStatus.Equals(InfoStatus.Set))
            {

                backgroundColor = Color.DarkGreen;
                foregroundColor = Color.White;
            }

            // Sub-item 3 is the status column, since sub-item 0 holds the item text (the row
            // number).
            lvi.SubItems[3].BackColor = backgroundColor;
            lvi.SubItems[3].ForeColor = foregroundColor;
            // Without this, WinForms paints every sub-item with the item's own colors and the
            // status coloring would not show.
            lvi.UseItemStyleForSubItems = false;

            // Tag points back to the prompt so a selected row can be mapped to its prompt.
            lvi.Tag = this;
				
			lviList.Add(lvi);
		}

        /// <summary>
        /// Maps selected fields to fixed negative identifiers. ChiefComplaint and every field not
        /// listed here return null, so callers must handle a missing id.
        /// </summary>
        public static int? getFidForField(Field field)  {

            if (field.Equals(HL7Prompt.Field.Race)) {
                return -29;
            }
            else if (field.Equals(HL7Prompt.Field.Ethnicity)) {
                return -30;
            }
            else if (field.Equals(HL7Prompt.Field.ChiefComplaint)) {
                return null;
            }
            else if (field.Equals(HL7Prompt.Field.RetinalOrDilatedExamType)) {
                return -55;
            }
            else if (field.Equals(HL7Prompt.Field.RetinalOrDilatedExamTypeAoa)) {
                return -140;
            }
            else if (field.Equals(HL7Prompt.Field.DilatedMacularFundusExam)) {
                return -34;
            }
            else if (field.Equals(HL7Prompt.Field.RetinopathySeverityLevelType)) {
                return -35;
            }
            else if (field.Equals(HL7Prompt.Field.RetinopathySeverityLevelTypeCommunicated)) {
                return -188;
            }
            else if (field.Equals(HL7Prompt.Field.MacularExamFindingsPresent)) {
                return -36;
            }
            else if (field.Equals(HL7Prompt.Field.MacularEdemaFindingsPresentType)) {
                return -171;
            }
            else if (field.Equals(HL7Prompt.Field.MacularEdemaFindingsPresentTypeCommunicated)) {
                return -189;
            }
            else if (field.Equals(HL7Prompt.Field.CommunicatedToDiabetesCareProviderExamFindings)) {
                return -38;
            }
            else if (field.Equals(HL7Prompt.Field.CommunicatedToDiabetesCareProviderSeverityOfRetinopathy)) {
                return -39;
            }
            else if (field.Equals(HL7Prompt.Field.CupToDiskRatioHighLeftEye)) {
                return -50;
            }
            else if (field.Equals(HL7Prompt.Field.CupToDiskRatioHighRightEye)) {
                return -43;
            }
            else if (field.Equals(HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesLeftEye)) {
                return -92;
            }
            else if (field.Equals(HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesRightEye)) {
                return -93;
            }
            else if (field.Equals(HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesResultLeftEye)) {
                return -169;
            }
            else if (field.Equals(HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesResultRightEye)) {
                return -170;
            }
            else if (field.Equals(HL7Prompt.Field.SmokingStatus)) {
                return -31;
            }
            else if (field.Equals(HL7Prompt.Field.DiscussedCessation)) {
                return -32;
            }
            else if (field.Equals(HL7Prompt.Field.TobaccoUseScreening)) {
                return -138;
            }
            else if (field.Equals(HL7Prompt.Field.TobaccoUseCessationCounseling)) {
                return -144;
            }
            else if (field.Equals(HL7Prompt.Field.TobaccoUser)) {
                return -147;
            }
            else if (field.Equals(HL7Prompt.Field.TobaccoNonUser)) {
                return -145;
            }
            else if (field.Equals(HL7Prompt.Field.SystolicBloodPressure)) {
                return -19;
            }
            else if (field.Equals(HL7Prompt.Field.DiastolicBloodPressure)) {
                return -20;
            }
            else if (field.Equals(HL7Prompt.Field.ReferralTypeWithConsulationReportType)) {
                return -143;
            }

            return null;
        }

        /// <summary>
        /// Holds the shared CompareId instance, created on first request by CompareId() and reused
        /// afterwards.
        /// </summary>
        [NonSerialized]
        private static IComparer<HL7Prompt> IdComparer = null;
        public class ComparerClasses {

            /// <summary>
            /// Prompts with a null id sort before any prompt with an id, and two null ids tie. For
            /// example, ids null, 5 and 3 sort as null, 3, 5.
            /// </summary>
            public class CompareId : IComparer<HL7Prompt> {

                public int Compare(HL7Prompt a, HL7Prompt b) {

                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7Prompt a, HL7Prompt b) {

                    if (!a.id.HasValue) {

                        if (!b.id.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else {

                        if (!b.id.HasValue)
                            return 1;
                        else
                            return a.id.Value.CompareTo(b.id.Value);
                    }
                }
            }

            /// <summary>
            /// Ordering of null and non-null dates is decided by the shared nullable-date comparer
            /// in DateTimeHelpers.
            /// </summary>
            public class CompareDate : IComparer<HL7Prompt> {

                public int Compare(HL7Prompt a, HL7Prompt b) {

                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7Prompt a, HL7Prompt b) {

                    return DateTimeHelpers.CompareDateNullable().Compare(a.date, b.date);
                }
            }

            /// <summary>
            /// Compares infoType, then subInfoType, then field, then timePeriod by their integer
            /// values, returning at the first difference. Enum declaration order therefore defines
            /// the sort order.
            /// </summary>
            public class CompareTypes : IComparer<HL7Prompt> {

                public int Compare(HL7Prompt a, HL7Prompt b) {

                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7Prompt a, HL7Prompt b) {

                    int result = NORMETOInt.CompareNormal().Compare((int)a.infoType, (int)b.infoType);

                    if (result != 0)
                        return result;

                    result = NORMETOInt.CompareNormal().Compare((int)a.subInfoType, (int)b.subInfoType);

                    if (result != 0)
                        return result;

                    result = NORMETOInt.CompareNormal().Compare((int)a.field, (int)b.field);

                    if (result != 0)
                        return result;

                    return NORMETOInt.CompareNormal().Compare((int)a.timePeriod, (int)b.timePeriod);
                }
            }

            /// <summary>
            /// Sorts by date, then breaks date ties with the CompareTypes keys.
            /// </summary>
            public class CompareDateAndTypes : IComparer<HL7Prompt> {

                public int Compare(HL7Prompt a, HL7Prompt b) {

                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7Prompt a, HL7Prompt b) {

                    int result = HL7Prompt.CompareDate().Compare(a, b);

                    if (result != 0)
                        return result;

                    return HL7Prompt.CompareTypes().Compare(a, b);
                }
            }
        }

        /// <summary>
        /// Cache for CompareDate(); like the other comparer fields, it starts null and is filled on
        /// first use.
        /// </summary>
        [NonSerialized]
        private static IComparer<HL7Prompt> DateComparer = null;
        /// <summary>
        /// Returns the cached id comparer, creating it on first call. The same instance serves all
        /// callers.
        /// </summary>
        public static IComparer<HL7Prompt> CompareId() {

            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();

            return IdComparer;
        }
        public static IComparer<HL7Prompt> CompareDate() {

            if (DateComparer == null)
                DateComparer = new ComparerClasses.CompareDate();

            return DateComparer;
        }

        [NonSerialized]
        private static IComparer<HL7Prompt> TypesComparer = null;
        /// <summary>
        /// Returns the cached CompareTypes instance, creating it on the first call.
        /// </summary>
        public static IComparer<HL7Prompt> CompareTypes() {

            if (TypesComparer == null)
                TypesComparer = new ComparerClasses.CompareTypes();

            return TypesComparer;
        }

        [NonSerialized]
        private static IComparer<HL7Prompt> DateAndTypesComparer = null;
        /// <summary>
        /// Returns the cached combined comparer, which calls the cached date and types comparers
        /// through their accessors.
        /// </summary>
        public static IComparer<HL7Prompt> CompareDateAndTypes() {

            if (DateAndTypesComparer == null)
                DateAndTypesComparer = new ComparerClasses.CompareDateAndTypes();

            return DateAndTypesComparer;
        }

	}
}
