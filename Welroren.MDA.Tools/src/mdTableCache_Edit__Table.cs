/*
 * Lets the Table_Name field of the table loaded under the mdTableCache_Edit host name open the
 * form mdTable.Edit with the search panel hidden. No delegate is involved, because the where text
 * is a constant. F__281991 creates a new socket per Create.
 */
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdTableCache_Edit__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdTableCache_Edit"; }
        }

        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region Table_Name

            field = sender.GetFieldByInterface(HostName, "Table_Name", true);

            if (field != null) {
                OpenFormForField1 plugin = new OpenFormForField1(field);
                plugin.Owner = field;
                plugin.FormName = "mdTable.Edit";
                // The where text matches the opened form's <Table_ID> column to the @Table_ID
                // parameter, so it depends on a Table_ID value being supplied for that parameter.
                plugin.Where = new ConstExpr<string, IRecContext>("<Table_ID>=@Table_ID");
                plugin.Options = FormOpenerOption.HideSearchPanel;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Table_Name
        }
    }
    public class F__281991 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdTableCache_Edit__Table();
        }
    }
}
