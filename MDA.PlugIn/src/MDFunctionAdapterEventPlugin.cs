/*
 * Runs a configured boolean expression on one chosen event of the owning function adapter and
 * stores the result as that event's cancel flag. Activation calls DoConnect, which detaches all
 * five handlers and then attaches the one handler picked by EventType. Deactivation calls
 * DoConnect with false, which only detaches. Every handler goes through ExecuteExpress, so the
 * event type changes only when the expression runs. EventType is read only while connecting, so it
 * must be set before activation.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 函数适配器扩展插件
    /// </summary>
    public class MDFunctionAdapterEventPlugin : BasePlugin_FunctionAdapter
    {
        private IExpr<bool, FunctionContext> m_Event;
        public IExpr<bool, FunctionContext> Event
        {
            get { return m_Event; }
            set { m_Event = value; }
        }

        private MDFunctionAdapterEventType m_EventType;
        public MDFunctionAdapterEventType EventType
        {
            get { return m_EventType; }
            set { m_EventType = value; }
        }


        public MDFunctionAdapterEventPlugin(MDFunctionAdapter? sender)
            : base(sender)
        {

        }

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
        /// All five handlers are removed first, so a repeated mount never subscribes twice and a
        /// changed EventType leaves no handler on the old event. Removing a delegate that is not
        /// subscribed leaves a delegate-backed event unchanged.
        /// </summary>
        private void DoConnect(bool IsMount)
        {
            Owner.AfterExecuted -= new EventHandler<FunctionContext>(Func_AfterExecuted);
            Owner.Checking      -= new EventHandler<FunctionContext>(Func_Checking);
            Owner.DftExecute    -= new EventHandler<FunctionContext>(Func_DftExecute);
            Owner.Executed      -= new EventHandler<FunctionContext>(Func_Executed);
            Owner.Executing     -= new EventHandler<FunctionContext>(Func_Executing);

            if (!IsMount) return;
            // A value outside these five cases attaches nothing, so the expression never runs.
            switch(EventType)
            {
                case MDFunctionAdapterEventType.AfterExecuted:
                    Owner.AfterExecuted += new EventHandler<FunctionContext>(Func_AfterExecuted);
                    break;
                case MDFunctionAdapterEventType.Checking:
                    Owner.Checking += new EventHandler<FunctionContext>(Func_Checking);
                    break;
                case MDFunctionAdapterEventType.DftExecute:
                    Owner.DftExecute += new EventHandler<FunctionContext>(Func_DftExecute);
                    break;
                case MDFunctionAdapterEventType.Executed:
                    Owner.Executed += new EventHandler<FunctionContext>(Func_Executed);
                    break;
                case MDFunctionAdapterEventType.Executing:
                    Owner.Executing += new EventHandler<FunctionContext>(Func_Executing);
                    break;
            }
        }

        private void ExecuteExpress(FunctionContext e)
        {
            // Once an earlier handler has cancelled, the expression is not run again, so a later
            // false result cannot clear the cancellation.
            if (e.Cancel) return;
            // A true result cancels. For example, an expression that returns true on Checking
            // leaves e.Cancel set to true.
            e.Cancel = Event.GetValue(Owner, e);
        }

        private void Func_Executing(object? sender, FunctionContext e)
        {
            ExecuteExpress(e);
        }

        private void Func_Executed(object? sender, FunctionContext e)
        {
            ExecuteExpress(e);
        }

        private void Func_DftExecute(object? sender, FunctionContext e)
        {
            ExecuteExpress(e);
        }

        private void Func_Checking(object? sender, FunctionContext e)
        {
            ExecuteExpress(e);
        }

        private void Func_AfterExecuted(object? sender, FunctionContext e)
        {
            ExecuteExpress(e);
        }
    }
}
