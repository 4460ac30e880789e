/*
 * Represents a company record stored in the companies_other table. It extends NORMETOObject with
 * name, address, country code, phone and npi strings, and these strings take part in copying and
 * equality. Its SQL column list is built once, shared by every instance, and used to look up the
 * id, timestamp and insert_guid columns. The static insertUpdate, delete and check methods accept
 * any IUserListItem but act only on an OtherCompany. getListViewItem and getDT turn companies into
 * list-view rows and a keyed DataTable for display, and ListContainer loads sets of them from the
 * local database with optional id and last-modified filters.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient; //MySqlException
using System.Windows.Forms; //cursor..
using System.Web;
using System.Net; //WebClient
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace normeto.libs {
  [Serializable]
  public class OtherCompany : NORMETOObject, IUserListItem {
    public string name;
    public string address;
    public string countryCode;
    public string phone;
    public string npi;

    /// <summary>
    /// Shared by every instance and filled lazily by SqlColumnListStatic; the flag and lock object
    /// below guard that one-time build.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static List<SqlColumn> sqlColumnList;
    [NonSerialized]
    [XmlIgnore]
    private static bool sqlColumnList_isInit = false;
    [NonSerialized]
    [XmlIgnore]
    private static readonly object sqlColumnList_lockObj = new object();

    public OtherCompany()
      : base() {
    }

    /// <summary>
    /// Copies with the id included and partialClone off; a null source or one of another type
    /// leaves this object unchanged.
    /// </summary>
    public override void Copy(NORMETOObject source) {
      if (source == null || !(source is OtherCompany))
        return;

      Copy((OtherCompany)source, true, false);
    }

    public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
      if (source == null || !(source is OtherCompany))
        return;

      Copy((OtherCompany)source, copyId, partialClone);
    }

    /// <summary>
    /// Sets the five own fields first, then BaseCopy handles the inherited members, which is where
    /// copyId and partialClone take effect.
    /// </summary>
    public void Copy(OtherCompany source, bool copyId, bool partialClone) {
      if (source == null)
        return;

      name = source.name;
      address = source.address;
      countryCode = source.countryCode;
      phone = source.phone;
      npi = source.npi;

      this.BaseCopy(source, copyId, partialClone);
    }

    /// <summary>
    /// Copies the same five strings as the typed Copy, then hands the inherited XML-serialized
    /// members to the base class.
    /// </summary>
    protected override void CopyXmlSerializedMembers(NORMETOObject source) {
      if (source == null || !(source is OtherCompany))
        return;

      OtherCompany castSource = (OtherCompany)source;
      name = castSource.name;
      address = castSource.address;
      countryCode = castSource.countryCode;
      phone = castSource.phone;
      npi = castSource.npi;

      this.BaseCopyXmlSerializedMembers(castSource);
    }

    public override bool Equals(object obj) {
      if (obj == null || !(obj is OtherCompany))
        return false;
      
      return this.Equals((OtherCompany)obj);
    }

    public bool Equals(OtherCompany other) {
      if (other == null)
        return false;

      return Equals(this, other);
    }

    /// <summary>
    /// Two nulls are equal and one null is not. Otherwise the five strings are compared with the
    /// static String.Equals, which is ordinal and case-sensitive and treats two nulls as equal, so
    /// a null name and an empty name differ. Only when all five match does the result fall through
    /// to NORMETOObject.Equals for the inherited members.
    /// </summary>
    public static bool Equals(OtherCompany a, OtherCompany b) {
      if (a == null && b == null)
        return true;      
      else if ((a != null && b == null) || (a == null && b != null))
        return false;
      else {
        if (!String.Equals(a.name, b.name))
          return false;

        if (!String.Equals(a.address, b.address))
          return false;

        if (!String.Equals(a.countryCode, b.countryCode))
          return false;

        if (!String.Equals(a.phone, b.phone))
          return false;

        if (!String.Equals(a.npi, b.npi))
          return false;

        return NORMETOObject.Equals(a, b);
      }
    }

    /// <summary>
    /// Only the inherited members feed the hash; the five string fields are left out of it.
    /// </summary>
    public override int GetHashCode() {
      return this.BaseGetHashCode();
    }

    public sealed override string TableName {
      get {
        return "companies_other";
      }
    }

    [XmlIgnore]
    public static List<SqlColumn> SqlColumnListStatic {
      // Double-checked locking: the flag is tested outside the lock for speed and again inside, so
      // only the first caller builds the list. The list takes the base column set and is sorted
      // with SqlColumn.CompareName, the same comparer the later name lookups pass in. The flag is
      // set last, after the list is complete.
      get {
        if (!sqlColumnList_isInit) {
          lock (sqlColumnList_lockObj) {
            if (!sqlColumnList_isInit) {
              sqlColumnList = new List<SqlColumn>();
              sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
              ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
              sqlColumnList_isInit = true;
            }
          }
        }
        return sqlColumnList;
      }
    }

    [XmlIgnore]
    public sealed override List<SqlColumn> SqlColumnList {
      get {
        return SqlColumnListStatic;
      }
    }

    public sealed override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
      setBaseMemberFromSqlValue(col, colVal);
    }

    /// <summary>
    /// Replaces both collections passed by ref. The columns to read back are id, created_datetime
    /// and last_modified_datetime, and the single condition matches insert_guid against this
    /// object's sqlInsertGuid, so the row is found by its insert GUID rather than by id.
    /// </summary>
    public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
      colColl = new SqlColumnCollection();
      SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);

      condColl = new SqlQueryConditionCollection();
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
    }

    /// <summary>
    /// These static handlers take the list's IUserListItem and silently ignore a null or
    /// non-OtherCompany item; insertUpdate passes false to sqlInsertUpdate.
    /// </summary>
    public static void insertUpdate(IUserListItem item) {
      if (item == null || !(item is OtherCompany))
        return;

      OtherCompany otherComp = (OtherCompany)item;
      otherComp.sqlInsertUpdate<OtherCompany>(false);
    }

    public static void delete(IUserListItem item) {
      if (item == null || !(item is OtherCompany))
        return;

      OtherCompany otherComp = (OtherCompany)item;
      otherComp.sqlDelete();
    }

    /// <summary>
    /// outsideDelete is set to false before the type check, so it is assigned on every path. The
    /// object is re-read from the database first; if that marks it OutsideSave.Deleted, the flag
    /// becomes true and a warning box is shown.
    /// </summary>
    public static void check(IUserListItem item, out bool outsideDelete) {
      outsideDelete = false;
      if (item == null || !(item is OtherCompany))
        return;

      OtherCompany otherComp = (OtherCompany)item;
      otherComp.sqlSelect<OtherCompany>();
      if (otherComp.outsideSave.Equals(NORMETOObject.OutsideSave.Deleted)) {
        outsideDelete = true;
        CustomMessageBox.ShowBox("Warning", "This Company has been deleted.", true);
      }
    }

    /// <summary>
    /// Returns null when columns is null or empty. Otherwise the sub-items are name, address and
    /// phone in that order, and Tag keeps this object so a selected row leads back to it.
    /// </summary>
    public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList) {
      if (!ValneVo.NotNullOrEmpty(columns))
        return null;

      List<string> subItems = new List<string>();
      subItems.Add(name);
      subItems.Add(address);
      subItems.Add(phone);
      ListViewItem item = new ListViewItem(subItems.ToArray());
      item.Tag = this;
      return item;
    }

    /// <summary>
    /// An empty or null countryCode is looked up as "USA"; a lookup that returns null yields an
    /// empty string, so callers never get null.
    /// </summary>
    public string getCountryText() {
      string countryText;
      if (String.IsNullOrEmpty(countryCode))
        countryText = SelectableItem.getText(SelectableItem.country, "USA");
      else
        countryText = SelectableItem.getText(SelectableItem.country, countryCode);

      if (countryText == null)
        countryText = String.Empty;

      return countryText;
    }

    /// <summary>
    /// Builds a three-column table keyed on Id and skips companies with no id or an empty name.
    /// Both extra rows are inserted at index 0 and the none row goes in last, so the final order is
    /// the none row (Id -1), then comp (Id -2), then the list in its given order. For example, comp
    /// and addNone with two listed companies give four rows. Because Id is the primary key, a
    /// repeated id in the list makes Rows.Add throw.
    /// </summary>
    public static DataTable getDT(Company comp, List<OtherCompany> otherCompList, bool addNone, string noneName) {
      DataTable dt = new DataTable("OtherCompaniesTable");
      DataColumn idCol = new DataColumn("Id", typeof(long));
      DataColumn objCol = new DataColumn("Obj", typeof(OtherCompany));
      DataColumn nameCol = new DataColumn("Name", typeof(object));
      dt.Columns.Add(idCol);
      dt.Columns.Add(objCol);
      dt.Columns.Add(nameCol);
      DataColumn[] keys = new DataColumn[] { idCol };
      dt.PrimaryKey = keys;

      if (ValneVo.NotNullOrEmpty(otherCompList)) {
        foreach (OtherCompany otherComp in otherCompList) {
          if (!otherComp.id.HasValue || String.IsNullOrEmpty(otherComp.name))
            continue;

          DataRow row = dt.NewRow();
          row["Id"] = otherComp.id.Value;
          row["Obj"] = otherComp;
          row["Name"] = otherComp.name;
          dt.Rows.Add(row);
        }
      }

      if (comp != null) {
        DataRow compRow = dt.NewRow();
        compRow["Id"] = -2;
        compRow["Obj"] = DBNull.Value;
        compRow["Name"] = comp.name;
        dt.Rows.InsertAt(compRow, 0);
      }

      if (addNone) {
        DataRow noneRow = dt.NewRow();
        noneRow["Id"] = -1;
        noneRow["Obj"] = DBNull.Value;
        // With no noneName the Name cell holds DBNull rather than an empty string.
        if (!String.IsNullOrEmpty(noneName))
          noneRow["Name"] = noneName;
        else
          noneRow["Name"] = DBNull.Value;
        dt.Rows.InsertAt(noneRow, 0);
      }

      return dt;
    }

    /// <summary>
    /// showDialogEditForm is overridden with an empty body, so this editor opens no dialog of its
    /// own.
    /// </summary>
    public class SubUserListItemEdit : UserListItemEdit {
      public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings)
        : base(listCtrlSettings) {
      }

      protected override void showDialogEditForm() {
      }
    }

    public class ListContainer : NORMETOObjectListContainer<OtherCompany> {
      public ListContainer()
        : base(RensaFen.DatabaseLocation.Local, null, null) {
      }

      /// <summary>
      /// The column list is copied, so the query gets its own list rather than the shared static
      /// one. A dummy OtherCompany carrying only the id produces the base and derived select
      /// conditions, and hasConditions from the base step is handed to the derived step. When
      /// lastModDate is given, a last_modified_datetime &gt;= condition is added, so only rows
      /// changed since then are returned.
      /// </summary>
      public bool select(long? id, DateTime? lastModDate, bool forRefresh) {
        SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(OtherCompany.SqlColumnListStatic));
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
        OtherCompany otherComp = new OtherCompany();
        otherComp.id = id;
        bool hasConditions = true;
        otherComp.getBaseSqlValues(SqlHandler.SqlActionType.Select, ref condColl, false, out hasConditions);
        otherComp.getDerivedSqlValues(SqlHandler.SqlActionType.Select, ref condColl, false, hasConditions);

        SqlColumn col = null;
        if (lastModDate.HasValue) {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), ItemizedGroup.SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
        }

        return sqlSelect(null, colColl, condColl, forRefresh);
      }
    }
  }
}
