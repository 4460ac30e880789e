using System;
using System.Collections.Generic;
using System.Windows.Controls;
using NORMETO_WPF_UI.Objects;

namespace NORMETO_WPF_UI
{
    /// <summary>
    /// The WPF list view of the WinForms host WPF_UI_ListView: a grid view whose columns can be
    /// sorted by the sorts in MultiSorts.
    /// </summary>
    public class UI_ListView : ListView
    {
        public delegate void columnWidthChanged(object sender, EventArgs e);

        public UI_ListView()
        {
            View = new GridView();
        }

        public GridView gridView => (GridView)View;

        /// <summary>
        /// The sorts a column header click can choose from, found by their header.
        /// </summary>
        public List<ColumnSort> MultiSorts { get; } = new List<ColumnSort>();
    }
}
