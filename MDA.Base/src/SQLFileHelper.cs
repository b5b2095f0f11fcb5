/*
 * Imports database scripts and model data from files, choosing a handler by file extension from a
 * case-insensitive table built in the static constructor. The folder walkers pass each file whose
 * extension is known to its handler, together with a shared connection and record context, and
 * skip every other file. Plain SQL and DSql files are split into batches at lines reading "go" and
 * run one batch at a time, with DSql batches also receiving the record context. Model archives are
 * extracted to a temporary folder and imported through the same folder walker inside one
 * transaction. Table files are deserialized and bulk inserted after the matching rows are deleted.
 */
using System;
using System.IO;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 用于导入数据库脚本辅助类
    /// </summary>
    public static class SQLFileHelper
    {
        /// <summary>
        /// Maps an extension, dot included, to its handler. Keys compare ignoring case, so ".SQL"
        /// and ".sql" both select ExcuteSQLFile.
        /// </summary>
        private static Dictionary<string, IFileExecuter> List;
        /// <summary>
        /// This is the signature every handler shares; rec is passed through even to handlers that
        /// ignore it.
        /// </summary>
        delegate void IFileExecuter(FileInfo file, TConnection conn,IRecContext rec);
        static SQLFileHelper()
        {
            List = new Dictionary<string, IFileExecuter>(StringComparer.OrdinalIgnoreCase);
            List.Add(".sql", new IFileExecuter(ExcuteSQLFile));
            List.Add(".Dsql", new IFileExecuter(ExcuteDSqlFile));
            List.Add(".Table", new IFileExecuter(UpgradeModelDB));
            List.Add(".Model", new IFileExecuter(ExtractModelFiles));
            // A .ResetModel file lists further model archives by name; see ImportData.
            List.Add(".ResetModel", new IFileExecuter(ImportData));
            List.Add(".bat", new IFileExecuter(ExecuteDos));
        }
        /// <summary>
        /// 从文件夹中查找SQL文件并导入
        /// </summary>
        /// <param name="FolderPath">文件夹路径</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteFilesFromFolder(string FolderPath, TConnection conn, IRecContext rec)
        {
            // A path that names an existing file is rejected here. A path that does not exist at
            // all is left to the DirectoryInfo enumeration, which throws for a missing directory.
            if (File.Exists(FolderPath))
            {
                throw new MDAException("{0}不是一个有效的路径，而是一个文件", FolderPath);
            }
            DirectoryInfo thisFolder = new DirectoryInfo(FolderPath);
            FileSystemInfo[] fences = thisFolder.GetFileSystemInfos("*.*");
            foreach (FileSystemInfo info in fences)
            {
                // Subfolders are walked depth-first before the next entry of this folder is
                // handled. The order among entries is whatever the file system returns.
                if (info is DirectoryInfo)
                {
                    ExcuteFilesFromFolder(info.FullName, conn, rec);
                }
                // Entries whose extension is not in the table are skipped without any message.
                if (List.ContainsKey(info.Extension))
                {
                    IFileExecuter executer = List[info.Extension];
                    if (executer != null)
                        executer(info as FileInfo, conn, rec);
                    else
                    {
                        throw new MDAException("不支持的文件格式 {0}", info.Extension);
                    }
                }
            }
        }
        /// <summary>
        /// 从文件夹中查找SQL文件并导入
        /// </summary>
        /// <param name="FolderPath">文件夹路径</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteFilesFromFolder(string FolderPath,string filter,SearchOption searchOption, TConnection conn, IRecContext rec)
        {
            if (File.Exists(FolderPath))
            {
                throw new MDAException("{0}不是一个有效的路径，而是一个文件", FolderPath);
            }
            DirectoryInfo thisFolder = new DirectoryInfo(FolderPath);
            // Here recursion comes from SearchOption rather than manual descent. The filter
            // narrows the files before the extension lookup is made.
            FileInfo[] fences = thisFolder.GetFiles(filter, searchOption);
            foreach (FileInfo info in fences)
            {
                if (List.ContainsKey(info.Extension))
                {
                    IFileExecuter executer = List[info.Extension];
                    if (executer != null)
                        executer(info, conn, rec);
                    else
                    {
                        throw new MDAException("不支持的文件格式 {0}", info.Extension);
                    }
                }
            }
        }
        private static void ExecuteDos(FileInfo file, TConnection conn, IRecContext rec)
        {
            HintService.ShowTitle(string.Format("正在执行dos命令"));
            // Runs the batch file through DosCommand between two title hints; the connection and
            // record are not used.
            DosCommand.ExecuteFile(file.FullName);
            HintService.ShowTitle(string.Format("dos命令执行完成"));
        }
        /// <summary>
        /// 执行指定SQL文件，文件中的所有语句遇到GO后执行
        /// </summary>
        /// <param name="file">指定的文件</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteSQLFile(FileInfo file, TConnection conn,IRecContext rec)
        {
            List<string> sqlStrs = GetSqlStrsFromFile(file.FullName.ToString());
            // Null means the file was empty, so nothing runs and no completion hint is shown.
            if (sqlStrs == null) return;
            foreach (string sqlStr in sqlStrs)
            {
                try
                {
                    // Batches run in file order. The first failing batch is shown as a hint and
                    // rethrown as MDAException with the file, the reason and the statement, so
                    // later batches do not run.
                    DBHelper.ExecuteNonQuery(conn, sqlStr);
                }
                catch (Exception ee)
                {
                    HintService.HintInfo(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", file.FullName.ToString(), sqlStr, ee.Message));
                    throw new MDAException(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", file.FullName.ToString(), sqlStr, ee.Message));
                }
            }
            HintService.HintInfo(string.Format("文件【{0}】SQL语句执行完成", file.Name));
        }
        /// <summary>
        /// 执行指定SQL文件，文件中的所有语句遇到GO后执行
        /// </summary>
        /// <param name="FilePath">指定的文件</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteSQLFile(string FilePath, TConnection conn)
        {
            // This is the same flow as the FileInfo overload, taking a path and no record context.
            List<string> sqlStrs = GetSqlStrsFromFile(FilePath.ToString());
            if (sqlStrs == null) return;
            foreach (string sqlStr in sqlStrs)
            {
                try
                {
                    DBHelper.ExecuteNonQuery(conn, sqlStr);
                }
                catch (Exception ee)
                {
                    HintService.HintInfo(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", FilePath, sqlStr, ee.Message));
                    throw new MDAException(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", FilePath, sqlStr, ee.Message));
                }
            }
            HintService.HintInfo(string.Format("文件【{0}】SQL语句执行完成", new FileInfo(FilePath).Name));
        }
        /// <summary>
        /// 执行指定SQL文件，文件中的所有语句遇到GO后执行
        /// </summary>
        /// <param name="file">指定的文件</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteDSqlFile(FileInfo file, TConnection conn,IRecContext rec)
        {
            List<string> sqlStrs = GetSqlStrsFromFile(file.FullName.ToString());
            if (sqlStrs == null) return;
            foreach (string sqlStr in sqlStrs)
            {
                try
                {
                    // Unlike ExcuteSQLFile, each batch is executed with the record context passed
                    // to ExecuteNonQuery.
                    DBHelper.ExecuteNonQuery(conn, sqlStr,rec);
                }
                catch (Exception ee)
                {
                    HintService.HintInfo(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", file.FullName, sqlStr, ee.Message));
                    throw new MDAException(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", file.FullName, sqlStr, ee.Message));
                }
            }
            HintService.HintInfo(string.Format("文件【{0}】DSql语句执行完成", file.Name));
        }
        /// <summary>
        /// 执行指定SQL文件，文件中的所有语句遇到GO后执行
        /// </summary>
        /// <param name="FilePath">指定的文件</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteDSqlFile(string FilePath, TConnection conn ,IRecContext rec)
        {
            List<string> sqlStrs = GetSqlStrsFromFile(FilePath.ToString());
            if (sqlStrs == null) return;
            foreach (string sqlStr in sqlStrs)
            {
                try
                {
                    // This is the path-based form of the DSql handler; it also forwards rec with
                    // each batch.
                    DBHelper.ExecuteNonQuery(conn, sqlStr,rec);
                }
                catch (Exception ee)
                {
                    HintService.HintInfo(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", FilePath, sqlStr, ee.Message));
                    throw new MDAException(string.Format("执行：{0}失败\r\n错误原因：{2}\r\n错误语句:{1}", FilePath, sqlStr, ee.Message));
                }
            }
            HintService.HintInfo(string.Format("文件【{0}】DSql语句执行完成", new FileInfo(FilePath).Name));
        }
        /// <summary>
        /// 将指定文件读出分割成多个语句返回
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        private static List<string> GetSqlStrsFromFile(String FilePath)
        {
            // The whole text is read only to detect an empty file, and the file is then read again
            // line by line. Both reads use the system default encoding.
            string str = File.ReadAllText(FilePath, System.Text.Encoding.Default);
            if (string.IsNullOrEmpty(str)) return null;

            string[] strs = File.ReadAllLines(FilePath, System.Text.Encoding.Default);
            List<string> sqlStrs = new List<string>();
            string tempStr = "";
            for (int i = 0; i < strs.Length; i++)
            {
                // A line separates batches only when it is "go" alone after trimming, in any
                // letter case. A line such as "GO;" or "go 5" stays part of the batch.
                if (!string.Equals(strs[i].Trim(), "go", StringComparison.OrdinalIgnoreCase))
                {
                    // Lines are trimmed, so indentation inside a batch is lost, and each one is
                    // ended with CRLF.
                    tempStr += strs[i].Trim();
                    tempStr += "\r\n";
                    // The last line closes the final batch even without a trailing go. For
                    // example, the lines "a", "go", "b" give the batches "a\r\n" and "b\r\n".
                    if ((i + 1) == strs.Length) sqlStrs.Add(tempStr);
                }
                else
                {
                    // A leading go or consecutive go lines produce no empty batch.
                    if (tempStr=="") continue;
                    sqlStrs.Add(tempStr);
                    tempStr = "";
                }
            }
            return sqlStrs;
        }
        /// <summary>
        /// Uses the same batching as GetSqlStrsFromFile, but on text held in memory. Blank lines
        /// are dropped by the split, and empty input yields an empty list rather than null.
        /// </summary>
        private static List<string> GetSqlStrsFromSqlStr(string SqlStr)
        {
            string[] strs = SqlStr.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> sqlStrs = new List<string>();
            string tempStr = "";
            for (int i = 0; i < strs.Length; i++)
            {
                if (!string.Equals(strs[i].Trim(), "go", StringComparison.OrdinalIgnoreCase))
                {
                    tempStr += strs[i].Trim();
                    tempStr += "\r\n";
                    if ((i + 1) == strs.Length) sqlStrs.Add(tempStr);
                }
                else
                {
                    if (tempStr == "") continue;
                    sqlStrs.Add(tempStr);
                    tempStr = "";
                }
            }
            return sqlStrs;
        }
        private static void ImportData(string filePath, TConnection conn, IRecContext rec)
        {
            string[] lstPath = File.ReadAllLines(filePath);
            string ModelPath = Path.Combine(PathService.InstallPath, @"Patch\Model");
            foreach (string path in lstPath)
            {
                // Blank lines and lines starting with "--" are skipped. Every other line is a file
                // name relative to Patch\Model under the install path.
                if (path.Trim().Length == 0 || path.Trim().StartsWith("--"))
                    continue;
                ExtractModelFiles(new FileInfo(Path.Combine(ModelPath, path)), conn, rec);
            }
        }

        /// <summary>
        /// Registered for .ResetModel. Each listed archive is imported by its own ExtractModelFiles
        /// call, so each one runs in a separate transaction.
        /// </summary>
        private static void ImportData(FileInfo file, TConnection conn, IRecContext rec)
        {
            string[] lstPath = File.ReadAllLines(file.FullName);
            string ModelPath = Path.Combine(PathService.InstallPath, @"Patch\Model");
            foreach (string path in lstPath)
            {
                if (path.Trim().Length == 0 || path.Trim().StartsWith("--"))
                    continue;
                ExtractModelFiles(new FileInfo(Path.Combine(ModelPath, path)), conn, rec);
            }
        }
        /// <summary>
        /// 解压装载有数据库模型数据文件目录中的SQL文件
        /// </summary>
        /// <param name="file">.Model文件</param>
        /// <param name="conn">连接对象</param>
        public static void ExtractModelFiles(FileInfo file, TConnection conn, IRecContext rec)
        {
            HintService.HintInfo(string.Format("正在导入基本模型数据 {0}", file.Name));
            // The temporary folder is deleted in the finally block whether the import succeeds or
            // fails.
            string tpPath = PathService.GetTempDirectory();
            // One transaction spans every file inside the archive, so a failure in any extracted
            // file rolls back the work of the whole archive.
            conn.BeginTransaction();
            try
            {
                SevenZip.ExtractFiles(file.FullName, tpPath);
                // The extracted folder goes through the same extension table, so an archive may
                // hold .sql, .Dsql, .Table and other handled files.
                ExcuteFilesFromFolder(tpPath, conn, rec);
                conn.CommitTransaction();
            }
            catch (Exception e)
            {
                conn.RollbackTransaction();
                HintService.HintInfo(string.Format("解压文件{0}失败：{1}", file.FullName, e.Message));
                throw new MDAException(string.Format("解压文件{0}失败：{1}", file.FullName, e.Message));
            }
            finally { Directory.Delete(tpPath, true); }
            HintService.HintInfo(string.Format("导入基本模型数据成功 {0}", file.Name));
        }
        /// <summary>
        /// 将Model文件导入
        /// </summary>
        /// <param name="file">Model文件</param>
        /// <param name="conn">连接对象</param>
        private static void UpgradeModelDB(FileInfo file, TConnection conn,IRecContext rec)
        {
            try
            {
                // The file holds a binary-serialized SerializTable carrying the target table name,
                // an optional where clause and the rows.
                SerializTable table = TUtility.DeserializeBin(file.FullName) as SerializTable;

                string SqlStr = "";
                // With a WhereStr, only the matching rows are deleted, and otherwise the whole
                // table is emptied. The bulk insert that follows then replaces that part of the
                // data.
                if (!string.IsNullOrEmpty(table.WhereStr))
                    SqlStr = string.Format("delete  from {0} where {1}", table.TableName, table.WhereStr);
                else
                    SqlStr = string.Format("delete from {0}", table.TableName);
                DBHelper.ExecuteTable(conn, SqlStr);
                
                conn.BulkInsert(table.Table, table.TableName);
            }
            catch (System.Exception e)
            {
                HintService.HintInfo(string.Format("执行Model文件{0}出错，错误原因：{1}",file.FullName,e.Message));
                // The error is shown as a hint and then thrown again, so the completion hint is
                // reached only on success.
                throw e;
            }
            HintService.HintInfo(string.Format("Model文件【{0}】导入完成", file.Name));
        }
        /// <summary>
        /// 将Model文件导入
        /// </summary>
        /// <param name="FilePath">Model文件</param>
        /// <param name="conn">连接对象</param>
        public static void UpgradeModelDB(string FilePath, TConnection conn)
        {
            try
            {
                // Same delete-then-bulk-insert replacement as the FileInfo overload, starting from
                // a path.
                SerializTable table = TUtility.DeserializeBin(FilePath) as SerializTable;
                 string sql="";
                 sql = "select object_id from sys.tables where Type='U' and name={0}";
                int TableUID = TConvert.ToInt(DBHelper.ExecuteScalar(conn, sql, table.TableName));
                
                if (!string.IsNullOrEmpty(table.WhereStr))
                    sql = string.Format("delete  from {0} where {1}", table.TableName, table.WhereStr);
                else
                    sql = string.Format("delete from {0}", table.TableName);
                DBHelper.ExecuteTable(conn, sql);
                conn.BulkInsert(table.Table, table.TableName);
                
            }
            catch (System.Exception e)
            {
                HintService.HintInfo(string.Format("执行Model文件{0}出错，错误原因：{1}", FilePath, e.Message));
                throw e;
            }
            HintService.HintInfo(string.Format("Model文件【{0}】导入完成", new FileInfo(FilePath).Name));
        }

        /// <summary>
        /// 执行BCM语言输出的SQL语句
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="conn">连接对象</param>
        public static void ExcuteLongSqlStr(string sqlStr, TConnection conn)
        {
            // Batches from GetSqlStrsFromSqlStr run in order. On failure the exception message
            // contains the whole input and the failing batch, and no hint is shown.
            List<string> sqlStrs = GetSqlStrsFromSqlStr(sqlStr);
            if (sqlStrs == null) return;
            foreach (string str in sqlStrs)
            {
                try
                {
                    DBHelper.ExecuteNonQuery(conn, str);
                }
                catch (Exception ee)
                {
                    throw new MDAException(string.Format("执行：{0} 中的 {1} 失败,错误原因：{2}", sqlStr, str, ee.Message));
                }
            }
        }
    }
}
