/*
 * Declares factory operations for reloading a provider, refreshing and downloading the cache, and
 * fetching refresh info and table deltas per database.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public interface IProviderFactoryAccessor
    {
        //把Factory的Api访问开放到这里


        void Reload(Int32 Provider_ID);

        void RefreshCache(Boolean Clear);

        Dictionary<Int32, RecordRefreshInfo> GetRefreshInfo(Int32 DB_ID);

        TableDeltaInfo FetchDetla(Int32 TableID, String SelectFields, TWhereInfo where, Boolean ForceRefresh);

        /// <summary>
        /// FetchAllTable takes a map of RecordRefreshInfo keyed by Int32 together with a database
        /// ID, and returns an array of TableDeltaInfo.
        /// </summary>
        TableDeltaInfo[] FetchAllTable(Dictionary<Int32, RecordRefreshInfo> RefreshList, Int32 DB_ID);

        Byte[] DownloadCache(Int64 ClientCacheSize, Int32 DB_ID);
    }
}
