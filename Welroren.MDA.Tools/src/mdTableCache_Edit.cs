/*
 * Binds the functions of the mdTableCache_Edit entity to handlers that call DBCacheService, and
 * fills display columns of the mymda_TableCache table from the service's per-table status.
 * OnLoadPlugins, called by the framework, looks up the table and each named function on the entity
 * and, when found, registers the matching handler; a name the entity lacks is skipped without
 * error. The row-level handlers read Table_Name or KeepSeconds either from the entity's current
 * record or by walking the default source from its current position. F__281992 is the factory that
 * creates this socket.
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
/// 动态加载主机mdTableCache_Edit的插件
/// </summary>
public class mdTableCache_Edit__EntityClient : PluginSocket_MDEntityClient
{
    /// <summary>
    /// 插件套接字的主机名称，此名称是主机实例的定义名称，而非类型名称
    /// </summary>
    public override string HostName {
        get { return "mdTableCache_Edit"; } }
    
    #region ( ----------- Plugin of FUNCS) 

    #region ( ;;;;;;;;;;;  Func "RemoveAllCache" )

    /// <summary>
    /// Calls SetStale with no table name and returns false, as every Run handler here does except
    /// CheckCanCache_Run.
    /// </summary>
    bool RemoveAllCache_Run(object sender, FunctionContext e) {
            DBCacheService.SetStale();
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "RemoveCache" )

    /// <summary>
    /// Takes the table name from the entity's current record, so the function acts on whichever row
    /// the cursor is on; if Owner is not an MDEntityClient the cast yields null and the call
    /// throws.
    /// </summary>
    bool RemoveCache_Run(object sender, FunctionContext e) {
    RecEventContext self = (Owner as MDEntityClient).CurrentRecord();
    string tableName = TConvert.ToString(self.Row["table_name"]);
            DBCacheService.SetStale(tableName);
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "Refresh" )

    /// <summary>
    /// Calls Reload alone, without the Refresh call that RefreshAll_Run and RefreshCurrentTable_Run
    /// make before it.
    /// </summary>
    bool Refresh_Run(object sender, FunctionContext e) {
            DBCacheService.Reload();
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "RefreshAll" )

    /// <summary>
    /// Calls Refresh with no argument and then Reload, in that order; the per-table variants below
    /// keep the same Refresh-then-Reload sequence.
    /// </summary>
    bool RefreshAll_Run(object sender, FunctionContext e) {
            DBCacheService.Refresh();DBCacheService.Reload();
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "RefreshCurrentTable" )

    /// <summary>
    /// Refreshes only the table named on the current record, then reloads once.
    /// </summary>
    bool RefreshCurrentTable_Run(object sender, FunctionContext e) {
    DataRow row = (Owner as MDEntityClient).CurrentRecord().Row;
    string tableName= TConvert.ToString(row["Table_Name"]);
            DBCacheService.Refresh(tableName);
    DBCacheService.Reload();
        return false;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "RefreshCurrentNext" )

    /// <summary>
    /// Walks rows from the current position to the end, refreshing each table whose KeepSeconds is
    /// non-zero, and calls Reload once after the loop rather than once per table.
    /// </summary>
    bool RefreshCurrentNext_Run(object sender, FunctionContext e) {
    int index = Owner.MTable.DefaultSource.Position;
        for(; index < Owner.MTable.DefaultSource.Count; index++){
            // Position is set from index on every pass, so the row read is fixed by index; the
            // MoveNext after a refresh moves the cursor, but the next pass sets it again. With
            // Position 2 and Count 5, rows 2, 3 and 4 are each read once.
            Owner.MTable.DefaultSource.Position = index;
    // Rows whose KeepSeconds converts to 0 are passed over without a refresh.
    int second = TConvert.ToInt(Owner.MTable.DefaultSource.Row["KeepSeconds"]);
            if (second != 0){                string tableName= TConvert.ToString(Owner.MTable.DefaultSource.Row["Table_Name"]);
                DBCacheService.Refresh(tableName);
                Owner.MTable.DefaultSource.MoveNext();
            }
        }
    // Runs even when no row qualified or the position was already at the end.
    DBCacheService.Reload();
        return false;
    }

    #endregion


    #region ( ;;;;;;;;;;;  Func "CheckCanCache" )

    /// <summary>
    /// From the current position to the end, writes a Remark on every row whose table
    /// DBCacheService.CanCache rejects; rows that pass keep whatever Remark they had. Unlike the
    /// other handlers it returns true.
    /// </summary>
    bool CheckCanCache_Run(object sender, FunctionContext e) {
    int index = Owner.MTable.DefaultSource.Position;
        for(; index < Owner.MTable.DefaultSource.Count; index++){
            // Each pass moves the source cursor, so if any row was visited the cursor ends on the
            // last row.
            Owner.MTable.DefaultSource.Position = index;
    DataRow row=Owner.MTable.DefaultSource.Row;
    int id= TConvert.ToInt(row["Table_ID"]);
    string tableName= TConvert.ToString(row["Table_Name"]);
            if(!DBCacheService.CanCache(tableName))
                row["Remark"]="不能缓存";
        }
        return true;
    }

    #endregion

    #region ( ;;;;;;;;;;;  Func "MakeStandardDB" )

    bool MakeStandardDB_Run(object sender, FunctionContext e) {
            DBCacheService.MakeEmptyCacheDB();
        return false;
    }

    #endregion


    #endregion


    #region ( ----------- Plugin of TABLES) 
    #region ( ;;;;;;;;;;;  Table "mymda_TableCache" )
    /// <summary>
    /// 表字段事件
    /// </summary>
    bool TableCache_Event(object sender, object e) {
        // Runs for the row-changed, column-changed and other events registered in OnLoadPlugins; e
        // must be a TMergingDataArgs, otherwise e2 is null and reading e2.Table throws.
        TMergingDataArgs e2 = (e as TMergingDataArgs);
        foreach (DataRow row in e2.Table.Rows) {
            int tableId = TConvert.ToInt(row["Table_ID"]);
            string tableName = TConvert.ToString(row["Table_Name"]);
            // Status is looked up by Table_ID; rows with no status entry keep their
            // NextRefreshTime and ExpiryTime values unchanged.
            TableCacheStatus obj = DBCacheService.GetItem(tableId);
            if (obj != null) {
            TimeSpan remain = obj.NextRefreshTime - DateTime.Now;
                // The F format gives the full date and long time pattern of the current culture.
                row["NextRefreshTime"] = obj.NextRefreshTime.ToString("F");
                // The cast truncates seconds: 90.7 s remaining shows 90秒后, and 0.4 s still counts
                // as remaining and shows 0秒后; zero or negative remaining time shows 已过期.
                if (remain.TotalMilliseconds > 0)
                    row["ExpiryTime"] = string.Format("{0}秒后", (long)remain.TotalSeconds);
                else
                    row["ExpiryTime"] = "已过期";
            }
        }
        // Commits the written display values so they do not stay as pending changes; any other
        // pending edits in the table are committed as well.
        e2.Table.AcceptChanges();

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
        #region ( ;;;;;;;;;;;  Table 'mymda_TableCache' ) 
        // if (true) only gives each block its own scope so sourceObj and plugin can be reused as
        // names; nothing is added when the entity has no mymda_TableCache table.
        if (true) {
            MDTable sourceObj = sender.GetTable("mymda_TableCache");
            if (sourceObj != null) {
                MDTableEventPlugin plugin = new MDTableEventPlugin(sourceObj);
                plugin.Owner = sourceObj;
                plugin.Event = new EventExpr<bool, object>(TableCache_Event);
                // The event types are combined flags, so one plugin covers all three kinds of
                // event.
                plugin.EventType = MDTableEventType.RowChanged | MDTableEventType.ColumnChanged | MDTableEventType.Other;
                sourceObj.AddPlugin(1, plugin);
            }
        }
        #endregion
        #endregion

        #region ( ----------- Load all Plugin of FUNCS ) 
        #region ( ;;;;;;;;;;;  Functions 'RemoveAllCache' ) 
        // Each function block below follows one pattern: look up the function by name, skip it if
        // absent, wrap the handler in a FuncClientExecutor with External options and add it at
        // slot 1 with Merge.
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["RemoveAllCache"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(RemoveAllCache_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'RemoveCache' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["RemoveCache"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(RemoveCache_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'Refresh' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["Refresh"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(Refresh_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'RefreshAll' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["RefreshAll"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(RefreshAll_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'RefreshCurrentTable' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["RefreshCurrentTable"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(RefreshCurrentTable_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'RefreshCurrentNext' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["RefreshCurrentNext"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(RefreshCurrentNext_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'CheckCanCache' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["CheckCanCache"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(CheckCanCache_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion

        #region ( ;;;;;;;;;;;  Functions 'MakeStandardDB' ) 
        if (true) {
            MDFunctionClient sourceFunc = sender.Funcs["MakeStandardDB"];
            if (sourceFunc != null) {
                FuncClientExecutor plugin = new FuncClientExecutor(sourceFunc);
                plugin.Owner = sourceFunc;
                plugin.RunExpr = new EventExpr<bool, FunctionContext>(MakeStandardDB_Run);
                plugin.Options = FuncExecutorOption.External;
                sourceFunc.AddPlugin(1, plugin, PluginSocketReplaceCode.Merge);
            }
        }
        #endregion
        #endregion
    }

}

/// <summary>
/// Factory the framework uses to build the socket; it ignores host and returns a new instance on
/// every call.
/// </summary>
public class F__281992 : BaseSocketFactory {
    public override object Create(ISocketDefine host) {
        return new mdTableCache_Edit__EntityClient();
    }
}
}
