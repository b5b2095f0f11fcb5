/*
 * Attaches field plugins to the table named "mdPluginParam_Edit". PluginTypeParam_ID opens the
 * mdPluginParam form filtered on the row's own value. ParamText gets a PluginParamEditorHandler.
 * ParamExpr_ID gets a template-class plugin for context expressions. Each field is looked up by
 * interface name, and any field that is absent is skipped.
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
public class mdPluginParam_Edit__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdPluginParam_Edit";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "PluginTypeParam_ID", true);
		if (field != null)
		{
			OpenFormForField1 field_27 = new OpenFormForField1(field); 
			field_27.Owner = field; 
			field_27.FormName = "mdPluginParam"; 
			// The @PluginTypeParam_ID parameter is taken from the current row, so the form opens
			// on the matching records and runs its first query at once.
			field_27.Where = new ConstExpr<string, IRecContext>("<PluginTypeParam_ID> = @PluginTypeParam_ID"); 
			field_27.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(2, field_27, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			PluginParamEditorHandler field_28 = new PluginParamEditorHandler(field); 
			field_28.Owner = field; 
			field.AddPlugin(6, field_28, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamExpr_ID", true);
		if (field != null)
		{
			// ParamExpr_ID holds the registered class id and ParamExpr holds its format text, both
			// built from the "mdPluginParamExpr" template as string-typed context expressions.
			TemplateClassPlugin field_29 = new TemplateClassPlugin(field); 
			field_29.Owner = field; 
			field_29.ClassIDFieldName = "ParamExpr_ID"; 
			field_29.TempName = "mdPluginParamExpr"; 
			field_29.ClassType = RegisterClassType.ContextExpr; 
			field_29.DataType = TDataType.String; 
			field_29.ClassFmtFieldName = "ParamExpr"; 
			field.AddPlugin(1, field_29, PluginSocketReplaceCode.Append); 
		}
	}	
}
}
