/*
 * Takes a snapshot of the client name, directory, encoding and file-handling settings from
 * AppSettings at construction. Changes made to AppSettings afterwards do not reach an instance
 * that already exists.
 */
namespace VELRALIX.Client.Settings
{
    public class MainProcessSettings
    {
        public MainProcessSettings()
        {
            // When settings were not loaded, every property stays null or false.
            if (!AppSettings.IsLoaded)
                return;
            ClientName = AppSettings.ClientName;
            InputDir = AppSettings.InputDir;
            OutputDir = AppSettings.OutputDir;
            SentDir = AppSettings.SentDir;
            OutputFilesEncoding = AppSettings.OutputFilesEncoding;
            InputFilesEncoding = AppSettings.InputFilesEncoding;
            IsRollDate = AppSettings.IsRollDate;
            IsMoveRejected = AppSettings.IsMoveRejected;
        }

        public string ClientName { get; }

        public string InputDir { get; }

        public string OutputDir { get; }

        public string SentDir { get; }

        public string OutputFilesEncoding { get; }

        public string InputFilesEncoding { get; }

        public bool IsRollDate { get; }

        public bool IsMoveRejected { get; }
    }
}
