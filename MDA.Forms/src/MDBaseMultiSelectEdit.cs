/*
 * Read-only popup editor that hands a DataTable, together with display and value field names, to a
 * PopupMultiSelectEditForm and reads the chosen value back from it. It registers itself under one
 * name together with MDRepositoryItemMultiSelectEdit and MultiSelectEditViewInfo. Settings made
 * before the popup exists are only stored in fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using Welroren.MDA.Base.Events;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms {
    [ToolboxItem(false)]
    public class MDBaseMultiSelectEdit: DevExpress.XtraEditors.PopupBaseEdit {
        private DataTable _SourceTable;
        private string _SourceDisplayField;
        private string _SourcevalueField;
        
        public MDBaseMultiSelectEdit() {
            // Text cannot be typed, so the value comes only through the popup; the repository item
            // keeps the button enabled despite ReadOnly. MenuManager takes whatever MainManager is
            // at construction, which is null if no manager has been initialised at run time.
            Properties.ReadOnly = true;
            MenuManager = MDBarManager.MainManager;
            EnterMoveNextControl = true;
        }

        [Browsable(false)]
        public override string EditorTypeName {
            get {
                return "MDBaseMultiSelectEdit";
            }
        }

        protected override EditorClassInfo EditorClassInfo {
            get {
                // Must match the name and types returned by MDRepositoryItemMultiSelectEdit, so
                // that the editor and its repository item resolve to the same registration.
                return new EditorClassInfo("MDBaseMultiSelectEdit", typeof(MDBaseMultiSelectEdit), 
                    typeof(MDRepositoryItemMultiSelectEdit),
                    typeof(MultiSelectEditViewInfo), 
                    new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), 
                    true, EditImageIndexes.PopupEdit, typeof(DevExpress.Accessibility.PopupEditAccessible));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MDRepositoryItemMultiSelectEdit Properties {
            get {
                // Null if the base properties are a repository item of another type.
                return base.Properties as MDRepositoryItemMultiSelectEdit;
            }
        }

        protected override DevExpress.XtraEditors.Popup.PopupBaseForm CreatePopupForm() {
            return new PopupMultiSelectEditForm(this);
        }

        public DataTable SourceTable {
            get { return this._SourceTable; }
            set {
                // If the popup hasn't been created yet, only the field is set; an existing popup
                // receives the new value at once. The two setters below work the same way.
                this._SourceTable = value;
                if (PopupForm != null)
                    (PopupForm as PopupMultiSelectEditForm).SetSourceTable(value);
            }
        }

        public string SourceDisplayField {
            get { return this._SourceDisplayField; }
            set {
                this._SourceDisplayField = value;
                if (PopupForm != null)
                    (PopupForm as PopupMultiSelectEditForm).SetSourceDisplayMember(value);
            }
        }

        public string SourcevalueField {
            get { return this._SourcevalueField; }
            set {
                this._SourcevalueField = value;
                if (PopupForm != null)
                    (PopupForm as PopupMultiSelectEditForm).SetSourceValueMember(value);
            }
        }

        protected override void DoClosePopup(PopupCloseMode closeMode) {
            // Closing while the popup is not open returns without calling the base close.
            if (!IsPopupOpen) return;
            base.DoClosePopup(closeMode);
        }

        protected override void OnEditValueChanging(DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
            base.OnEditValueChanging(e);
        }

        public string SelectedValue {
            get {
                // Before the popup has been created, this returns an empty string rather than
                // null.
                if (this.PopupForm == null) return "";
                return (this.PopupForm as PopupMultiSelectEditForm).SelectValue;
            }
        }

        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);
        }

        protected override void UpdateMenu() {
            base.UpdateMenu();
        }
    }
}
