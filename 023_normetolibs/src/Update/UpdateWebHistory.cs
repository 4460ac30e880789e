using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.Update
{
    /// <summary>
    /// Update_web_history entry.
    /// Must change SqlColumnListStatic if member variables change.
    /// </summary>
    [Serializable]
    public class UpdateWebHistory : NORMETOObject
    {
        #region Member Variables

        #region Table Columns Member Variables

        //  gartelix_id varchar(50) DEFAULT NULL,
        [XmlIgnore]
        public int? gartelixId;

        //  computer_name varchar(255) DEFAULT NULL,
        [XmlIgnore]
        public string computerName;

        //  app_type tinyint(1) DEFAULT NULL,
        [XmlIgnore]
        public RensaFen.Application appType;

        //  info_table_number bigint(20) DEFAULT NULL,
        [XmlIgnore]
        public long? infoTableNumber;

        //  info_id bigint(20) DEFAULT NULL,
        [XmlIgnore]
        public long? infoId;

        //  complete tinyint(1) DEFAULT NULL,
        [XmlIgnore]
        public bool? complete;

        //  version varchar(30) DEFAULT NULL,
        [XmlIgnore]
        public string version;

        //  version_number bigint(20) DEFAULT NULL,
        [XmlIgnore]
        public long? versionNumber;

        //  version_other varchar(30) DEFAULT NULL,
        [XmlIgnore]
        public string versionOther;

        //  error tinyint(1) DEFAULT NULL,
        [XmlIgnore]
        public bool? error;

        //  error_log text DEFAULT NULL,
        [XmlIgnore]
        public string errorLog;

        //  pre_uninstall tinyint(1) DEFAULT NULL,
        [XmlIgnore]
        public bool? preUninstall;

        //  action_type tinyint(1) DEFAULT NULL,
        [XmlIgnore]
        public ActionType? actionType;

        #endregion Table Columns Member Variables

        #endregion Member Variables

        #region Code

        /// <summary>
        /// Constructor.
        /// </summary>
        public UpdateWebHistory() : base(RensaFen.DatabaseLocation.Web,
                                         NORMETO_SSH_DB.ExternalDB.PatientPortal)
        {
            #region Original

            // Set dynamic settings.
            if(RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
            {
                // In production the entry goes to DatabaseLocation.Local with no external database.
                // Elsewhere, the HIE flag switches it to HieDB. Without that flag, the
                // PatientPortal settings from the base constructor stay. ObjectSqlHandler and
                // ListContainer repeat this choice; the three must stay the same, or entries and
                // their handlers will read and write different databases.
                this.dbLoc = RensaFen.DatabaseLocation.Local;
                this.externalDb = null;
            }
            else
            {
                if(RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
                {
                    this.dbLoc = RensaFen.DatabaseLocation.Web;
                    this.externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
                }
            }

            #endregion Original
        }//end constructor

        #region Override Functions

        /// <summary>
        /// Function to output a String representation of this object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Output looks like "normeto.libs.Update.UpdateWebHistory[id(3-42), info(5-7),
            // appType(...), complete(True), version(1.2), version#(120), error(False)]". The id
            // part uses sourceTableNumber, and null or empty parts are left out.
            sb.Append("normeto.libs.Update.UpdateWebHistory[");
            if(this.id != null) { sb.Append("id(" + this.sourceTableNumber.ToString() + "-" + this.id.Value.ToString() + ")"); }
            // info is shown only when both infoTableNumber and infoId are set.
            if(this.infoTableNumber != null
                && this.infoId != null)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("info(" + this.infoTableNumber.Value.ToString() + "-" + this.infoId.Value.ToString() + ")");
            }

            if(sb.Length > 0) { sb.Append(", "); }
            sb.Append("appType(" + this.appType.ToString() + ")");
            if(this.complete != null)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("complete(" + this.complete.Value.ToString() + ")");
            }

            if(string.IsNullOrEmpty(this.version) == false)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("version(" + this.version + ")");
            }

            if(this.versionNumber != null)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("version#(" + this.versionNumber.Value.ToString() + ")");
            }

            if(string.IsNullOrEmpty(this.versionOther) == false)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("versionOther(" + this.versionOther + ")");
            }

            if(this.error != null)
            {
                if(sb.Length > 0) { sb.Append(", "); }
                sb.Append("error(" + this.error.Value.ToString() + ")");
            }

            // gartelixId, computerName, errorLog, preUninstall and actionType are not part of the
            // text.
            sb.Append("]");
            return sb.ToString();
        }//end ToString
        
        /// <summary>
        /// Function to copy the specified object's data into this object.
        /// </summary>
        /// <param name="source"></param>
        public sealed override void Copy(NORMETOObject source)
        {
            // A null source or one of another type is ignored without error. Otherwise the copy
            // includes the id (copyId true) and is not partial.
            if(source == null || source is UpdateWebHistory == false) { return; }
            this.Copy((UpdateWebHistory)source, true, false);
        }//end Copy

        /// <summary>
        /// Function to copy the specified object's data into this object.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="copyId"></param>
        /// <param name="partialClone">
        /// True to only copy a subset of elements that are needed for data streaming and keep current intialized 
        /// values for all other member variables.
        /// </param>
        public override void Copy(NORMETOObject source,
                                  bool copyId,
                                  bool partialClone)
        {
            if(source == null || source is UpdateWebHistory == false) { return; }
            this.Copy((UpdateWebHistory)source, copyId, partialClone);
        }//end Copy

        /// <summary>
        /// Function to copy the specified object's data into this object.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="copyId"></param>
        /// <param name="partialClone">
        /// True to only copy a subset of elements that are needed for data streaming and keep current intialized 
        /// values for all other member variables.
        /// </param>
        public virtual void Copy(UpdateWebHistory source,
                                 bool copyId,
                                 bool partialClone)
        {
            if(source == null) { return; }
            // Every column member is copied, and then the base copy runs with the same copyId and
            // partialClone flags.
            this.gartelixId = source.gartelixId;
            this.computerName = source.computerName;
            this.appType = source.appType;
            this.infoTableNumber = source.infoTableNumber;
            this.infoId = source.infoId;
            this.complete = source.complete;
            this.version = source.version;
            this.versionNumber = source.versionNumber;
            this.versionOther = source.versionOther;
            this.error = source.error;
            this.errorLog = source.errorLog;
            this.preUninstall = source.preUninstall;
            this.actionType = source.actionType;

            // partialClone and copyId affect only the base fields; the members above are always
            // copied.
            this.BaseCopy(source, copyId, partialClone);
        }//end Copy

        /// <summary>
        /// Function to override Object.GetHashCode() to return the identifier that uniquely identifies this object.
        /// Returns same value as BaseGetHashCode().
        /// IMPORTANT: This function should be defined the same way as CompareDefault() and 
        /// NORMETOObject.Equals(NORMETOObject,NORMETOObject).
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equals requires the base fields to match, so equal objects also share the base hash.
            // This keeps Equals and GetHashCode consistent as long as the base pair is.
            return this.BaseGetHashCode();
        }//end GetHashCode

        /// <summary>
        /// Function to override Object.Equals() and determine if 2 objects are equal by comparing all defining 
        /// elements of this object class.
        /// IMPORTANT: This function should be defined the same way as CompareDefault().
        /// </summary>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // An object of any other type is never equal. A null argument is handled the same way.
            if(obj == null
                || obj is UpdateWebHistory == false) { return false; }
            else { return this.Equals((UpdateWebHistory)obj); }
        }//end Equals

        /// <summary>
        /// Function to determine if 2 objects are equal by comparing all defining elements of this object class.
        /// IMPORTANT: This function should be defined the same way as CompareDefault().
        /// </summary> 
        /// <returns></returns>
        public bool Equals(UpdateWebHistory other)
        {
            if(other == null) { return false; }
            else { return UpdateWebHistory.Equals(this, other); }
        }//end Equals

        /// <summary>
        /// Function to determine if 2 objects are equal by comparing all defining elements of this object class.
        /// IMPORTANT: This function should be defined the same way as CompareDefault().
        /// </summary> 
        /// <returns></returns>
        public static bool Equals(UpdateWebHistory a,
                                  UpdateWebHistory b)
        {
            // Two nulls are equal and one null is not. Otherwise every column member must match
            // before the base fields are compared.
            if(a == null && b == null) { return true; }
            else if((a == null && b != null)
                    || (a != null && b == null)) { return false; }
            else if(object.Equals(a.gartelixId, b.gartelixId) == false) { return false; }
            else if(string.Equals(a.computerName, b.computerName) == false) { return false; }
            else if(object.Equals(a.appType, b.appType) == false) { return false; }
            else if(object.Equals(a.infoTableNumber, b.infoTableNumber) == false) { return false; }
            else if(object.Equals(a.infoId, b.infoId) == false) { return false; }
            else if(object.Equals(a.complete, b.complete) == false) { return false; }
            else if(string.Equals(a.version, b.version) == false) { return false; }
            else if(object.Equals(a.versionNumber, b.versionNumber) == false) { return false; }
            else if(string.Equals(a.versionOther, b.versionOther) == false) { return false; }
            else if(object.Equals(a.error, b.error) == false) { return false; }
            else if(string.Equals(a.errorLog, b.errorLog) == false) { return false; }
            else if(object.Equals(a.preUninstall, b.preUninstall) == false) { return false; }
            else if(object.Equals(a.actionType, b.actionType) == false) { return false; }
            else { return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b); }
        }//end Equals 

        #endregion Override Functions

        #region Static/Helper Functions

        /// <summary>
        /// Function to update web and local history information upon update failure.
        /// Updates failedUpdatingWeb to local update_history.
        /// </summary>
        /// <param name="updateWebHistory"></param>
        /// <param name="updateLocalHistory"></param>
        /// <param name="errorTracker"></param>
        public static void updateApps_Failed(UpdateWebHistory updateWebHistory,
                                             UpdateLocalHistory updateLocalHistory,
                                             NORMETOErrorTracker errorTracker)
        {
            // Same as the four-argument overload with failedUpdatingWeb false, so both the local
            // and the web entries are updated.
            updateApps_Failed(false, updateWebHistory, updateLocalHistory, errorTracker);
        }//end updateApps_Failed

        /// <summary>
        /// Function to update web and local history information upon update failure.
        /// Updates failedUpdatingWeb to local update_history.
        /// </summary>
        /// <param name="failedUpdatingWeb"></param>
        /// <param name="updateWebHistory"></param>
        /// <param name="updateLocalHistory"></param>
        /// <param name="errorTracker"></param>
        public static void updateApps_Failed(bool failedUpdatingWeb,
                                             UpdateWebHistory updateWebHistory,
                                             UpdateLocalHistory updateLocalHistory,
                                             NORMETOErrorTracker errorTracker)
        {
            // Without an error tracker nothing is written, not even the failedUpdatingWeb flag.
            if(errorTracker == null) { return; }
            
            // Update local history.
            if(updateLocalHistory != null)
            {
                // The error flag is only ever set to true here, never cleared, so an earlier error
                // stays recorded.
                if(errorTracker.ContainsFatalError) { updateLocalHistory.error = true; }
                if(string.IsNullOrEmpty(errorTracker.ErrorMsg) == false)
                {
                    // New messages are appended with ", " between them. For example, an existing
                    // "disk full" plus a new "timeout" gives "disk full, timeout". An existing
                    // empty log takes the message with no leading separator.
                    if(updateLocalHistory.errorLog == null) { updateLocalHistory.errorLog = errorTracker.ErrorMsg; }
                    else
                    {
                        if(updateLocalHistory.errorLog.Length > 0) { updateLocalHistory.errorLog += ", "; }
                        updateLocalHistory.errorLog += errorTracker.ErrorMsg;
                    }
                }

                if(failedUpdatingWeb) { updateLocalHistory.failedUpdatingWeb = true; }
                // The local entry is saved before the web entry is touched, so the local record
                // holds the failure even if the web write fails.
                updateLocalHistory.sqlUpdate(false);
            }

            // Update web hsitory.
            if(updateWebHistory != null
                && failedUpdatingWeb == false)
            {
                if(errorTracker.ContainsFatalError) { updateWebHistory.error = true; }
                if(string.IsNullOrEmpty(errorTracker.ErrorMsg) == false)
                {
                    if(updateWebHistory.errorLog == null) { updateWebHistory.errorLog = errorTracker.ErrorMsg; }
                    else
                    {
                        if(updateWebHistory.errorLog.Length > 0) { updateWebHistory.errorLog += ", "; }
                        updateWebHistory.errorLog += errorTracker.ErrorMsg;
                    }
                }

                // The result of sqlUpdate is not checked; a failed web write leaves no trace in
                // this method.
                updateWebHistory.sqlUpdate(false);
            }
        }//end updateApps_Failed

        #endregion Static/Helper Functions

        #region TableAttributes

        /// <summary>
        /// The name of the table in the database.
        /// </summary>
        public override string TableName
        {
            get { return "update_web_history"; }
        }//end TableName

        // Attributes are listed in same order as they appear in the database.
        // Each index corresponds to the list created in getSqlValueList and getSqlColumnList
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Existing columns that match the table in the database for this class.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if(UpdateWebHistory.sqlColumnList_isInit == false)
                {
                    lock(UpdateWebHistory.sqlColumnList_lockObj)
                    {
                        // Checked again under the lock because another thread may have built the
                        // list while this one waited.
                        if(UpdateWebHistory.sqlColumnList_isInit == false)
                        {
                            UpdateWebHistory.sqlColumnList = new List<SqlColumn>();
                            UpdateWebHistory.sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            UpdateWebHistory.sqlColumnList.AddRange(
                                new List<SqlColumn>()
                                {
                                    new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
                                    new SqlColumn("computer_name", SqlColumn.DataType.String),
                                    new SqlColumn("app_type", SqlColumn.DataType.Int32),
                                    new SqlColumn("info_table_number", SqlColumn.DataType.Int64),
                                    new SqlColumn("info_id", SqlColumn.DataType.Int64),
                                    new SqlColumn("complete", SqlColumn.DataType.Bool),
                                    new SqlColumn("version", SqlColumn.DataType.String),
                                    new SqlColumn("version_number", SqlColumn.DataType.Int64),
                                    new SqlColumn("version_other", SqlColumn.DataType.String),
                                    new SqlColumn("error", SqlColumn.DataType.Bool),
                                    new SqlColumn("error_log", SqlColumn.DataType.String),
                                    new SqlColumn("pre_uninstall", SqlColumn.DataType.Bool),
                                    new SqlColumn("action_type", SqlColumn.DataType.Int32),
                                });

                            // The combined list, base columns included, is sorted by name with
                            // CompareName. Its order is therefore by name, not the order the
                            // columns are declared here or in the table. Every lookup in this
                            // class uses the same CompareName comparer.
                            ValneVo.Sort(ref UpdateWebHistory.sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after the list is built and sorted. A caller
                            // that sees true outside the lock gets the finished list, and a second
                            // caller inside the lock skips the rebuild.
                            UpdateWebHistory.sqlColumnList_isInit = true;
                        }
                    }
                }

                return UpdateWebHistory.sqlColumnList;
            }
        }//end SqlColumnListStatic

        /// <summary>
        /// Existing columns that match the table in the database for this class.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return UpdateWebHistory.SqlColumnListStatic; }
        }//end SqlColumnList

        /// <summary>
        /// Function to set the member variable from the SqlColumnValue.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="colVal"></param>
        public override void setMemberFromSqlValue(SqlColumn col,
                                                   SqlColumnValue colVal)
        {
            switch(col.name)
            {
                // These unboxing casts need the value boxed as exactly the member's type, or null.
                // An int? member cannot be read from a boxed long, and doing so throws
                // InvalidCastException.
                case "gartelix_id": { this.gartelixId = (int?)colVal.value; break; }
                case "computer_name": { this.computerName = (string)colVal.value; break; }
                case "app_type":
                {
                    // Only a boxed int is converted. NULL or a value of any other boxed type
                    // leaves appType as Application.None instead of throwing.
                    if(colVal.value != null
                        && colVal.value is int)
                    {
                        this.appType = (RensaFen.Application)((int)colVal.value);
                    }
                    else { this.appType = RensaFen.Application.None; }
                    break;
                }
                case "info_table_number": { this.infoTableNumber = (long?)colVal.value; break; }
                case "info_id": { this.infoId = (long?)colVal.value; break; }
                case "complete": { this.complete = (bool?)colVal.value; break; }
                case "version": { this.version = (string)colVal.value; break; }
                case "version_number": { this.versionNumber = (long?)colVal.value; break; }
                case "version_other": { this.versionOther = (string)colVal.value; break; }
                case "error": { this.error = (bool?)colVal.value; break; }
                case "error_log": { this.errorLog = (string)colVal.value; break; }
                case "pre_uninstall": { this.preUninstall = (bool?)colVal.value; break; }
                case "action_type":
                {
                    // NULL or a non-int value gives ActionType.None, not a null actionType. A row
                    // read back this way then passes the actionType.Value calls in the SQL
                    // methods.
                    if(colVal.value != null 
                        && colVal.value is int)
                    {
                        this.actionType = (ActionType)((int)colVal.value);
                    }
                    else { this.actionType = ActionType.None; }
                    break; 
                }
                // Every column not named above, such as id and insert_guid, is handed to the base
                // class.
                default: { this.setBaseMemberFromSqlValue(col, colVal); break; }
            }
        }//end setMemberFromSqlValue

        /// <summary>
        /// Function to get all SqlQueryConditions that define this object.
        /// IMPORTANT:
        /// -Pass in a reference to a SqlQueryConditionCollection object as forceAll may not be false for the final 
        /// object.
        /// -Any values not retrieved will cause the base class to use the member variables associated with the columns.
        /// For example, in the case of a Select, if not every column is accounted for, the object from database will not
        /// be able to be compared to this object because the member variables will not be updated.
        /// -If this is a complex object and this object contains another Sql object as a member variable, that other 
        /// Sql object's getDerivedSqlValues should be called and the SqlQueryConditions collection combined to retrieve
        /// every column from the database.
        /// </summary>
        /// <param name="sqlActionType"></param>
        /// <param name="queryCondColl"></param>
        /// <param name="forceAll">
        /// True to add all columns.  False to allow base objects to add columns in situation as specified in the 
        /// implementing class.
        /// </param>
        /// <param name="idNotIncluded">
        /// True/False flag tells this function if the ID column is currently included in the SqlColumnCollection.
        /// </param>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType,
                                                 ref SqlQueryConditionCollection queryCondColl, 
                                                 bool forceAll, 
                                                 bool idNotIncluded = false)
        {
            if(queryCondColl == null) { queryCondColl = new SqlQueryConditionCollection(); }
            // The identifying columns are sent on Insert and Update, and on a Select only when the
            // id is not already part of the query. pre_uninstall is not among them; the handler's
            // update_preUninstall_true and update_preUninstall_false set it directly.
            if((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), 
                                                                    this.SqlColumnList, 
                                                                    SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.gartelixId)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                // appType is stored by its enum value as an int, so renumbering
                // RensaFen.Application changes the meaning of rows already stored.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.appType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_table_number"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoTableNumber)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_id"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoId)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.version)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionNumber)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_other"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionOther)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.error)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), 
                                                          this.SqlColumnList, 
                                                          SqlColumn.CompareName());
                // actionType.Value throws InvalidOperationException when actionType is null. An
                // entry must have an action type before it is inserted, updated or selected
                // without an id.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.actionType.Value)));
            }//end if 

            // complete and error_log are written on Insert and Update only, so a Select built from
            // this object does not filter on them.
            if(sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.complete)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error_log"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.errorLog)));
            }//end if
        }//end getDerivedSqlValues

        /// <summary>
        /// Function to get the list of sql columns to be used for inserting unique db entry based on this object.
        /// </summary>
        /// <param name="colColl"></param>
        /// <param name="condColl"></param>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl,
                                               ref SqlQueryConditionCollection condColl)
        {
            // Only the id column is selected. The conditions use the identifying columns from
            // getDerivedSqlValues, minus complete and error_log, plus insert_guid.
            colColl = new SqlColumnCollection();
            SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"),
                                                                UpdateWebHistory.SqlColumnListStatic,
                                                                SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.gartelixId)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.appType)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_table_number"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoTableNumber)));
            
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_id"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.infoId)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.version)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionNumber)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_other"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.versionOther)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.error)));

            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            // Same rule as in getDerivedSqlValues: a null actionType throws here, before any query
            // runs.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.actionType.Value)));
            
            // insert_guid tells apart rows whose other identifying values are identical, so the id
            // lookup finds the row inserted by this instance. complete and error_log are not
            // matched, so later changes to them do not affect this lookup.
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), 
                                                      UpdateWebHistory.SqlColumnListStatic, 
                                                      SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
        }//end getSqlSelectIdColumnInfo

        #endregion TableAttributes

        #region ObjectSqlHandler

        /// <summary>
        /// Sql object for this entry.
        /// </summary>
        public class ObjectSqlHandler : NORMETOObjectSqlHandler<UpdateWebHistory>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            public ObjectSqlHandler() : base(RensaFen.DatabaseLocation.Web, 
                                             NORMETO_SSH_DB.ExternalDB.PatientPortal, 
                                             null)
            {
                #region Original

                // Set dynamic settings.
                if(RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                {
                    // Must match the database choice in the UpdateWebHistory constructor and in
                    // ListContainer.
                    this.dbLoc = RensaFen.DatabaseLocation.Local;
                    this.externalDb = null;
                }
                else
                {
                    if(RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
                    {
                        this.dbLoc = RensaFen.DatabaseLocation.Web;
                        this.externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
                    }
                }

                #endregion Original
            }//end constructor

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="dbLoc"></param>
            /// <param name="externalDb"></param>
            public ObjectSqlHandler(RensaFen.DatabaseLocation dbLoc,
                                    NORMETO_SSH_DB.ExternalDB? externalDb) : base(dbLoc, externalDb, null) { }//end constructor

            /// <summary>
            /// Function to update pre_uninstall to 1.
            /// </summary>
            /// <param name="gartelixId"></param>
            /// <param name="appType"></param>
            /// <param name="computerName"></param>
            /// <returns></returns>
            public bool update_preUninstall_true(int gartelixId, 
                                                 RensaFen.Application appType,
                                                 string computerName)
            {
                SqlQueryConditionCollection colColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"),
                                                                    UpdateWebHistory.SqlColumnListStatic,
                                                                    SqlColumn.CompareName());
                colColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), 
                                                          UpdateWebHistory.SqlColumnListStatic, 
                                                          SqlColumn.CompareName());
                // Groups 0 and 1 are AND'd. Group 0 matches computer_name = computerName or
                // computer_name IS NULL, so rows saved without a computer name at this site and
                // app type are also flagged. Group 1 limits the update to rows whose pre_uninstall
                // is false or NULL, so rows already flagged are not rewritten.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName), 
                                                         SqlQueryCondition.Operator.EqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or, 
                                                         null), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 0, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or, 
                                                         null), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 0, 2 });

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false), 
                                                         SqlQueryCondition.Operator.EqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or, 
                                                         null), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 1, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or, 
                                                         null), 
                                                         SqlQueryCondition.ConjunctionOperator.And,
                                                         new List<int?> { 1, 2 });

                // Returns the result of the base update. The new value goes in colColl and the row
                // filter in condColl.
                return this.update(null, colColl, condColl);
            }//end update_preUninstall_true

            /// <summary>
            /// Function to update pre_uninstall to 0.
            /// </summary>
            /// <param name="gartelixId"></param>
            /// <param name="appType"></param>
            /// <param name="computerName"></param>
            /// <returns></returns>
            public bool update_preUninstall_false(int gartelixId, 
                                                  RensaFen.Application appType,
                                                  string computerName)
            {
                SqlQueryConditionCollection colColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"),
                                                                    UpdateWebHistory.SqlColumnListStatic,
                                                                    SqlColumn.CompareName());
                colColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), 
                                                          UpdateWebHistory.SqlColumnListStatic, 
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), 
                                                          UpdateWebHistory.SqlColumnListStatic, 
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), 
                                                          UpdateWebHistory.SqlColumnListStatic, 
                                                          SqlColumn.CompareName());
                // Here computer_name must equal computerName exactly and pre_uninstall must be
                // true. Unlike update_preUninstall_true, rows with a NULL computer_name are not
                // matched, so they keep pre_uninstall set after this call.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"), 
                                                          UpdateWebHistory.SqlColumnListStatic, 
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                // Returns the result of the base update. pre_uninstall is both set to false and
                // required to be true, so only flagged rows change.
                return this.update(null, colColl, condColl);
            }//end update_preUninstall_false
        }//end ObjectSqlHandler

        #endregion ObjectSqlHandler

        #region ObjectContainer

        #region Comparing Functions

        #region Compare Protocol Classes

        /// <summary>
        /// Class to compare 2 objects on gartelix_id.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public ComparerClasses() { }//end constructor

            /// <summary>
            /// Object to compare 2 UpdateWebHistory objects on gartelix_id.
            /// </summary>
            public class CompareGartelixId : IComparer<UpdateWebHistory>
            {
                /// <summary>
                /// Function to compare 2 UpdateWebHistory objects on gartelix_id.
                /// </summary>
                /// <param name="a"></param>
                /// <param name="b"></param>
                /// <returns></returns>
                public int Compare(UpdateWebHistory a, UpdateWebHistory b)
                {
                    return UpdateWebHistory.ComparerClasses.CompareGartelixId.CompareStatic(a, b);
                }//end Compare

                /// <summary>
                /// Function to compare 2 objects on gartelix_id.
                /// </summary>
                /// <param name="a"></param>
                /// <param name="b"></param>
                /// <returns></returns>
                public static int CompareStatic(UpdateWebHistory a, UpdateWebHistory b)
                {
                    // A missing gartelix_id sorts before any value. For example, ids null, 7 and 3
                    // sort as null, 3, 7. Both arguments must be non-null entries, or this throws
                    // NullReferenceException.
                    if(a.gartelixId.HasValue == false)
                    {
                        if(b.gartelixId.HasValue == false) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if(b.gartelixId.HasValue == false) { return 1; }
                        return a.gartelixId.Value.CompareTo(b.gartelixId.Value);
                    }
                }//end CompareStatic

                //End Object
            }//end CompareGartelixId

            /// <summary>
            /// Object to compare 2 UpdateWebHistory objects on version_number.
            /// </summary>
            public class CompareVersionNumber : IComparer<UpdateWebHistory>
            {
                /// <summary>
                /// Function to compare 2 UpdateWebHistory objects on version_number.
                /// </summary>
                /// <param name="a"></param>
                /// <param name="b"></param>
                /// <returns></returns>
                public int Compare(UpdateWebHistory a, UpdateWebHistory b)
                {
                    return UpdateWebHistory.ComparerClasses.CompareVersionNumber.CompareStatic(a, b);
                }//end Compare

                /// <summary>
                /// Function to compare 2 objects on version_number.
                /// </summary>
                /// <param name="a"></param>
                /// <param name="b"></param>
                /// <returns></returns>
                public static int CompareStatic(UpdateWebHistory a, UpdateWebHistory b)
                {
                    // A missing version_number sorts before any value, as in CompareGartelixId.
                    // Both arguments must be non-null entries.
                    if(a.versionNumber.HasValue == false)
                    { 
                        if(b.versionNumber.HasValue == false) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if(b.versionNumber.HasValue == false) { return 1; }
                        else { return NORMETOLong.CompareNormal().Compare(a.versionNumber.Value, b.versionNumber.Value); }
                    }
                }//end CompareStatic

                //End Object
            }//end CompareVersionNumber
        }//end Comparing Protocol Classes

        #endregion Compare Protocol Classes

        /// <summary>
        /// Object to compare 2 objects based on gartelix_id.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<UpdateWebHistory> GartelixIdComparer = null;

        /// <summary>
        /// Function to compare 2 objects on gartelix_id.
        /// </summary>
        /// <returns></returns>
        public static IComparer<UpdateWebHistory> CompareGartelixId()
        {
            // Created on first use without a lock. A race can create two instances, but the
            // comparer holds no state, so either one gives the same ordering.
            if(UpdateWebHistory.GartelixIdComparer == null) { UpdateWebHistory.GartelixIdComparer = new ComparerClasses.CompareGartelixId(); }
            return UpdateWebHistory.GartelixIdComparer;
        }//end CompareGartelixId

        /// <summary>
        /// Object to compare 2 objects on version_number.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<UpdateWebHistory> VersionNumberComparer = null;

        /// <summary>
        /// Function to compare 2 objects on version_number.
        /// </summary>
        /// <returns></returns>
        public static IComparer<UpdateWebHistory> CompareVersionNumber()
        {
            // Created on first use without a lock. A race can create two instances, but the
            // comparer holds no state, so either one gives the same ordering.
            if(UpdateWebHistory.VersionNumberComparer == null) { UpdateWebHistory.VersionNumberComparer = new ComparerClasses.CompareVersionNumber(); }
            return UpdateWebHistory.VersionNumberComparer;
        }//end CompareVersionNumber

        #endregion Comparing Functions

        /// <summary>
        /// Object to hold a set of objects of this class.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<UpdateWebHistory>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            public ListContainer() : base(RensaFen.DatabaseLocation.Web,
                                          NORMETO_SSH_DB.ExternalDB.PatientPortal,
                                          null)
            {
                #region Original

                // Set dynamic settings.
                if(RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                {
                    // Must match the database choice in the UpdateWebHistory constructor and in
                    // ObjectSqlHandler.
                    this.dbLoc = RensaFen.DatabaseLocation.Local;
                    this.externalDb = null;
                }
                else
                {
                    if(RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
                    {
                        this.dbLoc = RensaFen.DatabaseLocation.Web;
                        this.externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
                    }
                }

                #endregion Original
            }//end constructor

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="dbLoc"></param>
            /// <param name="externalDb"></param>
            public ListContainer(RensaFen.DatabaseLocation dbLoc,
                                 NORMETO_SSH_DB.ExternalDB? externalDb) : base(dbLoc, externalDb, null) { }//end constructor

            /// <summary>
            /// Function to do a Sql select with the supplied information and get all complete or not complete 
            /// uninstall entries.
            /// If a list of versions is supplied, only entries in that list are returned.
            /// </summary>
            /// <param name="id"></param>
            /// <param name="gartelixId"></param>
            /// <param name="appType"></param>
            /// <param name="infoTableNumber"></param>
            /// <param name="infoId"></param>
            /// <param name="pass"></param>
            /// <param name="version"></param>
            /// <param name="versionNumber"></param>
            /// <param name="bwWrap"></param>
            /// <returns></returns>
            public bool select(long? id, 
                               int? gartelixId, 
                               RensaFen.Application? appType,
                               long? infoTableNumber,
                               long? infoId,
                               bool pass, 
                               string version, 
                               long? versionNumber, 
                               ThreadWrapper bwWrap)
            {
                // A null gartelixId becomes a null list, which the list overload treats as "no
                // site filter".
                return this.select(id,
                                   gartelixId.HasValue ? new List<int> { gartelixId.Value } : null, 
                                   appType,
                                   infoTableNumber,
                                   infoId,
                                   pass, 
                                   version,
                                   versionNumber,
                                   bwWrap);
            }//end select

            /// <summary>
            /// Function to do a Sql select with the supplied information and get all complete or not complete 
            /// uninstall entries.
            /// If a list of versions is supplied, only entries in that list are returned.
            /// </summary>
            /// <param name="id"></param>
            /// <param name="gartelixIdList"></param>
            /// <param name="appType"></param>
            /// <param name="infoTableNumber"></param>
            /// <param name="infoId"></param>
            /// <param name="pass"></param>
            /// <param name="version"></param>
            /// <param name="versionNumber"></param>
            /// <param name="bwWrap"></param>
            /// <returns></returns>
            public bool select(long? id, 
                               List<int> gartelixIdList, 
                               RensaFen.Application? appType,
                               long? infoTableNumber,
                               long? infoId,
                               bool pass,
                               string version, 
                               long? versionNumber, 
                               ThreadWrapper bwWrap)
            {
                // Every column is selected so each returned entry is fully populated.
                SqlColumnCollection colColl =
                    new SqlColumnCollection(ValneVo.getNewList(UpdateWebHistory.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col = null;

                if(id != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id.Value)));
                }

                // A null or empty list adds no gartelix_id filter, so rows from every site are
                // considered.
                if(ValneVo.NotNullOrEmpty(gartelixIdList))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    List<object> gartelixIdList_obj = 
                        ListUtil.convertListToListOfObject<object>(gartelixIdList);
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixIdList_obj), 
                                                             SqlQueryCondition.Operator.In));
                }

                if(appType != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType.Value)));
                }

                if(infoTableNumber != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_table_number"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber.Value)));
                }

                if(infoId != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_id"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId.Value)));
                }

                // Groups 0, 1 and 2 are each OR'd inside and AND'd with each other and with the
                // plain conditions above. With pass, a row needs complete = true and an error that
                // is NULL or false. Without pass, it needs complete = false or error = true. A row
                // with complete NULL and error NULL or false matches neither, so it never comes
                // back from either call.
                if(pass)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), 
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                             SqlQueryCondition.Operator.Is, 
                                                             SqlQueryCondition.ConjunctionOperator.Or),
                                       SqlQueryCondition.ConjunctionOperator.And,
                                       new List<int?> { 0, 1 });
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false), 
                                                             SqlQueryCondition.Operator.EqualTo, 
                                                             SqlQueryCondition.ConjunctionOperator.Or), 
                                                             SqlQueryCondition.ConjunctionOperator.And,
                                                             new List<int?> { 0, 2 });
                }
                else
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false), 
                                                             SqlQueryCondition.Operator.EqualTo, 
                                                             SqlQueryCondition.ConjunctionOperator.Or),
                                       SqlQueryCondition.ConjunctionOperator.And,
                                       new List<int?> { 0, 1 });

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"), 
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), 
                                                             SqlQueryCondition.Operator.EqualTo, 
                                                             SqlQueryCondition.ConjunctionOperator.Or),
                                       SqlQueryCondition.ConjunctionOperator.And,
                                       new List<int?> { 0, 2 });
                }

                // Only null skips the filter. An empty string still filters on version = "".
                if(version != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, version)));
                }

                if(versionNumber != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber.Value)));
                }

                // Exclude pre-uninstallations.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                // pre_uninstall != true alone would drop rows where the column is NULL, because a
                // NULL comparison is never true in SQL. The IS NULL alternative in the same group
                // keeps those rows. Group 1 therefore means "not flagged as a pre-uninstall".
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), 
                                                         SqlQueryCondition.Operator.NotEqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 1, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 1, 2 });

                // Exclude uninstallations.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                // Group 2 keeps every row whose action_type is not Uninstall, including rows with
                // no action_type. The IS NULL branch is needed for the same NULL reason as group
                // 1.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)ActionType.Uninstall), 
                                                         SqlQueryCondition.Operator.NotEqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or),
                                                         SqlQueryCondition.ConjunctionOperator.And,
                                                         new List<int?> { 2, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And,
                                                         new List<int?> { 2, 2 });

                return this.sqlSelect(null, colColl, condColl, false, bwWrap);
            }//end select

            /// <summary>
            /// Function to do a Sql select with the supplied information and get all complete or not complete installation 
            /// and update entries.  Not for computer name.
            /// If a list of gartelix ids is supplied, only entries in that list are returned.
            /// </summary>
            /// <param name="gartelixId"></param>
            /// <param name="appType"></param>
            /// <param name="infoTableNumber"></param>
            /// <param name="infoId"></param>
            /// <param name="pass"></param>
            /// <param name="versionNumber"></param>
            /// <param name="versionNumberOperator"></param>
            /// <param name="groupByCpmidAndVersionNumber"></param>
            /// <param name="bwWrap"></param>
            /// <returns></returns>
            public bool select(int? gartelixId,
                               RensaFen.Application? appType,
                               long? infoTableNumber,
                               long? infoId,
                               bool pass, 
                               long? versionNumber,
                               SqlQueryCondition.Operator? versionNumberOperator,
                               bool groupByCpmidAndVersionNumber,
                               ThreadWrapper bwWrap)
            {
                // A null gartelixId becomes a null list, which the list overload treats as "no
                // site filter".
                return this.select(gartelixId.HasValue ? new List<int> { gartelixId.Value } : null,
                                   appType,
                                   infoTableNumber,
                                   infoId,
                                   pass,
                                   versionNumber,
                                   versionNumberOperator,
                                   groupByCpmidAndVersionNumber,
                                   bwWrap);
            }//end select

            /// <summary>
            /// Function to do a Sql select with the supplied information and get all complete or not complete installation 
            /// and update entries.  Not for computer name.
            /// If a list of gartelix ids is supplied, only entries in that list are returned.
            /// </summary>
            /// <param name="gartelixIdList"></param>
            /// <param name="appType"></param>
            /// <param name="infoTableNumber"></param>
            /// <param name="infoId"></param>
            /// <param name="pass"></param>
            /// <param name="versionNumber"></param>
            /// <param name="versionNumberOperator"></param>
            /// <param name="groupByCpmidAndVersionNumber"></param>
            /// <param name="bwWrap"></param>
            /// <returns></returns>
            public bool select(List<int> gartelixIdList,
                               RensaFen.Application? appType,
                               long? infoTableNumber,
                               long? infoId,
                               bool pass, 
                               long? versionNumber,
                               SqlQueryCondition.Operator? versionNumberOperator,
                               bool groupByCpmidAndVersionNumber,
                               ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl =
                    new SqlColumnCollection(ValneVo.getNewList(UpdateWebHistory.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col = null;
                SqlColumn col_cpmid = null;
                SqlColumn col_versionNumber = null;

                // A null or empty list adds no gartelix_id filter, so every site is searched.
                // There is no computer_name filter either, so rows from all computers of a site
                // are returned.
                if(ValneVo.NotNullOrEmpty(gartelixIdList))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    List<object> gartelixIdList_obj = 
                        ListUtil.convertListToListOfObject<object>(gartelixIdList);
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixIdList_obj), 
                                                             SqlQueryCondition.Operator.In));
                }

                if(appType != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType.Value)));
                }

                if(infoTableNumber != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_table_number"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoTableNumber.Value)));
                }

                if(infoId != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("info_id"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, infoId.Value)));
                }

                // Same pass and fail split as the other select. A row with complete NULL and error
                // not true is returned by neither setting of pass.
                if(pass)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                             SqlQueryCondition.Operator.Is, 
                                                             SqlQueryCondition.ConjunctionOperator.Or), 
                                                             SqlQueryCondition.ConjunctionOperator.And, 
                                                             new List<int?> { 0, 1 });
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false), 
                                                             SqlQueryCondition.Operator.EqualTo, 
                                                             SqlQueryCondition.ConjunctionOperator.Or,
                                                             null), 
                                                             SqlQueryCondition.ConjunctionOperator.And, 
                                                             new List<int?> { 0, 2 });
                }
                else
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false), 
                                                             SqlQueryCondition.Operator.EqualTo,
                                                             SqlQueryCondition.ConjunctionOperator.Or), 
                                                             SqlQueryCondition.ConjunctionOperator.And,
                                                             new List<int?> { 0, 1 });

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("error"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), 
                                                             SqlQueryCondition.Operator.EqualTo, 
                                                             SqlQueryCondition.ConjunctionOperator.Or), 
                                                             SqlQueryCondition.ConjunctionOperator.And, 
                                                             new List<int?> { 0, 2 });
                }

                // versionNumberOperator applies only when versionNumber is given, and defaults to
                // EqualTo. A comparison operator with 5 returns rows whose version_number compares
                // that way against 5.
                if(versionNumber != null)
                {
                    SqlQueryCondition.Operator op = SqlQueryCondition.Operator.EqualTo;
                    if(versionNumberOperator != null) { op = versionNumberOperator.Value; }

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"),
                                                              UpdateWebHistory.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, versionNumber.Value), op));
                }

                // Exclude pre-uninstallations.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_uninstall"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), 
                                                         SqlQueryCondition.Operator.NotEqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 1, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 1, 2 });

                // Exclude uninstallations.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"),
                                                          UpdateWebHistory.SqlColumnListStatic,
                                                          SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)ActionType.Uninstall), 
                                                         SqlQueryCondition.Operator.NotEqualTo, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And, 
                                                         new List<int?> { 2, 1 });
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), 
                                                         SqlQueryCondition.Operator.Is, 
                                                         SqlQueryCondition.ConjunctionOperator.Or), 
                                                         SqlQueryCondition.ConjunctionOperator.And,
                                                         new List<int?> { 2, 2 });

                // If grouping with max gartelix_id and version_numer needed, don't return all entry information.
                if(groupByCpmidAndVersionNumber)
                {
                    col_cpmid = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"),
                                                                    UpdateWebHistory.SqlColumnListStatic,
                                                                    SqlColumn.CompareName());
                    col_versionNumber = ValneVo.SearchList_GetFirstMatching(new SqlColumn("version_number"),
                                                                            UpdateWebHistory.SqlColumnListStatic,
                                                                            SqlColumn.CompareName());

                    // Groups the result by gartelix_id and version_number, so one row comes back
                    // per pair. All columns are still selected.
                    condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.GroupBy,
                                                              new List<SqlColumn> { col_cpmid, col_versionNumber },
                                                              null,
                                                              0));
                }

                return this.sqlSelect(null, colColl, condColl, false, bwWrap);
            }//end select
        }//end ListContainer

        #endregion ObjectContainer

        /// <summary>
        /// Type of action recorded for an entry.
        /// </summary>
        public enum ActionType : int
        {
            /// <summary>
            /// These numbers are what action_type stores. Changing them changes the meaning of
            /// existing rows and of the Uninstall exclusion in the selects.
            /// </summary>
            None = 0,
            Install = 1,
            Update = 2,
            Uninstall = 3,
        }//end ActionType

        #endregion Code
    }//end UpdateWebHistory
}//end namespace
