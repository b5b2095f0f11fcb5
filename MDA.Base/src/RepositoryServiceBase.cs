/*
 * Keeps a revision history of a software's definition tables in repository tables, where each
 * stored row version carries FromRevision, ToRevision and IsDeleteRevision and holds for the
 * revisions between the first two. Table2Delta and Repository2Delta read changes into a
 * TableDeltaSet, Delta2Repository and Table2Repository write new versions, and Repository2Table
 * applies a revision to the live table. Commit_Begin locks the software row and advances its
 * revision; Commit_End checks that lock and releases it. Most SQL goes through string.Format
 * first, where doubled braces survive as placeholders that the connection fills from its
 * arguments.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using Welroren.MDA.Utils;
using System.ServiceModel;

#endregion

namespace Welroren.MDA.Base
{
	/// <summary>
	/// The base class of service
	/// </summary>
	public class RepositoryServiceBase
	{
        #region IModeRepository Service interface
        /// <summary>
        /// Fixed endpoint, protocol and service name that GetProxy passes to ProxyBuild.
        /// </summary>
        private const string ServiceURL = "http://localhost:8030";
        private const MDProtocolType type = MDProtocolType.webHttp;
        private const string serviceName = "ModeRepository";

        /// <summary>
        /// Creates a ProxyBuild on each call from the constants above and returns its service
        /// proxy.
        /// </summary>
        public IModeRepository GetProxy()
        {
            var builder = new ProxyBuild<IModeRepository>(ServiceURL, type, serviceName);
            return builder.GetProxyService();
        }

        #endregion 
        #region Member Variables
        private TConnection _conn;
		private SoftwareDefine _define;
		#endregion


		#region Public Members
        /// <summary>
        /// The current connection.
        /// </summary>
        public TConnection Connection
        {
            get { return _conn; }
            private set { _conn = value; }
        }

        /// <summary>
        /// The current software.
        /// </summary>
        public Guid Software_ID
        {
            get { return Define.Software_ID; }
        }

        /// <summary>
        /// The define of the software.
        /// </summary>
        public SoftwareDefine Define
        {
            get { return _define; }
            private set { _define = value; }
        }
		#endregion


		#region Construction
        /// <summary>
        /// Construction with connection and define.
        /// </summary>
        /// <param name="Connection">The connection.</param>
        /// <param name="Define">The define.</param>
        public RepositoryServiceBase(TConnection Connection, SoftwareDefine Define)
		{
			this.Connection = Connection;
			this.Define = Define;
		}

		#endregion


        #region Table2Delta, Repository2Delta and Delta2Repository

        /// <summary>
        /// Load the TableDeltaSet from the Repository table data of one table.
        /// and let TableDeltaSet can applyDelta the table.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="DeltaSet">The DeltySet parameter contains information about "ToRevision FromRevision IncludeAll"
        /// and the return TableDeltaSet value.</param>
        protected void Repository2Delta(RepositoryTableDefine define, TableDeltaSet DeltaSet)
        {
            TableDelta delta = new TableDelta(DeltaSet, define);
            // Table and field lists are filled in now, and the doubled-brace placeholders are
            // filled by ExecuteDataSet with Software_ID, FromRevision, ToRevision and IncludeALl.
            // @PrevRevision is FromRevision minus one, and a ToRevision of 0 becomes
            // dbo.MaxRevision(). Without IncludeALl, the first result holds versions alive at
            // ToRevision that started after PrevRevision: FromRevision 5 and ToRevision 8 select
            // versions starting at 5 to 8 that still hold at 8. With IncludeALl it holds every
            // version starting in that span. The second result lists keys marked deleted.
            string sql = string.Format(
                    @"
-- procedure {0}__Repository2Delta
declare @Software_UID uniqueidentifier,
    @PrevRevision int,
    @ToRevision int , -- I need go to this version
    @IncludeALl bit   -- 1 means I need all update 0: I need just the last one

select @Software_UID ={{0}},@PrevRevision ={{1}}-1,@ToRevision ={{2}}, @IncludeALl = {{3}}


if (@ToRevision=0)
  select @ToRevision = dbo.MaxRevision()

if (@IncludeALl =0)
begin
	select 
    {2}
	from {0} a
	where @ToRevision between FromRevision and ToRevision
	 and FromRevision > @PrevRevision

	select @PrevRevision+1 as FromRevision, @ToRevision as ToRevision, 1 as IsDeleteRevision, b.FromRevision as BaseRevision,
		{1}
	from {0} b
	where @PrevRevision between b.FromRevision and b.ToRevision
		  and b.IsDeleteRevision =1
end
else
begin
	select 
    {2}
	from {0} a
	where FromRevision between @PrevRevision+1 and @ToRevision

	select FromRevision+1 as FromRevision, ToRevision-1 as ToRevision, 1 as IsDeleteRevision, b.FromRevision as BaseRevision,
		{1}
	from {0} b
	where @PrevRevision = b.FromRevision
		  and b.IsDeleteRevision =1
end
", define.RepositoryTable_Name, 
 define.GetKeyFields("b"),
 define.GetFields("a"));


            DataSet ds = Connection.ExecuteDataSet(sql, define.Software_ID, DeltaSet.FromRevision, DeltaSet.ToRevision, DeltaSet.IncludeALl);
            delta.UpdateTable = ds.Tables[0];
            delta.DeleteTable = ds.Tables[1];
            // Clearing detaches both tables from the DataSet; a DataTable can belong to only one
            // DataSet, so this leaves them free for the delta to own.
            ds.Tables.Clear();

            // A table with neither updates nor deletes is not added to the set.
            if (delta.UpdateTable.Rows.Count != 0 || delta.DeleteTable.Rows.Count != 0)
                DeltaSet.Tables.Add(delta);
        }

        /// <summary>
        /// Update the ori table from Repository table.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="table">The table delta, contains the revisions to update between.</param>
        protected void Repository2Table(RepositoryTableDefine define, TableDelta table)
        {
            // In one transaction with xact_abort on, the live table is brought to ToRevision. Keys
            // whose repository versions are marked deleted at revisions PrevRevision+1 to
            // ToRevision-1 are removed. Existing rows take the values of versions alive at
            // ToRevision that started after PrevRevision, and those versions with no live row are
            // inserted.
            string sql = @"
declare @PrevRevision int
declare @ToRevision int

select @PrevRevision ={{0}}-1
select @ToRevision ={{1}}

set xact_abort on
if (@ToRevision=0)
  select @ToRevision = dbo.MaxRevision()

begin tran
 delete a
-- select a.*
 from {0} a inner join {1} b on {2} and b.IsDeleteRevision =1
 where b.FromRevision between @PrevRevision+1 and @ToRevision-1

 update a set
    {3}
-- select a.*
 from {0} a
  inner join {1} b on {2}
 where @ToRevision between b.FromRevision and b.ToRevision
  and b.FromRevision > @PrevRevision

 insert into {0}(
    {4}
  )
 select 
{4}
 from {1} b
 where @ToRevision between b.FromRevision and b.ToRevision
  and b.FromRevision > @PrevRevision
  and not exists (select * from {0} a where {2})
commit
 ";

            string sql2 = string.Format(sql,
                            define.Table_Name, define.RepositoryTable_Name,
                            define.GetJoinFields("a", "b"),
                            define.GetUpdateFields("a", "b"),
                            define.GetFields(""));
            
            // The two remaining placeholders take the set's FromRevision and ToRevision.
            Connection.ExecuteNonQuery(sql2, table.Set.FromRevision, table.Set.ToRevision);
        }

        /// <summary>
        /// Do the table delta into repository tables.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="table">The table delta.</param>
        protected void Delta2Repository(RepositoryTableDefine define, TableDelta table)
        {
            // The repository table must exist before versions are closed or bulk inserted into it.
            CheckRepositoryTable(define);

            int UpdateCount = 0;
            int OverCount = 0;
            int DeleteCount = 0;
            
            // Ends the version of one key that is alive at FromRevision by setting its ToRevision
            // to FromRevision-1 and marking it deleted, then returns the number of rows changed.
            // The key is compared as one column named by KeyFieldNames, and its value comes from
            // the delta row's column of that name.
            string sql = string.Format(
                @"
-- procedure {0}__Delta2Repository_Update
declare @FromRevision int, @ToRevision int
select @FromRevision ={{0}}, @ToRevision ={{1}}

update a
 set a.ToRevision = @FromRevision-1, a.IsDeleteRevision =1
 from {0} a 
where @FromRevision between a.FromRevision and a.ToRevision 
and a.{1} = {{2}}
select @@Rowcount
 ", define.RepositoryTable_Name, define.KeyFieldNames);

            foreach (DataRow row in table.DeleteTable.Rows)
            {
                // DeleteCount grows for each delete row whether or not a version was ended.
                Connection.ExecuteNonQuery(sql, table.Set.FromRevision, table.Set.ToRevision, row[define.KeyFieldNames]); 
                DeleteCount++;
            }

            // An updated record's current revision is ended as a deleted one is, without the delete mark.
            string sqlUpdate = sql.Replace(", a.IsDeleteRevision =1", "");

            foreach (DataRow row in table.UpdateTable.Rows)
            {
                // A row count of 1 means an existing version was ended, counted in OverCount and
                // later written as ModifyRecords; 0 means the key had no live version, counted in
                // UpdateCount and written as AddRecords.
                int count = TConvert.ToInt(Connection.ExecuteScalar(sqlUpdate, table.Set.FromRevision, table.Set.ToRevision, row[define.KeyFieldNames]));
                if (count == 1)
                    OverCount++;
                else
                    UpdateCount++;
            }

            // Runs after the ending updates; inserted earlier, new versions whose range covers
            // FromRevision would match the update's range test and be ended too.
            Connection.BulkInsert(table.UpdateTable, define.RepositoryTable_Name);

            // Add Summary
            if (UpdateCount+OverCount+DeleteCount != 0)
            {
                // The table's summary row that ended at ToRevision is cut back to FromRevision-1
                // before the row for this commit is inserted, so successive summaries of a table
                // do not overlap.
                sql =
                    @"
-- procedure Repository_Summary_Add
declare @Software_UID uniqueidentifier, @Table_UID uniqueidentifier, @FromRevision int, @ToRevision int 
select @Software_UID ={0}, @Table_UID ={1}, @FromRevision ={2}, @ToRevision ={3}

update Repository_Summary
  set ToRevision = @FromRevision -1
  where ToRevision = @ToRevision
   and @Table_UID = Table_UID
  and Software_UID = @Software_UID

declare @AddRecords int, @UpdateRecords int, @DeleteRecords int

select @AddRecords ={4}, @UpdateRecords ={5}, @DeleteRecords ={6}

  Insert into Repository_Summary(
   Software_UID, FromRevision, Table_UID, ToRevision, AddRecords, ModifyRecords, DeleteRecords, IsTable
   )
  select
   @Software_UID as Software_UID,
   @FromRevision as FromRevision,
   @Table_UID as Table_UID,
   @ToRevision as ToRevision,
   @AddRecords as AddRecords,
   @UpdateRecords as ModifyRecords,
   @DeleteRecords as  DeleteRecords,
   0 as IsTable
 ";
                Connection.ExecuteNonQuery(sql, define.Software_ID, define.ID, table.Set.FromRevision, table.Set.ToRevision, UpdateCount, OverCount, DeleteCount);
            }
        }
        #endregion


        #region Table2Delta, Repository2Delta, Table2Repository

        /// <summary>
        /// Load the TableDeltaSet from one table.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="delta">The DeltySet parameter contains information about "ToRevision FromRevision"
        /// and the return TableDeltaSet value</param>
        protected void Table2Delta(RepositoryTableDefine define, TableDeltaSet delta)
        {
            // The comparison query reads the repository table, so it has to exist.
            CheckRepositoryTable(define);

            // Compares the live table with the repository versions alive at FromRevision-1. The
            // first result holds live rows whose key has no such version, plus rows whose compared
            // fields differ from it. The second holds keys of such versions that no longer exist
            // in the live table. All rows are stamped with FromRevision, ToRevision and
            // IsDeleteRevision 0, and with @MaxTimestamp fixed at 0, only live rows with Timestamp
            // above 0 are taken.
            string sql = @"
-- procedure {0}_Table2Delta
declare @Software_UID uniqueidentifier,@FromRevision int, @ToRevision int,  @MaxTimestamp bigint 

select @Software_UID ={{0}},@FromRevision ={{1}}, @ToRevision ={{2}},  @MaxTimestamp =0

if (@ToRevision=0)
  select @ToRevision = dbo.MaxRevision()

declare @PrevRevision int
select @PrevRevision =@FromRevision-1

select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{2}
--into #{0}_Update
from {0} a
where not exists (
select * from {1} b
where {3} and @PrevRevision between b.FromRevision and b.ToRevision
)
and a.Timestamp > @MaxTimestamp
union all
select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{2}
from {0} a inner join {1} b on {3}
where @PrevRevision between b.FromRevision and b.ToRevision
and (
{5}
)
and a.Timestamp > @MaxTimestamp

select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{4}
--into #{0}_Delete
from {1} b
where @PrevRevision between b.FromRevision and b.ToRevision
and not exists (select * from {0} a where {3})

--select * from #mdForm_Update
--select * from #mdForm_Delete
";

            // Arguments 0 to 5 fill table names and field lists from the define; the doubled
            // braces stay for Software_ID, FromRevision and ToRevision.
            string sql1 = string.Format(sql, define.Table_Name, define.RepositoryTable_Name,
                define.GetFields("a"), define.GetJoinFields("a", "b"), define.GetKeyFields("b"), define.GetCompareFields("a", "b"));

            DataSet ds = Connection.ExecuteDataSet(sql1, define.Software_ID, delta.FromRevision, delta.ToRevision);
            TableDelta tableDelta = new TableDelta(delta, define);
            tableDelta.UpdateTable = ds.Tables[0];
            tableDelta.DeleteTable = ds.Tables[1];
            // Detached as in Repository2Delta so that the delta can own the tables.
            ds.Tables.Clear();

            if (tableDelta.UpdateTable.Rows.Count != 0 || tableDelta.DeleteTable.Rows.Count != 0)
            {
                delta.Tables.Add(tableDelta);
            }
        }

        /// <summary>
        /// load the delta from the table to the repository.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="delta">The Table Delta, contains the fromRevision, ToRevision.</param>
        protected void Table2Repository(RepositoryTableDefine define, TableDeltaSet delta)
        {
            CheckRepositoryTable(define);

            // Runs the comparison of Table2Delta on the server into temporary tables and applies
            // it in one transaction. Changed and new rows are inserted as versions starting at
            // FromRevision, versions of vanished keys are ended at FromRevision-1 and marked
            // deleted, and older versions of changed keys are ended at FromRevision-1. The
            // a.FromRevision < @FromRevision test keeps the versions just inserted from being
            // ended. The new-or-changed test here uses versions alive at FromRevision, while
            // deletions use FromRevision-1.
            string SQL =
                    @"
-- procedure {0}__Table2Repository 
declare @Software_UID uniqueidentifier,@FromRevision int, @ToRevision int,  
@Table_UID uniqueidentifier, @MaxTimestamp bigint  

select @Software_UID ={{0}},@FromRevision ={{1}}, @ToRevision ={{2}}, @Table_UID ={{3}}, @MaxTimestamp =0
set xact_abort on

if (@ToRevision=0)
  select @ToRevision = dbo.MaxRevision()

declare @PrevRevision int
select @PrevRevision =@FromRevision-1

select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{2}
into #{0}_Update
from {0} a
where not exists (
select * from {1} b
where {3} and @FromRevision between b.FromRevision and b.ToRevision
)
and a.Timestamp > @MaxTimestamp
union all
select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{2}
from {0} a inner join {1} b on {3}
where @FromRevision between b.FromRevision and b.ToRevision
and (
{5}
)
and a.Timestamp > @MaxTimestamp

select @FromRevision as FromRevision, @ToRevision as ToRevision, 0 as IsDeleteRevision,
{4}
into #{0}_Delete
from {1} b
where @PrevRevision between b.FromRevision and b.ToRevision
and not exists (select * from {0} a where {3})

declare @AddRecords int, @UpdateRecords int, @DeleteRecords int

begin transaction
insert into {1}
(
	FromRevision, 
	ToRevision, 
	IsDeleteRevision,
{6}
)
select
	FromRevision, 
	ToRevision, 
	IsDeleteRevision,
{6}
from #{0}_Update a
select @AddRecords =@@rowcount

update a
 set a.ToRevision = @FromRevision-1, a.IsDeleteRevision =1
 from {1} a inner join #{0}_Delete b on {3}
where @FromRevision between a.FromRevision and a.ToRevision 
select @DeleteRecords = @@rowcount

update a
 set a.ToRevision = @FromRevision-1
 from {1} a inner join #{0}_Update b on {3}
where @FromRevision between a.FromRevision and a.ToRevision 
and a.FromRevision < @FromRevision
select @UpdateRecords =@@rowcount



select @AddRecords =@AddRecords - @UpdateRecords

update Repository_Summary
  set ToRevision = @FromRevision -1
  where ToRevision = @ToRevision
   and @Table_UID = Table_UID
  and Software_UID = @Software_UID


  Insert into Repository_Summary(
   Software_UID, FromRevision, Table_UID, ToRevision, AddRecords, ModifyRecords, DeleteRecords, IsTable
   )
  select
   @Software_UID as Software_UID,
   @FromRevision as FromRevision,
   @Table_UID as Table_UID,
   @ToRevision as ToRevision,
   @AddRecords as AddRecords,
   @UpdateRecords as ModifyRecords,
   @DeleteRecords as  DeleteRecords,
   0 as IsTable
commit
";
            // Argument 6 is the plain field list for the insert. AddRecords is rows inserted minus
            // versions ended, so 5 inserted with 2 replacing older versions gives 3 added and 2
            // modified.
            string sql1 = string.Format(SQL,
                define.Table_Name, define.RepositoryTable_Name,
                define.GetFields("a"), define.GetJoinFields("a", "b"), define.GetKeyFields("b"), define.GetCompareFields("a", "b"),
                define.GetFields(""));

            // The batch runs with Software_ID, FromRevision, ToRevision and the table's ID as
            // @Table_UID.
            DataSet ds = Connection.ExecuteDataSet(sql1, define.Software_ID, delta.FromRevision, delta.ToRevision, define.ID);
        }

        /// <summary>
        /// Check the repository table exists, if not, create new.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        private void CheckRepositoryTable(RepositoryTableDefine define)
        {
            // Existence is checked by name only, so a table already under that name is kept as it
            // is.
            if (!Connection.TableExists(define.RepositoryTable_Name))
            {
                CreateTable(Connection, define);
            }
        }
        #endregion


        #region Purge

        /// <summary>
        /// Purge repository on one table.
        /// </summary>
        /// <param name="define">The define of the table.</param>
        /// <param name="FromRevision">The start revision</param>
        /// <param name="ToRevision">The end revision</param>
        protected void Purge(RepositoryTableDefine define, int FromRevision, int ToRevision)
        {

            // Squeezes the history between FromRevision and ToRevision into one step. Versions
            // that start after FromRevision and end before ToRevision+1 are deleted. Versions
            // alive at FromRevision that end inside the span are extended to ToRevision. When
            // FromRevision is above 0, versions alive at ToRevision+1 that started inside the span
            // are moved to start at ToRevision, or at ToRevision+1 when they are still open at
            // dbo.MaxRevision(). The last two updates reset IsDeleteRevision on versions ending at
            // ToRevision, each only where the flag changes.
            string sql = string.Format(
                @"
-- procedure {2}__Purge
declare @Software_UID uniqueidentifier,@FromRevision int, @ToRevision int
select @Software_UID ={{0}} ,@FromRevision ={{1}}, @ToRevision ={{2}}
set xact_abort on
declare @NextVersion int
select @NextVersion = @ToRevision+1
declare @MaxRevision int
select @MaxRevision =dbo.MaxRevision()

begin tran
	-- delete change inside
	delete {0}
	where FromRevision > @FromRevision  and ToRevision < @NextVersion

	-- move ToRevision to next if
	update {0}
		set ToRevision = @NextVersion-1
	where @FromRevision between FromRevision and ToRevision
		and ToRevision <@NextVersion-1

	-- if @FromRevision = -1 then
	if @FromRevision >0
	begin
		update {0}
			set FromRevision = @NextVersion-1
		where @NextVersion between FromRevision and ToRevision
			and FromRevision between @FromRevision+1 and @NextVersion-1
			and ToRevision <> @MaxRevision

		-- Move FromR to Next
		update {0}
			set FromRevision = @NextVersion
		where @NextVersion between FromRevision and ToRevision
			and FromRevision between @FromRevision+1 and @NextVersion-1
			and ToRevision = @MaxRevision
	end

	update a
		set IsDeleteRevision = 1
	from {0} a
	where not exists(select * from {0} b
		where {1}
		 and b.FromRevision = a.ToRevision-1)
		and IsDeleteRevision <> 1
		and ToRevision = @NextVersion-1

	update a
		set IsDeleteRevision = 0
	from {0} a
	where exists(select * from {0} b
		where {1}
		 and b.FromRevision = a.ToRevision-1)
		and IsDeleteRevision <> 0
		and ToRevision = @NextVersion-1
commit
",define.RepositoryTable_Name, define.GetJoinFields("a","b"),define.Table_Name);

            // Software_ID, FromRevision and ToRevision fill the doubled-brace placeholders.
            Connection.ExecuteNonQuery(sql,Software_ID, FromRevision, ToRevision);
        }

        /// <summary>
        /// Purge all repository tables.
        /// </summary>
        /// <param name="FromRevision">The start revision</param>
        /// <param name="ToRevision">The end revision</param>
        public void Purge(int FromRevision, int ToRevision)
        {
            // A locked software row stops the purge before any table is touched.
            CheckSoftwareLocked();

            try
            {
                // One connection transaction spans every table, so a failure in any one rolls back
                // the purge of all of them.
                Connection.BeginTransaction();
                foreach (RepositoryTableDefine define in Define.Tables)
                {
                    Purge(define, FromRevision, ToRevision);
                }
                Connection.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The exception is thrown again after the rollback, so callers still see the
                // failure.
                Connection.RollbackTransaction();
                throw ex;
            }
        }

        #endregion


        #region Software Operate

        /// <summary>
        /// Check the software if locked, if so, raise an excepiton.
        /// </summary>
        public void CheckSoftwareLocked()
        {
            // An IsLocked value that converts to true raises MDAException, with the software
            // define as the message argument.
            if (TConvert.ToBoolean(Connection.ExecuteScalar(
                "select IsLocked from mdSoftware where Software_UID = {0}",
                Software_ID)) == true)
                throw new MDAException("The software {0} is locked, These may because another user is updating or crashed, Please use clear it is it is not ok.",
                    Define);
        }

        /// <summary>
        /// Get the current revision of the software.
        /// </summary>
        /// <returns>Revision</returns>
        public int GetRevision()
        {
            // Reads mdSoftware.ToRevision, the value that Commit_Begin advances.
            return TConvert.ToInt(Connection.ExecuteScalar(
                "select ToRevision from mdSoftware where Software_UID = {0}",
                Software_ID));
        } 
        #endregion


        #region Create table
        /// <summary>
        /// Create the repository table using their define.
        /// </summary>
        /// <param name="conn">The connection to be used, could be no transaction.</param>
        /// <param name="define">The define of the table.</param>
        public static void CreateTable(TConnection conn, RepositoryTableDefine define)
        {
            // Builds the CREATE TABLE text with the connection's type mapping and runs it without
            // checking for an existing table; CheckRepositoryTable does that check.
            string sql = CreateSQL(conn, define);

            conn.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// SQL statement to create repository table.
        /// </summary>
        /// <param name="conn">The connetion used.</param>
        /// <param name="define">The table define.</param>
        /// <returns>SQl string.</returns>
        private static string CreateSQL(TConnection conn, RepositoryTableDefine define)
        {
            // The primary key starts with FromRevision so one key can hold a row per revision; for
            // a key field Form_ID the key is (FromRevision, Form_ID).
            List<string> IndexField = new List<string>(2);
            List<string> fields = new List<string>(define.Fields.Count+3);
            // The three revision columns come first, then key fields, then the other stored
            // fields.
            fields.Add("FromRevision  int NOT NULL");
            fields.Add("ToRevision  int NOT NULL");
            fields.Add("IsDeleteRevision  bit NOT NULL");
            IndexField.Add("FromRevision");
            foreach (RepositoryFieldDefine item in define.Fields)
            {
                // Key fields are stored and indexed whatever their IsNeedSave flag is.
                if (item.IsKeyFlag)
                {
                    IndexField.Add(item.Field_Name);
                    fields.Add(GetFieldSQL(conn, item));
                }
            }
            foreach (RepositoryFieldDefine item in define.Fields)
            {
                // Non-key fields are stored only when IsNeedSave is set.
                if (!item.IsKeyFlag && item.IsNeedSave)
                {
                    fields.Add(GetFieldSQL(conn, item));
                }
            }
            return string.Format(
@"CREATE TABLE {0} (
{1}
PRIMARY KEY ({2})
)
",
                define.RepositoryTable_Name, TStringHelper.Merge(fields, ",\n\r"), TStringHelper.Merge(IndexField, ',')
                );
        }

        /// <summary>
        /// Get the sql of one field.
        /// </summary>
        /// <param name="conn">The connetion used</param>
        /// <param name="item">The field define</param>
        /// <returns>SQL string.</returns>
        private static string GetFieldSQL(TConnection conn, RepositoryFieldDefine item)
        {
            // The column type comes from the connection's mapping of the field's type code,
            // storage length and decimal length.
            string decl = conn.GetSQLDefine(item.FieldType_Code, item.StoreLen, item.DecLen);
            return string.Format("{0} {1} {2}", item.Field_Name, decl, item.IsNullable ? "null" : "not null");
        }
        #endregion


        #region Commit Operate

        /// <summary>
        /// The end operator of commit.
        /// </summary>
        /// <param name="NextRevision">The revision client done.</param>
        /// <param name="IsClient">If is true then will do some more work than false</param>
        protected void Commit_End(int NextRevision, bool IsClient)
        {
            // In one transaction, raises an error and rolls back unless the software row is locked
            // with ToRevision equal to NextRevision, the state Commit_Begin leaves and the value
            // it returns. Otherwise it marks the Repository_Revision row starting at NextRevision
            // as completed with the current time and clears IsLocked. After Commit_Begin moves
            // ToRevision from 7 to 8, only Commit_End(8) succeeds.
            Connection.ExecuteNonQuery(
                @"
-- procedure Repository_Commit_End
declare @Software_UID uniqueidentifier, @NextRevision int

select  @Software_UID ={0}, @NextRevision ={1}
set xact_abort on

begin tran
	if not exists(select * from mdSoftware a
	where Software_UID = @Software_UID
	and ToRevision = @NextRevision
	and a.IsLocked = 1)
	begin
		declare @ss nvarchar(48)
		select @ss = cast(@Software_UID as nvarchar(48))
		raiserror(N'Argument Error: product ID %s error or r%d is not the last revision',16,1,@ss,@NextRevision )
		rollback tran
		return
	end
	declare @LastRevision int, @FromRevision int, @MaxRevision int
	select @LastRevision =ToRevision , @FromRevision = ToRevision+1, @MaxRevision =dbo.MaxRevision()
	from mdSoftware
	where Software_UID = @Software_UID

	update Repository_Revision
	set FromTime = getdate(), IsCompleted = 1
	where FromRevision = @NextRevision
	and Software_UID = @Software_UID

	-- UnLock Product
	update a set IsLocked =0
	from mdSoftware a
	where Software_UID = @Software_UID
commit
",
            Define.Software_ID, NextRevision);
        }

        /// <summary>
        /// The begin operation of a commit, will do many things.
        /// </summary>
        /// <param name="UserID">The ID of the user which client uses.</param>
        /// <param name="IsClient">If this is true return value is 0 means error.
        /// everything is ok if return not 0.</param>
        /// <returns>If client is true then could end by the return value which
        /// is the next revision, if IsClient is false then return value will be
        /// greater than 0 but not the Revision Parameter, so caller must use it by Commit_End</returns>
        protected int Commit_Begin(int UserID, bool IsClient)
        {
            // Returns -1 when the software is already locked. Otherwise, in one transaction, it
            // adds one to ToRevision and sets IsLocked, but only if the row is still unlocked and
            // still at the revision read before; if another caller got there first, no row changes
            // and -1 is returned. It then ends the open Repository_Revision row at the old
            // revision and inserts a new open, incomplete row starting at the new one, one
            // millisecond later. The new revision is returned, for example 8 when ToRevision was
            // 7.
            int ret = TConvert.ToInt(Connection.ExecuteScalar(
                @"
-- procedure Repository_Commit_Begin
declare @Software_UID uniqueidentifier,@User_ID int, @NextRevision int

select @Software_UID ={0},@User_ID ={1}
set xact_abort on

if exists(select * from mdSoftware where Software_UID = @Software_UID and IsLocked =1)
begin
    select -1
    return 
end

declare @LastRevision int, @FromRevision int, @MaxRevision int
select @LastRevision =ToRevision , @FromRevision = ToRevision+1, @MaxRevision =dbo.MaxRevision()
from mdSoftware
where Software_UID = @Software_UID

begin tran
	update a set ToRevision = ToRevision+1, IsLocked =1
	from mdSoftware a
	where Software_UID = @Software_UID
	and isnull(IsLocked, 0) = 0
	and ToRevision = @LastRevision

	if @@rowcount = 0
	begin
		rollback tran
		select -1
		return
	end

	update Repository_Revision
	set ToRevision = @LastRevision, ToTime = getdate()
	where ToRevision = @MaxRevision
	and Software_UID = @Software_UID

	Insert into Repository_Revision(
		Software_UID, FromRevision, ToRevision, RevisionType, Create_UserID, IsCompleted, FromTime, ToTime
		)
		select
		@Software_UID as Software_UID, @FromRevision as FromRevision, @MaxRevision as ToRevision,
	1 as RevisionType, @User_ID as Create_UserID, 0 as IsCompleted, Dateadd(millisecond,1,getdate()) as FromTime, dbo.MaxDateTime() as ToTime

commit
select @FromRevision
",
                Define.Software_ID, UserID)
                );
            return ret;
        }
        /// <summary>
        /// Do init the software to first state
        /// </summary>
        /// <param name="DeveloperID">The developer doing this.</param>
        protected void DoInit(int DeveloperID)
        {
            
            // The two define table IDs are quoted and joined into a literal list for the SQL IN
            // clauses, which keep those tables' rows.
            string TableUIDs = string.Format("'{0}','{1}'",SoftwareDefine.TableDefineID, SoftwareDefine.FieldDefineID);
            

            // Resets the software to its first state in one transaction. Repository rows of every
            // other table of this software are deleted from the table and field repositories. The
            // mdSoftware row is set to FromRevision 1 and ToRevision 2, unlocked, with the
            // developer as creator and modifier. The revision and summary history is replaced by a
            // single completed revision row starting at 1 and open until dbo.MaxRevision().
            string sql = string.Format( @"
-- procedure Repository_Init_Client 
declare @Software_UID uniqueidentifier, @developerID int
select @Software_UID ={{0}},@developerID = {{1}}
declare @MaxRevision int
select @MaxRevision = dbo.MaxRevision()
set xact_abort on
begin tran
  delete Repository_Field_Repository_1 where Table_UID not in ({0}) and Table_UID in (select Table_UID from Repository_Table_Repository_1 where Software_UID =@Software_UID)
  delete Repository_Table_Repository_1 where Table_UID not in ({0}) and Software_UID =@Software_UID

update a set
  FromRevision =1,
  ToRevision =2,
  IsLocked =0,
  Create_UserID =@developerID,
  Create_Time = getdate(),
  Modified_UserID =@developerID
 from mdSoftware a
 where Software_UID = @Software_UID

delete Repository_Revision where Software_UID = @Software_UID
delete Repository_Summary where Software_UID = @Software_UID
Insert into Repository_Revision(
    Software_UID, FromRevision, ToRevision, RevisionType, Create_UserID, IsCompleted, FromTime, ToTime
    )
    select
    @Software_UID as Software_UID, 1 as FromRevision, @MaxRevision as ToRevision, 
	0 as RevisionType, @developerID as Create_UserID, 1 as IsCompleted, getdate() as FromTime, null as ToTime
commit
", TableUIDs);

            // Software_ID and DeveloperID fill the doubled-brace placeholders; the ID list was
            // already formatted into the text above.
            Connection.ExecuteNonQuery(sql,Software_ID, DeveloperID);
        }

        /// <summary>
        /// Remove all repository tables
        /// </summary>
        protected void RemoveRepository()
        {
            foreach (RepositoryTableDefine define in Define.Tables)
            {
                // The table and field define tables are skipped, as DoInit also keeps their rows.
                if (define.ID == SoftwareDefine.TableDefineID || define.ID == SoftwareDefine.FieldDefineID)
                    continue;
                // Tables that were never created are skipped.
                if (Connection.TableExists(define.RepositoryTable_Name))
                    Connection.ExecuteNonQuery(string.Format("drop table {0}", define.RepositoryTable_Name));
            }
        }

        /// <summary>
        /// Load table define delta from table or repository table.
        /// </summary>
        /// <param name="set">The set the delta save to.</param>
        /// <param name="IsFromTable">If true the source is table, else the repository table.</param>
        protected void DefineTable2Delta(TableDeltaSet set, bool IsFromTable)
        {
            // Table definitions are read before field definitions in both branches.
            if (IsFromTable)
            {
                Table2Delta(Define.GetTableDefine(), set);
                Table2Delta(Define.GetFieldDefine(), set);
            }
            else
            {
                Repository2Delta(Define.GetTableDefine(), set);
                Repository2Delta(Define.GetFieldDefine(), set);
            }
            // Runs after both define tables are read, so ReloadTable gets table and field changes
            // together.
            Define.ReloadTable(set);
        } 
        #endregion

	}
}
