/*
 * Keeps one process-wide FhirServer_DataHandler that reports whether FHIR server integration is
 * enabled, caching each answer for an hour. IntegrationSettingsRemote refreshes its settings from
 * license data through a license task whose result is read as soon as it returns.
 * IntegrationEnabled looks up the configured service in the web database and combines its Active
 * flag with those settings. Each cache has its own lock and stopwatch. IntegrationEnabled calls
 * IntegrationSettingsRemote while holding its own lock, so the two locks are taken in that order.
 */
using System;
using System.Diagnostics;

using VelteRix;
using ElteVel;

using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;

namespace normeto.libs.FHIR_Server {
  public class FhirServer_DataHandler {
    #region Main property
    private readonly object integrationEnabled_lockObj = new object();   
    private readonly object integrationSettingsRemote_lockObj = new object();
    
    private static bool mainDataHandler_isInit = false;
    private static readonly object mainDataHandler_lockObj = new object();
    private static FhirServer_DataHandler mainDataHandler = null;
    /// <summary>
    /// Double-checked locking creates the single instance on first access; once the flag is set,
    /// later reads skip the lock.
    /// </summary>
    public static FhirServer_DataHandler MainDataHandler {
      get {
        if(!mainDataHandler_isInit) {
          lock(mainDataHandler_lockObj) {
            if(!mainDataHandler_isInit) {
              mainDataHandler = new FhirServer_DataHandler();
              mainDataHandler_isInit = true;
            }
          }
        }
        return mainDataHandler;
      }
    }
    #endregion

    #region Main methods
    #region IntegrationEnabled
    private Stopwatch integrationEnabled_check_sw = null;
    private bool integrationEnabled = false;

    public bool IntegrationEnabled(bool forceRefresh = false, bool forceRefreshFromWeb = false, bool userInteractive = false) {
      lock(integrationEnabled_lockObj) {
        // 3600*1000 ms is one hour. The stopwatch restarts on every call, not only after a
        // refresh, so the hour counts from the last call. Calls less than an hour apart therefore
        // keep returning the cached value unless forceRefresh is passed.
        if(forceRefresh || integrationEnabled_check_sw == null || integrationEnabled_check_sw.ElapsedMilliseconds >= 3600*1000) {
          // Check that the ServiceName exists in the database
          HL7Service filter = new HL7Service();
          filter.name = FhirServerMessageSystem.SystemProp.ServiceName;

          System.Collections.Generic.List <HL7Service> services = null;
          Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Web, true, true, 1, filter, out services);

          // Because of the && chain, the remote settings are consulted only when the service row
          // exists and is Active. The refresh flags are passed through, so a forced check also
          // refreshes those settings.
          integrationEnabled = services.NotNullOrEmpty() && services[0].Active && IntegrationSettingsRemote(forceRefresh, forceRefreshFromWeb, userInteractive).enabled;
        }
        if(integrationEnabled_check_sw == null) integrationEnabled_check_sw = new Stopwatch();
        integrationEnabled_check_sw.Restart();
      }
      return integrationEnabled;
    }
    #endregion

    #region IntegrationSettingsRemote
    private Stopwatch integrationSettingsRemote_check_sw = null;
    private FhirServer_IntegrationSettings integrationSettingsRemote = new FhirServer_IntegrationSettings();

    public FhirServer_IntegrationSettings IntegrationSettingsRemote(bool forceRefresh = false, bool forceRefreshFromWeb = false, bool userInteractive = false) {
      lock(integrationSettingsRemote_lockObj) {
        if(forceRefresh || integrationSettingsRemote_check_sw == null || integrationSettingsRemote_check_sw.ElapsedMilliseconds >= 3600*1000) { 
          // Get from licenseData
          License.License_Task task = new License.License_Task();

          License.License_Task.TaskData taskData = new License.License_Task.TaskData(new NORMETOTaskData.TaskAction(License.License_Task.attemptUpdateAndRetrieve), null, License.License_Task.TaskType.AttemptUpdateAndRetrieve);
          taskData.@async = false;
          taskData.userInteractive = userInteractive;
          taskData.forceSync = forceRefreshFromWeb;
          task.runTask(taskData);

          // Returning here skips the stopwatch restart, so the next call runs the license task
          // again. Until a run succeeds, the last stored settings are returned, which start with
          // enabled false.
          if(taskData.licenseDatayncObj == null) return integrationSettingsRemote;

          // Create integration settings object
          integrationSettingsRemote.enabled = (taskData.licenseDatayncObj.FhirServerIntegrationEnabledRemote && taskData.licenseDatayncObj.FhirServerIntegrationOrganizationId.HasValue && taskData.licenseDatayncObj.FhirServerIntegrationOrganizationId > 0 && !String.IsNullOrEmpty(taskData.licenseDatayncObj.FhirServerIntegrationTenantId) && !String.IsNullOrEmpty(taskData.licenseDatayncObj.FhirServerIntegrationApiUserUsername) && !String.IsNullOrEmpty(taskData.licenseDatayncObj.FhirServerIntegrationApiUserPassword));

          integrationSettingsRemote.organizationId = taskData.licenseDatayncObj.FhirServerIntegrationOrganizationId;
          integrationSettingsRemote.tenantId = taskData.licenseDatayncObj.FhirServerIntegrationTenantId;
          integrationSettingsRemote.apiUserUsername = taskData.licenseDatayncObj.FhirServerIntegrationApiUserUsername;
          integrationSettingsRemote.apiUserPassword = taskData.licenseDatayncObj.FhirServerIntegrationApiUserPassword;
        }
        if(integrationSettingsRemote_check_sw == null) integrationSettingsRemote_check_sw = new Stopwatch();
        integrationSettingsRemote_check_sw.Restart();
      }
      // The same settings instance is returned every time and its fields are overwritten on
      // refresh, so a caller holding it sees later changes.
      return integrationSettingsRemote;
    }
    #endregion
    #endregion
  }

  /// <summary>
  /// Holds the remote integration settings; the parameterless constructor starts disabled with
  /// every field null.
  /// </summary>
  public class FhirServer_IntegrationSettings {
    public bool enabled = false;

    public long? organizationId = null;
    public string tenantId = null;
    public string apiUserUsername = null;
    public string apiUserPassword = null;

    public FhirServer_IntegrationSettings() { }

    public FhirServer_IntegrationSettings(bool enabled, long organizationId, string tenantId, string apiUserUsername, string apiUserPassword) {
      this.enabled = enabled;
      this.organizationId = organizationId;
      this.tenantId = tenantId;
      this.apiUserUsername = apiUserUsername;
      this.apiUserPassword = apiUserPassword;
    }
  }
}
