/*
 * Holds one index definition of a table: Load fills it from a record reader, and Clone copies it
 * onto another table by keeping every value but pointing Table_ID at the new parent's ID.
 * Index_Name backs both No and ObjectName, so renaming through either changes the same value.
 * FieldIDs starts as an empty list in the constructor and is reset to one by Load.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class IndexDefine :BaseModalObject<int>, IInheritedChildItem<int>
    {
        public IndexDefine()
        {
            FieldIDs = new List<int>();
        }

        public override void Load(IRecContext reader)
        {
            Index_ID = reader["Index_ID"].AsInt;
            Index_Name = reader["Index_Name"].AsString;
            Field_Names = reader["Field_Names"].AsString;
            Table_ID = reader["Table_ID"].AsInt;
            IsUnique = reader["IsUnique"].AsBool;
            Timestamp = reader["Timestamp"].AsTimestamp;

            // Load replaces FieldIDs with a new empty list, so any IDs added before a reload are
            // dropped.
            FieldIDs = new List<int>();
        }

        public override string No
        {
            get { return Index_Name; }
            set { Index_Name=value; }
        }

        public override long Timestamp{get;set;}

        public int Index_ID
        {
            // Index_ID is stored in the inherited m_ID field, so it is the same value the base
            // class works with.
            get { return m_ID; }
            private set { m_ID = value; }
        }
        public int Table_ID { get; set; }
        public string Index_Name { get; private set; }
        public string Field_Names { get; set; }
        public bool IsUnique { get; set; }
        public List<int> FieldIDs { get; private set; }

        public string ObjectName
        {
            get { return Index_Name; }
            set { Index_Name = value; }
        }

        public bool IsActive
        {
            get { return true; }
        }

        public IInheritedChildItem<int> Clone(Object Parent)
        {
            // MemberwiseClone is shallow: the clone shares the same FieldIDs list object as the
            // source.
            IndexDefine result = MemberwiseClone() as IndexDefine;

            // Parent must be a TableDefine; another type throws InvalidCastException at the cast.
            result.Table_ID = ((TableDefine)Parent).ID;
            
            return result;
        }

    }
}
