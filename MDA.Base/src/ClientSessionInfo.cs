/*
 * Holds the client-side copy of a login session. Clone builds it from a ServerSessionInfo one
 * property at a time, with three exceptions: the application ID comes from AppDefine.CurrentID,
 * the database server info goes through DBServerInfoForClient.Clone, and the props are copied into
 * the ParamContext that the constructor created. Unlike the server session, App_ID is kept in a
 * field of its own. AdjustTime can then record how far the server-stamped login time lies from the
 * local clock.
 */
using System;
using System.Runtime.Serialization;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [KnownType(typeof(DBServerInfoForClient))]
    [Serializable()]
    public class ClientSessionInfo : SessionInfo
    {
        private int _App_ID;

        public ClientSessionInfo()
        {
            Props = new ParamContext(this);
        }

        /// <summary>
        /// Kept in _App_ID, so a client copy keeps the ID assigned in Clone instead of reading the
        /// current application each time.
        /// </summary>
        public override int App_ID
        {
            get { return _App_ID; }
            protected set { _App_ID = value; }
        }

        public static ClientSessionInfo Clone(ServerSessionInfo session)
        {
            ClientSessionInfo info = new ClientSessionInfo();
            info.SessionID = session.SessionID;
            info.UserID = session.UserID;
            info.UserName = session.UserName;
            info.UserNo = session.UserNo;
            info.RoleIDs = session.RoleIDs;
            info.RoleNames = session.RoleNames;
            info.RoleID = session.RoleID;
            info.RoleName = session.RoleName;
            info.PassOverCount = session.PassOverCount;
            info.KeepLiveTime = session.KeepLiveTime;
            info.ExpireTime = session.ExpireTime;
            info.UserPassword = session.UserPassword;
            info.Developer_ID = session.Developer_ID;
            info.DeveloperName = session.DeveloperName;
            info.LoginTime = session.LoginTime;
            info.Section = session.Section;
            // This is not copied from the server session, whose App_ID getter itself returns
            // AppDefine.CurrentID.
            info.App_ID = AppDefine.CurrentID;
            info.DBServer = DBServerInfoForClient.Clone(session.DBServer);
            // Props must already exist here; the constructor creates it before Clone fills it from
            // the server session.
            info.Props.Clone(session.Props);

            return info;
        }
        private void CheckVersion(string version, string dbVersion)
        {
        }

        public void AdjustTime()
        {
            // This only means something after LoginTime holds the server's login stamp. For
            // example, a login time of 10:00:05 read at a local 10:00:00 gives a TimeDiff of +5
            // seconds.
            TimeDiff = LoginTime - DateTime.Now;
        }
    }
}
