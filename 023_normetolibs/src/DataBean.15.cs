using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using normeto.opti.utilities;

namespace normeto.libs
{
  #region Databeans
  public partial class DataBean
  {
    #region methods
    #region SIG methods

    #region sig files - select only

    /// <summary>
    /// Gets the SIG Files of every Form
    /// </summary>
    public File[] getSIGFile()
    {
      List<File> lst = new List<File>();
      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select * from sig_file");
      if (rs != null && rs.Read())
      {
        do
        {
          // The same column positions as getSIGFile(form).
          File file = new File(rs.GetInt32(0), 0, 0, 0, String.Empty, String.Empty, DataBean.getDate(rs, 2), rs.GetString(1), 0, null);
          file.data = DataBean.getBlob(rs, 3);
          lst.Add(file);
        }
        while (rs.Read());
      }

      DatabaseReader.close(rs);
      return lst.ToArray();
    }

    /// <summary>
    /// Gets all SIG Files associated with the given Form
    /// </summary>
    public File[] getSIGFile(String form)
    {
      List<File> lst = new List<File>();
      StringBuilder sb = new StringBuilder();
      sb.Append("select * from sig_file where form = ");
      sb.Append(DataBean.validateStr(form));
      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
      if (rs != null && rs.Read())
      {
        do
        {
          // Columns are read by position from select *: 0 id, 1 the string passed to File, 2 date,
          // 3 data. This depends on the sig_file column order.
          File file = new File(rs.GetInt32(0), 0, 0, 0, String.Empty, String.Empty, DataBean.getDate(rs, 2), rs.GetString(1), 0, null);
          file.data = DataBean.getBlob(rs, 3);
          lst.Add(file);
        }
        while (rs.Read());
      }

      DatabaseReader.close(rs);
      // Returns an empty array when the reader is null or there are no rows.
      return lst.ToArray();
    }


    /// <summary>
    /// Updates an existing EHRFile
    /// </summary>
    /// <param name="fid">int - files uniqie id</param>
    /// <param name="data">byte[] - file as bytes</param>
    /// <param name="dataViewType">NORMETOAdmin.DataViewType</param>
    /// <param name="ignoreHl7Sync">bool - used to determine if we need to sync the patient with an HL7 system</param>    
    /// <param name="empid">int : employee id of the login employee </param>
    public bool updateEHRFile(int fid, byte[] data, NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync, int empid = 0)
    {
      // datet and last_modified_datetime both take this one time value, so they always match.
      DateTime now = NORMETOClock.getNow();

      StringBuilder sb = new StringBuilder();
      sb.Append("update ehr_file set datet=");
      sb.Append(DataBean.validateDateTime(now));
      sb.Append(", last_modified_datetime="); // apa_3431
      sb.Append(DataBean.validateDateTime(now));
      sb.Append(", data=");
      sb.Append("?");
      sb.Append(", empid=");
      sb.Append(empid);
      sb.Append(" where fid=");
      sb.Append(fid);

      // type and acctid come from the stored row, not from the caller. An unknown fid returns
      // false before anything is written.
      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select type,acctid from ehr_file where fid=" + fid.ToString());
      if (rs == null || !rs.Read())
      {
        DatabaseReader.close(rs);
        return false;
      }

      int type = rs.GetInt32(0);
      int acctid = rs.GetInt32(1);

      DatabaseReader.close(rs);

      AuditLog_RecordAction.AddWrapper alAddWrap = null;
      // The original is read before the update so the audit entry can hold both the old and new
      // versions. This read also adds its own Query entry.
      File originalFile = this.getEHRFile(fid, out alAddWrap);
      File updatedFile = originalFile.MakeCopy<File>(true, true);
      updatedFile.date = now;
      updatedFile.data = data;

      // runSaveFile binds data to the ? placeholder. Exactly one affected row counts as success.
      int result = SqlHandler.MainDatabaseHandler().runSaveFile(sb.ToString(), data);

      bool updateResult = result == 1;

      // Sync needs the flag off, a successful update, and a positive acctid and type taken from
      // the stored row.
      if (!ignoreHl7Sync && updateResult && acctid > 0 && type > 0)
      {
        List<HIESystem> hieSysToSyncList = null;
        switch (type)
        {
          case 1:
          case 3:
          case 4:
          case 7:
            hieSysToSyncList = HIESystem.Main2HieSystemsList;
            break;

          case 2:
          case 8:
          case 9:
            hieSysToSyncList = HIESystem.Main3HieSystemsList;
            break;
        }

        // sync patient with selected HL7 HIE interfaces
        NORMETOAdmin.hl7SyncPatient(acctid, HL7Action.ActionType.Update, hieSysToSyncList);
      }

      // The audit entry is added only when the update succeeded and the original row was read.
      if (updateResult && originalFile != null && originalFile.fid > 0)
      {
        //updated file (ehr)           
        AuditLog_RecordAction addAction = new AuditLog_RecordAction(originalFile.acctid, null, false, originalFile.fid, null, "ehr_file", 0L, sb.ToString(), NORMETOAdmin.DataType.None,
                                                       dataViewType, NORMETOAdmin.DataActionType.Update, false,
                                                       null, originalFile, updatedFile);
        Wrapper.getDataTypeForFileNumber(type, out addAction.dataType, out addAction.subDataTypeList);
        AuditLog_RecordAction.add(addAction);
      }

      return result == 1;
    }


    /// <summary>
    /// saves the given file to the local EHR
    /// </summary>
    /// <param name="acctid">int - the account number the file belongs to</param>
    /// <param name="type">int - the type of file</param>
    /// <param name="date">DateTime? - the date associated with the file, if NULL the current time is used.</param>
    /// <param name="data">byte[] - the file data</param>
    /// <param name="fid">out int - the unique id of the saved file</param>
    /// <param name="dataViewType">NORMETOAdmin.DataViewType</param> 
    /// <param name="ignoreHl7Sync">bool - used to determine if we need to sync the patient with an HL7 system</param>
    /// <param name="empid">int : Login employee's Id  </param>
    /// <returns>bool - true if successful</returns>
    public bool saveEHRFile(int acctid, int type, DateTime? date, byte[] data, out int fid, NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync, int empid = 0)
    {
      fid = 0;

      DateTime now = NORMETOClock.getNow();

      // A null date becomes the current time. The created and last-modified times are always the
      // current time.
      if (date == null) date = now;

      // ehr file currently being saved, unique identifier
      String insertId = Guid.NewGuid().ToString().Replace("-", String.Empty);

      StringBuilder sb = new StringBuilder();
      sb.Append("insert into ehr_file (acctid, type, datet, data, insert_guid, created_datetime, last_modified_datetime, empid");

      sb.Append(") values (");
      sb.Append(acctid);
      sb.Append(',');
      sb.Append(type);
      sb.Append(",");
      sb.Append(DataBean.validateDateTime(date.Value));
      sb.Append(",");
      sb.Append("?");
      sb.Append(",");
      sb.Append(DataBean.validateStr(insertId));
      sb.Append(",");
      sb.Append(DataBean.validateDateTime(now));
      sb.Append(",");
      sb.Append(DataBean.validateDateTime(now));
      sb.Append(",");
      sb.Append(empid);
      sb.Append(")");

      int result = SqlHandler.MainDatabaseHandler().runSaveFile(sb.ToString(), data);
      bool res = result == 1;
      // The HL7 sync runs as soon as the insert succeeds, before the fid lookup. If that lookup
      // then fails, the sync has still run but the method returns false.
      if (!ignoreHl7Sync && res && acctid > 0 && type > 0)
      {
        List<HIESystem> hieSysToSyncList = null;
        switch (type)
        {
          case 1:
          case 3:
          case 4:
          case 7:
            hieSysToSyncList = HIESystem.Main2HieSystemsList;
            break;

          case 2:
          case 8:
          case 9:
            hieSysToSyncList = HIESystem.Main3HieSystemsList;
            break;
        }

        // sync patient with selected HL7 HIE interfaces
        NORMETOAdmin.hl7SyncPatient(acctid, HL7Action.ActionType.Update, hieSysToSyncList);
      }

      if (result != 1) return false;

      // fid is looked up by acctid, type and the GUID stored with this insert.
      string query = new StringBuilder()
      .Append("select max(fid) from ehr_file where acctid=")
      .Append(acctid)
      .Append(" and type=")
      .Append(type)
      .Append(" and insert_guid=")
      .Append(DataBean.validateStr(insertId)).ToString();

      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(query);
      if (rs == null || !rs.Read())
      {
        DatabaseReader.close(rs);
        return false;
      }

      fid = rs.GetInt32(0);

      DatabaseReader.close(rs);

      if (fid > 0)
      {
        // The audit copy is built from the arguments, not read back. Its date is the current time.
        File file = new File(fid, 0, acctid, type, null, null, now, type.ToString(), 0, null);
        file.data = data;

        AuditLog_RecordAction addAction = new AuditLog_RecordAction(file.acctid, null, false, file.fid,
                                                                    null, "ehr_file", 0L, sb.ToString(), NORMETOAdmin.DataType.None,
                                                                    dataViewType, NORMETOAdmin.DataActionType.Insert, false,
                                                                    null, null, file);
        Wrapper.getDataTypeForFileNumber(type, out addAction.dataType, out addAction.subDataTypeList);
        AuditLog_RecordAction.add(addAction);
      }

      return (fid > 0);
    }


    /// <summary>
    /// Retrieves all EHRFiles for the given Account No of the given type
    /// </summary>
    /// <param name="acctid">int - patients account number</param>
    /// <param name="type">int - file type</param>
    /// <param name="start">DateTime - if not null then the date to start querying from</param>
    /// <param name="end">DateTime - if not null then the date to end querying on</param>
    /// <param name="alAddWrap">out AuditLog_RecordAction.AddWrapper - audit log action wrapper used to set the input files</param>
    /// <returns>File[] - the ehr files satisfying the query conditions</returns>
    public File[] getEHRFiles(int acctid, int type, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Audit logging stays on with this overload.
      return this.getEHRFiles(acctid, type, start, end, false, out alAddWrap);
    }


    /// <summary>
    /// Retrieves all EHRFiles for the given Account No of the given type
    /// </summary>
    /// <param name="acctid">int - patients account number</param>
    /// <param name="type">int - file type</param>
    /// <param name="start">DateTime - if not null then the date to start querying from</param>
    /// <param name="end">DateTime - if not null then the date to end querying on</param>
    /// <param name="ignoreAuditLog">bool - optional, if true the query is not added to the audit log (defaults to false)</param>
    /// <param name="alAddWrap">out AuditLog_RecordAction.AddWrapper - audit log action wrapper used to set the input files</param>
    /// <returns>File[] - the ehr files satisfying the query conditions</returns>
    public File[] getEHRFiles(int acctid, int type, DateTime? start, DateTime? end, bool ignoreAuditLog,
                              out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap = null;

      List<File> lst = new List<File>();
      StringBuilder sb = new StringBuilder();
      sb.Append("select fid, acctid, type, datet, data from ehr_file where type=");
      sb.Append(type);

      // An acctid of 0 or less leaves out the account filter.
      if (acctid > 0) sb.Append(" AND acctid = " + acctid);

      if (start != null) sb.Append(" AND datet >= " + DataBean.validateDateTime(start));
      if (end != null) sb.Append(" AND datet <= " + DataBean.validateDateTime(end));

      // With acctid 0 the query spans every account and is logged with visitid 0 and its
      // occurrence suppressed. A negative acctid also gives visitid 0 but is not suppressed.
      int visitid = acctid > 0 ? acctid : 0;
      bool supressOccurrence = acctid == 0;

      AuditLog_RecordAction.AddWrapper alAddWrapFiles = null;
      // ignore if audit logging is disabled, if flag is set or if we are doing a patient lookup or change patient
      // the query happens behind the scenes not by a user so don't log this
      if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
      {
        AuditLog_RecordAction addAction = new AuditLog_RecordAction(visitid, null, supressOccurrence, null, null, "ehr_file", 0L,
                                                               sb.ToString(), NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.None,
                                                               NORMETOAdmin.DataActionType.Query, false, null, null, null);
        Wrapper.getDataTypeForFileNumber(type, out addAction.dataType, out addAction.subDataTypeList);
        alAddWrapFiles = AuditLog_RecordAction.add(addAction);
      }

      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
      if (rs != null && rs.Read())
      {
        do
        {
          File file = new File(rs.GetInt32(0), 0, rs.GetInt32(1), rs.GetInt32(2), String.Empty,
                               String.Empty, DataBean.getDate(rs, 3), String.Empty, 0, null);
          file.data = DataBean.getBlob(rs, 4);
          lst.Add(file);
        }
        while (rs.Read());
      }

      DatabaseReader.close(rs);

      // The wrapper reaches the caller only when at least one file was returned.
      if (ValneVo.NotNullOrEmpty(lst)) alAddWrap = alAddWrapFiles;

      return lst.ToArray();
    }


    /// <summary>
    /// Retrieves a single ehr file based on the file unique id
    /// </summary>
    /// <param name="fid">int - the file unique id</param>
    /// <param name="alAddWrap">AuditLog_RecordAction.AddWrapper</param>
    /// <returns>File - the file</returns>
    public File getEHRFile(int fid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap = null;

      File file = null;
      String qu = "select fid, acctid, type, datet, data from ehr_file where fid = " + fid;
      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(qu);
      AuditLog_RecordAction addAction = null;
      // A missing file is still logged, with acctid 0 and every EHR file data type because its
      // type is unknown. alAddWrap stays null.
      if (rs == null || !rs.Read())
      {
        DatabaseReader.close(rs);
        addAction = new AuditLog_RecordAction(0, null, false, fid, null, "ehr_file", 0L,
                                                               qu, NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.None,
                                                               NORMETOAdmin.DataActionType.Query, false, null, null, null);
        Wrapper.getEhrFileDataTypeList(out addAction.dataTypeList, out addAction.subDataTypeList);
        AuditLog_RecordAction.add(addAction);
        return null;
      }
      file = new File(rs.GetInt32(0), 0, rs.GetInt32(1), rs.GetInt32(2), String.Empty, String.Empty, DataBean.getDate(rs, 3), String.Empty, 0, null);
      file.data = DataBean.getBlob(rs, 4);
      DatabaseReader.close(rs);
      addAction = new AuditLog_RecordAction(file.acctid, null, false, fid, null, "ehr_file", 0L,
                                                             qu, NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.None,
                                                             NORMETOAdmin.DataActionType.Query, false, null, null, null);
      // misc is used as the file type number for the data type lookup.
      Wrapper.getDataTypeForFileNumber(file.misc, out addAction.dataType, out addAction.subDataTypeList);
      alAddWrap = AuditLog_RecordAction.add(addAction);
      return file;

    }


    /// <summary>
    /// gets all ehr_file for an acctID for a given type
    /// </summary>
    /// <param name="acctid">acctID of patient to get for </param>
    /// <param name="typeArr">ehr type files to get,null then getting all filetypes , -1 in 0 position then getting all file types </param>
    /// <param name="alAddWrap">for log</param>
    /// <param name="ignoreAuditLog">bool - optional, if true the query is not added to the audit log (defaults to false)</param>
    public File[] getEHRFiles(int acctid, int[] typeArr, out AuditLog_RecordAction.AddWrapper alAddWrap
                             , bool ignoreAuditLog = false)
    {
      alAddWrap = null;
      List<File> lst = new List<File>();
      StringBuilder sb = new StringBuilder();
      sb.Append("select fid, acctid, type, datet, data from ehr_file where acctid = ").Append(acctid);

      // No type filter is added when typeArr is null, empty or exactly { -1 }. Other -1 entries
      // are skipped, so { 3, -1, 7 } gives " and (type = 3 or type = 7)".
      if (typeArr != null && typeArr.Length != 0 && !(typeArr.Length == 1 && typeArr[0] == -1))
      {
        sb.Append(" and (");
        for (int i = 0; i < typeArr.Length; i++)
          if (typeArr[i] != -1) sb.Append("type = ").Append(typeArr[i]).Append(" or ");
        // Removes the trailing " or " (four characters) left by the loop.
        sb.Length -= 4;
        sb.Append(')');
      }

      AuditLog_RecordAction.AddWrapper alAddWrapFiles = null;
      // ignore if audit logging is disabled, if flag is set or if we are doing a patient lookup or change patient
      // the query happens behind the scenes not by a user so don't log this
      if (AuditLog_Status.auditLogIsEnabled() && (!NORMETOArray.NotNullOrEmpty(typeArr) || typeArr[0] == -1) && !ignoreAuditLog)
      {
        AuditLog_RecordAction addAction = new AuditLog_RecordAction(acctid, null, false, null, null, "ehr_file", 0L,
                                                               sb.ToString(), NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.None,
                                                               NORMETOAdmin.DataActionType.Query, false, null, null, null);
        Wrapper.getEhrFileDataTypeList(out addAction.dataTypeList, out addAction.subDataTypeList);
        alAddWrapFiles = AuditLog_RecordAction.add(addAction);
      }
      else if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
      {
        List<NORMETOAdmin.DataType> dataTypeList = null;
        List<NORMETOAdmin.SubDataType> subDataTypeList = null;
        foreach (int type in typeArr)
        {
          NORMETOAdmin.DataType dataType;
          List<NORMETOAdmin.SubDataType> subTypeList = null;
          Wrapper.getDataTypeForFileNumber(type, out dataType, out subTypeList);
          // Types that map to None are skipped. Subtypes are merged only when AddValue reports the
          // data type was added.
          if (dataType.Equals(NORMETOAdmin.DataType.None) || !ValneVo.AddValue<NORMETOAdmin.DataType>(ref dataTypeList, dataType)) continue;
          ValneVo.AddValuesFromOther<NORMETOAdmin.SubDataType>(ref subDataTypeList, subTypeList);
        }

        // No entry is written when no requested type maps to a data type.
        if (dataTypeList.NotNullOrEmpty<NORMETOAdmin.DataType>())
        {
          AuditLog_RecordAction addAction = new AuditLog_RecordAction(acctid, null, false, null, null, "ehr_file", 0L,
                                                             sb.ToString(), NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.None,
                                                             NORMETOAdmin.DataActionType.Query, false, null, null, null);
          addAction.dataTypeList = dataTypeList;
          addAction.subDataTypeList = subDataTypeList;
          alAddWrapFiles = AuditLog_RecordAction.add(addAction);
        }
      }

      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
      if (rs != null && rs.Read())
      {
        do
        {
          File file = new File(rs.GetInt32(0), 0, rs.GetInt32(1), rs.GetInt32(2), String.Empty, String.Empty, DataBean.getDate(rs, 3), String.Empty, 0, null);
          file.data = DataBean.getBlob(rs, 4);
          lst.Add(file);
        }
        while (rs.Read());
      }

      DatabaseReader.close(rs);

      if (ValneVo.NotNullOrEmpty(lst)) alAddWrap = alAddWrapFiles;

      return lst.ToArray();
    }


    /// <summary>
    /// Deletes the given EHR File from the given account
    /// </summary>
    /// <param name="fid">int - the files unique id in DB</param>
    /// <param name="dataViewType">NORMETOAdmin.DataViewType</param>
    public bool removeEHRFile(int fid, NORMETOAdmin.DataViewType dataViewType)
    {
      string query = "delete from ehr_file where fid=" + fid;

      AuditLog_RecordAction.AddWrapper alAddWrap = null;
      // The file is read before the delete so its acctid and type are still available for the
      // deleted-row record and the audit entry. This read logs its own Query entry.
      File file = this.getEHRFile(fid, out alAddWrap);

      // A delete binds no blob, so null is passed.
      int result = SqlHandler.MainDatabaseHandler().runSaveFile(query, null);

      if (result == 1 && file != null && file.fid > 0)
      {
        // Records the removed fid, acctid and type against the local database.
        DeletedRowInfo deletedRow = new DeletedRowInfo(RensaFen.DatabaseLocation.Local, (NORMETO_SSH_DB.ExternalDB?)null, DeletedRowInfo.ItemType.EhrFile, 0L, (long)file.fid, (long)file.acctid, (long)file.misc);
        deletedRow.sqlInsert<DeletedRowInfo>();
        NORMETOAdmin.DataType dataType;
        List<NORMETOAdmin.SubDataType> subDataTypeList = null;
        Wrapper.getDataTypeForFileNumber(file.misc, out dataType, out subDataTypeList);
        AuditLog_RecordAction.add(file.acctid, file.fid, "ehr_file", 0L, query, dataType, subDataTypeList, dataViewType, NORMETOAdmin.DataActionType.Delete,
                                  file);
      }

      return result == 1;
    } // end public bool removeEHRFile( int fid, NORMETOAdmin.DataViewType dataViewType )

    #endregion ehr files - select, insert, delete
    #endregion


    #region unsorted files - insert only

    /// <summary>
    /// Handles or inserting a Manufacturer from the Vaccine Web Service or Radlogy Product Service
    /// </summary>
    /// <param name="table">string - which table to insert it into 'manvenlab' or 'manvenrad'</param>
    /// <param name="man">Manufacturer - object to insert or update</param>
    public bool createManVenLab(string table, Manufacturer man)
    {
      string sql;
      bool insert = false;
      bool success = false;

      // An existing row matches either on manid or on vwid inside a <t> element of the stored xml.
      string q = new StringBuilder()
      .Append("select manid from ")
      .Append(table)
      .Append(" where manid=")
      .Append(man.manid)
      .Append(" or xml like '%<t>")
      .Append(DataBean.validateStr(man.vwid, false, false, false, true))
      .Append("</t>%'")
      .ToString();

      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(q);
      if (rs == null || !rs.Read())
      {
        sql = new StringBuilder("insert into ")
        .Append(table)
        .Append(" (manid,name,xml) values (")
        .Append(man.manid)
        .Append(',')
        .Append(DataBean.validateStr(man.name))
        .Append(',')
        .Append(DataBean.validateStr(man.getXML()))
        .Append(')')
        .ToString();
        insert = true;
      }
      else
      {
        // The update keys on man.manid alone. Success needs exactly one affected row.
        sql = new StringBuilder()
        .Append("update ")
        .Append(table)
        .Append(" set name=")
        .Append(DataBean.validateStr(man.name))
        .Append(", xml=")
        .Append(DataBean.validateStr(man.getXML()))
        .Append(" where manid=")
        .Append(man.manid)
        .ToString();
      }

      DatabaseReader.close(rs);

      success = SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;

      if (success && insert)
      {
        // After an insert the id is read back by name and xml.
        string q2 = new StringBuilder()
        .Append("select manid from ")
        .Append(table)
        .Append(" where name=")
        .Append(DataBean.validateStr(man.name))
        .Append(" and xml=")
        .Append(DataBean.validateStr(man.getXML()))
        .ToString();
        DatabaseReader rs2 = SqlHandler.MainDatabaseHandler().runQuery(q2);

        if (rs2 != null && rs2.Read())
        {
          // int.TryParse always writes its out argument, so a value that fails to parse sets
          // man.manid to 0.
          if (rs2[0] != null && !rs2[0].Equals(DBNull.Value)) int.TryParse(rs2[0].ToString(), out man.manid);
        }

        DatabaseReader.close(rs2);
      }

      return success;
    }


    /// <summary>
    /// Creates or updates a Misc Item on the Local DB based on the given InventoryClass
    /// </summary>
    /// <param name="f">InventoryClass - the item to save - note the cniframeid will be set in this object upon inserting</param>
    /// <returns>bool - true if successful</returns>
    public bool createMisc(InventoryClass f)
    {
      string query = null;
      // A cniframeid of 0 marks a new item. An update leaves type unchanged.
      if (f.cniframeid == 0)
      {
        query = new StringBuilder()
        .Append("insert into misc_inv (quantity,upc,type,xml) values (")
        .Append(f.getQuant())
        .Append(',')
        .Append(f.UpcNum)
        .Append(',')
        .Append((int)f.itemType)
        .Append(',')
        .Append(DataBean.validateStr(f.getXML()))
        .Append(')')
        .ToString();
      }
      else
      {
        query = new StringBuilder()
        .Append("update misc_inv set quantity=")
        .Append(f.getQuant())
        .Append(", upc=")
        .Append(f.UpcNum)
        .Append(", xml=")
        .Append(DataBean.validateStr(f.getXML()))
        .Append(" where cniframeid=")
        .Append(f.cniframeid)
        .ToString();
      }

      if (SqlHandler.MainDatabaseHandler().runUpdate(query, false) != 1) return false;

      // Only inserts go on to read back the new id.
      if (f.cniframeid != 0) return true;

      // The new id is matched by quantity, upc and xml. max takes the highest when identical items
      // exist.
      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("SELECT max(cniframeid) from misc_inv where quantity=" + f.getQuant().ToString() +
                                     " and upc=" + f.UpcNum.ToString() + " and xml=" + DataBean.validateStr(f.getXML()));
      if (rs == null || !rs.Read())
      {
        DatabaseReader.close(rs);
        return false;
      }

      f.cniframeid = rs.GetInt32(0);
      rs.Close();
      return true;
    }

    #endregion unsorted files - insert only


    #region split tables files - select, insert, update, delete

    /// <summary>
    /// given an files's ids this retrieves the audit logging for the file
    /// </summary>
    /// <param name="acctid">acctID of the file to retrieve</param>
    /// <param name="fid">files unique id within the database</param>
    /// <param name="tabletype">files split table type </param>
    /// <param name="alAddWrap">out variable returning audit logging to log accessing this file</param>
    public File getFileInfo(int acctid, int fid, File.splitTableType tabletype, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap = null;
      string query = new StringBuilder()
      .Append("select fid, tbl, acctid, filename, description, date,file_type,storelocation,location,misc from " + File.getInfoTable(tabletype) + " where acctid=")
      .Append(acctid)
      .Append(" and fid=" + fid)
      .ToString();

      // The access is logged before the query runs, so a missing file is logged too. alAddWrap is
      // handed back only when the file is found.
      AuditLog_RecordAction.AddWrapper alAddWrapQuery = AuditLog_RecordAction.add(acctid, fid, File.getInfoTable(tabletype), 0,
                                                                              File.getFileInfoDataType(tabletype), query, NORMETOAdmin.DataActionType.Query);

      DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(query);

      if (rs == null || !rs.Read())
      {
        DatabaseReader.close(rs);
        return null;
      }

      File pfile = this.getFile(rs);
      rs.Close();
      alAddWrap = alAddWrapQuery;
      return pfile;
    }


    /// <summary>
    /// this method inserts the file into the DATABASE
    /// </summary>
    public bool insertFile(File file, File.splitTableType tabletype)
    {
      // Uses the bytes already held in file.data.
      return this.insertFile(file, file.data, tabletype);
    }


    /// <param name="bytes">already compressed files</param>
    public bool insertFile(File file, byte[] bytes, File.splitTableType tabletype)
    {
      string info = File.getInfoTable(tabletype);
      string data = File.getDataTable(tabletype);

      try
      {
        int tbl = 0;
        // Only a patient file (patFile) stored as a location (storeLocationOnly 1) skips choosing a data
        // table. tbl stays 0 and bytes is never read on this path, so bytes may be null only here.
        if (!(tabletype == File.splitTableType.patFile && file.storeLocationOnly == 1))
        {
          // The table number depends on the byte count. A negative value is an error code shown to
          // the user, and nothing is written.
          tbl = this.getTableNum(bytes.Length, info, data);
          if (tbl < 0)
          {
            Logger.MessageBoxShow("Unable to Save File...  Table invalid error code (" + info + ' ' + tbl + ')');
            return false;
          }
        }

        DateTime dt = DateTime.Now;
        // A missing date is filled with the clock time and written back to file.date, so the
        // caller sees the stored value.
        if (file.date != null) dt = (DateTime)file.date;
        else
        {
          dt = NORMETOClock.getNow();
          file.date = dt;
        }

        string sql = new StringBuilder()
        .Append("insert into " + info + " (locid,empid,acctid,misc,tbl,date,file_type,filename,description,storelocation,location," +
                "ident_pat_edu_rsrc,ident_pat_edu_rsrc_datetime) values (")
        .Append(file.locid)
        .Append(",")
        .Append(file.empid)
        .Append(",")
        .Append(file.acctid)
        .Append(',')
        .Append(file.misc)
        .Append(',')
        .Append(tbl)
        .Append(',')
        .Append(DataBean.validateDateTime(dt))
        .Append(',')
        .Append(DataBean.validateStr(file.type))
        .Append(',')
        .Append(DataBean.validateStr(file.filename))
        .Append(',')
        .Append(DataBean.validateStr(file.description))
        .Append(',')
        .Append(file.storeLocationOnly)
        .Append(',')
        .Append(DataBean.validateStr(file.filePath))
        .Append(",")
        .Append(this.validateBool(file.identifiedAsPatientSpecificEducationResource)).Append(",")
        .Append(DataBean.validateDateTime(file.identifiedAsPatientSpecificEducationResourceDate))
        .Append(')')
        .ToString();

        if (SqlHandler.MainDatabaseHandler().runUpdate(sql, false) != 1) return false;
        // The new fid is found by acctid, tbl and the same dt written above, to the second. max
        // picks the highest fid when several rows match.
        string q = new StringBuilder()
        .Append("select max(fid) from " + info + " where acctid=")
        .Append(file.acctid)
        .Append(" and tbl=")
        .Append(tbl)
        .Append(" and date='")
        .Append(dt.ToString("yyyy-MM-dd HH:mm:ss"))
        .Append('\'')
        .ToString();

        DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(q);
        if (rs == null || !rs.Read())
        {
          DatabaseReader.close(rs);
          return false;
        }

        int fid = rs.GetInt32(0);
        file.fid = fid;
        rs.Close();
        // Location-only files stop here with fid set. They get no audit entry and no data row.
        if (tabletype == File.splitTableType.patFile && file.storeLocationOnly == 1) return true;

        // The info row is logged before the data row is written. If the data insert then fails,
        // the info row and this entry remain and the method returns false.
        AuditLog_RecordAction.add(file.acctid, file.fid, info, 0, sql, File.getFileInfoDataType(tabletype), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert,
                                  file);
        string tempstr = string.Empty;
        // A tbl of 0 uses the data table name as is; a tbl of 3 appends "3" to it.
        if (tbl > 0) tempstr = tbl.ToString();
        sql = new StringBuilder()
        .Append("insert into ")
        .Append(data + tempstr)
        .Append(" (fid,data) values (")
        .Append(fid)
        .Append(",?)")
        .ToString();

        int result = SqlHandler.MainDatabaseHandler().runSaveFile(sql, bytes);
        if (result == 1)
        {
          // don't log the entire bytes file, log the file without it's data and the bytes
          File tempFile = file.MakeCopy<File>();
          // The copy has its data dropped, so the audit entry holds the file details without the
          // bytes.
          tempFile.data = null;
          FileData addedFileData = new FileData(tempFile, tempFile.fid);
          AuditLog_RecordAction.add(file.acctid, file.fid, data, tbl, sql, File.getFileDataDataType(tabletype),
                                    NORMETOAdmin.DataViewType.File, NORMETOAdmin.DataActionType.Insert, addedFileData);
        }

        return result == 1;
      }
      catch (Exception ex)
      {
        Logger.MessageBoxShow(ex.ToString());
        return false;
      }
      finally
      {
        bytes = null;
      }
    } // end public bool insertFile( File file, byte[] bytes, File.splitTableType tabletype )


    public bool updatePatFile_uploadedForPatient(int fid, bool uploadedForPatient, DateTime? uploadedForPatientDate)
    {
      // A fid below 1 returns false without touching the database.
      if (fid < 1) return false;

      try
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("update pat_file set uploaded_pat=").Append(this.validateBool(uploadedForPatient)).Append(
              ",uploaded_pat_datetime=").Append(DataBean.validateDateTime(uploadedForPatientDate)).Append(" where fid=").Append(fid);

        int updateCount = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);

        // Any positive row count counts as success.
        return updateCount > 0;
      }
      catch (Exception ex)
      {
        Logger.MessageBoxShow("Error: Failed to update ehr_file status", ex);
        return false;
      }
    }


    #endregion split tables files - select, insert, update, delete


    #region data - select, insert, update, delete
    #region patients

    /// <summary>
    /// Creates a new patient in the database - triggers an HL7 Sync unless ignoreHl7Sync is set.
    /// the new acctid is set within the input object
    /// </summary>
    /// <param name="pat">Patient</param>
    public int createPat(Patient pat, bool ignoreHl7Sync)
    {
      try
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("insert into patients (");
        // The acctid column is included only for a positive acctid; otherwise the database assigns
        // it.
        if (pat.acctid > 0) sb.Append("acctid,");
        sb.Append("family_id,patient_last_name, patient_first_name,patient_middle_name, patient_address1, patient_address2,patient_city,patient_state, patient_zip, patient_sex, patient_suffix, patient_title,patient_home_phone,patient_work_phone,patient_nickname,ssn,birthday,balance,xml,day,ins_balance,last_update,eppointid,locid,last_update_date_hl7,last_update_type_hl7,update_ccd_hl7, patient_name_type, patient_countyparish_code, is_test_patient) values (");
        if (pat.acctid > 0) sb.Append(pat.getAcctid()).Append(',');
        sb.Append(pat.family_id);
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_last_name));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_first_name));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_middle_name));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_address1));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_address2));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_city));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_state));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_zip));
        sb.Append(',');
        sb.Append(this.validateStr(pat.patient_sex));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_suffix));
        sb.Append(',');
        sb.Append(DataBean.validateStr(pat.patient_title));
        sb.Append(',');
        sb.Append(validateStr(pat.patient_home_phone));
        sb.Append(',');
        sb.Append(validateStr(pat.patient_work_phone));
        sb.Append(',');
        sb.Append(validateStr(pat.patient_nickname));
        sb.Append(',');
        sb.Append(validateStr(pat.ssn));
        sb.Append(',');
        sb.Append(validateDate(pat.birthday));
        // balance starts at 0. The now(),0,now() values fill day, ins_balance and last_update.
        sb.Append(",0,");
        sb.Append(validateStr(pat.xml));
        sb.Append(",now(),0,now(),");
        sb.Append(pat.eppointid).Append(',').Append(pat.locid);
        // last_update_date_hl7 gets today's date at midnight, not the current time.
        sb.Append(",").Append('\'').Append(DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss")).Append('\'');
        sb.Append(",").Append('\'').Append("n").Append('\'');
        sb.Append(",").Append("1");
        sb.Append(",").Append(this.validateStr(pat.nameType));
        sb.Append(",").Append(validateStr(pat.countyParishCode));
        sb.Append(",").Append(validateBool(pat.isTestPatient));
        sb.Append(')');

        int result = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);
        if (result == 1)
        {
          // A caller-supplied acctid returns here, with no audit entry and no HL7 sync.
          if (pat.acctid > 0) return pat.acctid;
          // The new acctid is the highest one with the same last and first name.
          string query = new StringBuilder()
          .Append("select max(acctid) from patients where patient_last_name=")
          .Append(validateStr(pat.patient_last_name))
          .Append(" and patient_first_name=")
          .Append(validateStr(pat.patient_first_name))
          .ToString();

          DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(query);
          if (rs == null || !rs.Read())
          {
            DatabaseReader.close(rs);
            return -1;
          }

          int acctid = rs.GetInt32(0);
          pat.acctid = acctid;
          rs.Close();

          AuditLog_RecordAction.add(pat.acctid, null, Patient.tableName, 0, sb.ToString(), NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, NORMETOAdmin.DataViewType.PatientAdd, NORMETOAdmin.DataActionType.Insert, null, pat);

          // The Create sync runs after the audit entry, and only for acctids the database
          // assigned.
          if (!ignoreHl7Sync) NORMETOAdmin.hl7SyncPatient(acctid, HL7Action.ActionType.Create, HIESystem.Main4HieSystemsList);

          return acctid;
        }
      }
      catch (Exception)
      {
      }
      // Any exception also ends here, so -1 covers both a failed insert and an error.
      return -1;
    } // end public int createPat(Patient pat, bool ignoreHl7Sync)
    #endregion patients

    #endregion data

    #endregion methods
  } // end public class DataBean
  #endregion Databeans
} // end namespace normeto.libs
