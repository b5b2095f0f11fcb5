/*
 * Provides the runtime side of plugins. A PluginSocket<T> keeps a host's plugins in a list sorted
 * by sequence number, activates them in that order, and deactivates and disposes them in reverse.
 * Generated socket classes derive from the abstract PluginSocket_ bases, and their OnLoadPlugins
 * adds the designed plugins; Build gets such a class from the host definition and runs it. Each
 * list entry is a PluginSocketInfo holding the sequence number, the instance and the replace
 * flags, and AddNew uses those flags to decide which existing plugins a new one displaces.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插座上登记的一个插件：执行顺序号、实例及替换方式
    /// </summary>
    public class PluginSocketInfo
    {
        /// <summary>
        /// 代码中直接加入的插件的默认顺序号
        /// </summary>
        public const int DefaultOrder = 0;

        public PluginSocketInfo(int seqNo, object instance, PluginSocketReplaceCode replaceCode)
        {
            SeqNo = seqNo;
            Instance = instance;
            ReplaceCode = replaceCode;
        }
        public int SeqNo { get; private set; }
        public object Instance { get; private set; }
        public PluginSocketReplaceCode ReplaceCode { get; private set; }
    }

    /// <summary>
    /// 插座类厂，插件程序集的 SocketProvider 按宿主ID登记
    /// </summary>
    public abstract class BaseSocketFactory
    {
        public abstract object Create(ISocketDefine host);
    }

    /// <summary>
    /// 插件插座：宿主的插件按顺序号排列，统一激活、注销；
    /// 生成的插座类（PluginSocket_*的子类）在 OnLoadPlugins 中把设计的插件加入宿主
    /// </summary>
    public class PluginSocket<T> : IDisposable
    {
        /// <summary>
        /// AddNew keeps this list in ascending SeqNo order; entries with equal numbers stay in the
        /// order they were added.
        /// </summary>
        private readonly List<PluginSocketInfo> m_Items = new List<PluginSocketInfo>();
        /// <summary>
        /// Activate sets this and Dispose clears it; while it is set, AddNew activates each new
        /// plugin at once.
        /// </summary>
        private bool m_Active;

        public PluginSocket() { }

        public PluginSocket(T owner)
        {
            Owner = owner;
        }

        public T Owner { get; set; }

        public int Count { get { return m_Items.Count; } }

        public bool IsActive { get { return m_Active; } }

        /// <summary>
        /// 加入插件：ToReplaceSameNo时同号的插件、非ToReplaceSameType时同号的可覆盖插件、ToReplaceSameType时同类型的插件被替换；
        /// 插座已激活时，新插件立即激活
        /// </summary>
        public void AddNew(int SeqNo, IPlugin<T> instance, PluginSocketReplaceCode AppendCode)
        {
            // Walks backwards, so RemoveAt does not shift entries that are still to be checked.
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                PluginSocketInfo item = m_Items[i];
                // An entry with the same number is replaced if the new plugin has ToReplaceSameNo,
                // or if the existing one has BeOverride and the new one lacks ToReplaceSameType.
                // For example, an existing entry at 10 with BeOverride is removed when a new
                // plugin with no flags is added at 10.
                bool replace = item.SeqNo == SeqNo && ((AppendCode & PluginSocketReplaceCode.ToReplaceSameNo) != 0 ||
                    ((item.ReplaceCode & PluginSocketReplaceCode.BeOverride) != 0 && (AppendCode & PluginSocketReplaceCode.ToReplaceSameType) == 0));
                // With ToReplaceSameType, any entry of exactly the same runtime type is replaced,
                // whatever its number; subclasses do not count.
                if (!replace && (AppendCode & PluginSocketReplaceCode.ToReplaceSameType) != 0)
                    replace = item.Instance.GetType() == instance.GetType();
                if (replace)
                {
                    m_Items.RemoveAt(i);
                    // A removed plugin is deactivated if it is active, then disposed.
                    Release((IPlugin<T>)item.Instance);
                }
            }
            int pos = m_Items.Count;
            // Moves back only past larger numbers, so the new entry lands after existing ones with
            // the same number. For example, adding 10 to 0, 10, 20 gives 0, 10, new 10, 20.
            while (pos > 0 && m_Items[pos - 1].SeqNo > SeqNo)
                pos--;
            // AppendCode is stored as the entry's own ReplaceCode, which later AddNew calls check
            // for BeOverride.
            m_Items.Insert(pos, new PluginSocketInfo(SeqNo, instance, AppendCode));
            if (m_Active)
                instance.Active = true;
        }

        /// <summary>
        /// 按顺序激活全部插件
        /// </summary>
        public void Activate()
        {
            m_Active = true;
            // Iterates over a copy, so a plugin that adds plugins while being activated does not
            // break the loop; plugins added that way are activated by AddNew, because m_Active is
            // already true.
            foreach (PluginSocketInfo item in m_Items.ToArray())
                ((IPlugin<T>)item.Instance).Active = true;
        }

        /// <summary>
        /// 逆序注销并释放全部插件
        /// </summary>
        public void Dispose()
        {
            m_Active = false;
            // Releases in reverse, the opposite of the activation order.
            for (int i = m_Items.Count - 1; i >= 0; i--)
                Release((IPlugin<T>)m_Items[i].Instance);
            m_Items.Clear();
        }

        private static void Release(IPlugin<T> plugin)
        {
            // Only an active plugin is switched off before Dispose.
            if (plugin.Active)
                plugin.Active = false;
            plugin.Dispose();
        }

        /// <summary>
        /// 第一个属于指定类型的插件
        /// </summary>
        public object Find(Type aType)
        {
            // Because the list is sorted, the match returned is the one with the lowest number.
            foreach (PluginSocketInfo item in m_Items)
                if (aType.IsInstanceOfType(item.Instance))
                    return item.Instance;
            return null;
        }

        /// <summary>
        /// 生成的插座类在此把设计的插件加入宿主
        /// </summary>
        protected virtual void OnLoadPlugins(T sender) { }

        /// <summary>
        /// 设计时调试：调试器已连接，且断点属于当前用户（0 为任何用户）
        /// </summary>
        protected bool CanDebug(int Debugger_ID)
        {
            return AppEnv.IsDesigning && System.Diagnostics.Debugger.IsAttached
                && (Debugger_ID == 0 || Debugger_ID == AppEnv.Current.UserID);
        }

        /// <summary>
        /// 按宿主定义取得插件程序集中登记的插座类，由它把插件加入宿主的插座
        /// </summary>
        public static void Build(T owner, ISocketDefine define, ref PluginSocket<T> socket, bool IsClient)
        {
            // The host definition creates the socket class; if the result is null or not a
            // PluginSocket<T>, Build returns and socket stays as passed.
            PluginSocket<T> loader = define.CreateSocketObject(IsClient) as PluginSocket<T>;
            if (loader == null)
                return;
            // The caller's socket is created when null, or gets the owner when it has none; an
            // existing owner is kept.
            if (socket == null)
                socket = new PluginSocket<T>(owner);
            else if (socket.Owner == null)
                socket.Owner = owner;
            // OnLoadPlugins runs on the loader, not on socket, and receives only the owner; Build
            // keeps no reference to the loader.
            loader.Owner = owner;
            loader.OnLoadPlugins(owner);
        }

        /// <summary>
        /// 宿主本身或其插件中属于指定类型的对象
        /// </summary>
        public static object AsType(T owner, Type aType, bool NeedExists)
        {
            // The owner itself is returned before any plugin when it already has the requested
            // type.
            if (aType.IsInstanceOfType(owner))
                return owner;
            // An owner that does not implement ISupportPlugin<T> has no plugins to search.
            ISupportPlugin<T> host = owner as ISupportPlugin<T>;
            object result = host == null ? null : host.Plugins.Find(aType);
            // With NeedExists set, a missing match throws MDAException naming the owner and the
            // type; otherwise null is returned.
            if (result == null && NeedExists)
                throw new MDAException("{0} 没有 {1} 类型的插件", owner, aType.Name);
            return result;
        }
    }

    #region 宿主插座的基类，生成的插座类由此派生
    /// <summary>
    /// Each base fixes T for one kind of host and makes HostName and OnLoadPlugins abstract, so a
    /// generated class must implement both; PluginCompiler writes HostName from the host
    /// definition's name.
    /// </summary>
    public abstract class PluginSocket_MDTable : PluginSocket<MDTable>
    {
        public abstract string HostName { get; }
        /// <summary>
        /// The abstract override replaces the empty virtual method, so derived classes cannot fall
        /// back to it.
        /// </summary>
        protected abstract override void OnLoadPlugins(MDTable sender);
    }

    public abstract class PluginSocket_MDField : PluginSocket<MDField>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDField sender);
    }

    public abstract class PluginSocket_MDEntityClient : PluginSocket<MDEntityClient>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDEntityClient sender);
    }

    public abstract class PluginSocket_MDFunctionClient : PluginSocket<MDFunctionClient>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDFunctionClient sender);
    }

    public abstract class PluginSocket_IBaseMDForm : PluginSocket<IBaseMDForm>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(IBaseMDForm sender);
    }

    public abstract class PluginSocket_IEditWrapper : PluginSocket<IEditWrapper>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(IEditWrapper sender);
    }

    public abstract class PluginSocket_MDFieldAdapter : PluginSocket<MDFieldAdapter>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDFieldAdapter sender);
    }

    public abstract class PluginSocket_MDTableAdapter : PluginSocket<MDTableAdapter>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDTableAdapter sender);
    }

    public abstract class PluginSocket_MDEntityServer : PluginSocket<MDEntityServer>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDEntityServer sender);
    }

    public abstract class PluginSocket_MDFunctionAdapter : PluginSocket<MDFunctionAdapter>
    {
        public abstract string HostName { get; }
        protected abstract override void OnLoadPlugins(MDFunctionAdapter sender);
    }
    #endregion
}
