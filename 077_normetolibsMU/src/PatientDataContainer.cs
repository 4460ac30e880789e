/*
 * Abstract base for one patient's data: the account, provider and location filters, the reporting
 * window and the patient's sorted DataWrapper lists. The full constructor stores its arguments,
 * reports failure through success when the account id is below 1 or no AppDataContainer is given,
 * and otherwise calls init if shouldInit is true. init, initInstance and initDataWrapper throw in
 * this class, so a concrete subclass has to override them before init, clone or wrapper creation
 * can work. The clearData_ methods null out groups of fields in stages: the loading inputs after
 * init, the wrapper lists and birthday after calculation, and the patient after the measure
 * totals.
 */
using normeto.libs.MU;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace normeto.libs.MU
{
    public abstract class PatientDataContainer
    {
        public int acctid;
        public List<int> docEmpidSortedList;
        public List<int> locidSortedList;
        public bool includeRecsWhereDocNotSet;
        public bool andIgnoreDocSetForPat;
        public bool includeMedicalRecordsWithIgnoreMu;
        public object patient;
        public Nullable<DateTime> birthday;
        public Dictionary<string, int> medRecFields;
        public Nullable<DateTime> startDT;
        public Nullable<DateTime> endDT;
        public DateTimeStartEnd dateTimeStartEnd;
        public AppDataContainer appDataContainer;
        public ThreadWrapper bwWrap;

        /// <summary>
        /// clone2 hands these two lists to the clone by reference, so a container and its clones
        /// share the same list objects.
        /// </summary>
        public List<DataWrapper> dataWrapListDataTypeIdSorted;
        public List<DataWrapper> dataWrapListIdSorted;

        public ReportingPeriod reportingPeriod;

        public bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec;

        public PatientDataContainer()
        {
        }

        /// <summary>
        /// Every field is assigned before validation, so a container reporting success = false
        /// still holds the arguments it was given.
        /// </summary>
        public PatientDataContainer(object parent, int acctid, List<int> docEmpidSortedList, List<int> locidSortedList, bool includeRecsWhereDocNotSet, bool andIgnoreDocSetForPat, bool includeMedicalRecordsWithIgnoreMu, Dictionary<string, int> medRecFields, Nullable<DateTime> startDT, Nullable<DateTime> endDT, AppDataContainer appDataContainer, ReportingPeriod reportingPeriod, bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, ThreadWrapper bwWrap, bool shouldInit, out bool success)
            : this()
        {
            success = true;

            this.acctid = acctid;
            // Both lists pass through ValneVo.getNewList instead of being stored as given.
            this.docEmpidSortedList = ValneVo.getNewList(docEmpidSortedList);
            this.locidSortedList = ValneVo.getNewList(locidSortedList);
            this.includeRecsWhereDocNotSet = includeRecsWhereDocNotSet;
            this.andIgnoreDocSetForPat = andIgnoreDocSetForPat;
            this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
            this.medRecFields = medRecFields;
            this.startDT = startDT;
            this.endDT = endDT;
            this.appDataContainer = appDataContainer;
            this.reportingPeriod = reportingPeriod;
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec = ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec;
            this.bwWrap = bwWrap;

            // Built from the same startDT and endDT stored above; reassigning either field later
            // does not update this range.
            this.dateTimeStartEnd = new DateTimeStartEnd(startDT, endDT);

            // acctid 0 with a container, or acctid 7 with a null container, both give success =
            // false and skip init even when shouldInit is true.
            if (acctid < 1 || appDataContainer == null)
                success = false;
            else if (shouldInit)
                this.init();
        }

        /// <summary>
        /// Relies on the subclass's initInstance override, since the base version throws.
        /// </summary>
        public PatientDataContainer clone()
        {
            PatientDataContainer clone = this.initInstance();
            this.clone2(clone);

            return clone;
        }

        protected virtual PatientDataContainer initInstance()
        {
            throw new Exception();
        }

        /// <summary>
        /// Copies only the account id, doctor list, dates, range, app container and the two wrapper
        /// lists; the location list, the flags, medRecFields, patient, birthday, reportingPeriod
        /// and bwWrap keep their defaults on the clone.
        /// </summary>
        protected virtual void clone2(PatientDataContainer clone)
        {
            clone.acctid = acctid;
            clone.docEmpidSortedList = ValneVo.getNewList(docEmpidSortedList);
            clone.startDT = startDT;
            clone.endDT = endDT;
            clone.dateTimeStartEnd = dateTimeStartEnd;
            clone.appDataContainer = appDataContainer;
            clone.dataWrapListDataTypeIdSorted = dataWrapListDataTypeIdSorted;
            clone.dataWrapListIdSorted = dataWrapListIdSorted;
        }

        /// <summary>
        /// Throws in the base class; a subclass that creates wrappers overrides it.
        /// </summary>
        public virtual DataWrapper initDataWrapper(object parent, object parentData, Nullable<int> fid, Nullable<int> fieldType, object data, Code code, Nullable<bool> boolValue, Nullable<EnumTypes.DataType> dataType, Nullable<DateTime> entryDate, Nullable<DateTime> startDate, Nullable<DateTime> endDate)
        {
            throw new Exception();
        }

        /// <summary>
        /// Drops the inputs used while loading, including appDataContainer and the date fields, so
        /// init has none of its inputs after this call.
        /// </summary>
        public virtual void clearData_postInit()
        {
            this.docEmpidSortedList = null;
            this.medRecFields = null;
            this.startDT = null;
            this.endDT = null;
            this.dateTimeStartEnd = null;
            this.appDataContainer = null;
            this.bwWrap = null;
        }

        /// <summary>
        /// PatientDataContainerCollection reads dataWrapListIdSorted, so a collection meant to
        /// include this patient's wrappers has to be built before this call.
        /// </summary>
        public virtual void clearData_postCalculate()
        {
            this.birthday = null;
            this.dataWrapListDataTypeIdSorted = null;
            this.dataWrapListIdSorted = null;
        }

        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            this.patient = null;
        }

        public virtual void init()
        {
            throw new Exception();
        }

        [NonSerialized()]
        [XmlIgnore]
        private static IComparer<PatientDataContainer> AcctidComparer;
        /// <summary>
        /// The comparer is created on first use and reused afterward; it orders by acctid
        /// ascending, so 5 against 12 gives a negative result, and a null container throws
        /// NullReferenceException.
        /// </summary>
        public static IComparer<PatientDataContainer> CompareAcctid()
        {
            if (AcctidComparer == null)
                AcctidComparer = new ComparerClasses.CompareAcctid();

            return AcctidComparer;
        }
        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<PatientDataContainer>
            {
                public int Compare(PatientDataContainer a, PatientDataContainer b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(PatientDataContainer a, PatientDataContainer b)
                {
                    return a.acctid.CompareTo(b.acctid);
                }
            }
        }
    }
}
