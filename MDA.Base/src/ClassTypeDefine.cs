/*
 * Loads class-type definitions from the database into the shared Provider collection and indexes
 * them by interface name, so that a .NET type can be matched to the definitions that apply to it.
 * DoLoadAll fetches only rows newer than the highest Timestamp already held, and builds each entry
 * through Load. CreateClassTypeList refreshes Provider and groups its entries by interface name,
 * with any generic argument part removed. GetClassType walks a type, its base types and its
 * interfaces, asks DoGetClassType about each one and appends the matches to the caller's list,
 * while each definition's Handler makes the final decision within a group. Each definition also
 * gives a default code type and a C# class template chosen by its Expr_Code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// ID holds the ClassType_ID column and also selects the RegisterClassType, so the numbering of
    /// rows carries meaning.
    /// </summary>
    [Serializable]
    public class ClassTypeDefine : BaseModalObject<int>
    {
        /// <summary>
        /// 与指定接口相关的类型列表
        /// </summary>
        private static Dictionary<string, List<ClassTypeDefine>> classTypeList;
        #region 公共属性
        public string ClassType_Name { get; private set; }
        public string ClassType_Title { get; private set; }
        /// <summary>
        /// 相关类的接口名称
        /// </summary>
        public string InterfaceName { get; private set; }
        /// <summary>
        /// 相关的外部配置Assembly的ID
        /// </summary>
        public int DynamicDll_ID { get; private set; }
        public ExprCode Expr_Code { get; private set; }
        /// <summary>
        /// C#类的模板
        /// </summary>
        public string ClassFmt { get; private set; }
        /// <summary>
        /// C#类所引用的字段名集合
        /// </summary>
        public string RefFields { get; private set; }
        /// <summary>
        /// Load fills this from the Timestamp column, and DoLoadAll uses the largest value held as
        /// the lower bound for the next incremental fetch.
        /// </summary>
        public override long Timestamp { get; set; }
        /// <summary>
        /// 类型的生成、处理类
        /// </summary>
        public int HandleClass_ID { get; private set; }
        /// <summary>
        /// 相关类的处理器
        /// </summary>
        public IClassTypeHandler Handler
        {
            // A zero HandleClass_ID falls back to the shared default handler. Otherwise the
            // handler class is looked up by ID with the existence check on, and its singleton is
            // cast with as, which yields null if it is not an IClassTypeHandler.
            get
            {
                if (HandleClass_ID == 0)
                    return BaseClassTypeHandler.Current;
                else
                    return ClassDefine.GetByID(HandleClass_ID, true).GetSingleton(true) as IClassTypeHandler;
            }
        }
        #endregion
        #region 替代性属性IObjectByID<int>
        /// <summary>
        /// No and Name both read and write ClassType_Name, so assigning either one changes the
        /// other.
        /// </summary>
        public override string No
        {
            get
            {
                return ClassType_Name;
            }
            set
            {
                ClassType_Name = value;
            }
        }
        public override string Name
        {
            get
            {
                return ClassType_Name;
            }
            set
            {
                ClassType_Name = value;
            }
        }
        public string Title
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
        /// <summary>
        /// Calls Provider.Refresh first so the index reflects the newest rows. Definitions with an
        /// empty InterfaceName are left out of the index.
        /// </summary>
        private static void CreateClassTypeList()
        {
            Provider.Refresh();
            classTypeList = new Dictionary<string, List<ClassTypeDefine>>();
            foreach (ClassTypeDefine ctd in Provider.Values)
            {
                if (!String.IsNullOrEmpty(ctd.InterfaceName))
                {
                    var name = ctd.InterfaceName;
                    // Strips generic arguments so that "IFoo<T>" and "IFoo" share the key "IFoo",
                    // which matches the name DoGetClassType derives from a CLR type.
                    if (ctd.InterfaceName.IndexOf('<') >= 0)
                        name = ctd.InterfaceName.Substring(0, ctd.InterfaceName.IndexOf('<'));
                    List<ClassTypeDefine> l;
                    if (!classTypeList.TryGetValue(name, out l))
                    {
                        l = new List<ClassTypeDefine>(1);
                        classTypeList.Add(name, l);
                    }
                    l.Add(ctd);
                }
            }
        }
        /// <summary>
        /// Builds the index lazily on the first call, and nothing here rebuilds it afterwards. A
        /// generic CLR name such as "IFoo`1" is cut at the backtick to "IFoo" before the lookup.
        /// </summary>
        private static ClassTypeDefine DoGetClassType(Type type)
        {
            if (classTypeList == null)
            {
                CreateClassTypeList();
            }
            string defineName;
            if (type.IsGenericType)
                defineName = type.Name.Substring(0, type.Name.IndexOf("`"));
            else
                defineName = type.Name;
            List<ClassTypeDefine> list = null;
            classTypeList.TryGetValue(defineName, out list);
            if (list == null || list.Count == 0)
                return null;

            // The first definition in list order whose handler accepts the type wins, so the order
            // Provider enumerates in decides between candidates.
            foreach (ClassTypeDefine ctd in list)
            {
                if (ctd.Handler.IsType(ctd, type))
                    return ctd;
            }
            return null;
        }
        /// <summary>
        /// Enums are matched against the definition registered for System.Enum. A concrete class
        /// that is not generic, nested or abstract is checked for itself, every base type up to
        /// object, and then every interface. An interface is checked only through the interfaces it
        /// inherits, not itself. Structs and every other kind of type add nothing. One type can
        /// yield several entries, and the list passed in is returned.
        /// </summary>
        public static List<ClassDefineInfo> GetClassType(Type type, List<ClassDefineInfo> result)
        {
            if (type.IsEnum)
            {
                result.Add(new ClassDefineInfo(type, DoGetClassType(typeof(Enum))));
            }
            else if (type.IsClass && !type.IsGenericType && !type.IsNested && !type.IsAbstract)
            {
                Type t = type;
                while (t != null)
                {
                    ClassTypeDefine ctd = DoGetClassType(t);
                    if (ctd != null)
                        result.Add(new ClassDefineInfo(type, ctd));
                    t = t.BaseType;
                }
                foreach (Type inter in type.GetInterfaces())
                {
                    ClassTypeDefine ctd = DoGetClassType(inter);
                    if (ctd != null)
                        result.Add(new ClassDefineInfo(type, ctd));
                }
            }
            else if (type.IsInterface)
            {
                foreach (Type inter in type.GetInterfaces())
                {
                    ClassTypeDefine ctd = DoGetClassType(inter);
                    if (ctd != null)
                        result.Add(new ClassDefineInfo(type, ctd));
                }
            }
            return result;
        }
        /// <summary>
        /// ID is narrowed to sbyte before the enum cast, so the definition's own ID chooses its
        /// registered kind.
        /// </summary>
        public RegisterClassType RegisterType
        {
            get
            {
                return (RegisterClassType)(sbyte)ID;
            }
        }
        /// <summary>
        /// Expression kinds compile to expressions, reference-where, select and string-template
        /// kinds compile to templates, and every other kind, including unlisted ones, compiles to
        /// plain code.
        /// </summary>
        public TCodeType GetDefaultCodeType()
        {
            switch (RegisterType)
            {
                case RegisterClassType.ConstExpr:
                case RegisterClassType.RowExpr:
                case RegisterClassType.ContextExpr:
                    return TCodeType.Expression;
                case RegisterClassType.RefWhereExpr:
                case RegisterClassType.SelectExpr:
                case RegisterClassType.StringTemplate:
                    return TCodeType.Template;
                default:
                    return TCodeType.Code;
            }
        }
        /// <summary>
        /// The returned text is a string.Format pattern. The doubled braces produce literal braces,
        /// {1} is the class name, {6} the data type, {7} the context type, and {4} and {5} the code
        /// bodies. Value and any unknown code give an empty string.
        /// </summary>
        public string GetClassFmt()
        {
            switch (Expr_Code)
            {
                case ExprCode.Value:
                    return string.Empty;
                case ExprCode.Expr:
                    return @"
    /*
    Class_ID  = {0}
    ClassName ={1}
    Remark    ={2}
    DataType  ={6}
    Context   ={7}
    */
    public class {1} : BaseExpr<{6},{7}>
    {{
        public override {6} GetValue(object sender,{7} e)
        {4}

        {5}
    }}
";
                case ExprCode.Template:
                    return @"
    /*
    Class_ID  = {0}
    ClassName ={1}
    Remark    ={2}
    DataType  ={6}
    Context   ={7}
    */
    public class {1} : BaseTemplate<{7}>
    {{
        protected override void DoTranslate(object sender,{7} e, TextWriter Response)
        {4}
        {5}
    }}
";
                default:
                    return string.Empty;
            }
        }

        #region Provider

        /// <summary>
        /// The collection calls DoLoadAll to fill or refresh its List.
        /// </summary>
        public static ModelObjectCollection<ClassTypeDefine> Provider =
            new ModelObjectCollection<ClassTypeDefine>(DoLoadAll, null);

        /// <summary>
        /// Takes the largest Timestamp held (for example 9 when entries carry 5 and 9) and passes
        /// it to the refresh SQL. Every returned row becomes a new object stored under its ID, and
        /// any previous object with that ID gets Clear first.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<ClassTypeDefine> collection)
        {
            long maxVer = 0;
            foreach (ClassTypeDefine child in collection.List.Values)
            {
                if (maxVer < child.Timestamp) maxVer = child.Timestamp;
            }
            using (TDataReader idr = new TDataReader(DBHelper.ExecuteReader(
                DBCacheService.GetConnnection(1, collection.Define.RelatedTables),
                collection.Define.GetRefreshSQL(),
                maxVer
                )))
            {
                ClassTypeDefine child, old;
                while (idr.Read())
                {
                    child = new ClassTypeDefine();
                    child.Load(idr);
                    if (collection.List.TryGetValue(child.ID, out old))
                        old.Clear();
                    collection.List[child.ID] = child;
                }
            }
        }
        private void Clear()
        {
        }

        #endregion
        /// <summary>
        /// 按编号获取对象，在不存在时产生异常
        /// </summary>
        /// <param name="ClassType_ID"></param>
        /// <returns></returns>
        public static new ClassTypeDefine GetByID(int ClassType_ID)
        {
            return Provider[ClassType_ID, true];
        }
        /// <summary>
        /// 按编号获取对象
        /// </summary>
        /// <param name="ClassType_ID"></param>
        /// <param name="checkExits">指定当对象不存在时是否产生异常</param>
        /// <returns></returns>
        public static ClassTypeDefine GetByID(int ClassType_ID, bool checkExits)
        {
            return Provider[ClassType_ID, checkExits];
        }
        /// <summary>
        /// Looks up by name through the Provider indexer, with checkExits deciding whether a
        /// missing name throws.
        /// </summary>
        public static ClassTypeDefine GetByName(string ClassTypeName, bool checkExits)
        {
            return Provider[ClassTypeName, checkExits];
        }
        /// <summary>
        /// ClassFmt is built by GetClassFmt rather than read from a column, so Expr_Code must be
        /// read before it.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["ClassType_ID"].AsInt;
            ClassType_Name = reader["ClassType_Name"].AsString;
            ClassType_Title = reader["ClassType_Title"].AsString;
            InterfaceName = reader["InterfaceName"].AsString;
            Expr_Code = (ExprCode)reader["Expr_Code"].AsSByte;
            DynamicDll_ID = reader["DynamicDll_ID"].AsInt;
            HandleClass_ID = reader["HandleClass_ID"].AsInt;
            ClassFmt = GetClassFmt();
            if (!String.IsNullOrEmpty(ClassFmt))
                RefFields = reader["RefFields"].AsString;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }
    }
}
