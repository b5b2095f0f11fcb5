/*
 * Keeps the database cache in step with writes made through a table adapter. After the owning
 * entity posts an update whose delta has rows for this adapter's table, that table is marked
 * stale. After any update function of the entity runs, every table of the entity that is not
 * read-only is marked stale. Build attaches a handler only when the table can be cached, and
 * Activate and Deactivate must be called in pairs so that subscriptions stay balanced.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public class TableAdapterCacheHandler : BasePlugin_TableAdapter
	{

		protected override void Activate()
		{
			base.Activate();

			// Entity_PreUpdating is attached to PostUpdated, so it runs after the update.
			Owner.Entity.PostUpdated += new System.EventHandler<EntityUpdateContext>(Entity_PreUpdating);

			foreach (MDFunctionAdapter func in Owner.Entity.Funcs)
			{

				FunctionDefine define = func.Define;
				if (!define.IsUpdateFunc)
					continue;

				func.AfterExecuted += new System.EventHandler<FunctionContext>(func_Executed);
			}

		}
		protected override void Deactivate()
		{
			// Removal with a new delegate works because delegates compare equal by target and
			// method.
			Owner.Entity.PostUpdated -= new System.EventHandler<EntityUpdateContext>(Entity_PreUpdating);
			foreach (MDFunctionAdapter func in Owner.Entity.Funcs)
			{

				FunctionDefine define = func.Define;
				if (!define.IsUpdateFunc)
					continue;

				func.AfterExecuted -= new System.EventHandler<FunctionContext>(func_Executed);
			}
			base.Deactivate();
		}

		private void Entity_PreUpdating(object sender, EntityUpdateContext e)
		{
			if (e.Delta == null)
				return;
			// If the delta has no table with that name, or the table has no rows, the cache is
			// left alone.
			DataTable table = e.Delta.Tables[Owner.Define.ETable_Name];
			if (table != null && table.Rows.Count > 0)
				DBCacheService.SetStale(Owner.TDefine);
		}

		private void func_Executed(object sender, FunctionContext e)
		{
			foreach (EntityTableDefine define in Owner.Entity.Define.Tables)
			{
				if (define.IsReadOnly)
					continue;
				DBCacheService.SetStale(define.Table);
			}
		}

		public static TableAdapterCacheHandler Build(MDTableAdapter sender)
		{
			// Returns null when the table cannot be cached, so callers must handle a missing
			// handler.
			if(DBCacheService.CheckCanCache(sender.TDefine))
				return new TableAdapterCacheHandler();
			return null;
		}

		public TableAdapterCacheHandler()
		{

		}

	}

	 
}
