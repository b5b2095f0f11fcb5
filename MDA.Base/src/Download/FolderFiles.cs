/*
 * Holds one folder's file selection rules: ';'-separated include and exclude filter strings, plus
 * whether child directories count. Each string is turned lazily into a list of case-insensitive
 * regexes. IsCompressFile combines them, so a name passes only when some include pattern matches
 * and no exclude pattern does.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Welroren.MDA.Utils;
using System.Drawing.Design;

namespace Welroren.MDA.Base.Download
{
	[Serializable]
	public class FolderFiles
	{
		private string _Folder;
		string _FileTypes;
		string _ExcludeFilesType;
		/// <summary>
		/// This cache is not serialized, so after deserialization it is null and gets rebuilt from
		/// ExcludeFilesType on first use.
		/// </summary>
		[NonSerialized()]
		List<Regex> _RegExCludeFilter;
		List<Regex> _RegFilter;

		#region Property

		public string Folder
		{
			get
			{
				return _Folder;
			}
			set
			{
				_Folder = value;
			}
		}
		public string FilesType
		{
			get
			{
				return _FileTypes;
			}
			set
			{
				// Clearing the cached list makes RegFilter rebuild from the new string on next
				// use, and the exclude setter does the same for its list.
				_FileTypes = value;
				_RegFilter = null;
			}
		}

		public string ExcludeFilesType
		{
			get
			{
				return _ExcludeFilesType;
			}
			set
			{
				_ExcludeFilesType = value;
				_RegExCludeFilter = null;
			}
		}
		bool _IncludeChildDir;

		public bool IncludeChildDir
		{
			get
			{
				return _IncludeChildDir;
			}
			set
			{
				_IncludeChildDir = value;
			}
		}

		private List<Regex> RegExCludeFilter
		{
			get
			{
				if (_RegExCludeFilter == null)
				{
					_RegExCludeFilter = new List<Regex>();
					foreach (string s in this.ExcludeFilesType.Split(';'))
					{
						string sFileCopyFilter = s;
						_RegExCludeFilter.Add(new Regex(TStringHelper.FileFilter2RegMax(sFileCopyFilter), RegexOptions.IgnoreCase));
					}
				}
				return _RegExCludeFilter;
			}
		}

		private List<Regex> RegFilter
		{
			get
			{
				if (_RegFilter == null)
				{
					_RegFilter = new List<Regex>();
					foreach (string s in this.FilesType.Split(';'))
					{
						string sFileCopyFilter = s;
						_RegFilter.Add(new Regex(TStringHelper.FileFilter2RegMax(sFileCopyFilter), RegexOptions.IgnoreCase));
					}
				}
				return _RegFilter;
			}
		}
		#endregion

		public bool IsCompressFile(string FileName)
		{
			foreach (Regex r in this.RegFilter)
			{
				if (r.IsMatch(FileName))
				{
					// Exclusion is checked only after an include match, so a name matched by both
					// lists returns false.
					foreach (Regex r2 in this.RegExCludeFilter)
					{
						if (r2.IsMatch(FileName)) return false;
					}
					return true;
				}
			}
			return false;
		}
		public FolderFiles()
		{
		}
	}
}
