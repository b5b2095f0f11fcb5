/*
 * Hooks a table adapter plug-in into one stage of an entity update and runs a subclass's DoExecute
 * on the selected rows. It works either per table over the whole Delta or per record as the owner
 * updates each row. Options picks a single event, first match in this order: Check, Executing,
 * Executed, PostExecuted (entity events, handled by HandleTable), then Updating, Updated (record
 * events, handled by Owner_UpdatingRecord). UpdateKind and WhereFilter choose which rows and row
 * versions are checked, and IsApplied lets a successful check accept a row or mark a record done.
 * TableSQLExecutor2 wraps each row version in a DataRowContext and checks it with an SQLChecker2.
 */
using MDTableAdapter = Welroren.MDA.Base.MDTableAdapter;

using System;

using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 表适配器服务器执行者
    /// </summary>
    public abstract class BaseTableServerExecutor : MDA.Base.BasePlugin_TableAdapter
    {
        /// <summary>
        /// 保存用于执行的实体
        /// </summary>
        protected MDEntityServer Entity { get; set; }

        /// <summary>更新处理选项</summary>
        public EntityTableExecutorOption Options { get; set; }

        /// <summary>更新状态限定</summary>
        public UpdateFilter UpdateKind { get; set; }

        /// <summary>更新数据条件过滤</summary>
        public string WhereFilter { get; set; }
        /// <summary>
        /// When true, a row whose DoExecute returns true has AcceptChanges called on it in the
        /// Delta (entity events), or sets IsDone on the record context (record events).
        /// </summary>
        public bool IsApplied { get; set; }

        // 构造函数

        /// <summary>构造函数</summary>
        public BaseTableServerExecutor(MDA.Base.MDTableAdapter owner)
            : base(owner)
        {
            //获取实体
            Entity = base.Owner.EntityServer as MDEntityServer;
        }

        /// <summary> 对象启动时, 连接处理事件 </summary>
        protected override void Activate()
        {
            base.Activate();
            DoConnect(true);
        }

        /// <summary> 对象关闭时, 卸载处理事件 </summary>
        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }
        //连接处理事件
        private void DoConnect(bool active)
        {
            // Every handler is detached before attaching, so repeated activation never doubles a
            // subscription and deactivation removes whichever event was chosen.
            Entity.PreUpdating -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Entity.Updating -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Entity.Updated -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            Entity.PostUpdated -= new EventHandler<EntityUpdateContext>(m_Entity_Updating);
            base.Owner.UpdatingRecord -= new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);
            base.Owner.UpdatedRecord -= new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);

            if (active)
            {
                // Entity-level flags take precedence over record-level ones: with Check and
                // Updating both set, only PreUpdating is used. If no flag matches, nothing is
                // attached.
                if ((Options & EntityTableExecutorOption.Check) == EntityTableExecutorOption.Check)
                    Entity.PreUpdating += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else if ((Options & EntityTableExecutorOption.Executing) == EntityTableExecutorOption.Executing)
                    Entity.Updating += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else if ((Options & EntityTableExecutorOption.Executed) == EntityTableExecutorOption.Executed)
                    Entity.Updated += new EventHandler<EntityUpdateContext>(m_Entity_Updating);
                else if ((Options & EntityTableExecutorOption.PostExecuted) == EntityTableExecutorOption.PostExecuted)
                    Entity.PostUpdated += new EventHandler<EntityUpdateContext>(m_Entity_Updating);

                else if ((Options & EntityTableExecutorOption.Updating) == EntityTableExecutorOption.Updating)
                    base.Owner.UpdatingRecord += new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);
                else if ((Options & EntityTableExecutorOption.Updated) == EntityTableExecutorOption.Updated)
                    base.Owner.UpdatedRecord += new EventHandler<TableUpdateRecordContext>(Owner_UpdatingRecord);
            }
        }
        // 编辑检查
        private void m_Entity_Updating(object sender, EntityUpdateContext e)
        {
            HandleTable(sender, e);
        }
        // 标准检查
        private void HandleTable(object sender, EntityUpdateContext e)
        {
            // Cancelled or already completed updates are left alone.
            if ((e.Cancel) || e.IsDone) return;
            // DataSet.Tables returns null for an unknown name, so a Delta lacking the owner's
            // table is reported as an MDAException.
            System.Data.DataTable updateds = e.Delta.Tables[base.Owner.TableName];
            if (updateds == null)
                throw new MDA.Base.MDAException("Table {0} not exists in Delta", base.Owner.TableName);

            bool bApp = false;
            TableDefine tdef = base.Owner.Define.Table;
            // UpdateKind is cast directly to DataViewRowState, so its bits act as the row-state
            // filter, and WhereFilter is applied as a DataTable filter expression in the same
            // call. The state branches below therefore see only rows that passed both filters.
            System.Data.DataRow[] dataRows = updateds.Select(WhereFilter
                , null
                , (System.Data.DataViewRowState)UpdateKind);

            for (int i = 0; i < dataRows.Length; i++)
            {
                System.Data.DataRow row = dataRows[i];
                // Deleted rows have only an Original version, so they are checked against it;
                // Added and Unchanged rows use Current.
                switch (row.RowState)
                {
                    case System.Data.DataRowState.Added:
                        bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.Errors);
                        break;
                    case System.Data.DataRowState.Deleted:
                        bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Original, false, e.Errors);
                        break;
                    case System.Data.DataRowState.Detached:
                        HandleRow(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.Errors);
                        break;
                    case System.Data.DataRowState.Modified:
                        // A modified row is checked once per selected version. With both Original
                        // and Modified set, DoExecute runs twice and bApp keeps the second result.
                        if ((UpdateKind & UpdateFilter.Original) == UpdateFilter.Original)
                            bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Original, false, e.Errors);
                        if ((UpdateKind & UpdateFilter.Modified) == UpdateFilter.Modified)
                            bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.Errors);
                        break;
                    case System.Data.DataRowState.Unchanged:
                        bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.Errors);
                        break;
                    default:
                        bApp = HandleRow(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.Errors);
                        break;
                }

                if (bApp && this.IsApplied)
                {
                    // AcceptChanges turns an Added or Modified row into Unchanged and removes a
                    // Deleted row from the table, so later handlers of the same Delta see the
                    // accepted state. The loop walks the array returned by Select, not the table's
                    // row collection.
                    row.AcceptChanges();
                }
            }
        }

        // 更新检查
        private void Owner_UpdatingRecord(object sender, TableUpdateRecordContext e)
        {
            // Unlike HandleTable, this method filters rows by UpdateKind state by state and
            // evaluates WhereFilter later in HandleRow2. A Detached row is gated by the Added
            // flag, and any unlisted state is gated by the Unchanged flag.
            if (e.IsDone) return;
            System.Data.DataRow row = e.Row;
            TableDefine tdef = e.TableContext.Table.TDefine;
            bool bApp = false;
            switch (row.RowState)
            {
                case System.Data.DataRowState.Added:
                    if ((this.UpdateKind & UpdateFilter.Added) == UpdateFilter.Added) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.TableContext.EntityContext.Errors);
                    break;
                case System.Data.DataRowState.Deleted:
                    if ((this.UpdateKind & UpdateFilter.Deleted) == UpdateFilter.Deleted) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Original, false, e.TableContext.EntityContext.Errors);
                    break;
                case System.Data.DataRowState.Detached:
                    if ((this.UpdateKind & UpdateFilter.Added) == UpdateFilter.Added) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.TableContext.EntityContext.Errors);
                    break;
                case System.Data.DataRowState.Modified:
                    if ((this.UpdateKind & UpdateFilter.Original) == UpdateFilter.Original) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Original, false, e.TableContext.EntityContext.Errors);
                    if ((this.UpdateKind & UpdateFilter.Modified) == UpdateFilter.Modified) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.TableContext.EntityContext.Errors);
                    break;
                case System.Data.DataRowState.Unchanged:
                    if ((this.UpdateKind & UpdateFilter.Unchanged) == UpdateFilter.Unchanged) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.TableContext.EntityContext.Errors);
                    break;
                default:
                    if ((this.UpdateKind & UpdateFilter.Unchanged) == UpdateFilter.Unchanged) bApp = HandleRow2(sender, tdef, row, System.Data.DataRowVersion.Current, true, e.TableContext.EntityContext.Errors);
                    break;
            }
            // Once IsDone is set, a later call for the same record context returns at the top of
            // this method.
            if (bApp && this.IsApplied) e.IsDone = true;
        }

        protected virtual bool HandleRow(object sender, TableDefine Define, System.Data.DataRow row, System.Data.DataRowVersion dataRowVersion, bool direct, TDataError Errors)
        {
            // On the table path, WhereFilter was already applied by DataTable.Select, so the row
            // goes straight to DoExecute.
            return DoExecute(sender, Define, row, dataRowVersion, direct, Errors);
        }

        protected virtual bool HandleRow2(object sender, TableDefine Define, System.Data.DataRow row, System.Data.DataRowVersion dataRowVersion, bool direct, TDataError Errors)
        {
            if (!string.IsNullOrEmpty(WhereFilter))
            {
                // The filter is built for each row and evaluated against the requested version, so
                // a Deleted row is tested on its Original values. A row failing the filter returns
                // false and so never triggers IsApplied.
                DataExpression de = new DataExpression(row.Table, WhereFilter, typeof(bool));
                bool isWhere = (bool)de.Evaluate(row, dataRowVersion);
                if (isWhere)
                    return DoExecute(sender, Define, row, dataRowVersion, direct, Errors);
                else return false;
            }
            else return DoExecute(sender, Define, row, dataRowVersion, direct, Errors);
        }

        protected abstract bool DoExecute(object sender, TableDefine Define, System.Data.DataRow row, System.Data.DataRowVersion dataRowVersion, bool direct, TDataError Errors);

        internal static ErrorLevel GetErrorLevel(EntityTableExecutorOption Options)
        {
            // CheckNeedConfirm wins over CheckJustHint when both are set; with neither flag the
            // level is Unknown.
            if ((Options & EntityTableExecutorOption.CheckNeedConfirm) == EntityTableExecutorOption.CheckNeedConfirm) return ErrorLevel.DataInvalid;
            if ((Options & EntityTableExecutorOption.CheckJustHint) == EntityTableExecutorOption.CheckJustHint) return ErrorLevel.Fit;
            return ErrorLevel.Unknown;
        }
    }
    /// <summary>
    /// 用SQL进行数据检查的适配器
    /// </summary>
    public class TableSQLExecutor2 : BaseTableServerExecutor, IPlugin<MDTableAdapter>
    {
        /// <summary>操作的检查器</summary>
        internal SQLChecker2<IRecContext> Executer { get; private set; }

        /// <summary>要执行的SQL</summary>
        public IExpr<string, IRecContext> SQLExpr { get; set; }

        /// <summary>检查不符合时的提示信息文本</summary>
        public IExpr<string, IRecContext> MsgExpr { get; set; }

        /// <summary><see cref="SQLExpr"/>返回值的检查类型</summary>
        public DBOpenType SQLOpenType { get; set; }

        /// <summary>检查结果的错误级别</summary>
        public ErrorLevel ErrorLevel { get; set; }

        public TableSQLExecutor2(MDTableAdapter owner)
            : base(owner)
        { }

        protected override bool DoExecute(object sender, TableDefine Define, System.Data.DataRow row, System.Data.DataRowVersion dataRowVersion, bool direct, TDataError Errors)
        {
            // The row is wrapped with the version chosen by the caller, and the same context feeds
            // both the SQL expression and the error message.
            IRecContext rk = new DataRowContext(Define, row, dataRowVersion);
            return this.Executer.GetValue(sender, rk, rk, Errors);
        }
        protected override void Activate()
        {
            base.Activate();
            // The checker captures SQLExpr, MsgExpr, SQLOpenType and ErrorLevel at activation,
            // after base activation has attached the event handler. Later property changes apply
            // only after reactivation.
            this.Executer = new SQLChecker2<IRecContext>(base.Owner.EntityServer as Welroren.MDA.Base.MDEntityServer, SQLExpr, MsgExpr, SQLOpenType, ErrorLevel);
        }
        protected override void Deactivate()
        {
            // The checker is released before base deactivation detaches the event handler.
            if (Executer != null)
            {
                Executer.Dispose();
                Executer = null;
            }
            base.Deactivate();
        }
    }
}
