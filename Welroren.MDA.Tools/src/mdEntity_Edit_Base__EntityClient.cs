/*
 * Replaces the plugins of four functions on the "mdEntity_Edit_Base" entity client. Insert,
 * Duplicate and Entity_CreateForm each open a form, and their BeforeOpen handler first adds a new
 * row to that form's main table. For Duplicate and Entity_CreateForm the row is pre-filled from
 * the calling record. Test walks the rows of the first data source and opens each concrete entity
 * definition, which exercises loading every entity from the current position to the end.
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
	using System.Linq;
	
	using Welroren.MDA.Base;
	using Welroren.MDA.Utils;
	using Welroren.MDA.PlugIn;
	
	
	/// <summary>
	/// implemented class of mdEntity_Edit_Base PluginSocket.
	/// </summary>
	public class mdEntity_Edit_Base__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		/// <summary>
		/// implemented host name.
		/// </summary>
		public override string HostName
		{
			get
			{
				return "mdEntity_Edit_Base";
			}
		}
		
		/// <summary>
		/// implemented OnLoadPlugins.
		/// </summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient tmpCurFunction = null;
			// Each function is replaced with PluginSocketReplaceCode.Replace in slot 1. A function
			// that is not found is skipped.
			tmpCurFunction = sender.Funcs["Insert", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdEntity.Add";
				p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(Insert_BeforeOpen, "");
				p.OpenOptions = FormOpenerOption.AllwayNew;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Duplicate", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdEntity_Dup";
				p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(Duplicate_BeforeOpen, "");
				p.OpenOptions = FormOpenerOption.Dialog;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Test", true];
			if ((tmpCurFunction != null))
			{
				FuncClientExecutor p = new FuncClientExecutor(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.RunExpr = new EventExpr<bool, FunctionContext>(Test_Run, "");
				p.Options = FuncExecutorOption.UseDocumentOwner;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
			tmpCurFunction = sender.Funcs["Entity_CreateForm", true];
			if ((tmpCurFunction != null))
			{
				OpenFormForFunc1 p = new OpenFormForFunc1(tmpCurFunction);
				p.Owner = tmpCurFunction;
				p.FormName = "mdForm.AddBox";
				p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(EntityCreateForm_BeforeOpen, "");
				p.OpenOptions = FormOpenerOption.AllwayNew;
				p.Options = FuncExecutorOption.NoMessage;
				tmpCurFunction.AddPlugin(1, p, PluginSocketReplaceCode.Replace);
			}
		}
		
		/// <summary>
		/// ExprEvent of BeforeOpen.
		/// </summary>
		private bool Insert_BeforeOpen(object sender, FormOpenPluginContext e)
		{
			// IsDone is set before the form opens. The new form then gets one blank row, and
			// returning true lets it open.
			e.FunctionContext.IsDone = true;
			IBaseMDForm tmpForm = e.SecondForm;
			DataRow tmpRow = tmpForm.Entity.MTable.NewRow(true);
			tmpRow.Table.Rows.Add(tmpRow);
			return true;
		}
		
		/// <summary>
		/// ExprEvent of BeforeOpen.
		/// </summary>
		private bool Duplicate_BeforeOpen(object sender, FormOpenPluginContext e)
		{
			e.FunctionContext.IsDone = true;
			IBaseMDForm tmpForm = e.SecondForm;
			DataRow tmpRow = tmpForm.Entity.MTable.NewRow(true);
			// The copy takes three values from this socket's current record. The name gets a
			// "_Copy" suffix, so "Order" becomes "Order_Copy". FromEntity_ID points back to the
			// source entity, and Path_ID is kept the same.
			RecEventContext tmpRecord = this.Owner.MTable.CurrentRecord(true);
			tmpRow["Entity_Name"] = (tmpRecord["Entity_Name"].AsString + "_Copy");
			tmpRow["FromEntity_ID"] = tmpRecord["Entity_ID"].Value;
			tmpRow["Path_ID"] = tmpRecord["Path_ID"].Value;
			tmpRow.Table.Rows.Add(tmpRow);
			return true;
		}
		
		/// <summary>
		/// ExprEvent of RunExpr.
		/// </summary>
		private bool Test_Run(object sender, FunctionContext e)
		{
			// The loop starts at the current Position and moves Position forward on each pass, so
			// the row cursor ends on the last row. For example, with Count 5 and Position 2, rows
			// 2, 3 and 4 are tested. With Count 0 nothing runs.
			DMSource tmpSource = this.Owner.SourceList[0];
			int tmpPos = tmpSource.Source.Position;
			while (tmpPos < tmpSource.Source.Count)
			{
				tmpSource.Source.Position = tmpPos;
				DataRow tmpRow = tmpSource.Source.Row;
				EntityDefine tmpDefine = EntityDefine.GetByID(tmpRow["Entity_ID"].ToInt(), true);
				// Abstract definitions and definitions without a MainETable are skipped. Every
				// other one is loaded into a fresh client and opened.
				if ((tmpDefine.IsAbstract == false) && tmpDefine.MainETable != null)
				{
					MDEntityClient tmpEntity = new MDEntityClient();
					tmpEntity.LoadDefine(tmpDefine);
					tmpEntity.Open();
				}
				
				tmpPos++;
			}
			return false;
		}
		
		/// <summary>
		/// ExprEvent of BeforeOpen.
		/// </summary>
		private bool EntityCreateForm_BeforeOpen(object sender, FormOpenPluginContext e)
		{
			// Unlike Insert and Duplicate, this handler leaves FunctionContext.IsDone unchanged.
			// Entity_ID is copied only when the calling form has a current record, and the row is
			// added in either case.
			DataRow tmpRow = e.SecondForm.Entity.MTable.NewRow(true);
			IRecContext tmpContext = e.FirstForm.Entity.MTable.CurrentRecord(false);
			if ((tmpContext != null))
			{
				tmpRow["Entity_ID"] = tmpContext["Entity_ID"].Value;
			}
			
			tmpRow.Table.Rows.Add(tmpRow);
			return true;
		}
	}
	
	/// <summary>
	/// 生成的工厂,因为其它工厂暗调这个而不能改变名称。
	/// </summary>
	public class F__195899 : Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdEntity_Edit_Base__EntityClient();
		}
	}
}
