/*
 * Hooks the system-settings entity, which extends from its option table, so that the shared
 * current options are refreshed when the extend step runs. Unlike the company-settings client, it
 * registers no table handlers for loading, validating or saving.
 */
namespace MDA.Support 
{
    /// <summary>
    /// Option_SystemInfo
    /// </summary>
    public class Option_SystemInfo__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
    	public override string HostName
    	{
    		get
    		{
    			return "Option_SystemInfo";
    		}
    	}
    	
    	protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
    	{
    		#region EntityExtendTable1
    		if (sender != null)
    		{
    			var plugin1 = new Welroren.MDA.PlugIn.EntityExtendClient(sender);
    			plugin1.Owner = sender;
    			plugin1.Options = Welroren.MDA.PlugIn.EntityExtendOption.FromOptionTable;
    			plugin1.Extend = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.MDEntityClient>(__DD107905);
    			sender.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    	#region method Defines
    	private bool __DD107905(object sender, Welroren.MDA.Base.MDEntityClient e)
    	{
    		#region Code
    		
    		// After this call, readers of TOption.Current see freshly loaded option values.
    		Welroren.MDA.Base.TOption.Current.Refresh();
    		return false;
    		#endregion
    	}
    	#endregion
    }
}
