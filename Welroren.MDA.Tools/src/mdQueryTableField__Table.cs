/*
 * Attaches a field executer to the QueryValue field of the table loaded under the
 * mdQueryTableField host name, and adds nothing when that lookup returns null. The executer's run
 * expression looks only at the record context's runtime type and returns false for every record.
 * F__77672 creates a new socket per Create call.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdQueryTableField__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdQueryTableField"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region QueryValue

            field = sender.GetFieldByInterface(HostName, "QueryValue", true);

            if (field != null) {
                FieldExecuter executer = new FieldExecuter(field);
                executer.Owner = field;
                executer.RunExpr = new EventExpr<bool, IRecContext>(__DD112480, "");
                field.AddPlugin(1, executer, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  QueryValue
        }
        /// <summary>
        /// The result never depends on the record's values; e.GetType() is the only thing evaluated
        /// before false is returned.
        /// </summary>
        private bool __DD112480(object sender, IRecContext e) {
            System.Type Contextor_ST;
			Contextor_ST = e.GetType();
			return false;
        }
    }
    public class F__77672 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdQueryTableField__Table();
        }
    }
}
