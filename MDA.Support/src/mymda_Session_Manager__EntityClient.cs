/*
 * Configures two functions of mymda_Session_Manager. DeleteLog gets its Start_Date parameter from
 * a date prompt in event1. HistoryLog opens the mymda_Session_His form as a first form, with a
 * BeforeOpen that is always true.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace MDA.Support
{
    /// <summary>mymda_Session_Manager插口</summary>
    public class mymda_Session_Manager__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mymda_Session_Manager"; } }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region DeleteLog#FuncParamClient
            MDFunctionClient mdFunc = sender.Funcs["DeleteLog", true];
            if (mdFunc != null)
            {
                FuncParamClient plugIn = new FuncParamClient(mdFunc);
                plugIn.Owner = mdFunc;
                plugIn.Options = FuncExecutorOption.Form;
                // Only Start_Date is supplied by this plugin; its value is whatever event1
                // returns.
                plugIn.ParamName = "Start_Date";
                //Event1中的自定义业务逻辑
                plugIn.ParamValue = new EventExpr<object, FunctionContext>(event1, "");
                mdFunc.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, plugIn, PluginSocketReplaceCode.Replace);
            }
            //#endregion

            //#region HistoryLog#OpenFormForFunc1
            mdFunc = sender.Funcs["HistoryLog", true];
            if (mdFunc != null)
            {
                OpenFormForFunc1 plugIn = new OpenFormForFunc1(mdFunc);
                plugIn.Owner = mdFunc;
                plugIn.FormName = "mymda_Session_His";
                //bool常量
                plugIn.BeforeOpen = new ConstExpr<bool, FormOpenPluginContext>(true);
                plugIn.OpenOptions = FormOpenerOption.FirstForm;
                plugIn.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Form;
                mdFunc.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, plugIn, PluginSocketReplaceCode.Replace);
            }
            //#endregion
        }
        /// <summary>清除Log需要调用的参数exectuor方法</summary>
        object event1(object sender, FunctionContext e)
        {
            // The prompt starts at 90 days before the current moment, and the user can change that
            // date through the ref argument.
            DateTime start_Date = DateTime.Now.AddDays(-90);
            // The prompt asks for the date to clear operation logs up to. It returns the chosen
            // date when GetDate reports true and null otherwise, so a cancelled prompt gives a
            // null Start_Date.
            if (CommonBox.GetDate("清除操作日志到一下日期", ref start_Date))
                return start_Date;
            else
                return null;
        }
    }
}
