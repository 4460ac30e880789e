/*
 * Lighter form of the ValvaRel calculator, created by Calculator_ValvaRel.convertToSmall. It
 * re-exposes the base app and patient data containers as their ValvaRel types and converts itself
 * further into Calculator_ValvaRel_Smallest. Unlike the full calculator, it also lets the app
 * container be assigned through the typed property.
 */
using System;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class Calculator_ValvaRel_Small : Calculator_Small
    {
        #region appDataCont / patientDataCont
        new public normeto.libs.AppDataContainer_ValvaRel AppDataCont
        {
            get
            {
                // A stored container of another type is still held by the base, but reads through
                // this property report null for it.
                if (base.appDataCont == null || !(base.appDataCont is normeto.libs.AppDataContainer_ValvaRel)) return null;
                return (normeto.libs.AppDataContainer_ValvaRel)base.appDataCont;
            }
            set
            {
                if (value != null && value == null) return;
                base.appDataCont = value;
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
        #endregion

        #region Clear Variables

        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();
        }
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();
        }
        #endregion

        #region Convert To Smaller Classes

        /// <summary>
        /// The base fills the new instance, and this method only hands it back typed as the
        /// ValvaRel variant.
        /// </summary>
        new public Calculator_ValvaRel_Smallest convertToSmallest()
        {
            Calculator_ValvaRel_Smallest smallestCalculator = new Calculator_ValvaRel_Smallest();
            base.convertToSmallest(smallestCalculator);
            return ((Calculator_ValvaRel_Smallest)smallestCalculator);
        }

        #endregion
    }
}
