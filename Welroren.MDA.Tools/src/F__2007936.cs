/*
 * Adds a custom footer to the C__1EA382 grid of the mdTable_James form. The first footer value is
 * the fixed label 合计金额 (total amount), drawn in black; the second value is drawn in blue.
 * F__2007936 is the factory that creates the socket.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Welroren.MDA.Plugin;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.Forms;

namespace Welroren.MDA.Tools
{
	//class 名字无关紧要。基类不要改。可以改 HostName属性的内容,以让HostName对应你想要改的实体的名字
	public  class mdTable_James__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdTable_James" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IEditWrapper Editor= null;
			Editor=sender.EditWrappers["C__1EA382",true];
			if(Editor!=null)
			{
			GridCustomDrawFooter Temp1=new GridCustomDrawFooter(Editor) ;
			Temp1.Owner=Editor ;
			// The label is a constant, so it is the same for every record. Only the two colours go
			// through handlers.
			Temp1.FooterValue1= new ConstExpr<string,IRecContext>("合计金额");
			Temp1.FooterValue1Color= new EventExpr<object,IRecContext>(__DD2008463,"");
			Temp1.FooterValue2Color= new EventExpr<object,IRecContext>(__DD2008464,"");
			Temp1.DrawStyle=1;

			(Editor as ISupportPlugin<IEditWrapper>).AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
		private object __DD2008463(object sender, IRecContext e)
		{
			// The colour is returned as an object because the expression is typed
			// EventExpr<object, IRecContext>.
			return Color.Black ;
		}
		private object __DD2008464(object sender, IRecContext e)
		{
			return Color.Blue ;
		}
	}

	public class F__2007936: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdTable_James__Form () ;
		}
	}

}
