using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.Import;
using normeto.opti.utilities;
using VelteRix;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using static normeto.libs.Import.Import;
using System.Windows.Input;
using System.Windows.Data;
using NORMETO_WPF_UI.CustomBaseControls.SubControls;
using System.Globalization;
using System.Drawing;

namespace FenlaDex
{
    /// <summary>
    /// MainWindow for the screen view.
    /// </summary>
    public partial class MainWindow : Window
    {
        public ImportDisplay_View ImportDisplay_View { get; set; }

        hl7_record         hl7Rec       = null;
        EventHandler       importedEh   = null;
        DataWrapper        giData       = null;
        GroupItem          dragSource   = null;

        public MainWindow(hl7_record hl7Rec, List<DataWrapperPair<PatientDataWrapper>> patDataWrapPairList, List<DataWrapperPair<InsuranceDataWrapper>> insDataWrapPairList, 
                          List<DataWrapperPair<InsurancePlanDataWrapper>> insPlanDataWrapPairList, List<DataWrapperPair<AppointmentDataWrapper>> apptDataWrapPairList, EventHandler importedEh,
                            bool show, bool showDialog, bool allowSaveChanges, bool allowImportNew, ImportMethod importMethod)
        {
            InitializeComponent();

            // ImportDisplay_View and its Imports list must be filled before DataContext is set.
            // Neither raises change notifications, so later assignments or additions would not
            // appear on screen.
            ImportDisplay_View = new ImportDisplay_View();
            ImportDisplay_View.ImportMethod     = importMethod;
            ImportDisplay_View.AllowSaveChanges = allowSaveChanges;
            ImportDisplay_View.AllowImportNew   = allowImportNew;
            ImportDisplay_View.Imports          = new List<ImportData>();

            this.hl7Rec     = hl7Rec;
            this.importedEh = importedEh;

            if (ValneVo.NotNullOrEmpty(patDataWrapPairList))
            {
                foreach (var dataWrapperPair in patDataWrapPairList)
                {
                    ImportData importData = new ImportData();

                    importData.NewData      = dataWrapperPair.importDataWrap;
                    importData.ExistingData = dataWrapperPair.existingDataWrap;

                    ImportDisplay_View.Imports.Add(importData);
                }
            }

            if (ValneVo.NotNullOrEmpty(insDataWrapPairList))
            {
                foreach (var dataWrapperPair in insDataWrapPairList)
                {
                    ImportData importData = new ImportData();

                    importData.NewData      = dataWrapperPair.importDataWrap;
                    importData.ExistingData = dataWrapperPair.existingDataWrap;

                    ImportDisplay_View.Imports.Add(importData);
                }
            }

            if (ValneVo.NotNullOrEmpty(insPlanDataWrapPairList))
            {
                foreach (var dataWrapperPair in insPlanDataWrapPairList)
                {
                    ImportData importData = new ImportData();

                    importData.NewData      = dataWrapperPair.importDataWrap;
                    importData.ExistingData = dataWrapperPair.existingDataWrap;

                    ImportDisplay_View.Imports.Add(importData);
                }
            }

            if (ValneVo.NotNullOrEmpty(apptDataWrapPairList))
            {
                foreach (var dataWrapperPair in apptDataWrapPairList)
                {
                    ImportData importData = new ImportData();

                    importData.NewData      = dataWrapperPair.importDataWrap;
                    importData.ExistingData = dataWrapperPair.existingDataWrap;

                    ImportDisplay_View.Imports.Add(importData);
                }
            }

            this.Loaded += window_Loaded;
            //Will use MainWindow class as this for handling events.
            this.DataContext = this;
            // Closing fires on every close path, including after a successful save and after the
            // already-imported message.
            this.Closing += this_Closing;
            this.Loaded += window_Loaded;

            //Show the window if requested.
            if (show)
            {
                // ShowDialog blocks, so with showDialog the constructor returns only after the
                // window has closed.
                if (showDialog)
                    this.ShowDialog();
                else
                    this.Show();
            }
        }

        //Fill empty new values with the existing values (the existing record is preferred over data from the HL7).
        private void window_Loaded(object sender, EventArgs e)
        {
            SetValuePropertyFillEmpty(cntrl_Imports);
        }

        //Notify that the window is closing.
        private void this_Closing(object sender, CancelEventArgs e)
        {
            // Subscribers receive null event args and are notified whether or not anything was
            // saved.
            if(importedEh != null)
                importedEh(this, null);
        }

        //Read the current value of the cell whose context menu was clicked.
        public void useExisting_CellClick(object sender, RoutedEventArgs e)
        {
            UIElement parentObj = (MenuItem)sender;

            //Get binding and parent object.
            Binding binding = null;
            // A ContextMenu sits outside the cell's visual tree, so its PlacementTarget is used to
            // get back to the cell grid.
            parentObj = ElteVel.WPF.FindAncestorOrSelf<ContextMenu>(parentObj).PlacementTarget;
            if (parentObj is Grid)
            {
                Grid grid  = parentObj as Grid;
                // This relies on the cell template putting its TextBlock first, ahead of the
                // button.
                binding    = BindingOperations.GetBinding(grid.Children[0], TextBlock.TextProperty);

                //Get the current property value.
                FollowPropertyPath(grid.DataContext, binding.Path.Path);
            }
        }

        //Update combinations in a column that the user clicks to have the existing data entered.
        public void button_CellClick(object sender, RoutedEventArgs e)
        {
            UIElement parentObj = (Button)sender;

            //Get data, binding and parent object.
            Binding binding   = null;
            object dataObj    = null;
            parentObj         = ElteVel.WPF.FindAncestorOrSelf<Grid>(parentObj);
            if (parentObj is Grid)
            {
                Grid grid  = parentObj as Grid;
                binding    = BindingOperations.GetBinding(grid.Children[0], TextBlock.TextProperty);
                dataObj    = grid.DataContext;
            }

            //Update value in all rows.
            UpdateContent(dataObj, parentObj, binding);
        }

        //Update content of certain cells.
        public void UpdateContent(object dataObj, UIElement parentObj, Binding binding)
        {
                //Find container item of this column.
            ListViewItem contentContainer  = ElteVel.WPF.FindAncestorOrSelf<ListViewItem>(parentObj);
                //Find ListView that call was made from.
            ListView listView = ElteVel.WPF.FindAncestorOrSelf<ListView>(parentObj);

            //Get ListView collection to use for viewing relevant data.
            ICollectionView collectionView = listView.ItemsSource as ICollectionView;

            //Get all column data.
            IEnumerable<object> columns = collectionView.SourceCollection.Cast<object>();

            //Get only the relevant group items.
            if (collectionView.Groups != null && collectionView.Groups.Count > 0)
            {
                //If there are more than one group for each wrapper (the first level group will be the one with a single group item, 2 group items would be the group for each row).
                if (collectionView.GroupDescriptions.Count > 1)
                {
                    // With two grouping levels, this picks the second-level group holding the
                    // clicked item. First throws if no group contains it.
                    columns = collectionView.Groups.SelectMany(g => (g as CollectionViewGroup).Items.Where(subG => (subG as CollectionViewGroup).Items.Contains(dataObj))).Cast<CollectionViewGroup>().First().Items;
                }
                else
                {
                    columns = collectionView.Groups.Where(g => (g as CollectionViewGroup).Items.Contains(dataObj)).Cast<CollectionViewGroup>().First().Items;
                }
            }

            //Record value to use to copy.
            object value = null;
            //Get current value.
            value = FollowPropertyPath(dataObj, binding.Path.Path);

            //Update cell values for each row also.
            foreach (var column in columns)
            {
                //Don't use this item if this is a row item and not the property itself.
                if (column.GetType().GetProperty("ImportType") != null && (ImportType)column.GetType().GetProperty("ImportType").GetValue(column, null) == ImportType.New)
                {
                    //If changes should be made to all properties on every row or just to each row one at a time.
                    if (value is ImportType)
                    {
                        // Clicking the type column's "Use" button copies every cell of the clicked
                        // row into each New row.
                        SetValuePropertyAll(dataObj, column, listView, contentContainer);
                    }
                    else
                    {
                        // Any other cell copies just that one property into each New row.
                        SetValuePropertyPath(column, value, binding.Path.Path);
                    }
                }
            }
        }

        //Follow propertie (subproperties will be individually retrieved).
        public static object FollowPropertyPath(object value, string path)
        {
            var propertyNames = path.Split(new char[] { '.' });
            var type = value.GetType();

            //Traverse data structure.
            foreach (var propertyName in propertyNames)
            {
                // Each step looks up the name on the declared property type, not the runtime type.
                // A missing name leaves property null, and the next call throws.
                var property = type.GetProperty(propertyName);
                value        = property.GetValue(value, null);
                type         = property.PropertyType;
            }

            //If empty string reset to null.
            if (value is string && string.IsNullOrEmpty(value as string))
                value = null;

            //Return value of property in question.
            return value;
        }

        //Set value property using property path.
        public static void SetValuePropertyPath(object obj, object value, string path)
        {
            var propertyNames = path.Split(new char[] { '.' });
            var type = obj.GetType();

            //Traverse datastructure.
            foreach (var propertyName in propertyNames)
            {
                //Get property and type.
                var property = type.GetProperty(propertyName);
                //If at the last property we can set value.
                if (propertyName == propertyNames[propertyNames.Length - 1])
                {
                    // Convert.ChangeType cannot target Nullable<T>, so values are converted to the
                    // underlying type. For example, "42" becomes 42 for an int? property. String
                    // parsing follows the current culture and throws when the text does not
                    // convert. Null is passed through unconverted.
                    var conversionType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;

                    if (value != null)
                        value = Convert.ChangeType(value, conversionType);
                    property.SetValue(obj, value);
                }
                //If in the middle of the datastructure traverse down another layer.
                else
                {
                    // Intermediate objects are changed in place. An intermediate struct would be
                    // changed only as a boxed copy.
                    obj = property.GetValue(obj);
                    type = property.PropertyType;
                }
            }
        }

        //Set value of all properties in a grid row.
        public static void SetValuePropertyAll(object dataObj, object updateObj, ListView listView, ListViewItem item)
        {
            // Presenters are matched to columns by index. This assumes one templated
            // ContentPresenter per column, in column order.
            var presenters = ElteVel.WPF.GetVisualChildren<ContentPresenter>(item).Cast<ContentPresenter>().Where(c => c.ContentTemplate != null).ToList();
            GridViewColumnCollection gridViewColumns = (listView.View as GridView).Columns;
            for (int i = 0; i < gridViewColumns.Count; i++)
            {
                Grid    grid    = gridViewColumns[i].CellTemplate.FindName("grid_Display", presenters[i]) as Grid;
                Binding binding = BindingOperations.GetBinding(grid.FindName("txt_Cell") as TextBlock, TextBlock.TextProperty);

                var value = FollowPropertyPath(dataObj, binding.Path.Path);
                // The ImportType cell is skipped so that copying a row never changes the target
                // row's type.
                if(!(value is ImportType))
                    SetValuePropertyPath(updateObj, value, binding.Path.Path);
            }
        }

        //Group each row, see if any are a combination (i.e. has a New (HL7 entry) and Existing (database entry)), and fill any invalid, new data entries with the existing data (i.e. HL7 entry will become equal to database entry).
        public static void SetValuePropertyFillEmpty(ItemsControl itemsControl)
        {
            //For each group item.
            foreach (var item in itemsControl.Items)
            {
                List<ListView> listViews = new List<ListView>();
                // ContainerFromItem returns null for items whose container has not been generated
                // yet, which is why this runs from Loaded.
                ContentPresenter contentPresenter = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as ContentPresenter;
                // LoadContent builds a throwaway copy of the template just to learn the ListView
                // names. FindName then resolves those names against the real, generated presenter.
                foreach (ListView lv in ElteVel.WPF.GetLogicalChildren<ListView>(contentPresenter.ContentTemplate.LoadContent()))
                {
                    listViews.Add(contentPresenter.ContentTemplate.FindName(lv.Name, contentPresenter) as ListView);
                }

                //For each list view within this item.
                foreach (ListView lv in listViews)
                {
                    if (lv.Items != null && lv.Items.Count > 0)
                    {
                        GridViewColumnCollection gridViewColumns = (lv.View as GridView).Columns;
                        ICollectionView collectionView = lv.ItemsSource as ICollectionView;
                        List<IEnumerable<DataWrapper>> dataWrapperGroups = new List<IEnumerable<DataWrapper>>();

                        //Get the relevant DataWrapper types to look at (only those for each row).
                        if (collectionView.Groups != null && collectionView.Groups.Count > 0)
                        {
                            foreach (CollectionViewGroup collectionViewGroup in collectionView.Groups)
                            {
                                CollectionViewGroup cvg = collectionViewGroup;
                                if (cvg.Items.Count > 0)
                                {
                                    // This descends only through the first subgroup at each level,
                                    // so only the innermost first group of each top-level group is
                                    // examined.
                                    while (cvg.Items[0] is CollectionViewGroup)
                                    {
                                        cvg = cvg.Items[0] as CollectionViewGroup;
                                    }
                                    dataWrapperGroups.Add(cvg.Items.Cast<DataWrapper>());
                                }
                            }
                        }
                        else
                        {
                            dataWrapperGroups.Add(collectionView.SourceCollection.Cast<DataWrapper>());
                        }

                        //Fill the new entry's values with those of the existing entry (only where the existing value is set).
                        foreach (IEnumerable<DataWrapper> dataWrapperGroup in dataWrapperGroups)
                        {
                            // Filling happens only in a group that has an Existing and an Updated
                            // wrapper. That group must also hold a New wrapper, or First throws
                            // InvalidOperationException.
                            if (dataWrapperGroup.Any(d => d.ImportType == ImportType.Existing))
                            {
                                if (dataWrapperGroup.Any(d => d.ImportType == ImportType.Updated))
                                {
                                    DataWrapper existingDataWrap = dataWrapperGroup.First(d => d.ImportType == ImportType.Existing);
                                    DataWrapper newDataWrap      = dataWrapperGroup.First(d => d.ImportType == ImportType.New);

                                    for (int i = 0; i < gridViewColumns.Count; i++)
                                    {
                                        // Each column's Tag holds the property path of its cell,
                                        // and the type column is skipped.
                                        string headerPath = (gridViewColumns[i] as UI_WPF_GridViewColumn).Tag as string;
                                        if (headerPath != "ImportType")
                                        {
                                            var existingValue = FollowPropertyPath(existingDataWrap, headerPath);
                                            var newValue      = FollowPropertyPath(newDataWrap, headerPath);

                                            // Any set existing value overwrites the new value,
                                            // whether or not the new value was empty. Null and
                                            // empty existing values leave the new value unchanged.
                                            if (existingValue != null)
                                                SetValuePropertyPath(newDataWrap, existingValue, headerPath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnSaveChanges_Click(object sender, RoutedEventArgs e)
        {
            //This doesn't do anything.
        }

        private void btnImportNew_Click(object sender, RoutedEventArgs e)
        {
            //This doesn't do anything.
        }

        //Save changes to database as long as there were no errors.
        private void btnSaveAll_Click(object sender, RoutedEventArgs e)
        {
            //Track any errors.
            StringBuilder rebuildImportMessageErrors    = null;
            List<CrystalDataIdentifier> dataIdents      = null;
            NORMETOErrorTracker normetoErrTracker               = null;

            //Check if any records in existing data are locked.
            foreach (ImportData importData in ImportDisplay_View.Imports)
            {
                // Only entries that have new, existing and updated data are lock-checked and
                // saved. Entries missing any of the three are skipped in both loops.
                if (importData.NewData != null && importData.ExistingData != null && importData.UpdatedData != null)
                {
                    if (importData.ExistingData is PatientDataWrapper)
                    {
                        var patientDataWrap = importData.ExistingData as PatientDataWrapper;

                        //Check if patient record is locked.
                        string lockedBy = Admin.getRecordLockedBy(1, patientDataWrap.pat.acctid);
                        if (!string.IsNullOrEmpty(lockedBy))
                        {
                            // Every lock is collected before returning, so the message lists each
                            // locked patient and page at once.
                            NORMETOErrorTracker.addStr(ref normetoErrTracker, "Another user (Computer Name: " + lockedBy + ") is on the Patient Page for patient with acctid " + patientDataWrap.pat.acctid + ".", true);
                        }

                        //Check if records page is locked.
                        lockedBy = Admin.getRecordLockedBy(7, patientDataWrap.pat.acctid);
                        if (!string.IsNullOrEmpty(lockedBy))
                        {
                            NORMETOErrorTracker.addStr(ref normetoErrTracker, "Another user (Computer Name: " + lockedBy + ") is on the Records Page for patient with acctid " + patientDataWrap.pat.acctid + ".", true);
                        }
                    }
                }
            }

            //Return if any fatal errors were reported.
            if (NORMETOErrorTracker.containsFatalError(normetoErrTracker))
            {
                rebuildImportMessageErrors = new StringBuilder();
                rebuildImportMessageErrors.Append(normetoErrTracker.ErrorMsg);
                NORMETOLog.printToLog(rebuildImportMessageErrors.ToString());

                CustomMessageBox.ShowBox("Error", rebuildImportMessageErrors.ToString(), true);
                return;
            }

            //Otherwise save changes.
            foreach (ImportData importData in ImportDisplay_View.Imports)
            {
                if (importData.NewData != null && importData.ExistingData != null && importData.UpdatedData != null)
                {
                    // dataIdents and the error tracker accumulate across every entry. The loop
                    // keeps saving after an entry reports an error, and entries saved before a
                    // fatal error stay written.
                    importData.UpdatedData.Save(importData.NewData, importData.ExistingData, ref dataIdents, ref normetoErrTracker, ImportDisplay_View.ImportMethod);
                }
            }

            if (NORMETOErrorTracker.containsFatalError(normetoErrTracker))
            {
                rebuildImportMessageErrors = new StringBuilder();
                rebuildImportMessageErrors.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to save imported data.").Append(Environment.NewLine);
                rebuildImportMessageErrors.Append(normetoErrTracker.ErrorMsg);
                NORMETOLog.printToLog(rebuildImportMessageErrors.ToString());

                CustomMessageBox.ShowBox("Error", rebuildImportMessageErrors.ToString(), true);
                return;
            }

            //Set DataIdent for HL7, save it to the database, and flag it as processed.
            if (hl7Rec != null)
            {
                hl7Rec.crystalDataIdentList       = dataIdents;

                SqlColumn sqlColumn           = null;
                SqlColumnCollection sqlColumns  = new SqlColumnCollection();
                sqlColumns.disableAutoColumn    = true;
                sqlColumn                       =  ValneVo.SearchList_GetFirstMatching(new SqlColumn("processed"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns.setColumn(sqlColumn);

                // Only the processed column is re-read, so an import finished elsewhere since this
                // screen opened is detected without reloading the whole record.
                if (!hl7Rec.sqlSelect<hl7_record>(sqlColumns, null))
                {
                    rebuildImportMessageErrors = new StringBuilder();
                    rebuildImportMessageErrors.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to refresh hl7_record to check if it's already been imported.");
                    NORMETOLog.printToLog(rebuildImportMessageErrors.ToString());

                    CustomMessageBox.ShowBox("Error", rebuildImportMessageErrors.ToString(), true);
                    return;
                }

                // The data saved above is kept, but the record is not updated again, and the
                // window closes.
                if (hl7Rec.processed)
                {
                    rebuildImportMessageErrors = new StringBuilder();
                    rebuildImportMessageErrors.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("The data from this message has already been imported.");
                    NORMETOLog.printToLog(rebuildImportMessageErrors.ToString());

                    CustomMessageBox.ShowBox("Error", rebuildImportMessageErrors.ToString(), true);

                    this.Close();
                    return;
                }

                hl7Rec.processed                = true;
                // The record is serialized after the flag is set, so the stored xml carries
                // processed = true.
                hl7Rec.Xml                      = hl7Rec.serialize();

                SqlQueryConditionCollection sqlQueryConds  = new SqlQueryConditionCollection();
                sqlQueryConds.disableAutoColumn            = true;

                // sqlColumn still refers to "processed" at this point. It is reassigned to "xml"
                // only after this condition is built, so this line must stay before that
                // reassignment.
                sqlQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, true)));

                sqlColumn                                 =  ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, hl7Rec.xml)));

                if (!hl7Rec.sqlUpdate<hl7_record>(sqlQueryConds, null, false, false))
                {
                    rebuildImportMessageErrors = new StringBuilder();
                    rebuildImportMessageErrors.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update hl7_record as being imported.");
                    NORMETOLog.printToLog(rebuildImportMessageErrors.ToString());

                    CustomMessageBox.ShowBox("Error", rebuildImportMessageErrors.ToString(), true);
                    return;
                }
            }

            this.Close();
        }

        //Used to begin dragging the item.
        private void lv_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            dragSource = sender as GroupItem;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if ((e.OriginalSource as FrameworkElement).DataContext is DataWrapper)
                    giData = (e.OriginalSource as FrameworkElement).DataContext as DataWrapper;
                else
                    giData = null;

                if (giData != null)
                    DragDrop.DoDragDrop(dragSource, giData, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        //Used to allow the drop target to accept the drop event.
        private void lv_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
        }

        //Used to drop the item and make the change.
        private void lv_Drop(object sender, DragEventArgs e)
        {
            GroupItem listViewItem = sender as GroupItem;
            // The drag data is looked up by the runtime type of giData, so this relies on
            // lv_PreviewMouseDown having stored the dragged wrapper first.
            DataWrapper newDataWrap = e.Data.GetData(giData.GetType()) as DataWrapper;

            if (listViewItem.DataContext is CollectionViewGroup)
            {
                CollectionViewGroup collectionViewGroup = listViewItem.DataContext as CollectionViewGroup;

                CollectionViewGroup parentGroup = null;
                CollectionViewGroup childGroup  = collectionViewGroup;
                //Retrieve the parent group (which will have one group description and is the greatest parent of group we are currently looking at).
                while (parentGroup == null || parentGroup.Name.ToString() != "Root")
                {
                    // The walk climbs through the non-public Parent property of each group until
                    // it reaches the group whose Name is "Root". Only that root exposes the
                    // GroupDescriptions used below.
                    parentGroup = childGroup.GetType().GetProperty("Parent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(childGroup, null) as CollectionViewGroup;
                    childGroup  = parentGroup ?? childGroup;
                }

                //Use group description to know which property to update.
                ICollection<GroupDescription> groupDescriptions = parentGroup.GetType().GetProperty("GroupDescriptions", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty).GetValue(parentGroup) as ICollection<GroupDescription>;
                if (groupDescriptions.Count > 0)
                {
                    string propertyPath = (groupDescriptions.First() as PropertyGroupDescription).PropertyName;
                    // This sets the dropped wrapper's grouping property (ImportType here) to the
                    // target group's Name, which moves the row into that group. For example,
                    // dropping a New row onto the Existing group sets its ImportType to Existing.
                    SetValuePropertyPath(newDataWrap, collectionViewGroup.Name, propertyPath);
                }
            }
        }

        //Don't allow the mouse wheel scroll of the window to scroll the ListView.
        private void scroll_ExpandedInfo_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Handling this stops enclosing scroll viewers from jumping to a row when it is
            // clicked or focused.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Converter for handling binding changes on screen element.
    /// </summary>
    public class ImportDisplay_Converter : IValueConverter
    {
        //Convert values of binding to an object.
        public object Convert(object value, Type targettype, object parameter, System.Globalization.CultureInfo info)
        {
            // The bound value is ignored. Only the "DisplayWarning" parameter yields an image, and
            // any other parameter gives null.
            if (parameter is string)
            {
                if (((string)parameter) == "DisplayWarning")
                {
                    return getIcon(System.Drawing.SystemIcons.Warning);
                }
            }

            return null;
        }
        
        //Get the WPF object for a .NET Icon.
        public object getIcon(Icon icon)
        {
            return IconUtilities.ToImageSource(icon);
        }

        //Convert an object back.
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo info)
        {
            // The bindings using this converter are one-way only.
            throw new NotSupportedException();
        }
    }
}
