/*
 * Wires the entity client named mdPath_Edit so its Path table is shown as a client tree. Tree
 * numbers are created, and Short_Name gives the node text. The plugin is skipped when the table
 * lookup returns null.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdPath_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdPath_Edit";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDTable t = null;
			t = sender.GetTable("Path", true);
			if ((t != null))
			{
				ClientTreePlugin p = new ClientTreePlugin(t);
				p.Owner = t;
				p.IsCreateTreeNo = true;
				p.NameField = "Short_Name";
				t.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
		}
	}
}
