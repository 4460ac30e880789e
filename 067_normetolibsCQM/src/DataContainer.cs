/*
 * Lazily loads and caches the code range collections for a fixed set of CQM value sets, each
 * looked up by its OID through ValueSet.getCqmValueSetCodeRangeColl. Every public property follows
 * the same pattern: a private field starts out null, the first read fills it from the loader, and
 * later reads return the cached object. Fields are per instance, so each DataContainer loads its
 * own collections. The underweight property is the only one that changes its collection after
 * loading, adding one extra SNOMED CT code.
 */
using normeto.libs.CQM;

namespace normeto.libs.CQM
{
    /// <summary>
    /// Callers need no setup; the first read of any property triggers its load, and there is no
    /// other way to fill or reset a field.
    /// </summary>
    public class DataContainer
    {
        /// <summary>
        /// Stays null until CurrentMedicationsDocumentedSnmdCodeRangeColl is first read; the getter
        /// is the only code that assigns it.
        /// </summary>
        CodeRangeCollection currentMedicationsDocumentedSnmdCodeRangeColl;
        public CodeRangeCollection CurrentMedicationsDocumentedSnmdCodeRangeColl
        {
            get {
                // The null test is the whole caching rule: if the loader ever returns null, the
                // field stays null and the next read calls the loader again.
                if (currentMedicationsDocumentedSnmdCodeRangeColl == null)
                {
                    // The OID string is the only link to the value set, so it must match exactly
                    // the identifier ValueSet uses to find it.
                    currentMedicationsDocumentedSnmdCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.1.462");
                }
                return currentMedicationsDocumentedSnmdCodeRangeColl;
            }
        }
        /// <summary>
        /// Cache for the tobacco use cessation counseling value set, filled on first read of the
        /// property below.
        /// </summary>
        CodeRangeCollection tobaccoUseCessationCounselingCodeRangeColl;
        public CodeRangeCollection TobaccoUseCessationCounselingCodeRangeColl
        {
            get
            {
                if (tobaccoUseCessationCounselingCodeRangeColl == null)
                {
                    // The call below is made only while the field is null, so in the usual case it
                    // runs once per instance.
                    tobaccoUseCessationCounselingCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.509");
                }
                return tobaccoUseCessationCounselingCodeRangeColl;
            }
        }
        /// <summary>
        /// Null until the nutrition counseling property is first read.
        /// </summary>
        CodeRangeCollection counselingForNutritionCodeRangeColl;
        /*
#	Nutrition or Dietary
#	2.16.840.1.113883.3.464.1003.195.12.1003
        */
        public CodeRangeCollection CounselingForNutritionCodeRangeColl
        {
            get
            {
                if (counselingForNutritionCodeRangeColl == null)
                {
                    // The OID here matches the one in the block comment above; both must change
                    // together if the value set changes.
                    counselingForNutritionCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.195.12.1003");
                }
                return counselingForNutritionCodeRangeColl;
            }
        }

        /// <summary>
        /// Null until the physical activity counseling property is first read.
        /// </summary>
        CodeRangeCollection counselingForPhysicalActivityCodeRangeColl;
        /*
# Counseling for Physical Activity
#	2.16.840.1.113883.3.464.1003.118.12.1035
*/
        public CodeRangeCollection CounselingForPhysicalActivityCodeRangeColl
        {
            get
            {
                if (counselingForPhysicalActivityCodeRangeColl == null)
                {
                    // Loaded once, then returned from the field on every later read.
                    counselingForPhysicalActivityCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.118.12.1035");
                }
                return counselingForPhysicalActivityCodeRangeColl;
            }
        }

        /// <summary>
        /// Null until ReferralCodeRangeColl is first read.
        /// </summary>
        CodeRangeCollection referralCodeRangeColl;
        /*
#	Referral
#	2.16.840.1.113883.3.464.1003.101.12.1046
        */
        public CodeRangeCollection ReferralCodeRangeColl
        {
            get
            {
                if (referralCodeRangeColl == null)
                {
                    // The loaded collection is returned as is, with nothing added or removed.
                    referralCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.101.12.1046");
                }
                return referralCodeRangeColl;
            }
        }

        /// <summary>
        /// Holds the retinal or dilated eye exam value set once loaded.
        /// </summary>
        CodeRangeCollection retinalOrDilatedEyeExamCodeRangeColl;
        /*
         #	Retinal, Dilated Eye Exam
        #	2.16.840.1.113883.3.464.1003.115.12.1088
         */
        public CodeRangeCollection RetinalOrDilatedEyeExamCodeRangeColl
        {
            get
            {
                if (retinalOrDilatedEyeExamCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    retinalOrDilatedEyeExamCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.115.12.1088");
                }
                return retinalOrDilatedEyeExamCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the tobacco use screening value set.
        /// </summary>
        CodeRangeCollection tobaccoUseScreeningCodeRangeColl;
        /* 
         #	Tobacco Use Screening
        #	2.16.840.1.113883.3.526.3.1278
         */
        public CodeRangeCollection TobaccoUseScreeningCodeRangeColl
        {
            get
            {
                if (tobaccoUseScreeningCodeRangeColl == null)
                {
                    // The loader runs only while the field is still null.
                    tobaccoUseScreeningCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1278");
                }
                return tobaccoUseScreeningCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the above normal follow-up value set, paired with the below normal follow-up
        /// property further down.
        /// </summary>
        CodeRangeCollection aboveNormalFollowUpCodeRangeColl;
        /*
         #	Above Normal Follow-Up
        #	2.16.840.1.113883.3.600.1.1525
*/
        public CodeRangeCollection AboveNormalFollowUpCodeRangeColl
        {
            get
            {
                if (aboveNormalFollowUpCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    aboveNormalFollowUpCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.1.1525");
                }
                return aboveNormalFollowUpCodeRangeColl;
            }
        }

        /// <summary>
        /// No block comment names this value set; the OID appears only in the loader call in the
        /// getter.
        /// </summary>
        CodeRangeCollection referralsWhereWeightAssessmentMayOccurCodeRangeColl;
        public CodeRangeCollection ReferralsWhereWeightAssessmentMayOccurCodeRangeColl
        {
            get
            {
                if (referralsWhereWeightAssessmentMayOccurCodeRangeColl == null)
                {
                    // Loaded once and then served from the field.
                    referralsWhereWeightAssessmentMayOccurCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.1.1527");
                }
                return referralsWhereWeightAssessmentMayOccurCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the below normal follow-up value set, loaded separately from the above normal
        /// one.
        /// </summary>
        CodeRangeCollection belowNormalFollowUpCodeRangeColl;
        /*
        #	Below Normal Follow-Up
        #	2.16.840.1.113883.3.600.1.1528
         */
        public CodeRangeCollection BelowNormalFollowUpCodeRangeColl
        {
            get
            {
                if (belowNormalFollowUpCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    belowNormalFollowUpCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.1.1528");
                }
                return belowNormalFollowUpCodeRangeColl;
            }
        }

        /// <summary>
        /// Separate from OverweightOrObeseCodeRangeColl below; the two are filled by different
        /// loader calls with different OIDs.
        /// </summary>
        CodeRangeCollection overweightCodeRangeColl;
        public CodeRangeCollection OverweightCodeRangeColl
        {
            get
            {
                if (overweightCodeRangeColl == null)
                {
                    // Loaded on the first read only.
                    overweightCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.2387");
                }
                return overweightCodeRangeColl;
            }
        }
        /// <summary>
        /// Cache for the underweight value set plus one extra code added after loading.
        /// </summary>
        CodeRangeCollection underweightCodeRangeColl;
        /*
#	Underweight
#	2.16.840.1.113883.3.600.2388
         */
        public CodeRangeCollection UnderweightCodeRangeColl
        {
            get
            {
                if (underweightCodeRangeColl == null)
                {
                    // Loads the value set first; the next two lines extend whatever collection
                    // this call returned.
                    underweightCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.2388");
                    // The code system OID 2.16.840.1.113883.6.96 and the name "SNOMEDCT" mark this
                    // extra code as SNOMED CT; the two null arguments leave those Code fields
                    // unset.
                    CodeRange underweightCR = new CodeRange(new Code("248342006", "Underweight (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null));
                    // The Add sits inside the null branch, so the extra range is appended once per
                    // instance; moved outside, every read would add another copy of the same code.
                    underweightCodeRangeColl.codeRangeList.Add(underweightCR);
                }
                // Later reads return the already extended collection without loading it again.
                return underweightCodeRangeColl;
            }
        }
        /// <summary>
        /// Cache for the overweight or obese value set, whose OID has a different prefix from the
        /// other value sets here.
        /// </summary>
        CodeRangeCollection overweightOrObeseCodeRangeColl;
        public CodeRangeCollection OverweightOrObeseCodeRangeColl
        {
            get
            {
                if (overweightOrObeseCodeRangeColl == null)
                {
                    // Called only while the field is null.
                    overweightOrObeseCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113762.1.4.1047.502");
                }
                return overweightOrObeseCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the palliative care value set.
        /// </summary>
        CodeRangeCollection palliativeCareCodeRangeColl;
        /*
#	Palliative Care
#	2.16.840.1.113883.3.600.1.1579
*/
        public CodeRangeCollection PalliativeCareCodeRangeColl
        {
            get
            {
                if (palliativeCareCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    palliativeCareCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.600.1.1579");
                }
                return palliativeCareCodeRangeColl;
            }
        }

        /// <summary>
        /// Absent and present macular edema findings are kept in two separate caches, each with its
        /// own OID.
        /// </summary>
        CodeRangeCollection macularEdemaFindingsAbsentCodeRangeColl;
        /* 
        #	Macular Edema Findings Absent
#	2.16.840.1.113883.3.526.3.1284 
         */
        public CodeRangeCollection MacularEdemaFindingsAbsentCodeRangeColl
        {
            get
            {
                if (macularEdemaFindingsAbsentCodeRangeColl == null)
                {
                    // Loaded on first read, then cached.
                    macularEdemaFindingsAbsentCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1284");
                }
                return macularEdemaFindingsAbsentCodeRangeColl;
            }
        }

        /// <summary>
        /// Counterpart of MacularEdemaFindingsAbsentCodeRangeColl, loaded independently of it.
        /// </summary>
        CodeRangeCollection macularEdemaFindingsPresentCodeRangeColl;
        /* 
        #	Macular Edema Findings Present
#	2.16.840.1.113883.3.526.3.1320
         */
        public CodeRangeCollection MacularEdemaFindingsPresentCodeRangeColl
        {
            get
            {
                if (macularEdemaFindingsPresentCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    macularEdemaFindingsPresentCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1320");
                }
                return macularEdemaFindingsPresentCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the retinopathy severity value set.
        /// </summary>
        CodeRangeCollection levelOfSeverityOfRetinopathyFindingsCodeRangeColl;
        /*
#	Level of Severity of Retinopathy
#	2.16.840.1.113883.3.526.3.1283
         */
        public CodeRangeCollection LevelOfSeverityOfRetinopathyFindingsCodeRangeColl
        {
            get
            {
                if (levelOfSeverityOfRetinopathyFindingsCodeRangeColl == null)
                {
                    // Loaded once per instance, while the field is null.
                    levelOfSeverityOfRetinopathyFindingsCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1283");
                }
                return levelOfSeverityOfRetinopathyFindingsCodeRangeColl;
            }
        }

        /// <summary>
        /// Cache for the consultant report value set.
        /// </summary>
        CodeRangeCollection consultantReportCodeRangeColl;
        /*
#	Consultant Report
#	2.16.840.1.113883.3.464.1003.121.12.1006
*/
        public CodeRangeCollection ConsultantReportCodeRangeColl
        {
            get
            {
                if (consultantReportCodeRangeColl == null)
                {
                    // The OID matches the one in the comment above.
                    consultantReportCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.121.12.1006");
                }
                return consultantReportCodeRangeColl;
            }
        }
        /// <summary>
        /// Tobacco user and non-user are two separate collections; filling one does not fill the
        /// other.
        /// </summary>
        CodeRangeCollection tobaccoUserCodeRangeColl;
        /*
         #	Tobacco User
         #	2.16.840.1.113883.3.526.3.1170
         */
        public CodeRangeCollection TobaccoUserCodeRangeColl
        {
            get
            {
                if (tobaccoUserCodeRangeColl == null)
                {
                    // Loaded on the first read of TobaccoUserCodeRangeColl.
                    tobaccoUserCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1170");
                }
                return tobaccoUserCodeRangeColl;
            }
        }
        /// <summary>
        /// Cache for the tobacco non-user value set.
        /// </summary>
        CodeRangeCollection tobaccoNonUserCodeRangeColl;
        /*
         #	Tobacco Non-User
         #	2.16.840.1.113883.3.526.3.1189
         */
        public CodeRangeCollection TobaccoNonUserCodeRangeColl
        {
            get
            {
                if (tobaccoNonUserCodeRangeColl == null)
                {
                    // Loaded on the first read of TobaccoNonUserCodeRangeColl, following the same
                    // pattern as every other property here.
                    tobaccoNonUserCodeRangeColl = ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.1189");
                }
                return tobaccoNonUserCodeRangeColl;
            }
        }
    }
}
