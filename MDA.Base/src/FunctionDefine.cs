/*
 * Holds the settings of one business function, filled column by column from a record by Load, and
 * resolves the objects those settings point to only when they are first read. The entity, the
 * entity table, the function type, the parameter table and the parameter fields are looked up
 * through their IDs and kept in non-serialized fields, so a copy that has been serialized and read
 * back looks them up again on first access. ETable depends on Entity, and ParamFields and
 * ParamTable depend on ETable, so Entity_ID must name an existing entity before any of them is
 * read. Static lookups go through the owning entity's function collection, and Clone gives an
 * inheriting entity its own shallow copy.
 */
using Welroren.MDA.Utils;
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 功能定义
    /// </summary>
    [Serializable]
    public class FunctionDefine : BaseModalObject<int>, IInheritedChildItem<int>
    {

        /// <summary>
        /// Cache for ETable, null until first read; like the four caches below it is left out of
        /// serialization and rebuilt lazily.
        /// </summary>
        [NonSerialized]
        EntityTableDefine _ETable;
        [NonSerialized]
        FuncTypeDefine _FuncType;
        [NonSerialized]
        EntityDefine _Entity;
        [NonSerialized]
        List<FieldDefine> _ParamFields;
        [NonSerialized]
        TableDefine _ParamTable;

        public override string ToString()
        {
            // Reading Entity here fetches the entity by Entity_ID if it is not cached yet, then
            // formats entity title, function title, and entity name with function name in
            // parentheses.
            return String.Format("{0}.{1}({2}.{3})", Entity.Title, Title, Entity.Name, Function_Name);
        }

        /// <summary>
        /// 从数据集中读取一条记录
        /// </summary>
        /// <param name="reader"></param>
        public override void Load(IRecContext reader)
        {
            // The ID goes straight into the base field m_ID, which Function_ID returns; every
            // other column is copied into the property of the same name.
            m_ID = reader["Function_ID"].AsInt;
            Entity_ID = reader["Entity_ID"].AsInt;
            Function_No = reader["Function_No"].AsInt;
            Function_Name = reader["Function_Name"].AsString;
            Function_Title = reader["Function_Title"].AsString;
            FuncType_ID = reader["FuncType_ID"].AsInt;
            // A zero ETable_ID makes ETable fall back to the entity's main table.
            ETable_ID = reader["ETable_ID"].AsInt;
            HintText = reader["HintText"].AsString;
            IsUpdateFunc = reader["IsUpdateFunc"].AsBool;
            IsTransaction = reader["IsTransaction"].AsBool;
            IsClientSide = reader["IsClientSide"].AsBool;
            IsServerSide = reader["IsServerSide"].AsBool;
            IsSaveFirst = reader["IsSaveFirst"].AsBool;
            // Enum settings are stored as integer codes and cast directly, so an unknown code
            // becomes an unnamed enum value rather than an error.
            Refresh_Code = (FunctionRefreshCode)reader["Refresh_Code"].AsInt;
            Context_Code = (FunctionContextCode)reader["Context_Code"].AsInt;
            ParamSelect_Code = (FieldSelectType)reader["ParamSelect_Code"].AsInt;
            // A zero ParamTable_ID means parameters come from the function's own data table; see
            // ParamFields and ParamTable.
            ParamTable_ID = reader["ParamTable_ID"].AsInt;
            Permission_ID = reader["Permission_ID"].AsInt;
            IsActive = reader["IsActive"].AsBool;
            Refresh_Code = (FunctionRefreshCode)reader["Refresh_Code"].AsSByte;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        /// <summary>
        /// 功能ID
        /// </summary>
        public int Function_ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// 所属业务
        /// </summary>
        public int Entity_ID { get; private set; }

        /// <summary>
        /// 功能编号
        /// </summary>
        public int Function_No { get; private set; }

        /// <summary>
        /// 数据表
        /// </summary>
        public int ETable_ID { get; private set; }

    
        /// <summary>
        /// 功能类型
        /// </summary>
        public int FuncType_ID { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Function_Name { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Function_Title { get;  private set; }

        /// <summary>
        /// 帮助信息
        /// </summary>
        public string HintText { get; private set; }

        /// <summary>
        /// 调用方式
        /// </summary>
        public FunctionContextCode Context_Code { get; private set; }  

        /// <summary>
        /// 刷新方式
        /// </summary>
        public FunctionRefreshCode Refresh_Code { get; private set; }

        /// <summary>
        /// 参数选取方式
        /// </summary>
        public FieldSelectType ParamSelect_Code { get; set; }

        /// <summary>
        /// 参数表
        /// </summary>
        public int ParamTable_ID { get; set; }

        /// <summary>
        /// 执行完成后是否触发更新
        /// </summary>
        public bool IsUpdateFunc { get; private set; }

        /// <summary>
        /// 是否是事务性
        /// </summary>
        public bool IsTransaction { get; private set; }
        
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// 父ID
        /// </summary>
        public int Ancestor_ID
        {
            get;
            internal set;
        }   
        /// <summary>
        /// 执行权限
        /// </summary>
        public int Permission_ID { get; private set; }

        /// <summary>
        /// 时间撮
        /// </summary>
        public override long Timestamp { get; set; }

        /// <summary>
        /// 业务表信息
        /// </summary>
        public EntityTableDefine ETable
        {
            get
            {
                // Resolved once: zero selects the entity's main table, any other ID is looked up
                // in the entity's table collection with the existence flag set.
                if (_ETable == null){
                    if (ETable_ID == 0) _ETable = Entity.MainETable;
                    else _ETable = Entity.Tables[ETable_ID, true];
                }
                return _ETable;
            }
        }

        /// <summary>
        /// 功能类型
        /// </summary>
        public FuncTypeDefine FunctionType
        {
            get { 
                if (_FuncType == null){
                    // Looked up by FuncType_ID with the existence flag set; later reads reuse the
                    // cached object.
                    _FuncType = FuncTypeDefine.GetByID(FuncType_ID, true);
                }
                return _FuncType;
            }
        }

        /// <summary>
        /// 业务信息
        /// </summary>
        public EntityDefine Entity
        {
            get
            {
                if (_Entity == null){
                    // Looked up by Entity_ID with the existence flag set and cached, so ToString,
                    // ETable and the parameter members all share this one lookup.
                    _Entity = EntityDefine.GetByID(Entity_ID, true);
                }
                return _Entity;
            }
        }      

        /// <summary>
        /// 参数数据源
        /// </summary>
        public List<FieldDefine> ParamFields
        {
            get
            {
                // With no parameter table, fields of the function's own table are picked by
                // ParamSelect_Code; otherwise the own table returns the fields matched against the
                // parameter table. The list is built once and kept for later reads.
                if (_ParamFields == null){
                    if (ParamTable_ID == 0) _ParamFields = ETable.Table.GetFields(ParamSelect_Code);
                    else _ParamFields = ETable.Table.GetFields(TableDefine.GetByID(ParamTable_ID, true));
                }
                return _ParamFields;
            }
        }

        /// <summary>
        /// 参数来源表
        /// </summary>
        public TableDefine ParamTable
        {
            get
            {
                // Same zero rule as ParamFields: zero gives the function's own data table, any
                // other ID the table with that ID.
                if (_ParamTable == null) _ParamTable = ParamTable_ID == 0 ? ETable.Table : TableDefine.GetByID(ParamTable_ID, true);
                return _ParamTable;
            }
        }

        /// <summary>
        /// 是否在服务端执行
        /// </summary>
        public bool IsServerSide { get; set; }

        /// <summary>
        /// 是否在客户端执行
        /// </summary>
        public bool IsClientSide { get; set; }

        public bool IsSaveFirst { get; private set; }

        #region ISupportName Members

        public override string No
        {
            get
            {
                // Combines entity ID and function name, e.g. Entity_ID 12 and Function_Name Save
                // give 12.Save.
                return Entity_ID.ToString() + '.' + Function_Name;
            }
            set
            {
                // Only Function_Name changes: 12.Save and Save both set it to Save, the entity
                // part is ignored, and text with two or more dots matches no case and leaves the
                // name as it was.
                var txts = value.Split('.');
                switch (txts.Length)
                {
                    case 2:
                        Function_Name = txts[1];
                        break;
                    case 1:
                        Function_Name = txts[0];
                        break;
                }
            }
        }

        /// <summary>
        /// Name, Title and ObjectName are alternate accessors over Function_Name and
        /// Function_Title, so setting any of them changes the same stored value.
        /// </summary>
        public override string Name
        {
            get
            {
                return Function_Name;
            }
            set
            {
                Function_Name = value;
            }
        }

        public string Title
        {
            get
            {
                return Function_Title;
            }
            set
            {
                Function_Title = value;
            }
        }
        #endregion

        /// <summary>
        /// The body is empty, so calling it changes nothing.
        /// </summary>
        public void Dispose()
        {

        }

        #region ISupportName Members


        public string ObjectName
        {
            get
            {
                return Function_Name;
            }
            set
            {
                Function_Name = value;
            }
        }

        #endregion      

        public static FunctionDefine GetByID(int Entity_ID, int Function_ID, bool checkExits)
        {
            // Finds the entity first, then the function by ID in its Funcs collection; checkExits
            // goes to both lookups, and a null entity returns null.
            EntityDefine iE = EntityDefine.GetByID(Entity_ID, checkExits);
            if (iE == null) return null;
            return iE.Funcs[Function_ID, checkExits];
        }

        public static FunctionDefine GetByName(string EntityName, string FunctionName, bool checkExits)
        {
            // Same two-step lookup as GetByID, matching entity and function by name.
            EntityDefine iE = EntityDefine.GetByName(EntityName, checkExits);
            if (iE == null) return null;
            return iE.Funcs[FunctionName, checkExits];
        }


        #region IInheritedChildItem<int> 成员

        public IInheritedChildItem<int> Clone(object Parent)
        {
            // MemberwiseClone makes a shallow copy: Function_ID and all settings are kept and
            // reference fields point at the same objects; only Entity_ID is moved to the new
            // parent, and the cached lookups that depend on it are cleared.
            FunctionDefine NFunc = this.MemberwiseClone() as FunctionDefine;
            // Parent must be an EntityDefine, or the cast throws InvalidCastException.
            NFunc.Entity_ID = ((EntityDefine)Parent).ID;
            NFunc._Entity = null;
            NFunc._ETable = null;
            NFunc._ParamFields = null;
            NFunc._ParamTable = null;
            return NFunc;
        }

        #endregion
    }
}
