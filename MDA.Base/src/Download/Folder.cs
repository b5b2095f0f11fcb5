/*
 * Describes a download folder set: a list of FolderFiles entries plus a ';'-separated copy filter.
 * IsCopyFile tests a file name against that filter, and GetFolderByName picks an entry by folder
 * prefix.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base.Download
{
	[Serializable]
	public class Folder
	{
		List<FolderFiles> _FilesList;
		public List<FolderFiles> FilesList
		{
			get
			{
				return _FilesList;
			}
			set
			{
				_FilesList = value;
			}
		}

		string _CopyFilesType;

		public string CopyFilesType
		{
			get
			{
				return _CopyFilesType;
			}
			set
			{
				_CopyFilesType = value;
			}
		}

		List<Regex> _RegCopeFilter;

		private List<Regex> RegCopeFilter
		{
			get
			{
				if (_RegCopeFilter == null)
				{
					_RegCopeFilter = new List<Regex>();
					// Built once on first use: each ';'-separated part becomes a case-insensitive
					// regex through TStringHelper.FileFilter2RegMax.
					foreach (string s in this.CopyFilesType.Split(';'))
					{
						string sFileCopyFilter = s;
						RegCopeFilter.Add(new Regex(TStringHelper.FileFilter2RegMax(sFileCopyFilter), RegexOptions.IgnoreCase));
					}
				}
				return _RegCopeFilter;
			}
		}

		public bool IsCopyFile(string FileName)
		{
			foreach (Regex r in this.RegCopeFilter)
			{
				if (r.IsMatch(FileName)) return true;
			}
			return false;
		}

		public FolderFiles GetFolderByName(string folder)
		{
			foreach (FolderFiles f in FilesList)
			{
				// This is a prefix match, so the first entry in list order whose folder starts
				// with the argument wins, and null is returned when none does.
				if (f.Folder.StartsWith(folder))
				{
					return f;
				}
			}
			return null;
		}
	}
}
