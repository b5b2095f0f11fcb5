/*
 * Creates date and date-time editors bound to one field of a form's entity. Each builder looks up
 * the binding source by the definition's table name, reads the field's column and caption, and
 * binds a new MDDateTimeEdit to the upper-cased string TABLE.COLUMN. When a parent edit exists, it
 * wraps the editor and the wrapper is returned, while EditItem keeps the inner editor in both
 * cases.
 */
using System;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDDateTimeBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            // Without a definition or owner there is no table or entity to bind to, so no editor
            // is built.
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource source = editWrapper.Owner.Entity.SourceList.GetSource(
                editWrapper.Define.Table.Name);

            MDField field = source.Table.Fields[editWrapper.Define.Field.Name];
            MDDateTimeEdit ef = new MDDateTimeEdit(editWrapper);
            ef.Properties.Specify = DateTimeSpecificity.Minute;

            ef.DataBind.Entity = editWrapper.Owner.Entity;
            // Both names are upper-cased, so table order and column ship_date give
            // ORDER.SHIP_DATE.
            ef.DataBind.BindString = source.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            ef.Name = editWrapper.EditName;
            ef.Text = field.Caption;

            // With a parent edit, the caller gets the parent's wrapper object rather than the
            // editor itself.
            if (editWrapper.ParentEdit != null)
            {
                object outside = editWrapper.ParentEdit.CreateEdit(ef);
                editWrapper.Wrapper = outside;
                editWrapper.EditItem = ef;
                return outside;
            }
            else
            {
                editWrapper.EditItem = ef;
                return ef;
            }
        }
    }

    public class MDDateBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;

            TBindSource source = editWrapper.Owner.Entity.SourceList.GetSource(
                editWrapper.Define.Table.Name);

            MDField field = source.Table.Fields[editWrapper.Define.Field.Name];
            MDDateTimeEdit ef = new MDDateTimeEdit(editWrapper);
            // Unlike the date-time builder, precision stops at the day, and the name comes from
            // the definition's Control_Name instead of EditName.
            ef.Properties.Specify = DateTimeSpecificity.Date;

            ef.DataBind.Entity = editWrapper.Owner.Entity;
            ef.DataBind.BindString = source.Table.TableName.ToUpper() + "." + field.ColumnName.ToUpper();
            ef.Name = editWrapper.Define.Control_Name;
            ef.Text = field.Caption;

            if (editWrapper.ParentEdit != null)
            {
                object outside = editWrapper.ParentEdit.CreateEdit(ef);
                editWrapper.Wrapper = outside;
                editWrapper.EditItem = ef;
                return outside;
            }
            else
            {
                editWrapper.EditItem = ef;
                return ef;
            }
        }
    }
}
