/*
 * Opens the protected mutation methods of the DevExpress banded column collection through
 * IGridColumnCollection. This lets code outside the collection reorder, clear and add columns of a
 * banded view. Each method makes a single call to the matching base core method and adds no checks
 * of its own.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraLayout.Controls;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// MDGrid栏位
    /// </summary>
    public class MDBandedGridColumnReadOnlyCollection : BandedGridColumnReadOnlyCollection, IGridColumnCollection
    {

        /// <summary>构造</summary>
        /// <param name="view">视图</param>
        public MDBandedGridColumnReadOnlyCollection(ColumnView view)
            : base(view)
        {
        }

        /// <summary>
        /// 设置栏位的可见索引
        /// </summary>
        /// <param name="Column">栏位</param>
        /// <param name="value">设置值</param>
        public void SetColumnIndex(GridColumn Column, int value)
        {
            // Moves the column to the given position among the visible columns rather than
            // changing its storage index.
            base.MoveToVisibleIndex(Column, value);
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ClearAll()
        {
            base.ClearCore();
        }

        /// <summary>
        /// 添加栏位
        /// </summary>
        /// <param name="Column">栏位</param>
        public void AddColumn(GridColumn Column)
        {
            // AddCore adds the column as given, without creating a new one.
            base.AddCore(Column);
        }
    }

}
