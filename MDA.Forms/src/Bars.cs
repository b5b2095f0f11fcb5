/*
 * Shows a borderless, screen-centred box that fades in while a long task runs, and builds the main
 * menu bar, toolbar and pop-up bar from command definitions. The box starts fully transparent; a
 * 10 ms timer raises its opacity until it reaches 1, and closes the box once IsStop is set. As a
 * presenter, it is shown over the active form on each AsyncTimer call and hidden and detached from
 * its owner on start and end. Each bar builder's Build reuses the bar with its fixed name in the
 * manager, or makes one through the definition's Create. It then builds every child definition and
 * links the result onto that bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraBars;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms 
{
    /// <summary>
    /// 等待提示窗体
    /// </summary>
    public class WelcomeBox : System.Windows.Forms.Form,Welroren.MDA.Utils.IAsynExecPresent
    {
        #region 重定义

        public const int WM_ReLogin = 0x464;//重新登录

        #endregion

        #region Declarations
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays true until opacity first reaches 1; after that, ticks only check IsStop.
        /// </summary>
        private bool isFade = true;
        /// <summary>
        /// Set from outside to end the box; the next timer tick stops the timer and closes the
        /// form, even in the middle of a fade.
        /// </summary>
        public bool IsStop = false;
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeBox));
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.layout = new Welroren.MDA.Forms.MDLayoutControl();
            this.mdMarqueeProgressBar1 = new Welroren.MDA.Forms.MDMarqueeProgressBar();
            this.mdLayoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.mdLayoutControlItem1 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layout)).BeginInit();
            this.layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdMarqueeProgressBar1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 10;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // layout
            // 
            this.layout.Controls.Add(this.mdMarqueeProgressBar1);
            this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layout.Location = new System.Drawing.Point(0, 0);
            this.layout.Name = "layout";
            this.layout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AutoSize;
            this.layout.OptionsView.AllowHotTrack = true;
            this.layout.OptionsView.HighlightDisabledItem = true;
            this.layout.OptionsView.HighlightFocusedItem = true;
            this.layout.Root = this.mdLayoutControlGroup1;
            this.layout.Size = new System.Drawing.Size(526, 260);
            this.layout.TabIndex = 0;
            this.layout.Text = "mdLayoutControl1";
            // 
            // mdMarqueeProgressBar1
            // 
            this.mdMarqueeProgressBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.mdMarqueeProgressBar1.EditValue = 0;
            this.mdMarqueeProgressBar1.Location = new System.Drawing.Point(0, 211);
            this.mdMarqueeProgressBar1.Name = "mdMarqueeProgressBar1";
            this.mdMarqueeProgressBar1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.mdMarqueeProgressBar1.Properties.EndColor = System.Drawing.Color.Black;
            this.mdMarqueeProgressBar1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.mdMarqueeProgressBar1.Properties.StartColor = System.Drawing.Color.DimGray;
            this.mdMarqueeProgressBar1.Size = new System.Drawing.Size(526, 14);
            this.mdMarqueeProgressBar1.StyleController = this.layout;
            this.mdMarqueeProgressBar1.TabIndex = 4;
            // 
            // mdLayoutControlGroup1
            // 
            this.mdLayoutControlGroup1.BackgroundImageVisible = true;
            this.mdLayoutControlGroup1.BackImageName = "";
            this.mdLayoutControlGroup1.CustomizationFormText = "Root";
            this.mdLayoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.mdLayoutControlGroup1.GroupBordersVisible = false;
            this.mdLayoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.mdLayoutControlItem1,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.mdLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlGroup1.Name = "Root";
            this.mdLayoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlGroup1.Size = new System.Drawing.Size(526, 260);
            this.mdLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlGroup1.Text = "Root";
            this.mdLayoutControlGroup1.TextVisible = false;
            // 
            // mdLayoutControlItem1
            // 
            this.mdLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem1.Control = this.mdMarqueeProgressBar1;
            this.mdLayoutControlItem1.CustomizationFormText = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Location = new System.Drawing.Point(0, 211);
            this.mdLayoutControlItem1.MinSize = new System.Drawing.Size(50, 4);
            this.mdLayoutControlItem1.Name = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem1.Size = new System.Drawing.Size(526, 14);
            this.mdLayoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.mdLayoutControlItem1.Text = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.mdLayoutControlItem1.TextToControlDistance = 0;
            this.mdLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.emptySpaceItem1.Size = new System.Drawing.Size(526, 211);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 225);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(526, 35);
            this.emptySpaceItem2.Text = "emptySpaceItem2";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // WelcomeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(526, 260);
            this.Controls.Add(this.layout);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WelcomeBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.layout)).EndInit();
            this.layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mdMarqueeProgressBar1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructors

        public WelcomeBox()
        {
            // Set before InitializeComponent so the form can never first paint at full opacity.
            Opacity = 0;
            InitializeComponent();

            // The path is built from the install path; if the image file is missing, FromFile
            // throws and construction fails.
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(PathService.InstallPath + "\\Client\\images\\Welcome_bg.png"))
                this.BackgroundImage = new System.Drawing.Bitmap(img);

            // With UseDefaultLookAndFeel off, the bar uses its own Flat style instead of the
            // application-wide look and feel, so the DimGray-to-Black colours below show as set.
            mdMarqueeProgressBar1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            mdMarqueeProgressBar1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;

            mdMarqueeProgressBar1.Properties.EndColor = System.Drawing.Color.Black;
            mdMarqueeProgressBar1.Properties.StartColor = System.Drawing.Color.DimGray;


            // The layout customization form is turned off only at run time, so the designer can
            // still customize the layout.
            if (!this.DesignMode && TUtility.IsRuntime)
                layout.Implementor.EnableCustomizationForm = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (isFade)
            {

                // For example, after 50 ticks opacity is about 0.5; the form's Opacity property
                // keeps the value within 0 to 1.
                Opacity = Opacity + 0.01;
                if (Opacity >= 1)
                    isFade = false;
            }
            // Checked on every tick, including during the fade, so a stop request can cut the fade
            // short.
            if (IsStop)
            {
                timer.Stop();
                this.Close();
            }
        }
        #endregion

        #region IAsynExecPresent 成员
        private MDLayoutControl layout;
        private MDLayoutControlGroup mdLayoutControlGroup1;
        private MDMarqueeProgressBar mdMarqueeProgressBar1;
        private MDLayoutControlItem mdLayoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private Timer timer;

        /// <summary>
        /// 启动前事务处理
        /// </summary>
        /// <param name="onCancel">根据上下文决定是否可以取消，委派一定不要为空</param>
        /// <returns>表现对象</returns>
        public Control AsyncInit(EventHandler onCancel,out Control[] excludeCtrls)
        {
            // The box hands back itself both as the presenting control and as the only excluded
            // control; onCancel is not used.
            excludeCtrls = new Control[1] { this };
            return this;
        }

        void  HideMe()
        {
            // Hiding first and then clearing Owner unties the box from the form it was last shown
            // over, so the next AsyncTimer can show it over whichever form is active then.
            this.Hide();
            this.Owner = null;

        }

        /// <summary>
        /// 触发辑对象进入活动状态并呈现
        /// </summary>
        /// <param name="hintInfo"></param>
        /// <param name="canCancle"></param>
        public void AsyncStart(string hintInfo, bool canCancle)
        {
            // Starting only hides the box; it becomes visible on the first AsyncTimer call.
            // hintInfo and canCancle have no effect here.
            HideMe();
        }

        void RefreshScreen()
        {
        }

        /// <summary>
        /// 被动作通知后撤消动作
        /// </summary>
        public void AsyncEnd()
        {
            HideMe();
            // RefreshScreen has an empty body, so ending does the same as starting: hide and
            // detach.
            RefreshScreen();
        }

        /// <summary>
        /// 异步执行时控制呈现对象更新
        /// </summary>
        /// <param name="canCancle"></param>
        public void AsyncTimer(bool canCancle)
        {
            // Form.ActiveForm can be null when no application form is active; Show then opens the
            // box with no owner.
            if (this.Visible) return;
            this.Show(Form.ActiveForm);
        }

        #endregion

        public static int Start_PrevHandle = 0;

        
    }

    /// <summary>
    /// 系统命令条
    /// </summary>
    public class MDBar : Bar, IBar
    {
        #region 声明

        /// <summary>
        /// The plugin socket is kept out of serialization, so a deserialized bar starts with no
        /// plugins until Plugins or BuildPlugins creates them again.
        /// </summary>
        [NonSerialized]
        PluginSocket<IBarItem> FPlugins;
        
        #endregion

        #region 构造函数

        public MDBar(MDBarManager manger) : base(manger) { }

        /// <summary>
        /// 命令条的构造函数
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>

        public MDBar(MDBarManager manager, CommandDefine define)
            : this(manager)
        {
            // Owner is copied from the manager once, at construction; a later change to the
            // manager's Owner does not reach this bar.
            this.Owner = manager.Owner;
            this.Define = define;
        }
        #endregion

        #region 成员属性

        private IBaseMDForm FOwner;
        private CommandDefine FDefine;
        /// <summary>
        /// 命令宿主
        /// </summary>
        public IBaseMDForm Owner
        {
            get { return FOwner; }
            set { FOwner = value; }
        }

        /// <summary>
        /// 命令定义
        /// </summary>
        public CommandDefine Define
        {
            get { return FDefine; }
            set { FDefine = value; }

        }
        #endregion

        #region 成员方法

        /// <summary>
        /// 建立命令条插件
        /// </summary>
        public void BuildPlugins()
        {

            // A bar made without a definition has no command type to read plugins from, so nothing
            // is built.
            if (Define == null) return;
            System.Collections.Generic.List<CommandTypeDefine> ct = Define.CommandType.GetAncestorList();

            // The ancestor list is walked from its last entry to its first. Each Build call gets
            // FPlugins by ref, so it can create the socket or add to the one already there.
            for (int i = ct.Count - 1; i >= 0; i--)
            {
                PluginSocket<IBarItem>.Build(this, ct[i], ref  FPlugins, true);
            }
        }

       

        /// <summary>
        /// 激活插件
        /// </summary>
        public void ActivatePlugins()
        {
            // Nothing happens until BuildPlugins, AddPlugin or the Plugins property has created
            // the socket.
            if (FPlugins != null)
                FPlugins.Activate();
        }

        /// <summary>
        /// 撤消插件
        /// </summary>
        public void DeactivatePlugins()
        {
            if (FPlugins != null)
            {
                // After disposal the field is cleared, so the next Plugins access starts a fresh,
                // empty socket.
                FPlugins.Dispose();
                FPlugins = null;
            }
        }


        /// <summary>
        /// 以追加的方式增加一个插件序列，默认是使用末尾追加替换方式如果需要人为指定序号，则可以指定SeqNo。
        /// </summary>
        /// <param name="SeqNo">指定待增加插件序列的唯一编号</param>
        /// <param name="instance">插件实例</param>
        public void AddPlugin(int SeqNo, IPlugin<IBarItem> instance)
        {
            // This overload always passes LastestInsert as the replace code.
            this.Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.LastestInsert);
        }

        /// <summary>
        /// 以追加的方式增加一个插件序列，如果需要人为指定序号，则可以指定SeqNo。
        /// </summary>
        /// <param name="SeqNo">指定待增加插件序列的唯一编号</param>
        ///<param name="instance">插件实例</param>
        /// <param name="AppendCode">追加插件时后续代码对当前传入的插件的处理方法</param>
        public void AddPlugin(int SeqNo, IPlugin<IBarItem> instance, PluginSocketReplaceCode AppendCode)
        {
            this.Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        /// <summary>
        /// 访问命令条的子插件接口类型
        /// </summary>
        /// <param name="aType">接口类型</param>
        /// <param name="NeedExists">是否需要存在</param>
        /// <returns>保存实现接口的首个实例</returns>
        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<IBarItem>.AsType(this, aType, NeedExists);
        }


        /// <summary>
        /// 插件容器
        /// </summary>
        public PluginSocket<IBarItem> Plugins
        {
            get
            {
                // The socket is made lazily, so AddPlugin works even before BuildPlugins has run.
                if (FPlugins == null)
                    FPlugins = new PluginSocket<IBarItem>(this);
                return FPlugins;
            }

        }
        #endregion

        #region 自定义事件

        /// <summary>
        /// 命令条可用性检查事件
        /// </summary>
        public  event EventHandler BarEnableCheck;
        #endregion 

        #region 见IBarItem接口

        /// <summary>
        /// 由框架触发的条可用性检查动作
        /// </summary>
        public void OnEnableCheck()
        {
            // Does nothing when no handler is attached; handlers receive this bar as sender and no
            // event data.
            if (BarEnableCheck != null)
                BarEnableCheck(this, EventArgs.Empty);
        }



        #endregion

        #region Dispose

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">指示是否由当前类的Dispose方法产生回收动作</param>
        protected override void Dispose(bool disposing)
        {
            // References to the owning form and the definition are dropped before the base bar is
            // disposed.
            Owner = null;
            Define = null;
            base.Dispose(disposing);
        }
        
        #endregion
    }

    /// <summary>
    /// 一级工具条创建类
    /// </summary>
    public class ToolBarBuilder : BaseCommandBuilder
    {
        /// <summary>
        /// 构造工具条
        /// </summary>
        /// <param name="manager">工具条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns>命令条</returns>
        
        public override IBarItem Build(IBarManager manager, CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            // An existing bar named "ToolBar" is reused, so building again adds links to one bar
            // instead of making a second one.
            MDBar Result = BarManagerService.GetBarByName("ToolBar", m);
            if (Result == null)
                Result = define.Builder.Create(manager, define) as MDBar;

            CommandDefineList UI_Children = define.GetChildren();
            // When there are no child definitions, or no MDBar was obtained, the caller gets null,
            // even if a bar was just created above.
            if (UI_Children == null || Result == null) return null;
            IBarItem child ;
            foreach (CommandDefine menu in UI_Children)
            {
                if (menu != null)
                {

                    // A non-zero LinkCommand_ID means this entry stands for another command. For
                    // example, an entry linking to a Save command builds Save with Save's own
                    // builder, while the separator and visibility flags still come from this
                    // entry.
                    if (menu.LinkCommand_ID != 0)
                    {
                        child = menu.LinkCommand.Builder.Build(manager, menu.LinkCommand);
                        // If the child is not a BarItem, the cast gives null and the link holds no
                        // item.
                        LinkPersistInfo lk = new LinkPersistInfo(child as BarItem );
                        lk.BeginGroup = menu.IsSeperate;
                        // The item is built even when IsOnMenu is false; it just gets no link on
                        // this bar.
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                    else
                    {
                        child = menu.Builder.Build(manager, menu);
                        LinkPersistInfo lk = new LinkPersistInfo(child as BarItem);
                        lk.BeginGroup = menu.IsSeperate;
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// 构建一个工具条
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns>工具条实例</returns>
        public override IBarItem Create(IBarManager manager, CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            MDBar BarResult = new MDBar(m,define);
            BarResult.BarName = "ToolBar";
            BarResult.Text = "工具条";
            BarResult.DockCol = 0;
            BarResult.DockRow = 1;
            BarResult.DockStyle = BarDockStyle.Top;
            BarResult.ApplyDockRowCol();
            BarResult.OptionsBar.DisableClose = true;
            
                       
            return BarResult;
        }
    }

    /// <summary>
    /// 构建一级菜单条，菜单条被命名为“MainMenubar”，Text被命名为“系统菜单”
    /// </summary>
    public class MenuBarBuilder : BaseCommandBuilder
    {
        /// <summary>
        /// 构建一级菜单条，并填充命令定义的所有子级菜单
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns></returns>
        public  override IBarItem Build(IBarManager manager,CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            // Same pattern as the toolbar, keyed on the name "MainMenubar"; links are added in the
            // order of the child definitions.
            MDBar Result = BarManagerService.GetBarByName("MainMenubar", m);
            if (Result == null)
                Result = define.Builder.Create(manager, define) as MDBar;

            CommandDefineList UI_Children = define.GetChildren();
            if (UI_Children == null || Result == null) return null;
            IBarItem child ;
            foreach (CommandDefine menu in UI_Children)
            {
                if (menu != null)
                {

                    // The linked command's builder may itself build a nested bar or sub-menu, so
                    // menus are filled recursively through the builders.
                    if (menu.LinkCommand_ID != 0)
                    {
                        child = menu.LinkCommand.Builder.Build(manager, menu.LinkCommand);
                        LinkPersistInfo lk = new LinkPersistInfo(child as BarItem);
                        lk.BeginGroup = menu.IsSeperate;
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                    else
                    {
                        child = menu.Builder.Build(manager, menu);
                        LinkPersistInfo lk = new LinkPersistInfo( child as BarItem );
                        lk.BeginGroup = menu.IsSeperate;
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                }
            }

            

            return Result;
        }
        /// <summary>
        /// 构建一个菜单条
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns>菜单条实例</returns>
        public override IBarItem Create(IBarManager manager, CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            MDBar BarResult = new MDBar(m , define);
            
            BarResult.BarName = "MainMenubar";
            // Dock rows are 0 for the main menu, 1 for the toolbar and 2 for the pop-up bar, so
            // they stack top-down in that order when all three exist.
            BarResult.DockCol = 0;
            BarResult.DockRow = 0;
            BarResult.DockStyle = BarDockStyle.Top;
            BarResult.OptionsBar.DisableClose = true;
            // MultiLine and UseWholeRow let the menu wrap its items and take the full width of its
            // row.
            BarResult.OptionsBar.MultiLine = true;
            BarResult.OptionsBar.UseWholeRow = true;
            BarResult.Text = "系统菜单";
            
            // The bar is registered as the manager's main menu, and showing the main menu is
            // switched on.
            m.MainMenu = BarResult;
            m.IsAllowShowMainMenu  = true;


            return BarResult;

        }
    }

    /// <summary>
    /// 构建子级菜单条，菜单条被命名为“PopupBar”，Text被命名为“弹出菜单”
    /// </summary>
    public class PopupBarBuilder : BaseCommandBuilder
    {
        /// <summary>
        /// 构建子级菜单条，并填充命令定义的所有子级菜单
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns></returns>
        public override IBarItem Build(IBarManager manager, CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            // Same pattern again, keyed on the name "PopupBar".
            MDBar Result = BarManagerService.GetBarByName("PopupBar", m);
            if (Result == null)
                Result = define.Builder.Create(manager, define) as MDBar;

            CommandDefineList UI_Children = define.GetChildren();
            if (UI_Children == null || Result == null) return null;
            IBarItem child ;
            foreach (CommandDefine menu in UI_Children)
            {
                if (menu != null)
                {

                    if (menu.LinkCommand_ID != 0)
                    {
                        child = menu.LinkCommand.Builder.Build(manager, menu.LinkCommand);
                        LinkPersistInfo lk = new LinkPersistInfo(child as BarItem);
                        lk.BeginGroup = menu.IsSeperate;
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                    else
                    {
                        child = menu.Builder.Build(manager, menu);
                        LinkPersistInfo lk = new LinkPersistInfo(child as BarItem);
                        lk.BeginGroup = menu.IsSeperate;
                        if (menu.IsOnMenu) Result.LinksPersistInfo.Add(lk);
                    }
                }
            }

            return Result;
        }
        /// <summary>
        /// 构建一个菜单条
        /// </summary>
        /// <param name="manager">命令条管理器</param>
        /// <param name="define">命令定义</param>
        /// <returns>菜单条实例</returns>
        public override IBarItem Create(IBarManager manager, CommandDefine define)
        {
            MDBarManager m = manager as MDBarManager;
            MDBar BarResult = new MDBar(m , define);
            BarResult.BarName = "PopupBar";
            BarResult.DockCol = 0;
            BarResult.DockRow = 2;
            BarResult.DockStyle = BarDockStyle.Top;
            // Applies the dock row and column set above to the bar's position.
            BarResult.ApplyDockRowCol();
            BarResult.OptionsBar.DisableClose = true;
            // The bar is created hidden: its links are filled by Build, but it does not show as a
            // visible toolbar.
            BarResult.Visible = false;
            BarResult.Text = "弹出菜单";

            return BarResult;

        }
    } 
}
