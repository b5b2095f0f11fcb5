/*
 * Registers a parameter collector on the Confirm function of the culture field load form. With
 * SelectRecord set, it gathers the selected record's non-primary-key fields as out parameters sent
 * from client to server.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdCultureField_LoadValue__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdCultureField_LoadValue";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDFunctionClient func = null;
			func = sender.Funcs[@"Confirm",true];
			if(func != null)
			{
				if(true)
				{
					// The save form registers this same collector on its own Confirm, so only
					// HostName tells the two sockets apart.
					FuncParamCollector plugin = new FuncParamCollector(func);
					plugin.Owner = func;
					plugin.ParamType = FunctionParamType.Out;
					plugin.FieldSelector = FieldSelectType.NonePK;
					plugin.FieldNames = new string[]{@"" };		
					plugin.ParamDirection = ParamDirection.ClientToServer;		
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
	public class F__183117 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Returns a new socket on every call and does not read host.
			return new mdCultureField_LoadValue__EntityClient();
		}
	}
}
