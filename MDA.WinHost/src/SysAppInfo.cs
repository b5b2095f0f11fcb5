/*
 * Serializable record of one system's service settings. Save writes it as XML to
 * Apps\<AppName>.app under the install folder, and the static helpers build that folder, the file
 * name and the last.txt path.
 */
using System;
using System.IO;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 一套系统的服务配置: 服务名称、服务地址与用户库连接; 每套保存为系统配置目录下的一个文件,
    /// 选用的一套写入服务配置文件(ServerManager.EXEConfigPath), 其名称记在 GetLastFilePath() 中.
    /// </summary>
    [Serializable]
    public class SysAppInfo
    {
        public string AppName { get; set; }
        public string ServerTitle { get; set; }
        public string HostAddress { get; set; }
        public string UserDB { get; set; }

        public static string GetAppFolderPath()
        {
            return Path.Combine(PathService.InstallPath, "Apps");
        }

        public static string GetAppFileName(string appName)
        {
            // Appends .app with no checks, so appName must already be a valid file name.
            return appName + ".app";
        }

        /// <summary>
        /// 记录最后一次选用的系统名称的文件
        /// </summary>
        public static string GetLastFilePath()
        {
            return Path.Combine(GetAppFolderPath(), "last.txt");
        }

        public void Save()
        {
            // The file name comes from AppName, so saving two records with the same AppName writes
            // to the same file.
            TUtility.SerializeXmlFile(this, Path.Combine(GetAppFolderPath(), GetAppFileName(AppName)));
        }
    }
}
