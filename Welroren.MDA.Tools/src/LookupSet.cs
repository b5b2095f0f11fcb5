/*
 * Adds client behaviour to the entity host "mdField_LookupSet". On load it puts handlers on the
 * Confirm and LoadDTable functions and on the mdField_ParentField table. Editing RefTable_ID or
 * Table_ID on that table runs LoadDTable, whose handler reloads the owner's DTable from the
 * function's result. Confirm saves any pending changes before closing. The mdTable and mdField
 * caches are tied to the same table.
 */
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
namespace Welroren.MDA.Tools
{
    public class mdField_LookupSet__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get { return "mdField_LookupSet"; }
        }

        /// <summary>
        /// Each plugin is added at DefaultOrder plus an offset, which places it among the other
        /// plugins on the same function or table.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient f = null;
            f = sender.Funcs["Confirm", true];
            if (f != null)
            {
                FuncClientExecutor p = new FuncClientExecutor(f);
                p.Owner = f;
                // Runs with the Close option. Pending entity changes are applied only when
                // HasChanges reports some, so a confirm with no edits makes no update call.
                p.RunExpr = new EventExpr<bool, FunctionContext>(__DD159016, "");
                p.Options = FuncExecutorOption.Close;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 0, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["LoadDTable", true];
            if (f != null)
            {
                FuncClientExecutor p = new FuncClientExecutor(f);
                p.Owner = f;
                p.RunExpr = new EventExpr<bool, FunctionContext>(__DD159012, "");
                p.Options = FuncExecutorOption.Close;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 20, p, PluginSocketReplaceCode.None);
            }
            MDTable t = null;
            t = sender.GetTable("mdField_ParentField", true);
            if (t != null)
            {
                // After an edit to RefTable_ID or Table_ID is committed, this calls LoadDTable.
                // That in turn runs the handler registered on LoadDTable above.
                FieldChangeTrigFunction p = new FieldChangeTrigFunction(t);
                p.Owner = t;
                p.FuncName = "LoadDTable";
                p.TrigPoint = ClientTableHookerPoint.AfterEditCommitted;
                p.TriggerFields = new string[] { "RefTable_ID", "Table_ID" };
                t.AddPlugin((int)PluginSocketInfo.DefaultOrder + 1, p, PluginSocketReplaceCode.None);
            }
            t = sender.GetTable("mdField_ParentField", true);
            if (t != null)
            {
                TableCacheRefresh_Table p = new TableCacheRefresh_Table(t);
                p.Owner = t;
                // Links mdField_ParentField to the cached tables mdTable and mdField through the
                // refresh plugin.
                p.TableNames = new string[] { "mdTable", "mdField" };
                t.AddPlugin((int)PluginSocketInfo.DefaultOrder + 3, p, PluginSocketReplaceCode.None);
            }
        }

        bool  __DD159016(object sender, FunctionContext e)
        {
            if (this.Owner.HasChanges())
            {
                this.Owner.ApplyUpdate();
            }
            return false;
        }

        /// <summary>
        /// Closes DTable before merging, so its contents come only from the first table of the
        /// function's result DataSet and not from earlier loads.
        /// </summary>
        bool  __DD159012(object sender, FunctionContext e)
        {
            this.Owner.DTable.Close();
            this.Owner.DTable.MergeData(e.DataSet.Tables[0]);
            return false;
        }
    }
    /// <summary>
    /// Factory that the plugin system calls to get a new socket for this host.
    /// </summary>
    public class F__158205 : BaseSocketFactory
    {
        public override object  Create(ISocketDefine host)
        {
            return new mdField_LookupSet__EntityClient();
        }
    }
}
