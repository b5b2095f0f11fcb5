/*
 * Guards a function with a check expression and an optional confirmation, fills its bill ID from
 * the current record, and can save the entity after the function runs. Func_Executing is attached
 * to Executing on every activation. Func_Executed is attached to Executed only when StoreAfterRun
 * is set. Both are detached on deactivation.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 功能执行前的检查与确认: CheckExpr 对当前记录为真时取消功能; MsgExpr 给出消息时先请用户确认;
    /// 给了 KeyField 时以 TableName 表 (缺省主表) 当前记录的该字段值为单据ID; 选项 StoreAfterRun: 执行后保存实体
    /// </summary>
    public class FuncClient : BasePlugin_FunctionClient
    {
        public IExpr<bool, IRecContext> CheckExpr { get; set; }
        public IExpr<string, FunctionContext> MsgExpr { get; set; }
        public FuncArgsHandleOption Options { get; set; }
        public string TableName { get; set; }
        public string KeyField { get; set; }

        public FuncClient(MDFunctionClient owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Executing -= Func_Executing;
            Owner.Executing += Func_Executing;
            // Removed unconditionally first, so a change to Options between activations never
            // leaves the store handler attached.
            Owner.Executed -= Func_Executed;
            if ((Options & FuncArgsHandleOption.StoreAfterRun) != 0)
                Owner.Executed += Func_Executed;
        }

        protected override void Deactivate()
        {
            Owner.Executing -= Func_Executing;
            Owner.Executed -= Func_Executed;
            base.Deactivate();
        }

        private void Func_Executing(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            MDTable table = string.IsNullOrEmpty(TableName) ? Owner.Entity.MTable : Owner.Entity.GetTable(TableName);
            // rec is null when the table is not found; CheckExpr is still evaluated with it, and
            // KeyField is then skipped.
            RecEventContext rec = table == null ? null : table.CurrentRecord(false);
            if (CheckExpr != null && CheckExpr.GetValue(this, rec))
            {
                e.Cancel = true;
                return;
            }
            string msg = MsgExpr == null ? null : MsgExpr.GetValue(this, e);
            // A null or empty message skips the question, while answering no cancels the function.
            if (!string.IsNullOrEmpty(msg) && !MessageService.AskQuestion(msg))
            {
                e.Cancel = true;
                return;
            }
            if (!string.IsNullOrEmpty(KeyField) && rec != null)
                e.BillID = rec[KeyField].AsInt;
        }

        private void Func_Executed(object sender, FunctionContext e)
        {
            // Saves only when the function was not cancelled and the entity has changes; a failed
            // ApplyUpdate marks the context cancelled.
            if (!e.Cancel && Owner.Entity.HasChanges() && !Owner.Entity.ApplyUpdate())
                e.Cancel = true;
        }
    }
}
