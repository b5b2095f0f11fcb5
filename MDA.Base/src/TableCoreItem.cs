/*
 * Loads the first-level tables listed in mdTableCore into a static dictionary keyed by Table_ID.
 * Init builds a complete new dictionary from the DataTable rows and only then replaces
 * FirstLevelTables, so readers see either the old list or the full new one. IsFirstLevelTable and
 * lookups depend on Init having run; before that the list is empty.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 核心表(mdTableCore)：缓存里直接按表名、主键和 Timestamp 同步的一级表，不依赖 mdTable 的定义
    /// </summary>
    [Serializable]
    public class TableCoreItem : ISupportName
    {
        public int TableID { get; private set; }
        public string TableName { get; private set; }
        public string KeyFieldName { get; private set; }
        public long Timestamp { get; private set; }

        /// <summary>
        /// Supplies the name used by ISupportName, which is the table name.
        /// </summary>
        public string ObjectName { get { return TableName; } }

        /// <summary>一级表清单，可按 Table_ID 或表名查找</summary>
        public static KeyNameDictionary<int, TableCoreItem> FirstLevelTables { get; private set; } = new KeyNameDictionary<int, TableCoreItem>();

        /// <summary>
        /// Returns false for every ID until Init has loaded a list containing it.
        /// </summary>
        public static bool IsFirstLevelTable(int TableID)
        {
            return FirstLevelTables.ContainsKey(TableID);
        }

        internal static void Init(DataTable aTable)
        {
            var list = new KeyNameDictionary<int, TableCoreItem>();
            foreach (DataRow row in aTable.Rows)
            {
                var item = new TableCoreItem
                {
                    TableID = TConvert.ToInt(row["Table_ID"]),
                    TableName = TConvert.ToString(row["Table_Name"]),
                    KeyFieldName = TConvert.ToString(row["KeyField_Name"]),
                    Timestamp = TConvert.ToTimestamp(row["Timestamp"])
                };
                // Assigns by key instead of calling Add, so a repeated Table_ID does not throw;
                // the last such row wins.
                list[item.TableID] = item;
            }
            // Replaces the whole list in one assignment, so tables missing from aTable drop out of
            // the new list.
            FirstLevelTables = list;
        }

        public override string ToString()
        {
            return TableName;
        }
    }
}
