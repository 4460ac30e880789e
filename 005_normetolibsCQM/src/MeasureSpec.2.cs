/*
 * Holds the reduced forms of a measure specification. MeasureSpec_Small keeps DataCondition_Small
 * copies made from full conditions, and MeasureSpec_Smallest keeps an array made from those small
 * copies.
 */
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class MeasureSpec_Small
    {
        public List<DataCondition_Small> dataConditionList;

        /// <summary>
        /// A null or empty input leaves dataConditionList as it was. It does not clear the list.
        /// </summary>
        public void set(List<DataCondition> dataConditionList)
        {
            if (ValneVo.NotNullOrEmpty(dataConditionList))
            {
                this.dataConditionList = new List<DataCondition_Small>();
                foreach (DataCondition dataCond in dataConditionList)
                    this.dataConditionList.Add(dataCond.convertToSmall());
            }
        }

        #region clear

        public virtual void clearData_postCalculate()
        {
            if (ValneVo.NotNullOrEmpty(dataConditionList))
                foreach (DataCondition_Small dataCond in dataConditionList) dataCond.clearData_postCalculate(false);
        }
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            if (ValneVo.NotNullOrEmpty(dataConditionList))
                foreach (DataCondition_Small dataCond in dataConditionList) dataCond.clearData_postCalculateMeasureResultTotals(true);
        }

        #endregion clear
    }

    public class MeasureSpec_Smallest
    {
        public DataCondition_Smallest[] dataConditionArr;

        /// <summary>
        /// Unlike MeasureSpec_Small.set, this always overwrites the field. A null or empty input
        /// passes a null list to ValneVo.ToArray.
        /// </summary>
        public void set(List<DataCondition_Small> dataConditionList)
        {
            List<DataCondition_Smallest> dataCondListNew = null;
            if (ValneVo.NotNullOrEmpty(dataConditionList))
            {
                foreach(DataCondition_Small dataCond in dataConditionList)
                    ValneVo.Add(ref dataCondListNew, dataCond.convertToSmallest());
            }
            this.dataConditionArr = ValneVo.ToArray(dataCondListNew);
        }
    }
}
