using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Eppointment
{
    /// <summary>
    /// Installs CrystalEppointmentSync as a Windows service named after its exe, run as LocalSystem
    /// and started automatically.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;

            ServiceInstaller serviceInstaller = new ServiceInstaller();
            serviceInstaller.ServiceName = CrystalEppointmentSync.servicename;
            serviceInstaller.DisplayName = CrystalEppointmentSync.servicename;
            serviceInstaller.Description = CrystalEppointmentSync.serviceVersionDisplayName();
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.Add(processInstaller);
            Installers.Add(serviceInstaller);
        }
    }
}
