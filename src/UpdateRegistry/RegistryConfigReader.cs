using Microsoft.Win32;
using CheckUpdate;

namespace UpdateRegistry
{
    public class RegistryConfigReader
    {
        // The value under HKEY_CURRENT_USER\Software\<AppName>, or null when the key or value is missing.
        public string ReadValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + UpdateConfig.Instance.AppName))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }
    }
}
