/*
 * Makes the Password function of mymda_User_Edit open the mymda_UserPassWord form in add-record
 * mode. Before it opens, event1 seeds that form with one row filled from the user selected in the
 * first form.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace MDA.Support
{
    /// <summary>mymda_User_Edit插口</summary>
    public class mymda_User_Edit__EntityClient : PluginSocket_MDEntityClient
    {        
        public override string HostName { get { return "mymda_User_Edit"; } }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region Password#OpenFormForFunc1
            MDFunctionClient mdFunc = sender.Funcs["Password", true];
            if (mdFunc != null)
            {
                OpenFormForFunc1 plugIn = new OpenFormForFunc1(mdFunc);
                plugIn.Owner = mdFunc;
                plugIn.FormName = "mymda_UserPassWord";
                //event1中的自定义业务逻辑
                plugIn.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(event1, "");
                plugIn.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.AddRecord;
                plugIn.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Form;
                mdFunc.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, plugIn, PluginSocketReplaceCode.Replace);
            }
            //#endregion
        }
        ///<summary>设置用户密码前调用的方法。</summary>
        bool event1(object sender, FormOpenPluginContext e)
        {
            // Creates the second form's master row, which TTableHelper.AssignSameFields then fills
            // from the first form's current user row.
            DataRow newRow = e.SecondForm.Entity.MTable.NewRow(true);
            //设置2级form的缺省值
            TTableHelper.AssignSameFields(newRow, e.FirstForm.Entity.MTable.CurrentRecord(true).Row, false);

            e.SecondForm.Entity.MTable.Rows.Add(newRow);
            // Accepts the added row so it is not held as a pending addition when the password form
            // starts.
            e.SecondForm.Entity.MTable.AcceptChanges();
            // Returning true from BeforeOpen follows the handler pattern also used in the section
            // edit socket.
            return true;
        }
    }
}
