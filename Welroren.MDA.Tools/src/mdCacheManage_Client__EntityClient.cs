/*
 * Binds the cache-management entity client to MemCacheService. The functions GetCacheInfo,
 * RemoveAllCache and RemoveSelected run only on the client, and they reload, clear or trim the
 * owner's main table and the cache. The table mdCacheManage_Item gets two handlers. On fetch, its
 * rows come from the cache listing and not from a normal query. On update, entries whose rows were
 * deleted are removed from the cache. Both table handlers set IsDone to end the plugin chain.
 */
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;


namespace Welroren.MDA.Tools 
{
    public class mdCacheManage_Client__EntityClient : PluginSocket_MDEntityClient
    {
		
		//该插件的承载者：缓存管理
        public override string HostName
        {
            get { return "mdCacheManage_Client"; }
        }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient aFunc = null;

			// GetCacheInfo.
			aFunc = sender.Funcs["GetCacheInfo"];
			if (aFunc != null)
			{
				FuncClientExecutor aPlugin = new FuncClientExecutor(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.RunExpr = new EventExpr<bool,FunctionContext>(LoadClientCache,"");
				aPlugin.Options = FuncExecutorOption.OnlyClient;
				aFunc.AddPlugin(1,aPlugin);
			}

			// RemoveAllCache.
			aFunc = sender.Funcs["RemoveAllCache"];
			if (aFunc != null)
			{
				FuncClientExecutor aPlugin = new FuncClientExecutor(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.RunExpr = new EventExpr<bool,FunctionContext>(ClearAllCache,"");
				aPlugin.Options = FuncExecutorOption.OnlyClient;
				aFunc.AddPlugin(1,aPlugin);
			}

			// RemoveSelected.
			aFunc = sender.Funcs["RemoveSelected"];
			if (aFunc != null)
			{
				FuncClientExecutor aPlugin = new FuncClientExecutor(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.RunExpr = new EventExpr<bool,FunctionContext>(RemoveSelectedCache,"");
				aPlugin.Options = FuncExecutorOption.OnlyClient;
				aFunc.AddPlugin(1,aPlugin);
			}

			MDTable aTable = null;
			// The same table is looked up twice. The fetch handler is put in slot 1 and the update
			// handler in slot 2.
			aTable = sender.GetTable("mdCacheManage_Item");
			if (aTable != null)
			{
				MDTableEventPlugin aPlugin = new MDTableEventPlugin(aTable);
				aPlugin.Owner = aTable;
				aPlugin.Event = new EventExpr<bool,object>(FetchServerCache,"");
				aPlugin.EventType = MDTableEventType.EntityFetched;
				aTable.AddPlugin(1,aPlugin);
			}

			aTable = sender.GetTable("mdCacheManage_Item");
			if (aTable != null)
			{
				MDTableEventPlugin aPlugin = new MDTableEventPlugin(aTable);
				aPlugin.Owner = aTable;
				aPlugin.Event = new EventExpr<bool,object>(UpdateCacheItems,"");
				aPlugin.EventType = MDTableEventType.EntityUpdate;
				aTable.AddPlugin(2,aPlugin);
			}

        }
		
		
		/// <summary>
		/// Every column of the owner's main table is filled from the column with the same name in
		/// the cache listing. If the listing lacks one of those columns, the DataRow indexer
		/// throws.
		/// </summary>
		private bool LoadClientCache(object sender, FunctionContext e)
		{
//! //6.12.8.缓存服务.6:获取客户端缓存
MDEntityClient aEntity = sender as MDEntityClient;
DataTable aTable = MemCacheService.GetObject();
this.Owner.MTable.Clear();
foreach(DataRow aObjRow in aTable.Rows)
{
	DataRow aRow = this.Owner.MTable.NewRow(true);
	foreach(DataColumn aObjCol in this.Owner.MTable.Columns)
		aRow[aObjCol.ColumnName] = aObjRow[aObjCol.ColumnName];

	this.Owner.MTable.Rows.Add(aRow);
}
// AcceptChanges marks the copied rows as unchanged, so they are not treated as pending inserts
// before Open runs.
this.Owner.MTable.AcceptChanges();

//! //6.3.1.触发执行插件.5:回调函数实现
this.Owner.Open();

// 4.返回 false, 不继续执行客户端, 继续执行企业服务器.本事件结束
return false;		}
		
		private bool ClearAllCache(object sender, FunctionContext e)
		{
//! //6.12.8.缓存服务.3:清理客户端缓存
MemCacheService.RemoveAll();

//! //6.3.1.触发执行插件.5:回调函数实现
this.Owner.MTable.Clear();

// 4.返回 false, 不继续执行客户端, 继续执行企业服务器.本事件结束
return false;
		}
		
		/// <summary>
		/// The key removed is the CacheName of the current record. The handler returns true, unlike
		/// the other two functions.
		/// </summary>
		private bool RemoveSelectedCache(object sender, FunctionContext e)
		{
// 1.缺省默认取得当前记录
RecEventContext aRec = this.Owner.CurrentRecord(true);

//! //6.12.8.缓存服务.4:清理某个服务器缓存
MemCacheService.RemoveObject(aRec.Row["CacheName"].ToString());
return true; // 当做存储过程执行
		}
		
		private bool FetchServerCache(object sender, object e)
		{
			//! //6.11.4.单向缓存.8:获得服务器缓存
			EntityFetchContext ctx = e as EntityFetchContext;
			// The listing is renamed to the owner's table name so that the result DataSet holds it
			// under the name the client expects.
			DataTable aTable = MemCacheService.GetObject();
			aTable.TableName = this.Owner.MTable.TableName;
			aTable.AcceptChanges();			// 必须（客户以该条件判断缓存不存在或已经被更改）
			DataSet aSet = new DataSet("aSet");
			aSet.Tables.Add(aTable);
			ctx.ResultDataSet = aSet;

			// 返回真值，则终止链式执行
			ctx.IsDone = true;
			return false;
		}
		
		/// <summary>
		/// Only the rows in the delta table with the owner's table name are checked. Other row
		/// states are ignored.
		/// </summary>
		private bool UpdateCacheItems(object sender, object e)
		{
			EntityUpdateContext ctx = e as EntityUpdateContext;
			string aTableName = this.Owner.MTable.TableName;

			//! //6.11.6.单向缓存更新.2:删除记录
			foreach(DataRow aRow in ctx.Delta.Tables[aTableName].Rows)
			{
				// A deleted row has no current values, so CacheName is read from the Original
				// version.
				if (aRow.RowState == DataRowState.Deleted)
					MemCacheService.RemoveObject(TConvert.ToString(aRow["CacheName",DataRowVersion.Original]));
			}

			// 所有工作，终止后续的插件链
			ctx.IsDone = true;
			return false;		}
		
    }
	
	/// <summary>
	/// The factory returns a new socket on each call and does not use the host.
	/// </summary>
	public class F__281061 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdCacheManage_Client__EntityClient();
		}
	}
}
