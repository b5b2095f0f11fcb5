/*
 * Declares a keyed provider of DataObject items. The items can be enumerated, looked up by ID, by
 * name or by group plus name, and loaded, saved, removed and refreshed.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>接口 IProvider
    /// 
    /// </summary>
    public interface IProvider<TKey> : IEnumerable<DataObject<TKey>>
    {
        ProviderFactory<TKey> Factory { get; }

        ProviderDefine Define { get; }

        /// <summary>
        /// The indexers return Object and take NeedExists, while the GetItem overloads return a
        /// typed DataObject and have no such flag.
        /// </summary>
        Object this[TKey ID, Boolean NeedExists]
        {
            get;
        }

        Object this[String Name, Boolean NeedExists]
        {
            get;
        }

        Object this[TKey Group_ID, String Name, Boolean NeedExists]
        {
            get;
        }

        DataObject<TKey> GetItem(TKey ID);

        DataObject<TKey> GetItem(String Name);

        DataObject<TKey> GetItem(TKey Group_ID, String Name);

        /// <summary>
        /// KeyID2GroupID converts an item ID into a group ID of the same TKey type.
        /// </summary>
        TKey KeyID2GroupID(TKey ID);
        /// <summary>
        /// Save accepts a single DataObject, a bare ID/name/group/timestamp record, or a whole
        /// ObjectDictionary.
        /// </summary>
        void  Save(DataObject<TKey>  item);
        void Save(ISupportIDNameTimestamp<TKey> data);
        void Save(ObjectDictionary<TKey> result);
        void Remove(TKey ID);
        void RemoveByGroup(TKey GroupID);
        void Remove();
        ObjectDictionary<TKey> Load(TKey ID);
        ObjectDictionary<TKey> Load(String Name);
        ObjectDictionary<TKey> Load(TKey Group_ID, String Name);
        ObjectDictionary<TKey> Load(TKey Group_ID,TKey ID);
        ObjectDictionary<TKey> Load();
        void Refresh();
        void Refresh(TKey ID);
    }
}
