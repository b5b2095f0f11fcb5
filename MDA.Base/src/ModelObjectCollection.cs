/*
 * Keeps two kinds of in-process caches. ModelObjectCollection<T> holds model objects found by int
 * ID or by name; it turns stale when the database cache service reports its related tables as
 * staled or updated, and the next read runs a caller-supplied refresh callback first. Lookups that
 * miss call a per-ID load callback, and a name miss first queries the ID from the SQLite cache.
 * ModelObjectFetchContext carries the collection and requested ID to that callback.
 * MemCacheImplement keeps named items for one section, writes items marked Storage to a
 * per-section SQLite file reloaded on construction, and Scavage evicts expired items but renames
 * those whose pooled data is still active.
 */
using Welroren.MDA.Utils;
using System;
using System.Collections.Generic;


namespace Welroren.MDA.Base
{	
    
	#region ModelObjectCollection

    /// <summary>
    /// 模型对象集合，例如所有的商品属性，所有的分类树型节点等。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ModelObjectCollection<T> : IModelObjectCollection, ISupportName, ISupportID<int>
        where T : ISupportName
    {
        #region Inner Definitions

        /// <summary>
        /// Backing store for every lookup; the refresh callback receives the collection and the
        /// load callback receives it through the fetch context, so either can fill this dictionary.
        /// </summary>
        public KeyNameDictionary<int, T> List { get; private set; }

        /// <summary>
        /// Resolved from ProviderDefine.GetByType for T; its related tables drive the change
        /// handlers, and its table, ID field and name field build the name lookup query.
        /// </summary>
        public ProviderDefine Define { get; private set; }

        /// <summary>
        /// Set by the cache service handlers and by Clear, and cleared by DoRefresh and DoLoadOne;
        /// a true value makes the next indexer or Values read call OnRefresh first.
        /// </summary>
        protected bool IsStale { get; private set; }

        public Action<ModelObjectCollection<T>> OnRefresh { get; private set; }

        public Action<ModelObjectFetchContext<T>> OnLoadByID { get; private set; }
        #endregion

        #region Initialization

        public ModelObjectCollection(Action<ModelObjectCollection<T>> OnRefresh, Action<ModelObjectFetchContext<T>> OnLoadByID)
        {
            this.List = new KeyNameDictionary<int, T>();
            this.Define = ProviderDefine.GetByType(typeof(T), true);

            // Starting stale means the first read of any indexer or of Values runs the refresh
            // callback before looking anything up.
            this.IsStale = true;
            this.OnRefresh = OnRefresh;
            this.OnLoadByID = OnLoadByID;
            // Staled and Updated notifications both go to Provider_Refreshed, so a table change
            // only raises the flag; the reload waits until the next read.
            DBCacheService.AddHandler(Define.RelatedTables, Provider_Refreshed, TableCacheChangeActionReason.Staled);
            DBCacheService.AddHandler(Define.RelatedTables, Provider_Refreshed, TableCacheChangeActionReason.Updated);

            ModelObjectProvider.Register(this);
        }

        private void Provider_Refreshed(TableCacheStatus e)
        {
            IsStale = true;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Drops only this entry, so the next read of that ID misses and goes through OnLoadByID;
        /// the stale flag is left as it is.
        /// </summary>
        public void Refresh(int ID)
        {
            List.Remove(ID);
        }

        /// <summary>
        /// Marks the related tables stale in the shared cache service, then runs the refresh
        /// callback at once instead of waiting for the next read.
        /// </summary>
        public void Refresh()
        {
            DBCacheService.SetStale(this.Define.RelatedTables);
            DoRefresh();
        }

        /// <summary>
        /// After this, the next read calls OnRefresh on an empty dictionary.
        /// </summary>
        public void Clear()
        {
            IsStale = true;
            List.Clear();
        }

        public T this[int ID]
        {
            get
            {
                return this[ID, false];
            }
        }

        public T this[string Name]
        {
            get
            {
                return this[Name, false];
            }
        }

        /// <summary>
        /// The first lookup always passes false, and checkExits is forwarded only to the second
        /// lookup after the load. For example, ID 5 missing runs OnLoadByID with a context holding
        /// this collection and 5, then reads List[5, checkExits].
        /// </summary>
        public T this[int ID, bool checkExits]
        {
            get
            {
                if (IsStale) DoRefresh();
                var c = List[ID, false];
                if (c == null)
                {
                    DoLoadOne(ID);
                    c = List[ID, checkExits];
                }
                return c;
            }
        }

        /// <summary>
        /// Same two-step lookup as the ID indexer, except that a miss goes through
        /// DoLoadOne(string), which resolves the name to an ID first.
        /// </summary>
        public T this[string Name, bool checkExits]
        {
            get
            {
                if (IsStale) DoRefresh();

                var c = List[Name, false];
                if (c == null)
                {
                    DoLoadOne(Name);
                    c = List[Name, checkExits];
                }
                return c;
            }
        }

        /// <summary>
        /// Refreshes when stale but loads no single missing entries, so it returns only what the
        /// refresh callback and earlier loads put in the dictionary.
        /// </summary>
        public ICollection<T> Values
        {
            get
            {
                if (IsStale) DoRefresh();
                return List.Values;
            }
        }
        #endregion

        #region Protected Functions

        /// <summary>
        /// The flag is cleared even when no refresh callback was supplied.
        /// </summary>
        private void DoRefresh()
        {
            if (OnRefresh != null)
                OnRefresh(this);

            IsStale = false;
        }

        /// <summary>
        /// Also clears the stale flag, so after a single-item load a pending stale state no longer
        /// triggers OnRefresh on later reads.
        /// </summary>
        private void DoLoadOne(int ID)
        {
            if (OnLoadByID != null)
                OnLoadByID(new ModelObjectFetchContext<T>(this, ID));

            IsStale = false;
        }

        private void DoLoadOne(string Name)
        {
            // The doubled braces survive string.Format as {0}, which DBHelper then fills with Name
            // as a parameter. With ID field ID, table Goods and name field Name this gives "select
            // ID from Goods where Name={0}".
            string sql = string.Format("select {0} from {1} where {2}={{0}}", Define.IDField_Name, Define.Table_Name, Define.NameField_Name);
            // The scalar is converted with TConvert.ToInt and passed to the ID overload, so the
            // load callback always receives an int ID.
            int ID = TConvert.ToInt(DBHelper.ExecuteScalar(DBCacheService.GetConnnection(DatabaseType.SQLite, Define.RelatedTables), sql, Name));
            DoLoadOne(ID);
        }
        #endregion

        #region ISupportName Members

        /// <summary>
        /// The collection's name is its table name and its ID is the provider definition's ID.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return Define.Table_Name;
            }
        }

        public int ID
        {
            get
            {
                return Define.ID;
            }
        }
        #endregion
    }
	#endregion   

	#region ModelObjectFetchContext
    /// <summary>
    /// Event argument handed to OnLoadByID, pairing the collection to fill with the ID that missed.
    /// </summary>
    public class ModelObjectFetchContext<T> : EventArgs where T : ISupportName
    {
        #region Inner Definitions

        public ModelObjectCollection<T> Provider { get; private set; }

        public int ID { get; private set; }
        #endregion

        #region Initialization

        public ModelObjectFetchContext(ModelObjectCollection<T> Provider, int ID)
        {
            this.Provider = Provider;
            this.ID = ID;
        }
        #endregion
    }
	#endregion   

	#region MemCacheImplement

    /// <summary>
    /// 在内存中缓存数据的实现类，提供对象数据的本地序列化能力。
    /// </summary>
    public class MemCacheImplement : IDisposable
    {
        #region Inner Definitions

        /// <summary>
        /// Prefix for keys that Scavage gives to items whose pooled data is still active; keys
        /// starting with it are not renamed again.
        /// </summary>
        private const char ObsoleteNameChar = '~';

        /// <summary>
        /// Keys compare case-insensitively, so "Abc" and "ABC" name the same item.
        /// </summary>
        Dictionary<string, MemCacheItem> _List;
        private TConnection _Connection;

        public int Section_ID { get; private set; }

        public string CacheFileName { get; private set; }

        /// <summary>
        /// Opened lazily on first use; FreeConnection resets it to null, so a later use reopens the
        /// file.
        /// </summary>
        private TConnection Connection
        {
            get
            {
                if (_Connection == null) _Connection = BuildSQLiteCache(CacheFileName);
                return _Connection;
            }
            
        }
        #endregion
      
        #region Initialization
        private object _LockObject = new object();
        /// <summary>
        /// Construction reads the persisted items at once, so creating an instance opens or creates
        /// the section's SQLite file.
        /// </summary>
        public MemCacheImplement(int Section_ID)
        {
            this.Section_ID = Section_ID;
            this.CacheFileName = GetCacheFileName(this.Section_ID);
            _List = new Dictionary<string, MemCacheItem>(StringComparer.OrdinalIgnoreCase);
            LoadCacheDataFromDB();
        }

        private static string GetCacheFileName(int sectionID)
        {
            // The folder depends on AppConst.IsClientSide and is created when missing; section 3
            // maps to "<folder>\Section-3.Cache".
            string FolderPath = System.IO.Path.Combine( PathService.GetLocalDynamicPath(), AppConst.IsClientSide?"ClientCaches":"CloudCaches");
            if (!System.IO.Directory.Exists(FolderPath)) System.IO.Directory.CreateDirectory(FolderPath);
            return string.Format(@"{0}\Section-{1}.Cache", FolderPath, sectionID);            
        }

        private static TConnection BuildSQLiteCache(string FileName)
        {
            // A new cache file starts as a copy of templates\Cache.db3 from the install path,
            // which supplies the mymda_Cache table the queries use.
            if (!System.IO.File.Exists(FileName))
            {
                string CopyFrom = System.IO.Path.Combine(PathService.InstallPath, @"templates\Cache.db3");
                System.IO.File.Copy(CopyFrom, FileName);
            }
            return new TConnection(DatabaseType.SQLite, string.Format("Data Source={0}", FileName));
        }

        /// <summary>
        /// Rows whose data does not deserialize into an item are skipped silently by the empty
        /// catch; loaded items are marked Saved.
        /// </summary>
        private void LoadCacheDataFromDB()
        {
            var t = DBHelper.ExecuteTable(Connection, "select * from mymda_Cache");
            
            string Key;
            byte[] Data;
            MemCacheItem c;
            foreach (System.Data.DataRow r in t.Rows)
            {
                Key = TConvert.ToString(r["CacheName"]);
                Data = TConvert.ToBinary(r["CacheData"]);
                try
                {
                    c = TUtility.DeserializeBin(Data) as MemCacheItem;
                    c.Saved = true;
                    if (c != null) _List[Key] = c;
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the smallest KeepSeconds, starting from 1000, so an empty cache gives 1000.
        /// Items added through Add(key, data) keep -1, so one such item makes the result -1.
        /// </summary>
        public int GetMinKeepSeconds()
        {
            lock (this)
            {
                int minValue = 1000;
                foreach (string key in _List.Keys)
                {
                    if (_List[key].KeepSeconds < minValue) minValue = _List[key].KeepSeconds;
                }
                return minValue;
            }
        }
        #region Public Functions

        /// <summary>
        /// Defaults to KeepSeconds -1 and NoStorage, so the item lives only in memory.
        /// </summary>
        public void Add(string Key, object Data)
        {
            Add(Key, Data, -1, MemCacheItemOption.NoStorage);
        }

        /// <summary>
        /// Any existing entry is replaced by a fresh item with both timestamps set to now. Only the
        /// Storage option is written to the file here, inside its own transaction.
        /// </summary>
        public void Add(string Key, object Data, int keepSeconds, MemCacheItemOption storageType)
        {
            lock (this)
            {
                var p = new MemCacheItem(Data, keepSeconds, storageType);
                p.LastUpdateTime = DateTime.Now;
                p.LastAccessTime = DateTime.Now;
                if (!_List.ContainsKey(Key))
                {
                    _List.Add(Key, p);
                }
                else
                {
                    _List[Key] = p;
                }
                if (storageType == MemCacheItemOption.Storage)
                {
                    List<string> NewKeys = new List<string>();
                    NewKeys.Add(Key);
                    SaveNeedSaveList(NewKeys);
                }
            }
        }

        /// <summary>
        /// A hit updates LastAccessTime and returns the stored data; a key not in the dictionary
        /// returns null.
        /// </summary>
        public object GetObject(string key)
        {
            lock (this)
            {
                MemCacheItem c;
                if (_List.TryGetValue(key, out c))
                {
                    c.LastAccessTime = DateTime.Now;
                    return c.Data;
                }
                else
                {
                    if (_List.ContainsKey(key) && _List[key].Option != MemCacheItemOption.NoStorage)
                    {
                        var t = DBHelper.ExecuteTable(Connection, "select CacheData,length(cachedata) from mymda_Cache where cacheName={0}", key);
                        if (t != null)
                        {
                            c.Data = TUtility.DeserializeBin(TConvert.ToBinary(t.Rows[0]));
                            c.CacheSize = TConvert.ToLong(t.Rows[1]);
                            return c.Data;
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a snapshot of every entry's metadata under the lock; CacheType is DBNull when the
        /// data is null, and StorageType holds the item's option.
        /// </summary>
        public System.Data.DataTable GetObject()
        {
            System.Data.DataTable Result = new System.Data.DataTable("Caches");
            Result.Columns.Add("CacheName", typeof(String));
            Result.Columns.Add("CacheType", typeof(String));
            Result.Columns.Add("CacheSize", typeof(long));
            Result.Columns.Add("LastUpdateTime", typeof(DateTime));
            Result.Columns.Add("LastAccessTime", typeof(DateTime));
            Result.Columns.Add("KeepSeconds", typeof(int));
            Result.Columns.Add("StorageType", typeof(int));
            System.Data.DataRow Row;
            MemCacheItem Cache;
            lock (this)
            {
                foreach (string key in _List.Keys)
                {
                    Row = Result.NewRow();
                    Cache = new MemCacheItem();
                    _List.TryGetValue(key, out Cache);
                    Row["CacheName"] = key;
                    Row["CacheType"] = Cache.Data == null ? (object)DBNull.Value : Cache.Data.GetType().ToString();
                    Row["CacheSize"] = Cache.CacheSize;
                    Row["LastUpdateTime"] = Cache.LastUpdateTime;
                    Row["LastAccessTime"] = Cache.LastAccessTime;
                    Row["KeepSeconds"] = Cache.KeepSeconds;
                    Row["StorageType"] = Cache.Option;
                    Result.Rows.Add(Row);
                }
            }
            return Result;
        }

        private long GetSpaceForObject(object obj)
        {
            return obj.ToString().Length;
        }

        /// <summary>
        /// Deletes every persisted row and then empties the dictionary, both under the same lock.
        /// </summary>
        public void RemoveAll()
        {
            lock (this)
            {
                DBHelper.ExecuteNonQuery(Connection, "delete from mymda_Cache");
                this._List.Clear();
            }
        }

        /// <summary>
        /// The file row is deleted only for items not marked NoStorage; an unknown key changes
        /// nothing.
        /// </summary>
        public void RemoveObject(string key)
        {
            lock (this)
            {
                if (_List.ContainsKey(key))
                {
                    if (_List[key].Option != MemCacheItemOption.NoStorage)
                    {
                        DBHelper.ExecuteNonQuery(Connection, "delete from mymda_Cache   where cacheName={0}", key);
                    }
                    _List.Remove(key);
                }
            }
        }

        /// <summary>
        /// The prefix is passed twice, once for its length and once for the comparison. Only names
        /// stored in the file are searched, not memory-only items.
        /// </summary>
        public List<string> GetCacheNameByPrefix(string Perfix)
        {
            List<string> r = new List<string>();
            lock (this)
            {
                string sql = "select cachename from mymda_Cache where leftstr(cachename,length({0}))={1}";
                System.Data.DataTable t = DBHelper.ExecuteTable(Connection, sql, Perfix, Perfix);
                foreach(System.Data.DataRow row in t.Rows )
                {
                    r.Add(TConvert.ToString(row[0]));
                }
            }
            return r;
        }

        /// <summary>
        /// Evicts only items whose NeedRemove reports true, across all names.
        /// </summary>
        public void Scavage()
        {
            Scavage(string.Empty, false);
        }
        #endregion

        #region Protected Functions

        /// <summary>
        /// IsForce evicts every item regardless of NeedRemove, and a non-empty CacheNameStart
        /// limits eviction to keys with that case-insensitive prefix. Pooled data still active is
        /// not freed; its item moves to a key such as "~1", freeing the original name for a new Add
        /// while the item stays until a later pass.
        /// </summary>
        public void Scavage(string CacheNameStart, bool IsForce)
        {
            List<string> NeedRemoveList = new List<string>();
            List<string> ConflictKeys = new List<string>();
            bool HasCacheNameStart = !string.IsNullOrEmpty(CacheNameStart);

            List<ISupportPool> disposeList = new List<ISupportPool>();


            lock (this)
            {
                foreach (KeyValuePair<string, MemCacheItem> kv in _List)
                {
                    if (IsForce || kv.Value.NeedRemove())
                    {
                        if (HasCacheNameStart && !(kv.Key.StartsWith(CacheNameStart, StringComparison.OrdinalIgnoreCase)))
                        {
                            continue;
                        }


                        var p = kv.Value.Data as ISupportPool;
                        if (p!= null)
                        {
                            if (p.IsActive)
                            {
                                //如果刚刚从Cache中提取，则暂不释放。
                                ConflictKeys.Add(kv.Key);
                                continue;
                            }
                            else
                            {
                                disposeList.Add(kv.Value.Data as ISupportPool);
                            }
                        }

                        NeedRemoveList.Add(kv.Key);
                    }
                }
                RemoveNeedRemoveList(NeedRemoveList);


                foreach (string key in ConflictKeys)
                {
                    // Already renamed items keep their "~n" key rather than being renamed again.
                    if (key[0] == ObsoleteNameChar) continue;
                    if (!_List.ContainsKey(key)) continue;
                    
                    //将可能有访问冲突的元素放入新的位置：
                    var p = _List[key];
                    _List.Remove(key);

                    var newName = string.Format("{0}{1}", ObsoleteNameChar, ++TempInt);
                    _List[newName] = p;
                }
            }

            // FreePool runs after the lock is released, once the items are already out of the
            // dictionary.
            foreach (ISupportPool d in disposeList)
            {
                d.FreePool();
            }
        }

        /// <summary>
        /// Opens a transaction only when at least one listed item is persisted; it then deletes
        /// those rows and removes every listed key, rolling back and rethrowing on failure.
        /// Otherwise keys are removed from memory only.
        /// </summary>
        private void RemoveNeedRemoveList(List<string> NeedRemoveList)
        {
            if (NeedRemoveList.Count == 0) return;
            bool hasData;
            string key;
            lock (this)
            {
                hasData = false;
                foreach (string s in NeedRemoveList)
                {
                    key = s;
                    if (_List[key].Option != MemCacheItemOption.NoStorage)
                    {
                        hasData = true;
                        break;
                    }
                }
                if (hasData)
                {
                    try
                    {
                        Connection.BeginTransaction();
                        foreach (string s in NeedRemoveList)
                        {
                            key = s;
                            if (_List[key].Option != MemCacheItemOption.NoStorage)
                            {
                                DBHelper.ExecuteNonQuery(Connection, "delete from mymda_Cache where cacheName={0}", key);
                            }
                            _List.Remove(key);
                        }
                        Connection.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        Connection.RollbackTransaction();
                        throw ex;
                    }
                }
                else
                {
                    foreach (string key2 in NeedRemoveList)
                    {
                        _List.Remove(key2);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the whole item with "replace into", so saving an existing name overwrites its
        /// row; keys no longer in the dictionary are skipped, and any failure rolls back the
        /// transaction and rethrows.
        /// </summary>
        private void SaveNeedSaveList(List<string> NeedSaveList)
        {
            if (NeedSaveList.Count == 0) return;
            MemCacheItem c;
            string sql;
            lock (this)
            {
                try
                {
                    Connection.BeginTransaction();
                    foreach (string key in NeedSaveList)
                    {
                        if (_List.ContainsKey(key))
                        {
                            c = _List[key];
                            c.Saved = true;
                            sql = "replace into mymda_cache(cacheName,CacheData) values({0},{1})";

                            DBHelper.ExecuteNonQuery(Connection, sql, key, TUtility.SerializeBin(c));
                        }
                    }
                    Connection.CommitTransaction();
                }
                catch (Exception ex)
                {
                    Connection.RollbackTransaction();
                    throw ex;
                }
            }
        }
        #endregion
        /// <summary>
        /// Static, so the numbers used in obsolete names are shared by all instances and only grow.
        /// </summary>
        static int TempInt = 0;

        /// <summary>
        /// Closes only the connection; the in-memory items remain, and the next use of Connection
        /// reopens the file.
        /// </summary>
        public void Dispose()
        {
            FreeConnection();
        }

        /// <summary>
        /// Deletes all persisted rows, then force-scavenges, so active pooled items stay in memory
        /// under renamed keys.
        /// </summary>
        internal void Clear()
        {
            DBHelper.ExecuteNonQuery(this.Connection, "delete from mymda_cache");
            Scavage(string.Empty,true);
            
        }

        private void FreeConnection()
        {
            if (_Connection != null)
            {
                _Connection.Dispose();
                _Connection = null;
            }
        }

        /// <summary>
        /// Counts items in memory, including renamed obsolete ones.
        /// </summary>
        public bool IsEmpty()
        {
            return _List.Count == 0;
        }
    }
	#endregion
}
