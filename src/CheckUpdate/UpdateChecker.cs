using System.Collections.Generic;
using System.IO;

namespace CheckUpdate
{
    public class UpdateChecker
    {
        private readonly string url;
        private readonly string versionFileName;
        private readonly string tempPath;
        private readonly int tries;

        public UpdateChecker(string url, string versionFileName, string tempPath, int tries)
        {
            this.url = url;
            this.versionFileName = versionFileName;
            this.tempPath = tempPath;
            this.tries = tries;
        }

        // Fetches the version file and returns its lines, or null when it can't be fetched.
        public List<string> Check()
        {
            Directory.CreateDirectory(tempPath);
            for (int i = 0; i < tries; i++)
            {
                if (WebDownloader.downloadFromWeb(url, versionFileName, tempPath))
                    return new List<string>(File.ReadAllLines(tempPath + versionFileName));
            }
            return null;
        }
    }
}
