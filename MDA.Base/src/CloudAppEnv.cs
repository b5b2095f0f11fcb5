/*
 * Starts and stops the server-side application environment. WebInit moves the shared AppEnv state
 * to Starting and runs system and regular initialisation. It then opens one WCF service host for
 * each configured service under a base address and loads the app, section, database and
 * application definitions from the user database. Last, it logs in a system session and switches
 * to Running. Any startup failure runs WebClose and rethrows. SafeWebClose waits out a start or
 * stop that is in progress, and the current session is stored per thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.IO;
using Microsoft.Win32;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System.Threading;
using System.Windows.Forms;
using System.Data;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 应用程序环境
    /// </summary>
    public class CloudAppEnv : AppEnv
    {
        private static DBServerInfoForServer s_Server;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="config">配置文件</param>
        internal CloudAppEnv(System.Configuration.Configuration config)
            : base(config)
        {
        }

        /// <summary>
        /// Web环境初始化
        /// </summary>
        /// <param name="config"></param>
        public static void WebInit(System.Configuration.Configuration config, CommandLineParams CommandLineArgs)
        {
            // Stored first because the HostAddress, ServerTitle and AppID lookups below all read
            // AppEnv.CommandLineArgs.
            AppEnv.CommandLineArgs = CommandLineArgs;
            AppEnv.SetState(AppEnvState.Starting);
            try
            {
                TUtility.CheckSQLiteInstall(PathService.ClientDllPath);
                CloudAppEnv aEnv = new CloudAppEnv(config);
                AppConst.IsClientSide = false;
                //系统级属性设定
                aEnv.SysInit();
                aEnv.Init();

                ServiceModelSectionGroup sectionGroup = config.GetSectionGroup("system.serviceModel") as ServiceModelSectionGroup;
                string address = null;
                //命令行上有设定
                address = AppEnv.CommandLineArgs.GetParam("HostAddress");
                if (string.IsNullOrEmpty(address))
                    address = config.AppSettings.Settings["HostAddress"].Value;
                AppConst.ServerTitle = AppEnv.CommandLineArgs.GetParam("ServerTitle");
                if (string.IsNullOrEmpty(AppConst.ServerTitle))
                    AppConst.ServerTitle = config.AppSettings.Settings["ServerTitle"].Value;

                // AppID defaults to 10 when absent; a non-numeric value makes int.Parse throw,
                // which reaches the catch below and closes the environment.
                int appID = 0;
                string AppNum = AppEnv.CommandLineArgs.GetParam("AppID");
                if (string.IsNullOrEmpty(AppNum))
                    appID = 10;
                else
                    appID = int.Parse(AppNum);
                // Guarantees a separator, because InitHost appends the service type name and "/"
                // to this string, e.g. base "x" gives "x/" and type Foo gives "x/Foo/".
                if (!address.EndsWith("/"))
                    address += "/";
                aEnv.InitHost(sectionGroup, address);

                // The first connection uses the user database connection string as is, only to
                // read the app database and section definitions.
                ConnectionStringSettings connSetting = config.ConnectionStrings.ConnectionStrings[DBDefine.UserDBName];
                string connstr = connSetting.ConnectionString;
                TConnection connection = ConnectionService.GetConnection(DatabaseType.Default, connstr);
                DataTable AppDBDefineTable;
                try
                {
                    AppDBDefine.Load(DBHelper.ExecuteTable(connection, "select * from mymda_AppDB"));
                    AppDBDefineTable = DBHelper.ExecuteTable(connection, "select * from mymda_Section");
                    SectionDefine.Load(AppDBDefineTable);
                }
                finally
                {
                    if (connection != null)
                        connection.Dispose();
                }

                // The database named by app database entry 1 is opened next, so the entry must
                // exist in the mymda_AppDB rows just loaded.
                string dbName = AppDBDefine.GetByID(1, true).Name;
                connection = new TConnection(DatabaseType.Default, connstr, dbName);
                try
                {
                    DBDefine.Load(DBHelper.ExecuteTable(connection, "select * from mdDB"));
                    AppDefine.Init(DBHelper.ExecuteTable(connection, "select * from mdApp"));
                    // AssignCurrent picks appID from the definitions loaded by Init, so the order
                    // of these two calls matters.
                    AppDefine.AssignCurrent(appID);
                }
                finally
                {
                    if (connection != null)
                        connection.Dispose();
                }
                DBCacheService.Init();
                SessionService.SystemLogin();
                aEnv.EnvServer = MDEntityServer.Build(EntityDefine.GetByName("mymda_AppEnv", true));
                // Running is set only after the cache, system login and EnvServer have all
                // succeeded.
                AppEnv.SetState(AppEnvState.Running);
                LoggingService.InfoFormatted("{0} Running at {1}", AppConst.ServerTitle, address);
            }
            catch(Exception)
            {
                WebClose();
                // A bare throw rethrows with the original stack trace after cleanup.
                throw;
            }
        }

        /// <summary>
        /// web环境关闭
        /// </summary>
        public static void WebClose()
        {
            // When no CloudAppEnv is current, e.g. startup failed before the environment was
            // built, only the state is reset.
            CloudAppEnv aEnv = AppEnv.FCurrent as CloudAppEnv;
            if (aEnv == null)
            {
                AppEnv.SetState(AppEnvState.Stopped);
                return;
            }
                
            SessionService.SystemLogout();
            AppEnv.DisposeEnv();
            aEnv.CloseHost();
            aEnv.Dispose();
            DBDefine.Clear();
            AppEnv.SetState(AppEnvState.Stopped);
            LoggingService.InfoFormatted("{0} Stopped", AppConst.ServerTitle);
        }

        /// <summary>
        /// 关闭主机
        /// </summary>
        private void CloseHost()
        {
            // HostList is null when InitHost never ran.
            if (HostList == null) return;
            foreach (ServiceHost host in HostList)
            {
                host.Close();
            }
        }

        /// <summary>
        /// 初始化主机
        /// </summary>
        /// <param name="sectionGroup">分区</param>
        /// <param name="Address">ip地址</param>
        private void InitHost(ServiceModelSectionGroup sectionGroup, string Address)
        {
            // Each service element name is resolved as a type in assembly MDA.Base and throws if
            // not found; a host is added to HostList only after Open succeeds.
            HostList = new List<ServiceHost>();
            Type type;
            Uri HostAdress;
            MDServiceHost host;
            foreach (ServiceElement service in sectionGroup.Services.Services)
            {
                type = Type.GetType(service.Name + ",MDA.Base", true);
                HostAdress = new Uri(Address + type.Name + "/");
                host = new MDServiceHost(type, HostAdress);
                host.LoadConfigurationSection(service);
                host.Open();
                HostList.Add(host);
                LoggingService.InfoFormatted("Service {0} Started state = {1}", type.Name, host.State);
            }
        }

        /// <summary>
        /// 系统级初始化
        /// </summary>
        public override void SysInit()
        {
            // Set before base.SysInit so that code run from the base sees this environment.
            AppEnv.Current = this;

            TUtility.IsRuntime = true;

            DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            TUtility.DebugMode = true;
            AppEnv.IsDesigning = true;
            FKeepLiveTime = 10;
            base.SysInit();
        }

        public override DBServerInfo DBServer
        {
            get
            {
                // Created lazily once and kept in a static field, so it is shared by every
                // CloudAppEnv instance.
                if (s_Server == null)
                {
                    s_Server = new DBServerInfoForServer();
                }
                return s_Server;
            }
        }

        /// <summary>
        /// app config在服务器的虚拟实体
        /// </summary>
        public MDEntityServer EnvServer { get; set; }

        /// <summary>
        /// 服务主机
        /// </summary>
        public List<ServiceHost> HostList { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            SysTraceMode = true;
            base.Init();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (EnvServer != null)
            {
                EnvServer.Dispose();
                EnvServer = null;
            }
        }

        protected override bool IsTraceMode()
        {
            // Tracing needs both the system trace flag and the current thread's session trace
            // flag.
            return this.FSysTraceMode && 
                Session.TraceMode;
        }

        /// <summary>
        /// ThreadStatic gives each thread its own session; the setter also updates the base
        /// property.
        /// </summary>
        [ThreadStatic]
        private static SessionInfo s_Context;
        /// <summary>
        /// 当前会话
        /// </summary>
        public override SessionInfo Session
        {
            get
            {
                return s_Context;
            }
            protected set
            {
                base.Session = value;
                s_Context = value;
            }
        }

        /// <summary>
        /// 保证服务安全关闭
        /// </summary>
        public static void SafeWebClose()
        {
            // Loops until Stopped: Starting or Stopping sleeps 50 ms and rechecks, while Running
            // or any other state calls WebClose, which ends by setting Stopped.
            while (true)
            {
                if (AppEnv.State == AppEnvState.Stopped)
                    return;

                switch (AppEnv.State)
                {
                    case AppEnvState.Starting:
                    case AppEnvState.Stopping:
                        {
                            Thread.Sleep(50);
                            break;
                        }
                    case AppEnvState.Running:
                    default:
                        WebClose();
                        break;
                }
            }
        }
    }
}
