/*
 * Wires three kinds of behaviour into the mdETable_Edit table. Client-side assignors copy
 * Table_Name and Table_Title from the current record into ETable_Name and ETable_Title. A plugin
 * form loader goes on PlugIn, and a where-clause on MasterETable_ID is built from the parent
 * record's Entity_id. The three private methods are the delegates these plugins call with a record
 * context. Each field lookup is checked on its own, so a missing field skips only its own plugin.
 */
using System;
using System.IO;
using Lanlanix.Log;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Sys;

namespace Welroren.MDA.Tools
{
	public class mdETable_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		private object GetTableName(object sender, IRecContext e)
		{
			return Convert.ToString( e["Table_Name"].AsString);
		}
		private object GetTableTitle(object sender, IRecContext e)
		{
			return Convert.ToString( e["Table_Title"].AsString);
		}
		/// <summary>
		/// Writes a SQL comparison into Response in three parts: the Sql form of this record's
		/// Entity_id column, an equals sign, and the parent's Entity_id as an integer. A parent
		/// value of 42 yields "&lt;column&gt;=42", and because the value is an integer it needs no
		/// quoting. e.Parent is dereferenced directly, so it must be set.
		/// </summary>
		private void WriteMasterTableWhere(object sender, IRecContext e, TextWriter Response)
		{
			Response.Write( e["Entity_id"].Sql);
			Response.Write("=");
			Response.Write( e.Parent["Entity_id"].AsInt);
		}
		public override string HostName
		{
			get
			{
				return "mdETable_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField field;

			//插件(186) 业务表.ETable_Name.根据表名创建名称
			field = sender.GetFieldByInterface(this.HostName, "ETable_Name", true);
			if (field != null)
			{
				var nameAssignor = new ClientAssignor2_ForField(field);
				nameAssignor.Owner = field;
				// The string after the delegate matches the column the delegate reads, Table_Name;
				// the same pairing is used for every delegate-backed plugin in these sockets.
				nameAssignor.Expr = new EventExpr<object, IRecContext>(new ExprEvent<object, IRecContext>(this.GetTableName), "Table_Name");
				// The flags are OR-ed together, so the assignment runs at all three points: before
				// an update, before an insert, and when a value changes in the client.
				nameAssignor.TrigPoint = ClientTableHookerPoint.BEFORE_UPDATE_RECORD | ClientTableHookerPoint.BEFORE_INSERT_RECORD | ClientTableHookerPoint.FIELD_VALUE_CHANGED_IN_CLIENT;
				nameAssignor.TriggerFields = new string[]{""};
				nameAssignor.NoOverride = false;
				nameAssignor.NoTrig = false;
				nameAssignor.NoLookUp = false;
				nameAssignor.NoModifyAssignedField = false;
				nameAssignor.AJAXType = AJAXTypeCode.CLIENT;
				nameAssignor.DelayMilliseconds = 0;
				field.AddPlugin(1, nameAssignor, PluginSocketReplaceCode.Before);
			}
			//插件(270) 业务表.ETable_Title.根据表名创建Title
			field = sender.GetFieldByInterface(this.HostName, "ETable_Title", true);
			if (field != null)
			{
				var titleAssignor = new ClientAssignor2_ForField(field);
				titleAssignor.Owner = field;
				titleAssignor.Expr = new EventExpr<object, IRecContext>(new ExprEvent<object, IRecContext>(this.GetTableTitle), "Table_Title");
				titleAssignor.TrigPoint = ClientTableHookerPoint.BEFORE_UPDATE_RECORD | ClientTableHookerPoint.BEFORE_INSERT_RECORD | ClientTableHookerPoint.FIELD_VALUE_CHANGED_IN_CLIENT;
				titleAssignor.TriggerFields = new string[]{""};
				titleAssignor.NoOverride = false;
				titleAssignor.NoTrig = false;
				titleAssignor.NoLookUp = false;
				titleAssignor.NoModifyAssignedField = false;
				titleAssignor.AJAXType = AJAXTypeCode.CLIENT;
				titleAssignor.DelayMilliseconds = 0;
				field.AddPlugin(1, titleAssignor, PluginSocketReplaceCode.Before);
			}

			//插件(23) 业务表.PlugIn.转向编辑
			field = sender.GetFieldByInterface(this.HostName, "PlugIn", true);
			if (field != null)
			{
				var pluginLoader = new PluginFormLoader(field);
				pluginLoader.Owner = field;
				// PlugIn here uses the MDTablePlugin class code, whereas the mdEntity_Edit socket
				// uses LDBPlugin for its PlugIn loader.
				pluginLoader.ClassCode = MDClassCode.MDTablePlugin;
				field.AddPlugin(2, pluginLoader, PluginSocketReplaceCode.Before);
			}
			//插件(25) 业务表.MasterETable_ID.设置转向条件
			field = sender.GetFieldByInterface(this.HostName, "MasterETable_ID", true);
			if (field != null)
			{
				var refWhere = new FieldSetRefWherePlugin(field);
				refWhere.Owner = field;
				refWhere.Where = new EventTemplate<IRecContext>(new TemplateEvent<IRecContext>(this.WriteMasterTableWhere), "Entity_id");
				field.AddPlugin(1, refWhere, PluginSocketReplaceCode.Before);
			}
			
		}
		
	}

	public class F__77583 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdETable_Edit__Table();
		}
	}
}
