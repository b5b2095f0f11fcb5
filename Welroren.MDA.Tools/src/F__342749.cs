/*
 * Binds the Field_Edit bar item of the mdTable.Edit_Table form so that it opens the
 * mdTable.Edit_Field form. F__342749 is the factory that creates the socket.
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
	public  class mdTable_Edit_Table__Form : PluginSocket_IBaseMDForm
	{
		public override string HostName
		{
		  get{return "mdTable.Edit_Table" ;}
		}
		protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IBarItem Editor= null;
			Editor=sender.GetBarItem("Field_Edit",true);
			// GetBarItem can return null. When it does, no opener plugin is attached to the
			// command.
			if(Editor!=null)
			{
			OpenFormForCommand Temp1=new OpenFormForCommand(Editor) ;
			Temp1.Owner=Editor ;
			Temp1.FormName="mdTable.Edit_Field";
			Temp1.OpenOptions=FormOpenerOption.OnlyShowOneForm;
			// SameEntity is true, and OnlyShowOneForm is the only opener option passed for the
			// field form.
			Temp1.SameEntity=true;

			(Editor as ISupportPlugin<IBarItem>).AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
	}

	public class F__342749: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdTable_Edit_Table__Form () ;
		}
	}

}
