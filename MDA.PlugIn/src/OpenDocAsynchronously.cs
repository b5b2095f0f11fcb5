/*
 * Writes a byte array to a temporary file, opens it with Process.Start, and blocks the calling
 * thread while polling until that program seems done. If the file changed, it reads the file back
 * and deletes it. The row-based methods feed a DataRow byte column through OpenDoc and write back
 * only when the content changed.
 */
using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 打开文档/图形，并异步阻塞主线程
	/// </summary>
	public class OpenDocAsynchronously
	{
		public byte[] OpenDoc(string filepath, ref byte[] content)
		{
			byte[] rBrief = new byte[200];
			string TempFileName, TempFileExt, TempPath;

			string st = filepath;
			TempFileName = Path.GetFileName(st);
			TempFileExt = Path.GetExtension(st);
			TempPath = Path.GetTempPath();
			// Only the file name of filepath is kept, so an existing file with that name in the
			// temp folder is replaced.
			TempFileName = Path.Combine(TempPath, TempFileName);
			TempFileName = Path.ChangeExtension(TempFileName, TempFileExt);
			if (File.Exists(TempFileName)) File.Delete(TempFileName);
			FileStream stm = new FileStream(TempFileName, FileMode.CreateNew);
			BinaryWriter writer = new BinaryWriter(stm);
			writer.Write(content);
			writer.Close();
			stm.Close();
			FileInfo fi = new FileInfo(TempFileName);
			DateTime lastModiTime = fi.LastWriteTime;
			try
			{
				Process firstProcess = Process.Start(TempFileName);
				// When Process.Start returns no process, the last running process whose window
				// title contains the file name is used instead.
				if (firstProcess == null)
				{
					Process[] processCollection = Process.GetProcesses();
					foreach (Process process in processCollection)
					{
						if (process.MainWindowTitle.Contains(Path.GetFileName(TempFileName)))
							firstProcess = process;
					}
				}
				if (firstProcess != null)
				{
					// After a first three-second wait, it polls every three seconds. It stops when
					// the process exits or its main window handle differs from the one seen after
					// that first wait.
					Thread.Sleep(3000);
					int hwnd = 0;
					if (!firstProcess.HasExited) hwnd = firstProcess.MainWindowHandle.ToInt32();
					while (!firstProcess.HasExited)
					{
						Thread.Sleep(3000);
						if (firstProcess.HasExited || (Process.GetProcessById(firstProcess.Id).MainWindowHandle.ToInt32() != hwnd))
							break;
					}
				}

				FileInfo newFi = new FileInfo(TempFileName);
				// A changed last write time counts as an edit: content becomes the file's bytes,
				// and up to 200 of them go into rBrief. For example, a 50-byte file fills 50 bytes
				// and leaves 150 zero. If nothing changed, rBrief comes back all zero.
				if (lastModiTime != newFi.LastWriteTime)
				{
					FileStream reader = new FileStream(TempFileName, FileMode.Open, FileAccess.Read);
					byte[] buffer = new byte[reader.Length];
					reader.Read(buffer, 0, buffer.Length);
					Array.Copy(buffer, rBrief, Math.Min(rBrief.Length, buffer.Length));
					content = buffer;
					reader.Close();
				}
				newFi.Delete();

			}
			catch (Exception ex)
			{
				Welroren.MDA.Utils.TUtility.TrigFalse(ex.Message);
			}
			return rBrief;
		}

		public void OpenDoc(DataRow row)
		{
			if (row["DocContent"] == System.DBNull.Value) return;
			byte[] content = (byte[])row["DocContent"];
			byte[] rBrief = OpenDoc(row["FilePath"].ToString(), ref content);
			// The ref array is replaced only when the file changed, so a reference comparison with
			// the row value shows whether anything needs writing.
			if (content == (byte[])row["DocContent"]) return;
			row.BeginEdit();
			row["DocContent"] = content;
			row["RBrief"] = rBrief;
			row.EndEdit();
		}

		public void OpenImage(DataRow row, string contentfname, string filepath)
		{
			if (row[contentfname] == System.DBNull.Value) return;
			byte[] content = (byte[])row[contentfname];
			// The brief is discarded here, and filepath names a column rather than a path.
			OpenDoc(row[filepath].ToString(), ref content);
			if (content == (byte[])row[contentfname]) return;
			row.BeginEdit();
			row[contentfname] = content;
			row.EndEdit();
		}
	}
}
