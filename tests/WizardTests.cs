/*
 * Tests drive the update wizard form through its pages and buttons, using TestSupport helpers to
 * prepare a start, click buttons by name and check which page is shown. A local TestServer serves
 * the version file and package, so each wizard step's outcome can be read from the static
 * UpdateStatus.Result. Other tests cover the help button, the single-instance mutex and the
 * WaitWindow worker helper.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CheckUpdate;
using Jacksonsoft;
using Microsoft.Win32;
using SingleInstanceGuard;
using Xunit;
using static LanvoLia.Tests.TestSupport;

namespace LanvoLia.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartShowsTheWelcomePage()
        {
            PrepareStart("http://localhost/");
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                Assert.True(form.Visible);
                Assert.True(PageShown(form, "wizardWelcomePage"));
            }
        }

        [Fact]
        public void StartClosesAfterItsErrorBoxWithoutTheGameOrItsInstallPath()
        {
            PrepareStart("http://localhost/");
            File.Delete(GameExe);
            FrmMain form = new FrmMain();
            WithDialogsClosed(form.Show);
            // After the error box is closed the form is no longer visible, meaning it closed
            // itself instead of showing the wizard.
            Assert.False(form.Visible);

            // PrepareStart runs again so the game file is back, and only the registry value is
            // missing in this second case.
            PrepareStart("http://localhost/");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppKey))
                key.DeleteValue("InstallPath");
            form = new FrmMain();
            WithDialogsClosed(form.Show);
            Assert.False(form.Visible);
        }

        [Fact]
        public void NextWalksThroughThePagesToTheFinalPageWithItsResult()
        {
            using (TestServer server = new TestServer())
            {
                PrepareStart(server.Url);
                // The package is ten zero bytes, so it can be served but not unpacked.
                server.Files["pkg.zip"] = new byte[10];
                // Offering 1.5 makes the wizard go on to install, while offering 1.0 below ends at
                // once with no new version.
                server.Files["version.txt"] = server.VersionFile("1.5", "pkg.zip");
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Click(form, "Next");
                    Assert.True(PageShown(form, "wizardPageBase_CheckNewVersion"));
                    // The package is no zip: the install fails, and the final page says so.
                    Click(form, "Next");
                    // Polls for up to 10 seconds (200 × 50 ms), pumping messages so the background
                    // install can switch the wizard to its final page.
                    for (int i = 0; i < 200 && !PageShown(form, "wizardFinalPage1"); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.Equal(UpdateStatus.UpdateResult.DownloadFileFailed, UpdateStatus.Result);
                }

                server.Files["version.txt"] = server.VersionFile("1.0", "pkg.zip");
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Click(form, "Next");
                    Assert.True(PageShown(form, "wizardFinalPage1"));
                    Assert.Equal(UpdateStatus.UpdateResult.NewVersionUnavailable, UpdateStatus.Result);
                }
            }
        }

        [Fact]
        public void CancelClosesTheProgram()
        {
            PrepareStart("http://localhost/");
            FrmMain form = new FrmMain();
            form.Show();
            ((UtilityLibrary.Wizards.WizardForm)form.Controls[0]).ShowCancelConfirm = false;
            Click(form, "Cancel");
            Assert.False(form.Visible);
        }

        [Fact]
        public void HelpOpensTheHelpFileUnderTheInstallFolder()
        {
            string installPath = PrepareStart("http://localhost/");
            string viewer = Path.Combine(NewTempDir(), "viewer.sh");
            string record = viewer + ".txt";
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + record + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                Click(form, "Help");
            }
            // Waits up to 5 seconds (50 × 100 ms) for the viewer script to write its record.
            for (int i = 0; i < 50 && !File.Exists(record); i++)
                Thread.Sleep(100);
            string opened = File.ReadAllText(record).Trim();
            // The opened target must be a path inside the install folder that ends with the help
            // file's "::/" topic suffix.
            Assert.StartsWith(installPath + Path.DirectorySeparatorChar, opened);
            Assert.EndsWith("::/LanvoLiaHelp.chm", opened);
        }

        [Fact]
        public void ASecondStartSeesTheFirst()
        {
            // A second mutex with the same name must find it already created, which is how a later
            // start detects the first.
            SingleInstance.GetInstance();
            bool createdNew;
            using (new Mutex(false, UpdateConfig.Instance.MutexName, out createdNew))
                Assert.False(createdNew);
        }

        [Fact]
        public void WaitWindowReturnsTheWorkersResultAndRethrowsItsError()
        {
            // Show returns whatever the worker puts in e.Result, and an exception thrown in the
            // worker reaches the caller.
            Assert.Equal(42, WaitWindow.Show((s, e) => { e.Window.Message = "working"; e.Result = 42; }, null));
            Assert.Throws<InvalidOperationException>(() => WaitWindow.Show((s, e) => { throw new InvalidOperationException(); }, null));
        }
    }
}
