namespace CheckUpdate
{
    public static class UpdateStatus
    {
        public enum UpdateResult
        {
            UpdateSuccess,
            NewVersionAvailable,
            NewVersionUnavailable,
            DownloadFileFailed,
            InternetConnFail
        }

        public static UpdateResult Result;
    }
}
