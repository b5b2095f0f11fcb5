/*
 * Conditional validator for a table or a single field. Both forms share Validate. When Condition
 * holds and Expr is true, Validate writes the message onto the row or column. At Error level and
 * above, it also blocks the operation.
 */
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 客户端检查器 (带条件): 条件成立且表达式为真 (即值不合格) 时, 以 MsgExpr 的消息标记错误;
    /// Level 为 Error 及以上时拒绝这次编辑或提交
    /// </summary>
    public class ClientValidator2_ForTable : BaseTableClientExecutor
    {
        public IExpr<bool, IRecContext> Condition { get; set; }
        public IExpr<bool, IRecContext> Expr { get; set; }
        public IExpr<string, IRecContext> MsgExpr { get; set; }
        public ErrorLevel Level { get; set; }

        public ClientValidator2_ForTable(MDTable owner) : base(owner) { }

        protected override bool RunTask(object sender, DataRow row, IRecContext e)
        {
            return Validate(sender, row, e, Condition, Expr, MsgExpr, Level);
        }

        internal static bool Validate(object sender, DataRow row, IRecContext e, IExpr<bool, IRecContext> condition,
            IExpr<bool, IRecContext> expr, IExpr<string, IRecContext> msgExpr, ErrorLevel level)
        {
            // A missing condition counts as true, so the check always applies.
            if (condition != null && !condition.GetValue(sender, e))
                return true;
            // A missing expression, or one that is false, means the value passes.
            if (expr == null || !expr.GetValue(sender, e))
                return true;
            string msg = msgExpr == null ? null : msgExpr.GetValue(sender, e);
            // In a field context the error goes on that column; otherwise it goes on the whole
            // row.
            FieldEventContext fe = e as FieldEventContext;
            if (fe != null)
                row.SetColumnError(fe.Field, msg);
            else
                row.RowError = msg;
            MDTable table = row.Table as MDTable;
            // Below Error level the error is only marked. At Error and above, the operation is
            // blocked when the table is not an MDTable or has BlockOnError set.
            if (level >= ErrorLevel.Error && (table == null || table.BlockOnError))
                TUtility.TrigFalse(msg);
            // Returning false reports failure even when nothing was blocked.
            return false;
        }
    }

    /// <summary>
    /// 客户端检查器 (字段级, 带条件)
    /// </summary>
    public class ClientValidator2_ForField : BaseFieldClientExecutor
    {
        public IExpr<bool, IRecContext> Condition { get; set; }
        public IExpr<bool, IRecContext> Expr { get; set; }
        public IExpr<string, IRecContext> MsgExpr { get; set; }
        public ErrorLevel Level { get; set; }

        public ClientValidator2_ForField(MDField owner) : base(owner) { }

        protected override bool RunTask(object sender, DataRow row, IRecContext e)
        {
            return ClientValidator2_ForTable.Validate(sender, row, e, Condition, Expr, MsgExpr, Level);
        }
    }
}
