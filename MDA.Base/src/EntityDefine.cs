/*
 * Describes one business entity: the tables, functions and interfaces it declares itself, plus
 * merged views that add what it inherits from its ancestor chain and from the interfaces it
 * implements. Stored definitions come through the static Provider cache, whose DoLoadOne reads six
 * result sets in a fixed order and attaches each child row to its owning entity; DoLoadAll evicts
 * cached entries whose Timestamp is newer than the newest cached one. Names containing '~' go to a
 * separate temporary cache instead, where an entity is built on demand from a table layout and
 * given a transitory ID. The merged Tables, Funcs and Interfaces lists are built lazily on first
 * access and are not serialized, so a deserialized copy rebuilds them. Interface lookups translate
 * a member of an interface entity into the member of this entity that implements it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using Welroren.MDA.Utils;
using Welroren.MDA;
using Welroren.MDA.Base;

namespace Welroren.MDA.Base
{
	/// <summary>实体模型信息
	/// </summary>
    [Serializable]
    public class EntityDefine : BaseModalObject<int>, IDisposable, ISocketDefine
    {
		
		/// <summary>
		/// Ancestor ID given to every entity built from a table layout; IsBaseEntity compares
		/// Ancestor_ID against the same value.
		/// </summary>
		static int BASE_Entity_ID = 115;

		/// <summary>构造实体模型信息：从表模型信息构造
		/// </summary>
		/// <param name="Table"></param>
        public EntityDefine(EntityTableDefine Table)
		{
			// The transitory ID is the key under which GetByName stores this entity in
			// TempProvider, and the ID that GetByID later routes by.
			m_ID=IDServer.GetTransitoryID();
			this.Name=Table.UniqueName;
			this.Title=Table.Title;
			

			this.RecVersion=0;
			this.METable_ID=Table.ID;
			// An entity built from a table always descends directly from the base entity, so its
			// merged Tables, Funcs and Interfaces include what that ancestor defines, and
			// IsBaseEntity is true for it.
			this.Ancestor_ID=BASE_Entity_ID;
			this.Path_ID=0;
			this.App_ID=2;
			this.ClientPluginLoader_ID=0;
			this.ServerPluginLoader_ID=0;
			this.Timestamp=Table.Table.Timestamp;


			// SelfTables is created before Table.AssignEntity so the list already exists when the
			// table is bound to this entity.
			SelfTables=new EntityTableDefineList(this);
			Table.AssignEntity( this);
			SelfFuncs=new FunctionDefineList(this);
			SelfInterfaces=new EntityInterfaceDefineList(this);

			// False marks an entity built from a table layout; Load sets it true for entities read
			// from stored definitions.
			IsFromDefine=false;
			
			this.IsAbstract=false;
		}


		//多层表时取用;
		public EntityDefine()
		{
		}
		/// <summary>载入实体
		/// </summary>
		/// <param name="reader"></param>
		public override void Load(IRecContext reader) {
			
			// Reads only the entity row. The child lists start empty and DoLoadOne fills them from
			// later result sets, so reading Tables, Funcs or Interfaces before that finishes would
			// cache incomplete merged lists.
			m_ID=reader["Entity_ID"].AsInt;
			
			Name=reader["Entity_Name"].AsString;
			Title=reader["Entity_Title"].AsString;
			METable_ID=reader["METable_ID"].AsInt;
			Path_ID=reader["Path_ID"].AsInt;
			App_ID=reader["App_ID"].AsInt;
			Ancestor_ID=reader["Ancestor_ID"].AsInt;
            IsAbstract = reader["IsAbstract"].AsBool;
			ClientClass_ID=reader["ClientClass_ID"].AsInt;
			ServerClass_ID=reader["ServerClass_ID"].AsInt;
			
			ClientPluginLoader_ID=reader["ClientPluginLoader_ID"].AsInt;
			ServerPluginLoader_ID=reader["ServerPluginLoader_ID"].AsInt;
			
			Timestamp=reader["Timestamp"].AsTimestamp;
			SelfTables=new EntityTableDefineList(this);			
			SelfFuncs=new FunctionDefineList(this);
			SelfInterfaces=new EntityInterfaceDefineList(this);
			IsFromDefine=true;
		}
		/// <summary>取得数据库ID
		/// </summary>
		public int DB_ID
		{
			// Taken from the entry table, so it depends on METable_ID matching a table in the
			// merged Tables.
			get {return MainETable.Table.DB_ID;}			
		}
		/// <summary>取得实体ID
		/// </summary>
		public int Entity_ID
		{
			get{return m_ID;}
		}
		/// <summary>取得实体名字
		/// </summary>
		public string  Entity_Name
		{
			get{return Name;}
		}
		/// <summary>取得或设置路径ID
		/// </summary>
		public int Path_ID
		{
			get;
			set;
		}
		/// <summary>取得或设置所属应用程序ID
		/// </summary>
		public int App_ID
		{
			get;
			set;
		}
		/// <summary>取得或设置祖先对象ID
		/// </summary>
		public int Ancestor_ID
		{
			get;
			private set;
		}

		/// <summary>取得或设置客户端运行类ID
		/// </summary>
		public int ClientClass_ID
		{
			get;
			private set;
		}
		/// <summary>取得或设置服务端运行类ID
		/// </summary>
		public int ServerClass_ID
		{
			get;
			private set;
		}
		/// <summary>客户端插件运行类ＩＤ
		/// </summary>
		public int ClientPluginLoader_ID
		{
			get;
			private set;
		}
		/// <summary>服务端插件运行类ＩＤ
		/// </summary>
		public int ServerPluginLoader_ID
		{
			get;
			private set;
		}
		
		/// <summary>实体或接口需要的权限
		/// </summary>
		public int Permission_ID
		{
			get;
			set;
		}
        /// <summary>当前的接口
        /// </summary>
        public EntityInterfaceDefineList SelfInterfaces
        {
            get;
            private set;
        }
		/// <summary>
		/// Lazy cache of the merged interfaces; NonSerialized, so after deserialization it is
		/// rebuilt from SelfInterfaces and the ancestor on first access.
		/// </summary>
		[NonSerialized]
        EntityInterfaceDefineList _Interfaces;
        public EntityInterfaceDefineList Interfaces
        {

            get {

                if (_Interfaces == null)
                {
                    MergerInterface();
                }
                return _Interfaces;

            }
        }
        /// <summary>
        /// Builds the merged interface list keyed by FromEntity_ID so each interface entity appears
        /// once. Priority is: interfaces declared here, then interfaces those interface entities
        /// implement (translated through the declaring interface), then the ancestor's interfaces
        /// copied to this entity. Example: if this entity declares A, A implements B, and the
        /// ancestor implements B and C, the result holds own A, B translated via A, and C copied
        /// from the ancestor; the ancestor's B is skipped.
        /// </summary>
        void MergerInterface()
        {

            Dictionary<int, EntityInterfaceDefine> items = new Dictionary<int, EntityInterfaceDefine>();
            foreach (EntityInterfaceDefine i in SelfInterfaces)
            {
               
                // Own declarations are entered first so they win over anything inherited; if two
                // own rows share a FromEntity_ID, the later one replaces the earlier.
                items[i.FromEntity_ID] = i;

            }
            foreach (EntityInterfaceDefine i in SelfInterfaces)
            {

                // Reading Interfaces on the interface entity merges that entity's own interfaces
                // and ancestors first, so the walk covers interfaces at any depth.
                foreach (EntityInterfaceDefine j in i.FromEntity.Interfaces)
                {
                    if (items.ContainsKey(j.FromEntity_ID))
                        continue;
                    else
                        items[j.FromEntity_ID] = j.Translate(i); 
                }

            }
            // Ancestor.Interfaces is itself merged, so interfaces from the whole ancestor chain
            // arrive through this single level.
            if (Ancestor != null)
            {
                
                foreach (EntityInterfaceDefine i in Ancestor.Interfaces)
                {
                    if (items.ContainsKey(i.FromEntity_ID))
                        continue;
                    else
                        items[i.FromEntity_ID] = i.Copy(this);

                }
                
            }

            EntityInterfaceDefineList list = new EntityInterfaceDefineList( this);
            foreach (var pair in items)
            {
                list.Add(pair.Value);
            }
            // The cache is assigned only after the list is complete, so a partially built list is
            // never stored.
            _Interfaces = list;

        }

        /// <summary>取得接口定义
        /// </summary>
        /// <param name="InterfaceEntity"></param>
        /// <returns></returns>
        public EntityInterfaceDefine GetInterface(EntityDefine InterfaceEntity,bool needExists)
        {
            // Linear search over the merged Interfaces, so interfaces inherited from ancestors or
            // through other interfaces are also found.
            foreach( EntityInterfaceDefine ei in Interfaces)
            {
                if(ei.FromEntity_ID==InterfaceEntity.ID)
                    return ei;
            }

            if (needExists)
                throw (new MDAException("对象定义 {0} 不支持接口 {1}", this, InterfaceEntity));
            else
                return null;

        }
        public FunctionDefine GetFuncByInterface(EntityDefine InterfaceEntity, string FuncName, bool needExists)
        {
            // A null interface, or this entity itself, means an ordinary lookup in the merged
            // Funcs with no translation.
            if (InterfaceEntity == null || InterfaceEntity.ID == ID)
                return Funcs[FuncName, needExists];
            // Resolves in two steps: find the named function on the interface entity, then find
            // the EntityInterfaceFunc mapping whose FromFunc_ID equals that function's ID and
            // return the implementing Func on this entity. Example: if interface X defines
            // function Amount with ID 40 and a mapping row has FromFunc_ID 40, that row's Func is
            // returned.
            EntityInterfaceDefine ei = GetInterface(InterfaceEntity, needExists);
            FunctionDefine result = null;
            if (ei != null)
            {

                FunctionDefine fdefine = ei.FromEntity.Funcs[FuncName, needExists];
                if (fdefine != null)
                {
                    foreach (EntityInterfaceFunc table in ei.Funcs)
                    {
                        if (table.FromFunc_ID == fdefine.ID)
                        {
                            result = table.Func;
                            break;
                        }
                    }
                }

            }
            // Reached when the interface exists but no mapping row covers the function; with
            // needExists false the caller gets null instead.
            if (result == null && needExists)
                throw (new MDAException("{0}的接口对象{1}中属性{2}没有实现", this, ei.FromEntity, FuncName));


            return result;

        }
        public FunctionDefine GetFuncByInterface(string InterfaceName, string FuncName, bool needExits)
        {
            // The interface name is compared without regard to case; an empty name or this
            // entity's own name means a plain Funcs lookup.
            if (string.IsNullOrEmpty(InterfaceName) || Entity_Name.Equals(InterfaceName, StringComparison.OrdinalIgnoreCase))
                return Funcs[FuncName, needExits];
            // GetByName may build a temporary entity when the name contains '~', so this also
            // resolves interfaces given by unique table name.
            EntityDefine intface = GetByName(InterfaceName, needExits);
            if (intface == null)
            {
                if (needExits)
                {
                    throw (new MDAException("{0} 没收实现接口{1}或者不存在属性{2}", this, InterfaceName, FuncName));
                }
                return null;
            }
            else
            {
                return GetFuncByInterface( intface,FuncName,needExits);
            }

        }
		/// <summary>
		/// Same two-step translation as GetFuncByInterface, but for tables: the table is found by
		/// name on the interface entity, then the EntityInterfaceTable with a matching FromTable_ID
		/// supplies the implementing table here.
		/// </summary>
		public EntityTableDefine GetTableByInterface(EntityDefine InterfaceEntity, string TableName, bool needExists)
		{
			if (InterfaceEntity == null || InterfaceEntity.ID == ID)
				return Tables[TableName, needExists];
			EntityInterfaceDefine ei = GetInterface(InterfaceEntity, needExists);
			EntityTableDefine result = null;
			if (ei != null)
			{
 
				EntityTableDefine tdefine = ei.FromEntity.Tables[TableName, needExists];
				if (tdefine != null)
				{
					foreach (EntityInterfaceTable table in ei.Tables)
					{
						if (table.FromTable_ID == tdefine.ID)
						{
							result = table.Table;
							break;
						}
					}
				}

			}
			if (result == null && needExists)
				throw (new MDAException("{0}的接口对象{1}中属性{2}没有实现", this, ei.FromEntity, TableName));
	
	
			return result;

		}
		/// <summary>
		/// Name-based overload for tables, resolving the interface entity by name the same way as
		/// the function overload before delegating.
		/// </summary>
		public EntityTableDefine GetTableByInterface(string InterfaceName, string TableName, bool needExits)
		{
			if (string.IsNullOrEmpty(InterfaceName) || Entity_Name.Equals(InterfaceName, StringComparison.OrdinalIgnoreCase))
				return Tables[TableName, needExits];
			EntityDefine intface = GetByName(InterfaceName, needExits);
			if (intface == null)
			{
				if (needExits)
				{
					throw (new MDAException("{0} 没收实现接口{1}或者不存在属性{2}", this, InterfaceName,TableName));
				}
				return null;
			}
			else
			{
				return GetTableByInterface(intface, TableName, needExits);
			}
			
		}


        /// <summary>
        /// Lazy cache of the merged table list; NonSerialized, so it is rebuilt after
        /// deserialization.
        /// </summary>
        [NonSerialized]
		public EntityTableDefineList _Tables;
        
        /// <summary>取得或设置所属自身表定表
        /// </summary>
		public EntityTableDefineList SelfTables
        { 
            get; 
            set; 
        }
		/// <summary>取得合并所有祖先实体的表定义列表（已排序）
		/// </summary>
		public EntityTableDefineList Tables
		{
			get{
				if (_Tables == null)
				{
					MergeTables();
				}
				return _Tables;
			}
		}
		/// <summary>
		/// Merges this entity's own tables with the ancestor's merged Tables, which recurse up the
		/// whole chain, and then sorts them by Seq_No. Each nonzero MasterETable_ID is then
		/// replaced by the value tbldefs.Translate returns for it on the merged list. This
		/// assignment changes the table definition objects themselves, not copies held by the list.
		/// </summary>
		void MergeTables()
		{
			EntityTableDefineList tbldefs = new EntityTableDefineList( this);
			tbldefs.Merge(SelfTables, Ancestor == null ? null : Ancestor.Tables);
			tbldefs.Sort(CompareTableByNo);
			foreach (EntityTableDefine tdef in tbldefs)
			{
				if (tdef.MasterETable_ID != 0)
				{
					tdef.MasterETable_ID = tbldefs.Translate(tdef.MasterETable_ID);
				}
			}
			_Tables = tbldefs;

		}

        /// <summary>
        /// Lazy cache of the merged function list; NonSerialized like the other merged caches.
        /// </summary>
        [NonSerialized]
        FunctionDefineList _Funcs;
        /// <summary>当前实体上定义的属性
        /// </summary>
        public FunctionDefineList SelfFuncs
        {
            get;
            set;
        }
        /// <summary>当前实体上所有属性定义，包括继承的属性
        /// </summary>
        public FunctionDefineList Funcs
        {
            get
            {
                if (_Funcs == null)
                {
                    MergeFunctions();

                }
                return _Funcs;
            }
        }
        


        /// <summary>获取路径
        /// </summary>
        public PathDefine Path
        {
            get
            {
                // Zero means no path; any other ID must resolve, because GetByID is called with
                // its existence check on.
                if (this.Path_ID == 0) return null;
                return PathDefine.GetByID(Path_ID, true);
            }
        }
        /// <summary>获取客户端运行类对象
        /// </summary>
        public ClassDefine GetClientClass()
        {
            // Walks up the ancestor chain until an entity with a nonzero ClientClass_ID is found,
            // so descendants inherit the runtime class unless they set their own.
            if(ClientClass_ID!=0)
                return ClassDefine.GetByID(ClientClass_ID,true);
            EntityDefine ancestor = Ancestor;
            return ancestor == null ? null : ancestor.GetClientClass();
        }
        
        /// <summary>取得祖先模型
        /// </summary>
        public EntityDefine Ancestor
        {
            get
            {
                // Resolved on every access instead of being held, so it always reflects the
                // current cache entry; GetByID throws if the ancestor is missing.
                if (Ancestor_ID == 0)
                    return null;
                return GetByID(Ancestor_ID, true);
            }
        }



        /// <summary>获取服务端运行类对象
        /// </summary>
        public ClassDefine GetServerClass()
        {
            // Inherits the server class from the nearest ancestor that sets one, the same way
            // GetClientClass does.
            if (ServerClass_ID != 0)
                return ClassDefine.GetByID(ServerClass_ID, true);
            EntityDefine ancestor = Ancestor;
            return ancestor == null ? null : ancestor.GetServerClass();
        }

        /// <summary>
        /// Merges own functions with the ancestor's merged Funcs, then orders them by Function_No.
        /// </summary>
        void MergeFunctions()
        {

            FunctionDefineList fdefs = new FunctionDefineList(this);

            fdefs.Merge(SelfFuncs, Ancestor == null ? null : Ancestor.Funcs);
            fdefs.Sort(CompareFunctionByNo);
            _Funcs = fdefs;
        }
        /// <summary>
        /// Orders by Function_No ascending by subtraction; for example Function_No 3 against 7
        /// gives -4, so 3 sorts first.
        /// </summary>
        private int CompareFunctionByNo(FunctionDefine t1, FunctionDefine t2)
        {
            int r = 0;
            if (t1 == null || t1 == null)
                r = 0;
            else
                r = t1.Function_No - t2.Function_No;
            return r;
        }
		/// <summary>
		/// Orders tables by Seq_No ascending by subtraction, as CompareFunctionByNo does for
		/// functions.
		/// </summary>
		private int CompareTableByNo(EntityTableDefine t1, EntityTableDefine t2)
		{
			int r = 0;
			if (t1 == null || t1 == null)
				r = 0;
			else
				r = t1.Seq_No - t2.Seq_No;
			return r;
		}
        /// <summary>取得相关联的应用程序定义
        /// </summary>
        public AppDefine App
        {
            get
            {
                return AppDefine.GetByID(App_ID, true);
            }
        }


		/// <summary>获取数据库基本信息
		/// </summary>
		public DBDefine DBSetting
		{
			get
			{

				return DBDefine.GetByID(DB_ID, true);
			}
		}




        /// <summary>取得客户端程序集定义
        /// </summary>
        public AssemblyDefine GetClientAssembly()
        {
            return AssemblyDefine.GetByID(this.App.ClientDll_ID, true);
        }

        /// <summary>取得服务端程序集定义
        /// </summary>
        public AssemblyDefine GetServerAssembly()
        {
            return AssemblyDefine.GetByID(this.App.ServerDll_ID, true);
        }

        /// <summary>取得共享程序集定义
        /// </summary>
        public AssemblyDefine GetCommAssembly()
        {
            return AssemblyDefine.GetByID(this.App.CommDll_ID, true);
        }


		public bool IsBaseEntity
		{
			get
			{
				// True only for direct children of the base entity, since it compares Ancestor_ID
				// and does not walk the chain.
				return this.Ancestor_ID==BASE_Entity_ID;
			}
		}

        public int RecVersion
        {
            get;
            private set;
        }


        /// <summary>入口表
        /// </summary>
        public EntityTableDefine MainETable
        {
            get
            {
                // Null when no table in the merged Tables has METable_ID.
                return TableByETableID(METable_ID);
            }
        }
        /// <summary>
        /// Searches the merged Tables, so tables inherited from ancestors are found as well.
        /// </summary>
        public EntityTableDefine TableByETableID(int ETableID)
        {
            foreach (EntityTableDefine table in Tables)
            {
                if (table.ID == ETableID)
                    return table;
            }
            return null;
        }
        /// <summary>入口表对应的数据表定义
        /// </summary>
        public TableDefine MainTable
        {
            get
            {
                // Same match as MainETable, but returns the underlying data table definition.
                foreach (EntityTableDefine table in Tables)
                {
                    if (table.ID == METable_ID)
                        return table.Table;
                }
                return null;
            }
        }
		/// <summary>当前实体从定义中得来，不是从表模型生成的实体
		/// </summary>
		public bool IsFromDefine
		{
			get;
			private set;
		}
        /// <summary>是否抽象
        /// </summary>
        public bool IsAbstract
        {
            get;
            private set;
        }
		public override string ToString()
		{
            return string.Format("{0}({1})", Title,Name);                

		}
		public override void AfterLoad()
		{
			base.AfterLoad();
			
		}
		/// <summary>
		/// Called by the runtime after deserialization; it runs AfterLoad, while the NonSerialized
		/// merged caches start out null and are rebuilt on first access.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		public void LoadDetail2Cache(StreamingContext context)
		{
			AfterLoad();
		}
        /// <summary>
        /// Breaks Seq_No ties by ID so the order is total: Seq_No 2 with ID 9 sorts after Seq_No 2
        /// with ID 4.
        /// </summary>
        static int CompareTableBySeq_no(EntityTableDefine t1, EntityTableDefine t2)
        {
            if (t1.Seq_No == t2.Seq_No)
                return  t1.ID- t2.ID;
            else
                return t1.Seq_No - t2.Seq_No; 
        }

        internal int METable_ID
        {
            get;
            set;
        }


        /// <summary>
        /// Backing field shared by No and Name, so setting either one changes both.
        /// </summary>
        string m_Name;
        /// <summary>取得或设置名称
        /// </summary>
        public override string No
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        /// <summary>取得或设置名称
        /// </summary>
        public override string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }


        long m_Timestamp;
        /// <summary>取得或设置时间戳
        /// </summary>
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


        string m_Title;
        /// <summary>取得或设置标题
        /// </summary>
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
        /// <summary>释放此Record的资源
        /// </summary>
        public void Dispose()
        {


        }
     
       

		/// <summary>按字段列表创建实体定义
		/// </summary>
		/// <param name="tDefine">引用数据表定义</param>
		/// <param name="fields">字段列表</param>		
		/// <returns></returns>
		public static EntityDefine Build(TableDefine tDefine, string fields)
		{
			// Splits the comma-separated field list, builds a unique name from the table, style,
			// fields and condition, and resolves it through GetByName with the existence check on.
			// A name containing '~' is built from the table layout once and then reused from
			// TempProvider; any other name is looked up in Provider, and a missing entity throws.
			string name = EntityTableDefine.CreateUniqueName(tDefine, TableStyle.CustomerDefined, fields.Split(','), null);
			return EntityDefine.GetByName(name, true);
		}
		/// <summary>按字段列表创建实体定义
		/// </summary>
		/// <param name="tDefine">引用数据表定义</param>
		/// <param name="fields">字段列表</param>
		/// <param name ="condition">选择条件(固定SQL,不能带参数)</param>
		/// <returns></returns>
		public static EntityDefine Build(TableDefine tDefine, string fields, string condition)
		{
			string name = EntityTableDefine.CreateUniqueName(tDefine, TableStyle.CustomerDefined, fields.Split(','), condition);
			return EntityDefine.GetByName(name, true);
		}
		/// <summary>按表结构创建实体定义
		/// </summary>
		/// <param name="tDefine">引用数据表定义</param>
		/// <param name="style">表模型结构</param>
		/// <param name ="condition">选择条件(固定SQL,不能带参数)</param>
		/// <returns></returns>
		public static EntityDefine Build(TableDefine tDefine, TableStyle style, string condition)
		{
			string name = EntityTableDefine.CreateUniqueName(tDefine, style, null, condition);
			return EntityDefine.GetByName(name, true);
		}
		/// <summary>按表结构创建实体定义
		/// </summary>
		/// <param name="tDefine">引用数据表定义</param>
		/// <param name="style">表模型结构</param>
		/// <returns></returns>
		public static EntityDefine Build(TableDefine tDefine, TableStyle style)
		{
			string name = EntityTableDefine.CreateUniqueName(tDefine, style,  null, null);
			return EntityDefine.GetByName(name, true);
		}
		public static EntityDefine Build(EntityTableDefine tDefine)
		{
			// Uses the entity table's underlying table and style with no field list or condition.
			string name = EntityTableDefine.CreateUniqueName(tDefine.Table, tDefine.TableStyle_Code,  null, null);
			return EntityDefine.GetByName(name, true);
		}
        /// <summary>构造实体定义
        /// </summary>
        /// <param name="tDefine"></param>
        /// <returns></returns>
		public static EntityDefine Build(TableDefine tDefine)
		{
			// The (string)null cast selects the overload that takes a condition.
			return Build(tDefine, TableStyle.AllFields, (string)null);
		}
		[Obsolete]
		public static EntityDefine GetEntity(TableDefine tDefine)
		{

			return EntityDefine.Build(tDefine, TableStyle.AllFields, (string)null);

		}
        void Clear()
        {
    
        }
        #region 静态对象

        /// <summary>静态访问器
        /// </summary>
        public static ModelObjectCollection<EntityDefine> Provider = new ModelObjectCollection<EntityDefine>(DoLoadAll, DoLoadOne);
        /// <summary>
        /// Holds entities built from table layouts; GetByName stores them by their transitory ID
        /// and queries them by name.
        /// </summary>
        static KeyNameDictionary<int,EntityDefine> TempProvider = new KeyNameDictionary<int, EntityDefine>(); 


        /// <summary>通过ID获取对象
        /// </summary>
        /// <param name="Entity_ID">对象的ID</param>
        /// <param name="checkExits">检查存在性(如果为真，不存在时会抛出异常）</param>
        /// <returns>如果对象不存在返回空，否则返回对象</returns>
        /// <exception cref="Welroren.MDA.MDAException">当checkExits为真，不存在对象时抛出此异常</exception>
        public static EntityDefine GetByID(int Entity_ID, bool checkExits)
        {
            // IDs below this threshold are looked up in Provider. Higher IDs go to TempProvider,
            // always with the existence check on, whatever checkExits says.
            if (Entity_ID < 2145386496)
                return Provider[Entity_ID, checkExits];
            else
                return TempProvider[Entity_ID, true];

        }
        /// <summary>通过名称获取对象
        /// </summary>
        /// <param name="EntityName">实体名称</param>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        /// <exception cref="Welroren.MDA.MDAException">当checkExits为真，不存在对象时抛出此异常</exception>
        public static EntityDefine GetByName(string EntityName, bool checkExits)
        {
            // Names without '~' come from the stored definitions. Names with '~' are first looked
            // up in TempProvider; otherwise BuildByUniqueName builds the table from the name, and
            // a new entity wrapped around it is cached under its transitory ID, so later calls
            // reuse it.
            if (EntityName.IndexOf('~') < 0)
                return Provider[EntityName, checkExits];
            else
            {

                EntityDefine ret = TempProvider[EntityName, false];
                if (ret == null)
                {
                    EntityTableDefine table = EntityTableDefine.BuildByUniqueName(EntityName);
                    if (table != null)
                    {
                        ret = new EntityDefine(table);
                        TempProvider[ret.ID] = ret;
                    }
                }
                if (ret == null && checkExits)
                {
                    throw (new MDAException("不存在的编号/名称为 {0} 的模型{1} 对象,或者该对象不可访问.", EntityName, typeof(EntityDefine).FullName));
                }
                return ret;


            }

        }

        private static void DoLoadAll(ModelObjectCollection<EntityDefine> Container)
        {
            // Finds the newest Timestamp among cached entities; an empty cache, or one whose
            // timestamps are all zero, skips the refresh.
            long last = 0;

            foreach (EntityDefine define in Container.List.Values)
            {
                if (last < define.Timestamp)
                    last = define.Timestamp;

            }
            if (last == 0)
                return;
            ///调取数据：目前有效的键值 MAX(timestamp) 为 last
            TConnection conn= DBCacheService.GetConnnection( 1, Container.Define.RelatedTables);
            // The doubled braces survive string.Format as a {0} placeholder, which ExecuteTable
            // fills with last. Example: if the newest cached Timestamp is 500, rows stamped 520
            // and 530 are returned and those entities are evicted.
            DataTable dt = DBHelper.ExecuteTable(conn, string.Format("select {0} from {1} where Timestamp>{{0}}",
                    Container.Define.IDField_Name,
                    Container.Define.Table_Name
                ),  last );
            foreach (DataRow dr in dt.Rows)
            {

                int key = TConvert.ToInt(dr[0]);
                EntityDefine cached;
                if (Container.List.TryGetValue(key, out cached))
                    cached.Clear();
                // Removal alone is enough: the next access through Provider reloads the entity
                // through DoLoadOne.
                Container.List.Remove(key);

            }

        }
        
        private static void DoLoadOne(ModelObjectFetchContext<EntityDefine> ctx)
        {

            TConnection conn = DBCacheService.GetConnnection( 1, ctx.Provider.Define.RelatedTables);
            // The provider's LoadSQL is expected to return, in order: entities, entity tables,
            // functions, interfaces, interface tables and interface functions; every NextResult
            // below relies on this order.
            TDataReader reader = new TDataReader(DBHelper.ExecuteReader(conn, ctx.Provider.Define.LoadSQL, new string[] { "@ID" }, new object[] { ctx.ID }));
            using (reader)
            {
                List<EntityDefine> entityList = new List<EntityDefine>();
                while (reader.Read())
                {
                    EntityDefine modelobject = new EntityDefine();
                    modelobject.Load(reader);
                    EntityDefine old;
                    // A reloaded entity replaces the cached one after the old one is cleared, so
                    // holders of the old object keep a separate instance.
                    if (ctx.Provider.List.TryGetValue(modelobject.ID, out old))
                        old.Clear();
                    ctx.Provider.List[modelobject.ID] = modelobject;
                    entityList.Add(modelobject);

                }
                EntityDefine item = null;

                /*加入各个表定义*/
                reader.NextResult();
                while (reader.Read())
                {
                    EntityTableDefine table = new EntityTableDefine();
                    table.Load(reader);
                    // Child rows find their owner by Entity_ID in the cache, so the owning entity
                    // must be in the first result set or already be cached.
                    item = ctx.Provider.List[table.Entity_ID];

                    item.SelfTables.Add(table);
                }
                reader.NextResult();

                while (reader.Read())
                {
                    FunctionDefine table = new FunctionDefine();
                    table.Load(reader);
                    item = ctx.Provider.List[table.Entity_ID];

                    item.SelfFuncs.Add(table);
                }
                reader.NextResult();
                while (reader.Read())
                {
                    EntityInterfaceDefine table = new EntityInterfaceDefine();
                    table.Load(reader);
                    item = ctx.Provider.List[table.Entity_ID];
                    item.SelfInterfaces.Add(table);
                }
                reader.NextResult();
                while (reader.Read())
                {
                    EntityInterfaceTable table = new EntityInterfaceTable();
                    table.Load(reader);
                    item = ctx.Provider.List[table.Entity_ID];
                    // Interface tables and functions attach to an interface looked up with its
                    // existence check on, so the interface result set must be read before these
                    // two.
                    EntityInterfaceDefine host = item.SelfInterfaces[table.EntityInterface_ID, true];

                    table.AssignOwner(host);
                    host.Tables.Add(table);

                }
                reader.NextResult();

                while (reader.Read())
                {
                    EntityInterfaceFunc func = new EntityInterfaceFunc();
                    func.Load(reader);
                    item = ctx.Provider.List[func.Entity_ID];
                    EntityInterfaceDefine host = item.SelfInterfaces[func.EntityInterface_ID, true];
                    func.AssignOwner(host);
                    host.Funcs.Add(func);

                }
                // AfterLoad runs only after every result set has been attached, so each entity
                // sees its complete child lists.
                foreach (EntityDefine define in entityList)
                {
                    define.AfterLoad();

                }
            }

        }
        #endregion



        #region 辅助函数
      
        /// <summary>取得有关的表定义
        /// </summary>
        /// <param name="aTable"></param>
        /// <returns></returns>
        public EntityTableDefine GetSameTable(TableDefine aTable)
        {
            foreach (EntityTableDefine table in Tables)
            {
                if (table.Table.ID == aTable.ID)
                    return table;
            }
            int tid = aTable.MainTable_ID;
            if (tid == 0)
                return null;
            foreach (EntityTableDefine table in Tables)
            {
                if (table.Table.ID == tid || table.Table.MainTable_ID == aTable.ID || table.Table.MainTable_ID==tid)
                    return table;
            }
            FieldDefine Idfield = aTable.GetIDField(false);
            if (Idfield == null)
                return null;
            foreach (EntityTableDefine table in Tables)
            {
                FieldDefine fd = table.Table.GetIDField(false);
                if (fd != null)
                {

                    if (TStringHelper.Equal(fd.Field_Name, Idfield.Field_Name))
                        return table;
                }
            }
            return null;
        }
        #endregion

        #region  ISocketDefine 成员

        public MDClassCode ClassCode
        {
            // Always reports the entity class code, whatever the entity.
            get { return MDClassCode.Entity; }
        }

        #endregion
    }
}
