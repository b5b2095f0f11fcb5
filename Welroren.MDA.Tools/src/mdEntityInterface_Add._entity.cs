/*
 * Hooks custom behaviour into an entity client. "Confirm" gets a handler that saves pending
 * changes and a cache refresh for six metadata tables. "LoadDTable" gets a handler that refills
 * two client tables from the function's result DataSet. The "EntityInterface" table gets a trigger
 * that runs "LoadDTable" while FromEntity_ID is changing, plus a cache refresh for three tables.
 * Together, editing FromEntity_ID drives LoadDTable, and OnLoadDTable copies its first result
 * table into Owner.DTable and its second into Owner.Tables[2].
 */
using System;
using System.Data;//DataRow
using System.Xml;//XmlDocument,XmlElement
using System.Collections;//IEnumerator,Hashtable
using System.IO;//File
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    public class mdEntityInterface_Add__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mdEntityInterface_Add"; } }

        /// <summary>
        /// Each lookup is checked for null, so a host without a given function or table just gets
        /// no plugin for it and the other registrations still go ahead.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient func = null;
            func = sender.Funcs["Confirm", true];
            if (func != null)
            {
                PlugIn.FuncClientExecutor funcExecutor;
                funcExecutor = new PlugIn.FuncClientExecutor(func);
                funcExecutor.Owner = func;
                funcExecutor.RunExpr = new EventExpr<bool, FunctionContext>(OnConfirm, "");
                funcExecutor.Options = PlugIn.FuncExecutorOption.SerializeData;
                func.AddPlugin(1, funcExecutor, PluginSocketReplaceCode.Replace);
            }
            // "Confirm" is looked up again so that a second plugin, under key 2, can sit beside
            // the OnConfirm executor registered under key 1.
            func = sender.Funcs["Confirm", true];
            if (func != null)
            {
                PlugIn.TableCacheRefresh_Func funcExecutor;
                funcExecutor = new PlugIn.TableCacheRefresh_Func(func);
                funcExecutor.Owner = func;
                funcExecutor.TableNames = new string[]
                {
                    "mdEntity",
                    "mdETable",
                    "mdFunction",
                    "mdEntityInterface",
                    "mdEntityInterfaceFunc",
                    "mdEntityInterfaceTable"
                };
                funcExecutor.Options = PlugIn.FuncExecutorOption.BeforePutData;
                func.AddPlugin(2, funcExecutor, PluginSocketReplaceCode.Replace);
            }
            func = sender.Funcs["LoadDTable", true];
            if (func != null)
            {
                PlugIn.FuncClientExecutor funcExecutor;
                funcExecutor = new PlugIn.FuncClientExecutor(func);
                funcExecutor.Owner = func;
                funcExecutor.RunExpr = new EventExpr<bool, FunctionContext>(OnLoadDTable, "");
                funcExecutor.Options = PlugIn.FuncExecutorOption.SerializeData;
                func.AddPlugin(2, funcExecutor, PluginSocketReplaceCode.Replace);
            }
            // "EntityInterface" is fetched twice to attach two plugins under keys 1 and 3.
            MDTable table = null;
            table = sender.GetTable("EntityInterface", true);
            if (table != null)
            {
                PlugIn.FieldChangeTrigFunction tableExecutor;
                tableExecutor = new PlugIn.FieldChangeTrigFunction(table);
                tableExecutor.Owner = table;
                // The trigger names the function by its string, so it must match the "LoadDTable"
                // lookup above for OnLoadDTable to be reached.
                tableExecutor.FuncName = "LoadDTable";
                tableExecutor.TrigPoint = PlugIn.ClientTableHookerPoint.FieldChanging;
                tableExecutor.TriggerFields = new string[]
                {
                    "FromEntity_ID"
                };
                table.AddPlugin(1, tableExecutor, PluginSocketReplaceCode.Replace);
            }
            table = sender.GetTable("EntityInterface", true);
            if (table != null)
            {
                PlugIn.TableCacheRefresh_Table tableExecutor;
                tableExecutor = new PlugIn.TableCacheRefresh_Table(table);
                tableExecutor.Owner = table;
                tableExecutor.TableNames = new string[]
                {
                    "mdEntity",
                    "mdETable",
                    "mdFunction"
                };
                table.AddPlugin(3, tableExecutor, PluginSocketReplaceCode.Replace);
            }
        }
        /// <summary>
        /// Saves only when the owner reports changes, so a confirm with no edits does no update;
        /// both paths return false.
        /// </summary>
        private bool OnConfirm(object sender, FunctionContext e)
        {
            if (Owner.HasChanges())
            {
                Owner.ApplyUpdate();
            }
            return false;
        }
        /// <summary>
        /// Expects the DataSet to hold at least two tables, first for Owner.DTable and second for
        /// Owner.Tables[2]; with fewer, the index lookups throw.
        /// </summary>
        private bool OnLoadDTable(object sender, FunctionContext e)
        {
            DataSet ds = e.DataSet;
            MDTable mdETable = Owner.DTable;
            // Clearing first makes each load replace, not append to, the earlier rows; an empty
            // result table leaves the client table empty.
            mdETable.Rows.Clear();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                DataRow detobj = mdETable.NewRow(true);
                // Copies only the fields the source and target rows share, so result columns with
                // no matching client column are dropped.
                TTableHelper.AssignSameFields(detobj, row, false);
                mdETable.Rows.Add(detobj);
            }
            // The "as" cast yields null if this table is not an MDTable, and the Clear call below
            // would then throw.
            MDTable mdEFunc = Owner.Tables[2] as MDTable;
            mdEFunc.Rows.Clear();
            foreach (DataRow row in ds.Tables[1].Rows)
            {
                DataRow detobj = mdEFunc.NewRow(true);
                TTableHelper.AssignSameFields(detobj, row, false);
                mdEFunc.Rows.Add(detobj);
            }
            return false;
        }
    }
}
