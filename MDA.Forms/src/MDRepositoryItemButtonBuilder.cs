/*
 * Builds an ellipsis button editor for a control definition and records it on the edit wrapper.
 * Clicking the button does one of two things. If the definition has both a table and a field, it
 * runs that field's relation against the current row of the table's bind source. Otherwise it
 * executes the function named by Function_ID. When the wrapper has a parent edit, the repository
 * item is handed to it, and the parent's result becomes the wrapper's EditItem.
 */
namespace Welroren.MDA.Forms
{
	using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using Welroren.MDA.Base;


    public class MDRepositoryItemButtonBuilder : BaseEditBuilder
	{
		public override object Build(IEditWrapper editWrapper)
		{
			// Without a definition or an owner, nothing is built and null is returned.
			if (editWrapper.Define == null || editWrapper.Owner == null)
				return null;
			MDRepositoryItemButtonEdit repositoryItemTextEdit = new MDRepositoryItemButtonEdit(editWrapper);
            repositoryItemTextEdit.AutoHeight = false;

            // Configures the item's first button as the default ellipsis button.
            repositoryItemTextEdit.Buttons[0].IsDefaultButton = true;
            repositoryItemTextEdit.Buttons[0].Kind = ButtonPredefines.Ellipsis;
            repositoryItemTextEdit.Buttons[0].Enabled = true;
            repositoryItemTextEdit.LookAndFeel.UseDefaultLookAndFeel = true;
            repositoryItemTextEdit.Name = editWrapper.Define.Control_Name;
            
            repositoryItemTextEdit.ButtonClick += new ButtonPressedEventHandler(delegate(Object sender, ButtonPressedEventArgs e)
            {
                // Both Table and Field are required for the relation path; if either is missing,
                // the click falls through to the function lookup.
                if (editWrapper.Define.Table != null && editWrapper.Define.Field != null)
                {
                    TBindSource source = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
                    MDField field = source.Table.Fields[editWrapper.Define.Field.Name];
                    // A field name absent from the table makes the click do nothing.
                    if (field != null)
                        field.Relation(field, source.Row);
                }
                else
                {
                    MDFunctionClient func = editWrapper.Owner.Entity.Funcs[editWrapper.Define.Function_ID, false];
                    if (func != null)
                        func.Execute((object)func);
                }
            });
			// With a parent edit, Wrapper holds the repository item and EditItem holds the
			// parent's created editor. Without one, the repository item itself is the EditItem and
			// Wrapper is left unchanged.
			if (editWrapper.ParentEdit != null)
			{
				object obj = editWrapper.ParentEdit.CreateEdit(repositoryItemTextEdit);
				editWrapper.Wrapper = repositoryItemTextEdit;
				editWrapper.EditItem = obj;
				return obj;
			}
			else
			{
				editWrapper.EditItem = repositoryItemTextEdit;
                return repositoryItemTextEdit;
			}
		}
	}
}
