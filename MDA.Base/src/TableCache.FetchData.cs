/*
 * Two IProviderFactoryAccessor implementations. ProviderFactoryAccessorServer answers refresh,
 * reload, refresh-info and delta-fetch requests through DBCacheService's database calls and offers
 * no cache download, returning null. TableCacheAccessorFromCache keeps the inherited refresh,
 * reload and FetchAllTable. It replaces the delta fetch and refresh info with DBCacheService's
 * cache-based calls, and supplies download bytes through DBCacheImplement.GetCacheBytes.
 */
namespace Welroren.MDA.Base
{
    using System.Collections.Generic;
    using Welroren.MDA.Utils;

    public class ProviderFactoryAccessorServer : IProviderFactoryAccessor
    {
        private TConnection GetConnection()
        {
            return ConnectionService.GetConnection(1);
        }

        /// <summary>
        /// Clear wipes DBCacheService, otherwise DBCacheService is refreshed. Both branches then
        /// refresh ModelObjectProvider and clear MemCacheService last, so memory entries built from
        /// old table data, such as DataService's title maps, are dropped.
        /// </summary>
        public void RefreshCache(bool Clear)
        {
            if (Clear)
            {
                DBCacheService.Clear();
                ModelObjectProvider.Refresh();
                MemCacheService.Clear();
            }
            else
            {
                DBCacheService.Refresh();
                ModelObjectProvider.Refresh();
                MemCacheService.Clear();
            }
        }

        public virtual Dictionary<int, RecordRefreshInfo> GetRefreshInfo(int DB_ID)
        {
            return DBCacheService.GetInstance(DB_ID).GetRefreshInfoFromDB();
        }

        public void Reload(int Provider_ID)
        {
            ProviderService<int>.Factory.Reload(Provider_ID);
        }

        public virtual TableDeltaInfo FetchDetla(int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh)
        {
            return DBCacheService.FetchDeltaTableFromDB(TableID, SelectFields, where, ForceRefresh);
        }

        /// <summary>
        /// Returns null on this class; the cache-backed subclass supplies the bytes.
        /// </summary>
        public virtual byte[] DownloadCache(long ClientCacheSize, int DB_ID)
        {
            return null;
        }

        public TableDeltaInfo[] FetchAllTable(Dictionary<int, RecordRefreshInfo> RefreshList, int DB_ID)
        {
            return DBCacheService.GetInstance(DB_ID).FetchAllTable(RefreshList);
        }
    }

    public class TableCacheAccessorFromCache : ProviderFactoryAccessorServer
    {
        /// <summary>
        /// Reads the delta through DBCacheService.FetchDeltaTable instead of FetchDeltaTableFromDB.
        /// </summary>
        public override TableDeltaInfo FetchDetla(int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh)
        {
            return DBCacheService.FetchDeltaTable(TableID, SelectFields, where, ForceRefresh);
        }

        public override Dictionary<int, RecordRefreshInfo> GetRefreshInfo(int DB_ID)
        {
            return DBCacheService.GetInstance(DB_ID).GetRefreshInfoFromCache();
        }

        public override byte[] DownloadCache(long ClientCacheSize, int DB_ID)
        {
            return DBCacheImplement.GetCacheBytes(ClientCacheSize, DB_ID);
        }
    }
}
