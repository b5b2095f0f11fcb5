/*
 * Wires two functions of the mdTicket entity: PassTicket opens the mdTicketProcess_Add form
 * modally after seeding it with one row, and Query gets a QueryPlugIn that reads conditions from
 * the Cond table. PassTicket_BeforeOpen receives both forms, reads the ticket from the first and
 * fills the master table of the second.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Base;
using MSC = System.ComponentModel;
using Welroren.MDA.Utils;

using Welroren.MDA.PlugIn;
using Welroren.MDA.ClientMsg;

namespace Welroren.MDA.Tools
{
/// <summary>
/// 动态加载主机mdTicket的插件
/// </summary>
public class mdTicket__EntityClient : PluginSocket_MDEntityClient
{
    /// <summary>
    /// 插件套接字的主机名称，此名称是主机实例的定义名称，而非类型名称
    /// </summary>
    public override string HostName {
        get { return "mdTicket"; } }
    

    /// <summary>
    /// 装载实体上的关联插件，由框架自动调用
    /// </summary>
    protected override void OnLoadPlugins(MDEntityClient sender) {

        #region ( ----------- Load all Plugin of FUNCS ) 
        #region ( ;;;;;;;;;;;  Functions 'PassTicket' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["PassTicket"];
            if (sourceFunc != null) {
                OpenFormForFunc1 plugin = new OpenFormForFunc1(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.FormName = @"mdTicketProcess_Add";
                plugin.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(PassTicket_BeforeOpen);
                plugin.OpenOptions = FormOpenerOption.Modal;
                plugin.Options = FuncExecutorOption.Internal;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'Query' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["Query"];
            if (sourceFunc != null) {
                QueryPlugIn plugin = new QueryPlugIn(sourceFunc);
                plugin.Owner = sourceFunc;
                // QueryPlugIn takes its conditions from the entity table named Cond.
                plugin.ConditionTableName = @"Cond";
                sourceFunc.AddPlugin(1, plugin);
            }
        }
        #endregion
        #endregion
    }

    #region ( ----------- Plugin of FUNCS) 

    #region ( ;;;;;;;;;;;  Func "PassTicket" )

    /// <summary>
    /// Calls OpenEmpty on the second form's master table before adding one row whose Ticket_Id
    /// comes from the first form's current record and FromUser_ID from the session's Developer_ID.
    /// Returns true, unlike the Run handlers.
    /// </summary>
    bool PassTicket_BeforeOpen(object sender, FormOpenPluginContext e) {
    MDTable detailTable = e.SecondForm.Entity.MTable;
            detailTable.OpenEmpty();
    DataRow row = detailTable.NewRow(true);
            row["Ticket_Id"] = e.FirstForm.Entity.CurrentRecord()["Ticket_Id"].AsInt;
            row["FromUser_ID"] = AppEnv.Current.Session.Developer_ID;
            detailTable.Rows.Add(row);
        return true;
    }

    #endregion


    #endregion

}

/// <summary>
/// Factory returning a new socket on each call; host is not used.
/// </summary>
public class F__16349 : BaseSocketFactory {
    public override object Create(ISocketDefine host) {
        return new mdTicket__EntityClient();
    }
}
}
