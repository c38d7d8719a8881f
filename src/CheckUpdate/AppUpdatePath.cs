using System;
using System.IO;

namespace CheckUpdate
{
    public static class AppUpdatePath
    {
        // The program's folder, ending with a separator.
        public static string BaseDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }
    }
}
