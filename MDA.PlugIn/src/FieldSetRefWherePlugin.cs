/*
 * While reference lookups run for this field, evaluates Where for the current row and ANDs the
 * result into the lookup condition.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 参照条件: 查找本字段的参照记录时, 加上 Where 按当前记录算出的条件 (@字段 以当前记录的值代入)
    /// </summary>
    public class FieldSetRefWherePlugin : BasePlugin_Field
    {
        public IExpr<string, IRecContext> Where { get; set; }

        public FieldSetRefWherePlugin(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.GettingRefCondition -= Owner_GettingRefCondition;
            Owner.GettingRefCondition += Owner_GettingRefCondition;
        }

        protected override void Deactivate()
        {
            Owner.GettingRefCondition -= Owner_GettingRefCondition;
            base.Deactivate();
        }

        private void Owner_GettingRefCondition(object sender, TFieldRefConditionArgs e)
        {
            // With no Where expression or no current row, the lookup is left unchanged.
            if (Where == null || e.Row == null)
                return;
            // The context carries the row, this field and its current value.
            IRecContext rec = new FieldEventContext(e.Row, Owner, e.Row[Owner]);
            // @field references in the evaluated text are filled in with the current record's
            // values. An empty result adds nothing.
            string where = DBHelper.BindSqlString(Where.GetValue(this, rec), rec);
            if (string.IsNullOrEmpty(where))
                return;
            // A condition is created when none exists yet, so the SQL always has somewhere to go.
            if (e.Condition == null)
                e.Condition = new TWhereInfo();
            // The new text is joined with AND to any condition set earlier.
            e.Condition.AddSql(TWhereItemOperator.And, where);
        }
    }
}
