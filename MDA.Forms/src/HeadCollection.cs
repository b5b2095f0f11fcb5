/*
 * Holds the ordered HeadSheet list of a table header, refusing duplicates and giving each sheet
 * with no caption a generated one of the form HeadSheet<n>. Inserts and removes go through
 * CollectionBase, whose hooks are overridden here to fill captions and raise
 * HeadCollectionChanged. Bulk operations (AddRange, RemoveAll, Clear) run under the inherited
 * suspend counter, so they raise neither the base events nor HeadCollectionChanged.
 */
namespace Welroren.MDA.Forms
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using Welroren.MDA.Base;
    using Welroren.MDA.Utils;

    /// <summary>
    /// 表头集合类[业务逻辑层,表示层,公开类,服务器,参与反射,参与序列,关联设计器编辑器]
    /// </summary>
    public class HeadCollection : CollectionExtendEvents
    {

        #region 构造&析构
        /// <summary>
        /// 表头集合构造
        /// </summary>
        /// <param name="owner"></param>
        public HeadCollection(DynamicHead owner)
        {
            this.owner = owner;
        }
        #endregion


        #region 集合变更事件

        /// <summary>
        /// 表头集合变更
        /// </summary>
        public event CollectionChangeEventHandler HeadCollectionChanged;
        #endregion

        private DynamicHead owner = null;

        /// <summary>
        /// Next number to try for a generated caption; it is never reset, so numbering carries on
        /// across calls.
        /// </summary>
        private int uniqueID = 0;

        private string baseName = "HeadSheet";

        #region 属性
        /// <summary>
        /// 索引表头
        /// </summary>
        public HeadSheet this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing, so callers must check
                // the result.
                if ((index < 0) || (index >= this.Count))
                {
                    return null;
                }
                return (HeadSheet) base.List[index];
            }
            set
            {
                // The setter silently ignores an out-of-range index or a null value. Replacement
                // goes through CollectionBase.OnSet, which this class does not override, so no
                // HeadCollectionChanged is raised.
                if ((((index >= 0) && (index < this.Count)) && (value != null)))
                {
                    base.List[index] = value;
                }
            }
        }

        /// <summary>
        /// 绘制总数
        /// </summary>
        public int DrawnCount
        {
            get
            {
                int num = 0;
                if (this.Count == 0)
                    return num;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].IsDrawn)
                        num++;
                }
                return num;
            }
        }

        /// <summary>
        /// 可见总数
        /// </summary>
        public int VisibleCount
        {
            get
            {
                int num = 0;
                if (this.Count == 0)
                    return num;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Visible)
                        num++;
                }

                return num;
            }
        }

        /// <summary>
        /// 第一个可见表头
        /// </summary>
        public HeadSheet FirstVisibleHead
        {
            get
            {
                // Scans from index 0; returns null if no sheet is visible or the list is empty.
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Visible)
                    {
                        return this[i];
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// 最后可见表头
        /// </summary>
        public HeadSheet LastVisibleHead
        {
            get
            {
                // Scans from the end; returns null if no sheet is visible or the list is empty.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].Visible)
                    {
                        return this[i];
                    }
                }
                return null;
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        public int Add(HeadSheet head)
        {
            // A sheet already present is not added again, and its existing index is returned. A
            // new sheet goes through OnInsert and OnInsertComplete, which fill its caption and
            // raise HeadCollectionChanged unless events are suspended.
            int index = this.IndexOf(head);
            if (index == -1)
            {
                base.List.Add(head);
            }
            return this.Indexof(head);
        }

        /// <summary>
        /// 采索引
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        public int IndexOf(HeadSheet head)
        {
            return base.List.IndexOf(head);
        }

        /// <summary>
        /// 增加范围
        /// </summary>
        /// <param name="heads"></param>
        public void AddRange(IList heads)
        {
            // Replaces the whole contents rather than appending. While suspended, the clear and
            // the inserts raise no events and OnInsertComplete skips captions, so captions are
            // filled here before each Add. Entries that are not HeadSheet are dropped. Each sheet
            // is captioned and added before the next getCaption call, so generated names don't
            // repeat.
            SuspendEvent();
            // The suspend count is a counter, so OnClear's own suspend and resume nested inside
            // this raise it to 2 and back to 1 without ending this suspension.
            base.List.Clear();
            foreach (object obj2 in heads)
            {
                if (obj2 is HeadSheet)
                {
                    HeadSheet sheet = obj2 as HeadSheet;
                    if (string.IsNullOrEmpty(sheet.Caption))
                        sheet.Caption = getCaption();
                    base.List.Add(sheet);
                }
            }
            ResumeEvent();
        }

        /// <summary>
        /// 全部删除
        /// </summary>
        public void RemoveAll()
        {
            SuspendEvent();
            base.List.Clear();
            ResumeEvent();
        }

        /// <summary>
        /// 插入完成时
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            // The base call raises Inserted before the caption is filled, so Inserted handlers may
            // see an empty caption; HeadCollectionChanged (Add) comes after the caption is set.
            base.OnInsertComplete(index, value);
            if (!IsSuspended)
            {
                HeadSheet sheet = value as HeadSheet;
                if (sheet == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(sheet.Caption))
                {
                    sheet.Caption = getCaption();
                }
                OnHeadCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, sheet));
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="head"></param>
        public void Remove(HeadSheet head)
        {
            // An absent head is ignored. Removal fires OnRemove, so HeadCollectionChanged (Remove)
            // is raised unless suspended.
            if (base.List.Contains(head))
            {
                base.List.Remove(head);
            }
        }

        /// <summary>
        /// 当删除时
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemove(int index, object value)
        {
            // OnRemove runs before CollectionBase takes the item out, so HeadCollectionChanged
            // handlers still find the sheet at its index.
            base.OnRemove(index, value);
            HeadSheet dataViewHead = value as HeadSheet;
            if (dataViewHead == null)
            {
                return;
            }
            if (!IsSuspended)
            {
                OnHeadCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, dataViewHead));
            }
        }

        /// <summary>
        /// 当清理
        /// </summary>
        protected override void OnClear()
        {
            // Does not call the base, so Clearing is not raised. Items are removed one by one
            // under suspension, so no per-item Removing or HeadCollectionChanged events fire.
            SuspendEvent();
            try
            {
                // Walks from the end so that each RemoveAt leaves the indices of the remaining
                // items unchanged.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    this.RemoveAt(i);
                }
            }
            finally
            {
                // Kept in finally so the counter is restored even if a removal throws.
                base.ResumeEvent();
            }
        }

        /// <summary>
        /// 包含
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        public bool Contains(HeadSheet head)
        {
            return base.List.Contains(head);
        }

        /// <summary>
        /// 索引
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        public int Indexof(HeadSheet head)
        {
            return base.List.IndexOf(head);
        }

        /// <summary>
        /// 请求产生表头集合变更事件
        /// </summary>
        /// <param name="args"></param>
        public void OnHeadCollectionChanged(CollectionChangeEventArgs args)
        {
            // Raises regardless of IsSuspended; within this class the callers check suspension
            // first. It is public, so outside code can raise it too.
            if (this.HeadCollectionChanged != null)
            {
                this.HeadCollectionChanged(this, args);
            }
        }

        /// <summary>
        /// 采唯一标题
        /// </summary>
        /// <returns></returns>
        private string getCaption()
        {
            // Restarts the scan after every hit. With captions HeadSheet0 and HeadSheet1 and
            // uniqueID 0: the first pass hits HeadSheet0 and sets uniqueID to 1, the second pass
            // hits HeadSheet1 and sets it to 2, and the third pass finds no hit, so the result is
            // HeadSheet2.
            bool flag = false;
            while (!flag)
            {
                flag = true;
                for (int i = 0; i < List.Count; i++)
                {
                    // StartsWith is a prefix match, so a caption such as HeadSheet12 also blocks
                    // HeadSheet1.
                    if (this[i].Caption != null && this[i].Caption.StartsWith(baseName + uniqueID.ToString()))
                    {
                        flag = false;
                        this.uniqueID++;
                        break;
                    }
                }
            }
            return baseName + uniqueID;
        }
        #endregion
    }
}
