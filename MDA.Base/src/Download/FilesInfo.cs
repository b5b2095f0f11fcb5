/*
 * Holds one file's name, folder, MD5 checksum, size text and copy flag, and joins folder and name
 * into a relative path used as the file's identifier.
 */
using System;

namespace Welroren.MDA.Base.Download
{
    [Serializable]
    public class FilesInfo
    {
        #region 变量
        private string filename;
        private string pathname;
        private string md5;
        private string i_size;
        private bool iscopy;
        #endregion

        #region 属性
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        public string PathName
        {
            get { return pathname; }
            set { pathname = value; }
        }
        public string MD5
        {
            get { return md5; }
            set { md5 = value; }
        }
        /// <summary>
        /// Path.Combine turns pathname "bin" and filename "a.dll" into "bin\a.dll"; it throws if
        /// either is null, so set both before reading Id.
        /// </summary>
        public string Id
        {
            get { return System.IO.Path.Combine(pathname, filename); }
        }

        public string Size
        {
            get { return i_size; }
            set { i_size = value; }
        }
        public bool IsCopy
        {
            get { return iscopy; }
            set { iscopy = value; }
        }
        #endregion
    }
}
