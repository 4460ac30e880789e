/*
 * Converts full measure specs into a list of reduced specs, and that list into an array of
 * further-reduced specs, with each item converting itself. The Small collection also passes two
 * clear-data calls on to every spec it holds. The list starts null, so set must run before the
 * other calls have anything to act on.
 */
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpecCollection_Small
    {
        public List<ClinicalQualityMeasureSpec_Small> list = null;

        public ClinicalQualityMeasureSpecCollection_Small()
        { }

        public void set(List<ClinicalQualityMeasureSpec> list, EnumTypes_CQM.CqmVersion version)
        {
            // If the check fails, the previous list is left as it was.
            if (ValneVo.NotNullOrEmpty(list))
            {
                // A fresh list replaces any earlier one, so a second call does not append to the
                // first.
                this.list = new List<ClinicalQualityMeasureSpec_Small>();
                foreach (ClinicalQualityMeasureSpec cqm in list)
                    this.list.Add(cqm.convertToSmall());
            }
        }


        /// <summary>
        /// Each held spec clears its own data, in list order.
        /// </summary>
        public virtual void clearData_postCalculate()
        {
            if (ValneVo.NotNullOrEmpty(list))
            {
                foreach (ClinicalQualityMeasureSpec_Small cqm in list)
                    cqm.clearData_postCalculate();
            }
        }
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            if (ValneVo.NotNullOrEmpty(list))
            {
                foreach (ClinicalQualityMeasureSpec_Small cqm in list)
                    cqm.clearData_postCalculateMeasureResultTotals();
            }
        }

        /// <summary>
        /// Each call builds and returns a new Smallest collection from the current list.
        /// </summary>
        public virtual ClinicalQualityMeasureSpecCollection_Smallest convertToSmallest()
        {
            ClinicalQualityMeasureSpecCollection_Smallest cqmCollection_smallest = new ClinicalQualityMeasureSpecCollection_Smallest();
            cqmCollection_smallest.set(this.list);
            return cqmCollection_smallest;
        }

    }


    public class ClinicalQualityMeasureSpecCollection_Smallest
    {
        public ClinicalQualityMeasureSpec_Smallest[] arr = null;

        public ClinicalQualityMeasureSpecCollection_Smallest()
        { }

        public void set(List<ClinicalQualityMeasureSpec_Small> list)
        {
            List<ClinicalQualityMeasureSpec_Smallest> list_smallest = null;
            if (ValneVo.NotNullOrEmpty(list))
            {
                foreach (ClinicalQualityMeasureSpec_Small cqm in list)
                    ValneVo.Add<ClinicalQualityMeasureSpec_Smallest>(ref list_smallest, cqm.convertToSmallest());
            }
            // The array is reassigned on every call, even when nothing was added, unlike the Small
            // collection's set.
            arr = ValneVo.ToArray<ClinicalQualityMeasureSpec_Smallest>(list_smallest);
        }

    }



}
