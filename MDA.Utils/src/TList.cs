/*
 * Holds items of T in a CollectionBase and adds lookup by name: IndexOf(string) scans in order and
 * compares each item's NameOf result case-insensitively, and Find and the string indexer build on
 * it. Writes go through List, so CollectionBase's validation hooks run; reads go through
 * InnerList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 类型化列表: a CollectionBase of T whose items are found by name (ISupportName.ObjectName or a
    /// DataColumn's ColumnName, case-insensitive).
    /// </summary>
    [Serializable]
    public class TList<T> : CollectionBase, IEnumerable<T>
    {
        public T this[int index]
        {
            get { return (T)InnerList[index]; }
            set { List[index] = value; }
        }

        public T this[string name]
        {
            get { return Find(name); }
        }

        public int Add(T item)
        {
            return List.Add(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void Remove(T item)
        {
            List.Remove(item);
        }

        public bool Contains(T item)
        {
            return InnerList.Contains(item);
        }

        public int IndexOf(T item)
        {
            return InnerList.IndexOf(item);
        }

        public int IndexOf(string name)
        {
            // Returns the first match, so of two items named "ID" and "id" only the earlier is
            // found; a null name matches items whose name is null.
            for (int i = 0; i < InnerList.Count; i++)
                if (String.Equals(NameOf(InnerList[i]), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public T Find(string name)
        {
            int index = IndexOf(name);
            // A missing name gives default(T), which is null for reference types.
            return index < 0 ? default(T) : (T)InnerList[index];
        }

        private static string NameOf(object item)
        {
            // ISupportName is checked before DataColumn, and any other item is named by its
            // ToString.
            if (item is ISupportName)
                return ((ISupportName)item).ObjectName;
            if (item is DataColumn)
                return ((DataColumn)item).ColumnName;
            return item == null ? null : item.ToString();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (T item in InnerList)
                yield return item;
        }
    }
}
