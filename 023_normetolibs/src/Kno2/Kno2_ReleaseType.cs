/*
 * Mirrors Kno2 release types (id, name and classification code) in the local table
 * kno2_release_type. convertFromKno2 turns the releaseTypes array of a Kno2 API ReleasetypeRoot
 * into a list of these objects, kept sorted by kno2_id. The lazily built, shared column list drops
 * the base id, insert_guid and xml columns, so rows carry only kno2_id, name and
 * classification_code beyond the remaining base columns. setMemberFromSqlValue reads rows into
 * fields and getDerivedSqlValues writes them, ListContainer.select loads every row, and the nested
 * comparers order instances by kno2_id or by name.
 */
using System;
using System.Collections.Generic;
using static normeto.libs.NORMETO_SSH_DB;
using Kno2.ApiTestClient.Core.Resources;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_ReleaseType : NORMETOObject
    {
        /// <summary>
        /// Kno2's identifier for the release type, stored in the kno2_id column.
        /// getDerivedSqlValues writes it only on Insert.
        /// </summary>
        [XmlIgnore]
        public string kno2_id;

        [XmlIgnore]
        public string name;

        [XmlIgnore]
        public string classification_code;


        [XmlIgnore]
        public string Kno2_Id
        {
            get
            {
                return kno2_id;
            }
        }
        [XmlIgnore]
        public string Name
        {
            get
            {
                return name;
            }
        }

        public Kno2_ReleaseType() : base(RensaFen.DatabaseLocation.Local, null) { }

        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            // A source that is null or of another type is ignored. Otherwise it is copied with its
            // id and as a full clone.
            if (source == null || !(source is Kno2_ReleaseType))
                return;

            Copy((Kno2_ReleaseType)source, true, false);
        }
        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_ReleaseType))
                return;

            Copy((Kno2_ReleaseType)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_ReleaseType source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            // All three fields are copied regardless of copyId and partialClone; those flags only
            // reach BaseCopy.
            kno2_id = source.kno2_id;
            name = source.name;
            classification_code = source.classification_code;

            //  busiobj information
            BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            // The hash comes from BaseGetHashCode alone, so none of the three Kno2 fields feed
            // into it.
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is Kno2_ReleaseType)))
                return false;
            else
                return Equals((Kno2_ReleaseType)obj);
        }

        /// <summary>
        /// Avoids boxing/unboxing in comparision.
        /// </summary>
        public bool Equals(Kno2_ReleaseType other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two objects are equal if they are the same type and their primary table properties are equal.
        /// </summary>
        public static bool Equals(Kno2_ReleaseType a, Kno2_ReleaseType b)
        {
            // The fields are compared in the order kno2_id, name, classification_code.
            // Object.Equals on strings is an exact, case-sensitive match, and the base members are
            // compared last.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (!Object.Equals(a.kno2_id, b.kno2_id))
                return false;
            else if (!Object.Equals(a.name, b.name))
                return false;
            else if (!Object.Equals(a.classification_code, b.classification_code))
                return false;
            else
                return NORMETOObject.Equals(a, b);
        }


        public static List<Kno2_ReleaseType> convertFromKno2(ReleasetypeRoot kno2ReleaseTypeRoot)
        {
            // Returns null when the root is null or when its releaseTypes array is null or empty.
            if ((kno2ReleaseTypeRoot == null) || !(NORMETOArray.NotNullOrEmpty(kno2ReleaseTypeRoot.releaseTypes)))
                return null;

            // Created through the ref parameter of ValneVo.InsertIntoSortedList, which keeps the
            // list ordered by kno2_id as each item is added. Ids arriving as "c", "a", "b"
            // therefore end up stored as "a", "b", "c".
            List<Kno2_ReleaseType> curr_col = null;

            foreach (Releasetype kno2RelType in kno2ReleaseTypeRoot.releaseTypes)
            {
                Kno2_ReleaseType curr_obj = convertFromKno2(kno2RelType);
                ValneVo.InsertIntoSortedList(ref curr_col, curr_obj, CompareKno2Id());
            }

            return curr_col;
        }
        public static Kno2_ReleaseType convertFromKno2(Releasetype kno2ReleaseType)
        {
            // An entry with no id or no name yields null. classificationCode is not checked and is
            // copied as is, even when null or empty.
            if ((kno2ReleaseType == null) || string.IsNullOrEmpty(kno2ReleaseType.id) || string.IsNullOrEmpty(kno2ReleaseType.name))
                return null;

            Kno2_ReleaseType curr_obj = new Kno2_ReleaseType();
            curr_obj.kno2_id = kno2ReleaseType.id;
            curr_obj.name = kno2ReleaseType.name;
            curr_obj.classification_code = kno2ReleaseType.classificationCode;
            return curr_obj;
        }


        [XmlIgnore]
        public override string TableName
        {
            get
            {
                return "kno2_release_type";
            }
        }


        //  May 30 2020  -  Making static to save memory space so not duplicated so much.
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Starts from the generic base columns plus the three Kno2 columns and
                            // sorts them by name. It then removes id, insert_guid and xml, so none
                            // of those three appear in this type's column list.
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>
                            {
                                new SqlColumn("kno2_id", SqlColumn.DataType.String),
                                new SqlColumn("name", SqlColumn.DataType.String),
                                new SqlColumn("classification_code", SqlColumn.DataType.String)
                            });
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("id"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"), sqlColumnList, SqlColumn.CompareName());
                            ValneVo.RemoveAllMatching(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());
                            // Set last, after the removals, so a reader passing the unlocked check
                            // only ever sees the finished list.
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
            get
            {
                return SqlColumnListStatic;
            }
        }
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Any column other than the three Kno2 ones goes to setBaseMemberFromSqlValue.
            switch (col.name)
            {
                case "kno2_id":
                    kno2_id = (string)colVal.value;
                    break;
                case "name":
                    name = (string)colVal.value;
                    break;
                case "classification_code":
                    classification_code = (string)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        protected override bool primaryKeyIsSet()
        {
            // Returns true whatever kno2_id or the base members hold.
            return true;
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            SqlColumn curr_sqlColumn = null;
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // name and classification_code are supplied for Insert and Update, and for Select only
            // when idNotIncluded is true.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                //  We should never need access this as we just replicate kno2's xml as our database.
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, name)));

                //  We should never need access this as we just replicate kno2's xml as our database.
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("classification_code"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, classification_code)));
            }

            // kno2_id is added only on Insert. This method makes no base getDerivedSqlValues call,
            // so it adds no base column values.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("kno2_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, kno2_id)));
            }
        }


        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Kno2_ReleaseType> Kno2IdComparer = null;
        /// <summary>
        /// Created on the first call and reused by every later caller; CompareName works the same
        /// way.
        /// </summary>
        public static IComparer<Kno2_ReleaseType> CompareKno2Id()
        {
            if (Kno2IdComparer == null)
                Kno2IdComparer = new ComparerClasses.CompareKno2Id();
            return Kno2IdComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Kno2_ReleaseType> NameComparer = null;
        public static IComparer<Kno2_ReleaseType> CompareName()
        {
            if (NameComparer == null)
                NameComparer = new ComparerClasses.CompareName();
            return NameComparer;
        }

        public class ListContainer : NORMETOObjectListContainer<Kno2_ReleaseType>
        {
            public ListContainer() : base(RensaFen.DatabaseLocation.Local, null, null) { }

            public bool select()
            {
                // The empty filter selects every row of the table, with all of this type's
                // columns.
                SqlColumnCollection sqlColl_cols = new SqlColumnCollection(ValneVo.getNewList(Kno2_ReleaseType.SqlColumnListStatic));
                SqlQueryConditionCollection sqlQCondCol_filter = new SqlQueryConditionCollection();

                return sqlSelect(null, sqlColl_cols, sqlQCondCol_filter, false);
            }
        }

        public class ComparerClasses
        {
            public class CompareKno2Id : IComparer<Kno2_ReleaseType>
            {
                public int Compare(Kno2_ReleaseType a, Kno2_ReleaseType b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Kno2_ReleaseType a, Kno2_ReleaseType b)
                {
                    // Compares the kno2_id strings through NORMETOString.CompareNormal.
                    // CompareName below does the same with name.
                    return NORMETOString.CompareNormal().Compare(a.kno2_id, b.kno2_id);
                }
            }
            public class CompareName : IComparer<Kno2_ReleaseType>
            {
                public int Compare(Kno2_ReleaseType a, Kno2_ReleaseType b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Kno2_ReleaseType a, Kno2_ReleaseType b)
                {
                    return NORMETOString.CompareNormal().Compare(a.name, b.name);
                }
            }
        }
    }
}
