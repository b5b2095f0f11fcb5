/*
 * Static entry point for reading table data. Every query overload resolves a TableDefine, looking
 * it up by name with TableDefine.GetByName where needed, and ends in the GetTable methods of one
 * lazily created DataServiceImplement. Lookups by ID or name field return one column value, or an
 * array of columns, from the first matching row. Two of them keep the fetched DataTable in
 * MemCacheService for a short time. GetTitle turns a key, or a group plus a key, into display text
 * through dictionaries held in MemCacheService. Those dictionaries are filled from the table on
 * demand and dropped when DBCacheService reports the table as updated.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Welroren.MDA.Utils;

    public class DataService
    {
        /// <summary>
        /// Placeholder texts stored in the title maps when a key is still missing after the second
        /// query. The two-field form serves the group-and-key lookup and yields text such as
        /// "(Group_ID=3,ID= 7)".
        /// </summary>
        private const string ErrorKeyString2 = "({0}={1},{2}= {3})";
        private const string ErrorKeyString = "({0}={1})";
        /// <summary>
        /// Created on the first read of Instance and returned by every later read; all static query
        /// methods below go through it.
        /// </summary>
        private static DataServiceImplement _Instance;

        public static DataServiceImplement Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new DataServiceImplement();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// These overloads fill in "*" for the field list and null for the filter whenever the
        /// caller leaves either out, then pass the call to the shared instance.
        /// </summary>
        public static DataTable GetTable(TableDefine table)
        {
            return Instance.GetTable(table, "*", null);
        }

        public static DataTable GetTable(TableDefine table, string Fields)
        {
            return Instance.GetTable(table, Fields, null);
        }

        public static DataTable GetTable(TableDefine table, TWhereInfo qry)
        {
            return Instance.GetTable(table, "*", qry);
        }

        /// <summary>
        /// Returns the resultField column of the row whose ID field equals id, or null when no row
        /// matches. The whole row ("*") is fetched and cached under a tag made of the table name
        /// and id, so different resultField values for the same row share one query.
        /// </summary>
        public static object GetFieldValue(TableDefine define, int id, string resultField)
        {
            string tag = string.Format("DataManager__GetFieldValue{0}_{1}", define.Name, id);
            DataTable t = MemCacheService.GetObject(false, tag) as DataTable;
            if (t == null)
            {
                TWhereInfo info = new TWhereInfo();
                info.AddField(define.GetIDField(true).Field_Name, TWhereOperator.Equal, id);
                t = GetTable(define, "*", info);
                // Cached with lifetime value 20 (0x14) and NoStorage. An empty result is cached
                // too, so a missing ID keeps returning null until the entry expires.
                MemCacheService.Add(false, tag, t, 0x14, MemCacheItemOption.NoStorage);
            }

            if (t.Rows.Count == 0)
            {
                return null;
            }

            return t.Rows[0][resultField];
        }

        public static List<object> GetFieldValueList(string TableName, string lookupField, object lookupValue, string resultField)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetFieldValueList(define, lookupField, lookupValue, resultField);
        }

        /// <summary>
        /// Returns resultField from every row whose lookupField equals lookupValue, in the order
        /// the table returns them, and an empty list when none match. Only resultField is selected,
        /// so the row indexer must use that same name.
        /// </summary>
        public static List<object> GetFieldValueList(TableDefine define, string lookupField, object lookupValue, string resultField)
        {
            TWhereInfo info = new TWhereInfo();
            info.AddField(lookupField, TWhereOperator.Equal, lookupValue);
            DataTable t = GetTable(define, resultField, info);
            List<object> list = new List<object>(t.Rows.Count);
            foreach (DataRow row in t.Rows)
            {
                list.Add(row[resultField]);
            }

            return list;
        }

        public static object GetFieldValue(string TableName, string Name, string resultField)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetFieldValue(define, Name, resultField);
        }

        public static object[] GetFieldValues(string TableName, string Name, string resultFields)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetFieldValues(define, Name, resultFields);
        }

        public static object[] GetFieldValues(TableDefine define, string Name, string resultFields)
        {
            // The comma-separated list is split with empty entries dropped, so "Code,,Title" asks
            // for two columns.
            return GetFieldValues(define, Name, resultFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Filters on the table's NameField and reads only the first matching row. The returned
        /// array holds that row's values in the same order as resultFields, or the method returns
        /// null when nothing matches. Nothing is cached here, unlike GetFieldValue.
        /// </summary>
        public static object[] GetFieldValues(TableDefine define, string Name, string[] resultFields)
        {
            TWhereInfo info = new TWhereInfo();
            info.AddField(define.NameField.Field_Name, TWhereOperator.Equal, Name);
            DataTable t = GetTable(define, resultFields, info);
            if (t.Rows.Count == 0)
            {
                return null;
            }

            object[] objArray = new object[resultFields.Length];
            for (int i = 0; i < resultFields.Length; i++)
            {
                objArray[i] = t.Rows[0][resultFields[i]];
            }

            return objArray;
        }

        public static object[] GetFieldValues(string tableName, int id, string resultFields)
        {
            TableDefine define = TableDefine.GetByName(tableName, true);
            return GetFieldValues(define, id, resultFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public static object[] GetFieldValues(string tableName, int id, string[] resultFields)
        {
            TableDefine define = TableDefine.GetByName(tableName, true);
            return GetFieldValues(define, id, resultFields);
        }

        public static object[] GetFieldValues(TableDefine define, int id, string resultFields)
        {
            return GetFieldValues(define, id, resultFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Same as the name form above, but the filter is on IDField.
        /// </summary>
        public static object[] GetFieldValues(TableDefine define, int id, string[] resultFields)
        {
            TWhereInfo info = new TWhereInfo();
            info.AddField(define.IDField.Field_Name, TWhereOperator.Equal, id);
            DataTable t = GetTable(define, resultFields, info);
            if (t.Rows.Count == 0)
            {
                return null;
            }

            object[] objArray = new object[resultFields.Length];
            for (int i = 0; i < resultFields.Length; i++)
            {
                objArray[i] = t.Rows[0][resultFields[i]];
            }

            return objArray;
        }

        public static DataTable GetTable(string TableName, string[] resultFields, TWhereInfo where)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetTable(define, TStringHelper.Merge(resultFields, ','), where);
        }

        /// <summary>
        /// The field array is joined with ',' by TStringHelper.Merge into the string form that the
        /// string overload takes.
        /// </summary>
        public static DataTable GetTable(TableDefine define, string[] resultFields, TWhereInfo where)
        {
            return GetTable(define, TStringHelper.Merge(resultFields, ','), where);
        }

        /// <summary>
        /// Name-field counterpart of the ID lookup. Its tag carries "_Name", so it never collides
        /// with an ID-keyed entry, and it is cached with lifetime value 5 instead of 20.
        /// </summary>
        public static object GetFieldValue(TableDefine define, string Name, string resultField)
        {
            string tag = string.Format("DataManager__GetFieldValue_Name{0}_{1}", define.Name, Name);
            DataTable t = MemCacheService.GetObject(false, tag) as DataTable;
            if (t == null)
            {
                TWhereInfo info = new TWhereInfo();
                info.AddField(define.NameField.Field_Name, TWhereOperator.Equal, Name);
                t = GetTable(define, "*", info);
                MemCacheService.Add(false, tag, t, 5, MemCacheItemOption.NoStorage);
            }

            if (t.Rows.Count == 0)
            {
                return null;
            }

            return t.Rows[0][resultField];
        }

        public static object GetFieldValue(string tableName, int id, string resultField)
        {
            TableDefine define = TableDefine.GetByName(tableName, true);
            return GetFieldValue(define, id, resultField);
        }

        public static DataTable GetTable(string TableName, string Fields, TWhereInfo qry)
        {
            TableDefine table = TableDefine.GetByName(TableName, true);
            return Instance.GetTable(table, Fields, qry);
        }

        public static DataTable GetTable(string TableName, string Fields)
        {
            return Instance.GetTable(TableName, Fields, null);
        }

        public static DataTable GetTable(string TableName, TWhereInfo qry)
        {
            return Instance.GetTable(TableName, "*", qry);
        }

        public static DataTable GetTable(string TableName)
        {
            return Instance.GetTable(TableName, "*");
        }

        public static DataTable GetTable(TableDefine table, string Fields, TWhereInfo qry)
        {
            return Instance.GetTable(table, Fields, qry);
        }

        /// <summary>
        /// Returns the cached key-to-text dictionary for one table, key field and text field,
        /// creating an empty one when none is cached.
        /// </summary>
        private static Dictionary<int, string> GetIDNameMap(TableDefine tableDefine, string keyFieldName, string TextFieldName)
        {
            string tag = string.Format("IDNameMaps_{0}_{1}_Map_{2}", tableDefine.Table_Name, keyFieldName, TextFieldName);
            Dictionary<int, string> dictionary = MemCacheService.GetObject(false, tag) as Dictionary<int, string>;
            if (dictionary == null)
            {
                dictionary = new Dictionary<int, string>();
                // Key 0 is seeded with an empty string, so a zero key resolves to "" without a
                // query. This entry also makes Count start at 1, which GetTitle uses to tell a
                // never-filled map from one already loaded.
                dictionary[0] = string.Empty;
                MemCacheService.Add(false, tag, dictionary, 180, MemCacheItemOption.NoStorage);
                // Registered each time a map is created, so an update to the table reaches
                // RemoveCacheHandler.
                DBCacheService.AddHandler(tableDefine.Table_Name, new Action<TableCacheStatus>(DataService.RemoveCacheHandler), TableCacheChangeActionReason.Updated);
            }

            return dictionary;
        }

        private static void RemoveCacheHandler(TableCacheStatus e)
        {
            // "IDNameMaps_" plus the table name is the beginning shared by every map tag that both
            // GetIDNameMap methods build for that table.
            string tag = string.Format("IDNameMaps_{0}", e.TableName);
            MemCacheService.Scavage(false, tag, true);
        }

        /// <summary>
        /// Resolves KeyValue against the table's ID field and its title field.
        /// </summary>
        public static string GetTitle(string TableName, int KeyValue)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetTitle(define, define.IDField.Field_Name, KeyValue, define.GetTitleField(true).Field_Name);
        }

        public static string GetIDTitle(string TableName, int KeyValue, string ResultField)
        {
            TableDefine define = TableDefine.GetByName(TableName, true);
            return GetTitle(define, define.IDField.Field_Name, KeyValue, ResultField);
        }

        /// <summary>
        /// Group variant, keyed by a long that packs group and key; it is seeded with 0L for the
        /// same reason as the int map.
        /// </summary>
        private static Dictionary<long, string> GetIDNameMap2(TableDefine tableDefine, string GroupFieldName, string keyFieldName, string TextFieldName)
        {
            string tag = string.Format("IDNameMaps_{0}_{1}_{2}_Map_{3}", new object[] { tableDefine.Table_Name, GroupFieldName, keyFieldName, TextFieldName });
            Dictionary<long, string> dictionary = MemCacheService.GetObject(false, tag) as Dictionary<long, string>;
            if (dictionary == null)
            {
                dictionary = new Dictionary<long, string>();
                dictionary[0L] = string.Empty;
                MemCacheService.Add(false, tag, dictionary, 180, MemCacheItemOption.NoStorage);
                DBCacheService.AddHandler(tableDefine.Table_Name, new Action<TableCacheStatus>(DataService.RemoveCacheHandler), TableCacheChangeActionReason.Updated);
            }

            return dictionary;
        }

        /// <summary>
        /// Returns the ResultField text for the row that matches both GroupValue and KeyValue, from
        /// the map or by querying. An empty KeyField means the ID field.
        /// </summary>
        public static string GetTitle(TableDefine Define, string GroupField, string KeyField, int GroupValue, int KeyValue, string ResultField)
        {
            if (string.IsNullOrEmpty(KeyField))
            {
                KeyField = Define.IDField.Field_Name;
            }

            Dictionary<long, string> map = GetIDNameMap2(Define, GroupField, KeyField, ResultField);
            string str;
            // The group goes in the upper 32 bits and the key is added below. For example,
            // GroupValue 3 and KeyValue 7 give 3 × 4294967296 + 7 = 12884901895.
            long key = (((long)GroupValue) << 0x20) + KeyValue;
            if (!map.TryGetValue(key, out str))
            {
                // An entry whose key part is 0 under this group marks that the whole group was
                // already fetched once.
                long num2 = ((long)GroupValue) << 0x20;
                TWhereInfo where = new TWhereInfo();
                where.AddField(GroupField, TWhereOperator.Equal, GroupValue);
                // When the group is already loaded, only the missing key is queried. Otherwise the
                // marker is set and the whole group is fetched, filling every key of the group in
                // one query.
                if (map.ContainsKey(num2))
                {
                    where.AddField(KeyField, TWhereOperator.Equal, KeyValue);
                }
                else
                {
                    map[num2] = string.Empty;
                }

                // At most two passes run the same query. After the second miss a placeholder text
                // is stored and returned, so the next call for that key answers from the map
                // without querying.
                int num3 = 0;
                while (num3 < 2)
                {
                    DataTable table = GetTable(Define, new string[] { GroupField, KeyField, ResultField }, where);
                    foreach (DataRow row in table.Rows)
                    {
                        // Columns are read by position, which follows the order of the field array
                        // passed to GetTable: group, key, then text.
                        long num4 = (((long)TConvert.ToInt(row[0])) << 0x20) + TConvert.ToInt(row[1]);
                        map[num4] = TConvert.ToString(row[2]);
                    }

                    if (map.TryGetValue(key, out str))
                    {
                        break;
                    }

                    if (num3 != 0)
                    {
                        str = string.Format(ErrorKeyString2, new object[] { GroupField, GroupValue, KeyField, KeyValue });
                        map[key] = str;
                    }

                    num3++;
                }
            }

            return str;
        }

        /// <summary>
        /// Single-key form: returns text from the map or fills the map from the table, with an
        /// empty KeyField meaning the ID field.
        /// </summary>
        public static string GetTitle(TableDefine Define, string KeyField, int KeyValue, string ResultField)
        {
            if (string.IsNullOrEmpty(KeyField))
            {
                KeyField = Define.IDField.Field_Name;
            }

            Dictionary<int, string> dictionary = GetIDNameMap(Define, KeyField, ResultField);
            string str = null;
            if (!dictionary.TryGetValue(KeyValue, out str))
            {
                TWhereInfo where = null;
                // A Count of 1 means only the seeded 0 entry exists, so where stays null and the
                // first miss loads the whole table. Once the map holds loaded keys, later misses
                // query only KeyValue.
                if (dictionary.Count > 1)
                {
                    where = new TWhereInfo();
                    where.AddField(KeyField, TWhereOperator.Equal, KeyValue);
                }

                int index = 0;
                while (index < 2)
                {
                    DataTable table = GetTable(Define, new string[] { KeyField, ResultField }, where);
                    foreach (DataRow row in table.Rows)
                    {
                        dictionary[TConvert.ToInt(row[0])] = TConvert.ToString(row[1]);
                    }

                    if (dictionary.TryGetValue(KeyValue, out str))
                    {
                        break;
                    }

                    // For example, "(Code=42)" is stored for a missing key 42 when KeyField is
                    // "Code".
                    if (index != 0)
                    {
                        str = string.Format(ErrorKeyString, KeyField, KeyValue);
                        dictionary[KeyValue] = str;
                    }

                    index++;
                }
            }

            return str;
        }
    }
}
