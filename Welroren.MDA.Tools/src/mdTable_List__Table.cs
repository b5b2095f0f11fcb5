/*
 * Wires the fields of the table loaded under the mdTable_List host name. SourceName and Fields
 * both open mdTable.Edit. Plugin, PartialCode and Documents get loaders for the Table class code.
 * Entitys gets an entity form opener plus an executer that creates entities. Blocks whose lookup
 * returns null are skipped. F__155274 makes a new socket on each Create.
 */
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdTable_List__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdTable_List"; }
        }

        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region SourceName

            field = sender.GetFieldByInterface(HostName, "SourceName", true);

            if (field != null) {
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                plugin.FormName = "mdTable.Edit";
                // This opener matches on the @SourceName parameter, while the Fields opener below
                // matches on @Table_ID, even though both target the same form.
                plugin.Where = new ConstExpr<string, IRecContext>("<SourceName> = @SourceName");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  SourceName

            #region Fields

            field = sender.GetFieldByInterface(HostName, "Fields", true);

            if (field != null) {
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                plugin.FormName = "mdTable.Edit";
                plugin.Where = new ConstExpr<string, IRecContext>("<Table_ID> = @Table_ID");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(2, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Fields

            #region Plugin

            field = sender.GetFieldByInterface(HostName, "Plugin", true);

            if (field != null) {
                PluginFormLoader plugin = new PluginFormLoader(field);
                plugin.Owner = field;
                plugin.ClassCode = MDClassCode.Table;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Plugin

            #region PartialCode

            field = sender.GetFieldByInterface(HostName, "PartialCode", true);

            if (field != null) {
                PartialCodeFormLoader plugin = new PartialCodeFormLoader(field);
                plugin.Owner = field;
                // Table_ID is passed as the key field name to the PartialCode loader, the only
                // loader here that is given one.
                plugin.KeyFieldName = "Table_ID";
                plugin.ClassCode = MDClassCode.Table;
                field.AddPlugin(3, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  PartialCode

            #region Entitys

            field = sender.GetFieldByInterface(HostName, "Entitys", true);

            if (field != null) {
                // Unlike the opener in the mdTable_Edit socket, this one is given no Condition, so
                // it does not test the Entitys value.
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                plugin.FormName = "mdEntity.Edit";
                // The subquery selects Entity_ID from the mdETable rows whose Table_id equals
                // @Table_ID, so only entities linked to that table id pass the where text.
                plugin.Where = new ConstExpr<string, IRecContext>("<Entity_ID> in (select xx.Entity_ID from mdETable xx where xx.Table_id = @Table_ID)");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Entitys

            #region Entitys

            // Fetching Entitys a second time attaches the executer to the same field that already
            // holds the opener.
            field = sender.GetFieldByInterface(HostName, "Entitys", true);

            if (field != null) {
                FieldExecuter executer = new FieldExecuter(field);
                executer.Owner = field;
                executer.RunExpr = new EventExpr<bool, IRecContext>(__DD355014, "Entitys");
                field.AddPlugin(3, executer, PluginSocketReplaceCode.NormalReplace);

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
        /// <summary>
        /// Only an Entitys value of 0 triggers Table_CreateEntity on the entity from this socket's
        /// Owner. For a value of 1 or more nothing runs, and in either case the method returns
        /// false.
        /// </summary>
        private bool __DD355014(object sender, IRecContext e) {
            if ((e["Entitys"].AsInt == 0)) {
                this.Owner.Entity.ExecuteFunction("Table_CreateEntity", new FunctionClientContext());
            }
			return false;
        }
    }
    public class F__155274 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdTable_List__Table();
        }
    }
}
