/*
 * Keeps the application server's sessions in a locked in-memory dictionary keyed by session ID,
 * and mirrors that dictionary to a shared MemCacheService entry. When an ID is not in memory,
 * lookups fall back to a snapshot of the shared entry, which is loaded once, and copy any match
 * into memory. Every change sets IsStale, so the refresh callback rewrites the shared entry on its
 * next run. CheckSession checks expiry, renews the access time and makes the session current in
 * AppEnv. DoLogin and Logout depend on this before they run the session entity's Login and Logout
 * functions.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    public static class SessionService
    {
        private const string SessionEntityName = "mymda_Session_Manager";
        private const string SystemSessionEntityName = "mymda_Session_Manager";

        /// <summary>
        /// Session保存是在应用服务器中的，id为链接ID
        /// </summary>
        private static Dictionary<Guid, ServerSessionInfo> s_Sessions = new Dictionary<Guid, ServerSessionInfo>();

        /// <summary>
        /// Set by lookups, additions and removals; SaveSessionList writes the shared entry only
        /// while this is true, and then clears it.
        /// </summary>
        private static bool IsStale = false;
        /// <summary>
        /// Snapshot of the shared session dictionary. It is read from the cache only while it is
        /// null, then serves as the fallback for IDs missing from s_Sessions.
        /// </summary>
        private static Dictionary<Guid, ServerSessionInfo> Old_Sessions;

        static SessionService()
        {
            // Registers SaveSessionList with the cache refresh, so session changes marked by
            // IsStale are pushed to the shared entry on later runs.
            MemCacheService.AddRefresh(30, 10, SaveSessionList);
        }

        private static void SaveSessionList()
        {
            if (!IsStale)
                return;

            string key = "mymda_Session__All";
            lock (s_Sessions)
            {
                // 同步内存和共享数据
                if (Old_Sessions == null)
                {
                    Old_Sessions = MemCacheService.GetObject(true, key) as Dictionary<Guid, ServerSessionInfo>;
                    if (Old_Sessions == null)
                        Old_Sessions = new Dictionary<Guid, ServerSessionInfo>();
                }

                // Stores s_Sessions itself under the shared key, then clears IsStale while the
                // lock is still held.
                MemCacheService.Add(true, key, s_Sessions, -1, MemCacheItemOption.Storage);

                IsStale = false;
            }
        }

        public static Dictionary<Guid, ServerSessionInfo> GetSessions()
        {
            // Returns the live dictionary rather than a copy, so callers see later additions and
            // removals.
            return s_Sessions;
        }

        public static ServerSessionInfo GetSession(Guid SessionID)
        {
            if (SessionID == Guid.Empty)
                return null;

            // Even a plain lookup marks the list stale, so the next refresh writes the shared
            // entry again.
            IsStale = true;
            ServerSessionInfo result;
            lock (s_Sessions)
            {
                if (s_Sessions.TryGetValue(SessionID, out result))
                    return result;

                // 读取共享数据
                string key = "mymda_Session__All";

                if (Old_Sessions == null)
                {
                    Old_Sessions = MemCacheService.GetObject(true, key) as Dictionary<Guid, ServerSessionInfo>;
                    if (Old_Sessions == null)
                        Old_Sessions = new Dictionary<Guid, ServerSessionInfo>();
                }

                // A session found only in the shared snapshot is copied into s_Sessions, so later
                // lookups find it in memory; an unknown ID yields null.
                if (Old_Sessions.TryGetValue(SessionID, out result))
                {
                    s_Sessions[SessionID] = result;
                }
                return result;
            }
        }

        private static void DoAddSession(ServerSessionInfo Session)
        {
            lock (s_Sessions)
            {
                s_Sessions[Session.SessionID] = Session;
                IsStale = true;
            }
        }

        public static void SetSession(ServerSessionInfo Session)
        {
            if (Session.SessionID != Guid.Empty)
                DoAddSession(Session);
        }

        public static SessionInfo CheckSession(Guid SessionID)
        {
            SessionInfo result = GetSession(SessionID);

            if (result == null)
                throw new MDAException("连接信息(ID={0})不存在的,或者已经登出，请重新登陆", SessionID);

            if (result.ExpireTime < DateTime.Now)
            {
                // An expired session is removed before the exception is thrown, so it cannot be
                // looked up again.
                Kill(SessionID);
                throw new MDAException("链接{0}已经{1}分钟没有操作超时，已经不能使用，请请重新登陆", SessionID, result.KeepLiveTime);
            }

            // Only a session that passed both checks gets its access time renewed and becomes
            // AppEnv's current session.
            result.SetAcessTime();
            AppEnv.Current.SetSession(result);
            return result;
        }

        public static void Kill(Guid SessionID)
        {
            lock (s_Sessions)
            {
                s_Sessions.Remove(SessionID);
                // Removing the ID from the snapshot as well stops GetSession from bringing it back
                // from the shared copy.
                if (Old_Sessions != null)
                    Old_Sessions.Remove(SessionID);
                IsStale = true;
            }
        }



        static internal ServerSessionInfo DoLogin(LoginInfo loginInfo, bool IsSystem)
        {
            ServerSessionInfo result = ServerSessionInfo.CreateSession(loginInfo, IsSystem);
            // The session must be stored and made current before the Login function runs;
            // CheckSession throws if the session cannot be found or has already expired.
            SetSession(result);
            CheckSession(result.SessionID);

            string entityName = IsSystem ? SystemSessionEntityName : SessionEntityName;
            FunctionAdapterContext args = new FunctionAdapterContext();
            args.Add("Session", ParamDirection.InputOutput, result);
            MDEntityServer.ExecuteFunction(entityName, "Login", args);
            // A handler that sets Cancel on the arguments rejects the login: the session is killed
            // and null is returned.
            if (!args.Cancel)
                return result;
            Kill(result.SessionID);
            return null;
        }

        internal static void Logout(Guid SessionID, bool IsSystem)
        {
            // CheckSession makes the session current, which is what places it in
            // AppEnv.Current.Session for the Logout function. A missing or expired session throws
            // here, and Logout is not run.
            CheckSession(SessionID);
            FunctionAdapterContext args = new FunctionAdapterContext();
            args.Add("Session", ParamDirection.InputOutput, AppEnv.Current.Session);
            string entityName = IsSystem ? SystemSessionEntityName : SessionEntityName;
            MDEntityServer.ExecuteFunction(entityName, "Logout", args);
            Kill(SessionID);
        }

        static internal void SystemLogin()
        {
            LoginInfo loginInfo = new LoginInfo();
            loginInfo.SectName = SectionDefine.GetSystemSection().Section_Name;
            loginInfo.User_No = "System";
            loginInfo.Password = "";
            loginInfo.ComputerName = "localhost";
            // SystemSession stays null when the Login function cancels the system login.
            SystemSession = DoLogin(loginInfo, true);
        }

        private static ServerSessionInfo s_SystemSession;
        public static ServerSessionInfo SystemSession
        {
            get { return s_SystemSession; }
            set { s_SystemSession = value; }
        }

        static internal void SystemLogout()
        {
            if (SystemSession == null)
                return;
            Logout(SystemSession.SessionID, true);
            SystemSession = null;
        }

    }
}
