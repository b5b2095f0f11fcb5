/*
 * Holds one mdTableInterfaceField row, which maps a field of the inheriting table (Field_ID) to
 * the field it implements in the inherited table (FromField_ID). Load fills the IDs from a record.
 * AssignOwner ties the row to its TableInterfaceDefine, and Field and FromField resolve through
 * that owner. Copy clones a mapping into another interface and can remap Field_ID through a parent
 * interface.
 */
using System;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// 继承接口的字段对应(mdTableInterfaceField)：本表字段 Field_ID 实现被继承表的字段 FromField_ID
	/// </summary>
	[Serializable]
	public class TableInterfaceField : BaseModalObject<int>
	{
		/// <summary>
		/// Excluded from serialization, so a deserialized item has a null Owner. Field and
		/// FromField then throw until AssignOwner is called again.
		/// </summary>
		[NonSerialized]
		private TableInterfaceDefine _Owner;
		public TableInterfaceDefine Owner { get { return _Owner; } private set { _Owner = value; } }

		public int TableInterface_ID { get; private set; }
		public int Table_ID { get; private set; }
		/// <summary>
		/// Field_ID is stored in the base key m_ID, so changing it changes the object's identity
		/// key.
		/// </summary>
		public int Field_ID { get { return m_ID; } private set { m_ID = value; } }
		public int FromField_ID { get; private set; }

		/// <summary>本表中实现接口的字段</summary>
		public FieldDefine Field { get { return Owner.Table.Fields[Field_ID, true]; } }

		/// <summary>被继承表中的字段</summary>
		public FieldDefine FromField { get { return Owner.FromTable.Fields[FromField_ID, true]; } }

		public override void Load(IRecContext reader)
		{
			TableInterface_ID = reader["TableInterface_ID"].AsInt;
			Table_ID = reader["Table_ID"].AsInt;
			Field_ID = reader["Field_ID"].AsInt;
			FromField_ID = reader["FromField_ID"].AsInt;
		}

		/// <summary>
		/// Also overwrites TableInterface_ID with the owner's, keeping the loaded ID consistent
		/// with the owning interface.
		/// </summary>
		internal void AssignOwner(TableInterfaceDefine Owner)
		{
			this.Owner = Owner;
			this.TableInterface_ID = Owner.TableInterface_ID;
		}

		/// <summary>
		/// 复制到接口 Owner；ParentInterface 是 Owner 所在表对本字段所在表的接口时，字段换成 Owner 所在表中实现它的字段
		/// </summary>
		internal TableInterfaceField Copy(TableInterfaceDefine Owner, TableInterfaceDefine ParentInterface)
		{
			// MemberwiseClone makes a shallow copy; the original keeps its own Owner and IDs.
			TableInterfaceField item = this.MemberwiseClone() as TableInterfaceField;
			item.AssignOwner(Owner);
			item.Table_ID = Owner.Table_ID;
			// When ParentInterface is Owner itself, no remapping is needed and the clone keeps
			// this Field_ID.
			if (ParentInterface != Owner)
			{
				// If the parent's mapping for this field has Field_ID 20, a clone of 5->12 becomes
				// 20->12. With no such mapping, the clone stays 5->12.
				TableInterfaceField parentField = ParentInterface.GetField(Field_ID);
				if (parentField != null)
					item.Field_ID = parentField.Field_ID;
			}
			return item;
		}

		public override string ToString()
		{
			// Formats as "Field_ID->FromField_ID", for example "5->12".
			return string.Format("{0}->{1}", Field_ID, FromField_ID);
		}
	}
}
