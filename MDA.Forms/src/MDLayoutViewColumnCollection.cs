/*
 * Column collection for a LayoutView. Its CreateColumn factory returns MDLayoutViewColumn, so
 * columns the view creates through this collection are of that type instead of the DevExpress
 * default.
 */
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDLayoutViewColumnCollection : LayoutViewColumnCollection
    {
        public MDLayoutViewColumnCollection(LayoutView view)
            : base(view)
        {

        }


        protected override GridColumn CreateColumn()
        {
            return new MDLayoutViewColumn();
        }
    }
}
