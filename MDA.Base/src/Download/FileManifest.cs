/*
 * Holds a serializable list of FilesInfo entries and finds one by its Id.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base.Download
{
    [Serializable()]
    public class FileManifest
    {
        private List<FilesInfo> m_Files;
        public List<FilesInfo> Files
        {
            get { return m_Files; }
            set { m_Files = value; }
        }

        public FileManifest()
            : base()
        {
            this.Files = new List<FilesInfo>();
        }

        /// <summary>
        /// Linear scan that returns the first entry whose Id equals name (ordinal, case-sensitive
        /// string equality), or null when none matches.
        /// </summary>
        internal FilesInfo FindByName(string name)
        {
            foreach (FilesInfo fi in Files)
            {
                if (fi.Id == name)
                {
                    return fi;
                }
            }
            return null;
        }
    }
}
