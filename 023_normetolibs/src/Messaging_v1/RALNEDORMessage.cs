/*
 * Maps a message that has senders, receivers and a thread onto the "cpmmessages" table, and loads
 * lists of such messages. Each message holds sender and receiver entity lists, plus optional
 * explicit empid and computer-name lists that take precedence when non-empty. The static column
 * lists are built once and sorted by name, because every SQL hook here looks its columns up by
 * name. Before an insert, sqlPreInsert creates a thread when the message has none.
 * getDerivedSqlValues then writes the fields and also writes the entity lists as comma-joined
 * strings. When a row is read back, setMemberFromSqlValue fills fields one column at a time, and
 * getFromRowValPost runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using normeto.opti.utilities;


namespace normeto.libs.Messaging_v1
{
    /// <summary>
    /// A message row with thread, sender, receiver and draft data. Only fromEntities and
    /// receivingEntities lack XmlIgnore, so XML serialization carries just those two lists of the
    /// members declared here.
    /// </summary>
    [Serializable]
    public class RALNEDORMessage : NORMETOObject
    {
        [XmlIgnore]
        public int? creatingEmpid = null;
        [XmlIgnore]
        public string creatingComputer = null;

        /// <summary>
        /// Returns fromEmpids when it is non-empty; otherwise derives the empids from fromEntities.
        /// An empty explicit list therefore counts the same as null.
        /// </summary>
        [XmlIgnore]
        public List<int> FromEmpids
        {
            get { return (ValneVo.NotNullOrEmpty(fromEmpids) ? fromEmpids : RALNEDORMessageEntity.getListOfEmpids(fromEntities)); }
        }
        [XmlIgnore]
        public List<int> fromEmpids = null;

        /// <summary>
        /// Uses the same fallback as FromEmpids: fromCompNames when non-empty, otherwise computer
        /// names derived from fromEntities.
        /// </summary>
        [XmlIgnore]
        public List<string> FromCompNames
        {
            get { return (ValneVo.NotNullOrEmpty(fromCompNames) ? fromCompNames : RALNEDORMessageEntity.getListOfComputerNames(fromEntities)); }
        }
        [XmlIgnore]
        public List<string> fromCompNames = null;
        
        /// <summary>
        /// Serialized list of senders. The From getters fall back to it, and getDerivedSqlValues
        /// writes it to from_empids.
        /// </summary>
        public List<RALNEDORMessageEntity> fromEntities = null;

        /// <summary>
        /// Returns receivingEmpids when non-empty, otherwise the empids derived from
        /// receivingEntities.
        /// </summary>
        [XmlIgnore]
        public List<int> ReceivingEmpids
        {
            get { return (ValneVo.NotNullOrEmpty(receivingEmpids) ? receivingEmpids : RALNEDORMessageEntity.getListOfEmpids(receivingEntities)); }
        }
        [XmlIgnore]
        public List<int> receivingEmpids = null;

        /// <summary>
        /// Returns receivingCompNames when non-empty, otherwise the computer names derived from
        /// receivingEntities.
        /// </summary>
        [XmlIgnore]
        public List<string> ReceivingCompNames
        {
            get { return (ValneVo.NotNullOrEmpty(receivingCompNames) ? receivingCompNames : RALNEDORMessageEntity.getListOfComputerNames(receivingEntities)); }
        }
        [XmlIgnore]
        public List<string> receivingCompNames = null;

        /// <summary>
        /// Serialized list of receivers. getDerivedSqlValues writes it to both receiving_empids and
        /// deleted_empids, each time with a different EntityListPurpose.
        /// </summary>
        public List<RALNEDORMessageEntity> receivingEntities = null;

        [XmlIgnore]
        public bool isDraft = false;
        [XmlIgnore]
        public string notes = null;
        /// <summary>
        /// Defaults to 1 here and again in the constructor. It is stored in the urgency column.
        /// </summary>
        [XmlIgnore]
        public int urgency = 1;
        
        /// <summary>
        /// Null until a thread is assigned. sqlPreInsert fills it by inserting a new thread.
        /// </summary>
        [XmlIgnore]
        public long? threadId = null;
        [XmlIgnore]
        public RALNEDORMessageThread.Type threadType = RALNEDORMessageThread.Type.Consult;
        /// <summary>
        /// Holds the last_modified_date column only while a row is read. getFromRowValPost moves it
        /// into lastModifiedDateTime and then clears it.
        /// </summary>
        [XmlIgnore]
        public DateTime? lastModifiedDate = null;
        [XmlIgnore]
        public DateTime? sentDate = null;
        [XmlIgnore]
        public int? portedToVersionNumber = null;
        
        #region Constructors and Destructors

        /// <summary>
        /// Starts with no id, so the object counts as not yet stored, and resets the draft flag and
        /// urgency to their defaults.
        /// </summary>
        public RALNEDORMessage()
        {
            id = null;
            isDraft = false;
            urgency = 1;
        }
        /// <summary>
        /// Also records who creates the message. That empid is written on insert and used as a
        /// lookup condition in getSqlSelectIdColumnInfo.
        /// </summary>
        public RALNEDORMessage(int? creatingEmpid)
            : this()
        {
            this.creatingEmpid = creatingEmpid;
        }

        #endregion

        #region TableName

        public sealed override string TableName { get { return "cpmmessages"; } }

        #endregion

        #region SqlColumnList

        /// <summary>
        /// Cached sorted column list shared by all instances. It is built lazily under
        /// sqlColumnList_lockObj.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        [NonSerialized]
        [XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Double-checked lazy build. The flag is set only after the list is filled and sorted, so
        /// a reader that sees the flag true gets the finished list. It holds the base columns plus
        /// the ten message columns, sorted with SqlColumn.CompareName, the same comparer every
        /// lookup here uses.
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

                            sqlColumnList.AddRange(SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>()
							{
                                new SqlColumn("thread_id", SqlColumn.DataType.Int64),
                                new SqlColumn("thread_type", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_computer", SqlColumn.DataType.String),
                                new SqlColumn("is_draft", SqlColumn.DataType.Bool),
                                new SqlColumn("urgency", SqlColumn.DataType.Int32),
                                new SqlColumn("notes", SqlColumn.DataType.String),
                                new SqlColumn("sent_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_date", SqlColumn.DataType.DateTime),
                                new SqlColumn("ported_to_version", SqlColumn.DataType.Int32),
							});
                            // Sorting by name is required because the later lookups search with
                            // CompareName and rely on the list being ordered.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }
        /// <summary>
        /// Each instance returns the shared static list, so all messages use one column set.
        /// </summary>
        [XmlIgnore]
        public sealed override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        #endregion

        #region SqlTempColumnList

        /// <summary>
        /// Holds the three columns that are written on insert and update but are not in
        /// SqlColumnList. setMemberFromSqlValue has no case for them, so when read they fall
        /// through to the base handler.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static List<SqlColumn> sqlTempColumnList;
        [NonSerialized]
        [XmlIgnore]
        static bool sqlTempColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        static readonly object sqlTempColumnList_lockObj = new object();

        /// <summary>
        /// Built with the same double-checked pattern as SqlColumnListStatic, but without the base
        /// columns.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlTempColumnListStatic
        {
            get
            {
                if (!sqlTempColumnList_isInit)
                {
                    lock (sqlTempColumnList_lockObj)
                    {
                        if (!sqlTempColumnList_isInit)
                        {
                            sqlTempColumnList = new List<SqlColumn>();

							sqlTempColumnList.AddRange(new List<SqlColumn>()
							{
                                new SqlColumn("from_empids", SqlColumn.DataType.String),
                                new SqlColumn("receiving_empids", SqlColumn.DataType.String),
                                new SqlColumn("deleted_empids", SqlColumn.DataType.String),
							});
							ValneVo.Sort(ref sqlTempColumnList, SqlColumn.CompareName());

                            sqlTempColumnList_isInit = true;
                        }
                    }
                }

                return sqlTempColumnList;
            }
        }
        
        #endregion

        #region IdListDerived

        /// <summary>
        /// Identifies the message by two values, threadId first and then id, both tagged as
        /// Type.Id. Either value may be null.
        /// </summary>
        [XmlIgnore]
        public sealed override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> localNormetoIdList;
                NORMETOObjectIdentifier localNormetoId;

                localNormetoIdList = new List<NORMETOObjectIdentifier>();

                localNormetoId = new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, threadId);
                localNormetoIdList.Add(localNormetoId);
                
                localNormetoId = new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id);
                localNormetoIdList.Add(localNormetoId);

                return localNormetoIdList;
            }
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// The hash comes only from the base members, so changing fields declared here does not
        /// change it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        #endregion

        #region Equals
        
        /// <summary>
        /// Rejects null and other types, then defers to the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is RALNEDORMessage))
                return false;

            return this.Equals((RALNEDORMessage)obj);
        }
        public bool Equals(RALNEDORMessage other)
        {
            if (other == null)
                return false;

            return RALNEDORMessage.Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. Otherwise the fields are compared
        /// in turn, and the first difference returns false. isDraft and lastModifiedDate take no
        /// part in the comparison. The From and Receiving lists are compared through their getters,
        /// so the explicit-or-derived value is what counts. The base comparison runs last.
        /// </summary>
        public static bool Equals(RALNEDORMessage a, RALNEDORMessage b)
        {
            if (a == null && b == null)
                return true;
            if ((a != null && b == null) || (a == null && b != null))
                return false;

            if (!object.Equals(a.threadId, b.threadId))
                return false;

            if (!a.threadType.Equals(b.threadType))
                return false;

            if (!a.creatingEmpid.Equals(b.creatingEmpid))
                return false;

            if (!string.Equals(a.creatingComputer, b.creatingComputer))
                return false;
            
            if (!ValneVo.ListEquals(a.fromEntities, b.fromEntities))
                return false;
            if (!ValneVo.ListEquals(a.FromEmpids, b.FromEmpids))
                return false;
            if (!ValneVo.ListEquals(a.FromCompNames, b.FromCompNames))
                return false;

            if (!ValneVo.ListEquals(a.receivingEntities, b.receivingEntities))
                return false;
            if (!ValneVo.ListEquals(a.ReceivingEmpids, b.ReceivingEmpids))
                return false;
            if (!ValneVo.ListEquals(a.ReceivingCompNames, b.ReceivingCompNames))
                return false;

            if (!string.Equals(a.notes, b.notes))
                return false;
            
            if (!a.urgency.Equals(b.urgency))
                return false;
            
            if (!object.Equals(a.sentDate, b.sentDate))
                return false;
            
            if (!object.Equals(a.portedToVersionNumber, b.portedToVersionNumber))
                return false;

            return NORMETOObject.Equals(a, b);
        }
        
        #endregion

        #region Copy

        /// <summary>
        /// Copies the id (copyId true) without a partial clone. A null source, or one that is not a
        /// RALNEDORMessage, is ignored without error.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessage))
                return;
            Copy((RALNEDORMessage)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessage))
                return;
            Copy((RALNEDORMessage)source, copyId, partialClone);
        }
        /// <summary>
        /// Assigns each field, so fromEntities and receivingEntities end up as the same list
        /// objects as in other. fromEmpids, fromCompNames, receivingEmpids and receivingCompNames
        /// are not copied, so this object's getters keep their current explicit lists or fall back
        /// to the copied entities.
        /// </summary>
        public void Copy(RALNEDORMessage other, bool copyId, bool partialClone)
        {
            if (other == null)
                return;

            this.creatingEmpid = other.creatingEmpid;
            this.creatingComputer = other.creatingComputer;
            this.fromEntities = other.fromEntities;
            this.receivingEntities = other.receivingEntities;
            this.isDraft = other.isDraft;
            this.notes = other.notes;
            this.urgency = other.urgency;
            this.threadId = other.threadId;
            this.threadType = other.threadType;
            this.lastModifiedDate = other.lastModifiedDate;
            this.sentDate = other.sentDate;
            this.portedToVersionNumber = other.portedToVersionNumber;

            BaseCopy(other, copyId, partialClone);
        }
        /// <summary>
        /// Copies only the two members that XML serialization keeps, then lets the base copy its
        /// own.
        /// </summary>
        protected override void CopyXmlSerializedMembers(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessage))
                return;
            RALNEDORMessage sourceRalnedorMessage = (RALNEDORMessage)source;

            this.fromEntities = sourceRalnedorMessage.fromEntities;
            this.receivingEntities = sourceRalnedorMessage.receivingEntities;

            BaseCopyXmlSerializedMembers(sourceRalnedorMessage);
        }

        #endregion

        #region getDerivedSqlValues

        /// <summary>
        /// Adds column values to queryCondColl and creates the collection if it is null. Since
        /// &amp; binds tighter than ||, the identifying block runs for a Select with idNotIncluded,
        /// or for any Insert. thread_id, creating_empid and creating_computer are added only when
        /// set. sent_datetime, last_modified_date and ported_to_version are never written from
        /// here.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll = false, bool idNotIncluded = false)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn localColumn = null;
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                if(threadId.HasValue)
                {
                    localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, threadId.Value)));
                }
                if(creatingEmpid.HasValue)
                {
                    localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, creatingEmpid.Value)));
                }
                
                if (!string.IsNullOrEmpty(creatingComputer))
                {
                    localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_computer"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, creatingComputer)));
                }
                
                // thread_type has a non-nullable enum value, so it is always included, stored as
                // its int value.
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, (int)threadType)));
            }

            // These fields are written on both Insert and Update. notes is sent even when null.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_draft"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, isDraft)));

                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("urgency"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, urgency)));
                
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("notes"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, notes)));
                
                // The entity lists are turned into strings and stored in the temp columns, which
                // is why the lookup uses SqlTempColumnListStatic rather than SqlColumnList.
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_empids"), SqlTempColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, RALNEDORMessageEntity.getStringForEntities(this.fromEntities, RALNEDORMessageEntity.EntityListPurpose.From))));
                
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_empids"), SqlTempColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, RALNEDORMessageEntity.getStringForEntities(this.receivingEntities, RALNEDORMessageEntity.EntityListPurpose.Receiving))));

                // deleted_empids is built from receivingEntities, with the Deleted purpose
                // selecting what goes into the string.
                localColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("deleted_empids"), SqlTempColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localColumn, RALNEDORMessageEntity.getStringForEntities(this.receivingEntities, RALNEDORMessageEntity.EntityListPurpose.Deleted))));
            }
        }

        #endregion

        #region getFromRowValPost

        /// <summary>
        /// Runs after a row is loaded. A loaded last_modified_date fills lastModifiedDateTime only
        /// if that is still empty, and is then cleared in either case. For example, if the row has
        /// last_modified_date set and lastModifiedDateTime is null, lastModifiedDateTime takes the
        /// date and lastModifiedDate becomes null.
        /// </summary>
        public sealed override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
        {
            if (lastModifiedDate != null && lastModifiedDate.HasValue)
            {
                if(!this.lastModifiedDateTime.HasValue)
                    lastModifiedDateTime = lastModifiedDate;
                lastModifiedDate = null;
            }
            
            if(!ValneVo.NotNullOrEmpty(colValNameSortedList))
            {
            }
        }

        #endregion

        #region getSqlSelectIdColumnInfo

        /// <summary>
        /// Replaces both collections. It selects id, created_datetime and last_modified_datetime,
        /// which are not among the columns added here and so must come from
        /// SqlColumnBaseListStatic. The row is matched on insert_guid, creator, computer and thread
        /// type, and on thread_id as well when it is set.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(localSqlColumn);
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(localSqlColumn);
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(localSqlColumn);

            condColl = new SqlQueryConditionCollection();
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localSqlColumn, sqlInsertGuid)));
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumnListStatic, SqlColumn.CompareName());
            // creatingEmpid and creatingComputer go in even when null, unlike in
            // getDerivedSqlValues, where they are skipped.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localSqlColumn, creatingEmpid)));
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_computer"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localSqlColumn, creatingComputer)));
            localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_type"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localSqlColumn, (int)threadType)));
            if(threadId.HasValue)
            {
                localSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(localSqlColumn, threadId.Value)));
            }
        }

        #endregion

        #region setMemberFromSqlValue

        /// <summary>
        /// Dispatches on the column name. Each cast must match the runtime type of the value the
        /// SQL layer stores for that column; thread_type is cast from the stored value straight to
        /// the enum. Names not listed here, including the base and temp columns, go to
        /// setBaseMemberFromSqlValue.
        /// </summary>
        public sealed override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "thread_id":
                    threadId = (long?)colVal.value;
                    break;
                case "thread_type":
                    threadType = (RALNEDORMessageThread.Type)colVal.value;
                    break;
                case "creating_empid":
                    creatingEmpid = (int?)colVal.value;
                    break;
                case "creating_computer":
                    creatingComputer = (string)colVal.value;
                    break;
                case "is_draft":
                    isDraft = (bool)colVal.value;
                    break;
                case "urgency":
                    urgency = (int)colVal.value;
                    break;
                case "notes":
                    notes = (string)colVal.value;
                    break;

                // Staged in lastModifiedDate. getFromRowValPost then moves it into
                // lastModifiedDateTime.
                case "last_modified_date":
                    lastModifiedDate = (DateTime?)colVal.value;
                    break;
                case "sent_datetime":
                    sentDate = (DateTime?)colVal.value;
                    break;

                case "ported_to_version":
                    portedToVersionNumber = (int?)colVal.value;
                    break;

                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
            return;
        }

        #endregion

        #region sqlPreInsert

        /// <summary>
        /// Actions to be taken before the object does a sqlInsert.
        /// </summary>
        /// <returns>returns true if successful or nothing needs to be done.</returns>
        public override bool sqlPreInsert()
        {
            // A message that already has a thread needs no work. Otherwise a new thread is
            // inserted first so that the message row can reference its id.
            if (threadId.HasValue)
                return true;

            RALNEDORMessageThread ralnedorMessageThread = new RALNEDORMessageThread();
            // The new thread is always typed InstantMessage, whatever this message's threadType
            // is.
            ralnedorMessageThread.type = RALNEDORMessageThread.Type.InstantMessage;
            // If the thread insert fails, this returns false and leaves threadId unchanged.
            if (!ralnedorMessageThread.sqlInsert<RALNEDORMessageThread>())
                return false;

            this.threadId = ralnedorMessageThread.id;

            return true;
        }

        #endregion

        #region file specific functions

        /// <summary>
        /// Splits on commas and passes each piece through CNIcomponent.removeXML with "ur". It
        /// keeps only pieces that parse as an int of 1 or more. Computer-name pieces such as "CN:x"
        /// fail to parse and are dropped. A null or empty input, or a result with no ids, gives
        /// null rather than an empty list.
        /// </summary>
        public static List<int> getEmpidsFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            var strArr = str.Split(',');

            if (!NORMETOArray.NotNullOrEmpty(strArr))
                return null;

            List<int> retList = new List<int>();
            int i = -1;
            for(int j = 0; j < strArr.Length; j++)
            {
                strArr[j] = CNIcomponent.removeXML(strArr[j], "ur");
                if (!int.TryParse(strArr[j], out i))
                    continue;
                if (i < 1)
                    continue;
                retList.Add(i);
            }
            if (ValneVo.NotNullOrEmpty(retList))
                return retList;

            return null;
        }

        /// <summary>
        /// Keeps only pieces containing "CN:", passes them through removeXML, and removes every
        /// "CN:" from them. Returns null when nothing is kept.
        /// </summary>
        public static List<string> getCompNamesFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            var strArr = str.Split(',');

            if (!NORMETOArray.NotNullOrEmpty(strArr))
                return null;

            List<string> retList = new List<string>();
            for (int j = 0; j < strArr.Length; j++)
            {
                // Pieces without the "CN:" marker are empids or blanks, so they are skipped here.
                if (strArr[j].Contains("CN:").Equals(false))
                    continue;
                strArr[j] = CNIcomponent.removeXML(strArr[j], "ur");
                retList.Add(strArr[j].Replace("CN:", ""));
            }
            if (ValneVo.NotNullOrEmpty(retList))
                return retList;

            return null;
        }

        /// <summary>
        /// Builds the comma-framed format that the two parsers read back. Each empid of 1 or more
        /// is added as ",n", and each non-empty name as ",CN:name", with a trailing comma closing
        /// the string. For example, empids [12, 0, 7] and names ["PC1", ""] give ",12,7,CN:PC1,".
        /// </summary>
        public static string getStringForEntities(List<int> empidList, List<string> compList)
        {
            // Returns an empty string when both lists are null or empty.
            if (!ValneVo.NotNullOrEmpty(empidList) && !ValneVo.NotNullOrEmpty(compList))
                return string.Empty;

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            if (ValneVo.NotNullOrEmpty(empidList))
            {
                for (int i = 0; i < empidList.Count; i++)
                {
                    if (empidList[i] < 1)
                        continue;
                    strBuilder.Append(",").Append(empidList[i].ToString());
                }
            }
            if (ValneVo.NotNullOrEmpty(compList))
            {
                for (int i = 0; i < compList.Count; i++)
                {
                    if (string.IsNullOrEmpty(compList[i]))
                        continue;
                    strBuilder.Append(",").Append("CN:").Append(compList[i].ToString());
                }
            }

            // The builder stays empty when every empid is below 1 and every name is empty. In that
            // case the result is string.Empty and no lone comma is emitted.
            if (strBuilder.Length > 0)
            {
                strBuilder.Append(",");

                return strBuilder.ToString();
            }

            return string.Empty;
        }

        #endregion

        #region IComparer

        #region IdId

        /// <summary>
        /// The cached comparer is created on first use and then shared.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static IComparer<RALNEDORMessage> ThreadIdIdComparer = null;
        /// <summary>
        /// Orders by threadId, then by the base id.
        /// </summary>
        public static IComparer<RALNEDORMessage> Compare_ThreadIdId()
        {
            if (ThreadIdIdComparer == null)
                ThreadIdIdComparer = new ComparerClasses.CompareThreadIdId();
            return ThreadIdIdComparer;
        }

        #endregion

        #region ThreadId

        [NonSerialized]
        [XmlIgnore]
        static IComparer<RALNEDORMessage> ThreadIdComparer = null;
        /// <summary>
        /// Orders by threadId alone.
        /// </summary>
        public static IComparer<RALNEDORMessage> CompareThreadId()
        {
            if (ThreadIdComparer == null)
                ThreadIdComparer = new ComparerClasses.CompareThreadId();
            return ThreadIdComparer;
        }

        #endregion

        class ComparerClasses
        {
            #region CompareIdId

            public class CompareThreadIdId : IComparer<RALNEDORMessage>
            {
                #region IComparer<RALNEDORMessage> Members

                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB)
                {
                    return CompareStatic(mA, mB);
                }

                #endregion

                /// <summary>
                /// Ties on threadId, including two null threadIds, are broken by the base id
                /// comparison.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB)
                {
                    int cmpRet;

                    cmpRet = CompareThreadId.CompareStatic(mA, mB);
                    if (cmpRet != 0)
                        return cmpRet;

                    return NORMETOObject.ComparerClasses.CompareId.CompareStatic(mA, mB);
                }
            }

            #endregion

            #region CompareId

            public class CompareThreadId : IComparer<RALNEDORMessage>
            {
                #region IComparer<RALNEDORMessage> Members

                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB)
                {
                    return CompareStatic(mA, mB);
                }

                #endregion

                /// <summary>
                /// A null threadId sorts before any value, and two nulls are equal. For example,
                /// threads null, 5 and 3 sort as null, 3, 5. Both arguments must be non-null.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB)
                {
                    if (!mA.threadId.HasValue)
                    {
                        if (!mB.threadId.HasValue)
                            return 0;
                        else
                            return -1;
                    }

                    if (!mB.threadId.HasValue)
                        return 1;
                    
                    return mA.threadId.Value.CompareTo(mB.threadId.Value);
                }
            }

            #endregion
        }

        #endregion
    }

    #region class RALNEDORMessageList

    /// <summary>
    /// A list of messages bound to the local database and ordered with the thread-then-id comparer.
    /// </summary>
    [Serializable]
    public class RALNEDORMessageList : NORMETOObjectListContainer<RALNEDORMessage>
    {
        public RALNEDORMessageList()
            : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, null, RALNEDORMessage.Compare_ThreadIdId())
		{
        }

        /// <summary>
        /// Selects every message column, working on a copy of the static list. The where clause has
        /// these parts: an optional thread type equality, one EqualTo condition per thread id, and
        /// an optional ported-version test. Every thread in threadList must have an id, because
        /// id.Value is read. limit is passed through to sqlSelect unchanged.
        /// </summary>
        public bool select(RALNEDORMessageThread.Type? threadType, List<RALNEDORMessageThread> threadList, int? lessThanPortedToVersionNumber, int? limit = null)
        {
            SqlColumnCollection localSelectColumnColl;
            SqlQueryConditionCollection localWhereConditionColl;
            SqlColumn threadTypeSqlColumn;

            localSelectColumnColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessage.SqlColumnListStatic));

            localWhereConditionColl = new SqlQueryConditionCollection();

            threadTypeSqlColumn = null;
            // The thread type condition is added only when a type is given; a null type leaves all
            // types eligible.
            if (threadType != null && threadType.HasValue)
            {
                threadTypeSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_type"), RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                localWhereConditionColl.setColumn(new SqlQueryCondition(
                                                new SqlColumnValue(threadTypeSqlColumn, (int)threadType.Value),
                                                SqlQueryCondition.Operator.EqualTo,
                                                SqlQueryCondition.ConjunctionOperator.And));
            }

            SqlColumn threadIdSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
            if (ValneVo.NotNullOrEmpty(threadList))
            {
                for(int i = 0; i < threadList.Count; i++)
                {
                    RALNEDORMessageThread ralnedorMessageThread = threadList[i];
                    // Each thread id is added as an EqualTo condition carrying Or, under index
                    // path {0, i}. The ported-version pair uses paths {1, 0} and {1, 1}, so the
                    // two sets are kept apart.
                    localWhereConditionColl.setColumn(new SqlQueryCondition(
                                                    new SqlColumnValue(threadIdSqlColumn, ralnedorMessageThread.id.Value),
                                                    SqlQueryCondition.Operator.EqualTo,
                                                    SqlQueryCondition.ConjunctionOperator.Or), 
                                                    SqlQueryCondition.ConjunctionOperator.And, new List<int?>(){ 0, i });
                }
            }

            // Matches rows whose ported_to_version is below the given number or is null. For
            // example, with 3, rows holding 2 or null are returned and rows holding 3 or more are
            // not.
            if(lessThanPortedToVersionNumber.HasValue)
            {
                threadTypeSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ported_to_version"), RALNEDORMessage.SqlColumnListStatic, SqlColumn.CompareName());
                localWhereConditionColl.setColumn(new SqlQueryCondition(
                                                new SqlColumnValue(threadTypeSqlColumn, lessThanPortedToVersionNumber.Value),
                                                SqlQueryCondition.Operator.LessThan,
                                                SqlQueryCondition.ConjunctionOperator.Or), 
                                                SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 0 });
                localWhereConditionColl.setColumn(new SqlQueryCondition(
                                                new SqlColumnValue(threadTypeSqlColumn, null),
                                                SqlQueryCondition.Operator.Is,
                                                SqlQueryCondition.ConjunctionOperator.Or), 
                                                SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 1 });
            }
            
            // Fills this list from the query and returns the success flag of sqlSelect.
            return this.sqlSelect(null, localSelectColumnColl, localWhereConditionColl, false, limit, false);
        }
    }

    #endregion
}
