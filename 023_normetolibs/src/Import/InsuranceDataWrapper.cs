/*
 * Wraps one Insurance record for import, together with its plan wrappers and the matching results
 * gathered while the import decides whether to reuse or create an insurance. save writes through
 * NORMETOAdmin.Admin, creating the record when insid is below 1 and updating it otherwise. It does
 * so only after shouldSave is set, and only when the record differs from a given existing wrapper.
 * Failures are logged and added to the error tracker rather than thrown. Plan wrappers read this
 * wrapper's ins.insid when they save, so the insurance is saved before its plans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.Import
{
    [Serializable()]
    public class InsuranceDataWrapper : DataWrapper
    {
        #region Fields
        protected NORMETOErrorTracker errorTracker;
        
        /// <summary>
        /// Owning collection, set by the constructor that takes an idStr.
        /// </summary>
        public InsuranceDataWrapperCollection parentInsDataWrapColl;

        public Insurance ins;
        /// <summary>
        /// Key used to identify each wrapper
        /// </summary>
        public string idStr;
        public List<int> patInsIndexList;
        /// <summary>
        /// Plan wrappers under this insurance; the collection visits them after this wrapper, and
        /// each links itself to ins.insid when saved.
        /// </summary>
        public List<InsurancePlanDataWrapper> planDataWrapList;
        #endregion

        #region nested classes
        public class ComparerClasses
        {
            public class CompareIdStr : IComparer<InsuranceDataWrapper>
            {
                /// <summary>
                /// Orders by idStr with NORMETOString.CompareNormal. Both wrappers must be
                /// non-null, since idStr is read from each.
                /// </summary>
                public int Compare(InsuranceDataWrapper a, InsuranceDataWrapper b)
                {
                    return InsuranceDataWrapper.ComparerClasses.CompareIdStr.CompareStatic(a, b);
                }

                public static int CompareStatic(InsuranceDataWrapper a, InsuranceDataWrapper b)
                {
                    return NORMETOString.CompareNormal().Compare(a.idStr, b.idStr);
                }
            }
        }
        #endregion

        #region Properties
        [NonSerialized]
        [XmlIgnoreAttribute]
        static IComparer<InsuranceDataWrapper> IdStrComparer;

        public Insurance Ins
        {
            get { return ins; }
            set { ins = value; }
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
        /// Joins the temp id and the insurance name, leaving out either when missing: tempId 7 with
        /// Name "North" gives "7 - North", and tempId 0 with no name gives " - ".
        /// </summary>
        public string ImportMatchingDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (this.tempId > 0)
                    sb.Append(this.tempId);
                sb.Append(" - ");
                if (this.ins != null && !String.IsNullOrEmpty(ins.Name))
                    sb.Append(this.ins.Name);
                return sb.ToString();
            }
        }

        public bool userCreateNew;
        public int? userImportMatchInsid, autoImportMatchInsid;
        #endregion

        #region Properties - Matching/Debug Properties
        public string matchingLogStr;
        public List<Insurance> insMatching_externalId_list, insMatching_similarityScoreSorted_list;
        #endregion

        public bool shouldSave = false;

        public InsuranceDataWrapper()
        {
            
        }

        public InsuranceDataWrapper(InsuranceDataWrapperCollection parentInsDataWrapColl, string idStr, NORMETOErrorTracker errorTracker = null)
        {
            this.errorTracker = errorTracker;
            this.parentInsDataWrapColl = parentInsDataWrapColl;
            this.idStr = idStr;
        }

        public object Clone(Import.ImportType importType)
        {
            // MemberwiseClone copies each field by reference, so the clone shares the parent
            // collection, plan list, index list and matching lists with this wrapper; only ins is
            // replaced by its own Clone.
            InsuranceDataWrapper clone = (InsuranceDataWrapper)this.MemberwiseClone();
            clone.ImportType = importType; // Set new type for clone
            clone.ins = this.ins.Clone();
            return clone;
        }

        /// <summary>
        /// Equal only to another InsuranceDataWrapper whose ins is equal under Object.Equals, with
        /// two null values counting as equal; idStr and the plans are not compared.
        /// </summary>
        public bool Equals(DataWrapper other)
        {
            if (other == null)
                return false;
            if (!(other is InsuranceDataWrapper))
                return false;
            InsuranceDataWrapper otherX = (InsuranceDataWrapper)other;

            // Compare all relevant members of the base Insurance
            if (!System.Object.Equals(this.ins, otherX.ins))
                return false;
            return true;
        }

        /// <summary>
        /// Forces shouldSave on and then saves; the bool result is dropped, so a failure shows only
        /// in errorTracker and the log.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
            this.shouldSave = true;

            this.save(existing, ref errorTracker);
        }

        public bool save(DataWrapper existing, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder logSb = null;

            // Until shouldSave is set, save reports success without writing.
            if (!this.shouldSave)
                return true;

            InsuranceDataWrapper existingDataWrap = null;
            if (existing != null && existing is InsuranceDataWrapper)
                existingDataWrap = (InsuranceDataWrapper) existing;
            // Skips the write, still returning true, when the existing wrapper holds an equal ins;
            // the collection passes null here, so its calls write whenever shouldSave is set.
            if (existingDataWrap != null && this.Equals(existingDataWrap))
                return true;

            // An insid below 1 is treated as new, and a createIns result below 1 counts as
            // failure.
            if (ins.insid < 1) // NEW
            {
                // MAIN Send Update to DB
                if (NORMETOAdmin.Admin.createIns(this.ins) < 1)
                {
                    logSb = new StringBuilder("Failed to create new insurance");
                    NORMETOLog.printToLog(logSb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, logSb.ToString(), true);
                    return false; 
                }
            }
            else // Existing
            {
                if (!NORMETOAdmin.Admin.updateIns(this.ins))
                {
                    logSb = new StringBuilder("Failed to update existing insurance");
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
        public static IComparer<InsuranceDataWrapper> CompareIdStr()
        {
            if (IdStrComparer == null)
            {
                IdStrComparer = new InsuranceDataWrapper.ComparerClasses.CompareIdStr();
            }

            return IdStrComparer;
        }
    }
}
