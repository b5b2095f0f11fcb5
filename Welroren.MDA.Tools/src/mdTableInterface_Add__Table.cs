/*
 * Reacts to edits of the FromTable_ID field. When plugins load, the field found under the
 * mdTableInterface_Add host name gets a field event plugin for FieldChanged, whose handler runs
 * the entity's LoadDTable function. The handler matches the one in the mdTableInterface_Edit
 * socket apart from its name. F__313511 makes a new socket for each Create.
 */
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdTableInterface_Add__Table : PluginSocket_MDTable {
        
        public override string HostName {
            get { return "mdTableInterface_Add"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region FromTable_ID

            field = sender.GetFieldByInterface(HostName, "FromTable_ID", true);

            if (field != null) {
                MDFieldEventPlugin plugin = new MDFieldEventPlugin(field);
                plugin.Owner = field;
                plugin.Event = new EventExpr<bool, object>(__DD313521, "");
                plugin.EventType = MDFieldEventType.FieldChanged;
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  FromTable_ID
        }
        private bool __DD313521(object sender, object e) {
            Welroren.MDA.Base.MDField fromobject_ST;
			Welroren.MDA.Base.TFieldChangeArgs eventargs_ST;
			Welroren.MDA.Base.MDEntityClient entity_ST;
			
			fromobject_ST = sender as Welroren.MDA.Base.MDField;
			eventargs_ST = e as Welroren.MDA.Base.TFieldChangeArgs;
			// The entity comes from this socket's Owner, not from the changed field. LoadDTable is
			// executed with that entity as its argument, and the handler then returns false.
			entity_ST = this.Owner.Entity;
			
			entity_ST.Funcs["LoadDTable", true].Execute(entity_ST);
			return false;
        }
    }
    public class F__313511 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdTableInterface_Add__Table();
        }
    }
}
