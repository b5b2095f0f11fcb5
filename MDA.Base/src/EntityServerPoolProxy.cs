/*
 * Wraps an entity server and forwards every data, update and function call to it unchanged. Only
 * Dispose adds its own logic. A server that supports pooling is marked inactive and kept. Any
 * other server is disposed and the reference is dropped.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
    /// <summary>
    /// 对象池化的实体服务器端代理
    /// <para>Dispose函数不释放实体</para>
    /// </summary>
    internal class EntityServerPoolProxy : IEntityServer, IDisposable
    {
        /// <summary>
        /// 在引用结束时，将其设置为空引用，确保仍对该对象的任何引用不受影响
        /// </summary>
        private IEntityServer _Invoker;

        public EntityServerPoolProxy(IEntityServer server)
        {
            this._Invoker = server;
        }

        #region IEntityServer 成员

        public void Dispose()
        {
            // A pooled server is only flagged inactive. It is not disposed, and the proxy keeps
            // its reference to it.
            ISupportPool poolObject = _Invoker as ISupportPool;
            if (poolObject == null)
            {
                // A non-pooled server is disposed and the field cleared. Any later call through
                // this proxy, including a second Dispose, then dereferences null and throws
                // NullReferenceException.
                _Invoker.Dispose();
                _Invoker = null;
            }
            else
            {
                poolObject.IsActive = false;
            }
        }


        public EntityDefine Define
        {
            get { return _Invoker.Define; }
        }

        public int GetCount(string tableName, TWhereInfo e)
        {
            return _Invoker.GetCount(tableName, e);
        }

        public System.Data.DataSet FetchData(string tableName, EntityFetchContext e)
        {
            // The forwarding members add no logic. Return values and exceptions are exactly those
            // of the wrapped server.
            return _Invoker.FetchData(tableName, e);
        }

        public bool ApplyUpdate(EntityUpdateContext e)
        {
            return _Invoker.ApplyUpdate(e);
        }

        public DataSet FetchData(string tableName, string SelectFields, TWhereInfo queryInfo)
        {
            return _Invoker.FetchData(tableName, SelectFields, queryInfo);
        }

        public RecordRefreshInfo FetchRefreshInfo(string tableName, TWhereInfo where)
        {
            return _Invoker.FetchRefreshInfo(tableName, where);
        }

        /// <summary>
        /// The three ExecuteFunc overloads differ only in how the function is identified (by id, by
        /// definition or by name). Each passes the same context object straight through.
        /// </summary>
        public void ExecuteFunc(int FuncID, FunctionContext context)
        {
            _Invoker.ExecuteFunc(FuncID, context);
        }

        public void ExecuteFunc(FunctionDefine Func, FunctionContext context)
        {
            _Invoker.ExecuteFunc(Func, context);
        }

        public void ExecuteFunc(string FuncName, FunctionContext context)
        {
            _Invoker.ExecuteFunc(FuncName, context);
        }

        public MDTableAdapterList Tables
        {
            get { return _Invoker.Tables; }
        }

        #endregion
    }
}
