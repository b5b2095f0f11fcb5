/*
 * BaseEntityServerExecutor attaches a single handler to one update stage of an entity server,
 * chosen from its Options flags, and passes each raised event to the abstract DoExecute.
 * EntityServerExecutor fills in DoExecute: it cancels the update when its check expression is true
 * and, if the message expression gives one, adds a message. AddEntityProperties_ForEntityServer
 * exposes a dynamic property creator through the plugin interface for entity servers. Options must
 * be set before activation, because they are read only when connecting.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 可执行插件
    /// </summary>
    public abstract class BaseEntityServerExecutor : BasePlugin_EntityServer
    {
        #region  插件属性

        private EntityExecutorOption m_Options = 0;
        public EntityExecutorOption Options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        #endregion

        /// <summary>
        /// 插件构造函数
        /// </summary>
        /// <param name="owner">
        /// 作用的实体
        /// </param>
        public BaseEntityServerExecutor(MDEntityServer owner) : base(owner)
        {
        }

        /// <summary>
        /// 激活插件
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            DoConnect(true);
        }

        private void DoConnect(bool active)
        {
            // 先去掉事件关联
            Owner.PreUpdating -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Owner.Updating -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Owner.Updated -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Owner.PostUpdated -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);

            // 再根据选项重新增加事件关联
            if (active == true)
            {
                // Only one stage is attached, in the order Check, Executing, Executed,
                // PostExecuted. For example, Options = Check | Executed attaches only PreUpdating.
                if ((this.Options & EntityExecutorOption.Check) == EntityExecutorOption.Check)
                    Owner.PreUpdating += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else
                    if ((this.Options & EntityExecutorOption.Executing) == EntityExecutorOption.Executing)
                    Owner.Updating += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else
                        if ((this.Options & EntityExecutorOption.Executed) == EntityExecutorOption.Executed)
                    Owner.Updated += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else
                            if ((this.Options & EntityExecutorOption.PostExecuted) == EntityExecutorOption.PostExecuted)
                    Owner.PostUpdated += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            }
        }

        /// <summary>
        /// Called once each time the attached stage event is raised, with that event's sender and
        /// context.
        /// </summary>
        protected abstract void DoExecute(Object? sender, EntityUpdateContext e);

        /// <summary>
        /// 引发实体Updating或Updated事件时执行
        /// </summary>
        private void m_Entity_Updating(Object? sender, EntityUpdateContext e)
        {
            DoExecute(sender, e);
        }

        /// <summary>
        /// 插件停止激活。
        /// </summary>
        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }

        /// <summary>
        /// Maps the option flags to an error level. CheckNeedConfirm takes precedence over
        /// CheckJustHint, and with neither flag the level is Error.
        /// </summary>
        internal static ErrorLevel GetErrorLevel(EntityExecutorOption Options)
        {
            if ((Options & EntityExecutorOption.CheckNeedConfirm) == EntityExecutorOption.CheckNeedConfirm)
                return ErrorLevel.Confirm;
            else
                if ((Options & EntityExecutorOption.CheckJustHint) == EntityExecutorOption.CheckJustHint)
                return ErrorLevel.Hint;
            else
                return ErrorLevel.Error;
        }
    }


    /// <summary>
    /// 可执行插件
    /// </summary>
    public class EntityServerExecutor : BaseEntityServerExecutor, IPlugin<MDEntityServer>, IDisposable
    {
        #region  插件属性

        private IExpr<bool, EntityUpdateContext>? m_CheckExpr;
        public IExpr<bool, EntityUpdateContext>? CheckExpr
        {
            get { return m_CheckExpr; }
            set { m_CheckExpr = value; }
        }

        private IExpr<string, EntityUpdateContext>? m_MsgExpr;
        public IExpr<string, EntityUpdateContext>? MsgExpr
        {
            get { return m_MsgExpr; }
            set { m_MsgExpr = value; }
        }
        #endregion


        /// <summary>
        /// 插件构造函数
        /// </summary>
        /// <param name="owner">
        /// 作用的实体
        /// </param>
        public EntityServerExecutor(MDEntityServer owner) : base(owner)
        {
        }

       
        protected override void DoExecute(Object? sender, EntityUpdateContext e)
        {
            // Skips the check when an earlier handler has already cancelled, so the message is not
            // added twice.
            if (e.Cancel == true) return;
            // 先进行检查
            if (CheckExpr.GetValue(sender, e))
            {
                // A null MsgExpr or an empty message adds no error, but the update is still
                // cancelled below.
                string? s = MsgExpr?.GetValue(sender, e);
                if (!string.IsNullOrEmpty(s))
                {
                    if ((this.Options & EntityExecutorOption.CheckNeedConfirm) == EntityExecutorOption.CheckNeedConfirm)
                    {
                        e.Errors.Add(s, ErrorLevel.Confirm);
                    }
                    else
                    {
                        e.Errors.Add(s, GetErrorLevel(this.Options));
                    }
                }
                // Cancellation depends only on the check result, not on whether a message was
                // produced.
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// 添加实体的动态属性
    /// </summary>
    public class AddEntityProperties_ForEntityServer : DynamicPropertyCreator2, IPlugin<MDEntityServer>, IDisposable
    {
        public AddEntityProperties_ForEntityServer(MDEntityServer owner) : base(owner)
        {

        }

        /// <summary>
        /// The setter stores the server as both Hoster and PropHost. The getter returns null when
        /// PropHost is not an MDEntityServer.
        /// </summary>
        public MDEntityServer? Owner
        {
            get
            {
                return PropHost as MDEntityServer;
            }
            set
            {
                Hoster = value;
                PropHost = value;
            }
        }

        /// <summary>
        /// The parameter is not read. Activation works on the owner given to the constructor.
        /// </summary>
        public void Load(MDEntityServer Owner)
        {
            Activate();
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base Active property.
        /// </summary>
        bool IPlugin<MDEntityServer>.Active
        {
            get { return base.Active; }
            set { base.Active = value; }
        }
    }
}
