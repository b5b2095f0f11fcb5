/*
 * Tests a database connection wrapper against a throwaway SQLite file. xUnit builds a new instance
 * for each test, so every test gets its own file holding one table T: the constructor creates it
 * and Dispose deletes it. The tests cover parameterised commands and a rendered where clause, the
 * SQL functions the connection adds to SQLite, and nested transactions as a second connection on
 * the same file sees them. They also cover binding a parameter list onto a SqlCommand and putting
 * the SQLite library in place.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Utils
{
    /// <summary>TConnection on an SQLite file: commands, the registered SQLite functions and nested transactions.</summary>
    public class ConnectionTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps the files of separate instances and runs apart; format "N"
        /// leaves out the dashes.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "utest_" + Guid.NewGuid().ToString("N") + ".db");
        readonly TConnection conn;

        public ConnectionTests()
        {
            conn = Open();
            // Every test relies on this table, and its columns match the Insert helper.
            conn.ExecuteNonQuery("create table T(ID integer, D datetime, N nvarchar(20))");
        }

        public void Dispose()
        {
            // The connection is closed first so that the file is no longer in use when it is
            // deleted.
            conn.Dispose();
            File.Delete(file);
        }

        /// <summary>
        /// Also used to open a second connection on the same file, which shows what another
        /// connection sees of uncommitted work.
        /// </summary>
        TConnection Open() { return new TConnection(DatabaseType.SQLite, "Data Source=" + file); }

        void Insert(TConnection c, int id, DateTime d, string n)
        {
            // The values fill the {0} to {2} placeholders of a command built with a null
            // transaction. Later tests show that a null n is stored as NULL and that a quote in
            // "O'Neil" survives.
            c.ExecuteNonQuery(c.CreateCommand(null, "insert into T(ID, D, N) values({0}, {1}, {2})", id, d, n));
        }

        /// <summary>
        /// The scalar is converted to long because the type of count(*) depends on the provider.
        /// </summary>
        long Count(TConnection c) { return Convert.ToInt64(c.ExecuteScalar("select count(*) from T")); }

        /// <summary>A program's first connection puts the 64-bit SQLite library in place: the one already there is left alone (other
        /// programs of the folder have it loaded), another build is replaced.</summary>
        [Fact]
        public void TheSQLiteLibraryInPlaceIsLeftAloneAndAnotherIsReplaced()
        {
            // A fresh folder plays the program's folder.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string dll = Path.Combine(dir, "System.Data.SQLite.dll"), x64 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Data.SQLite-x64.DLL");
            File.Copy(x64, dll);
            // Holding the file open with FileShare.Read makes it look loaded, and the call must
            // still return without error.
            using (new FileStream(dll, FileMode.Open, FileAccess.Read, FileShare.Read)) // as loaded: a copy over it fails
                TUtility.CheckSQLiteInstall(dir);
            // A one-byte file counts as another build, so this call must overwrite it with the x64
            // copy, which is checked byte for byte.
            File.WriteAllBytes(dll, new byte[] { 1 });
            TUtility.CheckSQLiteInstall(dir);
            Assert.Equal(File.ReadAllBytes(x64), File.ReadAllBytes(dll));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RunsParameterisedCommandsAndRenderedWhere()
        {
            // The times trace the Between bounds. 23:00 on the 4th is outside the 5th to 6th
            // range, 10:00 on the 5th is inside, and midnight on the 6th is inside only because
            // the upper bound is inclusive. ID 1 is matched only through the Or on N = 'abc'.
            Insert(conn, 1, new DateTime(2024, 3, 4, 23, 0, 0), "abc");
            Insert(conn, 2, new DateTime(2024, 3, 5, 10, 0, 0), "O'Neil");
            Insert(conn, 3, new DateTime(2024, 3, 6), "xyz");
            Assert.True(conn.TableExists("T"));
            // A bracket-quoted name must find the same table.
            Assert.True(conn.TableExists("[T]"));
            Assert.False(conn.TableExists("Missing"));

            TWhereInfo q = new TWhereInfo("D", TWhereOperator.Between, new object[] { new DateTime(2024, 3, 5), new DateTime(2024, 3, 6) });
            q.AddField(TWhereItemOperator.Or, "N", TWhereOperator.Equal, "abc");
            // GetWhere renders the condition in the SQLite dialect.
            DataTable t = conn.ExecuteDataTable("select ID from T where " + q.GetWhere(new DBDependRecordSource(DatabaseType.SQLite)) + " order by ID");
            // SQLite integer columns come back as long, hence 1L.
            Assert.Equal(new object[] { 1L, 2L, 3L }, new[] { t.Rows[0][0], t.Rows[1][0], t.Rows[2][0] });
            Assert.Equal("O'Neil", conn.ExecuteScalars("select N from T where ID = {0}", 2)[0]);
            // With an empty third argument, the constructor must still open the same file and see
            // all three rows.
            using (TConnection unnamed = new TConnection(DatabaseType.SQLite, "Data Source=" + file, ""))
                Assert.Equal(3L, Count(unnamed));
        }

        [Fact]
        public void ACommandRunInATransactionKeepsItsParametersAndANullValueIsWrittenAsNull()
        {
            DbTransaction tran = conn.BeginTransaction();
            // Insert builds its command with a null transaction while one is open, yet the count
            // through tran must find the row.
            Insert(conn, 1, DateTime.Today, null);
            Assert.Equal(1L, conn.ExecuteScalar(tran, conn.CreateCommand(tran, "select count(*) from T where ID = {0}", 1)));
            using (IDataReader reader = conn.ExecuteReader(conn.CreateCommand(tran, "select N from T where ID = {0}", 1), tran))
                Assert.True(reader.Read() && reader.IsDBNull(0));
            conn.CommitTransaction();
            // Double maps to float, which is 8 bytes; Single maps to real.
            Assert.Equal("float", TConnection.CreateSQLTypeStringForSQLServer(TDataType.Double, 0, 0)); // 8 bytes, as double
            Assert.Equal("real", TConnection.CreateSQLTypeStringForSQLServer(TDataType.Single, 0, 0));
        }

        [Theory]
        [InlineData("select len('abcd')", "4")]
        [InlineData("select len(null)", "0")]
        [InlineData("select iif(2 > 1, 'y', 'n')", "y")]
        [InlineData("select iif(0, 'y', 'n')", "n")]
        [InlineData("select power(2, 10)", "1024")]
        [InlineData("select pow(3, 2)", "9")]
        [InlineData("select replicate('ab', 3)", "ababab")]
        [InlineData("select datalength(x'010203')", "3")]
        [InlineData("select datalength(null)", "0")]
        [InlineData("select roundtext(1234.567, 2)", "1,234.57")]
        [InlineData("select roundtext(1234.567, -1)", "1,235")]
        [InlineData("select datediff('day', '2024-03-01 06:00:00', '2024-03-02 18:00:00')", "1.5")]
        [InlineData("select datediff('month', '2023-11-20', '2024-02-01')", "3")]
        [InlineData("select datediff('yy', '2023-12-31', '2024-01-01')", "1")]
        public void RegisteredFunctionsCompute(string sql, string expected)
        {
            // Results are compared as invariant-culture strings so that numbers and text compare
            // alike. For 'day', 06:00 on the 1st to 18:00 on the 2nd is 36 hours, which is 1.5.
            // For 'month', November to February gives 3 whatever the days, and 'yy' counts one
            // year boundary crossed in a single day.
            Assert.Equal(expected, Convert.ToString(conn.ExecuteScalar(sql), CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData("select power('x', 2)", "x")]
        [InlineData("select roundtext('x', 2)", "x")]
        [InlineData("select replicate('ab', 'n')", "ab")]
        [InlineData("select datediff('week', '2024-01-01', '2024-02-01')", "0")]
        [InlineData("select datediff(1, '2024-01-01', '2024-02-01')", "0")]
        [InlineData("select datediff('d', x'01', '2024-02-01')", "0")]
        public void FunctionsPassThroughOrFallBackOnOddArguments(string sql, string expected)
        {
            // A non-number passed to power or roundtext comes back unchanged, and a non-number
            // count makes replicate return the text once. An unknown unit, a non-text unit or a
            // blob date each give 0.
            Assert.Equal(expected, Convert.ToString(conn.ExecuteScalar(sql), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void NullArgumentsGiveNull()
        {
            // A NULL argument yields DBNull rather than an error.
            Assert.Equal(DBNull.Value, conn.ExecuteScalar("select power(null, 2)"));
            Assert.Equal(DBNull.Value, conn.ExecuteScalar("select replicate(null, 3)"));
        }

        [Fact]
        public void NestedTransactionCommitsAtTheOutermostCommit()
        {
            using (TConnection other = Open())
            {
                var tran = conn.BeginTransaction();
                // A nested begin returns the same transaction object.
                Assert.Same(tran, conn.BeginTransaction());
                Insert(conn, 1, DateTime.Today, "a");
                // The inner commit only ends one level: the own connection sees the row, while the
                // other connection sees nothing until the outermost commit.
                conn.CommitTransaction();
                Assert.Same(tran, conn.Transaction);
                Assert.Equal(1, Count(conn));
                Assert.Equal(0, Count(other));
                conn.CommitTransaction();
                Assert.Null(conn.Transaction);
                Assert.Equal(1, Count(other));
            }
        }

        [Fact]
        public void RollbackEndsAllLevelsAndDisposeRollsBack()
        {
            conn.BeginTransaction();
            conn.BeginTransaction();
            Insert(conn, 1, DateTime.Today, "a");
            // One rollback clears every level at once, so the following commit finds no
            // transaction and writes nothing.
            conn.RollbackTransaction();
            Assert.Null(conn.Transaction);
            conn.CommitTransaction();
            Assert.Equal(0, Count(conn));

            // Disposing a connection that has an open transaction rolls it back, so row 2 never
            // appears.
            using (TConnection second = Open())
            {
                second.BeginTransaction();
                Insert(second, 2, DateTime.Today, "b");
            }
            Assert.Equal(0, Count(conn));
        }

        [Fact]
        public void ParamListBindsByNameAndTakesOutputs()
        {
            TParamList list = new TParamList();
            list.Add(new TParam { ParamName = "@Id", DataType = TDataType.Int32, Value = 5 });
            list.Add(new TParam { ParamName = "@Note" });
            // @Skip has AutoBind false and is not bound, so @Total comes third, and @Note, which
            // has no value, is bound as DBNull.
            list.Add(new TParam { ParamName = "@Skip", Value = "x", AutoBind = false });
            list.Add(new TParam { ParamName = "@Total", DataType = TDataType.Decimal, Direction = ParameterDirection.Output });
            SqlCommand command = new SqlCommand();
            TSqlHelper.BindInParams(command, list);
            Assert.Equal(new[] { "@Id", "@Note", "@Total" }, new[] { command.Parameters[0].ParameterName, command.Parameters[1].ParameterName, command.Parameters[2].ParameterName });
            Assert.Equal(DBNull.Value, command.Parameters["@Note"].Value);
            Assert.Equal(SqlDbType.Decimal, command.Parameters["@Total"].SqlDbType);

            // The new @Id value does not reach the list: only the output @Total is copied back.
            // Lookup by name ignores case, and an unknown name gives null.
            command.Parameters["@Id"].Value = 9;
            command.Parameters["@Total"].Value = 12.5m;
            TSqlHelper.BindOutParams(command, list);
            Assert.Equal(12.5m, list["@TOTAL"].Value);
            Assert.Equal(5, list["@id"].Value);
            Assert.Null(list["@Missing"]);
        }
    }
}
