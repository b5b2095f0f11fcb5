/*
 * Fills the Entity_Name and Entity_Title fields of the mdEntity_Add table on the client from the
 * record's Table_Name and Table_Title values. It does this with two assignor plugins backed by the
 * private getters. Each getter reads one column from the record context it is given and returns it
 * through Convert.ToString. Both assignors fire before an insert, before an update, and when a
 * value changes in the client.
 */
using System;
using Lanlanix.Log;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Sys;

namespace Welroren.MDA.Tools
{
	public class mdEntity_Add__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		/// <summary>
		/// Reads Table_Name from the record context; the assignor on Entity_Name uses the result as
		/// the value it assigns.
		/// </summary>
		private object GetTableName(object sender, IRecContext e)
		{
			return Convert.ToString( e["Table_Name"].AsString);
		}
		private object GetTableTitle(object sender, IRecContext e)
		{
			return Convert.ToString( e["Table_Title"].AsString);
		}
		public override string HostName
		{
			get
			{
				return "mdEntity_Add";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField field;

			//插件(230) 功能特性.功能名称.根据表名创建名称
			field = sender.GetFieldByInterface(this.HostName, "Entity_Name", true);
			if (field != null)
			{
				var nameAssignor = new ClientAssignor2_ForField(field);
				nameAssignor.Owner = field;
				nameAssignor.Expr = new EventExpr<object, IRecContext>(new ExprEvent<object, IRecContext>(this.GetTableName), "Table_Name");
				nameAssignor.TrigPoint = ClientTableHookerPoint.BEFORE_UPDATE_RECORD | ClientTableHookerPoint.BEFORE_INSERT_RECORD | ClientTableHookerPoint.FIELD_VALUE_CHANGED_IN_CLIENT;
				// Unlike the title assignor below, this one lists Table_Name as its trigger field.
				nameAssignor.TriggerFields = new string[]{"Table_Name"};
				nameAssignor.NoOverride = false;
				nameAssignor.NoTrig = false;
				nameAssignor.NoLookUp = false;
				nameAssignor.NoModifyAssignedField = false;
				nameAssignor.AJAXType = AJAXTypeCode.CLIENT;
				nameAssignor.DelayMilliseconds = 0;
				field.AddPlugin(1, nameAssignor, PluginSocketReplaceCode.Before);
			}
			//插件(231) 功能特性.功能标题.根据表名创建标题
			field = sender.GetFieldByInterface(this.HostName, "Entity_Title", true);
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
			
		}
		
	}

	public class F__160842 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Create ignores the host definition and builds a fresh socket on every call, so no
			// socket state is shared between hosts.
			return new mdEntity_Add__Table();
		}
	}
}
