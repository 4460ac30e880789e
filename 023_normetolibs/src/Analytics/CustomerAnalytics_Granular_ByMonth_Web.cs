/*
 * Maps one row of customer_analytics_granular_bymonth_web onto a NORMETOObject and passes it to
 * the base class's SQL layer. Each row holds one monthly count for one category and subcategory of
 * one practice id. The field values reach that layer through a shared column list and the value
 * hooks below. SqlColumnListStatic is built lazily once under a lock and sorted by name, and every
 * column lookup here searches it with the same name comparer. getFromSystemAndUpload gathers
 * monthly counts from several handlers, keeps those that differ from the locally stored rows,
 * saves them locally, and sends Web copies in one multi-row insert. ListContainer reads the rows
 * back, for all practices or for one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;



namespace normeto.libs.Analytics
{
    /// <summary>
    /// A row is identified by practice id, category, subcategory, year and month. The
    /// seven-argument constructor also derives date from year and month. getBaseSqlValues_id sends
    /// date as a key column with the other five.
    /// </summary>
    [Serializable]
    public class CustomerAnalytics_Granular_ByMonth_Web : NORMETOObject
    {
        #region Member static variables

        /// <summary>
        /// Set to true once the column list has been built under the lock. The getter's two checks
        /// test the list itself, not this flag.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// One lock object shared by all instances, so only one thread at a time can run the build
        /// of sqlColumnList.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Shared by every instance. It is sorted with SqlColumn.CompareName(), the same comparer
        /// that every SearchList_GetFirstMatching call in this class passes when it looks a column
        /// up by name.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        #endregion



        #region Member variables

        /// <summary>
        /// Stored in gartelix_id. It is the first part of IdListDerived and of the Select/Insert
        /// key conditions, and in getFromSystemAndUpload it is the only field the Web rows have
        /// beyond their local twins.
        /// </summary>
        [XmlIgnore]
        public int gartelixid;
        /// <summary>
        /// Together with subCategory, this picks which statistic the row holds.
        /// getFromSystemAndUpload writes pairs such as 0/0, 0/9 or 4/1, each described at the place
        /// it is counted.
        /// </summary>
        [XmlIgnore]
        public int category;
        [XmlIgnore]
        public int subCategory;
        /// <summary>
        /// Expected to be 1 to 12. The seven-argument constructor passes it to new DateTime, which
        /// throws ArgumentOutOfRangeException for any other value.
        /// </summary>
        [XmlIgnore]
        public int month;
        [XmlIgnore]
        public int year;
        /// <summary>
        /// The month's count, stored in num_value as Int64. On the Web upload, the table keeps the
        /// larger of its stored value and the incoming one.
        /// </summary>
        [XmlIgnore]
        public long numericValue;
        /// <summary>
        /// True when the month had fully ended at the clock reading taken in
        /// getFromSystemAndUpload. A stored row with false is always recounted and requeued on the
        /// next run.
        /// </summary>
        [XmlIgnore]
        public bool complete;

        #endregion



        #region Member properties

        public override String TableName
        {
            get
            {
                return "customer_analytics_granular_bymonth_web";
            }
        }



        /// <summary>
        /// Double-checked initialisation. The first test avoids the lock once the list has entries,
        /// and the second test, inside the lock, stops a waiting thread from building it again. The
        /// list has ten columns. date, created_datetime and last_modified_datetime have no field in
        /// this class, so setMemberFromSqlValue hands them to the base.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // NotNullOrEmpty treats a null list and an empty list alike, so either one leads
                // to a build.
                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(sqlColumnList))
                {
                    lock (sqlColumnList_lockObj)
                    {
                        // Because once lock is released another instance may have initialized the property already
                        if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumn>(sqlColumnList))
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
                                new SqlColumn("category", SqlColumn.DataType.Int32),
                                new SqlColumn("sub_category", SqlColumn.DataType.Int32),
                                new SqlColumn("month", SqlColumn.DataType.Int32),
                                new SqlColumn("year", SqlColumn.DataType.Int32),
                                new SqlColumn("num_value", SqlColumn.DataType.Int64),
                                new SqlColumn("complete", SqlColumn.DataType.Bool),
                                new SqlColumn("date", SqlColumn.DataType.DateTime),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime)
                            }));
                            // Sorting happens before the flag is set and before the lock is
                            // released, so later name searches with CompareName() run against the
                            // sorted order.
                            normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }
        /// <summary>
        /// Each instance returns the shared static list, the same List object for all of them, so a
        /// change made through one instance is seen by every other.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }

        /// <summary>
        /// Builds a new list on each call with five entries, all tagged Type.Id. The order is
        /// practice id, category, subCategory, year, month, so year comes before month, unlike the
        /// constructor's argument order.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixid));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, category));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, subCategory));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, year));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, month));

                return list;
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Binds the object to the Web database location and the HieDB external database, the same
        /// pair ListContainer uses for its reads.
        /// </summary>
        public CustomerAnalytics_Granular_ByMonth_Web() : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.HieDB) { }

        /// <summary>
        /// Takes month before year. Sets date from them because getBaseSqlValues_id reads
        /// date.Value as a key column.
        /// </summary>
        public CustomerAnalytics_Granular_ByMonth_Web(int gartelixid, int category, int subCategory, int month, int year,
                                                      long numericValue, bool complete) : this()
        {
            this.gartelixid = gartelixid;
            this.category = category;
            this.subCategory = subCategory;
            this.month = month;
            this.year = year;
            this.numericValue = numericValue;
            this.complete = complete;
            // Midnight on day 1 of the given month. For example, month 2 and any year give the
            // first of February of that year at 00:00:00.000.
            this.date = new DateTime(year, month, 1, 0, 0, 0, 0);
        }

        #endregion



        #region Copy

        /// <summary>
        /// Copies key fields too (copyId true) and does a full, not partial, clone. A source of
        /// another type is ignored and this object stays unchanged.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source is CustomerAnalytics_Granular_ByMonth_Web)
                Copy((CustomerAnalytics_Granular_ByMonth_Web)source, true, false);
        }

        /// <summary>
        /// Forwards only when the source is this type, or a subclass of it. Any other NORMETOObject
        /// leaves this object as it was.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source is CustomerAnalytics_Granular_ByMonth_Web)
                Copy((CustomerAnalytics_Granular_ByMonth_Web)source, copyId, partialClone);
        }

        /// <summary>
        /// A null source returns at once. Only the seven fields below are set here, and date is not
        /// among them. Anything else, including whether key state is affected by copyId, is left to
        /// BaseCopy.
        /// </summary>
        public virtual void Copy(CustomerAnalytics_Granular_ByMonth_Web source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            gartelixid = source.gartelixid;
            category = source.category;
            subCategory = source.subCategory;
            year = source.year;
            month = source.month;
            numericValue = source.numericValue;
            complete = source.complete;

            // Runs after the typed fields and receives copyId and partialClone as they were passed
            // in.
            BaseCopy(source, copyId, partialClone);
        }

        #endregion



        #region Utility functions

        /// <summary>
        /// Delegates entirely to the base. None of the seven fields compared in Equals go into the
        /// hash here.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        /// <summary>
        /// The is test rejects null and other types, and lets through subclasses of this type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is CustomerAnalytics_Granular_ByMonth_Web))
                return false;

            return Equals((CustomerAnalytics_Granular_ByMonth_Web)obj);
        }

        public bool Equals(CustomerAnalytics_Granular_ByMonth_Web other)
        {
            if (other == null)
                return false;

            // Overload resolution picks this class's static Equals(a, b), whose parameter types
            // fit better than object.Equals(object, object).
            return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. The seven fields are then compared
        /// in order, with boxed values through Object.Equals, and the first difference returns
        /// false. Only when all seven match does NORMETOObject.Equals(a, b) decide on base-level
        /// state, so equal fields alone do not guarantee true.
        /// </summary>
        public static bool Equals(CustomerAnalytics_Granular_ByMonth_Web a, CustomerAnalytics_Granular_ByMonth_Web b)
        {
            if (a == null && b == null)
                return true;
            else if ((a != null && b == null) || (a == null && b != null))
                return false;
            else if (!Object.Equals(a.gartelixid, b.gartelixid))
                return false;
            else if (!Object.Equals(a.category, b.category))
                return false;
            else if (!Object.Equals(a.subCategory, b.subCategory))
                return false;
            else if (!Object.Equals(a.year, b.year))
                return false;
            else if (!Object.Equals(a.month, b.month))
                return false;
            else if (!Object.Equals(a.numericValue, b.numericValue))
                return false;
            else if (!Object.Equals(a.complete, b.complete))
                return false;

            return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Dispatches on the exact column names used in SqlColumnListStatic. Each cast expects
        /// colVal.value to already hold the column's declared type: int for the four Int32 key
        /// columns, long for num_value, bool for complete. Any other name, such as date and the two
        /// timestamps, goes to setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case ("gartelix_id"):
                    gartelixid = (int)colVal.value;
                    break;
                case ("category"):
                    category = (int)colVal.value;
                    break;
                case ("sub_category"):
                    subCategory = (int)colVal.value;
                    break;
                case ("month"):
                    month = (int)colVal.value;
                    break;
                case ("year"):
                    year = (int)colVal.value;
                    break;
                case ("num_value"):
                    numericValue = (long)colVal.value;
                    break;
                case ("complete"):
                    complete = (bool)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Only Select and Insert get key conditions: the five key fields plus date, each found by
        /// name in SqlColumnList. queryCondColl is passed by ref, so when it arrives as null the
        /// caller receives the new collection created here.
        /// </summary>
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
                                                 out Boolean idNotIncluded)
        {
            SqlColumn nextCol = null;
            // Starts as true so that every action other than Select and Insert, Update included,
            // reports that no key columns were added.
            idNotIncluded = true;
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, gartelixid)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("category"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, category)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sub_category"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, subCategory)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("month"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, month)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("year"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, year)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                // date.Value is read here, so date has to be set before a Select or Insert. The
                // seven-argument constructor sets it, and the parameterless one does not.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, date.Value)));

                idNotIncluded = false;
            }
        }

        /// <summary>
        /// Adds num_value and complete for Insert and Update only. A Select gets nothing from here.
        /// For an Insert, the two hooks together supply eight of the ten listed columns: five key
        /// fields, date, num_value and complete.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl,
                                                 bool forceAll, Boolean idNotIncluded)
        {
            SqlColumn nextCol = null;

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("num_value"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, numericValue)));
                nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, complete)));
            }
        }

        /// <summary>
        /// Returns true whatever the key fields hold, so even all-zero keys are reported as set.
        /// </summary>
        protected override Boolean primaryKeyIsSet()
        {
            return true;
        }

        #endregion



        #region System specific

        /// <summary>
        /// Widens the range to whole months and loads the stored local rows for that span. It then
        /// runs the attachment statistics scan synchronously and loops month by month over ten
        /// statistics. Each statistic that changed is queued twice: as a local row, and as a Web
        /// row carrying the practice id. Local rows are then saved one by one, and all Web rows go
        /// in one multi-row insert.
        /// </summary>
        public static void getFromSystemAndUpload(DateTime startDate, DateTime endDate)
        {
            // Snaps start to day 1 at midnight and end to the last millisecond of its month's last
            // day. For example, a start on the 17th becomes the 1st, and an end in a 30-day month
            // becomes the 30th at 23:59:59.999.
            startDate = new DateTime(startDate.Year, startDate.Month, 1, 0, 0, 0, 0);
            endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month), 23, 59, 59, 999);
            var listContainer_All = new CustomerAnalytics_Granular_ByMonth_Local.ListContainer();
            listContainer_All.select(startDate, endDate);
            var list_Local = listContainer_All.getNewList();
            // Sorted with the same comparer later passed to each lookup by category, subcategory,
            // year and month.
            normeto.opti.utilities.ValneVo.Sort<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local, CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());

            // One clock reading serves the whole run, so every month's completeMonth is judged
            // against the same instant.
            DateTime nowDt = NORMETOClock.getNow();
            // Read once, not per month, and stamped on every Web row built below.
            int gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
            // Both lists stay null until a first statistic is queued. The local save loop guards
            // on NotNullOrEmpty for that case.
            List<CustomerAnalytics_Granular_ByMonth_Local> list_Local_ToUpdate = null;
            List<CustomerAnalytics_Granular_ByMonth_Web> list_Web = null;
            CustomerAnalytics_Granular_ByMonth_Local customerAnalytics_Local;
            CustomerAnalytics_Granular_ByMonth_Web customerAnalytics_Web;
            CustomerAnalytics_Granular_ByMonth_Local cACompareInput_Local;
            CustomerAnalytics_Granular_ByMonth_Local customerAnalytics_Local_Compare;

            Int64 val = 0;
            normeto.libs.DirectMail.DirectMail_Message.ObjSqlHandler directMailObjSqlHandler = new normeto.libs.DirectMail.DirectMail_Message.ObjSqlHandler();
            normeto.libs.DirectMail.DirectMail_Message_ToAddress.ObjSqlHandler directMailToSqlHandler = new normeto.libs.DirectMail.DirectMail_Message_ToAddress.ObjSqlHandler();
            var patientPortal_CredentialHistoryLog_SqlHandler = new PatientPortal_CredentialHistory_Log.ObjSqlHandler();
            var meaningfulUse_Record_SqlHandler = new normeto.libs.MU.MeaningfulUse_Record.ObjectSqlHandler<normeto.libs.MU.MeaningfulUse_Record>();
            var meaningfulUse_Record_SecureEmail_SqlHandler = new normeto.libs.MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();

            // Need to run attachment stat scan
            normeto.libs.DirectMail_Base.DirectMail_Base_Task dmbTask = new normeto.libs.DirectMail_Base.DirectMail_Base_Task(false);
            // The task data is built with async set to false before runTask, and the monthly
            // counts below are only read after runTask returns.
            normeto.libs.DirectMail_Base.DirectMail_Base_TaskData taskData =
                    new normeto.libs.DirectMail_Base.DirectMail_Base_TaskData(new normeto.opti.utilities.NORMETOTaskData.TaskAction(normeto.libs.DirectMail_Base.DirectMail_Base_Task.attachmentStatiticsScan), null,
                            normeto.libs.DirectMail_Base.DirectMail_Base_TaskData.Task.AttachmentStatiticsScan, true, null, null,
                            normeto.libs.DirectMail_Base.DirectMail_Base_Message.Mode.DirectMail);
            taskData.async = false;
            dmbTask.runTask(taskData);

            // loopDt always starts on day 1, so AddMonths(1) lands on day 1 of the next month and
            // no month is skipped. For example, a March start and a May end give three passes:
            // March, April and May.
            for (DateTime loopDt = startDate; loopDt.Date <= endDate; loopDt = loopDt.AddMonths(1))
            {
                DateTime loop_startDate = new DateTime(loopDt.Year, loopDt.Month, 1, 0, 0, 0, 0);
                DateTime loop_endDate = new DateTime(loopDt.Year, loopDt.Month, DateTime.DaysInMonth(loopDt.Year, loopDt.Month), 23, 59, 59, 999);
                // False for the current month and any later one. Their rows are stored as
                // incomplete, which makes the check below requeue them on every run.
                Boolean completeMonth = (nowDt > loop_endDate);

                /*********************/
                /*---- Messages  ----*/
                // 0 -> 0 : Attachment statistics: Messages sent
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 0, loop_startDate.Month, loop_startDate.Year);
                // The compare input carries only category, subcategory, month and year. A null
                // result means no local row exists yet for that statistic and month.
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                val = directMailObjSqlHandler.getCount_totalReceivedOrSent(normeto.libs.DirectMail_Base.DirectMail_Base_Message.MessageSearchMode.Sent, loop_startDate, loop_endDate, null);
                // Queued when there is no stored row, when the stored row is incomplete, or when
                // the new count is larger. For example, a complete stored row of 40 with a new
                // count of 40 or 35 is skipped, while 41 is queued. A finished month therefore
                // never moves down.
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    // The local row has no practice id. Its Web twin built next carries gartelixid
                    // along with the same count and completeness.
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 0, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 0, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 2 : Attachment statistics: Messages with Summary of Care Transmitted attachments (const obj type 1)
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 2, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // All five leading filters are null, so the count covers every record of this data
                // type whose time falls in the month.
                val = meaningfulUse_Record_SecureEmail_SqlHandler.getCount(null, null, null, null, null, normeto.libs.MU.MeaningfulUse_Record.DataType.SummaryOfCareTransmitted, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 2, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 2, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 3 : Attachment statistics: Messages received (inbox)
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 3, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // Same handler and method as 0/0, with Inbox instead of Sent as the search mode.
                val = directMailObjSqlHandler.getCount_totalReceivedOrSent(normeto.libs.DirectMail_Base.DirectMail_Base_Message.MessageSearchMode.Inbox, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 3, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 3, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 7 : Attachment statistics: Summary of Care Clicked (const obj type 1)
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 7, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                val = meaningfulUse_Record_SecureEmail_SqlHandler.getCount(null, null, null, null, null, normeto.libs.MU.MeaningfulUse_Record.DataType.SummaryOfCareReceived, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 7, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 7, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 8 : Attachment statistics: Summary of Care incorporations completed (const obj type 1)
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 8, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // Counted through the MeaningfulUse_Record handler, not the SecureEmail handler
                // used for 0/2, 0/7 and 0/9.
                val = meaningfulUse_Record_SqlHandler.getCount(null, null, null, null, null, normeto.libs.MU.MeaningfulUse_Record.DataType.SummaryOfCareIncorporated, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 8, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 8, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 9 : Attachment statistics: Summary of Care transmitted, counted once per distinct account
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 9, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // Where the other calls pass null, this one passes an SQL count expression as the
                // first argument, so distinct acctid values are counted rather than records. For
                // example, five records from two accounts give 2.
                val = meaningfulUse_Record_SecureEmail_SqlHandler.getCount("count(distinct(acctid))", null, null, null, null, normeto.libs.MU.MeaningfulUse_Record.DataType.SummaryOfCareTransmitted, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 9, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 9, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 0 -> 10 : Attachment statistics: Messages sent via PM via Outgoing Transition of Care Page
                // 0 -> 11 : Attachment statistics: Messages sent via PM via Outgoing CCDA Email
                Int32 sent_dmPages = 0, sent_dmDirect = 0;
                // One call fills both out counts, which start at 0. 0/10 takes the first and 0/11
                // the second, so both come from the same query.
                directMailObjSqlHandler.getStatCounts(normeto.libs.DirectMail_Base.DirectMail_Base_Message.OriginatingApplication.DirectMail,
                      1, loop_startDate, loop_endDate, null, out sent_dmPages, out sent_dmDirect);
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 10, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // The Int32 out value widens implicitly to the Int64 used for num_value.
                val = sent_dmPages;
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 10, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 10, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 11, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                val = sent_dmDirect;
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(0, 11, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 0, 11, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }

                /***********************/
                /*---- Patients   -----*/
                // 4 -> 0 : Patients added with accounts (from my account)
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(4, 0, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                // The second argument is true for both patient counts. Only UserType differs
                // between 4/0 and 4/1.
                val = patientPortal_CredentialHistoryLog_SqlHandler.getCount(PatientPortal_CredentialHistory_Log.UserType.Patient, true, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(4, 0, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 4, 0, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
                // 4 -> 1 : Patients added from secure address accounts
                cACompareInput_Local = new CustomerAnalytics_Granular_ByMonth_Local(4, 1, loop_startDate.Month, loop_startDate.Year);
                customerAnalytics_Local_Compare = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<CustomerAnalytics_Granular_ByMonth_Local>(cACompareInput_Local, list_Local,
                        CustomerAnalytics_Granular_ByMonth_Local.CompareCategoryAndSubCategoryAndYearAndMonth());
                val = patientPortal_CredentialHistoryLog_SqlHandler.getCount(PatientPortal_CredentialHistory_Log.UserType.AuthUser, true, loop_startDate, loop_endDate, null);
                if (customerAnalytics_Local_Compare == null || !customerAnalytics_Local_Compare.complete || val > customerAnalytics_Local_Compare.numericValue)
                {
                    customerAnalytics_Local = new CustomerAnalytics_Granular_ByMonth_Local(4, 1, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Local>(ref list_Local_ToUpdate, customerAnalytics_Local);
                    customerAnalytics_Web = new CustomerAnalytics_Granular_ByMonth_Web(gartelixid, 4, 1, loop_startDate.Month, loop_startDate.Year, val, completeMonth);
                    normeto.opti.utilities.ValneVo.Add<CustomerAnalytics_Granular_ByMonth_Web>(ref list_Web, customerAnalytics_Web);
                }
            }

            // Local rows are written before the Web insert. The next run compares against these
            // stored local rows, not against the Web table.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<CustomerAnalytics_Granular_ByMonth_Local>(list_Local_ToUpdate))
            {
                foreach (var nextCA in list_Local_ToUpdate)
                {
                    nextCA.sqlUpdateInsert<CustomerAnalytics_Granular_ByMonth_Local>(null, null, false);
                }
            }

            // Since the list should be accurate and only updated/inserted if counts change,
            // then only update the entire list to Web
            var sqlCondColl = new SqlQueryConditionCollection();
            // The value is SQL text, not a number. values(num_value) is MySQL's reference to the
            // incoming row in an ON DUPLICATE KEY UPDATE clause, so for a row that already exists
            // the larger of the incoming and the stored num_value is kept.
            sqlCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("num_value", SqlColumn.DataType.Int64), "if (values(num_value) > num_value, "
                                                                                                                                  + "values(num_value), num_value)")));
            // now() is sent as SQL text, so the database server's clock stamps the change, not
            // NORMETOClock.
            sqlCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime), "now()")));

            // Every queued Web row goes in one multi-row insert through the inherited
            // sqlInsertMultiple. ToArray turns the list into the array it takes, and sqlCondColl
            // supplies the two expressions above.
            sqlInsertMultiple<CustomerAnalytics_Granular_ByMonth_Web>(normeto.opti.utilities.ValneVo.ToArray<CustomerAnalytics_Granular_ByMonth_Web>(list_Web),
                                                                      NORMETOAdmin.DataViewType.None, false, sqlCondColl);
        }

        #endregion



        #region List container

        /// <summary>
        /// Reads rows of this type from the same Web location and HieDB database that the objects
        /// themselves are bound to.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<CustomerAnalytics_Granular_ByMonth_Web>
        {
            public ListContainer() : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.HieDB, null) { }

            /// <summary>
            /// A null gartelixid adds no condition, so every practice's rows are selected. A value
            /// limits the result to that practice.
            /// </summary>
            public bool select(int? gartelixid)
            {
                // The column set is built from SqlColumnListStatic through getNewList, so the
                // select asks for the same named columns that setMemberFromSqlValue and the base
                // map back.
                SqlColumnCollection colColl = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList<SqlColumn>(CustomerAnalytics_Granular_ByMonth_Web.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn nextCol = null;

                if (gartelixid.HasValue)
                {
                    // Takes the column from the static list with the name comparer, so the
                    // condition carries gartelix_id's Int32 data type.
                    nextCol = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), CustomerAnalytics_Granular_ByMonth_Web.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(nextCol, gartelixid.Value)));
                }

                // Returns sqlSelect's result. When gartelixid is null, the condition collection
                // passed here is empty.
                return sqlSelect(null, colColl, queryCondColl, false);
            }
        }

        #endregion
    }
}
