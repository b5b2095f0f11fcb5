/*
 * Wires the entity client named mdInnerTool. It adds a tool button whose handler creates a new row
 * in the owner's main table. It also attaches plugins to the cmPreferField, IDServer, cmDBversion,
 * cmLogClock and Db_Tidy functions. Each function is looked up again before its plugin, and that
 * plugin is skipped when the lookup returns null. The AfterOpen handlers close the first form of
 * the open context and return true.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	
	
	public class mdInnerTool__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdInnerTool";
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			if ((sender != null))
			{
				EntityExtendClient p = new EntityExtendClient(sender);
				p.Owner = sender;
				p.Options = EntityExtendOption.AddToolButton;
				p.Extend = new EventExpr<bool, MDEntityClient>(this.__DD68781, "");
				sender.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
			MDFunctionClient fc = null;
			// cmPreferField is fetched three times and gets plugins at orders 1, 2 and 3: this
			// check plugin, then two form openers.
			fc = sender.Funcs["cmPreferField", true];
			if ((fc != null))
			{
				FuncClient f1 = new FuncClient(fc);
				f1.Owner = fc;
				// The check is the constant false, paired with
				// NonSelectRow_NoHandle_HandleEx1_HandleEx2; Db_Tidy below gets the same two
				// settings.
				f1.CheckExpr = new ConstExpr<bool, IRecContext>(false);
				f1.Options = FuncArgsHandleOption.NonSelectRow_NoHandle_HandleEx1_HandleEx2;
				fc.AddPlugin(1, f1, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["cmPreferField", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f2 = new OpenFormForFunc1(fc);
				f2.Owner = fc;
				f2.FormName = "cmPreferFieldValue";
				f2.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(this.__DD68685, "");
				// This opener refuses to open cmPreferFieldValue again while it is already open;
				// the next opener shows its form modally instead.
				f2.OpenOptions = FormOpenerOption.ForbidRepeateOpenForm;
				f2.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(2, f2, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["cmPreferField", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f3 = new OpenFormForFunc1(fc);
				f3.Owner = fc;
				f3.FormName = "cmPreferFieldValue_Main";
				f3.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(this.__DD108502, "");
				f3.OpenOptions = FormOpenerOption.ShowModalDialog;
				f3.Options = FuncExecutorOption.EntryButton;
				// Only this opener sets NewForm to false; the other openers leave it unset.
				f3.NewForm = false;
				fc.AddPlugin(3, f3, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["IDServer", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f4 = new OpenFormForFunc1(fc);
				f4.Owner = fc;
				f4.FormName = "mdNextID_Help";
				f4.OpenOptions = FormOpenerOption.ShowModalDialog;
				f4.Options = FuncExecutorOption.EntryButton;
				// IDServer's opener has no AfterOpen handler, unlike the cmPreferField,
				// cmDBversion and cmLogClock openers.
				fc.AddPlugin(1, f4, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["cmDBversion", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f5 = new OpenFormForFunc1(fc);
				f5.Owner = fc;
				f5.FormName = "cmDBversion";
				f5.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(this.__DD68804, "");
				f5.OpenOptions = FormOpenerOption.ForbidRepeateOpenForm;
				f5.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(1, f5, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["cmLogClock", true];
			if ((fc != null))
			{
				OpenFormForFunc1 f6 = new OpenFormForFunc1(fc);
				f6.Owner = fc;
				f6.FormName = "cmLogClock";
				f6.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(this.__DD68812, "");
				f6.OpenOptions = FormOpenerOption.ForbidRepeateOpenForm;
				f6.Options = FuncExecutorOption.EntryButton;
				fc.AddPlugin(1, f6, PluginSocketReplaceCode.NoReplace);
			}
			fc = sender.Funcs["Db_Tidy", true];
			if ((fc != null))
			{
				FuncClient f7 = new FuncClient(fc);
				f7.Owner = fc;
				f7.CheckExpr = new ConstExpr<bool, IRecContext>(false);
				f7.Options = FuncArgsHandleOption.NonSelectRow_NoHandle_HandleEx1_HandleEx2;
				fc.AddPlugin(1, f7, PluginSocketReplaceCode.NoReplace);
			}
		}
		
		/// <summary>
		/// Tool button handler: adds a row to the owner's main table, passing true, and returns
		/// false.
		/// </summary>
		private bool __DD68781(object sender, MDEntityClient e)
		{
			this.Owner.MTable.NewRow(true);
			return false;
		}
		
		/// <summary>
		/// AfterOpen handler for cmPreferFieldValue: closes the context's first form and returns
		/// true. The three handlers below do the same for their own forms.
		/// </summary>
		private bool __DD68685(object sender, FormOpenPluginContext e)
		{
			e.FirstForm.AsForm.Close();
			return true;
		}
		
		private bool __DD108502(object sender, FormOpenPluginContext e)
		{
			e.FirstForm.AsForm.Close();
			return true;
		}
		
		private bool __DD68804(object sender, FormOpenPluginContext e)
		{
			e.FirstForm.AsForm.Close();
			return true;
		}
		
		private bool __DD68812(object sender, FormOpenPluginContext e)
		{
			e.FirstForm.AsForm.Close();
			return true;
		}
	}
}
