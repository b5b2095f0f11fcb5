/*
 * Runs a query-by-example dialog. Open fills the main table with the queriable tables related to
 * QTable, the detail table with their queriable fields as blank Like conditions, and mdOrderField
 * with sort candidates. Add, Remove, QueryUp, QueryDown, up and Down edit the chosen sort list in
 * mdOrderFieldAdded. OK turns the filled conditions and the sort list into the WhereInfoList and
 * OrderInfo props and closes the active form with OK. Save and Load open mymda_QBE modally and
 * merge the dataset it returns back into this entity.
 */
using System.Windows.Forms;
using System.Data;
using System;
using System.Collections.Generic;


using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools
{
	public class mdQueryTable__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get { return "mdQueryTable"; } }

		/// <summary>
		/// QTable reads the MTable prop on first use and keeps it, so a later change of that prop
		/// is not seen.
		/// </summary>
		private MDTable _QTable;
		public MDTable QTable
		{
			get
			{
				if(_QTable == null)
				{
					_QTable = (MDTable)Owner.Props["MTable"].Value;
				}
				return _QTable;
			}
		}

		/// <summary>
		/// QEntity caches the Entity_Table prop in the same way.
		/// </summary>
		private EntityDefine _QDefine;
		public EntityDefine QEntity { get { if (_QDefine == null) _QDefine = (EntityDefine)Owner.Props["Entity_Table"].Value; return _QDefine; } }

		/// <summary>
		/// These three tables are looked up again on every access instead of being cached.
		/// </summary>
		public MDTable OrderFieldTable { get { return Owner.GetTable("mdOrderField", true); } }
		public MDTable OrderFieldAddedTable { get { return Owner.GetTable("mdOrderFieldAdded", true); } }
		public MDTable QueryInfoTable { get { return Owner.GetTable("mdQueryInfo", true); } }


		/// <summary>
		/// Keeps the entity tables whose ID equals QTable's define ID, or whose master has that ID,
		/// in the entity's order. Example: with QTable ID 5, tables with ID 5 or Master.ID 5 are
		/// returned.
		/// </summary>
		private List<EntityTableDefine> GetQueryRelatedField(EntityDefine QEntity)
		{
			List<EntityTableDefine> queryRelatedTabs = new List<EntityTableDefine>();
			int QTableName = QTable.Define.ID;
			foreach (EntityTableDefine etd in QEntity.Tables)
			{
				if (etd.ID == QTableName || (etd.Master!=null && etd.Master.ID == QTableName))
				{
					queryRelatedTabs.Add(etd);
				}
			}
			return queryRelatedTabs;
		}

		//只是加载根表的字段
		private void DoLoadData()
		{
			// Without an Entity_Table prop nothing is loaded, not even the blank mdQueryInfo row.
			if (!Owner.Props.HasField("Entity_Table")) return;
			foreach (EntityTableDefine table in GetQueryRelatedField(QEntity))
			{
				if (!table.IsQueriable) continue; //排除非根表的表
				// One main-table row per queriable related table, holding its entity-table ID,
				// title and name and the ID of its underlying table.
				DataRow row = ((DataTable)Owner.MTable).NewRow();
				row["ETable_ID"] = table.ID;
				row["ETable_Title"] = table.Title;
				row["ETable_Name"] = table.Name;
				row["Table_id"] = table.Table.ID;
				((DataTable)Owner.MTable).Rows.Add(row);
			}


			// In a second pass over the same list, each queriable field becomes a condition row
			// that is Like, not reversed and has an empty QueryValue, so DoQuery skips it until a
			// value is typed.
			foreach (EntityTableDefine table in GetQueryRelatedField(QEntity))
			{
				if (!table.IsQueriable) continue; //排除非根表的表
				foreach (FieldDefine field in table.Table.Fields)
				{
					if (!field.IsQueriable) continue; //排除不能作为查询条件的字段
					DataRow row = ((DataTable)Owner.DTable).NewRow();
					row["Field_Title"] = field.Title;
					row["Field_Name"] = field.Name;
					row["isReverse"] = 0; 
					row["Conditions"] = TWhereOperator.Like; 
					row["QueryValue"] = "";
					row["Table_ID"] = table.Table.ID;
					row["ETable_ID"] = table.ID;
					row["ETable_Name"] = table.Name;
					row["QueryField_ID"] = field.ID;
					((DataTable)Owner.DTable).Rows.Add(row);
				}
			}


			// temp counts mdOrderField rows whose title matches the field's title, and a candidate
			// is added only when there is no match. This keeps a second Open from duplicating
			// candidates. temp is reset for each field.
			int temp = 0;
			// Sort candidates come from QTable's own fields only, not from the related tables.
			foreach (FieldDefine field in QTable.TDefine.Fields)
			{
				FieldType FieldType = field.FieldType;
				if (!field.IsQueriable) continue; //排除不能作为查询条件的字段

				if (((DataTable)OrderFieldTable).Rows.Count > 0)
				{
					foreach (DataRow rr in ((DataTable)OrderFieldTable).Rows)
					{
						if (rr["OrderField_Title"].ToString() == field.Title.ToString())
						{
							temp++;
						}
					}
				}
				if (temp == 0)
				{
					DataRow row = ((DataTable)OrderFieldTable).NewRow();
					row["OrderField_Name"] = field.Name;
					row["OrderField_Title"] = field.Title;
					row["OrderTable_ID"] = field.Table_ID;
					row["OrderField_ID"] = field.ID;
					((DataTable)OrderFieldTable).Rows.Add(row);
				}
				temp = 0;
			}



			// Accepting here marks all loaded rows as unchanged, so they do not count as user
			// edits.
			Owner.AcceptChanges();


			// The blank mdQueryInfo row is added after AcceptChanges and so stays an added row.
			// DoQuery reads Query_WhereInfo from the first row of this table.
			DataRow newrow = ((DataTable)QueryInfoTable).NewRow();
			((DataTable)QueryInfoTable).Rows.Add(newrow);

			// Both grids start on their first row.
			Owner.MTable.DefaultSource.Position = 0;
			OrderFieldTable.DefaultSource.Position = 0;
		}


		//保存查询设置
		private void DoQuery()
		{
			TOrderByInfo orderInfo = new TOrderByInfo();
			List<TWhereInfo> whereInfo = new List<TWhereInfo>();

			string sqlString = string.Empty;
			// Each detail row with a non-empty QueryValue becomes its own AND-joined TWhereInfo
			// named after its ETable_Name. It holds one item built from Field_Name, the operator
			// parsed from Conditions, the value, and isReverse as IsNeg. Example: Name, Like, ab,
			// not reversed gives one item Name Like ab with IsNeg false.
			foreach (DataRow row in ((DataTable)Owner.DTable).Rows)
			{
				if ((row["QueryValue"] != null) && (row["QueryValue"].ToString().Length != 0))
				{
					string queryValue = row["QueryValue"].ToString();
					TWhereOperator op = TFieldWhereItem.GetOperatorFromDisp(row["Conditions"].ToString());
					bool reverse = TConvert.ToBoolean(row["isReverse"]);
					string fld = row["Field_Name"].ToString();
					TWhereInfo tables = new TWhereInfo(TWhereItemOperator.woAnd, TConvert.ToString(row["ETable_Name"]));
					TFieldWhereItem item = new TFieldWhereItem();
					item.AssignFrom(tables);
					item.FieldName = fld;
					item.Operator = op;
					item.FieldValue = queryValue;
					item.IsNeg = reverse;
					tables.Items.Add(item.Clone());
					whereInfo.Add(tables);
				}
			}
			// Sort items follow the row order of mdOrderFieldAdded. Any OrderBy_Name other than
			// Asc, an empty one included, gives a descending item.
			foreach (DataRow row in ((DataTable)OrderFieldAddedTable).Rows)
			{
				string filed = row["OrderField_Name"].ToString();
				bool desc = true;
				if (row["OrderBy_Name"].ToString() == "Asc") desc = false;
				TOrderByItem item = new TOrderByItem();
				item.FieldName = filed;
				item.IsDesc = desc;
				orderInfo.Add(item);
			}

			// Free SQL text in the first mdQueryInfo row becomes one more AND clause, placed after
			// the field conditions.
			if (((DataTable)QueryInfoTable).Rows.Count != 0)
			{
				string sql = TConvert.ToString(((DataTable)QueryInfoTable).Rows[0]["Query_WhereInfo"]);
				if (!string.IsNullOrEmpty(sql))
				{
					TWhereInfo tables = new TWhereInfo();
					tables.AddSql(TWhereItemOperator.woAnd, sql.ToString());
					whereInfo.Add(tables);
				}
			}


			// The result is delivered only through these two props.
			Owner.Props.SetValue("WhereInfoList", whereInfo);
			Owner.Props.SetValue("OrderInfo", orderInfo);
		}


		/// <summary>
		/// Swaps OrderField_No between the current sort row and the next one. It reads both
		/// numbers, writes the moved number on the neighbour, finds the moved row again and writes
		/// the neighbour's number on it.
		/// </summary>
		private void DoMoveDown()
		{
			TBindSource bedw = Owner.GetSource("mdOrderFieldAdded");
			if (bedw.Position < (((DataTable)OrderFieldTable).Rows.Count - 1))
			{
				object moveNo = bedw.Row["OrderField_No"];
				DataRow moveRow = bedw.Row;
				bedw.MoveNext();
				object toNo = bedw.Row["OrderField_No"];
				bedw.Row["OrderField_No"] = moveNo;
				bedw.EndEdit();
				// Locate finds the moved row by reference after MoveNext changed the position.
				// Example: rows A=1 and B=2 end with A=2 and B=1.
				bedw.Position = bedw.Locate(moveRow);
				bedw.Row["OrderField_No"] = toNo;
				bedw.EndEdit();
				OrderFieldTable.AcceptChanges();
			}
		}

		/// <summary>
		/// Does the same as the down move, but with the previous row; at position 0 nothing
		/// changes.
		/// </summary>
		private void DoMoveUp()
		{
			TBindSource bedw = Owner.GetSource("mdOrderFieldAdded");
			if (bedw.Position > 0)
			{
				object moveNo = bedw.Row["OrderField_No"];
				DataRow moveRow = bedw.Row;
				bedw.MovePrevious();
				object toNo = bedw.Row["OrderField_No"];
				bedw.Row["OrderField_No"] = moveNo;
				bedw.EndEdit();
				bedw.Position = bedw.Locate(moveRow);
				bedw.Row["OrderField_No"] = toNo;
				bedw.EndEdit();
				OrderFieldAddedTable.AcceptChanges();
			}
		}

		/// <summary>
		/// Each function gets its handler only when the lookup finds it, with the Base replace
		/// code. Open, Add, Remove, up and OK are hooked before execution. QueryUp, QueryDown and
		/// Down are hooked after it, and Clear both before and after.
		/// </summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient func = null;

			func = sender.Funcs["Open", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD74912, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.BeforeExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Add", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD74945, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.BeforeExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Remove", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD74956, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.BeforeExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["QueryUp", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD74999, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.AfterExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["QueryDown", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD75002, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.AfterExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["up", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD75005, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.BeforeExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Down", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD75008, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.AfterExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Clear", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin2 = new FuncClientExecutor(func);
				FuncExecutorPlugin2.Owner = func;
				FuncExecutorPlugin2.RunExpr = new EventExpr<bool, FunctionContext>(__DD75016, "");
				FuncExecutorPlugin2.Options = FuncExecutorOption.AfterExec | FuncExecutorOption.BeforeExec;
				func.AddPlugin(2,FuncExecutorPlugin2, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Save", true];
			if(func != null)
			{
				// Save and Load open mymda_QBE modally with NewForm false. A before hook passes
				// data to that form and an after hook merges its result back.
				Welroren.MDA.PlugIn.OpenFormForFunc1 FormOpenerPlugin1 = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
				FormOpenerPlugin1.Owner = func;
				FormOpenerPlugin1.FormName = "mymda_QBE";
				FormOpenerPlugin1.BeforeOpen = new EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD124686, "");
				FormOpenerPlugin1.AfterOpen = new EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD124687, "");
				FormOpenerPlugin1.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Modal;
				FormOpenerPlugin1.Options = Welroren.MDA.PlugIn.FuncExecutorOption.BeforeExec;
				FormOpenerPlugin1.NewForm =false;
				func.AddPlugin(3,FormOpenerPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["OK", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor FuncExecutorPlugin1 = new FuncClientExecutor(func);
				FuncExecutorPlugin1.Owner = func;
				FuncExecutorPlugin1.RunExpr = new EventExpr<bool, FunctionContext>(__DD118913, "");
				FuncExecutorPlugin1.Options = FuncExecutorOption.BeforeExec;
				func.AddPlugin(1,FuncExecutorPlugin1, PluginSocketReplaceCode.Base);
			}

			func = sender.Funcs["Load", true];
			if(func != null)
			{
				Welroren.MDA.PlugIn.OpenFormForFunc1 FormOpenerPlugin1 = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
				FormOpenerPlugin1.Owner = func;
				FormOpenerPlugin1.FormName = "mymda_QBE";
				FormOpenerPlugin1.BeforeOpen = new EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD124612, "");
				FormOpenerPlugin1.AfterOpen = new EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD124614, "");
				FormOpenerPlugin1.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Modal;
				FormOpenerPlugin1.Options = Welroren.MDA.PlugIn.FuncExecutorOption.BeforeExec;
				FormOpenerPlugin1.NewForm =false;
				func.AddPlugin(4,FormOpenerPlugin1, PluginSocketReplaceCode.Base);
			}
		}

		private bool __DD74912(object sender, FunctionContext e)
		{
			//DD75026 加载主表的字段
			DoLoadData();
			return false;
		}

		/// <summary>
		/// Copies the current mdOrderField row into mdOrderFieldAdded as ascending, unless a row
		/// with the same title is already there. It accepts the change, then moves the candidate
		/// grid one row on.
		/// </summary>
		private bool __DD74945(object sender, FunctionContext e)
		{
			//DD75041 增加
			MDTable tbAdded = Owner.GetTable("mdOrderFieldAdded", true);
			MDTable tb = Owner.GetTable("mdOrderField", true);
			IRecContext rec = Owner.CurrentRecord("mdOrderField", true);
			DataRow newRow = tbAdded.NewRow(true);
			int temp = 0;
			if (((DataTable)tbAdded).Rows.Count > 0)
			{
				foreach (DataRow rr in ((DataTable)tbAdded).Rows)
				{
					if (TConvert.ToString(rr["OrderField_Title"]) == rec["OrderField_Title"].AsString)
						temp++;
				}
				if (temp == 0)
				{
					newRow["OrderField_Name"] = rec["OrderField_Name"].AsString;
					newRow["OrderField_Title"] = rec["OrderField_Title"].AsString;
					newRow["OrderTable_ID"] = rec["OrderTable_ID"].AsInt;
					newRow["OrderBy_Name"] = "Asc";
					newRow["OrderBy_Title"] = "升序";
					((DataTable)tbAdded).Rows.Add(newRow);
				}
				temp = 0;
			}
			else
			{
				newRow["OrderField_Name"] = rec["OrderField_Name"].AsString;
				newRow["OrderField_Title"] = rec["OrderField_Title"].AsString;
				newRow["OrderTable_ID"] = rec["OrderTable_ID"].AsInt;
				newRow["OrderBy_Name"] = "Asc";
				newRow["OrderBy_Title"] = "升序";
				((DataTable)tbAdded).Rows.Add(newRow);
			}
			tbAdded.AcceptChanges();
			// The candidate grid wraps around. Example: with 4 candidates, position 3 goes back to
			// 0, while position 1 goes to 2.
			if (tb.DefaultSource.Position == (((DataTable)tb).Rows.Count - 1))
				tb.DefaultSource.Position = 0;
			else
				tb.DefaultSource.Position += 1;

			return false;
		}

		private bool __DD74956(object sender, FunctionContext e)
		{
			//DD75059 排序字段删除
			MDTable mTable = Owner.GetTable("mdOrderFieldAdded", true);
			RecEventContext rec = Owner.CurrentRecord("mdOrderFieldAdded", true);
			// Throws when no sort row is selected. Otherwise the deletion is accepted, so the row
			// is removed from the table instead of staying marked deleted.
			if (rec == null)
			{
				throw new MDAException("无字段选择");
			}
			rec.Row.Delete();
			mTable.AcceptChanges();
			return false;
		}

		private bool __DD74999(object sender, FunctionContext e)
		{
			//DD75080 升序
			MDTable tb = Owner.GetTable("mdOrderFieldAdded", true);
			RecEventContext rec = Owner.CurrentRecord("mdOrderFieldAdded", true);
			int temp = tb.DefaultSource.Position;
			foreach (DataRow row in ((DataTable)tb).Rows)
			{
				// Every added row whose OrderField_Name equals the current row's gets Asc and its
				// display title; the changes are accepted at once.
				if (rec.Row["OrderField_Name"].ToString() == row["OrderField_Name"].ToString())
				{
					row["OrderBy_Title"] = "升序";
					row["OrderBy_Name"] = "Asc";
				}
			}
			tb.AcceptChanges();
			return false;
		}

		private bool __DD75002(object sender, FunctionContext e)
		{
			//DD75101 降序
			MDTable tb = Owner.GetTable("mdOrderFieldAdded", true);
			RecEventContext rec = Owner.CurrentRecord("mdOrderFieldAdded", true);
			int temp = tb.DefaultSource.Position;
			foreach (DataRow row in ((DataTable)tb).Rows)
			{
				// Sets Desc and its display title on the matching rows, in the same way as the
				// ascending handler.
				if (rec.Row["OrderField_Name"].ToString() == row["OrderField_Name"].ToString())
				{
					row["OrderBy_Title"] = "降序";
					row["OrderBy_Name"] = "Desc";
				}
			}
			tb.AcceptChanges();
			return false;
		}

		private bool __DD75005(object sender, FunctionContext e)
		{
			//DD75110 上移
			DoMoveUp();
			return false;
		}

		private bool __DD75008(object sender, FunctionContext e)
		{
			//DD75120 下移
			TBindSource bedw = Owner.GetSource("mdOrderFieldAdded");
			if (bedw.Position < (((DataTable)Owner.GetTable("mdOrderFieldAdded", true)).Rows.Count - 1))
			{
				object moveNo = bedw.Row["OrderField_No"];
				DataRow moveRow = bedw.Row;
				bedw.MoveNext();
				object toNo = bedw.Row["OrderField_No"];
				bedw.Row["OrderField_No"] = moveNo;
				bedw.EndEdit();
				bedw.Position = bedw.Locate(moveRow);
				bedw.Row["OrderField_No"] = toNo;
				bedw.EndEdit();
				Owner.GetTable("mdOrderFieldAdded").AcceptChanges();
			}
			return false;
		}

		private bool __DD75016(object sender, FunctionContext e)
		{
			//DD75132 默认条件
			return false;
		}

		/// <summary>
		/// Before mymda_QBE opens for Save, this hook copies the whole DataSet, deletes condition
		/// rows with an empty QueryValue and counts the rest. It throws when there are neither
		/// conditions nor sort rows. Otherwise it hands EntityID, the trimmed copy and Open_Form
		/// Save to the second form.
		/// </summary>
		private bool __DD124686(object sender, FormOpenPluginContext e)
		{
			//DD124739 检查条件字段
			int entityID = e.FirstForm.Entity.Props["Entity_ID"].AsInt;
			DataSet newDataset = ((DataSet)e.FirstForm.Entity).Copy();
			int temp = 0;
			foreach (DataRow row in newDataset.Tables["mdQueryTableField"].Rows)
			{
				if ((row["QueryValue"].ToString() == null) || (row["QueryValue"].ToString().Length == 0))
					row.Delete();
				else
					temp++;
			}
			// Accepting drops the deleted rows from the copy. Example: 2 filled conditions out of
			// 10 leave 2 rows.
			newDataset.AcceptChanges();
			if (temp == 0 && newDataset.Tables["mdOrderFieldAdded"].Rows.Count == 0)
				throw new Exception("请输入条件");
			//DD124741 查询相关信息
			e.SecondForm.Entity.Props.SetValue("EntityID", entityID);
			e.SecondForm.Entity.Props.SetValue("dataset", newDataset);
			e.SecondForm.Entity.Props.SetValue("Open_Form", "Save");
			return true;
		}

		/// <summary>
		/// After the dialog, this hook reads return_dataset from the form that raised it. It
		/// discards pending edits here, empties the sort list and merges the returned data in, with
		/// incoming values replacing current ones and missing schema added with keys.
		/// </summary>
		private bool __DD124687(object sender, FormOpenPluginContext e)
		{
			//DD124742
			DataSet mytable = ((DataSet)e.FirstForm.Entity).Clone();
			mytable = (DataSet)((IBaseMDForm)sender).Entity.Props["return_dataset"].Value;
			((DataSet)e.FirstForm.Entity).RejectChanges();
			e.FirstForm.Entity.Tables["mdOrderFieldAdded"].Clear();
			e.FirstForm.Entity.Merge(mytable, false, MissingSchemaAction.AddWithKey);
			return true;
		}

		/// <summary>
		/// Builds the where and order props, then closes whichever form WorkbenchService reports as
		/// active, not the sender.
		/// </summary>
		private bool __DD118913(object sender, FunctionContext e)
		{
			//DD119195 OK
			DoQuery();
			WorkbenchService.ActiveMDForm.AsForm.DialogResult = DialogResult.OK;
			return false;
		}

		/// <summary>
		/// Passes only an empty clone of this entity's schema, with no rows, together with EntityID
		/// and Open_Form Load.
		/// </summary>
		private bool __DD124612(object sender, FormOpenPluginContext e)
		{
			//DD124727
			int entityID = e.FirstForm.Entity.Props["Entity_ID"].AsInt;
			DataSet mydataset = ((DataSet)e.FirstForm.Entity).Clone();
			e.SecondForm.Entity.Props.SetValue("EntityID", entityID);
			//DD124729 调用参数传递
			e.SecondForm.Entity.Props.SetValue("Open_Form", "Load");
			e.SecondForm.Entity.Props.SetValue("dataset", mydataset);
			return true;
		}

		/// <summary>
		/// Unlike the Save hook, this one reads return_dataset from this entity's own props before
		/// discarding edits, clearing the sort list and merging.
		/// </summary>
		private bool __DD124614(object sender, FormOpenPluginContext e)
		{
			//DD124734
			DataSet mytable = ((DataSet)e.FirstForm.Entity).Clone();
			mytable = (DataSet)e.FirstForm.Entity.Props["return_dataset"].Value;
			((DataSet)e.FirstForm.Entity).RejectChanges();
			e.FirstForm.Entity.Tables["mdOrderFieldAdded"].Clear();
			e.FirstForm.Entity.Merge(mytable, false, MissingSchemaAction.AddWithKey);
			return true;
		}
	}
}
