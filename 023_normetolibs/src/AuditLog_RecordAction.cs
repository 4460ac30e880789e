/*
 * Builds audit-log entries that describe a data action and hands each one to
 * AuditLog_RecordAction.Task through startAddTask to be recorded. An entry holds the accounts,
 * table, record id, date, data, view and action types, and optional before and after data. The
 * static add and add2 overloads fill in defaults and chain toward a few gated methods, which
 * return null when auditing is disabled or the running application is not GarteLix or GP_MD. For
 * each recorded entry, the caller gets an AddWrapper around a separate copy whose storage identity
 * and payloads clear has wiped. Such wrappers serve as templates for convert, convertAndAdd and
 * convertAndAdd2. Those methods accept only View, Print or Copy and derive a new entry with a
 * fresh date from the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.uts;
using System.Data.SqlTypes;
using System.Threading;
using System.Data.SqlClient;
using System.Timers;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    [XmlRootAttribute("AuditLog")]
    public partial class AuditLog_RecordAction : AuditLog_Base
    {
        /// <summary>The names of the tables an entry about a patient or an invoice names.</summary>
        public const string TABLE_patients_STR = "patients", TABLE_invoice_STR = "invoice";

        /// <summary>
        /// User-log actions (Userlog action numbers) written about audit-relevant events; they go
        /// on from the numbers of UserLogTypes.cs.
        /// </summary>
        public enum types
        {
            /// <summary>
            /// Values are fixed explicitly, so reordering members or adding new ones does not
            /// change numbers that have already been stored.
            /// </summary>
            EmailPortal = 123,
            AMAUpdates = 124,
            ClinikIn = 125
        }

        /// <summary>
        /// Every instance field from here on is marked XmlIgnore, so XmlSerializer writes none of
        /// them under the AuditLog root.
        /// </summary>
        [XmlIgnore]
        public int? incrementCount;
        [XmlIgnore]
        public long? prevId;
        [XmlIgnore]
        public long? prevTableNumber;
        [XmlIgnore]
        public string tableName;
        [XmlIgnore]
        public long tableNumber;
        [XmlIgnore]
        public NORMETOAdmin.DataType dataType;
        /// <summary>
        /// Filled only when convert or convertAndAdd get extra data types: the entry's own dataType
        /// goes in first, then the extra ones.
        /// </summary>
        [XmlIgnore]
        public List<NORMETOAdmin.DataType> dataTypeList;
        /// <summary>
        /// No constructor takes this list; the add paths assign it after building the entry.
        /// </summary>
        [XmlIgnore]
        public List<NORMETOAdmin.SubDataType> subDataTypeList;
        /// <summary>
        /// Set from the constructor's viewType argument.
        /// </summary>
        [XmlIgnore]
        public NORMETOAdmin.DataViewType dataViewType;
        [XmlIgnore]
        public NORMETOAdmin.DataViewType viewType;
        [XmlIgnore]
        public NORMETOAdmin.DataActionType actionType;
        /// <summary>
        /// May be null; clean rebuilds it as a sorted list.
        /// </summary>
        [XmlIgnore]
        public List<int> acctidList;
        [XmlIgnore]
        public bool allPatients;
        [XmlIgnore]
        public long? dataId;
        [XmlIgnore]
        public long? dataId2;
        [XmlIgnore]
        public long? dataId3;
        [XmlIgnore]
        public DateTime? dataDate;
        [XmlIgnore]
        public List<DateTime> dataDateList;
        [XmlIgnore]
        public string sqlCommand;
        [XmlIgnore]
        public bool changeToUserPriv;
        [XmlIgnore]
        public bool dataZipped;
        /// <summary>
        /// Declared as object, so the generic add&lt;T&gt; overloads store value types boxed; clear
        /// resets these objects together with their byte, string and diff-item forms.
        /// </summary>
        [XmlIgnore]
        public object preDataObj;
        [XmlIgnore]
        public byte[] preDataByteArr;
        [XmlIgnore]
        public string preDataStr;
        [XmlIgnore]
        public string preDataDiffStr;
        [XmlIgnore]
        public StringDifference.Diff.Item[] preDataDiffItemArr;
        [XmlIgnore]
        public object postDataObj;
        [XmlIgnore]
        public byte[] postDataByteArr;
        [XmlIgnore]
        public string postDataStr;
        [XmlIgnore]
        public string postDataDiffStr;
        [XmlIgnore]
        public StringDifference.Diff.Item[] postDataDiffItemArr;
        [XmlIgnore]
        public object linkObj;
        /// <summary>
        /// The bool constructor sets this and dataCleanupVersionNumber to 1, and so does every
        /// constructor that chains to it; the parameterless constructor leaves both at 0.
        /// </summary>
        [XmlIgnore]
        public int dataSetupVersionNumber;
        [XmlIgnore]
        public int dataCleanupVersionNumber;

        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        //------- for add AuditLog process
        private static System.Timers.Timer addedCache_clear_timer = null;

        /// <summary>
        /// Static like the timer above, so one list and one timer are shared by every instance and
        /// thread; both start null.
        /// </summary>
        private static List<Small> addedCacheList = null;

        /// <summary>
        /// Sets nothing beyond the base defaults, so it has no user, location or host and version
        /// numbers stay 0. The add and convert paths use it as the empty target that Copy fills.
        /// </summary>
        public AuditLog_RecordAction()
            : base()
        {
        }

        /// <summary>
        /// The version numbers are set whatever the flag. When setUnivValues is true the host name
        /// is always stamped, while employee and location come from NORMETOAdmin.Admin.
        /// </summary>
        public AuditLog_RecordAction(bool setUnivValues)
            : base(setUnivValues)
        {
            this.dataSetupVersionNumber = 1;
            this.dataCleanupVersionNumber = 1;

            if (setUnivValues)
            {
                // Without an Admin instance, empid and locid keep whatever base(setUnivValues)
                // left in them.
                if (NORMETOAdmin.Admin != null)
                {
                    this.empid = NORMETOAdmin.Admin.getCurrentEmpid();
                    this.locid = NORMETOAdmin.Admin.locid;
                }

                this.computerName = NORMETOAdmin.getHostName(true);
            }
        }

        /// <summary>
        /// Chains through the five-argument constructor to the full one, giving acctid 0,
        /// allPatients false, and DataType and DataActionType None. User and host are still stamped
        /// by this(true).
        /// </summary>
        public AuditLog_RecordAction(List<int> acctidList)
            : this(0, acctidList, false, NORMETOAdmin.DataType.None, NORMETOAdmin.DataActionType.None)
        {
        }

        /// <summary>
        /// Leaves dataId, dataDate, tableName and sqlCommand null, tableNumber 0 and view type
        /// None.
        /// </summary>
        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, NORMETOAdmin.DataType dataType, NORMETOAdmin.DataActionType actionType)
            : this(acctid, acctidList, allPatients, null, null, null, 0, null, dataType, NORMETOAdmin.DataViewType.None, actionType,
            false, null, null, null)
        {
        }

        /// <summary>
        /// Passes tableNumber 0 and DataType.None on to the eight-argument overload.
        /// </summary>
        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName)
            : this(acctid, acctidList, allPatients, dataId, dataDate, tableName, 0, NORMETOAdmin.DataType.None)
        {
        }

        /// <summary>
        /// This constructor and the two after it differ only in which of sqlCommand, dataType and
        /// actionType they take; whatever is left out is passed on as null or None.
        /// </summary>
        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType)
            : this(acctid, acctidList, allPatients, dataId, dataDate, tableName, tableNumber, null, dataType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None,
            false, null, null, null)
        {
        }

        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, string sqlCommand, NORMETOAdmin.DataType dataType)
            : this(acctid, acctidList, allPatients, dataId, dataDate, tableName, tableNumber, sqlCommand, dataType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None,
            false, null, null, null)
        {
        }

        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, NORMETOAdmin.DataActionType actionType)
            : this(acctid, acctidList, allPatients, dataId, dataDate, tableName, tableNumber, null, dataType, NORMETOAdmin.DataViewType.None, actionType,
            false, null, null, null)
        {
        }

        /// <summary>
        /// Every constructor that takes arguments, other than the bool one, ends here. this(true)
        /// runs first, so the employee, location, host and version numbers are stamped before the
        /// arguments are assigned. The viewType argument is stored in dataViewType.
        /// </summary>
        public AuditLog_RecordAction(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber,
            string sqlCommand, NORMETOAdmin.DataType dataType, NORMETOAdmin.DataViewType viewType, NORMETOAdmin.DataActionType actionType,
            bool changeToUserPriv = false, object linkObj = null, object preDataObj = null, object postDataObj = null)
            : this(true)
        {
            this.acctid = acctid;
            this.acctidList = acctidList;
            this.allPatients = allPatients;
            this.dataId = dataId;
            this.dataDate = dataDate;
            this.tableName = tableName;
            this.tableNumber = tableNumber;
            this.sqlCommand = sqlCommand;

            this.dataType = dataType;
            this.dataViewType = viewType;
            this.actionType = actionType;
            this.changeToUserPriv = changeToUserPriv;

            this.linkObj = linkObj;
            this.preDataObj = preDataObj;
            this.postDataObj = postDataObj;
        }

        /// <summary>
        /// Yields a one-line key for logs. For a cleared entry it reads "tn: 0, id: NULL, pTn:
        /// NULL, pId: NULL, incr: NULL, dT: …, aT: …". The type names are the enum descriptions
        /// from MeldeVo.GetEnumDescription.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("tn: ").Append(this.sourceTableNumber);
            sb.Append(", id: ").Append((this.id.HasValue ? this.id.Value.ToString() : "NULL"));
            sb.Append(", pTn: ").Append((this.prevTableNumber.HasValue ? this.prevTableNumber.Value.ToString() : "NULL"));
            sb.Append(", pId: ").Append((this.prevId.HasValue ? this.prevId.Value.ToString() : "NULL"));
            sb.Append(", incr: ").Append((this.incrementCount.HasValue ? this.incrementCount.Value.ToString() : "NULL"));
            sb.Append(", dT: ").Append(MeldeVo.GetEnumDescription(this.dataType));
            sb.Append(", aT: ").Append(MeldeVo.GetEnumDescription(this.actionType));
            return sb.ToString();
        }

        /// <summary>
        /// The add overloads from here down to the eleven-argument one only fill in defaults as
        /// they chain: allPatients false, then dataDate null, then acctidList null, then
        /// subDataTypeList null.
        /// </summary>
        public static AddWrapper add(int acctid, long? dataId, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, false, dataId, tableName, tableNumber, dataType, sqlCommand, actionType);
        }

        public static AddWrapper add(int acctid, bool allPatients, long? dataId, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, allPatients, dataId, null, tableName, tableNumber, dataType, sqlCommand, actionType);
        }
        /// <summary>
        /// Like the first overload but with a date; it joins the chain at the allPatients step.
        /// </summary>
        public static AddWrapper add(int acctid, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, false, dataId, dataDate, tableName, tableNumber, dataType, sqlCommand, actionType);
        }

        public static AddWrapper add(int acctid, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, null, allPatients, dataId, dataDate, tableName, tableNumber, dataType, sqlCommand, actionType);
        }

        /// <summary>
        /// The add2 overloads follow the same chain but carry a subDataTypeList. The last of them
        /// calls the eleven-argument add directly rather than another add2.
        /// </summary>
        public static AddWrapper add2(int acctid, long? dataId, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add2(acctid, false, dataId, tableName, tableNumber, dataType, subDataTypeList, sqlCommand, actionType);
        }

        public static AddWrapper add2(int acctid, bool allPatients, long? dataId, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add2(acctid, allPatients, dataId, null, tableName, tableNumber, dataType, subDataTypeList, sqlCommand, actionType);
        }

        public static AddWrapper add2(int acctid, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add2(acctid, false, dataId, dataDate, tableName, tableNumber, dataType, subDataTypeList, sqlCommand, actionType);
        }

        public static AddWrapper add2(int acctid, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, null, allPatients, dataId, dataDate, tableName, tableNumber, dataType, subDataTypeList, sqlCommand, actionType);
        }

        public static AddWrapper add(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            return AuditLog_RecordAction.add(acctid, acctidList, allPatients, dataId, dataDate, tableName, tableNumber, dataType, null, sqlCommand, actionType);
        }

        /// <summary>
        /// Every other add overload ends here. It returns null and records nothing when auditing is
        /// off or the running application is neither NORMETO_MD nor GP_MD, so every caller must
        /// accept a null wrapper.
        /// </summary>
        public static AddWrapper add(int acctid, List<int> acctidList, bool allPatients, long? dataId, DateTime? dataDate, string tableName, long tableNumber, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, string sqlCommand, NORMETOAdmin.DataActionType actionType)
        {
            // Nothing is built or recorded unless auditing is enabled and the application is
            // GarteLix or GP_MD.
            if (!AuditLog_Status.auditLogIsEnabled() ||
                (!RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GarteLix) &&
                !RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GP_MD)))
                return null;

            // On this path the view type is always None and no before or after data is attached.
            AuditLog_RecordAction auditLog = new AuditLog_RecordAction(acctid, acctidList, allPatients, dataId, dataDate, tableName, tableNumber,
                sqlCommand, dataType, NORMETOAdmin.DataViewType.None, actionType, false, null, null, null);

            auditLog.subDataTypeList = subDataTypeList;

            // The wrapper's entry is a separate instance filled by Copy before the original is
            // handed to the task, so the returned wrapper and the recorded entry are different
            // objects.
            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(auditLog, false, true);

            AuditLog_RecordAction.startAddTask(auditLog);

            // Only the wrapper's copy is cleared; the entry passed to the task keeps its identity
            // fields and payloads.
            al2.clear();

            AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al2);

            return addWrap;
        }

        /// <summary>
        /// Records an after-state only; the before-state is default(T), which is null for reference
        /// types.
        /// </summary>
        public static AddWrapper add<T>(int acctid, long? dataId, string tableName, long tableNumber,
            string sqlCommand, NORMETOAdmin.DataType dataType, NORMETOAdmin.DataViewType viewType, NORMETOAdmin.DataActionType actionType,
            T postDataObj)
        {
            return AuditLog_RecordAction.add<T>(acctid, dataId, tableName, tableNumber, sqlCommand, dataType, viewType, actionType, default(T), postDataObj);
        }

        /// <summary>
        /// Passes a null subDataTypeList to the full generic overload.
        /// </summary>
        public static AddWrapper add<T>(int acctid, long? dataId, string tableName, long tableNumber,
            string sqlCommand, NORMETOAdmin.DataType dataType, NORMETOAdmin.DataViewType viewType, NORMETOAdmin.DataActionType actionType,
            T preDataObj, T postDataObj)
        {
            return AuditLog_RecordAction.add<T>(acctid, dataId, tableName, tableNumber, sqlCommand, dataType, null, viewType, actionType,
                preDataObj, postDataObj);
        }

        public static AddWrapper add<T>(int acctid, long? dataId, string tableName, long tableNumber,
            string sqlCommand, NORMETOAdmin.DataType dataType, List<NORMETOAdmin.SubDataType> subDataTypeList, NORMETOAdmin.DataViewType viewType, NORMETOAdmin.DataActionType actionType,
            T preDataObj, T postDataObj)
        {
            if (!AuditLog_Status.auditLogIsEnabled() ||
                (!RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GarteLix) &&
                !RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GP_MD)))
                return null;

            // On this path acctidList and dataDate are null and allPatients is false. The two
            // generic values end up in preDataObj and postDataObj.
            AuditLog_RecordAction auditLog = new AuditLog_RecordAction(acctid, null, false, dataId, null, tableName, tableNumber, sqlCommand, dataType,
                viewType, actionType, false, null, preDataObj, postDataObj);

            auditLog.subDataTypeList = subDataTypeList;

            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(auditLog, false, true);

            AuditLog_RecordAction.startAddTask(auditLog);

            al2.clear();

            AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al2);

            return addWrap;
        }

        /// <summary>
        /// Unlike the other overloads, this one hands the caller's own instance to the task. The
        /// returned wrapper holds a separate, cleared copy.
        /// </summary>
        /// <summary>
        /// An entry with its sub data types and view type; dataObj is the record as it was before
        /// the action.
        /// </summary>
        public static AddWrapper add(int acctid, long? dataId, string tableName, long tableNumber, string sqlCommand, NORMETOAdmin.DataType dataType,
            List<NORMETOAdmin.SubDataType> subDataTypeList, NORMETOAdmin.DataViewType viewType, NORMETOAdmin.DataActionType actionType, object dataObj)
        {
            // The record's prior state is stored as preDataObj and postDataObj stays null. The
            // entry is built and stamped before add(auditLog) checks whether auditing is on, so
            // when auditing is off it is simply dropped.
            AuditLog_RecordAction auditLog = new AuditLog_RecordAction(acctid, null, false, dataId, null, tableName, tableNumber, sqlCommand, dataType, viewType, actionType,
                false, null, dataObj, null);
            auditLog.subDataTypeList = subDataTypeList;
            return add(auditLog);
        }

        /// <summary>
        /// convertAndAdd and convertAndAdd2 record through this overload, so their converted
        /// entries go through the enabled and application checks a second time. A null entry
        /// returns null.
        /// </summary>
        public static AddWrapper add(AuditLog_RecordAction auditLog)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || auditLog == null || !AuditLog_Status.auditLogIsEnabled() ||
                (!RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GarteLix) &&
                !RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GP_MD)))
                return null;

            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(auditLog, false, true);

            AuditLog_RecordAction.startAddTask(auditLog);

            al2.clear();

            AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al2);

            return addWrap;
        }

        /// <summary>
        /// Wraps the entry in a TaskData whose action delegate is Task.add and whose type is
        /// TaskType.Add, then runs it on a newly created Task for each call.
        /// </summary>
        public static void startAddTask(AuditLog_RecordAction auditLog)
        {
            AuditLog_RecordAction.Task.TaskData taskAddData = new AuditLog_RecordAction.Task.TaskData(
                new NORMETOTaskData.TaskAction(AuditLog_RecordAction.Task.add),
                null, true, true, true, AuditLog_RecordAction.Task.TaskData.TaskType.Add, auditLog, null, null);

            AuditLog_RecordAction.Task auditLogTask = new AuditLog_RecordAction.Task();
            auditLogTask.runTask(taskAddData);
        }

        /// <summary>
        /// Returns null and records nothing when auditing is off, the list is null or empty, or the
        /// action is not View, Print or Copy. Otherwise the caller's list goes through
        /// AddWrapper.deDuplicateList, and each wrapper in it is then converted and recorded.
        /// </summary>
        public static List<AddWrapper> convertAndAdd(List<AddWrapper> addWrapList, NORMETOAdmin.DataActionType dataActionType,
            string description = null, List<NORMETOAdmin.SubDataType> subDataTypeList = null)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || !ValneVo.NotNullOrEmpty(addWrapList) ||
                (!dataActionType.Equals(NORMETOAdmin.DataActionType.View) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Print) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Copy)))
                return null;

            AuditLog_RecordAction.AddWrapper.deDuplicateList(addWrapList);

            // Starts null; ValneVo.Add takes it by ref to collect the result for each wrapper.
            List<AddWrapper> resultList = null;

            foreach (AuditLog_RecordAction.AddWrapper addWrap in addWrapList)
                ValneVo.Add<AddWrapper>(ref resultList, AuditLog_RecordAction.convertAndAdd(addWrap, dataActionType, description, subDataTypeList));

            return resultList;
        }

        /// <summary>
        /// Builds a converted entry without recording it: a cleared copy of the template with the
        /// new action, the optional description and sub data types, and the current time.
        /// </summary>
        public static AddWrapper convert(AddWrapper addWrap, NORMETOAdmin.DataActionType dataActionType,
            string description = null, List<NORMETOAdmin.SubDataType> subDataTypeList = null,
            List<NORMETOAdmin.DataType> appendDataTypeList = null)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || addWrap == null || addWrap.auditLog == null ||
                (!dataActionType.Equals(NORMETOAdmin.DataActionType.View) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Print) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Copy)))
                return null;

            // When extra data types are given, the template's own dataTypeList is changed in place
            // before the copy is taken. A template with dataType A and extra types B and C gets A
            // added, then B and C.
            if (ValneVo.NotNullOrEmpty(appendDataTypeList) && addWrap != null && addWrap.auditLog != null)
            {
                ValneVo.AddValue<NORMETOAdmin.DataType>(ref addWrap.auditLog.dataTypeList, addWrap.auditLog.dataType);
                ValneVo.AddValuesFromOther<NORMETOAdmin.DataType>(ref addWrap.auditLog.dataTypeList, appendDataTypeList);
            }

            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(addWrap.auditLog, false, true);
            // clear runs before the overrides, so the new action, description and date are kept.
            // The template's description and sub data types remain when the matching argument is
            // null.
            al2.clear();
            al2.actionType = dataActionType;
            if (description != null)
                al2.description = description;
            if (subDataTypeList != null)
                al2.subDataTypeList = subDataTypeList;
            // The converted entry is dated now rather than with the template's date.
            al2.date = NORMETOClock.getNow();

            AddWrapper addWrap2 = new AuditLog_RecordAction.AddWrapper(al2);

            return addWrap2;
        }

        /// <summary>
        /// Records a converted entry, but the wrapper it returns is built from the template itself.
        /// The caller therefore still holds the template's action, description and date, not the
        /// converted ones.
        /// </summary>
        public static AddWrapper convertAndAdd(AddWrapper addWrap, NORMETOAdmin.DataActionType dataActionType,
            string description = null, List<NORMETOAdmin.SubDataType> subDataTypeList = null,
            List<NORMETOAdmin.DataType> appendDataTypeList = null)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || addWrap == null || addWrap.auditLog == null ||
                (!dataActionType.Equals(NORMETOAdmin.DataActionType.View) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Print) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Copy)))
                return null;

            if (ValneVo.NotNullOrEmpty(appendDataTypeList))
            {
                ValneVo.AddValue<NORMETOAdmin.DataType>(ref addWrap.auditLog.dataTypeList, addWrap.auditLog.dataType);
                ValneVo.AddValuesFromOther<NORMETOAdmin.DataType>(ref addWrap.auditLog.dataTypeList, appendDataTypeList);
            }

            // al2 becomes the recorded entry. al3 is copied from the template with the third Copy
            // argument false and is never cleared.
            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(addWrap.auditLog, false, true);

            AuditLog_RecordAction al3 = new AuditLog_RecordAction();
            al3.Copy(addWrap.auditLog, false, false);

            al2.clear();
            al2.actionType = dataActionType;
            if (description != null)
                al2.description = description;
            if (subDataTypeList != null)
                al2.subDataTypeList = subDataTypeList;
            al2.date = NORMETOClock.getNow();

            // add(al2) checks again and starts the task; the wrapper it returns is discarded.
            AuditLog_RecordAction.add(al2);

            AddWrapper addWrap2 = new AuditLog_RecordAction.AddWrapper(al3);

            return addWrap2;
        }

        /// <summary>
        /// Unlike convertAndAdd that sets the description, convertAndAdd2 places the existing description in between preDesc and postDesc
        /// </summary>
        /// <param name="addWrapList"></param>
        /// <param name="dataActionType"></param>
        /// <param name="preDesc"></param>
        /// <param name="postDesc"></param>
        /// <returns></returns>
        public static List<AddWrapper> convertAndAdd2(List<AddWrapper> addWrapList, NORMETOAdmin.DataActionType dataActionType,
            string preDesc, string postDesc)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || !ValneVo.NotNullOrEmpty(addWrapList) ||
                (!dataActionType.Equals(NORMETOAdmin.DataActionType.View) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Print) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Copy)))
                return null;

            AuditLog_RecordAction.AddWrapper.deDuplicateList(addWrapList);

            List<AddWrapper> resultList = null;

            foreach (AuditLog_RecordAction.AddWrapper addWrap in addWrapList)
                ValneVo.Add<AddWrapper>(ref resultList, AuditLog_RecordAction.convertAndAdd2(addWrap, dataActionType, preDesc, postDesc));

            return resultList;
        }

        /// <summary>
        /// Builds the recorded entry and the returned wrapper the same way convertAndAdd does, but
        /// takes no sub data types or extra data types.
        /// </summary>
        public static AddWrapper convertAndAdd2(AddWrapper addWrap, NORMETOAdmin.DataActionType dataActionType,
            string preDesc, string postDesc = null)
        {
            if (!AuditLog_Status.auditLogIsEnabled() || addWrap == null || addWrap.auditLog == null ||
                (!dataActionType.Equals(NORMETOAdmin.DataActionType.View) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Print) && !dataActionType.Equals(NORMETOAdmin.DataActionType.Copy)))
                return null;

            AuditLog_RecordAction al2 = new AuditLog_RecordAction();
            al2.Copy(addWrap.auditLog, false, true);

            AuditLog_RecordAction al3 = new AuditLog_RecordAction();
            al3.Copy(addWrap.auditLog, false, false);

            al2.clear();
            al2.actionType = dataActionType;

            // When preDesc and postDesc are both empty, the description is left as copied, even if
            // it is empty. Example: preDesc "Printed", description "Visit note" and postDesc null
            // give "Printed Visit note"; with an empty description the result is just "Printed".
            if (!string.IsNullOrEmpty(preDesc) || !string.IsNullOrEmpty(postDesc))
            {
                StringBuilder sb = new StringBuilder();
                // rCont tells whether anything has been appended yet, so a space goes only between
                // parts and never at the start.
                bool rCont = false;

                if (!string.IsNullOrEmpty(preDesc))
                {
                    sb.Append(preDesc);
                    rCont = true;
                }

                // clear does not reset description, so this is still the template's text.
                if (!string.IsNullOrEmpty(al2.description))
                {
                    if (rCont) sb.Append(" "); //adds a space to delineate the description
                    sb.Append(al2.description);
                    rCont = true;
                }

                if (!string.IsNullOrEmpty(postDesc))
                {
                    if (rCont) sb.Append(" "); //adds a space to delineate the description
                    sb.Append(postDesc);
                    rCont = true;
                }

                al2.description = sb.ToString();
            }

            al2.date = NORMETOClock.getNow();

            AuditLog_RecordAction.add(al2);

            AddWrapper addWrap2 = new AuditLog_RecordAction.AddWrapper(al3);

            return addWrap2;
        }

        /// <summary>
        /// Rebuilds acctidList through ValneVo.InsertIntoSortedList, ordered by
        /// NORMETOInt.CompareNormal. A null or empty list leaves acctidList null.
        /// </summary>
        private void clean()
        {
            List<int> tmpIntList = null;

            if (ValneVo.NotNullOrEmpty(this.acctidList))
            {
                foreach (int acctid in this.acctidList)
                    ValneVo.InsertIntoSortedList<int>(ref tmpIntList, acctid, NORMETOInt.CompareNormal(), false);
            }

            this.acctidList = tmpIntList;
        }

        /// <summary>
        /// Resets what ties an entry to a stored row, plus its payloads. Accounts, table name and
        /// number, data id, date, data and action types, description and the user and host fields
        /// are kept, which is what lets a cleared copy act as a template.
        /// </summary>
        public void clear()
        {
            this.id = null;
            this.sourceTableNumber = 0;
            this.hash = null;
            this.sqlInsertGuid = null;
            this.complete = false;
            this.createdDateTime = null;
            this.lastModifiedDateTime = null;
            this.dataZipped = false;
            this.preDataObj = null;
            this.preDataByteArr = null;
            this.preDataStr = null;
            this.preDataDiffItemArr = null;
            this.postDataObj = null;
            this.postDataByteArr = null;
            this.postDataStr = null;
            this.postDataDiffItemArr = null;
            this.incrementCount = null;
            this.prevId = null;
            this.prevTableNumber = null;
            this.xml = null;
        }
    }
}
