/*
 * Holds one business entity on the client as a DataSet whose tables, master-detail relations,
 * binding sources, function clients and plugins are all built from an EntityDefine. A client is
 * usually made by Build, which calls LoadDefine and then Init; Init builds and activates plugins,
 * so it must follow LoadDefine because plugin building reads Define. Open sets the main table's
 * query and activates the tables, and ApplyUpdate later sends the changed rows to the entity
 * server, merges back any refreshed data and accepts the changes. The FMerging flag is set while
 * merges and AcceptChanges run. WriteBin and ReadBin copy data through binary serialization.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Tables are kept twice: in the DataSet's own Tables collection and in the typed FTables list.
    /// DoTablesChanged and AddTable keep the two in step.
    /// </summary>
    [Serializable]
    [KnownType(typeof(TBindSource))]
    [ToolboxItem(false)]
    public class MDEntityClient : DataSet, ISupportInit, ISupportDynamicProperties, ISupportPlugin<MDEntityClient>, IExtendAsType, ISupportPool
    {
        /// <summary>
        /// Joined to the entity name with a comma to form the memory cache key; an entity named
        /// Order gives "mdEntityClient__,Order".
        /// </summary>
        private const string CacheNamePrefix = "mdEntityClient__";

        /// <summary>
        /// Exposed as OwnerForms; Dispose sets it to null, so OwnerForms returns null after
        /// disposal.
        /// </summary>
        [NonSerialized]
        private List<IBaseMDForm> ownerForms = new List<IBaseMDForm>();
        /// <summary>
        /// Assigned by LoadDefine and read through Define; Dispose disposes the definition and then
        /// clears this field.
        /// </summary>
        [NonSerialized]
        protected EntityDefine FDefine = null;
        /// <summary>
        /// A flag set managed by SetMark, RemoveMark and HasMark.
        /// </summary>
        public MarkType Mark = MarkType.None;
        /// <summary>
        /// Backing delegate for the OnOwnerFormChanged event, whose add and remove accessors change
        /// it only while holding a lock on this instance.
        /// </summary>
        private EventHandler OnOwnerFormChangedEvent = null;
        [NonSerialized]
        protected IEntityServer FEntityServer;
        /// <summary>
        /// The main table, looked up by name at the end of LoadDefine; MTable and the no-name paths
        /// of ErrorProcess and CurrentRecord rely on it.
        /// </summary>
        protected MDTable FMTable = null;
        /// <summary>
        /// Created and filled on first read of SourceList.
        /// </summary>
        [NonSerialized]
        protected DMSourceList FSourceList = null;
        /// <summary>
        /// Set to true only on copies produced by Clone through ExtendCloneTo.
        /// </summary>
        protected bool FIsClone = false;
        /// <summary>
        /// Typed mirror of the MDTable members of Tables; the event handlers, ApplyUpdate steps and
        /// the property setters walk this list.
        /// </summary>
        private MDTableList FTables;
        /// <summary>
        /// True only while one of the Merge methods, MergeSameTables or AcceptChanges is running;
        /// each resets it in a finally block.
        /// </summary>
        private bool FMerging = false;
        private bool FMasterDisable;
        /// <summary>
        /// Stored in the serialization info under "MDEntityClient.SerializingData" and passed down
        /// to the tables once the set is initialized.
        /// </summary>
        private TSerializingData FSerializingData = TSerializingData.Remote;
        /// <summary>
        /// Passed down to every table by the BlockOnError setter once the set is initialized.
        /// </summary>
        private bool FBlockOnError = true;

        //一般更新
        public static event EventHandler<EntityUpdateContext> AllPreApplyUpdating = null;
        public static event EventHandler<EntityUpdateContext> AllApplyUpdating = null;
        public static event System.EventHandler<EntityUpdateContext> AllApplyUpdated = null;
        public event EventHandler DataChanged = null;

        //详细更新
        public event EventHandler<EntityUpdateContext> PreApplyUpdating = null;
        public event EventHandler<EntityUpdateContext> ApplyUpdating = null;
        public event EventHandler<EntityUpdateContext> ApplyUpdated = null;
        public event EventHandler<EntityUpdateContext> PostApplyUpdated = null;
        public event EventHandler Loaded = null;

        /// <summary>
        /// Only changes the delegate; this class never raises it itself.
        /// </summary>
        public event EventHandler OnOwnerFormChanged
        {
            add
            {
                lock (this)
                {
                    OnOwnerFormChangedEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    OnOwnerFormChangedEvent -= value;
                }
            }
        }
        
        /// <summary>
        /// 生成MDEntityClient
        /// </summary>
        public static MDEntityClient Build(EntityDefine define)
        {
            // The concrete client class comes from the definition, so an entity can supply a
            // subclass of MDEntityClient.
            MDEntityClient result = null;
            result = define.GetClientClass().GetInstance(null, false, true) as MDEntityClient;
            // LoadDefine runs only when the new instance has no definition yet, so the tables are
            // added only once.
            if (result.Define == null)
                result.LoadDefine(define);
            // Init follows LoadDefine because plugin building walks Define, its ancestors and its
            // tables.
            result.Init();
            return result;
        }

        /// <summary>
        /// 产生MDEntityClient，可提供是否启用缓存
        /// </summary>
        /// <param name="define"></param>
        /// <param name="useCache"></param>
        /// <returns></returns>
        public static MDEntityClient Build(EntityDefine define, bool UseCache)
        {
            // A cache hit returns whatever object the cache holds under the key, so callers asking
            // for the same entity name can receive the same instance.
            if (UseCache)
            {
                string key = string.Format("{0},{1}", CacheNamePrefix, define.Name);

                MDEntityClient result = MemCacheService.GetObject(true, key) as MDEntityClient;
                if (result == null)
                {
                    result = Build(define);

                    // Only a newly built client is added, with the value 120 and the NoStorage
                    // option passed to the cache service.
                    MemCacheService.Add(
                        true,
                        key,
                        result,
                        120,
                        MemCacheItemOption.NoStorage);
                }
                // Runs on both hits and misses; only the main table is closed here, detail tables
                // keep their rows.
                result.MTable.Close();
                return result;
            }
            else
                return Build(define);
        }

        /// <summary>
        /// 生成MDEntityClient
        /// </summary>
        public static MDEntityClient Build(string EntityName)
        {
            return Build(EntityDefine.GetByName(EntityName, true));
        }
        
        /// <summary>
        /// 产生MDEntityClient，可提供是否启用缓存
        /// </summary>
        /// <param name="EntityName"></param>
        /// <param name="useCache"></param>
        /// <returns></returns>
        public static MDEntityClient Build(string EntityName, bool UseCache)
        {
            return Build(EntityDefine.GetByName(EntityName, true), UseCache);
        }

        /// <summary>
        /// 由表名生成MDEntityClient，可提供是否启用缓存
        /// </summary>
        public static MDEntityClient BuildByTable(string TableName, bool UseCache)
        {
            // Wraps a single table definition in a generated entity definition before building.
            return Build(EntityDefine.Build(TableDefine.GetByName(TableName, true)), UseCache);
        }

        /// <summary>
        /// 由表名生成MDEntityClient，可提供是否启用缓存
        /// </summary>
        public static MDEntityClient BuildByTable(TableDefine define, bool UseCache)
        {
            return Build(EntityDefine.Build(define), UseCache);
        }

        /// <summary>
        /// Teardown order: the server proxy, the owner form list, then the plugins through
        /// OnUnInit, and finally the definition. Define is read before FDefine is cleared, because
        /// after that the property returns null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (FEntityServer != null)
                    FEntityServer.Dispose();
                ownerForms = null;
                OnUnInit();
                if (Define != null)
                    Define.Dispose();
                FDefine = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the loaded definition and adds the entity's tables and functions; the main
        /// table must exist in the definition or an exception is thrown before any table is added.
        /// </summary>
        public void LoadDefine(EntityDefine define)
        {
            FDefine = define;
            if (define.METable_ID == 0)
                throw new MDAException("实体{0}必须有主要表", define);
            // AddTable with single set to false skips tables that are already present and adds a
            // missing master before its detail, so the order in define.Tables does not matter.
            foreach (EntityTableDefine vDefine in define.Tables)
                AddTable(this, false, vDefine);
            // Looked up by the main entity table's name; the cast gives null if that table is not
            // an MDTable.
            FMTable = Tables[define.MainETable.Name] as MDTable;
            // Functions are loaded last; LoadFuncs clears the collection first, so loading a
            // definition again does not duplicate them.
            LoadFuncs(define);
        }


        public void LoadDefine(string entityName)
        {
            LoadDefine(EntityDefine.GetByName(entityName, true));
        }


        /// <summary>
        /// Builds an entity definition from one table definition in the given style and loads it.
        /// </summary>
        public void LoadDefine(TableDefine tDefine, TableStyle style)
        {
            LoadDefine(EntityDefine.Build(tDefine, style));
        }

        public void LoadDefine(string tableName, TableStyle style)
        {
            LoadDefine(EntityDefine.Build(TableDefine.GetByName(tableName, true), style));
        }

        /// <summary>
        /// Public entry for OnInit; Build calls it after LoadDefine.
        /// </summary>
        public void Init()
        {
            OnInit();
        }

        [Browsable(false)]
        public EntityDefine Define
        {
            get { return FDefine; }
        }

        [Browsable(false)]
        public MDTable MTable
        {
            get { return FMTable; }
        }

        /// <summary>
        /// Returns the second table by position, or null when there are fewer than two. Since
        /// AddTable adds a master before its details, this is the first table added after the first
        /// root.
        /// </summary>
        public MDTable DTable
        {
            get
            {
                if (Tables.Count < 2)
                    return null;
                return (MDTable)Tables[1];
            }
        }

        /// <summary>
        /// Requires Define to be loaded; the proxy is created on first use and reused until
        /// Dispose.
        /// </summary>
        [Browsable(false)]
        public IEntityServer EntityServer
        {
            get
            {
                if (FEntityServer == null)
                    FEntityServer = EntityServerService.GetEntity(Define);
                return FEntityServer;
            }
        }

        /// <summary>
        /// FSourceList is assigned before AddSourceList runs, so the AddSource calls inside it read
        /// this property again without creating a second list.
        /// </summary>
        [Browsable(false)]
        public DMSourceList SourceList
        {
            get
            {
                if (FSourceList == null)
                {
                    FSourceList = new DMSourceList();
                    AddSourceList();
                }
                return FSourceList;
            }
        }

        /// <summary>
        /// 动态增加一个或者多个表
        /// </summary>
        public MDTable AddTable(EntityTableDefine vDefine)
        {
            return AddTable(this, false, vDefine);
        }

        /// <summary>
        /// 增加source 类型... 这的列表类似于实体的资料来源
        /// </summary>
        protected virtual void AddSourceList()
        {
            foreach (MDTable table in Tables)
            {
                if (table.DefaultSource != null)
                    AddSource(table.TableName, table.Text, table.DefaultSource);
            }
        }

        protected void AddSource(string name, string text, TBindSource source)
        {
            if (SourceList != null)
                SourceList.Add(name, text, source);
        }

        /// <summary>
        /// Returns the first field of the source's table whose caption matches the text under
        /// TStringHelper.Equal, or null when none matches.
        /// </summary>
        public MDField GetFieldByText(TBindSource source, string fieldText)
        {
            foreach (MDField field in source.Table.Fields)
            {
                if (TStringHelper.Equal(fieldText, field.Caption))
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// An "Open" function, if defined, runs first; a false result stops the open and makes this
        /// method return false without activating any table.
        /// </summary>
        public bool Open()
        {
            MDFunctionClient function = Funcs["Open", false];
            if (function != null && !function.Execute(this))
                return false;
            OnOpen();
            return true;
        }

        public void Open(TWhereInfo qry)
        {
            Open(qry, false);
        }

        /// <summary>
        /// Close comes first, so rows loaded in every table are dropped before the main table gets
        /// the new query. A fixed query goes to FixQryInfo, any other to QryInfo.
        /// </summary>
        public void Open(TWhereInfo qry, bool IsFixQry)
        {
            Close();
            if (IsFixQry)
                MTable.FixQryInfo = qry;
            else
                MTable.QryInfo = qry;
            Open();
        }

        /// <summary>
        /// Closes every table in Tables.
        /// </summary>
        public void Close()
        {
            foreach (MDTable table in Tables)
            {
                table.Close();
            }
        }

        /// <summary>
        /// 目前为缺省打开所有MDTables...
        /// </summary>
        protected virtual void OnOpen()
        {
            foreach (MDTable table in MDTables)
                table.Active = true;
        }

        /// <summary>
        /// Reads the entry by name from SourceList, which is built on first use.
        /// </summary>
        public TBindSource GetSource(string name)
        {
            return SourceList[name].Source;
        }

        /// <summary>
        /// 获得entity中的table
        /// </summary>
        public MDTable GetTable(string tableName)
        {
            return Tables[tableName] as MDTable;
        }

        /// <summary>
        /// Plugins are built before they are activated, and Loaded is raised only after activation;
        /// outside runtime nothing happens.
        /// </summary>
        protected virtual void OnInit()
        {
            if (TUtility.IsRuntime)
            {
                BuildPlugins();
                ActivatePlugins();
                OnLoad();
            }
        }

        /// <summary>
        /// Called by Dispose.
        /// </summary>
        protected void OnUnInit()
        {
            DeactivatePlugins();
        }

        /// <summary>
        /// Adds the plugin with the Append replace code.
        /// </summary>
        public void AddPlugin(int SeqNo, IPlugin<MDEntityClient> instance)
        {
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        public void AddPlugin(
            int SeqNo,
            IPlugin<MDEntityClient> instance,
            PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        /// <summary>
        /// True only when every table is always read-only; with no tables the loop is skipped and
        /// the result is true.
        /// </summary>
        public bool AlwaysReadonly
        {
            get
            {
                foreach (MDTable table in Tables)
                {
                    if (!table.AlwaysReadonly)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Looks the function up by the definition's ID without requiring it; if it is missing an
        /// MDAException is thrown rather than the call being ignored.
        /// </summary>
        public void ExecuteFunction(FunctionDefine define)
        {
            MDFunctionClient func = Funcs[define.ID, false];
            if (func != null)
                func.Execute(this);
            else
            {
                throw new MDAException(
                    string.Format(
                        "界面{0}没有对应的操作 {{ EntityID={1},FuncID={2}}}",
                        Define.Title,
                        Define.ID,
                        define.Title));
            }
        }

        /// <summary>
        /// The function is found by name, and DoExecuteFunction then looks it up again by the ID of
        /// its definition.
        /// </summary>
        public void ExecuteFunction(string funcName, FunctionClientContext args)
        {
            DoExecuteFunction(Funcs[funcName, true].Define, args);
        }

        /// <summary>
        /// Resolves the entity and function by name and runs the function on the server.
        /// </summary>
        public static void ExecuteServerFunction(
            string EntityName,
            string FunctionName,
            FunctionContext e)
        {
            ExecuteServerFunction(
                EntityDefine.GetByName(EntityName, true).Funcs[FunctionName, true],
                e);
        }

        /// <summary>
        /// Does the same as ExecuteServerFunction with names.
        /// </summary>
        [Obsolete]
        public static void ExecuteFunction(
            string EntityName,
            string FunctionName,
            FunctionContext e)
        {
            ExecuteServerFunction(
                EntityDefine.GetByName(EntityName, true).Funcs[FunctionName, true],
                e);
        }

        /// <summary>
        /// Runs the client function with the context; if no function with that ID is loaded, an
        /// MDAException is thrown.
        /// </summary>
        private void DoExecuteFunction(FunctionDefine FuncDefine, FunctionClientContext e)
        {
            MDFunctionClient func = Funcs[FuncDefine.ID, false];
            if (func != null)
            {
                func.Execute(this, e);
            }
            else
                throw new MDAException(string.Format("{0}没有对应的操作{1}", Define, FuncDefine));
        }

        /// <summary>
        /// Opens a server entity for the function's own entity, runs the function once and disposes
        /// the server entity at the end of the using block.
        /// </summary>
        public static void ExecuteServerFunction(FunctionDefine FuncDefine, FunctionContext e)
        {
            using (IEntityServer svrEntity = EntityServerService.GetEntity(FuncDefine.Entity))
            {
                svrEntity.ExecuteFunc(FuncDefine, e);
            }
        }

        /// <summary>
        /// Functions not marked server-side succeed at once without a server call. Otherwise the
        /// cached EntityServer runs them, and any error left in args.Errors makes the result false.
        /// </summary>
        internal bool ExecuteServerFunction(MDFunctionClient func, FunctionContext args)
        {
            if (!func.IsServerSide)
                return true;
            TDataError updErrors = args.Errors;
            EntityServer.ExecuteFunc(func.Define, args);
            if (args.Errors.Count > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Moves the binding position to the row named in the error. With no table name and no ID
        /// nothing happens; with no table name the main table is used. For example, table
        /// "OrderLine" and ID 12 set OrderLine's source position to the row whose key is 12.
        /// </summary>
        public void ErrorProcess(object sender, ErrorProcessEventArgs e)
        {
            string tableName = e.ErrorInfo.TableName;
            int id = e.ErrorInfo.ID;

            if (string.IsNullOrEmpty(tableName) && (id == 0))
                return;
            MDTable table = null;
            if (string.IsNullOrEmpty(tableName) && (Define != null))
                table = MTable;
            else table = Tables[tableName] as MDTable;
            if (table != null)
                table.DefaultSource.Position = table.DefaultSource.LocateKey(id);
        }

        /// <summary>
        /// Tries the data set's table name first; if that fails, the name is looked up in the
        /// entity definition and that definition's Name is used to find the table.
        /// </summary>
        public MDTable GetTable(string tableName, bool checkExists)
        {
            MDTable mdTable = Tables[tableName] as MDTable;
            if (mdTable != null)
                return mdTable;
            EntityTableDefine etd = Define.Tables[tableName, checkExists];
            return etd != null ? Tables[etd.Name] as MDTable : null;
        }

        /// <summary>
        /// Creates one function client per function in the definition.
        /// </summary>
        private void LoadFuncs(EntityDefine define)
        {
            Funcs.Clear();
            foreach (FunctionDefine funDefine in define.Funcs)
                AddFunc(funDefine);
        }

        /// <summary>
        /// Raises Loaded; OnInit calls it after plugins are activated.
        /// </summary>
        protected internal void OnLoad()
        {
            if (Loaded != null)
                Loaded(this, EventArgs.Empty);
        }

        #region From DataSet
        /// <summary>
        /// The handler is attached before FTables exists, so DoTablesChanged checks FTables for
        /// null.
        /// </summary>
        public MDEntityClient()
        {
            FEntityServer = null;
            this.RemotingFormat = SerializationFormat.Binary;
            Tables.CollectionChanged += new CollectionChangeEventHandler(DoTablesChanged);
            FTables = new MDTableList(this);
            Funcs = new MDFunctionClientCollection(this);
        }

        /// <summary>
        /// Builds a bare set from a definition: single mode skips the duplicate check and the
        /// master lookup, so every table is bound directly with no relations, and no Define,
        /// functions or plugins are loaded.
        /// </summary>
        public static MDEntityClient BuildDataSet(EntityDefine Define)
        {
            MDEntityClient result = new MDEntityClient();
            foreach (EntityTableDefine vDefine in Define.Tables)
            {
                AddTable(result, true, vDefine);
            }
            return result;
        }

        /// <summary>
        /// Creates the MDTable and its default binding source. In non-single mode, a root table's
        /// source is bound to the table and sorted. A detail table's source is bound to its
        /// master's source through a new DataRelation.
        /// </summary>
        internal static MDTable AddTable(MDEntityClient DataSet, bool single, EntityTableDefine vDefine)
        {
            if ((!single) && (DataSet.Tables.Contains(vDefine.Name)))
                return null;
            MDTable table = new MDTable(vDefine);
            TableDefine define = vDefine.Table;
            MDTable master = null;
            // The master is added first through recursion, so its columns exist when the relation
            // below is created.
            if ((!single) && (vDefine.Master != null))
            {
                master = DataSet.Tables[vDefine.Master.Name] as MDTable;
                if (master == null)
                    master = AddTable(DataSet, single, vDefine.Master);
            }
            DataSet.MDTables.Add(table);//为了使different Table能找到, 发生于确定的时候
            DataSet.Tables.Add(table);
            TBindSource source = new TBindSource();
            table.DefaultSource = source;
            // The default sort comes from the table helper; root tables apply it at once, detail
            // tables only keep it.
            source.DefaultSort = table.GetHelper().GetSortFields();
            if (master == null)
            {
                source.DataSource = table;
                // A queriable high-volume table is paged at 50 rows per page, and the server sorts
                // by the same fields as the binding source.
                if (table.Queriable && vDefine.IsHighVolumn)
                {
                    table.RecordsPerPage = 50;
                    table.SortFields = source.DefaultSort;
                }
                source.ConfirmDelete = true;
                source.Sort = source.DefaultSort;
            }
            else
            {
                // a detail is not sorted here: bound through its master's relation, its list cannot be sorted in Mono's BindingSource
                // before the master has a row (ArgumentException); its rows come in the order of the server's fetch
                string[] masterFields, fields;

                // MasterFieldMap is split into matching master and detail field name arrays.
                TStringHelper.CommaTextToArray(vDefine.MasterFieldMap, out masterFields, out fields);
                // For a master "Order" and detail "OrderLine" the relation is named
                // "Rela_Order_OrderLine".
                string relaName = string.Format("Rela_{0}_{1}", master.TableName, table.TableName);
                DataColumn[] parentColumns = TTableHelper.GetColumns(master, masterFields);
                DataColumn[] childColumns = TTableHelper.GetColumns(table, fields);
                if (parentColumns == null || childColumns == null)
                {
                    throw new MDAException("{0}主子表关系定义错误。", vDefine);
                }

                // IsStrongRelation is passed as the createConstraints argument, so only strong
                // relations get a unique and foreign key constraint.
                DataSet.Relations.Add(
                    relaName,
                    parentColumns,
                    childColumns,
                    table.Define.IsStrongRelation);
                table.MasterRelation = relaName;
                // Binding to the master's source with the relation as data member makes the detail
                // list follow the master's current row.
                source.DataSource = master.DefaultSource;
                source.DataMember = relaName;
                table.AutoMasterEdit = master.AllowEdit;
            }
            return table;
        }

        /// <summary>
        /// Rebuilds the same wiring as the default constructor after DataSet restores its content,
        /// then reads the value that GetObjectData stored.
        /// </summary>
        protected MDEntityClient(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            Tables.CollectionChanged += new CollectionChangeEventHandler(DoTablesChanged);
            FTables = new MDTableList(this);
            Funcs = new MDFunctionClientCollection(this);
            FSerializingData = (TSerializingData)info.GetValue(
                "MDEntityClient.SerializingData",
                typeof(TSerializingData));
        }

        /// <summary>
        /// Returns a detached copy made of plain DataTables. Fields with a ShowField become string
        /// columns that hold the display text from AsText, while other fields keep their type and
        /// raw value. Relations are not copied, and all rows end up Unchanged.
        /// </summary>
        public DataSet GetFormatData()
        {
            DataSet result = new DataSet(Define.Name);
            foreach (MDTable mTable in Tables)
            {
                DataTable curTable = result.Tables[mTable.TableName];
                DataTable newTable = new DataTable(mTable.TableName);
                foreach (MDField field in mTable.Fields)
                {
                    DataColumn newColumn;
                    if (field.Define.Define.ShowField != null)
                        newColumn = new DataColumn(field.ColumnName, typeof(string));
                    else
                        newColumn = new DataColumn(field.ColumnName, field.DataType);
                    newTable.Columns.Add(newColumn);
                }
                result.Tables.Add(newTable);
            }

            // A second pass, run after every table exists in the copy, copies the rows table by
            // table.
            foreach (MDTable mTable in Tables)
            {
                DataTable curTable = result.Tables[mTable.TableName];
                foreach (DataRow dr in mTable.Rows)
                {
                    DataRow newRow = curTable.NewRow();
                    foreach (MDField field in mTable.Fields)
                    {
                        if (field.Define.Define.ShowField != null)
                            newRow[field.ColumnName] = field.AsText(dr);
                        else
                            newRow[field.ColumnName] = dr[field.ColumnName];
                    }
                    curTable.Rows.Add(newRow);
                }
            }
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// Adds the serializing mode after the DataSet's own data so the serialization constructor
        /// can read it back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("MDEntityClient.SerializingData", FSerializingData);
        }

        /// <summary>
        /// True once the DataSet's component initialization has finished; the property setters use
        /// it to decide whether to push values down to the tables.
        /// </summary>
        protected bool _Loaded()
        {
            return ((ISupportInitializeNotification)this).IsInitialized;
        }

        /// <summary>
        /// 将数据写入流中
        /// </summary>
        public void WriteBin(System.IO.Stream stream, bool onlyDelta)
        {
            MDEntityClient ds = this;
            if (onlyDelta)
                ds = GetChanges() as MDEntityClient;
            if (ds != null)
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, ds);
        }

        /// <summary>
        /// 将数据写入文件
        /// </summary>
        public void WriteBin(string fileName, bool onlyDelta)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                WriteBin(fs, onlyDelta);
                fs.Flush();
            }
        }

        /// <summary>
        /// 从流中读取数据
        /// </summary>
        public void ReadBin(System.IO.Stream stream)
        {
            DataSet data = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream) as DataSet;
            MDTable mdTable;
            foreach (DataTable table in data.Tables)
            {
                mdTable = FTables[table.TableName];
                if (mdTable != null)
                    mdTable.ReadData(table);
            }
        }

        /// <summary>
        /// 从文件中读取数据
        /// </summary>
        public void ReadBin(string fileName)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                ReadBin(fs);
            }
        }

        /// <summary>
        /// 从文件中生成EntityClient
        /// </summary>
        public static MDEntityClient GetByBin(string fileName)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                DataSet data = (DataSet)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(fs);
                return data as MDEntityClient;
            }
        }


        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MDTableList MDTables
        {
            get { return FTables; }
        }

        /// <summary>
        /// Hidden from designers; it returns the same collection as DataSet.Tables.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DataTableCollection Tables
        {
            get { return base.Tables; }
        }

        /// <summary>
        /// 用CRelations来代替Relations.
        /// 目的是为了能在Instance Editor 中显示.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataRelationCollection CRelations
        {
            get { return base.Relations; }
        }

        [Browsable(false)]
        public new DataRelationCollection Relations
        {
            get { return base.Relations; }
        }

        /// <summary>
        /// Before initialization completes, only the field is stored; afterwards each table
        /// receives the new value too.
        /// </summary>
        [System.ComponentModel.DefaultValue(TSerializingData.Remote)]
        protected internal TSerializingData SerializingData
        {
            get { return FSerializingData; }
            set
            {
                FSerializingData = value;
                if (_Loaded())
                {
                    foreach (MDTable table in FTables)
                        table.SerializingData = FSerializingData;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Merging
        {
            get { return FMerging; }
            set { FMerging = value; }
        }

        /// <summary>
        /// 禁止改变主记录,目前用于单据,隐含
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [Browsable(false)]
        public bool MasterDisable
        {
            get { return FMasterDisable; }
            set { FMasterDisable = value; }
        }

        /// <summary>
        /// Like SerializingData, the value reaches the tables only once the set is initialized.
        /// </summary>
        [Browsable(true)]
        public bool BlockOnError
        {
            get { return FBlockOnError; }
            set
            {
                FBlockOnError = value;
                if (_Loaded())
                {
                    if (FTables != null)
                    {
                        foreach (MDTable table in FTables)
                            table.BlockOnError = FBlockOnError;
                    }
                }
            }
        }
        #endregion Public Properties

        /// <summary>
        /// The flag is reset in finally, so it does not stay set if the base merge throws.
        /// </summary>
        public new void Merge(DataSet dataSet)
        {
            FMerging = true;
            try
            {
                base.Merge(dataSet);
            }
            finally
            {
                FMerging = false;
            }
        }

        public new void Merge(DataSet dataSet, bool preserveChanges)
        {
            FMerging = true;
            try
            {
                base.Merge(dataSet, preserveChanges);
            }
            finally
            {
                FMerging = false;
            }
        }

        public new void Merge(DataSet dataSet, bool preserveChanges, MissingSchemaAction missingSchemaAction)
        {
            FMerging = true;
            try
            {
                base.Merge(dataSet, preserveChanges, missingSchemaAction);
            }
            finally
            {
                FMerging = false;
            }
        }

        /// <summary>
        /// Copies data only into tables that exist in both sets by name, reading each source table
        /// through its DefaultView so that view's filter and sort decide which rows are copied and
        /// in what order.
        /// </summary>
        public void MergeSameTables(DataSet dataSet, bool preserveChanges, MissingSchemaAction missingSchemaAction)
        {
            FMerging = true;
            try
            {
                foreach (DataTable table in Tables)
                {
                    if (dataSet.Tables[table.TableName] != null)
                        TTableHelper.CopyTableData(dataSet.Tables[table.TableName].DefaultView, table, null);
                }
            }
            finally
            {
                FMerging = false;
            }
        }

        /// <summary>
        /// 将有变化的表中的相关参数保存到返回值中
        /// </summary>
        private ParamContextListData GetTableParams(DataSet delta)
        {
            var result = new ParamContextListData();
            foreach (DataTable dt in delta.Tables)
            {
                if (dt.Rows.Count <= 0)
                    continue;
                var table = this.MDTables[dt.TableName];
                if (table != null)
                    result.Add(dt.TableName, table.Props.GetData(ParamDirection.Input));
            }

            return result;
        }
        
        /// <summary>
        /// Order: the static event, then the instance event, then each table; Cancel is checked
        /// after each step, so later handlers are skipped once it is set.
        /// </summary>
        protected virtual void RaiseApplyUpdating(EntityUpdateContext e)
        {
            if (AllApplyUpdating != null)
            {
                AllApplyUpdating(this, e);
                if (e.Cancel)
                    return;
            }
            if (ApplyUpdating != null)
            {
                ApplyUpdating(this, e);
                if (e.Cancel)
                    return;
            }
            foreach (MDTable mdTable in this.FTables)
            {
                mdTable.RaiseApplyUpdating(e);
                if (e.Cancel)
                    return;
            }
        }

        /// <summary>
        /// Makes the first error row in the delta visible and then calls TrigFalse. If the delta is
        /// null or has no errors, it returns without doing anything.
        /// </summary>
        public void CheckErrors(DataSet delta)
        {
            if (delta == null || !delta.HasErrors)
                return;

            DataRow errorRow = TTableHelper.GetErrorRow(delta);
            if (errorRow != null)
            {
                List<DataRow> rows = new List<DataRow>();
                rows.Add(errorRow);
                // Walks up through each table's first parent relation. For an error in an
                // OrderLine row, the list becomes the line followed by its Order row.
                while (errorRow != null && errorRow.Table.ParentRelations.Count > 0)
                {
                    errorRow = errorRow.GetParentRow(errorRow.Table.ParentRelations[0]);
                    if (errorRow != null)
                        rows.Add(errorRow);
                }
                // Positions from the root down, so each master row is current before its detail is
                // searched; otherwise the detail list bound to the relation would not contain the
                // row. A missing table, source or key stops the walk.
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    errorRow = rows[i];
                    var errorTable = this.MDTables[errorRow.Table.TableName];
                    if (errorTable == null || errorTable.DefaultSource == null)
                    {
                        break;
                    }
                    // Rows are matched by key values against this set's sources, because the error
                    // rows belong to the delta copy.
                    int position = errorTable.DefaultSource.LocateKey(TTableHelper.GetKeyValues(errorRow));
                    if (position == -1)
                    {
                        break;
                    }
                    errorTable.DefaultSource.Position = position;
                    errorRow = errorTable.DefaultSource.Row;
                    if (errorRow != null && errorRow.HasErrors)
                        errorTable.HandleRowError(errorRow, true);
                }
            }
            TUtility.TrigFalse("输入资料有错误, 请检查");
        }

        /// <summary>
        /// Shows the error text of every error row in the delta, one message each, without moving
        /// any position.
        /// </summary>
        public void CheckErrorsEx(DataSet delta)
        {
            if ((delta != null) && (delta.HasErrors))
            {
                foreach (DataTable table in delta.Tables)
                {
                    foreach (DataRow dr in table.Rows)
                    {
                        if (dr.HasErrors)
                        {
                            MessageService.ShowMessage(dr.RowError);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Saves pending changes through the entity server. PreApplyUpdating and ApplyUpdating can
        /// cancel it. Errors are published through ProcError. On success the refreshed data is
        /// merged back, the changes are accepted and the updated events fire.
        /// </summary>
        public bool ApplyUpdate(ParamContext Params, out bool isProcError, bool NeedRefresh)
        {
            isProcError = false;
            //保证数据集修改处于非编辑状态，不让客户端继续修改了
            EndEdit();
            EntityUpdateContext e = new EntityUpdateContext(this, Params);
            e.NeedRefresh = NeedRefresh;
            RaisePreApplyUpdating(e); //单据更新前事件
            if (e.Cancel)
                return false;

            DataSet delta = GetChanges() as DataSet; //获取数据集中变化了的数据
            // With no changes, the server is not called and no updated events fire; only
            // DataChanged is raised and the result is true.
            if (delta == null)
            {
                NotifyChanged(); //触发无差别事件
                return true;
            }
            CheckErrors(delta);
            e.Delta = delta;
            e.TableParamDatas = GetTableParams(delta);
            RaiseApplyUpdating(e);//更新时事件
            if (e.Errors.Count > 0)
            {
                // Errors raised by ApplyUpdating handlers are published; if publishing returns
                // false the update stops and isProcError reports that the errors were already
                // shown.
                if (!ProcError(e.Errors))
                {
                    isProcError = true;
                    return false;
                }
            }
            if (e.Cancel)
                return false;

            bool flag = false;
            // After the server reports errors, if publishing accepts them they are marked as
            // ignored and the call is retried. continue re-tests !flag, so a call that already
            // succeeded ends the loop instead of calling the server again.
            while (!flag)
            {
                flag = EntityServer.ApplyUpdate(e);
                if (e.Errors.Count > 0)
                {
                    isProcError = true;
                    if (ProcError(e.Errors))
                    {
                        e.Errors.SetIgnore();
                        continue;
                    }
                }
                break;
            }
            if (flag)//如果s提交过去后返回为True
            {
                // The updated events fire before the merge and acceptance, so handlers still see
                // the rows in their changed state.
                RaiseApplyUpdated(e);//提交后事件
                if (HasErrors)
                    ClearErrors();

                MergeUpdate(e);
                NotifyChanged();//触发无差别事件
                RaisePostApplyUpdated(e);
            }
            return flag;
        }

        /// <summary>
        /// When the server returned refreshed data, each table merges its part with constraints
        /// off, so rows can be merged in any order; turning constraints back on in finally
        /// validates the result. In both branches the changes are then accepted without notifying,
        /// because ApplyUpdate notifies afterwards.
        /// </summary>
        private void MergeUpdate(EntityUpdateContext e)
        {
            if (e.RefreshData != null)
            {
                this.EnforceConstraints = false;
                try
                {
                    foreach (MDTable table in FTables)
                    {
                        table.MergeDelta(e.RefreshData);
                    }
                }
                finally
                {
                    this.EnforceConstraints = true;
                }
                AcceptChanges(false);
            }
            else
                AcceptChanges(false); //客户端也要刷新相应的状态
        }

        /// <summary>
        /// Same cancel-checked order as RaiseApplyUpdating: static event, instance event, then the
        /// tables.
        /// </summary>
        protected void RaisePreApplyUpdating(EntityUpdateContext e)
        {
            if (AllPreApplyUpdating != null)
                AllPreApplyUpdating(this, e);
            if (e.Cancel)
                return;
            if (PreApplyUpdating != null)
                PreApplyUpdating(this, e);
            if (e.Cancel)
                return;
            foreach (MDTable mdTable in this.FTables)
            {
                mdTable.RaisePreApplyUpdating(e);
                if (e.Cancel)
                    return;
            }
        }

        public bool NeedApplyUpdate()
        {
            // Mono's bindings write the value an editor shows back into a saved row, not in edit, even when unchanged (.NET's only a
            // changed one): a row modified only to its own values is no change to save
            if (!IsEdit() && !Tables.Cast<DataTable>().Any(t => t.Rows.Cast<DataRow>().Any(r => r.RowState != DataRowState.Unchanged
                && (r.RowState != DataRowState.Modified || TBindSource.IsValueChanged(r, DataRowVersion.Original, DataRowVersion.Default)))))
                return false;
            // Even with real changes, the result is true only if some table is not a memory table
            // and is updatable.
            foreach (MDTable table in Tables)
            {
                if (!table.IsMemoryTable && table.Updatable)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Saves with no user failure message and no refresh request.
        /// </summary>
        public bool ApplyUpdate()
        {
            return ApplyUpdate(false, false);
        }

        /// <summary>
        /// Returns true at once when nothing changed. Otherwise the user is asked; a yes saves with
        /// a refresh request, and a no returns false.
        /// </summary>
        public bool CheckApplyUpdate()
        {
            if (!HasChanges())
                return true;
            if (MessageService.AskQuestion("必须先将当前修改保存后，才能进行下一步操作,请确认是否保存当前修改?"))
            {
                return ApplyUpdate(true);
            }
            return false;
        }

        public bool ApplyUpdate(bool isUsr)
        {
            return ApplyUpdate(isUsr, true);
        }

        /// <summary>
        /// The failure message is raised only for a user-requested save that did not already fail
        /// through published errors, so the user is not told twice.
        /// </summary>
        public bool ApplyUpdate(bool isUsr, bool NeedRefresh)
        {
            bool isProcError = false;
            bool result = ApplyUpdate(null, out isProcError, NeedRefresh);
            if (!result && isUsr && !isProcError)
                TUtility.TrigFalse("提交失败.");
            return result;
        }

        /// <summary>
        /// The result decides whether ApplyUpdate keeps going: true ignores and retries, false
        /// stops.
        /// </summary>
        public bool ProcError(TDataError errors)
        {
            return ErrorService.Publish(errors);
        }

        public void AcceptChanges()
        {
            AcceptChanges(true);
        }

        /// <summary>
        /// Merging is set around the base call, and the finally block resets it if that call
        /// throws.
        /// </summary>
        public void AcceptChanges(bool isNotify)
        {
            FMerging = true;
            try
            {
                base.AcceptChanges();
            }
            finally
            {
                FMerging = false;
            }
            if (isNotify)
                NotifyChanged();
        }

        /// <summary>
        /// Reverts all changes and then raises DataChanged.
        /// </summary>
        public override void RejectChanges()
        {
            base.RejectChanges();
            NotifyChanged();
        }

        /// <summary>
        /// When changes are pending, DataChanged is raised before TrigFalse is called.
        /// </summary>
        private void CheckChanges()
        {
            if (HasChanges())
            {
                NotifyChanged();
                TUtility.TrigFalse("data have changed.");
            }
        }

        /// <summary>
        /// CheckChanges runs first, before any table reloads.
        /// </summary>
        public void Refresh()
        {
            CheckChanges();
            foreach (MDTable table in MDTables)
                table.Refresh();
        }

        /// <summary>
        /// Open edits are cancelled before rejecting, so rows being edited return to their last
        /// committed values. The base RejectChanges is used so that DataChanged is raised only once
        /// at the end.
        /// </summary>
        public void CancelUpdate()
        {
            CancelEdit();
            if (HasChanges())
                base.RejectChanges();
            if (HasErrors)
                ClearErrors();
            NotifyChanged();
        }

        /// <summary>
        /// Asks each table to clear its errors, but only when the set reports any.
        /// </summary>
        public void ClearErrors()
        {
            if (this.HasErrors)
            {
                foreach (MDTable table in Tables)
                    table.ClearErrors();
            }
        }

        public void NotifyChanged()
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs over FTables in reverse. Because AddTable puts masters before their details, each
        /// detail ends its edit before its master.
        /// </summary>
        public void EndEdit()
        {
            for (int i = FTables.Count - 1; i >= 0; i--)
                FTables[i].DoEndEdit(true);
        }

        public void CancelEdit()
        {
            foreach (MDTable table in FTables)
                table.DoCancelEdit();
        }

        /// <summary>
        /// True as soon as any table is in edit mode.
        /// </summary>
        public bool IsEdit()
        {
            foreach (MDTable table in FTables)
            {
                if (table.IsEdit())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when there are saved-but-unsent changes or an edit still open.
        /// </summary>
        public bool IsModify()
        {
            return (HasChanges() || IsEdit());
        }

        /// <summary>
        /// Marks the copy as a clone and lets each of this set's tables copy its extra settings to
        /// the table with the same name in the copy.
        /// </summary>
        protected virtual void ExtendCloneTo(MDEntityClient entity)
        {
            entity.FIsClone = true;
            foreach (MDTable table in entity.MDTables)
                this.MDTables[table.TableName]._ExtendCloneTo(table);
        }

        /// <summary>
        /// DataSet.Clone copies the schema into a new instance of the same runtime type, and the
        /// MDTable settings are added on top.
        /// </summary>
        public override DataSet Clone()
        {
            MDEntityClient result = base.Clone() as MDEntityClient;
            if (result != null)
                ExtendCloneTo(result);
            return result;
        }
        #endregion From DataSet
        #region 重载实现

        /// <summary>
        /// The default Binary matches what the constructors set.
        /// </summary>
        [System.ComponentModel.DefaultValue(SerializationFormat.Binary)]
        public new SerializationFormat RemotingFormat
        {
            get { return base.RemotingFormat; }
            set { base.RemotingFormat = value; }
        }

        /// <summary>
        /// Mirrors added MDTables into FTables unless AddTable already put them there. Setting
        /// DateTime columns to Unspecified stops serialization from shifting values between time
        /// zones; this affects only the columns present when the table is added.
        /// </summary>
        private void DoTablesChanged(Object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add)
            {
                DataTable table = e.Element as DataTable;
                if (table is MDTable && FTables != null && !FTables.Contains((MDTable)table))
                    FTables.Add((MDTable)table);
                if (table != null)
                {
                    foreach (DataColumn col in table.Columns)
                    {
                        if (col.DataType == typeof(DateTime))
                            col.DateTimeMode = DataSetDateTime.Unspecified;
                    }
                }
            }
        }

        /// <summary>
        /// Fixed label, 数据集 ("data set"), used as the display name.
        /// </summary>
        public string GetDataSourceDisplayName()
        {
            return "数据集";
        }

        /// <summary>
        /// Builds designer labels: a plain table name gives "Name(Text)". A dotted path resolves
        /// through table and relation names, where a relation stands for its child table, and its
        /// last part is tried as a field. For "Order.Rela_Order_OrderLine.Qty", Qty gives
        /// "Qty(caption)" if it is visible, and an empty string if it is not.
        /// </summary>
        public string GetObjectDisplayName(string dataMember)
        {
            MDTable table;
            if (Tables.Contains(dataMember))
            {
                table = Tables[dataMember] as MDTable;
                return string.Format("{0}({1})", table.TableName, table.Text);
            }

            String[] names = dataMember.Split('.');
            table = null;
            for (int i = 0; i < names.Length; i++)
            {
                if (Tables.Contains(names[i]))
                    table = Tables[names[i]] as MDTable;
                else if (Relations.Contains(names[i]))
                    table = Relations[names[i]].ChildTable as MDTable;
            }

            if (table != null && table.Fields.Contains(names[names.Length - 1]))
            {
                MDField field = table.Fields[names[names.Length - 1]];
                return field.Visible ? string.Format("{0}({1})",
                    field.ColumnName, field.Caption) : "";
            }
            else if (table != null)
                return string.Format("ChildTable_{0}({1})", table.TableName, table.Text);
            else
                return string.Format("NewDataSet.{0}", dataMember);
        }
        #endregion

        /// <summary>
        /// Returns null when the table at that index is not an MDTable.
        /// </summary>
        public MDTable this[int tableIndex]
        {
            get
            {
                return Tables[tableIndex] as MDTable;
            }
        }

        public MDTable this[string tableName]
        {
            get
            {
                return Tables[tableName] as MDTable;
            }
        }
        
        /// <summary>
        /// Tables are notified before the instance event, the reverse of the pre-update order.
        /// </summary>
        protected void RaiseApplyUpdated(EntityUpdateContext e)
        {
            foreach (MDTable mdTable in FTables)
            {
                mdTable.RaiseApplyUpdated(e);
            }
            if (ApplyUpdated != null)
                ApplyUpdated(this, e);
        }

        protected void RaisePostApplyUpdated(EntityUpdateContext e)
        {
            foreach (MDTable mdTable in FTables)
            {
                mdTable.RaisePostApplyUpdated(e);
            }
            if (PostApplyUpdated != null)
                PostApplyUpdated(this, e);
        }

        /// <summary>
        /// Created on first read of Props, with this client passed as its owner.
        /// </summary>
        private ParamContext _Props;
        public ParamContext Props
        {
            get
            {
                if (_Props == null)
                    _Props = new ParamContext(this);
                return _Props;
            }
        }

        private void AddFunc(FunctionDefine define)
        {
            Funcs.Add(new MDFunctionClient(this, define));
        }

        /// <summary>
        /// True only when every bit of mark is set. With Mark holding A and B, HasMark(A) is true;
        /// after RemoveMark(A) only B remains.
        /// </summary>
        public bool HasMark(MarkType mark)
        {
            return (Mark & mark) == mark;
        }

        public void SetMark(MarkType mark)
        {
            Mark = Mark | mark;
        }

        public void RemoveMark(MarkType mark)
        {
            Mark = Mark & (~mark);
        }

        /// <summary>
        /// Saves only when changes exist; the result is ignored and no user failure message is
        /// raised.
        /// </summary>
        public void SaveUpdates()
        {
            if (this.HasChanges())
                this.ApplyUpdate();
        }

        public RecEventContext CurrentRecord()
        {
            return CurrentRecord(null, true);
        }

        public RecEventContext CurrentRecord(bool NeedExists)
        {
            return CurrentRecord(null, NeedExists);
        }
        /// <summary>
        /// An empty table name means the main table. If the table is missing, NeedExists decides
        /// between an MDAException and a null result; otherwise the table gives its current record.
        /// </summary>
        public RecEventContext CurrentRecord(string TableName, bool NeedExists)
        {
            MDTable table;
            if (string.IsNullOrEmpty(TableName))
                table = MTable;
            else
                table = GetTable(TableName);
            if (table == null)
            {
                if (NeedExists)
                    throw new MDAException("实体{0}表不存在表{1}", Define != null ? Define.Name : string.Empty, TableName);
                return null;
            }
            return table.CurrentRecord(NeedExists);
        }

        /// <summary>
        /// Set only by the constructors, which always create a new collection.
        /// </summary>
        public MDFunctionClientCollection Funcs
        {
            get { return FFuncs; }
            private set { FFuncs = value; }
        }

        public List<IBaseMDForm> OwnerForms
        {
            get
            {
                return ownerForms;
            }
        }
        #region ISupportPlugin

        /// <summary>
        /// Runs only on the client side and needs Define loaded. Plugins are built from the oldest
        /// ancestor down to this entity, so plugins of a derived entity are added after those of
        /// its bases. Table loading, function plugins and plugins of the interface source entities
        /// follow.
        /// </summary>
        public void BuildPlugins()
        {
            if (!AppConst.IsClientSide)
                return;
            EntityDefine define = this.Define;
            List<EntityDefine> entityDefines = new List<EntityDefine>();
            while (define != null)
            {
                entityDefines.Add(define);
                define = define.Ancestor;
            }

            for (int i = entityDefines.Count - 1; i >= 0; i--)
            {
                PluginSocket<MDEntityClient>.Build(
                    this,
                    entityDefines[i],
                    ref FPlugins,
                    true);
            }

            for (int i = 0; i < Tables.Count; i++)
            {
                MDTable table = Tables[i] as MDTable;
                if (table != null)
                    table.OnLoad();
            }
            foreach (MDFunctionClient function in Funcs)
            {
                function.BuildPlugins();
            }

            foreach (EntityInterfaceDefine aDefine in Define.Interfaces)
            {
                EntityDefine interfaceEntityDefine = aDefine.FromEntity;
                PluginSocket<MDEntityClient>.Build(
                    this,
                    interfaceEntityDefine,
                    ref FPlugins,
                    true);
            }
        }

        /// <summary>
        /// Activates the entity plugins first, then the tables in order, then the functions.
        /// </summary>
        public void ActivatePlugins()
        {
            if (FPlugins != null)
                FPlugins.Activate();
            for (int i = 0; i < Tables.Count; i++)
            {
                MDTable table = Tables[i] as MDTable;
                if (table != null)
                    table.ActivatePlugins();
            }
            foreach (MDFunctionClient function in Funcs)
            {
                function.ActivatePlugins();
            }
        }
        /// <summary>
        /// Requires Define to be loaded; it formats as "Title(Name)".
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                "{0}({1})", Define.Title,
                Define.Name);
        }

        /// <summary>
        /// Tears down in the reverse of ActivatePlugins: functions, then tables from last to first,
        /// then the entity's plugins. FPlugins is cleared afterwards, so Plugins creates a new
        /// empty socket on its next read.
        /// </summary>
        public void DeactivatePlugins()
        {
            foreach (MDFunctionClient function in Funcs)
            {
                function.DeactivatePlugins();
            }
            for (int i = Tables.Count - 1; i >= 0; i--)
            {
                MDTable table = Tables[i] as MDTable;
                if (table != null)
                    table.DeactivatePlugins();
            }
            if (FPlugins != null)
            {
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        /// <summary>
        /// Delegates the type lookup to the plugin socket.
        /// </summary>
        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDEntityClient>.AsType(this, aType, NeedExists);
        }

        /// <summary>
        /// Created on first use, so AddPlugin works before BuildPlugins runs.
        /// </summary>
        public PluginSocket<MDEntityClient> Plugins
        {
            get
            {
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDEntityClient>(this);
                return FPlugins;
            }
        }
        #endregion
        /// <summary>
        /// Passed by reference to PluginSocket.Build, so the build can assign the socket.
        /// </summary>
        [NonSerialized]
        protected PluginSocket<MDEntityClient> FPlugins = null;
        /// <summary>
        /// 当前自动维护表的主键ID, 当前实体Define的DB_ID所连接的表中
        /// </summary>
        /// <returns></returns>
        public int GetNextID()
        {
            return IDServer.GetNextID(Define.DB_ID);
        }

        private MDFunctionClientCollection FFuncs;
        /// <summary>
        /// Always reports inactive; assignments are ignored.
        /// </summary>
        bool ISupportPool.IsActive
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// DataSet's public Dispose calls the virtual Dispose(true), so this runs the full teardown
        /// in the override above.
        /// </summary>
        void ISupportPool.FreePool()
        {
            base.Dispose();
        }

    }

}
