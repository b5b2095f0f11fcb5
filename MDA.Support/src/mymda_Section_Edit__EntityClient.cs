/*
 * Makes the Insert function of mymda_Section_Edit open the mymda_Section_Add form in add-record
 * mode. Before the form opens, event1 seeds the new record with the section selected in the first
 * form.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using System.Data;

namespace MDA.Support
{
    /// <summary>mymda_Section_Edit插口</summary>
    public class mymda_Section_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mymda_Section_Edit"; } }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region Insert#OpenFormForFunc1
            MDFunctionClient mdFunc = sender.Funcs["Insert", true];
            if (mdFunc != null)
            {
                OpenFormForFunc1 plugIn = new OpenFormForFunc1(mdFunc);
                plugIn.Owner = mdFunc;
                plugIn.FormName = "mymda_Section_Add";
                //Event1中的业务逻辑
                plugIn.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(event1, "");
                plugIn.OpenOptions = FormOpenerOption.AddRecord;
                plugIn.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Form;
                mdFunc.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, plugIn, PluginSocketReplaceCode.Replace);
            }
            //#endregion
        }
        /// <summary>Event1前处理的方法</summary>
        bool event1(object sender, FormOpenPluginContext e)
        {
            // Marks the function context as done before filling the second form, then creates one
            // new master row there.
            e.FunctionContext.IsDone = true;
            DataRow newRow = e.SecondForm.Entity.MTable.NewRow(true);
            // FromSection_ID is taken from the Section_ID of the opening form's current record;
            // for example, with section 3 selected the new row starts with FromSection_ID 3.
            newRow["FromSection_ID"] = e.FirstForm.Entity.MTable.CurrentRecord(true)["Section_ID"].AsInt;

            e.SecondForm.Entity.MTable.Rows.Add(newRow);
            return true;
        }
    }
}
