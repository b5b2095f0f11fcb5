/*
 * Service endpoint for login, logout and listing section names, with the work passed on to
 * SessionService. The service behavior sends exception details to clients in faults. Login
 * failures are reported inside the returned LoginInfo instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
    //登录服务
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class LoginServer : ILoginServer,IDisposable
    {
        #region ILoginServer 成员

        public void Logout(Guid SessionID)
        {
            SessionService.Logout(SessionID,false);
        }

        public LoginInfo Login(LoginInfo loginInfo)
        {
            return Login(loginInfo, false);
        }

        /// <summary>
        /// A null session and a thrown exception both leave SessionID as Guid.Empty, but only an
        /// exception fills Message. On success the caller's object is replaced by the session's own
        /// login info.
        /// </summary>
        internal  LoginInfo Login(LoginInfo loginInfo, bool IsSystem)
        {
            try
            {
                ServerSessionInfo session = SessionService.DoLogin(loginInfo, IsSystem);
                if (session == null)
                    loginInfo.SessionID = Guid.Empty;
                else
                    loginInfo = session.GetLoginInfo();
            }
            catch (Exception exp)
            {
                loginInfo.Message = exp.Message;
                loginInfo.SessionID = Guid.Empty;
            }
            return loginInfo;
        }

        public List<string> GetSections()
        {
            List<string> SectionList = new List<string>();
            // Switches the current environment to the system session before the read, then returns
            // the first column of each row of "mymda_section".
            AppEnv.Current.SetSession(SessionService.SystemSession);
            DataTable section = DBCacheService.FetchTable("mymda_section", "Section_Name", (TWhereInfo)null);
            foreach (DataRow item in section.Rows)
            {
                SectionList.Add(TConvert.ToString(item[0]));
            }
            return SectionList;
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
