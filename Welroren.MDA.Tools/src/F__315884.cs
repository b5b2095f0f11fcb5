/*
 * Configures checkbox behaviour for the tree in C__4D227 on the mdCommand_Helps form. A change to
 * a parent carries down to its children, but a change to a child does not carry up to its parent.
 * F__315884 is the factory that creates the socket.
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
	public  class mdCommand_Helps__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdCommand_Helps" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IEditWrapper Editor= null;
			Editor=sender.EditWrappers["C__4D227",true];
			if(Editor!=null)
			{
			TreeCheckBoxSelectedPlugin Temp1=new TreeCheckBoxSelectedPlugin(Editor) ;
			Temp1.Owner=Editor ;
			Temp1.IsChildChangIfParentChang=true;
			// Only the parent-to-child direction is turned on, and both flags are set explicitly.
			Temp1.IsParentChangIfChildChang=false;

			(Editor as ISupportPlugin<IEditWrapper>).AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
	}

	public class F__315884: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdCommand_Helps__Form () ;
		}
	}

}
