// Stand-in for SevenZipSharp (not served): the members that MDA.Utils' SevenZip class calls.
// The archive work is handed on to DotNetZip; archives are written in the zip format
// whatever ArchiveFormat asks for, and read back by the extractor.
using System;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;

namespace SevenZip
{
    public enum OutArchiveFormat
    {
        SevenZip,
        Zip
    }

    public abstract class SevenZipBase
    {
        public static string LibraryPath { get; private set; }

        /// <summary>The native library is not needed by this stand-in; the path is only kept.</summary>
        public static void SetLibraryPath(string libraryPath)
        {
            LibraryPath = libraryPath;
        }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        public OutArchiveFormat ArchiveFormat { get; set; }

        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            using (ZipFile zip = new ZipFile())
            {
                foreach (string file in fileFullNames)
                    zip.AddFile(file, "");
                zip.Save(archiveName);
            }
        }

        public void CompressDirectory(string directory, string archiveName)
        {
            CompressDirectory(directory, archiveName, null);
        }

        public void CompressDirectory(string directory, string archiveName, string password)
        {
            using (ZipFile zip = new ZipFile())
            {
                if (!String.IsNullOrEmpty(password))
                    zip.Password = password;
                zip.AddDirectory(directory);
                zip.Save(archiveName);
            }
        }

        public static byte[] CompressBytes(byte[] data)
        {
            return ZlibStream.CompressBuffer(data);
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string FArchiveName;

        public SevenZipExtractor(string archiveFullName)
        {
            FArchiveName = archiveFullName;
        }

        public void ExtractArchive(string directory)
        {
            using (ZipFile zip = ZipFile.Read(FArchiveName))
                zip.ExtractAll(directory, ExtractExistingFileAction.OverwriteSilently);
        }

        // nothing stays open between calls: each one reads the archive in its own using
        public void Dispose()
        {
        }

        public static byte[] ExtractBytes(byte[] data)
        {
            return ZlibStream.UncompressBuffer(data);
        }
    }
}
