/*
 * Declares a WCF authentication contract: login exchanges a LoginInfo, logout is one-way by
 * session Guid, and sections come back as strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>服务器端认证服务
    /// </summary>
    [ServiceContract]
    public interface ILoginServer : IDisposable
    {
        [OperationContract]
        LoginInfo Login(LoginInfo loginInfo);

        [OperationContract(IsOneWay = true)]
        void Logout(Guid SessionID);

        [OperationContract]
        List<String> GetSections();
    }

}
