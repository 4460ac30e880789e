using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using NORMETO;
using NORMETO.VSP;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using normeto.opti.aims;
using normeto.opti.allscript;
using VelteRix;

namespace normeto.libs.DirectMail_Base
{
    [Serializable()]
    public abstract class DirectMail_Base_Message : NORMETOObject
    {

        #region enum

        public enum MessageSearchMode
        {
            Inbox = 0,
            Inbox_Unread,
            Draft,
            Sent,
            Deleted,
        }
        #endregion enum

        #region enum

        public enum OriginatingApplication
        {
            GarteLix = 0, //for legacy compatibility reasons, value 0 should be GarteLix
            DirectMail,
        }
        #endregion enum

        [XmlIgnore]
        public     string                                     directmail_id;
        [XmlIgnore]
        public     OriginatingApplication                     origApp;
        [XmlIgnore]
        public     int?                                       creatingEmpid;
        [XmlIgnore]
        public     bool                                       isDraft;
        [XmlIgnore]
        public     bool                                       isSent;
        [XmlIgnore]
        public     bool                                       attachmentImported;
        [XmlElement("fromAddrContSml")]
        public     Contact_Small                              fromAddressContactSmall;
        [XmlIgnore]
        public     string                                     fromAddress;
        [XmlArray("toAddrContSmlList"), XmlArrayItem("contSml")]
        public     List<Contact_Small>                        toAddressContactSmallList;
        [XmlIgnore]
        public     List<string>                               toAddressList;
        [XmlIgnore]
        public     string                                     subject;
        [XmlIgnore]
        public     string                                     body;
        [XmlIgnore]
        public     string                                     patientId;
        [XmlIgnore]
        public     string                                     patientFirstName;
        [XmlIgnore]
        public     string                                     patientMiddleName;
        [XmlIgnore]
        public     string                                     patientLastName;
        [XmlIgnore]
        public     string                                     patientGender;
        [XmlIgnore]
        public     DateTime?                                  patientBirthDate;
        [XmlIgnore]
        public     string                                     patientZip;
        [XmlIgnore]
        public     bool                                       complete;
        [XmlIgnore]
        public     List<DirectMail_Base_MessageAttachment_Identifier> attachmentIdentList;
        [XmlIgnore]
        public     bool                                       isRequestForSummaryofCareCcd;
        [XmlIgnore]
        public     bool                                       summaryOfCareCcdIsAttached;
        [XmlIgnore]
        public     bool                                       deliveryConfirmed;
        [XmlIgnore]
        public     int?                                       statScanPerformedVersionNumber;
        [XmlIgnore]
        public     int?                                       statScanResultCount_ccda;
        [XmlIgnore]
        public     int?                                       statScanResultCount_summarizationOfEpisodeNote;



        #region construct/destruct

        public DirectMail_Base_Message()
            : base()
        {
        }
        #endregion construct/destruct

        #region clone/copy

        public override void Copy(NORMETOObject source)
        {

            if (source == null || !(source is DirectMail_Base_Message))
                return;

            this.Copy
                ((DirectMail_Base_Message)source
                , true
                , false
                );
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {

            if (source == null || !(source is DirectMail_Base_Message))
                return;

            Copy
                ((DirectMail_Base_Message)source
                , copyId
                , partialClone
                );
        }
        public virtual void Copy(DirectMail_Base_Message source, bool copyId, bool partialClone)
        {

            if (source == null)
            {
                return;
            }

            this.directmail_id                                 = source.directmail_id                                 ;
            this.origApp                                       = source.origApp                                       ;
            this.creatingEmpid                                 = source.creatingEmpid                                 ;
            this.isDraft                                       = source.isDraft                                       ;
            this.isSent                                        = source.isSent                                        ;
            this.attachmentImported                            = source.attachmentImported                            ;
            this.fromAddressContactSmall                       = source.fromAddressContactSmall                       ;
            this.fromAddress                                   = source.fromAddress                                   ;
            this.toAddressContactSmallList                     = source.toAddressContactSmallList                     ;
            this.toAddressList                                 = source.toAddressList                                 ;
            this.subject                                       = source.subject                                       ;
            this.body                                          = source.body                                          ;
            this.patientId                                     = source.patientId                                     ;
            this.patientFirstName                              = source.patientFirstName                              ;
            this.patientMiddleName                             = source.patientMiddleName                             ;
            this.patientLastName                               = source.patientLastName                               ;
            this.patientGender                                 = source.patientGender                                 ;
            this.patientBirthDate                              = source.patientBirthDate                              ;
            this.patientZip                                    = source.patientZip                                    ;
            this.complete                                      = source.complete                                      ;
            this.attachmentIdentList                           = VelteRix.BasicUtilities.cloneList<DirectMail_Base_MessageAttachment_Identifier>(source.attachmentIdentList, partialClone, (!partialClone), partialClone, null);
            this.isRequestForSummaryofCareCcd                  = source.isRequestForSummaryofCareCcd                  ;
            this.summaryOfCareCcdIsAttached                    = source.summaryOfCareCcdIsAttached                    ;
            this.deliveryConfirmed                             = source.deliveryConfirmed                             ;
            this.statScanPerformedVersionNumber                = source.statScanPerformedVersionNumber                ;
            this.statScanResultCount_ccda                      = source.statScanResultCount_ccda                      ;
            this.statScanResultCount_summarizationOfEpisodeNote= source.statScanResultCount_summarizationOfEpisodeNote;

            this.BaseCopy(source, copyId, partialClone);
        }
        protected override void CopyXmlSerializedMembers(NORMETOObject source)
        {

            if (source == null || !(source is DirectMail_Base_Message))
                return;

            DirectMail_Base_Message src = (DirectMail_Base_Message)source;

            this.fromAddressContactSmall       = src.fromAddressContactSmall;
            this.toAddressContactSmallList     = src.toAddressContactSmallList;

            this.BaseCopyXmlSerializedMembers(src);
        }
        #endregion clone/copy

        #region hashCode/equals

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }
        public override bool Equals(Object obj)
        {

            if (obj == null || !(obj is DirectMail_Base_Message))
                return false;

            return this.Equals((DirectMail_Base_Message)obj);
        }
        public bool Equals(DirectMail_Base_Message other)
        {

            if (other == null)
                return false;

            return Equals(this, other);
        }
        public static bool Equals(DirectMail_Base_Message a, DirectMail_Base_Message b)
        {

            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            else if (!Object.Equals(a.directmail_id                                 , b.directmail_id                                )) return false;
            else if (!Object.Equals(a.origApp                                       , b.origApp                                      )) return false;
            else if (!Object.Equals(a.creatingEmpid                                 , b.creatingEmpid                                )) return false;
            else if (!Object.Equals(a.isDraft                                       , b.isDraft                                      )) return false;
            else if (!Object.Equals(a.isSent                                        , b.isSent                                       )) return false;
            else if (!Object.Equals(a.attachmentImported                            , b.attachmentImported                           )) return false;
            else if (!Object.Equals(a.fromAddressContactSmall                       , b.fromAddressContactSmall                      )) return false;
            else if (!String.Equals(a.fromAddress                                   , b.fromAddress                                  )) return false;
            else if (!ValneVo.ListEquals(a.toAddressContactSmallList, b.toAddressContactSmallList)) return false;
            else if (!ValneVo.ListEquals(a.toAddressList, b.toAddressList)) return false;
            else if (!String.Equals(a.subject                                       , b.subject                                      )) return false;
            else if (!String.Equals(a.patientId                                     , b.patientId                                    )) return false;
            else if (!String.Equals(a.patientFirstName                              , b.patientFirstName                             )) return false;
            else if (!String.Equals(a.patientMiddleName                             , b.patientMiddleName                            )) return false;
            else if (!String.Equals(a.patientLastName                               , b.patientLastName                              )) return false;
            else if (!String.Equals(a.patientGender                                 , b.patientGender                                )) return false;
            else if (!Object.Equals(a.patientBirthDate                              , b.patientBirthDate                             )) return false;
            else if (!String.Equals(a.patientZip                                    , b.patientZip                                   )) return false;
            else if (!Object.Equals(a.complete                                      , b.complete                                     )) return false;
            else if (!ValneVo.ListEquals(a.attachmentIdentList                      , b.attachmentIdentList                          )) return false;
            else if (!Object.Equals(a.isRequestForSummaryofCareCcd                  , b.isRequestForSummaryofCareCcd                 )) return false;
            else if (!Object.Equals(a.summaryOfCareCcdIsAttached                    , b.summaryOfCareCcdIsAttached                   )) return false;
            else if (!Object.Equals(a.deliveryConfirmed                             , b.deliveryConfirmed                            )) return false;
            else if (!Object.Equals(a.statScanPerformedVersionNumber                , b.statScanPerformedVersionNumber               )) return false;
            else if (!Object.Equals(a.statScanResultCount_ccda                      , b.statScanResultCount_ccda                     )) return false;
            else if (!Object.Equals(a.statScanResultCount_summarizationOfEpisodeNote, b.statScanResultCount_summarizationOfEpisodeNote)) return false;

            else return NORMETOObject.Equals(a, b);
        }
        #endregion hashCode/equals

        #region sql list stuff

        [NonSerialized]
        [XmlIgnore]
        private static       List<SqlColumn>      sqlColumnList;
        [NonSerialized]
        [XmlIgnore]
        private static       List<SqlColumn>      sqlTempColumnList;
        [NonSerialized]
        [XmlIgnore]
        private static       bool                 sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object            sqlColumnList_lockObj = new object();
        [XmlIgnore]
        public  static List<SqlColumn> SqlColumnListStatic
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
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("originating_application", SqlColumn.DataType.Int32),
                                new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                new SqlColumn("creating_empid", SqlColumn.DataType.Int32),
                                new SqlColumn("is_draft", SqlColumn.DataType.Bool),
                                new SqlColumn("is_sent", SqlColumn.DataType.Bool),
                                new SqlColumn("attachment_imported", SqlColumn.DataType.Bool),
                                new SqlColumn("date", SqlColumn.DataType.DateTime),
                                new SqlColumn("from_address"     , SqlColumn.DataType.String),
                                new SqlColumn("to_address"       , SqlColumn.DataType.String),
                                new SqlColumn("subject"          , SqlColumn.DataType.String),
                                new SqlColumn("body"             , SqlColumn.DataType.String),
                                new SqlColumn("patient_id"       , SqlColumn.DataType.String),
                                new SqlColumn("patient_first_name"   , SqlColumn.DataType.String),
                                new SqlColumn("patient_middle_name"  , SqlColumn.DataType.String),
                                new SqlColumn("patient_last_name"    , SqlColumn.DataType.String),
                                new SqlColumn("patient_gender"       , SqlColumn.DataType.String),
                                new SqlColumn("patient_birth_date"   , SqlColumn.DataType.Date),
                                new SqlColumn("patient_zip"          , SqlColumn.DataType.String),
                                new SqlColumn("complete"             , SqlColumn.DataType.Bool),
                                new SqlColumn("message_attachment_ident_data", SqlColumn.DataType.LongBlob),
                                new SqlColumn("is_request_for_soc_ccd"       , SqlColumn.DataType.Bool),
                                new SqlColumn("soc_ccd_is_attached"          , SqlColumn.DataType.Bool),
                                new SqlColumn("delivery_confirmed"           , SqlColumn.DataType.Bool),
                            }));

                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }
        [NonSerialized]
        [XmlIgnore]
        private static       bool                 sqlTempColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object            sqlTempColumnList_lockObj = new object();
        [XmlIgnore]
        public  static List<SqlColumn> SqlTempColumnListStatic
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
                            sqlTempColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("stat_scan_performed_version_num"     , SqlColumn.DataType.Int32),
                                new SqlColumn("stat_scan_result_count_ccda"         , SqlColumn.DataType.Int32),
                                new SqlColumn("stat_scan_result_count_summ_of_eps_note"  , SqlColumn.DataType.Int32),
                            }));

                            ValneVo.Sort<SqlColumn>(ref sqlTempColumnList, SqlColumn.CompareName());
                            sqlTempColumnList_isInit = true;
                        }
                    }
                }

                return sqlTempColumnList;
            }
        }
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {

            switch (col.name)
            {
                case "originating_application": this.origApp = (OriginatingApplication)(int)colVal.value; break;
                case "creating_empid": this.creatingEmpid = (int?)colVal.value; break;
                case "is_draft": this.isDraft = (bool)colVal.value; break;
                case "is_sent": this.isSent = (bool)colVal.value; break;
                case "attachment_imported": this.attachmentImported = (bool)colVal.value; break;
                case "from_address": this.fromAddress = (string)colVal.value; break;
                case "to_address": this.toAddressList = NORMETOString.Split((string)colVal.value, new string[]{"; ", ", ", ";" , ","}, StringSplitOptions.RemoveEmptyEntries); break;
                case "subject": this.subject = (string)colVal.value; break;
                case "body": this.body = (string)colVal.value; break;
                case "patient_id": this.patientId = (string)colVal.value; break;
                case "patient_first_name": this.patientFirstName = (string)colVal.value; break;
                case "patient_middle_name": this.patientMiddleName = (string)colVal.value; break;
                case "patient_last_name": this.patientLastName = (string)colVal.value; break;
                case "patient_gender": this.patientGender = (string)colVal.value; break;
                case "patient_birth_date": this.patientBirthDate = (DateTime?)colVal.value; break;
                case "patient_zip": this.patientZip = (string)colVal.value; break;
                case "complete": this.complete = (bool)colVal.value; break;
                case "is_request_for_soc_ccd": this.isRequestForSummaryofCareCcd = (bool)colVal.value; break;
                case "soc_ccd_is_attached": this.summaryOfCareCcdIsAttached = (bool)colVal.value; break;
                case "delivery_confirmed": this.deliveryConfirmed = (bool)colVal.value; break;
                case "message_attachment_ident_data": this.attachmentIdentList = NORMETOAdmin.BinaryDeserializeFromString<List<DirectMail_Base_MessageAttachment_Identifier>>(CNIGZip.UnZip((byte[])colVal.value)); break;
                case "stat_scan_performed_version_num": this.statScanPerformedVersionNumber = (int?)colVal.value; break;
                case "stat_scan_result_count_ccda": this.statScanResultCount_ccda = (int?)colVal.value; break;
                case "stat_scan_result_count_summ_of_eps_note": this.statScanResultCount_summarizationOfEpisodeNote = (int?)colVal.value; break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;

            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {

            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn column = null;

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("originating_application"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)this.origApp)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.date)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.complete)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn column = null;

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.acctid)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("creating_empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.creatingEmpid)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("from_address"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.fromAddress)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("to_address"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, NORMETOString.getStrFromList(this.toAddressList, ","))));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientId)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_draft"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.isDraft)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_sent"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.isSent)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("attachment_imported"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.attachmentImported)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("subject"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.subject)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("body"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.body)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_first_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientFirstName)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_middle_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientMiddleName)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_last_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientLastName)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_gender"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientGender)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_birth_date"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientBirthDate)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_zip"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.patientZip)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_ident_data"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<List<DirectMail_Base_MessageAttachment_Identifier>>(this.attachmentIdentList)))));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_request_for_soc_ccd"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.isRequestForSummaryofCareCcd)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("soc_ccd_is_attached"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.summaryOfCareCcdIsAttached)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_confirmed"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.deliveryConfirmed)));
            }
        }

        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {

            if (colColl == null) colColl = new SqlColumnCollection();
            if (condColl == null) condColl = new SqlQueryConditionCollection();

            SqlColumn column = null;

            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnList, SqlColumn.CompareName());
            colColl.setColumn(column);

            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.sqlInsertGuid)));

            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("originating_application"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)this.origApp)));

            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.date)));

            column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, this.complete)));
        }
        #endregion sql list stuff
        public abstract class ListContainer<T> : NORMETOObjectListContainer<T>
            where T : DirectMail_Base_Message, new()
        {
            #region sql

            public abstract List<SqlColumn> SqlColumnList                    {get;}

            public abstract string TableName_Message                        { get; }
            public abstract string TableName_Message_ToAddress              { get; }
            public abstract string TableName_Message_UserAction             { get; }

            public abstract string ColumnName_DirectMailId                  { get; }

            public virtual string TableIndexName_Primary                    { get { return null; } }
            public virtual string TableIndexName_Index1                     { get { return null; } }
            public virtual string TableIndexName_Index2                     { get { return null; } }
            public virtual string TableIndexName_Index3                     { get { return null; } }

            #endregion sql

            public ListContainer()
                : base()
            {
            }
            public bool select
                   ( MessageSearchMode     searchMode
                   , OriginatingApplication origApp
                   , List<string>           fromAddressList
                   , List<string>           toAddressList
                   , int?                   userAction_empid
                   , List<string>           userAction_directAddressList
                   , DateTime?              startDate
                   , DateTime?              endDate
                   , ThreadWrapper          bwWrap
                   )
            {

                List<SqlTableIdentifier> tableIdents_message = SqlHandler.getTableIdentifiers(this.TableName_Message, true);
                foreach (SqlTableIdentifier tableIdent in tableIdents_message)
                    tableIdent.alias = "a";

                List<SqlTableIdentifier> tableIdents_message_toAddress = null;
                List<SqlTableIdentifier> tableIdents_message_userAction = null;
                List<SqlTableIdentifier> tableIdents_message_userAction_unread = null;
                if (   searchMode.Equals(MessageSearchMode.Inbox)
                    || searchMode.Equals(MessageSearchMode.Inbox_Unread)
                    || searchMode.Equals(MessageSearchMode.Deleted)
                    )
                {
                    tableIdents_message_toAddress = SqlHandler.getTableIdentifiers(this.TableName_Message_ToAddress, true);
                    for (int i = 0; i < tableIdents_message_toAddress.Count; ++i)
                    {
                        SqlTableIdentifier tableIdent = tableIdents_message_toAddress[i];
                        tableIdent.alias = "b" + i;
                    }
                    tableIdents_message_userAction = SqlHandler.getTableIdentifiers(this.TableName_Message_UserAction, true);
                    for (int i = 0; i < tableIdents_message_userAction.Count; ++i)
                    {
                        SqlTableIdentifier tableIdent = tableIdents_message_userAction[i];
                        tableIdent.alias = "c" + i;
                    }
                    if(searchMode.Equals(MessageSearchMode.Inbox_Unread))
                    {
                        tableIdents_message_userAction_unread = VelteRix.BasicUtilities.cloneList<SqlTableIdentifier>(tableIdents_message_userAction, true, false, true, null);
                        for (int i = 0; i < tableIdents_message_userAction_unread.Count; ++i)
                        {
                            SqlTableIdentifier tableIdent = tableIdents_message_userAction_unread[i];
                            tableIdent.alias = "d" + i;
                        }
                    }
                }

                bool result = false;

                var selectColumns = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(this.SqlColumnList));

                StringBuilder queryBuilder = null;
                foreach (var tableIdent_message in tableIdents_message)
                {

                    queryBuilder = new StringBuilder();
                    selectColumns.namespaceStr = tableIdent_message.alias;
                    queryBuilder.Append("select ");
                    selectColumns.printSelectColumns(ref queryBuilder);
                    queryBuilder.Append(" from ").Append(tableIdent_message.getTableNameRaw()).Append(" as ").Append(tableIdent_message.alias);

                    string forceIndexName = this.TableIndexName_Index3;
                    if (ValneVo.NotNullOrEmpty(fromAddressList) && !String.IsNullOrEmpty(this.TableIndexName_Index2)) forceIndexName = this.TableIndexName_Index2;
                    if (!String.IsNullOrEmpty(forceIndexName))
                        queryBuilder.Append(" force index (").Append(forceIndexName).Append(")");

                    if (   searchMode.Equals(MessageSearchMode.Inbox)
                        || searchMode.Equals(MessageSearchMode.Inbox_Unread)
                        || searchMode.Equals(MessageSearchMode.Deleted)
                        )
                    {
                        foreach (var tableIdent_message_toAddress in tableIdents_message_toAddress)
                        {
                            queryBuilder.Append(" left join ").Append(tableIdent_message_toAddress.getTableNameRaw()).Append(" as ").Append(tableIdent_message_toAddress.alias)
                                        .Append(" force index (").Append(MeldeVo.GetEnumDescription(DirectMail_Base_Message_ToAddress.Indexes.Index_1)).Append(")")
                                        .Append(" on ("             )
                                          .Append(tableIdent_message_toAddress.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                         .Append(" and ").Append(tableIdent_message_toAddress.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                         .Append(" and ").Append(tableIdent_message_toAddress.alias).Append(".complete = 1")
                                        ;
                            if (ValneVo.NotNullOrEmpty(toAddressList))
                            {
                                queryBuilder.Append(" and (");
                                for (int i = 0; i < toAddressList.Count; ++i)
                                {
                                    string toAddress = toAddressList[i];
                                    if (i > 0) queryBuilder.Append(" or ");
                                    queryBuilder.Append(tableIdent_message_toAddress.alias).Append(".to_address = ").Append(DataBean.validateStr(toAddress));
                                }
                                queryBuilder.Append(")");
                            }
                            queryBuilder.Append(")");
                        }
                        foreach (var tableIdent_message_userAction in tableIdents_message_userAction)
                        {
                            queryBuilder.Append(" left join ").Append(tableIdent_message_userAction.getTableNameRaw()).Append(" as ").Append(tableIdent_message_userAction.alias);
                            var indexName = DirectMail_Base_Message_User_Action.Indexes.Primary;
                            if (!userAction_empid.HasValue && !ValneVo.NotNullOrEmpty(userAction_directAddressList)) indexName = DirectMail_Base_Message_User_Action.Indexes.Index_1;
                            queryBuilder.Append(" force index (").Append(MeldeVo.GetEnumDescription(indexName)).Append(")");
                            queryBuilder.Append(" on ("             )
                                          .Append(tableIdent_message_userAction.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                         .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                        ;
                            if (userAction_empid.HasValue)
                            {
                                queryBuilder.Append(" and ").Append(tableIdent_message_userAction.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp)
                                            .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".empid = ").Append(userAction_empid.Value)
                                            .Append(" and (")
                                              .Append(tableIdent_message_userAction.alias).Append(".direct_address is null")
                                             .Append(" or ").Append(tableIdent_message_userAction.alias).Append(".direct_address = ''")
                                            .Append(")")
                                            ;
                            } else if (ValneVo.NotNullOrEmpty(userAction_directAddressList)) {

                                queryBuilder.Append(" and ").Append(tableIdent_message_userAction.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.Direct_Address)
                                            .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".empid = 0")
                                            .Append(" and (")
                                            ;
                                for (int i = 0; i < userAction_directAddressList.Count; ++i)
                                {
                                    var userAction_directAddress = userAction_directAddressList[i];
                                    if (i > 0) queryBuilder.Append(" or ");
                                    queryBuilder.Append(tableIdent_message_userAction.alias).Append(".direct_address = ").Append(DataBean.validateStr(userAction_directAddress));
                                }
                                queryBuilder.Append(")");
                            }
                            if (    searchMode.Equals(MessageSearchMode.Inbox)
                                 || searchMode.Equals(MessageSearchMode.Deleted)
                               ) queryBuilder.Append(" and ").Append(tableIdent_message_userAction.alias).Append(".action_type = ").Append((int)DirectMail_Base_Message_User_Action.ActionType.Read);
                            else if (searchMode.Equals(MessageSearchMode.Inbox_Unread))
                                queryBuilder .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".action_type = ").Append((int)DirectMail_Base_Message_User_Action.ActionType.Unread);
                            queryBuilder.Append(")");
                        }

                        if (searchMode.Equals(MessageSearchMode.Inbox_Unread))
                        {
                            foreach (var tableIdent_message_userAction_unread in tableIdents_message_userAction_unread)
                            {
                                queryBuilder.Append(" left join ").Append(tableIdent_message_userAction_unread.getTableNameRaw()).Append(" as ").Append(tableIdent_message_userAction_unread.alias);
                                var indexName = DirectMail_Base_Message_User_Action.Indexes.Primary;
                                if (!userAction_empid.HasValue && !ValneVo.NotNullOrEmpty(userAction_directAddressList)) indexName = DirectMail_Base_Message_User_Action.Indexes.Index_1;
                                queryBuilder.Append(" force index (").Append(MeldeVo.GetEnumDescription(indexName)).Append(")");
                                queryBuilder.Append(" on ("             )
                                              .Append(tableIdent_message_userAction_unread.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                             .Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                            ;
                                if (userAction_empid.HasValue)
                                {
                                    queryBuilder.Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp)
                                                .Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".empid = ").Append(userAction_empid)
                                                .Append(" and (")
                                                  .Append(tableIdent_message_userAction_unread.alias).Append(".direct_address is null")
                                                 .Append(" or ").Append(tableIdent_message_userAction_unread.alias).Append(".direct_address = ''")
                                                .Append(")")
                                                ;
                                } else if (ValneVo.NotNullOrEmpty(userAction_directAddressList)) {

                                    queryBuilder.Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.Direct_Address)
                                                .Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".empid = 0")
                                                .Append(" and (")
                                                ;
                                    for (int i = 0; i < userAction_directAddressList.Count; ++i)
                                    {
                                        var userAction_directAddress = userAction_directAddressList[i];
                                        if (i > 0) queryBuilder.Append(" or ");
                                        queryBuilder.Append(tableIdent_message_userAction_unread.alias).Append(".direct_address = ").Append(DataBean.validateStr(userAction_directAddress));
                                    }
                                    queryBuilder.Append(")");
                                }
                                if (searchMode.Equals(MessageSearchMode.Inbox_Unread))
                                    queryBuilder .Append(" and ").Append(tableIdent_message_userAction_unread.alias).Append(".action_type = ").Append((int)DirectMail_Base_Message_User_Action.ActionType.Read);
                                queryBuilder.Append(")");
                            }
                        }
                    
                    }

                    queryBuilder.Append(" where");

                    bool whereColAppended = false;

                    queryBuilder.Append(" ").Append(tableIdent_message.alias).Append(".originating_application = ").Append((int)origApp);
                    whereColAppended = true;

                    if (whereColAppended) queryBuilder.Append(" and");
                    bool isDraft = searchMode.Equals(MessageSearchMode.Draft);
                    queryBuilder.Append(" ").Append(tableIdent_message.alias).Append(".is_draft = ").Append(DataBean.validateBool(isDraft));

                    bool isSent = !searchMode.Equals(MessageSearchMode.Draft);
                    queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".is_sent = ").Append(DataBean.validateBool(isSent));

                    if (ValneVo.NotNullOrEmpty(fromAddressList))
                    {
                        queryBuilder.Append(" and (");
                        for (int i = 0; i < fromAddressList.Count; ++i)
                        {
                            string fromAddress = fromAddressList[i];
                            if (i > 0) queryBuilder.Append(" or ");
                            queryBuilder.Append(tableIdent_message.alias).Append(".from_address = ").Append(DataBean.validateStr(fromAddress));
                        }
                        queryBuilder.Append(")");
                    }
                    if (startDate.HasValue) queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".date >= ").Append(DataBean.validateDateTime(startDate.Value));
                    if (  endDate.HasValue) queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".date <= ").Append(DataBean.validateDateTime(  endDate.Value));

                    queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".complete = 1");

                    whereColAppended = true;

                    if (   searchMode.Equals(MessageSearchMode.Inbox)
                        || searchMode.Equals(MessageSearchMode.Inbox_Unread)
                        || searchMode.Equals(MessageSearchMode.Deleted)
                        )
                    {
                        queryBuilder.Append(" and (");
                        for (int i = 0; i < tableIdents_message_toAddress.Count; ++i)
                        {

                            SqlTableIdentifier tableIdent_message_toAddress = tableIdents_message_toAddress[i];
                            if (i > 0) queryBuilder.Append(" or ");
                            queryBuilder.Append(tableIdent_message_toAddress.alias).Append(".message_id is not null");
                            whereColAppended = true;
                        }
                        queryBuilder.Append(")");

                        if (searchMode.Equals(MessageSearchMode.Inbox) || searchMode.Equals(MessageSearchMode.Inbox_Unread))
                        {
                            foreach (var tableIdent_message_userAction in tableIdents_message_userAction)
                            {
                                if (whereColAppended) queryBuilder.Append(" and ");
                                queryBuilder.Append(tableIdent_message_userAction.alias).Append(".message_id is null");
                                whereColAppended = true;
                            }
                        }
                        else if (searchMode.Equals(MessageSearchMode.Deleted))
                        {
                            queryBuilder.Append(" and (");
                            for (int i = 0; i < tableIdents_message_userAction.Count; ++i)
                            {
                                SqlTableIdentifier tableIdent_message_userAction = tableIdents_message_userAction[i];
                                if (i > 0) queryBuilder.Append(" or ");
                                queryBuilder.Append(tableIdent_message_userAction.alias).Append(".message_id is not null");
                                whereColAppended = true;
                            }
                            queryBuilder.Append(")");
                        }

                        if (searchMode.Equals(MessageSearchMode.Inbox_Unread))
                        {
                            foreach (var tableIdent_message_userAction_unread in tableIdents_message_userAction_unread)
                            {
                                if (whereColAppended) queryBuilder.Append(" and ");
                                queryBuilder.Append(tableIdent_message_userAction_unread.alias).Append(".message_id is null");
                                whereColAppended = true;
                            }
                        }

                    }

                    queryBuilder.Append(" group by a.id;");

                    if (sqlSelect(
                                  tableIdent_message,
                                  selectColumns,
                                  null,
                                  queryBuilder.ToString(),
                                  false,
                                  null,
                                  false,
                                  false,
                                  bwWrap,
                                  null
                                 )
                       ) result = true;
                }
                return result;
            }
            public bool select
                   ( OriginatingApplication originatingApplication
                   , int                    lessThan_statScanPerformedVersionNumber
                   , int                    limit
                   , ThreadWrapper          threadWrap
                   )
            {
                SqlColumn column = null;

                SqlColumnCollection selectColumns = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(DirectMail_Base_Message.SqlColumnListStatic));

                SqlQueryConditionCollection queryConds = new SqlQueryConditionCollection();

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("originating_application"), DirectMail_Base_Message.SqlColumnListStatic, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)originatingApplication)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("stat_scan_performed_version_num"), DirectMail_Base_Message.SqlTempColumnListStatic, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, lessThan_statScanPerformedVersionNumber), SqlQueryCondition.Operator.LessThan));

                return base.sqlSelect(
                                 null, 
                                 selectColumns,
                                 queryConds,
                                 false, 
                                 limit, 
                                 false,
                                 threadWrap
                                );
            }
        }
        public enum ViewType
        {
             None = 0
            ,Messages
            ,Compose
        }


        public enum MessagesView_SubViewType
        {
             None = 0
            ,Messages_Inbox
            ,Messages_Draft
            ,Messages_Sent
            ,Messages_Trash
        }

        public enum UnreadType
        {
             None = 0
            ,DirectAddress
            ,User
        }

        public enum Mode
        {
             DirectMail = 0
            ,Kno2
        }

        public enum SelectionMode
        {
             Attachment
            ,Single
            ,Selector
        }
        public enum SubSelectionMode_Attachment
        {
             CCD      
            ,Disabled
        }
        public enum SubSelectionMode_Attachment_CCD
        {
             Referral      
        }

        public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T>
            where T : DirectMail_Base_Message, new()
        {

            #region sql

            public abstract List<SqlColumn> SqlColumnList                    {get;}

            public abstract string TableName_Message                        { get; }
            public abstract string TableName_Message_ToAddress              { get; }
            public abstract string TableName_Message_UserAction             { get; }
            public abstract string TableName_Message_Reference              { get; }

            public abstract string ColumnName_DirectMailId                  { get; }

            public virtual string TableIndexName_Primary                    { get { return null; } }
            public virtual string TableIndexName_Index1                     { get { return null; } }
            public virtual string TableIndexName_Index2                     { get { return null; } }
            public virtual string TableIndexName_Index3                     { get { return null; } }

            #endregion sql
            public ObjSqlHandler()
                : base()
            {
            }

            public List<string> getUnread_directmailIds(List<string> toAddressList, int? unreadOrDeleted_empid, List<string> unreadOrDeleted_directAddressList, ThreadWrapper bwWrap)
            {

                List<SqlTableIdentifier> tableIdents_message = SqlHandler.getTableIdentifiers(this.TableName_Message, true);
                foreach (SqlTableIdentifier tableIdent in tableIdents_message)
                    tableIdent.alias = "a";

                List<SqlTableIdentifier> tableIdents_message_toAddress = SqlHandler.getTableIdentifiers(this.TableName_Message_ToAddress, true);
                for (int i = 0; i < tableIdents_message_toAddress.Count; ++i)
                {
                    SqlTableIdentifier tableIdent = tableIdents_message_toAddress[i];
                    tableIdent.alias = "b" + i;
                }
                List<SqlTableIdentifier> tableIdents_message_userAction = SqlHandler.getTableIdentifiers(this.TableName_Message_UserAction, true);
                for (int i = 0; i < tableIdents_message_userAction.Count; ++i)
                {
                    SqlTableIdentifier tableIdent = tableIdents_message_userAction[i];
                    tableIdent.alias = "c" + i;
                }


                List<string> result = null;

                StringBuilder queryBuilder = null;
                foreach (var tableIdent_message in tableIdents_message)
                {

                    SqlColumnCollection selectColumns = new SqlColumnCollection();
                    selectColumns.setColumn(new SqlColumn(
                                                  this.ColumnName_DirectMailId,
                                                  SqlColumn.DataType.String
                                                 )
                                           );

                    queryBuilder = new StringBuilder();
                    queryBuilder.Append("select distinct ").Append(this.ColumnName_DirectMailId).Append(" from ").Append(tableIdent_message.getTableNameRaw()).Append(" as ").Append(tableIdent_message.alias);
                    if (!String.IsNullOrEmpty(this.TableIndexName_Index2)) queryBuilder.Append(" force index (").Append(this.TableIndexName_Index2).Append(")");

                    foreach (var tableIdent_message_toAddress in tableIdents_message_toAddress)
                    {
                        queryBuilder.Append(" left join ").Append(tableIdent_message_toAddress.getTableNameRaw()).Append(" as ").Append(tableIdent_message_toAddress.alias)
                                    .Append(" force index (").Append(MeldeVo.GetEnumDescription(DirectMail_Base_Message_ToAddress.Indexes.Index_1)).Append(")")
                                    .Append(" on ("             )
                                      .Append(tableIdent_message_toAddress.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                     .Append(" and ").Append(tableIdent_message_toAddress.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                     .Append(" and ").Append(tableIdent_message_toAddress.alias).Append(".complete = 1")
                                    ;
                        if (ValneVo.NotNullOrEmpty(toAddressList))
                        {
                            queryBuilder.Append(" and (");
                            for (int i = 0; i < toAddressList.Count; ++i)
                            {
                                string toAddress = toAddressList[i];
                                if (i > 0) queryBuilder.Append(" or ");
                                queryBuilder.Append(tableIdent_message_toAddress.alias).Append(".to_address = ").Append(DataBean.validateStr(toAddress));
                            }
                            queryBuilder.Append(")");
                        }
                        queryBuilder.Append(")");
                    }
                    foreach (var tableIdent_message_userAction in tableIdents_message_userAction)
                    {
                        queryBuilder.Append(" left join ").Append(tableIdent_message_userAction.getTableNameRaw()).Append(" as ").Append(tableIdent_message_userAction.alias);
                        var indexName = DirectMail_Base_Message_User_Action.Indexes.Primary;
                        if (!unreadOrDeleted_empid.HasValue && !ValneVo.NotNullOrEmpty(unreadOrDeleted_directAddressList)) indexName = DirectMail_Base_Message_User_Action.Indexes.Index_1;
                        queryBuilder.Append(" force index (").Append(MeldeVo.GetEnumDescription(indexName)).Append(")");
                        queryBuilder.Append(" on ("             )
                                      .Append(tableIdent_message_userAction.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                     .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                    ;
                        if (unreadOrDeleted_empid.HasValue)
                        {
                            queryBuilder.Append(" and ").Append(tableIdent_message_userAction.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp)
                                        .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".empid = ").Append(unreadOrDeleted_empid.Value)
                                        .Append(" and (")
                                          .Append(tableIdent_message_userAction.alias).Append(".direct_address is null")
                                         .Append(" or ").Append(tableIdent_message_userAction.alias).Append(".direct_address = ''")
                                        .Append(")")
                                        ;
                        } else if (ValneVo.NotNullOrEmpty(unreadOrDeleted_directAddressList)) {

                            queryBuilder.Append(" and ").Append(tableIdent_message_userAction.alias).Append(".user_type = ").Append((int)DirectMail_Base_Message_User_Action.UserType.Direct_Address)
                                        .Append(" and ").Append(tableIdent_message_userAction.alias).Append(".empid = 0")
                                        .Append(" and (")
                                        ;
                            for (int i = 0; i < unreadOrDeleted_directAddressList.Count; ++i)
                            {
                                var userAction_directAddress = unreadOrDeleted_directAddressList[i];
                                if (i > 0) queryBuilder.Append(" or ");
                                queryBuilder.Append(tableIdent_message_userAction.alias).Append(".direct_address = ").Append(DataBean.validateStr(userAction_directAddress));
                            }
                            queryBuilder.Append(")");
                        }
                        queryBuilder.Append(" and ")
                                    .Append("(")
                                     .Append(tableIdent_message_userAction.alias).Append(".action_type = ").Append((int)DirectMail_Base_Message_User_Action.ActionType.Unread)
                                    .Append(" or ")
                                     .Append(tableIdent_message_userAction.alias).Append(".action_type = ").Append((int)DirectMail_Base_Message_User_Action.ActionType.Read)
                                    .Append(")")
                                  .Append(")")
                                  ;
                    }

                    queryBuilder
                       .Append(" where ")
                       .Append(tableIdent_message.alias).Append(".originating_application = ").Append((int)OriginatingApplication.DirectMail)
                       .Append(" and ").Append(tableIdent_message.alias).Append(".is_draft = 0")
                       .Append(" and ").Append(tableIdent_message.alias).Append(".is_sent = 1")
                       .Append(" and ").Append(tableIdent_message.alias).Append(".complete = 1")
                       ;

                    bool whereColAppended = true;

                    queryBuilder.Append(" and (");
                            for (int i = 0; i < tableIdents_message_toAddress.Count; ++i)
                            {

                                SqlTableIdentifier tableIdent_message_toAddress = tableIdents_message_toAddress[i];
                                if (i > 0) queryBuilder.Append(" or ");
                                queryBuilder.Append(tableIdent_message_toAddress.alias).Append(".message_id is not null");
                                whereColAppended = true;
                            }
                            queryBuilder.Append(")");

                            foreach (var tableIdent_message_userAction in tableIdents_message_userAction)
                            {
                                if (whereColAppended) queryBuilder.Append(" and ");
                                queryBuilder.Append(tableIdent_message_userAction.alias).Append(".message_id is null");
                                whereColAppended = true;
                            }

                    queryBuilder.Append(";");

                    SqlQueryOutput queryResult = this.select(tableIdent_message, selectColumns, queryBuilder.ToString(), bwWrap);
                    if (
                            (queryResult == null || queryResult.rowValColl == null) || (!queryResult.rowValColl.ready())
                       )
                    {
                        continue;
                    }
                    foreach (RowValue rowValue in queryResult.rowValColl.rowValueList)
                    {
                        if (!rowValue.ready())
                        {
                            continue;
                        }
                        ValneVo.InsertIntoSortedList<string>(ref result, (string)rowValue.colValueList[0].value, NORMETOString.CompareNormal());
                    }
                }
                return result;
            }

            public int getCount(OriginatingApplication originatingApplication, string directmail_id, bool complete, ThreadWrapper bwWrap)
            {

                SqlColumnCollection selectColumns = new SqlColumnCollection();

                selectColumns.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection queryConds = new SqlQueryConditionCollection();
                queryConds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, this.TableIndexName_Index1));

                SqlColumn column = null;

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("originating_application"), SqlColumnList, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)originatingApplication)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn(this.ColumnName_DirectMailId), SqlColumnList, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, directmail_id)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, complete)));

                SqlQueryOutput queryResult = this.select(selectColumns, queryConds, bwWrap);
                if (
                        (queryResult == null || queryResult.rowValColl == null) || (!queryResult.rowValColl.ready())
                   )
                {
                    return 0;
                }

                RowValue rowValue = ValneVo.getValueAtIndex(queryResult.rowValColl.rowValueList, 0);
                if (!rowValue.ready())
                {
                    return 0;
                }

                return (int)rowValue.colValueList[0].value;
            }
            public void getStatCounts(OriginatingApplication originatingApplication, int statScanPerformedVersionNumber, DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap, out int total_count_ccda, out int total_count_summOfEpsNote)
            {

                total_count_ccda = total_count_summOfEpsNote = 0;

                SqlColumnCollection selectColumns = new SqlColumnCollection();

                selectColumns.setColumn(new SqlColumn("sum(stat_scan_result_count_ccda)"             , SqlColumn.DataType.Int32));
                selectColumns.setColumn(new SqlColumn("sum(stat_scan_result_count_summ_of_eps_note)", SqlColumn.DataType.Int32));

                SqlQueryConditionCollection queryConds = new SqlQueryConditionCollection();
                queryConds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, this.TableIndexName_Index1));

                SqlColumn column = null;

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("originating_application"), SqlColumnList, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)originatingApplication)));

                column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("stat_scan_performed_version_num"), DirectMail_Base_Message.SqlTempColumnListStatic, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, statScanPerformedVersionNumber), SqlQueryCondition.Operator.GreaterThanOrEqualTo));

                if (startDate.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                    queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }
                if (endDate.HasValue)
                {
                    column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumnList, SqlColumn.CompareName());
                    queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
                }

                SqlQueryOutput queryResult = this.select(selectColumns, queryConds, bwWrap);
                if (
                        (queryResult == null || queryResult.rowValColl == null) || (!queryResult.rowValColl.ready())
                   )
                {
                    return;
                }

                RowValue rowValue = ValneVo.getValueAtIndex(queryResult.rowValColl.rowValueList, 0);
                if (!rowValue.ready())
                {
                    return;
                }

                if (rowValue.colValueList[0].value          != null && rowValue.colValueList[0].value          is int) total_count_ccda          = (int)rowValue.colValueList[0].value;
                if (rowValue.colValueList[1].value          != null && rowValue.colValueList[1].value          is int) total_count_summOfEpsNote = (int)rowValue.colValueList[1].value;
            }

            public long getCount_totalReceivedOrSent(MessageSearchMode searchMode, DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap)
            {

                var tableIdents_message = SqlHandler.getTableIdentifiers(this.TableName_Message, true);
                foreach (SqlTableIdentifier tableIdent in tableIdents_message)
                    tableIdent.alias = "a";

                List<SqlTableIdentifier> tableIdents_message_reference = null;
                if (searchMode.Equals(MessageSearchMode.Inbox))
                {
                    tableIdents_message_reference = SqlHandler.getTableIdentifiers(this.TableName_Message_Reference, true);
                    for (int i = 0; i < tableIdents_message_reference.Count; ++i)
                    {
                        SqlTableIdentifier tableIdent = tableIdents_message_reference[i];
                        tableIdent.alias = "b" + i;
                    }
                }

                SqlColumnCollection selectColumns = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(this.SqlColumnList));

                StringBuilder queryBuilder = null;
                long total_count = 0L;
                foreach (var tableIdent_message in tableIdents_message)
                {

                    queryBuilder = new StringBuilder();
                    selectColumns.namespaceStr = tableIdent_message.alias;
                    queryBuilder
                        .Append("select count(*)")
                        .Append(" from ").Append(tableIdent_message.getTableNameRaw())
                        .Append(" as ").Append(tableIdent_message.alias);
                    ;

                    if (searchMode.Equals(MessageSearchMode.Inbox))
                    {
                        foreach (var tableIdent_message_reference in tableIdents_message_reference)
                        {
                            queryBuilder.Append(" left join ").Append(tableIdent_message_reference.getTableNameRaw())
                                        .Append(" as ").Append(tableIdent_message_reference.alias)
                                        .Append(" on ("             )
                                          .Append(tableIdent_message_reference.alias).Append(".message_id = ").Append(tableIdent_message.alias).Append(".id")
                                         .Append(" and ").Append(tableIdent_message_reference.alias).Append(".message_table_number = ").Append(tableIdent_message.tableNumber.Value)
                                         .Append(" and ").Append(tableIdent_message_reference.alias).Append(".delivery_status = ").Append((int)DirectMail_Base_Message_Reference.DeliveryStatusType.Delivered)
                                        ;
                            queryBuilder.Append(")");
                        }
                    }

                    queryBuilder.Append(" where");

                    bool whereColAppended = false;

                    var origApp = OriginatingApplication.DirectMail;
                    if (searchMode.Equals(MessageSearchMode.Sent)) origApp = OriginatingApplication.GarteLix;
                    queryBuilder.Append(" ").Append(tableIdent_message.alias).Append(".originating_application = ").Append((int)origApp);
                    whereColAppended = true;

                    if (whereColAppended) queryBuilder.Append(" and");
                    queryBuilder.Append(" ").Append(tableIdent_message.alias).Append(".is_draft = ").Append(DataBean.validateBool(false));
                    queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".is_sent = ").Append(DataBean.validateBool(true));
                    if (startDate.HasValue) queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".date >= ").Append(DataBean.validateDateTime(startDate.Value));
                    if (  endDate.HasValue) queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".date <= ").Append(DataBean.validateDateTime(  endDate.Value));

                    queryBuilder.Append(" and ").Append(tableIdent_message.alias).Append(".complete = 1");

                    whereColAppended = true;

                    if (searchMode.Equals(MessageSearchMode.Inbox))
                    {
                        queryBuilder.Append(" and (");
                        for (int i = 0; i < tableIdents_message_reference.Count; ++i)
                        {

                            SqlTableIdentifier tableIdent_message_reference = tableIdents_message_reference[i];
                            if (i > 0) queryBuilder.Append(" and ");
                            queryBuilder.Append(tableIdent_message_reference.alias).Append(".message_id is null");
                            whereColAppended = true;
                        }
                        queryBuilder.Append(")");
                    }

                    SqlQueryOutput queryOutput = this.select(tableIdent_message, selectColumns, queryBuilder.ToString(), bwWrap);
                    if (
                            (queryOutput == null || queryOutput.rowValColl == null) || (!queryOutput.rowValColl.ready())
                       )
                           continue;

                    total_count += (int)queryOutput.rowValColl.rowValueList[0].colValueList[0].value;
                }
                return total_count;
            }
            public bool update_complete_true(List<T> list, ThreadWrapper bwWrap, ref NORMETOErrorTracker errorTracker)
            {

                if (!ValneVo.NotNullOrEmpty(list))
                    return true;

                StringBuilder errorStrBuilder = null;

                SqlQueryConditionCollection queryConds = new SqlQueryConditionCollection();
                SqlColumn column = null;
                column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), this.SqlColumnList, SqlColumn.CompareName());
                queryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(column, true)));

                SqlColumn qref_col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), this.SqlColumnList, SqlColumn.CompareName());


                List<long> indexedSourceTableNumbers = null;
                foreach (var item in list)
                {
                    ValneVo.InsertIntoSortedList(ref indexedSourceTableNumbers, item.sourceTableNumber, NORMETOLong.CompareNormal());
                }
                if (!ValneVo.NotNullOrEmpty(indexedSourceTableNumbers))
                    return false;

                //sort first
                List<T> listCopy = ValneVo.getNewList<T>(list);
                ValneVo.Sort<T>(ref listCopy, NORMETOObject.CompareSourceTable());

                foreach (var sourceTable_result in indexedSourceTableNumbers)
                {

                    //get matching
                    T matchingItem = new T();
                    matchingItem.sourceTableNumber = sourceTable_result;
                    List<T> matchingList = ValneVo.SearchList_GetAllMatching<T>(matchingItem, listCopy, NORMETOObject.CompareSourceTable());
                    if (!ValneVo.NotNullOrEmpty(matchingList))
                    {
                        errorStrBuilder = new StringBuilder();
                        errorStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("matchingList is null or empty");

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStrBuilder.ToString(), true);
                        return false;
                    }

                    List<long> indexedMessageIds = null;
                    foreach (var item in matchingList)
                    {
                        var cast = (DirectMail_Base_Message)(object)item;
                        if (cast.id == null)
                        {
                            errorStrBuilder = new StringBuilder();
                            errorStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("item.id == null");

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStrBuilder.ToString(), true);
                            return false;
                        }
                        ValneVo.InsertIntoSortedList(ref indexedMessageIds, cast.id.Value, NORMETOLong.CompareNormal());
                    }

                    SqlQueryConditionCollection innerQueryConds = new SqlQueryConditionCollection();
                    innerQueryConds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, this.TableIndexName_Primary));

                    var idValueList = ListUtil.convertListToListOfObject<object>(indexedMessageIds);
                    innerQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(qref_col, idValueList), SqlQueryCondition.Operator.In));

                    if (
                       !this.update(
                                     sourceTable_result,
                                     queryConds,
                                     innerQueryConds
                                    )
                       )
                    {
                        errorStrBuilder = new StringBuilder();
                        errorStrBuilder.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update Message row(s) as complete");

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStrBuilder.ToString(), true);
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
