/*
 * Describes one measure as a title, a description and a list of DataConditions. The logic is built
 * in two stages: initLogic2, which a subclass must supply, fills the conditions, and initLogic3
 * then calls initSub on each one. Other members clone the spec for a template, clear data after
 * calculation, reset results, or convert it to MeasureSpec_Small. Most population hooks and
 * getSpecXmlStr throw NotImplementedException unless they are overridden.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    [Serializable]
    public class MeasureSpec
    {
        public string title;
        public string description;
        public List<DataCondition> dataConditionList;

        public MeasureSpec() { }

        #region template

        /// <summary>
        /// Adds to clone.dataConditionList without clearing it first, so any entries the clone
        /// already holds stay in front. Each condition is cloned with the new spec as its parent,
        /// and all of them draw ids from the same lastId.
        /// </summary>
        public void TemplateClone(MeasureSpec clone, ref long lastId)
        {
            clone.title = title;
            clone.description = description;
            if (ValneVo.NotNullOrEmpty(dataConditionList))
            {
                foreach (DataCondition dataCond in dataConditionList)
                    ValneVo.Add(ref clone.dataConditionList, (DataCondition)dataCond.TemplateClone(clone, ref lastId));
            }
        }

        #endregion template

        #region clear

        public virtual void clearData_postCalculate()
        {
            // Both clear methods blank the title and description. They differ only in which clear
            // method each condition receives.
            title = null;
            description = null;

            if (ValneVo.NotNullOrEmpty(dataConditionList))
                foreach (DataCondition dataCond in dataConditionList) dataCond.clearData_postCalculate(false);
        }
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            title = null;
            description = null;

            if (ValneVo.NotNullOrEmpty(dataConditionList))
                foreach (DataCondition dataCond in dataConditionList) dataCond.clearData_postCalculateMeasureResultTotals(false);
        }

        #endregion clear

        #region initLogic

        public virtual void resetResults(bool full)
        {
            if (ValneVo.NotNullOrEmpty(dataConditionList))
                foreach (DataCondition dataCond in dataConditionList) dataCond.resetResults(full);
        }

        public virtual void convertToSmall(ref MeasureSpec_Small small)
        {
            // The caller must pass an existing instance. The ref parameter is never reassigned.
            if (small == null) throw new Exception();
            small.set(this.dataConditionList);
        }

        /// <summary>
        /// initLogic2 must fill dataConditionList before initLogic3 walks it. The base initLogic2
        /// throws, so calling initLogic on a MeasureSpec that does not override it throws.
        /// </summary>
        public virtual void initLogic(ref long lastId)
        {
            initLogic2(ref lastId);
            initLogic3(ref lastId);
        }

        public virtual void initLogic2(ref long lastId) { throw new NotImplementedException(); }

        public void initLogic3(ref long lastId)
        {
            if (ValneVo.NotNullOrEmpty(dataConditionList))
            {
                for (int i = 0; i < this.dataConditionList.Count; i++)
                {
                    DataCondition dataCond = dataConditionList[i];
                    // Each condition takes its ids from the shared counter in list order, so
                    // reordering the list changes which ids each one gets.
                    dataCond.initSub(ref lastId);
                }
            }
        }

        /// <summary>
        /// These hooks, one for each population part, throw unless they are overridden. Nothing in
        /// this class calls them.
        /// </summary>
        protected virtual DataCondition initLogic_numerator(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_denominator(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_initialPopulation(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_denominatorExclusion(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_denominatorException(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_numeratorExclusion(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_stratification(ref long lastId) { throw new NotImplementedException(); }
        protected virtual DataCondition initLogic_patientCharacteristicPayer(ref long lastId) { throw new NotImplementedException(); }

        /// <summary>
        /// The measure's specification XML, read by initFromSpecXml.
        /// </summary>
        protected virtual string getSpecXmlStr() { throw new NotImplementedException(); }

        #endregion initLogic
    }
}
