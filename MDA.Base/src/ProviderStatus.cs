/*
 * Holds the status record of a data provider (name, record count, highest timestamp, last refresh)
 * and helpers that store provider data in a local database according to its load-size mode.
 * LoadAll keeps all items serialized in the AllData column of the provider's mymda_ProviderStatus
 * row. LoadByGroup uses an item table and a group table, and LoadOneByOne uses a single data
 * table. LoadStatus reads or inserts the status row and creates any missing local tables. GetDate
 * and SaveData read and write the blob, and DoRemoveAll clears data for each mode. Lookups go
 * through the static ProviderStatusBuilder, whose generic base turns reader records into an
 * ObjectDictionary keyed by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class ProviderStatus : BaseModalObject<Int32>
    {
        public ProviderStatus()
        {
            this.m_ID = 0;
        }
        /// <summary>
        /// Item table template. {0} is the table name and {1} is the key SQL type from
        /// GetKeySQLType. Index names embed the table name so that they stay distinct for each
        /// table, and Item_Name uses the nocase collation for case-insensitive lookups.
        /// </summary>
        const string cc__xxx__Item_Create =
@"CREATE TABLE {0}(
       Item_id              {1},
       Item_Name            nvarchar(256) null collate nocase,
       Group_ID             {1} not NULL,
       Timestamp            bigint NULL,
       PRIMARY KEY (Item_id)
)
;
CREATE INDEX XIE1__{0} ON {0}
(
       Item_Name
);
CREATE INDEX XIE2__{0} ON {0}
(
       Group_ID
);
";
        /// <summary>
        /// Group table template: one row per Group_ID holding a data blob and its size.
        /// </summary>
        const string cc__xxx__Data_Create =
@"CREATE TABLE {0}(
       Group_ID             {1},
       DataSize             int,
       Data                 image,
       PRIMARY KEY (Group_ID)
)
";

        /// <summary>
        /// Single-table template for LoadOneByOne, where each item row carries its own blob and an
        /// optional Group_ID.
        /// </summary>
        const string cc__xxx_Create =
@"CREATE TABLE {0}(
       Item_id              {1},
       Item_Name            nvarchar(256) null  collate nocase  ,
       Group_ID             {1} NULL,
       DataSize             int,
       Data                 image,
       Timestamp            bigint NULL,
       PRIMARY KEY (Item_id)
)
;
CREATE INDEX XIE1__{0} ON {0}
(
       Item_Name
);
";
        /// <summary>
        /// Fields are read by column name, so the column order of the record does not matter.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            this.m_ID = reader["Provider_ID"].AsInt;

            this.Provider_Name = reader["Provider_Name"].AsString;

            this.RecCount = reader["RecCount"].AsInt64;

            this.MaxTimestamp = reader["MaxTimestamp"].AsTimestamp;

            this.LastRefreshTime = reader["LastRefreshTime"].AsDateTime;

            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public int Provider_ID
        {
            get { return this.m_ID; }
        }

        public string Provider_Name { get; set; }

        public Int64 RecCount { get; set; }

        public Int64 MaxTimestamp { get; set; }

        public DateTime LastRefreshTime { get; set; }
        public override Int64 Timestamp { get; set; }
        /// <summary>
        /// Resolved through ProviderDefine.GetByID on every access and never cached.
        /// </summary>
        public ProviderDefine Define
        {
            get
            {
                return ProviderDefine.GetByID(this.ID, true);
            }
        }

        /// <summary>
        /// Returns an empty dictionary when there is no row, or the blob is null or empty.
        /// Otherwise it deserializes an array of DataObject&lt;TKey&gt; and indexes it by ID, so a
        /// later duplicate ID replaces an earlier one.
        /// </summary>
        public ObjectDictionary<TKey> GetDate<TKey>(TConnection aDB, ProviderDefine Define)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();
            object[] Objects = aDB.ExecuteScalars("select AllData from mymda_ProviderStatus where Provider_ID = {0}",Define.ID);
            if(TConvert.IsAsNull(Objects))return result;
            byte[] data = TConvert.ToBinary(Objects[0]);
            if( data == null)return result;
            if(data.Length ==0)return result;
            DataObject<TKey>[] datas = (DataObject<TKey>[])TUtility.DeserializeBin(data);
            foreach (var item in datas)
            {
                result[item.ID] = item;
            }
            return result;
        }

        /// <summary>
        /// Takes the highest Timestamp over all providers loaded by the factory. It starts at 0, so
        /// the result is never negative.
        /// </summary>
        internal static long GetMaxTimestamp()
        {
            long result = 0;
            long ts = 0;
            foreach (var item in Provider.Load())
            {
                ts = ((ProviderStatus)item.Value.Data).Timestamp;
                if (ts > result) result = ts;
            }
            return result;
        }
        /// <summary>
        /// An empty dictionary gives 0. Timestamps 3, 9 and 5 give 9.
        /// </summary>
        public static long GetMaxTimestamp<TKey>(ObjectDictionary<TKey> Items)
        { 
            long result = 0; 
            foreach (var item in Items.Values)
            {
                if(result< item.Timestamp)result=item.Timestamp;
            }
            return result;
        }
        /// <summary>
        /// Writes the count, the highest timestamp and the serialized items into the existing
        /// status row only. The row is expected to exist already, as LoadStatus inserts it.
        /// </summary>
        public void SaveData<TKey>(TConnection aDB, ProviderDefine Define, ObjectDictionary<TKey> Items)
        {
            List<DataObject<TKey>> datas = new List<DataObject<TKey>>();
            Int64 maxts = GetMaxTimestamp<TKey>(Items);
            int RecCount = Items.Count;
            foreach (var item in Items.Values)
                datas.Add(item);
            byte[] data = TUtility.SerializeBin(datas.ToArray());

            aDB.ExecuteNonQuery("update mymda_ProviderStatus set RecCount= {1}, MaxTimestamp = {2}, DataSize = {3}, AllData = {4} where Provider_ID = {0}", Define.ID, RecCount, maxts, data.Length, data);
        }
        internal void Delete(TConnection aDB,  string ItemTableName, string GroupTableName, Object Group_ID)
        {
            // The doubled braces survive string.Format as {0}, which ExecuteNonQuery then fills
            // with Group_ID. With tables Items and Groups this gives "delete from Items where
            // Group_ID = {0}; delete from Groups where Group_ID = {0};".
            string Delete_Code = string.Format("delete from {0} where Group_ID = {{0}}; delete from {1} where Group_ID = {{0}};", 
                ItemTableName,GroupTableName, Group_ID);
            aDB.ExecuteNonQuery(Delete_Code,Group_ID);
        }



        /// <summary>
        /// Unlike the static overload, LoadAll here deletes the whole status row, not just its
        /// blob. The other modes empty only the tables that exist.
        /// </summary>
        internal void DoRemoveAll(TConnection aDB)
        {
            switch (this.Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    DBHelper.ExecuteNonQuery(aDB,"delete from mymda_ProviderStatus where Provider_ID = {0}", this.Define.ID);
                    break;
                case ModelDataLoadSize.LoadByGroup:
                    if (aDB.TableExists(this.Define.LocalGroupTableName))
                        aDB.ExecuteNonQuery(string.Format("delete from {0}",this.Define.LocalGroupTableName));
                    if (aDB.TableExists(this.Define.LocalDataTableName))
                        aDB.ExecuteNonQuery(string.Format("delete from {0}",this.Define.LocalDataTableName));
                    break;
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    if (aDB.TableExists(this.Define.LocalDataTableName))
                        aDB.ExecuteNonQuery(string.Format("delete from {0}; ", this.Define.LocalDataTableName));
                    break;
            }
            
        }
        /// <summary>
        /// No, Name and Title all read and write Provider_Name, so setting one changes all three.
        /// </summary>
        public override string No
        {
            get
            {
                return this.Provider_Name;
            }
            set
            {
                this.Provider_Name = value;
            }
        }
        public override string Name
        {
            get
            {
                return this.Provider_Name;
            }
            set
            {
                this.Provider_Name = value;
            }
        }
        public string Title
        {
            get
            {
                return this.Provider_Name;
            }
            set 
            {
                this.Provider_Name = value;
            }
        }


        /// <summary>
        /// Each access goes through the shared builder, which asks ProviderService for the
        /// provider.
        /// </summary>
        public static IProvider<int> Provider { get { return ProviderStatusBuilder.Current.Factory; } }
        public static ProviderStatus GetByID(Int32 Provider_ID)
        {
            return (ProviderStatus)Provider[Provider_ID, true];
        }
        /// <summary>
        /// Fills the in-memory entry that GetByID returns for its fixed ID, without any database
        /// access.
        /// </summary>
        void CreateSelf()
        {
            this.m_ID = 5;
            this.Provider_Name = "";
            this.RecCount = 0;
            this.MaxTimestamp = 0;
            this.LastRefreshTime = DateTime.Now;
            this.Timestamp = 0;
        }



        static ProviderStatus s_Status = null;
        /// <summary>
        /// The fixed ID is answered from a lazily created static instance. Every other ID goes to
        /// the factory, with checkExits passed on.
        /// </summary>
        public static ProviderStatus GetByID(Int32 Provider_ID, bool checkExits)
        {
            if (Provider_ID == 5)
            {
                if (s_Status == null)
                {
                    s_Status = new ProviderStatus();
                    s_Status.CreateSelf();
                }
                return s_Status;
            }
            else
                return (ProviderStatus)ProviderStatusBuilder.Current.Factory[Provider_ID, checkExits];
        }
        public static ProviderStatus GetByNo(string ProviderName)
        {
            return (ProviderStatus)ProviderStatusBuilder.Current.Factory[ProviderName,true];
        }
        public static ProviderStatus GetByNo(string ProviderName,bool checkExits)
        {
            return (ProviderStatus)ProviderStatusBuilder.Current.Factory[ProviderName, checkExits];
        }

        /// <summary>
        /// If the status row is missing, it inserts one built from the current property values;
        /// otherwise it copies the stored values into this object. It then creates whatever local
        /// tables the load mode needs and leaves existing tables as they are.
        /// </summary>
        internal void LoadStatus<TKey>(TConnection aDB, ProviderDefine Define)
        {
            object[] data = aDB.ExecuteScalars("select RecCount, MaxTimestamp, LastRefreshTime from mymda_ProviderStatus where Provider_ID = {0}", Define.ID);
            if (TConvert.IsNull(data))
                aDB.ExecuteNonQuery(@"Insert into mymda_ProviderStatus(Provider_ID, Provider_Name, RecCount, MaxTimestamp, LastRefreshTime)
values({0},{1},{2},{3},{4})", Define.ID, Define.Name, this.RecCount, this.MaxTimestamp, this.LastRefreshTime);
            else
            {
                this.RecCount = TConvert.ToInt(data[0]);
                this.MaxTimestamp = TConvert.ToInt64(data[1]);
                this.LastRefreshTime = TConvert.ToDateTime(data[2]);
            }
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll: break;//不需要做任何处理
                case ModelDataLoadSize.LoadByGroup: //创建组表单和数据表单
                    if (!aDB.TableExists(Define.LocalDataTableName))
                    {
                        // In group mode the data table gets the item layout and the group table
                        // gets the blob layout.
                        string Data_Table = string.Format(cc__xxx__Item_Create, Define.LocalDataTableName, GetKeySQLType<TKey>());
                        aDB.ExecuteNonQuery(Data_Table);
                    }
                    if (!aDB.TableExists(Define.LocalGroupTableName))
                    {
                        string Group_Table = string.Format(cc__xxx__Data_Create, Define.LocalGroupTableName, GetKeySQLType<TKey>());
                        aDB.ExecuteNonQuery(Group_Table);
                    }
                    break;
                case ModelDataLoadSize.LoadOneByOne://创建数据表单
                default:
                    if (!aDB.TableExists(Define.LocalDataTableName))
                    {
                        string Data_Table = string.Format(cc__xxx_Create, Define.LocalDataTableName, GetKeySQLType<TKey>());
                        aDB.ExecuteNonQuery(Data_Table);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps the key's type code to a column type. For example, int gives "integer" and string
        /// gives "nvarchar(256)", and Byte shares "nchar" with Char. Types such as Double, Decimal
        /// or Object throw MDAException.
        /// </summary>
        string GetKeySQLType<TKey>()
        {
            switch (Type.GetTypeCode(typeof(TKey)))
            {
                case TypeCode.Boolean: return "bool";
                case TypeCode.Byte:
                case TypeCode.Char: return "nchar";
                case TypeCode.DateTime: return "Datetime";
                case TypeCode.String: return "nvarchar(256)";
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32: return "integer";
                case TypeCode.Int64:
                case TypeCode.UInt64: return "long";
                case TypeCode.Empty:
                default:
                    throw new MDAException(" Not support Key Type ");
            }
        }


        /// <summary>
        /// Returns default(TKey) when the query yields no data, for example 0 for an int key.
        /// </summary>
        internal TKey GetGroupByID<TKey>(TConnection aDB, string ItemTableName, TKey ID)
        {
            string sql = string.Format("select Group_ID from {0} where Item_ID = {{0}}", ItemTableName);

            object[] data = aDB.ExecuteScalars(sql, ID);
            if (data == null)
                return default(TKey);
            else
                return DataObject<TKey>.ObjectToKey(data[0]);
        }

        /// <summary>
        /// For LoadAll it keeps the status row and only clears AllData and sets DataSize to 0.
        /// </summary>
        internal static void DoRemoveAll(TConnection aDB, ProviderDefine Define)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll: aDB.ExecuteNonQuery("update mymda_ProviderStatus set AllData = null,DataSize = 0 where Provider_ID = {0}", Define.ID); break;
                case ModelDataLoadSize.LoadByGroup:
                    if (aDB.TableExists(Define.LocalGroupTableName))
                        aDB.ExecuteNonQuery(string.Format("delete from {0}",Define.LocalGroupTableName));
                    if (aDB.TableExists(Define.LocalDataTableName))
                        aDB.ExecuteNonQuery(string.Format("delete from {0}", Define.LocalDataTableName));
                    break;
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    if (aDB.TableExists(Define.LocalDataTableName))
                        aDB.ExecuteNonQuery( string.Format("delete from {0}; ", Define.LocalDataTableName));
                    break;
            }
        }
    }

    /// <summary>
    /// Builds dictionaries of T loaded from reader records. T supplies the ID, name and timestamp,
    /// and loads itself from a record.
    /// </summary>
    public class BaseObjectBuilder<TKey, T> : IObjectBuilder<TKey>
       where T : ISupportIDNameTimestamp<TKey>, ILoadByRecord, new()
    {

        /// <summary>
        /// Fetched from ProviderService on each access, passing this builder.
        /// </summary>
        public virtual IProvider<TKey> Factory
        {
            get
            {
                return ProviderService<TKey>.GetProvider(this,true);
            }
        }
        public virtual IProvider<TKey> TempFactory
        {
            get
            {
                return ProviderService<TKey>.GetTempProvider(this,true);
            }
        }
         

        /// <summary>
        /// Each record becomes a new T wrapped in a DataObject. A later record with the same ID
        /// replaces the earlier one.
        /// </summary>
        public virtual ObjectDictionary<TKey> Build(TDataReader reader)
        {
            
            ObjectDictionary<TKey>    result = new ObjectDictionary<TKey> ();

            while (reader.Read())
            {
                // A reference type gets a new instance, while a value type starts from its default
                // value.
                T model = default(T) == null ? new T() : default(T);
                model.Load(reader);
                result[model.ID] = new DataObject<TKey>(model);
            }
            return result;
        }

        /// <summary>
        /// Saving does nothing by default, and CanSaveToDB reports false. Subclasses that save must
        /// override both.
        /// </summary>
        public virtual void SaveToDB(TConnection aDB, DataObject<TKey> item)
        {
            
        }
        public virtual bool CanSaveToDB
        {
            get { return false; }
        }
        public Type DataType
        {
            get
            {
                return typeof(T);
            }
        }

        /// <summary>
        /// Loads records into new S instances in reader order without keying, so duplicate IDs are
        /// all kept.
        /// </summary>
        public static List<object> LoadByReader<S>(TDataReader reader) where S : ILoadByRecord, new()
        {
            List<object> result = new List<object>();
            while (reader.Read())
            {
                S model = default(S) == null ? new S() : default(S);
                model.Load(reader);
                result.Add(model);
            }
            return result;
        }
    }
    public class ProviderStatusBuilder : BaseObjectBuilder<int, ProviderStatus>
    {
        public ProviderStatusBuilder() : base() { }
        /// <summary>
        /// The one shared builder through which every static ProviderStatus lookup runs.
        /// </summary>
        internal static  ProviderStatusBuilder Current = new ProviderStatusBuilder();
    }
}
