/*
 * Writes Expression's value into the owner field when Condition holds or is unset. This happens on
 * new rows and, for existing rows, whenever another field of the same table changes. Options
 * choose which of these apply, and with no option set both do. DoConnect hooks the table and the
 * sibling fields on activation and unhooks them on deactivation.
 */
using System;
using System.Data;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 字段默认值: 条件成立时把表达式的值赋给字段. 新行 (OnInsert, Trigger, OnlyUseWhenEmpty: 只在字段为空时)
    /// 与已有行的其他字段被修改时 (OnUpdate) 各按选项赋值; 未给选项时两者都赋 (如修改人、修改时间)
    /// </summary>
    public class TFieldDefaultValuePlugin : BasePlugin_Field
    {
        public IExpr<bool, IRecContext> Condition { get; set; }
        public IExpr<object, IRecContext> Expression { get; set; }
        public AssignorOption Options { get; set; }

        public TFieldDefaultValuePlugin(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            DoConnect(true);
        }

        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }

        /// <summary>
        /// Detaches first so a repeated activation never subscribes twice. The owner field itself
        /// is not watched.
        /// </summary>
        private void DoConnect(bool active)
        {
            Owner.Table.BindNewRow -= Table_BindNewRow;
            foreach (MDField field in Owner.Table.Fields)
                if (field != Owner)
                    field.Changed -= Field_Changed;
            if (!active)
                return;
            Owner.Table.BindNewRow += Table_BindNewRow;
            foreach (MDField field in Owner.Table.Fields)
                if (field != Owner)
                    field.Changed += Field_Changed;
        }

        /// <summary>
        /// True only when every bit of option is set; for example, with Options =
        /// OnInsert|OnUpdate, Has(OnUpdate) is true.
        /// </summary>
        private bool Has(AssignorOption option)
        {
            return (Options & option) == option;
        }

        /// <summary>
        /// OnlyUseWhenEmpty is consulted only when none of 0, OnInsert or Trigger matched, and it
        /// assigns only if the field is null.
        /// </summary>
        private void Table_BindNewRow(object sender, TRowArgs e)
        {
            if (Options == 0 || Has(AssignorOption.OnInsert) || Has(AssignorOption.Trigger))
                Assign(e.Row);
            else if (Has(AssignorOption.OnlyUseWhenEmpty) && Owner.IsNull(e.Row))
                Assign(e.Row);
        }

        private void Field_Changed(object sender, TFieldChangeArgs e)
        {
            // Added and Detached rows are skipped, so new rows are filled only through BindNewRow.
            if (e.Row.RowState != DataRowState.Added && e.Row.RowState != DataRowState.Detached && (Options == 0 || Has(AssignorOption.OnUpdate)))
                Assign(e.Row);
        }

        /// <summary>
        /// Nothing is written when Expression is null or Condition is false. A null result is
        /// stored as DBNull.Value.
        /// </summary>
        private void Assign(DataRow row)
        {
            IRecContext rec = new FieldEventContext(row, Owner, row[Owner]);
            if (Expression == null || (Condition != null && !Condition.GetValue(this, rec)))
                return;
            object value = Expression.GetValue(this, rec);
            Owner.AssignNoTrig(row, value ?? DBNull.Value);
        }
    }
}
