using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using LanvoLia.Tools;

namespace SingleInstanceGuard
{
	internal class SingleInstance
	{
		private bool createdNew;
		private static Mutex instance;
		private static SingleInstance m_appTool;

		private SingleInstance()
		{
			createdNew = false;
			if (instance == null)
				instance = new Mutex(true, CheckUpdate.UpdateConfig.Instance.Diagnostics, out createdNew);
		}

		public static SingleInstance GetInstance()
		{
			if (m_appTool == null)
				m_appTool = new SingleInstance();
			return m_appTool;
		}

		public bool EnsureSingleInstance()
		{
			bool result = true;
			if (createdNew)
			{
				instance.ReleaseMutex();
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
