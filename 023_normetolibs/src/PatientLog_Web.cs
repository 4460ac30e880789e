/*
 * Maps rows of the patient_log table, reached through the Web database location and the
 * PatientPortal external database, to objects and back, and builds two filtered queries over it. A
 * static column list is built once on first use and shared by the row loader setMemberFromSqlValue
 * and by both nested query builders, which look up each column in it by name. ListContainer.select
 * loads matching rows with a fixed subset of columns, while ObjSqlHandler.getAcctids returns only
 * the distinct account ids. Both apply a mandatory garteLixId filter plus optional location,
 * employee, action, ccd and date filters, and Equals and Copy handle the own fields before handing
 * inherited state to the base class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.opti.uts;


namespace normeto.libs
{
    /// <summary>
    /// Adds four own fields to the inherited id, locid, empid, acctid and date, which the
    /// constructor, Copy and the column list also touch.
    /// </summary>
    [Serializable]
    public class PatientLog_Web : NORMETOObject
    {

        //members
        public int garteLixId;
        public string username;
        public int action;
        public string notes;
        /// <summary>
        /// Filled from the constructor's containsCcds argument, and matched by exact value when a
        /// ccd filter is given.
        /// </summary>
        public int ccd;


        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances.
        /// </summary>
        public PatientLog_Web()
        {
        }
        /// <summary>
        /// id, locid, empid, acctid and date are inherited members set here alongside the own
        /// fields.
        /// </summary>
        public PatientLog_Web(int garteLixId, int id, int locid, int empid, int acctid, DateTime? date, string username, int action, string notes, int containsCcds)
        {
            this.garteLixId = garteLixId;
            this.id = id;
            this.locid = locid;
            this.empid = empid;
            this.acctid = acctid;
            this.date = date;
            this.username = username;
            this.action = action;
            this.notes = notes;
            this.ccd = containsCcds;
        }


        /// <summary>
        /// Identifies a record by two Type.Id entries, garteLixId first and id second, so two logs
        /// with the same id but different garteLixId values get different identifier lists.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get 
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.garteLixId));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id));
                return idList;
            }
        }

        /// <summary>
        /// Hashing is left to the base class, so the own fields never change the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)                    return false;
            if (!(obj is PatientLog_Web))       return false;
            // Casts to NORMETOObject before calling Equals, which hands the comparison to an
            // Equals overload that takes that type.
            return this.Equals((NORMETOObject)((PatientLog_Web)obj));
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal; otherwise the own fields are
        /// compared first and the first mismatch returns false before the base comparison runs.
        /// </summary>
        public static bool Equals(PatientLog_Web a, PatientLog_Web b)
        {
            if (a == null && b == null)                                         return true;
            if (a == null && b != null || a != null && b == null)               return false;
            if (!a.garteLixId.Equals(b.garteLixId))                           return false;
            if (!String.Equals(a.username, b.username))                         return false;
            if (!a.action.Equals(b.action))                                     return false;
            if (!String.Equals(a.notes, b.notes))                               return false;
            // Object.Equals boxes both ints and compares their values, so this behaves like the ==
            // test on the other int fields.
            if (!Object.Equals(a.ccd, b.ccd))                                   return false;
            // Inherited state is compared last, only after every own field matched.
            return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b);
        }

        public override void Copy(NORMETOObject source)
        {
            if (source == null)                 return;
            if (!(source is PatientLog_Web))    return;
            // The single-argument form always copies the id and never does a partial clone.
            Copy((PatientLog_Web)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null)                 return;
            // A source of another NORMETOObject type is ignored silently instead of throwing.
            if (!(source is PatientLog_Web))    return;
            Copy((PatientLog_Web)source, copyId, partialClone);
        }
        public virtual void Copy(PatientLog_Web source, bool copyId, bool partialClone)
        {
			if (source == null) return;
            this.garteLixId                = source.garteLixId;
            this.username                   = source.username;
            this.action                     = source.action;
            this.notes                      = source.notes;
            this.ccd                        = source.ccd;
            // Own fields are copied before the base copy, and copyId and partialClone are passed
            // only to BaseCopy, so they affect only inherited members.
            this.BaseCopy((NORMETOObject)source, copyId, partialClone);
        }




        /***********************/
        //      METHODS        //
        /***********************/
        public override string TableName
        {
            // Names the table that the column names below belong to.
            get { return "patient_log"; }
        }

        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The outer check skips the lock once the list exists; the inner check stops a
                // second thread that waited on the lock from building the list again.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // One entry per mapped column; logdt is the column that carries the
                            // inherited date member.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] { 
                                new SqlColumn("gartelixid",    SqlColumn.DataType.Int32)
                                , new SqlColumn("id",           SqlColumn.DataType.Int32)
                                , new SqlColumn("locid",        SqlColumn.DataType.Int32)
                                , new SqlColumn("empid",        SqlColumn.DataType.Int32)
                                , new SqlColumn("acctid",       SqlColumn.DataType.Int32)
                                , new SqlColumn("logdt",        SqlColumn.DataType.DateTime)
                                , new SqlColumn("username",     SqlColumn.DataType.String)
                                , new SqlColumn("action",       SqlColumn.DataType.Int32)
                                , new SqlColumn("notes",        SqlColumn.DataType.String)
                                , new SqlColumn("ccd",          SqlColumn.DataType.Int32)
                            }));
                            // Sorted with the same CompareName comparer that every later
                            // SearchList_GetFirstMatching lookup passes.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after the list is filled and sorted.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            // Every instance returns the same shared static list.
            get { return SqlColumnListStatic; }
        }
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // The value arrives boxed as an int, so it is unboxed to int before widening to
                // long; unboxing a boxed int straight to long would throw InvalidCastException.
                case "id": id = (long)(int)colVal.value; break;
                // The int casts need a non-null value, since unboxing null to int throws; the
                // string and nullable date cases accept null.
                case "gartelixid": garteLixId = (int)colVal.value; break;
                case "logdt": date = (DateTime?)colVal.value; break;
                case "username": username = (string)colVal.value; break;
                case "action": action = (int)colVal.value; break;
                case "notes": notes = (string)colVal.value; break;
                case "ccd": ccd = (int)colVal.value; break;
                // locid, empid and acctid fall through to the base setter along with any other
                // column.
                default: base.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        protected override bool primaryKeyIsSet()
        {
            // Only a positive id counts as set; zero or a negative id is treated as a record
            // without a key.
            return (this.id != null && this.id > 0);
        }


        protected override void deserialize<T>(string xml)
        {

        }


        /***********************/
        //      NESTED         //
        /***********************/
        public class ListContainer : NORMETOObjectListContainer<PatientLog_Web>
        {
            /// <summary>
            /// Binds the container to the Web location and the PatientPortal external database.
            /// </summary>
            public ListContainer() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, (string)null) { }


            /// <summary>
            /// Optional list filters are added only when the list is non-null and non-empty, so an
            /// empty list means no filter on that column rather than matching nothing.
            /// </summary>
            public bool select(int garteLixId, List<int> locidList, List<int> empidList, List<int> acctidList, List<int> actionList, int? ccd, DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection();
                SqlColumn col = null;
                // Only id, locid, empid, acctid, logdt and action are read back. Records loaded by
                // this select keep default values for garteLixId, username, notes and ccd.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("logdt"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
                // The practice filter is always applied, so results never span more than one
                // garteLixId.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, garteLixId), SqlQueryCondition.Operator.EqualTo));

                if (ValneVo.NotNullOrEmpty(locidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnListStatic, SqlColumn.CompareName());
                    // Converts the int list to a list of objects to build the value of the In
                    // condition.
                    List<object> valList = ListUtil.convertListToListOfObject<object>(locidList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(empidList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ValneVo.NotNullOrEmpty(acctidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(acctidList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ValneVo.NotNullOrEmpty(actionList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(actionList);
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                // A null ccd leaves the column unfiltered; a value, including 0, adds an exact
                // match.
                if (ccd != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ccd"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccd.Value), SqlQueryCondition.Operator.EqualTo));
                }
                // startDate is inclusive through GreaterThanOrEqualTo, and endDate below is
                // inclusive through LessThanOrEqualTo.
                if (startDate != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("logdt"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }
                if (endDate != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("logdt"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                }
                // The bool from sqlSelect is returned unchanged to the caller.
                return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }
        }
        public class ObjSqlHandler : NORMETOObjectSqlHandler<PatientLog_Web>
        {
            /// <summary>
            /// Uses the same Web location and PatientPortal database as ListContainer.
            /// </summary>
            public ObjSqlHandler() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null) { }


            /// <summary>
            /// Takes the same filters as ListContainer.select except the account list, because
            /// acctid is the value being collected.
            /// </summary>
            public List<int> getAcctids(int garteLixId, List<int> locidList, List<int> empidList, List<int> actionList, int? ccd, DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection();
                // The column is built here rather than looked up, because the distinct(acctid)
                // expression is not an entry in the static column list.
                colColl.setColumn(new SqlColumn("distinct(acctid)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn col;
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, garteLixId), SqlQueryCondition.Operator.EqualTo));

                //NOTE all queryConditions below are optional. ok if value is null.

                if (ValneVo.NotNullOrEmpty(locidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(locidList);
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(empidList);
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ValneVo.NotNullOrEmpty(actionList))
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action"), SqlColumnListStatic, SqlColumn.CompareName());
                    List<object> valList = ListUtil.convertListToListOfObject<object>(actionList);
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valList), SqlQueryCondition.Operator.In));
                }
                if (ccd != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ccd"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccd.Value), SqlQueryCondition.Operator.EqualTo));
                }
                if (startDate != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("logdt"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }
                if (endDate != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("logdt"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                }

                SqlQueryOutput sqlOut = select(colColl, condColl, bwWrap);
                // Returns null when the query gave no output or its row collection is missing or
                // not ready.
                if (sqlOut == null || sqlOut.rowValColl == null || !sqlOut.rowValColl.ready()) return null;

                // Starts as null and stays null if no row passes the check below, so a query with
                // no usable rows also returns null, not an empty list.
                List<int> acctidList = null;
                foreach (RowValue row in sqlOut.rowValColl.rowValueList)
                {
                    // Skips rows that are not ready and any first value that is null or not a
                    // boxed int, so rows with those values add nothing to the result.
                    if (row.ready() && row.colValueList[0].value != null && row.colValueList[0].value is int)
                    {
                        // Each account is inserted in the order given by NORMETOInt.CompareNormal, so
                        // the returned list is always ordered.
                        ValneVo.InsertIntoSortedList<int>(ref acctidList, (int)row.colValueList[0].value, NORMETOInt.CompareNormal());
                    }
                }
                return acctidList;
            }
        }
    }
}
