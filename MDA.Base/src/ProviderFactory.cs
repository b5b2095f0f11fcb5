/*
 * Builds and caches the data providers for one key type, indexed both by provider ID and by item
 * type. When a lookup misses its index, it loads the ProviderDefine and creates a memory provider,
 * a local-database provider, or both. A provider is created only when both the definition's cache
 * flags for the current side and this factory's Enables mask allow it. Two providers are combined
 * into a LinkedProvider, and the result, even null, is stored in both indexes. Every provider
 * created is also kept in OpenedProviderList, so memory providers can be cleared by ID, or all of
 * them with ID 0.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;

namespace Welroren.MDA.Base {
	/// <summary>
	/// 对象提供者工厂，用于提供满足缓冲需求的提供者
	/// </summary>
	public class ProviderFactory<TKey> {

		#region Fields

		/// <summary>
		/// Static for each closed generic type; created on first use as a proxy on the client or as
		/// a server accessor, and never replaced.
		/// </summary>
		private static IProviderFactoryAccessor _ProviderAccessor;
		private List<IProvider<TKey>> OpenedProviderList = new List<IProvider<TKey>>();
		private Dictionary<int, IProvider<TKey>> IDIndex = new Dictionary<int, IProvider<TKey>>();
		private Dictionary<Type, IProvider<TKey>> TypeIndex = new Dictionary<Type, IProvider<TKey>>();
		private static int ZeroProviderID = 0;

		#endregion //Fields

		#region Properties

		public DataProviderType Enables { get; private set; }

		#endregion //Properties

		#region Constructors

		public ProviderFactory(DataProviderType Enables) {
			this.Enables = Enables;
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// 如果NeedExist为True,则如果没有返回提供者会抛出异常
		/// </summary>
		/// <param name="Builder"></param>
		/// <param name="NeedExist"></param>
		/// <returns></returns>
		public IProvider<TKey> GetProvider(IObjectBuilder<TKey> Builder, bool NeedExist) {
			IProvider<TKey> result;
			// A later call hits this index only when Define.ItemType equals Builder.DataType,
			// because BuildProvider stores the result under Define.ItemType.
			if (!this.TypeIndex.TryGetValue(Builder.DataType, out result)) {
				// The definition is looked up by the data type's full name.
				ProviderDefine define = ProviderDefine.GetByNo(Builder.DataType.FullName, true);
				result = BuildProvider(Builder, define);
			}
			// A cached null also counts as missing, so with NeedExist set the exception is thrown
			// again on every call.
			if (result == null && NeedExist) {
				throw new MDAException("不存在的 {0} 类型的 mdProvider,或者该对象不可访问.", Builder.DataType);
			}
			return result;
		}

		/// <summary>
		/// 如果NeedExist为True,则如果没有返回提供者会抛出异常
		/// </summary>
		/// <param name="Provider_ID"></param>
		/// <param name="NeedExist"></param>
		/// <returns></returns>
		public IProvider<TKey> GetProvider(int Provider_ID, bool NeedExist) {
			IProvider<TKey> result;
			if (!this.IDIndex.TryGetValue(Provider_ID, out result)) {
				ProviderDefine define = ProviderDefine.GetByID(Provider_ID, true);
				// The builder is created from the definition's BuildType with its parameterless
				// constructor, and the cast throws if it does not implement IObjectBuilder<TKey>.
				IObjectBuilder<TKey> Builder = (IObjectBuilder<TKey>)Activator.CreateInstance(define.BuildType);
				result = BuildProvider(Builder, define);
			}
			if (result == null && NeedExist) {
				throw new MDAException("不存在的 ID=  {0} mdProvider,或者该对象不可访问.", Provider_ID);
			}
			return result;
		}

		private IProvider<TKey> BuildProvider(IObjectBuilder<TKey> Builder,ProviderDefine Define) {
			IProvider<TKey> result = null;
			List<IProvider<TKey>> ps = CreateProvider(Builder, Define);
			// No providers gives null, and one is used directly. Two are chained with ps[0] first;
			// because CreateProvider adds memory before local database, enabling both gives
			// memory, then local database.
			switch (ps.Count) {
				case 0:
					result = null;
					break;
				case 1:
					result = ps[0];
					break;
				case 2:
					result = new LinkedProvider<TKey>(this,Define,ps[0],ps[1]);
					break;
				default:
					throw new MDAException("mdProvider {0} setting error, One cache can only support 1 -2  cache sources", Define.Name);
			}
			// Null is stored as well, so a definition with no providers is not rebuilt on the next
			// lookup.
			IDIndex[Define.ID] = result;
			TypeIndex[Define.ItemType] = result;
			return result;
		}


		/// <summary>
		/// 重新载入
		/// </summary>
		/// <param name="Define"></param>
		public void Refresh(ProviderDefine Define) {
			// With a definition, only its cached provider refreshes; with null, every cached
			// provider that is not null refreshes.
			if (Define != null) {
				IProvider<TKey> P;
				if (this.IDIndex.TryGetValue(Define.ID, out P) && P != null) P.Refresh();
			} else {
				foreach (IProvider<TKey> P in this.TypeIndex.Values) {
					if (P != null) P.Refresh();
				}
			}
		}

		internal List<IProvider<TKey>> CreateProvider(IObjectBuilder<TKey> Builder, ProviderDefine Define) {
			List<IProvider<TKey>> result = new List<IProvider<TKey>>();
			// The side decides which flags apply: ClientCaches on the client and ServerCaches
			// otherwise. The Enables mask can only take caches away, never add them.
			if (AppConst.IsClientSide) {
				if ((Define.ClientCaches & DataProviderType.Memory) == DataProviderType.Memory &&
					(this.Enables & DataProviderType.Memory) == DataProviderType.Memory) result.Add(new MemoryProvider<TKey>(this, Define));
				if ((Define.ClientCaches & DataProviderType.LocalDB) == DataProviderType.LocalDB &&
					(this.Enables & DataProviderType.LocalDB) == DataProviderType.LocalDB) result.Add(new CacheDBProvider<TKey>(this, Define, Builder));
			} else {   //this is server side
				if ((Define.ServerCaches & DataProviderType.Memory) == DataProviderType.Memory &&
					(this.Enables & DataProviderType.Memory) == DataProviderType.Memory) result.Add(new MemoryProvider<TKey>(this, Define));
				if ((Define.ServerCaches & DataProviderType.LocalDB) == DataProviderType.LocalDB &&
					(this.Enables & DataProviderType.LocalDB) == DataProviderType.LocalDB) result.Add(new CacheDBProvider<TKey>(this, Define, Builder));
			}
			// Every created provider is recorded, including those then wrapped in a
			// LinkedProvider, so ClearMemoryProvider reaches them.
			OpenedProviderList.AddRange(result);
			return result;
		}


		public void ClearMemoryProvider(int Provider_ID) {
			// ID 0 clears every memory provider this factory opened; any other ID clears only
			// those whose definition has that ID. Local-database providers are not touched.
			if (Provider_ID == ZeroProviderID) {
				foreach (IProvider<TKey> P in OpenedProviderList) {
					if (P is MemoryProvider<TKey>) {
						(P as MemoryProvider<TKey>).Remove();
					}
				}
			} else {
				foreach (IProvider<TKey> P in OpenedProviderList) {
					if (P.Define.ID == Provider_ID && P is MemoryProvider<TKey>) {
						(P as MemoryProvider<TKey>).Remove();
					}
				}
			}
		}

		private static IProviderFactoryAccessor Accessor {
			get {
				if (_ProviderAccessor == null) {
					if (AppConst.IsClientSide)
						_ProviderAccessor = new ProviderFactoryAccessorProxy();
					else _ProviderAccessor = new ProviderFactoryAccessorServer();
				}
				return _ProviderAccessor;
			}
		}

		/// <summary>
		/// 重置全部Provider
		/// </summary>
		public void Reload() {
			// Reload() and Reload(null) both mean all providers, through ID 0.
			this.Reload(ZeroProviderID);
		}

		/// <summary>
		/// 重置全部Provider
		/// </summary>
		public void Reload(ProviderDefine define) {
			if (define == null) this.Reload(ZeroProviderID);
			else this.Reload(define.ID);
		}

		/// <summary>
		/// 重置全部Provider
		/// </summary>
		public void Reload(int Provider_ID) {
			// On the client, the reload first goes through the accessor; on both sides, memory
			// providers are then cleared.
			if (AppConst.IsClientSide)
				ProviderFactory<TKey>.Accessor.Reload(Provider_ID);
			ClearMemoryProvider(Provider_ID);
		}


		/// <summary>
		/// 移除所有由该工厂打开的 Provider，用于切换域等。
		/// </summary>
		public void Clear() {
			// Memory providers are cleared before the lists are dropped; after this, every lookup
			// rebuilds its provider from the definition.
			this.ClearMemoryProvider(ZeroProviderID);
			this.IDIndex.Clear();
			this.TypeIndex.Clear();
			this.OpenedProviderList.Clear();
		}
		#endregion Methods
	}
}
