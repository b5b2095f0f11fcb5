/*
 * Defines a WCF service that stores saved query-by-example where sets per entity ID. It can list
 * them with the default ID, read, add, save, update and delete them, and set a default for a user
 * rank.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [ServiceContractAttribute(Namespace = "http://services.example")]
    public interface IQBEServer : IDisposable
    {
        /// <summary>
        /// The default item's ID is returned through the out parameter dftID, alongside the list.
        /// </summary>
        [OperationContract]
        List<WhereSetItem> GetItems(Guid SessionID, Int32 entity, out Int32 dftID);

        [OperationContract]
        TWhereInfo GetValue(Guid SessionID, Int32 entity, Int32 id);

        [OperationContract]
        Int32 Add(Guid SessionID, Int32 entity, WhereSetItem item);

        [OperationContract]
        void SaveItem(Guid SessionID, Int32 entity, WhereSetItem item);

        [OperationContract]
        void Update(Guid SessionID, Int32 entity, Int32 id, TWhereInfo value);

        [OperationContract]
        void Delete(Guid SessionID, Int32 entity, Int32 id);

        [OperationContract]
        void SetDefault(Guid SessionID, Int32 entity, Int32 id, UserRank rank);

    }
}
