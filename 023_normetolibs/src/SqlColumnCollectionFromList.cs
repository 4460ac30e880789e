using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// A column collection made from a list of columns, each column once: a column that the
    /// comparer finds equal to one already taken is left out.
    /// </summary>
    public class SqlColumnCollectionFromList : SqlColumnCollection
    {
        public SqlColumnCollectionFromList(IComparer<SqlColumn> comparer, IEnumerable<SqlColumn> columns)
            : base(new List<SqlColumn>())
        {
            foreach (SqlColumn col in columns)
            {
                if (col == null) continue;
                bool found = false;
                foreach (SqlColumn taken in colList)
                    if (comparer.Compare(taken, col) == 0) { found = true; break; }
                if (!found) colList.Add(col);
            }
        }
    }
}
