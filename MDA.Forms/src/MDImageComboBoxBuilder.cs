/*
 * Builds an MDImageComboBoxEdit from an edit wrapper's definition. It resolves the bind source and
 * field by name, fills the items and small images, binds the combo to the owner's entity, and
 * makes it read-only when the field or its table is not updatable. If there is a parent edit, the
 * parent wraps the combo and that wrapper is returned; otherwise the combo itself is returned.
 */
using System;
using Welroren.MDA.Base;
namespace Welroren.MDA.Forms
{
    public class MDImageComboBoxBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;
            TBindSource bindSource = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
            MDField field = bindSource.Table.Fields[editWrapper.Define.Field.Name];
            MDImageComboBoxEdit  imageComboBox = new MDImageComboBoxEdit (editWrapper);
            imageComboBox.Properties.SmallImages = IconService.Normal.ImageList;
            MDGridControl.SetImageComboBoxItems(imageComboBox.Properties, field);
            imageComboBox.DataBind.Entity = editWrapper.Owner.Entity;
            // The bind string is the upper-cased table and column joined by a dot; for example,
            // table "Orders" and column "Status" give "ORDERS.STATUS".
            imageComboBox.DataBind.BindString = bindSource.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            imageComboBox.Name = editWrapper.Define.Control_Name;
            imageComboBox.Properties.ReadOnly = !field.Updatable || !field.Table.Define.IsUpdatable;
            imageComboBox.SelectedIndexChanged += (sender, e) =>
            {
                // Copies the selected item's Value into EditValue. A selected index of -1 clears
                // EditValue to null.
                imageComboBox.EditValue = imageComboBox.SelectedIndex >= 0 ? imageComboBox.Properties.Items[imageComboBox.SelectedIndex].Value : null;
            };
            if (editWrapper.ParentEdit != null)
            {
                object ret = editWrapper.ParentEdit.CreateEdit(imageComboBox);
                // Both the wrapper returned by the parent and the inner combo are stored on the
                // edit wrapper.
                editWrapper.Wrapper = ret;
                editWrapper.EditItem = imageComboBox;
                return ret;
            }
            else
            {
                editWrapper.EditItem = imageComboBox;
                return imageComboBox;
            }
        }
    }
}
