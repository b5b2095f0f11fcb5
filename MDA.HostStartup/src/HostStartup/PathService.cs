/*
 * Reports the installation folder: the current directory, or its parent when the current directory
 * is a Bin folder.
 */
using System;
using System.Security.Permissions;

namespace Welroren.MDA.HostStartup
{
    public class PathService
    {
        private static string _InstallPath;
        public static string InstallPath
        {
            get
            {
                _InstallPath =Environment.CurrentDirectory;
                // Recomputed on each read. For C:\App\Bin the result is C:\App\, which keeps the
                // trailing separator.
                if (_InstallPath.Substring(_InstallPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1).Equals("Bin", StringComparison.OrdinalIgnoreCase))
                    _InstallPath = _InstallPath.Substring(0,_InstallPath.LastIndexOf("Bin", StringComparison.OrdinalIgnoreCase));
                return _InstallPath;
            }
        }
    }
}
