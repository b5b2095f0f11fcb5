/*
 * Wires the entity client named mdMainMenu so that a change of Menu_ID in mdMenu_Cond, after the
 * change, triggers the OpenForm function. OpenForm carries two plugins. The order 1 plugin accepts
 * pending changes on the owner's data table. The order 10 plugin opens the form named by the
 * Form_ID parameter and refuses to open it again while it is already open.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdMainMenu__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdMainMenu";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient fc = null;
			fc = sender.Funcs["OpenForm", true];
			if ((fc != null))
			{
				FuncClientExecutor f1 = new FuncClientExecutor(fc);
				f1.Owner = fc;
				f1.RunExpr = new EventExpr<bool, FunctionContext>(this.__DD329964, "");
				f1.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(1, f1, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["OpenForm", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f2 = new OpenFormForFunc1(fc);
				f2.Owner = fc;
				f2.FormExpr = new EventExpr<string, FunctionContext>(this.__DD329595, "Form_ID");
				f2.OpenOptions = FormOpenerOption.ForbidRepeateOpenForm;
				f2.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(10, f2, PluginSocketReplaceCode.NoReplace);
			}
			MDTable t = null;
			t = sender.GetTable("mdMenu_Cond", true);
			if ((t != null))
			{
				FieldChangeTrigFunction p = new FieldChangeTrigFunction(t);
				p.Owner = t;
				p.FuncName = "OpenForm";
				p.TrigPoint = ClientTableHookerPoint.ChangeAfter;
				p.TriggerFields = new string[] {
						"Menu_ID"};
				t.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
		}
		
		private bool __DD329964(object sender, FunctionContext e)
		{
			// Accepts changes on the owner's DTable and returns false.
			this.Owner.DTable.AcceptChanges();
			return false;
		}
		
		/// <summary>
		/// Gives the name of the form to open. A set Form_ID is looked up with FormDefine.GetByID,
		/// passing true, and yields its Form_Name. A null Form_ID yields an empty string.
		/// </summary>
		private string __DD329595(object sender, FunctionContext e)
		{
			if ((!((RecField)((ParamContext)e)["Form_ID"]).IsNull))
			{
				return FormDefine.GetByID(((RecField)((ParamContext)e)["Form_ID"]).AsInt, true).Form_Name;
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
