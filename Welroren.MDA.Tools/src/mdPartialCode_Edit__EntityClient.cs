/*
 * Wires the entity client named mdPartialCode_Edit. The CodeEdit function opens a plugin code
 * editor set for client code. Each new PartialCode row is prefilled from the owner's properties.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdPartialCode_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdPartialCode_Edit";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient fc = null;
			fc = sender.Funcs["CodeEdit", true];
			if ((fc != null))
			{
				PluginCodeEditorPlugin f1 = new PluginCodeEditorPlugin(fc);
				f1.Owner = fc;
				f1.IsForClient = true;
				f1.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(1, f1, PluginSocketReplaceCode.NoReplace);
			}
			MDTable t = null;
			t = sender.GetTable("PartialCode", true);
			if ((t != null))
			{
				MDTableEventPlugin p = new MDTableEventPlugin(t);
				p.Owner = t;
				p.Event = new EventExpr<bool, object>(this.__DD175145, "");
				p.EventType = MDTableEventType.NewRow;
				t.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
		}
		
		/// <summary>
		/// New-row handler: copies MDClass_Code and Owner_ID from the owner's properties into the
		/// row, each only when that property exists. It requires the event argument to be a
		/// TRowArgs, and returns false.
		/// </summary>
		private bool __DD175145(object sender, object e)
		{
			TRowArgs ev = e as TRowArgs;
			if (this.Owner.Props.HasField("MDClass_Code"))
			{
				ev.Row["MDClass_Code"] = this.Owner.Props["MDClass_Code"].Value;
			}
			if (this.Owner.Props.HasField("Owner_ID"))
			{
				ev.Row["Owner_ID"] = this.Owner.Props["Owner_ID"].Value;
			}
			return false;
		}
	}
}
