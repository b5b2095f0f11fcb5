/*
 * Sets up two fields of the table loaded under the mdTable_Add host name. SourceName gets a client
 * assignor that, on edit value change, takes the record's Table_Name as a string, synchronously
 * and with zero delay. Ancestor_ID gets a default value plugin with a constant. Each block is
 * skipped when its lookup returns null. F__167916 creates a new socket per Create.
 */
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdTable_Add__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdTable_Add"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region SourceName

            field = sender.GetFieldByInterface(HostName, "SourceName", true);

            if (field != null) {
                ClientAssignor2_ForField plugin = new ClientAssignor2_ForField(field);
                plugin.Owner = field;
                // The expression is tagged with Table_Name, the field it reads. A Table_Name of
                // Orders therefore makes it return the string Orders unchanged.
                plugin.Expr = new EventExpr<object, IRecContext>(__DD168251, "Table_Name");
                plugin.TrigPoint = ClientTableHookerPoint.OnEditValueChanged;
                // TriggerFields holds a single empty string, and every No* flag is set to false.
                plugin.TriggerFields = new string[] { string.Empty };
                plugin.NoOverride = false;
                plugin.NoTrig = false;
                plugin.NoLookUp = false;
                plugin.NoModifyAssignedField = false;
                plugin.AJAXType = AJAXTypeCode.SyncAJAX;
                plugin.DelayMilliseconds = 0;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  SourceName

            #region Ancestor_ID

            field = sender.GetFieldByInterface(HostName, "Ancestor_ID", true);

            if (field != null) {
                TFieldDefaultValuePlugin plugin = new TFieldDefaultValuePlugin(field);
                plugin.Owner = field;
                // The constant 61 is paired with the OnlyUseWhenEmpty option rather than being
                // computed from the record.
                plugin.Expression = new ConstExpr<object, IRecContext>(61);
                plugin.Options = AssignorOption.OnlyUseWhenEmpty;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Ancestor_ID
        }
        private object __DD168251(object sender, IRecContext e) {
            return e["Table_Name"].AsString;
        }
    }
    public class F__167916 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdTable_Add__Table();
        }
    }
}
