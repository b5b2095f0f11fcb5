/*
 * Wires two handlers into an entity client that exports another entity's data to a file. When the
 * LoadEntity function runs, __DD297365 takes the entity from the context's "ExportEntity" field
 * and stores it in Owner.Props. It then refills the Cond, Table and Field tables with a default
 * file name and with one preselected row per table and per field. When Confirm runs, __DD297016
 * reads that stored entity and the three tables back and turns the selected rows into
 * ExportTableDefine objects in Seq_No and Field_No order. It then runs DataExportManager.Export.
 * Confirm therefore depends on LoadEntity having stored "ExportEntity" first; without it, Confirm
 * exports nothing and returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;


namespace Welroren.MDA.Tools
{
	/// <summary>
	/// 实体类导出工具
	/// </summary>
	public class mdDataExporter__EntityClient : PluginSocket_MDEntityClient
	{
		/// <summary>
		/// 主机名称
		/// </summary>
		public override string HostName
		{
			get { return "mdDataExporter"; }
		}

		/// <summary>
		/// Each function is looked up by name, and a handler is attached only when the lookup
		/// returns non-null, so a missing function is skipped silently.
		/// </summary>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region 名称： LoadEntity， 位置： Funcs.LoadEntity
			//插件定位
			MDFunctionClient fc = null;
            fc = sender.Funcs["LoadEntity", true];
			if (fc != null)
			{
				FuncClientExecutor plugin = new FuncClientExecutor(fc);

				plugin.Owner = fc;

				// The handler is wrapped in an EventExpr together with the field name
				// "ExportEntity", and this plugin is attached with the WhenRun option.
				plugin.RunExpr = (IExpr<bool, FunctionContext>)new EventExpr<bool, FunctionContext>(__DD297365, "ExportEntity");

				plugin.Options = FuncExecutorOption.WhenRun;

				fc.AddPlugin(1, plugin);
			}
			#endregion

			#region 名称： Confirm， 位置： Funcs.Confirm
			//插件定位
			fc = sender.Funcs["Confirm", true];
			if (fc != null)
			{
				FuncClientExecutor plugin = new FuncClientExecutor(fc);

				plugin.Owner = fc;

				plugin.RunExpr = (IExpr<bool, FunctionContext>)new EventExpr<bool, FunctionContext>(__DD297016);

				plugin.Options = FuncExecutorOption.WhenRun;

				fc.AddPlugin(1, plugin);
			}
			#endregion

		}

		/// <summary>
		/// Always returns false; the tables are refilled only when the context carries an
		/// "ExportEntity" field.
		/// </summary>
		private bool __DD297365(object sender, FunctionContext e)
		{
			MDTable condTable = Owner.Tables["Cond"] as MDTable;

			if (e.HasField("ExportEntity"))
			{
				MDEntityClient ec = e["ExportEntity"].Value as MDEntityClient;
				// Saved in Owner.Props so that __DD297016 can fetch the same entity later, because
				// Confirm receives no entity in its own context.
				Owner.Props.SetValue("ExportEntity", ec);
				MDEntityClient me = Owner;
				MDTable et = Owner.Tables["Table"] as MDTable;
				MDTable ef = Owner.Tables["Field"] as MDTable;

				condTable.Clear();
				DataRow dataRow = condTable.NewRow(true);
				// The default path is the mdAs folder plus the entity title; for example, a title
				// "Orders" gives "<folder>\Orders.xls".
				dataRow["ExportFileName"] = PathService.GetFolder(PathType.mdAs) + "\\" + ec.Define.Title + ".xls";
				condTable.Rows.Add(dataRow);
				condTable.AcceptChanges();

				// Both tables are cleared first, so reloading an entity replaces the old rows
				// instead of appending to them.
				et.Clear();
				ef.Clear();
				foreach (MDTable table in ec.Tables)
				{
					DataRow tableRow = et.NewRow(true);
					tableRow["Sele_Flag"] = true;
					tableRow["ETable_ID"] = table.Define.ID;
					tableRow["Entity_ID"] = ec.Define.ID;
					tableRow["EntityTable_Title"] = table.Define.Title;
					tableRow["Table_ID"] = table.TDefine.ID;
					tableRow["ExportFields"] = "";
					// MasterETableID is set only for tables that have a master; otherwise it keeps
					// whatever NewRow gave it.
					if (table.Define.Master != null)
						tableRow["MasterETableID"] = table.Define.Master.ID;

					et.Rows.Add(tableRow);
					foreach (MDField fld in table.Fields)
					{
						DataRow fldRow = ef.NewRow(true);
						fldRow["Sele_Flag"] = true;
						fldRow["ETable_ID"] = table.Define.ID;
						fldRow["Field_ID"] = fld.Define.Define.Field_ID;
						fldRow["Field_No"] = fld.Define.Define.Field_No;
						fldRow["Field_Name"] = fld.Define.Define.Field_Name;
						fldRow["Field_Title"] = fld.Define.Define.Field_Title;

						ef.Rows.Add(fldRow);
					}
				}
				et.AcceptChanges();
				ef.AcceptChanges();
			}

			return false;
		}

		/// <summary>
		/// Returns false only after a successful export; it returns true when no entity was stored
		/// or when Export returns false.
		/// </summary>
		private bool __DD297016(object sender, FunctionContext e)
		{
			MDEntityClient ec = null;
			MDTable condTable = null;
			MDTable table1 = null;
			MDTable table2 = null;
			if (Owner.Props.HasField("ExportEntity"))
			{
				ec = (MDEntityClient)Owner.Props["ExportEntity"].Value;
				condTable = Owner.GetTable("Cond");
				table1 = Owner.GetTable("Table");
				table2 = Owner.GetTable("Field");
				// The settings come from the Cond table's default row and are cast to enums from
				// their integer values.
				DataExportOption deo = (DataExportOption)TConvert.ToInt(condTable.DefaultSource.Row["DataExportOption"]);
				ExportRecordRange exr = (ExportRecordRange)TConvert.ToInt(condTable.DefaultSource.Row["ExportRecRange"]);
				string fileName = TConvert.ToString(condTable.DefaultSource.Row["ExportFileName"]);
				ExportStyle exs = (ExportStyle)TConvert.ToInt(condTable.DefaultSource.Row["ExportStyle"]);
				List<ExportTableDefine> exportTables = new List<ExportTableDefine>();

				int n = 0;
				// Only rows passing the filter "Sele_Flag" are used, taken in Seq_No order, so the
				// user's ordering and unticking decide what gets exported.
				foreach (DataRow selectedRow in table1.Select("Sele_Flag", "Seq_No Asc"))
				{
					n = TConvert.ToInt(selectedRow["ETable_ID"]);
					EntityTableDefine matchTable = null;
					// A linear scan that keeps the last definition whose ID equals n; if none
					// matches, matchTable stays null.
					foreach (EntityTableDefine t in ec.Define.Tables)
					{
						if (t.ID == n)
							matchTable = t;
					}
					ExportTableDefine exTable = new ExportTableDefine(matchTable);
					// For ETable_ID 12, the filter becomes "ETable_ID=12 and Sele_Flag", and the
					// selected fields are taken in Field_No order.
					foreach (DataRow f in table2.Select(string.Format("ETable_ID={0} and Sele_Flag", selectedRow["ETable_ID"]), "Field_No Asc"))
					{
						EntityFieldDefine fe = null;
						EntityTableDefine je = exTable.ETableDefine;
						string fieldName = TConvert.ToString(f["Field_Name"]);


						foreach (EntityFieldDefine ef in je.Fields)
						{
							// Fields are matched by Field_Name through TStringHelper.Equal,
							// keeping the last match; fe is added even when it is still null.
							if (TStringHelper.Equal(ef.Define.Field_Name, fieldName))
								fe = ef;
						}
						exTable.Fields.Add(fe);
					}
					exportTables.Add(exTable);
				}

				DataExportArgs arg = new DataExportArgs(deo, exr, fileName, exportTables);
				DataExportManager manager = new DataExportManager(arg, exs, ec);
				// Only the Export call is timed; for example, 90 seconds is shown as 1.5 minutes
				// after rounding to two decimals.
				DateTime t1 = DateTime.Now;
				if (manager.Export())
				{
					DateTime t2 = DateTime.Now;
					TimeSpan ts = t2 - t1;
					//记录过程已经完成
					e.IsDone = true;

					// The user is asked whether to open the file, and on yes the path goes
					// straight to Process.Start.
					if (MessageService.AskQuestion(string.Format("导出完成,累计时间{0}分钟，是否打开导出文件？",
						Math.Round(ts.TotalMinutes, 2)), "询问"))
						System.Diagnostics.Process.Start(fileName);

					return false;
				}
			}
			return true;
		}

	}

	/// <summary>
	/// Factory that returns a new client on every call and ignores the host argument.
	/// </summary>
	public class F__296384 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdDataExporter__EntityClient();
		}
	}

}
