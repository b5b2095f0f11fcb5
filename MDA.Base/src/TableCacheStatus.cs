/*
 * Tracks how the local SQLite copy of one cached table, identified by TableID, compares with the
 * server. It keeps the structure timestamp, local and server refresh info (record count, max
 * timestamp, time) and a ForceRefresh flag. Load reads a mymda_CacheStatus row and SaveItem writes
 * one. CreateTable rebuilds the local table and its indexes in one transaction and resets the
 * status. IsStale weighs structure mismatch, ForceRefresh and local/server info to decide on a
 * refresh, and SetUpdated records a finished refresh. Change notifications go to the handlers
 * registered for TableID in DBCacheService.HandlerList, with a guard against reentry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class TableCacheStatus : System.EventArgs, ISupportName
    {
        /// <summary>
        /// Lazily filled copy of the table definition, excluded from serialization; it is reset to
        /// null whenever TableID is set so GetDefine reloads it for the new ID.
        /// </summary>
        [NonSerialized]
        TableDefine _Define;
        /// <summary>
        /// Reentrancy flag for RaiseAfterChanged: while it is true, raises made from inside a
        /// handler are ignored.
        /// </summary>
        bool _isInside;
        public int TableID { get; private set; }
        public TableCacheDefine CacheDefine
        {
            // Looked up by TableID on every access rather than stored, so TableName, CanCache and
            // the staleness checks all depend on GetByID resolving this ID.
            get { return TableCacheDefine.GetByID(TableID); }
        }
        public string TableName
        {
            get { return CacheDefine.TableName; }
        }
        public long LastTableTimestamp { get; set; }
        public RecordRefreshInfo LocalRefreshInfo { get; set; }
        public RecordRefreshInfo ServerRefreshInfo { get; set; }
        public Boolean ForceRefresh { get; set; }
        public DateTime LastCheckTime { get; set; }
        public DateTime NextRefreshTime { get; set; }
        public Boolean CanCache
        {
            get { return CacheDefine.CanCache; }
        }
        internal bool IsFirstLevelTable
        {
            get { return TableCoreItem.IsFirstLevelTable(TableID); }
        }


        internal TableCacheStatus()
        {
        }

        /// <summary>
        /// LastTableTimestamp starts at 0, so IsStructureStale reports true for a Table-type define
        /// until CreateTable records the define's Timestamp, unless that Timestamp is itself 0.
        /// </summary>
        internal TableCacheStatus(TableCacheDefine cDefine)
        {
            TableID = cDefine.TableID;
            _Define = null;
            if (!cDefine.NeedSaveToCache)
                LastTableTimestamp = 0;
            else
                LastTableTimestamp = 0;
            LocalRefreshInfo = RecordRefreshInfo.Empty;
            ServerRefreshInfo = RecordRefreshInfo.Unknow;
        }

        /// <summary>
        /// ForceRefresh has no column in mymda_CacheStatus, so it keeps its in-memory value here.
        /// </summary>
        internal void Load(DataRow aRow)
        {
            TableID = aRow["Table_ID"].ToInt();
            _Define = null;
            LastTableTimestamp = aRow["LastTableTimestamp"].ToTimestamp();
            LocalRefreshInfo = new RecordRefreshInfo(aRow["LocalRecordCount"].ToInt(), aRow["LocalMaxTimestamp"].ToLong(), aRow["LocalTime"].ToDateTime());
            ServerRefreshInfo = new RecordRefreshInfo(aRow["ServerRecordCount"].ToInt(), aRow["ServerMaxTimestamp"].ToLong(), aRow["ServerTime"].ToDateTime());
        }

        internal void DeleteItem(TConnection conn)
        {
            String deleteSql = String.Format("delete from mymda_CacheStatus where table_id={0}", TableID);
            DBHelper.ExecuteNonQuery(conn, deleteSql);
        }
        internal void SaveItem(TConnection conn)
        {
            // Placeholders {0}..{7} are filled in argument order by DBHelper.ExecuteNonQuery;
            // REPLACE INTO is SQLite's insert-or-replace.
            String sql = "replace into mymda_CacheStatus(\r\nTable_ID,\r\nLastTableTimestamp,\r\nLocalRecordCount,LocalMaxTimestamp,LocalTime,\r\nServerRecordCount,ServerMaxTimestamp,ServerTime\r\n)\r\nvalues({0},{1},{2},{3},{4},{5},{6},{7})";
            DBHelper.ExecuteNonQuery(conn, sql, TableID, LastTableTimestamp, 
                LocalRefreshInfo.RecordCount, LocalRefreshInfo.MaxTimestamp, LocalRefreshInfo.Time, ServerRefreshInfo.RecordCount, ServerRefreshInfo.MaxTimestamp, ServerRefreshInfo.Time);
        }
        /// <summary>
        /// Writes the same info into both the local and the server columns, so the stored row
        /// records the table as in sync without needing an instance.
        /// </summary>
        internal static void SaveItem(TConnection conn, int TableID, RecordRefreshInfo info, Int64 LastTableTimestamp)
        { String sql = "replace into mymda_CacheStatus(\r\nTable_ID,\r\nLastTableTimestamp,\r\nLocalRecordCount,LocalMaxTimestamp,LocalTime,\r\nServerRecordCount,ServerMaxTimestamp,ServerTime\r\n)\r\nvalues({0},{1},{2},{3},{4},{5},{6},{7})";
            DBHelper.ExecuteNonQuery(conn, sql, TableID, LastTableTimestamp, info.RecordCount, info.MaxTimestamp, info.Time, info.RecordCount, info.MaxTimestamp, info.Time);
        }
        internal static Boolean TableExists(TConnection conn, string TableName)
        {
            Object o = DBHelper.ExecuteScalar(conn, "SELECT count(*) as cnt  FROM sqlite_master where type='table' and name={0}", TableName);
            // SQLite returns count(*) as a 64-bit integer, hence the Int64 unbox.
            if ((Int64)o == 0) return false;
            else return true;
        }
        internal void CreateTable(TConnection conn)
        {
            // Drop, create, indexes and the status row share one transaction, so a failure rolls
            // back the database changes and rethrows to the caller.
            try
            {
                conn.BeginTransaction();
                TableDefine tDefine = TableDefine.GetByID(TableID, true);
                String CreateTableSQL = DBHelper.CreateSqliteTableSQL(tDefine, TableName);
                if (TableExists(conn, TableName))
                    DBHelper.ExecuteNonQuery(conn, String.Format("drop table {0}", TableName));
                DBHelper.ExecuteNonQuery(conn, CreateTableSQL);
                foreach (IndexDefine id in tDefine.Indexes)
                {
                    // Index name is TableName_IndexName: table Foo, index IX on "A,B", unique,
                    // gives "create unique index Foo_IX on Foo(A,B)"; a non-unique index leaves an
                    // empty word in the statement.
                    DBHelper.ExecuteNonQuery(conn, String.Format("create {3} index {0}_{1} on {0}({2})",
                                                 TableName, id.Index_Name, id.Field_Names,id.IsUnique?"unique":""));
                }
                LocalRefreshInfo = RecordRefreshInfo.Empty;
                ServerRefreshInfo = RecordRefreshInfo.Unknow;
                // Recording the define's current Timestamp makes IsStructureStale false for the
                // new table.
                LastTableTimestamp = CacheDefine.Timestamp;
                SaveItem(conn);
                conn.CommitTransaction();
            }
            catch (Exception)
            {
                conn.RollbackTransaction();
                throw;
            }
        }


        #region ISupportName 成员

        public string ObjectName
        {
            get
            {
                return TableName;
            }
            set
            {
                // ObjectName is derived from TableName and cannot be set.
                throw new NotSupportedException();
            }
        }

        #endregion

        //最后缓存的级别对象定义已经与对应数据库里的级别定义不匹配
        internal Boolean IsStructureStale()
        {
            // Only Table-type defines can be structure-stale. Example: stored 5 against a define
            // Timestamp of 7 gives true.
            return CacheDefine.TableType_Code == TableDefineCode.Table && LastTableTimestamp != CacheDefine.Timestamp;
        }
        //是否过时
        internal Boolean IsStale()
        {
            // Checks run in order: no define or a non-Table type is never stale, then a structure
            // mismatch, then ForceRefresh, and finally any difference between local and server
            // info.
            if (CacheDefine == null) return false;
            if (CacheDefine.TableType_Code != TableDefineCode.Table)
            {
                return false;
            }
            if (IsStructureStale()) return true;
            if (ForceRefresh) return true;
            if (LocalRefreshInfo.Equals(ServerRefreshInfo)) return false;
            return true;
        }
        //删除这个编档里的某些ID的记录
        internal void RemoveIDs(TConnection conn, List<int> DeleteIds)
        {
            DBHelper.RemoveIDs(conn, TableName, IDFieldName, DeleteIds);
        }
        //获取表定义 
        public TableDefine GetDefine()
        {
            // Loaded once per TableID and reused until Load or a constructor clears it.
            if (_Define == null) _Define = TableDefine.GetByID(TableID, true);
            return _Define;
        }
        //获取本地数据表的最大时戳和记录行数
        internal RecordRefreshInfo GetRefreshInfo(TConnection conn)
        {
            // First-level tables always use a column literally named Timestamp.
            if (IsFirstLevelTable)
                return DBHelper.GetRefreshInfo(conn, TableName, "Timestamp");
            else
                return DBHelper.GetRefreshInfo(conn, TableName, TimestampField);
        }
        //编档主ID字段名
        internal String IDFieldName
        {
            get
            {
                // First-level tables take their key from TableCoreItem's registry and others from
                // the loaded definition's ID field.
                if (IsFirstLevelTable)
                    return TableCoreItem.FirstLevelTables[TableName].KeyFieldName;
                else
                    return GetDefine().IDField.Field_Name;
            }
        }
        //编档时间戳字段名 
        internal String TimestampField
        {
            get
            {
                // Tables whose define has DB_ID 1 use the fixed column name Timestamp; others use
                // the definition's timestamp field.
                if (CacheDefine.DB_ID == 1)
                    return "Timestamp";
                else
                    return GetDefine().TimestampField.Field_Name;
            }
        }
        //将丢失级别定义的级别设置成太旧
        internal void SetStructureStale(TConnection conn)
        {
            LocalRefreshInfo = RecordRefreshInfo.Empty;
            // -1 makes IsStructureStale true for a Table-type define unless its Timestamp is also
            // -1; the local table is dropped unless it is first-level, and the status row is
            // persisted.
            LastTableTimestamp = -1;
            if (TableExists(conn, TableName) && !IsFirstLevelTable)
                conn.ExecuteNonQuery(String.Format("drop table {0}", TableName));
            SaveItem(conn);
        }
        //将一个表项设置为无效
        internal void SetStale()
        {
            // Staled is raised only when the flag goes from false to true, so repeated calls
            // notify once until SetUpdated clears it.
            if (!ForceRefresh)
            {
                ForceRefresh = true;
                RaiseAfterChanged(TableCacheChangeActionReason.Staled);
            }                
        }
        internal void RaiseAfterChanged(TableCacheChangeActionReason reason)
        {
            if (_isInside) return;//避免递归调用
            try
            {
                _isInside = true;
                TableCacheChangeAction action;
                if (DBCacheService.HandlerList.TryGetValue(TableID, out action))
                {
                    // Handlers are picked by the reason's integer value and run in list order; an
                    // exception escapes after finally resets _isInside.
                    foreach (Action<TableCacheStatus> t in action.Actions[(int)reason])
                    {
                        t(this);
                    }
                }
            }
            finally
            {
                _isInside = false;
            }
        }
        internal void SetUpdated(TConnection conn, RecordRefreshInfo serverInfo)
        {
            // ForceRefresh is cleared in memory either way. Setting both infos to the server's
            // info makes IsStale's equality check pass, and the row is rewritten only when
            // something changed.
            ForceRefresh = false;
            if (!LocalRefreshInfo.Equals(serverInfo) || !ServerRefreshInfo.Equals(serverInfo))
            {
                ServerRefreshInfo = serverInfo;
                LocalRefreshInfo = serverInfo;
                SaveItem(conn);
            }
        }

        public override string ToString()
        {
            return String.Format("{0}", TableName);
        }
    }


}
