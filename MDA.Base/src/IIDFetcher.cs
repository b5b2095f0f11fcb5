/*
 * Exposes the IIDAccessor Fetch call as a WCF service, with a leading session Guid added.
 */
using System;
using System.ServiceModel;

namespace Welroren.MDA.Base
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface IIDFetcher : IDisposable
    {
        [OperationContract]
        Int32 Fetch(Guid SessionID, Int32 SectionID, Int32 nums, Int32 DBID);
    }
}
