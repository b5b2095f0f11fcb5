using System;
using System.Configuration;
using System.Threading;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 客户端应用环境: logs in to the server over WCF, holds the client's session, keeps it alive and
    /// loads the metadata cache from the server.
    /// </summary>
    public class AppEnvClient : AppEnv
    {
        private Timer keepLiveTimer;

        public AppEnvClient(Configuration config)
            : base(config)
        {
        }

        public static new AppEnvClient Current
        {
            get { return AppEnv.Current as AppEnvClient; }
        }

        /// <summary>
        /// 服务器是否处于设计状态
        /// </summary>
        public bool ServerDesignMode
        {
            get { return AppEnv.IsDesigning; }
        }

        /// <summary>
        /// 登录: connects to the server that loginInfo names, logs in (or takes the session already opened that its
        /// SessionID names), takes the session and downloads the metadata cache. A refused login throws with the server's message.
        /// </summary>
        public static AppEnvClient Login(Configuration config, LoginInfo loginInfo)
        {
            WCFServicesEnv.InitConnection(loginInfo.ServerURL, loginInfo.ProtocalType);
            if (loginInfo.SessionID == Guid.Empty)
                using (ILoginServer server = new ProxyBuild<ILoginServer>("LoginServer").GetProxyService())
                    loginInfo = server.Login(loginInfo);
            if (loginInfo.SessionID == Guid.Empty)
                throw new MDAException(loginInfo.Message ?? "登录失败");

            AppEnvClient env = new AppEnvClient(config);
            AppConst.IsClientSide = true;
            // 运行期: entities build their plugins from the client libraries of the apps (AssemblyDefine, SocketProvider)
            TUtility.IsRuntime = true;
            AppEnv.Current = env;
            ClientSessionInfo session;
            using (ISessionServer server = new ProxyBuild<ISessionServer>("SessionServer").GetProxyService())
                session = server.GetSessionInfo(loginInfo);
            session.AdjustTime();
            env.Session = session;
            DBCacheService.Init();
            // the databases of the model (their sections), as the server loads them at its start, from the model cache
            DBDefine.Load(DBHelper.ExecuteTable(DBCacheService.GetConnnection(1, "mdDB"), "select * from mdDB"));
            AppEnv.SetState(AppEnvState.Running);
            int period = (int)(session.KeepLiveTime * 30000);
            if (period > 0)
                env.keepLiveTimer = new Timer(o => env.KeepLive(), null, period, period);
            return env;
        }

        /// <summary>
        /// 保持连接
        /// </summary>
        public void KeepLive()
        {
            using (ISessionServer server = new ProxyBuild<ISessionServer>("SessionServer").GetProxyService())
                server.KeepLive(SessionID);
        }

        /// <summary>
        /// 检查连接: throws when the server no longer knows the session.
        /// </summary>
        public void CheckConnect()
        {
            using (ISessionServer server = new ProxyBuild<ISessionServer>("SessionServer").GetProxyService())
                if (!server.IsLive(SessionID))
                    throw new MDAException("连接 {0}已经失效请重新登入", SessionID);
        }

        protected override void OnDispose()
        {
            if (keepLiveTimer != null)
                keepLiveTimer.Dispose();
            using (ILoginServer server = new ProxyBuild<ILoginServer>("LoginServer").GetProxyService())
                server.Logout(SessionID);
            AppEnv.SetState(AppEnvState.Stopped);
            base.OnDispose();
        }
    }
}
