/*
 * Holds one business object definition with its fields, indexes and declared interfaces, kept in
 * the shared static Provider cache, which loads single entries on demand through DoLoadOne and
 * evicts changed ones through DoLoadAll. DoLoadOne reads several result sets in a fixed order and
 * attaches each detail row to its owning definition in the cache, then calls AfterLoad so fields
 * are sorted. Two derived lists are built lazily and kept in non-serialized fields: Interfaces
 * merges the declared interfaces with those inherited through them, and FromSections turns
 * reference fields into aliased join sections. Clone and Incept change the field set and reset the
 * join sections so they are rebuilt. GetJoinOnWhere expands angle-bracket field tags in a join
 * template into alias-qualified column names.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// The class is serializable, but the two lazy caches are excluded; after deserialization they
    /// start out null and are rebuilt on first read, and the OnDeserialized hook reruns AfterLoad
    /// so the fields are sorted again.
    /// </summary>
    [System.Serializable]
    public class TableDefine : Welroren.MDA.Base.BaseModalObject<int>, Welroren.MDA.Base.ISocketDefine
    {
        internal const int mdTable__ID = 160025;
        internal const int mdField__ID = 77593;
        internal const int mdAtom__ID = 159768;
        internal const int mdTableCache___ID = 175;
        [System.NonSerialized]
        Welroren.MDA.Base.TableInterfaceDefineList _Interfaces;
        /// <summary>
        /// Lazily built join section list; null means it must be rebuilt. Clone and Incept set it
        /// to null so that FromSections rebuilds it from the current Fields.
        /// </summary>
        [System.NonSerialized]
        Welroren.MDA.Base.TableFromSectionList _FromSections;
        /// <summary>
        /// Shared cache of loaded definitions, looked up by ID or by name. The static constructor
        /// creates it with DoLoadAll and DoLoadOne as its loaders.
        /// </summary>
        public static Welroren.MDA.Base.ModelObjectCollection<Welroren.MDA.Base.TableDefine> Provider;
        /// <summary>
        /// Row version read from the Timestamp column; DoLoadAll treats the largest value in the
        /// cache as the point after which entries count as changed.
        /// </summary>
        long m_Timestamp;
        string m_Table_Name;
        string m_Table_Title;
        Welroren.MDA.Base.TableDefineCode m_TableType_Code;
        string m_SourceName;
        bool m_IsQueriable;
        bool m_IsHighVolumn;
        bool m_IsActive;
        int m_DB_ID;
        int m_ClientPluginLoader_ID;
        int m_ServerPluginLoader_ID;
        bool m_IsAbstract;
        int m_Ancestor_ID;
        Welroren.MDA.Base.FieldDefineList m_Fields;
        Welroren.MDA.Base.IndexDefineList m_Indexes;
        Welroren.MDA.Base.TableInterfaceDefineList m_SelfInterfaces;
        int m_Path_ID;
        int m_App_ID;
        int m_SqlWhereExpr_ID;
        string m_SqlWhere;
        int m_RefForm_ID;
        int m_SelectForm_ID;
        
        /// <summary>
        /// Creates an empty field list owned by this instance. Indexes and SelfInterfaces stay null
        /// until Load creates them, so code that reads them needs an instance filled through Load.
        /// </summary>
        public TableDefine()
        {
            Fields = new Welroren.MDA.Base.FieldDefineList(this);
        }
        
        /// <summary>
        /// DoLoadOne calls this only after every result set has been read, so the sort sees all
        /// fields of the definition.
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();
            LoadProcess();
        }
        
        /// <summary>
        /// Deserialization rebuilds derived state by reusing the AfterLoad path.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        public void LoadDetail2Cache(System.Runtime.Serialization.StreamingContext context)
        {
            AfterLoad();
        }
        
        /// <summary>
        /// Returns true as soon as one field has a non-empty Category, and false for an empty field
        /// list.
        /// </summary>
        public bool IsFieldCategorized()
        {
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (!(string.IsNullOrEmpty(one.Category)))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Orders Fields by field number, so every later enumeration of Fields, such as the filters
        /// and the join section build, sees them in that order.
        /// </summary>
        void LoadProcess()
        {
            Fields.SortByFieldNo();
        }
        
        /// <summary>
        /// Makes a shallow copy under a new name and a temporary ID taken from IDServer.TempID. It
        /// then gives the copy its own field list, with each field cloned onto the copy under its
        /// old name, so editing fields on the copy leaves this instance alone. Other
        /// reference-typed members, such as Indexes and SelfInterfaces, are copied as references by
        /// MemberwiseClone.
        /// </summary>
        public Welroren.MDA.Base.TableDefine Clone(string NewName)
        {
            Welroren.MDA.Base.TableDefine result = (Welroren.MDA.Base.TableDefine)(MemberwiseClone());
            result.Table_Name = NewName;
            result.m_ID = (Welroren.MDA.Base.IDServer.TempID.Next);
            result.Fields = new Welroren.MDA.Base.FieldDefineList(result);
            foreach (Welroren.MDA.Base.FieldDefine item in Fields)
            {
                result.Fields.Add(item.Clone(result, item.Field_Name));
            }
            // The copied join sections were built from the original's fields. Clearing them makes
            // the copy rebuild its own sections from its cloned fields on first use.
            result._FromSections = null;
            return result;
        }
        
        /// <summary>
        /// Adds a copy of a field, which may come from another definition, under the given name and
        /// owned by this table. The join section cache is cleared because a new reference field can
        /// add a section.
        /// </summary>
        public void Incept(Welroren.MDA.Base.FieldDefine field, string FieldName)
        {
            Welroren.MDA.Base.FieldDefine TempField = field.Clone(this, FieldName);
            Fields.Add(TempField);
            _FromSections = null;
        }
        
        /// <summary>
        /// Builds the join sections. Section "a" is the table itself. Each field that references
        /// another table, and is not marked Original, adds a section aliased "a" plus its field
        /// number; for example, a field with Field_No 3 and a non-zero RefTable_ID gives "a3". When
        /// a lookup field's Parent_ID names such a reference field, that field's section becomes a
        /// left join. The list is then sorted with SortByNo.
        /// </summary>
        void CreateFromSections()
        {
            _FromSections = new Welroren.MDA.Base.TableFromSectionList(this);
            _FromSections.Add(new Welroren.MDA.Base.TableFromSection(this, "a", this));
            // Sections are keyed by the ID of their reference field, so that lookup fields can
            // find their parent's section through Parent_ID. Add would throw if two fields shared
            // one ID.
            System.Collections.Generic.Dictionary<int, Welroren.MDA.Base.TableFromSection> dicts = new System.Collections.Generic.Dictionary<int, Welroren.MDA.Base.TableFromSection>();
            Welroren.MDA.Base.FieldDefine one;
            Welroren.MDA.Base.TableFromSection temp;
            foreach (Welroren.MDA.Base.FieldDefine item in Fields)
            {
                one = item;
                // Plain fields (RefTable_ID 0) and fields marked Original add no section of their
                // own.
                if ((one.RefTable_ID == 0) || (one.RefTable_Code == Welroren.MDA.Base.TableFromCode.Original))
                {
                    continue;
                }
                temp = new Welroren.MDA.Base.TableFromSection(this, one.Field_No, "a" + one.Field_No, one);
                dicts.Add(one.ID, temp);
            }
            foreach (Welroren.MDA.Base.FieldDefine item1 in Fields)
            {
                one = item1;
                // A lookup field whose parent has no section, because the parent is not a
                // reference field, changes nothing.
                if ((one.Parent_ID != 0) && (one.FieldSrc_Code == Welroren.MDA.Base.FieldSrcCode.LookUpField))
                {
                    if (dicts.ContainsKey(one.Parent_ID))
                    {
                        dicts[one.Parent_ID].JoinOn_Code = Welroren.MDA.Base.TableJoinOnCode.LeftJoin;
                    }
                }
            }
            // Dictionary order is not relied on, because SortByNo puts the root section and the
            // reference sections in order afterwards.
            _FromSections.AddRange(dicts.Values);
            _FromSections.SortByNo();
        }
        
        /// <summary>
        /// Fills the scalar properties from the current row of the first result set. It creates
        /// empty Fields, Indexes and SelfInterfaces lists, which DoLoadOne fills from the later
        /// result sets. TableType_Code is read as a signed byte and cast to the enum.
        /// </summary>
        public override void Load(Welroren.MDA.Base.IRecContext reader)
        {
            this.Table_ID = reader["Table_ID"].AsInt;
            this.Table_Name = reader["Table_Name"].AsString;
            this.Table_Title = reader["Table_Title"].AsString;
            this.TableType_Code = ((Welroren.MDA.Base.TableDefineCode)(reader["TableType_Code"].AsSByte));
            this.SourceName = reader["SourceName"].AsString;
            this.Path_ID = reader["Path_ID"].AsInt;
            this.App_ID = reader["App_ID"].AsInt;
            this.SqlWhere = reader["SqlWhere"].AsString;
            this.IsQueriable = reader["IsQueriable"].AsBool;
            this.IsHighVolumn = reader["IsHighVolumn"].AsBool;
            this.IsActive = reader["IsActive"].AsBool;
            this.RefForm_ID = reader["RefForm_ID"].AsInt;
            this.SelectForm_ID = reader["SelectForm_ID"].AsInt;
            this.DB_ID = reader["DB_ID"].AsInt;
            this.IsAbstract = reader["IsAbstract"].AsBool;
            this.Ancestor_ID = reader["Ancestor_ID"].AsInt;
            this.ClientPluginLoader_ID = reader["ClientPluginLoader_ID"].AsInt;
            this.ServerPluginLoader_ID = reader["ServerPluginLoader_ID"].AsInt;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
            this.Fields = new Welroren.MDA.Base.FieldDefineList(this);
            this.Indexes = new Welroren.MDA.Base.IndexDefineList(this);
            this.SelfInterfaces = new Welroren.MDA.Base.TableInterfaceDefineList(this);
        }
        
        /// <summary>
        /// No, Name and TableName all read and write the same Table_Name.
        /// </summary>
        public override string No
        {
            get
            {
                return Table_Name;
            }
            set
            {
                this.Table_Name = value;
            }
        }
        
        [System.ComponentModel.DisplayName("业务名称")]
        [System.ComponentModel.Browsable(true)]
        public override string Name
        {
            get
            {
                return Table_Name;
            }
            set
            {
                this.Table_Name = value;
            }
        }
        public override long Timestamp
        {
            get
            {
                return this.m_Timestamp;
            }
            set
            {
                this.m_Timestamp = value;
            }
        }

        /// <summary>
        /// Alias for Table_Title; ToString shows it together with Name.
        /// </summary>
        public string Title
        {
            get
            {
                return Table_Title;
            }
            set
            {
                this.Table_Title = value;
            }
        }
        
        /// <summary>
        /// Backed by the inherited m_ID, so Table_ID and ID are always the same value.
        /// </summary>
        public int Table_ID
        {
            get
            {
                return m_ID;
            }
            private set
            {
                m_ID = value;
            }
        }
        
        public string Table_Name
        {
            get
            {
                return this.m_Table_Name;
            }
            private set
            {
                this.m_Table_Name = value;
            }
        }
        
        public string Table_Title
        {
            get
            {
                return this.m_Table_Title;
            }
            private set
            {
                this.m_Table_Title = value;
            }
        }
        
        public Welroren.MDA.Base.TableDefineCode TableType_Code
        {
            get
            {
                return this.m_TableType_Code;
            }
            private set
            {
                this.m_TableType_Code = value;
            }
        }
        
        public string SourceName
        {
            get
            {
                return this.m_SourceName;
            }
            private set
            {
                this.m_SourceName = value;
            }
        }
        
        /// <summary>
        /// Looked up in the shared cache on every read. An Ancestor_ID of 0 means no ancestor and
        /// gives null; any other ID is requested with checkExits set.
        /// </summary>
        public Welroren.MDA.Base.TableDefine Ancestor
        {
            get
            {
                if (Ancestor_ID != 0)
                    return (Welroren.MDA.Base.TableDefine.GetByID(Ancestor_ID, true));
                else
                    return (null);
            }
        }
        
        public string TableName
        {
            get
            {
                return Table_Name;
            }
            set
            {
                this.Table_Name = value;
            }
        }
        
        public bool IsQueriable
        {
            get
            {
                return this.m_IsQueriable;
            }
            set
            {
                this.m_IsQueriable = value;
            }
        }
        
        public bool IsHighVolumn
        {
            get
            {
                return this.m_IsHighVolumn;
            }
            set
            {
                this.m_IsHighVolumn = value;
            }
        }
        
        public bool IsActive
        {
            get
            {
                return this.m_IsActive;
            }
            set
            {
                this.m_IsActive = value;
            }
        }
        
        public int DB_ID
        {
            get
            {
                return this.m_DB_ID;
            }
            private set
            {
                this.m_DB_ID = value;
            }
        }
        
        public int ClientPluginLoader_ID
        {
            get
            {
                return this.m_ClientPluginLoader_ID;
            }
            private set
            {
                this.m_ClientPluginLoader_ID = value;
            }
        }
        
        public int ServerPluginLoader_ID
        {
            get
            {
                return this.m_ServerPluginLoader_ID;
            }
            private set
            {
                this.m_ServerPluginLoader_ID = value;
            }
        }
        
        public bool IsAbstract
        {
            get
            {
                return this.m_IsAbstract;
            }
            private set
            {
                this.m_IsAbstract = value;
            }
        }
        
        public int Ancestor_ID
        {
            get
            {
                return this.m_Ancestor_ID;
            }
            private set
            {
                this.m_Ancestor_ID = value;
            }
        }
        
        public Welroren.MDA.Base.FieldDefineList Fields
        {
            get
            {
                return this.m_Fields;
            }
            private set
            {
                this.m_Fields = value;
            }
        }
        
        public Welroren.MDA.Base.IndexDefineList Indexes
        {
            get
            {
                return this.m_Indexes;
            }
            set
            {
                this.m_Indexes = value;
            }
        }
        
        public Welroren.MDA.Base.TableInterfaceDefineList SelfInterfaces
        {
            get
            {
                return this.m_SelfInterfaces;
            }
            private set
            {
                this.m_SelfInterfaces = value;
            }
        }
        
        /// <summary>
        /// Computed by MergerInterface on first read and kept afterwards.
        /// </summary>
        public Welroren.MDA.Base.TableInterfaceDefineList Interfaces
        {
            get
            {
                if (_Interfaces == null)
                {
                    MergerInterface();
                }
                return _Interfaces;
            }
        }
        
        /// <summary>
        /// Starts with every declared interface, keyed by FromTable_ID. Then, for each declared
        /// interface that points at another table, it pulls in that table's merged Interfaces,
        /// translated through the declared one. Declared entries always win, and among inherited
        /// entries the first one found wins. For example, if this table declares B and B's own
        /// merged list holds C, the result holds B as declared plus C translated through B. Reading
        /// FromTable.Interfaces recurses into the other definition's merge.
        /// </summary>
        void MergerInterface()
        {
            System.Collections.Generic.Dictionary<int, Welroren.MDA.Base.TableInterfaceDefine> results = new System.Collections.Generic.Dictionary<int, Welroren.MDA.Base.TableInterfaceDefine>();
            Welroren.MDA.Base.TableInterfaceDefine superDef;
            foreach (Welroren.MDA.Base.TableInterfaceDefine item in SelfInterfaces)
            {
                superDef = item;
                results[superDef.FromTable_ID] = superDef;
            }
            foreach (Welroren.MDA.Base.TableInterfaceDefine one in SelfInterfaces)
            {
                superDef = one;
                // An interface pointing back at this table would start this same merge again
                // through Interfaces, so it is skipped.
                if (superDef.FromTable_ID == Table_ID)
                {
                    continue;
                }
                foreach (Welroren.MDA.Base.TableInterfaceDefine tempDef in superDef.FromTable.Interfaces)
                {
                    if (results.ContainsKey(tempDef.FromTable_ID))
                    {
                        continue;
                    }
                    results[tempDef.FromTable_ID] = tempDef.Translate(superDef);
                }
            }
            Welroren.MDA.Base.TableInterfaceDefineList interfaces = new Welroren.MDA.Base.TableInterfaceDefineList(this);
            foreach (System.Collections.Generic.KeyValuePair<int, Welroren.MDA.Base.TableInterfaceDefine> item1 in results)
            {
                interfaces.Add(item1.Value);
            }
            _Interfaces = interfaces;
        }
        
        /// <summary>
        /// Built by CreateFromSections on first read; Clone and Incept reset it.
        /// </summary>
        public Welroren.MDA.Base.TableFromSectionList FromSections
        {
            get
            {
                if (_FromSections == null)
                    CreateFromSections();
                return _FromSections;
            }
        }
        
        /// <summary>
        /// Searches the merged interfaces one by one for the interface table's ID. If none matches,
        /// needExists picks between returning null and throwing MDAException.
        /// </summary>
        public Welroren.MDA.Base.TableInterfaceDefine GetInterface(Welroren.MDA.Base.TableDefine InterfaceTable, bool needExists)
        {
            foreach (Welroren.MDA.Base.TableInterfaceDefine one in Interfaces)
            {
                if (one.FromTable_ID == InterfaceTable.ID)
                    return one;
            }
            if (needExists)
            {
                throw (new Welroren.MDA.Base.MDAException("对象定义 {0} 不支持接口 {1}", this, InterfaceTable));
            }
            return (null);
        }
        
        /// <summary>
        /// Maps a field name of an interface table to the field of this table that implements it.
        /// With a null interface, or with this table itself, the name is looked up directly.
        /// Otherwise the name is resolved on the interface table, and the interface's field links
        /// are scanned for one whose FromField_ID equals that field's ID; the linked Field is the
        /// result.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine GetFieldByInterface(Welroren.MDA.Base.TableDefine InterfaceTable, string FieldName, bool needExists)
        {
            if ((InterfaceTable == null) || (InterfaceTable.ID == ID))
                return (Fields[FieldName, needExists]);
            else
            {
                Welroren.MDA.Base.TableInterfaceDefine intf = GetInterface(InterfaceTable, needExists);
                Welroren.MDA.Base.FieldDefine result = (null);
                if (intf != null)
                {
                    Welroren.MDA.Base.FieldDefine field = intf.FromTable.Fields[FieldName, needExists];
                    if (field != null)
                    {
                        foreach (Welroren.MDA.Base.TableInterfaceField one in intf.Fields)
                        {
                            if (one.FromField_ID == field.ID)
                            {
                                result = one.Field;
                                break;
                            }
                        }
                    }
                }
                // Covers an interface whose field links have no entry for the requested field.
                if ((result == null) && needExists)
                {
                    throw (new Welroren.MDA.Base.MDAException("{0}的接口对象{1}中属性{2}没有实现", this, intf.FromTable, FieldName));
                }
                return (result);
            }
        }
        
        /// <summary>
        /// A null or empty interface name, or this table's own name compared without regard to
        /// case, means a direct field lookup. Any other name is resolved to a definition and passed
        /// to the TableDefine overload.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine GetFieldByInterface(string InterfaceName, string FieldName, bool needExits)
        {
            if (string.IsNullOrEmpty(InterfaceName) || (Table_Name.Equals(InterfaceName, System.StringComparison.OrdinalIgnoreCase)))
                return (Fields[FieldName, needExits]);
            else
            {
                Welroren.MDA.Base.TableDefine intf = GetByName(InterfaceName, needExits);
                if (intf != null)
                    return (GetFieldByInterface(intf, FieldName, needExits));
                if (needExits)
                {
                    throw (new Welroren.MDA.Base.MDAException("{0} 没收实现接口{1}或者不存在属性{2}", this, InterfaceName, FieldName));
                }
                return (null);
            }
        }
        
        /// <summary>
        /// True when some field's FromSection is this exact section, or when a child- or
        /// user-reference field points at the section's referenced table.
        /// </summary>
        bool IsNeedSelectFrom(Welroren.MDA.Base.TableFromSection item)
        {
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if ((object)one.FromSection == (object)item)
                {
                    return (true);
                }
                if (((one.RefTable_Code == Welroren.MDA.Base.TableFromCode.ChildReference) || (one.RefTable_Code == Welroren.MDA.Base.TableFromCode.UserReference)) && (one.RefTable_ID == item.RefTable.ID))
                {
                    return (true);
                }
            }
            return (false);
        }
        
        /// <summary>
        /// Collects into result the physical tables that a query on this definition touches, with
        /// each key equal to its value. Returning early when this table is already present lets one
        /// dictionary be shared across several definitions without repeating work. This table adds
        /// itself when its type code is 0 and its name equals its source name.
        /// </summary>
        internal void DoGetPhysicalTables(System.Collections.Generic.Dictionary<int, int> result)
        {
            if (result.ContainsKey(Table_ID))
                return;
            if ((TableType_Code == 0) && (Table_Name == SourceName))
                result[Table_ID] = Table_ID;
            Welroren.MDA.Base.TableCacheDefine cache;
            // Only sections that have a referenced table, that are not already collected, and that
            // IsNeedSelectFrom confirms are used add an entry. Each adds either its referenced
            // table or the table behind the cache definition named by the referenced table's
            // SourceName.
            foreach (Welroren.MDA.Base.TableFromSection item in FromSections)
            {
                if (item.RefTable == null)
                {
                    continue;
                }
                if (result.ContainsKey(item.RefTable.Table_ID))
                {
                    continue;
                }
                if (IsNeedSelectFrom(item))
                {
                    if ((item.RefTable.TableType_Code == 0) && (item.RefTable.Table_Name == item.RefTable.SourceName))
                        result[item.RefTable.Table_ID] = item.RefTable.Table_ID;
                    else
                    {
                        cache = Welroren.MDA.Base.TableCacheDefine.GetByName(item.RefTable.SourceName);
                        if (cache == null)
                        {
                            // A section that needs a cache definition and has none stops the whole
                            // collection with MDAException.
                            throw (new Welroren.MDA.Base.MDAException("{0}的来源 {1} 没有对应的物理表，不能缓冲 ", this, item.RefTable.SourceName));
                        }
                        result[cache.TableID] = cache.TableID;
                    }
                }
            }
        }
        
        /// <summary>
        /// DataDefine types are held in memory. SupportQuery excludes them and Procedure types from
        /// querying.
        /// </summary>
        public bool IsMemoryTable
        {
            get
            {
                return (TableType_Code == Welroren.MDA.Base.TableDefineCode.DataDefine);
            }
        }
        
        public bool SupportQuery
        {
            get
            {
                return ((TableType_Code != Welroren.MDA.Base.TableDefineCode.DataDefine) && (TableType_Code != Welroren.MDA.Base.TableDefineCode.Procedure));
            }
        }
        
        public int Path_ID
        {
            get
            {
                return this.m_Path_ID;
            }
            set
            {
                this.m_Path_ID = value;
            }
        }
        
        public int App_ID
        {
            get
            {
                return this.m_App_ID;
            }
            set
            {
                this.m_App_ID = value;
            }
        }
        
        public int SqlWhereExpr_ID
        {
            get
            {
                return this.m_SqlWhereExpr_ID;
            }
            set
            {
                this.m_SqlWhereExpr_ID = value;
            }
        }
        
        public string SqlWhere
        {
            get
            {
                return this.m_SqlWhere;
            }
            set
            {
                this.m_SqlWhere = value;
            }
        }
        
        public Welroren.MDA.Base.PathDefine Path
        {
            get
            {
                return (Welroren.MDA.Base.PathDefine.GetByID(Path_ID, false));
            }
        }
        
        public int RefForm_ID
        {
            get
            {
                return this.m_RefForm_ID;
            }
            set
            {
                this.m_RefForm_ID = value;
            }
        }
        
        public int SelectForm_ID
        {
            get
            {
                return this.m_SelectForm_ID;
            }
            set
            {
                this.m_SelectForm_ID = value;
            }
        }
        
        /// <summary>
        /// Filters by InStyle and keeps the order of Fields.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFields(Welroren.MDA.Base.TableStyle style)
        {
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> result = new System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine>();
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (one.InStyle(style))
                    result.Add(one);
            }
            return (result);
        }
        
        /// <summary>
        /// Filters by IsSelectedField and keeps the order of Fields.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFields(Welroren.MDA.Base.FieldSelectType style)
        {
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> result = new System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine>();
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (one.IsSelectedField(style))
                    result.Add(one);
            }
            return (result);
        }
        
        /// <summary>
        /// Looks the interface up with the required flag set, then collects one field for each of
        /// its field links, in link order.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFields(Welroren.MDA.Base.TableDefine InterfaceTable)
        {
            Welroren.MDA.Base.TableInterfaceDefine intf = Interfaces[InterfaceTable, true];
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> results = new System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine>();
            foreach (Welroren.MDA.Base.TableInterfaceField one in intf.Fields)
            {
                results.Add(one.Field);
            }
            return (results);
        }
        
        /// <summary>
        /// A form ID of 0 means no form and gives null; any other ID must exist in the form cache.
        /// </summary>
        public Welroren.MDA.Base.FormDefine GetRefForm()
        {
            if (RefForm_ID != 0)
            {
                return (Welroren.MDA.Base.FormDefine.GetByID(RefForm_ID, true));
            }
            else
            {
                return (null);
            }
        }
        
        public Welroren.MDA.Base.FormDefine GetSelectForm()
        {
            if (SelectForm_ID != 0)
            {
                return (Welroren.MDA.Base.FormDefine.GetByID(SelectForm_ID, true));
            }
            else
            {
                return (null);
            }
        }
        
        public Welroren.MDA.Base.FormDefine RefForm
        {
            get
            {
                if (RefForm_ID == 0)
                    return null;
                return (Welroren.MDA.Base.FormDefine.GetByID(RefForm_ID, true));
            }
        }
        
        /// <summary>
        /// Null when there is no reference form; otherwise the entity of that form.
        /// </summary>
        public Welroren.MDA.Base.EntityDefine GetRefEntity()
        {
            if (RefForm == null)
                return null;
            return (RefForm.Entity);
        }
        
        /// <summary>
        /// RefTable_ID of the first section marked Original, or 0 when no section is.
        /// </summary>
        public int MainTable_ID
        {
            get
            {
                foreach (Welroren.MDA.Base.TableFromSection one in FromSections)
                {
                    if (one.TableRef_Code == Welroren.MDA.Base.TableFromCode.Original)
                        return one.RefTable_ID;
                }
                return (0);
            }
        }
        
        /// <summary>
        /// Prefixes the source with the real database name. A source that already has a dot, such
        /// as "dbo.T", gets one dot ("Db.dbo.T"); a bare name "T" gets two ("Db..T"), which leaves
        /// the schema part empty.
        /// </summary>
        public string OriginalTableName
        {
            get
            {
                if (SourceName.IndexOf('.') >= 0)
                    return (DBDefine.RealDBName + '.' + SourceName);
                return (DBDefine.RealDBName + ".." + SourceName);
            }
        }
        
        /// <summary>
        /// Finds a section by its ID; needExists picks between returning null and throwing
        /// MDAException.
        /// </summary>
        public Welroren.MDA.Base.TableFromSection GetFromSection(int TableRef_ID, bool needExists)
        {
            foreach (Welroren.MDA.Base.TableFromSection one in FromSections)
            {
                if (one.ID == TableRef_ID)
                    return (one);
            }
            if (needExists)
                throw (new Welroren.MDA.Base.MDAException("Table {0} does not has source of ID = {1}", this, TableRef_ID));
            return (null);
        }
        
        /// <summary>
        /// Matches the alias with case taken into account and returns null when no section has it.
        /// </summary>
        public Welroren.MDA.Base.TableFromSection GetFromTable(string alias)
        {
            foreach (Welroren.MDA.Base.TableFromSection one in FromSections)
            {
                if (string.Compare(one.Name, alias, false) == 0)
                    return (one);
            }
            return (null);
        }
        
        public System.Collections.Generic.List<Welroren.MDA.Base.TableFromSection> GetFromTable(Welroren.MDA.Base.TableStyle style, System.Collections.Generic.ICollection<string> alias)
        {
            return (GetFromTable(GetFields(style), alias));
        }
        
        internal System.Collections.Generic.List<Welroren.MDA.Base.TableFromSection> GetFromTable(System.Collections.Generic.IEnumerable<Welroren.MDA.Base.FieldDefine> fields, System.Collections.Generic.ICollection<string> alias)
        {
            return FromSections;
        }
        
        /// <summary>
        /// Finds a section by alias number; needExist picks between returning null and throwing
        /// MDAException that names the table and the number.
        /// </summary>
        internal Welroren.MDA.Base.TableFromSection GetTableFromByAlias(int alias_no, bool needExist)
        {
            foreach (Welroren.MDA.Base.TableFromSection one in FromSections)
            {
                if (one.Alias_No == alias_no)
                    return (one);
            }
            if (needExist)
            {
                throw (new Welroren.MDA.Base.MDAException("表{0} 的别名号{1}错误", Name, alias_no));
            }
            return (null);
        }
        
        /// <summary>
        /// Shown as Title(Name), for use in messages and lists.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}({1})", Title, Name);
        }
        
        public Welroren.MDA.Base.FieldDefine FieldByID(int Field_ID)
        {
            return Fields[Field_ID, true];
        }

        public Welroren.MDA.Base.FieldDefine FieldByID(int Field_ID, bool NeedExist)
        {
            return Fields[Field_ID, NeedExist];
        }
 
        /// <summary>
        /// Requires exactly one key field; see GetIDField.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine IDField
        {
            get
            {
                return (GetIDField(true));
            }
        }

        /// <summary>
        /// Optional field named Section_ID, requested without the existence flag.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine SectionField
        {
            get
            {
                return (Fields["Section_ID", false]);
            }
        }

        /// <summary>
        /// Resolves the Name property through the ISupportName interface and requires it to be
        /// implemented.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine NameField
        {
            get
            {
                return (GetFieldByInterface("ISupportName", "Name", true));
            }
        }

        /// <summary>
        /// Scans the key-flag fields for a single one. With needExists true, a second key field or
        /// none at all throws MDAException. With needExists false, a table with no key field or
        /// with two or more gives null.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine GetIDField(bool needExists)
        {
            Welroren.MDA.Base.FieldDefine result = (null);
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (one.IsKeyFlag)
                {
                    if (result == null)
                        result = one;
                    else
                    {
                        if (needExists)
                        {
                            throw (new Welroren.MDA.Base.MDAException("表{0}(ID={1})中包括两个以上的关键子字段，不能访问他的ID字段", TableName, ID));
                        }
                        result = (null);
                        break;
                    }
                }
            }
            if ((result == null) && needExists)
            {
                throw (new Welroren.MDA.Base.MDAException("业务对象 【{0}】 必须有单一的关键字属性", this));
            }
            return (result);
        }
        
        /// <summary>
        /// Returns the first non-lookup field that is flagged as title and has one of the two
        /// string field types. Lookup fields are skipped even when they are flagged.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine GetTitleField(bool needExists)
        {
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (one.IsLookupField)
                    continue;
                if (one.IsTitleField && (one.FieldType == Welroren.MDA.Utils.FieldType.fdtString || one.FieldType == Welroren.MDA.Utils.FieldType.fdtUString))
                    return (one);
            }
            if (needExists)
            {
                throw (new Welroren.MDA.Base.MDAException("{0} 没有设置标题属性", this));
            }
            return (null);
        }
        
        /// <summary>
        /// First field flagged as timestamp, or null when none is.
        /// </summary>
        public Welroren.MDA.Base.FieldDefine TimestampField
        {
            get
            {
                foreach (Welroren.MDA.Base.FieldDefine one in Fields)
                {
                    if (one.IsTimestamp)
                        return (one);
                }
                return (null);
            }
        }
        
        /// <summary>
        /// Compares SelectFieldName with case taken into account; several fields that read one
        /// source column are all returned.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFieldByOrginalName(string fieldName)
        {
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> results = new System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine>();
            foreach (Welroren.MDA.Base.FieldDefine one in Fields)
            {
                if (string.Compare(one.SelectFieldName, fieldName, false) == 0)
                {
                    results.Add(one);
                }
            }
            return results;
        }
        
        /// <summary>
        /// App and DBDefine are required lookups in their caches, done on every read.
        /// </summary>
        public Welroren.MDA.Base.AppDefine App
        {
            get
            {
                return (Welroren.MDA.Base.AppDefine.GetByID(App_ID, true));
            }
        }
        
        public Welroren.MDA.Base.DBDefine DBDefine
        {
            get
            {
                return (Welroren.MDA.Base.DBDefine.GetByID(DB_ID, true));
            }
        }
        
        /// <summary>
        /// The three assembly getters take their IDs from the owning App and require the assembly
        /// to exist.
        /// </summary>
        public Welroren.MDA.Base.AssemblyDefine GetClientAssembly()
        {
            return (Welroren.MDA.Base.AssemblyDefine.GetByID(App.ClientDll_ID, true));
        }
        
        public Welroren.MDA.Base.AssemblyDefine GetServerAssembly()
        {
            return (Welroren.MDA.Base.AssemblyDefine.GetByID(App.ServerDll_ID, true));
        }
        
        public Welroren.MDA.Base.AssemblyDefine GetCommAssembly()
        {
            return (Welroren.MDA.Base.AssemblyDefine.GetByID(App.CommDll_ID, true));
        }

        /// <summary>
        /// Splits on comma, semicolon, tab, CR and LF. Spaces are not separators, so "A, B" looks
        /// up "A" and " B" as written, and empty pieces such as the middle of "A,,B" are skipped by
        /// the list overload.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFields(string fieldNames)
        {
            return GetFields(fieldNames.Split(new char[] { ',', '\n', '\r', '\t', ';' }));
        }

        /// <summary>
        /// Names that do not match a field are dropped silently; the result follows input order.
        /// </summary>
        public System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> GetFields(System.Collections.Generic.IList<string> fieldNames)
        {
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> result = new System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine>();
            foreach (string one in fieldNames)
            {
                if (string.IsNullOrEmpty(one))
                    continue;
                Welroren.MDA.Base.FieldDefine f = Fields[one, false];
                if (f != null)
                    result.Add(f);
            }
            return (result);
        }
        
        void Clear()
        {
        }
        /// <summary>
        /// Wires the cache to the bulk refresh and single-load routines before any lookup can run.
        /// </summary>
        static TableDefine()
        {
			Welroren.MDA.Base.TableDefine.Provider = new Welroren.MDA.Base.ModelObjectCollection<TableDefine>(Welroren.MDA.Base.TableDefine.DoLoadAll, Welroren.MDA.Base.TableDefine.DoLoadOne);
        }
        
        /// <summary>
        /// Both lookups go through Provider, which calls DoLoadOne for entries it does not hold.
        /// </summary>
        public static Welroren.MDA.Base.TableDefine GetByID(int Table_ID, bool checkExits) 
        {
			return Welroren.MDA.Base.TableDefine.Provider[Table_ID, checkExits];
        }
        
        public static Welroren.MDA.Base.TableDefine GetByName(string TableName, bool checkExits = true) 
        {
            return Welroren.MDA.Base.TableDefine.Provider[TableName, checkExits];
        }
        
        /// <summary>
        /// Refreshes rather than loads. It takes the highest Timestamp in the cache and asks the
        /// definition table for the IDs of rows with a newer Timestamp. Those entries are removed,
        /// so the next lookup reloads them through DoLoadOne. An empty cache, or one whose
        /// timestamps are all 0, returns at once.
        /// </summary>
        static void DoLoadAll(Welroren.MDA.Base.ModelObjectCollection<Welroren.MDA.Base.TableDefine> e)
        {
            long MaxID = 0;
            foreach (Welroren.MDA.Base.TableDefine item in e.List.Values)
            {
                if (MaxID < item.Timestamp)
                    MaxID = item.Timestamp;
            }
            if (MaxID == 0) return;
            Welroren.MDA.Utils.TConnection Connection = Welroren.MDA.Base.DBCacheService.GetConnnection(1, e.Define.RelatedTables);
            // The doubled braces survive string.Format as a literal {0}, which is the slot MaxID
            // is passed for; with MaxID 5000, rows whose Timestamp exceeds 5000 are selected.
            string sql = string.Format(@"select {0} from {1} where Timestamp>{{0}}", e.Define.IDField_Name, e.Define.Table_Name);
            Welroren.MDA.Utils.TConnection Connection1 = Connection;
            string sql1 = sql;
            System.Data.DataTable dt = Welroren.MDA.Base.DBHelper.ExecuteTable(Connection1, sql1, MaxID);
            foreach (System.Data.DataRow one in dt.Rows)
            {
                int id = Welroren.MDA.Utils.TConvert.ToInt(one[0]);
                Welroren.MDA.Base.TableDefine Item;
                if (e.List.TryGetValue(id, out Item))
                    Item.Clear();
                e.List.Remove(id);
            }
        }
        
        static void DoLoadOne(Welroren.MDA.Base.ModelObjectFetchContext<Welroren.MDA.Base.TableDefine> e)
        {
            Welroren.MDA.Utils.TConnection DBConnection = Welroren.MDA.Base.DBCacheService.GetConnnection(1, e.Provider.Define.RelatedTables);
            Welroren.MDA.Utils.TConnection DBConnection1 = DBConnection;
            string sql = e.Provider.Define.LoadSQL;
            using (Welroren.MDA.Base.TDataReader dr = new Welroren.MDA.Base.TDataReader(Welroren.MDA.Base.DBHelper.ExecuteReader(DBConnection1, sql, new string[] { "@ID" }, e.ID)))
            {
                System.Collections.Generic.List<Welroren.MDA.Base.TableDefine> results = new System.Collections.Generic.List<Welroren.MDA.Base.TableDefine>();
                while (dr.Read())
                {
                    Welroren.MDA.Base.TableDefine vItem = new Welroren.MDA.Base.TableDefine();
                    vItem.Load(dr);
                    Welroren.MDA.Base.TableDefine oldItem;
                    // A cached instance with the same ID is replaced by the freshly loaded one.
                    if (e.Provider.List.TryGetValue(vItem.ID, out oldItem))
                        oldItem.Clear();
                    e.Provider.List[vItem.ID] = vItem;
                    results.Add(vItem);
                }
                Welroren.MDA.Base.TableDefine parent = null;
                // The result sets must come in exactly this order; each NextResult moves to the
                // next kind of row.
                dr.NextResult();
                while (dr.Read())
                {
                    Welroren.MDA.Base.FieldDefine vFields = new Welroren.MDA.Base.FieldDefine();
                    vFields.Load(dr);
                    parent = e.Provider.List[vFields.Table_ID];
                    parent.Fields.Add(vFields);
                }
                dr.NextResult();
                while (dr.Read())
                {
                    Welroren.MDA.Base.IndexDefine vFields = new Welroren.MDA.Base.IndexDefine();
                    vFields.Load(dr);
                    parent = e.Provider.List[vFields.Table_ID];
                    parent.Indexes.Add(vFields);
                }
                dr.NextResult();
                while (dr.Read())
                {
                    int Table_ID = dr["Table_ID"].AsInt;
                    int Index_ID = dr["Index_ID"].AsInt;
                    int Field_ID = dr["Field_ID"].AsInt;
                    parent = e.Provider.List[Table_ID];
                    // Index rows come before index-field rows, so the index already exists; it is
                    // looked up with the required flag.
                    Welroren.MDA.Base.IndexDefine item = parent.Indexes[Index_ID, true];
                    item.FieldIDs.Add(Field_ID);
                }
                dr.NextResult();
                while (dr.Read())
                {
                    Welroren.MDA.Base.TableInterfaceDefine vFields = new Welroren.MDA.Base.TableInterfaceDefine();
                    vFields.Load(dr);
                    parent = e.Provider.List[vFields.Table_ID];
                    parent.SelfInterfaces.Add(vFields);
                }
                dr.NextResult();
                while (dr.Read())
                {
                    Welroren.MDA.Base.TableInterfaceField vFields = new Welroren.MDA.Base.TableInterfaceField();
                    vFields.Load(dr);
                    parent = e.Provider.List[vFields.Table_ID];
                    // Each interface field is given its owning interface before being added, and
                    // interface rows come before interface field rows, so that interface already
                    // exists.
                    Welroren.MDA.Base.TableInterfaceDefine item = parent.SelfInterfaces[vFields.TableInterface_ID, true];
                    vFields.AssignOwner(item);
                    item.Fields.Add(vFields);
                }
                // AfterLoad runs only after all detail rows are attached, so sorting sees every
                // field.
                foreach (Welroren.MDA.Base.TableDefine item in results)
                {
                    item.AfterLoad();
                }
            }
        }
        
        public Welroren.MDA.Base.MDClassCode ClassCode
        {
            get
            {
                return Welroren.MDA.Base.MDClassCode.Table;
            }
        }

        /// <summary>
        /// Expands a join template. DoGetFieldName turns each &lt;Name&gt; tag into
        /// thisAlias.FromField_Name for the named field of this table. BindSqlFromNameToField then
        /// replaces the bracketed names against RefTable. For example, with alias "a3" and a field
        /// CustID whose FromField_Name is Cust_ID, "&lt;CustID&gt;" becomes "a3.Cust_ID". An empty
        /// template gives an empty string.
        /// </summary>
        public string GetJoinOnWhere(string thisAlias, Welroren.MDA.Base.TableDefine RefTable, string RefWhere, Welroren.MDA.Utils.IRecordSource recordSource)
        {
            if (string.IsNullOrEmpty(RefWhere)) return string.Empty;
            Welroren.MDA.Utils.TParserTag parser = new Welroren.MDA.Utils.TParserTag('<', '>');
            JoinWhereContext context = new JoinWhereContext(this, thisAlias);
            parser.Data = context;
            parser.GettingVar += new System.EventHandler<Welroren.MDA.Utils.TStrTagArgs>(DoGetFieldName);
            string sql = parser.SingleExec(RefWhere);
            sql = DBHelper.BindSqlFromNameToField(sql, RefTable, recordSource);//最后替换所有中括号的内容
            return sql;
        }

        /// <summary>
        /// Same expansion as the overload above, but without a record source for the bracket
        /// binding.
        /// </summary>
        public string GetJoinOnWhere(string thisAlias, Welroren.MDA.Base.TableDefine RefTable, string RefWhere)
        {
            if (string.IsNullOrEmpty(RefWhere)) return string.Empty;
            Welroren.MDA.Utils.TParserTag parser = new Welroren.MDA.Utils.TParserTag('<', '>');
            JoinWhereContext context = new JoinWhereContext(this, thisAlias);
            parser.Data = context;
            parser.GettingVar += new System.EventHandler<Welroren.MDA.Utils.TStrTagArgs>(DoGetFieldName);
            string sql = parser.SingleExec(RefWhere);
            sql = DBHelper.BindSqlFromNameToField( sql, RefTable);//最后替换所有中括号的内容
            return sql;
        }

        /// <summary>
        /// Tag handler for the parser. The named field must exist in the context's definition.
        /// Without a JoinWhereContext in parser.Data, the tag name passes through unchanged.
        /// </summary>
        static void DoGetFieldName(object sender, Welroren.MDA.Utils.TStrTagArgs e)
        {
            Welroren.MDA.Utils.TParserTag parser = (Welroren.MDA.Utils.TParserTag)sender;
            JoinWhereContext ctx = parser.Data as JoinWhereContext;
            if (ctx != null)
                e.Value = string.Format("{0}.{1}", ctx.ThisAlias, ctx.Define.Fields[e.Name, true].FromField_Name);
            else
                e.Value = e.Name;
        }

        /// <summary>
        /// Carries the definition and alias from GetJoinOnWhere to the static tag handler through
        /// parser.Data.
        /// </summary>
        internal class JoinWhereContext
        {
            string m_ThisAlias;
            Welroren.MDA.Base.TableDefine m_Define;
            public string ThisAlias
            {
                get { return m_ThisAlias; }
                set { m_ThisAlias = value; }
            }

            public Welroren.MDA.Base.TableDefine Define
            {
                get { return m_Define; }
                set { m_Define = value; }
            }

            /// <summary>
            /// The alias passed as ParentAlias is the one stored as ThisAlias and used to qualify
            /// column names.
            /// </summary>
            public JoinWhereContext(Welroren.MDA.Base.TableDefine Define, string ParentAlias)
            {
                this.Define = Define;
                this.ThisAlias = ParentAlias;
            }
        }
    }
}
