// Stand-in for the program's hidden string table: the real strings are not decoded here.
// Each lookup returns its own key as invariant text.
using System.Globalization;

namespace StringTable
{
    internal static class ResourceKeys
    {
        public static string ial6wdwgCG(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
