/*
 * ObjectDictionary maps keys to DataObjects and keeps the serialization constructor that
 * Dictionary needs. KeyValueArray flattens any dictionary into parallel key and value arrays and
 * rebuilds a dictionary from them, so the contents can travel where a dictionary is not used
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 对象字典
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    [Serializable]
    public class ObjectDictionary<TKey>
        : Dictionary<TKey, DataObject<TKey>>
    {
        public ObjectDictionary()
            : base()
        { }

        /// <summary>
        /// Deserialization calls this constructor; without it, the base Dictionary state could not
        /// be restored for this subclass.
        /// </summary>
        protected ObjectDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// 数组键/<br/>
    /// 由于不能序列化字典，所以做个Key - 值转换类
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="V"></typeparam>
    [Serializable]
    public class KeyValueArray<K, V>
    {
        public K[] Keys;
        public V[] Values;

        public KeyValueArray(Dictionary<K, V> List)
        {
            Keys = new K[List.Count];
            Values = new V[List.Count];
            int i = 0;
            // One counter indexes both arrays, so Keys[i] always pairs with Values[i].
            foreach (KeyValuePair<K, V> item in List)
            {
                Keys[i] = item.Key;
                Values[i] = item.Value;
                i++;
            }
        }

        public Dictionary<K, V> GetDictionary()
        {
            Dictionary<K, V> Result = new Dictionary<K, V>(Keys.Length);
            for (int i = 0; i < Keys.Length; i++)
            {
                // Values must be at least as long as Keys, and a repeated or null key makes Add
                // throw.
                Result.Add(this.Keys[i], this.Values[i]);
            }
            return Result;
        }
    }
}
