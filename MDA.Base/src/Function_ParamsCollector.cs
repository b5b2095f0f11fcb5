/*
 * A function-client plugin that, when its function runs, gathers data from an entity table and
 * attaches it to the FunctionContext as parameters. Build creates it from the function definition,
 * and Activate resolves the table and subscribes to the owner's Executing and RefreshingState
 * events. Owner_Executing then chooses what to send by ContextType: the current row's field
 * values, a filtered copy of the view rows, the whole entity, its changes, or the current row's
 * ID. Fields lazily fixes the column set, and CheckRow applies RowFilter to single rows.
 * Deactivate removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using System.Data;

using Welroren.MDA;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
	/// <summary>
	/// 参数提取。通常用于提交数据前，由用户将缓冲中的当前记录或者所有记录读出，并发送给其它函数处理。
	/// </summary>
	public class Function_ParamsCollector : BasePlugin_FunctionClient
	{
		private FunctionContextCode _ContextType;
		/// <summary>
		/// 数据范围
		/// </summary>
		public FunctionContextCode ContextType {
			get { return _ContextType; }
			set { _ContextType = value; }
		}
		private string _TableName;
		private MDTable Table;
		/// <summary>
		/// 指定读取某个表的数据，表名
		/// </summary>
		public string TableName {
			get {
				// An empty name falls back to the master table of the owner's entity, and that
				// name is then kept.
				if (String.IsNullOrEmpty(_TableName))
					_TableName = Owner.Entity.MTable.TableName;
				return _TableName;
			}
			set {
				_TableName = value;
			}
		}

		private FieldSelectType _FieldSelector;
		/// <summary>
		/// 列选择器
		/// </summary>
		public FieldSelectType FieldSelector {
			get { return _FieldSelector; }
			set { _FieldSelector = value; }
		}

		private string _ParamTableName;
		/// <summary>
		/// 获得参数结果集的调用参数表名
		/// 在调用函数时，该方向为要求从当前函数传递到被调用函数
		/// </summary>
		public string ParamTableName {
			get { return _ParamTableName; }
			set { _ParamTableName = value; }
		}

		private string[] _FieldNames;

		public string[] FieldNames {
			get { return _FieldNames; }
			set { _FieldNames = value; }
		}

		ParamDirection _ParamDirection;
		/// <summary>
		/// 参数方向
		/// </summary>
		public ParamDirection ParamDirection {
			get { return _ParamDirection; }
			set { _ParamDirection = value; }
		}
		private string _RowFilter;
		/// <summary>
		/// 设置记录选择器
		/// 该选择器用于定义对指定表的数据范围
		/// </summary>
		public string RowFilter {
			get { return _RowFilter; }
			set { _RowFilter = value; }
		}

		public Function_ParamsCollector(MDFunctionClient sender) : base(sender) { }


		public static Function_ParamsCollector Build(MDFunctionClient sender)
		{
			// No plugin is created when the function neither saves first nor needs any record,
			// because then there is nothing to check or collect.
			if (!sender.Define.IsSaveFirst && sender.Define.Context_Code == FunctionContextCode.NoRecord)
				return null;
			Function_ParamsCollector plugin = new Function_ParamsCollector(sender);
			plugin.ContextType = sender.Define.Context_Code;
			plugin.TableName = sender.GetContextTable().TableName;
			plugin.FieldSelector = sender.Define.ParamSelect_Code;
			plugin.ParamDirection = ParamDirection.Input;
			plugin.RowFilter = null;
			return plugin;
		}

		protected override void Activate()
		{
			base.Activate();
			// Table is resolved once here from TableName. The CurrentRecord, AllEntity and
			// CurrentID cases read through it.
			Table = Owner.Entity.GetTable(TableName);
			Owner.RefreshingState += new EventHandler<EventArgs>(Owner_RefreshingState);
			Owner.Executing += new EventHandler<FunctionContext>(Owner_Executing);
		}

		void Owner_Executing(object sender, FunctionContext e)
		{
			// Does nothing if an earlier handler has already cancelled or completed the call.
			if (e.Cancel || e.IsDone)
				return;
			if (e.FuncClient.Define.IsSaveFirst) {
				if (e.FuncClient.Entity.IsModify()) {
					// With save-first, pending edits must be applied before any data is collected.
					// If CheckApplyUpdate reports failure, execution is cancelled.
					e.Cancel = !e.FuncClient.Entity.CheckApplyUpdate();
					if (e.Cancel)
						return;
				}
			}

			DataRow aRow;
			DataTable aTab;
			switch (ContextType) {
				case FunctionContextCode.CurrentRecord:
					aRow = Table.DefaultSource.Row;
					if (aRow == null)
						e.Cancel = true;
					else if (!CheckRow(aRow))
						e.Cancel = true;
					else {
						// Parameters follow the table's column order, not the order of Fields, and
						// each value comes from the current row with the configured direction.
						foreach (MDField aField in Owner.Entity.Tables[TableName].Columns) {
							if (Fields.ContainsKey(aField.ColumnName)) {

								e.Add(aField.ColumnName, ParamDirection, aRow[aField.ColumnName]);
							}
						}
					}
					break;
				case FunctionContextCode.SelectRecord:
				case FunctionContextCode.AllViewRecord:
				case FunctionContextCode.AllRecord:

					// These three contexts share one branch: the default view is copied with only
					// the selected columns (the Fields values merged with ",") and with RowFilter
					// applied. An empty result cancels the call.
					aTab = Owner.Entity.Tables[TableName].DefaultView.CopyDataTable(Fields.Values.Merge(","), RowFilter);
					if (aTab.Rows.Count == 0)
						e.Cancel = true;
					else
						e.Table = aTab;
					break;
				case FunctionContextCode.AllEntity:
					// Only Table's row count is checked, but a clone of the whole entity is sent.
					if (Table.Rows.Count == 0)
						e.Cancel = true;
					else
						e.DataSet = Owner.Entity.Clone();

					break;
				case FunctionContextCode.ModifiedData:
					if (Owner.Entity.HasChanges())
						e.DataSet = Owner.Entity.GetChanges();
					else
						e.Cancel = true;
					break;
				case FunctionContextCode.CurrentID:
					aRow = Table.DefaultSource.Row;
					if (aRow == null)
						e.Cancel = true;
					else if (!CheckRow(aRow))
						e.Cancel = true;
					else
						e.BillID = TConvert.ToInt(aRow[Table.TDefine.IDField.Field_Name]);
					break;
				case FunctionContextCode.NoRecord:
				default:
					break;
			}
		}

		void Owner_RefreshingState(object sender, EventArgs e)
		{
			if (!Owner.Enabled) {
			}
		}

		protected override void Deactivate()
		{
			// Removing a new delegate instance still works, because delegates compare equal by
			// target and method.
			Owner.Executing -= new EventHandler<FunctionContext>(Owner_Executing);
			Owner.RefreshingState -= new EventHandler<EventArgs>(Owner_RefreshingState);
			base.Deactivate();
		}

		[NonSerialized]
		private Dictionary<string, string> _Fields;

		/// <summary>
		/// Built on first use and then cached, so later changes to FieldSelector or FieldNames are
		/// not reflected. Keys ignore case. With the CustomFields flag the names come from
		/// FieldNames, and Add throws on names that differ only in case. Otherwise the columns
		/// whose definitions accept FieldSelector are used.
		/// </summary>
		public Dictionary<string, string> Fields {
			get {
				if (_Fields == null) {
					_Fields = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
					if ((FieldSelector & FieldSelectType.CustomFields) == FieldSelectType.CustomFields) {
						foreach (string key in FieldNames) {
							_Fields.Add(key, key);
						}
					}
					else {
						foreach (DataColumn column in Owner.Entity.Tables[TableName].Columns) {
							MDField mfield = (MDField)column;
							if (mfield.TDefine.IsSelectedField(FieldSelector)) {
								_Fields.Add(mfield.ColumnName, mfield.ColumnName);
							}
						}
					}
				}
				return _Fields;
			}
		}


		private DataExpression _Exp;
		private bool CheckRow(DataRow aRow)
		{
			// An empty filter accepts every row. Otherwise the expression is compiled once,
			// against the first row's table, and evaluated on the Current version of the row.
			if (String.IsNullOrEmpty(RowFilter))
				return true;
			if (_Exp == null)
				_Exp = new DataExpression(aRow.Table, RowFilter, typeof(bool));
			return (bool)_Exp.Evaluate(aRow, DataRowVersion.Current);
		}
	}

}
