/*
 * Hooks two plugins onto the "Confirm" function of the mdTable_Add entity. The first is a
 * TableCacheRefresh_Func over mdTable and mdField with the Always option. The second is a form
 * opener that shows mdTable.Edit as a child form filtered by the current Table_ID, with the
 * WhenSuccess option. Their first AddPlugin arguments are 23 and 30.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 新表插件__实体客户端
    /// </summary>
    public class mdTable_Add__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 获取宿主名字
        /// </summary>
        public override System.String HostName
        {
            get
            {
                return "mdTable_Add";
            }
        }
        
        /// <summary>
        /// 加载所有插件实例
        /// </summary>
        /// <param name="sender">宿主实体</param>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            Welroren.MDA.Base.MDFunctionClient func = null;
            
            // Each block repeats the lookup; if Confirm is absent, neither plugin is added.
            func = sender.Funcs["Confirm", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.TableCacheRefresh_Func __plugin = new Welroren.MDA.PlugIn.TableCacheRefresh_Func(func);
                __plugin.Owner = func;
                __plugin.TableNames = new string[]{"mdTable","mdField"};
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Always;
                func.AddPlugin(23, __plugin);
            }

            func = sender.Funcs["Confirm", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdTable.Edit";
                // The filter keeps records whose Table_ID equals the @Table_ID value of the record
                // context.
                __plugin.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_ID> = @Table_ID");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.OpenChildForm;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WhenSuccess;
                // NewForm is set to false here, while the mdTable_Dup opener leaves it unset.
                __plugin.NewForm = false;
                func.AddPlugin(30, __plugin);
            }
        }
    }

    /// <summary>
    /// 新表插件__实体客户端工厂
    /// </summary>
    public class F__167881 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            // Host is ignored; one new client is returned per call.
            return new Welroren.MDA.Tools.mdTable_Add__EntityClient();
        }
    }
}
