/*
 * Caches business atom definitions, the field attributes covering type, lengths, default, range,
 * format, regular expression, rights and ancestry. The static Provider refreshes the cache through
 * DoLoadAll. DoLoadAll reads two result sets: the first gives the atom rows and the second gives
 * control-type rules stored in PresentRule. Related definitions such as the enum, formatter,
 * regular expression, ancestor, app and assemblies are resolved by ID through their own providers.
 * An ID of 0 means none for most of them. The formatter, property type and ancestor list are
 * cached per instance after first use.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 业务原子属性
    /// </summary>
    [Serializable]
    public class AtomDefine : BaseModalObject<int>, ISocketDefine
    {
        #region Provider
        internal const int BaseAtom_ID = 17;
        internal const int TimestampAtom_ID = 263;
        public static ModelObjectCollection<AtomDefine> Provider = new ModelObjectCollection<AtomDefine>(DoLoadAll, null);
        /// <summary>
        /// Cached by the FieldFormatter getter after the first lookup. It is NonSerialized, so a
        /// deserialized copy looks it up again.
        /// </summary>
        [NonSerialized] private FieldFormatterDefine _FieldFormatter;

        /// <summary>
        /// Uses the largest cached Timestamp (0L when empty) as the refresh query parameter. Each
        /// returned atom row replaces the cached instance with the same ID.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<AtomDefine> p)
        {
            long MaxTimestamp = 0L;
            foreach (AtomDefine item in p.List.Values)
            {
                if (MaxTimestamp < item.Timestamp) MaxTimestamp = item.Timestamp;
            }
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(
                DBCacheService.GetConnnection(1, p.Define.RelatedTables),
                p.Define.GetRefreshSQL(), new object[] { MaxTimestamp })))
            {
                while (reader.Read())
                {
                    AtomDefine item = new AtomDefine();
                    item.Load(reader);
                    AtomDefine source;
                    if (p.List.TryGetValue(item.ID, out source))
                        source.Clear();
                    p.List[item.ID] = item;
                }
                AtomDefine define = null;
                // The second result set maps atoms to control types. A row whose Atom_ID is not in
                // the cache is skipped. For a known atom, the rule is keyed by sub-control type
                // and holds the container control type. A later row with the same sub-control type
                // overwrites an earlier one.
                reader.NextResult();
                while (reader.Read())
                {
                    int atom_id = reader["Atom_ID"].AsInt;
                    int ctrl_id = reader["ControlType_ID"].AsInt;
                    int sub_ctrl_id = reader["SubControlType_ID"].AsInt;
                    define = p.List[reader["Atom_ID"].AsInt, false];
                    if (define != null)
                        define.PresentRule[sub_ctrl_id] = ctrl_id;
                }
            }
        }

        private void Clear()
        {
        }

        /// <summary>
        /// 根据业务原子ID返回业务原子信息
        /// </summary>
        /// <param name="Atom_ID">业务原子ID</param>
        /// <returns></returns>
        public static AtomDefine GetByID(int Atom_ID)
        {
            return Provider[Atom_ID, true];
        }

        public static AtomDefine GetByID(int Atom_ID, bool checkExits)
        {
            return Provider[Atom_ID, checkExits];
        }

        /// <summary>
        /// 根据业务原子名词(如PK_Suppliers)返回业务原子信息
        /// </summary>
        /// <param name="AtomName"></param>
        /// <returns></returns>
        public static AtomDefine GetByName(string AtomName, bool checkExits)
        {
            return Provider[AtomName, checkExits];
        }

        #endregion

        /// <summary>
        /// Both caches are NonSerialized and are rebuilt on first use after deserialization.
        /// </summary>
        [NonSerialized] private System.Collections.Generic.List<AtomDefine> _AncestorList;
        [NonSerialized] public System.Type _PropertyType;
        #region 修改与查询

        public Welroren.MDA.Utils.FieldType FieldType_Code { get; private set; }

        public int DefaultExpr_ID { get; private set; }

        public string DefaultValue { get; private set; }

        public bool IsActive { get; private set; }

        public int FieldRight_ID { get; private set; }

        public int App_ID { get; private set; }

        public int ClientPluginLoader_ID { get; private set; }
        public int ServerPluginLoader_ID { get; private set; }
        public int StoreLen { get; private set; }

        public int DecLen { get; private set; }

        public string MaxValue { get; private set; }

        public string MinValue { get; private set; }

        public int FieldFormatter_ID { get; private set; }

        /// <summary>
        /// Maps sub-control type ID to container control type ID. It is filled only by the second
        /// result set in DoLoadAll and is searched by GetDefaultControlType.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> PresentRule { get; private set; }

        /// <summary>
        /// 字段格式化配置
        /// </summary>
        public FieldFormatterDefine FieldFormatter
        {
            get
            {
                if (FieldFormatter_ID == 0)
                    return null;
                // Once a formatter has been found, later reads return the cached one without
                // looking it up again.
                if (_FieldFormatter == null)
                {
                    _FieldFormatter = FieldFormatterDefine.GetByID(FieldFormatter_ID, true);
                }
                return _FieldFormatter;
            }
        }

        public int RegExpr_ID { get; private set; }

        /// <summary>
        /// 获取或设置属性的继承关系。
        /// </summary>
        public int Ancestor_ID { get; set; }

        /// <summary>
        /// 正则表达式配置
        /// </summary>
        public RegExprDefine RegExpr
        {
            get
            {
                if (RegExpr_ID == 0)     // ID为0, 自动返回null
                    return null;
                // Unlike FieldFormatter, this result is not cached, so each read goes through
                // RegExprDefine.GetByID.
                return RegExprDefine.GetByID(RegExpr_ID, true);
            }
        }

        /// <summary>
        /// 获得继承关系的属性。
        /// </summary>
        public AtomDefine Ancestor
        {
            get
            {
                if (Ancestor_ID == 0)     // 祖先ID为0, 自动返回null
                    return null;
                return AtomDefine.GetByID(Ancestor_ID, true);
            }
        }

        public FieldRightDefine FieldRight
        {
            get
            {
                if (FieldRight_ID != 0)
                    return FieldRightDefine.GetByID(FieldRight_ID, true);
                else
                    return null;
            }
        }

        public EnumDefine Enum
        {
            get
            {
                if (Enum_ID != 0)
                    return EnumDefine.GetByID(Enum_ID, true);
                else
                    return null;
            }
        }

        public AppDefine App
        {
            get { return AppDefine.GetByID(this.App_ID, true); }
        }

        public ControlTypeDefine GetDefaultControlType(int ContainerType_ID)
        {
            // Resolves the container by ID with the one-argument GetByID, then applies the same
            // rules as the overload below.
            return GetDefaultControlType(ControlTypeDefine.GetByID(ContainerType_ID));
        }
        /// <summary>
        /// 得到当前容器可以显示的控件。使用规则是：
        /// 1.看规则表中有没有当前容器与栏位类型匹配的项，有则使用
        /// 2.使用当前容器的默认控件
        /// </summary>
        /// <param name="ContainerType"></param>
        /// <returns></returns>
        public ControlTypeDefine GetDefaultControlType(ControlTypeDefine ContainerType)
        {
            // Passing a control type that is not a container throws MDAException.
            if (!ContainerType.IsContainer)
                throw new MDAException("{0} 必须是一种容器类型的控件", ContainerType);
            // Returns the sub-control type of the first rule whose value equals the container ID.
            // For example, with rules {5→2, 8→3} and container ID 3, control type 8 is returned.
            // If several sub-controls map to the same container, the one returned depends on the
            // dictionary's enumeration order.
            foreach (System.Collections.Generic.KeyValuePair<int, int> small in PresentRule)
            {
                if (small.Value == ContainerType.ID)
                    return ControlTypeDefine.GetByID(small.Key, true);
            }
            // When no rule names this container, the container's own default sub-control type is
            // used.
            return ContainerType.DefaultSubControlType;
        }

        public AssemblyDefine GetClientAssembly()
        {
            // The three assembly getters go through App, which resolves App_ID, and then pick the
            // client, server or common DLL ID from that app.
            return AssemblyDefine.GetByID(App.ClientDll_ID, true);
        }

        public AssemblyDefine GetServerAssembly()
        {
            return AssemblyDefine.GetByID(App.ServerDll_ID, true);
        }

        public AssemblyDefine GetCommAssembly()
        {
            return AssemblyDefine.GetByID(App.CommDll_ID, true);
        }

        public bool IsNumerical
        {
            get
            {
                // Int, Bool, Enum and Long count as numerical. AutoID and every other type give
                // false.
                return this.FieldType == FieldType.Int ||
                    this.FieldType == FieldType.Bool ||
                    this.FieldType == FieldType.Enum ||
                    this.FieldType == FieldType.Long;
            }
        }

        public string AtomName
        {
            get { return Name; }
            set { Name = value; }
        }

        public int AtomGroup_ID { get; private set; }

        public int Enum_ID { get; private set; }

        public int PropertyType_ID { get; private set; }

        /// <summary>
        /// 业务逻辑层需要的定长类型信息
        /// </summary>
        public System.Type PropertyType
        {
            get
            {
                if (_PropertyType == null)
                {
                    // Resolves the class by PropertyType_ID, asks it for its runtime Type and
                    // caches the result.
                    _PropertyType = ClassDefine.GetByID(PropertyType_ID, true).GetClassType(true);
                }
                return _PropertyType;
            }
        }

        public bool IsAutoID
        {
            get
            {
                return this.FieldType == FieldType.AutoID;
            }
        }

        /// <summary>
        /// Decides emptiness from the FieldType of the passed define, not of this atom. A null or
        /// DBNull value is always treated as empty.
        /// </summary>
        public bool IsAsNullValue(FieldDefine define, object value)
        {
            if (value == null)
                return true;
            if (value == DBNull.Value)
                return true;
            switch (define.FieldType)
            {
                case Utils.FieldType.AutoID:
                case Utils.FieldType.Int:
                    // For AutoID and Int fields, a boxed int 0 or long 0L counts as empty. Any
                    // other boxed type, such as a short 0, does not.
                    if (value is int)
                    {
                        if ((int)value == 0)
                            return true;
                        return false;
                    }
                    else if (value is long)
                    {
                        if ((long)value == 0L)
                            return true;
                        return false;
                    }
                    // For example, an Int field with the value 0L returns true, while a Long field
                    // with 0L falls to default and returns false.
                    return false;
                case Utils.FieldType.EntryCode:
                case Utils.FieldType.Cmt:
                    // EntryCode and Cmt fields treat only a null or empty string as empty. A
                    // string of spaces does not count as empty.
                    if (value is string && string.IsNullOrEmpty((string)value))
                        return true;
                    return false;
                default:
                    return false;
            }
        }


        /// <summary>
        /// 业务逻辑层需要的定长类型信息
        /// </summary>
        public string GetDataTypeName()
        {
            return FieldTypeHelper.TypeName(FieldType);
        }

        public string GetConvertName()
        {
            return FieldTypeHelper.ConvertName(FieldType);
        }

        /// <summary>
        /// 数据库定义需要的类型信息
        /// </summary>
        public TDataType DataType
        {
            get
            {
                // DataType, GetDataTypeName and GetConvertName all derive their result from
                // FieldType through FieldTypeHelper.
                return FieldTypeHelper.DBType(this.FieldType);
            }
        }

        [Obsolete]
        public FieldPresentType Present_Code { get; set; }
        #endregion


        public FieldType FieldType
        {
            get
            {
                // FieldType is a read-only alias of FieldType_Code, which Load sets.
                return this.FieldType_Code;
            }
        }

        public string Atom_Name { get; set; }

        public string Atome_Title { get; set; }

        #region 属性(ModelObject的外部显示接口)
        /// <summary>
        /// No, Name and AtomName all read and write Atom_Name. Title maps to Atome_Title.
        /// </summary>
        public override string No { get { return this.Atom_Name; } set { this.Atom_Name = value; } }

        public override string Name { get { return this.Atom_Name; } set { this.Atom_Name = value; } }

        public override long Timestamp { get; set; }

        public string Title { get { return this.Atome_Title; } set { this.Atome_Title = value; } }

        public string HintText { get; set; }
        #endregion

        public List<AtomDefine> GetAncestorList()
        {
            if (_AncestorList == null)
            {
                System.Collections.Generic.List<AtomDefine> list = new System.Collections.Generic.List<AtomDefine>(1);
                // Walks from this atom through Ancestor, adding each atom until one has
                // Ancestor_ID 0, so the list runs from this atom up to the root. For example, if
                // A's ancestor is B and B has none, the result is [A, B]. The list is computed
                // once and cached.
                for (AtomDefine Define = this; Define != null; Define = Define.Ancestor)
                {
                    list.Add(Define);
                    if (Define.Ancestor_ID == 0)
                    {
                        break;
                    }
                }
                _AncestorList = list;
            }
            return _AncestorList;
        }

        public AtomDefine()
        {
            // PresentRule must exist before DoLoadAll reads the second result set, because
            // DoLoadAll writes rules straight into it.
            this.PresentRule = new Dictionary<int, int>();
        }

        #region 加载
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Atom_ID"].AsInt;
            this.Name = reader["Atom_Name"].AsString;
            this.Title = reader["Atom_Title"].AsString;

            this.HintText = reader["HintText"].AsString;
            // The stored code is read as a signed byte and cast to the FieldType enum.
            this.FieldType_Code = (FieldType)reader["FieldType_Code"].AsSByte;
            this.Enum_ID = reader["Enum_ID"].AsInt;
            this.StoreLen = reader["StoreLen"].AsInt;
            this.DecLen = reader["DecLen"].AsInt;

            this.DefaultExpr_ID = reader["DefaultExpr_ID"].AsInt;
            this.DefaultValue = reader["DefaultValue"].AsString;
            this.MaxValue = reader["MaxValue"].AsString;
            this.MinValue = reader["MinValue"].AsString;
            this.RegExpr_ID = reader["RegExpr_ID"].AsInt;
            this.FieldFormatter_ID = reader["FieldFormatter_ID"].AsInt;
            // Ancestor_ID is the only link used by Ancestor and GetAncestorList, and 0 ends the
            // chain.
            this.Ancestor_ID = reader["Ancestor_ID"].AsInt;

            this.IsActive = reader["IsActive"].AsBool;
            this.FieldRight_ID = reader["FieldRight_ID"].AsInt;
            AtomGroup_ID = reader["AtomGroup_ID"].AsInt;
            this.App_ID = reader["App_ID"].AsInt;
            this.ClientPluginLoader_ID = reader["ClientPluginLoader_ID"].AsInt;
            this.ServerPluginLoader_ID = reader["ServerPluginLoader_ID"].AsInt;

            Timestamp = reader["Timestamp"].AsTimestamp;
        }
        #endregion

        #region ISocketDefine 成员

        public MDClassCode ClassCode
        {
            get
            {
                // Identifies this definition to ISocketDefine consumers as an atom.
                return MDClassCode.Atom;
            }
        }
        #endregion
    }
}
