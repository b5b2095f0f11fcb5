/*
 * Repository item for MDBaseMultiSelectEdit. It returns the same editor name and EditorClassInfo
 * as the editor and creates MultiSelectEditViewInfo for painting. It also keeps the popup button
 * enabled on a read-only editor, which MDBaseMultiSelectEdit becomes in its constructor, so the
 * popup remains the way to set a value.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.LookAndFeel;
using DevExpress.Data;

namespace Welroren.MDA.Forms
{
    public class MDRepositoryItemMultiSelectEdit : RepositoryItemPopupBase
    {
        /// <summary>
        /// Gets the owner edit.
        /// </summary>
        /// <value>The owner edit.</value>
        protected MDBaseMultiSelectEdit OwnerEdit
        {
            // Null when the item isn't attached to an MDBaseMultiSelectEdit.
            get { return base.OwnerEdit as MDBaseMultiSelectEdit; }
        }
        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            get
            {
                return "MDBaseMultiSelectEdit";
            }
        }
        /// <summary>
        /// Gets the editor class info.
        /// </summary>
        /// <value>The editor class info.</value>
        protected override DevExpress.XtraEditors.Registrator.EditorClassInfo EditorClassInfo
        {
            get
            {
                // Must match MDBaseMultiSelectEdit.EditorClassInfo, since the editor and this item
                // are registered under the same name.
                return new DevExpress.XtraEditors.Registrator.EditorClassInfo("MDBaseMultiSelectEdit", typeof(MDBaseMultiSelectEdit), 
                    typeof(MDRepositoryItemMultiSelectEdit),
                    typeof(MultiSelectEditViewInfo), 
                    new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), 
                    true, DevExpress.XtraEditors.Registrator.EditImageIndexes.PopupEdit, typeof(DevExpress.Accessibility.PopupEditAccessible));
            }
        }

        public override DevExpress.XtraEditors.BaseEdit CreateEditor() {
            // The base creates the editor from the registered class info; the cast gives null for
            // any other editor type.
            MDBaseMultiSelectEdit editor = base.CreateEditor() as MDBaseMultiSelectEdit;
            return editor;
        }
        
        /// <summary>
        /// 参考RepositoryItemColorEdit属性的定义。
        /// </summary>
        public MDRepositoryItemMultiSelectEdit Properties
        {
            // Returns this item, so code can write item.Properties just as it does with the
            // editor's Properties.
            get { return this; }
        }

        public override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo() {
            return new MultiSelectEditViewInfo(this);
        }

        protected override bool ForceDisableButtonOnReadOnly {
            get {
                return false;
            }
        }
    }
}
