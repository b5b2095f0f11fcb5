/*
 * Compares a source directory tree with a destination tree and copies over files that are missing
 * or differ. CompareDir clears the shared list and walks the tree, recording destination paths
 * with a FileSyncType. Copy walks the same tree, creating directories and copying differing files,
 * then clears the list. Both walks use FileCompares, which reads both files byte by byte and can
 * itself write a NotExists entry into the list. Subdirectories are visited only when copySubDirs
 * is true.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    public class FileSync
    {
        private string sourceDir;
        private string desityDir;
        /// <summary>
        /// Keyed by destination path, so a caller reads the pending differences from List after
        /// CompareDir; Dictionary.Add throws if the same path is recorded twice.
        /// </summary>
        private Dictionary<string, FileSyncType> list;
        public Dictionary<string, FileSyncType> List
        {
            get { return list; }
        }

        public FileSync(string SourceDir, string DesitnyDir)
        {
            sourceDir = SourceDir;
            desityDir = DesitnyDir;
            list = new Dictionary<string, FileSyncType>();
        }

        public void CompareDir(bool copySubDirs)
        {
            list.Clear();
            Compares(sourceDir, desityDir, copySubDirs);
        }

        public void Copy(bool copySubDirs)
        {
            DirectoryCopy(sourceDir, desityDir, copySubDirs);
            // Clearing after the copy leaves List empty, including any entries FileCompares added
            // during the walk.
            list.Clear();
        }

        /// <summary>
        /// Recursive walk: each level records files of sourceDir whose counterpart under desityDir
        /// is absent (NotExists) or differs in content (ExistsNotSame), and identical files add
        /// nothing. An absent destination directory is itself recorded as NotExists, and its files
        /// then fall into the NotExists branch too.
        /// </summary>
        private void Compares(string sourceDir, string desityDir, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDir);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDir);
            }

            if (!Directory.Exists(desityDir))
            {  list.Add(desityDir,FileSyncType.NotExists);  }

            // Get the files in the directory and record the ones missing or different at the destination.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(sourceDir, file.Name);
                string desitypath = Path.Combine(desityDir, file.Name);
                if (!File.Exists(desitypath)) list.Add(desitypath, FileSyncType.NotExists);   
                else if (File.Exists(desitypath) && !FileCompares(temppath, desitypath))
                {
                    list.Add(desitypath, FileSyncType.ExistsNotSame);
                }
                    

            }
            

            // If comparing subdirectories, compare them and their contents too.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(desityDir, subdir.Name);
                    // The destination for a subdirectory is the current destination plus the
                    // subdirectory name, so the two trees are matched by relative path.
                    Compares(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Returns true when contents are equal. Identical path strings return true without
        /// reading, and a missing source throws. A missing destination is recorded in the list and
        /// returns false, and unequal lengths return false before any byte is read.
        /// </summary>
        private bool FileCompares(string sFileName, string dFileName)
        {
            if (sFileName == dFileName) return true;
            else
            {
                if (!File.Exists(sFileName)) throw new Exception("Source is null");
                if (!File.Exists(dFileName))
                {
                    list[dFileName] = FileSyncType.NotExists;
                    return false;
                }
                int sByte = 0, dByte = 0;
                using (FileStream s = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (FileStream d = new FileStream(dFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                if (s.Length != d.Length)
                {
                    s.Close();
                    d.Close();
                    return false;
                }

                // Reads one byte from each stream until they differ or both reach end of stream
                // (-1). Two equal 3-byte files both end at -1, giving a difference of 0.
                do
                {
                    sByte = s.ReadByte();
                    dByte = d.ReadByte();

                } while ((sByte == dByte) && (sByte != -1));

                s.Close();
                d.Close();
                return (sByte - dByte == 0);
                }
            }
        }
        private void DirectoryCopy(string sourceDir, string desityDir, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDir);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDir);
            }

            if (!Directory.Exists(desityDir))
            {
                Directory.CreateDirectory(desityDir);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(sourceDir, file.Name);
                string desitypath = Path.Combine(desityDir, file.Name);
                if (!file.Exists) file.CopyTo(desitypath, true);
                else if (file.Exists && !FileCompares(temppath, desitypath))
                { File.Copy(temppath, desitypath, true);  }
                    

            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(desityDir, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
