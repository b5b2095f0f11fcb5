/*
 * Wires the entity client named mdPath_Help so its mdPath_Help table is shown as a client tree.
 * Tree numbers are created, and Path_Title gives the node text. The plugin is skipped when the
 * table lookup returns null.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdPath_Help__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdPath_Help";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDTable t = null;
			t = sender.GetTable("mdPath_Help", true);
			if ((t != null))
			{
				ClientTreePlugin p = new ClientTreePlugin(t);
				p.Owner = t;
				p.IsCreateTreeNo = true;
				p.NameField = "Path_Title";
				t.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
		}
	}
}
