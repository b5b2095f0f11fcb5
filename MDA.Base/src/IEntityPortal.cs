/*
 * Exposes entity data access as a WCF service. It covers counting, fetching by parameter context
 * or by where clause, applying updates, running entity functions and getting refresh info. Every
 * call carries a session Guid and names the entity.
 */
using System;
using System.ServiceModel;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface IEntityPortal : IDisposable
    {
        [OperationContract]
        [FaultContract(typeof(MDAException))]
        int GetCount(Guid SessionID, String EntityName, String tableName, TWhereInfo e);

        [OperationContract]
        [FaultContract(typeof(MDAException))]
        ParamContextData FetchData(Guid SessionID, String EntityName, String tableName, ParamContextData e);

        /// <summary>
        /// This returns a plain DataSet limited to SelectFields, rather than the ParamContextData
        /// envelope that FetchData uses.
        /// </summary>
        [FaultContract(typeof(MDAException))]
        [OperationContract]
        System.Data.DataSet FetchDataByWhere(Guid SessionID, String EntityName, String tableName, String SelectFields, TWhereInfo queryInfo);

        [OperationContract]
        [FaultContract(typeof(MDAException))]
        ParamContextData ApplyUpdate(Guid SessionID, String EntityName, ParamContextData e);

        /// <summary>
        /// The function is selected by a numeric FuncID, and both arguments and results travel as
        /// ParamContextData.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MDAException))]
        ParamContextData ExecuteFunc(Guid SessionID, string EntityName, Int32 FuncID, ParamContextData Params);

        [FaultContract(typeof(MDAException))]
        [OperationContract]
        RecordRefreshInfo FetchRefreshInfo(Guid guid, string EntityName, String tableName, Welroren.MDA.Utils.TWhereInfo where);
    }
}
