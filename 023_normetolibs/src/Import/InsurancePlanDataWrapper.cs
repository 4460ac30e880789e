/*
 * Wraps one insurance plan, held as an Insurance, for import under a parent InsuranceDataWrapper.
 * Matching results are kept on the wrapper. save creates or updates the plan through
 * NORMETOAdmin.Admin once shouldSave is set and the plan differs from a given existing wrapper.
 * Before writing, save copies the parent's ins.insid into the plan's ParentId. So the parent must
 * be saved first, and parentInsDataWrap and its ins must both be set.
 */
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;
using System;

namespace normeto.libs.Import
{
    public class InsurancePlanDataWrapper : DataWrapper
    {
        #region Fields
        protected NORMETOErrorTracker errorTracker;
        
        /// <summary>
        /// Parent insurance wrapper; its tempId appears in ImportMatchingDescription, and its
        /// ins.insid becomes this plan's ParentId on save.
        /// </summary>
        public InsuranceDataWrapper parentInsDataWrap;

        public Insurance insPlan;
        /// <summary>
        /// Key used to identify each wrapper
        /// </summary>
        public string idStr;
        #endregion

        #region nested classes
        public class ComparerClasses
        {
            public class CompareIdStr : IComparer<InsurancePlanDataWrapper>
            {
                public int Compare(InsurancePlanDataWrapper a, InsurancePlanDataWrapper b)
                {
                    return InsurancePlanDataWrapper.ComparerClasses.CompareIdStr.CompareStatic(a,b);
                }

                public static int CompareStatic(InsurancePlanDataWrapper a, InsurancePlanDataWrapper b)
                {
                    return NORMETOString.CompareNormal().Compare(a.idStr, b.idStr);
                }
            }
        }
        #endregion

        #region Properties
        [NonSerialized]
        [XmlIgnoreAttribute]
        static IComparer<InsurancePlanDataWrapper> IdStrComparer;

        /// <summary>
        /// Exposes insPlan under the name Ins.
        /// </summary>
        public Insurance Ins
        {
            get { return this.insPlan; }
            set { this.insPlan = value; }
        }
        private Import.ImportType importType;
        public Import.ImportType ImportType
        {
            get { return importType; }
            set { importType = value; }
        }

        public int tempId;
        public int TempId
        {
            get { return tempId; }
            set { tempId = value; }
        }

        /// <summary>
        /// Joins the parent temp id, the plan's own temp id and the plan name: parent 2, own 5 and
        /// PlanName "Gold" give "2-5 - Gold", and with all three missing the result is "- - ".
        /// </summary>
        public string ImportMatchingDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (this.parentInsDataWrap != null && this.parentInsDataWrap.tempId > 0)
                    sb.Append(this.parentInsDataWrap.tempId);
                sb.Append("-");
                if (this.tempId > 0)
                    sb.Append(this.tempId);
                sb.Append(" - ");
                if (this.insPlan != null && !String.IsNullOrEmpty(this.insPlan.PlanName))
                    sb.Append(this.insPlan.PlanName);
                return sb.ToString();
            }
        }

       

        public bool userCreateNew;
        public int? userImportMatchInsid, autoImportMatchInsid;
        #endregion

        #region Properties - Matching/Debug Properties
        public string matchingLogStr;
        public List<Insurance> insPlanMatching_externalId_list, insPlanMatching_similarityScoreSorted_list;
        #endregion

        public bool shouldSave = false;

        /// <summary>
        /// The only constructor; the parent wrapper passed here is what save uses to link the plan.
        /// </summary>
        public InsurancePlanDataWrapper(InsuranceDataWrapper parentInsDataWrap, string idStr, NORMETOErrorTracker errorTracker)
        {
            this.errorTracker = errorTracker;
            this.parentInsDataWrap = parentInsDataWrap;
            this.idStr = idStr;
        }

        public object Clone(Import.ImportType importType)
        {
            // Shallow copy that shares the parent wrapper and the matching lists with this one;
            // only insPlan is replaced by its own Clone.
            InsurancePlanDataWrapper clone = (InsurancePlanDataWrapper)this.MemberwiseClone();
            clone.ImportType = importType; // Set new type for clone
            clone.insPlan = this.insPlan.Clone();
            return clone;
        }

        /// <summary>
        /// Equal only to another plan wrapper whose insPlan is equal under Object.Equals, with two
        /// null plans counting as equal.
        /// </summary>
        public bool Equals(DataWrapper other)
        {
            if (other == null)
                return false;
            if (!(other is InsurancePlanDataWrapper))
                return false;
            InsurancePlanDataWrapper otherX = (InsurancePlanDataWrapper)other;

            if (!System.Object.Equals(this.insPlan, otherX.insPlan))
                return false;
            return true;
        }

        /// <summary>
        /// Forces shouldSave on and saves; the bool result is dropped, so a failure shows only
        /// through errorTracker and the log.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
            this.shouldSave = true;

            this.save(existing, ref errorTracker);
        }

        public bool save(DataWrapper existing, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder logSb = null;

            // Reports success without writing until shouldSave is set.
            if (!this.shouldSave)
                return true;

            InsurancePlanDataWrapper existingDataWrap = null;
            if (existing != null && existing is InsurancePlanDataWrapper)
                existingDataWrap = (InsurancePlanDataWrapper)existing;
            // When the existing wrapper holds an equal plan, nothing is written and true is
            // returned.
            if (existingDataWrap != null && this.Equals(existingDataWrap))
                return true;

            // Link insurance plan to parent
            this.insPlan.ParentId = this.parentInsDataWrap.ins.insid;

            // An insid below 1 creates a new record, where a createIns result below 1 is a
            // failure; otherwise the plan is updated in place.
            if (insPlan.insid < 1) // NEW
            {
                // MAIN Send Update to DB
                if (NORMETOAdmin.Admin.createIns(this.insPlan) < 1)
                {
                    logSb = new StringBuilder("Failed to create new insurance plan");
                    NORMETOLog.printToLog(logSb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, logSb.ToString(), true);
                    return false;
                }
            }
            else // Existing
            {
                if (!NORMETOAdmin.Admin.updateIns(this.insPlan))
                {
                    logSb = new StringBuilder("Failed to update existing insurance plan");
                    NORMETOLog.printToLog(logSb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, logSb.ToString(), true);
                    return false;
                }
            }
            return true; // Successful save
        }

        /// <summary>
        /// Returns the shared comparer, created on the first call and reused.
        /// </summary>
        public static IComparer<InsurancePlanDataWrapper> CompareIdStr()
        {
            if (IdStrComparer == null)
            {
                IdStrComparer = new InsurancePlanDataWrapper.ComparerClasses.CompareIdStr();
            }

            return IdStrComparer;
        }
    }
}
