/*
 * Calls the DBHelper SQL helpers on SQL Server connections to the seeded MDA_Model, MDA_Data and
 * MDA_User catalogs, and on SQLite files in the temp folder. Each test opens its connections in
 * using blocks and checks paged reads, the id procedure, timestamp-based table synchronisation and
 * the TTableHelper key helpers. The tests that create SQLite files delete them in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.SqlServer
{
    // The given SQL of MDA.Base (DBHelper, the id accessor, the cache synchronisation, TTableHelper on what they
    // read) through TConnection(DatabaseType.SqlServer, ...) against the SQL Server stand-in on the seeded databases.
    public class DBHelperTests
    {
        /// <summary>
        /// The catalog is passed separately to TConnection, so this one string serves all three
        /// databases.
        /// </summary>
        const string UserDB = "Data Source=localhost;Initial Catalog=MDA_User;Integrated Security=True";

        static TConnection Open(string catalog)
        {
            return new TConnection(DatabaseType.SqlServer, UserDB, catalog);
        }

        [Fact]
        public void PagedSelectTopReadsAllRows()
        {
            using (TConnection conn = Open("MDA_Model"))
            {
                int all = TConvert.ToInt(DBHelper.ExecuteScalar(conn, "select count(*) from mdField"));
                // With the last argument at 3, every row still comes back, so the reader goes on
                // past the first 3 rows.
                DataTable t = DBHelper.ExecuteTable(conn, "mdField", "Field_ID", "Field_ID, Field_Name", null, 3);
                Assert.Equal(all, t.Rows.Count);
                // The key column given is set as the table's primary key, which Rows.Find below
                // depends on.
                Assert.Equal("Field_ID", t.PrimaryKey.Single().ColumnName);

                TWhereInfo where = new TWhereInfo("Table_ID", TWhereOperator.Equal, 278851);
                DataTable session = DBHelper.ExecuteTable(conn, "mdField", "Field_ID", "Field_ID, Field_Name", where, 2);
                // The where clause limits the read to the 7 fields of table 278851, again read
                // with a small last argument.
                Assert.Equal(7, session.Rows.Count);
                Assert.NotNull(session.Rows.Find(278858));
            }
        }

        [Fact]
        public void IdGetGivesConsecutiveIds()
        {
            // the statement of IDAccessorFromDB.Fetch, which IDServer calls for each block of ids
            const string sql = "declare @NextId int;exec mymda_ID_Get {0},{1}, @NextId output;Select @NextId";
            using (TConnection conn = Open("MDA_Data"))
            {
                // The second argument is the number of ids taken. The next call starts right after
                // them, so a request for 10 moves the next id on by 10.
                int first = TConvert.ToInt(DBHelper.ExecuteScalar(conn, sql, 1, 1));
                int second = TConvert.ToInt(DBHelper.ExecuteScalar(conn, sql, 1, 10));
                int third = TConvert.ToInt(DBHelper.ExecuteScalar(conn, sql, 1, 1));
                Assert.True(first >= 3000000);
                Assert.Equal(first + 1, second);
                // Second took 10 ids, so third is second + 10.
                Assert.Equal(second + 10, third);
            }
        }

        [Fact]
        public void SynchronizeTableCopiesChangedRowsToSQLite()
        {
            // A random file keeps each run's cache separate.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3");
            try
            {
                using (TConnection server = Open("MDA_User"))
                using (TConnection cache = new TConnection(DatabaseType.SQLite, "Data Source=" + file))
                {
                    // The first synchronisation creates the table in the cache as well as filling
                    // it.
                    DBHelper.SynchronizeTable(server, cache, "mymda_Section", "Section_ID", "Timestamp");
                    Assert.True(cache.TableExists("mymda_Section"));
                    Assert.Equal("Main", DBHelper.ExecuteScalar(cache, "select Section_Name from mymda_Section where Section_ID = 1"));

                    DBHelper.ExecuteNonQuery(server, "update mymda_Section set HintText = {0} where Section_ID = 1", "synchronised");
                    long ts = TConvert.ToTimestamp(DBHelper.ExecuteScalar(server, "select Timestamp from mymda_Section where Section_ID = 1"));
                    Assert.True(server.GetMaxTimeStamp("MDA_User") >= ts); // the server tests may write to MDA_User meanwhile
                    // The second synchronisation copies only rows whose timestamp changed, which
                    // includes the updated section.
                    DBHelper.SynchronizeTable(server, cache, "mymda_Section", "Section_ID", "Timestamp");
                    DataTable copy = DBHelper.ExecuteTable(cache, "select * from mymda_Section where Section_ID = 1");
                    Assert.Equal("synchronised", copy.Rows[0]["HintText"]);
                    // The cache keeps the server's timestamp value, which a later synchronisation
                    // compares against.
                    Assert.Equal(ts, TConvert.ToLong(copy.Rows[0]["Timestamp"]));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SynchronizeTableFollowsTheTimestampColumnItIsGiven()
        {
            // Both ends are SQLite, so the timestamp column is an ordinary bigint, Ver, set by
            // hand.
            string from = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db3"), to = from + ".cache.db3";
            try
            {
                using (TConnection server = new TConnection(DatabaseType.SQLite, "Data Source=" + from))
                using (TConnection cache = new TConnection(DatabaseType.SQLite, "Data Source=" + to))
                {
                    DBHelper.ExecuteNonQuery(server, "create table Item (Item_ID int primary key, Item_Name nvarchar(20), Ver bigint)");
                    DBHelper.ExecuteNonQuery(server, "insert into Item values ({0}, {1}, {2})", 1, "first", 5L);
                    DBHelper.SynchronizeTable(server, cache, "Item", "Item_ID", "Ver");
                    DBHelper.ExecuteNonQuery(server, "update Item set Item_Name = {0}, Ver = {1} where Item_ID = {2}", "second", 6L, 1);
                    // Ver went from 5 to 6, above the cached 5, so the changed name is copied.
                    DBHelper.SynchronizeTable(server, cache, "Item", "Item_ID", "Ver");
                    Assert.Equal("second", DBHelper.ExecuteScalar(cache, "select Item_Name from Item where Item_ID = 1"));
                }
            }
            finally
            {
                File.Delete(from);
                File.Delete(to);
            }
        }

        [Fact]
        public void TableHelperFindsRowsByKey()
        {
            using (TConnection conn = Open("MDA_User"))
            {
                DataTable users = DBHelper.ExecuteTable(conn, "select * from mymda_UserLogin");
                // A composite key of User_ID and Section_ID lets Rows.Find take both values.
                TTableHelper.SetKeyFields(users, new[] { "User_ID", "Section_ID" });
                DataRow admin = users.Rows.Find(new object[] { 2, 1 });
                // The filter built from the row's key values selects that row and only that row.
                string filter = TTableHelper.GetKeyFilter(admin);
                Assert.Same(admin, users.Select(filter).Single());
                Assert.Equal(new object[] { 2, 1 }, (object[])TTableHelper.GetKeyValues(admin));
                // Copies only the listed columns, in the order given, with no rows.
                DataTable stru = TTableHelper.CopyDataStru(users, "User_ID,Password");
                Assert.Equal(new[] { "User_ID", "Password" }, stru.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(0, stru.Rows.Count);
            }
        }

        [Fact]
        public void TableHelperMergeDeletesTheRowsTheSourceLacksNewOnesToo()
        {
            using (TConnection conn = Open("MDA_User"))
            {
                DataTable from = DBHelper.ExecuteTable(conn, "select * from mymda_UserLogin");
                TTableHelper.SetKeyFields(from, new[] { "User_ID", "Section_ID" });
                DataTable to = from.Copy();
                DataRow added = to.NewRow();
                added["User_ID"] = 999;
                added["Section_ID"] = 1;
                to.Rows.Add(added);
                // With the flag true, rows missing from the source are removed, including one
                // added after the copy. The counts therefore match and 999/1 is gone.
                TTableHelper.UpdateTable(to, from, true);
                Assert.Equal(from.Rows.Count, to.Rows.Count);
                Assert.Null(to.Rows.Find(new object[] { 999, 1 }));
            }
        }
    }
}
