using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace ServiceTesterStart
{
    static class Program
    {
        /// <summary>
        /// ServiceTester.exe Hl7|Updater|ServiceMonitor: runs that service of the office (the HL7 sync, the update sync or
        /// the service monitor) in the ServiceTester window under the service's application info; Start starts it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            RensaFen.ServiceType type = (RensaFen.ServiceType)Enum.Parse(typeof(RensaFen.ServiceType), args.Length > 0 ? args[0] : "Hl7", true);
            if (type == RensaFen.ServiceType.Hl7)
                RensaFen.setAppInfo(RensaFen.Application.Hl7LocalService, RensaFen.ApplicationSourceType.Hl7Service, RensaFen.WindowsApplicationType.Service, RensaFen.hl7LocalServiceName, RensaFen.hl7LocalServiceVersion, RensaFen.hl7LocalServiceVersionNumber);
            else if (type == RensaFen.ServiceType.Updater)
                RensaFen.setAppInfo(RensaFen.Application.UpdaterService, RensaFen.ApplicationSourceType.UpdaterService, RensaFen.WindowsApplicationType.Service, RensaFen.updaterServiceName, RensaFen.updaterServiceVersion, RensaFen.updaterServiceVersionNumber);
            else
                RensaFen.setAppInfo(RensaFen.Application.MonitorService, RensaFen.ApplicationSourceType.MonitorService, RensaFen.WindowsApplicationType.Service, RensaFen.monitorServiceName, RensaFen.monitorServiceVersion, RensaFen.monitorServiceVersionNumber);
            Application.Run(new ServiceTester(type));
        }
    }
}
