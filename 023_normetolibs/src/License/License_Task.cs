/*
 * Synchronises licence status between the local RALNEDOR update record, a company web record and
 * an XML state object kept in INI data, then acts on the result. attemptUpdateAndRetrieve reads
 * the state object and decides whether a refresh is due. If so, it claims the refresh by bumping a
 * token, writing and re-reading the INI, and runs LicenseData.verifyData when shouldRunUpdate2
 * agrees or the sync is forced, storing the outcome. Otherwise it only reloads the local record.
 * Finally it checks lease type and expiry to end an interactive run, enter read-only mode, or
 * warn.
 */
using normeto.opti.allscript;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.uts;
using normeto.opti.utilities;
using System;
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.libs.Sync;

namespace normeto.libs.License
{
    /// <summary>
    /// handle license data syncing
    /// </summary>
	public class License_Task : NORMETOTask
	{
        public enum TaskType
        {
            AttemptUpdateAndRetrieve
        }
        /// <summary>
        /// Per-run options and result: userInteractive gates the message boxes and the exit,
        /// forceSync bypasses the due check, and licenseDatayncObj holds the state object read or
        /// written during the run.
        /// </summary>
        public class TaskData : NORMETOTaskData
        { 
            TaskType task;
            public TaskType TaskProp { get { return task; } }
            public bool userInteractive = true;
            public bool forceSync = false;
            public LicenseDataSyncObj licenseDatayncObj = null;
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task):base(taskAction, taskCompleted) {
                this.task = task;
            }
        }
        /// <summary>
        /// this is the license dataSync Object that saved in ini file
        /// [LicenseDataSyncObj]
        /// 0=<LicenseDataSyncObj xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
        ///      xmlns:xsd="http://www.w3.org/2001/XMLSchema">
        ///  	<name>LicenseUpdate</name>
        ///  	<ownershipTaken>true</ownershipTaken>
        ///  	<ownershipToken>0</ownershipToken>
        ///  	<lastStatusUpdate>2021-03-10T15:49:55.8674821-07:00</lastStatusUpdate>
        ///  	<lastUpdate xsi:nil="true" />
        ///  	<complete>false</complete>
        ///  	<licenseType>Client</licenseType>
        /// </LicenseDataSyncObj>
        /// </summary>
        [XmlType("LicenseDataSyncObj"),
        XmlRoot("LicenseDataSyncObj")]
        [Serializable()]
        public class LicenseDataSyncObj: SyncObject
        {
            /// <summary>
            /// Starts as true, so a fresh state object counts as active until a verified sync sets
            /// this value.
            /// </summary>
            [XmlElement(ElementName = "accountActive")]
            public bool AccountActive = true;
            [XmlElement(ElementName = "licenseType")]
            public RALNEDORUpdates.OfficeLicenseType LicenseType;
            /// <summary>
            /// The integration fields are stored under short element names in the INI XML.
            /// </summary>
            [XmlElement(ElementName = "fe")]
            public bool FhirServerIntegrationEnabledRemote = false;
            [XmlElement(ElementName = "fo")]
            public long? FhirServerIntegrationOrganizationId;
            [XmlElement(ElementName = "ft")]
            public string FhirServerIntegrationTenantId;
            [XmlElement(ElementName = "fu")]
            public string FhirServerIntegrationApiUserUsername;
            [XmlElement(ElementName = "fp")]
            public string FhirServerIntegrationApiUserPassword;
            /// <summary>
            /// Interval reported to the base SyncObject: one unit of Days, as given by
            /// PerformIntervalValue.
            /// </summary>
            [XmlIgnore]
            public override IntervalType PerformIntervalTypeProp { get { return IntervalType.Days; } }
            [XmlIgnore]
            public override int PerformIntervalValue { get { return 1; } }
        }

        public License_Task() : base() { }

        public static void attemptUpdateAndRetrieve(NORMETOTaskData data)
        {
            // Without internet access nothing runs: no INI read, no messages, and the task data is
            // left untouched.
            if (!NORMETOAdmin.HasInternetAccess)
                return;

            // A null argument or task data of any other type throws a plain Exception.
            if (data == null || !(data is TaskData))
                throw new Exception();
            TaskData td = (TaskData)data;
             
            // Cleared first so that a failed read leaves null rather than a state object from an
            // earlier run.
            td.licenseDatayncObj = null;
            string hostName = NORMETOAdmin.getHostName();
            long ownershipToken = 0;

            string rawData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync); 
            td.licenseDatayncObj = NORMETOAdmin.XmlDeserializeFromString<LicenseDataSyncObj>(rawData);
             
            bool doUpdate = false;
            // If deserializing the INI entry yields null, a new state object is created and an
            // update is forced.
            if(td.licenseDatayncObj == null)
            {
                td.licenseDatayncObj = new LicenseDataSyncObj();
                doUpdate = true;
            }
            else
            {
                // An update is due when it is forced, when shouldRunUpdate says so against
                // database time, or when the account is inactive on a Lease or LeaseReadOnly
                // licence, so an inactive lease is rechecked on every call.
                doUpdate = ((td.forceSync || td.licenseDatayncObj.shouldRunUpdate(NORMETOClock.getNow(NORMETOClock.DataFrom.DB)))
                    || (!td.licenseDatayncObj.AccountActive && (td.licenseDatayncObj.LicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.Lease) || td.licenseDatayncObj.LicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.LeaseReadOnly))));
            }

            // Filled only by verifyData or getFromSystem below; the expiry checks later read its
            // ralnedorUpdates.
            LicenseData lic_data = new LicenseData();
            if(doUpdate || td.forceSync)
            {
                // Claims the refresh: records this host, marks ownership, clears lastUpdate and
                // completion, and bumps the token. For example, a stored token of 4 becomes 5, and
                // 5 is kept locally for the ownership check.
                td.licenseDatayncObj.hostName = hostName;
                td.licenseDatayncObj.ownershipTaken = true;
                td.licenseDatayncObj.lastUpdate = null;
                td.licenseDatayncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                td.licenseDatayncObj.ownershipToken++;
                td.licenseDatayncObj.complete = false;
                ownershipToken = td.licenseDatayncObj.ownershipToken;
                 
                // The claim is written and then read back, so shouldRunUpdate2 judges the stored
                // state rather than the in-memory copy.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync, NORMETOAdmin.XmlSerializeToString(td.licenseDatayncObj));

                rawData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync);
                td.licenseDatayncObj = NORMETOAdmin.XmlDeserializeFromString<LicenseDataSyncObj>(rawData);
                // If the read-back yields null, doUpdate keeps its earlier value.
                if (td.licenseDatayncObj != null)
                {
                    doUpdate = td.licenseDatayncObj.shouldRunUpdate2(hostName, true, ownershipToken);
                }

                // A forced sync repeats the claim, write and read-back until shouldRunUpdate2
                // accepts, bumping the token again on each pass.
                if (!doUpdate && td.forceSync)
                {
                    do
                    {
                        td.licenseDatayncObj.hostName = hostName;
                        td.licenseDatayncObj.ownershipTaken = true;
                        td.licenseDatayncObj.lastUpdate = null;
                        td.licenseDatayncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                        td.licenseDatayncObj.ownershipToken++;
                        td.licenseDatayncObj.complete = false;
                        ownershipToken = td.licenseDatayncObj.ownershipToken;

                        NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync, NORMETOAdmin.XmlSerializeToString(td.licenseDatayncObj));

                        rawData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync);
                        td.licenseDatayncObj = NORMETOAdmin.XmlDeserializeFromString<LicenseDataSyncObj>(rawData);
                        if (td.licenseDatayncObj != null)
                        {
                            doUpdate = td.licenseDatayncObj.shouldRunUpdate2(hostName, true, ownershipToken);
                        }
                    }
                    while (!doUpdate);
                }

                // Verification runs when the claim holds, or always when forced; a null state
                // object is replaced first so the results have somewhere to go.
                if((td.licenseDatayncObj != null && doUpdate) || td.forceSync)
                {
                    if (td.licenseDatayncObj == null)
                    {
                        td.licenseDatayncObj = new LicenseDataSyncObj();
                        doUpdate = true;
                    }

                    // do the update actual work in this member function
                    bool result = lic_data.verifyData(); 
                    // On failure the timestamps and completion flag are cleared, while the stored
                    // licence and integration fields keep their previous values.
                    if (!result)
                    {
                        td.licenseDatayncObj.lastUpdate = null;
                        td.licenseDatayncObj.lastStatusUpdate = null;
                        td.licenseDatayncObj.complete = false;
                    }
                    else
                    {
                        // On success the sync is marked complete and the licence and integration
                        // values are copied from the verified LicenseData.
                        td.licenseDatayncObj.lastUpdate = NORMETOClock.getNow();
                        td.licenseDatayncObj.complete = true;

                        td.licenseDatayncObj.AccountActive = lic_data.acctActive;
                        td.licenseDatayncObj.LicenseType = lic_data.licenseType;

                        td.licenseDatayncObj.FhirServerIntegrationEnabledRemote = lic_data.fhirServerIntegrationEnabledRemote; 
                        td.licenseDatayncObj.FhirServerIntegrationOrganizationId = lic_data.fhirServerIntegrationOrganizationId; 
                        td.licenseDatayncObj.FhirServerIntegrationTenantId = lic_data.fhirServerIntegrationTenantId; 
                        td.licenseDatayncObj.FhirServerIntegrationApiUserUsername = lic_data.fhirServerIntegrationApiUserUsername; 
                        td.licenseDatayncObj.FhirServerIntegrationApiUserPassword = lic_data.fhirServerIntegrationApiUserPassword; 
                    }

                    // Ownership is released and the state is written back whether verification
                    // passed or failed.
                    td.licenseDatayncObj.hostName = String.Empty;
                    td.licenseDatayncObj.ownershipTaken = false;
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.LicenseDataSync, NORMETOAdmin.XmlSerializeToString(td.licenseDatayncObj));
                }
            }
            // get data from system
            else if(!lic_data.getFromSystem())
            {
                // With no local update record there is nothing to evaluate, so the expiry handling
                // below is skipped.
                return;
            }

            // from this point, we always have "LicenseData" updated to the most recent status, either by web, falling back by local DB store,
            // and falling backby "LicenseDataSyncObj".
            DateTime now = NORMETOClock.getNow(NORMETOClock.DataFrom.NTP);
            // Suspended when the local record is a Lease or LeaseReadOnly licence whose expiry
            // date is today or earlier, compared by calendar day on NTP time. For example, expiry
            // on day 10 and now on day 10 gives true, while now on day 9 gives false.
            bool suspend = (lic_data.ralnedorUpdates != null
                && (lic_data.ralnedorUpdates.officeLicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.Lease) || lic_data.ralnedorUpdates.officeLicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.LeaseReadOnly))
                && lic_data.ralnedorUpdates.officeLicenseExpireDT != null && now.Date >= lic_data.ralnedorUpdates.officeLicenseExpireDT.Value.Date);
            if (suspend)
            {
                // The message is shown through UIThreadInvokeSync on the main page control before
                // Environment.Exit ends the process with code 0.
                if(td.userInteractive && RensaFen.getAppInfo().ApplicationProp == RensaFen.Application.GarteLix)
                {
                    StringBuilder msgSb = new StringBuilder();
                    msgSb.Append("Your version of the GarteLix software has expired.  Your data is still stored in the database.  To reactivate the GarteLix software, or, if you need assistance accessing your data, please contact GarteLix support at support@vendor.example.");
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("GarteLix Expired", msgSb.ToString(), true);
                    }));

                    // Only an interactive RALNEDOR run exits. Other runs fall through, and because
                    // suspend is true no further branch below applies.
                    Environment.Exit(0);
                }
            }

            // A LeaseReadOnly licence that is not suspended sets read-only mode for every run;
            // only the message depends on userInteractive and the application check.
            if(!suspend && lic_data.ralnedorUpdates != null && lic_data.ralnedorUpdates.officeLicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.LeaseReadOnly))
            {
                NORMETOAdmin.readOnlyMode = true;
                if (td.userInteractive && RensaFen.getAppInfo().ApplicationProp == RensaFen.Application.GarteLix)
                {
                    StringBuilder msgSb = new StringBuilder();
                    msgSb.Append("Your GarteLix lease is set to read-only and all further Data Entries will NOT be saved. Please contact the GarteLix Admin Team at 1-800-555-0100 ext. 12 to renew.");
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("GarteLix Lease Expired", msgSb.ToString(), false);
                    }));
                }
            }
            else if (!suspend && lic_data.ralnedorUpdates != null && lic_data.ralnedorUpdates.officeLicenseType.Equals(RALNEDORUpdates.OfficeLicenseType.Lease)
                && (lic_data.ralnedorUpdates.officeLicenseExpireDT != null && now.Date < lic_data.ralnedorUpdates.officeLicenseExpireDT.Value.Date))
            {
                // A Lease with a future expiry date warns with the days remaining. For example,
                // expiry on day 17 and now on day 10 gives TotalDays 7. A Lease with no expiry
                // date gets no message.
                if (td.userInteractive && RensaFen.getAppInfo().ApplicationProp == RensaFen.Application.GarteLix)
                {
                    StringBuilder msgSb = new StringBuilder();
                    msgSb.Append("Your GarteLix Lease will expire in " 
                        + (lic_data.ralnedorUpdates.officeLicenseExpireDT.Value.Date - now.Date).TotalDays.ToString()
                        + " days and will result in GarteLix being unusable. Please contact the GarteLix Admin team at 1-800-555-0100 ext. 12 to renew, or get a readonly version.");
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("GarteLix Lease Expired", msgSb.ToString(), false);
                    }));
                }
            }
        }
	}

    /// <summary>
    /// Licence values gathered from the local RALNEDOR updates and the company web record.
    /// </summary>
    public class LicenseData
    {
        /// <summary>
        /// Filled by getCompanyWebData from the company web record; update compares it with the
        /// local record.
        /// </summary>
        public RALNEDORUpdates.OfficeLicenseType licenseType;
        public CrystalGUI.Version businessType;
        /// <summary>
        /// Local update record, loaded by getFromSystem and then modified and saved by update.
        /// </summary>
        public RALNEDORUpdates ralnedorUpdates;
        public bool acctActive;
        public bool fhirServerIntegrationEnabledRemote;
        public long? fhirServerIntegrationOrganizationId;
        public string fhirServerIntegrationTenantId;
        public string fhirServerIntegrationApiUserUsername;
        public string fhirServerIntegrationApiUserPassword;
        public LicenseData()
        { 
        }

        /// <summary>
        /// Steps run in order and stop at the first failure. Work already done, such as loading
        /// ralnedorUpdates or saving licence changes, is not undone.
        /// </summary>
        public bool verifyData()
        {
            // An exception thrown by any of the three steps is caught and reported as false,
            // without logging here.
            try
            {
                // get cpmupdates
                if (!getFromSystem())
                    return false;

                // verify system
                if (!getCompanyWebData())
                    return false;

                // update office_data class
                if (!update())
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public bool getFromSystem()
        {
            // Reloads from the app data container on every call, replacing any earlier record; a
            // null result means failure.
            ralnedorUpdates = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false);
            return (ralnedorUpdates != null);
        }
        public bool getCompanyWebData()
        {
            try
            {
                // The company id comes from the loaded record, or from a separate
                // getRALNEDORUpdates call with its first argument true when no record is loaded.
                int gartelixid = 0;
                if (ralnedorUpdates != null)
                    gartelixid = ralnedorUpdates.gartelixid;
                else
                    gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(true, false).gartelixid;

                // Only these eight columns are selected, each one looked up by name in
                // Company_Web's static column list.
                SqlColumnCollection queryColumns = new SqlColumnCollection();
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("license_type"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("business_sector"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fhir_server_enabled_remote"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fhir_server_organization_id"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fhir_server_tenant_id"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fhir_server_api_user_username"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                queryColumns.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fhir_server_api_user_password"), Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

                Company_Web.ListContainer list = new Company_Web.ListContainer();
                if (!list.select(queryColumns, gartelixid, null))
                    return false;

                // The row is read at index 0; an empty list throws here, and the catch below logs
                // the exception and returns false.
                Company_Web cbean = list.list[0];
                // Active only when the column is non-null and equals 1; null or any other value
                // counts as inactive.
                acctActive = cbean.active!= null && cbean.active.Value.Equals(1);
                licenseType = cbean.officeLicenseType;
                businessType = cbean.businessType;
                // Enabled only when the remote flag is set, the organization id is positive, and
                // tenant id, username and password are all non-empty; the raw values are copied
                // below either way.
                fhirServerIntegrationEnabledRemote = (
                    cbean.fhirServerEnabledRemote 
                    && cbean.fhirServerOrganizationId != null && cbean.fhirServerOrganizationId > 0 
                    && !string.IsNullOrEmpty(cbean.fhirServerTenantId) 
                    && !string.IsNullOrEmpty(cbean.fhirServerApiUserUsername)
                    && !string.IsNullOrEmpty(cbean.fhirServerApiUserPassword));
                fhirServerIntegrationOrganizationId = cbean.fhirServerOrganizationId;
                fhirServerIntegrationTenantId = cbean.fhirServerTenantId;
                fhirServerIntegrationApiUserUsername = cbean.fhirServerApiUserUsername;
                fhirServerIntegrationApiUserPassword = cbean.fhirServerApiUserPassword;
            }
            catch(Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
             
            return true;
        }
        public bool update()
        {
            bool mod = false;
            // For a Lease, an active account clears any expiry date, and an inactive account with
            // no date gets one seven days after getWStime. An inactive account that already has a
            // date keeps it, so repeated syncs do not push expiry forward.
            if (licenseType == RALNEDORUpdates.OfficeLicenseType.Lease)
            {
                if (acctActive && ralnedorUpdates.officeLicenseExpireDT != null)
                {
                    ralnedorUpdates.officeLicenseExpireDT = null;
                    mod = true;
                }
                else if(!acctActive && ralnedorUpdates.officeLicenseExpireDT == null)
                { 
                    ralnedorUpdates.officeLicenseExpireDT = NORMETOAdmin.Admin.getWStime().AddDays(7);
                    mod = true;
                }
            }

            // The local licence type follows the web value for every licence type, not only Lease.
            if (ralnedorUpdates.officeLicenseType != licenseType)
            {
                ralnedorUpdates.officeLicenseType = licenseType;
                mod = true;
            }
            

            // The record is saved only when one of the checks above changed it.
            if (mod)
                NORMETOAdmin.Admin.updateRALNEDORUpdates_license(ralnedorUpdates);

            // A business type that differs from CrystalGUI.currentVersion triggers a company
            // business type update. If that fails or throws, update returns false, but the licence
            // changes saved above stay saved.
            if (!CrystalGUI.currentVersion.Equals(businessType))
            {
                try
                { 
                    if (!NORMETOAdmin.Admin.getCbean(false).updateCompanyBusinessType())
                        return false;
                }
                catch(Exception)
                {
                    return false;
                }
                 
            } 
            return true; 
        }
    }
}
