/*
 * Adds two plugins to the "Confirm" function of the entity client named "mdForm_Dup". One
 * refreshes the cache of five tables: the form, control and command tables plus the plugin and
 * plugin-parameter tables, with BeforeExecute set. The other opens "mdForm.Edit" for the same form
 * ID with the Copy option. The factory below creates the client, and its OnLoadPlugins override
 * adds both plugins.
 */
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.Form;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    public class mdForm_Dup__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get
            {
                return "mdForm_Dup";
            }
        }

        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient __host;
            // Nothing is added when the lookup returns null, so a client without a "Confirm"
            // function gets neither plugin.
            __host = sender.Funcs["Confirm", true];
            if (__host != null)
            {
                TableCacheRefresh_Func __plugin;
                // The list adds "mdPlugin" and "mdPluginParam" to the three form tables that
                // mdForm_Add refreshes.
                __host.AddPlugin(22, __plugin = new TableCacheRefresh_Func(__host)
                {
                    Owner = __host,
                    TableNames = new string[5]
                    {
                        "mdForm",
                        "mdControl",
                        "mdCommand",
                        "mdPlugin",
                        "mdPluginParam"
                    },
                    Options = FuncExecutorOption.BeforeExecute
                });
            }
            __host = sender.Funcs["Confirm", true];
            if (__host != null)
            {
                OpenFormForFunc1 __plugin;
                // This passes the Copy open option, where mdForm_Add passes RefreshMenu. The form
                // name and the Form_ID filter are otherwise the same.
                __host.AddPlugin(30, __plugin = new OpenFormForFunc1(__host)
                {
                    Owner = __host,
                    FormName = "mdForm.Edit",
                    Where = new ConstExpr<string, IRecContext>("<Form_ID>=@Form_ID"),
                    OpenOptions = FormOpenerOption.Copy,
                    Options = FuncExecutorOption.Execute
                });
            }
        }
    }

    public class F__352422 : BaseSocketFactory
    {
        /// <summary>
        /// The host argument is ignored, and each call returns a new mdForm_Dup client.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new mdForm_Dup__EntityClient();
        }
    }
}
