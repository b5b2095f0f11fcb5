/*
 * Registers plugins for the mdSupportPluginSocket entity: two PluginCodeEditorPlugin instances on
 * its "Recompile" function and two plugins on its "MTable" table. The function or table is looked
 * up again before each registration, and every block is skipped when its lookup returns null. The
 * factory below builds a new client on each call.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 支持接口__实体客户端
    /// </summary>
    public class mdSupportPluginSocket__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 获取宿主名字
        /// </summary>
        public override System.String HostName
        {
            get
            {
                return "mdSupportPluginSocket";
            }
        }
        
        /// <summary>
        /// 加载所有插件实例
        /// </summary>
        /// <param name="sender">宿主实体</param>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            Welroren.MDA.Base.MDFunctionClient func = null;
            
            // Both Recompile blocks attach to the same function. They differ only in IsForClient
            // (true here, false below) and in the first AddPlugin argument, 22 versus 23.
            func = sender.Funcs["Recompile", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.PluginCodeEditorPlugin __plugin = new Welroren.MDA.PlugIn.PluginCodeEditorPlugin(func);
                __plugin.Owner = func;
                __plugin.IsForClient = true;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(22, __plugin);
            }

            func = sender.Funcs["Recompile", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.PluginCodeEditorPlugin __plugin = new Welroren.MDA.PlugIn.PluginCodeEditorPlugin(func);
                __plugin.Owner = func;
                __plugin.IsForClient = false;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(23, __plugin);
            }
            
            MDTable table = null;
            // Both table plugins go on the same MTable with the same first argument 1: first a
            // ModelUpdatorClient, then a TableCacheRefresh_Table.
            table = sender.GetTable("MTable", true);
            if (table != null)
            {
                Welroren.MDA.PlugIn.ModelUpdatorClient __plugin = new Welroren.MDA.PlugIn.ModelUpdatorClient(table);
                __plugin.Owner = table;
                table.AddPlugin(1, __plugin);
            }

            table = sender.GetTable("MTable", true);
            if (table != null)
            {
                Welroren.MDA.PlugIn.TableCacheRefresh_Table __plugin = new Welroren.MDA.PlugIn.TableCacheRefresh_Table(table);
                __plugin.Owner = table;
                // The cache-refresh plugin is handed two table names, mdObject and mdPluginHost.
                __plugin.TableNames = new string[]{"mdObject","mdPluginHost"};
                table.AddPlugin(1, __plugin);
            }
        }
    }

    /// <summary>
    /// 支持接口__实体客户端工厂
    /// </summary>
    public class F__2014555 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            // As with the other factories, host is ignored and a new client is created per call.
            return new Welroren.MDA.Tools.mdSupportPluginSocket__EntityClient();
        }
    }
}
