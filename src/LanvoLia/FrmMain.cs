/*
 * Runs a four-page wizard that updates an installed program to the version published on a download
 * server. On load, the form requires a named executable in its own folder and an "InstallPath"
 * registry value; from that value it builds the program path that is launched after the update.
 * Pressing Next on the welcome page checks connectivity, fetches the version information into
 * m_UpdateInfo, compares versions and confirms the package URL. Pressing Next on the check page
 * starts a background worker that runs the install, while download and install events are
 * marshalled back to the UI thread to move the progress bars. Every outcome is written to the
 * static UpdateStatus.Result, which the final page reads to pick its message; CheckUpdate repeats
 * the version check without any UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jacksonsoft;

using CheckUpdate;

using LanvoLia.Model;
using UtilityLibrary.Wizards;
using Ionic.Zip;
using LanvoLia.Controller;
using LanvoLia.Tools;
using Messages;
using UpdateFileHelpers;
using HelpDisplay;


namespace LanvoLia
{
    public class FrmMain : Form
    {
        public const string updaterPrefix = "M1234_";
       
        public const string updateSuccess = "UpdateMe has been successfully updated";
        public const string updateCurrent = "No updates available for UpdateMe";
        public const string updateInfoError = "Error in retrieving UpdateMe information";

        /// <summary>
        /// Set once, when the class is first used, from whatever UpdateConfig.Instance holds at
        /// that moment; it is only passed to RunInstallUpdate as the process to end.
        /// </summary>
        private static string processToEnd = UpdateConfig.Instance.ExeFileName;
        /// <summary>
        /// Stays null until FrmMain_Load finds the registry install path; the worker then passes it
        /// to RunInstallUpdate.
        /// </summary>
        private static string postProcess = null;
        /// <summary>
        /// Becomes true once the install worker has started, so Next on either page never starts it
        /// again; a BackgroundWorker that is still busy would throw on a second RunWorkerAsync.
        /// </summary>
        private bool m_bUpdateOnce = false;
        /// <summary>
        /// Holds the list from UpdateChecker.Check. It is filled on the welcome page and read by
        /// the worker: index 1 is compared as the remote version, index 4 is appended to
        /// DownloadURL, and indexes 3 and 4 go to RunInstallUpdate.
        /// </summary>
        private List<string> m_UpdateInfo=null;

        /// <summary>
        /// Full path of the updater executable in the startup folder, handed to RunInstallUpdate.
        /// </summary>
        public static string updater = System.Windows.Forms.Application.StartupPath + "\\CaldeNexUpdater.exe";
       

        #region wizard
        private IContainer components;
        private UtilityLibrary.Wizards.WizardForm wizardForm1;
        private UtilityLibrary.Wizards.WizardWelcomePage wizardWelcomePage;
        private System.Windows.Forms.ImageList imageList1;
        private UtilityLibrary.Wizards.WizardPageBase wizardPageBase_download;
        private UtilityLibrary.Wizards.WizardFinalPage wizardFinalPage1;
        private ProgressBar progressBar_download;
        private UtilityLibrary.Wizards.WizardPageBase wizardPageBase_CheckNewVersion;
        private Label label_checkVersion_Desc;
        private Label label_checkVersion_Desc2;
        private Label label_FileProgress;
        private BackgroundWorker backgroundWorker1;
        private Label label_totalProgress;
        private Label label_DownloadDesc;
        private ProgressBar progressBar_totalProgress;

 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the pages in the order welcome, check, download, final, with Index values 0 to 3.
        /// It also wires the wizard, page Load and worker events that drive the flow.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.wizardForm1 = new UtilityLibrary.Wizards.WizardForm();
            this.wizardWelcomePage = new UtilityLibrary.Wizards.WizardWelcomePage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.wizardPageBase_CheckNewVersion = new UtilityLibrary.Wizards.WizardPageBase();
            this.label_checkVersion_Desc2 = new System.Windows.Forms.Label();
            this.label_checkVersion_Desc = new System.Windows.Forms.Label();
            this.wizardPageBase_download = new UtilityLibrary.Wizards.WizardPageBase();
            this.label_DownloadDesc = new System.Windows.Forms.Label();
            this.progressBar_totalProgress = new System.Windows.Forms.ProgressBar();
            this.label_totalProgress = new System.Windows.Forms.Label();
            this.label_FileProgress = new System.Windows.Forms.Label();
            this.progressBar_download = new System.Windows.Forms.ProgressBar();
            this.wizardFinalPage1 = new UtilityLibrary.Wizards.WizardFinalPage();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.wizardPageBase_CheckNewVersion.SuspendLayout();
            this.wizardPageBase_download.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.wizardForm1, "wizardForm1");
            this.wizardForm1.Name = "wizardForm1";
            this.wizardForm1.PageIndex = 0;
            this.wizardForm1.Pages.AddRange(new UtilityLibrary.Wizards.WizardPageBase[] {
            this.wizardWelcomePage,
            this.wizardPageBase_CheckNewVersion,
            this.wizardPageBase_download,
            this.wizardFinalPage1});
            this.wizardForm1.Next += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.btnNext);
            this.wizardForm1.Finish += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.wizardForm1_FinishButtonClick);
            this.wizardForm1.Cancel += new UtilityLibrary.Wizards.WizardForm.WizardCancelEventHandler(this.wizardForm1_CancelButtonClick);
            this.wizardForm1.Help += new System.EventHandler(this.wizardForm1_Help);
            this.wizardForm1.WizardClosed += new System.EventHandler(this.wizardForm1_WizardClosed);

            this.wizardWelcomePage.BackColor = System.Drawing.Color.White;
            this.wizardWelcomePage.Description = "This application will update the {0} to its latest version on your computer.";
            this.wizardWelcomePage.Description2 = "It will be assumed that you have the {0} installed";
            this.wizardWelcomePage.HeaderImage = (System.Drawing.Image)LanvoLia.Properties.Resources.ImageResource06();
            this.wizardWelcomePage.HelpAvailable = true;
            this.wizardWelcomePage.ImageIndex = 3;
            this.wizardWelcomePage.ImageList = this.imageList1;
            this.wizardWelcomePage.Index = 0;
            this.wizardWelcomePage.Name = "wizardWelcomePage";
            resources.ApplyResources(this.wizardWelcomePage, "wizardWelcomePage");
            this.wizardWelcomePage.WizardPageParent = this.wizardForm1;
            this.wizardWelcomePage.Load += new System.EventHandler(this.wizardWelcomePage_Load);

            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");

            this.wizardPageBase_CheckNewVersion.Controls.Add(this.label_checkVersion_Desc2);
            this.wizardPageBase_CheckNewVersion.Controls.Add(this.label_checkVersion_Desc);
            this.wizardPageBase_CheckNewVersion.Description = "Checking for latest version";
            this.wizardPageBase_CheckNewVersion.HeaderImage = (System.Drawing.Image)LanvoLia.Properties.Resources.ImageResource03();
            this.wizardPageBase_CheckNewVersion.HelpAvailable = true;
            this.wizardPageBase_CheckNewVersion.ImageList = this.imageList1;
            this.wizardPageBase_CheckNewVersion.Index = 1;
            this.wizardPageBase_CheckNewVersion.Name = "wizardPageBase_CheckNewVersion";
            resources.ApplyResources(this.wizardPageBase_CheckNewVersion, "wizardPageBase_CheckNewVersion");
            this.wizardPageBase_CheckNewVersion.WizardPageParent = this.wizardForm1;
            this.wizardPageBase_CheckNewVersion.Load += new System.EventHandler(this.wizardPageBase_CheckNewVersion_Load);

            resources.ApplyResources(this.label_checkVersion_Desc2, "label_checkVersion_Desc2");
            this.label_checkVersion_Desc2.Name = "label_checkVersion_Desc2";

            resources.ApplyResources(this.label_checkVersion_Desc, "label_checkVersion_Desc");
            this.label_checkVersion_Desc.Name = "label_checkVersion_Desc";

            this.wizardPageBase_download.Controls.Add(this.label_DownloadDesc);

            this.wizardPageBase_download.Controls.Add(this.progressBar_totalProgress);
            this.wizardPageBase_download.Controls.Add(this.label_totalProgress);
            this.wizardPageBase_download.Controls.Add(this.label_FileProgress);
            this.wizardPageBase_download.Controls.Add(this.progressBar_download);
            this.wizardPageBase_download.Description = "Downloading and installing...";
            this.wizardPageBase_download.HeaderImage = (System.Drawing.Image)LanvoLia.Properties.Resources.ImageResource01();
            this.wizardPageBase_download.ImageList = this.imageList1;
            this.wizardPageBase_download.Index = 2;
            this.wizardPageBase_download.Name = "wizardPageBase_download";
            resources.ApplyResources(this.wizardPageBase_download, "wizardPageBase_download");
            this.wizardPageBase_download.WizardPageParent = this.wizardForm1;
            this.wizardPageBase_download.Load += new System.EventHandler(this.wizardPageBase_download_Load);

            resources.ApplyResources(this.label_DownloadDesc, "label_DownloadDesc");
            this.label_DownloadDesc.Name = "label_DownloadDesc";

            resources.ApplyResources(this.progressBar_totalProgress, "progressBar_totalProgress");
            this.progressBar_totalProgress.Name = "progressBar_totalProgress";

            resources.ApplyResources(this.label_totalProgress, "label_totalProgress");
            this.label_totalProgress.Name = "label_totalProgress";

            resources.ApplyResources(this.label_FileProgress, "label_FileProgress");
            this.label_FileProgress.Name = "label_FileProgress";

            resources.ApplyResources(this.progressBar_download, "progressBar_download");
            this.progressBar_download.Name = "progressBar_download";

            this.wizardFinalPage1.BackColor = System.Drawing.Color.White;
            this.wizardFinalPage1.Description = "The installation was completed";
            this.wizardFinalPage1.Description2 = "The program was successfully installed.\nClick finish to exit this application.";
            this.wizardFinalPage1.FinishPage = true;
            this.wizardFinalPage1.HeaderImage = (System.Drawing.Image)LanvoLia.Properties.Resources.ImageResource05();
            this.wizardFinalPage1.HelpAvailable = true;
            this.wizardFinalPage1.Index = 3;
            this.wizardFinalPage1.Name = "wizardFinalPage1";
            resources.ApplyResources(this.wizardFinalPage1, "wizardFinalPage1");
            this.wizardFinalPage1.Title = "";
            this.wizardFinalPage1.WelcomePage = true;
            this.wizardFinalPage1.WizardPageParent = this.wizardForm1;
            this.wizardFinalPage1.Load += new System.EventHandler(this.wizardFinalPage1_Load);

            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardForm1);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.wizardPageBase_CheckNewVersion.ResumeLayout(false);
            this.wizardPageBase_download.ResumeLayout(false);
            this.wizardPageBase_download.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public FrmMain()
        {
            // Required for Designer support
            InitializeComponent();

            // The subscription is to a static event, so the handler may be raised from the install
            // worker thread rather than the UI thread.
            InstallUpdate.UpdateControlEvent+=new EventHandler<UpdateUIEventArgs>(UpdateControlEvent);

             // Loads the configuration from the application base folder. Every
             // UpdateConfig.Instance value read later in the form depends on this call.
             UpdateConfig.Instance.ReadConfigFile(System.AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Shows install progress: Label events append a description to a fixed prefix, and
        /// ProgressBar events set the total bar to ProgressPos.
        /// </summary>
        private void UpdateControlEvent(object sender, UpdateUIEventArgs e)
        {
            MethodInvoker updateControl = delegate()
            {
                UpdateControlEvent(sender, e);
            };
            // When the call arrives off the UI thread, the method re-runs itself through Invoke on
            // the UI thread and returns, because only that thread may touch the controls.
            if (this.InvokeRequired)
                this.Invoke(updateControl);
            else
            {
                switch (e.UIControlType)
                {
                    case UIType.Label:
                        label_totalProgress.Text = MessageStrings.LocalizedText22() + e.Description;
                        break;
                    case UIType.ProgressBar:
                        this.progressBar_totalProgress.Value = e.ProgressPos;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Any failed precondition turns off the cancel confirmation, marks the wizard cancelled,
        /// shows an error and closes the form before a page can run.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            
            string filePath = Path.Combine(Application.StartupPath, "kingfrield.exe");
            
            if (!File.Exists(filePath))
            {
                wizardForm1.ShowCancelConfirm = false;
                wizardForm1.CancelCalled = true;
                MyMessageBox.Show("请将本程序放置于游戏根目录下,并且注意不能更改程序名字", eMessageBoxStyle.Error);
                Close();
                return;
            }
            else 
            {
                UpdateRegistry.RegistryConfigReader rh = new UpdateRegistry.RegistryConfigReader();
                string path = rh.ReadValue("InstallPath");//获得注册表中游戏安装路径
                // Without the install path the post-update executable cannot be located, so the
                // form closes.
                if (path == null)
                {
                    wizardForm1.ShowCancelConfirm = false;
                    wizardForm1.CancelCalled = true;
                    MyMessageBox.Show(String.Format(MessageStrings.LocalizedText02(), UpdateConfig.Instance.AppName), eMessageBoxStyle.Error);
                    Close();
                    return;
                }
                else
                {
                    // For example, an install path of C:\Game and an ExeFileName of App give
                    // C:\Game\App.exe.
                    postProcess = Path.Combine(path, UpdateConfig.Instance.ExeFileName+".exe");
                }
            }
           
        }

        private void wizardWelcomePage_Load(object sender, EventArgs e)
        {
            wizardWelcomePage.Description = String.Format(MessageStrings.LocalizedText24(), UpdateConfig.Instance.AppName);
            wizardWelcomePage.Description2 = String.Format(MessageStrings.LocalizedText25(), UpdateConfig.Instance.AppName);
            wizardWelcomePage.Title = MessageStrings.LocalizedText26();

        }


        /// <summary>
        /// Blocks behind a wait window while CanUpdateSoftwareAsync runs, then casts the Result
        /// that method set.
        /// </summary>
        private bool CanUpdateSoftware()
        {
            return (bool)Jacksonsoft.WaitWindow.Show(CanUpdateSoftwareAsync, null);
        }

        private void CanUpdateSoftwareAsync(object sender, WaitWindowEventArgs e)
        {
            e.Window.Message = MessageStrings.LocalizedText04();
            // Probes the version file's own URL, so the check covers reaching the update server as
            // well as general connectivity.
            if (!InternetTool.IsInternetAlive(UpdateConfig.Instance.DownloadURL + UpdateConfig.Instance.VersionFileName))
            {
                MyMessageBox.Show(MessageStrings.LocalizedText18(), eMessageBoxStyle.Error);
                e.Result = false;
            }
            else
                e.Result = true;
        }

        /// <summary>
        /// Runs the update checks on the welcome page and starts the install on the check page. On
        /// any failure it sets Step to 3, the Index of wizardFinalPage1, which then shows the
        /// failure text.
        /// </summary>
        private void btnNext(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)//点击 ">" 
        {
            WizardPageBase pageBase = (WizardPageBase)sender;
            if (pageBase.Equals(wizardWelcomePage))//欢迎页面
            {
                // After the install has started, returning to the welcome page skips every check.
                if (m_bUpdateOnce)
                {
                    return;
                }

              
                if (!CanUpdateSoftware())
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.InternetConnFail;
                    e.Step = 3;
                    return;
                }


                // The version file is downloaded into the configured Temp folder under
                // AppUpdatePath.BaseDir().
                UpdateChecker checker = new UpdateChecker(UpdateConfig.Instance.DownloadURL, UpdateConfig.Instance.VersionFileName, AppUpdatePath.BaseDir()+ UpdateConfig.Instance.GetFilePath("Temp"), 1);

                m_UpdateInfo = checker.Check();
                // A null list means the version information could not be retrieved, so the result
                // is recorded as a download failure.
                if (m_UpdateInfo == null)
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                    e.Step = 3;
                    return;
                }

                // The versions are compared as decimals, so a remote 2.1 against a local 2.05
                // gives 2.1 > 2.05 and the wizard goes on to the check page.
                if (Decimal.Parse(m_UpdateInfo[1]) > Decimal.Parse(UpdateConfig.Instance.LocalAppVersion))
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionAvailable;
                }
                else
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionUnavailable;
                    e.Step = 3;
                    return;
                }

                // Ensures the package named in m_UpdateInfo[4] exists on the server before the
                // user is sent toward the install.
                if (!UpdateFileUtils.UrlExists(UpdateConfig.Instance.DownloadURL + m_UpdateInfo[4]))
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                    e.Step = 3;
                    return;
                }

            }
            else if (pageBase.Equals(wizardPageBase_CheckNewVersion))
            {
                if (!m_bUpdateOnce)
                {
                    // Hides all buttons while the worker runs, so the user cannot navigate or
                    // finish mid-install; RunWorkerCompleted restores Finish.
                    wizardForm1.WizardButtons = WizardForm.TWizardsButtons.None;//无按钮
                    backgroundWorker1.RunWorkerAsync();
                    m_bUpdateOnce = true;
                }
            }
            else if (pageBase.Equals(wizardPageBase_download))
            {
            }
        }

        private void wizardForm1_FinishButtonClick(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)//点击 Finish
        {
            Close();
        }

        private void wizardForm1_CancelButtonClick(object sender, UtilityLibrary.Wizards.WizardForm.EventWizardCancelArgs e)//点击 cancel
        {

            

        }

        private void wizardForm1_WizardClosed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Maps UpdateStatus.Result to the final page's second line. NewVersionAvailable matches no
        /// branch, so the text set in InitializeComponent remains.
        /// </summary>
        private void wizardFinalPage1_Load(object sender, EventArgs e)
        {

            wizardFinalPage1.Description = MessageStrings.LocalizedText15();
            if (UpdateStatus.Result == UpdateStatus.UpdateResult.UpdateSuccess)
            {
                wizardFinalPage1.Description2 = string.Format(MessageStrings.LocalizedText16(), UpdateConfig.Instance.AppName, UpdateConfig.Instance.AppName);
               
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.InternetConnFail)
            {
                wizardFinalPage1.Description2 = MessageStrings.LocalizedText18();
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.NewVersionUnavailable)
            {
                wizardFinalPage1.Description2 = MessageStrings.LocalizedText21();
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.DownloadFileFailed)
            {
                wizardFinalPage1.Description2 = MessageStrings.LocalizedText14();
            }
        }

        private void wizardPageBase_download_Load(object sender, EventArgs e)
        {

            label_DownloadDesc.Text = String.Format(MessageStrings.LocalizedText11(), UpdateConfig.Instance.AppName);
            label_FileProgress.Text = MessageStrings.LocalizedText10();
            label_totalProgress.Text = MessageStrings.LocalizedText22();
            wizardPageBase_download.Title = MessageStrings.LocalizedText12();
            wizardPageBase_download.Description = MessageStrings.LocalizedText13();
        }

        private void wizardPageBase_CheckNewVersion_Load(object sender, EventArgs e)
        {

            wizardPageBase_CheckNewVersion.Title = MessageStrings.LocalizedText08();
            wizardPageBase_CheckNewVersion.Description = MessageStrings.LocalizedText05();
            label_checkVersion_Desc.Text = String.Format(MessageStrings.LocalizedText06(), UpdateConfig.Instance.AppName);
            label_checkVersion_Desc2.Text = MessageStrings.LocalizedText07();

        }

        /// <summary>
        /// Runs on a thread-pool thread. An exception thrown by RunInstallUpdate is not caught
        /// here; BackgroundWorker passes it to RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Subscribes to a static event; because m_bUpdateOnce lets this worker run only once,
            // the handler is added only once.
            WebDownloader.bytesDownloaded += new BytesDownloadedEventHandler(webDL_bytesDownloaded);

            UpdateRegistry.RegistryConfigReader rh = new UpdateRegistry.RegistryConfigReader();
            // The registry is read again here instead of reusing postProcess, because
            // RunInstallUpdate needs the install folder itself.
            string installPath = rh.ReadValue("InstallPath");

            UpdateFileUtils.RunInstallUpdate(m_UpdateInfo[3], m_UpdateInfo[4], installPath, processToEnd, postProcess, "", updater);
        }

        /// <summary>
        /// Advances the file progress bar by each chunk, using the same self-invoking pattern as
        /// UpdateControlEvent to reach the UI thread.
        /// </summary>
        private void webDL_bytesDownloaded(ByteArgs e)
        {
            
            MethodInvoker updateProgress = delegate()
            {
                webDL_bytesDownloaded(e);
            };
            if (this.InvokeRequired)
                 this.Invoke(updateProgress);
            else
            {
                progressBar_download.Maximum = e.total;
                // A chunk that would push Value past Maximum is dropped: with a total of 1000,
                // Value 900 and a chunk of 150, 1050 exceeds 1000, so the bar stays at 900.
                if (progressBar_download.Value + e.downloaded <= progressBar_download.Maximum)
                {
                    progressBar_download.Value += e.downloaded;
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread when the worker was started from it, so
        /// the wizard can be changed directly.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Any exception from the install counts as DownloadFileFailed; the outcome is set
            // before StepNext so the final page's Load handler reads it.
            UpdateStatus.Result = e.Error == null ? UpdateStatus.UpdateResult.UpdateSuccess : UpdateStatus.UpdateResult.DownloadFileFailed;
            wizardForm1.StepNext(3);
            wizardForm1.WizardButtons = WizardForm.TWizardsButtons.OnlyFinishEnabled;
        }

        private void wizardForm1_Help(object sender, EventArgs e)
        {
            HelpViewer.ShowHelpTopic(this, "LanvoLiaHelp.chm");
        }

        /// <summary>
        /// Repeats the welcome-page checks without UI, logging the result to the console. On a
        /// newer version it saves the remote version and a checked flag to the configuration before
        /// it checks the package URL.
        /// </summary>
        public static UpdateStatus.UpdateResult CheckUpdate()
        {
            UpdateConfig.Instance.ReadConfigFile(System.AppDomain.CurrentDomain.BaseDirectory);
           
            UpdateChecker checker = new UpdateChecker(UpdateConfig.Instance.DownloadURL, UpdateConfig.Instance.VersionFileName, AppUpdatePath.BaseDir() + UpdateConfig.Instance.GetFilePath("Temp"), 1);

            List<string> updateInfo = checker.Check();
            if (updateInfo == null)
            {
                UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                Console.WriteLine(UpdateStatus.Result.ToString());
                return UpdateStatus.Result;
            }

            if (Decimal.Parse(updateInfo[1]) > Decimal.Parse(UpdateConfig.Instance.LocalAppVersion))
            {
                UpdateConfig.Instance.RemoteAppVersion = updateInfo[1];
                UpdateConfig.Instance.IsChecked = true;
                // The values are saved before the package URL is checked, so they stay saved even
                // when that check then reports DownloadFileFailed.
                UpdateConfig.Instance.SaveValues(System.AppDomain.CurrentDomain.BaseDirectory);//新版本可用
                UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionAvailable;
            }
            else
            {
                UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionUnavailable;
                Console.WriteLine(UpdateStatus.Result.ToString());
                return UpdateStatus.Result;
            }
           
            if (!UpdateFileUtils.UrlExists(UpdateConfig.Instance.DownloadURL + updateInfo[4]))
            {
                UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                Console.WriteLine(UpdateStatus.Result.ToString());
                return UpdateStatus.Result;
            }

             // Reaching here means the package exists, so the result is still NewVersionAvailable.
             Console.WriteLine(UpdateStatus.Result.ToString());
            return UpdateStatus.Result;
        }
    }
}
