/*
 * Serves session requests through SessionService. GetSessionInfo reattaches to a live session or
 * creates and registers a new one, and either way it returns a client copy rather than the server
 * object. GetUserRoles, SetRole and KeepLive all resolve the session through CheckSession first.
 * IsLive uses GetSession and compares the expiry time with now.
 */
using System;
using System.Data;
using System.Security.Permissions;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class SessionServer : ISessionServer, IDisposable
    {
        public ClientSessionInfo GetSessionInfo(LoginInfo loginInfo)
        {
            ServerSessionInfo session ;
            // A non-empty SessionID means a reconnect. It fails with the same message whether the
            // session is unknown or belongs to a different user number or section name.
            if (loginInfo.SessionID != Guid.Empty)
            {
                session = SessionService.GetSession(loginInfo.SessionID);
                if (session == null)
                    throw new MDAException("连接 {0}已经失效请重新登入", loginInfo.SessionID);
                if (loginInfo.User_No != session.UserNo || loginInfo.SectName != session.Section.Name)
                    throw new MDAException("连接 {0}已经失效请重新登入", loginInfo.SessionID);
            }
            else
            {
                session = ServerSessionInfo.CreateSession(loginInfo, false);
                SessionService.SetSession(session);
            }
            // The caller receives a ClientSessionInfo copy, so changes on the client never reach
            // the stored server session.
            return ClientSessionInfo.Clone(session);

        }

        public void Dispose()
        {
            
        }

        public DataTable GetUserRoles(Guid SessionID)
        {
            SessionInfo session = SessionService.CheckSession(SessionID);

            using (TConnection conn = ConnectionService.GetConnection(10))
            {
                // This returns only roles with IsUser = 0, ordered by title. Unlike the role query
                // in Login, it does not filter on IsActive.
                return DBHelper.ExecuteTable(conn, @"select b.Role_ID,b.Role_Title
from mymda_userrole a join mymda_Role b on a.Role_ID = b.Role_ID
where a.User_ID = {0} and a.Section_ID = {1} 
and b.IsUser = 0 order by b.Role_Title", session.UserID, session.Section.ID);
            }
        }

        public bool SetRole(System.Guid SessionID, int roleID)
        {
            SessionInfo session = SessionService.CheckSession(SessionID);

            using (TConnection conn = ConnectionService.GetConnection(10))
            {
                // The batch sets DefaultRole_ID only if the user holds that role in the session's
                // section, and it returns 1 on success or 0 otherwise. The current session's
                // RoleID stays unchanged; the stored default applies at the next login.
                int n = TConvert.ToInt(DBHelper.ExecuteScalar(conn, @"declare @Role_ID int
select @Role_ID = b.Role_ID
from mymda_userrole a join mymda_Role b on a.Role_ID = b.Role_ID
 where a.User_ID = {0} and a.Role_ID = {1}
and a.Section_ID = {2} 
if @Role_ID is not null
begin
    update mymda_UserLogin set DefaultRole_ID = @Role_ID where User_ID = {0}
    select 1
end
else
   select 0", session.UserID, roleID, session.Section.ID));
                return (n == 1 ? true : false);
            }
        }

        public void KeepLive(System.Guid SessionID)
        {
            SessionInfo session = SessionService.CheckSession(SessionID);
            // Each call adds 10 minutes to the current expiry, not to now: an expiry of 10:30
            // refreshed at 10:25 becomes 10:40. Sessions at MaxValue are skipped, which also keeps
            // Add from overflowing.
            if (session.ExpireTime < DateTime.MaxValue)
                session.ExpireTime = session.ExpireTime.Add(new TimeSpan(0, 10, 0));
        }

        public bool IsLive(System.Guid SessionID)
        {
            // An unknown session ID returns false.
            SessionInfo session = SessionService.GetSession(SessionID);
            if (session == null)
                return false;
            return session.ExpireTime > DateTime.Now;
        }
    }
}
