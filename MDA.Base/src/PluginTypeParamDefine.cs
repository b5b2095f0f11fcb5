/*
 * Holds the definition of one plugin type parameter as read from a record, with properties that
 * only Load and Clone set. The reference table, field and where IDs fall back to the parameter
 * type's own values when the record gives zero, and the resolved value is then kept. The parameter
 * type, enum, table, field and class are looked up by ID on every access rather than stored. The
 * static lookups go through the owning plugin type's Params collection, and Clone binds a copy to
 * a new parent plugin type.
 */
using System;
using Welroren.MDA.Utils;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插件类型参数定义
    /// </summary>
    [Serializable()]
    public class PluginTypeParamDefine : BaseModalObject<int>, IInheritedChildItem<int>
    {
        /// <summary>
        /// -1 marks an ID not yet resolved; the RefTable_ID getter replaces it with the parameter
        /// type's value on first read and keeps that result.
        /// </summary>
        private int _RefTable_ID = -1;
        /// <summary>
        /// Uses the same -1 marker as _RefTable_ID, resolved from the parameter type's RefField_ID.
        /// </summary>
        private int _RefField_ID = -1;
        /// <summary>
        /// Uses the same -1 marker as _RefTable_ID, resolved from the parameter type's RefWhere_ID.
        /// </summary>
        private int _RefWhere_ID = -1;

        /// <summary>
        /// Backs No, Name and ObjectName alike, so setting any one of them changes all three.
        /// </summary>
        private string m_Name;
        private string m_Title;
        private long m_Timestamp;

        /// <summary>
        /// 构造
        /// </summary>
        public PluginTypeParamDefine()
        {
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="reader"></param>
        public override void Load(IRecContext reader)
        {
            // Writes the base ID field directly. PluginParamType_ID is set before the reference
            // IDs, but only as a value: the fallback through Type happens later, when a reference
            // ID getter is first read. Title and Timestamp are not read here and keep whatever
            // they held.
            m_ID = reader["PluginTypeParam_ID"].AsInt;
            PluginType_ID = reader["PluginType_ID"].AsInt;
            Param_No = reader["Param_No"].AsInt;
            Name = reader["Param_Name"].AsString;
            PluginParamType_ID = reader["PluginParamType_ID"].AsInt;
            Default_Value = reader["Default_Value"].AsString;
            Default_ValueText = reader["Default_ValueText"].AsString;
            IsArray = reader["IsArray"].AsBool;
            IsNullable = reader["IsNullable"].AsBool;
            IsForServer = reader["IsForServer"].AsBool;
            IsForClient = reader["IsForClient"].AsBool;
            HintText = reader["HintText"].AsString;
            Enum_ID = reader["Enum_ID"].AsInt;
            // The setter turns 0 into -1, so a zero column means the parameter type's reference is
            // used rather than no reference.
            RefTable_ID = reader["RefTable_ID"].AsInt;
            RefField_ID = reader["RefField_ID"].AsInt;
            RefWhere_ID = reader["RefWhere_ID"].AsInt;
            RefWhere = reader["RefWhere"].AsString;
        }

        private int m_PluginType_ID;
        /// <summary>
        /// 所属插件类型的ID
        /// </summary>
        public int PluginType_ID
        {
            get { return m_PluginType_ID; }
            private set { m_PluginType_ID = value; }
        }

        private int m_Param_No;
        /// <summary>
        /// 参数编号, 从0开始
        /// </summary>
        public int Param_No
        {
            get { return m_Param_No; }
            private set { m_Param_No = value; }
        }


        private string m_HintText;
        /// <summary>
        /// 提示
        /// </summary>
        public string HintText
        {
            get { return m_HintText; }
            private set { m_HintText = value; }
        }

        private bool m_IsArray;
        /// <summary>
        /// 是否为数组
        /// </summary>
        public bool IsArray
        {
            get { return m_IsArray; }
            private set { m_IsArray = value; }
        }


        private string m_Default_Value;
        /// <summary>
        /// 默认数值
        /// </summary>
        public string Default_Value
        {
            get { return m_Default_Value; }
            private set { m_Default_Value = value; }
        }

        private string m_Default_ValueText;
        /// <summary>
        /// 默认显示文字
        /// </summary>
        public string Default_ValueText
        {
            get { return m_Default_ValueText; }
            private set { m_Default_ValueText = value; }
        }


        private int m_PluginParamType_ID;
        /// <summary>
        /// 参数类型编号
        /// </summary>
        public int PluginParamType_ID
        {
            get { return m_PluginParamType_ID; }
            private set { m_PluginParamType_ID = value; }
        }


        private int m_Enum_ID;
        /// <summary>
        /// 枚举ID
        /// </summary>
        public int Enum_ID
        {
            get { return m_Enum_ID; }
            private set { m_Enum_ID = value; }
        }

        private bool m_IsNullable;
        /// <summary>
        /// 可为Null
        /// </summary>
        public bool IsNullable
        {
            get { return m_IsNullable; }
            private set { m_IsNullable = value; }
        }

        /// <summary>
        /// 引用的表ID
        /// </summary>
        public int RefTable_ID
        {
            get
            {
                // Example: the record held 0, so the field is -1. If Type.RefTable_ID is 12, this
                // returns 12 and stores it, and later reads skip the lookup. If the type's value
                // is itself -1, the lookup repeats on every read.
                if (_RefTable_ID == -1) _RefTable_ID = Type.RefTable_ID;
                return _RefTable_ID;
            }
            private set
            {
                // 0 is never stored: it becomes -1 so the getter falls back to the parameter type.
                // Any other value is kept as given.
                if (value == 0) _RefTable_ID = -1;
                else _RefTable_ID = value;
            }
        }

        /// <summary>
        /// 引用的字段ID
        /// </summary>
        public int RefField_ID
        {
            get
            {
                // Resolves and caches in the same way as RefTable_ID, using the type's
                // RefField_ID.
                if (_RefField_ID == -1) _RefField_ID = Type.RefField_ID;
                return _RefField_ID;
            }
            private set
            {
                if (value == 0) _RefField_ID = -1;
                else _RefField_ID = value;
            }
        }

        /// <summary>
        /// 引用Where标识
        /// </summary>
        public int RefWhere_ID
        {
            get
            {
                // Resolves and caches in the same way as RefTable_ID, using the type's
                // RefWhere_ID.
                if (_RefWhere_ID == -1) _RefWhere_ID = Type.RefWhere_ID;
                return _RefWhere_ID;
            }
            private set
            {
                if (value == 0) _RefWhere_ID = -1;
                else _RefWhere_ID = value;
            }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        public PluginParamTypeDefine Type
        {
            // Resolved through PluginParamTypeDefine.GetByID on every access, with checkExits
            // true. Every member that delegates to Type (the reference ID fallbacks,
            // GetContextType, ContextType_ID, Expr_Code, Class_ID) therefore depends on
            // PluginParamType_ID naming a known parameter type.
            get { return PluginParamTypeDefine.GetByID(PluginParamType_ID, true); }
        }

        /// <summary>
        /// 转换输出时的类型
        /// </summary>
        /// <returns></returns>
        public System.Type GetContextType()
        {
            return Type.ContextType;
        }

        /// <summary>
        /// 枚举对象
        /// </summary>
        public EnumDefine Enum
        {
            get
            {
                // Zero means no enum. Any other ID is looked up with checkExits true.
                if (Enum_ID == 0) return null;
                else return EnumDefine.GetByID(Enum_ID, true);
            }
        }

        /// <summary>
        /// TableDefine
        /// </summary>
        public TableDefine RefTable
        {
            get
            {
                // Reads the resolved RefTable_ID, so null comes back only when the record gives 0
                // and the parameter type's RefTable_ID is also 0.
                if (RefTable_ID == 0) return null;
                else return TableDefine.GetByID(RefTable_ID, true);
            }
        }

        /// <summary>
        /// FieldDefine
        /// </summary>
        public FieldDefine RefField
        {
            get
            {
                // Needs both resolved IDs to be nonzero, because the field is looked up within its
                // table.
                if (RefTable_ID == 0 || RefField_ID == 0) return null;
                else return FieldDefine.GetByID(RefTable_ID, RefField_ID, true);
            }
        }

        private string m_RefWhere;
        /// <summary>
        /// RefWhere
        /// </summary>
        public string RefWhere
        {
            get { return m_RefWhere; }
            set { m_RefWhere = value; }
        }

        /// <summary>
        /// RefWhereClass
        /// </summary>
        public ClassDefine RefWhereClass
        {
            get
            {
                // The class is chosen by RefWhere_ID. The RefWhere string is kept separately and
                // is not consulted here.
                if (RefWhere_ID == 0) return null;
                else return ClassDefine.GetByID(RefWhere_ID, true);
            }
        }

        /// <summary>
        /// 实际类型设置ID
        /// </summary>
        public int ContextType_ID
        {
            get { return Type.ContextType_ID; }
        }

        /// <summary>
        /// 表达式代码容器
        /// </summary>
        public ExprCode Expr_Code
        {
            get { return Type.Expr_Code; }
        }
        /// <summary>
        /// Class_ID
        /// </summary>
        public int Class_ID
        {
            get { return Type.Class_ID; }
        }

        private bool m_IsForClient;
        /// <summary>
        /// Context在客户端是否可用
        /// </summary>
        public bool IsForClient
        {
            get { return m_IsForClient; }
            private set { m_IsForClient = value; }
        }

        private bool m_IsForServer;
        /// <summary>
        /// Context在服务端是否可用
        /// </summary>
        public bool IsForServer
        {
            get { return m_IsForServer; }
            private set { m_IsForServer = value; }
        }

        
        #region IBaseObject Members

        ///<summary>
        ///编号
        ///</summary>
        public override string No
        {
            get
            {
                // No and Name read and write the same m_Name, so the record's Param_Name serves as
                // both.
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        ///<summary>
        ///插件参数名称
        ///</summary>
        public override string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        #endregion

        /// <summary>
        /// 时间戳
        /// </summary>
        public override long Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        /// <summary>
        /// 标题，为提示说明文字，为自定义的外加标签
        /// </summary>
        public string Title
        {
            get { return m_Title;}
            set { m_Title = value;}
        }

        #region IInheritedChildItem Members

        /// <summary>
        /// 对象名称
        /// </summary>
        public string ObjectName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>
        /// 根据ID取得对象
        /// </summary>
        /// <param name="PluginType_ID"></param>
        /// <param name="PluginTypeParam_ID"></param>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public static PluginTypeParamDefine GetByID(int PluginType_ID, int PluginTypeParam_ID, bool checkExits)
        {
            PluginTypeDefine pt = PluginTypeDefine.GetByID(PluginType_ID, checkExits);
            if (pt == null) return null;
            // When the plugin type is not found, this returns null without touching Params.
            // Otherwise checkExits is passed on to the Params indexer, which is keyed by the
            // parameter's own ID.
            return pt.Params[PluginTypeParam_ID, checkExits];
        }

        /// <summary>
        /// 根据名称取得对象
        /// </summary>
        /// <param name="PluginTypeName"></param>
        /// <param name="PluginTypeParamName"></param>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public static PluginTypeParamDefine GetByName(string PluginTypeName, string PluginTypeParamName, bool checkExits)
        {
            PluginTypeDefine pt = PluginTypeDefine.GetByName(PluginTypeName, checkExits);
            if (pt == null) return null;
            // Follows the same two-step lookup as GetByID, keyed by names instead of IDs.
            return pt.Params[PluginTypeParamName, checkExits];
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsActive
        {
            // Every parameter counts as active; no flag is stored.
            get { return true; }
        }

        /// <summary>
        /// 克隆到指定的父对象
        /// </summary>
        /// <param name="Parent"></param>
        /// <returns></returns>
        public IInheritedChildItem<int> Clone(object Parent)
        {
            // MemberwiseClone copies every field, including reference IDs already resolved from
            // the type, so the copy keeps those cached values. Only PluginType_ID is changed, to
            // the parent's ID. Parent must be a PluginTypeDefine, or the cast throws
            // InvalidCastException.
            PluginTypeParamDefine item = MemberwiseClone() as PluginTypeParamDefine;
            item.PluginType_ID = ((PluginTypeDefine)Parent).ID;
            return item;
        }

        #endregion
    }
}
