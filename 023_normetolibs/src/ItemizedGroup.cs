/*
 * Defines a stored group record that holds order numbers, a lab code, a list of statuses, two
 * ItemInfo lists and a hidden flag, and maps it to and from SQL rows and a list-view row. Reads go
 * through ListContainer.select, which builds filters from its optional arguments and hands them to
 * sqlSelect. Each returned column is then fed to setMemberFromSqlValue, and sqlPostSelect fills in
 * the items behind the ItemInfo lists. Writes go the other way through getDerivedSqlValues, which
 * turns the lists back into comma-separated text. All SQL lookups share one column list that is
 * built on first use, sorted by name and reused by derived types such as OrderGroup.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Data;


namespace normeto.libs
{
  [Serializable]
  public class ItemizedGroup : NORMETOObject, IUserListItem
  {
    #region ListContainer
    /// <summary>
    /// Edit control whose showDialogEditForm has an empty body, so calling it here opens nothing;
    /// everything else comes from UserListItemEdit.
    /// </summary>
    public class SubUserListItemEdit : UserListItemEdit
    {
      public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings, UISettings parentFormSettings) 
        : base(listCtrlSettings, editFormSettings, parentFormSettings)
      {
      }
      protected override void showDialogEditForm()
      {
      }
    }

    // do not allow instantiation of ListContainer object
    // nondefault constructor still allows us to utilize NORMETOObjectListContainer base object functionalities
    public class ListContainer<T> : NORMETOObjectListContainer<T> where T : ItemizedGroup, new()
    {
      /// <summary>
      /// Containers built this way read from the local database location; the second base argument
      /// is passed as null.
      /// </summary>
      public ListContainer() : base(RensaFen.DatabaseLocation.Local, null) { }

      // only use static default SqlColumnList
      public bool select(long? id, int? acctid, ItemizedGroup.Lab? lab, string placerOrderNum, string fillerOrderNum, DateTime? lastModDate, bool forRefresh)
      {
        // Selects every column of the shared list and adds an equality condition for each argument
        // only when it is given. id and acctid must also be above zero, while strings only need to
        // be non-null, so an empty string still filters. For example select(null, 5, null, null,
        // null, null, false) yields the single condition acctid = 5, and all-null arguments yield
        // no condition at all.
        SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(ItemizedGroup.SqlColumnListStatic));
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
        SqlColumn col = null;
        if (id.HasValue && id.Value > 0)
        {
          // Columns are looked up by name in the shared list. id and last_modified_datetime are
          // not added in SqlColumnListStatic, so these lookups depend on the base column list.
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id.Value)));
        }
        if (acctid.HasValue && acctid.Value > 0)
        {
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
        }
        if (lab.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("lab"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          // The enum is passed as its int value to match the int lab column.
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)lab.Value)));
        }
        if (placerOrderNum != null)
        {
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("placer_order_num"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, placerOrderNum)));
        }
        if (fillerOrderNum != null)
        {
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("filler_order_num"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fillerOrderNum)));
        }
        if (lastModDate.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          // Unlike the other filters this one is a lower bound, picking rows modified at or after
          // the given time.
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
        }
        // The boolean result comes straight from sqlSelect, called with a null first argument.
        return sqlSelect(null, colColl, condColl, forRefresh);
      }
    }
    #endregion

    #region definitions and declarations of main lists (list of lists)
    #region lab
    /// <summary>
    /// Lab values are stored as ints in the lab column and serve as the key of getLabDT, so the
    /// existing numbers must not change.
    /// </summary>
    public enum Lab
    {
      [Description("None")]
      None = 0,
      [Description("Progenity-ELLKAY")]
      EllkayProgenity = 1,
    }
    private static bool labList_isInit = false;
    private static readonly object labList_lockObj = new object();
    private static List<Lab> labList;
    /// <summary>
    /// Built once under a lock with a second check inside it, so only the first caller to take the
    /// lock fills the list, and the flag is set only after the list is filled; it holds Lab.None
    /// only.
    /// </summary>
    public static List<Lab> LabList
    {
      get
      {
        if (!labList_isInit)
        {
          lock (labList_lockObj)
          {
            if (!labList_isInit)
            {
              labList = new List<Lab>();
              labList.Add(Lab.None);
              labList_isInit = true;
            }
          }
        }
        return ValneVo.getNewList(labList);
      }
    }

    /// <summary>
    /// Builds a lookup table with one row per LabList entry, holding the enum, its int value and
    /// its description; for Lab.None that row has LabEnumInt 0.
    /// </summary>
    public static DataTable getLabDT()
    {
      DataTable labDT = new DataTable("LabTable");
      DataColumn enumCol = new DataColumn("LabEnum", typeof(Lab));
      DataColumn enumIntCol = new DataColumn("LabEnumInt", typeof(int));
      DataColumn nameCol = new DataColumn("LabName", typeof(string));
      labDT.Columns.Add(enumCol);
      labDT.Columns.Add(enumIntCol);
      labDT.Columns.Add(nameCol);
      // The int column is the primary key, so adding a second row for the same lab would throw a
      // ConstraintException.
      DataColumn[] primaryKeyColArr = new DataColumn[] { enumIntCol };
      labDT.PrimaryKey = primaryKeyColArr;
      if (ValneVo.NotNullOrEmpty(ItemizedGroup.LabList))
      {
        foreach (Lab item in ItemizedGroup.LabList)
        {
          DataRow row = labDT.NewRow();
          row["LabEnum"] = item;
          row["LabEnumInt"] = (int)item;
          row["LabName"] = MeldeVo.GetEnumDescription(item);
          labDT.Rows.Add(row);
        }
      }
      return labDT;
    }
    #endregion
    #endregion

    #region status
    /// <summary>
    /// Statuses are saved as comma-separated ints in status_list, so these numbers are part of the
    /// stored format; Imported is written and read back as 3.
    /// </summary>
    public enum Status
    {
      [Description("None")]
      None = 0,
      [Description("Sent")]
      Sent = 1,
      [Description("Result Received")]
      ResultReceived = 2,
      [Description("Imported")]
      Imported = 3,
      [Description("Matching Order")]
      MatchingOrder = 4

    }
    #endregion

    #region member variables
    /// <summary>
    /// Fields marked XmlIgnore are stored through their SQL columns. hl7Msg, the three tables and
    /// patNoteList have no column here and are left to XML serialization.
    /// </summary>
    [XmlIgnore]
    public string orderName;
    [XmlIgnore]
    public string placerOrderNumber;
    [XmlIgnore]
    public string fillerOrderNumber;
    /// <summary>
    /// Holds the raw int of a Lab value, which is cast back to Lab for display.
    /// </summary>
    [XmlIgnore]
    public int lab;
    [XmlIgnore]
    public List<ItemInfo> assocInfoList;
    [XmlIgnore]
    public List<Status> statusList;
    [XmlIgnore]
    public List<ItemInfo> itemInfoList;
    [XmlIgnore]
    public bool hidden;
    public string hl7Msg;
    public DataTable msgInfoDT;
    public DataTable patDemographicsDT;
    public DataTable patVisitDT;
    public List<Note> patNoteList;

    #endregion
    #region SqlColumnList
    [NonSerialized, XmlIgnore]
    private static bool sqlColumnList_isInit = false;
    [NonSerialized, XmlIgnore]
    private static readonly object sqlColumnList_lockObj = new object();
    [NonSerialized, XmlIgnore]
    private static List<SqlColumn> sqlColumnList;
    /// <summary>
    /// Shared column list for this type and its subclasses: base columns first, then the group
    /// columns, all sorted by name with the same comparer the lookups use. It is built once with
    /// the same double-checked lock as LabList and returned as the stored instance itself, so
    /// callers must not modify it.
    /// </summary>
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
              sqlColumnList.AddRange(SqlColumnBaseListStatic); // add base results first
              sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]{
                new SqlColumn("acctid", SqlColumn.DataType.Int32),
                new SqlColumn("order_num", SqlColumn.DataType.String),
                new SqlColumn("filler_order_num", SqlColumn.DataType.String),
                new SqlColumn("placer_order_num", SqlColumn.DataType.String),
                new SqlColumn("lab", SqlColumn.DataType.Int32),
                new SqlColumn("status_list", SqlColumn.DataType.String),
                new SqlColumn("assoc_info_list", SqlColumn.DataType.String),
                new SqlColumn("item_info_list", SqlColumn.DataType.String),
                new SqlColumn("hidden", SqlColumn.DataType.Bool)}));
              // Sorting after both AddRange calls puts the base columns and the group columns into
              // one name order.
              ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
              sqlColumnList_isInit = true;
            }
          }
        }
        return sqlColumnList;
      }
    }
    /// <summary>
    /// Sealed so every subclass reads and writes through the same static column list.
    /// </summary>
    [XmlIgnore]
    public override sealed List<SqlColumn> SqlColumnList
    {
      get
      {
        return SqlColumnListStatic;
      }
    }
    /// <summary>
    /// Called once for each selected column; names handled here set the group fields, and any other
    /// name falls through to setBaseMemberFromSqlValue. The int and bool cases unbox directly, so a
    /// value of any other type would throw InvalidCastException.
    /// </summary>
    public override sealed void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
    {
      switch (col.name)
      {
        case "order_num":
          orderName = (string)colVal.value;
          break;
        case "placer_order_num":
          placerOrderNumber = (string)colVal.value;
          break;
        case "filler_order_num":
          fillerOrderNumber = (string)colVal.value;
          break;
        case "lab":
          lab = (int)colVal.value;
          break;
        case "status_list":
          {
            // Reset first so statuses from an earlier read do not remain. Entries that do not
            // parse as ints are skipped, so "1,x,3" gives [Sent, Imported].
            statusList = null;
            List<string> splitList = NORMETOString.Split((string)colVal.value,  new string[] {","}, StringSplitOptions.RemoveEmptyEntries);
            if (ValneVo.NotNullOrEmpty(splitList)) 
            {
              foreach (string str in splitList) 
              {
                int val = 0;
                if(int.TryParse(str, out val))
                  ValneVo.AddValue(ref statusList, (Status)val);
              }
            }
          }
          break;
        case "assoc_info_list":
          // Parsing the text is left to ItemInfo; the items it refers to are filled in later by
          // sqlPostSelect.
          assocInfoList = ItemInfo.getListFromStr((string)colVal.value);
          break;
        case "item_info_list":
          itemInfoList = ItemInfo.getListFromStr((string)colVal.value);
          break;
        case "hidden":
          hidden = (bool)colVal.value;
          break;
        default:
          setBaseMemberFromSqlValue(col, colVal);
          break;
      }
    }
    /// <summary>
    /// Supplies column values for writes only. For Insert or Update every group column is set; for
    /// any other action type the collection is only created if it was null. Statuses become their
    /// ints joined by commas, so [Sent, Imported] is written as "1,3", the form the status_list
    /// case parses back.
    /// </summary>
    public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
    {
      if (queryCondColl == null)
        queryCondColl = new SqlQueryConditionCollection();
      SqlColumn col = null;
      if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
      {
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("order_num"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, orderName)));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("placer_order_num"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, placerOrderNumber)));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("filler_order_num"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fillerOrderNumber)));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("lab"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)lab)));
        List<int> statusIntList = null;
        if (ValneVo.NotNullOrEmpty(statusList)) {
          foreach (Status item in statusList)
            ValneVo.AddValue(ref statusIntList, (int)item);
        }
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("status_list"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(statusIntList, ","))));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("assoc_info_list"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ItemInfo.getStrFromList(assocInfoList))));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("item_info_list"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ItemInfo.getStrFromList(itemInfoList))));
        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hidden"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, hidden)));
      }
    }
    public override bool shouldMerge
    {
      get { return false; } // merge not implemented, always overwrite for now
    }
    public override void merge(NORMETOObject source)
    {
      // merge not implemented, always overwrite for now
      if (source == null)
        return;
      if (!(source is ItemizedGroup))
        return;
      ItemizedGroup itemSource = (ItemizedGroup)source;
      if (Equals(itemSource))
      {
        // nothing to merge
        return;
      }
    }
    /// <summary>
    /// Depends on setMemberFromSqlValue having already filled assocInfoList and itemInfoList from
    /// the selected row.
    /// </summary>
    public override void sqlPostSelect()
    {
      // retrieve item info obtained from select statements
      ItemInfo.retrieveItemsForList(assocInfoList);
      ItemInfo.retrieveItemsForList(itemInfoList);
    }
    /// <summary>
    /// After an insert, reads back the id and both timestamps. The row is found by its insert GUID
    /// together with acctid, lab, order_num and the placer and filler numbers; OrderGroup narrows
    /// this to the GUID and order_num.
    /// </summary>
    public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
    {
      colColl = new SqlColumnCollection();
      SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      condColl = new SqlQueryConditionCollection();
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("lab"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lab)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("order_num"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, orderName)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("placer_order_num"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, placerOrderNumber)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("filler_order_num"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fillerOrderNumber)));
    }
    #endregion

    #region GetHashCode(), Equals(object obj), Equals(ItemizedGroup other), Equals(ItemizedGroup a, ItemizedGroup b)
    /// <summary>
    /// Uses only the base hash, so groups that differ only in the fields compared by Equals below
    /// can share a hash code.
    /// </summary>
    public override int GetHashCode()
    {
      return BaseGetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      if (!(obj is ItemizedGroup))
        return false;
      return Equals((ItemizedGroup)obj);
    }
    public bool Equals(ItemizedGroup other)
    {
      if (other == null)
        return false;
      return ItemizedGroup.Equals(this, other);
    }
    /// <summary>
    /// Two nulls are equal and a single null is not. Otherwise each field is compared in turn,
    /// lists through ValneVo.ListEquals and tables through EvvoNixTable.Equals, and the base fields
    /// are compared last through NORMETOObject.Equals.
    /// </summary>
    public static bool Equals(ItemizedGroup a, ItemizedGroup b)
    {
      if (a == null && b == null)
        return true;
      if ((a != null && b == null) || (a == null && b != null))
        return false;
      if (!String.Equals(a.orderName, b.orderName))
        return false;
      if (!String.Equals(a.placerOrderNumber, b.placerOrderNumber))
        return false;
      if (!String.Equals(a.fillerOrderNumber, b.fillerOrderNumber))
        return false;
      if (!a.lab.Equals(b.lab))
        return false;
      if (!ValneVo.ListEquals(a.assocInfoList, b.assocInfoList))
        return false;
      if (!ValneVo.ListEquals(a.statusList, b.statusList))
        return false;
      if (!ValneVo.ListEquals(a.itemInfoList, b.itemInfoList))
        return false;
      if (!Object.Equals(a.hidden, b.hidden))
        return false;
      if (!String.Equals(a.hl7Msg, b.hl7Msg))
        return false;
      if (!EvvoNixTable.Equals(a.msgInfoDT, b.msgInfoDT))
        return false;
      if (!EvvoNixTable.Equals(a.patDemographicsDT, b.patDemographicsDT))
        return false;
      if (!EvvoNixTable.Equals(a.patVisitDT, b.patVisitDT))
        return false;
      if (!ValneVo.ListEquals(a.patNoteList, b.patNoteList))
        return false;
      return NORMETOObject.Equals(a, (NORMETOObject)b);
    }
    #endregion

    #region Copy(NORMETOObject source), Copy(NORMETOObject source, bool copyId, bool partialClone)
    /// <summary>
    /// Defaults to copying the id and sharing list instances; a source that is not an ItemizedGroup
    /// is ignored.
    /// </summary>
    public override void Copy(NORMETOObject source)
    {
      if (source == null || !(source is ItemizedGroup))
        return;
      Copy((ItemizedGroup)source, true, false);
    }
    public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
    {
      if (source == null || !(source is ItemizedGroup))
        return;
      Copy((ItemizedGroup)source, copyId, partialClone);
    }
    /// <summary>
    /// The strings, lab, hidden and the three DataTables are always assigned directly, so the
    /// tables are shared with the source. partialClone only decides whether the four lists go
    /// through ValneVo.getNewList or are assigned directly, in which case an edit to a list shows
    /// in both groups.
    /// </summary>
    public void Copy(ItemizedGroup source, bool copyId, bool partialClone)
    {
      if (source == null)
        return;
      orderName = source.orderName;
      placerOrderNumber = source.placerOrderNumber;
      fillerOrderNumber = source.fillerOrderNumber;
      lab = source.lab;
      hidden = source.hidden;
      hl7Msg = source.hl7Msg;
      msgInfoDT = source.msgInfoDT;
      patDemographicsDT = source.patDemographicsDT;
      patVisitDT = source.patVisitDT;
      if (partialClone)
      {
        assocInfoList = ValneVo.getNewList(source.assocInfoList);
        statusList = ValneVo.getNewList(source.statusList);
        itemInfoList = ValneVo.getNewList(source.itemInfoList);
        patNoteList = ValneVo.getNewList(source.patNoteList);
      }
      else
      {
        assocInfoList = source.assocInfoList;
        statusList = source.statusList;
        itemInfoList = source.itemInfoList;
        patNoteList = source.patNoteList;
      }
      // copyId and partialClone are passed on to BaseCopy for the base members.
      BaseCopy(source, copyId, partialClone);
    }
    /// <summary>
    /// Copies only the members not marked XmlIgnore, the ones XML serialization carries, and then
    /// the matching base members.
    /// </summary>
    protected override void CopyXmlSerializedMembers(NORMETOObject source)
    {
      if (source == null || !(source is ItemizedGroup))
        return;
      ItemizedGroup xas = (ItemizedGroup)source;
      hl7Msg = xas.hl7Msg;
      msgInfoDT = xas.msgInfoDT;
      patDemographicsDT = xas.patDemographicsDT;
      patVisitDT = xas.patVisitDT;
      patNoteList = xas.patNoteList;
      BaseCopyXmlSerializedMembers(xas);
    }
    #endregion

    #region getListViewItem(List<ColumnHeader> columns, List<object> objList)
    /// <summary>
    /// Builds one row in a fixed order: id, acctid, order name, placer and filler numbers, created
    /// date and time, lab description, status text, item count, and Yes or No for hidden. Returns
    /// null when columns is null or empty; columns is used for nothing else.
    /// </summary>
    public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
    {
      if (!ValneVo.NotNullOrEmpty(columns))
        return null;
      List<string> vals = new List<string>();
      vals.Add(getIdStr());
      vals.Add(acctid.ToString());
      vals.Add(orderName);
      vals.Add(placerOrderNumber != null ? placerOrderNumber : String.Empty);
      vals.Add(fillerOrderNumber != null ? fillerOrderNumber : String.Empty);
      // A missing creation time leaves both the date cell and the time cell empty.
      vals.Add(createdDateTime.HasValue ? createdDateTime.Value.ToString("MM/dd/yyyy") : String.Empty);
      vals.Add(createdDateTime.HasValue ? createdDateTime.Value.ToString("h:mm tt") : String.Empty);
      vals.Add(MeldeVo.GetEnumDescription((ItemizedGroup.Lab)lab));
      StringBuilder statusSB = new StringBuilder();
      if (ValneVo.NotNullOrEmpty(statusList))
      {
        for (int i = 0; i < statusList.Count; ++i) {
          Status status = statusList[i];
          // None is dropped when other statuses are present, so [None, Sent, Imported] shows as
          // "Sent, Imported", while [None] alone shows its description; a null or empty list shows
          // "None".
          if (status.Equals(Status.None) && statusList.Count > 1)
            continue;
          statusSB.Append(MeldeVo.GetEnumDescription(status));
          if (i + 1 < statusList.Count)
            statusSB.Append(", ");
        }
      }
      else
        statusSB.Append("None");
      vals.Add(statusSB.ToString());
      // Item count is the number of entries in itemInfoList, taken through ValneVo.getCount.
      vals.Add(ValneVo.getCount(itemInfoList).ToString());
      vals.Add(hidden ? "Yes" : "No");
      ListViewItem item = new ListViewItem(vals.ToArray());
      // Tag keeps the group so a selected row can be mapped back to its object.
      item.Tag = this;
      return item;
    }
    #endregion

    #region IComparer methods (primarily used by cnilistctrl)
    [NonSerialized]
    static IComparer<ItemizedGroup> LabComparer = null;
    /// <summary>
    /// Creates one shared comparer on the first call, without locking, and returns that same
    /// instance afterwards.
    /// </summary>
    public static IComparer<ItemizedGroup> CompareLab()
    {
      if (LabComparer == null)
        LabComparer = new ComparerClasses.CompareLab();
      return LabComparer;
    }
    public class ComparerClasses
    {
      public class CompareLab : IComparer<ItemizedGroup>
      {
        public int Compare(ItemizedGroup a, ItemizedGroup b)
        {
          return CompareStatic(a, b);
        }
        /// <summary>
        /// Orders by the raw lab int, ascending; both arguments must be non-null, or the call
        /// throws NullReferenceException.
        /// </summary>
        public static int CompareStatic(ItemizedGroup a, ItemizedGroup b)
        {
          return a.lab.CompareTo(b.lab);
        }
      }
      public class CompareHidden : IComparer<ItemizedGroup>
      {
        public int Compare(ItemizedGroup a, ItemizedGroup b)
        {
          return CompareStatic(a, b);
        }
        /// <summary>
        /// bool.CompareTo puts false before true, so visible groups sort ahead of hidden ones.
        /// </summary>
        public static int CompareStatic(ItemizedGroup a, ItemizedGroup b)
        {
          return a.hidden.CompareTo(b.hidden);
        }
      }
    }
    #endregion
    
    #region comparer methods
    [NonSerialized]
    static IComparer<ItemizedGroup> HiddenComparer = null;
    /// <summary>
    /// Created on first use and reused afterwards, like CompareLab, without locking.
    /// </summary>
    public static IComparer<ItemizedGroup> CompareHidden()
    {
      if (HiddenComparer == null)
        HiddenComparer = new ComparerClasses.CompareHidden();
      return HiddenComparer;
    }
    #endregion
  }
}
