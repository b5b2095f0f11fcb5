/*
 * Keeps each value in two indexes at once: one by key, and one by the value's ObjectName, where
 * name lookups ignore case. Add writes to both indexes and undoes the key entry if the name insert
 * fails, so the two stay in step. Removing by key or by pair also drops the name entry.
 * Enumeration, Count, Keys, Values, Contains and CopyTo all read only the key index. The name
 * index serves only the string lookups.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    [Serializable()]
    public class KeyNameDictionary<TKey, TValue> : IDictionary<TKey, TValue> where TValue : ISupportName
    {
        protected Dictionary<TKey, TValue> IDIndex { get; private set; }
        protected Dictionary<string, TValue> NameIndex { get; private set; }

        public KeyNameDictionary()
        {
            IDIndex = new Dictionary<TKey, TValue>();
            // OrdinalIgnoreCase makes "Abc" and "ABC" the same name, so adding both throws on the
            // second.
            NameIndex = new Dictionary<string, TValue>(StringComparer.OrdinalIgnoreCase);
        }

        public TValue this[string name]
        {
            get { return NameIndex[name]; }
        }

        /// <summary>
        /// If the key already exists, the first Add throws and nothing changes. If the name is null
        /// or already taken, the key entry is removed again before the exception is rethrown.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            IDIndex.Add(key, value);
            try
            {
                NameIndex.Add(value.ObjectName, value);
            }
            catch
            {
                IDIndex.Remove(key);
                throw;
            }
        }

        public bool ContainsKey(string name)
        {
            return NameIndex.ContainsKey(name);
        }

        public bool ContainsKey(TKey key)
        {
            return IDIndex.ContainsKey(key);
        }

        public ICollection<TKey> Keys
        {
            get { return IDIndex.Keys; }
        }

        /// <summary>
        /// The name entry is removed under the stored value's current ObjectName before the key
        /// entry goes.
        /// </summary>
        public bool Remove(TKey key)
        {
            TValue value;
            if (IDIndex.TryGetValue(key, out value))
            {
                NameIndex.Remove(value.ObjectName);
                return IDIndex.Remove(key);
            }
            return false;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return IDIndex.TryGetValue(key, out value);
        }

        /// <summary>
        /// 获取指定ID的值
        /// </summary>
        /// <param name="checkExits">当检查到不存在时是否抛出异常</param>
        public TValue this[TKey key, bool checkExits]
        {
            get
            {
                TValue value = default(TValue);
                // With checkExits false, a missing key yields default(TValue), which is null for
                // reference types, instead of an exception.
                if (!TryGetValue(key, out value) && checkExits)
                    throw new Exception(string.Format("不存在 ID = {0}的{1}", key, typeof(TValue)));
                return value;
            }
        }

        /// <summary>
        /// 获取指定Name的值
        /// </summary>
        /// <param name="checkExits">当检查到不存在时是否抛出异常</param>
        public TValue this[string name, bool checkExits]
        {
            get
            {
                TValue value = default(TValue);
                // Same rule as the key indexer, but it looks up through the case-insensitive name
                // index.
                if (!TryGetValue(name, out value) && checkExits)
                    throw new Exception(string.Format("不存在 Name = {0} 的 {1}", name, typeof(TValue)));
                return value;
            }
        }

        /// <summary>
        /// 获取指定ID的值
        /// </summary>
        /// <param name="checkExits">当检查到不存在时是否抛出异常</param>
        /// <returns>值</returns>
        public TValue GetByID(TKey key, bool checkExits)
        {
            return this[key, checkExits];
        }

        /// <summary>
        /// 获取指定Name的值
        /// </summary>
        /// <param name="checkExits">当检查到不存在时是否抛出异常</param>
        /// <returns>值</returns>
        public TValue GetByName(string name, bool checkExits)
        {
            return this[name, checkExits];
        }

        /// <summary>
        /// 获取指定Name的值
        /// </summary>
        /// <param name="Name">Name</param>
        /// <param name="value">键对应的值</param>
        public bool TryGetValue(string Name, out TValue value)
        {
            return NameIndex.TryGetValue(Name, out value);
        }

        public ICollection<TValue> Values
        {
            get { return IDIndex.Values; }
        }

        public TValue this[TKey key]
        {
            get { return IDIndex[key]; }
            // The old value's name entry is dropped only if it still points at that same old
            // value, so a different value that took over the name keeps its entry. The name index
            // is then written by assignment, not Add. A new value whose name matches another
            // entry's replaces that entry in the name index only.
            set
            {
                TValue old, named;
                if (IDIndex.TryGetValue(key, out old) && old != null && old.ObjectName != null
                    && NameIndex.TryGetValue(old.ObjectName, out named) && object.Equals(named, old))
                    NameIndex.Remove(old.ObjectName);
                IDIndex[key] = value;
                // A value whose ObjectName is null is reachable by key but not by name.
                if (value.ObjectName != null)
                    NameIndex[value.ObjectName] = value;
            }
        }


        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            IDIndex.Clear();
            NameIndex.Clear();
        }

        /// <summary>
        /// Only the key is compared; the pair's value is ignored.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return IDIndex.ContainsKey(item.Key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)IDIndex).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return IDIndex.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The Dictionary's pair removal succeeds only when both the key and the value match. Only
        /// then is the name entry removed.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            if (!((ICollection<KeyValuePair<TKey, TValue>>)IDIndex).Remove(item))
                return false;
            if (item.Value.ObjectName != null)
                NameIndex.Remove(item.Value.ObjectName);
            return true;
        }

        /// <summary>
        /// Enumerates key/value pairs from the key index. Entries whose names collided are still
        /// all listed.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return IDIndex.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return IDIndex.GetEnumerator();
        }
    }

}
