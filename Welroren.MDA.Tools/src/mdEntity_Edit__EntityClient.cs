/*
 * Replaces the plugins of the "mdEntity_Edit" entity client that tie an entity's functions to
 * those of its ancestor entity. Three functions open function tree or list forms, filtered on the
 * current function by name, by ID or by ancestor. Four functions run after a confirmation message.
 * Func_Inheriter_Set opens a selection form. Its BeforeOpen handler loads the ancestor's functions
 * and marks the ones the entity already has, and its AfterOpen handler copies newly ticked
 * functions and deletes unticked ones. The Entity table refreshes the caches of listed tables, and
 * inserts on EntityInterface are redirected to the Entity_AddInterface function.
 */
namespace Welroren.MDA.Tools
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using DevExpress.Data;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraTreeList.Nodes.Operations;
	using System.IO;
	using System.Collections.Generic;
	using System.Linq;
	
	using Welroren.MDA.Base;
	using Welroren.MDA.Utils;
	using Welroren.MDA.PlugIn;
	
	
	/// <summary>
	/// implemented class of mdEntity_Edit PluginSocket.
	/// </summary>
	public class mdEntity_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		/// <summary>
		/// implemented host name.
		/// </summary>
		public override string HostName
		{
			get
			{
				return "mdEntity_Edit";
			}
		}
		
		/// <summary>
		/// implemented OnLoadPlugins.
		/// </summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient tmpCurFunction = null;
			tmpCurFunction = sender.Funcs["Func_Ancestor", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdFunction.Tree";
				// Func_Ancestor builds its filter text in code from the current record. The other
				// two views use fixed filter strings.
				p.Where = new EventTemplate<IRecContext>(FuncAncestor_Where, "");
				p.OpenOptions = FormOpenerOption.CurRec;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_Inheriting", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdFunction.Tree";
				// The filter selects the function with the same ID, or any function with the same
				// name whose EntityAncestor_ID equals its own Entity_ID.
				p.Where = new ConstExpr<string, IRecContext>("<Function_ID> = @Function_ID or (<Function_Name> = @Function_Name and <EntityAncestor_ID> = <Entity_ID>)");
				p.OpenOptions = FormOpenerOption.CurRec;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_Compare", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdFunction.List";
				p.Where = new ConstExpr<string, IRecContext>("<Function_Name> = @Function_Name");
				p.OpenOptions = FormOpenerOption.CurRec;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_PropReset", true];
			if ((tmpCurFunction != null))
			{
				FuncClient p = new FuncClient(tmpCurFunction);
				p.Owner = tmpCurFunction;
				// The check is bound to Ancestor_ID and returns FuncPropReset_Check's result for
				// the record.
				p.CheckExpr = new EventExpr<bool, IRecContext>(FuncPropReset_Check, "Ancestor_ID");
				p.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否需要将该功能的属性设为祖先相同？");
				p.Options = (FuncArgsHandleOption.NeedFields | FuncArgsHandleOption.NeedRecord | FuncArgsHandleOption.SelfOnly);
				p.TableName = "Function";
				p.KeyField = "Function_id";
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_ResetToAncestor1", true];
			if ((tmpCurFunction != null))
			{
				// This function and Func_ResetToAncestor2 set only a confirmation message and
				// options, with no check, table or key field.
				FuncClient p = new FuncClient(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否需要将该实体的所有功能和祖先实体的功能同步?");
				p.Options = (FuncArgsHandleOption.NeedFields | FuncArgsHandleOption.NeedRecord | FuncArgsHandleOption.SelfOnly);
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_ResetToAncestor2", true];
			if ((tmpCurFunction != null))
			{
				FuncClient p = new FuncClient(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否需要将该实体的所有功能和祖先实体的功能同步，并将属性设为和祖先实体的功能相同?");
				p.Options = (FuncArgsHandleOption.NeedFields | FuncArgsHandleOption.NeedRecord | FuncArgsHandleOption.SelfOnly);
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_ResetAllInheriter", true];
			if ((tmpCurFunction != null))
			{
				FuncClient p = new FuncClient(tmpCurFunction);
				p.Owner = tmpCurFunction;
				// The check is the constant false for every record.
				p.CheckExpr = new ConstExpr<bool, IRecContext>(false);
				p.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否继续？");
				p.Options = (FuncArgsHandleOption.NeedFields | FuncArgsHandleOption.NeedRecord | FuncArgsHandleOption.SelfOnly);
				p.TableName = "Function";
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Func_Inheriter_Set", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdFunction_Helps";
				p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(FuncInheriterSet_BeforeOpen, "");
				p.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(FuncInheriterSet_AfterOpen, "");
				// The fixed filter names the ancestor's functions, and the BeforeOpen handler also
				// sets QryInfo on the opened form.
				p.Where = new ConstExpr<string, IRecContext>("<Entity_ID>=@Ancestor_ID");
				p.OpenOptions = FormOpenerOption.AllwayNew;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Entity_AddInterface", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdEntityInterface_Add";
				p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(EntityAddInterface_BeforeOpen, "");
				p.OpenOptions = FormOpenerOption.Dialog;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			MDTable tmpParentTable = null;
			tmpParentTable = sender.GetTable("Entity", true);
			if ((tmpParentTable != null))
			{
				TableCacheRefresh_Table p = new TableCacheRefresh_Table(tmpParentTable);
				p.Owner = tmpParentTable;
				// These five table names are given to the cache-refresh plugin on the Entity
				// table.
				p.TableNames = new string[] {
						"mdForm",
						"mdControl",
						"mdCommand",
						"mdObject",
						"mdPluginHost"};
				tmpParentTable.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpParentTable = sender.GetTable("EntityInterface", true);
			if ((tmpParentTable != null))
			{
				TableInsertFuncOverridePlugIn p = new TableInsertFuncOverridePlugIn(tmpParentTable);
				p.Owner = tmpParentTable;
				// The condition is the constant true, so an insert on EntityInterface always goes
				// through Entity_AddInterface.
				p.Condition = new ConstExpr<bool, MDEntityClient>(true);
				p.FuncName = "Entity_AddInterface";
				tmpParentTable.AddPlugin(2, p, PluginSocketReplaceCode.Replace);
			}
		}
		
		/// <summary>
		/// EventExpr of Where.
		/// </summary>
		private void FuncAncestor_Where(object sender, IRecContext e, TextWriter Response)
		{
			// The filter text combines the current function's ID, its name and the parent record's
			// Ancestor_ID. For ID 12, name O'Key and Ancestor_ID 7 the output is "<Function_ID> =
			// 12", a new line, then "or (<Function_Name> = 'O''Key' and <Entity_ID> = 7)". Single
			// quotes are doubled, and a null name is written as an empty string.
			IRecContext tmpRecord = this.Owner.CurrentRecord("Function", true);
			Response.Write("<Function_ID> = ");
			Response.Write(tmpRecord["Function_ID"].AsInt);
			Response.WriteLine();
			Response.Write("or (<Function_Name> = \'");
			Response.Write((tmpRecord["Function_Name"].AsString ?? "").Replace("'", "''"));
			Response.Write("\' and <Entity_ID> = ");
			Response.Write(tmpRecord.Parent["Ancestor_ID"].AsInt);
			Response.Write(")");
		}
		
		/// <summary>
		/// ExprEvent of CheckExpr.
		/// </summary>
		private bool FuncPropReset_Check(object sender, IRecContext e)
		{
			// The result is true only when Ancestor_ID is null.
			return e["Ancestor_ID"].IsNull;
		}
		
		/// <summary>
		/// ExprEvent of BeforeOpen.
		/// </summary>
		private bool FuncInheriterSet_BeforeOpen(object sender, FormOpenPluginContext e)
		{
			MDTable tmpParentTable = this.Owner.GetTable("Function");
			
			TWhereInfo tmpWhere = new TWhereInfo();
			// The second form is queried for functions whose Entity_ID equals the current entity's
			// Ancestor_ID, and it is opened before the loop reads its rows.
			tmpWhere.AddField("Entity_ID", TWhereOperator.wEqual, this.Owner.MTable.CurrentRecord(true)["Ancestor_ID"].AsInt);
			e.SecondForm.Entity.MTable.QryInfo = tmpWhere;
			e.SecondForm.Entity.Open();
			// 比对已经存在的
			foreach (DataRow tmpRow in e.SecondForm.Entity.MTable.Rows)
			{
				string tmpName = TConvert.ToString(tmpRow["Function_Name"]);
				// An ancestor function counts as existing when the owner's Function table has any
				// row with the same Function_Name. In that case both isSelect and Existed are set
				// true, and otherwise both are set false.
				DataRow[] tmpRows = tmpParentTable.Select(string.Format("Function_Name='{0}'", tmpName));
				if ((tmpRows.Length > 0))
				{
					tmpRow["isSelect"] = true;
					tmpRow["Existed"] = true;
				}
				else
				{
					tmpRow["isSelect"] = false;
					tmpRow["Existed"] = false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// ExprEvent of AfterOpen.
		/// </summary>
		private bool FuncInheriterSet_AfterOpen(object sender, FormOpenPluginContext e)
		{
			MDTable tmpParentTable = this.Owner.GetTable("Function");
			// Each row is handled by its two flags. Selected but not existing is copied into the
			// Function table. Not selected but existing is deleted. The other two cases are left
			// unchanged.
			foreach (DataRow tmpRow in e.SecondForm.Entity.MTable.Rows)
			{
				bool tmpSelect = tmpRow["IsSelect"].ToBoolean();
				bool tmpExisted = tmpRow["Existed"].ToBoolean();
				if (tmpSelect)
				{
					if ((tmpExisted == false))
					{
						// 复制
						DataRow tmpFileRow = tmpParentTable.NewRow();
						tmpFileRow.AssignSameFields(tmpRow, false);
						// The copy gets a new Function_ID from the owner and the current entity's
						// Entity_ID. All other shared fields come from the ancestor row.
						tmpFileRow["Function_ID"] = this.Owner.GetNextID();
						tmpFileRow["Entity_ID"] = this.Owner.MTable.CurrentRecord(true)["Entity_ID"].AsInt;
						tmpParentTable.Rows.Add(tmpFileRow);
					}
				}
				else
				{
					if ((tmpExisted == true))
					{
						string tmpName = TConvert.ToString(tmpRow["Function_Name"]);
						DataRow[] tmpRows = tmpParentTable.Select(string.Format("Function_Name='{0}'", tmpName));
						
						// Only the first Function row with that name is deleted.
						tmpRows[0].Delete();
					}
				}
				
			}
			return true;
		}
		
		/// <summary>
		/// ExprEvent of BeforeOpen.
		/// </summary>
		private bool EntityAddInterface_BeforeOpen(object sender, FormOpenPluginContext e)
		{
			
			// The interface row is prepared only when the calling form has a current record. Its
			// Entity_ID is set, the form's table is opened empty, and then the row is added.
			RecEventContext tmpRecord = e.FirstForm.Entity.MTable.CurrentRecord(false);
			if ((tmpRecord != null))
			{
				DataRow tmpRow = e.SecondForm.Entity.MTable.NewRow(true);
				tmpRow["Entity_ID"] = tmpRecord["Entity_ID"].AsInt;
				e.SecondForm.Entity.MTable.OpenEmpty();
				e.SecondForm.Entity.MTable.Rows.Add(tmpRow);
			}
			return true;
		}
	}
	
	/// <summary>
	/// 生成的工厂,因为其它工厂暗调这个而不能改变名称。
	/// </summary>
	public class F__16267 : Welroren.MDA.Base.BaseSocketFactory
	{
		/// <summary>
		/// The factory returns a new socket on each call and ignores the host.
		/// </summary>
		public override object Create(ISocketDefine host)
		{
			return new mdEntity_Edit__EntityClient();
		}
	}
}
