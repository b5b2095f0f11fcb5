/*
 * Defines a DevExpress radio group editor and its matching repository item, linked through
 * EditorClassInfo so the framework can pair MDBaseRadioGroup with MDRepositoryItemRadioGroup. The
 * editor exposes an OnEditorEditable event that subscribers use to decide whether editing is
 * allowed, and IsAllowEdit raises it only when the value is not already modified. The repository
 * item's Properties returns the item itself, while the editor's Properties casts the base item to
 * the derived type.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using System.Runtime.CompilerServices;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
    public class MDBaseRadioGroup : RadioGroup, IEditableEditor
    {
        DXPopupMenu Menu;
        public MDBaseRadioGroup()
        {
            Menu = new DXPopupMenu();
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get
            {

                // Lists the editor name, editor type, repository item type, view info and painter
                // together so the framework can map between them; the name matches EditorTypeName
                // in the repository item.
                return new EditorClassInfo("MDBaseRadioGroup", typeof(MDBaseRadioGroup), typeof(MDRepositoryItemRadioGroup), typeof(RadioGroupViewInfo), new RadioGroupPainter(), true, EditImageIndexes.RadioGroup);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        new public MDRepositoryItemRadioGroup Properties
        {
            get
            {
                // Yields null if the underlying properties object is not an
                // MDRepositoryItemRadioGroup.
                return base.Properties as MDRepositoryItemRadioGroup;
            }
        }

        /// <summary>
        /// Backing delegate for OnEditorEditable; the custom add and remove accessors are
        /// synchronized on this instance.
        /// </summary>
        private EventHandler<EditorEditableEventArgs> OnEditorEditableEvent;

        public event EventHandler<EditorEditableEventArgs> OnEditorEditable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnEditorEditableEvent += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnEditorEditableEvent -= value;
            }
        }

        /// <summary>
        /// Returns true once the value is modified, or when nobody subscribes; otherwise every
        /// handler receives the same args and whatever AllowEdit holds after all of them run
        /// decides the result.
        /// </summary>
        public bool IsAllowEdit()
        {
            if (IsModified)
                return true;
            else if (OnEditorEditableEvent != null)
            {
                EditorEditableEventArgs e = new EditorEditableEventArgs();
                OnEditorEditableEvent(this, e);
                return e.AllowEdit;
            }
            else
                return true;
        }
      
    }

    public class MDRepositoryItemRadioGroup : RepositoryItemRadioGroup
    {

        public MDRepositoryItemRadioGroup()
            : base()
        {          
        }

        protected new MDBaseRadioGroup OwnerEdit
        {
            get
            { 
                return base.OwnerEdit as MDBaseRadioGroup; 
            }
        }

        public override string EditorTypeName { get { return "MDBaseRadioGroup"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get
            {

                return new EditorClassInfo("MDBaseRadioGroup", typeof(MDBaseRadioGroup),
                    typeof(MDRepositoryItemRadioGroup), typeof(RadioGroupViewInfo), new RadioGroupPainter(), true, EditImageIndexes.RadioGroup);
            }
        }

        new public MDRepositoryItemRadioGroup Properties
        {
            get
            { return this; }
        }

        public override BaseEdit CreateEditor()
        {
            MDBaseRadioGroup edit = base.CreateEditor() as MDBaseRadioGroup;
            return edit;
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
    }
}
