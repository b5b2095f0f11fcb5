/*
 * Puts a computed value into a named function parameter, and cancels the function when that value
 * is null.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 功能参数 (客户端): 执行时把 ParamValue 的值存入参数 ParamName; 值为空时取消功能。
    /// 未指定执行阶段时在执行前 (Executing) 取值, 参数随服务端功能一起送出
    /// </summary>
    public class FuncParamClient : BaseFuncClientExecutor
    {
        public string ParamName { get; set; }
        public IExpr<object, FunctionContext> ParamValue { get; set; }

        public FuncParamClient(MDFunctionClient owner) : base(owner) { }

        protected override void Activate()
        {
            // The mask covers the five phase flags, and PreExecute is added only when none of them
            // is set. So Options of NoMessage alone becomes NoMessage|PreExecute, while
            // PostExecute stays as given.
            if ((Options & (FuncExecutorOption.Check | FuncExecutorOption.PreExecute | FuncExecutorOption.Execute | FuncExecutorOption.PostExecute | FuncExecutorOption.AfterExecute)) == 0)
                Options |= FuncExecutorOption.PreExecute;
            base.Activate();
        }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            object value = ParamValue == null ? null : ParamValue.GetValue(sender, e);
            // Only null cancels; an empty string is stored like any other value.
            if (value == null)
                e.Cancel = true;
            else
                e.SetValue(ParamName, value);
        }
    }
}
