/*
 * Defines a button-edit text box and a data-bound version of it. MDBaseTextBox adds an edit gate
 * driven by OnEditorEditable, a ReadOnly shortcut to its repository item, and select-all handling
 * for one window message. MDTextBox ties the control to a field through MDFieldBind: each bind
 * change re-hooks the updatable notifications that set ReadOnly and replaces the single Text
 * binding, whose Format and Parse go through the field. Its key, mouse and focus overrides route
 * F3 and double-click to Seek or Relation, swallow keys the field refuses, and register the editor
 * with the workbench while it has focus.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using System.Windows.Forms;
using System.ComponentModel;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Drawing;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
	public class MDBaseTextBox: DevExpress.XtraEditors.ButtonEdit,IEditableEditor
	{
		private EventHandler<EditorEditableEventArgs> IEditableEditor_OnEditorEditable;
		
		public MDBaseTextBox()
			: base()
		{
		}
		protected override EditorClassInfo EditorClassInfo
		{
			get
			{
				// Pairs the editor with MDRepositoryItemTextBox and the custom view info and
				// painter, so Properties casts to that repository type.
				return new EditorClassInfo("MDBaseTextBox", typeof(MDBaseTextBox), typeof(MDRepositoryItemTextBox), typeof(MDTextBoxViewInfo), new MDTextBoxPainter(), true, EditImageIndexes.ButtonEdit, typeof(DevExpress.Accessibility.ButtonEditAccessible));
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new MDRepositoryItemTextBox Properties
		{
			get
			{
				return base.Properties as MDRepositoryItemTextBox;
			}
		}

		/// <summary>
		/// 取得或设定编辑区的资料值
		/// </summary>
		public override object EditValue
		{
			get
			{
				return base.EditValue;
			}
			set
			{
				// When TUtility.Equal reports the stored and new values equal, the base setter is
				// skipped entirely.
				if (TUtility.Equal(base.EditValue, value)) return;
				base.EditValue = value;
			}
		}
		/// <summary>
		/// 取得或设定编辑区的图示风格
		/// </summary>
		public EPaintIconStyle PaintIconStyle
		{
			get
			{
				return this.Properties.PaintIconStyle;
			}
			set
			{
				this.Properties.PaintIconStyle = value;
			}

		}
		protected override TextBoxMaskBox CreateMaskBoxInstance()
		{
			return new MDEditMask(this);
		}
		protected override void WndProc(ref Message m)
		{
			// For this message code, the text is selected and the message is not passed to the
			// base. selectAllOK is cleared so the following mouse-up selects all again.
			if (m.Msg == 0x0BD1)
			{
				this.SelectAll();
				selectAllOK = false;
			}
			else
				base.WndProc(ref m);
		}


		/// <summary>
		/// False only between that message and the next mouse-up; it starts true so ordinary clicks
		/// leave the selection alone.
		/// </summary>
		private bool selectAllOK = true;
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (selectAllOK == false)
			{
				this.SelectAll();
				selectAllOK = true;
			}
		}


		#region IEditableEditor 成员

		public bool ReadOnly
		{
			get
			{
				return this.Properties.ReadOnly;
			}
			set
			{
				this.Properties.ReadOnly = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (this.Events != null)
				this.Events.Dispose();
		}

		public event EventHandler<EditorEditableEventArgs> OnEditorEditable
		{
			add { IEditableEditor_OnEditorEditable += value; }
			remove { IEditableEditor_OnEditorEditable -= value; }
		}
		public bool IsAllowEdit()
		{
			// A modified editor skips the query; otherwise the subscribers' answer in the shared
			// event args decides.
			if (IsModified) return true;//修改过再检查
			if (IEditableEditor_OnEditorEditable != null)
			{
				EditorEditableEventArgs arg = new EditorEditableEventArgs();
				IEditableEditor_OnEditorEditable(this, arg);
				return arg.AllowEdit;
			}
			return true;
		}
		#endregion IEditableEditor 成员
	}
	/// <summary>
	/// 文字输入框控件
	/// </summary>
	[ToolboxItem(true)]
	public class MDTextBox : MDBaseTextBox,IUnit, ISupportRef, IFieldLocate
	{
		/// <summary>
		/// 字段联接及更新
		/// </summary>
		private MDFieldBind fieldBind;
		/// <summary>
		/// Text binding for the current field, kept so the next bind change can remove it before
		/// adding a new one.
		/// </summary>
		private Binding binding;
		/// <summary>
		/// Undo action returned by HookUpdatable; calling it detaches the updatable handlers of the
		/// previous field.
		/// </summary>
		private Action unbindHandlers;
		private MDControlColor colors; 
		//私有字段
		private IEditWrapper iEditWrapper;

		public MDTextBox() : base()
		{
			MenuManager = MDBarManager.MainManager;

			colors = new MDControlColor(this);

			fieldBind = new MDFieldBind(this);
			fieldBind.BindChanged += new EventHandler(_FieldBind_BindChanged);
		}


		public MDTextBox(IEditWrapper editWrapper)
			: this()
		{
			this.EditWrapper = editWrapper;
			// editWrapper and its Define must be non-null, since the tooltip is read from the
			// definition.
			this.ToolTip = editWrapper.Define.ToolTip;
		}

		/// <summary>
		/// 资料连接
		/// </summary>
		[DesignVisible(true), DisplayName("栏位"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("资料")]
		public MDFieldBind DataBind
		{
			get
			{
				return fieldBind;
			}
		}

		void _FieldBind_BindChanged(object sender, EventArgs e)
		{

			// Old hooks are detached before new ones are attached, and ReadOnly is computed
			// immediately instead of waiting for the first notification.
			if (unbindHandlers != null)
			{
				unbindHandlers();
				unbindHandlers = null;
			}
			if (fieldBind.Field != null)
			{
				unbindHandlers = fieldBind.HookUpdatable(Table_UpdatableChanged);

				Table_UpdatableChanged(fieldBind.Field, EventArgs.Empty);
			}

			// The previous binding is removed first because a control's DataBindings cannot hold
			// two bindings to the same property.
			if (binding != null)
			{
				this.DataBindings.Remove(binding);
				binding = null;
			}

			if (fieldBind.Field != null)
			{
				binding = this.DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);
				binding.Format += new ConvertEventHandler(binding_Format);
				binding.Parse += new ConvertEventHandler(binding_Parse);
			}
		}

		/// <summary>
		/// 字段格式: 显示字段的格式化文本 (枚举的项目标题等), 输入的文本由字段解析回值
		/// </summary>
		void binding_Format(object sender, ConvertEventArgs e)
		{
			object text = e.Value;
			// FormatValue fills text by reference. Only when it returns true does the formatted
			// text replace the raw value.
			if (fieldBind.Field.FormatValue(this, fieldBind.BindSource.Row, ref text, e.Value))
				e.Value = text;
		}

		void binding_Parse(object sender, ConvertEventArgs e)
		{
			System.Data.DataRow row = fieldBind.BindSource.Row;
			object value = e.Value, text = null;
			// If the typed text equals what the stored value formats to, the stored value is kept
			// rather than reparsed. For example, a field holding 1 shown as a caption keeps 1 when
			// the caption is left unchanged. Otherwise ParseValue converts the text, and if it
			// fails e.Value stays as typed.
			if (row != null && fieldBind.Field.FormatValue(this, row, ref text, fieldBind.Field[row]) && Equals(text, e.Value))
				e.Value = fieldBind.Field[row]; //显示的仍是字段值的文本: 值不变
			else if (fieldBind.Field.ParseValue(this, row, e.DesiredType, ref value))
				e.Value = value;
		}

		/// <summary>
		/// 仅在作业区，才可以更新栏位资料
		/// </summary>
		void Table_UpdatableChanged(object sender, EventArgs e)
		{
			if (this.DesignMode == false)
			{
				// The box is editable only when the field and its table definition are updatable
				// and the bind source has a current row. A Position of -1 makes it read-only.
				this.Properties.ReadOnly = !(fieldBind.Field.Updatable && fieldBind.Field.Table.Define.IsUpdatable) || fieldBind.BindSource == null || fieldBind.BindSource.Position < 0;
			}
		}

		protected override void UpdateMaskBoxProperties(bool always)
		{
			// The selection is saved because the base call and the helper can reset it. When the
			// helper reports a mask change, the display text is rebuilt before the selection is
			// restored.
			int start = SelectionStart;
			int length = SelectionLength;
			base.UpdateMaskBoxProperties(always);

			if (MDControlHelper.UpdateMaskBoxProperties(fieldBind, this.MaskBox))
				this.UpdateDisplayText();
			SelectionStart = start;
			SelectionLength = length;
		}

		protected override void UpdateMenu()
		{
			base.UpdateMenu();
			MenuPopupService.AppendMenus(this.EditWrapper, this.Menu.Items);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			// Plain double-click seeks and Ctrl+double-click opens the relation; other modifier
			// combinations do nothing.
			if (ModifierKeys == Keys.None)
				this.Seek();
			else if (ModifierKeys == Keys.Control)
				this.Relation();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Keys already handled earlier are not routed further.
			if (e.Handled) return;
			if (e.Modifiers == Keys.None && e.KeyCode == Keys.F3)
				this.Seek();
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F3)
				this.Relation();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			IBaseMDForm form = this.EditWrapper == null ? null : this.EditWrapper.Owner;
			if (form != null)
				form.CurrentUnit = this;
			base.OnMouseDown(e);
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			if (fieldBind != null && fieldBind.BindSource != null && fieldBind.Field != null)
			{
				// When the field refuses editing, returning true marks the key as handled so it
				// never reaches the editor.
				bool ret = fieldBind.Field.CheckEditing(fieldBind.BindSource, fieldBind.Field.Row, false);
				if (!ret) return true;
			}

			return base.ProcessKeyPreview(ref m);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			WorkbenchService.Workbench.AddActiveEditor(this, this.EditWrapper);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			WorkbenchService.Workbench.DeleteActiveEditor();
			base.OnLostFocus(e);
		}


		protected override void Dispose(bool disposing)
		{
			if (colors != null)
			{
				colors.Close();
				colors = null;
			}


			if (fieldBind != null)
			{
				// New delegate instances remove the handlers because delegates with the same
				// target and method compare equal.
				fieldBind.BindChanged -= new EventHandler(_FieldBind_BindChanged);
				if (fieldBind.Field != null)
					fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
				if (fieldBind.Table != null)
					fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
				if (fieldBind.BindSource != null)
					fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);

				fieldBind.Close();
				fieldBind = null;
			}
			this.EditWrapper = null;
			base.Dispose(disposing);
		}

		public void Seek()
		{
			if (fieldBind != null && fieldBind.Field != null)
				fieldBind.Field.Seek(this, fieldBind.BindSource);
		}

		public bool CanSeek()
		{
			return fieldBind != null && fieldBind.Field != null && fieldBind.Field.CanSeek;
		}

		public void Relation()
		{
			// Relation passes the bind source's current row.
			if (fieldBind != null && fieldBind.Field != null)
			{
                fieldBind.Field.Relation(this, fieldBind.BindSource.Row);
			}
		}

		public bool CanRelation()
		{
			return fieldBind != null && fieldBind.Field != null && fieldBind.Field.CanRelation;
		}

		public void DoFieldLocate()
		{
			MDControlHelper.DoLocateField(this.DataBind.Field);
		}
    #region IUnit 成员

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public IEditWrapper EditWrapper
    {
      get { return iEditWrapper; }
      set { iEditWrapper = value; }
    }

    #endregion
  }
}
