/*
 * Adds a single plugin to the "mdPluginTypeParam" host. On Param_Name it opens the
 * "mdPluginType.List" form, filtered to records whose Param_Name equals the current row's value,
 * and runs its first query at once.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Plugin;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.mda;


namespace Welroren.MDA.Tools
{
public class mdPluginTypeParam__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdPluginTypeParam";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "Param_Name", true);
		if (field != null)
		{
			OpenFormForField1 field_8 = new OpenFormForField1(field); 
			field_8.Owner = field; 
			field_8.FormName = "mdPluginType.List"; 
			field_8.Where = new ConstExpr<string, IRecContext>("<Param_Name> = @Param_Name"); 
			field_8.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(1, field_8, PluginSocketReplaceCode.Append); 
		}
	}	
}
}
