using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base.Download
{
    /// <summary>
    /// 客户端文件更新: compares the server's client-file manifest (DownloadServices) with the one kept from the last
    /// update and downloads the files whose checksum changed into the client's install folder (a file's Id is its
    /// path under the install folder, e.g. Bin\MDA.Base.dll). Files that are in use are moved aside first, so the new
    /// ones are loaded at the next start.
    /// </summary>
    public static class ClientUpdate
    {
        private const string ManifestFile = "manifest.v";
        private const string VersionFile = "manifest.version";

        /// <summary>Brings the files under installPath up to date; returns the number of files downloaded.</summary>
        public static int Update(string installPath)
        {
            IDownload download = new ProxyBuild<IDownload>("DownloadServices").GetProxyService();
            try
            {
                string version = download.GetClientVersion();
                string versionFile = Path.Combine(installPath, VersionFile);
                if (version == null || File.Exists(versionFile) && File.ReadAllText(versionFile) == version)
                    return 0;

                string manifest = download.GetClientConfigFile();
                FileManifest files = TUtility.DeserializeXml(typeof(FileManifest), manifest) as FileManifest;
                string manifestFile = Path.Combine(installPath, ManifestFile);
                FileManifest local = File.Exists(manifestFile) ?
                    TUtility.DeserializeXmlFile(typeof(FileManifest), manifestFile) as FileManifest : new FileManifest();
                int count = 0;
                foreach (FilesInfo info in files.Files)
                {
                    string fileName = PathService.PathCombine(installPath, info.Id);
                    FilesInfo old = local.FindByName(info.Id);
                    if (old != null && old.MD5 == info.MD5 && File.Exists(fileName))
                        continue;
                    byte[] data = GetFileBytes(download, info);
                    PathService.AbandonFile(fileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    if (info.IsCopy)
                        File.WriteAllBytes(fileName, data);
                    else
                        TZip.Buffer2File(data, fileName, CompressionMode.Decompress);
                    count++;
                }
                File.WriteAllText(manifestFile, manifest);
                File.WriteAllText(versionFile, version);
                return count;
            }
            finally
            {
                ((ICommunicationObject)download).Close();
            }
        }

        private static byte[] GetFileBytes(IDownload download, FilesInfo info)
        {
            BuffStock stock = new BuffStock();
            stock.Init(download.GetFileBytes(info.FileName, info.PathName, 1, stock.GetNextFetchInfo()));
            while (stock.NeedLoad())
                stock.Add(download.GetExtendBytes(stock.GetNextFetchInfo()));
            if (stock.Token != 0)
                download.RemoveExtendBytes(stock.Token);
            return stock.Result;
        }
    }
}
