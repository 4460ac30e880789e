/*
 * Represents a typed free-text clinical note for one account and maps it to the clinical_note
 * table. Rows are loaded column by column through setMemberFromSqlValue and written through
 * getDerivedSqlValues. Both rely on the name-sorted column list that SqlColumnListStatic builds
 * once and shares across all instances. getSqlSelectIdColumnInfo finds rows by account and insert
 * guid, the audit-log methods describe each database action, and ListContainer selects every note
 * for an account. Equality and Copy handle the note's own type and text, then defer to the base
 * object for everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class ClinicalNote : NORMETOObject, I_AuditLog_Data
    {
        /// <summary>
        /// The int value of each member is what goes into the type column and what CompareType
        /// sorts by, so inserting or reordering members changes the meaning of stored rows. The
        /// Description text is a display label and can differ from the label
        /// getSelectableItemForType returns, as with HistoryAndPhysical.
        /// </summary>
        public enum ClinicalNoteTypeEnum
        {
            [System.ComponentModel.Description("None")]
            None,
            [System.ComponentModel.Description("Consultation Note")]
            ConsultationNote,
            [System.ComponentModel.Description("Discharge Summary Note")]
            DischargeSummaryNote,
            [System.ComponentModel.Description("History & Physical")]
            HistoryAndPhysical,
            [System.ComponentModel.Description("Procedure Note")]
            ProcedureNote,
            [System.ComponentModel.Description("Progress Note")]
            ProgressNote,
            [System.ComponentModel.Description("Imaging Narrative")]
            ImagingNarrative,
            [System.ComponentModel.Description("Laboratory Report Narrative")]
            LaboratoryReportNarrative,
            [System.ComponentModel.Description("Pathology Report Narrative")]
            PathologyReportNarrative
        }

        public ClinicalNote() { }

        /// <summary>
        /// Stamps date from NORMETOAdmin.Admin.getWStime(). getDerivedSqlValues reads date.Value on
        /// insert and update, and this constructor guarantees it is set, while the parameterless
        /// one does not set it here.
        /// </summary>
        public ClinicalNote(int acctid) : this()
        {
            this.acctid = acctid;
            this.date = NORMETOAdmin.Admin.getWStime();
        }

        /// <summary>
        /// Sealed so that every untyped Copy copies the id as a full copy (copyId true,
        /// partialClone false). A source that is null or not a ClinicalNote is ignored, leaving
        /// this object unchanged.
        /// </summary>
        public override sealed void Copy(NORMETOObject source)
        {
            if (source == null || !(source is ClinicalNote))
                return;
            Copy((ClinicalNote)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is ClinicalNote))
                return;
            Copy((ClinicalNote)source, copyId, partialClone);
        }

        /// <summary>
        /// Only type and note are copied here. Every other member is not touched by this method and
        /// is left to BaseCopy, which runs after the derived fields.
        /// </summary>
        public virtual void Copy(ClinicalNote source, bool copyId, bool partialClone) {
            if (source == null)
                return;
            type = source.type;
            note = source.note;

            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash uses only base members, so notes that differ only in type or note share a hash.
        /// That is allowed because Equals still compares those fields, and equal notes must also be
        /// equal in the base.
        /// </summary>
        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is ClinicalNote)) return false;
            else return this.Equals((ClinicalNote)obj);
        }
        /// <summary>
        /// Equals(this, other) binds to the static ClinicalNote overload below rather than
        /// object.Equals, because its parameter types match more closely.
        /// </summary>
        public bool Equals(ClinicalNote other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise type, then note with ordinal
        /// string equality, then the base members must all match, stopping at the first difference.
        /// </summary>
        public static bool Equals(ClinicalNote a, ClinicalNote b)
        {
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;
            else
            {
                if (!Object.Equals(a.type, b.type))
                    return false;

                if (!String.Equals(a.note, b.note))
                    return false;

                return NORMETOObject.Equals(a, b);
            }
        }

        
        /// <summary>
        /// Builds a SelectableItem from a fixed code, a label and a third argument that is the same
        /// for all eight non-None types. None, and any int outside the declared members (possible
        /// after loading from SQL), yields null, so callers must handle a null result.
        /// </summary>
        public SelectableItem getSelectableItemForType()
        {
            if (type.Equals(ClinicalNoteTypeEnum.None))
                return null;
            else if (type.Equals(ClinicalNoteTypeEnum.DischargeSummaryNote))
                return new SelectableItem("18842-5", "Discharge Summary Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.ConsultationNote))
                return new SelectableItem("11488-4", "Consultation Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.ImagingNarrative))
                return new SelectableItem("18748-4", "Imaging Narrative Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.LaboratoryReportNarrative))
                return new SelectableItem("11502-2", "Laboratory Narrative Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.PathologyReportNarrative))
                return new SelectableItem("11526-1", "Pathology Narrative Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.HistoryAndPhysical))
                return new SelectableItem("34117-2", "History & Physical Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.ProgressNote))
                return new SelectableItem("11506-3", "Progress Note", "2.16.840.1.113883.6.1");
            else if (type.Equals(ClinicalNoteTypeEnum.ProcedureNote))
                return new SelectableItem("28570-0", "Procedures Note", "2.16.840.1.113883.6.1");
            else
                return null;
        }

        
        public override string TableName
        {
            get { return "clinical_note"; }
        }

        [NonSerialized, XmlIgnore] private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore] private static readonly object sqlColumnList_lockObj = new Object();
        [NonSerialized, XmlIgnore] private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked initialization: the flag is tested without the lock and again
                // inside it, so only the first caller builds the list and later callers share that
                // one instance.
                if (!sqlColumnList_isInit)
                    lock (sqlColumnList_lockObj)
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns come first, then this class's five. empid, acctid and
                            // date are declared here but fall through to setBaseMemberFromSqlValue
                            // when a row is loaded.
                            sqlColumnList.AddRange(SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>
                                    {
                                        new SqlColumn("empid", SqlColumn.DataType.Int32),
                                        new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                        new SqlColumn("date", SqlColumn.DataType.DateTime),
                                        new SqlColumn("type", SqlColumn.DataType.Int32),
                                        new SqlColumn("note", SqlColumn.DataType.String)
                                    });
                            // The list is sorted by name with the same comparer every later
                            // SearchList_GetFirstMatching lookup uses. The flag is set only after
                            // the list is complete.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Every instance returns the shared static list, so changing its contents would affect all
        /// notes.
        /// </summary>
        [XmlIgnore]
        override public List<SqlColumn> SqlColumnList { get { return ClinicalNote.SqlColumnListStatic; } }

        /// <summary>
        /// The new keyword hides base members of the same names, so code that holds this object as
        /// NORMETOObject sees the base fields. These values are excluded from XML and persist
        /// through the SQL columns only.
        /// </summary>
        [XmlIgnore]
        public new ClinicalNoteTypeEnum type = ClinicalNoteTypeEnum.None;
        [XmlIgnore]
        public new string note = null;

        /// <summary>
        /// Builds a new three-entry list on each read: sourceTableNumber and id, both tagged
        /// Type.Id, then acctid tagged Type.Acctid.
        /// </summary>
        [XmlIgnore]
        override public List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, acctid));
                return list;
            }
        }

        /// <summary>
        /// Called once per column while a row is loaded. The type value must arrive as a boxed
        /// Int32, since unboxing null or another numeric type into int throws, whereas note accepts
        /// null.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "type": type = (ClinicalNoteTypeEnum)(int)colVal.value; break;
                case "note": note = (string)colVal.value; break;
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Fills queryCondColl for the given action, creating the collection when it is null.
        /// acctid is added for inserts, updates, and selects with idNotIncluded true. date, empid,
        /// type and note are added only for inserts and updates, with type written as its enum int.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            SqlColumn sqlColumn = null;

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if (((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)))
            {
                bool valueIsSet = true;

                // An insert or update with acctid below 1 throws. A select with idNotIncluded and
                // acctid 0 just adds no acctid condition, and a Select with idNotIncluded false
                // adds nothing at all.
                if (acctid < 1) valueIsSet = false;
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && valueIsSet == false)
                    throw new Exception();

                if (valueIsSet)
                {
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, acctid)));
                }
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                // date.Value needs date to be set at this point; the acctid constructor guarantees
                // that.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, date.Value)));
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, empid)));
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, (int)type)));
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("note"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, note)));
            }
        } // END getDerivedSqlValues()

        /// <summary>
        /// Replaces both ref collections rather than adding to them. colColl gets the id column
        /// alone, and condColl gets acctid plus insert_guid equal to sqlInsertGuid. A select built
        /// from them returns the id of rows written with this object's insert guid.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            SqlColumn idColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), ClinicalNote.SqlColumnListStatic, SqlColumn.CompareName());
            colColl = new SqlColumnCollection();
            colColl.setColumn(idColumn);
            SqlColumn acctidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), ClinicalNote.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn guidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), ClinicalNote.SqlColumnListStatic, SqlColumn.CompareName());
            condColl = new SqlQueryConditionCollection();
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidCol, acctid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(guidCol, sqlInsertGuid)));
        }

        /************ AUDIT_LOG IMPLEMENTATION START ************/
        public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj)
        {
            // Returns null when audit logging is off, so callers must check. The record carries
            // the ClinicalNote data type and the given view type before the derived and base
            // setters run.
            if (!AuditLog_Status.auditLogIsEnabled())
                return null;
            AuditLog_RecordAction rectact = new AuditLog_RecordAction(true);
            rectact.dataType = NORMETOAdmin.DataType.ClinicalNote;
            rectact.dataViewType = dataViewType;
            this.setAuditLog(rectact); // Firstly, set values from derived object
            NORMETOObject.setAuditLog(rectact, sqlActionType, condColl, preDataObj, postDataObj); // Secondly, set/overwrite values from base object
            return rectact;
        }
        /// <summary>
        /// Unlike getAuditLog, this sets no dataViewType and does not call this object's own
        /// setAuditLog. Only the type and the select conditions reach the record.
        /// </summary>
        public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
        {
            if (!AuditLog_Status.auditLogIsEnabled())
                return null;
            AuditLog_RecordAction rectact = new AuditLog_RecordAction(true);
            rectact.dataType = NORMETOAdmin.DataType.ClinicalNote;
            NORMETOObject.setAuditLogForMultiSelect(rectact, condColl); // Firstly, set/overwrite values from base object
            return rectact;
        }
        /************ AUDIT_LOG IMPLEMENTATION END ************/

        [NonSerialized, XmlIgnore] private static IComparer<ClinicalNote> TypeComparer = null;
        [NonSerialized, XmlIgnore] private static IComparer<ClinicalNote> TypeAndDateComparer = null;

        /// <summary>
        /// Each comparer is created on first request and cached in a static field; no lock is
        /// taken.
        /// </summary>
        public static IComparer<ClinicalNote> CompareType() { if (TypeComparer == null) TypeComparer = new ComparerClasses.CompareType(); return TypeComparer; }
        public static IComparer<ClinicalNote> CompareTypeAndDate() { if (TypeAndDateComparer == null) TypeAndDateComparer = new ComparerClasses.CompareTypeAndDate(); return TypeAndDateComparer; }

        public class ComparerClasses
        {
            /// <summary>
            /// Orders by the enum's int value, not by label; for example, ConsultationNote (1)
            /// sorts before ProgressNote (5). Neither argument may be null, since a.type is read
            /// directly.
            /// </summary>
            public class CompareType : IComparer<ClinicalNote>
            {
                public int Compare(ClinicalNote a, ClinicalNote b) { return CompareStatic(a, b); }
                public static int CompareStatic(ClinicalNote a, ClinicalNote b)
                {
                    return NORMETOInt.CompareNormal().Compare((int)a.type, (int)b.type);
                }
            }
            /// <summary>
            /// Ties on type are broken by the base date comparer, so notes of one type come out in
            /// that comparer's date order.
            /// </summary>
            public class CompareTypeAndDate : IComparer<ClinicalNote>
            {
                public int Compare(ClinicalNote a, ClinicalNote b) { return CompareStatic(a, b); }
                public static int CompareStatic(ClinicalNote a, ClinicalNote b)
                {
                    int res = CompareType.CompareStatic(a, b);
                    if (res != 0) return res;
                    else return NORMETOObject.CompareDate().Compare(a, b);
                }
            }
        } // END public class ComparerClasses

        										

        /// <summary>
        /// Holds ClinicalNote rows read from the local database location.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<ClinicalNote>
        {
        
            public ListContainer() : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, null, null) { }
			

            /// <summary>
            /// Selects every column for all notes with the given acctid. The column collection is
            /// built from getNewList over the shared static list, not the static list itself.
            /// forRefresh is passed to sqlSelect unchanged and its result is returned.
            /// </summary>
            public bool selectForPat(int acctid, bool forRefresh)
            {
                SqlColumn acctidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), ClinicalNote.SqlColumnListStatic, SqlColumn.CompareName());
                
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ClinicalNote.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                
				condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidCol, acctid)));
                return this.sqlSelect(null, colColl, condColl, forRefresh);
            }
        }



    } // END public class ClinicalNote
} // END namespace
