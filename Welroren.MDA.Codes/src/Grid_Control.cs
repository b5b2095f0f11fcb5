/*
 * Gives grid editors a row-background plugin whose even-row colour comes from a fixed callback.
 * When a non-null editor wrapper reaches the socket, the plugin is created, owned by that wrapper
 * and added to it, and F__14701 creates the socket.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
namespace Welroren.MDA.Codes
{
    #region IEditWrapper Plugins Factory   #GridEditWrapper_IndexID

    public class Grid__Control : PluginSocket_IEditWrapper
    {
        #region ISocket Members
        public override string HostName
        {
            get { return @"Grid"; }
        }
        #endregion ISocket Members
        #region Plugins
        protected override void OnLoadPlugins(IEditWrapper sender)
        {
            if (sender != null)
            {
                //此插件用于设定行的背景色
                RowBackColorPlugin plugin = new RowBackColorPlugin(sender);
                plugin.Owner = sender;
                //设定偶数行的背景色
                plugin.EvenBackColor = new EventExpr<object,IRecContext>(EvenRowBackColor,"");
                sender.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
        }
        /// <summary>
        /// Ignores both arguments, so every even row gets Color.WhiteSmoke whatever the record
        /// context. The EventExpr that wraps it is given an empty second argument.
        /// </summary>
        private object EvenRowBackColor(object sender, IRecContext e)
        {
            return Color.WhiteSmoke;
        }
        #endregion Plugins
    }
    public class F__14701 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new Grid__Control();
        }
    }

    #endregion IEditWrapper Plugins Factory
}
