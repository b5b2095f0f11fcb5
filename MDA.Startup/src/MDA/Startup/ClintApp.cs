using System;
using System.IO;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace MDA.Startup
{
    /// <summary>
    /// 服务器链接: one server of the launcher's list, kept per user as an XML file in the client's data folder.
    /// </summary>
    [Serializable]
    public class ClintApp
    {
        public ClintApp()
        {
            ID = Guid.NewGuid();
            protocolType = MDProtocolType.BasicHttpBinding;
        }

        public Guid ID { get; set; }

        /// <summary>显示名称, also the name of the file the entry is kept in</summary>
        public string ServerName { get; set; }

        /// <summary>默认使用: the server of the last login</summary>
        public bool IsLast { get; set; }

        /// <summary>服务地址 as the server's HostAddress setting names it, e.g. http://localhost:8030/</summary>
        public string HostAddress { get; set; }

        /// <summary>链接地址 that the services are called at (WCFServicesEnv.InitConnection)</summary>
        public string ServiceURL { get; set; }

        public int Port { get; set; }

        public MDProtocolType protocolType { get; set; }

        /// <summary>账套名称 of the last login</summary>
        public string SectionName { get; set; }

        public object Copy()
        {
            return MemberwiseClone();
        }

        /// <summary>the per-user folder the entries are kept in</summary>
        public static string GetAppFolderName()
        {
            string path = PathService.PathCombine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppConst.AppDataPathClient);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string GetAppFileName(string serverName)
        {
            return serverName + ".app.xml";
        }
    }
}
