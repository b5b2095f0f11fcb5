/*
 * Runs SQL directly through TConnection opened for SQL Server, on MDA_User or MDA_Model, and
 * checks what comes back. The tests cover table lookups, the .NET types of seeded columns,
 * timestamps converted to long, the mymda_ID_Get procedure called both as an exec batch and as a
 * stored procedure with an output parameter, paged selects, multi-line batches and a rolled-back
 * transaction. Open and Scalar are the only shared helpers, and each test opens and disposes its
 * own connection. Writes to MDA_User are either put back or leave values unchanged, except the ID
 * counters, which only advance; counter checks therefore use greater-than rather than fixed
 * values.
 */
using System;
using System.Data;
using System.Data.Common;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.SqlServer
{
    // The given SQL of TConnection (and the forms DBHelper/IDServer send through it) run through
    // TConnection(DatabaseType.SqlServer, ...) against the SQL Server stand-in on the seeded databases.
    public class SqlServerTests
    {
        /// <summary>
        /// Every catalog gets this same string; only the third TConnection argument differs between
        /// the MDA_User and MDA_Model tests.
        /// </summary>
        const string UserDB = "Data Source=localhost;Initial Catalog=MDA_User;Integrated Security=True";

        /// <summary>
        /// Each test wraps the result in using; the default catalog matches the one named in the
        /// connection string.
        /// </summary>
        static TConnection Open(string catalog = "MDA_User")
        {
            return new TConnection(DatabaseType.SqlServer, UserDB, catalog);
        }

        /// <summary>
        /// Hands the sql with its {n} placeholders and the args to CreateCommand, runs the command
        /// as a scalar and disposes it; the cast on null selects the DbTransaction overload.
        /// </summary>
        static object Scalar(TConnection conn, string sql, params object[] args)
        {
            using (DbCommand cmd = conn.CreateCommand((DbTransaction)null, sql, args))
                return conn.ExecuteScalar(cmd);
        }

        [Fact]
        public void TableExistsLooksInSysobjects()
        {
            using (TConnection conn = Open())
            {
                // The lookup ignores case, so the mixed-case and upper-case names both match;
                // mdTable and a made-up name are not found in this catalog.
                Assert.True(conn.TableExists("mymda_AppDB"));
                Assert.True(conn.TableExists("MYMDA_SECTION"));
                Assert.False(conn.TableExists("mdTable"));
                Assert.False(conn.TableExists("NoSuchTable"));
            }
        }

        [Fact]
        public void SeededDatabasesAreReadAsSqlServerGivesThem()
        {
            using (TConnection conn = Open())
            {
                DataTable dbs = conn.ExecuteDataTable("select * from mymda_AppDB order by DB_ID");
                // The three seeded databases come back in DB_ID order as boxed ints, which is why
                // they compare equal to an object array of int literals.
                Assert.Equal(new object[] { 1, 10, 11 }, new[] { dbs.Rows[0]["DB_ID"], dbs.Rows[1]["DB_ID"], dbs.Rows[2]["DB_ID"] });
                Assert.Equal("MDA_Model", dbs.Rows[0]["RealDB_Name"]);
                // A timestamp column arrives as raw bytes, and TConvert.ToTimestamp turns it into
                // a long that is above zero.
                Assert.IsType<byte[]>(dbs.Rows[0]["Timestamp"]);
                Assert.True(TConvert.ToTimestamp(dbs.Rows[0]["Timestamp"]) > 0);
                // uniqueidentifier columns arrive as Guid.
                Assert.IsType<Guid>(conn.ExecuteScalar("select UUID from mymda_Section where Section_ID = 1"));
                // Db..Table names reach the other catalogs
                Assert.Equal("mymda_Session_Manager", conn.ExecuteScalar("select Entity_Name from MDA_Model..mdEntity where Entity_ID = 278850"));
                // The three-part name with dbo reaches the same catalog as the two-dot form above;
                // this seeded row's converted timestamp is expected to be exactly 44301.
                Assert.Equal(44301L, TConvert.ToTimestamp(conn.ExecuteScalar("select Timestamp from MDA_Model.dbo.mdEntity where Entity_Name = 'MYMDA_APPENV'")));
            }
        }

        [Fact]
        public void MaxTimestampGrowsAfterAnUpdate()
        {
            using (TConnection conn = Open())
            {
                // The update sets HintText to itself, yet it still rewrites the row, so the row's
                // timestamp must pass the catalog maximum read before it.
                long before = conn.GetMaxTimeStamp("MDA_User");
                conn.ExecuteNonQuery("update mymda_Section set HintText = isnull(HintText, '') where Section_ID = 1");
                long row = TConvert.ToTimestamp(conn.ExecuteScalar("select Timestamp from mymda_Section where Section_ID = 1"));
                long after = conn.GetMaxTimeStamp("MDA_User");
                Assert.True(row > before);
                Assert.True(after >= row); // other test classes may write to MDA_User meanwhile
                // "use" switches the catalog; TConnection takes its own catalog back before the next command
                conn.ExecuteNonQuery("use MDA_Model");
                Assert.Equal("MDA_User", conn.DBConnection.Database);
                // After the catalog switch the maximum of MDA_User is read again and is not below
                // the updated row.
                Assert.True(conn.GetMaxTimeStamp("MDA_User") >= row);
            }
        }

        [Fact]
        public void IdGetHandsOutConsecutiveIds()
        {
            using (TConnection conn = Open())
            {
                // The batch declares an output variable, runs mymda_ID_Get with a section and a
                // count, then selects the variable, so the scalar is the allocated ID.
                const string sql = "declare @NextId int;exec mymda_ID_Get {0},{1}, @NextId output;Select @NextId";
                int first = TConvert.ToInt(Scalar(conn, sql, 1, 1));
                int second = TConvert.ToInt(Scalar(conn, sql, 1, 1));
                int block = TConvert.ToInt(Scalar(conn, sql, 1, 10));
                int next = TConvert.ToInt(Scalar(conn, sql, 1, 1));
                // Worked trace: if first is 3000000, second is 3000001, and the block of 10 starts
                // at 3000002 and covers up to 3000011, so the next single ID is 3000012, which is
                // block + 10.
                Assert.True(first >= 3000000);
                Assert.Equal(first + 1, second);
                Assert.Equal(second + 1, block);
                Assert.Equal(block + 10, next);
            }
        }

        [Fact]
        public void StoredProcedureCommandSetsItsOutputParameter()
        {
            using (TConnection conn = Open("MDA_Model"))
            {
                var list = new TParamList();
                // The same output TParam is read after each call, so ExecuteNonQuery must write
                // the procedure's @NextId back into its Value.
                list.Add(new TParam { ParamName = "@Section_ID", Value = 10, AutoBind = true });
                list.Add(new TParam { ParamName = "@Nums", Value = 5, AutoBind = true });
                var output = new TParam { ParamName = "@NextId", Value = 0, AutoBind = true, Direction = ParameterDirection.Output };
                list.Add(output);
                // Here the text is a bare procedure name with a parameter list, unlike the exec
                // batch used in IdGetHandsOutConsecutiveIds.
                conn.ExecuteNonQuery("mymda_ID_Get", list);
                int first = TConvert.ToInt(output.Value);
                conn.ExecuteNonQuery("mymda_ID_Get", list);
                // Each call reserves 5 IDs, so the second result is 5 past the first.
                Assert.Equal(first + 5, TConvert.ToInt(output.Value));
                // Foreign keys are disabled and then enabled again in this order, so they end
                // enabled; each statement carries a trailing -- comment.
                conn.ExecuteNonQuery("exec tool_FK_Enable '%',0 -- disable foreign key");
                conn.ExecuteNonQuery("exec tool_FK_Enable '%',1 -- enable foreign key");
            }
        }

        [Fact]
        public void PagedSelectTopReadsPageByPage()
        {
            using (TConnection conn = Open("MDA_Model"))
            {
                // the statements DBHelper.ExecuteTable(db, table, idField, fields, where, pageNum) sends
                DataTable page1 = conn.ExecuteDataTable(string.Format("select top {0} {1} from {2} order by {3}", 3, "Field_ID, Field_Name", "mdField", "Field_ID"));
                // The first page is the top 3 by key; its last Field_ID becomes the lower bound of
                // the next page.
                Assert.Equal(3, page1.Rows.Count);
                object last = page1.Rows[2]["Field_ID"];
                // The next page keeps only keys above last, and the caller's where clause is
                // wrapped in parentheses so an OR inside it cannot bypass that bound; the
                // placeholders are filled out of order, {5} being the page size.
                DataTable page2 = conn.ExecuteDataTable(string.Format("select top {5} {0} from {1} where ({2}) and {3}>{4} order by {3}",
                    "Field_ID, Field_Name", "mdField", "Table_ID = 278851", "Field_ID", last, 3));
                Assert.Equal(3, page2.Rows.Count);
                Assert.True(TConvert.ToInt(page2.Rows[0]["Field_ID"]) > TConvert.ToInt(last));
                Assert.IsType<int>(page2.Rows[0]["Field_ID"]);
                // A top with its own order by, inside a derived table aliased x, returns one row.
                Assert.Equal(1, conn.ExecuteDataTable("select * from (select top 1 Entity_ID from mdEntity order by Entity_ID desc) x").Rows.Count);
            }
        }

        [Fact]
        public void UpdateFromAliasAndExistsBatchRun()
        {
            using (TConnection conn = Open())
            {
                // ServerSessionInfo.SetUserPassword's statement, with the password set back
                string sql = @"Update a set Password = {2} from mymda_UserLogin a where a.User_ID = {0} 
and a.Section_ID = {4}
and (isnull(Password,'') = {1} or isnull(Password,'')={3} )";
                // By index, {0} is User_ID 2, {1} and {3} are the current passwords that are
                // accepted, {2} is the new one and {4} is Section_ID 1. The first run sets
                // 'secret', and the second swaps the values to set 'admin' back; each changes
                // exactly one row.
                using (DbCommand cmd = conn.CreateCommand((DbTransaction)null, sql, 2, "admin", "secret", "admin", 1))
                    Assert.Equal(1, conn.ExecuteNonQuery(cmd));
                using (DbCommand cmd = conn.CreateCommand((DbTransaction)null, sql, 2, "secret", "admin", "secret", 1))
                    Assert.Equal(1, conn.ExecuteNonQuery(cmd));
                // When the user exists both selects run, but the scalar takes the first result, 1;
                // when it does not exist only select 0 runs.
                Assert.Equal(1, Convert.ToInt32(conn.ExecuteScalar("if exists(\nselect * from mymda_User where User_No = 'admin')\nselect 1\nselect 0")));
                Assert.Equal(0, Convert.ToInt32(conn.ExecuteScalar("if exists(\nselect * from mymda_User where User_No = 'nobody')\nselect 1\nselect 0")));
                // The drop runs only if the object exists, so the statement completes without
                // error when the table is absent.
                conn.ExecuteNonQuery("if Object_ID('NoSuchTable') Is Not Null Drop Table NoSuchTable");
            }
        }

        [Fact]
        public void TransactionRollsBack()
        {
            using (TConnection conn = Open())
            {
                // Inside the transaction, reads on the same connection see the uncommitted change;
                // after the rollback the seeded name is read again.
                conn.BeginTransaction();
                conn.ExecuteNonQuery("update mymda_User set User_Name = 'changed' where User_ID = 2");
                Assert.Equal("changed", conn.ExecuteScalar("select User_Name from mymda_User where User_ID = 2"));
                conn.RollbackTransaction();
                Assert.Equal("Administrator", conn.ExecuteScalar("select User_Name from mymda_User where User_ID = 2"));
            }
        }
    }
}
