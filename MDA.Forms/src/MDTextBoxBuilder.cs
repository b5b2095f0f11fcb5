/*
 * Builds an unmasked text box for an edit definition and returns null when the definition or owner
 * is missing. The bound field is resolved only when the definition names one. A native control is
 * reused, otherwise a new MDTextBox is created. The box is then bound, made read-only by the
 * field's updatability, and returned either directly or inside the parent edit's wrapper.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// 文字输入框控件
	/// </summary>
	public class MDTextBoxBuilder : BaseEditBuilder
	{
		public override object Build(IEditWrapper editWrapper)
		{
			if (editWrapper.Define == null || editWrapper.Owner == null)
				return null;


			TBindSource bindSource = null;
			MDField mdField = null;
			if (editWrapper.Define.Field != null)
			{
				bindSource = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
				// The field is looked up by name in the table of the source that matches the
				// definition's table name.
				mdField = bindSource.Table.Fields[editWrapper.Define.Field.Name];
			}
				
			MDTextBox textBox = null;
			if (editWrapper.Define.IsNative)
			{
				// GetNativeUnit must return an MDTextBox; the existing control only gets the
				// wrapper attached.
				textBox = (MDTextBox)editWrapper.Owner.GetNativeUnit(editWrapper.Define.Control_Name);
				textBox.EditWrapper = editWrapper;
			}
			else
				textBox = new MDTextBox(editWrapper);
			// The seek button needs a seekable, updatable field whose table allows edits; its
			// click seeks on the field's current row.
			if (mdField != null && mdField.CanSeek && mdField.Updatable && mdField.Table.AllowEdit)
			{
				DevExpress.XtraEditors.Controls.EditorButton wbutton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close);
				textBox.Properties.Buttons.Add(wbutton);
				textBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(delegate(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
				{
					if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
						//这里要用mdField，因为是非Relation
						mdField.Seek(textBox, bindSource, mdField.Row);
				});

			}
			
			//资料连接
			textBox.DataBind.Entity = editWrapper.Owner.Entity;
			textBox.Name = editWrapper.EditName;
			
			if (mdField != null)
			{
				// The upper-cased TABLE.COLUMN string, e.g. ORDERS.QTY, selects what the box binds
				// to.
				textBox.DataBind.BindString = bindSource.Table.TableName.ToUpper() + "." + mdField.ColumnName.ToUpper();
				textBox.ReadOnly = !mdField.Updatable || !mdField.Table.Define.IsUpdatable; //这里必须是ReadOnly,Enabled不会通知子Enabled属性
				//编辑器栏位过滤
				textBox.Properties.KeyDown += new System.Windows.Forms.KeyEventHandler(delegate(object sender, System.Windows.Forms.KeyEventArgs e)
				{
					// While CheckEditing rejects the current row, key presses are marked handled
					// and dropped.
					if (!mdField.CheckEditing(bindSource, bindSource.Row, false))
						e.Handled = true;
				});
			}			

			// Only non-native boxes with a parent edit are wrapped; EditItem always records the
			// text box.
			if (editWrapper.ParentEdit != null && !editWrapper.Define.IsNative)
			{
				object edit = editWrapper.ParentEdit.CreateEdit(textBox);
				editWrapper.Wrapper = edit;
				editWrapper.EditItem = textBox;
				return edit;
			}
			else
			{
				editWrapper.EditItem = textBox;
				return textBox;
			}
		}
	}
}
