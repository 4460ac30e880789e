/*
 * Maps rows of the table file_users_checked_log to objects whose only own column is acctid, which
 * also serves as the object's identifier. The column list is built once and shared by every
 * instance and by the nested ListContainer and ObjSqlHandler. It holds the base columns plus
 * acctid, with id, insert_guid and xml removed. Equality, copying and hashing check the type and
 * nulls here and hand the real work to the base class. ListContainer loads rows filtered by one
 * acctid or by a list of them, and ObjSqlHandler counts matching rows with a count(*) query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static normeto.libs.NORMETO_SSH_DB;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Class defining the data container table 'file_users_checked_log'.
    /// </summary>
    [Serializable]
    public class FileUsers_Checked_Log : NORMETOObject
        //#NORMETO_CODE.BLOCK_1 1D START
    {

        /// <summary>
        /// Uses the local database location like the other constructor, but leaves acctid unset.
        /// </summary>
        public FileUsers_Checked_Log() : base(RensaFen.DatabaseLocation.Local, null) { }
        public FileUsers_Checked_Log(int acctid) : base(RensaFen.DatabaseLocation.Local, null) 
        { 
            this.acctid = acctid;
        }

        /// <summary>
        /// The identifier list holds a single Id entry carrying acctid, so an object is identified
        /// by acctid alone; a new list is built on each read.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
				idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, acctid));
                return idList;
            }
        }
        //#NORMETO_CODE.BLOCK_1 1D END

        //#NORMETO_CODE.BLOCK_1 1E START
        #region Equals
        public override bool Equals(Object obj)
        {
            // Null and any object of another type are unequal, so the cast below cannot fail.
            if (obj == null || !(obj is FileUsers_Checked_Log))
                return false;

            return this.Equals((FileUsers_Checked_Log)obj);
        }

        public virtual Boolean Equals(FileUsers_Checked_Log other)
        {
            if (other == null)
                return false;

            // With two typed arguments this resolves to the static Equals of this class, not to
            // object.Equals.
            return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the comparison is left entirely
        /// to NORMETOObject.Equals.
        /// </summary>
        public static Boolean Equals(FileUsers_Checked_Log a, FileUsers_Checked_Log b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || a != null && b == null)
                return false;
            else
                return NORMETOObject.Equals(a, b);
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null source or one of another type is ignored without error; otherwise the id is
        /// copied and a full, not partial, copy is made.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is FileUsers_Checked_Log))
                return;

            Copy((FileUsers_Checked_Log)source, true, false);
        }

        public override void Copy(NORMETOObject source, Boolean copyId, Boolean partialClone)
        {
            if (source == null || !(source is FileUsers_Checked_Log))
                return;

            Copy((FileUsers_Checked_Log)source, copyId, partialClone);
        }

        /// <summary>
        /// Copying is handed entirely to BaseCopy with the flags unchanged; nothing is copied in
        /// this class itself.
        /// </summary>
        public virtual void Copy(FileUsers_Checked_Log source, Boolean copyId, Boolean partialClone)
        {
            if (source == null)
                return;

            base.BaseCopy(source, copyId, partialClone);
        }
        #endregion

        #region HashCode
        /// <summary>
        /// Hashing follows the base class, as Equals does, so equal objects get equal hash codes
        /// from the same base logic.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }
        #endregion
        //#NORMETO_CODE.BLOCK_1 1E END

        #region SqlObject
        //#NORMETO_CODE.BLOCK_1 2A START
        public override string TableName
        {
            get { return "file_users_checked_log"; }
        }
        //#NORMETO_CODE.BLOCK_1 2A END

        //#NORMETO_CODE.BLOCK_1 2B START
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static bool sqlColumnList_isInit = false;

        /// <summary>
        /// Guards the one-time build of sqlColumnList so that threads reading it for the first time
        /// at the same moment build it only once.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked initialization: the flag is tested outside the lock to avoid
                // locking on every read, and again inside it because another thread may have
                // finished the build while this one waited.
                if (sqlColumnList_isInit == false)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (sqlColumnList_isInit == false)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // Base columns come first; acctid is this table's only own column.
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);

                            sqlColumnList.AddRange(new List<SqlColumn> { 
                                new SqlColumn("acctid", SqlColumn.DataType.Int32)});

                            // The list is passed with the name comparer to ValneVo.Sort before the
                            // removals below, which also match columns by name.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            // The table has no id, insert_guid or xml column, so these base
                            // columns are dropped; acctid is used in place of id.
                            ValneVo.RemoveAllMatching(new SqlColumn("id"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());

                            // The flag is set only after the list is complete, so a thread that
                            // sees true outside the lock gets the finished list.
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                // Every instance returns the same shared static list, so a change made to it
                // through one instance is seen by all of them.
                return SqlColumnListStatic;
            }
        }
        //#NORMETO_CODE.BLOCK_1 2B END

        //#NORMETO_CODE.BLOCK_1 2D START
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
			string columnName = col.name;
    		
            // Every column, acctid included, is handed to setBaseMemberFromSqlValue; no column is
            // set in this class itself.
            setBaseMemberFromSqlValue(col, colVal);
        }
        //#NORMETO_CODE.BLOCK_1 2D END

        //#NORMETO_CODE.BLOCK_1 2E START
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, Boolean forceAll, out Boolean idNotIncluded)
        {
			SqlColumn col = null;

			idNotIncluded = false;

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // For Select and Insert the acctid value is added as a condition, so a select looks up
            // this object's row and an insert writes acctid; for any other action type nothing is
            // added here, and idNotIncluded is false in every case.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
				// The acctid column is looked up by name in the shared column list, which still
				// holds it after the removals.
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
            }
        }

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, Boolean forceAll, Boolean idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
            }
        }
        //#NORMETO_CODE.BLOCK_1 2E END

        protected override Boolean primaryKeyIsSet()
        {
            // The key is reported as set for every instance, whatever acctid holds.
            return true;
        }
        #endregion

        #region Container
        //#NORMETO_CODE.BLOCK_1 3A START
        /// <summary>
        /// Class defining methods and values for a container class for the data container 'FileUsers_Checked_Log'
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<FileUsers_Checked_Log>
        {
            public ListContainer() 
                : base(RensaFen.DatabaseLocation.Local, null, null) { }

            /// <summary>
            /// When acctid is null no filter condition is added; otherwise only rows with that
            /// acctid match. The result is whatever sqlSelect returns.
            /// </summary>
            public Boolean select(int? acctid, ThreadWrapper bwWrap)
            {
                SqlColumn col = null;
                
                // Wraps the list returned by ValneVo.getNewList for the shared column list rather
                // than the shared list itself.
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                if (acctid.HasValue)
                {
	            	col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
                }

                return sqlSelect(null, cols, queryCondColl, false, bwWrap);
            }

            /// <summary>
            /// A null or empty list adds no condition; otherwise an In condition over all the given
            /// values is used, so [4, 9] matches rows whose acctid is 4 or 9.
            /// </summary>
            public Boolean select(List<int> acctidList, ThreadWrapper bwWrap)
            {
				SqlColumn col = null;

                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

                if (ValneVo.NotNullOrEmpty(acctidList))
                {
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
					
					// The In condition takes its values as a list of objects, so the ints are
					// converted first.
					List<Object> acctidObjList = ListUtil.convertListToListOfObject<object>(acctidList);
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctidObjList), SqlQueryCondition.Operator.In));
                }

                return sqlSelect(null, cols, queryCondColl, false, bwWrap);
            }
        }
        //#NORMETO_CODE.BLOCK_1 3A END
        #endregion

        #region ObjectSqlHandler
        //#NORMETO_CODE.BLOCK_1 5A START
        /// <summary>
        /// Class defining methods and values to handle sql statements associated with instances of 
        /// the data container 'FileUsers_Checked_Log'
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<FileUsers_Checked_Log>
        {
            public ObjSqlHandler()
                : base(RensaFen.DatabaseLocation.Local, null, null) { }

            /// <summary>
            /// Counts rows with a single count(*) column, filtered by acctid only when one is
            /// given.
            /// </summary>
            public int getCount(int? acctid, ThreadWrapper threadWrap)
            {
                SqlColumn col = null;
                        
                SqlColumnCollection colColl = new SqlColumnCollection();
                colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                
                if (acctid.HasValue)
                {
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
                }

                SqlQueryOutput output = select(colColl, queryCondColl, threadWrap);
                // A missing output, a missing row collection or one that is not ready gives 0, so
                // 0 stands both for no rows and for a query that produced nothing.
                if (output == null || output.rowValColl == null || !output.rowValColl.ready())
                    return 0;

                RowValue rowVal = ValneVo.getValueAtIndex(output.rowValColl.rowValueList, 0);
                if (!rowVal.ready())
                    return 0;

                // The count is read from the first column of the first row and cast to int.
                return (int) rowVal.colValueList[0].value;
            }
        }
        //#NORMETO_CODE.BLOCK_1 5A END
        #endregion
    }
}
