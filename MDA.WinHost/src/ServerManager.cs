/*
 * Locates the service executable and probes whether a user-database connection leads to a usable
 * model database, reading the service's own config when no connection string is given.
 */
using System;
using System.Configuration;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    public static class ServerManager
    {
        /// <summary>
        /// 服务程序, 其配置文件(加 .config)是服务的配置
        /// </summary>
        public static string EXEConfigPath
        {
            get { return PathService.PathCombine(PathService.InstallPath, "Bin\\MDA.Service.exe"); }
        }

        /// <summary>
        /// 检查用户库连接所指的元模型库是否可用; 连接串为空时取服务配置中的 UserDB
        /// </summary>
        public static bool IsModelDB(string connStr)
        {
            try
            {
                if (string.IsNullOrEmpty(connStr))
                    connStr = ConfigurationManager.OpenExeConfiguration(EXEConfigPath).ConnectionStrings.ConnectionStrings["UserDB"].ConnectionString;
                string modelDB;
                using (var conn = new TConnection(DatabaseType.MsSql, connStr))
                    modelDB = TConvert.ToString(DBHelper.ExecuteScalar(conn, "select RealDB_Name from mymda_AppDB where DB_ID = 1"));
                using (var conn = new TConnection(DatabaseType.MsSql, connStr, modelDB))
                    DBHelper.ExecuteScalar(conn, "select count(*) from mdApp");
                // A query that succeeds but yields an empty name still gives false.
                return !string.IsNullOrEmpty(modelDB);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
