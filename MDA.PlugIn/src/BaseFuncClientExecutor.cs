using System;

using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 客户端功能的执行者：按 Options 的执行阶段挂到功能的事件上
    /// （Check、PreExecute 而无 AfterExecute，或服务器端功能的 Record: Executing；客户端功能的 Execute: DftExecute；其余: Executed，服务器端功能在其服务器执行之后）
    /// </summary>
    public abstract class BaseFuncClientExecutor : BasePlugin_FunctionClient
    {
        /// <summary>功能执行选项</summary>
        public FuncExecutorOption Options { get; set; }

        public BaseFuncClientExecutor(MDFunctionClient Func)
            : base(Func)
        {
        }

        public BaseFuncClientExecutor(MDFunctionClient Func, FuncExecutorOption Option)
            : base(Func)
        {
            Options = Option;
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

        private void DoConnect(bool active)
        {
            Owner.Executing -= new EventHandler<FunctionContext>(m_Func_Executing);
            Owner.DftExecute -= new EventHandler<FunctionContext>(m_Func_Executing);
            Owner.Executed -= new EventHandler<FunctionContext>(m_Func_Executing);
            if (!active) return;

            // a Record executor of a server function picks what the server call takes (the record a pop-up hands back) before it
            if (((Options & (FuncExecutorOption.Check | FuncExecutorOption.PreExecute)) != 0 && (Options & FuncExecutorOption.AfterExecute) == 0)
                || ((Options & FuncExecutorOption.Record) == FuncExecutorOption.Record && Owner.IsServerSide))
                Owner.Executing += new EventHandler<FunctionContext>(m_Func_Executing);
            else if ((Options & FuncExecutorOption.Execute) == FuncExecutorOption.Execute && !Owner.IsServerSide)
                Owner.DftExecute += new EventHandler<FunctionContext>(m_Func_Executing);
            else
                // after the default execution, which runs the server side of a server function (only while no DftExecute handler
                // stands): what the client does with the server's results (the DataSet of LoadDTable) follows it
                Owner.Executed += new EventHandler<FunctionContext>(m_Func_Executing);
        }

        private void m_Func_Executing(object sender, FunctionContext e)
        {
            if (!e.Cancel)
                DoExecute(sender, e);
        }

        protected abstract void DoExecute(object sender, FunctionContext e);
    }
}
