using System.Windows.Forms;
using LanvoLia;

namespace Startup
{
    internal static class Launcher
    {
        internal static void Main(string[] e)
        {
            // A true result leaves Main without doing anything.
            if (SingleInstanceGuard.SingleInstance.GetInstance().EnsureSingleInstance())
            {
            }
            else if (e.Length > 0 && e[0] == StringTable.ResourceKeys.GetString(3450))
            {
                LanvoLia.FrmMain.CheckUpdate();
            }
            else
            {
                Application.EnableVisualStyles();
                // Must run before any window or control is created, otherwise it throws
                // InvalidOperationException.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
            }
        }
    }
}
