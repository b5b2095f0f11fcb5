/*
 * Builds an MDMultilineTextBox for an edit definition by finding the table's bind source and
 * field, binding through a "TABLE.COLUMN" string and setting the name and initial read-only state.
 * The control is then handed to the parent edit for wrapping, and null is returned when there is
 * no parent edit.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using System.ComponentModel;

namespace Welroren.MDA.Forms {
	public class MDMultilineTextBoxBuilder : BaseEditBuilder{
		#region IEditBuilder 成员
		public override object Build(IEditWrapper editItemWrap) {
			object Result = null;

			TBindSource tbs = editItemWrap.Owner.Entity.SourceList.GetSource(editItemWrap.Define.Table.Name);
			MDField fieldx = tbs.Table.Fields[editItemWrap.Define.Field.Name];

			MDMultilineTextBox control = new MDMultilineTextBox(editItemWrap);
			control.DataBind.Entity = editItemWrap.Owner.Entity;
			// For a table "orders" and column "note" this gives "ORDERS.NOTE".
			control.DataBind.BindString = tbs.Table.TableName.ToUpper() + "." + fieldx.ColumnName.ToUpper ();
			control.Name = editItemWrap.Define.Control_Name;
			control.ReadOnly = !fieldx.TDefine.IsUpdatable || !fieldx.Table.Define.IsUpdatable;

			if (editItemWrap.ParentEdit != null) {
				Result = editItemWrap.ParentEdit.CreateEdit(control);
				editItemWrap.Wrapper = Result;
				editItemWrap.EditItem = control;
			}
			return Result;
		}
		#endregion
	}
}
