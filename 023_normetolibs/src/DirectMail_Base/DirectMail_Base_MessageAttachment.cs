/*
 * Represents one attachment row of a direct-mail message and maps it to and from the
 * "directmail_message_attachment" table. The message_tableNumber and message_id pair links an
 * attachment to its parent message, and the remaining fields hold document metadata, file details
 * and a completion flag. The class copies and compares these fields by value, then delegates to
 * the NORMETOObject base for inherited members. Column metadata is built once and shared by every
 * instance, the nested ListContainer and ObjSqlHandler. ListContainer loads only attachments
 * marked complete, and ObjSqlHandler sets that flag in bulk, grouping the items by source table
 * number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;

using VelteRix;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs.DirectMail_Base {
    /// <summary>
    /// Every field declared here carries XmlIgnore, so XML serialization sees only what the base
    /// exposes. The base is constructed with the local database location, and both nested SQL
    /// helpers use that location too.
    /// </summary>
    [Serializable]
    public class DirectMail_Base_MessageAttachment : NORMETOObject, INotifyPropertyChanged {
        /// <summary>
        /// The constructor subscribes PropertyChanged_Occurred to this event, so a derived class
        /// that overrides the hook is notified of every NotifyPropertyChanged call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds the parent message's table number. select(List&lt;DirectMail_Base_Message&gt;)
        /// matches it against each message's sourceTableNumber.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long? message_tableNumber;
        /// <summary>
        /// Holds the parent message's id, the second half of the link that the select methods, the
        /// insert/update values and CompareMsgTableNumberAndId use.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long? message_id;
        /// <summary>
        /// directmail_id is copied and compared, but it is not among the SQL columns and
        /// setMemberFromSqlValue never sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string directmail_id;
        [System.Xml.Serialization.XmlIgnore]
        public string documentTitle;
        [System.Xml.Serialization.XmlIgnore]
        public string documentDescription;

        [System.Xml.Serialization.XmlIgnore]
        public string fileName;
        /// <summary>
        /// Persisted in the size_in_bytes column as Int64. setMemberFromSqlValue unboxes it
        /// directly, so the stored value must arrive as a boxed long.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long sizeInBytes;
        /// <summary>
        /// Nullable: when null, FileCreatedDateTimeStr returns an empty string, and a null value is
        /// also what gets written to file_created_datetime.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime? fileCreatedDateTime;

        /// <summary>
        /// Both ListContainer.select overloads only return rows where this is true, and
        /// ObjSqlHandler.update_complete_true is what sets it in the table.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool complete;

        /// <summary>
        /// Kept only in memory: it is not serialized, copied, compared or listed as a SQL column.
        /// </summary>
        [NonSerialized] 
        [System.Xml.Serialization.XmlIgnore]
        public byte[] fileData;

        /// <summary>
        /// Like fileData, this flag is not copied, compared or mapped to a SQL column.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool isSocCcd;

        /// <summary>
        /// Shared cache of base plus attachment columns. It is filled once by SqlColumnListStatic
        /// and returned to every caller.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        /// <summary>
        /// Set only after the column list is fully built and sorted, so the unlocked check in
        /// SqlColumnListStatic can skip the lock on later calls.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Guards the one-time build of sqlColumnList so concurrent first callers do not build it
        /// twice.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();


        #region simple methods

        [System.Xml.Serialization.XmlIgnore]
        public string FileName {
            get {
                return this.fileName;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public long SizeInBytes {
            get {
                return this.sizeInBytes;
            }
        }
        /// <summary>
        /// Returns month/day/four-digit year with a 12-hour clock and an AM/PM designator. No
        /// culture is passed, so the separators and designator follow the current culture.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string FileCreatedDateTimeStr {
            get {
                if(!this.fileCreatedDateTime.HasValue) return string.Empty;
                else return this.fileCreatedDateTime.Value.ToString("MM/dd/yyyy h:mm:ss tt");
            }
        }

        #endregion

        #region constructors
        /// <summary>
        /// Binds the object to the local database and hooks its own PropertyChanged_Occurred
        /// handler.
        /// </summary>
        public DirectMail_Base_MessageAttachment() : base(RensaFen.DatabaseLocation.Local) {
            this.PropertyChanged += this.PropertyChanged_Occurred;
        }
        #endregion

        #region syncing properties

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property or method name when no
        /// argument is given.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "") {
            if(this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// No-op hook. Derived classes override it to react to changes raised through
        /// NotifyPropertyChanged.
        /// </summary>
        protected virtual void PropertyChanged_Occurred(object sender, PropertyChangedEventArgs e) {
            //do nothing
        }

        #endregion

        #region copy methods
        /**
            people shouldn't be expecting methods to return anything, they should simply
            modify the instance that called it, and if they need to do anything with the
            instance passed in to the method, they should explicitly pass it in by 'ref'
        **/

        public override void Copy(NORMETOObject source) {
            // A null source or one of another type is ignored without error. Otherwise it copies
            // the id too (copyId true) and makes a full copy (partialClone false).
            if(source == null || !(source is DirectMail_Base_MessageAttachment)) return;
            this.Copy((DirectMail_Base_MessageAttachment) source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
            // Same type filter as the one-argument overload, but passes the caller's copyId and
            // partialClone through unchanged.
            if(source == null || !(source is DirectMail_Base_MessageAttachment)) return;
            this.Copy((DirectMail_Base_MessageAttachment) source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the message link, document metadata, file details and complete flag. It then lets
        /// BaseCopy handle inherited members according to copyId and partialClone, while fileData
        /// and isSocCcd are left as they were.
        /// </summary>
        public virtual void Copy(DirectMail_Base_MessageAttachment source, bool copyId, bool partialClone) {
            if(source == null) return;

            this.message_tableNumber = source.message_tableNumber;
            this.message_id = source.message_id;
            this.directmail_id = source.directmail_id;
            this.documentTitle = source.documentTitle;
            this.documentDescription = source.documentDescription;

            this.fileName = source.fileName;
            this.sizeInBytes = source.sizeInBytes;
            this.fileCreatedDateTime = source.fileCreatedDateTime;

            this.complete = source.complete;

            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// All fields declared in this class are XmlIgnore, so only the base's XML-serialized
        /// members need copying here.
        /// </summary>
        protected override void CopyXmlSerializedMembers(NORMETOObject source) {
            if(source == null || !(source is DirectMail_Base_MessageAttachment)) return;
            DirectMail_Base_MessageAttachment sourceCast = (DirectMail_Base_MessageAttachment) source;

            this.BaseCopyXmlSerializedMembers(sourceCast);
        }

        #endregion

        #region equals methods
        /// <summary>
        /// The hash is built only from base members, so two instances that differ only in fields
        /// declared here can share a hash code.
        /// </summary>
        public override int GetHashCode() {
            return this.BaseGetHashCode();
        }
        /// <summary>
        /// Any non-attachment or null argument is simply unequal rather than an error.
        /// </summary>
        public override bool Equals(Object obj) {
            if(obj == null || !(obj is DirectMail_Base_MessageAttachment)) return false;
            else return this.Equals((DirectMail_Base_MessageAttachment) obj);
        }
        public bool Equals(DirectMail_Base_MessageAttachment other) {
            if(other == null) return false;
            else return DirectMail_Base_MessageAttachment.Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and exactly one null is unequal. Otherwise each field that Copy
        /// transfers is compared in turn, and the first difference returns false before the base
        /// comparison runs. fileData and isSocCcd do not take part.
        /// </summary>
        public static bool Equals(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
            if(a == null && b == null) return true;
            else if((a == null && b != null) || (a != null && b == null)) return false;


            if(!object.Equals(a.message_tableNumber, b.message_tableNumber)) return false;
            if(!object.Equals(a.message_id, b.message_id)) return false;
            if(!string.Equals(a.directmail_id, b.directmail_id)) return false;
            if(!string.Equals(a.documentTitle, b.documentTitle)) return false;
            if(!string.Equals(a.documentDescription, b.documentDescription)) return false;

            if(!string.Equals(a.fileName, b.fileName)) return false;
            if(!object.Equals(a.sizeInBytes, b.sizeInBytes)) return false;
            if(!object.Equals(a.fileCreatedDateTime, b.fileCreatedDateTime)) return false;

            if(!object.Equals(a.complete, b.complete)) return false;

            return NORMETOObject.Equals(a, b);
        }

        #endregion

        #region SQL methods

        //## SQL-Retrieval Methods

        #region Table name, Sql columns, and SQL-retrieval related methods

        [System.Xml.Serialization.XmlIgnore]
        public override string TableName {
            // Table name that the base SQL handling uses for this type.
            get {
                return "directmail_message_attachment";
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic {
            // Double-checked initialization: the outer check avoids locking once built, and the
            // inner check stops a second thread from rebuilding after waiting on the lock. The
            // "id" and "insert_guid" columns looked up later are not added here, so they can only
            // be found if the base list supplies them.
            get {
                if(!sqlColumnList_isInit) {
                    lock(sqlColumnList_lockObj) {
                        if(!sqlColumnList_isInit) {
                            sqlColumnList = new List<SqlColumn>();

                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn> {
                                new SqlColumn("message_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("message_id", SqlColumn.DataType.Int64),

                                new SqlColumn("document_title", SqlColumn.DataType.String),
                                new SqlColumn("document_description", SqlColumn.DataType.String),
                                new SqlColumn("file_name", SqlColumn.DataType.String),
                                new SqlColumn("size_in_bytes", SqlColumn.DataType.Int64),
                                new SqlColumn("file_created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("complete", SqlColumn.DataType.Bool),
                            });

                            // Sorts the combined list by column name, which is the same comparer
                            // every SearchList_GetFirstMatching lookup in this class passes.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return DirectMail_Base_MessageAttachment.SqlColumnListStatic; } }

        /// <summary>
        /// Abstract list loader for attachment types. T needs a parameterless constructor so the
        /// base container can create one instance per row.
        /// </summary>
        public abstract class ListContainer<T> : NORMETOObjectListContainer<T> where T : DirectMail_Base_MessageAttachment, new() {
            public ListContainer() : base(RensaFen.DatabaseLocation.Local) { }

            /// <summary>
            /// Selects every column of the attachments belonging to one message, given by table
            /// number and id, with an Index_1 force-index hint. Only rows with complete = true are
            /// returned, and the result is whatever sqlSelect reports.
            /// </summary>
            public bool select(long message_tableNumber, long message_id) {
                SqlColumn col = null;

                // The selected columns are wrapped in a new list built from the shared static
                // columns, not the cached list itself.
                SqlColumnCollection columnCol = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(DirectMail_Base_MessageAttachment.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Index_1)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                return this.sqlSelect(null, columnCol, queryCondColl, false);
            }
            /// <summary>
            /// Loads complete attachments for several messages in one query and returns false at
            /// once for a null or empty list. Each message's id must have a value, because
            /// msg.id.Value throws InvalidOperationException on null.
            /// </summary>
            public bool select(List<DirectMail_Base_Message> msgList) {
                if(!msgList.NotNullOrEmpty()) return false;

                SqlColumn col = null;

                SqlColumnCollection columnCol = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(DirectMail_Base_MessageAttachment.SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Primary)));

                // Message i adds three conditions tagged with group i and positions 0, 1 and 2.
                // The And operator on each condition joins it within its group, and Or joins the
                // groups. With two messages (table 3, id 10) and (table 4, id 20), the conditions
                // are table 3, id 10, complete true in group 0 and table 4, id 20, complete true
                // in group 1.
                for(int i=0; i<msgList.Count; i++) {
                    DirectMail_Base_Message msg = msgList[i];

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, msg.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                                            SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { i, 0 });

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, msg.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                                            SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { i, 1 });

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                                            SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { i, 2 });
                }

                return this.sqlSelect(null, columnCol, queryCondColl, false);
            }
        }

        #endregion

        #region SQL-insertion/update methods

        /// <summary>
        /// Abstract write handler for attachment types, bound to the local database like
        /// ListContainer.
        /// </summary>
        public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T> where T : DirectMail_Base_MessageAttachment, new() {
            public ObjSqlHandler() : base(RensaFen.DatabaseLocation.Local) { }

            /// <summary>
            /// Marks every item in the list complete, issuing one update per source table number.
            /// Example: ids 5 and 9 in table 3 plus id 7 in table 4 give two updates, table 3 with
            /// id IN (5, 9) and table 4 with id IN (7). A null or empty list returns true because
            /// there is nothing to do. Any failure logs to errorTracker and returns false, and this
            /// method does not undo updates already made for earlier table numbers.
            /// </summary>
            public bool update_complete_true(List<T> list, ThreadWrapper bwWrap, ref NORMETOErrorTracker errorTracker) {
                if(!list.NotNullOrEmpty()) return true;
                StringBuilder errStrBldr = null;

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // condColl holds only the new value (complete = true) that each per-table update
                // writes.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                SqlColumn id_col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), DirectMail_Base_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());

                //list of tableNumbers
                List<long> sourceTableNums = null;
                foreach(T item in list) {
                    // Collects the items' sourceTableNumber values into a list kept in ascending
                    // order, passing bwWrap through to the helper.
                    ValneVo.InsertIntoSortedList(ref sourceTableNums, item.sourceTableNumber, null, NORMETOLong.CompareNormal(), false, -1, bwWrap);
                }
                // If no table numbers were collected, the method fails without adding an error
                // entry.
                if(!sourceTableNums.NotNullOrEmpty()) return false;

                //create a sorted copy of list, sorted by sourceTable
                List<T> listCopy = ValneVo.getNewList<T>(list);
                // The copy is sorted with the same CompareSourceTable comparer that
                // SearchList_GetAllMatching uses below, which the matching search depends on.
                ValneVo.Sort(ref listCopy, DirectMail_Base_MessageAttachment.CompareSourceTable(), bwWrap);


                //run through list of tableNumbers
                foreach(long tableNum in sourceTableNums) {
                    // Creates a probe item that carries only the table number, so it acts as the
                    // search key for CompareSourceTable.
                    T item = new T();
                    item.sourceTableNumber = tableNum;

                    //binary search to find items that match tableNumber
                    List<T> matchingList = ValneVo.SearchList_GetAllMatching(item, listCopy, DirectMail_Base_MessageAttachment.CompareSourceTable(), bwWrap);
                    // Every table number came from the list itself, so an empty match here is
                    // treated as an internal error.
                    if(!matchingList.NotNullOrEmpty()) {
                        errStrBldr = new StringBuilder();
                        errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("matchingList is null or empty");
                        NORMETOErrorTracker.addStr(ref errorTracker, errStrBldr.ToString(), true);
                        return false;
                    }


                    //store ids of matchingList in ids collection
                    List<long> idsCollection = null;
                    foreach(T matchingItem in matchingList) {
                        // Rows are updated by id, so an item that was never saved (no id) aborts
                        // the whole call.
                        if(!matchingItem.id.HasValue) {
                            errStrBldr = new StringBuilder();
                            errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("item.id == null");
                            NORMETOErrorTracker.addStr(ref errorTracker, errStrBldr.ToString(), true);
                            return false;
                        }
                        // Collects this table's ids in ascending order to build the IN condition
                        // below.
                        ValneVo.InsertIntoSortedList(ref idsCollection, matchingItem.id.Value, NORMETOLong.CompareNormal());
                    }


                    //setup queryCondColl for updating
                    SqlQueryConditionCollection myCondColl = new SqlQueryConditionCollection();
                    // The where-clause for this table: a primary-index hint plus id IN the
                    // collected ids. this.update then applies condColl's complete = true to those
                    // rows in table tableNum.
                    myCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Primary)));

                    // Converts the ids to an object list for the In condition's value.
                    List<object> idColList = ListUtil.convertListToListOfObject<object>(idsCollection);
                    myCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(id_col, idColList), SqlQueryCondition.Operator.In));


                    //update myCondColl with condColl - SqlValues marked complete true
                    if(!this.update(tableNum, condColl, myCondColl)) {
                        errStrBldr = new StringBuilder();
                        errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Message Attachment row(s) as complete");
                        NORMETOErrorTracker.addStr(ref errorTracker, errStrBldr.ToString(), true);
                        return false;
                    }
                }

                return true;
            }
        }

        #endregion

        /// <summary>
        /// Sets one field from a fetched column value, matched by column name. Names not listed
        /// here go to the base setter. The long and bool columns are unboxed directly, so a null or
        /// differently typed value throws. file_created_datetime is cast to DateTime?, so a null
        /// there is accepted.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
            switch(col.name) {
                case "message_table_number": this.message_tableNumber = (long) colVal.value; break;
                case "message_id": this.message_id = (long) colVal.value; break;

                case "document_title": this.documentTitle = (string) colVal.value; break;
                case "document_description": this.documentDescription = (string) colVal.value; break;

                case "file_name": this.fileName = (string) colVal.value; break;
                case "size_in_bytes": this.sizeInBytes = (long) colVal.value; break;
                case "file_created_datetime": this.fileCreatedDateTime = (DateTime?) colVal.value; break;

                case "complete": this.complete = (bool) colVal.value; break;
                default: this.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds this type's conditions or values to queryCondColl for the given action, creating
        /// the collection if the caller passed null. For Select it only adds a force-index hint
        /// plus, when idNotIncluded is set, the message link and complete flag. Insert and Update
        /// get those same three columns plus the file and document columns.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl
                                                    , bool forceAll, bool idNotIncluded)  {
            if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if(sqlActionType.Equals(SqlHandler.SqlActionType.Select)) {
                // Without an id, the select goes through Index_2. With an id, it uses the primary
                // index.
                if(idNotIncluded) queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex,
                                                                                MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Index_2)));
                else queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex,
                                                                   MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Primary)));
            }

            // Covers a select that cannot use the id, plus every insert and update. Either way,
            // the row is identified or written through the message link and complete flag. The
            // non-short-circuit & gives the same result as && on these bools.
            if((sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_tableNumber)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_id)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.complete)));
            }

            // File details and document metadata are written only on insert and update. They are
            // never used as select conditions.
            if(sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileName)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("size_in_bytes"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sizeInBytes)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_created_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fileCreatedDateTime)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("document_title"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.documentTitle)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("document_description"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.documentDescription)));
            }
        }

        /// <summary>
        /// Replaces both ref collections with new ones that select only the id column. The row must
        /// match this instance's sqlInsertGuid, message link and complete flag, using the Index_2
        /// hint, which lets the id of a row just inserted by this instance be read back.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
            SqlColumn col = null;
            colColl = new SqlColumnCollection();
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment.Indexes.Index_2)));

            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_tableNumber)));
            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.message_id)));

            col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.complete)));
        }

        /// <summary>
        /// The Description strings, not the enum names, are passed through GetEnumDescription as
        /// the force-index names, so changing a Description changes the index named in every query
        /// here.
        /// </summary>
        public enum Indexes : int {
            [System.ComponentModel.Description("primary")]
            Primary = 0,
            [System.ComponentModel.Description("Index_1")]
            Index_1 = 1,
            [System.ComponentModel.Description("Index_2")]
            Index_2 = 2,
        }
        #endregion

        #region keyed sorter methods

        /// <summary>
        /// Lazily created comparer instances. The CompareMsgTableNumber, CompareMsgId and
        /// CompareMsgTableNumberAndId accessors create each one on first request and reuse it
        /// afterwards.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<DirectMail_Base_MessageAttachment> MsgTableNumberComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<DirectMail_Base_MessageAttachment> MsgIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<DirectMail_Base_MessageAttachment> MsgTableNumberAndIdComparer = null;

        /// <summary>
        /// Comparer implementations. Each instance Compare delegates to a static CompareStatic so
        /// the combined comparer can reuse the single-key ones without an instance.
        /// </summary>
        public class ComparerClasses {
            public class CompareMsgTableNumber : IComparer<DirectMail_Base_MessageAttachment> {
                public int Compare(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    // Orders by message_tableNumber with the nullable long comparer, which also
                    // decides where attachments without a table number fall.
                    return NORMETOLong.CompareNullable().Compare(a.message_tableNumber, b.message_tableNumber);
                }
            }
            public class CompareMsgId : IComparer<DirectMail_Base_MessageAttachment> {
                public int Compare(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    return NORMETOLong.CompareNullable().Compare(a.message_id, b.message_id);
                }
            }
            public class CompareMsgTableNumberAndId : IComparer<DirectMail_Base_MessageAttachment> {
                public int Compare(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(DirectMail_Base_MessageAttachment a, DirectMail_Base_MessageAttachment b) {
                    // Orders by table number first and falls back to message id only on a tie. For
                    // example, (1, 9) sorts before (2, 3), and (2, 3) before (2, 8).
                    int c = CompareMsgTableNumber.CompareStatic(a, b);
                    if(c != 0) return c;

                    return CompareMsgId.CompareStatic(a, b);
                }
            }
        }

        /// <summary>
        /// Returns the cached comparer, creating it on first use. The same pattern is repeated for
        /// the two accessors below.
        /// </summary>
        public static IComparer<DirectMail_Base_MessageAttachment> CompareMsgTableNumber() {
            if(DirectMail_Base_MessageAttachment.MsgTableNumberComparer == null) DirectMail_Base_MessageAttachment.MsgTableNumberComparer = new ComparerClasses.CompareMsgTableNumber();
            return DirectMail_Base_MessageAttachment.MsgTableNumberComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment> CompareMsgId() {
            if(DirectMail_Base_MessageAttachment.MsgIdComparer == null) DirectMail_Base_MessageAttachment.MsgIdComparer = new ComparerClasses.CompareMsgId();
            return DirectMail_Base_MessageAttachment.MsgIdComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment> CompareMsgTableNumberAndId() {
            if(DirectMail_Base_MessageAttachment.MsgTableNumberAndIdComparer == null) DirectMail_Base_MessageAttachment.MsgTableNumberAndIdComparer = new ComparerClasses.CompareMsgTableNumberAndId();
            return DirectMail_Base_MessageAttachment.MsgTableNumberAndIdComparer;
        }

        #endregion
    }
}
