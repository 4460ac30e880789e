/*
 * Carries what a refresh of a T list needs: the up-to-date list, optional empid and locid,
 * deleted-row criteria, a date range and an allInRange flag. Every constructor chains into the
 * six-argument one, which only stores the values, and getNORMETOObjectForRefresh turns them into a
 * new T.
 */
using System.Collections.Generic;

namespace normeto.libs
{
    public class NORMETOObjectRefresh<T> where T : NORMETOObject, new()
    {
        public List<T> utdList;
        public int? empid;
        public int? locid;
        public DeletedRowInfoCriteria deletedRowInfoCriteria;
        public DateTimeStartEnd dtse;
        public bool allInRange;

        public bool containedChange; // was there some change within that corresponds to the criteria, not necessarily a match

        public List<AuditLog_RecordAction.AddWrapper> alAddWrapList;


        /// <summary>
        /// With only a list, allInRange defaults to true and every criterion is null.
        /// </summary>
        public NORMETOObjectRefresh(List<T> utdList)
            :this(utdList, true)
        {
        }

        public NORMETOObjectRefresh(List<T> utdList, bool allInRange)
            : this(utdList, null, null, null, null, allInRange)
        {
        }

        public NORMETOObjectRefresh(List<T> utdList, DeletedRowInfoCriteria deletedRowInfoCriteria, bool allInRange)
            : this(utdList, null, null, deletedRowInfoCriteria, null, allInRange)
        {
        }

        /// <summary>
        /// Passing ids and a range sets allInRange to false.
        /// </summary>
        public NORMETOObjectRefresh(List<T> utdList, int? empid, int? locid, DateTimeStartEnd dtse)
            : this(utdList, empid, locid, null, dtse, false)
        {
        }
        public NORMETOObjectRefresh(List<T> utdList, int? empid, int? locid, DeletedRowInfoCriteria deletedRowInfoCriteria, DateTimeStartEnd dtse, bool allInRange)
        {
            this.utdList = utdList;
            this.empid = empid;
            this.locid = locid;
            this.deletedRowInfoCriteria = deletedRowInfoCriteria;
            this.dtse = dtse;
            this.allInRange = allInRange;
        }


        public T getNORMETOObjectForRefresh()
        {
            T refreshObject = new T();
            // A null empid or locid leaves the new T's own value unchanged, while dtse is assigned
            // even when null.
            if (empid != null) refreshObject.empid = (int)empid;
            if (locid != null) refreshObject.locid = (int)locid;
            refreshObject.dtse = dtse;

            return refreshObject;
        }
    }
}
