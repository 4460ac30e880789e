/*
 * Models a messaging conversation, either mail or instant message, as a persisted object. Its own
 * fields map to SQL columns in one of two thread tables, chosen by ThreadType. The message list
 * and the member container are lazy, non-serialized caches, each guarded by its own lock object.
 * The member container yields a '|'-joined member key which, with lockMembers, lets
 * getWithMatchingMembers find an existing thread for a given set of employees and machines. The
 * nested ListContainer loads completed threads by modification time, by id or by membership, then
 * stamps each loaded thread with its own ThreadType, since that value is not a column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;
using normeto.opti;
using Aga.Controls.Tree;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// Equality, copying and serialization cover the six thread fields plus the base object. The
    /// message list, member container and cached member key are left out of all three.
    /// </summary>
    [Serializable]
    public class RALNEDORMessageThread : NORMETOObject, normeto.libs.SelectEmployees_Interfaces.IContact
    {
        /// <summary>
        /// Chooses the table (mail or instant message) instead of being stored in a column; every
        /// ListContainer select assigns it after loading.
        /// </summary>
        [XmlIgnore]
        public ThreadType threadType;
        [XmlIgnore]
        public string description;
        /// <summary>
        /// Part of the matching key. getWithMatchingMembers and the LockMembers comparers treat
        /// threads with different values as different conversations, even when their members agree.
        /// </summary>
        [XmlIgnore]
        public bool lockMembers;
        /// <summary>
        /// Stored in creating_empid; setMemberFromSqlValue reads it back with an int? cast.
        /// </summary>
        [XmlIgnore]
        public int? creatingEmpid;
        [XmlIgnore]
        public string creatingComputerName;
        /// <summary>
        /// Every ListContainer select filters on the complete column.
        /// ObjSqlHandler.update_complete_true sets it in the database and then here.
        /// </summary>
        [XmlIgnore]
        public bool complete;

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public bool msgList_allPreviousRetrieved;
        /// <summary>
        /// Guards msgList. Value and the tree model also take this lock while reading messages, so
        /// they see one consistent list.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public readonly object msgList_lockObj = new object();
        /// <summary>
        /// Backing field for MsgList; the tree model reads it directly so it never triggers lazy
        /// creation.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private RALNEDORMessageList msgList;

        /// <summary>
        /// Created on first read using the thread's current threadType, with a secondary sort by
        /// sent date and then id. Set threadType before the first access, because a later change
        /// does not rebuild the list.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessageList MsgList
        {
            get
            {
                lock (msgList_lockObj)
                {
                    // The null check and the creation happen under the same lock, so two threads
                    // racing here cannot each create a list.
                    if (msgList == null)
                    {
                        msgList = new RALNEDORMessageList(threadType);
                        msgList.addSub(RALNEDORMessage.CompareSentDateAndId());
                    }
                }

                return msgList;
            }

            set
            {
                lock (msgList_lockObj)
                {
                    msgList = value;
                }
            }
        }

        /// <summary>
        /// Guards the member container and the cached member key. The comparers and
        /// get_memberListCont_memberStr take it again while already holding it; Monitor allows this
        /// because it is reentrant.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public readonly object memberListCont_lockObj = new object();
        [NonSerialized]
        [XmlIgnore]
        private string memberListCont_memberStr;

        /// <summary>
        /// Cached member key built by get_memberListCont_memberStr on first read. It stays until
        /// assigned, and assigning null makes the next read rebuild it from the current members.
        /// </summary>
        [XmlIgnore]
        public string MemberListCont_memberStr
        {
            get
            {
                lock (memberListCont_lockObj)
                {
                    if (memberListCont_memberStr == null)
                        memberListCont_memberStr = get_memberListCont_memberStr();

                    return memberListCont_memberStr;
                }
            }
            set
            {
                lock (memberListCont_lockObj)
                {
                    memberListCont_memberStr = value;
                }
            }
        }

        /// <summary>
        /// Public so getWithMatchingMembers can install a filled container on a probe thread
        /// without going through the property.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public RALNEDORMessage_Thread_Member.ListContainer memberListCont;

        /// <summary>
        /// Created on demand with this thread as owner, inside the same lock that guards the member
        /// key.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessage_Thread_Member.ListContainer MemberListCont
        {
            get
            {
                lock (memberListCont_lockObj)
                {
                    if (memberListCont == null)
                        memberListCont = new RALNEDORMessage_Thread_Member.ListContainer(this);
                }

                return memberListCont;
            }
        }

        /// <summary>
        /// Leaves threadType at Mail, the enum's first value, until a loader or caller sets it.
        /// </summary>
        public RALNEDORMessageThread()
        {

        }

        /// <summary>
        /// Use this constructor when the table name matters before loading, since TableName depends
        /// on threadType.
        /// </summary>
        public RALNEDORMessageThread(ThreadType threadType)
        {
            this.threadType = threadType;
        }
        
        /// <summary>
        /// Uses only the base object's hash; the thread fields compared in Equals do not feed it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public sealed override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is RALNEDORMessageThread))
                return false;
            else
                return Equals((RALNEDORMessageThread)obj);
        }

        /// <summary>
        /// A null argument gives false; otherwise the static comparison does the work.
        /// </summary>
        public bool Equals(RALNEDORMessageThread other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise it compares threadType, description,
        /// lockMembers, creatingEmpid, creatingComputerName and complete with Object.Equals,
        /// stopping at the first difference, then defers to NORMETOObject.Equals.
        /// </summary>
        public static bool Equals(RALNEDORMessageThread a, RALNEDORMessageThread b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (!Object.Equals(a.threadType, b.threadType))
                return false;
            else if (!Object.Equals(a.description, b.description))
                return false;
            else if (!Object.Equals(a.lockMembers, b.lockMembers))
                return false;
            else if (!Object.Equals(a.creatingEmpid, b.creatingEmpid))
                return false;
            else if (!Object.Equals(a.creatingComputerName, b.creatingComputerName))
                return false;
            else if (!Object.Equals(a.complete, b.complete))
                return false;
            else
                return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Copies with the id and as a full clone. A null source, or one of another type, leaves
        /// this object unchanged.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessageThread))
                return;

            Copy((RALNEDORMessageThread)source, true, false);
        }

        /// <summary>
        /// Same type check as above; copyId and partialClone are passed through to BaseCopy.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessageThread))
                return;

            Copy((RALNEDORMessageThread)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the six thread fields, then lets BaseCopy handle the id and base fields according
        /// to copyId and partialClone. msgList, the member container and the cached key are not
        /// touched, so they keep describing this instance.
        /// </summary>
        public void Copy(RALNEDORMessageThread other, bool copyId, bool partialClone)
        {
            if (other == null)
                return;

            threadType = other.threadType;
            description = other.description;
            lockMembers = other.lockMembers;
            creatingEmpid = other.creatingEmpid;
            creatingComputerName = other.creatingComputerName;
            complete = other.complete;

            base.BaseCopy(other, copyId, partialClone);
        }

        /// <summary>
        /// Builds the member key. Employees contribute their empid and machines their computer
        /// name; other entity types are ignored. A member is skipped when its empid is below 1, its
        /// name is empty, or its insert into a per-kind sorted list (names compared
        /// case-insensitively) returns false. The remaining values are joined with '|' in container
        /// order. Example: employee 7, machine PC1, employee 3 give 7|PC1|3. An empty container
        /// gives an empty string.
        /// </summary>
        public string get_memberListCont_memberStr()
        {
            lock (memberListCont_lockObj)
            {
                if (!MemberListCont.NotNullOrEmpty())
                    return string.Empty;

                List<int> empidList = null;
                List<string> compList = null;
                List<object> memberList = null;
                foreach (RALNEDORMessage_Thread_Member member in MemberListCont.list)
                {
                    if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                    {
                        // The sorted lists only filter members. The key keeps the order of
                        // MemberListCont.list, so the same members in a different order give a
                        // different key.
                        if (member.empid < 1
                            || !ValneVo.InsertIntoSortedList(ref empidList, member.empid, NORMETOInt.CompareNormal()))
                        {
                            continue;
                        }

                        ValneVo.Add(ref memberList, (object)member.empid);
                    }
                    else if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                    {
                        if (string.IsNullOrEmpty(member.computerName)
                            || !ValneVo.InsertIntoSortedList(ref compList, member.computerName, NORMETOString.CompareIgnoreCase()))
                        {
                            continue;
                        }

                        ValneVo.Add(ref memberList, (object)member.computerName);
                    }
                }

                // memberList stays null when nothing passed the filters, and getStrFromList turns
                // that into the result.
                return NORMETOString.getStrFromList(memberList, "|");
            }
        }

        /// <summary>
        /// Builds a display string, not a key. It drops the current host's machine (host names
        /// compared case-insensitively) and the current employee. Employee ids become names from
        /// the full employee list, falling back to the number when no employee is found. Empty
        /// names are skipped. The rest are kept sorted with NORMETOString.CompareNormal and joined
        /// with ', '. Example: machine PC2 and employee 9 missing from the list give PC2 and 9 in
        /// that comparer's order.
        /// </summary>
        public string get_memberListCont_memberStr2()
        {
            // The employee list and current identity are read before taking the lock, so these
            // lookups do not run while the member lock is held.
            List<Employee> empList = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false);
            int? currentEmpid = null;
            if (NORMETOAdmin.Admin != null && NORMETOAdmin.Admin.currentEmp != null)
                currentEmpid = NORMETOAdmin.Admin.currentEmp.empid;
            string currentComp = NORMETOAdmin.getHostName(true);

            lock (memberListCont_lockObj)
            {
                if (!MemberListCont.NotNullOrEmpty())
                    return string.Empty;

                List<string> memberList = null;
                foreach (RALNEDORMessage_Thread_Member member in MemberListCont.list)
                {
                    string name = null;
                    if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                    {
                        if (!string.IsNullOrEmpty(currentComp)
                            && string.Equals(currentComp, member.computerName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        name = member.computerName;
                    }
                    else if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                    {
                        // Only the current employee's own membership is hidden; other employees
                        // pass through even when their name cannot be found.
                        if (currentEmpid.HasValue && currentEmpid.Value.Equals(member.empid))
                        {
                            continue;
                        }

                        Employee search = Employee.createLevel1();
                        search.empid = member.empid;
                        // Looks up the employee by empid through a level-1 search object compared
                        // with CompareEmpid.
                        Employee emp = ValneVo.SearchList_GetFirstMatching(search, empList, Employee.CompareEmpid());
                        name = emp != null ? emp.getProName() : member.empid.ToString();
                    }

                    if (string.IsNullOrEmpty(name))
                        continue;

                    ValneVo.InsertIntoSortedList(ref memberList, name, NORMETOString.CompareNormal(), false);
                }

                return NORMETOString.getStrFromList(memberList, ", ", false, false, null);
            }
        }

        /// <summary>
        /// Returns the first thread in list whose lockMembers and member key equal those of a probe
        /// thread built from the given empids and computer names, or null when none match. An empty
        /// list, or fewer than two members in total, returns null at once. Example: empids [3] and
        /// computers [PC1] make a two-member probe, whose key is compared against each thread's
        /// cached key.
        /// </summary>
        public static RALNEDORMessageThread getWithMatchingMembers(List<RALNEDORMessageThread> list, bool lockMembers, List<int> empidList, List<string> compList)
        {
            if (!list.NotNullOrEmpty()
                || (empidList.getCount() + compList.getCount()) < 2)
            {
                return null;
            }

            RALNEDORMessageThread thread = new RALNEDORMessageThread();
            thread.lockMembers = lockMembers;
            // The probe's container is assigned directly and filled by add, so its key comes from
            // the same get_memberListCont_memberStr path as for stored threads.
            thread.memberListCont = new RALNEDORMessage_Thread_Member.ListContainer(thread);
            thread.memberListCont.add(thread, empidList, compList, false);

            // Uses the lockMembers-then-key comparer, so ids and descriptions do not affect the
            // match.
            List<RALNEDORMessageThread> matching = list.SearchList_GetAllMatching(
                thread, Compare_LockMembersAndMemberListContMemberStr());

            if (!matching.NotNullOrEmpty())
                return null;

            return matching[0];
        }

        /// <summary>
        /// Double-checked initialization flag for the shared column list; it is set only after the
        /// list is fully built and sorted.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [XmlIgnore]
        public sealed override string TableName
        {
            get
            {
                if (threadType.Equals(ThreadType.Mail))
                    return "cpmmessage_mail_thread_v2";
                else
                    return "cpmmessage_im_thread_v2";
            }
        }

        /// <summary>
        /// Built once under sqlColumnList_lockObj and shared by all instances of both thread types.
        /// Every column lookup in this class uses CompareName, the same ordering the list is sorted
        /// by. setMemberFromSqlValue passes id, insert_guid and the two datetimes to the base
        /// class.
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
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("id", SqlColumn.DataType.Int64),
                                new SqlColumn("insert_guid", SqlColumn.DataType.String),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("description", SqlColumn.DataType.String),
                                new SqlColumn("lock_members", SqlColumn.DataType.Bool),
                                new SqlColumn("creating_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_computer_name", SqlColumn.DataType.String),
                                new SqlColumn("complete", SqlColumn.DataType.Bool)
                            }));
                            // Sorting must come before setting the flag, since readers skip the
                            // lock once the flag is true.
                            sqlColumnList.Sort(SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }

        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        [XmlIgnore]
        public sealed override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }
        
        /// <summary>
        /// Adds column values for this object's own fields. A select without an id, and every
        /// insert, carry description, lock_members, creating_empid and creating_computer_name. Only
        /// inserts also carry complete. Other action types add nothing.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Created when null, so callers can pass a null reference and receive the filled
            // collection.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn col = null;

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("description"), SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, description)));

                col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("lock_members"), SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lockMembers)));

                col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingEmpid)));

                col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("creating_computer_name"), SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingComputerName)));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, complete)));
            }
        }

        /// <summary>
        /// Describes how to read back generated values after an insert. It selects id and both
        /// datetimes from the row whose insert_guid equals this object's, narrowed further by
        /// lockMembers, creatingEmpid and creatingComputerName. Both collections are replaced, so
        /// values passed in are discarded.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();

            SqlColumn col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumn.CompareName());
            colColl.setColumn(col);

            col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumn.CompareName());
            colColl.setColumn(col);

            col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();

            col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));

            col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("lock_members"), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lockMembers)));

            col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingEmpid)));

            col = SqlColumnList.SearchList_GetFirstMatching(new SqlColumn("creating_computer_name"), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingComputerName)));
        }

        /// <summary>
        /// Maps a column read from SQL onto a field by name. The casts expect a string, a bool or a
        /// boxed int. Any column not listed, including id and the datetimes, goes to
        /// setBaseMemberFromSqlValue.
        /// </summary>
        public sealed override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "description":
                    description = (string)colVal.value;
                    break;
                case "lock_members":
                    lockMembers = (bool)colVal.value;
                    break;
                case "creating_empid":
                    creatingEmpid = (int?)colVal.value;
                    break;
                case "creating_computer_name":
                    creatingComputerName = (string)colVal.value;
                    break;
                case "complete":
                    complete = (bool)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Display text such as ID: 42; empty when the thread has no id yet.
        /// </summary>
        public string Name
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (id.HasValue)
                    sb.Append("ID: ").Append(id.Value.ToString());

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gives Message Count: n, where n comes from the container's static getCount. Reading
        /// MsgList creates an empty list if none exists; the outer lock is the same one the getter
        /// takes.
        /// </summary>
        public string Value
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                lock (msgList_lockObj)
                {
                    sb.Append("Message Count: ").Append(NORMETOObjectListContainer_Base<RALNEDORMessage>.getCount(MsgList));
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Reads id.Value, so call it only for threads that already have an id.
        /// </summary>
        public string IContact_Name_Str
        {
            get
            {
                return id.Value.ToString();
            }
        }

        public string IContact_Type_Str
        {
            get
            {
                return "Conversation";
            }
        }

        /// <summary>
        /// Threads have no login time, so this label is always empty.
        /// </summary>
        public string IContact_LastLoginDateTime_Str
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads threads of one ThreadType from the web database. Every select overload writes the
        /// container's threadType onto all threads in list afterwards, because that value is not a
        /// column.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<RALNEDORMessageThread>
        {
            private ThreadType threadType;

            public ListContainer(ThreadType threadType)
                : base(RensaFen.DatabaseLocation.Web, null, NORMETOObject.CompareId(), null)
            {
                this.threadType = threadType;
                // A throwaway instance supplies the table name for this thread type.
                customTableName = (new RALNEDORMessageThread(threadType)).TableName;
            }

            /// <summary>
            /// With ids, it groups them by table index and runs one select per table. Each select
            /// has an OR of that table's ids, an optional last-modified lower bound and a complete
            /// condition. It returns true when any per-table select changed the list, and false at
            /// once when no table index can be taken from the ids. Without ids, one select loads
            /// completed threads, optionally limited to those modified since lastModDate.
            /// </summary>
            public bool select(DateTime? lastModDate, List<NORMETOObjectId> idList, bool forRefresh)
            {
                if (idList.NotNullOrEmpty())
                {
                    List<long> tableIndexList = NORMETOObjectId.getUniqueTableIndexList(idList);
                    if (!tableIndexList.NotNullOrEmpty())
                        return false;

                    SqlColumnCollection colColl = new SqlColumnCollection(SqlColumnListStatic.getNewList());
                    
                    bool listChanged = false;

                    foreach (long tableIndex in tableIndexList)
                    {
                        // Probe id carrying only the table index, used to pull every id that lives
                        // in that table.
                        NORMETOObjectId searchObjId = new NORMETOObjectId(tableIndex, 0, null);

                        //grab tables with same tableIndex
                        List<NORMETOObjectId> sameTableList = ValneVo.SearchList_GetAllMatching(searchObjId, idList, NORMETOObjectId.CompareTableIndex());
                        if (!sameTableList.NotNullOrEmpty())
                            continue;

                        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                        SqlColumn col = null;

                        // LastModified date condition.
                        if (lastModDate.HasValue)
                        {
                            col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(
                                new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                        }
                        // Each id is added as an EqualTo condition with an Or conjunction, and the
                        // group is joined to the other conditions with And, so a row matches any
                        // one of this table's ids.
                        for (int i = 0; i < sameTableList.Count; i++)
                        {
                            NORMETOObjectId objId = sameTableList[i];

                            col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumn.CompareName());
                            condColl.setColumn(
                                new SqlQueryCondition(new SqlColumnValue(col, objId.id), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                                SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { 0, i }));
                        }

                        // Complete condition.
                        col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), SqlQueryCondition.Operator.GreaterThanOrEqualTo));

                        // A change in any table marks the whole call as changed.
                        if (sqlSelect(tableIndex, colColl, condColl, forRefresh))
                            listChanged = true;

                        // Stamped after each table's select, so threads loaded from every table
                        // carry the container's type.
                        if (list.NotNullOrEmpty())
                        {
                            foreach (RALNEDORMessageThread thread in list)
                                thread.threadType = threadType;
                        }
                    }

                    return listChanged;
                }
                else
                {
                    // The no-id branch issues a single sqlSelect with a null table index instead
                    // of one per table.
                    SqlColumnCollection colColl = new SqlColumnCollection(SqlColumnListStatic.getNewList());

                    SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                    SqlColumn col = null;

                    // LastModified date condition.
                    if (lastModDate.HasValue)
                    {
                        col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumn.CompareName());
                        condColl.setColumn(new SqlQueryCondition(
                            new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                    }

                    // Complete condition.
                    col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), SqlQueryCondition.Operator.EqualTo));

                    bool listChanged = sqlSelect(null, colColl, condColl, forRefresh);
                    
                    if (list.NotNullOrEmpty())
                    {
                        foreach (RALNEDORMessageThread thread in list)
                            thread.threadType = threadType;
                    }

                    return listChanged;
                }
            }

            /// <summary>
            /// Same as the no-id branch of the first overload, but passes threadWrap through to
            /// sqlSelect.
            /// </summary>
            public bool select(DateTime? lastModDate, bool forRefresh, ThreadWrapper threadWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(SqlColumnListStatic.getNewList());

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn col = null;

                // LastModified date condition.
                if (lastModDate.HasValue)
                {
                    col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                // Complete condition.
                col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), SqlQueryCondition.Operator.EqualTo));

                bool listChanged = sqlSelect(null, colColl, condColl, forRefresh, threadWrap);

                if (list.NotNullOrEmpty())
                {
                    foreach (RALNEDORMessageThread thread in list)
                        thread.threadType = threadType;
                }

                return listChanged;
            }

            /// <summary>
            /// Select threads that include these employees or computers as members.
            /// </summary>
            public bool select(List<int> receivingEmpids, List<string> receivingComputers, DateTime? lastModDate, List<long> idList, bool forRefresh, ThreadWrapper threadWrap)
            {
                // Builds raw SQL per thread table. The thread table (alias a) is inner-joined to
                // the member tables (alias b) on thread id and a's table number, keeping only
                // members that match a given employee or computer. Example: empids [4] and
                // computers [PC1] add and ((b.entity_type = E and b.computer_name = '' and b.empid
                // = 4) or (b.entity_type = M and b.computer_name = 'PC1' and b.empid = 0)), where
                // E and M are the enum's integer values.
                List<SqlTableIdentifier> threadTables = SqlHandler.getTableIdentifiers(new RALNEDORMessageThread(threadType).TableName);
                foreach (SqlTableIdentifier identifier in threadTables)
                    identifier.alias = "a";

                List<SqlTableIdentifier> threadMemberTables = SqlHandler.getTableIdentifiers((new RALNEDORMessage_Thread_Member()).TableName);
                foreach (SqlTableIdentifier identifier in threadMemberTables)
                    identifier.alias = "b";

                bool listChanged = false;
                SqlColumnCollection colColl = new SqlColumnCollection(RALNEDORMessageThread.SqlColumnListStatic.getNewList());

                foreach (SqlTableIdentifier identifierA in threadTables)
                {
                    StringBuilder sb = new StringBuilder();

                    // Prefixes the select columns with the thread alias so they are read from the
                    // thread table, not the joined member table.
                    colColl.namespaceStr = identifierA.alias;
                    sb.Append("select ");
                    colColl.printSelectColumns(ref sb);
                    sb.Append(" from ").Append(identifierA.getTableNameRaw()).Append(" as ").Append(identifierA.alias);

                    foreach (SqlTableIdentifier identifierB in threadMemberTables)
                    {
                        sb.Append(" inner join ").Append(identifierB.getTableNameRaw()).Append(" as ").Append(identifierB.alias)
                            .Append(" on (").Append(identifierB.alias).Append(".thread_id = ").Append(identifierA.alias).Append(".id")
                            .Append(" and ").Append(identifierB.alias).Append(".thread_table_number = ").Append(identifierA.tableNumber.Value);

                        // Member rows must also have changed since lastModDate; the thread table
                        // gets the same bound in the where clause below.
                        if (lastModDate.HasValue)
                            sb.Append(" and ").Append(identifierB.alias).Append(".last_modified_datetime >= ")
                                .Append(DataBean.validateDateTime(lastModDate));

                        // With no empids and no computers, the join keeps every member row, so
                        // each completed thread that has any member matches.
                        if (receivingEmpids.NotNullOrEmpty() || receivingComputers.NotNullOrEmpty())
                        {
                            sb.Append(" and (");
                            int numStatementsDone = 0;

                            if (receivingEmpids.NotNullOrEmpty())
                            {
                                for (int i = 0; i < receivingEmpids.Count; i++)
                                {
                                    int currentEmpid = receivingEmpids[i];

                                    // numStatementsDone spans both loops, so or is placed between
                                    // every pair of predicates, including between the last
                                    // employee and the first computer.
                                    if (numStatementsDone > 0)
                                        sb.Append(" or ");

                                    sb.Append("(");
                                    sb.Append(identifierB.alias).Append(".entity_type = ").Append((int)RALNEDORMessageEntity.EntityType.Employee);
                                    sb.Append(" and ");
                                    // Employee member rows are matched with an empty computer
                                    // name, and machine rows with empid 0.
                                    sb.Append(identifierB.alias).Append(".computer_name = ''");
                                    sb.Append(" and ");
                                    sb.Append(identifierB.alias).Append(".empid = ").Append(currentEmpid);
                                    sb.Append(")");

                                    numStatementsDone++;
                                }
                            }

                            if (receivingComputers.NotNullOrEmpty())
                            {

                                for (int i = 0; i < receivingComputers.Count; i++)
                                {
                                    string currentMachineName = receivingComputers[i];

                                    if (numStatementsDone > 0)
                                        sb.Append(" or ");

                                    sb.Append("(");
                                    sb.Append(identifierB.alias).Append(".entity_type = ").Append((int)RALNEDORMessageEntity.EntityType.Machine);
                                    sb.Append(" and ");
                                    // Machine names go through DataBean.validateStr before
                                    // entering the SQL text; empids are ints and dates go through
                                    // validateDateTime.
                                    sb.Append(identifierB.alias).Append(".computer_name = ")
                                        .Append(DataBean.validateStr(currentMachineName));
                                    sb.Append(" and ");
                                    sb.Append(identifierB.alias).Append(".empid = 0");
                                    sb.Append(")");

                                    numStatementsDone++;
                                }
                            }
                            sb.Append(")");
                        }

                        sb.Append(")");
                    }

                    // Only completed threads are returned, with the integer form 1 written
                    // directly into the text.
                    sb.Append(" where ").Append(identifierA.alias).Append(".complete = 1");

                    if (lastModDate.HasValue)
                        sb.Append(" and ").Append(identifierA.alias).Append(".last_modified_datetime >= ")
                            .Append(DataBean.validateDateTime(lastModDate));

                    // Grouping by a.id collapses the one row per matching member into one row per
                    // thread.
                    sb.Append(" group by ").Append(identifierA.alias).Append(".id;");

                    // The hand-built text replaces a condition collection, which is passed as
                    // null.
                    if (sqlSelect(identifierA, colColl, null, sb.ToString(), false, null, false, forRefresh, threadWrap, null))
                        listChanged = true;

                    if (list.NotNullOrEmpty())
                    {
                        foreach (RALNEDORMessageThread thread in list)
                            thread.threadType = threadType;
                    }
                }

                return listChanged;
            }
        }
        #region COMPARERS

        /// <summary>
        /// Each comparer is created on first request and reused afterwards.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> LockMembersComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> MemberCountComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> MemberListContMemberStrComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> MemberListContMemberStr2Comparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> LockMembersAndMemberListContMemberStrComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> LockMembersAndMemberListContMemberStrAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<RALNEDORMessageThread> LockMembersAndMemberCountAndMemberListContMemberStr2Comparer = null;

        public static IComparer<RALNEDORMessageThread> Compare_LockMembers()
        {
            if (LockMembersComparer == null)
                LockMembersComparer = new ComparerClasses.Compare_LockMembers();

            return LockMembersComparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_MemberCount()
        {
            if (MemberCountComparer == null)
                MemberCountComparer = new ComparerClasses.Compare_MemberCount();

            return MemberCountComparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_MemberListContMemberStr()
        {
            if (MemberListContMemberStrComparer == null)
                MemberListContMemberStrComparer = new ComparerClasses.Compare_MemberListContMemberStr();

            return MemberListContMemberStrComparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_MemberListContMemberStr2()
        {
            if (MemberListContMemberStr2Comparer == null)
                MemberListContMemberStr2Comparer = new ComparerClasses.Compare_MemberListContMemberStr2();

            return MemberListContMemberStr2Comparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_LockMembersAndMemberListContMemberStr()
        {
            if (LockMembersAndMemberListContMemberStrComparer == null)
                LockMembersAndMemberListContMemberStrComparer = new ComparerClasses.Compare_LockMembersAndMemberListContMemberStr();

            return LockMembersAndMemberListContMemberStrComparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_LockMembersAndMemberListContMemberStrAndId()
        {
            if (LockMembersAndMemberListContMemberStrAndIdComparer == null)
                LockMembersAndMemberListContMemberStrAndIdComparer = new ComparerClasses.Compare_LockMembersAndMemberListContMemberStrAndId();

            return LockMembersAndMemberListContMemberStrAndIdComparer;
        }

        public static IComparer<RALNEDORMessageThread> Compare_LockMembersAndMemberCountAndMemberListContMemberStr2()
        {
            if (LockMembersAndMemberCountAndMemberListContMemberStr2Comparer == null)
                LockMembersAndMemberCountAndMemberListContMemberStr2Comparer = new ComparerClasses.Compare_LockMembersAndMemberCountAndMemberListContMemberStr2();

            return LockMembersAndMemberCountAndMemberListContMemberStr2Comparer;
        }

        /// <summary>
        /// Each comparer exposes a static CompareStatic, so the composite comparers chain them
        /// without creating extra instances.
        /// </summary>
        private class ComparerClasses
        {
            public class Compare_LockMembers : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    // Orders false before true.
                    return mA.lockMembers.CompareTo(mB.lockMembers);
                }
            }

            public class Compare_MemberCount : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    // Locks A's members and then B's before reading counts; every member comparer
                    // here uses this same order.
                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            int countA = mA.MemberListCont.Count;
                            return countA.CompareTo(mB.MemberListCont.Count);
                        }
                    }
                }
            }

            public class Compare_MemberListContMemberStr : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            // Compares cached member keys; the getter builds a key on first use.
                            return NORMETOString.CompareNormal().Compare(mA.MemberListCont_memberStr, mB.MemberListCont_memberStr);
                        }
                    }
                }
            }

            public class Compare_MemberListContMemberStr2 : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            // Rebuilds both display strings on every comparison, which also reads
                            // the global employee list and the current identity.
                            return NORMETOString.CompareNormal().Compare(mA.get_memberListCont_memberStr2(), mB.get_memberListCont_memberStr2());
                        }
                    }
                }
            }
            
            /// <summary>
            /// Orders by lockMembers, then member key. getWithMatchingMembers relies on it, so a
            /// zero result means the same lock flag and the same key.
            /// </summary>
            public class Compare_LockMembersAndMemberListContMemberStr : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    int value = Compare_LockMembers.CompareStatic(mA, mB);
                    if (value != 0)
                        return value;

                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            return Compare_MemberListContMemberStr.CompareStatic(mA, mB);
                        }
                    }
                }
            }

            /// <summary>
            /// Adds the id as a final tie-breaker, so distinct threads with equal keys still order
            /// consistently.
            /// </summary>
            public class Compare_LockMembersAndMemberListContMemberStrAndId : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    int value = Compare_LockMembers.CompareStatic(mA, mB);
                    if (value != 0)
                        return value;

                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            value = Compare_MemberListContMemberStr.CompareStatic(mA, mB);
                            if (value != 0)
                                return value;

                            return CompareId().Compare(mA, mB);
                        }
                    }
                }
            }

            /// <summary>
            /// Orders by lockMembers, then member count, then display string.
            /// </summary>
            public class Compare_LockMembersAndMemberCountAndMemberListContMemberStr2 : IComparer<RALNEDORMessageThread>
            {
                public int Compare(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    return CompareStatic(mA, mB);
                }
                public static int CompareStatic(RALNEDORMessageThread mA, RALNEDORMessageThread mB)
                {
                    int value = Compare_LockMembers.CompareStatic(mA, mB);
                    if (value != 0)
                        return value;

                    lock (mA.memberListCont_lockObj)
                    {
                        lock (mB.memberListCont_lockObj)
                        {
                            value = Compare_MemberCount.CompareStatic(mA, mB);
                            if (value != 0)
                                return value;

                            return Compare_MemberListContMemberStr2.CompareStatic(mA, mB);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Only selects the table name; it is never stored in a column.
        /// </summary>
        public enum ThreadType
        {
            Mail,
            InstantMessage
        }

        /// <summary>
        /// Update helper bound to the web database. Its table name starts from the constructor's
        /// thread type and is switched to each thread's own table on every call.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<RALNEDORMessageThread>
        {
            private ThreadType threadType;
            public ObjSqlHandler(ThreadType threadType)
                : base(RensaFen.DatabaseLocation.Web, null, null)
            {
                this.threadType = threadType;
                customTableName = (new RALNEDORMessageThread(threadType)).TableName;
            }

            /// <summary>
            /// Sets complete to true for one thread, identified by id in the table given by its
            /// sourceTableNumber. Returns false without touching the database when the thread or
            /// its id is missing. The in-memory flag is set only when update reports success.
            /// </summary>
            public bool update_complete_true(RALNEDORMessageThread thread)
            {
                if (thread == null || !thread.id.HasValue)
                    return false;

                // Switches the table per thread, so one handler can update both mail and instant
                // message threads.
                customTableName = thread.TableName;

                SqlQueryConditionCollection setColl = new SqlQueryConditionCollection();

                SqlColumn col = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());
                setColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                SqlColumn idCol = SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(idCol, thread.id.Value)));

                bool updateDone = update(thread.sourceTableNumber, setColl, condColl);

                if (updateDone)
                    thread.complete = true;

                return updateDone;
            }
        }

        /// <summary>
        /// Tree model for an Aga tree view: one thread at the root, with its loaded messages as
        /// children.
        /// </summary>
        public class ObjectReflectionTreeModel : ITreeModel
        {
            public event EventHandler<TreeModelEventArgs> NodesChanged;
            public event EventHandler<TreeModelEventArgs> NodesInserted;
            public event EventHandler<TreeModelEventArgs> NodesRemoved;
            public event EventHandler<TreePathEventArgs> StructureChanged;

            public RALNEDORMessageThread rootMsgThread;

            public ObjectReflectionTreeModel(RALNEDORMessageThread rootMsgThread)
            {
                this.rootMsgThread = rootMsgThread;
                preventWarnings();
            }

            private static bool preventWarningsBool;
            /// <summary>
            /// Assigns null to all four events.
            /// </summary>
            private void preventWarnings()
            {
                NodesChanged = null;
                NodesInserted = null;
                NodesRemoved = null;
                StructureChanged = null;
                if (preventWarningsBool)
                {
                    NodesChanged.Invoke(null, null);
                    NodesInserted.Invoke(null, null);
                    NodesRemoved.Invoke(null, null);
                    StructureChanged.Invoke(null, null);
                }
            }

            /// <summary>
            /// An empty path yields the root thread. A thread node yields a copy of its messages as
            /// objects. A thread with no loaded messages, or any other node, yields null. The
            /// msgList field is read directly, so showing the tree never creates a message list.
            /// </summary>
            public System.Collections.IEnumerable GetChildren(TreePath treePath)
            {
                if (rootMsgThread == null)
                    return null;

                List<object> list = null;

                if (treePath.IsEmpty())
                {
                    ValneVo.Add(ref list, (object)rootMsgThread);
                }
                else
                {
                    if (treePath.LastNode == null)
                        return null;

                    if (treePath.LastNode is RALNEDORMessageThread)
                    {
                        RALNEDORMessageThread thread = (RALNEDORMessageThread)treePath.LastNode;

                        List<object> outList = null;
                        lock (thread.msgList_lockObj)
                        {
                            if (!thread.msgList.NotNullOrEmpty())
                                return null;

                            ValneVo.AddRange(ref outList, thread.msgList.list.convertListToListOfObject<RALNEDORMessage>());
                        }
                        return outList;
                    }
                }

                return list;
            }

            public bool IsLeaf(TreePath treePath)
            {
                // Only the root thread has children. The comparison is by reference, so every
                // message node is a leaf.
                return (!(treePath.LastNode == rootMsgThread));
            }
        }

    }
}
