/*
 * Guards against a second running copy with a named mutex, whose name comes from the update
 * configuration and which is held in a lazily created singleton. EnsureSingleInstance releases the
 * mutex and returns false for the first instance. Otherwise it tells the user, asks the
 * application to exit and returns true.
 */
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using LanvoLia.Tools;

namespace SingleInstanceGuard
{
	internal class SingleInstance
	{
		private bool createdNew;
		private static Mutex mutex;
		private static SingleInstance m_instance;

		private SingleInstance()
		{
			createdNew = false;
			if (mutex == null)
				mutex = new Mutex(true, CheckUpdate.UpdateConfig.Instance.MutexName, out createdNew);
		}

		public static SingleInstance GetInstance()
		{
			if (m_instance == null)
				m_instance = new SingleInstance();
			return m_instance;
		}

		public bool EnsureSingleInstance()
		{
			bool result = true;
			if (createdNew)
			{
				mutex.ReleaseMutex();
				result = false;
			}
			else
			{
				MyMessageBox.Show(Messages.MessageStrings.LocalizedText01(), eMessageBoxStyle.Info);
				Application.Exit();
			}
			return result;
		}

		public static void RestartApplication()
		{
			Process.Start(Process.GetCurrentProcess().ProcessName + StringTable.ResourceKeys.ial6wdwgCG(0));
			Application.Exit();
		}
	}
}
