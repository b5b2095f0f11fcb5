/*
 * Presents a data row to field-change handlers while one column's new value is still only
 * proposed. Reads and writes of that column go to the held Value through the FieldEventField
 * marker type, while every other column goes straight to the row. Handlers can thus inspect and
 * replace the proposed value through the same field access they use for other columns, then read
 * Value for the result.
 */
using System;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 字段事件上下文
    /// </summary>
    public class FieldEventContext :RecEventContext
    {
        ///<summary>
        ///Field
        ///</summary>
        public MDField Field
        {
            get { return m_Field; }
            private set { m_Field = value; }
        }
        private MDField m_Field;

        private object m_Value;
        /// <summary>
        /// Value
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            private set { m_Value = value; }
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="row"></param>
        /// <param name="Field"></param>
        /// <param name="ProposalValue"></param>
        public FieldEventContext(DataRow row, MDField Field, object ProposalValue)
            : base(row)
        {
            this.Field = Field;
            Value = ProposalValue;
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="e"></param>
        public FieldEventContext(TFieldChangeArgs e):this(e.Row, e.Field, e.ProposedValue)
        { }

        /// <summary>
        /// GetField
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        protected override RecField GetField(string fieldName)
        {
            // A case-insensitive match on the changing column's name returns the marker field;
            // other names use the base lookup.
            if (String.Compare(fieldName, Field.ColumnName, true) == 0)
                return new FieldEventField(this,  Table.Columns[fieldName] as MDField);
            return base.GetField(fieldName);
        }

        /// <summary>
        /// ThisField
        /// </summary>
        public RecField ThisField
        {
            get
            {
                // Builds a new marker wrapper on each access, bound to the column of the field
                // under change.
                return new FieldEventField(this, Table.Columns[Field.ColumnName] as MDField);
            }
        }

        /// <summary>
        /// GetFieldValue
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public override object GetFieldValue(RecField Field)
        {
            // The runtime type of the field object, not its name, decides between the proposed
            // value and the row's current column value.
            if (Field is FieldEventField)
                return Value;
            else
                return Row[(Field as RecEventField).Coloumn];
        }

        /// <summary>
        /// SetFieldValue
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="value"></param>
        public override void SetFieldValue(RecField Field, object value)
        {
            // Value has a private setter, so this is how a handler changes the proposed value.
            // Writes to other fields go into the row at once.
            if (Field is FieldEventField)
                Value = value;
            else
                Row[(Field as RecEventField).Coloumn] = value;
        }

        /// <summary>
        /// Adds no behaviour: its type alone marks the field under change for GetFieldValue and
        /// SetFieldValue.
        /// </summary>
        public class FieldEventField : RecEventField
        {
            public FieldEventField(FieldEventContext rec, MDField Col)
                : base(rec, Col) { }
        }
    }
}
