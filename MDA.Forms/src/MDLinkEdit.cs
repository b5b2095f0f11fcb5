/*
 * A hyperlink editor bound to one field through MDFieldBind. Each BindChanged replaces the
 * updatable hooks and the WinForms binding of Text to the field's column. The hooked handler keeps
 * ReadOnly in step with the field, its table and the current row. After the base handling, a click
 * passes the field and the current row to the field's Relation method.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(true)]
    public class MDLinkEdit : MDBaseLinkEdit, IUnit
    {
        private MDFieldBind fieldBind;
        Binding binding;//编辑器绑定对象
        /// <summary>
        /// Detaches the handlers attached by HookUpdatable; it is called and cleared before a new
        /// field is hooked.
        /// </summary>
        Action unbindHandlers;
        MDControlColor colors;

        #region 构造方法
        /// <summary>
        /// 构造不绑定栏位的编辑器
        /// </summary>
        public MDLinkEdit()
            : base()
        {
            fieldBind = new MDFieldBind(this);
            fieldBind.BindChanged += new EventHandler(OnMDBindChanged);
        }

        public MDLinkEdit(IEditWrapper editWrapper)
         : this()
        {
            this.EditWrapper = editWrapper;
            this.ToolTip = editWrapper.Define.ToolTip;
        }
        #endregion

        #region 有关IUnit的实现
        /// <summary>
        /// Mda框架的栏位绑定
        /// </summary>
        [DisplayName("栏位")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DesignVisible(true)]
        [Category("资料")]
        public MDFieldBind DataBind
        {
            get
            {
                return fieldBind;
            }
        }
        #endregion

        private void OnMDBindChanged(object sender, EventArgs e)
        {
            // Old hooks are released before new ones are attached, so a rebound editor does not
            // react to the previous field's changes.
            if (unbindHandlers != null)
            {
                unbindHandlers();
                unbindHandlers = null;
            }
            if (fieldBind != null && fieldBind.Field != null)
            {
                unbindHandlers = fieldBind.HookUpdatable(Table_UpdatableChanged);
                // Applying the rule at once sets ReadOnly for the new field without waiting for a
                // change event.
                Table_UpdatableChanged(fieldBind.Field, EventArgs.Empty);
            }

            if (binding != null)
            {
                this.DataBindings.Remove(binding);
                binding = null;
            }

            if (fieldBind.Field != null)
                binding = this.DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);

        }

        #region 字段改变时改变编辑器属性
        private void Table_UpdatableChanged(object sender, EventArgs e)
        {
            //设计器模式不设置
            if (this.DesignMode)
                return;

            try
            {
                // Read-only when the field or its table definition is not updatable, or when the
                // bind source has no current row; with Position at -1, even an updatable field
                // stays read-only.
                this.Properties.ReadOnly = !(fieldBind.Field.Updatable && fieldBind.Field.Table.Define.IsUpdatable)  || fieldBind.BindSource.Position < 0;
            }
            finally { }
        }
        #endregion


        #region 处理Dock类型的按钮点击事件
        protected override void DoClick()
        {
            base.DoClick();
            // Relation runs only when a field is bound, and it receives the bind source's current
            // row.
            if (fieldBind != null && fieldBind.Field != null)
                fieldBind.Field.Relation(fieldBind.Field, fieldBind.BindSource.Row);
        }
        #endregion

        #region 释放由编辑器生成的对象
        protected override void Dispose(bool disposing)
        {

            // Detaches the bind-changed handler and this editor's handler from the field, table
            // and bind source events before closing the binding; delegates built from the same
            // method and instance compare equal, so each removal matches any subscription of that
            // method on this instance.
            if (fieldBind != null)
            {
                fieldBind.BindChanged -= new EventHandler(OnMDBindChanged);
                if (fieldBind.Field != null)
                    fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if( fieldBind.Table != null)
                    fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
                if (fieldBind.BindSource != null)
                    fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);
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
        #endregion

        #region 可视化关联

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEditWrapper EditWrapper { get; set; }

        #endregion
    }
}
