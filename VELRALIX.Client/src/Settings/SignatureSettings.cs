/*
 * Copies the certificate settings from AppSettings at construction; if settings were not loaded,
 * the properties stay null and false.
 */
namespace VELRALIX.Client.Settings
{
    public class SignatureSettings
    {
        public SignatureSettings()
        {
            if (!AppSettings.IsLoaded)
                return;
            UserCertNum = AppSettings.UserCertNum;
            ServerCertFile = AppSettings.ServerCertFile;
            IsUserCert = AppSettings.IsUserCert;
        }

        public string UserCertNum { get; }

        public string ServerCertFile { get; }

        public bool IsUserCert { get; }
    }
}
