/*
 * Three builders each create an MDBaseLabel bound to the field named by the wrapper's define. They
 * differ only in paint style (icon and text, icon only, text only) and in where the control name
 * comes from. Each looks up the bind source by the define's table name and the field by its field
 * name, and binds the label to the owner's entity. When a parent editor exists, the label is
 * handed to it for wrapping.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDLabelWithIconBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            // Without a define or an owner nothing is created and null is returned.
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource bs = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);

            MDField field = bs.Table.Fields[editWrapper.Define.Field.Name];

            MDBaseLabel label = new MDBaseLabel(editWrapper);
            label.PaintIconStyle = EPaintIconStyle.IconAndText;
            label.IconList = IconService.Normal.ImageList;
            label.DataBind.Entity = editWrapper.Owner.Entity;
            // The bind string is TABLE.COLUMN in upper case; a table Orders with column Status
            // gives ORDERS.STATUS.
            label.DataBind.BindString = bs.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            // This builder takes the name from EditName, while the other two use the define's
            // Control_Name.
            label.Name = editWrapper.EditName;
            label.Text = field.Caption;
            // The label is enabled only when both the field and its table definition are
            // updatable.
            label.Enabled = field.Updatable && field.Table.Define.IsUpdatable;
            if (editWrapper.ParentEdit != null)
            {
                // With a parent editor, the object it returns is recorded as Wrapper and returned
                // to the caller, while EditItem always holds the label itself.
                object obj = editWrapper.ParentEdit.CreateEdit(label);

                editWrapper.Wrapper = obj;
                editWrapper.EditItem = label;

                return obj;
            }
            else
            {
                editWrapper.EditItem = label;
                return label;
            }
        }
    }

    public class MDIconInLabelBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource bs = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);

            MDField field = bs.Table.Fields[editWrapper.Define.Field.Name];

            MDBaseLabel label = new MDBaseLabel(editWrapper);
            // Icon-only labels fall back to drawing text when GetIcon yields no image.
            label.PaintIconStyle = EPaintIconStyle.Icon;
            label.IconList = IconService.Normal.ImageList;
            label.DataBind.Entity = editWrapper.Owner.Entity;
            label.DataBind.BindString = bs.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            label.Name = editWrapper.Define.Control_Name;
            label.Text = field.Caption;
            label.Enabled = field.Updatable && field.Table.Define.IsUpdatable;
            if (editWrapper.ParentEdit != null)
            {
                object obj = editWrapper.ParentEdit.CreateEdit(label);

                editWrapper.Wrapper = obj;
                editWrapper.EditItem = label;

                return obj;
            }
            else
            {
                editWrapper.EditItem = label;
                return label;
            }
        }
    }

    public class MDLabelBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource bs = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);

            MDField field = bs.Table.Fields[editWrapper.Define.Field.Name];

            MDBaseLabel label = new MDBaseLabel(editWrapper);
            // Text style never calls GetIcon, although the icon list is still assigned.
            label.PaintIconStyle = EPaintIconStyle.Text;
            label.IconList = IconService.Normal.ImageList;
            label.DataBind.Entity = editWrapper.Owner.Entity;
            label.DataBind.BindString = bs.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            label.Name = editWrapper.Define.Control_Name;
            label.Text = field.Caption;
            label.Enabled = field.Updatable && field.Table.Define.IsUpdatable;
            if (editWrapper.ParentEdit != null)
            {
                object obj = editWrapper.ParentEdit.CreateEdit(label);

                editWrapper.Wrapper = obj;
                editWrapper.EditItem = label;

                return obj;
            }
            else
            {
                editWrapper.EditItem = label;
                return label;
            }
        }
    }
}
