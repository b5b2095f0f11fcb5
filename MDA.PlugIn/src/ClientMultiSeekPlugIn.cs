/*
 * Lets a user pick one or more rows from the owner field's reference table and writes each pick
 * into the table, either into the row the seek started from or into new rows. Activate works out
 * the columns involved once, from the owner table's field definitions: the columns to copy into
 * added rows, the key columns for duplicate checks, and the lookup columns tied to the owner's
 * key. It then hooks the owner's Seeking event. On each seek, the handler opens the seek form with
 * the row's reference condition. For each selected row it skips duplicates unless PassDup is set,
 * then assigns the reference value through EditValue or by direct column copies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Grid;

namespace Welroren.MDA.PlugIn
{
    ///<summary>
    /// 客户端多选检索插件
    ///</summary>
	public class ClientMultiSeekPlugIn : BasePlugin_Field
    {
        /// <summary>
        /// 使用此插件的条件
        /// </summary>
        public IExpr<bool, IRecContext>  UseCondition
        {get;set;}
        /// <summary>
        /// 是否过如果重复添加
        /// </summary>
        public bool PassDup
        {
            get;
            set;
        }
        /// <summary>
        /// 指定赋值字段列表
        /// </summary>
        public String[] AssignFields
        {
            get;
            set;
        }

		public ClientMultiSeekPlugIn(MDField owner) : 
			base(owner)
		{
		}
		/// <summary>
		/// The field that holds the selected reference value. It is Owner itself, or the key field
		/// Owner points to when Owner is a relation lookup (fFLDRELAT) with a key field. It is set
		/// in Activate.
		/// </summary>
		private MDField ownerField = null;
		/// <summary>
		/// Columns whose KeyFieldName is ownerField's column. On the direct-assign path they are
		/// filled from the selected row's LookupFieldName columns.
		/// </summary>
		List<string> lookupFields = new List<string>();
		/// <summary>
		/// Keys are the columns copied into each appended row. Values are refilled from the
		/// starting row on every seek.
		/// </summary>
		private Dictionary<string,object > assignFields = new Dictionary<string, object>();
		/// <summary>
		/// Together with ownerField's column, these columns make up the duplicate-check key passed
		/// to Locate.
		/// </summary>
		private List<string> assignKeyFields = new List<string>();
		/// <summary>
		/// Turns false once a field is keyed on a lookup field but is not itself a lookup field;
		/// the seek then writes through EditValue.
		/// </summary>
		private bool keyNoUseLookup = true;

		protected override void Activate()
		{
			base.Activate();
			MDField assignKeyField = null;

			// A null AssignFields is treated as empty. Names not in the table, or already added,
			// are skipped.
			foreach (string fName in AssignFields ?? new string[0])
			{
				if (base.Owner.Table.Fields.Contains(fName) && !(assignFields.ContainsKey(fName)))
				{
					assignFields.Add(fName,null);
					assignKeyField = (MDField)base.Owner.Table.Fields[fName];
					// For a relation lookup column, the key column it depends on goes into the
					// duplicate key instead. For example, "DeptName" with KeyFieldName "DeptId"
					// adds "DeptId" to assignKeyFields.
					if (assignKeyField.KeyFieldName != "" && assignKeyField.LookupType_Code == FieldLookupTypeCode.fFLDRELAT)
                        assignKeyField = (MDField)base.Owner.Table.Fields[assignKeyField.KeyFieldName];
					if (!(assignKeyFields.Contains(assignKeyField.ColumnName)))
                        assignKeyFields.Add(assignKeyField.ColumnName);
				}
			}
            ownerField = base.Owner;
            if (base.Owner.KeyFieldName != "" && base.Owner.LookupType_Code == FieldLookupTypeCode.fFLDRELAT)
                ownerField = (MDField)base.Owner.Table.Fields[base.Owner.KeyFieldName];

			foreach (MDField field in base.Owner.Table.Fields)
			{
				if (TStringHelper.Equal(field.KeyFieldName,ownerField.ColumnName))
                    lookupFields.Add(field.ColumnName);
                // Columns keyed on an assigned column are copied too, so a copied key brings its
                // dependent columns along. The second pass repeats this test to reach one more
                // level.
                if (!string.IsNullOrEmpty(field.KeyFieldName) && (assignFields.ContainsKey(field.KeyFieldName))
                    && !(assignFields.ContainsKey(field.ColumnName)))
                    assignFields.Add(field.ColumnName, null);
			}

			foreach (MDField field in base.Owner.Table.Fields)
			{
				if (string.IsNullOrEmpty(field.KeyFieldName))
                {
                    continue;
                }//没有键字段
				else
				{
					if (this.keyNoUseLookup)
					{
						if (lookupFields.Contains(field.KeyFieldName))
						{
							if (!(lookupFields.Contains(field.ColumnName)))
								this.keyNoUseLookup = false;
						}
					}
					if (!(string.IsNullOrEmpty(field.KeyFieldName)) && assignFields.ContainsKey(field.KeyFieldName) && !(assignFields.ContainsKey(field.ColumnName)))
                        assignFields.Add(field.ColumnName, null);
				}
			}
			base.Owner.Seeking += new EventHandler<TFieldSeekArgs>(TableMultiSeedField_Seeking);
		}
		protected override void Deactivate()
		{
			base.Owner.Seeking -= new EventHandler<TFieldSeekArgs>(TableMultiSeedField_Seeking);
			base.Deactivate();
		}

		/// <summary>
		/// 选择检索插件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void TableMultiSeedField_Seeking(object sender, TFieldSeekArgs e)
		{
			// Stays true until the first selection that passes the duplicate check has been
			// written. This lets that selection fill e.Row itself.
			bool isNew = true;
			ISeekForm sraedit = FormService.BuildSeekForm(Owner.TDefine.RefTable);
            sraedit.Entity.Open(Owner.GetRefCondition(e.Row,true));
            if (UseCondition != null)
            {
                // UseCondition decides per row whether several rows may be picked; without it,
                // multiple selection is on.
                sraedit.MultiSelect = UseCondition.GetValue(sender, new RecEventContext(e.Row));
            }
            else
                sraedit.MultiSelect = true;
            if (Owner.TDefine.RefTable == null)
				return;

            if (sraedit.ShowForm())
            {
                if (sraedit.SelectedRows.Length > 0)
                {
                    bool isDirectAssign = false;

                    // If any lookup field's source column is missing from the selected rows, the
                    // lookup columns cannot be copied directly, so the value goes through
                    // EditValue instead.
                    foreach (string field in lookupFields)
                    {
                        if (!(sraedit.SelectedRows[0].Table.Columns.Contains(Owner.Table.Fields[field].LookupFieldName)))
                        {
                            isDirectAssign = true;
                            break;
                        }

                    }

                    // The values are captured from e.Row before any selection is written. Every
                    // appended row therefore gets the starting row's values, even after the first
                    // selection has overwritten e.Row.
                    string[] keys = new string[assignFields.Count];
                    assignFields.Keys.CopyTo(keys, 0);
                    foreach (string field in keys)
                    {
                        assignFields[field] = e.Row[field];
                    }

                    // Builds the column list for Locate as a comma-joined string ending with
                    // ownerField. For example, assignKeyFields ["DeptId"] and ownerField "ItemId"
                    // give "DeptId,ItemId" and keyvalue [row's DeptId, selected value].
                    StringBuilder key = new StringBuilder();
                    object[] keyvalue = new object[assignKeyFields.Count + 1];
                    for (int i = 0; i < assignKeyFields.Count; i++)
                    {
                        key.Append(assignKeyFields[i]);
                        keyvalue[i] = e.Row[assignKeyFields[i]];
                        key.Append(",");
                    }
                    key.Append(ownerField.ColumnName);

                    // Errors are not blocking while rows are added. The old setting is restored in
                    // finally, even if a write throws.
                    bool oldSetting = Owner.Table.BlockOnError;
                    try
                    {
                        Owner.Table.BlockOnError = false;
                        for (int i = 0; i < sraedit.SelectedRows.Length; i++)
                        {
                            DataRow newRow = null;
                            DataRow selectedRow = sraedit.SelectedRows.GetValue(i) as DataRow;
                            keyvalue[assignKeyFields.Count] = selectedRow[ownerField.TDefine.RefField.Field_Name];
                            if (!PassDup)
                            {
                                // A non-negative Locate result skips this selection. Because isNew
                                // is left untouched, the next selection can still fill e.Row.
                                if (Owner.Table.DefaultSource.Locate(key.ToString(), keyvalue) >= 0)
                                {
                                    continue;
                                }

                            }

                            // Example: with the owner empty and 3 rows picked, the first fills
                            // e.Row and the other two are appended. With the owner already set and
                            // 3 picked, all three are appended. With the owner set and 1 picked,
                            // e.Row is overwritten.
                            if (!isNew || (ownerField.IsNull(e.Row) == false && sraedit.SelectedRows.Length != 1))
                            {
                                Owner.Table.DefaultSource.AddNew(true);
                                newRow = Owner.Table.DefaultSource.Row;
                                foreach (string field in assignFields.Keys)
                                {
                                    // Assigns without firing the field's triggers, so copying does
                                    // not start other field events.
                                    Owner.Table.Fields[field].AssignNoTrig(newRow, assignFields[field]);
                                }
                            }
                            else
                            {
                                newRow = e.Row;
                            }
                            if (isDirectAssign || keyNoUseLookup == false)
                            {
                                ownerField.EditValue(e.Source, newRow, selectedRow[ownerField.TDefine.RefField.Field_Name]);
                            }//如果全部为直接赋值
                            else
                            {
                                foreach (string field in lookupFields)
                                {
                                    // Direct path: each lookup column and the key are copied from
                                    // the selected row without triggers.
                                    Owner.Table.Fields[field].AssignNoTrig(newRow, selectedRow[Owner.Table.Fields[field].LookupFieldName]);
                                }
                                ownerField.AssignNoTrig(newRow, selectedRow[ownerField.TDefine.RefField.Field_Name]);
                            }

                            if (newRow != null)
                                Owner.Table.DefaultSource.EndEdit();
                            isNew = false;

                        }
                    }
                    finally
                    {
                        Owner.Table.BlockOnError = oldSetting;
                    }
                }

            }

		}

    }
}
