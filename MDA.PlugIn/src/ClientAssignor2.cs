/*
 * Two plug-ins, one attached to a table and one to a field, compute a value from an expression for
 * a data row and write it into a target field when an optional condition holds. On activation each
 * merges the fields that the condition and the expression read into its trigger field list.
 * RunTask first checks NoOverride and the condition. It then writes only when the value differs,
 * through a no-trigger path, a no-lookup path or the plain indexer. With NoModifyAssignedField
 * set, each plug-in also hooks the target field's BindEditing event to refuse manual edits where
 * the value is computed.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn 
{
    /// <summary>
    /// 将表达式的值赋值给当前表的某个字段（带条件）
    /// </summary>
    public class ClientAssignor2_ForTable : BaseTableClientExecutor
    {
        /// <summary>
        /// Optional. When null, RunTask assigns without any test and the edit guard refuses every
        /// manual edit.
        /// </summary>
        private IExpr<bool, IRecContext> _condition;
        /// <summary>
        /// Must be set before activation, because Hook reads its RelFields without a null check and
        /// RunTask evaluates it for the written value.
        /// </summary>
        private IExpr<object, IRecContext> _expr;
        private bool _noOverride;
        /// <summary>
        /// When true, RunTask writes through AssignNoTrig and NoLookUp is ignored.
        /// </summary>
        private bool _noTrig;
        private bool _noLookUp;
        private bool _noModifyAssignedField;
        /// <summary>
        /// Resolved by name from AssignTo when the plug-in is activated; Hook(false) and the edit
        /// guard reuse it.
        /// </summary>
        private MDField _assignToField;
        private string assignTo;

        public IExpr<bool, IRecContext> Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
        public IExpr<object, IRecContext> Expr
        {
            get { return _expr; }
            set { _expr = value; }
        }
        public bool NoOverride
        {
            get { return _noOverride; }
            set { _noOverride = value; }
        }
        public bool NoTrig
        {
            get { return _noTrig; }
            set { _noTrig = value; }
        }
        public bool NoLookUp
        {
            get { return _noLookUp; }
            set { _noLookUp = value; }
        }
        public bool NoModifyAssignedField
        {
            get { return _noModifyAssignedField; }
            set { _noModifyAssignedField = value; }
        }
        protected MDField assignToField
        {
            get { return _assignToField; }
            set { _assignToField = value; }
        }
        public string AssignTo
        {
            get { return assignTo; }
            set { assignTo = value; }
        }

        public ClientAssignor2_ForTable(MDTable owner)
            : base(owner)
        { 
        }
        protected override void Hook(bool active)
        {
            //添加了_expr.RelFields 和 _condition.RelFields的字段，赋完值就退出，不执行这些字段的插件
            if (active)
            {
                // The condition is optional, so null is passed in its place when it is absent;
                // Expr is required.
                MergeTrigFields(_condition == null ? null : _condition.RelFields, _expr.RelFields);
                // Resolved before the BindEditing wiring below, which subscribes on this field.
                assignToField = Table.Fields[AssignTo];
            }

            base.Hook(active);
            if (NoModifyAssignedField)
            {
                // Unsubscribing first keeps a repeated activation from attaching the handler
                // twice; on deactivation only this removal runs.
                assignToField.BindEditing -= new EventHandler<TFieldEditArgs>(m_AssignTo_BindEditing);
                if (active)
                    assignToField.BindEditing += new EventHandler<TFieldEditArgs>(m_AssignTo_BindEditing);
            }
        }

        protected override bool RunTask(object sender, DataRow row, IRecContext e)
        {
            //是否已经有值？
            if (NoOverride)
            {
                // Only a value that TConvert.IsAsNull treats as empty counts as unset; any other
                // existing value makes the task report false without evaluating anything.
                if (!TConvert.IsAsNull(row[assignToField]))
                    return false;
            }

            if (_condition != null)
                if (!_condition.GetValue(sender, e))
                    return false;

            //保存表达式的值
            object value = _expr.GetValue(sender, e);
            // An equal value is not written again, but the method still returns true in that case.
            if (!object.Equals(row[assignToField], value))
            {
                // NoTrig wins over NoLookUp when both are set; each of these branches uses the
                // field's own assign method instead of the row indexer.
                if (NoTrig)
                    assignToField.AssignNoTrig(row, value);
                else if (NoLookUp)
                    assignToField.AssignNoLookup(row, value);
                else
                    row[assignToField] = value;
            }

            // True means the guards passed, whether or not the stored value actually changed.
            return true;
        }
        /// <summary>
        /// Runs when the target field is about to be edited by hand. It cancels the edit with an
        /// error naming the field's title and name, unless the condition is false for this row.
        /// </summary>
        void m_AssignTo_BindEditing(object sender, TFieldEditArgs e)
        {
            if (_condition != null)
            {
                IRecContext ctx = new RecEventContext(e.Row);
                // The bitwise test picks the AsFieldIsReady flag out of a combined TrigPoint. When
                // it is set and any trigger field present in the row is still empty, the handler
                // returns without cancelling, so the manual edit goes through.
                if ((this.TrigPoint & ClientTableHookerPoint.AsFieldIsReady) == ClientTableHookerPoint.AsFieldIsReady)
                    foreach (string trigFieldName in this.TriggerFieldList)
                        if (ctx.HasField(trigFieldName) && TConvert.IsAsNull(ctx[trigFieldName]))
                            return;
                // The condition is evaluated against a context built from the edited row, which
                // mirrors the test RunTask applies before assigning.
                if (_condition.GetValue(sender, ctx))
                {
                    e.Error = string.Format("字段{0} ({1}) 根据其他字段自动计算出来，手工不能修改", assignToField.TDefine.Title, assignToField.TDefine.Name);
                    e.Cancel = true;
                }
            }
            else
            {
                // Without a condition the field counts as always computed, so every manual edit is
                // cancelled.
                e.Error = string.Format("字段{0} ({1}) 根据其他字段自动计算出来，手工不能修改", assignToField.TDefine.Title, assignToField.TDefine.Name);
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// 将表达式的值赋值给当前表的某个字段（带条件）
    /// </summary>
    public class ClientAssignor2_ForField : BaseFieldClientExecutor
    {
        /// <summary>
        /// The field the value is written to: this plug-in's owner, set in the constructor and
        /// again in Activate.
        /// </summary>
        private MDField _assignTo;
        private IExpr<bool, IRecContext> _condition;
        private IExpr<object, IRecContext> _expr;
        private bool _noOverride;
        private bool _noTrig;
        private bool _noLookUp;
        private bool _noModifyAssignedField;

        protected MDField AssignTo
        {
            get { return _assignTo; }
            set { _assignTo = value; }
        }
        public IExpr<bool, IRecContext> Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
        public IExpr<object, IRecContext> Expr
        {
            get { return _expr; }
            set { _expr = value; }
        }
        public bool NoOverride
        {
            get { return _noOverride; }
            set { _noOverride = value; }
        }
        public bool NoTrig
        {
            get { return _noTrig; }
            set { _noTrig = value; }
        }
        public bool NoLookUp
        {
            get { return _noLookUp; }
            set { _noLookUp = value; }
        }
        public bool NoModifyAssignedField
        {
            get { return _noModifyAssignedField; }
            set { _noModifyAssignedField = value; }
        }

        public ClientAssignor2_ForField(MDField owner)
            : base(owner)
        {
            // The owner is the target, so this plug-in writes to the field it is attached to.
            AssignTo = owner;
        }

        protected override void Activate()
        {
            base.Activate();
            AssignTo = Owner;
            // Hook runs after base.Activate and is undone before base.Deactivate, so the
            // BindEditing handler exists only while the base plug-in is active.
            Hook(true);
        }

        protected override void Deactivate()
        {
            Hook(false);
            base.Deactivate();
        }
        protected override void Hook(bool active)
        {
            //添加了_expr.RelFields 和 _condition.RelFields的字段，赋完值就退出，不执行这些字段的插件
            if (active)
                MergeTrigFields(_condition == null ? null : _condition.RelFields, _expr.RelFields);
            base.Hook(active);
            if (NoModifyAssignedField)
            {
                // Removing before adding keeps a single subscription across repeated activation.
                AssignTo.BindEditing -= new EventHandler<TFieldEditArgs>(m_AssignTo_BindEditing);
                if (active)
                    AssignTo.BindEditing += new EventHandler<TFieldEditArgs>(m_AssignTo_BindEditing);
            }
        }

        protected override bool RunTask(object sender, DataRow row, IRecContext e)
        {
            //是否已经有值？
            if (NoOverride)
            {
                // Same rule as the table variant: a value that is not empty ends the task with
                // false.
                if (!TConvert.IsAsNull(row[AssignTo]))
                    return false;
            }

            if (_condition != null)
                if (!_condition.GetValue(sender, e))
                    return false;

            //保存表达式的值
            object value = _expr.GetValue(sender, e);
            if (!object.Equals(row[AssignTo], value))
            {
                if (NoTrig)
                    AssignTo.AssignNoTrig(row, value);
                else if (NoLookUp)
                    AssignTo.AssignNoLookup(row, value);
                else
                    row[AssignTo] = value;
            }

            return true;
        }

        void m_AssignTo_BindEditing(object sender, TFieldEditArgs e)
        {
            // b starts true so that, without a condition, every manual edit is refused; with a
            // condition, its result decides.
            bool b = true;
            if (_condition != null)
            {
                IRecContext ctx = new RecEventContext(e.Row);
                // As in the table variant, an empty trigger field under AsFieldIsReady lets the
                // edit through.
                if ((this.TrigPoint & ClientTableHookerPoint.AsFieldIsReady) == ClientTableHookerPoint.AsFieldIsReady)
                    foreach (string trigFieldName in this.TriggerFieldList)
                        if (ctx.HasField(trigFieldName) && TConvert.IsAsNull(ctx[trigFieldName]))
                            return;
                bool b2 = _condition.GetValue(sender, ctx);
                b = b2;
            }

            if (b)
            {
                // The message names the field by its Caption and ColumnName rather than by its
                // definition's title and name.
                e.Error = string.Format("字段{0} ({1}) 根据其他字段自动计算出来，手工不能修改", AssignTo.Caption, AssignTo.ColumnName);
                e.Cancel = true;
            }
        }

    }
}
