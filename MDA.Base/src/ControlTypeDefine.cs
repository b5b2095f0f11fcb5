/*
 * Describes one kind of UI control: its name, its parent type, the app it belongs to, the class
 * that builds its editor, the command attached to it and the flags for what it can show. Load
 * fills an instance from one database record. The static Provider cache keeps every instance by
 * ID, fills itself through DoLoadAll and serves GetByID and GetByName. The navigation members
 * (Ancestor, App, DefaultSubControlType, SelfCommand, Builder) resolve stored IDs through that
 * cache or the other define caches on each call. GetCommands and GetAncestorList walk the Ancestor
 * chain up to the root type.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class ControlTypeDefine : BaseModalObject<int>, ISocketDefine
    {
        /// <summary>
        /// Holds the editor builder made by Builder; NonSerialized, so a deserialized copy starts
        /// at null and creates its builder again on first use.
        /// </summary>
        [NonSerialized]
        private object _SaveBuilder = null;

        /// <summary>
        /// Shared cache of every control type, keyed by ID; DoLoadAll is its loader, and GetByID,
        /// GetByName and ReloadAll all go through this one instance.
        /// </summary>
        public static ModelObjectCollection<ControlTypeDefine> Provider = new ModelObjectCollection<ControlTypeDefine>(DoLoadAll, null);

        private string ControlType_Name_v;
        private string ControlPrefix_v;
        private int Ancestor_ID_v;
        private int BuilderClass_ID_v;
        private int App_ID_v;
        private int PluginLoader_ID_v;
        private int DefaultSubControlType_id_v;
        private long Timestamp_v;
        private bool IsContainer_v;
        private bool CanShowField_v;
        private bool CanShowTable_v;
        private bool CanShowFunction_v;
        private int Command_ID_v;
        private int CommandForm_ID_v;
        private int Icon_ID_v;

        public ControlTypeDefine() { }

        /// <summary>
        /// Copies one record into the fields, with ControlType_ID stored in the base m_ID;
        /// ControlPrefix is not among the columns read, so it keeps its default value.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["ControlType_ID"].AsInt;
            ControlType_Name = reader["ControlType_Name"].AsString;
            BuilderClass_ID = reader["BuilderClass_ID"].AsInt;
            Ancestor_ID = reader["Ancestor_ID"].AsInt;
            App_ID = reader["App_ID"].AsInt;
            DefaultSubControlType_id = reader["DefaultSubControlType_id"].AsInt;

            PluginLoader_ID = reader["PluginLoader_ID"].AsInt;
            IsContainer = reader["IsContainer"].AsBool;
            CanShowField = reader["CanShowField"].AsBool;
            CanShowTable = reader["CanShowTable"].AsBool;
            CanShowFunction = reader["CanShowFunction"].AsBool;


            Icon_ID = reader["Icon_ID"].AsInt;
            Command_ID = reader["Command_ID"].AsInt;
            CommandForm_ID = reader["CommandForm_ID"].AsInt;
            // DoLoadAll takes the largest of these timestamps as the lower bound for the next
            // refresh.
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

 #region property

        #region getter

        /// <summary>
        /// 控件类型名称 ID 
        /// </summary>
		public int ControlType_ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// 控件类型名称 ID
        /// </summary>
		public string ControlType_Name
        {
            get { return ControlType_Name_v; }
            private set { ControlType_Name_v = value; }
        }


        /// <summary>
        /// 控件类型前缀 ID
        /// </summary>
		public string ControlPrefix
        {
            get { return ControlPrefix_v; }
            private set { ControlPrefix_v = value; }
        }


        /// <summary>
        /// 父节点 ID
        /// </summary>
		public int Ancestor_ID
        {
            get { return Ancestor_ID_v; }
            private set { Ancestor_ID_v = value; }
        }

        /// <summary>
        /// An Ancestor_ID of 0 marks a root type and gives null; any other ID is looked up with
        /// checkExits set to true.
        /// </summary>
        public ControlTypeDefine Ancestor
        {
            get 
            {
                if (Ancestor_ID != 0)
                    return GetByID(Ancestor_ID, true);

                return null;
            }
        }

        /// <summary>
        /// 界面控件转换器类库 ID
        /// </summary>
		public int BuilderClass_ID
        {
            get { return BuilderClass_ID_v; }
            private set { BuilderClass_ID_v = value; }
        }

        /// <summary>
        /// 应用类型 ID
        /// </summary>
		public int App_ID
        {
            get { return App_ID_v; }
            private set { App_ID_v = value; }
        }
        /// <summary>
        /// 插件加载器 ID
        /// </summary>
		public int PluginLoader_ID
        {
            get { return PluginLoader_ID_v; }
            private set { PluginLoader_ID_v = value; }
        }
        /// <summary>
        /// 默认的子控件类型
        /// </summary>
		public int DefaultSubControlType_id
        {
            get { return DefaultSubControlType_id_v; }
            private set { DefaultSubControlType_id_v = value; }
        }

		public override long Timestamp
        {
            get { return Timestamp_v; }
            set { Timestamp_v = value; }
        }

        public bool IsContainer
        {
            get { return IsContainer_v; }
            private set { IsContainer_v = value; }
        }

        public bool CanShowField
        {
            get { return CanShowField_v; }
            private set { CanShowField_v = value; }
        }

        public bool CanShowTable
        {
            get { return CanShowTable_v; }
            private set { CanShowTable_v = value; }
        }

        public bool CanShowFunction
        {
            get { return CanShowFunction_v; }
            private set { CanShowFunction_v = value; }
        }

        public int Command_ID
        {
            get { return Command_ID_v; }
            private set { Command_ID_v = value; }
        }


        public int CommandForm_ID
        {
            get { return CommandForm_ID_v; }
            private set { CommandForm_ID_v = value; }
        }

        public int Icon_ID
        {
            get { return Icon_ID_v; }
            private set { Icon_ID_v = value; }
        }
        #endregion

        #endregion

        /// <summary>
        /// Resolved again on each access from App_ID with checkExits true; GetFormAssembly and
        /// GetAssembly both depend on it.
        /// </summary>
        public AppDefine App
        {
            get
            {
                return AppDefine.GetByID(App_ID, true);
            }
        }

        /// <summary>
        /// Returns the assembly registered as the owning app's ClientDll_ID, the same lookup that
        /// GetAssembly performs.
        /// </summary>
        public AssemblyDefine GetFormAssembly()
        {
            return AssemblyDefine.GetByID(App.ClientDll_ID, true);
        }


        /// <summary>
        /// An ID of 0 means there is no default child type; any other ID goes through the
        /// single-argument GetByID, which also passes true.
        /// </summary>
        public ControlTypeDefine DefaultSubControlType
        {
            get 
            {
                if (DefaultSubControlType_id == 0)
                    return null;

                return GetByID(DefaultSubControlType_id);
            }
        }

        /// <summary>
        /// Creates the builder once from the class registered under BuilderClass_ID and caches it
        /// in _SaveBuilder; later calls cast the cached object to IEditBuilder.
        /// </summary>
        public IEditBuilder Builder
        {
            get
            {
                if (_SaveBuilder == null)
                {
                    _SaveBuilder = ClassDefine.GetByID(BuilderClass_ID, true).GetInstance();
                }
                return (IEditBuilder)_SaveBuilder;
            }
        }

        /// <summary>
        /// Gathers commands from the root type down to this one; for a chain Root, Mid, This that
        /// each have a command, the list is [Root's, Mid's, This's].
        /// </summary>
        public List<CommandDefine> GetCommands()
        {
            List<CommandDefine> result = new List<CommandDefine>();
            DoGetCommands(result);
            return result;
        }

        /// <summary>
        /// Recurses into the ancestor before adding its own command, which places inherited
        /// commands ahead of this type's own.
        /// </summary>
        private void DoGetCommands(List<CommandDefine> result)
        {
            if (Ancestor != null)
                Ancestor.DoGetCommands(result);

            if (SelfCommand != null)
                result.Add(SelfCommand);
        }


        /// <summary>
        /// Gives a command only when both CommandForm_ID and Command_ID are nonzero; if either is 0
        /// it returns null and GetCommands skips this level.
        /// </summary>
        public CommandDefine SelfCommand
        {
            get
            {
                if (CommandForm_ID == 0 || Command_ID == 0)
                    return null;

                return CommandDefine.GetByID(CommandForm_ID, Command_ID, true);
            }
        }

    #region override base

        /// <summary>
        /// No, Name and Title all read and write the same ControlType_Name, so setting any one of
        /// them changes all three.
        /// </summary>
        public override string No
        {
            get
            {
                return ControlType_Name;
            }
            set
            {
                ControlType_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return ControlType_Name;
            }
            set
            {
                ControlType_Name = value;
            }
        }

        public string Title
        {
            get
            {
                return ControlType_Name;
            }
            set
            {
                ControlType_Name = value;
            }
        }
    #endregion

        internal AssemblyDefine GetAssembly()
        {
            return AssemblyDefine.GetByID(App.ClientDll_ID, true);
        }

        [NonSerialized]
        private List<ControlTypeDefine> _AncestorList;
        /// <summary>
        /// Builds the list once and caches it: this type first, then each ancestor in turn,
        /// stopping at the first one whose Ancestor_ID is 0; for This, Mid, Root the result is
        /// [This, Mid, Root].
        /// </summary>
        public List<ControlTypeDefine> GetAncestorList()
        {
            if (_AncestorList == null)
            {
                List<ControlTypeDefine> result = new List<ControlTypeDefine>(1);
                for (ControlTypeDefine define = this; define != null; define = define.Ancestor)
                {
                    result.Add(define);
                    if (define.Ancestor_ID == 0)
                    {
                        break;
                    } 
                }
                _AncestorList = result;
            }
            return _AncestorList;
        }

        #region extended function
        #region EXTENDED NOT CACHEABLE GET 
        #endregion
        #region EXTENDED CACHEABLE GET  
        /// <summary>
        /// Refreshes the cache incrementally: it finds the newest timestamp already cached, asks
        /// the refresh SQL for rows using that value, and stores each row by ID.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<ControlTypeDefine> e)
        {
            // get max timestamp
            long timestamp = 0;
            // With an empty cache the timestamp stays at 0 when it is passed to the refresh query.
            foreach (ControlTypeDefine define in e.List.Values)
            {
                if (timestamp < define.Timestamp)
                    timestamp = define.Timestamp;
            }

            TConnection db = DBCacheService.GetConnnection(1, e.Define.RelatedTables);
            using (TDataReader r = new TDataReader(DBHelper.ExecuteReader(db, e.Define.GetRefreshSQL(), timestamp)))
            {
                while (r.Read())
                {
                    ControlTypeDefine m = new ControlTypeDefine();
                    m.Load(r);
                    ControlTypeDefine lastOne;
                    // An entry already cached under the same ID has Clear called on it before the
                    // new instance takes its place; an ID not yet cached is simply added.
                    if (e.List.TryGetValue(m.ID, out lastOne))
                        lastOne.Clear();
                    e.List[m.ID] = m;
                }
            }
        }

        private void Clear()
        {
        }

        /// <summary>
        /// Triggers the Provider refresh, which runs DoLoadAll again.
        /// </summary>
        public static void ReloadAll()
        {
            Provider.Refresh();
        }

        /// <summary>
        /// Same as the two-argument overload called with checkExits set to true.
        /// </summary>
        public static ControlTypeDefine GetByID(int ControlType_ID)
        {
            return Provider[ControlType_ID, true];
        }

        public static ControlTypeDefine GetByID(int ControlType_ID, bool checkExits)
        {
            return Provider[ControlType_ID, checkExits];
        }


        public static ControlTypeDefine GetByName(string ControlTypeName, bool checkExits)
        {
            return Provider[ControlTypeName, checkExits];
        }
        #endregion

        /// <summary>
        /// Reports ControlType to SocketDefineHelper.GetClassType, which maps it to ControlTypeEx
        /// on the client and to None on the server.
        /// </summary>
        public MDClassCode ClassCode
        {
            get { return MDClassCode.ControlType; }
        }
        #endregion
	}

}
