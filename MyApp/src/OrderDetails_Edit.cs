/*
 * Sets the SubTotal field of the OrderDetails_Edit table to price times quatity through a client
 * assignor plugin. OnLoadPlugins finds the field through the table's own HostName. It configures
 * the assignor with the BeforeEdit trigger point and with Quatity and Price as trigger fields,
 * then adds it to the field. The expression calls __DD10000647, which reads both values from the
 * record context. F__10000273 creates the socket.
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
    public class OrderDetails_Edit__Table : PluginSocket_MDTable
    {
        /// <summary>
        /// 载入插座具体每个插头插件
        /// </summary>
        /// <remarks>插座的方法</remarks>
        public override string HostName
        {
            get
            {
                return "OrderDetails_Edit";	// MDTable的Name属性,必须和dmc文件的Name属性值相同
            }
        }
        /// <summary>
        /// 代码片段
        /// </summary>
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField fld = null;
            fld = sender.GetFieldByInterface(HostName,"SubTotal",true);
            if(fld != null)
            {
                ClientAssignor2_ForField asg = new ClientAssignor2_ForField(fld);
                asg.Owner = fld;
                // The field list string names the same two fields the method reads, price and
                // quatity.
                asg.Expr = new EventExpr<object,IRecContext>(__DD10000647,"price,quatity");
                asg.TrigPoint = ClientTableHookerPoint.BeforeEdit;
                asg.TriggerFields = new string[]{"Quatity","Price"};
                asg.NoOverride = false;
                asg.NoTrig = false;
                asg.NoLookUp = false;
                asg.NoModifyAssignedField = false;
                asg.AJAXType = AJAXTypeCode.Sync;
                asg.DelayMilliseconds = 0;
                fld.AddPlugin(1, asg,PluginSocketReplaceCode.Inherited);
            }
        }
private object __DD10000647(object sender, IRecContext e)
{
// Both values are read as decimals and multiplied, so a price of 2.5 and a quatity of 4 give 10.
return (((IGetDataIntID)e)["price"].AsDecimal * ((IGetDataIntID)e)["quatity"].AsDecimal);
}
    }
    /// <summary>
    /// 代码片段插件插座工厂
    /// </summary>
    public class F__10000273 : BaseSocketFactory
    {
        /// <summary>
        /// 创建一个 MyApp.OrderDetails_Edit__Table类的实例

        /// </summary>

        public override object Create(ISocketDefine host) 
        {
            // The host definition is not used; each call returns a new socket.
            return new OrderDetails_Edit__Table();
        }
    }
}
