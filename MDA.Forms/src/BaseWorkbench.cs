/*
 * The main MDI window of the application. Constructing it registers the window and the shared
 * form, error, hint and field-extender services. Initialize maximizes it and starts a 500 ms
 * timer; each tick pushes state to the active form, its bar manager and the status bar.
 * ActiveMDForm decides which form counts as current, and ActiveUnit and ActiveBindSource read
 * through it. Init builds and activates plugins for the Define ancestor chain, the edit wrappers
 * and the bar items. AddActiveEditor and DeleteActiveEditor track the focused editor and raise the
 * static remove and set events.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using System.Threading;

namespace Welroren.MDA.Forms
{
  /// <summary>
  /// 系统基础界面
  /// </summary>
  public class BaseWorkbench : DevExpress.XtraEditors.XtraForm, IWorkbench
  {
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// When true, closing asks the user to confirm; the relogin message clears it for the length of
    /// one Close call.
    /// </summary>
    bool askOnClose = true;
    FormDefine define = null;

    /// <summary>
    /// Window state and non-maximized bounds captured when FullScreen turns on and put back when it
    /// turns off.
    /// </summary>
    bool fullScreen = false;
    FormWindowState defaultWindowState = FormWindowState.Normal;
    Rectangle normalBounds = new Rectangle(0, 0, 640, 480);


    System.Windows.Forms.Timer updateTimer = null;
    IBaseMDForm lastActiveForm = null;
    IUnit activeUnit = null;
    Control activeEditor = null;
    /// <summary>
    /// Last non-null bind source seen; ActiveBindSource returns it when the current unit has none.
    /// </summary>
    TBindSource laseActiveBindSource = null;
    IEditWrapper activeEditorWrapper = null;

    /// <summary>
    /// The registrations are static, so constructing a second workbench replaces the first one in
    /// WorkbenchService and the other services.
    /// </summary>
    public BaseWorkbench()
    {
      InitializeComponent();
      EditWrappers = new EditWrappers();
      WorkbenchService.Workbench = this;
      FormServiceManager.FormService = FormServiceInstance.Current;
      ErrorService.Register(ErrorPublisher.Current);
      HintService.Register(HintForm.Current);
      MDField.Extender = TFieldExtender.Current;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      // the state timer is not among the components: it goes with the workbench, which it updates no more
      if (disposing && updateTimer != null)
        updateTimer.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// 是否显示全屏
    /// </summary>
    public bool FullScreen
    {
      set
      {
        // Leaving early when the value is unchanged means the saved state is captured only once
        // and is never overwritten while already full screen.
        if (fullScreen == value)
          return;
        fullScreen = value;
        if (fullScreen)
        {
          defaultWindowState = this.WindowState;
          // A maximized window's Bounds is the maximized rectangle, so RestoreBounds is used to
          // keep the size the window returns to.
          normalBounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
          this.Visible = false;
          this.FormBorderStyle = FormBorderStyle.None;
          this.WindowState = FormWindowState.Maximized;
          this.Visible = true;
        }
        else
        {
          this.FormBorderStyle = FormBorderStyle.Sizable;
          // Bounds are set before WindowState, so restoring Maximized still keeps normalBounds as
          // the restore size.
          this.Bounds = normalBounds;
          this.WindowState = defaultWindowState;
        }
      }
      get
      {
        return fullScreen;
      }
    }

    public Form MainForm
    {
      get
      {
        return this;
      }
    }

    public IBaseMDForm GetFormByID(int formID)
    {
      // ID 55 returns the workbench itself; any other ID returns the currently active form,
      // whatever the ID.
      if (formID == 55)
        return this;
      else
        return ActiveMDForm;
    }

    /// <summary>
    /// 当前激活窗口
    /// </summary>
    public IBaseMDForm ActiveMDForm
    {
      get
      {
        // a dialog that has just closed stays Form.ActiveForm under Mono until the next activation is handled;
        // Mono reads Form.ActiveForm from the window manager each time, so it is read once; a form shown modally (the innermost,
        // which owns no other) is the active one, also where no window manager tells Mono so
        List<Form> modal = new List<Form>();
        foreach (Form f in Application.OpenForms)
          if (f.Modal && f.Visible && f is IBaseMDForm) modal.Add(f);
        // Picks the modal form that owns no other modal form: with modal A owning modal B, B is
        // chosen. With no visible modal IBaseMDForm it falls back to the active form.
        Form active = modal.Find(f => !modal.Exists(o => o.Owner == f)) ?? Form.ActiveForm;
        // An active form that is not an IBaseMDForm, such as a plain dialog, gives null here, so
        // the remembered form is used instead.
        IBaseMDForm frm = active != null && active.Visible ? active as IBaseMDForm : null;
        if (frm == null)
        {
          frm = lastActiveForm != null && lastActiveForm.AsForm.Visible ? lastActiveForm : null;
          if (frm == null)
            frm = this;
        }
        // a child remembered from before gives way to the child active now
        if ((frm == this || frm.AsForm.MdiParent == this) && this.ActiveMdiChild != null)
          frm = this.ActiveMdiChild as IBaseMDForm;
        // Remembered so a later call can fall back on it when no suitable form is active.
        lastActiveForm = frm;
        return frm;
      }
    }

    /// <summary>
    /// 当前激活单元
    /// </summary>
    public IUnit ActiveUnit
    {
      set
      {
        // The timer is stopped, the tick runs at once so state reflects the new unit, and then the
        // timer restarts. The getter does not read this field; it returns the current form's
        // CurrentUnit.
        if (activeUnit != value)
        {
          if (updateTimer != null)
            updateTimer.Stop();
          activeUnit = value;
          UpdateTimer_Tick(this, EventArgs.Empty);
          if (updateTimer != null)
            updateTimer.Start();
        }
      }
      get
      {
        return ActiveMDForm == null ? null : ActiveMDForm.CurrentUnit;
      }
    }

    /// <summary>
    /// 增加当前焦点编辑框
    /// </summary>
    /// <param name="activeEditor"></param>
    public void AddActiveEditor(Control activeEditor, IEditWrapper activeEditorWrapper)
    {
      // A different editor first clears the old one, so RemoveActiveEditor fires with the old
      // wrapper still set. Passing the same editor again only swaps the wrapper and raises
      // nothing.
      if (activeEditor != this.activeEditor)
        this.ActiveEditor = null;
      this.ActiveEditorWrapper = activeEditorWrapper;
      this.ActiveEditor = activeEditor;
    }
    /// <summary>
    /// 删除焦点编辑框
    /// </summary>
    public void DeleteActiveEditor()
    {
      // The editor is cleared before the wrapper, so the Remove event still carries the wrapper.
      this.ActiveEditor = null;
      this.ActiveEditorWrapper = null;
    }

    public IEditWrapper ActiveEditorWrapper
    {
      get
      {
        return activeEditorWrapper;
      }
      private set
      {
        activeEditorWrapper = value;
      }
    }

    /// <summary>
    /// 当前焦点编辑框
    /// </summary>
    public Control ActiveEditor
    {
      private set
      {
        // Events fire only on a real change: Remove for the old editor before the field changes,
        // Set for the new one after. Null is never announced.
        if (activeEditor != value)
        {
          ActiveEditorAndWrapperArgs e;
          if (activeEditor != null)
          {
            if (RemoveActiveEditor != null)
            {
              e = new ActiveEditorAndWrapperArgs(activeEditor,
                                 this.ActiveEditorWrapper);
              RemoveActiveEditor(this, e);
            }
          }
          activeEditor = value;

          if (activeEditor != null)
          {
            if (SetActiveEditor != null)
            {
              e = new ActiveEditorAndWrapperArgs(value,
                                 this.ActiveEditorWrapper);
              SetActiveEditor(this, e);
            }
          }
        }
      }
      get
      {
        return activeEditor;
      }
    }

    public TBindSource ActiveBindSource
    {
      get
      {
        // Each read of ActiveUnit resolves ActiveMDForm again; a found source is remembered for
        // when the chain breaks.
        if (ActiveMDForm != null &&
            ActiveUnit != null &&
            ActiveUnit.EditWrapper != null &&
            ActiveUnit.EditWrapper.BindSource != null)
        {
          laseActiveBindSource = ActiveUnit.EditWrapper.BindSource;
          return ActiveUnit.EditWrapper.BindSource;
        }
        else
          return laseActiveBindSource;
      }
    }

    public void Initialize()
    {
      this.WindowState = FormWindowState.Maximized;
      updateTimer = new System.Windows.Forms.Timer();
      updateTimer.Tick += new EventHandler(UpdateTimer_Tick);
      // The interval is in milliseconds, so state is refreshed twice a second.
      updateTimer.Interval = 500;
      updateTimer.Start();
    }

    /// <summary>
    /// Raised on every tick, with ActiveBindSource passed as the sender.
    /// </summary>
    public event EventHandler OnUpdateState;
    /// <summary>
    /// 设置当前焦点编辑框
    /// </summary>
    public static event EventHandler<ActiveEditorAndWrapperArgs> SetActiveEditor;
    /// <summary>
    /// 卸载当前焦点编辑框
    /// </summary>
    public static event EventHandler<ActiveEditorAndWrapperArgs> RemoveActiveEditor;



    private void UpdateTimer_Tick(object sender, EventArgs e)
    {
      // Without an active form in WorkbenchService, nothing is updated on this tick.
      if (WorkbenchService.ActiveMDForm == null)
        return;
      if (OnUpdateState != null)
        OnUpdateState(ActiveBindSource, EventArgs.Empty);
      IStateUpdate si = WorkbenchService.ActiveMDForm as IStateUpdate;
      if (si != null)
        si.UpdateState();
      MDBarManager barManager = WorkbenchService.ActiveMDForm.BarManager as MDBarManager;
      BarManagerService.Update(barManager);
      StatusBarService.UpdateState();
    }

    /// <summary>
    /// Passed by ref to PluginSocket.Build, so building can create or replace the socket; Plugins
    /// creates it lazily when read.
    /// </summary>
    protected PluginSocket<IBaseMDForm> FPlugins;
    public PluginSocket<IBaseMDForm> Plugins
    {
      get
      {
        if (FPlugins == null)
          FPlugins = new PluginSocket<IBaseMDForm>();
        return FPlugins;
      }
    }

    public void BuildPlugins()
    {
      // Collects Define and its ancestors. For Define D with ancestor C with ancestor B, the list
      // is [D, C, B] and the loop below builds B, then C, then D, so the most derived define is
      // applied last.
      FormDefine d = Define;
      var list = new List<FormDefine>();
      while (d != null)
      {
        list.Add(d);
        d = d.Ancestor;
      }

      for (int i = list.Count - 1; i >= 0; i--)
        PluginSocket<IBaseMDForm>.Build(this, list[i], ref FPlugins, true);

      for (int i = 0; i < EditWrappers.Count; i++)
      {
        IEditWrapper wrapper = EditWrappers[i];
        if (wrapper != null)
          (wrapper as ISupportPlugin<IEditWrapper>).BuildPlugins();
      }
      BarManagerService.CreatePlugin(this);
    }

    public void ActivatePlugins()
    {
      if (FPlugins != null)
        FPlugins.Activate();

      for (int i = 0; i < EditWrappers.Count; i++)
      {
        IEditWrapper wrapper = EditWrappers[i];
        if (wrapper != null)
        {
          (wrapper as ISupportPlugin<IEditWrapper>).ActivatePlugins();
        }
      }

      // Bar item plugins are activated after the form and wrapper plugins, and
      // BarManagerService.LoadPlugin runs last.
      MDBarManager barManager = this.BarManager as MDBarManager;
      for (int i = 0; i < barManager.Items.Count; i++)
      {
        IBarItem item = barManager.Items[i] as IBarItem;
        if (item != null)
        {
          (item as ISupportPlugin<IBarItem>).ActivatePlugins();
        }
      }
      BarManagerService.LoadPlugin(this);
    }

    public void DeactivatePlugins()
    {
      if (FPlugins != null)
      {
        // After this, FPlugins is null, so AddPlugin needs BuildPlugins or a read of Plugins to
        // recreate the socket first.
        FPlugins.Dispose();
        FPlugins = null;
      }
    }

    public void AddPlugin(int Seq_no, IPlugin<IBaseMDForm> instance)
    {
      // Uses PluginSocketReplaceCode.ReplaceCode when no code is given.
      FPlugins.AddNew(Seq_no, instance, PluginSocketReplaceCode.ReplaceCode);
    }

    public void AddPlugin(int Seq_no, IPlugin<IBaseMDForm> instance, PluginSocketReplaceCode AppendCode)
    {
      FPlugins.AddNew(Seq_no, instance, AppendCode);
    }

    public object AsType(Type aType, bool NeedExists)
    {
      return PluginSocket<IBaseMDForm>.AsType(this, aType, NeedExists);
    }

    private void BaseWorkbench_Load(object sender, EventArgs e)
    {
      FormviewService.LoadDefault(this);
      RefreshStatus();
    }

    public void RefreshStatus()
    {
      // When the user and role IDs match, only the user name is shown; otherwise the format is
      // "name(role)".
      if (AppEnvClient.Current.UserID == AppEnvClient.Current.RoleID)
        MDStatusBar.LoginUser.Caption = AppEnvClient.Current.UserName;
      else
        MDStatusBar.LoginUser.Caption = string.Format("{0}({1})", AppEnvClient.Current.UserName, AppEnvClient.Current.RoleName);
      MDStatusBar.DatabaseInfo.Caption = WCFServicesEnv.ServiceURL;
      MDStatusBar.SysVersion.Caption = "版本: v1.06.15";
      MDStatusBar.StartProgressBar();
      MDStatusBar.LoginSection.Caption = string.Format("账套 : {0}", AppEnvClient.Current.Section.Section_Title);
    }

    private void BaseWorkbench_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A cancel already set by another handler stays set; otherwise closing goes on only when the
      // prompt returns 1, and without a prompt when askOnClose is false.
      e.Cancel = e.Cancel || (askOnClose && MessageService.ShowYesNoCancle("您确认要退出本系统?") != 1);
    }

    protected override void WndProc(ref Message msg)
    {
      // A right click on the title bar or border shows the form popup menu. This message is not
      // passed to base.WndProc.
      if (msg.Msg == WinProc.WM_NCRBUTTONDOWN)
      {
        Point pt;
        int lparam = msg.LParam.ToInt32();
        if (lparam == -1)
          pt = new Point(this.Width / 2, this.Top + 2);
        else
          pt = this.PointToClient(new Point((short)(lparam & 0xFFFF), lparam >> 0x10));
        // The point is converted back to screen coordinates, which is what the popup service is
        // given.
        pt = this.PointToScreen(pt);
        MenuPopupService.ShowFormPopup(this, pt);
      }
      else if (msg.Msg == WinConst.WM_ReLogin)
      {
        // A relogin request closes without the confirmation prompt; the finally restores prompting
        // even if Close throws.
        askOnClose = false;
        try
        {
          this.Close();
        }
        finally
        {
          askOnClose = true;
        }
      }
      else
        base.WndProc(ref msg);
    }

    #region IMDForm Members

    /// <summary>
    /// 设计期属性
    /// </summary>
    public FormDefine Define
    {
      get
      {
        return define;
      }
      set
      {
        define = value;
      }
    }

    public MDEntityClient Entity { get; protected set; }

    public void AssignEntity(MDEntityClient entity)
    {
      this.Entity = entity;
    }

    public bool HasFormat
    {
      get
      {
        if (Define != null)
          return FormviewService.HasFormat(Define.Form_ID);
        else
          return false;
      }
    }

    public void LoadDefine(FormDefine define)
    {
      // BeforeLoadControl, LoadFormControl and AfterLoadControl then run in that order, and
      // subclasses override the two empty hooks.
      if (this.Define != define)
        this.Define = define;
      BeforeLoadControl();
      LoadFormControl();
      AfterLoadControl();
    }

    protected virtual void BeforeLoadControl()
    {
      if (Define != null)
      {
        // A new entity is built from the define and lists this form among its owners; without a
        // Define, Entity is left unchanged.
        Entity = MDEntityClient.Build(Define.Entity);
        Entity.OwnerForms.Add(this);
      }
    }

    protected virtual void LoadFormControl()
    {
    }

    protected virtual void AfterLoadControl()
    {
    }

    public string Caption
    {
      get
      {
        return this.Text;
      }
      set
      {
        this.Text = value;
      }
    }

    public void Init()
    {
      // The bar manager is set up before plugins are built and activated, because ActivatePlugins
      // walks its items.
      BarManagerService.Init(this);
      AfterInit();
      if (Define != null)
      {
        // The caption comes from the application title, while the icon comes from the form define.
        Caption = AppDefine.Current.Title;
        ShowIcon = true;
        Icon = IconService.GetIcon(Define.Icon_ID, IconSizeCode.Size32x32);
      }
    }

    private void AfterInit()
    {
      BuildPlugins();
      ActivatePlugins();
    }

    #endregion

    #region IForm 成员


    public EditWrappers EditWrappers { get; private set; }

    public bool CloseForm()
    {
      this.Close();
      return true;
    }

    #endregion

    #region IForm 成员


    public IBarItem GetBarItem(string BarName, bool NeedExists)
    {
      IBarItem barItem;
      // The bar manager is found as the edit wrapper named "<Form_Name>.BarManager". A missing bar
      // or item gives null unless NeedExists asks for an exception.
      IEditWrapper edit = EditWrappers[this.Define.Form_Name + ".BarManager", false];
      MDBarManager barManager = edit != null ? edit.EditItem as MDBarManager : null;
      barItem = barManager != null ? barManager.Items[BarName] as IBarItem : null;
      if ((barItem == null) && NeedExists)
        throw new MDAException("Form {0} does not has command name as {1}", Define, BarName);
      return barItem;
    }

    #endregion

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // BaseWorkbench
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(476, 384);
      this.IsMdiContainer = true;
      this.Name = "BaseWorkbench";
      this.Text = "BaseWorkbench";
      this.ShowIcon = false;
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Load += new System.EventHandler(this.BaseWorkbench_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseWorkbench_FormClosing);
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.Form AsForm
    {
      get { return this; }
    }

    public IUnit CurrentUnit { get; set; }

    public IBarManager BarManager
    {
      get
      {
        // Same lookup as GetBarItem; it needs Define to be set.
        var wrapper = EditWrappers[Define.Form_Name + ".BarManager", false];
        return wrapper == null ? null : wrapper.EditItem as IBarManager;
      }
    }

    public IUnit MainLayoutControl
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    public IUnit GetNativeUnit(string unitName)
    {
      throw new NotSupportedException();
    }

    public void InitDataFilter(object obj)
    {
    }

    public bool ShowForm()
    {
      throw new NotSupportedException();
    }

    public bool ShowMdi()
    {
      throw new NotSupportedException();
    }

    public bool ShowModal()
    {
      throw new NotSupportedException();
    }





    #region IWorkbench Members


    public bool ShowForm(TFormStyle style)
    {
      // Always returns false without showing anything.
      return false;
    }

    public bool ShowForm(TFormStyle style, object obj)
    {
      throw new NotSupportedException();
    }

    public virtual bool ShowModaless()
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
