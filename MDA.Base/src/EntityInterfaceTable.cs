/*
 * Represents one mapping in an entity interface, linking an input table of a source entity to an
 * output table of a target entity. Load fills the five IDs from a record, and the owning interface
 * definition is attached afterwards through AssignOwner or one of the Copy methods. FromTable and
 * Table resolve those IDs through the owner's source and target entities, so they need Owner to be
 * set. The two Copy methods clone a mapping under a new owner and remap the output table ID to the
 * new target entity.
 */
using System;

using Welroren.MDA;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// EntityInterfaceTable ModelObject。
	/// </summary>
	[Serializable]
	public class EntityInterfaceTable : BaseModalObject<int>
	{
		#region Property

		private EntityInterfaceDefine _Owner;
		public EntityInterfaceDefine Owner {
			get { return _Owner; }
			private set { _Owner = value; }
		}

		/// <summary>
		/// Besides attaching the owner, this also copies the owner's interface ID, so the mapping's
		/// EntityInterface_ID follows the owner rather than whatever Load read.
		/// </summary>
		internal void AssignOwner(EntityInterfaceDefine Owner)
		{
			this.Owner = Owner;
			this.EntityInterface_ID = Owner.EntityInterface_ID;
		}

		private int _EntityInterface_ID;
		/// <summary>
		/// 接口ID
		/// 32 位整数。
		/// 主键
		/// </summary>
		public int EntityInterface_ID {
			get { return _EntityInterface_ID; }
			private set { _EntityInterface_ID = value; }
		}

		public EntityTableDefine FromTable {
			get {
				// FromTable_ID is looked up in the source entity's tables, while Table below uses
				// the owner's target entity.
				return Owner.FromEntity.Tables[FromTable_ID, true];
			}
		}
		private int _FromTable_ID;
		/// <summary>
		/// 输入表ID。
		/// 32 位整数。
		/// 主键
		/// </summary>
		public int FromTable_ID {
			get { return _FromTable_ID; }
			private set { _FromTable_ID = value; }
		}

		private int _FromEntity_ID;
		/// <summary>
		/// 输入实体ID。
		/// 32 位整数。
		/// 主键
		/// </summary>
		public int FromEntity_ID {
			get { return _FromEntity_ID; }
			private set { _FromEntity_ID = value; }
		}

		public EntityTableDefine Table {
			get {
				return Owner.Entity.Tables[Table_ID, true];
			}
		}
		private int _Table_ID;
		/// <summary>
		/// 输出表ID。
		/// 32 位整数。
		/// 主键
		/// </summary>
		public int Table_ID {
			get { return _Table_ID; }
			private set { _Table_ID = value; }
		}

		private int _Entity_ID;
		/// <summary>
		/// 输出实体ID。
		/// 32 位整数。
		/// 主键
		/// </summary>
		public int Entity_ID {
			get { return _Entity_ID; }
			private set { _Entity_ID = value; }
		}

		#endregion Property

		#region Constructor
		/// <summary>
		/// 实例化 EntityInterfaceTable。
		/// </summary>
		public EntityInterfaceTable()
			: base() { }
		#endregion Constructor

		#region BaseClass
		/// <summary>
		/// The record column names differ from the property names ("FromETable_ID", "ETable_id",
		/// "Entity_id"). Owner is not set here.
		/// </summary>
		public override void Load(IRecContext reader)
		{

			EntityInterface_ID = reader["EntityInterface_ID"].AsInt;
			FromTable_ID = reader["FromETable_ID"].AsInt;
			FromEntity_ID = reader["FromEntity_ID"].AsInt;
			Table_ID = reader["ETable_id"].AsInt;
			Entity_ID = reader["Entity_id"].AsInt;

		}
		#endregion BaseClass

		internal EntityInterfaceTable Copy(EntityInterfaceDefine Owner)
		{
			// MemberwiseClone carries over every field, including base-class state, before the
			// identifying fields are overwritten.
			EntityInterfaceTable Item = this.MemberwiseClone() as EntityInterfaceTable;
			Item.Owner = Owner;
			Item.EntityInterface_ID = Owner.EntityInterface_ID;
			Item.FromTable_ID = this.FromTable_ID;
			Item.FromEntity_ID = this.FromEntity_ID;

			Item.Entity_ID = Owner.Entity_ID;
			// The output table is matched by name. This instance's Entity_ID (not Item's) gives
			// the old entity, Table_ID gives the old table's Name, and the new target entity's
			// table with that name supplies the ID. For example, old table 5 "Detail" maps to 12
			// if the new entity's "Detail" has ID 12.
			Item.Table_ID = Owner.Entity.Tables[EntityDefine.GetByID(Entity_ID, true).Tables[Table_ID, true].Name, true].ID;

			return Item;
		}

		internal EntityInterfaceTable Copy(EntityInterfaceDefine Owner, EntityInterfaceDefine ParentInterface)
		{
			EntityInterfaceTable Item = this.MemberwiseClone() as EntityInterfaceTable;
			Item.Owner = Owner;
			// Here the interface ID, the source entity and the target entity all come from
			// ParentInterface, not from Owner.
			Item.EntityInterface_ID = ParentInterface.EntityInterface_ID;
			Item.FromTable_ID = this.FromTable_ID;
			Item.FromEntity_ID = ParentInterface.Entity_ID;

			Item.Entity_ID = ParentInterface.Entity_ID;
			// The output table comes from the parent interface's mapping for this Table_ID, taking
			// that mapping's Table_ID.
			Item.Table_ID = ParentInterface.GetETable(Table_ID).Table_ID;

			return Item;
		}


	}
}
