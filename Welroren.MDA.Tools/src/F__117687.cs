/*
 * Puts a diagonal watermark on the PluginParamGrid editor of the mdPlugin.Box form, so the grid
 * shows whether the current record is active. OnLoadPlugins looks up the editor, builds a
 * WaterMarkPlugin whose font, colours and text come from the private handlers, and registers it.
 * F__117687 is the factory that creates this socket.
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
	public  class mdPlugin_Box__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdPlugin.Box" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IEditWrapper Editor= null;
			Editor=sender.EditWrappers["PluginParamGrid",true];
			// The lookup can return null. In that case no watermark is registered and the form
			// loads unchanged.
			if(Editor!=null)
			{
			WaterMarkPlugin Temp1=new WaterMarkPlugin(Editor) ;
			Temp1.Owner=Editor ;
			Temp1.TextFontExpr= new EventExpr<object,IRecContext>(__DD291706,"");
			Temp1.TextColorExpr= new EventExpr<object,IRecContext>(__DD291707,"");
			Temp1.AllowDrawBorderExpr= new ConstExpr<bool, IRecContext>(true);
			Temp1.BorderColorExpr= new EventExpr<object,IRecContext>(__DD291709,"");
			Temp1.Style=WaterMarkStyle.Diagonal ;
			Temp1.Angle=-30f;
			// The text is worked out for each record by __DD291712. The IsActive name passed here
			// is the same field that handler reads.
			Temp1.WaterTextExpr= new EventExpr<string,IRecContext>(__DD291712,"IsActive");

			(Editor as ISupportPlugin<IEditWrapper>).AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
		private object __DD291706(object sender, IRecContext e)
		{
			// A new 22-point bold Verdana font is built on every call.
			return new Font("Verdana", 22F, FontStyle.Bold);
		}
		private object __DD291707(object sender, IRecContext e)
		{
			return Color.Red ;
		}
		private object __DD291709(object sender, IRecContext e)
		{
			return Color.Red ;
		}
		private string __DD291712(object sender, IRecContext e)
		{
			// When IsActive is true the text is 已启用 (enabled); when it is false the text is 未启用
			// (not enabled).
			bool Temp1= e["IsActive"].AsBool;
			if(Temp1) return "已启用" ;
			else return "未启用" ;
		}
	}

	public class F__117687: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdPlugin_Box__Form () ;
		}
	}

}
