/*
 * Defines an HL7 record: one or more HL7 messages stored against an account, with a record type,
 * an HIE type, a patient id, processing flags and a status list, all mapped to the "hl7_record"
 * SQL table. Reading goes through setMemberFromSqlValue and writing through getDerivedSqlValues,
 * and both use one static column list that is built once under a lock. ListContainer and
 * ObjSqlHandler build filtered selects, counts and the processing-error update. Task runs a queued
 * list of steps in order (Select, Insert, Read, MatchAndSetResultMsg), which can match an imported
 * reply message to a stored record. taskCompleted then reports the result and notifies handlers on
 * the UI thread. The message control id list is always rebuilt from the message list when the
 * message XML is read and before it is written, so the two stay in step.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    //************************************************************************

    [Serializable]
    public class hl7_record : NORMETOObject
                              , I_AuditLog_Data
    {
        //--------------------------------------------------------------------

        [XmlIgnore]
        public HIESystem.HIE? hieType = null;
        /// <summary>
        /// Stored in the "processed" column; ListContainer.select and ObjSqlHandler.getCount filter
        /// on it.
        /// </summary>
        [XmlIgnore]
        public bool processed = false;
        /// <summary>
        /// Stored in "processing_error". getDerivedSqlValues does not write it;
        /// ObjSqlHandler.update_processingError writes it together with processingErrorMsg and then
        /// mirrors both values here.
        /// </summary>
        [XmlIgnore]
        public bool processingError = false;
        /// <summary>
        /// Text stored in "processing_error_msg". It is written only through
        /// ObjSqlHandler.update_processingError.
        /// </summary>
        [XmlIgnore]
        public string processingErrorMsg = null;
        /// <summary>
        /// Stored in "patient_id". It is written on Insert, and on Select when the id is not
        /// included. It is also the first sort key of ComparePatientIdAndType.
        /// </summary>
        [XmlIgnore]
        public string patientId = null;
        /// <summary>
        /// Starts as 0, which is hl7_record_type.None. Stored as its int value in the "type"
        /// column.
        /// </summary>
        [XmlIgnore]
        public hl7_record_type type = 0;
        /// <summary>
        /// Persisted as a comma-separated list of the enum ints in "status_list", for example
        /// "0,1". It stays null until a status is added or read.
        /// </summary>
        [XmlIgnore]
        public List<hl7_record_status> statusList = null;
        /// <summary>
        /// Persisted in "assoc_info_list" through ItemInfo.getStrFromList and read back through
        /// ItemInfo.getListFromStr.
        /// </summary>
        [XmlIgnore]
        public List<ItemInfo> assocItemInfoList = null;
        /// <summary>
        /// Derived from msgList: it holds the MessageControlId of each message. It is rebuilt when
        /// hl7_message_xml is read and again before each Insert or Update writes msg_ctrl_id_list,
        /// so values set here by hand are overwritten.
        /// </summary>
        [XmlIgnore]
        public List<string> msgCtrlIdList = null;
        /// <summary>
        /// Persisted as XML in the "hl7_message_xml" column, not through XML serialization of the
        /// record itself, which is why the field is XmlIgnore'd. parsePatientDemographics reads
        /// only element 0.
        /// </summary>
        [XmlIgnore]
        public List<hl7_message> msgList = null;

        /// <summary>
        /// This is the only data list on the class that is not XmlIgnore'd, so it is written with
        /// the record's XML under "cdil" and "cdi" elements. CopyXmlSerializedMembers copies it.
        /// </summary>
        [XmlArray("cdil")]
        [XmlArrayItem("cdi")]
        public List<Import.CrystalDataIdentifier> crystalDataIdentList = null;
        

        //--------------------------------------------------------------------

        [NonSerialized, XmlIgnore]
        public bool retrievedPatientDemographicsFromMessage;
        /// <summary>
        /// These demographic fields are filled only by parsePatientDemographics. They are neither
        /// persisted nor serialized, and Equals and Copy ignore them.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public String patientFirstName, patientMiddleName, patientLastName;
        /// <summary>
        /// Null until a non-empty birthdate field (PID-7) is parsed. It keeps its old value if a
        /// later parse finds that field empty.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public DateTime? patientBirthdate;
        /// <summary>
        /// Set to "M", "F" or "U" by parsePatientDemographics.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public String patientSex;

        //--------------------------------------------------------------------

        [NonSerialized]
        private static IComparer<hl7_record> PatientIdComparer;
        /// <summary>
        /// These comparer caches, together with PatientIdComparer, are created on first request by
        /// the static factory methods in the CompareFunctions region and then reused.
        /// </summary>
        [NonSerialized]
        private static IComparer<hl7_record> TypeComparer;
        [NonSerialized]
        private static IComparer<hl7_record> PatientIdAndTypeComparer;

        //--------------------------------------------------------------------

        public hl7_record()
            : base()
        {
        }

        //--------------------------------------------------------------------

        public hl7_record(int acctid
                          , DateTime? date
                          , hl7_record_type type
                          , hl7_message msg)
            : this()
        {
            // acctid and date are base-class members. The date must be set before Insert or
            // getSqlSelectIdColumnInfo, because both read date.Value.
            this.acctid = acctid;
            this.date = date;
            // This constructor leaves hieType null. getDerivedSqlValues reads hieType.Value on
            // Insert, so it must be assigned before saving.
            this.type = type;

            // msgList starts null, so it is passed by reference to let ValneVo.Add install the
            // list that receives the first message.
            ValneVo.Add<hl7_message>(ref this.msgList, msg);
        }

        //--------------------------------------------------------------------

        public hl7_record(int acctid
                          , DateTime? date
                          , hl7_record_type type
                          , HIESystem.HIE hieType
                          , string patientId
                          , hl7_message msg)
            : this()
        {
            // Same as the four-argument constructor, but it also sets hieType and patientId, which
            // are both written on Insert.
            this.acctid = acctid;
            this.date = date;
            this.type = type;
            this.hieType = hieType;
            // patientId is stored as given, including null; it is not validated here.
            this.patientId = patientId;
            
            // The given message becomes element 0, which is the one parsePatientDemographics
            // parses.
            ValneVo.Add<hl7_message>(ref this.msgList, msg);
        }

        //--------------------------------------------------------------------

        public override string ToString()
        {
            // Delegates to print, so debugger and log output show the same bracketed summary.
            return this.print();
        }

        //--------------------------------------------------------------------

        public string print()
        {
            // Builds a one-line summary such as "[ID: 3-42, HIE Type: NA, Type: ..., PatientId:
            // NA, Date: ..., Processed: False, Processing Error: False]". Absent values print as
            // "NA".
            var strbld = new StringBuilder();

            // The closing bracket is appended only after print2 runs, so text from a subclass
            // lands inside the brackets.
            strbld.Append("[");

            //----------------------------------------------------------------

            strbld.Append("ID: ");
            // The ID combines sourceTableNumber and id, for example table 3 and id 42 give "3-42".
            // Both parts are needed to identify a row across source tables.
            if (this.id != null)
                strbld.Append(this.sourceTableNumber.ToString() + "-" + this.id.Value.ToString());
            else
                strbld.Append("NA");
            strbld.Append(", ");

            //----------------------------------------------------------------

            strbld.Append("HIE Type: ");
            // hieType is nullable and shows "NA" when unset. A set value is shown through its enum
            // Description text via MeldeVo.GetEnumDescription.
            if (this.hieType != null)
                strbld.Append(MeldeVo.GetEnumDescription(this.hieType.Value));
            else
                strbld.Append("NA");
            // Every section except the last ends with ", " so the sections read as one
            // comma-separated list.
            strbld.Append(", ");

            //--------------------------------------------------------------------

            strbld.Append("Type: ");
            // type is not nullable, so it is always printed, as its enum description. None prints
            // too.
            strbld.Append(MeldeVo.GetEnumDescription(this.type));
            strbld.Append(", ");

            //--------------------------------------------------------------------

            strbld.Append("PatientId: ");
            // A null or empty patientId both print as "NA".
            if (!String.IsNullOrEmpty(this.patientId))
                strbld.Append(this.patientId);
            else
                strbld.Append("NA");
            // Separator before the Date section.
            strbld.Append(", ");

            //----------------------------------------------------------------

            strbld.Append("Date: ");
            // The format is month/day/year with a 12-hour clock and an AM/PM marker, for example
            // "07/04/... 3:05 PM", with no leading zero on the hour.
            if (this.date != null)
                strbld.Append(((DateTime)this.date).ToString("MM/dd/yyyy h:mm tt"));
            else
                strbld.Append("NA");
            // Separator before the Processed section.
            strbld.Append(", ");

            //----------------------------------------------------------------

            strbld.Append("Processed: ");
            // StringBuilder.Append(bool) writes "True" or "False".
            strbld.Append(this.processed);
            // Separator before the Processing Error section.
            strbld.Append(", ");

            //----------------------------------------------------------------

            strbld.Append("Processing Error: ");
            // No separator follows this last built-in section, so an override of print2 must begin
            // its own text with ", " if it adds fields.
            strbld.Append(this.processingError);

            //----------------------------------------------------------------

            this.print2(strbld);

            // This closes the bracket opened before the ID section.
            strbld.Append("]");

            // ToString returns this same string.
            return strbld.ToString();
        }

        //--------------------------------------------------------------------

        protected virtual void print2(StringBuilder sb)
        {
        }

        //--------------------------------------------------------------------

        public void parsePatientDemographics()
        {
            // Only the first message in msgList is parsed. With no messages, nothing is changed
            // and nothing is thrown.
            if (ValneVo.NotNullOrEmpty<hl7_message>(this.msgList))
            {
                // Every exception from parsing or field access is caught and discarded. Fields
                // assigned before the failure keep their new values, and the rest keep their old
                // ones.
                try
                {
                    // A new parser is built for each call; no parser state is kept on the record.
                    var parser = new CYDERO.Parser();
                    // parser.run takes the raw text of message 0. A null result means there is
                    // nothing usable, so the method returns before touching any field.
                    var parserMsg = parser.run(this.msgList[0].Message);
                    // Returning here leaves all demographic fields as they were.
                    if (parserMsg == null)
                        return;

                    // Counts PID (patient identification) segments. Without one there are no
                    // demographics to read, so the method returns without changing fields.
                    var numSegments = parserMsg.getSegmentCount(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS);
                    // A count of zero returns early. When segments exist, the getFieldValue calls
                    // below are made without choosing a segment by index.
                    if (numSegments < 1)
                        return;

                    // Reused as scratch space for the birthdate and sex fields, which need checks
                    // before they are stored.
                    String fieldValue = null;

                    // Last Name
                    patientLastName = parserMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS
                                                              , null, new int?[] { 5, 1 }, null);
                    // First Name
                    patientFirstName = parserMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS
                                                              , null, new int?[] { 5, 2 }, null);
                    // Middle Name
                    patientMiddleName = parserMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS
                                                              , null, new int?[] { 5, 3 }, null);

                    // Birthdate
                    fieldValue = parserMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS
                                                              , null, new int?[] { 7 }, null);
                    // Only a non-empty PID-7 is parsed, as "yyyyMMdd". An empty field leaves
                    // patientBirthdate unchanged instead of clearing it.
                    if (!String.IsNullOrEmpty(fieldValue))
                    {
                        // DateTimeHelpers.Parse returns a nullable DateTime, so a value that does
                        // not match the format can be stored as null.
                        DateTime? birthdate = DateTimeHelpers.Parse(fieldValue, "yyyyMMdd");
                        this.patientBirthdate = birthdate;
                    }

                    // Sex
                    fieldValue = parserMsg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PATIENT_DEMOGRAPHICS
                                                              , null, new int?[] { 8 }, null);
                    // Sex comes from PID-8. The comparison is exact and case-sensitive: "M" stays
                    // "M", "F" stays "F", and anything else, such as "O" or "m", becomes "U".
                    if (!String.IsNullOrEmpty(fieldValue))
                    {
                        // Defaults to 'U' and is overwritten only on an exact "M" or "F".
                        var sex = 'U';
                        if (fieldValue.Equals("M"))
                            sex = 'M';
                        else if (fieldValue.Equals("F"))
                            sex = 'F';
						
                        // The char is stored as a one-character string.
                        this.patientSex= sex.ToString();
                    }
                    else
                        this.patientSex = "U";
                }
                catch (Exception)
                {
                }
            }
        }

        //--------------------------------------------------------------------

        private class ComparerClasses
        {
            //----------------------------------------------------------------

            public class ComparePatientId : IComparer<hl7_record>
            {
                /// <summary>
                /// Delegates to the static form so ComparePatientIdAndType can reuse the same rule
                /// without creating an instance.
                /// </summary>
                public int Compare(hl7_record a, hl7_record b) { return ComparePatientId.CompareStatic(a, b); }
                /// <summary>
                /// Orders by patientId alone using NORMETOString's normal string comparer, which
                /// also decides how null ids sort.
                /// </summary>
                public static int CompareStatic(hl7_record a, hl7_record b)
                {
                    // Reads a.patientId and b.patientId directly, so the records passed in must
                    // not be null.
                    return NORMETOString.CompareNormal().Compare(a.patientId, b.patientId);
                }
            }

            //----------------------------------------------------------------

            public class CompareType : IComparer<hl7_record>
            {
                /// <summary>
                /// Instance entry point that forwards to CompareStatic.
                /// </summary>
                public int Compare(hl7_record a, hl7_record b) { return CompareType.CompareStatic(a, b); }
                /// <summary>
                /// Orders by the numeric value of type. Because Immunization and Immunization_Query
                /// share the value 1, those two types compare as equal.
                /// </summary>
                public static int CompareStatic(hl7_record a, hl7_record b)
                {
                    // The enums are cast to int so NORMETOInt's comparer can order them. For
                    // example, Register_Patient (2) sorts before Rx_New (4).
                    return NORMETOInt.CompareNormal().Compare((int)a.type, (int)b.type);
                }
            }

            //----------------------------------------------------------------

            public class ComparePatientIdAndType : IComparer<hl7_record>
            {
                /// <summary>
                /// Instance entry point that forwards to CompareStatic.
                /// </summary>
                public int Compare(hl7_record a, hl7_record b) { return ComparePatientIdAndType.CompareStatic(a, b); }
                /// <summary>
                /// Two-level order: patientId first, then type. For example, ("A", Rx_New=4)
                /// against ("A", Register_Patient=2) ties on the id, so the types decide and the
                /// second sorts first.
                /// </summary>
                public static int CompareStatic(hl7_record a, hl7_record b)
                {
                    // The type is consulted only when the patient ids compare equal.
                    int cmp = ComparePatientId.CompareStatic(a, b);
                    // A non-zero patient id result ends the comparison.
                    if (cmp != 0)
                        return cmp;
                    else
                        return CompareType.CompareStatic(a, b);
                }
            }
        }

        //--------------------------------------------------------------------

        public override int GetHashCode()
        {
            // Delegates to the base hash, so none of the fields added in this class affect the
            // hash code.
            return this.BaseGetHashCode();
        }

        //--------------------------------------------------------------------

        public override bool Equals(Object obj)
        {
            // Non-hl7_record objects and null are unequal. Otherwise the call goes to the typed
            // overload.
            if (obj == null || !(obj is hl7_record))
                return false;
            // The cast picks the Equals(hl7_record) overload rather than recursing into this
            // method.
            return this.Equals((hl7_record)obj);
        }

        //--------------------------------------------------------------------

        public bool Equals(hl7_record other)
        {
            // A null argument is unequal; this instance is never null here.
            if (other == null)
                return false;
            // With two hl7_record arguments, this resolves to the static overload declared in this
            // class. That overload compares type, hieType, both processing flags, the error
            // message, patientId and the four lists (each through ValneVo.ListEquals), and then
            // defers to NORMETOObject.Equals. crystalDataIdentList and the parsed demographic
            // fields are not among the compared members.
            return hl7_record.Equals(this, other);
        }

        //--------------------------------------------------------------------

        public static bool Equals(hl7_record a
                                    , hl7_record b)
        {
            //----------------------------------------------------------------

            if (a == null && b == null)
                return true;

            else if ((a != null && b == null) || (a == null && b != null))
                return false;

            else
            {
                //------------------------------------------------------------

                if (!Object.Equals(a.type, b.type))
                    return false;

                else if (!Object.Equals(a.hieType, b.hieType))
                    return false;

                else if (!Object.Equals(a.processed, b.processed))
                    return false;
                
                else if (!Object.Equals(a.processingError, b.processingError))
                    return false;

                else if (!Object.Equals(a.processingErrorMsg, b.processingErrorMsg))
                    return false;

                else if (!Object.Equals(a.patientId, b.patientId))
                    return false;
                
                else if (!ValneVo.ListEquals<hl7_record_status>(a.statusList, b.statusList))
                    return false;
                
                else if (!ValneVo.ListEquals<ItemInfo>(a.assocItemInfoList, b.assocItemInfoList))
                    return false;
                
                else if (!ValneVo.ListEquals<String>(a.msgCtrlIdList, b.msgCtrlIdList))
                    return false;
                
                else if (!ValneVo.ListEquals<hl7_message>(a.msgList, b.msgList))
                    return false;

                //------------------------------------------------------------

                else
                    return NORMETOObject.Equals(a, b);

                //------------------------------------------------------------
            }

            //----------------------------------------------------------------
        }

        //--------------------------------------------------------------------

        public override void Copy(NORMETOObject source)
        {
            // A null or wrong-typed source is ignored without error. The default copies the id
            // (copyId true) and shares list references (partialClone false).
            if (source == null || !(source is hl7_record))
                return;
            // Forwards with fixed flags to the typed Copy, which does the work.
            this.Copy((hl7_record)source, true, false);
        }

        //--------------------------------------------------------------------

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            // Same type guard as the one-argument Copy; a mismatched source is ignored.
            if (source == null || !(source is hl7_record))
                return;

            // Casting once lets the call below bind to the hl7_record overload instead of calling
            // this override again.
            var sourceCasted = (hl7_record)source;

            // Resolves to Copy(hl7_record, bool, bool) because of the cast's static type.
            this.Copy(sourceCasted, copyId, partialClone);
        }

        //--------------------------------------------------------------------

        public void Copy(hl7_record source, bool copyId, bool partialClone)
        {
            // A null source is ignored, leaving every field unchanged.
            if (source == null)
                return;

            // Scalar members are copied by assignment. Because of the order, the base members are
            // copied last, by BaseCopy.
            this.type = source.type;
            this.hieType = source.hieType;
            this.processed = source.processed;
            this.processingError = source.processingError;
            this.processingErrorMsg = source.processingErrorMsg;
            this.patientId = source.patientId;
            
            // With partialClone each list is replaced by the result of ValneVo.getNewList on the
            // source list. Without it, this record and the source hold the same list objects, so a
            // later RemoveAt or Add on one shows in the other.
            this.statusList = (partialClone ? ValneVo.getNewList(source.statusList) : source.statusList);
            this.assocItemInfoList = (partialClone ? ValneVo.getNewList(source.assocItemInfoList) : source.assocItemInfoList);
            this.msgCtrlIdList = (partialClone ? ValneVo.getNewList(source.msgCtrlIdList) : source.msgCtrlIdList);
            this.msgList = (partialClone ? ValneVo.getNewList(source.msgList) : source.msgList);

            // crystalDataIdentList follows the same partialClone rule as the other lists.
            this.crystalDataIdentList = (partialClone ? ValneVo.getNewList(source.crystalDataIdentList) : source.crystalDataIdentList);

            // BaseCopy handles the inherited members, including the id when copyId is set. The
            // parsed demographic fields are not copied anywhere.
            this.BaseCopy((NORMETOObject)source, copyId, partialClone);
        }

        //--------------------------------------------------------------------

        protected override void CopyXmlSerializedMembers(NORMETOObject source)
        {
            // A null or wrong-typed source is ignored.
            if (source == null || !(source is hl7_record))
                return;

            // The cast gives access to crystalDataIdentList.
            var srcCst = (hl7_record)source;

            // Only crystalDataIdentList is copied here, because it is the one member of this class
            // not marked XmlIgnore. The list reference is shared, not duplicated.
            this.crystalDataIdentList = srcCst.crystalDataIdentList;

            // The base class then copies its own XML-serialized members.
            this.BaseCopyXmlSerializedMembers(source);
        }

        //********************************************************************

        #region SQL

        //--------------------------------------------------------------------

        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;

        /// <summary>
        /// Guards the one-time build of sqlColumnList across threads.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private readonly static Object sqlColumnList_lockObj = new Object();
        
        /// <summary>
        /// Shared by every instance through SqlColumnListStatic. Callers that need their own list
        /// copy it, as ListContainer.select does with getNewList.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        //--------------------------------------------------------------------

        public override string TableName
        {
            // Names the SQL table used for this class's rows.
            get
            {
                // The table name is fixed; this class does not use a per-instance name.
                return "hl7_record";
            }
        }

        //--------------------------------------------------------------------

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            // Builds the column list on first access and returns the same instance after that.
            get
            {
                // A fast unlocked check. Once the flag is set, later calls skip the lock entirely.
                if (!sqlColumnList_isInit)
                {
                    // Serializes the first build, so concurrent first callers do not each build a
                    // list.
                    lock (sqlColumnList_lockObj)
                    {
                        // Checked again inside the lock, because another thread may have finished
                        // the build while this one waited.
                        if (!sqlColumnList_isInit)
                        {
                            // The list starts with the base columns, then gets this table's own
                            // columns added.
                            sqlColumnList = new List<SqlColumn>();
                            // NORMETOObject.SqlColumnBaseListStatic supplies the shared columns,
                            // such as those looked up elsewhere by the names "id", "insert_guid"
                            // and "last_modified_datetime".
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>() { new SqlColumn("acctid", SqlColumn.DataType.Int32)
                                                                           , new SqlColumn("locid", SqlColumn.DataType.Int32)
                                                                           , new SqlColumn("date", SqlColumn.DataType.DateTime)
                                                                           , new SqlColumn("type", SqlColumn.DataType.Int32)
                                                                           
                                                                           , new SqlColumn("hie_type", SqlColumn.DataType.Int32)
                                                                           , new SqlColumn("processed", SqlColumn.DataType.Bool)
                                                                           , new SqlColumn("processing_error", SqlColumn.DataType.Bool)
                                                                           , new SqlColumn("processing_error_msg", SqlColumn.DataType.String)
                                                                           , new SqlColumn("patient_id", SqlColumn.DataType.String)
                                                                           , new SqlColumn("hl7_message_xml", SqlColumn.DataType.String)
                                                                           , new SqlColumn("status_list", SqlColumn.DataType.String)
                                                                           , new SqlColumn("assoc_info_list", SqlColumn.DataType.String)
                                                                           , new SqlColumn("msg_ctrl_id_list", SqlColumn.DataType.String)
                                                                           });
                            // Sorted by name with SqlColumn.CompareName, the same comparer every
                            // ValneVo.SearchList_GetFirstMatching lookup in this class passes when
                            // it finds a column by name.
                            sqlColumnList.Sort(SqlColumn.CompareName());

                            // The flag is set only after the list is fully built and sorted.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                // Returns the shared list; callers should copy it rather than change it.
                return sqlColumnList;
            }
        }

        //--------------------------------------------------------------------

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                // Every instance returns the one static column list.
                return SqlColumnListStatic;
            }
        }

        //--------------------------------------------------------------------

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Dispatches on the column name. Names not listed below, including acctid, locid, date
            // and msg_ctrl_id_list, go to setBaseMemberFromSqlValue.
            switch (col.name)
            {
                //------------------------------------------------------------

                case "type":
                    // The column holds the enum's int value, which is cast back to
                    // hl7_record_type.
                    type = (hl7_record_type)(int)colVal.value;
                    // End of the type case.
                    break;

                //------------------------------------------------------------
                
                case "hie_type":
                    // Reading this column always leaves hieType with a value, even though the
                    // field is nullable.
                    hieType = (HIESystem.HIE)(int)colVal.value;
                    // End of the hie_type case.
                    break;

                //------------------------------------------------------------

                case "processed":
                    // The boxed value is cast straight to bool.
                    processed = (bool)colVal.value;
                    // End of the processed case.
                    break;

                //------------------------------------------------------------

                case "processing_error":
                    // The boxed value is cast straight to bool.
                    processingError = (bool)colVal.value;
                    // End of the processing_error case.
                    break;

                //------------------------------------------------------------

                case "processing_error_msg":
                    // A string cast, so the message may be null.
                    processingErrorMsg = (string)colVal.value;
                    // End of the processing_error_msg case.
                    break;

                //------------------------------------------------------------

                case "patient_id":
                    // A string cast, so the id may be null.
                    patientId = (string)colVal.value;
                    // End of the patient_id case.
                    break;

                //------------------------------------------------------------

                case "hl7_message_xml":
                    // Deserializes the whole message list from XML. The control id list is then
                    // rebuilt from it instead of being read from msg_ctrl_id_list, so the two
                    // cannot disagree after a load.
                    msgList = NORMETOAdmin.Deserialize<List<hl7_message>>((string)colVal.value, true);
                    // Cleared first, so reading this column twice does not leave ids from an
                    // earlier load.
                    this.msgCtrlIdList = null;
                    // An empty or null msgList leaves msgCtrlIdList null.
                    if (ValneVo.NotNullOrEmpty<hl7_message>(this.msgList))
                    {
                        // One MessageControlId is added for each message, in message order.
                        foreach (hl7_message hl7Msg in this.msgList)
                            ValneVo.AddValue<String>(ref this.msgCtrlIdList, hl7Msg.MessageControlId);
                    }
                    // End of the hl7_message_xml case.
                    break;

                //------------------------------------------------------------

                case "status_list":
                    // Reset first, so a stored empty string results in a null list rather than
                    // stale statuses.
                    statusList = null;
                    // Splits on commas and drops empty pieces. For example "0,,1" becomes
                    // ["0","1"].
                    var strList = NORMETOString.Split((string)colVal.value, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Nothing to add when the split produces no pieces; statusList stays null.
                    if (ValneVo.NotNullOrEmpty<String>(strList))
                    {
                        // Each piece is converted to a status in stored order.
                        foreach (var str in strList)
                        {
                            // Holds the parsed value for the cast below.
                            int myInt = 0;
                            // Pieces that are not integers are skipped silently. "0,x,1" gives
                            // [None, ResponseReceived], and the 0 is equal to
                            // AcknowledgementReceived as well.
                            if (int.TryParse(str, out myInt))
                                ValneVo.AddValue<hl7_record_status>(ref statusList, (hl7_record_status)myInt);
                        }
                    }
                    // End of the status_list case.
                    break;

                //------------------------------------------------------------

                case "assoc_info_list":
                    // ItemInfo.getListFromStr rebuilds the list from the stored string.
                    this.assocItemInfoList = ItemInfo.getListFromStr((string)colVal.value);
                    // End of the assoc_info_list case.
                    break;

                //------------------------------------------------------------
                
                default:
                    // Everything else is left to the base class.
                    this.setBaseMemberFromSqlValue(col, colVal);
                    // End of the default case.
                    break;
            }
        }

        //--------------------------------------------------------------------

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType
                                                , ref SqlQueryConditionCollection queryCondColl
                                                , bool forceAll = false
                                                , bool idNotIncluded = false)
        {
            //----------------------------------------------------------------

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            //----------------------------------------------------------------

            SqlColumn col = null;

            // The identifying columns (acctid, locid, date, type, hie_type, patient_id) are
            // written on Insert. On Select they are used as match conditions when no id is
            // available. Update never changes them.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                // Each column object is looked up by name in the sorted column list before its
                // value is attached.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid)));

                //------------------------------------------------------------
                
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
                // locid is a base member and is written as is.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.locid)));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                // date.Value throws InvalidOperationException when date is null, so an Insert
                // requires a date.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.date.Value)));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("type"), SqlColumnList, SqlColumn.CompareName());
                // The enum is stored as its int.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.type)));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_type"), SqlColumnList, SqlColumn.CompareName());
                // hieType.Value throws InvalidOperationException when hieType is null, so an
                // Insert requires an HIE type.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.hieType.Value)));

                // patient_id is written as given, which can be null.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("patient_id"), SqlColumnList, SqlColumn.CompareName());
                // Last of the identifying columns.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patientId)));
            }

            // Columns that change over a record's life are written on both Insert and Update.
            // processing_error and processing_error_msg are not among them; they go through
            // ObjSqlHandler.update_processingError.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processed"), SqlColumnList, SqlColumn.CompareName());
                // Persists the processed flag.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.processed)));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hl7_message_xml"), SqlColumnList, SqlColumn.CompareName());
                // The whole message list is serialized to XML and stored in hl7_message_xml.
                // setMemberFromSqlValue reverses this step.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOAdmin.Serialize<List<hl7_message>>(this.msgList))));

                //------------------------------------------------------------

                var intList = (List<int>)null;
                // A null or empty statusList leaves intList null.
                if (ValneVo.NotNullOrEmpty<hl7_record_status>(this.statusList))
                {
                    // Each status is added in order.
                    foreach (hl7_record_status status in this.statusList)
                        ValneVo.AddValue<int>(ref intList, (int)status);
                }

                // Looks up the status_list column.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("status_list"), SqlColumnList, SqlColumn.CompareName());
                // Joined with ",", the separator that setMemberFromSqlValue splits on when reading
                // status_list back.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList<int>(intList, ","))));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("assoc_info_list"), SqlColumnList, SqlColumn.CompareName());
                // ItemInfo.getStrFromList gives the string form that getListFromStr parses on
                // load.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ItemInfo.getStrFromList(assocItemInfoList))));

                //------------------------------------------------------------

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("msg_ctrl_id_list"), SqlColumnList, SqlColumn.CompareName());
                // Rebuilt from msgList just before it is written. The stored column therefore
                // always matches the messages being saved, and the in-memory field is refreshed as
                // a side effect.
                this.msgCtrlIdList = null;
                // With no messages the list stays null.
                if (ValneVo.NotNullOrEmpty<hl7_message>(this.msgList))
                {
                    // One id per message, in message order.
                    foreach (hl7_message hl7Msg in this.msgList)
                        ValneVo.AddValue<String>(ref this.msgCtrlIdList, hl7Msg.MessageControlId);
                }
                // Joined with ","; ListContainer.select searches this column with a comma-wrapped
                // LIKE pattern.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList<String>(this.msgCtrlIdList, ","))));

                //------------------------------------------------------------
            }
            //----------------------------------------------------------------
        }

        //--------------------------------------------------------------------

        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            //----------------------------------------------------------------

            colColl = new SqlColumnCollection();
            // After an insert, the new row's id is found by selecting only the id column.
            var idCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnList, SqlColumn.CompareName());
            // The id column is the only column in the select list.
            colColl.setColumn(idCol);

            //----------------------------------------------------------------

            var insertGuidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnList, SqlColumn.CompareName()); 
            // Looks up the acctid column.
            var acctidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
            // Looks up the locid column.
            var locidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
            // Looks up the date column.
            var dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
            // Looks up the type column.
            var typeCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("type"), SqlColumnList, SqlColumn.CompareName());

            // The new row is identified by the insert guid together with acctid, locid, date and
            // type.
            condColl = new SqlQueryConditionCollection();

            // sqlInsertGuid is a base member.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(insertGuidCol, this.sqlInsertGuid)));
            // Matches the account.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidCol, this.acctid)));
            // Matches the location.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol, this.locid)));
            // date.Value throws InvalidOperationException on null, so a date is required here as
            // well as on Insert.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, this.date.Value)));
            // Matches the type's int value.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(typeCol, (int)this.type)));

            //----------------------------------------------------------------
        }

        #endregion

        //********************************************************************

        #region CompareFunctions
        //--------------------------------------------------------------------

        public static IComparer<hl7_record> ComparePatientId()
        {
            // Created on the first request and reused after that.
            if (PatientIdComparer == null)
                PatientIdComparer = new ComparerClasses.ComparePatientId();
            // Returns the cached comparer.
            return PatientIdComparer;
        }

        //--------------------------------------------------------------------

        public static IComparer<hl7_record> CompareType()
        {
            // Created on the first request and reused after that.
            if (TypeComparer == null)
                TypeComparer = new ComparerClasses.CompareType();
            // Returns the cached comparer.
            return TypeComparer;
        }

        //--------------------------------------------------------------------

        public static IComparer<hl7_record> ComparePatientIdAndType()
        {
            // Created on the first request and reused after that.
            if (PatientIdAndTypeComparer == null)
                PatientIdAndTypeComparer = new ComparerClasses.ComparePatientIdAndType();
            // Returns the cached comparer.
            return PatientIdAndTypeComparer;
        }

        #endregion

        //********************************************************************

        #region AuditLog
        //--------------------------------------------------------------------

        public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType
                                                 , NORMETOAdmin.DataViewType dataViewType
                                                 , SqlQueryConditionCollection condColl
                                                 , object preDataObj
                                                 , object postDataObj)
        {
            // Returns null when audit logging is off, so callers must handle a null result.
            if (!AuditLog_Status.auditLogIsEnabled())
                return null;

            // A new audit log entry for this record.
            var auditLog = new AuditLog_RecordAction(true);
            // Tags the entry as HL7 record data.
            auditLog.dataType = NORMETOAdmin.DataType.Hl7Record;
            // Records the view type passed in by the caller.
            auditLog.dataViewType = dataViewType;
            // This record's own details are set first. The static NORMETOObject.setAuditLog then
            // adds the action type, the conditions and the before and after objects.
            this.setAuditLog(auditLog);
            // Fills the action, conditions and before and after data.
            NORMETOObject.setAuditLog(auditLog, sqlActionType, condColl, preDataObj, postDataObj);
            // Returns the filled entry.
            return auditLog;
        }

        //--------------------------------------------------------------------

        public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
        {
            // Returns null when audit logging is off.
            if (!AuditLog_Status.auditLogIsEnabled())
                return null;

            // A new audit log entry for a multi-row select.
            var auditLog = new AuditLog_RecordAction(true);
            // Tags the entry as HL7 record data.
            auditLog.dataType = NORMETOAdmin.DataType.Hl7Record;
            // A multi-row select is logged by its conditions only.
            NORMETOObject.setAuditLogForMultiSelect(auditLog, condColl);
            // Returns the filled entry.
            return auditLog;
        }

        #endregion

        //--------------------------------------------------------------------

        public class ListContainer : NORMETOObjectListContainer<hl7_record>
        {
            //****************************************************************

            #region Constructors
            //----------------------------------------------------------------

            public ListContainer()
                : base()
            {
            }

            //----------------------------------------------------------------
            #endregion

            //****************************************************************

            #region SQL - Public Functions
            //----------------------------------------------------------------

            public Boolean select(SqlColumnCollection colColl
                                  , int? acctid
                                  , int? locid
                                  , DateTime? date
                                  , hl7_record_type? type
                                  
                                  , HIESystem.HIE? hieType
                                  , bool? processed
                                  , bool? processedOrProcessingError
                                  , string msgCtrlId
                                    
                                  , DateTime? lastModDate = null
                                  , DateTime? startDate = null
                                  , DateTime? endDate = null
                                  , Boolean forRefresh = false)
            {
                // Single-type overload: a given type becomes a one-element list, and a null type
                // adds no type filter at all. Everything else is forwarded unchanged.
                return this.select(colColl
                                    , acctid: acctid
                                    , locid: locid
                                    , date: date
                                    , typeList: type.HasValue ? new List<hl7_record_type>() { type.Value } : null

                                    , hieType: hieType
                                    , processed: processed
                                    , processedOrProcessingError: processedOrProcessingError
                                    , msgCtrlId: msgCtrlId

                                    , lastModDate: lastModDate
                                    , startDate: startDate
                                    , endDate: endDate
                                    , forRefresh: forRefresh);
            }

            //----------------------------------------------------------------

            public Boolean select(SqlColumnCollection colColl
                                  , int? acctid
                                  , int? locid
                                  , DateTime? date
                                  , List<hl7_record_type> typeList
                                  
                                  , HIESystem.HIE? hieType
                                  , bool? processed
                                  , bool? processedOrProcessingError
                                  , string msgCtrlId
                                    
                                  , DateTime? lastModDate = null
                                  , DateTime? startDate = null
                                  , DateTime? endDate = null
                                  , Boolean forRefresh = false)
            {
                // A condition is added only for each filter that has a value. With every filter
                // null, the select has no conditions.
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Reused for each column lookup below.
                SqlColumn col = null;

                // Filter by account when one is given.
                if (acctid.HasValue)
                {
                    // Lookups use the static column list, since there is no record instance here.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Matches the account id.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
                }

                // Filter by location when one is given.
                if (locid.HasValue)
                {
                    // Looks up the locid column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Matches the location id.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, locid.Value)));
                }

                // Exact match on date. startDate and endDate below add range conditions on the
                // same column.
                if (date.HasValue)
                {
                    // Looks up the date column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Matches the date exactly.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date.Value)));
                }

                // Filter by type only when the list has entries.
                if (ValneVo.NotNullOrEmpty<hl7_record_type>(typeList))
                {
                    // The type column is looked up once and used for every listed type.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("type"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Each listed type gets one condition.
                    for (int typeIndex = 0; typeIndex < typeList.Count; typeIndex++)
                    {
                        // The type for this condition.
                        var type = typeList[typeIndex];
                        // Each type condition uses EqualTo with the Or conjunction and the group
                        // path {0, index}, and the group joins the rest with And. Types 1 and 4
                        // therefore form one set of alternatives, type = 1 or type = 4.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)type)
                                                                    , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                                , SqlQueryCondition.ConjunctionOperator.And
                                                , new List<int?> { 0, typeIndex });
                    }
                }

                // Filter by HIE type when one is given.
                if (hieType.HasValue)
                {
                    // Looks up the hie_type column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_type"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // The HIE type is compared as its int value.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)hieType.Value)));
                }

                // Group 1 holds two And-joined pairs, and the pairs are joined by Or. With
                // processed = true the first pair matches processed rows without an error. Adding
                // processedOrProcessingError = true brings in the second pair, which matches
                // unprocessed rows that have an error. With processed = false only the first pair
                // applies, and it matches rows that are neither processed nor in error.
                if (processed.HasValue)
                {
                    // Looks up the processed column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processed"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Path {1,0,0}: processed equals the requested value.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, processed.Value)
                                                                , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And)
                                        , SqlQueryCondition.ConjunctionOperator.Or
                                        , new List<int?>() { 1, 0,0 });

                    // Looks up the processing_error column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processing_error"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Path {1,0,1}: processing_error is false, And-joined with the condition
                    // above.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)
                                                                , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And)
                                        , SqlQueryCondition.ConjunctionOperator.Or
                                        , new List<int?>() { 1, 0, 1 });
                    
                    // The second pair is added only when processed is true and
                    // processedOrProcessingError is explicitly true.
                    if (processed.Value && processedOrProcessingError.HasValue && processedOrProcessingError.Value)
                    {
                        // Looks up the processed column again.
                        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processed"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                        // Path {1,1,0}: processed is false.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)
                                                                , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And)
                                        , SqlQueryCondition.ConjunctionOperator.Or
                                        , new List<int?>() { 1, 1, 0 });

                        // Looks up the processing_error column again.
                        col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processing_error"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                        // Path {1,1,1}: processing_error is true, so rows that failed processing
                        // are included too.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)
                                                                    , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And)
                                            , SqlQueryCondition.ConjunctionOperator.Or
                                            , new List<int?>() { 1, 1, 1 });
                    }
                }

                // Used for refreshes: only rows modified at or after lastModDate are selected.
                if (lastModDate.HasValue)
                {
                    // Looks up the last_modified_datetime column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Modified at or after lastModDate.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                // Inclusive lower bound on date.
                if (startDate.HasValue)
                {
                    // Looks up the date column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Date at or after startDate.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                // Inclusive upper bound on date.
                if (endDate.HasValue)
                {
                    // Looks up the date column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // Date at or before endDate.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                }

                // Filter by message control id when one is given.
                if (!String.IsNullOrEmpty(msgCtrlId))
                {
                    // Looks up the msg_ctrl_id_list column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("msg_ctrl_id_list"), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    // LIKE with the id wrapped in commas, so the id must appear between two commas
                    // in msg_ctrl_id_list. A search for "12" then does not match a stored "123".
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, "'%," + msgCtrlId + ",%'"), SqlQueryCondition.Operator.Like));
                }

                // With no usable column collection, every column is selected. The list is copied
                // so the shared static list is not handed over.
                if (colColl == null || !colColl.ready())
                    colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(hl7_record.SqlColumnListStatic));

                // forRefresh is passed through for the refresh path used by Task.run.
                return this.sqlSelect(null, colColl, condColl, forRefresh: forRefresh);
            }

            //----------------------------------------------------------------
            #endregion
        }

        //--------------------------------------------------------------------

        public class ObjSqlHandler : NORMETOObjectSqlHandler<hl7_record>
        {
            //****************************************************************
            #region Constructors
            //----------------------------------------------------------------

            public ObjSqlHandler()
                : base()
            {
            }

            //----------------------------------------------------------------
            #endregion

            //****************************************************************
            #region SQL - Public Functions
            //----------------------------------------------------------------

            public int getCount(List<hl7_record_type> typeList
                               , HIESystem.HIE? hieType
                               , bool? processed
                               , ThreadWrapper bwWrap)
            {
                // Selects a single count(*) column instead of whole rows.
                SqlColumnCollection colColl = new SqlColumnCollection();
                // The count column is typed as Int32.
                colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                // Conditions for the count.
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Reused for each column lookup below.
                SqlColumn col = null;
                // The same Or-grouped type filter as ListContainer.select.
                if (ValneVo.NotNullOrEmpty<hl7_record_type>(typeList))
                {
                    // The type column is looked up once for all listed types.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("type"), SqlColumnListStatic, SqlColumn.CompareName());
                    // Each listed type gets one condition.
                    for (int typeIndex = 0; typeIndex < typeList.Count; typeIndex++)
                    {
                        // The type for this condition.
                        var type = typeList[typeIndex];
                        // Path {0, index} with Or inside the group and And to the rest.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)type)
                                                                    , SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                                , SqlQueryCondition.ConjunctionOperator.And
                                                , new List<int?> { 0, typeIndex });
                    }
                }

                // Filter by HIE type when one is given.
                if (hieType.HasValue)
                {
                    // Looks up the hie_type column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_type"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The HIE type is compared as its int value.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)hieType.Value)));
                }

                // A plain equality on processed. Unlike ListContainer.select, processing_error is
                // not considered here.
                if (processed.HasValue)
                {
                    // Looks up the processed column.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processed"), SqlColumnListStatic, SqlColumn.CompareName());
                    // Matches the processed flag.
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, processed.Value)));
                }

                // bwWrap is passed to the base select.
                var result = this.select(colColl, condColl, bwWrap);
                // No result or no rows gives a count of 0.
                if (result == null || result.rowValColl == null || !result.rowValColl.ready())
                    return 0;

                // The count is in the first column of the first row.
                var rowVal = ValneVo.getValueAtIndex<RowValue>(result.rowValColl.rowValueList, 0);
                // A row that is not ready also gives a count of 0.
                if (!rowVal.ready())
                    return 0;

                // The boxed value is cast straight to int, matching the Int32 type declared for
                // the count column.
                return (int)rowVal.colValueList[0].value;
            }

            //----------------------------------------------------------------

            public Boolean update_processingError(hl7_record hl7Rec
                                                   , bool processingError
                                                   , string processingErrorMsg)
            {
                // Only a record that already has a database id can be updated. Otherwise the
                // method returns false without side effects.
                if (hl7Rec == null || !hl7Rec.id.HasValue)
                    return false;

                // The SET values: both error columns are written together.
                SqlQueryConditionCollection updateVals = new SqlQueryConditionCollection();

                // Looks up the processing_error column.
                SqlColumn processingErrorCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processing_error"), SqlColumnListStatic, SqlColumn.CompareName());
                // The new error flag.
                updateVals.setColumn(new SqlQueryCondition(new SqlColumnValue(processingErrorCol, processingError)));

                // Looks up the processing_error_msg column.
                SqlColumn processingErrorMsgCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("processing_error_msg"), SqlColumnListStatic, SqlColumn.CompareName());
                // The message is written even when it is null.
                updateVals.setColumn(new SqlQueryCondition(new SqlColumnValue(processingErrorMsgCol, processingErrorMsg)));


                // The WHERE clause matches the single row with this record's id.
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // Looks up the id column.
                SqlColumn idCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
                // Matches the record's id exactly.
                condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(idCol, hl7Rec.id.Value), SqlQueryCondition.Operator.EqualTo));

                // The update targets the record's own sourceTableNumber.
                bool result = this.update(hl7Rec.sourceTableNumber, updateVals, condColl);

                // The in-memory record changes only after the database update succeeds, so a
                // failure leaves both sides as they were.
                if (result)
                {
                    // Mirrors the new flag on the record.
                    hl7Rec.processingError = processingError;
                    // Mirrors the new message on the record.
                    hl7Rec.processingErrorMsg = processingErrorMsg;
                }

                // Returns whether the database update succeeded.
                return result;
            }
            
            //----------------------------------------------------------------            
            #endregion
        }

        //--------------------------------------------------------------------

        public class Task : NORMETOTask
        {
            //****************************************************************

            #region Types
            //----------------------------------------------------------------

            public class ProcessEventArgs : EventArgs
            {
                /// <summary>
                /// The task data is handed to completion handlers in taskCompleted.
                /// </summary>
                public TaskData wrap;
                /// <summary>
                /// Wraps the task data for handlers.
                /// </summary>
                public ProcessEventArgs(TaskData wrap)
                {
                    // Stores the task data for the handler.
                    this.wrap = wrap;
                }
            }

            //----------------------------------------------------------------

            public class TaskData : NORMETOTaskData
            {
                /// <summary>
                /// The steps Task.run executes, in list order.
                /// </summary>
                public List<TaskType> taskList = null;

                /// <summary>
                /// Account filter for the Select step.
                /// </summary>
                public int? acctid = null;
                /// <summary>
                /// Location filter for the Select step.
                /// </summary>
                public int? locid = null;
                /// <summary>
                /// Date filter for the Select step.
                /// </summary>
                public DateTime? date = null;

                /// <summary>
                /// The Select filter, and the record type that MatchAndSetResultMsg requires.
                /// </summary>
                public hl7_record_type? recType = null;
                /// <summary>
                /// The type that a message already stored on a record must have to match. It is
                /// checked against the stored message, not against the incoming hl7Msg.
                /// </summary>
                public hl7_message.hl7_message_type? msgType = null;
                /// <summary>
                /// Control id filter for the Select step.
                /// </summary>
                public string msgCtrlId = null;

                /// <summary>
                /// The record saved by the Insert step.
                /// </summary>
                public hl7_record hl7Rec = null;
                /// <summary>
                /// The incoming message for the Read and MatchAndSetResultMsg steps.
                /// </summary>
                public hl7_message hl7Msg = null;
                /// <summary>
                /// Receives the select results and inserted records, and supplies the candidate
                /// records for matching.
                /// </summary>
                public hl7_record.ListContainer hl7RecListCont = null;

                /// <summary>
                /// The kinds of step that Task.run can perform.
                /// </summary>
                public enum TaskType { Select, Insert, Read, MatchAndSetResultMsg };

                /// <summary>
                /// Every public constructor chains here, so each task is marked async.
                /// </summary>
                private TaskData(TaskAction taskAction, TaskCompleted taskCompleted)
                    : base(taskAction, taskCompleted)
                {
                    // Marks the task as asynchronous.
                    this.async = true;
                }
                /// <summary>
                /// Queues a single Select step. acctid, locid and recType become filters, and the
                /// results go into hl7RecListCont.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted
                                , int? acctid, int? locid, DateTime? dateTime
                                , hl7_record_type? recType
                                
                                , ListContainer hl7RecListCont
                                , List<object> ctrlList)
                    : this(taskAction, taskCompleted)
                {
                    // The Select step is the only step queued.
                    ValneVo.Add<TaskType>(ref this.taskList, TaskType.Select);
                    
                    // Account filter.
                    this.acctid = acctid;
                    // Location filter.
                    this.locid = locid;
                    // Record type filter.
                    this.recType = recType;

                    // The container that receives the results.
                    this.hl7RecListCont = hl7RecListCont;
                    // The control list whose handlers taskCompleted calls.
                    this.ctrlList = ctrlList;
                }
                /// <summary>
                /// Queues a single Insert step for hl7Rec. On success the record is added to
                /// hl7RecListCont.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted
                                , hl7_record hl7Rec
                                , ListContainer hl7RecListCont
                                , List<object> ctrlList)
                    : this(taskAction, taskCompleted)
                {
                    // The Insert step is the only step queued.
                    ValneVo.Add<TaskType>(ref this.taskList, TaskType.Insert);
                    
                    // The record to save.
                    this.hl7Rec = hl7Rec;
                    // The container that receives the saved record.
                    this.hl7RecListCont = hl7RecListCont;
                    // The control list whose handlers taskCompleted calls.
                    this.ctrlList = ctrlList;
                }
                /// <summary>
                /// Queues Select, Read and MatchAndSetResultMsg in that order. Candidate records
                /// are loaded first, then the incoming message is read so its control id and type
                /// are known, and then it is matched to a record.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted
                                , hl7_message hl7Msg
                                , int? acctid, int? locid
                                , hl7_record_type? recType
                                , hl7_message.hl7_message_type msgType
                                , ListContainer hl7RecListCont
                                , List<object> ctrlList)
                    : this(taskAction, taskCompleted)
                {
                    // Loads the candidate records.
                    ValneVo.Add<TaskType>(ref this.taskList, TaskType.Select);
                    // Reads the incoming message.
                    ValneVo.Add<TaskType>(ref this.taskList, TaskType.Read);
                    // Matches the message to a stored record.
                    ValneVo.Add<TaskType>(ref this.taskList, TaskType.MatchAndSetResultMsg);

                    // The incoming message.
                    this.hl7Msg = hl7Msg;
                    // Account filter for the Select step.
                    this.acctid = acctid;
                    // Location filter for the Select step.
                    this.locid = locid;
                    // Record type used by Select and by matching.
                    this.recType = recType;
                    // Type of the stored message to match against.
                    this.msgType = msgType;
                    // The container for the candidate records.
                    this.hl7RecListCont = hl7RecListCont;
                    // The control list whose handlers taskCompleted calls.
                    this.ctrlList = ctrlList;
                }
            }

            //----------------------------------------------------------------
            #endregion

            //****************************************************************

            #region Static Function

            //----------------------------------------------------------------

            public static void run(NORMETOTaskData data)
            {
                // Anything other than this class's TaskData is rejected with a plain Exception.
                if (data == null || !(data is TaskData))
                    throw new Exception();

                // Cast once for all the steps below.
                TaskData wrap = (TaskData)data;

                // Steps run one after another. A return inside any step ends the whole run, so the
                // remaining steps are skipped.
                if (ValneVo.NotNullOrEmpty<TaskData.TaskType>(wrap.taskList))
                {
                    // Each queued step in list order.
                    foreach (var task in wrap.taskList)
                    {
                        // The Select step.
                        if (task.Equals(TaskData.TaskType.Select))
                        {
                            // A container is created if the caller did not supply one.
                            if (wrap.hl7RecListCont == null)
                                wrap.hl7RecListCont = new hl7_record.ListContainer();

                            // Results are first selected into a separate container and then merged
                            // into the caller's container below.
                            ListContainer tempCont = new ListContainer();
                            // Filters on HIESystem.HIE.None and on the stored account, location,
                            // date, type and control id. lastModDate is the container's
                            // LastRefreshDateTime, so only rows changed since the last refresh
                            // come back.
                            tempCont.select(colColl: null
                                            , acctid: wrap.acctid
                                            , locid: wrap.locid
                                            , date: wrap.date
                                            , type: wrap.recType
                                            
                                            , hieType: HIESystem.HIE.None
                                            , processed: default(bool?)
                                            , processedOrProcessingError: default(bool?)
                                            , msgCtrlId: wrap.msgCtrlId

                                            , lastModDate: wrap.hl7RecListCont.LastRefreshDateTime
                                            , startDate: default(DateTime?)
                                            , endDate: default(DateTime?)
                                            , forRefresh: true);

                            // Wraps the freshly selected rows for the merge.
                            var refreshCont = new NORMETOObjectRefresh<hl7_record>(tempCont.list);
                            // Carries over tempCont.alAddWrapList.
                            refreshCont.alAddWrapList = tempCont.alAddWrapList;
                            // Merges the new rows into the caller's container.
                            wrap.hl7RecListCont.refreshFromUtdList(refreshCont);
                        }
                        else if (task.Equals(TaskData.TaskType.Insert))
                        {
                            // With no record to insert, the whole run ends.
                            if (wrap.hl7Rec == null)
                                return;

                            // Saves the record to the database.
                            if (wrap.hl7Rec.sqlInsertUpdate<hl7_record>(false))
                            {
                                // A container is created if the caller did not supply one.
                                if (wrap.hl7RecListCont == null)
                                    wrap.hl7RecListCont = new hl7_record.ListContainer();

                                // On success the saved record goes into the container at its
                                // sorted position, ordered by CompareIdentifier.
                                wrap.hl7RecListCont.InsertSorted(wrap.hl7Rec
                                                                    , null
                                                                    , hl7_record.CompareIdentifier()
                                                                    , false);
                            }
                            else
                            {
                                // The failure is recorded and the run stops, so later steps do not
                                // act on an unsaved record.
                                wrap.errorTracker.addStr("Failed to add new HL7 record to database.");
                                // Ends the run.
                                return;
                            }
                        }
                        else if (task.Equals(TaskData.TaskType.Read))
                        {
                            // With no message, the whole run ends.
                            if (wrap.hl7Msg == null)
                                return;
                            // Parse problems are reported through the shared errorTracker. The
                            // match step then uses hl7Msg's MessageControlId and Type.
                            wrap.hl7Msg.read(wrap.errorTracker);
                        }
                        else if (task.Equals(TaskData.TaskType.MatchAndSetResultMsg))
                        {
                            // Matching needs the incoming message, a record type and an expected
                            // stored-message type. Without them the run ends silently.
                            if (wrap.hl7Msg == null || (!wrap.recType.HasValue)
                                || !wrap.msgType.HasValue)
                                return;

                            // Without a control id nothing can be matched. An error is reported
                            // only for Immunization acknowledgements and query responses; other
                            // combinations return silently.
                            if (String.IsNullOrEmpty(wrap.hl7Msg.MessageControlId))
                            {
                                // Error text for an acknowledgement.
                                if (wrap.recType.Equals(hl7_record_type.Immunization)
                                    && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                    wrap.errorTracker.addStr("Imported Immunization Acknowledgement is missing Message Control ID.");
                                else if (wrap.recType.Equals(hl7_record_type.Immunization)
                                         && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                    wrap.errorTracker.addStr("Imported Immunization Query Response is missing Message Control ID.");

                                // Ends the run.
                                return;
                            }

                            // No candidate records were loaded, so the run ends, with an error
                            // only for the two Immunization reply types.
                            if (!hl7_record.ListContainer.NotNullOrEmpty(wrap.hl7RecListCont))
                            {
                                // Error text for an acknowledgement.
                                if (wrap.recType.Equals(hl7_record_type.Immunization)
                                    && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                    wrap.errorTracker.addStr("No HL7 records found to match with Immunization Acknowledgement.");
                                else if (wrap.recType.Equals(hl7_record_type.Immunization)
                                         && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                    wrap.errorTracker.addStr("No HL7 records found to match with Immunization Query.");

                                // Ends the run.
                                return;
                            }
                            
                            // Tracks whether at least one record matched. Every record that
                            // matches is updated, not only the first.
                            var foundMatchingRecord = false;
                            // Checks each candidate record in turn.
                            foreach (var hl7Rec in wrap.hl7RecListCont.list)
                            {
                                // Skips records that have no messages or whose type differs from
                                // the requested record type.
                                if (!ValneVo.NotNullOrEmpty<hl7_message>(hl7Rec.msgList)
                                    || !Object.Equals(wrap.recType.Value, hl7Rec.type))
                                    continue;

                                // The stored message on this record that the reply belongs to, if
                                // any.
                                var dbSavedHl7Msg = (hl7_message)null;
                                // The reply belongs to a record when a stored message has the same
                                // control id and the expected msgType. Only the first such message
                                // matters.
                                foreach (var hl7Msg in hl7Rec.msgList)
                                {
                                    // Skips messages with a different control id or a different
                                    // type.
                                    if (!String.Equals(wrap.hl7Msg.MessageControlId, hl7Msg.MessageControlId)
                                        || !Object.Equals(wrap.msgType.Value, hl7Msg.Type))
                                        continue;

                                    // Remembers the matching stored message.
                                    dbSavedHl7Msg = hl7Msg;
                                    // Stops at the first match.
                                    break;
                                }
                                
                                // Only a record that holds the original message is changed.
                                if (dbSavedHl7Msg != null)
                                {
                                    // Walks backwards so RemoveAt does not shift entries that have
                                    // not been visited yet. For Immunization records, every
                                    // earlier acknowledgement and query response is removed, so
                                    // for example [original, ack, ack] becomes [original] before
                                    // the new reply is added.
                                    for (int hl7MsgIndex = (hl7Rec.msgList.Count - 1); hl7MsgIndex >= 0; hl7MsgIndex--)
                                    {
                                        // Whether this stored message is removed.
                                        var toDelete = false;
                                        // The stored message at this index.
                                        var dbHl7Msg = hl7Rec.msgList[hl7MsgIndex];
                                        // Earlier acknowledgements on an Immunization record are
                                        // removed.
                                        if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                            && dbHl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                            toDelete = true;
                                        else if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                                 && dbHl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                            toDelete = true;

                                        // Removes the message at this index.
                                        if (toDelete)
                                            hl7Rec.msgList.RemoveAt(hl7MsgIndex);
                                    }

                                    // The new reply is appended after the original message.
                                    ValneVo.Add<hl7_message>(ref hl7Rec.msgList, wrap.hl7Msg);

                                    // An acknowledgement adds status None, which shares the value
                                    // 0 with AcknowledgementReceived. A query response adds
                                    // ResponseReceived. Any other combination returns from run
                                    // without writing to the database.
                                    if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                        && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                        ValneVo.AddValue<hl7_record_status>(ref hl7Rec.statusList, hl7_record_status.None);
                                    else if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                             && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                        ValneVo.AddValue<hl7_record_status>(ref hl7Rec.statusList, hl7_record_status.ResponseReceived);
                                    else
                                        return;

                                    // Saves the changed message list and statuses. On failure the
                                    // error is appended, after a blank-line gap if the tracker
                                    // already has text, and the run stops.
                                    if (!hl7Rec.sqlUpdate<hl7_record>(false))
                                    {
                                        // Separates this message from earlier text.
                                        if (!wrap.errorTracker.ErrorMsg.Equals(String.Empty))
                                            wrap.errorTracker.addLines(2);
                                        // Records the failed save.
                                        wrap.errorTracker.addStr("Failed to update HL7 record to database.");
                                        // Ends the run.
                                        return;
                                    }
                                    else
                                    {
                                        // On success, a confirmation is added to the same tracker.
                                        // taskCompleted shows that tracker's text, so the result
                                        // box lists both successes and errors.
                                        if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                            && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                        {
                                            // Separates this message from earlier text.
                                            if (!wrap.errorTracker.ErrorMsg.Equals(String.Empty))
                                                wrap.errorTracker.addLines(2);
                                            // Confirmation for an acknowledgement.
                                            wrap.errorTracker.addStr("Matched Acknowledgement to HL7 record containing an Immunization.", false);
                                        }
                                        else if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                                 && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                        {
                                            // Separates this message from earlier text.
                                            if (!wrap.errorTracker.ErrorMsg.Equals(String.Empty))
                                                wrap.errorTracker.addLines(2);
                                            // Confirmation for a query response.
                                            wrap.errorTracker.addStr("Matched Response to HL7 record containing an Immunization Query.", false);
                                        }
                                    }

                                    // Spacing is added after each matched record so later messages
                                    // start on a new paragraph.
                                    foundMatchingRecord = true;
                                    // Adds the spacing.
                                    wrap.errorTracker.addLines(2);
                                }
                            }
                            
                            // Reported only when no candidate record held the original message.
                            if (!foundMatchingRecord)
                            {
                                // Error text for an acknowledgement.
                                if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                    && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                                    wrap.errorTracker.addStr("Did not find a matching HL7 record containing an Immunization for the Acknowledgement.");
                                else if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                                         && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                                    wrap.errorTracker.addStr("Did not find a matching HL7 record containing an Immunization Query for the Response.");
                            }
                        }
                    }
                }
            }
            
            //----------------------------------------------------------------

            public static void taskCompleted(NORMETOTaskData data)
            {
                // Same type guard as run.
                if (data == null || !(data is TaskData))
                    throw new Exception();

                // Cast once for the code below.
                TaskData wrap = (TaskData)data;

                // The result box is shown only for tasks that included the match step and had a
                // record type and a message.
                if (ValneVo.Contains<TaskData.TaskType>(wrap.taskList, TaskData.TaskType.MatchAndSetResultMsg)
                    && wrap.recType.HasValue && wrap.hl7Msg != null)
                {
                    string messageTypeStr = String.Empty;
                    // Chooses a label for the two Immunization reply types.
                    if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                        && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Acknowledgement))
                        messageTypeStr = "Immunization Acknowledgement Import";
                    else if (wrap.recType.Value.Equals(hl7_record_type.Immunization)
                             && wrap.hl7Msg.Type.Equals(hl7_message.hl7_message_type.Immunization_Query_Response))
                        messageTypeStr = "Immunization Query Response Import";

                    // The task runs asynchronously, so the message box is marshalled onto the UI
                    // thread through the main page control.
                    UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate
                    {
                        // Shows the whole errorTracker text, which covers both errors and match
                        // confirmations.
                        CustomMessageBox.ShowBox("Import Result", wrap.errorTracker.ErrorMsg);
                    });
                }

                // Other entries in ctrlList are ignored. Only EventHandler<ProcessEventArgs>
                // entries are called.
                if (ValneVo.NotNullOrEmpty<object>((List<object>)wrap.ctrlList))
                {
                    // Checks each entry in the control list.
                    foreach (var ctrl in (List<object>)wrap.ctrlList)
                    {
                        // Only entries of the handler type are acted on.
                        if (ctrl is EventHandler<ProcessEventArgs>)
                        {
                            // The entry cast to the handler type.
                            EventHandler<ProcessEventArgs> eh = (EventHandler<ProcessEventArgs>)ctrl;

                            // Each handler runs on the UI thread.
                            UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate
                            {
                                // Called with a null sender and the task data wrapped in
                                // ProcessEventArgs.
                                eh.Invoke(null, new ProcessEventArgs(wrap));
                            });
                        }
                    }
                }
            }

            //----------------------------------------------------------------
        
            #endregion
        }

        //********************************************************************
        
        public enum hl7_record_status
        {
            /// <summary>
            /// None and AcknowledgementReceived share 0, so a stored 0 equals both names, and
            /// adding None records an acknowledgement. The values are persisted in status_list and
            /// must not be renumbered.
            /// </summary>
            None = 0,
            /// <summary>
            /// Description text for value 0.
            /// </summary>
            [Description("Acknowledgement Received")]
            AcknowledgementReceived = 0,
            /// <summary>
            /// Description text for value 1.
            /// </summary>
            [Description("Response Received")]
            ResponseReceived = 1
        }
        
        //********************************************************************
        
        public enum hl7_record_type
        {
            /// <summary>
            /// Values are persisted as ints in the type column and used in filters, so changing a
            /// number changes the meaning of stored rows.
            /// </summary>
            None = 0,
            /// <summary>
            /// Shares value 1 with Immunization_Query.
            /// </summary>
            Immunization = 1,
            /// <summary>
            /// Immunization and Immunization_Query are the same value, so comparers, type filters
            /// and the Immunization checks in Task.run cannot tell them apart.
            /// </summary>
            Immunization_Query = 1,
            /// <summary>
            /// Stored as 2.
            /// </summary>
            Register_Patient = 2, 
            /// <summary>
            /// Stored as 3.
            /// </summary>
            Update_Patient_Data = 3,
            /// <summary>
            /// Stored as 4.
            /// </summary>
            Rx_New = 4,
            /// <summary>
            /// Declared before PostDetailFinancialTransaction but holds 6; order in the list does
            /// not set the value.
            /// </summary>
            Rx_Update = 6,
            /// <summary>
            /// Stored as 5.
            /// </summary>
            PostDetailFinancialTransaction = 5,
            /// <summary>
            /// Stored as 7.
            /// </summary>
            Appointment_Booking = 7, 
            /// <summary>
            /// Stored as 8.
            /// </summary>
            Appointment_Rescheduling = 8,
            /// <summary>
            /// Stored as 9.
            /// </summary>
            Appointment_Modification = 9,
            /// <summary>
            /// Stored as 10.
            /// </summary>
            Appointment_Cancellation = 10, 
            /// <summary>
            /// Stored as 11.
            /// </summary>
            Appointment_Deletion = 11,
            /// <summary>
            /// Stored as 12.
            /// </summary>
            ORUR01 = 12,
            /// <summary>
            /// Stored as 13.
            /// </summary>
            OMI23 = 13,
            /// <summary>
            /// Stored as 14.
            /// </summary>
            MFN = 14,
            /// <summary>
            /// Stored as 15.
            /// </summary>
            RQA = 15,
            /// <summary>
            /// Stored as 16, the highest value in use.
            /// </summary>
            OMP09 = 16
        }

        //********************************************************************
    }
}
