/*
 * Provides a date-time editor whose Text is bound to one field through an MDFieldBind, with
 * editing gated by that field's state. On each binding change the control releases the previous
 * hook and Binding, binds Text to the new column, and recomputes ReadOnly at once. Key input and
 * the drop-down popup are refused separately whenever the field's CheckEditing rejects the current
 * row. Dispose detaches the handlers and closes the field binding and color helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Forms
{
    /// <summary>
    /// DateTimePicker编辑栏。
    /// </summary>
    [ToolboxItem(true)]
    public class MDDateTimeEdit : MDBaseDateTimeEdit, IUnit
    {
        /// <summary>
        /// 栏位。
        /// </summary>
        private MDFieldBind fieldBind = null;

        /// <summary>
        /// 绑定。
        /// </summary>
        private Binding binding = null;

        /// <summary>
        /// 颜色。
        /// </summary>
        private MDControlColor colors = null;

        /// <summary>
        /// Backing store for EditWrapper; cleared in Dispose.
        /// </summary>
        private IEditWrapper bx = null;

        /// <summary>
        /// 解除上次绑定的事件。
        /// </summary>
        private Action unhookBindEvents = null;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper
        {
            get { return bx; }
            set { bx = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DesignVisible(true), DisplayName("栏位"), Category("资料")]
        public MDFieldBind DataBind
        {
            get { return fieldBind; }
        }

        /// <summary>
        /// 初始化。
        /// </summary>
        public MDDateTimeEdit()
        {
            colors = new MDControlColor(this);
            fieldBind = new MDFieldBind(this);
            // A change to the bound field runs OnMDBindChanged, which does the actual data
            // binding.
            fieldBind.BindChanged += new EventHandler(OnMDBindChanged);
        }

        public MDDateTimeEdit(IEditWrapper editWrapper)
            : this()
        {
            this.EditWrapper = editWrapper;
            // Define must be non-null here, because its ToolTip is read directly.
            this.ToolTip = editWrapper.Define.ToolTip;
        }

        /// <summary>
        /// 处理按键。
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (DataBind == null || DataBind.Field == null)
                return base.ProcessKeyPreview(ref m);
            // When editing is refused, returning true marks the key message as handled, so it
            // never reaches the editor.
            bool result = DataBind.Field.CheckEditing(DataBind.BindSource, DataBind.Field.Row, false);
            if (!result)
                return true;
            else
                return base.ProcessKeyPreview(ref m);
        }

        protected override bool CanShowPopup
        {
            get
            {
                // The popup opens only if the base allows it and the field's current row may be
                // edited.
                if (DataBind != null && DataBind.Field != null)
                    return base.CanShowPopup && DataBind.Field.CheckEditing(DataBind.BindSource, DataBind.Field.Row, false);
                else
                    return base.CanShowPopup;
            }
        }

        /// <summary>
        /// 绑定改变。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMDBindChanged(object sender, EventArgs e)
        {
            // The old hook is released first, so a rebinding never leaves the previous field
            // driving this control.
            if (unhookBindEvents != null)
            {
                unhookBindEvents();
                unhookBindEvents = null;
            }
            if (DataBind.Field != null)
            {
                unhookBindEvents = DataBind.HookUpdatable(Table_UpdatableChanged);

                // Runs the handler once now, so ReadOnly matches the new field without waiting for
                // a change event.
                Table_UpdatableChanged(DataBind.Field, EventArgs.Empty);
            }
            // The old Binding is removed first, since a control accepts only one binding per
            // property.
            if (binding != null)
            {
                this.DataBindings.Remove(binding);
                binding = null;
            }
            if (fieldBind != null && fieldBind.Field != null)
                this.binding = DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);
        }

        /// <summary>
        /// 修改性改变。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Table_UpdatableChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                try
                {
                    try
                    {
                        // Read-only when the field or its table definition is not updatable, or
                        // when the source has no current row (position -1). For example, an
                        // updatable field on an empty list stays read-only. Any exception leaves
                        // ReadOnly unchanged.
                        this.Properties.ReadOnly = !(DataBind.Field.Updatable 
                            && DataBind.Field.Table.Define.IsUpdatable) || DataBind.BindSource.Position < 0;
                    }
                    catch { }
                }
                finally
                {
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (fieldBind != null)
            {
                // A new delegate for the same method on this instance matches the one added
                // earlier, so this detaches it.
                fieldBind.BindChanged -= new EventHandler(OnMDBindChanged);
                if (fieldBind.Field != null)
                    fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if (fieldBind.Table != null)
                    fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if (fieldBind.BindSource != null)
                    fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);

                // The field binding and colors are closed and nulled, so a repeated Dispose skips
                // these blocks.
                fieldBind.Close();
                fieldBind = null;
            }
            this.EditWrapper = null;
            if (colors != null)
            {
                colors.Close();
                colors = null;
            }

            base.Dispose(disposing);
        }
    }
}
