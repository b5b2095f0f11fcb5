/*
 * Hosts plugins on the form whose HostName is mymda_UserRole_Assign. When plugins load, it fetches
 * the RoleListEx edit wrapper from the sender and, only if one comes back, attaches a
 * SimpleCheckedPlugin to that wrapper's IsAssign column.
 */
using System.Windows.Forms;
using Welroren.MDA;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace MDA.Support
{
public class mymda_UserRole_Assign__Form : PluginSocket_IBaseMDForm	//Form class will host the plugins
{
	public override string HostName
	{
		get { return "mymda_UserRole_Assign"; }
	}

	protected override void OnLoadPlugins(IBaseMDForm sender)
	{
		IEditWrapper void_RoleListEx = null;
		// A null result skips plugin setup, leaving RoleListEx without the IsAssign plugin.
		void_RoleListEx = sender.EditWrappers["RoleListEx", true];
		if (void_RoleListEx != null)
		{
			//Plugin for column [IsAssign] in grid [RoleListEx] 
			SimpleCheckedPlugin simpleCheckedPlugin1 = new SimpleCheckedPlugin(void_RoleListEx);
			simpleCheckedPlugin1.Owner = void_RoleListEx;
			simpleCheckedPlugin1.FieldName = "IsAssign";
			simpleCheckedPlugin1.IsRadioCheck = false;
			void_RoleListEx.AddPlugin(1, simpleCheckedPlugin1);
		}
	}
}
}
