/*
 * Puts a red diagonal watermark on the C__340D3 editor of the mdEnum.Edit form. The watermark text
 * is taken from the Enum_Title field of the Enum table, not from a handler. Font, text colour and
 * border colour come from the three private handlers. F__48236 is the factory that creates the
 * socket.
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
	public  class mdEnum_Edit__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdEnum.Edit" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IEditWrapper Editor= null;
			Editor=sender.EditWrappers["C__340D3",true];
			// If the editor lookup returns null, no plugin is attached.
			if(Editor!=null)
			{
			WaterMarkPlugin Temp1=new WaterMarkPlugin(Editor) ;
			Temp1.Owner=Editor ;
			Temp1.EntityTableName="Enum";
			// The table name and the field name together select the value shown. No WaterTextExpr
			// is set in this file.
			Temp1.FieldName="Enum_Title";
			Temp1.TextFontExpr= new EventExpr<object,IRecContext>(__DD2009880,"");
			Temp1.TextColorExpr= new EventExpr<object,IRecContext>(__DD2009881,"");
			Temp1.AllowDrawBorderExpr= new ConstExpr<bool, IRecContext>(true);
			Temp1.BorderColorExpr= new EventExpr<object,IRecContext>(__DD2009883,"");
			Temp1.Style=WaterMarkStyle.Diagonal ;
			// The style is diagonal and the angle is -30, the same values the other watermark
			// forms use.
			Temp1.Angle=-30f;

			(Editor as ISupportPlugin<IEditWrapper>).AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
		private object __DD2009880(object sender, IRecContext e)
		{
			// A new 22-point bold Verdana font is built on every call.
			return new Font("Verdana", 22F, FontStyle.Bold);
		}
		private object __DD2009881(object sender, IRecContext e)
		{
			return Color.Red ;
		}
		private object __DD2009883(object sender, IRecContext e)
		{
			return Color.Red ;
		}
	}

	public class F__48236: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdEnum_Edit__Form () ;
		}
	}

}
