/*
 * Keeps one employee's clock-in and clock-out pairs for one location and one day, stored as a
 * single database row keyed by empid, locid and day. The pairs live as a serialized TimeClock list
 * inside the dayxml text under the TimeClockPattern tag: they are parsed when an instance is built
 * or deserialized, and written back into dayxml in sqlPreInsertUpdate. Before that write,
 * refreshStatus recomputes the Complete and Approved flags, which are saved as comma-separated
 * integers in status_xml. clockInOutToday loads the employee's rows for yesterday and today, picks
 * or creates the right day and pair, stamps the time, saves and logs. ListContainer queries rows
 * by filters, verify reports open clock-ins, the static UI helpers fill a ListView and Labels, and
 * AuditWrapper pairs old and new rows for review screens.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;
using normeto.opti.uts;
using VelteRix;

namespace normeto.libs
{
    /////////////////////////////////////////////////////////////////////////////////////
    // EmpTimeClock - Combined TimeClock & Employee Time Clock
    //
    // a class that holds the employee and all clock in and out information
    // for a single employee, on one date.  This will work for a single day.  
    // The TimeClock list will be parsed from the XML for that day.
    //
    [Serializable]
    public class EmpTimeClock : NORMETOObject
    {
        // Backend/Layout
            public static string TimeClockPattern = "tcp";

        #region Variables
            //////////////////
            // Personal variables
            public enum Status { Complete=1, Approved=2};
            /// <summary>
            /// Raw XML for the whole day. serialize returns it unchanged, and the TimeClock list is
            /// read from and written to its TimeClockPattern section, so it only matches
            /// timeClockList after a load or after sqlPreInsertUpdate.
            /// </summary>
            public string dayxml;
            /// <summary>
            /// Null when no status applies; otherwise holds Complete and/or Approved, filled from
            /// the status_xml column or rebuilt by refreshStatus.
            /// </summary>
            public List<Status> statusList;

            /// <summary>
            /// Backing field that may be null. Several methods below read it directly and do their
            /// own null checks instead of going through the lazy property.
            /// </summary>
            private List<TimeClock> timeClockList;
            /// <summary>
            /// Serialized as a "tcl" element with one "tc" child per TimeClock.
            /// </summary>
            [XmlArray("tcl")]
            [XmlArrayItem("tc")]
            public List<TimeClock> TimeClockList
            {
                // Lazily creates an empty list, so reading the property never yields null, even
                // right after it was set to null.
                get{if(timeClockList == null) timeClockList = new List<TimeClock>(); return timeClockList;}
                set{timeClockList = value;}
            }
            /// <summary>
            /// Grid cell position of this entry, null until setDataGridIndex is called.
            /// </summary>
            public int? rowIndex, columnIndex;
        #endregion Variables

        #region OOo Declarations - public, constant, private
            public enum EditMode { Edit, Add};
            public enum ControlMode { Admin, User, None};
            #endregion OOo Declarations - public, constant, private

        #region Constructors
                /// <summary>
                /// constructor  
                /// </summary>
                public EmpTimeClock()
                    : base()
                {
                }

                /// <summary>
                /// constructor  
                /// </summary>
                public EmpTimeClock(int empid, DateTime? day, String dayxml, int locid, bool addEmptyTimeClock)
                    : this()
                {
                    // These identity fields must be set before parsing, because nothing here
                    // depends on them but callers save the entry right after construction.
                    this.empid = empid;
                    this.date = day;
                    this.dayxml = dayxml;
                    this.locid = locid;
                    // Replaces the list only when dayxml has a non-empty TimeClockPattern section;
                    // otherwise the field stays null and the block below runs.
                    getTimeClockListFromXml(this.dayxml);
                    // When the XML held no list, start an empty one and, if asked, add one blank
                    // TimeClock. For example, the four-argument constructor called with an empty
                    // dayxml yields a list with exactly one blank pair. A parsed list, even an
                    // empty one, gets no placeholder.
                    if(timeClockList == null){
                        timeClockList = new List<TimeClock>();
                        if(addEmptyTimeClock) timeClockList.Add(new TimeClock());
                    }
                }

                /// <summary>
                /// constructor  
                /// </summary>
                public EmpTimeClock(int empid, DateTime? day, String dayxml, int locid)
                    :this(empid, day, dayxml, locid, true){}
                
        #endregion Constructors

        #region Properties
            /// <summary>
            /// Database table that rows of this type are read from and written to.
            /// </summary>
            public override String TableName { get { return "emptimeclock"; } }

            /// <summary>
            /// this is the static version of the sqlcolumn list.  The static version is needed for querying the database
            /// i.e. NORMETO_File does not have an instance of this sqltype, and can only access its columns statically.
            /// </summary>
            [NonSerialized, XmlIgnore]
            private static List<SqlColumn> sqlColumnList;
            /// <summary>
            /// Column list shared by all instances and by code that has no instance. It is built
            /// once: base columns, plus empid, locid, day and status_xml, sorted by name, then with
            /// the "id" and "insert_guid" entries looked up and removed. IdListDerived identifies a
            /// row by empid, locid and day.
            /// </summary>
            [XmlIgnore]
            public static List<SqlColumn> SqlColumnListStatic
            {
                get
                {
                    // First check without the lock, so callers after initialization do not pay for
                    // locking.
                    if (!sqlColumnList_isInit)
                    {
                        // Serializes the build so concurrent first callers cannot build or change
                        // the list at the same time.
                        lock (sqlColumnList_lockObj)
                        {
                            // Second check inside the lock: a thread that waited on the lock finds
                            // the flag already set and skips rebuilding.
                            if (!sqlColumnList_isInit)
                            {
                                // The flag is only set after the list is fully built, so callers
                                // outside the lock never rely on a half-built list through the
                                // flag.
                                sqlColumnList = new List<SqlColumn>();
                                // add the base columns
                                sqlColumnList.AddRange(SqlColumnBaseListStatic);
                                // add the declared columns
                                List<SqlColumn> declaredColumns = new List<SqlColumn>(new SqlColumn[] {
										new SqlColumn("empid", SqlColumn.DataType.Int32), 
										new SqlColumn("locid", SqlColumn.DataType.Int32),
										new SqlColumn("day", SqlColumn.DataType.Date),
                                        new SqlColumn("status_xml", SqlColumn.DataType.String)
                                });
                                // Declared columns are appended after the base ones; the sort
                                // below puts the combined list in name order before the removals
                                // search it.
                                sqlColumnList.AddRange(declaredColumns);
                                // sort
                                sqlColumnList.Sort(SqlColumn.CompareName());
                                // remove unused columns
                                int? index = null;
                                // Searches the sorted list by name with CompareName and passes
                                // back the position of "id" through index.
                                ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), sqlColumnList, SqlColumn.CompareName(), false, out index);
                                ValneVo.RemoveAt(sqlColumnList, index);
                                // The same lookup and removal for "insert_guid", reusing index.
                                ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), sqlColumnList, SqlColumn.CompareName(), false, out index);
                                ValneVo.RemoveAt(sqlColumnList, index);
                                //
                                sqlColumnList_isInit = true;
                            }
                        }
                    }
                    // Every caller gets the same shared list instance.
                    return sqlColumnList;
                }
            }
            /// <summary>
            /// Set to true only at the end of the locked build above.
            /// </summary>
            [NonSerialized, XmlIgnore]
            private static bool sqlColumnList_isInit = false;
            /// <summary>
            /// Lock object used only by the build in SqlColumnListStatic.
            /// </summary>
            [NonSerialized, XmlIgnore]
            private static readonly object sqlColumnList_lockObj = new object();  // this is used for double safety checking for sqlColumnList

            /// <summary>
            /// Instances expose the shared static column list rather than a list of their own.
            /// </summary>
            [XmlIgnore]
            public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

            /// <summary>
            /// Identity of a row: employee, location and day. A new list is built on each read.
            /// </summary>
            public override List<NORMETOObjectIdentifier> IdListDerived
            {
                get
                {
                    // internal unique information
                    List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();

                    // Values are added even when unset, so a default instance still yields three
                    // identifiers.
                    list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, empid));
                    list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, locid));
                    list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, date));

                    return list;
                }
            }

            /// <summary>
            /// Maps one fetched column value onto this object by column name; any column not named
            /// here goes to the base class.
            /// </summary>
            public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
            {
                switch (col.name)
                {
                    // Unboxes the fetched value directly, so the column value must be a boxed int.
                    case "empid": empid = (int)colVal.value; break;
                    case "locid": locid = (int)colVal.value; break;
                    case "day": date = (DateTime)colVal.value; break;
                    case "status_xml":
                        // status_xml holds the integer values of Status joined by commas, the
                        // format written by getDerivedSqlValues.
                        string statusXmlBuffer = (string)colVal.value;
                        // For example, "1,2" splits into "1" and "2", which become Complete and
                        // Approved in that order.
                        List<string> statusXmlStrList = NORMETOString.Split(statusXmlBuffer, new string[]{","}, StringSplitOptions.None);
                        if(ValneVo.NotNullOrEmpty(statusXmlStrList)){
                            foreach(string statusStr in statusXmlStrList){
                                int statusInt = 0;
                                // Parts that are not integers, such as an empty string, are
                                // skipped. Any integer is cast to Status, whether or not it has a
                                // named member.
                                if(int.TryParse(statusStr, out statusInt)){
                                    Status statusEnum = (Status)statusInt;
                                    // Appends to the existing statusList and creates it if it is
                                    // null.
                                    ValneVo.AddValue(ref statusList, statusEnum);
                                }
                            }
                        }
                        break;
                    // Columns from the base list, whatever they are, are handled by the base
                    // class.
                    default: setBaseMemberFromSqlValue(col, colVal); break;
                }
            }
            /// <summary>
            /// Builds the column conditions the base SQL code uses. For Insert, or for a Select
            /// that has no row id, it adds the identity columns. For Insert or Update, it also
            /// writes status_xml from statusList.
            /// </summary>
            public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
            {
                // queryCondColl is a ref parameter, so a missing collection is created here and
                // returned to the caller.
                if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                    sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                {
                    // do not allow the user to pull up a whole table.  They must at least enter one identifying field.
                    bool canContinue = true;
                    // canContinue is false unless empid and locid are at least 1 and a date is
                    // present. Only Insert enforces this; a Select goes on with whichever of the
                    // three fields are set.
                    if (empid < 1 || locid < 1 || !date.HasValue) canContinue = false;
                    // An Insert without all three key fields throws a plain Exception before any
                    // condition is added.
                    if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) && !canContinue))
                        throw new Exception();

                    // Each key column is looked up by name in SqlColumnList and added only when
                    // its value is set.
                    SqlColumn col = null;
                    if (empid > 0)
                    {
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
                    }
                    if (locid > 0)
                    {
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
                        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, locid)));
                    }
                    // The full DateTime value of date is passed to the "day" column.
                    if (date != null)
                    {
                        col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"), SqlColumnList, SqlColumn.CompareName());
                        queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date.Value)));
                    }
                }
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || 
                    sqlActionType.Equals(SqlHandler.SqlActionType.Update))
                {
                    // Stays null when statusList is null or empty, which leads to an empty string
                    // being stored below.
                    List<int> statusIntList = null;
                    if(ValneVo.NotNullOrEmpty(statusList)){
                        // Converts each enum to its integer value, e.g. Complete becomes 1 and
                        // Approved becomes 2.
                        foreach(Status pStatusEnum in statusList)
                            ValneVo.AddValue(ref statusIntList, (int)pStatusEnum);
                    }
                    SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("status_xml"), SqlColumnList, SqlColumn.CompareName());
                    // For example, [Complete, Approved] is stored as "1,2", and no status is
                    // stored as an empty string; setMemberFromSqlValue reads back this same comma
                    // format.
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ValneVo.NotNullOrEmpty(statusIntList) ? NORMETOString.getStrFromList(statusIntList, ",") : String.Empty)));
                }
            }
            /// <summary>
            /// Returns dayxml as it stands; list changes made since loading only reach it through
            /// sqlPreInsertUpdate.
            /// </summary>
            public override String serialize() { return dayxml; }
            /// <summary>
            /// The type argument is not used; deserializing only reloads the TimeClock list from
            /// the given XML.
            /// </summary>
            protected override void deserialize<T>(string xml) { getTimeClockListFromXml(xml); }
            /// <summary>
            /// Treats 0 as a set id, while Insert in getDerivedSqlValues requires empid and locid
            /// of at least 1.
            /// </summary>
            protected override bool primaryKeyIsSet() { return empid >= 0 && locid >= 0 && date != null; }

            /// <summary>
            /// Both out collections are set to null so the base class gets no id columns or
            /// conditions for a select.
            /// </summary>
            public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
            {
                // do not allow full table select
                colColl = null;
                condColl = null;
            }
            /// <summary>
            /// Runs before a row is written. Status comes first so status_xml reflects the current
            /// time clocks, and then the list is serialized and merged into dayxml under
            /// TimeClockPattern.
            /// </summary>
            public override void sqlPreInsertUpdate()
            {
                // fill status
                refreshStatus();
                // Uses the field rather than the lazy property.
                string timeClockListXml = NORMETOAdmin.XmlSerializeToString(timeClockList);
                // Only the TimeClockPattern section of dayxml is updated with the serialized list.
                dayxml = CNIcomponent.updateXML(dayxml, TimeClockPattern, timeClockListXml); // update the XML
            }
        #endregion Properties
        
        #region Methods

            #region Override methods

                #region Equals
                    /// <summary>
                    /// Any non-EmpTimeClock object, including null, compares unequal.
                    /// </summary>
                    public override bool Equals(object obj)
                    {
                        if (obj == null || !(obj is EmpTimeClock)) return false;
                        else return Equals((EmpTimeClock)obj);
                    }
                    /// <summary>
                    /// Delegates to the static comparison, which also checks both lists.
                    /// </summary>
                    public bool Equals(EmpTimeClock other)
                    {
                        if (other == null) return false;
                        else return Equals(this, other);
                    }
                    /// <summary>
                    /// Two nulls are equal and one null is unequal; otherwise the TimeClock lists,
                    /// then the status lists, then the base members must all match.
                    /// </summary>
                    public static bool Equals(EmpTimeClock a, EmpTimeClock b)
                    {
                        // check both null
                        if (a == null && b == null) return true;
                        else if (a == null && b != null || (a != null && b == null)) return false;
                        //
                        if (!ValneVo.ListEquals(a.timeClockList, b.timeClockList)) return false;
                        // Status lists are compared in order, so a different order of the same
                        // flags can make two objects unequal, depending on ListEquals.
                        if (!ValneVo.ListEquals(a.statusList, b.statusList)) return false;
                        // Base members, whatever they are, are compared last.
                        return NORMETOObject.Equals(a, b);
                    }
                #endregion Equals

                #region Copy
                    /// <summary>
                    /// A source that is null or of another type is ignored. The default copies the
                    /// id and makes a full clone.
                    /// </summary>
                    public override void Copy(NORMETOObject source) { if (source == null || !(source is EmpTimeClock)) return; Copy((EmpTimeClock)source, true, false); }
                    /// <summary>
                    /// The same type guard as above, with the caller choosing copyId and
                    /// partialClone.
                    /// </summary>
                    public override void Copy(NORMETOObject source, bool copyId, bool partialClone) { if (source == null || !(source is EmpTimeClock)) return; Copy((EmpTimeClock)source, copyId, partialClone); }
                    /// <summary>
                    /// Replaces both lists with clones of the source's lists, then copies the base
                    /// members.
                    /// </summary>
                    public void Copy(EmpTimeClock source, bool copyId, bool partialClone)
                    {
                        // A null source leaves this object unchanged.
                        if (source == null) return;
                        // The cloneList flags are driven only by partialClone; the statusList copy
                        // below uses the same flags.
                        this.timeClockList = VelteRix.BasicUtilities.cloneList(source.timeClockList, partialClone, !partialClone, partialClone);
                        this.statusList = VelteRix.BasicUtilities.cloneList(source.statusList, partialClone, !partialClone, partialClone);
                        // copyId and partialClone are passed on to the base copy.
                        this.BaseCopy(source, copyId, partialClone);
                    }

                    // copy methods should have this in all derived classes
                    protected override void CopyXmlSerializedMembers(NORMETOObject source)
                    {
                        // A source of another type is ignored.
                        if (source == null || !(source is EmpTimeClock)) return;
                        EmpTimeClock eSource = (EmpTimeClock)source;
                        // Assigns the source's list reference, so both objects share one List
                        // instance afterwards.
                        this.timeClockList = eSource.timeClockList;
                        BaseCopyXmlSerializedMembers(eSource);
                    }
                #endregion Copy
                
                #region GetHashCode
                    /// <summary>
                    /// Uses only the base hash; timeClockList and statusList do not affect it.
                    /// </summary>
                    public override int GetHashCode()
                    {
                        return BaseGetHashCode();
                    }
                #endregion GetHashCode
            #endregion Override methods

            #region Correct
                /// <summary>
                /// Fills a missing employee or location id from the current admin session, and a
                /// missing date with the current time. It returns false, optionally showing a
                /// message box, when the error tracker reports a fatal error. For example, empid 0
                /// with a current empid of 12 becomes 12.
                /// </summary>
                public bool correct(bool showError)
                {
                    // Stays null unless an error is added below.
                    NORMETOErrorTracker errorTracker = null;
                    // An id below 1 counts as missing.
                    if (empid < 1)
                    {
                        // attempt to correct.  first check if the current empid is set
                        if (NORMETOAdmin.Admin.getCurrentEmpid() < 1)
                            NORMETOErrorTracker.addStr(ref errorTracker, "Employee ID is invalid.");
                        else
                            empid = NORMETOAdmin.Admin.getCurrentEmpid();
                    }
                    // The same correction for the location, using the admin's locid.
                    if (locid < 1)
                    {
                        // attempt to correct.  first check if the current locid is set
                        if (NORMETOAdmin.Admin.locid < 1)
                            NORMETOErrorTracker.addStr(ref errorTracker, "Location ID is invalid.");
                        else
                            locid = NORMETOAdmin.Admin.locid;
                    }
                    // check for errors
                    if (NORMETOErrorTracker.containsFatalError(errorTracker))
                    {
                        // The message box only appears when showError is true; the method returns
                        // false either way.
                        if(showError)
                            CustomMessageBox.ShowBox("TimeClock Error", errorTracker.ErrorMsg);
                        // On failure the date is left untouched, because the default is only
                        // applied after the check.
                        return false;
                    }
                    // correct empty fields
                    if (date == null) date = NORMETOClock.getNow();
                    // return
                    return true;
                }
            #endregion Correct

            #region Status
                /// <summary>
                /// Static wrapper that does nothing for a null entry.
                /// </summary>
                public static void refreshStatus(EmpTimeClock etc)
                {
                    if (etc == null) return;
                    etc.refreshStatus();
                }
                /// <summary>
                /// Rebuilds statusList from the time clocks. Pairs without a clock-in are ignored.
                /// An open pair clears Complete, and a closed but unapproved pair clears Approved.
                /// An empty or null list therefore yields both flags. For example, [09:00–12:00
                /// approved, 13:00 with no out] yields only Approved.
                /// </summary>
                public void refreshStatus()
                {
                    // reset
                    statusList = null;
                    // determine status
                    bool allComplete = true;
                    // Open pairs never clear Approved; only closed pairs are checked for approval.
                    bool allApproved = true;
                    // With no time clocks the loop is skipped, so both flags stay true.
                    if (ValneVo.NotNullOrEmpty(timeClockList))
                    {
                        // Entries are read without a null check.
                        foreach (TimeClock timeClock in timeClockList)
                        {
                            // A pair with no clock-in, such as the constructor's blank
                            // placeholder, does not affect either flag.
                            if (!timeClock.ClockInTime.HasValue)
                                continue;
                            // Clock-in without clock-out means the day is not complete.
                            if (!timeClock.ClockOutTime.HasValue){
                                if (allComplete) allComplete = false;
                            }else{
                                // Only reached for pairs that have both times.
                                if (!timeClock.Approved){
                                    if (allApproved) allApproved = false;
                                }
                            }
                        }
                    }
                    // Flags are added in a fixed order, Complete before Approved.
                    if (allComplete) ValneVo.AddValue(ref statusList, Status.Complete);
                    if (allApproved) ValneVo.AddValue(ref statusList, Status.Approved);
                }
            #endregion Status
            
            #region TimeClock Actions
                //this function sets the TimeClock and stores the data to the database.
                public static void clockInOutToday(Employee emp, NORMETOAdmin.UserStatus userStatus, int locid, EmpTimeClockWrapper.TimeClockType clockType)
                {
                    // Set the corresponding clockTime of the TimeClock and the StoreToDB flag    
                    DateTime now = NORMETOClock.getNow();
                    // yesterday - a datetime that is yesterday and zero out time
                    DateTime yesterday = new DateTime(now.AddDays(-1).Year, now.AddDays(-1).Month, now.AddDays(-1).Day, 0, 0, 0, 0);
                    // get the employee time clock
                    //
                    // fetch lists
                    EmpTimeClock.ListContainer etcListContainer = new EmpTimeClock.ListContainer();
                    // Loads this employee's rows at every location whose day lies between
                    // yesterday at midnight and now, with no filter on status.
                    etcListContainer.sqlSelect(emp.empid, null, yesterday, now, null, null, false);
                    // Yesterday's row, kept only for the clock-out check below.
                    EmpTimeClock empTimeClock_yesterday = null;
                    // Still null when the next check runs, so only a clock-out ever looks at
                    // yesterday's row.
                    EmpTimeClock empTimeClock = null;

                    //
                    // look for yesterday's entry, if nothing found for today.  This way, if I'm clocking out today, then the yesterday
                    // timeclock yesterday, if I'm signing in today, then grab today's entry.
                    // this is versus going by seniority of entries in the list
                    if (empTimeClock == null && clockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockOut))
                    {
                        // A blank entry used only as a search key.
                        EmpTimeClock refEtc = new EmpTimeClock();
                        // Matched against the loaded list by calendar day with CompareDateDay.
                        refEtc.date = yesterday;  // this should cause to grab timeclock from yesterday and not from today
                        // Yesterday's row is used only if its last pair is open. For example, a
                        // clock-in at 22:00 yesterday and a clock-out at 02:00 today closes
                        // yesterday's pair instead of starting one today.
                        empTimeClock_yesterday = ValneVo.SearchList_GetFirstMatching(refEtc, etcListContainer.list, NORMETOObject.CompareDateDay());
                        // search for the timeclock yesterday, we want to see if we are clocking out yesterday
                        if (empTimeClock_yesterday != null && ValneVo.NotNullOrEmpty(empTimeClock_yesterday.TimeClockList) &&
                            empTimeClock_yesterday.TimeClockList[empTimeClock_yesterday.TimeClockList.Count - 1].ClockInTime != null &&
                            empTimeClock_yesterday.TimeClockList[empTimeClock_yesterday.TimeClockList.Count - 1].ClockOutTime == null)
                            //
                            empTimeClock = empTimeClock_yesterday;
                    }
                    //
                    // if no entry, then look in default, doesn't matter what day, or it could be that the empTimeClock_yesterday days
                    // is complete.  Look for an incomplete day first, if empTimeClock is still null.
                    if (empTimeClock == null)
                    {
                        // look for a new day
                        EmpTimeClock refEtc = new EmpTimeClock();
                        // Otherwise, today's row is searched for by calendar day.
                        refEtc.date = now;
                        // get new entry search
                        empTimeClock = ValneVo.SearchList_GetFirstMatching(refEtc, etcListContainer.list, NORMETOObject.CompareDateDay());
                    }
                    //
                    // if all else fails, add new day
                    if (empTimeClock == null)
                    {
                        // No row for today exists, so a new one is built with empty XML; the
                        // constructor gives it one blank TimeClock. It is appended to the local
                        // container list.
                        empTimeClock = new EmpTimeClock(emp.empid, now, "", locid);
                        // add to data store, so we don't have to retrieve it again
                        // this is exclusively for clock-in.  any reference to this key. is less important
                        // than making sure clock-out works.  The best way to do this, is to simply save a field
                        // for the current entry.  Then clock-outs know where to go to find the rest of the timeclocks.
                        ValneVo.Add(ref etcListContainer.list, empTimeClock);
                    }
                    //
                    // Before setting the timeclock, first check the list.  If the time
                    // clock list is empty, then you missed a clock-out time.  
                    //
                    TimeClock tempTimeClock = null;
                    // True when the last slot of a non-empty list was selected; false sends
                    // control to the append branch below.
                    bool addedNewTimeClock = false;
                    // TimeClockList never returns null, so only the count decides which branch
                    // runs.
                    if (empTimeClock.TimeClockList != null)
                    {
                        // An empty list falls through to the append branch.
                        if (empTimeClock.TimeClockList.Count > 0)
                        {
                            // A null last slot is replaced with a blank TimeClock so it can be
                            // stamped.
                            if (empTimeClock.TimeClockList[empTimeClock.TimeClockList.Count - 1] == null)
                                empTimeClock.TimeClockList[empTimeClock.TimeClockList.Count - 1] = new TimeClock();
                            // Relies on the Complete flag rather than on the times. A completed
                            // last pair gets a new blank pair after it, while an incomplete one is
                            // reused.
                            if (empTimeClock.TimeClockList[empTimeClock.TimeClockList.Count - 1].Complete)
                            {
                                // if there is no open clock-in, then we will add a new clockin
                                //
                                empTimeClock.TimeClockList.Add(new TimeClock());
                            }
                            //
                            tempTimeClock = empTimeClock.TimeClockList[empTimeClock.TimeClockList.Count - 1];
                            // The chosen pair is the last one, either reused or just appended.
                            addedNewTimeClock = true;
                        }
                    }
                    // Only reached for an empty list.
                    if (!addedNewTimeClock)
                    {
                        // A fresh pair is created and appended, becoming the one stamped below.
                        tempTimeClock = new TimeClock();
                        // Never true, because the property creates a list on read.
                        if (empTimeClock.TimeClockList == null)
                            empTimeClock.TimeClockList = new List<TimeClock>();
                        // The new pair is now the last entry.
                        empTimeClock.TimeClockList.Add(tempTimeClock);
                    }
                    //
                    // set the time clock time
                    bool settingTcSuccess = setTimeClock(tempTimeClock, clockType, now);
                    // A pair with both times is marked Complete, so the next clock action appends
                    // a new pair.
                    if ((tempTimeClock.ClockInTime != null && tempTimeClock.ClockOutTime != null))
                        tempTimeClock.Complete = true;
                    //
                    if (settingTcSuccess)
                    {
                        // Saving and logging happen only if the stamp was accepted. For example, a
                        // second ClockIn on a pair that is already open is refused, so nothing is
                        // saved or logged. The log entry depends on clock type and user status;
                        // any other status logs nothing.
                        empTimeClock.save();
                        //
                        // log
                        // clock-in
                        if (clockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockIn))
                        {
                            // user is  already signed in, and is clocking in
                            if (userStatus.Equals(NORMETOAdmin.UserStatus.LoggedIn))
                                NORMETOAdmin.Admin.addUserLog(LogInfo.AppForm.View_Timeclock, LogInfo.Action.Signin, "Signing-In User Clocked-In for EmpId: " + emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"));
                            // user is in the process of signing in, and system is clocking the user in
                            else if (userStatus.Equals(NORMETOAdmin.UserStatus.LoggedOut))
                                NORMETOAdmin.Admin.addUserLog(LogInfo.AppForm.View_Timeclock, LogInfo.Action.SystemSignIn, "Signing-Out User Clocked-In for EmpId: " + emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"));
                        }
                        // clock-out
                        else if (clockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockOut))
                        {
                            // user is already signed in, and is clocking out
                            if (userStatus.Equals(NORMETOAdmin.UserStatus.LoggedIn))
                                NORMETOAdmin.Admin.addUserLog(LogInfo.AppForm.View_Timeclock, LogInfo.Action.Timeclock, "Signing-In User Clocked-Out EmpId: " + emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"));
                            // user is loggin out, and system is clocking out
                            else if (userStatus.Equals(NORMETOAdmin.UserStatus.LoggedOut))
                                NORMETOAdmin.Admin.addUserLog(LogInfo.AppForm.View_Timeclock, LogInfo.Action.SystemSignOut, "Signing-Out User Clocked-Out for EmpId: " + emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"));
                        }
                    }
                }
            #endregion TimeClock Actions
            
            #region View  
                /// <summary>
                /// Records where this entry is shown in a grid.
                /// </summary>
                public void setDataGridIndex(int _rowIndex, int _columnIndex) { rowIndex = _rowIndex; columnIndex = _columnIndex; }

                #region Read-only parsing methods
                /// <summary>
                /// Takes the TimeClockPattern section of the XML. If it is missing or empty, the
                /// current list is left as it is; otherwise the list is replaced by the
                /// deserialized one.
                /// </summary>
                public virtual void getTimeClockListFromXml(string xml)
                {
                    // The section is located by the TimeClockPattern tag, the same one
                    // sqlPreInsertUpdate writes.
                    string timeClockListXml = CNIcomponent.getStrFromXML(xml, TimeClockPattern);
                    if (string.IsNullOrEmpty(timeClockListXml)) return;
                    // Goes through the property setter, so a null result is replaced by an empty
                    // list on the next read.
                    this.TimeClockList = NORMETOAdmin.XmlDeserializeFromString<List<TimeClock>>(timeClockListXml);
                }
                /// <summary>
                /// Returns the first schedule day whose full DateTime equals date, time of day
                /// included, or null if none match. With a null date nothing matches, because
                /// CompareTo against null returns a positive value.
                /// </summary>
                public EmpSchedDay getMatchingEmpSchedDay(EmpSchedDay[] empSchedDays)
                {
                    // The array is iterated without a null check, and each day must have a value.
                    foreach (EmpSchedDay empSchedDay in empSchedDays)
                        if (empSchedDay.day.Value.CompareTo(date)==0)
                            return empSchedDay;
                    // No schedule day matched.
                    return null;
                }
                // Calculations
                public string printData() { return printData(null, null); }
                /// <summary>
                /// Appends a scheduled-time line and a clocked-time line to the given builder, or
                /// to a new one, and returns the builder's whole text, including anything the
                /// caller had already put in it.
                /// </summary>
                public string printData(EmpSchedDay matchingSchedDay, StringBuilder sb)
                {
                    // A null builder starts empty.
                    if (sb == null) sb = new StringBuilder();
                    // With no matching schedule day this line reads "Not Set".
                    sb.Append("Total Time Scheduled: ").Append(printTotalScheduleTime(matchingSchedDay)).Append(Environment.NewLine);
                    // printTotalTime already ends with a newline, so this line is followed by a
                    // blank one.
                    sb.Append("Total Time Clocked: ").Append(printTotalTime()).Append(Environment.NewLine);
                    return sb.ToString();
                }
                
                /// <summary>
                /// Scheduled working time. With a lunch time it is (lunch start − start) + (end −
                /// (lunch start + lmin minutes)); without one it is end − start. Any other
                /// combination yields a zero span. For example, 09:00 start, 12:00 lunch, 30
                /// minutes, 17:00 end gives 3h + 4h30, shown as "Hr:7, Min:30, Sec:0".
                /// </summary>
                public static string printTotalScheduleTime(EmpSchedDay empSchedDay)
                {
                    // A null schedule day prints "Not Set".
                    if (empSchedDay != null)
                    {
                        DateTime? sTime = empSchedDay.getsTime();
                        DateTime? eTime = empSchedDay.geteTime();
                        DateTime? lTime = empSchedDay.getlTime();
                        // Length of the lunch break in minutes, added to the lunch start time.
                        int lmin = empSchedDay.getlmin();
                        // Stays zero if start or end is missing.
                        TimeSpan ts = new TimeSpan();
                        StringBuilder sb = new StringBuilder();
                        // All three times are set: the lunch break is subtracted from the span.
                        if(sTime != null && lTime != null && eTime != null){
                            // Morning part: from start to lunch start.
                            ts = ts.Add(lTime.Value - sTime.Value);
                            // Lunch end is the lunch start plus the lunch length in minutes.
                            DateTime? lEndTime = lTime.Value.AddMinutes(lmin);
                            // Afternoon part: from the end of lunch to the end time.
                            ts = ts.Add(eTime.Value - lEndTime.Value);
                        }else if(sTime != null && lTime == null && eTime != null){
                            // No lunch time: one plain span from start to end.
                            ts = ts.Add(eTime.Value - sTime.Value);
                        }
                        // Hours is the hours component only, so a span of 24 hours or more drops
                        // the whole days.
                        sb.Append("Hr:").Append(ts.Hours).Append(", Min:").Append(ts.Minutes).Append(", Sec:").Append(ts.Seconds);
                        return sb.ToString();
                    }
                    else return "Not Set";
                }
                /// <summary>
                /// One "Clock-In:" and one "Clock-Out:" line per pair, in list order. Null entries
                /// are skipped, and a null list returns an empty string.
                /// </summary>
                public string printAllTimeClocks()
                {
                    // A null list returns an empty string.
                    if (timeClockList != null)
                    {
                        // Lines for every non-null pair are collected here.
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < timeClockList.Count; i++)
                        {
                            // Null entries are skipped without output.
                            if (timeClockList[i] != null)
                            {
                                TimeClock timeClock = timeClockList[i];
                                sb.Append("Clock-In: " + timeClock.printClockInTime()).Append(Environment.NewLine);
                                sb.Append("Clock-Out: " + timeClock.printClockOutTime()).Append(Environment.NewLine);
                            }
                        }
                        // Returns the collected lines.
                        return sb.ToString();
                    }
                    else return "";
                }
                /// <summary>
                /// Formatted total of all closed pairs, ending with a newline. It returns an empty
                /// string for a null or empty list, and needs date to have a value.
                /// </summary>
                public string printTotalTime()
                {
                    // A null list returns an empty string.
                    if (timeClockList != null)
                    {
                        // An empty list returns an empty string rather than a zero total.
                        if (timeClockList.Count > 0)
                        {
                            // Sum of all closed pairs.
                            TimeSpan totalSpanOfClock = new TimeSpan();
                            for (int i = 0; i < timeClockList.Count; i++)
                            {
                                // Null entries are skipped.
                                if (timeClockList[i] != null)
                                {
                                    TimeClock timeClock = timeClockList[i];
                                    // Open pairs add nothing to the total.
                                    if (timeClock.ClockInTime != null && timeClock.ClockOutTime != null)
                                    {
                                        // Only the time of day of each clock value is kept and
                                        // placed on this entry's date, so the stored dates of the
                                        // clock values are ignored.
                                        DateTime time1 = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, timeClock.ClockInTime.Value.Hour, timeClock.ClockInTime.Value.Minute, timeClock.ClockInTime.Value.Second);
                                        DateTime time2 = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, timeClock.ClockOutTime.Value.Hour, timeClock.ClockOutTime.Value.Minute, timeClock.ClockOutTime.Value.Second);
                                        // A clock-in later than the clock-out means the shift
                                        // crossed midnight. For example, 22:00 to 06:00 becomes
                                        // 22:00 to 06:00 the next day, which adds 8 hours.
                                        if (time1 > time2)
                                        {
                                            // The day after this entry's date receives the
                                            // clock-out time.
                                            DateTime nextDay = date.Value.AddDays(1);
                                            time2 = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, timeClock.ClockOutTime.Value.Hour, timeClock.ClockOutTime.Value.Minute, timeClock.ClockOutTime.Value.Second);
                                        }
                                        // The span of this pair after any move to the next day.
                                        TimeSpan span = time2 - time1;
                                        totalSpanOfClock = totalSpanOfClock.Add(span);
                                    }
                                }
                            }
                            // Only the hours component of the span is shown, so totals of 24 hours
                            // or more lose their whole days.
                            return "Hr:" + totalSpanOfClock.Hours.ToString() + ", Min:" + totalSpanOfClock.Minutes.ToString() + ", Sec:" + totalSpanOfClock.Seconds.ToString() + Environment.NewLine;
                        }
                    }
                    return "";
                }
                /// <summary>
                /// The same overnight-aware sum as printTotalTime, returned as a TimeSpan. It is
                /// zero when there are no closed pairs.
                /// </summary>
                public TimeSpan getTotalClockedTime()
                {
                    // Stays zero when there are no closed pairs.
                    TimeSpan totalSpanOfClock = new TimeSpan();
                    // Empty or null lists skip the loop and return zero.
                    if (ValneVo.NotNullOrEmpty(timeClockList))
                    {
                        // Entries are read without a null check here, unlike printTotalTime.
                        foreach (TimeClock timeClock in timeClockList)
                        {
                            // Only pairs with both times are summed.
                            if (timeClock.ClockInTime != null && timeClock.ClockOutTime != null)
                            {
                                // Times of day are placed on this entry's date, so date must have
                                // a value.
                                DateTime clockInTime = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, timeClock.ClockInTime.Value.Hour, timeClock.ClockInTime.Value.Minute, timeClock.ClockInTime.Value.Second);
                                DateTime clockOutTime = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, timeClock.ClockOutTime.Value.Hour, timeClock.ClockOutTime.Value.Minute, timeClock.ClockOutTime.Value.Second);
                                // Equal times give a zero span; only a strictly earlier clock-out
                                // is moved to the next day.
                                if (clockInTime > clockOutTime)
                                {
                                    DateTime nextDay = date.Value.AddDays(1);
                                    clockOutTime = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, timeClock.ClockOutTime.Value.Hour, timeClock.ClockOutTime.Value.Minute, timeClock.ClockOutTime.Value.Second);
                                }
                                // Whole days are kept here, unlike in the printed formats.
                                totalSpanOfClock += (clockOutTime - clockInTime);
                            }
                        }
                    }
                    // The full total, including any whole days.
                    return totalSpanOfClock;
                }
                /// <summary>
                /// True if any pair lacks a clock-out. This includes a blank pair with no clock-in,
                /// such as the placeholder the constructor adds.
                /// </summary>
                public bool missingClockOut()
                {
                    // Empty or null lists report no missing clock-out.
                    if (!ValneVo.NotNullOrEmpty(timeClockList)) return false;
                    foreach (TimeClock timeClock in timeClockList)
                        if (timeClock.ClockOutTime == null) return true;
                    return false;
                }

                /// <summary>
                /// True if any pair flagged Complete is not approved. Pairs that are not flagged
                /// Complete are not considered, whatever their times.
                /// </summary>
                public bool someUnapproved()
                {
                    // Empty or null lists report nothing unapproved.
                    if (!ValneVo.NotNullOrEmpty(timeClockList)) return false;
                    foreach (TimeClock timeClock in timeClockList)
                        if (timeClock.Complete && !timeClock.Approved) return true;
                    return false;
                }
                #endregion Read-only parsing methods
                
            #endregion View
            
            #region Sql
                /// <summary>
                /// Writes the row through the base update-or-insert with no extra options;
                /// clockInOutToday calls this after stamping a time.
                /// </summary>
                public void save()
                {
                    // save
                    this.sqlUpdateInsert<EmpTimeClock>(null, null, false);
                }

                /// <summary>
                /// checks the time clocks for clock-ins without a clock-out
                /// </summary>
                /// <param name="etcListCont"></param>
                /// <param name="locid"></param>
                /// <returns></returns>
                public static Record verify(EmpTimeClock.ListContainer etcListCont, int locid)
                {
                    // Collects one message for each open pair (clock-in without clock-out) in the
                    // given rows. Each such pair's errorType is also set on the TimeClock inside
                    // the list. A null or empty container returns an empty Record.
                    Record record = new Record();
                    // Nothing to check in a null or empty container.
                    if (EmpTimeClock.ListContainer.NotNullOrEmpty(etcListCont) == false) return record;
                    //
                    // iterate through time clocks and find any/all errors
                    for(int i=0; i<etcListCont.list.Count; i++){
                        // Rows are read in the container's order.
                        EmpTimeClock etc = etcListCont.list[i];
                        // Read from the field; the count check below needs it to be non-null.
                        List<TimeClock> tcList = etc.timeClockList;
                        // Rows without pairs are skipped.
                        if (tcList.Count < 1) continue;
                        foreach(TimeClock tc in tcList)
                        {
                            // Null pairs are skipped.
                            if (tc == null) continue;
                            DateTime? clockInTimeNullable = tc.ClockInTime;
                            // Only pairs with a clock-in and no clock-out are reported below.
                            DateTime? clockOutTimeNullable = tc.ClockOutTime;
                            // set errors
                            if (clockInTimeNullable != null && clockOutTimeNullable == null)
                            {
                                //
                                // if today
                                if (etc.date >= new DateTime(NORMETOClock.getNow().Year, NORMETOClock.getNow().Month, NORMETOClock.getNow().Day, 0, 0, 0))
                                {
                                    // Any row dated from today's midnight on counts as today. A
                                    // row with a null date fails that comparison and is treated as
                                    // an earlier day.
                                    tc.errorType = TimeClock.ErrorType.ClockedInNotClockedOutToday;
                                    record.addError("You are currently clocked in. [ClockInTime: " + clockInTimeNullable.Value.ToString("hh:mm:ss tt") + "]");
                                }
                                else
                                {
                                    // if this location
                                    if (etc.locid == locid)
                                    {
                                        // An earlier day at the location passed in.
                                        tc.errorType = TimeClock.ErrorType.ClockedInNotClockedOutBeforeToday;
                                        record.addError("You clocked in on " + NORMETOAdmin.displayDate(clockInTimeNullable) + " without ever clocking out. [ClockInTime: " + clockInTimeNullable.Value.ToString("hh:mm:ss tt") + "]");
                                    }
                                    else
                                    {
                                        // An earlier day at another location. The message names
                                        // both the sign-in and the current location.
                                        tc.errorType = TimeClock.ErrorType.ClockedInNotClockedOutBeforeTodayAnotherLocation;
                                        record.addError("You clocked in on " + NORMETOAdmin.displayDate(clockInTimeNullable) + " without ever clocking out at location " + etc.locid + ". [ClockInTime: " + clockInTimeNullable.Value.ToString("hh:mm:ss tt") + ", SignInLocation: " + etc.locid + ", CurrentLocation: " + locid + "]");
                                    }
                                }
                            }
                         }
                    }
                    //
                    // append
                    if (record.ContainsErrors)
                        record.addError("To remove these warnings, go to Admin->Time Clock.");
                    //
                    // return
                    return record;
                }
            #endregion Sql

            #region UI methods
                /// <summary>
                /// Refills the view with one row per pair, newest first. The view's Tag holds a
                /// wrapper for the whole entry, and each row's Tag holds a ClockOut wrapper with
                /// the pair's index in the original list, not its display position.
                /// </summary>
                public static void reloadTimeClockListView(EmpTimeClock empTimeClock, ListView timeClockListView)
                {
                    // Old rows are removed before the new ones are added.
                    timeClockListView.Items.Clear();
                    // The Tag is set even when empTimeClock is null.
                    timeClockListView.Tag = new EmpTimeClockWrapper(empTimeClock);
                    // A null entry leaves the view empty.
                    if (empTimeClock != null)
                    {
                        // Uses the field, which may be null.
                        List<TimeClock> timeClockList = empTimeClock.timeClockList;
                        if (timeClockList != null)
                        {
                            // Walks backwards so the last pair appears at the top.
                            for (int i = timeClockList.Count - 1; i >= 0; i--)
                            {
                                // Columns: clock-in, clock-out and duration.
                                string[] itemsToAdd = new string[3];
                                itemsToAdd[0] = timeClockList[i].printClockInTime();
                                itemsToAdd[1] = timeClockList[i].printClockOutTime();
                                //
                                if (timeClockList[i].ClockInTime != null && timeClockList[i].ClockOutTime != null)
                                {
                                    // The pair whose duration is computed.
                                    TimeClock tc = timeClockList[i];
                                    // The clock-in time of day is placed on the entry's date.
                                    DateTime time1 = new DateTime(empTimeClock.date.Value.Year, empTimeClock.date.Value.Month, empTimeClock.date.Value.Day, tc.ClockInTime.Value.Hour, tc.ClockInTime.Value.Minute, tc.ClockInTime.Value.Second);
                                    // The clock-out starts as a time of day on the entry's date.
                                    DateTime time2 = new DateTime(empTimeClock.date.Value.Year, empTimeClock.date.Value.Month, empTimeClock.date.Value.Day, tc.ClockOutTime.Value.Hour, tc.ClockOutTime.Value.Minute, tc.ClockOutTime.Value.Second);
                                    //
                                    // use the clock-out date if the clock-out is after the clock-in
                                    //
                                    if (tc.ClockOutTime.Value > tc.ClockInTime.Value)
                                        time2 = new DateTime(tc.ClockOutTime.Value.Year, tc.ClockOutTime.Value.Month, tc.ClockOutTime.Value.Day, tc.ClockOutTime.Value.Hour, tc.ClockOutTime.Value.Minute, tc.ClockOutTime.Value.Second);
                                    //
                                    // calc span
                                    TimeSpan span = time2 - time1;
                                    // For example, an entry dated D with an in value of D 22:00
                                    // and an out value of D+1 06:00 takes the second date and
                                    // shows "Hr:8, Min:0, Sec:0".
                                    itemsToAdd[2] = "Hr:" + span.Hours.ToString() + ", Min:" + span.Minutes.ToString() + ", Sec:" + span.Seconds.ToString();
                                }
                                else
                                    itemsToAdd[2] = "";
                                //
                                ListViewItem lvi = new ListViewItem(itemsToAdd);
                                // i is the index in the unreversed list, so edits made through
                                // this row address the right pair.
                                lvi.Tag = new EmpTimeClockWrapper(EmpTimeClockWrapper.TimeClockType.ClockOut, empTimeClock, i);
                                // Rows are added in reverse list order.
                                timeClockListView.Items.Add(lvi);
                            }
                        }
                    }
                }
                /// <summary>
                /// Parses each label's "hh:mm:ss tt" text with the invariant culture. Because the
                /// text has no date part, the parsed value gets the current date. Each ref value is
                /// changed only when its text parses; otherwise the caller's value is kept.
                /// </summary>
                public static void getClockTimesFromText(Label clockInTimeLabel, Label clockOutTimeLabel, ref DateTime? clockInTimeNullable, ref DateTime? clockOutTimeNullable)
                {
                    // time1
                    DateTime clockInTimeBuffer, clockOutTimeBuffer;
                    // Parse results; each ref value is only assigned when its parse succeeds.
                    bool clockInTimeSet = false, clockOutTimeSet = false;
                    //time1
                    if (!clockInTimeLabel.Text.Equals("Not Set"))
                    {
                        // A failed parse, such as of placeholder text, leaves clockInTimeNullable
                        // as the caller passed it.
                        clockInTimeSet = DateTime.TryParseExact(clockInTimeLabel.Text, "hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out clockInTimeBuffer);
                        // Only a successful parse replaces the caller's clock-in value.
                        if (clockInTimeSet) clockInTimeNullable = clockInTimeBuffer;
                    }
                    //time2
                    if (!clockOutTimeLabel.Text.Equals("Not set"))
                    {
                        // The same parse for the clock-out label.
                        clockOutTimeSet = DateTime.TryParseExact(clockOutTimeLabel.Text, "hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out clockOutTimeBuffer);
                        // Only a successful parse replaces the caller's clock-out value.
                        if (clockOutTimeSet) clockOutTimeNullable = clockOutTimeBuffer;
                    }
                }
                /// <summary>
                /// Shows the last pair's times on the two labels, and "Not Set" for any time that
                /// is missing or when there is no entry, list or last pair.
                /// </summary>
                public static void setTimeClockLabelText(EmpTimeClock empTimeClock, ref Label clockInTimeLabel, ref Label clockOutTimeLabel)
                {
                    // Set by the helper below when a label receives a time.
                    bool clockInTimeSet = false, clockOutTimeSet = false;
                    // Each nested check below leaves both flags false, so both labels end up with
                    // "Not Set".
                    if (empTimeClock != null)
                    {
                        if (empTimeClock.timeClockList != null)
                        {
                            if (empTimeClock.timeClockList.Count > 0)
                            {
                                // Only the last pair is shown; a null last pair leaves both labels
                                // with "Not Set".
                                if (empTimeClock.timeClockList[empTimeClock.timeClockList.Count - 1] != null)
                                {
                                    if (empTimeClock.timeClockList[empTimeClock.timeClockList.Count - 1].ClockInTime != null)
                                        clockInTimeSet = setTimeClockLabelText2(empTimeClock.timeClockList[empTimeClock.timeClockList.Count - 1].ClockInTime, ref clockInTimeLabel);
                                    if (empTimeClock.timeClockList[empTimeClock.timeClockList.Count - 1].ClockOutTime != null)
                                        clockOutTimeSet = setTimeClockLabelText2(empTimeClock.timeClockList[empTimeClock.timeClockList.Count - 1].ClockOutTime, ref clockOutTimeLabel);
                                }
                            }
                        }
                    }
                    // The placeholder text written here is the same one the other helpers compare
                    // against.
                    if (!clockInTimeSet) clockInTimeLabel.Text = "Not Set";
                    if (!clockOutTimeSet) clockOutTimeLabel.Text = "Not Set";
                }
                /// <summary>
                /// Writes the time as "hh:mm:ss tt" and returns true; for null it leaves the label
                /// unchanged and returns false.
                /// </summary>
                public static bool setTimeClockLabelText2(DateTime? clockTime, ref Label clockTimeLabel)
                {
                    // A null time leaves the label unchanged.
                    if (clockTime != null)
                    {
                        // The same "hh:mm:ss tt" format that getClockTimesFromText parses.
                        clockTimeLabel.Text = clockTime.Value.ToString("hh:mm:ss tt");
                        return true;
                    }
                    // Tells the caller the label was not written.
                    return false;
                }
                /// <summary>
                /// Stamps a time only into a label that still shows "Not Set". It also sets the
                /// matching time on the TimeClock for ClockIn or ClockOut. timeSet is true for any
                /// non-empty label text, and newTimeSet only when the placeholder was replaced.
                /// </summary>
                public static void setTimeClockLabelText2(out bool newTimeSet, out bool timeSet, DateTime clockTime, Label clockTimeLabel, TimeClock timeClock, EmpTimeClockWrapper.TimeClockType timeClockType)
                {
                    // Both out flags start false and stay false for an empty label.
                    newTimeSet = false;
                    timeSet = false;
                    // An empty label sets neither flag.
                    if (!String.IsNullOrEmpty(clockTimeLabel.Text))
                    {
                        // if new time
                        if (clockTimeLabel.Text.Equals("Not Set"))
                        {
                            // The label now shows the new time in the same format the parser
                            // expects.
                            clockTimeLabel.Text = clockTime.ToString("hh:mm:ss tt");
                            // A null TimeClock is replaced with a new local one before the time is
                            // set.
                            if(timeClock == null) timeClock = new TimeClock();
                            // Only the time matching the clock type is set; any other clock type
                            // sets neither.
                            if (timeClockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockIn)) timeClock.ClockInTime = clockTime;
                            else if (timeClockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockOut)) timeClock.ClockOutTime = clockTime;
                            // A placeholder was replaced by a new time.
                            newTimeSet = true;
                        }
                        // The label already had some text, whether or not it was replaced.
                        timeSet = true;
                    }
                }
                /// <summary>
                /// Accepts a clock-in only on a blank pair and a clock-out only on a pair that has
                /// a clock-in but no clock-out; otherwise nothing changes and it returns false. For
                /// example, a ClockOut on a blank pair is refused, which keeps clockInOutToday from
                /// saving it.
                /// </summary>
                public static bool setTimeClock(TimeClock timeClock, EmpTimeClockWrapper.TimeClockType timeClockType, DateTime clockTime)
                {
                    // Clock-in needs both times empty.
                    if (timeClockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockIn)
                        && timeClock.ClockInTime == null && timeClock.ClockOutTime == null)
                    {
                        // Clock-in accepted.
                        timeClock.ClockInTime = clockTime;
                        return true;
                    }
                    else if (timeClockType.Equals(EmpTimeClockWrapper.TimeClockType.ClockOut)
                        && timeClock.ClockOutTime == null && timeClock.ClockInTime != null)
                    {
                        // Clock-out accepted.
                        timeClock.ClockOutTime = clockTime;
                        return true;
                    }
                    // Any other combination is refused without changes.
                    return false;
                }
            #endregion UI methods
        #endregion Methods
        
        #region Internal Classes
            #region ListWrapper
                /// <summary>
                /// Collection of EmpTimeClock rows read from the Local database location.
                /// </summary>
                public class ListContainer : NORMETOObjectListContainer<EmpTimeClock>
                {
                    /// <summary>
                    /// Always uses the Local database location.
                    /// </summary>
                    public ListContainer()
                        : base(RensaFen.DatabaseLocation.Local, null, null)
                    {
                    }
                    /// <summary>
                    /// Selects all columns, filtered by whichever arguments are given. Ids below 1
                    /// and null values are ignored. dt and dt2 are inclusive bounds on day.
                    /// complete and approved match status_xml with LIKE or NOT LIKE on the Status
                    /// number, e.g. complete = true becomes LIKE "%1%".
                    /// </summary>
                    public bool sqlSelect(int? empid, int? locid, DateTime? dt, DateTime? dt2, bool? complete, bool? approved, bool forRefresh)
                    {
                        // init
                        SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(EmpTimeClock.SqlColumnListStatic));
                        // Conditions are added below only for the filters that are given.
                        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                        // conditions
                        if (empid != null && empid.Value > 0)
                        {
                            // Column objects are taken from the shared static list by name.
                            SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid.Value)));
                        }
                        if (locid != null && locid.Value > 0)
                        {
                            SqlColumn locidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol, locid.Value)));
                        }
                        if (dt != null)
                        {
                            SqlColumn dayCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            // Lower bound on day, inclusive.
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol, dt.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                        }
                        if (dt2 != null)
                        {
                            SqlColumn dayCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            // Upper bound on day, inclusive; clockInOutToday passes the current
                            // time here, so today's rows are included.
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol, dt2.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                        }
                        if (complete != null)
                        {
                            SqlColumn statusCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("status_xml"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            // A substring match on the comma-joined status numbers: true requires
                            // the Complete value to appear, false requires it to be absent.
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(statusCol, "%" + ((int)Status.Complete).ToString() + "%"), complete.Value ? SqlQueryCondition.Operator.Like : SqlQueryCondition.Operator.NotLike));
                        }
                        if (approved != null)
                        {
                            SqlColumn statusCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("status_xml"), EmpTimeClock.SqlColumnListStatic, SqlColumn.CompareName());
                            // The same pattern match for the Approved value.
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(statusCol, "%" + ((int)Status.Approved).ToString() + "%"), approved.Value ? SqlQueryCondition.Operator.Like : SqlQueryCondition.Operator.NotLike));
                        }
                        // return
                        return sqlSelect(null, colColl, condColl, forRefresh);
                    }
                }
            #endregion ListWrapper
        
            #region AuditWrapper
                /// <summary>
                /// Groups the data for one reviewed pair: location, employee, the row and pair
                /// before and after editing, the schedule day, and an OutsideSave value.
                /// </summary>
                public class AuditWrapper
                {
                    // object
                    public NORMETOLocation loc;
                    /// <summary>
                    /// Employee the reviewed pair belongs to.
                    /// </summary>
                    public Employee emp;
                    /// <summary>
                    /// Row before editing.
                    /// </summary>
                    public EmpTimeClock oldEtc;
                    /// <summary>
                    /// Row after editing; the comparers below sort by this one.
                    /// </summary>
                    public EmpTimeClock newEtc;
                    /// <summary>
                    /// Pair before editing.
                    /// </summary>
                    public TimeClock oldTc;
                    /// <summary>
                    /// Pair after editing; CompareDateTime reads its clock-in time.
                    /// </summary>
                    public TimeClock newTc;
                    // not accounting for empty schedule days
                    public EmpSchedDay empSchedDay;
                    // upkeep
                    public NORMETOObject.OutsideSave outsideSave;
                    //
                    public AuditWrapper() {}
                    //
                    public static void cleanListOf(List<AuditWrapper> wrapList, bool hardClean)
                    {
                        // A null or empty list is left alone.
                        if (ValneVo.NotNullOrEmpty(wrapList) == false) return;
                        // Applies the same clean to every wrapper in the list.
                        foreach (AuditWrapper wrap in wrapList)
                            wrap.clean(hardClean);
                    }
                    /// <summary>
                    /// Always drops the schedule day. A hard clean also drops the location and the
                    /// employee, while the rows and pairs are kept.
                    /// </summary>
                    public void clean(bool hardClean)
                    {
                        // Dropped on every clean, hard or not.
                        empSchedDay = null;
                        // Only a hard clean drops the location and employee.
                        if (hardClean)
                        {
                            loc = null;
                            emp = null;
                        }
                    }
                    //
                    public string getEmpScheduleString()
                    {
                        // An empty string when there is no employee or the employee id is below 1.
                        if (emp == null) return string.Empty;
                        else if (emp.empid < 1) return string.Empty;
                        // Filled by printScheduledTime when it succeeds.
                        string scheduleString = null;
                        // A failed print, for example with no schedule day, yields "Not
                        // Scheduled".
                        if (EmpSchedDay.printScheduledTime(empSchedDay, false, out scheduleString) == false)
                            return "Not Scheduled";
                        // The text built by printScheduledTime.
                        return scheduleString;
                    }

                    /// <summary>
                    /// Returns an empty string in every case.
                    /// </summary>
                    public string getStatusString()
                    {
                        return string.Empty;
                    }

                    //////////////
                    // comparer - for comparing the EmpTimeClock
                    [NonSerialized, XmlIgnore]
                    private static IComparer<AuditWrapper> DateTimeComparer;
                    /// <summary>
                    /// Both comparers are created on first request and then reused; creation is not
                    /// locked.
                    /// </summary>
                    [NonSerialized, XmlIgnore]
                    private static IComparer<AuditWrapper> EtcIdentifierComparer;
                    /// <summary>
                    /// Returns the shared comparer that orders by day, then by clock-in time.
                    /// </summary>
                    public static IComparer<AuditWrapper> CompareDateTime()
                    {
                        // Built on first use.
                        if (DateTimeComparer == null) DateTimeComparer = new ComparerClasses.CompareDateTime();
                        return DateTimeComparer;
                    }
                    /// <summary>
                    /// Returns the shared comparer that orders by the newEtc identifiers.
                    /// </summary>
                    public static IComparer<AuditWrapper> CompareEtcIdentifier()
                    {
                        // Built on first use.
                        if (EtcIdentifierComparer == null) EtcIdentifierComparer = new ComparerClasses.CompareEtcIdentifier();
                        return EtcIdentifierComparer;
                    }
                    public class ComparerClasses
                    {
                        public class CompareDateTime : IComparer<AuditWrapper>
                        {
                            public int Compare(AuditWrapper a, AuditWrapper b)
                            {
                                // Orders first by the date of the new rows.
                                int dateDayCompare = NORMETOObject.CompareDate().Compare(a.newEtc, b.newEtc);
                                // Different dates decide the order without looking at the pairs.
                                if (dateDayCompare != 0) return dateDayCompare;
                                // On the same date, orders by the new pair's clock-in time; both
                                // wrappers need a newTc with a clock-in, because .Value is read
                                // directly.
                                return DateTimeHelpers.CompareTimeNullable().Compare(a.newTc.ClockInTime.Value, b.newTc.ClockInTime.Value);
                            }
                        }
                        public class CompareEtcIdentifier : IComparer<AuditWrapper>
                        {
                            public int Compare(AuditWrapper a, AuditWrapper b)
                            {
                                // Orders by the identifiers of the new rows only.
                                return NORMETOObject.CompareIdentifier().Compare(a.newEtc, b.newEtc);
                            }
                        }
                    }
                }
            #endregion AuditWrapper
        #endregion Internal Classes
    }
}
