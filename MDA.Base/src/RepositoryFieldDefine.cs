/*
 * Describes one field of a repository table as loaded from a data row, and resolves fields through
 * their owning RepositoryTableDefine. Lookups by ID or by name first find the table and then index
 * its Fields collection. Clone lets a parent table copy a field and take ownership of the copy.
 */
using System;
using System.ComponentModel;

using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
    [Serializable]
    public class RepositoryFieldDefine : BaseModalObject<System.Guid>, IInheritedChildItem<System.Guid>
    {
        /// <summary>
        /// Formats as table.field(ID=table.fieldID), for example T.Code(ID=T.F), where T is the
        /// table GUID and F the field GUID.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}(ID={2}.{3})", Table_UID, Field_Name, Table_UID, ID);
        }
        #region 计算属性
        /// <summary>
        /// Reads column values into properties; ToRevision, FromRevision and DefaultValue are not
        /// set here.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Field_UID"].AsGuid;
            Table_UID = reader["Table_UID"].AsGuid;
            Field_No = reader["Field_No"].AsInt;
            Field_Name = reader["Field_Name"].AsString;
            // The column is read as a 16-bit integer and cast to the FieldType enum.
            FieldType_Code = (FieldType)reader["FieldType_Code"].AsInt16;
            IsKeyFlag = reader["IsKeyFlag"].AsBool;
            IsNullable = reader["IsNullable"].AsBool;
            StoreLen = reader["StoreLen"].AsInt;
            DecLen = reader["DecLen"].AsInt;
            IsNeedSave = reader["IsNeedSave"].AsBool;
            CanMerge = reader["CanMerge"].AsBool;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public Guid Table_UID { get; private set; }

        public int ToRevision { get; set; }

        public int FromRevision { get; private set; }
        public int Field_No { get; private set; }
        public string Field_Name { get; set; }
        public FieldType FieldType_Code { get; set; }
        public bool IsKeyFlag { get; private set; }
        public bool IsNullable { get; private set; }
        public int StoreLen { get; private set; }
        public int DecLen { get; private set; }
        public string DefaultValue { get; set; }
        public bool CanMerge { get; private set; }
        public bool IsNeedSave { get; private set; }
        public override long Timestamp { get; set; }
        #endregion

        #region 实现IInheritedMdaClass

        /// <summary>
        /// The getter joins the owning table GUID and the field name with a dot.
        /// </summary>
        public override string No
        {
            get
            {
                return Table_UID.ToString() + '.' + Field_Name;
            }
            set
            {
                string[] strArray = value.Split('.');
                switch (strArray.Length )
                {
                    case 2:
                        break;
                    case 1:
                        break;
                }
            }
        }

        public override string Name
        {
            get
            {
                return Field_Name;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns null when the table lookup returns null; otherwise the field is looked up in
        /// that table with the same check flag.
        /// </summary>
        public static RepositoryFieldDefine GetByID(Guid VersionTable_ID, Guid VersionField_ID, bool checkExits)
        {
            RepositoryTableDefine TableDef = RepositoryTableDefine.GetByID(VersionTable_ID, checkExits);
            if (TableDef == null)
                return null;
            else
                return TableDef.Fields[VersionField_ID, checkExits];
        }

        public static RepositoryFieldDefine GetByName(string VersionTableName, string VersionFieldName, bool checkExits)
        {
            RepositoryTableDefine TableDef = RepositoryTableDefine.GetByName(VersionTableName, checkExits);
            if (TableDef == null)
                return null;
            else
                return TableDef.Fields[VersionFieldName, checkExits];
        }

        /// <summary>
        /// Reads and writes Field_Name directly.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return Field_Name;
            }
            set
            {
                Field_Name = value;
            }
        }

        /// <summary>
        /// Every field reports itself as active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference-type properties are shared with the
        /// original. Table_UID is then pointed at the new parent, which must be a non-null
        /// RepositoryTableDefine or the cast or the ID access throws.
        /// </summary>
        public IInheritedChildItem<Guid> Clone(object Parent)
        {
            RepositoryFieldDefine NewItem = this.MemberwiseClone() as RepositoryFieldDefine;
            NewItem.Table_UID = ((RepositoryTableDefine)Parent).ID;
            return NewItem;
        }
        #endregion
    }
}
