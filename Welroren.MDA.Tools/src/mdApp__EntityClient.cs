/*
 * Replaces the Insert function of the mdApp entity client with a plugin that opens the
 * mdApp.AddBox form on top of the current form. Before the form opens, __DD158270 marks the
 * function context as done. If the Funcs indexer returns nothing, or returns something other than
 * an MDFunctionClient, no plugin is registered.
 */
namespace Welroren.MDA.Tools
{
	public class mdApp__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		public override string HostName
		{
			get
			{
				return "mdApp";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
		{
			Welroren.MDA.Base.MDFunctionClient func = null;
			func = (sender.Funcs["Insert", true] as Welroren.MDA.Base.MDFunctionClient);
			if (func != null)
			{
				Welroren.MDA.PlugIn.OpenFormForFunc1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
				plugin1.Owner = func;
				plugin1.FormName = @"mdApp.AddBox";
				// __DD158270 is bound here as the hook that runs before the form opens.
				plugin1.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD158270);
				plugin1.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.OpenOnTopForm;
				plugin1.Options = Welroren.MDA.PlugIn.FuncExecutorOption.ReplaceDefault;
				plugin1.NewForm = false;
				func.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDFunctionClient>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

		private bool __DD158270(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
		{
			// Sets IsDone on the function context and returns true unconditionally, so no value
			// from the record or context changes the result.
			e.FunctionContext.IsDone = true;
			return true;
		}

	} // endof class mdApp__EntityClient

	public class F__16310 : Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdApp__EntityClient();
		}
	}
} // endof namespace Welroren.MDA.Tools
