/*
 * Represents one HL7 submission row and its response in the hl7_submission table, and moves that
 * row between memory and the database. The constructor and setters fill the identity keys and file
 * fields and turn byte payloads into strings; setMemberFromSqlValue reads columns back, and three
 * condition builders supply the column values that getDerivedSqlValues picks per insert, select or
 * update. The column list is built once, shared by all instances and sorted by name, and every
 * column lookup in the file searches it. ListContainer reads rows without the two payload blobs.
 * Task.select gathers rows from the HIE database and the local database, fills in missing HIE
 * types and loads missing patients; taskCompleted then hands the result to the Load callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// A NORMETOObject row. The base class supplies the id, sqlInsertGuid, dbLoc and externalDb
    /// members and the shared base columns. Equals, Copy, setMemberFromSqlValue and the column list
    /// all defer to the base for those parts.
    /// </summary>
    [Serializable]
    public class hl7_submission : NORMETOObject
    {
        #region Class Member Functions
        /// <summary>
        /// Leaves every field null. The full constructor chains to this one before it fills
        /// anything.
        /// </summary>
        public hl7_submission() : base() { }

        /// <summary>
        /// Builds a row that has not yet been stored. The service and the action are optional, and
        /// a null sa leaves patientAcctid and both action keys null. servicePatientId and
        /// servicePatientTableNumber are never set here, and the response file name and extension
        /// are left for setResponse.
        /// </summary>
        public hl7_submission
        (
            RensaFen.DatabaseLocation dbLoc,
            NORMETO_SSH_DB.ExternalDB? externalDb,
            HL7Service s,
            HL7ServiceAction sa,
            HIESystem.HIE hieType,
            string fileName,
            string fileExtension,
            DateTime? submissionDateTime,
            bool? submissionError,
            string submissionStatusStr,
            byte[] fileData = null,
            DateTime? responseDateTime = null,
            bool? responseError = null,
            string responseStatusStr = null
        ) : this()
        {
            // Base members that are not declared in this class; they are passed on unchanged.
            this.dbLoc = dbLoc;
            this.externalDb = externalDb;

            // Without a service, garteLixId and the service keys stay null.
            if (s != null)
            {
                this.garteLixId = s.garteLixId;
                this.serviceId = s.id;
                this.serviceTableNumber = s.tableIndex;
            }

            if(sa != null)
            {
                // The patient account comes from the action, not from the service, so a submission
                // built without an action has no patient and is skipped when Task.select loads
                // patients.
                this.patientAcctid = sa.patientAcctid;
                this.serviceActionId = sa.id;
                this.serviceActionTableNumber = sa.tableIndex;
            }

            this.hieType = hieType;

            this.submissionFileName = fileName;
            this.submissionFileExtension = fileExtension;
            this.submissionDateTime = submissionDateTime;
            this.submissionError = submissionError;
            this.submissionStatusStr = submissionStatusStr;

            // The payload is kept as a string. An empty array leaves submissionDataStr1 null, so
            // the row is later written with a null submission_data_1.
            if(fileData.NotNullOrEmpty())
                this.submissionDataStr1 = NORMETOAdmin.ByteArrayToStr(fileData);

            // These response values are the same ones that setResponse overwrites later; the
            // response file name, extension and payload stay null until then.
            this.responseDateTime = responseDateTime;
            this.responseError = responseError;
            this.responseStatusStr = responseStatusStr;
        }

        /// <summary>
        /// Replaces the stored payload only when the array has bytes. An empty array keeps whatever
        /// payload was there before, so this method cannot clear it.
        /// </summary>
        public void setSubmissionData(byte[] fileData)
        {
            if (fileData.NotNullOrEmpty())
                this.submissionDataStr1 = NORMETOAdmin.ByteArrayToStr(fileData);
        }

        /// <summary>
        /// Overwrites every response field except the payload, nulls included. The payload changes
        /// only when fileData has bytes. These six fields are exactly what
        /// getResponseSqlQueryCondList sends when the row is updated.
        /// </summary>
        public void setResponse(
            string fileName,
            string fileExtension,
            DateTime? responseDateTime,
            bool? responseError,
            string responseStatusStr,
            byte[] fileData)
        {
            responseFileName = fileName;
            responseFileExtension = fileExtension;
            this.responseDateTime = responseDateTime;
            this.responseError = responseError;
            this.responseStatusStr = responseStatusStr;

            if (fileData.NotNullOrEmpty())
                responseDataStr1 = NORMETOAdmin.ByteArrayToStr(fileData);
        }

        #region Equals & GetHashCode
        /// <summary>
        /// Uses only the base hash. Two rows that differ only in fields of this class can share a
        /// hash, and Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        /// <summary>
        /// Anything that is not an hl7_submission is unequal; anything else goes to the typed
        /// overload.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj == null || !(obj is hl7_submission))
                return (false);
            return (this.Equals((hl7_submission)obj));
        }

        /// <summary>
        /// A null other is unequal here. The static overload also treats two nulls as equal, but
        /// that case cannot reach it from this instance method.
        /// </summary>
        public bool Equals(hl7_submission other)
        {
            if (other == null)
                return (false);
            return (hl7_submission.Equals(this, other));
        }

        /// <summary>
        /// A comparison that accepts nulls: two nulls are equal, and exactly one null is unequal.
        /// It stops at the first differing field. It covers every key, HIE type, date, status,
        /// error flag, file name and extension, but not submissionDataStr1 or responseDataStr1, so
        /// rows with different payloads can still be equal. String fields compare with
        /// String.Equals, which is case-sensitive.
        /// </summary>
        public static bool Equals(hl7_submission a, hl7_submission b)
        {
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
                return (true);

            if ((ReferenceEquals(a, null) && !ReferenceEquals(b, null))
            || (!ReferenceEquals(a, null) && ReferenceEquals(b, null)))
                return (false);

            // Nullable fields compare by value once boxed: two nulls match, and null never matches
            // a value.
            if (!Object.Equals(a.garteLixId, b.garteLixId))
                return (false);

            if (!Object.Equals(a.patientAcctid, b.patientAcctid))
                return (false);

            if (!Object.Equals(a.serviceId, b.serviceId))
                return (false);

            if (!Object.Equals(a.serviceTableNumber, b.serviceTableNumber))
                return (false);

            if (!Object.Equals(a.servicePatientId, b.servicePatientId))
                return (false);

            if (!Object.Equals(a.servicePatientTableNumber, b.servicePatientTableNumber))
                return (false);

            if (!Object.Equals(a.serviceActionId, b.serviceActionId))
                return (false);

            if (!Object.Equals(a.serviceActionTableNumber, b.serviceActionTableNumber))
                return (false);

            if (!Object.Equals(a.hieType, b.hieType))
                return (false);

            if (!Object.Equals(a.submissionDateTime, b.submissionDateTime))
                return (false);

            if (!String.Equals(a.submissionStatusStr, b.submissionStatusStr))
                return (false);

            if (!Object.Equals(a.submissionError, b.submissionError))
                return (false);

            if (!String.Equals(a.submissionFileName, b.submissionFileName))
                return(false);

            if (!String.Equals(a.submissionFileExtension, b.submissionFileExtension))
                return(false);

            if (!Object.Equals(a.responseDateTime, b.responseDateTime))
                return (false);

            if (!String.Equals(a.responseStatusStr, b.responseStatusStr))
                return (false);

            if (!Object.Equals(a.responseError, b.responseError))
                return (false);

            if (!String.Equals(a.responseFileName, b.responseFileName))
                return (false);

            if (!String.Equals(a.responseFileExtension, b.responseFileExtension))
                return (false);

            // Reached only when every field of this class matches; the base fields decide the
            // result.
            return (NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b));
        }
        #endregion

        #region Copying
        /// <summary>
        /// Copies including ids (copyId true) and as a full clone. A source of any other type is
        /// ignored without an error.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is hl7_submission))
                return;
            this.Copy((hl7_submission)source, true, false);
        }

        /// <summary>
        /// The same type guard as the one-argument Copy, but the caller's flags are passed through.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is hl7_submission))
                return;
            this.Copy((hl7_submission)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies every field of this class, payload strings included, whatever the flags say.
        /// copyId and partialClone affect only the base fields that BaseCopy copies at the end.
        /// </summary>
        public void Copy(hl7_submission source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            
            this.garteLixId = source.garteLixId;
            this.patientAcctid = source.patientAcctid;
            this.serviceId = source.serviceId;
            this.serviceTableNumber = source.serviceTableNumber;
            this.servicePatientId = source.servicePatientId;
            this.servicePatientTableNumber = source.servicePatientTableNumber;
            this.serviceActionId = source.serviceActionId;
            this.serviceActionTableNumber = source.serviceActionTableNumber;
            this.hieType = source.hieType;
            this.submissionDateTime = source.submissionDateTime;
            this.submissionStatusStr = source.submissionStatusStr;
            this.submissionError = source.submissionError;
            this.submissionFileName = source.submissionFileName;
            this.submissionFileExtension = source.submissionFileExtension;
            this.submissionDataStr1 = source.submissionDataStr1;
            this.responseDateTime = source.responseDateTime;
            this.responseStatusStr = source.responseStatusStr;
            this.responseError = source.responseError;
            this.responseFileName = source.responseFileName;
            this.responseFileExtension = source.responseFileExtension;
            this.responseDataStr1 = source.responseDataStr1;

            // The base part is copied after the fields of this class, so any base logic in
            // BaseCopy sees the new values already in place.
            this.BaseCopy(source, copyId, partialClone);
        }
        #endregion
        #endregion Class Member Functions

        #region Class Member Variable
        /// <summary>
        /// Identity keys. garteLixId is the value Task.select filters on. A service or an action is
        /// identified by a pair, an id plus a table number, taken from its id and tableIndex.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int? garteLixId;
        [System.Xml.Serialization.XmlIgnore]
        public int? patientAcctid;
        [System.Xml.Serialization.XmlIgnore]
        public long? serviceId;
        [System.Xml.Serialization.XmlIgnore]
        public long? serviceTableNumber;
        [System.Xml.Serialization.XmlIgnore]
        public long? servicePatientId;
        [System.Xml.Serialization.XmlIgnore]
        public long? servicePatientTableNumber;
        [System.Xml.Serialization.XmlIgnore]
        public long? serviceActionId;
        [System.Xml.Serialization.XmlIgnore]
        public long? serviceActionTableNumber;
        /// <summary>
        /// Written to hie_type as its int value. Rows read in Task.select can have it null, and
        /// select fills it from the service's HIE system.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public HIESystem.HIE? hieType;

        /// <summary>
        /// Submission outcome. submissionDataStr1 holds the payload converted with ByteArrayToStr,
        /// and getSubmissionData1SqlQueryCond converts it back with StrToByteArray when
        /// submission_data_1 is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime? submissionDateTime;
        [System.Xml.Serialization.XmlIgnore]
        public string submissionStatusStr;
        [System.Xml.Serialization.XmlIgnore]
        public bool? submissionError;
        [System.Xml.Serialization.XmlIgnore]
        public string submissionFileName;
        [System.Xml.Serialization.XmlIgnore]
        public string submissionFileExtension;
        [System.Xml.Serialization.XmlIgnore]
        public string submissionDataStr1;

        /// <summary>
        /// Response outcome. It is filled by the constructor or setResponse and written on an
        /// update; responseDataStr1 maps to response_data_1 in the same way as the submission
        /// payload.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime? responseDateTime;
        [System.Xml.Serialization.XmlIgnore]
        public string responseStatusStr;
        [System.Xml.Serialization.XmlIgnore]
        public bool? responseError;
        [System.Xml.Serialization.XmlIgnore]
        public string responseFileName;
        [System.Xml.Serialization.XmlIgnore]
        public string responseFileExtension;
        [System.Xml.Serialization.XmlIgnore]
        public string responseDataStr1;

        /// <summary>
        /// Guards the one-time build of sqlColumnList. SqlColumnListStatic reads it once outside
        /// the lock and again inside it.
        /// </summary>
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        readonly static object sqlColumnList_lockObj = new Object();
        /// <summary>
        /// Shared by every instance. It is built once in SqlColumnListStatic and never rebuilt.
        /// </summary>
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        #endregion Class Member Variables

        #region Class Properties
        /// <summary>
        /// The table every row of this class is stored in.
        /// </summary>
        public override string TableName
        {
            get { return ("hl7_submission"); }
        }

        /// <summary>
        /// Builds the column list on first use with double-checked locking. The list holds the base
        /// columns from NORMETOObject plus the 21 columns of this class, and the two payload
        /// columns are the only ones constructed with a third argument, true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!hl7_submission.sqlColumnList_isInit)
                {
                    lock (hl7_submission.sqlColumnList_lockObj)
                    {
                        if (!hl7_submission.sqlColumnList_isInit)
                        {
                            // isInit is set only after the list has been filled and sorted, so the
                            // inner check stops a second thread that was waiting on the lock from
                            // building it again.
                            hl7_submission.sqlColumnList = new List<SqlColumn>();
                            // The base columns come first, which is how id and insert_guid are
                            // found later even though this class never lists them.
                            hl7_submission.sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            hl7_submission.sqlColumnList.AddRange(new List<SqlColumn>
                            {
                                new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),

                                new SqlColumn("patient_acctid", SqlColumn.DataType.Int32),
                                
                                new SqlColumn("service_id", SqlColumn.DataType.Int64),
                                new SqlColumn("service_table_number", SqlColumn.DataType.Int64),

                                new SqlColumn("service_patient_id", SqlColumn.DataType.Int64),
                                new SqlColumn("service_patient_table_number", SqlColumn.DataType.Int64),

                                new SqlColumn("service_action_id", SqlColumn.DataType.Int64),
                                new SqlColumn("service_action_table_number", SqlColumn.DataType.Int64),

                                new SqlColumn("hie_type", SqlColumn.DataType.Int32),

                                new SqlColumn("submission_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("submission_status", SqlColumn.DataType.String),
                                new SqlColumn("submission_error", SqlColumn.DataType.Bool),
                                new SqlColumn("submission_file_name", SqlColumn.DataType.String),
                                new SqlColumn("submission_file_extension", SqlColumn.DataType.String),
                                new SqlColumn("submission_data_1", SqlColumn.DataType.LongBlob, true),

                                new SqlColumn("response_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("response_status", SqlColumn.DataType.String),
                                new SqlColumn("response_error", SqlColumn.DataType.Bool),
                                new SqlColumn("response_file_name", SqlColumn.DataType.String),
                                new SqlColumn("response_file_extension", SqlColumn.DataType.String),
                                new SqlColumn("response_data_1", SqlColumn.DataType.LongBlob, true)
                            });
                            // Sorted by column name with the same CompareName comparer that every
                            // SearchList_GetFirstMatching lookup in this file passes.
                            ValneVo.Sort(ref hl7_submission.sqlColumnList, SqlColumn.CompareName());
                            hl7_submission.sqlColumnList_isInit = true;
                        }
                    }
                }
                return (hl7_submission.sqlColumnList);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            // Every instance returns the one static list, so changing it in place would affect
            // every row and every query.
            get { return (hl7_submission.SqlColumnListStatic); }
        }

        #endregion Class Properties

        /// <summary>
        /// Called for each column of a row that has been read. Value columns are cast straight to
        /// their nullable type, so the boxed value must already have the exact type: an Int32
        /// column holding a boxed long, for example, makes the cast throw. A null value gives null.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "gartelix_id":
                    garteLixId = (int?)colVal.value;
                    break;
                case "patient_acctid":
                    patientAcctid = (int?)colVal.value;
                    break;
                case "service_id":
                    serviceId = (long?)colVal.value;
                    break;
                case "service_table_number":
                    serviceTableNumber = (long?)colVal.value;
                    break;
                case "service_patient_id":
                    servicePatientId = (long?)colVal.value;
                    break;
                case "service_patient_table_number":
                    servicePatientTableNumber = (long?)colVal.value;
                    break;
                case "service_action_id":
                    serviceActionId = (long?)colVal.value;
                    break;
                case "service_action_table_number":
                    serviceActionTableNumber = (long?)colVal.value;
                    break;
                case "hie_type":
                    // hie_type is cast only when it holds an int; any other value, null included,
                    // clears hieType. Example: 2 becomes (HIESystem.HIE)2, because casting an int
                    // to an enum accepts it even when no member has that value.
                    if(colVal.value != null && colVal.value is int?)
                        hieType = (HIESystem.HIE?)(((int?)colVal.value).Value);
                    else
                        hieType = null;
                    break;
                case "submission_datetime":
                    submissionDateTime = (DateTime?)colVal.value;
                    break;
                case "submission_status":
                    submissionStatusStr = (string)colVal.value;
                    break;
                case "submission_error":
                    submissionError = (bool?)colVal.value;
                    break;
                case "submission_file_name":
                    submissionFileName = (string)colVal.value;
                    break;
                case "submission_file_extension":
                    submissionFileExtension = (string)colVal.value;
                    break;
                case "submission_data_1":
                    // Reset first, so a null, non-byte or empty blob leaves no payload behind from
                    // an earlier read. A non-empty byte array becomes a string.
                    submissionDataStr1 = null;
                    if (colVal.value != null && colVal.value is byte[] && ((byte[]) colVal.value).NotNullOrEmpty())
                        submissionDataStr1 = NORMETOAdmin.ByteArrayToStr((byte[])colVal.value);
                    break;
                case "response_datetime":
                    responseDateTime = (DateTime?)colVal.value;
                    break;
                case "response_status":
                    responseStatusStr = (string)colVal.value;
                    break;
                case "response_error":
                    responseError = (bool?)colVal.value;
                    break;
                case "response_file_name":
                    responseFileName = (string)colVal.value;
                    break;
                case "response_file_extension":
                    responseFileExtension = (string)colVal.value;
                    break;
                case "response_data_1":
                    // Same pattern as submission_data_1: cleared first, then filled only from a
                    // non-empty byte array.
                    responseDataStr1 = null;
                    if (colVal.value != null && colVal.value is byte[] && ((byte[])colVal.value).NotNullOrEmpty())
                        responseDataStr1 = NORMETOAdmin.ByteArrayToStr((byte[])colVal.value);
                    break;
                // Columns not named above, such as id and insert_guid, are set by the base class.
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Chooses which column values of this class go into the query. Because &amp;&amp; binds
        /// tighter than ||, the first branch runs for an insert, or for a select without the id; it
        /// adds the key conditions and the submission set. An update adds only the response set, so
        /// updating after setResponse leaves the keys and submission fields as stored. A select
        /// that includes the id, and any other action, adds nothing here.
        /// </summary>
        public override void getDerivedSqlValues(
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll,
            bool idNotIncluded)
        {
            // The collection is passed by ref, so a null one is replaced and the caller receives
            // the new collection.
            if(queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if(sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded
            || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                // Keys go in before the submission set, and both go into the same collection.
                this.getBaseSqlQueryCondList(ref queryCondColl);
                this.getSubmissionSqlQueryCondList(ref queryCondColl);
            }
            else if(sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // Only the six response columns are sent on an update.
                this.getResponseSqlQueryCondList(ref queryCondColl);
            }
        }

        /// <summary>
        /// Adds one condition for each key column, nulls included, using the column found by name
        /// in SqlColumnList.
        /// </summary>
        public void getBaseSqlQueryCondList(ref SqlQueryConditionCollection queryCondColl)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.garteLixId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_acctid"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.patientAcctid)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_id"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceTableNumber)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_patient_id"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.servicePatientId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_patient_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.servicePatientTableNumber)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_action_id"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceActionId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_action_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceActionTableNumber)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hie_type"), this.SqlColumnList, SqlColumn.CompareName());
            // hieType is sent as int? because hie_type is an Int32 column; this matches how
            // setMemberFromSqlValue reads it back.
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, (hieType.HasValue ? (int?)hieType.Value : null))));
        }

        /// <summary>
        /// Used on an insert and on a select without id. It writes the submission fields, the
        /// submission payload, and the response date, status and error. The response file name,
        /// extension and payload are left out, and only an update writes them, through
        /// getResponseSqlQueryCondList.
        /// </summary>
        public void getSubmissionSqlQueryCondList(ref SqlQueryConditionCollection queryCondColl)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_datetime"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionDateTime)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_status"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionStatusStr)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_error"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionError)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_name"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionFileName)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_extension"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionFileExtension)));

            // The payload goes through getSubmissionData1SqlQueryCond so it is sent as bytes, not
            // as the stored string.
            queryCondColl.setColumn(this.getSubmissionData1SqlQueryCond());

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_datetime"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseDateTime)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_status"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseStatusStr)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_error"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseError)));
        }

        /// <summary>
        /// The update set: all six response columns, the payload included. The payload sent is
        /// whatever responseDataStr1 holds, which setResponse leaves unchanged when it is given no
        /// bytes.
        /// </summary>
        public void getResponseSqlQueryCondList(ref SqlQueryConditionCollection queryCondColl)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_datetime"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseDateTime)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_status"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseStatusStr)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_error"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseError)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_file_name"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseFileName)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_file_extension"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.responseFileExtension)));

            queryCondColl.setColumn(this.getResponseData1SqlQueryCond());
        }

        /// <summary>
        /// Converts the stored string back to bytes for submission_data_1. A null or empty string
        /// gives a null value, not an empty array.
        /// </summary>
        public SqlQueryCondition getSubmissionData1SqlQueryCond()
        {
            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_data_1"), this.SqlColumnList, SqlColumn.CompareName());
            byte[] buffer = null;
            if(!String.IsNullOrEmpty(this.submissionDataStr1))
                buffer = NORMETOAdmin.StrToByteArray(this.submissionDataStr1);
            return (new SqlQueryCondition(new SqlColumnValue(c, buffer)));
        }

        /// <summary>
        /// Same as getSubmissionData1SqlQueryCond, for response_data_1.
        /// </summary>
        public SqlQueryCondition getResponseData1SqlQueryCond()
        {
            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("response_data_1"), this.SqlColumnList, SqlColumn.CompareName());
            byte[] buffer = null;
            if (!String.IsNullOrEmpty(this.responseDataStr1))
                buffer = NORMETOAdmin.StrToByteArray(this.responseDataStr1);
            return (new SqlQueryCondition(new SqlColumnValue(c, buffer)));
        }

        /// <summary>
        /// Fills a query that selects only the id column from rows whose insert_guid equals
        /// sqlInsertGuid and whose key and submission fields match this row. Both collections are
        /// replaced, not added to. submission_status and every response field are not part of the
        /// match.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(
            ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            // id and insert_guid are not among this class's own columns, so these lookups find
            // them among the base columns added first to SqlColumnListStatic.
            SqlColumn c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), this.SqlColumnList, SqlColumn.CompareName());
            colColl.setColumn(c);

            condColl = new SqlQueryConditionCollection();

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.sqlInsertGuid)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.garteLixId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_acctid"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.patientAcctid)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_id"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceTableNumber)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_patient_id"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.servicePatientId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_patient_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.servicePatientTableNumber)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_action_id"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceActionId)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_action_table_number"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.serviceActionTableNumber)));

            // Converted to int? for the same reason as in getBaseSqlQueryCondList.
            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hie_type"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, (this.hieType.HasValue ? (int?)this.hieType.Value : null))));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_datetime"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionDateTime)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_error"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionError)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_name"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionFileName)));

            c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_extension"), this.SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, this.submissionFileExtension)));
        }

        #region Comparer Functions
        /// <summary>
        /// Returns one shared comparer, created on the first call and reused afterwards, that
        /// orders submissions by submissionDateTime with the nullable DateTime comparer from
        /// DateTimeHelpers. Task.select uses it to merge rows from both databases.
        /// </summary>
        public static IComparer<hl7_submission> CompareSubmissionDateTime()
        {
            if(hl7_submission.SubmissionDateTimeComparer == null)
                hl7_submission.SubmissionDateTimeComparer = new hl7_submission.ComparerClasses.CompareSubmissionDateTime();
            return (hl7_submission.SubmissionDateTimeComparer);
        }

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<hl7_submission> SubmissionDateTimeComparer = null;

        public class ComparerClasses
        {
            /// <summary>
            /// Compare and CompareStatic both read submissionDateTime from each argument directly,
            /// so neither argument may be a null submission.
            /// </summary>
            public class CompareSubmissionDateTime : IComparer<hl7_submission>
            {
                public int Compare(hl7_submission a, hl7_submission b)
                { return (CompareStatic(a, b)); }

                public static int CompareStatic(hl7_submission a, hl7_submission b)
                {
                    return (DateTimeHelpers.CompareDateTimeNullable().Compare(a.submissionDateTime, b.submissionDateTime));
                }
            }
        }
        #endregion Comparer Functions

        #region InnerClass ListContainer
        /// <summary>
        /// Reads rows of this class into its list through the two sqlSelect overloads; the third
        /// base constructor argument is always null.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<hl7_submission>
        {
            public ListContainer(RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
            : base(dbLoc, externalDb, null)
            { }

            /// <summary>
            /// Filters by exact file name and extension. A null or empty argument adds no
            /// condition, so passing both empty runs the select with no conditions at all. Both
            /// overloads read every column except the two payload blobs, so rows loaded here have
            /// null submissionDataStr1 and responseDataStr1.
            /// </summary>
            public bool sqlSelect(string submissionFileName, string submissionFileExtension)
            {
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn c = null;
                if(!String.IsNullOrEmpty(submissionFileName))
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_name"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, submissionFileName)));
                }

                if(!String.IsNullOrEmpty(submissionFileExtension))
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_file_extension"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, submissionFileExtension)));
                }

                // The columns are removed from the list getNewList returns, not from
                // SqlColumnListStatic, so the shared list keeps its blob columns.
                List<SqlColumn> colList = ValneVo.getNewList(hl7_submission.SqlColumnListStatic);
                ValneVo.RemoveAllMatching(new SqlColumn("submission_data_1"), colList, SqlColumn.CompareName());
                ValneVo.RemoveAllMatching(new SqlColumn("response_data_1"), colList, SqlColumn.CompareName());

                SqlColumnCollection colColl = new SqlColumnCollection(colList);
                // Returns what the base sqlSelect returns; the rows end up in the container's
                // list, which Task.select reads.
                return (this.sqlSelect(null, colColl, queryCondColl, false));
            }

            /// <summary>
            /// Each null argument adds no condition. garteLixId alone selects all of that
            /// account's submissions.
            /// </summary>
            public bool sqlSelect
            (
                int? garteLixId,
                DateTime? startDate,
                DateTime? endDate,
                int? patientAcctid,
                long? serviceId,
                long? serviceTableNumber,
                HIESystem.HIE? hieType
            )
            {
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn c = null;

                if (garteLixId.HasValue)
                {
                    // The value is passed unwrapped, and this condition is added only when
                    // garteLixId has a value.
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, garteLixId.Value)));
                }

                // Both bounds are inclusive and both apply to submission_datetime. Example: a
                // start at midnight of one day and an end at midnight of the next give that day's
                // rows plus any row stamped exactly at the next midnight; a row at 10:00 on the
                // next day is left out.
                if(startDate.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_datetime"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                if(endDate.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("submission_datetime"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                }

                if (patientAcctid.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_acctid"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, patientAcctid.Value)));
                }

                if (serviceId.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_id"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, serviceId.Value)));
                }

                if (serviceTableNumber.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("service_table_number"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, serviceTableNumber.Value)));
                }

                // The enum is compared as its int value, matching how hie_type is written.
                if(hieType.HasValue)
                {
                    c = ValneVo.SearchList_GetFirstMatching(new SqlColumn("hie_type"), hl7_submission.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(c, (int)hieType.Value)));
                }

                List<SqlColumn> colList = ValneVo.getNewList(hl7_submission.SqlColumnListStatic);
                ValneVo.RemoveAllMatching(new SqlColumn("submission_data_1"), colList, SqlColumn.CompareName());
                ValneVo.RemoveAllMatching(new SqlColumn("response_data_1"), colList, SqlColumn.CompareName());

                SqlColumnCollection colColl = new SqlColumnCollection(colList);
                return (this.sqlSelect(null, colColl, queryCondColl, false));
            }
        }
        #endregion InnerClass ListContainer

        #region InnerClass Task
        /// <summary>
        /// Runs the select as a task: select does the work and fills the TaskData, then
        /// taskCompleted passes that same TaskData to its Load callback.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region InnerClass TaskData
            /// <summary>
            /// Carries the filters into select and the results out. select sets SubmissionList at
            /// its end, and PatientAcctidSortedList is the caller's patient list, to which select
            /// adds missing patients.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                #region Members
                private Task.TaskType task;
                private DateTime? startDate;
                private DateTime? endDate;
                private int? patientAcctid;
                private HIESystem.HIE? hie;

                private List<hl7_submission> submissionList;
                /// <summary>
                /// Must be sorted by account id with Patient.CompareAcctid, because select both
                /// searches and inserts into it with that comparer.
                /// </summary>
                private List<Patient> patientAcctidSortedList;

                /// <summary>
                /// The callback that taskCompleted invokes; it may be null, in which case nothing
                /// is called.
                /// </summary>
                private complete loadMethod;
                #endregion Members

                #region Properties
                public Task.TaskType TaskProp
                { get { return (this.task); } }

                public DateTime? StartDate { get { return (this.startDate); } }
                public DateTime? EndDate { get { return (this.endDate); } }
                public int? PatientAcctid { get { return (this.patientAcctid); } }
                public HIESystem.HIE? Hie { get { return (this.hie); } }
                
                public List<hl7_submission> SubmissionList
                {
                    get { return (this.submissionList); }
                    set { this.submissionList = value; }
                }

                public List<Patient> PatientAcctidSortedList
                {
                    get { return (this.patientAcctidSortedList); }
                    set { this.patientAcctidSortedList = value; }
                }

                public complete Load { get { return (this.loadMethod); } }
                #endregion Properties

                /// <summary>
                /// The filters cannot be changed after construction. async is set after the base
                /// constructor has run, so it overrides whatever the base set.
                /// </summary>
                public TaskData
                (
                    NORMETOTaskData.TaskAction taskAction,
                    NORMETOTaskData.TaskCompleted taskCompleted,
                    Task.TaskType task,

                    DateTime? startDate,
                    DateTime? endDate,
                    int? patientAcctid,
                    HIESystem.HIE? hie,

                    complete loadMethod,
                    List<Patient> patientListAcctidSorted,
                    List<object> ctrlList
                )
                : base(taskAction, taskCompleted, null, true, false, false, ctrlList, false)
                {
                    async = true;
                    this.task = task;
                    this.startDate = startDate;
                    this.endDate = endDate;
                    this.patientAcctid = patientAcctid;
                    this.hie = hie;
                    this.loadMethod = loadMethod;
                    this.patientAcctidSortedList = patientListAcctidSorted;
                }

                #region InnerClass Delegates
                /// <summary>
                /// The signature of Load; it receives the TaskData that select filled.
                /// </summary>
                public delegate void complete(TaskData procWrap);
                #endregion InnerClass Delegates
            }
            #endregion InnerClass TaskData

            #region Enums
            /// <summary>
            /// The only task kind; select does not read it.
            /// </summary>
            public enum TaskType
            {
                Select
            }
            #endregion Enums

            public Task() { }

            /// <summary>
            /// Throws a plain Exception when data is not a TaskData. It returns early on
            /// cancellation, which is checked twice, and when the account id from the app data is
            /// below 1; in those cases SubmissionList keeps its old value. Otherwise it reads that
            /// account's rows for the task's dates and patient from the HIE database and then from
            /// the local database, resolves missing HIE types, merges both sets by submission date,
            /// loads patients not yet in the list, and stores the result.
            /// </summary>
            public static void select(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw (new System.Exception());
                TaskData taskData = (TaskData)data;

                // The log text names Process.select although the method sits in Task.
                String processName = "normeto.libs.hl7_submission.Process.select(): starting";
                NORMETOLog.printToLog(processName);

                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                #region initializes progress
                // Uses the first LoadingProgressCtrl in ctrlList, if there is one. Without one,
                // the ProgressTracker is built with null and the control is not initialised.
                LoadingProgressCtrl progCtrl = null;
                if (taskData.ctrlList.NotNullOrEmpty())
                {
                    foreach (Object obj in taskData.ctrlList)
                    {
                        if (!(obj is LoadingProgressCtrl))
                            continue;
                        progCtrl = (LoadingProgressCtrl)obj;
                        break;
                    }
                }

                ProgressTracker progTrack = new ProgressTracker(progCtrl);
                if (progCtrl != null)
                    progCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                #endregion initializes progress

                progTrack.addLog(processName);
                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                // The garteLixId filter used by both selects; an id below 1 ends the task with
                // nothing loaded.
                int ralnedorId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;

                if (ralnedorId < 1)
                    return;

                // HIE rows come from the web database unless the app runs in
                // ExclusiveLocalSimulation, in which case they come from the local one. The second
                // select always reads the local database.
                RensaFen.DatabaseLocation dbLoc = RensaFen.DatabaseLocation.Web;
                if (RensaFen.getAppInfo().Config == RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation)
                    dbLoc = RensaFen.DatabaseLocation.Local;

                // hl7_serviceSorted caches the services already fetched, so submissions that share
                // a service cause one database lookup. submissionSorted collects the rows of both
                // databases.
                List<HL7Service> hl7_serviceSorted = null;
                List<hl7_submission> submissionSorted = null; 

                #region HIE Database
                hl7_submission.ListContainer hl7_submissionCont_hieDb = new hl7_submission.ListContainer(dbLoc, NORMETO_SSH_DB.ExternalDB.HieDB);
                // Only the account, dates and patient filter the rows; service and HIE type are
                // passed as null, which adds no condition for them.
                if(hl7_submissionCont_hieDb.sqlSelect(ralnedorId, taskData.StartDate, taskData.EndDate, taskData.PatientAcctid, null, null, null))
                {
                    foreach(hl7_submission hl7_sub in hl7_submissionCont_hieDb.list)
                    {
                        // Only rows with no hieType but with a service id are resolved; every
                        // other row keeps its stored type or stays without one.
                        if (hl7_sub.hieType.HasValue || !hl7_sub.serviceId.HasValue)
                            continue;

                        HL7Service hl7_serviceSearchParam = new HL7Service();
                        hl7_serviceSearchParam.id = hl7_sub.serviceId;
                        hl7_serviceSearchParam.tableIndex = hl7_sub.serviceTableNumber;

                        // Searched by table index and id. On a miss, the service is read from the
                        // database and inserted into the cache in order, so the next submission
                        // with the same pair finds it without a query.
                        HL7Service hl7Service = ValneVo.SearchList_GetFirstMatching(hl7_serviceSearchParam, hl7_serviceSorted, HL7BaseEntity.CompareTableIndexAndId());
                        if (hl7Service == null)
                        {
                            List<HL7Service> hl7_services = null;
                            if (NORMETOAdmin.Admin.hl7ServiceSelect(dbLoc, false, null, 1, hl7_serviceSearchParam, out hl7_services))
                            {
                                // The first returned service is the one used.
                                hl7Service = hl7_services[0];
                                ValneVo.InsertIntoSortedList(ref hl7_serviceSorted, hl7Service, HL7BaseEntity.CompareTableIndexAndId());
                            }
                        }

                        if (hl7Service == null)
                            continue;

                        HIESystem hieSystem = null;
                        // The service's own hieSystem is preferred; getSystemForHL7Service is
                        // asked only when that is null.
                        if (hl7Service.hieSystem == null)
                            HIESystem.getSystemForHL7Service(hl7Service, out hieSystem);
                        else
                            hieSystem = hl7Service.hieSystem;

                        // Without a system the row keeps a null hieType but is still added to the
                        // result.
                        if(hieSystem == null)
                            continue;

                        // Set on the row in memory only; nothing here writes it back to the
                        // database.
                        hl7_sub.hieType = hieSystem.Hie;
                    }

                    // All HIE rows, resolved or not, are merged into submissionSorted in
                    // submission date order.
                    ValneVo.InsertListIntoSortedList(ref submissionSorted, hl7_submissionCont_hieDb.list, hl7_submission.CompareSubmissionDateTime(), true);
                }
                #endregion HIE Database

                #region Database
                // The cache is cleared so that local rows are resolved only against services read
                // from the local database.
                hl7_serviceSorted = null;

                // The container variable is reused for the local database, with no external
                // database.
                hl7_submissionCont_hieDb = new hl7_submission.ListContainer(RensaFen.DatabaseLocation.Local, null);
                if (hl7_submissionCont_hieDb.sqlSelect(ralnedorId, taskData.StartDate, taskData.EndDate, taskData.PatientAcctid, null, null, null))
                {
                    foreach (hl7_submission hl7_sub in hl7_submissionCont_hieDb.list)
                    {
                        if (hl7_sub.hieType.HasValue || !hl7_sub.serviceId.HasValue)
                            continue;

                        HL7Service hl7_serviceSearchParam = new HL7Service();
                        hl7_serviceSearchParam.id = hl7_sub.serviceId;
                        hl7_serviceSearchParam.tableIndex = hl7_sub.serviceTableNumber;

                        HL7Service hl7Service = ValneVo.SearchList_GetFirstMatching(hl7_serviceSearchParam, hl7_serviceSorted, HL7BaseEntity.CompareTableIndexAndId());
                        if (hl7Service == null)
                        {
                            List<HL7Service> hl7_services = null;
                            // Unlike the HIE pass, the service lookup here always reads the local
                            // database.
                            if (NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, false, null, 1, hl7_serviceSearchParam, out hl7_services))
                            {
                                hl7Service = hl7_services[0];
                                ValneVo.InsertIntoSortedList(ref hl7_serviceSorted, hl7Service, HL7BaseEntity.CompareTableIndexAndId());
                            }
                        }

                        if (hl7Service == null)
                            continue;

                        HIESystem hieSystem = null;
                        if (hl7Service.hieSystem == null)
                            HIESystem.getSystemForHL7Service(hl7Service, out hieSystem);
                        else
                            hieSystem = hl7Service.hieSystem;

                        if (hieSystem == null)
                            continue;

                        hl7_sub.hieType = hieSystem.Hie;
                    }

                    // The local rows join the same list, so submissionSorted holds the rows of
                    // both databases in submission date order.
                    ValneVo.InsertListIntoSortedList(ref submissionSorted, hl7_submissionCont_hieDb.list, hl7_submission.CompareSubmissionDateTime(), true);
                }
                #endregion Database

                #region Load Patient
                // Loads each patient that a submission refers to and that is not already in the
                // caller's list; account ids below 1 are skipped.
                if(ValneVo.NotNullOrEmpty(submissionSorted))
                {
                    List<Patient> patientListAcctidSorted = taskData.PatientAcctidSortedList;
                    foreach (hl7_submission hl7_sub in submissionSorted)
                    {
                        if (!hl7_sub.patientAcctid.HasValue || hl7_sub.patientAcctid.Value < 1)
                            continue;

                        Patient patSearchParam = new Patient(hl7_sub.patientAcctid.Value);
                        Patient pat = ValneVo.SearchList_GetFirstMatching(patSearchParam, patientListAcctidSorted, Patient.CompareAcctid());
                        if (pat != null)
                            continue;

                        List<AuditLog_RecordAction.AddWrapper> addWrapList = null;
                        // A patient that cannot be read is skipped, so the next submission for
                        // that account tries again.
                        if (!NORMETOAdmin.Admin.patientSelectName(out pat, hl7_sub.patientAcctid.Value, out addWrapList))
                            continue;

                        // The insert keeps the list sorted, so a later submission for the same
                        // account finds this patient and is not looked up again.
                        ValneVo.InsertIntoSortedList(ref patientListAcctidSorted, pat, Patient.CompareAcctid());
                    }
                }
                #endregion Load Patient

                // Stays null when neither select succeeded.
                taskData.SubmissionList = submissionSorted;
            }

            /// <summary>
            /// The same type check as select. It calls Load, if one was given, with the TaskData
            /// that select filled.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw (new System.Exception());
                TaskData taskData = (TaskData)data;

                if (taskData.Load != null)
                    taskData.Load(taskData);
            }
        }
        #endregion InnerClass Task
    }
}
