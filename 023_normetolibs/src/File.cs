/*
 * Holds one record of the ehr_file table, with its payload in a byte array, and maps it to and
 * from SQL columns through the NORMETOObject overrides. setMemberFromSqlValue fills fields from a
 * row, and getBaseSqlValues followed by getDerivedSqlValues builds the column values for select,
 * insert and update. getSqlSelectIdColumnInfo finds a new row's fid again from the insert_guid and
 * created_datetime stamped during the insert. After loading, setDataObj parses the bytes into a
 * typed obj chosen by misc, which the list view, getObjOfType and several comparers read. Static
 * helpers read, write, locate and launch files on disk, treating a name without a slash as one
 * under rootDir\temp. ListContainer runs filtered selects, and the nested Task runs a two-step
 * migration: retrieval builds the wrapper list and run saves each wrapper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.uts;
using System.IO;
using normeto.opti.utilities;
using NORMETO;
using System.ComponentModel;
using System.Diagnostics;
using normeto.opti.allscript;
using System.Xml;
using System.Data;
using System.Management;
using System.Security.Principal;
using CCR;

namespace normeto.libs
{
    /// <summary>
    /// Serializable for binary copies of the record; members marked NonSerialized and XmlIgnore
    /// below are left out of both binary and XML serialization.
    /// </summary>
    [Serializable]
    public class File : NORMETOObject, IUserListItem, I_NORMETOReflection_SetDataObj
    {
        /// <summary>
        /// Raw payload stored in the data column as a LongBlob; for structured records it holds the
        /// text that setDataObj decodes and deserializes into obj.
        /// </summary>
        public byte[] data;
        public string description;
        /// <summary>
        /// Record kind code: it is read from and written to the type column, not the type string
        /// field below. It also picks the class setDataObj parses into and becomes the deleted-row
        /// subtype when it is positive.
        /// </summary>
        public int misc;
        public string filename;
        /// <summary>
        /// Set by the constructors and covered by Copy and Equals, but SqlColumnListStatic has no
        /// column for it, so the SQL overrides here neither load nor store it.
        /// </summary>
        public int table;
        /// <summary>
        /// Same as table: constructor, Copy and Equals only, with no column in ehr_file; the
        /// persisted kind lives in misc.
        /// </summary>
        public string type;
        /// <summary>
        /// Set to 0 by the eight-argument constructor; like table, it has no ehr_file column here.
        /// </summary>
        public int storeLocationOnly;
        /// <summary>
        /// Null unless the ten-argument constructors supply it; no ehr_file column maps to it.
        /// </summary>
        public string filePath;
        /// <summary>
        /// Object parsed from data by setDataObj, or null when data is empty, misc is unlisted or
        /// parsing fails. Copy shares the same reference with the source, and Equals ignores it.
        /// </summary>
        public object obj;
        public Wrapper wrapperObj;
        /// <summary>
        /// Compared with object.Equals in Equals, and cast to int by CompareLab, so its underlying
        /// numeric value sets lab ordering.
        /// </summary>
        public ItemizedGroup.Lab lab;
        /// <summary>
        /// Stored in ident_pat_edu_rsrc and its _datetime column on insert and update, and usable
        /// as a filter in ListContainer.select.
        /// </summary>
        public Boolean identifiedAsPatientSpecificEducationResource;
        public DateTime? identifiedAsPatientSpecificEducationResourceDate;
        /// <summary>
        /// Loaded from the uploaded_pat and uploaded_pat_datetime columns by setMemberFromSqlValue.
        /// </summary>
        public Boolean uploadedForPatient;
        public DateTime? uploadedForPatientDate;

        /// <summary>
        /// Left out of serialization and not loaded from a SQL column here; the File code reads it
        /// only in the owning-doctor comparers, where a null sorts before any value.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int? owningDocEmpid;

        /// <summary>
        /// Column list shared by every File and built once, on first use, by SqlColumnListStatic.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// Set only after the list is filled and sorted, so a reader that sees true can skip the
        /// lock and use the finished list.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static bool sqlColumnList_isInit = false;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Int view of the Int64 base id: a null id or any id below 1 reads as 0, so fid &gt; 0 is
        /// the test for a saved row. The setter stores the value unchanged, so the -1 from the
        /// new-record constructor leaves id at -1 while fid still reads 0.
        /// </summary>
        public int fid
        {
            get { if (!this.id.HasValue || this.id.Value < 1) return 0; return (int)this.id.Value; }
            set { this.id = (Int64)value; }
        }

        public DateTime? date
        {
            get
            {
                return base.date;
            }
            set
            {
                base.date = value;
            }
        }

        /// <summary>
        /// File name that getScannerFile looks for, first under rootDir and then under the Windows
        /// system directory.
        /// </summary>
        public const string scannerPath = "scanner.ini";

        public File()
            : base()
        {
        }

        /// <summary>
        /// Constructor for a record not yet saved: fid -1 reads back as 0, so primaryKeyIsSet is
        /// false and an insert will assign the key.
        /// </summary>
        public File(int table, int acctid, int _misc, string filename, string description, DateTime? date, string type, int storeLocationOnly, string filePath)
            : this(-1, table, acctid, _misc, filename, description, date, type, storeLocationOnly, filePath)
        {
        }

        /// <summary>
        /// Leaves storeLocationOnly at 0 and filePath null.
        /// </summary>
        public File(int fid, int table, int acctid, int _misc, string filename, string description, DateTime? date, string type)
            : this(fid, table, acctid, _misc, filename, description, date, type, 0, null)
        {
        }

        /// <summary>
        /// fid goes through the property, so it is stored in the Int64 base id; acctid and date are
        /// also base members.
        /// </summary>
        public File(int fid, int table, int acctid, int _misc, string filename, string description, DateTime? date, string type, int storeLocationOnly, string filePath)
            : this()
        {
            this.fid = fid;
            this.table = table;
            this.acctid = acctid;
            this.filename = filename;
            this.description = description;
            this.date = date;
            this.type = type;
            this.storeLocationOnly = storeLocationOnly;
            this.filePath = filePath;
            this.misc = _misc;
        }

        /// <summary>
        /// Display text is the displayDate result, a space, the description, then the filename in
        /// brackets, e.g. "&lt;date&gt; Scan [a.pdf]".
        /// </summary>
        public override string ToString()
        {
            return NORMETOAdmin.displayDate(this.date) + " " + this.description + " [" + this.filename + "]";
        }

        /// <summary>
        /// Adds the File part after the base text, with a pipe between them when the base wrote
        /// anything; the null check covers a builder the base left null, so the File part is always
        /// written.
        /// </summary>
        public override void ToString2(ref System.Text.StringBuilder sb)
        {
            base.ToString2(ref sb);
            if (sb != null && sb.Length > 0)
                sb.Append("|");
            if (sb == null)
                sb = new StringBuilder();
            // The label "type" here carries misc, the same value that is stored in the type
            // column.
            sb.Append("File-acctid:" + this.acctid + ",type:" + this.misc);
            if (this.obj != null)
            {
                if (obj is Observation)
                {
                    Observation o = (Observation)obj;
                    sb.Append("obj(Observation)-");
                    if (o.Identifier != null && !String.IsNullOrEmpty(o.Identifier.Identifier))
                        sb.Append("identifier:" + o.Identifier.Identifier);
                }
            }
        }

        /// <summary>
        /// Returns obj cast to T, or default(T) when obj is null or of another type, so callers can
        /// probe for a kind without catching cast exceptions.
        /// </summary>
        public T getObjOfType<T>()
        {
            if (this.obj == null || !(this.obj is T))
                return default(T);
            return (T)this.obj;
        }

        /// <summary>
        /// Identifies the record by its id alone, wrapped as one Id entry.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id));
                return list;
            }
        }

        /// <summary>
        /// The hash comes from the base object only; none of the File fields compared in Equals
        /// feed into it.
        /// </summary>
        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        /// <summary>
        /// Object overload: null or a non-File argument is unequal; otherwise the typed overloads
        /// do the field comparison.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is File))
                return false;
            else
                return this.Equals((File)obj);
        }

        public bool Equals(File other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }

        /// <summary>
        /// Compares field by field and returns at the first difference; two nulls are equal and a
        /// single null is unequal.
        /// </summary>
        public static bool Equals(File a, File b)
        {
            if (a == null && b == null) return true;
            if ((a == null && b != null) || (a != null && b == null)) return false;
            // Compares the serialized xml and the data bytes by content. obj and wrapperObj are
            // not part of equality. Remaining base fields are left to NORMETOObject.Equals.
            if (!String.Equals(a.xml, b.xml)) return false;
            if (!NORMETOArray.ArrayEquals(a.data, b.data, false)) return false;
            if (!String.Equals(a.description, b.description)) return false;
            if (!a.misc.Equals(b.misc)) return false;
            if (!String.Equals(a.filename, b.filename)) return false;
            if (!a.table.Equals(b.table)) return false;
            if (!String.Equals(a.type, b.type)) return false;
            if (!a.storeLocationOnly.Equals(b.storeLocationOnly)) return false;
            if (!String.Equals(a.filePath, b.filePath)) return false;
            if (!object.Equals(a.lab, b.lab)) return false;
            if (!a.identifiedAsPatientSpecificEducationResource.Equals(b.identifiedAsPatientSpecificEducationResource)) return false;
            // object.Equals on the nullable dates treats two nulls as equal and a null against a
            // value as unequal.
            if (!object.Equals(a.identifiedAsPatientSpecificEducationResourceDate, b.identifiedAsPatientSpecificEducationResourceDate)) return false;
            if (!a.uploadedForPatient.Equals(b.uploadedForPatient)) return false;
            if (!object.Equals(a.uploadedForPatientDate, b.uploadedForPatientDate)) return false;
            // Ends with the base comparison, so a difference in any base field also makes the two
            // Files unequal.
            return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Ignores a null or non-File source; otherwise copies everything, including the id, as a
        /// full rather than partial clone.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is File))
                return;
            this.Copy((File)source, true, false);
        }

        /// <summary>
        /// Same type check, with copyId and partialClone passed through to the typed Copy.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is File))
                return;
            this.Copy((File)source, copyId, partialClone);
        }

        /// <summary>
        /// Assigns each field by reference, so data and obj end up shared with the source: changing
        /// bytes in one record's array shows in the other. wrapperObj and owningDocEmpid are not
        /// copied. copyId and partialClone are only passed on to BaseCopy.
        /// </summary>
        public virtual void Copy(File source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            this.data = source.data;
            this.description = source.description;
            this.misc = source.misc;
            this.filename = source.filename;
            this.table = source.table;
            this.type = source.type;
            this.storeLocationOnly = source.storeLocationOnly;
            this.filePath = source.filePath;
            this.obj = source.obj;
            this.lab = source.lab;
            this.identifiedAsPatientSpecificEducationResource = source.identifiedAsPatientSpecificEducationResource;
            this.identifiedAsPatientSpecificEducationResourceDate = source.identifiedAsPatientSpecificEducationResourceDate;
            this.uploadedForPatient = source.uploadedForPatient;
            this.uploadedForPatientDate = source.uploadedForPatientDate;
            base.BaseCopy(source, copyId, partialClone);
        }
        #region SqlOperator

        /// <summary>
        /// Table that the SQL overrides in this class read and write.
        /// </summary>
        public override string TableName
        {
            get { return "ehr_file"; }
        }

        /// <summary>
        /// Double-checked lazy setup: the flag is tested without the lock on the fast path, then
        /// again inside the lock, so two threads racing on first use build the list once.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (sqlColumnList_isInit)
                    return File.sqlColumnList;
                lock (sqlColumnList_lockObj)
                {
                    if (!sqlColumnList_isInit)
                    {
                        // The field is assigned before it is filled, but readers on the fast path
                        // wait for the flag, which is set last.
                        File.sqlColumnList = new List<SqlColumn>();
                        // fid is the key, type carries misc and datet carries date; table,
                        // filename, description, filePath and storeLocationOnly have no column in
                        // this list.
                        File.sqlColumnList.AddRange(
                            new List<SqlColumn> {
                            new SqlColumn("fid", SqlColumn.DataType.Int32),
                            new SqlColumn("locid", SqlColumn.DataType.Int32),
                            new SqlColumn("empid", SqlColumn.DataType.Int32),
                            new SqlColumn("acctid", SqlColumn.DataType.Int32),
                            new SqlColumn("type", SqlColumn.DataType.Int32),
                            new SqlColumn("datet", SqlColumn.DataType.DateTime),
                            new SqlColumn("data", SqlColumn.DataType.LongBlob),
                            new SqlColumn("insert_guid", SqlColumn.DataType.String),
                            new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("ident_pat_edu_rsrc", SqlColumn.DataType.Bool),
                            new SqlColumn("ident_pat_edu_rsrc_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("uploaded_pat", SqlColumn.DataType.Bool),
                            new SqlColumn("uploaded_pat_datetime", SqlColumn.DataType.DateTime)
                            }
                        );
                        // Ordered with SqlColumn.CompareName, the same comparer that every
                        // SearchList_GetFirstMatching lookup below passes in.
                        ValneVo.Sort<SqlColumn>(ref File.sqlColumnList, SqlColumn.CompareName());
                        sqlColumnList_isInit = true;
                    }
                }
                return File.sqlColumnList;
            }
        }

        /// <summary>
        /// Instance view of the shared static list, so every File reports the same column set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return File.SqlColumnListStatic; }
        }

        /// <summary>
        /// Maps one column value onto its field; any column not named here goes to
        /// setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "fid":
                    // The value arrives boxed as Int32 and must be unboxed as Int32 before
                    // widening to Int64; unboxing a boxed Int32 straight to Int64 throws
                    // InvalidCastException.
                    this.id = (Int64)(Int32)colVal.value;
                    break;
                case "type":
                    // The type column fills misc, not the type string field.
                    this.misc = (Int32)colVal.value;
                    break;
                case "datet":
                    // A null column value casts to a null DateTime?, leaving the date unset.
                    this.date = (DateTime?)colVal.value;
                    break;
                case "data":
                    this.data = (Byte[])colVal.value;
                    break;
                case "ident_pat_edu_rsrc":
                    this.identifiedAsPatientSpecificEducationResource = (Boolean)colVal.value;
                    break;
                case "ident_pat_edu_rsrc_datetime":
                    this.identifiedAsPatientSpecificEducationResourceDate = (DateTime?)colVal.value;
                    break;
                case "uploaded_pat":
                    this.uploadedForPatient = (Boolean)colVal.value;
                    break;
                case "uploaded_pat_datetime":
                    this.uploadedForPatientDate = (DateTime?)colVal.value;
                    break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Adds fid only for a select or insert of a record whose fid is positive, e.g. fid 42 on a
        /// select yields the condition fid = 42 and idNotIncluded false. For an update, a delete or
        /// an unsaved record it adds nothing, and the true idNotIncluded makes getDerivedSqlValues
        /// match on the other columns instead.
        /// </summary>
        public override void getBaseSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            // Starts true so that every path that does not add fid reports the id as missing.
            idNotIncluded = true;
            bool fidSet = true;
            if (this.fid < 1)
                fidSet = false;
            // The collection is created when the caller passed null, and the ref parameter hands
            // the new one back.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) && fidSet)
            {
                // If the lookup finds no fid column, nothing is added and idNotIncluded stays
                // true.
                SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("fid"), this.SqlColumnList, SqlColumn.CompareName());
                if (column != null)
                {
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.fid)));
                    idNotIncluded = false;
                }
            }
        }

        /// <summary>
        /// Adds the other column values by action type. A select without an id matches insert_guid,
        /// locid, empid, acctid, datet and type. An insert writes a new insert_guid,
        /// created_datetime, those same columns, last_modified_datetime, data and the
        /// ident_pat_edu_rsrc pair. An update writes the same set without insert_guid and
        /// created_datetime.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            // && binds tighter than ||, so this reads as (select with no id) or insert.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                // Each insert gets a new 32-character hex key, a Guid string with its four dashes
                // removed, which getSqlSelectIdColumnInfo later uses to find the fid of the new
                // row.
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                    this.sqlInsertGuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
                // On a select the stored guid is used only if one is already set, so a record that
                // was never inserted adds no guid condition.
                if (!String.IsNullOrEmpty(this.sqlInsertGuid))
                {
                    SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.sqlInsertGuid)));
                }
            }
            // Shared by the created and last-modified steps, so an insert stamps both columns with
            // one clock reading.
            DateTime? now = null;
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                if (!now.HasValue)
                    now = NORMETOClock.getNow();
                // Kept on the object as well, because getSqlSelectIdColumnInfo matches on
                // createdDateTime together with insert_guid.
                this.createdDateTime = now;
                SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.createdDateTime)));
            }
            // Same precedence as above: (select with no id) or insert or update.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.locid)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.empid)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.acctid)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.date)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), this.SqlColumnList, SqlColumn.CompareName());
                // misc is written to the type column.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.misc)));
            }
            // Insert and update both refresh last_modified_datetime and rewrite data and the
            // ident_pat_edu_rsrc pair, even when the bytes did not change.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                if (!now.HasValue)
                    now = NORMETOClock.getNow();
                this.lastModifiedDateTime = now;
                SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.lastModifiedDateTime)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.data)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.identifiedAsPatientSpecificEducationResource)));
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.identifiedAsPatientSpecificEducationResourceDate)));
            }
        }

        /// <summary>
        /// Builds the query that finds the fid of a just-inserted row: select fid where insert_guid
        /// and created_datetime equal the values getDerivedSqlValues stored on this object during
        /// the insert. Both collections are replaced, not added to.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("fid"), File.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(column);
            condColl = new SqlQueryConditionCollection();
            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), File.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.sqlInsertGuid)));
            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), File.SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.createdDateTime)));
        }

        /// <summary>
        /// fid reads 0 for a null or non-positive id, so a record holding id -1 counts as unsaved.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return this.fid > 0;
        }
        #endregion

        /// <summary>
        /// Tags deleted-row entries for this class as EhrFile.
        /// </summary>
        public override bool getDeletedRowInfo_ItemType(out DeletedRowInfo.ItemType? itemType)
        {
            itemType = DeletedRowInfo.ItemType.EhrFile;
            return true;
        }
        /// <summary>
        /// Reports a patient only for a positive acctid; 0 or a negative value returns false with a
        /// null out value.
        /// </summary>
        public override bool getDeletedRowInfo_PatientAcctid(out long? patientAcctid)
        {
            patientAcctid = null;
            if (this.acctid <= 0)
                return false;
            patientAcctid = this.acctid;
            return true;
        }
        /// <summary>
        /// misc becomes the subtype only when positive; 0 or below returns false with a null out
        /// value.
        /// </summary>
        public override bool getDeletedRowInfo_ItemSubType(out long? itemSubType)
        {
            itemSubType = null;
            if (this.misc <= 0)
                return false;
            itemSubType = this.misc;
            return true;
        }

        /// <summary>
        /// Empty override, so calling deserialize on a File leaves the object unchanged.
        /// </summary>
        protected override void deserialize<T>(string xml)
        {
        }

        /// <summary>
        /// Rebuilds obj from data according to misc. Codes 3, 7 and 14 give BasicOrder, 8 and 15
        /// give DrugAllergy, and 13 and 17 give MedRecProblem; each other listed code maps to one
        /// class. An unlisted code such as 12 leaves obj null.
        /// </summary>
        public void setDataObj()
        {
            this.obj = null;
            // obj was cleared just above, so empty data leaves it null rather than keeping an
            // object from earlier bytes.
            if (!NORMETOArray.NotNullOrEmpty(this.data))
                return;
            try
            {
                // The checks are separate ifs rather than else-ifs, but no code appears twice, so
                // at most one branch assigns obj; an exception in it is caught below and leaves
                // obj null.
                if (this.misc.Equals(3) || this.misc.Equals(7) || this.misc.Equals(14))
                    this.obj = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(1))
                    this.obj = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(2))
                    this.obj = NORMETOAdmin.Deserialize<Immunization>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(4))
                    this.obj = NORMETOAdmin.Deserialize<StructuredProductType>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(5))
                    this.obj = NORMETOAdmin.Deserialize<ResultType>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(6))
                    this.obj = NORMETOAdmin.Deserialize<Formulary>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(8) || this.misc.Equals(15))
                    this.obj = NORMETOAdmin.Deserialize<DrugAllergy>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(9))
                    this.obj = NORMETOAdmin.Deserialize<DrugAllergyLog>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(10))
                    this.obj = NORMETOAdmin.Deserialize<DrugInteraction>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(11))
                    this.obj = NORMETOAdmin.Deserialize<DrugList>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(13))
                    this.obj = NORMETOAdmin.Deserialize<MedRecProblem>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(16))
                    this.obj = NORMETOAdmin.Deserialize<Observation>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(17))
                    this.obj = NORMETOAdmin.Deserialize<MedRecProblem>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(20))
                    this.obj = NORMETOAdmin.Deserialize<MedRecProcedure>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(23))
                    this.obj = NORMETOAdmin.Deserialize<MedRecIntervention>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(21))
                    this.obj = NORMETOAdmin.Deserialize<MedRecSmokingStatus>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(22))
                    this.obj = NORMETOAdmin.Deserialize<MedRecImplantableDevice>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(24))
                    this.obj = NORMETOAdmin.Deserialize<MedRecDiagnosticStudy>(Wrapper.ByteArrayToStr(this.data), true);
                if (this.misc.Equals(25))
                    this.obj = NORMETOAdmin.Deserialize<MedRecDevice>(Wrapper.ByteArrayToStr(this.data), true);
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Picks one of four info/data table pairs and the matching DataType values through the
        /// helpers below.
        /// </summary>
        public enum splitTableType { patFile, patPhoto, InsCard, medImages }

        /// <summary>
        /// Reads with the size limit in force.
        /// </summary>
        public static byte[] getBytesFromFile(string file, bool prompts)
        {
            return File.getBytesFromFile(file, prompts, false);
        }

        /// <summary>
        /// Returns null for a missing file, or for one larger than 8388608 bytes unless
        /// allowLargeFiles is true, showing a message box only when prompts is set. Otherwise it
        /// returns the whole file in an array sized to its length.
        /// </summary>
        public static byte[] getBytesFromFile(string file, bool prompts, bool allowLargeFiles)
        {
            if (!System.IO.File.Exists(file)) return null;
            FileInfo fi = new FileInfo(file);
            long fileSize = fi.Length;
            if (fileSize > 8388608 && !allowLargeFiles)
            {
                if (prompts)
                    MessageBox.Show("File is too large to process");
                return null;
            }
            else
            {
                byte[] bytesFromFile = new byte[(int)fileSize];
                try
                {
                    using (FileStream fs = System.IO.File.OpenRead(file))
                    {
                        int bytesRead = 0;
                        int numBytesToRead = bytesFromFile.Length;
                        int bytesReadFile = 0;
                        // Read may return fewer bytes than asked, so the offset grows and the
                        // remaining count shrinks until the array is full; e.g. a 10-byte file
                        // read as 6 then 4 bytes ends with bytesRead 10 and numBytesToRead 0.
                        while (bytesRead < bytesFromFile.Length)
                        {
                            bytesReadFile = fs.Read(bytesFromFile, bytesRead, numBytesToRead);
                            // A zero return marks end of stream; breaking here stops the loop when
                            // the file yields fewer bytes than its length promised.
                            if (bytesReadFile <= 0)
                            {
                                break;
                            }
                            bytesRead += bytesReadFile;
                            numBytesToRead -= bytesReadFile;
                        } 
                        // A short read becomes an IOException, which the catch below does not
                        // handle, so it reaches the caller.
                        if (bytesRead < bytesFromFile.Length)
                            throw new IOException("Could not completely read file " + file);
                        fs.Close();
                    }
                }
                catch (OperationCanceledException) {}
                return bytesFromFile;
            }
        }

        /// <summary>
        /// Copies the string's UTF-16 code units straight into bytes, two per char in memory order,
        /// with no encoding step; "AB" becomes four bytes.
        /// </summary>
        public static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Reverse of GetBytes; the byte count must be even, because an odd count asks BlockCopy to
        /// write one byte past the char array, which makes it throw ArgumentException.
        /// </summary>
        public static string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        /// <summary>
        /// Writes bytes and returns the path actually used, or null after showing a message. A null
        /// name becomes "temp", and a name without a slash goes under rootDir\temp. An existing
        /// file is deleted first; if it cannot be removed, a numbered name is tried instead.
        /// </summary>
        public static string saveFile(string filename, byte[] bytes)
        {
            if (filename == null) filename = "temp";
            // Sets the process-wide current directory, which changes how every relative path in
            // the process resolves.
            if (NORMETOAdmin.rootDir != null)
                Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            try
            {
                string pathToBeWritten = null;
                // Any slash means the name is already a path; e.g. "a.pdf" becomes
                // rootDir\temp\a.pdf, while "C:/x/a.pdf" is used as given.
                if (filename.Contains("\\") || filename.Contains("/"))
                    pathToBeWritten = filename;
                else
                    pathToBeWritten = NORMETOAdmin.rootDir + "\\temp\\" + filename;
                // Slashes are normalized only to find the last separator; the text before it is
                // the folder, which is created if missing.
                string pathBase = pathToBeWritten.Substring(0, pathToBeWritten.Replace('\\', '/').LastIndexOf('/'));
                if (!Directory.Exists(pathBase))
                    Directory.CreateDirectory(pathBase);
                int fileCount = 0;
                string appendPath = pathToBeWritten;
                // Example: if report.pdf exists and cannot be deleted, report1.pdf is tried, then
                // report2.pdf, each deleted if present, for up to 1000 names before giving up with
                // a message.
                while (System.IO.File.Exists(appendPath))
                {
                    try
                    {
                        System.IO.File.Delete(appendPath);
                    }
                    catch (Exception e) { }
                    // As soon as a delete succeeds, the current name is reused.
                    if (!System.IO.File.Exists(appendPath))
                        break;
                    fileCount++;
                    if (fileCount > 1000)
                    {
                        MessageBox.Show("Unable to write to location :" + pathToBeWritten);
                        return null;
                    }
                    // The number goes before the last period of the original path, not of the
                    // previous numbered name, so the counts do not pile up.
                    int periodIndex = pathToBeWritten.LastIndexOf('.');
                    string ext = pathToBeWritten.Substring(periodIndex);
                    appendPath = pathToBeWritten.Substring(0, periodIndex) + fileCount + ext;
                }
                // WriteAllBytes creates the file or overwrites it.
                System.IO.File.WriteAllBytes(appendPath, bytes);
                return appendPath;
            }
            catch (Exception ex)
            {
                // Any other failure shows the exception text and ends in the null return below.
                MessageBox.Show("Error in saveFile:" + ex);
            }
            return null;
        }

        /// <summary>
        /// Takes base64 image text: decodes it, loads an image from the bytes and saves it to
        /// filename. Bad base64, bytes that are not an image, or a failed save all return false.
        /// </summary>
        public static bool saveFile(string filename, string data)
        {
            try
            {
                byte[] bytes = System.Convert.FromBase64String(data);
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes, 0, bytes.Length))
                {
                    stream.Write(bytes, 0, bytes.Length);
                    System.Drawing.Image image = System.Drawing.Image.FromStream(stream, true);
                    image.Save(filename);
                    return true;
                }
            }
            catch (Exception e) { }
            return false;
        }

        /// <summary>
        /// Saves the bytes with saveFile, then gives the saved path to the first handler in fea
        /// whose filext ends it; with no match or no handlers it opens the file through
        /// executeFile(string).
        /// </summary>
        public static void executeFile(string filename, byte[] data, RALNEDORFileExecutableArgs[] fea)
        {
            string saveFile = File.saveFile(filename, data);
            if(fea != null)
            {
                for (int j = 0; j < fea.Length; j++)
                {
                    // EndsWith is case-sensitive here, so a handler for ".pdf" does not match
                    // "a.PDF".
                    if (saveFile.EndsWith(fea[j].filext))
                    {
                        fea[j].exec(saveFile);
                        return;
                    }
                }
            }
            File.executeFile(saveFile);
        }

        /// <summary>
        /// Opens a file with the program the shell associates with it, resolving bare names under
        /// rootDir\temp as saveFile does.
        /// </summary>
        public static void executeFile(string filename)
        {
            if (filename == null)
                return;
            Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            string path = null;
            if (filename.Contains("\\") || filename.Contains("/"))
                path = filename;
            else
                path = NORMETOAdmin.rootDir + "\\temp\\" + filename;
            try
            {
                try
                {
                    System.Diagnostics.Process.Start(path);
                }
                catch (Win32Exception e)
                {
                    // If the shell launch fails with Win32Exception, it retries by starting
                    // IExplore.exe with the same path.
                    System.Diagnostics.Process.Start("IExplore.exe", path);
                }
            }
            catch (Win32Exception e)
            {
                // If that launch fails as well, the rootDir\temp folder is opened the same way
                // instead.
                System.Diagnostics.Process.Start("IExplore.exe", NORMETOAdmin.rootDir + "\\temp\\");
            }
        }

        /// <summary>
        /// Resolves a name without checking that the file exists; returns false only for a null
        /// name.
        /// </summary>
        public static bool getFilePath(string filename, out string filePathAndName)
        {
            filePathAndName = null;
            if (filename == null)
                return false;
            Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            if (filename.Contains("\\") || filename.Contains("/"))
                filePathAndName = filename;
            else
                filePathAndName = NORMETOAdmin.rootDir + "\\temp\\" + filename;
            return true;
        }

        /// <summary>
        /// Applies the same name resolution as saveFile before checking for the file.
        /// </summary>
        public static bool fileExists(string filename)
        {
            if (filename == null)
                return false;
            Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            string path = null;
            if (filename.Contains("\\") || filename.Contains("/"))
                path = filename;
            else
                path = NORMETOAdmin.rootDir + "\\temp\\" + filename;
            return System.IO.File.Exists(path);
        }

        /// <summary>
        /// Deletes the resolved file and reports success by checking that it is gone.
        /// </summary>
        public static bool deleteFile(string filename)
        {
            if (filename == null)
                return false;
            Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            string path = null;
            if (filename.Contains("\\") || filename.Contains("/"))
                path = filename;
            else
                path = NORMETOAdmin.rootDir + "\\temp\\" + filename;
            // File.Delete raises no error when the file is absent from an existing folder, so a
            // missing file still ends in true.
            System.IO.File.Delete(path);
            return !File.fileExists(filename);
        }

        /// <summary>
        /// Returns null for a value outside the four enum members, e.g. an integer cast to the
        /// enum.
        /// </summary>
        public static string getInfoTable(splitTableType type)
        {
            if (type == splitTableType.patFile)
                return "pat_file";
            else if (type == splitTableType.patPhoto)
                return "pat_photo_info";
            else if (type == splitTableType.InsCard)
                return "ins_card_info";
            else if (type == splitTableType.medImages)
                return "med_image_info";
            return null;
        }

        public static string getDataTable(splitTableType type)
        {
            if (type == splitTableType.patFile)
                return "pat_file_data";
            else if (type == splitTableType.patPhoto)
                return "pat_photo_data";
            else if (type == splitTableType.InsCard)
                return "ins_card_data";
            else if (type == splitTableType.medImages)
                return "med_image_data";
            return null;
        }

        /// <summary>
        /// A value outside the four members falls back to PatientFileInfo rather than null;
        /// getFileDataDataType below does the same with PatientFileData.
        /// </summary>
        public static NORMETOAdmin.DataType getFileInfoDataType(splitTableType type)
        {
            if (type == splitTableType.patFile)
                return NORMETOAdmin.DataType.PatientFileInfo;
            else if (type == splitTableType.patPhoto)
                return NORMETOAdmin.DataType.PatientPhotoInfo;
            else if (type == splitTableType.InsCard)
                return NORMETOAdmin.DataType.InsuranceCardInfo;
            else if (type == splitTableType.medImages)
                return NORMETOAdmin.DataType.MedicalImageInfo;
            return NORMETOAdmin.DataType.PatientFileInfo;
        }

        public static NORMETOAdmin.DataType getFileDataDataType(splitTableType type)
        {
            if (type == splitTableType.patFile)
                return NORMETOAdmin.DataType.PatientFileData;
            else if (type == splitTableType.patPhoto)
                return NORMETOAdmin.DataType.PatientPhotoData;
            else if (type == splitTableType.InsCard)
                return NORMETOAdmin.DataType.InsuranceCardData;
            else if (type == splitTableType.medImages)
                return NORMETOAdmin.DataType.MedicalImageData;
            return NORMETOAdmin.DataType.PatientFileData;
        }

        /// <summary>
        /// Looks for the scanner settings file in this order: the path on the first line of
        /// rootDir\scanHelper.ini, scanner.ini in rootDir, scanner.ini in the system directory,
        /// then &lt;user&gt;.ini in rootDir. Returns the first that exists, otherwise an empty
        /// string.
        /// </summary>
        public static string getScannerFile()
        {
            try
            {
                //Check for a "scanHelper.ini" file that contains the path of the scanner INI file.
                string scannerHelperPath = Path.Combine(@NORMETOAdmin.rootDir, "scanHelper.ini");
                string loc = null;
                if (System.IO.File.Exists(@scannerHelperPath))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(@scannerHelperPath))
                    {
                        // Only the first line is read; an empty file gives null and the search
                        // moves on.
                        loc = sr.ReadLine();
                        sr.Close();
                    }
                }
                if (loc != null && System.IO.File.Exists(loc)) return loc;

                loc = Path.Combine(@NORMETOAdmin.rootDir, scannerPath);
                if (System.IO.File.Exists(loc)) return loc;

                loc = Path.Combine(Environment.SystemDirectory, scannerPath);
                if (System.IO.File.Exists(loc)) return loc;

                loc = Path.Combine(@NORMETOAdmin.rootDir, WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Last() + ".ini");
                if (System.IO.File.Exists(loc)) return loc;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and the method falls through to the empty result.
                MessageBox.Show("Import Scan File Error: " + ex, "Scan File Error");
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the path &lt;folder&gt;\pdf&lt;user&gt;.ini without checking that it exists.
        /// folder is the first line of rootDir\pdfUpload.ini, else of rootDir\pdfhelper.ini, else
        /// rootDir itself.
        /// </summary>
        public static string getPrintedPdfFile()
        {
            // pdfHelper.ini file location
            string pdfh_loc = NORMETOAdmin.rootDir + "\\pdfhelper.ini";

            //default in case network file not found
            string network_folder = NORMETOAdmin.rootDir;

            //pdfUpload.ini in rootdir holds the folder path
            if (System.IO.File.Exists(NORMETOAdmin.rootDir + "\\pdfUpload.ini"))
            {
                try
                {
                    // A read error or an empty file keeps the rootDir default.
                    string[] path = System.IO.File.ReadAllLines(NORMETOAdmin.rootDir + "\\pdfUpload.ini");
                    if (path.Length > 0)
                        network_folder = path[0];
                }
                catch { }
            }

            //otherwise pdfhelper.ini in rootdir holds the folder path
            else if (System.IO.File.Exists(pdfh_loc))
            {
                // Reached only when pdfUpload.ini is absent; an empty or unreadable pdfUpload.ini
                // does not fall through to this file.
                try
                {
                    string[] path = System.IO.File.ReadAllLines(pdfh_loc);
                    if (path.Length > 0)
                        network_folder = path[0];
                }
                catch { }
            }

            // script filename generated based on the network user name
            string netLogOnUser = network_folder + "\\pdf" + WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Last() + ".ini";

            return netLogOnUser;
        }

        /// <summary>
        /// Overload without a tracker: errors are recorded in a local tracker that the caller never
        /// sees.
        /// </summary>
        public static string getLatestFile(string filename, string ext)
        {
            NORMETOErrorTracker errorTracker = null;
            return getLatestFile(filename, ext, ref errorTracker);
        }

        /// <summary>
        /// Returns the path with the newest last-write time among the files that match ext in the
        /// folder part of filename, with all files matched when ext is null. Errors are added to
        /// errorTracker and return null.
        /// </summary>
        public static string getLatestFile(string filename, string ext, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorSb = null;

            if (String.IsNullOrEmpty(filename))
            {
                errorSb = new System.Text.StringBuilder();
                errorSb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true));
                errorSb.Append("filename parameter is empty");
                NORMETOErrorTracker.addStr(ref errorTracker, errorSb.ToString(), true);
                return null;
            }
            // Only the folder counts: the text after the last backslash is dropped, so
            // "C:\scans\x.tif" searches C:\scans.
            string filePath = filename.Substring(0, filename.LastIndexOf('\\'));

            if (ext == null)
            {
                ext = "*.*";
            }

            string[] paths = null;

            try
            {
                // ext is a search pattern such as "*.pdf".
                paths = Directory.GetFiles(filePath, ext);
            }
            catch (Exception ex)
            {
                errorSb = new System.Text.StringBuilder();
                errorSb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true));
                errorSb.Append("failed to get list of files from path: " + filePath);
                errorSb.Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                NORMETOErrorTracker.addStr(ref errorTracker, errorSb.ToString(), true);
                return null;
            }
            // An empty folder shows a message box instead of adding an entry to the tracker.
            if (paths.Length == 0)
            {
                MessageBox.Show("No File Found");
                return null;
            }

            string mostRecentFile = null;
            DateTime latestTime = DateTime.MinValue;

            // Walks from the end of the array; because only a strictly later time replaces the
            // best so far, a tie goes to the file nearest the end.
            for (int i = paths.Length - 1; i >= 0; i--)
            {
                DateTime time = new DateTime();
                try
                {
                    // A failure on any one file aborts the whole search with null.
                    time = System.IO.File.GetLastWriteTime(paths[i]);
                }
                catch (Exception ex)
                {
                    errorSb = new System.Text.StringBuilder();
                    errorSb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true));
                    errorSb.Append("failed to get last write time of " + paths[i]);
                    errorSb.Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                    NORMETOErrorTracker.addStr(ref errorTracker, errorSb.ToString(), true);
                    return null;
                }
                // latestTime starts at MinValue, so the first file checked becomes the candidate
                // unless its time is MinValue too.
                if (DateTime.Compare(time, latestTime) > 0)
                {
                    latestTime = time;
                    mostRecentFile = paths[i];
                }
            }
            return mostRecentFile;
        }

        #region IUserListItem

        /// <summary>
        /// Builds a list row with acctid followed by order number, date, name and status taken from
        /// obj. Returns null when columns is empty, obj is null, or a LabResult has no observation
        /// requests; for other obj types the row holds acctid only.
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns))
                return null;
            List<string> subItems = new List<string>();
            if (this.obj == null)
                return null;
            subItems.Add(this.acctid.ToString());
            if (this.obj is BasicOrder)
            {
                BasicOrder o = (BasicOrder)this.obj;
                subItems.Add(o.OrderID);
                // Dates are shown as month/day/year with a 12-hour time and AM/PM.
                subItems.Add(NORMETOAdmin.displayDate(o.Date, "MM/dd/yyyy h:mm tt"));
                subItems.Add(o.Name);
                subItems.Add(SelectableItem.getText(SelectableItem.orderstatus, o.Status));
            }
            else if (this.obj is LabResult)
            {
                LabResult lr = (LabResult)this.obj;
                if (!ValneVo.NotNullOrEmpty(lr.ObservationRequests))
                    return null;
                if (lr.OrderRequest != null && lr.OrderRequest.FillerOrderNumber != null)
                    subItems.Add(lr.OrderRequest.FillerOrderNumber);
                else
                    subItems.Add(string.Empty);
                subItems.Add(NORMETOAdmin.displayDate(lr.OrderRequest.Date, "MM/dd/yyyy h:mm tt"));
                // Name and status come from the first observation request only.
                subItems.Add(lr.ObservationRequests[0].ServiceID != null ? lr.ObservationRequests[0].ServiceID.Name : string.Empty);
                subItems.Add(SelectableItem.getText(SelectableItem.laborderstatus, lr.ObservationRequests[0].Status));
            }
            ListViewItem listItem = new ListViewItem(subItems.ToArray());
            // The Tag holds the File, so a selected row leads back to its record.
            listItem.Tag = this;
            return listItem;
        }
        #endregion

        /// <summary>
        /// Casts the items to File, sorts them with the fid comparer, and hands a list cast back to
        /// IUserListItem out through the ref parameter.
        /// </summary>
        public static void sortDisplayItemList(ref List<IUserListItem> itemList)
        {
            if (!ValneVo.NotNullOrEmpty(itemList))
                return;
            List<File> filList = ValneVo.CastListToDerived<IUserListItem, File>(itemList);
            ValneVo.Sort<File>(ref filList, File.CompareFid(), true);
            itemList = ValneVo.CastListToBase<File, IUserListItem>(filList);
        }

        #region comparers

        /// <summary>
        /// Each comparer below is created on first request and cached in a static field. The null
        /// check is not locked, so threads racing on first use may each create one; the comparer
        /// classes hold no fields, so either instance orders alike.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> LabComparer = null;

        public static IComparer<File> CompareLab()
        {
            if (File.LabComparer == null)
                File.LabComparer = new ComparerClasses.CompareLab();
            return File.LabComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> FidComparer = null;

        public static IComparer<File> CompareFid()
        {
            if (File.FidComparer == null)
                File.FidComparer = new ComparerClasses.CompareFid();
            return File.FidComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> MiscComparer = null;

        public static IComparer<File> CompareMisc()
        {
            if (File.MiscComparer == null)
                File.MiscComparer = new ComparerClasses.CompareMisc();
            return File.MiscComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> OwningDocEmpidComparer = null;

        public static IComparer<File> CompareOwningDocEmpid()
        {
            if (File.OwningDocEmpidComparer == null)
                File.OwningDocEmpidComparer = new ComparerClasses.CompareOwningDocEmpid();
            return File.OwningDocEmpidComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> AcctidAndMiscAndDateComparer = null;

        public static IComparer<File> CompareAcctidAndMiscAndDate()
        {
            if (File.AcctidAndMiscAndDateComparer == null)
                File.AcctidAndMiscAndDateComparer = new ComparerClasses.CompareAcctidAndMiscAndDate();
            return File.AcctidAndMiscAndDateComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> ObservationIdentifierCodeComparer = null;

        public static IComparer<File> CompareObservationIdentifierCode()
        {
            if (File.ObservationIdentifierCodeComparer == null)
                File.ObservationIdentifierCodeComparer = new ComparerClasses.CompareObservationIdentifierCode();
            return File.ObservationIdentifierCodeComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> ImmunizationIndexComparer = null;

        public static IComparer<File> CompareImmunizationIndex()
        {
            if (File.ImmunizationIndexComparer == null)
                File.ImmunizationIndexComparer = new ComparerClasses.CompareImmunizationIndex();
            return File.ImmunizationIndexComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> OwningDocEmpidAndDateComparer = null;

        public static IComparer<File> CompareOwningDocEmpidAndDate()
        {
            if (File.OwningDocEmpidAndDateComparer == null)
                File.OwningDocEmpidAndDateComparer = new ComparerClasses.CompareOwningDocEmpidAndDate();
            return File.OwningDocEmpidAndDateComparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> Custom1Comparer = null;

        public static IComparer<File> CompareCustom1()
        {
            if (File.Custom1Comparer == null)
                File.Custom1Comparer = new ComparerClasses.CompareCustom1();
            return File.Custom1Comparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> Custom2Comparer = null;

        public static IComparer<File> CompareCustom2()
        {
            if (File.Custom2Comparer == null)
                File.Custom2Comparer = new ComparerClasses.CompareCustom2();
            return File.Custom2Comparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> Custom3Comparer = null;

        public static IComparer<File> CompareCustom3()
        {
            if (File.Custom3Comparer == null)
                File.Custom3Comparer = new ComparerClasses.CompareCustom3();
            return File.Custom3Comparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> Custom4Comparer = null;

        public static IComparer<File> CompareCustom4()
        {
            if (File.Custom4Comparer == null)
                File.Custom4Comparer = new ComparerClasses.CompareCustom4();
            return File.Custom4Comparer;
        }

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<File> Custom5Comparer = null;

        public static IComparer<File> CompareCustom5()
        {
            if (File.Custom5Comparer == null)
                File.Custom5Comparer = new ComparerClasses.CompareCustom5();
            return File.Custom5Comparer;
        }

        public class ComparerClasses
        {
            public class CompareLab : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Orders by the integer value of lab.
                    return NORMETOInt.CompareNormal().Compare((int)a.lab, (int)b.lab);
                }
            }

            public class CompareFid : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.fid, b.fid);
                }
            }

            public class CompareMisc : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.misc, b.misc);
                }
            }

            public class CompareOwningDocEmpid : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Null sorts first: null against 5 gives -1, 5 against null gives 1, and two
                    // nulls give 0.
                    if (!a.owningDocEmpid.HasValue)
                        return (b.owningDocEmpid.HasValue ? -1 : 0);
                    return (b.owningDocEmpid.HasValue ? NORMETOInt.CompareNormal().Compare(a.owningDocEmpid.Value, b.owningDocEmpid.Value) : 1);
                }
            }

            public class CompareAcctidAndMiscAndDate : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Orders by acctid, then misc, then date, each step only breaking ties of the
                    // one before.
                    int sortOrder = NORMETOObject.CompareAcctid().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    sortOrder = File.CompareMisc().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareDate().Compare(a, b);
                }
            }

            public class CompareObservationIdentifierCode : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Files without an Observation obj sort before those with one and tie among
                    // themselves; two observations are ordered by identifier code.
                    if (a.obj == null || !(a.obj is Observation))
                        return (b.obj == null || !(b.obj is Observation) ? 0 : -1);
                    return (b.obj == null || !(b.obj is Observation) ? 1 : Observation.CompareIdentifierCode().Compare((Observation)a.obj, (Observation)b.obj));
                }
            }

            public class CompareImmunizationIndex : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Same pattern for immunizations: Files without an Immunization sort first,
                    // and two immunizations are ordered by index.
                    if (a.obj == null || !(a.obj is Immunization))
                        return (b.obj == null || !(b.obj is Immunization) ? 0 : -1);
                    return (b.obj == null || !(b.obj is Immunization) ? 1 : Immunization.CompareIndex().Compare((Immunization)a.obj, (Immunization)b.obj));
                }
            }

            public class CompareOwningDocEmpidAndDate : IComparer<File>
            {
                public int Compare(File a, File b)
                {
                    // Owning doctor first, with null first as above, then date.
                    int sortOrder = File.CompareOwningDocEmpid().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareDate().Compare(a, b);
                }
            }

            public class CompareCustom1 : IComparer<File>
            {
                //DATE DAY --> CODE --> ID
                public int Compare(File a, File b)
                {
                    // Within one calendar day, Files without an Observation come before
                    // observations, which are then ordered by code.
                    int sortOrder = NORMETOObject.CompareDateDay().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    sortOrder = File.CompareObservationIdentifierCode().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareId().Compare(a, b);
                }
            }

            public class CompareCustom2 : IComparer<File>
            {
                //CODE --> ID
                public int Compare(File a, File b)
                {
                    // Non-observation Files come first and tie on code, so among them the id
                    // decides.
                    int sortOrder = File.CompareObservationIdentifierCode().Compare(a, b);
                    if(sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareId().Compare(a, b);
                }
            }

            public class CompareCustom3 : IComparer<File>
            {
                //DATE DAY --> CODE
                public int Compare(File a, File b)
                {
                    int sortOrder = NORMETOObject.CompareDateDay().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return File.CompareObservationIdentifierCode().Compare(a, b);
                }
            }

            public class CompareCustom4 : IComparer<File>
            {
                //INDEX --> ID
                public int Compare(File a, File b)
                {
                    // Non-immunization Files sort before immunizations; remaining ties break on
                    // id.
                    int sortOrder = File.CompareImmunizationIndex().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareId().Compare(a, b);
                }
            }

            public class CompareCustom5 : IComparer<File>
            {
                //CODE --> DATE --> ID
                public int Compare(File a, File b)
                {
                    // Only when codes tie do the full date and then the id decide.
                    int sortOrder = File.CompareObservationIdentifierCode().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    sortOrder = NORMETOObject.CompareDate().Compare(a, b);
                    if (sortOrder != 0)
                        return sortOrder;
                    return NORMETOObject.CompareId().Compare(a, b);
                }
            }
        }
        #endregion

        /// <summary>
        /// List of Files that can run a filtered select on ehr_file and parse every item's payload.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<File>
        {
            public ListContainer()
                : base()
            { }

            /// <summary>
            /// ignoreAuditLog is a base member, set here before any select runs.
            /// </summary>
            public ListContainer(Boolean ignoreAuditLog)
                : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }

            public ListContainer(List<File> list)
                : this()
            {
                this.list = list;
            }

            /// <summary>
            /// Parses each Files data into obj. Run it after a select, because getObjListOfType and
            /// the obj-based comparers see null objects until it has run.
            /// </summary>
            public void setDataObj()
            {
                if (!ValneVo.NotNullOrEmpty(this.list))
                    return;
                foreach (File f in this.list)
                    f.setDataObj();
            }

            /// <summary>
            /// Returns null, not an empty list, when the list is empty or no obj matches T; Files
            /// whose obj is null or of another type are skipped.
            /// </summary>
            public List<T> getObjListOfType<T>()
            {
                if (!ValneVo.NotNullOrEmpty(this.list))
                    return null;
                List<T> returnList = null;
                foreach (File f in this.list)
                {
                    if (f.obj == null || !(f.obj is T))
                        continue;
                    ValneVo.Add<T>(ref returnList, (T)f.obj);
                }
                return returnList;
            }

            public bool select(int? acctid, Int32? type, DateTime? lastModifiedDT, bool forRefresh, ThreadWrapper bwWrap)
            {
                return this.select(acctid, type, null, null, lastModifiedDT, forRefresh, bwWrap);
            }

            public bool select(int? acctid, Int32? type, DateTime? startDT, DateTime? endDT, DateTime? lastModifiedDT, bool forRefresh, ThreadWrapper bwWrap)
            {
                List<Int32> typeList = null;
                // One type becomes a one-element list; no type means no type filter.
                if (type.HasValue)
                    ValneVo.Add<Int32>(ref typeList, type.Value);
                return this.select(acctid, typeList, startDT, endDT, lastModifiedDT, null, forRefresh, bwWrap);
            }

            public bool select(int? acctid, List<Int32> typeList, DateTime? lastModifiedDT, bool forRefresh, ThreadWrapper bwWrap)
            {
                return this.select(acctid, typeList, null, null, lastModifiedDT, null, forRefresh, bwWrap);
            }

            /// <summary>
            /// Selects every column of ehr_file, filtered by each argument that has a value,
            /// ordered by last_modified_datetime descending.
            /// </summary>
            public bool select(int? acctid, List<Int32> typeList, DateTime? startDT, DateTime? endDT, DateTime? lastModifiedDT, bool? identifiedAsPatientSpecificEducationResource, bool forRefresh, ThreadWrapper bwWrap)
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(File.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn column = null;
                if (acctid.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), File.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, acctid.Value)));
                }
                if (ValneVo.NotNullOrEmpty(typeList))
                {
                    // Each type is added with Or as its own conjunction under group {0, i}, and
                    // the group is joined to the other conditions with And, so a list such as {1,
                    // 16} filters for type 1 or 16.
                    for (int i = 0; i < typeList.Count; i++)
                    {
                        int type_i = typeList[i];
                        column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), File.SqlColumnListStatic, SqlColumn.CompareName());
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, type_i), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0),
                            SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 0, i });
                    }
                }
                if (startDT.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), File.SqlColumnListStatic, SqlColumn.CompareName());
                    // startDT is inclusive: rows with datet equal to it are returned; endDT below
                    // is inclusive the same way.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, startDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0),
                        SqlQueryCondition.ConjunctionOperator.And, null);
                }
                if (endDT.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), File.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, endDT.Value), SqlQueryCondition.Operator.LessThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0),
                        SqlQueryCondition.ConjunctionOperator.And, null);
                }
                if (lastModifiedDT.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), File.SqlColumnListStatic, SqlColumn.CompareName());
                    // Group 1 pairs last_modified_datetime >= lastModifiedDT with
                    // last_modified_datetime IS NULL under Or, so rows never stamped with a
                    // modification time are returned as well.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, lastModifiedDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0),
                        SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 1, 0 });
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, null), SqlQueryCondition.Operator.Is, SqlQueryCondition.ConjunctionOperator.Or, 0),
                        SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 1, 1 });
                }
                if (identifiedAsPatientSpecificEducationResource.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc"), File.SqlColumnListStatic, SqlColumn.CompareName());
                    // Filters for the given flag value, so false selects only rows not marked.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, identifiedAsPatientSpecificEducationResource.Value)));
                }
                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), File.SqlColumnListStatic, SqlColumn.CompareName());
                // Newest modifications come first in the result.
                condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn> { column }, "desc", 0));
                return this.sqlSelect(null, colColl, condColl, forRefresh, bwWrap);
            }
        }

        public class SubUserListItemEdit : UserListItemEdit
        {
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings, UISettings parentFormSettings)
                : base(listCtrlSettings, editFormSettings, parentFormSettings)
            { }

            /// <summary>
            /// Empty override, so asking this editor to show its dialog does nothing.
            /// </summary>
            protected override void showDialogEditForm()
            {
            }
        }

        #region Task
        /// <summary>
        /// Migration of one patient's files to another in two tasks: retrieval builds the wrapper
        /// list, then run saves it.
        /// </summary>
        public class Task : NORMETOTask
        {
            public enum TaskType
            {
                Migrate_Retrieval,
                Migrate_Run
            }

            /// <summary>
            /// The two constructors fix which action runs: the first queues migrate_retrieval with
            /// the source and destination query values, the second queues migrate_run with a
            /// prepared wrapper list and an optional callback. Both finish through taskCompleted.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                public delegate void TaskComplete(TaskData procWrap);
                TaskType task;
                Int32? acctid_source;
                Int32? acctid_dest;
                String patientName_source;
                String patientName_dest;
                DateTime? startDateTime_source;
                DateTime? endDateTime_source;
                DateTime? date_dest;
                List<File_Migration_Wrapper> fileMigrationWrapList;
                /// <summary>
                /// Callback invoked by taskCompleted with this TaskData when the task ends.
                /// </summary>
                TaskComplete taskComplete;

                public TaskType TaskProp
                {
                    get { return this.task; }
                }
                public Int32? Acctid_source
                {
                    get { return this.acctid_source; }
                }
                public Int32? Acctid_dest
                {
                    get { return this.acctid_dest; }
                }
                public String PatientName_source
                {
                    get { return this.patientName_source; }
                }
                public String PatientName_dest
                {
                    get { return this.patientName_dest; }
                }
                public DateTime? StartDateTime_source
                {
                    get { return this.startDateTime_source; }
                }
                public DateTime? EndDateTime_source
                {
                    get { return this.endDateTime_source; }
                }
                public DateTime? Date_dest
                {
                    get { return this.date_dest; }
                }
                /// <summary>
                /// Filled by migrate_retrieval, so a retrieval task's list can be passed into the
                /// constructor of a run task.
                /// </summary>
                public List<File_Migration_Wrapper> FileMigrationWrapList
                {
                    get { return this.fileMigrationWrapList; }
                    set { this.fileMigrationWrapList = value; }
                }
                public TaskComplete TaskCompleteProp
                {
                    get { return this.taskComplete; }
                    set { this.taskComplete = value; }
                }

                /// <summary>
                /// Retrieval setup; the wrapper list stays null until migrate_retrieval fills it.
                /// </summary>
                public TaskData(Boolean async,
                    int? acctid_source, String patientName_source, DateTime? startDateTime_source,
                    DateTime? endDateTime_source, int? acctid_dest, String patientName_dest,
                    DateTime? date_dest, List<object> ctrlList)
                    : base(new TaskAction(Task.migrate_retrieval),
                        new TaskCompleted(Task.taskCompleted),
                        (ThreadWrapper)null, false, true, false, ctrlList)
                {
                    task = TaskType.Migrate_Retrieval;
                    this.async = async;
                    this.acctid_source = acctid_source;
                    this.patientName_source = patientName_source;
                    this.startDateTime_source = startDateTime_source;
                    this.endDateTime_source = endDateTime_source;
                    this.acctid_dest = acctid_dest;
                    this.patientName_dest = patientName_dest;
                    this.date_dest = date_dest;
                }

                /// <summary>
                /// Run setup; taskComplete may be null, in which case taskCompleted calls nothing.
                /// </summary>
                public TaskData(Boolean async,
                    List<File_Migration_Wrapper> fileMigrationWrapList, TaskComplete taskComplete,
                    List<object> ctrlList)
                    : base(new TaskAction(Task.migrate_run),
                        new TaskCompleted(Task.taskCompleted),
                        (ThreadWrapper)null, false, true, false, ctrlList)
                {
                    task = TaskType.Migrate_Run;
                    this.async = async;
                    this.fileMigrationWrapList = fileMigrationWrapList;
                    this.taskComplete = taskComplete;
                }
            }

            /// <summary>
            /// Loads the source patient's files dated between the start and end, of any type, and
            /// wraps each with the source name and the destination account, name and date. An empty
            /// result leaves FileMigrationWrapList unchanged.
            /// </summary>
            public static void migrate_retrieval(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData taskData = (TaskData)data;

                // Throws a plain Exception unless acctid_source is positive and both dates are set
                // with start strictly before end; equal start and end are rejected.
                if (!taskData.Acctid_source.HasValue || taskData.Acctid_source < 1 ||
                    taskData.StartDateTime_source == null || taskData.EndDateTime_source == null ||
                    taskData.StartDateTime_source > taskData.EndDateTime_source ||
                    taskData.StartDateTime_source.Equals(taskData.EndDateTime_source))
                    throw new Exception();

                File.ListContainer fileList = new File.ListContainer();
                // No type list, no last-modified bound and no education flag, so only the account
                // and date range filter the rows.
                fileList.select(taskData.Acctid_source.Value, null, taskData.StartDateTime_source.Value,
                    taskData.EndDateTime_source.Value, null, null, false, taskData.threadWrap);

                // Returns without touching the task data, so a new retrieval task keeps a null
                // list.
                if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(fileList))
                    return;

                List<File_Migration_Wrapper> fileMigrationWrapList = null;
                foreach (File file_i in fileList.list)
                {
                    File_Migration_Wrapper fmw_i = new File_Migration_Wrapper(file_i, taskData.PatientName_source,
                        taskData.Acctid_dest, taskData.PatientName_dest, taskData.Date_dest);
                    ValneVo.Add<File_Migration_Wrapper>(ref fileMigrationWrapList, fmw_i);
                }

                taskData.FileMigrationWrapList = fileMigrationWrapList;
            }

            /// <summary>
            /// Logs a start line, stops if the thread wrapper is cancelled, then attaches the first
            /// LoadingProgressCtrl in ctrlList to a progress tracker. It saves each wrapper in list
            /// order, advancing progress once per wrapper, and save errors collect in
            /// taskData.errorTracker.
            /// </summary>
            public static void migrate_run(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData taskData = (TaskData)data;
                String prefix = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";

                NORMETOLog.printToLog(prefix);
                // Cancellation is checked once here, before any progress setup.
                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                LoadingProgressCtrl cnilCtrl = null;
                // Only the first LoadingProgressCtrl in the list is used; other controls are
                // skipped.
                if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                {
                    foreach (object ctrl_i in taskData.ctrlList)
                    {
                        if (!(ctrl_i is LoadingProgressCtrl))
                            continue;
                        cnilCtrl = (LoadingProgressCtrl)ctrl_i;
                        break;
                    }
                }
                // The tracker is created even without a control, so addLog and incrementAction
                // always have an object to work on.
                ProgressTracker pTrkr = new ProgressTracker(cnilCtrl, 1);
                if (cnilCtrl != null)
                    cnilCtrl.initFromProgressTracker(pTrkr, taskData.threadWrap);
                pTrkr.addLog(prefix);

                if (!ValneVo.NotNullOrEmpty(taskData.FileMigrationWrapList))
                    return;

                pTrkr.TotalActions = taskData.FileMigrationWrapList.Count;
                // Every wrapper is checked before any save, so one wrapper without a file aborts
                // the run before anything is written.
                foreach (File_Migration_Wrapper fmw in taskData.FileMigrationWrapList)
                    if (fmw.file == null)
                        throw new Exception();
                for (int i = 0; i < taskData.FileMigrationWrapList.Count; i++)
                {
                    File_Migration_Wrapper fmw_i = taskData.FileMigrationWrapList[i];
                    // Passes the shared tracker by ref, so errors from each save collect in one
                    // place.
                    fmw_i.save(ref taskData.errorTracker);
                    pTrkr.incrementAction();
                }
            }
            /// <summary>
            /// Ends either task by running the callback when one is set; a retrieval task has none
            /// unless TaskCompleteProp is assigned after construction.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();
                TaskData taskData = (TaskData)data;
                // The callback receives the same TaskData, so a caller can read
                // FileMigrationWrapList or errors from it.
                if (taskData.TaskCompleteProp != null)
                    taskData.TaskCompleteProp(taskData);
            }
        }
        #endregion
    }
}
