/*
 * Keeps the local model-definition database in step with the remote repository service, getting a
 * fresh service proxy for each operation. Checkout downloads every revision newer than the local
 * FromRevision and replays it into the local tables in one transaction. Init seeds a new remote
 * repository from the local table and field definitions. Commit sends local changes as a new
 * revision and records them locally, and if the local write fails it purges that revision on the
 * service.
 */
namespace Welroren.MDA.Base {
	using System;
	using Welroren.MDA.Utils;

	/// <summary>
	/// 通过WebService获得的简易版本库的定义信息。
	/// </summary>
	public class ModelRepositoryClient :RepositoryServiceBase{
		public ModelRepositoryClient(TConnection Connection ,SoftwareDefine Define) : base(Connection, Define){
		}
		/// <param name="IncludeALl">获取全部数据</param>
		public void Checkout(bool IncludeALl ){
			TableDeltaSet aDelta;
			using (IModeRepository proxy =GetProxy()){
                // The range runs from the local FromRevision up to int.MaxValue, so it takes every
                // newer revision; the proxy is disposed before any local write starts.
                aDelta =proxy.Checkout(Define.Software_ID ,Define.FromRevision,int.MaxValue,IncludeALl );
			}
			try{
                Define.ReloadTable(aDelta);//要先下载
                Connection.BeginTransaction();
				Connection.ExecuteNonQuery("exec tool_FK_Enable '%',0 -- disable foreign key");
				foreach (TableDelta aTableDelta in aDelta.Tables){
                    // Each table delta is applied in two steps: it is written into the repository
                    // table, then projected onto the real table.
                    RepositoryTableDefine aRepositoryTableDefine = Define.GetTable(aTableDelta.TableName, Define.FromRevision);
					Delta2Repository(aRepositoryTableDefine , aTableDelta );
                    Repository2Table(aRepositoryTableDefine, aTableDelta);
				}
                Connection.ExecuteNonQuery("exec tool_FK_Enable '%',1 -- enable foreign key");
                Connection.CommitTransaction();
			}
            catch (Exception anException){
                Connection.RollbackTransaction();
				throw anException;
			}
		}

        public bool Init(int DelevoperID)
        {
			// The lock check runs before the service is contacted.
			CheckSoftwareLocked();
            using (IModeRepository proxy = GetProxy())
            {
				if (Define.Tables.Count == 0)//第一个版本时，创建 repository 时没有额外的版本库的表
				{
					// With xact_abort on, any failing statement rolls back the whole reset. It
					// clears this software's rows in the revision-1 copies of the table and field
					// definitions, then refills them with the definitions of those two tables
					// only, valid from revision 1 to dbo.MaxRevision().
					DBHelper.ExecuteNonQuery(Connection, @"
declare @Software_UID uniqueidentifier
select @Software_UID ={0}
declare @MaxRevision int
select @MaxRevision = dbo.MaxRevision()
set xact_abort on
-- reset
begin tran
  delete Repository_Field_Repository_1 where Table_UID in (select Table_UID from Repository_Table_Repository_1 where Software_UID =@Software_UID)
  delete Repository_Table_Repository_1 where Software_UID =@Software_UID
Insert into Repository_Table_Repository_1(
    FromRevision, Table_UID, ToRevision, IsDeleteRevision, Software_UID, Table_Name, Table_Title, MD5HashCode
    )
    select
    1 as FromRevision, Table_UID, @MaxRevision as ToRevision, 0 as IsDeleteRevision, Software_UID, Table_Name, Table_Title, MD5HashCode
    from Repository_Table
where Table_name in ('Repository_Table','repository_Field')

Insert into Repository_Field_Repository_1(
    FromRevision, Field_UID, ToRevision, IsDeleteRevision, Field_No, Field_Name, Table_UID, FieldType_Code, IsKeyFlag, IsNullable, StoreLen, DecLen, IsNeedSave, CanMerge
    )
    select
    1 as FromRevision, Field_UID, @MaxRevision as ToRevision, 0 as IsDeleteRevision, Field_No, Field_Name, Table_UID, FieldType_Code, IsKeyFlag, IsNullable, StoreLen, DecLen, IsNeedSave, CanMerge
    from Repository_Field a
where a.Table_UID in (select Table_UID from Repository_Table where Table_name in ('Repository_Table','repository_Field'))

commit
",Define.ID );
				}
				DoInit(DelevoperID);
				
                // The initial delta starts at revision 1 and holds only the table and field
                // definitions.
                TableDeltaSet aDelta = new TableDeltaSet(1, int.MaxValue, false);
                Table2Delta(Define.GetTableDefine(), aDelta);
                Table2Delta(Define.GetFieldDefine(), aDelta);


                // The developer id sent to the service comes from the current session.
                bool Result = proxy.Init(Software_ID, AppEnv.Current.Session.Developer_ID, aDelta);

                if (Result)
                {
                    DoInit(DelevoperID);
                    TableDeltaSet Rep_TableDelta = new TableDeltaSet(0, int.MaxValue, false);
                    DefineTable2Delta(Rep_TableDelta,true);
                    RemoveRepository();
                }
                // A false result leaves the effects of the first DoInit in place.
                return Result;
            }
        }
        public bool Commit()
        {
			CheckSoftwareLocked();
            using (IModeRepository proxy = GetProxy())
            {
                int MaxRevision = proxy.GetRevision(Software_ID);
                // The delta spans from the local FromRevision to the newest remote revision.
                TableDeltaSet Rep_TableDelta = new TableDeltaSet(Define.FromRevision, MaxRevision, false);
                DefineTable2Delta(Rep_TableDelta, true);

                foreach (RepositoryTableDefine aTableDefine in Define.Tables)
                {
                    Table2Delta(aTableDefine, Rep_TableDelta);
                }
                // If there are no changes, the method returns true without calling Commit on the
                // service.
                if (Rep_TableDelta.Tables.Count == 0) return true;
                // If the service rejects the commit, the method returns false before any local
                // write.
                if (!proxy.Commit(Software_ID, Rep_TableDelta,AppEnv.Current.Session.Developer_ID)) return false;
                int RevisionChangeLog;
                try
                {
                    Connection.BeginTransaction();
                    RevisionChangeLog = Commit_Begin(AppEnv.Current.Session.Developer_ID, true);
                    foreach (TableDelta aTableDelta in Rep_TableDelta.Tables)
                    {
                        // Tables are looked up by UID at the new revision.
                        RepositoryTableDefine aRepositoryTableDefine = Define.GetTable(aTableDelta.Table_UID , Rep_TableDelta.ToRevision, true);
                        Delta2Repository(aRepositoryTableDefine, aTableDelta);
                    }
                    Commit_End(RevisionChangeLog, true);
                    Connection.CommitTransaction();
                }
                catch (Exception e)
                {
                    Connection.RollbackTransaction();

                    // This removes the revisions from the new one upward on the service, so the
                    // service does not keep a revision that the local database lacks.
                    proxy.Purge(Define.Software_ID, Rep_TableDelta.ToRevision,int.MaxValue);
                    throw e;
                }
                // For example, with MaxRevision 12 this purges revisions 0 through 11.
                Purge(0, MaxRevision - 1);
                return true;
            }
        }
	}
}
