/*
 * Holds, for each key type, two provider factories that are created on first use: a main one
 * combining memory, local database and builder providers, and a temporary one backed by memory
 * only. Callers get providers through GetProvider or GetTempProvider. Refresh and Clear send the
 * same request to both factories, while Reload reloads the main factory and only refreshes the
 * temporary one. The non-generic class forwards to the int-keyed instance.
 */
namespace Welroren.MDA.Base
{
using System;

	public static class ProviderService
	{
		public static void Refresh()
		{
			ProviderService<int>.Refresh();
		}
		// 设计状态切换后动态程序集的目录不同，已打开的提供者重新建立
		public static void SetDesigning()
		{
			// IsStarted is checked first because going through the Factory property would
			// otherwise create a main factory only to clear it.
			if (ProviderService<int>.IsStarted) ProviderService<int>.Clear();
		}
	}

	/// <summary>
	/// Each TKey closes a separate generic type, so every key type keeps its own pair of static
	/// factories.
	/// </summary>
	public static class ProviderService<TKey>
	{
		private static ProviderFactory<TKey> s_Factory = null;
		private static ProviderFactory<TKey> s_TempFactory = null;

		public static bool IsStarted
		{
			get 
			{
				// Only the main factory counts here; a temporary factory on its own leaves
				// IsStarted false.
				return ProviderService<TKey>.s_Factory != null;
			}
		}

		public static ProviderFactory<TKey> Factory
		{
			get
			{
				if(ProviderService<TKey>.s_Factory == null)
				{
					ProviderService<TKey>.s_Factory = new ProviderFactory<TKey>(DataProviderType.Memory| DataProviderType.LocalDB | DataProviderType.Builder);
					return ProviderService<TKey>.s_Factory;
				}
				else
				{
					return ProviderService<TKey>.s_Factory;
				}
			}
		}
		public static ProviderFactory<TKey> TempFactory
		{
			get
			{
				if(ProviderService<TKey>.s_TempFactory==null)
				{
					ProviderService<TKey>.s_TempFactory = new ProviderFactory<TKey>(DataProviderType.Memory);
				}
				return s_TempFactory;
			}
		}

		public static void Refresh(ProviderDefine Define)
		{
			ProviderService<TKey>.Factory.Refresh(Define);
			ProviderService<TKey>.TempFactory.Refresh(Define);
		}
		public static void Refresh()
		{
			ProviderService<TKey>.Refresh(null);
		}
		public static void Reload()
        {
            ProviderService<TKey>.Factory.Reload();
            ProviderService<TKey>.TempFactory.Refresh(null);
        }
        public static void Clear()
        {
            ProviderService<TKey>.Factory.Clear();
            ProviderService<TKey>.TempFactory.Clear();
        }
        public static void Reload(ProviderDefine Define)
        {
            Factory.Reload(Define);
            TempFactory.Refresh(Define);
        }
		public static IProvider<TKey> GetProvider(IObjectBuilder<TKey> Builder, bool NeedExist)
		{
			return ProviderService<TKey>.Factory.GetProvider(Builder,NeedExist);			
		}

		public static IProvider<TKey> GetTempProvider(IObjectBuilder<TKey> Builder, bool NeedExist)
		{
			return ProviderService<TKey>.TempFactory.GetProvider(Builder,NeedExist);
		}

	
	}
}
