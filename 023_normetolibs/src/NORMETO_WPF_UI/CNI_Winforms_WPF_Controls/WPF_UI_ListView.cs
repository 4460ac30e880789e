using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using NORMETO_WPF_UI;
using NORMETO_WPF_UI.CustomBaseControls.SubControls;
using NORMETO_WPF_UI.Objects;

namespace CNI_Winforms_WPF_Controls
{
    /// <summary>
    /// A WinForms control showing a UI_ListView in grid view, with the WinForms list view members
    /// its callers use. The rows are usually WinForms ListViewItems: with BindByIndex a column
    /// bound to "n" shows SubItems[n].Text. ColCollection gives the first columns from WinForms
    /// column headers.
    /// </summary>
    public class WPF_UI_ListView : ElementHost
    {
        private System.Windows.Forms.ColumnHeader[] colCollection;
        private readonly System.Collections.Generic.Dictionary<GridViewColumn, string> columnPaths = new System.Collections.Generic.Dictionary<GridViewColumn, string>();

        public WPF_UI_ListView()
        {
            wpf_LV = new UI_ListView();
            wpf_LV.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeader_Click));
            Child = wpf_LV;
        }

        public UI_ListView wpf_LV { get; }

        /// <summary>
        /// The WPF list view's MouseDoubleClick.
        /// </summary>
        public new event System.Windows.Input.MouseButtonEventHandler DoubleClick
        {
            add { wpf_LV.MouseDoubleClick += value; }
            remove { wpf_LV.MouseDoubleClick -= value; }
        }

        public GridView gridView => wpf_LV.gridView;

        public GridViewColumnCollection Columns => wpf_LV.gridView.Columns;

        public event UI_ListView.columnWidthChanged ColumnWidthChanged;

        public bool BindByIndex { get; set; }

        /// <summary>
        /// The WinForms list view's option to fill the space below the items with blank rows. The
        /// WPF grid leaves that space empty, so only the setting is kept.
        /// </summary>
        public bool FillBlankSpaceLVItems { get; set; }

        public IEnumerable ItemsSource
        {
            get { return wpf_LV.ItemsSource; }
            set { wpf_LV.ItemsSource = value; }
        }

        /// <summary>
        /// Replaces the columns with one column a header, bound by index in header order.
        /// </summary>
        public System.Windows.Forms.ColumnHeader[] ColCollection
        {
            get { return colCollection; }
            set
            {
                colCollection = value;
                Columns.Clear();
                if (value == null)
                    return;
                for (int i = 0; i < value.Length; i++)
                {
                    UI_WPF_GridViewColumn col = new UI_WPF_GridViewColumn() { Header = value[i].Text, Width = value[i].Width };
                    setNewColumnStyle(col);
                    setColumnMemberBinding(col, i.ToString());
                    Columns.Add(col);
                }
            }
        }

        /// <summary>
        /// Makes a width change of col raise ColumnWidthChanged.
        /// </summary>
        public void setNewColumnStyle(UI_WPF_GridViewColumn col)
        {
            ((INotifyPropertyChanged)col).PropertyChanged += (s, e) => { if (e.PropertyName == nameof(GridViewColumn.Width)) ColumnWidthChanged?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Binds col to path, or with BindByIndex to the text of sub-item number path.
        /// </summary>
        public void setColumnMemberBinding(UI_WPF_GridViewColumn col, string path, IValueConverter converter = null)
        {
            string bindingPath = BindByIndex ? "SubItems[" + path + "].Text" : path;
            col.DisplayMemberBinding = new Binding(bindingPath) { Converter = converter };
            columnPaths[col] = bindingPath;
        }

        /// <summary>
        /// Sorts by the column of columnSort, then by its MultiSort sorts in their order.
        /// </summary>
        public void sortBy(ColumnSort columnSort)
        {
            if (columnSort == null)
                return;
            ICollectionView view = CollectionViewSource.GetDefaultView(wpf_LV.ItemsSource ?? wpf_LV.Items);
            if (view == null)
                return;
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                foreach (ColumnSort sort in new[] { columnSort }.Concat(columnSort.MultiSort.OrderBy(s => s.Order)))
                {
                    string path = sort.SortPath ?? PathOfHeader(sort.Header);
                    if (path != null)
                        view.SortDescriptions.Add(new SortDescription(path, sort.Direction));
                }
            }
        }

        /// <summary>
        /// A WinForms list view with the same columns and rows at the same place, for printing.
        /// </summary>
        public System.Windows.Forms.ListView PrintableLV()
        {
            System.Windows.Forms.ListView lv = new System.Windows.Forms.ListView()
            {
                View = System.Windows.Forms.View.Details,
                Location = Location,
                Size = Size,
                Font = Font,
                Name = Name
            };
            foreach (GridViewColumn col in Columns)
                lv.Columns.Add(col.Header as string, double.IsNaN(col.Width) ? 100 : (int)col.Width);
            foreach (object item in wpf_LV.Items)
            {
                if (item is System.Windows.Forms.ListViewItem lvi)
                    lv.Items.Add((System.Windows.Forms.ListViewItem)lvi.Clone());
                else
                    lv.Items.Add(new System.Windows.Forms.ListViewItem(item?.ToString()));
            }
            return lv;
        }

        private string PathOfHeader(string header)
        {
            foreach (GridViewColumn col in Columns)
                if (string.Equals(col.Header as string, header) && columnPaths.TryGetValue(col, out string path))
                    return path;
            return null;
        }

        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            string header = (e.OriginalSource as GridViewColumnHeader)?.Column?.Header as string;
            ColumnSort sort = wpf_LV.MultiSorts.FirstOrDefault(s => s.Header == header);
            if (sort == null)
                return;
            sort.Direction = sort.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            sortBy(sort);
        }
    }
}
