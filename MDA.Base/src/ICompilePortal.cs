/*
 * Exposes the four ICompileAccessor operations as a WCF service, with a session Guid added as the
 * first argument of each call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Welroren.MDA.Base
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface ICompilePortal : IDisposable
    {
        /// <summary>
        /// Each operation declares MDAException as a fault contract, so a server error of that type
        /// reaches the client as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MDAException))]
        List<Int32> GetPluginHostIDs(Guid SessionID, Int32 AssemblyID, Boolean IsForClient);

        [OperationContract]
        [FaultContract(typeof(MDAException))]
        List<ScriptDefine> LoadScript(Guid SessionID, Int32 AssemblyID);

        [OperationContract]
        [FaultContract(typeof(MDAException))]
        Byte[] DownLoad(Guid SessionID, Int32 Assembly_ID, Int32 RecVersion);

        [OperationContract]
        [FaultContract(typeof(MDAException))]
        void UpLoad(Guid SessionID, Int32 AssemblyID, Int32 RecVersion, Byte[] Image);
    }
}
