/*
 * Saves the mdTicketProcess_Add entity when its Confirm function runs; this is the host whose form
 * mdTicket's PassTicket opens with a seeded row. OnLoadPlugins registers Confirm_Run as an
 * External executor at slot 1 with Merge.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using MSC = System.ComponentModel;
using Welroren.MDA.Utils;

using Welroren.MDA.PlugIn;
using Welroren.MDA.ClientMsg;

namespace Welroren.MDA.Tools
{
/// <summary>
/// 动态加载主机mdTicketProcess_Add的插件
/// </summary>
public class mdTicketProcess_Add__EntityClient : PluginSocket_MDEntityClient
{
    /// <summary>
    /// 插件套接字的主机名称，此名称是主机实例的定义名称，而非类型名称
    /// </summary>
    public override string HostName {
        get { return "mdTicketProcess_Add"; } }
    
    #region ( ----------- Plugin of FUNCS) 

    #region ( ;;;;;;;;;;;  Func "Confirm" )

    bool Confirm_Run(object sender, FunctionContext e) {
        // ApplyUpdate is called with true, unlike the parameterless call in mdTableInterface_Add,
        // and only when the entity has changes.
        if ((Owner as MDEntityClient).HasChanges()) (Owner as MDEntityClient).ApplyUpdate(true);
        return false;
    }

    #endregion


    #endregion

    /// <summary>
    /// 装载实体上的关联插件，由框架自动调用
    /// </summary>
    protected override void OnLoadPlugins(MDEntityClient sender) {
        #region ( ----------- Load all Plugin of FUNCS ) 
        #region ( ;;;;;;;;;;;  Functions 'Confirm' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["Confirm"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(Confirm_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion
        #endregion
    }

}

/// <summary>
/// Factory the framework calls to get a new socket instance; host is ignored.
/// </summary>
public class F__16350 : BaseSocketFactory {
    public override object Create(ISocketDefine host) {
        return new mdTicketProcess_Add__EntityClient();
    }
}
}
