/*
 * Rejects posting a row when another live row holds the same values in the checked fields. The
 * table version checks a list of fields and can give a warning instead of an error. The field
 * version checks one unique field and also marks that column's error. Both versions share
 * IsDuplicate.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 客户端重复检查: 提交一行时, 若另一行的检查字段值与之全部相同, 则以 Msg 拒绝 (IsWarning 时只警告)
    /// </summary>
    public class ClientDupChecker_ForTable : BasePlugin_Table
    {
        public string[] Fields { get; set; }
        public IExpr<string, IRecContext> Msg { get; set; }
        public bool IsWarning { get; set; }

        public ClientDupChecker_ForTable(MDTable owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Posting -= Table_Posting;
            Owner.Posting += Table_Posting;
        }

        protected override void Deactivate()
        {
            Owner.Posting -= Table_Posting;
            base.Deactivate();
        }

        private void Table_Posting(object sender, TDataRowChangeArgs e)
        {
            // Without a duplicate, the row posts with no message.
            if (!IsDuplicate(Owner, e.Row, Fields))
                return;
            string msg = Msg == null ? null : Msg.GetValue(this, new RecEventContext(e.Row));
            if (string.IsNullOrEmpty(msg))
                msg = string.Format("{0} 不能重复", string.Join(",", Fields));
            // A warning lets the post go ahead with a notice, while an error blocks it.
            if (IsWarning)
                e.Warn = msg;
            else
                e.Error = msg;
        }

        /// <summary>表中是否另有一行, 其各字段值都与 row 相同 (这些字段全为空时不算重复)</summary>
        internal static bool IsDuplicate(DataTable table, DataRow row, string[] fields)
        {
            // With no fields configured, nothing counts as a duplicate.
            if (fields == null || fields.Length == 0)
                return false;
            // A row whose checked fields are all empty is never a duplicate, so several blank rows
            // can coexist.
            bool allNull = true;
            foreach (string field in fields)
                allNull &= TConvert.IsAsNull(row[field]);
            if (allNull)
                return false;
            foreach (DataRow other in table.Rows)
            {
                // The row itself, deleted rows and detached rows are never compared.
                if (other == row || other.RowState == DataRowState.Deleted || other.RowState == DataRowState.Detached)
                    continue;
                bool same = true;
                // Every checked field has to match. For fields A and B, a row that matches on A
                // alone does not count.
                foreach (string field in fields)
                    same &= TUtility.Equal(other[field], row[field]);
                if (same)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 客户端重复检查 (字段级): 字段值与另一行相同时拒绝提交
    /// </summary>
    public class ClientDupChecker_ForField : BasePlugin_Field
    {
        public IExpr<string, IRecContext> Msg { get; set; }

        public ClientDupChecker_ForField(MDField owner) : base(owner) { }

        /// <summary>字段定义为唯一 (IsUnique) 时才建立</summary>
        public static ClientDupChecker_ForField Build(MDField sender)
        {
            // Only fields defined as unique get a checker; for other fields, Build returns null.
            if (sender.TDefine != null && sender.TDefine.IsUnique)
                return new ClientDupChecker_ForField(sender);
            return null;
        }

        protected override void Activate()
        {
            base.Activate();
            Owner.Table.Posting -= Table_Posting;
            Owner.Table.Posting += Table_Posting;
        }

        protected override void Deactivate()
        {
            Owner.Table.Posting -= Table_Posting;
            base.Deactivate();
        }

        private void Table_Posting(object sender, TDataRowChangeArgs e)
        {
            if (!ClientDupChecker_ForTable.IsDuplicate(Owner.Table, e.Row, new string[] { Owner.ColumnName }))
                return;
            string msg = Msg == null ? null : Msg.GetValue(this, new FieldEventContext(e.Row, Owner, e.Row[Owner]));
            if (string.IsNullOrEmpty(msg))
                msg = string.Format("{0} 不能重复", Owner.Caption);
            // The error is placed on the column as well as on the posting event, so the grid can
            // point at the cell.
            e.Row.SetColumnError(Owner, msg);
            e.Error = msg;
        }
    }
}
