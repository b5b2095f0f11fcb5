/*
 * Adds one plugin to the "mdProvider" host. On Table_Name it opens the "mdTable.Edit" form,
 * filtered to the table whose Table_Name equals the current row's value, and runs its first query
 * at once.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Plugin;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.mda;


namespace Welroren.MDA.Tools
{
public class mdProvider__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdProvider";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "Table_Name", true);
		if (field != null)
		{
			OpenFormForField1 field_2 = new OpenFormForField1(field); 
			field_2.Owner = field; 
			field_2.FormName = "mdTable.Edit"; 
			field_2.Where = new ConstExpr<string, IRecContext>("Table_Name = @Table_Name"); 
			field_2.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(1, field_2, PluginSocketReplaceCode.Append); 
		}
	}	
}
}
