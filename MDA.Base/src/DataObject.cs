/*
 * Holds one keyed record with a name, group key, timestamp and payload, and moves it between a
 * database row and memory. Load reads the Item_ID, Item_Name, Group_ID, Timestamp and Data
 * columns, passes both keys through ObjectToKey and deserializes the payload. Save deletes any row
 * with the same Item_ID and inserts a fresh one, so both must use the same column names.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base {
    /// <summary>
    /// Ïî¼¶ÀàÐÍ
    /// </summary>
    [Serializable]
    public class DataObject<TKey> : ISupportName {
        TKey id;
        /// <summary>
        /// Òƶ¯
        /// </summary>
        public TKey ID {
            get { return id; }
            set { id = value; }
        }

        string name;
        /// <summary>
        /// Òƶ¯
        /// </summary>
        public string Name {
            get { return name; }
            set { name = value; }
        }

        long timestamp;
        /// <summary>
        /// Òƶ¯
        /// </summary>
        public long Timestamp {
            get { return timestamp; }
            set { timestamp = value; }
        }

        TKey groupId;
        /// <summary>
        /// Òƶ¯
        /// </summary>
        public TKey Group_ID {
            get { return groupId; }
            set { groupId = value; }
        }

        object data;
        /// <summary>
        /// Data = ²»ÄÜΪ Null
        /// </summary>
        public object Data {
            get { return data; }
            set { data = value; }
        }

        public DataObject() { }

        public DataObject(TKey ID, string Name, TKey Group_ID, long Timestamp, object Data) {
            this.ID = ID;
            this.Name = Name;
            this.Timestamp = Timestamp;
            this.Group_ID = Group_ID;
            this.Data = Data;
        }

        public DataObject(TKey ID, string Name, long Timestamp, object Data): this(ID, Name, default(TKey), Timestamp, Data) { }

        public DataObject(TKey ID, string Name, long Timestamp): this(ID, Name, Timestamp, null) { }

        /// <summary>
        /// The source object itself becomes Data, so the payload is the record the fields were
        /// copied from.
        /// </summary>
        public DataObject(ISupportIDNameTimestamp<TKey> Data) : this(Data.ID, Data.Name, Data.Group_ID, Data.Timestamp, Data) { }

        /// <summary>
        /// obj must not be null, since GetType is called on it; a type other than long or DBNull
        /// must unbox exactly as TKey or the cast throws.
        /// </summary>
        public static TKey ObjectToKey(object obj) {
			if (obj.GetType() == typeof(long)) { // µÚÒ»ÖÖÇéÐÎ£¬Oracle/PostgreSql ·µ»ØµÄ ID ²»ÊÇ Int32
				// Unless TKey is long, a long is narrowed to Int32 before the cast, so this branch
				// succeeds when TKey is long, int or object; when narrowed, a value beyond the
				// Int32 range throws OverflowException.
				object reValue= (typeof(TKey) == typeof(long)) ? obj : Convert.ToInt32(obj);
				return (TKey)reValue;
			}
            if (obj.GetType() == typeof(DBNull)) return default(TKey); //µÚ¶þÖÖÇéÐÎPostgreSql ·µ»ØµÄ ID ÖÐ DB ÊÇ null ÖµµÄ¼ÇÂ¼ÊÇ NULL
			return (TKey)obj;
		}

        public void Load(IRecContext reader) {
            ID = ObjectToKey(reader["Item_ID"].Value);
            Name = reader["Item_Name"].AsString;
            Group_ID = ObjectToKey(reader["Group_ID"].Value);
            Timestamp = reader["Timestamp"].AsInt64;
            Data = TUtility.DeserializeBin(reader["Data"].AsBinary);
        }

        public void Save(TConnection aDB, string TableName, bool IncludeData) {
            if (IncludeData) {
                byte[] buffer = TUtility.SerializeBin(Data);
                // Doubled braces survive Format, so with TableName Items the text reads delete
                // from Items where Item_ID = {0}; leaving placeholders for ExecuteNonQuery.
                string sql = string.Format("delete from {0} where Item_ID = {{0}};\r\n" + "insert into {0}(Item_ID,Item_Name,Group_ID,Timestamp,DataSize, Data) \r\n" + "values({{0}},{{1}},{{2}},{{3}},{{4}},{{5}});", TableName);
                // A null Name is written as an empty string, and DataSize is the byte length of
                // the serialized payload.
                aDB.ExecuteNonQuery(sql, ID, (Name != null) ? Name : string.Empty, Group_ID, Timestamp, buffer.Length, buffer);
            } else {
                // This insert omits DataSize and Data, so any payload the deleted row held is not
                // carried over.
                string sql = string.Format("delete from {0} where Item_ID = {{0}};\r\n" + "insert into {0}(Item_ID,Item_Name,Group_ID,Timestamp) \r\n" + "values({{0}},{{1}},{{2}},{{3}});", TableName);
                aDB.ExecuteNonQuery(sql, ID, (Name != null) ? Name : string.Empty, Group_ID, Timestamp);
            }
        }

        string ISupportName.ObjectName {
            get { return Name; }
        }
    }
}
