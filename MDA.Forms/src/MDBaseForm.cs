/*
 * Base DevExpress form that ties a form definition to a shared entity client, builds plugins along
 * the definition's ancestor chain, and shows itself in one of several window styles. LoadDefine
 * comes first: BeforeLoadControl creates or reuses the entity, registers this form as an owner and
 * sets caption and icon, LoadFormControl is left to subclasses, and AfterLoadControl sets up the
 * bar manager. Init then raises Initing, reads the default table and bind source from the entity,
 * builds and activates plugins, and raises Inited. ShowForm opens the entity and chooses MDI,
 * modal or modeless display. On closing, the user is asked to save pending changes; Dispose tears
 * down the bar manager, plugins and wrappers, and disposes the entity only when its last owner
 * form leaves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class MDBaseForm : XtraForm, IBaseMDForm, ISupportPlugin<IBaseMDForm>, IExtendAsType, IStateUpdate, ISupportPool, IDisposable
    {
        /// <summary>
        /// Designer container; InitializeComponent here never assigns it, so the final dispose step
        /// only acts if something else fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region 私有变量区
        /// <summary>
        /// 窗体加载后，表示Form.First = true
        /// </summary>
        private bool isFirstShow = true;
        /// <summary>
        /// 当前元素定义
        /// </summary>
        private FormDefine define = null;
        /// <summary>
        /// 实体客户端
        /// </summary>
        private MDEntityClient entity;
        /// <summary>
        /// 外观包装
        /// </summary>
        private EditWrappers editWrappers;
        /// <summary>
        /// 当前单元
        /// </summary>
        private IUnit currentUnit = null;
        /// <summary>
        /// 主内容单元
        /// </summary>
        private IUnit mainLayout = null;
        #endregion
        /// <summary>
        /// 构造一个表单对象
        /// </summary>
        public MDBaseForm()
        {
            InitializeComponent();
            // Created at construction because BarManager, BuildPlugins, ActivatePlugins,
            // DeactivatePlugins and Dispose all index into it, even before any definition is
            // loaded.
            editWrappers = new EditWrappers();
        }
        /// <summary>
        /// 释放窗体占用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // On the finalizer path (disposing false) managed teardown is skipped and only the
            // base release runs.
            if (!disposing)
            {
                base.Dispose(disposing);
                return;
            }
            // BarManager is found through EditWrappers, so it must be disposed before the wrappers
            // are cleared; after the clear the lookup returns nothing.
            var barManager = BarManager as MDBarManager;
            if (barManager != null)
                barManager.Dispose();
            // Runs while the wrappers are still in the list, because deactivation walks them.
            DeactivatePlugins();
            if (EditWrappers != null)
            {
                // Every wrapper is cast to IDisposable and disposed, then the list is emptied.
                for (int i = 0; i < EditWrappers.Count; i++)
                {
                    ((IDisposable)EditWrappers[i]).Dispose();
                }
                EditWrappers.Clear();
            }
            // Events is the component's handler list; disposing it drops handlers registered
            // through it.
            if (Events != null)
                Events.Dispose();
            if (Entity != null)
            {
                // The entity can be shared by several forms; only the last owner disposes it. With
                // two forms on one entity, the first disposal leaves a count of 1 and keeps the
                // entity, and the second brings it to 0 and disposes it.
                Entity.OwnerForms.Remove(this);
                if (Entity.OwnerForms.Count == 0)
                    Entity.Dispose();
                // Cleared so any later access in this form sees no entity.
                Entity = null;
            }
            // disposing is always true at this point, because the false case returned earlier.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Turns ShowIcon off by default; BeforeLoadControl turns it back on when a definition is
        /// loaded. Wires Load to TBaseForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 317);
            this.Name = "MDBaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "TBaseForm";
            this.Load += new System.EventHandler(this.TBaseForm_Load);
            this.ResumeLayout(false);
        }
        #region 初始化加载
        /// <summary>
        /// 触发初始化
        /// </summary>
        protected virtual void OnInit()
        {
            // When no entity exists, defaultTable and defaultBindSource stay null, and the Text
            // suffix and query handling do nothing.
            if (Entity != null)
            {
                defaultTable = Entity.MTable;
                defaultBindSource = defaultTable.DefaultSource;
            }
        }
        /// <summary>
        /// 重载设置和设置标题
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Appends the querying suffix while the default table has a non-empty query. For
                // example, setting "订单" with an active QryInfo stores "订单-查询中", and the getter
                // returns that suffixed text.
                if ((defaultTable != null) && (defaultTable.QryInfo != null) && !defaultTable.QryInfo.IsEmpty())
                    base.Text = value + "-查询中";
                else
                    base.Text = value;
            }
        }
        /// <summary>
        /// OnInit之后执行此方法
        /// </summary>
        protected virtual void AfterInit()
        {
            // Plugins are built before they are activated; activation works on the sockets that
            // building filled.
            BuildPlugins();
            ActivatePlugins();
        }
        /// <summary>
        /// 是否将更改提交到数据库
        /// </summary>
        protected virtual bool IsAlarmUpdate
        {
            // When true, OnFormClosing checks the entity for unsaved changes; an override
            // returning false closes without the prompt.
            get { return true; }
        }

        /// <summary>
        /// Pool activity is mapped directly onto Visible: a pooled form counts as active while
        /// shown.
        /// </summary>
        bool ISupportPool.IsActive
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        /// <summary>
        /// Releasing from the pool fully disposes the form, which also releases its share of the
        /// entity.
        /// </summary>
        void ISupportPool.FreePool() { Dispose(); }
        #endregion
        #region 自定义事件
        /// <summary>
        /// The add and remove accessors are synchronized on the instance; Init raises through this
        /// field directly.
        /// </summary>
        private EventHandler initing;
        public event EventHandler Initing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.initing = (EventHandler)System.Delegate.Combine(this.initing, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.initing = (EventHandler)System.Delegate.Remove(this.initing, value);
            }
        }
        private EventHandler inited;
        public event EventHandler Inited
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.inited = (EventHandler)System.Delegate.Combine(this.inited, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.inited = (EventHandler)System.Delegate.Remove(this.inited, value);
            }
        }
        private EventHandler activeControlChanged;
        public event EventHandler ActiveControlChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.activeControlChanged = (EventHandler)System.Delegate.Combine(this.activeControlChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.activeControlChanged = (EventHandler)System.Delegate.Remove(this.activeControlChanged, value);
            }
        }
        #endregion
        #region 数据请求
        /// <summary>
        /// 将用于提示更新的对象设为共享
        /// </summary>
        private bool isShareEntity;
        /// <summary>
        /// Set in BeforeLoadControl and passed to ApplyUpdate when the form closes.
        /// </summary>
        protected bool IsShareEntity
        {
            get { return isShareEntity; }
            set { isShareEntity = value; }
        }
        /// <summary>
        /// 初始化请求参数
        /// </summary>
        protected object initObj;
        /// <summary>
        /// 解析处理请求参数
        /// </summary>
        /// <param name="obj">传入的参数</param>
        /// <returns>true-参数类型已被处理，false-参数类型无法被处理</returns>
        private bool OnProcQry(object obj)
        {
            //如果TableDataSource不为空
            if (defaultTable != null)
            {
                //如果初始的查询参数是WhereInfo
                TWhereInfo whereInfo = obj as TWhereInfo;
                //通过赋值，触发OnDelayQuery
                if (whereInfo != null)
                {
                    // A plain TWhereInfo replaces the query without touching the fixed conditions.
                    defaultTable.QryInfo = whereInfo;
                    return true;
                }
                //如果初始的查询条件是复合结构
                ComplexQryInfo cmpQry = obj as ComplexQryInfo;
                // For a complex query, the fixed part is merged into the existing FixQryInfo so
                // earlier fixed conditions are kept, and the variable part becomes the query.
                if (cmpQry != null)
                {
                    //审核过滤固定条件
                    defaultTable.FixQryInfo = TWhereInfo.Merge(defaultTable.FixQryInfo, cmpQry.FixQry);
                    //通过赋值，触发OnDelayQuery
                    defaultTable.QryInfo = cmpQry.Qry;
                    return true;
                }
            }
            // Returned when there is no default table or obj is neither query type (null
            // included), so InitDataFilter skips the requery.
            return false;
        }
        /// <summary>
        /// 缺省数据源
        /// </summary>
        protected MDTable defaultTable;
        /// <summary>
        /// Filled by OnInit from the default table and exposed through DefaultBindSource.
        /// </summary>
        protected TBindSource defaultBindSource;
        public TBindSource DefaultBindSource
        {
            get
            {
                return defaultBindSource;
            }
            set
            {
                // Assigns only on change and raises no notification.
                if (defaultBindSource != value)
                    defaultBindSource = value;
            }
        }
        #endregion
        #region 定义部分
        #region 定义加载之前
        /// <summary>
        /// 载入某类受定义所约束的单元控件
        /// </summary>
        /// <param name="define">定义单</param>
        public void LoadDefine(FormDefine define)
        {
            //加载窗体与定义的关联
            if (Define != define)
                Define=define;
            //窗体加载之前
            BeforeLoadControl();
            //控件系列化逻辑应用到窗体上
            LoadFormControl();
            //窗体加载之后
            AfterLoadControl();
        }
        /// <summary>
        /// 控件实例化之前触发非语言数据构建
        /// </summary>
        protected virtual void BeforeLoadControl()
        {
            // Without a definition nothing is built: the entity, owner registration, caption and
            // icon are left as they are.
            if (Define != null)
            {
                //通过序列化配置创建实体的数据结果; a form built over the entity of another form (AssignEntity) shares it
                IsShareEntity = Entity != null;
                // Sharing works only if AssignEntity ran before LoadDefine; otherwise a new entity
                // is built from Define.Entity.
                if (Entity == null)
                    Entity = MDEntityClient.Build(Define.Entity);
                //通过实体操作指向窗体的共性操作（这是RAD模式的基本标识）
                Entity.OwnerForms.Add(this);
                //构建窗体的标题属性
                Caption = Define.Form_Title;
                // Re-enables the icon that InitializeComponent turned off.
                this.ShowIcon = true;
                // The 32x32 icon is taken from the definition's Icon_ID.
                Icon = IconService.GetIcon(Define.Icon_ID, IconSizeCode.Size32x32);
            }
        }
        /// <summary>
        /// 窗体加载单元的数据
        /// </summary>
        protected virtual void LoadFormControl()
        {
        }
        /// <summary>
        /// 窗体实例化单元及数据之后触发视图选项和菜单的创建
        /// </summary>
        protected virtual void AfterLoadControl()
        {
            // Runs after controls load, since BarManager depends on the "<Form_Name>.BarManager"
            // wrapper being present.
            BarManagerService.Init(this);
        }
        #endregion
        #endregion
        #region 窗体显示
        /// <summary>
        /// 表单显示处理
        /// </summary>
        /// <returns>true-成功,false-失败</returns>
        public virtual bool ShowForm()
        {
            // Maps the definition's open style to a display style: Modal and ModalDialog go to
            // Modal, MDIChild and NonMDIChild go to Content (MDI display), ModalLess goes to
            // Modaless, and anything else goes to Content. define must already be set.
            switch (define.OpenStyle_Code)
            {
                case FormOpenStyle.Modal:
                case FormOpenStyle.ModalDialog:
                    return ShowForm(TFormStyle.Modal);
                case FormOpenStyle.MDIChild:
                case FormOpenStyle.NonMDIChild:
                    return ShowForm(TFormStyle.Content);
                case FormOpenStyle.ModalLess:
                    return ShowForm(TFormStyle.Modaless);
                default:
                    return ShowForm(TFormStyle.Content);
            }
        }
        /// <summary>
        /// 已Form.MdiParent为Welroren.MDA.Base.IBaseMDForm.Instance方式打开表单
        /// </summary>
        /// <returns>true-成功,false-失败</returns>
        public virtual bool ShowMdi()
        {
            // The form is parented to the workbench main form; the method returns true as soon as
            // Show is called.
            this.MdiParent = WorkbenchService.MainForm;
            this.Show();
            return true;
        }
        /// <summary>
        /// 模态窗口，一般在内部开启了事物
        /// </summary>
        /// <returns>true-OK,false-Cancel</returns>
        public virtual bool ShowModal()
        {
            // With a manual start position, the form keeps whatever Location it already has.
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            DialogResult windowResult = DialogResult.None;
            // An explicit Owner wins. If this form has the same Form_ID as the active MD form, the
            // dialog is owned by the workbench's active MDI child; otherwise it is owned by the
            // active MD form.
            if (Owner != null)
                windowResult = ShowDialog();
            else if (define.Form_ID == WorkbenchService.ActiveMDForm.Define.Form_ID)
                windowResult = ShowDialog(((IBaseMDForm)(WorkbenchService.Workbench)).AsForm.ActiveMdiChild);
            else
                windowResult = ShowDialog(WorkbenchService.ActiveMDForm.AsForm);
            // Only OK counts as success; Cancel, None and every other result return false.
            if (windowResult == DialogResult.OK)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 以非模态对话框的方式显示
        /// </summary>
        /// <returns>true-成功,false-失败</returns>
        public virtual bool ShowModaless()
        {
            // The modeless window stays above other windows, and the call returns true immediately
            // after Show.
            TopMost = true;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Show();
            return true;
        }
        /// <summary>
        /// 方式显示窗口
        /// </summary>
        /// <param name="style">表单显示方式(默认Content)</param>
        public virtual bool ShowForm(TFormStyle style)
        {
            bool b = true;
            // The entity is opened only outside the designer; if Open fails, nothing is shown and
            // false is returned.
            if (!DesignMode)
                b = Entity.Open();
            if (!b)
                return b;
            // Each listed style returns straight from its show method.
            switch (style)
            {
                case TFormStyle.Content:
                    return ShowMdi();
                case TFormStyle.Modal:
                    return ShowModal();
                case TFormStyle.Modaless:
                    return ShowModaless();
            }
            // Reached only for a style value not listed above; an already visible form is brought
            // to the front.
            if (this.Visible)
                this.Activate();
            return b;
        }
        /// <summary>
        /// 方式显示窗口
        /// </summary>
        /// <param name="obj">表单记录(Empty-非Add模式)</param>
        /// <param name="style">表单显示方式(默认Content)</param>
        public virtual bool ShowForm(TFormStyle style, object obj)
        {
            // The filter, and any requery, is applied before the entity opens and the form
            // appears.
            InitDataFilter(obj);
            return ShowForm(style);
        }
        #region 获取和设置窗口标题
        /// <summary>
        /// 获取应用窗口标题
        /// </summary>
        /// <returns></returns>
        protected virtual string GetCaption()
        {
            // Returns the stored Text, including any querying suffix.
            return this.Text;
        }
        /// <summary>
        /// 设置应用窗口标题
        /// </summary>
        /// <param name="value"></param>
        protected virtual void SetCaption(string value)
        {
            // Goes through the Text override, so the querying suffix may be added.
            this.Text = value;
        }
        #endregion
        #endregion
        
        #region 插件部分
        #region 插件批量处理
        /// <summary>
        /// 构建表单继承树中的各级的插件及绑定的按钮插件
        /// </summary>
        public void BuildPlugins()
        {
            //创建表单窗体里实现的插件
            FormDefine currentDefine = Define;
            // The chain is collected from the form's own definition up through each Ancestor until
            // null.
            List<FormDefine> ancestors = new List<FormDefine>();
            while (currentDefine != null)
            {
                ancestors.Add(currentDefine);
                currentDefine = currentDefine.Ancestor;
            }
            // Building runs from the oldest ancestor down to the form's own definition. For C → B
            // → A, the list is [C, B, A] and building runs A, then B, then C, so the most derived
            // definition is applied last.
            for (int i = ancestors.Count - 1; i >= 0; i--)
            {
                PluginSocket<IBaseMDForm>.Build(this, ancestors[i], ref plugins, true);
            }
            // Wrapper plugins are built after the form's own plugins; null entries are skipped.
            for (int i = 0; i < EditWrappers.Count; i++)
            {
                var ui = EditWrappers[i];
                if (ui != null)
                    ui.BuildPlugins();
            }
            //创建和绑定表单的锚定器中的按钮部件
            BarManagerService.CreatePlugin(this);
        }
        /// <summary>
        /// 创建工具条里的插件
        /// </summary>
        /// <param name="linksInfo"></param>
        public void CreateBarItemPlugin(LinksInfo linksInfo)
        {
            // Only links whose item is an MDDropDownBarItem get plugins built; other links are
            // ignored. The load and unload methods below follow the same filter.
            MDDropDownBarItem bar;
            foreach (LinkPersistInfo link in linksInfo)
            {
                bar = link.Item as MDDropDownBarItem;
                if (bar != null)
                {
                    bar.BuildPlugins();
                }
            }
        }
        /// <summary>
        /// 装载工具条里的插件
        /// </summary>
        /// <param name="linksInfo"></param>
        public void LoadBarItemPlugin(LinksInfo linksInfo)
        {
            MDDropDownBarItem bar;
            foreach (LinkPersistInfo link in linksInfo)
            {
                bar = link.Item as MDDropDownBarItem;
                if (bar != null)
                {
                    bar.ActivatePlugins();
                }
            }
        }
        /// <summary>
        /// Deactivates the plugins of drop-down items, the counterpart of LoadBarItemPlugin.
        /// </summary>
        public void UnLoadBarItemPlugin(LinksInfo linksInfo)
        {
            MDDropDownBarItem bar;
            foreach (LinkPersistInfo link in linksInfo)
            {
                bar = link.Item as MDDropDownBarItem;
                if (bar != null)
                {
                    bar.DeactivatePlugins();
                }
            }
        }
        /// <summary>
        /// 增加一个动态创建的插件，以适应动态扩展的功能
        /// </summary>
        /// <param name="SeqNo">插件执行的顺序</param>
        /// <param name="instance">插件实体</param>
        public void AddPlugin(int SeqNo, IPlugin<IBaseMDForm> instance)
        {
            // Uses the Plugins property, so the socket is created on first use, and defaults to
            // ReplaceCode.
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.ReplaceCode);
        }
        /// <summary>
        /// 增加一个动态创建的插件，以适应动态扩展的功能
        /// </summary>
        /// <param name="SeqNo">插件执行的顺序</param>
        /// <param name="instance">插件实体</param>
        /// <param name="AppendCode">继续或替代原有的处理</param>
        public void AddPlugin(int SeqNo, IPlugin<IBaseMDForm> instance, PluginSocketReplaceCode AppendCode)
        {
            // Lets the caller choose whether the plugin continues or replaces existing handling.
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }
        /// <summary>
        /// 激活所有的插件
        /// </summary>
        public void ActivatePlugins()
        {
            // Activation order: the form socket, then wrappers in list order, then bar manager
            // items that implement IBarItem, then the bar manager service.
            if (plugins != null)
                plugins.Activate();
            //遍历编辑外观
            for (int j = 0; j < EditWrappers.Count; j++)
            {
                var ei = EditWrappers[j];
                if (ei != null)
                {
                    ei.ActivatePlugins();
                }
            }
            // When there is no MDBarManager, the item loop's condition fails at once and no items
            // are touched.
            var barManagerService = BarManager as MDBarManager;
            for (int j = 0; barManagerService != null && j < barManagerService.Items.Count; j++)
            {
                var barItem = barManagerService.Items[j] as IBarItem;
                if (barItem != null)
                {
                    barItem.ActivatePlugins();
                }
            }
            BarManagerService.LoadPlugin(this);
        }
        /// <summary>
        /// 注销所有的插件
        /// </summary>
        public void DeactivatePlugins()
        {
            // Wrappers are deactivated in the reverse of activation order.
            for (int j = EditWrappers.Count - 1; j >= 0; j--)
            {
                var ei = EditWrappers[j];
                if (ei != null)
                {
                    ei.DeactivatePlugins();
                }
            }
            if (plugins != null)
            {
                // The socket is disposed and nulled, so a later Plugins access creates a fresh
                // empty one.
                plugins.Dispose();
                plugins = null;
            }
            BarManagerService.UnLoadPlugin(this);
        }
        /// <summary>
        /// 获取指定类型的插件实例
        /// </summary>
        /// <param name="aType">插件类型</param>
        /// <param name="NeedExists">true:如果没有指定的插件，则引发异常；false:返回一个null值</param>
        /// <returns></returns>
        public object AsType(Type aType, bool NeedExists)
        {
            // The lookup is delegated to the plugin socket by type; NeedExists decides between
            // throwing and returning null.
            return PluginSocket<IBaseMDForm>.AsType(this, aType, NeedExists);
        }

        #endregion
        /// <summary>
        /// 应用窗体插件
        /// </summary>
        [NonSerialized]
        private PluginSocket<IBaseMDForm> plugins;
        /// <summary>
        /// 获取默认插件插座
        /// </summary>
        public PluginSocket<IBaseMDForm> Plugins
        {
            get
            {
                // Created lazily, so AddPlugin works before BuildPlugins has run.
                if (plugins == null)
                    plugins = new PluginSocket<IBaseMDForm>();
                return plugins;
            }
        }
        /// <summary>
        /// 如果是第一次调用，则弹出数据初始化对话框
        /// </summary>
        private void TBaseForm_Load(object sender, EventArgs e)
        {
            // FirstLoad runs once per instance and never in the designer.
            if (isFirstShow && !DesignMode)
            {
                isFirstShow = false;
                FirstLoad();
            }
        }
        /// <summary>
        /// 第一次载入窗体的处理
        /// </summary>
        protected virtual void FirstLoad()
        {
            // Applies the default saved form view for this form.
            FormviewService.LoadDefault(this);
        }

        /// <summary>
        /// 当窗体关闭时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Base handlers run first. If a prompt is wanted and the entity has pending updates:
            // Yes applies them and cancels the close if applying fails, No discards them, and
            // Cancel keeps the form open.
            base.OnFormClosing(e);
            //外部不可见表示非表单数据逻辑的结果（需要判定是否是表单更新而外部启动的对象）
            if (IsAlarmUpdate)
            {
                if ((Entity != null) && Entity.NeedApplyUpdate())
                {
                    DialogResult ret = MessageBox.Show("请确认是否保存所做的修改？", "询问", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (ret == DialogResult.Yes)
                    {
                        if (!Entity.ApplyUpdate(true, IsShareEntity))
                            e.Cancel = true;
                    }
                    else if (ret == DialogResult.No)
                        Entity.CancelUpdate();
                    else
                        e.Cancel = true;
                }
            }
        }
        #endregion
        #region IBaseMDForm成员
        /// <summary>
        /// 定义序列化配置单（这是RAD模式的一个基本配置文件序列化的绑定）
        /// </summary>
        public FormDefine Define
        {
            get
            {
                return define;
            }
            set
            {
                 // Plain assignment; nothing is reloaded until LoadDefine runs.
                 define=value;
            }
        }
        /// <summary>
        /// 实体客户端
        /// </summary>
        public MDEntityClient Entity
        {
            get { return entity; }
            // The setter is protected; outside callers use AssignEntity.
            protected set { entity = value; }
        }
        /// <summary>
        /// 表单被构建或者多表单时变更实体
        /// </summary>
        /// <param name="entity"></param>
        public void AssignEntity(MDEntityClient entity)
        {
            // Only stores the entity; it is added to OwnerForms later, in BeforeLoadControl.
            this.Entity = entity;
        }
        /// <summary>
        /// 区域工作条对象
        /// </summary>
        public IBarManager BarManager
        {
            get
            {
                // The wrapper key is the form name plus ".BarManager"; for Form_Name "Order" it is
                // "Order.BarManager". Returns null without a Define, when no wrapper is found, or
                // when the wrapped item is not an IBarManager.
                var edWrapper = this.Define == null ? null : EditWrappers[this.Define.Form_Name + ".BarManager", false];
                return edWrapper == null ? null : edWrapper.EditItem as IBarManager;
            }
        }
        /// <summary>
        /// 外观包装
        /// </summary>
        public EditWrappers EditWrappers
        {
            get
            {
                // The same list for the whole life of the form; Dispose clears it rather than
                // replacing it.
                return editWrappers;
            }
            private set
            {
                editWrappers = value;
            }
        }
        /// <summary>
        /// 反映表单窗体
        /// </summary>
        public virtual Form AsForm
        {
            get
            {
                // Virtual, so a subclass can expose a different Form.
                return this;
            }
        }
        /// <summary>
        /// 抽象WindowForm的Text属性
        /// </summary>
        public string Caption
        {
            get
            {
                // Both directions go through the virtual GetCaption and SetCaption.
                return GetCaption();
            }
            set
            {
                SetCaption(value);
            }
        }
        /// <summary>
        /// 判断是否有样式可用
        /// </summary>
        public bool HasFormat
        {
            get
            {
                // Without a definition there is no Form_ID to look up, so the answer is false.
                if (Define != null)
                    return FormviewService.HasFormat(Define.Form_ID);
                else return false;
            }
        }
        /// <summary>
        /// 当表单数据单元可用时触发
        /// </summary>
        public void Init()
        {
            // Initing handlers run before the default table is set, and Inited handlers run after
            // plugins are active.
            if (this.initing != null)
            {
                this.initing(this, EventArgs.Empty);
            }
            OnInit();
            AfterInit();
            if (this.inited != null)
            {
                this.inited(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 生成数据过滤的方法
        /// </summary>
        /// <param name="obj"></param>
        public virtual void InitDataFilter(object obj)
        {
            // The raw request is kept in initObj. The table is requeried only when OnProcQry
            // handled a known query type.
            initObj = obj;
            //对请求类型处理
            if (OnProcQry(obj) && (defaultTable != null))
                defaultTable.ReQuery();
        }
        /// <summary>
        /// 获取工具条子项
        /// </summary>
        /// <param name="BarName">工具条命令</param>
        /// <param name="NeedExists">true-没有时抛出异常，false-返回null(默认true)</param>
        /// <returns>工具条子项</returns>
        public IBarItem GetBarItem(string BarName, bool NeedExists)
        {
            IBarItem bm;
            // Bar items are looked up by name only through an MDBarManager; any other manager
            // gives null.
            MDBarManager barItems = BarManager as MDBarManager;
            if (barItems != null)
            {
                bm = barItems.Items[BarName] as IBarItem;
            }
            else
                bm = null;
            // With NeedExists, a missing item throws MDAException naming the definition and the
            // command; otherwise the result is null.
            if (bm == null && NeedExists)
                throw new MDAException("Form {0} does not has command name as {1}", Define, BarName);
            return bm;
        }
        /// <summary>
        /// 当前活动单元
        /// </summary>
        public IUnit CurrentUnit
        {
            get
            {
                return currentUnit;
            }
            set
            {
                // The stored unit changes only when the new unit has a wrapper with a bind source;
                // even when it does not, the control can still become ActiveControl.
                if (currentUnit != value)
                {
                    if (value != null && value.EditWrapper != null && value.EditWrapper.BindSource != null)
                    {
                        currentUnit = value;
                       WorkbenchService.ResetActiveControl(currentUnit);
                    }
                    var control = value as Control;
                    // Contains checks direct children only, so a unit nested in a container is
                    // neither activated nor announced.
                    if (this.Controls.Contains(control))
                    {
                        this.ActiveControl = control;
                        if (this.activeControlChanged != null)
                        {
                            // The unit itself is passed as the sender.
                            this.activeControlChanged(value, EventArgs.Empty);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 窗口的缺省单元
        /// </summary>
        public IUnit MainLayoutControl
        {
            get
            {
                return GetMainLayout();
            }
            set
            {
                // Only the first assignment takes effect; later ones are ignored while a main
                // layout is set.
                if (mainLayout == null)
                    SetMainLayout(value);
            }
        }
        /// <summary>
        /// 重载此方法，以返回不同窗口的主要布局
        /// </summary>
        /// <returns>主布局，默认为_mainLayout</returns>
        protected virtual IUnit GetMainLayout()
        {
            // The default layout is the field set by SetMainLayout, or null.
            return mainLayout;
        }
        /// <summary>
        /// 重载此方法，以设置不同窗口的主要布局
        /// </summary>
        /// <param name="value">主布局</param>
        protected virtual void SetMainLayout(IUnit value)
        {
            mainLayout = value;
        }

        /// <summary>
        /// 根据名字获取指定单元
        /// </summary>
        /// <param name="unitName">单元名称</param>
        public IUnit GetNativeUnit(string unitName)
        {
            // The name is trimmed and upper-cased, and GetControl compares names the same way, so
            // matching ignores case and surrounding spaces. A control that is not an IUnit gives
            // null.
            unitName = unitName.Trim().ToUpper();
            return GetControl(unitName, this) as IUnit;
        }
        /// <summary>
        /// 从指定的控件对象里查找指定名称的控件(包括子控件)
        /// </summary>
        /// <param name="name">控件名称</param>
        /// <param name="control">控件</param>
        /// <returns>找到名称相同的控件，没有找到则为空</returns>
        protected virtual Control GetControl(string name, Control control)
        {
            // Depth-first: an item's children are searched before the item itself, so a nested
            // control named "GRID" is found ahead of a container with the same name.
            foreach (Control item in control.Controls)
            {
                Control result = null;
                if ((item.Controls != null) && (item.Controls.Count > 0))
                {
                    result = GetControl(name, item);
                    if (result != null)
                        return result;
                }
                if (item.Name.Trim().ToUpper() == name)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        public bool CloseForm()
        {
            // Returns true even if OnFormClosing cancels the close.
            this.Close();
            return true;
        }
        /// <summary>
        /// 触发单元的更新
        /// </summary>
        public void UpdateState()
        {
            // Forwards the state update to every wrapped item that implements IStateUpdate.
            foreach (IEditWrapper item in EditWrappers)
            {
                if (item.EditItem is IStateUpdate)
                    (item.EditItem as IStateUpdate).UpdateState();
            }
        }
        /// <summary>
        /// 单元文本的更新
        /// </summary>
        public void UpdateText()
        {
            // Same forwarding as UpdateState, but for text.
            foreach (IEditWrapper item in EditWrappers)
            {
                if (item.EditItem is IStateUpdate)
                    (item.EditItem as IStateUpdate).UpdateText();
            }
        }

        #endregion
        /// <summary>
        /// 监听消息
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            // Only passes messages to the base window procedure.
            base.WndProc(ref msg);
        }
    }
}
