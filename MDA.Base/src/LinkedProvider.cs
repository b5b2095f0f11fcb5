/*
 * A two-tier provider. Each read first tries Cache0. On a miss it asks Cache1 when one is present
 * and copies whatever Cache1 returned into Cache0 with Save. Writes, removals and refreshes go to
 * Cache0 and then to Cache1, so both tiers receive the same changes in that order. The constructor
 * requires Cache0; Cache1 may be null, in which case every call just goes to Cache0.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class LinkedProvider<TKey> : BaseProvider<TKey>
    {
        /// <summary>
        /// First tier, never null after construction; every operation touches it before _cache1.
        /// </summary>
        private IProvider<TKey> _cache0;
        /// <summary>
        /// Optional second tier, consulted only on a Cache0 miss and updated after Cache0.
        /// </summary>
        private IProvider<TKey> _cache1;

        public IProvider<TKey> Cache0
        {
            get
            {
                return _cache0;
            }

            private set
            {
                _cache0 = value;
            }
        }

        public IProvider<TKey> Cache1
        {
            get
            {
                return _cache1;
            }

            private set
            {
                _cache1 = value;
            }
        }

        /// <summary>
        /// A null Cache0 throws ArgumentNullException; a null Cache1 is accepted and disables the
        /// second tier.
        /// </summary>
        public LinkedProvider(ProviderFactory<TKey> Factory, ProviderDefine Define, IProvider<TKey> Cache0, IProvider<TKey> Cache1)
         : base(Factory, Define)
        {
            if (Cache0 == null)
                throw new ArgumentNullException("Cache0");
            this.Cache0 = Cache0;
            this.Cache1 = Cache1;
        }

        /// <summary>
        /// A Cache0 hit returns at once. On a miss, the items from Cache1.Load are saved into
        /// Cache0 and the item is read back from Cache0, so later calls hit the first tier. The
        /// result is null when Cache1 returns nothing or Cache0 still lacks the ID after the save.
        /// </summary>
        public override DataObject<TKey> GetItem(TKey ID)
        {
            DataObject<TKey> dataObj = null;
            dataObj = Cache0.GetItem(ID);
            if (dataObj != null)
                return dataObj;

            if (Cache1 != null)
            {
                ObjectDictionary<TKey> Items = Cache1.Load(ID);
                if (Items.Count > 0)
                {
                    Cache0.Save(Items);
                    dataObj = Cache0.GetItem(ID);
                    if (dataObj != null)
                        return dataObj;
                }
            }

            return dataObj;
        }

        /// <summary>
        /// Same two-tier lookup, keyed by name.
        /// </summary>
        public override DataObject<TKey> GetItem(string Name)
        {
            DataObject<TKey> dataObj = null;
            dataObj = Cache0.GetItem(Name);
            if (dataObj != null)
                return dataObj;

            if (Cache1 != null)
            {
                ObjectDictionary<TKey> Items = Cache1.Load(Name);
                if (Items.Count > 0)
                {
                    Cache0.Save(Items);
                    dataObj = Cache0.GetItem(Name);
                    if (dataObj != null)
                        return dataObj;
                }
            }

            return dataObj;
        }

        /// <summary>
        /// Same two-tier lookup, keyed by group and name together.
        /// </summary>
        public override DataObject<TKey> GetItem(TKey Group_ID, string Name)
        {
            DataObject<TKey> dataObj = null;
            dataObj = Cache0.GetItem(Group_ID, Name);
            if (dataObj != null)
                return dataObj;

            if (Cache1 != null)
            {
                ObjectDictionary<TKey> Items = Cache1.Load(Group_ID, Name);
                if (Items.Count > 0)
                {
                    Cache0.Save(Items);
                    dataObj = Cache0.GetItem(Group_ID, Name);
                    if (dataObj != null)
                        return dataObj;
                }
            }

            return dataObj;
        }

        /// <summary>
        /// A null Items throws. Cache0 is saved before Cache1, so an exception from Cache1 leaves
        /// Cache0 already updated.
        /// </summary>
        public override void Save(ObjectDictionary<TKey> Items)
        {
            if (Items == null)
                throw new ArgumentNullException("Item");
            Cache0.Save(Items);
            if (Cache1 != null)
                Cache1.Save(Items);
        }

        /// <summary>
        /// A result equal to default(TKey) counts as not found, and Cache1 is asked only then.
        /// Cache1's answer is returned as-is, default included.
        /// </summary>
        public override TKey KeyID2GroupID(TKey ID)
        {
            TKey tKey = Cache0.KeyID2GroupID(ID);

            if (!Comparer.Equals(tKey, default(TKey)))
                return tKey;

            if (Cache1 != null)
            {
                tKey = Cache1.KeyID2GroupID(ID);
                if (!Comparer.Equals(tKey, default(TKey)))
                    return tKey;
            }

            return tKey;
        }

        /// <summary>
        /// An empty Cache0 result falls through to Cache1, and a non-empty Cache1 result is copied
        /// into Cache0. Unlike GetItem, this returns Cache1's dictionary directly instead of
        /// rereading Cache0, and it returns an empty result when both tiers are empty.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey ID)
        {
            ObjectDictionary<TKey> Items = Cache0.Load(ID);
            if (Items.Count == 0 && Cache1 != null)
            {
                Items = Cache1.Load(ID);
                if (Items.Count != 0)
                {
                    Cache0.Save(Items);
                }
            }

            return Items;
        }

        /// <summary>
        /// Name-keyed load with the same fall-through and copy into Cache0.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(string Name)
        {
            ObjectDictionary<TKey> Items = Cache0.Load(Name);
            if (Items.Count == 0 && Cache1 != null)
            {
                Items = Cache1.Load(Name);
                if (Items.Count != 0)
                {
                    Cache0.Save(Items);
                }
            }

            return Items;
        }

        /// <summary>
        /// Group-and-name load with the same fall-through and copy into Cache0.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, string Name)
        {
            ObjectDictionary<TKey> Items = Cache0.Load(Group_ID, Name);
            if (Items.Count == 0 && Cache1 != null)
            {
                Items = Cache1.Load(Group_ID, Name);
                if (Items.Count != 0)
                    Cache0.Save(Items);
            }

            return Items;
        }

        /// <summary>
        /// Group-and-ID load with the same fall-through and copy into Cache0.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, TKey ID)
        {
            ObjectDictionary<TKey> Items = Cache0.Load(Group_ID, ID);
            if (Items.Count == 0 && Cache1 != null)
            {
                Items = Cache1.Load(Group_ID, ID);
                if (Items.Count != 0)
                    Cache0.Save(Items);
            }

            return Items;
        }

        /// <summary>
        /// Full load. When Cache0 holds nothing, the whole Cache1 content is copied into it.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad()
        {
            ObjectDictionary<TKey> Items = Cache0.Load();
            if (Items.Count == 0 && Cache1 != null)
            {
                Items = Cache1.Load();
                if (Items.Count != 0)
                    Cache0.Save(Items);
            }

            return Items;
        }

        /// <summary>
        /// Removal is applied to both tiers, Cache0 first, so neither keeps the group.
        /// </summary>
        protected override void DoRemoveByGroup(TKey GroupID)
        {
            Cache0.RemoveByGroup(GroupID);
            if (Cache1 != null)
                Cache1.RemoveByGroup(GroupID);
        }

        protected override void DoRemove(TKey ID)
        {
            Cache0.Remove(ID);
            if (Cache1 != null)
                Cache1.Remove(ID);
        }

        protected override void DoRemove()
        {
            Cache0.Remove();
            if (Cache1 != null)
                Cache1.Remove();
        }

        /// <summary>
        /// Refresh reaches both tiers, Cache0 first.
        /// </summary>
        protected override void DoRefresh()
        {
            Cache0.Refresh();
            if (Cache1 != null)
                Cache1.Refresh();
        }

        protected override void DoRefresh(TKey ID)
        {
            Cache0.Refresh(ID);
            if (Cache1 != null)
                Cache1.Refresh(ID);
        }

        /// <summary>
        /// Enumerates the values of the dictionary returned by Load().
        /// </summary>
        public override IEnumerator<DataObject<TKey>> GetEnumerator()
        {
            return Load().Values.GetEnumerator();
        }

        public override string ToString()
        {
            // Produces text such as "Linked Cache Users = MemProvider +DbProvider"; the "+" part
            // is left empty when Cache1 is null.
            return string.Format("Linked Cache {0} = {1} {2}", Define.Name,
                Cache0 == null ? "" : Cache0.GetType().Name,
                Cache1 == null ? "" : "+" + Cache1.GetType().Name);
        }
    }
}
