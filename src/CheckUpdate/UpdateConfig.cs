using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CheckUpdate
{
    public class UpdateConfig
    {
        private const string ConfigFileName = "UpdateConfig.ini";

        public static readonly UpdateConfig Instance = new UpdateConfig();

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private UpdateConfig()
        {
            // FrmMain reads ExeFileName in a static field, which may happen before any settings file is read.
            values["ExeFileName"] = "kingfrield";
        }

        // The single-instance mutex name: the guard runs before any settings file is read.
        public string MutexName { get { return "LanvoLia.SingleInstance"; } }

        public string AppName { get { return Get("AppName"); } }

        public string ExeFileName { get { return Get("ExeFileName"); } }

        public string DownloadURL { get { return Get("DownloadURL"); } }

        public string VersionFileName { get { return Get("VersionFileName"); } }

        public string LocalAppVersion { get { return Get("LocalAppVersion"); } }

        public string RemoteAppVersion
        {
            get { return Get("RemoteAppVersion"); }
            set { values["RemoteAppVersion"] = value; }
        }

        public bool IsChecked
        {
            get { return Get("IsChecked") == bool.TrueString; }
            set { values["IsChecked"] = value.ToString(); }
        }

        // The folder that holds the named kind of files, relative to the program's folder.
        public string GetFilePath(string name)
        {
            return Get(name + "Path");
        }

        public void ReadConfigFile(string dir)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(dir, ConfigFileName)))
            {
                int pos = line.IndexOf('=');
                if (pos > 0)
                    values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
            }
        }

        public void SaveValues(string dir)
        {
            File.WriteAllLines(Path.Combine(dir, ConfigFileName), values.Select(v => v.Key + "=" + v.Value));
        }

        private string Get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }
}
