/*
 * Compresses files or whole directories into 7z or zip archives, extracts archives into a folder,
 * and compresses or extracts byte arrays in memory. It is a thin wrapper over the SevenZip
 * library's compressor and extractor. The static constructor points that library at a native DLL
 * beside the application before any method runs. The file methods pick the archive format from the
 * archive name's extension and then hand the work to the library.
 */
using System;
using System.IO;
using SevenZip;
namespace Welroren.MDA.Utils
{
    public static class SevenZip
    {
        static SevenZip()
        {
            // The static constructor runs once, before the first use of any member.
            // TUtility.IsWin32 picks between the two DLL names, and the path is built from the
            // application's base directory, so the chosen DLL must sit there.
            if (TUtility.IsWin32)
                SevenZipBase.SetLibraryPath(AppDomain.CurrentDomain.BaseDirectory + "MDA.Zip_x86.dll");
            else
                SevenZipBase.SetLibraryPath(AppDomain.CurrentDomain.BaseDirectory + "MDA.Zip_x64.dll");
        }

        public static void CompressFiles(string archiveName, params string[] fullFileNames)
        {
            // The extension is lower-cased, so ".ZIP" also selects zip. Any other extension, or
            // none, gives the 7z format while the archive keeps the name it was given. For
            // example, "out.rar" is written in 7z format.
            string ext = Path.GetExtension(archiveName).ToLower();
            SevenZipCompressor sc;
            if (ext == ".7z")
            {
                sc = new SevenZipCompressor
                        {
                            ArchiveFormat = OutArchiveFormat.SevenZip
                        };
                sc.CompressFiles(archiveName, fullFileNames);
            }
            else if (ext == ".zip")
            {
                sc = new SevenZipCompressor
                        {
                            ArchiveFormat = OutArchiveFormat.Zip
                        };
                sc.CompressFiles(archiveName, fullFileNames);
            }
            else
            {
                sc = new SevenZipCompressor
                         {
                             ArchiveFormat = OutArchiveFormat.SevenZip
                         };
                sc.CompressFiles(archiveName, fullFileNames);
            }
        }
        /// <summary>
        /// 压缩某文件夹下的所有文件(否则是整个文件夹进行压缩)
        /// </summary>
        public static void CompressDirectory(string directory, string archiveName)
        {
            // Same format choice as CompressFiles. The directory is handed to the library whole.
            string ext = Path.GetExtension(archiveName).ToLower();
            SevenZipCompressor sc;
            if (ext == ".7z")
            {
                sc = new SevenZipCompressor
                         {
                             ArchiveFormat = OutArchiveFormat.SevenZip
                         };
                sc.CompressDirectory(directory, archiveName);
            }
            else if (ext == ".zip")
            {
                sc = new SevenZipCompressor
                {
                    ArchiveFormat = OutArchiveFormat.Zip
                };
                sc.CompressDirectory(directory, archiveName);
            }
            else
            {
                sc = new SevenZipCompressor
                         {
                             ArchiveFormat = OutArchiveFormat.SevenZip
                         };
                sc.CompressDirectory(directory, archiveName);
            }
        }
        /// <summary>
        /// 压缩某文件夹下的所有文件(否则是整个文件夹进行压缩)
        /// </summary>
        public static void CompressDirectory(string directory, string archiveName, string password)
        {
            // Same format choice again. The password goes to the library along with the directory,
            // whichever format was chosen.
            string ext = Path.GetExtension(archiveName).ToLower();
            SevenZipCompressor sc;
            if (ext == ".7z")
            {
                sc = new SevenZipCompressor
                        {
                            ArchiveFormat = OutArchiveFormat.SevenZip
                        };
                sc.CompressDirectory(directory, archiveName, password);
            }
            else if (ext == ".zip")
            {
                sc = new SevenZipCompressor
                {
                    ArchiveFormat = OutArchiveFormat.Zip
                };
                sc.CompressDirectory(directory, archiveName, password);
            }
            else
            {
                sc = new SevenZipCompressor
                        {
                            ArchiveFormat = OutArchiveFormat.SevenZip
                        };
                sc.CompressDirectory(directory, archiveName, password);
            }
        }

        /// <summary>
        /// 解压文件，解压后的文件存放于exportFolder文件夹
        /// </summary>
        public static void ExtractFiles(string SourceFile, string exportFolder)
        {
            // The using block disposes the extractor and so releases the source archive, even when
            // ExtractArchive throws.
            using (SevenZipExtractor Szip = new SevenZipExtractor(SourceFile))
                Szip.ExtractArchive(exportFolder);
        }

        public static byte[] CompressBytes(byte[] data)
        {
            // Both byte helpers work fully in memory and pass the array straight to the library's
            // static methods. No extension-based format choice applies to them.
            return SevenZipCompressor.CompressBytes(data);
        }

        public static byte[] ExtractBytes(byte[] data)
        {
            return SevenZipExtractor.ExtractBytes(data);
        }

    }
}
