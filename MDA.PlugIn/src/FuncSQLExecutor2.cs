/*
 * Attaches a function adapter plug-in to at most one stage event of its owning function and runs a
 * subclass's DoExecute there. Activate connects after the base activation and Deactivate
 * disconnects before the base deactivation, so the handler is attached only while the plug-in is
 * active. Options picks the stage: the first matching flag in the order Check, PreExecute,
 * Execute, PostExecute, AfterExecute wins. FuncSQLExecutor2 builds an SQLChecker2 on activation
 * and hands each function context to it, so the SQL check outcome lands in the context's error
 * list.
 */
using System;

using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>功能适配器的执行者</summary>
    public abstract class BaseFuncServerExecutor : MDA.Base.BasePlugin_FunctionAdapter
    {
        /// <summary>功能执行选项</summary>
        public FuncExecutorOption Options { get; set; }

        // 构造函数

        /// <summary>构造函数</summary>
        public BaseFuncServerExecutor(MDA.Base.MDFunctionAdapter Func)
            : base(Func)
        {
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
            // All five detachments run before any attach. Calling DoConnect(true) twice therefore
            // never subscribes the handler twice, and DoConnect(false) clears whichever stage was
            // chosen. Removing a delegate that was never attached does nothing.
            base.Owner.Checking -= new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
            base.Owner.Executing -= new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
            base.Owner.Executed -= new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
            base.Owner.DftExecute -= new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
            base.Owner.AfterExecuted -= new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);

            if (active)
            {
                // Only one event gets the handler even if several flags are set: with Check and
                // Execute both set, only Checking is used. If none of the five flags is set,
                // nothing is attached.
                if ((Options & FuncExecutorOption.Check) == FuncExecutorOption.Check)
                    base.Owner.Checking += new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
                else if ((Options & FuncExecutorOption.PreExecute) == FuncExecutorOption.PreExecute)
                    base.Owner.Executing += new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
                else if ((Options & FuncExecutorOption.Execute) == FuncExecutorOption.Execute)
                    base.Owner.DftExecute += new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
                else if ((Options & FuncExecutorOption.PostExecute) == FuncExecutorOption.PostExecute)
                    base.Owner.Executed += new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
                else if ((Options & FuncExecutorOption.AfterExecute) == FuncExecutorOption.AfterExecute)
                    base.Owner.AfterExecuted += new EventHandler<MDA.Base.FunctionContext>(m_Func_Executing);
            }
        }
        // 编辑检查
        private void m_Func_Executing(object sender, MDA.Base.FunctionContext e)
        {
            // A context already cancelled by an earlier handler of the same event is skipped.
            if (!e.Cancel)
                DoExecute(sender, e);
        }

        // 标准检查
        protected abstract void DoExecute(object sender, MDA.Base.FunctionContext e);

        internal static ErrorLevel GetErrorLevel(FuncExecutorOption Options)
        {
            // ResultNeedConfirm is tested first, so options carrying both ResultNeedConfirm and
            // ResultJustHint map to DataInvalid; with neither flag the level is Unknown.
            if ((Options & FuncExecutorOption.ResultNeedConfirm) == FuncExecutorOption.ResultNeedConfirm) return ErrorLevel.DataInvalid;
            if ((Options & FuncExecutorOption.ResultJustHint) == FuncExecutorOption.ResultJustHint) return ErrorLevel.Fit;
            return ErrorLevel.Unknown;
        }
    }

    /// <summary>用SQL进行数据检查的适配器</summary>
    public class FuncSQLExecutor2 : BaseFuncServerExecutor
    {
        /// <summary>操作的检查器</summary>
        internal SQLChecker2<FunctionContext> Executer { get; private set; }

        /// <summary>要执行的SQL</summary>
        public IExpr<string, FunctionContext> SQLExpr { get; set; }

        /// <summary>检查不符合时的提示信息文本</summary>
        public IExpr<string, IRecContext> MsgExpr { get; set; }

        /// <summary><see cref="SQLExpr"/>返回值的检查类型</summary>
        public DBOpenType SQLOpenType { get; set; }

        /// <summary>检查结果的错误级别</summary>
        public ErrorLevel ErrorLevel { get; set; }

        public FuncSQLExecutor2(MDFunctionAdapter owner)
            : base(owner)
        { }

        protected override void Activate()
        {
            base.Activate();
            // The checker captures SQLExpr, MsgExpr, SQLOpenType and ErrorLevel as they are at
            // activation; later changes to these properties take effect only after the next
            // activation.
            this.Executer = new SQLChecker2<FunctionContext>(base.Owner.Entity, SQLExpr, MsgExpr, SQLOpenType, ErrorLevel);
        }
        protected override void Deactivate()
        {
            if (Executer != null)
            {
                Executer.Dispose();
                Executer = null;
            }
            base.Deactivate();
        }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            // The function context serves both as the context for evaluating the SQL expression
            // and as the record context passed on to the error helper.
            this.Executer.GetValue(sender, e,e,e.Errors);
        }
    }
}
