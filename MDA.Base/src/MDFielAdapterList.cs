/*
 * Keeps the field adapters of one table adapter in a CollectionBase, with lookup by position or by
 * case-insensitive field name. When the list has a host table, inserted items with no name get the
 * first free name Field1, Field2 and so on. Items are attached to that table after insert and
 * detached after removal, replacement or clear. A list built without a table does none of this and
 * only stores items.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    public class MDFielAdapterList : CollectionBase
    {
        /// <summary>
        /// 集合从属的宿主Table
        /// </summary>
        MDTableAdapter Table = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MDFielAdapterList()
        {
        }
        public MDFielAdapterList(MDTableAdapter table)
        {
            Table = table;
        }

        public MDFieldAdapter this[int index]
        {
            get { return (MDFieldAdapter)List[index]; }
        }

        /// <summary>
        /// Returns null when no field has that name.
        /// </summary>
        public MDFieldAdapter this[string name]
        {
            get { return Find(name); }
        }
        

        #region 内部方法部分

        //设置数据集合中的节点的默认名称

        private void NewFieldName(MDFieldAdapter item)
        {
            // Only null or empty names are replaced. Example: with Field1 and Field2 present,
            // IndexOf finds no Field3, so the item becomes Field3; because the match ignores case,
            // an existing field1 also blocks Field1.
            if ((null == item.FieldName) || ("" == item.FieldName))
            {
                int i = 1;
                while (IndexOf("Field" + i) >= 0) i++;

                item.FieldName = "Field" + i;
            }
        }

        protected override void OnInsert(int index, object value)
        {
            if (Table != null)
                NewFieldName((MDFieldAdapter)value);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (Table != null)
                ((MDFieldAdapter)value).SetTable(Table);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (Table != null)
                ((MDFieldAdapter)value).SetTable(null);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // A replacement detaches the old item and attaches the new one; CollectionBase does
            // not call OnInsert for a set, so the new item gets no default name.
            OnRemoveComplete(index, oldValue);
            OnInsertComplete(index, newValue);
        }

        protected override void OnClear()
        {
            // OnClear runs before the items are removed, so each one is still in List when it is
            // detached.
            if (Table != null)
            {
                foreach (MDFieldAdapter info in List)
                    info.SetTable(null);
            }
        }
        #endregion

        #region 服务部分

        public int IndexOf(string name)
        {
            for (int index = 0; index < Count; index++)
            {
                // The third argument true makes the comparison case-insensitive.
                if (string.Compare(name, this[index].FieldName, true) == 0)
                    return index;
            }

            return -1;
        }

        public MDFieldAdapter Find(string name)
        {
            int index = IndexOf(name);
            if (index >= 0) return this[index];
            return null;
        }

        public void Add(MDFieldAdapter item)
        {
            List.Add(item);
        }

        public void AddRange(MDFieldAdapter[] items)
        {
            foreach (MDFieldAdapter item in items)
                List.Add(item);
        }

        public void Insert(int index, MDFieldAdapter value)
        {
            List.Insert(index, value);
        }

        public void Remove(MDFieldAdapter value)
        {
            List.Remove(value);
        } // end of Remove

        public void Remove(string name)
        {
            // An unknown name gives -1, which makes RemoveAt throw ArgumentOutOfRangeException.
            RemoveAt(IndexOf(name));
        }

        public bool Contains(MDFieldAdapter value)
        {
            return (List.Contains(value));
        }	// end of Contains

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public void FreeList()
        {
            // Items are disposed but stay in the list and stay attached to the table.
            foreach (MDFieldAdapter item in List)
                item.Dispose();
        }
        #endregion
    }

}
