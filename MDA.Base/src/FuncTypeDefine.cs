/*
 * Holds one row of the operation-type table, read column by column from a data reader, and exposes
 * each column as a read-only property. The static Provider caches all types by ID. Its loader,
 * DoLoadAll, asks the database only for rows newer than the largest cached timestamp and replaces
 * entries with the same ID. Types form a chain through Ancestor_ID, with zero marking the root.
 * GetAncestorList walks and caches that chain, from this type up to the root. The client function
 * walks the same list backwards to build plugins.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 函数类型定义对应《函数类型表》的一条记录
    /// 函数分为后台和前台两种，分别选择使用不同的数据加载方式
    /// 考虑到将大部分的常用函数、特别是相当于RPC函数的操作定义在函数表里已经是一种通用做法了
    /// 这样就将函数分为两种类型了
    /// </summary>
    [Serializable]
    public class FuncTypeDefine : BaseModalObject<int>, ISocketDefine
    {
        #region 常量
        internal const int BaseFuncType_ID = 16;//Module
        #endregion

        #region 定义数据提供程序
        /// <summary>
        /// Filled on the first GetAncestorList call and never rebuilt afterwards, so it keeps the
        /// ancestor objects present at that moment, even after DoLoadAll replaces them.
        /// NonSerialized leaves a deserialized copy to build its own list.
        /// </summary>
        [NonSerialized]
        private List<FuncTypeDefine> _AncestorList;
        /// <summary>
        /// One process-wide cache, with DoLoadAll as its loader; the lookup methods below all go
        /// through it.
        /// </summary>
        public static ModelObjectCollection<FuncTypeDefine> Provider = new ModelObjectCollection<FuncTypeDefine>(DoLoadAll, null);
        #endregion
        #region 成员
        private string FFuncType_Name;
        private string FFuncType_Title;
        private string FCategory;
        private string FHintText;
        private bool FIsUpdateFunc;
        private bool FIsTransaction;
        /// <summary>
        /// 该函数会执行服务器端的方法(客户端会将用户的请求提交给服务器端执行)
        /// </summary>
        private bool FIsServerSide;
        /// <summary>
        /// 请注意save在客户端函数执行中的差异，该属性会改变客户端函数的执行位置
        /// 如果为true,就会先提交客户端直接执行的函数，然后调用服务器端函数；
        /// 如果都执行成功，再提交保存本方法执行的数据操作（如果有修改的话）
        /// 如果为false,先执行服务器端函数，再执行为客户端数据的提交
        /// 主要考虑是当调用服务器端方法的时候，是否需要先保存没有保存的数据，
        /// 比如某个模块的传真发送，发送者被改动了，点击“发送传真”按钮，已经被存在服务器上了，
        /// 到底数据要不要保存，这要看具体情况，如果按钮需要调用的数据被修改了，这个设置为1，相反，则为0
        /// </summary>
        private bool FIsSaveFirst;
        private bool FIsClientSide;
        private FunctionRefreshCode FRefresh_Code;
        private FunctionContextCode FContext_Code;
        /// <summary>
        /// 下面的函数会被自动调用
        ///@ancestorInstanceCode nvarchar 20
        ///==@restrictInstanceCode nvarchar 20
        ///@linkInstanceCode nvarchar 20
        ///@preChangeLinkInstanceCode nvarchar 20     
        /// </summary>
        private int FAncestor_ID;
        /// <summary>
        /// 对应FunctionApp的应用ID,必须有
        /// </summary>
        private int FApp_ID;
        /// <summary>
        /// 服务器端类型处理范式,如CommonBase.dll的Welroren.MDA.Const.EFunction;
        /// 该范式是用于确定函数的类型,如更新型函数需要开启事务等
        /// NULL为数据库定义函数
        /// </summary>
        private int FServerPluginLoader_ID;
        /// <summary>
        /// 客户端类型处理范式，如WinfromBase.dll的Welroren.MDA.Base.FunctionClientService;
        /// 该范式是用于确定函数的类型,SaveTask函数需要重建保存的SQL数据操作;GoPrinter函数需要创建报表的数据源并打印等
        /// NULL为基本函数
        /// </summary>
        private int FClientPluginLoader_ID;
        private int FDocList_id;
        private long FTimestamp;
        #endregion

        public FuncTypeDefine()
        {
        }
        /// <summary>
        /// 载入一行函数类型定义表的记录
        /// 可以通过此函数来自定义新的类型，这里就做范式使用
        /// </summary>
        public override void Load(IRecContext reader)
        {
            this.m_ID = reader["FuncType_ID"].AsInt;
            this.FuncType_Name = reader["FuncType_Name"].AsString;
            this.FuncType_Title = reader["FuncType_Title"].AsString;
            this.FCategory = reader["Category"].AsString;
            this.HintText = reader["HintText"].AsString;
            this.FIsUpdateFunc = reader["IsUpdateFunc"].AsBool;
            this.FIsTransaction = reader["IsTransaction"].AsBool;
            this.FIsClientSide = reader["IsClientSide"].AsBool;
            this.FIsServerSide = reader["IsServerSide"].AsBool;
            this.FIsSaveFirst = reader["IsSaveFirst"].AsBool;
            this.FRefresh_Code = (FunctionRefreshCode)reader["Refresh_Code"].AsInt;
            this.FContext_Code = (FunctionContextCode)reader["Context_Code"].AsInt;
            this.FAncestor_ID = reader["Ancestor_ID"].AsInt;
            this.FApp_ID = reader["App_ID"].AsInt;
            this.FServerPluginLoader_ID = reader["ServerPluginLoader_ID"].AsInt;
            this.FClientPluginLoader_ID = reader["ClientPluginLoader_ID"].AsInt;
            // Assigned through the overridden property, which DoLoadAll compares to find the
            // newest cached row.
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }
        /// <summary>
        /// 函数类型ID
        /// </summary>
        public int FuncType_ID
        {
            get { return this.ID; }
        }

        /// <summary>
        /// 函数类型名称
        /// </summary>
        public string FuncType_Name
        {
            get { return FFuncType_Name; }
            private set { FFuncType_Name = value; }
        }

        /// <summary>
        /// 函数标题
        /// </summary>
        public string FuncType_Title
        {
            get { return FFuncType_Title; }
            private set { FFuncType_Title = value; }
        }

        /// <summary>
        /// 函数类型
        /// </summary>
        public string Category
        {
            get { return FCategory; }
            private set { FCategory = value; }
        }

        public string HintText
        {
            get { return FHintText; }
            private set { FHintText = value; }
        }

        /// <summary>
        /// 用于基本变换函数的传递
        /// </summary>
        public bool IsUpdateFunc
        {
            get { return FIsUpdateFunc; }
            private set { FIsUpdateFunc = value; }
        }
        /// <summary>
        /// 是否使用独立的事务操作
        /// </summary>
        public bool IsTransaction
        {
            get { return FIsTransaction; }
            private set { FIsTransaction = value; }
        }
        /// <summary>
        /// 以服务器端驱动为主（此时客户端只会显示服务器端的交互消息）
        /// </summary>
        public bool IsServerSide
        {
            get { return FIsServerSide; }
            private set { FIsServerSide = value; }
        }
        /// <summary>
        /// 先保存本模块修改过的数据(此时该函数暂停，只到出现未改动过的本模块数据为止)，然后调用服务端函数
        /// </summary>
        public bool IsSaveFirst
        {
            get { return FIsSaveFirst; }
            private set { FIsSaveFirst = value; }
        }
        /// <summary>
        /// 以客户端驱动为主，客户端肯定会运行（视是否需要服务器端操作而定）
        /// </summary>
        public bool IsClientSide
        {
            get { return FIsClientSide; }
            private set { FIsClientSide = value; }
        }
        /// <summary>
        /// 函数刷新方式 
        /// </summary>
        public FunctionRefreshCode Refresh_Code
        {
            get { return FRefresh_Code; }
            private set { FRefresh_Code = value; }
        }
        public FunctionContextCode Context_Code
        {
            get { return FContext_Code; }
            private set { FContext_Code = value; }
        }
        /// <summary>
        /// 祖先ID
        /// 该类通过祖先来继承函数属性
        /// </summary>
        public int Ancestor_ID
        {
            get { return FAncestor_ID; }
            private set { FAncestor_ID = value; }
        }
        /// <summary>
        /// 对应的应用ID
        /// </summary>
        public int App_ID
        {
            get { return FApp_ID; }
            private set { FApp_ID = value; }
        }

        /// <summary>
        /// 服务器端处理范式
        /// </summary>
        public int ServerPluginLoader_ID
        {
            get { return FServerPluginLoader_ID; }
            private set { FServerPluginLoader_ID = value; }
        }
        /// <summary>
        /// 客户端处理范式
        /// </summary>
        public int ClientPluginLoader_ID
        {
            get { return FClientPluginLoader_ID; }
            private set { FClientPluginLoader_ID = value; }
        }
        public int DocList_id
        {
            get { return FDocList_id; }
            private set { FDocList_id = value; }
        }

        public override long Timestamp
        {
            get { return FTimestamp; }
            set { FTimestamp = value; }
        }

        /// <summary>
        /// No and Name both read and write FuncType_Name, so setting either one changes both.
        /// </summary>
        public override string No
        {
            get { return FuncType_Name; }
            set { FuncType_Name = value; }
        }

        public override string Name
        {
            get { return FuncType_Name; }
            set { FuncType_Name = value; }
        }

        public string Title
        {
            get { return FuncType_Title; }
            set { FuncType_Title = value; }
        }
        /// <summary>
        /// 取得祖先定义
        /// </summary>
        public FuncTypeDefine Ancestor
        {
            // Zero means no ancestor. Otherwise the type is fetched from the cache with existence
            // required, so a dangling ID is handled however the Provider handles a missing key.
            get
            {
                if (this.Ancestor_ID == 0) return null;
                return GetByID(this.Ancestor_ID, true);
            }
        }

        /// <summary>
        /// 在不改变原始代码的基础上
        /// 取得当前类的表达顺序
        /// </summary>
        public List<FuncTypeDefine> GetAncestorList()
        {
            if (_AncestorList == null)
            {
                var funcTypeCollection = new List<FuncTypeDefine>(1);
                for (var funcType = this; funcType != null; funcType = funcType.Ancestor)
                {
                    funcTypeCollection.Add(funcType);
                    // Stops at the root without consulting the Ancestor property.
                    if (funcType.Ancestor_ID == 0)
                    {
                        break;
                    }
                }
                _AncestorList = funcTypeCollection;
            }
            return _AncestorList;
        }
        #region 请注意下面的程序编写规范
        /// <summary>
        /// Incremental refresh. The newest timestamp among cached entries, or 0 when the cache is
        /// empty, is passed to the refresh query. Each returned row replaces the entry with the
        /// same ID after Clear is called on the old object. Entries the query does not return stay
        /// cached unchanged.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<FuncTypeDefine> e)
        {
            long LastTS = 0;
            foreach (var pair in e.List)
            {
                if (LastTS < pair.Value.Timestamp) LastTS = pair.Value.Timestamp;
            }
            // The connection comes from the cache service, scoped to the tables the provider's
            // definition lists as related.
            TConnection conn = DBCacheService.GetConnnection(CacheableCode.All, e.Define.RelatedTables);
            using (var reader = new TDataReader(DBHelper.ExecuteReader(conn, e.Define.GetRefreshSQL(), LastTS)))
            {
                while (reader.Read())
                {
                    var newEntity = new FuncTypeDefine();
                    newEntity.Load(reader);
                    FuncTypeDefine oldEntity;
                    // Replaced rather than updated in place, so anyone holding the old object,
                    // such as a cached ancestor list, keeps the earlier values.
                    if (e.List.TryGetValue(newEntity.ID, out oldEntity)) oldEntity.Clear();
                    e.List[newEntity.ID] = newEntity;
                }
            }
        }
        private void Clear()
        {
        }

        public static FuncTypeDefine GetByID(int FuncType_ID)
        {
            // The single-argument overload always requires the type to exist.
            return Provider[FuncType_ID, true];
        }

        public static FuncTypeDefine GetByID(int FuncType_ID, bool checkExits)
        {
            return Provider[FuncType_ID, checkExits];
        }
        public static FuncTypeDefine GetByName(string FuncTypeName, bool checkExits)
        {
            // Looks the type up by name through the same cache as the ID lookups.
            return Provider[FuncTypeName, checkExits];
        }
        #endregion

        public MDClassCode ClassCode
        {
            // Constant for every instance; it marks this object as an operation type.
            get { return MDClassCode.FuncType; }
        }
    }
}
