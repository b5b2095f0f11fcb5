/*
 * Defines a WCF model repository keyed by a software Guid that moves TableDeltaSet changes between
 * revision numbers. It supports checkout over a revision range, commit and init by developer ID,
 * purge of a range, and lookup of the current revision.
 */
using System;
using System.ServiceModel;

namespace Welroren.MDA.Base
{
    [ServiceContract(Namespace = "http://services.example")]
    public interface IModeRepository : IDisposable
    {
        [OperationContract]
        TableDeltaSet Checkout(Guid Software_ID, Int32 FromRevision, Int32 ToRevision, Boolean IncludeALl);
        [OperationContract]
        Int32 GetRevision(Guid Software_ID);
        [OperationContract]
        Boolean Commit(Guid Software_ID, TableDeltaSet Delta, Int32 DeveloperID);
        [OperationContract]
        void Purge(Guid Software_ID, Int32 FromRevision, Int32 ToRevision);
        [OperationContract]
        Boolean Init(Guid Software_ID, Int32 DeveloperID, TableDeltaSet Delta);
    }
}
