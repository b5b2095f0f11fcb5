/*
 * Serves one entity described by an EntityDefine. AssignDefine registers a table adapter for each
 * table definition, with masters linked before their details, picks the main table and wraps every
 * function definition in an MDFunctionAdapter. Build, which is refused on the client side, creates
 * the server class, assigns the definition if it has none and calls Init. At runtime OnInit builds
 * and activates plugins for the entity, its tables and its functions, and Dispose deactivates them
 * in reverse order. Functions run by ID, name or definition through the Funcs collection, and the
 * class also keeps a Mark flag set, a lazily created Props context and a helper that copies
 * stored-procedure results into a server table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class MDEntityServer : EntityServerBase, ISupportDynamicProperties, ISupportPlugin<MDEntityServer>, IExtendAsType
    {
        #region public

        /// <summary>
        /// Set by AssignDefine to the adapter registered under the main entity table's name.
        /// </summary>
        protected MDTableAdapter _MTable;
        protected EntityDefine _Define;
        /// <summary>
        /// Created on the first read of Props.
        /// </summary>
        private ParamContext _Props;

        /// <summary>
        /// Created lazily by Plugins or through the ref argument in BuildPlugins, and disposed and
        /// set to null by DeactivatePlugins.
        /// </summary>
        [NonSerialized] protected PluginSocket<MDEntityServer> FPlugins;

        public MDFunctionAdapterCollection Funcs { get; private set; }

        /// <summary>
        /// Bit flags combined with | and cleared with &amp; ~ by the Mark methods below.
        /// </summary>
        public MarkType Mark = MarkType.None;

        public MDEntityServer()
        {
            Funcs = new MDFunctionAdapterCollection(this);
        }

        public MDEntityServer(TConnection db)
            : base(db)
        {
            Funcs = new MDFunctionAdapterCollection(this);
        }

        /// <summary>
        /// Reads _Define.DB_ID, so a definition must be assigned before a connection is requested.
        /// </summary>
        protected override TConnection InnerGetConnection()
        {
            return ConnectionService.GetConnection(_Define.DB_ID);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Plugins are deactivated while the definition they may use is still alive, and
                // only then is the definition disposed.
                OnUnInit();
                if (Define != null)
                    Define.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 主表
        /// </summary>
        [Browsable(false)]
        public MDTableAdapter MTable
        {
            get { return _MTable; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="define"></param>
        public void AssignDefine(EntityDefine define)
        {
            // AddTable skips names already registered, so calling this a second time does not
            // duplicate tables, while LoadFunc rebuilds the function adapters.
            _Define = define;
            foreach (EntityTableDefine table in define.Tables)
                AddTable(false, table, null);
            // The main table must be among the registered tables, either listed in define.Tables
            // or reached as a master.
            _MTable = Tables[define.MainETable.Name];
            // 反射功能入口
            LoadFunc(define);
        }

        public override string ToString()
        {
            return String.Format("{0}(name={1})", Define.Title, Define.Name);
        }

        [Browsable(false)]
        public override EntityDefine Define
        {
            get { return _Define; }
        }

        public int GetNextID()
        {
            // Next ID is drawn from IDServer for the entity's database.
            return IDServer.GetNextID(Define.DB_ID);
        }

        public MDTableAdapter AddTable(EntityTableDefine vDefine)
        {
            return AddTable(false, vDefine, null);
        }

        /// <summary>
        /// 生成实体服务器
        /// </summary>
        /// <param name="define"></param>
        /// <returns></returns>
        public static MDEntityServer Build(EntityDefine define)
        {
            // Refused on the client side before any instance is created.
            if (AppConst.IsClientSide)
                throw new NotSupportedException("Cannot call this in client side");
            MDEntityServer result = null;
            result = (define.GetServerClass().GetInstance(null, false, true) as MDEntityServer);
            // A definition is assigned only when the instance has none, because a subclass may
            // assign its own in its constructor.
            if (result.Define == null)
                result.AssignDefine(define);
            result.Init();
            return result;
        }

        /// <summary>
        /// 生成服务表
        /// </summary>
        /// <param name="single">单表模式</param>
        /// <param name="define"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        private MDTableAdapter AddTable(bool single, EntityTableDefine define, string condition)
        {
            // In non-single mode an existing table name returns null, and callers such as
            // AssignDefine ignore that.
            if (!single && Tables.Contains(define.Name))
                return null;

            MDTableAdapter result = new MDTableAdapter(define, condition, this);
            MDTableAdapter Master_Table = null;
            // A missing master is added first through recursion, so it is registered before the
            // detail table that refers to it.
            if (!single && define.Master != null)
            {
                Master_Table = Tables[define.Master.Name];
                if (Master_Table == null)
                    Master_Table = AddTable(single, define.Master, null);
            }
            Tables.Add(result);
            if (Master_Table != null)
            {
                result.MasterTable = Master_Table;
                string[] m;
                string[] d;
                // MasterFieldMap is split into two arrays that are merged into the detail's
                // MasterFields and DetailFields.
                TStringHelper.CommaTextToArray(define.MasterFieldMap, out m, out d);
                result.MasterFields = TStringHelper.Merge(m);
                result.DetailFields = TStringHelper.Merge(d);
            }
            return result;
        }

        public MDTableAdapter DTable
        {
            // Returns the second registered adapter, or null when fewer than two tables exist.
            get { return (Tables.Count < 2) ? null : Tables[1]; }
        }

        protected override void RaisePreUpdating(EntityUpdateContext e)
        {
            base.RaisePreUpdating(e);
        }

        protected override void RaisePostUpdated(EntityUpdateContext e)
        {
            base.RaisePostUpdated(e);
        }

        public MDTableAdapter GetTable(string tableName)
        {
            return Tables[tableName];
        }

        public MDTableAdapter GetTable(string tableName, bool NeedExists)
        {
            return Tables[tableName, NeedExists];
        }

        protected override void RaiseUpdated(EntityUpdateContext e)
        {
            base.RaiseUpdated(e);
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Plugins are built and activated only when TUtility.IsRuntime is true.
            if (TUtility.IsRuntime)
            {
                BuildPlugins();
                // 若是设计态，不需处理日志，避免产生冗余日志
                ActivatePlugins();
            }
        }

        protected void OnUnInit()
        {
            DeactivatePlugins();
        }

        #endregion

        #region Others

        /// <summary>
        /// 所有表均只读
        /// </summary>
        public bool AlwaysReadonly
        {
            // True only when every adapter is always read-only; with no tables it is also true.
            get
            {
                foreach (MDTableAdapter adapter in Tables)
                {
                    if (!adapter.AlwaysReadonly)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 执行一个存储过程,把数据导入临时表
        /// </summary>
        /// <param name="procedureName">存储过程名</param>
        /// <param name="paramList">存储过程参数列表</param>
        /// <param name="tmpTableName">临时表名</param>
        /// <returns></returns>
        public string SqlProcedureDataToTmpTable(string procedureName, TParamList paramList, string tmpTableName)
        {
            // The stored procedure runs on this server's connection with one SqlParameter per
            // TParam, and its whole result is loaded into a DataTable. TableToServer then writes
            // that table as tmpTableName, and the name passed in is returned unchanged; the
            // command is disposed afterwards.
            using (DbCommand command = Connection.CreateCommand())
            {
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                foreach (TParam param in paramList)
                {
                    command.Parameters.Add(new SqlParameter(param.ParamName, param.Value));
                }

                DataTable tmpDataTable = Connection.ExecuteDataTable(command);
                Connection.TableToServer(tmpDataTable, tmpTableName);
            }

            return tmpTableName;
        }

        #endregion
        
        #region ExecuteFunc

        /// <summary>
        /// 执行指定的功能
        /// </summary>
        /// <param name="Func">功能定义</param>
        /// <param name="context">功能上下文</param>
        public override void ExecuteFunc(FunctionDefine Func, FunctionContext context)
        {
            // A function with no adapter adds a message to context.Errors instead of throwing.
            MDFunctionAdapter Adapter = this.Funcs[Func.ID, false];
            if (Adapter != null)
            {
                ((FunctionAdapterContext)context).SetDefaultParams(Adapter);
                bool Executed = Adapter.Execute(context);
            }
            else
                context.Errors.Add(String.Format("界面{0}没有对应的操作 ( EntityID={1},FuncID={2} )",
                    Define.Title, Define.ID, Func));
        }

        /// <summary>
        /// 执行指定的功能
        /// </summary>
        /// <param name="EntityName">名称</param>
        /// <param name="FunctionName">功能名</param>
        /// <param name="e">功能上下文</param>
        public static void ExecuteFunction(string EntityName, string FunctionName, FunctionAdapterContext e)
        {
            ExecuteFunction(EntityDefine.GetByName(EntityName, true).Funcs[FunctionName, true], e);
        }

        /// <summary>
        /// 执行指定的功能
        /// </summary>
        /// <param name="FuncDefine">功能定义</param>
        /// <param name="e">功能上下文</param>
        public static void ExecuteFunction(FunctionDefine FuncDefine, FunctionContext e)
        {
            // A server is obtained for the function's entity and disposed once the call returns.
            using (IEntityServer EntityServer = EntityServerService.GetEntity(FuncDefine.Entity))
            {
                EntityServer.ExecuteFunc(FuncDefine, e);
            }
        }

        /// <summary>
        /// 执行指定的功能
        /// </summary>
        /// <param name="FuncID">功能ID</param>
        /// <param name="context">功能上下文</param>
        public override void ExecuteFunc(int FuncID, FunctionContext context)
        {
            // Resolves the definition by ID and then goes through the adapter lookup in
            // ExecuteFunc(FunctionDefine, FunctionContext).
            ExecuteFunc(Define.Funcs[FuncID, true], context);
        }

        /// <summary>
        /// 执行指定的功能
        /// </summary>
        /// <param name="FuncName">功能名</param>
        /// <param name="context">功能上下文</param>
        public override void ExecuteFunc(string FuncName, FunctionContext context)
        {
            // Finds the adapter by name and then routes its definition back through the ID-based
            // lookup.
            ExecuteFunc(Funcs[FuncName, true].Define, context);
        }

        #endregion

        #region 动态属性集合

        public ParamContext Props
        {
            get
            {
                if (_Props == null)
                    _Props = new ParamContext(this);
                return _Props;
            }
        }

        #endregion

        #region 封装反射代码

        // 动态调用
        public void LoadFunc(EntityDefine define)
        {
            // Clearing first keeps exactly one adapter for each function definition when this
            // method is called again.
            Funcs.Clear();
            foreach (FunctionDefine Func in define.Funcs)
            {
                Add(Func);
            }
        }

        // 增加功能适配器
        public void Add(FunctionDefine define)
        {
            Funcs.Add(new MDFunctionAdapter(this, define));
        }

        #endregion

        #region Mark相关

        public bool HasMark(MarkType mark)
        {
            // True only if every bit of mark is set; with Mark = A|B, HasMark(A) is true and
            // HasMark(A|C) is false.
            return (Mark & mark) == mark;
        }

        public void SetMark(MarkType mark)
        {
            this.Mark |= mark;
        }

        public void RemoveMark(MarkType mark)
        {
            Mark &= ~mark;
        }

        #endregion

        #region Plugins

        public void BuildPlugins()
        {
            EntityDefine tmpDefine = this.Define;
            //取实体继承路径中的所有插件，组装插件套接口
            //基础插件始终是最优先的
            //为什么要先遍历定义再生成插件对象呢？因为有依赖顺序的问题
            List<EntityDefine> a = new List<EntityDefine>();
            // Collects the definition chain from this entity up to the root ancestor.
            while (tmpDefine != null)
            {
                a.Add(tmpDefine);
                tmpDefine = tmpDefine.Ancestor;
            }
            // Walks the chain backwards so sockets are built from the root first and ancestor
            // plugins come before descendant plugins. FPlugins is passed by ref so Build can
            // create or replace it.
            for (int i = a.Count - 1; i >= 0; i--)
            {
                PluginSocket<MDEntityServer>.Build(this, (ISocketDefine)a[i], ref FPlugins, false);
            }
            // Tables are loaded and function plugins are built only after the entity socket
            // exists.
            for (int i = 0; i < Tables.Count; i++)
            {
                MDTableAdapter TableAdapter = Tables[i];
                if (TableAdapter != null)
                    TableAdapter.OnLoad();
            }
            foreach (MDFunctionAdapter Func in Funcs)
            {
                Func.BuildPlugins();
            }
            EntityDefine tempEntityDefine;
            // Plugins from the source entities of the declared interfaces are added last, with the
            // final flag set to true.
            foreach (EntityInterfaceDefine itfEntityDefine in Define.Interfaces)
            {
                tempEntityDefine = itfEntityDefine.FromEntity;
                PluginSocket<MDEntityServer>.Build(this, (ISocketDefine)tempEntityDefine, ref FPlugins, true);
            }
        }

        /// <summary>
        /// 增加一个扩展
        /// </summary>
        /// <param name="SeqNo">扩展顺序</param>
        /// <param name="instance">扩展接口实例</param>
        public void AddPlugin(int SeqNo, IPlugin<MDEntityServer> instance)
        {
            // Goes through Plugins, so a socket is created if none exists; this overload always
            // appends.
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        /// <summary>
        /// 增加一个扩展
        /// </summary>
        /// <param name="SeqNo">扩展顺序</param>
        /// <param name="instance">扩展接口实例</param>
        /// <param name="AppendCode">回收方式</param>
        public void AddPlugin(int SeqNo, IPlugin<MDEntityServer> instance, PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        /// <summary>
        /// Activation order is the entity socket, then the tables in ascending order, then the
        /// functions.
        /// </summary>
        public void ActivatePlugins()
        {
            if (FPlugins != null)
                FPlugins.Activate();
            for (int i = 0; i < Tables.Count; i++)
            {
                MDTableAdapter TableAdapter = Tables[i];
                if (TableAdapter != null)
                    TableAdapter.ActivatePlugins();
            }
            foreach (MDFunctionAdapter Func in Funcs)
            {
                Func.ActivatePlugins();
            }
        }

        /// <summary>
        /// Deactivation mirrors ActivatePlugins in reverse: functions first, then tables from last
        /// to first, then the entity socket. Because the socket is set to null, a later read of
        /// Plugins creates a new, empty socket.
        /// </summary>
        public void DeactivatePlugins()
        {
            foreach (MDFunctionAdapter Func in Funcs)
            {
                Func.DeactivatePlugins();
            }
            for (int i = Tables.Count - 1; i >= 0; i--)
            {
                MDTableAdapter TableAdapter = Tables[i];
                if (TableAdapter != null)
                    TableAdapter.DeactivatePlugins();
            }
            if (FPlugins != null)
            {
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDEntityServer>.AsType(this, aType, NeedExists);
        }

        public PluginSocket<MDEntityServer> Plugins
        {
            get
            {
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDEntityServer>(this);
                return FPlugins;
            }
        }

        #endregion

    }
}
