/*
 * Attaches parameter-collector plugins to the "Update", "Commit" and "Init" functions of the
 * mdSoftware_Edit entity on the client side. The base class hands the host entity to
 * OnLoadPlugins. Each function is looked up by name and, when it is found, gets one
 * FuncParamCollector. That collector uses the FieldVariant parameter type, names the Software_UID
 * field, uses direction All and is limited to the OnlyWhenFormOpen option. The factory at the end
 * builds a fresh client for each Create call.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 版本插件__实体客户端
    /// </summary>
    public class mdSoftware_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 获取宿主名字
        /// </summary>
        public override System.String HostName
        {
            get
            {
                // The returned name is the same string the Update and Commit collectors below use
                // as their TableName.
                return "mdSoftware_Edit";
            }
        }
        
        /// <summary>
        /// 加载所有插件实例
        /// </summary>
        /// <param name="sender">宿主实体</param>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            Welroren.MDA.Base.MDFunctionClient func = null;
            
            // The lookup can yield null and each block is then skipped, so an entity lacking one
            // of these functions just ends up with fewer plugins.
            func = sender.Funcs["Update", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.FuncParamCollector __plugin = new Welroren.MDA.PlugIn.FuncParamCollector(func);
                __plugin.Owner = func;
                __plugin.ParamType = Welroren.MDA.PlugIn.FunctionParamType.FieldVariant;
                __plugin.TableName = "mdSoftware_Edit";
                __plugin.FieldSelector = Welroren.MDA.Base.FieldSelectType.SpecialFields;
                __plugin.FieldNames = new string[]{"Software_UID"};
                __plugin.ParamDirection = Welroren.MDA.Base.ParamDirection.All;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                // All three collectors pass 1 as the first AddPlugin argument.
                func.AddPlugin(1, __plugin);
            }

            // These settings are identical to the Update block; only the function differs.
            func = sender.Funcs["Commit", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.FuncParamCollector __plugin = new Welroren.MDA.PlugIn.FuncParamCollector(func);
                __plugin.Owner = func;
                __plugin.ParamType = Welroren.MDA.PlugIn.FunctionParamType.FieldVariant;
                __plugin.TableName = "mdSoftware_Edit";
                __plugin.FieldSelector = Welroren.MDA.Base.FieldSelectType.SpecialFields;
                __plugin.FieldNames = new string[]{"Software_UID"};
                __plugin.ParamDirection = Welroren.MDA.Base.ParamDirection.All;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(1, __plugin);
            }

            // Unlike the two blocks above, this one sets no TableName and uses the AllControled
            // selector, while FieldNames still names Software_UID.
            func = sender.Funcs["Init", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.FuncParamCollector __plugin = new Welroren.MDA.PlugIn.FuncParamCollector(func);
                __plugin.Owner = func;
                __plugin.ParamType = Welroren.MDA.PlugIn.FunctionParamType.FieldVariant;
                __plugin.FieldSelector = Welroren.MDA.Base.FieldSelectType.AllControled;
                __plugin.FieldNames = new string[]{"Software_UID"};
                __plugin.ParamDirection = Welroren.MDA.Base.ParamDirection.All;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(1, __plugin);
            }
        }
    }

    /// <summary>
    /// 版本插件__实体客户端工厂
    /// </summary>
    public class F__188075 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            // The host argument is not used; every call returns a new instance.
            return new Welroren.MDA.Tools.mdSoftware_Edit__EntityClient();
        }
    }
}
