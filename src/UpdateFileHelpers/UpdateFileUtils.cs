/*
 * Downloads update files, optionally unpacks zip archives with Ionic.Zip, moves prefixed files
 * into place and probes whether a URL answers. RunInstallUpdate hands the whole install job to
 * LanvoLia.Controller.InstallUpdate.
 */
using System;
using System.IO;
using System.Net;
using Ionic.Zip;

namespace UpdateFileHelpers
{
    internal class UpdateFileUtils
    {
        public static bool DownloadAndExtract(string strUrl, string name, string path, bool IsUnzip)
        {
            var result = CheckUpdate.WebDownloader.downloadFromWeb(strUrl, name, path);
            // The &= still calls doUnZip when the download returned false, so extraction is tried
            // either way; the archive path is path + name, so path must end with a separator.
            if (IsUnzip)
                result &= doUnZip(path + name, path);
            return result;
        }

        public static void RunInstallUpdate(string url, string downloadfile, string destfolder, string processname, string postprocessfile, string postprocesscommand, string postprocessargs)
        {
            LanvoLia.Controller.InstallUpdate iu = new LanvoLia.Controller.InstallUpdate(url, downloadfile, destfolder, processname, postprocessfile, postprocesscommand);
            iu.IntallUpdateWork();
        }
        private static bool doUnZip(string sZipFileName, string strPath)
        {
            // Any exception, such as a missing or corrupt archive, becomes false.
            try
            {
                using (Ionic.Zip.ZipFile zip = ZipFile.Read(sZipFileName))
                {
                    zip.ExtractAll(strPath);    //解壓縮檔案到特定目錄
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public static void MovePrefixedFiles(string pPrefileName, string pBaseDir)
        {
            DirectoryInfo dyinfo = new DirectoryInfo(pBaseDir);
            // The pattern prefix + ".*" selects files named with the prefix followed by a dot;
            // each target name is the file name with its first pPrefileName.Length characters cut
            // off.
            FileInfo[] files = dyinfo.GetFiles(pPrefileName + ".*");
            foreach (FileInfo file in files)
            {
                string new_file = pBaseDir + file.Name;
                string cpy_file = pBaseDir + @"\" + file.Name.Substring(pPrefileName.Length, file.Name.Length - pPrefileName.Length);
                // File.Move throws if the destination exists, so an old copy is deleted first.
                if (System.IO.File.Exists(cpy_file))
                {
                    System.IO.File.Delete(cpy_file);
                }
                System.IO.File.Move(new_file, cpy_file);
            }
        }
        public static bool UrlExists(string url)
        {
            HttpWebResponse response = null;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            bool Ret = false;
            // A HEAD request fetches only headers; HttpWebRequest throws WebException for error
            // statuses such as 404, so those return false, while errors from WebRequest.Create
            // escape the method.
            try
            {
                response = (HttpWebResponse)request.GetResponse();
                Ret = true;
            }
            catch (WebException)
            {
                return false;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return Ret;
        }
    }
}
