/*
 * Attaches a key-assignment plugin to the mymda_RolePermission_Edit entity client. F__273189 is
 * the factory that creates the socket.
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
using Welroren.MDA.Base.Client;

namespace Welroren.MDA.Tools
{
	//class 名字无关紧要。基类不要改。可以改 HostName属性的内容,以让HostName对应你想要改的实体的名字
	public  class mymda_RolePermission_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{
		  get{return "mymda_RolePermission_Edit" ;}
		}
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
	
			
			// The plugin belongs to the entity client itself, so the only guard is the null check
			// on sender.
			if(sender!=null)
			{
			TableKeyAssignClientPlugIn Temp1=new TableKeyAssignClientPlugIn(sender) ;
			Temp1.Owner=sender ;
			Temp1.AssignTableName="RoleList";
			Temp1.SelectTableName="PermissionList";
			Temp1.SelectTableCheckFieldName="IsAssign";
			// Four names drive the plugin: RoleList is the table assigned to, PermissionList is
			// the table picked from with IsAssign as its check field, and RolePermission receives
			// the result.
			Temp1.AssignResultTableName="RolePermission";

			sender.AddPlugin(1, Temp1, PluginSocketReplaceCode.Replace) ;
			}
		}
	}

	public class F__273189: BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mymda_RolePermission_Edit__EntityClient () ;
		}
	}

}
