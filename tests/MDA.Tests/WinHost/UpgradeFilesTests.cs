using System;
using System.IO;
using System.Linq;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Download;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.WinHost
{
    /// <summary>
    /// The upgrade files of the server manager (its Publish menu) and the server upgrader that applies the server's.
    /// </summary>
    public class UpgradeFilesTests
    {
        /// <summary>Building the client files packs each listed install file into ClientApp under its install folder and
        /// lists exactly the packed files in the manifest; a listed file is served as it stands in the install.</summary>
        [Fact]
        public void TheBuiltClientFilesAreWhatTheManifestLists()
        {
            DownloadServices download = new DownloadServices();
            download.CompressClientFiles();
            string clientApp = Path.Combine(PathService.InstallPath, "ClientApp");
            FileManifest manifest = (FileManifest)TUtility.DeserializeXmlFile(typeof(FileManifest), Path.Combine(clientApp, "manifest.v"));
            var built = Directory.GetFiles(clientApp, "*.deploy", SearchOption.AllDirectories)
                .Select(f => f.Substring(clientApp.Length + 1, f.Length - clientApp.Length - 1 - ".deploy".Length));
            Assert.Equal(built.OrderBy(f => f), manifest.Files.Select(f => f.Id).OrderBy(f => f));

            FilesInfo dll = manifest.Files.Single(f => f.Id == Path.Combine("Bin", "MDA.Base.dll"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(PathService.InstallPath, dll.Id)),
                TZip.Decompress2Bytes(download.GetFileBytes(dll.FileName, dll.PathName, 1)));
        }

        /// <summary>Run right after the server files are built, the upgrader finds nothing to update.</summary>
        [Fact]
        public void TheUpgraderKeepsTheFilesJustPacked()
        {
            new DownloadServices().CompressServerFiles();
            Assert.Empty(Welroren.MDA.HostStartup.Startup.UpgradeFiles(PathService.InstallPath));
        }

        /// <summary>The upgrader unpacks a built server file over an older install file and keeps a newer one.</summary>
        [Fact]
        public void TheUpgraderCopiesANewerFileOverAnOlderOne()
        {
            string install = PathService.GetTempDirectory();
            try
            {
                FileManifest manifest = new FileManifest();
                foreach (string name in new[] { "old.dll", "new.dll" })
                {
                    manifest.Files.Add(new FilesInfo { FileName = name, PathName = "Bin" });
                    Directory.CreateDirectory(Path.Combine(install, "ServerApp", "Bin"));
                    File.WriteAllBytes(Path.Combine(install, "ServerApp", "Bin", name + ".deploy"), TZip.Compress2Bytes(new byte[] { 2 }));
                    Directory.CreateDirectory(Path.Combine(install, "Bin"));
                    File.WriteAllBytes(Path.Combine(install, "Bin", name), new byte[] { 1 });
                    File.SetLastWriteTime(Path.Combine(install, "Bin", name), DateTime.Now.AddDays(name == "old.dll" ? -1 : 1));
                }
                TUtility.SerializeXmlFile(manifest, Path.Combine(install, "ServerApp", "manifest.v"));

                Assert.Equal(new[] { Path.Combine("Bin", "old.dll") }, Welroren.MDA.HostStartup.Startup.UpgradeFiles(install));
                Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(Path.Combine(install, "Bin", "old.dll")));
                Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(install, "Bin", "new.dll")));
            }
            finally
            {
                Directory.Delete(install, true);
            }
        }
    }
}
