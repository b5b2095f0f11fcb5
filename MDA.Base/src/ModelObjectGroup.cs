/*
 * Holds a group key and its DataObject items, and stores the whole list as one binary blob. Load
 * reads Group_ID and the blob from a record; the Data setter deserializes the blob into Items, and
 * the getter serializes Items back. Save replaces the group's rows in both tables with a single
 * row holding that blob. Items must be assigned, through the constructor, Load or Data, before
 * Data is read.
 */
using System.Collections.Generic;
using System.Linq;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体对象数据组
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    // ItemType = DataObject<TKey>
    public class ModelObjectGroup<TKey>
    {
        public TKey Group_ID { get; private set; }
        public List<DataObject<TKey>> Items { get; private set; }

        public ModelObjectGroup() { }

        public ModelObjectGroup(TKey Group_ID, List<DataObject<TKey>> Items)
        {
            this.Group_ID = Group_ID;
            this.Items = Items;
        }

        public void Load(IRecContext reader)
        {
            Group_ID = DataObject<TKey>.ObjectToKey(reader["Group_ID"].Value);
            // Assigning Data runs the setter, so loading replaces Items with the deserialized
            // array.
            Data = reader["Data"].AsBinary;
        }

        public byte[] Data
        {
            get
            {
                // An empty list yields null rather than an empty blob, so Save stores a size of 0
                // and DBNull.
                if (Items.Count == 0)
                    return null;
                else
                    return TUtility.SerializeBin(Items.ToArray());
            }
            set
            {
                // A null blob, e.g. a stored DBNull, becomes an empty list, so Items is never left
                // null after a set.
                if (value != null)
                    Items = new List<DataObject<TKey>>((DataObject<TKey>[])TUtility.DeserializeBin(value));
                else
                    Items = new List<DataObject<TKey>>();
            }
        }

        /// <summary>
        /// 保存模型数据组
        /// </summary>
        /// <param name="aDB">数据库连接对象</param>
        /// <param name="GroupTableName">组表名</param>
        /// <param name="TableName">数据表名</param>
        public void Save(TConnection aDB, string GroupTableName, string TableName)
        {

            // The doubled braces survive string.Format as {0}, {1} and {2}, which ExecuteNonQuery
            // fills from its arguments. Rows in TableName are deleted first, then the group row,
            // and then the new group row is inserted.
            string sql = string.Format(@"
delete from {1} where Group_ID = {{0}};
delete from {0} where Group_ID = {{0}};
insert into {0}(Group_ID,DataSize,Data) 
values({{0}},{{1}},{{2}});", GroupTableName, TableName);
            // Data is read only once, so the items are serialized a single time for both the size
            // and the value.
            byte[] data = Data;
            aDB.ExecuteNonQuery(sql, Group_ID, data == null ? 0 : data.Length, data == null ? (object)System.DBNull.Value : data);
        }
    }
}
