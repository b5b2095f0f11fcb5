/*
 * Defines a WCF deployment service. It reports client and server version strings and returns
 * config file text. It also transfers file content through GetFileBytes and GetExtendBytes, both
 * driven by a BuffStockFetchInfo, and RemoveExtendBytes takes an integer token.
 */
using System.ServiceModel;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// No Namespace is given here, so WCF uses its default contract namespace.
    /// </summary>
    [ServiceContractAttribute]
    public interface IDownload
    {

        [OperationContract]
        string Test();
        
        /// <summary>
        ///   向下载端提到ClientControl文件夹里文件的版本信息
        /// </summary>
        [OperationContract]
        string GetClientVersion();

        /// <summary>
        /// 得到客户端ClientControl文件夹里的.exe.config文件
        /// </summary>
        [OperationContract]
        string GetClientConfigFile();

        /// <summary>
        /// 得到Server端ServerControl文件夹里的.exe.config文件
        /// </summary>
        [OperationContract]
        string GetServerConfigFile();

        /// <summary>
        /// 得到服务端版本号
        /// </summary>
        [OperationContract]
        string GetServerVersion();

        //增量同步下载
        [OperationContract]
        BuffStockInitInfo GetFileBytes(string filename, string folderpath, int type,BuffStockFetchInfo FetchInfo);

        [OperationContract]
        byte[] GetExtendBytes(BuffStockFetchInfo FetchInfo);

        /// <summary>
        /// IsOneWay means the client gets no reply or fault and does not wait for the server to
        /// finish.
        /// </summary>
        [OperationContract(IsOneWay=true)]
        void RemoveExtendBytes(int Token);
    }
}
