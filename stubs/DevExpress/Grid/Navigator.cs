// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the grid's embedded
// navigator (record buttons acting on the grid's main view).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    [System.ComponentModel.ToolboxItem(false)]
    public class GridControlNavigator : ControlNavigator
    {
        public GridControlNavigator(GridControl grid) { Grid = grid; NavigatableControl = grid; Dock = DockStyle.Bottom; }
        internal GridControl Grid { get; }
    }

    public partial class GridControl : INavigatableControl
    {
        ColumnView NavView => MainView;
        int INavigatableControl.Position => NavView == null ? -1 : NavView.GetVisibleIndex(NavView.FocusedRowHandle);
        int INavigatableControl.RecordCount => NavView?.Display.Count ?? 0;
        bool INavigatableControl.IsActionEnabled(NavigatorButtonType type)
        {
            var v = NavView; if (v == null) return false;
            int pos = v.GetVisibleIndex(v.FocusedRowHandle), count = v.Display.Count;
            switch (type)
            {
                case NavigatorButtonType.First: case NavigatorButtonType.Prev: case NavigatorButtonType.PrevPage: return pos > 0;
                case NavigatorButtonType.Last: case NavigatorButtonType.Next: case NavigatorButtonType.NextPage: return pos < count - 1;
                case NavigatorButtonType.Append: return v.CanAddNewRow;
                case NavigatorButtonType.Remove: return v.IsDataRow(v.FocusedRowHandle) && v.CanDeleteRow;
                case NavigatorButtonType.Edit: return v.ActiveEditor == null && v.IsDataRow(v.FocusedRowHandle) && v.OptionsBehavior.Editable;
                case NavigatorButtonType.EndEdit: case NavigatorButtonType.CancelEdit: return v.ActiveEditor != null || v.FocusedRowModified;
                default: return true;
            }
        }
        void INavigatableControl.DoAction(NavigatorButtonType type)
        {
            var v = NavView; if (v == null) return;
            int page = System.Math.Max(1, Host.DisplayedRowCount(false));
            switch (type)
            {
                case NavigatorButtonType.First: v.MoveFirst(); break;
                case NavigatorButtonType.Prev: v.MovePrev(); break;
                case NavigatorButtonType.Next: v.MoveNext(); break;
                case NavigatorButtonType.Last: v.MoveLast(); break;
                case NavigatorButtonType.PrevPage: v.MoveBy(-System.Math.Min(page, v.GetVisibleIndex(v.FocusedRowHandle))); break;
                case NavigatorButtonType.NextPage: v.MoveBy(System.Math.Min(page, v.Display.Count - 1 - v.GetVisibleIndex(v.FocusedRowHandle))); break;
                case NavigatorButtonType.Append: v.AddNewRow(); break;
                case NavigatorButtonType.Remove:
                    // This stub asks for confirmation before deleting the focused row. The
                    // DevExpress navigator's Remove button deletes without a prompt unless a
                    // ButtonClick handler adds one.
                    if (MessageBox.Show(FindForm(), "Delete record?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) v.DeleteRow(v.FocusedRowHandle);
                    break;
                case NavigatorButtonType.Edit: v.ShowEditor(); break;
                case NavigatorButtonType.EndEdit: v.UpdateCurrentRow(); break;
                case NavigatorButtonType.CancelEdit: v.CancelUpdateCurrentRow(); break;
            }
            Host.Focus();
        }
    }
}
