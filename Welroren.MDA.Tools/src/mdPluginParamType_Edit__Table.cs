/*
 * Adds plugins to the table named "mdPluginParamType_Edit" while it loads. A client-side duplicate
 * checker rejects repeated PluginParamType_Name values as an error, not a warning. A form opener
 * on the Usage field shows the plugin types that use the current parameter type.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Plugin;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.mda;
using System.IO;


namespace Welroren.MDA.Tools
{
public class mdPluginParamType_Edit__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdPluginParamType_Edit";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		if (sender != null)
		{
			ClientDupChecker_ForTable field_3 = new ClientDupChecker_ForTable(sender); 
			field_3.Owner = sender; 
			field_3.Fields = new string[]{"PluginParamType_Name"}; 
			field_3.Msg = new ConstExpr<string, IRecContext>("插件参数类型 不能重复"); 
			field_3.IsWarning = false; 
			sender.AddPlugin(2, field_3, PluginSocketReplaceCode.Append); 
		}
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "Usage", true);
		if (field != null)
		{
			OpenFormForField1 field_4 = new OpenFormForField1(field); 
			field_4.Owner = field; 
			field_4.FormName = "mdPluginType.Edit"; 
			// The filter is built per record by __DD74978, which reads PluginParamType_ID from the
			// record context.
			field_4.Where = new EventTemplate<IRecContext>(__DD74978, "PluginParamType_ID"); 
			field_4.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(1, field_4, PluginSocketReplaceCode.Append); 
		}
	}	
	/// <summary>
	/// Writes a subquery condition to Response. For example, PluginParamType_ID 5 yields
	/// "&lt;PluginType_ID&gt; in (select x.PluginType_ID from mdPluginTypeParam x where
	/// x.PluginParamType_ID=5)".
	/// </summary>
	private void __DD74978(object sender, IRecContext e, TextWriter Response)
	{
		string s = "<PluginType_ID> in (select x.PluginType_ID from mdPluginTypeParam x where x.PluginParamType_ID=";
		Response.Write(s);
		Response.Write(e["PluginParamType_ID"].AsInt);
		Response.Write(")");
	}
	
}
}
