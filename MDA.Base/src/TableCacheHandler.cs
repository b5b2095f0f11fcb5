/*
 * A table plugin that serves fetches from DBCacheService and marks cached tables stale when data
 * changes. Activate hooks the owner's fetch event, the entity's ApplyUpdated event and the
 * Executed event of each update function, and Deactivate removes the same handlers before calling
 * the base. Build creates a handler only when the table definition can be cached.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据表缓存
    /// </summary>
    public class TableCacheHandler : BasePlugin_Table
    {
        protected override void Activate()
        {
            base.Activate();
            // Only functions with IsUpdateFunc set are hooked, because only those trigger
            // staleness.
            Owner.DoFecthData += new EventHandler<EntityFetchContext>(Owner_DoFecthData);
            Owner.Entity.ApplyUpdated += new EventHandler<EntityUpdateContext>(Entity_ApplyUpdated);
            foreach (MDFunctionClient func in Owner.Entity.Funcs)
            {
                FunctionDefine define = func.Define;
                if (!define.IsUpdateFunc)
                    continue;
                func.Executed += new EventHandler<FunctionContext>(func_Executed);
            }
        }

        void Entity_ApplyUpdated(object sender, EntityUpdateContext e)
        {
            // Only changed rows for this table's ETable_Name stale the cache; a delta without that
            // table, or with no rows in it, leaves the cache as it is.
            if (e.Delta == null)
                return;
            DataTable table = e.Delta.Tables[Owner.Define.ETable_Name];
            if (table != null && table.Rows.Count > 0)
                DBCacheService.SetStale(Owner.TDefine);
        }

        void func_Executed(object sender, FunctionContext e)
        {
            // An update function's effect is not broken down by table here, so every writable
            // table of the entity is marked stale, and read-only ones are skipped.
            foreach (EntityTableDefine define in Owner.Entity.Define.Tables)
            {
                if (!define.IsReadOnly)
                    DBCacheService.SetStale(define.Table);
            }
        }

        protected override void Deactivate()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            Owner.DoFecthData -= new EventHandler<EntityFetchContext>(Owner_DoFecthData);
            Owner.Entity.ApplyUpdated -= new EventHandler<EntityUpdateContext>(Entity_ApplyUpdated);

            foreach (MDFunctionClient func in Owner.Entity.Funcs)
            {
                FunctionDefine define = func.Define;
                if (!define.IsUpdateFunc)
                    continue;
                func.Executed -= new EventHandler<FunctionContext>(func_Executed);
            }
            base.Deactivate();
        }

        private void Owner_DoFecthData(object sender, EntityFetchContext e)
        {
            // This skips the fetch if another handler has already filled the result or the fetch
            // was cancelled.
            if (e.IsDone || e.Cancel) return;
            MDTable Table = sender as MDTable;
            DataTable tmp = DBCacheService.FetchTable(e);
            // On a cache miss, e is left untouched with IsDone still false.
            if (tmp == null)
                return;
            // AcceptChanges marks the cached rows as unchanged so they do not appear as pending
            // edits.
            tmp.AcceptChanges();

            tmp.TableName = Table.TableName;
            // A DataTable can belong to only one DataSet, so an existing one is reused instead of
            // adding the table to a new set.
            if (tmp.DataSet == null)
            {
                e.ResultDataSet = new DataSet();
                e.ResultDataSet.Tables.Add(tmp);
            }
            else
                e.ResultDataSet = tmp.DataSet;
            e.IsDone = true;
        }

        /// <summary>
        /// 创建对象，如果表不创建缓存则返回null
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static TableCacheHandler Build(MDTable sender)
        {
            // A null return means the table gets no cache handler.
            if (DBCacheService.CheckCanCache(sender.TDefine))
            {
                TableCacheHandler result = new TableCacheHandler();
                return result;
            }
            else
                return null;
        }

    }
}
