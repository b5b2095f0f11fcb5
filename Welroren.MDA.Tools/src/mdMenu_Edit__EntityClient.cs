/*
 * Wires the entity client named mdMenu_Edit. The FormOpen function opens the form named by its
 * Form_id parameter, using the HitCache open option. The mdMenu table gets a ModelUpdatorClient
 * plugin.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdMenu_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdMenu_Edit";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient fc = null;
			fc = sender.Funcs["FormOpen", true];
			if ((fc != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(fc);
				p.Owner = fc;
				p.FormExpr = new EventExpr<string, FunctionContext>(this.__DD2017504, "Form_id");
				p.OpenOptions = FormOpenerOption.HitCache;
				p.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
			MDTable t = null;
			t = sender.GetTable("mdMenu", true);
			if ((t != null))
			{
				ModelUpdatorClient f = new ModelUpdatorClient(t);
				f.Owner = t;
				t.AddPlugin(1, f, PluginSocketReplaceCode.NoReplace);
			}
		}
		
		/// <summary>
		/// Looks the form up by Form_id, passing false. Returns its base Name, or an empty string
		/// when GetByID returns null.
		/// </summary>
		private string __DD2017504(object sender, FunctionContext e)
		{
			int formid = ((RecField)((ParamContext)e)["Form_id"]).AsInt;
			FormDefine fd = FormDefine.GetByID(formid, false);
			if ((fd != null))
			{
				return ((BaseModalObject<int>)(fd)).Name;
			}
			else
			{
				return "";
			}
		}
	}
}
