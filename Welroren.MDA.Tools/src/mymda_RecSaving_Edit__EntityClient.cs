/*
 * Hooks client-side handlers into the entity's Use, Insert and InitTable functions, so that the
 * field values of a table's current row can be kept as a saved JSON record and later written back.
 * InitTable has to run first. It receives the source table and a record type code, stores both in
 * the owner's Props, and limits the loaded rows to the source table's Table_ID. Use and Insert
 * both read FromTable from those Props. Insert serializes the source table's current row into a
 * new saved record. Use copies the selected record's values back into the source table and sets
 * the active form's DialogResult to Yes.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
	public class mymda_RecSaving_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{ 
			get
			{
				return "mymda_RecSaving_Edit"; 
			}
		}

		protected override void OnLoadPlugins(MDEntityClient sender) 
		{
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Use", true];
			// When the entity has no function of this name, aFunc stays null and no hook is added;
			// the Insert and InitTable blocks below follow the same pattern.
			if(aFunc != null) {
			FuncClientExecutor __336475 = new FuncClientExecutor(aFunc); //Use
			__336475.Owner = aFunc;
			__336475.RunExpr = new EventExpr<bool, FunctionContext>(__DD336475, "");
			__336475.Options = FuncExecutorOption.MDForm;
			aFunc.AddPlugin(1, __336475, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Insert", true];
			if(aFunc != null) {
			FuncClientExecutor __336288 = new FuncClientExecutor(aFunc); //Insert
			__336288.Owner = aFunc;
			__336288.RunExpr = new EventExpr<bool, FunctionContext>(__DD336288, "");
			__336288.Options = FuncExecutorOption.MDForm;
			aFunc.AddPlugin(1, __336288, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["InitTable", true];
			if(aFunc != null) {
			FuncClientExecutor __336469 = new FuncClientExecutor(aFunc); //InitTable
			__336469.Owner = aFunc;
			// These names match the parameters that the InitTable handler reads from its context.
			__336469.RunExpr = new EventExpr<bool, FunctionContext>(__DD336469, "FromTable,RecType_Code");
			__336469.Options = FuncExecutorOption.MDForm;
			aFunc.AddPlugin(1, __336469, PluginSocketReplaceCode.Insert);}
			}
		}

		private bool __DD336475(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_RecSaving_Edit;方法名:Use
			MDTable aTable = base.Owner.Props["FromTable"].Value as MDTable;
			RecEventContext rec = ((MDEntityClient)base.Owner).MTable.CurrentRecord(false);
			// With no saved record selected, nothing is copied and the handler returns false.
			if(rec == null) return false;
			string recValue = (rec as BaseRecContext)["RecValue"].AsString;
			var aCurRec = aTable.CurrentRecord(false);
			DataRow aRow = aCurRec == null ? null : aCurRec.Row;
			// Values go into the source table's current row. A new row is made only when there is
			// none, and that detached row is added to the table after it is filled.
			if(aRow == null) aRow = aTable.NewRow(true);
			// RecValue holds a JSON object mapping column names to values, as Insert wrote it, so
			// each key must name a column of the source table.
			Dictionary<string, object> dict = (Dictionary<string, object>)TUtility.DerializeJson<Dictionary<string,object>>(recValue);
			foreach(var j in dict) 
			{
			aRow[j.Key] = j.Value;
			}
			if(aRow.RowState == DataRowState.Detached) aTable.Rows.Add(aRow);
			WorkbenchService.ActiveMDForm.AsForm.DialogResult = DialogResult.Yes;
			return true;
		}

		private bool __DD336288(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_RecSaving_Edit;方法名:Insert
			if(base.CanDebug(10002959)) Debugger.Break();
			MDTable aTable = base.Owner.Props["FromTable"].Value as MDTable;
			#region 查询数据
			TWhereInfo aWhereInfo = new TWhereInfo();
			aWhereInfo.AddField("Table_id", TWhereOperator.woEqual, aTable.TDefine.Table_ID);
			// Loads the saved records for the source table's Table_ID before a new one is added.
			base.Owner.MTable.QryInfo = aWhereInfo;
			base.Owner.Open();
			#endregion
			DataRow aRow = aTable.CurrentRecord(true).Row;
			Dictionary<string, object> aDictionary = new Dictionary<string, object>();
			foreach(MDField aField in aTable.Fields)
			{
			if(TConvert.IsNull(aRow[aField])) continue;
			// Null fields and fields whose Replicate_Code is not Default are left out. For
			// example, a row with A = 1 and B = null, both Default, gives {"A":1}.
			if (aField.TDefine.Replicate_Code != MDA.Base.FieldReplicateCode.Default) continue;
			aDictionary.Add(aField.ColumnName, aRow[aField]);
			}
			// When every field was skipped, no record is added.
			if(aDictionary.Count > 0)
			{
			DataRow aAddRow = base.Owner.MTable.NewRow(true);
			aAddRow["Table_id"] = aTable.TDefine.Table_ID;
			aAddRow["RecType_Code"] = ((MDEntityClient)base.Owner).Props["RecType_Code"].Value;
			// The title is the table's title plus a fixed suffix, so a table titled Orders gives
			// "Orders- 偏好1".
			aAddRow["SavingProj_Title"] = string.Format("{0}- 偏好1", aTable.TDefine.Title);
			aAddRow["RecValue"] = TUtility.SerializeJson(aDictionary);
			string xx = TUtility.SerializeJson(aDictionary);
			((DataTable)base.Owner.MTable).Rows.Add(aAddRow);
			}
			e.IsDone = true;
			return false;
		}

		private bool __DD336469(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_RecSaving_Edit;方法名:InitTable
			MDTable aTable = ((ParamContext)e)["FromTable"].Value as MDTable;
			base.Owner.Props.Add("FromTable", ParamDirection.In, aTable);
			int aCode = TConvert.ToInt(((ParamContext)e)["RecType_Code"].Value);
			base.Owner.Props.Add("RecType_Code", ParamDirection.In, aCode);
			TWhereInfo aWhereInfo = new TWhereInfo();
			aWhereInfo.AddField("Table_ID", TWhereOperator.woEqual, aTable.TDefine.Table_ID);
			// Unlike Insert, which sets QryInfo, this sets the Table_ID filter as FixQryInfo, and
			// the owner is closed afterwards.
			base.Owner.MTable.FixQryInfo = aWhereInfo;
			base.Owner.Close();
			return false;
		}
	}
}
