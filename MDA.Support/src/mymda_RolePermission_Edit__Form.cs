/*
 * Sets up checkbox behaviour on the role-permission edit form. The CheckTree control gets a
 * checkbox plug-in bound to IsAssign with IsRadioCheck off. The edit wrapper named IsAssign gets a
 * tree plug-in that passes check changes from parent to children and from children to parent. Each
 * plug-in is attached only when its wrapper is found.
 */
namespace MDA.Support 
{
    /// <summary>
    /// mymda_RolePermission_Edit
    /// </summary>
    public class mymda_RolePermission_Edit__Form : Welroren.MDA.Base.PluginSocket_IBaseMDForm
    {
    	public override string HostName
    	{
    		get
    		{
    			return "mymda_RolePermission_Edit";
    		}
    	}
    
    	protected override void OnLoadPlugins(Welroren.MDA.Base.IBaseMDForm sender)
    	{
    		#region CheckedPlugin1
    		Welroren.MDA.Base.IEditWrapper control1 = null;
    		control1 =sender.EditWrappers["CheckTree", true];
    		if (control1 != null)
    		{
    			Welroren.MDA.PlugIn.SimpleCheckedPlugin plugin1 = new Welroren.MDA.PlugIn.SimpleCheckedPlugin(control1);
    			plugin1.Owner = control1;
    			plugin1.FieldName = "IsAssign";
    			plugin1.IsRadioCheck = false;
    			control1.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region CheckTreeManager1
    		Welroren.MDA.Base.IEditWrapper control2 = null;
    		// This lookup is by the name IsAssign, not CheckTree, so the tree plug-in attaches
    		// only if a wrapper with that name exists.
    		control2 =sender.EditWrappers["IsAssign", true];
    		if (control2 != null)
    		{
    			Welroren.MDA.PlugIn.TreeCheckBoxSelectedPlugin plugin2 = new Welroren.MDA.PlugIn.TreeCheckBoxSelectedPlugin(control2);
    			plugin2.Owner = control2;
                plugin2.IsChildChangIfParentChang = true;
                plugin2.IsParentChangIfChildChang = true;
    			control2.AddPlugin(1, plugin2, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    }
}
