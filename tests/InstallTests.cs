using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Ionic.Zip;
using LanvoLia.Controller;
using LanvoLia.Model;
using Microsoft.Win32;
using UpdateFileHelpers;
using UpdateRegistry;
using Xunit;
using static LanvoLia.Tests.TestSupport;

namespace LanvoLia.Tests
{
    public class InstallTests
    {
        private static byte[] Package()
        {
            using (ZipFile zip = new ZipFile())
            using (MemoryStream stream = new MemoryStream())
            {
                zip.AddEntry(StringTable.ResourceKeys.ial6wdwgCG(100), "new game file");
                zip.AddEntry("sub/" + StringTable.ResourceKeys.ial6wdwgCG(100), "new file in a new folder");
                zip.AddEntry("readme.txt", "not copied");
                zip.Save(stream);
                return stream.ToArray();
            }
        }

        [Fact]
        public void InstallCopiesThePackageFilesAndReportsProgress()
        {
            using (TestServer server = new TestServer())
            {
                server.Files["pkg.zip"] = Package();
                string dest = NewTempDir();
                List<int> progress = new List<int>();
                EventHandler<UpdateUIEventArgs> handler = (s, e) => { if (e.UIControlType == UIType.ProgressBar) progress.Add(e.ProgressPos); };
                InstallUpdate.UpdateControlEvent += handler;
                try
                {
                    WithDialogsClosed(() => UpdateFileUtils.RunInstallUpdate(server.Url, "pkg.zip", dest, "kingfrield", "", "", ""));
                }
                finally
                {
                    InstallUpdate.UpdateControlEvent -= handler;
                }
                Assert.Equal("new game file", File.ReadAllText(Path.Combine(dest, StringTable.ResourceKeys.ial6wdwgCG(100))));
                Assert.Equal("new file in a new folder", File.ReadAllText(Path.Combine(dest, "sub", StringTable.ResourceKeys.ial6wdwgCG(100))));
                Assert.False(File.Exists(Path.Combine(dest, "readme.txt")));
                Assert.Equal(new[] { 30, 60, 100 }, progress);

                // A broken package stops the install with its error.
                server.Files["pkg.zip"] = new byte[10];
                Assert.ThrowsAny<Exception>(() => UpdateFileUtils.RunInstallUpdate(server.Url, "pkg.zip", NewTempDir(), "kingfrield", "", "", ""));
            }
        }

        [Fact]
        public void CancelWhileTheGameRunsStopsTheInstall()
        {
            using (TestServer server = new TestServer())
            {
                server.Files["pkg.zip"] = Package();
                string dest = NewTempDir();
                string running = Process.GetCurrentProcess().ProcessName;
                WithDialogsClosed(() => UpdateFileUtils.RunInstallUpdate(server.Url, "pkg.zip", dest, running, "", "", ""));
                Assert.Empty(Directory.GetFiles(dest));
            }
        }

        [Fact]
        public void RegistryReadGivesTheValueOrNull()
        {
            string installPath = PrepareStart("http://localhost/");
            RegistryConfigReader reader = new RegistryConfigReader();
            Assert.Equal(installPath, reader.ReadValue("InstallPath"));
            Assert.Null(reader.ReadValue("NoSuchValue"));
        }
    }
}
