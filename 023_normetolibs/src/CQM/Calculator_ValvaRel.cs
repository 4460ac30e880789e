/*
 * Specializes the generic CQM calculator for ValvaRel data. It exposes the base app and patient
 * data containers as their ValvaRel types and builds a PatientDataContainer_ValvaRel for a
 * reporting period. It also converts itself into the lighter Calculator_ValvaRel_Small. The two
 * clear methods add nothing beyond the base behavior.
 */
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class Calculator_ValvaRel : Calculator
    {
        /// <summary>
        /// Hides the base property with new, so code holding a plain Calculator reference still
        /// sees the untyped container. It returns null when the container is absent or of another
        /// type rather than throwing.
        /// </summary>
        new public normeto.libs.AppDataContainer_ValvaRel AppDataCont
        {
            get
            {
                if (base.appDataCont == null || !(base.appDataCont is AppDataContainer_ValvaRel)) return null;
                return (AppDataContainer_ValvaRel)base.appDataCont;
            }
        }

        new public PatientDataContainer_ValvaRel PatientDataCont
        {
            get
            {
                if (base.patientDataCont == null || !(base.patientDataCont is PatientDataContainer_ValvaRel)) return null;
                return (PatientDataContainer_ValvaRel)base.patientDataCont;
            }
            set
            {
                if (value != null && value == null) return;
                base.patientDataCont = value;
            }
        }

        public Calculator_ValvaRel(int acctid, CqmStandardCollection cqmStandardColl, EnumTypes_CQM.CqmStandard? singleStandard, out bool success)
            : base(acctid, cqmStandardColl, singleStandard, out success)
        {
        }

        override public void clearData_postCalculate()
        {
            base.clearData_postCalculate();
        }
        override public void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();
        }

        /// <summary>
        /// The base method fills the new small instance with this calculator's data, and the caller
        /// receives it typed as the ValvaRel variant.
        /// </summary>
        new public Calculator_ValvaRel_Small convertToSmall()
        {
            Calculator_ValvaRel_Small smallCalculator = new Calculator_ValvaRel_Small();
            base.convertToSmall(smallCalculator);
            return ((Calculator_ValvaRel_Small)smallCalculator);

        }

        /// <summary>
        /// The inherited entry point has no mass query output to offer, so it passes null to the
        /// overload below.
        /// </summary>
        protected override PatientDataContainer initPatientDataContainer(ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, out bool success)
        {
            return initPatientDataContainer(null, reportingPeriod, bwWrap, out success);
        }

        protected PatientDataContainer initPatientDataContainer(MassPatientDataQuery.Output massPatDataQuery_output, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, out bool success)
        {
            success = false;
            // The container receives this calculator, the account id, the period's start and end
            // dates and the typed AppDataCont. That property is null if the base app container is
            // not a ValvaRel one. The container constructor sets the final success value through
            // the out parameter.
            return new PatientDataContainer_ValvaRel(this, acctid, null, null, true, true, false, null, reportingPeriod.startDate, reportingPeriod.endDate, massPatDataQuery_output, null, AppDataCont, reportingPeriod, bwWrap, true, out success);
        }
    }

}
