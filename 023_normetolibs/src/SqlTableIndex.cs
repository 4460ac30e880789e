/*
 * Describes one table index as a key name with its ordered columns and an optional enumInt value.
 * getBestMatchFromList scores each index by how many of its leading columns appear among a query's
 * condition column names, and returns the highest scorer. getBestMatchFromList_indexEnumInt
 * returns that index's enumInt instead. CompareKeyName orders indexes by key name and is cached on
 * first use.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
    public class SqlTableIndex
    {
        public string keyName;
        public int? enumInt;
        public List<SqlTableIndexColumn> colList;

        public SqlTableIndex()
        { }

        public SqlTableIndex(
           string keyName,
           List<SqlTableIndexColumn> colList
           )
        {
            this.keyName = keyName;
            this.colList = colList;
        }

        public SqlTableIndex(
            string keyName,
            int? enumInt,
            List<SqlTableIndexColumn> colList
            )
        {
            this.keyName = keyName;
            this.enumInt = enumInt;
            this.colList = colList;
        }

        public SqlTableIndex clone()
        {
            // The new object is built from keyName and the same colList instance, so changes to
            // that list show in both. correctTable relies only on being able to rename the result.
            return new SqlTableIndex(keyName, colList);
        }

        #region static 
        public static int? getBestMatchFromList_indexEnumInt(
            List<SqlTableIndex> tableIndexList,
            SqlQueryConditionCollection condColl
            )
        {
            // Null when no index qualifies, and also when the chosen index has no enumInt.
            SqlTableIndex rv = getBestMatchFromList(
                       tableIndexList,
                       condColl
                       );
            if (rv == null) return null;
            return rv.enumInt;
        }

        /// <summary>
        /// Score is the length of the unbroken run of an index's leading columns found among the
        /// condition's column names; order within the condition does not matter. The run depth is
        /// capped by the number of distinct condition columns. An index whose first column is
        /// absent scores nothing and cannot be returned.
        /// </summary>
        public static SqlTableIndex getBestMatchFromList(
            List<SqlTableIndex> tableIndexList,
            SqlQueryConditionCollection condColl
            )
        {
            if (!(tableIndexList.NotNullOrEmpty()
                && condColl != null
                && condColl.condWrapList.NotNullOrEmpty())
                ) return null;
            List<string> condColNameList = condColl.getUniqueColumnNameList();
            if (!condColNameList.NotNullOrEmpty()) return null;
            List<int> bestMatch_indexes = null;
            // Per-index scores, addressed by position in tableIndexList.
            int[] colMatch_count = new int[tableIndexList.Count];
            int maxIndexColumns = 0;
            foreach (SqlTableIndex index in tableIndexList)
            {
                int tempInt = index.colList.getCount();
                if (tempInt > maxIndexColumns)
                    maxIndexColumns = tempInt;
            }
            if (maxIndexColumns == 0) return null;
            // Example: indexes (a,b), (a,c,d), (b) and condition columns a and c. At depth 0, the
            // first two match and enter bestMatch_indexes. At depth 1, only (a,c,d) matches c, so
            // its score becomes 2 and it is returned.
            for (int colIndex = 0; colIndex < maxIndexColumns && colIndex < condColNameList.Count; colIndex++)
            {
                for (int tableIndex = 0; tableIndex < tableIndexList.Count; tableIndex++)
                {
                    SqlTableIndex index = tableIndexList[tableIndex];
                    if (colIndex < index.colList.getCount()
                        && (colIndex == 0
                            || (ValneVo.SearchList_GetFirstMatching(tableIndex, bestMatch_indexes, NORMETOInt.CompareNormal(), -1) != -1
                                && colMatch_count[tableIndex] == colIndex)
                            )
                        && ValneVo.SearchList_GetFirstMatching(
                            index.colList[colIndex].columnName,
                            condColNameList,
                            NORMETOString.CompareNormal()
                            ) != null
                        )
                    {
                        colMatch_count[tableIndex]++;
                        if (colIndex == 0)
                            ValneVo.InsertIntoSortedList(ref bestMatch_indexes, tableIndex, NORMETOInt.CompareNormal());
                    }
                }
            }
            if (!bestMatch_indexes.NotNullOrEmpty()) return null;
            int bestMatch_highestCount_index = -1;
            // Only a strictly higher score replaces the current best, so on a tie the index met
            // first in bestMatch_indexes wins.
            foreach (int index in bestMatch_indexes)
            {
                if (bestMatch_highestCount_index == -1
                    || colMatch_count[index] > colMatch_count[bestMatch_highestCount_index]
                    )
                    bestMatch_highestCount_index = index;
            }
            if (bestMatch_highestCount_index == -1) return null;
            return tableIndexList[bestMatch_highestCount_index];
        }
        #endregion

        /******
         ** COMPARERS
         ******/
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<SqlTableIndex> KeyNameComparer;
        public static IComparer<SqlTableIndex> CompareKeyName()
        {
            if (KeyNameComparer == null)
                KeyNameComparer = new ComparerClasses.CompareKeyName();
            return KeyNameComparer;
        }
        public class ComparerClasses
        {
            public class CompareKeyName : IComparer<SqlTableIndex>
            {
                public int Compare(SqlTableIndex a, SqlTableIndex b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(SqlTableIndex a, SqlTableIndex b)
                {
                    // Ordered by keyName with string.Compare, which is culture-sensitive and
                    // places a null name first.
                    return string.Compare(a.keyName, b.keyName);
                }
            }
        }
    }
}
