/*
 * Opens a help topic for a control, using a help file found through an install path read from the
 * registry. The file name joins a fixed prefix, the configured application name and a suffix. When
 * the registry value is missing, nothing opens.
 */
using System.IO;
using System.Windows.Forms;
using LanvoLia;
using UpdateRegistry;

namespace HelpDisplay
{
    class HelpViewer {
		public static void ShowHelpTopic(Control control, string topic)
        {
            RegistryConfigReader reader = new RegistryConfigReader();
            string installPath = reader.ReadValue(StringTable.ResourceKeys.ial6wdwgCG(12));
            if (installPath == null)
            {
                return;
            }
            string helpFile = Path.Combine(installPath, StringTable.ResourceKeys.ial6wdwgCG(38) + CheckUpdate.UpdateConfig.Instance.AppName + Messages.MessageStrings.LocalizedText17());
            // The keyword overload opens the topic as the HelpNavigator.Topic one does; Mono implements only this one.
            Help.ShowHelp(control, helpFile, topic);
        }
    }
}
