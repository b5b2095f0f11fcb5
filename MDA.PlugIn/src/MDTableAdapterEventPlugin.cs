/*
 * Ties one configured expression to exactly one event of the owning table adapter, chosen by
 * EventType. DoConnect first detaches all of its handlers, then attaches the single one that
 * matches EventType. Every handler funnels its context into ExecuteExpress, which runs Event with
 * Owner as sender. Fetch-stage handlers skip a fetch that is cancelled or already done. The
 * after-fetch, pre-update and post-update handlers skip only a cancelled one. Record and
 * where-building handlers always run.
 */
using System;
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.PlugIn
{
    public class MDTableAdapterEventPlugin : BasePlugin_TableAdapter
    {
        //插件表达式
        private IExpr<Boolean, Object> Expr;
        //插件事件类型
        private MDAdapterEventType EventType_v;

        /// <summary>
        /// 插件表达式
        /// </summary>
        public IExpr<Boolean, Object> Event
        {
            get { return Expr; }
            set { Expr = value; }
        }
        /// <summary>
        /// 插件事件类型
        /// </summary>
        public MDAdapterEventType EventType
        {
            get { return EventType_v; }
            set { EventType_v = value; }
        }

        /// <summary>
        /// 需要的参数
        /// </summary>
        public MDTableAdapterEventPlugin(MDTableAdapter Owner) : base(Owner)
        {
        }

        /// <summary>
        /// 激活当前实例
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Base activation comes first, then the event chosen by EventType is hooked.
            DoConnect(true);
        }

        /// <summary>
        /// 取消激活当前实例
        /// </summary>
        protected override void Deactivate()
        {
            // Unhooking before base deactivation leaves no handler attached to Owner.
            DoConnect(false);
            base.Deactivate();
        }

        /// <summary>
        /// 执行插件表达式
        /// </summary>
        /// <param name="e">事件参数</param>
        private void ExecuteExpress(EventArgs e)
        {
            // Event must be set by the time a hooked event fires, as it is used without a null
            // check; only what the expression does with the context it receives has effect.
            Event.GetValue(Owner, e);
        }


        /// <summary>
        /// 连接或断开事件处理
        /// </summary>
        /// <param name="IsMount">是否连接</param>
        public void DoConnect(Boolean IsMount)
        {
            // Unhooking all eleven handlers first means at most one stays attached; calling
            // DoConnect(true) again after changing EventType moves the hook rather than adding a
            // second one.
            if (Owner == null) return;
            Owner.FetchingData -= new System.EventHandler<EntityFetchContext>(Owner_FetchingData);
            Owner.FetchedData -= new System.EventHandler<EntityFetchContext>(Owner_FetchedData);
            Owner.DoFetchData -= new System.EventHandler<EntityFetchContext>(Owner_DoFetchData);

            Owner.DoFetchCount -= new System.EventHandler<EntityFetchContext>(Owner_DoFetchCount);
            Owner.DoFetchRefreshInfo -= new System.EventHandler<EntityFetchContext>(Owner_DoFetchRefreshInfo);
            Owner.DoingWhereGet -= new System.EventHandler<WhereBuildContext>(Owner_DoingWhereGet);
            Owner.DoUpdateRecord -= new System.EventHandler<TableUpdateRecordContext>(Table_ExtendUpdatingRecord);
            Owner.PostUpdated -= new System.EventHandler<TableUpdateContext>(Table_PostUpdated);
            Owner.PreUpdating -= new System.EventHandler<TableUpdateContext>(Table_PreUpdating);
            Owner.UpdatedRecord -= new System.EventHandler<TableUpdateRecordContext>(Table_UpdatedRecord);
            Owner.UpdatingRecord -= new System.EventHandler<TableUpdateRecordContext>(Table_UpdatingRecord);
            // With false the method only unhooks, which is how Deactivate uses it.
            if (IsMount == false) return;

            // An EventType with no matching case leaves nothing attached.
            switch (EventType)
            {
                case MDAdapterEventType.FetchingData:
                    Owner.FetchingData += new System.EventHandler<EntityFetchContext>(Owner_FetchingData);
                    break;
                case MDAdapterEventType.FetchedData:
                    Owner.FetchedData += new System.EventHandler<EntityFetchContext>(Owner_FetchedData);
                    break;
                case MDAdapterEventType.DoFetchData:
                    Owner.DoFetchData += new System.EventHandler<EntityFetchContext>(Owner_DoFetchData);
                    break;
                case MDAdapterEventType.DoFetchCount:
                    Owner.DoFetchCount += new System.EventHandler<EntityFetchContext>(Owner_DoFetchCount);
                    break;
                case MDAdapterEventType.DoFetchRefreshInfo:
                    Owner.DoFetchRefreshInfo += new System.EventHandler<EntityFetchContext>(Owner_DoFetchRefreshInfo);
                    break;
                case MDAdapterEventType.DoingWhereGet:
                    Owner.DoingWhereGet += new System.EventHandler<WhereBuildContext>(Owner_DoingWhereGet);
                    break;

                case MDAdapterEventType.DoUpdateRecord:
                    Owner.DoUpdateRecord += new System.EventHandler<TableUpdateRecordContext>(Table_ExtendUpdatingRecord);
                    break;
                case MDAdapterEventType.PostUpdated:
                    Owner.PostUpdated += new System.EventHandler<TableUpdateContext>(Table_PostUpdated);
                    break;
                case MDAdapterEventType.PreUpdating:
                    Owner.PreUpdating += new System.EventHandler<TableUpdateContext>(Table_PreUpdating);
                    break;
                case MDAdapterEventType.UpdatedRecord:
                    Owner.UpdatedRecord += new System.EventHandler<TableUpdateRecordContext>(Table_UpdatedRecord);
                    break;
                case MDAdapterEventType.UpdatingRecord:
                    Owner.UpdatingRecord += new System.EventHandler<TableUpdateRecordContext>(Table_UpdatingRecord);
                    break;

            }
        }
        #region owner来源事件处理

        /// <summary>
        /// Where building runs the expression with no cancel check.
        /// </summary>
        void Owner_DoingWhereGet(object sender, WhereBuildContext e)
        {
            ExecuteExpress(e);
        }
        /// <summary>
        /// Runs only if no handler has cancelled or finished the fetch; e.g. once an earlier
        /// handler sets IsDone, this one does nothing.
        /// </summary>
        void Owner_DoFetchRefreshInfo(object sender, EntityFetchContext e)
        {
            if (!e.Cancel && !e.IsDone) ExecuteExpress(e);
        }

        void Owner_DoFetchCount(object sender, EntityFetchContext e)
        {
            if (!e.Cancel && !e.IsDone) ExecuteExpress(e);
        }

        void Owner_DoFetchData(object sender, EntityFetchContext e)
        {
            if (!e.Cancel && !e.IsDone) ExecuteExpress(e);
        }

        /// <summary>
        /// After fetching, only Cancel stops the expression; IsDone does not.
        /// </summary>
        void Owner_FetchedData(object sender, EntityFetchContext e)
        {
            if (e.Cancel) return;
            ExecuteExpress(e);
        }

        void Owner_FetchingData(object sender, EntityFetchContext e)
        {
            if (!e.Cancel && !e.IsDone) ExecuteExpress(e);
        }



        #endregion

        #region table来源事件处理


        /// <summary>
        /// Record-level handlers run for every record event raised, cancelled or not.
        /// </summary>
        void Table_UpdatingRecord(object sender, TableUpdateRecordContext e)
        {
            ExecuteExpress(e);
        }

        void Table_UpdatedRecord(object sender, TableUpdateRecordContext e)
        {
            ExecuteExpress(e);
        }

        /// <summary>
        /// Pre- and post-update handlers skip an update already cancelled.
        /// </summary>
        void Table_PreUpdating(object sender, TableUpdateContext e)
        {
            if (e.Cancel) return;
            ExecuteExpress(e);
        }

        void Table_PreparingParam(object sender, EntityFetchContext e)
        {
            ExecuteExpress(e);
        }

        void Table_PostUpdated(object sender, TableUpdateContext e)
        {
            if (e.Cancel) return;
            ExecuteExpress(e);
        }

        void Table_GettingTagSql(object sender, TGetTagSqlArgs e)
        {
            ExecuteExpress(e);
        }

        void Table_GettingSqlBuilder(object sender, TGetSqlBuilderArgs e)
        {
            ExecuteExpress(e);
        }

        void Table_GettingField(object sender, TGetFieldArgs e)
        {
            ExecuteExpress(e);
        }

        void Table_GettingCount(object sender, EntityFetchContext e)
        {
            ExecuteExpress(e);
        }

        void Table_FillingSchema(object sender, EntityFetchContext e)
        {
            ExecuteExpress(e);
        }

        void Table_FillingPage(object sender, EntityFetchContext e)
        {
            ExecuteExpress(e);
        }

        void Table_FillingAll(object sender, EntityFetchContext e)
        {
            ExecuteExpress(e);
        }

        /// <summary>
        /// Attached to DoUpdateRecord, not UpdatingRecord, when EventType is DoUpdateRecord.
        /// </summary>
        void Table_ExtendUpdatingRecord(object sender, TableUpdateRecordContext e)
        {
            ExecuteExpress(e);
        }

        #endregion

    }
}
