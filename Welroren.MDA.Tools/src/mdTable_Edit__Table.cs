/*
 * Wires the fields of the table loaded under the mdTable_Edit host name to forms and actions.
 * Table_Name opens mdTable.List filtered by Table_ID. Plugin, PartialCode and Documents get form
 * loaders for the Table class code. Entitys receives two plugins whose tests split on its value.
 * Each block is skipped when its lookup returns null. F__149064 creates a new socket per Create.
 */
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdTable_Edit__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdTable_Edit"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            // The single field variable is reused by every block, so each block must look up its
            // own field before testing it for null.
            Welroren.MDA.Base.MDField field = null;

            #region Table_Name

            field = sender.GetFieldByInterface(HostName, "Table_Name", true);

            if (field != null) {
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                plugin.FormName = "mdTable.List";
                plugin.Where = new ConstExpr<string, IRecContext>("<Table_ID> = @Table_ID");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Table_Name

            #region Plugin

            field = sender.GetFieldByInterface(HostName, "Plugin", true);

            if (field != null) {
                PluginFormLoader plugin = new PluginFormLoader(field);
                plugin.Owner = field;
                plugin.ClassCode = MDClassCode.Table;
                field.AddPlugin(4, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Plugin

            #region PartialCode

            field = sender.GetFieldByInterface(HostName, "PartialCode", true);

            if (field != null) {
                PartialCodeFormLoader plugin = new PartialCodeFormLoader(field);
                plugin.Owner = field;
                // Unlike the Plugin and Documents loaders, the PartialCodeFormLoader is also given
                // Table_ID as its key field name.
                plugin.KeyFieldName = "Table_ID";
                plugin.ClassCode = MDClassCode.Table;
                field.AddPlugin(2, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  PartialCode

            #region Entitys

            field = sender.GetFieldByInterface(HostName, "Entitys", true);

            if (field != null) {
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                // The opener's condition is true only for a nonzero Entitys, the opposite of the
                // test in __DD303522. With Entitys 0 the condition is false and the executer calls
                // Table_CreateEntity. With Entitys 2 the condition is true and the executer only
                // returns false.
                plugin.Condition = new EventExpr<bool, IRecContext>(__DD149136, "Entitys");
                plugin.FormName = "mdEntity.Edit";
                // The where text keeps entities whose Entity_ID appears in mdETable rows with a
                // Table_id equal to @Table_ID.
                plugin.Where = new ConstExpr<string, IRecContext>("<Entity_ID> in (select xx.Entity_ID from mdETable xx where xx.Table_id = @Table_ID)");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Entitys

            #region Entitys

            // This second lookup fetches the same Entitys field again, so that field ends up
            // holding both the opener and this executer.
            field = sender.GetFieldByInterface(HostName, "Entitys", true);

            if (field != null) {
                FieldExecuter executer = new FieldExecuter(field);
                executer.Owner = field;
                executer.RunExpr = new EventExpr<bool, IRecContext>(__DD303522, "Entitys");
                field.AddPlugin(2, executer, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Entitys

            #region Documents

            field = sender.GetFieldByInterface(HostName, "Documents", true);

            if (field != null) {
                DocumentFormLoader plugin = new DocumentFormLoader(field);
                plugin.Owner = field;
                plugin.ClassCode = MDClassCode.Table;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Documents
        }
        private bool __DD149136(object sender, IRecContext e) {
            return (e["Entitys"].AsInt != 0);
        }
        /// <summary>
        /// Table_CreateEntity runs on the entity reached through this socket's Owner, with a new
        /// FunctionClientContext. The result is false whether or not the function ran.
        /// </summary>
        private bool __DD303522(object sender, IRecContext e) {
            if ((e["Entitys"].AsInt == 0)) {
                this.Owner.Entity.ExecuteFunction("Table_CreateEntity", new FunctionClientContext());
            }
			return false;
        }
    }
    public class F__149064 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdTable_Edit__Table();
        }
    }
}
