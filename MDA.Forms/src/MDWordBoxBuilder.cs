/*
 * Builds a text box for a field-bound definition with two buttons: the Close-kind button opens the
 * field's relation and the Up-kind button seeks. Both act on the field's current row. The box is
 * always newly created, bound as TABLE.COLUMN, read-only unless the field and its table definition
 * are updatable, and wrapped whenever a parent edit exists.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// 文字输入框控件
	/// </summary>
	public class MDWordBoxBuilder : BaseEditBuilder
	{
		public override object Build(IEditWrapper editWrapper)
		{
			if (editWrapper.Define == null || editWrapper.Owner == null)
				return null;



			// Define.Table and Define.Field are read without checks, so the definition must name
			// both.
			TBindSource bindSource = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
			MDField mdField = bindSource.Table.Fields[editWrapper.Define.Field.Name];

			MDTextBox textBox = new MDTextBox(editWrapper);
			DevExpress.XtraEditors.Controls.EditorButton rbutton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close);
			DevExpress.XtraEditors.Controls.EditorButton wbutton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Up);
			// Both buttons are added regardless of whether the field is updatable.
			textBox.Properties.Buttons.Add(rbutton);
			textBox.Properties.Buttons.Add(wbutton);
			textBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(delegate(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
			{
				if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
					mdField.Relation(textBox, mdField.Row);
				if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Up)
					mdField.Seek(textBox, bindSource, mdField.Row);
			});

			//资料连接
			textBox.DataBind.Entity = editWrapper.Owner.Entity;
			textBox.DataBind.BindString = bindSource.Table.TableName.ToUpper() + "." + mdField.ColumnName.ToUpper();

			textBox.Name = editWrapper.EditName;

			textBox.ReadOnly = !mdField.Updatable || !mdField.Table.Define.IsUpdatable; //这里必须是ReadOnly,Enabled不会通知子Enabled属性

			
			// There is no native case here, so any box with a parent edit is wrapped.
			if (editWrapper.ParentEdit != null)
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
