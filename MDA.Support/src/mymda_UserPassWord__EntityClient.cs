/*
 * Attaches a check to the Confirm function of mymda_UserPassWord that compares the NewPassword and
 * ConfirmPassword fields of the current record. The options combine checking before storing,
 * storing after running and restarting login.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace MDA.Support
{
    /// <summary>mymda_UserPassWord插口</summary>
    public class mymda_UserPassWord__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mymda_UserPassWord"; } }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region Confirm#FuncClient
            MDFunctionClient mdFunc = sender.Funcs["Confirm", true];
            if (mdFunc != null)
            {
                FuncClient p = new FuncClient(mdFunc);
                p.Owner = mdFunc;
                p.CheckExpr = new EventExpr<bool, IRecContext>(event1, "");
                p.Options = FuncArgsHandleOption.StoreOrCheckTrue | FuncArgsHandleOption.CheckBeforeStore | FuncArgsHandleOption.StoreAfterRun | FuncArgsHandleOption.RestartLogin;
                mdFunc.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, p, PluginSocketReplaceCode.Replace);
            }
            //#endregion
        }

        /// <summary>
        /// Shows a hint and returns true when the two entries differ, and returns false when they
        /// match. The comparison is a case-sensitive string compare, so Abc and abc count as
        /// different.
        /// </summary>
        bool event1(object sender, IRecContext e)
        {
            if (Owner.MTable.CurrentRecord(true)["NewPassword"].AsString != Owner.MTable.CurrentRecord(true)["ConfirmPassword"].AsString)
            {
                HintService.HintInfo("两次输入的密码必须相同，才能修改密码");
                return true;
            }
            return false;
        }
    }
}
