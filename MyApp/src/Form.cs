/*
 * Attaches two plugins to one edit wrapper of the form whose host name is Sample1: a focused-cell
 * colouring plugin and an inclined watermark plugin tied to the Sample1 Name field. OnLoadPlugins
 * looks the wrapper up by its key, sets each plugin's Owner, wires the colour and font expressions
 * to the private methods below, and adds the plugin to the wrapper. Those methods ignore both
 * arguments and return fixed values. F__3000112 builds the socket, and SocketProvider registers
 * that factory under 3000112.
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
    public class Sample1__Form : PluginSocket_IBaseMDForm
    {
        /// <summary>
        /// 载入插座具体每个插头插件
        /// </summary>
        /// <remarks>插座的方法</remarks>
        public override string HostName
        {
            get
            {
                return "Sample1";	// MDTable的Name属性,必须和dmc文件的Name属性值相同
            }
        }
        /// <summary>
        /// 代码片段
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            IEditWrapper productGroupGrd = null;
            // A null result skips the colouring plugin; the second lookup below makes its own null
            // check for the watermark.
            productGroupGrd = sender.EditWrappers["C__2DC7A1",true];
            if(productGroupGrd != null)
            {
                SetGridFocusedCellBackColorPlugin setGridForeColor = new SetGridFocusedCellBackColorPlugin((IEditWrapper)productGroupGrd);
                setGridForeColor.Owner = productGroupGrd;
                // Both colour expressions wrap methods that return constants, so the colours do
                // not depend on the record passed in: Chocolate here, and Color.Empty for
                // BackColor2.
                setGridForeColor.BackColor = new EventExpr<object,IRecContext>(__DD3000315,"");
                setGridForeColor.BackColor2 = new EventExpr<object,IRecContext>(__DD3000316,"");
                productGroupGrd.AddPlugin(1, setGridForeColor,PluginSocketReplaceCode.Inherited);
            }
            // The wrapper is fetched again with the same key, so the watermark block has its own
            // null check and does not rely on the block above.
            productGroupGrd = sender.EditWrappers["C__2DC7A1",true];
            if(productGroupGrd != null)
            {
                WaterMarkPlugin water = new WaterMarkPlugin(productGroupGrd);
                water.Owner = productGroupGrd;
                // The watermark is tied to the Name field of the Sample1 table, the same name that
                // HostName returns.
                water.EntityTableName = "Sample1";
                water.FieldName = "Name";
                water.TextFontExpr = new EventExpr<object,IRecContext>(__DD3000334,"");
                water.TextColorExpr = new EventExpr<object,IRecContext>(__DD3000335,"");
                // Border drawing is a constant true, and the border colour comes from a method
                // that returns Red, the same colour as the text.
                water.AllowDrawBorderExpr = new ConstExpr<bool,IRecContext>(true);
                water.BorderColorExpr = new EventExpr<object,IRecContext>(__DD3000337,"");
                water.Style = WaterMarkStyle.Inclined;
                water.Angle = -30f;
                productGroupGrd.AddPlugin(2, water,PluginSocketReplaceCode.Inherited);
            }
        }
private object __DD3000315(object sender, IRecContext e)
{
#line 29
    {
#line 30
        return global::System.Drawing.Color.Chocolate;
    }
}
private object __DD3000316(object sender, IRecContext e)
{
#line 31
    {
#line 32
        return global::System.Drawing.Color.Empty;
    }
}
private object __DD3000334(object sender, IRecContext e)
{
#line 46
    {
#line 47
        // A new Font object is built on every call to this method.
        return new global::System.Drawing.Font("Verdana", 22f, global::System.Drawing.FontStyle.Bold);
    }
}
private object __DD3000335(object sender, IRecContext e)
{
#line 48
    {
#line 49
        return global::System.Drawing.Color.Red;
    }
}
private object __DD3000337(object sender, IRecContext e)
{
#line 51
    {
#line 52
        return global::System.Drawing.Color.Red;
    }
}
    }
    /// <summary>
    /// 代码片段插件插座工厂
    /// </summary>
    public class F__3000112 : BaseSocketFactory
    {
        /// <summary>
        /// 创建一个 MyApp.Sample1__Form类的实例

        /// </summary>

        public override object Create(ISocketDefine host) 
        {
            // The host definition is not used; every call returns a new socket.
            return new Sample1__Form();
        }
    }
}
