using System.Data;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 记录复制粘贴服务: Copy keeps the current record of the active bind source; Paste adds a new
    /// record to a bind source of the same table and copies the kept record into it (with its details).
    /// </summary>
    public static class RecordCopyPastService
    {
        private static DataRow copiedRow;

        public static bool CopyEnable()
        {
            TBindSource source = WorkbenchService.ActiveBindSource;
            return source != null && source.Row != null;
        }

        public static void Copy()
        {
            if (CopyEnable())
                copiedRow = WorkbenchService.ActiveBindSource.Row;
        }

        public static bool PasteEnable()
        {
            TBindSource source = WorkbenchService.ActiveBindSource;
            return copiedRow != null && copiedRow.RowState != DataRowState.Detached && source != null && source.Table != null
                && source.Table.TableName == copiedRow.Table.TableName && source.Table.AllowNew;
        }

        public static void Paste()
        {
            if (!PasteEnable()) return;
            TBindSource source = WorkbenchService.ActiveBindSource;
            source.EndEdit(true);
            DataRowView view = source.AddNew(true) as DataRowView;
            if (view != null)
                source.Table.CopyRow(copiedRow, view.Row);
        }
    }
}
