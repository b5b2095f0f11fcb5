/*
 * Creates an MDComboBox for an edit wrapper. It finds the owner entity's bind source for the
 * define's table and looks up the field there. The editor gets an uppercase "TABLE.COLUMN" bind
 * string, the field's settings and an Enabled state that needs both field and table to be
 * updatable. With no Define or Owner it returns null.
 */
using Welroren.MDA.Core;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
  public class MDComboBoxBuilder : BaseEditBuilder
  {
    public override object Build(IEditWrapper editWrapper)
    {
      if (editWrapper.Define == null || editWrapper.Owner == null)
        return null;

      var bindSource = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
      var field = bindSource.Table.Fields[editWrapper.Define.Field.Name];

      MDComboBox editor = new MDComboBox(editWrapper);
      editor.DataBind.Entity = editWrapper.Owner.Entity;
      editor.Name = editWrapper.EditName;
      // A table "orders" with column "qty" gives the bind string "ORDERS.QTY".
      editor.DataBind.BindString = bindSource.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
      editor.Properties.SetValues(field);
      editor.Enabled = field.Updatable && field.Table.Define.IsUpdatable;

      if (editWrapper.ParentEdit != null)
      {
        // Inside a parent edit, the parent's wrapper around the editor is returned and kept in
        // Wrapper, while EditItem still refers to the combo box itself.
        var parentWrapper = editWrapper.ParentEdit.CreateEdit(editor);
        editWrapper.Wrapper = parentWrapper;
        editWrapper.EditItem = editor;
        return parentWrapper;
      }
      else
      {
        editWrapper.EditItem = editor;
        return editor;
      }
    }
  }
}
