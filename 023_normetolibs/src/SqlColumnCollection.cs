/*
 * Holds an ordered list of SqlColumn objects with an identifier and a default qualifier in
 * namespaceStr. It offers name-sorted and DataType-sorted views of the list, a list of names,
 * comma-separated SELECT column text and removal by name. Most members take lockObj before
 * touching colList. The sorted views also take their own lock, always after lockObj, and live in
 * non-serialized caches rebuilt on demand. Members that re-enter others on the same thread, such
 * as removeColumns calling removeColumn, work because C# lock is reentrant.
 */
namespace normeto.libs
{
    [System.Serializable]
    public class SqlColumnCollection
        : VelteRix.ICloneable_Custom, System.ICloneable
    {
        public string identifier;
        public string namespaceStr;
        public System.Collections.Generic.List<SqlColumn> colList;

        /// <summary>
        /// Cached sorted copies of colList. They are not serialized, and the getters rebuild them
        /// when they are absent or when their count no longer matches colList.
        /// </summary>
        [System.NonSerialized]
        private System.Collections.Generic.List<SqlColumn> colNameSortedList;

        [System.NonSerialized]
        private System.Collections.Generic.List<SqlColumn> colDataTypeSortedList;
        public bool disableAutoColumn;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<SqlColumnCollection> IdentifierComparer;

        /// <summary>
        /// lockObj guards colList and the fields set by the constructors. The two sorted-list locks
        /// are always taken inside it, which keeps the lock order fixed.
        /// </summary>
        private readonly object lockObj = new System.Object();
        private readonly object colNameSortedListLockObj = new System.Object();
        private readonly object colDataTypeSortedListLockObj = new System.Object();

        public SqlColumnCollection()
        {
        }

        public SqlColumnCollection(string identifier, string namespaceStr)
        {
            lock (lockObj)
            {
                this.identifier = identifier;
                this.namespaceStr = namespaceStr;
            }
        }

        /// <summary>
        /// Keeps the caller's list instance itself, so later changes made through either reference
        /// are seen by both.
        /// </summary>
        public SqlColumnCollection(System.Collections.Generic.List<SqlColumn> colList)
        {
            lock (lockObj)
            {
                this.colList = colList;
            }
        }

        public SqlColumnCollection(string identifier, System.Collections.Generic.List<SqlColumn> colList)
        {
            lock (lockObj)
            {
                this.identifier = identifier;
                this.colList = colList;
            }
        }

        public object Clone()
        {
            SqlColumnCollection clone = new SqlColumnCollection();

            this.Clone(clone, false);

            return clone;
        }

        public object Clone(bool partial)
        {
            SqlColumnCollection clone = new SqlColumnCollection();

            this.Clone(clone, partial);

            return clone;
        }

        /// <summary>
        /// Does nothing when clone is null or not a SqlColumnCollection. Copies identifier,
        /// namespaceStr and the column list through BasicUtilities.cloneList with the partial flag;
        /// the target's sorted caches stay unset and are rebuilt on first use.
        /// </summary>
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is SqlColumnCollection))
                return;

            SqlColumnCollection colColl = (SqlColumnCollection)clone;

            colColl.identifier = this.identifier;
            colColl.namespaceStr = this.namespaceStr;
            colColl.colList = VelteRix.BasicUtilities.cloneList<SqlColumn>(this.colList, partial, !partial, partial);
        }

        /// <summary>
        /// Static null-safe form of ready(): false for a null collection, otherwise whether colList
        /// has any entry.
        /// </summary>
        public static bool NotNullOrEmpty(SqlColumnCollection colColl)
        {
            if (colColl == null)
                return false;

            lock (colColl.lockObj)
            {
                return normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colColl.colList);
            }
        }

        public bool ready()
        {
            lock(lockObj)
            {
                return normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(this.colList);
            }
        }

        /// <summary>
        /// Returns null when colList is empty. The cache is rebuilt only when it is empty or its
        /// count differs from colList, so adding or removing a column refreshes it, while renaming
        /// or replacing a column at the same count does not. Callers get the cached list itself, so
        /// changing it changes what later calls return.
        /// </summary>
        public System.Collections.Generic.List<SqlColumn> getNameSortedList()
        {
            lock (lockObj)
            {
                lock (colNameSortedListLockObj)
                {
                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colList))
                        return null;

                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colNameSortedList) || colNameSortedList.Count != colList.Count)
                    {
                        colNameSortedList = normeto.opti.utilities.ValneVo.getNewList<SqlColumn>(colList);

                        normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref colNameSortedList, SqlColumn.CompareName());
                    }

                    return colNameSortedList;
                }
            }
        }

        /// <summary>
        /// Same caching rule as getNameSortedList, ordered with SqlColumn.CompareDataType so
        /// columns without a DataType come first.
        /// </summary>
        public System.Collections.Generic.List<SqlColumn> getDataTypeSortedList()
        {
            lock (lockObj)
            {
                lock (colDataTypeSortedListLockObj)
                {
                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colList))
                        return null;

                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colDataTypeSortedList) || colDataTypeSortedList.Count != colList.Count)
                    {
                        colDataTypeSortedList = normeto.opti.utilities.ValneVo.getNewList<SqlColumn>(colList);

                        normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref colDataTypeSortedList, SqlColumn.CompareDataType());
                    }

                    return colDataTypeSortedList;
                }
            }
        }

        /// <summary>
        /// Collects each column's name in colList order through ValneVo.Add, starting from a null
        /// list passed by reference; returns null when there are no columns.
        /// </summary>
        public System.Collections.Generic.List<string> getColumnNameList()
        {
            lock (lockObj)
            {
                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(colList))
                    return null;

                System.Collections.Generic.List<string> colNameList = null;

                foreach (SqlColumn col in colList)
                {
                    normeto.opti.utilities.ValneVo.Add<string>(ref colNameList, col.name);
                }

                return colNameList;
            }
        }

        /// <summary>
        /// Appends without checking for an existing name. The sorted caches need no reset here,
        /// because the changed count makes the getters rebuild them.
        /// </summary>
        public void setColumn(SqlColumn col)
        {
            lock (lockObj)
            {
                if (colList == null)
                    colList = new System.Collections.Generic.List<SqlColumn>();

                colList.Add(col);
            }
        }

        /// <summary>
        /// Throws when the collection is empty or any column has no name, and text written before
        /// the failure stays in sb. A column's own namespaceStr wins over the collection's.
        /// Example: column id with no qualifier and column name with qualifier "u", in a collection
        /// whose namespaceStr is "t", produce "t.id,u.name".
        /// </summary>
        public void printSelectColumns(ref System.Text.StringBuilder sb)
        {
            lock (lockObj)
            {
                // ready() takes lockObj again, which is allowed because the lock is reentrant.
                if (!ready())
                    throw new System.Exception();

                if (sb == null)
                    sb = new System.Text.StringBuilder();

                for (int ind = 0; ind < colList.Count; ind++)
                {
                    SqlColumn col = colList[ind];

                    if (string.IsNullOrEmpty(col.name))
                        throw new System.Exception();

                    if (!col.name.Contains("\""))        //For temporary Count[*] column in Count functions
                    {
                        if (!string.IsNullOrEmpty(col.namespaceStr))
                            sb.Append(col.namespaceStr).Append(".");
                        else if (!string.IsNullOrEmpty(namespaceStr))
                            sb.Append(namespaceStr).Append(".");
                    }

                    sb.Append(col.name);

                    // A comma follows every column but the last, so there is no trailing
                    // separator.
                    if (ind != colList.Count - 1)
                        sb.Append(",");
                }
            }
        }

        /// <summary>
        /// Removes each listed name in turn through removeColumn; does nothing if the collection or
        /// the array is empty.
        /// </summary>
        public void removeColumns(params string[] nameArr)
        {
            lock (lockObj)
            {
                if (!ready() || !normeto.opti.utilities.NORMETOArray.NotNullOrEmpty<string>(nameArr))
                    return;

                foreach (string name in nameArr)
                    removeColumn(name);
            }
        }

        /// <summary>
        /// Searches colList by name, using a probe column that holds only that name, and removes
        /// the column at the returned index. At most one column goes per call, so a name present
        /// twice needs two calls; names not found are ignored.
        /// </summary>
        public void removeColumn(string name)
        {
            lock (lockObj)
            {
                if (!ready() || string.IsNullOrEmpty(name))
                    return;

                SqlColumn tmpCol = new SqlColumn(name);

                System.Nullable<int> index = null;
                SqlColumn matchingCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(tmpCol, colList, SqlColumn.CompareName(), false, out index);

                if (matchingCol == null || !index.HasValue)
                    return;

                normeto.opti.utilities.ValneVo.RemoveAt<SqlColumn>(this.colList, index.Value);
            }
        }

        /// <summary>
        /// Cached on first call like the other comparer accessors.
        /// </summary>
        public static System.Collections.Generic.IComparer<SqlColumnCollection> CompareIdentifier()
        {
            if (IdentifierComparer == null)
                IdentifierComparer = new ComparerClasses.CompareIdentifier();

            return IdentifierComparer;
        }

        public class ComparerClasses
        {
            public class CompareIdentifier : System.Collections.Generic.IComparer<SqlColumnCollection>
            {
                public int Compare(SqlColumnCollection a, SqlColumnCollection b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by identifier through NORMETOString.CompareNormal; both collections must
                /// be non-null.
                /// </summary>
                public static int CompareStatic(SqlColumnCollection a, SqlColumnCollection b)
                {
                    return normeto.opti.utilities.NORMETOString.CompareNormal().Compare(a.identifier, b.identifier);
                }
            }
        }
    }
}
