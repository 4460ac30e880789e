/*
 * Persists thread-member records in the cpmmessage_im_thread_member_v2 table through the
 * NORMETOObject base. Each record is a thread key pair plus either an employee id or a computer
 * name. Column metadata is built once and shared. setMemberFromSqlValue reads a row into fields,
 * and getDerivedSqlValues writes the key back as query conditions; it throws on insert or update
 * when the key is incomplete. ListContainer holds a thread's members in sorted order, adds them
 * from id and name lists under a thread lock, selects them by thread, and builds a name string and
 * a count. ObjSqlHandler deletes rows by key and marks rows complete, and ComparerClasses supplies
 * the cached orderings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using static normeto.libs.NORMETO_SSH_DB;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using VelteRix;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// A member is identified by five values: thread_tableNumber, thread_id, entityType, the
    /// inherited empid and computerName. These are the same values IdListDerived returns and the
    /// fullest comparer orders by. Employee members carry an empid, and Machine members carry a
    /// computerName. The parameterised constructors set entityType; the default constructor leaves
    /// it at default(EntityType).
    /// </summary>
    [Serializable]
    public class RALNEDORMessage_Thread_Member : NORMETOObject
    {
        #region fields

        /// <summary>
        /// Source table number of the owning thread; together with thread_id it locates the thread.
        /// It is nullable so a member can exist before its thread has an id, but
        /// getDerivedSqlValues throws on insert or update while it is null. XmlIgnore keeps it out
        /// of XML serialization.
        /// </summary>
        [XmlIgnore]
        public long? thread_tableNumber;
        /// <summary>
        /// Id of the owning thread within that table. add2 fills it, together with
        /// thread_tableNumber, only when the thread it is given already has an id.
        /// </summary>
        [XmlIgnore]
        public long? thread_id;
        /// <summary>
        /// Decides which identity field counts: Employee members are told apart by empid, Machine
        /// members by computerName. It is stored as its int value in the entity_type column.
        /// </summary>
        [XmlIgnore]
        public RALNEDORMessageEntity.EntityType entityType;
        /// <summary>
        /// Identity of a Machine member. getDerivedSqlValues turns null into an empty string before
        /// writing, and delete matches Employee rows on an empty computer_name, so the database
        /// form of "no computer" is the empty string.
        /// </summary>
        [XmlIgnore]
        public string computerName;

        /// <summary>
        /// Column metadata shared by every instance. SqlColumnListStatic fills it once under
        /// sqlColumnList_lockObj and sets sqlColumnList_isInit only after the list has been built
        /// and sorted.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.List<SqlColumn> sqlColumnList = null;
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly System.Object sqlColumnList_lockObj = new System.Object();

        /// <summary>
        /// Cached comparer instances, one per ordering. Each is created on the first call to its
        /// Compare... accessor and reused after that; the comparer types hold no fields, so one
        /// instance serves all callers.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> ThreadTableNumberComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> ThreadIdComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> ThreadTableNumberAndThreadIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> EntityTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> ComputerNameComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> EntityTypeAndEmpidComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> EntityTypeAndEmpidAndComputerNameComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> ThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerNameComparer = null;

        #endregion

        #region constructors

        /// <summary>
        /// Leaves every field at its default, entityType included. select and update_complete_true
        /// use blank instances as search probes, setting only sourceTableNumber.
        /// </summary>
        public RALNEDORMessage_Thread_Member()
            : base()
        {
        }

        /// <summary>
        /// Builds an Employee member with no thread keys and no check on empid; add2 uses the
        /// out-bool overload instead, so that bad ids are skipped.
        /// </summary>
        public RALNEDORMessage_Thread_Member(int empid)
            : base()
        {
            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;
        }

        /// <summary>
        /// Builds a Machine member with no thread keys; computerName is not checked, so null or
        /// empty is accepted here.
        /// </summary>
        public RALNEDORMessage_Thread_Member(string computerName)
            : base()
        {
            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;
        }

        /// <summary>
        /// When empid is negative, success is false and the object stays blank (default entityType,
        /// no empid set). Zero passes this check, although getEmpidList skips ids below 1 and
        /// getDerivedSqlValues rejects an insert or update with empid below 1 and no computerName.
        /// </summary>
        public RALNEDORMessage_Thread_Member(int empid, out bool success)
            : base()
        {
            success = false;

            if (empid < 0)
                return;

            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;

            success = true;
        }

        /// <summary>
        /// Same pattern for a Machine member: a null or empty name gives success false and a blank
        /// object, so callers must check success before using the member.
        /// </summary>
        public RALNEDORMessage_Thread_Member(string computerName, out bool success)
            : base()
        {
            success = false;

            if (string.IsNullOrEmpty(computerName))
                return;

            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;

            success = true;
        }

        /// <summary>
        /// Builds an Employee member already tied to a thread. The thread keys may still be null,
        /// and getDerivedSqlValues throws on insert or update until both are set.
        /// </summary>
        public RALNEDORMessage_Thread_Member(long? thread_tableNumber, long? thread_id, int empid)
            : base()
        {
            this.thread_tableNumber = thread_tableNumber;
            this.thread_id = thread_id;
            this.entityType = RALNEDORMessageEntity.EntityType.Employee;
            this.empid = empid;
        }

        /// <summary>
        /// Machine counterpart of the constructor above; computerName is not validated, so only
        /// getDerivedSqlValues catches a missing name, and only when empid is also below 1.
        /// </summary>
        public RALNEDORMessage_Thread_Member(long? thread_tableNumber, long? thread_id, string computerName)
            : base()
        {
            this.thread_tableNumber = thread_tableNumber;
            this.thread_id = thread_id;
            this.entityType = RALNEDORMessageEntity.EntityType.Machine;
            this.computerName = computerName;
        }

        #endregion

        #region class functions

        /// <summary>
        /// Copies everything from another member, id included. A null source or one of another type
        /// is ignored silently and this object is left unchanged. Because the method is sealed,
        /// derived types can change copying only through the three-argument overloads.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is RALNEDORMessage_Thread_Member))
                return;

            Copy((RALNEDORMessage_Thread_Member)source, copyId: true, partialClone: false);
        }

        /// <summary>
        /// Type-checks the base-typed source and forwards to the typed overload, so base-class
        /// callers reach the field copy below; a mismatched type is a no-op.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is RALNEDORMessage_Thread_Member))
                return;

            Copy((RALNEDORMessage_Thread_Member)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the four fields declared in this class and then calls BaseCopy with copyId and
        /// partialClone. partialClone does not limit the four fields copied here. empid is not
        /// declared in this class, so whether it is copied depends on BaseCopy.
        /// </summary>
        public virtual void Copy(RALNEDORMessage_Thread_Member source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.thread_tableNumber = source.thread_tableNumber;
            this.thread_id = source.thread_id;
            this.entityType = source.entityType;
            this.computerName = source.computerName;

            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Delegates entirely to BaseGetHashCode; this method itself mixes in none of the four
        /// fields declared in this class.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Rejects null and other types before calling the typed overload; an instance of a derived
        /// type passes the is-check and is compared as this type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RALNEDORMessage_Thread_Member))
                return false;
            else
                return this.Equals((RALNEDORMessage_Thread_Member)obj);
        }

        /// <summary>
        /// Routes to the static Equals, which does the field-by-field comparison.
        /// </summary>
        public bool Equals(RALNEDORMessage_Thread_Member other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Compares the four fields declared here, then defers to NORMETOObject.Equals for
        /// inherited state. computerName is compared case-sensitively, and null differs from an
        /// empty string. getMemberStr and getMemberCount, by contrast, match names ignoring case.
        /// </summary>
        public static bool Equals(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
        {
            // Two nulls are equal and one null is unequal. The nullable thread keys and the enum
            // go through Object.Equals, so two null thread keys match and null never matches a
            // value.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (!System.Object.Equals(a.thread_tableNumber, b.thread_tableNumber))
                return false;
            else if (!System.Object.Equals(a.thread_id, b.thread_id))
                return false;
            else if (!System.Object.Equals(a.entityType, b.entityType))
                return false;
            else if (!string.Equals(a.computerName, b.computerName))
                return false;
            else
                return NORMETOObject.Equals(a, b);
        }

        #endregion

        #region properties

        /// <summary>
        /// Fixed table name. select uses it to ask SqlHandler for the table identifiers to query,
        /// each carrying its own tableNumber.
        /// </summary>
        [XmlIgnore]
        public override string TableName
        {
            get { return "cpmmessage_im_thread_member_v2"; }
        }

        /// <summary>
        /// Double-checked initialisation. The unlocked test skips the lock once the list exists,
        /// and the second test inside the lock stops two threads that both saw false from building
        /// the list twice.
        /// </summary>
        [XmlIgnore]
        public static System.Collections.Generic.List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            // Six columns: the five key parts plus last_modified_datetime, which
                            // select filters on. entity_type is Int32 because the enum is stored
                            // as its int value.
                            sqlColumnList = new System.Collections.Generic.List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("thread_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("thread_id", SqlColumn.DataType.Int64),
                                new SqlColumn("entity_type", SqlColumn.DataType.Int32),
                                new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("computer_name", SqlColumn.DataType.String),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime)
                            });

                            // Sorted by name with the same SqlColumn.CompareName comparer that
                            // every lookup in this file passes to SearchList_GetFirstMatching, so
                            // the list order and the search comparer agree.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }

                // Every caller gets this same list instance, so a change made through one caller
                // is seen by all instances of the class.
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override System.Collections.Generic.List<SqlColumn> SqlColumnList
        {
            // The instance property hands out the shared static list rather than a per-object one.
            get { return RALNEDORMessage_Thread_Member.SqlColumnListStatic; }
        }

        /// <summary>
        /// Builds a fresh list on each call, with the five key parts in the same order the fullest
        /// comparer uses: thread table number, thread id, entity type, empid, computer name.
        /// last_modified_datetime is not part of the identity. entityType is passed as the enum
        /// value, not as the int written to entity_type.
        /// </summary>
        [XmlIgnore]
        public override System.Collections.Generic.List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> list = new System.Collections.Generic.List<NORMETOObjectIdentifier>();
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, thread_tableNumber));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, thread_id));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, entityType));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, empid));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, computerName));

                return list;
            }
        }

        #endregion

        #region Sql and Data functions

        /// <summary>
        /// Called once per column with that row's value. The casts unbox, so thread_table_number
        /// and thread_id must arrive as boxed longs and entity_type as a boxed int; a null in those
        /// columns throws. Columns not handled here, such as empid and last_modified_datetime, go
        /// to setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "thread_table_number":
                    thread_tableNumber = (long)colVal.value;
                    break;

                case "thread_id":
                    thread_id = (long)colVal.value;
                    break;

                case "entity_type":
                    // Read as an int and then converted to the enum. The conversion does no range
                    // check, so a number with no named enum member is kept as that raw value.
                    entityType = (RALNEDORMessageEntity.EntityType)(int)colVal.value;
                    break;

                case "computer_name":
                    // A null value stays null here; the static Equals treats it as different from
                    // the empty string that getDerivedSqlValues writes.
                    computerName = (string)colVal.value;
                    break;

                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// For Select, Insert and Update, adds one condition per key column to queryCondColl,
        /// creating the collection first if it is null. For other action types only the null check
        /// and creation take place.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Insert and Update need both thread keys and at least one identity: an empid of 1 or
            // more, or a non-empty computerName. The test does not read entityType, so an Employee
            // member with empid 0 but a computerName still passes. Each failure throws a bare
            // Exception with no message.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                if (!thread_tableNumber.HasValue)
                    throw new Exception();
                if (!thread_id.HasValue)
                    throw new Exception();

                if (empid < 1 && string.IsNullOrEmpty(computerName))
                    throw new Exception();
            }

            // Callers may pass null; the new collection reaches them through the ref parameter.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // Select, Insert and Update all receive the same five key columns;
            // last_modified_datetime is not set here.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread_tableNumber)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread_id)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), this.SqlColumnList, SqlColumn.CompareName());
                // entity_type is written as the enum's int value, which matches the Int32 column
                // type and the int read in setMemberFromSqlValue.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)entityType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));

                // Normalises null to the empty string before writing. This changes the object
                // itself, so after the call a member that held null no longer Equals a copy taken
                // earlier with null.
                if (computerName == null)
                    computerName = string.Empty;
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
            }
        }

        /// <summary>
        /// Returns true no matter what the thread keys hold; the checks on those keys are the
        /// exceptions in getDerivedSqlValues.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Creates the comparer on the first call and returns the cached instance after that; every
        /// accessor in this region follows the same pattern.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareThreadTableNumber()
        {
            if (ThreadTableNumberComparer == null)
                ThreadTableNumberComparer = new ComparerClasses.CompareThreadTableNumber();

            return ThreadTableNumberComparer;
        }

        /// <summary>
        /// Orders by thread_id alone; null ids are handled by NORMETOLong.CompareNullable.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareThreadId()
        {
            if (ThreadIdComparer == null)
                ThreadIdComparer = new ComparerClasses.CompareThreadId();

            return ThreadIdComparer;
        }

        /// <summary>
        /// Orders by thread table number, then thread id.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareThreadTableNumberAndThreadId()
        {
            if (ThreadTableNumberAndThreadIdComparer == null)
                ThreadTableNumberAndThreadIdComparer = new ComparerClasses.CompareThreadTableNumberAndThreadId();

            return ThreadTableNumberAndThreadIdComparer;
        }

        /// <summary>
        /// Orders by entityType's numeric value.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareEntityType()
        {
            if (EntityTypeComparer == null)
                EntityTypeComparer = new ComparerClasses.CompareEntityType();

            return EntityTypeComparer;
        }

        /// <summary>
        /// Orders by computerName using NORMETOString.CompareNormal.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareComputerName()
        {
            if (ComputerNameComparer == null)
                ComputerNameComparer = new ComparerClasses.CompareComputerName();

            return ComputerNameComparer;
        }

        /// <summary>
        /// add2 uses this ordering for Employee inserts: entity type, then empid.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareEntityTypeAndEmpid()
        {
            if (EntityTypeAndEmpidComparer == null)
                EntityTypeAndEmpidComparer = new ComparerClasses.CompareEntityTypeAndEmpid();

            return EntityTypeAndEmpidComparer;
        }

        /// <summary>
        /// add2 uses this ordering for Machine inserts. Adding the name as the last key keeps apart
        /// machines that share an entity type and empid.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareEntityTypeAndEmpidAndComputerName()
        {
            if (EntityTypeAndEmpidAndComputerNameComparer == null)
                EntityTypeAndEmpidAndComputerNameComparer = new ComparerClasses.CompareEntityTypeAndEmpidAndComputerName();

            return EntityTypeAndEmpidAndComputerNameComparer;
        }

        /// <summary>
        /// Full five-part key, in the same order as IdListDerived.
        /// </summary>
        public static System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member> CompareThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerName()
        {
            if (ThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerNameComparer == null)
                ThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerNameComparer = new ComparerClasses.CompareThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerName();

            return ThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerNameComparer;
        }

        #endregion

        #region subclasses

        #region helper classes

        #region standard

        /// <summary>
        /// Holds one thread's members and works with its parent thread: list changes clear the
        /// parent's MemberListCont_memberStr, and add locks on a thread's memberListCont_lockObj.
        /// The list field read below is inherited from NORMETOObjectListContainer.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<RALNEDORMessage_Thread_Member>
        {
            #region fields

            /// <summary>
            /// Owning thread, which may be null. Without it, add falls back to the lock of the
            /// thread it is given, and listItemAddedRemoved does nothing.
            /// </summary>
            public RALNEDORMessageThread parentThread;

            #endregion

            #region constructors

            public ListContainer(RALNEDORMessageThread parentThread)
                : base()
            {
                this.parentThread = parentThread;
            }

            #endregion

            #region functions

            #region event functions

            /// <summary>
            /// Override hook that sets parentThread.MemberListCont_memberStr to null when a parent
            /// is present; without a parent it has no effect.
            /// </summary>
            public override void listItemAddedRemoved()
            {
                if (parentThread != null)
                {
                    parentThread.MemberListCont_memberStr = null;
                }
            }

            #endregion

            #region controller functions
            #region insert functions

            /// <summary>
            /// Chooses the lock. When a parent is set, its memberListCont_lockObj is used even if
            /// thread is a different thread; otherwise the given thread's lock is used. With
            /// neither, add2 runs unlocked and throws because thread is null.
            /// </summary>
            public void add(RALNEDORMessageThread thread, System.Collections.Generic.List<int> empidList, System.Collections.Generic.List<string> computerNameList, bool threadMustHaveId = true)
            {
                if (parentThread != null)
                {
                    lock (parentThread.memberListCont_lockObj)
                    {
                        add2(thread, empidList, computerNameList, threadMustHaveId);
                    }
                }
                else if (thread != null)
                {
                    lock (thread.memberListCont_lockObj)
                    {
                        add2(thread, empidList, computerNameList, threadMustHaveId);
                    }
                }
                else
                    add2(thread, empidList, computerNameList, threadMustHaveId);
            }

            /// <summary>
            /// Throws a bare Exception when thread is null, or when it has no id and
            /// threadMustHaveId is true. With threadMustHaveId false and no id, members are still
            /// added but keep null thread keys, which getDerivedSqlValues rejects on insert or
            /// update.
            /// </summary>
            private void add2(RALNEDORMessageThread thread, System.Collections.Generic.List<int> empidList, System.Collections.Generic.List<string> computerNameList, bool threadMustHaveId)
            {
                if (thread == null || (!thread.id.HasValue && threadMustHaveId))
                    throw new Exception();

                bool success = false;
                RALNEDORMessage_Thread_Member member = null;

                // The out-bool constructor skips negative empids; zero is kept.
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    foreach (int empid in empidList)
                    {
                        member = new RALNEDORMessage_Thread_Member(empid, out success);
                        if (!success) continue;
                        // Thread keys are copied only when the thread has an id; the thread's
                        // sourceTableNumber becomes the member's thread_tableNumber.
                        if (thread.id.HasValue)
                        {
                            member.thread_tableNumber = thread.sourceTableNumber;
                            member.thread_id = thread.id.Value;
                        }
                        // Placed in entity-type-then-empid order, so Employee members sit
                        // together, ordered by id.
                        InsertSorted(member, RALNEDORMessage_Thread_Member.CompareEntityTypeAndEmpid(), false);
                    }
                }

                if (ValneVo.NotNullOrEmpty(computerNameList))
                {
                    foreach (string computerName in computerNameList)
                    {
                        // Null or empty names fail the constructor and are skipped; the rest
                        // become Machine members.
                        member = new RALNEDORMessage_Thread_Member(computerName, out success);
                        if (!success) continue;
                        if (thread.id.HasValue)
                        {
                            member.thread_tableNumber = thread.sourceTableNumber;
                            member.thread_id = thread.id.Value;
                        }
                        // The three-key ordering also separates machines by name, which the
                        // two-key ordering used for employees would not.
                        InsertSorted(member, RALNEDORMessage_Thread_Member.CompareEntityTypeAndEmpidAndComputerName(), false);
                    }
                }
            }

            #endregion
            #region misc functions

            /// <summary>
            /// Collects the empids of Employee members with empid 1 or more, in
            /// NORMETOInt.CompareNormal order. empidList starts null and is filled through ref, so
            /// the result is null, not an empty list, when the container is empty or no member
            /// qualifies.
            /// </summary>
            public System.Collections.Generic.List<int> getEmpidList()
            {
                System.Collections.Generic.List<int> empidList = null;

                if (ValneVo.NotNullOrEmpty(list))
                {
                    foreach (RALNEDORMessage_Thread_Member member in list)
                    {
                        if (!member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                            continue;
                        else if (member.empid < 1)
                            continue;

                        ValneVo.InsertIntoSortedList(ref empidList, member.empid, NORMETOInt.CompareNormal());
                    }
                }

                return empidList;
            }

            /// <summary>
            /// Collects the non-empty computer names of Machine members in
            /// NORMETOString.CompareNormal order. As with getEmpidList, the result is null when
            /// nothing qualifies.
            /// </summary>
            public System.Collections.Generic.List<string> getComputerNameList()
            {
                System.Collections.Generic.List<string> computerNameList = null;

                if (ValneVo.NotNullOrEmpty(list))
                {
                    foreach (RALNEDORMessage_Thread_Member member in list)
                    {
                        if (!member.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                            continue;
                        else if (string.IsNullOrEmpty(member.computerName))
                            continue;

                        ValneVo.InsertIntoSortedList(ref computerNameList, member.computerName, NORMETOString.CompareNormal());
                    }
                }

                return computerNameList;
            }

            /// <summary>
            /// Joins member names with ", " in sorted order, leaving out the caller's own entry: a
            /// Machine whose name equals currComputerName ignoring case, or an Employee whose empid
            /// equals currEmpid. Employees appear by getProName, or by their empid digits when no
            /// employee record matches. Example: currEmpid 7, currComputerName "PC-A", members
            /// Employee 7, Employee 12 with no record and Machine "pc-a" leave only "12" in
            /// nameList.
            /// </summary>
            public string getMemberStr(int? currEmpid, string currComputerName)
            {
                // A null or empty list returns the empty string before the employee list is
                // fetched.
                if (!ValneVo.NotNullOrEmpty(list))
                    return string.Empty;

                // Fetched once per call, so the loop searches this single list for every member.
                List<Employee> aTPMEmpList = Admin.AppDataCont.getEmployeesAll(false);
                List<string> nameList = null;

                foreach (RALNEDORMessage_Thread_Member member in list)
                {
                    string mStr = null;

                    if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                    {
                        if (!string.IsNullOrEmpty(currComputerName) && string.Equals(currComputerName, member.computerName, StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        mStr = member.computerName;
                    }
                    else if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                    {
                        if (currEmpid.HasValue && currEmpid.Value.Equals(member.empid))
                            continue;

                        // A probe Employee carrying only the empid is searched with
                        // Employee.CompareEmpid.
                        Employee emp = new Employee();
                        emp.empid = member.empid;
                        Employee match = ValneVo.SearchList_GetFirstMatching(emp, aTPMEmpList, Employee.CompareEmpid());
                        mStr = (match != null) ? match.getProName() : member.empid.ToString();
                    }

                    // Members of any other entity type, and Machine members with an empty name,
                    // leave mStr null or empty and are dropped here.
                    if (string.IsNullOrEmpty(mStr))
                        continue;

                    ValneVo.InsertIntoSortedList(ref nameList, mStr, NORMETOString.CompareNormal());
                }

                return NORMETOString.getStrFromList(nameList, ", ");
            }

            /// <summary>
            /// Applies the same exclusions as getMemberStr. A Machine member with an empty name is
            /// still counted here, although getMemberStr drops it, so the count can exceed the
            /// number of names shown. Members of other entity types are not counted.
            /// </summary>
            public int getMemberCount(int? currEmpid, string currComputerName)
            {
                if (!ValneVo.NotNullOrEmpty(list))
                    return 0;

                int count = 0;
                foreach (RALNEDORMessage_Thread_Member member in list)
                {
                    if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                    {
                        // A null or empty currComputerName turns off the machine exclusion; names
                        // are matched ignoring case under the invariant culture.
                        if (!string.IsNullOrEmpty(currComputerName) && string.Equals(currComputerName, member.computerName, StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        count++;
                    }
                    else if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                    {
                        // A null currEmpid turns off the employee exclusion.
                        if (currEmpid.HasValue && currEmpid.Value.Equals(member.empid))
                            continue;
                        count++;
                    }
                }

                return count;
            }

            #endregion
            #region sql functions

            /// <summary>
            /// Loads member rows through sqlSelect for two thread lists, with an optional
            /// last-modified floor and optional excluded members. Without an ignoreList, one query
            /// runs with a null table number. With one, a query runs per table identifier of this
            /// table, and each query's exclusions hold only the ignored members whose
            /// sourceTableNumber equals that table's number. Returns whether any sqlSelect call
            /// succeeded.
            /// </summary>
            public bool select(RALNEDORMessageThread.ThreadType? threadType, System.Collections.Generic.List<RALNEDORMessageThread> threadList, DateTime? threadList_lastModDate, System.Collections.Generic.List<RALNEDORMessageThread> threadList2, System.Collections.Generic.List<RALNEDORMessage_Thread_Member> ignoreList, bool forRefresh)
            {
                SqlColumn col = null;
                // The select works with the shared column definitions, wrapped in a
                // SqlColumnCollection.
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(RALNEDORMessage_Thread_Member.SqlColumnListStatic));

                if (ValneVo.NotNullOrEmpty(ignoreList))
                {
                    // A blank member is built only to read TableName.
                    List<SqlTableIdentifier> idList = SqlHandler.getTableIdentifiers((new RALNEDORMessage_Thread_Member()).TableName);
                    bool success = false;

                    // Conditions are rebuilt from scratch for every table identifier; success
                    // stays true once any table's select has succeeded.
                    foreach (SqlTableIdentifier id in idList)
                    {
                        SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                        // Each thread with an id adds a table-number and thread-id pair at
                        // {0,0,0,t,0} and {0,0,0,t,1}; threads without an id are skipped. These
                        // paths are one level deeper than in the branch without an ignoreList,
                        // because top-level index 1 holds the exclusions.
                        if (ValneVo.NotNullOrEmpty(threadList))
                        {
                            for (int t = 0; t < threadList.Count; t++)
                            {
                                RALNEDORMessageThread thread = threadList[t];
                                if (!thread.id.HasValue)
                                    continue;

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 0, 0, t, 0 }));

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 0, 0, t, 1 }));
                            }

                            // The date floor is placed at {0,0,1}, beside the threadList group
                            // rather than threadList2, and is added only when threadList is
                            // non-empty.
                            if (threadList_lastModDate.HasValue)
                            {
                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadList_lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 0, 0, 1 }));
                            }
                        }

                        // threadList2 first places a condition built with Or at {0,1}, then its
                        // thread pairs at {0,2,t,0} and {0,2,t,1}.
                        if (ValneVo.NotNullOrEmpty(threadList2))
                        {
                            condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or, true, 1), new System.Collections.Generic.List<int?>(new int?[] { 0, 1 }));

                            for (int t = 0; t < threadList2.Count; t++)
                            {
                                RALNEDORMessageThread thread = threadList2[t];
                                if (!thread.id.HasValue)
                                    continue;

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 2, t, 0 }));

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 2, t, 1 }));
                            }
                        }

                        // Selects the ignored members stored in this table by matching a probe's
                        // sourceTableNumber with NORMETOObject.CompareSourceTable.
                        RALNEDORMessage_Thread_Member ignoreCond = new RALNEDORMessage_Thread_Member();
                        ignoreCond.sourceTableNumber = id.tableNumber.Value;
                        System.Collections.Generic.List<RALNEDORMessage_Thread_Member> matchList = ValneVo.SearchList_GetAllMatching(ignoreCond, ignoreList, NORMETOObject.CompareSourceTable());
                        if (ValneVo.NotNullOrEmpty(matchList))
                        {
                            // The group at index 1 is given the Not operator, and each ignored
                            // member adds five conditions, one per key column, at {1,m,0} through
                            // {1,m,4}. Both thread keys of an ignored member must be set, because
                            // .Value on an empty nullable throws.
                            condColl.getConditionAtIndex(new System.Collections.Generic.List<int>(new int[] { 1 })).conditionalOperator = SqlQueryCondition.Operator.Not;

                            for (int m = 0; m < matchList.Count; m++)
                            {
                                var match = matchList[m];

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, match.thread_tableNumber.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 1, m, 0 }));

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, match.thread_id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 1, m, 1 }));

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)match.entityType), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 1, m, 2 }));

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, match.empid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 1, m, 3 }));

                                // A null name is sent as the empty string, the form
                                // getDerivedSqlValues and delete use for a missing computer name.
                                string computerName = string.Empty;
                                if (match.computerName != null)
                                    computerName = match.computerName;

                                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 1, m, 4 }));
                            }
                        }

                        // sqlSelect receives this table's number; a false result does not stop the
                        // loop over the remaining tables.
                        if (sqlSelect(id.tableNumber.Value, colColl, condColl, forRefresh))
                            success = true;
                    }

                    return success;
                }
                else
                {
                    // Without exclusions, a single collection uses top-level paths: threadList
                    // pairs at {0,0,t,k}, the date floor at {0,1}, threadList2's Or condition at
                    // {1} and its pairs at {2,t,k}.
                    SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                    if (ValneVo.NotNullOrEmpty(threadList))
                    {
                        for (int t = 0; t < threadList.Count; t++)
                        {
                            RALNEDORMessageThread thread = threadList[t];
                            if (!thread.id.HasValue)
                                continue;

                            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 0, t, 0 }));

                            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, 0, t, 1 }));
                        }

                        if (threadList_lastModDate.HasValue)
                        {
                            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadList_lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 0, 1 }));
                        }
                    }

                    if (ValneVo.NotNullOrEmpty(threadList2))
                    {
                        condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or, true, 1), new System.Collections.Generic.List<int?>(new int?[] { 1 }));

                        for (int t = 0; t < threadList2.Count; t++)
                        {
                            RALNEDORMessageThread thread = threadList2[t];
                            if (!thread.id.HasValue)
                                continue;

                            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 2, t, 0 }));

                            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, thread.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 2, t, 1 }));
                        }
                    }

                    // A null table number is passed here, whereas the ignore branch passes each
                    // identifier's tableNumber.
                    return this.sqlSelect(null, colColl, condColl, forRefresh);
                }
            }

            #endregion
            #endregion

            #endregion
        }

        /// <summary>
        /// SQL operations that work from key values instead of loaded members; the delete and
        /// update they call come from the NORMETOObjectSqlHandler base.
        /// </summary>
        public class ObjSqlHandler : NORMETOObjectSqlHandler<RALNEDORMessage_Thread_Member>
        {
            #region constructors

            public ObjSqlHandler()
                : base()
            {
            }

            #endregion

            #region functions

            #region delete functions

            /// <summary>
            /// Deletes one thread's member rows for the given empids and computer names and returns
            /// the count the base delete reports. Nothing runs, and 0 is returned, when
            /// thread_tableNumber is negative, thread_id is below 1, or both lists are null or
            /// empty. Example: empidList {5, 7} and compNameList {"PC1"} build groups 0, 1 and 2
            /// under index 0, each holding five equality conditions.
            /// </summary>
            public int delete(long thread_tableNumber, long thread_id, System.Collections.Generic.List<int> empidList, System.Collections.Generic.List<string> compNameList)
            {
                if (!(thread_tableNumber >= 0L && thread_id >= 1L) ||
                    (!ValneVo.NotNullOrEmpty(empidList) && !ValneVo.NotNullOrEmpty(compNameList)))
                    return 0;

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // The five key columns are looked up once and reused in every group.
                SqlColumn thread_tableNumberCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn thread_idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn entity_typeCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("entity_type"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn compNameCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("computer_name"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                // condIndex keeps counting across both loops, so machine groups take the indexes
                // after the employee groups.
                int i = 0;
                int condIndex = 0;

                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    for (i = 0; i < empidList.Count; i++)
                    {
                        int empid = empidList[i];

                        // Employee groups match computer_name against the empty string, the form
                        // getDerivedSqlValues writes for a missing name.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thread_tableNumberCol, thread_tableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 0 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thread_idCol, thread_id), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 1 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(entity_typeCol, (int)RALNEDORMessageEntity.EntityType.Employee), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 2 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 3 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(compNameCol, string.Empty), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 4 }));
                        condIndex++;
                    }
                }

                if (ValneVo.NotNullOrEmpty(compNameList))
                {
                    for (i = 0; i < compNameList.Count; i++)
                    {
                        string compName = compNameList[i];

                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thread_tableNumberCol, thread_tableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 0 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thread_idCol, thread_id), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 1 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(entity_typeCol, (int)RALNEDORMessageEntity.EntityType.Machine), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 2 }));
                        // Machine groups match empid against 0.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, 0), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 3 }));
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(compNameCol, compName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And, null), SqlQueryCondition.ConjunctionOperator.Or, new System.Collections.Generic.List<int?>(new int?[] { 0, condIndex, 4 }));
                        condIndex++;
                    }
                }

                int numDeleted = 0;
                // Passes a null table number; numDeleted comes back through the out parameter.
                this.delete(null, condColl, out numDeleted);
                return numDeleted;
            }

            #endregion
            #region update functions

            /// <summary>
            /// Sets the complete column to true on rows whose message_table_number and message_id
            /// equal the message's keys, running one update per entry in the sorted list of the
            /// members' sourceTableNumber values. A null or empty list counts as success. A null
            /// message, or one without an id, records an error in errorTracker and returns false.
            /// </summary>
            public bool update_complete_true(RALNEDORMessage message, System.Collections.Generic.List<RALNEDORMessage_Thread_Member> list, ThreadWrapper bwWrap, ref NORMETOErrorTracker errorTracker)
            {
                if (!ValneVo.NotNullOrEmpty(list))
                    return true;

                StringBuilder strBuilder = null;

                if (message == null)
                {
                    strBuilder = new StringBuilder();
                    strBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("message == null");
                    NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                    return false;
                }
                else if (!message.id.HasValue)
                {
                    strBuilder = new StringBuilder();
                    strBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("message.id == null");
                    NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                    return false;
                }

                // The SET part is built once and shared by every table's update.
                SqlQueryConditionCollection setCondColl = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                setCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                SqlColumn message_tableNumberCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn message_idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), RALNEDORMessage_Thread_Member.SqlColumnListStatic, SqlColumn.CompareName());

                // Gathers the members' sourceTableNumber values in NORMETOLong.CompareNormal
                // order; each entry drives one update below.
                System.Collections.Generic.List<long> tableNumberList = null;
                foreach (RALNEDORMessage_Thread_Member member in list)
                    ValneVo.InsertIntoSortedList(ref tableNumberList, member.sourceTableNumber, NORMETOLong.CompareNormal());

                if (!ValneVo.NotNullOrEmpty(tableNumberList))
                    return false;

                // The copy is sorted by source table with the same comparer the per-table search
                // below passes.
                System.Collections.Generic.List<RALNEDORMessage_Thread_Member> newSortedList = ValneVo.getNewList(list);
                ValneVo.Sort(ref newSortedList, NORMETOObject.CompareSourceTable(), bwWrap);

                foreach (long tableNumber in tableNumberList)
                {
                    RALNEDORMessage_Thread_Member member = new RALNEDORMessage_Thread_Member();
                    member.sourceTableNumber = tableNumber;

                    // A probe carrying only sourceTableNumber selects the members stored in that
                    // table.
                    System.Collections.Generic.List<RALNEDORMessage_Thread_Member> matchingList = ValneVo.SearchList_GetAllMatching(member, newSortedList, NORMETOObject.CompareSourceTable(), bwWrap);

                    // When no member from this table is found, an error is recorded and false is
                    // returned before the update.
                    if (!ValneVo.NotNullOrEmpty(matchingList))
                    {
                        strBuilder = new StringBuilder();
                        strBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("matchingList is null or empty");
                        NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                        return false;
                    }

                    // The update conditions come from the message alone, not from the members
                    // found above.
                    SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(message_tableNumberCol, message.sourceTableNumber)));
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(message_idCol, message.id.Value)));

                    // The first failing table ends the method with false, and later tables are not
                    // visited.
                    if (!this.update(tableNumber, setCondColl, condColl))
                    {
                        strBuilder = new StringBuilder();
                        strBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update RALNEDOR Message ToAddress row(s) as complete");
                        NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                        return false;
                    }
                }

                return true;
            }

            #endregion

            #endregion
        }

        #endregion

        /// <summary>
        /// Nested comparer types. Each has an instance Compare for IComparer use and a static
        /// CompareStatic that the combined comparers chain, checking the next key only when the
        /// earlier keys tie. Every CompareStatic reads fields of a and b directly, so a null
        /// argument throws.
        /// </summary>
        public class ComparerClasses
        {
            #region constructors

            public ComparerClasses()
            {
            }

            #endregion

            public class CompareThreadTableNumber : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareThreadTableNumber.CompareStatic(a, b);
                }

                /// <summary>
                /// NORMETOLong.CompareNullable orders the nullable table numbers, so members not
                /// yet tied to a thread can still be sorted.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return NORMETOLong.CompareNullable().Compare(a.thread_tableNumber, b.thread_tableNumber);
                }
            }

            public class CompareThreadId : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareThreadId.CompareStatic(a, b);
                }

                /// <summary>
                /// Same nullable handling as the table-number comparer, applied to thread_id.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return NORMETOLong.CompareNullable().Compare(a.thread_id, b.thread_id);
                }
            }

            public class CompareThreadTableNumberAndThreadId : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareThreadTableNumberAndThreadId.CompareStatic(a, b);
                }

                /// <summary>
                /// Table number decides first, and thread id only breaks ties: (2, 9) against (3,
                /// 1) is settled by 2 against 3 alone.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    int comparison = ComparerClasses.CompareThreadTableNumber.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;
                    return ComparerClasses.CompareThreadId.CompareStatic(a, b);
                }
            }

            public class CompareEntityType : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareEntityType.CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the enums as ints, so the order follows their numeric values, not their
                /// names.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return NORMETOInt.CompareNormal().Compare((int)a.entityType, (int)b.entityType);
                }
            }

            public class CompareComputerName : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareComputerName.CompareStatic(a, b);
                }

                /// <summary>
                /// Null names are passed straight to NORMETOString.CompareNormal, which decides
                /// where they sort.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return NORMETOString.CompareNormal().Compare(a.computerName, b.computerName);
                }
            }

            public class CompareEntityTypeAndEmpid : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareEntityTypeAndEmpid.CompareStatic(a, b);
                }

                /// <summary>
                /// empid is compared through NORMETOObject.CompareEmpid because the field is
                /// inherited.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    // Entity type decides first, so Employee and Machine members are separated
                    // before empid is looked at.
                    int comparison = ComparerClasses.CompareEntityType.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;
                    return NORMETOObject.CompareEmpid().Compare(a, b);
                }
            }

            public class CompareEntityTypeAndEmpidAndComputerName : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareEntityTypeAndEmpidAndComputerName.CompareStatic(a, b);
                }

                /// <summary>
                /// Entity type, then empid, then computer name. Two Machine members "PC-A" and
                /// "PC-B" with the same empid tie on the first two keys and are ordered by name.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    int comparison = ComparerClasses.CompareEntityType.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;
                    comparison = NORMETOObject.CompareEmpid().Compare(a, b);
                    if (comparison != 0)
                        return comparison;
                    return ComparerClasses.CompareComputerName.CompareStatic(a, b);
                }
            }

            public class CompareThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerName : System.Collections.Generic.IComparer<RALNEDORMessage_Thread_Member>
            {
                public int Compare(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    return ComparerClasses.CompareThreadTableNumberAndThreadIdAndEntityTypeAndEmpidAndComputerName.CompareStatic(a, b);
                }

                /// <summary>
                /// Thread key pair first, then the entity-type, empid and name chain, giving the
                /// same key order as IdListDerived.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage_Thread_Member a, RALNEDORMessage_Thread_Member b)
                {
                    int comparison = ComparerClasses.CompareThreadTableNumberAndThreadId.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;
                    return ComparerClasses.CompareEntityTypeAndEmpidAndComputerName.CompareStatic(a, b);
                }
            }
        }

        #endregion

        #endregion
    }
}
