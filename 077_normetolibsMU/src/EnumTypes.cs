/*
 * Enumerations for record kinds, measures, measure parts and incentive programs, plus two cached
 * views of IncentiveProgram. getIncentiveProgramList and getIncentiveProgramDt each test a flag
 * before and again inside their own lock, so the MeldeVo conversion runs once and every later
 * caller receives the same instance. Because callers share that List and DataTable, a change made
 * through one caller is seen by all.
 */
using normeto.libs;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace normeto.libs.MU
{
    public class EnumTypes
    {
        /// <summary>
        /// No member sets a value, so each equals its position, Encounter 0 through RadiologyOrder
        /// 14; DataWrapper.CompareDataType sorts on these numbers, so inserting or moving a member
        /// reorders sorted wrapper lists.
        /// </summary>
        public enum DataType
        {
            // Start Data Extraction
            Encounter,
            EPrescribe_Prescription,
            PatientPortalAndApiAccess,
            PatientPortal_PatientHealthInformation,
            PatientPortal_PatientSpecificEducationResource,
            PatientSpecificEducationResource,
            PatientOrAuthRep_VDT,
            PatientOrAuthRep_AccessedAPI,
            SecureMessage,
            PatientGeneratedHealthData,
            SummaryOfCareRecordCreatedAndTransmitted,
            SummaryOfCareReceived,
            // End Data Extraction

            // Start CPOE
            MedicationOrder,
            LaboratoryOrder,
            RadiologyOrder
            // End CPOE
        }

        public enum ListViewItemType
        {
            Location,
            Provider
        }

        /// <summary>
        /// Only the first thirteen members carry a DescriptionAttribute; the last three have none.
        /// </summary>
        public enum MeasureType
        {
            [DescriptionAttribute("e-Prescribing (1)")]
            ePrescribing,

            [DescriptionAttribute("Patient Electronic Access (2a)")]
            PatientElectronicAccess,

            [DescriptionAttribute("Patient Education (3)")]
            PatientEducation,

            [DescriptionAttribute("View, Download, and Transmit (4a)")]
            ViewDownloadAndTransmit,

            [DescriptionAttribute("Secure Messaging (5)")]
            SecureMessaging,

            [DescriptionAttribute("Patient Generated Health Data (6)")]
            PatientGeneratedHealthData,

            [DescriptionAttribute("Transitions of Care (7)")]
            TransitionsOfCare,

            [DescriptionAttribute("Receive and Incorporate (8)")]
            ReceiveAndIncorportate,

            [DescriptionAttribute("Medical/Clinical Reconciliation (9)")]
            MedicationClinicalReconciliation,

            [DescriptionAttribute("CPOE-Medication (10)")]
            CpoeMedication,

            [DescriptionAttribute("CPOE-Laboratory (11)")]
            CpoeLaboratory,

            [DescriptionAttribute("CPOE-Diagnostic Imaging (12)")]
            CpoeDiagnosticImaging,

            [DescriptionAttribute("Receive and Reconcile (15)")]
            ReceiveAndReconcile,

            PatientLoggedIntoOnlinePatientPortal,
            PatientViewedDownloadedOrTransmittedToThird,
            PatientAccessVisitRelatedHealthInformationThroughAPI
        }

        public enum MeasurePortion
        {
            [DescriptionAttribute("Numerator")]
            Numerator,
            [DescriptionAttribute("Denominator")]
            Denominator
        }

        /// <summary>
        /// [Description] here and [DescriptionAttribute] above name the same attribute, because C#
        /// lets the Attribute suffix be dropped.
        /// </summary>
        public enum IncentiveProgram
        {
            [System.ComponentModel.Description("Modified Stage 2")]
            Stage2_Modified,

            [System.ComponentModel.Description("ACI Transition")]
            ACI_Transition,

            [System.ComponentModel.Description("Stage 3")]
            Stage3,

            [System.ComponentModel.Description("ACI")]
            ACI,

            [System.ComponentModel.Description("EH/EP Attestation Program")]
            Eh_Ep_AttestationProgram,

            [System.ComponentModel.Description("EH Attestation Program")]
            Eh_AttestationProgram,

            [System.ComponentModel.Description("EP Accountable Care Community Exclusion")]
            Ep_AccountableCareCommunityExclusion,

            [System.ComponentModel.Description("EP Medicaid Office Practice Exclusion")]
            Ep_MedicaidOfficePracticeExclusion
        }

        /// <summary>
        /// Set to true only inside the lock, after incentiveProgramList has been assigned.
        /// </summary>
        private static bool incentiveProgramList_isInit = false;
        private static readonly object incentiveProgramList_lockObj = new object();
        private static List<IncentiveProgram> incentiveProgramList = null;

        public static List<IncentiveProgram> getIncentiveProgramList()
        {
            if (!incentiveProgramList_isInit)
            {
                lock (incentiveProgramList_lockObj)
                {
                    // Checked again after the lock is taken, because another thread may have
                    // finished building while this one waited; without the second check the list
                    // would be built and replaced again.
                    if (!incentiveProgramList_isInit)
                    {
                        incentiveProgramList = MeldeVo.GetValues<IncentiveProgram>();
                        incentiveProgramList_isInit = true;
                    }
                }
            }

            return incentiveProgramList;
        }

        private static bool incentiveProgramDt_isInit = false;
        private static readonly object incentiveProgramDt_lockObj = new object();
        private static DataTable incentiveProgramDt = null;

        public static DataTable getIncentiveProgramDt()
        {
            if (!incentiveProgramDt_isInit)
            {
                lock (incentiveProgramDt_lockObj)
                {
                    if (!incentiveProgramDt_isInit)
                    {
                        // Same pattern as the list with its own flag and lock, so the two caches
                        // fill independently.
                        incentiveProgramDt = MeldeVo.enumToDataTable(typeof(IncentiveProgram), false);
                        incentiveProgramDt_isInit = true;
                    }
                }
            }

            return incentiveProgramDt;
        }
    }
}
