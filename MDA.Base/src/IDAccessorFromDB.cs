/*
 * Reserves blocks of IDs by running the stored procedure mymda_ID_Get on the connection for DBID.
 * A server-side subclass checks the caller's session first and then uses the same path.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public class IDAccessorFromDB : IIDAccessor
	{
		#region IIDAccessor 成员

		public int Fetch(int SectionID,int nums, int DBID)
		{
			using (TConnection conn = ConnectionService.GetConnection(DBID))
			{
				// The output parameter @NextId is selected so that ExecuteScalar can return it,
				// and the connection is disposed when the using block ends.
				return TConvert.ToInt(DBHelper.ExecuteScalar(conn, "declare @NextId int;exec mymda_ID_Get {0},{1}, @NextId output;Select @NextId", SectionID, nums));
			}
		}

		#endregion
	}

	public class IDFetcherServer : IDAccessorFromDB, IIDFetcher, IDisposable
	{
		public int Fetch(Guid SessionID, int SectionID, int nums, int DBID)
		{
			//检查客户端来的SessionID合法性
			SessionService.CheckSession(SessionID);
			// Runs only if CheckSession returns without throwing.
			return base.Fetch(SectionID, nums, DBID);
		}

		#region IDisposable 成员

		public void Dispose()
		{
		}

		#endregion
	}
}
