using System.IO;
using System.Linq;
using CheckUpdate;
using Xunit;
using static LanvoLia.Tests.TestSupport;

namespace LanvoLia.Tests
{
    public class UpdateCheckTests
    {
        /// <summary>
        /// The same server answers four checks as its version file changes, and the result depends
        /// on both the version and whether the named package can be fetched.
        /// </summary>
        [Fact]
        public void ConsoleCheckReportsEachOutcomeAndSavesANewerVersion()
        {
            using (TestServer server = new TestServer())
            {
                WriteConfig(server.Url);
                server.Files["pkg.zip"] = new byte[10];
                server.Files["version.txt"] = server.VersionFile("1.5", "pkg.zip");
                // With version 1.5 the check returns NewVersionAvailable and writes
                // RemoteAppVersion and IsChecked back to ConfigFile.
                Assert.Equal(UpdateStatus.UpdateResult.NewVersionAvailable, FrmMain.CheckUpdate());
                string[] saved = File.ReadAllLines(ConfigFile);
                Assert.Contains("RemoteAppVersion=1.5", saved);
                Assert.Contains("IsChecked=True", saved);

                server.Files["version.txt"] = server.VersionFile("1.0", "pkg.zip");
                Assert.Equal(UpdateStatus.UpdateResult.NewVersionUnavailable, FrmMain.CheckUpdate());

                // A newer version whose package the server lacks reports DownloadFileFailed
                // instead of NewVersionAvailable.
                server.Files["version.txt"] = server.VersionFile("1.5", "missing.zip");
                Assert.Equal(UpdateStatus.UpdateResult.DownloadFileFailed, FrmMain.CheckUpdate());
            }
            // Once the server is disposed, the check also ends in DownloadFileFailed.
            Assert.Equal(UpdateStatus.UpdateResult.DownloadFileFailed, FrmMain.CheckUpdate());
        }

        [Fact]
        public void DownloadReportsChunksThatAddUpToTheFileAndFailsWithoutThrowing()
        {
            using (TestServer server = new TestServer())
            {
                // Casting i to byte wraps every 256, so bytes written out of order would fail the
                // content comparison.
                server.Files["big.bin"] = Enumerable.Range(0, 50000).Select(i => (byte)i).ToArray();
                string dir = NewTempDir() + Path.DirectorySeparatorChar;
                int sum = 0, total = 0;
                // The sum of each event's downloaded count should match the file length, and total
                // keeps the last reported total.
                BytesDownloadedEventHandler handler = e => { sum += e.downloaded; total = e.total; };
                WebDownloader.bytesDownloaded += handler;
                try
                {
                    Assert.True(WebDownloader.downloadFromWeb(server.Url, "big.bin", dir));
                }
                finally
                {
                    // bytesDownloaded is static, so the handler is removed even on failure to keep
                    // it from firing in other tests.
                    WebDownloader.bytesDownloaded -= handler;
                }
                Assert.Equal(50000, sum);
                Assert.Equal(50000, total);
                Assert.Equal(server.Files["big.bin"], File.ReadAllBytes(dir + "big.bin"));
                // A missing file returns false rather than throwing.
                Assert.False(WebDownloader.downloadFromWeb(server.Url, "missing.bin", dir));
            }
        }
    }
}
