/*
 * Binds the IsPrefer field of the GridmdReportFmt grid to a checkbox plug-in with IsRadioCheck on,
 * on the report-format preference form. It is added to slot 1 with Replace only when the grid
 * wrapper is found.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mdReportFmt_Prefer
    /// </summary>
    public class mdReportFmt_Prefer__Form : Welroren.MDA.Base.PluginSocket_IBaseMDForm
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mdReportFmt_Prefer";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.IBaseMDForm sender)
    	{
    		#region CheckedPlugin1
    		Welroren.MDA.Base.IEditWrapper control1 = null;
    		control1 =sender.EditWrappers["GridmdReportFmt", true];
    		if (control1 != null)
    		{
    			Welroren.MDA.PlugIn.SimpleCheckedPlugin plugin1 = new Welroren.MDA.PlugIn.SimpleCheckedPlugin(control1);
    			plugin1.Owner = control1;
    			plugin1.FieldName = "IsPrefer";
    			plugin1.IsRadioCheck = true;
    			control1.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    }
}
