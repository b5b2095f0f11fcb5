/*
 * Turns one function definition of an entity module into an operation that client UI can run, and
 * finds the bound menu or tool item through the QueringBind event. A run goes through three stages
 * in order: Executing, default execute and Executed. Each stage pairs a static hook, raised for
 * every instance, with a per-instance handler, and the run stops when the context is cancelled or
 * marked done. Errors the user chooses to ignore make the whole run repeat. A successful run
 * refreshes the entity's main table. Plugins are built lazily along the operation type's ancestor
 * chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 函数Excute的发布机制:
    /// 1、客户端的实体函数(MDFunctionClient ),通过继承传播,处于同一相当基函数,均属于一个MDFunctionClientCollection
    /// 2、每个实体模块根据操作类型自动构建相当基函数;
    /// 3、父模块的函数能通过AllExecuting机制,激发所有子模块函数的Execute
    /// </summary>
    public class MDFunctionClient : Component, ISupportPlugin<MDFunctionClient>, IExtendAsType, IInheritedChildItem<int>, ISupportName, ISupportID<int>
    {
        #region 成员
        /// <summary>
        /// Keys into the Component's Events list, one static object per event kind, so every
        /// instance stores its handlers under the same keys.
        /// </summary>
        private static readonly object EventExecuting = new object();
        private static readonly object EventDftExecute = new object();
        private static readonly object EventExecuted = new object();
        private static readonly object EventQueringBind = new object();
        private static readonly object EventEnabledChanged = new object();

        /// <summary>
        /// Static handlers are shared by all instances, so a subscriber receives every function's
        /// context and must tell functions apart by the sender.
        /// </summary>
        private static EventHandler<FunctionContext> FAllExecuting;
        private static EventHandler<FunctionContext> FAllDftExecute;
        private static EventHandler<FunctionContext> FAllExecuted;
        /// <summary>
        /// Unlike the other instance events, this delegate lives in a field rather than in the
        /// Events list, and only OnRefreshState raises it.
        /// </summary>
        EventHandler<EventArgs> FRefreshingState;
        private bool m_Enabled;

        /// <summary>
        /// 首次加载时,才创建
        /// </summary>
        [NonSerialized]
        private PluginSocket<MDFunctionClient> FPlugins;
        private MDEntityClient FEntity;
        private FunctionDefine Fdefine;
        private bool FIsServerSide;
        #endregion

        /// <summary>
        /// 对本函数定义对应的XML节点 的引用
        /// </summary>
        [Obsolete("Please use this.Entity instead")]
        public MDEntityClient Owner
        {
            get { return Entity; }
        }

        /// <summary>
        /// 本函数对应的实体模块的引用
        /// </summary>
        public MDEntityClient Entity
        {
            get { return FEntity; }
            private set { FEntity = value; }
        }

        /// <summary>
        /// 本函数的定义
        /// </summary>
        public FunctionDefine Define
        {
            get { return Fdefine; }
            private set { Fdefine = value; }
        }

        #region 事件
        public static event EventHandler<FunctionContext> AllExecuting
        {
            // On a static accessor, Synchronized locks on the type, so concurrent subscriptions
            // cannot lose handlers; raising the event reads the field without that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { FAllExecuting += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { FAllExecuting -= value; }
        }

        public static event EventHandler<FunctionContext> AllDftExecute
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { FAllDftExecute += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { FAllDftExecute -= value; }
        }

        public static event EventHandler<FunctionContext> AllExecuted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { FAllExecuted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { FAllExecuted -= value; }
        }

        public event EventHandler<EventArgs> RefreshingState
        {
            // On an instance accessor, Synchronized locks on this object instead of on the type.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { FRefreshingState += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { FRefreshingState -= value; }
        }

        public event EventHandler<FunctionContext> Executing
        {
            add { base.Events.AddHandler(EventExecuting, value); }
            remove { base.Events.RemoveHandler(EventExecuting, value); }
        }

        /// <summary>
        /// 触发"缺省的事件"事件(如果没有此事件相应,则调用默认的OnDftExecute())
        /// </summary>
        public event EventHandler<FunctionContext> DftExecute
        {
            add { base.Events.AddHandler(EventDftExecute, value); }
            remove { base.Events.RemoveHandler(EventDftExecute, value); }
        }

        /// <summary>
        /// 当函数执行完成后,触发该事件
        /// </summary>
        public event EventHandler<FunctionContext> Executed
        {
            add { base.Events.AddHandler(EventExecuted, value); }
            remove { base.Events.RemoveHandler(EventExecuted, value); }
        }

        /// <summary>
        /// 如果客户端某个模块内,该函数正好与数据库某个函数(DB.ObjConfigs)的函数名相同,
        /// 那么该函数的GetBindObj会自动关联DB.ObjConfigs的对象.比如:saveTask()
        /// </summary>
        public event EventHandler<MDFunctionClientBindArgs> QueringBind
        {
            add { Events.AddHandler(EventQueringBind, value); }
            remove { Events.RemoveHandler(EventQueringBind, value); }
        }

        /// <summary>
        /// Enabled属性有发生变化后，触发事件
        /// </summary>
        public event EventHandler EnabledChanged
        {
            add { Events.AddHandler(EventEnabledChanged, value); }
            remove { Events.RemoveHandler(EventEnabledChanged, value); }
        }
        #endregion

        /// <summary>
        /// 该函数会执行服务器端的方法
        /// </summary>
        public bool IsServerSide
        {
            get { return FIsServerSide; }
            set { FIsServerSide = value; }
        }

        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                // The bound object is fetched by raising QueringBind, which yields null when
                // nobody answers; the stored flag is updated either way.
                ITAction bindObj = this.GetBindObj() as ITAction;
                m_Enabled = value;
                if (bindObj != null)
                {
                    bindObj.Enabled = value;
                }
                // Raised on every assignment, even when the new value equals the old one.
                if (Events[EventEnabledChanged] is EventHandler h) h(this, EventArgs.Empty);
            }
        }

        public MDFunctionClient(MDEntityClient Owner, FunctionDefine Define)
        {
            this.Entity = Owner;
            this.Define = Define;
            this.m_Enabled = true;
            // Copied once from the definition; later assignments to IsServerSide change only this
            // instance.
            this.FIsServerSide = Define.IsServerSide;
        }

        /// <summary>
        /// The signature matches EventHandler, so this can be wired straight to a Click event; the
        /// success result is dropped.
        /// </summary>
        public void DoExcute(object sender, EventArgs e)
        {
            this.Execute(sender);
        }

        public bool Execute(object sender)
        {
            // A fresh context per call means no Cancel, IsDone or error state carries over from an
            // earlier run.
            FunctionClientContext Context = new FunctionClientContext();
            return Execute(sender, Context);
        }

        /// <summary>
        /// Returns false if any stage leaves Cancel set, and true if a stage sets IsDone or all
        /// three stages finish. The entry check covers a context the caller passes in already
        /// cancelled.
        /// </summary>
        private bool RunExecute(object sender, FunctionClientContext e)
        {
            if (e.Cancel) return false;//以客户端受控于服务器端
            //1、任意实体运行时,父级模块(因此会存在级联才有意义)只要收到Executing,都会驱动自己的Executing的准备工作
            OnExecuting(e);
            if (e.Cancel) return false;
            // IsDone counts as success but skips the later stages, including Executed, so Executed
            // handlers cannot assume they always run.
            if (e.IsDone) return true;

            //2、无论模块Executing有没有产生,该函数都会执行
            OnDftExecute(e);
            if (e.Cancel) return false;
            if (e.IsDone) return true;

            //3、无论模块有没有执行消息处理,这里都要发送Executed消息
            OnExecuted(e);
            return true;
        }

        public virtual bool Execute(object sender, FunctionClientContext e)
        {
            // Parameters are set once, before the retry loop, so every retry sees the same
            // defaults.
            e.SetDefaultParams(this);
            bool InvokeDone = false;
            // Each pass reruns all stages with the same context. If errors remain and
            // ErrorService.Publish returns true (the user chose to ignore them), the errors get
            // SetIgnore, Cancel is cleared and the pass repeats. Otherwise the loop ends with the
            // last pass's result.
            while (!InvokeDone)
            {
                InvokeDone = this.RunExecute(sender, e);
                if (e.Errors != null && e.Errors.Count > 0)
                {
                    bool b = ErrorService.Publish(e.Errors, this.Entity.ErrorProcess);
                    if (b)
                    {
                        e.Errors.SetIgnore();
                        e.Cancel = false;
                        InvokeDone = false;
                        continue;
                    }
                }
                // Errors the user did not ignore are dropped here; callers only see the boolean
                // result and Cancel.
                e.Errors.Clear();
                break;
            }
            // Refreshing happens only after an uncancelled success, and not while the entity
            // reports modifications or the main table is inactive.
            if (!e.Cancel && InvokeDone)
            {
                //refresh
                if (!this.Entity.IsModify() && this.Entity.MTable.Active)//20160913-加上Modify条件
                {
                    // CurrentRecord reloads only the current row's entity, AllRecord refreshes
                    // every row, and ReOpen re-runs the query. Any code without a case does
                    // nothing.
                    switch (this.Define.Refresh_Code)
                    {
                        case FunctionRefreshCode.CurrentRecord:
                            this.Entity.MTable.Entity.Refresh();
                            break;
                        case FunctionRefreshCode.AllRecord:
                            this.Entity.MTable.Refresh(TRefreshMode.All);
                            break;
                        case FunctionRefreshCode.ReOpen:
                            this.Entity.MTable.ReQuery();
                            break;
                        case FunctionRefreshCode.None:
                            break;
                    }
                }
            }
            return InvokeDone;
        }

        /// <summary>
        /// Uses the same ignore-and-retry loop as Execute, around the entity's server call. An
        /// exception is published and counts as failure, which makes OnDftExecute cancel the run.
        /// </summary>
        private bool InvokeServerFunc(object sender, FunctionContext e)
        {
            bool InvokeDone = false;
            try
            {
                while (!InvokeDone)
                {
                    InvokeDone = this.Entity.ExecuteServerFunction(this, e);
                    if (e.Errors != null && e.Errors.Count > 0)
                    {
                        bool b = ErrorService.Publish(e.Errors, this.Entity.ErrorProcess);
                        if (b)
                        {
                            e.Errors.SetIgnore();
                            e.Cancel = false;
                            InvokeDone = false;
                            continue;
                        }
                    }
                    e.Errors.Clear();
                    break;
                }
            }
            catch (Exception ex)
            {
                ErrorService.Publish(ex);
                InvokeDone = false;
            }
            return InvokeDone;
        }

        /// <summary>
        /// The static hook runs first and can cancel before the instance handler. Errors from
        /// either one are then published: ignoring clears them and continues, and not ignoring sets
        /// Cancel.
        /// </summary>
        protected virtual void OnDftExecute(FunctionContext e)
        {
            if (FAllDftExecute != null) FAllDftExecute(this, e);
            if (e.Cancel) return;

            EventHandler<FunctionContext> h = Events[EventDftExecute] as EventHandler<FunctionContext>;
            if (h != null)
                h(this, e);
            // Checked even when no instance handler exists, so errors added by the static hook are
            // reported here too.
            if (e.Errors.Count > 0)
            {
                bool b = ErrorService.Publish(e.Errors, this.Entity.ErrorProcess);
                if (b)
                {
                    e.Errors.Clear();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            //20160908-调用服务器端函数
            if (h == null && this.IsServerSide)
            {
                if (!this.InvokeServerFunc(this, e)) e.Cancel = true;
            }
        }

        /// <summary>
        /// The static hook runs before the instance handler, so a global subscriber can cancel the
        /// run before the module's own preparation.
        /// </summary>
        protected virtual void OnExecuting(FunctionContext e)
        {
            if (FAllExecuting != null) FAllExecuting(this, e);
            if (e.Cancel) return;

            if (Events[EventExecuting] is EventHandler<FunctionContext> h)
                h(this, e);
        }

        /// <summary>
        /// 对子窗口的菜单的绑定对象
        /// </summary>
        public ITAction Action
        {
            get
            {
                return this.GetBindObj() as ITAction;
            }
        }

        /// <summary>
        /// Proxies the bound ITAction's image. Get returns null and set does nothing when no action
        /// is bound.
        /// </summary>
        public Image Image
        {
            get
            {
                ITAction obj = this.GetBindObj() as ITAction;
                if (obj != null)
                {
                    return obj.Image;
                }
                return null;
            }
            set
            {
                ITAction obj = this.GetBindObj() as ITAction;
                if (obj != null)
                {
                    obj.Image = value;
                }
            }
        }

        public IRecContext GetRecord()
        {
            return GetRecord(null);
        }

        /// <summary>
        /// 当前焦点指向当前表的记录
        /// </summary>
        public IRecContext GetRecord(string TableName)
        {
            MDTable mt;
            if (string.IsNullOrEmpty(TableName)) mt = this.Entity.MTable; else mt = this.Entity.GetTable(TableName);
            if (mt == null) return null;
            DataRow r = mt.DefaultSource.Row;
            if (r != null) return new RecEventContext(r);
            return null;
        }

        /// <summary>
        /// 根据不同环境,指向不同对象的Enabled
        /// </summary>
        /// <param name="sender">操作运行时</param>
        /// <param name="e"></param>
        public virtual void OnRefreshState(object sender, EventArgs e)
        {
            if (FRefreshingState != null) FRefreshingState(sender, e);
        }

        public bool AlwaysReadonly
        {
            get { return false; }
        }

        /// <summary>
        /// The order is the reverse of the earlier stages: the instance handler runs first and can
        /// cancel, which keeps the static AllExecuted hook from running.
        /// </summary>
        protected virtual void OnExecuted(FunctionContext e)
        {
            if (Events[EventExecuted] is EventHandler<FunctionContext> h)
                h(this, e);
            if (e.Cancel) return;//请参见 GarbageEntity

            if (FAllExecuted != null) FAllExecuted(this, e);
        }

        /// <summary>
        /// 与本函数相关联的对象(比如菜单项,工具项等)
        /// 通过QueringBind事件
        /// </summary>
        public object GetBindObj()
        {
            EventHandler<MDFunctionClientBindArgs> Handler = Events[EventQueringBind] as EventHandler<MDFunctionClientBindArgs>;
            if (Handler != null)
            {
                MDFunctionClientBindArgs e = new MDFunctionClientBindArgs();
                Handler(this, e);
                return e.Value;
            }
            return null;
        }

        /// <summary>
        /// Runs only on the client and only when the function has an operation type. The ancestor
        /// list runs from this type to the root, so walking it backwards builds root plugins before
        /// derived ones. FPlugins is passed by ref so Build can create the socket.
        /// </summary>
        public void BuildPlugins()
        {
            if(!AppConst.IsClientSide) return;
            if (this.Define.FuncType_ID == 0) return;
            List<FuncTypeDefine> FuncTypes = this.Define.FunctionType.GetAncestorList();
            for (int i = FuncTypes.Count - 1; i >= 0; i--)
            {
                PluginSocket<MDFunctionClient>.Build(this, FuncTypes[i], ref FPlugins, true);
            }
        }

        public void ActivatePlugins()
        {
            if (this.FPlugins != null) this.FPlugins.Activate();
        }

        /// <summary>
        /// After disposal the field is null, so the next Plugins access creates an empty socket;
        /// BuildPlugins must run again to repopulate it.
        /// </summary>
        public void DeactivatePlugins()
        {
            if (FPlugins != null)
            {
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        public void AddPlugin(int SeqNo, IPlugin<MDFunctionClient> instance)
        {
            // Append is the default replace mode.
            this.Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        public void AddPlugin(int SeqNo, IPlugin<MDFunctionClient> instance, PluginSocketReplaceCode AppendCode)
        {
            this.Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public void AddPlugin<T>(int SeqNo, T instance, PluginSocketReplaceCode AppendCode) where T : IPlugin<MDFunctionClient>
        {
            this.Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDFunctionClient>.AsType(this, aType, NeedExists);
        }

        /// <summary>
        /// 取得类的横向切函数的表
        /// </summary>
        public PluginSocket<MDFunctionClient> Plugins
        {
            get
            {
                // Created on first access, so AddPlugin works even before BuildPlugins.
                if (FPlugins == null) FPlugins = new PluginSocket<MDFunctionClient>(this);
                return FPlugins;
            }
        }

        string ISupportName.ObjectName
        {
            get { return Define.Function_Name; }
        }

        public int ID
        {
            get { return Define.ID; }
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}(name={2}.{3})", Define.Entity.Title, Define.Title, Define.Entity.Name, Define.Function_Name);
        }

        public bool IsActive
        {
            get { return true; }
        }

        public Welroren.MDA.Utils.IInheritedChildItem<int> Clone(object Parent)
        {
            // A new instance for the new entity, so the clone shares the Define with the original but
            // has its own plugin socket and event list; Enabled and IsServerSide are copied.
            MDFunctionClient f = new MDFunctionClient((MDEntityClient)Parent, Define);
            f.m_Enabled = m_Enabled;
            f.FIsServerSide = FIsServerSide;
            return f;
        }

        public MDTable GetContextTable()
        {
            // Looks up the table named by the definition's ETable in this function's entity.
            return Entity.GetTable(Define.ETable.Name);
        }
    }

    public class MDFunctionClientCollection : NamedChildList<MDEntityClient, MDFunctionClient, int>
    {
        public MDFunctionClientCollection(MDEntityClient owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Tries an exact name match first without requiring one. On a miss, the name is resolved
        /// through the entity definition's function list, and the lookup is retried with that
        /// definition's Name. If no definition is found, the result is null.
        /// </summary>
        protected override MDFunctionClient ITemByName(string ItemName, bool NeedExists)
        {
            MDFunctionClient result = base.ITemByName(ItemName, false);
            if(result != null) return result;
            FunctionDefine define = this.Parent.Define.Funcs[ItemName, NeedExists];
            return (define != null) ? base.ITemByName(define.Name, NeedExists) : null;
        }
    }
}
