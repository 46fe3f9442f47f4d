/*
 * Copies the web-service endpoint and proxy settings from AppSettings at construction and derives
 * the proxy flags from them. Without loaded settings, all properties keep their defaults.
 */
namespace VELRALIX.Client.Settings
{
    public class WebServiceSettings
    {
        public WebServiceSettings()
        {
            if (!AppSettings.IsLoaded)
                return;
            ServiceEndPoint = AppSettings.ServiceEndPoint;
            ProxyAddress = AppSettings.ProxyAddress;
            ProxyPort = AppSettings.ProxyPort;
            ProxyLogin = AppSettings.ProxyLogin;
            ProxyPassword = AppSettings.ProxyPassword;
            UserDomain = AppSettings.ProxyDomain;
            // Default proxy settings take precedence: they turn IsUseProxy and IsSystemCred on and
            // force IsPreAuth off. For example, IsUseDefaultProxySettings true with IsProxyPreAuth
            // true gives IsPreAuth false.
            IsPreAuth = !AppSettings.IsUseDefaultProxySettings && AppSettings.IsProxyPreAuth;
            IsSystemCred = AppSettings.IsUseDefaultProxySettings;
            IsUseProxy = AppSettings.IsUseDefaultProxySettings ||
                         AppSettings.IsProxyAccess;
            IsFix417Error = AppSettings.IsFix417Error;
        }

        public string ServiceEndPoint { get; }

        public string ProxyAddress { get; }

        public int ProxyPort { get; }

        public string ProxyLogin { get; }

        public string ProxyPassword { get; }

        public string UserDomain { get; }

        public bool IsPreAuth { get; }

        public bool IsSystemCred { get; }

        public bool IsUseProxy { get; }

        public bool IsFix417Error { get; }
    }
}
