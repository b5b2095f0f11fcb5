/*
 * Defines the WCF login service. Login exchanges a LoginInfo, Logout is one-way by session, and
 * GetSections returns a list of section names.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Welroren.MDA.Base
{
    [ServiceContract]
    public interface ILoginServer : IDisposable
    {
        [OperationContract]
        LoginInfo Login(LoginInfo loginInfo);


        [OperationContract(IsOneWay = true)]
        void Logout(Guid SessionID);

        [OperationContract]
        List<string> GetSections();
    }
}
