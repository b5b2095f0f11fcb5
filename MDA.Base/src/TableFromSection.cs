/*
 * Builds and navigates the source entries of a table's FROM clause. One internal constructor makes
 * the entry for the table itself, with the table's ID as its ID. The other makes an alias reached
 * through a reference field, with that field's ID as its ID, and copies the field's parent section
 * and reference target. Related tables and fields are always re-resolved through TableDefine and
 * FieldDefine lookups by ID, except the referenced table, which is cached after its first lookup.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base {
	[Serializable]
	public class TableFromSection : BaseModalObject<int>, IInheritedChildItem<int>, ISupportName, ISupportID<int> {
		/// <summary>
		/// Excluded from serialization, so a deserialized copy starts with no cached table and
		/// reloads it on first use of RefTable.
		/// </summary>
		[NonSerialized]
		private TableDefine _RefTable;

		public TableFromSection() {
		}

		internal TableFromSection(TableDefine table, string alias, TableDefine Table) {
			m_ID = Table.ID;
			Table_ID = table.ID;
			Alias_No = 0;
			Name = alias;
			RefTable_ID = Table.ID;
			RefField_ID = 0;
			ParentSection_ID = 0;
			ParentTable_ID = 0;
			ParentField_ID = 0;
			TableRef_Code = TableFromCode.Original;
		}

		internal TableFromSection(TableDefine table, int Alias_No, string alias, FieldDefine ParentField) {
			// Only a field that points at another table can create an alias, because the new
			// section takes its reference target from that field.
			if (ParentField.RefTable_ID == 0)
				throw new MDAException("Field {0} cannot be a parent field, it need reference a field", ParentField);
			m_ID = ParentField.Field_ID;
			Table_ID = table.ID;
			this.Alias_No = Alias_No;
			Name = alias;
			ParentSection_ID = ParentField.FromSection_ID;
			ParentTable_ID = table.ID;
			ParentField_ID = ParentField.Field_ID;
			RefTable_ID = ParentField.RefTable_ID;
			RefField_ID = ParentField.RefField_ID;
			TableRef_Code = ParentField.RefTable_Code;
			JoinOn_Code = TableJoinOnCode.Non;
		}

		public override void Load(IRecContext reader) {
			throw new NotSupportedException("This class cannot be load by reader");
		}

		public TableFromSection(int alias_no, TDataReader reader) {
			Alias_No = alias_no;
			Load(reader);
		}

		public int Alias_No { get; private set; }
		public int Table_ID { get; private set; }
		public int RefTable_ID { get; private set; }
		public int RefField_ID { get; private set; }
		public TableJoinOnCode JoinOn_Code { get; internal set; }
		public int ParentSection_ID { get; private set; }
		public int ParentTable_ID { get; set; }
		internal int ParentField_ID { get; set; }
		public TableFromCode TableRef_Code { get; set; }

		internal void AssignAlias_No(int i) {
			Alias_No = i;
		}

		/// <summary>
		/// SQL Server uses SourceName and every other database type uses OriginalTableName; with no
		/// reference table the owning table's name is used.
		/// </summary>
		public string OriginalTable(DatabaseType type) {
			if (type == DatabaseType.SqlServer)
				return RefTable_ID == 0 ? Table.SourceName : RefTable.SourceName;
			return RefTable_ID == 0 ? Table.OriginalTableName : RefTable.OriginalTableName;
		}

		public TableDefine RefTable {
			get {
				// Looked up with existence checking off, so a missing table yields null, which is
				// cached only as long as it stays null.
				if (_RefTable == null) _RefTable = TableDefine.GetByID(RefTable_ID, false);
				return _RefTable;
			}
		}

		public string RefFieldName {
			get {
				// Null unless both the reference table and the reference field are set.
				if (RefTable_ID != 0 && RefField_ID != 0) return RefTable.FieldByID(RefField_ID).FromField_Name;
				return null;
			}
		}

		public FieldDefine ParentField {
			get {
				// A section whose ID equals its owning table's ID is the table's own entry and has
				// no parent field.
				if (ID == Table_ID) return null;
				return Table.Fields[ID, true];
			}
		}

		public TableDefine Table {
			get { return TableDefine.GetByID(Table_ID, true); }
		}

		internal TableDefine ParentTable {
			get {
				if (ParentTable_ID != 0) return TableDefine.GetByID(ParentTable_ID, true);
				return null;
			}
		}

		internal string ParentFieldName {
			get {
				// Returns null whenever no parent field is recorded.
				if (Table != null && ParentField_ID != 0) return FieldDefine.GetByID(ParentTable_ID, ParentField_ID, true).FromField_Name;
				return null;
			}
		}

		public override string No {
			get { return null; }
			set { }
		}

		public override string Name { get; set; }

		public override long Timestamp { get; set; }

		public string Title {
			get { return Alias_No.ToString(); }
			set { }
		}

		public string ObjectName {
			get { return Name; }
			set { Name = value; }
		}

		public override string ToString() {
			return string.Format("{0}.{1}(ID={2}.{3})", Table.Table_Name, Name, Table_ID, ID);
		}

		/// <summary>
		/// With checkExits false, a missing table returns null instead of throwing; otherwise the
		/// section comes from the table's FromSections indexer.
		/// </summary>
		public static TableFromSection GetByID(int Table_ID, int TableRef_ID, bool checkExits) {
			TableDefine table = TableDefine.GetByID(Table_ID, checkExits);
			if (table == null) return null;
			return table.FromSections[TableRef_ID, checkExits];
		}

		public static TableFromSection GetByName(string TableName, string TableFromName, bool checkExits) {
			TableDefine table = TableDefine.GetByName(TableName, checkExits);
			if (table == null) return null;
			return table.FromSections[TableFromName, checkExits];
		}

		public bool IsActive {
			get { return true; }
		}

		/// <summary>
		/// Copies every field, including the cached reference table, and rebinds only the owning
		/// table. Parent must be a TableDefine or the cast throws.
		/// </summary>
		public IInheritedChildItem<int> Clone(object Parent) {
			TableFromSection section = MemberwiseClone() as TableFromSection;
			section.Table_ID = ((TableDefine)Parent).ID;
			return section;
		}
	}
}
