/*
 * An image combo box editor tied to DevExpress through its own repository item, view info and
 * painter types. It ignores value assignments that would not change the value, opens its popup
 * only when a repository flag allows it, and handles the right-click context-menu message itself.
 * Through IsAllowEdit, subscribers of OnEditorEditable can block editing unless the value has
 * already been modified.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Accessibility;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using System.Drawing.Design;


namespace Welroren.MDA.Forms {
    /// <summary>
    /// 下拉菜单
    /// </summary>
    [ToolboxItem(false)]
    public class MDBaseImageComboBoxEdit : ImageComboBoxEdit, IEditableEditor {

        public MDBaseImageComboBoxEdit() {
        }

        /// <summary>
        /// The registration names MDRepositoryItemImageComboBoxEdit as the repository item type,
        /// which is what the Properties cast below relies on; the "as" cast yields null for any
        /// other item type.
        /// </summary>
        protected override EditorClassInfo EditorClassInfo {
            get {
                return new EditorClassInfo("MDBaseImageComboBoxEdit", typeof(MDBaseImageComboBoxEdit), typeof(MDRepositoryItemImageComboBoxEdit), typeof(MDImageComboBoxEditViewInfo), new MDImageComboBoxEditPainter(), true, EditImageIndexes.ComboBoxEdit, typeof(DevExpress.Accessibility.PopupEditAccessible));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new MDRepositoryItemImageComboBoxEdit Properties {
            get { return base.Properties as MDRepositoryItemImageComboBoxEdit; }
        }

        public override object EditValue {
            get {
                return base.EditValue;
            }
            // Returns early when the new value equals the current one, and also when a
            // ComboBoxItem is given whose Value equals the current value. Assigning either the raw
            // value or its item wrapper therefore leaves EditValue untouched. Any other value,
            // including a ComboBoxItem itself, reaches the base unchanged.
            set {
                if (TUtility.Equal(base.EditValue, value))
                    return;
                if (value is DevExpress.XtraEditors.Controls.ComboBoxItem) {
                    if (TUtility.Equal(base.EditValue, (value as DevExpress.XtraEditors.Controls.ComboBoxItem).Value))
                        return;
                }
                base.EditValue = value;
            }
        }

        protected override TextBoxMaskBox CreateMaskBoxInstance() {
            return new MDImageComboxMaskBox(this);
        }

        protected override bool CanShowPopup {
            // The popup opens only when the base allows it and Properties.AllowDropDownItem is
            // true.
            get { return base.CanShowPopup && Properties.AllowDropDownItem; }
        }

        public bool ReadOnly {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }


        protected override void WndProc(ref System.Windows.Forms.Message msg) {
            if (msg.Msg == WinConst.WM_CONTEXTMENU) //鼠标右键事件
            {
                // ShowMenu gets the cursor position in client coordinates. When it reports the
                // menu as handled, the message is not passed to the base, so no default menu
                // follows.
                if (ShowMenu(this.PointToClient(MousePosition)))
                    return;
            }
            base.WndProc(ref msg);
        }

        #region Range Events

        /// <summary>
        /// 是否允许编辑发生事件委托
        /// </summary>
        public event EventHandler<EditorEditableEventArgs> OnEditorEditable;

        #endregion

        #region IEditableEditor 成员



        /// <summary>
        /// A value that is already modified always allows editing. Otherwise, with several
        /// subscribers, each handler is called with the same args object, so the AllowEdit left by
        /// the last handler decides. With no subscribers, editing is allowed.
        /// </summary>
        public bool IsAllowEdit() {
            if (IsModified)   //如果当前值已经改变
                return true;
            if (OnEditorEditable != null)  //触发事件
            {
                EditorEditableEventArgs args = new EditorEditableEventArgs();
                OnEditorEditable(this, args);
                return args.AllowEdit;
            }
            return true;
        }
        #endregion
    }
}
