/*
 * A static facade over per-database SQLite cache instances, plus a registry of callbacks for
 * changes to table cache status. Init must run first: it loads the app, provider, table-core and
 * cache definitions into memory. On the server side it first pulls those metadata tables and every
 * cached first-level table from the main connection into the local SQLite copy, inside one
 * transaction. Every other call resolves a DBCacheImplement through GetInstance, which builds
 * instances lazily and keeps them in _InstanceList. The call is then delegated to that instance,
 * so fetches, staleness marks and connections for one database share one cache object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base {
    public static class DBCacheService {
        #region 监控TableCacheStatus的更新
        /// <summary>
        /// Cache instances keyed by DB_ID in the high 32 bits and the DB section in the low bits;
        /// null until the first GetInstance and again after Clear.
        /// </summary>
        private static Dictionary<Int64, DBCacheImplement> _InstanceList;

        /// <summary>
        /// Callback lists per table ID, created the first time a handler is added for that table
        /// and never removed, even when their lists become empty.
        /// </summary>
        internal static Dictionary<int, TableCacheChangeAction> HandlerList = new Dictionary<int, TableCacheChangeAction>();

        /// <summary>
        /// Names unknown to TableCacheDefine are ignored silently, so registering a handler for an
        /// uncached table does nothing.
        /// </summary>
        public static void AddHandler(string tableName, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            var tableDefine = TableCacheDefine.GetByName(tableName);
            if(tableDefine == null) return;
            TableCacheChangeAction actl = null;
            // Creates the table's TableCacheChangeAction on first use, so later handlers for the
            // same table share one entry.
            if(!HandlerList.TryGetValue(tableDefine.TableID, out actl)) {
                actl = new TableCacheChangeAction(tableDefine);
                HandlerList.Add(tableDefine.TableID, actl);
            }
            actl.AddAction(action, reason);
        }

        /// <summary>
        /// Same as the name overload, but resolves the definition by ID; unknown IDs are ignored.
        /// </summary>
        public static void AddHandler(int tableID, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            TableCacheDefine tableDefine = TableCacheDefine.GetByID(tableID);
            if(tableDefine == null) return;
            TableCacheChangeAction actl = null;
            if(!HandlerList.TryGetValue(tableDefine.TableID, out actl)) {
                actl = new TableCacheChangeAction(tableDefine);
                HandlerList.Add(tableDefine.TableID, actl);
            }
            actl.AddAction(action, reason);
        }

        /// <summary>
        /// Registers the same action for each name in turn; a name that fails the lookup is skipped
        /// without affecting the others.
        /// </summary>
        public static void AddHandler(string[] TableNames, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            foreach (var s in TableNames) {
                AddHandler(s, action, reason);
            }
        }

        public static void AddHandler(int[] TableIDs, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            foreach (var s in TableIDs) {
                AddHandler(s, action, reason);
            }
        }

        /// <summary>
        /// Removing from a table that never had a handler, or whose name is unknown, returns
        /// quietly.
        /// </summary>
        public static void RemoveHandler(string tableName, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            TableCacheDefine tableDefine = TableCacheDefine.GetByName(tableName);
            if(tableDefine == null) return;
            TableCacheChangeAction actl = null;
            if(!HandlerList.TryGetValue(tableDefine.TableID, out actl)) {
                return;
            }
            actl.RemoveAction(action, reason);
        }

        public static void RemoveHandler(int tableID, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            TableCacheDefine tableDefine = TableCacheDefine.GetByID(tableID);
            if(tableDefine == null) return;
            TableCacheChangeAction actl = null;
            if(!HandlerList.TryGetValue(tableDefine.TableID, out actl)) {
                return;
            }
            actl.RemoveAction(action, reason);
        }

        public static void RemoveHandler(string[] TableNames, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            foreach (var s in TableNames) {
                RemoveHandler(s, action, reason);
            }
        }

        public static void RemoveHandler(int[] TableIDs, Action<TableCacheStatus> action, TableCacheChangeActionReason reason) {
            foreach (var s in TableIDs) {
                RemoveHandler(s, action, reason);
            }
        }
        #endregion

        /// <summary>
        /// Must run before any cache lookup, because the definition classes it initialises are what
        /// every TableCacheDefine.GetByName and GetByID call reads.
        /// </summary>
        public static void Init() {
            // The client only reads the local SQLite copy of DB 1 and builds the cache instance
            // from it; syncing from the server happens only on the other branch.
            if(AppConst.IsClientSide) {
                using(var conn = DBCacheImplement.BuildSQLiteCache(1)) {
                    AppDefine.Init(DBHelper.ExecuteTable(conn, "select * from mdApp"));
                    ProviderDefine.Load(DBHelper.ExecuteTable(conn, "select * from mdProvider"));
                    TableCoreItem.Init(DBHelper.ExecuteTable(conn, "select * from mdTableCore"));
                    TableCacheDefine.Init(DBHelper.ExecuteTable(conn, "select * from mdTableCache"));
                }
                var instance = GetInstance(1);
                // GetInstance(1) creates and registers the instance if needed; Refresh(true) then
                // refreshes its cached tables from the freshly loaded definitions.
                instance.Refresh(true);
               
            } else {
                using(var mconn = ConnectionService.GetConnection(1)) {
                    using(TConnection sqlite = DBCacheImplement.BuildSQLiteCache(1)) {
                        // All metadata and table syncs share one SQLite transaction, so a failure
                        // part-way leaves the local copy as it was before Init.
                        sqlite.BeginTransaction();
                        try {
                            //应用必须合并
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdApp", "App_ID", "Timestamp");
                            
                            //中间件必须合并
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdProvider", "Provider_ID", "Timestamp");
                                
                            //表核心表和缓存核心表也许不需要检查更新，但表核心表的状态却又必须要苛刻检查
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdTableCore", "Table_ID", "Timestamp");
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdTableCache", "Table_ID", "Timestamp");
                            //合并表定义等
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdTable", "Table_ID", "Timestamp");
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdField", "Field_ID", "Timestamp");
                            DBHelper.SynchronizeTable(mconn, sqlite, "mdAtom", "Atom_ID", "Timestamp");

                            // Definitions are read back from the synced SQLite copy rather than
                            // from the main connection, so memory and the local cache agree.
                            AppDefine.Init(DBHelper.ExecuteTable(sqlite, "select * from mdApp"));
                            ProviderDefine.Load(DBHelper.ExecuteTable(sqlite, "select * from mdProvider"));
                            TableCoreItem.Init(DBHelper.ExecuteTable(sqlite, "select * from mdTableCore"));
                            TableCacheDefine.Init(DBHelper.ExecuteTable(sqlite, "select * from mdTableCache"));
                            var stList = DBCacheImplement.LoadStatus(sqlite);
                            StringBuilder sb = new StringBuilder();
                            // Builds one union-all query so the main database returns the row
                            // count and max Timestamp of every cached table in a single round
                            // trip.
                            foreach (var tdf in TableCoreItem.FirstLevelTables.Values) {
                                if(!sqlite.TableExists(tdf.TableName)) continue;
                                // Tables with no status row are not cached, so they are left out
                                // of the comparison query.
                                if(!stList.ContainsKey(tdf.TableID)) continue; //对于无缓存模式的表
                                    if(sb.Length > 0) sb.AppendLine("union all");
                                    // For TableID 5 on table Customer this yields "select 5 as
                                    // Table_ID, count(*) as RecCount, max(Timestamp) as Timestamp
                                    // from Customer".
                                    string s = String.Format("select {0} as Table_ID, count(*) as RecCount, max(Timestamp)  as Timestamp from {1}", tdf.TableID, tdf.TableName);
                                    sb.AppendLine(s);
                            }
                            // With no qualifying tables, no query is sent and the empty DataTable
                            // makes the loop below do nothing.
                            var srcTable = sb.Length > 0 ? DBHelper.ExecuteTable(mconn, sb.ToString()) : new DataTable();

                            foreach (DataRow rw in srcTable.Rows) {
                                int id = TConvert.ToInt(rw[0]);
                                TableCoreItem TD = TableCoreItem.FirstLevelTables[id];
                                TableCacheStatus st;
                                if(stList.TryGetValue(id, out st)) {
                                    // now holds the server's row count and newest Timestamp,
                                    // stamped with the current time; local holds the same figures
                                    // taken from the SQLite copy.
                                    RecordRefreshInfo now = new RecordRefreshInfo(TConvert.ToInt(rw[1]), TConvert.ToTimestamp(rw[2]), DateTime.Now);
                                    RecordRefreshInfo local = DBHelper.GetRefreshInfo(sqlite, TD.TableName);
                                    // Resyncs if the stored status no longer matches the local
                                    // table or the server differs from it. For example, 120 rows
                                    // at T2 on the server against 118 rows at T1 locally triggers
                                    // a sync and records the server figures.
                                    if(st.LocalRefreshInfo != local || now != local) {
                                        DBHelper.SynchronizeTable(mconn, sqlite, TD.TableName, TD.KeyFieldName, "Timestamp");
                                        st.SetUpdated(sqlite, now);
                                    }
                                } else {
                                    DBHelper.SynchronizeTable(mconn, sqlite, TD.TableName, TD.KeyFieldName, "Timestamp");
                                    TableCacheStatus.SaveItem(sqlite, TD.TableID, DBHelper.GetRefreshInfo(sqlite, st.TableName), stList[TD.TableID].LastTableTimestamp);
                                }
                            }
                            sqlite.CommitTransaction();
                        } catch(Exception) {
                            // Rolls back and rethrows, so the caller sees the original error and
                            // the SQLite file keeps its pre-Init state.
                            sqlite.RollbackTransaction();
                            throw;
                        }
                        // Reads mdTableCache again after commit, so the in-memory cache
                        // definitions match what the transaction left in the local copy.
                        TableCacheDefine.Init(DBHelper.ExecuteTable(sqlite, "select * from mdTableCache"));
                    }
                }

            }
        }

        /// <summary>
        /// Lazily creates the dictionary and the instance for this DB_ID and section. A new
        /// instance gets UpdateRefreshInfo once, before it is returned.
        /// </summary>
        public static DBCacheImplement GetInstance(int DB_ID) {
            if(_InstanceList == null) _InstanceList = new Dictionary<Int64, DBCacheImplement>(1);
            int section = DBCacheImplement.GetDBSection(DB_ID);
            DBCacheImplement rs = null;
            // The cast to long happens before the shift, so the DB ID fits in the upper half:
            // DB_ID 1 with section 3 gives 4294967296 + 3 = 4294967299.
            long key = ((long)DB_ID << 32) + section;
            if(!_InstanceList.TryGetValue(key, out rs)) {
                rs = new DBCacheImplement(DB_ID);
                _InstanceList[key] = rs;
                rs.UpdateRefreshInfo();
            }
            return rs;
        }

        static DBCacheImplement GetInstance(TableCacheDefine cDefine) {//缓存定义
            return GetInstance(cDefine.DB_ID);
        }

        /// <summary>
        /// Uses only the first table to pick the database, so all names passed must live in the
        /// same cache database; an empty array is not allowed.
        /// </summary>
        static DBCacheImplement GetInstance(string[] fromtables) {
            return GetInstance(fromtables[0]);
        }

        /// <summary>
        /// Unlike AddHandler there is no null check here, so TableName must be a known cached
        /// table.
        /// </summary>
        internal static DBCacheImplement GetInstance(string TableName) {
            return GetInstance(TableCacheDefine.GetByName(TableName).DB_ID);
        }

        internal static DBCacheImplement GetInstance(TableDefine define) {
            return GetInstance(define.DB_ID);
        }

        //释放当前用户的所有DB缓存
        public static void Clear() {
            // Deletes each instance's cache file and disposes it, then drops the dictionary so the
            // next GetInstance starts from scratch.
            if(_InstanceList != null) {
                foreach (var ss in _InstanceList.Values) {
                    ss.DeleteFile();
                    ss.Dispose();
                }
                _InstanceList = null;
            }
        }

        //*************************
        //一、缓存对象是否存在
        //是否允许缓存某类数据库对象
        public static bool CanCache(int tableID) {
            var c = TableCacheDefine.GetByID(tableID);
            // Requires a valid tableID, since the definition is used without a null check.
            return GetInstance(c).CanCache(c.GetDefine());
        }

        public static bool CheckCanCache(TableDefine Define) {
            return GetInstance(Define).CheckCanCache(Define);
        }

        public static bool CanCache(TableDefine define) {
            return GetInstance(define).CanCache(define);
        }

        public static bool CanCache(string TableName) {
            return GetInstance(TableName).CanCache(TableName);
        }
        //*************************
        //二、数据刷新
        //刷新某些数据表
        public static DataTable FetchTable(EntityFetchContext e) {
            return GetInstance(e.Define.Table.DB_ID).FetchTable(e);
        }

        /// <summary>
        /// Marks the table stale first so the following Refresh reloads it instead of treating the
        /// cached copy as current.
        /// </summary>
        public static void Refresh(TableDefine define) {
            GetInstance(define).SetStale(define);
            //对于激活的缓存，直接更新
            GetInstance(define).Refresh(define.ID);
        }
        //刷新一时激活的表格
        public static void Refresh() {
            if(_InstanceList == null) return;
            // Iterates a snapshot of the instances, so any change to _InstanceList during a
            // refresh cannot break the enumeration.
            var ls = new List<DBCacheImplement>(_InstanceList.Values);
            foreach (var ss in ls) {
                ss.Refresh(true);
            }
        }

        public static void Refresh(string TableName) {
            TableCacheDefine define = TableCacheDefine.GetByName(TableName);
            // Unknown names return without touching any cache.
            if (define == null) return;
            SetStale(define);
            GetInstance(define).Refresh(define.TableID);
        }

        //******************************
        //三、刷新数据表缓存数据
        public static DataTable FetchTable(string TableName, string SelectFields, TWhereInfo Where) {
            return GetInstance(TableName).FetchTable(TableName, SelectFields, Where);
        }

        public static DataTable FetchTable(string TableName, string SelectFields, TWhereInfo Where, bool ForceRefresh) {
            DBCacheImplement ci = GetInstance(TableName);
            // Forcing a refresh marks the table stale on the instance before fetching, and the
            // flag is also passed on to the fetch itself.
            if (ForceRefresh) {
                ci.SetStale(new string[] { TableName });
            }
            return ci.FetchTable(TableName, SelectFields, Where, ForceRefresh);
        }

        /// <summary>
        /// Reads the delta from the local cache by table name, while FetchDeltaTableFromDB below
        /// asks the instance to read it from the database by ID.
        /// </summary>
        internal static TableDeltaInfo FetchDeltaTable(int TableID, string SelectFields, TWhereInfo @where, bool ForceRefresh) {
            var c = TableCacheDefine.GetByID(TableID);
            var ci = GetInstance(c);
            return ci.FetchDetlaTableFromCache(c.TableName, SelectFields, @where, ForceRefresh);

        }

        internal static TableDeltaInfo FetchDeltaTableFromDB(int TableID, string SelectFields, TWhereInfo @where, bool ForceRefresh) {
            var c = TableCacheDefine.GetByID(TableID);
            var ci = GetInstance(c);
            return ci.FetchDetlaTableFromDB(TableID, SelectFields, @where, ForceRefresh);
        }

        //数据刷新

        public static TableCacheStatus GetItem(string TableName) {
            DBCacheImplement ci = GetInstance(TableName);
            return ci.GetItem(TableName);
        }

        public static TableCacheStatus GetItem(int TableID) {
            TableCacheDefine c = TableCacheDefine.GetByID(TableID);
            // Returns null for an unknown ID, whereas the name overload above has no such check.
            if(c == null) return null;
            DBCacheImplement ci = GetInstance(c);
            
            return ci.GetItem(TableID);
        }

        //数据更新
        public static void SetStale() {
            // Does nothing before any instance exists; otherwise every live instance is marked
            // stale.
            if(_InstanceList == null) return;
            foreach (var ss in _InstanceList.Values) {
                ss.SetStale();
            }
        }

        public static void SetStale(EntityDefine entity) {
            DBCacheImplement ci = GetInstance(entity.DB_ID);
            ci.SetStale(entity);
        }

        public static void CheckUpdate(EntityDefine entity) {
            DBCacheImplement ci = GetInstance(entity.DB_ID);
            ci.CheckUpdate(entity);
        }

        public static void SetStale(string tableName) {
            SetStale(TableCacheDefine.GetByName(tableName));
        }

        public static void SetStale(TableDefine define) {
            // Looks up the cache definition by the table's SourceName; a missing definition is
            // absorbed by the null check in the overload below.
            SetStale(TableCacheDefine.GetByName(define.SourceName));
        }

        public static void SetStale(TableCacheDefine define) {
            if(define == null) return;
            DBCacheImplement ci = GetInstance(define);
            ci.SetStale(define);
        }

        /// <summary>
        /// Every table in the array is marked stale on the instance chosen by the first name.
        /// </summary>
        public static void SetStale(string[] tables) {
            DBCacheImplement ci = GetInstance(tables[0]);
            ci.SetStale(tables);
        }

        public static void MakeEmptyCacheDB() {
            if(_InstanceList == null) return;
            foreach (var ss in _InstanceList.Values) {
                ss.MakeEmptyCacheDB();
            }
        }

        public static void CheckTables(int DBID, string[] fromtables) {
            DBCacheImplement ci = GetInstance(DBID);

            ci.CheckTables(fromtables);
        }

        /// <summary>
        /// CheckTables runs before the connection is handed out, so the listed tables are prepared
        /// in that database's cache first.
        /// </summary>
        public static TConnection GetConnnection(int DBID, string[] fromtables) {
            DBCacheImplement ci = GetInstance(DBID);
            ci.CheckTables(fromtables);
            return ci.Connection;
        }

        //以枚举(CCacheType、CacheableCode、DatabaseType.SQLite)指定缓存库时，枚举值即DB_ID
        public static TConnection GetConnnection(Enum DBID, string[] fromtables) {
            // The enum's numeric value is used directly as the DB_ID.
            return GetConnnection(Convert.ToInt32(DBID), fromtables);
        }

        internal static TConnection GetConnnection(int DBID, string fromtable) {
            DBCacheImplement ci = GetInstance(DBID);
            ci.CheckTables(fromtable);
            return ci.Connection;
        }

        public static TConnection GetConnnection(string[] fromtables) {
            // An empty table list yields a null connection rather than an error.
            if (fromtables.Length == 0) return null;
            DBCacheImplement ci = GetInstance(fromtables[0]);
            ci.CheckTables(fromtables);
            return ci.Connection;
        }

        public static void Reload() {
            if(_InstanceList == null) return;
            foreach (var ss in _InstanceList.Values) {
                ss.Reload();
            }
        }
    }

    /// <summary>
    /// Holds one table's change callbacks, split by reason into two lists indexed by the numeric
    /// value of TableCacheChangeActionReason.
    /// </summary>
    internal class TableCacheChangeAction {
        public Int32 TableID { get; set; }
        public Int32 DB_ID { get; set; }
        public List<Action<TableCacheStatus>>[] Actions { get; set; }
        public TableCacheChangeAction(TableCacheDefine define) {
            DB_ID = define.DB_ID;
            TableID = define.TableID;
            // Exactly two lists exist, so only reasons whose numeric value is 0 or 1 can be used.
            Actions = new List<Action<TableCacheStatus>>[]{
                new  List<Action<TableCacheStatus>>(),
                new  List<Action<TableCacheStatus>>(),
            };
        }

        internal void AddAction(Action<TableCacheStatus> action, TableCacheChangeActionReason Reason) {
            // Adding the same delegate twice for one reason keeps a single entry, using delegate
            // equality.
            if (!Actions[(int)Reason].Contains(action)) Actions[(int)Reason].Add(action);
        }

        internal void RemoveAction(Action<TableCacheStatus> action, TableCacheChangeActionReason Reason) {
            // Removing a delegate that was never added for this reason does nothing.
            if (Actions[(int)Reason].Contains(action)) Actions[(int)Reason].Remove(action);
        }
    }
   
}
