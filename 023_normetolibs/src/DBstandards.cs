/*
 * Gives twelve MedComp reason field ids second names, so code that uses the record page's names
 * reads and writes the same negative field ids as code that uses MedComp's names.
 */
using System;

namespace normeto.libs
{
    /// <summary>
    /// The standard (negative) field ids of the quality-measure "reason" fields, under the names
    /// the record page uses for them. Each is the same id as the MedComp constant beside it.
    /// </summary>
    public static class DBstandards
    {
        /// <summary>
        /// Each value is a C# const, so it is copied into referencing code at compile time; a
        /// changed MedComp id reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const Int32 f_ReasonForNotPerformingMedicalReasonCode = MedComp.FID_REASON_TOBACCO_USE_SCREENING_NOT_DONE; // -146
        public const Int32 f_MedicalOrOtherReasonNotDoneExam = MedComp.FID_REASON_TOBACCO_USE_CESSATION_COUNSELING_NOT_DONE; // -191
        public const Int32 f_MedicalOrOtherReasonNotDone = MedComp.FID_REASON_MACULAR_EXAM_NOT_DONE; // -148
        public const Int32 f_MedicalOrOtherReasonNotDoneCde = MedComp.FID_REASON_NOT_COMMUNICATED_LEVEL_OF_SEVERITY_OF_RETINOPATHY; // -183
        public const Int32 f_MedicalOrOtherReasonNotDoneCdeAoaAnnual = MedComp.FID_REASON_NOT_COMMUNICATED_MACULAR_EDEMA_FINDINGS_PRESENT; // -182
        public const Int32 f_MedicalOrOtherReasonNotDoneCdeMedReconciliation = MedComp.FID_REASON_NOT_COMMUNICATED_MACULAR_EDEMA_FINDINGS_ABSENT; // -186
        public const Int32 f_MedicalOrOtherReasonNotDoneExamOnly = MedComp.FID_REASON_CUP_TO_DISC_RATIO_NOT_DONE; // -175
        public const Int32 f_MedicalOrOtherReasonNotDoneMedReconcOnly = MedComp.FID_REASON_OPTIC_DISC_EXAM_FOR_STRUCTURAL_ABNORMALITIES_NOT_DONE; // -176
        public const Int32 f_PatientReasonRefusedUrlGiven = MedComp.FID_REASON_BMI_NOT_DONE; // -177
        /// <summary>
        /// The ids do not follow declaration order (-177 above, then -213, -214, -218), so look one
        /// up by its name, not by position or range.
        /// </summary>
        public const Int32 f_MedicalReasonAndPatientDeclinedDilated = MedComp.FID_REASON_DIASTOLIC_BLOOD_PRESSURE_NOT_TAKEN; // -213
        public const Int32 f_MedicalReasonAndPatientDeclinedSmokingStatus = MedComp.FID_REASON_SYSTOLIC_BLOOD_PRESSURE_NOT_TAKEN; // -214
        public const Int32 f_MedicalReasonAndPatientDeclinedReconcAndGen = MedComp.FID_REASON_DEPRESSION_SCREENING_NOT_DONE; // -218
    }
}
