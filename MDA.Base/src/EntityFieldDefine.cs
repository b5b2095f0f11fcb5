/*
 * Holds the settings of one business-entity field, filled either by Load from a stored record or
 * by the constructor from a table column definition, then exposed mostly through read-only
 * properties. The related table and column definitions are not serialized, so Table and Define
 * look them up by id on first use and cache them. The SQL methods go through Define, so they rely
 * on Table_ID and Field_ID naming an existing column.
 */
namespace Welroren.MDA.Base
{
	using System;
	using Welroren.MDA.Utils;
	using System.Windows.Forms;

	/// <summary>
	/// 业务实体的字段定义
	/// </summary>
	[System.Serializable]
	public class EntityFieldDefine : ILoadByRecord
	{
		/// <summary>
		/// Table_ID and Field_ID point to the physical column, while Entity_ID and ETable_ID point
		/// to the owning entity and its table.
		/// </summary>
		int _Id,_Entity_ID,_ETable_ID;
		int _Table_ID,_Field_ID,_Field_No;
		bool _IsVisible,_IsUpdatable;//是否可见,是否可修改
		int _DispLen;
		FieldOrderCode _FieldOrderCode;

		/// <summary>
		/// Cached lookups are left out of serialization; after deserializing they are null and are
		/// fetched again on first access.
		/// </summary>
		[NonSerialized()]
		EntityTableDefine _Table;
		[NonSerialized()]
		FieldDefine _Define;

		/// <summary>
		/// 初始化一个由记录读入的实体
		/// </summary>
		public EntityFieldDefine()
		{
		}

		/// <summary>
		/// 辅助接口定义的指示所有类都能从记录读入自身
		/// </summary>
		/// <param name="reader">读入的记录</param>
		public void Load(IRecContext reader)
		{
			// Every column below is read by name, so the record must supply all of them.
			_Id = reader["EField_ID"].AsInt;
			_Entity_ID = reader["Entity_ID"].AsInt;
			_ETable_ID= reader["ETable_ID"].AsInt;
			_Table_ID = reader["Table_ID"].AsInt;
			_Field_ID= reader["Field_ID"].AsInt;
			_Field_No = reader["Field_No"].AsInt;
			_IsVisible = reader["IsVisible"].AsBool;
            _IsUpdatable = reader["IsUpdatable"].AsBool;
			// The order code is read as a 16-bit value, narrowed to a signed byte, then cast to
			// the enum, so 200 would wrap to -56.
			_FieldOrderCode = (FieldOrderCode)((sbyte)reader["FieldOrder_Code"].AsInt16);
			_DispLen=reader["DispLen"].AsInt;
		}

		/// <summary>
		/// 建立一个物理表与表格的数据字段的联系
		/// </summary>
		/// <param name="field">数据字段</param>
		/// <param name="ETable_ID">业务表格的id</param>
		/// <param name="Entity_ID">业务实体的id</param>
		/// <param name="field_no">字段的序号</param>
		public EntityFieldDefine(int Entity_ID,int ETable_ID, FieldDefine field,int field_no)
		{
			// No stored id exists yet, so the id is taken from IDServer.GetTransitoryID instead.
			_Id = IDServer.GetTransitoryID();
			_Entity_ID = Entity_ID;
			_ETable_ID= ETable_ID;
			// Copying the column's ids lets Define later resolve back to this same column.
			_Table_ID = field.Table_ID;
			_Field_ID= field.ID;
			_Field_No = field_no;
			_IsVisible = field.IsVisible;
			_IsUpdatable=field.IsUpdatable;
			// Display length starts as the column's storage length.
			_DispLen=field.StoreLen;
			_FieldOrderCode = field.FieldOrder_Code;     
		}
		#region 属性
		/// <summary>
		/// 业务实体字段的id
		/// </summary>
		public int ID
		{
			get{return _Id;}
			private set { _Id = value; }
		}
		/// <summary>
		/// 业务实体的id
		/// </summary>
		public int Entity_ID
		{
			get{return _Entity_ID;}
			private set { _Entity_ID = value; }
		}
		/// <summary>
		/// 表格的id
		/// </summary>
		public int ETable_ID
		{
			get{return _ETable_ID;}
			private set { _ETable_ID = value; }
		}
		/// <summary>
		/// 物理表的id
		/// </summary>
		public int Table_ID
		{
			get{return _Table_ID;}
			private set { _Table_ID = value; }
		}
		/// <summary>
		/// 物理表字段的id
		/// </summary>
		public int Field_ID
		{
			get{return _Field_ID;}
			private set { _Field_ID = value; }
		}
		/// <summary>
		/// 字段的序号
		/// </summary>
		public int Field_No
		{
			get{return _Field_No;}
			// Field_No is the only property with a public setter, so the position can be changed
			// after creation.
			set { _Field_No = value; }
		}
        /// <summary>
        /// 是否可见
        /// </summary>
         public bool IsVisible
         {
             get { return _IsVisible; }private set { _IsVisible=value; }
         }
         /// <summary>
         /// 是否可以修改
         /// </summary>
         public bool IsUpdatable
         {
             get { return _IsUpdatable; }private set { _IsUpdatable = value; }
         }
         /// <summary>
         /// 显示长度
         /// </summary>
         public int DispLen
         {
             get { return _DispLen; }private set { _DispLen=value; }
         }
		/// <summary>
		/// 字段的排序方式
		/// </summary>
		public FieldOrderCode FieldOrder_Code
		{
			get{return _FieldOrderCode;}
			private set {_FieldOrderCode = value;}
		}
		/// <summary>
		/// 生成SQL语句中 字段 的表达式
		/// </summary>
		/// <param name="recordSource">字段存取的情况 例如 t1.id</param>
		/// <returns>返回SQL表达式</returns>
		public string SQLSelectExpression(IRecordSource recordSource)
		{
            // The first call may trigger the lookup in Define.
            return Define.GetSQLSelectExpr(recordSource);
		}
		/// <summary>
		/// 生成SQL语句中 字段 的表达式
		/// </summary>
		/// <param name="recordSource">字段存取的情况 例如 t1.id</param>
		/// <returns>返回SQL表达式</returns>
		public string SQLExpression(IRecordSource recordSource)
		{
			return Define.GetSQLExpression(recordSource);
		}
		/// <summary>
		/// 相关的数据表的定义
		/// </summary>
		public EntityTableDefine Table
		{
			get 
			{
				// If the lookup returns null, it is tried again on the next access.
				if(_Table == null)
				{
					_Table = EntityTableDefine.GetByID(Entity_ID,ETable_ID,true);
				}
				return _Table;
			}
		}

		/// <summary>
		/// 相关的表字段的定义
		/// </summary>
		public FieldDefine Define
		{
			get
			{
				// Keyed by Table_ID and Field_ID, not by the entity ids used for Table.
				if(_Define==null) _Define=FieldDefine.GetByID(Table_ID,Field_ID,true);
                return _Define;
			}
		}
		#endregion 属性
	}
}
