/*
 * Declares the server-side entity object. It exposes its EntityDefine and table adapters, counts
 * and fetches records per table, applies updates and executes functions.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 服务端实体接口
    /// </summary>
    public interface IEntityServer : IDisposable
    {
        EntityDefine Define
        {
            get;
        }

        Int32 GetCount(String tableName, TWhereInfo e);

        RecordRefreshInfo FetchRefreshInfo(String tableName, TWhereInfo where);

        DataSet FetchData(String tableName, EntityFetchContext e);

        DataSet FetchData(String tableName, String SelectFields, TWhereInfo queryInfo);

        Boolean ApplyUpdate(EntityUpdateContext e);

        MDTableAdapterList Tables
        {
            get;
        }

        /// <summary>
        /// The three ExecuteFunc overloads select the function by ID, by FunctionDefine or by name,
        /// and all of them take a FunctionContext.
        /// </summary>
        void ExecuteFunc(Int32 FuncID, FunctionContext context);

        void ExecuteFunc(FunctionDefine Func, FunctionContext context);

        void ExecuteFunc(String FunctionName, FunctionContext context);
    }
}
