/*
 * Runs one defined function of an entity server as a chain of events, optionally inside a
 * transaction on the entity's connection. Execute fires the checking, executing, default-execute,
 * executed and after-executed stages in that order, and returns false as soon as the shared
 * FunctionContext is cancelled or its errors fail CheckIgnore. The static All handlers apply to
 * every adapter: they run before the instance handler for checking and executing, and after it for
 * executed and after-executed. Plugins live in a socket that is created on first use, and
 * BuildPlugins fills it only on the client side.
 */
using System;
using Welroren.MDA.Utils;
using System.ComponentModel;

namespace Welroren.MDA.Base
{
    public class MDFunctionAdapter : Component,ISupportPlugin<MDFunctionAdapter>, IExtendAsType,IInheritedChildItem<int>
    {
        /// <summary>
        /// 所有函数的[检查]事件
        /// </summary>
        public static EventHandler<FunctionContext> AllChecking;
        /// <summary>
        /// 所有函数的执行[之前]事件
        /// </summary>
        public static EventHandler<FunctionContext> AllExecuting;
        /// <summary>
        /// 所有函数的执行之后事件
        /// </summary>
        public static EventHandler<FunctionContext> AllExecuted;
        /// <summary>
        /// 所有函数的[所有执行完成后]事件
        /// </summary>
        public static EventHandler<FunctionContext> AllAfterExecuted;

        /// <summary>
        /// Created lazily by Plugins and set back to null by DeactivatePlugins; NonSerialized keeps
        /// it out of binary serialization.
        /// </summary>
        [NonSerialized ]
        private PluginSocket<MDFunctionAdapter> FPlugins;

        [Obsolete("Please use this.Entity instead")]
        public MDEntityServer Owner { get { return Entity; } }

        public MDEntityServer Entity { get; private set; }
        public FunctionDefine Define { get; private set; }

        public event EventHandler<FunctionContext> Checking
        {
            add { Events.AddHandler(EVENT_Checking, value); }
            remove { Events.RemoveHandler(EVENT_Checking, value); }
        }

        public event EventHandler<FunctionContext> Executing
        {
            add { Events.AddHandler(EVENT_Executing, value); }
            remove { Events.RemoveHandler(EVENT_Executing, value); }
        }

        public event EventHandler<FunctionContext> DftExecute
        {
            add { Events.AddHandler(EVENT_DftExecute, value); }
            remove { Events.RemoveHandler(EVENT_DftExecute, value); }
        }

        public event EventHandler<FunctionContext> Executed
        {
            add { Events.AddHandler(EVENT_Executed, value); }
            remove { Events.RemoveHandler(EVENT_Executed, value); }
        }

        public event EventHandler<FunctionContext> AfterExecuted
        {
            add { Events.AddHandler(EVENT_AfterExecuted, value); }
            remove { Events.RemoveHandler(EVENT_AfterExecuted, value); }
        }

        public MDFunctionAdapter(MDEntityServer Owner, FunctionDefine Define)
        {
            Entity = Owner;
            this.Define = Define;
        }

        [Obsolete ("Please use Context.IsTransaction")]
        public bool IsTransaction { get; set; }

        public virtual bool Execute(FunctionContext e)
        {
            // The flag is taken from the definition on every call and overwrites any value the
            // caller set; checking handlers can still change it before it is read below.
            e.IsTransaction = Define.IsTransaction;

            OnChecking(e);

            // A cancel or a failed error check here returns false before any transaction is begun,
            // so nothing needs rolling back.
            if (e.Cancel || !e.Errors.CheckIgnore(0)) return false;

            // Captured once, so the same value decides begin, rollback and commit even if later
            // handlers change e.IsTransaction.
            bool IsTrans = e.IsTransaction;
            if (IsTrans) Entity.Connection.BeginTransaction();
            try
            {
                OnExecuting(e);
                if (e.Cancel) 
                {
                    if (IsTrans) Entity.Connection.RollbackTransaction();
                    return false;
                }

                OnDftExecute(e);
                if (e.Cancel) 
                {
                    if (IsTrans) Entity.Connection.RollbackTransaction();
                    return false;
                }

                OnExecuted(e);
                // Errors are checked again only after executed, so errors added by the executing
                // or default stages are caught here.
                if (e.Cancel || !e.Errors.CheckIgnore(1))
                {
                    if (IsTrans) Entity.Connection.RollbackTransaction();
                    return false;
                }
                else 
                {
                    // Commit happens only after the executing, default and executed stages all
                    // pass.
                    if (IsTrans) Entity.Connection.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                // An exception from any stage, commit included, rolls back an open transaction;
                // its message becomes an error and Execute returns false instead of rethrowing.
                if (IsTrans) Entity.Connection.RollbackTransaction();
                e.Errors.Add(ex.Message);
                return false;
            }

            // After-executed runs after the commit and outside the try, so an exception here
            // reaches the caller, and a cancel here returns false although the work is already
            // committed.
            OnAfterExecuted(e);
            if (e.Cancel) return false;

            return true;
        }

        protected virtual void OnDftExecute(FunctionContext e)
        {
            EventHandler<FunctionContext> hlr = Events[EVENT_DftExecute] as EventHandler<FunctionContext>;
            if (hlr != null) hlr(this, e);
        }

        protected virtual void OnChecking(FunctionContext e)
        {
            if (AllChecking != null) AllChecking(this, e);

            // A global checking handler can cancel the context or mark it done to skip the
            // instance handler.
            if (e.Cancel || e.IsDone) return;

            EventHandler<FunctionContext> hlr = Events[EVENT_Checking] as EventHandler<FunctionContext>;
            if (hlr != null) hlr(this, e);
        }

        protected virtual void OnExecuting(FunctionContext e)
        {
            if (AllExecuting != null) AllExecuting(this, e);

            if (e.Cancel || e.IsDone) return;
            
            EventHandler<FunctionContext> hlr = Events[EVENT_Executing] as EventHandler<FunctionContext>;
            if (hlr != null) hlr(this, e); 
        }

        protected virtual void OnExecuted(FunctionContext e)
        {
            // The order is reversed here: instance handlers run first and can stop the global one.
            EventHandler<FunctionContext> hlr = Events[EVENT_Executed] as EventHandler<FunctionContext>;
            if (hlr != null) hlr(this, e);

            if (e.Cancel || e.IsDone) return;

            if (AllExecuted != null) AllExecuted(this, e);
        }

        protected virtual void OnAfterExecuted(FunctionContext e)
        {
            EventHandler<FunctionContext> hlr = Events[EVENT_AfterExecuted] as EventHandler<FunctionContext>;
            if (hlr != null) hlr(this, e);

            if (e.Cancel || e.IsDone) return;

            if (AllAfterExecuted != null) AllAfterExecuted(this, e);
        }    

       

       

        #region ISupportPlugin<MDFunctionAdapter> 成员

       

        public bool AlwaysReadonly
        {
            get { return false; }
        }

        public void BuildPlugins()
        {
            // Off the client side nothing is built and FPlugins is left unchanged.
            if (!AppConst.IsClientSide) return;

            var aTypes = Define.FunctionType.GetAncestorList();

            // Ancestor types are walked from the last entry to the first, so the final entry in
            // the list is built first.
            for (int i = aTypes.Count - 1; i >= 0; i--)
            {
                PluginSocket<MDFunctionAdapter>.Build(this, aTypes[i], ref FPlugins, false);
            }
        }

        public void AddPlugin(int SeqNo, IPlugin<MDFunctionAdapter> instance)
        {
            // Goes through Plugins rather than FPlugins, so the socket is created if it does not
            // exist yet; the replace code defaults to Append.
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        public void AddPlugin(int SeqNo, IPlugin<MDFunctionAdapter> instance, PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public void ActivatePlugins()
        {
            // Does nothing when no socket exists.
            if (FPlugins != null)
                FPlugins.Activate();
        }

        public void DeactivatePlugins()
        {
            if (FPlugins != null)
            {
                // Disposing and clearing the field means the next Plugins access creates a fresh,
                // empty socket.
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDFunctionAdapter>.AsType(this, aType, NeedExists);
        }

        public PluginSocket<MDFunctionAdapter> Plugins
        {
            get
            {
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDFunctionAdapter>(this);

                return FPlugins;
            }
        }

        #endregion


        #region ISupportID<int> 成员

        public int ID { get { return Define.ID; } }

        #endregion

        #region ISupportName 成员

        public string ObjectName
        {
            get{ return Define.Function_Name;}
            // The name always comes from the definition; setting it throws NotSupportedException.
            set { throw new NotSupportedException(); }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}.{1}(name={2}.{3})"
                , Define.Entity.Title
                , Define.Title
                , Define.Entity.Name
                , Define.Function_Name);
        }

        #region IInheritedChildItem<int> 成员


        public bool IsActive
        {
            get { return true; }
        }

        public IInheritedChildItem<int> Clone(Object Parent)
        {
            // Shallow copy: the clone shares Define and the plugin socket with the source, and
            // only Entity is replaced; Parent must be an MDEntityServer.
            MDFunctionAdapter result = this.MemberwiseClone() as MDFunctionAdapter;

            result.Entity = (MDEntityServer)Parent;

            return result;
        }
        #endregion


        // 用于获取和选择此类的事件索引。事件以单链表的形式存储在组件中。 
        // 使用Events属性返回此事件处理程序列表。 
        private static readonly object EVENT_Checking = new object();
        private static readonly object EVENT_DftExecute = new object();
        private static readonly object EVENT_Executing = new object();
        private static readonly object EVENT_Executed = new object();
        private static readonly object EVENT_AfterExecuted = new object();
    }
}
