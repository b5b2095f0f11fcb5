/*
 * Replaces a field's displayed text with an expression result on rows where a condition expression
 * holds. Activate subscribes the handler to the owner's FieldValueFormating event, and Deactivate
 * removes it. For each formatted row, the handler builds a record context and evaluates Condition.
 * Only when Condition holds does it evaluate DisplayText and mark the event as applied.
 */
using System;
using System.Drawing;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class FieldGetRowTextPlugin : BasePlugin_Field
    {
        private IExpr<object, IRecContext> Color;

        private IExpr<string, IRecContext> displayText;

        private IExpr<bool, IRecContext> condition;

        private bool IsEditUseOrgValue = false;
        
        /// <summary>
        /// 定制新的显示文本
        /// </summary>
        public IExpr<string, IRecContext> DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }

        /// <summary>
        /// 条件结果
        /// </summary>
        public IExpr<bool, IRecContext> Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public FieldGetRowTextPlugin(MDField owner)
            : base(owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            // Removing before adding means a repeated Activate still leaves a single subscription.
            base.Owner.FieldValueFormating -= this.FOwner_GettingRowText;
            base.Owner.FieldValueFormating += this.FOwner_GettingRowText;
        }

        private void FOwner_GettingRowText(object sender, FieldFormatValueEventArgs e)
        {
            // Without a row there is no record context for the expressions, so the value keeps its
            // default formatting.
            if (e.Row == null)
                return;

            // When IsEditUseOrgValue is set, only the grid gets the replaced text, and any other
            // sender keeps the original value.
            if (!(e.Sender is Forms.MDGridControl) && IsEditUseOrgValue)
                return; 

            // Detaching during evaluation stops formatting raised inside the expressions from
            // re-entering this handler, and the finally block reattaches it even if an expression
            // throws.
            Owner.FieldValueFormating -= this.FOwner_GettingRowText;
            try
            {
                IRecContext context = new RecEventContext(e.Row);
                // Condition and DisplayText must both be assigned before a row is formatted, since
                // both are called directly.
                bool passed = Condition.GetValue(sender, context);
                if (passed)
                {
                    e.DisplayValue = this.DisplayText.GetValue(sender, context);
                    // Applied is set only on this path, so rows failing the condition come back
                    // unchanged.
                    e.Applied = true; 
                }
            }
            finally
            {
                Owner.FieldValueFormating += this.FOwner_GettingRowText;
            }
        }

        private void FOwner_GettingColor(object sender, TDataColorArgs e)
        {
            if (((TRowArgs)e).Row == null)
                return;

            Owner.GettingColor -= new EventHandler<TDataColorArgs>(FOwner_GettingColor);
            try
            {
                IRecContext context = new RecEventContext(((TRowArgs)e).Row);
                bool passed = Condition.GetValue(sender, context);
                if (passed)
                {
                    if (Color != null) e.ForeColor = (System.Drawing.Color)Color.GetValue(sender, context); 
                    System.Drawing.Color bkColor = e.ForeColor;
                    System.Drawing.Color bg = System.Drawing.Color.Transparent; 
                    if (Owner.GetColor(((TRowArgs)e).Row, ref bkColor, ref bg))
                        e.BackColor = bg;
                    e.Applied = passed; 
                }
            }
            finally {
                Owner.GettingColor += new EventHandler<TDataColorArgs>(FOwner_GettingColor);
            }
        }

        protected override void Deactivate()
        {
            // This unsubscribes the same handler that Activate added, so the field stops replacing
            // text.
            this.Owner.FieldValueFormating -= this.FOwner_GettingRowText;
            base.Deactivate();
        }
    }
}
