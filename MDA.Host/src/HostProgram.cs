/*
 * Hosts the installed service in a console: it opens the service executable's configuration,
 * points logging at that config file, starts the web environment with the parsed arguments, and
 * closes it once input arrives.
 */
using System;
using System.Configuration;
using System.IO;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace MDA.Host
{
    class HostProgram
    {
        static void Main(string[] args)
        {
            System.Configuration.Configuration exeConfig;
            try
            {
                exeConfig = ConfigurationManager.OpenExeConfiguration(Path.Combine(PathService.InstallPath,
                                                                                   @"bin\MDA.Service.exe"));
                ServiceManager.LoggingService = new log4netLoggingService(exeConfig.FilePath);
                var commandLineParams = new CommandLineParams(args);
                CloudAppEnv.WebInit(exeConfig, commandLineParams);
            }
            catch (Exception e)
            {
                Console.WriteLine(Path.Combine(PathService.InstallPath, @"Bin\MDA.Service.exe"));
                Console.WriteLine(e.Message);
                Console.ReadKey();
                // Rethrowing keeps the original stack trace, and happens only after a key press,
                // so the message stays visible.
                throw;
            }
            // WebClose is reached only when startup succeeded.
            Console.Read();
            CloudAppEnv.WebClose();
        }
    }
}
