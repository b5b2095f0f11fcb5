/*
 * Describes a class registered in the metadata: Load fills the ID, assembly ID, class name, class
 * type and timestamp from a record. The owning AssemblyDefine is fetched lazily by Assembly_ID,
 * and it is not serialized. Type resolution checks a case-insensitive table of built-in type
 * keywords before asking the assembly, and instance and singleton creation are handed to the
 * assembly. The static GetByID maps a class ID to its assembly through a static dictionary that,
 * on a miss, is filled with every class of that assembly from the mdClass table, and then returns
 * the class from that assembly's Classes collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Data;
using System.Reflection;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 引擎类定义，用于动态加载类，一般实体或电子票的程序基础
    /// </summary>
    [Serializable]
    public class ClassDefine : BaseModalObject<int>
    {
        /// <summary>
        /// 类ID未定义
        /// </summary>
        public const int NullClassID = 0;

        #region 内部类型定义
        /// <summary>
        /// 类型支持
        /// </summary>
        public const int StringClassID = 201;
        public const int IntegerClassID = 202;
        public const int BoolClassID = 203;
        public const int DecimalClassID = 204;
        public const int ObjectClassID = 205;
        public const int CharClassID = 206;
        public const int ByteClassID = 207;
        public const int Int16ClassID = 208;
        public const int Int32ClassID = 209;
        public const int GuidClassID = 210;
        public const int DateTimeClassID = 211;

        /// <summary>
        /// 内建的类型定义
        /// </summary>
        private static Dictionary<string, Type> _PredefineTypes;
        #endregion

        private string m_ClassName;
        /// <summary>
        /// Not serialized; after deserialization the Assembly getter reloads it by Assembly_ID on
        /// first use.
        /// </summary>
        [NonSerialized]
        private AssemblyDefine _Assembly;

        private long m_Timestamp;

        /// <summary>
        /// 建立引用类
        /// </summary>
        public ClassDefine()
        { }

        /// <summary>
        /// 载入类
        /// </summary>
        /// <param name="reader"></param>
        public override void Load(IRecContext reader)
        {
            // Values are read by column name; Timestamp goes through the overriding property into
            // m_Timestamp, whereas the base class setter discards it.
            m_ID = reader["Class_ID"].AsInt;
            Assembly_ID = reader["Assembly_ID"].AsInt;
            m_ClassName = reader["ClassName"].AsString;
            ClassType_ID = reader["ClassType_ID"].AsInt;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        /// <summary>
        /// 框架内建此类的类型，而不通过反射实现的类型
        /// </summary>
        private static Dictionary<string, Type> PredefineTypes
        {
            get
            {
                // Filled on first access; keys compare ignoring case, so "Int", "INT" and "int"
                // all resolve to System.Int32.
                if (_PredefineTypes == null)
                {
                    _PredefineTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                    _PredefineTypes.Add("object", typeof(object));
                    _PredefineTypes.Add("DBNull", typeof(DBNull));
                    _PredefineTypes.Add("bool", typeof(bool));
                    _PredefineTypes.Add("char", typeof(char));
                    _PredefineTypes.Add("byte", typeof(byte));
                    _PredefineTypes.Add("sbyte", typeof(sbyte));
                    _PredefineTypes.Add("int", typeof(int));
                    _PredefineTypes.Add("uint", typeof(uint));
                    _PredefineTypes.Add("short", typeof(short));
                    _PredefineTypes.Add("ushort", typeof(ushort));
                    _PredefineTypes.Add("long", typeof(long));
                    _PredefineTypes.Add("ulong", typeof(ulong));
                    _PredefineTypes.Add("float", typeof(float));
                    _PredefineTypes.Add("double", typeof(double));
                    _PredefineTypes.Add("decimal", typeof(decimal));
                    _PredefineTypes.Add("DateTime", typeof(DateTime));
                    _PredefineTypes.Add("string", typeof(string));
                }
                return _PredefineTypes;
            }
        }

        /// <summary>
        /// 获取加载的类型
        /// </summary>
        /// <param name="needExists">若为真，则类及程序集必须存在才能成功加载</param>
        /// <returns></returns>
        public Type GetClassType(bool needExists)
        {
            // Names such as "string" or "DateTime" resolve from the built-in table without
            // touching the assembly, so needExists has no effect for them; any other name goes to
            // AssemblyDefine.GetClassType.
            Type type = null;

            //框架类型直接获取
            if (PredefineTypes.TryGetValue(this.ClassName, out type))
                return type;
            else
                return Assembly.GetClassType(ClassName, needExists);
        }

        /// <summary>
        /// 程序集 ID
        /// </summary>
        public int Assembly_ID { get; private set; }
        /// <summary>
        /// 类型 ID
        /// </summary>
        public int ClassType_ID { get; private set; }
        /// <summary>
        /// 类型 代码
        /// </summary>
        public RegisterClassType ClassType_Code { get { return (RegisterClassType)ClassType_ID; } }
        /// <summary>
        /// 类型的名称
        /// </summary>
        public string ClassName { get { return m_ClassName; } set { m_ClassName = value; } }
        /// <summary>
        /// 类名称，全名（有名字空间的）
        /// </summary>
        public string ClassFullName
        {
            get
            {
                // IndexOf > 0 treats a dot after the first character as a namespace: "Job.Task" is
                // returned as is, while "Task" in an assembly with namespace Welroren.MDA.Engine
                // becomes "Welroren.MDA.Engine.Task".
                if (ClassName.IndexOf('.') > 0)
                {//类含有名字空间
                    return ClassName;
                }
                else
                {
                    return Assembly.NameSpace + "." + ClassName;
                }
            }
        }

        /// <summary>
        /// 程序集
        /// </summary>
        public AssemblyDefine Assembly
        {
            get
            {
                // Cached after the first lookup, which passes true as the existence flag.
                if (_Assembly == null)
                    _Assembly = AssemblyDefine.GetByID(Assembly_ID, true);
                return _Assembly;
            }
        }
        /// <summary>
        /// 程序集的ID
        /// </summary>
        public override string No { get { return this.ClassName; } set { } }
        /// <summary>
        /// 程序集的名称
        /// </summary>
        public override string Name { get { return this.ClassName; } set { ClassName = value; } }
        /// <summary>
        /// 时间戳
        /// </summary>
        public override long Timestamp { get { return m_Timestamp; } set { m_Timestamp = value; } }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get { return null; } set { } }

        /// <summary>
        /// 根据程序集定义和类的类型，获取相应的类名称
        /// </summary>
        /// <param name="ass"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetClassName(AssemblyDefine ass, Type type)
        {
            // The trailing dot makes the prefix match only whole namespace parts: with namespace
            // Welroren.MDA.Engine, type Welroren.MDA.Engine.Job.Task gives "Job.Task", while a
            // type outside that namespace gets "@" plus its full name.
            if (type.FullName.StartsWith(ass.NameSpace + "."))
                return type.FullName.Substring(ass.NameSpace.Length + 1);
            else
                return "@" + type.FullName;
        }

        /// <summary>
        /// 获取完全类名称，包括程序集的名称
        /// 如，类型名称 Welroren.MDA.Engine.Job.Task 和 程序集 MDA.Base
        /// 它的完全名称为  Welroren.MDA.Engine.Job.Task,MDA.Base
        /// </summary>
        /// <returns></returns>
        public string GetClassNameAndDll()
        {
            // The namespace-qualified ClassFullName is combined with the assembly by
            // AssemblyDefine.GetFullClassName.
            return Assembly.GetFullClassName(ClassFullName);
        }

        /// <summary>
        /// 根据类型获取其实例
        /// </summary>
        /// <param name="args">构催函数的参数</param>
        /// <param name="init">如果为真，调用后对象调用IInitable的Init方法</param>
        /// <param name="throwOnError">如果为真，出错的话抛出异常，否则返回NULL</param>
        /// <returns></returns>
        public object GetInstance(object[] args, bool init, bool throwOnError)
        {
            return Assembly.GetInstance(this, args, init, throwOnError);
        }

        /// <summary>
        /// 采用非参数模型建立实例
        /// </summary>
        /// <returns></returns>
        public object GetInstance()
        {
            // No constructor arguments, no Init call, and failures throw instead of returning
            // null.
            return Assembly.GetInstance(this, null, false, true);
        }

        /// <summary>
        /// 显示名称字段+ ID
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example assembly MDA.Base, class Job.Task, Assembly_ID 3 and ID 12 give
            // "MDA.Base/Job.Task(ID=3.12)"; reading Assembly may load the assembly definition.
            return string.Format("{0}/{1}(ID={2}.{3})", Assembly.Name, ClassName, Assembly_ID, ID);
        }

        #region ISupportIDNameTimestamp<int> 成员
        /// <summary>
        /// 太旧系统的组，用于显示单一组的时间戳，如多个，需要重载，返回值对于多个组无效
        /// </summary>
        public override int Group_ID { get { return Assembly_ID; } }

        /// <summary>
        /// 获取组件的单例实例（only deleget to Assembly.GetSingleton)
        /// 若其为单例类
        /// </summary>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public object GetSingleton(bool checkExits)
        {
            return Assembly.GetSingleton(this, checkExits);
        }
        #endregion
        
        #region 静态访问函数
        /// <summary>
        /// 根据ID获取被定义的程序集， 配置数据获取和建立内存数据库
        /// </summary>
        /// <param name="Class_ID"></param>
        /// <returns></returns>
        public static ClassDefine GetByID(int Class_ID)
        {
            // Passes true, so an ID whose assembly cannot be resolved throws MDAException.
            return GetByID(Class_ID, true);
        }
        /// <summary>
        /// 根据ID获取被定义的程序集， 配置数据获取和建立内存数据库
        /// </summary>
        /// <param name="Class_ID"></param>
        public static ClassDefine GetByID(int Class_ID, bool checkExits)
        {
            int Assembly_ID;
            // A known class ID skips the database entirely.
            if (!ClassID2AssemblyID.TryGetValue(Class_ID, out Assembly_ID))
            {
                TConnection Conn = DBCacheService.GetConnnection(1, "mdClass");
                // An assembly ID of 0 is treated below as not found.
                Assembly_ID = TConvert.ToInt(DBHelper.ExecuteScalar(Conn, "Select Assembly_ID from mdClass where Class_ID = {0}", Class_ID));
                //加载所有此程序集的类型
                if (Assembly_ID != 0)
                {
                    // One query maps every class of the same assembly, so later lookups of sibling
                    // classes hit the dictionary; an ID that gives 0 is never stored, so each
                    // later call for it queries again.
                    DataTable Tab = DBHelper.ExecuteTable(Conn, "Select Class_ID,Assembly_ID from mdClass where Assembly_ID = {0}", Assembly_ID);
                    foreach (DataRow row in Tab.Rows)
                        ClassID2AssemblyID[TConvert.ToInt(row[0])] = TConvert.ToInt(row[1]);
                }
            }
            //必须能够获取到
            AssemblyDefine Assembly = null;
            if (Assembly_ID != 0)
                Assembly = AssemblyDefine.GetByID(Assembly_ID, false);
            if (Assembly == null && checkExits)
                throw new MDAException("类（id={0}）不存在", Class_ID);

            // When checkExits is false and no assembly is found, the result is null.
            if (Assembly != null)
                return Assembly.Classes[Class_ID, checkExits];
            else
                return null;
        }

        /// <summary>
        /// 根据组件的名称和类名称，获取类
        /// </summary>
        /// <param name="AssemblyName">组件名称</param>
        /// <param name="ClassName">类名称</param>
        /// <param name="checkExits">的真，检验程序集是否存在</param>
        public static ClassDefine GetByName(string AssemblyName, string ClassName, bool checkExits)
        {
            // The same checkExits flag is passed to both lookups, and a missing assembly gives
            // null.
            AssemblyDefine Ass = AssemblyDefine.GetByName(AssemblyName, checkExits);
            if (Ass == null)
                return null;
            return Ass.Classes[ClassName, checkExits];
        }

        /// <summary>
        /// 保存类ID到程序集ID的映射
        /// </summary>
        private static Dictionary<int, int> ClassID2AssemblyID = new Dictionary<int, int>();
        #endregion

    }
}
