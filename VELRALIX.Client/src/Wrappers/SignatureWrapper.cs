using System;
using System.Security.Cryptography.X509Certificates;
using VELRALIX.Client.Helpers;
using VELRALIX.Client.Resources;
using VELRALIX.Client.Settings;

namespace VELRALIX.Client.Wrappers
{
    public class SignatureWrapper
    {
        private X509Certificate2 _userCert;
        private X509Certificate2 _serverCert;
        public SignatureWrapper()
        {
            IsInited = false;
        }

       public bool IsInited { get; private set; }

        /// <summary>
        /// The server certificate is loaded first; if that fails, the user certificate is never
        /// looked up. Success requires both.
        /// </summary>
        public bool Init(SignatureSettings settings, out string error)
        {
            try
            {
                _serverCert = new X509Certificate2(FileHelper.GetFullFilePath(settings.ServerCertFile));
            }
            catch (Exception ex)
            {
                // Line breaks are stripped so the message fits on one line.
                error = ex.Message.Replace("\r\n", "");
                IsInited = false;
                return IsInited;
            }
            _userCert = SignatureHelper.GetCertificate(settings.UserCertNum, settings.IsUserCert, out error);
            IsInited = _userCert != null;
            return IsInited;
        }

        public void DeInit()
        {
            IsInited = false;
        }

        public byte[] CreateSignedData(byte[] originData, out string error)
        {
            if (!IsInited)
            {
                error = ResourceProvider.GetString("NOTINITED");
                return null;
            }
            return SignatureHelper.CreateSignedData(originData, _userCert, false,out error);
        }

        /// <summary>
        /// Data is decoded only when its signer's certificate is the server certificate and the
        /// signature checks out. Otherwise this returns null with the mismatch or decoding error.
        /// </summary>
        public byte[] DecodeSignedData(byte[] signedData, out string error)
        {
            if (CheckCertificate(signedData, out error))
            {
                return SignatureHelper.DecodeSignedData(signedData, out error);
            }
            return null;
        }

        bool CheckCertificate(byte[] signedData, out string error)
        {
            var signCert = SignatureHelper.GetCertificate(signedData, out error);
            // A certificate counts as the server's when the thumbprints are equal. Finding no
            // certificate also counts as a mismatch.
            if (signCert == null || signCert.Thumbprint != _serverCert.Thumbprint)
            {
                error = ResourceProvider.GetString("CERTMISMATCH");
                return false;
            }
            signCert = null;
            return true;
        }

        /// <summary>
        /// Returns the signer's certificate stored in the CMS message. Returns null with an error when
        /// decoding fails or no certificate is stored.
        /// </summary>
        public X509Certificate2 GetCertificate(byte[] signedData, out string error)
        {
            return SignatureHelper.GetCertificate(signedData, out error);
        }
    }
}
