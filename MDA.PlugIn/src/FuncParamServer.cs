/*
 * Fills one named parameter of a function call: DoExecute evaluates ParamValue against the
 * function context and stores the result in e[ParamName].Value.
 */
using System.Data;
using System.Data.OleDb;

//Add
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;
using Welroren.MDA.PlugIn;


namespace Welroren.MDA.PlugIn
{
    public class FuncParamServer : BaseFuncServerExecutor,IPlugin<MDFunctionAdapter>
    {
        public FuncParamServer(MDFunctionAdapter owner) : base(owner) { }
        private IExpr<object, FunctionContext> paramValue;
        private string paramName;
        /// <summary>
        /// 取值参数表达式
        /// </summary>
        public IExpr<object, FunctionContext> ParamValue
        {
            get { return paramValue; }
            set
            {
                paramValue = value;
            }
        }

        /// <summary>
        /// 为待赋值的参数名称
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set
            {
                paramName = value;
            }
        }


        #region BaseFuncExecutor override

        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;

            object p;
            // An already cancelled call is left alone; a missing expression or a null result
            // cancels the call instead of assigning null.
            p = ParamValue == null ?null:ParamValue.GetValue(sender, e);

            if (p == null)
            {
                e.Cancel = true;
            }

            else e[ParamName].Value = p;
        }

        #endregion

    }
}
