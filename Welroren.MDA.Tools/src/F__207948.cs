/*
 * Registers a form-level event plugin on the mdFunction.Tree form. One handler, __DD211965, is
 * bound to both the designer tree editor's init-done event and the after-record-change event. This
 * class is partial, and F__207948 is the factory that creates it.
 */
using System;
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
	public partial class mdFunction_Tree__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdFunction.Tree" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
	
			
			// The plugin is attached directly to the form itself, so the only check needed is on
			// sender.
			if(sender!=null)
			{
			MDFormEventPlugin Temp1=new MDFormEventPlugin(sender) ;
			Temp1.Owner=sender ;
			Temp1.Event= new EventExpr<bool,object>(__DD211965,"");
			// The two flags are joined with a bitwise OR, so a single plugin and a single handler
			// cover both event types.
			Temp1.EventType=MDFormEventType.DesignerTreeEditorInitOk|MDFormEventType.RecChgAfter;

			(sender as ISupportPlugin<IBaseMDForm>).AddPlugin(2, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
	}

	public class F__207948: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdFunction_Tree__Form () ;
		}
	}

}
