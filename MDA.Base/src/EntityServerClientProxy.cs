/*
 * Acts as the client side of an entity server: each public call forwards one request to a remote
 * IEntityPortal service and blocks until the answer comes back. Every call builds a new portal
 * proxy and disposes it when the call ends. It wraps a private Do* method in a matching delegate
 * and starts it with BeginInvoke, passing the current session ID and the entity name from Define.
 * It then waits on the shared AsynExecService handler while a progress message is shown, and
 * collects the result with EndInvoke. Define must be set before any remote call, because every
 * call reads Define.Entity_Name and Define.Title.
 */
using System;
using Welroren.MDA.Utils;
using System.Data;




namespace Welroren.MDA.Base
{
    [System.Runtime.Serialization.KnownType(typeof(MDEntityClient))]
    [System.Runtime.Serialization.KnownType(typeof(TParam))]
    public class EntityServerClientProxy : IEntityServer, IDisposable
    {


        /// <summary>
        /// Backing field for Define. It stays null after the parameterless constructor until
        /// SetDefine is called.
        /// </summary>
        private EntityDefine define;

        /// <summary>
        /// Builds a fresh proxy to the "EntityPortal" service on every call, so no connection is
        /// kept between calls. Callers own the proxy and dispose it through their using block.
        /// </summary>
        private IEntityPortal GetProxy()
        {
            return new ProxyBuild<IEntityPortal>("EntityPortal").GetProxyService();
        }

        public EntityDefine Define
        {
            get { return  define; }
            private set {  define = value; }
        }

        /// <summary>
        /// Each delegate has exactly the parameters of its Do* method so that BeginInvoke can run
        /// the portal call on a thread-pool thread while the caller waits. BeginInvoke adds a
        /// callback and a state argument to these parameters.
        /// </summary>
        private delegate int Delegate_GetCount(IEntityPortal Proxy, Guid SessionID, string EntityName, string tableName, TWhereInfo e);
        private int DoGetCount(IEntityPortal  Proxy,Guid SessionID,
             string EntityName,   string tableName,TWhereInfo e)
        {
            return Proxy.GetCount(SessionID, EntityName, tableName, e);
        }

        private delegate ParamContextData Delegate_FetchData(IEntityPortal Proxy, Guid SessionID,
          string EntityName, string tableName, ParamContextData e);
        private ParamContextData DoFetchData(IEntityPortal Proxy, Guid SessionID,
          string EntityName, string tableName, ParamContextData e)
        {
            return Proxy.FetchData(SessionID, EntityName, tableName, e);
        }


        private delegate DataSet Delegate_FetchDataByWhere(IEntityPortal Proxy, Guid SessionID, string EntityName, string tableName, string SelectFields, TWhereInfo queryInfo);
        private DataSet DoFetchDataByWhere(IEntityPortal Proxy, Guid SessionID, string EntityName, string tableName, string SelectFields, TWhereInfo queryInfo)
        {
            return Proxy.FetchDataByWhere(SessionID, EntityName, tableName, SelectFields, queryInfo);
        }




        private delegate ParamContextData Delegate_ApplyUpdate(IEntityPortal Proxy, Guid SessionID,
            string EntityName, 

      
            ParamContextData e);
        /// <summary>
        /// Unlike the other portal calls, an update carries no table name. The whole change set
        /// travels inside the ParamContextData.
        /// </summary>
        private ParamContextData DoApplyUpdate(IEntityPortal Proxy, Guid SessionID,
            string EntityName,  ParamContextData e)
        {
            return Proxy.ApplyUpdate(SessionID, EntityName, e);
        }


        private delegate RecordRefreshInfo Delegate_FetchRefreshInfo(IEntityPortal Proxy, Guid guid,
            string EntityName, string tableName, TWhereInfo where);

        private RecordRefreshInfo DoFetchRefreshInfo(IEntityPortal Proxy, Guid guid,
            string EntityName, string tableName, TWhereInfo @where)
        {
            return Proxy.FetchRefreshInfo(guid, EntityName, tableName, @where);
        }




        private delegate ParamContextData Delegate_ExecuteFunc(IEntityPortal Proxy, Guid SessionID, 
            string EntityName, int FuncID,
          ParamContextData Params);
        private ParamContextData DoExecuteFunc(IEntityPortal Proxy, Guid SessionID,
            string EntityName, int FuncID,
            ParamContextData Params)
        {
            return Proxy.ExecuteFunc(SessionID, EntityName, FuncID, Params);
        }




        /// <summary>
        /// Leaves Define null. Any IEntityServer method called before SetDefine fails when it reads
        /// Define.Entity_Name.
        /// </summary>
        public EntityServerClientProxy()
        {
        }

        internal void SetDefine(EntityDefine Define)
        {
            this.Define = Define;
        }

        public EntityServerClientProxy(EntityDefine Define)
        {
            this.Define = Define;
        }
        #region IEntityServer Members




        /// <summary>
        /// Returns the number of server-side records in tableName that match e. The session ID is
        /// read from AppEnv.Current on the calling thread before the background call starts.
        /// </summary>
        public int GetCount(string tableName, TWhereInfo e)
        {

            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_GetCount Act = new Delegate_GetCount(DoGetCount);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                // Passes ExecHanndler.End as the completion callback and this proxy as the async
                // state, so the shared handler is told when the background call finishes.
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID, 
                    this.Define.Entity_Name,
                    tableName, e, new AsyncCallback(ExecHanndler.End), this);
                // Blocks the caller until the background call completes, showing a progress text
                // that names the entity title and the table.
                ExecHanndler.Wait(AsynResult, string.Format("读取云端记录数目({0}-{1})...",
                    this.Define.Title, tableName), true);
                // EndInvoke returns the portal's result. If the remote call failed, the exception
                // is rethrown here on the calling thread.
                int Return = Act.EndInvoke(AsynResult);
                return Return;
            }
        }

        public RecordRefreshInfo FetchRefreshInfo(string tableName, TWhereInfo  where)
        {
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_FetchRefreshInfo Act = new Delegate_FetchRefreshInfo(DoFetchRefreshInfo);

                AsyncExecHandler ExecHanndler = AsynExecService.Instance;

                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID, 
                    this.Define.Entity_Name,
                    tableName, where, new AsyncCallback(ExecHanndler.End), this);

                ExecHanndler.Wait(AsynResult, string.Format("读取云端更新数据({0}-{1})...",
                    this.Define.Title, tableName), true);
                RecordRefreshInfo Return = Act.EndInvoke(AsynResult);
                return Return;

            }
        }

        /// <summary>
        /// Sends the input half of the fetch context and writes the returned data into the
        /// context's output half. The caller gets e.ResultDataSet, so the DataSet comes from
        /// whatever SetData stored in the context.
        /// </summary>
        public DataSet FetchData(string tableName, EntityFetchContext e)
        {
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_FetchData Act = new Delegate_FetchData(DoFetchData);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID,
                    this.Define.Entity_Name,
                    tableName, e.GetData(ParamDirection.Input), new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("读取云端数据({0}-{1})...",
                     this.Define.Title, tableName), true);
                ParamContextData Return = Act.EndInvoke(AsynResult);
                // SetData must run before ResultDataSet is read on the next line, or the result
                // would not reflect this fetch.
                e.SetData(ParamDirection.Output, Return);
                return e.ResultDataSet;
            }
        }

        /// <summary>
        /// Saves the context's pending changes on the server. The method returns e.UpdateDone only
        /// after the server's reply has been written into the context, so the flag reflects that
        /// reply.
        /// </summary>
        public bool ApplyUpdate(EntityUpdateContext e)
        {
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_ApplyUpdate Act = new Delegate_ApplyUpdate(DoApplyUpdate);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID, 
                    this.Define.Entity_Name, 
                    e.GetData(ParamDirection.Input), 
                    new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("保存数据到云端({0})...", this.Define.Title), true);
                ParamContextData Return = Act.EndInvoke(AsynResult);
                e.SetData(ParamDirection.Output, Return);
                return e.UpdateDone;
            }
        }

        /// <summary>
        /// Fetches only the listed fields of the rows matching queryInfo. Unlike the context
        /// overload, the DataSet returned by the portal goes straight back to the caller.
        /// </summary>
        public DataSet FetchData(string tableName, string SelectFields, TWhereInfo queryInfo)
        {
           using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_FetchDataByWhere Act = new Delegate_FetchDataByWhere(DoFetchDataByWhere);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID,
                    this.Define.Entity_Name,
                    tableName, SelectFields, queryInfo, new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("读取云端数据({0}-{1})...",
                    this.Define.Title, tableName), true);
                DataSet Return = Act.EndInvoke(AsynResult); 
                return Return;
            }
        }

       
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Holds nothing to release, because each portal proxy is already disposed at the end of
        /// the call that created it.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region IEntityServer 成员


        // 执行自定义功能
        public void ExecuteFunc(int FuncID, FunctionContext e)
        {
            // The three ExecuteFunc overloads share one delegate. They differ only in how the
            // function ID is obtained and in the name shown in the progress message.
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_ExecuteFunc Act = new Delegate_ExecuteFunc (this.DoExecuteFunc);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID, 
                    this.Define.Entity_Name ,
                    FuncID, e.GetData(ParamDirection.Input), new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("执行云端功能({0}-{1})...",
                    this.Define.Title, FuncID), true);
                ParamContextData Return = Act.EndInvoke(AsynResult);
                e.SetData(ParamDirection.Output, Return);
            }
        }

        /// <summary>
        /// Uses Func.Function_ID for the server call and Func.Function_Name in the progress text.
        /// </summary>
        public void ExecuteFunc(FunctionDefine Func, FunctionContext e)
        {
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_ExecuteFunc Act = new Delegate_ExecuteFunc(this.DoExecuteFunc);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy, AppEnv.Current.SessionID,
                     this.Define.Entity_Name, 
                     Func.Function_ID, e.GetData(ParamDirection.Input), new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("执行云端功能({0}-{1})...",
                    this.Define.Title, Func.Function_Name), true);
                ParamContextData Return = Act.EndInvoke(AsynResult);
                e.SetData(ParamDirection.Output, Return);
            }
        }

        /// <summary>
        /// Resolves FuncName through Define.Funcs to get its Function_ID. This lookup runs on the
        /// calling thread while the BeginInvoke arguments are evaluated, before any remote work
        /// starts.
        /// </summary>
        public void ExecuteFunc(string FuncName, FunctionContext e)
        {
            using (IEntityPortal Proxy = GetProxy())
            {
                Delegate_ExecuteFunc Act = new Delegate_ExecuteFunc(this.DoExecuteFunc);
                AsyncExecHandler ExecHanndler = AsynExecService.Instance;
                IAsyncResult AsynResult = Act.BeginInvoke(Proxy
                    , AppEnv.Current.SessionID, 
                    this.Define.Entity_Name,
                    Define.Funcs[FuncName, true].Function_ID, e.GetData(ParamDirection.Input),
                    new AsyncCallback(ExecHanndler.End), this);
                ExecHanndler.Wait(AsynResult, string.Format("执行云端功能({0}-{1})...",
                     this.Define.Title, FuncName), true);
                ParamContextData Return = Act.EndInvoke(AsynResult);
                e.SetData(ParamDirection.Output, Return);
            }
        }


        /// <summary>
        /// Table adapters exist only on the server side, so this property always throws on the
        /// client.
        /// </summary>
        public MDTableAdapterList Tables
        {
            get { throw new NotSupportedException("This function cannot run in client"); }
        }
        #endregion
    }
}
