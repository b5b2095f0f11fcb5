/*
 * Works out the program's folders. The install folder is the parent of the program folder. The
 * component and compile-output folders come from the "mda" configuration section when
 * MDAConfigureService.Current returns one, and fall back to defaults otherwise. Paths are
 * normalized to the platform separator with a trailing separator, and some folders are created on
 * first request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 路径服务: 安装目录是运行程序所在目录(Bin)的上一级; 程序的配置文件有 "mda" 节(MDAConfigureService)时,
    /// 客户端/服务端组件目录与编译输出目录取自该节, $宏$ 展开为对应目录.
    /// </summary>
    public static class PathService
    {
        private static readonly char Sep = Path.DirectorySeparatorChar;

        private static string EndSep(string path)
        {
            // For example, on Windows "C:/x" becomes "C:\x\".
            path = path.Replace('\\', Sep).Replace('/', Sep);
            return path.EndsWith(Sep.ToString()) ? path : path + Sep;
        }

        private static string CheckFolder(string path)
        {
            path = EndSep(path);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }

        // $AppDomain.CurrentDomain.BaseDirectory$ 与 $LocalApplicationData$ 等 Environment.SpecialFolder 名
        private static string Expand(string path)
        {
            // The base directory is substituted first, without its trailing separator, so the text
            // that follows it can supply its own.
            path = path.Replace("$AppDomain.CurrentDomain.BaseDirectory$", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'));
            // Every other $Name$ must be an Environment.SpecialFolder member name; for example,
            // $LocalApplicationData$ becomes that folder. An unknown name makes Enum.Parse throw
            // ArgumentException.
            return Regex.Replace(path, @"\$(\w+)\$", m => Environment.GetFolderPath(
                (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), m.Groups[1].Value)));
        }

        private static MDAConfigurationSection Section
        {
            get { return MDAConfigureService.Current; }
        }

        /// <summary>安装目录(不带结尾分隔符)</summary>
        public static string InstallPath
        {
            // For example, a base directory of C:\App\Bin\ is trimmed to C:\App\Bin, and its
            // parent C:\App is returned.
            get { return Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/')); }
        }

        /// <summary>客户端组件目录, 默认为程序目录</summary>
        public static string ClientDllPath
        {
            get { return EndSep(Section != null ? Expand(Section.ClientDllPath) : AppDomain.CurrentDomain.BaseDirectory); }
        }

        /// <summary>服务端组件目录, 默认为安装目录下的 Bin</summary>
        public static string ServerDllPath
        {
            get { return EndSep(Section != null ? Expand(Section.ServerDllPath) : Path.Combine(InstallPath, "Bin")); }
        }

        /// <summary>本地动态目录(编译源码与动态组件), 客户端与服务端各自一个</summary>
        public static string GetLocalDynamicPath()
        {
            string root = Expand(Section != null ? Section.CompileOutPath : "$LocalApplicationData$");
            // The client and the server get different subfolders, so each keeps its own compiled
            // output.
            return CheckFolder(PathCombine(root, AppConst.IsClientSide ? AppConst.AppDataPathClient : AppConst.AppDataPathCloud));
        }

        /// <summary>调试用解决方案文件</summary>
        public static string GetDynamicSolution()
        {
            return Path.Combine(GetLocalDynamicPath(), "iModelDebug.sln");
        }

        /// <summary>缓存目录, 同机的客户端与服务端共用</summary>
        public static string GetCachePath()
        {
            return CheckFolder(Path.Combine(InstallPath, "Cache"));
        }

        /// <summary>新建一个空的临时目录, 用完由调用者删除</summary>
        public static string GetTempDirectory()
        {
            // A random file name used as a folder name gives a new folder under the system temp
            // path on each call.
            return CheckFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        public static string GetFolder(PathType type)
        {
            switch (type)
            {
                case PathType.InstallPath: return InstallPath;
                case PathType.CachePath: return GetCachePath();
                case PathType.LocalDynamicPath: return GetLocalDynamicPath();
                case PathType.AppTempFile: return Path.GetTempPath();
            }
            // PathType values below InstallPath are passed on as Environment.SpecialFolder
            // numbers; any other value that is not matched above throws.
            if ((int)type < (int)PathType.InstallPath)
                return Environment.GetFolderPath((Environment.SpecialFolder)(int)type);
            throw new MDAException("不支持的路径类型 {0}", type);
        }

        /// <summary>与 Path.Combine 相同, 但 path2 开头的分隔符不使其成为根路径, 且统一分隔符</summary>
        public static string PathCombine(string path1, string path2)
        {
            // Plain Path.Combine("C:\a", "\b") returns "\b", whereas trimming first gives
            // "C:\a\b".
            return Path.Combine(path1, path2.TrimStart('\\', '/')).Replace('\\', Sep).Replace('/', Sep);
        }

        /// <summary>自 since 之后修改过的文件(含子目录)</summary>
        public static List<string> GetChangedFiles(string path, string pattern, DateTime since)
        {
            List<string> result = new List<string>();
            if (!Directory.Exists(path)) return result;
            foreach (string file in Directory.GetFiles(path, pattern, SearchOption.AllDirectories))
                if (File.GetLastWriteTime(file) > since) result.Add(file);
            return result;
        }

        public static void AbandonFile(string fileName)
        {
            AbandonFile(fileName, true);
        }

        /// <summary>
        /// 清除旧文件以便写入新文件: 先删除, 删不掉(例如组件已被装载)时改名为 *.abandon 移开.
        /// </summary>
        public static void AbandonFile(string fileName, bool throwOnError)
        {
            if (!File.Exists(fileName)) return;
            try { File.Delete(fileName); }
            catch (Exception)
            {
                // The moved name keeps the original name and adds a millisecond timestamp, as in
                // name.dll.yyyyMMddHHmmssfff.abandon, so repeated attempts rarely collide. If the
                // move also fails, the error is rethrown only when throwOnError is set.
                try { File.Move(fileName, string.Format("{0}.{1:yyyyMMddHHmmssfff}.abandon", fileName, DateTime.Now)); }
                catch (Exception) { if (throwOnError) throw; }
            }
        }
    }
}
