/*
 * Keeps a static registry of model object collections keyed by integer ID and refreshes them on
 * demand, either all at once or one record looked up by table name. The static constructor
 * subscribes to DBCacheService update notifications for metadata tables. Each handler clears the
 * cached definition providers that depend on the changed tables and marks dependent cache tables
 * stale.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public static class ModelObjectProvider
	{
		static KeyNameDictionary<int, IModelObjectCollection> Instances = new KeyNameDictionary<int, IModelObjectCollection>();

		public static void Register(IModelObjectCollection instance)
		{
			// The instance must also implement ISupportID<int> or the cast throws, and registering
			// another collection with the same ID replaces the earlier one.
			Instances[((ISupportID<int>)instance).ID] = instance;
		}

		public static void UnRegister(IModelObjectCollection instance)
		{
			Instances.Remove(((ISupportID<int>)instance).ID);
		}

		public static void Refresh()
		{
			// Keys are copied first so Instances is not being enumerated while collections
			// refresh, and TryGetValue then skips any key removed before its turn.
			List<int> dictKeys = new List<int>();
			foreach (int key in Instances.Keys)
			{
				int key2 = key;
				dictKeys.Add(key2);
			}
			foreach (int key in dictKeys)
			{
				int key2 = key;
				IModelObjectCollection v;
				if (Instances.TryGetValue(key2, out v))
				{
					v.Refresh();
				}
			}
		}

		public static void Refresh(string TableName, int ID)
		{
			// The collection is found by table name through the two-argument indexer; a null
			// result means there is no collection, so nothing is refreshed.
			var v = Instances[TableName, false];
			if (v != null) v.Refresh(ID);
		}

		#region DBCache事件定义

		static ModelObjectProvider()
		{
            // Runs once before the class is first used, so the handlers exist as soon as any
            // member is touched; only Updated changes are subscribed.
            DBCacheService.AddHandler(new string[] { "mdAtom" }, new Action<TableCacheStatus>(Provider_Atom), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdTable", "mdField" }, new Action<TableCacheStatus>(Provider_Table), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdEntity", "mdFunction", "mdETable" }, new Action<TableCacheStatus>(Provider_Entity), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdFunctionType" }, new Action<TableCacheStatus>(Provider_FunctionType), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdForm", "mdControl", "mdCommand" }, new Action<TableCacheStatus>(Provider_Form), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdControlType", "mdCommandType" }, new Action<TableCacheStatus>(Provider_ControlType), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdClass" }, new Action<TableCacheStatus>(Provider_Class), TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdPlugin", "mdPluginParam" }, new Action<TableCacheStatus>(Provider_Plugin), TableCacheChangeActionReason.Updated);
		}

		private static void Provider_Atom(TableCacheStatus e)
		{
			// Atom, table and field changes clear the form, entity and table definitions, while
			// the handlers below clear fewer providers.
			FormDefine.Provider.Clear();
			EntityDefine.Provider.Clear();
			TableDefine.Provider.Clear();
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_Table(TableCacheStatus e)
		{
			FormDefine.Provider.Clear();
			EntityDefine.Provider.Clear();
			TableDefine.Provider.Clear();
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_ControlType(TableCacheStatus e)
		{
			FormDefine.Provider.Clear();
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_FunctionType(TableCacheStatus e)
		{
			FormDefine.Provider.Clear();
			EntityDefine.Provider.Clear();
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_Entity(TableCacheStatus e)
		{
			FormDefine.Provider.Clear();
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_Form(TableCacheStatus e)
		{
            // Form, control and command changes only mark mdObject and mdPluginHost stale, which
            // every handler except the class and plugin ones does as well.
            DBCacheService.SetStale("mdObject");
            DBCacheService.SetStale("mdPluginHost");
		}

		private static void Provider_Class(TableCacheStatus e)
		{
			//class类型发生变化，
			AssemblyVersionDefine.Provider.Clear();
		}

		private static void Provider_Plugin(TableCacheStatus e)
		{
			//插件类型发生变化，
			AssemblyVersionDefine.Provider.Clear();
		}
        #endregion
    }
}
