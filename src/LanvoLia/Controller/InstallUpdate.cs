/*
 * Downloads an update archive, unpacks it into a fresh timestamped temp folder under the update
 * directory, and copies its contents over the destination folder. IntallUpdateWork runs the steps
 * in order: prepare the folder, check for the target process, download, extract, check again,
 * copy, delete the folder, then optionally start a follow-up program. Progress goes out through
 * the static UpdateControlEvent as label text and as progress-bar values of 30, 60 and 100. The
 * private helpers all use the temp folder path that PrepareTempFolder sets, so that method must
 * run first.
 */
using System;
using System.Collections.Generic;
using LanvoLia.Model;
using Ionic.Zip;
using System.IO;
using LanvoLia.UI;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using CheckUpdate;
using LanvoLia.Tools;
using System.Globalization;

namespace LanvoLia.Controller
{
    public class InstallUpdate
    {
        /// <summary>
        /// Static, so every instance raises this to the same subscribers. Label updates carry a
        /// value of 0, and progress updates carry empty text.
        /// </summary>
        public static event EventHandler<UpdateUIEventArgs> UpdateControlEvent;

        private void OnUpdateControl(UpdateUIEventArgs e)
        {
            if (UpdateControlEvent != null)
            {
                UpdateControlEvent(this, e);
            }
        }

        private string tempDownloadFolder = "";
        private string processToEnd = "";
        private string downloadFile = "";
        private string URL = "";
        private string destinationFolder = "";
        /// <summary>
        /// Computed once per instance at construction, and the timestamped temp folders are created
        /// beneath it.
        /// </summary>
        private string updateFolder = AppUpdatePath.BaseDir() + StringTable.ResourceKeys.ial6wdwgCG(52);
        private string postProcessFile = "";
        private string postProcessCommand = "";

        public InstallUpdate(string strUrl, string strDownloadFile, string strDestFolder, string strProcessToEnd, string strPostProcess, string strStartupCommand)
        {
            URL = strUrl;
            downloadFile = strDownloadFile;
            destinationFolder = strDestFolder;
            processToEnd = strProcessToEnd;
            postProcessFile = strPostProcess;
            postProcessCommand = strStartupCommand;
        }

        private void ExtractZip(string sZipFileName, string strPath)
        {
            using (ZipFile zip = ZipFile.Read(sZipFileName))
            {
                zip.ExtractAll(strPath);    //解壓縮檔案到特定目錄
            }
        }

        private void PrepareTempFolder()
        {
            if (!Directory.Exists(updateFolder))
                Directory.CreateDirectory(updateFolder);
            // The name comes from the current time formatted with the invariant culture, so it
            // does not vary with the user's locale. A leftover folder of the same name is removed,
            // so extraction always starts in an empty folder.
            tempDownloadFolder = updateFolder + DateTime.Now.ToString(StringTable.ResourceKeys.ial6wdwgCG(74), CultureInfo.InvariantCulture) + StringTable.ResourceKeys.ial6wdwgCG(94);
            if (Directory.Exists(tempDownloadFolder))
            {
                Directory.Delete(tempDownloadFolder, true);
            }
            Directory.CreateDirectory(tempDownloadFolder);
        }
        private void RunPostProcess()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = postProcessFile;
            startInfo.Arguments = postProcessCommand;
            Process.Start(startInfo);
        }
        private void DeleteTempFolder()
        {
            if (Directory.Exists(tempDownloadFolder))
                Directory.Delete(tempDownloadFolder, true);
        }
        private string GetRelativePath(string fullPath, string basePath)
        {
            Uri fullUri = new Uri(fullPath);
            // 檢查basePath的結尾是否為路徑分隔符號
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // 確保basePath的結尾為路徑分隔符號
                basePath += Path.DirectorySeparatorChar;
            }
            // Without the trailing separator, the last segment counts as a file name, and every
            // result would start with that folder's name.
            Uri baseUri = new Uri(basePath);
            return Uri.UnescapeDataString(baseUri.MakeRelativeUri(fullUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }

        //從下載暫存檔目錄 搬回原來的程式目錄
        private void CopyFilesToDestination()
        {
            DirectoryInfo info = new DirectoryInfo(tempDownloadFolder);
            FileInfo[] files = info.GetFiles(StringTable.ResourceKeys.ial6wdwgCG(100), SearchOption.AllDirectories);
            // All relative paths are gathered before any copying begins.
            List<string> pathList = new List<string>();
            foreach (FileInfo file in files)
            {
                string relative = GetRelativePath(file.FullName, tempDownloadFolder);
                Debug.WriteLine(relative);
                pathList.Add(relative);
            }

            foreach (string path in pathList)
            {
                // Skips the downloaded archive itself. This ordinal comparison matches only when
                // downloadFile names a file at the top of the temp folder.
                if (path != downloadFile)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(destinationFolder, path)));
                        System.IO.File.Copy(Path.Combine(tempDownloadFolder, path), Path.Combine(destinationFolder, path), true);
                    }
                    catch (Exception ex)
                    {
                        // A failed file is reported and the loop continues, so one error still
                        // leaves the other files copied.
                        MyMessageBox.Show(StringTable.ResourceKeys.ial6wdwgCG(106) + ex.Message, eMessageBoxStyle.Error);
                    }
                }
            }
        }

        private void OnDownloadProgress(ByteArgs e)
        {
        }

        public void IntallUpdateWork()
        {
            PrepareTempFolder();

            //檢查執行中的主程式
            //若有執行中的主程式，直接結束安裝程序
            if (CheckRunningProcess() == DialogResult.Cancel)
                return;

            // Runs synchronously on the calling thread, as do the one-second sleeps after each
            // stage.
            WebDownloader.downloadFromWeb(URL, downloadFile, tempDownloadFolder);   //檔案下載到暫存檔
            OnUpdateControl(new UpdateUIEventArgs(UIType.Label, 0, Messages.MessageStrings.LocalizedText23()));
            OnUpdateControl(new UpdateUIEventArgs(UIType.ProgressBar, 30, ""));
            Thread.Sleep(1000);
            // Plain concatenation, so tempDownloadFolder must already end with a separator.
            ExtractZip(tempDownloadFolder + downloadFile, tempDownloadFolder);   //解壓縮到暫存檔目錄

            OnUpdateControl(new UpdateUIEventArgs(UIType.Label, 0, Messages.MessageStrings.LocalizedText20()));
            OnUpdateControl(new UpdateUIEventArgs(UIType.ProgressBar, 60, ""));
            Thread.Sleep(1000);

            // A second check right before overwriting. Cancelling here or at the first check
            // returns without deleting the temp folder.
            if (CheckRunningProcess() == DialogResult.Cancel)
                return;

            CopyFilesToDestination();
            OnUpdateControl(new UpdateUIEventArgs(UIType.Label, 0, Messages.MessageStrings.LocalizedText27()));
            Thread.Sleep(1000);

            DeleteTempFolder();

            //離開解壓縮對話窗
            OnUpdateControl(new UpdateUIEventArgs(UIType.ProgressBar, 100, ""));

            // An empty postProcessFile skips the launch, and the started program is not waited on.
            if (postProcessFile != "")
                RunPostProcess();
        }

        private DialogResult CheckRunningProcess()
        {
            // Stays None when no process matches or when enumeration throws, which lets the
            // install continue. With several matches, a dialog shows for each one and the last
            // answer wins.
            DialogResult ret = DialogResult.None;
            try
            {
                //檢查執行中的主程式 - 如果該程式為執行中
                //提示使用者關閉該程式
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    //執行中的程式名稱是否一樣?
                    if (process.ProcessName == processToEnd)
                    {
                        using (DlgDetectAppRun dlgAppRun = new DlgDetectAppRun(processToEnd))
                        {
                            ret = dlgAppRun.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
    }
}
