/*
 * Holds one field-reference definition: a field of one table that points to a field of another
 * table, together with the delete rule for that link and a flag saying whether a reference counts
 * as use. Load fills every value from one record of a reader. The object's ID is the referencing
 * field's ID. The navigation properties resolve table and field definitions through GetByID on
 * every access instead of storing them.
 */
using System;
using Welroren.MDA.Utils;




namespace Welroren.MDA.Base
{
    [Serializable()]
    public class FieldRefItemDefine : BaseModalObject<int>
    {
        private int xTable_ID;
        private int xSeq_NO;
        private int xRefField_ID;
        private int xRefTable_ID;
        private FieldRefDelete_Code xDelete_Code;
        private bool xIsRefAsUsed;
        private string xTable_Name;
        private string xField_Name;
        private long xTimestamp;

        /// <summary>
        /// Stored in the base class's m_ID, so the object's identity is the referencing field's ID.
        /// </summary>
        public int Field_ID
        {
            get
            {
                return m_ID;
            }
            private set
            {
                m_ID = value;
            }
        }
        public int Table_ID
        {
            get { return xTable_ID; }
            private set { xTable_ID = value; }
        }
        public int Seq_No
        {
            get { return xSeq_NO; }
            set { xSeq_NO = value; }
        }
        public int RefField_ID
        {
            get { return xRefField_ID; }
            private set { xRefField_ID = value; }
        }
        public int RefTable_ID
        {
            get { return xRefTable_ID; }
            private set { xRefTable_ID = value; }
        }
        public FieldRefDelete_Code Delete_Code
        {
            get { return xDelete_Code; }
            set { xDelete_Code = value; }
        }
        public bool IsRefAsUsed
        {
            get { return xIsRefAsUsed; }
            set { xIsRefAsUsed = value; }
        }
        public string Table_Name
        {
            get { return xTable_Name; }
            private set { xTable_Name = value; }
        }
        public string Field_Name
        {
            get { return xField_Name; }
            private set { xField_Name = value; }
        }
        public override long Timestamp
        {
            get { return xTimestamp; }
            set { xTimestamp = value; }
        }
        public TableDefine RefTable
        {
            get
            {
                // Looked up again on each access, so a caller reading this in a loop repeats the
                // lookup every time.
                return TableDefine.GetByID(RefTable_ID, true);
            }
        }
        public FieldDefine RefField
        {
            get
            {
                // A field is identified by the pair of table ID and field ID, so both values are
                // passed.
                return FieldDefine.GetByID(RefTable_ID, RefField_ID, true); 
            }
        }
        public TableDefine Table
        {
            get { return TableDefine.GetByID(Table_ID, true); }
        }
        public FieldDefine Field
        {
            get { return FieldDefine.GetByID(Table_ID, Field_ID, true);  }
        }
        public override void Load(IRecContext reader)
        {
            Field_ID = reader["Field_id"].AsInt;
            Table_ID = reader["Table_id"].AsInt;
            // The sequence number is read from the AutoRec_id column.
            Seq_No = reader["AutoRec_id"].AsInt;
            RefField_ID = reader["RefField_id"].AsInt;
            RefTable_ID = reader["RefTable_id"].AsInt;
            Field_Name = reader["Field_Name"].AsString;
            Table_Name = reader["Table_Name"].AsString;
            // The stored integer is cast straight to the enum, and C# does not check the value
            // against the enum's members.
            Delete_Code = (FieldRefDelete_Code)reader["Delete_Code"].AsInt;
            IsRefAsUsed = reader["IsRefAsUsed"].AsBool;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }
        #region IBaseModalObject Members

        /// <summary>
        /// This object has no number of its own: reading No returns null and setting it throws.
        /// </summary>
        public override string No
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        /// <summary>
        /// Joins the table and field names with a dot. For example, Table_Name "Orders" and
        /// Field_Name "Cust_ID" give "Orders.Cust_ID".
        /// </summary>
        public string ObjName
        {
            get
            {
                return Table_Name + "." + Field_Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public void Dispose ()
        {
        }

        /// <summary>
        /// Always true, since nothing on this object can deactivate it.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return true;
            }
        }
      
    }
}
