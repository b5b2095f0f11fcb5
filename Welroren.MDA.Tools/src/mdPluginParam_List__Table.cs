/*
 * Wires the ParamText column of the table named "mdPluginParam_List" to a
 * PluginParamEditorContext. Five event plugins are registered in order 1 to 5: Seeking,
 * BindEditing, Changed, Changing and Relationing. Each handler builds a context from the event row
 * and passes it to the editor's TextSeeking, TextChanging, TextChanged or Relating method. All
 * five handlers return false. PluginTypeParam_ID gets a form opener filtered on its own value, and
 * ParamExpr_ID gets a template-class plugin for context expressions, the same way the edit table
 * does.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Plugin;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.mda;


namespace Welroren.MDA.Tools
{
public class mdPluginParam_List__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdPluginParam_List";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "PluginTypeParam_ID", true);
		if (field != null)
		{
			OpenFormForField1 field_6 = new OpenFormForField1(field); 
			field_6.Owner = field; 
			field_6.FormName = "mdPluginParam"; 
			field_6.Where = new ConstExpr<string, IRecContext>("<PluginTypeParam_ID> = @PluginTypeParam_ID"); 
			field_6.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(2, field_6, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			MDFieldEventPlugin field_7 = new MDFieldEventPlugin(field); 
			field_7.Owner = field; 
			field_7.Event = new EventExpr<bool, object>(__DD305916, ""); 
			field_7.EventType = MDFieldEventType.Seeking; 
			field.AddPlugin(1, field_7, PluginSocketReplaceCode.Append); 
		}
		// ParamText is looked up again before each registration, so each event plugin attaches
		// only if that field resolves under this host name.
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			MDFieldEventPlugin field_8 = new MDFieldEventPlugin(field); 
			field_8.Owner = field; 
			field_8.Event = new EventExpr<bool, object>(__DD305918, ""); 
			field_8.EventType = MDFieldEventType.BindEditing; 
			field.AddPlugin(2, field_8, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			MDFieldEventPlugin field_9 = new MDFieldEventPlugin(field); 
			field_9.Owner = field; 
			field_9.Event = new EventExpr<bool, object>(__DD305920, ""); 
			field_9.EventType = MDFieldEventType.Changed; 
			field.AddPlugin(3, field_9, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			MDFieldEventPlugin field_10 = new MDFieldEventPlugin(field); 
			field_10.Owner = field; 
			field_10.Event = new EventExpr<bool, object>(__DD305922, ""); 
			field_10.EventType = MDFieldEventType.Changing; 
			field.AddPlugin(4, field_10, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamText", true);
		if (field != null)
		{
			MDFieldEventPlugin field_11 = new MDFieldEventPlugin(field); 
			field_11.Owner = field; 
			field_11.Event = new EventExpr<bool, object>(__DD305926, ""); 
			field_11.EventType = MDFieldEventType.Relationing; 
			field.AddPlugin(5, field_11, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "ParamExpr_ID", true);
		if (field != null)
		{
			TemplateClassPlugin field_12 = new TemplateClassPlugin(field); 
			field_12.Owner = field; 
			field_12.ClassIDFieldName = "ParamExpr_ID"; 
			field_12.TempName = "mdPluginParamExpr"; 
			field_12.ClassType = RegisterClassType.ContextExpr; 
			field_12.DataType = TDataType.String; 
			field_12.ClassFmtFieldName = "ParamExpr"; 
			field.AddPlugin(1, field_12, PluginSocketReplaceCode.Append); 
		}
	}	
	/// <summary>
	/// Seeking handler that lets the editor run its lookup for the row in TFieldSeekArgs.
	/// </summary>
	private bool __DD305916(object sender, object e)
	{ 
		var args = e as TFieldSeekArgs;
		var cmd = new PluginParamEditorContext(args.Row);
		cmd.Editor.TextSeeking(sender, cmd);
		return false;
	}	
	/// <summary>
	/// When editing begins, the context gets a null proposed value. If ParamText already has
	/// content, TextChanging decides whether editing may start, and a false result cancels it.
	/// </summary>
	private bool __DD305918(object sender, object e)
	{ 
		var args = e as TFieldEditArgs;
		PluginParamEditorContext cmd = new PluginParamEditorContext(args.Row, null);
		if (!cmd.ParamText.IsEmpty())
			args.Cancel = ! cmd.Editor.TextChanging(sender, cmd);
		return false;
	}	
	/// <summary>
	/// After a change, a null value clears ParamText and ParamValue on the row through
	/// AssignNoTrig. TextChanged then runs in both cases, so the editor also sees the cleared
	/// state.
	/// </summary>
	private bool __DD305920(object sender, object e)
	{ 
		var args = e as TFieldChangeArgs;
		if (args.Field.IsNull())
		{
			args.Field.Table.Fields["ParamText"].AssignNoTrig(args.Row, null);
			args.Field.Table.Fields["ParamValue"].AssignNoTrig(args.Row,  null);
		}
		var cmd = new PluginParamEditorContext(args.Row);
		cmd.Editor.TextChanged(sender, cmd);
		return false;
	}	
	/// <summary>
	/// Before a change, a null proposed state clears both columns and the editor is not called.
	/// Otherwise the proposed value goes into the context, and TextChanging returning false sets
	/// Cancel, which rejects the new value.
	/// </summary>
	private bool __DD305922(object sender, object e)
	{ 
		var args = e as TFieldChangeArgs;
		if (args.Field.IsNull())
		{
			args.Field.Table.Fields["ParamText"].AssignNoTrig(args.Row, null);
			args.Field.Table.Fields["ParamValue"].AssignNoTrig(args.Row,  null);
		}
		else
		{
			PluginParamEditorContext cmd = new PluginParamEditorContext(args.Row, args.ProposedValue);
			args.Cancel = ! cmd.Editor.TextChanging(sender, cmd);
		}
		return false;
	}	
	/// <summary>
	/// Relationing handler that hands the row to the editor's Relating method.
	/// </summary>
	private bool __DD305926(object sender, object e)
	{ 
		var args = e as TFieldRelationArgs;
		var cmd = new PluginParamEditorContext(args.Row);
		cmd.Editor.Relating(sender, cmd);
		return false;
	}
	
}
}
