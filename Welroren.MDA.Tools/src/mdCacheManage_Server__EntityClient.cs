/*
 * Attaches client-side handlers to two server functions of the cache management entity. Fetching
 * cache info refills the entity's main table from a returned DataTable, and removing all cache
 * empties that table. OnLoadPlugins wires each handler through a FuncClientExecutor, and the
 * factory at the end creates this socket for its host.
 */
using System.Data;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
	public class mdCacheManage_Server__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName { get {return @"mdCacheManage_Server";} }
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region
			MDFunctionClient func = null;
			// A null lookup skips only that registration, so the RemoveAllCache hookup below still
			// runs on its own.
			func = sender.Funcs[@"GetCacheInfo",true];
			if(func != null)
			{
				if(true)
				{
					FuncClientExecutor plugin = new FuncClientExecutor(func);
					plugin.Owner = func;
					plugin.RunExpr = new EventExpr<bool,FunctionContext>(__DD281325,@"CacheTable");		
					plugin.Options = FuncExecutorOption.BeforeExecute|FuncExecutorOption.AfterExecute;
					func.AddPlugin(2,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			func = sender.Funcs[@"RemoveAllCache",true];
			if(func != null)
			{
				if(true)
				{
					FuncClientExecutor plugin = new FuncClientExecutor(func);
					plugin.Owner = func;
					plugin.RunExpr = new EventExpr<bool,FunctionContext>(__DD281357,@"");		
					plugin.Options = FuncExecutorOption.BeforeExecute|FuncExecutorOption.AfterExecute;
					func.AddPlugin(2,plugin,PluginSocketReplaceCode.DevelopKeep);
				}
			}
			#endregion
		}
		#region Event Expr Instance Method

		/// <summary>
		/// Mirrors the CacheTable parameter into MTable. MTable is cleared first so no stale rows
		/// remain, then each source row is copied by MTable's column names. The source must carry
		/// every such column or the DataRow indexer throws, while extra source columns are simply
		/// dropped.
		/// </summary>
		private bool __DD281325(object sender,FunctionContext e) // CacheTable 
		{ 
		
			
			MDEntityClient entity = sender as MDEntityClient;
			DataTable cacheInfoTable = e[@"CacheTable"].Value as DataTable;
			
			Owner.MTable.Clear();
			foreach(DataRow rCacheInfo in cacheInfoTable.Rows)
			{
				DataRow row = Owner.MTable.NewRow(true);
				foreach(DataColumn column in Owner.MTable.Columns)
				{
					row[column.ColumnName] = rCacheInfo[column.ColumnName];
				}
				Owner.MTable.Rows.Add(row);
			}
			// Marks the copied rows as unchanged so they are not held as pending inserts.
			Owner.MTable.AcceptChanges();
			
			Owner.Open();
			
			return false;
		}
		private bool __DD281357(object sender,FunctionContext e)
		{ 
			Owner.MTable.Clear();
			return false;
		}
		#endregion

		
	}
}
namespace Welroren.MDA.Tools
{
	public class F__281257 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			// Returns a new socket on every call and does not read host.
			return new mdCacheManage_Server__EntityClient();
		}
	}
}
