/*
 * Marks the listed tables' client cache stale through DBCacheService, either after a function runs
 * uncancelled or after the owning table raises ApplyUpdated. A null or empty TableNames does
 * nothing.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>功能执行后, 使所列表的客户端缓存过期, 下次取用时重新读取</summary>
    public class TableCacheRefresh_Func : BaseFuncClientExecutor
    {
        public string[] TableNames { get; set; }

        public TableCacheRefresh_Func(MDFunctionClient owner) : base(owner) { }

        /// <summary>
        /// A cancelled run leaves the cache untouched.
        /// </summary>
        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (!e.Cancel && TableNames != null && TableNames.Length > 0)
                DBCacheService.SetStale(TableNames);
        }
    }

    /// <summary>本表提交后, 使所列表的客户端缓存过期</summary>
    public class TableCacheRefresh_Table : BasePlugin_Table
    {
        public string[] TableNames { get; set; }

        public TableCacheRefresh_Table(MDTable owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            // Removing before adding keeps a single subscription even if Activate runs twice.
            Owner.ApplyUpdated -= Table_ApplyUpdated;
            Owner.ApplyUpdated += Table_ApplyUpdated;
        }

        protected override void Deactivate()
        {
            Owner.ApplyUpdated -= Table_ApplyUpdated;
            base.Deactivate();
        }

        /// <summary>
        /// Runs after each ApplyUpdated, whatever rows changed.
        /// </summary>
        private void Table_ApplyUpdated(object sender, EntityUpdateContext e)
        {
            if (TableNames != null && TableNames.Length > 0)
                DBCacheService.SetStale(TableNames);
        }
    }
}
