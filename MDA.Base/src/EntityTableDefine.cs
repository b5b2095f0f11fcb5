/*
 * Models one table within an entity definition, which can be built in three ways: by Load from a
 * stored row, from a TableDefine plus a TableStyle, or from an explicit field list. DefineType
 * records which way was used, and GetDefineInfo and UniqueName branch on it. The field list is
 * resolved lazily. Fields merges rows attached by AddFields into m_SelfFields, or else derives
 * fields from the underlying table filtered by style, and then renumbers them from 1. Table and
 * Entity are fetched by ID on first use and cached in non-serialized fields, so they are fetched
 * again after deserialization. The lookup and SQL helpers map table-level FieldDefine objects to
 * this table's EntityFieldDefine entries by Field_ID.
 */
namespace Welroren.MDA.Base
{
    using Welroren.MDA.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Reflection;
    using System.Text;

    [Serializable]
    public class EntityTableDefine : BaseModalObject<int>, IDisposable, IInheritedChildItem<int>, ISupportName, ISupportID<int>
    {
        private const string DynamicEntity = "DynamicEntity";
        /// <summary>
        /// Stored fields attached by AddFields. When this list is non-empty, MergeFields uses it
        /// directly as m_Fields, so both names then refer to the same list instance.
        /// </summary>
        private List<EntityFieldDefine> m_SelfFields;
        /// <summary>
        /// Resolved field list. Null means it has not been merged yet, and the Fields getter fills
        /// it on first read.
        /// </summary>
        [NonSerialized]
        private List<EntityFieldDefine> m_Fields;
        /// <summary>
        /// Cache for the Table property, filled from Table_ID on first access.
        /// </summary>
        [NonSerialized]
        private TableDefine _Table;
        /// <summary>
        /// Cache for the Entity property, filled from Entity_ID on first access.
        /// </summary>
        [NonSerialized]
        private EntityDefine _Entity;
        private string m_Title;
        private string m_Remark;
        private long m_Timestamp;

        /// <summary>
        /// Uses the entity's title and name when Entity_ID is non-zero, otherwise the table's. For
        /// example, entity title Orders, name Order and table title Lines, name OrderLine give
        /// "Orders.Lines(Order.OrderLine)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}({2}.{3})", Entity_ID != 0 ? Entity.Title : Table.Title, Title, Entity_ID != 0 ? Entity.Name : Table.Name, Name);
        }

        /// <summary>
        /// Chains to the field-list constructor with style Custom, then overrides DefineType:
        /// ByFields when a field list is given, ByTableID when it is null.
        /// </summary>
        private EntityTableDefine(TableDefine define, IEnumerable<FieldDefine> fields)
            : this(define, TableStyle.Custom, fields)
        {
            if (fields != null)
                DefineType = EntityTableDefineType.ByFields;
            else
                DefineType = EntityTableDefineType.ByTableID;
        }

        /// <summary>
        /// Sets Entity_ID and appends this table to the entity's SelfTables.
        /// </summary>
        internal void AssignEntity(EntityDefine entity)
        {
            Entity_ID = entity.ID;

            entity.SelfTables.Add(this);
        }

        /// <summary>
        /// Derives fields from the whole table filtered by style. DefineType stays ByTableID, as
        /// set by the base constructor.
        /// </summary>
        public EntityTableDefine(TableDefine define, TableStyle style)
            : this(define)
        {
            AssignFields(style, null);
        }

        /// <summary>
        /// Keeps only the fields returned by define.GetFields, numbered in the order returned.
        /// DefineType is left as ByTableID here.
        /// </summary>
        public EntityTableDefine(TableDefine define, TableStyle style, IList<string> fieldNames)
            : this(define)
        {
            AssignFields(style, define.GetFields(fieldNames));
        }

        /// <summary>
        /// Only TableStyle_Code is preset, so m_SelfFields stays null until Load assigns it.
        /// </summary>
        public EntityTableDefine()
        {
            TableStyle_Code = TableStyle.AllFields;
        }

        /// <summary>
        /// Shared setup for tables built from a TableDefine: a transitory ID, main-table status,
        /// all write flags off, no master link, and an empty m_SelfFields so MergeFields falls back
        /// to the table's own fields.
        /// </summary>
        private EntityTableDefine(TableDefine define)
        {
            TableStyle_Code = TableStyle.AllFields;
            Entity_ID = 0;
            m_ID = IDServer.GetTransitoryID();
            Seq_No = 1;
            Table_ID = define.ID;
            ETable_Name = define.Table_Name;
            Title = define.Title;
            IsMainTable = true;
            IsInsertable = false;
            IsDeleteable = false;
            IsUpdatable = false;
            // Reads through the Table property, which resolves Table_ID. This line must therefore
            // stay after the Table_ID assignment above.
            IsQueriable = Table.IsQueriable;
            IsHighVolumn = define.IsHighVolumn;
            IsChgAsChildChg = true;
            IsStrongRelation = true;
            MasterETable_ID = 0;
            MasterFieldMap = null;
            IsAggregate = false;
            IsActive = true;
            Timestamp = define.Timestamp;
            m_Fields = null;
            m_SelfFields = new List<EntityFieldDefine>();
            DefineType = EntityTableDefineType.ByTableID;
        }

        public EntityTableDefine(TableDefine define, TableStyle style, IEnumerable<FieldDefine> fields)
            : this(define)
        {
            AssignFields(style, fields);
        }

        /// <summary>
        /// Stores the style; every style other than AllFields and Custom clears the three write
        /// flags. With an explicit list, fields are numbered 1, 2, 3 in list order. Otherwise
        /// MergeFields derives them from the table.
        /// </summary>
        private void AssignFields(TableStyle style, IEnumerable<FieldDefine> fields)
        {
            TableStyle_Code = style;
            switch (style)
            {
                case TableStyle.AllFields:
                case TableStyle.Custom:
                    break;
                case TableStyle.ValueField:
                    this.IsInsertable = false;
                    IsDeleteable = false;
                    IsUpdatable = false;
                    break;
                case TableStyle.FirstTableField:
                    this.IsInsertable = false;
                    IsDeleteable = false;
                    IsUpdatable = false;
                    break;
                case TableStyle.FirstTableAndExField:
                    this.IsInsertable = false;
                    IsDeleteable = false;
                    IsUpdatable = false;
                    break;
                default:
                    this.IsInsertable = false;
                    IsDeleteable = false;
                    IsUpdatable = false;
                    break;
            }
            if (fields != null)
            {
                // Reading Table here may trigger the lookup by Table_ID.
                m_Fields = new List<EntityFieldDefine>(Table.Fields.Count);
                int num = 1;
                EntityFieldDefine item;
                foreach (FieldDefine define in fields)
                {
                    // On constructor paths Entity_ID is still 0 at this point, so the new fields
                    // receive 0 as their entity ID.
                    item = new EntityFieldDefine(Entity_ID, ID, define, num);
                    m_Fields.Add(item);
                    num++;
                }
            }
            else
            {
                // Placeholder only: MergeFields assigns m_Fields in both of its branches.
                m_Fields = new List<EntityFieldDefine>();
                MergeFields();
            }
        }

        public void LoadMethd(IRecContext reader)
        {

        }

        /// <summary>
        /// Column names must match those read here. For example, the ID comes from ETable_ID and
        /// IsUpdatable comes from IsUpdateable. m_SelfFields is reset to empty and m_Fields to
        /// null, so AddFields can attach stored fields before Fields is first read.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["ETable_ID"].AsInt;
            Entity_ID = reader["Entity_ID"].AsInt;
            Seq_No = reader["Seq_No"].AsInt;
            Table_ID = reader["Table_ID"].AsInt;
            ETable_Name = reader["ETable_name"].AsString;
            Title = reader["ETable_Title"].AsString;
            SqlWhere = reader["SqlWhere"].AsString;
            IsInsertable = reader["IsInsertable"].AsBool;
            IsDeleteable = reader["IsDeleteable"].AsBool;
            IsUpdatable = reader["IsUpdateable"].AsBool;
            IsHighVolumn = reader["IsHighVolumn"].AsBool;
            IsQueriable = reader["IsQueriable"].AsBool;
            IsMainTable = reader["IsMainTable"].AsBool;
            MasterETable_ID = reader["MasterETable_ID"].AsInt;
            MasterFieldMap = reader["MasterFieldMap"].AsString;
            IsChgAsChildChg = reader["IsChgAsChildChg"].AsBool;
            IsStrongRelation = reader["IsStrongRelation"].AsBool;
            IsActive = reader["IsActive"].AsBool;
            // The stored code is read as a signed byte and cast to the enum.
            Refresh_Code = (FunctionRefreshCode)(reader["Refresh_Code"].AsSByte);
            Timestamp = reader["Timestamp"].AsTimestamp;
            m_SelfFields = new List<EntityFieldDefine>();
            m_Fields = null;
            DefineType = EntityTableDefineType.ByEntityID;
        }

        /// <summary>
        /// Packs what is needed to rebuild this definition. ByEntityID sends its own ID and the
        /// parent entity. ByTableID sends the table ID and the style. ByFields sends the table ID
        /// and each field's Define.Name, so a table over fields A and B gives FieldNames [A, B].
        /// </summary>
        public EntityTableInfo GetDefineInfo()
        {
            EntityTableInfo info = new EntityTableInfo();
            info.DefineType = DefineType;
            switch (DefineType)
            {
                case EntityTableDefineType.ByEntityID:
                    info.ID = ID;
                    info.Parent_ID = Entity_ID;
                    break;
                case EntityTableDefineType.ByTableID:
                    info.ID = Table_ID;
                    info.style = TableStyle_Code;
                    break;
                case EntityTableDefineType.ByFields:
                    info.ID = Table_ID;
                    info.FieldNames = new List<string>(Fields.Count);
                    foreach (EntityFieldDefine define in Fields)
                    {
                        info.FieldNames.Add(define.Define.Name);
                    }
                    break;
                default:
                    info.ID = ID;
                    break;
            }
            return info;
        }

        public bool HasEntityFields => ((m_SelfFields != null) && (m_SelfFields.Count > 0));

        /// <summary>
        /// The one-argument FieldByName demands that the field be selected in that main table.
        /// </summary>
        public static EntityFieldDefine GetDynamicField(string fieldName)
        {
            return EntityDefine.GetByName("DynamicEntity", true).MainETable.FieldByName(fieldName);
        }

        internal EntityTableDefineType DefineType { get; private set; }

        public string SqlWhereConst { get; private set; }

        public bool HasRealDefine => DefineType == EntityTableDefineType.ByEntityID;

        /// <summary>
        /// The first read triggers MergeFields; later reads return the same list.
        /// </summary>
        public List<EntityFieldDefine> Fields
        {
            get
            {
                if (m_Fields == null)
                    MergeFields();
                return m_Fields;
            }
        }

        /// <summary>
        /// Each record must be an EntityFieldDefine, and an ETable_ID missing from TList throws
        /// KeyNotFoundException. This should run before a table's Fields is first read. If
        /// m_SelfFields was empty at that point, Fields already holds table-derived fields and
        /// later additions are not seen.
        /// </summary>
        internal static void AddFields(Dictionary<int, EntityTableDefine> TList, List<ILoadByRecord> fields)
        {
            EntityTableDefine define;
            EntityFieldDefine define2;
            foreach (ILoadByRecord record in fields)
            {
                define2 = (EntityFieldDefine)record;
                define = TList[define2.ETable_ID];
                define.m_SelfFields.Add(define2);
            }
        }

        /// <summary>
        /// Throws MDAException when the underlying table has no fields. Stored fields take
        /// priority; otherwise table fields with InStyle true are numbered in table order. The list
        /// is then sorted by Field_No and renumbered from 1, closing gaps: stored numbers 3, 7 and
        /// 10 become 1, 2 and 3.
        /// </summary>
        private void MergeFields()
        {
            if (Table.Fields.Count == 0)
            {
                throw new MDAException("表定义不包括任何字段");
            }
            int num;
            EntityFieldDefine item;
            if ((m_SelfFields != null) && (m_SelfFields.Count > 0))
                m_Fields = m_SelfFields;
            else
            {
                m_Fields = new List<EntityFieldDefine>(Table.Fields.Count);
                num = 1;
                foreach (FieldDefine define in Table.Fields)
                {
                    if (!define.InStyle(TableStyle_Code))
                    {
                        continue;
                    }
                    item = new EntityFieldDefine(Entity_ID, ID, define, num);
                    m_Fields.Add(item);
                    num++;
                }
            }
            // When stored fields are used, this sort and the renumbering below change the
            // m_SelfFields list itself.
            m_Fields.Sort(new Comparison<EntityFieldDefine>(EntityTableDefine.CompareFieldByNo));
            int count = 1;
            foreach (EntityFieldDefine define2 in m_Fields)
            {
                define2.Field_No = count;
                count++;
            }
        }

        /// <summary>
        /// Orders fields ascending by Field_No. Equal numbers compare as 0, and List.Sort does not
        /// keep their original order.
        /// </summary>
        private static int CompareFieldByNo(EntityFieldDefine f1, EntityFieldDefine f2)
        {
            return (f1.Field_No - f2.Field_No);
        }

        internal int Entity_ID { get; private set; }

        public int Seq_No { get; private set; }

        public string ETable_Name { get; private set; }

        internal int Table_ID { get; private set; }

        public TableStyle TableStyle_Code { get; private set; }

        public bool IsChgAsChildChg { get; private set; }

        public bool IsStrongRelation { get; set; }

        public string SqlWhere { get; set; }

        internal int MasterETable_ID { get; set; }

        public FunctionRefreshCode Refresh_Code { get; private set; }

        public bool IsAggregate { get; private set; }

        public int Ancestor_ID { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Not serialized, so after deserialization the table is fetched again by Table_ID.
        /// </summary>
        public TableDefine Table
        {
            get
            {
                if (_Table == null)
                    _Table = TableDefine.GetByID(Table_ID, true);
                return _Table;
            }
        }

        public EntityDefine Entity
        {
            get
            {
                if (_Entity == null)
                    _Entity = EntityDefine.GetByID(Entity_ID, true);
                return _Entity;
            }
        }

        /// <summary>
        /// Returns null when MasterETable_ID is 0. Otherwise it looks up the master in the same
        /// entity on every read; the result is not cached.
        /// </summary>
        public EntityTableDefine Master
        {
            get
            {
                if (MasterETable_ID == 0)
                    return null;
                else
                    return GetByID(Entity_ID, MasterETable_ID, true);
            }
        }

        /// <summary>
        /// True only when inserting, updating and deleting are all disallowed.
        /// </summary>
        public bool IsReadOnly => (!IsInsertable && !IsUpdatable && !IsDeleteable);

        public bool IsInsertable { get; private set; }

        public bool IsDeleteable { get; private set; }

        public bool IsUpdatable { get; private set; }

        public bool IsHighVolumn { get; private set; }

        public bool IsQueriable { get; set; }

        public string MasterFieldMap { get; private set; }

        /// <summary>
        /// Splits on '=' and spaces and drops empty tokens. "Order_ID = ID" gives JoinField
        /// Order_ID and JoinToField ID. A single name is used for both sides, and an empty map
        /// gives two empty strings. Tokens after the second are ignored, and a null MasterFieldMap
        /// throws NullReferenceException.
        /// </summary>
        internal void GetMapFields(out string JoinField, out string JoinToField)
        {
            string[] strArray = MasterFieldMap.Split(new char[] { '=', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (strArray.Length)
            {
                case 0:
                    JoinField = string.Empty;
                    JoinToField = string.Empty;
                    break;
                case 1:
                    JoinField = strArray[0];
                    JoinToField = strArray[0];
                    break;
                default:
                    JoinField = strArray[0];
                    JoinToField = strArray[1];
                    break;
            }
        }

        public bool IsMainTable { get; private set; }

        /// <summary>
        /// Returns true at the first visible field with a non-empty Category. Reading Fields may
        /// trigger MergeFields.
        /// </summary>
        public bool IsFieldCategorized()
        {
            foreach (EntityFieldDefine define in Fields)
            {
                if (define.Define.IsVisible && !string.IsNullOrEmpty(define.Define.Category))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the '~' forms produced by CreateUniqueName and UniqueName. "Orders~AllFields"
        /// builds a style-based table, and "Orders~Custom~A,B" keeps fields A and B. Any other part
        /// count, including the dotted Entity_ID form, returns null. Enum.Parse throws on an
        /// unknown style name.
        /// </summary>
        public static EntityTableDefine BuildByUniqueName(string uniqueName)
        {
            string[] strArray = uniqueName.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
            switch (strArray.Length)
            {
                case 2:
                    return new EntityTableDefine(TableDefine.GetByName(strArray[0], true), (TableStyle)Enum.Parse(typeof(TableStyle), strArray[1]));
                case 3:
                    return new EntityTableDefine(TableDefine.GetByName(strArray[0], true), (TableStyle)Enum.Parse(typeof(TableStyle), strArray[1]), strArray[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return null;
        }

        /// <summary>
        /// The style is written by its enum name. An empty field collection yields
        /// "Orders~Custom~", which BuildByUniqueName splits into two parts and so treats as
        /// style-only. Field names must not contain ',' or '~' if they are to be split back
        /// correctly.
        /// </summary>
        internal static string CreateUniqueName(TableDefine tDefine, TableStyle tableStyle, ICollection<string> fields, string condition)
        {
            if (fields == null)
                return string.Format("{0}~{1}", tDefine.Name, tableStyle);
            StringBuilder builder = new StringBuilder();
            bool flag = true;
            foreach (string str in fields)
            {
                if (!flag)
                    builder.Append(',');
                builder.Append(str);
                flag = false;
            }
            return string.Format("{0}~{1}~{2}", tDefine.Name, tableStyle, builder.ToString());
        }

        /// <summary>
        /// ByTableID uses ETable_Name, while ByFields uses Table.Name and each field's Field_Name.
        /// ByEntityID, and any other type, join Entity_ID and ETable_Name with a dot, for example
        /// "12.OrderLine".
        /// </summary>
        public string UniqueName
        {
            get
            {
                switch (DefineType)
                {
                    case EntityTableDefineType.ByTableID:
                        return string.Format("{0}~{1}", ETable_Name, TableStyle_Code);

                    case EntityTableDefineType.ByFields:
                        StringBuilder builder = new StringBuilder();
                        bool flag = true;
                        foreach (EntityFieldDefine define in Fields)
                        {
                            if (!flag)
                                builder.Append(',');
                            builder.Append(define.Define.Field_Name);
                            flag = false;
                        }
                        return string.Format("{0}~{1}~{2}", Table.Name, TableStyle_Code, builder.ToString());

                    case EntityTableDefineType.ByEntityID:
                        return (Entity_ID.ToString() + '.' + ETable_Name);
                }
                return (Entity_ID.ToString() + '.' + ETable_Name);
            }
        }

        /// <summary>
        /// The getter gives Entity_ID.Seq_No, for example "12.3".
        /// </summary>
        public override string No
        {
            get
            {
                return (Entity_ID.ToString() + '.' + Seq_No.ToString());
            }
            // Only Seq_No changes: "12.3" and "3" both set it to 3. Other part counts are ignored,
            // and a non-numeric part makes int.Parse throw.
            set
            {
                string[] strArray = value.Split(new char[] { '.' });
                switch (strArray.Length)
                {
                    case 2:
                        Seq_No = int.Parse(strArray[1]);
                        break;
                    case 1:
                        Seq_No = int.Parse(strArray[0]);
                        break;
                }
            }
        }

        public override string Name
        {
            get
            {
                return ETable_Name;
            }
            set
            {
                ETable_Name = value;
            }
        }

        public override long Timestamp
        {
            get
            {
                return m_Timestamp;
            }
            set
            {
                m_Timestamp = value;
            }
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// Scans Fields linearly for a matching Field_ID. A null fd returns null even when
        /// NeedExists is true, so the caller's table lookup decides about missing table fields. A
        /// table field that is not selected here throws MDAException only when NeedExists is set.
        /// </summary>
        private EntityFieldDefine GetField(FieldDefine fd, bool NeedExists)
        {
            if (fd == null)
                return null;
            foreach (EntityFieldDefine define in Fields)
            {
                if (define.Field_ID == fd.ID)
                    return define;
            }
            if (NeedExists)
            {
                throw new MDAException("Entity表{0}中没有选择字段名称 {1}", new object[] { this, fd.Name });
            }
            return null;
        }

        /// <summary>
        /// Never throws when the field exists in the table but is not selected here.
        /// </summary>
        public EntityFieldDefine FieldByID(int fieldID)
        {
            return GetField(Table.FieldByID(fieldID), false);
        }

        public EntityFieldDefine FieldByID(int fieldID, bool NeedExists)
        {
            return GetField(Table.FieldByID(fieldID), NeedExists);
        }

        public EntityFieldDefine FieldByName(string FieldName)
        {
            return FieldByName(FieldName, true);
        }

        /// <summary>
        /// NeedExists applies to both the table-level lookup and the selection check.
        /// </summary>
        public EntityFieldDefine FieldByName(string FieldName, bool NeedExists)
        {
            return GetField(Table.Fields[FieldName, NeedExists], NeedExists);
        }

        /// <summary>
        /// The ID field must be selected; the timestamp and title fields below are optional and
        /// yield null when absent.
        /// </summary>
        public EntityFieldDefine IDField => GetField(Table.IDField, true);

        public EntityFieldDefine TimestampField => GetField(Table.TimestampField, false);

        public EntityFieldDefine NoField => GetField(Table.GetTitleField(true), false);

        /// <summary>
        /// Gathers field names used by the where clause and the order-by for this table. Unknown
        /// names and fields without an AliasName are skipped, and each alias is kept once.
        /// </summary>
        public List<string> GetTableAlias(TWhereInfo qryInfo)
        {
            List<string> fields = new List<string>();
            if (qryInfo != null)
                qryInfo.GetUsedFields(Table.Name, fields);
            if (qryInfo != null && qryInfo.OrderBy != null)
                qryInfo.OrderBy.GetUsedFields(fields);
            List<string> list2 = new List<string>();
            foreach (string str in fields)
            {
                FieldDefine define = Table.Fields[str, false];
                if (define == null)
                {
                    continue;
                }
                string aliasName = define.AliasName;
                if (string.IsNullOrEmpty(aliasName))
                {
                    continue;
                }
                if (!list2.Contains(aliasName))
                    list2.Add(aliasName);
            }
            return list2;
        }

        /// <summary>
        /// Hands the FieldDefine behind each selected field, in Fields order, to the table's own
        /// GetFromTable.
        /// </summary>
        public List<TableFromSection> GetFromTable(ICollection<string> exTableAlias)
        {
            List<FieldDefine> fields = new List<FieldDefine>(Fields.Count);
            foreach (EntityFieldDefine define in Fields)
            {
                fields.Add(define.Define);
            }
            return Table.GetFromTable(fields, exTableAlias);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Merges the table's condition, then SqlWhere, then SqlWhereConst through
        /// EntityHelper.MergeWhere. A non-empty result is resolved against recordSource and wrapped
        /// in parentheses, so it combines as one unit with other conditions. An empty result is
        /// returned unwrapped.
        /// </summary>
        internal string GetSqlWhere(IRecordSource recordSource)
        {
            string str = Table.SqlWhere;
            str = EntityHelper.MergeWhere(str, SqlWhere, true);
            str = EntityHelper.MergeWhere(str, SqlWhereConst, true);
            if (!string.IsNullOrEmpty(str))
                str = "(" + TSqlWhereItem.GetWhere(recordSource, str) + ")";
            return str;
        }

        /// <summary>
        /// A read-only alias of ETable_Name; the setter always throws NotSupportedException.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return ETable_Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Same attachment rules as the ILoadByRecord overload: items must be EntityFieldDefine,
        /// and their ETable_ID must be a key in TList.
        /// </summary>
        internal static void AddFields(Dictionary<int, EntityTableDefine> TList, List<object> fields)
        {
            EntityTableDefine define;
            EntityFieldDefine define2;
            foreach (object obj2 in fields)
            {
                define2 = (EntityFieldDefine)obj2;
                define = TList[define2.ETable_ID];
                define.m_SelfFields.Add(define2);
            }
        }

        /// <summary>
        /// With checkExits false, a missing entity returns null; the table lookup then runs inside
        /// that entity.
        /// </summary>
        public static EntityTableDefine GetByID(int Entity_ID, int EntityTable_ID, bool checkExits)
        {
            EntityDefine define = EntityDefine.GetByID(Entity_ID, checkExits);
            if (define == null)
                return null;
            return define.Tables[EntityTable_ID, checkExits];
        }

        public static EntityTableDefine GetByName(string EntityName, string EntityTableName, bool checkExits)
        {
            EntityDefine define = EntityDefine.GetByName(EntityName, checkExits);
            if (define == null)
                return null;
            return define.Tables[EntityTableName, checkExits];
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares m_SelfFields, m_Fields and the
        /// cached Table and Entity references with the original, and only Entity_ID is changed.
        /// </summary>
        public EntityTableDefine Clone(EntityDefine newParent)
        {
            EntityTableDefine define = MemberwiseClone() as EntityTableDefine;
            define.Entity_ID = newParent.ID;
            return define;
        }

        /// <summary>
        /// Names not found among this table's fields pass through unchanged; known fields are
        /// replaced by their SQL select expression.
        /// </summary>
        public string GetFieldName(IRecordSource recordSource, string fieldName)
        {
            EntityFieldDefine define = FieldByName(fieldName, false);
            if (define == null)
                return fieldName;
            else
                return define.SQLSelectExpression(recordSource);
        }

        /// <summary>
        /// Clones this table under a combined name such as Orders__Extra and adds every AppendTable
        /// field under its Field_Name. The clone is wrapped with the base constructor's defaults:
        /// read-only, main table, and no stored fields.
        /// </summary>
        internal EntityTableDefine Incept(TableDefine AppendTable)
        {
            TableDefine define = Table.Clone(Table.Table_Name + "__" + AppendTable.Table_Name);
            foreach (FieldDefine define2 in AppendTable.Fields)
            {
                define.Incept(define2, define2.Field_Name);
            }
            return new EntityTableDefine(define);
        }

        /// <summary>
        /// Parent must be an EntityDefine, otherwise the cast throws InvalidCastException. As with
        /// the other Clone, the copy is shallow.
        /// </summary>
        public IInheritedChildItem<int> Clone(object Parent)
        {
            EntityTableDefine define = MemberwiseClone() as EntityTableDefine;
            define.Entity_ID = ((EntityDefine)Parent).ID;
            return define;
        }
    }
}
