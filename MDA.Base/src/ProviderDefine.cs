/*
 * Holds one data provider definition per row of a definitions table, plus a static registry of all
 * of them keyed by ID and by Type_Name. The static Load must run first, because every static
 * lookup and the table-name index read the Provider dictionary that it fills. Each instance turns
 * its stored type name and assembly id into a runtime item type, an optional builder type and a
 * builder instance. It also derives the local cache table names and a refresh query that selects
 * rows whose Timestamp is newer than a value substituted in later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// The reflection results and the related-table list are cached in NonSerialized fields, so a
    /// deserialized copy starts with them empty and recomputes each one on first access.
    /// </summary>
    [Serializable]
    public class ProviderDefine : BaseModalObject<int>, ISupportName
    {
        const int ProviderDefine_ID = 1;
        const int DBSettingDefine_ID = 2;
        const int ProviderStatusDefine_ID = 5;
        [NonSerialized]
        public Type m_ItemType;  
        [NonSerialized] 
        string[] _RelatedTables;
        [NonSerialized]
        Type _BuildType;
        /// <summary>
        /// Built from Provider on first access and then kept until a later static Load clears it.
        /// </summary>
        static Dictionary<string, int> _TableNameIndex;

        public static KeyNameDictionary<int, ProviderDefine> Provider;     

        public ProviderDefine()
        {
            m_ID = 0;
        }


        /// <summary>
        /// Reads one definition row by column name; the enum-valued columns are stored as bytes and
        /// cast straight to their enums.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Provider_ID"].AsInt;
            Type_Name = reader["Type_Name"].AsString;
            Table_Name = reader["Table_Name"].AsString;
            IDField_Name = reader["IDField_Name"].AsString;
            IDType_Code = (TDataType)reader["IDType_Code"].AsByte;
            NameField_Name = reader["NameField_Name"].AsString;
            VerField_Name = reader["VerField_Name"].AsString;
            LoadSize_Code = (ModelDataLoadSize)reader["LoadSize_Code"].AsByte;
            LoadSQL = reader["LoadSQL"].AsString;
            DB_ID = reader["DB_ID"].AsInt;
            GroupField_Name = reader["GroupField_Name"].AsString;
            Assembly_ID = reader["Assembly_ID"].AsInt;
            Timestamp = reader["Timestamp"].AsTimestamp;
            ClientCaches = (DataProviderType)reader["ClientCaches"].AsByte;
            ServerCaches = (DataProviderType)reader["ServerCaches"].AsByte;
        }

        public Type ItemType
        {
            get
            {
                // GetType is called with throwOnError true, so an unknown Type_Name throws here
                // and nothing is cached, leaving the next access to try again.
                if (m_ItemType == null)
                {
                    m_ItemType = Assembly.GetType(Type_Name, true);
                }
                return m_ItemType; 
            }
        }

        public string Type_Name { get; private set; }
        public string Table_Name { get; private set; }
        public string IDField_Name { get; private set; }
        public string NameField_Name { get; private set; }
        public string VerField_Name { get; private set; }
        public string GroupField_Name { get; private set; }
        public TDataType IDType_Code { get; private set; }
        public DataProviderType ClientCaches { get; private set; }
        public DataProviderType ServerCaches { get; private set; }
        public string LoadSQL { get; private set; }
        public int DB_ID { get; private set; }
        public int Assembly_ID { get; private set; }

        public object GroupDefaultValue
        {
            get
            {
                // The default comes from the ID field's data type code, not from a group field's
                // own type.
                return TConvert.GetDefaultValue(this.IDType_Code);
            }
        }

        public string GetRefreshSQL()
        {
            // The doubled braces leave a literal {0} for a later string.Format with the timestamp,
            // e.g. Table_Name "Orders" gives "select * from Orders where Timestamp > {0}".
            if (string.IsNullOrEmpty(LoadSQL))
                return string.Format("select * from {0} where Timestamp > {{0}}", Table_Name);          
            else
                return LoadSQL.Replace("(@ID)", string.Format("(select x.{0} from {1} x where x.Timestamp > {{0}})", IDField_Name, Table_Name));
        }

        #region 接实现接口的属性
        /// <summary>
        /// 增加 Type_Name为编号
        /// </summary>
        public override string No 
        { 
            // No and Name both read and write Type_Name, so setting either one changes the other.
            get
            {
                return this.Type_Name;
            }
            set
            {
                this.Type_Name = value;
            }
        }

        /// <summary>
        /// 增加 Type_Name为名称
        /// </summary>
        public override string Name 
        { 
            get
            {
                return this.Type_Name;
            }
            set
            {
                this.Type_Name = value;
            }
        }

        /// <summary>
        /// 增加 Timestamp
        /// </summary>
        public override long Timestamp { get; set; }
        #endregion

        public string Title { get; set; }

        public string[] RelatedTables
        {
            get
            {
                // Computed once; a custom LoadSQL yields the tables in its FROM clauses, otherwise
                // only Table_Name.
                if (_RelatedTables == null)
                {
                    if (!string.IsNullOrEmpty(LoadSQL))
                        _RelatedTables = TSqlBuilder.GetFromTableName(LoadSQL).ToArray();
                    else
                        this._RelatedTables = new string[] {this.Table_Name};
                }
                return _RelatedTables;
            }
        }

        public bool HasGroup
        {
            get
            {
                return !string.IsNullOrEmpty(GroupField_Name);
            }
        }

        public bool HasName
        {
            get
            {
                return !string.IsNullOrEmpty(NameField_Name);
            }
        }

        public string LocalDataTableName
        {
            get
            {
                // Dots become underscores, e.g. Type_Name "A.B.Item" gives "A_B_Item__Item" when
                // grouped and "A_B_Item__Data" otherwise.
                if (HasGroup)
                    return this.Type_Name.Replace('.', '_') + "__Item";
                else
                    return this.Type_Name.Replace('.', '_') + "__Data";
            }
        }

        public string LocalGroupTableName
        {
            get
            {
                return this.Type_Name.Replace('.', '_') + "__Group";
            }
        }

        public string BuildTypeName
        {
            get
            {
                return Type_Name + "Builder";
            }
        }

        public Type BuildType
        {
            get
            {
                // throwOnError is false, so a missing builder type yields null, and because null
                // is what marks the cache as empty, the lookup is repeated on every access.
                if (this._BuildType == null)
                    this._BuildType = Assembly.GetType(this.BuildTypeName, false);
                return this._BuildType;
            }
        }

        public System.Reflection.Assembly Assembly
        {
            get
            {
                System.Reflection.Assembly result;
                // Assembly_ID 0 and 3 both resolve to the assembly containing this class; any
                // other ID is looked up in AssemblyDefine with its existence check turned on.
                if (Assembly_ID == 0 || Assembly_ID== 3)
                    result =this.GetType().Assembly;
                else
                    result =AssemblyDefine.GetByID(Assembly_ID, true).Assembly;
                return result;
            }
        }

        public IObjectBuilder<int> Builder
        {
            get
            {
                // Creates a new builder on every access, so callers that need one instance should
                // keep it; the cast yields null when BuildTypeName is not found in the assembly.
                return (IObjectBuilder<int>)Assembly.CreateInstance(BuildTypeName);
            }
        }

        private ModelDataLoadSize _LoadSize_Code;

        public ModelDataLoadSize LoadSize_Code
        {
            get { return _LoadSize_Code; }
            private set { _LoadSize_Code = value; }
        }


        /// <summary>
        /// Matches Table_Name only, ignoring case and RelatedTables, and appends to the caller's
        /// list so several lookups can accumulate into it.
        /// </summary>
        public static List<ProviderDefine> GetByTableName(string TableName, List<ProviderDefine> result)
        {
            if (result == null)
                result = new List<ProviderDefine>();;

            foreach (ProviderDefine aItem in Provider.Values)
            {
                if (string.Compare(aItem.Table_Name, TableName, true) == 0)
                {
                    result.Add(aItem);
                }
            }
            return result;
        }

        public IProvider<TKey> GetProvider<TKey>()
        {
            // Asks the factory for this definition's ID with the flag false.
            return ProviderService<TKey>.Factory.GetProvider(ID, false);
        }

        internal static ProviderDefine GetByType(Type aType, bool checkExits)
        {
            // Type_Name must equal the type's full name for this lookup to succeed.
            ProviderDefine result = GetByNo(aType.FullName, false);
            if (result != null)
                return result;

            // A missing definition throws only when checkExits is set; otherwise the null result
            // is returned.
            if (checkExits)
            {
                throw new MDAException("Not define {0} in mdProvider", aType.FullName);
            }

            return result;
        }

        #region TableNameIndex
        internal static Dictionary<string, int> TableNameIndex
        {
            get
            {
                if (_TableNameIndex == null)
                {
                    _TableNameIndex = GetTableNameIndex();
                }
                return _TableNameIndex;
            }
        }

        private static Dictionary<string, int> GetTableNameIndex()
        {
            // Keys ignore case; when several providers list the same table, the provider
            // enumerated last owns that entry.
            Dictionary<string, int> result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (ProviderDefine provider in Provider.Values)
            {
                foreach (string table in provider.RelatedTables)
                {
                    result[table] = provider.ID;
                }
            }
            return result;
        } 
        #endregion

        #region Static
        public static void Load(DataTable aTable)
        {
            // Replaces the whole registry with a fresh dictionary, so definitions from an earlier
            // load are dropped, and each row is stored under its Provider_ID.
            Provider = new KeyNameDictionary<int, ProviderDefine>();
            _TableNameIndex = null;
            ProviderDefine item;
            foreach (DataRow row in aTable.Rows)
            {
                item = new ProviderDefine();
                item.Load(new RecEventContext(row));
                Provider[item.ID] = item;
            }
        }

        public static ProviderDefine GetByID(int Provider_ID)
        {
            // Passes true, so this overload applies the dictionary's existence check.
            return Provider[Provider_ID, true];
        }

        public static ProviderDefine GetByID(int Provider_ID, bool checkExits)
        {
            return Provider[Provider_ID, checkExits];
        }        

        public static ProviderDefine GetByNo(string ProviderName)
        {
            return Provider[ProviderName];
        }
        public static ProviderDefine GetByNo(string ProviderName, bool checkExits)
        {
            return Provider[ProviderName, checkExits];
        }
        #endregion  

        public string ObjectName
        {
            get
            {
                return Type_Name;
            }
            set
            {
                // ObjectName always mirrors Type_Name and cannot be set through this property.
                throw new NotSupportedException();
            }
        }
    }
}
