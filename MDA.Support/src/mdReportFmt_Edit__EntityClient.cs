/*
 * Registers client-side plugins for an entity host, adding each one at slot 1 as replaceable. The
 * DesignNew and Design functions open the report designer for a form. That form is either taken
 * from an OwnerForm property or built from a form definition. Assign opens a role-assignment form
 * and passes it the selected format's ID. Inserts on the mdReportFmt_Edit table are redirected to
 * DesignNew, and the factory at the end supplies new instances of the socket.
 */
using System.Data;
using System.Collections.Generic;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Report;
using Welroren.MDA.PlugIn;
namespace MDA.Support
{
	public class mdReportFmt_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{
			get {return "mdReportFmt_Edit";}
		}

		/// <summary>
		/// Each function or table lookup is null-checked, so when the host lacks one, only that
		/// plugin's registration is skipped.
		/// </summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient obj = null;

			//mdReportFmt_Edit.Funcs.DesignNew
			obj = (MDFunctionClient)sender.Funcs["DesignNew"];
			if (obj != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor handler_0 = new Welroren.MDA.PlugIn.FuncClientExecutor(obj);
				handler_0.Owner = obj;
				handler_0.RunExpr = new EventExpr<bool, FunctionContext>(
					delegate(object src, FunctionContext e)
					{
						DataRow dr = Owner.MTable.CurrentRecord().Row;
						// With no current row the handler returns true and does nothing; after
						// opening the designer it returns false.
						if (dr == null)
							return true;
						IBaseMDForm f = null;
						// An OwnerForm property takes precedence; only without it is a new form
						// created from the row's Form_ID column.
						if (Owner.Props.HasField("OwnerForm"))
							f = (IBaseMDForm)Owner.Props["OwnerForm"].Value;
						else
						{
							int formID = TConvert.ToInt(dr["Form_ID"]);
							f = FormService.Create(FormDefine.GetByID(formID));
						}
						ReportService.DesignNew(f);
						return false;
					}
				);
				handler_0.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WithEnabledPropertyValue;
				 obj.AddPlugin(
					1, handler_0, PluginSocketReplaceCode.Replaceable
				);
			}
			//mdReportFmt_Edit.Funcs.Design
			obj = (MDFunctionClient)sender.Funcs["Design"];
			if (obj != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor handler_1 = new Welroren.MDA.PlugIn.FuncClientExecutor(obj);
				handler_1.Owner = obj;
				handler_1.RunExpr = new EventExpr<bool, FunctionContext>(
					delegate(object src, FunctionContext e)
					{
						// Unlike DesignNew, this reads the current row of DTable, not MTable.
						DataRow dr = Owner.DTable.CurrentRecord().Row;
						if (dr == null)
							return true;
						int id = TConvert.ToInt(dr["ReportFmt_ID"]);
						ReportFmtItem fmtItem = ReportFmtService.GetReportFmt(id);
						IBaseMDForm f = null;
						if (Owner.Props.HasField("OwnerForm"))
							f = (IBaseMDForm)Owner.Props["OwnerForm"].Value;
						else
							f = FormService.Create(FormDefine.GetByID(fmtItem.FormID));
						ReportService.Design(f, fmtItem);
						return false;
					}
				);
				handler_1.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WithEnabledPropertyValue;
				 obj.AddPlugin(
					1, handler_1, PluginSocketReplaceCode.Replaceable
				);
			}
			//mdReportFmt_Edit.Funcs.Assign
			obj = (MDFunctionClient)sender.Funcs["Assign"];
			if (obj != null)
			{
				OpenFormForFunc1 handler_2 = new OpenFormForFunc1(obj);
				handler_2.Owner = obj;
				handler_2.FormName = "mymdaRoleReportAssign";
				handler_2.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(
					delegate(object src, FormOpenPluginContext e)
					{
						DataRow dr = Owner.DTable.CurrentRecord().Row;
						if (dr == null)
							return true;
						int rptFmtID = TConvert.ToInt(dr["ReportFmt_ID"]);
						// Any earlier ReportFmtID is removed before adding, so the second form
						// carries only the current row's ID.
						if (e.SecondForm.Entity.Props.HasField("ReportFmtID"))
							e.SecondForm.Entity.Props.Remove("ReportFmtID");
						e.SecondForm.Entity.Props.Add("ReportFmtID", ParamDirection.Input, rptFmtID);
						// The entity is opened only after the input parameter is set, so the
						// opened entity sees that value.
						e.SecondForm.Entity.Open();
						return true;
					}
				);
				handler_2.OpenOptions = FormOpenerOption.ShowWithFuncRecord;
				handler_2.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WithWorkModePropertyValue;
				obj.AddPlugin(
					1, handler_2, PluginSocketReplaceCode.Replaceable
				);
			}

			MDTable tbl = null;
			//mdReportFmt_Edit.Tables.mdReportFmt_Edit.EventPlugins.Table_Insert_Func_Over_Slot_1
			tbl = sender.GetTable("mdReportFmt_Edit");
			if (tbl != null)
			{
				TableInsertFuncOverridePlugIn handler_3 = new TableInsertFuncOverridePlugIn(tbl);
				handler_3.Owner = tbl;
				// The condition is the constant true, so every insert on this table is overridden
				// by the DesignNew function.
				handler_3.Condition = new ConstExpr<bool, MDEntityClient>(true);
				handler_3.FuncName = "DesignNew";
				 tbl.AddPlugin(
					1, handler_3, PluginSocketReplaceCode.Replaceable
				);
			}
		}
		#region Notes
		/*
			备注： <c>Funcs</c>
				1. <c>DesignNew</c>

				2. <c>Design</c>

				3. <c>Assign</c>

			备注： <c>Tables.mdReportFmt_Edit.EventPlugins</c>
				1. <c>Table_Insert_Func_Over_Slot_1</c>
					备注： Table_Insert_Func_Over EventPlugin
				
		*/
		#endregion
	}

	public class F__293294 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Each call returns a fresh socket instance.
			return new mdReportFmt_Edit__EntityClient();
		}
	}
}
