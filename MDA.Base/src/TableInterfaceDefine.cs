/*
 * Models an inheritance link from a table (Table_ID) to the table it inherits from (FromTable_ID),
 * together with its list of inherited field mappings. TableInterfaceDefineList holds these links
 * for one owning table and looks them up by the inherited-from table. Load reads only the IDs from
 * a record and leaves Fields empty. Translate and Clone make shallow copies re-pointed at another
 * table, with each field copied through TableInterfaceField.Copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// 继承接口定义
	/// </summary>
	[Serializable]
	public class TableInterfaceDefine : BaseModalObject<int>, IInheritedChildItem<int>, ISupportName, ISupportID<int>
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public TableInterfaceDefine()
		{
			// Starts empty; Load also replaces it with a new empty list.
			Fields = new List<TableInterfaceField>();
		}

		/// <summary>
		/// 接口ID
		/// </summary>
		public int TableInterface_ID
		{
			get { return m_ID; }
			// Stored in the base class's m_ID; only Load assigns it.
			private set { m_ID = value; }
		}

		/// <summary>
		/// 继承表ID
		/// </summary>
		public int Table_ID { get; set; }

		/// <summary>
		/// 被继承表ID
		/// </summary>
		public int FromTable_ID { get; private set; }

		/// <summary>
		/// 继承的字段
		/// </summary>
		public List<TableInterfaceField> Fields { get; private set; }

		/// <summary>
		/// Not serialized, so after deserialization it is null and gets resolved again from
		/// FromTable_ID on first access.
		/// </summary>
		[NonSerialized]
		private TableDefine _FromTable;
		/// <summary>
		/// 被继承的表
		/// </summary>
		public TableDefine FromTable { get { if (_FromTable == null) _FromTable = TableDefine.GetByID(FromTable_ID, true); return _FromTable; } }

		[NonSerialized]
		private TableDefine _Table;
		/// <summary>
		/// 继承的表
		/// </summary>
		public TableDefine Table { get { if (_Table == null) _Table = TableDefine.GetByID(Table_ID, true); return _Table; } }

		/// <summary>
		/// 对象名
		/// </summary>
		public string ObjectName
		{
			// Always empty; assigning it throws NotSupportedException.
			get { return string.Empty; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// 对象是否活动
		/// </summary>
		public bool IsActive
		{
			get { return true; }
		}

		/// <summary>
		/// 加载
		/// </summary>
		public override void Load(IRecContext reader)
		{
			TableInterface_ID = reader["TableInterface_ID"].AsInt;
			Table_ID = reader["Table_ID"].AsInt;
			FromTable_ID = reader["FromTable_ID"].AsInt;
			Fields = new List<TableInterfaceField>();
		}

		/// <summary>
		/// 翻译接口对象
		/// </summary>
		internal TableInterfaceDefine Translate(TableInterfaceDefine ParentInterface)
		{
			// MemberwiseClone keeps the ID, FromTable_ID and cached _FromTable. _Table is cleared
			// so that Table resolves the new Table_ID, and Fields gets a fresh list so the copy
			// shares no list with the original.
			TableInterfaceDefine t = this.MemberwiseClone() as TableInterfaceDefine;
			t.Table_ID = ParentInterface.Table.ID;
			t._Table = null;
			t.Fields = new List<TableInterfaceField>();
			foreach (TableInterfaceField f in Fields)
			{
				// Each field is copied with the new interface as owner and ParentInterface as the
				// second argument; Clone passes the copy itself there instead.
				t.Fields.Add(f.Copy(t, ParentInterface));
			}
			return t;
		}

		/// <summary>
		/// 数据复制
		/// </summary>
		public IInheritedChildItem<int> Clone(object Parent)
		{
			TableInterfaceDefine Result = this.MemberwiseClone() as TableInterfaceDefine;
			// Parent must be a TableDefine, or the cast throws InvalidCastException.
			Result.Table_ID = ((TableDefine)Parent).ID;
			Result._Table = null;
			Result.Fields = new List<TableInterfaceField>();
			foreach (TableInterfaceField t in Fields)
			{
				Result.Fields.Add(t.Copy(Result, Result));
			}
			return Result;
		}

		/// <summary>
		/// 转换为字符串
		/// </summary>
		public override string ToString()
		{
			// Produces text such as "Child-Base" from the two tables' ToString; reading them
			// triggers their lazy lookup.
			return string.Format("{0}-{1}", Table, FromTable);
		}

		/// <summary>
		/// Linear search that returns the first field with a matching FromField_ID, or null.
		/// </summary>
		internal TableInterfaceField GetField(int FromField_ID)
		{
			foreach (TableInterfaceField f in Fields)
			{
				if (f.FromField_ID == FromField_ID)
					return f;
			}
			return null;
		}
	}

	/// <summary>
	/// 继承接口定义清单
	/// </summary>
	[Serializable]
	public class TableInterfaceDefineList : NamedChildList<TableDefine, TableInterfaceDefine, int>
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public TableInterfaceDefineList() : base(null) { }

		/// <summary>
		/// 构造函数
		/// </summary>
		public TableInterfaceDefineList(TableDefine Owner) : base(Owner) { }

		/// <summary>
		/// 按照被继承表查询
		/// </summary>
		/// <param name="fromTable">被继承表</param>
		/// <param name="needExits">是不是一定要有，如果一定要有，没有就抛出错误</param>
		/// <returns>找到的继承接口或空</returns>
		public TableInterfaceDefine this[TableDefine fromTable, bool needExits]
		{
			get
			{
				// Returns the first interface whose FromTable_ID equals the table's ID. With no
				// match, it throws MDAException when needExits is true and returns null otherwise.
				foreach (TableInterfaceDefine t in this)
				{
					if (fromTable.Table_ID == t.FromTable_ID) return t;
				}
				if (needExits)
				{
					throw new MDAException("对象 {0} 没有继承接口 {1}", Parent, fromTable);
				}
				return null;
			}
		}
	}
}
