/*
 * Defines the record that logs which database correction has been applied and at what version,
 * persisted in the table database_correction_log with two int columns, type and ver_num. Reading,
 * writing and copying of the base members are left to NORMETOObject, while the overrides here map
 * the two fields to and from those columns. ListContainer and ObjSqlHandler build their column
 * lists and conditions from SqlColumnListStatic, which is created once, lazily, under a lock. The
 * correction task writes one of these records after each successful correction by converting it
 * from the XML form.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.DatabaseCorrection
{
    [Serializable]
    [XmlRoot("dcv")]
    [XmlType("dcv")]
    public class DatabaseCorrectionValue : NORMETOObject
    {
        /// <summary>
        /// The numeric values are what gets stored, in the type column and in the XML element cti,
        /// so existing entries must keep their numbers.
        /// </summary>
        public enum CorrectionType
        {
            contorders_dispensedDate_moveXmlValueToColumn = 0,
            contorders_reorderDate_setToNullForXmlValue = 1,
        }

        #region members

        /// <summary>
        /// Holds the CorrectionType as a plain int so that SQL reads and writes and the comparers
        /// work on the raw number. Any int is kept as it is, even one that has no enum member.
        /// </summary>
        [XmlIgnore]
        public int correctionTypeInt = 0;
        /// <summary>
        /// Version of the correction that has been applied. XmlIgnore leaves it out of this class's
        /// XML, and DatabaseCorrectionValue_XmlSerializable carries it as cvn instead.
        /// </summary>
        [XmlIgnore]
        public int correctionVersionNumber = 0;

        #endregion

        #region static members

        /// <summary>
        /// Guards the lazy creation of sqlColumnList inside SqlColumnListStatic.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnListLockObj = new object();
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;

        /// <summary>
        /// Cached by CompareCorrectionType on first use. That check is not locked, so two threads
        /// may each create one instance, and either one will do.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static IComparer<DatabaseCorrectionValue> CorrectionTypeComparer = null;

        #region ListContainer

        /// <summary>
        /// Loads DatabaseCorrectionValue rows from the local database through the base container's
        /// sqlSelect.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<DatabaseCorrectionValue>
        {

            public ListContainer()
                :base(RensaFen.DatabaseLocation.Local, null, null)
            {

            }

            /// <summary>
            /// Selects type and ver_num from rows whose type equals correctionType, plus ver_num
            /// &gt;= the given number when one is passed. It returns whatever sqlSelect returns,
            /// and the loaded rows go wherever the base container puts them.
            /// </summary>
            public bool select(CorrectionType correctionType,
                   int? greaterThanOrEqualToVersionNumber,
                   ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection();

                // Lookups take the SqlColumn instances from SqlColumnListStatic, matched by name,
                // so the column's data type comes from the shared definition.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col);

                SqlColumn col2 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ver_num"), SqlColumnListStatic, SqlColumn.CompareName());
                colColl.setColumn(col2);

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)correctionType), SqlQueryCondition.Operator.EqualTo));

                // Passing null leaves the version unfiltered, so every logged row of that type is
                // selected.
                if (greaterThanOrEqualToVersionNumber.HasValue)
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col2, greaterThanOrEqualToVersionNumber.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                

                return sqlSelect(null, colColl, condColl, false, bwWrap);


            }
        }

        #endregion

        #region ObjSqlHandler

        /// <summary>
        /// Runs aggregate queries against database_correction_log in the local database.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<DatabaseCorrectionValue>
        {
            public ObjSqlHandler()
                :base(RensaFen.DatabaseLocation.Local, null, null)
            {

            }

            /// <summary>
            /// Counts rows whose type matches and whose ver_num is at least the given number, when
            /// one is given. It returns 0 if the query yields no output, no ready row collection or
            /// no ready first row.
            /// </summary>
            public int getCount(CorrectionType correctionType,
                                        int? greaterThanOrEqualToVersionNumber,
                                        ThreadWrapper bwWrap)
            {
                SqlColumnCollection outColumns = new SqlColumnCollection();                                
                // The output column is declared Int32 so the single count(*) value can be cast to
                // int below.
                outColumns.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)correctionType), SqlQueryCondition.Operator.EqualTo));

                if (greaterThanOrEqualToVersionNumber.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ver_num"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, greaterThanOrEqualToVersionNumber.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                SqlQueryOutput output = select(outColumns, condColl, bwWrap);
                if (output == null || output.rowValColl == null || !output.rowValColl.ready())
                    return 0;

                // Only the first row is read, since count(*) returns a single row.
                RowValue row = ValneVo.getValueAtIndex(output.rowValColl.rowValueList, 0);
                if (!row.ready())
                    return 0;

                // The first column is the count(*) value. The cast assumes it comes back boxed as
                // an int.
                return (int)row.colValueList[0].value;
            }
        }

        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Typed view of correctionTypeInt. Setting it stores the enum's number, for example 1 for
        /// contorders_reorderDate_setToNullForXmlValue.
        /// </summary>
        [XmlIgnore]
        public CorrectionType correctionType
        {
            get { return (CorrectionType)correctionTypeInt; }
            set { correctionTypeInt = (int)value; }
        }

        #endregion
        #region constructors and destructors

        public DatabaseCorrectionValue()
        {

        }

        /// <summary>
        /// Sets both fields through the typed property. Base members keep their defaults.
        /// </summary>
        public DatabaseCorrectionValue(CorrectionType correctionType, int correctionVersionNumber)
        {
            this.correctionType = correctionType;
            this.correctionVersionNumber = correctionVersionNumber;
        }

        #endregion
        #region functions

        /// <summary>
        /// Copies with copyId true and partialClone false. A source that is null or of another type
        /// is ignored without any error.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DatabaseCorrectionValue))
                return;
            Copy((DatabaseCorrectionValue)source, true, false);
        }

        /// <summary>
        /// Copies nothing unless the source is a DatabaseCorrectionValue, then hands off to the
        /// typed overload.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DatabaseCorrectionValue))
                return;
            Copy((DatabaseCorrectionValue)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the two fields first, then lets BaseCopy handle the base members according to
        /// copyId and partialClone.
        /// </summary>
        public void Copy(DatabaseCorrectionValue source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;            

            correctionTypeInt = source.correctionTypeInt;
            correctionVersionNumber = source.correctionVersionNumber;

            //base class members:
            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash comes only from the base members, so two instances that are Equal, which also
        /// requires equal base members, hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DatabaseCorrectionValue))
                return false;

            return this.Equals((DatabaseCorrectionValue)obj);
        }

        public bool Equals(DatabaseCorrectionValue other)
        {
            if (other == null)
                return false;
            return DatabaseCorrectionValue.Equals(this, other);
        }
            
        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise type, then version, then the base
        /// members must all match.
        /// </summary>
        public static bool Equals(DatabaseCorrectionValue a, DatabaseCorrectionValue b)
        {
            if (a == null && b == null)
                return true;

            if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (!a.correctionTypeInt.Equals(b.correctionTypeInt))
                return false;
            else if (!a.correctionVersionNumber.Equals(b.correctionVersionNumber))
                return false;
            else
                return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Only type and version carry over. The new instance keeps default base members, so a null
        /// source gives null.
        /// </summary>
        public static DatabaseCorrectionValue convertFromXmlSerializable(DatabaseCorrectionValue_XmlSerializable source)
        {
            if (source == null)
                return null;

            DatabaseCorrectionValue corValue = new DatabaseCorrectionValue(source.correctionType, source.correctionVersionNumber);

            return corValue;
        }

        #endregion
        #region static functions

        /// <summary>
        /// Returns the cached comparer, which orders only by correctionTypeInt, so values with the
        /// same type and different versions compare as equal.
        /// </summary>
        public static IComparer<DatabaseCorrectionValue> CompareCorrectionType()
        {
            if (CorrectionTypeComparer == null)
                CorrectionTypeComparer = new ComparerClasses.CompareCorrectionType();
            return CorrectionTypeComparer;
        }

        #endregion
        #region virtual implementation members

        /// <summary>
        /// Table used by the base SQL handling for every query on this type.
        /// </summary>
        public override string TableName
        {
            get { return "database_correction_log"; }
        }

        /// <summary>
        /// Built once under the lock and then shared by all instances and both nested handlers.
        /// Callers get the same list, so adding to it changes the columns for everyone.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                lock (sqlColumnListLockObj)
                {
                    if (sqlColumnList == null)
                    {
                        sqlColumnList = new List<SqlColumn>();
                        sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] 
                        {
                            new SqlColumn("type", SqlColumn.DataType.Int32),
                            new SqlColumn("ver_num", SqlColumn.DataType.Int32)
                        }));

                        // The list is sorted with the same name comparer that
                        // SearchList_GetFirstMatching uses when it looks up "type" and "ver_num".
                        ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                    }
                    return sqlColumnList;
                }
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }

        /// <summary>
        /// Maps the two own columns onto their fields by casting the value to int. Any other column
        /// name is passed to the base class.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "type":
                    correctionTypeInt = (int)colVal.value;
                    break;
                case "ver_num":
                    correctionVersionNumber = (int)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Adds the type value for Select, Insert and Update, but adds ver_num only for Insert and
        /// Update. A Select built from an instance therefore carries only its type. A null
        /// collection is created first so the caller always receives one through the ref.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType,
                                              ref SqlQueryConditionCollection queryCondColl,
                                              bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            
            SqlColumn col = null;

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, correctionTypeInt)));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ver_num"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, correctionVersionNumber)));
            }
        }

        /// <summary>
        /// Reports the key as always set, so the base logic never treats an instance as missing its
        /// key.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        /// <summary>
        /// Clears both outputs, so no id columns or id conditions are supplied for selecting by id.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = null;
            condColl = null;
        }

        #endregion
        #region comparer classes

        public class ComparerClasses
        {
            #region constructor and destructor

            public ComparerClasses()
            {

            }

            #endregion
            #region compare classes

            public class CompareCorrectionType : IComparer<DatabaseCorrectionValue>
            {
                public int Compare(DatabaseCorrectionValue a, DatabaseCorrectionValue b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares only the type numbers through NORMETOInt's normal int ordering.
                /// </summary>
                public static int CompareStatic(DatabaseCorrectionValue a, DatabaseCorrectionValue b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.correctionTypeInt, b.correctionTypeInt);
                }
            }

            #endregion
        }

        #endregion
    }
}
