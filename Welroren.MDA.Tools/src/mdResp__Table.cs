/*
 * Gives the Class_ID field of the table loaded under the mdResp host name a ref-where plugin. Its
 * where text is produced by a template delegate that writes into a TextWriter rather than
 * returning a string. F__77677 returns a new socket on each Create.
 */
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class mdResp__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "mdResp"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            Welroren.MDA.Base.MDField field = null;

            #region Class_ID

            field = sender.GetFieldByInterface(HostName, "Class_ID", true);

            if (field != null) {
                FieldSetRefWherePlugin plugin = new FieldSetRefWherePlugin(field);
                plugin.Owner = field;
                plugin.Where = new EventTemplate<IRecContext>(__DD185025, "");
                field.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }
            #endregion  Class_ID
        }
        /// <summary>
        /// The two writes produce the text "&lt;ClassType_ID&gt; =8", with no space before the
        /// number, whatever the record context holds.
        /// </summary>
        private void __DD185025(object sender, IRecContext e, TextWriter Response) {
            Response.Write("<ClassType_ID> =");
			Response.Write(8);
        }
    }
    public class F__77677 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new mdResp__Table();
        }
    }
}
