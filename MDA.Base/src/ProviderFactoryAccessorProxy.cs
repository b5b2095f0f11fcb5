/*
 * Forwards provider-cache requests from the client to a remote IProviderFactoryPortal service.
 * Each public method opens a new proxy in a using block and runs the portal call on a delegate
 * with BeginInvoke. The AsynExecService handler then waits while showing a progress message, and
 * EndInvoke returns the result or rethrows the call's exception. Larger payloads arrive in pieces:
 * the first call's reply initialises a BuffStock, and further GetExtendBytes calls on the same
 * proxy fetch pieces while it still needs data. Delta and full-table results are then decompressed
 * and deserialized.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class ProviderFactoryAccessorProxy : IProviderFactoryAccessor
    {
        /// <summary>
        /// Each call builds a new proxy for the ProviderFactoryPortal service; the callers' using
        /// blocks dispose it.
        /// </summary>
        private IProviderFactoryPortal GetProxy()
        {
            return new ProxyBuild<IProviderFactoryPortal>("ProviderFactoryPortal").GetProxyService();
        }
        /// <summary>
        /// The private delegates and Do* methods wrap single portal calls so that BeginInvoke can
        /// run them with the proxy and session ID as arguments.
        /// </summary>
        private delegate void RefreshCache_Delegate(IProviderFactoryPortal Proxy, Guid SessionID, Boolean clear);
        private void DoRefreshCache(IProviderFactoryPortal Proxy, Guid SessionID, Boolean clear)
        {
            Proxy.RefreshCache(SessionID, clear);
        }
        private delegate void Reload_Delegate(IProviderFactoryPortal Proxy, Guid SessionID, Int32 Provider_ID);
        private void DoReload(IProviderFactoryPortal Proxy, Guid SessionID, Int32 Provider_ID)
        {
            Proxy.Reload(SessionID, Provider_ID);
        }
        private delegate Dictionary<Int32, RecordRefreshInfo> GetRefreshInfo_Delegate(IProviderFactoryPortal Proxy, Guid SessionID, Int32 DB_ID);
        private Dictionary<Int32, RecordRefreshInfo> DoGetRefreshInfo(IProviderFactoryPortal Proxy, Guid SessionID, Int32 DB_ID)
        {
            return Proxy.GetRefreshInfo(SessionID, DB_ID);
        }
        private delegate BuffStockInitInfo FetchDetla_Delegate(IProviderFactoryPortal Proxy, Guid SessionID, int TableID, string SelectFields, Welroren.MDA.Utils.TWhereInfo where, bool ForceRefresh, BuffStockFetchInfo FetchInfo);
        private BuffStockInitInfo DoFetchDetla(IProviderFactoryPortal Proxy, Guid SessionID, Int32 TableID, string SelectFields, TWhereInfo where, Boolean ForceRefresh, BuffStockFetchInfo FetchInfo)
        {
            return Proxy.FetchDetla(SessionID, TableID, SelectFields, where, ForceRefresh, FetchInfo);
        }
        private delegate BuffStockInitInfo DownloadCache_Delegate(IProviderFactoryPortal Proxy, Guid guid, long ClientCacheSize, Int32 DB_ID, BuffStockFetchInfo FetchInfo);
        private BuffStockInitInfo DoDownloadCache(IProviderFactoryPortal Proxy, Guid guid, long ClientCacheSize, Int32 DB_ID, BuffStockFetchInfo FetchInfo)
        {
            return Proxy.DownloadCache(guid, ClientCacheSize, DB_ID, FetchInfo);
        }
        private delegate BuffStockInitInfo FetchAllTable_Delegate(IProviderFactoryPortal Proxy, Guid guid, Dictionary<Int32, RecordRefreshInfo> RefreshList, Int32 DB_ID, BuffStockFetchInfo FetchInfo);
        private BuffStockInitInfo DoFetchAllTable(IProviderFactoryPortal Proxy, Guid guid, Dictionary<Int32, RecordRefreshInfo> RefreshList, Int32 DB_ID, BuffStockFetchInfo FetchInfo)
        {
            return Proxy.FetchAllTable(guid, RefreshList, DB_ID, FetchInfo);
        }
        private delegate byte[] GetExtendBytes_Delegate(IProviderFactoryPortal Proxy, Guid guid, BuffStockFetchInfo FetchInfo);
        private byte[] DoGetExtendBytes(IProviderFactoryPortal Proxy, Guid guid, BuffStockFetchInfo FetchInfo)
        {
            return Proxy.GetExtendBytes(guid, FetchInfo);
        }
        private delegate void RemoveExtendBytes_Delegate(IProviderFactoryPortal Proxy, Guid SessionID, int Token);
        private void DoRemoveExtendBytes(IProviderFactoryPortal Proxy, Guid SessionID, int Token)
        {
            Proxy.RemoveExtendBytes(SessionID, Token);
        }
        
        public void Reload(int Provider_ID)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                Reload_Delegate del = new Reload_Delegate(DoReload);
                AsyncExecHandler Handler = AsynExecService.Instance;
                // Handler.End is the completion callback; the session ID comes from
                // AppEnv.Current.
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, Provider_ID, Handler.End, this);
                Handler.Wait(Res, String.Format("下载云端缓存数据({0})...", Provider_ID), true);
                // EndInvoke completes the call and rethrows any exception the portal raised.
                del.EndInvoke(Res);
            }
        }
        public void RefreshCache(bool Clear)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                RefreshCache_Delegate del = new RefreshCache_Delegate(DoRefreshCache);
                AsyncExecHandler Handler = AsynExecService.Instance;
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, Clear, Handler.End, this);
                Handler.Wait(Res, "更新云端缓存...", true);
                del.EndInvoke(Res);
            }
        }
        /// <summary>
        /// Returns the refresh records for one database, keyed by integer ID, as the portal
        /// produces them in a single call.
        /// </summary>
        public Dictionary<int, RecordRefreshInfo> GetRefreshInfo(Int32 DB_ID)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                GetRefreshInfo_Delegate del = new GetRefreshInfo_Delegate(DoGetRefreshInfo);
                AsyncExecHandler Handler = AsynExecService.Instance;               
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, DB_ID, Handler.End, this);
                Handler.Wait(Res, String.Format("读取云端更新记录(DB={0})...", DB_ID), true);
                return del.EndInvoke(Res);
            }
        }
        /// <summary>
        /// Downloads the still compressed delta for one table. The first FetchDetla request carries
        /// the stock's first fetch info, and its reply initialises the stock. Each loop pass then
        /// asks GetExtendBytes for the next piece until NeedLoad reports nothing left.
        /// </summary>
        private byte[] FetchDetlaByte(int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                FetchDetla_Delegate del = new FetchDetla_Delegate(DoFetchDetla);
                AsyncExecHandler Handler = AsynExecService.Instance;
         
                // Local to this call, so pieces from different downloads never mix.
                BuffStock stock = new BuffStock();
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, TableID, SelectFields, where, ForceRefresh, stock.GetNextFetchInfo(), Handler.End, this);
                Handler.Wait(Res, string.Format("读取云端更新记录(Table={0})...", TableID), true);
                stock.Init(del.EndInvoke(Res));
                while (stock.NeedLoad())
                {
                    GetExtendBytes_Delegate delg = new GetExtendBytes_Delegate(DoGetExtendBytes);
                    Res = delg.BeginInvoke(Proxy, AppEnv.Current.SessionID, stock.GetNextFetchInfo(), Handler.End, this);
                    Handler.Wait(Res, string.Format("下载云端更新数据({0})... ...", TableID), true);
                    stock.Add(delg.EndInvoke(Res));
                }
                // Result holds the assembled bytes once NeedLoad is false; the proxy is disposed
                // only after this return.
                return stock.Result;
            }


        }
        /// <summary>
        /// Decompresses the bytes from FetchDetlaByte with TZip and deserializes them; the as cast
        /// yields null if the payload is not a TableDeltaInfo.
        /// </summary>
        public TableDeltaInfo FetchDetla(Int32 TableID, string SelectFields, TWhereInfo where, Boolean ForceRefresh)
        {           
            Byte[] bytes = FetchDetlaByte(TableID, SelectFields, where, ForceRefresh);
            Byte[] deby = TZip.Decompress2Bytes(bytes);
            return TUtility.DeserializeBin(deby) as TableDeltaInfo;
        }

        /// <summary>
        /// Fetches deltas for every table in RefreshList of one database in one download, using the
        /// same BuffStock loop as FetchDetlaByte. It then decompresses and deserializes the result
        /// as an array.
        /// </summary>
        public TableDeltaInfo[] FetchAllTable(Dictionary<Int32, RecordRefreshInfo> RefreshList, Int32 DB_ID)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                FetchAllTable_Delegate del = new FetchAllTable_Delegate(DoFetchAllTable);
                AsyncExecHandler Handler = AsynExecService.Instance;
                
                BuffStock stock = new BuffStock();
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, RefreshList, DB_ID, stock.GetNextFetchInfo(), Handler.End, this);
                Handler.Wait(Res, String.Format("检查,下载云端更新数据(DB={0})...", DB_ID), true);
                stock.Init(del.EndInvoke(Res));
                while (stock.NeedLoad())
                {
                    GetExtendBytes_Delegate delg = new GetExtendBytes_Delegate(DoGetExtendBytes);
                    Res = delg.BeginInvoke(Proxy, AppEnv.Current.SessionID, stock.GetNextFetchInfo(), Handler.End, this);
                    Handler.Wait(Res, String.Format("下载云端更新数据(DB={0})...", DB_ID), true);
                    stock.Add(delg.EndInvoke(Res));
                }
                Byte[] deby = TZip.Decompress2Bytes(stock.Result);

                // Yields null rather than throwing if the deserialized object is not a
                // TableDeltaInfo array.
                return TUtility.DeserializeBin(deby) as  TableDeltaInfo[];
            }
        }

        /// <summary>
        /// Downloads a database's cache with the same piecewise loop but returns the assembled
        /// bytes as received, without decompressing or deserializing them. ClientCacheSize goes to
        /// the portal with the first request only.
        /// </summary>
        public Byte[] DownloadCache(long ClientCacheSize, Int32 DB_ID)
        {
            using (IProviderFactoryPortal Proxy = GetProxy())
            {
                DownloadCache_Delegate del = new DownloadCache_Delegate(DoDownloadCache);
                AsyncExecHandler Handler = AsynExecService.Instance;
                BuffStock stock = new BuffStock();
                IAsyncResult Res = del.BeginInvoke(Proxy, AppEnv.Current.SessionID, ClientCacheSize, DB_ID, stock.GetNextFetchInfo(), Handler.End, this);
                Handler.Wait(Res, String.Format("检查,下载云端缓存数据(DB={0})...", DB_ID), true);
                
                stock.Init(del.EndInvoke(Res));
                while (stock.NeedLoad())
                {
                    GetExtendBytes_Delegate delg = new GetExtendBytes_Delegate(DoGetExtendBytes);
                    Res = delg.BeginInvoke(Proxy, AppEnv.Current.SessionID,  stock.GetNextFetchInfo(), Handler.End, this);
                    Handler.Wait(Res, String.Format("下载云端缓存数据(DB={0})...", DB_ID), true);
                    stock.Add(delg.EndInvoke(Res));
                }
                return stock.Result;
            }
        }

    }
}
