/*
 * Declares a WCF service contract for reading client and server versions and configuration text,
 * and for fetching file bytes described by BuffStockFetchInfo requests.
 */
using System.ServiceModel;

using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [ServiceContract]
    public interface IDownload
    {
        [OperationContract]
        string Test();

        [OperationContract]
        string GetClientVersion();

        [OperationContract]
        string GetClientConfigFile();

        [OperationContract]
        string GetServerConfigFile();

        [OperationContract]
        string GetServerVersion();

        [OperationContract]
        BuffStockInitInfo GetFileBytes(string filename, string folderpath, int type, BuffStockFetchInfo FetchInfo);

        [OperationContract]
        byte[] GetExtendBytes(BuffStockFetchInfo FetchInfo);

        /// <summary>
        /// One-way: the caller does not wait for this call to finish and gets no reply or fault
        /// back from the service.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RemoveExtendBytes(int Token);
    }
}
