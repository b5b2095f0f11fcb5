/*
 * Sends log messages to log4net, configured from the log4net section of the given file, and falls
 * back to log4net's basic console setup when that file configures nothing; Info and Error forward
 * to the one logger named MDA.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 以 log4net 记录日志, 配置取自给定配置文件中的 log4net 节; 文件中没有该节时输出到控制台
    /// </summary>
    public class log4netLoggingService : ILoggingService
    {
        private readonly ILog log;

        public log4netLoggingService(string configPath)
        {
            XmlConfigurator.Configure(new FileInfo(configPath));
            // Configure on a file without a log4net section leaves the repository unconfigured, so
            // this check is what brings in the console fallback.
            if (!LogManager.GetRepository().Configured)
                BasicConfigurator.Configure();
            log = LogManager.GetLogger("MDA");
        }

        public void Info(object message)
        {
            log.Info(message);
        }

        public void Error(object message, Exception exception)
        {
            log.Error(message, exception);
        }
    }
}
