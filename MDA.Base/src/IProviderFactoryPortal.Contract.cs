/*
 * Declares the WCF service contract through which a client reaches the server's provider cache;
 * every operation names the caller's session by a Guid. The fetch operations return a
 * BuffStockInitInfo holding the first part of a compressed result, and GetExtendBytes returns
 * further bytes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface IProviderFactoryPortal : IDisposable
    {

        [OperationContract]
        void RefreshCache(Guid SessionID, Boolean clear);

        [OperationContract]
        void Reload(Guid SessionID, Int32 Provider_ID);

        [OperationContract]
        Dictionary<Int32, RecordRefreshInfo> GetRefreshInfo(Guid SessionID, Int32 DB_ID);


        [OperationContract]
        BuffStockInitInfo FetchDetla(Guid SessionID, Int32 TableID, String SelectFields, TWhereInfo where, Boolean ForceRefresh, BuffStockFetchInfo FetchInfo);

        [OperationContract]
        BuffStockInitInfo FetchAllTable(Guid guid, Dictionary<Int32, RecordRefreshInfo> RefreshList, Int32 DB_ID, BuffStockFetchInfo FetchInfo);

        [OperationContract]
        BuffStockInitInfo DownloadCache(Guid guid, Int64 ClientCacheSize, Int32 DB_ID, BuffStockFetchInfo FetchInfo);

        [OperationContract]
        Byte[] GetExtendBytes(Guid guid, BuffStockFetchInfo FetchInfo);

        /// <summary>
        /// One-way: the client sends the call and carries on without waiting for a reply or a
        /// fault.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RemoveExtendBytes(Guid SessionID, Int32 Token);
    }
}
