/*
 * Models one mail or instant message stored as a NORMETOObject row: thread keys, creator, sender,
 * To/Cc/Bcc recipients as employee ids and computer names, notes, urgency and per-viewer flags.
 * threadType selects the table, the cached column list and which columns are written, so it must
 * be set before any save or load. Saving goes through getDerivedSqlValues, which joins recipient
 * lists into comma text. Loading goes column by column through setMemberFromSqlValue, which parses
 * that text back, and then through getFromRowValPost. Recipient editors, entity builders, setRead
 * and getMailLviStr all work on the same six list fields.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs.Messaging {
    /// <summary>
    /// Binary serializable through [Serializable]. Every field this class declares carries
    /// XmlIgnore, so XML serialization sees only what the base object exposes. changes and the
    /// static caches are also NonSerialized.
    /// </summary>
    [Serializable]
    public class RALNEDORMessage : NORMETOObject {
        /// <summary>
        /// Creator and sender are kept apart. creatingEmpid and creatingComputer record where the
        /// row was made, while fromEntityType, fromEmpid and fromComputerName name the sender that
        /// generateSendingEntity and getMailLviStr use. creatingEmpid is nullable, and its column
        /// is written only when it has a value.
        /// </summary>
        [XmlIgnore] public int? creatingEmpid;
        [XmlIgnore] public string creatingComputer;
        [XmlIgnore] public RALNEDORMessageEntity.EntityType fromEntityType;
        [XmlIgnore] public int fromEmpid;
        [XmlIgnore] public string fromComputerName;
        /// <summary>
        /// Six recipient lists: employee ids and computer names, each split into To, Cc and Bcc.
        /// Any of them may be null. When setReceiving and updateReceivingEntities place an entry,
        /// they remove it from the other two lists of its kind. For mail the lists are stored as
        /// comma-joined text in the receiving_*_list columns.
        /// </summary>
        [XmlIgnore] public List<int> receivingEmpids;
        [XmlIgnore] public List<int> receivingEmpids_cc;
        [XmlIgnore] public List<int> receivingEmpids_bcc;
        [XmlIgnore] public List<string> receivingCompNames;
        [XmlIgnore] public List<string> receivingCompNames_cc;
        [XmlIgnore] public List<string> receivingCompNames_bcc;
        /// <summary>
        /// isDraft and urgency are written only for mail threads, because the IM column list has
        /// neither column. urgency starts at 1 from the constructor. notes is written for both
        /// kinds.
        /// </summary>
        [XmlIgnore] public bool isDraft;
        [XmlIgnore] public string notes;
        [XmlIgnore] public int urgency;
        /// <summary>
        /// Record of pending edits, used for the prompt shown by tryShowUserChangesPrompt. It is
        /// NonSerialized, so it is null after binary deserialization. Copy shares the same instance
        /// rather than cloning it.
        /// </summary>
        [NonSerialized] [XmlIgnore] public Changes changes;
        /// <summary>
        /// Thread keys. getDerivedSqlValues refuses to insert or update unless both
        /// threadTableNumber and threadId are set. The thread comparers order by these two values
        /// through NORMETOLong.CompareNullable. threadType decides between mail and IM storage.
        /// </summary>
        [XmlIgnore] public long? threadTableNumber;
        [XmlIgnore] public long? threadId;
        [XmlIgnore] public RALNEDORMessageThread.ThreadType threadType;
        /// <summary>
        /// lastModifiedDate is filled only from a column named last_modified_date, and
        /// getFromRowValPost then moves it into the base lastModifiedDateTime and clears it.
        /// sentDate comes from sent_datetime and is the first choice both for display and for date
        /// sorting.
        /// </summary>
        [XmlIgnore] public DateTime? lastModifiedDate;
        [XmlIgnore] public DateTime? sentDate;
        /// <summary>
        /// Per-viewer state. These flags are not among the message columns, are not compared by
        /// Equals and are not copied by Copy. setRead acts only when unreadToMeOrMyMachine is true
        /// and justSentFromMe is false, and it clears unreadToMeOrMyMachine afterwards.
        /// </summary>
        [XmlIgnore] public bool justSentFromMe;
        [XmlIgnore] public bool unreadToMeOrMyMachine;
        [XmlIgnore] public bool deletedForMe;
        [XmlIgnore] public bool deletedForMyMachine;
        /// <summary>
        /// Lazily built column lists sorted by name, one for mail and one for IM. Each has its own
        /// flag and lock object, so building one list never waits on the other.
        /// </summary>
        [NonSerialized] [XmlIgnore] private static List<SqlColumn> sqlColumnList_mail;
        [NonSerialized] [XmlIgnore] private static bool sqlColumnList_mail_isInit = false;
        [NonSerialized] [XmlIgnore] private static readonly object sqlColumnList_mail_lockObj = new object();
        [NonSerialized] [XmlIgnore] private static List<SqlColumn> sqlColumnList_im;
        [NonSerialized] [XmlIgnore] private static bool sqlColumnList_im_isInit = false;
        [NonSerialized] [XmlIgnore] private static readonly object sqlColumnList_im_lockObj = new object();
        /// <summary>
        /// All selectable quick-note options in display order. The text for each option comes from
        /// the Description attribute on NotesOptions.
        /// </summary>
        [XmlIgnore] public static NotesOptions[] allNotesOptions = new NotesOptions[] {
            NotesOptions.TalkToMe,
            NotesOptions.NeedAssistance,
            NotesOptions.OKResponse,
        };
        public enum NotesOptions {
            [System.ComponentModel.Description("Come talk to me")] TalkToMe = 0,
            [System.ComponentModel.Description("Need assistance")] NeedAssistance = 1,
            [System.ComponentModel.Description("OK")] OKResponse = 2,
        }
        public enum ReplyType {
            Reply = 0,
            ReplyAll = 1,
        }
        /// <summary>
        /// Effective send and notification switches for the current user. They start from
        /// permissive defaults, then take the company settings, then the signed-in employee's own
        /// settings.
        /// </summary>
        public class Settings {
            public bool compAllowEmpSend;
            public bool compAllowCompSend;
            public bool empShowUnreadNotification;
            public bool empAllowSend;
            public bool empIMPlaySound;
            /// <summary>
            /// Private, so instances come only from get. empIMPlaySound is not set here, so it
            /// stays false unless a current employee with a positive empid is found.
            /// </summary>
            private Settings() {
                compAllowEmpSend = true;
                compAllowCompSend = true;
                empShowUnreadNotification = true;
                empAllowSend = true;
            }
            /// <summary>
            /// A null comp leaves both company switches true. The employee step needs
            /// NORMETOAdmin.Admin.currentEmp with an empid above 0; otherwise the three employee
            /// switches keep their defaults. The sound flag is inverted: an employee with
            /// ralnedorMsgIMDontPlaySound true gets empIMPlaySound false.
            /// </summary>
            public static Settings get(Company comp) {
                Settings obj = new Settings();
                if (comp != null) {
                    obj.compAllowEmpSend = comp.ralnedorMsgAllowSendEmp;
                    obj.compAllowCompSend = comp.ralnedorMsgAllowSendComp;
                }
                Employee currentEmp = null;
                if (NORMETOAdmin.Admin.currentEmp != null) {
                    currentEmp = NORMETOAdmin.Admin.currentEmp;
                }
                if (currentEmp != null && currentEmp.empid > 0) {
                    obj.empShowUnreadNotification = currentEmp.ralnedorMsgShowNotification;
                    obj.empAllowSend = currentEmp.ralnedorMsgAllowSend;
                    obj.empIMPlaySound = !currentEmp.ralnedorMsgIMDontPlaySound;
                }
                return obj;
            }
        }
        /// <summary>
        /// Describes edits made to a message. It holds which kinds of change occurred, a text log
        /// built with addNotesLine, and whether the user has already read that log.
        /// </summary>
        public class Changes {
            public enum Type {
                EditedEntities,
                NewEntities,
                RemovedEntities,
                EditedUrgency,
                EditedSubject,
                EditedNotes,
            }
            public List<Type> typeList;
            public string userNotes;
            public System.Text.StringBuilder userNotesSb;
            public bool isRead;
            /// <summary>
            /// Starts with an empty type list and an empty builder, so shouldPromptUserForChanges
            /// and addNotesLine have objects to work on.
            /// </summary>
            public Changes() {
                typeList = new List<Type>();
                userNotesSb = new System.Text.StringBuilder();
            }
            /// <summary>
            /// Stores the given list and text but leaves userNotesSb null until addNotesLine
            /// creates one.
            /// </summary>
            public Changes(List<Type> typeList, string userNotes) {
                this.typeList = typeList;
                this.userNotes = userNotes;
            }
            /// <summary>
            /// Shows the accumulated userNotesSb text in a modal Windows Forms box titled Warning,
            /// but only when shouldPromptUserForChanges returns true. This method does not set
            /// isRead.
            /// </summary>
            public void tryShowUserPrompt() {
                if (shouldPromptUserForChanges()) {
                    System.Windows.Forms.MessageBox.Show(userNotesSb.ToString(), "Warning");
                }
            }
            public bool shouldPromptUserForChanges() {
                // Returns false when there are no change types, when the changes were already
                // read, or when userNotesSb fails NORMETOStringBuilder.isReady. Otherwise it
                // prompts if any change other than EditedEntities is present. For example,
                // [EditedEntities] alone gives false, and [EditedEntities, EditedUrgency] gives
                // true.
                if (!((ValneVo.NotNullOrEmpty(typeList)) && (!isRead)) || (!NORMETOStringBuilder.isReady(userNotesSb, true))) {
                    return false;
                }
                else if ((!((!(typeList.Contains(Type.NewEntities))) && (!(typeList.Contains(Type.RemovedEntities))) && (!(typeList.Contains(Type.EditedUrgency))) && (!(typeList.Contains(Type.EditedSubject))))) || typeList.Contains(Type.EditedNotes)) {
                    return true;
                }
                else {
                    return false;
                }
            }
            /// <summary>
            /// Appends one line to the prompt text, with Environment.NewLine between lines but not
            /// before the first one. Null or empty notes are skipped, and a null builder is created
            /// first. For example, adding "a" and then "b" gives a, a newline, then b.
            /// </summary>
            public void addNotesLine(string note) {
                if (string.IsNullOrEmpty(note)) {
                    return;
                }
                if (userNotesSb == null) {
                    userNotesSb = new StringBuilder();
                }
                if (userNotesSb.Length > 0) {
                    userNotesSb.Append(Environment.NewLine);
                }
                userNotesSb.Append(note);
            }
        }
        /// <summary>
        /// Event payload that carries the message involved in a merge. Handlers read ralnedorMsg
        /// directly.
        /// </summary>
        public class MergedEventArgs : EventArgs {
            public RALNEDORMessage ralnedorMsg;
            public MergedEventArgs(RALNEDORMessage ralnedorMsg) {
                this.ralnedorMsg = ralnedorMsg;
            }
        }
        /// <summary>
        /// A new message has no id, is not a draft and has urgency 1. threadType keeps its enum
        /// default unless the other constructor sets it.
        /// </summary>
        public RALNEDORMessage() {
            id = null;
            isDraft = false;
            urgency = 1;
        }
        public RALNEDORMessage(RALNEDORMessageThread.ThreadType threadType)
            : this() {
            this.threadType = threadType;
        }
        /// <summary>
        /// Mail threads go to the mail table, and every other threadType, not only IM, goes to the
        /// IM table. The value follows the current threadType, so changing threadType after
        /// construction also changes the target table.
        /// </summary>
        public sealed override string TableName {
            get {
                if (threadType.Equals(RALNEDORMessageThread.ThreadType.Mail)) {
                    return "cpmmessage_mail_v2";
                }
                else {
                    return "cpmmessage_im_v2";
                }
            }
        }
        /// <summary>
        /// Returns the shared column list for the given kind and builds it once with double-checked
        /// locking. The flag test outside the lock skips locking after the first build, and the
        /// test inside the lock stops a waiting thread from building it again. The mail list has 21
        /// columns; the IM list has 13 and has no is_draft, urgency or recipient columns. Callers
        /// get the static list itself, so any change they make affects every message.
        /// </summary>
        public static List<SqlColumn> SqlColumnListStatic(RALNEDORMessageThread.ThreadType threadType) {
            if (threadType.Equals(RALNEDORMessageThread.ThreadType.Mail)) {
                if (!sqlColumnList_mail_isInit) {
                    lock (sqlColumnList_mail_lockObj) {
                        if (!sqlColumnList_mail_isInit) {
                            sqlColumnList_mail = new List<SqlColumn>();
                            sqlColumnList_mail.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("id", SqlColumn.DataType.Int64),
                                new SqlColumn("insert_guid", SqlColumn.DataType.String),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("thread_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("thread_id", SqlColumn.DataType.Int64),
                                new SqlColumn("creating_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_computer", SqlColumn.DataType.String),
                                new SqlColumn("from_entity_type", SqlColumn.DataType.Int32),
                                new SqlColumn("from_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("from_computer_name", SqlColumn.DataType.String),
                                new SqlColumn("is_draft", SqlColumn.DataType.Bool),
                                new SqlColumn("urgency", SqlColumn.DataType.Int32),
                                new SqlColumn("notes", SqlColumn.DataType.String),
                                new SqlColumn("sent_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("receiving_empid_list", SqlColumn.DataType.String),
                                new SqlColumn("receiving_empid_cc_list", SqlColumn.DataType.String),
                                new SqlColumn("receiving_empid_bcc_list", SqlColumn.DataType.String),
                                new SqlColumn("receiving_computer_name_list", SqlColumn.DataType.String),
                                new SqlColumn("receiving_computer_name_cc_list", SqlColumn.DataType.String),
                                new SqlColumn("receiving_computer_name_bcc_list", SqlColumn.DataType.String),
                            }));

                            // The list is sorted by name with SqlColumn.CompareName before the
                            // flag is set. Every lookup in this class searches it with that same
                            // comparer. The flag is set last, only after the list is complete.
                            ValneVo.Sort(ref sqlColumnList_mail, SqlColumn.CompareName());
                            sqlColumnList_mail_isInit = true;
                        }
                    }
                }
                return sqlColumnList_mail;
            }
            else {
                if (!sqlColumnList_im_isInit) {
                    lock (sqlColumnList_im_lockObj) {
                        if (!sqlColumnList_im_isInit) {
                            sqlColumnList_im = new List<SqlColumn>();
                            sqlColumnList_im.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("id", SqlColumn.DataType.Int64),
                                new SqlColumn("insert_guid", SqlColumn.DataType.String),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("thread_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("thread_id", SqlColumn.DataType.Int64),
                                new SqlColumn("creating_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_computer", SqlColumn.DataType.String),
                                new SqlColumn("from_entity_type", SqlColumn.DataType.Int32),
                                new SqlColumn("from_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("from_computer_name", SqlColumn.DataType.String),
                                new SqlColumn("notes", SqlColumn.DataType.String),
                                new SqlColumn("sent_datetime", SqlColumn.DataType.DateTime),
                            }));

                            // Follows the same rule as the mail list: sort by name first, then
                            // mark the list as built.
                            ValneVo.Sort(ref sqlColumnList_im, SqlColumn.CompareName());
                            sqlColumnList_im_isInit = true;
                        }
                    }
                }
                return sqlColumnList_im;
            }
        }
        /// <summary>
        /// Instance view of SqlColumnListStatic for this message's current threadType.
        /// </summary>
        [XmlIgnore]
        public sealed override List<SqlColumn> SqlColumnList {
            get {
                return SqlColumnListStatic(threadType);
            }
        }
        /// <summary>
        /// Identifiers in a fixed order: thread table number, thread id, source table number, then
        /// the message id, all tagged with the Id type. Unset nullable values are passed as they
        /// are.
        /// </summary>
        [XmlIgnore]
        public sealed override List<NORMETOObjectIdentifier> IdListDerived {
            get {
                List<NORMETOObjectIdentifier> cnioiList = new List<NORMETOObjectIdentifier>();
                cnioiList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, threadTableNumber));
                cnioiList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, threadId));
                cnioiList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
                cnioiList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                return cnioiList;
            }
        }
        
        /// <summary>
        /// Hashing is left to the base object, and the static Equals also ends by requiring base
        /// equality.
        /// </summary>
        public sealed override int GetHashCode() {
            return BaseGetHashCode();
        }
        /// <summary>
        /// Rejects null and objects of other types before calling the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (!(obj is RALNEDORMessage)) {
                return false;
            }
            return this.Equals(((RALNEDORMessage)obj));
        }
        /// <summary>
        /// Equals(this, other) with two RALNEDORMessage arguments binds to the static overload
        /// below, not to object.Equals, so the field-by-field comparison runs.
        /// </summary>
        public bool Equals(RALNEDORMessage other) {
            if (other == null) {
                return false;
            }
            return Equals(this, other);
        }
        /// <summary>
        /// Two nulls compare equal. isDraft, changes, lastModifiedDate and the per-viewer flags are
        /// not compared, so messages differing only in those count as equal. Recipient lists
        /// compare through ValneVo.ListEquals, and the remaining fields through the base
        /// object.
        /// </summary>
        public static bool Equals(RALNEDORMessage a, RALNEDORMessage b) {
            if (a == null && b == null) {
                return true;
            }
            else if ((a == null && b != null) || (a != null && b == null)) {
                return false;
            }
            if (!object.Equals(a.threadTableNumber, b.threadTableNumber)) {
                return false;
            }
            if (!object.Equals(a.threadId, b.threadId)) {
                return false;
            }
            if (!object.Equals(a.threadType, b.threadType)) {
                return false;
            }
            // creatingEmpid and urgency compare with the value types' own Equals, and the enum
            // fields compare through object.Equals. Both give plain value equality, and two null
            // creatingEmpid values count as equal.
            if (!a.creatingEmpid.Equals(b.creatingEmpid)) {
                return false;
            }
            if (!string.Equals(a.creatingComputer, b.creatingComputer)) {
                return false;
            }
            if (!object.Equals(a.fromEntityType, b.fromEntityType)) {
                return false;
            }
            if (!object.Equals(a.fromEmpid, b.fromEmpid)) {
                return false;
            }
            if (!object.Equals(a.fromComputerName, b.fromComputerName)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingEmpids, b.receivingEmpids)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingEmpids_cc, b.receivingEmpids_cc)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingEmpids_bcc, b.receivingEmpids_bcc)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingCompNames, b.receivingCompNames)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingCompNames_cc, b.receivingCompNames_cc)) {
                return false;
            }
            if (!ValneVo.ListEquals(a.receivingCompNames_bcc, b.receivingCompNames_bcc)) {
                return false;
            }
            if (!string.Equals(a.notes, b.notes)) {
                return false;
            }
            if (!a.urgency.Equals(b.urgency)) {
                return false;
            }
            if (!object.Equals(a.sentDate, b.sentDate)) {
                return false;
            }
            // The base comparison must also pass before two messages count as equal.
            return NORMETOObject.Equals(((NORMETOObject)a), ((NORMETOObject)b));
        }
        public sealed override void Copy(NORMETOObject source) {
            if (source == null || (!(source is RALNEDORMessage))) {
                return;
            }
            // The single-argument form copies the id and does a full, non-partial copy. Any source
            // that is not a RALNEDORMessage is ignored without error.
            Copy((RALNEDORMessage)source, true, false);
        }
        /// <summary>
        /// Virtual form called through the base type. Sources that are not a RALNEDORMessage are
        /// ignored, and copyId and partialClone are passed on to BaseCopy.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
            if (source == null || (!(source is RALNEDORMessage))) {
                return;
            }
            Copy((RALNEDORMessage)source, copyId, partialClone);
        }
        /// <summary>
        /// Copies field by field by assignment, so afterwards both messages hold the same six
        /// recipient lists and the same changes object; editing one message's list edits the
        /// other's. justSentFromMe, unreadToMeOrMyMachine, deletedForMe and deletedForMyMachine are
        /// not copied. Base members are copied last by BaseCopy with the caller's flags.
        /// </summary>
        public void Copy(RALNEDORMessage other, bool copyId, bool partialClone) {
            if (other == null) {
                return;
            }
            creatingEmpid = other.creatingEmpid;
            creatingComputer = other.creatingComputer;
            isDraft = other.isDraft;
            notes = other.notes;
            urgency = other.urgency;
            changes = other.changes;
            threadTableNumber = other.threadTableNumber;
            threadId = other.threadId;
            threadType = other.threadType;
            fromEntityType = other.fromEntityType;
            fromEmpid = other.fromEmpid;
            fromComputerName = other.fromComputerName;
            receivingEmpids = other.receivingEmpids;
            receivingEmpids_cc = other.receivingEmpids_cc;
            receivingEmpids_bcc = other.receivingEmpids_bcc;
            receivingCompNames = other.receivingCompNames;
            receivingCompNames_cc = other.receivingCompNames_cc;
            receivingCompNames_bcc = other.receivingCompNames_bcc;
            lastModifiedDate = other.lastModifiedDate;
            sentDate = other.sentDate;
            BaseCopy(other, copyId, partialClone);
        }
        
        public override string ToString() {
            return base.ToString();
        }
        /// <summary>
        /// Adds a date to the base text, using the first one set of sentDate, createdDateTime,
        /// lastModifiedDateTime and lastModifiedDate, in that order. The date is written twice:
        /// once as a sortable yyyyMMddHHmmss stamp and once in a 12-hour form. A time of 14:05:09
        /// ends the first form in 140509 and appears as 02:05 PM in the second. If no date is set,
        /// nothing is added.
        /// </summary>
        public override void ToString2(ref System.Text.StringBuilder sb) {
            base.ToString2(ref sb);
            DateTime? datetime = null;
            if (sentDate.HasValue) {
                datetime = sentDate.Value;
            }
            else if (createdDateTime.HasValue) {
                datetime = createdDateTime.Value;
            }
            else if (lastModifiedDateTime.HasValue) {
                datetime = lastModifiedDateTime.Value;
            }
            else if (lastModifiedDate.HasValue) {
                datetime = lastModifiedDate.Value;
            }
            if (datetime.HasValue) {
                // The comma only separates this part from base text already in the builder.
                if (sb.Length > 0) {
                    sb.Append(",");
                }
                sb.Append("date:" + datetime.Value.ToString("yyyyMMddHHmmss") + ", " + datetime.Value.ToString("yyyy-MM-dd hh:mm tt"));
            }
        }
        /// <summary>
        /// Every field declared in this class is XmlIgnore, so only base members need copying here.
        /// </summary>
        protected override void CopyXmlSerializedMembers(NORMETOObject source) {
            if (source == null || (!(source is RALNEDORMessage))) {
                return;
            }
            RALNEDORMessage other = (RALNEDORMessage)source;
            BaseCopyXmlSerializedMembers(other);
        }
        /// <summary>
        /// Private comparer implementations. Code outside this class reaches them only through the
        /// cached static getters further down.
        /// </summary>
        private class ComparerClasses {
            public class CompareThreadIdId : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB) {
                    return CompareStatic(mA, mB);
                }
                /// <summary>
                /// Orders by thread first (table number, then thread id) and breaks ties on id with
                /// the base object's CompareId, not the CompareId class defined below.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB) {
                    int cmpInt = ComparerClasses.CompareThreadId.CompareStatic(mA, mB);
                    if (cmpInt != 0) {
                        return cmpInt;
                    }
                    return NORMETOObject.ComparerClasses.CompareId.CompareStatic(mA, mB);
                }
            }
            public class CompareThreadId : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB) {
                    return CompareStatic(mA, mB);
                }
                /// <summary>
                /// Compares threadTableNumber first and uses threadId only when those are equal;
                /// both go through NORMETOLong.CompareNullable.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB) {
                    int cmpInt = NORMETOLong.CompareNullable().Compare(mA.threadTableNumber, mB.threadTableNumber);
                    if (cmpInt != 0) {
                        return cmpInt;
                    }
                    return NORMETOLong.CompareNullable().Compare(mA.threadId, mB.threadId);
                }
            }
            public class CompareId : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB) {
                    return CompareStatic(mA, mB);
                }
                /// <summary>
                /// A message without an id sorts before any message with one, and two messages
                /// without ids are equal. For example, ids null, 8 and 3 sort as null, 3, 8.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB) {
                    if (!mA.id.HasValue) {
                        if (!mB.id.HasValue) {
                            return 0;
                        }
                        return -1;
                    }
                    else {
                        if (!mB.id.HasValue) {
                            return 1;
                        }
                        return mA.id.Value.CompareTo(mB.id.Value);
                    }
                }
            }
            public class CompareIsDraft : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage mA, RALNEDORMessage mB) {
                    return CompareStatic(mA, mB);
                }
                /// <summary>
                /// bool.CompareTo puts false before true, so in ascending order non-drafts come
                /// ahead of drafts.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage mA, RALNEDORMessage mB) {
                    return mA.isDraft.CompareTo(mB.isDraft);
                }
            }
            public class CompareSentDate : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage a, RALNEDORMessage b) {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Each side uses the same date order as ToString2: sentDate, then createdDateTime,
                /// lastModifiedDateTime and lastModifiedDate. A message with none of these compares
                /// as DateTime.MinValue. Both arguments must be non-null, because their fields are
                /// read without a check.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage a, RALNEDORMessage b) {
                    DateTime aTime = DateTime.MinValue;
                    if (a.sentDate.HasValue) {
                        aTime = a.sentDate.Value;
                    }
                    else if (a.createdDateTime.HasValue) {
                        aTime = a.createdDateTime.Value;
                    }
                    else if (a.lastModifiedDateTime.HasValue) {
                        aTime = a.lastModifiedDateTime.Value;
                    }
                    else if (a.lastModifiedDate.HasValue) {
                        aTime = a.lastModifiedDate.Value;
                    }

                    DateTime bTime = DateTime.MinValue;
                    if (b.sentDate.HasValue) {
                        bTime = b.sentDate.Value;
                    }
                    else if (b.createdDateTime.HasValue) {
                        bTime = b.createdDateTime.Value;
                    }
                    else if (b.lastModifiedDateTime.HasValue) {
                        bTime = b.lastModifiedDateTime.Value;
                    }
                    else if (b.lastModifiedDate.HasValue) {
                        bTime = b.lastModifiedDate.Value;
                    }
                    return DateTimeHelpers.CompareDateTime().Compare(aTime, bTime);
                }
            }
            public class CompareSentDateAndId : IComparer<RALNEDORMessage> {
                public int Compare(RALNEDORMessage a, RALNEDORMessage b) {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Compares by date first. Messages with the same date are then ordered by id
                /// through NORMETOObject.CompareId.
                /// </summary>
                public static int CompareStatic(RALNEDORMessage a, RALNEDORMessage b) {
                    int cmpInt = RALNEDORMessage.ComparerClasses.CompareSentDate.CompareStatic(a, b);
                    if (cmpInt != 0) {
                        return cmpInt;
                    }
                    return NORMETOObject.CompareId().Compare(a, b);
                }
            }
        }
        /// <summary>
        /// Cached comparer instances, created on first request by the getters below and reused
        /// afterwards.
        /// </summary>
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> ThreadIdIdComparer = null;
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> ThreadIdComparer = null;
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> IdComparer = null;
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> IsDraftComparer = null;
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> SentDateComparer = null;
        [NonSerialized] [XmlIgnore] private static IComparer<RALNEDORMessage> SentDateAndIdComparer = null;
        /// <summary>
        /// Each getter creates its comparer only when the cached field is null and returns that
        /// same instance on later calls.
        /// </summary>
        public static IComparer<RALNEDORMessage> Compare_ThreadIdId() {
            if (ThreadIdIdComparer == null) {
                ThreadIdIdComparer = new ComparerClasses.CompareThreadIdId();
            }
            return ThreadIdIdComparer;
        }
        public static IComparer<RALNEDORMessage> Compare_ThreadId() {
            if (ThreadIdComparer == null) {
                ThreadIdComparer = new ComparerClasses.CompareThreadId();
            }
            return ThreadIdComparer;
        }
        public static IComparer<RALNEDORMessage> Compare_Id() {
            if (IdComparer == null) {
                IdComparer = new ComparerClasses.CompareId();
            }
            return IdComparer;
        }
        public static IComparer<RALNEDORMessage> Compare_IsDraft() {
            if (IsDraftComparer == null) {
                IsDraftComparer = new ComparerClasses.CompareIsDraft();
            }
            return IsDraftComparer;
        }
        public static IComparer<RALNEDORMessage> CompareSentDate() {
            if (SentDateComparer == null) {
                SentDateComparer = new ComparerClasses.CompareSentDate();
            }
            return SentDateComparer;
        }
        public static IComparer<RALNEDORMessage> CompareSentDateAndId() {
            if (SentDateAndIdComparer == null) {
                SentDateAndIdComparer = new ComparerClasses.CompareSentDateAndId();
            }
            return SentDateAndIdComparer;
        }
        /// <summary>
        /// Fills queryCondColl with column values for the given SQL action. Insert and Update first
        /// require both thread keys and some sender. Insert, and a Select that has no id, also get
        /// the thread, sender and creator columns. Insert and Update get notes, and mail messages
        /// also get draft, urgency and recipient text. An Update therefore never writes the thread,
        /// sender or creator columns.
        /// </summary>
        public override void getDerivedSqlValues(
              SqlHandler.SqlActionType sqlActionType
            , ref SqlQueryConditionCollection queryCondColl
            , bool forceAll
            , bool idNotIncluded
            ) {
            if (
                    (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) ||
                    (sqlActionType.Equals(SqlHandler.SqlActionType.Update))
                ) {
                // A missing key or sender throws a bare Exception before any condition is added.
                // For example, fromEmpid 0 with a null fromComputerName throws, while fromEmpid 0
                // with a computer name passes.
                if (!threadTableNumber.HasValue) {
                    throw new Exception();
                }
                if (!threadId.HasValue) {
                    throw new Exception();
                }
                if (fromEmpid < 1 && String.IsNullOrEmpty(fromComputerName)) {
                    throw new Exception();
                }
            }
            // queryCondColl is passed by ref, so a collection created here is the one the caller
            // receives.
            if (queryCondColl == null) {
                queryCondColl = new SqlQueryConditionCollection();
            }
            SqlColumn col = null;
            // A Select with no id to match on uses these identity columns as its conditions, and
            // an Insert writes them. Each column object is looked up by name in the sorted list
            // before its value is attached.
            if (
                    ((sqlActionType.Equals(SqlHandler.SqlActionType.Select)) && idNotIncluded) ||
                    (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                ) {
                // Thread keys are added only when set. For an Insert the checks above guarantee
                // both are set, but a Select may have neither.
                if (threadTableNumber.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadTableNumber.Value)));
                }
                if (threadId.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadId.Value)));
                }

                // getting from entity columns
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_entity_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)fromEntityType)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fromEmpid)));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_computer_name"), SqlColumnList, SqlColumn.CompareName());
                // A null sender name goes through convertWhereNullIsEmpty, while creatingComputer
                // below is passed unchanged.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.convertWhereNullIsEmpty(fromComputerName))));

                // getting from creating columns
                if (creatingEmpid.HasValue) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingEmpid.Value)));
                }
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_computer"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingComputer)));
            }

            if (
                (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) ||
                (sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            ) {
                // getting subject/notes field columns
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("notes"), SqlColumnList, SqlColumn.CompareName());
                // notes exists in both column lists, so it is written for mail and IM alike.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, notes)));

                // These columns exist only in the mail column list, so IM messages skip this block
                // completely instead of looking up columns that are not there.
                if (threadType.Equals(RALNEDORMessageThread.ThreadType.Mail)) {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_draft"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, isDraft)));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("urgency"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, urgency)));

                    // set the receivingEmp/CompNames into column lists
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_empid_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingEmpids, ",", true, false, null))));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_empid_cc_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingEmpids_cc, ",", true, false, null))));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_empid_bcc_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingEmpids_bcc, ",", true, false, null))));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_computer_name_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingCompNames, ",", true, false, null))));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_computer_name_cc_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingCompNames_cc, ",", true, false, null))));
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receiving_computer_name_bcc_list"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(receivingCompNames_bcc, ",", true, false, null))));
                }
            }
        }
        /// <summary>
        /// Runs after all of a row's columns have been applied. A value read into lastModifiedDate
        /// fills the base lastModifiedDateTime only if that is still empty, and lastModifiedDate is
        /// then cleared either way. For example, lastModifiedDate set and lastModifiedDateTime null
        /// ends with lastModifiedDateTime holding the value and lastModifiedDate null.
        /// </summary>
        public sealed override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList) {
            if (lastModifiedDate.HasValue) {
                if (!lastModifiedDateTime.HasValue) {
                    lastModifiedDateTime = lastModifiedDate;
                }
                lastModifiedDate = null;
            }
        }
        /// <summary>
        /// Describes how to find this message's row after an insert. It reads id, created_datetime
        /// and last_modified_datetime where insert_guid equals sqlInsertGuid and the creator,
        /// sender and thread values match. Both ref collections are replaced with new ones, so
        /// anything the caller passed in is discarded.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
            SqlColumn col = null;
            colColl = new SqlColumnCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            colColl.setColumn(col);
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            colColl.setColumn(col);
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            colColl.setColumn(col);
            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));

            // comparing creating columns
            if (creatingEmpid.HasValue) {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
                // Here the nullable creatingEmpid itself is passed, while getDerivedSqlValues
                // passes its Value.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingEmpid)));
            }
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_computer"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, creatingComputer)));

            // comparing from entity columns
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_entity_type"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)fromEntityType)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_empid"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fromEmpid)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_computer_name"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.convertWhereNullIsEmpty(fromComputerName))));

            // comparing thread table/id columns
            if (threadTableNumber.HasValue) {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_table_number"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadTableNumber.Value)));
            }
            if (threadId.HasValue) {
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("thread_id"), SqlColumnListStatic(threadType), SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, threadId.Value)));
            }
        }
        /// <summary>
        /// Applies one column of a loaded row, chosen by column name. from_entity_type, from_empid,
        /// is_draft and urgency unbox to non-nullable types, so those columns must hold a value.
        /// The thread, creator and date columns accept null through nullable casts.
        /// </summary>
        public sealed override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
            string str1 = null;
            List<string> strList = null;
            switch (col.name) {
                case "thread_table_number":
                    threadTableNumber = (long?)colVal.value;
                    break;
                case "thread_id":
                    threadId = (long?)colVal.value;
                    break;
                case "creating_empid":
                    creatingEmpid = (int?)colVal.value;
                    break;
                case "creating_computer":
                    creatingComputer = (string)colVal.value;
                    break;
                case "from_entity_type":
                    fromEntityType = (RALNEDORMessageEntity.EntityType)((int)colVal.value);
                    break;
                case "from_empid":
                    fromEmpid = (int)colVal.value;
                    break;
                case "from_computer_name":
                    fromComputerName = (string)colVal.value;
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

                case "last_modified_date":
                    lastModifiedDate = (DateTime?)colVal.value;
                    break;
                case "sent_datetime":
                    sentDate = (DateTime?)colVal.value;
                    break;

                // Recipient text is split on commas with empty pieces dropped, and only pieces
                // that parse to an int above 0 are kept. For example, "3,,7,x,-2" yields 3 and 7.
                // Values are inserted into whatever list the field already holds, because the
                // field is not reset first.
                case "receiving_empid_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            int myInt = 0;
                            if (int.TryParse(str2, out myInt) && myInt > 0) {
                                ValneVo.InsertIntoSortedList(ref receivingEmpids, myInt, NORMETOInt.CompareNormal());
                            }
                        }
                    }
                    break;
                case "receiving_empid_cc_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            int myInt = 0;
                            if (int.TryParse(str2, out myInt) && myInt > 0) {
                                ValneVo.InsertIntoSortedList(ref receivingEmpids_cc, myInt, NORMETOInt.CompareNormal());
                            }
                        }
                    }
                    break;
                case "receiving_empid_bcc_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            int myInt = 0;
                            if (int.TryParse(str2, out myInt) && myInt > 0) {
                                ValneVo.InsertIntoSortedList(ref receivingEmpids_bcc, myInt, NORMETOInt.CompareNormal());
                            }
                        }
                    }
                    break;
                // Computer names are taken as split, with only empty pieces dropped. They are not
                // filtered further, unlike the employee id lists.
                case "receiving_computer_name_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            ValneVo.InsertIntoSortedList(ref receivingCompNames, str2, NORMETOString.CompareNormal());
                        }
                    }
                    break;
                case "receiving_computer_name_cc_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            ValneVo.InsertIntoSortedList(ref receivingCompNames_cc, str2, NORMETOString.CompareNormal());
                        }
                    }
                    break;
                case "receiving_computer_name_bcc_list":
                    str1 = (string)colVal.value;
                    strList = null;
                    if (!string.IsNullOrEmpty(str1)) {
                        strList = NORMETOString.Split(str1, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (ValneVo.NotNullOrEmpty(strList)) {
                        foreach (string str2 in strList) {
                            ValneVo.InsertIntoSortedList(ref receivingCompNames_bcc, str2, NORMETOString.CompareNormal());
                        }
                    }
                    break;
                // Columns not named above, such as id, insert_guid and created_datetime, are
                // passed to the base object.
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// Does nothing when there is no changes record; otherwise calls Changes.tryShowUserPrompt.
        /// </summary>
        public void tryShowUserChangesPrompt() {
            if (changes == null) {
                return;
            }
            changes.tryShowUserPrompt();
        }
        /// <summary>
        /// Marks a message as read for the current user by deleting its Unread action rows for this
        /// employee and this machine. It returns false without touching the database when the
        /// message is null, has no id, is already read, or was just sent by this user.
        /// </summary>
        public static bool setRead(RALNEDORMessage ralnedorMsg) {
            if (!((ralnedorMsg != null) &&
                (ralnedorMsg.id.HasValue) &&
                (ralnedorMsg.unreadToMeOrMyMachine) &&
                (!ralnedorMsg.justSentFromMe))) {
                return false;
            }
            // empid starts at 0, not null, so it always has a value. empidList therefore always
            // holds one entry: the current employee's id, or 0 when no employee with a positive id
            // is signed in.
            int? empid = 0;
            if ((NORMETOAdmin.Admin.currentEmp != null) && (NORMETOAdmin.Admin.currentEmp.empid > 0)) {
                empid = NORMETOAdmin.Admin.currentEmp.empid;
            }
            // getHostName(true) gives the computer name used for the machine side of the delete.
            string computer = NORMETOAdmin.getHostName(true);
            List<int> empidList = null;
            if (empid.HasValue) {
                ValneVo.Add(ref empidList, empid.Value);
            }
            List<string> computerList = null;
            ValneVo.Add(ref computerList, computer);
            // The handler is created for this message's threadType, and the delete is keyed by
            // sourceTableNumber and id. Once delete returns, the local flag is cleared and true is
            // returned; no result from the delete is checked.
            RALNEDORMessage_User_Action.ObjSqlHandler ralnedorMsgSqlHandler = new RALNEDORMessage_User_Action.ObjSqlHandler(ralnedorMsg.threadType);
            ralnedorMsgSqlHandler.delete(empidList, computerList, ralnedorMsg.sourceTableNumber, ralnedorMsg.id, RALNEDORMessage_User_Action.ActionType.Unread);
            ralnedorMsg.unreadToMeOrMyMachine = false;
            return true;
        }
        /// <summary>
        /// Builds the sender entity. It returns null when the type is None, when neither empid nor
        /// computer name is set, or when the type does not match the field that is set. For
        /// example, type Employee with fromEmpid 0 but a computer name gives null.
        /// </summary>
        public RALNEDORMessageEntity generateSendingEntity() {
            if (fromEntityType.Equals(RALNEDORMessageEntity.EntityType.None) || (fromEmpid < 1 && string.IsNullOrEmpty(fromComputerName))) {
                return null;
            }
            if (fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Employee) && (fromEmpid > 0)) {
                return new RALNEDORMessageEntity(fromEmpid);
            }
            else if (fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Machine) && !string.IsNullOrEmpty(fromComputerName)) {
                return new RALNEDORMessageEntity(fromComputerName);
            }
            return null;
        }
        /// <summary>
        /// Builds one entity per recipient in this order: To, Cc and Bcc employees, then To, Cc and
        /// Bcc computers, each inserted by CompareSendingType. If all six lists are null or empty,
        /// nothing is inserted and the result is null, not an empty list.
        /// </summary>
        public List<RALNEDORMessageEntity> generateReceivingEntityList() {
            List<RALNEDORMessageEntity> receivingList = null;
            if (ValneVo.NotNullOrEmpty(receivingEmpids)) {
                foreach (int empid in receivingEmpids) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(empid, RALNEDORMessageEntity.SendingType.To);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            if (ValneVo.NotNullOrEmpty(receivingEmpids_cc)) {
                foreach (int empid in receivingEmpids_cc) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(empid, RALNEDORMessageEntity.SendingType.CarbonCopy);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            if (ValneVo.NotNullOrEmpty(receivingEmpids_bcc)) {
                foreach (int empid in receivingEmpids_bcc) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(empid, RALNEDORMessageEntity.SendingType.BlindCarbonCopy);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            if (ValneVo.NotNullOrEmpty(receivingCompNames)) {
                foreach (string compName in receivingCompNames) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(compName, RALNEDORMessageEntity.SendingType.To);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            if (ValneVo.NotNullOrEmpty(receivingCompNames_cc)) {
                foreach (string compName in receivingCompNames_cc) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(compName, RALNEDORMessageEntity.SendingType.CarbonCopy);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            if (ValneVo.NotNullOrEmpty(receivingCompNames_bcc)) {
                foreach (string compName in receivingCompNames_bcc) {
                    RALNEDORMessageEntity ralnedorMsgEntity = new RALNEDORMessageEntity(compName, RALNEDORMessageEntity.SendingType.BlindCarbonCopy);
                    ValneVo.InsertIntoSortedList<RALNEDORMessageEntity>(ref receivingList, ralnedorMsgEntity, RALNEDORMessageEntity.CompareSendingType(), true);
                }
            }
            return receivingList;
        }
        /// <summary>
        /// Returns the list field itself for the sending type, not a copy, so changing the result
        /// changes the message. None or any other type gives null.
        /// </summary>
        public List<int> getSelEmpids(RALNEDORMessageEntity.SendingType sendingType) {
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                return receivingEmpids;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                return receivingEmpids_cc;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                return receivingEmpids_bcc;
            }
            return null;
        }
        /// <summary>
        /// Computer-name version of getSelEmpids, with the same rules: the field itself is
        /// returned, and other types give null.
        /// </summary>
        public List<string> getSelCompNames(RALNEDORMessageEntity.SendingType sendingType) {
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                return receivingCompNames;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                return receivingCompNames_cc;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                return receivingCompNames_bcc;
            }
            return null;
        }
        /// <summary>
        /// Returns exactly the same list fields as getSelEmpids for each sending type.
        /// </summary>
        public List<int> getPrevSelEmpids(RALNEDORMessageEntity.SendingType sendingType) {
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                return receivingEmpids;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                return receivingEmpids_cc;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                return receivingEmpids_bcc;
            }
            return null;
        }
        /// <summary>
        /// Returns exactly the same list fields as getSelCompNames for each sending type.
        /// </summary>
        public List<string> getPrevSelCompNames(RALNEDORMessageEntity.SendingType sendingType) {
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                return receivingCompNames;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                return receivingCompNames_cc;
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                return receivingCompNames_bcc;
            }
            return null;
        }
        /// <summary>
        /// Puts each entity into one recipient list by kind and sending type and removes it from
        /// the other two lists of that kind; SendingType.None counts as To. Employees without a
        /// positive empid and machines without a name are skipped, and other entity types are
        /// ignored. Later entities win: an empid given first as Cc and then as To ends up in To
        /// only.
        /// </summary>
        public void setReceiving(List<RALNEDORMessageEntity> entityList, bool clearExisting) {
            // Clearing sets the fields to null instead of emptying the existing lists, so lists
            // shared with another message through Copy are left unchanged.
            if (clearExisting) {
                receivingEmpids = null;
                receivingEmpids_cc = null;
                receivingEmpids_bcc = null;

                receivingCompNames = null;
                receivingCompNames_cc = null;
                receivingCompNames_bcc = null;
            }
            // With clearExisting true, a null or empty entityList leaves all six lists null.
            if (!ValneVo.NotNullOrEmpty(entityList)) {
                return;
            }
            foreach (RALNEDORMessageEntity ralnedorMsgEntity in entityList) {
                if (ralnedorMsgEntity.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee)) {
                    if ((!ralnedorMsgEntity.empid.HasValue) || (ralnedorMsgEntity.empid.Value < 1)) {
                        continue;
                    }
                    if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.None) ||
                        ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.To)
                        ) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids, ralnedorMsgEntity.empid.Value, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids_cc, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids_bcc, NORMETOInt.CompareNormal());
                    }
                    else if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids_cc, ralnedorMsgEntity.empid.Value, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids_bcc, NORMETOInt.CompareNormal());
                    }
                    else if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids_bcc, ralnedorMsgEntity.empid.Value, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.empid.Value, receivingEmpids_cc, NORMETOInt.CompareNormal());
                    }
                }
                else if (ralnedorMsgEntity.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine)) {
                    if (string.IsNullOrEmpty(ralnedorMsgEntity.computerName)) {
                        continue;
                    }
                    if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.None) ||
                        ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.To)
                        ) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames, ralnedorMsgEntity.computerName, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames_cc, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames_bcc, NORMETOString.CompareNormal());
                    }
                    else if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames_cc, ralnedorMsgEntity.computerName, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames_bcc, NORMETOString.CompareNormal());
                    }
                    else if (ralnedorMsgEntity.sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames_bcc, ralnedorMsgEntity.computerName, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(ralnedorMsgEntity.computerName, receivingCompNames_cc, NORMETOString.CompareNormal());
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the recipients of one sending type with the selected employees and computers.
        /// Only the lists for that type are emptied first. Each selected entry is inserted there
        /// and removed from the other two types. A sendingType other than To, Cc or Bcc changes
        /// nothing. For example, updating Cc with employee 5 while 5 is in To empties the Cc lists,
        /// adds 5 to Cc and removes it from To.
        /// </summary>
        public void updateReceivingEntities(List<Employee> selEmpList, List<Computer> selCompList, RALNEDORMessageEntity.SendingType sendingType) {
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                // The lists are passed by value, so ValneVo.Clear cannot replace the fields; it
                // works on the list objects they hold.
                ValneVo.Clear(receivingEmpids);
                ValneVo.Clear(receivingCompNames);
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                ValneVo.Clear(receivingEmpids_cc);
                ValneVo.Clear(receivingCompNames_cc);
            }
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                ValneVo.Clear(receivingEmpids_bcc);
                ValneVo.Clear(receivingCompNames_bcc);
            }
            if (ValneVo.NotNullOrEmpty(selEmpList)) {
                foreach (Employee e in selEmpList) {
                    if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids, e.empid, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids_cc, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids_bcc, NORMETOInt.CompareNormal());
                    }
                    else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids_cc, e.empid, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids_bcc, NORMETOInt.CompareNormal());
                    }
                    else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingEmpids_bcc, e.empid, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids, NORMETOInt.CompareNormal());
                        ValneVo.RemoveAllMatching(e.empid, receivingEmpids_cc, NORMETOInt.CompareNormal());
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(selCompList)) {
                foreach (Computer m in selCompList) {
                    if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To)) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames, m.name, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames_cc, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames_bcc, NORMETOString.CompareNormal());
                    }
                    else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames_cc, m.name, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames_bcc, NORMETOString.CompareNormal());
                    }
                    else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy)) {
                        ValneVo.InsertIntoSortedList(ref receivingCompNames_bcc, m.name, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames, NORMETOString.CompareNormal());
                        ValneVo.RemoveAllMatching(m.name, receivingCompNames_cc, NORMETOString.CompareNormal());
                    }
                }
            }
        }


        /// <summary>
        /// Builds the one-line mail summary: Date, From, To, Cc and Bcc parts joined by ", ". A
        /// part is left out when it has nothing to show.
        /// </summary>
        public string getMailLviStr() {
            StringBuilder strSb = new StringBuilder();
            if (sentDate.HasValue) {
                if (strSb.Length > 0) {
                    strSb.Append(", ");
                }
                // The date uses a short month/day/year form with a 12-hour time, so a sent time of
                // 14:05 appears as 2:05 PM.
                strSb.Append("Date: ").Append(sentDate.Value.ToString("MM/dd/yyyy h:mm tt"));
            }

            // The employee list is fetched once, before the sender part, and is used to turn
            // fromEmpid into a display name.
            List<Employee> empList = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false);

            // A sender computer name takes precedence over fromEmpid when both are set. An empid
            // not found in the employee list is printed as the number itself.
            if (!string.IsNullOrEmpty(fromComputerName)) {
                if (strSb.Length > 0) {
                    strSb.Append(", ");
                }
                strSb.Append("From: ").Append(fromComputerName);
            }
            else if (fromEmpid > 0) {
                if (strSb.Length > 0) {
                    strSb.Append(", ");
                }
                strSb.Append("From: ");
                Employee emp = ValneVo.SearchList_GetFirstMatching(new Employee(fromEmpid), empList, Employee.CompareEmpid());
                if (emp != null) {
                    strSb.Append(emp.getProName());
                }
                else {
                    strSb.Append(fromEmpid);
                }
            }
            // The recipient parts come from the entity list built by generateReceivingEntityList,
            // filtered by sending type with CompareSendingType. The rules object is fetched only
            // when that list is not empty.
            List<RALNEDORMessageEntity> receivingList = this.generateReceivingEntityList();
            if (ValneVo.NotNullOrEmpty(receivingList)) {
                RALNEDORMessageRules ralnedorMsgRules = RALNEDORMessageRules.getRALNEDORMessageRules(this.threadType, null, this, null);
                List<RALNEDORMessageEntity> selList = null;
                string printStr = null;
                selList = ValneVo.SearchList_GetAllMatching(
                    new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.To),
                    receivingList,
                    RALNEDORMessageEntity.CompareSendingType());
                printStr = RALNEDORMessageEntity.printListOf(selList);
                if (!string.IsNullOrEmpty(printStr)) {
                    if (strSb.Length > 0) {
                        strSb.Append(", ");
                    }
                    strSb.Append("To: ").Append(printStr);
                }
                selList = ValneVo.SearchList_GetAllMatching(
                    new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.CarbonCopy),
                    receivingList,
                    RALNEDORMessageEntity.CompareSendingType());
                printStr = RALNEDORMessageEntity.printListOf(selList);
                if (!string.IsNullOrEmpty(printStr)) {
                    if (strSb.Length > 0) {
                        strSb.Append(", ");
                    }
                    strSb.Append("Cc: ").Append(printStr);
                }
                // Bcc visibility depends on the viewer. The sender, or the sender's machine, sees
                // the full Bcc list. A Bcc recipient sees only their own entry and this machine's
                // entry. Anyone else sees no Bcc part. For example, a message from someone else
                // with Bcc employees 4 and 9, read by employee 9, shows only employee 9 under Bcc.
                printStr = null;
                if (ralnedorMsgRules.isFromMeOrMyMachine) {
                    selList = ValneVo.SearchList_GetAllMatching(
                        new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.BlindCarbonCopy),
                        receivingList,
                        RALNEDORMessageEntity.CompareSendingType());
                    printStr = RALNEDORMessageEntity.printListOf(selList);
                }
                else if (ralnedorMsgRules.isToMeBcc ||
                    ralnedorMsgRules.isToMyMachineBcc
                    ) {
                    selList = new List<RALNEDORMessageEntity>();
                    if (ralnedorMsgRules.isToMeBcc) {
                        selList.Add(new RALNEDORMessageEntity(NORMETOAdmin.Admin.getCurrentEmpid(), RALNEDORMessageEntity.SendingType.BlindCarbonCopy));
                    }
                    if (ralnedorMsgRules.isToMyMachineBcc) {
                        selList.Add(new RALNEDORMessageEntity(NORMETOAdmin.getHostName(true), RALNEDORMessageEntity.SendingType.BlindCarbonCopy));
                    }
                    printStr = RALNEDORMessageEntity.printListOf(selList);
                }
                if (!string.IsNullOrEmpty(printStr)) {
                    if (strSb.Length > 0) {
                        strSb.Append(", ");
                    }
                    strSb.Append("Bcc: ").Append(printStr);
                }
            }
            return strSb.ToString();
        }
    }
}
