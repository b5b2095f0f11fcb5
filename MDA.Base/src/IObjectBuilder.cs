/*
 * Declares a builder that reads a TDataReader into an ObjectDictionary and saves items through a
 * TConnection, with CanSaveToDB as a capability flag.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>接口 IObjectBuilder of TKey
    /// 
    /// </summary>
    public interface IObjectBuilder<TKey>
    {
        IProvider<TKey> Factory { get; }

        ObjectDictionary<TKey> Build(TDataReader reader);
        void SaveToDB(TConnection aDB, DataObject<TKey> item);

        bool CanSaveToDB { get; }

        Type DataType { get; }
    }
}
