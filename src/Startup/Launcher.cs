/*
 * Picks one startup path: exit at once, run the update check when the first argument matches a
 * string-table entry, or open the main form.
 */
using System.Windows.Forms;
using LanvoLia;

namespace Startup
{
    internal static class Launcher
    {
        internal static void Main(string[] args)
        {
            // When this returns true, Main does nothing further and the process ends.
            if (SingleInstanceGuard.SingleInstance.GetInstance().EnsureSingleInstance())
            {
            }
            else if (args.Length > 0 && args[0] == StringTable.ResourceKeys.GetString(3450))
            {
                LanvoLia.FrmMain.CheckUpdate();
            }
            else
            {
                Application.EnableVisualStyles();
                // Must run before any window is created, so it precedes constructing FrmMain.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
            }
        }
    }
}
