/*
 * Partial DataBean members that read and write database rows by building SQL text and running it
 * through SqlHandler.MainDatabaseHandler(). They cover medical-comp records in the mcs and mcrx
 * tables, office templates, logos, diagnosis-code searches, invoice snapshots, invoices with their
 * transactions and payments, kiosk entries, third-party employee data and patient HL7 XML. Most
 * reads run the query and return null, zero or an empty collection when the reader is null or has
 * no first row; otherwise they read the columns and close the reader. Many writes report success
 * only when exactly one row is affected. Several reads add an audit entry when
 * AuditLog_Status.auditLogIsEnabled() is true, and some hand the resulting AddWrapper back through
 * out parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Media;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.aims;

namespace normeto.libs {
  public partial class DataBean {

    /// <summary>
    /// Fetches the mcrx medical-comp rows of one account by delegating to the shared getMedComp
    /// with no date range; the audit wrapper produced there is returned through alAddWrap.
    /// </summary>
    public MedComp[] getMedCompRX(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
      return getMedComp(acctid, "mcrx", null, null, -1, null,
                          false, out alAddWrap);
    }

    /// <summary>
    /// Passes 0 as the account id, so only the d1..d2 range and the mcrx table shape the shared
    /// getMedComp query.
    /// </summary>
    public MedComp[] getMedCompRX(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap) {
      return getMedComp(0, "mcrx", d1, d2, -1, null, false, out alAddWrap);
    }

    /// <summary>
    /// Single-record form that passes false for dontLog to the overload below.
    /// </summary>
    public MedComp getMedCompRX(int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap) {
      return getMedCompRX(acctid, d, false, out alAddWrap);
    }

    /// <summary>
    /// Forwards dontLog to getMedComp; the overload above never sets it.
    /// </summary>
    public MedComp getMedCompRX(int acctid, DateTime? d, bool dontLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
      => getMedComp(acctid, d, "mcrx", false, dontLog, out alAddWrap);

    /// <summary>
    /// Same as the range overload above, but limited to one account.
    /// </summary>
    public MedComp[] getMedCompRX(int acctid, DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap) {
      return getMedComp(acctid, "mcrx", d1, d2, -1, null, false, out alAddWrap);
    }

    /// <summary>
    /// Counts rows of a medical-comp table, optionally filtered on the complete flag; returns null
    /// when no row could be read.
    /// </summary>
    public Int64? getMedCompCount(string tableName, bool? complete) {
      // A null or empty table name falls back to mcs, so (null, true) counts the completed rows in
      // mcs.
      if (string.IsNullOrEmpty(tableName)) tableName = "mcs";
      StringBuilder querySb = new StringBuilder("select count(*) from " + tableName);
      if (complete.HasValue) querySb.Append(" where complete = " + validateBool(complete.Value));
      NORMETOAdmin.DataType dt = NORMETOAdmin.DataType.MedComp;
      // Any table name containing mcrx is logged as MedCompRx; every other name is logged as
      // MedComp.
      if (tableName.Contains("mcrx")) dt = NORMETOAdmin.DataType.MedCompRx;
      var action = NORMETOAdmin.DataActionType.Query;
      // The audit entry is added before the query runs, so it is written even when the query then
      // fails.
      if (AuditLog_Status.auditLogIsEnabled())
        AuditLog_RecordAction.add(0, true, null, tableName, 0L, dt, querySb.ToString(), action);
      DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(querySb.ToString());
      // A plain count(*) yields one row whenever the query succeeds, so null here points to a
      // failed query rather than an empty table.
      if (dbr == null || !dbr.Read()) { DatabaseReader.close(dbr); return null; }
      Int64 c = dbr.GetInt64(0);
      dbr.Close();
      return c;
    }

    /// <summary>
    /// Marks one account's medical record for a date as complete in mcs, then applies the same
    /// where clause to mcrx, auditing each table with before and after objects. Returns false only
    /// when the mcs update changes no row; the mcrx result does not affect the return value.
    /// </summary>
    public bool closeMedRec(int acctid, DateTime? date) {
      AuditLog_RecordAction.AddWrapper alAddWrap0 = null;
      bool tableNameFound0 = false;
      bool actionFound0 = false;
      // Loads the current mcs record before the update so the audit entry can hold the state
      // before the change.
      MedComp mpBefore0 = getMedComp(acctid, date, true, out alAddWrap0);
      // The copy, with complete set to true, is the post-update object for the audit entry; the
      // record is not re-read after the update.
      MedComp mpAfter0 = NORMETOObject.MakeCopy<MedComp>(mpBefore0, true, true);       // copy must be done before modifying
      mpAfter0.complete = true;               

      AuditLog_RecordAction.AddWrapper alAddWrap = null;
      bool tableNameFound = false;
      bool actionFound = false;
      // The mcrx counterpart may be missing; in that case mpAfter stays null and no mcrx audit
      // entry is written.
      MedComp mpBefore = getMedCompRX(acctid, date, true, out alAddWrap);
      MedComp mpAfter = null;                 // null if !getMedCompRX(acctid,date)
      if (mpBefore != null) {
        mpAfter = NORMETOObject.MakeCopy<MedComp>(mpBefore, true, true);
        mpAfter.complete = true;
      }      

      // Matches on account and record date; the block below narrows the match by start time when a
      // date is given.
      StringBuilder querySb = new StringBuilder("update mcs set complete=1 where acctid=").Append(acctid).Append(" and medical_record_date=").Append(validateDate(date));            
      if (date != null) {
        // A date whose time is exactly 00:00:00 also matches rows with a null mr_start_time, so a
        // date-only value still finds records saved without a start time. Any other time, such as
        // 14:30:00, must equal mr_start_time exactly.
        if (date.Value.Hour.Equals(0) && date.Value.Minute.Equals(0) && date.Value.Second.Equals(0))
          querySb.Append(" and (mr_start_time is null or mr_start_time=").Append(validateTime(date.Value)).Append(")");
        else
          querySb.Append(" and mr_start_time=").Append(validateTime(date.Value));
      }
      int count = SqlHandler.MainDatabaseHandler().runUpdate(querySb.ToString(), false);
      // When no mcs row was updated, mcrx is left untouched and nothing is audited.
      if (count < 1) return false;
      
      // Logged only when a prior mcs record was loaded, because its startDateTime supplies the
      // audit date.
      if (AuditLog_Status.auditLogIsEnabled() && mpBefore0 != null) {
        AuditLog_RecordAction alRA = new AuditLog_RecordAction(acctid, acctidList: null, allPatients: false, dataId: null, dataDate: mpBefore0.startDateTime, 
                                                  tableName: "mcs", tableNumber: 0L,
                                                  sqlCommand: querySb.ToString(), dataType: NORMETOAdmin.DataType.MedComp, viewType: NORMETOAdmin.DataViewType.None,
                                                  actionType: NORMETOAdmin.DataActionType.Update,
                                                  preDataObj: mpBefore0, postDataObj: mpAfter0);
        AuditLog_RecordAction.add(alRA);
      }

      // Swaps the table name in the text already built, so mcrx is updated under the same where
      // clause.
      querySb.Replace("mcs", "mcrx");
      count = SqlHandler.MainDatabaseHandler().runUpdate(querySb.ToString(), false);
      // Unlike the mcs entry, the mcrx entry is written only if the update actually changed rows.
      if (AuditLog_Status.auditLogIsEnabled() && count > 0 && mpBefore != null) {
        AuditLog_RecordAction alRA = new AuditLog_RecordAction(acctid, acctidList: null, allPatients: false, dataId: null, dataDate: mpBefore.startDateTime, 
                                                  tableName: "mcrx", tableNumber: 0L,
                                                  sqlCommand: querySb.ToString(), dataType: NORMETOAdmin.DataType.MedCompRx, viewType: NORMETOAdmin.DataViewType.None,
                                                  actionType: NORMETOAdmin.DataActionType.Update,
                                                  preDataObj: mpBefore, postDataObj: mpAfter);
        AuditLog_RecordAction.add(alRA);
      }

      return true;
    }

    /// <summary>
    /// Returns the names of all stored office templates, as collected by getXMLsfromRset.
    /// </summary>
    public string[] getAllOfficeTemplates() {
      string q = "select name from office_templates";
      return getXMLsfromRset(q);
    }
    
    /// <summary>
    /// Deletes by exact name; true only when exactly one row was removed.
    /// </summary>
    public bool deleteOfficeTemplate(string name) {
      string q = "delete from office_templates where name=" + validateStr(name);
      return SqlHandler.MainDatabaseHandler().runUpdate(q, false) == 1;
    }
    /// <summary>
    /// Upserts a template blob. A lookup on the name decides between insert and update, and
    /// runSaveFile binds blob to the ? placeholder.
    /// </summary>
    public bool updateOfficeTemplate(string filename, byte[] blob) {
      string q = "select name from office_templates where name=" + validateStr(filename);
      string xml = getXMLfromRset(q);
      string insertOrUpdate=string.Empty;
      // An empty result from the name lookup means no template of that name exists yet, so a new
      // row is inserted.
      if (string.IsNullOrEmpty(xml)) {
        insertOrUpdate = "insert into office_templates (name,data) values ("+validateStr(filename)+",?)";
        return SqlHandler.MainDatabaseHandler().runSaveFile(insertOrUpdate, blob)==1;
      }
      insertOrUpdate = "update office_templates set data=? where name="+validateStr(filename);
      return SqlHandler.MainDatabaseHandler().runSaveFile(insertOrUpdate, blob) == 1;
    }

    /// <summary>
    /// Returns null when no template has that name or the query fails.
    /// </summary>
    public byte[] getOfficeTemplate(string name) {
      string q = "select data from office_templates where name=" + validateStr (name);
      DatabaseReader reader=SqlHandler.MainDatabaseHandler().runQuery(q);
      if(reader==null || !reader.Read()) {
        DatabaseReader.close(reader);
        return null;
      }
      byte[] blob = getBlob(reader, 0);
      reader.Close();
      return blob;
    }

    /// <summary>
    /// A locid below 2 writes the logo to the company table with no where clause, so every company
    /// row receives it. A locid of 2 or more updates only that locations row; for example, locid 1
    /// writes company and locid 5 writes locations where locid=5.
    /// </summary>
    internal bool uploadLogo(byte[] bytes,int locid) {
      string update;
      if (locid < 2) {
        update = "update company set logo=?";
        return SqlHandler.MainDatabaseHandler().runSaveFile(update, bytes)==1;
      }
      else {
        update = "update locations set logo=? where locid=" + locid.ToString();
        return SqlHandler.MainDatabaseHandler().runSaveFile(update, bytes) == 1;
      }
    }

    /// <summary>
    /// Builds an AND-of-ORs LIKE search over a diagnosis-code table, in which every space-separated
    /// word of text must match. For "abc def" with dtype both, one "(i.code like … or i.diag like
    /// …)" group is appended per word.
    /// </summary>
    internal DiagCode[] getDiagCodesSearchText(string text, diagsearchtype dtype, bool searchall, DiagCode.diagType type) {
      // Splitting on single spaces means consecutive spaces produce empty words, and each of those
      // still adds its own group.
      string[] texts = text.Split(' ');
      StringBuilder queryStringBuilder = new StringBuilder();
      queryStringBuilder.Append("select i.code,i.diag,i.search,i.rslip,i.xml from diag_code");
      // ICD-10 searches read diag_code_icd10; other types read diag_code.
      if (type == DiagCode.diagType.icd10) queryStringBuilder.Append("_icd10");
      queryStringBuilder.Append(" as i where ");
      // Without searchall only rows flagged search or rslip qualify; the bare "1" otherwise keeps
      // the clause valid so that each word can be appended with " and".
      if (!searchall)
        queryStringBuilder.Append("(search = 1 or rslip = 1)");
      else
        queryStringBuilder.Append("1");
      for (int i = 0; i < texts.Length; ++i) {
        queryStringBuilder.Append(" and (");
        if (dtype == diagsearchtype.both || dtype == diagsearchtype.code)
          queryStringBuilder.Append("i.code like " + validateStr(texts[i], true, (dtype == diagsearchtype.code ? false : true)));
        // The " or " is written only when both LIKEs are present, so code-only and diag-only
        // groups hold a single comparison.
        if (dtype == diagsearchtype.both) queryStringBuilder.Append(" or ");
        if (dtype == diagsearchtype.both || dtype == diagsearchtype.diag)
          queryStringBuilder.Append("i.diag like " + validateStr(texts[i], true, true));
        queryStringBuilder.Append(")");        
      }
      return runDiagQuery(DiagCode.diagType.icd10, queryStringBuilder.ToString()).ToArray();
    }

    /// <summary>
    /// Appends to querySb a parenthesized OR of columnName=id over idArr, prefixed with " and" when
    /// prevCond is already set, and sets prevCond so later conditions add their own " and". Nothing
    /// is appended when querySb is null, columnName is empty, or idArr is null or empty.
    /// </summary>
    public static void writeConditionForColumnForIds(StringBuilder querySb, ref bool prevCond, string columnName, int[] idArr) {
      if (!(querySb != null && !string.IsNullOrEmpty(columnName)) || !NORMETOArray.NotNullOrEmpty(idArr)) return;
      StringBuilder querySbToAppend = new StringBuilder();
      if (prevCond) querySbToAppend.Append(" and");
      bool found0 = false;
      bool foundGreater0 = false;
      for (int i = 0; i < idArr.Length; ++i) {
        if (idArr[i] == 0) found0 = true;
        else if (idArr[i] > 0) foundGreater0 = true;
      }
      bool addOr = false;
      // The OR group is written only when idArr holds no 0 and at least one positive id. For {3,
      // 7} with column empid it yields " ( empid=3 or empid=7)", or " and ( empid=3 or empid=7)"
      // when prevCond was true.
      if (!found0 && foundGreater0) {
        prevCond = true;
        querySbToAppend.Append(" (");
        for (int i = 0; i < idArr.Length; ++i) {
          if (addOr) querySbToAppend.Append(" or");
          querySbToAppend.Append(" ").Append(columnName).Append("=").Append(idArr[i].ToString());
          addOr = true;
        }
        querySbToAppend.Append(')');        
      }
      if (querySbToAppend.Length > 0) querySb.Append(querySbToAppend.ToString());
    }

    /// <summary>
    /// Counts every row of the table.
    /// </summary>
    public long getTableRowCount(string tableName) {
      return getTableRowCount(tableName, null);
    }
    /// <summary>
    /// post is appended verbatim after a space, so it can carry a where clause or similar. A
    /// missing table name, a failed query or a null count all yield 0.
    /// </summary>
    public long getTableRowCount(string tableName, string post) {
      if (string.IsNullOrEmpty(tableName))
        return 0;
      string q = "select count(*) from " + tableName;
      if (!string.IsNullOrEmpty(post)) q += (" " + post);
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(q, false);
      if (reader == null || !reader.Read()) {
        DatabaseReader.close(reader);
        return 0;
      }
      long? l = getInt64(reader, 0);
      reader.Close();
      return l == null ? 0 : l.Value;
    }

    /// <summary>
    /// Stores the order XML with the catalog type's enum value plus one in cattype, 0 as id and the
    /// database's now() as date.
    /// </summary>
    internal bool createCLOrderLog(MedComp.CatalogTypes catalogTypes, string orderxml) {
      string update = "insert into clorderlog (id,cattype,date,xml) values (0,"+((int)catalogTypes + 1).ToString()+",now(),"+validateStr(orderxml)+")";
      return SqlHandler.MainDatabaseHandler().runUpdate(update, false)==1;
    }

    /// <summary>
    /// Replaces one patient's HL7 XML. Account ids below 1 are rejected without touching the
    /// database, and a null value is stored as an empty string.
    /// </summary>
    public bool updatePatientHl7Xml(int acctid, string hl7Xml) {
      bool ret = false;
      if (acctid < 1)
        return ret;
      if (hl7Xml == null) hl7Xml = string.Empty;
      StringBuilder update = new StringBuilder()
        .Append("update patients set patient_hl7_xml=")
        .Append(validateStr(hl7Xml))
        .Append(" where acctid=")
        .Append(acctid);
      // Success means exactly one patients row was affected.
      ret = SqlHandler.MainDatabaseHandler().runUpdate(update.ToString(), false) == 1;
      return ret;
    }

     /// <summary>
     /// Reads the stored HL7 XML and returns true only for a non-empty value; hl7Xml stays null
     /// when the account id is below 1 or no row exists.
     /// </summary>
     public bool getPatientHl7Xml(int acctid, out string hl7Xml) {
       bool ret = false;
       hl7Xml = null;
       if (acctid < 1)
        return ret;
      StringBuilder query = new StringBuilder()
        .Append("select patient_hl7_xml from patients where acctid=")
        .Append(acctid)
        .Append(" limit 1");
      // The audit entry is added before the query runs, so the read is logged even when no row
      // comes back.
      if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(acctid, dataId: null, tableName: "patients", tableNumber: 0L, dataType: NORMETOAdmin.DataType.Patient, sqlCommand: query.ToString(), actionType: DataActionType.Query);
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
      if (reader == null || !reader.Read()) {
        DatabaseReader.close(reader);
        return false;
      }
      hl7Xml = getString(reader, 0);
      reader.Close();
      return !string.IsNullOrEmpty(hl7Xml);
    }

    // snapshot invoices

    public bool createSnapShotInv(SnapshotInv ssi) {
      // Inserts an invoice snapshot with invdata bound to the ? placeholder; size goes into its
      // own column because getSnapShot uses it to size the read buffer.
      string insert = "insert into inv_snap (date,name,size,invdata) values (" +
      validateDateTime(ssi.date) +
      "," + validateStr(ssi.name) +
      "," + ssi.size.ToString() +
      ",?)";
      return SqlHandler.MainDatabaseHandler().runSaveFile(insert, ssi.invdata) == 1;
    }

    /// <summary>
    /// Lists snapshots without their serialized data. Each entry carries an empty byte array and
    /// size 0, so getSnapShot is needed to load the content.
    /// </summary>
    public SnapshotInv[] getSnapShotInvsWithoutSerialized() {
      string query = "select date,name from inv_snap";
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
      if (reader == null || !reader.Read()) {
        DatabaseReader.close(reader);
        return new SnapshotInv[0];
      }
      List<SnapshotInv> l = new List<SnapshotInv>();
      do {
        DateTime? date = getDate(reader, 0);
        // A null date becomes DateTime.MinValue, so every row still yields an entry.
        if (date == null) date = DateTime.MinValue;
        string name = reader.GetString(1);
        l.Add(new SnapshotInv(date.Value, name, new byte[0], 0));
      }
      while (reader.Read());
      reader.Close();
      // The final order comes from SnapshotComparer, not from the database.
      l.Sort(new SnapshotComparer());
      return l.ToArray();
    }

    /// <summary>
    /// Loads one snapshot by exact date, which serves as the lookup key here and in deleteSnapShot;
    /// returns null when no row matches.
    /// </summary>
    public SnapshotInv getSnapShot(DateTime date) {
      string query = "select date,name,size,invdata from inv_snap where date=" + validateDateTime(date);
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
      if (reader == null || !reader.Read()) {
        DatabaseReader.close(reader);
        return null;
      }
      DateTime date0 = getDate(reader, 0).Value;
      string name = reader.GetString(1);
      int size = reader.GetInt32(2);
      // The buffer is sized from the stored size column, and GetBytes copies at most that many
      // bytes of invdata starting at offset 0.
      byte[] invdata = new byte[size];
      long bytes_read = reader.GetBytes(3, 0, invdata, 0, size);
      reader.Close();
      SnapshotInv ssi = new SnapshotInv(date0, name, invdata, size);
      return ssi;
    }

    /// <summary>
    /// Deletes by date; true only when exactly one row was removed.
    /// </summary>
    public bool deleteSnapShot(SnapshotInv ssi) {
      string d = "delete from inv_snap where date=" + validateDateTime(ssi.date);
      return SqlHandler.MainDatabaseHandler().runUpdate(d, false) == 1;
    }

    /// <summary>
    /// Loads the listed invoices ordered by newest day first, with higher invoiceid first on ties,
    /// optionally attaches their transactions and payments, and then audits the invoice query. Any
    /// exception inside the block is swallowed and yields an empty array; each out wrapper keeps
    /// whatever was assigned before the throw.
    /// </summary>
    public Invoice[] getInvoices(int[] invoiceids, bool include_trans, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP, DateTime? date=null) {
      alAddWrapInv = null; alAddWrapTrans = null; alAddWrapTransP = null;
      try {
        StringBuilder sb = new StringBuilder()
          .Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate from invoice where invoiceid in (");
        // The ids are written straight into an IN list, so {12, 15} gives "in (12,15)".
        for (int i = 0; i < invoiceids.Length; ++i) {
          if (i != 0) sb.Append(",");
          sb.Append(invoiceids[i]);
        }
        sb.Append(")");
        sb.Append(" order by day desc,invoiceid desc");
        DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
        if (dbr == null || !dbr.Read()) {
          DatabaseReader.close(dbr);
          return new Invoice[0];
        }
        List<Invoice> invList = new List<Invoice>();
        List<Int32> acctidList = null;
        do {
          Invoice i = getInvoice(dbr);
          // Positive account ids are gathered into a list through InsertIntoSortedList with normal
          // int ordering, and the list is passed to the audit entry below.
          if (i.acctid > 0) ValneVo.InsertIntoSortedList<Int32>(ref acctidList, i.acctid, NORMETOInt.CompareNormal());
          invList.Add(i);
        }
        while (dbr.Read());
        dbr.Close();
        
        Invoice[] invs = invList.ToArray();
        // date is forwarded to addTransToInvoices, which uses it only for the payment lookup.
        if (include_trans) addTransToInvoices(invs, false, null, out alAddWrapTrans, out alAddWrapTransP, date);
        // The invoice audit entry is written after transactions are attached, so it is skipped
        // whenever anything above throws.
        if (AuditLog_Status.auditLogIsEnabled())
          alAddWrapInv = AuditLog_RecordAction.add(0, acctidList, false, null, null, // date
                                              "invoice", 0, NORMETOAdmin.DataType.Invoice,
                                              sb.ToString(),
                                              NORMETOAdmin.DataActionType.Query);
        return invs;
      }
      catch(Exception e) { }
      return new Invoice[0];
    }

    /// <summary>
    /// Attaches transactions and payments to each invoice. All rows for the invoice set are fetched
    /// once and sorted by invoice id and then transaction id, after which each invoice finds its
    /// own contiguous run with ValneVo.search. Invoices are processed with Parallel.For; when bw is
    /// given, progress is reported and cancellation is honoured.
    /// </summary>
    private void addTransToInvoices(Invoice[] invs, bool ignoreAuditLog, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP, DateTime? date) {
      Invoice[] _invs = invs;
      BackgroundWorker _bw = bw;
      int? maxDOP = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
      alAddWrapTrans = null; alAddWrapTransP = null;
      List<Trans> transList = getTransForAcctid(_invs, ignoreAuditLog, _bw, out alAddWrapTrans);
      ValneVo.Parallel<Trans> pTrans = new ValneVo.Parallel<Trans>();
      // Sorting by invoice id first is what lets ValneVo.search return an l..u range covering
      // every row of one invoice.
      transList = pTrans.Sort(transList, Trans.CompareInvoiceIdAndTransId(), null, maxDegreeOfParallelism:maxDOP);
      List<TransP> transpList = getTransPForAcctid(_invs, ignoreAuditLog, _bw, out alAddWrapTransP, date);
      ValneVo.Parallel<TransP> pTransP = new ValneVo.Parallel<TransP>();
      transpList = pTransP.Sort(transpList, TransP.CompareInvoiceIdAndTransId(), null, maxDegreeOfParallelism:maxDOP);
      
      object lockObj = null;    // lock objects and stop watch not used if null
      Stopwatch sw = null;      // if bw null          
      if (_bw != null) {
        lockObj = new object();
        sw = new Stopwatch();
        sw.Start();
      }

      var cancellationTokenSource = new CancellationTokenSource();
      var parallelOptions = new ParallelOptions() { CancellationToken = cancellationTokenSource.Token };
      // A null MaxDegreeOfParallelism leaves the ParallelOptions default in place.
      if (maxDOP.HasValue) parallelOptions.MaxDegreeOfParallelism = maxDOP.Value;
            
      try {
        // Each iteration writes only to its own invoice and only reads the shared sorted lists, so
        // the lock below guards just the progress reporting.
        Parallel.For(0, _invs.Length,
                    parallelOptions,
                    i =>
                    {
                      Invoice inv = _invs[i];
                      Trans t = new Trans();
                      t.invoiceid = inv.invoice;
                      int l, u;      // lower upper index for loop
                      bool found = ValneVo.search(transList, t, Trans.CompareInvoiceId(), out l, out u);
                      // An invoice with no matching rows keeps whatever trans list it already had.
                      if (found) {
                        inv.trans = new List<Trans>();
                        for (int j = l; j <= u; ++j) {
                          Trans _t = transList[j];
                          // A transaction with transid 0 holds the invoice's final balance rather
                          // than a line item, so it is kept apart from trans.
                          if (_t.transid == 0)
                            inv.finalBalTrans = _t;
                          else inv.trans.Add(_t);
                        }
                      }
                      // Payments are matched the same way, and transid 0 again marks the
                      // final-balance entry.
                      TransP tp = new TransP();
                      tp.invoiceid = inv.invoice;
                      found = ValneVo.search(transpList, tp, TransP.CompareInvoiceId(), out l, out u);
                      if (found) {
                        inv.pays = new List<TransP>();
                        for (int j = l; j <= u; ++j) {
                          TransP _tp = transpList[j];
                          // Payments other than the final balance are added through Clone(),
                          // whereas transactions above are added directly from transList.
                          if (_tp.transid == 0)
                            inv.finalBalTransP = _tp;
                          else inv.pays.Add((TransP)_tp.Clone());
                        }
                      }
                      if (_bw != null) {
                        // The stopwatch and ReportProgress are shared across threads, so both are
                        // used under lockObj. i + 1 is this iteration's index plus one, not a
                        // count of finished invoices, because iterations complete in any order.
                        lock (lockObj) {
                          if (!sw.IsRunning) sw.Start();
                          _bw.ReportProgress(i + 1,
                                          Infrastructure.ProgressBarMessage(i + 1, _invs.Length, sw.Elapsed.TotalSeconds));
                          if (_bw.CancellationPending) {
                            // Cancelling the token makes Parallel.For stop and throw
                            // OperationCanceledException, which ends the method early; invoices
                            // not yet processed get no data from this call.
                            cancellationTokenSource.Cancel();
                            sw.Stop();
                          }
                        }
                      }
                    });        
      }
      catch (OperationCanceledException e) { return; }
              
      // Reached only when the loop was not cancelled.
      if (_bw != null) sw.Stop();
    }
    

    /// <summary>
    /// Renames by exact name; true only when exactly one row changed.
    /// </summary>
    public bool renOfficeTemplate(string name, string newer) {
      string q = "update office_templates set name=" + validateStr(newer) + " where name=" + validateStr(name);
      return SqlHandler.MainDatabaseHandler().runUpdate(q,false) == 1;
    }

    /// <summary>
    /// Returns every row of query as an array of strings, turning null and DBNull columns into
    /// empty strings; a failed or empty query gives an empty list.
    /// </summary>
    private List<string[]> getData(string query) {
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
      if (reader == null || !reader.Read()) {
        DatabaseReader.close(reader);
        return new List<string[]>();
      }

      List<string[]> dataList = new List<string[]>();
      do {
        string[] row = new string[reader.FieldCount];
        for (int i = 0; i < reader.FieldCount; ++i) {
          if (reader[i] == null || reader.IsDBNull(i))
            row[i] = string.Empty;
          else
            row[i] = reader.GetString(i);
        }
        dataList.Add(row);
      }
      while (reader.Read());
      reader.Close();
      return dataList;
    }

    // patients with insurance having insid
    public List<int> getPatientAcctidsWithInsurance(int insid) {  
      // Matches patients whose xml contains insid inside any of twelve tags, aa through la. For
      // insid 7 the first pattern is '%<aa>7</aa>%', so <aa>70</aa> does not match.
      StringBuilder tempsb1 = new StringBuilder("select acctid from patients where (");
      for (int j = 0; j < 12; j++) {
        if (j != 0) tempsb1.Append(" or ");
        char[] letters=new char[]{'a','b','c','d','e','f','g','h','i','j','k','l'};
        char letter = letters[j];
        tempsb1.Append(" xml like ").Append("'%").Append("<").Append(letter).Append("a>").Append(insid).Append("</").Append(letter).Append("a>%'");
      }
      tempsb1.Append(")");
      int[] ids = getIntArrayFromQuery(tempsb1.ToString());
      List<int> idList=new List<int>();
      // A null array from getIntArrayFromQuery becomes an empty list.
      if (ids != null) idList.AddRange(ids);
      return idList;
    }

    /// <summary>
    /// Sums patient plus insurance balances of trans_pay rows on the account's invoices that are
    /// neither void nor quotes, counting only types below 4 and types 20, 21 and 22. Returns 0 when
    /// the sum is null or the query fails.
    /// </summary>
    public Int64 getTransPIncome(int acctid) {
      Int64 total = 0;
      string query = "select sum(t.pat_bal+t.ins_bal) from trans_pay as t,invoice as i where i.acctid=" + acctid.ToString() + " and i.invoiceid=t.invoiceid and i.void_day is NULL and i.quote=0 and (t.type<4 or t.type=20 or t.type=21 or t.type=22)";
      DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
      // The sum is read as a string and converted with Int64.Parse.
      if (dbr!=null && dbr.Read()) if (dbr[0]!=null && dbr[0]!=DBNull.Value) total += Int64.Parse(getString(dbr,0));
      DatabaseReader.close(dbr);
      return total;
    }

    /// <summary>
    /// The enum name serves as the table name, and the data column for that employee is returned
    /// through getXMLfromRset.
    /// </summary>
    public string get3rdParty(NORMETOAdmin.ThirdPartyEmpTable tp, int empid) {
      string q = "select data from " + tp.ToString() + " where empid=" + empid.ToString();
      return getXMLfromRset(q);
    }

    /// <summary>
    /// Tries an update first; when that does not change exactly one row, a new row is inserted
    /// instead.
    /// </summary>
    public bool save3rdParty(NORMETOAdmin.ThirdPartyEmpTable tp, int empid, string json) {
      string update = "update " + tp.ToString() + " set data=" + validateStr(json) + " where empid=" + empid.ToString();
      if (SqlHandler.MainDatabaseHandler().runUpdate(update, false) == 1) return true;
      string insert = "insert into " + tp.ToString() + " (empid,data) values (" + empid.ToString() + "," + validateStr(json) + ")";
      return SqlHandler.MainDatabaseHandler().runUpdate(insert, false) == 1;
    }

    /// <summary>
    /// Before saving, the data column is changed to LONGTEXT if describe reports another type in
    /// its second column. A wrap.id of 0 inserts a new row with now() for both createdate and
    /// lastmodified; any other id updates that row.
    /// </summary>
    public bool updateKioskInfo(KioskInfoWrapper wrap) {
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery("describe kioskinfo data");
      bool alterColumn = false;
      if (reader != null && reader.Read())
        if (reader.GetString(1).ToUpper() != "LONGTEXT") alterColumn = true;
      DatabaseReader.close(reader);
      if (alterColumn) SqlHandler.MainDatabaseHandler().runUpdate("ALTER TABLE kioskinfo MODIFY data LONGTEXT", false);
      string update = null;
      if (wrap.id == 0)
        update = "insert into kioskinfo (id,createdate,data,active,lastmodified,acctid,empid) values (0,now()," + validateStr(wrap.data) + "," + (wrap.active ? "1" : "0") + ",now()," + wrap.acctid.ToString() + "," + wrap.empid.ToString() + ")";
      else
        update = "update kioskinfo set data=" + validateStr(wrap.data) + ",active=" + (wrap.active ? "1" : "0") + ",lastmodified=now(),acctid=" + wrap.acctid.ToString() + ",empid=" + wrap.empid.ToString() + " where id=" + wrap.id.ToString();
      return SqlHandler.MainDatabaseHandler().runUpdate(update, false) == 1;
    }

    public bool deleteKioskInfo(KioskInfoWrapper wrap) {
      string d = "delete from kioskinfo where id=" + wrap.id.ToString();
      return SqlHandler.MainDatabaseHandler().runUpdate(d, false) == 1;
    }

    /// <summary>
    /// Active selects rows with active=1, Today selects rows whose lastmodified lies between
    /// today's midnight and tomorrow's midnight inclusive, and any other value returns all rows;
    /// results are ordered by createdate.
    /// </summary>
    public KioskInfoWrapper[] getKioskInfo(NORMETOAdmin.KioskQuery kq) {
      string query = "select id,createdate,data,active,lastmodified,acctid,empid from kioskinfo";
      if (kq == NORMETOAdmin.KioskQuery.Active)
        query += " where active=1";
      else if (kq == NORMETOAdmin.KioskQuery.Today)
        query += " where lastmodified between CURDATE() and DATE_ADD(CURDATE(), INTERVAL 1 DAY)";
      query += " order by createdate";
      List<KioskInfoWrapper> l = new List<KioskInfoWrapper>();
      DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
      // A null reader simply yields an empty array.
      while (reader != null && reader.Read()) {
        KioskInfoWrapper wrap = new KioskInfoWrapper();
        wrap.id = reader.GetInt32(0);
        wrap.createdt = getDate(reader, 1);
        wrap.data = reader.GetString(2);
        // active is true only for a stored value of 1.
        wrap.active = reader.GetInt16(3) == 1;
        wrap.lastmodified = getDate(reader, 4);
        wrap.acctid = reader.GetInt32(5);
        wrap.empid = reader.GetInt32(6);
        l.Add(wrap);
      }
      DatabaseReader.close(reader);
      return l.ToArray();
    }

    /// <summary>
    /// A null date stamps lastedited with the database's now(); otherwise the given value is
    /// written.
    /// </summary>
    public bool setEditInvoiceDate(int invoiceid, DateTime? date) {
      string update = "update invoice set lastedited=" + (date == null ? "now()" : validateDateTime(date)) + " where invoiceid=" + invoiceid.ToString();
      return SqlHandler.MainDatabaseHandler().runUpdate(update, false) == 1;
    }

    /// <summary>
    /// station is stored in the host column and data in notes, with the log time taken from now().
    /// </summary>
    public bool saveAIMSLog(string data, int empid, string station) {
      string update = "insert into aims_log (logid,dt,host,empid,notes) values (0,now()," + validateStr(station) + "," + empid.ToString() + "," + validateStr(data) + ")";
      return SqlHandler.MainDatabaseHandler().runUpdate(update, false) == 1;
    }

    /// <summary>
    /// Selects only the Empid column, placed at index 0, for every employee, since no conditions
    /// are passed.
    /// </summary>
    public bool employeeSelectEmpid(out List<Employee> empList) {
      empList = null;
      SqlColumnCollection colColl = new SqlColumnCollection();
      colColl.setColumn(new SqlColumn( MeldeVo.GetEnumDescription(Employee.SqlTableFields.Empid), 0/*index - first*/,
                                       SqlColumn.DataType.Int32));
      
      Boolean success = employeeSelect(colColl, null, out empList);
      return (success);
    }

    /// <summary>
    /// Two-step select in which createSelectStatement converts the columns and conditions and
    /// runStatment then executes the query on the local database. ignoreTables from the first step
    /// returns false, a failed conversion throws ApplicationException, and a failed run returns
    /// false.
    /// </summary>
    public bool employeeSelect(SqlColumnCollection colColl/*columns*/, SqlQueryConditionCollection condColl/*conditions*/,
      out List<Employee> empList) {
      empList = null;
      SqlQueryOutput nonSpecificOutput = SqlHandler.createSelectStatement(Employee.tableName, null, null, null,
                                                        RensaFen.DatabaseLocation.Local, null,
                                                        colColl, condColl);

      if (nonSpecificOutput.ignoreTables) return (false);
      if (!nonSpecificOutput.success) throw (new ApplicationException());       // the conversion failed            
      nonSpecificOutput = SqlHandler.runStatment(null, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null,
                                            SqlHandler.SqlActionType.Select,
                                            colColl, condColl, nonSpecificOutput.tableWrapList);
      if (!nonSpecificOutput.success) return (false);
      // The returned rows are turned into Employee objects by getListFromRowValColl.
      Employee.getListFromRowValColl(nonSpecificOutput.rowValColl, out empList/*new colemp list*/);
      return (true);
    }

    /// <summary>
    /// Follows the same create-then-run pattern for updates; threadWrap is passed only to
    /// runStatment.
    /// </summary>
    public bool employeeUpdate(SqlQueryConditionCollection valueSetColl /*sets*/, SqlQueryConditionCollection condColl /*conditions*/,
                                    ThreadWrapper threadWrap = null) {
      SqlQueryOutput updSpecialOutput = SqlHandler.createUpdateStatement(Employee.tableName, null, null,
                                                    valueSetColl, condColl);
      if (updSpecialOutput.ignoreTables) return (false);
      if (!updSpecialOutput.success) throw (new ApplicationException());       // the conversion failed            
      updSpecialOutput = SqlHandler.runStatment(null, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null,
                                            SqlHandler.SqlActionType.Update,
                                            null, valueSetColl, updSpecialOutput.tableWrapList, threadWrap);
      if (!updSpecialOutput.success) return (false);
      return (true);
    }

    /// <summary>
    /// Collects the account ids of patients that match the IsTestPatient condition into a sorted
    /// list and returns true only when at least one id was found. A failed conversion throws a
    /// plain Exception.
    /// </summary>
    public bool patientSelectAcctidsOfTestPatients(out List<int> acctidList) {
      acctidList = null;
      SqlColumnCollection colColl = new SqlColumnCollection();
      colColl.setColumn(new SqlColumn( MeldeVo.GetEnumDescription(Patient.SqlTableFields.Acctid), 0/*index - first*/,
                                       SqlColumn.DataType.Int32));
      SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
      condColl.setColumn(new SqlQueryCondition(
                          MeldeVo.GetEnumDescription(Patient.SqlTableFields.IsTestPatient), true,
                          45, SqlColumn.DataType.Bool));
      SqlQueryOutput nonSpecificOutput = SqlHandler.createSelectStatement(Patient.tableName, null, null, null,
                                                        RensaFen.DatabaseLocation.Local, null,
                                                        colColl, condColl);
      if (nonSpecificOutput.ignoreTables) return (false);
      if (!nonSpecificOutput.success) throw (new Exception());       // the conversion failed            
      nonSpecificOutput = SqlHandler.runStatment(null, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null,
                                            SqlHandler.SqlActionType.Select,
                                            colColl, condColl, nonSpecificOutput.tableWrapList);
      // With no rows back, acctidList stays null and the method returns false.
      if (nonSpecificOutput.rowValColl == null || !ValneVo.NotNullOrEmpty(nonSpecificOutput.rowValColl.rowValueList)) return (false);
      foreach (RowValue rowVal in nonSpecificOutput.rowValColl.rowValueList) {
        // Rows whose first value is missing or is not an int are skipped.
        if (!ValneVo.NotNullOrEmpty(rowVal.colValueList) || rowVal.colValueList[0].value == null ||
            !(rowVal.colValueList[0].value is int)) continue;
        ValneVo.InsertIntoSortedList(ref acctidList, (int)rowVal.colValueList[0].value, NORMETOInt.CompareNormal());
      }
      return (ValneVo.NotNullOrEmpty(acctidList));
    }

    /// <summary>
    /// Wraps a single account id in a list, calls the list overload and returns its first patient;
    /// ids below 1 return false at once.
    /// </summary>
    public bool patientSelectName(out Patient pat, int acctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
      pat = null;
      alAddWrapList = null;
      if (acctid < 1) return ( false );
      List<int> acctidList = new List<int>(); acctidList.Add(acctid);
      List<Patient> patList = null;
      if (!patientSelectName(out patList, acctidList, addAL, out alAddWrapList))
        return ( false );
      pat = patList[0];
      return ( true );
    }

    /// <summary>
    /// The same single-id wrapper as patientSelectName, here for date of birth.
    /// </summary>
    public bool patientSelectDateOfBirth(out Patient pat, int acctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
      pat = null;
      alAddWrapList = null;
      if (acctid < 1) return ( false );
      List<int> acctidList = new List<int>(); acctidList.Add(acctid);
      List<Patient> patList=null;
      if (!patientSelectDateOfBirth(out patList, acctidList, addAL, out alAddWrapList)) return ( false );
      pat = patList[0];
      return true;
    }

    /// <summary>
    /// The same single-id wrapper, here for name, gender and date of birth.
    /// </summary>
    public bool patientSelectNameGenderDateOfBirth(out Patient pat, int acctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
      pat = null;
      alAddWrapList = null;
      if (acctid < 1) return ( false );
      List<int> acctidList = new List<int>(); acctidList.Add(acctid);
      List<Patient> patList = null;
      if (!patientSelectNameGenderDateOfBirth(out patList, acctidList, addAL, out alAddWrapList)) return ( false );
      pat = patList[0];
      return true;
    }
  }
}
