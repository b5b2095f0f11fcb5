/*
 * Keeps a provider's items in memory in one index that can be queried by ID or by name, and
 * answers loads, removals and refreshes from it. The index is filled only through Save; lookups
 * never fetch from elsewhere. The constructor subscribes to cache notifications, and when a
 * related table is reported stale or updated the whole index is cleared. Whole refreshes go
 * through the factory, keyed by the definition's ID.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Exposes a set of string keys; no implementation appears in this file.
    /// </summary>
    public interface ISupportAutoComplateProvider
    {
        IEnumerable<string> Keys
        {
            get;
        }
    }


    public class MemoryProvider<TKey> : BaseProvider<TKey>
    {
        #region Properties

        /// <summary>
        /// Indexed both by TKey ID and by name, which DoLoad and GetItem use through the two
        /// TryGetValue forms.
        /// </summary>
        public KeyNameDictionary<TKey, DataObject<TKey>> IDIndex
        {
            get;
            private set;
        }

        public bool Stale
        {
            get;
            private set;
        }

        #endregion

        public MemoryProvider(ProviderFactory<TKey> Factory, ProviderDefine Define)
            : base(Factory, Define)
        {
            IDIndex = new KeyNameDictionary<TKey, DataObject<TKey>>();
            // The same handler covers both reasons, so any staled or updated related table drops
            // every cached item.
            DBCacheService.AddHandler(this.Define.RelatedTables, DoRefreshAfterCacheChange, TableCacheChangeActionReason.Staled);
            DBCacheService.AddHandler(this.Define.RelatedTables, DoRefreshAfterCacheChange, TableCacheChangeActionReason.Updated);
        }

        /// <summary>
        /// Reads the index only; a missing ID gives null, and no load is triggered.
        /// </summary>
        public override DataObject<TKey> GetItem(TKey ID)
        {
            DataObject<TKey> value;
            IDIndex.TryGetValue(ID, out value);
            return value;
        }

        private void DoRefreshAfterCacheChange(TableCacheStatus cacheItem)
        {
            IDIndex.Clear();
        }

        public override DataObject<TKey> GetItem(string Name)
        {
            DataObject<TKey> value;
            IDIndex.TryGetValue(Name, out value);
            return value;
        }


        /// <summary>
        /// Linear scan over all cached items, matching the group exactly and the name without
        /// regard to case.
        /// </summary>
        public override DataObject<TKey> GetItem(TKey Group_ID, string Name)
        {
            foreach (DataObject<TKey> value in IDIndex.Values)
            {
                if (Comparer.Equals(value.Group_ID, Group_ID) && string.Compare(value.Name, Name, true) == 0)
                    return value;
            }
            return null;

        }

        #region Load

        protected override ObjectDictionary<TKey> DoLoad(TKey ID)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();
            DataObject<TKey> value;
            if (IDIndex.TryGetValue(ID, out value))
                result[value.ID] = value;

            return result;
        }

        protected override ObjectDictionary<TKey> DoLoad(string Name)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();
            DataObject<TKey> value;
            if (IDIndex.TryGetValue(Name, out value))
                result[value.ID] = value;

            return result;
        }

        /// <summary>
        /// A non-empty name overrides Group_ID with that item's group, for example "Foo" cached in
        /// group 7 returns every group-7 item whatever group was passed. An unknown name returns an
        /// empty result.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, string Name)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();

            if (!string.IsNullOrEmpty(Name))
            {
                DataObject<TKey> value;
                if (!IDIndex.TryGetValue(Name, out value))
                    return result;

                Group_ID = value.Group_ID;
            }


            foreach (DataObject<TKey> value in IDIndex.Values)
            {
                if (Comparer.Equals(Group_ID, value.Group_ID))
                    result[value.ID] = value;
            }

            return result;
        }

        /// <summary>
        /// Same as the name form: a non-default ID replaces the group with its item's group. This
        /// is how Load(ID) under LoadByGroup, which passes the default group, still finds the ID's
        /// group.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, TKey ID)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();
            if (!Comparer.Equals(ID, DefaultKeyValue))
            {
                DataObject<TKey> value;
                if (!IDIndex.TryGetValue(ID, out value))
                    return result;

                Group_ID = value.Group_ID;
            }


            foreach (DataObject<TKey> value in IDIndex.Values)
            {
                if (Comparer.Equals(Group_ID, value.Group_ID))
                    result[value.ID] = value;
            }

            return result;
        }

        /// <summary>
        /// Because this throws, Load() and every Load overload under LoadAll throw
        /// NotSupportedException for this provider.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad()
        {
            //Load all is useless;
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Items are stored or overwritten by ID in order; a null value throws, but any items
        /// written before it stay in the index.
        /// </summary>
        public override void Save(ObjectDictionary<TKey> Items)
        {
            foreach (DataObject<TKey> value in Items.Values)
            {
                if (value == null)
                    throw new ArgumentNullException("Item");
                IDIndex[value.ID] = value;
            }
        }

        protected override void DoRemove(TKey ID)
        {
            IDIndex.Remove(ID);
        }

        /// <summary>
        /// Returns default(TKey) for an ID that is not cached, which DoLoad(Group_ID, ID) treats as
        /// "no ID given".
        /// </summary>
        public override TKey KeyID2GroupID(TKey ID)
        {
            DataObject<TKey> value;
            if(IDIndex.TryGetValue(ID, out value))
                return value.Group_ID;
            return default(TKey);
        }

        /// <summary>
        /// Matching keys are collected first and removed afterwards, so the index is not changed
        /// while it is being enumerated.
        /// </summary>
        protected override void DoRemoveByGroup(TKey GroupID)
        {
            List<TKey> Keys = new List<TKey>();
            foreach (KeyValuePair<TKey, DataObject<TKey>> p in IDIndex)
            {
                if (Comparer.Equals(p.Value.Group_ID, GroupID))
                {
                    Keys.Add(p.Key);
                }
            }

            foreach (TKey key in Keys)
            {
                DoRemove(key);
            }
        }


        protected override void DoRemove()
        {
            IDIndex.Clear();
        }

        protected override void DoRefresh()
        {
            // Hands the refresh to the factory, keyed by this provider's definition ID.
            Factory.ClearMemoryProvider(this.Define.ID);
        }

        /// <summary>
        /// LoadAll refreshes through the factory, LoadByGroup drops the group of a cached item
        /// (nothing if ID is not cached), LoadOneByOne drops just that ID, and any other code
        /// clears the whole index.
        /// </summary>
        protected override void DoRefresh(TKey ID)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    DoRefresh();
                    break;
                case ModelDataLoadSize.LoadByGroup:
                    DataObject<TKey> item = GetItem(ID);
                    if (item != null)
                        DoRemoveByGroup(item.Group_ID);
                    break;
                case ModelDataLoadSize.LoadOneByOne:
                    DoRemove(ID);
                    break;
                default:
                    Remove();
                    break;
            }
        }

        /// <summary>
        /// Enumerates the cached items as they are at that moment; items never saved do not appear.
        /// </summary>
        public override IEnumerator<DataObject<TKey>> GetEnumerator()
        {
          return IDIndex.Values.GetEnumerator();
        }
    }

}
