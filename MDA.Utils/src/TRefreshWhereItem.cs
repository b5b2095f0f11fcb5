/*
 * Adds a RecordRefreshInfo to a where item. NewItem and AssignFrom extend the base copy so that
 * copies are TRefreshWhereItem instances carrying the same info.
 */
using System;

namespace Welroren.MDA.Utils
{
    [Serializable]
    public class TRefreshWhereItem : TBaseWhereItem
    {

        /// <summary>
        /// 刷新后的记录信息
        /// </summary>
        public RecordRefreshInfo RefreshInfo { get; set; }
        public TRefreshWhereItem()
        {
        }
        public TRefreshWhereItem(TWhereItemOperator relation, RecordRefreshInfo RefreshInfo) : base(relation)
        {
            this.RefreshInfo = RefreshInfo;
        }

        protected override TBaseWhereItem NewItem()
        {
            return new TRefreshWhereItem();
        }

        public override void AssignFrom(TBaseWhereItem item)
        {
            base.AssignFrom(item);
            // If the source is another kind of item, RefreshInfo is left unchanged; otherwise the
            // reference is shared, not copied.
            if ((item is TRefreshWhereItem))
                RefreshInfo = ((TRefreshWhereItem)item).RefreshInfo;
        }
    }
}
