/*
 * Keeps an SQLite cache file for one database and section in step with its source. On the server
 * the source is the database itself; on the client it is the server's cache, reached through one
 * shared Accessor proxy and queried for rows above the local maximum timestamp.
 * AppConst.IsClientSide picks the path at each step. The connection and the per-table status
 * dictionary are built lazily on first use, and Dispose or Reload drop them so the next access
 * rebuilds them. Readers go through FetchTable or FetchAllTable, which run CheckTables first, so a
 * stale or missing table is refreshed before the cache is queried. Most public methods lock the
 * instance, and nested calls re-enter that same lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 一个数据库(按分区)的 SQLite 缓存。服务端从数据库同步，客户端经 ProviderFactoryPortal 从服务端缓存取增量。
    /// 缓存文件由模板 Templates\Cache.db3 (mymda_Cache, mymda_CacheStatus, mymda_ProviderStatus) 生成。
    /// </summary>
    public class DBCacheImplement : IDisposable
    {
        //服务端检查数据库更新的间隔(秒)
        const int CheckSeconds = 10;
        //从数据库读取数据时每页的记录数
        const int PageSize = 2000;

        /// <summary>
        /// Null until Connection is first read; Dispose sets it back to null so the next read
        /// reopens the file.
        /// </summary>
        private TConnection _Connection;
        /// <summary>
        /// Keyed by table ID; null until first use, and cleared by Reload and Dispose so it is read
        /// again from mymda_CacheStatus.
        /// </summary>
        private Dictionary<int, TableCacheStatus> _StatusList;
        /// <summary>
        /// Static, so every instance on the client shares one proxy.
        /// </summary>
        private static IProviderFactoryAccessor _Accessor;

        public int DB_ID { get; private set; }
        public int Section_ID { get; private set; }
        public string FileName { get; private set; }

        /// <summary>
        /// Only computes the section and file name; nothing is opened until Connection is first
        /// read.
        /// </summary>
        public DBCacheImplement(int DB_ID)
        {
            this.DB_ID = DB_ID;
            Section_ID = GetDBSection(DB_ID);
            FileName = GetCacheFileName(DB_ID, Section_ID);
        }

        public TConnection Connection
        {
            get
            {
                // The first read opens the file, creating it from a download or the template if it
                // does not exist yet.
                if (_Connection == null) _Connection = BuildSQLiteCache(DB_ID);
                return _Connection;
            }
        }

        private Dictionary<int, TableCacheStatus> StatusList
        {
            get
            {
                // LoadStatus queries through Connection, so reading StatusList first may also open
                // or create the cache file.
                if (_StatusList == null) _StatusList = LoadStatus(Connection, DB_ID);
                return _StatusList;
            }
        }

        //客户端通过代理访问服务端的缓存
        private static IProviderFactoryAccessor Accessor
        {
            get
            {
                if (_Accessor == null) _Accessor = new ProviderFactoryAccessorProxy();
                return _Accessor;
            }
        }

        #region 静态方法
        /// <summary>
        /// 数据库所在的分区：模型库按应用，用户库按场站，其他按 mdDB 的分区方式
        /// </summary>
        public static int GetDBSection(int DB_ID)
        {
            // DB 1 takes the same section as a ModelSection database: the App_ID on the client,
            // AppDefine.CurrentID on the server.
            if (DB_ID == 1)
                return AppConst.IsClientSide ? AppEnv.Current.App_ID : AppDefine.CurrentID;
            if (DB_ID == 10)
                return AppEnv.Current.Section.ID;
            switch (DBDefine.GetByID(DB_ID, true).SectionType_Code)
            {
                case DBSectionTypeCode.HasSection:
                    return AppEnv.Current.Section.ID;
                case DBSectionTypeCode.ModelSection:
                    return AppConst.IsClientSide ? AppEnv.Current.App_ID : AppDefine.CurrentID;
                default:
                    // Databases without sections share section 0, so for example DB 3 uses the
                    // file name DB3-0.db3.
                    return 0;
            }
        }

        private static string GetCacheFileName(int DB_ID, int Section_ID)
        {
            // Client and server use separate folders, so both caches can live under the same
            // dynamic path without sharing files.
            string folder = Path.Combine(PathService.GetLocalDynamicPath(), AppConst.IsClientSide ? "ClientCaches" : "CloudCaches");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return Path.Combine(folder, string.Format("DB{0}-{1}.db3", DB_ID, Section_ID));
        }

        /// <summary>
        /// 打开缓存库；文件不存在时客户端先从服务端下载，下载不到或在服务端时从模板复制
        /// </summary>
        public static TConnection BuildSQLiteCache(int DB_ID)
        {
            // An existing file is reused as it stands; only a missing file is seeded.
            string fileName = GetCacheFileName(DB_ID, GetDBSection(DB_ID));
            if (!File.Exists(fileName))
            {
                // A size of 0 is sent because there is no local file yet; a null or empty reply,
                // and every call on the server, falls back to copying the template.
                byte[] bytes = AppConst.IsClientSide ? Accessor.DownloadCache(0, DB_ID) : null;
                if (bytes != null && bytes.Length > 0)
                    File.WriteAllBytes(fileName, TZip.Decompress2Bytes(bytes));
                else
                    File.Copy(Path.Combine(PathService.InstallPath, "Templates", "Cache.db3"), fileName);
            }
            return new TConnection(DatabaseType.SQLite, string.Format("Data Source={0}", fileName));
        }

        /// <summary>
        /// 读取缓存库中保存的缓存状态；该库可缓存而还没有状态的表给出空状态
        /// </summary>
        public static Dictionary<int, TableCacheStatus> LoadStatus(TConnection sqlite, int DB_ID = 1)
        {
            var result = new Dictionary<int, TableCacheStatus>();
            // Every row of mymda_CacheStatus becomes a status; a row whose CacheDefine comes back
            // null is dropped, and a later row with the same TableID replaces an earlier one.
            foreach (DataRow row in DBHelper.ExecuteTable(sqlite, "select * from mymda_CacheStatus").Rows)
            {
                TableCacheStatus st = new TableCacheStatus();
                st.Load(row);
                if (st.CacheDefine != null) result[st.TableID] = st;
            }
            foreach (TableCacheDefine c in TableCacheDefine.GetDefines(DB_ID))
            {
                // Cacheable tables with no stored row get a fresh status. Tables that cannot be
                // cached are left out here, though GetItem can still add them on demand.
                if (c.CanCache && !result.ContainsKey(c.TableID)) result[c.TableID] = new TableCacheStatus(c);
            }
            return result;
        }

        /// <summary>
        /// 服务端缓存文件的压缩内容，供客户端初始化缓存；客户端缓存不小于服务端缓存时返回 null
        /// </summary>
        public static byte[] GetCacheBytes(long ClientCacheSize, int DB_ID)
        {
            // Locks the shared service instance rather than a new one, so no refresh or write runs
            // while the file is being read.
            DBCacheImplement ci = DBCacheService.GetInstance(DB_ID);
            byte[] bytes;
            lock (ci)
            {
                // Syncing first makes the bytes reflect the current database.
                ci.Refresh(true);
                // FileShare.ReadWrite lets the file open even though the cache's own SQLite
                // connection still holds it.
                using (var fs = new FileStream(ci.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Size check: a client reporting 0 bytes against a 40960-byte server file gets
                    // the content; one reporting 40960 or more gets null.
                    if (fs.Length <= ClientCacheSize) return null;
                    bytes = new byte[fs.Length];
                    // Read can return fewer bytes than asked for, so the loop repeats until the
                    // buffer is full or the stream ends.
                    int pos = 0, n;
                    while (pos < bytes.Length && (n = fs.Read(bytes, pos, bytes.Length - pos)) > 0) pos += n;
                }
            }
            // Compression runs after the lock is released, on the copied bytes.
            return TZip.Compress2Bytes(bytes);
        }
        #endregion

        #region 缓存状态
        public TableCacheStatus GetItem(string TableName)
        {
            TableCacheDefine c = TableCacheDefine.GetByName(TableName);
            // An unknown table name gives null, not an exception.
            return c == null ? null : GetItem(c.TableID);
        }

        public TableCacheStatus GetItem(int TableID)
        {
            lock (this)
            {
                TableCacheStatus st;
                // A table with a define but no status, such as one that could not be cached at
                // load time, gets a status now; an ID with no define gives null and adds nothing.
                if (!StatusList.TryGetValue(TableID, out st))
                {
                    TableCacheDefine c = TableCacheDefine.GetByID(TableID);
                    if (c == null) return null;
                    st = new TableCacheStatus(c);
                    StatusList[TableID] = st;
                }
                return st;
            }
        }

        public bool CanCache(string TableName)
        {
            TableCacheDefine c = TableCacheDefine.GetByName(TableName);
            return c != null && c.CanCache;
        }

        public bool CanCache(TableDefine define)
        {
            TableCacheDefine c = TableCacheDefine.GetByID(define.ID);
            return c != null && c.CanCache;
        }

        /// <summary>
        /// 检查表能否缓存：缓存需按主键和时间戳增量同步，缺少时设为不能缓存
        /// </summary>
        public bool CheckCanCache(TableDefine define)
        {
            TableCacheDefine c = TableCacheDefine.GetByID(define.ID);
            if (c == null || !c.CanCache) return false;
            // First-level tables are exempt. Other tables need both an ID field and a timestamp
            // field for incremental sync, and lacking either marks the define as not cacheable.
            if (!c.IsFirstLevelTable && (define.IDField == null || define.TimestampField == null))
            {
                c.SetCannotCache();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读入服务端(在服务端即数据库)的记录信息
        /// </summary>
        public void UpdateRefreshInfo()
        {
            // The info is fetched before the lock is taken, so the remote or database call does
            // not block other users of the cache.
            Dictionary<int, RecordRefreshInfo> infos = AppConst.IsClientSide ? Accessor.GetRefreshInfo(DB_ID) : GetRefreshInfoFromDB();
            DateTime now = DateTime.Now;
            lock (this)
            {
                foreach (var kv in infos)
                {
                    TableCacheStatus st = GetItem(kv.Key);
                    // IDs that have no define are skipped.
                    if (st == null) continue;
                    st.ServerRefreshInfo = kv.Value;
                    st.LastCheckTime = now;
                    // Schedules the next check CheckSeconds later, for example 10:00:00 becomes
                    // 10:00:10; until then CheckTables on the server does not query the database
                    // again.
                    st.NextRefreshTime = now.AddSeconds(CheckSeconds);
                }
            }
        }

        /// <summary>
        /// 数据库中各缓存表的记录数和最大时间戳
        /// </summary>
        public Dictionary<int, RecordRefreshInfo> GetRefreshInfoFromDB()
        {
            var result = new Dictionary<int, RecordRefreshInfo>();
            List<TableCacheStatus> list;
            // Takes a snapshot under the lock so the database queries below run without holding
            // it.
            lock (this) list = new List<TableCacheStatus>(StatusList.Values);
            using (TConnection db = ConnectionService.GetConnection(DB_ID))
            {
                foreach (TableCacheStatus st in list)
                {
                    // Only plain tables (TableDefineCode.Table) that already exist in the cache
                    // file are queried.
                    if (st.CanCache && st.CacheDefine.TableType_Code == TableDefineCode.Table && IsCached(st))
                        result[st.TableID] = DBHelper.GetRefreshInfo(db, st.TableName, st.TimestampField);
                }
            }
            return result;
        }

        /// <summary>
        /// 服务端缓存中各表的记录信息(先与数据库同步)
        /// </summary>
        public Dictionary<int, RecordRefreshInfo> GetRefreshInfoFromCache()
        {
            var result = new Dictionary<int, RecordRefreshInfo>();
            lock (this)
            {
                // Syncs with the database first, so the LocalRefreshInfo values returned are
                // current.
                Refresh(true);
                foreach (TableCacheStatus st in StatusList.Values)
                {
                    if (st.CanCache && IsCached(st)) result[st.TableID] = st.LocalRefreshInfo;
                }
            }
            return result;
        }
        #endregion

        #region 过时设置
        public void SetStale()
        {
            lock (this)
                foreach (TableCacheStatus st in StatusList.Values) st.SetStale();
        }

        public void SetStale(TableCacheDefine define)
        {
            TableCacheStatus st = GetItem(define.TableID);
            if (st != null) st.SetStale();
        }

        public void SetStale(TableDefine define)
        {
            TableCacheStatus st = GetItem(define.ID);
            if (st != null) st.SetStale();
        }

        public void SetStale(string[] tables)
        {
            foreach (string s in tables)
            {
                TableCacheStatus st = GetItem(s);
                if (st != null) st.SetStale();
            }
        }

        /// <summary>
        /// 实体中可更新的表都设为过时
        /// </summary>
        public void SetStale(EntityDefine entity)
        {
            foreach (EntityTableDefine define in entity.Tables)
            {
                // Read-only tables of the entity are left as they are.
                if (!define.IsReadOnly) SetStale(define.Table);
            }
        }

        /// <summary>
        /// 重新取得实体各表的服务端记录信息，过时的表立即刷新
        /// </summary>
        public void CheckUpdate(EntityDefine entity)
        {
            foreach (EntityTableDefine define in entity.Tables)
            {
                TableCacheStatus st = GetItem(define.Table.ID);
                if (st == null || !st.CanCache) continue;
                // MinValue makes the next server-side CheckTables query the database at once. The
                // client never reads server info in CheckTables, so it marks the table stale
                // instead.
                st.NextRefreshTime = DateTime.MinValue;
                if (AppConst.IsClientSide) st.SetStale();
                CheckTables(st.TableName);
            }
        }
        #endregion

        #region 刷新
        public void CheckTables(string fromtable)
        {
            CheckTables(new string[] { fromtable });
        }

        /// <summary>
        /// 确保这些表在缓存中是最新的
        /// </summary>
        public void CheckTables(string[] fromtables)
        {
            lock (this)
            {
                foreach (string name in fromtables)
                {
                    TableCacheStatus st = GetItem(name);
                    if (st == null || !st.CanCache) continue;
                    // On the server the database is queried at most once per CheckSeconds for each
                    // table, when NextRefreshTime has passed.
                    if (!AppConst.IsClientSide && DateTime.Now >= st.NextRefreshTime)
                    {
                        using (TConnection db = ConnectionService.GetConnection(DB_ID))
                            st.ServerRefreshInfo = DBHelper.GetRefreshInfo(db, st.TableName, st.TimestampField);
                        st.LastCheckTime = DateTime.Now;
                        st.NextRefreshTime = st.LastCheckTime.AddSeconds(CheckSeconds);
                    }
                    // A table is refreshed when it is stale or when it has not been created in the
                    // cache file yet.
                    if (st.IsStale() || !IsCached(st))
                        RefreshTable(st);
                }
            }
        }

        public void Refresh(int TableID)
        {
            TableCacheStatus st = GetItem(TableID);
            if (st == null || !st.CanCache) return;
            lock (this)
            {
                // Clearing the schedule under the lock forces CheckTables to recheck now.
                st.NextRefreshTime = DateTime.MinValue;
                CheckTables(st.TableName);
            }
        }

        /// <summary>
        /// 刷新已缓存的表；CheckServer 时服务端先重新读取数据库的记录信息，客户端把所有缓存表交服务端比较
        /// </summary>
        public void Refresh(bool CheckServer)
        {
            lock (this)
            {
                // On the server, every table's database info is read again before staleness is
                // judged.
                if (CheckServer && !AppConst.IsClientSide) UpdateRefreshInfo();
                var list = new List<TableCacheStatus>();
                foreach (TableCacheStatus st in StatusList.Values)
                {
                    // Only tables already in the file are considered. Because && binds tighter
                    // than ||, a client with CheckServer sends every cached table to the server;
                    // otherwise only stale tables are taken.
                    if (st.CanCache && IsCached(st) && (st.IsStale() || CheckServer && AppConst.IsClientSide)) list.Add(st);
                }
                if (list.Count == 0) return;
                if (!AppConst.IsClientSide)
                {
                    // The server syncs each table from the database, each in its own transaction.
                    foreach (TableCacheStatus st in list) RefreshTable(st);
                    return;
                }
                //客户端一次取回所有变化的表
                var refreshList = new Dictionary<int, RecordRefreshInfo>();
                foreach (TableCacheStatus st in list)
                {
                    // Creating or rebuilding the table first means LocalRefreshInfo describes the
                    // table structure that will receive the rows.
                    PrepareTable(st);
                    refreshList[st.TableID] = st.LocalRefreshInfo;
                }
                // One call returns deltas only for the tables the server found changed; each delta
                // is matched back to its status by table name.
                foreach (TableDeltaInfo delta in Accessor.FetchAllTable(refreshList, DB_ID))
                {
                    TableCacheStatus st = GetItem(delta.Table.TableName);
                    if (st != null) ApplyDelta(st, delta);
                }
            }
        }

        /// <summary>
        /// 重新读入缓存状态和服务端记录信息
        /// </summary>
        public void Reload()
        {
            lock (this)
            {
                // Clearing the list makes UpdateRefreshInfo reload it from the file through the
                // StatusList getter.
                _StatusList = null;
                UpdateRefreshInfo();
            }
        }

        //已在缓存库中建立的表
        private bool IsCached(TableCacheStatus st)
        {
            return TableCacheStatus.TableExists(Connection, st.TableName);
        }

        //表结构过时或不存在时重建缓存表(核心表由同步建立)
        private void PrepareTable(TableCacheStatus st)
        {
            // First-level tables are created by the sync itself, not here.
            if (st.IsFirstLevelTable) return;
            if (st.IsStructureStale() || !IsCached(st))
                st.CreateTable(Connection);
        }

        private void RefreshTable(TableCacheStatus st)
        {
            PrepareTable(st);
            if (AppConst.IsClientSide)
            {
                // The client asks only for rows newer than its own maximum; with a local maximum
                // timestamp of 500, only rows above 500 come back.
                TWhereInfo where = new TWhereInfo(st.TimestampField, TWhereOperator.Great, st.LocalRefreshInfo.MaxTimestamp);
                ApplyDelta(st, Accessor.FetchDetla(st.TableID, "*", where, st.ForceRefresh));
                return;
            }
            using (TConnection db = ConnectionService.GetConnection(DB_ID))
            {
                // The sync and the status update share one transaction; on failure both are rolled
                // back and the exception is passed on.
                Connection.BeginTransaction();
                try
                {
                    DBHelper.SynchronizeTable(db, Connection, st.TableName, st.IDFieldName, st.TimestampField);
                    MarkUpdated(st, DBHelper.GetRefreshInfo(Connection, st.TableName, st.TimestampField));
                    Connection.CommitTransaction();
                }
                catch (Exception)
                {
                    Connection.RollbackTransaction();
                    throw;
                }
            }
            // The change event is raised only after a successful commit.
            st.RaiseAfterChanged(TableCacheChangeActionReason.Updated);
        }

        //把服务端的增量合并到缓存表；合并后与服务端不一致(有删除)时整表重新取
        private void ApplyDelta(TableCacheStatus st, TableDeltaInfo delta)
        {
            Connection.BeginTransaction();
            try
            {
                // After merging, the local count and maximum timestamp are compared with the
                // server's; a mismatch means rows were deleted on the server or the delta was not
                // complete.
                MergeRows(st, delta.Table);
                if (!st.GetRefreshInfo(Connection).Equals(delta.RefreshInfo))
                {
                    // If the delta already holds as many rows as the server's record count, it is
                    // the whole table and is reused. Otherwise the whole table is fetched.
                    // Example: server count 120, delta of 5 rows, 123 local rows after the merge,
                    // so a full fetch follows.
                    TableDeltaInfo all = delta.Table.Rows.Count == delta.RefreshInfo.RecordCount ? delta : Accessor.FetchDetla(st.TableID, "*", null, false);
                    // All local rows are deleted before the full set is inserted, so rows deleted
                    // on the server go away.
                    DBHelper.ExecuteNonQuery(Connection, string.Format("delete from {0}", st.TableName));
                    MergeRows(st, all.Table);
                    // The status then records the refresh info of the full fetch.
                    delta = all;
                }
                MarkUpdated(st, delta.RefreshInfo);
                Connection.CommitTransaction();
            }
            catch (Exception)
            {
                Connection.RollbackTransaction();
                throw;
            }
            st.RaiseAfterChanged(TableCacheChangeActionReason.Updated);
        }

        private void MarkUpdated(TableCacheStatus st, RecordRefreshInfo info)
        {
            // First-level tables also record the define's timestamp, and the status row is saved
            // only when that timestamp changed.
            if (st.IsFirstLevelTable && st.LastTableTimestamp != st.CacheDefine.Timestamp)
            {
                st.LastTableTimestamp = st.CacheDefine.Timestamp;
                st.SaveItem(Connection);
            }
            st.SetUpdated(Connection, info);
        }

        private void MergeRows(TableCacheStatus st, DataTable table)
        {
            // A null or empty delta changes nothing.
            if (table == null || table.Rows.Count == 0) return;
            DBHelper.ChangeTimestamp(st.TimestampField, table);
            // Reading one row takes the cache table's columns, so the insert SQL fits the cache
            // schema; it is built once and reused for every row.
            DataTable tbDef = DBHelper.ExecuteTable(Connection, string.Format("select * from {0} limit 1", st.TableName));
            string insertSQL = DBHelper.CreateSqliteInsertSql(table, tbDef, st.TableName);
            foreach (DataRow row in table.Rows)
                DBHelper.ExecuteNonQuery(Connection, insertSQL, new RecEventContext(row));
        }
        #endregion

        #region 取数
        /// <summary>
        /// 从缓存中取实体表的数据，表不能缓存时返回 null
        /// </summary>
        public DataTable FetchTable(EntityFetchContext e)
        {
            TableCacheDefine c = TableCacheDefine.GetByID(e.Define.Table.ID);
            // Null tells the caller that this table is not served from the cache.
            if (c == null || !c.CanCache) return null;
            return FetchTable(c.TableName, e.SelectFields, e.WhereInfo);
        }

        public DataTable FetchTable(string TableName, string SelectFields, TWhereInfo Where)
        {
            lock (this)
            {
                // Checking and selecting under one lock keeps a refresh from running between the
                // two.
                CheckTables(TableName);
                return SelectFromCache(TableName, SelectFields, Where);
            }
        }

        public DataTable FetchTable(string TableName, string SelectFields, TWhereInfo Where, bool ForceRefresh)
        {
            // Marking the table stale makes the CheckTables in FetchTable refresh it before the
            // select.
            if (ForceRefresh) SetStale(new string[] { TableName });
            return FetchTable(TableName, SelectFields, Where);
        }

        private DataTable SelectFromCache(string TableName, string SelectFields, TWhereInfo Where)
        {
            // Empty SelectFields means all columns; for example "ID,Name" on table T with a where
            // clause gives "select ID,Name from T where ...".
            string sql = string.Format("select {0} from {1}", string.IsNullOrEmpty(SelectFields) ? "*" : SelectFields, TableName);
            if (Where != null && !Where.IsEmpty()) sql += " where " + Where.SQL;
            DataTable result = DBHelper.ExecuteTable(Connection, sql);
            result.TableName = TableName;
            return result;
        }

        /// <summary>
        /// 服务端：从缓存取表的数据及缓存的记录信息
        /// </summary>
        public TableDeltaInfo FetchDetlaTableFromCache(string TableName, string SelectFields, TWhereInfo where, bool ForceRefresh)
        {
            lock (this)
            {
                TableCacheStatus st = GetItem(TableName);
                // Here an unknown table throws instead of returning null.
                if (st == null) throw new MDAException("表 {0} 没有缓存定义", TableName);
                if (ForceRefresh) st.SetStale();
                CheckTables(TableName);
                return new TableDeltaInfo { Table = SelectFromCache(TableName, SelectFields, where), RefreshInfo = st.LocalRefreshInfo };
            }
        }

        /// <summary>
        /// 服务端：直接从数据库取表的数据及数据库的记录信息
        /// </summary>
        public TableDeltaInfo FetchDetlaTableFromDB(int TableID, string SelectFields, TWhereInfo where, bool ForceRefresh)
        {
            TableCacheStatus st = GetItem(TableID);
            if (st == null) throw new MDAException("表 ID={0} 没有缓存定义", TableID);
            // ForceRefresh only marks the cache stale; the data returned here is read from the
            // database directly.
            if (ForceRefresh) st.SetStale();
            using (TConnection db = ConnectionService.GetConnection(DB_ID))
            {
                // PageSize is passed along with the ID field name, so the read is limited by
                // PageSize records.
                DataTable table = DBHelper.ExecuteTable(db, st.TableName, st.IDFieldName, string.IsNullOrEmpty(SelectFields) ? "*" : SelectFields, where, PageSize);
                DBHelper.ChangeTimestamp(st.TimestampField, table);
                return new TableDeltaInfo { Table = table, RefreshInfo = DBHelper.GetRefreshInfo(db, st.TableName, st.TimestampField) };
            }
        }

        /// <summary>
        /// 服务端：按客户端各表的记录信息，返回有变化的表自客户端最大时间戳以来的记录
        /// </summary>
        public TableDeltaInfo[] FetchAllTable(Dictionary<int, RecordRefreshInfo> RefreshList)
        {
            var result = new List<TableDeltaInfo>();
            lock (this)
            {
                foreach (var kv in RefreshList)
                {
                    TableCacheStatus st = GetItem(kv.Key);
                    if (st == null || !st.CanCache) continue;
                    // The server cache is brought up to date before it is compared with the
                    // client's info.
                    CheckTables(st.TableName);
                    // Tables whose info matches the client's are left out, so the client receives
                    // only changed tables.
                    if (st.LocalRefreshInfo.Equals(kv.Value)) continue;
                    // The filter uses the client's maximum timestamp, so the delta holds exactly
                    // the rows the client has not seen yet.
                    TWhereInfo where = new TWhereInfo(st.TimestampField, TWhereOperator.Great, kv.Value.MaxTimestamp);
                    result.Add(new TableDeltaInfo { Table = SelectFromCache(st.TableName, "*", where), RefreshInfo = st.LocalRefreshInfo });
                }
            }
            return result.ToArray();
        }
        #endregion

        #region 缓存文件
        /// <summary>
        /// 清空缓存库：删除所有非核心的缓存表及其状态，只留核心表
        /// </summary>
        public void MakeEmptyCacheDB()
        {
            lock (this)
            {
                // Iterates over a copy because entries are removed from StatusList inside the
                // loop.
                foreach (TableCacheStatus st in new List<TableCacheStatus>(StatusList.Values))
                {
                    // First-level tables and their status stay in place.
                    if (st.IsFirstLevelTable) continue;
                    if (TableCacheStatus.TableExists(Connection, st.TableName))
                        DBHelper.ExecuteNonQuery(Connection, string.Format("drop table {0}", st.TableName));
                    st.DeleteItem(Connection);
                    StatusList.Remove(st.TableID);
                }
                // vacuum shrinks the file after the dropped tables.
                DBHelper.ExecuteNonQuery(Connection, "vacuum");
            }
        }

        /// <summary>
        /// 关闭并删除缓存文件
        /// </summary>
        public void DeleteFile()
        {
            lock (this)
            {
                // The connection is closed before the delete, and ClearAllPools releases pooled
                // SQLite handles that could still hold the file open.
                Dispose();
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(FileName)) File.Delete(FileName);
            }
        }

        public void Dispose()
        {
            if (_Connection != null)
            {
                _Connection.Dispose();
                _Connection = null;
            }
            // Both the connection and the status list are rebuilt on next access, so an instance
            // can be used again after Dispose.
            _StatusList = null;
        }
        #endregion
    }
}
