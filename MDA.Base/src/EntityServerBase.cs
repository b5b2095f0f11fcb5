/*
 * EntityServerBase serves the data of one entity through an ordered list of table adapters, and
 * DMSourceList keeps named bind sources. Fetch and count calls look up the adapter by table name
 * and delegate to it. ApplyUpdate runs a staged save: prepare every adapter, raise PreUpdating,
 * optionally read the database's max timestamp, begin a transaction, raise Updating, delete in
 * reverse table order, insert then modify in forward order, raise Updated and commit. PostUpdated
 * follows outside the transaction, and refresh data may then be built from the delta. The
 * connection is created lazily through InnerGetConnection and is disposed and cleared on
 * deactivation. DMSourceList is a plain list with linear lookups by name, text or bind source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Abstract component that subclasses complete with Define, connection creation and the
    /// ExecuteFunc overloads. Per-instance event handlers live in the inherited Events list under
    /// the static key objects below.
    /// </summary>
    public abstract class EntityServerBase : Component, IEntityServer, ISupportPool
    {
        #region 成员属性
        /// <summary>
        /// Cached connection: filled on first read of Connection, replaced by its setter, and
        /// disposed and set to null by Deactivate.
        /// </summary>
        protected TConnection FConnecton;

        /// <summary>
        /// Adapter order matters to ApplyUpdate: deletes walk the list backwards, while inserts,
        /// modifies, refresh and all event raising walk it forwards.
        /// </summary>
        protected MDTableAdapterList FTables;

		/// <summary>
		/// Keys into Events; each key needs its own object identity, so the six must stay distinct.
		/// </summary>
		private static readonly object EVENT_PreUpdating = new object();
		private static readonly object EVENT_Updating = new object();
		private static readonly object EVENT_Updated = new object();
		private static readonly object EVENT_PostUpdated = new object();
		private static readonly object EventActivate = new object();
		private static readonly object EventDeactivate = new object();
		/// <summary>
		/// GetRefreshData reads Define.MainETable.Refresh_Code to decide whether refresh data is
		/// gathered at all.
		/// </summary>
		public abstract EntityDefine Define { get; }

        #endregion

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
        public static event EventHandler<EntityUpdateContext> AllPreUpdating;

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
		public static event EventHandler<EntityUpdateContext> AllUpdating;

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
		public static event EventHandler<EntityUpdateContext> AllUpdated;

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
        public static event EventHandler<EntityUpdateContext> AllPostUpdated;

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
        public event EventHandler<EntityUpdateContext> PreUpdating
        {
            add { Events.AddHandler(EVENT_PreUpdating, value); }
            remove { Events.RemoveHandler(EVENT_PreUpdating, value); }
        }

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
		public event EventHandler<EntityUpdateContext> Updating
        {
            add { Events.AddHandler(EVENT_Updating, value); }
            remove { Events.RemoveHandler(EVENT_Updating, value); }
        }

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
		public event EventHandler<EntityUpdateContext> Updated
        {
            add { Events.AddHandler(EVENT_Updated, value); }
            remove { Events.RemoveHandler(EVENT_Updated, value); }
        }

        /// <summary>发布所有连结的服务;此事件执行后将导致将EntityServer的OnUpdating、OnUpdated事件以及MDTableAdapter的OnUpdating、OnUpdated的事件发生</summary>
        public event EventHandler<EntityUpdateContext> PostUpdated
        {
            add { Events.AddHandler(EVENT_PostUpdated, value); }
            remove { Events.RemoveHandler(EVENT_PostUpdated, value); }
        }

		public event EventHandler OnActivate
		{
			add { Events.AddHandler(EventActivate, value); }
			remove { Events.RemoveHandler(EventActivate, value); }
		}

		public event EventHandler OnDeactivate
		{
			add { Events.AddHandler(EventDeactivate, value); }
			remove { Events.RemoveHandler(EventDeactivate, value); }
		}

		/// <summary>
		/// Starts true, so setting IsActive to true on a new instance raises no Activate event.
		/// </summary>
		[NonSerialized]
		private Boolean _IsActive = true;

		public EntityServerBase()
		{
			// Every other constructor chains here, so FTables is always set before any other
			// member runs.
			this.FTables = new MDTableAdapterList(this);
		}

        /// <summary>构造函数</summary>
		public EntityServerBase(IContainer container)
			: this()
		{
			container.Add(this);
		}

		public EntityServerBase(TConnection db)
			: this()
		{
			// With a connection supplied here, InnerGetConnection is not called until Deactivate
			// or the setter clears the cached one.
			OnCreate(db);
		}

        /// <summary>OnCreate初始化</summary>
		private void OnCreate(TConnection db)
		{
			this.Connection = db;
		}

        /// <summary>释放资源</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the adapter list is cleared; the cached connection is left to Deactivate.
				this.FTables.Clear();
			}
			base.Dispose(disposing);
		}

        /// <summary>初始化</summary>
		public void Init()
		{
			// Public entry for the OnInit hook, which does nothing in this class.
			OnInit();
		}

        /// <summary>初始化</summary>
		protected virtual void OnInit()
		{
		}

        /// <summary>连接</summary>
		public TConnection Connection
		{
			get
			{
				// Lazy creation: assigning null through the setter makes the next read call
				// InnerGetConnection again.
				if (FConnecton == null)
				{
					FConnecton = InnerGetConnection();
				}
				return FConnecton;
			}
			set
			{
				FConnecton = value;
			}
		}

        /// <summary>表</summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MDTableAdapterList Tables
		{
			get
			{
				return FTables;
			}
		}

        /// <summary>获取表</summary>
        /// <param name="tableName">表名</param>
        /// <returns>表适配器</returns>
        protected virtual MDTableAdapter GetTable(string tableName)
        {
			// Every fetch, count and refresh-info call goes through this lookup, so an override
			// changes how all of them find their adapter.
			return Tables[tableName, true];
		}

        /// <summary>获取表名列表</summary>
        /// <returns>返回表名列表</returns>
        public TStringList GetTableNames()
        {
            // Names come back in adapter list order.
            TStringList ss = new TStringList();
            foreach (MDTableAdapter table in FTables)
                ss.Add(table.TableName);
            return ss;
        }

        /// <summary>获取表中记录的条数</summary>
        /// <param name="tableName">表名</param>
        /// <param name="where">where条件的clear接口</param>
        /// <returns>返回记录的条数</returns>
        public int GetCount(string tableName, TWhereInfo where)
		{
			return GetTable(tableName).FetchCount(where);
		}

		/// <summary>获取数据集</summary>
		/// <param name="ds">数据集，如果对象则更新，否则返回一个新对象</param>
		/// <param name="tableName">表名</param>
		/// <param name="e">条件实体</param>
		/// <returns>数据集</returns>
		public DataSet FetchData(DataSet ds, String tableName, EntityFetchContext e)
		{
			// Unlike the overload taking only a context, this one always overwrites
			// e.ResultDataSet, with the given set or a new one when ds is null.
			if (ds == null)
				ds = new DataSet();
			e.ResultDataSet = ds;
			GetTable(tableName).FetchData(e);
			return ds;
		}

        #region IEntityServer 成员
        public DataSet FetchData(String tableName, String SelectFields, TWhereInfo queryInfo)
        {
            // The new server context is built from the adapter itself together with the field list
            // and where clause, then handed to the overload below.
            EntityFetchServerContext e = new EntityFetchServerContext(GetTable(tableName), SelectFields, queryInfo);
            FetchData(tableName, e);
            return e.ResultDataSet;
        }

        public DataSet FetchData(string tableName, EntityFetchContext e)
        {
            // An existing result set on the context is kept and filled; a new one is created only
            // when it is null.
            if (e.ResultDataSet == null)
                e.ResultDataSet = new DataSet();
            GetTable(tableName).FetchData(e);
            return e.ResultDataSet;
        }

        public RecordRefreshInfo FetchRefreshInfo(string tableName, TWhereInfo where)
        {
            return GetTable(tableName).FetchRefreshInfo(where);
        }

        /// <summary>应用更新</summary>
        /// <param name="e">更新上下文</param>
        /// <returns>成功返回True.失败返回False</returns>
        public Boolean ApplyUpdate(EntityUpdateContext e)
        {
            // Exceptions in this block are not rethrown: any open transaction is rolled back and
            // the message is added to e.Errors, so PostUpdated still runs and the result depends
            // on FatalCount.
            try
            {
                // Preparing comes first so each adapter has set up its table context before any
                // handler sees the update.
                this.Prepare(e);
                this.RaisePreUpdating(e);

                // No transaction is open yet, so returning here needs no rollback; PostUpdated is
                // also skipped on this path.
                if (e.Cancel || !e.Errors.CheckIgnore(OperationStep.PreUpdating))
                    return false;

                //返回最大TimeStamp
                Int64 MaxTimeStamp = 0;
                //检查是否需要TimeStamp
                if (this.ReqTimestamp())
                {
                    //实例化连接
                    MaxTimeStamp = Connection.GetMaxTimeStamp(Connection.DBName);
                    // Captured before the transaction starts and passed to GetRefreshData later;
                    // when no adapter has a timestamp field, OrgTimestamp is left unchanged.
                    e.OrgTimestamp = MaxTimeStamp;
                }
                //启动事务
                Connection.BeginTransaction();
                // Updating handlers run inside the open transaction, so any writes they make
                // commit or roll back with the save.
                this.RaiseUpdating(e);
                if (e.Cancel)
                {
                    //回滚事务
                    Connection.RollbackTransaction();
                    return false;
                }
                else
                {
                    // IsDone means a handler already wrote the data, so both table loops are
                    // skipped, yet Updated still runs and the transaction still commits.
                    if (!e.IsDone)
                    {
                        //先倒序执行删除
                        for (int i = FTables.Count - 1; i >= 0; i--)
                        {
                            // With adapters [A, B, C], deletes run for C, then B, then A, while
                            // the insert and modify loop below runs A, B, C.
                            MDTableAdapter table = FTables[i];
                            // A table is handled only when the delta holds it and it has no master
                            // or its master's table is absent from the delta; a table whose master
                            // is also in the delta is skipped by both loops.
                            if (e.Delta.Tables[table.TableName] != null)
                                if ((table.MasterTable == null) || (e.Delta.Tables[table.MasterTable.TableName] == null))
                                {
                                    //只有Delete操作
                                    if (!table.UpdateData(e.TableParams[table.TableName],
                                        TUpdateKind.Delete))
                                    {
                                        //回滚事务
                                        Connection.RollbackTransaction();
                                        return false;
                                    }
                                }
                        }
                        //更新主表
                        foreach (MDTableAdapter table in FTables)
                        {
                            if (e.Delta.Tables[table.TableName] != null)
                                if ((table.MasterTable == null) || (e.Delta.Tables[table.MasterTable.TableName] == null))
                                {
                                    // Each table gets its inserts before its modifies; any failure
                                    // rolls back and returns false at once, without Updated or
                                    // PostUpdated.
                                    TableUpdateContext t = e.TableParams[table.TableName];
                                    if (!table.UpdateData(t, TUpdateKind.Insert))
                                    {
                                        //回滚事务
                                        Connection.RollbackTransaction();
                                        return false;
                                    }
                                    if (!table.UpdateData(t, TUpdateKind.Modify))
                                    {
                                        //回滚事务
                                        Connection.RollbackTransaction();
                                        return false;
                                    }
                                }
                        }
                    }
                }

                // Updated runs before commit, so cancelling or adding a non-ignorable Updated
                // error still undoes every write.
                this.RaiseUpdated(e);
                if (e.Cancel || !e.Errors.CheckIgnore(OperationStep.Updated))
                {
                    //回滚事务
                    Connection.RollbackTransaction();
                    return false;
                }

                //确定事务
                Connection.CommitTransaction();
            }
            catch (Exception E)
            {
                // The exception may come before BeginTransaction, for example from Prepare or
                // GetMaxTimeStamp, so rollback runs only when a transaction exists.
                if (Connection.Transaction != null)
                    Connection.RollbackTransaction();
                e.Errors.Add(E.Message);
            }

            try
            {
                // Reached after a commit and also after a caught exception, so PostUpdated
                // handlers must check e.Errors themselves; an exception thrown here is recorded
                // and rethrown.
                this.RaisePostUpdated(e);
            }
            catch (Exception E)
            {
                e.Errors.Add(E.Message); throw E;
            }

            // A fatal error still yields false after a commit, for example when a PostUpdated
            // handler records one.
            if (e.Errors.FatalCount > 0)
                return false;
            else
            {
                // Refresh reuses the delta itself: GetRefreshData takes it by reference and each
                // adapter may fill or replace its table.
                if (e.NeedRefresh)
                { 
                    DataSet d = e.Delta;
                    GetRefreshData(ref d, e.TableParams, e.OrgTimestamp);
                    e.RefreshData = d;
                }
                else
                    e.RefreshData = null;
                return true;
            }
        }
        #endregion

        /// <summary>获取刷新数据</summary>
        /// <param name="Dalta">返回Dalta中有改变的记录</param>
        /// <param name="maxTimestamp">最大的时间记录</param>
        private void GetRefreshData(ref DataSet Dalta, TableUpdateContextList tableParams, Int64 maxTimestamp)
        {
            // Returns early when the main entity table's Refresh_Code is None; otherwise every
            // adapter whose delta table has at least one row is asked for refresh data.
            if(Dalta != null)
                if (Define.MainETable.Refresh_Code == FunctionRefreshCode.None)
                    return;
            foreach (MDTableAdapter adapter in FTables)
            {
                DataTable table = Dalta.Tables[adapter.TableName];
                if (table != null && table.Rows.Count > 0)
                {
                    // The adapter receives the delta table by reference together with its own
                    // update context and the timestamp read before the transaction.
                    adapter.GetRefreshData(ref table, tableParams[table.TableName], maxTimestamp);
                }
            }
        }

        /// <summary>返回表中是否有timestamp字段</summary>
        private Boolean ReqTimestamp()
        {
            foreach (MDTableAdapter adapter in FTables)
            {
                // One adapter with a timestamp field is enough to make ApplyUpdate read the max
                // timestamp.
                if (adapter.TimeStampField != "") return true;
            }
            return false;
        }

        /// <summary>准备更新</summary>
        protected void Prepare(EntityUpdateContext e)
        {
            // Each adapter is given the update context stored under its own table name.
            foreach (MDTableAdapter adapter in FTables)
                adapter.PrepareUpdate(e.TableParams[adapter.TableName]);
        }

        /// <summary>引发PreUpdating事件</summary>
        protected virtual void RaisePreUpdating(EntityUpdateContext e)
        {
            // Order is static handlers, then instance handlers, then each adapter; after any
            // stage, Cancel or IsDone stops the later ones.
            if (EntityServerBase.AllPreUpdating != null)
                EntityServerBase.AllPreUpdating(this, e);

            if (e.Cancel || e.IsDone) return;
            EventHandler<EntityUpdateContext> handler = Events[EVENT_PreUpdating] as EventHandler<EntityUpdateContext>;
            if (handler != null)
                handler(this, e);

            if (e.Cancel || e.IsDone) return;

            foreach (MDTableAdapter adapter in FTables)
            {
                TableUpdateContext tableCtx = e.TableParams[adapter.TableName];
                adapter.RaisePreUpdating(tableCtx);
                // A table-level cancel is copied to the entity context and leaves the remaining
                // adapters unnotified.
                if (tableCtx.Cancel)
                {
                    e.Cancel = tableCtx.Cancel;
                    return;
                }
            }
        }

        /// <summary>引发PostUpdated事件</summary>
        protected virtual void RaisePostUpdated(EntityUpdateContext e)
        {
            // Mirror of PreUpdating order: adapters first, then instance, then static handlers;
            // adapters are always notified, even when the update was cancelled.
            foreach (MDTableAdapter adapter in FTables)
                adapter.RaisePostUpdated(e.TableParams[adapter.TableName]);

            if (e.Cancel || e.IsDone) return;


            EventHandler<EntityUpdateContext> handler = Events[EVENT_PostUpdated] as EventHandler<EntityUpdateContext>;
            if (handler != null)
                handler(this, e);
            if (e.Cancel || e.IsDone) return;

            if (EntityServerBase.AllPostUpdated != null)
                EntityServerBase.AllPostUpdated(this, e);

        }

        /// <summary>引发Updating事件</summary>
        protected virtual void RaiseUpdating(EntityUpdateContext e)
        {
            // Static handlers run before instance ones; adapters get no Updating notice from this
            // method.
            if (EntityServerBase.AllUpdating != null)
                EntityServerBase.AllUpdating(this, e);

            if (e.Cancel || e.IsDone) return;
            EventHandler<EntityUpdateContext> handler = Events[EVENT_Updating] as EventHandler<EntityUpdateContext>;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>引发Updated事件</summary>
        protected virtual void RaiseUpdated(EntityUpdateContext e)
        {
            // Instance handlers run before static ones, the reverse of Updating, and a Cancel or
            // IsDone set here stops the static AllUpdated handlers.
            EventHandler<EntityUpdateContext> handler = Events[EVENT_Updated] as EventHandler<EntityUpdateContext>;
            if (handler != null)
                handler(this, e);

            if (e.Cancel || e.IsDone) return;

            if (EntityServerBase.AllUpdated != null)
                EntityServerBase.AllUpdated(this, e);

        }

        /// <summary>活动的</summary>
        public bool IsActive 
        {
            get
            { return this._IsActive; }
            set
            {
                // Setting the current value raises nothing; Activate and Deactivate set the flag
                // after raising their events, so handlers still see the old state.
                if (this._IsActive == value) return;

                if (value)
                    this.Activate();
                else
                    this.Deactivate();
            }
        }

        /// <summary>激活</summary>
        protected virtual void Activate()
        {
            EventHandler handler = Events[EventActivate] as EventHandler;
            if (handler != null)
                handler(this, new EventArgs());

            this._IsActive = true;
        }

        /// <summary>关闭</summary>
        protected virtual void Deactivate()
        {
            EventHandler handler = Events[EventDeactivate] as EventHandler;
            if (handler != null)
                handler(this, new EventArgs());

            // The cached connection is disposed even when it was supplied by a caller; the next
            // read of Connection creates a fresh one.
            if (FConnecton != null)
            {
                FConnecton.Dispose();
                FConnecton = null;
            }
            this._IsActive = false;
        }

        bool ISupportPool.IsActive
        {
            // The pool reads this as always active, whatever _IsActive holds; a set still goes
            // through the public IsActive logic.
            get { return true; }
            set { this.IsActive = value; }
        }

        /// <summary>执行功能</summary>
        public abstract void ExecuteFunc(int FuncID, FunctionContext context);

        public abstract void ExecuteFunc(FunctionDefine Func, FunctionContext context);

        public abstract void ExecuteFunc(string FuncName, FunctionContext context);

        void ISupportPool.FreePool()
        {
            // Releasing from the pool disposes the component, which clears its adapter list.
            this.Dispose();
        }

        /// <summary>
        /// Called by the Connection getter only while the cached connection is null.
        /// </summary>
        protected abstract TConnection InnerGetConnection();
    }

    /// <summary>
    /// Pairs a lookup name and a display text with a bind source.
    /// </summary>
    public class DMSource
    {
        private string FName;
        private string FText;
        private TBindSource FSource; 

        public DMSource()
        {
        }

        public string Name
        { get { return FName; } set { FName = value; } }

        public string Text
        { get { return FText; } set { FText = value; } }

        public TBindSource Source
        { get { return FSource; } set { FSource = value; } }
    }

    public class DMSourceList : List<DMSource>
    {
        public DMSourceList()
        { }
        
        /// <summary>
        /// Duplicates are not checked; lookups below return the first match in list order.
        /// </summary>
        public void Add(string name, string text, TBindSource source)
        {
            DMSource s = new DMSource();
            s.Name = name;
            s.Text = text;
            s.Source = source;
            base.Add(s);
        }

        public DMSource this[string name]
        {
            get
            {
                foreach (DMSource dm in this)
                {
                    // First entry whose name passes TStringHelper.Equal wins; null when none does.
                    if (TStringHelper.Equal(name, dm.Name))
                        return dm;
                }
                return null;
            }
        }

        public TBindSource GetSource(string name)
        { 
            DMSource T = this[name];
            // Returns null both when no entry has the name and when the matching entry holds no
            // source.
            return T == null ? null : T.Source;
        }

        public DMSource GetDMSourceByText(string text)
        {
            foreach (DMSource dm in this)
            {
                if (TStringHelper.Equal(text, dm.Text))
                    return dm;
            }
            return null;
        }

        public DMSource GetDMSourceByBind(TBindSource bind)
        {
            foreach (DMSource dm in this)
            {
                // Compared with ==, so the first entry whose Source equals the argument is
                // returned, or null when none does.
                if (dm.Source == bind)
                    return dm; 
            }
            return null;
        }
    }
}
