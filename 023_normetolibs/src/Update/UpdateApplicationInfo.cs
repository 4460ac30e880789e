/*
 * Keeps the update state for a fixed set of applications on this host, with one cached shared
 * instance per application and two cached lists built from those instances. An instance holds no
 * lookup data until init runs. init first calls refreshUpdateHistory, which loads this host's
 * location record for the application and picks an UpdateInfo, either by a direct version query or
 * by walking update group memberships. It then calls checkIsInstalled, which tests the service or
 * application and stores the exe path. stop, uninstall, install and start then branch on the
 * Windows application type: services go through NORMETOWindowsService, while applications mostly
 * return true without doing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using normeto.opti.utilities;

using static normeto.opti.utilities.RensaFen;


namespace normeto.libs.Update {
  public class UpdateApplicationInfo : ApplicationInfo {

    #region static

    /// <summary>
    /// Each cached instance or list below has three fields: an init flag, its own lock object and
    /// the cached value. The getters check the flag before and after taking the lock and set it
    /// only after the value is assigned, so each value is built at most once.
    /// </summary>
    private static bool updaterAppInfoList_isInit                    = false;
    private static readonly Object updaterAppInfoList_lockObj        = new Object();
    private static List<UpdateApplicationInfo> updaterAppInfoList   = null;

    private static bool installerAppInfoList_isInit                  = false;
    private static readonly Object installerAppInfoList_lockObj      = new Object();
    private static List<UpdateApplicationInfo> installerAppInfoList = null;

    private static bool gartelixAppUpdateAppInfo_isInit             = false;
    private static readonly Object gartelixAppUpdateAppInfo_lockObj = new Object();
    private static UpdateApplicationInfo gartelixAppUpdateAppInfo  = null;

    private static bool quickBooksOnlineAppUpdateAppInfo_isInit             = false;
    private static readonly Object quickBooksOnlineAppUpdateAppInfo_lockObj = new Object();
    private static UpdateApplicationInfo quickBooksOnlineAppUpdateAppInfo   = null;

    private static bool hl7LocalServiceUpdateAppInfo_isInit           = false;
    private static readonly Object hl7LocalServiceUpdateAppInfo_lockObj = new Object();
    private static UpdateApplicationInfo hl7LocalServiceUpdateAppInfo = null;

    private static bool updaterServiceUpdateAppInfo_isInit           = false;
    private static readonly Object updaterServiceUpdateAppInfo_lockObj = new Object();
    private static UpdateApplicationInfo updaterServiceUpdateAppInfo = null;

    private static bool monitorServiceAppInfo_isInit                 = false;
    private static readonly Object monitorServiceAppInfo_lockObj     = new Object();
    private static UpdateApplicationInfo monitorServiceUpdateAppInfo = null;

    /// <summary>
    /// The list holds the same shared instances that the single getters return, so state set on an
    /// instance through init is also seen through the list. Entries are added GarteLix first, then
    /// the HL7 local service.
    /// </summary>
    public static List<UpdateApplicationInfo> UpdaterAppInfoList() {
      if (!updaterAppInfoList_isInit) {
        lock (updaterAppInfoList_lockObj) {
          if (!updaterAppInfoList_isInit) {
            ValneVo.Add(ref updaterAppInfoList, GartelixAppUpdateAppInfo());                
            ValneVo.Add(ref updaterAppInfoList, Hl7LocalServiceUpdateAppInfo());
            updaterAppInfoList_isInit = true;
          }
        }
      }
      return updaterAppInfoList;
    }
    /// <summary>
    /// Holds both entries of the updater list plus the updater and monitor services.
    /// QuickBooksOnline is in neither list and can be reached only through its own getter.
    /// </summary>
    public static List<UpdateApplicationInfo> InstallerAppInfoList() {
      if (!installerAppInfoList_isInit) {
        lock (installerAppInfoList_lockObj) {
          if (!installerAppInfoList_isInit) {            
            ValneVo.Add(ref installerAppInfoList, GartelixAppUpdateAppInfo());
            ValneVo.Add(ref installerAppInfoList, Hl7LocalServiceUpdateAppInfo());
            ValneVo.Add(ref installerAppInfoList, UpdaterServiceUpdateAppInfo());
            ValneVo.Add(ref installerAppInfoList, MonitorServiceUpdateAppInfo());
            installerAppInfoList_isInit = true;
          }
        }
      }
      return installerAppInfoList;
    }

    /// <summary>
    /// Created as an Application with no service name, and checkIsInstalled always reports GarteLix
    /// as installed.
    /// </summary>
    public static UpdateApplicationInfo GartelixAppUpdateAppInfo() {
      if (!gartelixAppUpdateAppInfo_isInit) {
        lock (gartelixAppUpdateAppInfo_lockObj) {
          if (!gartelixAppUpdateAppInfo_isInit) {
            gartelixAppUpdateAppInfo = new UpdateApplicationInfo(Application.GarteLix, WindowsApplicationType.Application, null);
            gartelixAppUpdateAppInfo_isInit = true;
          }
        }
      }
      return gartelixAppUpdateAppInfo;
    }

    public static UpdateApplicationInfo QuickBooksOnlineAppUpdateAppInfo() {
      if (!quickBooksOnlineAppUpdateAppInfo_isInit) {
        lock (quickBooksOnlineAppUpdateAppInfo_lockObj) {
          if (!quickBooksOnlineAppUpdateAppInfo_isInit) {
            quickBooksOnlineAppUpdateAppInfo = new UpdateApplicationInfo(Application.QuickBooksOnline, WindowsApplicationType.Application, null);         
            quickBooksOnlineAppUpdateAppInfo_isInit = true;
          }
        }
      }
      return quickBooksOnlineAppUpdateAppInfo;
    }

    public static UpdateApplicationInfo Hl7LocalServiceUpdateAppInfo() {
      if (!hl7LocalServiceUpdateAppInfo_isInit) {
        lock (hl7LocalServiceUpdateAppInfo_lockObj) {
          if (!hl7LocalServiceUpdateAppInfo_isInit) {
            // The service name given here is only the starting value; refreshUpdateHistory
            // replaces it with the location record's service name when that name is non-empty.
            hl7LocalServiceUpdateAppInfo = new UpdateApplicationInfo(Application.Hl7LocalService, WindowsApplicationType.Service, hl7LocalServiceName);
            hl7LocalServiceUpdateAppInfo_isInit = true;
          }
        }
      }
      return hl7LocalServiceUpdateAppInfo;
    }

    public static UpdateApplicationInfo UpdaterServiceUpdateAppInfo() {
      if (!updaterServiceUpdateAppInfo_isInit) {
        lock (updaterServiceUpdateAppInfo_lockObj) {
          if (!updaterServiceUpdateAppInfo_isInit) {
            updaterServiceUpdateAppInfo = new UpdateApplicationInfo(Application.UpdaterService, WindowsApplicationType.Service, updaterServiceName);
            updaterServiceUpdateAppInfo_isInit = true;
          }
        }
      }
      return updaterServiceUpdateAppInfo;
    }


    public static UpdateApplicationInfo MonitorServiceUpdateAppInfo() {
      if (!monitorServiceAppInfo_isInit) {
        lock (monitorServiceAppInfo_lockObj) {
          if (!monitorServiceAppInfo_isInit) {
            monitorServiceUpdateAppInfo = new UpdateApplicationInfo(Application.MonitorService, WindowsApplicationType.Service, monitorServiceName);
            monitorServiceAppInfo_isInit = true;
          }
        }
      }
      return monitorServiceUpdateAppInfo;
    }

    #endregion static

    /// <summary>
    /// Guards the per-instance fields below. The property getters, init, refreshUpdateHistory and
    /// checkIsInstalled take it, and C# locks are reentrant, so their nested calls on the same
    /// thread do not block.
    /// </summary>
    private readonly object lockObj = new object();

    // Set in checkIsInstalled():
    private bool? isInstalled;
    /// <summary>
    /// Set only for services; it stays null for applications.
    /// </summary>
    private string exePath;

    // Set in refreshUpdateHistory():
    private ApplicationLocation appLoc;
    private UpdateInfo updateInfo;
    private UpdateGroup updateGroup;
    private UpdateGroupMember updateGroupMember;

    #region get/set

    /// <summary>
    /// The first read runs checkIsInstalled, which sets the field before returning, so later reads
    /// return the cached result without checking again.
    /// </summary>
    public bool? IsInstalled {
      get {
        lock (lockObj) {
          if (!isInstalled.HasValue)
            checkIsInstalled();

          return isInstalled;
        }
      }
    }

    public string ExePath {
      get {
        lock (lockObj) {
          return exePath;
        }
      }
    }

    /// <summary>
    /// The only property with a setter. It lets a caller give install a location without running
    /// refreshUpdateHistory, and install fails for a service when this is null.
    /// </summary>
    public ApplicationLocation AppLoc {
      get {
        lock (lockObj) {
          return appLoc;
        }
      }
      set {
        lock (lockObj) {
          appLoc = value;
        }
      }
    }

    public UpdateInfo UpdateInfoProp {
      get {
        lock (lockObj) {
          return updateInfo;
        }
      }
    }

    public UpdateGroup UpdateGroup {
      get {
        lock (lockObj) {
          return updateGroup;
        }
      }
    }

    public UpdateGroupMember UpdateGroupMember {
      get {
        lock (lockObj) {
          return updateGroupMember;
        }
      }
    }
    #endregion get/set


    #region constructor

    /// <summary>
    /// Only passes the arguments to the base class and does no lookup, so the location, update and
    /// group fields stay null until init or refreshUpdateHistory runs.
    /// </summary>
    public UpdateApplicationInfo(Application application, WindowsApplicationType windowsApplicationType, string serviceName)
    : base(application, windowsApplicationType, serviceName) {
    }

    #endregion constructor


    #region override: Object

    /// <summary>
    /// The prefix makes the length non-zero, so every item is preceded by a comma. For example, a
    /// GarteLix application gives "normeto.libs.Update.UpdateApplicationInfo[, app(GarteLix),
    /// winAppType(Application)]". The exe path appears only after checkIsInstalled has run for a
    /// service.
    /// </summary>
    public override string ToString() {
      StringBuilder s = new StringBuilder();
      s.Append("normeto.libs.Update.UpdateApplicationInfo[");

      if (s.Length > 0) s.Append(", ");
      s.Append("app(").Append(app).Append(")");

      if (s.Length > 0) s.Append(", ");
      s.Append("winAppType(").Append(winAppType).Append(")");

      if (!string.IsNullOrEmpty(serviceName)) {
        if (s.Length > 0) s.Append(", ");
        s.Append("serviceName(").Append(serviceName).Append(")");
      }

      if (!string.IsNullOrEmpty(exePath)) {
        if (s.Length > 0) s.Append(", ");
        s.Append("exePath(").Append(exePath).Append(")");
      }

      s.Append("]");

      return s.ToString();
    }

    #endregion override: Object


    /// <summary>
    /// Refresh runs before the install check because refresh can replace serviceName, and the
    /// service check must look up the replaced name. If the work is cancelled between the two
    /// steps, isInstalled keeps its previous value.
    /// </summary>
    public void init(ThreadWrapper bwWrap, bool forceUpdate = false) {
      lock (lockObj) {
        if (ThreadWrapper.cancelled(bwWrap))
          return;

        refreshUpdateHistory(bwWrap, forceUpdate);

        if (ThreadWrapper.cancelled(bwWrap))
          return;

        checkIsInstalled();
      }
    }

    public void refreshUpdateHistory(ThreadWrapper bwWrap, bool forceUpdate) {
      lock (lockObj) {
        if (ThreadWrapper.cancelled(bwWrap))
          return;

        // Cleared before any query, so an application with no location record ends with all four
        // fields null rather than keeping values from an earlier call. A cancellation later in the
        // method can leave only some of them set.
        appLoc = null;
        updateInfo = null;
        updateGroup = null;
        updateGroupMember = null;

        ApplicationLocation.ListContainer appLocCont = new ApplicationLocation.ListContainer();
        // Selects location records for this host, application and type; only the first record
        // returned is used.
        appLocCont.select(NORMETOAdmin.getHostName(), app, winAppType, bwWrap);

        if (!NORMETOObjectListContainer_Base<ApplicationLocation>.NotNullOrEmpty(appLocCont)) // there is no history for this application/windowsApplicationtype
          return;

        appLoc = appLocCont.list[0];

        // The version defaults to 0 when the location record has none.
        Int64 curVer = 0;
        if (appLoc.versionNumber.HasValue)
          curVer = appLoc.versionNumber.Value;

        // If this is a service, it runs off its exe, not the host.exe, so use the service name for windowsservice from appLoc
        if (winAppType.Equals(WindowsApplicationType.Service) && !string.IsNullOrEmpty(appLoc.serviceName))
          serviceName = appLoc.serviceName;

        if (ThreadWrapper.cancelled(bwWrap))
          return;

        // if current and latest versions are the same, there's nothing available to be updated... unless forceUpdate is set
        UpdateInfo.ListContainer listCont = new UpdateInfo.ListContainer();
        // With forceUpdate the version argument is null, so the version does not filter the query.
        // Otherwise the installed version is passed. When an update is found, curVer moves to that
        // update's version, and the group search below queries against this new value.
        listCont.select(app, null, null, (forceUpdate) ? null : (Int64?)curVer, bwWrap);

        if (NORMETOObjectListContainer_Base<UpdateInfo>.NotNullOrEmpty(listCont)) {          
          updateInfo = listCont.list[0];          
          curVer = updateInfo.versionNumber.Value;
        }

        // Walks update group memberships for this application and the admin data's gartelixid.
        // Each pass passes the previous member's created time, so the next pass gets a further
        // member. The loop ends when no member is left or when a member's group has an UpdateInfo
        // for curVer.
        bool doLoop = true;
        UpdateGroupMember lastUGM = null;
        while (doLoop) {
          if (ThreadWrapper.cancelled(bwWrap))
            return;

          // Reset on every pass. If the loop ends because no member is left, both fields end null,
          // and updateInfo keeps the result of the direct query above.
          updateGroupMember = null;
          updateGroup = null;

          UpdateGroupMember.ListContainer manListCont = new UpdateGroupMember.ListContainer();
          manListCont.select(app, 
                             NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, 
                             (lastUGM == null)? (DateTime?)null: lastUGM.createdDateTime, 
                             bwWrap);

          if (NORMETOObjectListContainer_Base<UpdateGroupMember>.NotNullOrEmpty(manListCont))
            updateGroupMember = lastUGM = manListCont.list[0];
          else
            break;          

          if (ThreadWrapper.cancelled(bwWrap))
            return;

          UpdateGroup.ListContainer ugListCont = new UpdateGroup.ListContainer();
          ugListCont.select(app, updateGroupMember.groupTableNumber.Value, updateGroupMember.groupId.Value, bwWrap);

          // A member whose group is not found is skipped with continue. lastUGM has already
          // advanced, so the next pass does not fetch the same member again.
          if (NORMETOObjectListContainer_Base<UpdateGroup>.NotNullOrEmpty(ugListCont))
            updateGroup = ugListCont.list[0];
          else
            continue;

          if (ThreadWrapper.cancelled(bwWrap))
            return;

          listCont = new UpdateInfo.ListContainer();          
          listCont.select(app, updateGroup.sourceTableNumber, updateGroup.id, curVer, bwWrap);

          if (NORMETOObjectListContainer_Base<UpdateInfo>.NotNullOrEmpty(listCont)) {
            // Only a match here keeps updateGroupMember and updateGroup set; it replaces any
            // UpdateInfo found by the direct query.
            updateInfo = listCont.list[0];
            break;
          }
        }
      }

    }


    /// <summary>
    /// Starts from false. Among applications, only GarteLix counts as installed, so
    /// QuickBooksOnline always reports false. For a service, both the check and the exe path use
    /// the current serviceName. The result is logged and then returned.
    /// </summary>
    public bool checkIsInstalled() {
      lock (lockObj) {
        isInstalled = false;

        if (winAppType.Equals(WindowsApplicationType.Application)) {
          if (app.Equals(Application.GarteLix))
            isInstalled = true;
        }
        else if (winAppType.Equals(WindowsApplicationType.Service)) {
          isInstalled = NORMETOWindowsService.serviceExists(serviceName);

          // Save the exe path for later:
          exePath = NORMETOWindowsService.getPathForServiceExecutable(serviceName);
        }
        StringBuilder sb = new StringBuilder();
        sb.Append("UpdateApplicationInfo.checkIsInstalled(): ").Append(ToString())
          .Append(", isInstalled:").Append(isInstalled);
        NORMETOLog.printToLog(sb.ToString());

        return isInstalled.Value;
      }
    }


    /// <summary>
    /// GarteLix returns true without stopping anything, other applications return false, and a
    /// service is stopped by name.
    /// </summary>
    public bool stop(ref NORMETOErrorTracker errorTracker) {
      if (winAppType.Equals(WindowsApplicationType.Application)) {
        if (app.Equals(Application.GarteLix)) // can't know
          return true;
      }
      else if (winAppType.Equals(WindowsApplicationType.Service)) {
        return NORMETOWindowsService.stopService(serviceName, ref errorTracker); 
      }
      return false;
    }


    public bool uninstall(string logPath, ref NORMETOErrorTracker errorTracker, out bool? found) {
      // Same as the full overload, but never deletes the exe directory.
      return uninstall(logPath, false, ref errorTracker, out found);
    }
    /// <summary>
    /// found stays null unless the service branch runs. A non-installed target returns true.
    /// Because checkIsInstalled runs first, exePath is fresh before the uninstall and the optional
    /// delete use it.
    /// </summary>
    public bool uninstall(string logPath, bool delete, ref NORMETOErrorTracker errorTracker, out bool? found) {
      found = null;

      if (!checkIsInstalled())
        return true; // nothing to uninstall

      if (winAppType.Equals(WindowsApplicationType.Application)) {
        if (app.Equals(Application.GarteLix)) // can't know
          return true;
      }
      else if (winAppType.Equals(WindowsApplicationType.Service)) {
        bool rc = NORMETOWindowsService.uninstallService(serviceName, exePath, logPath, ref errorTracker, out found);
        // Deletes the folder that holds the service exe. The return value still comes only from
        // uninstallService, so a failed delete does not change it.
        if (delete && !string.IsNullOrEmpty(exePath)) {
          string exeDir = Path.GetDirectoryName(exePath);
          if (!string.IsNullOrEmpty(exeDir))
            RennoZa.delete(exeDir, true, 60000, ref errorTracker);
        }
        return rc;
      }
      return false;
    }

    /// <summary>
    /// An installed target, or any application, returns true. A service needs appLoc, set by
    /// refreshUpdateHistory or the AppLoc setter.
    /// </summary>
    public bool install(ref NORMETOErrorTracker errorTracker) {
      string msg = null;

      if (checkIsInstalled())
        return true; // nothing to install

      if (winAppType.Equals(WindowsApplicationType.Application)) {
        return true; // nothing to do
      }
      else if (winAppType.Equals(WindowsApplicationType.Service)) {
        bool err = false;
        // Each missing field is reported to the error tracker and the log on its own, so one call
        // can report several problems before the summary error below.
        if (appLoc == null) {
          msg = "normeto.libs.Update.UpdateApplicationInfo.install(...):Error: appLoc is null";
          NORMETOErrorTracker.addStr(errorTracker, msg);
          NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
          err = true;
        }
        else {
          if (string.IsNullOrEmpty(appLoc.path)) {
            msg = "normeto.libs.Update.UpdateApplicationInfo.install(...):Error: appLoc->path is null or empty";
            NORMETOErrorTracker.addStr(errorTracker, msg);
            NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            err = true;
          }
          if (string.IsNullOrEmpty(appLoc.exeFileName)) {
            msg = "normeto.libs.Update.UpdateApplicationInfo.install(...):Error: appLoc->exeFileName is null or empty";
            NORMETOErrorTracker.addStr(errorTracker, msg);
            NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            err = true;
          }
          if (string.IsNullOrEmpty(appLoc.exeFileExtension)) {
            msg = "normeto.libs.Update.UpdateApplicationInfo.install(...):Error: appLoc->exeFileExtension is null or empty";
            NORMETOErrorTracker.addStr(errorTracker, msg);
            NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            err = true;
          }
        }

        if (err) {
          msg = "normeto.libs.Update.UpdateApplicationInfo.install(...):Error: required data member is missing or invalid";
          NORMETOErrorTracker.addStr(errorTracker, msg);
          NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
          return false;
        }

        // Create pathToExe                  
        string pathToExe = Path.Combine(appLoc.path, appLoc.exeFileName + appLoc.exeFileExtension);

        return NORMETOWindowsService.installService(serviceName, pathToExe, ref errorTracker);
      }
      return false;
    }
    
    /// <summary>
    /// A service is started through restartService. Applications return true because there is
    /// nothing to start.
    /// </summary>
    public bool start(ref NORMETOErrorTracker errorTracker) {
      if (winAppType.Equals(WindowsApplicationType.Application)) {
        return true; // nothing to do
      }
      else if (winAppType.Equals(WindowsApplicationType.Service)) {
        return NORMETOWindowsService.restartService(serviceName, ref errorTracker);
      }
      return false;
    }
  } 
}
