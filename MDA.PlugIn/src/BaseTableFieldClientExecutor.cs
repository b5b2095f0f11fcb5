/*
 * Runs a subclass's RunTask when watched fields of a data table or of its first parent table
 * change, when rows are bound or posted, or before changes are submitted. Hook subscribes or
 * unsubscribes the field and table events selected by the TrigPoint flags, and the handlers build
 * a field or record context and pass it to DoTask. When AJAXType is not None, field changes are
 * queued per row in _RunningList instead of running at once. A Windows Forms timer releases them
 * after DelayMilliseconds, or they are flushed together on posting or on a parent field change.
 * InternalDoTask applies the flag-based filters before RunTask, and Response mode runs it on a
 * separate thread.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using System.Xml.Serialization;

using Microsoft.Win32;

using System.Threading;

using System.Windows.Forms;

using Welroren.MDA.Base;

using Welroren.MDA.Utils;

#endregion

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 可以为表要添加 字段类挂。
    /// </summary>
    public abstract class BaseTableFieldClientExecutor : BasePlugin_Object
    {
        /// <summary>
        /// Pending run for one row, where RunAt is the moment it becomes due; re-editing the same
        /// row moves that moment later rather than adding a second entry.
        /// </summary>
        class DelayTask
        {
            public BaseTableFieldClientExecutor Table;
            public DataRow Row;
            public DateTime RunAt;
            public DelayTask(BaseTableFieldClientExecutor Table, DataRow Row)
            {
                this.Table = Table;
                this.Row = Row;
                // The delay is read from the executor when the entry is made, e.g.
                // DelayMilliseconds 500 gives a due time half a second from now.
                RunAt = DateTime.Now.AddMilliseconds(Table.DelayMilliseconds);
            }
        }

        /// <summary>
        /// Queue of rows waiting for a delayed run, created on first use by ArrangeRow and kept out
        /// of serialization like the timer.
        /// </summary>
        [NonSerialized]
        System.Collections.Generic.List<DelayTask> _RunningList = null;

        /// <summary>
        /// 带触发的表。
        /// </summary>
        protected MDTable Table { get; set; }
        private ClientTableHookerPoint trigPoint;

        /// <summary>
        /// 这个事件的触发点。
        /// </summary>
        public ClientTableHookerPoint TrigPoint
        {
            get { return trigPoint; }
            set { trigPoint = value; }
        }

        /// <summary>
        /// 这个属性暴露是为了开发环境中的可视化控制。
        /// </summary>
        public string[] TrigFields
        {
            get
            {
                return TriggerFieldList == null ? null : TriggerFieldList.ToArray();
            }
            // Replaces the whole list; null or empty names are dropped, so the getter can return
            // fewer entries than were set.
            set
            {
                TriggerFieldList = new System.Collections.Generic.List<string>();
                foreach (string fldName in value)
                    if (!String.IsNullOrEmpty(fldName))
                        TriggerFieldList.Add(fldName);
            }
        }

        /// <summary>
        /// 除NewRow外，all event raised.
        /// </summary>
        public string[] TriggerFields
        {
            // Alias of TrigFields: reads and writes go to the same trigger list.
            get
            {
                return TrigFields;
            }
            set
            {
                TrigFields = value;
            }
        }


        private List<string> trigerFieldList;
        /// <summary>
        /// 用点击连接的方式打开关系图，这里设置的cleintTrigFields只要能因此这里边某一个field的变化，传在这里的task就会得到执行。
        /// </summary>
        protected List<string> TriggerFieldList
        {
            get
            {
                return trigerFieldList;
            }
            set
            {
                trigerFieldList = value;
            }
        }

        /// <summary>
        /// 父表的某个字段发生变化时，这些字段会需要本资料的重刷。
        /// </summary>
        protected List<string> ParentTriggerFields { get; set; }
        /// <summary>
        /// 本属性指明，这个任务，在本表业务的哪个阶段（包括提交的时候和编辑的时候）执行。
        /// </summary>

        public AJAXTypeCode AJAXType { get; set; }

        /// <summary>
        /// 延迟执行时的毫秒数
        /// </summary>
        public int DelayMilliseconds
        {
            get;
            set;
        }

        /// <summary>
        /// 执行逻辑，true, 正确执行，false, 执行失败。
        /// </summary>
        protected abstract bool RunTask(object sender, DataRow row, IRecContext e);

        /// <summary>
        /// Created lazily by ArrangeTimer while tasks are queued, and disposed when the queue
        /// empties.
        /// </summary>
        [NonSerialized]
        System.Windows.Forms.Timer _Timer = null;

        /// <summary>
        /// <para>构造器</para>
        /// </summary>
        public BaseTableFieldClientExecutor(MDTable Table)
            : base(Table)
        {
            this.Table = Table;
        }

        /// <summary>
        /// Hooks after the base activation, and Deactivate unhooks before the base teardown, so
        /// events stay attached only while the plug-in is active.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            Hook(true);
        }

        protected override void Deactivate()
        {
            Hook(false);
            base.Deactivate();
        }

        /// <summary>
        /// Fills the trigger list from two relation field lists only while it is still empty,
        /// leaving a list that already has entries as it is. Names are added once each, RelFields1
        /// first and then RelFields2, and a null list is skipped.
        /// </summary>
        public void MergeTrigFields(List<string> RelFields1, List<string> RelFields2)
        {
            if (TriggerFieldList.Count > 0)
                return;
            if (RelFields1 != null)
            {
                foreach (string fieldName in RelFields1)
                    if (!TriggerFieldList.Contains(fieldName))
                        TriggerFieldList.Add(fieldName);
            }

            if (RelFields2 != null)
            {
                foreach (string fieldName in RelFields2)
                    if (!TriggerFieldList.Contains(fieldName))
                        TriggerFieldList.Add(fieldName);
            }
        }

        /// <summary>
        /// Finds trigger names that belong to the parent table rather than this one. Only the first
        /// parent relation is considered, names that exist in the child table are skipped, and
        /// names found in the parent are kept. Returns null when there is no parent table, which
        /// Hook reads as no parent hooks.
        /// </summary>
        private static List<string> GetParentTriggerFields(MDTable aTable, List<string> TriggerFields)
        {
            List<string> result = null;
            MDTable parentTable = null;
            if (aTable.ParentRelations.Count > 0)
                parentTable = aTable.ParentRelations[0].ParentTable as MDTable;
            if (parentTable != null)
            {
                result = new List<string>();
                foreach (string fieldName in TriggerFields)
                {
                    MDField child = aTable.Fields[fieldName];
                    if (child != null)
                        continue;

                    MDField parent = parentTable.Fields[fieldName];
                    if (parent != null)
                        result.Add(fieldName);
                }
            }

            return result;
        }

        protected virtual void Hook(bool active)
        {
            // Recomputed only on activation, so a later unhook removes handlers from the same
            // parent fields that were hooked.
            if (active)
                ParentTriggerFields = GetParentTriggerFields(Table, TriggerFieldList);

            // Field-level hooks are needed only when at least one of the three field trigger
            // points is set.
            if ((TrigPoint & ClientTableHookerPoint.BindingChanging) == ClientTableHookerPoint.BindingChanging
                || (TrigPoint & ClientTableHookerPoint.FieldChanging) == ClientTableHookerPoint.FieldChanging
                || (TrigPoint & ClientTableHookerPoint.FieldChanged) == ClientTableHookerPoint.FieldChanged
                )
            {
                foreach (string fieldName in TriggerFieldList)
                {
                    // Names with no matching field in this table are skipped here; they may be
                    // parent fields handled further down.
                    MDField field = Table.Fields[fieldName];
                    if (field == null)
                        continue;

                    if ((TrigPoint & ClientTableHookerPoint.FieldChanged) == ClientTableHookerPoint.FieldChanged)
                    {
                        // Each handler is removed before being added, so calling Hook(true) twice
                        // still leaves one subscription, and Hook(false) only removes it.
                        field.Changed -= new EventHandler<TFieldChangeArgs>(f_Changed);
                        if (active)
                            field.Changed += new EventHandler<TFieldChangeArgs>(f_Changed);
                    }

                    if ((TrigPoint & ClientTableHookerPoint.FieldChanging) == ClientTableHookerPoint.FieldChanging)
                    {
                        field.Changing -= new EventHandler<TFieldChangeArgs>(f_Changing);
                        if (active)
                            field.Changing += new EventHandler<TFieldChangeArgs>(f_Changing);
                    }

                    if ((TrigPoint & ClientTableHookerPoint.BindingChanging) == ClientTableHookerPoint.BindingChanging)
                    {
                        field.BindChanging -= new EventHandler<TFieldBindChangeArgs>(f_BindChanging);
                        if (active)
                            field.BindChanging += new EventHandler<TFieldBindChangeArgs>(f_BindChanging);
                    }
                }

                if (ParentTriggerFields != null)
                {
                    MDTable parentTable = null;
                    // Same first-parent rule as GetParentTriggerFields.
                    if (Table.ParentRelations.Count > 0)
                        parentTable = Table.ParentRelations[0].ParentTable as MDTable;
                    if (parentTable != null)
                    {
                        foreach (string fieldName in ParentTriggerFields)
                        {
                            MDField field = parentTable.Fields[fieldName];
                            if (field == null)
                                continue;

                            if ((TrigPoint & ClientTableHookerPoint.FieldChanged) == ClientTableHookerPoint.FieldChanged)
                            {
                                field.Changed -= new EventHandler<TFieldChangeArgs>(ParentField_Changed);
                                if (active)
                                    field.Changed += new EventHandler<TFieldChangeArgs>(ParentField_Changed);
                            }

                            if ((TrigPoint & ClientTableHookerPoint.FieldChanging) == ClientTableHookerPoint.FieldChanging)
                            {
                                field.Changing -= new EventHandler<TFieldChangeArgs>(ParentFieldChanging);
                                if (active)
                                    field.Changing += new EventHandler<TFieldChangeArgs>(ParentFieldChanging);
                            }

                            if ((TrigPoint & ClientTableHookerPoint.BindingChanging) == ClientTableHookerPoint.BindingChanging)
                            {
                                field.BindChanging -= new EventHandler<TFieldBindChangeArgs>(ParentField_BindChanging);
                                if (active)
                                    field.BindChanging += new EventHandler<TFieldBindChangeArgs>(ParentField_BindChanging);
                            }

                        }
                    }
                }
            }

            if ((TrigPoint & ClientTableHookerPoint.NewRow) == ClientTableHookerPoint.NewRow)
            {
                Table.BindNewRow -= new EventHandler<TRowArgs>(Table_BindNewRow);
                if (active)
                    Table.BindNewRow += new EventHandler<TRowArgs>(Table_BindNewRow);
            }

            // Posting is hooked regardless of TrigPoint because its handler also flushes queued
            // delayed tasks. Whether the task itself runs on posting depends on the TablePosting
            // flag.
            Table.Posting -= new EventHandler<TDataRowChangeArgs>(Table_Posting);
            if (active)
                Table.Posting += new EventHandler<TDataRowChangeArgs>(Table_Posting);

            // Always removed but re-added only with BeforeSubmit, so a change of that flag takes
            // effect on the next Hook(true).
            Table.PreApplyUpdating -= new EventHandler<EntityUpdateContext>(Table_PreApplyUpdating);
            if (active)
            {
                if ((TrigPoint & ClientTableHookerPoint.BeforeSubmit) == ClientTableHookerPoint.BeforeSubmit)
                    Table.PreApplyUpdating += new EventHandler<EntityUpdateContext>(Table_PreApplyUpdating);
            }
        }

        /// <summary>
        /// A new row bound to the table runs the task with a record context, and it is never
        /// queued.
        /// </summary>
        private void Table_BindNewRow(object sender, TRowArgs e)
        {
            DoTask(this, new RecEventContext(e.Row), e.Row);
        }

        void f_Changed(object sender, TFieldChangeArgs e)
        {
            // All three field handlers end in DoFieldHandle. The sender is the field that raised
            // the event, and the value passed is the event's proposed or bound value.
            DoFieldHandle(sender, e.Row, (MDField)sender, e.ProposedValue);
        }

        void f_Changing(object sender, TFieldChangeArgs e)
        {
            DoFieldHandle(sender, e.Row, (MDField)sender, e.ProposedValue);
        }

        void f_BindChanging(object sender, TFieldBindChangeArgs e)
        {
            DoFieldHandle(sender, e.Row, (MDField)sender, e.Value);
        }

        private void Table_Posting(object sender, TDataRowChangeArgs e)
        {
            if ((TrigPoint & ClientTableHookerPoint.TablePosting) == ClientTableHookerPoint.TablePosting)
            {
                // Without AJAX mode the posted row runs now. Otherwise it is queued, and the
                // RunAllTask call below runs it straight away together with any other queued rows.
                if (this.AJAXType == AJAXTypeCode.None)
                {
                    IRecContext ctx = new RecEventContext(e.Row);
                    DoTask(this, ctx, e.Row);
                }
                else
                    ArrangeRow(e.Row);
            }

            // Runs on every posting even when TablePosting is not set, so no delayed task is left
            // pending past a post.
            RunAllTask();
        }

        void Table_PreApplyUpdating(object sender, EntityUpdateContext e)
        {
            // Every added or modified row is checked, not only the current one.
            DataRow[] rows = Table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            foreach (DataRow row in rows)
            {
                IRecContext ctx = new RecEventContext(row);
                // One failing row cancels the update, but the loop continues so every row still
                // runs its task; a later success does not clear Cancel.
                if (!DoTask(this, ctx, row))
                    e.Cancel = true;
            }
        }

        void ParentFieldChanging(object sender, TFieldChangeArgs e)
        {
            DoParentFieldHandle(sender, e.Row, e.ProposedValue);
        }

        void ParentField_BindChanging(object sender, TFieldBindChangeArgs e)
        {
            DoParentFieldHandle(sender, e.Row, e.Value);
        }

        void ParentField_Changed(object sender, TFieldChangeArgs e)
        {
            DoParentFieldHandle(sender, e.Row, e.ProposedValue);
        }

        private void DoParentFieldHandle(object sender, DataRow Row, object value)
        {
            // Pending delayed tasks are flushed first, before the parent change is passed to the
            // child rows.
            RunAllTask();
            DataRelation relation;

            // Detached and deleted parent rows are not followed to their children.
            if (Row.RowState == DataRowState.Detached)
                return;

            if (Row.RowState == DataRowState.Deleted)
                return;

            // The relation is looked up from the parent row's table to this table, and if none
            // links them nothing runs.
            relation = TTableHelper.GetRelation(Row.Table, Table);
            if (relation == null)
                return;

            // Each child row of the changed parent gets its own record context and task run, and
            // the results are ignored.
            DataRow[] childRows = Row.GetChildRows(relation);
            foreach (DataRow childRow in childRows)
            {
                IRecContext ctx = new RecEventContext(childRow);
                DoTask(this, ctx, childRow);
            }
        }

        void DoFieldHandle(object sender, DataRow Row, MDField Field, object value)
        {
            // In AJAX mode a field change only schedules the row, so the later run gets a record
            // context, not the field context.
            if (this.AJAXType != AJAXTypeCode.None)
            {
                ArrangeRow(Row);
                return;
            }
            IRecContext ctx = new FieldEventContext(Row, Field, value);
            DoTask(sender, ctx, Row);
        }

        /// <summary>
        /// Debounces per row: with DelayMilliseconds 500, edits at 0 ms and 300 ms leave one entry
        /// due at about 800 ms.
        /// </summary>
        private void ArrangeRow(DataRow Row)
        {
            if (_RunningList == null)
                _RunningList = new List<DelayTask>();

            DelayTask dt = null;
            // Rows are matched by reference, so each row has at most one entry.
            foreach (DelayTask item in _RunningList)
                if (Row == item.Row)
                    dt = item;

            if (dt == null)
            {
                dt = new DelayTask(this, Row);
                _RunningList.Add(dt);
            }
            else
            {
                dt.RunAt = DateTime.Now.AddMilliseconds(DelayMilliseconds);
            }

            ArrangeTimer();
        }

        private void ArrangeTimer()
        {
            // With an empty queue the timer is disposed and dropped, and the next ArrangeRow
            // builds a new one.
            if ((_RunningList == null) || (_RunningList.Count == 0))
            {
                if (_Timer != null)
                {
                    _Timer.Dispose();
                    _Timer = null;
                }
            }
            else
            {
                if (_Timer == null)
                {
                    _Timer = new System.Windows.Forms.Timer();
                    _Timer.Tick += new EventHandler(timer_Tick);
                }

                // Picks the entry with the earliest RunAt so the timer is aimed at it.
                DelayTask dt = null;
                foreach (DelayTask item in _RunningList)
                {
                    if ((dt == null) || (dt.RunAt > item.RunAt))
                        dt = item;
                }
                _Timer.Stop();
                // This is the time left until that entry is due. An entry already past due gives
                // zero or less, and 100 ms is used instead, e.g. due 40 ms ago gives -40, so the
                // interval becomes 100.
                int interval = (int)dt.RunAt.Subtract(DateTime.Now).TotalMilliseconds;
                _Timer.Interval = interval <= 0 ? 100 : interval;

                _Timer.Start();
            }
        }

        /// <summary>
        /// A Windows Forms timer raises Tick on the thread running the message loop, so delayed
        /// tasks run there.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if ((_RunningList != null) && (_RunningList.Count > 0))
            {
                DelayTask dt = null;
                foreach (DelayTask item in _RunningList)
                {
                    if (dt == null
                        || dt.RunAt > item.RunAt)
                        dt = item;
                }

                // At most one due entry runs per tick. Others already due wait for the next tick,
                // which ArrangeTimer then sets to 100 ms.
                if ((dt != null) && (dt.RunAt < DateTime.Now))
                {
                    IRecContext ctx = new RecEventContext(dt.Row);
                    this.DoTask(this, ctx, dt.Row);
                    // The entry is removed only after DoTask returns; if DoTask throws, the entry
                    // stays in the queue.
                    _RunningList.Remove(dt);
                }
            }

            ArrangeTimer();
        }

        private void RunAllTask()
        {
            // Drains the whole queue regardless of due time, removing one entry per pass until the
            // list is empty.
            while ((_RunningList != null) && (_RunningList.Count > 0))
            {
                DelayTask dt = null;
                foreach (DelayTask item in _RunningList)
                {
                    // Picks the entry with the latest RunAt, so rows run from the most recently
                    // scheduled back to the oldest.
                    if ((dt == null) || (dt.RunAt < item.RunAt))
                        dt = item;
                }
                if (dt != null)
                {
                    IRecContext ctx = new RecEventContext(dt.Row);
                    this.DoTask(this, ctx, dt.Row);
                    _RunningList.Remove(dt);
                }
            }

            // With the queue now empty, this disposes the timer.
            ArrangeTimer();
        }

        private bool InternalDoTask(object sender, IRecContext context, DataRow row)
        {
            // With this flag the task is skipped and reported as failed whenever the table does
            // not block on errors.
            if ((TrigPoint & ClientTableHookerPoint.IgnoreAsNotBlockOnError) == ClientTableHookerPoint.IgnoreAsNotBlockOnError)
                if (!Table.BlockOnError)
                    return false;

            // With AsFieldIsReady, any trigger field present in the context whose value counts as
            // null stops the run, so the task waits until all those inputs are filled.
            if ((TrigPoint & ClientTableHookerPoint.AsFieldIsReady) == ClientTableHookerPoint.AsFieldIsReady)
            {
                foreach (string fieldName in TriggerFieldList)
                {
                    if (context.HasField(fieldName))
                        if (TConvert.IsAsNull(context[fieldName]))
                            return false;
                }
            }

            // With RunAsFieldChanged, a run whose context is not a field context needs at least
            // one trigger field that ColumnChanged reports as changed. Field-event runs skip this
            // check.
            if (((context as FieldEventContext) == null) &&
                ((TrigPoint & ClientTableHookerPoint.RunAsFieldChanged) == ClientTableHookerPoint.RunAsFieldChanged))
            {
                bool IsColChanged = false;
                foreach (string fieldName in TriggerFieldList)
                {
                    bool IsColChangedIndeed = ColumnChanged(row, fieldName);
                    if (IsColChangedIndeed)
                    {
                        IsColChanged = true;
                        break;
                    }
                }
                if (!IsColChanged)
                    return false;
            }

            return RunTask(sender, row, context);
        }

        /// <summary>
        /// Added rows count every column as changed. Modified rows compare current and original
        /// values with object.Equals, so a value edited and then set back counts as unchanged. All
        /// other states count as unchanged.
        /// </summary>
        private static bool ColumnChanged(DataRow row, string col)
        {
            switch (row.RowState)
            {
                case DataRowState.Added:
                    return true;
                case DataRowState.Unchanged:
                case DataRowState.Deleted:
                    return false;
                case DataRowState.Modified:
                    return !object.Equals(row[col, DataRowVersion.Current], row[col, DataRowVersion.Original]);
                case DataRowState.Detached | DataRowState.Unchanged:
                default:
                    return false;
            }
        }

        private bool DoTask(object sender, IRecContext context, DataRow row)
        {
            // In Response mode the task starts on its own thread and true is returned at once, so
            // its outcome cannot cancel a submit.
            if (AJAXType != AJAXTypeCode.Response)
            {
                return InternalDoTask(sender, context, row);
            }
            else
            {
                RuningItem ri = new RuningItem(this, row, context);
                ri.AsychRun();
                return true;
            }
        }

        protected void SetError(IRecContext context, DataRow row, string Msg, bool IsFieldTrigFalse)
        {
            // An empty message leaves existing errors untouched.
            if (string.IsNullOrEmpty(Msg))
                return;

            // Field events put the message on that field's column error. Record events append it
            // to the row error on a new line, so an existing A plus B becomes A, a line break,
            // then B.
            if (context is FieldEventContext)
            {
                row.SetColumnError(((FieldEventContext)context).Field, Msg);
            }
            else
            {
                if (!string.IsNullOrEmpty(row.RowError))
                    row.RowError = String.Format("{0}\n{1}", row.RowError, Msg);
                else
                    row.RowError = Msg;
            }
        }

        /// <summary>
        /// Carries the executor, row and context into a worker thread for Response mode. The thread
        /// calls InternalDoTask directly, so DoTask's Response check is not repeated, and the
        /// result is discarded.
        /// </summary>
        internal class RuningItem
        {
            public BaseTableFieldClientExecutor Owner { get; set; }
            public DataRow Row { get; set; }
            public IRecContext Context { get; set; }

            public RuningItem(BaseTableFieldClientExecutor Owner, DataRow Row, IRecContext Context)
            {
                this.Owner = Owner;
                this.Row = Row;
                this.Context = Context;
            }

            public void AsychRun()
            {
                System.Threading.Thread th = new System.Threading.Thread(Thread_Callback);
                th.Start(this);
            }

            static void Thread_Callback(object sender)
            {
                RuningItem ri = (RuningItem)sender;
                ri.Owner.InternalDoTask(ri.Owner, ri.Context, ri.Row);
            }
        }

        /// <summary>
        /// Disposes the delay timer and removes all event hooks; rows still queued are not run.
        /// </summary>
        public override void Dispose()
        {
            if (_Timer != null)
                _Timer.Dispose();
            Hook(false);
        }
    }
}
