/*
 * When the Products_Edit entity loads its plugins, attaches a TableRelatedControlorPlugin to the
 * ProductGroups_Edit table. The plugin names Products_Edit as the child table and pairs the parent
 * field ID with the child field ProductGroupID. F__10000064 creates the socket, and SocketProvider
 * registers it under 10000064.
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
    public class Products_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 载入插座具体每个插头插件
        /// </summary>
        /// <remarks>插座的方法</remarks>
        public override string HostName
        {
            get
            {
                return "Products_Edit";	// MDTable的Name属性,必须和dmc文件的Name属性值相同
            }
        }
        /// <summary>
        /// 代码片段
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDTable parentTbl = null;
            // The plugin goes on the parent table, not on the child, and a null result skips it.
            parentTbl = sender.GetTable("ProductGroups_Edit",true);
            if(parentTbl != null)
            {
                TableRelatedControlorPlugin tc = new TableRelatedControlorPlugin(parentTbl);
                tc.Owner = parentTbl;
                tc.ChildTable = "Products_Edit";
                // RelationField belongs to the child table and ParentField to the parent, so a
                // product's ProductGroupID is paired with a group's ID.
                tc.RelationField = "ProductGroupID";
                tc.ParentField = "ID";
                parentTbl.AddPlugin(1, tc,PluginSocketReplaceCode.Inherited);
            }
        }
    }
    /// <summary>
    /// 代码片段插件插座工厂
    /// </summary>
    public class F__10000064 : BaseSocketFactory
    {
        /// <summary>
        /// 创建一个 MyApp.Products_Edit__EntityClient类的实例

        /// </summary>

        public override object Create(ISocketDefine host) 
        {
            // The host definition is not used; each call returns a new socket.
            return new Products_Edit__EntityClient();
        }
    }
}
