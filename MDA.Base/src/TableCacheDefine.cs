/*
 * Keeps a process-wide cache of table cache definitions, keyed by table id and also searchable by
 * name. Init fills the cache row by row from a data table, and Refresh clears it and calls
 * DBCacheService.Init. Each entry reads its columns in Load and can write or remove its own row in
 * mdTableCache through SaveItem and DeleteItem on a caller's connection. The full table definition
 * and the map of physical tables are each fetched on first use and then reused; the map is held in
 * a static dictionary keyed by table id. The caching mode drives CanCache, NeedSaveToCache and the
 * legacy KeepSeconds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using System.IO.Compression;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 代表一个表的缓存定义。
    /// </summary>
    [Serializable]
    public class TableCacheDefine : EventArgs, ISupportName
    {
        /// <summary>
        /// Not serialized, so a deserialized instance starts with this null and GetDefine fetches
        /// it again.
        /// </summary>
        [NonSerialized]
        private TableDefine _Define; //表定义

        /// <summary>
        /// 表ID
        /// </summary>
        public int TableID { get; private set; }
        /// <summary>
        /// 表格类型
        /// </summary>
        public TableDefineCode TableType_Code { get; private set; }
        /// <summary>
        /// 数据库关联
        /// </summary>
        public int DB_ID { get; private set; }
        /// <summary>
        /// 应用关联
        /// </summary>
        public int App_ID { get; private set; }
        /// <summary>
        /// 表格名字
        /// </summary>
        public string TableName { get; private set; }


        /// <summary>
        /// 数据保留秒数，0表示不保存在数据库中
        /// </summary>
        [Obsolete]
        public int KeepSeconds
        {
            get
            {
                // Only CachePhysicalTable reports 180; NoCache and CannotCache both report 0.
                return this.CacheType_Code == TableCacheTypeCode.CachePhysicalTable ? 180 : 0;
            }
            set
            {
                // Any positive value selects CachePhysicalTable and anything else selects NoCache,
                // so setting 60 and reading back gives 180.
                if(value>0)
                    this.CacheType_Code = TableCacheTypeCode.CachePhysicalTable;
                else
                    this.CacheType_Code = TableCacheTypeCode.NoCache;
            }
        }

        /// <summary>
        /// 缓存类型
        /// </summary>
        public TableCacheTypeCode CacheType_Code { get; set; }

        /// <summary>
        /// 是否可以缓存
        /// </summary>
        public bool CanCache
        {
            get
            {
                return CacheType_Code == TableCacheTypeCode.CachePhysicalTable;
            }
        }


        /// <summary>
        /// 是否需要保存到缓存中，必须是物理表
        /// </summary>
        public bool NeedSaveToCache
        {
            get
            {
                // Both conditions must hold, so an entry whose cache mode allows caching but whose
                // type is not PhysicalTable gives CanCache true and this false.
                return TableType_Code == TableDefineCode.PhysicalTable && CacheType_Code == TableCacheTypeCode.CachePhysicalTable;
            }
        }

        /// <summary>
        /// 时间戳
        /// </summary>
        public long Timestamp { get; private set; }

        internal TableCacheDefine()
        {
        }

        internal void Load(DataRow aRow)
        {
            // Column names must match exactly, because the DataRow indexer throws on an unknown
            // column; the two type codes are cast from their stored integers.
            this.TableID = TConvert.ToInt(aRow["Table_ID"]);
            this.TableName = TConvert.ToString(aRow["Table_Name"]);
            this.TableType_Code = (TableDefineCode)TConvert.ToInt(aRow["TableType_Code"]);
            this.DB_ID = TConvert.ToInt(aRow["DB_ID"]);
            this.App_ID = TConvert.ToInt(aRow["App_ID"]);
            this.CacheType_Code = (TableCacheTypeCode)TConvert.ToInt(aRow["CacheType_Code"]);
            this.Timestamp = TConvert.ToTimestamp(aRow["Timestamp"]);
        }

        internal void DeleteItem(TConnection conn)
        {
            // The id is an int formatted into the statement, and every row with that id is
            // removed.
            string tmpSql = string.Format("delete from mdTableCache where table_id={0}", TableID);
            DBHelper.ExecuteNonQuery(conn, tmpSql);
        }

        internal void SaveItem(TConnection conn)
        {
            // The placeholders {0} to {6} are filled by DBHelper.ExecuteNonQuery with the seven
            // values that follow, in the same order as the column list.
            string tmpSql = "replace into mdTableCache(\r\nTable_ID,Table_Name,TableType_Code, DB_ID, App_ID, CacheType_Code,Timestamp\r\n)\r\nvalues({0},{1},{2},{3},{4},{5},{6})";
            DBHelper.ExecuteNonQuery(conn, tmpSql, TableID,
                TableName, (int)TableType_Code, DB_ID, App_ID, CacheType_Code, Timestamp);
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
                TableName = value;
            }
        }

        #endregion

        /// <summary>
        /// 获取表格定义
        /// </summary>
        /// <returns></returns>
        public TableDefine GetDefine()
        {
            // Looked up once per instance and reused on later calls.
            if (_Define == null)
                _Define = TableDefine.GetByID(TableID, true);
            return _Define;
        }

        /// <summary>
        /// 是否为核心表
        /// </summary>
        internal bool IsFirstLevelTable
        {
            get
            {
                return TableCoreItem.IsFirstLevelTable(TableID);
            }
        }

        /// <summary>
        /// 返回ID字段
        /// </summary>
        internal string GetIDFieldName()
        {
            // The key field name comes from the full table definition for ordinary tables and from
            // TableCoreItem by table name for first-level tables.
            if (!IsFirstLevelTable)
                return TableDefine.GetByID(TableID, true).IDField.Field_Name;
            else
            {
                return TableCoreItem.FirstLevelTables[this.TableName].KeyFieldName;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}", TableName);
        }

        /// <summary>
        /// 获得指定数据库的所有表格定义
        /// </summary>
        /// <param name="DB_ID"></param>
        /// <returns></returns>
        public static List<TableCacheDefine> GetDefines(int DB_ID)
        {
            List<TableCacheDefine> rs = new List<TableCacheDefine>();

            // Scans every cached entry and returns an empty list when none belongs to the
            // database.
            foreach (TableCacheDefine def in Provider.Values)
            {
                if (def.DB_ID == DB_ID)
                    rs.Add(def);
            }
            return rs;
        }

        /// <summary>
        /// 设置该表不能缓存
        /// </summary>
        public void SetCannotCache()
        {
            // Afterwards CanCache and NeedSaveToCache are false and KeepSeconds reads 0.
            CacheType_Code = TableCacheTypeCode.CannotCache;
        }

        /// <summary>
        /// Shared by all instances: cached definitions by id and name, and the memoized
        /// physical-table maps by table id.
        /// </summary>
        private static KeyNameDictionary<int, TableCacheDefine> Provider = new KeyNameDictionary<int, TableCacheDefine>();
        static Dictionary<int, Dictionary<int, int>> Table2PTableList = new Dictionary<int, Dictionary<int, int>>();


        internal static TableCacheDefine GetByID(int TableID)
        {
            TableCacheDefine tmpRet = Provider[TableID, false];
            // The null check here shows that a miss yields null rather than throwing.
            if (tmpRet != null)
                return tmpRet;
            else
            {
                // Reloads only when the cache is completely empty; an id that is missing from a
                // filled cache returns null without a reload.
                if (Provider.Count == 0)
                {
                    Refresh();
                    tmpRet = Provider[TableID, false];
                }
                return tmpRet;
            }
        }

        /// <summary>
        /// 返回一组物理表
        /// </summary>
        /// <returns>返回的字典的key为逻辑关系的TableID</returns>
        public Dictionary<int, int> GetPhysicalTables()
        {
            Dictionary<int, int> r = null;
            // Built once per table id and never cleared by Refresh, so later changes to
            // definitions do not rebuild an existing map.
            if (!Table2PTableList.TryGetValue(TableID, out  r))
            {
                r = new Dictionary<int, int>();
                // DoGetPhysicalTables fills the new dictionary, which is stored only after it is
                // filled.
                this.GetDefine().DoGetPhysicalTables(r);
                Table2PTableList[TableID] = r;
            }
            return r;
        }

        internal static void Refresh()
        {
            // Cleared first so that entries for tables that no longer exist do not survive the
            // reload.
            Provider.Clear();
            DBCacheService.Init();
        }

        internal static void Init(System.Data.DataTable aTable)
        {
            TableCacheDefine def;
            foreach (DataRow Row in aTable.Rows)
            {
                def = new TableCacheDefine();
                def.Load(Row);
                // A duplicate Table_ID replaces the earlier entry, so the last row wins.
                Provider[def.TableID] = def;
            }
        }

        internal static TableCacheDefine GetByName(string TableName)
        {
            // Passes false as the second indexer argument, as the id lookup in GetByID does, but
            // this lookup never triggers a reload.
            return Provider[TableName,false];
        }
    }
}
