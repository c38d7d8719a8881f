using UpdateFileHelpers;

namespace LanvoLia.Tools
{
    public static class InternetTool
    {
        public static bool IsInternetAlive(string url)
        {
            return UpdateFileUtils.UrlExists(url);
        }
    }
}
