/*
 * Keeps chosen fields of a detail table equal to the matching fields of its parent row, and blocks
 * users from editing them. Field names pair by index: ParentFields[i] in the parent table feeds
 * ChildFields[i] in the owner table. Activate and Deactivate both go through DoConnect, which
 * resolves the pairs into two aligned field lists and attaches or detaches the handlers. The
 * new-row and posting handlers copy parent values down, and the parent column handler pushes each
 * change to every child row.
 */
using System;
using Welroren.MDA.Base;
using System.Data;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;


namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 继承字段插件
	/// </summary>
	public class ClientFieldFromParentPlugin : BasePlugin_Table
	{
		private string[] Fparentfields;
		/// <summary>
		/// 父节点字段标识
		/// </summary>
		[System.ObsoleteAttribute("Changed to ParentFields")]
		public string[] Fields
		{
			get { return this.ParentFields; }
			set { this.ParentFields = value; }
		}
		/// <summary>
		/// 父节点字段标识
		/// </summary>
		public string[] ParentFields
		{
			get { return Fparentfields; }
			set { Fparentfields = value; }
		}

		private string[] Fchildfields;
		/// <summary>
		/// Optional. After activation it holds one entry per parent field, and any blank or missing
		/// entry falls back to the parent name at the same index.
		/// </summary>
		public string[] ChildFields
		{
			get { return Fchildfields; }
			set { Fchildfields = value; }
		}

		private MDTable parentTable;
		/// <summary>
		/// 子字段定义列表
		/// </summary>
		private TList<MDField> ChildFieldList;
		/// <summary>
		/// 父字段定义列表
		/// </summary>
		private TList<MDField> ParentFieldList;

		public ClientFieldFromParentPlugin(MDTable Owner) : base(Owner) { }
		protected override void Activate()
		{
			base.Activate();
			DoConnect(true);
		}

		/// <summary>
		/// Activation passes true and deactivation passes false. In both cases it throws when the
		/// owner has no parent table. It returns before touching any handler when ParentFields is
		/// null or empty.
		/// </summary>
		private void DoConnect(bool active)
		{
			//获得父表对象

			parentTable = this.Owner.Parent;
			if (parentTable == null)
			{
				throw new MDAException("{0}没有主表不能使用该插件", this.Owner.Define);
			}
			if ((ParentFields == null) || (ParentFields.Length == 0)) return;
			if (active)
			{
				// Only activation rebuilds the names, so deactivation resolves the same pairs from
				// the array built here.
				ChildFields = RecreateChildFields();
			}
			ChildFieldList = new TList<MDField>();
			ParentFieldList = new TList<MDField>();

			for (int i = 0; i < ChildFields.Length; i++)
			{
				MDField fchild = this.Owner.Fields.Find(ChildFields[i]);
				MDField fparent = this.parentTable.Fields.Find(ParentFields[i]);
				// A pair is kept only when both fields exist and the child field is not yet
				// listed, so both lists grow together and index i always matches across them. A
				// repeated child name keeps its first parent.
				if ((fchild != null) && (fparent != null) && !ChildFieldList.Contains(fchild))
				{
					//关闭前先解除绑定事件
					fchild.BindEditing -= new System.EventHandler<TFieldEditArgs>(ChildField_BindEditing);

					//添加前先构造绑定事件
					if (active) fchild.BindEditing += new EventHandler<TFieldEditArgs>(ChildField_BindEditing);
					ChildFieldList.Add(fchild);
					ParentFieldList.Add(fparent);
				}
			}
			// Detaching first means a repeated activation leaves each handler attached once, not
			// twice.
			this.Owner.BindNewRow -= new System.EventHandler<TRowArgs>(DetailTable_TableNewRow);
			this.Owner.Posting -= new System.EventHandler<TDataRowChangeArgs>(DetailTable_Posting);
			if (parentTable != null)
			{
				parentTable.ColumnChanged -= new DataColumnChangeEventHandler(ParentTable_ColumnChanged);
			}

			if (active)
			{
				this.Owner.BindNewRow += new System.EventHandler<TRowArgs>(DetailTable_TableNewRow);
				this.Owner.Posting += new System.EventHandler<TDataRowChangeArgs>(DetailTable_Posting);
				if (parentTable != null)
				{
					parentTable.ColumnChanged += new DataColumnChangeEventHandler(ParentTable_ColumnChanged);
				}
			}
		}
		/// <summary>
		/// Example: ParentFields {"A","B","C"} with ChildFields {"X",""} gives {"X","B","C"}. With
		/// ChildFields null, the ParentFields array itself is returned.
		/// </summary>
		private string[] RecreateChildFields()
		{
			string[] result;
			if (ChildFields == null)
				result = ParentFields;
			else
			{
				result = new string[ParentFields.Length];
				for (int i = 0; i < ParentFields.Length; i++)
				{
					if ((i < ChildFields.Length) && (!string.IsNullOrEmpty(ChildFields[i])))
						result[i] = ChildFields[i];
					else
						result[i] = ParentFields[i];
				}
			}
			return result;
		}
		private void ChildField_BindEditing(object sender, TFieldEditArgs e)
		{
			HintService.HintInfo(string.Format("字段{0}值由主表字段而来，不能修改", sender));
			e.Cancel = true;
		}

		/// <summary>
		/// 失效
		/// </summary>
		protected override void Deactivate()
		{
			DoConnect(false);
			base.Deactivate();
		}

		/// <summary>
		/// Fields are assigned only where the values differ, so equal values raise no column
		/// change.
		/// </summary>
		private void DetailTable_TableNewRow(object sender, TRowArgs e)
		{
			if (parentTable == null) return;
			DataRow parentRow = TTableHelper.GetParentRow(e.Row);
			if (parentRow != null)
			{
				int index = 0;
				foreach (MDField field in ChildFieldList)
				{
					if (!TUtility.Equal(e.Row[field], parentRow[ParentFieldList[index]]))
						e.Row[field] = parentRow[ParentFieldList[index]];
					index = index + 1;
				}
			}
		}
		private void ParentTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// Because the lists were filled in pairs, the position of the changed parent field
			// also picks its child field. Columns that are not inherited give a negative index and
			// are ignored.
			int index = ParentFieldList.IndexOf(e.Column.ColumnName);
			if (index < 0) return;
			MDField field = ChildFieldList[index];
			if (field != null)
			{
				// ProposedValue carries the new parent value, which is copied to each child row
				// reached through the owner's relation.
				DataRow[] foundRows = e.Row.GetChildRows(Owner.Relation);
				for (int i = 0; i < foundRows.Length; i++)
				{
					DataRow row = foundRows[i];
					if (!TUtility.Equal(row[field], e.ProposedValue))
						row[field] = e.ProposedValue;
				}
			}
		}
		private void DetailTable_Posting(object sender, TDataRowChangeArgs e)
		{
			// Repeats the new-row copy only for rows still in the Added state. Stored rows are
			// kept in step by the parent column handler instead.
			if ((parentTable == null) || (e.Row.RowState != System.Data.DataRowState.Added)) return;
			DataRow parentRow = TTableHelper.GetParentRow(e.Row);
			if (parentRow != null)
			{
				int index = 0;
				foreach (MDField field in ChildFieldList)
				{
					if (!TUtility.Equal(e.Row[field], parentRow[ParentFieldList[index]]))
						e.Row[field] = parentRow[ParentFieldList[index]];
					index = index + 1;
				}
			}
		}

	}
}
