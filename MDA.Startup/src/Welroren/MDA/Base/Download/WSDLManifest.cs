/*
 * Serializable records for a download manifest: each file entry carries a path, name, MD5, size
 * and copy flag, and a container looks entries up by their combined path.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Welroren.MDA.Base.Download
{
    [Serializable]
    public class FilesInfo
    {
        public string FileName { get; set; }  //文件名
        public string PathName { get; set; }  //路径名
        public string MD5 { get; set; }
        public string Id {
            get
            {
                // Path.Combine throws if PathName or FileName is null.
                string t = Path.Combine(this.PathName, this.FileName);
                return t;
            }
        }
        public string Size { get; set; }
        /// <summary>
        /// 是否是拷贝文件
        /// </summary>
        public bool IsCopy { get; set; }

        public FilesInfo()
        {
        }
    }

    [Serializable]
    public class FileManifest
    {
        public List<FilesInfo> Files { get; set; }  // 文件列表

        public FileManifest()
        {
            Files = new List<FilesInfo>();
        }

        internal FilesInfo FindByName(string name)
        {
            foreach (FilesInfo info in Files)
            {
                // Exact string comparison against the combined path; returns the first match, or
                // null when nothing matches.
                if (info.Id == name)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
