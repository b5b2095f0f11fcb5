/*
 * Lets install tooling find the service through RunInstaller(true) and register it to run under
 * the LocalSystem account.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace MDA.Service
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        public ProjectInstaller()
        {
            process = new ServiceProcessInstaller();
            process.Account = ServiceAccount.LocalSystem;
            service = new ServiceInstaller();
            // Must match the ServiceName set in the ModelService constructor, or the installed
            // entry and the running service will not correspond.
            service.ServiceName = "iModel.Service";
            Installers.Add(process);
            Installers.Add(service);
        }
    }
}
