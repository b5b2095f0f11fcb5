/*
 * Marks the configured cache tables as stale when the surrounding function runs.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    public class TableCacheRefresh_FuncAdapter : BaseFuncServerExecutor
    {
        /// <summary>
        /// 是否执行
        /// </summary>
        public IExpr<Boolean, FunctionContext> Condition { get; set; }
        /// <summary>
        /// 目标实体名
        /// </summary>
        public string[] EntityNames { get; set; }
        /// <summary>
        /// 目标表名
        /// </summary>
        public string[] TableNames { get; set; }
        public TableCacheRefresh_FuncAdapter(MDFunctionAdapter func) : base(func)
        {

        }
        /// <summary>
        /// Nothing happens if the function was cancelled, if the optional Condition evaluates
        /// false, or if TableNames is null or empty. Otherwise all names go to DBCacheService in a
        /// single call.
        /// </summary>
        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            if (Condition != null && !Condition.GetValue(sender, e)) return;
            if (TableNames == null || TableNames.Length == 0) return;
            DBCacheService.SetStale(TableNames);
        }
    }
}
