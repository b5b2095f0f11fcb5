/*
 * Fills the detail table of the mdTableInterface_Add entity from a function's result and saves the
 * entity on confirm, with cache-refresh plugins attached. Setting FromTable_ID on the
 * mdTableInterface_Add table triggers the LoadDTable function after the set, and LoadDTable_Run
 * rebuilds the detail rows from the first table of the function's DataSet. Confirm carries two
 * plugins: the executor that applies pending updates and a TableCacheRefresh_Func listing four
 * table names. The table itself also gets a TableCacheRefresh_Table for mdTable and mdField.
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
/// 动态加载主机mdTableInterface_Add的插件
/// </summary>
public class mdTableInterface_Add__EntityClient : PluginSocket_MDEntityClient
{
    /// <summary>
    /// 插件套接字的主机名称，此名称是主机实例的定义名称，而非类型名称
    /// </summary>
    public override string HostName {
        get { return "mdTableInterface_Add"; } }
    
    #region ( ----------- Plugin of FUNCS) 

    #region ( ;;;;;;;;;;;  Func "LoadDTable" )

    /// <summary>
    /// Rows are cleared first, so setting FromTable_ID again replaces the detail rows instead of
    /// adding to them; an empty first result table leaves the detail table empty, and a DataSet
    /// with no tables makes Tables[0] throw.
    /// </summary>
    bool LoadDTable_Run(object sender, FunctionContext e) {
            (Owner as MDEntityClient).DTable.Rows.Clear();
    MDField fromFieldField= (Owner as MDEntityClient).DTable.GetField("FromField_ID");
    DataSet data = e.DataSet;foreach(DataRow row in data.Tables[0].Rows){
    DataRow r = (Owner as MDEntityClient).DTable.NewRow(true);
           // Each new row is linked to the master's current TableInterface_id.
           r["TableInterface_id"] = (Owner as MDEntityClient).MTable.CurrentRecord()["TableInterface_id"].AsInt;
            // FromField_ID is set through the field's AssignNoTrig, while the other columns use
            // the row indexer.
            r["FromTable_ID"]=row["FromTable_ID"];fromFieldField.AssignNoTrig(r, row["FromField_ID"]);
           r["FromField_No"] = row["FromField_No"];
           r["Table_ID"] = row["Table_ID"];
           r["Field_ID"] = row["Field_ID"];
           (Owner as MDEntityClient).DTable.Rows.Add(r);    }
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "Confirm" )

    /// <summary>
    /// ApplyUpdate runs only when the entity reports changes; otherwise the function does nothing.
    /// </summary>
    bool Confirm_Run(object sender, FunctionContext e) {
        if ((Owner as MDEntityClient).HasChanges()) {(Owner as MDEntityClient).ApplyUpdate();}
        return false;
    }

    #endregion


    #endregion


    #region ( ----------- Plugin of INTERFACES) 
    #endregion

    /// <summary>
    /// 装载实体上的关联插件，由框架自动调用
    /// </summary>
    protected override void OnLoadPlugins(MDEntityClient sender) {

        #region ( ----------- Load all Plugin of INTERFACES ) 
        #endregion

        #region ( ----------- Load all Plugin of TABLES ) 
        #region ( ;;;;;;;;;;;  Table 'mdTableInterface_Add' ) 
        // Both table blocks look up the same mdTableInterface_Add table and add separate plugins
        // to it, at slots 1 and 3.
        if (true) {
            MDTable sourceObj = sender.GetTable("mdTableInterface_Add");
            if (sourceObj != null) {
                FieldChangeTrigFunction plugin = new FieldChangeTrigFunction(sourceObj);
                plugin.Owner = sourceObj;
                // Links the FromTable_ID change to the LoadDTable function registered below, by
                // name.
                plugin.FuncName = @"LoadDTable";
                plugin.TrigPoint = ClientTableHookerPoint.AfterSet ;
                plugin.TriggerFields = new string[] { @"FromTable_ID" };
                sourceObj.AddPlugin(1, plugin);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Table 'mdTableInterface_Add' ) 
        if (true) {
            MDTable sourceObj = sender.GetTable("mdTableInterface_Add");
            if (sourceObj != null) {
                TableCacheRefresh_Table plugin = new TableCacheRefresh_Table(sourceObj);
                plugin.Owner = sourceObj;
                plugin.TableNames = new string[] { "mdTable", "mdField" };
                sourceObj.AddPlugin(3, plugin);
            }
        }
        #endregion
        #endregion

        #region ( ----------- Load all Plugin of FUNCS ) 
        #region ( ;;;;;;;;;;;  Functions 'LoadDTable' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["LoadDTable"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(LoadDTable_Run);
                plugin.Options = FuncExecutorOption.External;
                // Registered at slot 3, while the Confirm executor in this file uses slot 1.
                sourceFunc.AddPlugin(3, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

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

        #region ( ;;;;;;;;;;;  Functions 'Confirm' ) 
        // A second plugin on Confirm, at slot 2 with Internal options, alongside the slot 1
        // executor; its table list is wider than the table-level plugin's.
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["Confirm"];
            if (sourceFunc != null) {
                TableCacheRefresh_Func plugin = new TableCacheRefresh_Func(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.TableNames = new string[] { "mdTable", "mdField", "mdTableInterface", "mdTableInterfaceField" };
                plugin.Options = FuncExecutorOption.Internal;
                sourceFunc.AddPlugin(2, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion
        #endregion
    }

}

public class F__310299 : BaseSocketFactory {
    public override object Create(ISocketDefine host) {
        return new mdTableInterface_Add__EntityClient();
    }
}
}
