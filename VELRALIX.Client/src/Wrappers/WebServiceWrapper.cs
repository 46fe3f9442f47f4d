/*
 * Wraps the generated ServiceObmemex client. Init creates it and applies the proxy and credential
 * settings, then sets process-wide HTTP options and the endpoint, and records the outcome in
 * IsInited. The message methods forward to the client and return only its result and errorCode;
 * DeInit drops the client again.
 */
using System;
using System.Net;
using System.Net.Security;
using VELRALIX.Client.Settings;
using VELRALIX.Client.WebReference;
using VELRALIX.Client.Resources;
using System.Security.Cryptography.X509Certificates;

namespace VELRALIX.Client.Wrappers
{
    public class WebServiceWrapper
    {
        /// <summary>
        /// Null until Init gets past its constructor call, and null again after DeInit.
        /// </summary>
        private ServiceObmemex _obmemex;

        public bool IsInited { get; private set; }

        public WebServiceWrapper()
        {
            IsInited = false;
        }

        public bool Init(WebServiceSettings settings, out string error)
        {
            try
            {
                _obmemex = new ServiceObmemex();

                if (settings.IsUseProxy)
                {
                    IWebProxy proxy;
                    ICredentials credentials;
                    // The system branch gives the shared default proxy the current user's
                    // credentials. Unlike the manual branch, it assigns nothing to _obmemex.
                    if (settings.IsSystemCred)
                    {
                        proxy = WebRequest.DefaultWebProxy;
                        credentials = CredentialCache.DefaultCredentials;
                        proxy.Credentials = credentials;
                    }
                    else
                    {
                        credentials = new NetworkCredential();

                        try
                        {
                            // An empty login, password or domain is skipped, so that credential
                            // field keeps its default.
                            if (!string.IsNullOrEmpty(settings.ProxyLogin))
                                ((NetworkCredential)credentials).UserName = settings.ProxyLogin;
                            if (!string.IsNullOrEmpty(settings.ProxyPassword))
                                ((NetworkCredential)credentials).Password = settings.ProxyPassword;
                            if (!string.IsNullOrEmpty(settings.UserDomain))
                                ((NetworkCredential)credentials).Domain = settings.UserDomain;


                            // WebProxy(host, port) can throw on a bad address. The inner catch
                            // reports that the same way as the outer one and leaves IsInited
                            // false.
                            proxy = new WebProxy(settings.ProxyAddress, settings.ProxyPort)
                            {
                                Credentials = credentials
                            };
                        }
                        catch (Exception ex)
                        {
                            error = ex.Message.Replace("\r\n", "");
                            IsInited = false;
                            return IsInited;
                        }
                        _obmemex.Proxy = proxy;
                        _obmemex.Credentials = credentials;
                        // PreAuthenticate lets the client send the credentials with the first
                        // request instead of waiting for an authentication challenge.
                        _obmemex.PreAuthenticate = settings.IsPreAuth;
                    }
                }

                // ServicePointManager settings are process-wide. IsFix417Error set to true turns
                // off the Expect: 100-continue header, which avoids HTTP 417 replies from servers
                // or proxies that reject it.
                ServicePointManager.Expect100Continue = !settings.IsFix417Error;
                _obmemex.Url = settings.ServiceEndPoint;
                // The callback is set again on each Init and applies to every HTTPS connection in
                // the process.
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                error = string.Empty;
                IsInited = true;
                return IsInited;
            }
            catch (Exception ex)
            {
                // Line breaks are removed so the error message fits on one line.
                error = ex.Message.Replace("\r\n", "");
                IsInited = false;
                return IsInited;
            }
        }

        public bool DeInit()
        {
            IsInited = false;
            _obmemex = null;
            return true;
        }

        /// <summary>
        /// Every call needs a successful Init, because _obmemex is null before it and after DeInit. The
        /// service's exception flag is dropped; only errorCode reaches the caller.
        /// </summary>
        public byte[] SendMessage(byte[] header, byte[] data, out int errorCode)
        {
            bool isExecException;
            return _obmemex.SendMessage(header, data, out errorCode, out isExecException);
        }

        public byte[][] GetMessageById(byte[] signedId, out int errorCode)
        {
            bool isExecException;
            return _obmemex.GetMessageById(signedId, out errorCode, out isExecException);
        }

        public byte[][] GetNewMessages(byte[] sign, string service, out int errorCode)
        {
            bool isExecException;
            return _obmemex.GetNewMessages(sign, service, out errorCode, out isExecException);
        }

        public bool ConfirmDelivery(byte[] signedId, byte[] signedKey, out int errorCode)
        {
            // Only the service's result flag is returned. isSignException and isExecException are
            // discarded, so errorCode is the only failure detail passed on.
            bool result;bool isSignException;bool isExecException;
            _obmemex.ConfirmDelivery(signedId, signedKey, out result, out isSignException, out errorCode, out isExecException);
            return result;
        }

        public byte[][] GetMessagesByPeriod(string service, DateTime startDate, DateTime endDate, byte[] sign, out int errorCode)
        {
            bool isExecException;
            // The dates and the constant 1 are each followed by true, and null is passed before
            // sign. The caller sets none of these values.
            return _obmemex.GetMessagesByPeriod(service, startDate, true, endDate, true, 1, true, null, sign, out errorCode, out isExecException);
        }

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain,
          SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when no SslPolicyErrors flag is set; any chain,
            // name or availability error rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public byte[][] GetSignedMessage(byte[] signedId, out int errorCode)
        {
            bool isExecException;
            return _obmemex.GetSenderSignById(signedId, out errorCode, out isExecException);
        }
    }
}
