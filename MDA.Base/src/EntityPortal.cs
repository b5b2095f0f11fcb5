/*
 * Serves remote entity operations: each method checks the session, logs the call, gets an entity
 * server by name, hands one operation to it, and disposes that server in a finally block.
 * CheckSession always runs before any entity is obtained. Parameter-based calls wrap the caller's
 * ParamContextData in a context object, let the entity fill it, then return only its
 * output-direction data. No state is shared between calls, because every call gets and releases
 * its own entity server.
 */
using System.Data;
using System.ServiceModel;
using System.Runtime.Serialization;
using Serialization = System.Runtime.Serialization;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base{
    [ServiceBehavior(Namespace="http://www.servicehost.example")]
    [KnownType(typeof(MDTable))]
    public class EntityPortal: IEntityPortal, System.IDisposable {
        public int GetCount(System.Guid SessionID, string EntityName, string tableName, TWhereInfo e) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal GetCount({0},{1},{2})",SessionID,EntityName,tableName);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                return entity.GetCount(tableName,e);
            } finally {
               // The null check keeps the finally block from throwing a second exception over the
               // first one if GetEntity produced no entity.
               if(entity!=null) entity.Dispose();
            }
        }
        public ParamContextData FetchData(System.Guid SessionID, string EntityName, string tableName, ParamContextData e) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal GetDataByParam({0},{1},{2})",SessionID,EntityName,tableName);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                // The fetch context is built from the table's definition on the entity and the
                // caller's parameters, so tableName must name a table the entity has.
                EntityFetchServerContext context = new EntityFetchServerContext(entity.Tables[tableName],e);
                entity.FetchData(tableName,context);
                // Only output-direction parameters are returned, so input-only values are not
                // echoed back to the caller.
                return context.GetData(ParamDirection.Output);
            } finally {
               if(entity!=null) entity.Dispose();
            }
        }
        public ParamContextData ApplyUpdate(System.Guid SessionID, string EntityName, ParamContextData e) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal ApplyUpdate({0},{1})",SessionID,EntityName);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                EntityUpdateContext context = new EntityUpdateContext(entity,e);
                // ApplyUpdate's result is stored on the context before reading outputs, so the
                // returned data can carry whether the update took place.
                context.UpdateDone = entity.ApplyUpdate(context);
                return context.GetData(ParamDirection.Output);
            } finally {
               if(entity!=null) entity.Dispose();
            }
        }
        public RecordRefreshInfo FetchRefreshInfo(System.Guid SessionID, string EntityName, string tableName, TWhereInfo where) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal ApplyUpdate({0},{1})",SessionID,EntityName);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                return entity.FetchRefreshInfo(tableName,where);
            } finally {
               if(entity!=null) entity.Dispose();
            }
        }
        public DataSet FetchDataByWhere(System.Guid SessionID, string EntityName, string tableName, string SelectFields, TWhereInfo queryInfo) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal GetDataByWhere({0},{1},{2})",SessionID,EntityName,tableName);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                return entity.FetchData(tableName, SelectFields, queryInfo);
            } finally {
               if(entity!=null) entity.Dispose();
            }
        }
        public ParamContextData ExecuteFunc(System.Guid SessionID, string EntityName, int FuncID, ParamContextData Params) {
        	  SessionService.CheckSession(SessionID);
            LoggingService.InfoFormatted("EntityPortal CallFunction({0},{1},{2})",SessionID,EntityName,FuncID);
            IEntityServer entity = EntityServerService.GetEntity(EntityName);
            try {
                FunctionContext context = new FunctionAdapterContext();
                // The incoming parameters are merged as InputOutput into a new context, so the
                // function can read them and also write results back in place.
                context.Merge(Params,ParamDirection.InputOutput);
                entity.ExecuteFunc(FuncID,context);
                return context.GetData(ParamDirection.Output);
            } finally {
               if(entity!=null) entity.Dispose();
            }
        }
        #region IDisposable Members
        /// <summary>
        /// The portal holds no resources of its own, because each call disposes the entity server
        /// it obtained.
        /// </summary>
        public void Dispose() {
        }
        #endregion
    }
}
