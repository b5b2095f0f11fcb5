/*
 * A DevExpress hyperlink editor that registers its own repository item, view info and painter
 * types. IsShowBrowser decides whether following the link may launch a browser, and the standard
 * right-click menu is replaced with ShowMenu. Outside code can veto editing: IsAllowEdit raises
 * OnEditorEditable and returns the AllowEdit value the handlers leave behind.
 */
using System;
using Welroren.MDA.Base;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
    public class MDBaseLinkEdit : HyperLinkEdit, IEditableEditor
    {
        private EventHandler<EditorEditableEventArgs> eu;
        /// <summary>
        /// False by default, so CanShowBrowser blocks the browser until IsShowBrowser is set to
        /// true.
        /// </summary>
        private bool isShowBrowser = false;

        #region 构造方法
        /// <summary>
        /// 构造不绑定栏位的编辑器
        /// </summary>
        public MDBaseLinkEdit(): base()
        {
        }
        #endregion

        #region 是否显示浏览器
        /// <summary>
        /// 是否显示浏览器
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsShowBrowser
        {
            get
            {
                return isShowBrowser;
            }
            set
            {
                isShowBrowser = value;
            }
        }
        #endregion

        #region 属性
        protected override EditorClassInfo EditorClassInfo
        {
            get
            {
                // Ties the editor name to MDRepositoryItemHyperLinkEdit, MDHyperLinkEditViewInfo
                // and MDHyperLinkEditPainter; the Properties override below relies on the
                // repository item being of this type.
                return new EditorClassInfo(
                    "MDBaseLinkEdit",
                    typeof(MDBaseLinkEdit),
                    typeof(MDRepositoryItemHyperLinkEdit),
                    typeof(MDHyperLinkEditViewInfo),
                    new MDHyperLinkEditPainter(), true, EditImageIndexes.TextEdit,
                    typeof(DevExpress.Accessibility.ButtonEditAccessible));

            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new MDRepositoryItemHyperLinkEdit Properties
        {
            get { return base.Properties as MDRepositoryItemHyperLinkEdit; }
        }

        public bool ReadOnly
        {
            // 设置编辑器的只读属性（属性编辑器中没有该属性）
            get { return this.Properties.ReadOnly; }
            set { this.Properties.ReadOnly = value; }
        }
        #endregion

        #region 右键菜单
        const int WM_CONTEXTMENU = 0x007B;
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The context-menu message is consumed and never reaches base.WndProc, so the default
            // menu does not appear; when the editor lacks focus the text is selected first, and
            // the menu opens at the mouse position converted to client coordinates.
            if (m.Msg == WM_CONTEXTMENU)
            {
                if (!Focused) SelectAll();
                ShowMenu(this.PointToClient(Control.MousePosition));
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (Events != null)
            {
                Events.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 修改只读编辑器
        protected override bool CanShowBrowser(DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            return isShowBrowser;
        }
        #endregion


       

        #region IEditableEditor 成员

        public event EventHandler<EditorEditableEventArgs> OnEditorEditable
        {
            // Add and remove lock on the instance, so concurrent handler changes do not
            // interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.eu += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.eu -= value;
            }
        }

        public bool IsAllowEdit()
        {
            // A modified editor is always editable, so handlers are consulted only before the
            // first change; all handlers share one args object and the last value written to
            // AllowEdit wins, and with no handlers the result is true.
            if (this.IsModified)
                return true;
            else if (eu != null)
            {
                EditorEditableEventArgs e = new EditorEditableEventArgs();
                eu(this, e);
                return e.AllowEdit;
            }
            return true;
        }

        #endregion
    }
}
