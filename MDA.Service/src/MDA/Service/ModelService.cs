/*
 * Runs as a Windows service that, on start, loads the service executable's configuration, sets up
 * log4net logging from that file, parses the start arguments and initializes CloudAppEnv from
 * them. On stop it closes CloudAppEnv. IsOpened records whether initialization finished, so
 * closing happens only after a successful start.
 */
using System.Configuration;
using System.IO;
using System.ServiceProcess;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace MDA.Service
{
    public class ModelService : ServiceBase
    {
        private bool m_IsOpened = false;
        public bool IsOpened { get { return m_IsOpened; } set { m_IsOpened = value; } }
        private string[] m_Args;
        public string[] Args { get { return m_Args; } set { m_Args = value; } }

        public static void Main(string[] args)
        {
            ServiceBase.Run(new ModelService(args));
        }

        public ModelService(string[] args)
        {
            this.ServiceName = "iModel.Service";
            Args = args;
        }

        protected override void OnStart(string[] args1)
        {
            // A start while still open first closes the earlier environment so that it is not
            // initialized twice.
            if (IsOpened) DoClose();

            // OpenExeConfiguration loads the .config file belonging to the executable at
            // InstallPath\Bin, not necessarily the running process's own.
            Configuration config = ConfigurationManager.OpenExeConfiguration(Path.Combine(PathService.InstallPath, "Bin\\MDA.Service.exe"));
            ServiceManager.LoggingService = new log4netLoggingService(config.FilePath);

            CommandLineParams par = new CommandLineParams(args1);

            CloudAppEnv.WebInit(config, par);
            // Set only after WebInit returns; if WebInit throws, this stays false and OnStop skips
            // closing.
            IsOpened = true;
        }

        private void DoClose()
        {
            CloudAppEnv.WebClose();
        }

        protected override void OnStop()
        {
            if (IsOpened) DoClose();
        }
    }
}
