using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
#if COPY_LEFT_OUT // one copy is built: IProviderFactoryPortal.Contract.cs (the contract)
    public interface IProviderFactoryPortal
    {
        IProviderFactoryAccessor GetProvider(Guid SessionID);
        void RefreshCache(Guid SessionID, bool clear);
        Dictionary<int, RecordRefreshInfo> GetRefreshInfo(Guid SessionID, int DB_ID);
        void Reload(Guid SessionID, int Provider_ID);
        BuffStockInitInfo FetchDetla(Guid SessionID, int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh, BuffStockFetchInfo FetchInfo);
        BuffStockInitInfo DownloadCache(Guid SessionID, long ClientCacheSize, int DB_ID, BuffStockFetchInfo FetchInfo);
        BuffStockInitInfo FetchAllTable(Guid SessionID, Dictionary<int, RecordRefreshInfo> RefreshList, int DB_ID, BuffStockFetchInfo FetchInfo);
        byte[] GetExtendBytes(Guid SessionID, BuffStockFetchInfo FetchInfo);
        void RemoveExtendBytes(Guid SessionID, int Token);
    }
#endif

    public class ProviderFactoryPortal : IProviderFactoryPortal, IDisposable
    {
        #region IProviderFactoryPortal 成员

        public IProviderFactoryAccessor GetProvider(Guid SessionID)
        {
            SessionService.CheckSession(SessionID);
            return new TableCacheAccessorFromCache();
        }

        public void RefreshCache(Guid SessionID, bool clear)
        {
            GetProvider(SessionID).RefreshCache(clear);
        }

        public Dictionary<int, RecordRefreshInfo> GetRefreshInfo(Guid SessionID, int DB_ID)
        {
            return GetProvider(SessionID).GetRefreshInfo(DB_ID);
        }

        public void Reload(Guid SessionID, int Provider_ID)
        {
            GetProvider(SessionID).Reload(Provider_ID);
        }

        public BuffStockInitInfo FetchDetla(Guid SessionID, int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh, BuffStockFetchInfo FetchInfo)
        {
            TableDeltaInfo delta = GetProvider(SessionID).FetchDetla(TableID, SelectFields, where, ForceRefresh);

            byte[] bytes = TZip.Compress2Bytes(TUtility.SerializeBin(delta));
            return BuffStockService.GetFirstBytes(bytes, FetchInfo);
        }

        public byte[] DownloadCache(Guid SessionID, long ClientCacheSize, int DB_ID)
        {
            byte[] bytes = GetProvider(SessionID).DownloadCache(ClientCacheSize, DB_ID);
            return bytes;
        }

        public BuffStockInitInfo DownloadCache(Guid SessionID, long ClientCacheSize, int DB_ID, BuffStockFetchInfo FetchInfo)
        {
            byte[] bytes = GetProvider(SessionID).DownloadCache(ClientCacheSize, DB_ID);
            return BuffStockService.GetFirstBytes(bytes, FetchInfo);
        }

        public BuffStockInitInfo FetchAllTable(Guid SessionID, Dictionary<int, RecordRefreshInfo> RefreshList, int DB_ID, BuffStockFetchInfo FetchInfo)
        {
            TableDeltaInfo[] result = GetProvider(SessionID).FetchAllTable(RefreshList, DB_ID);
            byte[] bytes = TZip.Compress2Bytes(TUtility.SerializeBin(result));
            return BuffStockService.GetFirstBytes(bytes, FetchInfo);
        }

        public void RemoveExtendBytes(Guid SessionID, int Token)
        {
            SessionService.CheckSession(SessionID);
            BuffStockService.RemoveExtendBytes(Token);
        }

        public byte[] GetExtendBytes(Guid SessionID, BuffStockFetchInfo FetchInfo)
        {
            SessionService.CheckSession(SessionID);
            return BuffStockService.GetExtendBytes(FetchInfo);
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion
    }
}
