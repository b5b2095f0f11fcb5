/*
 * Defines an abstract, keyed cache provider that hands out data objects by ID, by name, or by
 * group plus name, and leaves storage, removal, refresh and enumeration to subclasses through the
 * abstract DoLoad, DoRemove, DoRefresh, Save and GetEnumerator members. Define.LoadSize_Code
 * decides how much each lookup pulls in: everything, one group, or a single item. The Load and
 * Remove overloads use it to pick the matching DoLoad or DoRemove call. The indexers sit on top:
 * they call GetItem, reload an item whose Data is null by saving what Load returns, then look it
 * up again, and throw MDAException only when the caller demands existence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    public abstract class BaseProvider<TKey> : Component, IProvider<TKey>, IEnumerable<DataObject<TKey>>
    {
        public ProviderFactory<TKey> Factory
        {
            get;
            private set;
        }
        
        public ProviderDefine Define
        {
            get;
            private set;
        }

        /// <summary>
        /// Passed as the group by Load(TKey) and Load(string) under LoadByGroup when no group is
        /// known, so the subclass must treat this value as "group not given".
        /// </summary>
        protected readonly TKey DefaultKeyValue = default(TKey);
         

        /// <summary>
        /// Every key and group comparison in this class goes through this comparer; it is protected
        /// and not readonly, so a subclass can swap in its own equality rule.
        /// </summary>
        protected EqualityComparer<TKey> Comparer = EqualityComparer<TKey>.Default;

        /// <summary>
        /// Define is mandatory and throws ArgumentNullException when null; Factory is stored as
        /// given, even if null.
        /// </summary>
        protected BaseProvider(ProviderFactory<TKey> Factory, ProviderDefine Define)
        {
            if (Define == null)
                throw new ArgumentNullException("Define");

            this.Factory = Factory;
            this.Define = Define;

        }

        #region 取或修改指定键值/名称的缓存

        /// <summary>
        /// With NeedExists false a missing item yields null; with true, both a missing entry and an
        /// entry whose Data stays null after the reload throw MDAException naming Define.Name and
        /// the ID.
        /// </summary>
        public object this[TKey ID, bool NeedExists]
        {
            get
            {
                DataObject<TKey> value = GetItem(ID);
                if (value != null)
                {
                    // A cached entry without Data counts as not yet loaded: the result of Load(ID)
                    // is written back through Save, then the item is fetched again.
                    if (value.Data == null)
                    {
                        Save(Load(ID));
                        value = GetItem(ID);
                    }
                }

                if (NeedExists && (value == null || value.Data == null))
                    throw new MDAException("Not exists {0} ID = {1}", Define.Name, ID);

                return value == null ? null : value.Data;
            }
        }

        /// <summary>
        /// Same reload-then-check flow as the ID indexer, but only for providers whose
        /// Define.HasName is set; otherwise it throws before any lookup.
        /// </summary>
        public object this[string Name, bool NeedExists]
        {
            get
            {
                if (!Define.HasName)
                    throw new MDAException("mdDataProvider {0} do not support Name", Define.Name);

                DataObject<TKey> value = GetItem(Name);
                if (value != null)
                {
                    if (value.Data == null)
                    {
                        Save(Load(Name));
                        value = GetItem(Name);
                    }
                }

                if (NeedExists && (value == null || value.Data == null))
                    throw new MDAException("Not exists {0} Name  = {1}", Define.Name, Name);

                return value == null ? null : value.Data;
            }
        }

        /// <summary>
        /// Requires both HasGroup and HasName; the reload passes the group and the name to Load, so
        /// under LoadByGroup only that group is fetched.
        /// </summary>
        public object this[TKey Group_ID, string Name, bool NeedExists]
        {
            get
            {
                if (!Define.HasGroup || !Define.HasName)
                    throw new MDAException("mdDataProvider {0} do not support Group and Name",Define.Name);

                DataObject<TKey> value = GetItem(Group_ID, Name);
                if (value != null)
                {
                    if (value.Data == null)
                    {
                        Save(Load(Group_ID, Name));
                        value = GetItem(Group_ID, Name);
                    }
                }

                if (NeedExists && (value == null || value.Data == null))
                    throw new MDAException("Not exists {0} Group_ID = {1} Name  = {2}", Define.Name, Group_ID, Name);
                
                return value == null ? null : value.Data;
            }
        }
        #endregion 


        #region Load and Save
        /// <summary>
        /// Wraps the record in a DataObject and stores it through the single-item overload.
        /// </summary>
        public void Save(ISupportIDNameTimestamp<TKey> data)
        {
            Save(new DataObject<TKey>(data));
        }

        /// <summary>
        /// Puts the one item into a dictionary keyed by its ID, so all saving goes through the
        /// abstract Save of a whole dictionary.
        /// </summary>
        public void Save(DataObject<TKey> Item)
        {
            ObjectDictionary<TKey> result = new ObjectDictionary<TKey>();
            result.Add(Item.ID, Item);
            Save(result);
        }

        #endregion 

        #region Get

        /// <summary>
        /// Loads at the granularity Define asks for, then scans the result for an exact ID match;
        /// under LoadAll that means searching the whole set.
        /// </summary>
        public virtual DataObject<TKey> GetItem(TKey ID)
        {
            ObjectDictionary<TKey> result = Load(ID);
            foreach (DataObject<TKey> value in result.Values)
            {
                if (Comparer.Equals(value.ID, ID))
                    return value;
            }

            return null;
        }

        public virtual DataObject<TKey> GetItem(string Name)
        {
            ObjectDictionary<TKey> result = Load(Name);
            foreach (DataObject<TKey> value in result.Values)
            {
                // Names match case-insensitively, so "abc" finds an item named "ABC".
                if (string.Compare(value.Name, Name, true) == 0)
                    return value;
            }
     
            return null;
        }

        public virtual DataObject<TKey> GetItem(TKey Group_ID, string Name)
        {
            ObjectDictionary<TKey> result = Load(Group_ID, Name);
            foreach (DataObject<TKey> value in result.Values)
            {
                // An item counts as found only when its group equals Group_ID and its name matches
                // without regard to case.
                if (Comparer.Equals(Group_ID, value.Group_ID) && string.Compare(Name, value.Name, true) == 0)
                    return value;
            }

            return null;
        }


        #endregion 
        #region Load
        /// <summary>
        /// LoadByGroup passes DefaultKeyValue as the group along with the ID, so the subclass must
        /// work out the group from the ID itself.
        /// </summary>
        public ObjectDictionary<TKey> Load(TKey ID)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    return DoLoad();
                case ModelDataLoadSize.LoadByGroup:
                    return DoLoad(DefaultKeyValue, ID);
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    return DoLoad(ID);
            }
        }

        public ObjectDictionary<TKey> Load(string Name)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    return DoLoad();
                case ModelDataLoadSize.LoadByGroup:
                    return DoLoad(DefaultKeyValue, Name);
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    return DoLoad(Name);
            }
        }

        /// <summary>
        /// Under LoadOneByOne the group is dropped and only the name is used, so an item with that
        /// name in another group can be returned.
        /// </summary>
        public ObjectDictionary<TKey> Load(TKey Group_ID, string Name)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    return DoLoad();
                case ModelDataLoadSize.LoadByGroup:
                    return DoLoad(Group_ID, Name);
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    return DoLoad(Name);
            }
        }

        public ObjectDictionary<TKey> Load(TKey Group_ID, TKey ID)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    return DoLoad();
                case ModelDataLoadSize.LoadByGroup:
                    return DoLoad(Group_ID, ID);
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    return DoLoad(ID);
            }
        }
        #endregion 


        public ObjectDictionary<TKey> Load()
        {
            return DoLoad();
        }

        /// <summary>
        /// Maps an item ID to its group; Remove relies on it under LoadByGroup to drop the item's
        /// whole group.
        /// </summary>
        public abstract TKey KeyID2GroupID(TKey ID);

        protected abstract ObjectDictionary<TKey> DoLoad();
        protected abstract ObjectDictionary<TKey> DoLoad(TKey ID);
        protected abstract ObjectDictionary<TKey> DoLoad(string Name);
        protected abstract ObjectDictionary<TKey> DoLoad(TKey Group_ID, TKey ID);
        protected abstract ObjectDictionary<TKey> DoLoad(TKey Group_ID, string Name);

        public abstract void Save(ObjectDictionary<TKey> result);

        #region Remove and Refresh
        /// <summary>
        /// Only LoadByGroup removes just the given group; LoadAll, LoadOneByOne and unknown codes
        /// all fall back to DoRemove() and drop everything.
        /// </summary>
        public void RemoveByGroup(TKey GroupID)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    DoRemove();
                    break;
                case ModelDataLoadSize.LoadByGroup:
                    DoRemoveByGroup(GroupID);
                    break;
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    DoRemove();
                    break;
            }
        }

        /// <summary>
        /// Under LoadByGroup the whole group containing ID is removed, not only that item, since a
        /// group is loaded and kept as a unit.
        /// </summary>
        public void Remove(TKey ID)
        {
            switch (Define.LoadSize_Code)
            {
                case ModelDataLoadSize.LoadAll:
                    DoRemove();
                    break;
                case ModelDataLoadSize.LoadByGroup:
                    TKey GroupID = KeyID2GroupID(ID);
                    DoRemoveByGroup(GroupID);
                    break;
                case ModelDataLoadSize.LoadOneByOne:
                default:
                    DoRemove(ID);
                    break;
            }
        }

        public void Remove()
        {
            DoRemove();
        }

        public void Refresh()
        {
            DoRefresh();
        }

        public void Refresh(TKey ID)
        {
            DoRefresh(ID);
        }

        protected abstract void DoRemove(TKey ID);
        protected abstract void DoRemove();
        protected abstract void DoRemoveByGroup(TKey GroupID);
        protected abstract void DoRefresh();
        protected abstract void DoRefresh(TKey ID);

        #endregion


        public abstract IEnumerator<DataObject<TKey>> GetEnumerator();

        /// <summary>
        /// The non-generic enumerator forwards to the abstract generic one, so subclasses implement
        /// enumeration once.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

}
