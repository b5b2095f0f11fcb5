/*
 * Binds the IsAssign field of the TGridView grid to a checkbox plug-in with IsRadioCheck off, so
 * several rows can be ticked. IsAssign is the same column name that the role-report entity client
 * fills after a fetch and reads before an update.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mymda_ReportFmtAssign
    /// </summary>
    public class mymda_ReportFmtAssign__Form : Welroren.MDA.Base.PluginSocket_IBaseMDForm
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mymda_ReportFmtAssign";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.IBaseMDForm sender)
    	{
    		#region CheckedPlugin1
    		Welroren.MDA.Base.IEditWrapper control1 = null;
    		control1 =sender.EditWrappers["TGridView", true];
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
