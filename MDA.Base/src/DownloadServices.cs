/*
 * Serves the packaged client and server application files and builds them. CompressFiles clears
 * the ClientApp or ServerApp folder. It then writes a ".deploy" file for each source file listed
 * in the folder XML, either a raw copy or a TZip-compressed copy. BuildFiles then scans that
 * folder and writes manifest.v, which lists each file's name, relative folder, size and MD5, plus
 * manifest.version, which holds the MD5 of manifest.v. The Get methods let callers read the
 * manifests and fetch file bytes, preferring the ".deploy" form. Type 1 selects the client folder
 * and type 2 the server folder throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Welroren.MDA.Utils;
using Welroren.MDA.Base.Download;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
   public class DownloadServices:IDownload
    {
       private const string ClientAppFiles = "Templates\\ClientAppFiles.xml";
       private const string ServerAppFiles = "Templates\\ServerAppFiles.xml";
       private string ClientAppPath = Path.Combine(PathService.InstallPath, "ClientApp");
       private string ServerAppPath = Path.Combine(PathService.InstallPath, "ServerApp");

       /// <summary>
       /// Unlike GetClientVersion, this does not check for the file first, so a missing manifest.v
       /// makes File.ReadAllText throw.
       /// </summary>
       public string GetClientConfigFile()
       {
          return File.ReadAllText(Path.Combine(ClientAppPath, "manifest.v"));
       }

       public string GetClientVersion()
       {
          string fileName = Path.Combine(ClientAppPath, "manifest.version");
          if (File.Exists(fileName))
             return File.ReadAllText(fileName);
          else
             return null;
       }

       public string GetServerConfigFile()
       {
          return File.ReadAllText(Path.Combine(ServerAppPath, "manifest.v"));
       }

       public string GetServerVersion()
       {
          string fileName = Path.Combine(ServerAppPath, "manifest.version");
          if (File.Exists(fileName))
             return File.ReadAllText(fileName);
          else
             return null;
       }

       /// <summary>
       /// Unknown types and any failure, including a path that leaves the app folder, return the
       /// serialized message bytes rather than throwing. The file content and this error are
       /// therefore both plain byte arrays. An empty filepath means the file sits directly in the
       /// app folder.
       /// </summary>
       public byte[] GetFileBytes(string filename, string filepath, int type)
       {
          string localpath = "";
          if (type == 1)
             localpath = ClientAppPath;
          else if (type == 2)
             localpath = ServerAppPath;
          else
             return TUtility.SerializeBin("no files for download!");

          try
          {
             filepath = filepath == "" ? filename : Path.Combine(filepath, filename);

             byte[] data;
             // The ".deploy" form written by DoCompressFile is preferred; the plain name is read
             // only when no such file exists.
             string deployFile = ResolveInsideFolder(localpath, filepath + ".deploy");
             if (File.Exists(deployFile))
                data = File.ReadAllBytes(deployFile);
             else
                data = File.ReadAllBytes(ResolveInsideFolder(localpath, filepath));

             return data;
          }
          catch (Exception)
          {
             return TUtility.SerializeBin("no files for download!");
          }
       }

       /// <summary>
       /// The separator is added to the prefix so that a sibling such as "ClientAppX" does not pass
       /// as inside "ClientApp". Example: root C:\I\ClientApp with "..\ServerApp\a" resolves to
       /// C:\I\ServerApp\a. That path lacks the prefix C:\I\ClientApp\, so the method throws. The
       /// check ignores case.
       /// </summary>
       private static string ResolveInsideFolder(string basePath, string relativePath)
       {
          string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
          string fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
          string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
          if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
             throw new UnauthorizedAccessException(relativePath);
          return fullPath;
       }

       /// <summary>
       /// Reads the whole file through the overload above, then hands the bytes and FetchInfo to
       /// BuffStockService, which makes the returned value.
       /// </summary>
       public BuffStockInitInfo GetFileBytes(string filename, string folderpath, int type, BuffStockFetchInfo FetchInfo)
       {
          byte[] data = GetFileBytes(filename, folderpath, type);
          return BuffStockService.GetFirstBytes(data, FetchInfo);
       }

       public byte[] GetExtendBytes(BuffStockFetchInfo FetchInfo)
       {
          return BuffStockService.GetExtendBytes(FetchInfo);
       }

       public void RemoveExtendBytes(int Token)
       {
          BuffStockService.RemoveExtendBytes(Token);
       }

       /// <summary>
       /// Expects CompressFiles to have run first, because the manifest describes the ".deploy"
       /// outputs in localPath. Types other than 1 or 2 return before touching any file.
       /// </summary>
       public void BuildFiles(int Type)
       {
          string localPath = "";
          string xmlPath = "";
          if (Type == 1)
             localPath = ClientAppPath;
          if (Type == 2)
             localPath = ServerAppPath;

          if (Type == 1)
             xmlPath = ClientAppFiles;
          else if (Type == 2)
             xmlPath = ServerAppFiles;
          else
             return;

          // The old manifest is deleted before the folder is scanned, so it does not list itself.
          if (File.Exists(Path.Combine(localPath, "manifest.v")))
             File.Delete(Path.Combine(localPath, "manifest.v"));

          FileManifest fileManifest = new FileManifest();
          Folder compressFolder = TUtility.DeserializeXmlFile(typeof(Folder), Path.Combine(PathService.InstallPath, xmlPath)) as Folder;

          DirectoryInfo d = new DirectoryInfo(localPath);
          FileInfo[] fis = d.GetFiles("*", SearchOption.AllDirectories);

          foreach (FileInfo fi in fis)
          {
             string attributes = fi.Attributes.ToString();
             // The attributes are matched as text in Enum.ToString output, so a file with ReadOnly
             // or Hidden among several flags is also skipped.
             if (attributes.IndexOf("ReadOnly") != -1 || attributes.IndexOf("Hidden") != -1 || fi.Name == "manifest.version")
             {
                continue;
             }

             FilesInfo info = new FilesInfo();

             string fileExtent = Path.GetExtension(fi.FullName);
             if (fileExtent == ".log")
                continue;

             string fileName = Path.GetFileName(fi.FullName);

             // Only the last extension is removed: "a.dll.deploy" becomes "a.dll", while a ".v"
             // file keeps its full name.
             if (!fileExtent.Equals(".v"))
                fileName = fileName.Substring(0, fileName.LastIndexOf(".")); //去掉文件的扩展名

             string dirName = "";
             // Adding 10 skips "ClientApp" or "ServerApp" (9 characters) plus the separator.
             // Example: …\ClientApp\bin\a.dll.deploy gives "bin\a.dll.deploy", and the next step
             // trims this to "bin".
             if (Type == 1)//若是客户端文件
                dirName = fi.FullName.Substring(fi.FullName.IndexOf("ClientApp") + 10);
             else if (Type == 2) //若是服务器端文件
                dirName = fi.FullName.Substring(fi.FullName.IndexOf("ServerApp") + 10);
             else
                continue;
             int lastIndex = dirName.LastIndexOf(Path.DirectorySeparatorChar);
             if (lastIndex != -1)
                dirName = dirName.Substring(0, lastIndex);
             else
                dirName = "";

             info.IsCopy = false;
             // GetFileNameWithoutExtension turns "a.dll.deploy" into "a.dll", which is the source
             // name that CompressFiles and DoCompressFile checked.
             if (compressFolder.IsCopyFile(Path.GetFileNameWithoutExtension(fi.Name)))
                info.IsCopy = true;

             info.FileName = fileName;
             info.PathName = dirName;

             info.Size = fi.Length.ToString();
             info.MD5 = md5_hash(fi.FullName);

             fileManifest.Files.Add(info);
          }

          string fileName1 = Path.Combine(localPath, "manifest.v");
          TUtility.SerializeXmlFile(fileManifest, fileName1);

          // manifest.version holds the MD5 of manifest.v itself, and it is excluded from both the
          // scan above and the cleanup in CompressFiles.
          TUtility.SerializeXmlFile(md5_hash(fileName1), Path.Combine(localPath, "manifest.version"));
       }

       /// <summary>
       /// BitConverter gives "AB-CD-…"; removing the dashes leaves 32 uppercase hex characters. Any
       /// I/O error is rethrown as MDAException carrying only the message.
       /// </summary>
       public string md5_hash(string path)
       {
          try
          {
             using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
             {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] hashbytes = md5.ComputeHash(fs);
                string hashstring = BitConverter.ToString(hashbytes);
                hashstring = hashstring.Replace("-", "");
                return hashstring;
             }
          }
          catch (Exception err)
          {
             throw new MDAException(err.Message);
          }
       }

       public string Test()
       {
          return string.Format("OK\r\n{0}", AppConst.ServerTitle);
       }

       /// <summary>
       /// Compression must come first so that BuildFiles hashes the fresh ".deploy" files. Errors
       /// are shown in a message box instead of being passed to the caller.
       /// </summary>
       public void CompressClientFiles()
       {
          try
          {
             CompressFiles(1);
             BuildFiles(1);             
          }
          catch (Exception err)
          {
             MessageBox.Show(err.Message, "提示信息");
          }
       }

       public void CompressServerFiles()
       {
          try
          {
             CompressFiles(2);
             BuildFiles(2);
          }
          catch (Exception err)
          {
             MessageBox.Show(err.Message, "提示信息");
          }
       }

       /// <summary>
       /// Old outputs are deleted first because DoCompressFile uses CopyTo without overwrite, which
       /// throws if the target already exists. Files that cannot be deleted are reported one by one
       /// and the loop goes on. Each FolderFiles entry names a folder under InstallPath; folders
       /// that do not exist are skipped.
       /// </summary>
       private void CompressFiles(int type)
       {
          string localPath = "";
          string xmlPath = "";
          if (type == 1)
             localPath = ClientAppPath;
          else if (type == 2)
             localPath = ServerAppPath;

          if (type == 1)
             xmlPath = ClientAppFiles;
          else if (type == 2)
             xmlPath = ServerAppFiles;
          else
             return;

          DirectoryInfo dir = new DirectoryInfo(localPath);
          if (!dir.Exists)
             Directory.CreateDirectory(localPath);

          // 删掉旧的打包文件
          FileInfo[] files = dir.GetFiles("*", SearchOption.AllDirectories);
          foreach (FileInfo file in files)
          {
             if (file.Attributes.ToString().LastIndexOf("ReadOnly") == -1 && file.Name != "manifest.version")
             {
                try
                {
                   file.Delete();
                }
                catch (Exception e)
                {
                   MessageBox.Show(e.Message);
                }
             }
          }

          // 加载压缩文件列表文件
          string FilesTypeFile = Path.Combine(PathService.InstallPath, xmlPath);
          Folder folder = TUtility.DeserializeXmlFile(typeof(Folder), FilesTypeFile) as Folder;

          foreach (FolderFiles item in folder.FilesList)
          {
             string dirName = Path.Combine(PathService.InstallPath, item.Folder);
             DirectoryInfo dirInfo = new DirectoryInfo(dirName);

             if (Directory.Exists(dirInfo.FullName))
             {
                if (item.IncludeChildDir)
                {
                   files = dirInfo.GetFiles("*", SearchOption.AllDirectories);
                   foreach (FileInfo file in files)
                   {
                      DoCompressFile(item, file, localPath, folder);
                   }
                }
                else
                {

                   files = dirInfo.GetFiles("*", SearchOption.TopDirectoryOnly);
                   foreach (FileInfo file in files)
                   {
                      DoCompressFile(item, file, localPath, folder);
                   }
                }
             }
          }
       }

       /// <summary>
       /// Example: with InstallPath C:\I, the file C:\I\Client\bin\x.dll gets the relative folder
       /// "Client\bin" and is written to appPath\Client\bin\x.dll.deploy. The Folder-level
       /// IsCopyFile rule wins over the per-entry IsCompressFile rule. A file that matches neither
       /// produces no output.
       /// </summary>
       private void DoCompressFile(FolderFiles item, FileInfo file, string appPath, Folder folder)
       {
          //若含有.svn文件夹，或为System.Data.SQLite.DLL时，直接返回
          if (file.DirectoryName.Contains(".svn") || file.Name.Equals("System.Data.SQLite.DLL", StringComparison.OrdinalIgnoreCase))
             return;            

          //删除临时文件
          if (Path.GetExtension(file.FullName) == ".~d" || Path.GetExtension(file.FullName) == ".~mymda")
          {
             try
             {
                file.Delete();
             }
             catch (Exception)
             {
             }
             return;
          }

          // Assumes the file lies under InstallPath; the +1 skips the separator after it.
          string dirname = file.FullName.Substring(PathService.InstallPath.Length + 1);  // 去掉路径前面的
          int index = dirname.LastIndexOf(Path.DirectorySeparatorChar);
          if (index != -1)
             dirname = dirname.Substring(0, index);
          else
             dirname = "";

          if (folder.IsCopyFile(file.Name))
          {
             string dirPath = Path.Combine(appPath, dirname);
             DirectoryInfo di = new DirectoryInfo(dirPath);
             if (!di.Exists)
                di.Create();

             file.CopyTo(Path.Combine(dirPath, file.Name + ".deploy"));
          }
          else if (item.IsCompressFile(file.Name))
          {
             byte[] compressFile = TZip.File2Buffer(file.FullName, System.IO.Compression.CompressionMode.Compress);

             string dirPath = Path.Combine(appPath, dirname);
             DirectoryInfo di = new DirectoryInfo(dirPath);
             if (!di.Exists)
                di.Create();

             File.WriteAllBytes(Path.Combine(dirPath, file.Name + ".deploy"), compressFile);
             //the .deploy keeps the packed file's time, which the server upgrader compares (a copied file keeps it already)
             File.SetLastWriteTime(Path.Combine(dirPath, file.Name + ".deploy"), file.LastWriteTime);
          }
       }
      

       /// <summary>
       /// Writes a sample list file containing one entry: exe and dll files under Client, including
       /// subfolders, with pdb files excluded.
       /// </summary>
       private static void OB_SerializeFileType(string path)
       {
          FolderFiles item = new FolderFiles();
          item.FilesType = "*.exe;*.dll";
          item.ExcludeFilesType = "*.pdb";
          item.Folder = "Client";
          item.IncludeChildDir = true;

          Folder folder = new Folder();

          List<FolderFiles> list = new List<FolderFiles>();
          list.Add(item);

          folder.FilesList = list;

          TUtility.SerializeXmlFile(folder, path);
       }


    }
}
