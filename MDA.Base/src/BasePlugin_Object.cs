/*
 * Gives a plugin an on/off switch while its host is kept as an untyped object, and declares
 * abstract bases that fix the host type by deriving from BasePlugin<T> with a given type. Setting
 * Active runs Activate or Deactivate only when the value changes, and those virtual methods are
 * what store the flag. Dispose deactivates an active plugin that still has a host and then drops
 * the host.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 宿主类型不定的插件基类，宿主存于 Hoster；派生类按宿主实现 IPlugin&lt;T&gt;
    /// </summary>
    public abstract class BasePlugin_Object : IDisposable
    {
        /// <summary>
        /// Written only by Activate and Deactivate, which the Active setter and Dispose call.
        /// </summary>
        protected bool _Active;

        protected BasePlugin_Object() { }

        protected BasePlugin_Object(object owner)
        {
            Hoster = owner;
        }

        public object Hoster { get; set; }

        public bool Active
        {
            get { return _Active; }
            set
            {
                // Assigning the current value does nothing, so setting true twice runs Activate
                // once.
                if (value != _Active)
                {
                    if (value)
                        Activate();
                    else
                        Deactivate();
                }
            }
        }

        /// <summary>
        /// An override must call this base method, or _Active stays false and Active keeps
        /// reporting the old state.
        /// </summary>
        protected virtual void Activate()
        {
            _Active = true;
        }

        protected virtual void Deactivate()
        {
            _Active = false;
        }

        public virtual void Dispose()
        {
            // A plugin without a Hoster is not deactivated, so in that case _Active stays true
            // after Dispose.
            if (_Active && Hoster != null)
                Deactivate();
            Hoster = null;
        }
    }

    /// <summary>
    /// Each typed base passes its owner to the BasePlugin&lt;T&gt; constructor and also offers a
    /// public parameterless constructor for creation before a host is known.
    /// </summary>
    public abstract class BasePlugin_Table : BasePlugin<MDTable>
    {
        public BasePlugin_Table() { }
        protected BasePlugin_Table(MDTable Owner) : base(Owner) { }
    }

    public abstract class BasePlugin_EntityClient : BasePlugin<MDEntityClient>
    {
        public BasePlugin_EntityClient() { }
        protected BasePlugin_EntityClient(MDEntityClient Owner) : base(Owner) { }
    }

    public abstract class BasePlugin_EntityServer : BasePlugin<MDEntityServer>
    {
        public BasePlugin_EntityServer() { }
        protected BasePlugin_EntityServer(MDEntityServer Owner) : base(Owner) { }
    }

    public abstract class BasePlugin_FunctionClient : BasePlugin<MDFunctionClient>
    {
        public BasePlugin_FunctionClient() { }
        protected BasePlugin_FunctionClient(MDFunctionClient Owner) : base(Owner) { }
    }

    public abstract class BasePlugin_FunctionAdapter : BasePlugin<MDFunctionAdapter>
    {
        public BasePlugin_FunctionAdapter() { }
        protected BasePlugin_FunctionAdapter(MDFunctionAdapter Owner) : base(Owner) { }
    }

    public abstract class BasePlugin_FieldAdapter : BasePlugin<MDFieldAdapter>
    {
        public BasePlugin_FieldAdapter() { }
        protected BasePlugin_FieldAdapter(MDFieldAdapter Owner) : base(Owner) { }
    }

    /// <summary>窗体插件</summary>
    public abstract class BasePlugin_Form : BasePlugin<IBaseMDForm>
    {
        public BasePlugin_Form() { }
        protected BasePlugin_Form(IBaseMDForm Owner) : base(Owner) { }
    }

    /// <summary>菜单项插件</summary>
    public abstract class BasePlugin_BarItem : BasePlugin<IBarItem>
    {
        public BasePlugin_BarItem() { }
        protected BasePlugin_BarItem(IBarItem Owner) : base(Owner) { }
    }

    /// <summary>编辑项（控件包装）插件</summary>
    public abstract class BasePlugin_IPresentItem : BasePlugin<IEditWrapper>
    {
        public BasePlugin_IPresentItem() { }
        protected BasePlugin_IPresentItem(IEditWrapper Owner) : base(Owner) { }
    }
}
