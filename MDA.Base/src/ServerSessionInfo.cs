/*
 * Builds a server-side session by logging a user in against section-scoped user, login and role
 * tables. CreateSession first waits for the system session when the login is not a system one. It
 * then runs Login, which finds the user by number or name, checks the active flag and password,
 * loads the default and assigned roles, creates a SessionID and sets the expiry. Last comes
 * LoginDeveloper, which links the user to a developer account. Stored passwords may be hashes or
 * plain text. IsHashForm decides which form a stored value takes, and both Login and
 * SetUserPassword depend on it.
 */
using System;
using System.Data;
using System.Threading;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable()]
    public class ServerSessionInfo : SessionInfo
    {
        public ServerSessionInfo()
        {
            Props = new ParamContext(this);
        }

        /// <summary>
        /// Always the current application's ID; assigning it throws NotSupportedException.
        /// </summary>
        public override int App_ID
        {
            get { return AppDefine.CurrentID; }
            protected set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Login later replaces DBServer with a new DBServerInfoForServer, so the info passed here
        /// lasts only until a login.
        /// </summary>
        public ServerSessionInfo(DBServerInfoForServer info)
        {
            Props = new ParamContext(this);
            DBServer = info;
        }

        /// <summary>
        /// Whether a password as stored has the form of a hash (as long as the hash given, padded with '='): such a
        /// stored value is matched by the hash of the password alone, not by itself.
        /// </summary>
        private static bool IsHashForm(string password, string hash)
        {
            return password != null && password.Length == hash.Length && password.EndsWith("=");
        }

        public static bool SetUserPassword(TConnection conn, int UserID, string OldPassword, string NewPassword)
        {
            // The update changes a row only if its stored password equals the hash of the old
            // password, or equals the old password as plain text when that text does not look like
            // a hash. Placeholder {3} is null in the hash case, so the plain comparison cannot
            // match. The method returns true only when exactly one row changes. An empty old
            // password matches a NULL stored password, because isnull turns that NULL into ''.
            string oldHash = TUtility.GetHashString(OldPassword);
            return DBHelper.ExecuteNonQuery(conn,
                    @"Update a set Password = {2} from mymda_UserLogin a where a.User_ID = {0} 
and a.Section_ID = {4}
and (isnull(Password,'') = {1} or isnull(Password,'')={3} )",
                    UserID,
                    oldHash,
                    TUtility.GetHashString(NewPassword),
                    IsHashForm(OldPassword, oldHash) ? null : OldPassword,
                    AppEnv.Current.Section.ID
                ) == 1;
        }

        public void Login(TConnection db, LoginInfo loginInfo)
        {
            Login(db, loginInfo, false);
        }

        internal void Login(TConnection db, LoginInfo loginInfo, bool IsSystem)
        {
            // An unknown section and a bad password give the same kind of error message.
            SectionDefine section = SectionDefine.GetByName(loginInfo.SectName, true);
            if (section == null)
                throw new MDAException("分区不存在{0}或者密码错误不存在", loginInfo.SectName);

            object[] Row = DBHelper.ExecuteScalars(db,
                @"select a.User_ID,a.User_No,a.User_Name,a.IsActive
from mymda_user a
where a.User_No = {0} and Section_ID = {1}",
                loginInfo.User_No, section.ID);
            // The fallback looks up the same input as a user name, so users can log in with either
            // their number or their name.
            if (Row == null)
            {
                Row = DBHelper.ExecuteScalars(db,
                @"select a.User_ID,a.User_No,a.User_Name,a.IsActive
from mymda_user a
where a.User_Name = {0} and Section_ID = {1}",
                loginInfo.User_No, section.ID);
            }
            if (Row == null)
                throw new MDAException("使用者编号或者名称{0}不存在或密码错误", loginInfo.User_No);

            if (!TConvert.ToBoolean(Row[3]))
                throw new MDAException("使用者已被禁用");

            // These properties are set before the password check. If that check throws,
            // CreateSession discards this object and never returns it.
            UserID = TConvert.ToInt(Row[0]);
            UserNo = TConvert.ToString(Row[1]);
            UserName = TConvert.ToString(Row[2]);
            ClientComputer = loginInfo.ComputerName;
            Section = section;
            object o;
            // System logins skip the password check completely.
            if (!IsSystem)
            {
                o = DBHelper.ExecuteScalar(db,
                    @"select Password from mymda_UserLogin a where a.User_ID = {0} and Section_ID = {1}",
                    UserID,
                    section.ID
                    );
                if (o != null)
                {
                    
                    string s0 = TConvert.ToString(o);
                    string cs = TUtility.GetHashString(loginInfo.Password);
                    // Suppose the stored value is "abc" in plain text and the user types "abc":
                    // the second test fails, so the login is accepted. If the user instead types
                    // the stored hash H itself, the hash of H differs from H, and IsHashForm(H,
                    // cs) is true, so the login is rejected.
                    if (s0 != cs && (s0 != loginInfo.Password || IsHashForm(s0, cs)))
                        throw new MDAException("使用者‘{0}’不存在或密码错误", UserNo);
                }
                else
                    throw new MDAException("使用者‘{0}’不存在或密码错误", UserNo);
            }
           
            // The left join means the default role ID still loads when no role title matches it.
            Row = DBHelper.ExecuteScalars(db,
                @"select DefaultRole_ID, b.Role_Title
from mymda_UserLogin a 
left join mymda_Role b on a.DefaultRole_ID = b.Role_ID and a.Section_ID = b.Section_ID
where a.User_ID = {0} and a.Section_ID = {1}",
                UserID, section.ID);

            RoleID = TConvert.ToInt(Row[0]);
            RoleName = TConvert.ToString(Row[1]);
            SessionID = Guid.NewGuid();
            // Each login gets a new DBServerInfoForServer in place of any DBServer set earlier.
            DBServerInfoForServer dbInfo = new DBServerInfoForServer();
            DBServer = dbInfo;

            // Only active roles are loaded, ordered by Role_ID, so RoleIDs[0] holds the smallest
            // active role ID.
            DataTable table = DBHelper.ExecuteTable(db,
                "select a.Role_ID, b.Role_No from mymda_userrole a join mymda_Role b on a.Role_ID = b.Role_ID and a.Section_ID = b.Section_ID where a.User_ID = {0} and a.Section_ID = {1} and b.IsActive = 1 order by a.Role_ID",
                UserID,Section.ID);

            RoleIDs = new int[table.Rows.Count];
            RoleNames = new string[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                RoleIDs[i] = TConvert.ToInt(table.Rows[i][0]);
                RoleNames[i] = TConvert.ToString(table.Rows[i][1]);
            }

            if (RoleIDs.Length == 0)
                throw new MDAException("使用者{0}没有分配角色，不能登录", UserNo);

            // When no default role is stored, the first assigned role takes its place; roles 3 and
            // 7 give 3.
            if (RoleID == 0)
            {
                RoleID = RoleIDs[0];
                RoleName = RoleNames[0];
            }
            
            // System sessions never expire.
            if (IsSystem)
            {
                KeepLiveTime = 0;
                LoginTime = DateTime.Now;
                ExpireTime = DateTime.MaxValue;
            }
            else
            {
                double keepLive = 0;

                KeepLiveTime = keepLive;
                LoginTime = DateTime.Now;
                // KeepLiveTime is in minutes: 30 at a 09:00 login expires at 09:30, and 0 means no
                // expiry.
                if (KeepLiveTime != 0)
                    ExpireTime = LoginTime.AddMinutes(KeepLiveTime);
                else
                    ExpireTime = DateTime.MaxValue;
            }
        }

        public static ServerSessionInfo CreateSession(LoginInfo loginInfo, bool IsSystem)
        {
            ServerSessionInfo session = new ServerSessionInfo();
            if (!IsSystem)
            {
                // The loop polls every 100 ms with no time limit until a system session exists.
                while (SessionService.SystemSession == null)
                {
                    Thread.Sleep(100);
                }
            }
            using (TConnection db = ConnectionService.GetConnection(10))
            {
                session.Login(db, loginInfo, IsSystem);
            }

            // System sessions skip the developer lookup, so Developer_ID keeps its default.
            if (!IsSystem)
            {
                using (TConnection db = ConnectionService.GetConnection(1))
                {
                    session.LoginDeveloper(db, loginInfo);
                }
            }
            
            return session;
        }

        private void LoginDeveloper(TConnection db, LoginInfo loginInfo)
        {
            // This looks only at active mdUser rows, matching UserNo first and then UserName, and
            // checks no password.
            object[] Row = DBHelper.ExecuteScalars(db,
                "select a.User_ID,a.User_No,a.User_Name, a.Password from mdUser a where User_No ={0} and IsActive =1",
                UserNo);
            if (Row == null)
            {
                Row = DBHelper.ExecuteScalars(db,
                "select a.User_ID,a.User_No,a.User_Name, a.Password from mdUser a where User_Name ={0} and IsActive =1",
                UserName);
            }

            // When no developer account matches, the null developer values from SessionInfo are
            // used.
            if (Row == null)
            {
                Developer_ID = SessionInfo.NullDeveloperID;
                DeveloperName = SessionInfo.NullDeveloperName;
            }
            else
            {
                Developer_ID = TConvert.ToInt(Row[0]);
                DeveloperName = TConvert.ToString(Row[2]);
            }
        }
    }
}
