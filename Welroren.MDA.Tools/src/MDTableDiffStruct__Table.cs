/*
 * Colors rows of an MDTable. When plugins load, one row-color plugin is attached to the table. Its
 * condition tests the record's Diff_Code value and its back color is always light yellow. F__77684
 * builds a new socket on each Create call.
 */
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools {
    public class MDTableDiffStruct__Table : PluginSocket_MDTable {
        public override string HostName {
            get { return "MDTableDiffStruct"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {

            if ((sender != null)) {

                TableGetRowColorPlugin_ForTable plugin = new TableGetRowColorPlugin_ForTable(sender);
                plugin.Owner = sender;
                // The condition is true for any nonzero Diff_Code. A row with Diff_Code 0 passes
                // no condition, while one with Diff_Code 2 gets the yellow back color.
                plugin.Condition = new EventExpr<bool, IRecContext>(__DD68583, "Diff_Code");
                plugin.BackColor = new EventExpr<object, IRecContext>(__DD68582, "");
                sender.AddPlugin(1, plugin, PluginSocketReplaceCode.NormalReplace);

            }

        }
        private bool __DD68583(object sender, IRecContext e) {
            return (e["Diff_Code"].AsInt != 0);
        }
        private object __DD68582(object sender, IRecContext e) {
            return Color.LightYellow;
        }
    }
    public class F__77684 : BaseSocketFactory {
        public override object Create(ISocketDefine host) {
            return new MDTableDiffStruct__Table();
        }
    }
}
