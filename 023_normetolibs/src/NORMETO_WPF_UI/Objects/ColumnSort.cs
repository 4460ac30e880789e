using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace NORMETO_WPF_UI.Objects
{
    /// <summary>
    /// How a list view sorts when the column with header Header is chosen: this column first,
    /// then the sorts in MultiSort, each in its Order. SortPath sorts on another property of the
    /// row than the column shows (e.g. "Tag.createdt"); Comparer, when given, replaces the
    /// comparison of values.
    /// </summary>
    public class ColumnSort
    {
        public enum SortOrder
        {
            First,
            Second,
            Third,
            Fourth
        }

        public ColumnSort(ListSortDirection direction, SortOrder order, string header, IComparer comparer = null, string sortPath = null)
        {
            Direction = direction;
            Order = order;
            Header = header;
            Comparer = comparer;
            SortPath = sortPath;
        }

        public ListSortDirection Direction { get; set; }

        public SortOrder Order { get; set; }

        public string Header { get; set; }

        public IComparer Comparer { get; set; }

        public string SortPath { get; set; }

        public List<ColumnSort> MultiSort { get; } = new List<ColumnSort>();
    }
}
