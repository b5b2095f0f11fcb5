/*
 * Adds two behaviours to the form-view edit form. The C__16735 control gets a checkbox plug-in
 * bound to IsPrefer with IsRadioCheck on. The LoadFormat bar item is enabled from
 * FormviewService.HasFormat and, when run, calls FormviewService.Load. Each plug-in is attached
 * only when its control or bar item is found, so a form that lacks one still loads the other.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mdFormView_Edit
    /// </summary>
    public class mdFormView_Edit__Form : Welroren.MDA.Base.PluginSocket_IBaseMDForm
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mdFormView_Edit";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.IBaseMDForm sender)
    	{
    		#region CheckedPlugin1
    		Welroren.MDA.Base.IEditWrapper control1 = null;
    		control1 =sender.EditWrappers["C__16735", true];
    		if (control1 != null)
    		{
    			Welroren.MDA.PlugIn.SimpleCheckedPlugin plugin1 = new Welroren.MDA.PlugIn.SimpleCheckedPlugin(control1);
    			plugin1.Owner = control1;
    			plugin1.FieldName = "IsPrefer";
    			plugin1.IsRadioCheck = true;
    			control1.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region Menu_MenuBarPlugIn1
    		Welroren.MDA.Base.IBarItem item1 = null;
    		item1 =sender.GetBarItem("LoadFormat", true);
    		if (item1 != null)
    		{
    			Welroren.MDA.PlugIn.MenuBarPlugIn menu1 = new Welroren.MDA.PlugIn.MenuBarPlugIn(item1);
    			menu1.Owner = item1;		
    			menu1.IsEnable = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.IBaseMDForm>(__DD2009273);
    			menu1.CommandExpr = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.IBaseMDForm>(__DD2009274);
    			item1.AddPlugin(1, menu1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    	#region method Defines
    	private bool __DD2009273(object sender, Welroren.MDA.Base.IBaseMDForm e)
    	{
    		#region Code
    		
    		// The enabled state is simply HasFormat's result, checked each time IsEnable is
    		// evaluated.
    		return Welroren.MDA.Forms.FormviewService.HasFormat();
    		#endregion
    	}
    	private bool __DD2009274(object sender, Welroren.MDA.Base.IBaseMDForm e)
    	{
    		#region Code
    		
    		Welroren.MDA.Forms.FormviewService.Load();
    		// Returns true after loading the format.
    		return true;
    		#endregion
    	}
    	#endregion
    }
}
