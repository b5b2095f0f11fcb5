/*
 * Defines a WCF session service. It builds session info from a LoginInfo, checks liveness and
 * keeps a session alive by Guid, and lists or chooses user roles.
 */
using System;
using System.ServiceModel;
using System.Data;

namespace Welroren.MDA.Base
{
    [ServiceContractAttribute(Namespace = "http://services.example")]
    public interface ISessionServer : IDisposable
    {
        [OperationContract]
        ClientSessionInfo GetSessionInfo(LoginInfo LoginInfo);

        [OperationContract]
        bool IsLive(Guid SessionID);

        [OperationContract]
        void KeepLive(Guid SessionID);

        [OperationContract]
        DataTable GetUserRoles(Guid SessionID);

        [OperationContract]
        bool SetRole(Guid SessionID, Int32 roleID);
    }
}
