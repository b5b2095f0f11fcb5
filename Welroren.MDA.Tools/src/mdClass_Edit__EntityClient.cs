/*
 * Binds the class edit entity's FromPlugin function to open the plugin edit form automatically for
 * the selected class record.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdClass_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdClass_Edit";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDFunctionClient func = null;
			func = sender.Funcs[@"FromPlugin",true];
			if(func != null)
			{
				if(true)
				{
					OpenFormForFunc1 plugin = new OpenFormForFunc1(func);
					plugin.Owner = func;
					plugin.FormName = @"mdPlugin.Edit";
					// Matches plugins whose client or server loader ID equals the Class_ID
					// parameter, so one class lists plugins loaded on either side.
					plugin.Where = new ConstExpr<string,IRecContext>("<ClientPluginLoader_ID> = @Class_ID\r\nor <ServerPluginLoader_ID> = @Class_ID");
					plugin.OpenOptions = FormOpenerOption.AutoOpen;
					plugin.Options = FuncExecutorOption.SelectRecord;
					func.AddPlugin(1,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			#endregion
		}
	}
}
namespace Welroren.MDA.Tools
{
	public class F__223734 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Returns a new socket on every call and does not read host.
			return new mdClass_Edit__EntityClient();
		}
	}
}
