/*
 * A list of MDField that, when given an owning MDTable, mirrors insertions, removals and clears
 * into that table's Columns through the list hooks. SortByValue and SyncColumns write InnerList
 * directly, so they change the list without touching the table.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;



namespace Welroren.MDA.Base
{
    public class TFieldList : TList<MDField>
    {
        MDTable ClientTable = null;
        public TFieldList()
        {
        }

        public TFieldList(MDTable owner)
        {
            ClientTable = owner;
        }

        public MDField Add(string fieldName, Type type)
        {
            MDField Field = new MDField(fieldName, type);
            Add(Field);
            return Field;
        }

        public bool Contains(string fieldName)
        {
            return IndexOf(fieldName) >= 0;
        }

        protected override void OnInsert(int index, Object value)
        {
            if (ClientTable != null)
                ClientTable.Columns.Add(value as DataColumn);
        }

        protected override void OnRemove(int index, Object value)
        {
            if (ClientTable != null)
                ClientTable.Columns.Remove(value as DataColumn);
        }


        protected override void OnClear()
        {
            if (ClientTable != null)
                ClientTable.Columns.Clear();
        }


        public void SortByValue(Object[] value)
        {
            InnerList.Clear();
            int DefaultOrdinal = 0;
            foreach (MDField v in value)
            {
                InnerList.Add(v);
                // Ordinals follow the array order, so three fields get 0, 1 and 2.
                v.SetOrdinal(DefaultOrdinal++);
            }

        }

        internal void SyncColumns()
        {
            if (ClientTable != null)
            {
                // Rebuilds the list in the table's current column order, skipping null entries.
                InnerList.Clear();
                foreach (MDField v in ClientTable.Columns)
                {
                    if (v != null)
                        InnerList.Add(v);
                }
            }
        }

    }

    

    
}
