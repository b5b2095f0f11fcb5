/*
 * Column collection for the grid's column views that creates MDGridColumn instances instead of
 * plain GridColumn objects. It exposes the base class's protected index, clear and add operations
 * through public wrappers for callers that use the IGridColumnCollection interface.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 
    /// </summary>
    public class MDGridColumnCollection : GridColumnCollection, IGridColumnCollection
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        public MDGridColumnCollection(ColumnView view): base(view)
        {
          
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override GridColumn CreateColumn()
        {
            // The base collection calls this factory whenever it builds a new column, so every
            // column it creates is an MDGridColumn.
            return new MDGridColumn();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Column"></param>
        /// <param name="value"></param>
        public void SetColumnIndex(GridColumn Column, int value)
        {
            base.SetItemIndex(Column, value);
        }

        /// <summary>
        /// 
        /// </summary>
        public void ClearAll()
        {
            base.ClearColumns(false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Column"></param>
        public void AddColumn(GridColumn Column)
        {
            base.Add(Column);
        }
    }
}
