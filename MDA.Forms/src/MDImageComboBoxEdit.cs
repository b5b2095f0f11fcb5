/*
 * A data-bound image combo box that owns an MDFieldBind. Each time the bind changes, it rewires an
 * updatable-change subscription and a WinForms Binding of EditValue to the bound column. Read-only
 * state is recomputed from field and table updatability and from the bind source's position.
 * Dispose detaches handlers and closes the bind and the color helper. The constructor taking an
 * edit wrapper runs the default constructor first, then stores the wrapper and its tooltip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(true)]
	public class MDImageComboBoxEdit :MDBaseImageComboBoxEdit,IUnit
	{
		/// <summary>
		/// Created in the default constructor and set to null in Dispose.
		/// </summary>
		protected MDFieldBind fieldBind;
		private Binding binding;
		/// <summary>
		/// Holds the undo delegate returned by HookUpdatable. It is invoked and cleared before
		/// every rehook, so handlers from an earlier bind do not pile up.
		/// </summary>
		private Action unbindHandlers;
        private MDControlColor colors;
        private IEditWrapper wrapper;

        /// <summary>
        /// 字段绑定
        /// </summary>
        [Category("资料")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("栏位")]
		[DesignVisible(true)]
		public MDFieldBind DataBind
		{
			get
			{
				return fieldBind;
			}
		}

        #region Construct Methods

		public MDImageComboBoxEdit() 
        {
			fieldBind = new MDFieldBind(this);
			fieldBind.BindChanged += new EventHandler(FieldBind_BindChanged);
            colors = new MDControlColor(this);
            MenuManager = MDBarManager.MainManager;
		}


        public MDImageComboBoxEdit(IEditWrapper editWrapper):this()
        {
            EditWrapper = editWrapper;
            ToolTip = editWrapper.Define.ToolTip;
        }

        #endregion

        /// <summary>
        /// 字段绑定事件
        /// </summary>
		private void FieldBind_BindChanged(object sender, System.EventArgs e)
		{

			// The old subscription is undone first. When the bind now has no field, nothing is
			// hooked again, and no binding is re-added below.
			if (unbindHandlers != null)
			{
				unbindHandlers();
				unbindHandlers = null;
			}
			if (fieldBind != null && fieldBind.Field != null) 
			{
				unbindHandlers = fieldBind.HookUpdatable(Table_UpdatableChanged);
				// Called once right away, so the read-only state matches the new field without
				// waiting for a change event.
				Table_UpdatableChanged(fieldBind.Field, EventArgs.Empty);
			}


			// The old binding is removed before the new one is added, so EditValue is never bound
			// twice. The true argument turns on formatting.
			if (binding != null) 
			{
				DataBindings.Remove(binding);
				binding = null;
			}
			if (fieldBind != null && fieldBind.Field != null)
				binding = DataBindings.Add("EditValue",fieldBind.BindSource,fieldBind.Field.ColumnName,true);
		}

        /// <summary>
        /// 控件可更新事件
        /// </summary>
		private void Table_UpdatableChanged(object sender, EventArgs e)
		{
			// Skipped in design mode.
			if (!DesignMode)
			{
				try 
				{
                    // The editor is read-only unless both the field and its table are updatable
                    // and the bind source has a current row. For example, an updatable field and
                    // table with Position -1 still give read-only.
                    Properties.ReadOnly = !(fieldBind.Field.Updatable && fieldBind.Field.Table.Define.IsUpdatable) || fieldBind.BindSource.Position < 0;
				}
                finally
				{
				}
			}
		}

        /// <summary>
        /// 更新屏蔽盒属性
        /// </summary>
        /// <param name="always">保留选择</param>
        protected override void UpdateMaskBoxProperties(bool always)
        {
            // The selection is saved before the base update and restored after it, so the caret
            // and selection stay as they were. When MDControlHelper reports a change, the display
            // text is refreshed in between.
            int start = SelectionStart;
            int len = SelectionLength;
            base.UpdateMaskBoxProperties(always);
            if (MDControlHelper.UpdateMaskBoxProperties(fieldBind, MaskBox))
                UpdateDisplayText();
            this.SelectionStart = start;
            this.SelectionLength = len;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing) 
		{
			if (disposing) 
			{
				if (fieldBind != null)
				{
					// Table_UpdatableChanged is removed from the field, the table and the bind
					// source's position event separately before the bind is closed.
					fieldBind.BindChanged -= new EventHandler(FieldBind_BindChanged);
					if (fieldBind.Field != null)
						fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
					if (fieldBind.Table != null)
						fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
					if (fieldBind.BindSource != null)
						fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);
					fieldBind.Close();
					fieldBind = null;

				}
                if (colors != null)
                {
                    colors.Close();
                    colors = null;
                }
                EditWrapper = null;
			}
			base.Dispose(disposing);
		}

        #region IUnit
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEditWrapper EditWrapper { get => wrapper; set => wrapper = value; }
        #endregion




    }
}
