/*
 * Declares the enums that the CQM code uses for standards, versions, QRDA entries, measure types,
 * measure numbers, stratification, measure portions, logic kinds and data items, plus a few lookup
 * helpers. getCqmStandardAndVersionDataTable turns the CqmStandard enum into a DataTable through
 * MeldeVo.enumToDataTable and attaches a nested version table to the MeaningfulUse and MIPS rows.
 * Those version tables come from two static lists that are each built once on first use, under
 * their own lock, and then shared by every caller. getTitleForMeasure maps each
 * ClinicalQualityMeasureType member to its full measure title.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class EnumTypes_CQM
    {
        #region enum - measureMatchingType

        /// <summary>
        /// Has a single member, so every value of this type is Identical.
        /// </summary>
        public enum CodeEqualityOperator
        {
            Identical
        }

        #endregion enum - measureMatchingType

        #region enum - cqmStandard, cqmMeasureVersion

        /// <summary>
        /// Only MeaningfulUse and MIPS carry a Description, and they are also the only standards
        /// that getCqmStandardAndVersionDataTable gives a version table.
        /// </summary>
        public enum CqmStandard
        {
            /// <summary>
            /// The Description text is a display name that is kept apart from the member name, so
            /// the member can be renamed without changing what is shown.
            /// </summary>
            [System.ComponentModel.Description("Meaningful Use")]
            MeaningfulUse,
            [System.ComponentModel.Description("MIPS")]
            MIPS,
            MU3,
            AOAMORE,
            AOAMore_2016,
            _ECQM,
            QDM,
            Ep,
            eMeasure,
            ExpandedCQM,
            AoaRegistry,
            AHRQ_2011_12,
            _2015_CMS_eCQMs,
            _2016_CMS_eCQMs,
            Custom,
            QrdaCat1_2017
        }

        /// <summary>
        /// The members v2016 through v2022 carry their year as a Description, for example v2019
        /// gives "2019". V5_7 and v8_1 have no Description and appear in neither version list
        /// below.
        /// </summary>
        public enum CqmVersion
        {
            [System.ComponentModel.Description("2016")]
            v2016,
            [System.ComponentModel.Description("2017")]
            v2017,
            [System.ComponentModel.Description("2018")]
            v2018,
            [System.ComponentModel.Description("2019")]
            v2019,
            [System.ComponentModel.Description("2020")]
            v2020,
            [System.ComponentModel.Description("2021")]
            v2021,
            [System.ComponentModel.Description("2022")]
            v2022,
            V5_7,
            v8_1
        }

        /// <summary>
        /// Builds one row per CqmStandard member and adds a CqmVersionDT column that holds a nested
        /// DataTable of the versions allowed for that standard. MeaningfulUse gets v2016 and v2022,
        /// and MIPS gets v2017 through v2022. Every other standard skips the assignment, so its
        /// CqmVersionDT cell keeps the column default, DBNull.Value, and callers must check for
        /// that before they cast the cell.
        /// </summary>
        public static System.Data.DataTable getCqmStandardAndVersionDataTable()
        {
            // The loop below reads an EnumObj column from this table and casts it back to
            // CqmStandard, so the table must hold the enum value itself in that column.
            System.Data.DataTable standardDT = MeldeVo.enumToDataTable(typeof(EnumTypes_CQM.CqmStandard), false);
            // Adding the column after the rows already exist gives every existing row DBNull.Value
            // in it until a value is set.
            System.Data.DataColumn versionColumn = new System.Data.DataColumn("CqmVersionDT", typeof(System.Data.DataTable));
            standardDT.Columns.Add(versionColumn);

            foreach (System.Data.DataRow row in standardDT.Rows)
            {
                List<CqmVersion> versionList = null;
                // The cast only works because EnumObj holds a boxed CqmStandard; any other stored
                // type would throw InvalidCastException here.
                CqmStandard standard = (CqmStandard)row["EnumObj"];
                // Equals compares the boxed enum values, so this works the same as ==. Any
                // standard other than these two reaches continue and leaves its cell empty.
                if (standard.Equals(CqmStandard.MeaningfulUse))  versionList = get_cqmStandard_cqm_versionList();
                else if (standard.Equals(CqmStandard.MIPS))      versionList = get_cqmStandard_mips_versionList();
                else continue;

                // The table is made from the list in its stored order, so MIPS yields six version
                // rows, from 2017 up to 2022.
                System.Data.DataTable versionDT = MeldeVo.enumToDataTable<CqmVersion>(versionList, false);
                // Writing the nested table into the row ties each standard to its own version
                // table, and nothing else holds a reference to it.
                row["CqmVersionDT"] = versionDT;
            }

            return standardDT;
        }

        /// <summary>
        /// Returns the shared list for MeaningfulUse, which holds v2016 and then v2022. The first
        /// check skips the lock once the list is built. The second check runs inside the lock, so
        /// two threads that both passed the first check do not both add entries and leave
        /// duplicates. Every call returns the same list instance, so a caller that changes it
        /// changes it for all later callers.
        /// </summary>
        public static List<CqmVersion> get_cqmStandard_cqm_versionList()
        {
            if (false == cqmStandard_cqm_versionList_isInit)
            {
                lock (cqmStandard_cqm_versionList_lockObj)
                {
                    if (false == cqmStandard_cqm_versionList_isInit)
                    {
                        // The field starts null and is passed by ref, so ValneVo.Add receives the
                        // field itself and can set or grow it.
                        ValneVo.Add(ref cqmStandard_cqm_versionList, EnumTypes_CQM.CqmVersion.v2016);
                        ValneVo.Add(ref cqmStandard_cqm_versionList, EnumTypes_CQM.CqmVersion.v2022);

                        // The flag is set only after both entries have been added, so the outer
                        // check stops taking the lock only once this block has run.
                        cqmStandard_cqm_versionList_isInit = true;
                    }
                }
            }

            return cqmStandard_cqm_versionList;
        }
        private static bool cqmStandard_cqm_versionList_isInit = false;
        /// <summary>
        /// This lock is separate from the MIPS one, so building one list never waits on the other.
        /// </summary>
        private static readonly object cqmStandard_cqm_versionList_lockObj = new object();
        private static List<CqmVersion> cqmStandard_cqm_versionList = null;

        /// <summary>
        /// Built the same way as the MeaningfulUse list, but it holds six entries, v2017 through
        /// v2022, in year order.
        /// </summary>
        public static List<CqmVersion> get_cqmStandard_mips_versionList()
        {
            if (false == cqmStandard_mips_versionList_isInit)
            {
                lock (cqmStandard_mipsMore_versionList_lockObj)
                {
                    if (false == cqmStandard_mips_versionList_isInit)
                    {
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2017);
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2018);
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2019);
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2020);
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2021);
                        ValneVo.Add(ref cqmStandard_mips_versionList, EnumTypes_CQM.CqmVersion.v2022);

                        cqmStandard_mips_versionList_isInit = true;
                    }
                }
            }

            return cqmStandard_mips_versionList;
        }
        private static bool cqmStandard_mips_versionList_isInit = false;
        /// <summary>
        /// This is the lock for the MIPS list, even though its name differs from the flag and list
        /// fields beside it.
        /// </summary>
        private static readonly object cqmStandard_mipsMore_versionList_lockObj = new object();
        private static List<CqmVersion> cqmStandard_mips_versionList = null;

        #endregion enum - cqmStandard, cqmMeasureVersion

        #region enum - qrdaCat1

        /// <summary>
        /// None is declared first, so it is the value 0, and a field of this type that is never set
        /// reads as None.
        /// </summary>
        public enum QrdaCat1EntryType
        {
            None,
            EncounterPerformed,
            ProcedurePerformed,
            PhysicalExamPerformed,
            DiagnosisActive,
            DiagnosticStudyPerformed,
            RiskCategoryAssessment,
            AssessmentPerformed,
            InterventionPerformed,
            InterventionOrder,
            MedicationActive,
            MedicationOrder,
            LaboratoryTestPerformed,
            CommunicationFromProviderToProvider,
            PatientCharacteristicObservationAssertion,
            PatientCharacteristicPayer,
            Symptom,
            DeviceOrder,
            DeviceApplied,
            ImmunizationAdministered,
            AllergyIntolerance,
            LaboratoryTestOrder,
            DiagnosticStudyOrder,
            Diagnosis,
            EncounterActive,
            CommunicationFromProviderToPatient,
            ProcedureDevice,
            ProcedureIntervention,
            Characteristic,
            PatientCharacteristicTelecom
        }

        /// <summary>
        /// Says whether a QRDA entry part is the entry's code or its value.
        /// </summary>
        public enum QrdaCat1SubEntryType
        {
            Code,
            Value
        }

        #endregion enum - qrdaCat1

        #region enum - measureType

        /// <summary>
        /// Only eCqm and Cqm carry a Description. The other members have only their names.
        /// </summary>
        public enum MeasureType
        {
            [System.ComponentModel.Description("eCQM")]
            eCqm,
            [System.ComponentModel.Description("CQM")]
            Cqm,
            CMS,
            PQRS,
            Process,
            Outcome,
            SingleCMS,
            SingleStandard,
            Proportion,
            ContinuousVariable
        }

        #endregion enum - measureType

        #region enum - clinicalQualityMeasure

        /// <summary>
        /// Each Description holds the bare measure number as text, for example Cqm122 gives "122".
        /// getTitleForMeasure below supplies the matching title.
        /// </summary>
        public enum ClinicalQualityMeasureType
        {
            [System.ComponentModel.Description("2")]
            Cqm2,
            [System.ComponentModel.Description("22")]
            Cqm22,
            [System.ComponentModel.Description("50")]
            Cqm50,
            [System.ComponentModel.Description("68")]
            Cqm68,
            [System.ComponentModel.Description("69")]
            Cqm69,
            [System.ComponentModel.Description("122")]
            Cqm122,
            [System.ComponentModel.Description("131")]
            Cqm131,
            [System.ComponentModel.Description("138")]
            Cqm138,
            [System.ComponentModel.Description("139")]
            Cqm139,
            [System.ComponentModel.Description("142")]
            Cqm142,
            [System.ComponentModel.Description("143")]
            Cqm143,
            [System.ComponentModel.Description("147")]
            Cqm147,
            [System.ComponentModel.Description("155")]
            Cqm155,
            [System.ComponentModel.Description("156")]
            Cqm156,
            [System.ComponentModel.Description("165")]
            Cqm165,
            [System.ComponentModel.Description("167")]
            Cqm167
        }

        /// <summary>
        /// Has one case for each of the sixteen members. The default branch returns string.Empty
        /// only for a value outside the declared members, such as (ClinicalQualityMeasureType)99,
        /// or for a member that is added later without a case. Example: Cqm165 returns "Controlling
        /// High Blood Pressure".
        /// </summary>
        public static string getTitleForMeasure(ClinicalQualityMeasureType measure)
        {
            switch (measure)
            {
                case ClinicalQualityMeasureType.Cqm2:
                    return "Preventive Care and Screening: Screening for Depression and Follow-Up Plan";
                case ClinicalQualityMeasureType.Cqm22:
                    return "Preventive Care and Screening: Screening for High Blood Pressure and Follow-Up Documented";
                case ClinicalQualityMeasureType.Cqm50:
                    return "Closing the Referral Loop: Receipt of Specialist Report";
                case ClinicalQualityMeasureType.Cqm68:
                    return "Documentation of Current Medications in the Medical Record";
                case ClinicalQualityMeasureType.Cqm69:
                    return "Preventive Care and Screening: Body Mass Index (BMI) Screening and Follow-Up Plan";
                case ClinicalQualityMeasureType.Cqm122:
                    return "Diabetes: Hemoglobin A1c Poor Control";
                case ClinicalQualityMeasureType.Cqm131:
                    return "Diabetes: Eye Exam";
                case ClinicalQualityMeasureType.Cqm138:
                    return "Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                case ClinicalQualityMeasureType.Cqm139:
                    return "Falls: Screening for Future Fall Risk";
                case ClinicalQualityMeasureType.Cqm142:
                    return "Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                case ClinicalQualityMeasureType.Cqm143:
                    return "Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                case ClinicalQualityMeasureType.Cqm147:
                    return "Preventive Care and Screening: Influenza Immunization";
                case ClinicalQualityMeasureType.Cqm155:
                    return "Weight Assessment and Counseling for Nutrition and Physical Activity for Children and Adolescents";
                case ClinicalQualityMeasureType.Cqm156:
                    return "Use of High-Risk Medications in Older Adults";
                case ClinicalQualityMeasureType.Cqm165:
                    return "Controlling High Blood Pressure";
                case ClinicalQualityMeasureType.Cqm167:
                    return "Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy";
                default:
                    return string.Empty;
            }
        }

        #endregion enum - clinicalQualityMeasure

        #region enum - stratification

        /// <summary>
        /// Says whether a split follows the population criteria or a stratification.
        /// </summary>
        public enum SplitType
        {
            PopulationCriteria,
            Stratification,
        }

        /// <summary>
        /// Chooses whether the first or the last occurrence counts.
        /// </summary>
        public enum StatOccurrenceType
        {
            First,
            Last,
        }

        /// <summary>
        /// The kinds of breakdown that statistics can be grouped by, from stratum and encounter to
        /// demographic, payer, zip code and Medicaid fields.
        /// </summary>
        public enum StatsType
        {
            Stratification,
            Encounter,
            Gender,
            Ethnicity,
            Race,
            Payer,
            ZipCode,
            MedicaidStatus
        }

        #endregion enum - stratification

        #region dataType

        /// <summary>
        /// Each population part carries a readable Description, for example DenominatorException
        /// gives "Denominator Exception". The enum also includes Stratification,
        /// PatientCharacteristicPayer and EyeCareEncounters next to the usual population parts.
        /// </summary>
        public enum MeasurePortion
        {
            [System.ComponentModel.Description("Initial Population")]
            InitialPopulation,
            [System.ComponentModel.Description("Numerator")]
            Numerator,
            [System.ComponentModel.Description("Numerator Exclusion")]
            NumeratorExclusion,
            [System.ComponentModel.Description("Denominator")]
            Denominator,
            [System.ComponentModel.Description("Denominator Exception")]
            DenominatorException,
            [System.ComponentModel.Description("Denominator Exclusion")]
            DenominatorExclusion,
            [System.ComponentModel.Description("Stratification")]
            Stratification,
            [System.ComponentModel.Description("Patient Characteristic Payer")]
            PatientCharacteristicPayer,
            [System.ComponentModel.Description("Eye Care Encounters")]
            EyeCareEncounters
        }

        #endregion dataType

        #region enum - logicType

        /// <summary>
        /// Tells apart a single data condition, a time period, and a list of logic entries.
        /// </summary>
        public enum LogicType
        {
            DataCondition,
            TimePeriod,
            LogicList,
        }
        #endregion enum - logicType

        #region enum - DataType

        /// <summary>
        /// Member values follow declaration order with no explicit numbers, so inserting a member
        /// in the middle shifts the numeric value of every member after it. Any stored numeric
        /// value would then point to a different member.
        /// </summary>
        public enum DataType
        {
            FirstName,
            LastName,
            Gender,
            BirthDateTime,
            StreetAddress,
            City,
            State,
            ZipCode,
            Country,
            HomePhone,
            WorkPhone,
            Race,
            Ethnicity,
            Language,
            BirthdayAtAge,
            Procedure,
            DiagnosticStudyPerformed,
            Encounter,
            PhysicalExamPerformed,
            InterventionPerformed,
            InterventionOrder,
            CommunicationFromProviderToProvider,
            Reason,
            Diagnosis,
            Symptom,
            LabTest,
            LabResult,
            DiastolicBloodPressure,
            SystolicBloodPressure,
            MedicationOrder,
            MedicationActive,
            PatientCharacteristic,
            PatientCharacteristicPayer,
            LevelOfSeverityOfRetinopathyFindingsType,
            LevelOfSeverityOfRetinopathyFindingsCommunicated,
            ReasonLevelOfSeverityOfRetinopathyFindingsNotCommunicated,
            MaculaExamPerformed,
            PhysicalFindingsOfMaculaPresentType,
            PhysicalFindingsOfMaculaAbsentType,
            PhysicalFindingsOfMaculaCommunicated,
            ReasonMacularEdemaFindingsPresentNotCommunicated,
            ReasonMacularEdemaFindingsAbsentNotCommunicated,
            TobaccoUse,
            RiskCategoryAssessment,
            AssessmentPerformed,
            TobaccoUseScreening,
            ReasonTobaccoUseScreeningNotDone,
            TobaccoUseCessationCounseling,
            ReasonTobaccoUseCessationCounselingNotDone,
            CounselingForNutrition,
            CounselingForPhysicalActivity,
            ReasonProcedureNotDone,
            ReasonCupToDiscRatioNotDone,
            ReasonOpticDiscExamForStructuralAbnormalitiesNotDone,
            DocumentationOfCurrentMedications,
            ReasonDocumentationOfCurrentMedicationsNotDone,
            Referral,
            ConsultationReport,
            TobaccoNonUser,
            /// <summary>
            /// Several members share one line here. Each still gets its own value in order, so
            /// CupToDiskRatioRightEye is one more than CupToDiskRatioLeftEye.
            /// </summary>
            CupToDiskRatioLeftEye, CupToDiskRatioRightEye,
            OpticDiscExamForStructuralAbnormalitiesLeftEye, OpticDiscExamForStructuralAbnormalitiesResultLeftEye,
            OpticDiscExamForStructuralAbnormalitiesRightEye, OpticDiscExamForStructuralAbnormalitiesResultRightEye,
            RetinalOrDilatedEyeExam,
            ReasonMacularExamNotDone,

            RetinalOrDilatedEyeExamNegativeFinding,
            Height,
            Weight,
            Bmi,
            BmiPercentile,
            ReasonBmiNotDone,
            HbA1cLabTestResult,
            DeviceOrder,
            DeviceApplied,
            Immunization,
            Allergy,
            ReasonDiastolicBloodPressureNotTaken,
            ReasonSystolicBloodPressureNotTaken,
            DiagnosticStudyOrdered,
            FallsScreening,
            AdolescentDepressionScreeningAssessment,
            AdultDepressionScreeningAssessment,
            DepressionScreeningResult,
            ReasonDepressionScreeningNotDone,
            ReasonNotOrdered,
            DischargeDisposition,
            Screening,
            DispositionAct,
            Patient,
            Result,
            ResultPositive,
            ResultNegative,
            EncounterEmergency,
            EncounterInpatient,
            DiagnosisActive,
            DiagnosisResolved,
            DiagnosisActiveQDM,
            DiagnosisResolvedQDM,
            LaboratoryTestResult,
            MedicationDiscrepancyObservation,
            EncounterDiagnosis,
            /// <summary>
            /// The Result_ members follow, with underscores joining each part of the name.
            /// </summary>
            Result_Code,
            Result_DisplayCode,
            Result_ResultQuantity,
            Result_Value_Quantity_Value,
            Result_ResultText,
            Result_ResultText_Text,
            Result_Value_Quantity_Value_ValueString_Value,
            Result_Value_Quantity_Value_ValueString_Value_Value,
            Relevant_period_Start,
            Source,
            Source_Id,
            Source_Data,
            StartNormalOrAbnormal
        }
        #endregion enum - DataType

        /// <summary>
        /// The part of a measure's criteria that a CqmComponent stands for: the parent criteria as
        /// a whole, or all its population parts combined.
        /// </summary>
        public enum PortionType
        {
            /// <summary>
            /// ALL_PARENT is the value 0, so it is the default for an unset PortionType.
            /// </summary>
            ALL_PARENT,
            ALL_COMBINED
        }
    }
}
