/*
 * Holds one parent's child items and finds them by ObjectName (case-insensitive, first match) or
 * by ID through an equality comparer. Both lookups scan the list in order. Merge rebuilds the list
 * from clones of the ancestor's items and the parent's own items, and records in IDMaps which
 * inherited IDs were replaced. ID lookups and Translate map through IDMaps first, so an inherited
 * ID resolves to the overriding item. Before any Merge, IDMaps is null and IDs are used unchanged.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 以Name作为检索的概念的字表。。。。
    /// </summary>
    /// <typeparam name="TParent">子项所属的父亲对象类型</typeparam>
    /// <typeparam name="TItem">子项对象类型</typeparam>
    [Serializable()]
    public class NamedChildList<TParent, TItem, TKey> : List<TItem>
            where TItem : IInheritedChildItem<TKey>
    {
        private TParent m_Parent;
        private Dictionary<TKey, TKey> m_IDMaps;
        /// <summary>
        /// Compares IDs in ID lookups and keys IDMaps; a null comparer passed to the constructor
        /// becomes EqualityComparer&lt;TKey&gt;.Default.
        /// </summary>
        private IEqualityComparer<TKey> m_Comparer;
        public TParent Parent
        {
            get { return this.m_Parent; }
            private set { this.m_Parent = value; }
        }
        /// <summary>
        /// 对象ID变换的Map，
        /// </summary>
        public Dictionary<TKey, TKey> IDMaps
        {
            get { return m_IDMaps; }
            private set { m_IDMaps = value; }
        } 

        #region 构造相关

        public NamedChildList(TParent parent)
            : this(parent, null)
        {
        }

        public NamedChildList(TParent parent, IEqualityComparer<TKey> comparer)
        {
            this.m_Parent = parent;
            if (comparer == null)
            {
                m_Comparer = EqualityComparer<TKey>.Default;
            }
            else
            {
                this.m_Comparer = comparer;
            }
        }

        #endregion 构造相关


        #region 取得子对象

        public TItem this[string ItemName]
        {
            get
            {
                // Throws when no item has that name.
                return this[ItemName, true];
            }
        }

        /// <summary>
        /// Returns the first item whose name matches ignoring case; a missing name throws when
        /// NeedExists is set, otherwise it gives default(TItem), which is null for reference types.
        /// </summary>
        protected virtual TItem ITemByName(string ItemName, bool NeedExists)
        {
            foreach (TItem item in this)
            {
                if (String.Equals(item.ObjectName, ItemName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            if (NeedExists)
                throw (new Exception(string.Format("【{2}】不包含名称为【{1}】的【{0}】", typeof(TItem), ItemName,Parent)));

            return default(TItem);
        }

        protected virtual TItem ITemByID(TKey id, bool NeedExists)
        {
            // A mapped ID replaces the given one; an unmapped ID, or no map at all, is used as
            // given.
            TKey newID = id;
            //如果提供了IDMaps，优先Map
            if (IDMaps != null)
            {
                if (!IDMaps.TryGetValue(id, out newID))
                {
                    newID = id;
                }
            }
            foreach (TItem item in this)
            {
                if (Comparer.Equals(item.ID,  newID))
                {
                    return item;
                }
            }

            if (NeedExists)
                throw (new Exception(string.Format("【{3}】【{2}】不包含ID为【{1}】的【{0}】", typeof(TItem), id, Parent,Parent.GetType().Name)));

            return default(TItem);
        }

        #endregion 取得子对象

        public bool Contains(string ItemName)
        {
            foreach (TItem item in this)
            {
                if (String.Equals(item.ObjectName, ItemName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public TItem this[string ItemName, bool NeedExists]
        {
            get
            {
                return ITemByName(ItemName, NeedExists);
            }
        }

        public IEqualityComparer<TKey> Comparer
        {
            get { return m_Comparer; }
            private set { m_Comparer = value; }
        }

        /// <summary>
        /// 根据给定的原始值，转换为新的值
        /// </summary>
        /// <param name="OldID"></param>
        /// <returns></returns>
        public TKey Translate(TKey OldID)
        {
            // Before Merge there is no map, so every ID is returned unchanged.
            if (IDMaps == null)
            {
                return OldID;
            }
            TKey newID ;
            if (!IDMaps.TryGetValue(OldID, out newID))
            {
                newID = OldID;
            }

            return newID;
        }

        /// <summary>
        /// 合并继承的子项: the ancestor's items, cloned for this list's parent, then the own items. An own item
        /// replaces the inherited one of its name (an inactive own item only removes it), and IDMaps maps the
        /// inherited ID to the own one, so Translate points references at the overriding item.
        /// </summary>
        public void Merge(IEnumerable<TItem> selfItems, IEnumerable<TItem> ancestorItems)
        {
            // Discards all current items and any previous map; the new map uses the list's
            // comparer so mapped IDs match ID lookups.
            Clear();
            IDMaps = new Dictionary<TKey, TKey>(Comparer);
            if (ancestorItems != null)
                foreach (TItem item in ancestorItems)
                    Add((TItem)item.Clone(Parent));
            // Example: ancestor "Price" with ID 5 and own "Price" with ID 9 records 5 → 9, removes
            // the clone and appends the own item, so this[5, true] returns the item with ID 9. Own
            // items end up after the remaining inherited ones.
            foreach (TItem item in selfItems)
            {
                // Also finds own items already added, so a later own item with the same name
                // replaces an earlier active one and maps its ID too.
                TItem inherited = this[item.ObjectName, false];
                if (inherited != null)
                {
                    IDMaps[inherited.ID] = item.ID;
                    Remove(inherited);
                }
                if (item.IsActive)
                    Add(item);
            }
        }

        public TItem this[TKey id, bool checkExists]
        {
            get
            {
                return ITemByID(id, checkExists);
            }
        }
    }
}
