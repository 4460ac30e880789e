/*
 * Manages Windows services. It finds the current process's service name and a service's executable
 * path through WMI, and checks existence and lists running services through ServiceController. It
 * filters running services by case-insensitive name prefixes and excluded substrings, and it
 * stops, restarts, installs and uninstalls services. Stop and restart first call
 * waitForPendingService, which polls until the service leaves any pending state. Most operations
 * log through NORMETOLog, append failures to a caller-supplied NORMETOErrorTracker passed by ref,
 * and report failure through false or null. Installation runs inside a temporary AppDomain through
 * the nested Serviceinstaller, and uninstallation can also kill processes named after the
 * executable.
 */
using System;
using System.Configuration.Install;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace normeto.opti.utilities
{
    public class NORMETOWindowsService
    {


        /// <summary>
        /// uses the running processes id to get the services name,  it is better to use ManagementObject
        /// </summary>
        /// <returns></returns>
        public static string GetThisServiceName()
        {
            // Stays null if WMI finds no service hosted by this process, such as when it runs as a
            // console program, or if the query throws.
            string serviceName = null;
            try
            {
                int processId = Process.GetCurrentProcess().Id;
                string query = "SELECT * FROM Win32_Service where ProcessId = " + processId;
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

                // A shared host process can run several services, so the loop keeps the first
                // non-empty Name. A null Name makes ToString throw, and the empty catch absorbs
                // it.
                foreach (ManagementObject srv in searcher.Get())
                {
                    serviceName = srv["Name"].ToString();
                    if (!string.IsNullOrEmpty(serviceName))
                    {
                        break;
                    }
                }
            }
            catch (Exception) { }

            // Turns an empty name into null so that callers only have to test for null.
            if (serviceName != null && serviceName.Equals(string.Empty)) serviceName = null;
            return serviceName;
        }


        public static string getPathForServiceExecutable(string serviceName)
        {
            StringBuilder buff = null;
            if (string.IsNullOrEmpty(serviceName))
            {
                buff = new StringBuilder();
                buff.Append("NORMETOWindowsService.getPathForServiceExecutable(...): serviceName parameter is null or empty, stopping");
                NORMETOLog.printToLog(buff.ToString(), Color.DarkRed);
                return null;
            }
            try
            {
                // The name sits inside a single-quoted WMI object path, so backslashes and single
                // quotes are escaped; for example, O'Svc becomes O\'Svc.
                string escapedName = serviceName.Replace("\\", "\\\\").Replace("'", "\\'");
                using (ManagementObject obj = new ManagementObject("Win32_Service.Name='" + escapedName + "'"))
                {
                    // Get loads the instance. A service that does not exist throws here; the catch
                    // logs it and the method returns null.
                    obj.Get();
                    var pathname = obj["PathName"].ToString();
                    // PathName wraps paths containing spaces in double quotes, and every quote is
                    // removed. A value like "C:\Program Files\A\a.exe" -x comes back as C:\Program
                    // Files\A\a.exe -x, with the arguments still appended.
                    if (!string.IsNullOrEmpty(pathname)) pathname = pathname.Replace("\"", string.Empty);
                    return pathname;
                }
            }
            catch (Exception ex)
            {
                buff = new StringBuilder();
                buff.Append("NORMETOWindowsService.getPathForServiceExecutable(...): failed to get exe path for service(").Append(serviceName)
                    .Append("), Exception: ").Append(ex.Message);
                if (ex.InnerException != null) buff.Append(", InnerException: ").Append(ex.InnerException.Message);
                NORMETOLog.printToLog(buff.ToString(), Color.DarkRed);
            }
            return null;
        }

        public static bool serviceExists(string serviceName)
        {
            // Convenience overload that discards the status.
            ServiceControllerStatus dummy;
            return serviceExists(serviceName, out dummy);
        }

        /// <summary>
        /// Constructing a ServiceController does not check that the service exists. Reading Status
        /// does check, and it throws for a service that is not installed, which the inner catch
        /// turns into false. The outer catch covers failures of construction or disposal. Whenever
        /// false is returned, status stays at Stopped.
        /// </summary>
        public static bool serviceExists(string serviceName, out ServiceControllerStatus status)
        {
            status = ServiceControllerStatus.Stopped;
            try
            {
                using (ServiceController ctrl = new ServiceController(serviceName))
                {
                    try
                    {
                        status = ctrl.Status;
                        return true;
                    }
                    catch (Exception)
                    {
                        //service not found
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs a service name with its display name and caches upper-case copies on first use for
        /// case-insensitive matching. A null name yields null and is not cached.
        /// </summary>
        public class ServiceInfo
        {
            private string serviceName;
            public string ServiceName { get { return serviceName; } }
            private string displayName;
            public string DisplayName { get { return displayName; } }
            private string serviceNameUpper;
            public string ServiceNameUpper
            {
                get
                {
                    if (serviceNameUpper == null)
                    {
                        if (serviceName == null) return null;
                        serviceNameUpper = serviceName.ToUpper();
                    }
                    return serviceNameUpper;
                }
            }
            private string displayNameUpper;
            public string DisplayNameUpper
            {
                get
                {
                    if (displayNameUpper == null)
                    {
                        if (displayName == null) return null;
                        displayNameUpper = displayName.ToUpper();
                    }
                    return displayNameUpper;
                }
            }


            /// <summary>
            /// Leaves both names null, so both upper-case properties return null.
            /// </summary>
            public ServiceInfo()
            {
            }

            public ServiceInfo(string serviceName, string displayName)
            {
                this.serviceName = serviceName;
                this.displayName = displayName;
            }
        }



        /// <summary>
        /// Returns name pairs for services whose status is Running. serviceList is only ever
        /// assigned through ValneVo.Add, so the method returns null when no service is running or
        /// enumeration throws. The finally block disposes every controller in the array, whether or
        /// not the loop completed.
        /// </summary>
        public static List<ServiceInfo> getRunningServices()
        {
            ServiceController[] services = null;
            try
            {
                List<ServiceInfo> serviceList = null;
                services = ServiceController.GetServices();
                foreach (ServiceController svc in services)
                {
                    if (svc.Status == ServiceControllerStatus.Running)
                    {
                        ValneVo.Add(ref serviceList, new ServiceInfo(svc.ServiceName, svc.DisplayName));

                        try
                        {
                            svc.Dispose();
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                    }
                }

                return serviceList;
            }
            catch (Exception)
            {
                //not able to find services
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(services))
                {
                    foreach (ServiceController svc in services)
                    {
                        try
                        {
                            svc.Dispose();
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on ServiceName only, not DisplayName, after upper-casing both the rules and the
        /// name. A running service qualifies if it starts with any prefix and contains none of the
        /// excluded strings. Example with prefix sql and exclusion agent: SQLWriter matches,
        /// SQLSERVERAGENT is rejected, and MSSQLSERVER fails the prefix test. Returns null when
        /// startsWithList is null or empty, no service is running, or nothing matches.
        /// </summary>
        public static List<ServiceInfo> getServicesWithNameLike(List<string> startsWithList, List<string> notContainsList)
        {
            if (!ValneVo.NotNullOrEmpty(startsWithList)) return null;

            List<string> startsWithList_Upper = null;
            foreach (string startsWithStr in startsWithList)
                ValneVo.Add(ref startsWithList_Upper, startsWithStr.ToUpper());

            List<string> notContainsList_Upper = null;
            if (ValneVo.NotNullOrEmpty(notContainsList))
            {
                foreach (string notContainsStr in notContainsList)
                    ValneVo.Add(ref notContainsList_Upper, notContainsStr.ToUpper());
            }

            List<ServiceInfo> svcInfoList = getRunningServices();
            if (!ValneVo.NotNullOrEmpty(svcInfoList)) return null;

            List<ServiceInfo> matchingSvcList = null;
            foreach (ServiceInfo info in svcInfoList)
            {
                // Skips unnamed entries before ServiceNameUpper is dereferenced, because for them
                // it would be null.
                if (string.IsNullOrEmpty(info.ServiceName)) continue;

                bool validMatch = false;
                foreach (string matchRule in startsWithList_Upper)
                {
                    if (info.ServiceNameUpper.StartsWith(matchRule))
                    {
                        validMatch = true;
                        break;
                    }
                }
                if (!validMatch) continue;//doesn't match any rule

                //now try to reject it if contains invalid string
                if (ValneVo.NotNullOrEmpty(notContainsList_Upper))
                {
                    foreach (string stringInvalid in notContainsList_Upper)
                    {
                        if (info.ServiceNameUpper.Contains(stringInvalid))
                        {
                            validMatch = false;
                            break;
                        }
                    }
                }
                if (!validMatch) continue;//should be rejected

                ValneVo.Add(ref matchingSvcList, info);
            }
            return matchingSvcList;
        }

        /// <summary>
        /// Applies the same prefix and exclusion rules as getServicesWithNameLike, but returns true
        /// at the first matching running service instead of building a list. Returns false when
        /// startsWithList is empty, no service runs, or none match.
        /// </summary>
        public static bool runningServiceExistsWithNameLike(List<string> startsWithList, List<string> notContainsList)
        {
            if (!ValneVo.NotNullOrEmpty(startsWithList)) return false;

            List<string> startsWithList_Upper = null;
            foreach (string startsWithStr in startsWithList)
                ValneVo.Add(ref startsWithList_Upper, startsWithStr.ToUpper());

            List<string> notContainsList_Upper = null;
            if (ValneVo.NotNullOrEmpty(notContainsList))
            {
                foreach (string notContainsStr in notContainsList)
                    ValneVo.Add(ref notContainsList_Upper, notContainsStr.ToUpper());
            }

            List<ServiceInfo> svcInfoList = getRunningServices();
            if (!ValneVo.NotNullOrEmpty(svcInfoList)) return false;

            foreach (ServiceInfo info in svcInfoList)
            {
                if (string.IsNullOrEmpty(info.ServiceName)) continue;

                bool validMatch = false;
                foreach (string matchRule in startsWithList_Upper)
                {
                    if (info.ServiceNameUpper.StartsWith(matchRule))
                    {
                        validMatch = true;
                        break;
                    }
                }
                if (!validMatch) continue;//doesn't match any rule

                //now try to reject it if contains invalid string
                if (ValneVo.NotNullOrEmpty(notContainsList_Upper))
                {
                    foreach (string stringInvalid in notContainsList_Upper)
                    {
                        if (info.ServiceNameUpper.Contains(stringInvalid))
                        {
                            validMatch = false;
                            break;
                        }
                    }
                }
                if (!validMatch) continue;//should be rejected

                return true;
            }
            return false;
        }

        /// <summary>
        /// Restarts each named service in list order. Each call gets its own throw-away error
        /// tracker, so failures are only logged. A null or empty list returns after the start log,
        /// without writing the end log.
        /// </summary>
        public static void restartServices(List<string> serviceNameList)
        {
            NORMETOLog.printToLog("Restarting Services (start)");
            if (!ValneVo.NotNullOrEmpty(serviceNameList)) return;

            foreach (string serviceName in serviceNameList)
            {
                NORMETOErrorTracker errorTracker = null;
                restartService(serviceName, ref errorTracker);
            }
            NORMETOLog.printToLog("Restarting Services (end)");
        }

        /// <summary>
        /// Waits out any pending state, stops the service unless it is Stopped, then starts it
        /// unless it is Running, waiting after each command. Returns true once the sequence
        /// completes, including when the service was already stopped and only needed starting.
        /// Failures are logged, added to errorTracker and leave the result false.
        /// </summary>
        public static bool restartService(string serviceName, ref NORMETOErrorTracker errorTracker)
        {
            bool restarted = false;
            string msg = null;

            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): start");
            if (string.IsNullOrEmpty(serviceName))
            {
                msg = "NORMETOWindowsService->restartService(): serviceName is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog(msg);
                NORMETOLog.printToLog("NORMETOWindowsService->restartService(): end");
                return restarted;
            }
            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): Service Name: " + serviceName);
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {

                    try
                    {
                        // Settles the service before sending Stop. Each waitForPendingService call
                        // sleeps at least one second, so a restart costs at least three seconds
                        // for a stopped service and four for a running one.
                        waitForPendingService(controller);

                        if (!controller.Status.Equals(ServiceControllerStatus.Stopped))
                        {
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): stopping service");
                            controller.Stop();
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): waiting for service to be Stopped");
                            waitForPendingService(controller);
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): service stopped");
                        }

                        // This call refreshes the status, so the Running check sees the outcome of
                        // the stop.
                        waitForPendingService(controller);
                        if (!controller.Status.Equals(ServiceControllerStatus.Running))
                        {
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): starting service");
                            controller.Start();
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): waiting for service to be Running");
                            waitForPendingService(controller);
                            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): service running");
                        }
                        restarted = true;
                    }
                    catch (Exception e)
                    {
                        // Catches Status reads on a service that does not exist, as well as
                        // failures of Stop or Start.
                        msg = "NORMETOWindowsService->restartService(): failed to restart service, Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, msg);
                        NORMETOLog.printToLog(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for exceptions that escape the inner block, such as from constructing or
                // disposing the controller.
                msg = "NORMETOWindowsService->restartService(): failed to restart service, Exception: " + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog(msg);
            }

            NORMETOLog.printToLog("NORMETOWindowsService->restartService(): end");
            return restarted;
        }

        /// <summary>
        /// Follows the same pattern as restartServices: each per-service tracker is discarded, and
        /// a null or empty list skips the end log.
        /// </summary>
        public static void stopServices(List<string> serviceNameList)
        {
            NORMETOLog.printToLog("Stopping Services (start)");
            if (!ValneVo.NotNullOrEmpty(serviceNameList)) return;

            foreach (string serviceName in serviceNameList)
            {
                NORMETOErrorTracker errorTracker = null;
                stopService(serviceName, ref errorTracker);
            }
            NORMETOLog.printToLog("Stopping Services (end)");
        }



        /// <summary>
        /// Returns true if the service is already Stopped, or if it reaches Stopped within 15
        /// seconds of Stop. Unlike restartService it waits with WaitForStatus, which throws
        /// System.ServiceProcess.TimeoutException once the limit passes. The inner catch logs that
        /// exception, and the result stays false.
        /// </summary>
        public static bool stopService(string serviceName, ref NORMETOErrorTracker errorTracker)
        {
            bool stopped = false;
            string msg = null;

            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): start");
            if (string.IsNullOrEmpty(serviceName))
            {
                msg = "NORMETOWindowsService->stopService():Error: serviceName is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog(msg);
                NORMETOLog.printToLog("NORMETOWindowsService->stopService(): end");
                return stopped;
            }
            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): Service Name: " + serviceName);
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {

                    try
                    {
                        waitForPendingService(controller);

                        if (!controller.Status.Equals(ServiceControllerStatus.Stopped))
                        {
                            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): stopping service");
                            controller.Stop();
                            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): waiting for service to be Stopped");
                            // The TimeSpan arguments are hours, minutes and seconds, so the limit
                            // is 15 seconds.
                            controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 15));
                            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): service stopped");
                        }

                        stopped = true;
                    }
                    catch (Exception e)
                    {
                        msg = "NORMETOWindowsService->stopService(): failed to stop service, Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, msg);
                        NORMETOLog.printToLog(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                msg = "NORMETOWindowsService->stopService(): failed to stop service, Exception: " + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog(msg);
            }

            NORMETOLog.printToLog("NORMETOWindowsService->stopService(): end");
            return stopped;
        }



        /// <summary>
        /// Uninstalls a service by name and, when exePath is given, kills processes named after its
        /// executable. found stays null for bad parameters and becomes false when the service does
        /// not exist, in which case the method returns before the end log. Otherwise found is true
        /// even if the uninstall failed. The result is true only when Uninstall succeeded and no
        /// step of the process cleanup failed.
        /// </summary>
        public static bool uninstallService(string serviceName, string exePath, string logPath, ref NORMETOErrorTracker errorTracker, out Nullable<bool> found)
        {
            found = null;
            NORMETOLog.printToLog("NORMETOWindowsService->uninstallService(): start");
            bool uninstalled = false;
            string msg = null;

            bool badParameter = false;
            // Both checks run before returning so that every missing parameter is reported,
            // followed by a summary message. exePath is optional.
            if (string.IsNullOrEmpty(serviceName))
            {
                msg = "NORMETOWindowsService->uninstallService(): serviceName is null or empty";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                badParameter = true;
            }
            if (string.IsNullOrEmpty(logPath))
            {
                msg = "NORMETOWindowsService->uninstallService(): logPath is null or empty";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                badParameter = true;
            }
            if (badParameter)
            {
                msg = "NORMETOWindowsService->uninstallService(): parameter is missing or invalid";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog("NORMETOWindowsService->uninstallService(): end");
                return uninstalled;
            }
            else if (!serviceExists(serviceName))
            {
                found = false;
                return false;
            }

            try
            {
                using (ServiceInstaller serviceInstaller = new ServiceInstaller())
                {
                    // The install log is written to logPath, and no command-line options are
                    // passed.
                    InstallContext Context = new InstallContext(logPath, null);
                    serviceInstaller.Context = Context;
                    serviceInstaller.ServiceName = serviceName;
                    // Removes the registration of the service named by ServiceName; no saved
                    // install state is supplied.
                    serviceInstaller.Uninstall(null);
                    uninstalled = true;
                }
            }
            catch (Exception ex)
            {
                msg = "NORMETOWindowsService->uninstallService(): failed to uninstall service, Exception: " + ex.Message;
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
            }

            found = true;
            if (!string.IsNullOrEmpty(exePath))
            {
                string procName = null;
                try
                {
                    // Process names carry no path or extension, so C:\svc\MyAgent.exe maps to
                    // MyAgent. Every running process with that name is killed, not only one
                    // started by the service.
                    procName = Path.GetFileNameWithoutExtension(exePath);
                }
                catch (Exception exPath)
                {
                    msg = "NORMETOWindowsService->uninstallService(): failed to get process name from exePath: " + exePath + ", Exception: " + exPath.Message;
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    uninstalled = false;
                }
                if (string.IsNullOrEmpty(procName))
                {
                    msg = "NORMETOWindowsService->uninstallService(): failed to get process name from exePath: " + exePath;
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    uninstalled = false;
                }
                Process[] hangingProcess = null;
                try
                {
                    hangingProcess = Process.GetProcessesByName(procName);
                }
                catch (Exception exMatch)
                {
                    msg = "NORMETOWindowsService->uninstallService(): failed retrieve hanging processes of the service, Exception: " + exMatch.Message;
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    uninstalled = false;
                }

                if (NORMETOArray.NotNullOrEmpty(hangingProcess))
                {
                    try
                    {
                        foreach (Process hproc in hangingProcess)
                        {
                            msg = "NORMETOWindowsService->uninstallService(): killing matching process, name: " + hproc.ProcessName;
                            NORMETOLog.printToLog(msg);
                            hproc.Kill();
                            // Waits in five-second rounds until the process reports that it has
                            // exited, logging each round, with no overall limit. A failed Kill or
                            // wait leaves the loop, so the remaining processes are not killed, and
                            // the catch below handles the exception.
                            do
                            {
                                msg = "NORMETOWindowsService->uninstallService(): waiting for process to end, name: " + hproc.ProcessName;
                                NORMETOLog.printToLog(msg);
                                hproc.WaitForExit(5000);
                            } while (!hproc.HasExited);
                            msg = "NORMETOWindowsService->uninstallService(): sucessfully killed process, name: " + hproc.ProcessName;
                            NORMETOLog.printToLog(msg, Color.DarkGreen);
                        }
                    }
                    catch (Exception ex)
                    {
                        msg = "NORMETOWindowsService->uninstallService(): failed to kill hanging process of the service, Exception: " + ex.Message;
                        NORMETOLog.printToLog(msg, Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref errorTracker, msg);
                        uninstalled = false;
                    }
                    finally
                    {
                        // Disposes every returned Process object whether or not killing succeeded,
                        // and ignores disposal errors.
                        if (NORMETOArray.NotNullOrEmpty(hangingProcess))
                        {
                            foreach (Process proc2 in hangingProcess)
                            {
                                try
                                {
                                    proc2.Dispose();
                                }
                                catch (Exception)
                                {
                                    //ignore
                                }
                            }
                        }
                    }
                }
                else
                {
                    msg = "NORMETOWindowsService->uninstallService(): did not find any matching processes to kill";
                    NORMETOLog.printToLog(msg, Color.DarkGoldenrod);
                }
            }
            else
            {
                msg = "NORMETOWindowsService->uninstallService(): exePath not included, so not attempting to kill process of service(" + serviceName + ")";
                NORMETOLog.printToLog(msg, Color.DarkGoldenrod);
            }

            NORMETOLog.printToLog("NORMETOWindowsService->uninstallService(): end");
            return uninstalled;
        }



        /// <summary>
        /// Requires a non-empty serviceName and an exeFilePath that names an existing file,
        /// reporting each problem before a summary. It then runs the executable's installer classes
        /// inside a temporary AppDomain. Returns true only when Install and Commit both complete.
        /// Exceptions, including those marshalled back from the other domain, are logged and added
        /// to errorTracker.
        /// </summary>
        public static bool installService(string serviceName, string exeFilePath, ref NORMETOErrorTracker errorTracker)
        {
            NORMETOLog.printToLog("NORMETOWindowsService->installService(): start");
            bool installed = false;
            string msg = null;

            bool badParameter = false;
            if (string.IsNullOrEmpty(serviceName))
            {
                msg = "NORMETOWindowsService->installService(): serviceName is null or empty";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                badParameter = true;
            }
            if (string.IsNullOrEmpty(exeFilePath))
            {
                msg = "NORMETOWindowsService->installService(): exeFilePath is null or empty";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                badParameter = true;
            }
            else
            {
                try
                {
                    if (!File.Exists(exeFilePath))
                    {
                        msg = "NORMETOWindowsService->installService(): exeFilePath does not exist";
                        NORMETOLog.printToLog(msg, Color.DarkRed);
                        NORMETOErrorTracker.addStr(ref errorTracker, msg);
                        badParameter = true;
                    }
                }
                catch (Exception exFile)
                {
                    msg = "NORMETOWindowsService->installService(): failed to check if exeFilePath exists, Exception: " + exFile.Message;
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, msg);
                    badParameter = true;
                }
            }

            if (badParameter)
            {
                msg = "NORMETOWindowsService->installService(): parameter is missing or invalid";
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
                NORMETOLog.printToLog("NORMETOWindowsService->installService(): end");
                return installed;
            }


            try
            {
                // The executable is loaded into this separate domain, so unloading the domain
                // afterwards releases it without leaving the assembly loaded in the current
                // domain.
                AppDomain ad2 = AppDomain.CreateDomain("TempDomain");

                // Serviceinstaller derives from MarshalByRefObject, so CreateInstanceAndUnwrap
                // returns a proxy and install executes inside TempDomain.
                Serviceinstaller tempDom =
                    (Serviceinstaller)ad2.CreateInstanceAndUnwrap(
                        typeof(Serviceinstaller).Assembly.FullName,
                        typeof(Serviceinstaller).FullName);

                installed = tempDom.install(serviceName, exeFilePath);

                AppDomain.Unload(ad2);
            }
            catch (Exception ex)
            {
                msg = "NORMETOWindowsService->installService(): failed to install service, Exception: " + ex.Message;
                NORMETOLog.printToLog(msg, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, msg);
            }


            NORMETOLog.printToLog("NORMETOWindowsService->installService(): end");
            return installed;
        }


        /// <summary>
        /// Created inside the temporary domain by installService; calls to it cross the domain
        /// boundary by reference.
        /// </summary>
        public class Serviceinstaller : MarshalByRefObject
        {
            public Serviceinstaller() { }

            /// <summary>
            /// AssemblyInstaller loads exeFilePath and runs the installer classes it contains.
            /// Install and Commit share one savedState dictionary, which carries state from the
            /// first step to the second. Exceptions propagate to installService, and the method
            /// returns true only after both steps finish.
            /// </summary>
            public bool install(string serviceName, string exeFilePath)
            {
                bool installed = false;
                using (var ai = new AssemblyInstaller(exeFilePath, null))
                {
                    System.Collections.IDictionary savedState = new System.Collections.Hashtable();
                    // Gives this run its own install context instead of one supplied by a caller.
                    ai.UseNewContext = true;

                    ai.Install(savedState);
                    ai.Commit(savedState);
                    installed = true;
                }

                return installed;
            }
        }

        /// <summary>
        /// Polls until the service is in none of the four pending states, with no upper limit on
        /// the total wait. The loop sleeps one second before every check of its condition, so even
        /// a settled service costs one second. A null controller returns at once.
        /// </summary>
        private static void waitForPendingService(ServiceController serviceCtrl)
        {
            if (serviceCtrl == null) return;
            bool pending = false;
            do
            {
                // ServiceController caches Status. Without Refresh the loop would keep seeing the
                // first value it read.
                serviceCtrl.Refresh();
                pending = serviceCtrl.Status.Equals(ServiceControllerStatus.ContinuePending)
                    || serviceCtrl.Status.Equals(ServiceControllerStatus.PausePending)
                    || serviceCtrl.Status.Equals(ServiceControllerStatus.StartPending)
                    || serviceCtrl.Status.Equals(ServiceControllerStatus.StopPending);
                Thread.Sleep(1000);
            } while (pending);
        }



    }
}
