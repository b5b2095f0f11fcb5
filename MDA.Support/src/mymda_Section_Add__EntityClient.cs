/*
 * Hooks the Confirm function of mymda_Section_Add with a client executor set to Restart_Login. Its
 * run step tells the user the section was added and that switching to it needs a new login.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;

namespace MDA.Support
{
    /// <summary>mymda_Section_Add插口</summary>
    public class mymda_Section_Add__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mymda_Section_Add"; } }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region Confirm#FuncClientExecutor
            MDFunctionClient mdFunc = sender.Funcs["Confirm", true];
            if (mdFunc != null)
            {
                FuncClientExecutor plugIn = new FuncClientExecutor(mdFunc);
                plugIn.Owner = mdFunc;
                //event1中的自定义业务逻辑
                plugIn.RunExpr = new EventExpr<bool, FunctionContext>(event1, "");
                plugIn.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Restart_Login;
                mdFunc.AddPlugin(2, plugIn, PluginSocketReplaceCode.Replace);
            }
            //#endregion
        }
        ///<summary>确定后提示成功</summary>
        bool event1(object sender, FunctionContext e)
        {
            // Shows the message and returns false; the message says to log in again in order to
            // switch sections.
            MessageService.ShowMessage("分区增加成功，如果需要切换分区，请重新登陆。");
            return false;
        }
    }
}
