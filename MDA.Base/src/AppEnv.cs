/*
 * Holds the process-wide application environment: configuration, the current session and helpers
 * that load assemblies and create objects by class name. The environment is created lazily on
 * first read of Current, unless a subclass installs its own instance first. Session shortcuts such
 * as user, role, app, server and section all read the one SessionInfo set through SetSession.
 * Assemblies are resolved through a case-insensitive cache and the currently loaded assemblies.
 * Every GetInstance overload ends in the virtual GetInstance(bool, bool, Assembly, ...), so an
 * override there covers all object creation. A static state value, set by SetState and DisposeEnv,
 * tracks the lifecycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Threading;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Windows.Forms;


namespace Welroren.MDA.Base
{
    #region Class AppEnv

    public class AppEnv : IDisposable
    {
        public const int SystemUser_ID = 88;
        public const int SysUser_ID = 101;
        public const int SysRole_ID = 102;

        /// <summary>
        /// Protected so instances come only from Current or from subclasses; the configuration is
        /// stored as given.
        /// </summary>
        protected AppEnv(System.Configuration.Configuration config)
        {
            Config = config;
        }

        public static AppEnv Current
        {
            get
            {
                // The first read builds a default environment from the config file of the entry
                // assembly's location; a subclass can set its own instance through the protected
                // setter before this point.
                if (FCurrent == null)
                    FCurrent = new AppEnv(ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetEntryAssembly().Location));
                    return FCurrent;
            }
            protected set { FCurrent = value; }
        }
        protected static AppEnv FCurrent = null;

        public static bool IsDesigning
        {
            get { return isDesigning; }
            // ProviderService.SetDesigning is called on any change of value, true to false as well
            // as false to true, and only before the new value is stored; assigning the current
            // value calls nothing.
            set
            {
                if (isDesigning != value)
                    ProviderService.SetDesigning();
                isDesigning = value;
            }
        }
        /// <summary>
        /// Starts true, so the environment counts as design time until something sets IsDesigning
        /// to false.
        /// </summary>
        private static bool isDesigning = true;

        protected string basePath = string.Empty;

        private NameValueCollection saveServices;

        // 当前DBServer
        [Obsolete]
        public virtual DBServerInfo Server
        {
            // Like DBServer and Section below, this dereferences Session directly, so it throws
            // NullReferenceException when no session has been set.
            get { return Session.DBServer; }
        }

        public virtual DBServerInfo DBServer
        {
            get
            {
                return Session.DBServer;
            }
        }

        public virtual SectionDefine Section
        {
            get
            {
                return Session.Section;
            }
        }

        /// <summary>
        /// Empty virtual hooks for subclasses to override; the base class never calls them itself.
        /// </summary>
        public virtual void Init()
        {

        }

        public virtual void SysInit()
        {
        }

        public System.Configuration.Configuration Config
        { get; protected set; }

        [NonSerialized]
        protected bool FSysTraceMode = false;

        // 系统跟踪选项, 是以proc为单位的跟踪
        protected virtual bool IsTraceMode()
        {
            return FSysTraceMode;
        }

        [NonSerialized]
        protected int FKeepLiveTime = 0;

        /// <summary>
        /// 系统跟踪选项, 是以proc为单位的跟踪
        /// </summary>
        public bool SysTraceMode
        {
            get { return FSysTraceMode; }

            set
            {
                // When TMonitor.CanTrace is false, any assignment is silently ignored and the flag
                // keeps its previous value.
                if (!TMonitor.CanTrace)
                    return;

                if (FSysTraceMode != value)
                    FSysTraceMode = value;
            }
        }

        public virtual bool TraceMode
        {
            get
            {
                return IsTraceMode();
            }
            set
            {
                Session.TraceMode = value;
            }
        }

        [NonSerialized]
        protected SessionInfo session;
        public virtual SessionInfo Session
        {
            get
            {
                // Backed by s_Session, which is written only through the protected setter, by
                // subclasses or by SetSession.
                return s_Session;
            }
            protected set
            {
                s_Session = value;
            }
        }
        private SessionInfo s_Session;

        // 下面函数都是简写，为了和其它系统一致

        // 当前登录用户ID
        public int UserID
        {
            get
            {
                // Returns 0 when there is no session; App_ID, SessionID, UserNo, UserName and
                // RoleName have no such check and throw instead.
                if (Session != null)
                    return Session.UserID;
                else
                    return 0;
            }
        }

        // 当前App ID
        public int App_ID
        {
            get { return Session.App_ID; }
        }

        public Guid SessionID
        {
            get { return Session.SessionID; }
        }

        /// <summary>
        /// 获取当前登录用户代码
        /// </summary>
        public string UserNo
        {
            get
            {
                return Session.UserNo;
            }
        }

        /// <summary>
        /// 获取当前登录用户名
        /// </summary>
        public string UserName
        {
            get
            {
                return Session.UserName;
            }
        }

        /// <summary>
        /// 当前用户是角色序列
        /// </summary>
        public int RoleID
        {
            get
            {
                // Returns 0 when there is no session, the same fallback as UserID.
                if (Session != null)
                    return Session.RoleID;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 当前用户角色
        /// </summary>
        public string RoleName
        {
            get
            {
                return Session.RoleName;
            }
        }

        /// <summary>
        /// 当前系统的配置
        /// </summary>
        public virtual TOption Option
        {
            get
            {
                return TOption.Current;
            }
        }

        /// <summary>
        /// 创建AssemblyDefine中定义的实体
        /// </summary>
        /// <param name="init">是否对ISupportInit接口对象进行初始化</param>
        /// <param name="throwOnError">装配错误是否抛出异常</param>
        /// <param name="assembly">AssemblyDefine</param>
        /// <param name="className">类名</param>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public object GetInstance(bool init, bool throwOnError, AssemblyDefine assembly, string className, object[] args)
        {
            // The class name is prefixed with the definition's namespace and a dot; for example
            // NameSpace "A.B" and className "C" give "A.B.C".
            Assembly asssb = GetAssembly(assembly.AssemblyName);
            className = assembly.NameSpace + "." + className;
            return GetInstance(init, throwOnError, asssb, className, args);
        }

        /// <summary>
        /// 创建AssemblyDefine中定义的实体
        /// </summary>
        /// <param name="assembly">AssemblyDefine</param>
        /// <param name="className">类名</param>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public object GetInstance(AssemblyDefine assembly, string className, object[] args)
        {
            return GetInstance(true, true, assembly, className, args);
        }

        /// <summary>
        /// 创建Assemblies表中定ID, ClassName对
        /// </summary>
        /// <param name="assemblyID">AssemblyDefine ID</param>
        /// <param name="className">类名</param>
        /// <returns></returns>
        public object GetInstance(int assemblyID, string className)
        {
            // The full name built here goes through GetInstance(string), so it is parsed again by
            // TClassName into assembly and class parts.
            return GetInstance(AssemblyDefine.GetFullClassName(assemblyID, className));
        }

        /// <summary>
        /// 已经重载废弃
        /// </summary>
        public object InvokeFunc(string EntityName, string TypeCode, Dictionary<string, Object> Params, bool IsSych, ref TDataError error, FuncInvokeOption Options)
        {
            // IsSych true maps to AJAXTypeCode.None and false to AJAXTypeCode.Wait, always with a
            // delay of 0.
            return new MDFuncRunner(EntityName, TypeCode, Params, IsSych ? AJAXTypeCode.None : AJAXTypeCode.Wait, 0, Options).Run(ref error);
        }

        public object InvokeFunc(string EntityName, string TypeCode, Dictionary<string, object> Params, AJAXTypeCode AjaxType, int DelayMillisecond, ref TDataError error, FuncInvokeOption Options)
        {
            return new MDFuncRunner(EntityName, TypeCode, Params, AjaxType, DelayMillisecond, Options).Run(ref error);
        }

        public object InvokeFunc(string EntityName, string TypeCode, Dictionary<string, object> Params, AJAXTypeCode AjaxType, int DelayMillisecond, ref TDataError error)
        {
            // Same as the overload above, but with FuncInvokeOption.Default.
            return new MDFuncRunner(EntityName, TypeCode, Params, AjaxType, DelayMillisecond, FuncInvokeOption.Default).Run(ref error);
        }

        public object InvokeFunc(string FuncFullName, Dictionary<string, object> Params, AJAXTypeCode AjaxType, int DelayMillisecond, ref TDataError error, FuncInvokeOption Options)
        {
            // Takes one full function name instead of separate entity name and type code.
            return new MDFuncRunner(FuncFullName, Params, AjaxType, DelayMillisecond, Options).Run(ref error);
        }

        public MDEntityClient EnvEntity
        {
            get; protected set;
        }

        internal void SetSession(SessionInfo aSession)
        {
            // Internal, so code outside this assembly cannot replace the session this way.
            Session = aSession;
        }

        public void Dispose()
        {
            // DisposeEnv calls this on the current environment; subclasses release their resources
            // by overriding OnDispose.
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }


        // 当前Session保活参数数
        public virtual int KeepLiveTime
        {
            get { return FKeepLiveTime; }
        }

        // 提示信息
        private string hint = string.Empty;
        public virtual string Hint
        {
            get { return hint; }
            set { hint = value; }
        }

        /// <summary>
        /// Keys compare case-insensitively, so "Foo" and "foo" share one cache entry.
        /// </summary>
        protected Hashtable FAssemblies = new Hashtable(StringComparer.InvariantCultureIgnoreCase);

        // 装配
        // 该函数处理装配失败
        public Assembly GetAssembly(string name)
        {
            // 设计期
            if (!TUtility.IsRuntime)
                return TUtility.FindAssembly(name, true);

            // 运行期
            Assembly assembly = FAssemblies[name] as Assembly;
            if (assembly == null)
            {
                if (assembly == null)
                {
                    // Already loaded assemblies are matched case-insensitively by simple name
                    // first, so a loaded assembly is reused and is not loaded a second time.
                    Assembly[] asses = Thread.GetDomain().GetAssemblies();
                    for (int i = 0; i < asses.Length; i++)
                    {
                        if (string.Compare(asses[i].GetName().Name, name, true) == 0)
                        {
                            assembly = asses[i];
                            break;
                        }
                    }
                    if (assembly == null)
                        assembly = Assembly.Load(name);
                }

                if (FAssemblies[name] == null)
                {
                    // Only the write is locked; lookups read the table without the lock.
                    lock (FAssemblies.SyncRoot)
                    {
                        FAssemblies[name] = assembly;
                    }
                }
            }
            return assembly;
        }

        public static CommandLineParams CommandLineArgs { get;  protected set; }

        // 本函数处理递归引用和装配缺失
        protected virtual string GetAbsName(string shortName)
        {
            // Virtual hook; the base version returns the name unchanged.
            return shortName;
        }

        /// <summary>
        /// 获取类名对象
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public TClassName GetClassName(string className)
        {
            return TClassName.GetClassName(className);
        }

        /// <summary>
        /// 获取类全名对应的类型
        /// </summary>
        /// <param name="assemblyName">装配名</param>
        /// <param name="className">类名</param>
        /// <param name="throwOnError">类型不存在时是否抛出异常</param>
        /// <returns>完整的类名信息</returns>
        public virtual Type GetType(string assemblyName, string className, bool throwOnError)
        {
            Assembly assb = GetAssembly(assemblyName);
            // With throwOnError false, a missing type gives null, but GetAssembly can still throw
            // for a missing assembly.
            return assb.GetType(className, throwOnError);
        }

        /// <summary>
        /// 获取类全名对应的类型
        /// </summary>
        /// <param name="assemblyName">装配名</param>
        /// <param name="className">类名</param>
        /// <returns>完整的类名信息</returns>
        public Type GetType(string assemblyName, string className)
        {
            return GetType(assemblyName, className, true);
        }

        public Type GetType(string className, bool throwOnError)
        {
            // TClassName splits the name into an assembly name and a class name, and the assembly
            // is then resolved through GetAssembly.
            TClassName cn = GetClassName(className);
            return GetType(cn.AssemblyName, cn.ClassName, throwOnError);
        }

        public Type GetType(string className)
        {
            return GetType(className, true);
        }

        // 创建组件，负责装配
        // 设计类似于System.Type.CreateInstance()
        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="init">是否对ISupportInit接口的对象进行初始化</param>
        /// <param name="throwOnError">创建失败时是否抛出异常</param>
        /// <param name="assembly">装配</param>
        /// <param name="className">类名</param>
        /// <param name="args">对象创建时的构造参数</param>
        /// <returns>对象</returns>
        public virtual object GetInstance(bool init, bool throwOnError, Assembly assembly, string className, object[] args)
        {
            // Every other GetInstance overload ends in this method, so an override here changes
            // object creation for all of them.
            Object result = TUtility.CreateInstance(throwOnError, assembly, className, args);
            // Init runs only when init is true and the object implements ISupportInit; a null
            // result fails the is test and is returned without Init.
            if (init && (result is ISupportInit))
                ((ISupportInit)result).Init();
            return result;
        }


        /// <summary>
        /// 根据类型创建对象
        /// </summary>
        /// <param name="assembly">装配，可以有自己加载的装配创建，不需要对插件进行调用</param>
        /// <param name="className">类名</param>
        /// <param name="args">构造参数</param>
        /// <returns>创建的对象</returns>
        public object GetInstance(Assembly assembly, string className, object[] args)
        {
            return GetInstance(true, true, assembly, className, args);
        }

        /// <summary>
        /// 根据类型创建对象
        /// </summary>
        /// <param name="assembly">装配，可以有自己加载的装配创建，不需要对插件进行调用</param>
        /// <param name="className">类名</param>
        /// <returns>创建的对象</returns>
        public object GetInstance(Assembly assembly, string className)
        {
            return GetInstance(true, true, assembly, className, null);
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="init">是否对ISupportInit接口的对象进行初始化</param>
        /// <param name="throwOnError">创建失败时是否抛出异常</param>
        /// <param name="assemblyName">装配名字</param>
        /// <param name="className">类名</param>
        /// <param name="args">对象创建时的构造参数</param>
        /// <returns>对象</returns>
        public object GetInstance(bool init, bool throwOnError, string assemblyName, string className, object[] args)
        {
            Assembly assb = GetAssembly(assemblyName);
            return GetInstance(init, throwOnError, assb, className, args);
        }

        public object GetInstance(bool init, bool throwOnError, bool procName, string className, object[] args)
        {
            // Either branch parses the name with TClassName.GetClassName, the first through the
            // instance wrapper GetClassName.
            TClassName cn = (procName) ? GetClassName(className) : TClassName.GetClassName(className);
            return GetInstance(init, throwOnError, cn.AssemblyName, cn.ClassName, args);
        }

        /// <summary>
        /// 根据类型创建对象
        /// </summary>
        /// <param name="className">类名</param>
        /// <param name="args">构造参数</param>
        /// <returns>创建的对象</returns>
        public object GetInstance(string className, object[] args)
        {
            // Parses the name, throws on error and runs ISupportInit.Init on the new object.
            return GetInstance(true, true, true, className, args);
        }

        /// <summary>
        /// 根据类型创建对象
        /// </summary>
        /// <param name="className">类名</param>
        /// <returns>创建的对象</returns>
        public object GetInstance(string className)
        {
            return GetInstance(true, true, true, className, null);
        }

        public static void DisposeEnv()
        {
            // Reads the field rather than Current, so no environment is created just to be
            // disposed; the state becomes Stopping even when none existed.
            if (FCurrent != null)
            {
                FCurrent.Dispose();
            }
            SetState(AppEnvState.Stopping);
        }

        public static AppEnvState State
        {
            get { return _State; }
        }

        public static void SetState(AppEnvState aState)
        {
            // Any value is accepted and nothing is checked against the previous state.
            _State = aState;
        }

        private static AppEnvState _State;

        /// <summary>
        /// 获取环境变量
        /// </summary>
        /// <param name="PName">参数名</param>
        /// <returns></returns>
        public object GetValue(string PName)
        {
            // Lowercasing makes the match case-insensitive, so "User_ID" matches "user_id"; any
            // other name throws MDAException quoting the name as passed.
            string pname = PName.ToLower();
            switch (pname)
            {
                case "app_id":
                    // Reads AppDefine.Current.ID, not Session.App_ID.
                    return AppDefine.Current.ID;
                case "section_id":
                    return Section.ID;
                case "user_id":
                    return UserID;
            }
            throw new MDAException("不支持的环境名称 {0}", PName);
        }
    }

    #endregion
}
