/*
 * Maps the shown-notification record to the notification_shown_record table and runs the task that
 * decides which notifications the current employee sees. A column list, built on first use and
 * sorted by name, drives both reading rows back through setMemberFromSqlValue and building insert
 * and update values. getBaseSqlValues2 adds empid, and getDerivedSqlValues adds notification_id
 * and date_shown. The nested ObjSqlHandler reports which of a set of notification ids already have
 * a record for an employee. The nested Task filters all notifications by the employee's flags, the
 * HIE types of active HL7 services and each date window. It then either hands back that list, or
 * drops the ones already shown, shows the rest and inserts one record per notification handled.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class NotificationShownRecord
    {
        #region members

        /// <summary>
        /// Shared by all instances and built once, on the first read of SqlColumnListStatic.
        /// </summary>
        [System.NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// Set only after the list has been filled and sorted; it is checked both before and inside
        /// the lock.
        /// </summary>
        [System.NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;

        /// <summary>
        /// Lock object that guards the one-time build of sqlColumnList.
        /// </summary>
        [System.NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        #endregion members

        #region properties

        /// <summary>
        /// Table name this record type is read from and written to.
        /// </summary>
        public override string TableName 
	    {
		    get { return "notification_shown_record"; }
	    }

        /// <summary>
        /// Builds the list with double-checked initialization. The outer check skips the lock once
        /// the list is built, and the inner check stops a thread that waited on the lock from
        /// building the list a second time.
        /// </summary>
        [XmlIgnore]
        static public List<SqlColumn> SqlColumnListStatic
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

                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("id", SqlColumn.DataType.Int64),
                                new SqlColumn("notification_id", SqlColumn.DataType.Int64),
                                new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("date_shown", SqlColumn.DataType.DateTime)
                            }));

                            // Sorts the columns by name with SqlColumn.CompareName, the same
                            // comparer that every later name lookup in this class passes to
                            // SearchList_GetFirstMatching.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
	    }

        /// <summary>
        /// Gives instances access to the static list, so every record uses the same column list
        /// object.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return NotificationShownRecord.SqlColumnListStatic; }
        }

        #endregion properties

        #region parse from sql

        /// <summary>
        /// Handles the two columns this class owns and passes every other column to
        /// setBaseMemberFromSqlValue. The casts unbox, so the value must already be a boxed long or
        /// DateTime, or an InvalidCastException is thrown.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "notification_id":
                    notificationId = (long)colVal.value;
                    break;
                case "date_shown":
                    date = (System.DateTime)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        #endregion parse from sql

        #region toSql

        /// <summary>
        /// For Insert and Update, adds the empid column with this record's empid. For any other
        /// action type the collection is left unchanged.
        /// </summary>
        public override void getBaseSqlValues2(
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll,
            bool idNotIncluded,
            ref System.DateTime? nowDateTime)
        {

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("empid"),
                    this.SqlColumnList,
                    SqlColumn.CompareName());
                // The column is found by name in the sorted list, so the value carries that
                // column's data type.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
            }
        }

        public override void getDerivedSqlValues(
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll,
            bool idNotIncluded)
       {
			SqlColumn col = null;

			// Creates the collection when it is null. Because it is passed by ref, the caller gets
			// the new collection back.
			if(queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

			// notification_id and date_shown are added only for Insert and Update. date_shown is
			// filled from the inherited date field.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
				|| sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("notification_id"),
                    this.SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, notificationId)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("date_shown"),
                    this.SqlColumnList,
                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date)));
			}
		}
        #endregion toSql

        #region object sql handler

        /// <summary>
        /// Query helper typed to NotificationShownRecord. The select method it calls is inherited
        /// from NORMETOObjectSqlHandler.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<NotificationShownRecord>
        {
            #region constructor

            public ObjSqlHandler()
                : base()
            {
            }

            #endregion constructor

            /// <summary>
            /// Returns which of the given notification ids already have a record for empid, sorted
            /// by NORMETOLong.CompareNormal. Returns null for a null or empty id list, when the
            /// query yields no ready rows, or when no row matches, so callers treat null as none
            /// shown.
            /// </summary>
            public List<long> selectMatchingOnNotificationId(
                int empid,
                List<long> notificationIdList,
                ThreadWrapper bwWrap)
            {
                if (!ValneVo.NotNullOrEmpty<long>(notificationIdList))
                    return null;

                // Only notification_id is selected, which is why each row's value is read from
                // colValueList[0] below.
                SqlColumnCollection colColl = new SqlColumnCollection();

                SqlColumn empidColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("empid"),
                    NotificationShownRecord.SqlColumnListStatic,
                    SqlColumn.CompareName());

                SqlColumn notificationIdColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("notification_id"),
                    NotificationShownRecord.SqlColumnListStatic,
                    SqlColumn.CompareName());
                colColl.setColumn(notificationIdColumn);

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Two conditions limit the rows to the given empid and to ids found in
                // notificationIdList.
                condColl.setColumn(new SqlQueryCondition(
                    new SqlColumnValue(empidColumn, empid),
                    SqlQueryCondition.Operator.EqualTo));

                // The In condition takes a list of objects, so the long ids are converted first.
                List<object> listOfObjects = ListUtil.convertListToListOfObject<object>(notificationIdList);
                condColl.setColumn(new SqlQueryCondition(
                    new SqlColumnValue(notificationIdColumn, listOfObjects),
                    SqlQueryCondition.Operator.In));

                // A missing result or one that is not ready returns null, which is the same answer
                // as no match.
                SqlQueryOutput output = this.select(colColl, condColl, bwWrap);
                if (output == null
                    || output.rowValColl == null
                    || !output.rowValColl.ready())
                    return null;

                List<long> retList = null;
                foreach (RowValue rv in output.rowValColl.rowValueList)
                {
                    // A row that is not ready, or whose first value is null or not a long, is
                    // skipped instead of failing the whole result.
                    if (!rv.ready()
                        || rv.colValueList[0].value == null
                        || !(rv.colValueList[0].value is long))
                        continue;
                    else
                        normeto.opti.utilities.ValneVo.InsertIntoSortedList<long>(
                            ref retList,
                            (long)rv.colValueList[0].value,
                            NORMETOLong.CompareNormal());
                }

                // The list comes back sorted and stays null when no row passes the checks above.
                return retList;
            }
        }

        #endregion object sql handler

        #region task handler

        /// <summary>
        /// Task handler for NotificationShownRecord where its purpose is to identify which
        /// Notifications are supposed to be shown to the current Employee (based on a
        /// whole lot of criteria) and then cross-reference that with which notifications
        /// have actually been shown already to the Employee. Lastly, show the Notifications
        /// to the Employee that haven't actually shown already and record that they have
        /// indeed been shown to the Employee.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// GetQualifiedNotificationsNotShownAndShow filters, shows and records notifications.
            /// GetQualifiedNotifications only filters and hands back the list.
            /// </summary>
            public enum TaskType
            {
                GetQualifiedNotificationsNotShownAndShow = 0,
                GetQualifiedNotifications
            }

            public class TaskData : NORMETOTaskData
            {
                #region members

                /// <summary>
                /// Set only by the constructors and read through TaskProp.
                /// </summary>
                private TaskType task;
                /// <summary>
                /// Filled by getQualifiedNotifications, and null when no notification qualifies.
                /// </summary>
                public List<WelneVex.Notification> notificationList;

                /// <summary>
                /// Callback that taskCompleted invokes with this TaskData after the task action.
                /// </summary>
                public delegate void TaskComplete(TaskData procWrap);
                private TaskComplete taskComplete;

                #endregion

                #region properties

                public TaskType TaskProp
                {
                    get { return task; }
                }

                public TaskComplete TaskCompleteProp
                {
                    get { return taskComplete; }
                    set { taskComplete = value; }
                }

                #endregion

                #region constructors

                /// <summary>
                /// The constructor to use when performing the task
                /// synchronously.
                /// </summary>
                /// <param name="taskAction"></param>
                /// <param name="taskCompleted"></param>
                /// <param name="task"></param>
                public TaskData(
                    TaskAction taskAction,
                    TaskCompleted taskCompleted,
                    TaskType task)
                    : base(
                        taskAction,
                        taskCompleted,
                        null,
                        false,
                        false,
                        false,
                        null,
                        false)
                {
                    // This constructor leaves taskComplete null, so taskCompleted calls nothing
                    // unless TaskCompleteProp is set afterwards.
                    async = false;

                    this.task = task;
                }

                /// <summary>
                /// The constructor to use when performing the task
                /// asynchronously.
                /// </summary>
                /// <param name="taskAction"></param>
                /// <param name="taskCompleted"></param>
                /// <param name="task"></param>
                /// <param name="ctrlList"></param>
                /// <param name="taskComplete">
                /// This will be invoked on the main/UI thread after the task has completed.
                /// Simply sets the passed in list to the UI component.
                /// </param>
                public TaskData(
                    TaskAction taskAction,
                    TaskCompleted taskCompleted,
                    TaskType task,
                    List<object> ctrlList,
                    TaskComplete taskComplete)
                    : base(
                        taskAction,
                        taskCompleted,
                        null,
                        false,
                        true,
                        false,
                        ctrlList,
                        false)
                {
                    // Passes ctrlList to the base constructor and marks the data as async.
                    // taskComplete is the callback that taskCompleted later invokes.
                    async = true;

                    this.task = task;
                    this.taskComplete = taskComplete;
                }
                #endregion
            }
            /// <summary>
            /// Runs the whole flow: qualify notifications, drop the ones already shown, show the
            /// rest, then record them. Data that is not this TaskData throws a plain Exception. The
            /// method returns early, showing and recording nothing, when no notification qualifies
            /// or when every qualified one was already shown.
            /// </summary>
            static public void getQualifiedNotificationsNotShownAndShow(NORMETOTaskData data)
            {
                #region data integrity check

                if (data == null || !(data is NotificationShownRecord.Task.TaskData))
                    throw new System.Exception();

                #endregion

                NotificationShownRecord.Task.TaskData procData = (NotificationShownRecord.Task.TaskData)data;
                // currentEmp may be null; then only RecipientType.Any notifications can qualify.
                Employee currentEmp = NORMETOAdmin.Admin.currentEmp;
                // now is read once, so the date window checks and every record's date_shown use
                // the same instant.
                System.DateTime now = NORMETOClock.getNow();

                //get HieType-s for HL7Service-s, use that to determine
                //if the current Notification qualifies as per contraint #3

                List<int> hieTypeList = null;
                List<HL7Service> serviceList = null;
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Only active HL7 services are selected, from the local database.
                condColl.setColumn(
                    new SqlQueryCondition(
                    new SqlColumnValue(new SqlColumn("active", SqlColumn.DataType.Bool), true),
                    SqlQueryCondition.Operator.EqualTo));

                NORMETOAdmin.Admin.hl7ServiceSelect(
                    RensaFen.DatabaseLocation.Local,
                    true,
                    true,
                    null,
                    null,
                    null,
                    null,
                    condColl,
                    out serviceList);

                if (ValneVo.NotNullOrEmpty<HL7Service>(serviceList))
                {
                    foreach (HL7Service service in serviceList)
                    {
                        HIESystem system = null;
                        HIESystem.getSystemForHL7Service(service, out system);
                        // hieTypeList collects each service's HIE system Hie value as an int, kept
                        // in sorted order. Services with no system or no Hie value add nothing,
                        // and the list stays null if none adds anything.
                        if (system == null
                            || !system.Hie.HasValue)
                            continue;

                        normeto.opti.utilities.ValneVo.InsertIntoSortedList<int>(
                            ref hieTypeList,
                            (int)system.Hie.Value,
                            NORMETOInt.CompareNormal());
                    }
                }

                List<WelneVex.Notification> allNotificationList =
                    WelneVex.Notification.getNotificationList(); //better not fail

                //now ready to evaluate each Notification to see if it qualifies to be shown and pass it
                //into our list of Notifications to be actually recorded and shown. Here are the elements
                //of the criteria again:
                    //1] recipientType == current Employee type
                    //2] readOnly == false
                    //3] if(anyHieIntegrationEnabled) must match with HIESystem-s based on EHR-s users have linked with account 
                        //(there must be at least 1 link with an outside EHR [e.g. no local linking])
                    //4] if(hieTypeEnabledList != null) HIESystem-s based on EHR-s users have linked (match 1 or more)
                    //5] if(effectiveStartDate != null && effectiveEndDate != null) <=> now = [start, end)

                List<WelneVex.Notification> qualifiedNotList = null;
                foreach(WelneVex.Notification notification in allNotificationList)
                {
                    // A notification qualifies only if all of these hold. A recipient type
                    // matches: Any, or MasterAdmin or Doctor together with the matching employee
                    // flag. When anyHieIntegrationEnabled is set, at least one HIE type was found.
                    // When hieTypeEnabledList is not empty, it shares a type with hieTypeList. Now
                    // lies in the half-open window [start, end). For example, with start 09:00 and
                    // end 17:00, now at 17:00 fails the end check while 09:00 passes. A missing
                    // date leaves that side of the window open.
                    if((notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.Any) //recipient type check
                            || (notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.MasterAdmin)
                            && currentEmp != null
                            && currentEmp.master_admin)
                            || (notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.Doctor)
                            && currentEmp != null
                            && currentEmp.doctor)
                        )
                        && (!notification.anyHieIntegrationEnabled || (notification.anyHieIntegrationEnabled && ValneVo.NotNullOrEmpty<int>(hieTypeList))) //1 or more EHR links
                        && (!ValneVo.NotNullOrEmpty<int>(notification.hieTypeEnabledList) || ValneVo.AnyMatch<int>(notification.hieTypeEnabledList, hieTypeList, NORMETOInt.CompareNormal())) //enabled hie types check
                        && (!notification.effectiveStartDate.HasValue || now >= notification.effectiveStartDate.Value) //start check
                        && (!notification.effectiveEndDate.HasValue || now < notification.effectiveEndDate.Value) //end check
                        )
                    {
                        normeto.opti.utilities.ValneVo.Add<WelneVex.Notification>(
                            ref qualifiedNotList, 
                            notification);
                    }
                }

                // Nothing qualified, so nothing is queried, shown or recorded.
                if (!ValneVo.NotNullOrEmpty<WelneVex.Notification>(qualifiedNotList))
                    return;

                //remove the Notifications that have already been shown to the Employee

                List<long> notificationIdList = null;
                foreach (WelneVex.Notification notification in qualifiedNotList)
                {
                    // Ids are kept sorted; this list becomes the values of the In query.
                    normeto.opti.utilities.ValneVo.InsertIntoSortedList<long>(
                        ref notificationIdList,
                        notification.id,
                        NORMETOInt64.CompareNormal());
                }

                if (!ValneVo.NotNullOrEmpty<long>(notificationIdList))
                    return;

                // A missing employee or a non-positive empid is treated as 0, so shown records for
                // such sessions are looked up and stored under empid 0.
                int empid = (currentEmp == null || currentEmp.empid <= 0) ? 0 : currentEmp.empid;

                NotificationShownRecord.ObjSqlHandler sqlHandler = new NotificationShownRecord.ObjSqlHandler();
                // A null result means no notification was shown before, and the check below treats
                // it the same as an empty list.
                List<long> shownIdList = sqlHandler.selectMatchingOnNotificationId(
                    empid,
                    notificationIdList,
                    procData.threadWrap);

                if (ValneVo.NotNullOrEmpty<long>(shownIdList))
                {
                    foreach (long shownId in shownIdList)
                    {
                        // A Notification built from only the id serves as the search key, and
                        // RemoveAllMatching with CompareId removes every qualified entry that
                        // matches it.
                        WelneVex.Notification shownNotification = new WelneVex.Notification(shownId);
                        ValneVo.RemoveAllMatching<WelneVex.Notification>(
                            shownNotification,
                            qualifiedNotList,
                            WelneVex.Notification.CompareId());
                    }
                }

                if (!ValneVo.NotNullOrEmpty<WelneVex.Notification>(qualifiedNotList))
                    return;

                //show the remaining Notifications and record that they have been shown

                List<NotificationShownRecord> shownRecordList = null;
                // The footer is appended to every message shown below.
                StringBuilder footer = new StringBuilder();
                footer.Append(System.Environment.NewLine).Append(System.Environment.NewLine);
                footer.Append("------------------------------------------------");
                footer.Append(System.Environment.NewLine);
                footer.Append("This notification can be viewed again under Support->User Notifications");

                foreach (WelneVex.Notification notification in qualifiedNotList)
                {
                    // A DisableAuditLog notification is skipped while auditLogIsEnabled()
                    // returns false. Because no record is added, it is considered again on the
                    // next run.
                    if (notification.actionType.HasValue
                        && notification.actionType.Value.Equals(WelneVex.Notification.ActionType.DisableAuditLog)
                        && !AuditLog_Status.auditLogIsEnabled())
                        continue;

                    // A notification with no action type is only shown. A DisableAuditLog
                    // notification asks Yes or No. A notification with any other action type is
                    // not shown here but is still recorded below.
                    if (!notification.actionType.HasValue)
                    {
                        CustomMessageBox.ShowBox(
                            notification.title,
                            notification.message + footer.ToString(),
                            true);
                    }
                    else if (notification.actionType.Value.Equals(WelneVex.Notification.ActionType.DisableAuditLog))
                    {
                        // The AuditLog_Status Set task runs only when ShowBox returns 1.
                        if (CustomMessageBox.ShowBox(
                                notification.title,
                                notification.message + footer.ToString(),
                                new string[] { "Yes", "No" },
                                2) == 1)
                        {
                            // The task receives a new AuditLog_Status built with true and is run
                            // through runTask; its outcome is not checked here.
                            AuditLog_Status auditLogStatus = new AuditLog_Status(true);
                            AuditLog_Status.Task auditLogTask = new AuditLog_Status.Task();
                            AuditLog_Status.Task.TaskData auditLogData = new AuditLog_Status.Task.TaskData(
                                new NORMETOTaskData.TaskAction(AuditLog_Status.Task.set),
                                null,
                                true,
                                true,
                                true,
                                AuditLog_Status.Task.TaskType.Set,
                                auditLogStatus,
                                null);
                            auditLogTask.runTask(auditLogData);
                        }
                    }

                    // A record is added whatever button was pressed, so the notification is not
                    // offered again to this empid.
                    NotificationShownRecord shownRecord = new NotificationShownRecord(notification.id, empid, now);
                    normeto.opti.utilities.ValneVo.Add<NotificationShownRecord>(
                        ref shownRecordList,
                        shownRecord);
                }

                // Records are inserted only after every box has been shown, with one sqlInsert per
                // record.
                if (shownRecordList != null)
                {
                    foreach (NotificationShownRecord shownRecord in shownRecordList)
                        shownRecord.sqlInsert<NotificationShownRecord>(true);
                }
            }

            /// <summary>
            /// Uses the same filter as getQualifiedNotificationsNotShownAndShow but skips the
            /// shown-record lookup, the dialogs and the inserts. The two copies of the filter must
            /// be changed together to stay consistent.
            /// </summary>
            static public void getQualifiedNotifications(NORMETOTaskData data)
            {
                #region data integrity check

                if (data == null || !(data is NotificationShownRecord.Task.TaskData))
                    throw new System.Exception();

                #endregion

                NotificationShownRecord.Task.TaskData procData = (NotificationShownRecord.Task.TaskData)data;
                Employee currentEmp = NORMETOAdmin.Admin.currentEmp;
                System.DateTime now = NORMETOClock.getNow();

                //get HieType-s for HL7Service-s, use that to determine
                //if the current Notification qualifies as per contraint #3

                List<int> hieTypeList = null;
                List<HL7Service> serviceList = null;
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                condColl.setColumn(
                    new SqlQueryCondition(
                    new SqlColumnValue(new SqlColumn("active", SqlColumn.DataType.Bool), true),
                    SqlQueryCondition.Operator.EqualTo));

                NORMETOAdmin.Admin.hl7ServiceSelect(
                    RensaFen.DatabaseLocation.Local,
                    true,
                    true,
                    null,
                    null,
                    null,
                    null,
                    condColl,
                    out serviceList);

                if (ValneVo.NotNullOrEmpty<HL7Service>(serviceList))
                {
                    foreach (HL7Service service in serviceList)
                    {
                        HIESystem system = null;
                        HIESystem.getSystemForHL7Service(service, out system);
                        if (system == null
                            || !system.Hie.HasValue)
                            continue;

                        normeto.opti.utilities.ValneVo.InsertIntoSortedList<int>(
                            ref hieTypeList,
                            (int)system.Hie.Value,
                            NORMETOInt.CompareNormal());
                    }
                }

                List<WelneVex.Notification> allNotificationList =
                    WelneVex.Notification.getNotificationList(); //better not fail

                //now ready to evaluate each Notification to see if it qualifies to be shown.
                //Here are the elements of the criteria again:
                    //1] recipientType == current Employee type
                    //2] readOnly == false
                    //3] if(anyHieIntegrationEnabled) must match with HIESystem-s based on EHR-s users have linked with account 
                        //(there must be at least 1 link with an outside EHR [e.g. no local linking])
                    //4] if(hieTypeEnabledList != null) HIESystem-s based on EHR-s users have linked (match 1 or more)
                    //5] if(effectiveStartDate != null && effectiveEndDate != null) <=> now = [start, end)

                List<WelneVex.Notification> qualifiedNotList = null;
                foreach (WelneVex.Notification notification in allNotificationList)
                {
                    if ((notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.Any) //recipient type check
                            || (notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.MasterAdmin)
                            && currentEmp != null
                            && currentEmp.master_admin)
                            || (notification.recipientTypeList.Contains(WelneVex.Notification.RecipientType.Doctor)
                            && currentEmp != null
                            && currentEmp.doctor)
                        )
                        && (!notification.anyHieIntegrationEnabled || (notification.anyHieIntegrationEnabled && ValneVo.NotNullOrEmpty<int>(hieTypeList))) //1 or more EHR links
                        && (!ValneVo.NotNullOrEmpty<int>(notification.hieTypeEnabledList) || ValneVo.AnyMatch<int>(notification.hieTypeEnabledList, hieTypeList, NORMETOInt.CompareNormal())) //enabled hie types check
                        && (!notification.effectiveStartDate.HasValue || now >= notification.effectiveStartDate.Value) //start check
                        && (!notification.effectiveEndDate.HasValue || now < notification.effectiveEndDate.Value) //end check
                        )
                    {
                        normeto.opti.utilities.ValneVo.Add<WelneVex.Notification>(
                            ref qualifiedNotList,
                            notification);
                    }
                }

                // Stores the result, or null when nothing qualified, where the TaskComplete
                // callback can read it from the TaskData it receives.
                procData.notificationList = qualifiedNotList;
            }

            /// <summary>
            /// Completion hook: data that is not this TaskData throws a plain Exception; otherwise
            /// TaskCompleteProp is invoked with the data if one is set.
            /// </summary>
            static public void taskCompleted(normeto.opti.utilities.NORMETOTaskData data)
            {
                #region data integrity check

                if (data == null || !(data is NotificationShownRecord.Task.TaskData)) //if data object is in an of itself invalid
                    throw new System.Exception();

                #endregion

                NotificationShownRecord.Task.TaskData procWrap = (NotificationShownRecord.Task.TaskData)data;

                if (procWrap.TaskCompleteProp != null)
                    procWrap.TaskCompleteProp(procWrap);
            }
        }
        #endregion task handler
    }
}
