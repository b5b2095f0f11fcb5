/*
 * A multiline text box whose Text is data-bound to one column chosen through an MDFieldBind, and
 * whose read-only state follows whether the field and its table are updatable and whether the
 * bound source has a current row. Each bind change removes the previous updatable hook and Text
 * binding before attaching new ones. Key preview asks the field whether editing may begin. A plain
 * double-click asks the field to seek. Dispose detaches handlers and closes the bind and color
 * helpers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Welroren.MDA.Base;
using Welroren.MDA.Core;


namespace Welroren.MDA.Forms {
    /// <summary>
    /// 与资料表绑定的文字输入盒，可以输入单字段的文字数值。
    /// </summary>
    [ToolboxItem(true)]
    public class MDMultilineTextBox : MDBaseMultilineTextBox, IUnit {
        private MDFieldBind fieldBind;  //栏位绑定
        private Binding binding;        //内建绑定
        /// <summary>
        /// Delegate returned by HookUpdatable; on each bind change it is invoked once and cleared
        /// before a new one is taken.
        /// </summary>
        private Action unbindHandlers;

        private MDControlColor colors; //颜色组件

        public MDMultilineTextBox() {
            colors = new MDControlColor(this);

            fieldBind = new MDFieldBind(this);  //绑定值
            fieldBind.BindChanged += new EventHandler(OnMDBindChanged);
        }

        private IEditWrapper cx;

        /// <summary>
        /// Chains to the default constructor so the color helper and field bind exist before the
        /// wrapper and its tooltip are applied.
        /// </summary>
        public MDMultilineTextBox(IEditWrapper editItemWrap)
            : this() {
            EditWrapper = editItemWrap;
            ToolTip = editItemWrap.Define.ToolTip;
        }

        [
        DesignVisible(true), 
        DisplayName("栏位"),
        Category("资料"),
        DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)       
        ]
        public MDFieldBind DataBind { get { return fieldBind; } }

        private void OnMDBindChanged(object sender, EventArgs e) {
            if (unbindHandlers != null) {
                unbindHandlers();
                unbindHandlers = null;
            }
			if (fieldBind != null && fieldBind.Field != null) {
                unbindHandlers = fieldBind.HookUpdatable(Table_UpdatableChanged);

                // Run the handler once now so ReadOnly matches the new field without waiting for
                // an event.
                Table_UpdatableChanged(fieldBind.Field, EventArgs.Empty);
            }

            // The old binding must go first, because DataBindings rejects two bindings on the same
            // Text property.
            if (binding != null) {
                DataBindings.Remove(binding);
                binding = null;
            }

            // Formatting is enabled, so values are converted to and from text by the binding.
            if (fieldBind != null && fieldBind.Field != null)
                binding = DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);
        }

        protected void Table_UpdatableChanged(object sender, EventArgs e) {
            // Skipped in the designer so the design surface is not made read-only.
            if (DesignMode) return;
            try {
                // ReadOnly when the field or its table define is not updatable, or when Position
                // is below zero; for example, with both updatable but an empty source (Position
                // -1), the box is read-only.
                this.Properties.ReadOnly = fieldBind != null && (!(fieldBind.Field.Updatable && fieldBind.Field.Table.Define.IsUpdatable) || fieldBind.BindSource.Position < 0);
            } catch (Exception ex) {
                ErrorService.Publish(ex);
            }
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Only a double-click with no Ctrl, Shift or Alt held triggers Seek.
            if (ModifierKeys == Keys.None) Seek();
        }
        protected override bool ProcessKeyPreview(ref Message m) {
            if (fieldBind != null && fieldBind.Field != null) {
                // When CheckEditing refuses, returning true marks the key as handled so it never
                // reaches the editor.
                bool c = fieldBind.Field.CheckEditing(fieldBind.BindSource, fieldBind.Field.Row, false);
                if (!c)
                    return true;
            }
            return base.ProcessKeyPreview(ref m);
        }
        
        protected virtual void Seek()
        {
            if (fieldBind != null && fieldBind.BindSource != null && fieldBind.Field != null) {
                fieldBind.Field.Seek(this, fieldBind.BindSource);
            }
        }

        #region 清理资源

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before Close and before fieldBind is nulled, because
            // Table_UpdatableChanged reads fieldBind.
            if (fieldBind != null)  //清除绑定相关的资料
            {
                fieldBind.BindChanged -= new EventHandler(OnMDBindChanged);
                if (fieldBind.Field != null) fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if (fieldBind.Table != null) fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if (fieldBind.BindSource != null) fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);
                fieldBind.Close();
                fieldBind = null;
            }
            EditWrapper = null; //清理wrapper对象
            if (colors != null)
            {
                colors.Close(); //清理颜色组件
                colors = null;
            }
            base.Dispose(disposing);
        }

        #endregion
         

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper { get { return cx; } set { cx = value; } }

    }
}
