/*
 * Serves as one multi-value converter whose ConverterParameter picks the job: text before the
 * first pipe names a mode, and text after it is extra input. ColumnsByType builds GridView columns
 * from field types. The Combined modes merge an ImportData's new, existing and updated rows into a
 * collection view, which may be grouped. The other modes set cell colour and visibility. Each
 * generated cell binds its background back here in CellBackground mode, and getCombinedList's
 * grouping decides which rows that comparison sees. GroupSortingConverter trims prescription dates
 * to whole days for grouping.
 */
using static normeto.libs.HIESystem;
using NORMETO_WPF_UI.CustomBaseControls.SubControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using normeto.libs.Import;
using ElteVel;
using normeto.opti.utilities;

namespace FenlaDex
{
    /// <summary>
    /// Creates a single value from multiple bindings.
    /// </summary>
    public class ImportDisplay_MultiConverter : IMultiValueConverter
    {

        /// <summary>
        /// The converter applies to the source object of different types
        /// </summary> 
        /// <param name="values">Array of values that exist in source object( Model to be converted in ViewModel)</param>
        /// <param name="targettype">The Model type (This should be of ValueViewModel type)</param>
        /// <param name="parameter">Additional parameter if required in the converter.</param>
        /// <param name="info">Any given Culture which is not used</param>
        /// <returns>Returns a ViewModel type</returns>
        public object Convert(object[] values, Type targettype, object parameter, CultureInfo info)
        {

            // Only the first value is checked for being unset or null; the other entries are cast
            // directly, so each mode's binding must supply them in the order its case expects. A
            // non-string parameter makes every mode return null.
            if (values[0] != DependencyProperty.UnsetValue && values[0] != null && parameter is string)
            {
                // The second segment, if present, is used only by ColumnsByType. For example,
                // "ColumnsByType|PatIns." gives the prefix "PatIns.", which is joined straight
                // onto each binding path, so any separating dot must be part of the parameter.
                string[] types = ((string)parameter).Split('|');

                switch (types[0])
                {
                    case "ColumnsByType":
                        // Expects the field-type list, then the HIE integration, then the
                        // MainWindow that holds the button style; with no second segment, the
                        // prefix is empty.
                        return getColumnsByType((List<FieldDataType>)values[0], (HIE)values[1], types.Length > 1 ? types[1] : "", (MainWindow)values[2]);

                    case "CombinedList":
                        // None, Patient and Appointment all take the ungrouped branch in
                        // getCombinedList, so their views hold the wrapper rows themselves.
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.None);

                    case "CombinedPatList":
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.Patient);

                    // Unlike the ungrouped modes, these three switch getCombinedList into
                    // flattening child collections of PatientDataWrapper rows and grouping them.
                    case "CombinedListPatIns":
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.PatientInsurance);

                    case "CombinedListPatContactRx":
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.ContactLensPrescription);

                    case "CombinedListPatSpectacleRx":
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.SpectaclePrescription);

                    case "CombinedListAppointmentList":
                        return getCombinedList((ImportData)values[0], normeto.libs.Import.Import.ParentDataType.Appointment);

                    case "CellBackground":
                        // This is the mode the cell templates from getColumnsByType use: the
                        // TextBlock itself, the row object, then the ancestor ListView's
                        // ItemsSource.
                        return getCellBackground(values[0], values[1], (ICollectionView)values[2]);

                    case "ButtonVisibility":
                        return getButtonVisibility((DataWrapper)values[0], (Button)values[1]);

                    case "ListViewItemVisibility":
                        return getListViewItemVisibility((DataWrapper)values[0], (ICollectionView)values[1], (ListViewItem)values[2]);
                }
            }
            // An unset or null first value, a non-string parameter or an unknown mode all fall
            // through to null.
            return null;
        }

        /// <summary>
        /// Builds one column per binding path, in the order of the given list. A field type whose
        /// BindingAttribute path holds several pipe-separated entries expands into several columns.
        /// Each type must either carry a BindingAttribute or be IntegrationCode, because paths is
        /// looped over without a null check.
        /// </summary>
        public object getColumnsByType(List<FieldDataType> types, HIE integration, string subPathProperty, MainWindow mainWindow)
        {
            //NOTE: The add in the import data object will only have the column that it finds. So the rows will always be matched
            //NOTE: If ever the data is not like this we will need a dummy value for matching. Currently they all have an record ID
            GridView gridView = new GridView();

            foreach (FieldDataType type in types)
            {
                string title = "";
                string bindingPath = "";
                string strFormat = null;
                string[] paths = null;

                #region Set Header
                if (type.GetAttribute<BindingAttribute>() != null)
                {
                    // The header text is the enum description. For IntegrationCode, both the
                    // header and the paths come from the HIE value instead, so that column follows
                    // the current integration.
                    title = MeldeVo.GetEnumDescription(type);
                    paths = type.GetAttribute<BindingAttribute>().BindingPath.Split('|');
                }
                else if (type == FieldDataType.IntegrationCode)
                {
                    title = MeldeVo.GetEnumDescription(integration);
                    paths = integration.GetAttribute<BindingAttribute>().BindingPath.Split('|');
                }
                #endregion Set Header

                #region Set Format
                if (type.GetAttribute<StringFormatAttribute>() != null)
                {
                    // The format goes only on the Text binding, not on the background
                    // multi-binding.
                    strFormat = type.GetAttribute<StringFormatAttribute>().StringFormat;
                }
                #endregion Set Format

                #region Set Binding and Tag
                foreach (string path in paths)
                {
                    UI_WPF_GridViewColumn col = new UI_WPF_GridViewColumn();

                    if (paths.Length > 1)
                    {
                        // With several paths, the text before the first underscore becomes a
                        // header prefix; for instance, path "Home_Phone" with title "Phone" gives
                        // "Home Phone".
                        col.Header = path.Split('_')[0] + " " + title;
                    }
                    else
                    {
                        col.Header = title;
                    }

                    if (type == FieldDataType.PatientID)
                    {
                        // PatientID binds straight to the row without the sub-path prefix.
                        bindingPath = path;
                    }
                    else
                    {
                        bindingPath = subPathProperty + path;
                    }

                    col.Tag = bindingPath;
                    #endregion Set Binding and Tag

                    #region Set Visual Tree
                    DataTemplate newDataTemplate = new DataTemplate();

                    // The factory names matter: grid_Display binds its background to txt_Cell by
                    // ElementName, and getButtonVisibility finds the cell text with
                    // FindName("txt_Cell").
                    FrameworkElementFactory grid_Display = new FrameworkElementFactory(typeof(Grid), "grid_Display");
                    FrameworkElementFactory txt_Cell = new FrameworkElementFactory(typeof(TextBlock), "txt_Cell");
                    FrameworkElementFactory btn_Update = new FrameworkElementFactory(typeof(Button), "btn_Update");

                    // FindResource throws if MainWindow has no resource named btn_UpdateStyle.
                    btn_Update.SetValue(FrameworkElement.StyleProperty, mainWindow.FindResource("btn_UpdateStyle"));

                    Binding bindBackground = new Binding(bindingPath);
                    bindBackground.Path = new PropertyPath(bindingPath);
                    bindBackground.StringFormat = strFormat;

                    //set propertyBinding
                    MultiBinding mulitBind = new MultiBinding();
                    mulitBind.Converter = new ImportDisplay_MultiConverter();
                    mulitBind.ConverterParameter = "CellBackground";

                    // The order the bindings are added fixes the values array getCellBackground
                    // reads: [0] the TextBlock itself through Self, [1] the row's DataContext, [2]
                    // the nearest ListView's ItemsSource.
                    Binding elementBinding = new Binding(".");
                    elementBinding.RelativeSource = new RelativeSource(RelativeSourceMode.Self);

                    Binding dataObj = new Binding(".");

                    Binding collectionViewFilterBinding = new Binding("ItemsSource");
                    collectionViewFilterBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListView), 1);

                    // The fourth binding, to the cell's own value, makes the multi-binding run
                    // again whenever that value changes, so the background is recomputed.
                    Binding strBind = new Binding(bindingPath);

                    mulitBind.Bindings.Add(elementBinding);
                    mulitBind.Bindings.Add(dataObj);
                    mulitBind.Bindings.Add(collectionViewFilterBinding);
                    mulitBind.Bindings.Add(strBind);

                    txt_Cell.SetBinding(TextBlock.TextProperty, bindBackground);
                    if (type != FieldDataType.PatientID)
                    {
                        // PatientID cells get no highlight, because their background is never
                        // bound.
                        txt_Cell.SetValue(TextBlock.BackgroundProperty, mulitBind);
                    }
                    txt_Cell.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
                    txt_Cell.SetValue(Grid.ColumnProperty, 0);

                    Binding gridBackGroundBinding = new Binding("Background");
                    gridBackGroundBinding.ElementName = txt_Cell.Name;
                    // The grid copies the TextBlock's background, so the highlight also covers the
                    // button column, not just the text.
                    grid_Display.SetValue(Panel.BackgroundProperty, gridBackGroundBinding);

                    FrameworkElementFactory txtColDef = new FrameworkElementFactory(typeof(ColumnDefinition));
                    txtColDef.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star));

                    FrameworkElementFactory btnColDef = new FrameworkElementFactory(typeof(ColumnDefinition));
                    btnColDef.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Auto));

                    FrameworkElementFactory rowDefBackground = new FrameworkElementFactory(typeof(RowDefinition));
                    // The single row has a fixed height of 18 pixels, so every cell keeps the same
                    // height whatever the button style measures.
                    rowDefBackground.SetValue(RowDefinition.HeightProperty, new GridLength(18, GridUnitType.Pixel));

                    grid_Display.AppendChild(txt_Cell);
                    grid_Display.AppendChild(btn_Update);

                    grid_Display.AppendChild(txtColDef);
                    grid_Display.AppendChild(btnColDef);
                    grid_Display.AppendChild(rowDefBackground);

                    newDataTemplate.VisualTree = grid_Display;
                    #endregion Set Visual Tree

                    col.CellTemplate = newDataTemplate;
                    gridView.Columns.Add(col);
                }
            }

            return gridView;
        }

        /// <summary>
        /// Merges the up to three rows of one ImportData into a collection view. The rows are added
        /// in the order New, Existing, Updated, and null rows are skipped. Reading UpdatedData may
        /// create a clone of the existing row on first access.
        /// </summary>
        public object getCombinedList(ImportData obj, normeto.libs.Import.Import.ParentDataType dataType)
        {
            CollectionViewSource view = new CollectionViewSource();
            PropertyGroupDescription groupDescription = null;
            PropertyGroupDescription groupDescription2 = null;
            List<DataWrapper> dataSource = new List<DataWrapper>();

            if (obj.NewData != null)
            {
                dataSource.Add(obj.NewData);
            }
            if (obj.ExistingData != null)
            {
                dataSource.Add(obj.ExistingData);
            }
            if (obj.UpdatedData != null)
            {
                dataSource.Add(obj.UpdatedData);
            }

            var dSource = new List<object>();
            if (dataType == normeto.libs.Import.Import.ParentDataType.PatientInsurance)
            {
                // Grouping on PatIns.Index puts matching insurance entries from the new, existing
                // and updated patients in one group. Every row must be a PatientDataWrapper, or
                // the foreach cast throws.
                groupDescription = new PropertyGroupDescription("PatIns.Index");
                foreach (PatientDataWrapper pat in dataSource)
                {
                    dSource.AddRange(pat.PatInsurances);
                }
                view.Source = dSource;
            }
            else if (dataType == normeto.libs.Import.Import.ParentDataType.ContactLensPrescription || dataType == normeto.libs.Import.Import.ParentDataType.SpectaclePrescription)
            {
                // Groups are two levels deep: first the exam date with the time removed, then
                // RxGroup inside each date. getCellBackground relies on this depth when it
                // searches subgroups.
                groupDescription = new PropertyGroupDescription("Rx.Date");
                groupDescription.Converter = new GroupSortingConverter();
                groupDescription2 = new PropertyGroupDescription("Rx.RxGroup");

                foreach(PatientDataWrapper pat in dataSource)
                {
                    if (dataType == normeto.libs.Import.Import.ParentDataType.ContactLensPrescription)
                    {
                        dSource.AddRange(pat.PatContactLensRxes);
                    }
                    else if (dataType == normeto.libs.Import.Import.ParentDataType.SpectaclePrescription)
                    {
                        dSource.AddRange(pat.PatSpectacleRxes);
                    }
                }
                view.Source = dSource;
            }
            else
            {
                // The ungrouped branch is used for None, Patient and Appointment.
                view.Source = dataSource;
            }


            if (groupDescription != null)
            {
                view.GroupDescriptions.Add(groupDescription);
            }

            if (groupDescription2 != null)
            {
                view.GroupDescriptions.Add(groupDescription2);
            }
            // The returned ICollectionView is what the ListView's ItemsSource later passes back in
            // CellBackground mode.
            return view.View;
        }

        /// <summary>
        /// Colours one cell by comparing its property with the same property on the other rows of
        /// its group. The property path comes from the TextBlock's Text binding, so formatting does
        /// not affect the comparison.
        /// </summary>
        public object getCellBackground(object prop, object dataObj, ICollectionView collection)
        {
            Binding binding = BindingOperations.GetBinding(prop as DependencyObject, TextBlock.TextProperty);

            // When the view is not grouped, every row in the source is compared.
            IEnumerable<object> items = collection.SourceCollection.Cast<object>();
            if(collection.Groups != null && collection.Groups.Count > 0)
            {
                if(collection.GroupDescriptions.Count > 1)
                {
                    // With two group levels, every top-level group is searched for the first
                    // subgroup containing this row. That subgroup's items become the rows being
                    // compared.
                    items = collection.Groups
                       .SelectMany(g => ((CollectionViewGroup)g).Items.Where(subG => ((CollectionViewGroup)subG).Items.Contains(dataObj)))
                       .Cast<CollectionViewGroup>()
                       .ToList()
                       .First().Items;
                }
                else
                {
                    items = collection.Groups
                       .Where(g => ((CollectionViewGroup)g).Items.Contains(dataObj))
                       .Cast<CollectionViewGroup>()
                       .ToList()
                       .First().Items;
                }
                
            }


            // isNew stays true only when every row in scope is New; any Existing or Updated row
            // sets it to false for good. For example, [New] gives true and [New, Existing,
            // Updated] gives false. If a type appears more than once, the last row of that type is
            // the one kept.
            bool? isNew = null;
            object newDataObj = null;
            object existingDataObj = null;
            object updatedDataObj = null;

            foreach (object item in items)
            {
                normeto.libs.Import.Import.ImportType type = (normeto.libs.Import.Import.ImportType)item.GetType().GetProperty("ImportType").GetValue(item);

                if (type == normeto.libs.Import.Import.ImportType.New)
                {
                    if (isNew == null)
                    {
                        isNew = true;
                    }
                    newDataObj = item;
                }
                else
                {
                    if (type == normeto.libs.Import.Import.ImportType.Existing)
                    {
                        existingDataObj = item;
                    }
                    else if (type == normeto.libs.Import.Import.ImportType.Updated)
                    {
                        updatedDataObj = item;
                    }

                    isNew = false;
                }
            }

            if (isNew != null && (bool)isNew && dataObj == newDataObj)
            {
                // A New row with no matching existing record is shaded green.
                return new SolidColorBrush(Brushes.LightGreen.Color) { Opacity = 0.5 };
            }
            else if (existingDataObj != null && updatedDataObj != null && dataObj == updatedDataObj)
            {
                // Here the Updated row is compared with the Existing row at the same path; for
                // example, "Smith" against "Smyth" turns the updated cell green, and equal values
                // leave it transparent.
                object existingValue = MainWindow.FollowPropertyPath(existingDataObj, binding.Path.Path);
                object updatedValue = MainWindow.FollowPropertyPath(updatedDataObj, binding.Path.Path);

                if (!object.Equals(existingValue, updatedValue))
                {
                    return new SolidColorBrush(Brushes.LightGreen.Color) { Opacity = 0.5 };
                }

                return Brushes.Transparent;
            }
            else if (newDataObj != null && existingDataObj != null)
            {
                // The Existing row falls through to this branch, so when a New row is also
                // present, both the new and existing cells turn yellow wherever their values
                // differ.
                if (dataObj == newDataObj || dataObj == existingDataObj)
                {
                    object newValue = MainWindow.FollowPropertyPath(newDataObj, binding.Path.Path);
                    object existingValue = MainWindow.FollowPropertyPath(existingDataObj, binding.Path.Path);

                    if (!object.Equals(newValue, existingValue))
                    {
                        return new SolidColorBrush(Brushes.Yellow.Color) { Opacity = 0.5 };
                    }

                    return Brushes.Transparent;
                }
            }
            // Rows whose group contains only Existing and Updated rows, such as the Existing row
            // in that case, stay transparent.
            return Brushes.Transparent;
        }

        public object getButtonVisibility(DataWrapper dataWrap, Button button)
        {
            //not applicable to updated
            if (dataWrap.ImportType == normeto.libs.Import.Import.ImportType.Updated)
            {
                return Visibility.Collapsed;
            }

            //Get the Parent because its the only item with a datacontext
            FrameworkElement parent = WPF.FindAncestorOrSelf<ListViewItem>(button);
            // The ListViewItem's visual parent carries the CollectionViewGroup as DataContext when
            // the list is grouped.
            parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;

            //Only one item in the group means we are not grouped and showing the headers, thus we need to ONLY show the
            //button if we are specifying the ImportType
            if (parent.DataContext is CollectionViewGroup && ((CollectionViewGroup)parent.DataContext).Items.Count <= 2)
            {
                //Now make sure its only the import type in the group, not the second button
                if(dataWrap.ImportType == normeto.libs.Import.Import.ImportType.New)
                {
                    // The button's Grid holds the cell TextBlock; its Text binding path tells
                    // which column this is. In a group of two or fewer items, a New row shows the
                    // button only in the ImportType column, and every other row and column hides
                    // it.
                    var txt = ((button.Parent as Grid).FindName("txt_Cell") as TextBlock);
                    Binding b1 = BindingOperations.GetBinding(txt, TextBlock.TextProperty);
                    if(b1.Path.Path == "ImportType")
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
            // Ungrouped lists, and groups with more than two items, show the button on every
            // non-Updated row.
            return Visibility.Visible;
        }

        /// <summary>
        /// Hides an Updated row inside a group unless that group also holds a New row. For example,
        /// [Existing, Updated] collapses the updated row, while [New, Existing, Updated] keeps it.
        /// Every item in the group must be a DataWrapper for the cast inside Any.
        /// </summary>
        public object getListViewItemVisibility(DataWrapper dataWrapper, ICollectionView collection, ListViewItem viewItem)
        {
            FrameworkElement parentListViewItem = VisualTreeHelper.GetParent(viewItem) as FrameworkElement;

            if (dataWrapper.ImportType == normeto.libs.Import.Import.ImportType.Updated && parentListViewItem.DataContext is CollectionViewGroup)
            {
                if (!((CollectionViewGroup)parentListViewItem.DataContext).Items.Any(i => ((DataWrapper)i).ImportType == normeto.libs.Import.Import.ImportType.New))
                {
                    return Visibility.Collapsed;
                }
            }

            // Ungrouped rows, and any row that is not Updated, stay visible.
            return Visibility.Visible;
        }


        /// <summary>
        /// Converting back is not supported.
        /// </summary> 
        /// <param name="value">ViewModel type</param>
        /// <param name="targettype">The Model type</param>
        /// <param name="parameter">Additional parameter if required in the converter.</param>
        /// <param name="info">Any given Culture which is not used</param>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo info)
        {
            // Every mode here only produces display values, so there is nothing to write back to
            // the source.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Sorts on the date (Removes the time as the RX Date is static, while the exam date is different).
    /// </summary>
    public class GroupSortingConverter : IValueConverter
    {
        /// <summary>
        /// Converts the date to  NOTE that it removes TIME so the group by works better.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two exam timestamps on the same day at different hours map to the same midnight
            // value and so fall in one date group.
            if (value != null && value is DateTime)
            {
                return ((DateTime)value).Date;
            }
            // A null or non-DateTime value gives a null key, so all such rows share one group.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
