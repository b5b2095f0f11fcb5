/*
 * Shows a reference field's stored ID as the title of the referenced row, and turns typed text
 * back into that ID. When parsing, it first looks for exactly one referenced row whose show field
 * equals the typed text. If there is no single match, it opens a modal seek form, narrowed to the
 * candidate rows when there are any. When formatting, it asks DataService for the title of the
 * referenced ID.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    class ID2TitleFormatter : FieldFormatterBase
    {
        private string showField;
        public string ShowField
        {
            get { return showField; }
            private set { showField = value; }
        }

        public ID2TitleFormatter(MDField sender, FieldFormatterDefine define)
        {
            Owner = sender;
           
            Define = define;
            // Subscribes to the owner's disposal notice. The handler below does nothing.
            Owner.OnDisposing += new EventHandler(Owner_OnDisposing);
            // The column shown in place of the ID. It is null when the field definition names no
            // ShowField, and then text is never matched directly.
            ShowField = sender.TDefine.ShowField == null ? null : sender.TDefine.ShowField.Field_Name;
        }

        private void Owner_OnDisposing(object sender, EventArgs e)
        {
        }

        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            // Empty or null text clears the field to DBNull without searching.
            if (TConvert.IsAsNull(e.DisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
                return;
            }
            if (Owner.TDefine.RefTable == null)
            {
                e.Value = DBNull.Value;
                e.Applied = true;
                return;
            }
            MDEntityClient Table = MDEntityClient.BuildByTable(Owner.TDefine.RefTable, true);

            // With no ShowField, Rows stays null and parsing goes straight to an unfiltered seek
            // form. Otherwise the search also applies the field's reference condition for the
            // current row.
            DataView Rows = ShowField == null ? null : Table.MTable.RecordSeek(Owner.GetRefCondition(e.Row,false),
                ShowField, e.DisplayValue);
            // A unique match is taken directly. Zero matches or two or more matches fall through
            // to the seek form.
            if (Rows != null &&Rows.Count == 1)
            {
                // Takes the value from the referenced field when the definition names one, and
                // otherwise from the referenced table's ID field.
                e.Value = Rows[0].Row[Owner.TDefine.RefField == null ?
                    Table.MTable.TDefine.IDField.Field_Name : Owner.TDefine.RefField.Field_Name];
                e.Applied = true;
                return;
            }
           
           DoSeekForm(e, Rows);
        }

        /// <summary>
        /// Lets the user pick the referenced row by hand. The field value is always set, and it
        /// becomes DBNull when nothing is chosen.
        /// </summary>
        private void DoSeekForm(FieldParseValueEventArgs e, DataView Rows)
        {
          

            ISeekForm Seek = FormService.BuildSeekForm(Owner.TDefine.RefTable);

            TWhereInfo where =Owner.GetRefCondition(e.Row,false );
            TWhereInfo filterWherer;
            // Narrows the form to the ambiguous matches. For example, three rows with IDs 4, 7 and
            // 9 add an IN (4, 7, 9) condition that is merged with the reference condition.
            if (Rows != null && Rows.Count > 0)
            {
                filterWherer = new TWhereInfo();
                // The IN filter always uses the seek entity's ID field, even when the value
                // returned below comes from RefField.
                string refName = Seek.Entity.MTable.TDefine.IDField.Field_Name;
                System.Collections.Generic.List<Object> values =
                    new System.Collections.Generic.List<Object>(Rows.Count);
                foreach (DataRowView v in Rows)
                {
                    values.Add(v[refName]);
                }
                filterWherer.AddField(refName, TWhereOperator.woIn, values.ToArray());
                where = TWhereInfo.Merge(where, filterWherer);
            }
            Seek.Entity.Open(where);
            if (Seek.ShowModal())
            {
                DataRow Row = Seek.BindSource.Row;
                if (Row != null)
                {
                    e.Value = Row[Owner.TDefine.RefField == null ?
                        Seek.Entity.MTable.TDefine.IDField.Field_Name : Owner.TDefine.RefField.Field_Name];

                    e.Applied = true;
                }
                else
                {
                    e.Value = DBNull.Value;
                    e.Applied = true;
                }
            }
            else
            {
                // Cancelling the form also counts as applied, so the field is cleared rather than
                // left with the raw text.
                e.Value = DBNull.Value;
                e.Applied = true;
            }
        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
           
            if (TConvert.IsAsNull(e.Value))
            {
                e.DisplayValue = "";
                e.Applied = true;
                return;
            }

            // Without a referenced table or field there is nothing to look up, so the raw value is
            // shown as text.
            if (Owner.TDefine.RefTable == null ||
                Owner.TDefine.RefField == null)
                e.DisplayValue = string.Format("{0}", e.Value );
            else
            e.DisplayValue = DataService.GetTitle(Owner.TDefine.RefTable, Owner.TDefine.RefField.Field_Name,
                TConvert.ToInt (e.Value), ShowField );
            e.Applied = true;
        }// end method


    }// end class
}
