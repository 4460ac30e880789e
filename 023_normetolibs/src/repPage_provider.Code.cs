/*
 * Models several HL7 composite data types as records for a provider report page, each with public
 * fields and, on most, a verify method that sets the inherited complete flag. Each static
 * SetStatusLabel follows one pattern: it paints a status label green "Set" or red "Not Set" from
 * the caller's flag, then writes the record's parts into a value control, joined with ^, or "None"
 * when nothing is present. Types used in user lists build a ListViewItem whose Tag is the record
 * itself. Their nested SubUserListItemEdit classes open a repPage_providerAdd dialog to add or
 * edit an item. HL7_ID also serves inside HL7_EI and HL7_XON as a coded sub-field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using normeto.opti.utilities;
using ElteVel;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// This class provides implementations of static and instance members for handling the data
    /// of a given HL7_ID.  A HL7_ID is composed of a simple string value.
    /// 
    /// Static Functions:
    /// - printListOf(List<HL7_ID> list): Creates a string with values from the provided list with no
    /// accompanying object types.
    /// - SetStatusLabel(bool, HL7_ID, Label, Control): Sets the text of a label to indicate that
    /// the values in the HL7_ID are complete based on the provided boolean and displays the values of the 
    /// HL7_ID in the provided control.
    /// 
    /// Instance Functions:
    /// - getListViewItem(List<ColumnHeader>, List<Object>): Constructs a listviewitem from the specified columns.
    /// </summary>
    [Serializable]
    public class HL7_ID : Record, IUserListItem, IEquatable<HL7_ID>
    {
        /// <summary>
        /// The only data this record holds; verify, equality, printListOf, SetStatusLabel and
        /// getListViewItem all read this one string.
        /// </summary>
        public string value;

        /// <summary>
        /// Leaves value null, so verify reports incomplete until a value is assigned.
        /// </summary>
        public HL7_ID() { }

        #region IEquatable<HL7_ID> Members

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns false for null or for any object that is not an HL7_ID, and otherwise hands off
        /// to the typed overload, so comparison ends up in the static Equals.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null)
                return false;
            if (!(other is HL7_ID))
                return false;
            return Equals((HL7_ID)other);
        }

        /// <summary>
        /// A null argument is rejected here; otherwise both sides go to the static Equals.
        /// </summary>
        public bool Equals(HL7_ID other)
        {
            if (other == null)
                return false;
            return HL7_ID.Equals(this, other);
        }

        /// <summary>
        /// Two null references are equal, and one null against a non-null is not. Otherwise only
        /// value is compared with string.Equals. Two records whose value is null compare equal, but
        /// null against "" does not.
        /// </summary>
        public static bool Equals(HL7_ID a, HL7_ID b)
        {
            if (a == null && b == null)
                return true;
            if ((a == null && b != null) || (a != null && b == null))
                return false;
            return string.Equals(a.value, b.value);
        }

        #endregion

        /// <summary>
        /// Writes the result into the inherited complete field as well as returning it: null or ""
        /// gives false, and "X" gives true.
        /// </summary>
        public override bool verify()
        {
            complete = !string.IsNullOrEmpty(value);
            return complete;
        }
        
        /// <summary>
        /// Creates a string with the values from the provided list with no accompanying object types.
        /// </summary>
        /// <param name="list">A generic list of HL7_ID objects.</param>
        /// <returns>A string with the values from the provided list with no accompanying object types.</returns>
        public static string printListOf(List<HL7_ID> list)
        {
            // Builds a comma-separated list of values, with "BLANK" standing in for empty ones.
            // For values "A", "" and "B" the result is "A, BLANK, B". When the list check fails,
            // nothing is appended and "" is returned.
            StringBuilder sb = new StringBuilder();
            if (ValneVo.NotNullOrEmpty(list))
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    HL7_ID tmp = list[i];
                    // The separator goes before every item except the first, so no trailing comma
                    // is produced.
                    if (i != 0)
                        sb.Append(", ");
                    if (!string.IsNullOrEmpty(tmp.value))
                        sb.Append(tmp.value);
                    else
                        sb.Append("BLANK");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sets the text of a label to indicate that the values in the HL7_ID are complete
        /// based on the provided boolean and displays the values of the HL7_ID in the provided
        /// control.
        /// </summary>
        /// <param name="complete">A boolean that indicates whether the values in the HL7_ID are complete.</param>
        /// <param name="id">The HL7_ID object whose value is displayed.</param>
        /// <param name="statusLbl">The label that indicates whether the values in the HL7_ID are set.</param>
        /// <param name="valueCtrl">The control that displays the value in the object.</param>
        public static void SetStatusLabel(bool complete, HL7_ID id, Label statusLbl, Control valueCtrl)
        {
            // The label text and colour depend only on the complete argument, not on id. The label
            // can therefore disagree with the value shown below it if the caller passes a stale
            // flag.
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            // Shows id.value, or "None" when id is null or its value is empty. Either control may
            // be null, and that part is then skipped.
            if (valueCtrl != null)
            {
                StringBuilder sb = new StringBuilder();
                if (id != null && !string.IsNullOrEmpty(id.value))
                    sb.Append(id.value);
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Constructs a listviewitem from the specified columns.
        /// </summary>
        /// <param name="columns">A list of listview columns.</param>
        /// <param name="objList">A list of objects that could be passed in to build the listviewitem.</param>
        /// <returns>A listviewitem made up of the values that exist in the object.</returns>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            // Returns null rather than an item when the columns fail the check, so callers must
            // handle a null result.
            if (!ValneVo.NotNullOrEmpty(columns))
                return null;

            // make a copy
            List<ColumnHeader> columnsCopy = ValneVo.getNewList(columns);
            // sort list
            ValneVo.Sort(ref columnsCopy, NORMETOColumnHeader.CompareName());

            // Sub-item order is fixed as value first, then desc, whatever order the columns have.
            // If only a "desc" column is present, the description becomes the first and only
            // string.
            List<string> strs = new List<string>();

            // value column
            ColumnHeader tmpColHdr = new ColumnHeader() { Name = "value" };
            // Columns are found by name with the same comparer used to sort the copy. Any column
            // named "value" adds this.value, with null turned into "".
            if (ValneVo.SearchList_GetFirstMatching(tmpColHdr, columnsCopy, NORMETOColumnHeader.CompareName()) != null)
                ValneVo.Add(ref strs, (this.value != null) ? this.value : string.Empty);

            // description column
            tmpColHdr = new ColumnHeader() { Name = "desc" };
            if (ValneVo.SearchList_GetFirstMatching(tmpColHdr, columnsCopy, NORMETOColumnHeader.CompareName()) != null)
            {
                string desc = string.Empty;

                // Scans objList for SelectableItem arrays, skipping nulls and other types. When
                // several arrays are present, the last one wins because each match overwrites
                // selectList.
                SelectableItem[] selectList = null;
                if (ValneVo.NotNullOrEmpty(objList))
                {
                    foreach (Object obj in objList)
                    {
                        if (obj == null || !(obj is SelectableItem[]))
                            continue;
                        selectList = (SelectableItem[])obj;
                    }
                }

                // Without a SelectableItem array, desc stays "". Otherwise the text is looked up
                // by this record's value through SelectableItem.getText.
                if (selectList != null)
                    desc = SelectableItem.getText(selectList, value);
                ValneVo.Add(ref strs, desc);
            }

            // construct the list view item
            ListViewItem tmp = new ListViewItem(strs.ToArray());
            // Tagging the item with this record lets list code map a selected row back to its
            // HL7_ID.
            tmp.Tag = this;

            return tmp;
        }
        
        public class SubUserListItemEdit : UserListItemEdit
        {
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings) : base(listCtrlSettings, editFormSettings) { }

            /// <summary>
            /// Opens the add/edit dialog for the current item. An item that is not an HL7_ID is
            /// treated as absent, so the action becomes Added. editFormSettings must be a
            /// repPage_providerAdd.Settings, or the cast throws InvalidCastException.
            /// </summary>
            protected override void showDialogEditForm()
            {
                // get the current item
                HL7_ID itemOrig = null;
                if (item != null)
                    if (item is HL7_ID)
                        itemOrig = (HL7_ID)item;
                // determine the type of action
                if (itemOrig == null)
                    itemAction = ItemAction.Added;
                else
                    itemAction = ItemAction.Edited;
                // display the form
                repPage_providerAdd form = new repPage_providerAdd((repPage_providerAdd.Settings)editFormSettings, itemOrig, null);
                // check the result
                if (form.ShowDialog().Equals(DialogResult.Cancel))
                {
                    // Cancel resets the action to None and leaves item untouched. Any other dialog
                    // result counts as accepted, and item is replaced by the form's Item.
                    itemAction = ItemAction.None;
                    return;
                }
                // create the item to hold the values
                item = (IUserListItem)form.Item;
            }
        }
    }

    /// <summary>
    /// Holds a list of strings, of which only the first entry is ever verified, displayed or
    /// listed. Unlike most types here, it carries no Serializable attribute.
    /// </summary>
    public class HL7_CM : Record, IUserListItem
    {
        public List<string> valueList;

        public HL7_CM() { }

        public override bool verify()
        {
            // Complete only when the list passes the helper check and its first entry is
            // non-empty. For ["", "Y"] this gives false even though a later entry has text.
            complete = (ValneVo.NotNullOrEmpty(valueList) && !string.IsNullOrEmpty(valueList[0]));
            return complete;
        }

        public static void SetStatusLabel(bool complete, HL7_CM cm, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                StringBuilder sb = new StringBuilder();
                // Shows valueList[0], or "None" when the record is null, the list fails the check,
                // or the first entry is empty. Later entries are never shown.
                if (cm != null && ValneVo.NotNullOrEmpty(cm.valueList) && !string.IsNullOrEmpty(cm.valueList[0]))
                    sb.Append(cm.valueList[0]);
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Apart from requiring columns to pass the check, column names are ignored. The item
        /// always gets exactly one string, valueList[0] or "". For ["X", "Y"] the single sub-item
        /// is "X".
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns))
                return null;

            List<string> strs = new List<string>();
            string value = string.Empty;
            if(ValneVo.NotNullOrEmpty(valueList))
                value = valueList[0];
            strs.Add(value);

            ListViewItem tmp = new ListViewItem(strs.ToArray());
            tmp.Tag = this;

            return tmp;
        }

        public class SubUserListItemEdit : UserListItemEdit
        {
            /// <summary>
            /// Unlike the other two SubUserListItemEdit constructors, this one takes
            /// repPage_providerAdd.Settings directly. The cast inside showDialogEditForm therefore
            /// matches what was passed in.
            /// </summary>
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, repPage_providerAdd.Settings editFormSettings) : base(listCtrlSettings, editFormSettings) { }

            protected override void showDialogEditForm()
            {
                // get the current item
                HL7_CM itemOrig = null;
                if (item != null)
                    if (item is HL7_CM)
                        itemOrig = (HL7_CM)item;
                // determine the type of action
                if (itemOrig == null)
                    itemAction = ItemAction.Added;
                else
                    itemAction = ItemAction.Edited;
                // display the form
                repPage_providerAdd form = new repPage_providerAdd((repPage_providerAdd.Settings)editFormSettings, itemOrig, null);
                // check the result
                if (form.ShowDialog().Equals(DialogResult.Cancel))
                {
                    // Cancel leaves item as it was and clears the action; otherwise the form's
                    // Item replaces it.
                    itemAction = ItemAction.None;
                    return;
                }
                // create the item to hold the values
                item = (IUserListItem)form.Item;
            }
        }
    }

    /// <summary>
    /// A coded element with a primary identifier, text and coding system, plus alternate versions
    /// of the three. Only identifier decides completeness.
    /// </summary>
    [Serializable]
    public class HL7_CE : Record
    {
        public string identifier;
        public string text;
        public string codingSystem;
        public string alternateIdentifier;
        public string alternateText;
        public string alternateCodingSystem;

        public HL7_CE() { }

        public override bool verify()
        {
            // Text or alternate fields alone do not make the record complete; identifier must be
            // non-empty.
            complete = !string.IsNullOrEmpty(identifier);
            return complete;
        }

        public static void SetStatusLabel(bool complete, HL7_CE ce, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                StringBuilder sb = new StringBuilder();
                // Any one of the six fields being non-empty makes the value control show the
                // joined parts instead of "None". With identifier empty but text set, the value is
                // shown even if verify reported incomplete.
                if (ce != null && (!string.IsNullOrEmpty(ce.identifier) || !string.IsNullOrEmpty(ce.text) || !string.IsNullOrEmpty(ce.codingSystem) || !string.IsNullOrEmpty(ce.alternateIdentifier) || !string.IsNullOrEmpty(ce.alternateText) || !string.IsNullOrEmpty(ce.alternateCodingSystem)))
                {
                    // strs starts null and is passed by ref. The helper receives each field at its
                    // fixed index: identifier 0, text 1, codingSystem 2, then the three alternate
                    // fields at 3 to 5.
                    List<string> strs = null;
                    ValneVo.setStrValueAtIndex(ref strs, ce.identifier, 0);
                    ValneVo.setStrValueAtIndex(ref strs, ce.text, 1);
                    ValneVo.setStrValueAtIndex(ref strs, ce.codingSystem, 2);
                    ValneVo.setStrValueAtIndex(ref strs, ce.alternateIdentifier, 3);
                    ValneVo.setStrValueAtIndex(ref strs, ce.alternateText, 4);
                    ValneVo.setStrValueAtIndex(ref strs, ce.alternateCodingSystem, 5);
                    sb.Append(NORMETOString.getStrFromList(strs, "^"));
                }
                else
                {
                    sb.Append("None");
                }
                valueCtrl.Text = sb.ToString();
            }
        }
    }

    /// <summary>
    /// A person or place location made of nine parts, one of which is a HierarchicalDesignator for
    /// the facility.
    /// </summary>
    public class HL7_PL : Record
    {
        public string pointOfCare;
        public string room;
        public string bed;

        /// <summary>
        /// The facility of location of the HL7 data
        /// </summary>
        public HierarchicalDesignator facility;
        public string locationStatus;
        public string personLocationType;
        public string building;
        public string floor;
        public string locationDescription;

        public HL7_PL() { }

        public override bool verify()
        {
            // Complete when any string part is non-empty or the facility verifies through
            // Record.verify. All terms are joined by OR, so the inner parentheses do not change
            // the result.
            complete = (!string.IsNullOrEmpty(pointOfCare) || !string.IsNullOrEmpty(room) || !string.IsNullOrEmpty(bed) || Record.verify<HierarchicalDesignator>(facility) || !string.IsNullOrEmpty(locationStatus) || !string.IsNullOrEmpty(personLocationType) || !string.IsNullOrEmpty(building) || !string.IsNullOrEmpty(floor)) || !string.IsNullOrEmpty(locationDescription);
            return complete;
        }

        public static void SetStatusLabel(bool complete, HL7_PL pl, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                // value
                List<string> strs = null;
                // ptsExist starts false and is passed by ref to each helper call. The joined text
                // replaces "None" only if it ends true, and a null pl leaves it false.
                bool ptsExist = false;
                if (pl != null)
                {
                    // point of care
                    ValneVo.setStrValueAtIndex(ref strs, pl.pointOfCare, 0, ref ptsExist);
                    // room
                    ValneVo.setStrValueAtIndex(ref strs, pl.room, 1, ref ptsExist);
                    // bed
                    ValneVo.setStrValueAtIndex(ref strs, pl.bed, 2, ref ptsExist);
                    // Facility
                    if (pl.facility != null)
                    {
                        // The facility's three parts are first joined with a backslash and then
                        // placed as a single string at slot 3. That slot call omits ptsExist
                        // because the facility parts were already reported through their own
                        // calls.
                        List<string> facilitySt = null;
                        ValneVo.setStrValueAtIndex(ref facilitySt, pl.facility.NamespaceId, 0, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref facilitySt, pl.facility.UniversalId, 1, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref facilitySt, pl.facility.UniversalIdType, 2, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref strs, NORMETOString.getStrFromList(facilitySt, "\\"), 3);
                    }
                    // locationstatus
                    ValneVo.setStrValueAtIndex(ref strs, pl.locationStatus, 4, ref ptsExist);
                    // personlocationtype
                    ValneVo.setStrValueAtIndex(ref strs, pl.personLocationType, 5, ref ptsExist);
                    // building
                    ValneVo.setStrValueAtIndex(ref strs, pl.building, 6, ref ptsExist);
                    // floor
                    ValneVo.setStrValueAtIndex(ref strs, pl.floor, 7, ref ptsExist);
                    // locationDescription
                    ValneVo.setStrValueAtIndex(ref strs, pl.locationDescription, 8, ref ptsExist);
                }
                // Slots run 0 to 8 in the order pointOfCare, room, bed, facility, locationStatus,
                // personLocationType, building, floor, locationDescription, and are then joined
                // with ^.
                StringBuilder sb = new StringBuilder();
                if (ptsExist)
                    sb.Append(NORMETOString.getStrFromList(strs, "^"));
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }
    }

    /// <summary>
    /// Carries the same location parts as HL7_PL plus a person name and optional start and end
    /// times. No verify override is declared here.
    /// </summary>
    [Serializable]
    public class HL7_CM_NDL : Record, IUserListItem
    {
        public string pointOfCare;
        public string room;
        public string bed;
        public string locationStatus;
        public string personLocationType;
        public string building;
        public string floor;
        public string locationDescription;

        /// <summary>
        /// The facility of origin of the HL7 data
        /// </summary>
        public HierarchicalDesignator facility;
        public ExtendedCompositePerson name;

        /// <summary>
        /// Each timestamp has a separate enabled flag. The flag and the nullable value are written
        /// independently by getListViewItem, so either can be set without the other.
        /// </summary>
        public bool startDateTimeEnabled;
        public DateTime? startDateTime; // start date at which the next assignment begins

        public bool endDateTimeEnabled;
        public DateTime? endDateTime; // end date at which the next assignment ends

        public HL7_CM_NDL() { }

        /// <summary>
        /// Shows only the nine location parts, in the same layout and separators as HL7_PL. name,
        /// the enabled flags and the dates never appear in the value control.
        /// </summary>
        public static void SetStatusLabel(bool complete, HL7_CM_NDL cm, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                List<string> strs = null;
                bool ptsExist = false;
                if (cm != null)
                {
                    // point of care
                    ValneVo.setStrValueAtIndex(ref strs, cm.pointOfCare, 0, ref ptsExist);
                    // room
                    ValneVo.setStrValueAtIndex(ref strs, cm.room, 1, ref ptsExist);
                    // bed
                    ValneVo.setStrValueAtIndex(ref strs, cm.bed, 2, ref ptsExist);
                    // Facility
                    if (cm.facility != null)
                    {
                        List<string> facilitySt = null;
                        ValneVo.setStrValueAtIndex(ref facilitySt, cm.facility.NamespaceId, 0, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref facilitySt, cm.facility.UniversalId, 1, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref facilitySt, cm.facility.UniversalIdType, 2, ref ptsExist);
                        // In this display the facility sits at slot 3 and is joined with a
                        // backslash. getListViewItem instead puts it at slot 8 joined with &.
                        ValneVo.setStrValueAtIndex(ref strs, NORMETOString.getStrFromList(facilitySt, "\\"), 3);
                    }
                    // locationstatus
                    ValneVo.setStrValueAtIndex(ref strs, cm.locationStatus, 4, ref ptsExist);
                    // personlocationtype
                    ValneVo.setStrValueAtIndex(ref strs, cm.personLocationType, 5, ref ptsExist);
                    // building
                    ValneVo.setStrValueAtIndex(ref strs, cm.building, 6, ref ptsExist);
                    // floor
                    ValneVo.setStrValueAtIndex(ref strs, cm.floor, 7, ref ptsExist);
                    // locationDescription
                    ValneVo.setStrValueAtIndex(ref strs, cm.locationDescription, 8, ref ptsExist);
                }
                StringBuilder sb = new StringBuilder();
                if (ptsExist)
                    sb.Append(NORMETOString.getStrFromList(strs, "^"));
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Builds a single-string row from a "value" column only. When columns pass the check but
        /// none is named "value", the item is created with no strings.
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns))
                return null;

            // make a copy
            List<ColumnHeader> columnsCopy = ValneVo.getNewList(columns);
            // sort list
            ValneVo.Sort(ref columnsCopy, NORMETOColumnHeader.CompareName());

            List<string> strs = new List<string>();

            // value column
            ColumnHeader tmpColHdr = new ColumnHeader() { Name = "value" };
            if (ValneVo.SearchList_GetFirstMatching(tmpColHdr, columnsCopy, NORMETOColumnHeader.CompareName()) != null) {
                List<string> strs2 = null;
                // Layout: slots 0 to 7 hold the eight location strings, 8 the facility, 9 the
                // name, 10 and 11 the start flag and time, and 12 and 13 the end flag and time.
                ValneVo.setStrValueAtIndex(ref strs2, pointOfCare, 0);
                ValneVo.setStrValueAtIndex(ref strs2, room, 1);
                ValneVo.setStrValueAtIndex(ref strs2, bed, 2);
                ValneVo.setStrValueAtIndex(ref strs2, locationStatus, 3);
                ValneVo.setStrValueAtIndex(ref strs2, personLocationType, 4);
                ValneVo.setStrValueAtIndex(ref strs2, building, 5);
                ValneVo.setStrValueAtIndex(ref strs2, floor, 6);
                ValneVo.setStrValueAtIndex(ref strs2, locationDescription, 7);
                List<string> subList = null;
                if (facility != null) {
                    ValneVo.setStrValueAtIndex(ref subList, facility.NamespaceId, 0);
                    ValneVo.setStrValueAtIndex(ref subList, facility.UniversalId, 1);
                    ValneVo.setStrValueAtIndex(ref subList, facility.UniversalIdType, 2);
                }
                // The facility is joined with &. When facility is null, subList stays null and
                // that null list is passed to getStrFromList for slot 8.
                ValneVo.setStrValueAtIndex(ref strs2, NORMETOString.getStrFromList(subList, "&"), 8);
                // Clearing subList before the name parts stops them from being written into the
                // list that already holds the facility parts.
                subList = null;
                if (name != null) {
                    ValneVo.setStrValueAtIndex(ref subList, name.IdNumber, 0);
                    // LastName is an object of its own, so it is checked before Surname is read;
                    // slot 1 is then left unset.
                    if (name.LastName != null)
                        ValneVo.setStrValueAtIndex(ref subList, name.LastName.Surname, 1);
                    ValneVo.setStrValueAtIndex(ref subList, name.FirstName, 2);
                    ValneVo.setStrValueAtIndex(ref subList, name.GivenNamesOther, 3);
                    ValneVo.setStrValueAtIndex(ref subList, name.Prefix, 4);
                    ValneVo.setStrValueAtIndex(ref subList, name.Suffix, 5);
                    ValneVo.setStrValueAtIndex(ref subList, name.IdType, 6);
                }
                ValneVo.setStrValueAtIndex(ref strs2, NORMETOString.getStrFromList(subList, "&"), 9);
                // bool.ToString writes "True" or "False", so the enabled flags always fill slots
                // 10 and 12, while a null date leaves slot 11 or 13 unset.
                ValneVo.setStrValueAtIndex(ref strs2, startDateTimeEnabled.ToString(), 10);
                // "yyyyMMddhhmmtt" uses a 12-hour clock plus the current culture's AM/PM
                // designator. A time of 14:05 yields 0205 followed by the PM designator.
                if (startDateTime != null)
                    ValneVo.setStrValueAtIndex(ref strs2, startDateTime.Value.ToString("yyyyMMddhhmmtt"), 11);
                ValneVo.setStrValueAtIndex(ref strs2, endDateTimeEnabled.ToString(), 12);
                if (endDateTime != null)
                    ValneVo.setStrValueAtIndex(ref strs2, endDateTime.Value.ToString("yyyyMMddhhmmtt"), 13);
                // All fourteen slots are joined with ^ into one string, which becomes the row's
                // only sub-item.
                ValneVo.Add(ref strs, NORMETOString.getStrFromList(strs2, "^"));
            }

            // construct the list view item
            ListViewItem tmp = new ListViewItem(strs.ToArray());
            tmp.Tag = this;

            return tmp;
        }

        public class SubUserListItemEdit : UserListItemEdit
        {
            /// <summary>
            /// The settings are accepted as UISettings and cast to repPage_providerAdd.Settings
            /// only when the dialog opens. Any other settings type fails there with
            /// InvalidCastException.
            /// </summary>
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings) : base(listCtrlSettings, editFormSettings) { }

            protected override void showDialogEditForm()
            {
                // get the current item
                HL7_CM_NDL itemOrig = null;
                if (item != null)
                    if (item is HL7_CM_NDL)
                        itemOrig = (HL7_CM_NDL)item;
                // determine the type of action
                if (itemOrig == null)
                    itemAction = ItemAction.Added;
                else
                    itemAction = ItemAction.Edited;
                // display the form
                repPage_providerAdd form = new repPage_providerAdd((repPage_providerAdd.Settings)editFormSettings, itemOrig, null);
                // check the result
                if (form.ShowDialog().Equals(DialogResult.Cancel))
                {
                    // Cancel resets the action to None and keeps the current item; any other
                    // result takes the form's Item.
                    itemAction = ItemAction.None;
                    return;
                }
                // create the item to hold the values
                item = (IUserListItem)form.Item;
            }
        }
    }

    /// <summary>
    /// Pairs the parent's placer and filler order numbers, each an HL7_EI.
    /// </summary>
    [Serializable]
    public class HL7_CM_EIP : Record
    {
        /// <summary>
        /// Placer Order Number: Parent’s numbers (EI)
        /// </summary>
        public HL7_EI parentsPlacerOrderNumber;

        /// <summary>
        /// Filler Order Number: Parent’s numbers (EI)
        /// </summary>
        public HL7_EI parentsFillerOrderNumber;

        public HL7_CM_EIP() { }

        public override bool verify()
        {
            // Complete when either order number verifies through the generic Record.verify, so one
            // of the two is enough.
            complete = verify<HL7_EI>(parentsPlacerOrderNumber) || verify<HL7_EI>(parentsFillerOrderNumber);
            return complete;
        }

        public static void SetStatusLabel(bool complete, HL7_CM_EIP cmeip, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                // value
                List<string> strs = null;
                bool ptsExist = false;
                if (cmeip != null)
                {
                    // parentsPlacerOrderNumber
                    if (cmeip.parentsPlacerOrderNumber != null)
                    {
                        // The placer number's four EI parts are joined with & and placed at slot
                        // 0. universalIdType contributes its HL7_ID value only when it is not
                        // null.
                        List<string> tmpStrs = null;
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsPlacerOrderNumber.entityIdentifier, 0, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsPlacerOrderNumber.namespaceId, 1, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsPlacerOrderNumber.universalId, 2, ref ptsExist);
                        if (cmeip.parentsPlacerOrderNumber.universalIdType != null)
                            ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsPlacerOrderNumber.universalIdType.value, 3, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref strs, NORMETOString.getStrFromList(tmpStrs, "&"), 0);
                    }
                    // parentsFillerOrderNumber
                    if (cmeip.parentsFillerOrderNumber != null)
                    {
                        // The filler number is built the same way and goes to slot 1. The two
                        // slots are then joined with ^ only if some part reported through
                        // ptsExist.
                        List<string> tmpStrs = null;
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsFillerOrderNumber.entityIdentifier, 0, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsFillerOrderNumber.namespaceId, 1, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsFillerOrderNumber.universalId, 2, ref ptsExist);
                        if (cmeip.parentsFillerOrderNumber.universalIdType != null)
                            ValneVo.setStrValueAtIndex(ref tmpStrs, cmeip.parentsFillerOrderNumber.universalIdType.value, 3, ref ptsExist);
                        ValneVo.setStrValueAtIndex(ref strs, NORMETOString.getStrFromList(tmpStrs, "&"), 1);
                    }
                }
                StringBuilder sb = new StringBuilder();
                if (ptsExist)
                    sb.Append(NORMETOString.getStrFromList(strs, "^"));
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }
    }
    /// <summary>
    /// Entity identifier (EI)
    /// </summary>
    [Serializable]
    public class HL7_EI : Record
    {
        /// <summary>
        /// Entity Identifier
        /// </summary>
        public string entityIdentifier;

        /// <summary>
        /// NamespaceId
        /// </summary>
        public string namespaceId;

        /// <summary>
        /// UniversalId
        /// </summary>
        public string universalId;

        /// <summary>
        /// UniversalIdType (HL70301)
        /// </summary>
        public HL7_ID universalIdType;

        public HL7_EI() { }
        /// <summary>
        /// Passes the owning record to the Record base constructor; the parameterless form above
        /// leaves that to the base default.
        /// </summary>
        public HL7_EI(Record parent) : base(parent) { }

        public override bool verify()
        {
            // Complete when entityIdentifier or namespaceId is non-empty, or universalId is
            // non-empty. Only universalIdType set gives false, and namespaceId alone gives true.
            complete = !(string.IsNullOrEmpty(entityIdentifier) && string.IsNullOrEmpty(namespaceId)) || !string.IsNullOrEmpty(universalId);
            return complete;
        }

        public static void SetStatusLabel(bool complete, HL7_EI ei, Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                // value
                List<string> strs = null;
                // Slots are entityIdentifier 0, namespaceId 1, universalId 2 and universalIdType's
                // value 3, joined with ^ here, while HL7_CM_EIP joins the same parts with &.
                bool ptsExist = false;
                if (ei != null)
                {
                    // entityIdentifier
                    ValneVo.setStrValueAtIndex(ref strs, ei.entityIdentifier, 0, ref ptsExist);
                    // namespaceId
                    ValneVo.setStrValueAtIndex(ref strs, ei.namespaceId, 1, ref ptsExist);
                    // universalId
                    ValneVo.setStrValueAtIndex(ref strs, ei.universalId, 2, ref ptsExist);
                    // universalIdType
                    if (ei.universalIdType != null)
                        ValneVo.setStrValueAtIndex(ref strs, ei.universalIdType.value, 3, ref ptsExist);
                }
                // "None" is shown when ei is null or no part reported through ptsExist.
                StringBuilder sb = new StringBuilder();
                if (ptsExist)
                    sb.Append(NORMETOString.getStrFromList(strs, "^"));
                else
                    sb.Append("None");
                valueCtrl.Text = sb.ToString();
            }
        }
    }

    /// <summary>
    /// An extended organization name as a plain field holder. It does not derive from Record and
    /// has no verify, SetStatusLabel or list-item support.
    /// </summary>
    public class HL7_XON
    {
        /// <summary>
        /// The organization name
        /// </summary>
        public string organizationName;

        /// <summary>
        /// The organization name type code 
        /// </summary>
        public HL7_ID organizationNameTypeCode;

        /// <summary>
        /// The ID number
        /// </summary>
        public string idNumber;

        /// <summary>
        /// The check (verify) digit
        /// </summary>
        public string checkDigit;

        /// <summary>
        /// The check (verify) digit scheme
        /// </summary>
        public HL7_ID checkDigitScheme;

        /// <summary>
        /// The organization assigning authority
        /// </summary>
        public HierarchicalDesignator assigningAuthority;

        /// <summary>
        /// The organization identifier type code
        /// </summary>
        public HL7_ID identifierTypeCode;

        /// <summary>
        /// The organization assigning facility
        /// </summary>
        public HierarchicalDesignator assigningFacility;

        /// <summary>
        /// The name representation code 
        /// </summary>
        public HL7_ID nameRepresentationCode;

        /// <summary>
        /// The organization identifier
        /// </summary>
        public string organizationIdentifier;

        /// <summary>
        /// Leaves every field null, including the HL7_ID and HierarchicalDesignator sub-objects.
        /// </summary>
        public HL7_XON() { }
    }
}
