/*
 * Builds a password text repository item for a bound field, masking input with '*'. When the field
 * can seek, is updatable and its table allows edits, an ellipsis button calls the field's Seek and
 * refreshes the parent on success. The item is then either wrapped by the parent edit or returned
 * directly, and stored on the wrapper.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraEditors.Controls;

namespace Welroren.MDA.Forms
{
    public class MDRepositoryPasswordBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            // Without a definition or owner there is no source to bind, so nothing is built.
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            MDRepositoryItemTextBox edit = new MDRepositoryItemTextBox(editWrapper);
            edit.PasswordChar = '*';
            TBindSource source = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
            MDField field = source.Table.Fields[editWrapper.Define.Field.Name];            
            if (field.CanSeek && field.Updatable && field.Table.AllowEdit)
            {
                EditorButton btn = new EditorButton(ButtonPredefines.Ellipsis);
                edit.Buttons.Add(btn);
                edit.ButtonClick += delegate(object sender, ButtonPressedEventArgs e) 
                { 
                    if(e.Button.Kind == ButtonPredefines.Ellipsis)
                    {
                        if(field.Seek(editWrapper.ParentEdit as Control, source, field.Row) && editWrapper.ParentEdit is IRefsh)
                            (editWrapper.ParentEdit as IRefsh).RefshControl();   
                    }                    
                };
            }
            if (editWrapper.ParentEdit != null)
            {
                // The parent wraps the item; the wrapper keeps both the inner item and the
                // parent's result.
                object editItem = editWrapper.ParentEdit.CreateEdit(edit);
                editWrapper.Wrapper = edit;
                editWrapper.EditItem = editItem;
                return editItem;
            }
            else
            {
                editWrapper.EditItem = edit;
                return edit;
            }
        }

    }
}
