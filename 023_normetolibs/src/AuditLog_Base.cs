/*
 * Base record for audit-log entries. It stamps each entry with who, where, when and from which
 * machine, maps its fields to SQL columns, and seals each saved row with an encrypted SHA-256
 * digest of its contents. When the SQL layer builds an insert or update, getDerivedSqlValues marks
 * the entry complete and calls generateEncryptedHash, which hashes the text built by generateHash.
 * checkHashIntegrity later rebuilds that digest and compares it with the stored one. The column
 * list is built once per process and shared by all instances, and static helpers wrap a form or
 * user control showing an entry, with its input controls disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    [XmlRoot("AuditLog_Base")]
    public partial class AuditLog_Base : NORMETOObject
    {
        #region Constructors
        /// <summary>
        /// Sets only the source type, from the running application's info; empid, locid, date and
        /// computer name are left for the caller or a database load to fill.
        /// </summary>
        public AuditLog_Base() : base()
        {
            this.sourceType = RensaFen.getAppInfo().AppSourceType;
        }

        /// <summary>
        /// With setUnivValues true it also stamps the current employee, location, clock time and
        /// host name, all of which later feed generateHash; with false it behaves like the
        /// parameterless constructor.
        /// </summary>
        public AuditLog_Base(bool setUnivValues) : base()
        {
            this.sourceType = RensaFen.getAppInfo().AppSourceType;

            if (setUnivValues)
            {
                this.empid = NORMETOAdmin.Admin.getCurrentEmpid();
                this.locid = NORMETOAdmin.Admin.locid;
                this.date = NORMETOClock.getNow();
                this.computerName = NORMETOAdmin.getHostName(true);
            }
        }
        #endregion

        #region Properties

        #region Xml Properties
        /// <summary>
        /// Every field in this region is skipped by XML serialization; sourceType, computerName,
        /// hash, complete and description are carried through the SQL columns instead.
        /// </summary>
        [XmlIgnore]
        public RensaFen.ApplicationSourceType sourceType;
        [XmlIgnore]
        public string computerName;
        /// <summary>
        /// Encrypted form of the SHA-256 digest string. getDerivedSqlValues writes it on insert or
        /// update, and checkHashIntegrity compares against it.
        /// </summary>
        [XmlIgnore]
        public string hash;
        /// <summary>
        /// Written by neither serializer; Copy assigns it as-is and Equals leaves it out.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public Employee emp;
        /// <summary>
        /// Stays null until checkHashIntegrity reaches its comparison; the integrity task also sets
        /// it to false for tampering entries.
        /// </summary>
        [XmlIgnore]
        public bool? passedIntegrityCheck;
        /// <summary>
        /// getDerivedSqlValues forces this to true before building the hash for an insert or
        /// update, so saved rows hash with a trailing T.
        /// </summary>
        [XmlIgnore]
        public bool complete;
        [XmlIgnore]
        public string description;
        /// <summary>
        /// getOriginalIdStr joins this with originalId as table-id, and the integrity task uses
        /// that text to identify tampering entries.
        /// </summary>
        [XmlIgnore]
        public long? originalTableNumber;
        [XmlIgnore]
        public long? originalId;
        #endregion

        #region ID List Property
        /// <summary>
        /// Returns five identifiers in fixed order: source table number and id, both typed Id, then
        /// empid, locid and date.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> retList = new List<NORMETOObjectIdentifier>();
                retList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.sourceTableNumber));
                retList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id));
                retList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                retList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, this.locid));
                retList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, this.date));
                return retList;
            }
        }
        #endregion
        #endregion

        #region Override Functions
        /// <summary>
        /// Uses a 12-hour clock with the current culture's AM/PM designator, and falls back to the
        /// base text when date is null.
        /// </summary>
        public override string ToString()
        {
            if (this.date != null)
                return this.date.Value.ToString("yyyy/MM/dd h:mm:ss tt");

            return base.ToString();
        }

        /// <summary>
        /// A source that is not an AuditLog_Base is ignored silently. This overload copies the id
        /// and does a full copy (copyId true, partialClone false).
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || (!(source is AuditLog_Base)))
                return;

            this.Copy((AuditLog_Base) source);
        }
        public void Copy(AuditLog_Base other)
        {
            this.Copy(other, true, false);
        }

        /// <summary>
        /// Applies the same type test as the one-argument overload, but passes the caller's flags
        /// through.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || (!(source is AuditLog_Base)))
                return;

            this.Copy((AuditLog_Base)source, copyId, partialClone);
        }
        /// <summary>
        /// Copies the audit fields first and then lets BaseCopy handle the shared NORMETOObject
        /// members with the given flags; a null source leaves this object unchanged.
        /// </summary>
        public void Copy(AuditLog_Base other, bool copyId, bool partialClone)
        {
            if (other == null)
                return;

            this.sourceType         = other.sourceType;
            this.computerName       = other.computerName;
            this.hash               = other.hash;
            this.emp                = other.emp;
            this.passedIntegrityCheck = other.passedIntegrityCheck;
            this.complete           = other.complete;
            this.description        = other.description;
            this.originalTableNumber    = other.originalTableNumber;
            this.originalId           = other.originalId;

            base.BaseCopy(other, copyId, partialClone);
        }

        /// <summary>
        /// Uses only the base members, so the audit fields compared in Equals have no effect on the
        /// hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Null and objects of other types are never equal to this entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is AuditLog_Base)))
                return false;

            return this.Equals((AuditLog_Base)obj);
        }
        public bool Equals(AuditLog_Base other)
        {
            if (other == null)
                return false;

            return AuditLog_Base.Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is not. It compares sourceType, computerName, hash,
        /// complete and description, then defers to NORMETOObject.Equals; emp, passedIntegrityCheck
        /// and the two original-id fields are not compared.
        /// </summary>
        public static bool Equals(AuditLog_Base a, AuditLog_Base b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null) ||
                !Object.Equals(a.sourceType, b.sourceType) ||
                !String.Equals(a.computerName, b.computerName) ||
                !String.Equals(a.hash, b.hash) ||
                !Object.Equals(a.complete, b.complete) ||
                !String.Equals(a.description, b.description) 
            )
                return false;

            return NORMETOObject.Equals(a, b);
        }
        #endregion


        #region List Container

        #region Static Members
        /// <summary>
        /// Per-process column list shared by every instance and built lazily by
        /// SqlColumnListStatic.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Set only after the list is fully built and sorted, so a reader that sees true gets a
        /// finished list.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        #endregion

        #region Static Properties
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the list is built,
                // and the inner test stops a thread that waited on the lock from building it a
                // second time.
                if (!AuditLog_Base.sqlColumnList_isInit)
                {
                    lock (AuditLog_Base.sqlColumnList_lockObj)
                    {
                        if (!AuditLog_Base.sqlColumnList_isInit)
                        {
                            // Starts from a new list holding the base columns, then appends the
                            // eight audit columns.
                            AuditLog_Base.sqlColumnList = ValneVo.getNewList<SqlColumn>(NORMETOObject.SqlColumnBaseListStatic);
                            AuditLog_Base.sqlColumnList.AddRange(new List<SqlColumn>()
                            {
                                new SqlColumn("empid",          SqlColumn.DataType.Int32),
                                new SqlColumn("locid",          SqlColumn.DataType.Int32),
                                new SqlColumn("date",           SqlColumn.DataType.DateTime),
                                new SqlColumn("source_type",    SqlColumn.DataType.Int32),
                                new SqlColumn("computer_name",  SqlColumn.DataType.String),
                                new SqlColumn("hash",           SqlColumn.DataType.String),
                                new SqlColumn("complete",       SqlColumn.DataType.Bool),
                                new SqlColumn("description",    SqlColumn.DataType.String),
                            });
                            // Sorted by name with the same comparer that every
                            // SearchList_GetFirstMatching lookup in this class uses.
                            ValneVo.Sort(ref AuditLog_Base.sqlColumnList, SqlColumn.CompareName());
                            AuditLog_Base.sqlColumnList_isInit = true;
                        }
                    }
                }

                return AuditLog_Base.sqlColumnList;
            }
        }
        #endregion

        #region Override Properties
        /// <summary>
        /// Every instance returns the one shared static list, so a change made through it affects
        /// all instances.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return AuditLog_Base.SqlColumnListStatic;
            }
        }
        #endregion

        #region Override Functions
        /// <summary>
        /// Handles only the five columns this class adds beyond the base; empid, locid, date and
        /// every other name go to setBaseMemberFromSqlValue. The casts unbox, so a null value
        /// throws NullReferenceException and a value of another type throws InvalidCastException.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "source_type":
                    this.sourceType = (RensaFen.ApplicationSourceType)colVal.value;
                    break;
                case "computer_name":
                    this.computerName = (string)colVal.value;
                    break;
                case "hash":
                    this.hash = (string) colVal.value;
                    break;
                case "complete":
                    this.complete = (bool)colVal.value;
                    break;
                case "description":
                    this.description = (string)colVal.value;
                    break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Adds this class's column values to queryCondColl according to the action. A select with
        /// idNotIncluded gets empid, locid, date and source type, an insert gets all of those plus
        /// computer name, description, complete and hash, an update gets only complete and hash,
        /// and forceAll adds every column. For example, an insert with sourceType 0 and an empty
        /// description sends empid, locid, date, computer_name, complete and hash.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, 
            bool forceAll, bool idNotIncluded)
        {
            // A null collection is replaced here, and the caller receives the new one through ref.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn col = null;

            if ((( sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) 
                || forceAll)
            {
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"),   this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.empid)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"),   this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.locid)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col,  this.date)));

                // A source type of zero or below is left out unless forceAll is set.
                if (((int)this.sourceType > 0) || forceAll)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("source_type"),   this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.sourceType)));
                }
            }

            // computer_name and description are written only on insert (or with forceAll), so an
            // update never changes them through this method.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || forceAll)
            {
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"),   this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.computerName)));

                // A null or empty description is left out unless forceAll is set.
                if (!String.IsNullOrEmpty(this.description) || forceAll)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("description"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.description)));
                }
            }

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) || forceAll)
            {
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), this.SqlColumnList, SqlColumn.CompareName());
                // complete has to be set before generateEncryptedHash runs, because generateHash
                // appends T or F from it; a hash written here therefore always ends its input with
                // T.
                this.complete = true;
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.complete)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hash"), this.SqlColumnList, SqlColumn.CompareName());
                // The hash goes straight into this.hash through out, so the object keeps the value
                // that is saved. Any failure aborts the whole SQL action with an exception.
                if (!this.generateEncryptedHash(true, out this.hash))
                    throw new Exception();

                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hash)));
            }

        }

        /// <summary>
        /// Describes a lookup of this row's id: select the id column where empid, locid, date and
        /// the insert GUID all match this object. This class does not add id or insert_guid, so
        /// they are found among the base columns copied into the static list.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            if (colColl == null)
                colColl = new SqlColumnCollection();

            SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), AuditLog_Base.SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);

            if (condColl == null)
                condColl = new SqlQueryConditionCollection();

            SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), AuditLog_Base.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn locidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), AuditLog_Base.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), AuditLog_Base.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn insertGuidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), AuditLog_Base.SqlColumnListStatic, SqlColumn.CompareName());

            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, this.empid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol, this.locid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, this.date)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(insertGuidCol, this.sqlInsertGuid)));
        }

        /// <summary>
        /// Builds the hash input with generateHash, writes it through a StreamWriter into memory,
        /// takes its SHA-256 digest, turns the 32 bytes into a string and encrypts that with the
        /// audit-log pass phrase. Returns false, leaving encryptedHash null, if any step yields
        /// nothing.
        /// </summary>
        public bool generateEncryptedHash(bool forDbInsertOrUpdate, out string encryptedHash)
        {
            encryptedHash = null;

            using (MemoryStream msTextFile = new MemoryStream())
            {
                // The writer has to be disposed before ToArray below so its buffer is flushed;
                // MemoryStream.ToArray still works after the stream is closed.
                // StreamWriter(Stream) encodes the text as UTF-8 without a byte-order mark.
                using (StreamWriter swTextFile = new StreamWriter(msTextFile))
                {
                    StringBuilder sb = new StringBuilder();
                    this.generateHash(sb, forDbInsertOrUpdate);
                    swTextFile.Write(sb.ToString());
                }

                // ComputeHash reads the written bytes through a read-only stream.
                using (MemoryStream msRead = new MemoryStream(msTextFile.ToArray(), false))
                {
                    SHA256 sha256 = SHA256.Create();
                    byte[] hashBytesArr = sha256.ComputeHash(msRead);
                    if (!NORMETOArray.NotNullOrEmpty(hashBytesArr))
                        return false;

                    // The string form of the digest, not the raw bytes, is what gets encrypted and
                    // later compared by checkHashIntegrity.
                    string hashStr = NORMETOAdmin.ByteArrayToStr(hashBytesArr);
                    if (String.IsNullOrEmpty(hashStr))
                        return false;

                    string encryptedHashStr = NORMETOAdmin.encrypt(NORMETOAdmin.AuditLogPassPhrase, hashStr);
                    if (String.IsNullOrEmpty(encryptedHashStr))
                        return false;

                    encryptedHash = encryptedHashStr;
                }
            }

            return true;
        }
        /// <summary>
        /// Joins the fields in a fixed order with no separators; changing the order, a format or
        /// the set of fields changes every digest, and existing rows then fail checkHashIntegrity.
        /// createdDateTime, lastModifiedDateTime and date must have values, or .Value throws.
        /// forDbInsertOrUpdate is not read here. Each timestamp is 14 digits on a 24-hour clock;
        /// for acctid 7, empid 12 and locid 3, the text after the two timestamps starts 7123,
        /// followed by date's 14 digits.
        /// </summary>
        public virtual void generateHash(StringBuilder sb, bool forDbInsertOrUpdate)
        {
            sb.Append(this.createdDateTime.Value.ToString("yyyyMMddHHmmss"));
            sb.Append(this.lastModifiedDateTime.Value.ToString("yyyyMMddHHmmss"));
            sb.Append(this.acctid.ToString());
            sb.Append(this.empid.ToString());
            sb.Append(this.locid.ToString());
            sb.Append(this.date.Value.ToString("yyyyMMddHHmmss"));
            sb.Append(((int)this.sourceType).ToString());
            sb.Append(this.computerName);

            // Description and xml are appended only when not empty, so null and empty values
            // produce the same input.
            if (!String.IsNullOrEmpty(this.description))
                sb.Append(this.description);

            if (!String.IsNullOrEmpty(this.xml))
                sb.Append(this.xml);

            sb.Append(this.complete ? "T" : "F");
        }

        /// <summary>
        /// Decrypts the stored hash, builds a fresh encrypted hash from the current fields,
        /// decrypts that as well and compares the two plain digest strings, so the outcome does not
        /// depend on two encryptions of one digest matching. Returns false without touching
        /// passedIntegrityCheck when the stored hash is empty or a new one can't be built;
        /// otherwise it records the outcome there.
        /// </summary>
        public bool checkHashIntegrity()
        {
            if (String.IsNullOrEmpty(this.hash))
                return false;

            string hashStr = NORMETOAdmin.decrypt(NORMETOAdmin.AuditLogPassPhrase, this.hash);

            string hashStr2 = null;
            if (!this.generateEncryptedHash(false, out hashStr2))
                return false;

            string hashStr3 = NORMETOAdmin.decrypt(NORMETOAdmin.AuditLogPassPhrase, hashStr2);
            this.passedIntegrityCheck = String.Equals(hashStr, hashStr3);

            return this.passedIntegrityCheck.Value;
        }

        /// <summary>
        /// Returns table-id, such as 12-345 for table 12 and id 345, or an empty string if either
        /// part is null.
        /// </summary>
        public string getOriginalIdStr()
        {
            StringBuilder sb = new StringBuilder();
            if (this.originalTableNumber != null && this.originalId != null)
            {
                sb.Append(this.originalTableNumber.Value.ToString());
                sb.Append("-");
                sb.Append(this.originalId.Value.ToString());
            }
            return sb.ToString();
        }
        #endregion

        #region Context Menu Strip Related
        /// <summary>
        /// Control types passed to NORMETOControl.enable with false in setSub, together with every
        /// sub-control of the shown entry.
        /// </summary>
        public static List<Type> disableTypeList = new List<Type>() { 
             typeof(System.Windows.Forms.UpDownBase)
            ,typeof(System.Windows.Forms.TextBoxBase)
            ,typeof(System.Windows.Forms.ButtonBase)
            ,typeof(System.Windows.Forms.LinkLabel)
            ,typeof(System.Windows.Forms.DateTimePicker)
            ,typeof(System.Windows.Forms.ComboBox)
            ,typeof(System.Windows.Forms.DataGridView)
               
        };
        /// <summary>
        /// Prepares a wrapper that shows dataObj in ctrl under the parent's collection. It needs
        /// non-null arguments, a parent collection, and a Form or UserControl; otherwise it returns
        /// and leaves ctrlWrap untouched.
        /// </summary>
        public static void setSub(ref NORMETOControl.ControlWrapper ctrlWrap, object dataObj, Control ctrl, NORMETOControl.ControlWrapper parentCtrlWrap)
        {
            if (dataObj == null || ctrl == null || parentCtrlWrap == null || parentCtrlWrap.parentColl == null)
                return;

            if (!(ctrl is Form) && !(ctrl is UserControl))
                return;

            if (ValneVo.NotNullOrEmpty(parentCtrlWrap.parentColl.ctrlWrapList))
            {
                foreach (NORMETOControl.ControlWrapper cw in parentCtrlWrap.parentColl.ctrlWrapList)
                {
                    // Data objects are matched by reference. The first existing wrapper for the
                    // same object is reused, and the method returns without changing ctrlWrap.
                    if (cw.dataObj == null || cw.dataObj != dataObj)
                        continue;

                    // The reused wrapper is made current only if its control is not already the
                    // first child of the containing user control, so a wrapper already on show is
                    // left as it is.
                    if (parentCtrlWrap.parentColl.containingUserCtrl.Controls.Count < 1 ||
                        parentCtrlWrap.parentColl.containingUserCtrl.Controls[0] != cw.ctrl)
                        parentCtrlWrap.parentColl.setCtrlWrap(cw);

                    return;
                }
            }

            // A Form is converted to a UserControl; the wrapper keeps both the converted control
            // and the original ctrl.
            UserControl uc = null;
            if (ctrl is Form)
                uc = NORMETOControl.convertFormToUserControl((Form)ctrl);
            else
                uc = (UserControl)ctrl;

            // Controls are disabled before the control's own correctControlsPostProc hook runs.
            NORMETOControl.enable(false, true, disableTypeList, NORMETOControl.getAllSubControls(uc));

            // The interface test is made on the original ctrl, not on the converted user control.
            if (ctrl is I_AuditLog_Control)
                ((I_AuditLog_Control)ctrl).correctControlsPostProc();

            // A wrapper passed in is refilled in place, so existing references to it stay valid;
            // otherwise a new one is created.
            if (ctrlWrap == null)
                ctrlWrap = new NORMETOControl.ControlWrapper(parentCtrlWrap.parentColl, parentCtrlWrap, uc, ctrl, parentCtrlWrap.ctrl, parentCtrlWrap.originalCtrl);
            else
                ctrlWrap.setMembers(parentCtrlWrap.parentColl, parentCtrlWrap, uc, ctrl, parentCtrlWrap.ctrl, parentCtrlWrap.originalCtrl);
        }
        /// <summary>
        /// Appends the wrapper to its collection's list and makes it current; a null wrapper or one
        /// without a collection does nothing.
        /// </summary>
        public static void addSub(NORMETOControl.ControlWrapper ctrlWrap)
        {
            if (ctrlWrap == null || ctrlWrap.parentColl == null)
                return;

            ValneVo.Add(ref ctrlWrap.parentColl.ctrlWrapList, ctrlWrap);
            ctrlWrap.parentColl.setCtrlWrap(ctrlWrap);
        }

        /// <summary>
        /// Discards the wrapper. When setSub reuses an existing wrapper or returns early it leaves
        /// this one null, so addSub then does nothing.
        /// </summary>
        public static void getAndAddSub(object dataObj, Control ctrl, NORMETOControl.ControlWrapper parentCtrlWrap)
        {
            NORMETOControl.ControlWrapper ignore = null;
            AuditLog_Base.getAndAddSub(ref ignore, dataObj, ctrl, parentCtrlWrap);
        }
        /// <summary>
        /// When a wrapper is passed in, addSub still appends it even if setSub found an existing
        /// wrapper and returned early.
        /// </summary>
        public static void getAndAddSub(ref NORMETOControl.ControlWrapper ctrlWrap, object dataObj, Control ctrl, NORMETOControl.ControlWrapper parentCtrlWrap)
        {
            AuditLog_Base.setSub(ref ctrlWrap, dataObj, ctrl, parentCtrlWrap);
            AuditLog_Base.addSub(ctrlWrap);
        }
        #endregion

        #region DB Derived Container

        // List Container
        public class ListContainer : NORMETOObjectListContainer<AuditLog_Base>
        {
            public ListContainer() : base()
            { }

            /// <summary>
            /// Collects acctid values above zero from each entry and, for AuditLog_RecordAction
            /// entries, from their acctidList. Returns null for a null or empty container, and also
            /// when no positive acctid turns up, because retList stays null until ValneVo.AddValue
            /// is called.
            /// </summary>
            public static List<int> getUniqueAcctids(AuditLog_Base.ListContainer listCont)
            {
                if (!NORMETOObjectListContainer_Base<AuditLog_Base>.NotNullOrEmpty(listCont))
                    return null;

                List<int> retList = null;
                foreach (AuditLog_Base auditLog in listCont.list)
                {
                    if (auditLog.acctid > 0)
                        ValneVo.AddValue(ref retList, auditLog.acctid);

                    if (auditLog is AuditLog_RecordAction)
                    {
                        AuditLog_RecordAction auditLogRecAct = (AuditLog_RecordAction)auditLog;
                        if (ValneVo.NotNullOrEmpty(auditLogRecAct.acctidList))
                        {
                            foreach (int acctid in auditLogRecAct.acctidList)
                            {
                                if (acctid < 1)
                                    continue;

                                ValneVo.AddValue(ref retList, acctid);
                            }
                        }
                    }
                }

                return retList;
            }
        }

        // SQL Handler
        public class ObjectSqlHandler<T> : NORMETOObjectSqlHandler<T> where T : AuditLog_Base, new()
        {
            public ObjectSqlHandler() : base() { }
        }
        #endregion
        #endregion
    }
}
