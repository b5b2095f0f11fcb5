/*
 * Adds two plugins to an entity client. The "Table_Edit" function opens the "mdEntity.Edit" form
 * in edit mode, filtered by the current record's Entity_ID. The "Path" table gets a tree plugin
 * that labels nodes from Path_Title and has "Entity" as its detail table. A function or table the
 * host lacks is skipped through the null checks.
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
    public class mdEntity_List__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mdEntity_List"; } }

        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient func = null;
            func = sender.Funcs["Table_Edit", true];
            if (func != null)
            {
                PlugIn.OpenFormForFunc1 funcExecutor;
                funcExecutor = new PlugIn.OpenFormForFunc1(func);
                funcExecutor.Owner = func;
                funcExecutor.FormName = "mdEntity.Edit";
                // The filter keeps the column name in angle brackets and supplies the value
                // through the parameter @Entity_ID; as a constant expression, the same text is
                // given for every record context.
                funcExecutor.Where = new ConstExpr<string, IRecContext>("<Entity_ID> = @Entity_ID");
                funcExecutor.OpenOptions = PlugIn.FormOpenerOption.Edit;
                funcExecutor.Options = PlugIn.FuncExecutorOption.Exec;
                func.AddPlugin(1, funcExecutor, PluginSocketReplaceCode.Replace);
            }
            MDTable table = null;
            table = sender.GetTable("Path", true);
            if (table != null)
            {
                PlugIn.ClientTreePlugin tableExecutor;
                tableExecutor = new PlugIn.ClientTreePlugin(table);
                tableExecutor.Owner = table;
                tableExecutor.DetailTable = "Entity";
                tableExecutor.IsCreateTreeNo = true;
                tableExecutor.NameField = "Path_Title";
                table.AddPlugin(1, tableExecutor, PluginSocketReplaceCode.Replace);
            }
        }
    }
}
