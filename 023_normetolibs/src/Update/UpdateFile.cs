/*
 * Maps rows of the update_file table to objects that describe a file or directory entry, linked to
 * another record by info table number and info id. It also converts those objects to and from
 * RennoZa.File instances for work on disk. The static column list drives every SQL routine:
 * setMemberFromSqlValue fills fields from a read row, getDerivedSqlValues supplies values for
 * select, insert and update, and the nested ListContainer and SqlHandler build their own queries
 * from it. Conversion to File builds a path and carries pieces along, while conversion back
 * updates the UpdateFile stored on each File. The nested Task runs either conversion over a
 * TaskData, and the comparer classes give sort orders for lists of these objects.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;

using MySql.Data.MySqlClient;
using static normeto.libs.SqlHandler;
using normeto.opti.utilities;


namespace normeto.libs.Update
{
  /// <summary>
  /// Marked serializable, but every instance field declared in this class carries XmlIgnore, so
  /// XmlSerializer skips them all and only inherited members can reach XML output.
  /// </summary>
  [Serializable]
  public class UpdateFile : NORMETOObject
  {
    #region NonSerialized

    /// <summary>
    /// Shared column list for the update_file table, built once on the first read of
    /// SqlColumnListStatic and then returned as the same list object to every caller and every
    /// instance.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static List<SqlColumn> sqlColumnList;
    /// <summary>
    /// Tested outside the lock and again inside it; it is set to true only after the list has been
    /// filled and sorted.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static Boolean sqlColumnList_isInit = false;
    /// <summary>
    /// Lock for the one-time build of the column list; readonly, so every thread locks on the same
    /// instance.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static readonly Object sqlColumnList_lockObj = new Object();
    #endregion

    #region Members
    /// <summary>
    /// Together with infoId, forms the pair that selectForInfo, selectDataSizeInBytes, updateActive
    /// and delete filter on.
    /// </summary>
    [XmlIgnore]
    public Int64? infoTableNumber;
    [XmlIgnore]
    public Int64? infoId;
    /// <summary>
    /// getDerivedSqlValues sends this only on insert and update, never for a select. selectForInfo
    /// and selectDataSizeInBytes look only for rows where it is true.
    /// </summary>
    [XmlIgnore]
    public Boolean? active;
    /// <summary>
    /// Stored as its Int32 value in action_type. A null or non-Int32 column value reads back as
    /// Add.
    /// </summary>
    [XmlIgnore]
    public UpdateFile.ActionType actionType;
    [XmlIgnore]
    public Boolean? isDirectory;
    /// <summary>
    /// Used only to build the lookup path in convertToFile. It has no entry in the column list, so
    /// it is never read from or written to SQL here.
    /// </summary>
    [XmlIgnore]
    public String path;
    [XmlIgnore]
    public String relativePath;
    [XmlIgnore]
    public String fileName;
    /// <summary>
    /// Appended straight after fileName with no separator in convertToFile and getDT. A name of
    /// report and an extension of .txt give report.txt; without a leading dot the two run together.
    /// </summary>
    [XmlIgnore]
    public String fileExtension;
    /// <summary>
    /// Copied to the main File in convertToFile only when the entry is not zipped, and to the zip
    /// File when it is. selectDataSizeInBytes reads only this column.
    /// </summary>
    [XmlIgnore]
    public Int64? dataSizeInBytes;
    [XmlIgnore]
    public DateTime? fileCreatedDT;
    [XmlIgnore]
    public DateTime? fileLastModifiedDT;
    /// <summary>
    /// convertFromFile sets this to true only for a non-directory File whose zip has pieces. When
    /// it is true, convertToFile also looks for fileName plus .zip in the same folder.
    /// </summary>
    [XmlIgnore]
    public Boolean? isZipped;
    /// <summary>
    /// convertFromFile fills this from the file on disk when that file exists. ToString, Equals and
    /// the SQL routines use it; convertToFile does not.
    /// </summary>
    [XmlIgnore]
    public String md5Hash;

    // optional for use outside of SQL
    [XmlIgnore]
    public List<UpdateFilePiece> updateFilePieceList;
    #endregion

    #region Properties

    /// <summary>
    /// Table name the base class uses when it builds SQL for this type.
    /// </summary>
    public override String TableName
    {
      get { return "update_file"; }
    }
    /// <summary>
    /// Built on first use with double-checked locking, so two threads racing on first use still
    /// build the list once. Base columns come first, then the thirteen update_file columns, and
    /// then the whole list is sorted by name.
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
              // The base columns include id and insert_guid, which later name lookups in this
              // class expect to find in this list.
              sqlColumnList.AddRange(SqlColumnBaseListStatic);
              sqlColumnList.AddRange(new List<SqlColumn>() {
                new SqlColumn("info_table_number", SqlColumn.DataType.Int64),
                new SqlColumn("info_id", SqlColumn.DataType.Int64),
                new SqlColumn("active", SqlColumn.DataType.Bool),
                new SqlColumn("action_type", SqlColumn.DataType.Int32),
                new SqlColumn("is_directory", SqlColumn.DataType.Bool),
                new SqlColumn("relative_path", SqlColumn.DataType.String),
                new SqlColumn("file_name", SqlColumn.DataType.String),
                new SqlColumn("file_extension", SqlColumn.DataType.String),
                new SqlColumn("data_size_in_bytes", SqlColumn.DataType.Int64),
                new SqlColumn("file_created_date", SqlColumn.DataType.DateTime),
                new SqlColumn("file_last_modified_date", SqlColumn.DataType.DateTime),
                new SqlColumn("is_zipped", SqlColumn.DataType.Bool),
                new SqlColumn("md5_hash", SqlColumn.DataType.String)});
              // Sorted with the same name comparer that every SearchList_GetFirstMatching call in
              // this class passes, so the sort order and the lookups agree on names.
              ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
              sqlColumnList_isInit = true;
            }
          }
        }
        // Returns the shared list itself. The list container methods wrap it with getNewList
        // before handing it to a column collection.
        return sqlColumnList;
      }
    }
    /// <summary>
    /// getDerivedSqlValues looks columns up through this property, while the nested classes use the
    /// static property; both reach the same list.
    /// </summary>
    [XmlIgnore]
    public override List<SqlColumn> SqlColumnList
    {
      // this simply returns the static column list because the static and member list are the same
      get { return UpdateFile.SqlColumnListStatic; }
    }
    #endregion

    #region Construstor
    /// <summary>
    /// Defaults to the web database with the PatientPortal external db, then lets the application
    /// config override it. Exclusive local simulation switches to the local database with no
    /// external db; otherwise the auto-update tables setting switches to the web HieDB. Simulation
    /// is checked first, so it wins when both settings are on.
    /// </summary>
    public UpdateFile()
      : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
    {
      // if this is a web db, set up the UpdateFile object for a web db
      if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
      {
        dbLoc = RensaFen.DatabaseLocation.Local;
        externalDb = null;
      }
      else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
      {
        dbLoc = RensaFen.DatabaseLocation.Web;
        externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
      }
    }
    /// <summary>
    /// Uses the given location and external db as they are, with no config override.
    /// </summary>
    public UpdateFile(RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb) :
      base(dbLoc, externalDb) { }
    #endregion

    #region Methods

    /// <summary>
    /// Builds a one-line summary: the class name, then each set field in a fixed order, leaving out
    /// null values and empty strings. actionType is always printed because it is not nullable;
    /// dataSizeInBytes and the two dates are never printed. For example, id 7 in source table 3
    /// with only actionType Add gives normeto.libs.Update.UpdateFile[id(3-7), actionType(Add)].
    /// </summary>
    public override String ToString()
    {
      StringBuilder build = new StringBuilder();
      build.Append("normeto.libs.Update.UpdateFile[");
      // Printed as the source table number, a dash and the id. It is the only entry appended
      // without a leading separator.
      if (id.HasValue) build.Append("id(").Append(this.sourceTableNumber).Append("-").Append(id.Value.ToString()).Append(")");
      if(active.HasValue)
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("active(").Append(active.Value).Append(")");
      }

      if (0 < build.Length) build.Append(", ");
      build.Append("actionType(").Append(actionType).Append(")");

      // The info pair is printed only when both halves have values.
      if (infoTableNumber.HasValue && infoId.HasValue)
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("info(").Append(infoTableNumber.Value).Append("-").Append(infoId.Value).Append(")");
      }

      if (isDirectory.HasValue)
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("isDirectory(").Append(isDirectory.Value).Append(")");
      }
      // Strings are skipped when null or empty, so an empty fileName and a missing one print the
      // same way.
      if (!String.IsNullOrEmpty(path))
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("path(").Append(path).Append(")");
      }
      if (!String.IsNullOrEmpty(relativePath))
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("relativePath(").Append(relativePath).Append(")");
      }
      if (!String.IsNullOrEmpty(fileName))
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("fileName(").Append(fileName).Append(")");
      }
      if (!String.IsNullOrEmpty(fileExtension))
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("fileExtension(").Append(fileExtension).Append(")");
      }
      if (isZipped.HasValue)
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("isZipped(").Append(isZipped.Value).Append(")");
      }
      if (!String.IsNullOrEmpty(md5Hash))
      {
        if (0 < build.Length) build.Append(", ");
        build.Append("md5Hash(").Append(md5Hash).Append(")");
      }

      build.Append("]");
      return build.ToString();
    }
    /// <summary>
    /// Sealed entry point that copies the id and does a full rather than partial clone. A source
    /// that is not an UpdateFile is ignored without any error.
    /// </summary>
    public override sealed void Copy(NORMETOObject source)
    {
      if (source == null || !(source is UpdateFile)) return;
      this.Copy((UpdateFile)source, true, false);
    }
    public override void Copy(NORMETOObject source, Boolean copyId, Boolean partialClone)
    {
      if (source == null || !(source is UpdateFile)) return;
      this.Copy((UpdateFile)source, copyId, partialClone);
    }
    /// <summary>
    /// Assigns every field from the source, replaces updateFilePieceList with the result of
    /// cloneList over the source's list (passing the partialClone flags and this object), and
    /// finally copies base members with copyId and partialClone. A null source leaves this object
    /// unchanged.
    /// </summary>
    public virtual void Copy(UpdateFile source, Boolean copyId, Boolean partialClone)
    {
      if (source == null) return;

      infoTableNumber = source.infoTableNumber;
      infoId = source.infoId;
      active = source.active;
      actionType = source.actionType;
      isDirectory = source.isDirectory;
      path = source.path;
      relativePath = source.relativePath;
      fileName = source.fileName;
      fileExtension = source.fileExtension;
      dataSizeInBytes = source.dataSizeInBytes;
      fileCreatedDT = source.fileCreatedDT;
      fileLastModifiedDT = source.fileLastModifiedDT;
      isZipped = source.isZipped;
      md5Hash = source.md5Hash;

      updateFilePieceList = VelteRix.BasicUtilities.cloneList(source.updateFilePieceList,
        partialClone, !partialClone, partialClone, new object[] { this });

      // The base copy runs last, after all derived fields and the piece list are set.
      base.BaseCopy(source, copyId, partialClone);
    }
    /// <summary>
    /// The hash uses only base members. This stays consistent with Equals, which requires base
    /// equality on top of the fields compared here.
    /// </summary>
    public override int GetHashCode()
    {
      return base.BaseGetHashCode();
    }
    /// <summary>
    /// Null or an object of another type is unequal; otherwise the typed overload decides.
    /// </summary>
    public override Boolean Equals(object obj)
    {
      if (obj == null) return false;
      if (!(obj is UpdateFile)) return false;
      return this.Equals((UpdateFile)obj);
    }
    public Boolean Equals(UpdateFile other)
    {
      if (other == null) return false;
      return UpdateFile.Equals(this, other);
    }
    /// <summary>
    /// Compares the fields in declaration order, stopping at the first difference, and defers to
    /// the base comparison only when all of them match. Two nulls are equal; a single null is not.
    /// </summary>
    public static Boolean Equals(UpdateFile a, UpdateFile b)
    {
      if (a == null && b == null) return true;
      if ((a == null && b != null) || (a != null && b == null)) return false;
      // Object.Equals on boxed nullables treats two nulls as equal and a null against a value as
      // unequal.
      if (!Object.Equals(a.infoTableNumber, b.infoTableNumber)) return false;
      if (!Object.Equals(a.infoId, b.infoId)) return false;
      if (!Object.Equals(a.active, b.active)) return false;
      if (!Object.Equals(a.actionType, b.actionType)) return false;
      if (!Object.Equals(a.isDirectory, b.isDirectory)) return false;
      // String.Equals compares ordinally and case-sensitively. Two null strings compare equal.
      if (!String.Equals(a.path, b.path)) return false;
      if (!String.Equals(a.relativePath, b.relativePath)) return false;
      if (!String.Equals(a.fileName, b.fileName)) return false;
      if (!String.Equals(a.fileExtension, b.fileExtension)) return false;
      if (!Object.Equals(a.dataSizeInBytes, b.dataSizeInBytes)) return false;
      if (!Object.Equals(a.fileCreatedDT, b.fileCreatedDT)) return false;
      if (!Object.Equals(a.fileLastModifiedDT, b.fileLastModifiedDT)) return false;
      if (!Object.Equals(a.isZipped, b.isZipped)) return false;
      if (!String.Equals(a.md5Hash, b.md5Hash)) return false;

      // skip of comparing member list
      // skip of comparing old state

      return NORMETOObject.Equals(a, b);
    }

    #region SqlHandler methods
    /// <summary>
    /// Called once per column of a read row. Names not listed here fall through to the base setter,
    /// which fills id and the other base columns. Each cast expects null or a value already boxed
    /// as the matching type (Int64, Boolean, String or DateTime); a value of another type throws
    /// InvalidCastException.
    /// </summary>
    public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
    {
      switch (col.name)
      {
        case "info_table_number":
          infoTableNumber = (Int64?)colVal.value;
          break;
        case "info_id":
          infoId = (Int64?)colVal.value;
          break;
        case "active":
          active = (Boolean?)colVal.value;
          break;
        case "action_type":
          // Requires Int32, matching the type declared for action_type in the column list and the
          // Int32 cast used when writing. Any other value resets the field to Add instead of
          // throwing.
          if (colVal.value != null && colVal.value is Int32)
            actionType = (UpdateFile.ActionType)(Int32)colVal.value;
          else actionType = UpdateFile.ActionType.Add;
          break;
        case "is_directory":
          isDirectory = (Boolean?)colVal.value;
          break;
        case "relative_path":
          relativePath = (String)colVal.value;
          break;
        case "file_name":
          fileName = (String)colVal.value;
          break;
        case "file_extension":
          fileExtension = (String)colVal.value;
          break;
        case "data_size_in_bytes":
          dataSizeInBytes = (Int64?)colVal.value;
          break;
        case "file_created_date":
          fileCreatedDT = (DateTime?)colVal.value;
          break;
        case "file_last_modified_date":
          fileLastModifiedDT = (DateTime?)colVal.value;
          break;
        case "is_zipped":
          isZipped = (Boolean?)colVal.value;
          break;
        case "md5_hash":
          md5Hash = (String)colVal.value;
          break;
        default:
          setBaseMemberFromSqlValue(col, colVal);
          break;
      }
    }
    /// <summary>
    /// Adds this object's own column values to queryCondColl, creating the collection when it is
    /// null. A select with idNotIncluded, an insert and an update all get twelve value columns.
    /// Only insert and update also add active. The path field is never sent because it has no
    /// column.
    /// </summary>
    public override void getDerivedSqlValues(normeto.libs.SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
    {
      // queryCondColl is a ref parameter, so a newly created collection reaches the caller.
      if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

      #region for select, insert, and update

      // & binds tighter than ||, so this reads as (Select and idNotIncluded) or Insert or Update.
      // A select that includes the id adds none of these columns.
      if (sqlActionType.Equals(normeto.libs.SqlHandler.SqlActionType.Select) & idNotIncluded ||
        sqlActionType.Equals(normeto.libs.SqlHandler.SqlActionType.Insert) ||
        sqlActionType.Equals(normeto.libs.SqlHandler.SqlActionType.Update))
      {
        // the name value pairs to select, insert, or update
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"), SqlColumnList, SqlColumn.CompareName());
        // Each value is added even when it is null; nothing here skips unset fields.
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoTableNumber)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoId)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action_type"), SqlColumnList, SqlColumn.CompareName());
        // The enum is written as its Int32 value (Add 0, Delete 1), matching what
        // setMemberFromSqlValue reads back.
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (Int32)this.actionType)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.isDirectory)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("relative_path"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.relativePath)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_name"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileName)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_extension"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileExtension)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_size_in_bytes"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, dataSizeInBytes)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_created_date"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileCreatedDT)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_last_modified_date"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileLastModifiedDT)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_zipped"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.isZipped)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("md5_hash"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.md5Hash)));
      }
      #endregion

      #region for insert and update
      // active is added only for insert and update, so it never becomes part of a select built by
      // this method.
      if (sqlActionType.Equals(normeto.libs.SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(normeto.libs.SqlHandler.SqlActionType.Update))
      {
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"), SqlColumnList, SqlColumn.CompareName());
        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active)));
      }
      #endregion
    }
    /// <summary>
    /// Builds a query that selects only the id column. The conditions hold every value column
    /// except active, plus the insert guid from the base class. Both ref collections are replaced
    /// with new ones, so whatever the caller passed in is discarded.
    /// </summary>
    public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
    {
      // get the id
      colColl = new SqlColumnCollection();
      // id is one of the base columns merged into the static list.
      SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"),
        SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);

      // get condition
      condColl = new SqlQueryConditionCollection();
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action_type"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (Int32)this.actionType)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.isDirectory)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("relative_path"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.relativePath)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_name"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileName)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_extension"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileExtension)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_size_in_bytes"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, dataSizeInBytes)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_created_date"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileCreatedDT)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_last_modified_date"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileLastModifiedDT)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_zipped"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.isZipped)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
      col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("md5_hash"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.md5Hash)));
    }
    #endregion

    /// <summary>
    /// Calls clearData on each piece first, then drops the list. A null or empty list simply ends
    /// with the field set to null.
    /// </summary>
    public void clearData()
    {
      if (ValneVo.NotNullOrEmpty<UpdateFilePiece>(updateFilePieceList))
      {
        foreach (UpdateFilePiece piece in updateFilePieceList)
        {
          piece.clearData();
        }
      }
      updateFilePieceList = null;
    }
    /// <summary>
    /// Converts each UpdateFile in order through convertToFile with the same flags, logging and
    /// counting one progress action per success. A cancel returns null with success false, even
    /// partway through. On the first failed item the loop stops and the files converted so far are
    /// returned with success false, so callers must check success and not only test for null.
    /// </summary>
    public static List<RennoZa.File> convertListToFile(
      List<UpdateFile> list,
      Boolean fullPathRequired,
      Boolean exists, Boolean mustExist, Boolean getData,
      ProgressTracker progTrack,
      ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap,
      out Boolean success)
    {
      success = true;
      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      #region initialize method-level members

      String msg = null;

      // Null or empty input counts as failure rather than an empty result, and no message is
      // logged for it.
      if (!ValneVo.NotNullOrEmpty<UpdateFile>(list)) { success = false; return null; }

      #endregion

      List<RennoZa.File> fileList = null;
      Boolean res = false;

      for (int a = 0; a < list.Count; a++)
      {
        // Cancellation is checked before each item. A cancel returns null and discards any files
        // already converted.
        if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

        // res carries the outcome for this item. A failure also leaves convertToFile's own message
        // in errorTracker.
        RennoZa.File convertedFile = list[a].convertToFile(fullPathRequired, exists, mustExist, getData,
          progTrack, ref errorTracker, bwWrap, out res);
        if (!res)
        {
          // The index in this message counts from zero, while the progress message below counts
          // from one. The third item fails as list[2] but succeeds as Converted UpdateFile[3] of
          // n.
          msg = "normeto.libs.Update.UpdateFile->convertList(...):Error: failed to convert list[" + a.ToString() + "]";
          NORMETOErrorTracker.addStr(errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          success = false;
          break;
        }

        // fileList starts null and is created on the first successful add, so a failure on item 0
        // returns null.
        ValneVo.Add<RennoZa.File>(ref fileList, convertedFile);

        msg = "Converted UpdateFile[" + (a + 1).ToString() + "] of " + list.Count.ToString() + " to File";
        ProgressTracker.addLog(progTrack, msg);
        NORMETOLog.printToLog(msg, Color.DarkGreen);

        // increment actions completed
        ProgressTracker.incrementAction(progTrack, 1);
      }

      return fileList;
    }
    /// <summary>
    /// Builds a RennoZa.File for path joined with fileName plus fileExtension, copies this object's
    /// metadata onto it when exists is false, and links it back through originalObj. When isZipped
    /// is true, a second File for fileName plus .zip in the same folder is attached as file.zip.
    /// Pieces, if any, are converted and attached to the zip File when zipped, otherwise to the
    /// main File. A cancel, a missing fileName or any failed step returns null with success false.
    /// </summary>
    public RennoZa.File convertToFile(
      Boolean fullPathRequired,
      Boolean exists, Boolean mustExist, Boolean getData,
      ProgressTracker progTrack,
      ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap,
      out Boolean success)
    {
      success = true;
      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      // method-level member initialization
      String msg = null;
      // fileName is required; fileExtension is optional.
      if (String.IsNullOrEmpty(fileName))
      {
        msg = "normeto.libs.Update.UpdateFile->convertToFile(...):Error: fileName is null or empty";
        NORMETOErrorTracker.addStr(errorTracker, msg, true);
        NORMETOLog.printToLog(msg, Color.DarkRed);
        success = false;
        return null;
      }
      // For path data, fileName report and fileExtension .txt, Path.Combine below gives
      // data\report.txt on Windows. With no extension it looks for data\report.
      StringBuilder builder = new StringBuilder();
      builder.Append(fileName);
      if (!String.IsNullOrEmpty(fileExtension)) builder.Append(fileExtension);
      String lookFor = null;

      List<String> pathStrList = null;
      // pathStrList starts null and is created by the first Add; its items are then joined by
      // Path.Combine.
      ValneVo.Add<String>(ref pathStrList, path);
      ValneVo.Add<String>(ref pathStrList, builder.ToString());
      lookFor = System.IO.Path.Combine(pathStrList.ToArray());

      RennoZa.File convertedFile = null;
      // Both locals point at the main File here. convertedFile is moved to the zip File below, so
      // pieces end up on whichever File was built last.
      RennoZa.File file = convertedFile = new RennoZa.File(lookFor,
          fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, false);
      // success is the constructor's out value, so a failed constructor returns with success
      // already false.
      if (!success)
      {
        msg = "normeto.libs.Update.UpdateFile->convertToFile(...):Error: File constructor for file failed";
        NORMETOErrorTracker.addStr(errorTracker, msg, true);
        NORMETOLog.printToLog(msg, Color.DarkRed);
        return null;
      }
      // When the file is not expected to exist, the stored metadata fills in values that would
      // otherwise come from disk.
      if (!exists)
      {
        file.isDirectory = this.isDirectory;
        file.relativePath = this.relativePath;
        file.name = this.fileName;
        file.extension = this.fileExtension;
        file.createdDT = this.fileCreatedDT;
        file.lastModifiedDT = this.fileLastModifiedDT;
        // !(HasValue && Value) treats a null isZipped like false, so an unknown zip flag still
        // copies the size onto the main File.
        if (!(isZipped.HasValue && isZipped.Value))
          file.size = this.dataSizeInBytes;
      }
      file.originalObj = this;
      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      // The zip path reuses path and fileName but drops fileExtension, so report.txt is paired
      // with report.zip beside it.
      if (isZipped.HasValue && isZipped.Value)
      {
        StringBuilder zipBuilder = new StringBuilder();
        zipBuilder.Append(fileName).Append(".zip");
        lookFor = null;

        pathStrList = null;
        ValneVo.Add<String>(ref pathStrList, path);
        ValneVo.Add<String>(ref pathStrList, zipBuilder.ToString());
        lookFor = System.IO.Path.Combine(pathStrList.ToArray());
        // Assigning both file.zip and convertedFile makes the zip File the target for the pieces
        // below.
        file.zip = convertedFile = new RennoZa.File(lookFor,
          fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, false);

        if (!success)
        {
          msg = "normeto.libs.Update.UpdateFile->convertToFile(...):Error: File constructor for file->zip failed";
          NORMETOErrorTracker.addStr(errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          return null;
        }

        // The zip metadata mirrors the main entry, except that extension is fixed to .zip and size
        // is set from dataSizeInBytes.
        if (!exists)
        {
          file.zip.isDirectory = this.isDirectory;
          file.zip.relativePath = this.relativePath;
          file.zip.name = this.fileName;
          file.zip.extension = ".zip";
          file.zip.createdDT = this.fileCreatedDT;
          file.zip.lastModifiedDT = this.fileLastModifiedDT;
          file.zip.size = this.dataSizeInBytes;
        }
      }

      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      // Pieces are converted through UpdateFilePiece.convertListToFilePiece, which is given this
      // object and the main File.
      if (ValneVo.NotNullOrEmpty<UpdateFilePiece>(updateFilePieceList))
      {
        List<RennoZa.FilePiece> filePieceList =
          UpdateFilePiece.convertListToFilePiece(updateFilePieceList, this, file, progTrack,
            ref errorTracker, bwWrap, out success);
        if (!success)
        {
          msg = "normeto.libs.Update.UpdateFile->convert(...):Error: failed to convert UpdateFilePiece List to FilePiece List";
          NORMETOErrorTracker.addStr(errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          return null;
        }
        // convertedFile is the zip File when isZipped is true, otherwise the main File.
        convertedFile.pieceList = filePieceList;
      }

      return file;
    }

    /// <summary>
    /// Mirror of convertListToFile: converts each File back to its UpdateFile in order, logging and
    /// counting one progress action per success. Null or empty input is logged and returns null. A
    /// cancel returns null. The first failed item stops the loop and returns the items converted so
    /// far with success false.
    /// </summary>
    public static List<UpdateFile> convertListFromFile(
      List<RennoZa.File> fileList, ProgressTracker progTrack,
      ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap,
      out Boolean success)
    {
      success = true;
      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      String msg = null;
      // Unlike convertListToFile, empty input here is logged as an error.
      if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileList))
      {
        msg = "normeto.libs.Update.UpdateFile->convertListFromFile(...):Error: fileList is null or empty";
        NORMETOErrorTracker.addStr(errorTracker, msg, true);
        NORMETOLog.printToLog(msg, Color.DarkRed);
        success = false;
        return null;
      }

      Boolean res = false;
      List<UpdateFile> list = null;

      for (Int32 a = 0; a < fileList.Count; a++)
      {
        if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

        RennoZa.File file = fileList[a];
        // convertFromFile throws, rather than returning false, when a File lacks an UpdateFile in
        // originalObj. That exception passes up through this loop.
        UpdateFile updateFile = convertFromFile(file, progTrack, ref errorTracker, bwWrap, out res);
        if (!res)
        {
          msg = "normeto.libs.Update.UpdateFile->convertListFromFile(...):Error: failed to convert fileList[" + a.ToString() + "]";
          NORMETOErrorTracker.addStr(errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          success = false;
          break;
        }
        ValneVo.Add<UpdateFile>(ref list, updateFile);

        msg = "normeto.libs.Update.UpdateFile->convertListFromFile(...): Converted File[" + (a + 1).ToString() +
          "] of " + fileList.Count.ToString() + " to UpdateFile";
        ProgressTracker.addLog(progTrack, msg);
        NORMETOLog.printToLog(msg, Color.DarkGreen);

        // increment actions completed
        ProgressTracker.incrementAction(progTrack, 1);
      }
      return list;
    }
    /// <summary>
    /// Returns the UpdateFile stored in file.originalObj, not a new object, after refreshing its
    /// isZipped, md5Hash and piece list from the File. The changes are therefore visible to anyone
    /// holding that UpdateFile, including the list that was earlier passed to convertListToFile.
    /// </summary>
    public static UpdateFile convertFromFile(RennoZa.File file,
      ProgressTracker progTrack,
      ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap,
      out Boolean success)
    {
      success = true;
      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      // if any parameters are missing or invalid, error and stop
      String msg = null;
      if (file == null)
      {
        msg = "normeto.libs.Update.UpdateFile->convertFromFile(...):Error: file is null";
        NORMETOErrorTracker.addStr(errorTracker, msg, true);
        NORMETOLog.printToLog(msg, Color.DarkRed);
        success = false;
        return null;
      }

      // get the UpdateFile object
      UpdateFile origUpdateFile = null;
      if (file.originalObj != null && file.originalObj is UpdateFile)
        origUpdateFile = (UpdateFile)file.originalObj;

      UpdateFile updateFile = null;
      // No new UpdateFile is built from the File. A missing back-link logs the error and then
      // throws instead of returning null, so callers must be ready for an exception here.
      if (origUpdateFile != null)
        updateFile = origUpdateFile;
      else
      {
        msg = "normeto.libs.Update.UpdateFile->convertFromFile(...):Error: File.originalObj is null or not UpdateFile";
        NORMETOErrorTracker.addStr(errorTracker, msg, true);
        NORMETOLog.printToLog(msg, Color.DarkRed);
        success = false;
        throw new Exception();
      }

      if (ThreadWrapper.cancelled(bwWrap)) { success = false; return null; }

      // True only for a File known to be a non-directory whose zip has pieces. A null isDirectory
      // gives false, and an earlier true value is overwritten.
      updateFile.isZipped = (file.isDirectory.HasValue && !file.isDirectory.Value && file.zip != null &&
        ValneVo.NotNullOrEmpty<RennoZa.FilePiece>(file.zip.pieceList));

      // Directories and Files whose isDirectory is unknown keep their previous md5Hash and piece
      // list.
      if (file.isDirectory.HasValue && !file.isDirectory.Value)
      {
        // The hash is taken from the file at fullPath only when that file exists; otherwise
        // md5Hash keeps its old value.
        if (!String.IsNullOrEmpty(file.fullPath) && System.IO.File.Exists(file.fullPath))
          updateFile.md5Hash = RennoZa.calculateMd5Checksum(file.fullPath);
        // Zip pieces take precedence over the main File's pieces, and only one list is converted.
        // If neither list has pieces, the old updateFilePieceList stays as it was.
        if (file.zip != null && ValneVo.NotNullOrEmpty<RennoZa.FilePiece>(file.zip.pieceList))
        {
          updateFile.updateFilePieceList = UpdateFilePiece.convertListFromFilePiece(file.zip.pieceList, updateFile,
            progTrack, ref errorTracker, bwWrap, out success);
          if (!success)
          {
            msg = "normeto.libs.Update.UpdateFile->convertFromFile(...):Error: failed to convert file.zip.filePieceList to List of UpdateFilePiece";
            NORMETOErrorTracker.addStr(errorTracker, msg, true);
            NORMETOLog.printToLog(msg, Color.DarkRed);
            return null;
          }
        }
        else if (ValneVo.NotNullOrEmpty<RennoZa.FilePiece>(file.pieceList))
        {
          // Used only when the zip has no pieces, which also means isZipped was just set to false.
          updateFile.updateFilePieceList = UpdateFilePiece.convertListFromFilePiece(file.pieceList, updateFile,
            progTrack, ref errorTracker, bwWrap, out success);
          if (!success)
          {
            msg = "normeto.libs.Update.UpdateFile->convertFromFile(...):Error: failed to convert file.filePieceList to List of UpdateFilePiece";
            NORMETOErrorTracker.addStr(errorTracker, msg, true);
            NORMETOLog.printToLog(msg, Color.DarkRed);
            return null;
          }
        }
      }
      return updateFile;
    }
    #endregion

    #region Objects

    #region Container


    /// <summary>
    /// Holds a list of UpdateFile objects loaded by its select methods. Each method builds a column
    /// set and conditions from the static column list and calls the base sqlSelect. The default
    /// constructor applies the same config override as UpdateFile's own constructor.
    /// </summary>
    public class ListContainer : NORMETOObjectListContainer<UpdateFile>
    {

      #region Construstor
      public ListContainer() :
        base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
      {
        // if this is a web db, set up the UpdateFile.ListContainer object for a web db
        if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
        {
          dbLoc = RensaFen.DatabaseLocation.Local;
          externalDb = null;
        }
        else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
        {
          this.dbLoc = RensaFen.DatabaseLocation.Web;
          this.externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
        }
      }
      /// <summary>
      /// Uses the given location and external db with no config override.
      /// </summary>
      public ListContainer(RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb) :
        base(dbLoc, externalDb, null) { }
      #endregion

      #region Methods
      /// <summary>
      /// Selects all columns and adds a condition only for each argument that has a value. With
      /// every argument null, no condition is added.
      /// </summary>
      public Boolean select(Int64? id,
        Int64? infoTableNumber, Int64? infoId, Boolean? active,
        UpdateFile.ActionType? actionType, Boolean? isDirectory,
        ThreadWrapper bwWrap)
      {
        SqlColumnCollection colColl =
          new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

        SqlColumn col = null;
        if (id.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id.Value)));
        }
        if (infoTableNumber.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber.Value)));
        }
        if (infoId.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId.Value)));
        }
        if (active.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active.Value)));
        }
        if (actionType.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("action_type"),
            SqlColumnListStatic, SqlColumn.CompareName());
          // The enum is sent as an int, the same way getDerivedSqlValues writes it.
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)actionType.Value)));
        }
        if (isDirectory.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, isDirectory.Value)));
        }

        return base.sqlSelect(null, colColl, condColl, false, bwWrap);
      }
      /// <summary>
      /// Overload that selects all columns.
      /// </summary>
      public Boolean selectForInfo(Int64? infoTableNumber, Int64? infoId,
        ThreadWrapper bwWrap)
      {
        return this.selectForInfo(null, infoTableNumber, infoId, bwWrap);
      }
      /// <summary>
      /// Always filters on active being true. infoTableNumber and infoId are added as conditions
      /// even when null, unlike in select. A null colColl is replaced by one built from getNewList
      /// over the static list, so all columns are read.
      /// </summary>
      public Boolean selectForInfo(SqlColumnCollection colColl, Int64? infoTableNumber, Int64? infoId,
        ThreadWrapper bwWrap)
      {
        if (colColl == null)
          colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

        // get the column to query
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"),
          SqlColumnListStatic, SqlColumn.CompareName());
        // Only rows whose active value is true are matched.
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

        return base.sqlSelect(null, colColl, condColl, false, bwWrap);
      }
      /// <summary>
      /// Passes all six values as conditions even when they are null, unlike select, which skips
      /// absent ones. No condition on active is added.
      /// </summary>
      public Boolean selectWithNullable(
        Int64? infoTableNumber, Int64? infoId, Boolean? isDirectory,
        String relativePath, String fileName, String fileExtension,
        ThreadWrapper bwWrap)
      {

        // get columns to select
        SqlColumnCollection colColl =
          new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

        // get the column to query
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, isDirectory)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("relative_path"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, relativePath)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_name"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileName)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_extension"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fileExtension)));

        return base.sqlSelect(null, colColl, condColl, false, bwWrap);
      }
      /// <summary>
      /// Reads only data_size_in_bytes for active, non-directory rows with the given info pair.
      /// </summary>
      public Boolean selectDataSizeInBytes(Int64 infoTableNumber, Int64 infoId, ThreadWrapper bwWrap)
      {

        SqlColumnCollection colColl = new SqlColumnCollection();
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_size_in_bytes"),
          SqlColumnListStatic, SqlColumn.CompareName());

        // get columns to select
        colColl.setColumn(col);

        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

        // get the column to query
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"),
          SqlColumnListStatic, SqlColumn.CompareName());
        // Directories are excluded by an explicit false condition.
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"),
          SqlColumnListStatic, SqlColumn.CompareName());
        // only query active files
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

        return base.sqlSelect(null, colColl, condColl, true, null, false, bwWrap);
      }
      /// <summary>
      /// Builds a display table: each loaded object with an id becomes one row, keyed by a
      /// two-element array of source table number and id, holding the object and a description. For
      /// source table 5, id 12, fileName report and fileExtension .txt, the description is (5-12)
      /// report.txt; with no fileName it is (5-12) .txt; a directory adds (Directory). With
      /// addNone, a row keyed {-1, -1} with no object and noneName as its text is placed first.
      /// </summary>
      public static DataTable getDT(string tableName, UpdateFile.ListContainer listCont, Boolean addNone, string noneName)
      {
        DataTable table = new DataTable(tableName);

        DataColumn TableNumberAndIdColumn = new DataColumn("TableNumberAndId", typeof(Int64[]));
        DataColumn ObjColumn = new DataColumn("Obj", typeof(UpdateFile));
        DataColumn DescriptionColumn = new DataColumn("Description", typeof(String));

        table.Columns.Add(TableNumberAndIdColumn);
        table.Columns.Add(ObjColumn);
        table.Columns.Add(DescriptionColumn);

        DataColumn[] keys = new DataColumn[1] { TableNumberAndIdColumn };
        table.PrimaryKey = keys;

        if (NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(listCont))
        {
          foreach (UpdateFile lObj in listCont.list)
          {
            // Rows without an id are skipped, because the key needs one.
            if (!lObj.id.HasValue) continue;

            DataRow row = table.NewRow();
            // The key is a new array holding the source table number first and the id second.
            row["TableNumberAndId"] = new Int64[2] { lObj.sourceTableNumber, lObj.id.Value };
            row["Obj"] = lObj;

            StringBuilder builder = new StringBuilder();
            builder.Append("(").Append(lObj.sourceTableNumber).Append("-").Append(lObj.id.Value).Append(")");
            Boolean hasFileName = false;
            if (!string.IsNullOrEmpty(lObj.fileName))
            {
              builder.Append(" ").Append(lObj.fileName);
              hasFileName = true;
            }

            if (!string.IsNullOrEmpty(lObj.fileExtension))
            {
              // The space is added here only when no name supplied one, so an extension alone
              // still follows the id after a single space.
              if (!hasFileName) builder.Append(" ");
              builder.Append(lObj.fileExtension);
            }

            if (lObj.isDirectory.HasValue && lObj.isDirectory.Value)
            {
              if (0 < builder.Length) builder.Append(" ");
              builder.Append("(Directory)");
            }

            row["Description"] = builder.ToString();
            table.Rows.Add(row);
          }
        }

        if (addNone)
        {
          DataRow newRow = table.NewRow();
          // The -1 pair marks the none row, which holds no object.
          newRow["TableNumberAndId"] = new Int64[] { -1, -1 };
          newRow["Obj"] = null;
          newRow["Description"] = noneName;
          // InsertAt 0 keeps the none row first, whatever else was loaded.
          table.Rows.InsertAt(newRow, 0);
        }
        return table;
      }
      #endregion
    }
    #endregion

    #region Data
    /// <summary>
    /// Writes to the update_file table without loading objects. updateActive changes only the
    /// active column and delete removes rows, both matched by the info pair. The default
    /// constructor applies the same config override as UpdateFile's own constructor.
    /// </summary>
    public class SqlHandler : NORMETOObjectSqlHandler<UpdateFile>
    {
      #region Construstor
      public SqlHandler() :
        base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
      {
        // if this is a web db, set up the UpdateFile.SqlHandler object for a web db
        if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
        {
          dbLoc = RensaFen.DatabaseLocation.Local;
          externalDb = null;
        }
        else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
        {
          this.dbLoc = RensaFen.DatabaseLocation.Web;
          this.externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
        }
      }
      /// <summary>
      /// Uses the given location and external db with no config override.
      /// </summary>
      public SqlHandler(RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb) :
        base(dbLoc, externalDb, null)
      {
      }
      #endregion

      /// <summary>
      /// Sets active on the rows matching the given info values. Each filter is added only when its
      /// argument has a value, so with both null no condition is passed to base.update. active
      /// itself may be null.
      /// </summary>
      public Boolean updateActive(Int64? infoTableNumber, Int64? infoId, Boolean? active)
      {
        SqlQueryConditionCollection fieldColl = new SqlQueryConditionCollection();
        SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"),
          SqlColumnListStatic, SqlColumn.CompareName());
        fieldColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active)));

        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
        if (infoTableNumber.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
        }
        if (infoId.HasValue)
        {
          col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
            SqlColumnListStatic, SqlColumn.CompareName());
          condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));
        }

        return base.update(null, fieldColl, condColl);
      }

      /// <summary>
      /// Both values are non-nullable, so the condition always has both parts. rowsAffected comes
      /// from base.delete.
      /// </summary>
      public Boolean delete(Int64 infoTableNumber, Int64 infoId, out Int32 rowsAffected)
      {
        SqlColumn col = null;
        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_table_number"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber)));
        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("info_id"),
          SqlColumnListStatic, SqlColumn.CompareName());
        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId)));

        return base.delete(null, condColl, out rowsAffected);
      }
    }
    #endregion

    #region Process
    /// <summary>
    /// Static task bodies that run on a TaskData. convertToFile fills FileList from UpdateFileList,
    /// convertFromFile fills UpdateFileList from FileList, and taskCompleted calls the UpdaterLoad1
    /// callback. Each body throws if it is given anything other than a TaskData.
    /// </summary>
    public class Task : NORMETOTask
    {

      #region Process
      //'
      //' This may involve a very long process, and should NOT lock anything inside
      //'
      public static void convertToFile(NORMETOTaskData data)
      {
        #region initialize

        // data passing wrapper
        if (data == null ||
            !(data is TaskData))
          throw new Exception();
        // The to-file body converts procWrap.UpdateFileList with one progress action per
        // UpdateFile. Errors reach the caller only through procWrap.errorTracker.
        TaskData procWrap = (TaskData)data;

        // log that process is starting
        String msg = "normeto.libs.Update.UpdateFile.Process.convertToFile(): starting";
        NORMETOLog.printToLog(msg);

        // if thread has been cancelled, return
        if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;
        #endregion

        #region initialize method-level members
        // get the LoadingProgressCtrl from the list of controls, if any
        LoadingProgressCtrl loadingBar = null;
        // The first LoadingProgressCtrl found in ctrlList becomes the progress bar. With none,
        // ProgressTracker is built with a null bar.
        if (ValneVo.NotNullOrEmpty<object>((List<object>)procWrap.ctrlList))
          foreach (object ctrl in procWrap.ctrlList)
            if (ctrl is LoadingProgressCtrl)
            {
              loadingBar = (LoadingProgressCtrl)ctrl;
              break;
            }

        // count total actions to do
        Int32 actionsToDo = ValneVo.getCount<UpdateFile>(procWrap.UpdateFileList);

        // initialize the progress tracker to track progress
        ProgressTracker progTrack = new ProgressTracker(loadingBar, actionsToDo);
        if (loadingBar != null) loadingBar.initFromProgressTracker(progTrack, procWrap.threadWrap);

        // write to log that processing is starting
        progTrack.addLog(msg);

        // if any parameters are missing or invalid, error and stop
        Boolean missingParams = false;
        // A null or empty list logs two errors and returns without touching FileList.
        if (!ValneVo.NotNullOrEmpty<UpdateFile>(procWrap.UpdateFileList))
        {
          missingParams = true;
          msg = "normeto.libs.Update.UpdateFile.Process.convertToFile():Error: No UpdateFile(s) included to convert";
          NORMETOErrorTracker.addStr(ref procWrap.errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
        }

        if (missingParams)
        {
          msg = "normeto.libs.Update.UpdateFile.Process.convertToFile():Error: parameter missing or invalid, stopping";
          NORMETOErrorTracker.addStr(ref procWrap.errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          return;
        }
        #endregion

        #region process the task
        // process the data
        Boolean res = false;

        // Full paths are required, the files must exist and no data is read. Because exists is
        // true, convertToFile does not copy stored metadata onto the Files. The returned list
        // replaces FileList even on failure, when it may be partial or null.
        procWrap.FileList = UpdateFile.convertListToFile(
          procWrap.UpdateFileList,
          true,
          true, true, false,
          progTrack,
          ref procWrap.errorTracker, procWrap.threadWrap, out res);
        #endregion
      }
      /// <summary>
      /// Same shape as convertToFile, in the other direction. Because convertFromFile returns the
      /// objects held in each File's originalObj, the new UpdateFileList holds those same objects.
      /// </summary>
      public static void convertFromFile(NORMETOTaskData data)
      {
        #region initialize

        // data passing wrapper
        if (data == null ||
            !(data is TaskData))
          throw new Exception();
        TaskData procWrap = (TaskData)data;

        // log that process is starting
        String msg = "normeto.libs.Update.UpdateFile.Process.convertFromFile(): starting";
        NORMETOLog.printToLog(msg);

        // if thread has been cancelled, return
        if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;
        #endregion

        #region initialize method-level members
        // get the LoadingProgressCtrl from the list of controls, if any
        LoadingProgressCtrl loadingBar = null;
        if (ValneVo.NotNullOrEmpty<object>((List<object>)procWrap.ctrlList))
          foreach (object ctrl in procWrap.ctrlList)
            if (ctrl is LoadingProgressCtrl)
            {
              loadingBar = (LoadingProgressCtrl)ctrl;
              break;
            }

        // count total actions to do
        Int32 actionsToDo = ValneVo.getCount<RennoZa.File>(procWrap.FileList);
        // The total counts one action per File plus one per piece in each File's own pieceList;
        // zip pieces are not counted. For example, two Files with 3 and 0 pieces give 5. A cancel
        // during counting returns before any tracker exists.
        if (ValneVo.NotNullOrEmpty<RennoZa.File>(procWrap.FileList))
          foreach (RennoZa.File file in procWrap.FileList)
          {
            if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;
            actionsToDo += ValneVo.getCount<RennoZa.FilePiece>(file.pieceList);
          }

        // initialize the progress tracker to track progress
        ProgressTracker progTrack = new ProgressTracker(loadingBar, actionsToDo);
        if (loadingBar != null) loadingBar.initFromProgressTracker(progTrack, procWrap.threadWrap);

        // write to log that processing is starting
        progTrack.addLog(msg);

        // if any parameters are missing or invalid, error and stop
        Boolean missingParams = false;
        if (!ValneVo.NotNullOrEmpty<RennoZa.File>(procWrap.FileList))
        {
          missingParams = true;
          msg = "normeto.libs.Update.UpdateFile.Process.convertFromFile():Error: No File(s) included to convert";
          NORMETOErrorTracker.addStr(ref procWrap.errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
        }

        if (missingParams)
        {
          msg = "normeto.libs.Update.UpdateFile.Process.convertFromFile():Error: parameter missing or invalid, stopping";
          NORMETOErrorTracker.addStr(ref procWrap.errorTracker, msg, true);
          NORMETOLog.printToLog(msg, Color.DarkRed);
          return;
        }
        #endregion

        #region process the task
        // process the data
        Boolean res = false;

        // The result replaces UpdateFileList even when conversion fails or is cancelled, in which
        // case it may be null or partial.
        procWrap.UpdateFileList = UpdateFile.convertListFromFile(
          procWrap.FileList,
          progTrack,
          ref procWrap.errorTracker, procWrap.threadWrap, out res);
        #endregion
      }

      /// <summary>
      /// Invokes the callback stored on the TaskData when one is set. With none, it does nothing
      /// beyond the type check.
      /// </summary>
      public static void taskCompleted(NORMETOTaskData data)
      {
        // data passing wrapper
        if (data == null ||
            !(data is TaskData))
          throw new Exception();
        TaskData procWrap = (TaskData)data;

        // refresh the UI to show the file progress has completed,
        // and refresh interface components when the process is updated
        if (procWrap.UpdaterLoad1 != null) procWrap.UpdaterLoad1(procWrap);
      }
      #endregion

      #region Objects
      /// <summary>
      /// Stored on TaskData and exposed through TaskProp.
      /// </summary>
      public enum TaskType
      {
        ConvertToFile, ConvertFromFile
      }

      #region Task Object
      #region Data Passing Object (Source of Tasks)

      //'
      //' Process Wrapper container
      //'
      public class TaskData : NORMETOTaskData
      {
        #region Members
        /// <summary>
        /// Set only by the constructors and read-only through TaskProp.
        /// </summary>
        UpdateFile.Task.TaskType task;
        /// <summary>
        /// Input for the from-file body and output of the to-file body.
        /// </summary>
        List<RennoZa.File> fileList;
        /// <summary>
        /// Input for the to-file body and output of the from-file body.
        /// </summary>
        List<UpdateFile> updateFileList;
        #endregion

        #region Properties
        public UpdateFile.Task.TaskType TaskProp
        {
          get { return task; }
        }
        public List<RennoZa.File> FileList
        {
          set { fileList = value; }
          get { return fileList; }
        }
        public List<UpdateFile> UpdateFileList
        {
          set { updateFileList = value; }
          get { return updateFileList; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Constructor for a to-file task: only updateFileList is set, and fileList stays null
        /// until the task fills it. The base receives null and false for its other options.
        /// </summary>
        public TaskData(
          NORMETOTaskData.TaskAction taskAction,
          NORMETOTaskData.TaskCompleted taskCompleted,
          Boolean async, UpdateFile.Task.TaskType task,
          List<UpdateFile> updateFileList,
          List<object> ctrlList) :
          base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
        {
          // async is a base field, assigned after the base constructor has run.
          this.async = async; this.task = task;
          this.updateFileList = updateFileList;
        }
        /// <summary>
        /// Constructor for a from-file task: only fileList is set, and updateFileList stays null
        /// until the task fills it.
        /// </summary>
        public TaskData(
          NORMETOTaskData.TaskAction taskAction,
          NORMETOTaskData.TaskCompleted taskCompleted,
          Boolean async, UpdateFile.Task.TaskType task,
          List<RennoZa.File> fileList,
          List<object> ctrlList) :
          base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
        {
          this.async = async; this.task = task;
          this.fileList = fileList;
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Signature of the callback that taskCompleted invokes with this TaskData.
        /// </summary>
        public delegate void Updater_uploadAddUpload_complete(TaskData procWrap);
        public Updater_uploadAddUpload_complete UpdaterLoad1
        {
          set { updaterLoad1 = value; }
          get { return updaterLoad1; }
        }
        Updater_uploadAddUpload_complete updaterLoad1;
        #endregion
      }

      #endregion
      #endregion
      #endregion
    }
    #endregion

    #region Sorter
    /// <summary>
    /// Groups the comparers. The static accessors further down create each one lazily and hand out
    /// shared instances.
    /// </summary>
    public class ComparerClasses
    {
      #region Comparers
      public class CompareIsDirectory : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.CompareIsDirectory.CompareStatic(a, b);
        }
        /// <summary>
        /// A null isDirectory sorts before any value, then false before true, so files come before
        /// directories. Both a and b are dereferenced, so neither may be null.
        /// </summary>
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          if (!a.isDirectory.HasValue)
          {
            if (!b.isDirectory.HasValue) return 0;
            else return -1;
          }

          if (!b.isDirectory.HasValue) return 1;

          return a.isDirectory.Value.CompareTo(b.isDirectory.Value);
        }
      }
      public class ComparePath : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.ComparePath.CompareStatic(a, b);
        }
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          // Delegates to NORMETOString.CompareNormal on the raw strings; how nulls sort is up to
          // that comparer.
          return NORMETOString.CompareNormal().Compare(a.path, b.path);
        }
      }
      public class CompareFileName : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.CompareFileName.CompareStatic(a, b);
        }
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          return NORMETOString.CompareNormal().Compare(a.fileName, b.fileName);
        }
      }
      public class CompareFileExtension : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.CompareFileExtension.CompareStatic(a, b);
        }
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          return NORMETOString.CompareNormal().Compare(a.fileExtension, b.fileExtension);
        }
      }
      public class CompareRelativePath : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.CompareRelativePath.CompareStatic(a, b);
        }
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          return NORMETOString.CompareNormal().Compare(a.relativePath, b.relativePath);
        }
      }
      public class CompareCustom1 : IComparer<UpdateFile>
      {
        public Int32 Compare(UpdateFile a, UpdateFile b)
        {
          return UpdateFile.ComparerClasses.CompareCustom1.CompareStatic(a, b);
        }
        /// <summary>
        /// Orders by directory flag, then path, fileName, fileExtension and relativePath, each
        /// consulted only when all earlier keys tie. Two files in the same path named a with
        /// extensions .txt and .zip tie on name and are ordered by extension.
        /// </summary>
        public static Int32 CompareStatic(UpdateFile a, UpdateFile b)
        {
          Int32 result = UpdateFile.ComparerClasses.CompareIsDirectory.CompareStatic(a, b);
          if (result != 0) return result;

          result = UpdateFile.ComparerClasses.ComparePath.CompareStatic(a, b);
          if (result != 0) return result;

          result = UpdateFile.ComparerClasses.CompareFileName.CompareStatic(a, b);
          if (result != 0) return result;

          result = UpdateFile.ComparerClasses.CompareFileExtension.CompareStatic(a, b);
          if (result != 0) return result;

          return UpdateFile.ComparerClasses.CompareRelativePath.CompareStatic(a, b);
        }
      }
      #endregion
    }

    #region Comparer setup

    /// <summary>
    /// Cached comparer instances, each created on the first call to its matching accessor.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> IsDirectoryComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> PathComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> FileNameComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> FileExtensionComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> RelativePathComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<UpdateFile> Custom1Comparer = null;
    #endregion

    /// <summary>
    /// Creates the comparer once and returns the same instance afterward. The comparers hold no
    /// fields, so one instance serves every caller.
    /// </summary>
    public static IComparer<UpdateFile> CompareIsDirectory()
    {
      if (IsDirectoryComparer == null)
        IsDirectoryComparer = new UpdateFile.ComparerClasses.CompareIsDirectory();
      return IsDirectoryComparer;
    }
    public static IComparer<UpdateFile> ComparePath()
    {
      if (PathComparer == null)
        PathComparer = new UpdateFile.ComparerClasses.ComparePath();
      return PathComparer;
    }
    public static IComparer<UpdateFile> CompareFileName()
    {
      if (FileNameComparer == null)
        FileNameComparer = new UpdateFile.ComparerClasses.CompareFileName();
      return FileNameComparer;
    }
    public static IComparer<UpdateFile> CompareFileExtension()
    {
      if (FileExtensionComparer == null)
        FileExtensionComparer = new UpdateFile.ComparerClasses.CompareFileExtension();
      return FileExtensionComparer;
    }
    public static IComparer<UpdateFile> CompareRelativePath()
    {
      if (RelativePathComparer == null)
        RelativePathComparer = new UpdateFile.ComparerClasses.CompareRelativePath();
      return RelativePathComparer;
    }
    public static IComparer<UpdateFile> CompareCustom1()
    {
      if (Custom1Comparer == null)
        Custom1Comparer = new UpdateFile.ComparerClasses.CompareCustom1();
      return Custom1Comparer;
    }
    #endregion

    #endregion

    #region Enumerators
    /// <summary>
    /// Stored in action_type as its Int32 value: Add is 0 and Delete is 1. Add is also the value
    /// read back for a missing or non-Int32 column value.
    /// </summary>
    public enum ActionType
    {
      Add, Delete
    }
    #endregion
  }
}
