using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 功能参数 (客户端): 执行时把 ParamValue 的值存入参数 ParamName; 值为空时取消功能
    /// </summary>
    public class FuncParamClient : BaseFuncClientExecutor
    {
        public string ParamName { get; set; }
        public IExpr<object, FunctionContext> ParamValue { get; set; }

        public FuncParamClient(MDFunctionClient owner) : base(owner) { }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            object value = ParamValue == null ? null : ParamValue.GetValue(sender, e);
            if (value == null)
                e.Cancel = true;
            else
                e.SetValue(ParamName, value);
        }
    }
}
