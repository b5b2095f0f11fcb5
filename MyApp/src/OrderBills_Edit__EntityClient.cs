/*
 * When its plugins load, configures the OrderBills_Edit entity so that its OrderDetails_Edit table
 * gets a TableAmtSumPlugin linking the child field SubTotal to the master field Amount.
 * F__10000274 creates the socket, and SocketProvider registers it under 10000274.
 */
using System.Windows.Forms;
using Welroren.MDA;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.MyAssistant;
using Welroren.MDA.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace MyApp
{
    /// <summary>
    /// 代码片段插件插座类
    /// </summary>
    public class OrderBills_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 载入插座具体每个插头插件
        /// </summary>
        /// <remarks>插座的方法</remarks>
        public override string HostName
        {
            get
            {
                return "OrderBills_Edit";	// MDTable的Name属性,必须和dmc文件的Name属性值相同
            }
        }
        /// <summary>
        /// 代码片段
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDTable grid = null;
            // A null result means this entity gets no plugin here.
            grid = sender.GetTable("OrderDetails_Edit",true);
            if(grid != null)
            {
                TableAmtSumPlugin ts = new TableAmtSumPlugin(grid);
                ts.Owner = grid;
                // SubTotal is the detail field that OrderDetails_Edit__Table assigns from price
                // times quatity.
                ts.childFieldName = "SubTotal";
                ts.masterFieldName = "Amount";
                grid.AddPlugin(1, ts,PluginSocketReplaceCode.Inherited);
            }
        }
    }
    /// <summary>
    /// 代码片段插件插座工厂
    /// </summary>
    public class F__10000274 : BaseSocketFactory
    {
        /// <summary>
        /// 创建一个 MyApp.OrderBills_Edit__EntityClient类的实例

        /// </summary>

        public override object Create(ISocketDefine host) 
        {
            // The host definition is not used; each call returns a new socket.
            return new OrderBills_Edit__EntityClient();
        }
    }
}
