/*
 * Describes one code library of the model as a cached record loaded from the design database, and
 * turns it into a loaded .NET assembly on demand. The static Provider collection is filled by
 * DoLoadAll, which passes the newest cached timestamp to the refresh query and then attaches each
 * library's referenced-library IDs. The Assembly property is the hub. Static libraries are fetched
 * once by name from the application environment, while dynamic ones are recompiled whenever their
 * version record's timestamp moves, and that recompile empties the per-instance type and singleton
 * caches. Type, instance and singleton lookups all go through that property, and path helpers work
 * out where the library file and its source live.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{    
    /// <summary>
    /// The loaded assembly, version stamp, type cache and singleton cache are marked NonSerialized
    /// and are left out of serialization; the loaded fields and the class list are serialized.
    /// </summary>
    [Serializable]
    public class AssemblyDefine : BaseModalObject<int>
    {
        internal const int MDABaseAssemblyID = 3;

        private string m_NameSpace;
        private bool m_IsDynamic;

        /// <summary>
        /// Cached loaded assembly; null means the Assembly property must load or compile it again,
        /// and Clear and ReCompile set it that way.
        /// </summary>
        [NonSerialized]
        private Assembly _Assembly;
        /// <summary>
        /// Version timestamp the dynamic assembly was last built against; the Assembly getter
        /// compares it with the current one to detect a stale build.
        /// </summary>
        [NonSerialized]
        private long _VersionTimestamp;
        /// <summary>
        /// Types resolved through GetClassType(ClassDefine), keyed by class ID; only found types
        /// are stored, so a miss is looked up again next time.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, Type> _Types;

        /// <summary>
        /// Singleton instances keyed by ID; both GetSingleton overloads share this dictionary, so a
        /// class ID and an AssignID with the same value hit the same entry.
        /// </summary>
        [NonSerialized]
        private KeyNameDictionary<int, SingletonObject> _Singleton;

        private string m_Name;
        private string m_Title;
        private string m_Remark;
        private long m_Timestamp;
                      
        /// <summary>
        /// Filled lazily by Classes from the mdClass table; Clear resets it to null so the next
        /// read queries again.
        /// </summary>
        private KeyNameDictionary<int, ClassDefine> _Classes;

        /// <summary>
        /// Shared catalogue of all libraries, built with DoLoadAll as its loader; the GetByID and
        /// GetByName helpers read from it by ID or by name.
        /// </summary>
        public static ModelObjectCollection<AssemblyDefine> Provider = new ModelObjectCollection<AssemblyDefine>(DoLoadAll, null); 

        /// <summary>
        /// Creates the two caches that are left out of serialization; the class list stays null
        /// until Classes is read.
        /// </summary>
        public AssemblyDefine()
        {
            _Types = new Dictionary<int, Type>();
            _Singleton = new KeyNameDictionary<int, SingletonObject>();
        }

        /// <summary>
        /// Fills the fields from one row of the library query, so the column names must match that
        /// query. RefAssemblyList always starts empty here and is filled afterwards from the second
        /// result set in DoLoadAll.
        /// </summary>
        public override void Load(IRecContext reader)
        {            
            m_ID = reader["Assembly_ID"].AsInt;
            Name = reader["Assembly_Name"].AsString;
            Title = reader["Assembly_Title"].AsString;
            NameSpace = reader["NameSpace"].AsString;
            DesignDoc = reader["DesignDoc"].AsString;
            DllType_Code = (DllType_Code)(reader["DllType_Code"].AsSByte);
            App_ID = reader["App_ID"].AsInt;
            IsDynamic = reader["IsDynamic"].AsBool;
            UsingNamespaces = reader["UsingNameSpaces"].AsString;
            UUID = reader["UUID"].AsGuid;
            Location_Code = (AssemblyLocationCode)(reader["Location_Code"].AsSByte);
            Timestamp = reader["Timestamp"].AsTimestamp;
            RefAssemblyList = new List<int>();
        }

        /// <summary>
        /// DLL程序类型代码
        /// </summary>
        public DllType_Code DllType_Code
        {
            get;
            private set;
        }

        /// <summary>
        /// 所属应用程序
        /// </summary>
        public int App_ID
        {
            get;
            private set;
        }

        public Guid UUID { get; private set; }

        /// <summary>
        /// True for Resource, Common, Client and Form libraries; Resource and Common also count for
        /// IsForServer, so those two kinds serve both sides.
        /// </summary>
        public bool IsForClient
        {
            get
            {
                switch (DllType_Code)
                {
                    case DllType_Code.Resource:
                    case DllType_Code.Common:
                    case DllType_Code.Client:
                    case DllType_Code.Form:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Server libraries plus the shared Resource and Common kinds; Client and Form kinds are
        /// excluded.
        /// </summary>
        public bool IsForServer
        {
            get
            {
                switch (DllType_Code)
                {
                    case DllType_Code.Resource:
                    case DllType_Code.Common:
                    case DllType_Code.Server:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsResource
        {
            get
            {
                switch (DllType_Code)
                {
                    case DllType_Code.Resource:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 程序集存储位置
        /// </summary>
        public AssemblyLocationCode Location_Code
        {
            get;
            private set;
        }

        /// <summary>
        /// 程序集名称
        /// </summary>
        public string AssemblyName
        {
            get { return Name; }
            set { Name = value; }
        }         

        /// <summary>
        /// 应用程序
        /// </summary>
        public AppDefine App
        {
            // Resolved on every read from the App_ID loaded with the row; nothing is cached here.
            get { return AppDefine.GetByID(App_ID, true); }
        }

        /// <summary>
        /// 编译命名空间（指定编译时使用的Import命名空间，多个命名空间用";"隔开）
        /// </summary>
        public string UsingNamespaces
        {
            get;
            private set;
        }

        /// <summary>
        /// 依赖的程序集
        /// </summary>
        public List<int> RefAssemblyList
        {
            get;
            private set;
        }

        /// <summary>
        /// 名称空间
        /// </summary>
        public string NameSpace
        {
            get { return m_NameSpace; }
            set { m_NameSpace = value; }
        }

        public AssemblyVersionDefine Version
        {
            // Read fresh from the version records on each access with checkExits false; RecVersion
            // and DeployVersion fall back to 1 and 0 when there is no record.
            get { return AssemblyVersionDefine.GetByID(ID, false); }
        }

        public Assembly Assembly
        {
            get
            {
                // For a dynamic library, a change in the version timestamp (say from 100 to 105
                // after a save) clears the singleton and type caches before the new build is
                // loaded. Types and objects from the old assembly belong to a different Assembly
                // instance and would not match the new one. The build result and the timestamp it
                // was built against are then stored together.
                if (IsDynamic)
                {
                    var version = Version;
                    if (_Assembly == null || (version != null && version.Timestamp != _VersionTimestamp))
                    {
                        _Singleton.Clear();
                        _Types.Clear();
                        _Assembly = CompileService.CheckAndLoad(this);
                        if (version != null) _VersionTimestamp = version.Timestamp;
                    }
                }
                else
                {
                    // Static libraries are loaded once by name and are not reloaded by this
                    // getter.
                    if (_Assembly == null) _Assembly = AppEnv.Current.GetAssembly(AssemblyName);
                }

                return _Assembly;
            }
        }

        /// <summary>
        /// Forces a rebuild without checking the timestamp. A static library is reloaded by name; a
        /// dynamic one is compiled through MDCompiler, and its stamp is recorded so the Assembly
        /// getter treats the build as current.
        /// </summary>
        public void ReCompile()
        {
            _Assembly = null;
            if (!IsDynamic)
                _Assembly = AppEnv.Current.GetAssembly(AssemblyName);
            else
            {
                _Singleton.Clear();
                _Types.Clear();
                MDCompiler r = new MDCompiler(this, false) ;
                _Assembly = r.Compile();
                var version = Version;
                if (version != null) _VersionTimestamp = version.Timestamp;
            }
        }

        /// <summary>
        /// 记录版本号
        /// </summary>
        /// <remarks>
        /// 任何设计元素的变更、重新编译，不直接修改该属性的值。在数据库保存后再手工调用重新设置记录版本号
        /// </remarks>
        public int RecVersion
        {
            // Falls back to 1 when there is no version record, so a dynamic library's file name in
            // GetFullPath then ends in _1.dll.
            get { return Version == null ? 1 : Version.RecVersion; }
        }

        internal void IncVersion()
        {
            // Does nothing when the library has no version record.
            var r = AssemblyVersionDefine.GetByID(ID, false);
            if (r == null)
                return;
            r.IncVersion();
        }

        /// <summary>
        /// 最后发布版本号
        /// </summary>
        public int DeployVersion
        {
            get 
            {
                var r = AssemblyVersionDefine.GetByID(ID, false);
                if (r == null) return 0;
                else return r.DeployVersion;
            }
        }

        /// <summary>
        /// 是否动态装配
        /// </summary>
        public bool IsDynamic
        {
            get
            {
                return m_IsDynamic;
            }
            set
            {
                m_IsDynamic = value;
            }
        }

        /// <summary>
        /// Creates the class by full name from the current assembly with a single attempt. When
        /// init is set and the object implements ISupportInit, Init runs before it is returned.
        /// </summary>
        public Object GetInstance(string fullClassName, object[] args, bool init, bool throwOnError)
        {
            Object r = TUtility.CreateInstance(throwOnError, Assembly, fullClassName, args);
            if (init && r is ISupportInit) (r as ISupportInit).Init();
            return r;
        }


        /// <summary>
        /// For a dynamic library, a failed first creation is treated as a stale build. The first
        /// attempt never throws; ReCompile then runs, and a second attempt honours throwOnError.
        /// Static libraries get one attempt. Init runs only on a non-null object that implements
        /// ISupportInit.
        /// </summary>
        public object GetInstance(ClassDefine define, object[] args, bool init, bool throwOnError)
        {
            object r;
            if (IsDynamic)
            {
                r = TUtility.CreateInstance(false, Assembly, define.ClassFullName, args);
                if (r == null)
                {
                    ReCompile();
                    r = TUtility.CreateInstance(throwOnError, Assembly, define.ClassFullName, args);
                }
            }
            else
                r = TUtility.CreateInstance(throwOnError, Assembly, define.ClassFullName, args);

            if (init && r is ISupportInit) (r as ISupportInit).Init();

            return r;
        }

        /// <summary>
        /// 获取类的完整名称,加上程序集名称
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public string GetFullClassName(string className)
        {
            // A name without a dot gets the namespace added: library Core, namespace Core.Biz and
            // class Order give Core/Core.Biz.Order. A dotted name counts as already qualified, so
            // Biz.Order gives Core/Biz.Order.
            if (className.IndexOf('.') < 0)
                return AssemblyName + "/" + NameSpace + "." + className;
            else
                return AssemblyName + "/" + className;
        }

        /// <summary>
        /// 获取类的完整名称,加上程序集名称
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        internal static string GetFullClassName(int AssemblyID, string className)
        {
            // Returns null instead of a name when the ID is unknown or the class name is null or
            // empty.
            var ad = GetByID(AssemblyID, false);
            if (ad == null || String.IsNullOrEmpty(className))
                return null;
            return ad.GetFullClassName(className);
        }

        /// <summary> 
        /// 获取类的Type 
        /// </summary> 
        /// <param name="className">类名,可为含命名空间的完整类名</param> 
        /// <returns></returns> 
        public System.Type GetClassType(string className, bool throwOnError)
        {
            string fullClassName;
            // A leading @ means the name is used as written, minus the @. Otherwise the namespace
            // is added unless it is empty. Unlike GetFullClassName, a dotted name still gets the
            // namespace, so Biz.Order under Core.Biz becomes Core.Biz.Biz.Order.
            if (className.StartsWith("@"))
                fullClassName = className.Substring(1);
            else if (String.IsNullOrEmpty(NameSpace))
                fullClassName = className;
            else
                fullClassName = NameSpace + "." + className;

            // The third argument makes the lookup ignore case; throwOnError decides whether a miss
            // throws or returns null.
            return Assembly.GetType(fullClassName, throwOnError, true);
        }

        /// <summary>
        /// Checks the per-ID cache first. A miss resolves by ClassName without throwing and caches
        /// only a found type. When checkExits is set, a null result becomes an MDAException naming
        /// this library and the class.
        /// </summary>
        public System.Type GetClassType(ClassDefine define, bool checkExits)
        {
            Type result;
            if (!_Types.TryGetValue(define.ID, out result))
            {
                result = GetClassType(define.ClassName, false);
                if (result != null) _Types[define.ID] = result;
            }

            if (result == null && checkExits)
                throw new MDAException("{0} 中不存在类型{1} 或者类型{1} 不可见", this, define);

            return result;
        }

        /// <summary>
        /// Creates one instance per class ID with Activator.CreateInstance, which needs a public
        /// parameterless constructor. The instance is kept until the Assembly getter sees a new
        /// version or Clear runs. A missing type gives null, unless checkExits makes GetClassType
        /// throw.
        /// </summary>
        public object GetSingleton(ClassDefine define, bool checkExits)
        {
            SingletonObject r;
            if (!_Singleton.TryGetValue(define.ID, out r))
            {
                System.Type t = GetClassType(define, checkExits);
                if (t != null)
                {
                    r = new SingletonObject(Activator.CreateInstance(t));
                    _Singleton[define.ID] = r;
                }
            }

            return r == null ? null : r.Object;
        }

        /// <summary>
        /// Caches the same way as the other overload, but the key is the caller's AssignID and the
        /// class is resolved by name. The @ and namespace rules apply, and the type is not added to
        /// _Types.
        /// </summary>
        public object GetSingleton(int AssignID, string ClassName, bool checkExits)
        {
            SingletonObject r;
            if (!_Singleton.TryGetValue(AssignID, out r))
            {
                System.Type t = GetClassType(ClassName, checkExits);
                if (t != null)
                {
                    r = new SingletonObject(Activator.CreateInstance(t));
                    _Singleton[AssignID] = r;
                }
            }

            return r == null ? null : r.Object;
        }

        /// <summary>
        /// No and Name read and write the same field, so setting either changes both; AssemblyName
        /// is a third alias for it.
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

        public KeyNameDictionary<int, ClassDefine> Classes
        {
            get
            {
                // Loaded once from mdClass on first read, filtered by this library's ID, and the
                // reader is disposed after the loop. A repeated Class_ID overwrites the earlier
                // entry.
                if (_Classes == null)
                {
                    _Classes = new KeyNameDictionary<int, ClassDefine>();

                    using (var reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(1, new string[] { "mdClass" }),
                    "select Class_ID, Assembly_ID, ClassName, ClassType_ID, Timestamp   from mdClass where Assembly_ID =@ID", new string[] { "@ID" }, new object[] { ID })))
                    {
                        while (reader.Read())
                        {
                            ClassDefine m = new ClassDefine();
                            m.Load(reader);
                            _Classes[m.ID] = m;
                        }
                    }
                }

                return _Classes;
            }
        }

        public string DesignDoc
        {
            get
            {
                return m_Remark;
            }
            set
            {
                m_Remark = value;
            }
        }

        /// <summary>
        /// 程序集的完整带版本号的路径
        /// </summary>
        /// <returns>如果正常，返回完整路径，否则返回空</returns>
        public string GetFullPath()
        {
            // Builds the file name first: a dynamic library named Core at RecVersion 4 gives
            // Core_4.dll, and a static one gives Core.dll.
            string dirName = string.Empty;
            string fileName = string.Empty;

            if (IsDynamic)
                fileName = Name + "_" + RecVersion.ToString() + ".dll";
            else
                fileName = Name + ".dll";

            // Location flags are tested in a fixed order, DynamicPath first and GAC last, so when
            // several bits are set the first match wins. With none set, the empty string is
            // returned; for GAC the bare file name is returned.
            if ((this.Location_Code & AssemblyLocationCode.DynamicPath) == AssemblyLocationCode.DynamicPath)
                dirName = GetDeployFile(Path.Combine(CompileService.DynamicDllPath, fileName));
            else if ((this.Location_Code & AssemblyLocationCode.ClientPath) == AssemblyLocationCode.ClientPath)
                dirName = Path.Combine(PathService.ClientDllPath,fileName);
            else if ((this.Location_Code & AssemblyLocationCode.ServerPath) == AssemblyLocationCode.ServerPath)
                dirName = Path.Combine(PathService.ServerDllPath, fileName);
            else if ((this.Location_Code & AssemblyLocationCode.ExtendPath) == AssemblyLocationCode.ExtendPath)
                dirName = GetLibraryPath(fileName);
            else if ((this.Location_Code & AssemblyLocationCode.GAC) == AssemblyLocationCode.GAC)
                dirName = fileName;

            return dirName;
        }

        //获取不带版本号的文件路径
        public string GetDllName()
        {           
            // Dynamic libraries use a hyphen and the version timestamp, with no extension, under
            // the dynamic DLL folder; for example Core with timestamp 637 gives Core-637. Static
            // libraries return just the library name.
            if (IsDynamic)
            {
                string fileName = string.Format("{0}-{1}", AssemblyName, Version.Timestamp);
                return Path.Combine(CompileService.DynamicDllPath, fileName);
            }
            else
            {
                return AssemblyName;
            }          
        }

        //获取类库路径
        private string GetLibraryPath(string fileName)
        {
            // Libraries on the extended path are placed in the client DLL folder.
            string path = Path.Combine(PathService.ClientDllPath, fileName);

            return path;
        }

        private string GetDeployFile(string fileName)
        {
            // Returns the requested path when that file exists. Otherwise a companion file with a
            // .deploy suffix is copied, overwriting, into the dynamic DLL folder under the plain
            // name, and that copy's path is returned. Failing that, an existing file of the same
            // name in that folder is returned, or else the empty string.
            if (File.Exists(fileName))
            {
                return fileName;
            }
            else
            {
                FileInfo destInfo = new FileInfo(fileName);
                if (File.Exists(fileName + ".deploy"))
                {
                    FileInfo deployInfo = new FileInfo(fileName + ".deploy");
                    if (!destInfo.Exists || destInfo.Length != deployInfo.Length)
                        File.Copy(fileName + ".Deploy", CompileService.DynamicDllPath + destInfo.Name, true);
                    return CompileService.DynamicDllPath + destInfo.Name;
                }
                else if (File.Exists(CompileService.DynamicDllPath + destInfo.Name))
                    return CompileService.DynamicDllPath + destInfo.Name;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Wraps a singleton and implements ISupportName, giving the runtime type name of the
        /// wrapped object as its name.
        /// </summary>
        class SingletonObject : ISupportName
        {
            public SingletonObject(object obj)
            {
                Object = obj;
            }

            public object Object
            {
                get;
                set;
            }

            public string ObjectName
            {
                get 
                {
                    return Object.GetType().Name;
                }
            }
        }


        private static void DoLoadAll(ModelObjectCollection<AssemblyDefine> define)
        {
            // The newest Timestamp among the cached entries is passed as the refresh query's
            // parameter; on the first call the list is empty and 0 is sent.
            long maxTimestamp = 0;
            foreach (AssemblyDefine d in define.List.Values)
            {
                if (maxTimestamp < d.Timestamp)
                    maxTimestamp = d.Timestamp;
            }

            using (var reader = new TDataReader(DBHelper.ExecuteReader(
                DBCacheService.GetConnnection(1, define.Define.RelatedTables), define.Define.GetRefreshSQL(), maxTimestamp)))
            {
                while (reader.Read())
                {
                    AssemblyDefine r = new AssemblyDefine();
                    r.Load(reader);
                    AssemblyDefine d;
                    // A row already cached replaces the old object after Clear, which drops that
                    // object's assembly and caches for any caller still holding it.
                    if (define.List.TryGetValue(r.ID, out d)) d.Clear();
                    define.List[r.ID] = r;
                }

                AssemblyDefine d2 = null;
                // References arrive in a second result set of Assembly_ID and RefAssembly_ID
                // pairs, each appended to the entry's RefAssemblyList.
                reader.NextResult();
                while (reader.Read())
                {
                    d2 = define.List[reader["Assembly_ID"].AsInt];
                    d2.RefAssemblyList.Add(reader["RefAssembly_ID"].AsInt);
                }
            }
        }


        /// <summary>
        /// Refreshes the shared collection, which was built with DoLoadAll as its loader.
        /// </summary>
        public static void ReloadAll()
        {            
            Provider.Refresh();
        }

        public static AssemblyDefine GetByID(int Assembly_ID)
        {
            return Provider[Assembly_ID, true];
        }

        public static AssemblyDefine GetByID(int Assembly_ID, bool checkExits)
        {
            return Provider[Assembly_ID, checkExits];
        }

        public static AssemblyDefine GetByName(string AssemblyName, bool checkExits)
        {
            return Provider[AssemblyName, checkExits];
        }

        /// <summary>
        /// Drops every cached item so the next access loads the assembly, types, singletons and
        /// class list again; DoLoadAll calls it on an entry that is being replaced.
        /// </summary>
        internal void Clear()
        {
            _Assembly = null;
            _Singleton.Clear();
            _Types.Clear();
            _Classes = null;
        }


        /// <summary>
        /// 获取项目模板代码
        /// </summary>
        /// <returns></returns>
        internal string GetProjTemplate()
        {
            // The template is chosen by the enum name of DllType_Code, so Client selects
            // templates\Dll_Client.csproj.template under the install path; a missing file makes
            // ReadAllText throw.
            string templatePath = Path.Combine(PathService.InstallPath, "templates\\Dll_" + DllType_Code + ".csproj.template");
            return File.ReadAllText(templatePath);
        }


        /// <summary>
        /// 获取源代码路径
        /// </summary>
        /// <returns></returns>
        internal string GetSourcePath()
        {
            // Dynamic libraries keep their source in the local dynamic folder under the library
            // name; others keep it under Source\<application name>\<library name> in the install
            // path.
            if (IsDynamic)
                return Path.Combine(PathService.GetLocalDynamicPath(), AssemblyName);
            else
                return Path.Combine(Path.Combine(Path.Combine(PathService.InstallPath, "Source"), App.Name), AssemblyName);
        }


        internal void SetDeployed()
        {
            // Sets both the record version and the deploy version to one past the current
            // RecVersion, so 4 becomes 5 for both. The version record is fetched here with
            // checkExits true, unlike in the reads above.
            int dstVersion = RecVersion + 1;
            AssemblyVersionDefine.GetByID(ID, true).RecVersion = dstVersion;
            AssemblyVersionDefine.GetByID(ID, true).DeployVersion = dstVersion;
        }
    }
}
