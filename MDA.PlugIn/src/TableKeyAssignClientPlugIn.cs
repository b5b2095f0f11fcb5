/*
 * Edits a many-to-many assignment through a check column. AssignTable supplies the current record,
 * SelectTable lists candidates with a check column, and AssignResultTable holds one row per pair
 * of their keys. Moving in AssignTable or opening SelectTable rebuilds the check column from the
 * pairs, and posting a SelectTable row adds or removes its pair. MergingData is set during the
 * rebuild so those writes are not turned back into pair changes. Activate creates the event
 * plugins and handlers, and Deactivate disposes and detaches them.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.PlugIn
{
	// 有选择地生成实体，例如系统权限分配
	public class TableKeyAssignClientPlugIn : BasePlugin_EntityClient
	{
		/// <summary>
		/// The table names must be set before activation. AssignResultTable rows are read using the
		/// key column names of AssignTable and SelectTable, so it needs columns with those same
		/// names.
		/// </summary>
		public string AssignTableName;                 // 分配表名
		private string AssignTableKeyFieldName;         // 分配表主键句柄
		public string SelectTableName;                  // 备选载体表表名
		public string SelectTableCheckFieldName;    // 备选载体表的复选框
		private string SelectTableKeyFieldName;     // 备选载体表的主键句柄
		public string AssignResultTableName;            // 分配结果名

		bool MergingData = false;
		private MDTable AssignTable = null;
		private MDTable SelectTable = null;
		private MDTable AssignResultTable = null;

		//分配表的记录指针改变以后候选表的复选框的值也改变
		private MDTableEventPlugin AssignTableEventPlugIn = null;

		//当POST事件发生时和AssignTable中的当前分配表内的主键修改分配表内候选表的行状态
		private MDTableEventPlugin SelectTableEventPlugIn_Posted = null;

		private MDTableEventPlugin SelectTableEventPlugIn_Opened = null;
		private MDTableEventPlugin AssignResultTableEventPlugIn = null;


		//方法：***************************************

		/// <summary>
		/// 构造函数
		/// </summary>
		public TableKeyAssignClientPlugIn(MDEntityClient Owner) : base(Owner) { }

		/// <summary>
		/// 激活
		/// </summary>
		protected override void Activate()
		{
			base.Activate();

			//获取句柄
			AssignTable = Owner.Tables[AssignTableName] as MDTable;
			SelectTable = Owner.Tables[SelectTableName] as MDTable;
			AssignResultTable = Owner.Tables[AssignResultTableName] as MDTable;

			//代理主键名形成
			AssignTableKeyFieldName = AssignTable.Define.IDField.Define.Field_Name;
			// AssignTable and SelectTable must both resolve, because their ID field names are read
			// here. The event helpers below skip only a null table.
			SelectTableKeyFieldName = SelectTable.Define.IDField.Define.Field_Name;

			//提交更新事件
			Owner.PreApplyUpdating += new System.EventHandler<EntityUpdateContext>(Owner_PreApplyUpdating);
			Owner.Loaded += new System.EventHandler(Owner_Loaded);

			//生成插件
			AssignResultTableEvent();
			AssignTableEvent_SourcePositionChanged();
			SelectTableEvent_Opened();
			SelectTableEvent_Posted();
		}

		private void Owner_Loaded(object sender, System.EventArgs e)
		{
			// Opening the pair table and moving to the first record gives the position handler a
			// current key and pairs to rebuild the check column from.
			AssignResultTable.Open();
			AssignTable.DefaultSource.MoveFirst();
		}

		/// <summary>
		/// The check column only mirrors the pairs in AssignResultTable, so SelectTable's pending
		/// edits are accepted here rather than left pending when the entity applies updates.
		/// </summary>
		private void Owner_PreApplyUpdating(object sender, EntityUpdateContext e)
		{
			// 候选表的未保存分配方案入库
			// 若要撤销未保存分配方案直接退出
			SelectTable.AcceptChanges();
		}

		/// <summary>
		/// 失效
		/// </summary>
		protected override void Deactivate()
		{
			// A plugin exists only if its table resolved at activation, hence the null checks.
			if (AssignResultTableEventPlugIn != null) AssignResultTableEventPlugIn.Dispose();
			if (AssignTableEventPlugIn != null) AssignTableEventPlugIn.Dispose();
			if (SelectTableEventPlugIn_Opened != null) SelectTableEventPlugIn_Opened.Dispose();
			if (SelectTableEventPlugIn_Posted != null) SelectTableEventPlugIn_Posted.Dispose();
			Owner.PreApplyUpdating -= new System.EventHandler<EntityUpdateContext>(Owner_PreApplyUpdating);
			Owner.Loaded -= new System.EventHandler(Owner_Loaded);

			base.Deactivate();
		}

		private void AssignResultTableEvent()
		{
			if (AssignResultTable != null)
			{
				AssignResultTableEventPlugIn = new MDTableEventPlugin(AssignResultTable);
				AssignResultTableEventPlugIn.Event = new EventExpr<bool, object>(AssignResultTableEvent_EventExpr);
				AssignResultTableEventPlugIn.EventType = MDTableEventType.BeforePost;
				AssignResultTable.AddPlugin(1, AssignResultTableEventPlugIn);
				AssignResultTableEventPlugIn.Active = true;
			}
		}

		private bool AssignResultTableEvent_EventExpr(object sender, object e)
		{
			return false;
		}

		/// <summary>
		/// 当记录定位发生改变时，查找分配表
		/// </summary>
		private void AssignTableEvent_SourcePositionChanged()
		{
			if (AssignTable != null)
			{
				AssignTableEventPlugIn = new MDTableEventPlugin(AssignTable);
				AssignTableEventPlugIn.Event = new EventExpr<bool, object>(AssignTableEventExpr);
				AssignTableEventPlugIn.EventType = MDTableEventType.MovePositioned;
				AssignTable.AddPlugin(1, AssignTableEventPlugIn);
				AssignTableEventPlugIn.Active = true;
			}
		}
		private bool AssignTableEventExpr(object sender, object e)
		{
			//把未存储的分配方案都存储下来
			System.EventArgs args = e as System.EventArgs;
			// Runs before the current record is read, so pairs edited for the previous record are
			// applied while they are still in the table.
			AssignResultTable.Entity.ApplyUpdate();

			RecEventContext user = AssignTable.CurrentRecord(false);
			// With no current record, the check column is left as it was.
			if (user == null) return false;
			int userkey = user[AssignTableKeyFieldName].AsInt;

			//把分配表的ASSIGN_TABLE_ID和备选表的SELECT_TABLE_ID存储到Value2Value 中
			Value2Value dt = new Value2Value();
			// The map holds pairs for every owner key; ContainsValue below narrows them to the
			// current key.
			foreach (DataRow row in AssignResultTable.Rows)
			{
				dt.Add(TConvert.ToInt(row[AssignTableKeyFieldName]), TConvert.ToInt(row[SelectTableKeyFieldName]));
			}

			//查询当前用户的分配方案 赋给选择表
			try
			{
				MergingData = true;
				foreach (DataRow row in SelectTable.Rows)
				{
					row[SelectTableCheckFieldName] = false;
				}

				// Example: pairs (1,10), (1,12) and (2,10) with current key 1 check the rows keyed
				// 10 and 12 and clear every other row.
				foreach (DataRow row in SelectTable.Rows)
				{
					int key = System.Convert.ToInt32(row[SelectTableKeyFieldName]);
					if (dt.ContainsValue(userkey, key))
					{
						row[SelectTableCheckFieldName] = true;
					}
					else
					{
						row[SelectTableCheckFieldName] = false;
					}
				}
				// Accepting the rebuilt values means loading a record's pairs leaves no pending
				// edits in SelectTable.
				SelectTable.AcceptChanges();
			}
			finally
			{
				MergingData = false;
			}
			return false;
		}

		private void SelectTableEvent_Opened()
		{
			if (SelectTable != null)
			{
				SelectTableEventPlugIn_Opened = new MDTableEventPlugin(SelectTable);
				SelectTableEventPlugIn_Opened.Event = new EventExpr<bool, object>(SelectTableEvent_Opened_EventExpr);
				SelectTableEventPlugIn_Opened.EventType = MDTableEventType.Opened;
				SelectTable.AddPlugin(3, SelectTableEventPlugIn_Opened);
				SelectTableEventPlugIn_Opened.Active = true;
			}
		}
		private bool SelectTableEvent_Opened_EventExpr(object sender, object e)
		{
			return AssignTableEventExpr(sender, e); // the first record's position change came before these rows
		}

		/// <summary>
		/// 候选表POST事件发生时和分配表中的当前分配表内的主键修改分配表内候选表的行状态
		/// </summary>
		private void SelectTableEvent_Posted()
		{
			if (SelectTable != null)
			{
				SelectTableEventPlugIn_Posted = new MDTableEventPlugin(SelectTable);
				SelectTableEventPlugIn_Posted.Event = new EventExpr<bool, object>(SelectTableEvent_Posted_EventExpr);
				SelectTableEventPlugIn_Posted.EventType = MDTableEventType.AfterPost;
				SelectTable.AddPlugin(1, SelectTableEventPlugIn_Posted);
				SelectTableEventPlugIn_Posted.Active = true;
			}
		}
		private bool SelectTableEvent_Posted_EventExpr(object sender, object e)
		{
			// Skips writes made during the rebuild, so only the user's posts change the pairs.
			if (MergingData) return false;
			TDataRowChangeArgs args = e as TDataRowChangeArgs;
			int userkey = AssignTable.CurrentRecord(true)[AssignTableKeyFieldName].AsInt;
			// Example: owner key 1 and select key 10 give "<assign key>=1  and <select key> = 10",
			// which matches the pair if it already exists.
			DataRow[] rowcollection = AssignResultTable.Select(string.Format("{0}={1}  and {2} = {3}", AssignTableKeyFieldName, userkey, SelectTableKeyFieldName, ((System.Data.DataRowChangeEventArgs)args).Row[SelectTableKeyFieldName]));

			// A checked row adds its pair only when none matches, so repeated posts never
			// duplicate it. An unchecked row deletes every matching pair, and nothing happens when
			// there is none.
			if (TConvert.ToBoolean(((System.Data.DataRowChangeEventArgs)args).Row[SelectTableCheckFieldName]))
			{
				// 选中添加分配行，若已存在取消操作
				if (rowcollection.Length == 0)
				{
					DataRow newrow = AssignResultTable.NewRow(true);
					newrow[AssignTableKeyFieldName] = userkey;
					newrow[SelectTableKeyFieldName] = ((System.Data.DataRowChangeEventArgs)args).Row[SelectTableKeyFieldName];
					AssignResultTable.Rows.Add(newrow);
				}
			}
			else
			{
				// ，取消选中请处分配方案，若已存在则删除，不存在则作罢
				foreach (DataRow row in rowcollection)
				{
					row.Delete();
				}
			}
			return false;
		}
	}
}
