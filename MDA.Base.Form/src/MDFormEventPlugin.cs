/*
 * Runs a configured expression each time one chosen event of the owning form fires. Activate calls
 * DoConnect(true), which first detaches every handler this class attaches from Owner.AsForm (and,
 * when the form is an MDBaseForm, from its Initing, Inited and ActiveControlChanged events) and
 * then attaches only the handler that EventType picks. Deactivate calls DoConnect(false), which
 * only detaches. Each attached handler hands its event args to ExecuteExpress, which calls
 * Event.GetValue with the owner and those args. EventType is read only while DoConnect runs, but
 * Event is read each time a handler fires.
 */
#region using...

using System;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

#endregion

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// MD窗口事件
	/// </summary>
	public class MDFormEventPlugin : BasePlugin_Form
	{
		#region 定义变量

		/// <summary>
		/// Expression run on every firing of the hooked event; it gets the owner and the event
		/// args, and its bool result is not read anywhere in this class.
		/// </summary>
		private IExpr<bool, object> _Event = null;

		/// <summary>
		/// Chooses the single form event DoConnect attaches to; it is consulted only inside
		/// DoConnect, so the hook follows the value it held at the last Activate.
		/// </summary>
		private MDFormEventType _EventType;

		#endregion

		#region 属性

		/// <summary>
		/// 事件表达式
		/// </summary>
		public IExpr<bool, object> Event
		{
			get { return _Event; }
			// A new expression takes effect at the next firing without any re-hooking, because
			// ExecuteExpress reads the property each time rather than caching it. It must be
			// non-null whenever a hooked event can fire, since ExecuteExpress calls GetValue on it
			// directly.
			set { _Event = value; }
		}

		/// <summary>
		/// 事件类型
		/// </summary>
		public MDFormEventType EventType
		{
			get { return _EventType; }
			// Assigning this while the plugin is active does not move the hook; the previously
			// chosen event stays attached until DoConnect runs again through Deactivate and
			// Activate.
			set { _EventType = value; }
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public MDFormEventPlugin(IBaseMDForm Owner)
			: base(Owner)
		{
		}
		#endregion

		#region 基本方法
		/// <summary>
		/// Hooks the form only after the base activation has finished, so the expression cannot run
		/// before the base class has done its own setup.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			// Passing true means the detach pass runs first and then the one handler for EventType
			// is attached, so calling Activate twice still leaves exactly one subscription.
			DoConnect(true);
		}

		/// <summary>
		/// Mirrors Activate in reverse: the form is unhooked before the base deactivation runs, so
		/// no expression fires while the base class is tearing down.
		/// </summary>
		protected override void Deactivate()
		{
			// Passing false runs only the detach pass; no case of the switch is reached.
			DoConnect(false);
			base.Deactivate();
		}
		#endregion

		#region 连接方法

		/// <summary>
		/// Central wiring step. It always removes every handler first, then, only when IsMount is
		/// true, adds the one matching EventType. This keeps the invariant that at most one handler
		/// of this instance is attached to the form at a time. For example, with EventType set to
		/// Resize and IsMount true, all removals run, then only Resize gains Form_Resize.
		/// </summary>
		private void DoConnect(bool IsMount)
		{
			// In C#, removing a delegate that was never added is a no-op, so this unconditional
			// pass is harmless on the first call. Removal matches on target object and method, so
			// the fresh EventHandler built here still removes the one built earlier in the mount
			// pass.
			Owner.AsForm.AutoSizeChanged -= new EventHandler(this.Form_AutoSizeChanged);
			Owner.AsForm.BackColorChanged -= new EventHandler(this.Form_BackColorChanged);
			Owner.AsForm.BackgroundImageChanged -= new EventHandler(this.Form_BackgroundImageChanged);
			Owner.AsForm.BackgroundImageLayoutChanged -= new EventHandler(this.Form_BackgroundImageLayoutChanged);
			Owner.AsForm.BindingContextChanged -= new EventHandler(this.Form_BindingContextChanged);
			Owner.AsForm.CausesValidationChanged -= new EventHandler(this.Form_CausesValidationChanged);
			Owner.AsForm.ChangeUICues -= new UICuesEventHandler(this.Form_ChangeUICues);
			Owner.AsForm.Click -= new EventHandler(this.Form_Click);
			Owner.AsForm.ClientSizeChanged -= new EventHandler(this.Form_ClientSizeChanged);
			Owner.AsForm.ContextMenuChanged -= new EventHandler(this.Form_ContextMenuChanged);
			Owner.AsForm.ContextMenuStripChanged -= new EventHandler(this.Form_ContextMenuStripChanged);
			Owner.AsForm.ControlAdded -= new ControlEventHandler(this.Form_ControlAdded);
			Owner.AsForm.ControlRemoved -= new ControlEventHandler(this.Form_ControlRemoved);
			Owner.AsForm.CursorChanged -= new EventHandler(this.Form_CursorChanged);
			Owner.AsForm.DockChanged -= new EventHandler(this.Form_DockChanged);
			Owner.AsForm.DoubleClick -= new EventHandler(this.Form_DoubleClick);
			Owner.AsForm.DragDrop -= new DragEventHandler(this.Form_DragDrop);
			Owner.AsForm.DragEnter -= new DragEventHandler(this.Form_DragEnter);
			Owner.AsForm.DragLeave -= new EventHandler(this.Form_DragLeave);
			Owner.AsForm.DragOver -= new DragEventHandler(this.Form_DragOver);
			Owner.AsForm.EnabledChanged -= new EventHandler(this.Form_EnabledChanged);
			Owner.AsForm.Enter -= new EventHandler(this.Form_Enter);
			Owner.AsForm.FontChanged -= new EventHandler(this.Form_FontChanged);
			Owner.AsForm.ForeColorChanged -= new EventHandler(this.Form_ForeColorChanged);
			Owner.AsForm.GiveFeedback -= new GiveFeedbackEventHandler(this.Form_GiveFeedback);
			Owner.AsForm.GotFocus -= new EventHandler(this.Form_GotFocus);
			Owner.AsForm.HandleCreated -= new EventHandler(this.Form_HandleCreated);
			Owner.AsForm.HandleDestroyed -= new EventHandler(this.Form_HandleDestroyed);
			Owner.AsForm.HelpRequested -= new HelpEventHandler(this.Form_HelpRequested);
			Owner.AsForm.ImeModeChanged -= new EventHandler(this.Form_ImeModeChanged);
			Owner.AsForm.Invalidated -= new InvalidateEventHandler(this.Form_Invalidated);
			Owner.AsForm.KeyDown -= new KeyEventHandler(this.Form_KeyDown);
			Owner.AsForm.KeyPress -= new KeyPressEventHandler(this.Form_KeyPress);
			Owner.AsForm.KeyUp -= new KeyEventHandler(this.Form_KeyUp);
			Owner.AsForm.Layout -= new LayoutEventHandler(this.Form_Layout);
			Owner.AsForm.Leave -= new EventHandler(this.Form_Leave);
			Owner.AsForm.LocationChanged -= new EventHandler(this.Form_LocationChanged);
			Owner.AsForm.LostFocus -= new EventHandler(this.Form_LostFocus);
			Owner.AsForm.MarginChanged -= new EventHandler(this.Form_MarginChanged);
			Owner.AsForm.MouseCaptureChanged -= new EventHandler(this.Form_MouseCaptureChanged);
			Owner.AsForm.MouseClick -= new MouseEventHandler(this.Form_MouseClick);
			Owner.AsForm.MouseDoubleClick -= new MouseEventHandler(this.Form_MouseDoubleClick);
			Owner.AsForm.MouseDown -= new MouseEventHandler(this.Form_MouseDown);
			Owner.AsForm.MouseEnter -= new EventHandler(this.Form_MouseEnter);
			Owner.AsForm.MouseHover -= new EventHandler(this.Form_MouseHover);
			Owner.AsForm.MouseLeave -= new EventHandler(this.Form_MouseLeave);
			Owner.AsForm.MouseMove -= new MouseEventHandler(this.Form_MouseMove);
			Owner.AsForm.MouseUp -= new MouseEventHandler(this.Form_MouseUp);
			Owner.AsForm.MouseWheel -= new MouseEventHandler(this.Form_MouseWheel);
			Owner.AsForm.Move -= new EventHandler(this.Form_Move);
			Owner.AsForm.PaddingChanged -= new EventHandler(this.Form_PaddingChanged);
			Owner.AsForm.Paint -= new PaintEventHandler(this.Form_Paint);
			Owner.AsForm.ParentChanged -= new EventHandler(this.Form_ParentChanged);
			Owner.AsForm.PreviewKeyDown -= new PreviewKeyDownEventHandler(this.Form_PreviewKeyDown);
			Owner.AsForm.QueryAccessibilityHelp -= new QueryAccessibilityHelpEventHandler(this.Form_QueryAccessibilityHelp);
			Owner.AsForm.QueryContinueDrag -= new QueryContinueDragEventHandler(this.Form_QueryContinueDrag);
			Owner.AsForm.RegionChanged -= new EventHandler(this.Form_RegionChanged);
			Owner.AsForm.Resize -= new EventHandler(this.Form_Resize);
			Owner.AsForm.RightToLeftChanged -= new EventHandler(this.Form_RightToLeftChanged);
			Owner.AsForm.SizeChanged -= new EventHandler(this.Form_SizeChanged);
			Owner.AsForm.StyleChanged -= new EventHandler(this.Form_StyleChanged);
			Owner.AsForm.SystemColorsChanged -= new EventHandler(this.Form_SystemColorsChanged);
			Owner.AsForm.TabIndexChanged -= new EventHandler(this.Form_TabIndexChanged);
			Owner.AsForm.TabStopChanged -= new EventHandler(this.Form_TabStopChanged);
			Owner.AsForm.TextChanged -= new EventHandler(this.Form_TextChanged);
			Owner.AsForm.Validated -= new EventHandler(this.Form_Validated);
			Owner.AsForm.Validating -= new System.ComponentModel.CancelEventHandler(this.Form_Validating);
			Owner.AsForm.VisibleChanged -= new EventHandler(this.Form_VisibleChanged);
			Owner.AsForm.Activated -= new EventHandler(this.Form_Activated);
			Owner.AsForm.AutoValidateChanged -= new EventHandler(this.Form_AutoValidateChanged);
			Owner.AsForm.Closed -= new EventHandler(this.Form_Closed);
			Owner.AsForm.Closing -= new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			Owner.AsForm.Deactivate -= new EventHandler(this.Form_Deactivate);
			Owner.AsForm.FormClosed -= new FormClosedEventHandler(this.Form_FormClosed);
			Owner.AsForm.FormClosing -= new FormClosingEventHandler(this.Form_FormClosing);
			Owner.AsForm.HelpButtonClicked -= new System.ComponentModel.CancelEventHandler(this.Form_HelpButtonClicked);
			Owner.AsForm.InputLanguageChanged -= new InputLanguageChangedEventHandler(this.Form_InputLanguageChanged);
			Owner.AsForm.InputLanguageChanging -= new InputLanguageChangingEventHandler(this.Form_InputLanguageChanging);
			Owner.AsForm.Load -= new EventHandler(this.Form_Load);
			Owner.AsForm.MaximizedBoundsChanged -= new EventHandler(this.Form_MaximizedBoundsChanged);
			Owner.AsForm.MaximumSizeChanged -= new EventHandler(this.Form_MaximumSizeChanged);
			Owner.AsForm.MdiChildActivate -= new EventHandler(this.Form_MdiChildActivate);
			Owner.AsForm.MenuComplete -= new EventHandler(this.Form_MenuComplete);
			Owner.AsForm.MinimumSizeChanged -= new EventHandler(this.Form_MinimumSizeChanged);
			Owner.AsForm.ResizeBegin -= new EventHandler(this.Form_ResizeBegin);
			Owner.AsForm.ResizeEnd -= new EventHandler(this.Form_ResizeEnd);
			Owner.AsForm.RightToLeftLayoutChanged -= new EventHandler(this.Form_RightToLeftLayoutChanged);
			Owner.AsForm.Shown -= new EventHandler(this.Form_Shown);
			Owner.AsForm.Scroll -= new ScrollEventHandler(this.Form_Scroll);
			// The as-cast yields null for a form that is not an MDBaseForm, in which case the
			// three MDBaseForm-only events are skipped instead of failing.
			Forms.MDBaseForm mdForm = Owner.AsForm as Forms.MDBaseForm;
			if (mdForm != null)
			{
				mdForm.Initing -= new EventHandler(this.Form_Initing);
				mdForm.Inited -= new EventHandler(this.Form_Inited);
				mdForm.ActiveControlChanged -= new EventHandler(this.Form_ActiveControlChanged);
			}

			// Past this point the form has none of this instance's handlers, so the attach below
			// starts from a clean state.
			if (IsMount)
			{
				// An EventType value with no matching case attaches nothing, leaving the plugin
				// silent while still counted as active.
				switch (EventType)
				{
					case MDFormEventType.AutoSizeChanged:
						Owner.AsForm.AutoSizeChanged += new EventHandler(this.Form_AutoSizeChanged);
						break;
					case MDFormEventType.BackColorChanged:
						Owner.AsForm.BackColorChanged += new EventHandler(this.Form_BackColorChanged);
						break;
					case MDFormEventType.BackgroundImageChanged:
						Owner.AsForm.BackgroundImageChanged += new EventHandler(this.Form_BackgroundImageChanged);
						break;
					case MDFormEventType.BackgroundImageLayoutChanged:
						Owner.AsForm.BackgroundImageLayoutChanged += new EventHandler(this.Form_BackgroundImageLayoutChanged);
						break;
					case MDFormEventType.BindingContextChanged:
						Owner.AsForm.BindingContextChanged += new EventHandler(this.Form_BindingContextChanged);
						break;
					case MDFormEventType.CausesValidationChanged:
						Owner.AsForm.CausesValidationChanged += new EventHandler(this.Form_CausesValidationChanged);
						break;
					case MDFormEventType.ChangeUICues:
						Owner.AsForm.ChangeUICues += new UICuesEventHandler(this.Form_ChangeUICues);
						break;
					case MDFormEventType.Click:
						Owner.AsForm.Click += new EventHandler(this.Form_Click);
						break;
					case MDFormEventType.ClientSizeChanged:
						Owner.AsForm.ClientSizeChanged += new EventHandler(this.Form_ClientSizeChanged);
						break;
					case MDFormEventType.ContextMenuChanged:
						Owner.AsForm.ContextMenuChanged += new EventHandler(this.Form_ContextMenuChanged);
						break;
					case MDFormEventType.ContextMenuStripChanged:
						Owner.AsForm.ContextMenuStripChanged += new EventHandler(this.Form_ContextMenuStripChanged);
						break;
					case MDFormEventType.ControlAdded:
						Owner.AsForm.ControlAdded += new ControlEventHandler(this.Form_ControlAdded);
						break;
					case MDFormEventType.ControlRemoved:
						Owner.AsForm.ControlRemoved += new ControlEventHandler(this.Form_ControlRemoved);
						break;
					case MDFormEventType.CursorChanged:
						Owner.AsForm.CursorChanged += new EventHandler(this.Form_CursorChanged);
						break;
					case MDFormEventType.DockChanged:
						Owner.AsForm.DockChanged += new EventHandler(this.Form_DockChanged);
						break;
					case MDFormEventType.DoubleClick:
						Owner.AsForm.DoubleClick += new EventHandler(this.Form_DoubleClick);
						break;
					case MDFormEventType.DragDrop:
						Owner.AsForm.DragDrop += new DragEventHandler(this.Form_DragDrop);
						break;
					case MDFormEventType.DragEnter:
						Owner.AsForm.DragEnter += new DragEventHandler(this.Form_DragEnter);
						break;
					case MDFormEventType.DragLeave:
						Owner.AsForm.DragLeave += new EventHandler(this.Form_DragLeave);
						break;
					case MDFormEventType.DragOver:
						Owner.AsForm.DragOver += new DragEventHandler(this.Form_DragOver);
						break;
					case MDFormEventType.EnabledChanged:
						Owner.AsForm.EnabledChanged += new EventHandler(this.Form_EnabledChanged);
						break;
					case MDFormEventType.Enter:
						Owner.AsForm.Enter += new EventHandler(this.Form_Enter);
						break;
					case MDFormEventType.FontChanged:
						Owner.AsForm.FontChanged += new EventHandler(this.Form_FontChanged);
						break;
					case MDFormEventType.ForeColorChanged:
						Owner.AsForm.ForeColorChanged += new EventHandler(this.Form_ForeColorChanged);
						break;
					case MDFormEventType.GiveFeedback:
						Owner.AsForm.GiveFeedback += new GiveFeedbackEventHandler(this.Form_GiveFeedback);
						break;
					case MDFormEventType.GotFocus:
						Owner.AsForm.GotFocus += new EventHandler(this.Form_GotFocus);
						break;
					case MDFormEventType.HandleCreated:
						Owner.AsForm.HandleCreated += new EventHandler(this.Form_HandleCreated);
						break;
					case MDFormEventType.HandleDestroyed:
						Owner.AsForm.HandleDestroyed += new EventHandler(this.Form_HandleDestroyed);
						break;
					case MDFormEventType.HelpRequested:
						Owner.AsForm.HelpRequested += new HelpEventHandler(this.Form_HelpRequested);
						break;
					case MDFormEventType.ImeModeChanged:
						Owner.AsForm.ImeModeChanged += new EventHandler(this.Form_ImeModeChanged);
						break;
					case MDFormEventType.Invalidated:
						Owner.AsForm.Invalidated += new InvalidateEventHandler(this.Form_Invalidated);
						break;
					case MDFormEventType.KeyDown:
						Owner.AsForm.KeyDown += new KeyEventHandler(this.Form_KeyDown);
						break;
					case MDFormEventType.KeyPress:
						Owner.AsForm.KeyPress += new KeyPressEventHandler(this.Form_KeyPress);
						break;
					case MDFormEventType.KeyUp:
						Owner.AsForm.KeyUp += new KeyEventHandler(this.Form_KeyUp);
						break;
					case MDFormEventType.Layout:
						Owner.AsForm.Layout += new LayoutEventHandler(this.Form_Layout);
						break;
					case MDFormEventType.Leave:
						Owner.AsForm.Leave += new EventHandler(this.Form_Leave);
						break;
					case MDFormEventType.LocationChanged:
						Owner.AsForm.LocationChanged += new EventHandler(this.Form_LocationChanged);
						break;
					case MDFormEventType.LostFocus:
						Owner.AsForm.LostFocus += new EventHandler(this.Form_LostFocus);
						break;
					case MDFormEventType.MarginChanged:
						Owner.AsForm.MarginChanged += new EventHandler(this.Form_MarginChanged);
						break;
					case MDFormEventType.MouseCaptureChanged:
						Owner.AsForm.MouseCaptureChanged += new EventHandler(this.Form_MouseCaptureChanged);
						break;
					case MDFormEventType.MouseClick:
						Owner.AsForm.MouseClick += new MouseEventHandler(this.Form_MouseClick);
						break;
					case MDFormEventType.MouseDoubleClick:
						Owner.AsForm.MouseDoubleClick += new MouseEventHandler(this.Form_MouseDoubleClick);
						break;
					case MDFormEventType.MouseDown:
						Owner.AsForm.MouseDown += new MouseEventHandler(this.Form_MouseDown);
						break;
					case MDFormEventType.MouseEnter:
						Owner.AsForm.MouseEnter += new EventHandler(this.Form_MouseEnter);
						break;
					case MDFormEventType.MouseHover:
						Owner.AsForm.MouseHover += new EventHandler(this.Form_MouseHover);
						break;
					case MDFormEventType.MouseLeave:
						Owner.AsForm.MouseLeave += new EventHandler(this.Form_MouseLeave);
						break;
					case MDFormEventType.MouseMove:
						Owner.AsForm.MouseMove += new MouseEventHandler(this.Form_MouseMove);
						break;
					case MDFormEventType.MouseUp:
						Owner.AsForm.MouseUp += new MouseEventHandler(this.Form_MouseUp);
						break;
					case MDFormEventType.MouseWheel:
						Owner.AsForm.MouseWheel += new MouseEventHandler(this.Form_MouseWheel);
						break;
					case MDFormEventType.Move:
						Owner.AsForm.Move += new EventHandler(this.Form_Move);
						break;
					case MDFormEventType.PaddingChanged:
						Owner.AsForm.PaddingChanged += new EventHandler(this.Form_PaddingChanged);
						break;
					case MDFormEventType.Paint:
						Owner.AsForm.Paint += new PaintEventHandler(this.Form_Paint);
						break;
					case MDFormEventType.ParentChanged:
						Owner.AsForm.ParentChanged += new EventHandler(this.Form_ParentChanged);
						break;
					case MDFormEventType.PreviewKeyDown:
						Owner.AsForm.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Form_PreviewKeyDown);
						break;
					case MDFormEventType.QueryAccessibilityHelp:
						Owner.AsForm.QueryAccessibilityHelp += new QueryAccessibilityHelpEventHandler(this.Form_QueryAccessibilityHelp);
						break;
					case MDFormEventType.QueryContinueDrag:
						Owner.AsForm.QueryContinueDrag += new QueryContinueDragEventHandler(this.Form_QueryContinueDrag);
						break;
					case MDFormEventType.RegionChanged:
						Owner.AsForm.RegionChanged += new EventHandler(this.Form_RegionChanged);
						break;
					case MDFormEventType.Resize:
						Owner.AsForm.Resize += new EventHandler(this.Form_Resize);
						break;
					case MDFormEventType.RightToLeftChanged:
						Owner.AsForm.RightToLeftChanged += new EventHandler(this.Form_RightToLeftChanged);
						break;
					case MDFormEventType.SizeChanged:
						Owner.AsForm.SizeChanged += new EventHandler(this.Form_SizeChanged);
						break;
					case MDFormEventType.StyleChanged:
						Owner.AsForm.StyleChanged += new EventHandler(this.Form_StyleChanged);
						break;
					case MDFormEventType.SystemColorsChanged:
						Owner.AsForm.SystemColorsChanged += new EventHandler(this.Form_SystemColorsChanged);
						break;
					case MDFormEventType.TabIndexChanged:
						Owner.AsForm.TabIndexChanged += new EventHandler(this.Form_TabIndexChanged);
						break;
					case MDFormEventType.TabStopChanged:
						Owner.AsForm.TabStopChanged += new EventHandler(this.Form_TabStopChanged);
						break;
					case MDFormEventType.TextChanged:
						Owner.AsForm.TextChanged += new EventHandler(this.Form_TextChanged);
						break;
					case MDFormEventType.Validated:
						Owner.AsForm.Validated += new EventHandler(this.Form_Validated);
						break;
					case MDFormEventType.Validating:
						Owner.AsForm.Validating += new System.ComponentModel.CancelEventHandler(this.Form_Validating);
						break;
					case MDFormEventType.VisibleChanged:
						Owner.AsForm.VisibleChanged += new EventHandler(this.Form_VisibleChanged);
						break;
					case MDFormEventType.Activated:
						Owner.AsForm.Activated += new EventHandler(this.Form_Activated);
						break;
					case MDFormEventType.AutoValidateChanged:
						Owner.AsForm.AutoValidateChanged += new EventHandler(this.Form_AutoValidateChanged);
						break;
					case MDFormEventType.Closed:
						Owner.AsForm.Closed += new EventHandler(this.Form_Closed);
						break;
					case MDFormEventType.Closing:
						Owner.AsForm.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
						break;
					case MDFormEventType.Deactivate:
						Owner.AsForm.Deactivate += new EventHandler(this.Form_Deactivate);
						break;
					case MDFormEventType.FormClosed:
						Owner.AsForm.FormClosed += new FormClosedEventHandler(this.Form_FormClosed);
						break;
					case MDFormEventType.FormClosing:
						Owner.AsForm.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
						break;
					case MDFormEventType.HelpButtonClicked:
						Owner.AsForm.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Form_HelpButtonClicked);
						break;
					case MDFormEventType.InputLanguageChanged:
						Owner.AsForm.InputLanguageChanged += new InputLanguageChangedEventHandler(this.Form_InputLanguageChanged);
						break;
					case MDFormEventType.InputLanguageChanging:
						Owner.AsForm.InputLanguageChanging += new InputLanguageChangingEventHandler(this.Form_InputLanguageChanging);
						break;
					case MDFormEventType.Load:
						Owner.AsForm.Load += new EventHandler(this.Form_Load);
						break;
					case MDFormEventType.MaximizedBoundsChanged:
						Owner.AsForm.MaximizedBoundsChanged += new EventHandler(this.Form_MaximizedBoundsChanged);
						break;
					case MDFormEventType.MaximumSizeChanged:
						Owner.AsForm.MaximumSizeChanged += new EventHandler(this.Form_MaximumSizeChanged);
						break;
					case MDFormEventType.MdiChildActivate:
						Owner.AsForm.MdiChildActivate += new EventHandler(this.Form_MdiChildActivate);
						break;
					case MDFormEventType.MenuComplete:
						Owner.AsForm.MenuComplete += new EventHandler(this.Form_MenuComplete);
						break;
					case MDFormEventType.MinimumSizeChanged:
						Owner.AsForm.MinimumSizeChanged += new EventHandler(this.Form_MinimumSizeChanged);
						break;
					case MDFormEventType.ResizeBegin:
						Owner.AsForm.ResizeBegin += new EventHandler(this.Form_ResizeBegin);
						break;
					case MDFormEventType.ResizeEnd:
						Owner.AsForm.ResizeEnd += new EventHandler(this.Form_ResizeEnd);
						break;
					case MDFormEventType.RightToLeftLayoutChanged:
						Owner.AsForm.RightToLeftLayoutChanged += new EventHandler(this.Form_RightToLeftLayoutChanged);
						break;
					case MDFormEventType.Shown:
						Owner.AsForm.Shown += new EventHandler(this.Form_Shown);
						break;
					case MDFormEventType.Scroll:
						Owner.AsForm.Scroll += new ScrollEventHandler(this.Form_Scroll);
						break;
					// These three cases cast Owner.AsForm directly instead of using mdForm, so
					// choosing Initing, Inited or ActiveControlChanged requires the owner's form
					// to be an MDBaseForm; any other form makes the cast throw
					// InvalidCastException during Activate.
					case MDFormEventType.Initing:
						((Forms.MDBaseForm)Owner.AsForm).Initing -= new EventHandler(this.Form_Initing);
						((Forms.MDBaseForm)Owner.AsForm).Initing += new EventHandler(this.Form_Initing);
						break;
					case MDFormEventType.Inited:
						((Forms.MDBaseForm)Owner.AsForm).Inited -= new EventHandler(this.Form_Inited);
						((Forms.MDBaseForm)Owner.AsForm).Inited += new EventHandler(this.Form_Inited);
						break;
					case MDFormEventType.ActiveControlChanged:
						((Forms.MDBaseForm)Owner.AsForm).ActiveControlChanged -= new EventHandler(this.Form_ActiveControlChanged);
						((Forms.MDBaseForm)Owner.AsForm).ActiveControlChanged += new EventHandler(this.Form_ActiveControlChanged);
						break;
				}
			}
		}
		#endregion

		#region 事件

		/// <summary>
		/// 执行表达式
		/// </summary>
		private void ExecuteExpress(EventArgs e)
		{
			// The same args object the form raised is handed on, so for cancelable events such as
			// Closing, Validating or FormClosing the expression sees the very instance the form
			// checks after its handlers return. The result of GetValue is discarded.
			Event.GetValue(Owner, e);
		}

		#endregion

		#region 窗体事件

		/// <summary>
		/// Every handler below follows this shape: it ignores sender, since the expression gets the
		/// owner instead, and forwards only the args.
		/// </summary>
		private void Form_AutoSizeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_BackColorChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_BackgroundImageChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_BackgroundImageLayoutChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_BindingContextChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_CausesValidationChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// The UICuesEventArgs instance is passed as EventArgs, so the expression receives the
		/// derived type and can reach its data only through the object it is given.
		/// </summary>
		private void Form_ChangeUICues(object sender, UICuesEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Click(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ClientSizeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ContextMenuChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ContextMenuStripChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ControlAdded(object sender, ControlEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ControlRemoved(object sender, ControlEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_CursorChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_DockChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_DoubleClick(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Drag events carry a DragEventArgs; forwarding it unchanged keeps the data and effect
		/// fields reachable from the expression.
		/// </summary>
		private void Form_DragDrop(object sender, DragEventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// The parameter is declared as EventArgs while the subscription uses DragEventHandler; C#
		/// delegate parameter contravariance allows binding a method whose parameter is a base type
		/// of the delegate's.
		/// </summary>
		private void Form_DragEnter(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_DragLeave(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_DragOver(object sender, DragEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_EnabledChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Enter(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_FontChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ForeColorChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// GiveFeedback fires repeatedly during a drag started from the form, so the expression
		/// runs once per feedback notification.
		/// </summary>
		private void Form_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_GotFocus(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_HandleCreated(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_HandleDestroyed(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_HelpRequested(object sender, HelpEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ImeModeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Invalidated can fire many times per second during redraw-heavy work, so an expression
		/// hooked here runs at that rate.
		/// </summary>
		private void Form_Invalidated(object sender, InvalidateEventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// KeyDown on a form reaches this handler only for keys the form itself receives, which
		/// depends on the form's key preview setting and focus; this class does not change either.
		/// </summary>
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_KeyPress(object sender, KeyPressEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_KeyUp(object sender, KeyEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Layout(object sender, LayoutEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Leave(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_LocationChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_LostFocus(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MarginChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseCaptureChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseClick(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseDown(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseEnter(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseHover(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseLeave(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// MouseMove fires for every pointer movement over the form's client area, so an expression
		/// hooked here runs very often and should be cheap.
		/// </summary>
		private void Form_MouseMove(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseUp(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MouseWheel(object sender, MouseEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Move(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_PaddingChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Paint fires on every repaint of the form, so the expression runs on the UI thread inside
		/// each paint cycle.
		/// </summary>
		private void Form_Paint(object sender, PaintEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ParentChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_QueryAccessibilityHelp(object sender, QueryAccessibilityHelpEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_RegionChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Resize(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_RightToLeftChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_SizeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_StyleChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_SystemColorsChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_TabIndexChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_TabStopChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_TextChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Validated(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// The CancelEventArgs passed on is the one the validation logic reads, so the expression
		/// receives the instance whose Cancel flag decides the outcome.
		/// </summary>
		private void Form_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_VisibleChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Activated(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_AutoValidateChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Closed(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Closing carries a CancelEventArgs; the expression is given the same instance the form
		/// reads after raising the event.
		/// </summary>
		private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Deactivate(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// FormClosingEventArgs exposes the close reason and Cancel flag; the instance is forwarded
		/// as is.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// HelpButtonClicked carries a CancelEventArgs; the form reads it after all handlers, this
		/// one included, have returned.
		/// </summary>
		private void Form_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_InputLanguageChanged(object sender, InputLanguageChangedEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_InputLanguageChanging(object sender, InputLanguageChangingEventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MaximizedBoundsChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MaximumSizeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MdiChildActivate(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MenuComplete(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MinimumSizeChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ResizeBegin(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_ResizeEnd(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_RightToLeftLayoutChanged(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_Shown(object sender, EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Declared with System.EventArgs although attached as a ScrollEventHandler; contravariance
		/// lets the method bind, and the ScrollEventArgs instance still reaches the expression.
		/// </summary>
		private void Form_Scroll(object sender, System.EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Attached only when the owner's form is an MDBaseForm and EventType is Initing; the
		/// Initing event is declared on that class.
		/// </summary>
		private void Form_Initing(object sender, System.EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Attached only when EventType is Inited and the owner's form is an MDBaseForm, through
		/// the same cast used for Initing.
		/// </summary>
		private void Form_Inited(object sender, System.EventArgs e)
		{
			ExecuteExpress(e);
		}

		private void Form_MainMenuMerging(object sender, System.EventArgs e)
		{
			ExecuteExpress(e);
		}

		/// <summary>
		/// Attached under the same MDBaseForm requirement as Initing and Inited, for the
		/// ActiveControlChanged event declared on that class.
		/// </summary>
		private void Form_ActiveControlChanged(object sender, System.EventArgs e)
		{
			ExecuteExpress(e);
		}

		#endregion
	}
}
