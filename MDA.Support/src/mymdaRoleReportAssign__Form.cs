/*
 * Binds the IsAssign field of the GridRoles grid to a checkbox plug-in with IsRadioCheck off, so
 * a role ticked on the form of a format's roles reaches its row at once, as on the other tick grids.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mymdaRoleReportAssign
    /// </summary>
    public class mymdaRoleReportAssign__Form : Welroren.MDA.Base.PluginSocket_IBaseMDForm
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mymdaRoleReportAssign";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.IBaseMDForm sender)
    	{
    		#region CheckedPlugin1
    		Welroren.MDA.Base.IEditWrapper control1 = null;
    		control1 =sender.EditWrappers["GridRoles", true];
    		if (control1 != null)
    		{
    			Welroren.MDA.PlugIn.SimpleCheckedPlugin plugin1 = new Welroren.MDA.PlugIn.SimpleCheckedPlugin(control1);
    			plugin1.Owner = control1;
    			plugin1.FieldName = "IsAssign";
    			plugin1.IsRadioCheck = false;
    			control1.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    }
}
