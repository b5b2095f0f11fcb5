using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Server
{
    /// <summary>
    /// Starts the server as MDA.Host does (CloudAppEnv.WebInit with Bin/MDA.Service.exe.config) on a free loopback
    /// port, in an application domain of its own, so that this domain can be the client.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly AppDomain domain;
        private readonly ServerRunner runner;

        public string Url { get; private set; }

        public string InstallPath { get; private set; }

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port;

            string bin = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), "Bin");
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(bin, "MDA.Service.exe.config")
            };
            domain = AppDomain.CreateDomain("MDA server", null, setup);
            runner = (ServerRunner)domain.CreateInstanceAndUnwrap(typeof(ServerRunner).Assembly.FullName, typeof(ServerRunner).FullName);
            runner.Start(Path.Combine(bin, "MDA.Service.exe"), Url + "/");
            InstallPath = runner.InstallPath;
        }

        /// <summary>Builds the client-file manifest as the server manager does.</summary>
        public void BuildClientFiles()
        {
            runner.BuildClientFiles();
        }

        /// <summary>Packs the client files and builds their manifest as the server manager does.</summary>
        public void CompressClientFiles()
        {
            runner.CompressClientFiles();
        }

        /// <summary>Logs in to this server as admin in section Main; the client's session ends when it is disposed.</summary>
        public AppEnvClient LoginAdmin()
        {
            return AppEnvClient.Login(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), new LoginInfo
            {
                ServerURL = Url,
                ProtocalType = MDProtocolType.BasicHttpBinding,
                SectName = "Main",
                User_No = "admin",
                Password = "admin",
                ComputerName = "localhost"
            });
        }

        /// <summary>The ids of the sessions that the server holds.</summary>
        public Guid[] SessionIDs
        {
            get { return runner.SessionIDs; }
        }

        public void Dispose()
        {
            // The domain is not unloaded: aborting the threads that Mono's WCF leaves in it can hang the process;
            // it ends with the test run.
            runner.Stop();
        }
    }

    public class ServerRunner : MarshalByRefObject
    {
        public void Start(string serviceExe, string hostAddress)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(serviceExe);
            ServiceManager.LoggingService = new log4netLoggingService(config.FilePath);
            CloudAppEnv.WebInit(config, new CommandLineParams(new[] { "-HostAddress=" + hostAddress }));
        }

        public string InstallPath
        {
            get { return PathService.InstallPath; }
        }

        public void BuildClientFiles()
        {
            new DownloadServices().BuildFiles(1);
        }

        public void CompressClientFiles()
        {
            new DownloadServices().CompressClientFiles();
        }

        public Guid[] SessionIDs
        {
            get { return new List<Guid>(SessionService.GetSessions().Keys).ToArray(); }
        }

        public void Stop()
        {
            CloudAppEnv.WebClose();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
