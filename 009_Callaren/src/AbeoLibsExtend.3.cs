/*
 * Supplies the care-plan controls that the inherited initOriginalControl hook builds, with one
 * subclass per care-plan section. Each override reads the inherited dataObj and expects a
 * CarePlanData wrapper. It unwraps the wrapper's data field only when that field has the type the
 * section's control takes; any other payload, or no dataObj, gives null. The control is then built
 * from that object, the literal true and the inherited ctrlWrap. Goals, imaging, lab and procedure
 * all carry MedRecPlanProcedure, so the payload type cannot tell them apart; which subclass is
 * used decides which control displays it.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        /// <summary>
        /// Builds CarePlan_GoalsUserCtrl. A missing dataObj, or a CarePlanData whose data is not a
        /// MedRecPlanProcedure, still yields a control, built with a null goal.
        /// </summary>
        public class CarePlan_GoalsUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanProcedure goal = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanProcedure)
                        goal = (MedRecPlanProcedure)data.data;
                }

                return new CarePlan_GoalsUserCtrl(goal, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Builds CarePlan_HealthConcernUserCtrl from a MedRecPlanHealthConcern held in
        /// CarePlanData.data; any other payload leaves healthConcern null.
        /// </summary>
        public class CarePlan_HealthConcernUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanHealthConcern healthConcern = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanHealthConcern)
                        healthConcern = (MedRecPlanHealthConcern)data.data;
                }

                return new CarePlan_HealthConcernUserCtrl(healthConcern, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Unwraps data the same way as the goals class, because imaging items are also
        /// MedRecPlanProcedure objects; only the constructed control differs.
        /// </summary>
        public class CarePlan_ImagingUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanProcedure imaging = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanProcedure)
                        imaging = (MedRecPlanProcedure)data.data;
                }

                return new CarePlan_ImagingUserCtrl(imaging, true, ctrlWrap);
            }
        }


        
        /// <summary>
        /// Unwraps a MedRecClinicalInstruction for CarePlan_InstructionsUserCtrl. The reason class
        /// below also names its local ci, but holds a different type.
        /// </summary>
        public class CarePlan_InstructionsUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecClinicalInstruction ci = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecClinicalInstruction)
                        ci = (MedRecClinicalInstruction)data.data;
                }

                return new CarePlan_InstructionsUserCtrl(ci, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Lab entries are MedRecPlanProcedure objects too. The type check cannot tell a lab from a
        /// goal or a procedure, so the caller must choose this subclass for lab entries.
        /// </summary>
        public class CarePlan_LabUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanProcedure lab = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanProcedure)
                        lab = (MedRecPlanProcedure)data.data;
                }

                return new CarePlan_LabUserCtrl(lab, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Builds CarePlan_MedicationUserCtrl from a MedRecPlanMedication. med is null when the
        /// payload is missing or has another type.
        /// </summary>
        public class CarePlan_MedicationUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanMedication med = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanMedication)
                        med = (MedRecPlanMedication)data.data;
                }

                return new CarePlan_MedicationUserCtrl(med, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Procedure variant of the shared MedRecPlanProcedure unwrapping; the constructed control
        /// is CarePlan_ProcedureUserCtrl.
        /// </summary>
        public class CarePlan_ProcedureUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanProcedure procedure = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanProcedure)
                        procedure = (MedRecPlanProcedure)data.data;
                }

                return new CarePlan_ProcedureUserCtrl(procedure, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Unwraps a MedRecPlanReason for CarePlan_ReasonUserCtrl.
        /// </summary>
        public class CarePlan_ReasonUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanReason ci = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanReason)
                        ci = (MedRecPlanReason)data.data;
                }

                return new CarePlan_ReasonUserCtrl(ci, true, ctrlWrap);
            }
        }



        /// <summary>
        /// Unwraps a MedRecPlanReferral for CarePlan_ReferralUserCtrl.
        /// </summary>
        public class CarePlan_ReferralUserCtrl_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                MedRecPlanReferral referral = null;

                if (dataObj != null && dataObj is CarePlanData)
                {
                    CarePlanData data = dataObj as CarePlanData;

                    if (data.data != null && data.data is MedRecPlanReferral)
                        referral = (MedRecPlanReferral)data.data;
                }

                return new CarePlan_ReferralUserCtrl(referral, true, ctrlWrap);
            }
        }
    }
}
