-- The SQLite cache template (Templates/Cache.db3) that the code copies for its caches: the cached objects, the
-- state of each cached table and of each model provider. The build adds the first-level model tables (mdTableCore)
-- with the columns of the model database, their rowversion kept as bigint.
create table mymda_Cache (CacheName nvarchar(400) primary key collate nocase, CacheData blob);
create table mymda_CacheStatus (Table_ID int primary key, LastTableTimestamp bigint, LocalRecordCount int, LocalMaxTimestamp bigint, LocalTime datetime,
  ServerRecordCount int, ServerMaxTimestamp bigint, ServerTime datetime);
create table mymda_ProviderStatus (Provider_ID int primary key, Provider_Name nvarchar(200), RecCount int, MaxTimestamp bigint, LastRefreshTime datetime,
  DataSize int, AllData blob);
