/*
 * Field plugin that ties a key field, the owner, to a reference table and keeps a set of dependent
 * fields in the same row filled from the chosen reference record. Activate subscribes to the
 * owner's and the dependents' Changed, Seeking and Relationing events according to RefTable_Code,
 * and Deactivate removes them. A typed value is searched in the reference table. One match fills
 * the key and the dependents through AssignRefRow, several matches open a modal seek form limited
 * to them, and a null value clears all of them. Relationing opens the reference table's own form
 * filtered to the current value. The _IsAssigningKey flag stops the handlers from reacting to the
 * row writes they make themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;
using System.ServiceModel;
using System.Data.Common;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    public class FieldRefHandler : BasePlugin_Field
    {
        /// <summary>
        /// Describes one dependent field: the row field to fill, how it relates to the lookup, and
        /// the reference-table field its value is copied from.
        /// </summary>
        internal class FieldDependInfo
        {
            public MDField Field { get; set; }
            public FieldLookupTypeCode LookupType_Code { get; set; }
            public string LookupField_Name { get; set; }
            public bool IsDependOnly { get; set; }
        }
        
        public TableFromCode RefTable_Code { get; set; }
        public string RefTable_Name { get; set; }
        public string RefField_Name { get; set; }
        public string RefWhere { get; set; }
        /// <summary>
        /// Parallel arrays: index i of DependField_Names, LookupField_Names and IsLookupBacks
        /// together describes one dependent field. Activate reads them only when DependFields was
        /// not already filled by the internal constructor, and it throws if their lengths differ.
        /// </summary>
        public string[] DependField_Names { get; set; }
        public string[] LookupField_Names { get; set; }
        public FieldLookupTypeCode[] IsLookupBacks { get; set; }

        public TableDefine RefTable { get; private set; }

        internal List<FieldDependInfo> DependFields { get; private set; }

        /// <summary>
        /// Caches whether the seek table carries every dependent lookup field; null means not yet
        /// checked. It is excluded from serialization, so a deserialized handler checks again.
        /// </summary>
        [NonSerialized]
        private bool? _LookupSameFields;

        /// <summary>
        /// Returns null when the field's definition has no reference table or its RefTable_Code is
        /// Original, so a handler is built only for referencing fields.
        /// </summary>
        public static FieldRefHandler Build(MDField sender)
        {
            if (sender.TDefine.RefTable == null || sender.TDefine.RefTable_Code == TableFromCode.Original) return null;
            FieldDefine Define = sender.TDefine;
            FieldRefHandler Handler = new FieldRefHandler(sender, Define);
            return Handler;
        }

        /// <summary>
        /// Leaves DependFields null, so Activate builds it from the name arrays, which must be set
        /// before activation.
        /// </summary>
        public FieldRefHandler(MDField sender) : base(sender) { }
        /// <summary>
        /// Copies the reference settings from the definition. It collects as dependents the table's
        /// fields whose Parent_ID is this field's Field_ID and whose lookup type is not Non.
        /// </summary>
        internal FieldRefHandler(MDField sender, FieldDefine KeyFieldDefine)
            : this(sender)
        {
            RefTable_Code = KeyFieldDefine.RefTable_Code;
            RefTable_Name = KeyFieldDefine.RefTable.Table_Name;
            RefTable = KeyFieldDefine.RefTable;
            RefField_Name = KeyFieldDefine.RefField.Field_Name;
            RefWhere = KeyFieldDefine.RefWhere;

            DependFields = new List<FieldDependInfo>();
            foreach (MDField DependField in sender.Table.Fields)
            {
                if (DependField.TDefine.Parent_ID != sender.TDefine.Field_ID) continue;
                if (DependField.TDefine.LookupType_Code == FieldLookupTypeCode.Non) continue;
                FieldDependInfo DependInf = new FieldDependInfo();
                DependInf.Field = DependField;
                DependInf.LookupType_Code = DependField.TDefine.LookupType_Code;
                DependInf.LookupField_Name = DependField.TDefine.LookupField.Field_Name;
                DependFields.Add(DependInf);
            }
        }

        protected override void Activate()
        {
            base.Activate();
            // DependFields is null here only when the public constructor was used.
            if (DependFields == null)
            {
                DependFields = new List<FieldDependInfo>(DependField_Names.Length);
                if (DependField_Names.Length != LookupField_Names.Length || DependField_Names.Length != IsLookupBacks.Length)
                {
                    throw new MDAException("{0}的插件参数错误,依赖字段名称，查找字段名称，是否需要反查源文件应该相同", Owner.Define);
                }
                for (int index = 0; index < DependField_Names.Length; index++)
                {
                    FieldDependInfo DependInf = new FieldDependInfo();
                    DependInf.Field = Owner.Table.GetField(DependField_Names[index], true);
                    DependInf.LookupType_Code = IsLookupBacks[index];
                    DependInf.LookupField_Name = LookupField_Names[index];
                    DependFields.Add(DependInf);
                }
            }
            // The reference kind decides which owner events are handled. Only IDReference with
            // dependents and ValueReference react to value changes, while child, user and enum
            // references only open the related form.
            switch (RefTable_Code)
            {
                case TableFromCode.IDReference:
                    Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
                    Owner.Seeking += new EventHandler<TFieldSeekArgs>(Owner_Seeking);
                    if (DependFields.Count > 0) Owner.Changed += new EventHandler<TFieldChangeArgs>(Owner_Changed_LookUpDependFields);
                    break;
                case TableFromCode.ValueReference:
                    Owner.Seeking += new EventHandler<TFieldSeekArgs>(Owner_Seeking);
                    Owner.Changed += new EventHandler<TFieldChangeArgs>(Owner_Changed_LookValue);
                    Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
                    break;
                case TableFromCode.ChildReference:
                case TableFromCode.UserReference:
                case TableFromCode.EnumReference:
                    Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
                    break;
                case TableFromCode.Original:
                case TableFromCode.Extended:
                case TableFromCode.ThirdTable:
                    Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
                    Owner.Seeking += new EventHandler<TFieldSeekArgs>(Owner_Seeking);
                    break;
            }

            // Only LookupBack dependents get handlers. Their seek and relation requests are
            // forwarded to the owner, and a value typed into them is searched in the reference
            // table.
            foreach (FieldDependInfo DependInf in DependFields)
            {
                FieldDependInfo DependInf1 = DependInf;
                if (DependInf1.LookupType_Code == FieldLookupTypeCode.LookupBack)
                    DependInf1.Field.Seeking += new EventHandler<TFieldSeekArgs>(Field_Seeking);
                if (DependInf1.LookupType_Code == FieldLookupTypeCode.LookupBack)
                    DependInf1.Field.Relationing += new EventHandler<TFieldRelationArgs>(Field_Relationing);
                if (DependInf1.LookupType_Code == FieldLookupTypeCode.LookupBack)
                    DependInf1.Field.Changed += new EventHandler<TFieldChangeArgs>(Field_Changed);
            }
        }

        /// <summary>
        /// Set while AssignRefRow or ClearValue write into the row, so the Changed handlers skip
        /// the events these writes raise instead of starting another lookup.
        /// </summary>
        [NonSerialized]
        private bool _IsAssigningKey = false;

        /// <summary>
        /// Handles a change of a ValueReference key. A null value clears the owner and dependents,
        /// one match fills them, and several matches open the seek form limited to those rows. With
        /// no match this handler does nothing.
        /// </summary>
        private void Owner_Changed_LookValue(object sender, TFieldChangeArgs e)
        {
            if (_IsAssigningKey) return;
            if (!e.Field.RaiseLookup) return;
            if (e.ProposedValue.IsAsNull())
            {
                ClearValue(null, e.Row, e.ProposedValue);
            }
            else
            {
                MDEntityClient TableEntity = MDEntityClient.BuildByTable(RefTable, true);
                // Searches the reference table for rows whose RefField_Name equals the proposed
                // value, within the owner's reference condition for this row.
                DataView Rows = TableEntity.MTable.RecordSeek(Owner.GetRefCondition(e.Row, false), RefField_Name, e.ProposedValue);
                if (Rows != null && Rows.Count > 0)
                {
                    if (Rows.Count == 1)
                        AssignRefRow(null, e.Row, Rows[0].Row);
                    else
                    {
                        DoSeekForm(e.Row, null, Rows);
                    }
                }
            }
        }

        private void Owner_Changed_LookUpDependFields(object sender, TFieldChangeArgs e)
        {
            if (_IsAssigningKey) return;
            if (!Owner.RaiseLookup) return;
            if (e.ProposedValue.IsAsNull())
            {
                ClearValue(null, e.Row, e.ProposedValue);
            }
            else
            {
                MDEntityClient TableEntity = MDEntityClient.BuildByTable(RefTable, true);
                DataView Rows = TableEntity.MTable.RecordSeek(Owner.GetRefCondition(e.Row, false), RefField_Name, e.ProposedValue);
                // No match rejects the value through TrigFalse, with a message naming the field,
                // the value and the reference table.
                if (Rows == null || Rows.Count == 0)
                    e.Field.TrigFalse(e.Row, string.Format("属性 [{0}] 的值 {1} 在 [{2}] 中没有找到 或者此值不适合在此输入.", e.Field.Caption, e.ProposedValue, RefTable.Table_Title));
                else
                {
                    if (Rows.Count == 1)
                        AssignRefRow(null, e.Row, Rows[0].Row);
                    else
                    {
                        DoSeekForm(e.Row, null, Rows);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a value typed into a LookupBack dependent. The reference table is searched on
        /// that dependent's own lookup field rather than on RefField_Name, and a single match fills
        /// the key and every dependent.
        /// </summary>
        private void Field_Changed(object sender, TFieldChangeArgs e)
        {
            if (_IsAssigningKey) return;
            if (!e.Field.RaiseLookup) return;
            if (e.ProposedValue.IsAsNull())
            {
                ClearValue(null, e.Row, e.ProposedValue);
            }
            else
            {
                FieldDependInfo DependInf = GetDependInf(e.Field);
                MDEntityClient TableEntity = MDEntityClient.BuildByTable(RefTable, true);
                DataView Rows = TableEntity.MTable.RecordSeek(Owner.GetRefCondition(e.Row, false), DependInf.LookupField_Name, e.ProposedValue);

                if (Rows == null || Rows.Count == 0)
                    e.Field.TrigFalse(e.Row, string.Format("属性 [{0}] 的值 {1} 在 [{2}] 中没有找到 或者此值不适合在此输入.", e.Field.Caption, e.ProposedValue, RefTable.Table_Title));
                else
                {
                    if (Rows.Count == 1)
                        AssignRefRow(null, e.Row, Rows[0].Row);
                    else
                    {
                        // The seek result is written through the default binding source of the
                        // dependent field's table.
                        DoSeekForm(e.Row, (sender as MDField).Table.DefaultSource, Rows);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the given field by reference and returns null when it is not a dependent.
        /// </summary>
        private FieldDependInfo GetDependInf(MDField mDField)
        {
            foreach (FieldDependInfo Inf in DependFields)
            {
                if (Inf.Field == mDField) return Inf;
            }
            return null;
        }

        /// <summary>
        /// Copies one reference record into the target row: first the key from RefField_Name into
        /// the owner, then each dependent from its lookup field. When a source is given, the key
        /// goes through Owner.EditValue; otherwise it is written straight into the row.
        /// </summary>
        private void AssignRefRow(TBindSource source, DataRow toRow, DataRow refRow)
        {
            try
            {
                _IsAssigningKey = true;

                // Slot 0 holds the key and slot i holds the value for the i-th dependent, so two
                // dependents give the array [key, lookup1, lookup2].
                object[] value = new object[DependFields.Count + 1];
                value[0] = refRow[RefField_Name];
                int index = 0;
                foreach (FieldDependInfo DependInf in DependFields)
                {
                    index++;
                    MDField MDField = ((MDTable)refRow.Table).Fields[DependInf.LookupField_Name];
                    value[index] = refRow[MDField];
                }

                if (source != null)
                    Owner.EditValue(source, toRow, value[0]);
                else

                    toRow[Owner] = value[0];
                index = 0;
                foreach (FieldDependInfo DependInf in DependFields)
                {
                    index++;
                    // A DefaultValueLookup dependent that already holds a non-null value keeps it,
                    // and every other dependent is overwritten from the reference record.
                    if(DependInf.LookupType_Code==FieldLookupTypeCode.DefaultValueLookup
                        &&!toRow[DependInf.Field].IsAsNull())
                    {
                    }
                    else
                       toRow[DependInf.Field] = value[index];
                }
            }
            finally
            {
                // Reset in finally so that an exception during the writes does not leave the
                // Changed handlers muted.
                _IsAssigningKey = false;
            }
        }

        /// <summary>
        /// Sets the owner and every dependent to DBNull under the same guard as AssignRefRow.
        /// </summary>
        private void ClearValue(TBindSource source, DataRow toRow, Object value)
        {
            try
            {
                _IsAssigningKey = true;

                if (source != null)
                    Owner.EditValue(source, toRow, DBNull.Value);
                else
                    toRow[Owner] = DBNull.Value;
                foreach (FieldDependInfo DependInf in DependFields)
                {
                    toRow[DependInf.Field] = DBNull.Value;
                }
            }
            finally
            {
                _IsAssigningKey = false;
            }
        }

        /// <summary>
        /// Forwards a dependent's relation request to the owner, passing the dependent as sender,
        /// so it opens the same related form.
        /// </summary>
        private void Field_Relationing(object sender, TFieldRelationArgs e)
        {
            Owner.Relation( sender, e.Row);
        }

        private void Field_Seeking(object sender, TFieldSeekArgs e)
        {
            Owner.Seek( sender,e.Source, e.Row);
        }

        /// <summary>
        /// Opens the reference table's form. For a queriable table the form is filtered on
        /// RefField_Name: child and user references compare it with the row's first primary-key
        /// column, and other kinds compare it with the owner's value. The owner's RefWhere, bound
        /// to the row, is added when it yields SQL. With no form defined, the event is left
        /// unhandled.
        /// </summary>
        private void Owner_Relationing(object sender, TFieldRelationArgs e)
        {
            if (e.IsDone) return;
            FormDefine Define = RefTable.GetRefForm();
            if (Define == null) return;
            string EntityName = null;
            // The entity table matching RefTable names the filter's table; when none matches,
            // EntityName stays null.
            EntityTableDefine EntityTable = Define.Entity.GetSameTable(RefTable);
            if (EntityTable != null)
                EntityName = EntityTable.ETable_Name;
            object Value = null;
            if (RefTable.IsQueriable)
            {
                if (RefTable_Code == TableFromCode.ChildReference
                    || RefTable_Code == TableFromCode.UserReference)
                    Value = e.Row[Owner.Table.PrimaryKey[0]];
                else
                    Value = e.Row[Owner];
            }
            TFormStyle style = FormService.GetFormStyle(Define);
            IBaseMDForm def = FormService.Build(Define, true, style == TFormStyle.Modal, null);
            if (RefTable.IsQueriable)
            {
                TWhereInfo where = new TWhereInfo(TWhereItemOperator.And, EntityName);
                where.AddField(RefField_Name, TWhereOperator.Equal, Value);
                if (!String.IsNullOrEmpty(Owner.TDefine.RefWhere))
                {
                    string newsql = Owner.TDefine.RefWhere.BindSqlString(e.Row);
                    if (!String.IsNullOrEmpty(newsql))
                    {
                        where.AddSql(newsql);  
                    }
                }
                def.Entity.Open(where);
            }
            else
                def.Entity.Open();
            def.ShowForm(style);
            if(style!=TFormStyle.Modal)
               def.AsForm.BringToFront();
            e.IsDone = true;

        }

        /// <summary>
        /// Removes every handler Activate may have added, whatever RefTable_Code chose. A new
        /// delegate for the same method and target compares equal, so it removes the earlier
        /// subscription.
        /// </summary>
        protected override void Deactivate()
        {
            Owner.Relationing -= new EventHandler<TFieldRelationArgs>(Owner_Relationing);
            Owner.Seeking -= new EventHandler<TFieldSeekArgs>(Owner_Seeking);
            Owner.Changed -= new EventHandler<TFieldChangeArgs>(Owner_Changed_LookUpDependFields);
            Owner.Changed -= new EventHandler<TFieldChangeArgs>(Owner_Changed_LookValue);
            if (DependFields != null)
            {
                foreach (FieldDependInfo DependInf in DependFields)
                {
                    DependInf.Field.Seeking -= new EventHandler<TFieldSeekArgs>(Field_Seeking);
                    DependInf.Field.Relationing -= new EventHandler<TFieldRelationArgs>(Field_Relationing);
                    DependInf.Field.Changed -= new EventHandler<TFieldChangeArgs>(Field_Changed);
                }
            }
            base.Deactivate();
        }

        /// <summary>
        /// Opens the seek form over the full reference condition with no preselected candidates;
        /// without a row there is nothing to fill.
        /// </summary>
        private void Owner_Seeking(object sender, TFieldSeekArgs e)
        {
            if (e.IsDone) return;
            if (e.Row == null) return;
            DoSeekForm(e.Row, e.Source, null);
            e.IsDone = true;
        }

        /// <summary>
        /// Shows a modal seek form over the reference table within the owner's reference condition.
        /// When candidate rows are given, the condition is narrowed to their ID-field values with
        /// an In clause, so three matches give ID In (a, b, c). If the form is confirmed with a
        /// selected row, the whole record is assigned when the seek table has every lookup field;
        /// otherwise only the key is set.
        /// </summary>
        private void DoSeekForm(DataRow aRow, TBindSource source,DataView Rows)
        {
            ISeekForm SeekForm = FormService.BuildSeekForm(RefTable);
            TWhereInfo Where = Owner.GetRefCondition(aRow, false);
            if (Rows != null && Rows.Count > 0)
            {
                TWhereInfo PreWhere = new TWhereInfo();
                string keyField = SeekForm.Entity.MTable.TDefine.IDField.Field_Name;
                List<Object> Values = new List<Object>(Rows.Count);
                foreach (DataRowView row in Rows)
                {
                    Values.Add(row[keyField]);
                }
                PreWhere.AddField(keyField, TWhereOperator.In, Values.ToArray());
                Where = TWhereInfo.Merge(Where, PreWhere);
            }
            
            SeekForm.Entity.Open(Where);
            if (SeekForm.ShowModal())
            {
                DataRow newRow = SeekForm.BindSource.Row;
                if (newRow != null)
                {
                    if (LookupSameFields(SeekForm.BindSource.Table))
                        AssignRefRow(source, aRow, newRow);
                    else
                        Owner.EditValue(source, aRow, newRow[RefField_Name]);
                }
            }
        }

        /// <summary>
        /// Returns true when every dependent's lookup field is found in the seek table, including
        /// when there are no dependents; a null field lookup counts as missing.
        /// </summary>
        private bool DoLookupSameFields(MDTable SeekTable )
        {
            foreach (FieldDependInfo DependInf in DependFields)
            {
                MDField SeekField = SeekTable.Fields[DependInf.LookupField_Name];
                if (SeekField == null) return false;
            }
            return true;
        }

        /// <summary>
        /// The first seek table checked decides the cached answer, and later calls reuse it even
        /// for another table.
        /// </summary>
        private bool LookupSameFields(MDTable SeekTable)
        {
            if (_LookupSameFields == null)
            {
                _LookupSameFields = DoLookupSameFields(SeekTable);
            }
            return _LookupSameFields.Value;
        }
    }
}
