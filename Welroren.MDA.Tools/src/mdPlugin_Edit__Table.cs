/*
 * Attaches plugins to the table named "mdPlugin_Edit". Owner_ID opens an editor form chosen from
 * MDClass_Code and filtered by Container_ID. PluginType_ID gets a type selector. Debugger_ID is
 * filled in on the client: it gets the session developer's id when either debug flag is set and
 * DBNull otherwise. The handlers read only the record context passed to them, plus the current
 * session.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Plugin;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base.mda;
using System.IO;


namespace Welroren.MDA.Tools
{
public class mdPlugin_Edit__Table : PluginSocket_MDTable
{
	public override string HostName
	{
		get
		{
			return "mdPlugin_Edit";
		}
	}
	protected override void OnLoadPlugins(MDTable sender)
	{
		MDField field = null;
		field = sender.GetFieldByInterface(this.HostName, "Owner_ID", true);
		if (field != null)
		{
			OpenFormForField1 field_23 = new OpenFormForField1(field); 
			field_23.Owner = field; 
			// The form name and the filter are both computed per row, and each names the record
			// fields it depends on, so the opener matches the owner's kind.
			field_23.FormExpr = new EventExpr<string, IRecContext>(__DD160818, "MDClass_Code"); 
			field_23.Where = new EventTemplate<IRecContext>(__DD160831, "MDClass_Code,Container_ID"); 
			field_23.Options = FormOpenerOption.ExecuteFirstQuery; 
			field.AddPlugin(3, field_23, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "PluginType_ID", true);
		if (field != null)
		{
			PluginTypeIDSelector field_24 = new PluginTypeIDSelector(field); 
			field_24.Owner = field; 
			field.AddPlugin(2, field_24, PluginSocketReplaceCode.Append); 
		}
		field = sender.GetFieldByInterface(this.HostName, "Debugger_ID", true);
		if (field != null)
		{
			ClientAssignor2_ForField field_25 = new ClientAssignor2_ForField(field); 
			field_25.Owner = field; 
			// The condition and the value expression share the same IsDebug/IsDebugParam test.
			field_25.Condition = new EventExpr<bool, IRecContext>(__DD190016, "IsDebug,IsDebugParam"); 
			field_25.Expr = new EventExpr<object, IRecContext>(__DD190017, "IsDebug,IsDebugParam"); 
			field_25.TrigPoint = (ClientTableHookerPoint)772; 
			field_25.TriggerFields = new string[]{string.Empty}; 
			field_25.NoOverride = false; 
			field_25.NoTrig = false; 
			field_25.NoLookUp = false; 
			field_25.NoModifyAssignedField = false; 
			field_25.AJAXType = AJAXTypeCode.No; 
			field_25.DelayMilliseconds = 0; 
			field.AddPlugin(1, field_25, PluginSocketReplaceCode.Append); 
		}
	}	
	/// <summary>
	/// Maps a class code to the form that edits it. The three entity codes share "mdEntity.Edit",
	/// the three form codes share "mdForm.Edit", and field codes open "mdField.List". Any other
	/// code gives an empty name.
	/// </summary>
	private string __DD160818(object sender, IRecContext e)
	{
		switch ( e["MDClass_Code"].AsSByte)
		{
			case (sbyte)MDClassCode.mdAtom:
				return "mdAtom.Edit";
			case (sbyte)MDClassCode.mdEntity:
				return "mdEntity.Edit";
			case (sbyte)MDClassCode.mdFormEntity:
				return "mdEntity.Edit";
			case (sbyte)MDClassCode.mdTreeEntity:
				return "mdEntity.Edit";
			case (sbyte)MDClassCode.mdField:
				return "mdField.List";
			case (sbyte)MDClassCode.mdTable:
				return "mdTable.Edit";
			case (sbyte)MDClassCode.mdForm:
				return "mdForm.Edit";
			case (sbyte)MDClassCode.mdRowForm:
				return "mdForm.Edit";
			case (sbyte)MDClassCode.mdTreeForm:
				return "mdForm.Edit";
		}
		return "";
	}	
	/// <summary>
	/// Builds "key = Container_ID", with the key column chosen by class code. For example, mdField
	/// or mdTable with Container_ID 12 writes "&lt;Table_ID&gt; = 12".
	/// </summary>
	private void __DD160831(object sender, IRecContext e, TextWriter Response)
	{
		string pkCond = "";
		switch ( e["MDClass_Code"].AsSByte)
		{
			case (sbyte)MDClassCode.mdAtom:
				pkCond = "<Atom_ID>";
				break;
			case (sbyte)MDClassCode.mdEntity:
			case (sbyte)MDClassCode.mdFormEntity:
			case (sbyte)MDClassCode.mdTreeEntity:
				pkCond = "<Entity_ID>";
				break;
			case (sbyte)MDClassCode.mdField:
			case (sbyte)MDClassCode.mdTable:
				pkCond = "<Table_ID>";
				break;
			case (sbyte)MDClassCode.mdRowForm:
			case (sbyte)MDClassCode.mdForm:
			case (sbyte)MDClassCode.mdTreeForm:
				pkCond = "<Form_ID>";
				break;
			default:
				pkCond = "";
				break;
		}
		string s = string.Format("{0} = {1}", pkCond, e["Container_ID"].AsInt); 
		Response.Write(s);
	}	
	/// <summary>
	/// Gate for the Debugger_ID assignment: true when either debug flag is set.
	/// </summary>
	private bool __DD190016(object sender, IRecContext e)
	{
		return e["IsDebug"].AsBool || e["IsDebugParam"].AsBool;
	}	
	/// <summary>
	/// Gives the current session's Developer_ID when a debug flag is on, otherwise DBNull.Value, so
	/// clearing both flags also clears the debugger.
	/// </summary>
	private object __DD190017(object sender, IRecContext e)
	{
		if (e["IsDebug"].AsBool || e["IsDebugParam"].AsBool)
			return AppEnv.Current.Session.Developer_ID;
		return DBNull.Value;
	}
	
}
}
